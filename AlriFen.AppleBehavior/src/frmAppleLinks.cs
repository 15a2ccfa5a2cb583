/*
 * Lets the user go from a page URL down to single movie links, using one WebClient (wcCheck) that
 * downloads each page or file into the parent's temp folder and one completion handler that parses
 * it. The handler picks its parse by currentPhase. CHECK_LINKS fills lstPageLinks and lstLinks
 * from a page's links, CHECK_PAGE pulls .mov or .m4v links from a page or XML feed into lstLinks,
 * and CHECK_MOVIE lists names from a movie file in sltIns. Each method that starts a download sets
 * currentPhase and currentDownloadedURL first, and the two list handlers that start downloads
 * ignore a pick while wcCheck.IsBusy. Found media links go into lstExtraLinks and, through
 * AddToTrailerLinks, into the Trailer and the parent's cache, while txtLink and FormCanceled carry
 * the outcome once the form closes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;

using AlriFen.Common.WindowsForms;
using AlriFen.DUSystem;
using AlriFen.Events;
using AlriFen.Extension;
using AlriFen.Localization;

using HtmlAgilityPack;
using HtmlAgilityPack.Extension;


namespace AlriFen
{
    /// <summary>
    /// Summary description for frmAppleLinks.
    /// </summary>
    public partial class frmAppleLinks : Form
    {
        /// <summary>
        /// URL of the download wcCheck is running now. ArrangeProgress reads it to decide whether
        /// the file being fetched is itself a media link.
        /// </summary>
        private string currentDownloadedURL = "";
        /// <summary>
        /// One client serves every download in the form. Its completed and progress handlers are
        /// attached once in the constructor, and DownloadFileAsync throws while it is still busy,
        /// which the start methods' catch blocks absorb.
        /// </summary>
        System.Net.WebClient wcCheck = new System.Net.WebClient();
        /// <summary>
        /// Links found here are added to this object's Links. When it is null, LoadLinksList and
        /// AddToTrailerLinks do nothing.
        /// </summary>
        public Trailer Trailer { get; set; }
        /// <summary>
        /// Chooses the parsing branch in CheckDownloadFileCompleted and whether ArrangeProgress may
        /// stop a download early. Each method that starts wcCheck sets it first.
        /// </summary>
        private CURRENT_PHASE currentPhase = CURRENT_PHASE.CHECK_LINKS;
        /// <summary>
        /// Passed to SystemEvents.OnArrangeAuthontication before each download. Nothing in this
        /// class assigns it, so here it stays null.
        /// </summary>
        System.Net.WebProxy myProxy = null;

        /// <summary>
        /// Copies the Trailer's known links into lstExtraLinks, so links found in earlier sessions
        /// show up again.
        /// </summary>
        public void LoadLinksList()
        {
            if (null == Trailer)
                return;

            for (int i = 0; i < Trailer.Links.Count; i++)
            {
                // AddToListIfNotAdded skips entries the list already holds, so calling this twice
                // adds nothing new.
                SystemUtility.AddToListIfNotAdded(lstExtraLinks, Trailer.Links[i].Link);
            }
        }

        /// <summary>
        /// Its ParentBehavior supplies the temp folder, the web client setup and the cache that
        /// AddToTrailerLinks writes to.
        /// </summary>
        private AppleLinkExtractor _ParentLinkExtractor;
        public AppleLinkExtractor ParentLinkExtractor
        {
            get
            {
                return _ParentLinkExtractor;
            }
            set
            {
                _ParentLinkExtractor = value;
            }
        }

        /// <summary>
        /// True when the form closed without a chosen link. Escape, both cancel buttons and
        /// FormClosing set it, and Load, cmdOk and a double-click in lstExtraLinks clear it.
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
        bool formCanceled = false;
        /// <summary>
        /// The handlers are attached here only once, because the same wcCheck is reused for every
        /// later download.
        /// </summary>
        public frmAppleLinks(AppleLinkExtractor _parent)
        {
            _ParentLinkExtractor = _parent;

            InitializeComponent();

            Utility.ArrangeAllResources(this);

            wcCheck.DownloadFileCompleted += CheckDownloadFileCompleted;
            wcCheck.DownloadProgressChanged += CheckDownloadProgressChanged;

            // FormClosing turns any close without UserSelected into a cancel.
            this.FormClosing += frmAppleLinks_FormClosing;
        }

        /// <summary>
        /// KeyPreview lets the form see these keys first. Clearing the selection fires
        /// lstLinks_SelectedIndexChanged, which does nothing when SelectedItem is null. Escape
        /// cancels a running check download, whose completion would read that selection.
        /// </summary>
        void frmAppleLinks_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                wcCheck.CancelAsync();
                lstLinks.SelectedIndex = -1;
                this.FormCanceled = true;
                this.Close();
            }
            // Return closes the form as a choice only when lstLinks has a selection. Otherwise the
            // key does nothing here.
            if (e.KeyCode == Keys.Return && lstLinks.SelectedItem != null)
            {
                this.UserSelected = true;
                this.Close();
            }
        }

        /// <summary>
        /// Set only by Return, by cmdOk with a selection and by a double-click in lstExtraLinks.
        /// Nothing in this class sets it back to false.
        /// </summary>
        private bool UserSelected { get; set; }

        /// <summary>
        /// Runs on every close path, so cmdOk without a selection still ends canceled. cmdOk clears
        /// formCanceled, Close raises this event, UserSelected is false, and FormCanceled becomes
        /// true again.
        /// </summary>
        void frmAppleLinks_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!UserSelected)
            {
                this.FormCanceled = true;
            }
        }

        /// <summary>
        /// Updates the bar and status label. It also stops a check download once that download
        /// proves to be a large media file rather than a page.
        /// </summary>
        private void ArrangeProgress(DownloadProgressChangedEventArgs e)
        {
            string fStr = String.Empty;
            string lStr = String.Empty;

            try
            {
                // 50000 bytes is the threshold. A response larger than that, either by its
                // announced size or by the bytes received so far, is taken as a file to list
                // rather than a page to parse.
                if (e.TotalBytesToReceive > 50000 || e.BytesReceived > 50000)
                {
                    if (currentDownloadedURL.ExtractFileExtension() != ".xml")
                    {
                        if (currentDownloadedURL.Trim().Substring(currentDownloadedURL.Trim().Length - 4, 1) == "." || currentDownloadedURL.Trim().Substring(currentDownloadedURL.Trim().Length - 5) == ".")
                        {
                            // CHECK_PAGE and DOWNLOAD_MOVIE downloads are never cut short here.
                            if (currentPhase == CURRENT_PHASE.CHECK_LINKS ||
                                currentPhase == CURRENT_PHASE.CHECK_MOVIE ||
                                currentPhase == CURRENT_PHASE.NONE)
                            {
                                AddToTrailerLinks(currentDownloadedURL, currentDownloadedURL.ExtractFileName(), currentDownloadedURL.ExtractFileExtension(), "");
                                SystemUtility.AddToListIfNotAdded(lstExtraLinks, currentDownloadedURL);

                                // The link is already recorded. Cancelling makes
                                // CheckDownloadFileCompleted see Cancelled and return before it
                                // parses the partial file.
                                wcCheck.CancelAsync();
                            }
                        }
                    }
                }

                progressBar1.Minimum = 0;

                // WebClient reports -1 when the size is unknown. The maximum then tracks the bytes
                // received, so the bar shows as full.
                if (e.TotalBytesToReceive == -1)
                {
                    progressBar1.Maximum = (int)e.BytesReceived;
                }
                else
                {
                    progressBar1.Maximum = (int)e.TotalBytesToReceive;
                }

                progressBar1.Value = (int)e.BytesReceived;

                // Example: 51200 bytes received gives "50.00  KB".
                decimal current = (decimal)e.BytesReceived / 1024;
                fStr = current.ToString("#,##0.00") + "  KB";
                lStr = ((decimal)e.TotalBytesToReceive / 1024).ToString("#,##0.00") + "  KB";
            }
            catch { }

            // lStr is empty only when an exception stopped the try block before its last line.
            // Then only the received amount is shown, and that may be empty too.
            if (lStr.Trim() != String.Empty)
            {
                lblStatus.Text = fStr + " / " + lStr;
            }
            else
            {
                lblStatus.Text = fStr;
            }
        }

        private void CheckDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            ArrangeProgress(e);
        }

        #region Trailers
        /// <summary>
        /// Adds the link only when Trailer does not already hold one with this url, name and
        /// extension. Only then is the Trailer added to the parent's cache. A null Trailer makes
        /// this a no-op.
        /// </summary>
        private void AddToTrailerLinks(string url, string name, string ext, string type)
        {
            if (Trailer != null)
            {
                if (!Trailer.FindIfLinksExists(url, name, ext))
                {
                    Trailer.Links.Add(new LinkStruct(url, name, ext, type, Trailer));
                    ParentLinkExtractor.ParentBehavior.theCache.Add(Trailer);
                }
            }
        }
        #endregion

        /// <summary>
        /// Single completion handler for all wcCheck downloads. By currentPhase, it rebuilds lists
        /// from the temp file that the started download wrote.
        /// </summary>
        private void CheckDownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // The buttons are restored before any early return, so the form is usable again after
            // an error or a cancel.
            cmdCancel.Enabled = false;
            cmdDownload.Enabled = true;
            cmdSearch.Enabled = true;

            try
            {
                // On error, the inner exception's message is shown when there is one, and nothing
                // is parsed.
                if (e.Error != null)
                {
                    if (e.Error.InnerException != null)
                    {
                        lblStatus.Text = e.Error.InnerException.Message;
                    }
                    else
                    {
                        lblStatus.Text = e.Error.Message;
                    }
                    return;
                }
                // Both outcomes show the same translated message, key "1".
                if (e.Cancelled)
                {
                    lblStatus.Text = LanguageDictionary.Instance.GetTranslationFromKey("1");
                }
                else
                {
                    lblStatus.Text = LanguageDictionary.Instance.GetTranslationFromKey("1");
                }
            }
            catch { }

            // A cancelled download, including one stopped by ArrangeProgress, leaves its partial
            // file unparsed.
            if (e.Cancelled) return;

            string thePage = "";
            string regexString = "";
            Regex regex = null;
            MatchCollection matches;
            // The downloaded file lies in this folder under the last "/" segment of its URL,
            // passed through StablizeFileName. The start methods gave DownloadFileAsync this same
            // name.
            string tempPath = Path.GetFullPath(ParentLinkExtractor.ParentBehavior.GetTempFolder());

            switch (currentPhase)
            {
                // Page from txtURLToGet, started by Start.
                case CURRENT_PHASE.CHECK_LINKS:
                    if (File.Exists(tempPath + "\\" + FileSystem.ExtractFileName(txtURLToGet.Text, "/").StablizeFileName()))
                    {
                        // A file over 30000000 bytes is parsed only after the user agrees. A file
                        // of exactly 30000000 bytes matches neither this test nor the one below,
                        // so it is not parsed.
                        if (FileSystem.GetFileSize(tempPath + "\\" + FileSystem.ExtractFileName(txtURLToGet.Text, "/").StablizeFileName()) > 30000000)
                        {
                            if (MessageBox.Show(LanguageDictionary.Instance.GetStringTranslation("File size is bigger than 30MB, continue?"), "AlriFen", MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                // The page is read as UTF-8, whatever encoding it declares.
                                thePage = File.ReadAllText(tempPath + "\\" + FileSystem.ExtractFileName(txtURLToGet.Text, "/").StablizeFileName(), System.Text.Encoding.GetEncoding("UTF-8"));

                                HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
                                doc.LoadHtml(thePage);

                                // Each string in linkDoc.All is sorted below into lstPageLinks or
                                // lstExtraLinks, and CheckPage then takes the .mov ones for
                                // lstLinks. lstPageLinks is cleared first, so it shows only this
                                // page.
                                DocumentWithLinks linkDoc = new DocumentWithLinks(doc);
                                lstPageLinks.Items.Clear();
                                if (linkDoc.All.Count > 0)
                                {
                                    foreach (string s in linkDoc.All)
                                    {
                                        string ext = Path.GetExtension(s);

                                        // Empty links are dropped, and so are .js, .css, .jpg,
                                        // .png and .gif links, compared without regard to case.
                                        if (!string.IsNullOrEmpty(s) &&
                                            string.Compare(ext, ".js", true, Utility.EnglishCulture) != 0 &&
                                            string.Compare(ext, ".css", true, Utility.EnglishCulture) != 0 &&
                                            string.Compare(ext, ".jpg", true, Utility.EnglishCulture) != 0 &&
                                            string.Compare(ext, ".png", true, Utility.EnglishCulture) != 0 &&
                                            string.Compare(ext, ".gif", true, Utility.EnglishCulture) != 0)
                                        {
                                            try
                                            {
                                                if (s.Trim().IndexOf("/trailers") != -1)
                                                {
                                                    if (s.Trim().Substring(0, 9) == "/trailers")
                                                    {
                                                        lstPageLinks.Items.Add("http://www.apple.com" + s);
                                                    }
                                                    else
                                                    {
                                                        lstPageLinks.Items.Add(s);
                                                    }
                                                }
                                                else if (s.Trim().IndexOf("http://") != -1)
                                                {
                                                    // A link that holds "http://" after its start is
                                                    // appended to the page's folder path when the page
                                                    // URL contains ".htm"; an absolute link is kept.
                                                    if (txtURLToGet.Text.IndexOf(".htm") != -1 && s.Trim().IndexOf("http://") != 0)
                                                    {
                                                        lstPageLinks.Items.Add(FileSystem.ExtractFilePath(txtURLToGet.Text, "/") + s);
                                                    }
                                                    else
                                                    {
                                                        // An absolute link ending in .zip, .rar, .gz, .avi,
                                                        // .wmv or .asf is recorded as a finished media link.
                                                        // Any other absolute link goes to lstPageLinks for
                                                        // further browsing, without duplicates.
                                                        string st = FileSystem.ExtractFileExtension(s, "/");
                                                        if (st == ".zip" || st == ".rar" || st == ".gz" || st == ".avi" || st == ".wmv" || st == ".asf")
                                                        {
                                                            AddToTrailerLinks(s, s.ExtractFileName(), s.ExtractFileExtension(), "");
                                                            SystemUtility.AddToListIfNotAdded(lstExtraLinks, s);
                                                        }
                                                        else
                                                        {
                                                            SystemUtility.AddToListIfNotAdded(lstPageLinks, s);
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    if (txtURLToGet.Text.Trim().Substring(txtURLToGet.Text.Trim().Length - 1) != "/")
                                                    {
                                                        lstPageLinks.Items.Add(txtURLToGet.Text.Trim() + (s.Trim().Substring(0, 1) != "/" ? "/" + s : s));
                                                    }
                                                    else
                                                    {
                                                        lstPageLinks.Items.Add(txtURLToGet.Text.Trim() + s);
                                                    }
                                                }
                                            }
                                            catch { }
                                        }
                                    }
                                }
                                // CheckPage gets the raw strings, so lstLinks receives .mov links
                                // as linkDoc gives them, without the joining done above.
                                CheckPage(linkDoc.All);
                            }
                        }
                        else if (FileSystem.GetFileSize(tempPath + "\\" + FileSystem.ExtractFileName(txtURLToGet.Text, "/").StablizeFileName()) < 30000000)
                        {
                            // Same sorting as in the prompted branch above, for files under
                            // 30000000 bytes.
                            thePage = File.ReadAllText(tempPath + "\\" + FileSystem.ExtractFileName(txtURLToGet.Text, "/").StablizeFileName(), System.Text.Encoding.GetEncoding("UTF-8"));

                            HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
                            doc.LoadHtml(thePage);

                            DocumentWithLinks linkDoc = new DocumentWithLinks(doc);
                            lstPageLinks.Items.Clear();
                            if (linkDoc.All.Count > 0)
                            {
                                foreach (string s in linkDoc.All)
                                {
                                    string ext = Path.GetExtension(s);

                                    if (!string.IsNullOrEmpty(s) &&
                                        string.Compare(ext, ".js", true, Utility.EnglishCulture) != 0 &&
                                        string.Compare(ext, ".css", true, Utility.EnglishCulture) != 0 &&
                                        string.Compare(ext, ".jpg", true, Utility.EnglishCulture) != 0 &&
                                        string.Compare(ext, ".png", true, Utility.EnglishCulture) != 0 &&
                                        string.Compare(ext, ".gif", true, Utility.EnglishCulture) != 0)
                                    {
                                        try
                                        {
                                            if (s.Trim().IndexOf("/trailers") != -1)
                                            {
                                                if (s.Trim().Substring(0, 9) == "/trailers")
                                                {
                                                    lstPageLinks.Items.Add("http://www.apple.com" + s);
                                                }
                                                else
                                                {
                                                    lstPageLinks.Items.Add(s);
                                                }
                                            }
                                            else if (s.Trim().IndexOf("http://") != -1)
                                            {
                                                if (txtURLToGet.Text.IndexOf(".htm") != -1 && s.Trim().IndexOf("http://") != 0)
                                                {
                                                    lstPageLinks.Items.Add(FileSystem.ExtractFilePath(txtURLToGet.Text, "/") + s);
                                                }
                                                else
                                                {
                                                    string st = FileSystem.ExtractFileExtension(s, "/");
                                                    if (st == ".zip" || st == ".rar" || st == ".gz" || st == ".avi" || st == ".wmv" || st == ".asf")
                                                    {
                                                        AddToTrailerLinks(s, s.ExtractFileName(), s.ExtractFileExtension(), "");
                                                        SystemUtility.AddToListIfNotAdded(lstExtraLinks, s);
                                                    }
                                                    else
                                                    {
                                                        SystemUtility.AddToListIfNotAdded(lstPageLinks, s);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                if (txtURLToGet.Text.Trim().Substring(txtURLToGet.Text.Trim().Length - 1) != "/")
                                                {
                                                    lstPageLinks.Items.Add(txtURLToGet.Text.Trim() + (s.Trim().Substring(0, 1) != "/" ? "/" + s : s));
                                                }
                                                else
                                                {
                                                    lstPageLinks.Items.Add(txtURLToGet.Text.Trim() + s);
                                                }
                                            }
                                        }
                                        catch { }
                                    }
                                }
                            }
                            CheckPage(linkDoc.All);
                        }
                    }
                    else
                    {
                        // The expected temp file is missing, so message key "2" is shown.
                        MessageBox.Show(LanguageDictionary.Instance.GetTranslationFromKey("2"));
                    }
                    break;

                // Page or feed from txtDirectGetLink, started by StartWithDirectLink or by a pick
                // in lstPageLinks.
                case CURRENT_PHASE.CHECK_PAGE:
                    if (File.Exists(tempPath + "\\" + FileSystem.ExtractFileName(txtDirectGetLink.Text, "/").StablizeFileName()))
                    {
                        if (FileSystem.GetFileSize(tempPath + "\\" + FileSystem.ExtractFileName(txtDirectGetLink.Text, "/").StablizeFileName()) > 30000000)
                        {
                            if (MessageBox.Show(LanguageDictionary.Instance.GetStringTranslation("File size is bigger than 30MB, continue?"), "AlriFen", MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                thePage = File.ReadAllText(tempPath + "\\" + FileSystem.ExtractFileName(txtDirectGetLink.Text, "/").StablizeFileName(), System.Text.Encoding.GetEncoding("UTF-8"));

                                // An extension that starts with ".xml" marks a feed, which
                                // GetFromITMSXML handles. Anything else is searched as plain text.
                                if (Path.GetExtension(txtDirectGetLink.Text).IndexOf(".xml") == 0)
                                {
                                    GetFromITMSXML(thePage);
                                }
                                else
                                {
                                    regexString = @"http://(?<url>[^\""][^\']*)[.]mov";
                                    try
                                    {
                                        regex = new Regex(regexString, RegexOptions.IgnoreCase);
                                        matches = regex.Matches(thePage);
                                        if (matches.Count != 0)
                                        {
                                            // Matches are added without a duplicate check.
                                            foreach (Match match in matches) lstLinks.Items.Add(match.Value);
                                        }
                                    }
                                    catch { }
                                }
                            }
                        }
                        else if (FileSystem.GetFileSize(tempPath + "\\" + FileSystem.ExtractFileName(txtDirectGetLink.Text, "/").StablizeFileName()) < 30000000)
                        {
                            // Same handling as in the prompted branch above, for files under
                            // 30000000 bytes.
                            thePage = File.ReadAllText(tempPath + "\\" + FileSystem.ExtractFileName(txtDirectGetLink.Text, "/").StablizeFileName(), System.Text.Encoding.GetEncoding("UTF-8"));

                            if (Path.GetExtension(txtDirectGetLink.Text).IndexOf(".xml") == 0)
                            {
                                GetFromITMSXML(thePage);
                            }
                            else
                            {
                                regexString = @"http://(?<url>[^\""][^\']*)[.]mov";
                                try
                                {
                                    regex = new Regex(regexString, RegexOptions.IgnoreCase);
                                    matches = regex.Matches(thePage);
                                    if (matches.Count != 0)
                                    {
                                        foreach (Match match in matches) lstLinks.Items.Add(match.Value);
                                    }
                                }
                                catch { }
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show(LanguageDictionary.Instance.GetTranslationFromKey("2"));
                    }
                    break;

                // Movie file named by lstLinks.SelectedItem, started by
                // lstLinks_SelectedIndexChanged.
                case CURRENT_PHASE.CHECK_MOVIE:
                    if (File.Exists(tempPath + "\\" + FileSystem.ExtractFileName(lstLinks.SelectedItem.ToString(), "/").StablizeFileName()))
                    {
                        if (FileSystem.GetFileSize(tempPath + "\\" + FileSystem.ExtractFileName(lstLinks.SelectedItem.ToString(), "/").StablizeFileName()) > 30000000)
                        {
                            if (MessageBox.Show(LanguageDictionary.Instance.GetStringTranslation("File size is bigger than 30MB, continue?"), "AlriFen", MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                thePage = File.ReadAllText(tempPath + "\\" + FileSystem.ExtractFileName(lstLinks.SelectedItem.ToString(), "/").StablizeFileName(), System.Text.Encoding.GetEncoding("UTF-8"));

                                // The movie file is read as text and searched for "url " plus
                                // three null characters, followed by the shortest run up to
                                // ".mov". sltIns_SelectedIndexChanged treats each hit as a name
                                // inside the selected movie's folder.
                                regexString = @"url \0\0\0(.|\n)*?[.]mov";
                                regex = new Regex(regexString, RegexOptions.IgnoreCase);
                                matches = regex.Matches(thePage);
                                if (matches.Count != 0)
                                {
                                    foreach (Match match in matches)
                                    {
                                        // Substring(8) drops the first eight characters of each
                                        // match, which covers the seven-character "url " and null
                                        // marker.
                                        sltIns.Items.Add(match.Value.Substring(8));
                                    }

                                }
                            }
                        }
                        else if (FileSystem.GetFileSize(tempPath + "\\" + FileSystem.ExtractFileName(lstLinks.SelectedItem.ToString(), "/").StablizeFileName()) < 30000000)
                        {
                            thePage = File.ReadAllText(tempPath + "\\" + FileSystem.ExtractFileName(lstLinks.SelectedItem.ToString(), "/").StablizeFileName(), System.Text.Encoding.GetEncoding("UTF-8"));

                            regexString = @"url \0\0\0(.|\n)*?[.]mov";
                            regex = new Regex(regexString, RegexOptions.IgnoreCase);
                            matches = regex.Matches(thePage);
                            if (matches.Count != 0)
                            {
                                foreach (Match match in matches)
                                {
                                    sltIns.Items.Add(match.Value.Substring(8));
                                }

                            }
                        }
                    }
                    else
                    {

                        // Same missing-file message as in the other phases.
                        MessageBox.Show(LanguageDictionary.Instance.GetTranslationFromKey("2"));
                    }
                    break;
            }
        }

        /// <summary>
        /// Adds to lstLinks, without duplicates, each string whose extension starts with ".mov",
        /// case ignored. Example: "x.mov?y=1" has extension ".mov?y=1" and is kept. Strings with no
        /// extension are skipped.
        /// </summary>
        private void CheckPage(ArrayList matches)
        {
            if (matches.Count != 0)
            {
                foreach (string thisMatch in matches)
                {
                    string movExt = Path.GetExtension(thisMatch);

                    if (!string.IsNullOrEmpty(movExt))
                    {
                        movExt = movExt.ToLower(Utility.EnglishCulture);
                        if (movExt.IndexOf(".mov") == 0)
                        {
                            CommonFunctions.AddToListIfNotAdded(lstLinks, thisMatch);
                        }
                    }
                }
            }
        }

        private void GetFromITMSXML(string incomingData)
        {
            int endOfXML = 0;
            int lastIndex = 0;
            while (lastIndex != -1)
            {
                lastIndex = incomingData.IndexOf("<string>http://", lastIndex);
                if (lastIndex != -1)
                {
                    try
                    {
                        endOfXML = incomingData.IndexOf("</string>", lastIndex);
                        string url = endOfXML != -1 ? incomingData.Substring(lastIndex + 8, endOfXML - lastIndex - 8) : "";
                        // Any exception in this step is swallowed, and the scan moves on to the
                        // next entry.
                        if (url.ExtractFileExtension() == ".mov")
                            SystemUtility.AddToListIfNotAdded(lstLinks, url);
                    }
                    catch { }
                }
                if (lastIndex != -1)
                {
                    // Adding 9 moves past the 9-character "</string>". In the example above, the
                    // next search starts at 31. An entry with no closing tag ends the search.
                    lastIndex = endOfXML != -1 ? endOfXML + 9 : -1;
                }
            }

            GetFromITPSXML(incomingData);
        }

        /// <summary>
        /// Finds each enclosure url value in the text and adds those with extension ".m4v" to
        /// lstLinks, without duplicates.
        /// </summary>
        private void GetFromITPSXML(string incomingData)
        {
            try
            {
                int endOfXML = 0;
                int lastIndex = 0;
                while (lastIndex != -1)
                {
                    string toLookFor = "<enclosure url=\"";
                    lastIndex = incomingData.IndexOf(toLookFor, lastIndex);
                    if (lastIndex != -1)
                    {
                        try
                        {
                            endOfXML = incomingData.IndexOf("\"", lastIndex + toLookFor.Length + 1);
                            string url = endOfXML != -1 ? incomingData.Substring(lastIndex + toLookFor.Length, endOfXML - lastIndex - toLookFor.Length) : "";
                            if (url.ExtractFileExtension() == ".m4v")
                                SystemUtility.AddToListIfNotAdded(lstLinks, url);
                        }
                        catch { }
                    }
                    if (lastIndex != -1)
                    {
                        // Moves the search past the closing quote, so the same enclosure is not
                        // found again. An enclosure with no closing quote ends the search.
                        lastIndex = endOfXML != -1 ? endOfXML + 9 : -1;
                    }
                }
            }
            catch { }
        }

        private void cmdDownload_Click(object sender, EventArgs e)
        {
            StartWithDirectLink();
        }

        /// <summary>
        /// Downloads the page or feed in txtDirectGetLink for CHECK_PAGE parsing. GET and Search
        /// stay disabled and Cancel enabled until the completion handler or the catch below
        /// restores them.
        /// </summary>
        public void StartWithDirectLink()
        {
            currentPhase = CURRENT_PHASE.CHECK_PAGE;
            lstLinks.Items.Clear();
            cmdCancel.Enabled = true;
            cmdDownload.Enabled = false;
            cmdSearch.Enabled = false;
            String tmpdir = Path.GetFullPath(ParentLinkExtractor.ParentBehavior.GetTempFolder());

            try
            {
                // The box is overwritten with the normalized link, because the completion handler
                // reads txtDirectGetLink.Text again to find the temp file.
                txtDirectGetLink.Text = ArrangeAppleLink(txtDirectGetLink.Text);

                while (txtDirectGetLink.Text.Length > 0 && txtDirectGetLink.Text.Substring(txtDirectGetLink.Text.Length - 1, 1) == "/")
                {
                    txtDirectGetLink.Text = txtDirectGetLink.Text.Substring(0, txtDirectGetLink.Text.Length - 1);
                }
                SystemEvents.OnArrangeAuthontication(wcCheck, myProxy);
                this.ParentLinkExtractor.ParentBehavior.ArrangeWebClient(this.wcCheck);

                // An older copy is deleted first, so the file found on completion is the one this
                // download writes.
                if (File.Exists(tmpdir + "\\" + FileSystem.ExtractFileName(txtDirectGetLink.Text, "/").StablizeFileName()))
                {
                    File.Delete(tmpdir + "\\" + FileSystem.ExtractFileName(txtDirectGetLink.Text, "/").StablizeFileName());
                }
                currentDownloadedURL = txtDirectGetLink.Text;
                wcCheck.DownloadFileAsync(new System.Uri(txtDirectGetLink.Text), tmpdir + "\\" + FileSystem.ExtractFileName(txtDirectGetLink.Text, "/").StablizeFileName());
            }
            catch
            {
                // Any failure, such as an invalid URI or a busy wcCheck, shows message key "3" and
                // restores the buttons.
                MessageBox.Show(LanguageDictionary.Instance.GetTranslationFromKey("3"));
                cmdCancel.Enabled = false;
                cmdDownload.Enabled = true;
                cmdSearch.Enabled = true;
            }
        }

        public string ArrangeAppleLink(string urlToGet)
        {
            urlToGet = HttpUtility.UrlDecode(urlToGet.ToLower(Utility.EnglishCulture));
            string ext = Path.GetExtension(urlToGet);
            if (!string.IsNullOrEmpty(ext))
            {
                if (ext.IndexOf(".xml") == 0 && urlToGet.IndexOf("itms://") != -1)
                {
                    return urlToGet.Substring(urlToGet.IndexOf("itms://")).Replace("itms://", "http://");
                }
                else if (ext.IndexOf(".xml") == 0 && urlToGet.IndexOf("itpc://") != -1)
                {
                    return urlToGet.Substring(urlToGet.IndexOf("itpc://")).Replace("itpc://", "http://");
                }
            }
            return urlToGet;
        }

        /// <summary>
        /// Downloads the page in txtURLToGet for CHECK_LINKS parsing. Trimming, client setup,
        /// deletion of the old temp file and error handling work as in StartWithDirectLink, but
        /// ArrangeAppleLink is not applied.
        /// </summary>
        public void Start()
        {
            currentPhase = CURRENT_PHASE.CHECK_LINKS;
            lstLinks.Items.Clear();
            cmdCancel.Enabled = true;
            cmdDownload.Enabled = false;
            cmdSearch.Enabled = false;
            String tmpdir = Path.GetFullPath(ParentLinkExtractor.ParentBehavior.GetTempFolder());

            try
            {
                while (txtURLToGet.Text.Length > 0 && txtURLToGet.Text.Substring(txtURLToGet.Text.Length - 1, 1) == "/")
                {
                    txtURLToGet.Text = txtURLToGet.Text.Substring(0, txtURLToGet.Text.Length - 1);
                }
                SystemEvents.OnArrangeAuthontication(wcCheck, myProxy);
                this.ParentLinkExtractor.ParentBehavior.ArrangeWebClient(this.wcCheck);

                currentDownloadedURL = txtURLToGet.Text;
                if (File.Exists(tmpdir + "\\" + FileSystem.ExtractFileName(txtURLToGet.Text, "/").StablizeFileName()))
                {
                    File.Delete(tmpdir + "\\" + FileSystem.ExtractFileName(txtURLToGet.Text, "/").StablizeFileName());
                }
                wcCheck.DownloadFileAsync(new System.Uri(txtURLToGet.Text), tmpdir + "\\" + FileSystem.ExtractFileName(txtURLToGet.Text, "/").StablizeFileName());
            }
            catch
            {
                MessageBox.Show(LanguageDictionary.Instance.GetTranslationFromKey("3"));
                cmdCancel.Enabled = false;
                cmdDownload.Enabled = true;
                cmdSearch.Enabled = true;
            }
        }

        /// <summary>
        /// Picking a movie link downloads it for CHECK_MOVIE parsing into sltIns. sltIns is cleared
        /// first, so its entries belong to the new pick.
        /// </summary>
        private void lstLinks_SelectedIndexChanged(object sender, EventArgs e)
        {
            String tmpdir = Path.GetFullPath(ParentLinkExtractor.ParentBehavior.GetTempFolder());
            // While a check download runs, a pick is ignored: the running one keeps its phase.
            if (lstLinks.SelectedItem != null && !wcCheck.IsBusy)
            {
                cmdCancel.Enabled = true;
                cmdDownload.Enabled = false;
                cmdSearch.Enabled = false;
                sltIns.Items.Clear();
                currentPhase = CURRENT_PHASE.CHECK_MOVIE;
                try
                {
                    SystemEvents.OnArrangeAuthontication(wcCheck, myProxy);
                    this.ParentLinkExtractor.ParentBehavior.ArrangeWebClient(this.wcCheck);

                    // Recorded so that ArrangeProgress can treat a large movie as a direct media
                    // link and stop the download.
                    currentDownloadedURL = (string)lstLinks.SelectedItem;
                    wcCheck.DownloadFileAsync(new System.Uri((string)lstLinks.SelectedItem), tmpdir + "\\" + FileSystem.ExtractFileName((string)lstLinks.SelectedItem, "/").StablizeFileName());
                }
                catch
                {
                    MessageBox.Show(LanguageDictionary.Instance.GetTranslationFromKey("3"));
                    cmdCancel.Enabled = false;
                    cmdDownload.Enabled = true;
                    cmdSearch.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Joins the selected movie's folder and the picked name into a full link, keeps it in
        /// txtLink, and records it in the Trailer and lstExtraLinks. Clearing sltIns also raises
        /// this event with no selection, and the exception that follows is swallowed.
        /// </summary>
        private void sltIns_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                txtLink.Text = FileSystem.ExtractFilePath((string)lstLinks.SelectedItem, "/") + sltIns.SelectedItem.ToString();

                AddToTrailerLinks(txtLink.Text, FileSystem.ExtractFileName(txtLink.Text, "/"), FileSystem.ExtractFileExtension(txtLink.Text, "/"), "");
                SystemUtility.AddToListIfNotAdded(lstExtraLinks, FileSystem.ExtractFilePath((string)lstLinks.SelectedItem, "/") + sltIns.SelectedItem.ToString());
            }
            catch { }
        }

        /// <summary>
        /// Marks the form canceled and stops the running download. The completion handler then
        /// disables this button. If the form was shown with ShowDialog, the button's DialogResult
        /// of Cancel also closes it.
        /// </summary>
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            this.formCanceled = true;
            wcCheck.CancelAsync();
            cmdDownload.Enabled = true;
            cmdSearch.Enabled = true;
        }

        /// <summary>
        /// Replaces each direct child control's text with the translation keyed by its Tag; the
        /// form's own Tag is not read here. formCanceled is reset for this showing.
        /// </summary>
        private void frmMain_Load(object sender, System.EventArgs e)
        {
            foreach (Control c in this.Controls)
                if (c.Tag != null && c.Tag.ToString().Trim() != "")
                    c.Text = LanguageDictionary.Instance.GetTranslationFromKey(c.Tag.ToString());

            formCanceled = false;
        }

        /// <summary>
        /// With a selection in lstExtraLinks, that link becomes txtLink and the close counts as a
        /// choice. Without one, the close ends canceled through FormClosing.
        /// </summary>
        private void cmdOk_Click(object sender, System.EventArgs e)
        {
            formCanceled = false;
            if (lstExtraLinks.SelectedItem != null)
            {
                this.UserSelected = true;
                txtLink.Text = (string)lstExtraLinks.SelectedItem;
            }
            this.Close();
        }

        /// <summary>
        /// Marks the form canceled and closes it, whatever download is still running.
        /// </summary>
        private void cmdClose_Click(object sender, System.EventArgs e)
        {
            formCanceled = true;
            this.Close();
        }

        /// <summary>
        /// Picking a page link normalizes it into txtDirectGetLink and downloads it for CHECK_PAGE
        /// parsing, as StartWithDirectLink does, after clearing lstLinks.
        /// </summary>
        private void lstPageLinks_SelectedIndexChanged(object sender, EventArgs e)
        {
            String tmpdir = Path.GetFullPath(ParentLinkExtractor.ParentBehavior.GetTempFolder());
            // While a check download runs, a pick is ignored: the running one keeps its phase.
            if (lstPageLinks.SelectedItem != null && !wcCheck.IsBusy)
            {
                // The box must hold the link, because the completion handler builds the temp path
                // from txtDirectGetLink.Text.
                txtDirectGetLink.Text = ArrangeAppleLink(lstPageLinks.SelectedItem.ToString());
                cmdCancel.Enabled = true;
                cmdDownload.Enabled = false;
                cmdSearch.Enabled = false;
                lstLinks.Items.Clear();
                currentPhase = CURRENT_PHASE.CHECK_PAGE;
                try
                {
                    SystemEvents.OnArrangeAuthontication(wcCheck, myProxy);
                    this.ParentLinkExtractor.ParentBehavior.ArrangeWebClient(this.wcCheck);

                    if (File.Exists(tmpdir + "\\" + FileSystem.ExtractFileName(txtDirectGetLink.Text, "/").StablizeFileName()))
                    {
                        File.Delete(tmpdir + "\\" + FileSystem.ExtractFileName(txtDirectGetLink.Text, "/").StablizeFileName());
                    }
                    currentDownloadedURL = txtDirectGetLink.Text;
                    wcCheck.DownloadFileAsync(new System.Uri(txtDirectGetLink.Text), tmpdir + "\\" + FileSystem.ExtractFileName(txtDirectGetLink.Text, "/").StablizeFileName());
                }
                catch
                {
                    MessageBox.Show(LanguageDictionary.Instance.GetTranslationFromKey("3"));
                    cmdCancel.Enabled = false;
                    cmdDownload.Enabled = true;
                    cmdSearch.Enabled = true;
                }
            }
        }

        private void cmdSearch_Click(object sender, EventArgs e)
        {
            Start();
        }

        /// <summary>
        /// A double-click takes the final link. It cancels any running check, puts the link in
        /// txtLink and closes the form as a choice.
        /// </summary>
        private void lstExtraLinks_DoubleClick(object sender, EventArgs e)
        {
            if (lstExtraLinks.SelectedItem != null)
            {
                // DOWNLOAD_MOVIE keeps ArrangeProgress from adding links if progress events still
                // arrive before the cancel takes effect. The completion handler has no branch for
                // this phase.
                currentPhase = CURRENT_PHASE.DOWNLOAD_MOVIE;
                cmdCancel.Enabled = true;
                cmdDownload.Enabled = false;
                cmdSearch.Enabled = true;
                wcCheck.CancelAsync();
                txtLink.Text = lstExtraLinks.SelectedItem.ToString();
                this.UserSelected = true;
                formCanceled = false;
                this.Close();
            }
        }
    }
}
