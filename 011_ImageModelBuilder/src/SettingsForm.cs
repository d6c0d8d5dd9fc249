/*
 * Shows the two stored locations from Settings.Default in text boxes and, when OK is clicked,
 * writes both back and saves them to the user's settings. Cancel and closing the window keep the
 * edits out of the settings, since only the OK handler changes them. OK also carries
 * DialogResult.OK, so the dialog closes once the handler has saved.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ImageModelBuilder.Properties;

namespace ImageModelBuilder
{
    /// <summary>
    /// Edits the image and create locations the main window starts its browsing from.
    /// </summary>
    public class SettingsForm : Form
    {
        private IContainer components;

        private Label labelImageLocation;

        private TextBox textBoxImageLocation;

        private Label labelCreateLocation;

        private TextBox textBoxCreateLocation;

        private Button buttonOK;

        private Button buttonCancel;

        public SettingsForm()
        {
            InitializeComponent();

            textBoxImageLocation.Text = Settings.Default.LastImageLocation;
            textBoxCreateLocation.Text = Settings.Default.LastCreateLocation;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            Settings.Default.LastImageLocation = textBoxImageLocation.Text;
            Settings.Default.LastCreateLocation = textBoxCreateLocation.Text;
            Settings.Default.Save();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            labelImageLocation = new Label();
            textBoxImageLocation = new TextBox();
            labelCreateLocation = new Label();
            textBoxCreateLocation = new TextBox();
            buttonOK = new Button();
            buttonCancel = new Button();
            SuspendLayout();
            // 
            // labelImageLocation
            // 
            labelImageLocation.AutoSize = true;
            labelImageLocation.Location = new System.Drawing.Point(12, 15);
            labelImageLocation.Name = "labelImageLocation";
            labelImageLocation.Text = "Image location:";
            // 
            // textBoxImageLocation
            // 
            textBoxImageLocation.Location = new System.Drawing.Point(110, 12);
            textBoxImageLocation.Name = "textBoxImageLocation";
            textBoxImageLocation.Size = new System.Drawing.Size(270, 20);
            textBoxImageLocation.TabIndex = 0;
            // 
            // labelCreateLocation
            // 
            labelCreateLocation.AutoSize = true;
            labelCreateLocation.Location = new System.Drawing.Point(12, 41);
            labelCreateLocation.Name = "labelCreateLocation";
            labelCreateLocation.Text = "Create location:";
            // 
            // textBoxCreateLocation
            // 
            textBoxCreateLocation.Location = new System.Drawing.Point(110, 38);
            textBoxCreateLocation.Name = "textBoxCreateLocation";
            textBoxCreateLocation.Size = new System.Drawing.Size(270, 20);
            textBoxCreateLocation.TabIndex = 1;
            // 
            // buttonOK
            // 
            buttonOK.DialogResult = DialogResult.OK;
            buttonOK.Location = new System.Drawing.Point(224, 70);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new System.Drawing.Size(75, 23);
            buttonOK.TabIndex = 2;
            buttonOK.Text = "OK";
            buttonOK.Click += new EventHandler(buttonOK_Click);
            // 
            // buttonCancel
            // 
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new System.Drawing.Point(305, 70);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new System.Drawing.Size(75, 23);
            buttonCancel.TabIndex = 3;
            buttonCancel.Text = "Cancel";
            // 
            // SettingsForm
            // 
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            ClientSize = new System.Drawing.Size(392, 105);
            Controls.Add(labelImageLocation);
            Controls.Add(textBoxImageLocation);
            Controls.Add(labelCreateLocation);
            Controls.Add(textBoxCreateLocation);
            Controls.Add(buttonOK);
            Controls.Add(buttonCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SettingsForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Settings";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
