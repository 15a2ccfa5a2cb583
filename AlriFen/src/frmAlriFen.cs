/*
 * Runs the MDI main window: a left-hand tree built from each behaviour's ArrangeToolbar, the
 * menus, a status strip, and a timer that saves the lists on the saved schedule. Load builds the
 * tree. Shown closes the splash window, opens the download list and listing, and starts the timer.
 * Clicking a tree node makes its behaviour current and hands it the click. Status lines and
 * behaviour changes arrive through static events, whose handlers are removed when the window
 * closes, and closing saves the lists and settings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AlriFen.Events;
using AlriFen.Extension;
using AlriFen.Localization;

namespace AlriFen
{
    /// <summary>
    /// The MDI main window: the behaviours' toolbars in TreeView1 on the left, the listing, the
    /// download list and the extensions' windows as children, the menus and a status strip.
    /// </summary>
    public class frmAlriFen : Form, IFrmAlriFen
    {
        private MenuStrip mainMenu;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem getLinkToolStripMenuItem;
        private ToolStripMenuItem downloadListToolStripMenuItem;
        private ToolStripMenuItem listingToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem toolsToolStripMenuItem;
        private ToolStripMenuItem optionsToolStripMenuItem;
        private ToolStripMenuItem windowToolStripMenuItem;
        private TreeView treeView1;
        private Splitter splitter1;
        private StatusStrip statusStrip1;
        internal ToolStripStatusLabel statusLabel;
        private ToolStripProgressBar statusProgress;
        /// <summary>
        /// Ticks on the UI thread, with an interval in milliseconds taken from listssaveschedule,
        /// which is in seconds.
        /// </summary>
        private Timer saveTimer;

        private IWebBehavior currentBehavior;

        public frmAlriFen()
        {
            InitializeComponent();
            IsMdiContainer = true;

            // The behaviour chosen last time is the current one until a toolbar node is clicked.
            int saved = AlriFen.Properties.Settings.Default.currentBehavior;
            // A missing behaviour list, or a saved index outside it, leaves no behaviour current.
            if (Program.Behaviors != null && saved >= 0 && saved < Program.Behaviors.Count)
                currentBehavior = Program.Behaviors[saved];

            foreach (IExtension extension in AvailableExtentions.Instance)
                extension.OnFillToolsMenu(toolsToolStripMenuItem);
            // Options is the only item when the extensions run, so index 1 is just after it; with
            // no extension item the count stays 1 and no separator is added.
            if (toolsToolStripMenuItem.DropDownItems.Count > 1)
                toolsToolStripMenuItem.DropDownItems.Insert(1, new ToolStripSeparator());

            SystemEvents.SetStatus += new SetStatusEventHandler(SystemEvents_SetStatus);
            BehaviourEvents.BehavioursChanged += new BehavioursChangedEventHandler(BehaviourEvents_BehavioursChanged);
            FormClosed += new FormClosedEventHandler(frmAlriFen_FormClosed);
        }

        public TreeView TreeView1
        {
            get { return treeView1; }
        }

        /// <summary>
        /// The behaviour whose toolbar was clicked last; its index is kept in the settings.
        /// </summary>
        public IWebBehavior CurrentBehavior
        {
            get { return currentBehavior; }
            set
            {
                currentBehavior = value;
                // The settings are saved only when the index is found and differs from the saved
                // one; a behaviour not in the list still becomes current but is not stored.
                int index = Program.Behaviors.IndexOf(value);
                if (index >= 0 && index != AlriFen.Properties.Settings.Default.currentBehavior)
                {
                    AlriFen.Properties.Settings.Default.currentBehavior = index;
                    AlriFen.Properties.Settings.Default.Save();
                }
            }
        }

        /// <summary>
        /// Controls added last are docked first, so the menu takes the top edge, the status strip
        /// the bottom, the tree the left side, and the splitter sits to the tree's right.
        /// MdiWindowListItem lists the MDI children under Window.
        /// </summary>
        private void InitializeComponent()
        {
            mainMenu = new MenuStrip();
            fileToolStripMenuItem = new ToolStripMenuItem(LanguageDictionary.Instance.GetStringTranslation("&File"));
            getLinkToolStripMenuItem = new ToolStripMenuItem(LanguageDictionary.Instance.GetStringTranslation("Get a &Link..."), null, new EventHandler(getLinkToolStripMenuItem_Click));
            downloadListToolStripMenuItem = new ToolStripMenuItem(LanguageDictionary.Instance.GetStringTranslation("&Download List"), null, new EventHandler(downloadListToolStripMenuItem_Click));
            listingToolStripMenuItem = new ToolStripMenuItem(LanguageDictionary.Instance.GetStringTranslation("&Listing"), null, new EventHandler(listingToolStripMenuItem_Click));
            exitToolStripMenuItem = new ToolStripMenuItem(LanguageDictionary.Instance.GetStringTranslation("E&xit"), null, new EventHandler(exitToolStripMenuItem_Click));
            toolsToolStripMenuItem = new ToolStripMenuItem(LanguageDictionary.Instance.GetTranslationFromKey(LanguageConstants.TOOLS));
            optionsToolStripMenuItem = new ToolStripMenuItem(LanguageDictionary.Instance.GetTranslationFromKey(LanguageConstants.OPTIONS), null, new EventHandler(optionsToolStripMenuItem_Click));
            windowToolStripMenuItem = new ToolStripMenuItem(LanguageDictionary.Instance.GetStringTranslation("&Window"));
            treeView1 = new TreeView();
            splitter1 = new Splitter();
            statusStrip1 = new StatusStrip();
            statusLabel = new ToolStripStatusLabel();
            statusProgress = new ToolStripProgressBar();
            saveTimer = new Timer();

            fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                getLinkToolStripMenuItem, downloadListToolStripMenuItem, listingToolStripMenuItem,
                new ToolStripSeparator(), exitToolStripMenuItem });
            toolsToolStripMenuItem.DropDownItems.Add(optionsToolStripMenuItem);
            mainMenu.Items.AddRange(new ToolStripItem[] { fileToolStripMenuItem, toolsToolStripMenuItem, windowToolStripMenuItem });
            mainMenu.MdiWindowListItem = windowToolStripMenuItem;

            treeView1.Dock = DockStyle.Left;
            treeView1.Width = 220;
            treeView1.HideSelection = false;
            treeView1.NodeMouseClick += new TreeNodeMouseClickEventHandler(treeView1_NodeMouseClick);
            splitter1.Dock = DockStyle.Left;

            statusLabel.Spring = true;
            statusLabel.TextAlign = ContentAlignment.MiddleLeft;
            statusStrip1.Items.AddRange(new ToolStripItem[] { statusLabel, statusProgress });

            saveTimer.Tick += new EventHandler(saveTimer_Tick);

            Controls.Add(splitter1);
            Controls.Add(treeView1);
            Controls.Add(statusStrip1);
            Controls.Add(mainMenu);
            MainMenuStrip = mainMenu;
            Text = LanguageDictionary.Instance.GetTranslationFromKey(LanguageConstants.AlriFen);
            Size = new Size(1024, 740);
            WindowState = FormWindowState.Maximized;
            Load += new EventHandler(frmAlriFen_Load);
            Shown += new EventHandler(frmAlriFen_Shown);
            FormClosing += new FormClosingEventHandler(frmAlriFen_FormClosing);
        }

        void frmAlriFen_Load(object sender, EventArgs e)
        {
            FillTree();
        }

        void frmAlriFen_Shown(object sender, EventArgs e)
        {
            Program.FrmSplash.Close();
            Program.FrmDownloadList.Show();
            Program.FrmListing.Show();
            saveTimer.Interval = SaveInterval();
            saveTimer.Start();
            SystemEvents.OnAlriFenStarted();
        }

        /// <summary>
        /// Each loaded behaviour gets a root node under its UserFriendlyName holding the nodes of
        /// its ArrangeToolbar; node Tags that are language keys give the node its text.
        /// </summary>
        private void FillTree()
        {
            treeView1.Nodes.Clear();
            foreach (IWebBehavior behavior in Program.Behaviors)
            {
                TreeNode root = new TreeNode(behavior.UserFriendlyName);
                try
                {
                    // A failure is caught for each behaviour separately, including a node that
                    // fails the cast to TreeNode. Nodes added before it stay, the root is still
                    // added, and the other behaviours carry on.
                    ITreeNode[] nodes = behavior.ArrangeToolbar();
                    if (nodes != null)
                        foreach (ITreeNode node in nodes)
                            root.Nodes.Add((TreeNode)node);
                }
                catch (Exception ex)
                {
                    // A site missing from Sites/AlriFen.xml leaves its behaviour without nodes.
                    SystemEvents.OnErrorRaised(this, new ErrornousEventArgs(ex, "ArrangeToolbar: " + behavior.UserFriendlyName));
                }
                TranslateNodes(root.Nodes);
                treeView1.Nodes.Add(root);
                if (behavior == currentBehavior)
                    root.Expand();
            }
        }

        /// <summary>
        /// Walks every level recursively; a Tag that is not a string, or a key missing from the
        /// current language, leaves the node's text as ArrangeToolbar set it.
        /// </summary>
        private static void TranslateNodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                string key = node.Tag as string;
                if (key != null && LanguageDictionary.Instance.CurrentLanguage.Resources.ContainsKey(key))
                    node.Text = LanguageDictionary.Instance.GetTranslationFromKey(key);
                TranslateNodes(node.Nodes);
            }
        }

        void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            ITreeNode node = e.Node as ITreeNode;
            // Root nodes are plain TreeNodes, so clicks on them, and on nodes without a behaviour,
            // do nothing.
            if (node == null || node.WebBehavior == null)
                return;
            CurrentBehavior = node.WebBehavior;
            // A page chosen from the tree starts at its first page.
            node.WebBehavior.CurrentPage = 1;
            node.WebBehavior.OnToolBarClick(node);
        }

        void BehaviourEvents_BehavioursChanged(object sender, EventArgs e)
        {
            // Invoke runs FillTree on the UI thread and waits for it. Before the handle exists the
            // event is skipped, since Load, which comes after the handle, builds the tree anyway.
            if (IsHandleCreated)
                Invoke(new MethodInvoker(FillTree));
        }

        void SystemEvents_SetStatus(object sender, SetStatusEventArgs e)
        {
            // Status lines come from download and parsing threads as well.
            if (IsDisposed || !IsHandleCreated)
                return;
            if (InvokeRequired)
            {
                // BeginInvoke queues the same handler on the UI thread without blocking the
                // sender, and the disposed check runs again there.
                BeginInvoke(new SetStatusEventHandler(SystemEvents_SetStatus), new object[] { sender, e });
                return;
            }
            statusLabel.Text = e.Text;
            // With the bar's default range of 0 to 100, a progress of 150 shows as 100 and -5 as
            // 0.
            statusProgress.Value = Math.Max(0, Math.Min(100, e.Progress));
        }

        private static int SaveInterval()
        {
            // A schedule of 60 gives 60000 ms; 0 or a negative value gives 1000 ms.
            return Math.Max(1, AlriFen.Properties.Settings.Default.listssaveschedule) * 1000;
        }

        void saveTimer_Tick(object sender, EventArgs e)
        {
            // A schedule changed in Options takes effect from the next round.
            saveTimer.Interval = SaveInterval();
            Functions.SaveLists();
        }

        void frmAlriFen_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stopping the timer first keeps a scheduled save from running after this closing
            // save.
            saveTimer.Stop();
            Functions.SaveLists(false);
            AlriFen.Properties.Settings.Default.Save();
        }

        void frmAlriFen_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The events are static, so the handlers must be removed or they keep calling this
            // window after it closes. A new delegate for the same method and target removes the
            // one added in the constructor.
            SystemEvents.SetStatus -= new SetStatusEventHandler(SystemEvents_SetStatus);
            BehaviourEvents.BehavioursChanged -= new BehavioursChangedEventHandler(BehaviourEvents_BehavioursChanged);
        }

        void getLinkToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Program.FrmLinkAckquire.ShowDialog(this);
        }

        void downloadListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Program.FrmDownloadList.Show();
            Program.FrmDownloadList.Activate();
        }

        void listingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Program.FrmListing.Show();
            Program.FrmListing.Activate();
        }

        void optionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OptionsForm options = Program.FrmSettings;
            // A form shown with ShowDialog is hidden, not disposed, when it closes, so it is
            // disposed here.
            options.ShowDialog(this);
            options.Dispose();
        }

        void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
