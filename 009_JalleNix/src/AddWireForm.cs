/*
 * Lets the user pick one of the source node's events and one of the target node's actions to join
 * with a wire. On load it fills both drop-downs from the two nodes, selects the first entry of
 * each and enables OK only while both have a selection. The caller reads EventName and ActionName
 * once ShowDialog returns OK. When each side offers a single entry, the dialog accepts itself
 * without user input.
 */
using System;
using System.Windows.Forms;

namespace JalleNix
{
    public partial class AddWireForm : Dratavex.Theme.Form
    {
        LogicNode sourceNode, targetNode;
        public AddWireForm()
        {
        }

        /// <summary>
        /// Keeps both nodes for AddWireForm_Load, which reads them to fill the lists.
        /// </summary>
        public AddWireForm(LogicNode sourceNode, LogicNode targetNode)
        {
            InitializeComponent();
            this.sourceNode = sourceNode;
            this.targetNode = targetNode;
        }
        /// <summary>
        /// The list is DropDownList, so Text is the chosen entry.
        /// </summary>
        public string EventName
        {
            get { return comboBoxOnEvent.Text; }
        }

        public string ActionName
        {
            get { return comboBoxPerformAction.Text; }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void AddWireForm_Load(object sender, EventArgs e)
        {
            this.BringToFront();

            foreach (string evt in sourceNode.Events)
            {
                comboBoxOnEvent.Items.Add(evt);
            }
            // Setting index 0 throws if the list is empty, so both nodes must offer at least one
            // entry.
            comboBoxOnEvent.SelectedIndex = 0;

            foreach (string action in targetNode.Actions)
            {
                comboBoxPerformAction.Items.Add(action);
            }
            comboBoxPerformAction.SelectedIndex = 0;
            ValidateDialog();

			// With one event and one action there is nothing to choose. Hiding the form and
			// setting OK ends ShowDialog at once with the preselected names.
			if (sourceNode.Events.Count == 1 && targetNode.Actions.Count == 1)
			{
				this.Visible = false;
				this.DialogResult = DialogResult.OK;
			}
        }

        private void ValidateDialog()
        {
            buttonOK.Enabled = (comboBoxOnEvent.SelectedIndex != -1 && comboBoxPerformAction.SelectedIndex != -1);
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            ValidateDialog();
        }

        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            ValidateDialog();
        }
    }
}
