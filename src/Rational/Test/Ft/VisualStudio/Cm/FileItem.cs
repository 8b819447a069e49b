/*
 * Wraps one file path as a CM selection item. The constructor finds the datastore from the file's
 * path and builds a single FileItemDetail, which is initialized at once, so permission and error
 * text are ready before the item is shown. Run chooses the transaction by the file name: names
 * starting with "~sak" get a bare CMFileTransaction with no feedback window. Any other file gets a
 * UIFeedback sized from GetFeedbackItemCount, and that window is closed in the finally block.
 */
using System;
using System.IO;


using Rational.Test.Ft.Cm;

using EnvDTE;

using Rational.Test.Ft.Script.Impl;

using Rational.Test.Ft.VisualStudio;
using Rational.Test.Ft.VisualStudio.Dialogs;
using Rational.Test.Ft.Util;
namespace Rational.Test.Ft.VisualStudio.Cm
{
	internal class FileItem : BaseItem, ISelectionItem
	{
		internal DiskObj 	m_file;
		
		public FileItem(string sPath, CMOperation eOperation, bool bConvertItemToCheckout)
		 :	base(DatastoreDefinition.GetDatastorePathForFile(new System.IO.FileInfo(sPath)), eOperation, bConvertItemToCheckout)
		{
			m_eType 	= CMItemType.FILE;
			m_file	= new DiskObj(sPath);
			
			// Init must run before the detail is stored; it sets the mastership item and looks up
			// permission, apply flag and error string for this operation.
			ItemDetail fileItem = new FileItemDetail(eOperation, m_sDatastoreLocation, m_file);
			fileItem.Init();
			m_detailList.Add(fileItem);
		}

		public override bool GetDoesHaveDetails()
		{
			return true;
		}
		
		public override string GetElementName()
		{
			// take the filename, not the path.
			string		sFile = m_file.GetPath();
			// If there is no separator, pos is -1 and the whole path is returned; for "C:\a\b.vb",
			// pos is 4 and the result is "b.vb".
			int 		pos = sFile.LastIndexOf(Path.DirectorySeparatorChar);
			string		sName = sFile.Substring(pos +1, sFile.Length - (pos + 1));
			return sName;
		}
		
		
		public override void Save()
		{
			string sPath = m_file.GetPath();
			
			/////////////////////////////////////////////////////////////
			// first, we save the file. We do not want ALL daves to be saved.
			SaveInternal(sPath);
		}
		
		bool IsMicrosoftTempFile()
		{
            string sTemp = "~sak";
			string sFile = m_file.GetPath();
			int iPos = sFile.LastIndexOf('\\');
			if (iPos != -1)
			{
				sFile = sFile.Substring(iPos + 1);
			}
			return sFile.StartsWith(sTemp);
		}

		/// <summary>
		/// The key is the full path, so two items for the same path share one key.
		/// </summary>
		public override string MakeKey()
		{
			return m_file.GetPath();
		}
		
		public override void Run()
		{
			UIFeedback feedback = null;
			try
			{
				string sPath = m_file.GetPath();
				CMFileTransaction cmd = null;
				// On this branch feedback stays null, so the finally block skips Done.
				if (IsMicrosoftTempFile())
				{
					cmd = new CMFileTransaction(sPath);
				}
				else
				{
					feedback = new UIFeedback();
					ShowCancelIfAppropriate(feedback, m_eOperation);
					feedback.SetItemCount(GetFeedbackItemCount(), 3);
					cmd = new Rational.Test.Ft.Cm.CMFileTransaction(sPath, feedback);
				}
				RunInternal(cmd);
			}
			finally
			{
				if (feedback != null)
				{
					feedback.Done();
				}
			}
		}
	}
}
