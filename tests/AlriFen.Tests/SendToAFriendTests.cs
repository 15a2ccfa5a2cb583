/*
 * Tests the send-to-a-friend extension wired into a real listing form: clicking its clip-menu
 * item, building the mail body, and sending through its options to a local SMTP listener. The
 * forms, behaviour and clip are built only once, in static fields, by the first constructor run in
 * a process whose startup path is the test folder. The setup order is: working folder, AddIns
 * folder, language, extension registration, then the listing showing the behaviour's cache with a
 * single clip. In the mail test, Receive plays the SMTP server on a pool thread while the form
 * sends.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using AlriFen.Extension;
using AlriFen.Extension.SendToAFriend;
using AlriFen.Localization;
using Xunit;
using Settings = AlriFen.Extension.SendToAFriend.Properties.Settings;

namespace AlriFen.Tests
{
    /// <summary>
    /// The send-to-a-friend extension loaded as the program loads it: its item in the listing's
    /// clip menu, its options page and its form, with an Apple clip of the cache listed. The
    /// behaviour finds its folders through Application.StartupPath, so each test runs again in a
    /// process started from the test folder.
    /// </summary>
    [Collection("Program state")]
    public class SendToAFriendTests
    {
        /// <summary>
        /// The fields are static because xUnit builds a new instance for each test, and the form
        /// and extension must be shared.
        /// </summary>
        private static AppleBehavior behavior;
        private static frmListing listing;
        private static ITrailer clip;
        private static SendToAFriend extension = new SendToAFriend();

        public SendToAFriendTests()
        {
            // Setup runs once, and only in the process started from the test folder; elsewhere the
            // constructor does nothing and the test returns early.
            if (behavior != null || !TestFolder.IsStartupPath)
                return;
            // Makes relative paths such as "AddIns" resolve inside the startup folder.
            Environment.CurrentDirectory = Application.StartupPath;
            Directory.CreateDirectory("AddIns");
            // en-US is added only when absent, so an entry already loaded by another class in this
            // collection is kept.
            if (!LanguageDictionary.Instance.ContainsKey("en-US"))
            {
                LanguageDictionary.Instance["en-US"] = new Language();
                LanguageDictionary.Instance.CurrentLanguage = LanguageDictionary.Instance["en-US"];
            }
            AvailableExtentions.Instance.Add(extension);
            listing = new frmListing();
            // The extension works on the listing set here.
            AvailableExtentions.CurrentFrmListing = listing;
            behavior = new AppleBehavior();
            clip = behavior.CreateTrailer();
            clip.Name = "Harbour Lights";
            clip.Url = "http://www.apple.com/trailers/fox/harbour_lights/";
            clip.Links.Add(new LinkStruct("http://movies.apple.com/movies/fox/harbour_lights/hl-tlr1_h480p.mov", "Trailer 1 (480p)", "mov", "", clip));
            // The cache is cleared first, so this clip is the only row, item 0 of the list.
            behavior.theCache.Items.Clear();
            behavior.theCache.Add(clip);
            // With the CACHE page and an empty search, RefreshForm lists the cache.
            behavior.CurrentPageTypeName = "CACHE";
            listing.TxtSearch.Text = "";
            listing.RefreshForm(behavior);
            listing.Show();
        }

        /// <summary>
        /// The listing's "Send To A Friend" item, with the clip selected or not.
        /// </summary>
        private static void SendFromTheMenu(bool selected)
        {
            // The selection is set before the click, because the menu item acts on the selected
            // row; the "&" in the text marks the menu mnemonic.
            listing.Trailers_list.Items[0].Selected = selected;
            foreach (MenuItem item in listing.clipContextMenu.MenuItems)
                if (item.Text == "&Send To A Friend")
                    item.PerformClick();
        }

        [Fact]
        public void TheFormShowsTheSelectedClipAndItsMailNamesItsPageAndLinks()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            Settings.Default.haveamailserver = true;
            // With no row selected, the item opens no form.
            SendFromTheMenu(false);
            foreach (Form form in Application.OpenForms)
                Assert.IsNotType<frmSendToAFriend>(form);

            SendFromTheMenu(true);

            Assert.Same(clip, frmSendToAFriend.CurrentForm.Trailer);
            // The body is the name, the page URL, a blank line, then one "name: link" line for
            // each link.
            Assert.Equal("Harbour Lights\r\nhttp://www.apple.com/trailers/fox/harbour_lights/\r\n\r\n"
                + "Trailer 1 (480p): http://movies.apple.com/movies/fox/harbour_lights/hl-tlr1_h480p.mov",
                frmSendToAFriend.GetMessageOtherBody(clip));
            frmSendToAFriend.CurrentForm.Close();
        }

        [Fact]
        public void TheMailGoesToTheServerSetInTheOptions()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            TcpListener server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            // Receive runs on a pool thread, so the form can send from this thread while the
            // listener answers.
            Task<string> received = Task.Run(delegate() { return Receive(server); });
            // The options page is the first control of the settings view. It is filled and then
            // persisted, so the send reads these values.
            Control[] view = extension.CreateSettingsView();
            SendToAFriendOptions options = (SendToAFriendOptions)view[0];
            options.txtNickname.Text = "Ann";
            options.txtMessage.Text = "Watch this";
            options.chkHaveAMailServer.Checked = true;
            options.txtServer.Text = "127.0.0.1";
            options.txtPort.Text = ((IPEndPoint)server.LocalEndpoint).Port.ToString();
            options.txtFrom.Text = "ann@example.org";
            extension.PersistSettings(view);
            SendFromTheMenu(true);
            frmSendToAFriend form = frmSendToAFriend.CurrentForm;
            form.txtTo.Text = "bob@example.org";

            form.cmdSend.PerformClick();

            Assert.True(received.Wait(30000));
            server.Stop();
            // The status shows the translated success text once sending is done.
            Assert.Equal(LanguageDictionary.Instance.GetStringTranslation("Send succesfull."), form.lblStatus.Text);
            Assert.Contains("RCPT TO:<bob@example.org>", received.Result);
            Assert.Contains("Subject: From Ann: Watch this", received.Result);
            // The message from the options comes first, then a blank line, then the clip body.
            Assert.Contains("Watch this\r\n\r\nHarbour Lights\r\nhttp://www.apple.com/trailers/fox/harbour_lights/", received.Result);
            Assert.Contains("hl-tlr1_h480p.mov", received.Result);
            form.Close();
        }

        /// <summary>
        /// One SMTP session: every command and the mail's lines, as they came.
        /// </summary>
        private static string Receive(TcpListener server)
        {
            // Accepts a single connection, so only one mail is received.
            using (TcpClient client = server.AcceptTcpClient())
            {
                StreamReader reader = new StreamReader(client.GetStream(), Encoding.ASCII);
                StreamWriter writer = new StreamWriter(client.GetStream(), Encoding.ASCII);
                // AutoFlush sends each reply at once; otherwise the client would wait for replies
                // still held in the buffer.
                writer.AutoFlush = true;
                StringBuilder got = new StringBuilder();
                // The client waits for the 220 greeting before its first command.
                writer.Write("220 test\r\n");
                // The loop ends at QUIT or when the connection closes; the QUIT line itself is not
                // recorded.
                for (string line = reader.ReadLine(); line != null && !line.StartsWith("QUIT"); line = reader.ReadLine())
                {
                    got.Append(line).Append("\r\n");
                    // After DATA, 354 is sent, and the message lines are recorded as they came
                    // until the lone "." line.
                    if (line.StartsWith("DATA"))
                    {
                        writer.Write("354 go on\r\n");
                        for (line = reader.ReadLine(); line != "."; line = reader.ReadLine())
                            got.Append(line).Append("\r\n");
                    }
                    // Every command gets 250, and so does the end of the message data.
                    writer.Write("250 ok\r\n");
                }
                // 221 answers QUIT before the connection is closed.
                writer.Write("221 bye\r\n");
                return got.ToString();
            }
        }
    }
}
