/*
 * Lets the user map each locale of an imported journey onto a locale of the current journey,
 * producing a dictionary that callers read through LocalePairing once the dialog closes. On load
 * the pairing is built automatically. If each side has exactly one locale, the two are paired and
 * the dialog ends at once with OK. Otherwise each import locale is paired with a current locale of
 * the same name, or with Guid.Empty, the "{Do Not Import}" row. The combo box picks which import
 * locale is being edited and the list view shows and changes its target, each control's change
 * event updating the other control or the dictionary. OK warns before any locale is dropped.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dratavex.Asset;
using Dratavex.IO;
using Dratavex.Maths;
using Dratavex.Resource;
using Dratavex.Theme;
using Dratavex.Utils;

namespace JalleNix
{
    public class LocaleSwitchForm : Dratavex.Theme.Form
    {
        /// <summary>
        /// Both journeys are read in Load to fill the controls, so they must be non-null by the
        /// time the form loads.
        /// </summary>
        private LearningJourneyFile importJourneyFile = null;
        private SceneFile importSceneFile = null;
        private LearningJourneyFile currentJourney = null;
        /// <summary>
        /// Maps an import locale Guid to a current journey locale Guid, where Guid.Empty means that
        /// locale's text is not imported. It is created in Load, so it is null before the form
        /// loads.
        /// </summary>
        private Dictionary<Guid, Guid> localePairing;

        public LocaleSwitchForm(LearningJourneyFile importJourneyFile, SceneFile importSceneFile, LearningJourneyFile currentJourney)
        {
            InitializeComponent();
            this.importJourneyFile = importJourneyFile;
            this.importSceneFile = importSceneFile;
            this.currentJourney = currentJourney;
        }

        /// <summary>
        /// Returns the form's own dictionary, so it reflects every change the user made while the
        /// dialog was open.
        /// </summary>
        public Dictionary<Guid, Guid> LocalePairing
        {
            get { return (localePairing); }
        }

        /// <summary>
        /// Display entry shared by both controls, and ToString supplies the text the combo box
        /// shows. Being a struct, each cast from a Tag or SelectedItem yields a copy.
        /// </summary>
        struct LocaleItem
        {
            public Guid Guid;
            public string Name;
            public LocaleInfo LocaleInfo;
            public override string ToString()
            {
                return (Name);
            }
        }

        private void LocaleSwitchForm_Load(object sender, EventArgs e)
        {
            localePairing = new Dictionary<Guid, Guid>();

            // Shortcut path: the user never sees the dialog and the pairing holds a single entry.
            if (currentJourney.Locales.Count == 1 && importJourneyFile.Locales.Count == 1)
            {
                // Only one locale on each side, so simply pair them up.
                Guid currentLocale = Guid.Empty;
                // With one locale per side, each loop runs once and leaves the only key in its
                // variable.
                foreach (KeyValuePair<Guid, LocaleInfo> item in currentJourney.Locales)
                {
                    currentLocale = item.Key;
                }

                Guid importLocale = Guid.Empty;
                foreach (KeyValuePair<Guid, LocaleInfo> item in importJourneyFile.Locales)
                {
                    importLocale = item.Key;
                }

                localePairing.Add(importLocale, currentLocale);

                // Setting DialogResult ends the modal dialog with OK without any user input.
                base.DialogResult = DialogResult.OK;
                return;
            }

            // Index 0 of the list view always holds this Guid.Empty row. The unmatched branch
            // below and the Empty count in buttonOK_Click rely on that.
            LocaleItem doNotImport = new LocaleItem();
            doNotImport.Guid = Guid.Empty;
            doNotImport.Name = "{Do Not Import}";
            doNotImport.LocaleInfo = null;

            ListViewItem doNotImportItem = new ListViewItem(doNotImport.Name);
            doNotImportItem.Tag = doNotImport;
            listViewCurrentLocales.Items.Add(doNotImportItem);

            foreach (KeyValuePair<Guid, LocaleInfo> item in currentJourney.Locales)
            {
                LocaleItem li = new LocaleItem();
                li.Guid = item.Key;
                li.Name = item.Value.LocaleName;
                li.LocaleInfo = item.Value;

                ListViewItem lvi = new ListViewItem(li.Name);
                lvi.Tag = li;
                listViewCurrentLocales.Items.Add(lvi);
            }
            foreach (KeyValuePair<Guid, LocaleInfo> item in importJourneyFile.Locales)
            {
                LocaleItem li = new LocaleItem();
                li.Guid = item.Key;
                li.Name = item.Value.LocaleName;
                li.LocaleInfo = item.Value;
                comboBoxImportLocales.Items.Add(li);

                // For example, an import locale named like the current journey's first listed
                // locale gets index 1, after the Do Not Import row at 0, and is paired with that
                // locale's Guid.
                int insertIndex = GetCurrentLocaleIndex(li.Name);
                if (insertIndex >= 0)
                {
                    // Found a locale with the same name. Assume its the same and map to it. User will see what locale is mapped for
                    // each asset locale at the end and can of course change it.
                    ListViewItem d = listViewCurrentLocales.Items[insertIndex];
                    LocaleItem pair = (LocaleItem)d.Tag;
                    localePairing.Add(li.Guid, pair.Guid);
                }
                else
                {
                    // Otherwise map to the first entry in the list, which is "Do Not Import". Before the import proceeds
                    // the user is warned about any locales that remain unassigned.
                    ListViewItem d = listViewCurrentLocales.Items[0];
                    LocaleItem pair = (LocaleItem)d.Tag;
                    localePairing.Add(li.Guid, pair.Guid);
                }
            }

            // Selecting the first import locale raises comboBoxImportLocales_SelectedIndexChanged,
            // which highlights its paired current locale. This requires at least one import
            // locale.
            comboBoxImportLocales.SelectedIndex = 0;
        }

        /// <summary>
        /// Counts pairings still set to Guid.Empty. With three import locales and one unmatched,
        /// the count is 1 and a Yes/No prompt appears; No returns and leaves the dialog open for
        /// more edits.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (GetLocaleValueCount(Guid.Empty) > 0)
            {
                DialogResult result = MessageBox.Show("One or more locales from the imported scene have not been assigned, any text assosiated with unassigned locales will be discarded. Do you want to proceed?", "Continue?", MessageBoxButtons.YesNo);
                if (result == DialogResult.No)
                {
                    return;
                }
            }
            base.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// LocalePairing keeps whatever was built, so callers can tell the outcome only from the
        /// dialog result.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Makes the selected current locale the target of the import locale shown in the combo
        /// box. Any import locale already paired with that target is first reset to Guid.Empty, so
        /// afterwards only this one points at it. Selecting the Do Not Import row leaves other
        /// Empty pairings unchanged. Because SelectCurrentLocale also raises this event, merely
        /// choosing an entry in the combo box reapplies this rule, and the count check skips the
        /// event raised when the selection is cleared.
        /// </summary>
        private void listViewCurrentLocales_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listViewCurrentLocales.SelectedItems.Count > 0)
            {
                ListViewItem selectedItem = listViewCurrentLocales.SelectedItems[0];
                LocaleItem li = (LocaleItem)selectedItem.Tag;

                LocaleItem importLocalei = (LocaleItem)comboBoxImportLocales.SelectedItem;

                List<Guid> removeOldPairingKeys = new List<Guid>();
                foreach (KeyValuePair<Guid, Guid> pref in localePairing)
                {
                    if (pref.Value == li.Guid)
                    {
                        removeOldPairingKeys.Add(pref.Key);
                    }
                }
                foreach (Guid x in removeOldPairingKeys)
                {
                    localePairing[x] = Guid.Empty;
                }

                localePairing[importLocalei.Guid] = li.Guid;
            }
        }

        /// <summary>
        /// Every import locale got a key in Load, so the indexer finds one. The selection change
        /// then runs listViewCurrentLocales_SelectedIndexChanged with that same pairing.
        /// </summary>
        private void comboBoxImportLocales_SelectedIndexChanged(object sender, EventArgs e)
        {
            LocaleItem importLocaleili = (LocaleItem)comboBoxImportLocales.SelectedItem;
            Guid assignedGuid = localePairing[importLocaleili.Guid];
            SelectCurrentLocale(assignedGuid);
        }


        /// <summary>
        /// Linear search by display name over all rows, including Do Not Import at index 0. It
        /// returns the first match, or -1 when none matches.
        /// </summary>
        private int GetCurrentLocaleIndex(string localeName)
        {
            int index = 0;
            foreach (ListViewItem item in listViewCurrentLocales.Items)
            {
                LocaleItem li1 = (LocaleItem)item.Tag;
                if (li1.Name == localeName)
                {
                    return (index);
                }
                index++;
            }
            return (-1);
        }

        /// <summary>
        /// The loop does not stop at a match, so with duplicate Guids the last one wins, and with
        /// no match the selection is unchanged.
        /// </summary>
        private void SelectImportLocale(Guid guidToSelect)
        {
            int index = 0;
            foreach (LocaleItem item in comboBoxImportLocales.Items)
            {
                if (item.Guid == guidToSelect)
                {
                    this.comboBoxImportLocales.SelectedIndex = index;
                }
                index++;
            }
        }

        /// <summary>
        /// Clearing first leaves at most one row selected. If no row has the Guid, the list ends
        /// with nothing selected.
        /// </summary>
        private void SelectCurrentLocale(Guid guidToSelect)
        {
            int index = 0;
            listViewCurrentLocales.SelectedIndices.Clear();
            foreach (ListViewItem item in listViewCurrentLocales.Items)
            {
                LocaleItem li = (LocaleItem)item.Tag;
                if (li.Guid == guidToSelect)
                {
                    listViewCurrentLocales.SelectedIndices.Add(index);
                    break;
                }
                index++;
            }
            listViewCurrentLocales.Focus();
        }

        /// <summary>
        /// Counts import locales whose target is the given Guid. Called with Guid.Empty, this is
        /// the number of locales whose text will be dropped.
        /// </summary>
        private int GetLocaleValueCount(Guid localeGuid)
        {
            int count = 0;
            foreach (KeyValuePair<Guid, Guid> item in localePairing)
            {
                if (item.Value == localeGuid)
                {

                    count++;
                }
            }
            return (count);
        }

        /// <summary>
        /// Disposes designer-held components only on explicit disposal, then defers to the base
        /// form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Lays out the controls and wires every event handler above. ControlBox is off, so there
        /// is no title bar close button and OK and Cancel are the visible ways out.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelAssignLocales = new Dratavex.Theme.Label();
            this.buttonOK = new Dratavex.Theme.Button();
            this.buttonCancel = new Dratavex.Theme.Button();
            this.listViewCurrentLocales = new System.Windows.Forms.ListView();
            this.comboBoxImportLocales = new Dratavex.Theme.ComboBox();
            this.labelImportedScene = new Dratavex.Theme.Label();
            this.labelJourneyLocales = new Dratavex.Theme.Label();
            this.SuspendLayout();
            // 
            // labelAssignLocales
            // 
            this.labelAssignLocales.AutoSize = true;
            this.labelAssignLocales.ForeColor = System.Drawing.Color.Ivory;
            this.labelAssignLocales.Location = new System.Drawing.Point(12, 9);
            this.labelAssignLocales.Name = "labelAssignLocales";
            this.labelAssignLocales.Size = new System.Drawing.Size(207, 26);
            this.labelAssignLocales.TabIndex = 2;
            this.labelAssignLocales.Text = "Please assign locales from current journey \r\nto locales of the scene to be import" +
                "ed.";
            // 
            // buttonOK
            // 
            this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonOK.ForeColor = System.Drawing.Color.Ivory;
            this.buttonOK.Location = new System.Drawing.Point(93, 458);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonCancel.ForeColor = System.Drawing.Color.Ivory;
            this.buttonCancel.Location = new System.Drawing.Point(174, 458);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // listViewCurrentLocales
            // 
            this.listViewCurrentLocales.HideSelection = false;
            this.listViewCurrentLocales.Location = new System.Drawing.Point(15, 102);
            this.listViewCurrentLocales.MultiSelect = false;
            this.listViewCurrentLocales.Name = "listViewCurrentLocales";
            this.listViewCurrentLocales.Size = new System.Drawing.Size(234, 350);
            this.listViewCurrentLocales.TabIndex = 5;
            this.listViewCurrentLocales.UseCompatibleStateImageBehavior = false;
            this.listViewCurrentLocales.View = System.Windows.Forms.View.List;
            this.listViewCurrentLocales.SelectedIndexChanged += new System.EventHandler(this.listViewCurrentLocales_SelectedIndexChanged);
            // 
            // comboBoxImportLocales
            // 
            this.comboBoxImportLocales.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.comboBoxImportLocales.FormattingEnabled = true;
            this.comboBoxImportLocales.Location = new System.Drawing.Point(15, 62);
            this.comboBoxImportLocales.Name = "comboBoxImportLocales";
            this.comboBoxImportLocales.Size = new System.Drawing.Size(234, 21);
            this.comboBoxImportLocales.TabIndex = 6;
            this.comboBoxImportLocales.SelectedIndexChanged += new System.EventHandler(this.comboBoxImportLocales_SelectedIndexChanged);
            // 
            // labelImportedScene
            // 
            this.labelImportedScene.AutoSize = true;
            this.labelImportedScene.ForeColor = System.Drawing.Color.Ivory;
            this.labelImportedScene.Location = new System.Drawing.Point(12, 46);
            this.labelImportedScene.Name = "labelImportedScene";
            this.labelImportedScene.Size = new System.Drawing.Size(119, 13);
            this.labelImportedScene.TabIndex = 7;
            this.labelImportedScene.Text = "Imported scene locales:";
            // 
            // labelJourneyLocales
            // 
            this.labelJourneyLocales.AutoSize = true;
            this.labelJourneyLocales.ForeColor = System.Drawing.Color.Ivory;
            this.labelJourneyLocales.Location = new System.Drawing.Point(12, 86);
            this.labelJourneyLocales.Name = "labelJourneyLocales";
            this.labelJourneyLocales.Size = new System.Drawing.Size(117, 13);
            this.labelJourneyLocales.TabIndex = 8;
            this.labelJourneyLocales.Text = "Current journey locales:";
            // 
            // LocaleSwitchForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(59)))), ((int)(((byte)(59)))));
            this.Text = "Locale Assignment";
            this.ClientSize = new System.Drawing.Size(259, 491);
            this.ControlBox = false;
            this.Controls.Add(this.labelJourneyLocales);
            this.Controls.Add(this.labelImportedScene);
            this.Controls.Add(this.comboBoxImportLocales);
            this.Controls.Add(this.listViewCurrentLocales);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.labelAssignLocales);
            this.ForeColor = System.Drawing.Color.Ivory;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "LocaleSwitchForm";
            this.Load += new System.EventHandler(this.LocaleSwitchForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// The list view is the plain WinForms type, set in InitializeComponent to single-select
        /// List mode with its selection shown even without focus.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Dratavex.Theme.Label labelAssignLocales;
        private Dratavex.Theme.Button buttonOK;
        private Dratavex.Theme.Button buttonCancel;
        private System.Windows.Forms.ListView listViewCurrentLocales;
        private Dratavex.Theme.ComboBox comboBoxImportLocales;
        private Dratavex.Theme.Label labelImportedScene;
        private Dratavex.Theme.Label labelJourneyLocales;
    }
}
