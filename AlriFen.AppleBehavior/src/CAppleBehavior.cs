/*
 * Turns the web-behavior contract into one trailer site's feeds. A selected feed kind maps to a
 * download URL, a local file name and a folder, and the downloaded file is parsed into Trailer
 * objects in ParentCollection. Assigning CurrentRSS swaps the listing form's collection and lays
 * out its controls. Refresh opens the DownloadTrailers dialog, and when a download finishes
 * OnDownloadFileCompleted picks an RSS-XML, JSON or page parser by kind. Page parsing, paging,
 * toolbar building and clip retrieval go to the first registered XML extension with a fixed site
 * key and the kind's enum name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Net;
using System.Media;
using AlriFen;
using AlriFen.Classes;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using Newtonsoft.Json.Converters;
using System.Web;

namespace AlriFen
{
    public class CAppleBehavior : CWebBehavior
    {
        #region constructor
        /// <summary>
        /// The three folders are relative to the current working directory. They are made here so
        /// that later reads, which build paths under them, do not fail for a missing directory.
        /// </summary>
        public CAppleBehavior()
        {
            if (!Directory.Exists("Apple Movie Trailers"))
                Directory.CreateDirectory("Apple Movie Trailers");
            if (!Directory.Exists("AppleCache"))
                Directory.CreateDirectory("AppleCache");
            if (!Directory.Exists("AppleTemp"))
                Directory.CreateDirectory("AppleTemp");
        }
        #endregion
        #region overrided
        public override string GetMovieFolder()
        {
            return "Apple Movie Trailers";
        }
        public override string UserFriendlyName
        {
            get
            {
                return "Apple Movie Trailers";
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        #endregion

        /// <summary>
        /// Entry order is a rule: the element at index N is the feed for the RSS_TYPE whose value
        /// is N. There are 49 entries, for values 0 to 48, so inserting or removing one shifts
        /// every later kind onto the wrong URL.
        /// </summary>
        private string[] rssfeeds = new string[]
        {
	        "http://images.apple.com/trailers/rss/newtrailers.rss"
	        , "http://images.apple.com/trailers/home/feeds/just_added.json"
	        , "http://images.apple.com/trailers/home/feeds/exclusive.json"
	        , "http://images.apple.com/trailers/home/feeds/just_hd.json"
	        , "http://images.apple.com/trailers/home/feeds/most_pop.json"
	        , "http://images.apple.com/trailers/home/feeds/genres.json"
	        , "http://images.apple.com/trailers/home/feeds/studios.json"
	        , "http://www.apple.com/trailers/index.html"
	        , "http://www.apple.com/trailers/externalA.js"
	        , "http://www.apple.com/trailers/genres/action_and_adventure/index.html"
	        , "http://www.apple.com/trailers/genres/comedy/index.html"
	        , "http://www.apple.com/trailers/genres/documentary/index.html"
	        , "http://www.apple.com/trailers/genres/drama/index.html"
	        , "http://www.apple.com/trailers/genres/family/index.html"
	        , "http://www.apple.com/trailers/genres/fantasy/index.html"
	        , "http://www.apple.com/trailers/genres/foreign/index.html"
	        , "http://www.apple.com/trailers/genres/horror/index.html"
	        , "http://www.apple.com/trailers/genres/musical/index.html"
	        , "http://www.apple.com/trailers/genres/romance/index.html"
	        , "http://www.apple.com/trailers/genres/science_fiction/index.html"
	        , "http://www.apple.com/trailers/genres/thriller/index.html"
	        , "http://www.apple.com/trailers/fox/index.html"
	        , "http://www.apple.com/trailers/dreamworks/index.html"
	        , "http://www.apple.com/trailers/fineline/index.html"
	        , "http://www.apple.com/trailers/focus_features/index.html"
	        , "http://www.apple.com/trailers/fox_searchlight/index.html"
	        , "http://www.apple.com/trailers/imax/index.html"
	        , "http://www.apple.com/trailers/independent/index.html"
	        , "http://www.apple.com/trailers/lions_gate/index.html"
	        , "http://www.apple.com/trailers/mgm/index.html"
	        , "http://www.apple.com/trailers/magnolia/index.html"
	        , "http://www.apple.com/trailers/miramax/index.html"
	        , "http://www.apple.com/trailers/newline/index.html"
	        , "http://www.apple.com/trailers/newmarket/index.html"
	        , "http://www.apple.com/trailers/paramount_classics/index.html"
	        , "http://www.apple.com/trailers/paramount/index.html"
	        , "http://www.apple.com/trailers/paramount_vantage/index.html"
	        , "http://www.apple.com/trailers/picturehouse/index.html"
	        , "http://www.apple.com/trailers/rogue_pictures/index.html"
	        , "http://www.apple.com/trailers/sony_pictures/index.html"
	        , "http://www.apple.com/trailers/sony/index.html"
	        , "http://www.apple.com/trailers/thinkfilm/index.html"
	        , "http://www.apple.com/trailers/touchstone/index.html"
	        , "http://www.apple.com/trailers/turner/index.html"
	        , "http://www.apple.com/trailers/universal/index.html"
	        , "http://www.apple.com/trailers/disney/index.html"
	        , "http://www.apple.com/trailers/wb/index.html"
	        , "http://www.apple.com/trailers/warner_independent_pictures/index.html"
	        , "http://www.apple.com/trailers/weinstein/index.html"
        };

        /// <summary>
        /// A replacement array is still indexed by (int)currentRSS in GetRssFile and
        /// GetRssFeedFileUrl. It must keep the same order and hold at least 49 entries, or a feed
        /// kind indexes past its end.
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
        /// Values 0 to 48 index rssfeeds. SEARCH, CACHE, DELETED and DOWNLOADED have no array
        /// entry, and every method that indexes the array first branches away from these four.
        /// </summary>
        public enum RSS_TYPE
        {
            RSS_LATEST = 0,
            RSS_JUSTADDED = 1,
            RSS_EXCLUSIVE = 2,
            RSS_JUSTADDED_HD = 3,
            RSS_POPULAR = 4,
            RSS_GENRES = 5,
            RSS_STUDIOS = 6,
            MAIN_WEB_PAGE = 7,
            WEB_HEAD_LINES = 8,
	        GENRE_ACTION_AND_ADVENTURE = 9
	        , GENRE_COMEDY = 10
	        , GENRE_DOCUMENTARY = 11
	        , GENRE_DRAMA = 12
	        , GENRE_FAMILY = 13
	        , GENRE_FANTASY = 14
	        , GENRE_FOREIGN = 15
	        , GENRE_HORROR = 16
	        , GENRE_MUSICAL = 17
	        , GENRE_ROMANCE = 18
	        , GENRE_SCIENCE_FICTION = 19
	        , GENRE_THRILLER = 20
	        , STUDIO_FOX = 21
	        , STUDIO_DREAMWORKS = 22
	        , STUDIO_FINELINE = 23
	        , STUDIO_FOCUS_FEATURES = 24
	        , STUDIO_FOX_SEARCHLIGHT = 25
	        , STUDIO_IMAX = 26
	        , STUDIO_INDEPENDET = 27
	        , STUDIO_LIONSGATE = 28
	        , STUDIO_MGM = 29
	        , STUDIO_MAGNOLIA = 30
	        , STUDIO_MIRAMAX = 31
	        , STUDIO_NEW_LINE = 32
	        , STUDIO_NEW_MARKET = 33
	        , STUDIO_PARAMOUNT_CLASSICS = 34
	        , STUDIO_PARAMOUNT_PICTURES = 35
	        , STUDIO_PARAMOUNT_VANTAGE = 36
	        , STUDIO_PICUTE_HOUSE = 37
	        , STUDIO_ROGUE_PICTURES = 38
	        , STUDIO_SONY_PICTURES = 39
	        , STUDIO_SONY_PICTURES_CLASSICS = 40
	        , STUDIO_THINK_FILM = 41
	        , STUDIO_TOUCHSTONE_PICTURES = 42
	        , STUDIO_TURNER = 43
	        , STUDIO_UNIVERSAL_PICTURES = 44
	        , STUDIO_WALT_DISNEY_PICTURES = 45
	        , STUDIO_WARNER_BROS_PICTURES = 46
	        , STUDIO_WARNER_INDEPENDENT_PICTURES = 47
	        , STUDIO_WEINSTEIN_COMPANY = 48
            , SEARCH= 49
            , CACHE=50
            , DELETED=51
            , DOWNLOADED=52
        }
        /// <summary>
        /// Writing the field directly skips the CurrentRSS setter, so the starting value switches
        /// no collection and touches no form controls.
        /// </summary>
        private RSS_TYPE currentRSS = RSS_TYPE.RSS_LATEST;

        public RSS_TYPE CurrentRSS
        {
            get
            {
                return currentRSS;
            }
            set
            {
                // The field is set first because GetRssFeedFileUrl and GetRssFile, called further
                // down for the layout, read the new kind.
                currentRSS = value;
                TrailerCollection _newCollection = null;
                // The three stored lists are shared static collections shown as they are, not
                // reloaded, so the form and ParentCollection both point at the same instance.
                if (value == RSS_TYPE.CACHE)
                {
                    CommonFunctions.CurrentFrmListing.Trailers = _newCollection = TrailerCollection.theCache;
                    ParentCollection = _newCollection;
                }
                else if (value == RSS_TYPE.DELETED)
                {
                    CommonFunctions.CurrentFrmListing.Trailers = _newCollection = TrailerCollection.DeletedTrailers;
                    ParentCollection = _newCollection;
                }
                else if (value == RSS_TYPE.DOWNLOADED)
                {
                    CommonFunctions.CurrentFrmListing.Trailers = _newCollection = TrailerCollection.DownloadedTrailers;
                    ParentCollection = _newCollection;
                }
                else
                {
                    // Every downloadable kind and SEARCH get a fresh collection, and the count
                    // labels are hidden until paging information arrives through OnPagesGot.
                    CommonFunctions.CurrentFrmListing.Trailers = _newCollection = new TrailerCollection();
                    ParentCollection = _newCollection;
                    ParentCollection.items.Clear();
                    CommonFunctions.CurrentFrmListing.LblMovies.Visible = false;
                    CommonFunctions.CurrentFrmListing.LblOf.Visible = false;
                    CommonFunctions.CurrentFrmListing.LblSlash.Visible = false;
                }
                // Thumbnails belong to the previous list, so both image stores are emptied
                // whatever the new kind is.
                CommonFunctions.CurrentFrmListing.Imagedownloaderlist.Clear();
                CommonFunctions.CurrentFrmListing.ImageList1.Images.Clear();
                CommonFunctions.CurrentFrmListing.TxtSearch.Visible = true;
                CommonFunctions.CurrentFrmListing.CmdSearch.Visible = true;
                // This picks the layout. MAIN_WEB_PAGE maps to the unpaged index page and
                // WEB_HEAD_LINES is excluded by name, so both fall to the else branch. CACHE is
                // excluded too, though its empty URL would pass the first test. Every other kind
                // takes this branch.
                if ((CurrentRSS == RSS_TYPE.SEARCH
                    || GetRssFeedFileUrl() != "http://www.apple.com/trailers/index.html")
                    && currentRSS != RSS_TYPE.WEB_HEAD_LINES
                    && CurrentRSS != RSS_TYPE.CACHE)
                {
                    // Only DELETED and DOWNLOADED reach here and pass. For them GetRssFile returns
                    // an empty string, and IndexOf of an empty string is 0, so the search box is
                    // hidden for the stored lists.
                    if ((currentRSS == RSS_TYPE.CACHE || currentRSS == RSS_TYPE.DELETED || currentRSS == RSS_TYPE.DOWNLOADED)
                        && currentRSS != RSS_TYPE.SEARCH
                        && GetRssFeedFileUrl().IndexOf(GetRssFile()) != -1)
                    {
                        CommonFunctions.CurrentFrmListing.TxtSearch.Visible = false;
                        CommonFunctions.CurrentFrmListing.CmdSearch.Visible = false;
                    }
                    else
                    {
                        CommonFunctions.CurrentFrmListing.TxtSearch.Visible = true;
                        CommonFunctions.CurrentFrmListing.CmdSearch.Visible = true;
                    }
                    // The list starts just below the page combo box and fills the rest of the
                    // form's height, less a 20-pixel margin.
                    CommonFunctions.CurrentFrmListing.Trailers_list.Location = new System.Drawing.Point(0, CommonFunctions.CurrentFrmListing.CboPage.Location.Y + CommonFunctions.CurrentFrmListing.CboPage.Size.Height);
                    CommonFunctions.CurrentFrmListing.Trailers_list.Size = new System.Drawing.Size(CommonFunctions.CurrentFrmListing.Size.Width, CommonFunctions.CurrentFrmListing.Height - CommonFunctions.CurrentFrmListing.CboPage.Location.Y - CommonFunctions.CurrentFrmListing.CboPage.Size.Height - 20);
                }
                else
                {
                    // Kinds without paging use the whole form, less small margins, since the page
                    // combo box is not needed.
                    CommonFunctions.CurrentFrmListing.Trailers_list.Location = new System.Drawing.Point(0, 0);
                    CommonFunctions.CurrentFrmListing.Trailers_list.Size = new System.Drawing.Size(CommonFunctions.CurrentFrmListing.Size.Width - 5, CommonFunctions.CurrentFrmListing.Height - 25);
                }
            }
        }

        /// <summary>
        /// Returns the local file name the download is saved under: empty for the stored lists, the
        /// search text for SEARCH, and otherwise a name taken from the feed URL by
        /// FileSystem.ExtractFileName with "/" as separator.
        /// </summary>
        public override string GetRssFile()
        {
            if (currentRSS == RSS_TYPE.DELETED || currentRSS == RSS_TYPE.DOWNLOADED || currentRSS == RSS_TYPE.CACHE)
                return "";
            else if (currentRSS != RSS_TYPE.SEARCH)
            {
                // Paged studio and genre pages swap index.html for index_N.html, so page 3 gives
                // index_3.html. Feeds without index.html in their URL, and the main index page,
                // keep the URL as listed whatever the page.
                return FileSystem.ExtractFileName((rssfeeds[(int)currentRSS] != "http://www.apple.com/trailers/index.html" && CurrentPage>1)?  rssfeeds[(int)currentRSS].Replace("index.html", "index_"+CurrentPage+".html"):rssfeeds[(int)currentRSS], "/");
            }
            else
            {
                return SearchString;
            }
        }
        /// <summary>
        /// Search results go to the temp folder. Every other kind, stored lists included, reads
        /// from the cache folder.
        /// </summary>
        public override string GetSourceDir()
        {
            if (currentRSS != RSS_TYPE.SEARCH)
            {
                return "AppleCache";
            }
            else
            {
                return "AppleTemp";
            }
        }
        public override string GetRssFeedFileUrl()
        {

            // CACHE has no remote source. DELETED and DOWNLOADED fall to the search branch below,
            // building a search URL from SearchString.
            if (currentRSS == RSS_TYPE.CACHE)
                return "";
            else if (currentRSS != RSS_TYPE.SEARCH
                && currentRSS != RSS_TYPE.CACHE
                && currentRSS != RSS_TYPE.DELETED && currentRSS != RSS_TYPE.DOWNLOADED)
            {
                // Uses the same paging rule as GetRssFile, so the URL and the local name change
                // together: page 2 of a studio page downloads index_2.html and saves it as
                // index_2.html.
                return (rssfeeds[(int)currentRSS] != "http://www.apple.com/trailers/index.html" && CurrentPage>1)  
                    ?  rssfeeds[(int)currentRSS].Replace("index.html", "index_"+CurrentPage+".html")
                    :rssfeeds[(int)currentRSS];
            }
            else
            {
                // Pages 0 and 1 both map to start=0. Later pages use (CurrentPage-1)*10, so page 2
                // gives start=10.
                if ((CurrentPage == 1 || CurrentPage == 0))
                    return "http://searchcgi.apple.com/cgi-bin/sp/nph-searchpre11.pl?q="+HttpUtility.UrlEncode(SearchString,System.Text.Encoding.GetEncoding("UTF-8"))+"&output=xml_no_dtd&client=default_frontend&site=us_trailers_only&lr=lang_en&sort=&access=p&oe=utf-8&filter=0&start=0";
                else
                    return "http://searchcgi.apple.com/cgi-bin/sp/nph-searchpre11.pl?q=" + HttpUtility.UrlEncode(SearchString, System.Text.Encoding.GetEncoding("UTF-8")) + "&output=xml_no_dtd&client=default_frontend&site=us_trailers_only&lr=lang_en&sort=&access=p&oe=utf-8&filter=0&start="+((CurrentPage-1)*10);
            }
        }

        public override string GetCacheFile()
        {
            return "AppleCache/cachedcls.xml";
        }

        public override string GetDeletedsFolder()
        {
            return "Appledeleted.xml";
        }

        public override string GetDownloadedsFolder()
        {
            return "Appledownlded.xml";

        }

        public override string GetTypeName()
        {
            return "AppleBehavior";
        }

        public override string GetCacheFolder()
        {
            return "AppleCache";
        }

        public override string GetTempFolder()
        {
            return "AppleTemp";
        }

        /// <summary>
        /// The parser is chosen only when the download succeeded and was not cancelled. The
        /// completion event is raised in every case with the same arguments, so listeners must
        /// check Error and Cancelled themselves.
        /// </summary>
        public override void OnDownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Error == null && !e.Cancelled)
            {
                // RSS_LATEST, value 0, is the RSS feed and goes to the XML parser. This test also
                // sends a non-search kind there when its URL does not contain its own local file
                // name.
                if (currentRSS == 0 || 
                    (currentRSS !=RSS_TYPE.SEARCH && GetRssFeedFileUrl().IndexOf(GetRssFile())==-1))
                    GetFromXML(); 
                else if (currentRSS == RSS_TYPE.RSS_EXCLUSIVE 
                    || currentRSS == RSS_TYPE.RSS_GENRES
                    || currentRSS == RSS_TYPE.RSS_JUSTADDED
                    || currentRSS == RSS_TYPE.RSS_JUSTADDED_HD
                    || currentRSS == RSS_TYPE.RSS_POPULAR
                    || currentRSS == RSS_TYPE.RSS_STUDIOS
                    )
                    GetFromJson();
                else
                    GetFromPage();
            }
            if (OnCollectionGetCompleted != null)
                OnCollectionGetCompleted(this, e);
        }

        /// <summary>
        /// Reads the saved page as UTF-8 from the source folder under the
        /// FileSystem.StablizeFileName form of the name. It adds one trailer per extension match
        /// and then asks the extension for paging.
        /// </summary>
        private void GetFromPage()
        {
            string _strContent = File.ReadAllText(GetSourceDir() + "/" + FileSystem.StablizeFileName(GetRssFile()), System.Text.Encoding.GetEncoding("UTF-8"));
            System.Text.RegularExpressions.MatchCollection mcs = GetItems(_strContent);
            // With no matches the page count step is skipped, so OnPagesGot is not raised for an
            // empty page.
            if (mcs.Count == 0)
                return;
            foreach (System.Text.RegularExpressions.Match m in mcs)
            {
                GetItem(m.Value);
            }
            GetNumberOfPage(_strContent);
        }

        /// <summary>
        /// Streams the JSON tokens instead of binding to types. Each "title" property opens a new
        /// Trailer, and the properties that follow fill it until the next "title". The collection
        /// is not cleared here; the CurrentRSS setter or Refresh has already emptied it.
        /// </summary>
        private void GetFromJson()
        {
            string _strContent = File.ReadAllText(GetSourceDir() + "/" + FileSystem.StablizeFileName(GetRssFile()), System.Text.Encoding.GetEncoding("UTF-8"));
            try
            {

                using (JsonReader reader = new JsonReader(new StringReader(_strContent)))
                {
                    Trailer t = null;
                    try
                    {
                        while (reader.Read())
                        {
                            // A failure on one token is swallowed and reading goes on. For
                            // example, a "poster" that comes before any "title" hits a null
                            // trailer and is simply skipped.
                            try
                            {
                                if (reader.TokenType == JsonToken.PropertyName
                                    && reader.Value.ToString() == "title")
                                {
                                    // Reaching a new title means the previous trailer is complete,
                                    // so it is added before a new one is started.
                                    if (t != null)
                                    {
                                        ParentCollection.Add(t);
                                    }
                                    t = new Trailer();
                                    // Read advances from the property name to its value token,
                                    // whose Value holds the string.
                                    reader.Read();
                                    // Titles are HTML-decoded, so an entity such as &amp; becomes
                                    // &.
                                    t.name = HttpUtility.HtmlDecode(reader.Value.ToString());
                                }
                                if (reader.TokenType == JsonToken.PropertyName
                                    && reader.Value.ToString() == "poster"
                                    )
                                {
                                    reader.Read();
                                    t.image = reader.Value.ToString();
                                }
                                if (reader.TokenType == JsonToken.PropertyName
                                    && reader.Value.ToString() == "location"
                                    )
                                {
                                    reader.Read();
                                    // Locations are site-relative paths, so the host is prefixed
                                    // to make a full URL.
                                    t.url = "http://www.apple.com" + reader.Value.ToString();
                                }
                                if (reader.TokenType == JsonToken.PropertyName
                                    && reader.Value.ToString() == "genre"
                                    )
                                {
                                    reader.Read();
                                    // A null value token, or a non-scalar one such as the start of
                                    // an array, has a null Value and gives an empty category.
                                    t.category = (reader.Value==null? "" :reader.Value.ToString());
                                }
                                if (reader.TokenType == JsonToken.PropertyName
                                    && reader.Value.ToString() == "actors"
                                    )
                                {
                                    reader.Read();
                                    // Actors and director are appended to the description, each on
                                    // its own line with a label. Two trailers that list actors
                                    // give two separate Actors lines, one in each description.
                                    t.description += "\nActors:" + (reader.Value==null?"":reader.Value.ToString());
                                }
                                if (reader.TokenType == JsonToken.PropertyName
                                    && reader.Value.ToString() == "director"
                                    )
                                {
                                    reader.Read();
                                    t.description += "\nDirector:" + reader.Value.ToString();
                                }
                            }
                            catch
                            {
                            }
                        }
                        // The last trailer has no following title to trigger its Add, so it is
                        // added after the loop. If Read itself throws in the loop condition, the
                        // middle catch skips this step and that trailer is dropped.
                        if (t != null)
                        {
                            ParentCollection.Add(t);
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }

        private void GetFromXML()
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            // With no resolver set, the loader does not fetch external DTDs or entities named in
            // the feed.
            doc.XmlResolver = null;
            try
            {
                // The collection is emptied first. On failure, the trailers added before the error
                // stay in it.
                ParentCollection.items.Clear();
                doc.Load(GetSourceDir() + "/" + FileSystem.StablizeFileName(GetRssFile()));
                // Expects the root element as the document's second child, after the XML
                // declaration, and takes its first child, the channel in RSS layout. Only "item"
                // children become trailers, and the channel's other children are skipped.
                System.Xml.XmlNode nd = doc.ChildNodes[1].ChildNodes[0];
                for (int i = 0; i < nd.ChildNodes.Count; i++)
                {
                    System.Xml.XmlNode node = nd.ChildNodes[i];
                    if (node.Name == "item")
                    {
                        Trailer t = new Trailer(node);
                        ParentCollection.Add(t);
                    }
                }
            }
            catch (System.Exception exc)
            {
                // Any load or parse error, including a missing or malformed file, is shown to the
                // user as a localized message with the exception text.
                System.Windows.Forms.MessageBox.Show(Localization.GetResourceString("Error while downloading RSS page and creating movie object") + exc.Message);
            }
        }

        private void GetItem(string incomingData)
        {
            Trailer _newTrailer = null;
            // The extension turns one matched fragment into a trailer and may return null, in
            // which case nothing is added.
            _newTrailer = XMLExtentionCollection.Extensions[0].ExecuteGetItem("Apple", currentRSS.ToString(), this, incomingData);
            if (_newTrailer!=null)
                ParentCollection.Add(_newTrailer);
        }

        private System.Text.RegularExpressions.MatchCollection GetItems(string _strIncomingData)
        {
            // The site key and the current kind's enum name let the extension pick the matching
            // rules for each feed kind.
            return XMLExtentionCollection.Extensions[0].ExecuteGetItems("Apple", currentRSS.ToString(), this, _strIncomingData);
        }

        private bool ArrangeGetPageNumber(CWebBehavior _cwebbehavior, string incomingData)
        {
            // The first argument is not forwarded; the extension always receives this behavior.
            return XMLExtentionCollection.Extensions[0].ExecuteGetPaging("Apple", currentRSS.ToString(), this, incomingData);
        }

        private void GetNumberOfPage(string incomingData)
        {
            // Paging is reported only when the extension returns true.
            if (ArrangeGetPageNumber(this, incomingData))
            {
                if (OnPagesGot != null)
                {
                    // Sends MovieCount, CurrentFirst and CurrentLast as they stand after the
                    // extension call.
                    OnPagesGot(MovieCount, CurrentFirst, CurrentLast);
                }
            }
        }

        public override void OnToolBarClick(TreeNode Node)
        {
            XMLExtentionCollection.Extensions[0].ExecuteArrangeToolbarClick("Apple", this, Node);            
        }

        public override void Refresh()
        {
            // The stored lists are shown as loaded and are never downloaded again.
            if (CurrentRSS != RSS_TYPE.CACHE && CurrentRSS != RSS_TYPE.DELETED && CurrentRSS != RSS_TYPE.DOWNLOADED)
            {
                // For a search the query is taken fresh from the form's text box, so an edited box
                // is used even on a plain refresh.
                if (CurrentRSS == RSS_TYPE.SEARCH)
                    SearchString = CommonFunctions.CurrentFrmListing.TxtSearch.Text;
                ParentCollection.items.Clear();
                CommonFunctions.CurrentFrmListing.Imagedownloaderlist.Clear();
                CommonFunctions.CurrentFrmListing.ImageList1.Images.Clear();

                // A blank query stops after clearing, so no download dialog opens. A null
                // SearchString does not stop here.
                if (CurrentRSS == RSS_TYPE.SEARCH && SearchString!=null && SearchString.Trim()=="")
                {
                    return;
                }

                // The dialog is modal, so Refresh returns only after it closes. The dialog is
                // handed the collection to fill.
                DownloadTrailers d = new DownloadTrailers(ParentCollection);
                d.ShowDialog();
            }
        }

        public override void Search()
        {
            if (CommonFunctions.CurrentFrmListing.TxtSearch.Text.Trim() != "")
            {
                // Going through the property setter first switches to a fresh collection and the
                // search layout. Refresh then copies the text into SearchString and downloads.
                CurrentRSS = RSS_TYPE.SEARCH;
                Refresh();
            }
            else
            {
                MessageBox.Show(CommonFunctions.CurrentFrmListing, Localization.GetResourceString("You should type some key words to search"));
            }
        }

        public override void ArrangeToolbar()
        {
            System.Windows.Forms.TreeNode[] _newNode = null;
            // Toolbar nodes come from the extension. A null result adds nothing to the main form's
            // tree.
            _newNode = XMLExtentionCollection.Extensions[0].ExecuteArrangeToolbar("Apple", this);            
            if (_newNode != null)
                CommonFunctions.CurrentFrmAlriFen.TreeView1.Nodes.AddRange(_newNode);
        }

        public override void SetLanguage()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        CAppleLinkExtractor extractor = null;

        /// <summary>
        /// A new extractor is made for each call and kept in the field. The link is delivered
        /// through OnLinkGot, not returned, so the returned string is always empty.
        /// </summary>
        public override string AckquireLink(string url)
        {
            extractor = new CAppleLinkExtractor();
            extractor.ParentBehavior = this;
            // The completion handler reads the extractor field, so it reports the extractor most
            // recently started.
            extractor.LinkAckquireCompletedEvent += new CLinkExtractor.LinkAckquireCompletedEventHandler(extractor_LinkAckquireCompletedEvent);
            extractor.Start(url);
            return "";
        }

        public override string AckquireLink(Trailer t)
        {
            // Uses only the trailer's URL.
            AckquireLink(t.url);
            return "";
        }

        private void extractor_LinkAckquireCompletedEvent(object sender, AsyncCompletedEventArgs e)
        {
            if (OnLinkGot!=null)
                OnLinkGot(this, new CWebBehavior.LinkGotEventArgs(extractor.LinkCatched, extractor.DownloadFileName));
        }

        public override void ArrangeWebClient(WebClient wcCheck)
        {
        }

        public override void Play()
        {            
        }

        public override void RetrieveClip(Trailer t,System.Xml.XmlNode def)
        {
            // Clip retrieval for RSS items is left wholly to the extension, along with the given
            // definition node.
            XMLExtentionCollection.Extensions[0].ExecuteRSSRetrieveClip("Apple", this, t, def);
        }

        public override void GetImage(Trailer t)
        {
            // No image is fetched here; listeners get the trailer at once and load its image
            // themselves.
            if (OnImageGot != null)
                OnImageGot(this, new ImageGotEventArgs(t));
        }

        public override void CancelImageGet()
        {
            
        }

        public override string CurrentPageTypeName
        {
            get
            {
                // The enum name acts as a text key; for example RSS_POPULAR reads back as
                // "RSS_POPULAR".
                return currentRSS.ToString();
            }
            set
            {
                // The name is parsed back to RSS_TYPE and assigned through CurrentRSS, so the full
                // setter, with its collection switch and layout change, runs here too.
                CurrentRSS = AlriFen.Classes.CommonFunctions.GetEnumValue<RSS_TYPE>(value);
            }
        }

        
    }
}
