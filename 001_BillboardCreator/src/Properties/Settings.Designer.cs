namespace BillboardCreator.Properties
{
    using System.CodeDom.Compiler;
    using System.Configuration;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;

    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed class Settings : ApplicationSettingsBase
    {

        private static Settings defaultInstance = ((Settings) Synchronized(new Settings()));

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Settings()
        {
        }

        public static Settings Default
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return defaultInstance;
            }
        }

        [DefaultSettingValue(""), DebuggerNonUserCode, UserScopedSetting]
        public string ATRoot
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (string) this["ATRoot"];
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this["ATRoot"] = value;
            }
        }

        [UserScopedSetting, DefaultSettingValue(""), DebuggerNonUserCode]
        public string LastAssetDir
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (string) this["LastAssetDir"];
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this["LastAssetDir"] = value;
            }
        }

        [UserScopedSetting, DefaultSettingValue(""), DebuggerNonUserCode]
        public string LastTextureDir
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (string) this["LastTextureDir"];
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this["LastTextureDir"] = value;
            }
        }
    }
}
