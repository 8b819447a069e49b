using System;

using System.IO;
using System.Text;

using EnvDTE;

using RFTCM = Rational.Test.Ft.Cm;

using Rational.Test.Ft.Cm;
using Rational.Test.Ft.Application;
using Rational.Test.Ft.Script.Impl;
using Rational.Test.Ft.Services;

using Rational.Test.Ft.VisualStudio;
using Rational.Test.Ft.Util;
namespace Rational.Test.Ft.VisualStudio.Cm
{
	// This class provides common functionality for
	// the Checkin Post Trigger and the checkout pre trigger.
	public class FileCommon
	{
		// the dte object for a script
		protected DTE	m_dte;

		// file location - used when the editor is not there.
		protected string	m_sLocation;

		// constructor for a script with an editor
		public FileCommon(DTE dte)
		{
			m_dte = dte;
		}

		// constructor for a file.
		public FileCommon(string sLocation)
		{
			m_sLocation = sLocation;
		}

		///////////////////////////////////////////////////////////////////
		// converts something like com.example.myStuff.Stuff to com.example.myStuff
		protected string PackageName2Namespace(string sOldName)
		{
			// Splits at the last dot, so "a.b.C" gives "a.b"; a name with no dot has no namespace
			// and gives "".
			int iPos = sOldName.LastIndexOf('.');
			if (iPos != -1)
			{
				return sOldName.Substring(0, iPos);
			}
			return "";
		}

		///////////////////////////////////////////////////////////////////
		// converts something like com.example.myStuff.Stuff to Stuff
		protected string PackageName2ClassName(string sOldName)
		{
			int iPos = sOldName.LastIndexOf('.');
			if (iPos != -1)
			{
				// Takes everything after the last dot, so "a.b.C" gives "C"; a name with no dot is
				// returned unchanged.
				return sOldName.Substring(iPos + 1, sOldName.Length - (iPos +1));
			}
			return sOldName;
		}

		///////////////////////////////////////////////////////////////////
		protected void Save()
		{
			// if we are using an editor, we can save the document.
			if (m_dte != null)
			{
				Document doc = m_dte.ActiveDocument;
				if (doc != null)
				{
					// Only the active document is saved, and only when built with an editor; the
					// no-editor constructor makes this a no-op.
					doc.Save(doc.FullName);
				}
			}
		}
		string ScriptName2ClassName(string sOldScriptName)
		{
			int iPos = sOldScriptName.LastIndexOf('.');
			if (iPos != -1)
			{
				return sOldScriptName.Substring(iPos + 1);
			}
			return sOldScriptName;
		}

		///////////////////////////////////////////////////////////////////
		// replaces the first occurance of a string with the new string
		protected void Replace(string searchString, string newString)
		{
			// m_dte is only set by the editor constructor, so this must not be called on an
			// instance built from a location.
			Document doc = m_dte.ActiveDocument;
			if (doc != null)
			{
				EnvDTE.TextDocument txtDoc = (EnvDTE.TextDocument) doc.Object("TextDocument");
				if (txtDoc != null)
				{
				    EnvDTE.TextRanges ranges = null;
					// Whole-word matching keeps "Foo" from matching inside "FooHelper".
					txtDoc.ReplacePattern(searchString, newString, 
						(int)EnvDTE.vsFindOptions.vsFindOptionsMatchWholeWord, ref ranges);
				}
			}
		}

		///////////////////////////////////////////////////////////////////
		protected void Append(string sAppend)
		{
			Document doc = m_dte.ActiveDocument;
			if (doc != null)
			{
				TextDocument txtDoc = (TextDocument) doc.Object("TextDocument");
				if (txtDoc != null)
				{
					// Inserts at the end of the document, after any existing trailing text.
					EditPoint ep = txtDoc.EndPoint.CreateEditPoint();
					ep.Insert(sAppend);
				}
			}
		}

		///////////////////////////////////////////////////////////////////
		protected void AppendNoEditor(string sAppend)
		{
			//CR3825: using UTF8Encoding instead of the system default 
			UTF8Encoding utf8 = new UTF8Encoding();
			StreamReader    reader = new StreamReader(m_sLocation, utf8);
			reader.BaseStream.Seek(0, SeekOrigin.Begin);
			string srcContent = reader.ReadToEnd();
			reader.Close();
			
			// Reads the whole file into memory and rewrites it in full; the file must exist at
			// m_sLocation.
			srcContent += sAppend;
			
			// File.CreateText writes UTF-8 and truncates the file before writing.
			StreamWriter    writer = File.CreateText(m_sLocation);
			writer.Write(srcContent);
			writer.Close();
		}

		///////////////////////////////////////////////////////////////////
		protected void ReplaceNoEditor(string searchString, string newString)
		{
			//CR3825: using UTF8Encoding instead of the system default 
			UTF8Encoding utf8 = new UTF8Encoding();
			StreamReader    reader = new StreamReader(m_sLocation, utf8);
			reader.BaseStream.Seek(0, SeekOrigin.Begin);
			string srcContent = reader.ReadToEnd();
			reader.Close();
			
			// Only matches the name when preceded by a space and followed by a space, CR or LF, so
			// names next to punctuation or at the start of a line are left alone.
			string sOldBeg	= " " + searchString +  " ";
			string sNewBeg	= " " + newString  + " ";
			srcContent	= srcContent.Replace(sOldBeg, sNewBeg);
			
			// The CR and LF variants catch a name at the end of a line under either line-ending
			// style.
			sOldBeg	= " " + searchString +  "\r";
			sNewBeg	= " " + newString  + "\r";
			srcContent	= srcContent.Replace(sOldBeg, sNewBeg);

			sOldBeg	= " " + searchString +  "\n";
			sNewBeg	= " " + newString  + "\n";
			srcContent	= srcContent.Replace(sOldBeg, sNewBeg);
						
			StreamWriter    writer = File.CreateText(m_sLocation);
			writer.Write(srcContent);
			writer.Close();
		}
	}
}
