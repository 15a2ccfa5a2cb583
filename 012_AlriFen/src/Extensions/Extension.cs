using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;
using System.Xml;
using AlriFen.Classes;
using AlriFen.Extensions;

namespace AlriFen.Extensions
{
    /// <summary>
    /// This class extends capabilities of YouTube rss and representation of links.
    /// </summary>
    public class Extension
    {
        /// <summary>
        /// Because there are more than one raw data on the downloaded code on the specific pages.
        /// we should find the true raw data.
        /// </summary>
        /// <param name="_cwebbehavior">CWebBehaviro object</param>
        /// <param name="_strIncomingData">Download code</param>
        /// <returns>A items found in the code.</returns>
        public MatchCollection GetItems(CWebBehavior _cwebbehavior , string _strIncomingData)
        {
            // Browse pages wrap each clip in a v120WideEntry div ending at the end vEntry comment,
            // while other pages wrap each clip in a vTable table. The lazy match keeps each match
            // to one clip, and (.|\n) lets it span lines.
            String Pattern = _cwebbehavior.GetRssFeedFileUrl().IndexOf("browse") != -1 ? @"<DIV class=""v120WideEntry"">(.|\n)*?<!-- end vEntry -->" : @"<table class=""vTable"">(.|\n)*?</table>";
            Regex rx = new Regex(Pattern, RegexOptions.IgnoreCase);
            // An empty collection comes back when the page holds no block of the expected kind.
            return rx.Matches(_strIncomingData);
        }
        /// <summary>
        /// Collects a Trailer item.
        /// </summary>
        /// <param name="_cwebbehavior">CWebBehavior item</param>
        /// <param name="_strIncomingData">Download code</param>
        /// <returns>Returns trailer object</returns>
        public Trailer GetItem(CWebBehavior _cwebbehavior , string _strIncomingData)
        {
            // Each field is filled from the same clip block; a field whose pattern fails is left
            // empty or as Extractor returns it.
            Trailer t = new Trailer();
            t.url = GetLinkFromPage(_strIncomingData);
            // Recursion starts at level 0 so the title div is found before its text is cleaned.
            t.name = GetNameFromPage(_cwebbehavior,_strIncomingData , 0);
            t.image = Extractor.GetImageFromPage(_strIncomingData);

            return t;
        }
        /// <summary>
        /// Gets a title from the download code.
        /// </summary>
        /// <param name="_cwebbehavior">CWebBehavior item</param>
        /// <param name="incomingData">Download code</param>
        /// <param name="current">Recursion level, goes from zero to one.</param>
        /// <returns>A title located in download data.</returns>
        private string GetNameFromPage(CWebBehavior _cwebbehavior, string incomingData, int current)
        {
            string Pattern = @"";
            switch (current)
            {
                case 0:
                    // Search results keep their titles in a vSnippetTitle div with two spaces
                    // before class, other listings in a vlshortTitle div; both patterns must match
                    // the page text exactly, apart from letter case.
                    Pattern = _cwebbehavior.CurrentPageTypeName == "SEARCH" ? @"<div  class=""vSnippetTitle"">(.|\n)*?</div>" : @"<DIV class=""vlshortTitle"">(.|\n)*?</div>" ;
                    break;
                case 1:
                    // The second pass gets only the div already found, so it strips the markup,
                    // the newlines, carriage returns and tabs, then decodes HTML entities such as
                    // &amp; into plain text.
                    return HttpUtility.HtmlDecode(Extractor.Extract(incomingData).Replace("\n", "").Replace("\r", "").Replace("\t", ""));                    
            }

            Regex rx = new Regex(Pattern, RegexOptions.IgnoreCase);
            MatchCollection Matches = rx.Matches(incomingData);
            if (Matches.Count != 0)
            {
                // The first pass sends only the first matching div into the second pass, so the
                // later regex branch that strips the anchor is not reached from here.
                if (current == 0) return GetNameFromPage(_cwebbehavior, Matches[0].Value, current = current + 1);
                else
                {
                    string a = Matches[0].Value.Replace("<a href=\"", "").Replace("</a><br/>", "");
                    return HttpUtility.HtmlDecode(Extractor.Extract(a.Substring(a.IndexOf(">") + 1)));
                }
            }
            else
            {
                // A clip without a title div gets an empty name instead of an exception.
                return "";
            }
        }
        /// <summary>
        /// Returns a link for download.
        /// </summary>
        /// <param name="incomingData">Download code</param>
        /// <returns>A link by which system can access to the website.</returns>
        private string GetLinkFromPage(string incomingData)
        {
            // Only relative watch links are captured; group 1 holds the path and query up to the
            // closing quote.
            string Pattern = "<a href=\"(/watch([\\S]+))\"";
            Regex rx = new Regex(Pattern, RegexOptions.IgnoreCase);
            MatchCollection Matches = rx.Matches(incomingData);
            if (Matches.Count != 0)
            {
                return Matches[0].Groups[1].Value.IndexOf("http://www.youtube.com/") == -1 ? "http://www.youtube.com" + Matches[0].Groups[1].Value : Matches[0].Groups[1].Value;
            }
            else
            {
                // An empty string marks a clip with no watch link, so callers must expect it in
                // Trailer.url.
                return "";
            }
        }
        /// <summary>
        /// This function handles paging process for WEB pages. 
        /// By WEB I mean, MOST DISCUSSED, MOST LINKED, TOP VIEWED, MOST FAVORITE, and many more... 
        /// RSS pages has different logic because they also store next pages in the data.
        /// </summary>
        /// <param name="_cwebbehavior">CWebBehavior object passed for currenturi.</param>
        /// <param name="incomingData">Download raw data.</param>
        /// <returns>True it is passed, otherwise False.</returns>
        public bool GetPaging(CWebBehavior _cwebbehavior, string incomingData)
        {
            String Pattern = @"<div class=""pagingDiv"">(.|\n)*?</div>";
            Regex rx = new Regex(Pattern, RegexOptions.IgnoreCase);
            MatchCollection Matches = rx.Matches(incomingData);
            // A page with no paging block returns false and leaves the paging fields on the
            // behavior unchanged.
            if (Matches.Count == 0)
                return false;
            // Only the first paging block is read, since the loop returns on its first pass.
            foreach (Match nMatch in Matches)
            {
                // The markup is stripped, and dots, the words Pages, Next and Previous, tabs and
                // doubled spaces are removed, so that only page numbers split by newlines should
                // remain. For example, a block listing 1, 2, 3 and Next yields Arr of 1, 2 and 3.
                string[] Arr = Extractor.Extract(nMatch.Value.Replace(".", "").Replace("Pages:", "").Replace("Next", "").Replace("Previous", "").Replace("  ", " ").Replace("\t", "")).Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);

                // Browse listings are counted in pages of 20 clips and other web listings in pages
                // of 1.
                if (_cwebbehavior.GetRssFeedFileUrl().IndexOf("browse") != -1)
                {
                    _cwebbehavior.PageSize = 20;
                }
                else { _cwebbehavior.PageSize = 1; }
                // Arr[0] is taken as the first page number and the last entry as the last page
                // number; Int32.Parse throws if either is not plain digits, and an empty Arr
                // throws an index exception.
                _cwebbehavior.CurrentFirst = Int32.Parse(Arr[0]);
                _cwebbehavior.CurrentLast = Int32.Parse(Arr[Arr.Length - 1]);
                // The total is estimated as the last page number times 20, so 5 pages gives 100
                // even when the last page holds fewer clips and PageSize is 1.
                _cwebbehavior.MovieCount = Int32.Parse(Arr[Arr.Length - 1]) * 20;
                return true;
            }
            return false;
        } 

        /// <summary>
        /// TreeView on right side on the right side is handled by constant Dictionary items.
        /// </summary>
        /// <param name="sender">CWebBehavior item</param>
        /// <returns>List of treenodes</returns>
        public TreeNode[] ArrangeToolbar(CWebBehavior sender)
        {
            // Children are given to their parents in the constructors, so the display order is the
            // order of the arrays below.
            TreeNode NodeList = new TreeNode("Downloading");
            TreeNode NodeSearch = new TreeNode("Search");
            TreeNode NodeRecentlyAdded = new TreeNode("Recently Added");
            TreeNode NodeRecentlyFeatured = new TreeNode("Recently Featured");
            TreeNode NodeTopFavorites = new TreeNode("Top Favorites");
            TreeNode NodeTopRated = new TreeNode("Top Rated");
            TreeNode NodeVideo = new TreeNode("Video", new TreeNode[] { NodeRecentlyAdded, NodeRecentlyFeatured, NodeTopFavorites, NodeTopRated });
            TreeNode NodeToday = new TreeNode("Today");
            TreeNode NodeThisWeek = new TreeNode("This Week");
            TreeNode NodeThisMonth = new TreeNode("This Month");
            TreeNode NodeAllTime = new TreeNode("All Time");
            TreeNode NodeMostViewedVideos = new TreeNode("Most Viewed Videos", new TreeNode[] { NodeToday, NodeThisWeek, NodeThisMonth, NodeAllTime });
            TreeNode NodeMDVToday = new TreeNode("Today");
            TreeNode NodeMDVThisWeek = new TreeNode("This Week");
            TreeNode NodeMDVThisMonth = new TreeNode("This Month");
            TreeNode NodeMostDiscussedVideos = new TreeNode("Most Discussed Videos", new TreeNode[] { NodeMDVToday, NodeMDVThisWeek, NodeMDVThisMonth });
            TreeNode NodeRSS = new TreeNode("RSS", new TreeNode[] { NodeVideo, NodeMostViewedVideos, NodeMostDiscussedVideos });
            TreeNode NodeWebRecentlyAdded = new TreeNode("Recently Added");
            TreeNode NodeWebMostViewedVideos = new TreeNode("Most Viewed Videos");
            TreeNode NodeWebTopRated = new TreeNode("Top Rated");
            TreeNode NodeWebMostDiscussedVideos = new TreeNode("Most Discussed Videos");
            TreeNode NodeWebTopFavorites = new TreeNode("Top Favorites");
            TreeNode NodeWebMostLinked = new TreeNode("Most Linked");
            TreeNode NodeWebRecentlyFeatured = new TreeNode("Recently Featured");
            TreeNode NodeWeb = new TreeNode("Web", new TreeNode[] { NodeWebRecentlyAdded, NodeWebMostViewedVideos, NodeWebTopRated, NodeWebMostDiscussedVideos, NodeWebTopFavorites, NodeWebMostLinked, NodeWebRecentlyFeatured });
            TreeNode NodeMyCache = new TreeNode("My Cache");
            TreeNode NodeListings = new TreeNode("Listings", new TreeNode[] { NodeRSS, NodeWeb, NodeMyCache });
            TreeNode NodeDownloaded = new TreeNode("Downloaded");
            TreeNode NodeDeleted = new TreeNode("Deleted");
            TreeNode NodeRoot = new TreeNode("AlriFen", new TreeNode[] { NodeList, NodeSearch, NodeListings, NodeDownloaded, NodeDeleted });

            // The Name of each node is what the click handler compares against, so renaming a node
            // without changing the handler leaves its click doing nothing. The Tag strings are
            // kept as given here.
            NodeList.Name = "NodeList"; NodeList.Tag = "50"; NodeList.Text = "Downloading";
            NodeSearch.Name = "NodeSearch"; NodeSearch.Tag = "51"; NodeSearch.Text = "Search";
            NodeRecentlyAdded.Name = "NodeRecentlyAdded"; NodeRecentlyAdded.Tag = "54"; NodeRecentlyAdded.Text = "Recently Added";
            NodeRecentlyFeatured.Name = "NodeRecentlyFeatured"; NodeRecentlyFeatured.Tag = "55"; NodeRecentlyFeatured.Text = "Recently Featured";
            NodeTopFavorites.Name = "NodeTopFavorites"; NodeTopFavorites.Tag = "56"; NodeTopFavorites.Text = "Top Favorites";
            NodeTopRated.Name = "NodeTopRated"; NodeTopRated.Tag = "57"; NodeTopRated.Text = "Top Rated";
            NodeVideo.Name = "NodeVideo"; NodeVideo.Tag = "53"; NodeVideo.Text = "Video";
            NodeToday.Name = "NodeToday"; NodeToday.Tag = "59"; NodeToday.Text = "Today";
            NodeThisWeek.Name = "NodeThisWeek"; NodeThisWeek.Tag = "60"; NodeThisWeek.Text = "This Week";
            NodeThisMonth.Name = "NodeThisMonth"; NodeThisMonth.Tag = "61"; NodeThisMonth.Text = "This Month";
            NodeAllTime.Name = "NodeAllTime"; NodeAllTime.Tag = "62"; NodeAllTime.Text = "All Time";
            NodeMostViewedVideos.Name = "NodeMostViewedVideos"; NodeMostViewedVideos.Tag = "58"; NodeMostViewedVideos.Text = "Most Viewed Videos";
            NodeMDVToday.Name = "NodeMDVToday"; NodeMDVToday.Tag = "64"; NodeMDVToday.Text = "Today";
            NodeMDVThisWeek.Name = "NodeMDVThisWeek"; NodeMDVThisWeek.Tag = "65"; NodeMDVThisWeek.Text = "This Week";
            NodeMDVThisMonth.Name = "NodeMDVThisMonth"; NodeMDVThisMonth.Tag = "66"; NodeMDVThisMonth.Text = "This Month";
            NodeMostDiscussedVideos.Name = "NodeMostDiscussedVideos"; NodeMostDiscussedVideos.Tag = "63"; NodeMostDiscussedVideos.Text = "Most Discussed Videos";
            // The RSS and Web group nodes get no Tag and have no branch in the click handler, so
            // clicking them only expands or collapses.
            NodeRSS.Name = "NodeRSS"; NodeRSS.Text = "RSS";
            // The Web nodes reuse the Tag values of their RSS counterparts, such as 54 for
            // Recently Added, but their distinct Names send them to the web page types.
            NodeWebRecentlyAdded.Name = "NodeWebRecentlyAdded"; NodeWebRecentlyAdded.Tag = "54"; NodeWebRecentlyAdded.Text = "Recently Added";
            NodeWebMostViewedVideos.Name = "NodeWebMostViewedVideos"; NodeWebMostViewedVideos.Tag = "58"; NodeWebMostViewedVideos.Text = "Most Viewed Videos";
            NodeWebTopRated.Name = "NodeWebTopRated"; NodeWebTopRated.Tag = "57"; NodeWebTopRated.Text = "Top Rated";
            NodeWebMostDiscussedVideos.Name = "NodeWebMostDiscussedVideos"; NodeWebMostDiscussedVideos.Tag = "63"; NodeWebMostDiscussedVideos.Text = "Most Discussed Videos";
            NodeWebTopFavorites.Name = "NodeWebTopFavorites"; NodeWebTopFavorites.Tag = "56"; NodeWebTopFavorites.Text = "Top Favorites";
            NodeWebMostLinked.Tag = "140"; NodeWebMostLinked.Name = "NodeWebMostLinked"; NodeWebMostLinked.Text = "Most Linked";
            NodeWebRecentlyFeatured.Name = "NodeWebRecentlyFeatured"; NodeWebRecentlyFeatured.Tag = "55"; NodeWebRecentlyFeatured.Text = "Recently Featured";
            NodeWeb.Name = "NodeWeb"; NodeWeb.Text = "Web";
            NodeMyCache.Name = "NodeMyCache"; NodeMyCache.Tag = "67"; NodeMyCache.Text = "My Cache";
            NodeListings.Name = "NodeListings"; NodeListings.Tag = "52"; NodeListings.Text = "Listings";
            NodeDownloaded.Name = "NodeDownloaded"; NodeDownloaded.Tag = "68"; NodeDownloaded.Text = "Downloaded";
            NodeDeleted.Name = "NodeDeleted"; NodeDeleted.Tag = "69"; NodeDeleted.Text = "Deleted";
            // Only the root is returned; all other nodes reach the tree as its descendants.
            NodeRoot.Name = "NodeRoot"; NodeRoot.Tag = "18"; NodeRoot.Text = "AlriFen";

            return new TreeNode[] { NodeRoot };
        }
        /// <summary>
        /// List onclick event, it calls a new page according to selected treenode text.
        /// </summary>
        /// <param name="sender">CWebBehavior object passed for currenturi.</param>
        /// <param name="Node">selected treenode</param>
        public void ArrangeToolBarClick(CWebBehavior sender, TreeNode Node)
        {
            // Each branch shows the form, brings it forward and maximizes it. For listing types it
            // sets the page type on the behavior before RefreshForm, so the refresh loads the
            // chosen listing.
            if (Node.Name == "NodeList")
            {
                // The download list only needs to be shown, so no page type is set for it.
                CommonFunctions.CurrentFrmDownloadList.Show();
                CommonFunctions.CurrentFrmDownloadList.Activate();
                if (CommonFunctions.CurrentFrmDownloadList.WindowState != FormWindowState.Maximized) CommonFunctions.CurrentFrmDownloadList.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmDownloadList.Show();
            }
            if (Node.Name == "NodeMyCache")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                // The page type must be set before RefreshForm, since the refresh reads it from
                // the behavior.
                sender.CurrentPageTypeName = "CACHE";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized) CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeDeleted")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "DELETED";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized) CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeDownloaded")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "DOWNLOADED";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized) CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeSearch")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "SEARCH";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized) CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                // Search clears the current clip list first so results from an earlier listing are
                // not shown with the search results.
                CommonFunctions.CurrentFrmListing.Trailers_list.Clear();
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeRecentlyAdded")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "RECENTLY_ADDED";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized) CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeMDVThisMonth")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "MOST_DISCUSSED_MONTH";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized) CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeMDVToday")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "MOST_DISCUSSED_TODAY";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized) CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeMDVThisWeek")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "MOST_DISCUSSED_WEEK";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized) CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeRecentlyFeatured")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                // The page type strings must match, spelling included, whatever values the listing
                // form compares them with.
                sender.CurrentPageTypeName = "RECENTLY_FETURED";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized) CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeTopFavorites")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "TOP_FAVORITES";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized) CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeTopRated")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "TOP_RATED";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized) CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeAllTime")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "TOP_VIEWED_ALL";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized) CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeThisMonth")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "TOP_VIEWED_MONTH";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized) CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeToday")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "TOP_VIEWED_TODAY";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized) CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeThisWeek")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "TOP_VIEWED_WEEK";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized) CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeWebRecentlyAdded")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "WEB_RECENTLY_ADDED";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized) CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeWebMostViewedVideos")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "WEB_TOP_VIEWED";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized) CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeWebTopRated")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "WEB_TOP_RATED";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized) CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeWebMostDiscussedVideos")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "WEB_MOST_DISCUSSED";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized) CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeWebTopFavorites")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "WEB_TOP_FAVORITES";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized) CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeWebMostLinked")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "WEB_MOST_LINKED";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized) CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            if (Node.Name == "NodeWebRecentlyFeatured")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "WEB_RECENTLY_FETURED";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized) CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
            // This name differs from the one given to the tree node, which is
            // NodeWebRecentlyAdded.
            if (Node.Name == "WebNodeRecentlyAdded")
            {
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.Activate();
                sender.CurrentPageTypeName = "WEB_RECENTLY_ADDED";
                if (CommonFunctions.CurrentFrmListing.WindowState != FormWindowState.Maximized) CommonFunctions.CurrentFrmListing.WindowState = FormWindowState.Maximized;
                CommonFunctions.CurrentFrmListing.Show();
                CommonFunctions.CurrentFrmListing.RefreshForm();
            }
        }
        /// <summary>
        /// Even though this function returns a collection of items. Returns just one item.
        /// The reason why returns a collection is there should be alternative links in future.
        /// Each link should represent a media type. So the user interface should decide what link will be chosen based on source control selection.
        /// </summary>
        /// <param name="sender">CLinkExtractor item</param>
        /// <param name="incomingData">Download code</param>
        /// <returns>A collection of what web behavior has found</returns>
        public LINK_STRUCT[] ExtractLinks(CLinkExtractor sender, string incomingData)
        {
            Collection<LINK_STRUCT> resultSet = new Collection<LINK_STRUCT>();
            String Pattern = "";
            Regex rx = null;
            // The lazy pattern reads from the fullscreen script variable up to the next newline,
            // so the line must end with a newline to be matched.
            Pattern = @"var fullscreenUrl = '/watch_fullscreen[?]video_id=(.|\n)*?\n";
            rx = new Regex(Pattern, RegexOptions.IgnoreCase);
            MatchCollection Matches = rx.Matches(incomingData);
            if (Matches.Count != 0)
            {
                LINK_STRUCT answer = null;
                foreach (Match nMatch in Matches)
                {
                    // The fullscreen page name is replaced by get_video and the closing quote,
                    // semicolon and newline are cut off, which keeps only the video_id query. For
                    // example, the line var fullscreenUrl = '/watch_fullscreen?video_id=X'; gives
                    // get_video?video_id=X.
                    string r = nMatch.Value.Replace(@"var fullscreenUrl = '/watch_fullscreen", "get_video").Replace("';\n", "");
                    // Every link is labeled as Flash Video with the .flv extension whatever the
                    // page offers.
                    resultSet.Add(answer = new LINK_STRUCT("http://www.youtube.com/" + r, "Flash Video", ".flv"));
                }
            }
            // The collection is copied into a typed array because the return type is an array;
            // with no match the array is empty, never null.
            ArrayList swapList = new ArrayList(resultSet);
            return (LINK_STRUCT[])swapList.ToArray(typeof(LINK_STRUCT));
        }
        /// <summary>
        /// This function translates rss data produced by YouTube to trailer class
        /// </summary>
        /// <param name="sender">currentbehaviror item</param>
        /// <param name="t">trailer item</param>
        /// <param name="def">xml node</param>
        /// <returns>trailer item</returns>
        public Trailer RSSRetrieveClip(CWebBehavior sender, Trailer t, XmlNode def)
        {
            // Children are read by element name, so their order in the item does not matter and
            // unknown elements are ignored.
            XmlNode node;
            for (int i = 0; i < def.ChildNodes.Count; i++)
            {
                node = def.ChildNodes[i];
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
                        // Markup is stripped from the description, tabs are dropped and triple
                        // newlines are reduced to a blank line.
                        t.description = Extractor.Extract(node.InnerText).Replace("\t", "").Replace("\n\n\n", "\n\n");
                        break;
                    case "media:thumbnail":
                        // This throws if a thumbnail element has no url attribute.
                        t.image = node.Attributes["url"].Value;
                        break;
                    case "media:category":
                        t.category = node.InnerText;
                        break;
                    case "media:credit":
                        t.credit = node.InnerText;
                        break;
                }
            }
            // The same Trailer passed in is filled and returned, so fields missing from the item
            // keep their earlier values.
            return t;
        }
    }
}
