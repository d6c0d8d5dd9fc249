using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Dratavex.IO;

namespace JalleNix
{
    /// <summary>
    /// The form for editing counter properties for various elements.
    /// </summary>
    public partial class CounterPropertyForm : Dratavex.Theme.Form
    {
        /// <summary>
        /// The modes of this form.
        /// </summary>
        public enum FormMode
        {
            /// <summary>
            /// The browse mode that allows user to add and/or delete from the existing counters.
            /// </summary>
            Browse,
            /// <summary>
            /// The select mode to allow user to select counter for the element.
            /// </summary>
            Select,
        }

        private FormMode formMode;
        private List<CounterFormDialogAction> actionsPerformed;
        private List<string> mandatoryCounterNames;

        /// <summary>
        /// Creates the form in select mode: the user picks the counter for a property.
        /// </summary>
        public CounterPropertyForm()
        {
            InitializeComponent();
            formMode = FormMode.Select;
            actionsPerformed = new List<CounterFormDialogAction>();
            mandatoryCounterNames = new List<string>();
        }

        /// <summary>
        /// Gets the selected counter.
        /// </summary>
        /// <value>The selected counter.</value>
        public string SelectedCounter
        {
            get
            {
                // Throws when no row is selected. In Select mode, OK is enabled only while exactly
                // one row is selected, so read this only after the dialog returns OK in that mode.
                return ((CounterData)listViewCounters.SelectedItems[0].Tag).Name;
            }
        }

        /// <summary>
        /// Handles the Load event of the CounterPropertyForm control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void CounterPropertyForm_Load(object sender, EventArgs e)
        {
            BringToFront();

            // These names can never be deleted here, because the delete button stays disabled
            // while one of them is selected.
            mandatoryCounterNames.Add("GameTimer");
            mandatoryCounterNames.Add("CurrentScore");
            mandatoryCounterNames.Add("PlayerLives");

            List<CounterData> journeyCounterData = MainForm.CurrentJourneyFile.CounterData;
            List<CounterData> sceneCounterData = MainForm.CurrentSceneFile.CounterData;

            // Journey counters are listed before scene counters. Both go through the same path, so
            // each row's Tag holds its own new CounterData rather than the project's object.
            foreach (CounterData data in journeyCounterData)
					AddCounterToList(data.Name, data.Context);
            foreach (CounterData data in sceneCounterData)
					AddCounterToList(data.Name, data.Context);

            ValidateCounterListButtons();
            ValidateForm();
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the listViewCounters control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void listViewCounters_SelectedIndexChanged(object sender, EventArgs e)
        {
            ValidateCounterListButtons();
            ValidateForm();
        }

        /// <summary>
        /// Handles the Click event of the buttonOptionAdd control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void buttonOptionAdd_Click(object sender, EventArgs e)
        {
            // The list includes adds and deletes that are still pending, so the new form sees the
            // names as the user currently sees them, not as the files hold them.
            List<string> currentNames;

            #region Construct a list of current names
            {
                currentNames = new List<string>();
                foreach (ListViewItem item in listViewCounters.Items)
                {
                    CounterData data = (CounterData)item.Tag;
                    currentNames.Add(data.Name);
                }
            }
            #endregion

            using (NewCounterForm form = new NewCounterForm(currentNames))
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    AddCounterToList(form.CounterName, form.CounterContext);
                    // The change is only recorded here. The project and scene are untouched until
                    // OK replays the actions, so Cancel discards it.
                    actionsPerformed.Add(new CounterFormAddAction(form.CounterName, form.CounterContext));
                }
            }
        }

        /// <summary>
        /// Adds a counter to the list of counters.
        /// </summary>
        private void AddCounterToList(string name, CounterData.ContextType context)
        {
            string[] subitems = new string[2];
            subitems[0] = name;
            subitems[1] = context.ToString();

            ListViewItem item = new ListViewItem(subitems);
			// The Tag is a separate copy, so removing or adding rows never changes the file data
			// directly.
			item.Tag = new CounterData(context, name);
			listViewCounters.Items.Add(item);
        }

        /// <summary>
        /// Handles the Click event of the buttonOptionDelete control.
        /// </summary>
        private void buttonOptionDelete_Click(object sender, EventArgs e)
        {
            // This relies on the delete button being enabled only when exactly one row is
            // selected.
            ListViewItem item = listViewCounters.SelectedItems[0];
            CounterData data = (CounterData)item.Tag;
            listViewCounters.Items.Remove(item);

            // The delete is recorded by name alone. On replay it removes every counter with this
            // name from both the journey and the scene, whatever the row's context.
            actionsPerformed.Add(new CounterFormDeleteAction(data.Name));
        }

        /// <summary>
        /// Handles the Click event of the buttonOK control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            var journeyCounters = MainForm.CurrentJourneyFile.CounterData;
            var sceneCounters = MainForm.CurrentSceneFile.CounterData;

            // Actions are replayed in the order the user made them. Adding and then deleting a
            // name leaves nothing behind, while deleting and then adding it recreates the counter.
            foreach (CounterFormDialogAction action in actionsPerformed)
            {
                if (action is CounterFormDeleteAction)
                {
                    var deleteAction = (CounterFormDeleteAction)action;
                    PerformDeleteAction(deleteAction, journeyCounters, sceneCounters);
                }
                else if (action is CounterFormAddAction)
                {
                    var addAction = (CounterFormAddAction)action;
                    PerformAddAction(addAction, journeyCounters, sceneCounters);
                }
            }
            DialogResult = DialogResult.OK;
        }

        private void PerformAddAction(CounterFormAddAction addAction, List<CounterData> journeyCounters, List<CounterData> sceneCounters)
        {
            // Session counters go to the journey file, which is marked dirty. Local counters go to
            // the scene without a dirty mark here. Any other context value is ignored.
            if (addAction.Context == CounterData.ContextType.Journey)
            {
                journeyCounters.Add(new CounterData(addAction.Context, addAction.Name));
                MainForm.TheMainForm.MarkCurrentJourneyDirty(true);
            }
            else if (addAction.Context == CounterData.ContextType.Scene)
            {
                sceneCounters.Add(new CounterData(addAction.Context, addAction.Name));
            }
        }

        private void PerformDeleteAction(CounterFormDeleteAction deleteAction, List<CounterData> journeyCounters, List<CounterData> sceneCounters)
        {
            RemoveCounterFromList(deleteAction.Name, journeyCounters, true);
            RemoveCounterFromList(deleteAction.Name, sceneCounters, false);
        }

        private void RemoveCounterFromList(string counterName, List<CounterData> counters, bool journeyFile)
        {
            // The index advances only when nothing was removed, because RemoveAt shifts the next
            // item into slot i. For names [A, A, B] and "A", both entries are removed and B is
            // kept.
            for (int i = 0; i < counters.Count; )
            {
                if (counterName == counters[i].Name)
                {
                    counters.RemoveAt(i);
                    // The journey is marked dirty once for each removed counter. Scene removals do
                    // not mark anything here.
                    if (journeyFile)
                        MainForm.TheMainForm.MarkCurrentJourneyDirty(true);
                }
                else
                {
                    ++i;
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the buttonCancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Validates the counter list buttons, using whether a ListView row is selected as state information.
        /// </summary>
        private void ValidateCounterListButtons()
        {
            if (listViewCounters.SelectedIndices.Count == 1)
            {
                CounterData data = (CounterData)listViewCounters.SelectedItems[0].Tag;
                // A selected mandatory counter keeps the delete button disabled.
                buttonCounterDelete.Enabled = !mandatoryCounterNames.Contains(data.Name);
            }
            else
            {
                buttonCounterDelete.Enabled = false;
            }
        }

        /// <summary>
        /// Validates the form.
        /// </summary>
        private void ValidateForm()
        {
            // In Browse mode the OK button's enabled state is left as it is.
            if (formMode == FormMode.Select)
            {
                buttonOK.Enabled = (listViewCounters.SelectedIndices.Count == 1);
            }
        }
    }
}
