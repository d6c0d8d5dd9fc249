/*
 * Lists the resources of a package pair by name, sorted, and returns the chosen resource's guid.
 * The guid passed in is both the initial selection and the result if the dialog is cancelled,
 * since selectedGuid is only overwritten when OK is accepted with an item selected. Items are
 * ResourceItem objects so the list can show names while keeping guids.
 */
using System;
using System.Windows.Forms;

using Dratavex.Resource;

namespace JalleNix
{
    /// <summary>
    /// Lets the user pick a resource from one of MainForm's resource packages.
    /// </summary>
    public class ResourceSelectionForm : Dratavex.Theme.Form
    {
        private Guid selectedGuid;
        private ResourcePackagePair packagePair;

        private Dratavex.Theme.ListBox listBoxResources;
        private Dratavex.Theme.Button buttonOK;
        private Dratavex.Theme.Button buttonCancel;

        protected ResourceSelectionForm(string title, ResourcePackagePair packagePair, Guid selectedResourceGuid)
        {
            selectedGuid = selectedResourceGuid;
            this.packagePair = packagePair;
            InitializeComponent();
            this.Text = title;
        }

        /// <summary>
        /// The resource chosen when the dialog closed with OK.
        /// </summary>
        public Guid SelectedResourceGuid
        {
            get { return selectedGuid; }
        }

        private void InitializeComponent()
        {
            this.listBoxResources = new Dratavex.Theme.ListBox();
            this.buttonOK = new Dratavex.Theme.Button();
            this.buttonCancel = new Dratavex.Theme.Button();
            this.SuspendLayout();
            this.listBoxResources.Location = new System.Drawing.Point(12, 12);
            this.listBoxResources.Size = new System.Drawing.Size(260, 199);
            this.listBoxResources.Sorted = true;
            this.listBoxResources.SelectedIndexChanged += new EventHandler(this.listBoxResources_SelectedIndexChanged);
            this.listBoxResources.DoubleClick += new EventHandler(this.buttonOK_Click);
            this.buttonOK.Location = new System.Drawing.Point(116, 222);
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(197, 222);
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.Text = "Cancel";
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(284, 257);
            this.Controls.Add(this.listBoxResources);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(this.ResourceSelectionForm_Load);
            this.ResumeLayout(false);
        }

        private void ResourceSelectionForm_Load(object sender, EventArgs e)
        {
            BringToFront();
            // A matching guid selects its item as it is added; with no match the list opens with
            // nothing selected.
            foreach (Guid resourceGuid in packagePair.ResourceGuids)
            {
                ResourceItem item = new ResourceItem(resourceGuid, packagePair.GetResourceEntry(resourceGuid).Name);
                listBoxResources.Items.Add(item);
                if (resourceGuid == selectedGuid)
                    listBoxResources.SelectedItem = item;
            }
        }

        private void listBoxResources_SelectedIndexChanged(object sender, EventArgs e)
        {
            buttonOK.Enabled = listBoxResources.SelectedItem != null;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (listBoxResources.SelectedItem == null)
                return;
            // Double-click runs this handler too, so the guid is read from the current selection
            // rather than from the event sender.
            selectedGuid = ((ResourceItem)listBoxResources.SelectedItem).Guid;
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// A list entry showing a resource's name and carrying its guid.
        /// </summary>
        private class ResourceItem
        {
            public readonly Guid Guid;
            private readonly string name;

            public ResourceItem(Guid guid, string name)
            {
                Guid = guid;
                this.name = name;
            }

            /// <summary>
            /// The list box displays this text, so each entry shows the resource name while the
            /// item still carries its guid.
            /// </summary>
            public override string ToString()
            {
                return name;
            }
        }
    }
}
