/*
 * Checks the YouTube behaviour against saved pages. Each test feeds one sample through Load into
 * the shared behavior inherited from SiteTests, then reads its ParentCollection, its feed address
 * and the returned paging arguments. The watch-page test instead captures the link event through
 * Site.Acquire. The Program state collection keeps xUnit from running these tests in parallel with
 * others in that collection, since they share that state.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using AlriFen.Common.WindowsForms;
using AlriFen.Events;
using AlriFen.Extension;
using AlriFen.Localization;
using AlriFen.YouTubeBehavior;
using Xunit;

namespace AlriFen.Tests
{
    /// <summary>
    /// The YouTube behaviour as Program creates it, beside the real listing form: each page family
    /// is read from a saved page through XMLExtentions and the YouTube script of Sites/AlriFen.xml,
    /// and a watch page gives its video link. Each test runs again in a process started from the
    /// test folder (see AppleTests).
    /// </summary>
    [Collection("Program state")]
    public class YouTubeTests : SiteTests<YoutubeBehavior>
    {
        /// <summary>
        /// Sample names are relative to the YouTube folder of the saved pages, so "browse2.html" is
        /// read as YouTube/browse2.html.
        /// </summary>
        private static PagingCompletedEventArgs Load(string page, int pageNumber, string search, string sample)
        {
            return Site.Load(behavior, page, pageNumber, search, Path.Combine("YouTube", sample));
        }

        [Fact]
        public void ABrowsePageListsItsClipsAndItsPages()
        {
            // Returns early when RanTestThere reports true, so the assertions run only where it
            // gives false.
            if (TestFolder.RanTestThere(GetType()))
                return;
            PagingCompletedEventArgs paging = Load("WEB_RECENTLY_ADDED", 2, "", "browse2.html");
            // Only the end of the address is pinned, so anything placed before the YouTube address
            // does not affect the check.
            Assert.EndsWith("http://www.youtube.com/browse?s=mr&p=2", behavior.GetRssFeedFileUrl());
            Assert.Equal(2, behavior.ParentCollection.Items.Count);
            Assert.Equal("Karaoke & Kings", Item(1).Name);
            Assert.Equal("http://www.youtube.com/watch?v=karaoke_kings", Item(1).Url);
            Assert.Equal("http://img.youtube.com/vi/karaoke_kings/default.png", Item(1).Image);
            // Page 2 at a page size of 20 is expected to span items 21 to 40, with 40 as the
            // count.
            Assert.Equal(new int[] { 21, 40, 40, 20 }, new int[] { paging.CurrentFirst, paging.CurrentLast, paging.Count, behavior.PageSize });
        }

        [Fact]
        public void ASearchPageIsCountedInPagesOfTwenty()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            PagingCompletedEventArgs paging = Load("SEARCH", 2, "comedy", "search.html");
            // The query "comedy" and page 2 must both appear in the search address.
            Assert.EndsWith("http://www.youtube.com/results?search_type=search_videos&search_query=comedy&search_sort=&search_category=0&page=2", behavior.GetRssFeedFileUrl());
            Assert.Equal(2, behavior.ParentCollection.Items.Count);
            Assert.Equal("Mr. Pennywhistle", Item(0).Name);
            Assert.Equal("http://www.youtube.com/watch?v=second_honeymoon", Item(1).Url);
            Assert.Equal(new int[] { 21, 40, 40, 20 }, new int[] { paging.CurrentFirst, paging.CurrentLast, paging.Count, behavior.PageSize });
        }

        [Fact]
        public void AnRssFeedIsFilledByTheScript()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            // An RSS feed yields no paging arguments, so Load is expected to return null here.
            Assert.Null(Load("RECENTLY_ADDED", 1, "", "recently_added.rss"));
            Assert.Equal(2, behavior.ParentCollection.Items.Count);
            Assert.Equal("Iron Meridian", Item(1).Name);
            Assert.Equal("http://youtube.com/?v=iron_meridian", Item(1).Url);
            Assert.Equal("http://img.youtube.com/vi/harbour_lights/default.png", Item(0).Image);
            // The category comes from the feed entry itself.
            Assert.Equal("Action and Adventure", Item(1).Category);
        }

        [Fact]
        public void ToolbarNodesCarryTheBehaviourAndAClickListsThePage()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            // The two arguments are the name and watch address the clicked node's listing is
            // expected to contain.
            ClickOnDownloadedListsIt("Orbit Nine", "http://www.youtube.com/watch?v=orbit_nine");
        }

        [Fact]
        public void AWatchPageOfAnUnknownClipGivesItsVideoWithATrailer()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            Assert.True(behavior.CanYouManageThisLink("http://youtube.com/?v=harbour_lights"));
            // A file URI to the saved watch page lets AckquireLink read it from disk rather than
            // the network.
            string url = new Uri(Path.Combine(Application.StartupPath, "Data", "YouTube", "harbour_lights")).AbsoluteUri;
            // Removing the cached copy named after the clip makes the clip unknown. File.Delete
            // does not throw when the file is already absent.
            File.Delete(Path.Combine(behavior.GetTempFolder(), "harbour_lights"));
            LinkAckquiredFromBehaviourEventArgs got = Site.Acquire(delegate { behavior.AckquireLink(url); });
            Assert.Equal("http://www.youtube.com/get_video?video_id=harbour_lights&l=92&t=ef33c88300653599", got.Link.Link);
            Assert.Equal("harbour_lights.flv", got.Link.Name);
            // The trailer's container must point back to the very instance that acquired it.
            Assert.Same(behavior, got.Link.Trailer.Container.WebBehavior);
            // a watch page that cannot be fetched is reported with its error
            Assert.NotNull(Site.Acquire(delegate { behavior.AckquireLink(url + "_gone"); }).Error);

            // A second instance, such as Google makes for its YouTube clips, reports its own link
            // once, and the first instance stays silent.
            int reported = 0;
            LinkAckquiredFromBehaviourEventHandler count = delegate { reported++; };
            BehaviourEvents.LinkAcquiredFromBehaviour += count;
            new YoutubeBehavior().AckquireLink(got.Trailer);
            // Unsubscribing before the assertion means a failed count still leaves no handler
            // attached for later tests.
            BehaviourEvents.LinkAcquiredFromBehaviour -= count;
            Assert.Equal(1, reported);
        }
    }
}
