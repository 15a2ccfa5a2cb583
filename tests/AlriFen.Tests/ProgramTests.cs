/*
 * Tests set up Program's static state once per process in the constructor, with one AppleBehavior
 * registered and the HTTP downloader handler installed. They then exercise Program's private
 * handlers, reached through reflection, along with the main window, the listing, the link form and
 * Options. Clip builds trailers, ShowCache shows the main window with the listing on the cache,
 * Queued finds a queued download, and LinkGot wires Program's link handler and raises the event.
 * Dispose waits until no download is working before disposing the main window. Tests that change
 * saved settings restore them afterwards.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using AlriFen.Common.WindowsForms;
using AlriFen.Downloader.Core;
using AlriFen.Events;
using AlriFen.Extension;
using AlriFen.Extension.HttpFtp;
using AlriFen.Localization;
using Xunit;

namespace AlriFen.Tests
{
    /// <summary>
    /// The program's own joins: Program's handlers, the main window, the listing, the link form and
    /// Options, with the Apple behaviour as the loaded one. Program reads langs/ and the behaviours
    /// their folders through Application.StartupPath, so each test runs again in a process started
    /// from the test folder, with Program's static constructor as at start-up.
    /// </summary>
    [Collection("Program state")]
    public class ProgramTests : IDisposable
    {
        /// <summary>
        /// The field is static so the setup runs only once per process, even though xUnit creates a
        /// new instance for every test.
        /// </summary>
        private static AppleBehavior behavior;

        public ProgramTests()
        {
            // Setup is skipped once done, and also when the process was not started from the test
            // folder.
            if (behavior != null || !TestFolder.IsStartupPath)
                return;
            // The working directory is set to the startup path, so relative folders such as AddIns
            // resolve there.
            Environment.CurrentDirectory = Application.StartupPath;
            Directory.CreateDirectory("AddIns");
            // RunClassConstructor forces Program's static constructor to run now, as at start-up.
            // It runs only once per type.
            RuntimeHelpers.RunClassConstructor(typeof(Program).TypeHandle);
            behavior = new AppleBehavior();
            // The behaviour list is replaced so that this behaviour is the only entry, at index 0.
            Program.Behaviors = new WebBehaviorCollection();
            Program.Behaviors.Add(behavior);
            AvailableExtentions.CurrentFrmListing = Program.FrmListing;
            // An http handler is registered so that acquired links can be queued by
            // DownloadManager.
            DownloadManager.Instance.RegisterProtocolHandler("http", new HttpFtpProtocolExtension.HttpDownloaderBuilder());
        }

        /// <summary>
        /// The windows are disposed before the process ends, as when the program closes; the
        /// finalizer of an undisposed strip item fails under Mono. A queued download's thread
        /// ends first: one cut off at exit while reading machine.config leaves its file stream to
        /// a finalizer that fails under Mono.
        /// </summary>
        public void Dispose()
        {
            // A null behaviour means nothing was set up in this process, so there is nothing to
            // dispose.
            if (behavior == null)
                return;
            Site.WaitFor(() => !DownloadManager.Instance.Downloads.Exists(d => d.IsWorking));
            Program.FrmAlriFen.Dispose();
        }

        private static object CallPrivate(Type type, object target, string method, params object[] args)
        {
            // The method is looked up among non-public static and instance members. Static
            // handlers are invoked with a null target.
            return type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance).Invoke(target, args);
        }

        private static ITrailer Clip(string name, string url)
        {
            ITrailer t = behavior.CreateTrailer();
            t.Name = name;
            t.Url = url;
            return t;
        }

        /// <summary>
        /// The main window shown as at start-up, with the listing showing the behaviour's cache.
        /// </summary>
        private static frmListing ShowCache(params ITrailer[] clips)
        {
            Program.FrmAlriFen.Show();
            Application.DoEvents();
            // The cache is cleared before the given clips are added, so the listing shows exactly
            // those clips.
            behavior.theCache.Items.Clear();
            foreach (ITrailer t in clips)
                behavior.theCache.Add(t);
            behavior.CurrentPageTypeName = "CACHE";
            // The search box is emptied so the refreshed cache listing is not filtered.
            Program.FrmListing.TxtSearch.Text = "";
            Program.FrmListing.RefreshForm(behavior);
            return Program.FrmListing;
        }

        private static Downloader.Core.Downloader Queued(string url)
        {
            // FindLast returns the most recently queued download with that address, or null if
            // none was queued.
            return DownloadManager.Instance.Downloads.FindLast(delegate(Downloader.Core.Downloader d) { return d.Url == url; });
        }

        private static LinkAckquiredFromBehaviourEventArgs LinkGot(string link, string name, string ext)
        {
            ITrailer t = Clip("Harbour Lights", "http://www.apple.com/trailers/fox/harbour_lights/");
            // Program's private static handler is bound through CreateDelegate and subscribed on
            // every call, so calling this twice in one process would handle the link twice.
            BehaviourEvents.LinkAcquiredFromBehaviour += (LinkAckquiredFromBehaviourEventHandler)Delegate.CreateDelegate(
                typeof(LinkAckquiredFromBehaviourEventHandler), typeof(Program).GetMethod("currentbehavior_LinkGot", BindingFlags.NonPublic | BindingFlags.Static));
            LinkAckquiredFromBehaviourEventArgs e = new LinkAckquiredFromBehaviourEventArgs(t, new LinkStruct(link, name, ext, "", t), null, false);
            BehaviourEvents.OnLinkAcquiredFromBehaviour(e);
            return e;
        }

        [Fact]
        public void AGotLinkIsQueuedInTheMovieFolderWithItsExtension()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            // The name " Harbour Lights " is trimmed and given the link's extension, giving
            // "Harbour Lights.mov" in the movie folder under the startup path.
            LinkGot("http://127.0.0.1:9/h/harbour_lights-tlr1.mov", " Harbour Lights ", ".mov");
            Downloader.Core.Downloader queued = Queued("http://127.0.0.1:9/h/harbour_lights-tlr1.mov");
            Assert.Equal(Path.Combine(Application.StartupPath, behavior.GetMovieFolder(), "Harbour Lights.mov"), queued.LocalFile);
        }

        [Fact]
        public void ALinkWithNoNameIsNamedAfterItsFileWhoseExtensionIsKept()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            // With no name, the download takes the file name from the address, extension included.
            LinkGot("http://127.0.0.1:9/h/orbit-tlr2.mov", null, ".mov");
            Assert.EndsWith(Path.DirectorySeparatorChar + "orbit-tlr2.mov", Queued("http://127.0.0.1:9/h/orbit-tlr2.mov").LocalFile);
        }

        [Fact]
        public void AnEndedDownloadIsRecordedOnItsClipsLinkAndInTheDownloadedList()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            // The listener answers every request with a 5000-byte body, and with only the length
            // for HEAD requests.
            HttpListener server = new HttpListener();
            server.Prefixes.Add("http://127.0.0.1:18765/");
            server.Start();
            byte[] body = new byte[5000];
            Thread serve = new Thread(delegate()
            {
                while (true)
                {
                    HttpListenerContext c = server.GetContext();
                    c.Response.ContentLength64 = body.Length;
                    if (c.Request.HttpMethod != "HEAD")
                        c.Response.OutputStream.Write(body, 0, body.Length);
                    c.Response.Close();
                }
            });
            serve.IsBackground = true;
            serve.Start();
            string url = "http://127.0.0.1:18765/clip.mov";
            ITrailer t = Clip("Clip", "http://www.apple.com/trailers/fox/clip/");
            t.Links.Add(new LinkStruct(url, "Clip", ".mov", "", t));
            behavior.theCache.Add(t);
            ManualResetEvent ended = new ManualResetEvent(false);
            // Multicast handlers run in subscription order. Program's handler therefore records
            // the download before the second handler sets the event.
            DownloadManager.Instance.DownloadEnded += (EventHandler<DownloaderEventArgs>)Delegate.CreateDelegate(
                typeof(EventHandler<DownloaderEventArgs>), typeof(Program).GetMethod("Instance_DownloadEnded", BindingFlags.NonPublic | BindingFlags.Static));
            DownloadManager.Instance.DownloadEnded += delegate { ended.Set(); };
            // A GUID in the file name keeps each run's temporary file apart.
            string file = Path.Combine(Path.GetTempPath(), "alrifen-clip-" + Guid.NewGuid().ToString("N") + ".mov");

            DownloadManager.Instance.Add(url, file, 1, true);

            // The wait is bounded at 20 seconds, so a download that never ends fails the test
            // instead of hanging it.
            Assert.True(ended.WaitOne(20000));
            // The ended download's local file is recorded on the clip's link and the clip is added
            // to the downloaded list.
            Assert.Equal(new object[] { file }, t.Links[0].SavedLocations.ToArray());
            Assert.Same(t, behavior.DownloadedTrailers.FindInCollection(t.Url));
            File.Delete(file);
        }

        [Fact]
        public void SavedLocationsSurviveTheListFile()
        {
            Trailer t = new Trailer(new TrailerCollection(null));
            t.Name = "Clip";
            t.Links.Add(new LinkStruct("http://h/clip.mov", "Clip", ".mov", "", t));
            t.Links[0].AddSavedLocation("/movies/clip.mov");
            XmlDocument xml = new XmlDocument();
            // XmlDefinition gives the trailer as XML text, which is parsed so the trailer can be
            // rebuilt from its element.
            xml.LoadXml(t.XmlDefinition());

            Trailer read = new Trailer(new TrailerCollection(null), xml.DocumentElement);

            Assert.Equal(new object[] { "/movies/clip.mov" }, read.Links[0].SavedLocations.ToArray());
        }

        [Fact]
        public void TheMainWindowListsEachBehavioursToolbarAndAClickKeepsItsChoice()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            // A second behaviour is added at index 1, and its tree node is Nodes[1] of the main
            // window's tree.
            AppleBehavior second = new AppleBehavior();
            Program.Behaviors.Add(second);
            second.DownloadedTrailers.Items.Clear();
            second.DownloadedTrailers.Add(Clip("Harbour Lights", "http://www.apple.com/trailers/fox/harbour_lights/"));
            Program.FrmAlriFen.Show();
            Application.DoEvents();
            TreeNode root = Program.FrmAlriFen.TreeView1.Nodes[1];
            TreeNode downloaded = root.Nodes.Find("NodeDownloaded", true)[0];

            // The private click handler is called directly with a left click on that behaviour's
            // Downloaded node.
            CallPrivate(typeof(frmAlriFen), Program.FrmAlriFen, "treeView1_NodeMouseClick", null, new TreeNodeMouseClickEventArgs(downloaded, MouseButtons.Left, 1, 0, 0));

            Assert.Equal(second.UserFriendlyName, root.Text);
            Assert.Equal(1, AlriFen.Properties.Settings.Default.currentBehavior);
            Assert.Equal("Harbour Lights", Program.FrmListing.trailers_list.Items[0].Text);
            // The saved current behaviour is set back to 0, so later processes start on the first
            // behaviour.
            AlriFen.Properties.Settings.Default.currentBehavior = 0;
            AlriFen.Properties.Settings.Default.Save();
        }

        [Fact]
        public void ShowingTheMainWindowRaisesStartedAndItsStripShowsStatusFromAnyThread()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            bool started = false;
            SystemEvents.AlriFenStarted += delegate { started = true; };
            Program.FrmAlriFen.Show();
            Application.DoEvents();
            // Status is raised from a worker thread. After Join, DoEvents lets the window's
            // message loop apply any update posted from that thread.
            Thread worker = new Thread(delegate() { SystemEvents.OnSetStatus(null, new SetStatusEventArgs("Saving List", 40)); });
            worker.Start();
            worker.Join();
            Application.DoEvents();

            Assert.True(started);
            Assert.True(Program.FrmListing.Visible && Program.FrmDownloadList.Visible);
            Assert.Equal("Saving List", Program.FrmAlriFen.statusLabel.Text);
        }

        [Fact]
        public void ClosingTheMainWindowSavesTheLists()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            behavior.theCache.Add(Clip("Saved On Close", "http://www.apple.com/trailers/fox/saved/"));
            Program.FrmAlriFen.Show();
            Application.DoEvents();

            // Closing the main window triggers the save, and the cache file then contains the clip
            // added above.
            Program.FrmAlriFen.Close();

            Assert.Contains("Saved On Close", File.ReadAllText(behavior.GetCacheFile()));
        }

        [Fact]
        public void TheListingShowsEachClipWithItsCachedThumbnail()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            ITrailer t = Clip("Harbour Lights", "http://www.apple.com/trailers/fox/harbour_lights/");
            t.Image = "http://images.apple.com/trailers/fox/images/harbour_lights_poster.png";
            // A 50 × 100 red PNG is saved under the cache folder with the name StablizeFileName
            // gives the image address, so the listing finds the thumbnail without downloading it.
            using (Bitmap poster = new Bitmap(50, 100))
            {
                using (Graphics g = Graphics.FromImage(poster))
                    g.Clear(Color.Red);
                poster.Save(behavior.GetCacheFolder() + "/" + FileSystem.StablizeFileName(t.Image), System.Drawing.Imaging.ImageFormat.Png);
            }

            frmListing listing = ShowCache(t);

            Assert.Equal(new string[] { "Harbour Lights", t.Url }, new string[] { listing.trailers_list.Items[0].Text, listing.trailers_list.Items[0].SubItems[1].Text });
            Bitmap thumbnail = (Bitmap)listing.ImageList1.Images[0];
            // The middle pixel is the poster's red. Near the left edge the thumbnail shows the
            // picturebackground colour instead.
            Assert.True(thumbnail.GetPixel(50, 50).R > 200 && thumbnail.GetPixel(50, 50).G < 60);
            Assert.Equal(AlriFen.Properties.Settings.Default.picturebackground.ToArgb(), thumbnail.GetPixel(2, 50).ToArgb());

            // once the list is cleared, its downloader no longer fills the item at its old place
            listing.Imagedownloaderlist.Clear();
            behavior.ParentCollection.Items.Clear();
            behavior.ParentCollection.Items.Add(Clip("Orbit Nine", "http://www.apple.com/trailers/universal/orbit_nine/"));
            BehaviourEvents.OnImageGot(new ImageGotEventArgs((Trailer)Clip("Harbour Lights (found)", t.Url), null));
            Assert.Equal("Orbit Nine", behavior.ParentCollection.Items[0].Name);
        }

        [Fact]
        public void PagingFromADownloadThreadFillsThePageRow()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            frmListing listing = ShowCache();
            behavior.PageSize = 10;
            // The arguments here give 45 results over 10-per-page pages, which is 5 pages. Record
            // 21 is on page (21 - 1) / 10 + 1 = 3, which is combo index 2, and the record label
            // reads "21 - 30".
            Thread worker = new Thread(delegate() { BehaviourEvents.OnPagingCompleted(behavior, new PagingCompletedEventArgs(45, 21, 30, null)); });
            worker.Start();
            worker.Join();
            Application.DoEvents();

            Assert.Equal(new object[] { 5, 2, "5", "21 - 30" }, new object[] { listing.CboPage.Items.Count, listing.CboPage.SelectedIndex, listing.PageCountLabel.Text, listing.RecordCountLabel.Text });
        }

        [Fact]
        public void TheSearchButtonSearchesTheListedBehaviour()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            ITrailer lights = Clip("Harbour Lights", "http://www.apple.com/trailers/fox/harbour_lights/");
            // Both links end in .mov, so the later ".mov" search matches this clip twice through
            // its links.
            lights.Links.Add(new LinkStruct("http://movies.apple.com/movies/fox/harbour_lights/harbour_lights_h480p.mov", "", ".mov", "", lights));
            lights.Links.Add(new LinkStruct("http://movies.apple.com/movies/fox/harbour_lights/harbour_lights_h320.mov", "", ".mov", "", lights));
            frmListing listing = ShowCache(lights, Clip("Orbit Nine", "http://www.apple.com/trailers/universal/orbit_nine/"));
            listing.TxtSearch.Text = "orbit";

            listing.CmdSearch.PerformClick();

            Assert.Equal(1, listing.Trailers_list.Items.Count);
            Assert.Equal("Orbit Nine", listing.Trailers_list.Items[0].Text);

            // A clip found only through its links is listed once, however many of them match.
            listing.TxtSearch.Text = ".mov";
            // The ".mov" search matches only Harbour Lights, through its two links, yet the clip
            // is listed once.
            listing.CmdSearch.PerformClick();
            Assert.Equal(1, listing.Trailers_list.Items.Count);
        }

        [Fact]
        public void ClearingTheCacheEmptiesItsFileAndTheListedCache()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            frmListing listing = ShowCache(Clip("Harbour Lights", "http://www.apple.com/trailers/fox/harbour_lights/"));

            listing.ClearCacheToolStripMenuItem.PerformClick();

            Assert.Equal(0, listing.Trailers_list.Items.Count);
            // After clearing, the cache file holds only the empty root element.
            Assert.Equal("<MovieClips></MovieClips>", File.ReadAllText(behavior.GetCacheFile()));
        }

        [Fact]
        public void GetLinkOnAClipAsksItsBehaviourForTheLink()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            string url = "http://movies.apple.com/movies/fox/unknown/unknown-tlr1_h480p.mov";
            frmListing listing = ShowCache(Clip("Unknown", url));
            // Selecting the item makes the context menu act on this clip.
            listing.trailers_list.Items[0].Selected = true;
            LinkAckquiredFromBehaviourEventArgs got = null;
            BehaviourEvents.LinkAcquiredFromBehaviour += delegate(object sender, LinkAckquiredFromBehaviourEventArgs e) { got = e; };

            listing.clipContextMenu.MenuItems[0].PerformClick();

            Assert.Equal(url, got.Link.Link);
        }

        [Fact]
        public void ALinkNoBehaviourManagesIsQueuedAsItIsInTheChosenFolder()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            string folder = Path.Combine(Path.GetTempPath(), "alrifen-get-" + Guid.NewGuid().ToString("N"));

            // A null result means the link was accepted. The spaces around the address are
            // trimmed, and %20 becomes a space in the saved file name.
            Assert.Null(frmLinkAckquire.GetLink(" http://127.0.0.1:9/files/clip%20one.zip ", folder));

            Assert.Equal(Path.Combine(folder, "clip one.zip"), Queued("http://127.0.0.1:9/files/clip%20one.zip").LocalFile);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void AnEmptyOrInvalidLinkIsRefusedWithItsMessage()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            // A blank link asks for a save place, an address with no scheme is invalid, and an
            // unsupported scheme is refused with its own message.
            Assert.Equal(LanguageConstants.CHOOSE_A_SAVE_PLACE, frmLinkAckquire.GetLink("  ", "/tmp"));
            Assert.Equal(LanguageConstants.INVALID_URL, frmLinkAckquire.GetLink("clip.zip", "/tmp"));
            Assert.Equal(LanguageConstants.THIS_PROTOCOL_NOT_SUPPORTED, frmLinkAckquire.GetLink("gopher://127.0.0.1/clip.zip", "/tmp"));
        }

        [Fact]
        public void OptionsPersistTheMainSettingsFromTheControlsItShows()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            // Inserting SettingsExtention at index 0 makes its page the first one shown, and its
            // view is reached three controls deep.
            AvailableExtentions.Instance.Insert(0, new SettingsExtention());
            int saved = AlriFen.Properties.Settings.Default.listssaveschedule;
            OptionsForm options = Program.FrmSettings;
            options.Show();
            MainSettingsView view = (MainSettingsView)options.Controls[0].Controls[0].Controls[0];
            // A value different from the saved one is chosen: 77, or 78 when 77 is already saved.
            view.numSchedule.Value = saved == 77 ? 78 : 77;
            Assert.Equal(AvailableExtentions.Instance[0].Name, options.Controls[0].Controls[0].Text);

            ((Button)options.AcceptButton).PerformClick();
            // Reload reads the settings back from storage, which proves the accept button saved
            // them.
            AlriFen.Properties.Settings.Default.Reload();

            Assert.Equal(saved == 77 ? 78 : 77, AlriFen.Properties.Settings.Default.listssaveschedule);
            // The saved schedule is restored for later processes.
            AlriFen.Properties.Settings.Default.listssaveschedule = saved;
            AlriFen.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Mono saves a setting that is still at its default as an empty value, which the next
        /// start would read as Color.Empty.
        /// </summary>
        [Fact]
        public void ASettingAtItsDefaultIsSavedWithItsValue()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            // The values are loaded at start-up (currentLanguage); this one now reads as never saved.
            System.Configuration.SettingsPropertyValue background = AlriFen.Properties.Settings.Default.PropertyValues["picturebackground"];
            // Clearing SerializedValue makes the property read as never saved, so it falls back to
            // its default, White.
            background.SerializedValue = null;
            Assert.Equal(Color.White, AlriFen.Properties.Settings.Default.picturebackground);

            AlriFen.Properties.Settings.Default.Save();

            // After Save, the serialized value holds the colour's name instead of staying empty.
            Assert.Equal("White", background.SerializedValue);
        }

        [Fact]
        public void TheLanguageFileHoldsEveryNumberedKey()
        {
            Language english = new Language();
            using (StreamReader sr = new StreamReader(Path.Combine(TestFolder.Path, "langs", "en-US.lng")))
            {
                // The file opens with its culture header, which is read off before the rest is
                // loaded.
                Assert.Equal("[en-US]", sr.ReadLine());
                english.LoadLanguage(sr);
            }
            // Every public field of LanguageConstants is cast to string. Each one whose value
            // parses as a number must be a key in the English resources, and the field's name is
            // reported if it is not.
            foreach (FieldInfo key in typeof(LanguageConstants).GetFields())
            {
                int number;
                if (int.TryParse((string)key.GetValue(null), out number))
                    Assert.True(english.Resources.ContainsKey(number.ToString()), key.Name);
            }
        }
    }
}
