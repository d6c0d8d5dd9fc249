/*
 * Takes a starting font and anti-alias setting, and after the dialog closes the caller reads the
 * choice through SelectedFont and AntiAlias. The Font... button opens the standard font dialog. A
 * confirmed choice there replaces the stored font and redraws the preview.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace JalleNix
{
    /// <summary>
    /// Lets the user choose a font and whether it is drawn anti-aliased.
    /// </summary>
    public class FontSelector : Dratavex.Theme.Form
    {
        private Font selectedFont;

        private Dratavex.Theme.Label labelPreview;
        private Dratavex.Theme.Button buttonFont;
        private Dratavex.Theme.CheckBox checkBoxAntiAlias;
        private Dratavex.Theme.Button buttonOK;
        private Dratavex.Theme.Button buttonCancel;

        public FontSelector(Font font, bool antiAlias)
        {
            InitializeComponent();
            SetFont(font);
            checkBoxAntiAlias.Checked = antiAlias;
        }

        public Font SelectedFont
        {
            get { return selectedFont; }
        }

        public bool AntiAlias
        {
            get { return checkBoxAntiAlias.Checked; }
        }

        private void InitializeComponent()
        {
            this.labelPreview = new Dratavex.Theme.Label();
            this.buttonFont = new Dratavex.Theme.Button();
            this.checkBoxAntiAlias = new Dratavex.Theme.CheckBox();
            this.buttonOK = new Dratavex.Theme.Button();
            this.buttonCancel = new Dratavex.Theme.Button();
            this.SuspendLayout();
            this.labelPreview.BorderStyle = BorderStyle.FixedSingle;
            this.labelPreview.Location = new System.Drawing.Point(12, 12);
            this.labelPreview.Size = new System.Drawing.Size(260, 60);
            this.labelPreview.TextAlign = ContentAlignment.MiddleCenter;
            this.buttonFont.Location = new System.Drawing.Point(12, 80);
            this.buttonFont.Size = new System.Drawing.Size(75, 23);
            this.buttonFont.Text = "Font...";
            this.buttonFont.Click += new EventHandler(this.buttonFont_Click);
            this.checkBoxAntiAlias.AutoSize = true;
            this.checkBoxAntiAlias.Location = new System.Drawing.Point(100, 84);
            this.checkBoxAntiAlias.Text = "Anti-alias";
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(116, 114);
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.Text = "OK";
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(197, 114);
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.Text = "Cancel";
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(284, 149);
            this.Controls.Add(this.labelPreview);
            this.Controls.Add(this.buttonFont);
            this.Controls.Add(this.checkBoxAntiAlias);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Font";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void SetFont(Font font)
        {
            selectedFont = font;
            labelPreview.Font = font;
            // The preview shows the family name and point size, drawn in the font itself, for
            // example "Arial, 12pt".
            labelPreview.Text = string.Format("{0}, {1}pt", font.FontFamily.Name, font.Size);
        }

        private void buttonFont_Click(object sender, EventArgs e)
        {
            using (FontDialog dialog = new FontDialog())
            {
                dialog.Font = selectedFont;
                // If the font dialog is cancelled, the previous font is kept.
                if (dialog.ShowDialog() == DialogResult.OK)
                    SetFont(dialog.Font);
            }
        }
    }
}
