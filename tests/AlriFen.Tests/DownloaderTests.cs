/*
 * Tests the download manager against servers on the loopback address: a small HTTP server in this
 * class, and an FTP server started as a python3 pyftpdlib process. The constructor gives each test
 * its own temp folder and the same random payload, and registers the http and ftp builders on the
 * shared DownloadManager; Dispose removes the folder again. Each test starts a download, either
 * through MainForm.CurrentForm.NewDownload or DownloadManager.Instance.Add. It then waits for
 * DownloadEnded or polls the state, and compares the written file byte for byte with the payload.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using AlriFen.Downloader.App.UI;
using AlriFen.Downloader.Core;
using AlriFen.Extension.HttpFtp;
using AlriFen.Extension.HttpFtp.Properties;
using Xunit;

namespace AlriFen.Tests
{
    /// <summary>
    /// Tests in classes sharing this collection name run one at a time, so the proxy test's change
    /// to Settings.Default.UseProxy cannot reach another test's HTTP downloads.
    /// </summary>
    [Collection("HttpFtp settings")]
    public class DownloaderTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets a new folder and never
        /// sees another test's files.
        /// </summary>
        private string folder = Path.Combine(Path.GetTempPath(), "alrifen-dl-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// This is 3,145,745 bytes, which is not a multiple of 2 or 4, so an equal two- or four-way
        /// split is impossible.
        /// </summary>
        private byte[] data = new byte[3 * 1024 * 1024 + 17];

        public DownloaderTests()
        {
            Directory.CreateDirectory(folder);
            // The fixed seed 7 gives the same payload on every run.
            new Random(7).NextBytes(data);
            // Registered as Program.ReloadBehaviors registers the builders that AlriFen.Extension.HttpFtp holds.
            DownloadManager.Instance.RegisterProtocolHandler("http", new HttpFtpProtocolExtension.HttpDownloaderBuilder());
            // These registrations run again for each test, because the constructor runs once per
            // test.
            DownloadManager.Instance.RegisterProtocolHandler("ftp", new HttpFtpProtocolExtension.FtpDownloaderBuilder());
        }

        public void Dispose()
        {
            // The recursive delete also removes the downloaded files and the FTP source file.
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// A small HTTP server on 127.0.0.1 serving data at every path but /missing, with Range
        /// unless told otherwise; it keeps each request line.
        /// </summary>
        private class HttpServer
        {
            /// <summary>
            /// Holds the first line of each request; it is locked on add because each connection is
            /// served on its own thread.
            /// </summary>
            public List<string> Requests = new List<string>();
            public int Port;
            /// <summary>
            /// Port 0 lets the system pick a free port, which is read back below.
            /// </summary>
            private TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            private byte[] data;
            private bool ranges;

            public HttpServer(byte[] data, bool ranges)
            {
                this.data = data;
                this.ranges = ranges;
                listener.Start();
                Port = ((IPEndPoint)listener.LocalEndpoint).Port;
                // The accept loop runs forever on a background thread, so it does not keep the
                // test process alive. Each connection gets its own thread, so parallel segment
                // requests are served at once.
                new Thread(delegate() { while (true) { TcpClient c = listener.AcceptTcpClient(); new Thread(delegate() { Serve(c); }).Start(); } }) { IsBackground = true }.Start();
            }

            private void Serve(TcpClient client)
            {
                using (client)
                {
                    NetworkStream ns = client.GetStream();
                    // Only the request line and the headers are read; a request body is never
                    // read.
                    StreamReader reader = new StreamReader(ns, Encoding.ASCII);
                    string request = reader.ReadLine();
                    lock (Requests) Requests.Add(request);
                    // The default is the whole payload, 0 to Length-1.
                    long from = 0, to = data.Length - 1;
                    bool partial = false;
                    // Headers are read up to the blank line that ends them, or up to the end of
                    // the stream (null).
                    for (string line = reader.ReadLine(); !string.IsNullOrEmpty(line); line = reader.ReadLine())
                        if (ranges && line.StartsWith("Range: bytes="))
                        {
                            // "Range: bytes=" is 13 characters. "bytes=1000-" gives {"1000",""},
                            // so from=1000 and to stays at the last byte; "bytes=0-499" gives 0 to
                            // 499.
                            string[] r = line.Substring(13).Split('-');
                            from = long.Parse(r[0]);
                            if (r[1] != "") to = long.Parse(r[1]);
                            partial = true;
                        }
                    // /missing anywhere in the request line gives a 404 even when a Range was
                    // sent. For a range of 1000 to 1999 the reply is 206 with "Content-Range:
                    // bytes 1000-1999/3145745" and Content-Length 1000.
                    string head = request.Contains("/missing") ? "HTTP/1.1 404 Not Found\r\nContent-Length: 0\r\n"
                        : partial ? string.Format("HTTP/1.1 206 Partial Content\r\nContent-Range: bytes {0}-{1}/{2}\r\nContent-Length: {3}\r\n", from, to, data.Length, to - from + 1)
                        : "HTTP/1.1 200 OK\r\nContent-Length: " + data.Length + "\r\n";
                    // "Connection: close" ends every exchange with the socket closing after the
                    // body.
                    byte[] bytes = Encoding.ASCII.GetBytes(head + "Connection: close\r\n\r\n");
                    // A client that closes early makes the write throw; the exception is ignored
                    // so the serving thread just ends.
                    try
                    {
                        ns.Write(bytes, 0, bytes.Length);
                        // A 404 sends no body, which matches its Content-Length of 0.
                        if (!request.Contains("/missing"))
                            ns.Write(data, (int)from, (int)(to - from + 1));
                    }
                    catch (IOException)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Binds to port 0, reads the chosen port and releases it, so the number can go on the FTP
        /// server's command line.
        /// </summary>
        private static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>
        /// Polls every 100 ms, at most 300 times (30 s). It returns either way, so the caller's
        /// state assertion reports a timeout together with LastError.
        /// </summary>
        private static void WaitForEnd(Downloader.Core.Downloader d)
        {
            for (int i = 0; i < 300 && d.State != DownloaderState.Ended && d.State != DownloaderState.EndedWithError; i++)
                Thread.Sleep(100);
        }

        /// <summary>
        /// The program queues a found clip on the download list, which downloads it through the
        /// HTTP handler in four ranges; Program.Instance_DownloadEnded reads Url and the first
        /// segment's FileStream.
        /// </summary>
        [Fact]
        public void HttpDownloadFromTheListRunsInSegments()
        {
            HttpServer server = new HttpServer(data, true);
            string url = "http://127.0.0.1:" + server.Port + "/trailer/clip.mov";
            DownloaderEventArgs ended = null;
            ManualResetEvent done = new ManualResetEvent(false);
            // The filter on Url is needed because the manager is shared. The handler sets ended
            // before done, so the test thread reads it after WaitOne returns.
            EventHandler<DownloaderEventArgs> handler = delegate(object s, DownloaderEventArgs e) { if (e.Downloader.Url == url) { ended = e; done.Set(); } };
            DownloadManager.Instance.DownloadEnded += handler;
            try
            {
                MainForm.CurrentForm.NewDownload(url, "clip.mov", folder, true);
                // The test fails if the download has not ended within 30 s.
                Assert.True(done.WaitOne(30000));
            }
            finally
            {
                // The handler is removed in finally so it does not stay attached to the singleton
                // after the test.
                DownloadManager.Instance.DownloadEnded -= handler;
            }
            string file = Path.Combine(folder, "clip.mov");
            Assert.Equal(4, ended.Downloader.Segments.Count);
            // The first segment writes straight into the target file, so its FileStream's Name is
            // the final path.
            Assert.Equal(file, ((FileStream)ended.Downloader.Segments[0].OutputStream).Name);
            Assert.Equal(data, File.ReadAllBytes(file));
        }

        [Fact]
        public void FtpDownloadRunsInSegments()
        {
            // The pyftpdlib -d option serves this folder, so the payload is written here as the
            // remote file.
            File.WriteAllBytes(Path.Combine(folder, "remote.mov"), data);
            int port = FreePort();
            // Needs /usr/bin/python3 with pyftpdlib installed. Standard error is redirected so the
            // server's log stays out of the test output.
            Process ftp = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-m pyftpdlib -i 127.0.0.1 -p " + port + " -d " + folder) { UseShellExecute = false, RedirectStandardError = true });
            try
            {
                // Tries to connect for up to 5 s (50 × 100 ms) until the server accepts, then goes
                // on either way.
                for (int i = 0; i < 50; i++)
                {
                    try { new TcpClient("127.0.0.1", port).Close(); break; }
                    catch (SocketException) { Thread.Sleep(100); }
                }
                string file = Path.Combine(folder, "local.mov");
                Downloader.Core.Downloader d = DownloadManager.Instance.Add("ftp://127.0.0.1:" + port + "/remote.mov", file, 4, true);
                WaitForEnd(d);
                // "" + LastError turns a null error into an empty message.
                Assert.True(d.State == DownloaderState.Ended, "" + d.LastError);
                Assert.Equal(4, d.Segments.Count);
                Assert.Equal(data, File.ReadAllBytes(file));
            }
            finally
            {
                // The server is killed in finally so it cannot outlive a failing test.
                ftp.Kill();
            }
        }

        /// <summary>
        /// With UseProxy set, a WebClient given to SetProxy and the HTTP downloader both ask the
        /// proxy for the absolute URL of a host that does not exist.
        /// </summary>
        [Fact]
        public void ProxySettingsCarryWebClientsAndDownloads()
        {
            // The proxy is the same HttpServer; it answers any path with the payload, so requests
            // with an absolute URI succeed.
            HttpServer proxy = new HttpServer(data, true);
            // Only UseProxy is reset afterwards; the proxy address and port stay in the shared
            // settings.
            Settings.Default.UseProxy = true;
            Settings.Default.ProxyAddress = "127.0.0.1";
            Settings.Default.ProxyPort = proxy.Port;
            try
            {
                WebClient wc = new WebClient();
                BaseDownloader.SetProxy(wc);
                // The .invalid top-level domain is reserved and never resolves, so the bytes can
                // only have come through the proxy.
                Assert.Equal(data, wc.DownloadData("http://trailers.example.invalid/page.html"));

                string file = Path.Combine(folder, "viaproxy.mov");
                Downloader.Core.Downloader d = DownloadManager.Instance.Add("http://trailers.example.invalid/clip.mov", file, 2, true);
                WaitForEnd(d);
                Assert.True(d.State == DownloaderState.Ended, "" + d.LastError);
                Assert.Equal(data, File.ReadAllBytes(file));
                // The proxy records the absolute URL in the request line, which is the form used
                // when a request goes through a proxy.
                Assert.Contains("GET http://trailers.example.invalid/clip.mov HTTP/1.1", proxy.Requests);
            }
            finally
            {
                Settings.Default.UseProxy = false;
            }
        }

        [Fact]
        public void AServerWithoutRangesGetsOneSegment()
        {
            // With ranges off, the server ignores Range and always answers 200 with the whole
            // body. So although 4 segments are asked for, the download ends with one.
            HttpServer server = new HttpServer(data, false);
            string file = Path.Combine(folder, "whole.mov");
            Downloader.Core.Downloader d = DownloadManager.Instance.Add("http://127.0.0.1:" + server.Port + "/clip.mov", file, 4, true);
            WaitForEnd(d);
            Assert.True(d.State == DownloaderState.Ended, "" + d.LastError);
            Assert.Single(d.Segments);
            Assert.Equal(data, File.ReadAllBytes(file));
        }

        /// <summary>
        /// An unknown scheme and a missing file end their own download with an error, raise no
        /// DownloadEnded, and the next download still works.
        /// </summary>
        [Fact]
        public void UnknownSchemeAndMissingFileEndInError()
        {
            HttpServer server = new HttpServer(data, true);
            int endedCount = 0;
            // Interlocked is used because the event may be raised on a download's thread.
            EventHandler<DownloaderEventArgs> handler = delegate(object s, DownloaderEventArgs e) { Interlocked.Increment(ref endedCount); };
            DownloadManager.Instance.DownloadEnded += handler;
            try
            {
                // No handler is registered for gopher.
                Downloader.Core.Downloader unknown = DownloadManager.Instance.Add("gopher://127.0.0.1/clip.mov", Path.Combine(folder, "a.mov"), 4, true);
                Downloader.Core.Downloader missing = DownloadManager.Instance.Add("http://127.0.0.1:" + server.Port + "/missing.mov", Path.Combine(folder, "b.mov"), 4, true);
                WaitForEnd(unknown);
                WaitForEnd(missing);
                Assert.Equal(DownloaderState.EndedWithError, unknown.State);
                Assert.Equal(DownloaderState.EndedWithError, missing.State);
                // The 404 appears as a WebException whose response carries the status code.
                Assert.Equal(HttpStatusCode.NotFound, ((HttpWebResponse)((WebException)missing.LastError).Response).StatusCode);
                // Downloads that end in error raise no DownloadEnded.
                Assert.Equal(0, endedCount);
            }
            finally
            {
                DownloadManager.Instance.DownloadEnded -= handler;
            }
        }
    }
}
