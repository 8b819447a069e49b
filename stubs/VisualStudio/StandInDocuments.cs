// Part of the stand-in Visual Studio (not the real host): open documents as text files, with
// the selection, edit points and find that the add-in uses to read and edit them. Lines and
// offsets are 1-based, as in Visual Studio; a line break counts as one character.
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using EnvDTE;

namespace VisualStudio
{
	/// <summary>
	/// Keeps each open document as a list of lines read from disk and gives it Visual Studio's
	/// document, selection, edit-point and find members, all reading and editing that shared list
	/// through offsets counted from the start of the text.
	/// </summary>
	internal class StandInDocuments : IEnumerable
	{
		private readonly StandInDte dte;
		private readonly ArrayList documents = new ArrayList();

		public StandInDocuments(StandInDte dte)
		{
			this.dte = dte;
			Find = new StandInFind(this);
		}

		public StandInDocument Active { get; set; }
		public StandInFind Find { get; private set; }
		public int Count { get { return documents.Count; } }

		/// <summary>
		/// By 1-based index or by file name.
		/// </summary>
		public object Item(object index)
		{
			if (index is int)
				return documents[(int)index - 1];
			foreach (StandInDocument document in documents)
				if (String.Compare(document.Name, index.ToString(), true) == 0 || String.Compare(document.FullName, index.ToString(), true) == 0)
					return document;
			throw new ArgumentException("No document " + index);
		}

		public IEnumerator GetEnumerator()
		{
			ArrayList seen = new ArrayList();
			foreach (StandInDocument document in documents)
				seen.Add(Forwarder.As<Document>(document));
			return seen.GetEnumerator();
		}

		/// <summary>
		/// Opens the file, or activates it where it is open already.
		/// </summary>
		public StandInDocument Open(string file)
		{
			string path = Path.GetFullPath(file);
			StandInDocument found = null;
			foreach (StandInDocument document in documents)
				if (String.Compare(document.FullName, path, true) == 0)
					found = document;
			if (found == null)
			{
				found = new StandInDocument(dte, this, path);
				documents.Add(found);
			}
			Active = found;
			return found;
		}

		public void Closed(StandInDocument document)
		{
			documents.Remove(document);
			if (Active == document)
				Active = documents.Count > 0 ? (StandInDocument)documents[documents.Count - 1] : null;
		}
	}

	internal class StandInDocument
	{
		private readonly StandInDte dte;
		private readonly StandInDocuments documents;
		private readonly string file;
		private readonly string newLine;
		private readonly StandInSelection selection;

		public StandInDocument(StandInDte dte, StandInDocuments documents, string file)
		{
			this.dte = dte;
			this.documents = documents;
			this.file = file;
			string text = File.Exists(file) ? File.ReadAllText(file) : "";
			newLine = text.Contains("\r\n") ? "\r\n" : "\n";
			Lines = new ArrayList(text.Replace("\r\n", "\n").Split('\n'));
			Saved = true;
			Window = new StandInWindow(null, this);
			selection = new StandInSelection(this);
		}

		/// <summary>
		/// The text, a string a line without its line break.
		/// </summary>
		public ArrayList Lines { get; private set; }
		public StandInWindow Window { get; private set; }
		public bool Saved { get; set; }
		public string FullName { get { return file; } }
		public string Name { get { return Path.GetFileName(file); } }
		public object DTE { get { return dte.Api; } }
		public object Selection { get { return Forwarder.As<TextSelection>(selection); } }
		public StandInSelection SelectionModel { get { return selection; } }

		public object ProjectItem
		{
			get { return new StandInProjectItem(dte.SolutionModel.ProjectOf(file)); }
		}

		/// <summary>
		/// The model kind is ignored, so every call gives a TextDocument view; in Visual Studio the
		/// kind asked for chooses the object.
		/// </summary>
		public object Object(string modelKind)
		{
			return Forwarder.As<TextDocument>(new StandInTextDocument(this));
		}

		public void Activate()
		{
			documents.Active = this;
		}

		public vsSaveStatus Save(string fileName)
		{
			StringBuilder text = new StringBuilder();
			for (int i = 0; i < Lines.Count; i++)
				text.Append(i == 0 ? "" : newLine).Append(Lines[i]);
			File.WriteAllText(fileName == null || fileName.Length == 0 ? file : fileName, text.ToString());
			Saved = true;
			return vsSaveStatus.vsSaveSucceeded;
		}

		public void Close(vsSaveChanges save)
		{
			if (save == vsSaveChanges.vsSaveChangesYes)
				Save(file);
			documents.Closed(this);
		}

		public string Line(int line)
		{
			return (string)Lines[line - 1];
		}

		/// <summary>
		/// Offset from the start of the text of a line and 1-based offset.
		/// </summary>
		public int Absolute(int line, int offset)
		{
			int at = 0;
			for (int i = 1; i < line; i++)
				at += Line(i).Length + 1;
			return at + offset - 1;
		}

		public string Text
		{
			get { return String.Join("\n", (string[])Lines.ToArray(typeof(string))); }
			set
			{
				Lines = new ArrayList(value.Replace("\r\n", "\n").Split('\n'));
				Saved = false;
			}
		}

		/// <summary>
		/// The line and 1-based offset of an offset from the start of the text.
		/// </summary>
		public void Position(int absolute, out int line, out int offset)
		{
			line = 1;
			while (line < Lines.Count && absolute > Line(line).Length)
			{
				absolute -= Line(line).Length + 1;
				line++;
			}
			offset = Math.Min(absolute, Line(line).Length) + 1;
		}

		public void Replace(int start, int length, string with)
		{
			string text = Text;
			Text = text.Substring(0, start) + with + text.Substring(start + length);
		}
	}

	internal class StandInProjectItem
	{
		private readonly StandInProject project;

		public StandInProjectItem(StandInProject project)
		{
			this.project = project;
		}

		public object ContainingProject { get { return project; } }
	}

	internal class StandInTextDocument
	{
		private readonly StandInDocument document;

		public StandInTextDocument(StandInDocument document)
		{
			this.document = document;
		}

		public object Selection { get { return document.SelectionModel; } }
		public object StartPoint { get { return new StandInPoint(document, 1, 1); } }

		public object EndPoint
		{
			get { return new StandInPoint(document, document.Lines.Count, document.Line(document.Lines.Count).Length + 1); }
		}

		public bool ReplacePattern(string findText, string replaceText, int findOptions, ref TextRanges tags)
		{
			// Passing false ignores the regular-expression flag that findOptions can carry, and
			// tags is left as it was; in Visual Studio that flag makes the pattern a regular
			// expression, and tags receives the tagged subexpressions.
			Regex pattern = StandInFind.Pattern(findText, findOptions, false);
			string text = document.Text;
			if (!pattern.IsMatch(text))
				return false;
			document.Text = pattern.Replace(text, replaceText.Replace("$", "$$"));
			return true;
		}
	}

	/// <summary>
	/// A place in a document: the VirtualPoint, TextPoint and EditPoint of Visual Studio.
	/// </summary>
	internal class StandInPoint
	{
		private readonly StandInDocument document;

		public StandInPoint(StandInDocument document, int line, int offset)
		{
			this.document = document;
			Line = line;
			LineCharOffset = offset;
		}

		public int Line { get; private set; }
		public int LineCharOffset { get; private set; }
		public int LineLength { get { return document.Line(Line).Length; } }
		public int Absolute { get { return document.Absolute(Line, LineCharOffset); } }

		public bool AtEndOfDocument
		{
			get { return Line == document.Lines.Count && LineCharOffset > LineLength; }
		}

		public object CreateEditPoint()
		{
			return new StandInPoint(document, Line, LineCharOffset);
		}

		public void MoveToLineAndOffset(int line, int offset)
		{
			Line = Math.Max(1, Math.Min(line, document.Lines.Count));
			LineCharOffset = Math.Max(1, Math.Min(offset, LineLength + 1));
		}

		public void MoveToAbsolute(int absolute)
		{
			int line, offset;
			document.Position(absolute, out line, out offset);
			Line = line;
			LineCharOffset = offset;
		}

		public void StartOfDocument() { MoveToLineAndOffset(1, 1); }
		public void StartOfLine() { LineCharOffset = 1; }
		public void EndOfLine() { LineCharOffset = LineLength + 1; }
		public void LineUp(int count) { MoveToLineAndOffset(Line - count, LineCharOffset); }
		public void LineDown(int count) { MoveToLineAndOffset(Line + count, LineCharOffset); }

		/// <summary>
		/// The text from here over a count of characters, or up to another point.
		/// </summary>
		public string GetText(object pointOrCount)
		{
			int start, end;
			Span(pointOrCount, out start, out end);
			return document.Text.Substring(start, end - start);
		}

		public void Insert(string text)
		{
			int at = Absolute;
			document.Replace(at, 0, text.Replace("\r\n", "\n"));
			MoveToAbsolute(at + text.Replace("\r\n", "\n").Length);
		}

		/// <summary>
		/// The flags argument is ignored here; Visual Studio reads it as replace options, such as
		/// keeping markers or formatting the new text.
		/// </summary>
		public void ReplaceText(object pointOrCount, string text, int flags)
		{
			int start, end;
			Span(pointOrCount, out start, out end);
			document.Replace(start, end - start, text.Replace("\r\n", "\n"));
			MoveToAbsolute(start);
		}

		/// <summary>
		/// Finds the pattern from here on; on success this point moves to the start of the match
		/// and endPoint to its end.
		/// </summary>
		public bool FindPattern(string pattern, int findOptions, ref EditPoint endPoint, ref TextRanges tags)
		{
			// As in ReplacePattern, the regular-expression flag in findOptions is ignored and tags
			// is not filled, unlike Visual Studio.
			Match match = StandInFind.Pattern(pattern, findOptions, false).Match(document.Text, Absolute);
			if (!match.Success)
				return false;
			StandInPoint end = new StandInPoint(document, 1, 1);
			end.MoveToAbsolute(match.Index + match.Length);
			endPoint = Forwarder.As<EditPoint>(end);
			MoveToAbsolute(match.Index);
			return true;
		}

		private void Span(object pointOrCount, out int start, out int end)
		{
			int other;
			if (pointOrCount is int)
				other = Math.Min(Absolute + (int)pointOrCount, document.Text.Length);
			else
				other = ((TextPoint)pointOrCount).AbsoluteCharOffset - 1;
			start = Math.Min(Absolute, other);
			end = Math.Max(Absolute, other);
		}

		public int AbsoluteCharOffset { get { return Absolute + 1; } }
	}

	internal class StandInSelection
	{
		private readonly StandInDocument document;
		private readonly StandInPoint anchor;
		private readonly StandInPoint active;

		public StandInSelection(StandInDocument document)
		{
			this.document = document;
			anchor = new StandInPoint(document, 1, 1);
			active = new StandInPoint(document, 1, 1);
		}

		public object ActivePoint { get { return new StandInPoint(document, active.Line, active.LineCharOffset); } }

		public object TopPoint
		{
			get { return anchor.Absolute <= active.Absolute ? new StandInPoint(document, anchor.Line, anchor.LineCharOffset) : ActivePoint; }
		}

		public int AnchorColumn { get { return anchor.LineCharOffset; } }
		public bool IsEmpty { get { return anchor.Absolute == active.Absolute; } }

		public string Text
		{
			get { return document.Text.Substring(Math.Min(anchor.Absolute, active.Absolute), Math.Abs(anchor.Absolute - active.Absolute)); }
			set
			{
				int start = Math.Min(anchor.Absolute, active.Absolute);
				document.Replace(start, Math.Abs(anchor.Absolute - active.Absolute), value.Replace("\r\n", "\n"));
				Select(start + value.Replace("\r\n", "\n").Length, start + value.Replace("\r\n", "\n").Length);
			}
		}

		public void Select(int from, int to)
		{
			anchor.MoveToAbsolute(from);
			active.MoveToAbsolute(to);
		}

		public void MoveToLineAndOffset(int line, int offset, bool extend)
		{
			active.MoveToLineAndOffset(line, offset);
			if (!extend)
				anchor.MoveToLineAndOffset(active.Line, active.LineCharOffset);
		}

		public void MoveToPoint(TextPoint point, bool extend)
		{
			MoveToLineAndOffset(point.Line, point.LineCharOffset, extend);
		}

		/// <summary>
		/// Goes to a line; with select, the whole line is selected.
		/// </summary>
		public void GotoLine(int line, bool select)
		{
			MoveToLineAndOffset(line, 1, false);
			if (select)
				active.EndOfLine();
		}

		public void CharLeft(bool extend, int count)
		{
			active.MoveToAbsolute(Math.Max(0, active.Absolute - count));
			if (!extend)
				anchor.MoveToAbsolute(active.Absolute);
		}

		public void Collapse()
		{
			anchor.MoveToAbsolute(active.Absolute);
		}

		/// <summary>
		/// Finds the text from the selection on and selects it.
		/// </summary>
		public bool FindText(string pattern, int findOptions)
		{
			Match match = StandInFind.Pattern(pattern, findOptions, false).Match(document.Text, Math.Max(anchor.Absolute, active.Absolute));
			if (!match.Success)
				return false;
			Select(match.Index, match.Index + match.Length);
			return true;
		}

		/// <summary>
		/// Replaces the text throughout the document.
		/// </summary>
		public bool ReplaceText(string findText, string replaceText, int findOptions)
		{
			return new StandInTextDocument(document).ReplacePattern(findText, replaceText, findOptions, ref tagsNone);
		}

		private TextRanges tagsNone;
	}

	/// <summary>
	/// Find in the active document, from its selection on.
	/// </summary>
	internal class StandInFind
	{
		private readonly StandInDocuments documents;

		public StandInFind(StandInDocuments documents)
		{
			this.documents = documents;
		}

		public string FindWhat { get; set; }
		public vsFindTarget Target { get; set; }
		public bool MatchCase { get; set; }
		public bool MatchWholeWord { get; set; }
		public bool Backwards { get; set; }
		public bool MatchInHiddenText { get; set; }
		public vsFindPatternSyntax PatternSyntax { get; set; }
		public vsFindAction Action { get; set; }

		/// <summary>
		/// Target, Action and MatchInHiddenText are ignored, so Execute only finds and selects in
		/// the active document; in Visual Studio the action can also replace, and the target can
		/// name other places to search.
		/// </summary>
		public vsFindResult Execute()
		{
			StandInDocument document = documents.Active;
			if (document == null)
				return vsFindResult.vsFindResultNotFound;
			int options = (MatchCase ? (int)vsFindOptions.vsFindOptionsMatchCase : 0) | (MatchWholeWord ? (int)vsFindOptions.vsFindOptionsMatchWholeWord : 0);
			Regex pattern = Pattern(FindWhat, options, PatternSyntax == vsFindPatternSyntax.vsFindPatternSyntaxRegExpr);
			StandInSelection selection = document.SelectionModel;
			StandInPoint top = (StandInPoint)selection.TopPoint;
			string text = document.Text;
			Match found = null;
			if (Backwards)
			{
				foreach (Match match in pattern.Matches(text))
					if (match.Index < top.Absolute)
						found = match;
			}
			else
			{
				int from = top.Absolute + (selection.IsEmpty ? 0 : 1);
				Match match = from <= text.Length ? pattern.Match(text, from) : Match.Empty;
				if (match.Success)
					found = match;
			}
			if (found == null)
				return vsFindResult.vsFindResultNotFound;
			selection.Select(found.Index, found.Index + found.Length);
			return vsFindResult.vsFindResultFound;
		}

		public static Regex Pattern(string what, int findOptions, bool regularExpression)
		{
			string pattern = regularExpression ? what : Regex.Escape(what);
			// A whole word: not part of a longer word at an end that is a word character.
			if ((findOptions & (int)vsFindOptions.vsFindOptionsMatchWholeWord) != 0 && what.Length > 0)
				pattern = (Regex.IsMatch(what.Substring(0, 1), @"\w") ? @"(?<!\w)" : "") + pattern + (Regex.IsMatch(what.Substring(what.Length - 1), @"\w") ? @"(?!\w)" : "");
			return new Regex(pattern, (findOptions & (int)vsFindOptions.vsFindOptionsMatchCase) != 0 ? RegexOptions.None : RegexOptions.IgnoreCase);
		}
	}
}
