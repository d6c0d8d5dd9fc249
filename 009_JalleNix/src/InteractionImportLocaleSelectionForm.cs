/*
 * Lets the user pair each destination journey locale with a source journey locale to import from.
 * On load, the combo box lists the source locales, the list box lists the destination ones, and
 * every destination locale starts paired with the first source locale. Selecting a destination
 * locale shows its pair in the combo box, and picking in the combo box rewrites that pair.
 * MatchingLocales returns the pairs keyed by destination Guid.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dratavex.Engine;
using Dratavex.Maths;
using Dratavex.Asset;
using Dratavex.IO;
using Dratavex.Utils;

namespace JalleNix
{
    public partial class InteractionImportLocaleSelectionForm : Dratavex.Theme.Form
    {
        /// <summary>
        /// Keys are list box items (destination locales) and values are combo box items (source
        /// locales).
        /// </summary>
        private Dictionary<LocaleData, LocaleData> localesMatches;
        private SceneFile destinationScene, sourceScene;
        private LearningJourneyFile destinationJourney, sourceJourney;

        public InteractionImportLocaleSelectionForm(LearningJourneyFile destinationJourney, SceneFile destinationScene, LearningJourneyFile sourceJourney, SceneFile sourceScene)
        {
            InitializeComponent();

            this.destinationJourney = destinationJourney;
            this.destinationScene = destinationScene;
            this.sourceJourney = sourceJourney;
            this.sourceScene = sourceScene;
            this.localesMatches = new Dictionary<LocaleData, LocaleData>();
        }

        /// <summary>
        /// Lets a locale be shown by name in both controls and used as a dictionary key; as a
        /// struct it compares by its Guid and Info fields.
        /// </summary>
        private struct LocaleData {
            public System.Guid Guid;
            public LocaleInfo Info;

            public LocaleData(System.Guid guid, LocaleInfo info) {
                this.Info = info;
                this.Guid = guid;
            }

            public override string ToString()
            {
                return Info.LocaleName;
            }
        }

        private void InteractionImportLocaleSelectionForm_Load(object sender, EventArgs e)
        {
            foreach (KeyValuePair<Guid, LocaleInfo> i in this.sourceJourney.Locales)
            {
                this.comboBoxImportLocales.Items.Add(new LocaleData(i.Key, i.Value));
            }

            foreach (KeyValuePair<Guid, LocaleInfo> i in this.destinationJourney.Locales)
            {
                LocaleData l = new LocaleData(i.Key, i.Value);
                this.listBoxLocales.Items.Add(l);
                // Every destination locale defaults to the first source locale, so the source
                // journey needs at least one locale.
                this.localesMatches.Add(l, (LocaleData)this.comboBoxImportLocales.Items[0]);
            }

            // Fires listBoxLocales_SelectedIndexChanged, which shows the first locale's pair in
            // the combo box.
            this.listBoxLocales.SelectedIndex = 0;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void listBoxLocales_SelectedIndexChanged(object sender, EventArgs e)
        {
            comboBoxImportLocales.SelectedItem = this.localesMatches[(LocaleData)this.listBoxLocales.SelectedItem];
        }

        private void comboBoxImportLocales_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the pair of the currently selected destination locale changes.
            this.localesMatches[(LocaleData)this.listBoxLocales.SelectedItem] = (LocaleData)this.comboBoxImportLocales.SelectedItem;
        }

        public Dictionary<System.Guid, System.Guid> MatchingLocales
        {
            get
            {
                // Built anew on each read.
                Dictionary<System.Guid, System.Guid> ret = new Dictionary<Guid, Guid>();
                foreach(KeyValuePair<LocaleData, LocaleData> i in this.localesMatches) {
                    ret.Add(i.Key.Guid, i.Value.Guid);
                }

                return ret;
            }
        }
    }
}
