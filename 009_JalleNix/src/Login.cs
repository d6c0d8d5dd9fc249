using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Text.RegularExpressions;

using JalleNix.Helpers;

namespace JalleNix
{
    /// <summary>
    /// This class handles the main login prompt screen.
    /// </summary>
	public partial class Login : Dratavex.Theme.Form
	{
        // Used to set this window as the active window.
        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Opens on the login panel, filled in with the details remembered from the last login.
        /// </summary>
        public Login()
        {
            InitializeComponent();

            TbEmail.Text = Properties.Settings.Default.EmailAddress;
            TbPIN.Text = GetPin();
            checkBoxRememberLogin.Checked = !string.IsNullOrEmpty( TbEmail.Text );

            SwitchToLogin();
        }

        /// <summary>
        /// Switches the screen to the login screen.
        /// </summary>
        private void SwitchToLogin()
        {
            panelRegister.Hide();
            lblWelcome.Text = "Welcome - Login";
            panelLogin.Show();
            AcceptButton = BtnLogin;
        }

        /// <summary>
        /// Reads the stored PIN from the settings and decrypts it.
        /// </summary>
        /// <returns>The PIN, or an empty string if none is stored or it cannot be read.</returns>
        public static string GetPin()
        {
            try
            {
                string storedPin = Properties.Settings.Default.PINNumber;

                if( !string.IsNullOrEmpty( storedPin ) )
                {
                    return Dratavex.Text.StringHelper.DecryptString( storedPin, "PIN_ENCRYPTION_KEY", 74 );
                }

                return "";
            }
            catch( ArgumentOutOfRangeException ex )
            {
                Dratavex.Utils.LogFile.Add( "Problem retrieving key from app settings.\r\n{0}", new object[] { ex } );
                return "";
            }
            catch( System.Security.Cryptography.CryptographicException ex )
            {
                Dratavex.Utils.LogFile.Add( "Problem decrypting key from app settings.\r\n{0}", new object[] { ex } );
                return "";
            }
        }

        /// <summary>
        /// Encrypts the PIN and stores it in the settings. An empty string clears it.
        /// </summary>
        /// <param name="newPin">A PIN of four characters or an empty string.</param>
        private void SetPin( string newPin )
        {
            if( newPin == null )
            {
                throw new ArgumentNullException( "newPin can not be null" );
            }

            if( newPin != "" && newPin.Length != 4 )
            {
                throw new ArgumentException( string.Format( "newPin must be of length {0} or empty string", 4 ) );
            }

            if( newPin == "" )
            {
                Properties.Settings.Default.PINNumber = "";
                return;
            }

            try
            {
                Properties.Settings.Default.PINNumber = Dratavex.Text.StringHelper.EncryptString( newPin, "PIN_ENCRYPTION_KEY", 74 );
            }
            catch( ArgumentOutOfRangeException ex )
            {
                Dratavex.Utils.LogFile.Add( "Problem storing key in app settings.\r\n{0}", new object[] { ex } );
            }
        }

        /// <summary>
        /// Switches the screen to the register screen.
        /// </summary>
        private void SwitchToRegister()
        {
            lblWelcome.Text = "Welcome - Register";
            panelRegister.Show();
            panelLogin.Hide();
            AcceptButton = BtnRegister;
        }

        /// <summary>
        /// Registers the entered e-mail address with the licensing server, which then e-mails the user a PIN.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnRegister_Click( object sender, EventArgs e )
        {
            using( AutoDisableUI disableUI = new AutoDisableUI( this.BtnRegister ) )
            {
                if( CheckEmailExpressionPlausible( TbEmailRegister.Text ) == false )
                {
                    MessageBox.Show( "Incompatible e-mail address, please enter another." );
                    TbEmailRegister.Focus();
                    return;
                }

                var service = new global::JalleNix.TW_licensing2.Service();
                var request = new global::JalleNix.TW_licensing2.RegisterReq();

                request.Email = TbEmailRegister.Text;
                request.Magic = "LICENSING_SERVICE_MAGIC";

                try
                {
                    var response = service.Register( request );

                    switch( response.result )
                    {
                        // The email address is valid - the user will be emailed the key
                        case global::JalleNix.TW_licensing2.TW_Result.Ok:
                            TbEmail.Text = TbEmailRegister.Text;
                            MessageBox.Show( "Thank you, an e-mail with your PIN should arrive shortly." );
                            break;

                        // This email address is already in the database - use the amnual form to get their PIN.
                        case global::JalleNix.TW_licensing2.TW_Result.PreRegistered:
                            MessageBox.Show( "This email address is already registered. If you have forgotten your PIN please use the resend button on the login form." );
                            SwitchToLogin();
                            break;

                        // The string could not be validated. The sever objects to it.
                        default:
                            StartManualRegistration();
                            MessageBox.Show( "Sorry, we were unable to register your e-mail address." );
                            TbEmailRegister.Focus();
                            break;
                    }
                }
                // If this fails the server is unavailable, so do a manual registration instead
                catch (Exception )
                {
                    StartManualRegistration();
                }
            }
        }

        /// <summary>
        /// This method goes through the process of manually registering the authoring tool when you don't have
        /// internet access or the TW server is unavailable. It assigns a default key that will need to be
        /// manually validated by a TW staff member.
        /// </summary>
        private void StartManualRegistration()
        {
            Properties.Settings.Default.EmailAddress = this.TbEmail.Text;

            using( ManualAuthorisation manualAuthForm = new ManualAuthorisation() )
            {
                manualAuthForm.TopMost = true;

                // Show the form.
                if( manualAuthForm.ShowDialog() == DialogResult.OK )
                {
                    // Close this form if you have successfully registered.
                    DialogResult = DialogResult.OK;
                }
            }
        }

        /// <summary>
        /// Checks whether this e-mail address looks like a valid address.
        /// </summary>
        /// <param name="email"></param>
        /// <returns></returns>
        private bool CheckEmailExpressionPlausible( string email )
        {
            string regexStringPatternMatch;

            regexStringPatternMatch = @"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";

            Regex basicCheckRegEx = new Regex( regexStringPatternMatch );

            if( basicCheckRegEx.IsMatch( email ) == true )
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Checks the setting for a key validated previously. The e-mail address, PIN and a local MAC address
        /// need to match (in case the user has copied it from another PC).
        /// </summary>
        /// <returns></returns>
        private bool CheckKeyInSettings()
        {
            if( Properties.Settings.Default.LicenseKey == "" )
                return false;
            else
            {
                Dratavex.Utils.NetworkInterfaces.FindNetworkInterfaces();
                // Load the details abnd check if whether ot not they are valid
                Key savedKey = Key.Decode( Properties.Settings.Default.LicenseKey );

                bool emailMatch = (savedKey.Email == TbEmail.Text) && (savedKey.PIN == TbPIN.Text);
                bool MACaddressMatch = false;

                if( (savedKey.MAC1 != "000000000000") && (savedKey.MAC1 == Dratavex.Utils.NetworkInterfaces.MAC1) )
                {
                    MACaddressMatch = true;
                }

                if( (savedKey.MAC1 != "000000000000") && (savedKey.MAC1 == Dratavex.Utils.NetworkInterfaces.MAC2) )
                {
                    MACaddressMatch = true;
                }

                if( (savedKey.MAC2 != "000000000000") && (savedKey.MAC2 == Dratavex.Utils.NetworkInterfaces.MAC1) )
                {
                    MACaddressMatch = true;
                }

                if( (savedKey.MAC2 != "000000000000") && (savedKey.MAC2 == Dratavex.Utils.NetworkInterfaces.MAC2) )
                {
                    MACaddressMatch = true;
                }

                return (emailMatch && MACaddressMatch);
            }
        }

        /// <summary>
        /// This function work out the CipherPIN from the e-mail address.
        /// </summary>
        /// <param name="PIN"></param>
        /// <returns></returns>
        private bool CheckForCipherPIN( string emailAddress, string PIN )
        {
            return CalculateCipherPIN(emailAddress) == PIN;
        }

        /// <summary>
        /// Calculate a 'cipher PIN' from the email address if the user does
        /// not provide one.
        /// </summary>
        /// <param name="emailAddress"></param>
        /// <returns></returns>
        private string CalculateCipherPIN(string emailAddress)
        {
            emailAddress = emailAddress.ToUpper();
            int half_result = emailAddress.GetHashCode();
            half_result = half_result / 73;
            half_result = half_result ^ 326285587;
            half_result = half_result & Int32.MaxValue;
            half_result %= 10000;
            return half_result.ToString("0000");
        }

        /// <summary>
        /// This should check that the user has successfully logged in recently.
        /// </summary>
        /// <returns></returns>
        private bool CheckThatLoggedInOnlineRecently()
        {
            return true;
        }

        /// <summary>
        /// This function checks the login status with the master licensing server (using SOAP) and downloads the license
        /// as required.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnLogin_Click( object sender, EventArgs e )
        {
            using( AutoDisableUI disableUI = new AutoDisableUI( this.BtnLogin ) )
            {
                if( CheckEmailExpressionPlausible( TbEmail.Text ) == false )
                {
                    MessageBox.Show( "Incompatible e-mail address, please enter another." );
                    TbEmail.Focus();
                    return;
                }
                else if( string.IsNullOrEmpty(TbPIN.Text) )
                {
                    MessageBox.Show( "No PIN provide, please enter." );
                    TbPIN.Focus();
                    return;
                }
                var service = new global::JalleNix.TW_licensing2.Service();
                var request = new global::JalleNix.TW_licensing2.LoginReq();

                Dratavex.Utils.NetworkInterfaces.FindNetworkInterfaces();
                var MAC1 = Dratavex.Utils.NetworkInterfaces.MAC1;
                var MAC2 = Dratavex.Utils.NetworkInterfaces.MAC2;
                Key.MACValidate( ref MAC1 );
                Key.MACValidate( ref MAC2 );

                request.Email = TbEmail.Text;
                request.PIN = TbPIN.Text;
                request.MAC1 = MAC1;
                request.MAC2 = MAC2;
                request.Magic = "LICENSING_SERVICE_MAGIC";

                try
                {
                    var response = service.Login( request );

                    switch( response.result )
                    {
                        // success !
                        case global::JalleNix.TW_licensing2.TW_Result.Ok:
                            Properties.Settings.Default.LastLogin = DateTime.Now;
                            Properties.Settings.Default.LicenseKey = response.Key;

                            if( this.checkBoxRememberLogin.Checked )
                            {
                                Properties.Settings.Default.EmailAddress = TbEmail.Text;
                                SetPin( TbPIN.Text );
                            }
                            else
                            {
                                Properties.Settings.Default.EmailAddress = "";
                                SetPin( "" );
                            }

                            // change close status to 'OK' - otherwise the app will close
                            DialogResult = DialogResult.OK;
                            break;

                        // They seem to have used the wrong PIN
                        case global::JalleNix.TW_licensing2.TW_Result.Error:
                            MessageBox.Show( "Invalid e-mail and/ or PIN" );
                            Properties.Settings.Default.EmailAddress = "";
                            SetPin( "" );
                            break;

                        // They have used this PIN in two seperate locations now and need to be notified to contact us.
                        case global::JalleNix.TW_licensing2.TW_Result.Exceeded:
                            using( LoginError loginError = new LoginError() )
                            {
                                loginError.TopMost = true;
                                loginError.ShowDialog();
                            }

                            Properties.Settings.Default.EmailAddress = "";
                            SetPin( "" );
                            break;
                    }
                }
                // If this fails the server is unavailable, so check to see if you've already been registered
                catch( Exception )
                {
                    if( CheckKeyInSettings() == true && CheckThatLoggedInOnlineRecently() )
                    {
                        // conditions met - if the key is already in settings then this should be ok too
                        DialogResult = DialogResult.OK;

                        // Save details
                        if( checkBoxRememberLogin.Checked )
                        {
                            Properties.Settings.Default.EmailAddress = TbEmail.Text;
                            SetPin( TbPIN.Text );
                        }
                        else
                        {
                            Properties.Settings.Default.EmailAddress = "";
                            SetPin( "" );
                        }
                    }
                    else
                    {
                        Properties.Settings.Default.EmailAddress = "";
                        SetPin("");
                        StartManualRegistration();
                    }
                }
            }
        }

        /// <summary>
        /// If the user is stuck with the pin number, they can have it resent to them by e-mail.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void resend_Click( object sender, EventArgs e )
        {
            using( AutoDisableUI disableUI = new AutoDisableUI( this.BtnRegister ) )
            {
                if( CheckEmailExpressionPlausible( TbEmail.Text ) == false )
                {
                    MessageBox.Show( "Incompatible e-mail address, please enter another." );
                    TbEmail.Focus();
                    return;
                }

                var service = new global::JalleNix.TW_licensing2.Service();
                var request = new global::JalleNix.TW_licensing2.ForgotPINReq();

                request.Email = TbEmail.Text;
                request.Magic = "LICENSING_SERVICE_MAGIC";

                var response = service.ForgotPIN( request );

                // OK - an e-mal has been sent to them, let them know
                if( response.result == global::JalleNix.TW_licensing2.TW_Result.Ok )
                {
                    MessageBox.Show( "An e-mail should shortly arrive with your PIN" );
                }
                // They do not have an account yet - let them know, and got back to login form
                else if( response.result == global::JalleNix.TW_licensing2.TW_Result.Error )
                {
                    MessageBox.Show( "Sorry, we have no record of that e-mail address" );
                    TbEmail.Focus();
                }
            }
        }

        /// <summary>
        /// This form will be closed if the user pressed cancel.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Login_FormClosed( object sender, FormClosedEventArgs e )
        {
            if( DialogResult != DialogResult.OK )
                DialogResult = DialogResult.Abort;
        }

        /// <summary>
        /// This deals with the switching the user to the 'Back to login' form.
        /// </summary>
        /// <param name="sender">The object that sends the event.</param>
        /// <param name="e">Contents of the event.</param>
        private void btnBackToLogin_Click( object sender, EventArgs e )
        {
            SwitchToLogin();
        }

        /// <summary>
        /// This deals with the switching the user to the register form.
        /// </summary>
        /// <param name="sender">The object that sends the event.</param>
        /// <param name="e">Contents of the event.</param>
        private void btnClickToRegister_Click( object sender, EventArgs e )
        {
            SwitchToRegister();
        }

        /// <summary>
        /// Drops the topmost flag once loaded and gives this window the focus.
        /// </summary>
        /// <param name="sender">The object that sends the event.</param>
        /// <param name="e">Contents of the event.</param>
        private void Login_Load( object sender, EventArgs e )
        {
            TopMost = false;
            Focus();
        }

        private void button1_Click( object sender, EventArgs e )
        {
            SwitchToLogin();
        }

        /// <summary>
        /// Sets this window as the active window, not hidden.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Login_Shown( object sender, EventArgs e )
        {
            // user32 exists only on Windows; elsewhere (Mono) the form activates itself.
            if( Environment.OSVersion.Platform == PlatformID.Win32NT )
                SetForegroundWindow( this.Handle );
            else
                Activate();
        }
	}
}
