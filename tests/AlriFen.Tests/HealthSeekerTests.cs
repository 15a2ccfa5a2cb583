/*
 * Tests load the HealthSeeker extension into a freshly emptied working folder, raise an image
 * download error through SystemEvents, and check what ends up in the HealthSeeking.xml log or in
 * the web service post. AnswerOk answers every message box on a timer and records each box's
 * string fields. UseProxy points the HTTP/FTP settings at a loopback port, so the post can either
 * be captured or made to fail. One test round-trips LogStruct items through Serializer without
 * loading the extension.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using AlriFen.Events;
using AlriFen.Extension;
using AlriFen.Extension.HealthSeeking;
using AlriFen.Localization;
using Xunit;

namespace AlriFen.Tests
{
    /// <summary>
    /// The Health Seeker extension created as Program's plug-in scan creates it, its static
    /// constructor hooking the program's events and reading HealthSeeking.xml from the working
    /// folder. Each test runs in its own process, in an emptied working folder, so the constructor
    /// runs once per test; the web service is reached through the proxy of the HTTP/FTP settings,
    /// as Program joins them.
    /// </summary>
    [Collection("Program state")]
    public class HealthSeekerTests
    {
        /// <summary>
        /// The log name is relative, so it resolves in whatever working folder Load has set.
        /// </summary>
        private const string Log = "HealthSeeking.xml";

        /// <summary>
        /// An empty working folder, with a log of more than 150,000 bytes when large, then the
        /// extension as the program loads it.
        /// </summary>
        private static void Load(bool large)
        {
            // The folder is deleted and created again, so no log from an earlier run is read.
            // Making it the current directory lets the extension find its log there.
            string folder = Path.Combine(TestFolder.Path, "HealthSeeker");
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
            Environment.CurrentDirectory = Directory.CreateDirectory(folder).FullName;
            // If en-US is missing, an empty en-US Language is registered and made current, so
            // language lookups have a current language to read.
            if (!LanguageDictionary.Instance.ContainsKey("en-US"))
            {
                LanguageDictionary.Instance["en-US"] = new Language();
                LanguageDictionary.Instance.CurrentLanguage = LanguageDictionary.Instance["en-US"];
            }
            // The large case seeds the log with one entry whose description is "Earlier " plus
            // 150,000 'x' characters, 150,008 in all, which puts the log past the posting
            // threshold.
            if (large)
            {
                LogStructCollection old = new LogStructCollection();
                old.Add(new LogStruct() { EventName = "ErrorRaised", EvetDescription = "Earlier " + new string('x', 150000) });
                old.Save(Log);
            }
            // Invoking the public parameterless constructor by reflection mirrors the plug-in
            // scan. The static constructor that hooks the events runs only once per process.
            typeof(HealthSeeker).GetConstructor(Type.EmptyTypes).Invoke(new object[0]);
            // The authentication handler is hooked as Program hooks it, so the HTTP/FTP proxy
            // settings apply to the extension's requests.
            SystemEvents.ArrangeAuthontication += Functions.ArrangeAuthontication;
        }

        private static void RaisePosterError()
        {
            // The error carries a 404 WebException. Its description begins "Error when downloading
            // image :", which the log and post assertions match.
            SystemEvents.OnErrorRaised("ImageDownloader", new ErrornousEventArgs(new WebException("The remote server returned an error: (404) Not Found."), "Error when downloading image :http://images.apple.com/trailers/fox/images/missing_poster.png"));
        }

        /// <summary>
        /// Answers each message box with OK as it shows, keeping its text.
        /// </summary>
        private static List<string> AnswerOk()
        {
            List<string> shown = new List<string>();
            // answered remembers each form already handled, so a box is recorded only once even if
            // it is still open on the next tick.
            List<Form> answered = new List<Form>();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                // The open forms are copied to an array first, because setting DialogResult closes
                // a modal box and would change OpenForms during enumeration.
                Form[] boxes = new Form[Application.OpenForms.Count];
                ((System.Collections.ICollection)Application.OpenForms).CopyTo(boxes, 0);
                foreach (Form box in boxes)
                {
                    if (answered.Contains(box))
                        continue;
                    answered.Add(box);
                    StringBuilder text = new StringBuilder();
                    // The text is every non-public instance string field of the form, joined in
                    // reflection order. Assertions on it therefore use Contains.
                    foreach (FieldInfo field in box.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
                        if (field.FieldType == typeof(string))
                            text.Append(field.GetValue(box));
                    shown.Add(text.ToString());
                    // Setting DialogResult on a modal form closes it and returns OK to the code
                    // that showed it.
                    box.DialogResult = DialogResult.OK;
                }
            };
            // The timer is never stopped, so it keeps answering any later box for the rest of the
            // process.
            timer.Start();
            return shown;
        }

        /// <summary>
        /// Points the HTTP/FTP proxy at this port, for this process only.
        /// </summary>
        private static void UseProxy(int port)
        {
            // Settings.Default is changed in memory and not saved, so the proxy lasts only for
            // this process.
            AlriFen.Extension.HttpFtp.Properties.Settings.Default.UseProxy = true;
            AlriFen.Extension.HttpFtp.Properties.Settings.Default.ProxyAddress = "127.0.0.1";
            AlriFen.Extension.HttpFtp.Properties.Settings.Default.ProxyPort = port;
        }

        [Fact]
        public void AnErrorTheProgramRaisesIsLogged()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            Load(false);

            RaisePosterError();

            LogStructCollection log = new LogStructCollection();
            // The log is read back from the working folder's file that the raised error wrote.
            log.Load(Log);
            Assert.Equal("ErrorRaised", log[0].EventName);
            Assert.StartsWith("Error when downloading image :", log[0].EvetDescription);
            Assert.Contains("(404) Not Found", log[0].EventError);
        }

        [Fact]
        public void TheSerializerLoadsEveryItemItSavedAsXml()
        {
            // This test has no RanTestThere guard and runs in the current process, writing its own
            // file under the test folder.
            string file = Path.Combine(TestFolder.Path, "serialized.xml");
            System.Collections.ArrayList items = new System.Collections.ArrayList();
            foreach (string name in new string[] { "First", "Second", "Third" })
                items.Add(new LogStruct() { EventName = name });
            Serializer.Save(items, file, SERIALIZATION_TYPE.XML, typeof(LogStruct));
            System.Collections.ArrayList loaded = Serializer.Load(file, SERIALIZATION_TYPE.XML, typeof(LogStruct));
            // Three items were saved, so three load back, in the same order.
            Assert.Equal(3, loaded.Count);
            Assert.Equal("Third", ((LogStruct)loaded[2]).EventName);
        }

        [Fact]
        public void PastTheThresholdTheAcceptedLogIsPostedAsGetInfoThroughTheProxy()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            Load(true);
            // The listener stands in for the proxy on a free loopback port.
            TcpListener server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            string request = null;
            Thread serve = new Thread(delegate()
            {
                using (TcpClient client = server.AcceptTcpClient())
                using (NetworkStream stream = client.GetStream())
                {
                    StreamReader reader = new StreamReader(stream, Encoding.UTF8);
                    StringBuilder head = new StringBuilder();
                    int length = 0;
                    // Headers are read up to the blank line that ends them, keeping the
                    // Content-Length value for the body read.
                    for (string line = reader.ReadLine(); line != ""; line = reader.ReadLine())
                    {
                        head.AppendLine(line);
                        if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                            length = int.Parse(line.Substring(15).Trim());
                    }
                    char[] body = new char[length];
                    int read = 0;
                    // Read can return fewer characters than requested, so it is called again until
                    // the whole body has arrived.
                    while (read < length)
                        read += reader.Read(body, read, length - read);
                    // Each header line ends with AppendLine's newline, and the added "\n" makes
                    // sure a "\n\n" sits between head and body, which the envelope parse later
                    // splits on.
                    request = head + "\n" + new string(body, 0, read);
                    // The reply is an empty GetInfoResponse in a SOAP envelope, enough for the
                    // call to complete.
                    byte[] answer = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><GetInfoResponse xmlns=\"http://tempuri.org/\" /></soap:Body></soap:Envelope>");
                    byte[] status = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/xml; charset=utf-8\r\nConnection: close\r\nContent-Length: " + answer.Length + "\r\n\r\n");
                    stream.Write(status, 0, status.Length);
                    stream.Write(answer, 0, answer.Length);
                }
            });
            // As a background thread, the server does not keep the process alive if no request
            // ever comes.
            serve.IsBackground = true;
            serve.Start();
            UseProxy(((IPEndPoint)server.LocalEndpoint).Port);
            List<string> shown = AnswerOk();

            RaisePosterError();

            // Two message boxes are shown and answered during the post.
            Assert.Equal(2, shown.Count);
            // The request line holds the full service address because it went through a proxy.
            Assert.StartsWith("POST http://www.vendor.example/alrifen/HealthSeeker/HealthSeeker.asmx ", request);
            Assert.Contains("SOAPAction: \"http://tempuri.org/GetInfo\"", request);
            XmlDocument envelope = new XmlDocument();
            envelope.LoadXml(request.Substring(request.IndexOf("\n\n") + 2));
            XmlNamespaceManager ns = new XmlNamespaceManager(envelope.NameTable);
            ns.AddNamespace("soap", "http://schemas.xmlsoap.org/soap/envelope/");
            ns.AddNamespace("t", "http://tempuri.org/");
            // The All element's text is itself a serialized LogStructCollection. The earlier
            // seeded entry comes first and the newly raised error second.
            LogStructCollection sent = (LogStructCollection)new System.Xml.Serialization.XmlSerializer(typeof(LogStructCollection))
                .Deserialize(new StringReader(envelope.SelectSingleNode("/soap:Envelope/soap:Body/t:GetInfo/t:All", ns).InnerText));
            Assert.StartsWith("Earlier xxx", sent[0].EvetDescription);
            Assert.StartsWith("Error when downloading image :", sent[1].EvetDescription);
            // After a successful post the log file is removed.
            Assert.False(File.Exists(Log));
        }

        [Fact]
        public void AFailedPostIsReportedAndTheLogKept()
        {
            if (TestFolder.RanTestThere(GetType()))
                return;
            Load(true);
            // The listener is started only to reserve a free port and then stopped, so the proxy
            // refuses the connection and the post fails.
            TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            UseProxy(((IPEndPoint)closed.LocalEndpoint).Port);
            closed.Stop();
            List<string> shown = AnswerOk();

            RaisePosterError();

            Assert.Equal(2, shown.Count);
            // The second box reports the failure, its text containing "Send failed:".
            Assert.Contains("Send failed:", shown[1]);
            Assert.True(HealthSeeker.Asked);
            // When the post fails, the log file is left in place.
            Assert.True(File.Exists(Log));
        }
    }
}
