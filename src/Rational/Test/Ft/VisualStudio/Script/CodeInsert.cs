using System;
using Rational.Test.Ft.Services.Ide;
using Rational.Test.Ft.Script.Impl;
using Rational.Test.Ft.Vp.Impl;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.VisualStudio.Dialogs;

namespace Rational.Test.Ft.VisualStudio.Script {
  /// <summary>
  /// Summary description for CodeInsert.
  /// </summary>
  internal class CodeInsert {
    /// <summary>
    /// The one document that all insertions from this instance edit.
    /// </summary>
    private EnvDTE.Document  doc;

    private const string START_FUNCTION_SYNTAX = "Function ";
    private const string END_FUNCTION_SYNTAX = "End Function";
    private const string START_SUB_SYNTAX = "Sub ";
    private const string END_SUB_SYNTAX = "End Sub";
    /// <summary>
    /// InsertVPAction strips these keys from the entries returned for a VP insert.
    /// </summary>
    public const string VPNAME = "VP";
    public const string TESTOBJECTNAME = "TestObjectName";
    
    // When we add a VP, we add the line with the name of the VP (input from the user) and we have to save it first so that the VP 
    // definitions macro can work properly. (It needs the latest saved document for proper computation).
    public CodeInsert(EnvDTE.Document doc) {      this.doc = doc;
    }
    
    public bool AddToCurrentScript(string code) {      
      // The document is saved even when no insertion follows.
      doc.Save(doc.FullName);      
      EnvDTE.TextDocument textDoc =  (EnvDTE.TextDocument) doc.Object("TextDocument");                           

      if (textDoc == null) {
        return false;
      }

      EnvDTE.TextSelection textSelection = (EnvDTE.TextSelection) doc.Selection;

      int insertLine = textDoc.Selection.TopPoint.Line;
      insertLine = GetValidInsertionLine(textDoc);

      // -1 means the caret is outside a body. The user has already been warned, and true is still
      // returned.
      if (insertLine != -1) {
        // The caret line is selected and rewritten as its own text followed by code, so code lands
        // after that line's content.
        textDoc.Selection.GotoLine(insertLine, true);
        textSelection.Text = textSelection.Text + code;
        doc.Activate();   
      }
      return true;
    }

    private String getVpNameToAddToCurrentScrip(String vpName, String testObjectName){
        string         scriptName            = FileManager.StripFileSuffix(doc.Name);
        string         dataStorePath         = OptionManager.GetString("rt.datastore");
        String 		   retVal				= null;
        bool isManual = true;

        // With no rt.datastore option set, the script's own directory is used as the datastore.
        if ((null == dataStorePath) || dataStorePath.Equals("")) {
          dataStorePath = FileManager.GetDirectory(doc.FullName);
        }
        
		try {
			if(dataStorePath != null && scriptName != null && !scriptName.Equals("") && vpName != null && !vpName.Equals("")) {
			  // A baseline loaded as FtVerificationPointData counts as recorded (isManual false).
			  // TestData keeps isManual true, and anything else gets the manual suffix.
			  Object verificationPointData = FtVerificationPointData.Load(FtVerificationPoint.GetVPBaselineFileName(dataStorePath, scriptName, vpName));
			  Object vpType = null;
			  if(verificationPointData is FtVerificationPointData) {
			  	vpType = ((FtVerificationPointData)verificationPointData).GetVPMetaData("FTVerificationPointType");
				isManual = false;
			  } else if(verificationPointData is TestData) {
				vpType = ((TestData)verificationPointData).GetVPMetaData("FTVerificationPointType");
			  } else {
                retVal = InsertIntoService.GetManualVpSuffix(vpName);
			  }
			  
			  if(vpType != null && (vpType is String)) {
			  	String vptypeStr = (String)vpType;
			  	// Only the type at index 2, compared case-insensitively, gets the dynamic suffix.
			  	String VP_OBJ_APP_PROPERTIES = FtVerificationPoint.VerificationPointType[2].ToLower();
			  	if(vptypeStr.ToLower().Equals(VP_OBJ_APP_PROPERTIES)) {
			  		retVal = InsertIntoService.GetDynamicVpSuffix(vpName);
			  	}
			  }
			  
			  // Used when no manual or dynamic suffix was chosen.
			  if(retVal == null) {
			  	retVal = InsertIntoService.GetVpSuffix(vpName, isManual);
			  }
			}
		} catch(Exception e) {
      	 	// Exceptions are shown to the user, and whatever retVal holds at that point is
      	 	// returned.
      	 	new UIMessage().ShowThrowableAsError(e);
      	}
      	
        // Non-recorded VPs are prefixed with a test object call. For example, "Button1" gives
        // "Button1()" followed by the suffix.
        if(testObjectName != null && retVal != null && isManual && !testObjectName.Equals("")) {
    		retVal = testObjectName + "()" + retVal;
    	}
   				
    	return retVal;
    }

    public void AddTestObjectToCurrentScript(String testObjectName){
	    String code = testObjectName + InsertIntoService.GetTestObjectSuffix();
	    // The member list pops up only when a text document was found.
	    if (AddToCurrentScript(code)) {
          DisplayPopup();
		}
    }
    
    private void DisplayPopup() {
      if (doc != null) {
        doc.DTE.ExecuteCommand("Edit.ListMembers","");
      }
    }

    /// <summary>
    /// Get the test insert lines that are valid. Basically, return -1 if
    /// the selected line is not inside the body of a subroutine or function.
    /// </summary>
    public static int GetValidInsertionLine(EnvDTE.TextDocument textDoc) {
      int startSubLine = -1;
      int endSubLine   = -1;

      // the line number where we will be inserting this code...
      int lineNumber = textDoc.Selection.TopPoint.Line;

      // look for subroutines
      EnvDTE.EditPoint objP = textDoc.Selection.ActivePoint.CreateEditPoint();
      objP.MoveToLineAndOffset(1,1);

      int startFunctionFlag = -1;
      int endFunctionFlag   = -1;
      int startSubFlag      = -1;
      int endSubFlag        = -1;

      while ((objP.Line <= lineNumber) && (!objP.AtEndOfDocument)) { 
        string line = GetLineText(ref objP);

        // Not StartsWith, so "Public Function X" counts, as does any other line containing
        // "Function " before a comment or a string starts.
        if (!line.StartsWith(END_FUNCTION_SYNTAX) && HasKeyword(line, START_FUNCTION_SYNTAX)) {
          startFunctionFlag = objP.Line;

        } else if (line.StartsWith(END_FUNCTION_SYNTAX)) {
          String lineText = objP.GetText(objP.LineLength).Trim();
          while (lineText.EndsWith(" _")) {
            // for functions & subroutines, if the line text ends with _,
            // it means we are in a multi-line subroutine... backup a bit
            objP.LineUp();
          }       
          endFunctionFlag = objP.Line;

          // A matching End closes the open block by resetting both flags.
          if (startFunctionFlag != -1) {
            startFunctionFlag = -1;
            endFunctionFlag   = -1;
          }

        } else if (!line.StartsWith(END_SUB_SYNTAX) && HasKeyword(line, START_SUB_SYNTAX) ) {
          startSubFlag = objP.Line;

        } else if (line.StartsWith(END_SUB_SYNTAX)) {
          String lineText = objP.GetText(objP.LineLength).Trim();
          while (lineText.EndsWith(" _")) {
            // for functions & subroutines, if the line text ends with _,
            // it means we are in a multi-line subroutine... backup a bit
            objP.LineUp();
          }       
          
          endSubFlag = objP.Line;

          if (startSubFlag != -1) {
            startSubFlag = -1;
            endSubFlag   = -1;
          }
        }

        objP.LineDown();
      }

      if ((startFunctionFlag != -1) && (endFunctionFlag == -1)) {
        startSubLine = startFunctionFlag;
        endSubLine   = endFunctionFlag;
      }

      // Checked after Function, so an open Sub takes precedence when both are open.
      if ((startSubFlag != -1) && (endSubFlag == -1)) {
        startSubLine = startSubFlag;
        endSubLine   = endSubFlag;
      }

      // make the decision...
      if ((lineNumber == startSubLine) || (lineNumber == endSubLine) || 
        ((startSubLine == -1) && (endSubLine == -1))) {
        UIMessage msgUI = new UIMessage();
        msgUI.ShowWarning(Message.Fmt("vs.insertintoscript.nolinelocation"));
        return -1;
      }

      return lineNumber;
    }

    /// <summary>
    /// Whether the keyword stands in the line's code, before any comment or string starts.
    /// </summary>
    private static bool HasKeyword(string line, string keyword) {
      int at = line.IndexOf(keyword);
      return at != -1 && line.IndexOfAny(new char[] { '\'', '"' }, 0, at) == -1;
    }

    public void AddVpToCurrentScript(String vpName, String testObjectName){
    	String code = getVpNameToAddToCurrentScrip(vpName, testObjectName);
	    if (code != null && !code.Equals("")) {
          AddToCurrentScript(code);
		}
    }
    
    /// <summary>
    /// Takes the specified edit point, and returns the text of the line, advancing to all
    /// possible lines that make up that logical line (if the line is broken over several
    /// physical lines).  The edit point is moved to the last line of the line, such that the
    /// next LineDown will move to the first line of the next statement.
    /// </summary>
    /// <param name="ep">The edit point to begin on. At completion, this will be the last line
    /// of the breakdown.</param>
    /// <returns>The whole line of text that made up the specified edit point.</returns>
    private static String GetLineText(ref EnvDTE.EditPoint ep) {
      String sCurrText = ep.GetText(ep.LineLength).Trim();
      while (sCurrText.EndsWith(" _")) { // VB line continuation
        // while the text of this line ends with a line continuance char,
        // we know there is another line attached.
        ep.LineDown();
        // Only the "_" is dropped, keeping the space. For example, "Call Foo(a, _" followed by
        // "b)" gives "Call Foo(a, b)".
        sCurrText = sCurrText.Substring(0, sCurrText.Length-1) + ep.GetText(ep.LineLength).Trim();
      }
      return sCurrText;
    }
  }
}
