/*
 * Checks the updater against a local listener that plays an HTTP proxy serving an in-memory table
 * of files. Run builds a scratch folder with an old sites file, fresh language and extension
 * instances and a recording download form, and starts Serve on a background thread. It points
 * every WebClient's proxy at the listener, raises AlriFenStarted, then pumps messages and answers
 * each new visible form with Yes. Serve adds each requested path to `asked`, which Run reads under
 * the same lock to decide when to stop. Each test first hands itself to TestFolder.RanTestThere,
 * and Dispose deletes the scratch folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using AlriFen.DUSystem;
using AlriFen.Events;
using AlriFen.Extension;
using AlriFen.Extension.Update;
using AlriFen.Localization;
using Xunit;

namespace AlriFen.Tests
{
    /// <summary>
    /// The updater as the program starts it: UpdaterExtension answers AlriFenStarted with a check on
    /// its worker thread, whose web clients go through the proxy that ArrangeAuthontication sets,
    /// here a listener serving the files of www.updates.example. Each prompt is answered Yes. The
    /// sites file is written under the working directory, so each test runs in its own process
    /// (TestFolder) from a scratch folder holding an old Sites/AlriFen.xml.
    /// </summary>
    [Collection("Program state")]
    public class UpdaterTests : IDisposable
    {
        /// <summary>
        /// Host keys files by this prefix plus a name, and Serve looks them up by the request's
        /// AbsolutePath, so both sides must agree.
        /// </summary>
        private const string Folder = "/update/alrifen/";
        private const string OldSites = "<Sites Version=\"1.0\" />";
        /// <summary>
        /// Used in the per-version names siteslastversion{Version}.txt and alrifen{Version}.xml and
        /// in the expected zip name.
        /// </summary>
        private static readonly string Version = DUAssemblyInfo.AssemblyVersion.ToLower();
        /// <summary>
        /// Written on the listener thread and read on the test thread, so every access locks on it.
        /// </summary>
        private readonly List<string> asked = new List<string>();
        private readonly List<string> queued = new List<string>();
        private DownloadList downloads;
        private string scratch;

        /// <summary>
        /// Records each queued download as link, name, folder and whether the call came from off
        /// the form's thread.
        /// </summary>
        private class DownloadList : Form, IDownloadForm
        {
            public List<string> Queued;

            public void NewDownload(string link, string name, string folder, bool absolute)
            {
                // The last field is InvokeRequired, so "False" in a test shows the updater called
                // in on the form's own thread.
                Queued.Add(link + " " + name + " " + folder + " " + InvokeRequired);
            }

            /// <summary>
            /// Forwards with absolute false, which is not recorded.
            /// </summary>
            public void NewDownload(string link, string name, string folder)
            {
                NewDownload(link, name, folder, false);
            }

            public void NewDownload()
            {
            }
        }

        public void Dispose()
        {
            if (downloads != null)
                downloads.Dispose();
            // Null when the test body ran in a child process, because Run was never called here.
            if (scratch != null)
            {
                // Run left the current directory inside scratch, so it is moved out before the
                // folder is deleted.
                Environment.CurrentDirectory = Application.StartupPath;
                Directory.Delete(scratch, true);
            }
        }

        /// <summary>
        /// Starts the updater with the host holding these files and answers each prompt Yes; returns
        /// the count of prompts once `prompts` were answered, or once the sites version was fetched
        /// and nothing more came.
        /// </summary>
        private int Run(Dictionary<string, string> files, int prompts)
        {
            // A GUID name gives each run its own folder.
            scratch = Path.Combine(Path.GetTempPath(), "updater-" + Guid.NewGuid());
            Directory.CreateDirectory(Path.Combine(scratch, "Sites"));
            File.WriteAllText(Path.Combine(scratch, "Sites/AlriFen.xml"), OldSites);
            Environment.CurrentDirectory = scratch;
            LanguageDictionary.Instance["en-US"] = new Language();
            LanguageDictionary.Instance.CurrentLanguage = LanguageDictionary.Instance["en-US"];
            XMLExtentions.Instance = new XMLExtentions();
            downloads = new DownloadList();
            downloads.Queued = queued;
            // Reading Handle creates the window, so InvokeRequired and Invoke on this form refer
            // to this thread.
            IntPtr handle = downloads.Handle;
            AvailableExtentions.CurrentFrmDownloadList = downloads;

            // Port 0 lets the system pick a free port, which the proxy handler reads back from
            // LocalEndpoint.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Thread host = new Thread(delegate() { Serve(listener, files); });
            // As a background thread it cannot keep the process alive, and Stop ends Serve through
            // a SocketException from AcceptTcpClient.
            host.IsBackground = true;
            host.Start();
            SystemEvents.ArrangeAuthontication += delegate(object wc, WebProxy wp)
            {
                ((WebClient)wc).Proxy = new WebProxy("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            };
            new UpdaterExtension();
            SystemEvents.OnAlriFenStarted();

            List<Form> answered = new List<Form>();
            // The run stops at the 30-second limit or 500 ms after settling, which lets a late
            // extra prompt or request still be seen.
            DateTime end = DateTime.Now.AddSeconds(30), settled = DateTime.MaxValue;
            while (DateTime.Now < end && DateTime.Now < settled)
            {
                Application.DoEvents();
                Thread.Sleep(20);
                for (int i = 0; i < Application.OpenForms.Count; i++)
                {
                    Form box = Application.OpenForms[i];
                    // Each form is answered once; setting DialogResult through BeginInvoke runs on
                    // the form's thread and closes a modal dialog.
                    if (box != downloads && box.Visible && !answered.Contains(box))
                    {
                        answered.Add(box);
                        box.BeginInvoke((MethodInvoker)delegate { box.DialogResult = DialogResult.Yes; });
                    }
                }
                // With prompts above zero the run settles once that many were answered; with zero,
                // as in EqualVersionsAskNothing, it settles once the sites version file was
                // requested.
                lock (asked)
                    if (settled == DateTime.MaxValue && (prompts > 0 ? answered.Count >= prompts : asked.Contains(Folder + "siteslastversion" + Version + ".txt")))
                        settled = DateTime.Now.AddMilliseconds(500);
            }
            listener.Stop();
            return answered.Count;
        }

        private void Serve(TcpListener listener, Dictionary<string, string> files)
        {
            try
            {
                while (true)
                    using (TcpClient client = listener.AcceptTcpClient())
                    {
                        NetworkStream stream = client.GetStream();
                        StreamReader reader = new StreamReader(stream);
                        string path = new Uri(reader.ReadLine().Split(' ')[1]).AbsolutePath, line, body;
                        while (!string.IsNullOrEmpty(line = reader.ReadLine()))
                        {
                        }
                        // An unknown path leaves body null, so it is sent an empty 404.
                        byte[] bytes = Encoding.UTF8.GetBytes(files.TryGetValue(path, out body) ? body : "");
                        byte[] head = Encoding.ASCII.GetBytes((body != null ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found")
                            + "\r\nContent-Length: " + bytes.Length + "\r\nConnection: close\r\n\r\n");
                        stream.Write(head, 0, head.Length);
                        stream.Write(bytes, 0, bytes.Length);
                        lock (asked)
                            asked.Add(path);
                    }
            }
            catch (SocketException)
            {
            }
        }

        /// <summary>
        /// A null sites argument leaves the xml out, so its fetch gets a 404.
        /// </summary>
        private static Dictionary<string, string> Host(string programVersion, string sitesVersion, string sites)
        {
            Dictionary<string, string> files = new Dictionary<string, string>();
            files[Folder + "lastversion.txt"] = programVersion;
            files[Folder + "download.txt"] = "http://www.updates.example/files/AlriFen-9.9.zip";
            files[Folder + "siteslastversion" + Version + ".txt"] = sitesVersion;
            if (sites != null)
                files[Folder + "alrifen" + Version + ".xml"] = sites;
            return files;
        }

        [Fact]
        public void EqualVersionsAskNothing()
        {
            // True in the parent process means the child already ran and passed the test.
            if (TestFolder.RanTestThere(GetType()))
                return;
            Assert.Equal(0, Run(Host(DUAssemblyInfo.AssemblyVersion, "1.0", "<Sites Version=\"1.1\" />"), 0));
            Assert.Empty(queued);
            Assert.Equal(OldSites, File.ReadAllText("Sites/AlriFen.xml"));
        }

        [Fact]
        public void ANewerProgramQueuesItsZipOnTheListsThread()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            Assert.Equal(1, Run(Host("9.9", "1.1", "<Sites Version=\"1.1\" />"), 1));
            // The zip is queued as AlriFen{Version}.zip into ".", on the form's thread, and the
            // sites version is never fetched.
            Assert.Equal(new string[] { "http://www.updates.example/files/AlriFen-9.9.zip AlriFen" + Version + ".zip . False" }, queued.ToArray());
            Assert.DoesNotContain(Folder + "siteslastversion" + Version + ".txt", asked);
        }

        [Fact]
        public void ANewerSitesFileReplacesTheOldOne()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            Assert.Equal(2, Run(Host(DUAssemblyInfo.AssemblyVersion, "1.1", "<Sites Version=\"1.1\" />"), 2));
            Assert.Equal("<Sites Version=\"1.1\" />", File.ReadAllText("Sites/AlriFen.xml"));
            // A single file left in Sites shows no temporary or backup copy remained.
            Assert.Single(Directory.GetFiles("Sites"));
        }

        [Fact]
        public void AFailedFetchRestoresTheOldFile()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            // Three prompts are answered while alrifen{Version}.xml is missing, and the old sites
            // file must come through unchanged.
            Assert.Equal(3, Run(Host(DUAssemblyInfo.AssemblyVersion, "1.1", null), 3));
            Assert.Equal(OldSites, File.ReadAllText("Sites/AlriFen.xml"));
            Assert.Single(Directory.GetFiles("Sites"));
        }
    }
}
