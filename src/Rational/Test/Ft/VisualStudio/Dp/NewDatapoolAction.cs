namespace Rational.Test.Ft.VisualStudio.Dp
{
    using System;
    using System.IO;
    using Rational.Test.Ft.Util;
    using Rational.Test.Ft.Application;
    using Rational.Test.Ft.VisualStudio.Dialogs;
    using Rational.Test.Ft.Script.Impl;
    using EnvDTE;
    using Rational.Test.Ft.Datapool.Impl;

    /// <summary>
    /// <p><b>INTENT:</b>  Creates a new datapool file in the datastore and
    /// verifies the names of new datapools.
    /// </p>
    /// </summary>
    ///
    /// <seealso cref="NewDatapoolPage"/>
    /// <seealso cref="NewDatapoolWizard"/>
    ///
    internal class NewDatapoolAction
    {
        private string datastore;
        private string datapoolFile;
        private DTE dte = null;


        /// <summary>
        /// Constructor. Allocates a new instance of this object.
        /// </summary>
        ///
        /// <param name="dte">
        /// The dte object from MSDEV.
        /// </param>
        ///
        /// <param name="datastore">
        /// The path to the Test project ('$(DATASTORE)').
        /// </param>
        ///
        /// <param name="datapoolFile">
        /// The path to the new CSV or DataPool file to create.
        /// </param>
        ///
        public NewDatapoolAction(DTE dte, string datastore, String datapoolFile)
        {
            this.datastore = datastore;
            this.datapoolFile = datapoolFile;
            this.dte = dte;
        }

      
        /// <summary>
        /// Runs the action to create a new datapool.
        /// </summary>
        ///
        /// <returns>
        /// <code>True</code> if method succeeds, else <code>false</code>.
        /// </returns>
        /// <exception cref="System.Exception">
        /// Thrown when system error occurs.
        /// </exception>
        ///
        public bool Run()
        {
            // Creation is handed to the Java server; this always returns true and failures surface
            // only as exceptions.
            LogExtensionUtil.GetJavaServer().CreateDataset(this.datastore, this.datapoolFile);
            return true;
        }


        /// <summary>
        /// Checks to see if the name of the new datapool is valid or not.
        /// The datapool name and all names on the path must be valid and
        /// not previously used. 
        /// </summary>
        ///
        public static void VerifyDatapoolName(String datastore, String filepath, String lang)
        {
            FileInfo file = new FileInfo(filepath);
            String ext = file.Extension;
            String name = file.Name;

            // The extension is removed only when it matches the language; another extension stays
            // in the name and fails the dot check.
            if (ext == "." + lang)
            {
                name = name.Substring(0, name.Length - ext.Length);
            }

            // Example: "data.v2.csv" with lang "csv" leaves "data.v2", which contains a dot and is
            // rejected.
            if (name.IndexOf('.') != -1)
            {
                String noDotsErr = Message.Fmt("newdatapoolaction.hasdot");

                UIMessage uiText = new UIMessage();
                uiText.ShowError(noDotsErr);

                // The error is shown and then thrown, so callers need not show it again.
                throw new Exception(noDotsErr);
            }
            try
            {
                ScriptDefinition.VerifyDatapoolName(name, lang);

                int i = 0;
                // Assumes filepath begins with datastore; the rest is the project-relative path
                // checked segment by segment.
                String @string = filepath.Substring(datastore.Length);
                if (@string.StartsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    @string = @string.Substring(1);
                }
                while (@string.Length > 0)
                {
                    // Example: "a\b\pool.csv" checks "a", "b" and "pool.csv" as folder names in
                    // turn.
                    i = @string.IndexOf(Path.DirectorySeparatorChar);
                    if (i != -1)
                    {
                        ScriptDefinition.VerifyTestFolderName(@string.Substring(0, i), lang);
                        @string = @string.Substring(i + 1);
                    }
                    else
                    {
                        ScriptDefinition.VerifyTestFolderName(@string, lang);
                        break;
                    }
                }
            }
            catch (Exception err)
            {
                UIMessage uiText = new UIMessage();
                uiText.ShowThrowableAsError(err);
                // Rethrowing with throw err resets the stack trace to this method.
                throw err;
            }

            // A folder with the same name as the datapool in the same directory is rejected.
            if (FolderExists(file, name))
            {
                String existErr = Message.Fmt("vs.newdatapoolpage.folderexists");

                UIMessage uiText = new UIMessage();
                uiText.ShowError(existErr);

                throw new Exception(existErr);
            }
        }


        /// <summary>
        /// Returns <code>true</code> if a folder of the provided name
        /// exists in the same directory as the file provided.
        /// </summary>
        ///
        private static bool FolderExists(FileInfo file, String name)
        {
            DirectoryInfo direc = file.Directory;
            // A directory that does not exist yet cannot hold a clashing folder.
            if (direc.Exists)
            {
                foreach (DirectoryInfo folder in direc.GetDirectories())
                {
                    // This comparison is case-sensitive.
                    if (folder.Name.Equals(name))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
