/*
 * Runs the Apple site behaviour against saved pages and feeds and checks what it lists. Most tests
 * load one sample through Load and then inspect the items in ParentCollection, the feed address
 * and the paging numbers. The rest drive frmAppleLinks directly with file URLs or a local
 * listener, then poll its list boxes through Site.WaitFor until they fill. The behavior instance
 * comes from the SiteTests base class.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using AlriFen.Common.WindowsForms;
using AlriFen.Events;
using AlriFen.Extension;
using AlriFen.Localization;
using Xunit;

namespace AlriFen.Tests
{
    /// <summary>
    /// The Apple behaviour as Program creates it, beside the real listing form: each page family is
    /// read from a saved page through XMLExtentions and the script of Sites/AlriFen.xml. The parts
    /// find Sites/, AddIns/, their folders and the script's references through
    /// Application.StartupPath, the folder of the process's executable, which under the test host
    /// is the host's own: so each test runs again in a process started from the test folder.
    /// </summary>
    [Collection("Program state")]
    public class AppleTests : SiteTests<AppleBehavior>
    {
        /// <summary>
        /// Passes the page family, page number and search text to Site.Load unchanged and resolves
        /// the sample under the Apple folder, so "comedy2.html" becomes Apple/comedy2.html. Returns
        /// whatever Site.Load returns; the main page test expects null here.
        /// </summary>
        private static PagingCompletedEventArgs Load(string page, int pageNumber, string search, string sample)
        {
            return Site.Load(behavior, page, pageNumber, search, Path.Combine("Apple", sample));
        }

        [Fact]
        public void AGenrePageListsItsClipsAndTheirPlace()
        {
            // Every test begins with this guard: when RanTestThere returns true the body is
            // skipped in this process, and the assertions run in the process started from the test
            // folder.
            if (TestFolder.RanTestThere(GetType()))
                return;
            PagingCompletedEventArgs paging = Load("GENRE_COMEDY", 2, "", "comedy2.html");
            // Page number 2 shows up in the address as index2.html.
            Assert.Equal("http://www.apple.com/trailers/genres/comedy/index2.html", behavior.GetRssFeedFileUrl());
            Assert.Equal(2, behavior.ParentCollection.Items.Count);
            Assert.Equal("Karaoke & Kings", Item(1).Name);
            Assert.Equal("http://www.apple.com/trailers/wb/karaoke_kings/", Item(1).Url);
            Assert.Equal("http://images.apple.com/trailers/wb/images/karaoke_kings_poster.png", Item(1).Image);
            // Loading a page also registers its items in theCache, where they can be found by Url.
            Assert.NotNull(behavior.theCache.FindInCollection(Item(0).Url));
            // The expected values follow from page 2 with PageSize 10 and two listed items: the
            // first is (2 − 1) × 10 + 1 = 11, and the last and the count are 11 + 2 − 1 = 12.
            Assert.Equal(new int[] { 11, 12, 12, 10 }, new int[] { paging.CurrentFirst, paging.CurrentLast, paging.Count, behavior.PageSize });
        }

        [Fact]
        public void ASearchListsTheTrailerResultsOnly()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            PagingCompletedEventArgs paging = Load("SEARCH", 2, "mara quinn", "search.html");
            // On page 2 the query skips the first (2 − 1) × 10 = 10 results (start=10), and the
            // space in the search text is sent as '+'.
            Assert.EndsWith("q=mara+quinn&output=xml_no_dtd&client=default_frontend&site=us_trailers_only&lr=lang_en&sort=&access=p&oe=utf-8&filter=0&start=10", behavior.GetRssFeedFileUrl());
            Assert.Equal(2, behavior.ParentCollection.Items.Count);
            // The name is trimmed before comparing, so whitespace around the title in the result
            // is tolerated.
            Assert.Equal("Harbour Lights", Item(0).Name.Trim());
            Assert.Equal("http://www.apple.com/trailers/wb/wrong_wedding/", Item(1).Url);
            Assert.Equal(new int[] { 11, 12, 12, 10 }, new int[] { paging.CurrentFirst, paging.CurrentLast, paging.Count, behavior.PageSize });
        }

        [Fact]
        public void TheMainPageListsItsListAndDefinitionItems()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            // The main page is not paged, so Load gives no paging arguments.
            Assert.Null(Load("MAIN_WEB_PAGE", 1, "", "index.html"));
            Assert.Equal(2, behavior.ParentCollection.Items.Count);
            Assert.Equal("Harbour Lights", Item(0).Name);
            Assert.Equal("http://www.apple.com/trailers/fox/iron_meridian/", Item(1).Url);
            Assert.Equal("http://images.apple.com/trailers/fox/images/iron_meridian_poster.png", Item(1).Image);
        }

        [Fact]
        public void HeadlinesKeepAbsoluteLinksAndCompleteRelativeOnes()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            // The sample is a script file: one headline has an absolute link, the other a relative
            // one that must be completed with the apple.com trailer address.
            Load("WEB_HEAD_LINES", 1, "", "externalA.js");
            Assert.Equal(2, behavior.ParentCollection.Items.Count);
            Assert.Equal("http://www.apple.com/trailers/fox/harbour_lights/", Item(0).Url);
            Assert.Equal("http://www.apple.com/trailers/universal/orbit_nine/", Item(1).Url);
            Assert.Equal("Orbit Nine", Item(1).Name);
        }

        [Fact]
        public void TheRssFeedIsFilledByTheScript()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            Load("RSS_LATEST", 1, "", "newtrailers.rss");
            Assert.Equal(2, behavior.ParentCollection.Items.Count);
            Assert.Equal("Iron Meridian", Item(1).Name);
            Assert.Equal("http://www.apple.com/trailers/fox/iron_meridian/", Item(1).Url);
            Assert.Equal("http://images.apple.com/trailers/fox/images/harbour_lights_poster.png", Item(0).Image);
            Assert.Equal("20th Century Fox", Item(0).Author);
        }

        [Fact]
        public void AJsonFeedListsEveryEntryTheLastToo()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            // The expected count includes the final entry of the JSON list, which is what the test
            // name guards.
            Load("RSS_JUSTADDED", 1, "", "just_added.json");
            Assert.Equal(2, behavior.ParentCollection.Items.Count);
            Assert.Equal("http://www.apple.com/trailers/fox/iron_meridian/", Item(1).Url);
            Assert.Equal("Action and Adventure", Item(1).Category);
            Assert.Contains("Director:Viktor Sand", Item(1).Description);
        }

        [Fact]
        public void ToolbarNodesCarryTheBehaviourAndAClickListsThePage()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            ClickOnDownloadedListsIt("Harbour Lights", "http://www.apple.com/trailers/fox/harbour_lights/");
        }

        [Fact]
        public void ADirectLinkOfAnUnknownClipIsReportedWithATrailer()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            string url = "http://movies.apple.com/movies/fox/unknown/unknown-tlr1_h480p.mov";
            // Site.Acquire runs the delegate and returns the arguments of the link event the
            // behaviour raises. The clip is unknown, so a trailer is created for it and linked
            // back to this behaviour.
            LinkAckquiredFromBehaviourEventArgs got = Site.Acquire(delegate { behavior.AckquireLink(url); });
            Assert.Equal(url, got.Link.Link);
            Assert.Same(behavior, got.Link.Trailer.Container.WebBehavior);
        }

        [Fact]
        public void TheLinkFormListsAClipPagesMoviesAndArchives()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            AppleLinkExtractor extractor = new AppleLinkExtractor();
            // The extractor is given the behaviour before the form is built around it.
            extractor.ParentBehavior = behavior;
            using (frmAppleLinks f = new frmAppleLinks(extractor))
            {
                f.Trailer = (Trailer)behavior.CreateTrailer();
                // The trailing slash makes the saved page's address look like a folder, so its
                // relative links resolve against it.
                f.txtURLToGet.Text = new Uri(Path.Combine(Application.StartupPath, "Data", "Apple", "harbour_lights")).AbsoluteUri + "/";
                ListBox links = (ListBox)f.Controls.Find("lstLinks", true)[0];
                f.Start();
                Site.WaitFor(() => links.Items.Count != 0);

                // Items are copied to an array so the whole list can be compared in one assertion,
                // order included.
                object[] movies = new object[links.Items.Count];
                links.Items.CopyTo(movies, 0);
                Assert.Equal(new object[] { "http://movies.apple.com/movies/fox/harbour_lights/harbour_lights-tlr1_h480p.mov",
                    "http://movies.apple.com/movies/fox/harbour_lights/harbour_lights-tlr1_ref.mov" }, movies);
                // Archives do not appear in the movie list; they are added to the trailer's links
                // instead.
                Assert.Equal("http://movies.apple.com/movies/fox/harbour_lights/stills.zip", f.Trailer.Links[0].Link);

                // a page whose address names its .html file keeps its absolute links as they are
                string page = Path.Combine(Application.StartupPath, "Data", "Apple", "harbour_lights.html");
                // The copy overwrites an earlier one, so the test can be run again.
                File.Copy(Path.Combine(Application.StartupPath, "Data", "Apple", "harbour_lights"), page, true);
                // A fresh trailer ensures that Links[0] comes from the second run only.
                f.Trailer = (Trailer)behavior.CreateTrailer();
                f.txtURLToGet.Text = new Uri(page).AbsoluteUri;
                f.Start();
                Site.WaitFor(() => links.Items.Count != 0);
                Assert.Equal("http://movies.apple.com/movies/fox/harbour_lights/stills.zip", f.Trailer.Links[0].Link);
            }
        }

        [Fact]
        public void AFeedListsItsMoviesUpToAnEntryLeftOpen()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            AppleLinkExtractor extractor = new AppleLinkExtractor();
            extractor.ParentBehavior = behavior;
            // a lower-case path, as the form lowers the address it fetches
            string feed = Path.Combine(Path.GetTempPath(), "alrifen_feed.xml");
            // The third string element is never closed and the last enclosure's url attribute
            // never ends, so only one.mov and two.m4v are expected.
            File.WriteAllText(feed, "<plist><string>http://movies.apple.com/a/one.mov</string><enclosure url=\"http://movies.apple.com/a/two.m4v\" length=\"1\"/>"
                + "<string>http://movies.apple.com/a/three.mov<enclosure url=\"http://movies.apple.com/a/four.m4v");
            using (frmAppleLinks f = new frmAppleLinks(extractor))
            {
                ListBox links = (ListBox)f.Controls.Find("lstLinks", true)[0];
                f.txtDirectGetLink.Text = new Uri(feed).AbsoluteUri;
                // A direct link is taken from txtDirectGetLink rather than from txtURLToGet.
                f.StartWithDirectLink();
                Site.WaitFor(() => links.Items.Count != 0);
                object[] movies = new object[links.Items.Count];
                links.Items.CopyTo(movies, 0);
                Assert.Equal(new object[] { "http://movies.apple.com/a/one.mov", "http://movies.apple.com/a/two.m4v" }, movies);
            }
        }

        [Fact]
        public void WhileACheckRunsAPickIsIgnoredAndEscapeCancelsIt()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            // takes the connection and never answers, so the check runs until it is cancelled
            TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            AppleLinkExtractor extractor = new AppleLinkExtractor();
            extractor.ParentBehavior = behavior;
            using (frmAppleLinks f = new frmAppleLinks(extractor))
            {
                ListBox links = (ListBox)f.Controls.Find("lstLinks", true)[0];
                ListBox pageLinks = (ListBox)f.Controls.Find("lstPageLinks", true)[0];
                Label status = (Label)f.Controls.Find("lblStatus", true)[0];
                // Selecting a movie that points at the silent listener starts the check, and that
                // check stays pending.
                links.Items.Add("http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port + "/clip-tlr1_h480p.mov");
                links.SelectedIndex = 0;
                pageLinks.Items.Add("http://www.apple.com/trailers/fox/harbour_lights/feed.xml");
                pageLinks.SelectedIndex = 0;
                // The page link picked while the check is pending neither fills the direct link
                // box nor changes the movie list.
                Assert.Equal("", f.txtDirectGetLink.Text);
                Assert.Equal(1, links.Items.Count);

                // Clearing the status first means the wait below ends only when the form writes a
                // new status.
                status.Text = "";
                // The KeyDown handler is private, so it is invoked through reflection, with the
                // form as sender and Escape as the key.
                typeof(frmAppleLinks).GetMethod("frmAppleLinks_KeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { f, new KeyEventArgs(Keys.Escape) });
                Site.WaitFor(() => status.Text != "");
                Assert.NotEqual("", status.Text);
                Assert.True(f.FormCanceled);
            }
            // The listener is stopped after the form has been disposed.
            silent.Stop();
        }
    }
}
