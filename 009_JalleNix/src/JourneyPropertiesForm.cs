/*
 * A modal dialog for editing a learning journey's settings on three tabs: locales, theme resources
 * and general player/display options. Load copies the journey file's values into the form's own
 * state: a serialized clone of the locale dictionary, the current locale Guid and one Guid per
 * theme resource. Theme Guids that no longer exist in their resource package are swapped for
 * default Guids. The locale buttons change only the cloned dictionary and currentLocaleGuid, then
 * rebuild the list view, so the journey file's own dictionary is left untouched.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Dratavex.Utils;
using Dratavex.IO;
using Dratavex.Resource;
using Dratavex.Error;

namespace JalleNix
{
    public partial class JourneyPropertiesForm : Dratavex.Theme.Form
    {
        private const int rowsUsedByJourneyText = 4;
        private const int minimumRowsRequiredForJourneyText = 3;

        /// <summary>
        /// Working copies of the theme resource Guids. They start from the journey file and may be
        /// replaced with a default by SetupResourceTextBox when the stored resource is missing.
        /// </summary>
        private Guid selectedCollectionLayoutGuid;
        private Guid selectedCommunicationLayoutGuid;
        private Guid selectedConversationLayoutGuid;
        private Guid selectedHUDGuid;
        private Guid selectedLoadingScreenGuid;
        private Guid selectedInventoryGuid;
        /// <summary>
        /// Locale list being edited, keyed by Guid. The empty dictionary made in the constructor is
        /// replaced on load by a clone of the journey file's locales.
        /// </summary>
        private Dictionary<Guid, LocaleInfo> locales;
        /// <summary>
        /// Guid of the locale marked as current. It starts from the journey file and is changed by
        /// the set-as-current and delete handlers.
        /// </summary>
        private Guid currentLocaleGuid;

        private LearningJourneyFile journeyFile;
        private MainForm mainForm;
        private IReport errorReport;
        /// <summary>
        /// Reverse of CScriptKeyboard.ScriptKeyNames, from display name to key. It lets a key-name
        /// string picked in a combo box be turned back into a KeyboardKey.
        /// </summary>
        private Dictionary<string, CScriptKeyboard.KeyboardKey> scriptKeys;

        /// <summary>
        /// Only stores references and creates the dictionaries and error report. Controls are
        /// filled later, in the Load handler, not here.
        /// </summary>
        public JourneyPropertiesForm(LearningJourneyFile journeyFile, MainForm mainForm)
        {
            locales = new Dictionary<Guid, LocaleInfo>();
            scriptKeys = new Dictionary<string, CScriptKeyboard.KeyboardKey>();
            InitializeComponent();
            this.journeyFile = journeyFile;
            currentLocaleGuid = journeyFile.CurrentLocaleGuid;
            this.mainForm = mainForm;
            errorReport = ReportFactory.CreateReportForm();
        }

        /// <summary>
        /// The locale tab is loaded first so the cloned locales and current locale are in place
        /// before ValidateForm runs at the end.
        /// </summary>
        private void JourneyPropertiesForm_Load(object sender, EventArgs e)
        {
            OnLocaleTabLoad();
            OnThemeTabLoad();
            OnGeneralTabLoad();
            ValidateForm();
        }

        private void OnGeneralTabLoad()
        {
            numericWidth.NumericValue = (float)journeyFile.ConfigSettings.DisplayWidth;
            numericHeight.NumericValue = (float)journeyFile.ConfigSettings.DisplayHeight;
            checkBoxVSyncLock.Checked = journeyFile.ConfigSettings.VSyncLock;
            checkBoxFullScreen.Checked = journeyFile.ConfigSettings.Fullscreen;
            checkBoxCScriptDebug.Checked = journeyFile.ConfigSettings.CScriptDebug;
            checkBoxVDPad.Checked = journeyFile.ConfigSettings.VirtualDPad;

            // ScriptKeyNames maps each key to its display name, and the loop inverts it into
            // scriptKeys. Dictionary.Add throws ArgumentException if two keys share a display
            // name, or if this runs a second time on the same form.
            Dictionary<CScriptKeyboard.KeyboardKey, string> keys = CScriptKeyboard.ScriptKeyNames;
            List<string> keyNames = new List<string>();
            foreach (KeyValuePair<CScriptKeyboard.KeyboardKey, string> v in keys)
            {
                scriptKeys.Add(v.Value, v.Key);
                keyNames.Add(v.Value);
            }
            // Names are sorted alphabetically for display. ToArray gives each combo box its own
            // array, and all five boxes list the same names.
            keyNames.Sort();

            comboBoxForwardKey.Items.AddRange(keyNames.ToArray());
            comboBoxBackwardKey.Items.AddRange(keyNames.ToArray());
            comboBoxLeftKey.Items.AddRange(keyNames.ToArray());
            comboBoxRightKey.Items.AddRange(keyNames.ToArray());
            comboBoxRunKey.Items.AddRange(keyNames.ToArray());

            // Each configured key is turned into its display name through the key-to-name table,
            // and that string is selected among the combo items. A configured key missing from the
            // table makes the indexer throw KeyNotFoundException.
            comboBoxForwardKey.SelectedItem = keys[journeyFile.ConfigSettings.PlayerForwardKey];
            comboBoxBackwardKey.SelectedItem = keys[journeyFile.ConfigSettings.PlayerBackwardKey];
            comboBoxLeftKey.SelectedItem = keys[journeyFile.ConfigSettings.PlayerLeftKey];
            comboBoxRightKey.SelectedItem = keys[journeyFile.ConfigSettings.PlayerRightKey];
            comboBoxRunKey.SelectedItem = keys[journeyFile.ConfigSettings.PlayerRunKey];

            // Item order sets the mapping: index 0 is first person, index 1 is third person. Any
            // camera value other than FirstPerson selects index 1.
            comboBoxCamera.Items.Add("1st Person Player Camera");
            comboBoxCamera.Items.Add("3rd Person Player Camera");
            DefaultSceneSettings.Camera camera = journeyFile.DefaultSceneSettings.DefaultCamera;
            if (camera == DefaultSceneSettings.Camera.FirstPerson)
            {
                comboBoxCamera.SelectedIndex = 0;
            }
            else
            {
                comboBoxCamera.SelectedIndex = 1;
            }
        }

        private void OnLocaleTabLoad()
        {
            // The deep clone through serialization means adding, editing, renaming or deleting
            // locales here works on a separate dictionary, not on journeyFile.Locales.
            locales = (Dictionary<Guid, LocaleInfo>)ObjectSerialisation.CloneSerializableObject(journeyFile.Locales);
            PopulateLocaleListView();
        }

        private void OnThemeTabLoad()
        {
            selectedCollectionLayoutGuid = journeyFile.CollectionLayoutGuid;
            selectedCommunicationLayoutGuid = journeyFile.CommunicationLayoutGuid;
            selectedConversationLayoutGuid = journeyFile.ConversationLayoutGuid;
            selectedHUDGuid = journeyFile.HUDGuid;
            selectedLoadingScreenGuid = journeyFile.LoadingScreenGuid;
            selectedInventoryGuid = journeyFile.InventoryGuid;
            // Each Guid field is passed by ref so that a missing resource resets the field itself,
            // not just the text box, to the default Guid.
            SetupResourceTextBox(textBoxCollection, MainForm.CollectionLayoutPackagePair, ref selectedCollectionLayoutGuid, ThemeGuids.DefaultCollectionLayoutGuid);
            SetupResourceTextBox(textBoxCommunication, MainForm.CommunicationLayoutPackagePair, ref selectedCommunicationLayoutGuid, ThemeGuids.DefaultCommunicationLayoutGuid);
            SetupResourceTextBox(textBoxConversation, MainForm.ConversationLayoutPackagePair, ref selectedConversationLayoutGuid, ThemeGuids.DefaultConversationLayoutGuid);
            SetupResourceTextBox(textBoxHUD, MainForm.HUDPackagePair, ref selectedHUDGuid, ThemeGuids.DefaultHUDGuid);
            SetupResourceTextBox(textBoxLoadingScreen, MainForm.LoadingScreenPackagePair, ref selectedLoadingScreenGuid, ThemeGuids.DefaultLoadingScreenGuid);
            SetupResourceTextBox(textBoxInventory, MainForm.InventoryPackagePair, ref selectedInventoryGuid, ThemeGuids.DefaultInventoryGuid);
        }

        /// <summary>
        /// If currentResourceGuid is not found in the package pair, it is replaced with
        /// defaultResourceGuid before lookup. The text box then shows that entry's name and keeps
        /// the Guid in Tag. For example, a HUD Guid absent from HUDPackagePair leaves
        /// selectedHUDGuid equal to ThemeGuids.DefaultHUDGuid.
        /// </summary>
        private void SetupResourceTextBox(TextBox textBox, ResourcePackagePair resourcePackagePair, ref Guid currentResourceGuid, Guid defaultResourceGuid)
        {
            if (!resourcePackagePair.ResourceExists(currentResourceGuid))
            {
                currentResourceGuid = defaultResourceGuid;
            }
            ResourcePackageEntry resourceEntry = resourcePackagePair.GetResourceEntry(currentResourceGuid);
            textBox.Text = resourceEntry.Name;
            textBox.Tag = currentResourceGuid;
        }

        /// <summary>
        /// Unlike SetupResourceTextBox, this does no existence check or fallback. The caller must
        /// pass a Guid the package pair can resolve.
        /// </summary>
        private void RefreshResourceTextBox(TextBox textBox, ResourcePackagePair resourcePackagePair, Guid resourceGuid)
        {
            ResourcePackageEntry entry = resourcePackagePair.GetResourceEntry(resourceGuid);
            textBox.Text = entry.Name;
            textBox.Tag = resourceGuid;
        }

        /// <summary>
        /// The names of all locales, including the one being renamed, go to RenameForm together
        /// with the current name. Names are limited to 32 characters. On OK, the new name is
        /// written to the object from GetSelectedLocale and the list is rebuilt.
        /// </summary>
        private void buttonRename_Click(object sender, EventArgs e)
        {
            var selectedLocaleInfo = GetSelectedLocale();
            List<string> localeNames = new List<string>();
            foreach (KeyValuePair<Guid, LocaleInfo> v in locales)
            {
                localeNames.Add(v.Value.LocaleName);
            }

            using (RenameForm updateStringForm = new RenameForm("Rename Locale", "Locale Name:", selectedLocaleInfo.LocaleName, localeNames, true, true))
            {
                updateStringForm.MaxLength = 32;
                if (updateStringForm.ShowDialog() == DialogResult.OK)
                {
                    selectedLocaleInfo.LocaleName = updateStringForm.NewText;
                    PopulateLocaleListView();
                }
            }
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // The new locale starts from the name "NewLocale1" and is stored under a fresh Guid
            // from Guid.NewGuid. The whole locales dictionary is passed to the properties form.
            using (LocalePropertiesForm localeForm = new LocalePropertiesForm("NewLocale1", locales, "Collect", "Leave"))
            {
                if (localeForm.ShowDialog() == DialogResult.OK)
                {
                    locales.Add(Guid.NewGuid(), localeForm.LocaleInfo);
                    PopulateLocaleListView();
                }
            }
        }

        /// <summary>
        /// On OK, the entry under the selected Guid is replaced with the form's LocaleInfo object,
        /// not updated field by field.
        /// </summary>
        private void buttonEdit_Click(object sender, EventArgs e)
        {
            using (LocalePropertiesForm localeForm = new LocalePropertiesForm(GetSelectedLocale(), locales))
            {
                if (localeForm.ShowDialog() == DialogResult.OK)
                {
                    locales[GetSelectedGuid()] = localeForm.LocaleInfo;
                    PopulateLocaleListView();
                }
            }
        }

        /// <summary>
        /// The list is rebuilt so it can show the new current locale. ValidateForm then checks the
        /// form again against the changed current locale.
        /// </summary>
        private void buttonSetAsCurrent_Click(object sender, EventArgs e)
        {
            currentLocaleGuid = GetSelectedGuid();
            PopulateLocaleListView();
            ValidateForm();
        }

        /// <summary>
        /// Needs a selected list item, because SelectedItems[0] is read for the prompt.
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            string message = string.Format("Are you sure you want to remove the locale \"{0}\"", listViewLocales.SelectedItems[0].Text);
            if (MessageBox.Show(message, "Are you sure?", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                Guid localeGuid = GetSelectedGuid();
                locales.Remove(localeGuid);
                PopulateLocaleListView();
                // When the deleted locale was the current one, the first item of the rebuilt list
                // becomes current. Its Tag is cast to Guid, and this needs at least one locale
                // left in the list.
                if (localeGuid == currentLocaleGuid)
                {
                    currentLocaleGuid = (Guid)listViewLocales.Items[0].Tag;
                }
            }
        }

        /// <summary>
        /// Control fields for the three tabs. The handlers above read and write them: the locale
        /// list view, the theme text boxes whose Tag holds the chosen resource Guid, and the
        /// general-tab numeric boxes, check boxes and key combo boxes.
        /// </summary>
        private IContainer components;
        private TabPage tabPageLocales;
        private Button buttonRename;
        private ListView listViewLocales;
        private TabControl tabControl;
        private Dratavex.Theme.Button buttonCancel;
        private Button buttonDelete;
        private Button buttonAdd;
        private ColumnHeader columnHeaderName;
        private Dratavex.Theme.Button buttonOK;
        private Button buttonSetAsCurrent;
        private Button buttonEdit;
        private Button buttonExportCSV;
        private Button buttonCSVImport;
        private TabPage tabPageTheme;
        private Button buttonSelectHUD;
        private Label labelDefaultHUDLayout;
        private TextBox textBoxHUD;
        private Button buttonSelectConversationLayout;
        private Label labelDefaultConversationLayout;
        private TextBox textBoxConversation;
        private Button buttonSelectCommunicationLayout;
        private Label labelDefaultCommunicationLayout;
        private TextBox textBoxCommunication;
        private Button buttonSelectColletionLayout;
        private Label labelDefaultCollectionLayout;
        private TextBox textBoxCollection;
        private Button buttonSelectLoadingScreen;
        private Label labelLoadingScreen;
        private TextBox textBoxLoadingScreen;
        private TabPage tabPageGeneral;
        private Label labelWidth;
        private Dratavex.Forms.DratavexNumericTextBox numericWidth;
        private Label labelHeight;
        private Dratavex.Forms.DratavexNumericTextBox numericHeight;
        private ComboBox comboBoxRunKey;
        private Label labelRunKey;
        private ComboBox comboBoxRightKey;
        private Label labelRightKey;
        private ComboBox comboBoxLeftKey;
        private Label labelLeftKey;
        private ComboBox comboBoxBackwardKey;
        private Label labelBackwardKey;
        private ComboBox comboBoxForwardKey;
        private Label labelForwardKey;
        private GroupBox groupBoxWorldPlayer;
        private CheckBox checkBoxVSyncLock;
        private CheckBox checkBoxFullScreen;
        private GroupBox groupBoxPlayer;
        private GroupBox groupBoxDefaultSettings;
        private ComboBox comboBoxCamera;
        private Label labelCamera;
        private Button buttonSelectInventory;
        private Label labelDefaultInventoryLayout;
        private TextBox textBoxInventory;
        private CheckBox checkBoxCScriptDebug;
        private CheckBox checkBoxVDPad;
        private GroupBox groupBoxMobileSettings;
        private ComboBox comboBoxPlayerControl;
        private Label labelPlayerControl;
        private ComboBox comboBoxOrientation;
        private Label label7;
    }
}
