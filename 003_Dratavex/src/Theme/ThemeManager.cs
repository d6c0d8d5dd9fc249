/*
 * Holds application-wide colours, control style and contact strings as static read-only
 * properties, each backed by a private field that the static constructor sets once before first
 * use. Controls such as the themed list box read these properties instead of keeping their own
 * colours, so a value changed here reaches every such control. The class has no setters, so
 * nothing outside the static constructor can change a value afterwards.
 */
namespace Dratavex.Theme
{
	using System.Windows.Forms;
	using System.Drawing;

    public static class ThemeManager
    {
        #region Core Colours and settings

        /// <summary>
        /// Base colours and flat style shared by all themed controls.
        /// </summary>
        private static Color backColor_;
        private static Color foreColor_;
        private static FlatStyle flatStyle_;

		/// <summary>
		/// Contact and product strings are stored exactly as written, with no format check.
		/// </summary>
		private static string productName_;
		private static string websiteAddress_;
		private static string supportEmailAddress_;
		private static string supportTelephoneNumber_;

        /// <summary>
        /// Per-control colour overrides, for controls that should not simply use BackColor and
        /// ForeColor.
        /// </summary>
        private static Color linkColor_;
        private static Color visitLinkColor_;
        private static Color labelBackColor_;
        private static Color panelBackColor_;
        private static Color radioButtonBackColor_;
        private static Color checkBoxBackColor_;
        private static Color menuItemForeColor_;
        private static Color menuStripBackColor_;
        private static Color menuStripForeColor_;

        /// <summary>
        /// Getters only, so callers cannot replace a theme value at run time.
        /// </summary>
        public static Color BackColor { get { return backColor_; } }
        public static Color ForeColor { get { return foreColor_; } }
		public static FlatStyle FlatStyle { get { return flatStyle_; } }
	
		public static string ProductName { get { return productName_; } }
		public static string WebsiteAddress { get { return websiteAddress_; } }
		public static string SupportEmailAddress { get { return supportEmailAddress_; } }
		public static string SupportTelephoneNumber { get { return supportTelephoneNumber_; } }

        public static Color LinkColor { get { return linkColor_; } }
        public static Color VisitedLinkColor { get { return visitLinkColor_; } }
        public static Color LabelBackColor { get { return labelBackColor_; } }
        public static Color PanelBackColor { get { return panelBackColor_; } }
        public static Color RadioButtonBackColor { get { return radioButtonBackColor_; } }
        public static Color CheckBoxBackColor { get { return checkBoxBackColor_; } }
        public static Color MenuItemForeColor { get { return menuItemForeColor_; } }
        public static Color MenuStripBackColor { get { return menuStripBackColor_; } }
        public static Color MenuStripForeColor { get { return menuStripForeColor_; } }
		
        #endregion

		#region Constructors

        /// <summary>
        /// Runs once, before any member is first accessed, so every getter sees a value that is
        /// already set.
        /// </summary>
        static ThemeManager()
        {
            // The back colour follows the system Control colour, while text is fixed to black.
            backColor_ = Color.FromKnownColor(KnownColor.Control);
            foreColor_ = Color.Black;
			flatStyle_ = FlatStyle.Standard;

			productName_ = "Thinking Worlds";
			websiteAddress_ = "http://www.vendor.example/";
			supportEmailAddress_ = "support@vendor.example";
			supportTelephoneNumber_ = "+00 (0) 000 0000000";

            linkColor_ = Color.Blue;
            visitLinkColor_ = Color.Purple;
            // Transparent backgrounds let labels and panels show their parent's colour instead of
            // BackColor.
            labelBackColor_ = Color.FromKnownColor(KnownColor.Transparent);
            panelBackColor_ = Color.FromKnownColor(KnownColor.Transparent);

            radioButtonBackColor_ = Color.FromKnownColor(KnownColor.Transparent);
            checkBoxBackColor_ = Color.FromKnownColor(KnownColor.Transparent);

            // Menu items use the same system menu text colour as menu strips.
            menuItemForeColor_ = Color.FromKnownColor(KnownColor.MenuText);

            // Menu strips follow the system menu bar colours.
            menuStripBackColor_ = Color.FromKnownColor(KnownColor.MenuBar);
            menuStripForeColor_ = Color.FromKnownColor(KnownColor.MenuText);
        }

        #endregion
    }
}
