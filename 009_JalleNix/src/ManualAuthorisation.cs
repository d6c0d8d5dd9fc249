/*
 * Lets the user enter a license key by hand. The constructor looks up network interfaces and shows
 * a machine ID encoded from two MAC values, which the user can copy to the clipboard. Proceed
 * validates the trimmed key and, on a zero result, stores it, revalidates features and closes with
 * OK. SetToPurchaseFeaturesMode, when called after construction, retargets the texts, hides the
 * machine ID and makes the cancel button close the dialog rather than exit the application.
 */
using System;
using System.Windows.Forms;
using Dratavex.Utils;

#pragma warning disable 0168

namespace JalleNix
{
    public partial class ManualAuthorisation : Dratavex.Theme.Form
    {
        public ManualAuthorisation()
        {
            InitializeComponent();
            // Runs first so that MAC1 and MAC2 are read after the interface lookup.
            NetworkInterfaces.FindNetworkInterfaces();

            tbReference.Text = Key.EncodeMachineID(NetworkInterfaces.MAC1,NetworkInterfaces.MAC2);
        }

        public void SetToPurchaseFeaturesMode()
        {
            this.Text = "Manual Authorisation - New Features";

            tbHeader.Text = "Thinking Worlds was unable to connect to the licensing server. In order to activate new features you will have to enter the licence key manually.";
            tbGuide.Text = "If you have not yet purchased your additional features, please visit the following website:";
            linkPurchase.Text = "http://licensing-portal.example/purchase";

            tbEnterLicenseKey.Text = "Once you have your new license key, please enter it below to proceed:";

            panelMachineID.Visible = false;

            quit.Text = "Close";
            // The handler is removed before the new one is added, so Close never also exits the
            // application.
            quit.Click -= this.quit_Click;
            quit.Click += this.close_Click;
        }

        private void proceed_Click(object sender, EventArgs e)
        {
            string key = tbLicenseKey.Text.Trim();
            // Any nonzero result counts as a rejection, and the dialog stays open.
            if (Licensing.ValidateLicenseKey(key) != 0)
            {
                labelNotValid.Visible = true;
            }
            else
            {
                Properties.Settings.Default.LicenseKey = tbLicenseKey.Text.Trim();
                FeatureSetManager.TheFeatureSetManager.ValidateFeatures();
                this.DialogResult = DialogResult.OK;
            }
        }

        private void quit_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void close_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The URL is the link's own text, so changing the text in purchase mode also
                // changes the page opened.
                System.Diagnostics.Process.Start(linkPurchase.Text);
            }
            catch (Exception )
            {
                MessageBox.Show("Unable to launch webpage for the manual licensing server. Try entering the address yourself in your internet browser");
            }
        }

        private void btnCopyMachineID_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(tbReference.Text);
        }
    }
}
