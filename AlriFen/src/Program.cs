/*
 * Starts the Windows Forms application and wires its plugins together. The static constructor
 * loads language files and converts old language names in the saved settings into culture codes.
 * Main then shows a splash form, puts the settings extension first in the extension list, and
 * scans every DLL under the startup folder for web behaviors, extensions and downloader builders.
 * After that it hooks the download and authentication events and runs the main MDI form. Link
 * events from behaviors queue downloads, and finished downloads are written back to the matching
 * trailer. The form properties create each form lazily and build a new one once the old one is
 * disposed.
 */
using System;
using System.Windows.Forms;

using System.Diagnostics;
using System.Reflection;

using AlriFen.Extension;
using AlriFen.Events;
using AlriFen.Downloader.Core;
using AlriFen.Downloader.App;
using AlriFen.Downloader.App.UI;
using AlriFen.Localization;
using AlriFen.Extension.HttpFtp;
using System.IO;
using Application = System.Windows.Forms.Application;

namespace AlriFen
{
    static class Program
    {
        #region Private Fields

        /// <summary>
        /// Filled by ReloadBehaviors, which replaces it with a fresh collection on each reload;
        /// Instance_DownloadEnded walks it through Behaviors.
        /// </summary>
        private static WebBehaviorCollection _behtypes;

        private static OptionsForm frmSettings;
        private static SplashForm frmSplash;
        private static frmListing frmListing;
        private static frmLinkAckquire frmLinkAckquire;
        private static frmAlriFen frmAlriFen;

        #endregion

        #region Public Properties
        
        public static WebBehaviorCollection Behaviors
        {
            get { return _behtypes; }
            set { _behtypes = value; }
        }


        #endregion

        #region Private Methods

        /// <summary>
        /// Queues a download for a link that a behavior reports. The URL comes from e.Link's
        /// trailer's behavior, while the target folder comes from e.Trailer's behavior. Example:
        /// Name " Trailer " with Ext ".mov" becomes "Trailer.mov", and Name "a.mov" with Ext ".mov"
        /// stays "a.mov".
        /// </summary>
        private static void currentbehavior_LinkGot(object sender, LinkAckquiredFromBehaviourEventArgs e)
        {
            // Null, empty or whitespace-only links are dropped without any message.
            if (e.Link != null && !string.IsNullOrEmpty(e.Link.Link) && e.Link.Link.Trim() != "")
            {
                string defname = e.Link.Name;
                // A non-null Name wins, even one that trims to empty; only a null Name falls back
                // to extracting a name from the link with "/" as the separator.
                if (defname != null)
                    defname = defname.Trim();
                else defname = AlriFen.Extension.FileSystem.ExtractFileName(e.Link.Link, "/");
                // If the result is still empty, the raw Name is used again, which may be null or
                // blank.
                if (string.IsNullOrEmpty(defname))
                    defname = e.Link.Name;
                // A null Ext adds nothing. With a null defname, += yields just Ext, because
                // concatenating null gives the other operand.
                if (e.Link.Ext != null)
                    if (defname == null || !defname.EndsWith(e.Link.Ext))
                        defname += e.Link.Ext;
                FrmDownloadList.NewDownload(
                    e.Link.Trailer.Container.WebBehavior.GetSafeRssFeed(e.Link.Link),
                    defname,
                    e.Trailer.Container.WebBehavior.GetMovieFolder());
            }
        }

        /// <summary>
        /// Walks the BaseType chain upward, starting with the immediate base, and compares each
        /// FullName with _typeSub; the type itself is never compared. Example: a class derived from
        /// Form matches "System.Windows.Forms.Form".
        /// </summary>
        private static bool IsAnyOftheBaseTypeIs(Type _typeMain, string _typeSub)
        {
            if (_typeMain.ToString() == "System.Object")
                return false;
            Type ParentType = _typeMain.BaseType;

            if (ParentType == null)
                return false;
            for (ParentType = _typeMain.BaseType; ParentType != null;
                ParentType = ParentType.BaseType)
            {
                if (ParentType.FullName == _typeSub)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Rebuilds the behavior collection and registers extensions and protocol handlers from
        /// every DLL found. Returns false when no behavior was found, or when neither the saved
        /// index nor index 0 can be read. Otherwise it raises OnBehavioursChanged and returns true.
        /// </summary>
        private static bool ReloadBehaviors()
        {
            // Removing the handler before adding it keeps exactly one subscription, however many
            // times a reload runs.
            BehaviourEvents.LinkAcquiredFromBehaviour -= currentbehavior_LinkGot;
            BehaviourEvents.LinkAcquiredFromBehaviour += currentbehavior_LinkGot;

            _behtypes = new WebBehaviorCollection();
            // The search starts at StartupPath and returns full paths, which are loaded as they are.
            foreach (string _Dll in System.IO.Directory.GetFiles(Application.StartupPath, "*.dll", System.IO.SearchOption.AllDirectories))
            {

                // DLLs in an MPlayer path are skipped; both separator forms are checked.
                if (string.IsNullOrEmpty(_Dll) || _Dll.Contains("/MPlayer") || _Dll.Contains("\\MPlayer"))
                    continue;
                // A DLL that fails to load or to list its types shows its errors and is skipped,
                // and the scan goes on with the next file.
                try
                {
                    Assembly _NewDll = Assembly.LoadFrom(_Dll);

                    // search through the types in the new dll  
                    foreach (Type _DllType in _NewDll.GetTypes())
                    {
                        IWebBehavior webBeh = null;
                        // Interfaces count as abstract, so only concrete classes that implement
                        // IWebBehavior by full name get through. A type without a public
                        // parameterless constructor makes GetConstructor return null, so Invoke
                        // throws; the catch below reports that.
                        if ((_DllType.Attributes & TypeAttributes.Abstract) == 0
                            && _DllType.GetInterface("AlriFen.Extension.IWebBehavior") != null)
                        {
                            try
                            {
                                webBeh = (IWebBehavior)_DllType.GetConstructor(new Type[] { }).Invoke(new Object[] { });
                                _behtypes.Add(webBeh);
                            }
                            catch (Exception sdr)
                            {
                                // Shows the message and then the stack trace for each exception in
                                // the inner-exception chain, two boxes per level.
                                for (Exception ex = sdr; ex != null; ex = ex.InnerException)
                                {
                                    MessageBox.Show(ex.Message);
                                    MessageBox.Show(ex.StackTrace);
                                }
                            }
                        }

                        if (_DllType.GetInterface("AlriFen.Extension.IExtension") != null)
                        {
                            try
                            {
                                // Types already present are not added again, so a repeated reload
                                // does not duplicate extensions.
                                if (!AvailableExtentions.Exists(_DllType))
                                {
                                    // When this type was already built as a behavior, that same
                                    // object is used, so one instance serves both roles. If
                                    // building the behavior failed, a second construction is tried
                                    // here.
                                    IExtension extension = (IExtension)(webBeh == null ?
                                        _DllType.GetConstructor(new Type[] { }).Invoke(new Object[] { })
                                        : webBeh);
                                    AvailableExtentions.Instance.Add(extension);
                                }
                            }
                            catch (Exception sdr)
                            {
                                for (Exception ex = sdr; ex != null; ex = ex.InnerException)
                                {
                                    MessageBox.Show(ex.Message);
                                    MessageBox.Show(ex.StackTrace);
                                }
                            }
                        }
                        if (_DllType.GetInterface("AlriFen.Downloader.Core.IDownloaderBuilder") != null)
                        {
                            try
                            {
                                IDownloaderBuilder downloderBuilder =
                                    (IDownloaderBuilder)
                                    (webBeh == null ?
                                    _DllType.GetConstructor(new Type[] { }).Invoke(new Object[] { })
                                    : webBeh);
                                // The first builder registered for a protocol wins; later builders
                                // with the same Protocol value are ignored.
                                if (!AlriFen.Downloader.Core.DownloadManager.Instance.ProtocolHandlers.ContainsKey(downloderBuilder.Protocol))
                                {
                                    AlriFen.Downloader.Core.DownloadManager.Instance.RegisterProtocolHandler(
                                        downloderBuilder.Protocol, downloderBuilder);
                                }
                            }
                            catch (Exception sdr)
                            {
                                for (Exception ex = sdr; ex != null; ex = ex.InnerException)
                                {
                                    MessageBox.Show(ex.Message);
                                    MessageBox.Show(ex.StackTrace);
                                }
                            }
                        }
                    }
                }
                catch (Exception sdr)
                {
                    for (Exception ex = sdr; ex != null; ex = ex.InnerException)
                    {
                        MessageBox.Show(ex.Message);
                        MessageBox.Show(ex.StackTrace);
                    }
                }


            }
            // An empty collection returns false and raises no change event.
            if (_behtypes.Count < 1)
            {
                return false;
            }
            else
            {

                IWebBehavior nextBehavior = null;
                try
                {
                    // The saved setting is an index into the collection, in load order.
                    nextBehavior = _behtypes[AlriFen.Properties.Settings.Default.currentBehavior];
                }
                catch (Exception sdr)
                {
                    for (Exception ex = sdr; ex != null; ex = ex.InnerException)
                    {
                        MessageBox.Show(ex.Message);
                        MessageBox.Show(ex.StackTrace);
                    }
                    try
                    {
                        // Falls back to the first behavior and saves 0, so the next start does not
                        // repeat the error.
                        nextBehavior = _behtypes[0];
                        AlriFen.Properties.Settings.Default.currentBehavior = 0;
                        AlriFen.Properties.Settings.Default.Save();
                    }
                    catch (Exception sdr2)
                    {
                        for (Exception ex = sdr2; ex != null; ex = ex.InnerException)
                        {
                            MessageBox.Show(ex.Message);
                            MessageBox.Show(ex.StackTrace);
                        }
                        return false;
                    }
                }
                BehaviourEvents.OnBehavioursChanged(_behtypes);
                return true;
            }
        }
        #endregion

        #region Other things
        /// <summary>
        /// Creates the form on first use, and again after closing has disposed it.
        /// </summary>
        public static OptionsForm FrmSettings
        {
            get
            {
                if (frmSettings == null || frmSettings.IsDisposed)
                    frmSettings = new OptionsForm();
                return frmSettings;
            }
            set { frmSettings = value; }
        }
        public static SplashForm FrmSplash
        {
            get
            {
                if (frmSplash == null || frmSplash.IsDisposed)
                    frmSplash = new SplashForm();
                return frmSplash;
            }
            set { frmSplash = value; }
        }
        /// <summary>
        /// Wraps the shared MainForm.CurrentForm and makes FrmAlriFen its MDI parent on every
        /// access, so reading this may create the main form.
        /// </summary>
        public static MainForm FrmDownloadList
        {
            get
            {
                if (AlriFen.Downloader.App.UI.MainForm.CurrentForm.MdiParent != FrmAlriFen)
                    AlriFen.Downloader.App.UI.MainForm.CurrentForm.MdiParent = FrmAlriFen;
                return AlriFen.Downloader.App.UI.MainForm.CurrentForm;
            }
        }
        /// <summary>
        /// Like FrmSettings, but also attaches the form to FrmAlriFen as an MDI child.
        /// </summary>
        public static frmListing FrmListing
        {
            get
            {
                if (frmListing == null || frmListing.IsDisposed)
                    frmListing = new frmListing();
                if (frmListing.MdiParent != FrmAlriFen)
                    frmListing.MdiParent = FrmAlriFen;
                return frmListing;
            }

            set { frmListing = value; }
        }

        public static frmLinkAckquire FrmLinkAckquire
        {
            get
            {
                if (frmLinkAckquire == null || frmLinkAckquire.IsDisposed)
                    frmLinkAckquire = new frmLinkAckquire();
                return frmLinkAckquire;
            }
            set { frmLinkAckquire = value; }
        }
        /// <summary>
        /// Runs before Main, so a language is already selected when the splash text is translated.
        /// </summary>
        static Program()
        {
            HandleLanguages();
        }

        /// <summary>
        /// Converts display names saved in older settings into culture codes and saves each change.
        /// For example, "Español" becomes "es-ES". Once converted, a value cannot match any later
        /// check, so at most one rewrite happens.
        /// </summary>
        private static void HandleLanguages()
        {
            LanguageDictionary.LoadLanguages(Application.StartupPath + "\\langs");
            if (AlriFen.Properties.Settings.Default.currentLanguage == "English")
            {
                AlriFen.Properties.Settings.Default.currentLanguage = "en-US";
                AlriFen.Properties.Settings.Default.Save();
            }
            if (AlriFen.Properties.Settings.Default.currentLanguage == "Español")
            {
                AlriFen.Properties.Settings.Default.currentLanguage = "es-ES";
                AlriFen.Properties.Settings.Default.Save();
            }
            if (AlriFen.Properties.Settings.Default.currentLanguage == "Português-Brasil")
            {
                AlriFen.Properties.Settings.Default.currentLanguage = "pt-BR";
                AlriFen.Properties.Settings.Default.Save();
            }
            if (AlriFen.Properties.Settings.Default.currentLanguage == "Português-Brasil")
            {
                AlriFen.Properties.Settings.Default.currentLanguage = "pt-BR";
                AlriFen.Properties.Settings.Default.Save();
            }
            if (AlriFen.Properties.Settings.Default.currentLanguage == "Română")
            {
                AlriFen.Properties.Settings.Default.currentLanguage = "ro-RO";
                AlriFen.Properties.Settings.Default.Save();
            }
            if (AlriFen.Properties.Settings.Default.currentLanguage == "Türkçe")
            {
                AlriFen.Properties.Settings.Default.currentLanguage = "tr-TR";
                AlriFen.Properties.Settings.Default.Save();
            }
            // Looks up the language under the culture code in the updated setting.
            LanguageDictionary.Instance.CurrentLanguage = LanguageDictionary.Instance[AlriFen.Properties.Settings.Default.currentLanguage];
        }
        public static frmAlriFen FrmAlriFen
        {
            get
            {
                if (frmAlriFen == null || frmAlriFen.IsDisposed)
                    frmAlriFen = new frmAlriFen();
                return frmAlriFen;
            }

            set { frmAlriFen = value; }
        }

        #endregion

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            
            // These two calls have to come before any form is created, which is why the splash
            // form is built only after them.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            FrmSplash.SetStatus(LanguageDictionary.Instance.GetStringTranslation("Loading..."));
            FrmSplash.Show();
            // Lets the splash form paint before the slow DLL scan blocks the UI thread.
            Application.DoEvents();

            // Insert the settings extension at the beginning.
            AvailableExtentions.Instance.Insert(0, (IExtension)new SettingsExtention());
            FrmSplash.SetStatus(LanguageDictionary.Instance.GetStringTranslation("Loading Behaviours / Extensions..."));
            // The result is ignored, so the app keeps running even when no behavior was loaded.
            ReloadBehaviors();

             // Reading these properties creates the listing form and the main form here, before
             // the event hooks below.
             AvailableExtentions.CurrentFrmListing = FrmListing;
             AvailableExtentions.CurrentFrmAlriFen = FrmAlriFen;

            NotifyIcon ico = AlriFen.Downloader.App.App.Instance.NotifyIcon;
            try
            {
                SystemEvents.ArrangeAuthontication +=
                    new ArrangeAuthonticationEventHandler(
                        Functions.ArrangeAuthontication);

                // Completed downloads are linked back to the behaviors' cached trailers.
                DownloadManager.Instance.DownloadEnded +=
                    new EventHandler<DownloaderEventArgs>(
                        Instance_DownloadEnded);

                FrmListing.WindowState = FormWindowState.Maximized;

                SystemEvents.OnAlriFenInitialized();
                // Runs the message loop on the main form. Exceptions from setup or from Run reach
                // the catch below, which shows the message and raises an error event.
                Application.Run(FrmAlriFen);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                SystemEvents.OnErrorRaised("Program", new ErrornousEventArgs(ex, "Application Base Error"));
            }
        }

        /// <summary>
        /// Records where a finished download was saved. For each behavior, it converts the download
        /// URL back with GetUnSafeRssFeed and looks that up in the behavior's cache. On the first
        /// link of the found trailer that equals the URL, it records the file name of the first
        /// segment's output stream. The cast requires that stream to be a FileStream.
        /// </summary>
        static void Instance_DownloadEnded(object sender, DownloaderEventArgs e)
        {
            ITrailer trailer;
            foreach (IWebBehavior iwb in Behaviors)
            {
                trailer = iwb.theCache.FindInCollection(iwb.GetUnSafeRssFeed(e.Downloader.Url));
                if (trailer != null)
                {
                    foreach (LinkStruct ls in trailer.Links)
                    {
                        if (ls.Link == iwb.GetUnSafeRssFeed(e.Downloader.Url))
                        {
                            ls.AddSavedLocation(((FileStream)e.Downloader.Segments[0].OutputStream).Name);
                            break;
                        }

                    }
                    // The trailer is added for every behavior whose cache holds it, even when none
                    // of its links matched.
                    iwb.DownloadedTrailers.Add(trailer);
                }

            }
        }

    }
}
