using System.Drawing;
using System.Windows.Forms;
using AlriFen.Localization;

namespace AlriFen
{
    public partial class frmListing
    {
        internal MenuStrip mainmenu;
        internal ToolStripMenuItem trailersToolStripMenuItem;
        internal ToolStripMenuItem getLatestTrailersToolStripMenuItem;
        internal ToolStripSeparator toolStripMenuItem1;
        internal ToolStripMenuItem clearCacheToolStripMenuItem;
        internal ToolStripMenuItem clearDownloadedTrailersToolStripMenuItem;
        internal ToolStripMenuItem clearDeletedTrailersToolStripMenuItem;
        /// <summary>
        /// Read by Functions.PlayWithMplayer for the selected clip's name.
        /// </summary>
        internal ListView trailers_list;
        internal ImageList imageList1;
        internal Timer timer1;
        internal ComboBox cboPage;
        internal Label lblSlash;
        internal Label pageCountLabel;
        internal Label recordCountLabel;
        internal Label lblOf;
        internal Label lblMovies;
        internal TextBox txtSearch;
        internal Button cmdSearch;
        internal ContextMenu clipContextMenu;

        private void InitializeComponent()
        {
            LanguageDictionary dic = LanguageDictionary.Instance;
            mainmenu = new MenuStrip();
            trailersToolStripMenuItem = new ToolStripMenuItem(dic.GetStringTranslation("&Trailers"));
            getLatestTrailersToolStripMenuItem = new ToolStripMenuItem(dic.GetStringTranslation("Get &Latest Trailers"), null, new System.EventHandler(getLatestTrailersToolStripMenuItem_Click));
            toolStripMenuItem1 = new ToolStripSeparator();
            clearCacheToolStripMenuItem = new ToolStripMenuItem(dic.GetStringTranslation("Clear &Cache"), null, new System.EventHandler(clearCacheToolStripMenuItem_Click));
            clearDownloadedTrailersToolStripMenuItem = new ToolStripMenuItem(dic.GetStringTranslation("Clear &Downloaded Trailers"), null, new System.EventHandler(clearDownloadedTrailersToolStripMenuItem_Click));
            clearDeletedTrailersToolStripMenuItem = new ToolStripMenuItem(dic.GetStringTranslation("Clear D&eleted Trailers"), null, new System.EventHandler(clearDeletedTrailersToolStripMenuItem_Click));
            trailers_list = new ListView();
            imageList1 = new ImageList();
            timer1 = new Timer();
            cboPage = new ComboBox();
            lblSlash = new Label();
            pageCountLabel = new Label();
            recordCountLabel = new Label();
            lblOf = new Label();
            lblMovies = new Label();
            txtSearch = new TextBox();
            cmdSearch = new Button();
            clipContextMenu = new ContextMenu();
            ClientSize = new Size(800, 500);

            trailersToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                getLatestTrailersToolStripMenuItem, toolStripMenuItem1, clearCacheToolStripMenuItem,
                clearDownloadedTrailersToolStripMenuItem, clearDeletedTrailersToolStripMenuItem });
            mainmenu.Items.Add(trailersToolStripMenuItem);
            // The menu merges into the main window's menu while the listing is active.
            mainmenu.Visible = false;

            cboPage.DropDownStyle = ComboBoxStyle.DropDownList;
            cboPage.SetBounds(4, 4, 60, 21);
            cboPage.SelectionChangeCommitted += new System.EventHandler(cboPage_SelectionChangeCommitted);
            lblSlash.Text = "/";
            lblSlash.Visible = lblOf.Visible = false;
            lblSlash.SetBounds(68, 7, 10, 17);
            pageCountLabel.SetBounds(80, 7, 40, 17);
            recordCountLabel.SetBounds(124, 7, 80, 17);
            recordCountLabel.TextAlign = ContentAlignment.TopRight;
            lblOf.Text = dic.GetStringTranslation("of");
            lblOf.SetBounds(208, 7, 24, 17);
            lblMovies.SetBounds(234, 7, 120, 17);
            txtSearch.SetBounds(360, 4, 240, 21);
            txtSearch.KeyDown += new KeyEventHandler(txtSearch_KeyDown);
            cmdSearch.Tag = "117";
            cmdSearch.SetBounds(604, 3, 80, 23);
            cmdSearch.Click += new System.EventHandler(cmdSearch_Click);

            imageList1.ColorDepth = ColorDepth.Depth24Bit;
            trailers_list.View = View.Details;
            trailers_list.FullRowSelect = true;
            trailers_list.MultiSelect = false;
            trailers_list.HideSelection = false;
            trailers_list.SmallImageList = imageList1;
            trailers_list.LargeImageList = imageList1;
            trailers_list.Columns.Add(dic.GetStringTranslation("Name"), 260);
            trailers_list.Columns.Add(dic.GetTranslationFromKey(LanguageConstants.URL_COLUMN), 220);
            trailers_list.Columns.Add(dic.GetTranslationFromKey(LanguageConstants.DESCRIPTION), 240);
            trailers_list.Columns.Add(dic.GetTranslationFromKey(LanguageConstants.AUTHOR), 100);
            trailers_list.Columns.Add(dic.GetTranslationFromKey(LanguageConstants.CATEGORY), 100);
            trailers_list.Columns.Add(dic.GetTranslationFromKey(LanguageConstants.PUBLISHED_DATE), 120);
            trailers_list.Columns.Add(dic.GetTranslationFromKey(LanguageConstants.CREDIT), 100);
            trailers_list.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            trailers_list.SetBounds(0, 30, 800, 470);
            trailers_list.ContextMenu = clipContextMenu;
            trailers_list.DoubleClick += new System.EventHandler(AckquireSelected);

            clipContextMenu.MenuItems.Add(dic.GetStringTranslation("&Get Link"), new System.EventHandler(AckquireSelected));
            clipContextMenu.MenuItems.Add(dic.GetStringTranslation("&Play"), new System.EventHandler(menuPlay_Click));
            clipContextMenu.MenuItems.Add(dic.GetStringTranslation("Play With &Flash Player"), new System.EventHandler(menuPlayFLV_Click));
            clipContextMenu.MenuItems.Add("-");

            Controls.AddRange(new Control[] { trailers_list, cboPage, lblSlash, pageCountLabel, recordCountLabel, lblOf, lblMovies, txtSearch, cmdSearch, mainmenu });
            MainMenuStrip = mainmenu;
            Text = dic.GetTranslationFromKey(LanguageConstants.TRAILERS_IN_THIS_PAGE);
            Tag = LanguageConstants.TRAILERS_IN_THIS_PAGE;
            FormClosing += new FormClosingEventHandler(frmListing_FormClosing);
        }
    }
}
