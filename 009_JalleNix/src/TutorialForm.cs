/*
 * Runs a small tutorial message dialog. Closing only hides the form, so the same instance can be
 * shown again after SetMessageText. Toggling the checkbox raises OnShowMessagesChanged with the
 * new checked state.
 */
using System;
using System.Windows.Forms;

namespace JalleNix
{
	public partial class TutorialForm : Dratavex.Theme.Form
	{
		public delegate void ShowMessagesChanged( bool showMessages );
		public event ShowMessagesChanged OnShowMessagesChanged;

		public TutorialForm()
		{
			InitializeComponent();
		}

		public void SetMessageText( string messageText )
		{
			labelTutorial.Text = messageText;
		}

		private void OnFormLoad( object sender, EventArgs e )
		{
			// Fills the designer title "{0} Tutorial" with the theme's product name.
			Text = string.Format( Text, Dratavex.Theme.ThemeManager.ProductName );
		}


		private void OnFormClosing( object sender, FormClosingEventArgs e )
		{
			// Cancelling the close and hiding the form keeps it undisposed for reuse.
			e.Cancel = true;
			Visible = false;
		}

		private void OnShowMessagesCheckedChanged( object sender, EventArgs e )
		{
			// Skipped when no handler is subscribed.
			if ( OnShowMessagesChanged != null )
			{
				OnShowMessagesChanged( checkBoxShowHints.Checked );
			}
		}
	}
}
