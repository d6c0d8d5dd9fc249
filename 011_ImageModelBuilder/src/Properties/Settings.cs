/*
 * Holds two user-scoped strings, the last image location and the last create location, stored per
 * user and empty until first saved. Default is one synchronized instance shared by all callers;
 * changes are written only when Save is called.
 */
namespace ImageModelBuilder.Properties
{
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastImageLocation
        {
            get { return ((string)(this["LastImageLocation"])); }
            set { this["LastImageLocation"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastCreateLocation
        {
            get { return ((string)(this["LastCreateLocation"])); }
            set { this["LastCreateLocation"] = value; }
        }
    }
}
