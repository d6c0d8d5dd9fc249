// JalleNix.Properties.Settings: the user settings the tool reads and writes (no settings file came
// with the sources; the members and their types follow their use across 009_JalleNix).
namespace JalleNix.Properties
{
    using System.CodeDom.Compiler;
    using System.Configuration;
    using System.Diagnostics;

    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed class Settings : ApplicationSettingsBase
    {

        private static Settings defaultInstance = ((Settings) Synchronized(new Settings()));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        /// <summary>
        /// Address of the licensing web service; JalleNix.exe.config points it at the licensing stand-in.
        /// </summary>
        [ApplicationScopedSetting, DebuggerNonUserCode, SpecialSetting(SpecialSetting.WebServiceUrl)]
        [DefaultSettingValue("http://127.0.0.1:8731/Service.asmx")]
        public string JalleNix_TW_licensing2_Service
        {
            get
            {
                return (string) this["JalleNix_TW_licensing2_Service"];
            }
        }

        [UserScopedSetting, DefaultSettingValue("False"), DebuggerNonUserCode]
        public bool AdditionalInteractionReporting
        {
            get
            {
                return (bool) this["AdditionalInteractionReporting"];
            }
            set
            {
                this["AdditionalInteractionReporting"] = value;
            }
        }

        [UserScopedSetting, DefaultSettingValue("7642f102-7fb4-49f6-b033-bc2f97b23f0f"), DebuggerNonUserCode]
        public global::System.Guid CollectionLayoutGuid
        {
            get
            {
                return (global::System.Guid) this["CollectionLayoutGuid"];
            }
            set
            {
                this["CollectionLayoutGuid"] = value;
            }
        }

        [UserScopedSetting, DefaultSettingValue("457e7244-a0ee-4689-8b8d-ac31e91708e5"), DebuggerNonUserCode]
        public global::System.Guid CommunicationLayoutGuid
        {
            get
            {
                return (global::System.Guid) this["CommunicationLayoutGuid"];
            }
            set
            {
                this["CommunicationLayoutGuid"] = value;
            }
        }

        [UserScopedSetting, DefaultSettingValue("d8c512dc-9ae4-4ec8-b831-4690ac89913e"), DebuggerNonUserCode]
        public global::System.Guid ConversationLayoutGuid
        {
            get
            {
                return (global::System.Guid) this["ConversationLayoutGuid"];
            }
            set
            {
                this["ConversationLayoutGuid"] = value;
            }
        }

        [UserScopedSetting, DefaultSettingValue("False"), DebuggerNonUserCode]
        public bool EditSceneOnJourneyLoad
        {
            get
            {
                return (bool) this["EditSceneOnJourneyLoad"];
            }
            set
            {
                this["EditSceneOnJourneyLoad"] = value;
            }
        }

        [UserScopedSetting, DefaultSettingValue(""), DebuggerNonUserCode]
        public string EmailAddress
        {
            get
            {
                return (string) this["EmailAddress"];
            }
            set
            {
                this["EmailAddress"] = value;
            }
        }

        [UserScopedSetting, DefaultSettingValue("4f3597ce-4ea7-4357-8e46-e2aaf9d65393"), DebuggerNonUserCode]
        public global::System.Guid HUDGuid
        {
            get
            {
                return (global::System.Guid) this["HUDGuid"];
            }
            set
            {
                this["HUDGuid"] = value;
            }
        }

        [UserScopedSetting, DefaultSettingValue("ef7d9560-8385-44d8-b658-d2d633b711b1"), DebuggerNonUserCode]
        public global::System.Guid InventoryGuid
        {
            get
            {
                return (global::System.Guid) this["InventoryGuid"];
            }
            set
            {
                this["InventoryGuid"] = value;
            }
        }

        [UserScopedSetting, DefaultSettingValue(""), DebuggerNonUserCode]
        public string LastAnimationDirectory
        {
            get
            {
                return (string) this["LastAnimationDirectory"];
            }
            set
            {
                this["LastAnimationDirectory"] = value;
            }
        }

        [UserScopedSetting, DefaultSettingValue(""), DebuggerNonUserCode]
        public string LastAssetDirectory
        {
            get
            {
                return (string) this["LastAssetDirectory"];
            }
            set
            {
                this["LastAssetDirectory"] = value;
            }
        }

        [UserScopedSetting, DefaultSettingValue("0"), DebuggerNonUserCode]
        public uint LastExportQualityLevel
        {
            get
            {
                return (uint) this["LastExportQualityLevel"];
            }
            set
            {
                this["LastExportQualityLevel"] = value;
            }
        }

        [UserScopedSetting, DefaultSettingValue(""), DebuggerNonUserCode]
        public string LastFlashDirectory
        {
            get
            {
                return (string) this["LastFlashDirectory"];
            }
            set
            {
                this["LastFlashDirectory"] = value;
            }
        }

        [UserScopedSetting, DefaultSettingValue(""), DebuggerNonUserCode]
        public string LastJourneyDirectory
        {
            get
            {
                return (string) this["LastJourneyDirectory"];
            }
            set
            {
                this["LastJourneyDirectory"] = value;
            }
        }

        [UserScopedSetting, DebuggerNonUserCode]
        public global::System.DateTime LastLogin
        {
            get
            {
                return (global::System.DateTime) this["LastLogin"];
            }
            set
            {
                this["LastLogin"] = value;
            }
        }

        [UserScopedSetting, DebuggerNonUserCode]
        public global::System.Collections.Specialized.StringCollection LastOpenedJourneysList
        {
            get
            {
                return (global::System.Collections.Specialized.StringCollection) this["LastOpenedJourneysList"];
            }
            set
            {
                this["LastOpenedJourneysList"] = value;
            }
        }

        [UserScopedSetting, DefaultSettingValue(""), DebuggerNonUserCode]
        public string LastThemeDirectory
        {
            get
            {
                return (string) this["LastThemeDirectory"];
            }
            set
            {
                this["LastThemeDirectory"] = value;
            }
        }

        [UserScopedSetting, DefaultSettingValue(""), DebuggerNonUserCode]
        public string LastVBSModelPath
        {
            get
            {
                return (string) this["LastVBSModelPath"];
            }
            set
            {
                this["LastVBSModelPath"] = value;
            }
        }

        [UserScopedSetting, DefaultSettingValue(""), DebuggerNonUserCode]
        public string LastVBSObjectPath
        {
            get
            {
                return (string) this["LastVBSObjectPath"];
            }
            set
            {
                this["LastVBSObjectPath"] = value;
            }
        }

        [UserScopedSetting, DefaultSettingValue(""), DebuggerNonUserCode]
        public string LicenseKey
        {
            get
            {
                return (string) this["LicenseKey"];
            }
            set
            {
                this["LicenseKey"] = value;
            }
        }

        [UserScopedSetting, DefaultSettingValue("9872a9e2-b635-47d9-a0f8-c4ca3c43553b"), DebuggerNonUserCode]
        public global::System.Guid LoadingScreenGuid
        {
            get
            {
                return (global::System.Guid) this["LoadingScreenGuid"];
            }
            set
            {
                this["LoadingScreenGuid"] = value;
            }
        }

        [UserScopedSetting, DefaultSettingValue("00000000-0000-0000-0000-000000000000"), DebuggerNonUserCode]
        public global::System.Guid MapLayoutGuid
        {
            get
            {
                return (global::System.Guid) this["MapLayoutGuid"];
            }
            set
            {
                this["MapLayoutGuid"] = value;
            }
        }

        [UserScopedSetting, DefaultSettingValue(""), DebuggerNonUserCode]
        public string MostRecentProjectDirectory
        {
            get
            {
                return (string) this["MostRecentProjectDirectory"];
            }
            set
            {
                this["MostRecentProjectDirectory"] = value;
            }
        }

        [UserScopedSetting, DefaultSettingValue(""), DebuggerNonUserCode]
        public string PINNumber
        {
            get
            {
                return (string) this["PINNumber"];
            }
            set
            {
                this["PINNumber"] = value;
            }
        }

        [UserScopedSetting, DefaultSettingValue(""), DebuggerNonUserCode]
        public string RootDirectory
        {
            get
            {
                return (string) this["RootDirectory"];
            }
            set
            {
                this["RootDirectory"] = value;
            }
        }

        [UserScopedSetting, DefaultSettingValue("True"), DebuggerNonUserCode]
        public bool ShowGettingStartedWizard
        {
            get
            {
                return (bool) this["ShowGettingStartedWizard"];
            }
            set
            {
                this["ShowGettingStartedWizard"] = value;
            }
        }

        [UserScopedSetting, DefaultSettingValue("0"), DebuggerNonUserCode]
        public int SidebarSplitterHeight
        {
            get
            {
                return (int) this["SidebarSplitterHeight"];
            }
            set
            {
                this["SidebarSplitterHeight"] = value;
            }
        }

        [UserScopedSetting, DebuggerNonUserCode]
        public global::System.Collections.Specialized.StringCollection VBSCharacterDirectories
        {
            get
            {
                return (global::System.Collections.Specialized.StringCollection) this["VBSCharacterDirectories"];
            }
            set
            {
                this["VBSCharacterDirectories"] = value;
            }
        }

        [UserScopedSetting, DebuggerNonUserCode]
        public global::System.Collections.Specialized.StringCollection VBSObjectDirectories
        {
            get
            {
                return (global::System.Collections.Specialized.StringCollection) this["VBSObjectDirectories"];
            }
            set
            {
                this["VBSObjectDirectories"] = value;
            }
        }

        [UserScopedSetting, DefaultSettingValue("True"), DebuggerNonUserCode]
        public bool WebSplashScreenDisabled
        {
            get
            {
                return (bool) this["WebSplashScreenDisabled"];
            }
            set
            {
                this["WebSplashScreenDisabled"] = value;
            }
        }

        [UserScopedSetting, DefaultSettingValue("False"), DebuggerNonUserCode]
        public bool WindowLogicMaximised
        {
            get
            {
                return (bool) this["WindowLogicMaximised"];
            }
            set
            {
                this["WindowLogicMaximised"] = value;
            }
        }

        [UserScopedSetting, DefaultSettingValue("0, 0"), DebuggerNonUserCode]
        public global::System.Drawing.Point WindowLogicPos
        {
            get
            {
                return (global::System.Drawing.Point) this["WindowLogicPos"];
            }
            set
            {
                this["WindowLogicPos"] = value;
            }
        }

        [UserScopedSetting, DefaultSettingValue("800, 600"), DebuggerNonUserCode]
        public global::System.Drawing.Size WindowLogicSize
        {
            get
            {
                return (global::System.Drawing.Size) this["WindowLogicSize"];
            }
            set
            {
                this["WindowLogicSize"] = value;
            }
        }

        [UserScopedSetting, DefaultSettingValue("False"), DebuggerNonUserCode]
        public bool WindowMainMaximised
        {
            get
            {
                return (bool) this["WindowMainMaximised"];
            }
            set
            {
                this["WindowMainMaximised"] = value;
            }
        }

        [UserScopedSetting, DefaultSettingValue("0, 0"), DebuggerNonUserCode]
        public global::System.Drawing.Point WindowMainPos
        {
            get
            {
                return (global::System.Drawing.Point) this["WindowMainPos"];
            }
            set
            {
                this["WindowMainPos"] = value;
            }
        }

        [UserScopedSetting, DefaultSettingValue("1016, 730"), DebuggerNonUserCode]
        public global::System.Drawing.Size WindowMainSize
        {
            get
            {
                return (global::System.Drawing.Size) this["WindowMainSize"];
            }
            set
            {
                this["WindowMainSize"] = value;
            }
        }
    }
}
