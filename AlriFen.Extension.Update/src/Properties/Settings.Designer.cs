namespace AlriFen.Extension.Update.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://www.updates.example/update/alrifen/alrifen.xml")]
        public global::System.Uri UpdateLocation {
            get {
                return ((global::System.Uri)(this["UpdateLocation"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://www.updates.example/update/alrifen/lastversion.txt")]
        public global::System.Uri LastVersionLocation {
            get {
                return ((global::System.Uri)(this["LastVersionLocation"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://www.updates.example/update/alrifen/siteslastversion.txt")]
        public global::System.Uri LastVersionOfSitesLocation {
            get {
                return ((global::System.Uri)(this["LastVersionOfSitesLocation"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://www.updates.example/update/alrifen/download.txt")]
        public global::System.Uri LastVersionDownload {
            get {
                return ((global::System.Uri)(this["LastVersionDownload"]));
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("true")]
        public bool EnableUpdater {
            get {
                return ((bool)(this["EnableUpdater"]));
            }
            set {
                this["EnableUpdater"] = value;
            }
        }
    }
}
