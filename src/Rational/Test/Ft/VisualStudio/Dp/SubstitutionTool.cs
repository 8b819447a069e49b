using System;
using EnvDTE;
using Eclipse.Hyades.Edit.Datapool;
using System.IO;
using Rational.Test.Ft.Datapool;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Services;
using Rational.Test.Ft.VisualStudio;

namespace Rational.Test.Ft.VisualStudio.Dp
{
	/// <summary>
	/// One shared instance, handed out by Get. It keeps the loaded datapool and the search state
	/// from one Find or Replace call to the next.
	/// </summary>
	class SubstitutionTool
	{
		EnvDTE.DTE dte = null;
		string datapool = null;
		static SubstitutionTool st;
        /// <summary>
        /// Stays loaded across Replace calls and is reloaded only when the datapool path changes.
        /// </summary>
        Eclipse.Hyades.Edit.Datapool.IDatapool ftData = null;		// this is for closing the file
		FileInfo dpFile = null;
		/// <summary>
		/// -1 in nStartLine means no start line has been recorded for the current search.
		/// </summary>
		int nCurrentLine, nStartLine=-1;
		/// <summary>
		/// Text of the first usable match. Once it is non-empty, a selected match marks where a
		/// later search started.
		/// </summary>
		string fText = "";
		bool bLineChange;

		#region Dp Functions

		string[] DpFuncList = new string[] {"DpString",
											"DpChar",
											"DpBoolean",
											"DpDouble",
											"DpLong",
											"DpInt",
											"DpFloat",
											"DpValue"};

		#endregion

		#region Constructor

		private SubstitutionTool() {}
			
		private SubstitutionTool(EnvDTE.DTE dte)
		{
			this.dte = dte;
		}

		#endregion

		#region Get

		/// <summary>
		/// The first dte passed in is kept. Later calls ignore their argument.
		/// </summary>
		public static SubstitutionTool Get(EnvDTE.DTE dte)
		{
			if (st == null)
			{
				st = new SubstitutionTool(dte);
			}
			return st;
		}

		#endregion

		#region Find

		/// <summary>
		/// A line counts as code unless its first non-blank character is a single quote (char 39).
		/// Blank lines count as code. Moves ep to the start of the line.
		/// </summary>
		private bool IsOnNonCommentLine(EditPoint ep)
		{
			ep.StartOfLine();
			string lineText = ep.GetText(ep.LineLength).Trim();
			if (lineText.Length > 0)
			{
				if (lineText[0] == (char)39)
				{
					return false;
				}
				else
				{
					return true;
				}
			}
			else
			{
				return true;
			}
		}
		
		/// <summary>
		/// Returns the Data Pool function on the line of Text passed in.
		/// null is returned if none was found.
		/// 
		/// This method has nothing to do with Line of Code and so should not be 
		/// called from within a for statement cycling through lines of code
		/// since the LineInx checked will move up the line of text with each successive call.
		/// </summary>
		/// <remarks>
		/// Binds a Data Pool Entry Logical Name to a Data Pool Entry Value.
		/// A Data Pool Entry Value is bound to its Name at the time of test script execution.  
		/// This in turn enables the Data Pool Entry Value to be dynamically replaced which 
		/// in turn allows the different data values to be used to test different application paths.
		/// </remarks>
		private string DpFunc(string lineText, int nIndex)
		{
			for (int i = 0; i < this.DpFuncList.Length; i++)
			{
				// Matches a function name at nIndex. For example, "x = DpString(" with nIndex 4
				// gives "DpString". No name in the list is a prefix of another, so order does not
				// matter.
				if (String.Compare(lineText, nIndex, DpFuncList[i], 0, DpFuncList[i].Length) == 0)
					return DpFuncList[i];
			}
			return null;
		}

		/// <summary>
		/// Sees if the Data Pool Function and arguments are in the Selection
		/// </summary>
		private bool IsFindInDpFunc(TextSelection ts, out int nLineInx)
		{
			bool bService = false;
			nLineInx = 0;

			string lineText, funcName;
			int lastIndex = ts.AnchorColumn;
			EditPoint ep = ts.ActivePoint.CreateEditPoint();
			ep.StartOfLine();
			lineText = ep.GetText(ep.LineLength);
			if (lineText.Length > 0)
			{
				int lineInx,vars;
				vars = 1;
				//find how far in the char is
				while ((lastIndex-2)-vars >= 0 && char.IsLetterOrDigit(lineText[(lastIndex-2)-vars]) == true)
				{
					vars++;
				}
				lineInx = lastIndex-1-vars;
				if (lineInx != -1)
				{
					funcName = DpFunc(lineText, lineInx);
					if (funcName != null)
					{
						int tempInx = lineInx;
						lineInx += funcName.Length+1;
						//check to see if this Find is the action in the DP Function
						if (String.Compare(lineText, lineInx, ts.Text, 0, ts.Text.Length ) == 0)
						{
							nLineInx = tempInx;
							bService = true;
						}
					}
					else
					{
						//check to see if the Find is in Any DP function
						string text = ts.Text;
						for(int i=0;i<DpFuncList.Length;i++)
						{
							// A function name at position 0 of the selection is not counted.
							if (text.IndexOf(DpFuncList[i]) > 0)
							{
								nLineInx = lastIndex;
								bService = true;
								break;												
							}
						}
					}
				}
			}
			return bService;
		}

		public void GetFindLine(out int nLine , out bool bChangeLine)
		{
			nLine = 0;
			TextSelection ts = null;
			TextDocument text = (TextDocument) dte.ActiveDocument.Object(@"TextDocument");
			if (text != null)
			{
				ts = text.Selection;
				nLine = ts.ActivePoint.Line;
			}
			bChangeLine = this.bLineChange;
		}

		public string Find(bool strings, bool numbers, bool booleans, bool searchup)
		{
			int nOldLine=-1;
			bool useTempStartLine = false;
			TextSelection ts = null;
			bool found = false, bCheckingForLine = false;
			int nLocalLine = -1;
			TextDocument text = (TextDocument) dte.ActiveDocument.Object(@"TextDocument");
			string sText = "";

			if (text != null)
			{

				ts = text.Selection;
				this.bLineChange = false;
				this.nStartLine = -1;
				// With a match already selected, the caret moves past it so the same match is not
				// found again. Searching up puts it before the match; searching down collapses the
				// selection to its end.
				if (!ts.IsEmpty)
				{
					useTempStartLine = false;

					if (fText.Length>0)
						nStartLine = ts.ActivePoint.Line;
					if(searchup)
						ts.MoveToLineAndOffset(ts.ActivePoint.Line, ts.AnchorColumn-1, false);
					else
						ts.Collapse();

				}
				else
					useTempStartLine = true;
				do
				{
					EditPoint ep = ts.ActivePoint.CreateEditPoint();

					// go to the last starting blank line
					int tline = ep.Line;
					// Skips whole comment lines, one line at a time in the search direction,
					// before searching.
					while ((tline >= 1) && (!IsOnNonCommentLine(ep)))
					{
						// move up a line and to the end of the line
						bLineChange = true;
						// A line that cannot move (the first or last) gives 0, which ends the loop.
						if (searchup)
						{
							ep.LineUp(1);
							ep.EndOfLine();
							tline = ep.Line == tline ? 0 : ep.Line;
							ts.MoveToPoint(ep, false);
						}
						else
						{
							ep.LineDown(1);
							tline = ep.Line == tline ? 0 : ep.Line;
							ep.StartOfLine();
							ts.MoveToPoint(ep, false);
						}
					}


					string stringOnly = "(\\\".+?\\\")|('.+?')";     // used quotes
					string numberOnly = @"(?:\b|\B(?=\.))[0-9]*\.*[0-9]+\b";		// picks up numbers like 1.0 and .3
					string boolOnly = "True|False";
					string regEx = "";

					// The enabled patterns are joined with "|". Strings plus booleans gives
					// ("".+?"")|('.+?')|True|False. MatchCase is off, so "true" and "FALSE" match
					// as well.
					if (strings)
						regEx = stringOnly;
					if (numbers)
					{
						if (regEx != "") regEx += "|";
						regEx += numberOnly;
					}
					if (booleans)
					{
						if (regEx != "") regEx += "|";
						regEx += boolOnly; 
					}

					// load the find string into find window & set options
					dte.Find.FindWhat = regEx;
					dte.Find.Target = vsFindTarget.vsFindTargetCurrentDocument;
					dte.Find.MatchCase = false;
					dte.Find.MatchWholeWord = false;
					dte.Find.Backwards = searchup;
					dte.Find.MatchInHiddenText = false;
					dte.Find.PatternSyntax = vsFindPatternSyntax.vsFindPatternSyntaxRegExpr;
					dte.Find.Action = vsFindAction.vsFindActionFind;

					// see if the Find action worked if not exit
					if (dte.Find.Execute() != vsFindResult.vsFindResultFound) { found = false; break; }
					found = true;
					ep = ts.ActivePoint.CreateEditPoint();
					if (IsOnNonCommentLine(ep))
					{
						this.nCurrentLine = ts.ActivePoint.Line;

						// If in the DP function found then don't let the first letter be replaceable, but make that 
						// Return false to enforce finding another Find Result.						
						int iLineInx = 0;
						// A literal that is already the argument of a Dp call is not offered. The
						// caret moves past it and the search goes on. Coming back to the first
						// such line after leaving it ends the loop, so a document where every
						// match sits inside Dp calls cannot loop forever.
						if (IsFindInDpFunc(ts, out iLineInx))
						{
							if (searchup)
							{
								ts.MoveToLineAndOffset(ts.ActivePoint.Line, iLineInx, false);
							}
							else
							{
								ts.Collapse();
							}
							//find the first iteration for finding
							if (nOldLine==-1)
							{
								nOldLine = this.nCurrentLine;
							}
							else if (this.nCurrentLine == nOldLine && bCheckingForLine)
								break;
							else if (nOldLine == this.nCurrentLine)
							{
								if (this.bLineChange)
									bCheckingForLine = true;
							}
							else
								this.bLineChange  = true;
							continue;
						}
						else
						{
							nLocalLine = -1;
						}

						// make sure the line we start at doesn't change when text is replaced
						if (useTempStartLine)
						{
							if (this.nStartLine == -1)
							{
								this.nStartLine = this.nCurrentLine;
								fText = ts.Text;
							}
							if (this.nStartLine != this.nCurrentLine)
								this.bLineChange = true;
							else
								this.bLineChange = false;
							useTempStartLine = false;
						}
						else
						{
							if (this.nStartLine == -1)
								this.nStartLine = this.nCurrentLine;
							else if (this.nCurrentLine == nStartLine)
								break;
							else if (this.nStartLine != this.nCurrentLine)
							{
								this.bLineChange = true;
							}
						}

						// Not trusting the Find Value before in case there are more than one of the 
						// value on this find line

						// find value and line
						string findValue = ts.Text;
						this.nCurrentLine = ts.ActivePoint.Line;

						// Go to the start of the find
						ep.StartOfLine();
						string Linetext = ep.GetText(ep.LineLength);

						if (Linetext.Length > 0)
						{
							// check for a string (will be wrapped in ')
							if (findValue.StartsWith("\"") && findValue.EndsWith("\""))
							{
								// maybe highlight the suffix if possible
								if ((findValue.Length == 3) && (ts.ActivePoint.LineCharOffset-1 < Linetext.Length) && (Linetext[ts.ActivePoint.LineCharOffset-1] == 'c'))
									ts.MoveToLineAndOffset(ts.ActivePoint.Line, ts.ActivePoint.LineCharOffset + 1, true);
								
								break;
							}
						
							// idea for quotes is to check the quotes out , in , and out again
							// and after that we can assume whether or not we part of a string
							int beginString, endString = -1;
							beginString = Linetext.IndexOf('"');
							bool bInString = false;
							// find quotes
							while (beginString > -1)
							{
								endString = Linetext.IndexOf('"', beginString+1);
								if (endString > -1)
								{
									if ((ts.AnchorColumn > beginString + 1) && (ts.AnchorColumn <= endString + 1) &&
									   (ts.ActivePoint.LineCharOffset > beginString + 1) && (ts.ActivePoint.LineCharOffset <= endString + 1))
									{
										bInString = true;
										break;
									}
									beginString = Linetext.IndexOf('"', endString+1);
								}
								else
									break;
							}
							if (bInString)
								continue;

							bool bIsDouble = true;
							bool decimalPt = false;
							// check for number
							for (int x=0; x < findValue.Length; x++)
							{
								if (!(Char.IsDigit(findValue[x])))
								{
									if (findValue[x] == '.')
									{
										if (!decimalPt) decimalPt = true;
										else { bIsDouble = false; break;}
									}
									else
									{
									bIsDouble = false;
									break;
									}
								}
							}
							if (!bIsDouble)
							{
								break;
							}
							// check for minus (not either!)
							if (searchup)
							{
								// two valid dot scenarios 1.2, -1.2     1.2.4 does not return
								if (ts.AnchorColumn > 1 && Linetext[ts.AnchorColumn-2] == '.')
									continue;
							}
							// A '-' right before the number is pulled into the selection, so "-5"
							// is replaced as a whole.
							if (ts.AnchorColumn < 2 || Linetext[ts.AnchorColumn-2] != '-')
							{
								break;
							}
							// two valid minus scenarios ex: 1, -1     1-1  decline
							int nOffset = ts.ActivePoint.LineCharOffset;
							ts.CharLeft(false,2);
							ts.MoveToLineAndOffset(ts.ActivePoint.Line, nOffset, true);

                    
						}
						break;
					}
					else 
					{
						// don't go through the whole document again

						// if you reach a line and can't replace text, go back to original line and return false
						if (nLocalLine == -1)
						{
							// sets a starting line for finds that return not usable.
							nLocalLine = ts.ActivePoint.Line;
						}
						else if (nLocalLine == ts.ActivePoint.Line)
						{
							ts.Collapse();
							found = false;
							break;
						}
					}
				} while (found);
				if (found == true) 
				{
					sText = ts.Text;
				}
			}
			return sText;
		}

		#endregion

		#region Replace

		public void Replace(string datapoolFile, string text, string columnName, bool addToDatapool)
		{
			DatapoolFactory dm = DatapoolFactory.Get();

			// The datapool is loaded on each call, so a copy saved since (by the datapool grid or an
			// earlier Replace) is the one changed; with no datapool file there is none.
			this.datapool = datapoolFile;
			this.dpFile = datapoolFile == null ? null : new FileInfo(datapoolFile);
			if (dm != null)
			{
				this.ftData = this.dpFile == null ? null : (Eclipse.Hyades.Edit.Datapool.IDatapool)dm.Load(this.dpFile, true);
			}
	
			TextDocument textDoc = (TextDocument) this.dte.ActiveDocument.Object("TextDocument");
			TextSelection ts = textDoc.Selection;

			string selectedText = ts.Text;
			// Reselects the text if the selection does not already hold it.
			if ((selectedText == "") || (selectedText != text))
			{
				ts.FindText(text, 0);
			}

			// call the string replacement function
			ts.ReplaceText(text, GetDpCall(text, columnName), 0);

			// Strips the char suffix, then the quotes. "a"c becomes "a", which becomes a.
			if (text.StartsWith("\"") && text.EndsWith("\"c"))
				text = text.TrimEnd(new char[] {'c'});
			if (text.StartsWith("\"") && text.EndsWith("\""))
				text = text.Trim(new char[] {'"'});
			// -1 means no column has that name yet.
			int iDefValueColumn = this.ftData == null ? -1 : this.ftData.GetVariableIndex(columnName);

			if (addToDatapool)
			{
				// now add in the values (only when told to do so)
				if (this.ftData != null)
				{
					IDatapoolVariable var;
					int nVarCount = ftData.GetVariableCount();

					// if there are no character classes add one (which will also put us on case 1 below)
					if (ftData.GetEquivalenceClassCount() == 0)
						ftData.AppendEquivalenceClass(ftData.ConstructEquivalenceClass());

					// now get the default character class
					IDatapoolEquivalenceClass ftECl = null;
					int ic = ftData.GetDefaultEquivalenceClassIndex();
					if (ic > -1)
						ftECl = (IDatapoolEquivalenceClass)ftData.GetEquivalenceClass(ic);
					if (ftECl != null)
					{
						IDatapoolRecord rec;
						int recCount = ftECl.GetRecordCount();
						// if the column/variable does not exist then create it in the first record
						// any subsequent records should already have blanks
						if (iDefValueColumn == -1)
						{
							// create variable and column
							var = ftData.ConstructVariable();
							var.SetName(columnName);
							ftData.AppendVariable(var);
							nVarCount++;

							// get the cell number
							iDefValueColumn = ftData.GetVariableIndex(columnName);

							// if there are no records create one and add in the text
							if (recCount == 0)
							{
								rec = ftECl.ConstructRecord(null);
								ftECl.AppendRecord(rec);
								rec.GetCell(iDefValueColumn).SetCellValue(text);
							}
							else    // put text in all rows
							{
								for (int i=0; i < recCount; i++)
								{
									rec = (IDatapoolRecord) ftECl.GetRecord(i);
									rec.GetCell(iDefValueColumn).SetCellValue(text);
								}
							}
						}
						else
						// copy the last row onto a new row and replace the value in the current column,
						// so that the old row stays unchanged
						{
							if (recCount > 0)
							{
								rec = (IDatapoolRecord) ftECl.GetRecord(recCount-1);
								int cellCount = rec.GetCellCount();
								object[] rowcells = new object[cellCount];
								for (int i=0; i < cellCount; i++)
								{
									object o = RegisteredConverters.Copy(rec.GetCell(i).GetCellValue());
									rowcells[i] = o;
								}
								rec = ftECl.ConstructRecord(rowcells);
								ftECl.AppendRecord(rec);

								// change the value in the cell
								rec.GetCell(iDefValueColumn).SetCellValue(text);
							}
						}
					}
				}
		
				if (dm != null)
				{
					dm.Save(this.ftData);
					dm.Unload(this.ftData);
				}
			}
		}

		#endregion

		#region GetDpCall

		/// <summary>
		/// Picks the Dp call from the literal's form. "a"c gives DpChar, "hi" gives DpString, TRUE
		/// gives DpBoolean, 1.5 gives DpDouble, and 42 gives DpLong.
		/// </summary>
		private string GetDpCall(string text, string dpColumnName)
		{
			string fullString = "";

			// dp datafile functions for char, string, and boolean
			if (text.StartsWith("\"") && text.EndsWith("\"c"))
			{
				fullString = "DpChar(\"" + dpColumnName + "\")";
			}
			else if (text.StartsWith("\"") && text.EndsWith("\""))
			{
				fullString = "DpString(\"" + dpColumnName + "\")";
			}
			else if (text.ToLower() == "true" || text.ToLower() == "false")
			{
				fullString = "DpBoolean(\"" + dpColumnName + "\")";
			}
                // CAN ONLY ADD A DP ACCESS FOR REPLACEMENT TO Strings, Booleans, and Doubles/Longs
			else if (text.IndexOf(".") >= 0) 
			{
				fullString = "DpDouble(\"" + dpColumnName + "\")";
			}
			else  // have to make it a long for right now since we cannot determine diff between int and long
			{
				fullString = "DpLong(\"" + dpColumnName + "\")";
			}
			return fullString;

		}
		#endregion
	}
}
