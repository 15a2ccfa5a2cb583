/*
 * Serves one site's video categories to the listing UI by mapping each category to a feed or page
 * address, the local file it is saved as, and the parser that reads it back. The current category,
 * held in currentRSS, drives every choice: which URL is built, which folder and file name are
 * used, and which parser runs. Setting CurrentRSS swaps the listing form's collection and layout.
 * Refresh then opens a download dialog, and OnDownloadFileCompleted parses the saved file into
 * ParentCollection, reports paging, and raises OnCollectionGetCompleted. Link lookups are handed
 * to a link extractor whose result returns later through OnLinkGot.
 */
using System;
using System.Net;
using System.Windows.Forms;
using System.Xml;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Reflection;
using System.Text;
using System.Drawing;
using AlriFen.Classes;

namespace AlriFen
{
    /// <summary>
    /// Most site-specific scraping (items, paging, toolbar, clip retrieval) goes to the first entry
    /// of XMLExtentionCollection.Extensions under the site name "Google" and the category's enum
    /// name, so both names must match what that extension expects.
    /// </summary>
    public class CGoogleBehavior : CWebBehavior
    {
        /// <summary>
        /// Values 0 to 35 double as indexes into rssfeeds, one entry per value.
        /// </summary>
        public enum RSS_TYPE
        {
            RSS_POPULAR = 0,
            RSS_FETURED = 1,
            RSS_COMEDY = 2,
            RSS_MUSIC = 3,
            RSS_MOVIE_TRAILERS = 4,
            RSS_TV_SHOWS = 5,
            RSS_SPORTS = 6,
            RSS_EDUCATION = 7,
            SELECTED_VIDEOS = 8,
            TOP_100 = 9,
            COMEDY = 10,
            MUSIC_VIDEOS = 11,
            MOVIES = 12,
            SPORTS = 13,
            ANIMATION = 14,
            TV_SHOWS = 15,
            BUSINESS = 16,
            COMMERCIALS = 17,
            DANCE = 18,
            DOCUMENTARY = 19,
            DRAMA = 20,
            EDUCATIONAL = 21,
            HEALTH_AND_FITNESS = 22,
            GAMING = 23,
            GOOGLE_PICKS = 24,
            HOME_VIDEO = 25,
            HORROR = 26,
            MOVIE_TRAILERS = 27,
            NEWS = 28,
            RELIGIOUS = 29,
            ROMANCE = 30,
            SCIENCE_FICTION = 31,
            STOCK_FOOTAGES = 32,
            THRILLER = 33,
            TRAVEL = 34,
            WESTERN = 35,
            /// <summary>
            /// SEARCH, CACHE, DELETED and DOWNLOADED have no rssfeeds entry, so every method checks
            /// for them before indexing the table.
            /// </summary>
            SEARCH = 36,
            CACHE = 37,
            DELETED = 38,
            DOWNLOADED = 39,

        }

        /// <summary>
        /// A replacement table must keep one entry for each enum value from 0 to 35 in the same
        /// order, because lookups index it by (int)currentRSS.
        /// </summary>
        public override string[] RSSFeeds
        {
            get
            {
                return rssfeeds;
            }
            set
            {
                rssfeeds = value;
            }
        }

        /// <summary>
        /// The first eight entries are feed queries read as XML, except index 4, which is a trailer
        /// page. Indexes 8 to 35 are HTML pages. IsWebPageSearch tells them apart by substring, so
        /// changing an address can move its category to a different parser.
        /// </summary>
        private string[] rssfeeds = new string[]{
    @"http://video.google.com/videofeed?type=top100new&num=100", // rss_popular
    @"http://video.google.com/videofeed?type=search&q=is:forsale&so=1&num=100", // rss_fetured
    @"http://video.google.com/videofeed?type=search&q=genre:comedy&so=1&num=100", // rss_comedy
    @"http://video.google.com/videofeed?type=search&q=type:music_video&so=1&num=100", // rss_music
    @"http://video.google.com/movietrailers.html", // rss_movie_trailers


    @"http://video.google.com/videofeed?type=search&q=type:tvshow&so=1&num=100", // rss_tv_shows
    @"http://video.google.com/videofeed?type=search&q=type:sports%20OR%20genre:sports&so=1&num=100", // rss_sports
    @"http://video.google.com/videofeed?type=search&q=genre:educational&so=1&num=100", // rss_education


    // selected_videos
    @"http://video.google.com/videocaptioned",
    
    // top 100
    @"http://video.google.com/videoranking",



    @"http://video.google.com/videosearch?q=genre%3Acomedy",
    @"http://video.google.com/videosearch?q=type:music_video+OR+genre:music",
    @"http://video.google.com/videosearch?q=type%3Amovie",


    @"http://video.google.com/videosearch?q=type%3Asports%20OR%20genre%3Asports",
    @"http://video.google.com/videosearch?q=genre%3Aanimation",
    @"http://video.google.com/videosearch?q=type%3Atvshow",


"http://video.google.com/videosearch?q=genre%3Abusiness",
"http://video.google.com/videosearch?q=genre%3Aad_promo",
"http://video.google.com/videosearch?q=genre%3Adance",
"http://video.google.com/videosearch?q=genre%3Adocumentary",
"http://video.google.com/videosearch?q=genre%3Adrama",
"http://video.google.com/videosearch?q=genre%3Aeducational",
"http://video.google.com/videosearch?q=genre%3Afitness",
"http://video.google.com/videosearch?q=genre%3Agaming",
"http://video.google.com/videosearch?q=type%3Agpick&so=1",
"http://video.google.com/videosearch?q=genre%3Ahome_video",
"http://video.google.com/videosearch?q=genre%3Ahorror",
"http://video.google.com/movietrailers.html",
"http://video.google.com/videosearch?q=genre%3Anews",
"http://video.google.com/videosearch?q=genre%3Areligious",
"http://video.google.com/videosearch?q=genre%3Aromance",
"http://video.google.com/videosearch?q=genre%3Ascience_fiction",
"http://video.google.com/videosearch?q=genre%3Astock_footage",
"http://video.google.com/videosearch?q=genre%3Athriller",
"http://video.google.com/videosearch?q=genre%3Atravel",
"http://video.google.com/videosearch?q=genre%3Awestern"

                              };

        /// <summary>
        /// Selects the URL, file name, folder and parser used by every other member.
        /// </summary>
        private RSS_TYPE currentRSS = RSS_TYPE.RSS_POPULAR;
        /// <summary>
        /// Holds the extractor of the most recent link request until its completion handler runs.
        /// </summary>
        private CLinkExtractor extractor = null;

        /// <summary>
        /// The folders are relative paths, so they are created under the process's current working
        /// directory. They match GetMovieFolder, GetCacheFolder and GetTempFolder.
        /// </summary>
        public CGoogleBehavior()
        {
            if (!Directory.Exists("Google Movie Clips"))
                Directory.CreateDirectory("Google Movie Clips");
            if (!Directory.Exists("GoogleCache"))
                Directory.CreateDirectory("GoogleCache");
            if (!Directory.Exists("GoogleTemp"))
                Directory.CreateDirectory("GoogleTemp");
        }

        /// <summary>
        /// The setter stores the value before anything else, because IsWebPageSearch and the
        /// CurrentRSS reads below depend on the new category.
        /// </summary>
        public RSS_TYPE CurrentRSS
        {
            get
            {
                return currentRSS;
            }
            set
            {
                currentRSS = value;
                TrailerCollection d;
                // Cache, deleted and downloaded views show shared static collections, so their
                // contents survive category switches. Every other category gets a fresh empty
                // collection and hides the count labels.
                if (value == RSS_TYPE.CACHE)
                {
                    CommonFunctions.CurrentFrmListing.Trailers = d = TrailerCollection.theCache;
                    ParentCollection = d;
                }
                else if (value == RSS_TYPE.DELETED)
                {
                    CommonFunctions.CurrentFrmListing.Trailers = d = TrailerCollection.DeletedTrailers;
                    ParentCollection = d;
                }
                else if (value == RSS_TYPE.DOWNLOADED)
                {
                    CommonFunctions.CurrentFrmListing.Trailers = d = TrailerCollection.DownloadedTrailers;
                    ParentCollection = d;
                }
                else
                {
                    CommonFunctions.CurrentFrmListing.Trailers = d = new TrailerCollection();
                    ParentCollection = d;
                    ParentCollection.items.Clear();
                    CommonFunctions.CurrentFrmListing.LblMovies.Visible = false;
                    CommonFunctions.CurrentFrmListing.LblOf.Visible = false;
                    CommonFunctions.CurrentFrmListing.LblSlash.Visible = false;
                }
                CommonFunctions.CurrentFrmListing.Imagedownloaderlist.Clear();
                CommonFunctions.CurrentFrmListing.ImageList1.Images.Clear();


                CommonFunctions.CurrentFrmListing.TxtSearch.Visible = true;
                CommonFunctions.CurrentFrmListing.CmdSearch.Visible = true;

                // TOP_100 is a web page but is excluded here, so it keeps the full-height list and
                // a visible search box. For example, MOVIES (12) is a web page, so its search box
                // is hidden and the list sits below CboPage. SEARCH keeps the search box but still
                // uses the lower layout.
                if ((CurrentRSS == RSS_TYPE.SEARCH || IsWebPageSearch()) && CurrentRSS != RSS_TYPE.CACHE  && currentRSS != RSS_TYPE.TOP_100)
                {
                    // GoogleSearch Page
                    if (IsWebPageSearch())
                    {
                        CommonFunctions.CurrentFrmListing.TxtSearch.Visible = false;
                        CommonFunctions.CurrentFrmListing.CmdSearch.Visible = false;

                    }
                    // The list starts just under the page combo and fills the rest of the form
                    // minus 20 pixels. With CboPage at Y=30 and height 21, the list top is 51 and
                    // its height is the form height minus 71.
                    CommonFunctions.CurrentFrmListing.Trailers_list.Location = new Point(0, CommonFunctions.CurrentFrmListing.CboPage.Location.Y + CommonFunctions.CurrentFrmListing.CboPage.Size.Height);
                    CommonFunctions.CurrentFrmListing.Trailers_list.Size = new Size(CommonFunctions.CurrentFrmListing.Width, CommonFunctions.CurrentFrmListing.Height - CommonFunctions.CurrentFrmListing.CboPage.Location.Y - CommonFunctions.CurrentFrmListing.CboPage.Size.Height - 20);
                }
                else
                {
                    CommonFunctions.CurrentFrmListing.Trailers_list.Location = new Point(0, 0);
                    CommonFunctions.CurrentFrmListing.Trailers_list.Size = new Size(CommonFunctions.CurrentFrmListing.Size.Width - 5, CommonFunctions.CurrentFrmListing.Height - 25);
                }
            }
        }

        /// <summary>
        /// Returns the name the downloaded page is stored under, which the parsers read back
        /// through GetSourceDir. The ranking and captioned pages have no query string, so their
        /// page number starts with "?". Every other web page already has a query and uses "&amp;".
        /// For example, MOVIES on page 2 appends "&amp;page=2". SEARCH uses the raw search text as
        /// the name.
        /// </summary>
        public override string GetRssFile()
        {
            if (currentRSS == RSS_TYPE.SEARCH)
            {
                return SearchString;
            }
            else if (currentRSS == RSS_TYPE.SELECTED_VIDEOS || currentRSS == RSS_TYPE.TOP_100)
                return FileSystem.ExtractFileName(IsWebPageSearch() ? rssfeeds[(int)currentRSS] + "?page=" + CurrentPage : rssfeeds[(int)currentRSS], @"/");
            else
                return FileSystem.ExtractFileName(IsWebPageSearch() ? rssfeeds[(int)currentRSS] + "&page=" + CurrentPage : rssfeeds[(int)currentRSS], @"/");
        }

        /// <summary>
        /// Search results go to the temp folder and everything else to the cache folder. This must
        /// agree with where the downloader saved the file, or the parsers read the wrong path.
        /// </summary>
        public override string GetSourceDir()
        {
            if (currentRSS == RSS_TYPE.SEARCH)
                return "GoogleTemp";
            else
                return "GoogleCache";
        }

        public override string GetCacheFolder()
        {
            return "GoogleCache";
        }

        public override string GetTempFolder()
        {
            return "GoogleTemp";
        }

        /// <summary>
        /// CACHE yields an empty string. DELETED and DOWNLOADED fall through to the last branch and
        /// build a search URL from SearchString.
        /// </summary>
        public override string GetRssFeedFileUrl()
        {
            if (currentRSS == RSS_TYPE.CACHE)
                return "";
            else if (currentRSS != RSS_TYPE.SEARCH && currentRSS != RSS_TYPE.CACHE && currentRSS != RSS_TYPE.DELETED && currentRSS != RSS_TYPE.DOWNLOADED)
            {
                if (currentRSS == RSS_TYPE.TOP_100 || currentRSS == RSS_TYPE.SELECTED_VIDEOS)
                    return IsWebPageSearch() ? rssfeeds[(int)currentRSS] + "?page=" + CurrentPage : rssfeeds[(int)currentRSS];
                else
                    return IsWebPageSearch() ? rssfeeds[(int)currentRSS] + "&page=" + CurrentPage : rssfeeds[(int)currentRSS];
            }
            else
            {
                // Pages 0 and 1 omit the page parameter. The query is UTF-8 URL-encoded, so "cat
                // videos" becomes "cat+videos".
                if (CurrentPage == 1 || CurrentPage == 0)
                    return "http://video.google.com/videosearch?q=" + HttpUtility.UrlEncode(SearchString, Encoding.GetEncoding("UTF-8"));
                else
                    return "http://video.google.com/videosearch?q=" + HttpUtility.UrlEncode(SearchString, Encoding.GetEncoding("UTF-8")) + "&page=" + CurrentPage;
            }
        }

        public override string GetCacheFile()
        {
            return @"GoogleCache/cachedcls.xml";
        }

        public override string GetDeletedsFolder()
        {
            return "Googledeleted.xml";
        }

        public override string GetDownloadedsFolder()
        {
            return "Googledownlded.xml";
        }

        /// <summary>
        /// The first test also keeps the four unindexed values away from the rssfeeds lookup. For
        /// example, RSS_COMEDY (2) is a feed and returns false, so it is parsed as XML, while
        /// COMEDY (10) is a videosearch page and returns true. Both trailer categories return false
        /// and are caught separately in OnDownloadFileCompleted.
        /// </summary>
        private bool IsWebPageSearch()
        {
            if (currentRSS == RSS_TYPE.SEARCH || currentRSS == RSS_TYPE.DELETED || currentRSS == RSS_TYPE.CACHE || currentRSS == RSS_TYPE.DOWNLOADED)
                return false;
            else if (rssfeeds[(int)currentRSS].IndexOf(@"http://video.google.com/videoranking") != -1
                || rssfeeds[(int)currentRSS].IndexOf(@"http://video.google.com/videocaptioned") != -1
                || rssfeeds[(int)currentRSS].IndexOf(@"http://video.google.com/videosearch") != -1)
                return true;
            else
                return false;
        }

        public override string GetMovieFolder()
        {
            return "Google Movie Clips";
        }

        public override string UserFriendlyName
        {
            get
            {
                return "Google Movie Clips";
            }
            // Assigning this throws, so the name cannot be changed.
            set
            {
                throw new Exception("UserFriendlyName The method or operation is not implemented.");
            }
        }

        /// <summary>
        /// Parsing runs only after a successful, uncancelled download. The trailer check must come
        /// before the web-page check, since both trailer categories would otherwise fall to
        /// GetFromXML.
        /// </summary>
        public override void OnDownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            if (e.Error == null && !e.Cancelled)
            {
                if (CurrentRSS == RSS_TYPE.MOVIE_TRAILERS || CurrentRSS == RSS_TYPE.RSS_MOVIE_TRAILERS)
                    GetFromTrailers();
                else if (currentRSS == RSS_TYPE.SEARCH || IsWebPageSearch())
                    GetFromPage();
                else
                    GetFromXML();
            }

            // Raised even after an error or cancellation, with the same event args, so listeners
            // must check Error and Cancelled themselves.
            if (OnCollectionGetCompleted != null)
                OnCollectionGetCompleted(this, e);
        }

        public override string GetTypeName()
        {
            return "GoogleBehavior";
        }

        /// <summary>
        /// Expects the document's second child node to be the root, with its first child holding
        /// the item elements, as in a feed that starts with an XML declaration. Only elements named
        /// "item" become trailers.
        /// </summary>
        private void GetFromXML()
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                ParentCollection.items.Clear();
                doc.Load(GetSourceDir() + "/" + FileSystem.StablizeFileName(GetRssFile()));
                XmlNode node = doc.ChildNodes[1].ChildNodes[0];
                for (int i = 0; i < node.ChildNodes.Count; i++)
                {
                    XmlNode def = node.ChildNodes[i];
                    if (def.Name == "item")
                    {
                        Trailer t = new Trailer(def);
                        ParentCollection.Add(t);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Localization.GetResourceString(73) + ex.Message);
            }
        }

        private void GetFromTrailers()
        {
            string s = File.ReadAllText(GetSourceDir() + "/" + FileSystem.StablizeFileName(GetRssFile()), Encoding.GetEncoding("UTF-8"));
            // The lazy (.|\n)*? lets one match span several lines while stopping at the first
            // closing div, so each block yields one item.
            string pattern = "<div class=\"block\">(.|\n)*?</div>";
            Regex r = new Regex(pattern, RegexOptions.IgnoreCase);
            MatchCollection mc = r.Matches(s);
            // When no blocks are found, paging is not reported either.
            if (mc.Count == 0)
                return;
            foreach (Match ma in mc)
            {
                GetItem(ma.Value);
            }
            if (currentRSS != RSS_TYPE.TOP_100)
                GetNumberOfPage(s);
        }

        /// <summary>
        /// The returned trailer is added to ParentCollection as is, without a check.
        /// </summary>
        private void GetItem(string incomingData)
        {
            Trailer o = null;
            o = XMLExtentionCollection.Extensions[0].ExecuteGetItem("Google", currentRSS.ToString(), this, incomingData);
            ParentCollection.Add(o);
        }

        private MatchCollection GetItems(string _strIncomingData)
        {
            return XMLExtentionCollection.Extensions[0].ExecuteGetItems("Google", currentRSS.ToString(), this, _strIncomingData);
        }

        /// <summary>
        /// Unlike GetFromXML, this does not clear the collection. The CurrentRSS setter and Refresh
        /// clear it beforehand. File read errors are not caught here.
        /// </summary>
        private void GetFromPage()
        {
            string s = File.ReadAllText(GetSourceDir() + "/" + FileSystem.StablizeFileName(GetRssFile()), Encoding.GetEncoding("UTF-8"));

            MatchCollection mc = GetItems(s);

            if (mc.Count == 0)
                return;
            foreach (Match m in mc)
            {
                GetItem(m.Value);
            }
            if (currentRSS != RSS_TYPE.TOP_100)
                GetNumberOfPage(s);
        }

        /// <summary>
        /// Returns whatever the extension reports about finding paging information in the page.
        /// </summary>
        private bool ArrangeGetPageNumber(CWebBehavior _cwebbehavior, string incomingData)
        {
            return XMLExtentionCollection.Extensions[0].ExecuteGetPaging("Google", currentRSS.ToString(), this, incomingData);
        }

        /// <summary>
        /// OnPagesGot fires only when the extension reports paging, passing MovieCount,
        /// CurrentFirst and CurrentLast as they stand afterwards.
        /// </summary>
        private void GetNumberOfPage(string incomingData)
        {
            if (ArrangeGetPageNumber(this, incomingData))
            {
                if (OnPagesGot != null)
                {
                    OnPagesGot(MovieCount, CurrentFirst, CurrentLast);
                }
            }
        }

        public override void OnToolBarClick(TreeNode Node)
        {
            XMLExtentionCollection.Extensions[0].ExecuteArrangeToolbarClick("Google", this, Node);
        }

        /// <summary>
        /// Does nothing for the cache, deleted and downloaded views, since those come from stored
        /// collections rather than a download.
        /// </summary>
        public override void Refresh()
        {
            if (CurrentRSS != RSS_TYPE.CACHE && CurrentRSS != RSS_TYPE.DELETED && CurrentRSS != RSS_TYPE.DOWNLOADED)
            {
                if (CurrentRSS == RSS_TYPE.SEARCH)
                    SearchString = CommonFunctions.CurrentFrmListing.TxtSearch.Text;

                // Clearing happens before the blank-search check, so a blank search leaves an
                // empty list. A null SearchString passes the check and reaches the dialog.
                ParentCollection.items.Clear();
                CommonFunctions.CurrentFrmListing.Imagedownloaderlist.Clear();
                CommonFunctions.CurrentFrmListing.ImageList1.Images.Clear();

                if (CurrentRSS == RSS_TYPE.SEARCH && SearchString != null && SearchString.Trim() == "")
                {
                    return;
                }

                // The download dialog is modal, so Refresh returns only after it closes.
                DownloadTrailers dt = new DownloadTrailers(ParentCollection);
                dt.ShowDialog();
            }
        }

        /// <summary>
        /// Setting CurrentRSS first swaps in a fresh collection and the search layout. Refresh then
        /// copies the text box into SearchString.
        /// </summary>
        public override void Search()
        {
            if (CommonFunctions.CurrentFrmListing.TxtSearch.Text.Trim() != "")
            {
                CurrentRSS = RSS_TYPE.SEARCH;
                Refresh();
            }
            else
            {
                MessageBox.Show(CommonFunctions.CurrentFrmListing, Localization.GetResourceString(127));
            }
        }

        /// <summary>
        /// A null result from the extension adds no nodes. Otherwise the nodes are appended to the
        /// main form's tree.
        /// </summary>
        public override void ArrangeToolbar()
        {
            TreeNode[] trNode = null;

            trNode = XMLExtentionCollection.Extensions[0].ExecuteArrangeToolbar("Google", this);
            if (trNode != null)
                CommonFunctions.CurrentFrmAlriFen.TreeView1.Nodes.AddRange(trNode);
        }

        /// <summary>
        /// Calling this throws.
        /// </summary>
        public override void SetLanguage()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Always returns an empty string. The link arrives later through OnLinkGot. URLs carrying
        /// a YouTube vidurl go to an extractor loaded by reflection from
        /// AlriFen.YouTubeBehavior.dll in the startup folder. If loading or starting it throws, the
        /// exception is swallowed, so OnLinkGot never fires for that request.
        /// </summary>
        public override string AckquireLink(string url)
        {
            // Only one extractor is held at a time. Starting another before the first completes
            // replaces the field.
            if (!url.Contains(@"&vidurl=http://www.youtube.com/"))
            {
                extractor = new CGoogleLinkExtractor();
                extractor.ParentBehavior = this;
                extractor.LinkAckquireCompletedEvent += new CLinkExtractor.LinkAckquireCompletedEventHandler(extractor_LinkAckquireCompletedEvent);
                // The handler is attached before Start, so a completion raised during Start is
                // still reported.
                extractor.Start(url);
                return "";
            }
            else
            {
                try
                {
                    // The library must sit in the startup folder and expose
                    // AlriFen.CYoutubeLinkExtractor. A missing type or failed cast lands in the
                    // empty catch.
                    System.Reflection.Assembly a = System.Reflection.Assembly.LoadFile(Application.StartupPath + @"\AlriFen.YouTubeBehavior.dll");
                    extractor = (CLinkExtractor)a.CreateInstance("AlriFen.CYoutubeLinkExtractor");
                    extractor.ParentBehavior = this;
                    extractor.LinkAckquireCompletedEvent += new CLinkExtractor.LinkAckquireCompletedEventHandler(extractor_LinkAckquireCompletedEvent);
                    extractor.Start(url);
                }
                catch
                {
                }
                return "";
            }
        }

        /// <summary>
        /// A null trailer or empty url returns null, while every other path returns an empty string
        /// and reports later through OnLinkGot.
        /// </summary>
        public override string AckquireLink(Trailer t)
        {
            if (t == null || String.IsNullOrEmpty(t.url))
                return null;
            else if (!t.url.Contains(@"http://www.youtube.com/"))
            {
                if (t.url.IndexOf(@"http://") == -1 || t.url.IndexOf(@"http://") > 0)
                    t.url = @"http://video.google.com" + t.url;

                extractor = new CGoogleLinkExtractor();
                extractor.ParentBehavior = this;
                extractor.LinkAckquireCompletedEvent += new CLinkExtractor.LinkAckquireCompletedEventHandler(extractor_LinkAckquireCompletedEvent);
                extractor.Start(t);

                return "";
            }
            else
            {
                try
                {
                    // Same reflection load as the string overload, and failures are swallowed the
                    // same way.
                    System.Reflection.Assembly a = System.Reflection.Assembly.LoadFile(Application.StartupPath + @"\AlriFen.YouTubeBehavior.dll");
                    extractor = (CLinkExtractor)a.CreateInstance("AlriFen.CYoutubeLinkExtractor");
                    extractor.ParentBehavior = this;
                    extractor.LinkAckquireCompletedEvent += new CLinkExtractor.LinkAckquireCompletedEventHandler(extractor_LinkAckquireCompletedEvent);
                    extractor.Start(t);
                }
                catch
                {
                }
                return "";
            }
        }

        void extractor_LinkAckquireCompletedEvent(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // Reads the result from sender, then drops the reference if it is still the current
            // extractor.
            CLinkExtractor completed = sender as CLinkExtractor ?? extractor;
            // Nothing is raised when no one subscribes, or when neither the sender nor the field
            // holds an extractor.
            if (OnLinkGot != null && completed != null)
                OnLinkGot(this, new LinkGotEventArgs(completed.LinkCatched, completed.DownloadFileName));
            if (extractor == completed)
                extractor = null;
        }

        /// <summary>
        /// Both settings apply to the given client. Calling this twice on one client adds a second
        /// User-Agent value to the header.
        /// </summary>
        public override void ArrangeWebClient(WebClient wcCheck)
        {
            wcCheck.Encoding = Encoding.GetEncoding("UTF-8");
            wcCheck.Headers.Add("User-Agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1; SV1; .NET CLR 2.0.50727; .NET CLR 1.1.4322)");
        }

        public override void Play()
        {

        }

        public override void RetrieveClip(Trailer t, XmlNode def)
        {
            XMLExtentionCollection.Extensions[0].ExecuteRSSRetrieveClip("Google", this, t, def);
        }

        /// <summary>
        /// Raises OnImageGot at once with the trailer itself, without fetching anything.
        /// </summary>
        public override void GetImage(Trailer t)
        {
            if (OnImageGot != null)
                OnImageGot(this, new ImageGotEventArgs(t));
        }

        public override void CancelImageGet()
        {

        }

        /// <summary>
        /// Exposes the category as its enum name. The setter parses a name back and goes through
        /// CurrentRSS, so the listing form is reset just as for a direct category change.
        /// </summary>
        public override string CurrentPageTypeName
        {
            get
            {
                return this.currentRSS.ToString();
            }
            set
            {
                CurrentRSS = CommonFunctions.GetEnumValue<RSS_TYPE>(value);
            }
        }
    }
}
