/*
 * Keeps the proxy options as user-scoped values of ApplicationSettingsBase. Each property reads
 * and writes the base indexer under its own name and returns the attribute's default until a value
 * is saved. Default is one synchronized instance created with the class. BaseDownloader.GetProxy
 * reads it for every request, and the Proxy page loads its fields from it.
 */
namespace AlriFen.Extension.HttpFtp.Properties {
    
    
    /// <summary>
    /// The proxy that every WebClient, web service client and downloader goes through
    /// (BaseDownloader.SetProxy); set on the HTTP/FTP page of the options.
    /// </summary>
    public sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized returns a thread-safe wrapper, so the same instance can be read by requests
        /// on different threads.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// False by default; GetProxy then returns null and SetProxy leaves a client's own proxy
        /// unchanged.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseProxy {
            get {
                return ((bool)(this["UseProxy"]));
            }
            set {
                this["UseProxy"] = value;
            }
        }
        
        /// <summary>
        /// Empty by default; when UseProxy is on, it is passed unchanged to WebProxy together with
        /// ProxyPort.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ProxyAddress {
            get {
                return ((string)(this["ProxyAddress"]));
            }
            set {
                this["ProxyAddress"] = value;
            }
        }
        
        /// <summary>
        /// 8080 by default; the Proxy page only hands back ports from 1 to 65535 and otherwise
        /// returns this saved value.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("8080")]
        public int ProxyPort {
            get {
                return ((int)(this["ProxyPort"]));
            }
            set {
                this["ProxyPort"] = value;
            }
        }
        
        /// <summary>
        /// True by default, which GetProxy copies to BypassProxyOnLocal.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ProxyByPassOnLocal {
            get {
                return ((bool)(this["ProxyByPassOnLocal"]));
            }
            set {
                this["ProxyByPassOnLocal"] = value;
            }
        }
        
        /// <summary>
        /// Empty by default; GetProxy attaches a NetworkCredential only when this is non-empty.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ProxyUserName {
            get {
                return ((string)(this["ProxyUserName"]));
            }
            set {
                this["ProxyUserName"] = value;
            }
        }
        
        /// <summary>
        /// Read by GetProxy only together with a non-empty ProxyUserName.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ProxyPassword {
            get {
                return ((string)(this["ProxyPassword"]));
            }
            set {
                this["ProxyPassword"] = value;
            }
        }
        
        /// <summary>
        /// Becomes the domain of the NetworkCredential; empty by default.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ProxyDomain {
            get {
                return ((string)(this["ProxyDomain"]));
            }
            set {
                this["ProxyDomain"] = value;
            }
        }
    }
}
