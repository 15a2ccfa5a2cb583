using System;
using System.Drawing;
using System.Windows.Forms;
using AlriFen.Downloader.App.UI;

namespace AlriFen.Downloader.App
{
    /// <summary>
    /// The download manager's application part: its tray icon and its download list. Made on the
    /// UI thread at start-up, so the list's window belongs to that thread.
    /// </summary>
    public class App
    {
        private static App instance;
        private NotifyIcon notifyIcon;

        private App()
        {
            notifyIcon = new NotifyIcon();
            notifyIcon.Icon = SystemIcons.Application;
            notifyIcon.Text = "AlriFen";
            notifyIcon.DoubleClick += new EventHandler(notifyIcon_DoubleClick);
            notifyIcon.Visible = true;
            MainForm form = MainForm.CurrentForm;
        }

        public static App Instance
        {
            get
            {
                if (instance == null)
                    instance = new App();
                return instance;
            }
        }

        /// <summary>
        /// The tray icon; a double click shows the download list.
        /// </summary>
        public NotifyIcon NotifyIcon
        {
            get { return notifyIcon; }
        }

        private void notifyIcon_DoubleClick(object sender, EventArgs e)
        {
            MainForm.CurrentForm.Show();
            MainForm.CurrentForm.Activate();
        }
    }
}
