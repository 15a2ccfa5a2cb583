using System;
using Newtonsoft.Json;
using System.Text.RegularExpressions;
using AlriFen.Classes;
using System.Windows.Forms;
using System.Xml;
using System.Web;
using MyDownloader.App;
namespace AlriFen.Extensions
{
	public class Extension 
    {
        public MatchCollection GetItems(CWebBehavior _cwebbehavior ,string _strIncomingData)
        {
            // Chooses how the page is cut into item blocks. Each block is later passed to GetItem
            // under the same CurrentPageTypeName, so both methods must route a type the same way.
            if (_cwebbehavior.CurrentPageTypeName == "SEARCH")
                return GetItemsFromSearch(_cwebbehavior, _strIncomingData);
            else if (_cwebbehavior.CurrentPageTypeName == "WEB_HEAD_LINES")
                 return GetItemsFromHeadLines(_cwebbehavior, _strIncomingData);
            else if (_cwebbehavior.CurrentPageTypeName == "MAIN_WEB_PAGE")
                return GetItemsFromMainSite(_cwebbehavior, _strIncomingData);
            else
                  return GetItemsFromPage(_cwebbehavior, _strIncomingData);

        }
        public MatchCollection GetItemsFromHeadLines(CWebBehavior _cwebbehavior, string _strIncomingData)
        {
            // (.|\n)*? is lazy, so each match ends at the nearest closing tag. Every cell becomes
            // its own block, but a nested cell closes the outer one early.
            string pattern = "<td>(.|\n)*?</td>";
				Regex regex = new Regex(pattern, RegexOptions.IgnoreCase);
				return regex.Matches(_strIncomingData);
        }
        public MatchCollection GetItemsFromMainSite(CWebBehavior _cwebbehavior, string _strIncomingData)
        {
            // The main page lists trailers both as <li> and as <dd> items. Both forms are
            // collected in page order and told apart again in GetMainSiteLink4Trailer.
            string pattern = "<li>(.|\n)*?</li>|<dd>(.|\n)*?</dd>";
            Regex regex = new Regex(pattern, RegexOptions.IgnoreCase);
            return regex.Matches(_strIncomingData);
        }
        public MatchCollection GetItemsFromSearch(CWebBehavior _cwebbehavior ,string _strIncomingData)
        {

            // Each search result is a table whose bgcolor starts with "#". Tables without a
            // bgcolor attribute in this exact form are not counted as results.
            string pattern = "<table bgcolor=\"#(.|\n)*?</table>";
				Regex regex = new Regex(pattern, RegexOptions.IgnoreCase);
				return regex.Matches(_strIncomingData);
			
        }
        public MatchCollection GetItemsFromPage(CWebBehavior _cwebbehavior, string _strIncomingData)
        {

            // Listing pages keep each trailer in a "dvd-listing" cell.
            string pattern = "<td class=\"dvd-listing\">(.|\n)*?</td>";
				Regex regex = new Regex(pattern, RegexOptions.IgnoreCase);
				return regex.Matches(_strIncomingData);
			
        }
        /// <summary>
        /// Extracts Trailer information
        /// </summary>
        /// <param name="_cwebbehavior">Source of the current browser</param>
        /// <param name="_strIncomingData">Content to filter</param>
        /// <returns>Single Trailer</returns>
        public Trailer GetItem(CWebBehavior _cwebbehavior, string _strIncomingData)
        {
            // These page type names must match exactly the strings set by ArrangeToolBarClick and
            // checked in GetItems, so that each block is parsed with the matching extractor.
            if (_cwebbehavior.CurrentPageTypeName == "SEARCH")
                return GetItemFromSearch(_cwebbehavior, _strIncomingData);
            else if  (_cwebbehavior.CurrentPageTypeName == "WEB_HEAD_LINES")
                return GetItemFromHeadLines(_cwebbehavior, _strIncomingData);
             else if (_cwebbehavior.CurrentPageTypeName == "MAIN_WEB_PAGE")
                return GetItemFromMainSite(_cwebbehavior, _strIncomingData);
            else
                return GetItemFromMainPage(_cwebbehavior, _strIncomingData);
        }
        public Trailer GetItemFromMainSite(CWebBehavior _cwebbehavior , string _strIncomingData)
        {

            return GetTrailerAndNameFromString(_strIncomingData);

        }
        /// <summary>
        /// Builds a trailer from one headline table cell: first href, first src and the alt or
        /// title text.
        /// </summary>
        public Trailer GetItemFromHeadLines(CWebBehavior _cwebbehavior , string _strIncomingData)
        {
            string link = GetLinkFromPageGlobal(_strIncomingData);
            string title = HttpUtility.HtmlDecode(GetTitleFromPageGlobal(_strIncomingData));
            string image = GetImageFromPageGlobal(_strIncomingData);
            // Headline links are always expanded from "/trailers/", even when they are already
            // absolute, because no prefix check is made here.
            link = link.Replace("/trailers/", "http://www.apple.com/trailers/");
            // Cells that are not trailer links, such as layout cells caught by the broad <td>
            // pattern, are dropped as null.
            if (Trailer.IsATrailerURL(link))
                return new Trailer(link, title, image);
            else return null;
        }
        /// <summary>
        /// Turns one search result table into a trailer. It returns null for feed-folder links and
        /// for links that are not trailer pages.
        /// </summary>
        public Trailer GetItemFromSearch(CWebBehavior _cwebbehavior , string _strIncomingData)
        {
            string link = GetLinkFromPageGlobal(_strIncomingData);
            if (IsLinkIsOK(_cwebbehavior, link))
            {
                string title = HttpUtility.HtmlDecode(GetTitleFromPageGlobalForApple(_strIncomingData));
                // Search results carry no image here, so these trailers always have an empty
                // image.
                string image = "";
                string startingUrl = "http://www.apple.com/trailers/";
                // A link already starting with the absolute prefix (after trimming) is left alone;
                // any other link gets "/trailers/" expanded. The comparison uses the current
                // culture.
                if (link.Trim().IndexOf(startingUrl) != 0)
                    link = link.Replace("/trailers/", startingUrl);
                // Only links that Trailer.IsATrailerURL accepts become trailers; others give null.
                if (Trailer.IsATrailerURL(link))
                    return new Trailer(link, title, image);
                else return null;
            }
            else return null;
        }
        /// <summary>
        /// Used for every page type without its own branch, including all genre, studio and RSS
        /// types. It never returns null; missing parts are left as empty strings.
        /// </summary>
        public Trailer GetItemFromMainPage(CWebBehavior _cwebbehavior , string _strIncomingData)
        {
            Trailer t = new Trailer();
            t.url = GetLinkFromPage(_strIncomingData);
            t.name = GetNameFromPage(_strIncomingData);
            t.image = Extractor.GetImageFromPage(_strIncomingData);
            return t;
        }
        private string GetTitleFromPageGlobalForApple(string s)
        {
            // The title is the text of the first link inside an "l12" font tag. The pattern
            // expects exactly one space between the font tag and the link.
            Regex rgx = new Regex("<font class=\"l12\"> <A Href=\"(.|\n)*?</a>", RegexOptions.IgnoreCase);
            MatchCollection mts = rgx.Matches(s);
            if (mts.Count != 0)
            {
                return Extractor.Extract(mts[0].Value);
            }
            else return "";
        }
        /// <summary>
        /// Returns true when the link shares no folder with the configured RSS feeds. With an empty
        /// RSSFeeds array every link passes.
        /// </summary>
        private bool IsLinkIsOK(CWebBehavior _cwebbehavior , string url)
        {
            for (int i = 0; i < _cwebbehavior.RSSFeeds.Length; i++)
            {
                // A link whose folder equals the folder of any RSS feed is rejected. This keeps
                // feed links that appear on the search page out of the results. Folders are
                // compared as exact strings, so case or a trailing difference counts as a
                // different folder.
                if (FileSystem.ExtractFilePath(_cwebbehavior.RSSFeeds[i], "/") == FileSystem.ExtractFilePath(url, "/"))
                    return false;
            }
            return true;
        }
        private string GetLinkFromPageGlobal(string s)
        {
            // [\S]+ stops at whitespace, so only the first href without spaces is taken, and only
            // when it is written in double quotes.
            Regex rgx = new Regex("<a href=\"([\\S]+)\"", RegexOptions.IgnoreCase);
            MatchCollection mts = rgx.Matches(s);
            if (mts.Count != 0)
            {
                return mts[0].Groups[1].Value;
            }
            else return "";
        }
        private string GetNameFromPage(string incomingData)
        {
            string pattern = "";
            // The trailer name is the decoded text of the first <h5> block.
            pattern = "<h5>(.|\n)*?</h5>";
            Regex rgx = new Regex(pattern, RegexOptions.IgnoreCase);
            MatchCollection mts = rgx.Matches(incomingData);
            if (mts.Count != 0)
            {
                return HttpUtility.HtmlDecode(Extractor.Extract(mts[0].Value));
            }
            else return "";
        }
        /// <summary>
        /// Returns the first double-quoted href of the fragment. Because of [\S]+, an href
        /// containing whitespace does not match.
        /// </summary>
        private string GetLinkFromPage(string incomingData)
        {
            string pattern = "<a href=\"([\\S]+)\"";
            Regex rgx = new Regex(pattern, RegexOptions.IgnoreCase);
            MatchCollection mts = rgx.Matches(incomingData);
            if (mts.Count != 0)
            {
                // When the absolute trailer prefix is missing, a relative "/trailers/" path is
                // turned into an absolute one. Links that already contain the prefix are kept
                // unchanged. A link without "/trailers/" passes through unchanged either way.
                return mts[0].Groups[1].Value.IndexOf("http://www.apple.com/trailers") == -1 ? mts[0].Groups[1].Value.Replace("/trailers/", "http://www.apple.com/trailers/") : mts[0].Groups[1].Value;
            }
            else return "";
        }
        private string GetImageFromPageGlobal(string s)
        {
            // Takes the first double-quoted src in the fragment as the image.
            Regex rgx = new Regex("src=\"([\\S]+)\"", RegexOptions.IgnoreCase);
            MatchCollection mts = rgx.Matches(s);
            if (mts.Count != 0)
            {
                return mts[0].Groups[1].Value;
            }
            else return "";
        }
        /// <summary>
        /// Reads the title of a headline cell from the first alt attribute, or failing that the
        /// first title attribute. It returns "" when neither is found.
        /// </summary>
        private string GetTitleFromPageGlobal(string s)
        {
            // Both IndexOf calls search for the bare words, so "alt" or "title" anywhere in the
            // fragment counts, including inside a URL or other text. The search is case-sensitive.
            int alt = s.IndexOf("alt");
            int title = s.IndexOf("title");
            if (title == -1 && alt == -1)
                return "";
            else
            {
                // When "alt" is present it always wins over "title".
                if (alt != -1)
                {
                    // alt + 5 skips the five characters of alt=" to reach the value. For
                    // 'alt="Up"' at index 0, the closing quote is found at 7 and Substring(5, 2)
                    // gives "Up".
                    int ind = s.IndexOf("\"", alt + 5);
                    if (ind != -1)
                    {
                        return (s.Substring(alt + 5, ind - alt - 5));
                    }
                }
                else
                {
                    // title + 7 skips the seven characters of title=" in the same way.
                    int ind = s.IndexOf("\"", title + 7);
                    if (ind != -1)
                    {
                        return (s.Substring(title + 7, ind - title - 7));
                    }
                }

                // Reached when the attribute has no closing quote after it, so a broken attribute
                // yields an empty title instead of throwing.
                return "";
            }
            
        }
        /// <summary>
        /// Builds a trailer from one main-site list or definition item, with the image taken from
        /// the same fragment.
        /// </summary>
        private Trailer GetTrailerAndNameFromString(string incomingData)
        {
            Trailer t = null;
            string link = GetMainSiteLink4Trailer(incomingData);
            // A fragment without a recognised link yields null, so GetItems results from the main
            // site can map to null items that callers must skip.
            if (String.IsNullOrEmpty(link))
                return null;
            // The name is the decoded text of the whole fragment, so any other text in the list
            // item ends up in the name.
            string name = HttpUtility.HtmlDecode(Extractor.Extract(incomingData));
            if (link.IndexOf("http://") != 0)
                link = link.Replace("/trailers/", "http://www.apple.com/trailers/");
            t = new Trailer(link, name);
            t.image = Extractor.GetImageFromPage(incomingData);
            return t;
        }
        /// <summary>
        /// Returns the first link found in the fragment, or "" when neither layout is present.
        /// </summary>
        private string GetMainSiteLink4Trailer(string incomingData)
        {
            // The two alternatives cover main-page list items with a "title" link and definition
            // items with a plain link. Group 1 is filled for the first form and group 2 for the
            // second.
            string pattern = "<li><a class=\"title\" href=\"([\\S]+)\"|<dd><a href=\"([\\S]+)\"";
            Regex rgx = new Regex(pattern, RegexOptions.IgnoreCase);
            MatchCollection mts = rgx.Matches(incomingData);
            if (mts.Count != 0)
            {
                // Only one group is set per match, so an empty group 2 means the li form matched
                // and group 1 holds the link.
                if(mts[0].Groups[2].Value.Trim() != "")
                    return mts[0].Groups[2].Value;
                return mts[0].Groups[1].Value;
            }
            else return "";
        }
        
        /// <summary>
        /// Fills CurrentFirst, CurrentLast and MovieCount from the paging text of the page. It
        /// returns true only when all three were set.
        /// </summary>
        public bool GetPaging(CWebBehavior _cwebbehavior , string incomingData)
        {
            string pattern;
            if (_cwebbehavior.CurrentPageTypeName == "SEARCH")
                pattern = "<td align=\"right\"valign=\"bottom\">(.|\n)*?</td>";
            else
                pattern = "<div class=\"pager\">(.|\n)*?</div>";
            Regex rgx = new Regex(pattern, RegexOptions.IgnoreCase);
            MatchCollection mts = rgx.Matches(incomingData);
            if (mts.Count == 0)
                return false;
            // Only the first pager block is ever read, because both branches of the loop body
            // return.
            foreach (Match m in mts)
            {
                // The pager text is stripped down to bare numbers by deleting its words. For
                // "Results: 1-20 of 57" the steps give " 1 20  57", which splits into ["1", "20",
                // "57"], so vals[0] is the first item shown, vals[1] the last and vals[2] the
                // total. Removing "of" and "about" also cuts those letters out of any other word,
                // so only these layouts give clean numbers.
                string s = Extractor.Extract(m.Value).Replace("Results:", "").Replace("about", "").Replace("\n", "").Replace("\t", "").Replace("More", "").Replace("-", " ").Replace("of", "").Replace("  ", " ");
                string[] vals = s.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                // A first token of "No" marks a page with no results; the counters on the behavior
                // are then left as they were.
                if (vals[0] != "No")
                {
                    // The three counters are written only when a pager block is found and does not
                    // start with "No". int.Parse throws if a token is not a plain number or if
                    // fewer than three tokens remain.
                    _cwebbehavior.CurrentFirst = int.Parse(vals[0]);
                    _cwebbehavior.CurrentLast = int.Parse(vals[1]);
                    _cwebbehavior.MovieCount = int.Parse(vals[2]);
                    return true;
                }
                return false;

            }
            return false;
        }

        /// <summary>
        /// Builds the navigation tree shown in the toolbar and returns it as a single root. Each
        /// node's Name is the key that ArrangeToolBarClick compares, so a renamed node stops
        /// responding to clicks.
        /// </summary>
        public TreeNode[] ArrangeToolbar(CWebBehavior sender)
        {
            TreeNode[] Nodes;
            TreeNode NodeMovieList = new TreeNode("Downloading");
            TreeNode NodeSearch = new TreeNode("Search");
            TreeNode
            NodeRSSNewestTrailers = new TreeNode("Newest Trailers"),
            NodeRSSExclusive = new TreeNode("Exclusive"),
            NodeRSSJustAdded = new TreeNode("Just Added"),
            NodeRSSJustAddedHD = new TreeNode("Just Added (HD)"),
            NodeRSSPopular = new TreeNode("Popular"),
            NodeRSSGenres = new TreeNode("Genres"),
            NodeRSSStudios = new TreeNode("Studios"),
            NodeRSS = new TreeNode("RSS", new TreeNode[] {
                NodeRSSNewestTrailers,
                NodeRSSExclusive,
                NodeRSSJustAdded,
                NodeRSSJustAddedHD,
                NodeRSSPopular,
                NodeRSSGenres,
                NodeRSSStudios
                }),
            NodeMainSite = new TreeNode("Main Site"),
            NodeHeadLine = new TreeNode("Head Lines"),

            NodeActionAndAdventure = new TreeNode("Action and Adventure"),
            NodeComedy = new TreeNode("Comedy"),
            NodeDocumentary = new TreeNode("Documentary"),
            NodeDrama = new TreeNode("Drama"),
            NodeFamily = new TreeNode("Family"),
            NodeFantasy = new TreeNode("Fantasy"),
            NodeForeign = new TreeNode("Foreign"),
            NodeHorror = new TreeNode("Horror"),
            NodeMusical = new TreeNode("Musical"),
            NodeRomance = new TreeNode("Romance"),
            NodeScienceFiction = new TreeNode("Science Fiction"),
            NodeThriller = new TreeNode("Thriller"),
            NodeGenre = new TreeNode("GENRE", new TreeNode[] {
                 NodeActionAndAdventure,
                NodeComedy,
                NodeDocumentary,
                 NodeDrama,
                NodeFantasy,
                NodeFamily,
                NodeForeign,
               NodeHorror,
                NodeMusical,
                NodeRomance,
                NodeScienceFiction,
            NodeThriller}),

            NodeFox = new TreeNode("20th Century Fox"),
            NodeDreamWorks = new TreeNode("DreamWorks S.K.G."),
            NodeFineLine = new TreeNode("Fine Line Features an AOL Time Warner Company"),
            NodeFocusFeatures = new TreeNode("Focus Features / Rogue Pictures"),
            NodeFoxSearchLight = new TreeNode("Fox Searchlight Pictures"),
            NodeImax = new TreeNode("IMAX Corporation"),
            NodeIndependent = new TreeNode("Independent"),
            NodeLionsgate = new TreeNode("Lionsgate"),
            NodeMGM = new TreeNode("MGM Studios"),
            NodeMagnolia = new TreeNode("Magnolia Pictures"),
            NodeMiramax = new TreeNode("Miramax Films"),
            NodeNewLine = new TreeNode("New Line Cinema"),
            NodeNewMarket = new TreeNode("Newmarket Films"),
            NodeParamountClassics = new TreeNode("Paramount Classics"),
            NodeParamountPictures = new TreeNode("Paramount Pictures"),
            NodeParamountVantage = new TreeNode("Paramount Vantage"),
            NodePictureHouse = new TreeNode("Picturehouse"),
            NodeRoguePictures = new TreeNode("Rogue Pictures"),
            NodeSonyPictures = new TreeNode("Sony Pictures"),
            NodeSonyClassics = new TreeNode("Sony Pictures Classics"),
            NodeThinkFilm = new TreeNode("THINKfilm"),
            NodeTouchstone = new TreeNode("Touchstone Pictures"),
            NodeTurner = new TreeNode("Turner"),
            NodeUniversal = new TreeNode("Universal Pictures"),
            NodeWaltDisney = new TreeNode("Walt Disney Pictures"),
            NodeWB = new TreeNode("Warner Bros. Pictures"),
            NodeWarnerIndependent = new TreeNode("Warner Independent Pictures"),
            NodeWeinstein = new TreeNode("Weinstein Company"),

            NodeStudio = new TreeNode("STUDIO", new TreeNode[] {
                    NodeFox,
                    NodeDreamWorks,
                    NodeFineLine,
                    NodeFocusFeatures,
                    NodeFoxSearchLight,
                    NodeImax,
                    NodeIndependent,
                    NodeLionsgate,
                    NodeMGM,
                    NodeMagnolia,
                    NodeMiramax,
                    NodeNewLine,
                    NodeNewMarket,
                    NodeParamountClassics,
                    NodeParamountPictures,
                    NodeParamountVantage,
                    NodePictureHouse,
                    NodeRoguePictures,
                    NodeSonyPictures,
                    NodeSonyClassics,
                    NodeThinkFilm,
                    NodeTouchstone,
                    NodeTurner,
                    NodeUniversal,
                    NodeWaltDisney,
                    NodeWB,
                    NodeWarnerIndependent,
                    NodeWeinstein}),
            NodeWeb = new TreeNode("Web", new TreeNode[] {
                    NodeMainSite,
                    NodeHeadLine,
                    NodeGenre,
                    NodeStudio}),
            NodeMyCache = new TreeNode("My Cache"),
            NodeListings = new TreeNode("Listings", new TreeNode[] {
                    NodeRSS,
                    NodeWeb,
                    NodeMyCache}),
            NodeDownloaded = new TreeNode("Downloaded"),
            NodeDeleted = new TreeNode("Deleted"),
            NodeRoot = new TreeNode("AlriFen", new TreeNode[] {
                NodeMovieList,
                NodeSearch,
                NodeListings,
                NodeDownloaded,
                NodeDeleted});


            NodeMovieList.Name = "NodeList";
            // Tag values are kept as strings. None of the code here reads them back.
            NodeMovieList.Tag = "50";
            NodeMovieList.Text = "Downloading";

            NodeSearch.Name = "NodeSearch";
            NodeSearch.Tag = "51";
            NodeSearch.Text = "Search";
            NodeRSSNewestTrailers.Name = "NodeRSSNewestTrailers";
            NodeRSSNewestTrailers.Tag = "173";
            NodeRSSNewestTrailers.Text = "Newest Trailers";
            NodeRSSExclusive.Name = "NodeRSSExclusive";
            NodeRSSExclusive.Tag = "247";
            NodeRSSExclusive.Text = "Exclusive";
            NodeRSSJustAdded.Name = "NodeRSSJustAdded";
            NodeRSSJustAdded.Tag = "248";
            NodeRSSJustAdded.Text = "Just Added";
            NodeRSSJustAddedHD.Name = "NodeRSSJustAddedHD";
            NodeRSSJustAddedHD.Tag = "249";
            NodeRSSJustAddedHD.Text = "Just Added (HD)";
            NodeRSSPopular.Name = "NodeRSSPopular";
            NodeRSSPopular.Tag = "251";
            NodeRSSPopular.Text = "Popular";
            // The doubled "NodeNode" is the exact string ArrangeToolBarClick tests for the genres
            // feed, so both places must change together.
            NodeRSSGenres.Name = "NodeNodeRSSGenres";
            NodeRSSGenres.Tag = "252";
            NodeRSSGenres.Text = "Genres";
            NodeRSSStudios.Name = "NodeRSSStudios";
            NodeRSSStudios.Tag = "253";
            NodeRSSStudios.Text = "Studios";
            // An empty Name matches no branch in ArrangeToolBarClick, so clicking the RSS group
            // does nothing.
            NodeRSS.Name = "";
            NodeRSS.Text = "RSS";
            // The main-site node has no Tag, unlike its neighbouring headline node.
            NodeMainSite.Name = "NodeMainSite";
            NodeMainSite.Text = "Main Site";
            NodeHeadLine.Name = "NodeHeadLine";
            NodeHeadLine.Tag = "183";
            NodeHeadLine.Text = "Head Lines";
            NodeActionAndAdventure.Name = "NodeActionAndAdventure";
            NodeActionAndAdventure.Tag = "176";
            NodeActionAndAdventure.Text = "Action and Adventure";
            NodeComedy.Name = "NodeComedy";
            NodeComedy.Tag = "143";
            NodeComedy.Text = "Comedy";
            NodeDocumentary.Name = "NodeDocumentary";
            NodeDocumentary.Tag = "155";
            NodeDocumentary.Text = "Documentary";
            NodeDrama.Name = "NodeDrama";
            NodeDrama.Tag = "156";
            NodeDrama.Text = "Drama";
            NodeFantasy.Name = "NodeFantasy";
            NodeFantasy.Tag = "177";
            NodeFantasy.Text = "Fantasy";
            NodeFamily.Name = "NodeFamily";
            NodeFamily.Tag = "178";
            NodeFamily.Text = "Family";
            NodeForeign.Name = "NodeForeign";
            NodeForeign.Tag = "179";
            NodeForeign.Text = "Foreign";
            NodeHorror.Name = "NodeHorror";
            NodeHorror.Tag = "161";
            NodeHorror.Text = "Horror";
            NodeMusical.Name = "NodeMusical";
            NodeMusical.Tag = "180";
            NodeMusical.Text = "Musical";
            NodeRomance.Name = "NodeRomance";
            NodeRomance.Tag = "164";
            NodeRomance.Text = "Romance";
            NodeScienceFiction.Name = "NodeScienceFiction";
            NodeScienceFiction.Tag = "165";
            NodeScienceFiction.Text = "Science Fiction";
            NodeThriller.Name = "NodeThriller";
            NodeThriller.Tag = "167";
            NodeThriller.Text = "Thriller";
            NodeGenre.Name = "NodeGenre";
            NodeGenre.Tag = "175";
            NodeGenre.Text = "GENRE";
            // Studio leaf nodes get no Tag, only a Name and Text.
            NodeFox.Name = "NodeFox";
            NodeFox.Text = "20th Century Fox";
            NodeDreamWorks.Name = "NodeDreamWorks";
            NodeDreamWorks.Text = "DreamWorks S.K.G.";
            NodeFineLine.Name = "NodeFineLine";
            NodeFineLine.Text = "Fine Line Features an AOL Time Warner Company";
            // The slash is part of the Name and must match the string checked in
            // ArrangeToolBarClick.
            NodeFocusFeatures.Name = "NodeFocusFeatures/RoguePictures";
            NodeFocusFeatures.Text = "Focus Features / Rogue Pictures";
            NodeFoxSearchLight.Name = "NodeFoxSearchLight";
            NodeFoxSearchLight.Text = "Fox Searchlight Pictures";
            NodeImax.Name = "NodeImax";
            NodeImax.Text = "IMAX Corporation";
            NodeIndependent.Name = "NodeIndependent";
            NodeIndependent.Text = "Independent";
            NodeLionsgate.Name = "NodeLionsgate";
            NodeLionsgate.Text = "Lionsgate";
            NodeMGM.Name = "NodeMGM";
            NodeMGM.Text = "MGM Studios";
            NodeMagnolia.Name = "NodeMagnolia";
            NodeMagnolia.Text = "Magnolia Pictures";
            NodeMiramax.Name = "NodeMiramax";
            NodeMiramax.Text = "Miramax Films";
            NodeNewLine.Name = "NodeNewLine";
            NodeNewLine.Text = "New Line Cinema";
            NodeNewMarket.Name = "NodeNewMarket";
            NodeNewMarket.Text = "Newmarket Films";
            NodeParamountClassics.Name = "NodeParamountClassics";
            NodeParamountClassics.Text = "Paramount Classics";
            NodeParamountPictures.Name = "NodeParamountPictures";
            NodeParamountPictures.Text = "Paramount Pictures";
            NodeParamountVantage.Name = "NodeParamountVantage";
            NodeParamountVantage.Text = "Paramount Vantage";
            NodePictureHouse.Name = "NodePictureHouse";
            NodePictureHouse.Text = "Picturehouse";
            NodeRoguePictures.Name = "NodeRoguePictures";
            NodeRoguePictures.Text = "Rogue Pictures";
            NodeSonyPictures.Name = "NodeSonyPictures";
            NodeSonyPictures.Text = "Sony Pictures";
            NodeSonyClassics.Name = "NodeSonyClassics";
            NodeSonyClassics.Text = "Sony Pictures Classics";
            NodeThinkFilm.Name = "NodeThinkFilm";
            NodeThinkFilm.Text = "THINKfilm";
            NodeTouchstone.Name = "NodeTouchstone";
            NodeTouchstone.Text = "Touchstone Pictures";
            NodeTurner.Name = "NodeTurner";
            NodeTurner.Text = "Turner";
            NodeUniversal.Name = "NodeUniversal";
            NodeUniversal.Text = "Universal Pictures";
            NodeWaltDisney.Name = "NodeWaltDisney";
            NodeWaltDisney.Text = "Walt Disney Pictures";
            NodeWB.Name = "NodeWB";
            NodeWB.Text = "Warner Bros. Pictures";
            NodeWarnerIndependent.Name = "NodeWarnerIndependent";
            NodeWarnerIndependent.Text = "Warner Independent Pictures";
            NodeWeinstein.Name = "NodeWeinstein";
            NodeWeinstein.Text = "Weinstein Company";
            NodeStudio.Name = "NodeStudio";
            NodeStudio.Tag = "181";
            NodeStudio.Text = "STUDIO";
            NodeWeb.Name = "NodeWeb";
            NodeWeb.Text = "Web";
            NodeMyCache.Name = "NodeMyCache";
            NodeMyCache.Tag = "67";
            NodeMyCache.Text = "My Cache";
            NodeListings.Name = "NodeListings";
            NodeListings.Tag = "52";
            NodeListings.Text = "Listings";
            NodeDownloaded.Name = "NodeDownloaded";
            NodeDownloaded.Tag = "68";
            NodeDownloaded.Text = "Downloaded";
            NodeDeleted.Name = "NodeDeleted";
            NodeDeleted.Tag = "69";
            NodeDeleted.Text = "Deleted";
            NodeRoot.Name = "NodeRoot";
            NodeRoot.Tag = "18";
            NodeRoot.Text = "AlriFen";

            // The array always holds the single root node; all other nodes hang below it.
            Nodes = new TreeNode[] {
                NodeRoot
            };

            return Nodes;
        }
        /// <summary>
        /// Opens the matching window for a clicked node. Names that no branch tests, such as the
        /// group nodes, do nothing. Every branch sets CurrentPageTypeName before RefreshForm, so
        /// the refreshed listing loads the newly chosen page type.
        /// </summary>
        public void ArrangeToolBarClick(CWebBehavior sender, TreeNode Node)
        {
            if (Node.Name == "NodeList")
            {
                // The download list branch does not change CurrentPageTypeName, so the listing
                // keeps its last page type.
                CommonFunctions.CurrentFrmDownloadList.Show();
                CommonFunctions.CurrentFrmDownloadList.Activate();

                if (CommonFunctions.CurrentFrmDownloadList.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmDownloadList.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmDownloadList.Show();
            }
            if (Node.Name == "NodeMyCache")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                // Cache, deleted and downloaded views share the listing window and are told apart
                // only by this page type string.
                sender.CurrentPageTypeName = "CACHE";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeDeleted")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "DELETED";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeDownloaded")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "DOWNLOADED";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeSearch")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "SEARCH";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                // Only the search view empties the trailer list first, so old results are not
                // shown before a new search. All other views keep the list and rely on
                // RefreshForm.
                CommonFunctions.CurrentFrmListing.Trailers_list.Clear();
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }

            if (Node.Name == "NodeRSSNewestTrailers")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "RSS_LATEST";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeRSSStudios")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "RSS_STUDIOS";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }

            if (Node.Name == "NodeNodeRSSGenres")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "RSS_GENRES";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeRSSPopular")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "RSS_POPULAR";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }


            if (Node.Name == "NodeRSSJustAddedHD")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "RSS_JUSTADDED_HD";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();

            }

            if (Node.Name == "NodeRSSJustAdded")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "RSS_JUSTADDED";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();

            }

            if (Node.Name == "NodeRSSExclusive")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "RSS_EXCLUSIVE";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeMainSite")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "MAIN_WEB_PAGE";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;

                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeComedy")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "GENRE_COMEDY";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeDocumentary")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "GENRE_DOCUMENTARY";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeDrama")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "GENRE_DRAMA";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeActionAndAdventure")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "GENRE_ACTION_AND_ADVENTURE";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeFantasy")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "GENRE_FANTASY";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeFamily")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "GENRE_FAMILY";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeForeign")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "GENRE_FOREIGN";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeHorror")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "GENRE_HORROR";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeMusical")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "GENRE_MUSICAL";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeRomance")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "GENRE_ROMANCE";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeScienceFiction")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "GENRE_SCIENCE_FICTION";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeThriller")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "GENRE_THRILLER";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }


            if (Node.Name == "NodeFox")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "STUDIO_FOX";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeDreamWorks")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "STUDIO_DREAMWORKS";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeFineLine")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "STUDIO_FINELINE";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeFocusFeatures/RoguePictures")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "STUDIO_FOCUS_FEATURES";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeFoxSearchLight")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "STUDIO_FOX_SEARCHLIGHT";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeImax")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "STUDIO_IMAX";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeIndependent")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                // The page type strings are compared elsewhere as exact text, so their spelling
                // here must stay as it is.
                sender.CurrentPageTypeName = "STUDIO_INDEPENDET";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeLionsgate")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "STUDIO_LIONSGATE";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeMagnolia")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "STUDIO_MAGNOLIA";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeMGM")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "STUDIO_MGM";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeMiramax")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "STUDIO_MIRAMAX";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeNewLine")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "STUDIO_NEW_LINE";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeNewMarket")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "STUDIO_NEW_MARKET";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeParamountClassics")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "STUDIO_PARAMOUNT_CLASSICS";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeParamountPictures")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "STUDIO_PARAMOUNT_PICTURES";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeParamountVantage")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "STUDIO_PARAMOUNT_VANTAGE";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodePictureHouse")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                // This value must stay identical to whatever the listing code compares against,
                // spelling included.
                sender.CurrentPageTypeName = "STUDIO_PICUTE_HOUSE";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeRoguePictures")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "STUDIO_ROGUE_PICTURES";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeSonyPictures")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "STUDIO_SONY_PICTURES";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeSonyClassics")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "STUDIO_SONY_PICTURES_CLASSICS";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeThinkFilm")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "STUDIO_THINK_FILM";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeTouchstone")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "STUDIO_TOUCHSTONE_PICTURES";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeTurner")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "STUDIO_TURNER";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeUniversal")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "STUDIO_UNIVERSAL_PICTURES";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeWaltDisney")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "STUDIO_WALT_DISNEY_PICTURES";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeWB")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "STUDIO_WARNER_BROS_PICTURES";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeWarnerIndependent")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "STUDIO_WARNER_INDEPENDENT_PICTURES";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeHeadLine")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "WEB_HEAD_LINES";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeWeinstein")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "STUDIO_WEINSTEIN_COMPANY";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState
                        = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
        }
        /// <summary>
        /// Link extraction is not provided by this extension; every call throws.
        /// </summary>
        public LINK_STRUCT[] ExtractLinks(CLinkExtractor sender, string incomingData)
        {
            throw new Exception("ExtractLinks has not implemented in Apple Extensions..");
        }

        #region RSS Informations
        /// <summary>
        /// Copies the known child elements of one RSS item onto t and returns the same object.
        /// Unknown elements are ignored, a later duplicate element overwrites an earlier one, and
        /// fields with no element keep their old values.
        /// </summary>
        public Trailer RSSRetrieveClip(CWebBehavior sender, Trailer t, XmlNode def)
        {
            for (int i = 0; i < def.ChildNodes.Count; i++)
            {
                XmlNode node = def.ChildNodes[i];
                // node.Name is the qualified name, so "content:encoded" matches only with that
                // exact prefix.
                switch (node.Name)
                {
                    case "author":
                        t.author = node.InnerText;
                        break;
                    case "pubDate":
                        t.pubDate = node.InnerText;
                        break;
                    case "title":
                        t.name = node.InnerText;
                        break;
                    case "link":
                        t.url = node.InnerText;
                        break;
                    case "description":
                        t.description = node.InnerText;
                        break;
                    case "content:encoded":
                        // The image comes from the HTML inside content:encoded, not from a
                        // separate image element.
                        t.image = Extractor.GetImageFromPage(node.InnerText);
                        break;
                }
            }
            return t;
        }
        #endregion
    }
}
