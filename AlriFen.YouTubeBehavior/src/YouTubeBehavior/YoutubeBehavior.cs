/*
 * Lists YouTube videos for the host's web behavior framework: it picks a feed or search URL for
 * the current RSS_TYPE, can prefix it with the anonymous proxy address from Settings, and once the
 * host reports the page downloaded it parses the saved file into Trailer items, either as RSS XML
 * or, for search and browse pages, through the "YouTube" rules of XMLExtentions. Link extraction
 * is asynchronous: AckquireLink starts a YoutubeLinkExtractor and the result returns through
 * static BehaviourEvents, which this instance raises again with its own data. The URL, file and
 * folder helpers all read currentRSS, and setting CurrentRSS also resets the trailer collection
 * and lays out the shared listing form.
 */
namespace AlriFen.YouTubeBehavior
{
    using AlriFen.Common.WindowsForms;
    using AlriFen.DUSystem;
    using AlriFen.Events;
    using AlriFen.Extension;
    using AlriFen.Localization;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Net;
    using System.Text;
    using System.Web;
    using System.Windows.Forms;
    using System.Xml;

    public class YoutubeBehavior : WebBehavior, IExtension
    {
        /// <summary>
        /// Selects the listing; for the first 18 members its numeric value is the index into
        /// rssfeeds, and its name is the page-type key passed to XMLExtentions.
        /// </summary>
        private YoutubeBehavior.RSS_TYPE currentRSS;
        private YoutubeLinkExtractor extractor;
        /// <summary>
        /// Order must match RSS_TYPE: 11 RSS feeds, then 7 pages whose URLs contain "browse", which
        /// marks them as paged HTML instead of XML. Members from SEARCH onward have no entry here.
        /// </summary>
        private string[] rssfeeds = new string[] {
            "http://youtube.com/rss/global/recently_added.rss", "http://youtube.com/rss/global/recently_featured.rss", "http://youtube.com/rss/global/top_favorites.rss", "http://youtube.com/rss/global/top_rated.rss", "http://youtube.com/rss/global/top_viewed_today.rss", "http://youtube.com/rss/global/top_viewed_week.rss", "http://youtube.com/rss/global/top_viewed_month.rss", "http://youtube.com/rss/global/top_viewed.rss", "http://youtube.com/rss/global/most_discussed_today.rss", "http://youtube.com/rss/global/most_discussed_week.rss", "http://youtube.com/rss/global/most_discussed_month.rss", "http://www.youtube.com/browse?s=mr", "http://www.youtube.com/browse?s=rf", "http://www.youtube.com/browse?s=mf", "http://www.youtube.com/browse?s=tr", "http://www.youtube.com/browse?s=mp", 
            "http://www.youtube.com/browse?s=md", "http://www.youtube.com/browse?s=mrd"
         };
        /// <summary>
        /// Static, so every behavior instance shares one settings control through SettingsCtl.
        /// </summary>
        private static YoutubeSettings _settings;

        public YoutubeBehavior()
        {
            // The event is static, so this handler runs for completions from any extractor in the
            // process, not just this instance's.
            BehaviourEvents.LinkAckquiredFromExtractor += new LinkAckquiredFromExtractorEventHandler(this.extractor_LinkAckquireCompletedEvent);
        }

        /// <summary>
        /// Returns an empty string at once; the link arrives later through
        /// LinkAckquiredFromExtractor. Replacing the field means the handler reads Trailer and
        /// LinkCatched from the newest extractor only.
        /// </summary>
        public override string AckquireLink(string url)
        {
            this.extractor = new YoutubeLinkExtractor();
            this.extractor.ParentBehavior = this;
            this.extractor.Start(url);
            return "";
        }

        /// <summary>
        /// Same asynchronous flow for a trailer; t must be a Trailer or the cast throws
        /// InvalidCastException.
        /// </summary>
        public override string AckquireLink(ITrailer t)
        {
            this.extractor = new YoutubeLinkExtractor();
            this.extractor.ParentBehavior = this;
            this.extractor.Start((Trailer) t);
            return "";
        }

        public override AlriFen.Extension.ITreeNode[] ArrangeToolbar()
        {
            return (AlriFen.Extension.ITreeNode[])(object)XMLExtentions.Instance.ExecuteArrangeToolbar("YouTube", this);
        }

        /// <summary>
        /// Pages are decoded as UTF-8, which is also the encoding GetFromPage uses to read the
        /// saved copy back.
        /// </summary>
        public override void ArrangeWebClient(WebClient wcCheck)
        {
            wcCheck.Encoding = Encoding.GetEncoding("UTF-8");
        }

        /// <summary>
        /// True when the extension rules found paging data in the page; GetNumberOfPage raises
        /// PagingCompleted only in that case.
        /// </summary>
        private bool ArrangeGetPageNumber(WebBehavior _cwebbehavior, string incomingData)
        {
            return XMLExtentions.Instance.ExecuteGetPaging("YouTube", this.currentRSS.ToString(), this, incomingData);
        }

        public override bool CanYouManageThisLink(string _strURL)
        {
            _strURL = _strURL.Trim().ToLower().Replace(" ", "");
            if ((_strURL.StartsWith("http://www.youtube.com") || _strURL.StartsWith("www.youtube.com")) || _strURL.StartsWith("youtube.com") || _strURL.StartsWith("http://youtube.com"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }



        /// <summary>
        /// Nothing to cancel, because GetImage finishes synchronously.
        /// </summary>
        public override void CancelImageGet()
        {
        }

        /// <summary>
        /// The shared control from SettingsCtl, created again if it was disposed.
        /// </summary>
        public System.Windows.Forms.Control[] CreateSettingsView()
        {
            return new Control[] { SettingsCtl as Control };
        }

        public override string CurrentPageTypeName
        {
            get
            {
                return this.currentRSS.ToString();
            }
            set
            {
                // Goes through the CurrentRSS setter, not the field, so the collection and form
                // layout are reset just as for a direct selection.
                this.CurrentRSS = SystemUtility.GetEnumValue<YoutubeBehavior.RSS_TYPE>(value);
            }
        }

        /// <summary>
        /// Forwards only events whose sender is this behavior. The trailer and link are taken
        /// from the most recently started extractor.
        /// </summary>
        private void extractor_LinkAckquireCompletedEvent(object sender, AsyncCompletedEventArgs e)
        {
            // The null check covers an event that arrives before AckquireLink has created any
            // extractor.
            if (object.ReferenceEquals(sender, this) && this.extractor != null)
            {
                BehaviourEvents.OnLinkAcquiredFromBehaviour(new LinkAckquiredFromBehaviourEventArgs(this.extractor.Trailer, this.extractor.LinkCatched, e.Error, e.Cancelled));
            }
        }

        public override string GetCacheFile()
        {
            // Setting the process working directory to the startup folder makes the relative path
            // returned here resolve from there; every folder getter below does the same, which
            // affects all relative file access in the process.
            Environment.CurrentDirectory = Application.StartupPath;
            return "Cache/cachedcls.xml";
        }

        public override string GetCacheFolder()
        {
            Environment.CurrentDirectory = Application.StartupPath;
            return "Cache";
        }

        public override string GetDeletedsFolder()
        {
            Environment.CurrentDirectory = Application.StartupPath;
            return "deleted.xml";
        }

        public override string GetDownloadedsFolder()
        {
            Environment.CurrentDirectory = Application.StartupPath;
            return "downlded.xml";
        }

        public override void GetImage(ITrailer t)
        {
            // No thumbnail is fetched: ImageGot is raised at once with a null image.
            BehaviourEvents.OnImageGot(new ImageGotEventArgs((Trailer) t, null));
        }

        private void GetItem(string incomingData)
        {
            ITrailer niroot = null;

            // The extension rules for the current page type turn one item fragment into a trailer,
            // which is added both to the shown collection and to the cache.
            niroot = XMLExtentions.Instance.ExecuteGetItem("YouTube", this.currentRSS.ToString(), this, incomingData);

            this.ParentCollection.Add(niroot);
            this.theCache.Add(niroot);
        }

        private string[] GetItems(string _strIncomingData)
        {
            return XMLExtentions.Instance.ExecuteGetItems<string[]>("YouTube", this.currentRSS.ToString(), this, _strIncomingData);
        }

        private void GetFromPage()
        {
            // Path is GetSourceDir plus the stabilized GetRssFile name, for SEARCH the Temp folder
            // and the search string.
            string s = File.ReadAllText(this.GetSourceDir() + "/" + FileSystem.StablizeFileName(this.GetRssFile()), Encoding.GetEncoding("UTF-8"));
            string[] itemcollec = this.GetItems(s);
            // Paging is evaluated only when at least one item was parsed, so a page with no items
            // raises no PagingCompleted.
            if (itemcollec.Length != 0)
            {
                foreach (string str2 in itemcollec)
                {
                    this.GetItem(str2);
                }
                this.GetNumberOfPage(s);
            }
        }

        private void GetFromXML()
        {
            XmlDocument document = new XmlDocument();
            // A null resolver keeps Load from fetching external DTDs or entities.
            document.XmlResolver = null;
            try
            {
                // Cleared first; if parsing fails partway, the items added before the failure
                // remain.
                this.ParentCollection.Items.Clear();
                String tstr = File.ReadAllText(this.GetSourceDir() + "/" + FileSystem.StablizeFileName(this.GetRssFile()));
                // Markup characters are swapped for tokens built from "-" and "|" so that
                // HtmlEncode below only escapes the remaining text and leaves the tags intact.
                tstr = tstr.Replace("<", "----||||----||||----").Replace(">", "----||||----").Replace("\"", "----||||----||||----||||----").Replace("&", "----||||----||||----||||----||||----");
                tstr = HttpUtility.HtmlEncode(tstr);
                // Longest token first: "&" became five "----" groups, and restoring the one-group
                // ">" token first would break it into pieces, so the order must stay from "&" down
                // to ">".
                tstr = tstr.Replace("----||||----||||----||||----||||----", "&").Replace("----||||----||||----||||----", "\"").Replace("----||||----||||----", "<").Replace("----||||----", ">");
                using (MemoryStream stream = new MemoryStream(Encoding.GetEncoding("UTF-8").GetBytes(tstr)))
                {
                    document.Load(stream);
                }

                // Assumes the first child is the XML declaration and the second the rss element,
                // whose first child is the channel; another layout reads the wrong node or throws,
                // which the catch below reports.
                XmlNode node = document.ChildNodes[1];
                XmlNode node2 = node.ChildNodes[0];
                for (int i = 0; i < node2.ChildNodes.Count; i++)
                {
                    XmlNode node3 = node2.ChildNodes[i];
                    // Only item elements become trailers; other children of the channel are
                    // skipped.
                    if (node3.Name == "item")
                    {
                        Trailer t = new Trailer((TrailerCollection)this.ParentCollection, node3);
                        this.ParentCollection.Add(t);
                        this.theCache.Add(t);
                    }
                }
            }
            catch (Exception exception)
            {
                // Errors are shown, not rethrown, so OnPageLoadCompleted still raises its
                // completion event.
                MessageBox.Show((IWin32Window)null, LanguageDictionary.Instance.GetTranslationFromKey("73") + exception.Message);
            }
        }

        private void GetNumberOfPage(string incomingData)
        {
            if (this.ArrangeGetPageNumber(this, incomingData))
            {
                // Reports MovieCount, CurrentFirst and CurrentLast as they stand after the paging
                // rules ran.
                BehaviourEvents.OnPagingCompleted(this, new PagingCompletedEventArgs(base.MovieCount, base.CurrentFirst, base.CurrentLast, null));
            }
        }

        public override string GetMovieFolder()
        {
            Environment.CurrentDirectory = Application.StartupPath;
            return "Movie Clips";
        }

        public override string GetRssFeedFileUrl()
        {
            // Cached listings are read locally, so there is no URL to fetch.
            if (this.currentRSS == YoutubeBehavior.RSS_TYPE.CACHE)
            {
                return "";
            }
            // Feed types index rssfeeds; SEARCH, DELETED and DOWNLOADED fall through to the search
            // URL built from SearchString.
            if (((this.currentRSS != YoutubeBehavior.RSS_TYPE.SEARCH) && (this.currentRSS != YoutubeBehavior.RSS_TYPE.CACHE)) && ((this.currentRSS != YoutubeBehavior.RSS_TYPE.DELETED) && (this.currentRSS != YoutubeBehavior.RSS_TYPE.DOWNLOADED)))
            {
                if (this.GetSafeRssFeed(this.currentRSS).IndexOf("browse") == -1)
                {
                    return this.GetSafeRssFeed(this.currentRSS);
                }
                // Example: WEB_TOP_RATED on page 2 gives its browse entry followed by "&p=2".
                return (this.GetSafeRssFeed(this.currentRSS) + "&p=" + base.CurrentPage);
            }
            // Page 0 or 1 uses the short search form; later pages add the page parameter.
            if ((base.CurrentPage == 1) || (base.CurrentPage == 0))
            {
                return this.GetSafeRssFeed("http://www.youtube.com/results?search_query=" + HttpUtility.UrlEncode(base.SearchString, Encoding.GetEncoding("UTF-8")) + "&search=Search");
            }
            return this.GetSafeRssFeed("http://www.youtube.com/results?search_type=search_videos&search_query=" + HttpUtility.UrlEncode(base.SearchString, Encoding.GetEncoding("UTF-8")) + "&search_sort=&search_category=0&page=" + base.CurrentPage.ToString());
        }

        public override string GetRssFile()
        {
            Environment.CurrentDirectory = Application.StartupPath;
            if (this.currentRSS != YoutubeBehavior.RSS_TYPE.SEARCH)
            {
                // Browse feeds get the same "&p=" page suffix as in GetRssFeedFileUrl before
                // ExtractFileName derives the file name from the URL with "/" as separator.
                return FileSystem.ExtractFileName((this.GetSafeRssFeed(this.currentRSS).IndexOf("browse") != -1) ? (this.GetSafeRssFeed(this.currentRSS) + "&p=" + base.CurrentPage) : this.GetSafeRssFeed(this.currentRSS), "/");
            }
            // Search results are stored under the raw search string; GetFromPage passes it through
            // StablizeFileName before reading.
            return base.SearchString;
        }

        public override string GetSafeRssFeed(string Feed)
        {
            // Example: with proxy address "P" lacking a trailing slash, the setting becomes "P/"
            // and is saved, and feed F is returned as "P/F".
            if (Properties.Settings.Default.UseAnonymousProxy)
            {
                string anonymousProxyAddress = Properties.Settings.Default.AnonymousProxyAddress;
                // The stored setting is corrected and saved, so later calls skip this branch.
                if (!Properties.Settings.Default.AnonymousProxyAddress.EndsWith("/"))
                {
                    Properties.Settings.Default.AnonymousProxyAddress += "/";
                    Properties.Settings.Default.Save();
                    anonymousProxyAddress += "/";
                }
                return anonymousProxyAddress + Feed;
            }
            return Feed;
        }

        public string GetSafeRssFeed(YoutubeBehavior.RSS_TYPE Feed)
        {
            // Uses the enum's numeric value as the rssfeeds index.
            return this.GetSafeRssFeed((int) Feed);
        }

        /// <summary>
        /// With the default 18-entry array, only values 0 to 17 are in range; SEARCH and the
        /// members after it would throw IndexOutOfRangeException.
        /// </summary>
        public string GetSafeRssFeed(int Feed)
        {
            return this.GetSafeRssFeed(this.rssfeeds[Feed]);
        }

        public override string GetSourceDir()
        {
            Environment.CurrentDirectory = Application.StartupPath;
            // Search pages are kept in Temp and everything else in Cache, which is where
            // GetFromPage and GetFromXML read them back.
            if (this.currentRSS != YoutubeBehavior.RSS_TYPE.SEARCH)
            {
                return "Cache";
            }
            return "Temp";
        }

        public override string GetTempFolder()
        {
            Environment.CurrentDirectory = Application.StartupPath;
            return "Temp";
        }

        public override string GetTypeName()
        {
            Environment.CurrentDirectory = Application.StartupPath;
            return "YouTubeBehavior";
        }

        /// <summary>
        /// Reverses GetSafeRssFeed by removing the proxy prefix; the address is given its trailing
        /// slash the same way, so "P/F" becomes "F".
        /// </summary>
        public override string GetUnSafeRssFeed(string Feed)
        {
            if (Properties.Settings.Default.UseAnonymousProxy)
            {
                string anonymousProxyAddress = Properties.Settings.Default.AnonymousProxyAddress;
                if (!Properties.Settings.Default.AnonymousProxyAddress.EndsWith("/"))
                {
                    Properties.Settings.Default.AnonymousProxyAddress += "/";
                    Properties.Settings.Default.Save();
                    anonymousProxyAddress += "/";
                }
                return Feed.Replace(anonymousProxyAddress, "");
            }
            return Feed;
        }

        public override void OnPageLoadCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Parsing happens only on success, but the event below is raised in every case, so
            // listeners also learn of errors and cancellations.
            if ((e.Error == null) && !e.Cancelled)
            {
                // Search and browse pages are HTML handled by the extension rules; all other feeds
                // are parsed as RSS XML.
                if ((this.currentRSS == YoutubeBehavior.RSS_TYPE.SEARCH) || (this.GetRssFeedFileUrl().IndexOf("browse") != -1))
                {
                    this.GetFromPage();
                }
                else
                {
                    this.GetFromXML();
                }
            }
            BehaviourEvents.OnPageLoadCompleted(this, e);
        }

        public void OnFillClipListContextMenu(ContextMenu menu)
        {
        }

        public void OnFillDownloadListContextMenu(ContextMenu menu)
        {
        }

        public void OnFillToolsMenu(ToolStripMenuItem menu)
        {
        }
        

        public override void OnToolBarClick(AlriFen.Extension.ITreeNode Node)
        {
            XMLExtentions.Instance.ExecuteArrangeToolbarClick("YouTube", this, (System.Windows.Forms.TreeNode)Node);
        }

        public void PersistSettings(System.Windows.Forms.Control[] settingsView)
        {
            // The argument is ignored and the bool result is dropped, so failed validation keeps
            // the old settings without telling the caller.
            SettingsCtl.SaveSettings();
        }

        public override void RetrieveClip(ITrailer t, XmlNode def)
        {
            XMLExtentions.Instance.ExecuteRSSRetrieveClip("YouTube", this, t, def);
        }

        public static YoutubeSettings SettingsCtl
        {
            get
            {
                // Re-created when missing or disposed, so callers always get a usable control.
                if (_settings == null || _settings.IsDisposed)
                    _settings = new YoutubeSettings();
                return _settings;
            }
            set { _settings = value; }
        }

        public YoutubeBehavior.RSS_TYPE CurrentRSS
        {
            get
            {
                return this.currentRSS;
            }
            set
            {
                // The field is set first so the GetRssFeedFileUrl calls below see the new type.
                this.currentRSS = value;
                if (value != YoutubeBehavior.RSS_TYPE.CACHE && value != YoutubeBehavior.RSS_TYPE.DELETED && value != YoutubeBehavior.RSS_TYPE.DOWNLOADED)
                {
                    // Live feeds and search get a fresh empty collection; cache, deleted and
                    // downloaded lists keep the current one.
                    base.ParentCollection = new TrailerCollection(this);
                    base.ParentCollection.Items.Clear();
                    AvailableExtentions.CurrentFrmListing.LblMovies.Visible = false;
                    AvailableExtentions.CurrentFrmListing.LblOf.Visible = false;
                    AvailableExtentions.CurrentFrmListing.LblSlash.Visible = false;
                }
                AvailableExtentions.CurrentFrmListing.Imagedownloaderlist.Clear();
                AvailableExtentions.CurrentFrmListing.ImageList1.Images.Clear();
                AvailableExtentions.CurrentFrmListing.TxtSearch.Visible = true;
                AvailableExtentions.CurrentFrmListing.CmdSearch.Visible = true;
                // Cached, stored, search and browse listings place the list right below CboPage.
                // Example: CboPage at Y 30 and 21 high puts the list at Y 51 with height Height
                // minus 51 minus 20.
                if (((this.currentRSS == YoutubeBehavior.RSS_TYPE.CACHE) || (this.currentRSS == YoutubeBehavior.RSS_TYPE.DELETED)) || ((this.currentRSS == YoutubeBehavior.RSS_TYPE.DOWNLOADED) || (this.CurrentRSS == YoutubeBehavior.RSS_TYPE.SEARCH)) || (this.GetRssFeedFileUrl().IndexOf("browse") != -1))
                {
                    // Browse pages are fixed listings, so the search box and button are hidden for
                    // them.
                    if (((this.GetRssFeedFileUrl().IndexOf("browse") != -1) && (this.currentRSS != YoutubeBehavior.RSS_TYPE.CACHE)) && ((this.currentRSS != YoutubeBehavior.RSS_TYPE.DELETED) && (this.currentRSS != YoutubeBehavior.RSS_TYPE.DOWNLOADED)))
                    {
                        AvailableExtentions.CurrentFrmListing.TxtSearch.Visible = false;
                        AvailableExtentions.CurrentFrmListing.CmdSearch.Visible = false;
                    }
                    AvailableExtentions.CurrentFrmListing.Trailers_list.Location = new Point(0, AvailableExtentions.CurrentFrmListing.CboPage.Location.Y + AvailableExtentions.CurrentFrmListing.CboPage.Size.Height);
                    AvailableExtentions.CurrentFrmListing.Trailers_list.Size = new Size(((Form)AvailableExtentions.CurrentFrmListing).Size.Width, (AvailableExtentions.CurrentFrmListing.Height - AvailableExtentions.CurrentFrmListing.CboPage.Location.Y) - AvailableExtentions.CurrentFrmListing.CboPage.Size.Height - 20);
                }
                else
                {
                    // Plain RSS feeds let the list start at the top of the form.
                    AvailableExtentions.CurrentFrmListing.Trailers_list.Location = new Point(0, 0);
                    AvailableExtentions.CurrentFrmListing.Trailers_list.Size = new Size(((Form)AvailableExtentions.CurrentFrmListing).Size.Width - 5, AvailableExtentions.CurrentFrmListing.Height - 0x19);
                }
            }
        }

        /// <summary>
        /// The setter replaces the whole array; its order must still follow RSS_TYPE because
        /// members are used as indexes.
        /// </summary>
        public override string[] RSSFeeds
        {
            get
            {
                return this.rssfeeds;
            }
            set
            {
                this.rssfeeds = value;
            }
        }

        public string Name
        {
            get
            {
                return LanguageDictionary.Instance.GetStringTranslation("YouTube Extension");
            }
        }

        public override string UserFriendlyName
        {
            get
            {
                return LanguageDictionary.Instance.GetStringTranslation("YouTube Videos");
            }
            set
            {
                // The friendly name is fixed; setting it always throws.
                throw new Exception(String.Format(LanguageDictionary.Instance.GetStringTranslation("{0}: The method or operation is not implemented."), "UserFriendlyName - Set"));
            }
        }

        /// <summary>
        /// Members up to WEB_MOST_LINKED index rssfeeds; the last four are special listings handled
        /// by explicit checks in the URL, file and layout code.
        /// </summary>
        public enum RSS_TYPE
        {
            RECENTLY_ADDED,
            RECENTLY_FETURED,
            TOP_FAVORITES,
            TOP_RATED,
            TOP_VIEWED_TODAY,
            TOP_VIEWED_WEEK,
            TOP_VIEWED_MONTH,
            TOP_VIEWED_ALL,
            MOST_DISCUSSED_TODAY,
            MOST_DISCUSSED_WEEK,
            MOST_DISCUSSED_MONTH,
            WEB_RECENTLY_ADDED,
            WEB_RECENTLY_FETURED,
            WEB_TOP_FAVORITES,
            WEB_TOP_RATED,
            WEB_TOP_VIEWED,
            WEB_MOST_DISCUSSED,
            WEB_MOST_LINKED,
            SEARCH,
            CACHE,
            DELETED,
            DOWNLOADED
        }
    }
}
