/*
 * Supplies one trailer source to the host program. For each list selection it gives a download URL
 * and a local file name, parses the downloaded list into trailers, and sends link requests through
 * a separate extractor. Setting CurrentRSS comes first: it resets the trailer collection and the
 * listing window's layout, and the URL and file helpers then index rssfeeds by that same value.
 * When a download finishes, OnPageLoadCompleted picks an RSS XML parser, a JSON token parser or
 * extension-driven page parsing, and every parsed trailer goes into both ParentCollection and
 * theCache. Links come back through a shared event that this behaviour raises again for its own
 * listeners.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Net;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Web;
using AlriFen.Localization;
using AlriFen.Common.WindowsForms;
using AlriFen.Extension;
using Newtonsoft.Json;
using AlriFen.Events;
using AlriFen.DUSystem;

namespace AlriFen
{
    /// <summary>
    /// Most folder and file getters also set the process working directory to the application
    /// folder, so the relative names they return resolve against it.
    /// </summary>
    public class AppleBehavior : WebBehavior
    {
        /// <summary>
        /// Negative values name lists kept on disk or built from a search query. Values from zero
        /// up are positions in rssfeeds, so the members must stay in the same order as that array,
        /// entry for entry: 49 entries, with STUDIO_WEINSTEIN_COMPANY at 48. A new member needs a
        /// URL at the same position.
        /// </summary>
        public enum RSS_TYPE
        {
            /// <summary>
            /// SEARCH builds its URL from SearchString and CurrentPage and does not read rssfeeds.
            /// </summary>
            SEARCH = -4,
            CACHE = -3,
            DELETED = -2,
            DOWNLOADED = -1,
            /// <summary>
            /// RSS_LATEST is 0, which OnPageLoadCompleted tests directly to send this list to RSS
            /// XML parsing.
            /// </summary>
            RSS_LATEST,
            RSS_JUSTADDED,
            RSS_EXCLUSIVE,
            RSS_JUSTADDED_HD,
            RSS_POPULAR,
            RSS_GENRES,
            RSS_STUDIOS,
            MAIN_WEB_PAGE,
            WEB_HEAD_LINES,
            /// <summary>
            /// Genre and studio members address paged HTML index pages; for page N above 1 the
            /// helpers replace index.html with indexN.html.
            /// </summary>
            GENRE_ACTION_AND_ADVENTURE,
            GENRE_COMEDY,GENRE_DOCUMENTARY,
            GENRE_DRAMA,
            GENRE_FAMILY,GENRE_FANTASY,
            GENRE_FOREIGN,GENRE_HORROR,
            GENRE_MUSICAL,GENRE_ROMANCE,
            GENRE_SCIENCE_FICTION,GENRE_THRILLER,
            STUDIO_FOX,
            STUDIO_DREAMWORKS,STUDIO_FINELINE,
            STUDIO_FOCUS_FEATURES,
            STUDIO_FOX_SEARCHLIGHT,
            STUDIO_IMAX,
            STUDIO_INDEPENDET,
            STUDIO_LIONSGATE,
            STUDIO_MGM,
            STUDIO_MAGNOLIA,
            STUDIO_MIRAMAX,
            STUDIO_NEW_LINE,
            STUDIO_NEW_MARKET,
            STUDIO_PARAMOUNT_CLASSICS,
            STUDIO_PARAMOUNT_PICTURES,
            STUDIO_PARAMOUNT_VANTAGE,
            STUDIO_PICUTE_HOUSE,
            STUDIO_ROGUE_PICTURES,
            STUDIO_SONY_PICTURES,
            STUDIO_SONY_PICTURES_CLASSICS,
            STUDIO_THINK_FILM,
            STUDIO_TOUCHSTONE_PICTURES,
            STUDIO_TURNER,
            STUDIO_UNIVERSAL_PICTURES,
            STUDIO_WALT_DISNEY_PICTURES,
            STUDIO_WARNER_BROS_PICTURES,
            STUDIO_WARNER_INDEPENDENT_PICTURES,
            STUDIO_WEINSTEIN_COMPANY
        }

        /// <summary>
        /// Defaults to RSS_LATEST, the zero value, until CurrentRSS is assigned.
        /// </summary>
        private AppleBehavior.RSS_TYPE currentRSS;
        /// <summary>
        /// Holds the extractor of the latest link request; each AckquireLink call replaces it, and
        /// the completion handler reads it.
        /// </summary>
        private AppleLinkExtractor extractor;
        /// <summary>
        /// Position 0 is an RSS XML feed, 1 to 6 are JSON feeds, 7 is the main HTML page, 8 is a
        /// script file and the rest are paged HTML index pages. The main page URL is also compared
        /// as a literal in CurrentRSS, GetRssFile and GetRssFeedFileUrl, so changing it here means
        /// changing it there too.
        /// </summary>
        private string[] rssfeeds = {"http://images.apple.com/trailers/rss/newtrailers.rss",
                                             "http://images.apple.com/trailers/home/feeds/just_added.json",
                                             "http://images.apple.com/trailers/home/feeds/exclusive.json",
                                             "http://images.apple.com/trailers/home/feeds/just_hd.json",
                                             "http://images.apple.com/trailers/home/feeds/most_pop.json",
                                             "http://images.apple.com/trailers/home/feeds/genres.json",                                              
                                             "http://images.apple.com/trailers/home/feeds/studios.json",
                                             "http://www.apple.com/trailers/index.html",
                                             "http://www.apple.com/trailers/externalA.js",
                                             "http://www.apple.com/trailers/genres/action_and_adventure/index.html",
                                             "http://www.apple.com/trailers/genres/comedy/index.html",
                                             "http://www.apple.com/trailers/genres/documentary/index.html",
                                             "http://www.apple.com/trailers/genres/drama/index.html",
                                             "http://www.apple.com/trailers/genres/family/index.html",
                                             "http://www.apple.com/trailers/genres/fantasy/index.html",
                                             "http://www.apple.com/trailers/genres/foreign/index.html",
                                             "http://www.apple.com/trailers/genres/horror/index.html" ,
                                             "http://www.apple.com/trailers/genres/musical/index.html",
                                             "http://www.apple.com/trailers/genres/romance/index.html",
                                             "http://www.apple.com/trailers/genres/science_fiction/index.html",
                                             "http://www.apple.com/trailers/genres/thriller/index.html",
                                             "http://www.apple.com/trailers/fox/index.html",
                                             "http://www.apple.com/trailers/dreamworks/index.html",
                                             "http://www.apple.com/trailers/fineline/index.html",
                                             "http://www.apple.com/trailers/focus_features/index.html",
                                             "http://www.apple.com/trailers/fox_searchlight/index.html",
                                             "http://www.apple.com/trailers/imax/index.html",
                                             "http://www.apple.com/trailers/independent/index.html",
                                             "http://www.apple.com/trailers/lions_gate/index.html",
                                             "http://www.apple.com/trailers/mgm/index.html",
                                             "http://www.apple.com/trailers/magnolia/index.html",
                                             "http://www.apple.com/trailers/miramax/index.html",
                                             "http://www.apple.com/trailers/newline/index.html",
                                             "http://www.apple.com/trailers/newmarket/index.html",
                                             "http://www.apple.com/trailers/paramount_classics/index.html",
                                             "http://www.apple.com/trailers/paramount/index.html",
                                             "http://www.apple.com/trailers/paramount_vantage/index.html",
                                             "http://www.apple.com/trailers/picturehouse/index.html",
                                             "http://www.apple.com/trailers/rogue_pictures/index.html",
                                             "http://www.apple.com/trailers/sony_pictures/index.html",
                                             "http://www.apple.com/trailers/sony/index.html",
                                             "http://www.apple.com/trailers/thinkfilm/index.html",
                                             "http://www.apple.com/trailers/touchstone/index.html",
                                             "http://www.apple.com/trailers/turner/index.html",
                                             "http://www.apple.com/trailers/universal/index.html",
                                             "http://www.apple.com/trailers/disney/index.html",
                                             "http://www.apple.com/trailers/wb/index.html",
                                             "http://www.apple.com/trailers/warner_independent_pictures/index.html",
                                             "http://www.apple.com/trailers/weinstein/index.html"};

        /// <summary>
        /// The setter replaces the whole array. The new array still needs an entry for every
        /// non-negative RSS_TYPE, or the getters that index it throw IndexOutOfRangeException.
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


        /// <summary>
        /// The event is shared through the BehaviourEvents class, so every instance receives every
        /// extractor's completion; the handler keeps only its own by checking the sender.
        /// </summary>
        public AppleBehavior()
        {
            BehaviourEvents.LinkAckquiredFromExtractor += new LinkAckquiredFromExtractorEventHandler(this.extractor_LinkAckquireCompletedEvent);
        }

        public override string GetMovieFolder()
        {
            Environment.CurrentDirectory = Application.StartupPath;
            return "Apple Movie Trailers";
        }

        /// <summary>
        /// The setter throws for any value, so only the translated display name can be read.
        /// </summary>
        public override string UserFriendlyName
        {
            get
            {
                return LanguageDictionary.Instance.GetStringTranslation("Apple Movie Trailers");
            }
            set
            {
                throw new Exception(String.Format(LanguageDictionary.Instance.GetStringTranslation("{0}: The method or operation is not implemented."), "UserFriendlyName - Set"));
            }
        }

        public override string GetTypeName()
        {
            Environment.CurrentDirectory = Application.StartupPath;
            return "AppleBehavior";
        }

        public override string GetCacheFolder()
        {
            Environment.CurrentDirectory = Application.StartupPath;
            return "AppleCache";
        }

        public override string GetTempFolder()
        {
            Environment.CurrentDirectory = Application.StartupPath;
            return "AppleTemp";
        }

        public AppleBehavior.RSS_TYPE CurrentRSS
        {
            get
            {
                return this.currentRSS;
            }
            set
            {
                this.currentRSS = value;
                // Network and search lists (SEARCH and every non-negative value) get a fresh
                // TrailerCollection and hidden count labels. The cache, deleted and downloaded
                // lists keep the current collection.
                if (value != AppleBehavior.RSS_TYPE.CACHE && value != AppleBehavior.RSS_TYPE.DELETED && value != AppleBehavior.RSS_TYPE.DOWNLOADED)
                {
                    this.ParentCollection = new TrailerCollection(this);
                    this.ParentCollection.Items.Clear();
                    AvailableExtentions.CurrentFrmListing.LblMovies.Visible = false;
                    AvailableExtentions.CurrentFrmListing.LblOf.Visible = false;
                    AvailableExtentions.CurrentFrmListing.LblSlash.Visible = false;
                }
                // Previous thumbnails are dropped for every list type. The search box is shown by
                // default here, and the layout branch below may hide it again.
                AvailableExtentions.CurrentFrmListing.Imagedownloaderlist.Clear();
                AvailableExtentions.CurrentFrmListing.ImageList1.Images.Clear();
                AvailableExtentions.CurrentFrmListing.TxtSearch.Visible = true;
                AvailableExtentions.CurrentFrmListing.CmdSearch.Visible = true;
                // GetRssFeedFileUrl returns "" for CACHE and a search URL for DELETED and
                // DOWNLOADED, so these pass this test along with SEARCH and every feed that is not
                // the main page. The main page goes straight to the full-size layout.
                if (this.CurrentRSS == AppleBehavior.RSS_TYPE.SEARCH || this.GetRssFeedFileUrl() != "http://www.apple.com/trailers/index.html")
                {
                    // This excludes the JSON and RSS feeds, the main page and the headlines. What
                    // remains (genre and studio pages, search and the three local lists) gets the
                    // paged layout below CboPage.
                    if (this.currentRSS != AppleBehavior.RSS_TYPE.WEB_HEAD_LINES && this.currentRSS != AppleBehavior.RSS_TYPE.RSS_EXCLUSIVE &&
                            this.currentRSS != AppleBehavior.RSS_TYPE.RSS_GENRES && this.currentRSS != AppleBehavior.RSS_TYPE.RSS_JUSTADDED &&
                            this.currentRSS != AppleBehavior.RSS_TYPE.RSS_JUSTADDED_HD && this.currentRSS != AppleBehavior.RSS_TYPE.RSS_LATEST &&
                            this.currentRSS != AppleBehavior.RSS_TYPE.RSS_POPULAR && this.currentRSS != AppleBehavior.RSS_TYPE.RSS_STUDIOS && this.currentRSS != AppleBehavior.RSS_TYPE.MAIN_WEB_PAGE)
                    {
                        // For genre and studio pages the page file name is part of the URL, so the
                        // search box is hidden; search and the local lists keep it. Example:
                        // STUDIO_MGM on page 2 gives a URL ending in mgm/index2.html and the file
                        // index2.html, which the URL contains, so the box is hidden.
                        if (this.currentRSS != AppleBehavior.RSS_TYPE.CACHE && this.currentRSS != AppleBehavior.RSS_TYPE.DELETED &&
                                this.currentRSS != AppleBehavior.RSS_TYPE.DOWNLOADED && this.currentRSS != AppleBehavior.RSS_TYPE.SEARCH && this.GetRssFeedFileUrl().IndexOf(this.GetRssFile()) != -1)
                        {
                            AvailableExtentions.CurrentFrmListing.TxtSearch.Visible = false;
                            AvailableExtentions.CurrentFrmListing.CmdSearch.Visible = false;
                        }
                        else
                        {
                            AvailableExtentions.CurrentFrmListing.TxtSearch.Visible = true;
                            AvailableExtentions.CurrentFrmListing.CmdSearch.Visible = true;
                        }
                        // Places the list just under the page selector and sizes it to the rest of
                        // the window less a 20 pixel margin. The return skips the full-window
                        // layout below.
                        AvailableExtentions.CurrentFrmListing.Trailers_list.Location = new System.Drawing.Point(0, AvailableExtentions.CurrentFrmListing.CboPage.Location.Y + AvailableExtentions.CurrentFrmListing.CboPage.Size.Height);
                        AvailableExtentions.CurrentFrmListing.Trailers_list.Size = new System.Drawing.Size(((Form)AvailableExtentions.CurrentFrmListing).Size.Width, AvailableExtentions.CurrentFrmListing.Height - AvailableExtentions.CurrentFrmListing.CboPage.Location.Y - AvailableExtentions.CurrentFrmListing.CboPage.Size.Height - 20);
                        return;
                    }
                }
                // Feeds, headlines and the main page use no page selector, so the list covers the
                // window from its top-left corner.
                AvailableExtentions.CurrentFrmListing.Trailers_list.Location = new System.Drawing.Point(0, 0);
                AvailableExtentions.CurrentFrmListing.Trailers_list.Size = new System.Drawing.Size(((Form)AvailableExtentions.CurrentFrmListing).Size.Width - 5, AvailableExtentions.CurrentFrmListing.Height - 25);
            }
        }

        /// <summary>
        /// This name is the file that readers open under GetSourceDir. Local lists have no file and
        /// get "", search uses the raw SearchString, and every other list uses the last path
        /// segment of its URL.
        /// </summary>
        public override string GetRssFile()
        {
            Environment.CurrentDirectory = Application.StartupPath;
            if (this.currentRSS == AppleBehavior.RSS_TYPE.DELETED || this.currentRSS == AppleBehavior.RSS_TYPE.DOWNLOADED || this.currentRSS == AppleBehavior.RSS_TYPE.CACHE)
            {
                return "";
            }
            if (this.currentRSS != AppleBehavior.RSS_TYPE.SEARCH)
            {
                string url = this.rssfeeds[(int)this.currentRSS];

                // Paging applies only from page 2 on and never to the main page. Replace changes
                // only URLs that contain index.html, so feed file names stay as they are. Example:
                // GENRE_COMEDY on page 3 gives index3.html.
                if (this.rssfeeds[(int)this.currentRSS] != "http://www.apple.com/trailers/index.html" &&
                    this.CurrentPage > 1)
                {
                    url = this.rssfeeds[(int)this.currentRSS].Replace("index.html", "index" + this.CurrentPage + ".html");
                }
                return FileSystem.ExtractFileName(url, "/");
            }
            return this.SearchString;
        }

        /// <summary>
        /// Search results are stored in the temp folder; every other list, the local ones included,
        /// uses the cache folder.
        /// </summary>
        public override string GetSourceDir()
        {
            Environment.CurrentDirectory = Application.StartupPath;
            if (this.currentRSS != AppleBehavior.RSS_TYPE.SEARCH)
            {
                return "AppleCache";
            }
            return "AppleTemp";
        }

        /// <summary>
        /// Paging matches GetRssFile, so for feed lists the file name is always part of the URL.
        /// CurrentRSS and OnPageLoadCompleted use that containment test to tell the lists apart.
        /// </summary>
        public override string GetRssFeedFileUrl()
        {
            if (this.currentRSS == AppleBehavior.RSS_TYPE.CACHE)
            {
                return "";
            }
            // SEARCH, DELETED and DOWNLOADED fall through to the search query URL below, since
            // CACHE has already returned "".
            if (this.currentRSS != AppleBehavior.RSS_TYPE.SEARCH && this.currentRSS != AppleBehavior.RSS_TYPE.CACHE &&
                    this.currentRSS != AppleBehavior.RSS_TYPE.DELETED && this.currentRSS != AppleBehavior.RSS_TYPE.DOWNLOADED)
            {

                if (this.rssfeeds[(int)this.currentRSS] != "http://www.apple.com/trailers/index.html"
                        && this.CurrentPage > 1)
                {
                    return this.rssfeeds[(int)this.currentRSS].Replace("index.html", "index" + this.CurrentPage + ".html");
                }
                return this.rssfeeds[(int)this.currentRSS];
            }
            // Search paging counts 10 results per page. Page 0 and page 1 both start at 0, and
            // page N starts at (N - 1) * 10.
            if (this.CurrentPage == 1 || this.CurrentPage == 0)
            {
                // The search text is URL-encoded as UTF-8 so that non-ASCII characters survive in
                // the query string.
                return "http://searchcgi.apple.com/cgi-bin/sp/nph-searchpre11.pl?q=" + HttpUtility.UrlEncode(this.SearchString, System.Text.Encoding.GetEncoding("UTF-8")) + "&output=xml_no_dtd&client=default_frontend&site=us_trailers_only&lr=lang_en&sort=&access=p&oe=utf-8&filter=0&start=0";
            }
            return "http://searchcgi.apple.com/cgi-bin/sp/nph-searchpre11.pl?q=" + HttpUtility.UrlEncode(this.SearchString, System.Text.Encoding.GetEncoding("UTF-8")) + "&output=xml_no_dtd&client=default_frontend&site=us_trailers_only&lr=lang_en&sort=&access=p&oe=utf-8&filter=0&start=" + ((this.CurrentPage - 1) * 10).ToString();
        }

        public override string GetCacheFile()
        {
            Environment.CurrentDirectory = Application.StartupPath;
            return "AppleCache/cachedcls.xml";
        }

        public override string GetDeletedsFolder()
        {
            Environment.CurrentDirectory = Application.StartupPath;
            return "Appledeleted.xml";
        }

        public override string GetDownloadedsFolder()
        {
            Environment.CurrentDirectory = Application.StartupPath;
            return "Appledownlded.xml";
        }

        /// <summary>
        /// Parses only a download that neither failed nor was cancelled, but raises
        /// OnPageLoadCompleted in every case, so listeners are told either way.
        /// </summary>
        public override void OnPageLoadCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Error == null && !e.Cancelled)
            {
                // RSS_LATEST (0) is parsed as RSS XML. The second clause sends any non-search list
                // whose URL does not contain its file name the same way.
                if (this.currentRSS == 0 || (this.currentRSS != AppleBehavior.RSS_TYPE.SEARCH && this.GetRssFeedFileUrl().IndexOf(this.GetRssFile()) == -1))
                {
                    this.GetFromXML();
                }
                else
                {
                    // The six JSON feeds go to the token parser. Everything else (main page,
                    // headlines, genre and studio pages, search and the local lists) goes to
                    // extension-driven page parsing.
                    if (this.currentRSS == AppleBehavior.RSS_TYPE.RSS_EXCLUSIVE || this.currentRSS == AppleBehavior.RSS_TYPE.RSS_GENRES ||
                            this.currentRSS == AppleBehavior.RSS_TYPE.RSS_JUSTADDED || this.currentRSS == AppleBehavior.RSS_TYPE.RSS_JUSTADDED_HD ||
                            this.currentRSS == AppleBehavior.RSS_TYPE.RSS_POPULAR || this.currentRSS == AppleBehavior.RSS_TYPE.RSS_STUDIOS)
                    {
                        this.GetFromJson();
                    }
                    else
                    {
                        this.GetFromPage();
                    }
                }
            }
            BehaviourEvents.OnPageLoadCompleted(this, e);
        }

        private void GetFromPage()
        {
            string strLink;
            // Reads the stored download as UTF-8 text and lets the extension split it into item
            // fragments. The full text is kept for the paging step at the end.
            object items = this.GetItems(strLink = System.IO.File.ReadAllText(this.GetSourceDir() + "/" + FileSystem.StablizeFileName(this.GetRssFile()), System.Text.Encoding.GetEncoding("UTF-8")));
            MatchCollection matches;
            string[] trailerKeys;
            // The extension returns either a regex MatchCollection, where each match's text is one
            // item, or a string array of item fragments. Any result that is not a MatchCollection
            // is cast to string[].
            if ((matches = items as MatchCollection) != null)
            {
                // An empty result returns before GetNumberOfPage, so an empty page raises no
                // paging event.
                if (matches.Count == 0) return;

                foreach (Match m in matches)
                    this.GetItem(m.Value);

            }
            else
            {
                trailerKeys = (string[])items;
                if (trailerKeys.Length == 0)
                    return;

                foreach (string s in trailerKeys)
                    this.GetItem(s);
            }

            this.GetNumberOfPage(strLink);
        }

        private void GetFromJson()
        {
            // Walks the JSON token by token and binds no types, so nesting is ignored. Any
            // property named title at any depth starts a new trailer, and the poster, location,
            // genre, actors and director properties that follow fill it.
            String strLink = System.IO.File.ReadAllText(this.GetSourceDir() + "/" + FileSystem.StablizeFileName(this.GetRssFile()), Encoding.GetEncoding("UTF-8"));
            try
            {
                using (JsonReader reader = new JsonTextReader(new StringReader(strLink)))
                {
                    Trailer t = null;
                    try
                    {
                        while (reader.Read())
                        {
                            // The per-token catch skips only that token, for example a property
                            // seen before the first title while t is still null, or a value that
                            // fails to convert.
                            try
                            {
                                //start of one trailer
                                if (reader.TokenType == JsonToken.PropertyName &&
                                    reader.Value.ToString() == "title")
                                {
                                    // A trailer is added when the next "title" appears; the last
                                    // one after the loop.
                                    if (t != null)
                                    {
                                        this.ParentCollection.Add(t);
                                        this.theCache.Add(t);
                                    }
                                    t = new Trailer((TrailerCollection)this.ParentCollection);
                                    // Moves the reader to the value token, which is not a
                                    // PropertyName, so the later checks in this pass do not fire
                                    // on it.
                                    reader.Read();
                                    t.Name = HttpUtility.HtmlDecode(reader.Value.ToString());
                                }
                                if (reader.TokenType == JsonToken.PropertyName &&
                                    reader.Value.ToString() == "poster")
                                {
                                    reader.Read();
                                    t.Image = reader.Value.ToString();
                                }
                                if (reader.TokenType == JsonToken.PropertyName &&
                                    reader.Value.ToString() == "location")
                                {
                                    reader.Read();
                                    // location holds a site-relative path, so the site host is
                                    // prepended to make an absolute page URL.
                                    t.Url = "http://www.apple.com" + reader.Value.ToString();
                                }
                                if (reader.TokenType == JsonToken.PropertyName &&
                                    reader.Value.ToString() == "genre")
                                {
                                    reader.Read();
                                    // A null value, such as JSON null or the start of an array,
                                    // gives an empty category.
                                    t.Category = reader.Value == null ? "" : reader.Value.ToString();
                                }
                                //Actors
                                if (reader.TokenType == JsonToken.PropertyName &&
                                    reader.Value.ToString() == "actors")
                                {
                                    reader.Read();
                                    // Actors and director are appended to Description, each on a
                                    // new line with a label. Example: an empty description, actors
                                    // "A, B" and director "C" give "\nActors:A, B\nDirector:C".
                                    t.Description = t.Description + "\nActors:" + (reader.Value == null ? "" : reader.Value.ToString());
                                }
                                if (reader.TokenType == JsonToken.PropertyName &&
                                    reader.Value.ToString() == "director")
                                {
                                    reader.Read();
                                    t.Description = t.Description + "\nDirector:" + reader.Value.ToString();
                                }
                            }
                            catch
                            { }
                        }
                        // If no title was ever seen, t is null and this line throws; the outer
                        // catch then ends the method with nothing added.
                        if (!string.IsNullOrEmpty(t.description))
                        {
                            t.description = HttpUtility.HtmlDecode(t.description);
                        }
                        // The last trailer has no following title to trigger its add, so it is
                        // added here.
                        this.ParentCollection.Add(t);
                        this.theCache.Add(t);
                    }
                    catch
                    { }
                }
            }
            catch
            { }
        }

        private void GetFromXML()
        {
            XmlDocument xmlTheFeed = new XmlDocument();
            try
            {
                // The list is cleared before loading, so a feed that fails to parse leaves only
                // the trailers read before the error.
                this.ParentCollection.Items.Clear();
                xmlTheFeed.Load(this.GetSourceDir() + "/" + FileSystem.StablizeFileName(this.GetRssFile()));
                // Expects the document's second child node to be the root element (after the XML
                // declaration), with the items under the root's first child, as in the RSS
                // rss/channel layout. Any other shape throws and ends in the message box below.
                XmlNode SelectSingleNode = xmlTheFeed.ChildNodes[1].ChildNodes[0];
                for (int i = 0; i < SelectSingleNode.ChildNodes.Count; i++)
                {
                    XmlNode xmlItemNode = SelectSingleNode.ChildNodes[i];
                    if (xmlItemNode.Name == "item")
                    {
                        // The Trailer constructor builds each trailer from its own item node;
                        // nodes with other names are skipped.
                        Trailer t = new Trailer((TrailerCollection)this.ParentCollection, xmlItemNode);
                        this.ParentCollection.Add(t);
                        this.theCache.Add(t);
                    }
                }
            }
            catch (Exception e)
            {
                // Any load or parse error shows a translated message followed by the exception
                // text.
                MessageBox.Show(LanguageDictionary.Instance.GetTranslationFromKey("73") + e.Message);
            }
        }

        private void GetItem(string incomingData)
        {
            ITrailer t = null;
            // The extension builds a trailer from one fragment, using "Apple" and the current
            // list's enum name as keys. A null result means the fragment is skipped.
            t = XMLExtentions.Instance.ExecuteGetItem("Apple", this.currentRSS.ToString(), this, incomingData);
            if (t != null)
            {
                this.ParentCollection.Add(t);
                this.theCache.Add(t);
            }
        }

        private object GetItems(string _strIncomingData)
        {
            // Returns object because the extension's result type varies; GetFromPage handles the
            // two forms it accepts.
            return XMLExtentions.Instance.ExecuteGetItems<object>("Apple", this.currentRSS.ToString(), this, _strIncomingData);
        }

        private bool ArrangeGetPageNumber(WebBehavior _cwebbehavior, string incomingData)
        {
            // The result says whether paging data was found, and GetNumberOfPage raises its event
            // only when it is true.
            return XMLExtentions.Instance.ExecuteGetPaging("Apple", this.currentRSS.ToString(), this, incomingData);
        }

        private void GetNumberOfPage(string incomingData)
        {
            if (this.ArrangeGetPageNumber(this, incomingData))
            {
                // MovieCount, CurrentFirst and CurrentLast are read from this behaviour after the
                // paging call has run.
                BehaviourEvents.OnPagingCompleted(this, new PagingCompletedEventArgs(this.MovieCount, this.CurrentFirst, this.CurrentLast, null));
            }
        }

        public override void OnToolBarClick(ITreeNode Node)
        {
            // Node must be a TreeNode, or the cast throws InvalidCastException.
            XMLExtentions.Instance.ExecuteArrangeToolbarClick("Apple", this, (TreeNode)Node);
        }

        public override ITreeNode[] ArrangeToolbar()
        {
            return (ITreeNode[])XMLExtentions.Instance.ExecuteArrangeToolbar("Apple", this);
        }

        public override string AckquireLink(string url)
        {
            // Replaces any earlier extractor before starting. The link arrives through
            // extractor_LinkAckquireCompletedEvent, so this method always returns "".
            this.extractor = new AppleLinkExtractor();
            this.extractor.ParentBehavior = this;
            this.extractor.Start(url);
            return "";
        }

        public override string AckquireLink(ITrailer t)
        {
            this.extractor = new AppleLinkExtractor();
            this.extractor.ParentBehavior = this;
            // Setting Trailer before Start makes the extractor skip its cache lookup by URL, so
            // the link is attached to t.
            this.extractor.Trailer = t;
            this.extractor.Start(t.Url);
            return "";
        }

        private void extractor_LinkAckquireCompletedEvent(object sender, AsyncCompletedEventArgs e)
        {
            // Only events raised with this behaviour as sender are forwarded. The values are read
            // from this.extractor, so the extractor must already be set.
            if (sender == this)
            {
                BehaviourEvents.OnLinkAcquiredFromBehaviour(new LinkAckquiredFromBehaviourEventArgs(this.extractor.Trailer, this.extractor.LinkCatched, e.Error, e.Cancelled));
            }
        }

        /// <summary>
        /// Leaves the web client exactly as given.
        /// </summary>
        public override void ArrangeWebClient(WebClient wcCheck)
        {
        }

        public override void RetrieveClip(ITrailer t, XmlNode def)
        {
            XMLExtentions.Instance.ExecuteRSSRetrieveClip("Apple", this, t, def);
        }

        public override void GetImage(ITrailer t)
        {
            // No image is fetched: ImageGot is raised at once with the trailer and null, so no
            // download is started. The cast throws for ITrailer types other than Trailer.
            BehaviourEvents.OnImageGot(new ImageGotEventArgs((Trailer)t, null));
        }

        /// <summary>
        /// GetImage starts no download, so there is nothing to cancel.
        /// </summary>
        public override void CancelImageGet()
        {
        }

        public override string CurrentPageTypeName
        {
            get
            {
                // Names round-trip: the getter gives the enum member name, and the setter parses a
                // name back and goes through CurrentRSS, so the window reset runs as well.
                return this.currentRSS.ToString();
            }
            set
            {
                this.CurrentRSS = SystemUtility.GetEnumValue<AppleBehavior.RSS_TYPE>(value);
            }
        }

        public override bool CanYouManageThisLink(string _strURL)
        {
            // Trims, lowercases and removes every space, so a pasted link with capitals or spaces
            // still matches. It is then accepted with the full http scheme, with only the www
            // prefix, or as the bare domain.
            _strURL = _strURL.Trim().ToLower().Replace(" ", "");
            if (_strURL.StartsWith("http://www.apple.com/trailers/") || _strURL.StartsWith("www.apple.com/trailers/") || _strURL.StartsWith("apple.com/trailers/"))
            {
                return true;
            }
            return false;
        }

        public override string GetSafeRssFeed(string Feed)
        {
            // Both this method and GetUnSafeRssFeed return the feed unchanged.
            return Feed;
        }

        public override string GetUnSafeRssFeed(string Feed)
        {
            return Feed;
        }
    }
}
