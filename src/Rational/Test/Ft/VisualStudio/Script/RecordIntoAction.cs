/*
 * Records new steps into the script open in the active Visual Studio editor. Run closes the other
 * tools, finds a valid insertion line, and derives the dotted script name from the document's path
 * relative to its project folder. It then saves and closes the document, loads the script
 * definition to find its map, and runs RecordIntoService at that line. A separate thread then
 * reopens the file and moves the caret to the start line, using the file and startLine fields that
 * Run set before starting it. A shared map longer than 600 bytes is opened after recording.
 */
using System;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using System.Threading;

using EnvDTE;

using Rational.Test.Ft;
using Rational.Test.Ft.Datapool;
using Rational.Test.Ft.Ui.WizardDialog;
using Rational.Test.Ft.Cm;
using Rational.Test.Ft.Services;
using Rational.Test.Ft.Services.Ide;
using Rational.Test.Ft.VisualStudio.Dialogs;
using Rational.Test.Ft.VisualStudio.Project;
using Rational.Test.Ft.VisualStudio.Cm;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Script.Impl;
using Rational.Test.Ft.Ui;

namespace Rational.Test.Ft.VisualStudio.Script
{
    class RecordIntoAction
    {
        EnvDTE.DTE dte;
        /// <summary>
        /// Set by Run and read by OpenDelegate on another thread, together with file.
        /// </summary>
        private int startLine;
        FileInfo file;
        private static FtDebug debug = new FtDebug("RecordIntoAction");

        public RecordIntoAction(EnvDTE.DTE dte)
        {
            this.dte = dte;
        }

        public void Run()
        {
            UIMessage msgObj = new UIMessage();
            if (!AppToolService.EnsureAppToolClosed(msgObj, 0) || !EnablerService.EnsureEnablerClosed(msgObj, 0) || !ObjectToolService.EnsureObjectToolClosed(msgObj, 0))
            {
                return;
            }

            Document doc = dte.ActiveDocument;

            TextDocument txtdoc = (TextDocument)doc.Object("TextDocument");

            // Only a document that exposes a text model goes on to recording.
            if (txtdoc != null)
            {
                this.startLine = CodeInsert.GetValidInsertionLine(txtdoc);

                // -1 means there is no valid insertion point, so nothing is closed or recorded.
                if (startLine == -1)
                    return;

                file = new FileInfo(doc.FullName);

                String project = doc.ProjectItem.ContainingProject.FileName;

                // The project folder is the directory that holds the project file.
                project = new FileInfo(project).Directory.FullName;

                // With project folder "C:\proj" and document "C:\proj\a\Script1.vb", the steps
                // below give "\a\Script1.vb", then "\a\Script1", then "a.Script1".
                String script = file.FullName.Substring(project.Length);

                script = script.Substring(0, script.Length - file.Extension.Length);

                script = script.Replace(Path.DirectorySeparatorChar.ToString(), ".").Trim(new char[] { '.' });

                // The document is saved and closed before recording; OpenDelegate reopens it
                // afterwards.
                doc.Close(EnvDTE.vsSaveChanges.vsSaveChangesYes);

                IDEModes modes = IDEModes.GetInstance();
                rational_ide ide = rational_ide.GetIDE();

                ScriptDefinition sd = ScriptDefinition.Load(ScriptDefinition.GetFile(project, script));
                String map = sd.GetMapName();

                FileInfo mapFile = null;
                long mapLength = -1;

                // Only a shared map (file type 4) is measured, as NewScriptWizard does.
                if (map != null && !map.Equals("") && FileManager.GetFileType(FileManager.GetFileSuffix(map)) == 4)
                {
                    mapFile = new FileInfo(project + "\\" + map);
                }
                // With no shared map, or none on disk, the length is 0, so the map is not opened
                // after recording.
                mapLength = mapFile != null && mapFile.Exists ? mapFile.Length : 0;

                UIMessage dlg = new UIMessage();
                new RecordIntoService(IDEModes.GetInstance(), dlg, ide).Run(project, script, startLine);
                // OpenDelegate starts only after RecordIntoService.Run returns, and runs alongside
                // the map opening below.
                System.Threading.Thread postRecord = new System.Threading.Thread(new ThreadStart(OpenDelegate));
                postRecord.Start();

                if (mapLength > 600)
                    new OpenMapAfterRecordingService(dlg).run(project, script, sd, mapLength);
            }
        }
        /// <summary>
        /// Runs on the thread started by Run and uses the file and startLine that Run stored.
        /// </summary>
        private void OpenDelegate()
        {
            try
            {
                // The caret moves only in the reopened script; a failure to reopen is shown.
                dte.OpenFile(EnvDTE.Constants.vsViewKindPrimary, file.FullName).Visible = true;
                ((TextDocument)dte.ActiveDocument.Object("TextDocument")).Selection.GotoLine(startLine, false);
            }
            catch (Exception ex)
            {
                new UIMessage().ShowThrowableAsError(ex);
            }
        }
    }
}
