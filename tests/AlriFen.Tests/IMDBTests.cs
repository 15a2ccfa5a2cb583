/*
 * Tests the IMDB behaviour by writing each sample page gzip-compressed to a file, and then handing
 * the behaviour a file URL or the finished-load callback as if the page had been downloaded. Load
 * is the path for list pages: it sets the page type, puts the compressed sample where the
 * behaviour reads its current page, and calls OnPageLoadCompleted directly. Title, player and
 * trailers pages are passed as file URLs to GetImage, frmIMDBLinks or AckquireLink. Site.WaitFor
 * waits for the asynchronous results. Each test body runs only when RanTestThere returns false.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using AlriFen.Common.WindowsForms;
using AlriFen.Events;
using AlriFen.Extension;
using AlriFen.Localization;
using Xunit;

namespace AlriFen.Tests
{
    /// <summary>
    /// The IMDB behaviour as Program creates it, beside the real listing form: its pages are read
    /// gzip-compressed, as the site sends them, through XMLExtentions and the IMDB script of
    /// Sites/AlriFen.xml. As in AppleTests, each test runs again in a process started from the
    /// test folder.
    /// </summary>
    [Collection("Program state")]
    public class IMDBTests : SiteTests<IMDBBehaviour>
    {

        /// <summary>Writes the sample gzip-compressed to the path, as the site sends its pages.</summary>
        private static string Gzip(string sample, string path)
        {
            // Creates the whole parent chain, so nested targets such as
            // imdb-tests/tt0800002/vi1/player can be written.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            // The GZipStream is disposed before the FileStream, which writes the gzip trailer
            // before the file closes; the URI is returned only after both are closed.
            using (FileStream output = File.Create(path))
            using (GZipStream zip = new GZipStream(output, CompressionMode.Compress))
            {
                byte[] page = File.ReadAllBytes(Path.Combine(Application.StartupPath, "Data", "IMDB", sample));
                zip.Write(page, 0, page.Length);
            }
            // The absolute file URI serves as the address the behaviour fetches.
            return new Uri(Path.GetFullPath(path)).AbsoluteUri;
        }

        private static void Load(string page, string sample)
        {
            // The page type must be set first, because GetRssFile on the next line is read while
            // this type is current.
            behavior.CurrentPageTypeName = page;
            Gzip(sample, behavior.GetSourceDir() + "/" + FileSystem.StablizeFileName(behavior.GetRssFile()));
            // Reports a finished load: no error, not cancelled, no user state.
            behavior.OnPageLoadCompleted(null, new AsyncCompletedEventArgs(null, false, null));
        }

        [Fact]
        public void ATrailerSectionListsItsTitlePages()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            // Before any page is loaded, the feed URL is the box-office page.
            Assert.Equal("http://www.imdb.com/boxoffice/", behavior.GetRssFeedFileUrl());
            Load("20", "section_T.html");
            // After the page is read, the page type is TRAILERS_T and the feed URL follows it.
            Assert.Equal("TRAILERS_T", behavior.CurrentPageTypeName);
            Assert.Equal("http://us.imdb.com/Sections/Trailers/T", behavior.GetRssFeedFileUrl());
            Assert.Equal(2, behavior.ParentCollection.Items.Count);
            Assert.Equal("The Glass Crown (2008)", Item(1).Name);
            Assert.Equal("http://www.imdb.com/title/tt0800019/", Item(1).Url);
            // Each listed title page is also put into the cache.
            Assert.NotNull(behavior.theCache.FindInCollection(Item(0).Url));
        }

        [Fact]
        public void ATitlePageFetchedForItsPosterFillsTheTitle()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            // The poster fetch is made with TOP_250 as the current page type.
            behavior.CurrentPageTypeName = "TOP_250";
            // The title is read only while the listing form has its window.
            Assert.NotEqual(IntPtr.Zero, listing.Handle);
            ITrailer t = behavior.CreateTrailer();
            // The page is saved under a temp path ending in the title id. The filled trailer
            // reports the IMDB title URL, not this file URL.
            t.Url = Gzip("title.html", Path.Combine(Path.GetTempPath(), "imdb-tests", "tt0800001"));
            ITrailer got = null;
            // BehaviourEvents.ImageGot is static, so the handler is removed in finally.
            ImageGotEventHandler handler = delegate(object sender, ImageGotEventArgs e) { got = e.trailer; };
            BehaviourEvents.ImageGot += handler;
            try
            {
                behavior.GetImage(t);
                // Waits until the behaviour has raised ImageGot.
                Site.WaitFor(() => got != null);
            }
            finally
            {
                BehaviourEvents.ImageGot -= handler;
            }
            Assert.Equal("http://www.imdb.com/title/tt0800001/", got.Url);
            // Name, Category and Description are trimmed before comparing, because the page text
            // may carry whitespace around them.
            Assert.Equal("Harbour Lights (2008)", got.Name.Trim());
            Assert.Equal("http://ia.media-imdb.com/images/M/tt0800001.png", got.Image);
            Assert.Equal("Comedy", got.Category.Trim());
            Assert.Equal("Two rival ferry captains share one small harbour for a summer.", got.Description.Trim());
        }

        [Fact]
        public void ASearchListsTheMatchingTitlesOnEveryPage()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            // Both are set before Load, because the search results are read under this search
            // string and page.
            behavior.SearchString = "harbour";
            behavior.CurrentPage = 2;
            Load("SEARCH", "search.html");
            // The search URL carries the query but not the page number 2.
            Assert.Equal("http://www.imdb.com/find?q=harbour;more=tt;ttype=df", behavior.GetRssFeedFileUrl());
            Assert.Equal(2, behavior.ParentCollection.Items.Count);
            Assert.Equal("http://www.imdb.com/title/tt0800014/", Item(1).Url);
            Assert.Equal("Cold Harbour (2008)", Item(1).Name);
        }

        [Fact]
        public void TheLinkFormListsATitlesTrailersAndTheVideosOfTheirPlayers()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            IMDBLinkExtractor extractor = new IMDBLinkExtractor();
            // The form reads its pages through this extractor, which is tied to the behaviour.
            extractor.ParentBehavior = behavior;
            string dir = Path.Combine(Path.GetTempPath(), "imdb-tests", "tt0800002");
            using (frmIMDBLinks f = new frmIMDBLinks(extractor))
            {
                f.Trailer = (Trailer)behavior.CreateTrailer();
                // Controls.Find with true also searches nested controls.
                ListBox pages = (ListBox)f.Controls.Find("lstPageLinks", true)[0];
                f.txtURLToGet.Text = Gzip("trailers", Path.Combine(dir, "trailers"));
                // Start reads the trailers page named in txtURLToGet; each trailer found becomes a
                // page link.
                f.Start();
                Site.WaitFor(() => pages.Items.Count == 2);
                Assert.Equal("http://www.imdb.com/rg/trailer/videos/title/tt0800002/vi1/player", ((LinkStruct)pages.Items[0]).Link);
                Assert.Equal("Trailer (h320)", ((LinkStruct)pages.Items[1]).Name);

                // The player pages are read from here rather than from the listed addresses.
                ((LinkStruct)pages.Items[0]).Link = Gzip(Path.Combine("vi1", "player"), Path.Combine(dir, "vi1", "player"));
                ((LinkStruct)pages.Items[1]).Link = Gzip(Path.Combine("vi2", "player"), Path.Combine(dir, "vi2", "player"));
                // Selecting a page link loads its player page and adds that page's video to
                // lstLinks, one entry per page, so the count rises to 1 and then to 2.
                pages.SelectedIndex = 0;
                Site.WaitFor(() => f.lstLinks.Items.Count == 1);
                pages.SelectedIndex = 1;
                Site.WaitFor(() => f.lstLinks.Items.Count == 2);
                Assert.Equal("http://video.imdb.com/flv/tt0800002/the_long_recess_h480p.flv", ((LinkStruct)f.lstLinks.Items[0]).Link);
                LinkStruct mov = (LinkStruct)f.lstLinks.Items[1];
                Assert.Equal(new string[] { "http://video.imdb.com/mov/tt0800002/the_long_recess_h320.mov", ".mov", "Trailer (h320)" }, new string[] { mov.Link, mov.Ext, mov.Name });
                // Each video found is added to the trailer's Links as well.
                Assert.Equal(2, f.Trailer.Links.Count);

                // OK takes the chosen video, also after a download was cancelled.
                f.Show();
                // FormCanceled is set to stand for an earlier cancel; OK must clear it.
                f.FormCanceled = true;
                f.lstLinks.SelectedIndex = 1;
                ((Button)f.Controls.Find("cmdOk", true)[0]).PerformClick();
                Assert.False(f.FormCanceled);
            }

            // A player page fetched directly, as for a trailers-screenplay address, lists its video
            // with no page link chosen.
            using (frmIMDBLinks f = new frmIMDBLinks(extractor))
            {
                f.Trailer = (Trailer)behavior.CreateTrailer();
                f.txtDirectGetLink.Text = Gzip(Path.Combine("vi1", "player"), Path.Combine(dir, "direct", "player"));
                // StartWithDirectLink reads the player page named in txtDirectGetLink.
                f.StartWithDirectLink();
                Site.WaitFor(() => f.lstLinks.Items.Count == 1);
                Assert.Equal("http://video.imdb.com/flv/tt0800002/the_long_recess_h480p.flv", ((LinkStruct)f.lstLinks.Items[0]).Link);
            }
        }

        [Fact]
        public void ALinkAskedForATrailerIsReportedWithIt()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            ITrailer t = behavior.CreateTrailer();
            // The URL already points at a video, and the behaviour reports it as the link
            // unchanged.
            t.Url = "ftp://video.imdb.com/flv/tt0800002/the_long_recess_h480p.flv";
            LinkAckquiredFromBehaviourEventArgs got = Site.Acquire(delegate { behavior.AckquireLink(t); });
            Assert.Same(t, got.Trailer);
            Assert.Equal(t.Url, got.Link.Link);
            // The link's trailer leads back to this behaviour through its container.
            Assert.Same(behavior, got.Link.Trailer.Container.WebBehavior);
        }
    }
}
