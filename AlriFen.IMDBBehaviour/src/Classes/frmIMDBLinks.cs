/*
 * Lets the user find trailer video addresses for a page in two asynchronous steps that share one
 * WebClient, one temp folder and the currentPhase field. Start downloads the page named in
 * txtURLToGet, and its completion handler scans the saved copy for /rg/ anchors and fills
 * lstPageLinks. Picking an entry there, or calling StartWithDirectLink, downloads that linked page
 * in the CHECK_PAGE phase. The same completion handler then tries three embed patterns to pull
 * media URLs into lstLinks, and for two of the patterns also into the attached Trailer. Each
 * starter sets currentPhase before calling DownloadFileAsync, because the handler reads it only
 * when the download ends, to decide how to parse the file.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace AlriFen.Classes
{
    /// <summary>
    /// Dialog that hosts the search. Its public text boxes, Trailer and LoadLinksList let a caller
    /// prefill the input and any existing links, and FormCanceled reports whether Cancel was
    /// pressed.
    /// </summary>
    public class frmIMDBLinks : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button cmdDownload;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.Button cmdSearch;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ListBox lstPageLinks;
        /// <summary>
        /// Public so a caller can place the page address here before calling Start; trailing
        /// slashes are stripped from it when Start runs.
        /// </summary>
        public System.Windows.Forms.TextBox txtURLToGet;
        /// <summary>
        /// Web client that downloads the checked pages
        /// </summary>
        private System.Net.WebClient wcCheck = new WebClient();
        /// <summary>
        /// myProxy of the web proxy server
        /// </summary>
        private WebProxy myProxy = null;
        /// <summary>
        /// cuttent phase that I'm check the links
        /// </summary>
        private CURRENT_PHASE currentPhase = CURRENT_PHASE.CHECK_LINKS;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// Hidden box that carries the address of the page to scan in the CHECK_PAGE phase. The
        /// completion handler rebuilds the temp file path from its text, so the text must stay the
        /// same from the start of a download to its end.
        /// </summary>
        public System.Windows.Forms.TextBox txtDirectGetLink;
        public System.Windows.Forms.ListBox lstLinks;
        /// <summary>
        /// Trailer whose links list receives found media links; while it is null, LoadLinksList and
        /// both AddToTrailerLinks overloads do nothing.
        /// </summary>
        private Trailer trailer = null;

        private string currentDownloadedURL = "";
        private System.Windows.Forms.Button cmdClose;
        private System.Windows.Forms.Button cmdOk;

        /// <summary>
        /// Set true by cmdCancel_Click and not cleared anywhere in this form, so once Cancel is
        /// pressed it stays true unless a caller resets it.
        /// </summary>
        private bool formCanceled = false;
        public Trailer Trailer
        {
            get { return trailer; }
            set { trailer = value; }
        }

        public bool FormCanceled
        {
            get { return formCanceled; }
            set { formCanceled = value; }
        }

        /// <summary>
        /// Copies the Trailer's stored links into lstLinks, skipping any already listed, so a
        /// caller should assign Trailer before calling this.
        /// </summary>
        public void LoadLinksList()
        {
            if (trailer == null)
                return;
            for (int i = 0; i < trailer.links.Count; i++)
            {

                // The cast assumes every entry in trailer.links is a LINK_STRUCT; any other type
                // throws InvalidCastException.
                CommonFunctions.AddToListIfNotAdded(lstLinks, (LINK_STRUCT)trailer.links[i]);
            }
        }

        /// <summary>
        /// Handle control when the downloading is in progeress (progress event)
        /// </summary>
        /// <param name="sender">should be the WebClietn</param>
        /// <param name="e">information about the progress</param>
        private void DownloadProgressChanged(object sender, System.Net.DownloadProgressChangedEventArgs e)
        {
            ArrangeProgress(e);
        }
        /// <summary>
        /// Handle that the downloading have been completed... release all resources
        /// </summary>
        /// <param name="sender">the web client</param>
        /// <param name="e">information about the failure if failure</param>
        private void DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Shows the error or the success text and re-enables the buttons; unlike
            // CheckDownloadFileCompleted it parses nothing.
            try
            {
                if (e.Error != null)
                {
                    // The inner exception's message is preferred when one is wrapped, as it names
                    // the more specific cause.
                    if (e.Error.InnerException != null)
                        lblStatus.Text = e.Error.InnerException.Message;
                    else
                        lblStatus.Text = e.Error.Message;
                }
                else
                {
                    lblStatus.Text = Localization.GetResourceString(1);
                }
                cmdSearch.Enabled = true;
                cmdCancel.Enabled = false;
                cmdDownload.Enabled = true;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Arrange the progress state message
        /// </summary>
        /// <param name="e"></param>
        private void ArrangeProgress(DownloadProgressChangedEventArgs e)
        {
            string state = "";
            string total = "";

            try
            {
                progressBar1.Minimum = 0;
                // Casting the long counts to int only fits sizes under 2 GB. TotalBytesToReceive
                // is -1 when the size is unknown, which the bar rejects, so the catch then leaves
                // both strings empty.
                progressBar1.Maximum = (int)e.TotalBytesToReceive;
                progressBar1.Value = (int)e.BytesReceived;
                // Example: 1572864 bytes received of 3145728 gives "1,536.00  KB" and "3,072.00
                // KB", shown as "1,536.00  KB / 3,072.00  KB". Group and decimal separators follow
                // the current culture.
                state = (((decimal)e.BytesReceived) / 1024).ToString("#,##0.00") + "  KB";
                total = (((decimal)e.TotalBytesToReceive) / 1024).ToString("#,##0.00") + "  KB";
            }
            catch
            {
            }

            // total is empty only when the try block failed before setting it. The label then
            // shows state, which is also empty if the failure came from the progress bar.
            if (total.Trim() == "")
                lblStatus.Text = state;
            else
                lblStatus.Text = state + " / " + total;
        }

        /// <summary>
        /// Handle control when the downloading is in progeress (progress event)
        /// </summary>
        /// <param name="sender">should be the WebClient</param>
        /// <param name="e">information about the progress</param>
        private void CheckDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            ArrangeProgress(e);
        }
        /// <summary>
        /// Handle that the downloading have been completed... release all resources
        /// </summary>
        /// <param name="sender">the web client</param>
        /// <param name="e">information about the failure if failure</param>
        private void CheckDownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Buttons are reset before anything else, so they recover even when the error branch
            // returns early or the parsing below throws.
            cmdSearch.Enabled = true;
            cmdCancel.Enabled = false;
            cmdDownload.Enabled = true;

            try
            {
                // A failed download stops here with its message shown and nothing parsed; a
                // cancelled or completed one falls through to the parsing.
                if (e.Error != null)
                {
                    if (e.Error.InnerException != null)
                        lblStatus.Text = e.Error.InnerException.Message;
                    else
                        lblStatus.Text = e.Error.Message;
                    return;
                }
                if (e.Cancelled)
                {
                    lblStatus.Text = Localization.GetResourceString(1);
                }
                else
                {
                    lblStatus.Text = Localization.GetResourceString(1);
                }
            }
            catch
            {
            }


            string out_string = "";
            string regex = "";
            Regex re = null;
            // The saved file path is rebuilt from the current text of the matching text box,
            // exactly as the starting method built it, so the two must agree for the file to be
            // found.
            string currentPath = Path.GetFullPath(CWebBehavior.CurrentBehavior.GetTempFolder());

            // CHECK_MOVIE, set by CheckMovie, has no case here, so such a download only updates
            // the buttons and the status.
            switch (currentPhase)
            {
                case CURRENT_PHASE.CHECK_LINKS:
                    // Nothing is parsed if the file is absent. Start deleted any older copy before
                    // downloading, so a file found here comes from this run.
                    if (File.Exists(currentPath + "\\" + FileSystem.StablizeFileName(FileSystem.ExtractFileName(txtURLToGet.Text, "/"))))
                    {
                        // Here the decompressed text is used as it is; an empty string simply
                        // matches no anchors.
                        out_string = CommonFunctions.GZipDecompress(currentPath + "\\" + FileSystem.StablizeFileName(FileSystem.ExtractFileName(txtURLToGet.Text, "/")));
                        // Matches each anchor whose href starts with /rg/. Group 1 is greedy over
                        // non-space characters, so for href="/rg/a/b/"selected="1"> it captures
                        // a/b/"selected="1, which the Replace below trims back to a/b/.
                        regex = @"<a href=""/rg/([\S]+)""(.|\n)*?>(.|\n)*?</a>";
                        re = new Regex(regex, RegexOptions.IgnoreCase);

                        // Cleared first so a new search replaces, rather than extends, the
                        // previous results.
                        lstPageLinks.Items.Clear();

                        MatchCollection res = re.Matches(out_string);
                        int i = 1;
                        if (res.Count != 0)
                        {
                            foreach (Match m in res)
                            {
                                try
                                {
                                    LINK_STRUCT ls = new LINK_STRUCT();
                                    ls.Ext = "";
                                    ls.Link = "http://www.imdb.com/rg/" + m.Groups[1].Value.Replace("\"selected=\"1", "") + "player";
                                    // The name is the HTML-decoded result of Extractor.Extract on
                                    // the whole match, with line breaks turned into -->. Any item
                                    // that throws is skipped by the empty catch.
                                    ls.Name = HttpUtility.HtmlDecode(Extractor.Extract(m.Value)).Replace("\n", "-->");
                                    lstPageLinks.Items.Add(ls);
                                    i++;
                                }
                                catch
                                {
                                }
                            }
                        }

                        // Name is what each item shows, while Link is its value, which the
                        // selection handler copies into txtDirectGetLink.
                        lstPageLinks.ValueMember = "Link";
                        lstPageLinks.DisplayMember = "Name";
                    }
                    break;
                case CURRENT_PHASE.CHECK_PAGE:
                    if (File.Exists(currentPath + "\\" + FileSystem.StablizeFileName(FileSystem.ExtractFileName(txtDirectGetLink.Text, "/"))))
                    {
                        out_string = CommonFunctions.GZipDecompress(currentPath + "\\" + FileSystem.StablizeFileName(FileSystem.ExtractFileName(txtDirectGetLink.Text, "/")));

                        // If decompression yields nothing, the file is read as plain UTF-8 text
                        // instead. That path is built from txtDirectGetLink.Text, the same file
                        // as above.
                        if (String.IsNullOrEmpty(out_string))
                            out_string = File.ReadAllText(currentPath + "\\" + FileSystem.StablizeFileName(FileSystem.ExtractFileName(txtDirectGetLink.Text, "/")), Encoding.GetEncoding("UTF-8"));
                        // Three patterns are tried in order, and the first one that yields any
                        // match is the only one used.
                        for (int j = 0; j <= 3; j++)
                        {
                            // Pattern 0 finds an SWFObject-style so.addVariable("file", "...")
                            // line up to its line end. Pattern 1 finds a PARAM src value up to its
                            // closing quote, and pattern 2 finds a QT_WriteOBJECT_XHTML call.
                            if (j == 0)
                                regex = "so.addVariable[(]\"file\", \"(.|\n)*?[\n]";
                            else if (j == 1)
                                regex = "<PARAM NAME=\"src\" VALUE=\"(.|\n)*?[\"]";
                            else if (j == 2)
                                regex = @"QT_WriteOBJECT_XHTML[(']([\S]+)[']";

                            re = new Regex(regex, RegexOptions.IgnoreCase);
                            MatchCollection res = re.Matches(out_string);
                            if (res.Count != 0)
                            {

                                foreach (Match m in res)
                                {
                                    if (j == 0)
                                    {
                                        string url = HttpUtility.UrlDecode(m.Value.Replace("so.addVariable(\"file\", \"", "").Replace("\");\n", ""));
                                        LINK_STRUCT ls = new LINK_STRUCT(url, ((LINK_STRUCT)lstPageLinks.SelectedItem).Name, ".flv");
                                        if (!IfExistsInTheList(lstLinks, url))
                                            lstLinks.Items.Add(ls);

                                        // These links go into both the list and the Trailer, each
                                        // with its own duplicate check.
                                        AddToTrailerLinks(ls);
                                    }
                                    else if (j == 1)
                                    {
                                        if (!IfExistsInTheList(lstLinks, m.Value.Replace("<PARAM NAME=\"src\" VALUE=\"", "").Replace("\"", "")))
                                        {
                                            string src = m.Value.Replace("<PARAM NAME=\"src\" VALUE=\"", "").Replace("\"", "");
                                            lstLinks.Items.Add(new LINK_STRUCT(src, src, ""));
                                        }
                                    }
                                    else if (j == 2)
                                    {
                                        string qtUrl = m.Groups[1].Value.Replace("'", "");
                                        LINK_STRUCT qtLs = new LINK_STRUCT(qtUrl, qtUrl, "");
                                        if (!IfExistsInTheList(lstLinks, qtUrl))
                                            lstLinks.Items.Add(qtLs);
                                        AddToTrailerLinks(qtLs);
                                    }
                                }
                                // Leaving the for loop here is what makes the first matching
                                // pattern win.
                                break;
                            }
                            if (j >= 3)
                                break;
                        }
                    }

                    lstLinks.ValueMember = "Link";
                    lstLinks.DisplayMember = "Name";
                    break;
            }
        }

        /// <summary>
        /// Adds a link to the Trailer only when FindIfLinksExists reports no entry with the same
        /// link, name and extension. The Trailer is handed to TrailerCollection.theCache after
        /// every such addition. A null link or no Trailer does nothing.
        /// </summary>
        private void AddToTrailerLinks(LINK_STRUCT _ls)
        {
            if (_ls == null || trailer == null)
                return;
            if (!trailer.FindIfLinksExists(_ls.Link, _ls.Name, _ls.Ext))
            {
                trailer.links.Add(_ls);
                TrailerCollection.theCache.Add(trailer);
            }
        }

        /// <summary>
        /// Same as the overload above, but builds the LINK_STRUCT from its parts.
        /// </summary>
        private void AddToTrailerLinks(string url, string name, string ext)
        {
            if (trailer == null)
                return;
            if (!trailer.FindIfLinksExists(url, name, ext))
            {
                trailer.links.Add(new LINK_STRUCT(url, name,ext));
                TrailerCollection.theCache.Add(trailer);
            }
        }

        private bool IfExistsInTheList(ListBox lb, string what)
        {
            for (int i = 0; i < lb.Items.Count; i++)
            {
                if ((((LINK_STRUCT)lb.Items[i]).Link).ToString().ToLower() == what.ToLower())
                    return true;
            }
            return false;
        }

        private void cmdDownload_Click(object sender, System.EventArgs e)
        {
            StartWithDirectLink();
        }

        private string _strCurrentDownloadURL = null;

        /// <summary>
        /// Starts a download in the CHECK_MOVIE phase on a fresh WebClient, which replaces wcCheck
        /// for all later downloads. The new client gets the same two handlers, so completion still
        /// runs through CheckDownloadFileCompleted. A null address does nothing.
        /// </summary>
        private void CheckMovie(string _url)
        {
            if (_url != null)
            {
                _strCurrentDownloadURL = _url;
                string currentPath = Path.GetFullPath(CWebBehavior.CurrentBehavior.GetTempFolder());

                cmdSearch.Enabled = false;
                cmdCancel.Enabled = true;
                cmdDownload.Enabled = false;
                currentPhase = CURRENT_PHASE.CHECK_MOVIE;
                try
                {
                    wcCheck = new WebClient();
                    wcCheck.DownloadFileCompleted += new AsyncCompletedEventHandler(this.CheckDownloadFileCompleted);
                    wcCheck.DownloadProgressChanged += new DownloadProgressChangedEventHandler(this.CheckDownloadProgressChanged);

                    CommonFunctions.ArrangeAuthontication(wcCheck, myProxy);
                    wcCheck.DownloadFileAsync(new System.Uri(_url), currentPath + "\\" + FileSystem.StablizeFileName(FileSystem.ExtractFileName(_url, "/")));
                }
                catch
                {
                    // Any exception while building the Uri or starting the download restores the
                    // idle button state after the message.
                    MessageBox.Show(Localization.GetResourceString((3)));
                    cmdSearch.Enabled = true;
                    cmdCancel.Enabled = false;
                    cmdDownload.Enabled = true;
                }
            }
        }

        public frmIMDBLinks()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // The field-initialized client needs these handlers before Start or a list selection
            // can use it; CheckMovie attaches them again to its own client.
            wcCheck.DownloadFileCompleted += new AsyncCompletedEventHandler(this.CheckDownloadFileCompleted);
            wcCheck.DownloadProgressChanged += new DownloadProgressChangedEventHandler(this.CheckDownloadProgressChanged);
        }

        /// <summary>
        /// Cancel current process of gettting status information
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdCancel_Click(object sender, System.EventArgs e)
        {
            // If a download is pending, CancelAsync makes the client raise its completed event
            // with Cancelled set. CheckDownloadFileCompleted therefore still runs, disables Cancel
            // and may parse whatever file is present.
            formCanceled = true;
            wcCheck.CancelAsync();
            cmdSearch.Enabled = true;
            cmdDownload.Enabled = true;
        }

        private void cmdStartDownload_Click(object sender, System.EventArgs e)
        {
        }

        private void txtURLToGet_TextChanged(object sender, System.EventArgs e)
        {
        }

        private void frmMain_Load(object sender, System.EventArgs e)
        {
            // Only direct children of the form are localized, each non-blank Tag parsed as a
            // resource number; a non-numeric Tag throws FormatException. The form's own Tag is not
            // used here.
            foreach (Control c in this.Controls)
            {
                if (c.Tag != null && c.Tag.ToString().Trim() != "")
                {
                    c.Text = Localization.GetResourceString(int.Parse(c.Tag.ToString()));
                }
            }
        }

        private void cmdSearch_Click(object sender, EventArgs e)
        {
            Start();
        }

        public void Start()
        {
            // Set before the download starts because the completion handler reads it to choose how
            // to parse the file.
            currentPhase = CURRENT_PHASE.CHECK_LINKS;
            cmdCancel.Enabled = true;
            cmdDownload.Enabled = false;
            cmdSearch.Enabled = false;
            string currentPath = Path.GetFullPath(CWebBehavior.CurrentBehavior.GetTempFolder());
            try
            {
                while (txtURLToGet.Text.Length > 0 && txtURLToGet.Text.Substring(txtURLToGet.Text.Length - 1, 1) == "/")
                    txtURLToGet.Text = txtURLToGet.Text.Substring(0, txtURLToGet.Text.Length - 1);

                // Both helpers configure the client before each download.
                CommonFunctions.ArrangeAuthontication(wcCheck, myProxy);
                CWebBehavior.CurrentBehavior.ArrangeWebClient(wcCheck);

                currentDownloadedURL = txtURLToGet.Text;
                // Any earlier copy is deleted so the completion handler's File.Exists check cannot
                // pick up a stale file.
                if (File.Exists(currentPath + "\\" + FileSystem.StablizeFileName(FileSystem.ExtractFileName(txtURLToGet.Text, "/"))))
                    File.Delete(currentPath + "\\" + FileSystem.StablizeFileName(FileSystem.ExtractFileName(txtURLToGet.Text, "/")));
                wcCheck.DownloadFileAsync(new System.Uri(txtURLToGet.Text),
                    currentPath + "\\" + FileSystem.StablizeFileName(FileSystem.ExtractFileName(txtURLToGet.Text, "/")));

            }
            catch
            {
                // Building the Uri throws for empty or relative text, and starting a second
                // download while the client is busy also throws; either way the buttons return to
                // idle.
                MessageBox.Show(Localization.GetResourceString(3));
                cmdCancel.Enabled = false;
                cmdDownload.Enabled = true;
                cmdSearch.Enabled = true;
            }
        }

        public void StartWithDirectLink()
        {
            // Same sequence as Start, but for txtDirectGetLink in the CHECK_PAGE phase, so the
            // completion handler looks for media links instead of page links.
            currentPhase = CURRENT_PHASE.CHECK_PAGE;
            cmdCancel.Enabled = true;
            cmdDownload.Enabled = false;
            cmdSearch.Enabled = false;
            string currentPath = Path.GetFullPath(CWebBehavior.CurrentBehavior.GetTempFolder());
            try
            {
                while (txtDirectGetLink.Text.Length > 0 && txtDirectGetLink.Text.Substring(txtDirectGetLink.Text.Length - 1, 1) == "/")
                    txtDirectGetLink.Text = txtDirectGetLink.Text.Substring(0, txtDirectGetLink.Text.Length - 1);

                CommonFunctions.ArrangeAuthontication(wcCheck, myProxy);
                CWebBehavior.CurrentBehavior.ArrangeWebClient(wcCheck);
                //delete if exists
                if (File.Exists(currentPath + "\\" + FileSystem.StablizeFileName(FileSystem.ExtractFileName(txtDirectGetLink.Text, "/"))))
                    File.Delete(currentPath + "\\" + FileSystem.StablizeFileName(FileSystem.ExtractFileName(txtDirectGetLink.Text, "/"))); //delete if exists
                currentDownloadedURL = txtDirectGetLink.Text;
                wcCheck.DownloadFileAsync(new System.Uri(txtDirectGetLink.Text),
                    currentPath + "\\" + FileSystem.StablizeFileName(FileSystem.ExtractFileName(txtDirectGetLink.Text, "/")));

            }
            catch
            {
                MessageBox.Show(Localization.GetResourceString(3));
                cmdCancel.Enabled = false;
                cmdDownload.Enabled = true;
                cmdSearch.Enabled = true;
            }
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void cmdClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void lstPageLinks_SelectedIndexChanged(object sender, EventArgs e)
        {
            string currentPath = Path.GetFullPath(CWebBehavior.CurrentBehavior.GetTempFolder());
            // A null selection, as when the list is cleared, starts nothing.
            if (lstPageLinks.SelectedItem != null)
            {
                // The chosen link is copied into txtDirectGetLink because the completion handler
                // rebuilds the file path from that box. Unlike StartWithDirectLink, no trailing
                // slashes are trimmed.
                txtDirectGetLink.Text = ((LINK_STRUCT)lstPageLinks.SelectedItem).Link;
                cmdCancel.Enabled = true;
                cmdDownload.Enabled = false;
                cmdSearch.Enabled = false;
                currentPhase = CURRENT_PHASE.CHECK_PAGE;
                try
                {
                    CommonFunctions.ArrangeAuthontication(wcCheck, myProxy);
                    CWebBehavior.CurrentBehavior.ArrangeWebClient(wcCheck);
                    if (File.Exists(currentPath + "\\" + FileSystem.StablizeFileName(FileSystem.ExtractFileName(txtDirectGetLink.Text, "/"))))
                        File.Delete(currentPath + "\\" + FileSystem.StablizeFileName(FileSystem.ExtractFileName(txtDirectGetLink.Text, "/"))); //delete if exists
                    currentDownloadedURL = txtDirectGetLink.Text;
                    wcCheck.DownloadFileAsync(new System.Uri(txtDirectGetLink.Text),
                        currentPath + "\\" + FileSystem.StablizeFileName(FileSystem.ExtractFileName(txtDirectGetLink.Text, "/")));

                }
                catch
                {
                    MessageBox.Show(Localization.GetResourceString(3));
                    cmdCancel.Enabled = false;
                    cmdDownload.Enabled = true;
                    cmdSearch.Enabled = true;
                }
            }

        }

        private void txtDownloadLinks_TextChanged(object sender, EventArgs e)
        {
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the component container is released here, and only when called through Dispose
            // rather than from a finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmIMDBLinks));
            this.txtDirectGetLink = new System.Windows.Forms.TextBox();
            this.cmdDownload = new System.Windows.Forms.Button();
            this.lstLinks = new System.Windows.Forms.ListBox();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lblStatus = new System.Windows.Forms.Label();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.cmdSearch = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.lstPageLinks = new System.Windows.Forms.ListBox();
            this.txtURLToGet = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cmdClose = new System.Windows.Forms.Button();
            this.cmdOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtDirectGetLink
            // 
            this.txtDirectGetLink.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDirectGetLink.Location = new System.Drawing.Point(1, 186);
            this.txtDirectGetLink.Name = "txtDirectGetLink";
            this.txtDirectGetLink.Size = new System.Drawing.Size(368, 20);
            this.txtDirectGetLink.TabIndex = 0;
            this.txtDirectGetLink.Visible = false;
            this.txtDirectGetLink.TextChanged += new System.EventHandler(this.txtURLToGet_TextChanged);
            // 
            // cmdDownload
            // 
            this.cmdDownload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdDownload.Location = new System.Drawing.Point(375, 186);
            this.cmdDownload.Name = "cmdDownload";
            this.cmdDownload.Size = new System.Drawing.Size(64, 20);
            this.cmdDownload.TabIndex = 1;
            this.cmdDownload.Tag = "7";
            this.cmdDownload.Text = "GET";
            this.cmdDownload.UseVisualStyleBackColor = true;
            this.cmdDownload.Visible = false;
            this.cmdDownload.Click += new System.EventHandler(this.cmdDownload_Click);
            // 
            // lstLinks
            // 
            this.lstLinks.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lstLinks.FormattingEnabled = true;
            this.lstLinks.Location = new System.Drawing.Point(0, 194);
            this.lstLinks.Name = "lstLinks";
            this.lstLinks.Size = new System.Drawing.Size(435, 212);
            this.lstLinks.TabIndex = 2;
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCancel.Enabled = false;
            this.cmdCancel.Location = new System.Drawing.Point(286, 446);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 14;
            this.cmdCancel.Tag = "8";
            this.cmdCancel.Text = "cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar1.Location = new System.Drawing.Point(0, 417);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(439, 23);
            this.progressBar1.TabIndex = 12;
            // 
            // lblStatus
            // 
            this.lblStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStatus.Location = new System.Drawing.Point(1, 476);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(438, 23);
            this.lblStatus.TabIndex = 15;
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cmdSearch
            // 
            this.cmdSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdSearch.Location = new System.Drawing.Point(378, 12);
            this.cmdSearch.Name = "cmdSearch";
            this.cmdSearch.Size = new System.Drawing.Size(61, 23);
            this.cmdSearch.TabIndex = 27;
            this.cmdSearch.Tag = "117";
            this.cmdSearch.Text = "Search";
            this.cmdSearch.UseVisualStyleBackColor = true;
            this.cmdSearch.Click += new System.EventHandler(this.cmdSearch_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(-2, 38);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 13);
            this.label3.TabIndex = 26;
            this.label3.Tag = "186";
            this.label3.Text = "Links In Page";
            // 
            // lstPageLinks
            // 
            this.lstPageLinks.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lstPageLinks.FormattingEnabled = true;
            this.lstPageLinks.Location = new System.Drawing.Point(0, 54);
            this.lstPageLinks.Name = "lstPageLinks";
            this.lstPageLinks.Size = new System.Drawing.Size(439, 121);
            this.lstPageLinks.TabIndex = 25;
            this.lstPageLinks.SelectedIndexChanged += new System.EventHandler(this.lstPageLinks_SelectedIndexChanged);
            // 
            // txtURLToGet
            // 
            this.txtURLToGet.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtURLToGet.Location = new System.Drawing.Point(0, 12);
            this.txtURLToGet.Name = "txtURLToGet";
            this.txtURLToGet.Size = new System.Drawing.Size(372, 20);
            this.txtURLToGet.TabIndex = 24;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(1, 178);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(46, 13);
            this.label4.TabIndex = 29;
            this.label4.Tag = "187";
            this.label4.Text = "All Links";
            // 
            // cmdClose
            // 
            this.cmdClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdClose.Location = new System.Drawing.Point(205, 446);
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.Size = new System.Drawing.Size(75, 23);
            this.cmdClose.TabIndex = 32;
            this.cmdClose.Tag = "185";
            this.cmdClose.Text = "&Close";
            this.cmdClose.UseVisualStyleBackColor = true;
            this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
            // 
            // cmdOk
            // 
            this.cmdOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdOk.Location = new System.Drawing.Point(364, 446);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new System.Drawing.Size(75, 23);
            this.cmdOk.TabIndex = 31;
            this.cmdOk.Tag = "6";
            this.cmdOk.Text = "OK";
            this.cmdOk.UseVisualStyleBackColor = true;
            this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
            // 
            // frmIMDBLinks
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(447, 503);
            this.Controls.Add(this.cmdClose);
            this.Controls.Add(this.cmdOk);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cmdSearch);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lstPageLinks);
            this.Controls.Add(this.txtURLToGet);
            this.Controls.Add(this.lstLinks);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.cmdDownload);
            this.Controls.Add(this.txtDirectGetLink);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(455, 530);
            this.Name = "frmIMDBLinks";
            this.Tag = "184";
            this.Text = "Videos In This Link";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
