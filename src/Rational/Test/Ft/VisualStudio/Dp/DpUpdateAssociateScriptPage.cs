/*
 * Lets the user pick, from a tree of the datastore's folders and scripts, the scripts whose
 * dataset is the given datapool, then renames a quoted datapool variable in those scripts.
 * SetVisible fills the tree through AddNodes and AreThereScripts, which walk the folders and load
 * each script's definition to compare its dataset name. The page control keeps the checked-node
 * list and calls ValidatePage. On finish, GetSelectedScriptsToUpdate must run before UpdateScript,
 * because it fills the parallel name and datastore lists that GetScripts reads. UpdateScript
 * checks each script out, then edits it in the open editor through EditorFindReplace or on disk
 * through FileFindReplace.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Rational.Console;
using Rational.Test.Ft;
using Rational.Test.Ft.Script.Impl;
using Rational.Test.Ft.Ui;
using Rational.Test.Ft.Ui.WizardDialog;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.VisualStudio.Cm;
using Rational.Test.Ft.VisualStudio.Dialogs;
using Message = Rational.Test.Ft.Util.Message;

namespace Rational.Test.Ft.VisualStudio.Dp
{
	/// <summary>
	/// Summary description for DpUpdateAssociateScriptPage.
	/// </summary>
	internal class DpUpdateAssociateScriptPage : WizardPage
	{
		private DpUpdateAssociateScriptPageControl pageControl;

		private string datastore;

		private string datapoolFile;

		/// <summary>
		/// Parallel to fileNameList: Add appends to both together, so index i of each list
		/// describes the same script.
		/// </summary>
		private ArrayList datastoreList = new ArrayList();

		private ArrayList fileNameList = new ArrayList();

		private bool isVisible;

		private DatastoreDefinition dd;

		/// <summary>
		/// Tree image indexes that also mark a node's kind; GetSelectedScriptsToUpdate keeps only
		/// nodes whose ImageIndex is SCRIPT.
		/// </summary>
		private const int FOLDER = 0;

		private const int SCRIPT = 1;

		private const string DESTINATION_NAME_ID = "Rational.Test.Ft.VisualStudio.Dp.AssociateScriptPage.destination";

		/// <summary>
		/// Function names that must directly precede the quoted old name, with no space between,
		/// for an occurrence to be renamed by FileFindReplace or EditorFindReplace.
		/// </summary>
		private string[] DpFuncList = { "DpString", "DpChar", "DpBoolean", "DpDouble", "DpLong", "DpInt", "DpFloat", "DpValue" };

		public DpUpdateAssociateScriptPage(string datastore, string datapoolFile)
		{
			this.pageControl = new DpUpdateAssociateScriptPageControl(this);
			SetControl(pageControl);
			// Trailing backslashes are dropped so that Substring(datastore.Length + 1) later skips
			// exactly one separator: with datastore D\ and file D\a\s.ext the relative name is
			// a\s.ext.
			this.datastore = datastore.TrimEnd(new char[]{'\\'});
			this.datapoolFile = datapoolFile;
			dd = DatastoreDefinition.Get(datastore);
		}

		public override void SetVisible(bool visible)
		{
			isVisible = visible;
			if (visible)
			{
				pageControl.SuspendLayout();
				SetImage(4);
				SetTitle(Message.Fmt("vs.dpupdateassociatescriptpage.title"));
				SetDescription(Message.Fmt("vs.dpupdateassociatescriptpage.desc"));
				pageControl.labelScripts.Text = Message.Fmt("vs.dpselectscripts.label");
				// The tree is filled each time the page is shown; AddToList then rebuilds the
				// checked list and revalidates the page.
				AddNodes(datastore, pageControl.treeViewScripts.Nodes);
				pageControl.AddToList();
				pageControl.ResumeLayout();
			}
		}

		public int GetNodes()
		{
			return pageControl.treeViewScripts.Nodes.Count;
		}

		//Add nodes recursively in the tree
		private void AddNodes(string folder, TreeNodeCollection nodes)
		{
			DirectoryInfo d = new DirectoryInfo(folder);

			//Adding all the folders
			foreach (DirectoryInfo f in d.GetDirectories())
			{
				// A folder is shown only when CheckForSpecialFolders returns an empty string for
				// its datastore-relative path and it holds, at any depth, a script bound to this
				// datapool.
				if (FileManager.CheckForSpecialFolders(f.FullName.Substring(datastore.Length).Trim('\\')).Equals("") && AreThereScripts(f.FullName))
				{
					TreeNode node = new TreeNode(f.Name, FOLDER, FOLDER);
					node.Checked = false;
					nodes.Add(node);
					AddNodes(f.FullName, node.Nodes);
				}
			}

			// The datapool path relative to the datastore; datapoolFile is expected to start with
			// the datastore path and one separator.
			string dpname = datapoolFile.Substring(datastore.Length + 1);
			//Adding all the scripts
			foreach (FileInfo f in d.GetFiles())
			{
				if (dd.IsScript(f))
				{
					string name = f.FullName.Substring(datastore.Length + 1);
					name = FileManager.StripFileSuffix(name);
					string dpName = ScriptDefinition.Load(datastore, name).GetDatasetName();
					// Dataset names are compared ignoring case; scripts with no dataset name are
					// left out.
					if (dpName != null && String.Compare(dpName, dpname, true) == 0)
						AddNode(f, nodes, SCRIPT);
				}
			}
		}

		private void AddNode(FileInfo fileInfo, TreeNodeCollection nodes, int index)
		{
			// The node shows the file name without its extension and keeps the full path in Tag
			// for GetSelectedScriptsToUpdate.
			TreeNode node = new TreeNode(fileInfo.Name.Substring(0, fileInfo.Name.Length - fileInfo.Extension.Length), index, index);
			node.Checked = false;
			node.Tag = fileInfo.FullName;
			nodes.Add(node);
		}

		/// <summary>
		/// Returns true as soon as this folder or any non-special subfolder holds a script whose
		/// dataset name matches the datapool, using the same test as AddNodes.
		/// </summary>
		private bool AreThereScripts(string folder)
		{
			bool scriptsFound = false;
			DirectoryInfo d = new DirectoryInfo(folder);

			//Adding all the folders
			foreach (DirectoryInfo f in d.GetDirectories())
			{
				if (FileManager.CheckForSpecialFolders(f.FullName.Substring(datastore.Length).Trim('\\')).Equals(""))
				{
					// The break on the first true keeps a later subfolder without matches from
					// overwriting the result.
					scriptsFound = AreThereScripts(f.FullName);
					if (scriptsFound)
						break;
				}
			}
			string dpname = datapoolFile.Substring(datastore.Length + 1);
			//Check for scripts in the folder
			foreach (FileInfo f in d.GetFiles())
			{
				if (dd.IsScript(f))
				{
					string name = f.FullName.Substring(datastore.Length + 1);
					name = FileManager.StripFileSuffix(name);
					string scriptDpName = ScriptDefinition.Load(datastore, name).GetDatasetName();
					if (scriptDpName != null && String.Compare(scriptDpName, dpname, true) == 0)
					{
						return true;
					}
				}
			}
			return scriptsFound;
		}

		public override void PerformHelp()
		{
			rational_ide.GetIDE().OpenHelp("dpassociatescriptpage.htm");
		}

		public void GetSelectedScriptsToUpdate()
		{
			// The checked nodes are copied to an array before the loop; folder nodes are skipped,
			// and Add keeps each checked script only once.
			Object[] array = pageControl.GetCheckedNodes().ToArray();
			foreach (TreeNode aNode in array)
			{
				if (aNode.ImageIndex == SCRIPT)
				{
					string fullPath;
					fullPath = (string) aNode.Tag;
					// Tag holds the full path; removing the datastore prefix and surrounding
					// backslashes gives the relative name that GetScripts returns.
					fullPath = fullPath.Substring(datastore.Length).Trim('\\');
					Add(datastore, fullPath);
				}
			}
		}

		public string[] GetDatastores()
		{
			object[] d = datastoreList.ToArray();
			string[] datastores = new string[d.Length];
			for (int i = 0; i < d.Length; i++)
			{
				datastores[i] = (string) d[i];
			}
			return datastores;
		}

		public string[] GetScripts()
		{
			object[] d = fileNameList.ToArray();
			string[] scripts = new string[d.Length];
			for (int i = 0; i < d.Length; i++)
			{
				scripts[i] = (string) d[i];
			}
			return scripts;
		}
		private void Add(string datastore, string filename)
		{
			filename = filename.TrimStart(new char[]{'\\'});
			// Duplicates are dropped by file name, so a script is updated once and the two lists
			// stay the same length.
			if (!fileNameList.Contains(filename))
			{
				fileNameList.Add(filename);
				datastoreList.Add(datastore);
			}
		}

		public void ValidatePage()
		{
			SetErrorMessage(null);
			ArrayList nodes = pageControl.GetCheckedNodes();
			if (nodes == null)
			{
				SetPageComplete(false);
				return;
			}

			// The page is complete when at least one node is checked; a checked folder with no
			// checked script also counts.
			if (nodes.Count == 0)
			{
				SetPageComplete(false);
				return;
			}
			SetPageComplete(true);
			pageControl.treeViewScripts.Focus();
		}

		public void UpdateScript(EnvDTE.DTE dte, string oldName, string newName)
		{

			EnvDTE.Document document=null;
			
			// Each relative name is joined back to the datastore and checked out first; files that
			// stay unchecked-out or are not recognized as scripts are not edited.
			object[] d = GetScripts();
			ArrayList scripts = new ArrayList(d.Length);
			for (int i = 0; i < d.Length; i++)
			{
				string fileName=datastore+"\\"+(string)d[i];
				CheckoutOnDemandAction actionCheckout = new CheckoutOnDemandAction(fileName);
				actionCheckout.run();
				if (actionCheckout.IsCheckedOut()) 
				{
					FileInfo fFile = new FileInfo (fileName);
					if (dd.IsScript(fFile))
					{
						string name = fileName.Substring(datastore.Length + 1);
						name = FileManager.StripFileSuffix(name);
						ScriptDefinition sd = ScriptDefinition.Load(datastore, name);
						scripts.Add(sd);
					}
				}
			}

			for (int j = 0; j < scripts.Count; j++)
			{
				string scriptName = ((ScriptDefinition)scripts[j]).GetScriptName();

				try
				{
					// The script name uses dots between folders, so a.b.s becomes a\b\s on Windows
					// before the datastore and the suffix are added.
					scriptName = scriptName.Replace('.', Path.DirectorySeparatorChar);
					string documentFullName = datastore + Path.DirectorySeparatorChar + scriptName + "." + FileManager.GetFileSuffix(13);
					bool bOpenInEditor = false;
				
					//Look for the document among the open documents (DO NOT USE EnvDTE.DTE.Open)
					EnvDTE.Documents allDocuments = dte.Documents;
					// The IDE's document collection is indexed from one; full paths are matched
					// ignoring case.
					for (int k=1; k <= allDocuments.Count; k++ )
					{               
						document = allDocuments.Item(k);
						if(string.Compare(document.FullName, documentFullName, true) == 0)
						{
							bOpenInEditor = true;
							break;
						}
					}
				
					// Documents open in the IDE are changed through their editor buffer; all
					// others are rewritten on disk.
					if (bOpenInEditor)
						EditorFindReplace(document, oldName, newName);
					else
						FileFindReplace(documentFullName, oldName, newName);
                }
				catch (RationalTestException rte)
				{
					// A failure on one script is reported and the loop goes on to the next one;
					// other exception types reach the caller.
					new UIMessage().ShowThrowableAsError(rte);
					continue;
				}
			}
		}

		public void FileFindReplace(string fileName, string oldName, string newName) 
		{
			// The edited text goes to a fixed file in the TEMP folder, which then replaces the
			// original: the original is deleted and the temp file is copied in its place.
			string tmpPath = Environment.GetEnvironmentVariable("temp");
			char dir = Path.DirectorySeparatorChar;
			string tempFile = tmpPath + dir + "findandreplace.tmp";

			StreamReader re=System.IO.File.OpenText(fileName);
			StreamWriter wr=System.IO.File.CreateText(tempFile);

			string input, newLine;
			// " matches the characters value exactly.
			string strLookFor = "(\"" + oldName + "\")";
			
			// Every line is written out, changed or not; comment lines are written unchanged.
			while ((input=re.ReadLine())!=null)
			{
                //check if line is a comment line (first 'non-space' starts with ' followed by a string)
				if (IsOnNonCommentLine(input))
				{
					
					int pos = -1, start = 0;
					bool bFindFunc ;
					newLine = "";

					do
					{
						// Example: for x = DpString("a") with oldName a, strLookFor is ("a") and
						// pos is 12; DpString has 8 characters and starts at 12 - 8 = 4, so the
						// line becomes x = DpString("b") and start moves to 17, where no further
						// match is found.
						pos=input.IndexOf(strLookFor, start);
						if (pos == -1)
							break;
						bFindFunc = false;

						foreach (string aFunc in DpFuncList)
						{
							// Only a match preceded by a listed function is renamed; the scan goes on
							// past any other match to the later ones on the same line.
							if (pos-aFunc.Length >= 0 && String.Compare(input, pos-aFunc.Length, aFunc, 0, aFunc.Length) == 0 )
							{
								newLine = newLine + input.Substring(start, pos-start) + "(\"" + newName + "\")";
								start = pos + strLookFor.Length;
								bFindFunc = true;
								break;
							}
						}
						if (!bFindFunc)
						{
							// An occurrence without a listed function before it is copied as is,
							// up to and including its closing parenthesis.
							newLine = newLine + input.Substring(start, pos + strLookFor.Length - start);
							start = pos + strLookFor.Length;
						}
					} while(true);
					// Whatever follows the last occurrence is appended unchanged.
					newLine += input.Substring(start);
				} else {
					newLine = input;
				}

				wr.WriteLine(newLine);
			}
			wr.Close();
			re.Close();
			System.IO.File.Delete(fileName);
			System.IO.File.Copy(tempFile, fileName);
			System.IO.File.Delete(tempFile);
		}

		public void EditorFindReplace(EnvDTE.Document doc, string oldName, string newName)
		{
			// A document that is not a text document yields a null TextDocument and is left alone.
			EnvDTE.TextDocument textDoc = (EnvDTE.TextDocument)doc.Object("TextDocument");

			int lenInput, pos, row;

			string currentLineText;
			
			// " matches the characters value exactly.
			string strLookFor = "(\"" + oldName + "\")";
			
			if (textDoc != null) // if nonnull the doc is an open code editor window, so do stuff
			{
				EnvDTE.EditPoint matchEnd = null;
				EnvDTE.TextRanges replaceText = null;
								
				EnvDTE.EditPoint p;
				
				bool success;

				p = textDoc.StartPoint.CreateEditPoint();
				p.StartOfDocument();
				while (true)
				{
					// Each search starts at the edit point, so the point must move past every
					// match it does not replace or the same text would be found again.
					success = p.FindPattern(strLookFor, (int)EnvDTE.vsFindOptions.vsFindOptionsMatchWholeWord, ref matchEnd, ref replaceText);
					if (success)
					{
						pos = p.LineCharOffset;
						row = p.Line;
						p.StartOfLine();
						currentLineText = p.GetText(p.LineLength);

						if (IsOnNonCommentLine(currentLineText))
						{
							bool bFindFunc = false;

							foreach (string aFunc in DpFuncList)
							{
								// LineCharOffset is one-based, so pos - length - 1 is the
								// zero-based index where the function name must start: a match at
								// offset 13 after DpString gives 13 - 8 - 1 = 4.
								lenInput = pos - aFunc.Length - 1;
								if (lenInput >= 0 && String.Compare(currentLineText, lenInput, aFunc, 0, aFunc.Length) == 0 )
								{
									// The point is moved back to the match because StartOfLine
									// moved it to read the whole line.
									p.MoveToLineAndOffset(row, pos);
									p.ReplaceText(strLookFor.Length, "(\""+newName+"\")", (int)EnvDTE.vsEPReplaceTextOptions.vsEPReplaceTextAutoformat );
									bFindFunc = true;
									break;
								}
							}
							if (bFindFunc == false)
								p.MoveToLineAndOffset(row, pos+strLookFor.Length );
						}else{
							p.MoveToLineAndOffset(row, pos+strLookFor.Length );
						}
					}
					else
						break;
				}
			}
		}

		private bool IsOnNonCommentLine(string lineText)
		{
			// Only an apostrophe as the first non-blank character marks a comment; blank or empty
			// lines count as non-comment lines.
			lineText = lineText.Trim();
			if (lineText.Length > 0)
			{
				if (lineText[0] == '\'')
					return false;
				else
					return true;
			} 

			return true;
		}
	}
}
