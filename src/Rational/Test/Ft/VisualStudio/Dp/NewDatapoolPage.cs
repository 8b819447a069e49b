namespace Rational.Test.Ft.VisualStudio.Dp
{
    using System;
    using System.IO;

    using Rational.Test.Ft.Ui.WizardDialog;
    using Rational.Test.Ft.Util;
    using Rational.Test.Ft.Datapool.Impl;
    using Rational.Test.Ft.Application;
    using Rational.Test.Ft.Runtime;

    /// <summary>
    /// <p><b>INTENT:</b>  Collects the inputs for a new Test Datapool location and
    /// Create New Datapool methods. The inputs are: new datapool name and
    /// existing datapool location and type of separator (comma or colon).
    /// </p>
    /// </summary>
    ///
    /// <seealso cref="NewDatapoolWizard"/>
    ///
    internal class NewDatapoolPage : WizardPage
    {
        private NewDatapoolPageControl pageControl = null;
        private string fromFile = null;
        private string datastore = null;
        private string datapoolFileString;
        private string datapoolFile;
        private string separator;
        private bool firstRowHeader;
        private bool isVisible = false;

        /// <summary>
        /// Constructor. Allocates a new instance of this object.
        /// </summary>
        ///
        /// <param name="datastore">
        /// The path to the location of the datastore ("project location")
        /// </param>
        ///
        /// <param name="datapoolFile">
        /// The path of the datapool that was selected by the user.
        /// </param>
        ///
        public NewDatapoolPage(string datastore, string datapoolFile)
        {
            // The control is created before datastore is set, so the control's constructor must
            // not rely on this page's fields.
            pageControl = new NewDatapoolPageControl(this);
            SetControl(pageControl);

            this.datastore = datastore;
            this.datapoolFile = datapoolFile;
        }


        /// <summary>
        /// Called by page control to change the visibility of the page. If visible,
        /// then the image will inherited from the image supplied by the wizard.
        /// </summary>
        ///
        public override void SetVisible(bool visible)
        {
            isVisible = visible;
            if (visible)
            {
                // get the datastore from the wizard
                NewDatapoolWizard newWizard = (NewDatapoolWizard)GetWizard();
                // The wizard's datastore replaces the one passed to the constructor each time the
                // page is shown.
                datastore = newWizard.GetDatastore();

                SetTitle(Message.Fmt("vs.newdatapoolpage.title"));
                SetDescription(Message.Fmt("vs.newdatapoolpage.desc"));
                SetImage(4);
                pageControl.buttonBrowseTM.Text = Message.Fmt("vs.newdatapoolpage.browsetm");
                pageControl.buttonBrowseFS.Text = Message.Fmt("vs.newdatapoolpage.browse");
                pageControl.labelImportDatapool.Text = Message.Fmt("vs.newdatapoolpage.datapools");
                pageControl.labelSeparator.Text = Message.Fmt("vs.newdatapoolpage.separator");
                pageControl.checkBoxHeader.Text = Message.Fmt("vs.newdatapoolpage.header");
                pageControl.labelExplain.Text = Message.Fmt("vs.newdatapoolpage.explain");
                pageControl.groupBoxCSVformatoptions.Text = Message.Fmt("vs.newdatapoolpage.csvoption");

                SetDatapoolValues();

                bool complete = pageControl.IsPageComplete();
                SetPageComplete(complete);
            }
        }

        /// <summary>
        /// Called when the help button is pressed.  Opens online help.
        /// </summary>
        ///
        public override void PerformHelp()
        {
            rational_ide.GetIDE().OpenHelp("DPSelectDatatoImportDB.htm");
        }


        private void SetDatapoolValues()
        {
            // With no container the relative path stays null and is passed to DatapoolCreate as
            // null.
            if (((NewDatapoolWizard)GetWizard()).GetContainer() == null)
            {
                datapoolFileString = null;
                return;
            }

            // determine the location for the db string and the datapool Folder string
            FileInfo file = new FileInfo(datapoolFile);
            // The dotted name computed here is never stored or returned.
            String name = file.FullName.Substring(datastore.Length);
            name = name.Substring(0, name.Length - file.Extension.Length).Replace(Path.DirectorySeparatorChar, '.').Trim(new char[]{'.'});
            // Example: datastore "C:\proj" and file "C:\proj\d\pool.csv" give "\d\pool.csv",
            // keeping the leading separator.
            datapoolFileString = datapoolFile.Substring(datastore.Length);
        }


        /// <summary>
        /// Sets the path to the file to import.
        /// </summary>
        ///
        public void SetImportFile(String fromFile)
        {
            this.fromFile = fromFile;
        }


        /// <summary>
        /// Gets the path to the file to import.
        /// </summary>
        ///
        public string GetImportFile()
        {
            // The control is read only while the page is shown; otherwise the last stored value is
            // returned.
            if (isVisible)
            {
                fromFile = pageControl.GetImportFile();
            }
            return fromFile;
        }


        /// <summary>
        /// Returns the chosen separtor (comma or colon.
        /// </summary>
        ///
        public string GetSeparator()
        {
            if (isVisible)
            {
                separator = pageControl.GetSeparator();
            }
            return separator;
        }


        /// <summary>
        /// Checks to see if the first row is a header row or not.
        /// </summary>
        ///
        public bool IsFirstRowHeader()
        {
            if (isVisible)
            {
                firstRowHeader = pageControl.IsFirstRowHeader();
            }
            return firstRowHeader;
        }


        /// <summary>
        /// Main method to createNewDatapool. Done here to enable visual status
        /// message display to user as operation is progressing.
        /// </summary>
        ///
        public void CreateNewDatapool()
        {
            try
            {
                // An empty path is turned into null so DatapoolCreate creates an empty table
                // instead of importing.
                if ((fromFile == null) || (fromFile.Equals("")))
                {
                    fromFile = null;
                }
                // separator and firstRowHeader hold only values read earlier through their getters
                // while the page was visible; if never read, they keep their defaults.
                new DatapoolCreate(datastore, datapoolFileString, fromFile, separator, firstRowHeader, false, false).Run();
            }
            catch (RationalTestRemoteException ex) 
            { 
                // Rethrowing with throw ex resets the stack trace to this method.
                throw ex; 
            }
        }
    }
}
