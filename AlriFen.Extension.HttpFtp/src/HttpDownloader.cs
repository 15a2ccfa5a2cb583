/*
 * Fetches a file over HTTP in byte-range segments. GetRemoteFileInfo first probes the server with
 * an open-ended range request to learn the size and whether ranges are served. CreateInputStream
 * then opens one request per segment for that segment's remaining bytes. Both build their requests
 * through CreateRequest, so each one gets the proxy and connection limit from PrepareRequest. Each
 * response is wrapped in RequestStream, so closing it aborts the request.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using AlriFen.Downloader.Core;

namespace AlriFen.Extension.HttpFtp
{
    /// <summary>
    /// Downloads over HTTP; each segment asks for its byte range.
    /// </summary>
    public class HttpDownloader : BaseDownloader
    {
        public HttpDownloader(string uri, string localFile, int segmentCount)
            : base(uri, localFile, segmentCount)
        {
        }

        public HttpDownloader(string uri, string localFile, List<Segment> segments, RemoteFileInfo remoteInfo,
                              int requestedSegmentCount, DateTime createdDateTime)
            : base(uri, localFile, segments, remoteInfo, requestedSegmentCount, createdDateTime)
        {
        }

        private HttpWebRequest CreateRequest()
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url);
            PrepareRequest(request);
            return request;
        }

        /// <summary>
        /// Asks for the whole file as a range: a 206 answer tells the server serves ranges and
        /// gives the length; the body is not read.
        /// </summary>
        protected override RemoteFileInfo GetRemoteFileInfo()
        {
            HttpWebRequest request = CreateRequest();
            // AddRange(0) sends "Range: bytes=0-"; a server that serves ranges answers 206 with a
            // Content-Range such as "bytes 0-999/1000".
            request.AddRange(0);
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            RemoteFileInfo info = new RemoteFileInfo();
            string range = response.Headers["Content-Range"];
            long total;
            // The total is the text after the last slash: "bytes 0-999/1000" gives 1000, while an
            // unknown total "*" fails TryParse and takes the else branch.
            if (response.StatusCode == HttpStatusCode.PartialContent && range != null
                && long.TryParse(range.Substring(range.LastIndexOf('/') + 1), out total))
            {
                info.AcceptRanges = true;
                info.FileSize = total;
            }
            else
            {
                // ContentLength is -1 when the server sends no length.
                info.FileSize = response.ContentLength;
                info.AcceptRanges = response.Headers["Accept-Ranges"] == "bytes";
            }
            // Closing through RequestStream aborts the request, so the body that was asked for is
            // not downloaded.
            new RequestStream(request, response).Close();
            return info;
        }

        protected override Stream CreateInputStream(Segment segment)
        {
            HttpWebRequest request = CreateRequest();
            // With range support and a known end, the range is inclusive: a segment at 500 ending
            // at 1000 sends "bytes=500-999"; otherwise a resumed segment asks for everything from
            // its position.
            if (RemoteFileInfo.AcceptRanges && segment.EndPosition > 0)
                request.AddRange(segment.CurrentPosition, segment.EndPosition - 1);
            else if (segment.CurrentPosition > 0)
                request.AddRange(segment.CurrentPosition);
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            RequestStream stream = new RequestStream(request, response);
            // A 200 answer starts at byte 0, and writing it at the segment's position would
            // misplace the data, so the stream is closed and the segment fails.
            if (segment.CurrentPosition > 0 && response.StatusCode != HttpStatusCode.PartialContent)
            {
                stream.Close();
                throw new WebException("The server sent the whole file instead of the range from " + segment.CurrentPosition);
            }
            return stream;
        }
    }
}
