/*
 * Shows the saved licence in a read-only dialog. The constructor builds the controls, the Load
 * event fills the labels from saved settings and lists features the feature-set manager reports as
 * enabled, and OK closes the dialog.
 */
using System;
using System.Runtime.CompilerServices;
using Dratavex.Theme;
using System.Windows.Forms;

namespace JalleNix
{
    public partial class TWLicenseForm : Dratavex.Theme.Form
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TWLicenseForm()
        {
            InitializeComponent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnFormLoad(object sender, EventArgs e)
        {
            FormInit();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FormInit()
        {
            // This format string replaces the designer's placeholder text entirely.
            this.labelLicensedTo.Text = String.Format("Licensed to: {0}", Properties.Settings.Default.EmailAddress);

            this.labelLicenseKey.Text = Properties.Settings.Default.LicenseKey;
            // Clearing first stops entries from doubling if FormInit runs more than once.
            this.lbFeatures.Items.Clear();

            if (FeatureSetManager.TheFeatureSetManager.AreAdvancedFeaturesEnabled)
            {
                this.lbFeatures.Items.Add("Professional");
            }

            // The two checks are independent, so the list may end up with none, one or both
            // entries.
            if (FeatureSetManager.TheFeatureSetManager.IsIOSWatermarkDisabled)
                lbFeatures.Items.Add("iOS");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnOK_Click(object sender, EventArgs e)
        {
            // DialogResult is set before Close so that a caller using ShowDialog receives OK.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
