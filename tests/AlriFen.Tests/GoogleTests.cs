/*
 * Tests drive the Google behaviour over saved pages, feeds and clip pages, then check the items it
 * lists, its paging figures and the feed address it reports. Listing tests go through Load, which
 * passes the page family, page number and a sample file from the Google data folder to Site.Load
 * and returns the paging arguments. Link tests go through Acquired, which starts an acquisition
 * with Site.Acquire. When a callback is given, Acquired also runs a timer that answers the link
 * list form if it opens. Each test returns at once when TestFolder.RanTestThere reports true.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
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
    /// The Google behaviour as Program creates it, beside the real listing form: each page family
    /// is read from a saved page through the Google script of Sites/AlriFen.xml, and a clip page
    /// through GoogleLinkExtractor and frmVideoLinks. Like AppleTests, each test runs again in a
    /// process started from the test folder.
    /// </summary>
    [Collection("Program state")]
    public class GoogleTests : SiteTests<GoogleBehavior>
    {
        /// <summary>
        /// Callers pass only the sample's file name; the Google subfolder is joined here, so every
        /// sample must sit in that subfolder.
        /// </summary>
        private static PagingCompletedEventArgs Load(string page, int pageNumber, string sample)
        {
            return Site.Load(behavior, page, pageNumber, "", Path.Combine("Google", sample));
        }

        /// <summary>
        /// Starts a link's acquisition and waits for the link; where frmVideoLinks opens, its types
        /// go to offered and the second is chosen.
        /// </summary>
        private static LinkAckquiredFromBehaviourEventArgs Acquired(Action start, Action<object[]> offered = null)
        {
            // A Windows Forms timer raises Tick on the thread that pumps messages, so the handler
            // can read and change the form's list without marshalling to another thread.
            System.Windows.Forms.Timer choose = new System.Windows.Forms.Timer();
            choose.Interval = 50;
            choose.Tick += delegate
            {
                // Each tick scans every open form and stops at the first frmVideoLinks; any other
                // form is passed over.
                foreach (Form f in Application.OpenForms)
                {
                    frmVideoLinks links = f as frmVideoLinks;
                    if (links == null)
                        continue;
                    // The timer stops before the form is handled, so a later tick cannot handle
                    // the same form a second time.
                    choose.Stop();
                    // The offered types are read in list order, and each item is cast to
                    // LinkStruct. The callback therefore sees exactly the order the form shows,
                    // such as Avi, IPod, Flash Video.
                    object[] types = new object[links.lstLinks.Items.Count];
                    for (int i = 0; i < types.Length; i++)
                        types[i] = ((LinkStruct)links.lstLinks.Items[i]).Type;
                    // offered is never null here, because the timer is started only when a
                    // callback was given.
                    offered(types);
                    // Index 1 picks the second offered link. The list must hold at least two
                    // entries, or setting SelectedIndex throws.
                    links.lstLinks.SelectedIndex = 1;
                    // The selection is made before Close, so the form already holds the choice
                    // when it closes.
                    links.Close();
                    return;
                }
            };
            // Without a callback no timer runs, so a link list form that opened would be left
            // unanswered.
            if (offered != null)
                choose.Start();
            // The start action is handed to Site.Acquire, which returns the arguments of the
            // acquired link.
            return Site.Acquire(start);
        }

        [Fact]
        public void ACategoryStartsAtItsFirstResultAndListsItsSecondPage()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            // Page 1 of a category maps to start=0 in the feed address.
            behavior.CurrentPageTypeName = "COMEDY";
            behavior.CurrentPage = 1;
            Assert.Equal("http://video.google.com/videosearch?q=genre%3Acomedy&start=0", behavior.GetRssFeedFileUrl());
            // Loading page 2 moves the address to start=10. This is (2 - 1) × 10 with the page
            // size of 10 that the last assertion checks.
            PagingCompletedEventArgs paging = Load("COMEDY", 2, "comedy2.html");
            Assert.Equal("http://video.google.com/videosearch?q=genre%3Acomedy&start=10", behavior.GetRssFeedFileUrl());
            Assert.Equal(2, behavior.ParentCollection.Items.Count);
            Assert.Equal("Karaoke Kings", Item(1).Name);
            Assert.Equal("http://video.google.com/videohosted?docid=695142822", Item(0).Url);
            Assert.Equal("http://www.youtube.com/watch?v=karaoke_kings", Item(1).Url);
            Assert.Equal("http://video.google.com/thumbnails/4008339845.png", Item(1).Image);
            // Loading a listing page also adds its items to the behaviour's cache, so the first
            // item can be found there by its address.
            Assert.NotNull(behavior.theCache.FindInCollection(Item(0).Url));
            // Page 2 with two items on it gives first = (2 - 1) × 10 + 1 = 11 and last = 11 + 2 -
            // 1 = 12, and the count reported is 12.
            Assert.Equal(new int[] { 11, 12, 12, 10 }, new int[] { paging.CurrentFirst, paging.CurrentLast, paging.Count, behavior.PageSize });
        }

        [Fact]
        public void TheSelectedVideosReadTheirPagingFromTheirCell()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            // Two items are listed, yet the paging reads 21 to 23 of 23. The figures therefore
            // come from the page's own cell and not from counting the listed items.
            PagingCompletedEventArgs paging = Load("SELECTED_VIDEOS", 3, "selected3.html");
            Assert.Equal("http://video.google.com/videocaptioned?page=3", behavior.GetRssFeedFileUrl());
            Assert.Equal(2, behavior.ParentCollection.Items.Count);
            Assert.Equal("Dog Days", Item(0).Name);
            Assert.Equal(new int[] { 21, 23, 23 }, new int[] { paging.CurrentFirst, paging.CurrentLast, paging.Count });
        }

        [Fact]
        public void TheTop100ListsItsRowsFromItsOwnAddress()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            // This page family raises no paging result, so Load returns null while the items are
            // still listed.
            Assert.Null(Load("TOP_100", 1, "top100.html"));
            Assert.Equal("http://video.google.com/videoranking?type=viewed&start=0&page=1", behavior.GetRssFeedFileUrl());
            Assert.Equal(2, behavior.ParentCollection.Items.Count);
            Assert.Equal("Harbour Lights", Item(1).Name);
            // The item address is kept exactly as the page gives it, relative path included.
            Assert.Equal("/url?docid=1440554510", Item(1).Url);
            Assert.StartsWith("Two rival ferry captains", Item(1).Description);
        }

        [Fact]
        public void TheMovieTrailersPageListsItsBlocks()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            Load("MOVIE_TRAILERS", 1, "movietrailers.html");
            Assert.Equal(2, behavior.ParentCollection.Items.Count);
            // The block's title carries surrounding whitespace, which is why the name is trimmed
            // before comparing.
            Assert.Equal("Iron Meridian", Item(1).Name.Trim());
            Assert.Equal("http://video.google.com/videohosted?docid=2324478041", Item(1).Url);
            Assert.Equal("http://video.google.com/thumbnails/2324478041.png", Item(1).Image);
        }

        [Fact]
        public void AFeedGivesItsClipsTheirVideoFiles()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            // A feed entry carries its own video files: three links per clip, with the mp4 one at
            // index 1.
            Load("RSS_COMEDY", 1, "comedy.rss");
            Assert.Equal(2, behavior.ParentCollection.Items.Count);
            Assert.Equal("The Long Recess", Item(1).Name);
            Assert.Equal("http://video.google.com/videoplay?docid=3856514989", Item(1).Url);
            Assert.Equal("Karin Holt", Item(1).Author);
            Assert.Equal("http://video.google.com/thumbnails/3856514989.png", Item(1).Image);
            Assert.Equal(3, Item(1).Links.Count);
            Assert.Equal("http://vp.video.google.com/videodownload?docid=3856514989&fmt=mp4", Item(1).Links[1].Link);
            Assert.Equal(".mp4", Item(1).Links[1].Ext);

            // The feed's links are offered without the clip page, the download named after the clip.
            ITrailer clip = Item(1);
            // The callback is empty but not null, so the chooser still runs. If the list form
            // opens, its second entry is taken, which matches the mp4 link at index 1 checked
            // above.
            LinkAckquiredFromBehaviourEventArgs got = Acquired(delegate { behavior.AckquireLink(clip); }, delegate(object[] types) { });
            Assert.Equal("http://vp.video.google.com/videodownload?docid=3856514989&fmt=mp4", got.Link.Link);
            // The download is named from the clip's name plus the link's extension: "The Long
            // Recess" + ".mp4".
            Assert.Equal("The Long Recess.mp4", got.Link.Name);
        }

        [Fact]
        public void TheSearchNodeKeepsTheListingsColumns()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            ITreeNode[] nodes = behavior.ArrangeToolbar();
            // Find searches recursively, so the search node is found at any depth under the first
            // toolbar node.
            TreeNode[] found = ((TreeNode)nodes[0]).Nodes.Find("NodeSearch", true);
            Assert.Same(behavior, ((ITreeNode)found[0]).WebBehavior);
            // The column count is taken before the click, so the assertion after it can show that
            // the click rebuilt no columns.
            int columns = listing.Trailers_list.Columns.Count;
            // An empty search box is the starting state for the search page switch below.
            listing.TxtSearch.Text = "";

            behavior.OnToolBarClick((ITreeNode)found[0]);

            Assert.Equal("SEARCH", behavior.CurrentPageTypeName);
            // A non-zero count keeps the equality below from passing on two empty column sets.
            Assert.NotEqual(0, columns);
            Assert.Equal(columns, listing.Trailers_list.Columns.Count);
            listing.Hide();
        }

        [Fact]
        public void AClipPageOffersItsLinksAndTheChosenOneIsReportedWithItsTrailer()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            // The page is saved under its address's name and read back from there, though its
            // title would name it otherwise once it is saved.
            File.Delete(Path.Combine(behavior.GetTempFolder(), "dog_days.html"));
            // The clip page is addressed as a file URI built from the startup folder's Data/Google
            // directory.
            string url = new Uri(Path.Combine(Application.StartupPath, "Data", "Google", "dog_days.html")).AbsoluteUri;
            object[] offered = null;

            LinkAckquiredFromBehaviourEventArgs got = Acquired(delegate { behavior.AckquireLink(url); }, delegate(object[] types) { offered = types; });

            // The types arrive in list order. The chooser picks index 1, IPod, which gives the mp4
            // download link asserted next.
            Assert.Equal(new object[] { "Avi", "IPod", "Flash Video" }, offered);
            Assert.Equal("http://vp.video.google.com/videodownload?docid=695142822&fmt=mp4", got.Link.Link);
            Assert.EndsWith(".mp4", got.Link.Name);
            Assert.Same(behavior, got.Link.Trailer.Container.WebBehavior);
            // The reported trailer holds all three links from the page, not only the chosen one.
            Assert.Equal(3, got.Trailer.Links.Count);

            // a clip page that cannot be fetched is reported with its error
            string gone = new Uri(Path.Combine(Application.StartupPath, "Data", "Google", "gone_clip.html")).AbsoluteUri;
            // No chooser runs here. A missing file makes the acquisition report through Error
            // instead of a link.
            Assert.NotNull(Site.Acquire(delegate { behavior.AckquireLink(gone); }).Error);
        }

        [Fact]
        public void ADirectDownloadLinkIsReportedWithATrailer()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            // A direct download address needs no clip page or list form, so no callback is given
            // to Acquired.
            string url = "http://vp.video.google.com/videodownload?docid=1&fmt=flv";
            LinkAckquiredFromBehaviourEventArgs got = Acquired(delegate { behavior.AckquireLink(url); });
            Assert.Equal(url, got.Link.Link);
            Assert.Same(behavior, got.Link.Trailer.Container.WebBehavior);
        }

        [Fact]
        public void AYouTubeClipIsHandedToTheYouTubeExtractor()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            // A one-request proxy answers with the YouTube stand-in's watch page.
            TcpListener proxy = new TcpListener(IPAddress.Loopback, 0);
            proxy.Start();
            byte[] page = File.ReadAllBytes(Path.Combine(Application.StartupPath, "Data", "Google", "harbour_lights_watch.html"));
            // The task serves exactly one connection. It reads the request line, skips the headers
            // up to the blank line, answers with a plain HTTP/1.0 200 and the page bytes, and
            // returns the request line.
            Task<string> asked = Task.Run(delegate
            {
                using (TcpClient client = proxy.AcceptTcpClient())
                using (NetworkStream stream = client.GetStream())
                {
                    StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                    string request = reader.ReadLine();
                    while (reader.ReadLine() != "") { }
                    byte[] head = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Length: " + page.Length + "\r\n\r\n");
                    stream.Write(head, 0, head.Length);
                    stream.Write(page, 0, page.Length);
                    return request;
                }
            });
            // DefaultWebProxy applies to every WebRequest in this process, so the watch page fetch
            // goes to the loopback listener. A proxied request line carries the absolute address,
            // which is why the GET below includes it in full.
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", ((IPEndPoint)proxy.LocalEndpoint).Port);
            ITrailer t = behavior.CreateTrailer();
            t.Name = "Harbour Lights";
            t.Url = "http://www.youtube.com/watch?v=harbour_lights";
            // A listed clip is in the cache once its thumbnail is got (ImageDownloader).
            behavior.theCache.Add(t);

            LinkAckquiredFromBehaviourEventArgs got = Acquired(delegate { behavior.AckquireLink(t); });
            // The listener stops once the link is got; the single connection has already been
            // served by then.
            proxy.Stop();

            // Result blocks until the serving task has returned the request line.
            Assert.StartsWith("GET http://www.youtube.com/watch?v=harbour_lights ", asked.Result);
            Assert.Equal("http://www.youtube.com/get_video?video_id=harbour_lights&l=92&t=ef33c88300653599", got.Link.Link);
            // The download name is the trailer's name with the .flv extension.
            Assert.Equal("Harbour Lights.flv", got.Link.Name);
            Assert.Same(t, got.Trailer);
            Assert.Same(behavior, got.Link.Trailer.Container.WebBehavior);
            // The acquired link's address is added to the cache, so a later lookup by that address
            // finds it.
            Assert.NotNull(behavior.theCache.FindInCollection(got.Link.Link));
        }
    }
}
