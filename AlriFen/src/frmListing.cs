using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using AlriFen.Common.WindowsForms;
using AlriFen.Events;
using AlriFen.Extension;
using AlriFen.Localization;

namespace AlriFen
{
    /// <summary>
    /// The clip list that the behaviours fill: one row per trailer of the current page (column 0
    /// the clip's name, column 1 its URL) with its thumbnail, the paging row, the search box and
    /// the Trailers menu, which merges into the main window's menu.
    /// </summary>
    public partial class frmListing : Form, IFrmListing
    {
        private IImageDownloaderCollection imagedownloaderlist;
        private ITrailerCollection trailers;
        private bool clickCanwork = true;

        public frmListing()
        {
            InitializeComponent();
            Utility.ArrangeAllResources(this);
            Imagedownloaderlist = new ImageDownloaderCollection();
            // Until a behaviour sets its own page, the list is an empty collection of no behaviour.
            trailers = new TrailerCollection(null);

            foreach (IExtension extension in AvailableExtentions.Instance)
                extension.OnFillClipListContextMenu(clipContextMenu);

            BehaviourEvents.PagingCompleted += new PagingCompletedEventHandler(BehaviourEvents_PagingCompleted);
            FormClosed += new FormClosedEventHandler(frmListing_FormClosed);
        }

        #region IFrmListing

        public MenuStrip Mainmenu { get { return mainmenu; } set { mainmenu = value; } }
        public ToolStripMenuItem TrailersToolStripMenuItem { get { return trailersToolStripMenuItem; } set { trailersToolStripMenuItem = value; } }
        public ToolStripMenuItem GetLatestTrailersToolStripMenuItem { get { return getLatestTrailersToolStripMenuItem; } set { getLatestTrailersToolStripMenuItem = value; } }
        public ListView Trailers_list { get { return trailers_list; } set { trailers_list = value; } }
        public ImageList ImageList1 { get { return imageList1; } set { imageList1 = value; } }
        public Timer Timer1 { get { return timer1; } set { timer1 = value; } }
        public ComboBox CboPage { get { return cboPage; } set { cboPage = value; } }
        public Button CmdSearch { get { return cmdSearch; } set { cmdSearch = value; } }
        public TextBox TxtSearch { get { return txtSearch; } set { txtSearch = value; } }
        public Label RecordCountLabel { get { return recordCountLabel; } set { recordCountLabel = value; } }
        public Label LblOf { get { return lblOf; } set { lblOf = value; } }
        public Label LblMovies { get { return lblMovies; } set { lblMovies = value; } }
        public Label PageCountLabel { get { return pageCountLabel; } set { pageCountLabel = value; } }
        public Label LblSlash { get { return lblSlash; } set { lblSlash = value; } }
        public ToolStripSeparator ToolStripMenuItem1 { get { return toolStripMenuItem1; } set { toolStripMenuItem1 = value; } }
        public ToolStripMenuItem ClearCacheToolStripMenuItem { get { return clearCacheToolStripMenuItem; } set { clearCacheToolStripMenuItem = value; } }
        public ToolStripMenuItem ClearDownloadedTrailersToolStripMenuItem { get { return clearDownloadedTrailersToolStripMenuItem; } set { clearDownloadedTrailersToolStripMenuItem = value; } }
        public ToolStripMenuItem ClearDeletedTrailersToolStripMenuItem { get { return clearDeletedTrailersToolStripMenuItem; } set { clearDeletedTrailersToolStripMenuItem = value; } }

        public IImageDownloaderCollection Imagedownloaderlist
        {
            get { return imagedownloaderlist; }
            set
            {
                // The collection raises its event with no subscriber check, so whichever
                // collection is in use is always subscribed.
                if (imagedownloaderlist != null)
                    imagedownloaderlist.DownloadCompleteForOneItem -= new DownloadCompleteForOneItemEvent(imagedownloaderlist_DownloadCompleteForOneItem);
                imagedownloaderlist = value;
                if (imagedownloaderlist != null)
                    imagedownloaderlist.DownloadCompleteForOneItem += new DownloadCompleteForOneItemEvent(imagedownloaderlist_DownloadCompleteForOneItem);
            }
        }

        public ITrailerCollection Trailers { get { return trailers; } set { trailers = value; } }
        public bool ClickCanwork { get { return clickCanwork; } set { clickCanwork = value; } }

        /// <summary>
        /// Fills the list from Trailers, one row and one thumbnail slot per trailer, and queues
        /// the thumbnails.
        /// </summary>
        public void ReadTrailers()
        {
            imagedownloaderlist.Clear();
            trailers_list.BeginUpdate();
            trailers_list.Items.Clear();
            imageList1.Images.Clear();
            imageList1.ImageSize = new Size(ThumbnailWidth, ThumbnailHeight);
            for (int i = 0; i < trailers.Items.Count; i++)
            {
                ITrailer t = trailers.Items[i];
                imageList1.Images.Add(BlankThumbnail());
                trailers_list.Items.Add(new ListViewItem(new string[] { t.Name, t.Url, t.Description, t.Author, t.Category, t.PubDate, t.Credit }, i));
                if (trailers.WebBehavior != null)
                    imagedownloaderlist.Add(trailers, t.Image, i, t);
            }
            trailers_list.EndUpdate();
            imagedownloaderlist.Start();
        }

        /// <summary>
        /// Loads the behaviour's current page (for a web page, Refresh returns once the download
        /// dialog has parsed it) and shows it.
        /// </summary>
        public void RefreshForm(IWebBehavior sender)
        {
            // The paging row shows again when the page reports its paging.
            cboPage.Visible = lblSlash.Visible = pageCountLabel.Visible = recordCountLabel.Visible = lblOf.Visible = lblMovies.Visible = false;
            sender.Refresh();
            ReadTrailers();
        }

        #endregion

        /// <summary>
        /// The behaviour whose page is listed, or the main window's current one before any page.
        /// </summary>
        public IWebBehavior CurrentBehavior
        {
            get
            {
                if (trailers != null && trailers.WebBehavior != null)
                    return trailers.WebBehavior;
                return Program.FrmAlriFen.CurrentBehavior;
            }
        }

        private static int ThumbnailWidth
        {
            get { return Math.Max(1, Math.Min(256, AlriFen.Properties.Settings.Default.imagewidth)); }
        }

        private static int ThumbnailHeight
        {
            get { return Math.Max(1, Math.Min(256, AlriFen.Properties.Settings.Default.imageheight)); }
        }

        private static Bitmap BlankThumbnail()
        {
            Bitmap blank = new Bitmap(ThumbnailWidth, ThumbnailHeight);
            using (Graphics g = Graphics.FromImage(blank))
                g.Clear(AlriFen.Properties.Settings.Default.picturebackground);
            return blank;
        }

        /// <summary>
        /// The cache file of a thumbnail, under the name ImageDownloader gives it: the URL made a
        /// file name, or else its hash code with ".jpg"; null when neither exists.
        /// </summary>
        internal static string FindThumbnailFile(string cacheFolder, string url)
        {
            if (string.IsNullOrEmpty(url))
                return null;
            string file = cacheFolder + "/" + FileSystem.StablizeFileName(url);
            if (File.Exists(file))
                return file;
            file = cacheFolder + "/" + FileSystem.StablizeFileName(url.GetHashCode().ToString()) + ".jpg";
            return File.Exists(file) ? file : null;
        }

        /// <summary>
        /// The thumbnail scaled to the imagewidth/imageheight settings on picturebackground, or
        /// null when the file is missing or not an image.
        /// </summary>
        internal static Bitmap LoadThumbnail(string file)
        {
            if (file == null)
                return null;
            try
            {
                using (FileStream fs = File.OpenRead(file))
                using (Bitmap bmp = new Bitmap(fs))
                    return CommonFunctions.ArrengeSmallPicture(bmp, ThumbnailHeight, ThumbnailWidth, AlriFen.Properties.Settings.Default.picturebackground);
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        void imagedownloaderlist_DownloadCompleteForOneItem(IImageDownloaderCollection sender, DownloadCompleteForOneItemEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new DownloadCompleteForOneItemEvent(imagedownloaderlist_DownloadCompleteForOneItem), new object[] { sender, e });
                return;
            }
            if (e.exception != null || e.imageIndex < 0 || e.imageIndex >= imageList1.Images.Count || sender.Container == null || sender.Container.WebBehavior == null)
                return;
            // The event tells the index only; the downloader with that index knows the URL (and
            // the trailer the URL it had before a relative address was completed).
            foreach (IImageDownloader downloader in sender.Items)
            {
                if (downloader.ImageIndex != e.imageIndex)
                    continue;
                string cacheFolder = sender.Container.WebBehavior.GetCacheFolder();
                string file = FindThumbnailFile(cacheFolder, downloader.ImageUrl);
                if (file == null && downloader.Trailer != null)
                    file = FindThumbnailFile(cacheFolder, downloader.Trailer.Image);
                Bitmap small = LoadThumbnail(file);
                if (small != null)
                {
                    imageList1.Images[e.imageIndex] = small;
                    trailers_list.Invalidate();
                }
                return;
            }
        }

        void BehaviourEvents_PagingCompleted(object sender, PagingCompletedEventArgs e)
        {
            // Paging is parsed on a download thread.
            if (IsDisposed || !IsHandleCreated)
                return;
            if (InvokeRequired)
            {
                BeginInvoke(new PagingCompletedEventHandler(BehaviourEvents_PagingCompleted), new object[] { sender, e });
                return;
            }
            IWebBehavior behavior = sender as IWebBehavior;
            int pageSize = behavior != null && behavior.PageSize > 0 ? behavior.PageSize : Math.Max(1, e.CurrentLast - e.CurrentFirst + 1);
            int pages = Math.Max(1, (e.Count + pageSize - 1) / pageSize);
            int page = Math.Min(pages, Math.Max(1, (e.CurrentFirst - 1) / pageSize + 1));
            cboPage.Items.Clear();
            for (int i = 1; i <= pages; i++)
                cboPage.Items.Add(i);
            cboPage.SelectedIndex = page - 1;
            pageCountLabel.Text = pages.ToString();
            recordCountLabel.Text = e.Count == 0 ? "0" : e.CurrentFirst + " - " + Math.Min(e.CurrentLast, e.Count);
            lblMovies.Text = string.Format(LanguageDictionary.Instance.GetStringTranslation("{0} clips"), e.Count);
            cboPage.Visible = lblSlash.Visible = pageCountLabel.Visible = recordCountLabel.Visible = lblOf.Visible = lblMovies.Visible = true;
        }

        void cboPage_SelectionChangeCommitted(object sender, EventArgs e)
        {
            IWebBehavior behavior = CurrentBehavior;
            if (behavior == null || cboPage.SelectedItem == null)
                return;
            behavior.CurrentPage = (int)cboPage.SelectedItem;
            RefreshForm(behavior);
        }

        void cmdSearch_Click(object sender, EventArgs e)
        {
            IWebBehavior behavior = CurrentBehavior;
            if (behavior == null)
                return;
            // Search refreshes the behaviour's page itself.
            behavior.Search();
            ReadTrailers();
        }

        void txtSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                cmdSearch.PerformClick();
        }

        void getLatestTrailersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            IWebBehavior behavior = CurrentBehavior;
            if (behavior != null)
                RefreshForm(behavior);
        }

        void clearCacheToolStripMenuItem_Click(object sender, EventArgs e)
        {
            IWebBehavior behavior = CurrentBehavior;
            if (behavior != null)
                ClearList(behavior, behavior.theCache, behavior.GetCacheFile(), "CACHE");
        }

        void clearDownloadedTrailersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            IWebBehavior behavior = CurrentBehavior;
            if (behavior != null)
                ClearList(behavior, behavior.DownloadedTrailers, behavior.GetDownloadedsFolder(), "DOWNLOADED");
        }

        void clearDeletedTrailersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            IWebBehavior behavior = CurrentBehavior;
            if (behavior != null)
                ClearList(behavior, behavior.DeletedTrailers, behavior.GetDeletedsFolder(), "DELETED");
        }

        /// <summary>
        /// Empties one of the behaviour's stored lists and its file; a shown list is redrawn.
        /// </summary>
        private void ClearList(IWebBehavior behavior, ITrailerCollection list, string file, string page)
        {
            list.Items.Clear();
            list.SaveToFile(file);
            if (behavior.CurrentPageTypeName == page)
                RefreshForm(behavior);
        }

        /// <summary>
        /// The trailer of the selected row, looked up by its URL (column 1) in the list, then in
        /// the behaviour's cache.
        /// </summary>
        private ITrailer SelectedTrailer()
        {
            if (trailers_list.SelectedItems.Count == 0)
                return null;
            string url = trailers_list.SelectedItems[0].SubItems[1].Text;
            ITrailer t = trailers.FindInCollection(url);
            if (t == null && CurrentBehavior != null)
                t = CurrentBehavior.theCache.FindInCollection(url);
            return t;
        }

        void AckquireSelected(object sender, EventArgs e)
        {
            ITrailer t = SelectedTrailer();
            if (!clickCanwork || t == null)
                return;
            if (t.Container != null && t.Container.WebBehavior != null)
                t.Container.WebBehavior.AckquireLink(t);
            else if (CurrentBehavior != null)
                CurrentBehavior.AckquireLink(t);
        }

        void menuPlay_Click(object sender, EventArgs e)
        {
            Trailer t = SelectedTrailer() as Trailer;
            if (t != null)
                Functions.PlayWithMplayer(t, trailers_list.SelectedItems[0].Text);
        }

        void menuPlayFLV_Click(object sender, EventArgs e)
        {
            Trailer t = SelectedTrailer() as Trailer;
            if (t != null)
                Functions.PlayWithFLVPlayer(t, trailers_list.SelectedItems[0].Text);
        }

        void frmListing_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The behaviours hold this form as the current listing, so closing it only hides it.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }

        void frmListing_FormClosed(object sender, FormClosedEventArgs e)
        {
            BehaviourEvents.PagingCompleted -= new PagingCompletedEventHandler(BehaviourEvents_PagingCompleted);
        }
    }
}
