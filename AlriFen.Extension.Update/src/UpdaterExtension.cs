/*
 * Plugs the updater into the host: once the application has started, a background update check
 * runs if the stored setting allows it. It also supplies a settings page and saves the checkbox
 * value back to the user settings.
 */
using System;
using System.Windows.Forms;
using AlriFen.Localization;
using System.Threading;
using AlriFen.Events;
using AlriFen.Extension.Update.Properties;


namespace AlriFen.Extension.Update
{
    public class UpdaterExtension : IExtension
    {
        static UpdaterSettings _settings;
        /// <summary>
        /// Runs the check on a new thread, so network calls and its message boxes do not block
        /// startup.
        /// </summary>
        void AppStarted(object sender, EventArgs e)
        {
            if (Settings.Default.EnableUpdater)
            {
                Updater u = new Updater();
                ThreadStart ts = new ThreadStart(u.StartChecking);
                Thread t = new Thread(ts);
                t.Start();
            }
        }

        public UpdaterExtension()
        {
            SystemEvents.AlriFenStarted += new EventHandler(AppStarted);
        }

        public string Name
        {
            get { return LanguageDictionary.Instance.GetStringTranslation("Updater"); }
        }
        /// <summary>
        /// Creates the control again if none exists yet or the last one was disposed.
        /// </summary>
        public static UpdaterSettings SettingsControl
        {
            get
            {
                if (_settings == null || _settings.IsDisposed)
                    _settings = new UpdaterSettings();
                return _settings;
            }
            set { _settings = value; }
        }
        public Control[] CreateSettingsView()
        {
            Control[] controls = new Control[1];
            controls[0] = SettingsControl;
            return controls;
        }

        /// <summary>
        /// Assumes index 0 holds the UpdaterSettings control that CreateSettingsView returned.
        /// </summary>
        public void PersistSettings(Control[] settingsView)
        {
            UpdaterSettings setting = (UpdaterSettings)settingsView[0];
            Settings.Default.EnableUpdater = setting.EnableUpdater;
            Settings.Default.Save();
        }

        public void OnFillDownloadListContextMenu(ContextMenu menu)
        {

        }

        public void OnFillClipListContextMenu(ContextMenu menu)
        {

        }
        public void OnFillToolsMenu(ToolStripMenuItem menu)
        {

        }
    }
}
