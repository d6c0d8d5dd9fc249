/*
 * Lets the user pick one of the editor's label slots, or a null entry, from a list that starts on
 * the slot passed in as the initial value. After OK, the caller reads the choice from
 * SelectedSlotRef.
 */
using System;
using System.Windows.Forms;

using Dratavex.Utils;


namespace JalleNix
{
	public partial class LabelSlotRefForm : Dratavex.Theme.Form
    {
		#region Form Initialization

        LayoutControl initialValue;

		internal LabelSlotRefForm(LayoutControl initialValue)
		{
			InitializeComponent();
			this.initialValue = initialValue;
		}

		internal LayoutControl SelectedSlotRef
		{
			get { return (LayoutControl)listBoxSlots.SelectedItem; }
		}

		private void LabelSlotRefForm_Load(object sender, EventArgs e)
		{
			foreach (LayoutLabelSlot labelSlot in LayoutEditorForm.TheLayoutEditorForm.LabelSlotControls)
			{
				listBoxSlots.Items.Add(labelSlot);
			}

			// The selection is applied before the null entry is appended, so that entry is never
			// the initial pick.
			listBoxSlots.SelectedItem = initialValue;

			listBoxSlots.Items.Add(new LayoutNullControl());
		}
		#endregion

        #region Private Methods

        private void listBoxSlots_SelectedIndexChanged(object sender, EventArgs e)
		{
			ValidateForm();
		}

		private void ValidateForm()
		{
			// OK is enabled only while some entry is selected.
			buttonOK.Enabled = listBoxSlots.SelectedIndex != -1;
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;

		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		#endregion
	}
}
