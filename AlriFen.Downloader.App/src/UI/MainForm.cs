using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using AlriFen.Downloader.Core;
using AlriFen.Extension;

namespace AlriFen.Downloader.App.UI
{
    /// <summary>
    /// The download list: one row per download with its name, size, progress and state. Downloads
    /// may be queued from any thread; they are passed on to the UI thread.
    /// </summary>
    public class MainForm : Form, IDownloadForm
    {
        private const int SegmentCount = 4;

        private delegate void NewDownloadDelegate(string _strLink, string _strName, string _strFolder, bool _bIsFolderAbsolute);

        private static MainForm currentForm;

        private ListView listDownloads;
        private ContextMenu contextMenu;
        private Timer timerRefresh;

        public MainForm()
        {
            InitializeComponent();
            // The window handle is made now, so InvokeRequired tells worker threads apart.
            IntPtr handle = Handle;
        }

        /// <summary>
        /// The one download list, made again once closed; it is also the extensions'
        /// CurrentFrmDownloadList.
        /// </summary>
        public static MainForm CurrentForm
        {
            get
            {
                if (currentForm == null || currentForm.IsDisposed)
                {
                    currentForm = new MainForm();
                    AvailableExtentions.CurrentFrmDownloadList = currentForm;
                }
                return currentForm;
            }
        }

        private void InitializeComponent()
        {
            listDownloads = new ListView();
            contextMenu = new ContextMenu();
            timerRefresh = new Timer();

            listDownloads.Dock = DockStyle.Fill;
            listDownloads.View = View.Details;
            listDownloads.FullRowSelect = true;
            listDownloads.HideSelection = false;
            listDownloads.Columns.Add("Name", 220);
            listDownloads.Columns.Add("Size", 90, HorizontalAlignment.Right);
            listDownloads.Columns.Add("Progress", 80, HorizontalAlignment.Right);
            listDownloads.Columns.Add("State", 340);
            listDownloads.ContextMenu = contextMenu;
            contextMenu.Popup += new EventHandler(contextMenu_Popup);

            timerRefresh.Interval = 500;
            timerRefresh.Tick += new EventHandler(timerRefresh_Tick);
            timerRefresh.Enabled = true;

            Text = "Downloads";
            ClientSize = new Size(760, 260);
            Controls.Add(listDownloads);
            FormClosing += new FormClosingEventHandler(MainForm_FormClosing);
        }

        public void NewDownload()
        {
            using (NewDownloadForm form = new NewDownloadForm())
            {
                if (form.ShowDialog(this) != DialogResult.OK || form.Url.Trim() == "")
                    return;
                string name = form.FileName.Trim();
                if (name == "")
                    name = FileSystem.ExtractFileName(form.Url.Trim(), "/");
                string folder = form.Folder.Trim();
                NewDownload(form.Url.Trim(), name, folder, Path.IsPathRooted(folder));
            }
        }

        /// <summary>
        /// The folder is taken relative to the start-up folder.
        /// </summary>
        public void NewDownload(string _strLink, string _strName, string _strFolder)
        {
            NewDownload(_strLink, _strName, _strFolder, false);
        }

        public void NewDownload(string _strLink, string _strName, string _strFolder, bool _bIsFolderAbsolute)
        {
            if (InvokeRequired)
            {
                Invoke(new NewDownloadDelegate(NewDownload), new object[] { _strLink, _strName, _strFolder, _bIsFolderAbsolute });
                return;
            }
            string folder = _bIsFolderAbsolute ? _strFolder : Path.Combine(Application.StartupPath, _strFolder);
            Downloader.Core.Downloader downloader =
                DownloadManager.Instance.Add(_strLink, Path.Combine(folder, _strName), SegmentCount, true);
            ListViewItem item = new ListViewItem(new string[] { _strName, "", "", "" });
            item.Tag = downloader;
            listDownloads.Items.Add(item);
            RefreshItem(item);
            Show();
        }

        private static string FormatSize(long size)
        {
            if (size < 0)
                return "?";
            if (size < 1024 * 1024)
                return (size / 1024.0).ToString("0.0") + " KB";
            return (size / (1024.0 * 1024.0)).ToString("0.0") + " MB";
        }

        private void RefreshItem(ListViewItem item)
        {
            Downloader.Core.Downloader downloader = (Downloader.Core.Downloader)item.Tag;
            string state = downloader.State.ToString();
            if (downloader.State == DownloaderState.EndedWithError && downloader.LastError != null)
                state += ": " + downloader.LastError.Message;
            string[] texts = new string[] { FormatSize(downloader.FileSize), downloader.Progress.ToString("0.0") + " %", state };
            for (int i = 0; i < texts.Length; i++)
                if (item.SubItems[i + 1].Text != texts[i])
                    item.SubItems[i + 1].Text = texts[i];
        }

        private void timerRefresh_Tick(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listDownloads.Items)
                RefreshItem(item);
        }

        private void contextMenu_Popup(object sender, EventArgs e)
        {
            contextMenu.MenuItems.Clear();
            contextMenu.MenuItems.Add("New download...", new EventHandler(menuNew_Click));
            contextMenu.MenuItems.Add("Start", new EventHandler(menuStart_Click));
            contextMenu.MenuItems.Add("Stop", new EventHandler(menuStop_Click));
            contextMenu.MenuItems.Add("Remove", new EventHandler(menuRemove_Click));
            foreach (IExtension extension in AvailableExtentions.Instance)
                extension.OnFillDownloadListContextMenu(contextMenu);
        }

        private void menuNew_Click(object sender, EventArgs e)
        {
            NewDownload();
        }

        private void menuStart_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listDownloads.SelectedItems)
                ((Downloader.Core.Downloader)item.Tag).Start();
        }

        private void menuStop_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listDownloads.SelectedItems)
                ((Downloader.Core.Downloader)item.Tag).Stop();
        }

        private void menuRemove_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listDownloads.SelectedItems)
            {
                DownloadManager.Instance.Remove((Downloader.Core.Downloader)item.Tag);
                listDownloads.Items.Remove(item);
            }
        }

        /// <summary>
        /// Closing by the user only hides the list, so its rows stay.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }
    }
}
