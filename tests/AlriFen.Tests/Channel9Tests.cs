using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using AlriFen.Common.WindowsForms;
using AlriFen.Events;
using AlriFen.Extension;
using AlriFen.Localization;
using Xunit;

namespace AlriFen.Tests
{
    /// <summary>
    /// The Channel9 behaviour as Program creates it, beside the real listing form: a list page is
    /// read from a saved page, and clip pages (saved pages reached by file URLs) go through
    /// Channel9LinkExtractor and the script of Sites/AlriFen.xml. Each test runs again in a process
    /// started from the test folder (see AppleTests).
    /// </summary>
    [Collection("Program state")]
    public class Channel9Tests : SiteTests<Channel9Behavior>
    {
        private static string Sample(string name)
        {
            return new Uri(Path.Combine(Application.StartupPath, "Data", "Channel9", name)).AbsoluteUri;
        }

        [Fact]
        public void APodcastsPageListsItsOwnClipsAndItsPlace()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            PagingCompletedEventArgs paging = Site.Load(behavior, "PODCASTS", 2, "", Path.Combine("Channel9", "podcasts2.html"));
            Assert.Equal("http://channel9.msdn.com/Media/Podcasts/?Page=2", behavior.GetRssFeedFileUrl());
            Assert.Equal(3, behavior.ParentCollection.Items.Count);
            ITrailer t = behavior.ParentCollection.Items[0];
            Assert.Equal("Mr. Pennywhistle", t.Name);
            Assert.Equal("http://channel9.msdn.com/Media/Podcasts/mr_pennywhistle", t.Url);
            Assert.Equal("http://channel9.msdn.com/Media/Thumbnails/mr_pennywhistle.png", t.Image);
            Assert.Same(t, behavior.theCache.FindInCollection(t.Url));
            Assert.Equal(new int[] { 6, 8, 8, 5 }, new int[] { paging.CurrentFirst, paging.CurrentLast, paging.Count, behavior.PageSize });
        }

        [Fact]
        public void AnUnknownClipWithOneLinkIsTakenDirectlyWithATrailer()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            // The temp page is saved under the URL's name, and would be looked for under the
            // page's title once it exists.
            File.Delete(Path.Combine(behavior.GetTempFolder(), "paper_moons"));
            LinkAckquiredFromBehaviourEventArgs got = Site.Acquire(delegate { behavior.AckquireLink(Sample("paper_moons")); });

            Assert.Equal("http://channel9.msdn.com/Media/Files/paper_moons_h480p.wmv", got.Link.Link);
            Assert.Equal(".wmv", got.Link.Ext);
            Assert.Same(behavior, got.Link.Trailer.Container.WebBehavior);
            Assert.Equal("Paper Moons", got.Trailer.Name);

            // a clip page that cannot be fetched is reported with its error
            Assert.NotNull(Site.Acquire(delegate { behavior.AckquireLink(Sample("gone_clip")); }).Error);
        }

        [Fact]
        public void SeveralLinksOpenTheLinkFormAndTheChosenOneIsTaken()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            ITrailer t = behavior.CreateTrailer();
            t.Name = "Harbour Lights";
            t.Url = Sample("harbour_lights");
            int listed = 0;
            System.Windows.Forms.Timer chooser = new System.Windows.Forms.Timer();
            chooser.Interval = 100;
            chooser.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                    if (f is frmVideoLinks && f.Visible)
                    {
                        chooser.Stop();
                        listed = ((frmVideoLinks)f).lstLinks.Items.Count;
                        ((frmVideoLinks)f).lstLinks.SelectedIndex = 1;
                        f.Close();
                        return;
                    }
            };
            chooser.Start();
            LinkAckquiredFromBehaviourEventArgs got = Site.Acquire(delegate { behavior.AckquireLink(t); });
            chooser.Dispose();

            Assert.Equal(2, listed);
            Assert.Equal("http://channel9.msdn.com/Media/Files/harbour_lights_h320.mp4", got.Link.Link);
            Assert.Equal("MP4", got.Link.Type);
            Assert.Same(t, got.Link.Trailer);
            Assert.Same(t, behavior.theCache.FindInCollection(got.Link.Link));
        }
    }
}
