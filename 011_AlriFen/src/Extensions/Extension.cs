using System;
using System.Text;
using AlriFen.Classes;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Web;
using System.IO.Compression;
namespace AlriFen.Extensions
{
    /// <summary>
    /// This plugin maps tree selections to page types, builds page and file addresses for each
    /// type, and parses the saved gzip pages into Trailer entries.
    /// </summary>
    public class Extension
    {
        /// <summary>
        /// This holds the Now Playing tree node set on its click. It is static, so every Extension
        /// instance shares one Now Playing branch.
        /// </summary>
        private static TreeNode nodeNowPlaying = null;
        /// <summary>
        /// This holds the Now Playing child selected last, or null when the root was selected. It
        /// decides whether the address builders append a sub-page.
        /// </summary>
        private static TreeNode nodeCurrent = null;
        /// <summary>
        /// This is used with Control.Invoke so tree nodes are added on the UI thread.
        /// </summary>
        public delegate void AddTreeNodeDelegate(TreeNode tr);

        /// <summary>
        /// Dispatches on CurrentPageTypeName to the regex that splits the saved page into one match
        /// per listed movie. The order of the checks matters only for "TRAILERS", which is tested
        /// by substring. Each branch here must pair with the branch of the same name in GetItem,
        /// because GetItem assumes the Match has the group layout of the pattern chosen here.
        /// </summary>
        public MatchCollection GetItems(CWebBehavior _cwebbehavior, string _strIncomingData)
        {
            // RANDOM_MOVIE returns no match list. That view is a single movie page, which GetItem
            // reads whole through ArrangeOneTrailersInMainPage when called for that view.
            if (_cwebbehavior.CurrentPageTypeName == "RANDOM_MOVIE")
                return null;
            else
                if (_cwebbehavior.CurrentPageTypeName == "TOP_50_VIDEO_RENTALS_WEEKLY")
                    return GetFromBoxOfficeList(_cwebbehavior, _strIncomingData);
                else
                    if (_cwebbehavior.CurrentPageTypeName == "SEARCH")
                        return GetSearchItems(_cwebbehavior, _strIncomingData);
                    else
                        if (_cwebbehavior.CurrentPageTypeName.Contains("TRAILERS"))
                            return GetTrailerItems(_cwebbehavior, _strIncomingData);
                        else
                            if (_cwebbehavior.CurrentPageTypeName == "TOP_250" || _cwebbehavior.CurrentPageTypeName == "BOTTOM_100")
                                return GetTopItems(_cwebbehavior, _strIncomingData);
                            else
                                if (_cwebbehavior.CurrentPageTypeName == "BOX_OFFICE_US" || _cwebbehavior.CurrentPageTypeName == "BOX_OFFICE_UK")
                                    return GetTopBoxItems(_cwebbehavior, _strIncomingData);
                                else
                                    if (_cwebbehavior.CurrentPageTypeName == "BOX_OFFICE_ALLTIME_US" || _cwebbehavior.CurrentPageTypeName == "BOX_OFFICE_ALLTIME_WORLDWIDE"
                                        || _cwebbehavior.CurrentPageTypeName == "BOX_OFFICE_ALLTIME_INTERNATIONAL")
                                        return GetAllBoxItems(_cwebbehavior, _strIncomingData);
                                    else
                                        if (_cwebbehavior.CurrentPageTypeName == "NOW_PLAYING")
                                        {
                                            // The Now Playing sub-pages are created from the first
                                            // downloaded Now Playing page only. Later pages reuse
                                            // the children already present, so the option list is
                                            // not added twice. nodeNowPlaying is assigned only
                                            // when the "NodeNowPlayingUS" node is clicked, so this
                                            // line expects that click to have happened first.
                                            if (nodeNowPlaying.Nodes.Count < 1)
                                            {
                                                // The children must exist before the items are
                                                // returned. A click on a child sets nodeCurrent, and
                                                // both address builders depend on it.
                                                ArrangeNowPlayingNodes(_cwebbehavior);
                                            }
                                            return GetNowPlayingItems(_cwebbehavior, _strIncomingData);
                                        }
                                        else
                                            return GetTopItems(_cwebbehavior, _strIncomingData);
                                        
        
        }

        public MatchCollection GetFromBoxOfficeList(CWebBehavior _cwebbehavior, string _strIncomingData)
        {
            // Each parser ignores _strIncomingData and reads the page again from the saved gzip
            // file. That file sits in the source directory, named by the same GetRssFile result
            // used for the download.
            string strIncomingData = CommonFunctions.GZipDecompress(_cwebbehavior.GetSourceDir() + "/" + FileSystem.StablizeFileName(_cwebbehavior.GetRssFile()));
            // Group 1 is the link address. The lazy `(.|\n)*?` reaches only the nearest `</b>`, so
            // each match covers one entry even across line breaks. `[\S]+` stops at whitespace, so
            // a quoted address that contains a space does not match.
            string Key = "<b><a href=\"([\\S]+)\">(.|\n)*?</b>";
            Regex re = new Regex(Key, RegexOptions.IgnoreCase);
            // A page that fails to match gives an empty collection, not null. Only RANDOM_MOVIE
            // returns null from GetItems.
            MatchCollection mc = re.Matches(strIncomingData);
            return mc;
        }
        public MatchCollection GetTrailerItems(CWebBehavior _cwebbehavior, string _strIncomingData)
        {
            string strIncomingData = CommonFunctions.GZipDecompress(_cwebbehavior.GetSourceDir() + "/" + FileSystem.StablizeFileName(_cwebbehavior.GetRssFile()));
            // Each `<dd>` entry with a direct link counts as one trailer row. GetTrailerItem later
            // drops the rows whose link lacks "/trailers".
            string Key = "<dd><a href=\"([\\S]+)\">(.|\n)*?</dd>";
            Regex re = new Regex(Key, RegexOptions.IgnoreCase);
            MatchCollection mc = re.Matches(strIncomingData);
            return mc;
        }
        public MatchCollection GetTopItems(CWebBehavior _cwebbehavior, string _strIncomingData)
        {
            string strIncomingData = CommonFunctions.GZipDecompress(_cwebbehavior.GetSourceDir() + "/" + FileSystem.StablizeFileName(_cwebbehavior.GetRssFile()));
            // The attribute text must match the page byte for byte, except for letter case: font
            // face, size and their order. Any reformatting of the page gives an empty collection
            // rather than an error.
            string Key = "<font face=\"Arial, Helvetica, sans-serif\" size=\"-1\"><a href=\"([\\S]+)\">(.|\n)*?</font>";
            Regex re = new Regex(Key, RegexOptions.IgnoreCase);
            MatchCollection mc = re.Matches(strIncomingData);
            return mc;
        }
        public MatchCollection GetTopBoxItems(CWebBehavior _cwebbehavior, string _strIncomingData)
        {
            string strIncomingData = CommonFunctions.GZipDecompress(_cwebbehavior.GetSourceDir() + "/" + FileSystem.StablizeFileName(_cwebbehavior.GetRssFile()));
            // Each `<big>` link is one box office entry.
            string Key = "<big><a href=\"([\\S]+)\">(.|\n)*?</big>";
            Regex re = new Regex(Key, RegexOptions.IgnoreCase);
            MatchCollection mc = re.Matches(strIncomingData);
            return mc;
        }
        public MatchCollection GetAllBoxItems(CWebBehavior _cwebbehavior, string _strIncomingData)
        {
            string strIncomingData = CommonFunctions.GZipDecompress(_cwebbehavior.GetSourceDir() + "/" + FileSystem.StablizeFileName(_cwebbehavior.GetRssFile()));
            // Each table cell with a leading link is a candidate row. GetAllBoxItem filters these
            // down to title links.
            string Key = "<td><a href=\"([\\S]+)\">(.|\n)*?</td>";
            Regex re = new Regex(Key, RegexOptions.IgnoreCase);
            MatchCollection mc = re.Matches(strIncomingData);
            return mc;
        }
        public MatchCollection GetNowPlayingItems(CWebBehavior _cwebbehavior, string _strIncomingData)
        {
            string strIncomingData = CommonFunctions.GZipDecompress(_cwebbehavior.GetSourceDir() + "/" + FileSystem.StablizeFileName(_cwebbehavior.GetRssFile()));
            // This pattern has no capture for the link. Group 1 is only the last repeated
            // character, so GetNowPlayingItem pulls the link and picture out of the whole match
            // text instead.
            string Key = "<tr><td class=\"movie(.|\n)*?</a></p></td></tr>";
            Regex re = new Regex(Key, RegexOptions.IgnoreCase);
            MatchCollection mc = re.Matches(strIncomingData);
            return mc;
        }
        public MatchCollection GetSearchItems(CWebBehavior _cwebbehavior, string _strIncomingData)
        {
            string strIncomingData = CommonFunctions.GZipDecompress(_cwebbehavior.GetSourceDir() + "/" + FileSystem.StablizeFileName(_cwebbehavior.GetRssFile()));
            // The `</td></tr>` end lets the match span the entire result row, so the name
            // Extractor produces later includes all the text of that row.
            string Key = "<TD vAlign=\"top\"><a href=\"([\\S]+)\"(.|\n)*?</td></tr>";
            Regex re = new Regex(Key, RegexOptions.IgnoreCase);
            MatchCollection mc = re.Matches(strIncomingData);
            return mc;
        }


        /// <summary>
        /// Builds an entry for the weekly rental list. "/title//" is a link with an empty title id,
        /// and such rows are skipped by returning null.
        /// </summary>
        public Trailer GetItemFromBoxOfficeList(CWebBehavior _cwebbehavior, Match _strIncomingData)
        {
            // This entry is discarded when the title id is empty.
            Trailer trailerCurrent = new Trailer();
            if (_strIncomingData.Groups[1].Value.Trim() == "/title//")
               return null;
            // Listing links are site-relative, so the host is prefixed. The full address is the
            // key for the cache lookup that follows.
            trailerCurrent.url = "http://www.imdb.com" + _strIncomingData.Groups[1].Value;

            // When the same address was seen before and its picture is known, the detail fields
            // are copied from the cache. The page does not need to be fetched again for them. A
            // cached entry with an empty picture is treated as incomplete, and nothing is copied
            // from it.
            Trailer trailer = TrailerCollection.theCache.FindInCollection(trailerCurrent.url);
            if (trailer != null)
            {
                // An empty picture marks a cache entry without details. Such entries are ignored,
                // so the fields keep their defaults.
                if (trailer.image != "")
                {
                    trailerCurrent.image = trailer.image;
                    // The publication date, credit, category and author are all copied together
                    // with the picture.
                    trailerCurrent.pubDate = trailer.pubDate;
                    trailerCurrent.description = trailer.description;
                    // The credit is copied as well, so cached details show without a new download.
                    trailerCurrent.credit = trailer.credit;
                    trailerCurrent.category = trailer.category;
                    trailerCurrent.author = trailer.author;
                }

            }
            // The whole match is decoded from HTML entities first and then stripped to text by
            // Extractor. The name therefore also holds any other visible text inside the matched
            // element.
            trailerCurrent.name = Extractor.Extract(HttpUtility.HtmlDecode(_strIncomingData.Value));
            return trailerCurrent;
        }
        public Trailer GetTrailerItem(CWebBehavior _cwebbehavior, Match _strIncomingData)
        {
            // The new entry is allocated before the filter. A filtered row returns null and the
            // entry is discarded.
            Trailer trailerCurrent = new Trailer();
            // Links without "/trailers" are not trailer entries for this view. Returning null lets
            // the caller skip them.
            if (_strIncomingData.Groups[1].Value.Trim().IndexOf("/trailers") == -1)
                return null;
            // Every "/trailers" in the link is removed, so the address points at the title page.
            // This is also the form under which the cache stores titles:
            // "/title/tt1234567/trailers" becomes "/title/tt1234567/".
            trailerCurrent.url = "http://www.imdb.com" + _strIncomingData.Groups[1].Value.Replace("/trailers", "");
            // The cache is looked up by the rewritten title address, not the trailers address.
            Trailer trailer = TrailerCollection.theCache.FindInCollection(trailerCurrent.url);
            if (trailer != null)
            {
                if (trailer.image != "")
                {
                    trailerCurrent.image = trailer.image;
                    trailerCurrent.pubDate = trailer.pubDate;
                    trailerCurrent.description = trailer.description;
                    trailerCurrent.credit = trailer.credit;
                    trailerCurrent.category = trailer.category;
                    trailerCurrent.author = trailer.author;
                }

            }
            // The name is the text of the `<dd>` entry.
            trailerCurrent.name = Extractor.Extract(HttpUtility.HtmlDecode(_strIncomingData.Value));
            return trailerCurrent;
        }
        public Trailer GetTopItem(CWebBehavior _cwebbehavior, Match _strIncomingData)
        {
            // Chart rows always produce an entry. No link is filtered out.
            Trailer trailerCurrent = new Trailer();
            // Older chart links of the form "/Trailers?1234567" are rewritten into
            // "/title/tt1234567". Links already in /title/ form are left unchanged, so both forms
            // produce the same cache key.
            trailerCurrent.url = "http://www.imdb.com" + _strIncomingData.Groups[1].Value.Replace("/Trailers?", "/title/tt");
            // The cache key is the rewritten address, so old and new link forms share an entry.
            Trailer trailer = TrailerCollection.theCache.FindInCollection(trailerCurrent.url);
            if (trailer != null)
            {
                if (trailer.image != "")
                {
                    trailerCurrent.image = trailer.image;
                    trailerCurrent.pubDate = trailer.pubDate;
                    // The cached description is kept, because the chart row has no plot.
                    trailerCurrent.description = trailer.description;
                    trailerCurrent.credit = trailer.credit;
                    trailerCurrent.category = trailer.category;
                    trailerCurrent.author = trailer.author;
                }

            }
            // The name is the text of the font element, decoded from entities.
            trailerCurrent.name = Extractor.Extract(HttpUtility.HtmlDecode(_strIncomingData.Value));


            return trailerCurrent;
        }
     
        public Trailer GetTopBoxItem(CWebBehavior _cwebbehavior, Match _strIncomingData)
        {
            // Box office rows always produce an entry.
            Trailer trailerCurrent = new Trailer();
            // This uses the same rewrite as GetTopItem, so box office rows and chart rows map to
            // one cache key per title.
            trailerCurrent.url = "http://www.imdb.com" + _strIncomingData.Groups[1].Value.Replace("/Trailers?", "/title/tt");
            Trailer trailer = TrailerCollection.theCache.FindInCollection(trailerCurrent.url);
            if (trailer != null)
            {
                if (trailer.image != "")
                {
                    trailerCurrent.image = trailer.image;
                    trailerCurrent.pubDate = trailer.pubDate;
                    trailerCurrent.description = trailer.description;
                    trailerCurrent.credit = trailer.credit;
                    trailerCurrent.category = trailer.category;
                    trailerCurrent.author = trailer.author;
                }

            }
            // The name is the text inside `<big>`.
            trailerCurrent.name = Extractor.Extract(HttpUtility.HtmlDecode(_strIncomingData.Value));


            return trailerCurrent;
        }
        public Trailer GetAllBoxItem(CWebBehavior _cwebbehavior, Match _strIncomingData)
        {
            // The new entry is discarded when the link is not a title.
            Trailer trailerCurrent = new Trailer();
            // Table cells link to other pages as well. Only cells whose link contains "/title/"
            // are treated as movies.
            if (_strIncomingData.Groups[1].Value.Trim().IndexOf("/title/") == -1)
                return null;
            trailerCurrent.url = "http://www.imdb.com" + _strIncomingData.Groups[1].Value;
            // Only title links reach this lookup.
            Trailer trailer = TrailerCollection.theCache.FindInCollection(trailerCurrent.url);
            if (trailer != null)
            {
                if (trailer.image != "")
                {
                    trailerCurrent.image = trailer.image;
                    trailerCurrent.pubDate = trailer.pubDate;
                    trailerCurrent.description = trailer.description;
                    trailerCurrent.credit = trailer.credit;
                    trailerCurrent.category = trailer.category;
                    trailerCurrent.author = trailer.author;
                }

            }
            // The name is the text of the table cell.
            trailerCurrent.name = Extractor.Extract(HttpUtility.HtmlDecode(_strIncomingData.Value));
            return trailerCurrent;
        }
        public Trailer GetNowPlayingItem(CWebBehavior _cwebbehavior, Match _strIncomingData)
        {
            // Now Playing rows always produce an entry, because no filter is applied.
            Trailer trailerCurrent = new Trailer();
            // The link is the first `<a href>` anywhere in the row. If the row has none, the
            // address is just the host.
            trailerCurrent.url = "http://www.imdb.com" + GetLinkFromPageGlobal(_strIncomingData.Value);
            // The row link may be empty, giving only the host as key.
            Trailer trailer = TrailerCollection.theCache.FindInCollection(trailerCurrent.url);
            if (trailer != null)
            {
                // The picture and plot are not copied from the cache here. The picture comes from
                // the row itself, and the description is left empty.
                if (trailer.image != "")
                {
                    trailerCurrent.pubDate = trailer.pubDate;
                    trailerCurrent.credit = trailer.credit;
                    trailerCurrent.category = trailer.category;
                    trailerCurrent.author = trailer.author;
                }

            }
            // This is the first src attribute in the row, which is taken as the poster. It
            // overwrites any cached value.
            trailerCurrent.image = GetImageFromPageGlobal(_strIncomingData.Value);
            // The name is read from the named anchor to the end of its cell. This may include text
            // that follows the anchor in the same cell.
            trailerCurrent.name = GetNameFromNowPlaying(_strIncomingData.Value);
            return trailerCurrent;
        }
        public Trailer GetSearchItem(CWebBehavior _cwebbehavior, Match _strIncomingData)
        {
            // Search rows always produce an entry.
            Trailer trailerCurrent = new Trailer();
            trailerCurrent.url = "http://www.imdb.com" + _strIncomingData.Groups[1].Value;
            // Search results are looked up by their relative link with the host added.
            Trailer trailer = TrailerCollection.theCache.FindInCollection(trailerCurrent.url);
            if (trailer != null)
            {
                if (trailer.image != "")
                {
                    // The cached picture is copied, and the description is replaced below by the
                    // row text.
                    trailerCurrent.image = trailer.image;
                    trailerCurrent.pubDate = trailer.pubDate;
                    trailerCurrent.description = trailer.description;
                    trailerCurrent.credit = trailer.credit;
                    trailerCurrent.category = trailer.category;
                    trailerCurrent.author = trailer.author;
                }

            }
            // The name comes from the whole row, with entities decoded first.
            trailerCurrent.name = Extractor.Extract(HttpUtility.HtmlDecode(_strIncomingData.Value));
            // Search rows carry no separate plot, so the row text serves as both name and
            // description.
            trailerCurrent.description = trailerCurrent.name;

            return trailerCurrent;
        }

        /// <summary>
        /// Reads one movie page and fills a single Trailer from it. A non-blank filename is read
        /// directly. Otherwise the current page file is used. Each field falls back to "" when its
        /// section is missing. Any exception, such as a missing or corrupt gzip file, yields null.
        /// </summary>
        private Trailer ArrangeOneTrailersInMainPage(CWebBehavior _cwebbehavior, string filename)
        {
            string strIncomingData;
            try
            {
                // The text starts empty, so a failed read inside the try never leaves it
                // unassigned.
                strIncomingData = "";
                // A null or blank filename means the current view's file is read instead.
                if (filename != null && filename.Trim() != "")
                    strIncomingData = CommonFunctions.GZipDecompress(filename);
                else
                    strIncomingData = CommonFunctions.GZipDecompress(_cwebbehavior.GetSourceDir() + "/" + FileSystem.StablizeFileName(_cwebbehavior.GetRssFile()));
                
                Trailer trailerCurrent = new Trailer();
                // Every extractor works on the same decompressed text, so the page is read only
                // once.
                trailerCurrent.name = GetMovieNameFromPage(strIncomingData);
                trailerCurrent.image = GetMoviePictureFromPage(strIncomingData);
                // This address becomes the entry's key in the cache.
                trailerCurrent.url = GetMovieURLFromPage(strIncomingData);
                trailerCurrent.category = GetMovieCategoryFromPage(strIncomingData);
                trailerCurrent.description = GetMovieDescriptionFromPage(strIncomingData);
                // When the address could not be read, it is "" rather than null.
                if (trailerCurrent.url.Trim() == null)
                    return null;
                else
                    return trailerCurrent;
            }
            catch
            {
            
            }
            // This is reached only after an exception in the block above.
            return null;
        }
        private string GetMovieURLFromPage(string incomingData)
        {
            // The canonical title address is taken from the first professional-site link on the
            // page.
            string Key = "http://pro.imdb.com/title/([\\S]+)\"";
            Regex re = new Regex(Key, RegexOptions.IgnoreCase);
            MatchCollection mc = re.Matches(incomingData);
            // Without a professional-site link, the address is "".
            if (mc.Count == 0)
                return "";
            // The match includes the trailing quote, which is stripped. Every "pro" in the address
            // is replaced, not only the host part, so an id containing "pro" would also change.
            return mc[0].Value.Replace("pro", "www").Replace("\"","");   
        }
        private string GetMovieCategoryFromPage(string incomingData)
        {
            // The section runs from the Genre label to the first blank `<br><br>`. Without that
            // pair, no genre is found and "" is returned.
            string Key = "<b class=\"ch\">Genre:</b>(.|\n)*?<br><br>";
            // The class must match as written, compared without regard to case.
            Regex re = new Regex(Key, RegexOptions.IgnoreCase);
            MatchCollection mc = re.Matches(incomingData);
            if (mc.Count == 0)
                return "";
            // The label is removed and newlines are dropped. "(more)" becomes "...", so the genre
            // list reads as truncated rather than showing the link text.
            return HttpUtility.HtmlDecode(Extractor.Extract(mc[0].Value.Replace("Genre:","").Replace("\n", "").Replace("(more)","...")));
  
        
        }
        private string GetMovieDescriptionFromPage(string incomingData)
        {
            string Key = "<b class=\"ch\">Plot Outline:</b>(.|\n)*?<br><br>";
            // The Plot Outline label must appear with this exact class.
            Regex re = new Regex(Key, RegexOptions.IgnoreCase);
            MatchCollection mc = re.Matches(incomingData);
            if (mc.Count == 0)
                return "";
            // This is the same cleanup as the genre, and it also drops the "(view trailer)" link
            // text that follows the outline.
            return HttpUtility.HtmlDecode(Extractor.Extract(mc[0].Value.Replace("Plot Outline:", "").Replace("\n", "").Replace("(more)", "...").Replace("(view trailer)", "")));


        }
        private string GetMovieNameFromPage(string incomingData)
        {
            // The title block ends at the first `</div>`, so nested divs inside the title cut it
            // short.
            string Key = "<div id=\"tn15title\">(.|\n)*?</div>";
            // The exact id is required, compared without regard to case.
            Regex re = new Regex(Key, RegexOptions.IgnoreCase);
            MatchCollection mc = re.Matches(incomingData);
            if (mc.Count == 0)
                return "";
            // Newlines are removed after decoding so the title fits on one line.
            return HttpUtility.HtmlDecode(Extractor.Extract(mc[0].Value)).Replace("\n", "");


        }
        private string GetMoviePictureFromPage(string incomingData)
        {
            // Only the first photo block is used, and the picture is the first src inside it.
            string Key = "<div class=\"photo\">(.|\n)*?</div>";
            Regex re = new Regex(Key, RegexOptions.IgnoreCase);
            MatchCollection mc = re.Matches(incomingData);
            if (mc.Count == 0)
                return "";
            // An empty photo block gives "".
            return GetImageFromPageGlobal(mc[0].Value);
        }
        /// <summary>
        /// Returns the first link inside the first 40%-wide top-aligned cell, or "" when there is
        /// no such cell.
        /// </summary>
        private string GetTrailerLinkFromPage(string incomingData)
        {
            //<td width="40%" valign="top">
            string Key = "<td width=\"40%\" valign=\"top\">(.|\n)*?</td>";
            // The exact width and valign order is required.
            Regex re = new Regex(Key, RegexOptions.IgnoreCase);
            MatchCollection mc = re.Matches(incomingData);
            if (mc.Count == 0)
                return "";
            // This returns "" when no such cell or link exists.
            return GetLinkFromPageGlobal(mc[0].Value);
        }
        private void ArrangeNowPlayingNodes(CWebBehavior _cwebbehavior)
        {
            try
            {
                string strIncomingData = CommonFunctions.GZipDecompress(_cwebbehavior.GetSourceDir() + "/" + FileSystem.StablizeFileName(_cwebbehavior.GetRssFile()));
                // The pattern requires the exact run of newline and six-space indentation lines
                // before each option. Options laid out in any other way are not picked up, and the
                // method then returns with no children added.
                string Key = "\n      \n      \n      <option value=\"(.|\n)*?</option>";
                Regex re = new Regex(Key, RegexOptions.IgnoreCase);
                MatchCollection mc = re.Matches(strIncomingData);
                // When the page has no option list, nothing is added and Now Playing stays without
                // children.
                if (mc.Count == 0)
                    return;
                foreach (Match mat in mc)
                {
                    // Match group 0 is the whole option element. Newlines are stripped before
                    // Extractor.Extract turns the markup into the visible label.
                    TreeNode tr = new TreeNode(Extractor.Extract(mat.Groups[0].Value.Replace("\n", "")));
                    tr.Name = "ChildOfNowPlayingNode";
                    // The Tag holds the option value, not a feed index. GetRssFeedFileUrl appends
                    // it to the Now Playing base address once this child becomes nodeCurrent.
                    tr.Tag = GetSubPageForNowPlaying(mat.Groups[0].Value);
                    tr.Text = Extractor.Extract(mat.Groups[0].Value.Replace("\n", ""));
                    // TreeView nodes must be added on the thread that owns the control. Invoke
                    // blocks until AddThisNodeToTreeView has run on the UI thread, so the nodes
                    // appear in page order.
                    CommonFunctions.CurrentFrmListing.Trailers_list.Invoke(new AddTreeNodeDelegate(AddThisNodeToTreeView), new object[] { tr });
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Returns the decoded text of the first `&lt;h5&gt;` element, or "" when there is none.
        /// The current argument is not read.
        /// </summary>
        private string GetNameFromPage(string incomingData, int current)
        {
            string Key = "";

            Key = "<h5>(.|\n)*?</h5>";
            // Case is ignored, so `<H5>` also matches.
            Regex re = new Regex(Key, RegexOptions.IgnoreCase);
            MatchCollection mc = re.Matches(incomingData);
            if (mc.Count != 0)
            {

                return HttpUtility.HtmlDecode(Extractor.Extract(mc[0].Value));
            }
            else
            {

                return "";
            }

        }
        /// <summary>
        /// Returns group 1 of the first src attribute, meaning the address without its quotes, or
        /// "" when there is none. `[\S]+` fails on addresses that contain whitespace.
        /// </summary>
        private string GetImageFromPageGlobal(string s)
        {
            // Case is ignored, so SRC and src both match.
            Regex rx = new Regex("src=\"([\\S]+)\"", RegexOptions.IgnoreCase);
            MatchCollection mc = rx.Matches(s);
            if (mc.Count != 0)
            {

                // Group 1 excludes the quotes, because the pattern places them outside the
                // capture.
                return mc[0].Groups[1].Value;
            }
            else
            {

                return "";
            }
        }
        /// <summary>
        /// Returns the first `&lt;a href&gt;` value without quotes, or "" when there is none.
        /// </summary>
        private string GetLinkFromPageGlobal(string s)
        {
            // Only double-quoted href values match.
            Regex rx = new Regex("<a href=\"([\\S]+)\"", RegexOptions.IgnoreCase);
            MatchCollection mc = rx.Matches(s);
            if (mc.Count != 0)
            {
                // Only the first link is used, and later links in the same text are ignored.
                return mc[0].Groups[1].Value;
            }
            else
            {

                return "";
            }
        }
        /// <summary>
        /// Two lazy spans cover the named anchor and the text up to the end of its table cell, and
        /// both are kept in the name.
        /// </summary>
        private string GetNameFromNowPlaying(string incomingData)
        {
            string Key = "<a name=\"(.|\n)*?</a>(.|\n)*?</td>";
            Regex re = new Regex(Key, RegexOptions.IgnoreCase);
            MatchCollection mc = re.Matches(incomingData);
            // A row with no named anchor gives an empty name.
            if (mc.Count == 0)
                return "";
            return HttpUtility.HtmlDecode(Extractor.Extract(mc[0].Value));
        }
        /// <summary>
        /// Returns the text between the first and second double quote of the option markup. For
        /// example, `&lt;option value="ab/cd"&gt;Title&lt;/option&gt;` gives "ab/cd". The result
        /// becomes the child node's Tag, and the address builders later append it to the feed
        /// address.
        /// </summary>
        private string GetSubPageForNowPlaying(string incomingData)
        {
            int startIndex = -1;
            int startIndex2 = -1;
            // If the input holds no quote, IndexOf returns -1. The second search then starts at
            // index 0, so the Substring bounds depend on where that search lands. Input that
            // reaches here comes only from the option pattern, which always contains `value="`.
            startIndex = incomingData.IndexOf("\"");
            startIndex2 = incomingData.IndexOf("\"", startIndex + 1);
            // The length is the distance between the two quotes minus one, so the quotes
            // themselves are excluded. With quotes at 14 and 20, the result is Substring(15, 5).
            return incomingData.Substring(startIndex + 1, startIndex2 - startIndex - 1);
            
        }
       
        /// <summary>
        /// This is the Invoke target for the UI thread. nodeNowPlaying must be set before any child
        /// is added here.
        /// </summary>
        private void AddThisNodeToTreeView(TreeNode tr)
        {
            nodeNowPlaying.Nodes.Add(tr);
        }
        private string GetLinkFromPage(string incomingData)
        {
            // Only double-quoted href values match.
            string Key = "<a href=\"([\\S]+)\"";
            Regex re = new Regex(Key, RegexOptions.IgnoreCase);
            MatchCollection mc = re.Matches(incomingData);
            // When no link is found, "" is returned without any host prefix.
            if (mc.Count != 0)
            {
                // Relative "/trailers/" links are made absolute against the trailers host. A link
                // that already contains the full trailers address is returned unchanged, so it is
                // not prefixed twice.
                return mc[0].Groups[1].Value.IndexOf("http://www.apple.com/trailers") == -1 ? mc[0].Groups[1].Value.Replace("/trailers/", "http://www.apple.com/trailers/") : mc[0].Groups[1].Value;
            }
            else
            {
                return "";
            }
        }

        public string GetRssFeedFileUrl(CWebBehavior _cwebbehavior)
        {
            // The cache view has no remote page, so an empty address is returned before any
            // RSSFeeds lookup. ExtraData is not guaranteed to index a feed for this view.
            if (_cwebbehavior.CurrentPageTypeName == "CACHE")
                return "";

            // nodeCurrent is null when the Now Playing root itself was clicked and non-null after
            // a child was clicked. This test is therefore what separates the root listing address
            // from a sub-page address. The same check in GetRssFile must stay in step, so that the
            // saved file name matches the downloaded address.
            if (_cwebbehavior.CurrentPageTypeName == "NOW_PLAYING" && nodeCurrent != null)
            {
                // For a Now Playing child, the child's Tag (the option value taken from the page)
                // is appended directly to the base feed address. No separator is added, so the Tag
                // must already carry whatever path or query text the address needs.
                return _cwebbehavior.RSSFeeds[(int)_cwebbehavior.ExtraData] + nodeCurrent.Tag.ToString();
            }
            // The cache type cannot reach this test because of the early return above. It is
            // repeated in the list only to keep the same shape as GetRssFile.
            if (_cwebbehavior.CurrentPageTypeName != "SEARCH" && _cwebbehavior.CurrentPageTypeName != "CACHE"
                 && _cwebbehavior.CurrentPageTypeName != "DELETED" && _cwebbehavior.CurrentPageTypeName != "DOWNLOADED")
            {

                //fix for wrong current page bug
                return _cwebbehavior.RSSFeeds[(int)_cwebbehavior.ExtraData] != "http://www.apple.com/trailers/index.html" && _cwebbehavior.CurrentPage>1
                       ? _cwebbehavior.RSSFeeds[(int)_cwebbehavior.ExtraData].Replace("index.html", "index_" + _cwebbehavior.CurrentPage + ".html")
                       : _cwebbehavior.RSSFeeds[(int)_cwebbehavior.ExtraData];

            }
            else
                if(_cwebbehavior.CurrentPage==1||_cwebbehavior.CurrentPage==0)
                   return "http://www.imdb.com/find?q=" + System.Web.HttpUtility.UrlEncode(_cwebbehavior.SearchString, System.Text.Encoding.GetEncoding("UTF-8")) + ";more=tt;ttype=df";
                else
            return "http://searchcgi.apple.com/cgi-bin/sp/nph-searchpre11.pl?q=" + System.Web.HttpUtility.UrlEncode(_cwebbehavior.SearchString, System.Text.Encoding.GetEncoding("UTF-8")) + "&output=xml_no_dtd&client=default_frontend&site=us_trailers_only&lr=lang_en&sort=&access=p&oe=utf-8&filter=0&start=" + (_cwebbehavior.CurrentPage * 10).ToString();

            
        }
        public string GetRssFile(CWebBehavior _cwebbehavior)
        {
            // The local views have no page file, so they return empty before RSSFeeds is indexed
            // with ExtraData.
            if (_cwebbehavior.CurrentPageTypeName == "DELETED" || _cwebbehavior.CurrentPageTypeName == "DOWNLOADED" || _cwebbehavior.CurrentPageTypeName == "CACHE")
                return "";
            // The three local types have already returned above, so in practice only SEARCH
            // reaches the else branch.
            if (_cwebbehavior.CurrentPageTypeName != "SEARCH" && _cwebbehavior.CurrentPageTypeName != "CACHE"
                 && _cwebbehavior.CurrentPageTypeName != "DELETED" && _cwebbehavior.CurrentPageTypeName != "DOWNLOADED")
            {
                //fix for wrong current page bug
                if (_cwebbehavior.CurrentPageTypeName == "NOW_PLAYING" && nodeCurrent != null)
                {
                    // The file name is taken from the text after the last "/" of the full sub-page
                    // address. Each Now Playing child therefore gets its own cached file, as long
                    // as the Tag values differ after the last slash.
                    return FileSystem.ExtractFileName(_cwebbehavior.RSSFeeds[(int)_cwebbehavior.ExtraData] + nodeCurrent.Tag.ToString(), "/");
                }
                else
                    return FileSystem.ExtractFileName(_cwebbehavior.RSSFeeds[(int)_cwebbehavior.ExtraData] != "http://www.apple.com/trailers/index.html" && _cwebbehavior.CurrentPage > 1
                                          ? _cwebbehavior.RSSFeeds[(int)_cwebbehavior.ExtraData].Replace("index.html", "index_" + _cwebbehavior.CurrentPage + ".html")
                                          : _cwebbehavior.RSSFeeds[(int)_cwebbehavior.ExtraData]
                                         , "/");
            }
            else
                return _cwebbehavior.SearchString;
        }
        /// <summary>
        /// Turns one unit from GetItems (or a file name) into a Trailer. A string argument is
        /// treated as the path of a saved single-movie page. Any other argument is cast to Match,
        /// so passing another type throws InvalidCastException.
        /// </summary>
        public Trailer GetItem(CWebBehavior _cwebbehavior, object _strIncomingData)
        {
            // RANDOM_MOVIE passes null so ArrangeOneTrailersInMainPage reads the current page file
            // instead of a given path.
            if (_cwebbehavior.CurrentPageTypeName == "RANDOM_MOVIE")
                return ArrangeOneTrailersInMainPage(_cwebbehavior, null);
            if (_strIncomingData is string)
                return ArrangeOneTrailersInMainPage(_cwebbehavior, (string)_strIncomingData);
            if (_cwebbehavior.CurrentPageTypeName == "TOP_50_VIDEO_RENTALS_WEEKLY")
                return GetItemFromBoxOfficeList(_cwebbehavior, (Match)_strIncomingData);
            else
                if (_cwebbehavior.CurrentPageTypeName == "SEARCH")
                    return GetSearchItem(_cwebbehavior, (Match)_strIncomingData);
                else
                    if (_cwebbehavior.CurrentPageTypeName.Contains("TRAILER"))
                        return GetTrailerItem(_cwebbehavior, (Match)_strIncomingData);
                    else
                        if (_cwebbehavior.CurrentPageTypeName == "TOP_250" || _cwebbehavior.CurrentPageTypeName == "BOTTOM_100")
                            return GetTopItem(_cwebbehavior, (Match)_strIncomingData);
                        else
                            if (_cwebbehavior.CurrentPageTypeName == "BOX_OFFICE_US" || _cwebbehavior.CurrentPageTypeName == "BOX_OFFICE_UK")
                                return GetTopBoxItem(_cwebbehavior, (Match)_strIncomingData);
                            else
                                if (_cwebbehavior.CurrentPageTypeName == "BOX_OFFICE_ALLTIME_US" || _cwebbehavior.CurrentPageTypeName == "BOX_OFFICE_ALLTIME_WORLDWIDE"
                                    || _cwebbehavior.CurrentPageTypeName == "BOX_OFFICE_ALLTIME_INTERNATIONAL")
                                    return GetAllBoxItem(_cwebbehavior, (Match)_strIncomingData);
                                else
                                    if (_cwebbehavior.CurrentPageTypeName == "NOW_PLAYING")
                                        return GetNowPlayingItem(_cwebbehavior, (Match)_strIncomingData);
                                    else
                                        return GetTopItem(_cwebbehavior, (Match)_strIncomingData);
                         

        }

        /// <summary>
        /// Builds the whole navigation tree. Each node's Name is what ArrangeToolBarClick matches,
        /// so renaming a node breaks its click handling. The Tag values are numeric strings that
        /// the handlers here do not read.
        /// </summary>
        public TreeNode[] ArrangeToolbar(CWebBehavior sender)
        {
            // The root children appear in this order: Downloading, Search, Listings, Downloaded,
            // Deleted.
            TreeNode NodeList = new TreeNode("Downloading");
            TreeNode NodeSearch = new TreeNode("Search");
            TreeNode NodeRandomMovie = new TreeNode("Random Movie");
            TreeNode NodeTOP50VideoRentalsUS = new TreeNode("USA Weekly Top 50 Video Rentals");
            TreeNode NodeTrailersA = new TreeNode("A");
            TreeNode NodeTrailersB = new TreeNode("B");
            TreeNode NodeTrailersC = new TreeNode("C");
            TreeNode NodeTrailersD = new TreeNode("D");
            TreeNode NodeTrailersE = new TreeNode("E");
            TreeNode NodeTrailersF = new TreeNode("F");
            TreeNode NodeTrailersG = new TreeNode("G");
            TreeNode NodeTrailersH = new TreeNode("H");
            TreeNode NodeTrailersI = new TreeNode("I");
            TreeNode NodeTrailersJ = new TreeNode("J");
            TreeNode NodeTrailersK = new TreeNode("K");
            TreeNode NodeTrailersL = new TreeNode("L");
            TreeNode NodeTrailersM = new TreeNode("M");
            TreeNode NodeTrailersN = new TreeNode("N");
            TreeNode NodeTrailersO = new TreeNode("O");
            TreeNode NodeTrailersP = new TreeNode("P");
            TreeNode NodeTrailersQ = new TreeNode("Q");
            TreeNode NodeTrailersR = new TreeNode("R");
            TreeNode NodeTrailersS = new TreeNode("S");
            TreeNode NodeTrailersT = new TreeNode("T");
            TreeNode NodeTrailersU = new TreeNode("U");
            TreeNode NodeTrailersV = new TreeNode("V");
            TreeNode NodeTrailersW = new TreeNode("W");
            TreeNode NodeTrailersX = new TreeNode("X");
            TreeNode NodeTrailersY = new TreeNode("Y");
            TreeNode NodeTrailersZ = new TreeNode("Z");
            TreeNode NodeTrailersOther = new TreeNode("Other");
            // The letter nodes are given no Tag. Their view is derived from the last letter of
            // their Name on click.
            TreeNode NodeTrailers = new TreeNode("Trailers", new TreeNode[]{
                            NodeTrailersA,
NodeTrailersB,
NodeTrailersC,
NodeTrailersD,
NodeTrailersE,
NodeTrailersF,
NodeTrailersG,
NodeTrailersH,
NodeTrailersI,
NodeTrailersJ,
NodeTrailersK,
NodeTrailersL,
NodeTrailersM,
NodeTrailersN,
NodeTrailersO,
NodeTrailersP,
NodeTrailersQ,
NodeTrailersR,
NodeTrailersS,
NodeTrailersT,
NodeTrailersU,
NodeTrailersV,
NodeTrailersW,
NodeTrailersX,
NodeTrailersY,
NodeTrailersZ,
NodeTrailersOther});
            TreeNode NodeChartsTop250 = new TreeNode("TOP 250");
            TreeNode NodeChartsBottom100 = new TreeNode("BOTTOM 100");
            TreeNode NodeChartsUSBoxOffice = new TreeNode("US Box Office");
            TreeNode NodeChartsUKBoxOffice = new TreeNode("UK Box Office");
            TreeNode NodeChartsAllTimeUS = new TreeNode("USA");
            TreeNode NodeChartsAllTimeInternational = new TreeNode("International");
            TreeNode NodeChartsAllTimeWorldWide = new TreeNode("World-wide");
            // The All Time group holds three regional charts, and each has its own page type on
            // click.
            TreeNode NodeChartsAllTimeBoxOffice = new TreeNode("All Time Box Office", new TreeNode[] { NodeChartsAllTimeUS, NodeChartsAllTimeInternational, NodeChartsAllTimeWorldWide });
            TreeNode NodeGenreAction = new TreeNode("Action");
            TreeNode NodeGenreAdventure = new TreeNode("Adventure");
            TreeNode NodeGenreAnimation = new TreeNode("Animation");
            TreeNode NodeGenreBiography = new TreeNode("Biography");
            TreeNode NodeGenreComedy = new TreeNode("Comedy");
            TreeNode NodeGenreCrime = new TreeNode("Crime");
            // The trailing space in "Documentary " is part of the shown text. The click handler
            // matches the Name, which has no space.
            TreeNode NodeGenreDocumentary = new TreeNode("Documentary ");
            TreeNode NodeGenreDrama = new TreeNode("Drama");
            TreeNode NodeGenreFamily = new TreeNode("Family");
            TreeNode NodeGenreFantasy = new TreeNode("Fantasy");
            // The trailing space in "Film-Noir " is also display text only. Matching uses the
            // Name.
            TreeNode NodeGenreFilmNoir = new TreeNode("Film-Noir ");
            TreeNode NodeGenreHistory = new TreeNode("History");
            TreeNode NodeGenreHorror = new TreeNode("Horror");
            TreeNode NodeGenreIndependent = new TreeNode("Independent");
            TreeNode NodeGenreMusic = new TreeNode("Music");
            TreeNode NodeGenreMusical = new TreeNode("Musical");
            TreeNode NodeGenreMystery = new TreeNode("Mystery");
            TreeNode NodeGenreRomance = new TreeNode("Romance");
            TreeNode NodeGenreSciFi = new TreeNode("Sci-Fi");
            TreeNode NodeGenreShort = new TreeNode("Short");
            TreeNode NodeGenreSport = new TreeNode("Sport");
            TreeNode NodeGenreThriller = new TreeNode("Thriller");
            TreeNode NodeGenreTVMiniSeries = new TreeNode("TV mini-series");
            TreeNode NodeGenreWar = new TreeNode("War");
            TreeNode NodeGenreWestern = new TreeNode("Western");
            TreeNode NodeVotesGenre = new TreeNode("Votes By Genre", new TreeNode[]{NodeGenreAction,
NodeGenreAdventure,
 NodeGenreAnimation,
 NodeGenreBiography,
 NodeGenreComedy,
 NodeGenreCrime,
 NodeGenreDocumentary,
 NodeGenreDrama,
 NodeGenreFamily,
 NodeGenreFantasy,
 NodeGenreFilmNoir,
 NodeGenreHistory,
 NodeGenreHorror,
 NodeGenreIndependent,
 NodeGenreMusic,
 NodeGenreMusical,
 NodeGenreMystery,
 NodeGenreRomance,
 NodeGenreSciFi,
 NodeGenreShort,
 NodeGenreSport,
 NodeGenreThriller,
 NodeGenreTVMiniSeries,
 NodeGenreWar,
 NodeGenreWestern });


            TreeNode NodeChartsDecade10s = new TreeNode("1910-1919");
            TreeNode NodeChartsDecade20s = new TreeNode("1920-1929");
            TreeNode NodeChartsDecade30s = new TreeNode("1930-1939");
            TreeNode NodeChartsDecade40s = new TreeNode("1940-1949");
            TreeNode NodeChartsDecade50s = new TreeNode("1950-1959");
            TreeNode NodeChartsDecade60s = new TreeNode("1960-1969");
            TreeNode NodeChartsDecade70s = new TreeNode("1970-1979");
            TreeNode NodeChartsDecade80s = new TreeNode("1980-1989");
            TreeNode NodeChartsDecade90s = new TreeNode("1990-1999");
            TreeNode NodeChartsDecade2000s = new TreeNode("2000-2009");
            // The ten decade children run from 1910-1919 to 2000-2009, each with its own page
            // type.
            TreeNode NodeChartsDecade = new TreeNode("Votes By Decade", new TreeNode[] { NodeChartsDecade10s, NodeChartsDecade20s, NodeChartsDecade30s, NodeChartsDecade40s, NodeChartsDecade50s, NodeChartsDecade60s, NodeChartsDecade70s, NodeChartsDecade80s, NodeChartsDecade90s, NodeChartsDecade2000s });
            TreeNode NodeChartsGenderMale = new TreeNode("Male");
            TreeNode NodeChartsGenderFemale = new TreeNode("Female");
            TreeNode NodeChartsGender = new TreeNode("Votes By Gender", new TreeNode[] { NodeChartsGenderMale, NodeChartsGenderFemale });

            TreeNode NodeChartsLastWeekSearchesAction = new TreeNode("Action");
            TreeNode NodeChartsLastWeekSearchesAdventure = new TreeNode("Adventure");
            TreeNode NodeChartsLastWeekSearchesAnimation = new TreeNode("Animation");
            TreeNode NodeChartsLastWeekSearchesBiography = new TreeNode("Biography");
            TreeNode NodeChartsLastWeekSearchesComedy = new TreeNode("Comedy");
            TreeNode NodeChartsLastWeekSearchesCrime = new TreeNode("Crime");
            TreeNode NodeChartsLastWeekSearchesDocumentary = new TreeNode("Documentary ");
            TreeNode NodeChartsLastWeekSearchesDrama = new TreeNode("Drama");
            TreeNode NodeChartsLastWeekSearchesFamily = new TreeNode("Family");
            TreeNode NodeChartsLastWeekSearchesFantasy = new TreeNode("Fantasy");
            TreeNode NodeChartsLastWeekSearchesFilmNoir = new TreeNode("Film-Noir ");
            TreeNode NodeChartsLastWeekSearchesHistory = new TreeNode("History");
            TreeNode NodeChartsLastWeekSearchesHorror = new TreeNode("Horror");
            TreeNode NodeChartsLastWeekSearchesIndependent = new TreeNode("Independent");
            TreeNode NodeChartsLastWeekSearchesMusic = new TreeNode("Music");
            TreeNode NodeChartsLastWeekSearchesMusical = new TreeNode("Musical");
            TreeNode NodeChartsLastWeekSearchesMystery = new TreeNode("Mystery");
            TreeNode NodeChartsLastWeekSearchesRomance = new TreeNode("Romance");
            TreeNode NodeChartsLastWeekSearchesSciFi = new TreeNode("Sci-Fi");
            TreeNode NodeChartsLastWeekSearchesShort = new TreeNode("Short");
            TreeNode NodeChartsLastWeekSearchesSport = new TreeNode("Sport");
            TreeNode NodeChartsLastWeekSearchesThriller = new TreeNode("Thriller");
            TreeNode NodeChartsLastWeekSearchesTVMiniSeries = new TreeNode("TV mini-series");
            TreeNode NodeChartsLastWeekSearchesWar = new TreeNode("War");
            TreeNode NodeChartsLastWeekSearchesWester = new TreeNode("Western");
            TreeNode NodeChartsLastWeekSearches10s = new TreeNode("1910-1919");
            TreeNode NodeChartsLastWeekSearches20s = new TreeNode("1920-1929");
            TreeNode NodeChartsLastWeekSearches30s = new TreeNode("1930-1939");
            TreeNode NodeChartsLastWeekSearches40s = new TreeNode("1940-1949");
            TreeNode NodeChartsLastWeekSearches50s = new TreeNode("1950-1959");
            TreeNode NodeChartsLastWeekSearches60s = new TreeNode("1960-1969");
            TreeNode NodeChartsLastWeekSearches70s = new TreeNode("1970-1979");
            TreeNode NodeChartsLastWeekSearches80s = new TreeNode("1980-1989");
            TreeNode NodeChartsLastWeekSearches90s = new TreeNode("1990-1999");
            TreeNode NodeChartsLastWeekSearches2000s = new TreeNode("2000-2009");

            TreeNode NodeChartsLastWeekSearches = new TreeNode("Last Week Top 10 Searches", new TreeNode[] { NodeChartsLastWeekSearchesAction, 
            NodeChartsLastWeekSearchesAdventure, 
            NodeChartsLastWeekSearchesAnimation, 
            NodeChartsLastWeekSearchesBiography, 
            NodeChartsLastWeekSearchesComedy, 
            NodeChartsLastWeekSearchesCrime,
            NodeChartsLastWeekSearchesDocumentary,
            NodeChartsLastWeekSearchesDrama,
            NodeChartsLastWeekSearchesFamily,
            NodeChartsLastWeekSearchesFantasy,
            NodeChartsLastWeekSearchesFilmNoir,
            NodeChartsLastWeekSearchesHistory,
            NodeChartsLastWeekSearchesHorror,
            NodeChartsLastWeekSearchesIndependent,
            NodeChartsLastWeekSearchesMusic,
            NodeChartsLastWeekSearchesMusical,
            NodeChartsLastWeekSearchesMystery,
            NodeChartsLastWeekSearchesRomance,
            NodeChartsLastWeekSearchesSciFi,
            NodeChartsLastWeekSearchesShort,
            NodeChartsLastWeekSearchesSport,
            NodeChartsLastWeekSearchesThriller,
            NodeChartsLastWeekSearchesTVMiniSeries,
            NodeChartsLastWeekSearchesWar,
            NodeChartsLastWeekSearchesWester,
            NodeChartsLastWeekSearches10s,
            NodeChartsLastWeekSearches20s,
            NodeChartsLastWeekSearches30s,
            NodeChartsLastWeekSearches40s,
            NodeChartsLastWeekSearches50s,
            NodeChartsLastWeekSearches60s,
            NodeChartsLastWeekSearches70s,
            NodeChartsLastWeekSearches80s,
            NodeChartsLastWeekSearches90s,
            NodeChartsLastWeekSearches2000s
             });
            // Nine chart groups and single charts sit under "IMDB Charts".
            TreeNode NodeIMDBCharts = new TreeNode("IMDB Charts", new TreeNode[] { NodeChartsTop250, 
                        NodeChartsBottom100, 
                        NodeChartsUSBoxOffice, 
                        NodeChartsUKBoxOffice, 
                        NodeChartsAllTimeBoxOffice, 
                        NodeVotesGenre,
                        NodeChartsDecade,
                        NodeChartsGender,
                        NodeChartsLastWeekSearches});
            // Its children are not built here. They are added at run time from the downloaded
            // page.
            TreeNode NodeNowPlaying = new TreeNode("Now Playing-US");
            TreeNode NodeMyCache = new TreeNode("My Cache");

            // The Listings order is fixed here. Now Playing sits between the charts and the cache.
            TreeNode NodeListings = new TreeNode("Listings",
            new TreeNode[] { NodeRandomMovie, 
                            NodeTOP50VideoRentalsUS, 
                            NodeTrailers, 
                            NodeIMDBCharts,
                            NodeNowPlaying,
                            NodeMyCache});
            TreeNode NodeDownloaded = new TreeNode("Downloaded");
            TreeNode NodeDeleted = new TreeNode("Deleted");
            TreeNode NodeRoot = new TreeNode("AlriFen", new TreeNode[]{NodeList,
NodeSearch,             
NodeListings,
NodeDownloaded,
NodeDeleted});


            NodeList.Name = "NodeList";
            // These Tags are strings, not numbers. Any reader must parse them.
            NodeList.Tag = "50";
            NodeList.Text = "Downloading";
            NodeSearch.Name = "NodeSearch";
            NodeSearch.Tag = "51";
            NodeSearch.Text = "Search";
            NodeRandomMovie.Name = "NodeRandomMovie";
            NodeRandomMovie.Tag = "204";
            NodeRandomMovie.Text = "Random Movie";
            NodeTOP50VideoRentalsUS.Name = "NodeTOP50VideoRentalsUS";
            NodeTOP50VideoRentalsUS.Tag = "205";
            NodeTOP50VideoRentalsUS.Text = "USA Weekly Top 50 Video Rentals";
            NodeTrailersA.Name = "NodeTrailersA";
            NodeTrailersA.Text = "A";
            NodeTrailersB.Name = "NodeTrailersB";
            NodeTrailersB.Text = "B";
            NodeTrailersC.Name = "NodeTrailersC";
            NodeTrailersC.Text = "C";
            NodeTrailersD.Name = "NodeTrailersD";
            NodeTrailersD.Text = "D";
            NodeTrailersE.Name = "NodeTrailersE";
            NodeTrailersE.Text = "E";
            NodeTrailersF.Name = "NodeTrailersF";
            NodeTrailersF.Text = "F";
            NodeTrailersG.Name = "NodeTrailersG";
            NodeTrailersG.Text = "G";
            NodeTrailersH.Name = "NodeTrailersH";
            NodeTrailersH.Text = "H";
            NodeTrailersI.Name = "NodeTrailersI";
            NodeTrailersI.Text = "I";
            NodeTrailersJ.Name = "NodeTrailersJ";
            NodeTrailersJ.Text = "J";
            NodeTrailersK.Name = "NodeTrailersK";
            NodeTrailersK.Text = "K";
            NodeTrailersL.Name = "NodeTrailersL";
            NodeTrailersL.Text = "L";
            NodeTrailersM.Name = "NodeTrailersM";
            NodeTrailersM.Text = "M";
            NodeTrailersN.Name = "NodeTrailersN";
            NodeTrailersN.Text = "N";
            NodeTrailersO.Name = "NodeTrailersO";
            NodeTrailersO.Text = "O";
            NodeTrailersP.Name = "NodeTrailersP";
            NodeTrailersP.Text = "P";
            NodeTrailersQ.Name = "NodeTrailersQ";
            NodeTrailersQ.Text = "Q";
            NodeTrailersR.Name = "NodeTrailersR";
            NodeTrailersR.Text = "R";
            NodeTrailersS.Name = "NodeTrailersS";
            NodeTrailersS.Text = "S";
            NodeTrailersT.Name = "NodeTrailersT";
            NodeTrailersT.Text = "T";
            NodeTrailersU.Name = "NodeTrailersU";
            NodeTrailersU.Text = "U";
            NodeTrailersV.Name = "NodeTrailersV";
            NodeTrailersV.Text = "V";
            NodeTrailersW.Name = "NodeTrailersW";
            NodeTrailersW.Text = "W";
            NodeTrailersX.Name = "NodeTrailersX";
            NodeTrailersX.Text = "X";
            NodeTrailersY.Name = "NodeTrailersY";
            NodeTrailersY.Text = "Y";
            NodeTrailersZ.Name = "NodeTrailersZ";
            NodeTrailersZ.Text = "Z";
            NodeTrailersOther.Name = "NodeTrailersOther";
            // Only "Other" among the letter nodes carries a Tag.
            NodeTrailersOther.Tag = "208";
            NodeTrailersOther.Text = "Other";
            // The Trailers group has an empty Name, so clicking it matches no handler.
            NodeTrailers.Name = "";
            NodeTrailers.Tag = "145";
            NodeTrailers.Text = "Trailers";
            NodeChartsTop250.Name = "NodeChartsTop250";
            NodeChartsTop250.Tag = "210";
            NodeChartsTop250.Text = "TOP 250";
            NodeChartsBottom100.Name = "NodeChartsBottom100";
            NodeChartsBottom100.Tag = "211";
            NodeChartsBottom100.Text = "BOTTOM 100";
            NodeChartsUSBoxOffice.Name = "NodeChartsUSBoxOffice";
            NodeChartsUSBoxOffice.Tag = "212";
            NodeChartsUSBoxOffice.Text = "US Box Office";
            NodeChartsUKBoxOffice.Name = "NodeChartsUKBoxOffice";
            NodeChartsUKBoxOffice.Tag = "213";
            NodeChartsUKBoxOffice.Text = "UK Box Office";
            NodeChartsAllTimeUS.Name = "NodeChartsAllTimeUS";
            NodeChartsAllTimeUS.Tag = "215";
            NodeChartsAllTimeUS.Text = "USA";
            NodeChartsAllTimeInternational.Name = "NodeChartsAllTimeInternational";
            NodeChartsAllTimeInternational.Tag = "216";
            NodeChartsAllTimeInternational.Text = "International";
            NodeChartsAllTimeWorldWide.Name = "NodeChartsAllTimeWorldWide";
            NodeChartsAllTimeWorldWide.Tag = "217";
            NodeChartsAllTimeWorldWide.Text = "World-wide";
            NodeChartsAllTimeBoxOffice.Name = "NodeChartsAllTimeBoxOffice";
            NodeChartsAllTimeBoxOffice.Tag = "214";
            NodeChartsAllTimeBoxOffice.Text = "All Time Box Office";
            NodeGenreAction.Name = "NodeGenreAction";
            NodeGenreAction.Tag = "219";
            NodeGenreAction.Text = "Action";
            NodeGenreAdventure.Name = "NodeGenreAdventure";
            NodeGenreAdventure.Tag = "220";
            NodeGenreAdventure.Text = "Adventure";
            NodeGenreAnimation.Name = "NodeGenreAnimation";
            NodeGenreAnimation.Tag = "151";
            NodeGenreAnimation.Text = "Animation";
            NodeGenreBiography.Name = "NodeGenreBiography";
            NodeGenreBiography.Tag = "221";
            NodeGenreBiography.Text = "Biography";
            NodeGenreComedy.Name = "NodeGenreComedy";
            NodeGenreComedy.Tag = "143";
            NodeGenreComedy.Text = "Comedy";
            NodeGenreCrime.Name = "NodeGenreCrime";
            NodeGenreCrime.Tag = "222";
            NodeGenreCrime.Text = "Crime";
            NodeGenreDocumentary.Name = "NodeGenreDocumentary";
            NodeGenreDocumentary.Tag = "155";
            NodeGenreDocumentary.Text = "Documentary ";
            NodeGenreDrama.Name = "NodeGenreDrama";
            NodeGenreDrama.Tag = "156";
            NodeGenreDrama.Text = "Drama";
            NodeGenreFamily.Name = "NodeGenreFamily";
            NodeGenreFamily.Tag = "178";
            NodeGenreFamily.Text = "Family";
            NodeGenreFantasy.Name = "NodeGenreFantasy";
            NodeGenreFantasy.Tag = "177";
            NodeGenreFantasy.Text = "Fantasy";
            NodeGenreFilmNoir.Name = "NodeGenreFilmNoir";
            NodeGenreFilmNoir.Tag = "223";
            NodeGenreFilmNoir.Text = "Film-Noir ";
            NodeGenreHistory.Name = "NodeGenreHistory";
            NodeGenreHistory.Tag = "224";
            NodeGenreHistory.Text = "History";
            NodeGenreHorror.Name = "NodeGenreHorror";
            NodeGenreHorror.Tag = "161";
            NodeGenreHorror.Text = "Horror";
            NodeGenreIndependent.Name = "NodeGenreIndependent";
            NodeGenreIndependent.Tag = "182";
            NodeGenreIndependent.Text = "Independent";
            NodeGenreMusic.Name = "NodeGenreMusic";
            NodeGenreMusic.Tag = "225";
            NodeGenreMusic.Text = "Music";
            NodeGenreMusical.Name = "NodeGenreMusical";
            NodeGenreMusical.Tag = "180";
            NodeGenreMusical.Text = "Musical";
            NodeGenreMystery.Name = "NodeGenreMystery";
            NodeGenreMystery.Tag = "226";
            NodeGenreMystery.Text = "Mystery";
            NodeGenreRomance.Name = "NodeGenreRomance";
            NodeGenreRomance.Tag = "164";
            NodeGenreRomance.Text = "Romance";
            NodeGenreSciFi.Name = "NodeGenreSciFi";
            NodeGenreSciFi.Tag = "165";
            NodeGenreSciFi.Text = "Sci-Fi";
            NodeGenreShort.Name = "NodeGenreShort";
            NodeGenreShort.Tag = "227";
            NodeGenreShort.Text = "Short";
            NodeGenreSport.Name = "NodeGenreSport";
            NodeGenreSport.Tag = "147";
            NodeGenreSport.Text = "Sport";
            NodeGenreThriller.Name = "NodeGenreThriller";
            NodeGenreThriller.Tag = "167";
            NodeGenreThriller.Text = "Thriller";
            NodeGenreTVMiniSeries.Name = "NodeGenreTVMiniSeries";
            NodeGenreTVMiniSeries.Tag = "228";
            NodeGenreTVMiniSeries.Text = "TV mini-series";
            NodeGenreWar.Name = "NodeGenreWar";
            NodeGenreWar.Tag = "229";
            NodeGenreWar.Text = "War";
            NodeGenreWestern.Name = "NodeGenreWestern";
            NodeGenreWestern.Tag = "169";
            NodeGenreWestern.Text = "Western";
            NodeVotesGenre.Name = "NodeVotesGenre";
            NodeVotesGenre.Tag = "218";
            NodeVotesGenre.Text = "Votes By Genre";
            NodeChartsDecade10s.Name = "NodeChartsDecade10s";
            NodeChartsDecade10s.Tag = "231";
            NodeChartsDecade10s.Text = "1910-1919";
            NodeChartsDecade20s.Name = "NodeChartsDecade20s";
            NodeChartsDecade20s.Tag = "232";
            NodeChartsDecade20s.Text = "1920-1929";
            NodeChartsDecade30s.Name = "NodeChartsDecade30s";
            NodeChartsDecade30s.Tag = "233";
            NodeChartsDecade30s.Text = "1930-1939";
            NodeChartsDecade40s.Name = "NodeChartsDecade40s";
            NodeChartsDecade40s.Tag = "234";
            NodeChartsDecade40s.Text = "1940-1949";
            NodeChartsDecade50s.Name = "NodeChartsDecade50s";
            NodeChartsDecade50s.Tag = "235";
            NodeChartsDecade50s.Text = "1950-1959";
            NodeChartsDecade60s.Name = "NodeChartsDecade60s";
            NodeChartsDecade60s.Tag = "236";
            NodeChartsDecade60s.Text = "1960-1969";
            NodeChartsDecade70s.Name = "NodeChartsDecade70s";
            NodeChartsDecade70s.Tag = "237";
            NodeChartsDecade70s.Text = "1970-1979";
            NodeChartsDecade80s.Name = "NodeChartsDecade80s";
            NodeChartsDecade80s.Tag = "238";
            NodeChartsDecade80s.Text = "1980-1989";
            NodeChartsDecade90s.Name = "NodeChartsDecade90s";
            NodeChartsDecade90s.Tag = "239";
            NodeChartsDecade90s.Text = "1990-1999";
            NodeChartsDecade2000s.Name = "NodeChartsDecade2000s";
            NodeChartsDecade2000s.Tag = "240";
            NodeChartsDecade2000s.Text = "2000-2009";
            NodeChartsDecade.Name = "NodeChartsDecade";
            NodeChartsDecade.Tag = "230";
            NodeChartsDecade.Text = "Votes By Decade";
            NodeChartsGenderMale.Name = "NodeChartsGenderMale";
            NodeChartsGenderMale.Tag = "242";
            NodeChartsGenderMale.Text = "Male";
            NodeChartsGenderFemale.Name = "NodeChartsGenderFemale";
            NodeChartsGenderFemale.Tag = "243";
            NodeChartsGenderFemale.Text = "Female";
            NodeChartsGender.Name = "NodeChartsGender";
            NodeChartsGender.Tag = "241";
            NodeChartsGender.Text = "Votes By Gender";
            NodeChartsLastWeekSearchesAction.Name = "NodeChartsLastWeekSearchesAction";
            // The "last week" genre and decade nodes reuse the Tag values of the matching Votes By
            // Genre and Votes By Decade nodes. Their Names differ, so each still maps to its own
            // page type on click.
            NodeChartsLastWeekSearchesAction.Tag = "219";
            NodeChartsLastWeekSearchesAction.Text = "Action";
            NodeChartsLastWeekSearchesAdventure.Name = "NodeChartsLastWeekSearchesAdventure";
            NodeChartsLastWeekSearchesAdventure.Tag = "220";
            NodeChartsLastWeekSearchesAdventure.Text = "Adventure";
            NodeChartsLastWeekSearchesAnimation.Name = "NodeChartsLastWeekSearchesAnimation";
            NodeChartsLastWeekSearchesAnimation.Tag = "151";
            NodeChartsLastWeekSearchesAnimation.Text = "Animation";
            NodeChartsLastWeekSearchesBiography.Name = "NodeChartsLastWeekSearchesBiography";
            NodeChartsLastWeekSearchesBiography.Tag = "221";
            NodeChartsLastWeekSearchesBiography.Text = "Biography";
            NodeChartsLastWeekSearchesComedy.Name = "NodeChartsLastWeekSearchesComedy";
            NodeChartsLastWeekSearchesComedy.Tag = "143";
            NodeChartsLastWeekSearchesComedy.Text = "Comedy";
            NodeChartsLastWeekSearchesCrime.Name = "NodeChartsLastWeekSearchesCrime";
            NodeChartsLastWeekSearchesCrime.Tag = "222";
            NodeChartsLastWeekSearchesCrime.Text = "Crime";
            NodeChartsLastWeekSearchesDocumentary.Name = "NodeChartsLastWeekSearchesDocumentary";
            NodeChartsLastWeekSearchesDocumentary.Tag = "155";
            NodeChartsLastWeekSearchesDocumentary.Text = "Documentary ";
            NodeChartsLastWeekSearchesDrama.Name = "NodeChartsLastWeekSearchesDrama";
            NodeChartsLastWeekSearchesDrama.Tag = "156";
            NodeChartsLastWeekSearchesDrama.Text = "Drama";
            NodeChartsLastWeekSearchesFamily.Name = "NodeChartsLastWeekSearchesFamily";
            NodeChartsLastWeekSearchesFamily.Tag = "178";
            NodeChartsLastWeekSearchesFamily.Text = "Family";
            NodeChartsLastWeekSearchesFantasy.Name = "NodeChartsLastWeekSearchesFantasy";
            NodeChartsLastWeekSearchesFantasy.Tag = "177";
            NodeChartsLastWeekSearchesFantasy.Text = "Fantasy";
            NodeChartsLastWeekSearchesFilmNoir.Name = "NodeChartsLastWeekSearchesFilmNoir";
            NodeChartsLastWeekSearchesFilmNoir.Tag = "223";
            NodeChartsLastWeekSearchesFilmNoir.Text = "Film-Noir ";
            NodeChartsLastWeekSearchesHistory.Name = "NodeChartsLastWeekSearchesHistory";
            NodeChartsLastWeekSearchesHistory.Tag = "224";
            NodeChartsLastWeekSearchesHistory.Text = "History";
            NodeChartsLastWeekSearchesHorror.Name = "NodeChartsLastWeekSearchesHorror";
            NodeChartsLastWeekSearchesHorror.Tag = "161";
            NodeChartsLastWeekSearchesHorror.Text = "Horror";
            NodeChartsLastWeekSearchesIndependent.Name = "NodeChartsLastWeekSearchesIndependent";
            NodeChartsLastWeekSearchesIndependent.Tag = "182";
            NodeChartsLastWeekSearchesIndependent.Text = "Independent";
            NodeChartsLastWeekSearchesMusic.Name = "NodeChartsLastWeekSearchesMusic";
            NodeChartsLastWeekSearchesMusic.Tag = "225";
            NodeChartsLastWeekSearchesMusic.Text = "Music";
            NodeChartsLastWeekSearchesMusical.Name = "NodeChartsLastWeekSearchesMusical";
            NodeChartsLastWeekSearchesMusical.Tag = "180";
            NodeChartsLastWeekSearchesMusical.Text = "Musical";
            NodeChartsLastWeekSearchesMystery.Name = "NodeChartsLastWeekSearchesMystery";
            NodeChartsLastWeekSearchesMystery.Tag = "226";
            NodeChartsLastWeekSearchesMystery.Text = "Mystery";
            NodeChartsLastWeekSearchesRomance.Name = "NodeChartsLastWeekSearchesRomance";
            NodeChartsLastWeekSearchesRomance.Tag = "164";
            NodeChartsLastWeekSearchesRomance.Text = "Romance";
            NodeChartsLastWeekSearchesSciFi.Name = "NodeChartsLastWeekSearchesSciFi";
            NodeChartsLastWeekSearchesSciFi.Tag = "165";
            NodeChartsLastWeekSearchesSciFi.Text = "Sci-Fi";
            NodeChartsLastWeekSearchesShort.Name = "NodeChartsLastWeekSearchesShort";
            NodeChartsLastWeekSearchesShort.Tag = "227";
            NodeChartsLastWeekSearchesShort.Text = "Short";
            NodeChartsLastWeekSearchesSport.Name = "NodeChartsLastWeekSearchesSport";
            NodeChartsLastWeekSearchesSport.Tag = "147";
            NodeChartsLastWeekSearchesSport.Text = "Sport";
            NodeChartsLastWeekSearchesThriller.Name = "NodeChartsLastWeekSearchesThriller";
            NodeChartsLastWeekSearchesThriller.Tag = "167";
            NodeChartsLastWeekSearchesThriller.Text = "Thriller";
            NodeChartsLastWeekSearchesTVMiniSeries.Name = "NodeChartsLastWeekSearchesTVMiniSeries";
            NodeChartsLastWeekSearchesTVMiniSeries.Tag = "228";
            NodeChartsLastWeekSearchesTVMiniSeries.Text = "TV mini-series";
            NodeChartsLastWeekSearchesWar.Name = "NodeChartsLastWeekSearchesWar";
            NodeChartsLastWeekSearchesWar.Tag = "229";
            NodeChartsLastWeekSearchesWar.Text = "War";
            NodeChartsLastWeekSearchesWester.Name = "NodeChartsLastWeekSearchesWester";
            NodeChartsLastWeekSearchesWester.Tag = "169";
            NodeChartsLastWeekSearchesWester.Text = "Western";
            NodeChartsLastWeekSearches10s.Name = "NodeChartsLastWeekSearches10s";
            NodeChartsLastWeekSearches10s.Tag = "231";
            NodeChartsLastWeekSearches10s.Text = "1910-1919";
            NodeChartsLastWeekSearches20s.Name = "NodeChartsLastWeekSearches20s";
            NodeChartsLastWeekSearches20s.Tag = "232";
            NodeChartsLastWeekSearches20s.Text = "1920-1929";
            NodeChartsLastWeekSearches30s.Name = "NodeChartsLastWeekSearches30s";
            NodeChartsLastWeekSearches30s.Tag = "233";
            NodeChartsLastWeekSearches30s.Text = "1930-1939";
            NodeChartsLastWeekSearches40s.Name = "NodeChartsLastWeekSearches40s";
            NodeChartsLastWeekSearches40s.Tag = "234";
            NodeChartsLastWeekSearches40s.Text = "1940-1949";
            NodeChartsLastWeekSearches50s.Name = "NodeChartsLastWeekSearches50s";
            NodeChartsLastWeekSearches50s.Tag = "235";
            NodeChartsLastWeekSearches50s.Text = "1950-1959";
            NodeChartsLastWeekSearches60s.Name = "NodeChartsLastWeekSearches60s";
            NodeChartsLastWeekSearches60s.Tag = "236";
            NodeChartsLastWeekSearches60s.Text = "1960-1969";
            NodeChartsLastWeekSearches70s.Name = "NodeChartsLastWeekSearches70s";
            NodeChartsLastWeekSearches70s.Tag = "237";
            NodeChartsLastWeekSearches70s.Text = "1970-1979";
            NodeChartsLastWeekSearches80s.Name = "NodeChartsLastWeekSearches80s";
            NodeChartsLastWeekSearches80s.Tag = "238";
            NodeChartsLastWeekSearches80s.Text = "1980-1989";
            NodeChartsLastWeekSearches90s.Name = "NodeChartsLastWeekSearches90s";
            NodeChartsLastWeekSearches90s.Tag = "239";
            NodeChartsLastWeekSearches90s.Text = "1990-1999";
            NodeChartsLastWeekSearches2000s.Name = "NodeChartsLastWeekSearches2000s";
            NodeChartsLastWeekSearches2000s.Tag = "240";
            NodeChartsLastWeekSearches2000s.Text = "2000-2009";
            NodeChartsLastWeekSearches.Name = "NodeChartsLastWeekSearches";
            NodeChartsLastWeekSearches.Tag = "244";
            NodeChartsLastWeekSearches.Text = "Last Week Top 10 Searches";
            NodeIMDBCharts.Name = "NodeIMDBCharts";
            NodeIMDBCharts.Tag = "209";
            NodeIMDBCharts.Text = "IMDB Charts";
            // The Name is "NodeNowPlayingUS", not the variable name. The click handler matches
            // this exact string.
            NodeNowPlaying.Name = "NodeNowPlayingUS";
            NodeNowPlaying.Tag = "245";
            NodeNowPlaying.Text = "Now Playing-US";
            NodeMyCache.Name = "NodeMyCache";
            // The local views (cache, downloaded, deleted) use low Tag values, separate from the
            // 200s used by the listing views.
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


            // The root has no Tag and a Name that no handler matches, so clicking it does nothing.
            NodeRoot.Name = "NodeRoot";
            NodeRoot.Text = "AlriFen";


            // Only the root is returned, and every other node hangs beneath it.
            return new TreeNode[] { NodeRoot };
        }

        /// <summary>
        /// Shows and maximizes the listing window and sets the page type named by the clicked node,
        /// then refreshes so the listing reloads for that type. Some branches return early and
        /// others fall through into later tests. That is harmless only because node names are
        /// distinct and fit at most one test, apart from the letter prefix, which is why
        /// "NodeTrailersOther" returns first.
        /// </summary>
        public void ArrangeToolBarClick(CWebBehavior sender, TreeNode Node)
        {

            int current;
           

            // The download list is shown twice, once before and once after maximizing, so it ends
            // up visible and in front.
            if (Node.Name == "NodeList")
            {
                (CommonFunctions.CurrentFrmDownloadList as Control).Show();
                // Activating the form brings it to the front even when it is already shown.
                CommonFunctions.CurrentFrmDownloadList.Activate();
                if(CommonFunctions.CurrentFrmDownloadList.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmDownloadList.WindowState = FormWindowState.Maximized;
                (CommonFunctions.CurrentFrmDownloadList as Control).Show();
            }
            // The cache view is a local list, so no download address is needed.
            if (Node.Name == "NodeMyCache")
            {
                (CommonFunctions.CurrentFrmListing as Form).Show();
                (CommonFunctions.CurrentFrmListing as Form).Activate();
                
                // The type must be set before RefreshForm, because the refresh reads it to pick
                // the address and parser.
                sender.CurrentPageTypeName = "CACHE";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                // The cache view returns here, so none of the later name tests run.
                CommonFunctions.CurrentFrmListing.RefreshForm();
                // Each local view returns right after its refresh.
                return;
            }
            // The deleted view is a local list, with no address or file.
            if (Node.Name == "NodeDeleted")
            {
                (CommonFunctions.CurrentFrmListing as Form).Show();
                (CommonFunctions.CurrentFrmListing as Form).Activate();
                
                sender.CurrentPageTypeName = "DELETED";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.RefreshForm();
                return;
            }
            // The downloaded view is a local list as well.
            if (Node.Name == "NodeDownloaded")
            {
                (CommonFunctions.CurrentFrmListing as Form).Show();
                (CommonFunctions.CurrentFrmListing as Form).Activate();
                
                sender.CurrentPageTypeName = "DOWNLOADED";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.RefreshForm();
                return;
            }

            // Search starts with an empty listing until the search text is applied.
            if (Node.Name == "NodeSearch")
            {
                (CommonFunctions.CurrentFrmListing as Form).Show();
                (CommonFunctions.CurrentFrmListing as Form).Activate();
                
                sender.CurrentPageTypeName = "SEARCH";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                // Search clears the old rows before refreshing. The cache, deleted and downloaded
                // views do not clear, because their refresh fills from local data.
                CommonFunctions.CurrentFrmListing.Trailers_list.Clear();
                // The search form reads the search text set elsewhere before the address is built.
                CommonFunctions.CurrentFrmListing.RefreshForm();
                return;
            }
            if (Node.Name == "NodeTrailersOther")
            {
                (CommonFunctions.CurrentFrmListing as Form).Show();
                (CommonFunctions.CurrentFrmListing as Form).Activate();
                
                // "TRAILERS_OTHER" contains "TRAILERS", so it uses the trailer list parser and
                // item builder.
                sender.CurrentPageTypeName = "TRAILERS_OTHER";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Trailers_list.Clear();
                CommonFunctions.CurrentFrmListing.RefreshForm();
                // "Other" must return here. Otherwise its name would also pass the letter prefix
                // test below.
                return;
            }
            else
                if (Node.Name == "NodeRandomMovie")
                {
                    (CommonFunctions.CurrentFrmListing as Form).Show();
                    (CommonFunctions.CurrentFrmListing as Form).Activate();
                    
                    // This branch does not return, so the prefix and chart tests below still run.
                    // None of them match this name.
                    sender.CurrentPageTypeName = "RANDOM_MOVIE";
                    if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                        CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                    CommonFunctions.CurrentFrmListing.Trailers_list.Clear();
                    CommonFunctions.CurrentFrmListing.RefreshForm();
                }
            // This is a prefix test for the letter nodes under "Trailers". The length guard keeps
            // Substring from throwing on names shorter than the prefix. The length must be
            // strictly greater, so a name equal to "NodeTrailers" is excluded. The "Trailers"
            // parent itself has an empty Name, so it never matches.
            if ((Node.Name.Length > "NodeTrailers".Length) ? (Node.Name.Substring(0, "NodeTrailers".Length) == "NodeTrailers") : false)
            {
                // The last character of the node name is taken as a UTF-16 code, so for
                // "NodeTrailersA" current becomes 65 and for "NodeTrailersZ" it becomes 90. This
                // only works because every letter node name ends in a single capital letter.
                // "NodeTrailersOther" never reaches this point, because its own branch above
                // returns first.
                current = Node.Name.Substring(Node.Name.Length - 1, 1).ToCharArray()[0];
                (CommonFunctions.CurrentFrmListing as Form).Show();
                (CommonFunctions.CurrentFrmListing as Form).Activate();
                
                // This maps the letter to a one-based position and stores it as the page type
                // name: 'A' (65) becomes "1", 'M' (77) becomes "13" and 'Z' (90) becomes "26".
                // GetItems and GetItem match these numeric names with none of their explicit
                // checks, so they fall through to the TOP_250-style parsers.
                sender.CurrentPageTypeName = ((int)(current - 65) + 1).ToString();
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Trailers_list.Clear();
                // Letter views return here, so the chart tests below are skipped.
                CommonFunctions.CurrentFrmListing.RefreshForm();
                // Returning here keeps a letter name from being compared with every chart name
                // below.
                return;
            
            }
            if (Node.Name == "NodeChartsTop250")
            {
                (CommonFunctions.CurrentFrmListing as Form).Show();
                (CommonFunctions.CurrentFrmListing as Form).Activate();
                
                // TOP_250 and BOTTOM_100 share a parser, so the two charts must keep the same row
                // layout.
                sender.CurrentPageTypeName = "TOP_250";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Trailers_list.Clear();
                // Chart branches clear the listing first, so rows from the previous view do not
                // stay visible.
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            else
                if (Node.Name == "NodeChartsBottom100")
                {
                    (CommonFunctions.CurrentFrmListing as Form).Show();
                    (CommonFunctions.CurrentFrmListing as Form).Activate();
                    
                    sender.CurrentPageTypeName = "BOTTOM_100";
                    if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                        CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                    CommonFunctions.CurrentFrmListing.Trailers_list.Clear();
                    CommonFunctions.CurrentFrmListing.RefreshForm();
                }
            if (Node.Name == "NodeChartsUSBoxOffice")
            {
                (CommonFunctions.CurrentFrmListing as Form).Show();
                (CommonFunctions.CurrentFrmListing as Form).Activate();
                
                sender.CurrentPageTypeName = "BOX_OFFICE_US";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Trailers_list.Clear();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            else
                if (Node.Name == "NodeChartsUKBoxOffice")
                {
                    (CommonFunctions.CurrentFrmListing as Form).Show();
                    (CommonFunctions.CurrentFrmListing as Form).Activate();
                    
                    sender.CurrentPageTypeName = "BOX_OFFICE_UK";
                    if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                        CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                    CommonFunctions.CurrentFrmListing.Trailers_list.Clear();
                    CommonFunctions.CurrentFrmListing.RefreshForm();
                }
            if (Node.Name == "NodeChartsAllTimeUS")
            {
                (CommonFunctions.CurrentFrmListing as Form).Show();
                (CommonFunctions.CurrentFrmListing as Form).Activate();
                
                sender.CurrentPageTypeName = "BOX_OFFICE_ALLTIME_US";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Trailers_list.Clear();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            else
                if (Node.Name == "NodeChartsAllTimeInternational")
                {
                    (CommonFunctions.CurrentFrmListing as Form).Show();
                    (CommonFunctions.CurrentFrmListing as Form).Activate();
                    
                    sender.CurrentPageTypeName = "BOX_OFFICE_ALLTIME_INTERNATIONAL";
                    if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                        CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                    CommonFunctions.CurrentFrmListing.Trailers_list.Clear();
                    CommonFunctions.CurrentFrmListing.RefreshForm();
                }
                else
                 
                    if (Node.Name == "NodeChartsAllTimeWorldWide")
                    {
                        (CommonFunctions.CurrentFrmListing as Form).Show();
                        (CommonFunctions.CurrentFrmListing as Form).Activate();
                        
                        sender.CurrentPageTypeName = "BOX_OFFICE_ALLTIME_WORLDWIDE";
                        if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                            CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                        CommonFunctions.CurrentFrmListing.Trailers_list.Clear();
                        CommonFunctions.CurrentFrmListing.RefreshForm();
                    }
                    else
                        if (Node.Name == "NodeTOP50VideoRentalsUS")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            
                            // This type has its own list parser and builder. No other view uses
                            // the `<b>` link pattern.
                            sender.CurrentPageTypeName = "TOP_50_VIDEO_RENTALS_WEEKLY";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.Trailers_list.Clear();
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeGenreAction")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            // Genre, decade, gender and Now Playing views skip
                            // Trailers_list.Clear, unlike the chart branches above. Any clearing
                            // they need must come from RefreshForm.
                            sender.CurrentPageTypeName = "CHARTS_GENRE_ACTION";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeGenreAdventure")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_GENRE_ADVENTURE";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeGenreAnimation")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_GENRE_ANIMATION";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeGenreBiography")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_GENRE_BIOGRAPHY";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeGenreComedy")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_GENRE_COMEDY";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeGenreCrime")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_GENRE_CRIME";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeGenreDocumentary")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_GENRE_DOCUMENTARY";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeGenreDrama")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_GENRE_DRAMA";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeGenreFamily")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_GENRE_FAMILY";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeGenreFantasy")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_GENRE_FANTASY";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeGenreFilmNoir")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_GENRE_FILM_NOIR";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeGenreHistory")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_GENRE_HISTORY";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeGenreHorror")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_GENRE_HORROR";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeGenreIndependent")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_GENRE_INDEPENDENT";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeGenreMusic")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_GENRE_MUSIC";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeGenreMusical")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_GENRE_MUSICAL";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeGenreMystery")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_GENRE_MYSTERY";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeGenreRomance")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_GENRE_ROMANCE";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeGenreSciFi")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_GENRE_SCI_FI";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeGenreShort")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_GENRE_SHORT";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeGenreSport")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_GENRE_SPORT";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeGenreThriller")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_GENRE_THRILLER";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeGenreTVMiniSeries")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_GENRE_TV_MINI_SERIES";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeGenreWar")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_GENRE_WAR";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeGenreWestern")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_GENRE_WESTERN";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeChartsDecade10s")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            // The decade page types use the strings exactly as the feed setup
                            // expects them. The first one ends in "_20", not "_19".
                            sender.CurrentPageTypeName = "CHARTS_DECADE_1910_20";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeChartsDecade20s")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_DECADE_1920_29";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeChartsDecade30s")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_DECADE_1930_39";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeChartsDecade40s")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_DECADE_1940_49";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeChartsDecade50s")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_DECADE_1950_59";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeChartsDecade60s")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_DECADE_1960_69";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeChartsDecade70s")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_DECADE_1970_79";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeChartsDecade80s")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_DECADE_1980_89";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeChartsDecade90s")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_DECADE_1990_99";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeChartsDecade2000s")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_DECADE_2000_2009";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeChartsLastWeekSearchesAction")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_LAST_WEEK_GENRE_ACTION";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeChartsLastWeekSearchesAdventure")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_LAST_WEEK_GENRE_ADVENTURE";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeChartsLastWeekSearchesAnimation")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_LAST_WEEK_GENRE_ANIMATION";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeChartsLastWeekSearchesBiography")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_LAST_WEEK_GENRE_BIOGRAPHY";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeChartsLastWeekSearchesComedy")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_LAST_WEEK_GENRE_COMEDY";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeChartsLastWeekSearchesCrime")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_LAST_WEEK_GENRE_CRIME";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeChartsLastWeekSearchesDocumentary")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_LAST_WEEK_GENRE_DOCUMENTARY";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeChartsLastWeekSearchesDrama")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_LAST_WEEK_GENRE_DRAMA";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeChartsLastWeekSearchesFamily")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_LAST_WEEK_GENRE_FAMILY";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeChartsLastWeekSearchesFantasy")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_LAST_WEEK_GENRE_FANTASY";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeChartsLastWeekSearchesFilmNoir")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_LAST_WEEK_GENRE_FILM_NOIR";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeChartsLastWeekSearchesHistory")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_LAST_WEEK_GENRE_HISTORY";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeChartsLastWeekSearchesHorror")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_LAST_WEEK_GENRE_HORROR";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeChartsLastWeekSearchesIndependent")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_LAST_WEEK_GENRE_INDEPENDENT";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeChartsLastWeekSearchesMusic")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_LAST_WEEK_GENRE_MUSIC";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeChartsLastWeekSearchesMusical")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_LAST_WEEK_GENRE_MUSICAL";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeChartsLastWeekSearchesMystery")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_LAST_WEEK_GENRE_MYSTERY";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeChartsLastWeekSearchesRomance")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_LAST_WEEK_GENRE_ROMANCE";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeChartsLastWeekSearchesSciFi")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_LAST_WEEK_GENRE_SCI_FI";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeChartsLastWeekSearchesShort")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_LAST_WEEK_GENRE_SHORT";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeChartsLastWeekSearchesSport")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_LAST_WEEK_GENRE_SPORT";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeChartsLastWeekSearchesThriller")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_LAST_WEEK_GENRE_THRILLER";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeChartsLastWeekSearchesTVMiniSeries")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_LAST_WEEK_GENRE_TV_MINI_SERIES";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeChartsLastWeekSearchesWar")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_LAST_WEEK_GENRE_WAR";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeChartsLastWeekSearchesWester")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_LAST_WEEK_GENRE_WESTERN";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeChartsLastWeekSearches10s")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            // This "last week" decade type also ends in "_20", in step with the
                            // votes by decade type above.
                            sender.CurrentPageTypeName = "CHARTS_LAST_WEEK_DECADE_1910_20";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeChartsLastWeekSearches20s")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_LAST_WEEK_DECADE_1920_29";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeChartsLastWeekSearches30s")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_LAST_WEEK_DECADE_1930_39";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeChartsLastWeekSearches40s")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_LAST_WEEK_DECADE_1940_49";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeChartsLastWeekSearches50s")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_LAST_WEEK_DECADE_1950_59";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeChartsLastWeekSearches60s")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_LAST_WEEK_DECADE_1960_69";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeChartsLastWeekSearches70s")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_LAST_WEEK_DECADE_1970_79";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeChartsLastWeekSearches80s")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_LAST_WEEK_DECADE_1980_89";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeChartsLastWeekSearches90s")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_LAST_WEEK_DECADE_1990_99";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeChartsLastWeekSearches2000s")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_LAST_WEEK_DECADE_2000_2009";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeChartsGenderFemale")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_GENDER_FEMALE";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeChartsGenderMale")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            sender.CurrentPageTypeName = "CHARTS_GENDER_MALE";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "NodeNowPlayingUS")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();
                            // Clicking the Now Playing root resets the sub-page and remembers this
                            // node. GetItems then adds the sub-page children under it the first
                            // time the root page has no children.
                            nodeCurrent = null;
                            // This node becomes the parent for the sub-page children added in
                            // GetItems.
                            nodeNowPlaying = Node;
                            sender.CurrentPageTypeName = "NOW_PLAYING";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            // The refresh loads the root Now Playing page, and its option list
                            // then fills the children.
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
                        else if (Node.Name == "ChildOfNowPlayingNode")
                        {
                            (CommonFunctions.CurrentFrmListing as Form).Show();
                            (CommonFunctions.CurrentFrmListing as Form).Activate();

                            // Selecting a child keeps the type as NOW_PLAYING and records the
                            // child. The address builders then append its Tag to the base feed.
                            nodeCurrent = Node;
                            
                            // The type stays NOW_PLAYING, so GetItems does not rebuild the
                            // children, because they already exist.
                            sender.CurrentPageTypeName = "NOW_PLAYING";
                            if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                                CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                            // The refresh downloads and parses the child's sub-page, using the
                            // address built from nodeCurrent.Tag.
                            CommonFunctions.CurrentFrmListing.RefreshForm();
                        }
        }
    }
}
