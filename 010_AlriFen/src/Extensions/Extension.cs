using System;
using System.Text.RegularExpressions;
using AlriFen.Classes;
using System.Windows.Forms;
using System.Xml;
using System.Web;
using System.Collections;
using System.Collections.ObjectModel;

namespace AlriFen.Extensions
{
    public class Extension
    {
        public MatchCollection GetItems(CWebBehavior _cwebbehavior, string _strIncomingData)
        {
            string search;
            // TOP_100 rows are table rows, and the trailing run of spaces is part of what marks
            // the end of a row. Every other page type uses result item divs.
            if (_cwebbehavior.CurrentPageTypeName == "TOP_100")
                search = "<td><div id=\"favicon(.|\n)*?</td></tr>         ";
            else
                search = "<div class=\"SearchResultItem\">(.|\n)*?</script></div></div></div>";

            Regex regex = new Regex(search, RegexOptions.IgnoreCase);
            return regex.Matches(_strIncomingData);
        }

        public Trailer GetItem(CWebBehavior _cwebbehavior, string _strIncomingData)
        {
            Trailer t = new Trailer();
            
            // GetLinkFromPage turns videoplay into videohosted. This Replace only collapses a
            // doubled slash before "videoplay?", which can appear once the host has been prefixed.
            t.url = GetLinkFromPage(_cwebbehavior, _strIncomingData).Replace("//videoplay?", "/videoplay?");
                        
            if (_cwebbehavior.CurrentPageTypeName == "MOVIE_TRAILERS" || _cwebbehavior.CurrentPageTypeName == "TOP_100")
            {
                if (_strIncomingData.IndexOf("<br>") > -1)
                {
                    int startFirstPart = _strIncomingData.IndexOf("<td align=\"left\"><a href=\"/url?docid=");
                    if (startFirstPart == -1)
                        startFirstPart = _strIncomingData.IndexOf("<div class=\"block\">");

                    int endFirstPart = _strIncomingData.IndexOf("<br>");
                    // Name is the text between the first anchor or block marker and the first
                    // "<br>". If neither marker exists, startFirstPart is -1 and Substring throws.
                    // It also throws when the marker comes after the first "<br>", because the
                    // length goes negative.
                    t.name = System.Web.HttpUtility.HtmlDecode(Extractor.Extract(_strIncomingData.Substring(startFirstPart, endFirstPart - startFirstPart))
                                        .Replace("\n", "")
                                        .Replace("\t", ""));
                    // The description is everything from the first "<br>" to the end of the item,
                    // with tags removed by Extractor and tabs and newlines removed afterwards.
                    t.description = System.Web.HttpUtility.HtmlDecode(Extractor.Extract(_strIncomingData.Substring(_strIncomingData.IndexOf("<br>")))
                                        .Replace("\n", "")
                                        .Replace("\t", ""));
                }
                else
                {
                    t.name = System.Web.HttpUtility.HtmlDecode(Extractor.Extract(_strIncomingData)
                                        .Replace("\n", "")
                                        .Replace("\t", ""));
                }
            }
            else
            {
                t.name = GetNameFromPage(_cwebbehavior, _strIncomingData, 0);
            }
            
            t.image = System.Web.HttpUtility.HtmlDecode(Extractor.GetImageFromPage(_strIncomingData));
            // Substring(0, 7) needs at least seven characters after Trim. A shorter non-empty
            // image path throws here.
            if (!string.IsNullOrEmpty(t.image) && t.image.Trim().Substring(0, 7) != "http://")
            {
                if (t.image.Trim().Substring(0, 1) != "/")
                    t.image = "/" + t.image;
                if (t.image.Trim().Substring(0, 7) != "http://")
                    t.image = "http://video.google.com" + t.image;
            }

            return t;
        }

        #region Auxiliar Functions
        string GetNameFromPage(CWebBehavior _cwebbehavior, string incomingData, int current)
        {
            string search = "";
            Regex regex = null;
            MatchCollection matches;

            if (_cwebbehavior.CurrentPageTypeName == "MOVIE_TRAILERS" ||
                _cwebbehavior.CurrentPageTypeName == "SEARCH" ||
                _cwebbehavior.CurrentPageTypeName == "SELECTED_VIDEOS" ||
                _cwebbehavior.CurrentPageTypeName == "TOP_100")
            {                
                search = "<div class=\"Title\">(.|\n)*?</div>";
                regex = new Regex(search, RegexOptions.IgnoreCase);
                matches = regex.Matches(incomingData);

                if (matches.Count != 0)
                {
                    // The title is the anchor text: it runs from the first '">' after "<a href="
                    // to the next "</a>", and the +2 skips the '">' itself. If there is no anchor
                    // inside the matched div, IndexOf returns -1 and Substring throws.
                    int first = matches[0].Value.IndexOf("<a href=", 0);
                    int start = matches[0].Value.IndexOf("\">", first + 1);
                    int end = matches[0].Value.IndexOf("</a>", start + 1);
                    return System.Web.HttpUtility.HtmlDecode(Extractor.Extract(matches[0].Value.Substring(start + 2, end - start - 2)));
                }
                else
                {
                    return "";                    
                }                
            }
            else
            {
                // This branch is a two-step recursion. Step 0 narrows the input to the Title
                // anchor block, then calls itself with current = 1 on that fragment. Step 1 slices
                // the anchor text out directly and returns before the regex below runs.
                switch (current)
                {
                    case 0:
                        search = "<div class=\"Title\"><a href=\"(.|\n)*?</a></div>";
                        break;
                    case 1:
                        // This pattern is assigned but never used, because case 1 returns before
                        // the regex is built.
                        search = "<a href=\"*\">(.|\n)*?</a>";
                        int first = incomingData.IndexOf("<a href=", 0);
                        int start = incomingData.IndexOf("\">", first + 1);
                        int end = incomingData.IndexOf("</a>", start + 1);
                        return incomingData.Substring(start + 2, end - start - 2);
                        
                }
                regex = new Regex(search, RegexOptions.IgnoreCase);
                matches = regex.Matches(incomingData);

                if (matches.Count != 0)
                {
                    if (current == 0)
                        return GetNameFromPage(_cwebbehavior, matches[0].Value, current = current + 1);
                    else
                    {
                        // This branch is only reached for current values other than 0 or 1. Those
                        // leave search empty, so the regex matches at position 0 and the result is
                        // empty text.
                        string s = matches[0].Value.Replace("<a href=\"", "").Replace("</a><br/>", "");
                        return s.Substring(s.IndexOf(">") + 1);
                    }
                }
                else
                {
                    return "";
                }
            }
        }

        bool IsWebPageSearch(CWebBehavior _cwebbehavior)
        {

            // Local and search views are never web listing pages. For the others, the answer
            // depends only on whether the feed URL contains one of three listing paths.
            if (_cwebbehavior.CurrentPageTypeName == "SEARCH" ||
                _cwebbehavior.CurrentPageTypeName == "DELETED" ||
                _cwebbehavior.CurrentPageTypeName == "CACHE" ||
                _cwebbehavior.CurrentPageTypeName == "DOWNLOADED")
                return false;

            else if (_cwebbehavior.GetRssFeedFileUrl().IndexOf("http://video.google.com/videoranking") != -1 || _cwebbehavior.GetRssFeedFileUrl().IndexOf("http://video.google.com/videocaptioned") != -1 || _cwebbehavior.GetRssFeedFileUrl().IndexOf("http://video.google.com/videosearch") != -1)
                return true;
            else
                return false;
        }
        
        string GetLinkFromPage(CWebBehavior _cwebbehavior, string incomingData)
        {
            string search = "";
            if (_cwebbehavior.CurrentPageTypeName == "TOP_100")
                search = "<a href=\"([\\S]+)\"";
            else if (_cwebbehavior.CurrentPageTypeName == "MOVIE_TRAILERS")
                search = "<div class=\"block\"> <a href=\"([\\S]+)\"";
            else
                search = "<div class=\"Url\">([\\S]+)</div>";
            Regex regex = new Regex(search, RegexOptions.IgnoreCase);
            MatchCollection matches = regex.Matches(incomingData);

            if (matches.Count != 0)
            {
                string aux = matches[0].Groups[1].Value;
                // Only links that start with the relative docid path get the host prefixed.
                // Absolute links and other relative forms pass through unchanged.
                if (aux.IndexOf("/videoplay?docid=") == 0)
                    aux = "http://video.google.com" + aux;
                return aux.Replace("/videoplay?", "/videohosted?").Replace("&hl=en","");
            }
            else
            {
                return "";
            }
        }

        string GetLinkMovieFromPage(string incomingData)
        {
            string search = "";
            search = "href=\"([\\S]+)\"";            

            Regex regex = new Regex(search, RegexOptions.IgnoreCase);
            MatchCollection matches = regex.Matches(incomingData);

            if (matches.Count != 0)
            {
                return matches[0].Groups[1].Value;
            }
            else
            {
                return "";
            }
        }     

        public bool GetPaging(CWebBehavior _cwebbehavior, string incomingData)
        {            
            string search;
            // Selected Videos pages place the paging text in a table cell. Other listing pages
            // place it right after a select element, so each needs its own anchor pattern.
            if (_cwebbehavior.CurrentPageTypeName == "SELECTED_VIDEOS")
                search = "nowrap><font size=\"-1\">&nbsp;(.|\n)*?</font>";
            else
                search = "</select>\n<font size=\"-1\">&nbsp;(.|\n)*?</font>";
            Regex regex = new Regex(search, RegexOptions.IgnoreCase);
            MatchCollection matches = regex.Matches(incomingData);

            if (matches.Count == 0)
                return false;

            string[] parts;            
            // Only the first match is used; the loop returns on its first pass.
            foreach (Match match in matches)
            {
                // This chain reduces the paging text to three numbers separated by spaces: first
                // item, last item and total. For example, "&nbsp;<b>1</b> - <b>10</b> of about
                // <b>1,230</b>" becomes "1 10 1,230". Removing " of about " before "-" is changed
                // to a space keeps the count of tokens at exactly three.
                string value = match.Value.Replace("nowrap><font size=\"-1\">", "").Replace("</select>\n<font size=\"-1\">&nbsp;", "").Replace(" of about ", "").Replace("</td>", "").Replace("<td align=\"right\" nowrap valign=\"middle\"> <font size=\"-1\">", "").Replace("&nbsp;", "").Replace("<b>", " ").Replace("</b>", "").Replace("-", " ").Replace("  ", " ").Replace("\n"," ");
                parts = value.Split(new string[] { " "}, StringSplitOptions.RemoveEmptyEntries);
                // Thousands separators are stripped before parsing. Text that does not reduce to
                // at least three numeric tokens throws here instead of returning false.
                _cwebbehavior.CurrentFirst = int.Parse(parts[0].Replace(",", ""));
                _cwebbehavior.CurrentLast = int.Parse(parts[1].Replace(",", ""));
                _cwebbehavior.MovieCount = int.Parse(parts[2].Replace(",", ""));
                return true;
            }

            return false;
        }
        #endregion

        #region Nodes and Toolbar

        public TreeNode[] ArrangeToolbar(CWebBehavior sender)
        {

            TreeNode NodeList = new TreeNode("Downloading");
            TreeNode NodeSearch = new TreeNode("Search");
            // Child positions here must match the Nodes[index] assignments below. Adding or
            // reordering a category requires updating both places.
            TreeNode NodeRSS = new TreeNode("RSS", new TreeNode[] {new TreeNode("Popular"), 
                                                                   new TreeNode("Featured"), 
                                                                   new TreeNode("Comedy"),
                                                                   new TreeNode("Music"),
                                                                   new TreeNode("Movie Trailers"),
                                                                   new TreeNode("TV Shows"),
                                                                   new TreeNode("Sports"),
                                                                   new TreeNode("Education")});

            TreeNode NodeSelectedVideos = new TreeNode("Selected Videos");
            TreeNode NodeWeb = new TreeNode("Web", new TreeNode[] {NodeSelectedVideos,
                                                                   new TreeNode("TOP 100"), 
                                                                   new TreeNode("Comedy"),
                                                                   new TreeNode("Music Videos"),
                                                                   new TreeNode("Movies"),
                                                                   new TreeNode("Sports"),
                                                                   new TreeNode("Animation"),
                                                                   new TreeNode("TV Shows"),
                                                                   new TreeNode("Business"),
                                                                   new TreeNode("Commercials"),
                                                                   new TreeNode("Dance"),
                                                                   new TreeNode("Documentary"),
                                                                   new TreeNode("Drama"),
                                                                   new TreeNode("Educational"),
                                                                   new TreeNode("Health & Fitness"),
                                                                   new TreeNode("Gaming"),
                                                                   new TreeNode("Google Picks"),
                                                                   new TreeNode("Home Video"),
                                                                   new TreeNode("Horror"),
                                                                   new TreeNode("Movie Trailer"),
                                                                   new TreeNode("News"),
                                                                   new TreeNode("Religious"),
                                                                   new TreeNode("Romance"),
                                                                   new TreeNode("Science Fiction"),
                                                                   new TreeNode("Stock Footage"),
                                                                   new TreeNode("Thriller"),
                                                                   new TreeNode("Travel"),
                                                                   new TreeNode("Western")});

            TreeNode NodeMyCache = new TreeNode("My Cache");


            TreeNode NodeListings = new TreeNode("Listings", new TreeNode[] { NodeRSS, NodeWeb, NodeMyCache });
            TreeNode NodeDownloaded = new TreeNode("Downloaded");
            TreeNode NodeDeleted = new TreeNode("Deleted");

            TreeNode NodeRoot = new TreeNode("AlriFen", new TreeNode[] { NodeList, NodeSearch, NodeListings, NodeDownloaded, NodeDeleted });

            NodeList.Name = "NodeList";
            // Tags are numeric strings that the tree's consumer reads. RSS and Web nodes for the
            // same category share a tag (143, 144, 145, 146, 147, 148), so a tag does not identify
            // a single node. Click handling uses Name instead.
            NodeList.Tag = (Object)"50";
            NodeList.Text = "Downloading";

            NodeSearch.Name = "NodeSearch";
            NodeSearch.Tag = (Object)"51";
            NodeSearch.Text = "Search";

            NodeRSS.Name = "NodeRSS";
            NodeRSS.Text = "RSS";

            NodeRSS.Nodes[0].Name = "NodeRSSPopular";
            NodeRSS.Nodes[0].Tag = (Object)"141";
            NodeRSS.Nodes[0].Text = "Popular";

            NodeRSS.Nodes[1].Name = "NodeRSSFeatured";
            NodeRSS.Nodes[1].Tag = (Object)"142";
            NodeRSS.Nodes[1].Text = "Featured";

            NodeRSS.Nodes[2].Name = "NodeRSSComedy";
            NodeRSS.Nodes[2].Tag = (Object)"143";
            NodeRSS.Nodes[2].Text = "Comedy";

            NodeRSS.Nodes[3].Name = "NodeRSSMusic";
            NodeRSS.Nodes[3].Tag = (Object)"144";
            NodeRSS.Nodes[3].Text = "Music";

            NodeRSS.Nodes[4].Name = "NodeRSSMovieTrailers";
            NodeRSS.Nodes[4].Tag = (Object)"145";
            NodeRSS.Nodes[4].Text = "Movie Trailers";
            
            NodeRSS.Nodes[5].Name = "NodeRSSTVShows";
            NodeRSS.Nodes[5].Tag = (Object)"146";
            NodeRSS.Nodes[5].Text = "TV Shows";

            NodeRSS.Nodes[6].Name = "NodeRSSSports";
            NodeRSS.Nodes[6].Tag = (Object)"147";
            NodeRSS.Nodes[6].Text = "Sports";

            NodeRSS.Nodes[7].Name = "NodeRSSEducation";
            NodeRSS.Nodes[7].Tag = (Object)"148";
            NodeRSS.Nodes[7].Text = "Education";

            NodeWeb.Name = "NodeWeb";
            NodeWeb.Text = "Web";

            NodeWeb.Nodes[1].Name = "NodeTOP100";
            NodeWeb.Nodes[1].Tag = (Object)"149";
            NodeWeb.Nodes[1].Text = "TOP 100";

            NodeWeb.Nodes[2].Name = "NodeComedy";
            NodeWeb.Nodes[2].Tag = (Object)"143";
            NodeWeb.Nodes[2].Text = "Comedy";

            NodeWeb.Nodes[3].Name = "NodeMusicVideos";
            NodeWeb.Nodes[3].Tag = (Object)"144";
            NodeWeb.Nodes[3].Text = "Music Videos";

            NodeWeb.Nodes[4].Name = "NodeMovies";
            NodeWeb.Nodes[4].Tag = (Object)"150";
            NodeWeb.Nodes[4].Text = "Movies";

            NodeWeb.Nodes[5].Name = "NodeSports";
            NodeWeb.Nodes[5].Tag = (Object)"147";
            NodeWeb.Nodes[5].Text = "Sports";

            NodeWeb.Nodes[6].Name = "NodeAnimation";
            NodeWeb.Nodes[6].Tag = (Object)"151";
            NodeWeb.Nodes[6].Text = "Animation";
            
            NodeWeb.Nodes[8].Name = "NodeBusines";
            NodeWeb.Nodes[8].Tag = (Object)"152";
            NodeWeb.Nodes[8].Text = "Business";

            NodeWeb.Nodes[9].Name = "NodeCommercials";
            NodeWeb.Nodes[9].Tag = (Object)"153";
            NodeWeb.Nodes[9].Text = "Commercials";

            NodeWeb.Nodes[10].Name = "NodeDance";
            NodeWeb.Nodes[10].Tag = (Object)"154";
            NodeWeb.Nodes[10].Text = "Dance";

            NodeWeb.Nodes[11].Name = "NodeDocumentary";
            NodeWeb.Nodes[11].Tag = (Object)"155";
            NodeWeb.Nodes[11].Text = "Documentary";
            
            NodeWeb.Nodes[12].Name = "NodeDrama";
            NodeWeb.Nodes[12].Tag = (Object)"156";
            NodeWeb.Nodes[12].Text = "Drama";

            NodeWeb.Nodes[13].Name = "NodeEducational";
            NodeWeb.Nodes[13].Tag = (Object)"148";
            NodeWeb.Nodes[13].Text = "Educational";

            NodeWeb.Nodes[14].Name = "NodeHealthAndFitness";
            NodeWeb.Nodes[14].Tag = (Object)"157";
            NodeWeb.Nodes[14].Text = "Health & Fitness";

            NodeWeb.Nodes[15].Name = "NodeGaming";
            NodeWeb.Nodes[15].Tag = (Object)"158";
            NodeWeb.Nodes[15].Text = "Gaming";
            
            NodeWeb.Nodes[16].Name = "NodeGooglePics";
            NodeWeb.Nodes[16].Tag = (Object)"159";
            NodeWeb.Nodes[16].Text = "Google Picks";
            
            NodeWeb.Nodes[17].Name = "NodeHomeVideo";
            NodeWeb.Nodes[17].Tag = (Object)"160";
            NodeWeb.Nodes[17].Text = "Home Video";
           
            NodeWeb.Nodes[18].Name = "NodeHorror";
            NodeWeb.Nodes[18].Tag = (Object)"161";
            NodeWeb.Nodes[18].Text = "Horror";

            NodeWeb.Nodes[19].Name = "NodeMovieTrailer";
            NodeWeb.Nodes[19].Tag = (Object)"145";
            NodeWeb.Nodes[19].Text = "Movie Trailer";
            
            NodeWeb.Nodes[20].Name = "NodeNews";
            NodeWeb.Nodes[20].Tag = (Object)"162";
            NodeWeb.Nodes[20].Text = "News";

            NodeWeb.Nodes[21].Name = "NodeReligious";
            NodeWeb.Nodes[21].Tag = (Object)"163";
            NodeWeb.Nodes[21].Text = "Religious";

            NodeWeb.Nodes[22].Name = "NodeRomance";
            NodeWeb.Nodes[22].Tag = (Object)"164";
            NodeWeb.Nodes[22].Text = "Romance";

            NodeWeb.Nodes[23].Name = "NodeScienceFiction";
            NodeWeb.Nodes[23].Tag = (Object)"165";
            NodeWeb.Nodes[23].Text = "Science Fiction";

            NodeWeb.Nodes[24].Name = "NodeStockFootages";
            NodeWeb.Nodes[24].Tag = (Object)"166";
            NodeWeb.Nodes[24].Text = "Stock Footage";
            
            NodeWeb.Nodes[25].Name = "NodeThriller";
            NodeWeb.Nodes[25].Tag = (Object)"167";
            NodeWeb.Nodes[25].Text = "Thriller";

            NodeWeb.Nodes[26].Name = "NodeTravel";
            NodeWeb.Nodes[26].Tag = (Object)"168";
            NodeWeb.Nodes[26].Text = "Travel";

            NodeWeb.Nodes[27].Name = "NodeWestern";
            NodeWeb.Nodes[27].Tag = (Object)"169";
            NodeWeb.Nodes[27].Text = "Western";

            NodeMyCache.Name = "NodeMyCache";
            NodeMyCache.Tag = (Object)"67";
            NodeMyCache.Text = "My Cache";

            NodeListings.Name = "NodeListings";
            NodeListings.Tag = (Object)"52";
            NodeListings.Text = "Listings";

            NodeDownloaded.Name = "NodeDownloaded";
            NodeDownloaded.Tag = (Object)"68";
            NodeDownloaded.Text = "Downloaded";

            NodeDeleted.Name = "NodeDeleted";
            NodeDeleted.Tag = (Object)"69";
            NodeDeleted.Text = "Deleted";

            
            NodeRoot.Name = "NodeRoot";
            NodeRoot.Tag = (Object)"18";
            NodeRoot.Text = "AlriFen";

            // Index 0 and index 7 of the Web list are set last. Any edit to the Web list must keep
            // both entries at those positions.
            NodeWeb.Nodes[0].Name = "NodeSelectedVideos";
            NodeWeb.Nodes[0].Tag = (Object)"170";
            NodeWeb.Nodes[0].Text = "Selected Videos";
                        
            NodeWeb.Nodes[7].Name = "NodeTVShows";
            NodeWeb.Nodes[7].Tag = (Object)"146";
            NodeWeb.Nodes[7].Text = "TV Shows";

            return new TreeNode[1] { NodeRoot };
        }

        /// <summary>
        /// Dispatches on Node.Name, not Text or Tag, so the Name strings set in ArrangeToolbar must
        /// match exactly. Nodes with no branch, such as RSS, Web, Listings and the root, do
        /// nothing. Every listing branch sets CurrentPageTypeName before RefreshForm, because the
        /// refresh depends on the page type.
        /// </summary>
        public void ArrangeToolBarClick(CWebBehavior sender, TreeNode Node)
        {
            if (Node.Name == "NodeList")
            {
                CommonFunctions.CurrentFrmDownloadList.Show();
                CommonFunctions.CurrentFrmDownloadList.Activate();
                if (CommonFunctions.CurrentFrmDownloadList.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmDownloadList.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmDownloadList.Show();
            }

            if (Node.Name == "NodeMyCache")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "CACHE";
                                
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }

            if (Node.Name == "NodeDeleted")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "DELETED";
            
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }

            if (Node.Name == "NodeDownloaded")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "DOWNLOADED";

                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }

            if (Node.Name == "NodeSearch")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "SEARCH";
                                
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                // Only Search clears the previous results, so a new search never shows rows left
                // over from the last listing.
                CommonFunctions.CurrentFrmListing.Trailers_list.Clear();
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }

            if (Node.Name == "NodeRSSPopular")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "RSS_POPULAR";
                
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }

            if (Node.Name == "NodeRSSFeatured")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                // Type names are compared as literal strings elsewhere, so this spelling must
                // match the string used by the feed lookup.
                sender.CurrentPageTypeName = "RSS_FETURED";
            
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();

            }

            if (Node.Name == "NodeRSSComedy")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "RSS_COMEDY";
                
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }

            if (Node.Name == "NodeRSSMusic")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "RSS_MUSIC";
                
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }

            if (Node.Name == "NodeRSSMovieTrailers")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "RSS_MOVIE_TRAILERS";
                
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }

            if (Node.Name == "NodeRSSTVShows")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "RSS_TV_SHOWS";
                
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }

            if (Node.Name == "NodeTVShows")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "TV_SHOWS";
                
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }

            if (Node.Name == "NodeRSSSports")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "RSS_SPORTS";
                
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }

            if (Node.Name == "NodeRSSEducation")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "RSS_EDUCATION";
                
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }

            if (Node.Name == "NodeTOP100")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "TOP_100";
                
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }

            if (Node.Name == "NodeSelectedVideos")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "SELECTED_VIDEOS";
                
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }

            if (Node.Name == "NodeComedy")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "COMEDY";

                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }

            if (Node.Name == "NodeMusicVideos")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "MUSIC_VIDEOS";
                
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }

            if (Node.Name == "NodeMovies")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "MOVIES";
                
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }

            if (Node.Name == "NodeSports")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "SPORTS";
                
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }

            if (Node.Name == "NodeAnimation")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "ANIMATION";
                
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }

            if (Node.Name == "NodeBusines")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "BUSINESS";
                
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }

            if (Node.Name == "NodeCommercials")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "COMMERCIALS";
                
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }

            if (Node.Name == "NodeDance")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "DANCE";
                
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }

            if (Node.Name == "NodeDocumentary")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "DOCUMENTARY";
                
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }

            if (Node.Name == "NodeDrama")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "DRAMA";
                
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }

            if (Node.Name == "NodeEducational")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "EDUCATIONAL";
                
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }

            if (Node.Name == "NodeHealthAndFitness")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "HEALTH_AND_FITNESS";
                
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }

            if (Node.Name == "NodeGaming")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "GAMING";
                
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }

            if (Node.Name == "NodeGooglePics")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "GOOGLE_PICKS";
                
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }

            if (Node.Name == "NodeHomeVideo")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "HOME_VIDEO";
                
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }

            if (Node.Name == "NodeHorror")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "HORROR";
                
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }

            if (Node.Name == "NodeMovieTrailer")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "MOVIE_TRAILERS";
                
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }

            if (Node.Name == "NodeNews")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "NEWS";
                
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }

            if (Node.Name == "NodeReligious")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "RELIGIOUS";
                
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }

            if (Node.Name == "NodeRomance")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "ROMANCE";
                
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }

            if (Node.Name == "NodeScienceFiction")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "SCIENCE_FICTION";
                
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }

            if (Node.Name == "NodeStockFootages")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "STOCK_FOOTAGES";
                
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }

            if (Node.Name == "NodeThriller")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "THRILLER";
                
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }

            if (Node.Name == "NodeTravel")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "TRAVEL";
                
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }

            if (Node.Name == "NodeWestern")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "WESTERN";
                
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized)
                    CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
        }
        #endregion

        #region Links Extraction
        public LINK_STRUCT[] ExtractLinks(CLinkExtractor sender, string incomingData)
        {
            Collection<LINK_STRUCT> linksList = new Collection<LINK_STRUCT>();            
            string search = "";
            Regex regex = null;
            MatchCollection matches;


            int i = -1;
            // Runs exactly four passes, i = 0..3, one per source format. Each pass adds every
            // match it finds, so the result keeps pass order: Avi links first, then IPod, then
            // Flash Video.
            do
            {
                i++;
                switch (i)
                {
                    case 0:
                        search = "id=\"macdownloaddiv\"(.|\n)*?</div>";
                        break;
                    case 1:
                        search = "id=\"ipoddownloaddiv\"(.|\n)*?</div>";
                        break;
                    case 2:
                        search = "/googleplayer.swf[?]&videoUrl=(.|\n)*?\" id=\"VideoPlayback\"";
                        break;
                    //Expand search
                    case 3:
                        // This looser pattern allows anything between "videoUrl" and
                        // "VideoPlayback", so it also catches escaped markup that the stricter
                        // case 2 pattern misses. Both cases run on every page, so one player
                        // reference can yield two Flash Video entries.
                        search = "/googleplayer.swf[?]&videoUrl(.|\n)*?VideoPlayback";
                        break;
                }                

                regex = new Regex(search, RegexOptions.IgnoreCase);
                matches = regex.Matches(incomingData);

                if (matches.Count != 0)
                {
                    LINK_STRUCT s = null;
                    foreach (Match m in matches)
                    {
                        switch (i)
                        {
                            case 0:
                                linksList.Add(s = new LINK_STRUCT(HttpUtility.HtmlDecode(GetLinkMovieFromPage(m.Value)), "Avi", ".avi"));
                                break;
                            case 1:
                                linksList.Add(s = new LINK_STRUCT(HttpUtility.HtmlDecode(GetLinkMovieFromPage(m.Value)), "IPod", ".mp4"));
                                break;
                            case 2:
                                // Case 2 matches literal HTML, so the wrapper text is stripped and
                                // the remainder is URL-decoded into the .flv address;
                                // "&messagesUrl" is removed first so a trailing parameter name
                                // does not stay glued to the link.
                                linksList.Add(s = new LINK_STRUCT(HttpUtility.UrlDecode(m.Value.Replace("&messagesUrl", "").Replace("/googleplayer.swf?&videoUrl=", "").Replace("\" id=\"VideoPlayback\"", "")), "Flash Video", ".flv"));
                                break;
                            case 3:
                                linksList.Add(s = new LINK_STRUCT(HttpUtility.UrlDecode(m.Value.Replace("&messagesUrl", "").Replace("/googleplayer.swf?&videoUrl\\u003d", "").Replace("\\\" id\\u003d\\\"VideoPlayback", "")), "Flash Video", ".flv"));
                                break;
                        }
                    }
                }
            } while (i < 3);           

            // Copies the collection into an ArrayList only to produce a typed array. An empty page
            // gives an empty array, never null.
            ArrayList arrayFinal = new ArrayList(linksList);
            return (LINK_STRUCT[])arrayFinal.ToArray(typeof(LINK_STRUCT));
        }
        #endregion
 
        #region RSS Management
        /// <summary>
        /// Fills the given Trailer in place and returns that same instance. Fields whose elements
        /// are absent keep their previous values.
        /// </summary>
        public Trailer RSSRetrieveClip(CWebBehavior sender, Trailer t, XmlNode def)
        {
            for (int i = 0; i < def.ChildNodes.Count; i++)
            {
                XmlNode node = def.ChildNodes[i];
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
                        // guid always overrides url. link only fills url when it is still empty,
                        // so guid wins whatever order the two elements appear in.
                        if (string.IsNullOrEmpty(t.url))
                            t.url = node.InnerText;
                        break;

                    case "guid":
                        t.url = node.InnerText;
                        break;

                    case "media:group":
                        for (int j = 0; j < node.ChildNodes.Count; j++)
                        {
                            XmlNode MediaNode = node.ChildNodes[j];
                            switch (MediaNode.Name)
                            {
                                case "media:content":
                                    // Player-embed URLs and YouTube page URLs are skipped, so only
                                    // direct video files become links. If a content element lacks
                                    // url or type, Attributes[...] returns null and this throws.
                                    if (MediaNode.Attributes["url"].Value.IndexOf("/googleplayer.swf?") == -1 && MediaNode.Attributes["url"].Value.IndexOf("http://www.youtube.com/") != 0)
                                    {
                                        LINK_STRUCT link = new LINK_STRUCT();
                                        link.Link = MediaNode.Attributes["url"].Value;
                                        // MIME types map to the same display names and extensions
                                        // that ExtractLinks uses, e.g. "video/mp4" gives "IPod"
                                        // and ".mp4". Unknown types pass through unchanged as both
                                        // name and extension.
                                        link.Name = MediaNode.Attributes["type"].Value.Replace("video/x-msvideo", "Avi").Replace("video/mp4", "IPod").Replace("video/x-flv", "Flash Video");
                                        link.Ext = MediaNode.Attributes["type"].Value.Replace("video/x-msvideo", ".avi").Replace("video/mp4", ".mp4").Replace("video/x-flv", ".flv");
                                        t.links.Add(link);
                                    }
                                    break;

                                case "media:description":
                                    t.description = MediaNode.InnerText; 
                                    break;

                                case "media:thumbnail":
                                    t.image = MediaNode.Attributes["url"].Value;
                                    break;
                            }
                        }
                        break;
                }
            }
            return t;
        }

        #endregion
    }
}
