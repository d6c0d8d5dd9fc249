/*
 * Presents the Export Journey dialog. On load it fills the location box, the locale list and the
 * platform list from the current journey file's last export choices. It then shows or hides
 * platform-specific controls whenever the platform changes. Each location edit and each platform
 * change runs ValidateForm, which sets the warning label and enables OK only for a valid absolute
 * path while exports are allowed. Pressing OK writes the iOS control values, or fixed defaults,
 * into the journey's config settings and closes with DialogResult.OK. The public properties read
 * the chosen directory, locales and platform from the controls' current state.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using Dratavex.Maths;
using Dratavex.IO;
using Dratavex.Maths;
using Dratavex.Utils;

using Dratavex.Theme;

namespace JalleNix
{
    public class ExportJourneyForm : Dratavex.Theme.Form
    {
        /// <summary>
        /// Latch cleared in Load when the feature set does not enable exports; once false,
        /// ValidateForm keeps OK disabled whatever the location holds.
        /// </summary>
        private bool	enableOKButton  =   true;
        private System.ComponentModel.IContainer components;
        private Dratavex.Theme.Button buttonCancel;
        private Dratavex.Theme.Button buttonOK;
        private Dratavex.Theme.Button buttonBrowseLocation;
        private Dratavex.Theme.TextBox textBoxLocation;
        private Dratavex.Theme.Label labelLocation;
        private Dratavex.Theme.Label labelWarning;
        private Dratavex.Theme.Label labelPlatform;
        private Dratavex.Theme.ComboBox comboBoxPlatform;
        private Dratavex.Theme.ComboBox comboBoxLocales;
        private Dratavex.Theme.Label labelLocale;
        private Dratavex.Theme.Label labelIOSPerformance;
        private Dratavex.Theme.TrackBar trackBarIOSQuality;
        private Dratavex.Theme.Label labelIOSQuality;
        private Dratavex.Theme.Label labelIOSQualityInfo;
        private Dratavex.Theme.RadioButton radioButtonIOSAccelerometer;
        private Dratavex.Theme.RadioButton radioButtonIOSVPad;
        private Dratavex.Theme.TextBox textBoxWebStartURL;
        private Dratavex.Theme.Label labelJNLP_URL;
        private Dratavex.Theme.Label labelFeatureDisabled;
        private Dratavex.Theme.CheckBox checkBoxForcePVROverwrite;
        private System.Windows.Forms.Label labelTrialDisabled;

        /// <summary>
        /// Returns the location text as typed, with no normalisation; the default built in Load
        /// ends with a directory separator.
        /// </summary>
        public string ExportDirectory
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return textBoxLocation.Text;
            }
        }

        /// <summary>
        /// Yields Guid.Empty when the "{All Locales}" entry is selected, because that entry is a
        /// plain string rather than a LocalePair; the type test also covers a null selection.
        /// </summary>
        public Guid ExportedLocaleGuid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (comboBoxLocales.SelectedItem is LocalePair)
                {
                    LocalePair pair = (LocalePair) comboBoxLocales.SelectedItem;
                    return pair.Key;
                }

                return Guid.Empty;
            }
        }

        /// <summary>
        /// Gives the display text of the selected platform, the same strings GetPlatformString
        /// produces; it needs an item to be selected, which Load ensures by setting an index.
        /// </summary>
        public string ExportedPlatform
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return comboBoxPlatform.SelectedItem.ToString();
            }
        }
        
        public List<Guid> SelectedLocales
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetSelectedLocales();
            }
        }

        /// <summary>
        /// Expands the "{All Locales}" choice into every locale key in the list, skipping the
        /// string entry itself; otherwise it returns a one-element list. For example, with locales
        /// A and B and "{All Locales}" selected, the result is [A, B]. Entries are recognised by
        /// their display text, so the cast relies on every other item being a LocalePair, as Load
        /// adds them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<Guid> GetSelectedLocales()
        {
            List<Guid> guids = new List<Guid>();

            if (comboBoxLocales.SelectedItem.ToString() == "{All Locales}")
            {
                foreach (Object localeObj in comboBoxLocales.Items)
                {
                    if (localeObj.ToString() != "{All Locales}")
                    {
                        LocalePair localePair = (LocalePair)localeObj;
                        guids.Add(localePair.Key);
                    }
                }
            }
            else
            {
                LocalePair localePair = (LocalePair)comboBoxLocales.SelectedItem;
                guids.Add(localePair.Key);
            }

            return guids;
        }

        /// <summary>
        /// Inverse of GetPlatformString: both must list the same display strings, or ExportPlatform
        /// throws ApplicationException for a platform shown in the list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private JourneyExporter.Platform GetPlatform(string platformString)
        {
            switch (platformString)
            {
                case "Standalone":
                    return JourneyExporter.Platform.Standalone;

                case "iPad / iPhone":
                    return JourneyExporter.Platform.iPhone;

                case "Internet (Shockwave)":
                    return JourneyExporter.Platform.Internet_Shockwave;

                case "Internet (Java Applet)":
                    return JourneyExporter.Platform.Internet_JavaApplet;

                case "Internet (Java Web Start)":
                    return JourneyExporter.Platform.Internet_JavaWebStart;

                default:
                    throw new ApplicationException("unrecognised platform string");
            }
        }

        /// <summary>
        /// Supplies the display text used for the platform list items; GetPlatform must map each
        /// string back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetPlatformString(JourneyExporter.Platform platform)
        {
            switch (platform)
            {
                case JourneyExporter.Platform.Standalone:
                    return "Standalone";
                case JourneyExporter.Platform.iPhone:
                    return "iPad / iPhone";
                case JourneyExporter.Platform.Internet_Shockwave:
                    return "Internet (Shockwave)";
                case JourneyExporter.Platform.Internet_JavaApplet:
                    return "Internet (Java Applet)";
                case JourneyExporter.Platform.Internet_JavaWebStart:
                    return "Internet (Java Web Start)";

                // unhandled cases 
                default:
                    throw new ApplicationException("unrecognised platform");
            }
        }
        
        /// <summary>
        /// Parses the combo text back to the enum through GetPlatform, so it throws if the text
        /// matches none of its cases, for example when nothing is selected and the text is empty.
        /// </summary>
        public JourneyExporter.Platform ExportPlatform
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetPlatform(comboBoxPlatform.Text);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExportJourneyForm()
        {
            InitializeComponent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExportJourneyForm_Load(object sender, EventArgs e)
        {
            // All defaults come from the journey file currently open in MainForm.
            LearningJourneyFile journey = MainForm.CurrentJourneyFile;

            // A stored directory is reused as is. Otherwise the default is the exported-journeys
            // folder plus the journey name, with a trailing separator.
            if (journey.LastExportDirectory.Length != 0)
            {
                textBoxLocation.Text = journey.LastExportDirectory;
            }
            else
            {
                // Assigning the text in either branch raises TextChanged, so ValidateForm runs
                // here and sets the OK button and warning before the rest of Load.
                textBoxLocation.Text = SpecialFolders.ExportedJourneysDirectory + MainForm.CurrentJourneyFile.Name + Path.DirectorySeparatorChar;
            }

            // Index 0 is the string "{All Locales}"; GetSelectedLocales and ExportedLocaleGuid
            // depend on it being a string, not a LocalePair.
            comboBoxLocales.Items.Add("{All Locales}");

            // make sure the selected locale is available
            if (!journey.Locales.ContainsKey(journey.LastExportedLocaleGuid))
            {
                // When the stored locale is missing, the all-locales entry stays selected;
                // otherwise the loop below selects the match, so the list ends with a selection
                // either way.
                comboBoxLocales.SelectedIndex = 0;
            }

            foreach (KeyValuePair<Guid, LocaleInfo> pair in journey.Locales)
            {
                LocalePair localePair = new LocalePair();
                localePair.Key  = pair.Key;
                localePair.Info = pair.Value;

                comboBoxLocales.Items.Add(localePair);
                if (journey.LastExportedLocaleGuid == localePair.Key)
                {
                    // Selects the item just added: with locales A and B enumerated in that order
                    // and B stored, B lands at index 2, after "{All Locales}" and A.
                    comboBoxLocales.SelectedIndex = (comboBoxLocales.Items.Count - 1);
                }
            }

            // Four entries are added, giving indices 0 to 3 in this order: Standalone, iPad /
            // iPhone, Shockwave, Java Applet. buttonOK_Click and
            // comboBoxPlatform_SelectedIndexChanged test these indices directly.
            comboBoxPlatform.Items.Add( GetPlatformString(JourneyExporter.Platform.Standalone));
            comboBoxPlatform.Items.Add( GetPlatformString(JourneyExporter.Platform.iPhone) );
            comboBoxPlatform.Items.Add( GetPlatformString(JourneyExporter.Platform.Internet_Shockwave) );
            comboBoxPlatform.Items.Add( GetPlatformString(JourneyExporter.Platform.Internet_JavaApplet) );
            // Moving from no selection to index 0 raises SelectedIndexChanged, which revalidates
            // and hides the iOS controls, including the PVR check box that the designer leaves
            // visible.
            comboBoxPlatform.SelectedIndex = 0;

            // Maps the stored platform text to a list index: plain "Internet" is treated as
            // Shockwave, and Java Web Start falls to the Java Applet entry. Unknown text keeps
            // index 0.
            switch (journey.LastExportedPlatform)
            {
                case "Standalone":
                    comboBoxPlatform.SelectedIndex = 0;
                    break;

                case "iPad / iPhone":
                    comboBoxPlatform.SelectedIndex = 1;
                    break;

                case "Internet":
                case "Internet (Shockwave)":
                    comboBoxPlatform.SelectedIndex = 2;
                    break;

                case "Internet (Java Applet)":
                    comboBoxPlatform.SelectedIndex = 3;
                    break;
                    
                case "Internet (Java Web Start)":
                    comboBoxPlatform.SelectedIndex = 3;
                    break;
            }

            // default radio is off, but if option is already chosen then don't force .VPad
            radioButtonIOSVPad.Checked = journey.ConfigSettings.VirtualDPad;
            // If both settings are true, this later assignment leaves Accelerometer checked, since
            // checking one auto-check radio button in a container clears its siblings.
            radioButtonIOSAccelerometer.Checked = journey.ConfigSettings.Accelerometer;
            if (!radioButtonIOSVPad.Checked && !radioButtonIOSAccelerometer.Checked)
            {
                radioButtonIOSVPad.Checked = true;
            }

            // This runs after the location and platform were set, so it overrides any OK
            // enablement their validation produced, and the latch stops later validations from
            // re-enabling it.
            if (FeatureSetManager.TheFeatureSetManager.ExportsEnabled == false)
            {
                buttonOK.Enabled = false;
                enableOKButton = false;
                labelTrialDisabled.Visible = true;
            }

            // Copied even when the Web Start controls are hidden; buttonOK_Click writes it back
            // only if it changed.
            textBoxWebStartURL.Text = MainForm.CurrentJourneyFile.ConfigSettings.WebStartURL;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonBrowseLocation_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog folderDialog = new FolderBrowserDialog())
            {
                // Starts the dialog at the current location text; on cancel the text is left
                // unchanged.
                folderDialog.SelectedPath = textBoxLocation.Text;

                if (folderDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // Assigning the chosen path raises TextChanged, which revalidates it.
                textBoxLocation.Text = folderDialog.SelectedPath;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            // Index 1 is iPad / iPhone, so the quality slider and control scheme are stored. The
            // other two branches do the same thing: they reset LodAttenuation to 10 and clear both
            // control flags.
            if (comboBoxPlatform.SelectedIndex == 1)
            {
                MainForm.CurrentJourneyFile.ConfigSettings.LodAttenuation = trackBarIOSQuality.Value;
                MainForm.CurrentJourneyFile.ConfigSettings.VirtualDPad = radioButtonIOSVPad.Checked;
                MainForm.CurrentJourneyFile.ConfigSettings.Accelerometer = radioButtonIOSAccelerometer.Checked;
            }
            else if (comboBoxPlatform.SelectedIndex > 1)
            {
                MainForm.CurrentJourneyFile.ConfigSettings.LodAttenuation = 10;
                MainForm.CurrentJourneyFile.ConfigSettings.VirtualDPad = false;
                MainForm.CurrentJourneyFile.ConfigSettings.Accelerometer = false;
            }
            else
            {
                MainForm.CurrentJourneyFile.ConfigSettings.LodAttenuation = 10;
                MainForm.CurrentJourneyFile.ConfigSettings.VirtualDPad = false;
                MainForm.CurrentJourneyFile.ConfigSettings.Accelerometer = false;
            }

            // Save config settings incase it needs to be modified
            if (comboBoxPlatform.SelectedIndex == 4)
            {
                // The journey is marked dirty only when the URL actually differs, so confirming an
                // unchanged URL leaves it clean.
                if (MainForm.CurrentJourneyFile.ConfigSettings.WebStartURL != textBoxWebStartURL.Text)
                {
                    MainForm.CurrentJourneyFile.ConfigSettings.WebStartURL = textBoxWebStartURL.Text;
                    MainForm.TheMainForm.MarkCurrentJourneyDirty(true);
                }
            }

            // Setting DialogResult on a modal form closes it; the OK button has no DialogResult of
            // its own, unlike Cancel, so this line ends the dialog.
            this.DialogResult = DialogResult.OK;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            // The Cancel button also carries DialogResult.Cancel from the designer, so the form
            // closes either way.
            this.DialogResult = DialogResult.Cancel;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void textBoxLocation_TextChanged(object sender, EventArgs e)
        {
            ValidateForm();
        }

        /// <summary>
        /// The checks run in order and the first failure sets the message: invalid characters
        /// first, then empty or relative paths. For example, "exports\out" passes the character
        /// test but is not rooted, so the absolute-path warning shows.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ValidateForm()
        {
            bool success = true;

            if (!FileName.PathNameIsValid(textBoxLocation.Text))
            {
                labelWarning.Text = "Location contains invalid characters or is not a valid path name";
                success = false;
            }
            else if (textBoxLocation.Text.Length == 0 || !Path.IsPathRooted(textBoxLocation.Text))
            {
                labelWarning.Text = "Location must be a valid absolute directory path";
                success = false;
            }

            // The warning label is shown only while a check fails; it keeps its last text while
            // hidden.
            labelWarning.Visible  = !success;

            // enableOKButton takes priority over a valid path, keeping OK off when exports are
            // disabled.
            if (!enableOKButton)
            {
                buttonOK.Enabled = false;
            }
            else
            {
                buttonOK.Enabled = success;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void comboBoxPlatform_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 1 is iPad / iPhone; the PVR check box, quality slider, its labels and both
            // radio buttons appear only for it.
            bool toggleIOSControlVisibility = (comboBoxPlatform.SelectedIndex == 1);
            checkBoxForcePVROverwrite.Visible = toggleIOSControlVisibility;
            
            // hint to allow IOS Quality to change IF player selected (apps are released with "High" settings)
            labelIOSQualityInfo.Visible    = toggleIOSControlVisibility;
            trackBarIOSQuality.Visible     = toggleIOSControlVisibility;
            labelIOSQuality.Visible        = toggleIOSControlVisibility;
            labelIOSPerformance.Visible    = toggleIOSControlVisibility;
            radioButtonIOSVPad.Visible     = toggleIOSControlVisibility;
            radioButtonIOSAccelerometer.Visible = toggleIOSControlVisibility;

            // The JNLP URL box and label show only at index 4, the same index buttonOK_Click tests
            // before saving the URL.
            bool toggleJNLPVectibility = (comboBoxPlatform.SelectedIndex == 4);

            textBoxWebStartURL.Visible  = toggleJNLPVectibility;
            labelJNLP_URL.Visible       = toggleJNLPVectibility;

            // A platform change runs ValidateForm, so OK stays disabled for an invalid location
            // or when exports are disabled.
            ValidateForm();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose( bool disposing )
        {
            // Only the disposing path releases components; the finaliser path goes straight to the
            // base.
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }
        
        /// <summary>
        /// Locale list item pairing a locale's Guid with its info. The list displays ToString, so
        /// the locale name is what the user sees and what GetSelectedLocales compares against "{All
        /// Locales}".
        /// </summary>
        internal struct LocalePair
        {
            public Guid Key;
            public LocaleInfo   Info;
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override string ToString()
            {
                return Info.LocaleName;
            }
        }

        // This method is required by the Windows Forms designer.
        // It can be modified using the Windows Forms designer.  
        // Do not modify it using the code editor.
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.labelPlatform = new Dratavex.Theme.Label();
            this.comboBoxPlatform = new Dratavex.Theme.ComboBox();
            this.comboBoxLocales = new Dratavex.Theme.ComboBox();
            this.labelLocale = new Dratavex.Theme.Label();
            this.labelIOSPerformance = new Dratavex.Theme.Label();
            this.trackBarIOSQuality = new Dratavex.Theme.TrackBar();
            this.labelIOSQuality = new Dratavex.Theme.Label();
            this.labelIOSQualityInfo = new Dratavex.Theme.Label();
            this.buttonOK = new Dratavex.Theme.Button();
            this.buttonCancel = new Dratavex.Theme.Button();
            this.buttonBrowseLocation = new Dratavex.Theme.Button();
            this.textBoxLocation = new Dratavex.Theme.TextBox();
            this.labelLocation = new Dratavex.Theme.Label();
            this.labelWarning = new Dratavex.Theme.Label();
            this.radioButtonIOSAccelerometer = new Dratavex.Theme.RadioButton();
            this.radioButtonIOSVPad = new Dratavex.Theme.RadioButton();
            this.textBoxWebStartURL = new Dratavex.Theme.TextBox();
            this.labelJNLP_URL = new Dratavex.Theme.Label();
            this.labelFeatureDisabled = new Dratavex.Theme.Label();
            this.checkBoxForcePVROverwrite = new Dratavex.Theme.CheckBox();
            this.labelTrialDisabled = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarIOSQuality)).BeginInit();
            this.SuspendLayout();
            // 
            // labelFeatureDisabled
            // 
            this.labelFeatureDisabled.AutoSize = true;
            this.labelFeatureDisabled.Location = new System.Drawing.Point(291, 68);
            this.labelFeatureDisabled.Name = "labelFeatureDisabled";
            this.labelFeatureDisabled.Size = new System.Drawing.Size(194, 13);
            this.labelFeatureDisabled.TabIndex = 1030;
            this.labelFeatureDisabled.Text = "Feature unavailable with current license";
            this.labelFeatureDisabled.Visible = false;
            // 
            // comboBoxPlatform
            // 
            this.comboBoxPlatform.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPlatform.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.comboBoxPlatform.FormattingEnabled = true;
            this.comboBoxPlatform.Location = new System.Drawing.Point(80, 65);
            this.comboBoxPlatform.Name = "comboBoxPlatform";
            this.comboBoxPlatform.Size = new System.Drawing.Size(205, 21);
            this.comboBoxPlatform.TabIndex = 2;
            this.comboBoxPlatform.SelectedIndexChanged += new System.EventHandler(this.comboBoxPlatform_SelectedIndexChanged);
            // 
            // comboBoxLocales
            // 
            this.comboBoxLocales.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLocales.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.comboBoxLocales.FormattingEnabled = true;
            this.comboBoxLocales.Location = new System.Drawing.Point(80, 38);
            this.comboBoxLocales.Name = "comboBoxLocales";
            this.comboBoxLocales.Size = new System.Drawing.Size(205, 21);
            this.comboBoxLocales.TabIndex = 1018;
            // 
            // labelLocale
            // 
            this.labelLocale.AutoSize = true;
            this.labelLocale.Location = new System.Drawing.Point(10, 41);
            this.labelLocale.Name = "labelLocale";
            this.labelLocale.Size = new System.Drawing.Size(42, 13);
            this.labelLocale.TabIndex = 1019;
            this.labelLocale.Text = "Locale:";
            // 
            // labelIOSPerformance
            // 
            this.labelIOSPerformance.AutoSize = true;
            this.labelIOSPerformance.Location = new System.Drawing.Point(466, 44);
            this.labelIOSPerformance.Name = "labelIOSPerformance";
            this.labelIOSPerformance.Size = new System.Drawing.Size(67, 13);
            this.labelIOSPerformance.TabIndex = 1020;
            this.labelIOSPerformance.Text = "Performance";
            this.labelIOSPerformance.Visible = false;
            // 
            // trackBarIOSQuality
            // 
            this.trackBarIOSQuality.Location = new System.Drawing.Point(535, 36);
            this.trackBarIOSQuality.Name = "trackBarIOSQuality";
            this.trackBarIOSQuality.Size = new System.Drawing.Size(104, 45);
            this.trackBarIOSQuality.TabIndex = 1029;
            this.trackBarIOSQuality.Visible = false;
            // 
            // labelIOSQuality
            // 
            this.labelIOSQuality.AutoSize = true;
            this.labelIOSQuality.Location = new System.Drawing.Point(639, 44);
            this.labelIOSQuality.Name = "labelIOSQuality";
            this.labelIOSQuality.Size = new System.Drawing.Size(39, 13);
            this.labelIOSQuality.TabIndex = 1023;
            this.labelIOSQuality.Text = "Quality";
            this.labelIOSQuality.Visible = false;
            // 
            // labelIOSQualityInfo
            // 
            this.labelIOSQualityInfo.AutoSize = true;
            this.labelIOSQualityInfo.Location = new System.Drawing.Point(466, 88);
            this.labelIOSQualityInfo.Name = "labelIOSQualityInfo";
            this.labelIOSQualityInfo.Size = new System.Drawing.Size(232, 13);
            this.labelIOSQualityInfo.TabIndex = 1024;
            this.labelIOSQualityInfo.Text = "(N.B. changing settings increases exports times)";
            this.labelIOSQualityInfo.Visible = false;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonCancel.Location = new System.Drawing.Point(672, 128);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Enabled = false;
            this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonOK.Location = new System.Drawing.Point(591, 128);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonBrowseLocation
            // 
            this.buttonBrowseLocation.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonBrowseLocation.Location = new System.Drawing.Point(672, 10);
            this.buttonBrowseLocation.Name = "buttonBrowseLocation";
            this.buttonBrowseLocation.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowseLocation.TabIndex = 1;
            this.buttonBrowseLocation.Text = "Browse...";
            this.buttonBrowseLocation.UseVisualStyleBackColor = true;
            this.buttonBrowseLocation.Click += new System.EventHandler(this.buttonBrowseLocation_Click);
            // 
            // textBoxLocation
            // 
            this.textBoxLocation.Location = new System.Drawing.Point(80, 12);
            this.textBoxLocation.Name = "textBoxLocation";
            this.textBoxLocation.Size = new System.Drawing.Size(586, 20);
            this.textBoxLocation.TabIndex = 0;
            this.textBoxLocation.TextChanged += new System.EventHandler(this.textBoxLocation_TextChanged);
            // 
            // labelLocation
            // 
            this.labelLocation.AutoSize = true;
            this.labelLocation.Location = new System.Drawing.Point(10, 15);
            this.labelLocation.Name = "labelLocation";
            this.labelLocation.Size = new System.Drawing.Size(51, 13);
            this.labelLocation.TabIndex = 42;
            this.labelLocation.Text = "Location:";
            // 
            // labelWarning
            // 
            this.labelWarning.AutoSize = true;
            this.labelWarning.Location = new System.Drawing.Point(77, 102);
            this.labelWarning.Name = "labelWarning";
            this.labelWarning.Size = new System.Drawing.Size(120, 13);
            this.labelWarning.TabIndex = 1016;
            this.labelWarning.Text = "warning text will go here";
            // 
            // labelPlatform
            // 
            this.labelPlatform.AutoSize = true;
            this.labelPlatform.Location = new System.Drawing.Point(10, 68);
            this.labelPlatform.Name = "labelPlatform";
            this.labelPlatform.Size = new System.Drawing.Size(48, 13);
            this.labelPlatform.TabIndex = 1017;
            this.labelPlatform.Text = "Platform:";
            // 
            // radioButtonIOSAccelerometer
            // 
            this.radioButtonIOSAccelerometer.AutoSize = true;
            this.radioButtonIOSAccelerometer.Location = new System.Drawing.Point(327, 65);
            this.radioButtonIOSAccelerometer.Name = "radioButtonIOSAccelerometer";
            this.radioButtonIOSAccelerometer.Size = new System.Drawing.Size(93, 17);
            this.radioButtonIOSAccelerometer.TabIndex = 1025;
            this.radioButtonIOSAccelerometer.TabStop = true;
            this.radioButtonIOSAccelerometer.Text = "Accelerometer";
            this.radioButtonIOSAccelerometer.UseVisualStyleBackColor = true;
            this.radioButtonIOSAccelerometer.Visible = false;
            // 
            // radioButtonIOSVPad
            // 
            this.radioButtonIOSVPad.AutoSize = true;
            this.radioButtonIOSVPad.Checked = true;
            this.radioButtonIOSVPad.Location = new System.Drawing.Point(327, 42);
            this.radioButtonIOSVPad.Name = "radioButtonIOSVPad";
            this.radioButtonIOSVPad.Size = new System.Drawing.Size(87, 17);
            this.radioButtonIOSVPad.TabIndex = 1026;
            this.radioButtonIOSVPad.TabStop = true;
            this.radioButtonIOSVPad.Text = "Virtual D-Pad";
            this.radioButtonIOSVPad.UseVisualStyleBackColor = true;
            this.radioButtonIOSVPad.Visible = false;
            // 
            // textBoxWebStartURL
            // 
            this.textBoxWebStartURL.Location = new System.Drawing.Point(370, 66);
            this.textBoxWebStartURL.Name = "textBoxWebStartURL";
            this.textBoxWebStartURL.Size = new System.Drawing.Size(377, 20);
            this.textBoxWebStartURL.TabIndex = 1027;
            this.textBoxWebStartURL.Visible = false;
            // 
            // labelJNLP_URL
            // 
            this.labelJNLP_URL.AutoSize = true;
            this.labelJNLP_URL.Location = new System.Drawing.Point(294, 72);
            this.labelJNLP_URL.Name = "labelJNLP_URL";
            this.labelJNLP_URL.Size = new System.Drawing.Size(76, 13);
            this.labelJNLP_URL.TabIndex = 1028;
            this.labelJNLP_URL.Text = "URL for JNLP:";
            this.labelJNLP_URL.Visible = false;
            // 
            // checkBoxForcePVROverwrite
            // 
            this.checkBoxForcePVROverwrite.AutoSize = true;
            this.checkBoxForcePVROverwrite.FlatAppearance.CheckedBackColor = System.Drawing.Color.Black;
            this.checkBoxForcePVROverwrite.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkBoxForcePVROverwrite.Location = new System.Drawing.Point(358, 102);
            this.checkBoxForcePVROverwrite.Name = "checkBoxForcePVROverwrite";
            this.checkBoxForcePVROverwrite.Size = new System.Drawing.Size(122, 17);
            this.checkBoxForcePVROverwrite.TabIndex = 1031;
            this.checkBoxForcePVROverwrite.Text = "Force PVR overwrite";
            this.checkBoxForcePVROverwrite.UseVisualStyleBackColor = true;
            // 
            // labelTrialDisabled
            // 
            this.labelTrialDisabled.AutoSize = true;
            this.labelTrialDisabled.Location = new System.Drawing.Point(393, 133);
            this.labelTrialDisabled.Name = "labelTrialDisabled";
            this.labelTrialDisabled.Size = new System.Drawing.Size(192, 13);
            this.labelTrialDisabled.TabIndex = 1032;
            this.labelTrialDisabled.Text = "Exports are disabled in your trial version";
            this.labelTrialDisabled.Visible = false;
            // 
            // ExportJourneyForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.FromArgb(59, 59, 59);
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(759, 163);
            this.Controls.Add(this.labelTrialDisabled);
            this.Controls.Add(this.checkBoxForcePVROverwrite);
            this.Controls.Add(this.labelFeatureDisabled);
            this.Controls.Add(this.labelJNLP_URL);
            this.Controls.Add(this.textBoxWebStartURL);
            this.Controls.Add(this.radioButtonIOSVPad);
            this.Controls.Add(this.radioButtonIOSAccelerometer);
            this.Controls.Add(this.labelIOSQualityInfo);
            this.Controls.Add(this.labelIOSQuality);
            this.Controls.Add(this.trackBarIOSQuality);
            this.Controls.Add(this.labelIOSPerformance);
            this.Controls.Add(this.comboBoxLocales);
            this.Controls.Add(this.labelLocale);
            this.Controls.Add(this.comboBoxPlatform);
            this.Controls.Add(this.labelPlatform);
            this.Controls.Add(this.labelWarning);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonBrowseLocation);
            this.Controls.Add(this.textBoxLocation);
            this.Controls.Add(this.labelLocation);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportJourneyForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Export Journey";
            this.Load += new System.EventHandler(this.ExportJourneyForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.trackBarIOSQuality)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
