using System.Windows.Forms;
using AlriFen.Downloader.Core;
using AlriFen.Extension.HttpFtp.Properties;
using AlriFen.Localization;

namespace AlriFen.Extension.HttpFtp
{
	/// <summary>
	/// Provides implementation for IExtension for HTTP
	/// </summary>
	public partial class HttpFtpProtocolExtension : IExtension
    {
        public string Name
        {
            get 
            { 
                // The name is looked up through the localization dictionary on every read, so it
                // follows the current language.
                return LanguageDictionary.Instance.GetStringTranslation("HTTP/FTP Support");
            }
        }

        /// <summary>
        /// Returns a new instance of the settings views on each invocation
        /// </summary>
        public Control[] CreateSettingsView()
        {
			// A fresh Proxy control each call, so the host can dispose a shown page without
			// affecting later ones.
			return new Control[]{ new Proxy() };
        }

        /// <summary>
        /// Received control created in CreateSettingsView
        /// </summary>
        public void PersistSettings(Control[] settingsView)
        {
			// The cast and index assume the array came from CreateSettingsView, whose only element
			// is a Proxy; another array throws here.
			var proxySettings = (Proxy)settingsView[0];
			Settings.Default.UseProxy = proxySettings.UseProxy;
			Settings.Default.ProxyAddress = proxySettings.ProxyAddress;
			Settings.Default.ProxyPort = proxySettings.ProxyPort;
			Settings.Default.ProxyByPassOnLocal = proxySettings.ProxyByPassOnLocal;
			Settings.Default.ProxyUserName = proxySettings.ProxyUserName;
			Settings.Default.ProxyPassword = proxySettings.ProxyPassword;
			Settings.Default.ProxyDomain = proxySettings.ProxyDomain;

			// Values assigned above are in memory only until this call writes them to the user
			// settings store.
			Settings.Default.Save();
        }

        public void OnFillDownloadListContextMenu(ContextMenu menu)
        {
            /* no menu */
        }

        public void OnFillClipListContextMenu(ContextMenu menu)
        {
            /* no menu */
        }

        public void OnFillToolsMenu(ToolStripMenuItem menu)
        { 
            /* no menu */
        }
    }
}
