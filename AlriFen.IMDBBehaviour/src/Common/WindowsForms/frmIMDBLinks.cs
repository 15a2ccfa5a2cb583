/*
 * Finds video links for a Trailer in two downloads. First a page URL is saved to a temp folder and
 * its "/rg/" anchors are listed as page links; then choosing a page link saves that page and scans
 * it for Flash or QuickTime video URLs, which fill lstLinks and the Trailer's link list. One
 * WebClient, wcCheck, does each fetch, and the shared currentPhase field, set before each download
 * starts, tells the single completion handler which parse to run on the saved file. Both sides
 * build the temp file name from the URL in the same way, so the handler finds what the download
 * wrote. Closing the form sets FormCanceled from whether a video was chosen with OK, double-click
 * or Enter.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;
using System.Net;
using System.IO;

using AlriFen.Extension;
using AlriFen.DUSystem;
using AlriFen.Localization;
using AlriFen.Events;

namespace AlriFen.Common.WindowsForms
{
    public partial class frmIMDBLinks : Form
    {
        /// <summary>
        /// The constructor attaches the progress and completion handlers to this first client;
        /// CheckMovie replaces it with a new client and attaches them again.
        /// </summary>
        WebClient wcCheck = new WebClient();
        WebProxy myProxy;

        /// <summary>
        /// Read by CheckDownloadFileCompleted when a download ends, so each method that starts a
        /// download sets it first.
        /// </summary>
        CURRENT_PHASE currentPhase = CURRENT_PHASE.CHECK_LINKS;
        Trailer trailer;
        bool formCanceled = false;
        /// <summary>
        /// Supplies the temp folder, WebClient setup and cache through ParentBehavior, so it must
        /// be set before any download or link add.
        /// </summary>
        IMDBLinkExtractor _ParentLinkExtractor;
        string _strCurrentDownloadURL;
        string currentDownloadedURL = "";

        public Trailer Trailer
        {
            get
            {
                return trailer;
            }
            set
            {
                trailer = value;
            }
        }

        /// <summary>
        /// Any value set before closing is replaced by frmIMDBLinks_FormClosing, which sets it to
        /// the opposite of UserSelected.
        /// </summary>
        public bool FormCanceled
        {
            get
            {
                return formCanceled;
            }
            set
            {
                formCanceled = value;
            }
        }

        /// <summary>
        /// Copies the Trailer's stored links into lstLinks through AddToListIfNotAdded, so Trailer
        /// must be set first; with no Trailer it does nothing.
        /// </summary>
        public void LoadLinksList()
        {
            if (trailer == null) return;
            for (int i = 0; i < trailer.links.Count; i++)
            {
                CommonFunctions.AddToListIfNotAdded(lstLinks, trailer.links[i]);
            }
        }

        /// <summary>
        /// Controls must exist before the localization pass runs, so InitializeComponent comes
        /// first.
        /// </summary>
        public frmIMDBLinks(IMDBLinkExtractor sender)
        {
            _ParentLinkExtractor = sender;

            InitializeComponent();

            // Localize strings in the form

            Localization.Utility.ArrangeAllResources(this);

            wcCheck.DownloadFileCompleted += new AsyncCompletedEventHandler(CheckDownloadFileCompleted);
            wcCheck.DownloadProgressChanged += new DownloadProgressChangedEventHandler(CheckDownloadProgressChanged);
            this.FormClosing += new FormClosingEventHandler(frmIMDBLinks_FormClosing);
        }

        public IMDBLinkExtractor ParentLinkExtractor
        {
            get { return _ParentLinkExtractor; }
            set { _ParentLinkExtractor = value; }
        }

        /// <summary>
        /// This is set by OK, a double-click or Enter with a video selected. Any other close is
        /// marked canceled by FormClosing.
        /// </summary>
        bool UserSelected
        {
            get;set;
        }

        /// <summary>
        /// Runs on every close path, so it decides the final FormCanceled value whatever the button
        /// handlers set before calling Close.
        /// </summary>
        void frmIMDBLinks_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!UserSelected)
                this.FormCanceled = true;
            else
                this.FormCanceled = false;
        }

        void DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            ArrangeProgress(e);
        }

        /// <summary>
        /// Prefers the inner exception's message, as it is usually the more specific one; on
        /// success it shows the text for key "1". Any failure while updating the UI is ignored.
        /// </summary>
        void DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            try
            {
                if (e.Error != null)
                    if (e.Error.InnerException != null)
                        lblStatus.Text = e.Error.InnerException.Message;
                    else
                        lblStatus.Text = e.Error.Message;
                else
                    lblStatus.Text = LanguageDictionary.Instance.GetTranslationFromKey("1");

                this.cmdSearch.Enabled = true;
                this.cmdCancel.Enabled = false;
                this.cmdDownload.Enabled = true;
            }
            catch { }
        }

        /// <summary>
        /// Both sizes are shown in KB with two decimals: 1536 bytes received of 2,097,152 gives
        /// "1.50  KB / 2,048.00  KB" where the culture groups with commas.
        /// </summary>
        private void ArrangeProgress(DownloadProgressChangedEventArgs e)
        {
            string DownloadedSize = "";
            string TotalSize = "";

            try
            {
                progressBar1.Minimum = 0;
                // A negative total makes this setter throw, and the catch then leaves the size
                // strings as far as they were built.
                progressBar1.Maximum = (int)e.TotalBytesToReceive;
                progressBar1.Value = (int)e.BytesReceived;

                Decimal releasedBytes = new Decimal(e.BytesReceived) / new Decimal(1024);
                DownloadedSize = releasedBytes.ToString("#,##0.00") + "  KB";

                TotalSize = ((Decimal)e.TotalBytesToReceive / (Decimal)1024).ToString("#,##0.00") + "  KB";
            }
            catch { }

            // An empty total means the try stopped before it was set, so only the downloaded part
            // is shown.
            if (TotalSize.Trim() == "")
                lblStatus.Text = DownloadedSize;
            else
                lblStatus.Text = DownloadedSize + " / " + TotalSize;
        }

        void CheckDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            ArrangeProgress(e);
        }

        /// <summary>
        /// Buttons are reset before anything else, so a failed download or parse still leaves the
        /// form usable.
        /// </summary>
        void CheckDownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            this.cmdSearch.Enabled = true;
            this.cmdCancel.Enabled = false;
            this.cmdDownload.Enabled = true;

            try
            {
                if (e.Error != null)
                {
                    if (e.Error.InnerException != null)
                        lblStatus.Text = e.Error.InnerException.Message;
                    else
                        lblStatus.Text = e.Error.Message;
                    // On error nothing is parsed; a cancelled or finished download goes on to
                    // parse whatever file exists.
                    return;
                }
                else if (e.Cancelled)
                    lblStatus.Text = LanguageDictionary.Instance.GetTranslationFromKey("1");
                else
                    lblStatus.Text = LanguageDictionary.Instance.GetTranslationFromKey("1");
            }
            catch { }

            string strPageContent = "";
            string strRegEx = "";
            Regex rgx = null;
            MatchCollection theMatch;

            // Same folder the download wrote into, so the path built below matches the saved file.
            string tmpTrailerDir = Path.GetFullPath(ParentLinkExtractor.ParentBehavior.GetTempFolder());

            switch (currentPhase)
            {
                case CURRENT_PHASE.CHECK_LINKS:

                    // The path is rebuilt from txtURLToGet.Text, so changing that text while the
                    // download runs makes this look for a different file.
                    if (File.Exists(tmpTrailerDir + "\\" + FileSystem.StablizeFileName(FileSystem.ExtractFileName(txtURLToGet.Text, "/"))))
                    {
                        strPageContent = SystemUtility.GZipDecompress(tmpTrailerDir + "\\" + FileSystem.StablizeFileName(FileSystem.ExtractFileName(txtURLToGet.Text, "/")));
                        // Group 1 is greedy non-whitespace up to a quote, so for
                        // href="/rg/x/y"selected="1" it captures x/y"selected="1, and that tail is
                        // removed below.
                        strRegEx = "<a href=\"/rg/([\\S]+)\"(.|\n)*?>(.|\n)*?</a>";
                        rgx = new Regex(strRegEx, RegexOptions.IgnoreCase);

                        // Each search replaces the earlier page links rather than adding to them.
                        lstPageLinks.Items.Clear();

                        theMatch = rgx.Matches(strPageContent);
                        int idx = 1;
                        if (theMatch.Count != 0)
                        {
                            foreach (Match match in theMatch)
                            {
                                try
                                {
                                    LinkStruct _ls = new LinkStruct(this.Trailer);

                                    _ls.Ext = "";
                                    _ls.Link = "http://www.imdb.com/rg/" + match.Groups[1].Value.Replace("\"selected=\"1", "") + "player";

                                    // The label is the Extractor result for the whole anchor,
                                    // HTML-decoded, with each newline shown as "-->". A match that
                                    // throws is skipped alone.
                                    string parsedName = Extractor.Extract(match.Value);
                                    _ls.Name = HttpUtility.HtmlDecode(parsedName).Replace("\n", "-->");

                                    lstPageLinks.Items.Add(_ls);
                                    idx++;
                                }
                                catch { }
                            }
                        }
                        // Items show their Type member; ValueMember names Link.
                        lstPageLinks.ValueMember = "Link";
                        lstPageLinks.DisplayMember = "Type";
                    }
                    break;

                // Reached after a page link is picked or GET is pressed, both of which download
                // the txtDirectGetLink URL.
                case CURRENT_PHASE.CHECK_PAGE:

                    string newFName = tmpTrailerDir + "\\" + FileSystem.StablizeFileName(FileSystem.ExtractFileName(txtDirectGetLink.Text, "/"));
                    if (File.Exists(newFName))
                    {
                        strPageContent = SystemUtility.GZipDecompress(newFName);
                        // When decompression yields nothing, the downloaded page file is read as
                        // plain UTF-8 text.
                        if (string.IsNullOrEmpty(strPageContent))
                            strPageContent = File.ReadAllText(newFName, Encoding.GetEncoding("UTF-8"));

                        // A selected page link's Name labels the videos; without one the name is
                        // empty.
                        string pageLinkName = lstPageLinks.SelectedItem != null ? ((LinkStruct)lstPageLinks.SelectedItem).Name : "";

                        // Three patterns are tried in order: Flash variable, QuickTime PARAM tag,
                        // then QuickTime script call. Only the first that has matches is used, as
                        // the break below ends the loop.
                        for (int i = 0; i < 3; i++)
                        {
                            if (i == 0)
                                strRegEx = "so.addVariable[(]\"file\", \"(.|\n)*?[\n]";
                            else if (i == 1)
                                strRegEx = "<PARAM NAME=\"src\" VALUE=\"(.|\n)*?[\"]";
                            else if (i == 2)
                                strRegEx = "QT_WriteOBJECT_XHTML[(']([\\S]+)[']";

                            rgx = new Regex(strRegEx, RegexOptions.IgnoreCase);



                            theMatch = rgx.Matches(strPageContent);
                            if (theMatch.Count != 0)
                            {
                                foreach (Match match in theMatch)
                                {
                                    if (i == 0)
                                    {
                                        // The prefix and the closing ");\n" are removed before
                                        // URL-decoding; so.addVariable("file", "a%2Fb.flv");\n
                                        // yields a/b.flv.
                                        string _uURL = HttpUtility.UrlDecode(match.Value.Replace("so.addVariable(\"file\", \"", "").Replace("\");\n", ""));
                                        LinkStruct _ls = new LinkStruct(_uURL, pageLinkName, ".flv", LanguageDictionary.Instance.GetStringTranslation("Flash Video"), this.Trailer);

                                        // The list check is by Link only and ignores case, while
                                        // the Trailer check below also compares name and
                                        // extension.
                                        if (!IfExistsInTheList(lstLinks, _uURL))
                                            lstLinks.Items.Add(_ls);

                                        AddToTrailerLinks(_ls);
                                    }
                                    else
                                    {
                                        // The QuickTime forms are listed and stored as links too,
                                        // as the chosen item is read back as a LinkStruct.
                                        string _mURL = i == 1 ? match.Value.Replace("<PARAM NAME=\"src\" VALUE=\"", "").Replace("\"", "") : match.Groups[1].Value.Replace("'", "");
                                        // For the script form, [(']  takes the "(" and the greedy
                                        // group backs off to the last quote:
                                        // QT_WriteOBJECT_XHTML('m.mov', gives group 'm.mov, and
                                        // removing quotes leaves m.mov.
                                        LinkStruct _ls = new LinkStruct(_mURL, pageLinkName, ".mov", LanguageDictionary.Instance.GetStringTranslation("QuickTime Movie"), this.Trailer);
                                        if (!IfExistsInTheList(lstLinks, _mURL))
                                            lstLinks.Items.Add(_ls);
                                        AddToTrailerLinks(_ls);
                                    }
                                }
                                // Ends the pattern loop once one pattern has produced links.
                                break;
                            }
                        }
                    }
                    // Set even when no page file was found, so lstLinks always shows Type
                    // afterward.
                    lstLinks.ValueMember = "Link";
                    lstLinks.DisplayMember = "Type";
                    break;
            }
        }

        /// <summary>
        /// A link is stored only when the Trailer lacks one with the same link, name and extension;
        /// each new one adds the Trailer to the cache again. Trailer must be set here.
        /// </summary>
        void AddToTrailerLinks(LinkStruct _ls)
        {
            if (_ls != null)
            {
                if (!trailer.FindIfLinksExists(_ls.Link, _ls.Name, _ls.Ext))
                {
                    trailer.links.Add(_ls);
                    ParentLinkExtractor.ParentBehavior.theCache.Add(trailer);
                }
            }
        }

        /// <summary>
        /// Same as the LinkStruct overload but builds the link with an empty type and skips all
        /// work when no Trailer is set.
        /// </summary>
        void AddToTrailerLinks(string url, string name, string ext)
        {
            if (trailer != null)
                if (!trailer.FindIfLinksExists(url, name, ext))
                {
                    trailer.links.Add(new LinkStruct(url, name, ext, "", this.Trailer));
                    ParentLinkExtractor.ParentBehavior.theCache.Add(trailer);
                }
        }

        private bool IfExistsInTheList(ListBox lb, string what)
        {
            for (int i = 0; i < lb.Items.Count; i++)
                if (((LinkStruct)lb.Items[i]).Link.ToString().ToLower() == what.ToLower())
                    return true;

            return false;
        }

        private void cmdDownload_Click(object sender, EventArgs e)
        {
            StartWithDirectLink();
        }

        /// <summary>
        /// A null URL is ignored; otherwise the file is saved to the temp folder under the same
        /// derived name as the other downloads.
        /// </summary>
        void CheckMovie(string _url)
        {
            if (_url != null)
            {
                _strCurrentDownloadURL = _url;


                string tmpTrailerDir = Path.GetFullPath(ParentLinkExtractor.ParentBehavior.GetTempFolder());


                this.cmdSearch.Enabled = false;
                this.cmdCancel.Enabled = true;
                this.cmdDownload.Enabled = false;
                // The completion switch has no case for this phase, so the file is saved and
                // progress shown but nothing is parsed.
                currentPhase = CURRENT_PHASE.CHECK_MOVIE;

                try
                {
                    // A fresh client with the handlers attached again; Cancel then acts on this
                    // client.
                    wcCheck = new WebClient();
                    wcCheck.DownloadFileCompleted += new AsyncCompletedEventHandler(CheckDownloadFileCompleted);
                    wcCheck.DownloadProgressChanged += new DownloadProgressChangedEventHandler(CheckDownloadProgressChanged);

                    SystemEvents.OnArrangeAuthontication(wcCheck, myProxy);

                    wcCheck.DownloadFileAsync(new Uri(_url), tmpTrailerDir + "\\" + FileSystem.StablizeFileName(FileSystem.ExtractFileName(_url, "/")));
                }
                catch
                {
                    MessageBox.Show(LanguageDictionary.Instance.GetTranslationFromKey("3"));

                    this.cmdSearch.Enabled = true;
                    this.cmdCancel.Enabled = false;
                    this.cmdDownload.Enabled = true;
                }
            }
        }

        /// <summary>
        /// CancelAsync makes the completion handler run with Cancelled set, which disables Cancel
        /// and goes on to parse any saved file.
        /// </summary>
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            formCanceled = true;
            wcCheck.CancelAsync();
            this.cmdSearch.Enabled = true;
            this.cmdDownload.Enabled = true;
        }

        private void cmdStartDownload_Click(object sender, EventArgs e)
        {

        }

        private void txtURLToGet_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Only direct children are translated, by their Tag key; the form itself is not in
        /// Controls, so its own Tag is not used here.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
        {
            foreach (Control _c in this.Controls)
            {
                if (_c.Tag != null && _c.Tag.ToString().Trim() != "")
                    _c.Text = LanguageDictionary.Instance.GetTranslationFromKey(_c.Tag.ToString());
            }
        }

        private void cmdSearch_Click(object sender, EventArgs e)
        {
            Start();
        }

        /// <summary>
        /// Public so the owner can start the search without the button. Search and GET stay
        /// disabled until the completion handler or the catch turns them back on.
        /// </summary>
        public void Start()
        {
            currentPhase = CURRENT_PHASE.CHECK_LINKS;

            this.cmdCancel.Enabled = true;
            this.cmdDownload.Enabled = false;
            this.cmdSearch.Enabled = false;

            string tmpTrailerDir = Path.GetFullPath(ParentLinkExtractor.ParentBehavior.GetTempFolder());
            try
            {
                // Trailing slashes are stripped, e.g. ".../tt1//" becomes ".../tt1", so the URL
                // does not end in the separator given to ExtractFileName.
                while (txtURLToGet.Text.Length > 0 && txtURLToGet.Text.Substring(txtURLToGet.Text.Length - 1, 1) == "/")
                    txtURLToGet.Text = txtURLToGet.Text.Substring(0, txtURLToGet.Text.Length - 1);

                // Authentication and client setup are applied to wcCheck before every download.
                SystemEvents.OnArrangeAuthontication(wcCheck, myProxy);
                ParentLinkExtractor.ParentBehavior.ArrangeWebClient(wcCheck);
                currentDownloadedURL = txtURLToGet.Text;

                // A leftover copy from an earlier request is deleted, so it is not parsed if this
                // download does not write the file.
                if (File.Exists(tmpTrailerDir + "\\" + FileSystem.StablizeFileName(FileSystem.ExtractFileName(txtURLToGet.Text, "/"))))
                    File.Delete(tmpTrailerDir + "\\" + FileSystem.StablizeFileName(FileSystem.ExtractFileName(txtURLToGet.Text, "/")));

                // Returns at once; the result is handled in CheckDownloadFileCompleted under the
                // CHECK_LINKS phase. A bad URI throws here and reaches the catch.
                wcCheck.DownloadFileAsync(new Uri(txtURLToGet.Text), tmpTrailerDir + "\\" + FileSystem.StablizeFileName(FileSystem.ExtractFileName(txtURLToGet.Text, "/")));
            }
            catch
            {
                // Display error message
                MessageBox.Show(LanguageDictionary.Instance.GetTranslationFromKey("3"));

                this.cmdCancel.Enabled = false;
                this.cmdDownload.Enabled = true;
                this.cmdSearch.Enabled = true;
            }
        }

        /// <summary>
        /// Same steps as Start, but for the txtDirectGetLink URL and the CHECK_PAGE phase, whose
        /// parse fills lstLinks.
        /// </summary>
        public void StartWithDirectLink()
        {
            currentPhase = CURRENT_PHASE.CHECK_PAGE;

            this.cmdCancel.Enabled = true;
            this.cmdDownload.Enabled = false;
            this.cmdSearch.Enabled = false;

            string tmpTrailerDir = Path.GetFullPath(ParentLinkExtractor.ParentBehavior.GetTempFolder());

            try
            {
                // Strips trailing slashes like Start, so the saved name matches the one the
                // CHECK_PAGE parse rebuilds.
                while (txtDirectGetLink.Text.Length > 0 && txtDirectGetLink.Text.Substring(txtDirectGetLink.Text.Length - 1, 1) == "/")
                    txtDirectGetLink.Text = txtDirectGetLink.Text.Substring(0, txtDirectGetLink.Text.Length - 1);

                SystemEvents.OnArrangeAuthontication(wcCheck, myProxy);
                ParentLinkExtractor.ParentBehavior.ArrangeWebClient(wcCheck);

                if (File.Exists(tmpTrailerDir + "\\" + FileSystem.StablizeFileName(FileSystem.ExtractFileName(txtDirectGetLink.Text, "/"))))
                    File.Delete(tmpTrailerDir + "\\" + FileSystem.StablizeFileName(FileSystem.ExtractFileName(txtDirectGetLink.Text, "/")));

                currentDownloadedURL = txtDirectGetLink.Text;
                wcCheck.DownloadFileAsync(new Uri(txtDirectGetLink.Text), tmpTrailerDir + "\\" + FileSystem.StablizeFileName(FileSystem.ExtractFileName(txtDirectGetLink.Text, "/")));
            }
            catch
            {
                // Display error message
                MessageBox.Show(LanguageDictionary.Instance.GetTranslationFromKey("3"));

                this.cmdCancel.Enabled = false;
                this.cmdDownload.Enabled = true;
                this.cmdSearch.Enabled = true;
            }
        }

        /// <summary>
        /// OK with no video selected closes the form as canceled.
        /// </summary>
        private void cmdOk_Click(object sender, EventArgs e)
        {
            UserSelected = lstLinks.SelectedItem != null;
            this.Close();
        }

        /// <summary>
        /// FormClosing still sets the final FormCanceled from UserSelected.
        /// </summary>
        private void cmdClose_Click(object sender, EventArgs e)
        {
            this.FormCanceled = true;
            this.Close();
        }

        /// <summary>
        /// Picking a page link downloads that page at once; if wcCheck is still busy,
        /// DownloadFileAsync throws and the catch shows the message and re-enables the buttons.
        /// </summary>
        private void lstPageLinks_SelectedIndexChanged(object sender, EventArgs e)
        {
            string tmpTrailerDir = Path.GetFullPath(ParentLinkExtractor.ParentBehavior.GetTempFolder());

            if (lstPageLinks.SelectedItem != null)
            {
                // The CHECK_PAGE parse reads this text box to rebuild the file name, so it must
                // hold the link before the download starts.
                txtDirectGetLink.Text = ((LinkStruct)lstPageLinks.SelectedItem).Link;

                this.cmdCancel.Enabled = true;
                this.cmdDownload.Enabled = false;
                this.cmdSearch.Enabled = false;
                currentPhase = CURRENT_PHASE.CHECK_PAGE;

                try
                {
                    SystemEvents.OnArrangeAuthontication(wcCheck, myProxy);
                    ParentLinkExtractor.ParentBehavior.ArrangeWebClient(wcCheck);

                    if (File.Exists(tmpTrailerDir + "\\" + FileSystem.StablizeFileName(FileSystem.ExtractFileName(txtDirectGetLink.Text, "/"))))
                        File.Delete(tmpTrailerDir + "\\" + FileSystem.StablizeFileName(FileSystem.ExtractFileName(txtDirectGetLink.Text, "/")));

                    currentDownloadedURL = txtDirectGetLink.Text;
                    wcCheck.DownloadFileAsync(new Uri(txtDirectGetLink.Text), tmpTrailerDir + "\\" + FileSystem.StablizeFileName(FileSystem.ExtractFileName(txtDirectGetLink.Text, "/")));
                }
                catch
                {
                    MessageBox.Show(LanguageDictionary.Instance.GetTranslationFromKey("3"));

                    this.cmdCancel.Enabled = false;
                    this.cmdDownload.Enabled = true;
                    this.cmdSearch.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Double-clicking a video chooses it and closes, the same as Enter.
        /// </summary>
        private void lstLinks_DoubleClick(object sender, EventArgs e)
        {
            if (lstLinks.SelectedItem != null)
            {
                UserSelected = true;
                this.Close();
            }
        }

        /// <summary>
        /// KeyPreview is on, so these keys reach the form whichever control has focus.
        /// </summary>
        private void frmIMDBLinks_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // Clears the choice so a caller reading lstLinks.SelectedItem finds nothing after
                // Escape.
                lstLinks.SelectedIndex = -1;
                FormCanceled = true;
                this.Close();
            }

            if (e.KeyCode == Keys.Enter)
            {
                if (lstLinks.SelectedItem != null)
                {
                    UserSelected = true;
                    this.Close();
                }
            }
        }
    }
}
