/*
 * Adapts the generic web behavior to YouTube. It picks a feed, browse page or search URL from the
 * selected RSS_TYPE, and once that URL has been downloaded into Cache or Temp it parses the saved
 * file into the shared ParentCollection. RSS feeds are read as XML here, while browse and search
 * pages are split into items and paging data by the first registered XML extension. CurrentRSS
 * must be set before Refresh or a download, because setting it swaps the listing form's collection
 * and layout and decides every URL and file name. Link lookup goes to a CYoutubeLinkExtractor, and
 * its asynchronous result is re-raised as OnLinkGot.
 */
using System;
using System.Windows.Forms;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Xml;
using System.ComponentModel;
using System.IO;
using System.Web;
using MyDownloader.App.Forms;
using AlriFen.Classes;

namespace AlriFen
{
    /// <summary>
    /// Summary description for CYouTubeBehavior.
    /// </summary>
    public class CYouTubeBehavior : CWebBehavior
    {
        public override string[] RSSFeeds
        {
            get { return rssfeeds; }
            set { rssfeeds = value; }
        }

        /// <summary>
        /// Indexed by (int)RSS_TYPE. The first 11 entries are XML feeds and the next 7 are HTML
        /// browse pages, so their order must match the first 18 enum members; SEARCH and the
        /// members after it have no entry here.
        /// </summary>
        private String[] rssfeeds = new String[] { "http://youtube.com/rss/global/recently_added.rss", 
			"http://youtube.com/rss/global/recently_featured.rss", 
			"http://youtube.com/rss/global/top_favorites.rss", 
			"http://youtube.com/rss/global/top_rated.rss", 
			"http://youtube.com/rss/global/top_viewed_today.rss", 
			"http://youtube.com/rss/global/top_viewed_week.rss", 
			"http://youtube.com/rss/global/top_viewed_month.rss", 
			"http://youtube.com/rss/global/top_viewed.rss", 
			"http://youtube.com/rss/global/most_discussed_today.rss", 
			"http://youtube.com/rss/global/most_discussed_week.rss", 
			"http://youtube.com/rss/global/most_discussed_month.rss", 
			"http://www.youtube.com/browse?s=mr", 
			"http://www.youtube.com/browse?s=rf", 
			"http://www.youtube.com/browse?s=mf", 
			"http://www.youtube.com/browse?s=tr", 
			"http://www.youtube.com/browse?s=mp", 
			"http://www.youtube.com/browse?s=md", 
			"http://www.youtube.com/browse?s=mrd" };
        /// <summary>
        /// Decides every URL, local file name and parser choice in this class; assigning through
        /// CurrentRSS also updates the form.
        /// </summary>
        private RSS_TYPE currentRSS = RSS_TYPE.RECENTLY_ADDED;
        /// <summary>
        /// Holds only the most recent extractor; the completion handler reads its results through
        /// this field.
        /// </summary>
        private CYoutubeLinkExtractor extractor = null;


        /// <summary>
        /// Members before SEARCH map by position to rssfeeds. SEARCH builds a query URL from
        /// SearchString, while CACHE, DELETED and DOWNLOADED show collections kept locally instead
        /// of downloading anything.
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
        /// <summary>
        /// Constuctor of CYouTubeBehavior
        /// </summary>
        public CYouTubeBehavior()
            : base()
        {
            // Folders are relative to the current working directory and match the names returned
            // by GetMovieFolder, GetCacheFolder and GetTempFolder.
            if (!Directory.Exists("Movie Clips"))
            {
                Directory.CreateDirectory("Movie Clips");
            }

            if (!Directory.Exists("Cache"))
            {
                Directory.CreateDirectory("Cache");
            }

            if (!Directory.Exists("Temp"))
            {
                Directory.CreateDirectory("Temp");
            }
        }

        /// <summary>
        /// Get the movie folder
        /// </summary>
        /// <returns></returns>
        public override string GetMovieFolder()
        {
            return "Movie Clips";
        }
        public override string UserFriendlyName
        {
            get { return "YouTube Movie Clips"; }
            // Only reading is supported; any assignment throws.
            set { throw new Exception("UserFriendlyName The method or operation is not implemented."); }
        }

        public override string GetTypeName()
        {
            return "YouTubeBehavior";
        }

        /// <summary>
        /// Get the cache folder
        /// </summary>
        /// <returns></returns>
        public override string GetCacheFolder()
        {
            return "Cache";
        }

        /// <summary>
        /// Get the temporary folder
        /// </summary>
        /// <returns></returns>
        public override string GetTempFolder()
        {
            return "Temp";
        }

        /// <summary>
        /// Set the rss file url or search content
        /// Used in Main frame the determine what to do
        /// </summary>
        public RSS_TYPE CurrentRSS
        {
            get { return currentRSS; }
            set
            {
                currentRSS = value;
                TrailerCollection coll;
                // The three local views reuse the static collections, so their contents survive
                // switching views. Every other type gets a fresh empty collection for the next
                // download to fill, and the paging labels are hidden.
                if (value == RSS_TYPE.CACHE)
                {
                    CommonFunctions.CurrentFrmListing.Trailers = coll = TrailerCollection.theCache;
                    ParentCollection = coll;
                }
                else if (value == RSS_TYPE.DELETED)
                {
                    CommonFunctions.CurrentFrmListing.Trailers = coll = TrailerCollection.DeletedTrailers;
                    ParentCollection = coll;
                }
                else if (value == RSS_TYPE.DOWNLOADED)
                {
                    CommonFunctions.CurrentFrmListing.Trailers = coll = TrailerCollection.DownloadedTrailers;
                    ParentCollection = coll;
                }
                else
                {
                    CommonFunctions.CurrentFrmListing.Trailers = coll = new TrailerCollection();
                    ParentCollection = coll;
                    ParentCollection.items.Clear();
                    CommonFunctions.CurrentFrmListing.LblMovies.Visible = false;
                    CommonFunctions.CurrentFrmListing.LblOf.Visible = false;
                    CommonFunctions.CurrentFrmListing.LblSlash.Visible = false;
                }
                // Thumbnails belong to the previous listing, so both image queues are emptied for
                // every type.
                CommonFunctions.CurrentFrmListing.Imagedownloaderlist.Clear();
                CommonFunctions.CurrentFrmListing.ImageList1.Images.Clear();

                CommonFunctions.CurrentFrmListing.TxtSearch.Visible = true;
                CommonFunctions.CurrentFrmListing.CmdSearch.Visible = true;
                // Search results and browse pages are paged, so the list is placed below the page
                // combo box. Browse pages cannot be searched, so the search box and button are
                // hidden for them. All other views let the list fill the form. GetRssFeedFileUrl
                // here already sees the new currentRSS.
                if (((CurrentRSS == RSS_TYPE.SEARCH) || (GetRssFeedFileUrl().IndexOf("browse") != -1)) && CurrentRSS != RSS_TYPE.CACHE)
                {
                    if (GetRssFeedFileUrl().IndexOf("browse") != -1)
                    {
                        CommonFunctions.CurrentFrmListing.TxtSearch.Visible = false;
                        CommonFunctions.CurrentFrmListing.CmdSearch.Visible = false;
                    }
                    CommonFunctions.CurrentFrmListing.Trailers_list.Location = new Point(0, CommonFunctions.CurrentFrmListing.CboPage.Location.Y + CommonFunctions.CurrentFrmListing.CboPage.Size.Height);
                    CommonFunctions.CurrentFrmListing.Trailers_list.Size = new Size(CommonFunctions.CurrentFrmListing.Size.Width,
                        (CommonFunctions.CurrentFrmListing.Height - CommonFunctions.CurrentFrmListing.CboPage.Location.Y - CommonFunctions.CurrentFrmListing.CboPage.Size.Height - 20));
                }
                else
                {
                    CommonFunctions.CurrentFrmListing.Trailers_list.Location = new Point(0, 0);
                    CommonFunctions.CurrentFrmListing.Trailers_list.Size = new Size(CommonFunctions.CurrentFrmListing.Size.Width - 5, CommonFunctions.CurrentFrmListing.Height - 25);
                }
            }
        }
        /// <summary>
        /// Get the local rss feed file
        /// </summary>
        /// <returns></returns>
        public override string GetRssFile()
        {
            if (currentRSS != RSS_TYPE.SEARCH)
            {
                return FileSystem.ExtractFileName((rssfeeds[(int)currentRSS].IndexOf("browse") != -1 ? rssfeeds[(int)currentRSS] + "&p=" + CurrentPage : rssfeeds[(int)currentRSS]), "/");
            }
            else //currentRSS==RSS_TYPE.SEARCH
            {
                // Search results are stored under the raw search text; the readers pass it through
                // StablizeFileName before opening the file.
                return SearchString;
            }
        }

        /// <summary>
        /// Get the source checking dir
        /// </summary>
        /// <returns></returns>
        public override string GetSourceDir()
        {

            // Everything except a search is read from Cache, browse pages included; searches are
            // read from Temp.
            if (currentRSS != RSS_TYPE.SEARCH)
            {
                return "Cache"; //rss feed
            }
            else //currentRSS==RSS_TYPE.SEARCH
            {
                return "Temp";
            }

        }

        /// <summary>
        /// The web url where to get the rss feed
        /// </summary>
        /// <returns></returns>
        public override string GetRssFeedFileUrl()
        {
            // CACHE has no remote source, so an empty string is returned, and the "browse" tests
            // made by callers fail on it.
            if (currentRSS == RSS_TYPE.CACHE) return "";
            if (currentRSS != RSS_TYPE.SEARCH && currentRSS != RSS_TYPE.CACHE && currentRSS != RSS_TYPE.DELETED && currentRSS != RSS_TYPE.DOWNLOADED)
            {
                return rssfeeds[(int)currentRSS].IndexOf("browse") != -1 ? rssfeeds[(int)currentRSS] + "&p=" + CurrentPage : rssfeeds[(int)currentRSS]; //feed already exist on rss feed
            }
            else //currentRSS==RSS_TYPE.SEARCH
            {
                // Pages 0 and 1 both mean the first page and use the short query form. Later pages
                // add the type, sort, category and page fields: "cats" on page 3 ends with
                // search_query=cats&search_sort=&search_category=0&page=3. The text is URL-encoded
                // as UTF-8. DELETED and DOWNLOADED also reach this branch.
                if (CurrentPage == 1 || CurrentPage == 0)
                    return "http://www.youtube.com/results?search_query=" + HttpUtility.UrlEncode(SearchString, Encoding.GetEncoding("UTF-8")) + "&search=Search";
                else
                    return "http://www.youtube.com/results?search_type=search_videos&search_query=" + HttpUtility.UrlEncode(SearchString, Encoding.GetEncoding("UTF-8")) + "&search_sort=&search_category=0&page=" + CurrentPage.ToString();
            }

        }

        /// <summary>
        /// Get the file which contains all downloaded xmls
        /// </summary>
        /// <returns></returns>
        public override string GetCacheFile()
        {
            return "Cache/cachedcls.xml";
        }

        public override string GetDeletedsFolder()
        {
            return "deleted.xml";
        }

        public override string GetDownloadedsFolder()
        {
            return "downlded.xml";
        }
        #region Download event handlers
        /// <summary>
        /// Download event handlers
        /// When feed download completed, construct the feed list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void OnDownloadFileCompleted(Object sender, AsyncCompletedEventArgs e)
        {
            // Only a completed, uncancelled download is parsed. Search results and browse pages
            // are HTML and go to GetFromPage; feeds go to GetFromXML.
            if (e.Error == null && !e.Cancelled)
            {
                if (currentRSS != RSS_TYPE.SEARCH && GetRssFeedFileUrl().IndexOf("browse") == -1)
                    GetFromXML();
                else
                    GetFromPage();
            }
            else
            {
            }
            // Listeners are told in every case with the original event args, so they must check
            // Error and Cancelled themselves.
            if (OnCollectionGetCompleted != null) OnCollectionGetCompleted(this, e);
        }
        #endregion

        #region get content from xml feed

        /// <summary>
        /// Get the trailers from xml rss feed
        /// When the feed file is recieved,get trailers
        /// </summary>
        private void GetFromXML() //Load every trailers from the rss feed
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the feed are not fetched.
            doc.XmlResolver = null;
            try
            {
                // Items are cleared before loading, so a failed parse leaves an empty collection
                // rather than a mix of old and new items.
                ParentCollection.items.Clear();
                doc.Load(GetSourceDir() + "/" + FileSystem.StablizeFileName(GetRssFile()));
                // Assumes the document's second top-level node is the feed root, as when an XML
                // declaration comes first, and that its first child is the channel; any other
                // shape throws and is reported below.
                XmlNode channel = doc.ChildNodes[1].ChildNodes[0];
                for (int i = 0; i < channel.ChildNodes.Count; i++)
                {
                    XmlNode node = channel.ChildNodes[i];
                    // Only item elements become trailers; every other channel child is skipped.
                    if (node.Name == "item")
                    {
                        Trailer t = new Trailer(node);
                        ParentCollection.Add(t);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, a missing file included, is rethrown as a plain Exception carrying
                // resource 73's text followed by the original message.
                throw new Exception(Localization.GetResourceString(73) + ex.Message);
            }
        }

        private void GetItem(string incomingData) //Get one trailer from current xml node
        {
            Trailer t = null;
            // The first registered extension builds one Trailer from one matched fragment, keyed
            // by "YouTube" and the current type name, and the result is added exactly as returned.
            t = XMLExtentionCollection.Extensions[0].ExecuteGetItem("YouTube", currentRSS.ToString(), this, incomingData);
            ParentCollection.Add(t);
        }

        /// <summary>
        /// Get all the items between a range
        /// </summary>
        /// <param name="_strIncomingData">The incoming RSS feed datad</param>
        /// <returns></returns>
        private MatchCollection GetItems(string _strIncomingData)
        {
            return XMLExtentionCollection.Extensions[0].ExecuteGetItems("YouTube", currentRSS.ToString(), this, _strIncomingData);
        }

        /// <summary>
        /// Get the trailers from a YouTube search results HTML page
        /// </summary>
        private void GetFromPage() //Load every trailers from the search results
        {
            // Reads the page as UTF-8 from the same folder and stabilized name scheme that
            // GetFromXML uses.
            string strDownloadedHTML = File.ReadAllText(GetSourceDir() + "/" + FileSystem.StablizeFileName(GetRssFile()), Encoding.GetEncoding("UTF-8")); 	
            MatchCollection mc = GetItems(strDownloadedHTML); //For each search item (if available)
            // A page with no items returns before the paging step, so OnPagesGot is not raised for
            // it.
            if (mc.Count == 0) return;
            foreach (Match m in mc)
            {
                GetItem(m.Value);
            }
            GetNumberOfPage(strDownloadedHTML);
        }



        /// <summary>
        /// Get the number of the pages of a search item
        /// </summary>
        /// <param name="incomingData">Get the number of pages from the incomingData</param>
        private void GetNumberOfPage(string incomingData)
        {
            // OnPagesGot fires only when the extension reports success. The counts it sends are
            // read from this object after the extension has run, since it was passed this
            // behavior.
            if (ArrangeGetPageNumber(this,incomingData))
            {
                if (OnPagesGot != null)
                {
                    OnPagesGot(MovieCount, CurrentFirst, CurrentLast);
                }
            }
        }


        /// <summary>
        /// Get the paging information
        /// </summary>
        private bool ArrangeGetPageNumber(CWebBehavior _cwebbehavior, string incomingData)
        {
            return XMLExtentionCollection.Extensions[0].ExecuteGetPaging("YouTube", currentRSS.ToString(), this, incomingData);
        }

        #endregion


        #region Toolbar Responsing

        /// <summary>
        /// Execute on reflash(not the main frame
        /// </summary>
        public override void OnToolBarClick(TreeNode Node)
        {
            // The extension receives the clicked tree node together with this behavior.
            XMLExtentionCollection.Extensions[0].ExecuteArrangeToolbarClick("YouTube", this, Node);
        }

        /// <summary>
        /// Execute on reflash
        /// </summary>
        public override void Refresh()
        {
            // Local views are already in memory and are never downloaded.
            if (CurrentRSS != RSS_TYPE.CACHE && CurrentRSS != RSS_TYPE.DELETED && CurrentRSS != RSS_TYPE.DOWNLOADED)
            {
                //Executed when user click reflash in toolbar or when user changed the feed type to others 
                if (CurrentRSS == RSS_TYPE.SEARCH) SearchString = CommonFunctions.CurrentFrmListing.TxtSearch.Text;
                // The listing and thumbnails are cleared before the empty-search check, so a blank
                // search leaves an empty list.
                ParentCollection.items.Clear();
                CommonFunctions.CurrentFrmListing.Imagedownloaderlist.Clear();
                CommonFunctions.CurrentFrmListing.ImageList1.Images.Clear();

                // A null SearchString passes this check and goes on to download.
                if (CurrentRSS == RSS_TYPE.SEARCH && SearchString != null && SearchString.Trim() == "")
                {
                    return;
                }

                // DownloadTrailers is shown modally, so Refresh returns only after that dialog
                // closes.
                DownloadTrailers LoadingRSS = new DownloadTrailers(ParentCollection);
                LoadingRSS.ShowDialog();
            }
        }

        /// <summary>
        /// Execute on search
        /// </summary>
        public override void Search()
        {
            if (CommonFunctions.CurrentFrmListing.TxtSearch.Text.Trim() != "")
            {
                // Setting CurrentRSS first installs a fresh collection and the search layout;
                // Refresh then copies the same text box into SearchString and downloads.
                CurrentRSS = RSS_TYPE.SEARCH;
                Refresh();
            }
            else
            {
                MessageBox.Show(CommonFunctions.CurrentFrmListing, Localization.GetResourceString(127));
            }
        }

        /// <summary>
        /// Arranging tool bar
        /// </summary>
        public override void ArrangeToolbar()
        {
            TreeNode[] nodeToEdit = null;
            nodeToEdit = XMLExtentionCollection.Extensions[0].ExecuteArrangeToolbar("YouTube", this);
            // A null result adds nothing to the tree view.
            if (nodeToEdit != null)
                CommonFunctions.CurrentFrmAlriFen.TreeView1.Nodes.AddRange(nodeToEdit);
        }
        #endregion


        #region Others(denoted in abstract class
        public override void SetLanguage()
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion

        #region To be overriden by derived classes CWebBehavior
        /// <summary>
        /// Ackquire link to the actual file from the context got from the inputing rss
        /// </summary>
        public override string AckquireLink(string url)
        {
            // Returns an empty string at once; the real link arrives later through OnLinkGot. Each
            // call replaces the stored extractor and subscribes to the new one.
            extractor = new CYoutubeLinkExtractor();
            extractor.ParentBehavior = this;
            extractor.LinkAckquireCompletedEvent += new CLinkExtractor.LinkAckquireCompletedEventHandler(extractor_LinkAckquireCompletedEvent);
            extractor.Start(url);
            return "";
        }

        /// <summary>
        /// Ackquire link to the actual file from the context got from the trailer t
        /// </summary>
        public override string AckquireLink(Trailer t)
        {
            // Same asynchronous pattern as the URL overload, started from a trailer so any links
            // it already holds can be reused.
            extractor = new CYoutubeLinkExtractor();
            extractor.ParentBehavior = this;
            extractor.LinkAckquireCompletedEvent += new CLinkExtractor.LinkAckquireCompletedEventHandler(extractor_LinkAckquireCompletedEvent);
            extractor.Start(t);
            return "";
        }

        void extractor_LinkAckquireCompletedEvent(object sender, AsyncCompletedEventArgs e)
        {
            // Reads the link and file name from the extractor field, that is, from the extractor
            // of the latest AckquireLink call, and forwards them even when e carries an error.
            if (OnLinkGot != null) OnLinkGot(this, new LinkGotEventArgs(extractor.LinkCatched, extractor.DownloadFileName));
        }



        /// <summary>
        /// Arraging webclient for getback
        /// </summary>
        /// <param name="wcCheck"></param>
        public override void ArrangeWebClient(WebClient wcCheck)
        {
            // UTF-8 matches the encoding used when saved pages are read back.
            wcCheck.Encoding = Encoding.GetEncoding("UTF-8");
        }

        /// <summary>
        /// Play the link
        /// </summary>
        public override void Play()
        {
        }

        public override void RetrieveClip(Trailer t, XmlNode def)
        {
            XMLExtentionCollection.Extensions[0].ExecuteRSSRetrieveClip("YouTube", this, t, def);
        }




        public override void GetImage(Trailer t)
        {
            // Nothing is downloaded here; listeners are told immediately, with the trailer as
            // given.
            if (OnImageGot != null) OnImageGot(this, new ImageGotEventArgs(t));
        }

        public override void CancelImageGet()
        {
        }


        public override string CurrentPageTypeName
        {
            get
            {
                return currentRSS.ToString();
            }
            set
            {
                // Setting parses an enum member name such as "TOP_RATED" and goes through
                // CurrentRSS, so the form's collection and layout are switched as well.
                CurrentRSS = CommonFunctions.GetEnumValue<RSS_TYPE>(value);
            }
        }
        #endregion
    }
}
