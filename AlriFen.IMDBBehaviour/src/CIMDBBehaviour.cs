/*
 * Implements the IMDB source of the trailer browser: an RSS_TYPE value picks which IMDB list is
 * shown, and most parsing and toolbar work is handed to the first registered XML extension, keyed
 * by "IMDB" and the page's enum name. Setting CurrentRSS swaps the trailer collection that this
 * behaviour and the listing form share, then resets the form's images and layout. Refresh shows a
 * DownloadTrailers dialog for that collection. When a download completes, OnDownloadFileCompleted
 * reads the saved page from the cache or temp folder, splits it into matches and turns each into a
 * Trailer added to ParentCollection, then raises OnCollectionGetCompleted. Images are fetched one
 * at a time through a single WebClient into the temp folder, and link lookups go through a
 * CIMDBLinkExtractor that reports back through OnLinkGot.
 */
using System;
using System.Collections.Generic;
using System.Text;
using AlriFen.Classes;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.Xml;
using System.Web;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Xml.XPath;
using System.ComponentModel;


namespace AlriFen
{
/// <summary>
/// Behaviour for the IMDB source, built on CWebBehavior. The shown page is held in currentRSS,
/// which starts at BOX_OFFICE_US until CurrentRSS or CurrentPageTypeName is set.
/// </summary>
public class CIMDBBehaviour:CWebBehavior
    {
        #region Public Properties
        /// <summary>
        /// Gives access to rssfeeds, whose entries line up by position with RSS_TYPE from
        /// RANDOM_MOVIE to NOW_PLAYING; the setter swaps in the given array as is, with no check of
        /// its length or order.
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
        #endregion
        #region members
        /// <summary>
        /// Names every page this source can show. For each value up to NOW_PLAYING, its integer is
        /// also the position of its address in rssfeeds: RANDOM_MOVIE is 0, TRAILERS_A is 1,
        /// TOP_250 is 28 and NOW_PLAYING is 110. CurrentRSS stores that integer in ExtraData and
        /// CurrentPageTypeName uses the value's name, so renaming or reordering members changes
        /// both.
        /// </summary>
        public enum RSS_TYPE
        {
            RANDOM_MOVIE,
            /// <summary>
            /// TRAILERS_A to TRAILERS_OTHER are the 27 alphabetical trailer sections, A to Z plus
            /// Other, at positions 1 to 27 of rssfeeds.
            /// </summary>
            TRAILERS_A,
            TRAILERS_B,
            TRAILERS_C,
            TRAILERS_D,
            TRAILERS_E,
            TRAILERS_F,
            TRAILERS_G,
            TRAILERS_H,
            TRAILERS_I,
            TRAILERS_J,
            TRAILERS_K,
            TRAILERS_L,
            TRAILERS_M,
            TRAILERS_N,
            TRAILERS_O,
            TRAILERS_P,
            TRAILERS_Q,
            TRAILERS_R,
            TRAILERS_S,
            TRAILERS_T,
            TRAILERS_U,
            TRAILERS_V,
            TRAILERS_W,
            TRAILERS_X,
            TRAILERS_Y,
            TRAILERS_Z,
            TRAILERS_OTHER,
            /// <summary>
            /// TOP_250 to BOX_OFFICE_ALLTIME_WORLDWIDE are the fixed charts and box office lists,
            /// each named explicitly in the switch in OnDownloadFileCompleted.
            /// </summary>
            TOP_250,
            BOTTOM_100,
            BOX_OFFICE_US,
            BOX_OFFICE_UK,
            TOP_50_VIDEO_RENTALS_WEEKLY,
            BOX_OFFICE_ALLTIME_US,
            BOX_OFFICE_ALLTIME_INTERNATIONAL,
            BOX_OFFICE_ALLTIME_WORLDWIDE,
            /// <summary>
            /// The genre, decade and gender chart values map to the /chart/ pages and reach
            /// GetTrailersGeneral through the switch's default case.
            /// </summary>
            CHARTS_GENRE_ACTION,
            CHARTS_GENRE_ADVENTURE,
            CHARTS_GENRE_ANIMATION,
            CHARTS_GENRE_BIOGRAPHY,
            CHARTS_GENRE_COMEDY,
            CHARTS_GENRE_CRIME,
            CHARTS_GENRE_DOCUMENTARY,
            CHARTS_GENRE_DRAMA,
            CHARTS_GENRE_FAMILY,
            CHARTS_GENRE_FANTASY,
            CHARTS_GENRE_FILM_NOIR,
            CHARTS_GENRE_HISTORY,
            CHARTS_GENRE_HORROR,
            CHARTS_GENRE_INDEPENDENT,
            CHARTS_GENRE_MUSIC,
            CHARTS_GENRE_MUSICAL,
            CHARTS_GENRE_MYSTERY,
            CHARTS_GENRE_ROMANCE,
            CHARTS_GENRE_SCI_FI,
            CHARTS_GENRE_SHORT,
            CHARTS_GENRE_SPORT,
            CHARTS_GENRE_THRILLER,
            CHARTS_GENRE_TV_MINI_SERIES,
            CHARTS_GENRE_WAR,
            CHARTS_GENRE_WESTERN,
            CHARTS_DECADE_1910_20,
            CHARTS_DECADE_1920_29,
            CHARTS_DECADE_1930_39,
            CHARTS_DECADE_1940_49,
            CHARTS_DECADE_1950_59,
            CHARTS_DECADE_1960_69,
            CHARTS_DECADE_1970_79,
            CHARTS_DECADE_1980_89,
            CHARTS_DECADE_1990_99,
            CHARTS_DECADE_2000_2009,
            CHARTS_GENDER_MALE,
            CHARTS_GENDER_FEMALE,
            /// <summary>
            /// The CHARTS_LAST_WEEK values point to the same chart pages with ?mode=popular added,
            /// in the same genre and decade order as above.
            /// </summary>
            CHARTS_LAST_WEEK_GENRE_ACTION,
            CHARTS_LAST_WEEK_GENRE_ADVENTURE,
            CHARTS_LAST_WEEK_GENRE_ANIMATION,
            CHARTS_LAST_WEEK_GENRE_BIOGRAPHY,
            CHARTS_LAST_WEEK_GENRE_COMEDY,
            CHARTS_LAST_WEEK_GENRE_CRIME,
            CHARTS_LAST_WEEK_GENRE_DOCUMENTARY,
            CHARTS_LAST_WEEK_GENRE_DRAMA,
            CHARTS_LAST_WEEK_GENRE_FAMILY,
            CHARTS_LAST_WEEK_GENRE_FANTASY,
            CHARTS_LAST_WEEK_GENRE_FILM_NOIR,
            CHARTS_LAST_WEEK_GENRE_HISTORY,
            CHARTS_LAST_WEEK_GENRE_HORROR,
            CHARTS_LAST_WEEK_GENRE_INDEPENDENT,
            CHARTS_LAST_WEEK_GENRE_MUSIC,
            CHARTS_LAST_WEEK_GENRE_MUSICAL,
            CHARTS_LAST_WEEK_GENRE_MYSTERY,
            CHARTS_LAST_WEEK_GENRE_ROMANCE,
            CHARTS_LAST_WEEK_GENRE_SCI_FI,
            CHARTS_LAST_WEEK_GENRE_SHORT,
            CHARTS_LAST_WEEK_GENRE_SPORT,
            CHARTS_LAST_WEEK_GENRE_THRILLER,
            CHARTS_LAST_WEEK_GENRE_TV_MINI_SERIES,
            CHARTS_LAST_WEEK_GENRE_WAR,
            CHARTS_LAST_WEEK_GENRE_WESTERN,
            CHARTS_LAST_WEEK_DECADE_1910_20,
            CHARTS_LAST_WEEK_DECADE_1920_29,
            CHARTS_LAST_WEEK_DECADE_1930_39,
            CHARTS_LAST_WEEK_DECADE_1940_49,
            CHARTS_LAST_WEEK_DECADE_1950_59,
            CHARTS_LAST_WEEK_DECADE_1960_69,
            CHARTS_LAST_WEEK_DECADE_1970_79,
            CHARTS_LAST_WEEK_DECADE_1980_89,
            CHARTS_LAST_WEEK_DECADE_1990_99,
            CHARTS_LAST_WEEK_DECADE_2000_2009,
            /// <summary>
            /// AWARDS, IN_THIS_YEAR and NOW_PLAYING are the last values that have an address;
            /// rssfeeds ends at NOW_PLAYING.
            /// </summary>
            AWARDS,
            IN_THIS_YEAR,
            NOW_PLAYING,
            /// <summary>
            /// SEARCH, CACHE, DELETED and DOWNLOADED have no entry in rssfeeds. SEARCH reads its
            /// page from IMDBTemp, while CACHE, DELETED and DOWNLOADED show the shared
            /// TrailerCollection lists and are skipped by Refresh.
            /// </summary>
            SEARCH,
            CACHE,
            DELETED,
            DOWNLOADED
        }
        /// <summary>
        /// defines urls of the IMDB pages
        /// </summary>
        private  string[] rssfeeds = new string[]{@"http://www.imdb.com/RandomTitle" ,
        @"http://us.imdb.com/Sections/Trailers/A",
        @"http://us.imdb.com/Sections/Trailers/B",
        @"http://us.imdb.com/Sections/Trailers/C",
        @"http://us.imdb.com/Sections/Trailers/D",
        @"http://us.imdb.com/Sections/Trailers/E",
        @"http://us.imdb.com/Sections/Trailers/F",
        @"http://us.imdb.com/Sections/Trailers/G",
        @"http://us.imdb.com/Sections/Trailers/H",
        @"http://us.imdb.com/Sections/Trailers/I",
        @"http://us.imdb.com/Sections/Trailers/J",
        @"http://us.imdb.com/Sections/Trailers/K",
        @"http://us.imdb.com/Sections/Trailers/L",
        @"http://us.imdb.com/Sections/Trailers/M",
        @"http://us.imdb.com/Sections/Trailers/N",
        @"http://us.imdb.com/Sections/Trailers/O",
        @"http://us.imdb.com/Sections/Trailers/P",
        @"http://us.imdb.com/Sections/Trailers/Q",
        @"http://us.imdb.com/Sections/Trailers/R",
        @"http://us.imdb.com/Sections/Trailers/S",
        @"http://us.imdb.com/Sections/Trailers/T",
        @"http://us.imdb.com/Sections/Trailers/U",
        @"http://us.imdb.com/Sections/Trailers/V",
        @"http://us.imdb.com/Sections/Trailers/W",
        @"http://us.imdb.com/Sections/Trailers/X",
        @"http://us.imdb.com/Sections/Trailers/Y",
        @"http://us.imdb.com/Sections/Trailers/Z",
        @"http://us.imdb.com/Sections/Trailers/Other",
        @"http://www.imdb.com/chart/top",
        @"http://www.imdb.com/chart/bottom",
        @"http://www.imdb.com/boxoffice/",
        @"http://www.imdb.com/boxoffice/?region=uk",
        @"http://www.imdb.com/boxoffice/rentals",
        @"http://www.imdb.com/boxoffice/alltimegross",
        @"http://www.imdb.com/boxoffice/alltimegross?region=non-us",
        @"http://www.imdb.com/boxoffice/alltimegross?region=world-wide",
        @"http://www.imdb.com/chart/action",
        @"http://www.imdb.com/chart/adventure",
        @"http://www.imdb.com/chart/animation",
        @"http://www.imdb.com/chart/biography",
        @"http://www.imdb.com/chart/comedy",
        @"http://www.imdb.com/chart/crime",
        @"http://www.imdb.com/chart/documentary",
        @"http://www.imdb.com/chart/drama",
        @"http://www.imdb.com/chart/family",
        @"http://www.imdb.com/chart/fantasy",
        @"http://www.imdb.com/chart/filmnoir",
        @"http://www.imdb.com/chart/history",
        @"http://www.imdb.com/chart/horror",
        @"http://www.imdb.com/chart/independent",
        @"http://www.imdb.com/chart/music",
        @"http://www.imdb.com/chart/musical",
        @"http://www.imdb.com/chart/mystery",
        @"http://www.imdb.com/chart/romance",
        @"http://www.imdb.com/chart/scifi",
        @"http://www.imdb.com/chart/short",
        @"http://www.imdb.com/chart/sport",
        @"http://www.imdb.com/chart/thriller",
        @"http://www.imdb.com/chart/tvminiseries",
        @"http://www.imdb.com/chart/war",
        @"http://www.imdb.com/chart/western",
        @"http://www.imdb.com/chart/1910s",
        @"http://www.imdb.com/chart/1920s",
        @"http://www.imdb.com/chart/1930s",
        @"http://www.imdb.com/chart/1940s",
        @"http://www.imdb.com/chart/1950s",
        @"http://www.imdb.com/chart/1960s",
        @"http://www.imdb.com/chart/1970s",
        @"http://www.imdb.com/chart/1980s",
        @"http://www.imdb.com/chart/1990s",
        @"http://www.imdb.com/chart/2000s",
        @"http://www.imdb.com/chart/male",
        @"http://www.imdb.com/chart/female",        
        @"http://www.imdb.com/chart/action?mode=popular",
        @"http://www.imdb.com/chart/adventure?mode=popular",
        @"http://www.imdb.com/chart/animation?mode=popular",
        @"http://www.imdb.com/chart/biography?mode=popular",
        @"http://www.imdb.com/chart/comedy?mode=popular",
        @"http://www.imdb.com/chart/crime?mode=popular",
        @"http://www.imdb.com/chart/documentary?mode=popular",
        @"http://www.imdb.com/chart/drama?mode=popular",
        @"http://www.imdb.com/chart/family?mode=popular",
        @"http://www.imdb.com/chart/fantasy?mode=popular",
        @"http://www.imdb.com/chart/filmnoir?mode=popular",
        @"http://www.imdb.com/chart/history?mode=popular",
        @"http://www.imdb.com/chart/horror?mode=popular",
        @"http://www.imdb.com/chart/independent?mode=popular",
        @"http://www.imdb.com/chart/music?mode=popular",
        @"http://www.imdb.com/chart/musical?mode=popular",
        @"http://www.imdb.com/chart/mystery?mode=popular",
        @"http://www.imdb.com/chart/romance?mode=popular",
        @"http://www.imdb.com/chart/scifi?mode=popular",
        @"http://www.imdb.com/chart/short?mode=popular",
        @"http://www.imdb.com/chart/sport?mode=popular",
        @"http://www.imdb.com/chart/thriller?mode=popular",
        @"http://www.imdb.com/chart/tvminiseries?mode=popular",
        @"http://www.imdb.com/chart/war?mode=popular",
        @"http://www.imdb.com/chart/western?mode=popular",
        @"http://www.imdb.com/chart/1910s?mode=popular",
        @"http://www.imdb.com/chart/1920s?mode=popular",
        @"http://www.imdb.com/chart/1930s?mode=popular",
        @"http://www.imdb.com/chart/1940s?mode=popular",
        @"http://www.imdb.com/chart/1950s?mode=popular",
        @"http://www.imdb.com/chart/1960s?mode=popular",
        @"http://www.imdb.com/chart/1970s?mode=popular",
        @"http://www.imdb.com/chart/1980s?mode=popular",
        @"http://www.imdb.com/chart/1990s?mode=popular",
        @"http://www.imdb.com/chart/2000s?mode=popular",
        @"http://www.imdb.com/Sections/Awards/Events",
        @"http://www.imdb.com/Sections/Years/",
        @"http://www.imdb.com/nowplaying/"
        };
            
          /// <summary>
            /// refers to current bahaviour
            /// </summary>
            private RSS_TYPE currentRSS=RSS_TYPE.BOX_OFFICE_US;
            /// <summary>
            /// Recieves result from link Ackquired
            /// </summary>
        private CIMDBLinkExtractor extractor = null;
        /// <summary>
        /// Web client used to get images
        /// </summary>
        private WebClient wcCheck = new WebClient();

        /// <summary>
        /// To hold pproxy configuration
        /// </summary>
        private WebProxy myProxy = null;

        #endregion members
        /// <summary>
        /// Makes sure the three working folders exist, relative to the process's current directory,
        /// so later reads and writes for saved movies, cached pages and temp downloads find their
        /// folder.
        /// </summary>
        public CIMDBBehaviour()
        {
            bool bFolder = Directory.Exists(@"IMDB Movie Trailers");
            if (!bFolder)
            {
                Directory.CreateDirectory(@"IMDB Movie Trailers");
            }
            bFolder = Directory.Exists(@"IMDBCache");
            if (!bFolder)
            {
                Directory.CreateDirectory(@"IMDBCache");
            }
            bFolder = Directory.Exists(@"IMDBTemp");
            if (!bFolder)
            {
                Directory.CreateDirectory(@"IMDBTemp");
            }
        }
        #region Property Handling

        /// <summary>
        /// Override of defaults
        /// </summary>
        /// <returns></returns>
        public override string GetMovieFolder()
        {
            // Same name as the folder created in the constructor.
            return @"IMDB Movie Trailers";
        }


        public override string UserFriendlyName
        {
            get
            {
                return "IMDB Movie Trailers";
            }
            set
            {
                throw new Exception(" UserFriendlyName The method or operation is not implemented.");
            }
        }
        public override string GetTypeName()
        {
            return "IMDBBehavior";
        }
       
        /// <summary>
        /// Matches the cache folder created in the constructor and the source folder that
        /// GetSourceDir returns for every page but SEARCH.
        /// </summary>
        public override string GetCacheFolder()
        {
            return "IMDBCache";
        }
        /// <summary>
        /// Matches the temp folder created in the constructor; GetImage writes its downloads here
        /// and SEARCH pages are read from here.
        /// </summary>
        public override string GetTempFolder()
        {
            return "IMDBTemp";
        }
        /// <summary>
        /// Setting a page does more than store it: the enum's integer goes into ExtraData, both
        /// ParentCollection and the listing form are pointed at the right trailer list, the form's
        /// pending image downloads and image list are cleared, and the search box and trailer list
        /// are laid out again. All of this runs on every set, even when the value does not change.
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
                ExtraData = (int)currentRSS;
                // CACHE, DELETED and DOWNLOADED reuse the static TrailerCollection lists, so the
                // form and this behaviour hold the same instance and see each other's changes.
                if (value == RSS_TYPE.CACHE)
                {
                 CommonFunctions.CurrentFrmListing.Trailers=   ParentCollection =  TrailerCollection.theCache;
                }
                else if (value == RSS_TYPE.DELETED)
                {
                    CommonFunctions.CurrentFrmListing.Trailers = ParentCollection = TrailerCollection.DeletedTrailers;
                }
                else if (value == RSS_TYPE.DOWNLOADED)
                {
                    CommonFunctions.CurrentFrmListing.Trailers = ParentCollection = TrailerCollection.DownloadedTrailers;
                }
                else
                {
                    // Any other page gets a fresh, empty collection, dropping what the previous
                    // page held, and hides the movie count labels.
                    CommonFunctions.CurrentFrmListing.Trailers = ParentCollection = new TrailerCollection();
                    ParentCollection.items.Clear();
                    CommonFunctions.CurrentFrmListing.LblMovies.Visible = false ;
                    CommonFunctions.CurrentFrmListing.LblOf.Visible = false ;
                    CommonFunctions.CurrentFrmListing.LblSlash.Visible = false ;
                }
                CommonFunctions.CurrentFrmListing.Imagedownloaderlist.Clear();
                CommonFunctions.CurrentFrmListing.ImageList1.Images.Clear();
                // Search controls are shown by default; only the branch below can hide them again.
                CommonFunctions.CurrentFrmListing.TxtSearch.Visible = true;
                CommonFunctions.CurrentFrmListing.CmdSearch.Visible = true;
                // The negated test reduces to CurrentRSS == SEARCH, so only the search page takes
                // this branch; every other page gets the full-size list in the else branch.
                if (!(CurrentRSS != RSS_TYPE.SEARCH || CurrentRSS == RSS_TYPE.CACHE))
                {
                    if ((currentRSS == RSS_TYPE.CACHE || currentRSS == RSS_TYPE.DELETED || currentRSS == RSS_TYPE.DOWNLOADED) && currentRSS != RSS_TYPE.SEARCH && GetRssFeedFileUrl().IndexOf(GetRssFile()) != -1)
                    {
                        CommonFunctions.CurrentFrmListing.TxtSearch.Visible = false;
                        CommonFunctions.CurrentFrmListing.CmdSearch.Visible = false;
                    }
                    else
                    {
                        CommonFunctions.CurrentFrmListing.TxtSearch.Visible = true;
                        CommonFunctions.CurrentFrmListing.CmdSearch.Visible = true;
                    }

                    CommonFunctions.CurrentFrmListing.Trailers_list.Location = new System.Drawing.Point(0, CommonFunctions.CurrentFrmListing.CboPage.Location.Y + CommonFunctions.CurrentFrmListing.CboPage.Size.Height);
                    // Places the list just under the page combo box and fills the rest of the form
                    // less 20 pixels; e.g. a form 600 high with the combo at Y 30 and 21 high
                    // gives a list at Y 51 that is 529 high.
                    CommonFunctions.CurrentFrmListing.Trailers_list.Size = new System.Drawing.Size(CommonFunctions.CurrentFrmListing.Size.Width, CommonFunctions.CurrentFrmListing.Height - CommonFunctions.CurrentFrmListing.CboPage.Location.Y - CommonFunctions.CurrentFrmListing.CboPage.Size.Height -20);
                
                }
                else
                {
                    CommonFunctions.CurrentFrmListing.Trailers_list.Location = new System.Drawing.Point(0, 0);
                    // Without the combo row the list starts at the top left and fills the form
                    // less 5 pixels of width and 25 of height; e.g. an 800 by 600 form gives a 795
                    // by 575 list.
                    CommonFunctions.CurrentFrmListing.Trailers_list.Size = new System.Drawing.Size(CommonFunctions.CurrentFrmListing.Size.Width - 5, CommonFunctions.CurrentFrmListing.Height - 25);

                }
            }
        }
        /// <summary>
        /// Resolves the page file through the first registered extension, keyed by "IMDB" and the
        /// page name. It passes the same arguments to the same call as GetRssFeedFileUrl, so both
        /// methods return the same string.
        /// </summary>
        public override string GetRssFile()
        {
            return XMLExtentionCollection.Extensions[0].ExecuteGetRssFeedFileUrl("IMDB",currentRSS.ToString(), this);
        }
        /// <summary>
        /// SEARCH results are read from IMDBTemp and every other page from IMDBCache;
        /// GetTrailersGeneral builds its input path from this folder.
        /// </summary>
        public override string GetSourceDir()
        {
            if (currentRSS == RSS_TYPE.SEARCH)
            {
                return "IMDBTemp";
            }
            return "IMDBCache";
        }
    
        public override string GetRssFeedFileUrl()
        {
            return XMLExtentionCollection.Extensions[0].ExecuteGetRssFeedFileUrl("IMDB", currentRSS.ToString(), this);
            
        }
        /// <summary>
        /// Lives inside the IMDBCache folder created by the constructor.
        /// </summary>
        public override string GetCacheFile()
        {
            return "IMDBCache/cachedcls.xml";
        }
        /// <summary>
        /// Returns an XML file name relative to the current directory.
        /// </summary>
        public override string GetDeletedsFolder()
        {
            return "IMDBdeleted.xml";
        }

        public override string GetDownloadedsFolder()
        {
            return "IMDBdownlded.xml";
        }
        
        /// <summary>
        /// Splits the raw page text into one regex match per entry, using whatever pattern the
        /// extension defines for the current page name.
        /// </summary>
        private MatchCollection GetItems(string _strIncomingData)
        {
            return XMLExtentionCollection.Extensions[0].ExecuteGetItems("IMDB", currentRSS.ToString(), this, _strIncomingData);
        }
        
        /// <summary>
        /// The extension builds a Trailer from the given text: CheckDownloadFileCompleted passes a
        /// file path here, and OnDownloadFileCompleted passes null for RANDOM_MOVIE. A non-null
        /// result is also added to ParentCollection, so the caller gets the item and the list grows
        /// in one step.
        /// </summary>
        private Trailer GetItem(string incomingData)
        {
            Trailer result = null;
            result = XMLExtentionCollection.Extensions[0].ExecuteGetItem("IMDB", currentRSS.ToString(), this, incomingData);
            if (result != null)
                ParentCollection.Add(result);
            return result;
        }
        /// <summary>
        /// Used once per entry by GetTrailersGeneral. It follows the same add-on-success rule as
        /// the string version, so a null result is left out of the list.
        /// </summary>
        private Trailer GetItem(Match incomingData)
        {
            Trailer result = null;
            result= XMLExtentionCollection.Extensions[0].ExecuteGetItem("IMDB",currentRSS.ToString(), this, incomingData);
            if (result != null)
                ParentCollection.Add(result);
            return result;
        }
        
        /// <summary>
        /// Getting trailers from source of RSS
        /// </summary>
        private void GetTrailersGeneral()
        {
            // Any failure, such as a missing page file or an exception from the extension, is
            // swallowed, and ParentCollection keeps whatever was added before it.
            try
            {
                // Reads the saved page as UTF-8 from GetSourceDir, under the file name that
                // StablizeFileName makes from GetRssFile, so chart pages come from IMDBCache and
                // SEARCH pages from IMDBTemp.
                string strSearchString = File.ReadAllText(GetSourceDir() + "/" + FileSystem.StablizeFileName(GetRssFile()), System.Text.Encoding.GetEncoding("UTF-8"));
                MatchCollection matches = GetItems(strSearchString);
               
                // With no matches the collection stays empty; the caller still raises
                // OnCollectionGetCompleted.
                if (matches.Count == 0)
                    return;
                foreach (Match match in matches)
                {
                    GetItem(match);
                }
            }
            catch { }
        } 
        #endregion
        /// <summary>
        /// Callback for downloadng data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void OnDownloadFileCompleted(Object sender, AsyncCompletedEventArgs e)
        {
            // Only a download that succeeded and was not cancelled is parsed; on error or cancel
            // the collection is left as it is.
            if (e.Error == null && !e.Cancelled)
            {
                switch (currentRSS)
                {
                    // RANDOM_MOVIE is the only page that skips the match loop: it asks the
                    // extension for a single item with null input.
                    case RSS_TYPE.RANDOM_MOVIE:
                        GetItem((String)null);
                        break;
                    case RSS_TYPE.TRAILERS_A:
                    case RSS_TYPE.TRAILERS_B:
                    case RSS_TYPE.TRAILERS_C:
                    case RSS_TYPE.TRAILERS_D:
                    case RSS_TYPE.TRAILERS_E:
                    case RSS_TYPE.TRAILERS_F:
                    case RSS_TYPE.TRAILERS_G:
                    case RSS_TYPE.TRAILERS_H:
                    case RSS_TYPE.TRAILERS_I:
                    case RSS_TYPE.TRAILERS_J:
                    case RSS_TYPE.TRAILERS_K:
                    case RSS_TYPE.TRAILERS_L:
                    case RSS_TYPE.TRAILERS_M:
                    case RSS_TYPE.TRAILERS_N:
                    case RSS_TYPE.TRAILERS_O:
                    case RSS_TYPE.TRAILERS_P:
                    case RSS_TYPE.TRAILERS_Q:
                    case RSS_TYPE.TRAILERS_R:
                    case RSS_TYPE.TRAILERS_S:
                    case RSS_TYPE.TRAILERS_T:
                    case RSS_TYPE.TRAILERS_U:
                    case RSS_TYPE.TRAILERS_V:
                    case RSS_TYPE.TRAILERS_W:
                    case RSS_TYPE.TRAILERS_X:
                    case RSS_TYPE.TRAILERS_Y:
                    case RSS_TYPE.TRAILERS_Z:
                    case RSS_TYPE.TRAILERS_OTHER:
                    case RSS_TYPE.TOP_250:
                    case RSS_TYPE.BOTTOM_100:
                    case RSS_TYPE.BOX_OFFICE_US:
                    case RSS_TYPE.BOX_OFFICE_UK:
                    case RSS_TYPE.TOP_50_VIDEO_RENTALS_WEEKLY:
                    case RSS_TYPE.BOX_OFFICE_ALLTIME_US:
                    case RSS_TYPE.BOX_OFFICE_ALLTIME_INTERNATIONAL :
                    case RSS_TYPE.BOX_OFFICE_ALLTIME_WORLDWIDE:
                    case RSS_TYPE.NOW_PLAYING:
                    case RSS_TYPE.SEARCH:
                    // Every value other than RANDOM_MOVIE ends here, whether or not it is listed
                    // above.
                    default:
                        GetTrailersGeneral();
                        break;
                }
            }
            // Raised on success, error and cancel alike, with the download's own event args, so
            // listeners can check Error and Cancelled themselves.
            if (OnCollectionGetCompleted != null)
                OnCollectionGetCompleted(this, e);

        }
        /// <summary>
        /// Triggers on toolbar click
        /// </summary>
        /// <param name="Node"></param>
        public override void OnToolBarClick(TreeNode Node)
        {
            XMLExtentionCollection.Extensions[0].ExecuteArrangeToolbarClick("IMDB",this, Node);
        }
        /// <summary>
        /// Retrives movies from source
        /// </summary>
        public override void Refresh()
        {
            // CACHE, DELETED and DOWNLOADED show stored lists, so Refresh does nothing for them.
            if (CurrentRSS != RSS_TYPE.CACHE && CurrentRSS != RSS_TYPE.DELETED && CurrentRSS != RSS_TYPE.DOWNLOADED)
            {
                
                // The search term is read from the form's text box when Refresh runs, not passed
                // in by Search.
                if (CurrentRSS == RSS_TYPE.SEARCH)
                    SearchString = CommonFunctions.CurrentFrmListing.TxtSearch.Text;
                if (ParentCollection != null)
                    ParentCollection.items.Clear();
                CommonFunctions.CurrentFrmListing.Imagedownloaderlist.Clear();
                CommonFunctions.CurrentFrmListing.ImageList1.Images.Clear();
                // A blank search returns after the list and images have been cleared, so the page
                // shows empty and no download dialog opens; a null SearchString does not return
                // here.
                if (CurrentRSS == RSS_TYPE.SEARCH && SearchString!=null &&  SearchString.Trim()=="")
                {
                    return;
                }
                // The dialog is modal and works on the current collection; Refresh returns only
                // after it closes.
                DownloadTrailers windTrailers = new DownloadTrailers(ParentCollection);
                windTrailers.ShowDialog();
                return;
            }
        }
        public override void Search()
        {
            // Only a non-blank term switches the page to SEARCH, which through the CurrentRSS
            // setter builds a fresh collection before Refresh downloads. A blank term shows a
            // localized message and keeps the current page.
            if(CommonFunctions.CurrentFrmListing.TxtSearch.Text.Trim() != String.Empty)
            {
                CurrentRSS = RSS_TYPE.SEARCH;
                Refresh();                            
            }
            else
            {
                MessageBox.Show(CommonFunctions.CurrentFrmListing, Localization.GetResourceString(Resource_Strings.TEXT_SEARCH_BOX_IS_BLANK));
            }
        }
        /// <summary>
        /// Arrnage all rss feeds on toolbar
        /// </summary>
        public override void ArrangeToolbar()
        {
            TreeNode[] result = null;
            // The extension builds the tree nodes for this source; a null result adds nothing to
            // the main form's tree.
            result = XMLExtentionCollection.Extensions[0].ExecuteArrangeToolbar("IMDB",this);
            if (result != null)
                CommonFunctions.CurrentFrmAlriFen.TreeView1.Nodes.AddRange(result);
        }
        public override void SetLanguage()
        {
            throw new Exception("The method or operation is not implemented.");
        }
        /// <summary>
        /// opens a link and tries to ackquire the link on a new thread
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public override string AckquireLink(string url)
        {
            // Each call makes a new extractor and replaces the field, so the completion handler
            // reads the extractor started last. The method returns an empty string at once, and
            // the link arrives later through OnLinkGot.
            extractor = new CIMDBLinkExtractor();
            extractor.ParentBehavior=this;
            extractor.LinkAckquireCompletedEvent += extractor_LinkAckquireCompletedEvent;
            extractor.Start(url);
            return "";
        }
        /// <summary>
        /// Ackquire link for trailer
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public override string AckquireLink(Trailer t)
        {
            // Hands on the trailer's url and, like the string overload, returns an empty string at
            // once.
            AckquireLink(t.url);
            return "";
        }

        /// <summary>
        /// Passes the extractor's caught link and download file name to any OnLinkGot listeners.
        /// </summary>
        void  extractor_LinkAckquireCompletedEvent(object sender, AsyncCompletedEventArgs e)
        {
            if (OnLinkGot!= null)
                OnLinkGot(this, new LinkGotEventArgs(extractor.LinkCatched, extractor.DownloadFileName));
            
            
        }
        /// <summary>
        /// Instructions to arrange web client
        /// </summary>
        /// <param name="wcCheck"></param>
        public override void ArrangeWebClient(WebClient wcCheck)
        {
            // Sets browser-like request headers on the given client. GetImage calls this on a
            // newly created client for each download, so the headers are added once per download
            // and do not pile up.
            wcCheck.Headers.Add("Accept","image/gif, image/x-xbitmap, image/jpeg, image/pjpeg, application/x-ms-application, application/vnd.ms-xpsdocument, application/xaml+xml, application/x-ms-xbap, application/vnd.ms-excel, application/vnd.ms-powerpoint, application/msword, application/x-silverlight, application/x-shockwave-flash, */*");
            wcCheck.Headers.Add("Accept-Encoding", "deflate, gzip");
            wcCheck.Headers.Add("User-Agent", "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 6.0; SLCC1; .NET CLR 2.0.50727; Media Center PC 5.0; .NET CLR 3.0.04506; MS-RTC LM 8)");
            wcCheck.Headers.Add("Referrer","http://www.imdb.com/title/tt0480249/");


        }
        public override void Play()
        { 
        }
        #region Download Op and Check
        public override void RetrieveClip(Trailer t, XmlNode def)
        {
 
        }
        /// <summary>
        /// Cancels any pending download, disposes the client and clears the field; it does nothing
        /// when the field is already null.
        /// </summary>
        private void DisposeWebClient()
        {
            if (wcCheck != null)
            {
                wcCheck.CancelAsync();
                wcCheck.Dispose();
                wcCheck = null;
            }
        }
        public override void GetImage(Trailer t)
        {
            try
            {
                // A cached trailer with a non-blank image is reported at once, using the cached
                // copy rather than the argument, and no download starts.
                Trailer tr = TrailerCollection.theCache.FindInCollection(t.url);
                if (tr != null && tr.image != null && tr.image.Trim() != "")
                {
                    if (OnImageGot != null)
                        OnImageGot(this, new ImageGotEventArgs(tr));
                    return;
                }
                // Only one image download runs at a time. Starting a new one cancels and drops the
                // previous client, and tmpfile is overwritten; a completion from the old client is
                // ignored.
                DisposeWebClient();
                wcCheck = new WebClient();
                // The temp file name comes from the url through StablizeFileName and is kept in
                // tmpfile for the completion handler.
                tmpfile = FileSystem.StablizeFileName(t.url, 150);
                // A blank url skips the download and reports the trailer unchanged.
                if (t.url.Trim() != "")
                {
                    wcCheck.DownloadFileCompleted += new AsyncCompletedEventHandler(CheckDownloadFileCompleted);
                    wcCheck.DownloadProgressChanged += new DownloadProgressChangedEventHandler(CheckDownloadProgressChanged);
                    CommonFunctions.ArrangeAuthontication(wcCheck, myProxy);
                    ArrangeWebClient(wcCheck);
                    // An older file with the same name is deleted before the new download writes
                    // to it.
                    if (File.Exists(GetTempFolder() + "/" + tmpfile))
                        File.Delete(GetTempFolder() + "/" + tmpfile);
                    wcCheck.DownloadFileAsync(new Uri(t.url), GetTempFolder() + "/" + tmpfile);
                }
                else
                {
                    if (OnImageGot != null)
                        OnImageGot(this, new ImageGotEventArgs(t));
                }
            }
            catch
            {
                // Any exception, such as a malformed url in the Uri constructor, still reports the
                // trailer passed in, so OnImageGot listeners always get an answer.
                if (OnImageGot != null)
                    OnImageGot(this, new ImageGotEventArgs(t));
                 
            } 
        }
        /// <summary>
        /// Name of the file the current image download writes into the temp folder; GetImage sets
        /// it before each download and CheckDownloadFileCompleted reads it.
        /// </summary>
        string tmpfile = "";
        private void CheckDownloadProgressChanged(Object sender, DownloadProgressChangedEventArgs e)
        {
        }
        private void CheckDownloadFileCompleted(Object sender, AsyncCompletedEventArgs e)
        {
            if (sender != wcCheck)
                return;
            // Clearing the client here means CancelImageGet and the next GetImage find no active
            // download.
            DisposeWebClient();
            wcCheck = null;
            // The file is parsed only while the listing form still has a window handle; otherwise
            // nothing is reported.
            if (CommonFunctions.CurrentFrmListing.IsHandleCreated)
            {
                // The downloaded file's path goes to the extension as its text input. GetItem adds
                // a non-null Trailer to ParentCollection, and whatever comes back, null included,
                // is reported.
                Trailer temp = (GetItem(GetTempFolder() + "/" + tmpfile));
                if (OnImageGot != null)
                    OnImageGot(this, new ImageGotEventArgs(temp));
            }
        }

        /// <summary>
        /// Cancels the running image download, if any; the client stays in the field until its
        /// completion handler disposes it.
        /// </summary>
        public override void CancelImageGet()
        {
            if (wcCheck != null)
                wcCheck.CancelAsync();
        }
        #endregion
        /// <summary>
        /// Exposes the page as its enum name. Setting a name goes through CurrentRSS, so the
        /// collection swap and layout changes run as well.
        /// </summary>
        public override string CurrentPageTypeName
        {
            get
            {
                return currentRSS.ToString();
            }
            set
            {
                CurrentRSS = CommonFunctions.GetEnumValue<RSS_TYPE>(value);
            }
        }
    }
}
