namespace ElreTec.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.5.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1366, 748")]
        public global::System.Drawing.Size LastWindowSize
        {
            get
            {
                return ((global::System.Drawing.Size)(this["LastWindowSize"]));
            }
            set
            {
                this["LastWindowSize"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("20, 20")]
        public global::System.Drawing.Point LastLocation
        {
            get
            {
                return ((global::System.Drawing.Point)(this["LastLocation"]));
            }
            set
            {
                this["LastLocation"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DataDir
        {
            get
            {
                return ((string)(this["DataDir"]));
            }
            set
            {
                this["DataDir"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int DefaultDevice
        {
            get
            {
                return ((int)(this["DefaultDevice"]));
            }
            set
            {
                this["DefaultDevice"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool RunAsStandard
        {
            get
            {
                return ((bool)(this["RunAsStandard"]));
            }
            set
            {
                this["RunAsStandard"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int PreferredSkin
        {
            get
            {
                return ((int)(this["PreferredSkin"]));
            }
            set
            {
                this["PreferredSkin"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ProgramDataDir
        {
            get
            {
                return ((string)(this["ProgramDataDir"]));
            }
            set
            {
                this["ProgramDataDir"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int RefreshRate
        {
            get
            {
                return ((int)(this["RefreshRate"]));
            }
            set
            {
                this["RefreshRate"] = value;
            }
        }
    }
}
