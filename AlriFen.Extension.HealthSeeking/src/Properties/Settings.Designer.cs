namespace AlriFen.Extension.HealthSeeking.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool EnableHelathSeekeing {
            get {
                return ((bool)(this["EnableHelathSeekeing"]));
            }
            set {
                this["EnableHelathSeekeing"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://www.vendor.example/alrifen/HealthSeeker/HealthSeeker.asmx")]
        public string AlriFen_Extension_HealthSeeking_WebServices_HealthSeeker_HealthSeeker {
            get {
                return ((string)(this["AlriFen_Extension_HealthSeeking_WebServices_HealthSeeker_HealthSeeker"]));
            }
        }
    }
}
