using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Web.Services.Protocols;
using AlriFen.Downloader.Core;
using AlriFen.Extension.HttpFtp.Properties;

namespace AlriFen.Extension.HttpFtp
{
    /// <summary>
    /// What the HTTP and FTP downloaders share: the proxy from the settings, which every WebClient
    /// and web service client of the program is given too.
    /// </summary>
    public abstract class BaseDownloader : Downloader.Core.Downloader
    {
        protected BaseDownloader(string uri, string localFile, int segmentCount)
            : base(uri, localFile, segmentCount)
        {
        }

        protected BaseDownloader(string uri, string localFile, List<Segment> segments, RemoteFileInfo remoteInfo,
                                 int requestedSegmentCount, DateTime createdDateTime)
            : base(uri, localFile, segments, remoteInfo, requestedSegmentCount, createdDateTime)
        {
        }

        /// <summary>
        /// The proxy set in the settings, or null when none is to be used.
        /// </summary>
        public static IWebProxy GetProxy()
        {
            if (!Settings.Default.UseProxy)
                return null;
            WebProxy proxy = new WebProxy(Settings.Default.ProxyAddress, Settings.Default.ProxyPort);
            proxy.BypassProxyOnLocal = Settings.Default.ProxyByPassOnLocal;
            if (!string.IsNullOrEmpty(Settings.Default.ProxyUserName))
                proxy.Credentials = new NetworkCredential(Settings.Default.ProxyUserName,
                    Settings.Default.ProxyPassword, Settings.Default.ProxyDomain);
            return proxy;
        }

        public static void SetProxy(WebClient wc)
        {
            IWebProxy proxy = GetProxy();
            if (proxy != null)
                wc.Proxy = proxy;
        }

        public static void SetProxy(HttpWebClientProtocol wc)
        {
            IWebProxy proxy = GetProxy();
            if (proxy != null)
                wc.Proxy = proxy;
        }

        /// <summary>
        /// Lets as many connections to the host as the download has segments, besides the one
        /// that asks for the file's length.
        /// </summary>
        protected void PrepareRequest(WebRequest request)
        {
            IWebProxy proxy = GetProxy();
            if (proxy != null)
                request.Proxy = proxy;
            HttpWebRequest http = request as HttpWebRequest;
            if (http != null && http.ServicePoint.ConnectionLimit <= RequestedSegmentCount)
                http.ServicePoint.ConnectionLimit = RequestedSegmentCount + 1;
        }

        /// <summary>
        /// The response stream of a request that is aborted when the stream is closed, so a
        /// segment that stops before the end of the response does not wait for the rest.
        /// </summary>
        protected class RequestStream : Stream
        {
            private WebRequest request;
            private WebResponse response;
            private Stream inner;

            public RequestStream(WebRequest request, WebResponse response)
            {
                this.request = request;
                this.response = response;
                this.inner = response.GetResponseStream();
            }

            public override bool CanRead { get { return true; } }
            public override bool CanSeek { get { return false; } }
            public override bool CanWrite { get { return false; } }
            public override long Length { get { throw new NotSupportedException(); } }

            public override long Position
            {
                get { throw new NotSupportedException(); }
                set { throw new NotSupportedException(); }
            }

            public override int Read(byte[] buffer, int offset, int count)
            {
                return inner.Read(buffer, offset, count);
            }

            public override void Close()
            {
                request.Abort();
                try
                {
                    inner.Close();
                    response.Close();
                }
                catch (Exception)
                {
                }
                base.Close();
            }

            public override void Flush() { }
            public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
            public override void SetLength(long value) { throw new NotSupportedException(); }
            public override void Write(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
        }
    }
}
