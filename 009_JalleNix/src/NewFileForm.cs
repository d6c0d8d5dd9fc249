/*
 * Collects a directory and a name for a new file, offers a numbered default name that does not yet
 * exist, and keeps OK disabled while a warning says why the entry is not usable. The constructor
 * stores the settings. Load fills the text boxes, trims their lengths and hides the scene options
 * if asked. Each edit trims the lengths and reruns ValidateNewFilePath. On OK the directory is
 * created and the checked radio button is stored in SceneOption before the dialog closes, so
 * callers read NewFilePath, NewFileName and SceneOption only after an OK result.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dratavex.Theme;
using Dratavex.Utils;
using System.IO;
using JalleNix.Properties;

namespace JalleNix
{
    /*
     * A form like dialog shown to the user when he/she wishes to create a new file 
     * For Dratavex Toolset only Dratavex Project files can be created via this form,
     * but the form can be generalized for other file types if needed.
     * */
    public partial class NewFileForm : Dratavex.Theme.Form
    {
        /// <summary>
        /// Tells the caller what to do once the file exists; each member matches one of the three
        /// radio buttons.
        /// </summary>
        public enum SceneOptionType { CreateNew, Import, DoNotCreate }

        private string initialLocation; //Initial location shown to the user
        private string defaultFileName; // Default name shown to the user
        private string extension; // extension of the file to be created
        
        /// <summary>
        /// Stays at CreateNew, the enum's zero value, until OK succeeds, so a cancelled dialog
        /// still reports CreateNew.
        /// </summary>
        private SceneOptionType sceneOption;

        /// <summary>
        /// When false, Load hides the scene option panel and shrinks the form.
        /// </summary>
        private bool showSceneOptions;

        public SceneOptionType SceneOption
        {
            get { return this.sceneOption; }
            private set { this.sceneOption = value; }
        }

        /// <summary>
        /// Built from the live text boxes with the extension given without its dot; for example
        /// location C:\Journeys, name Journey3 and extension jny give C:\Journeys\Journey3.jny.
        /// </summary>
        public string NewFilePath
        {
            get { return Path.Combine(this.textBoxLocation.Text, this.textBoxName.Text + "." + this.extension); }
        }

        public string NewFileName
        {
            get { return this.textBoxName.Text; }
        }

        public NewFileForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the parameterless constructor so the controls exist before the fields are set;
        /// title becomes the window caption.
        /// </summary>
        public NewFileForm(string initialLocation, string title, string defaultFileName, string extension, bool showSceneOptions)
            : this()
        {
            this.initialLocation = initialLocation;
            this.Text = title;
            this.defaultFileName = defaultFileName;
            this.extension = extension;
            this.showSceneOptions = showSceneOptions;
        }

        private void NewFileForm_Load(object sender, EventArgs e)
        {
            this.panelHeader.BackgroundImage = Resources.DialogBanner;
            this.panelFooter.BackgroundImage = Resources.DialogFooter;

            //Set the initial path to the file to be the current location
            this.textBoxLocation.Text = this.initialLocation;

            //Number the default file name and raise the number until the name is unique
            //This is a courtesy to user
            uint i = 1;
            // With default name Journey and files Journey1.jny and Journey2.jny already in the
            // location, the loop stops at Journey3.
            this.textBoxName.Text = this.defaultFileName + i.ToString();
            while (File.Exists(Path.Combine(this.textBoxLocation.Text, this.textBoxName.Text + "." + this.extension)))
            {
                i++;
                this.textBoxName.Text = this.defaultFileName + i.ToString();
            }

            //Limit the lengths of the location and the file name so that
            //the complete path stays within the maximum path length.
            SetMaxFileLocationLength();
            // Runs after the location limit because the name's limit is worked out from the
            // location's current length.
            SetMaxFilenameLength();

            // The footer and the buttons are anchored to the bottom and move with the new height,
            // but lblContinue is anchored top-left, so it is moved up by the panel's height by
            // hand.
            if (!showSceneOptions)
            {
                this.panelSceneOptions.Visible = false;
                this.Height -= this.panelSceneOptions.Height;
                this.lblContinue.Location = new Point(this.lblContinue.Location.X, 
                    this.lblContinue.Location.Y - this.panelSceneOptions.Height);
            }
        }

        private void SetMaxFileLocationLength()
        {
            // Caps the location at 259 minus the extension and three more characters; with
            // extension jny this gives 253.
            textBoxLocation.MaxLength = 259 - (3 + this.extension.Length);

            // Text already longer than the new limit is cut to fit and the caret goes to its end.
            if (textBoxLocation.Text.Length > textBoxLocation.MaxLength)
            {
                textBoxLocation.Text = textBoxLocation.Text.Remove(textBoxLocation.MaxLength);
                textBoxLocation.SelectionStart = textBoxLocation.MaxLength;
            }
        }

        private void SetMaxFilenameLength()
        {
            // The 2 covers the separator and the dot, so location, name and extension together
            // stay within 259; with a 40 character location and extension jny the name may have
            // 259 - 45 = 214 characters.
            textBoxName.MaxLength = 259 - (textBoxLocation.Text.Length + this.extension.Length + 2);

            if (this.textBoxName.Text.Length > this.textBoxName.MaxLength)
            {
                textBoxName.Text = textBoxName.Text.Remove(textBoxName.MaxLength);
                textBoxName.SelectionStart = textBoxName.MaxLength;
            }
        }

        private void buttonBrowseLocation_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog OpenFile = new FolderBrowserDialog())
            {
                // Starts the folder browser at the typed location; a chosen folder replaces the
                // location text, which the location handler then trims and revalidates.
                OpenFile.SelectedPath = this.textBoxLocation.Text;

                if (OpenFile.ShowDialog() == DialogResult.OK)
                {
                    this.textBoxLocation.Text = OpenFile.SelectedPath;
                }
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Creates any missing folders on the path and does nothing if it already exists;
                // if it throws, DialogResult stays unset and the dialog stays open.
                Directory.CreateDirectory(this.textBoxLocation.Text);

                // What does the user want to do after the journey is created
                if(this.radioCreateNewScene.Checked)
                {
                    this.SceneOption = SceneOptionType.CreateNew;
                }
                else if(this.radioImportScene.Checked)
                {
                    this.SceneOption = SceneOptionType.Import;
                }
                else if(this.radioBlankJourney.Checked)
                {
                    this.SceneOption = SceneOptionType.DoNotCreate;
                }
                // The OK button has no DialogResult of its own, so only this line closes the
                // dialog, after the directory exists.
                this.DialogResult = DialogResult.OK;
            }
            catch (UnauthorizedAccessException accessException)
            {
                // Access errors get their own message; both handlers log the full exception and
                // leave the dialog open for another try.
                LogFile.Add(accessException.ToString());
                MessageBox.Show(String.Format("Could not create journey at specified location " +
                                              "due to the following reason. \r\n\"{0}\"", accessException.Message),
                                              "Unable to create journey");
            }
            catch (Exception exc)
            {
                LogFile.Add(exc.ToString());
                MessageBox.Show(String.Format("An unexpected error occurred \"{0}\"",
                                              exc.Message),
                                              "Unexpected error occurred");
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            //Cancel the operation
            this.DialogResult = DialogResult.Cancel;
        }

        private void textBoxName_TextChanged(object sender, EventArgs e)
        {
            this.ValidateNewFilePath();
        }

        private void textBoxLocation_TextChanged(object sender, EventArgs e)
        {
            #region Validate location while typing

            // Trims the location first, because the name's limit is worked out from the trimmed
            // location.
            this.SetMaxFileLocationLength();
            this.SetMaxFilenameLength();

            #endregion //Validate location while typing

            this.ValidateNewFilePath();
        }

        /// <summary>
        /// Reenables OK and clears the warning, then runs three independent check groups; a later
        /// group can overwrite an earlier warning, but OK stays disabled once any check fails.
        /// </summary>
        private void ValidateNewFilePath()
        {
            #region Reset warning and validate lengths

            this.labelWarning.Text = "";
            this.buttonOK.Enabled = true;

            // File names longer than 64 characters are not supported at this time.
            if (String.IsNullOrEmpty(textBoxName.Text))
            {
                this.labelWarning.Text = "Enter a valid file name";
                this.buttonOK.Enabled = false;
            }
            else if (textBoxName.Text.Length > 64)
            {
                this.labelWarning.Text = "File name too long. Please shorten";
                this.buttonOK.Enabled = false;
            }
            else if (textBoxName.Text.Length + textBoxLocation.Text.Length > 128)
            {
                this.labelWarning.Text = "Resulting path plus file name too long. Please shorten";
                this.buttonOK.Enabled = false;
            }

            #endregion //Reset warning and validate lengths

            // Joined by hand, not with Path.Combine, and used for the validity, rooted and exists
            // checks below.
            string path = this.textBoxLocation.Text + Path.DirectorySeparatorChar + this.textBoxName.Text + @"." + this.extension;

            #region Validate filename alone

            // Only the first failing check of this chain sets the warning.
            if(!FileName.PathNameIsValid(path))
            {
                labelWarning.Text = "File path contains invalid characters or is not a valid path name";
                buttonOK.Enabled = false;
            }
            else if (!StringValidator.StringContainsAtLeastOneLetter(textBoxName.Text))
            {
                this.labelWarning.Text = "Name must contain at least one letter";
                this.buttonOK.Enabled = false;
            }
            else if (StringValidator.StringContainsNonAlphaNumericChars(textBoxName.Text))
            {
                this.labelWarning.Text = "File name contains invalid characters or is not a valid file name";
                this.buttonOK.Enabled = false;
            }

            #endregion Validate filename alone 

            #region Validate directory alone

            else if (textBoxLocation.Text.Length == 0 || !Path.IsPathRooted(path))
            {
                this.labelWarning.Text = "Location must be a valid absolute directory path";
                this.buttonOK.Enabled = false;
            }

            #endregion //Validate directory alone 

            #region Validate complete path

            //File.Exists is more of courtesy and will not check if file exists at input path
            //Until the new filename box is validated. Actual filename may be invalid.
            else if (File.Exists(path))
            {
                this.labelWarning.Text = "File exists at specified location";
                this.buttonOK.Enabled = false;
            }
            else if (StringValidator.StringContainsInvalidPathChars(textBoxLocation.Text))
            {
                labelWarning.Text = "Location contains illegal characters";
                this.buttonOK.Enabled = false;
            }

            #endregion Validate complete path

            try
            {
                // Runs whatever the earlier checks found; an ArgumentException from it is reported
                // as illegal characters.
                if (!Path.IsPathRooted(textBoxLocation.Text))
                {
                    this.labelWarning.Text = "Path can not be the root of the drive";
                    this.buttonOK.Enabled = false;
                }
            }
            catch (ArgumentException)
            {
                labelWarning.Text = "Location contains illegal characters";
                this.buttonOK.Enabled = false;
            }
        }
    }
}
