/*
 * Stores the Send To a Friend options as user-scoped values of ApplicationSettingsBase. Each
 * property reads and writes the base indexer under its own lower-case name, and returns the
 * attribute's default until a value is saved. Default is one synchronized instance created with
 * the class. The constructor also passes every new instance, including that one, to
 * SystemUtility.SaveDefaultValues.
 */
namespace AlriFen.Extension.SendToAFriend.Properties {
    
    
    /// <summary>
    /// What the mail to a friend says and how it goes: the user's nickname and personal message,
    /// and, with haveamailserver, the SMTP server that frmSendToAFriend sends through (else the
    /// mail goes to the desktop's mailto: handler). Set on the Send To a Friend page of the options.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Building the instance here runs the constructor, so SaveDefaultValues is called during
        /// static initialization, before Default first returns.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        /// <summary>
        /// Runs for the shared instance and for any other instance created elsewhere.
        /// </summary>
        public Settings() {
            global::AlriFen.DUSystem.SystemUtility.SaveDefaultValues(this);
        }
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// The only flag among these settings, false by default.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool haveamailserver {
            get {
                return ((bool)(this["haveamailserver"]));
            }
            set {
                this["haveamailserver"] = value;
            }
        }
        
        /// <summary>
        /// Empty by default; stored as given.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string usernickname {
            get {
                return ((string)(this["usernickname"]));
            }
            set {
                this["usernickname"] = value;
            }
        }
        
        /// <summary>
        /// Empty by default; stored as given with no length or content check here.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string mailpersonalmessage {
            get {
                return ((string)(this["mailpersonalmessage"]));
            }
            set {
                this["mailpersonalmessage"] = value;
            }
        }
        
        /// <summary>
        /// Empty by default; nothing here checks that the text names a host.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string mailserver {
            get {
                return ((string)(this["mailserver"]));
            }
            set {
                this["mailserver"] = value;
            }
        }
        
        /// <summary>
        /// 25 by default, the standard SMTP port; unlike the proxy port, no range check is made
        /// anywhere in this code.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("25")]
        public int mailserverport {
            get {
                return ((int)(this["mailserverport"]));
            }
            set {
                this["mailserverport"] = value;
            }
        }
        
        /// <summary>
        /// Empty by default; the sender address is stored as given without validation.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string mailfrom {
            get {
                return ((string)(this["mailfrom"]));
            }
            set {
                this["mailfrom"] = value;
            }
        }
        
        /// <summary>
        /// Empty by default, like every other string setting here.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string mailusername {
            get {
                return ((string)(this["mailusername"]));
            }
            set {
                this["mailusername"] = value;
            }
        }
        
        /// <summary>
        /// Empty by default; it is kept in the user's settings like every other value.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string mailpassword {
            get {
                return ((string)(this["mailpassword"]));
            }
            set {
                this["mailpassword"] = value;
            }
        }
    }
}
