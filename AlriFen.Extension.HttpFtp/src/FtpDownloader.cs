using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using AlriFen.Downloader.Core;

namespace AlriFen.Extension.HttpFtp
{
    /// <summary>
    /// Downloads over FTP; each segment starts its transfer at its offset (REST).
    /// </summary>
    public class FtpDownloader : BaseDownloader
    {
        public FtpDownloader(string uri, string localFile, int segmentCount)
            : base(uri, localFile, segmentCount)
        {
        }

        public FtpDownloader(string uri, string localFile, List<Segment> segments, RemoteFileInfo remoteInfo,
                             int requestedSegmentCount, DateTime createdDateTime)
            : base(uri, localFile, segments, remoteInfo, requestedSegmentCount, createdDateTime)
        {
        }

        private FtpWebRequest CreateRequest(string method)
        {
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(Url);
            PrepareRequest(request);
            request.Method = method;
            request.UseBinary = true;
            return request;
        }

        protected override RemoteFileInfo GetRemoteFileInfo()
        {
            RemoteFileInfo info = new RemoteFileInfo();
            try
            {
                FtpWebRequest request = CreateRequest(WebRequestMethods.Ftp.GetFileSize);
                using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                    info.FileSize = response.ContentLength;
            }
            catch (WebException)
            {
                // Mono asks SIZE before switching to binary mode, which some servers refuse; the
                // size column of the file's listing stands in. A missing file fails here too.
                info.FileSize = GetSizeFromListing();
            }
            info.AcceptRanges = info.FileSize > 0;
            return info;
        }

        /// <summary>
        /// The size in a Unix style listing line ("-rw-r--r-- 1 owner group SIZE date name"), -1
        /// when the line has another form.
        /// </summary>
        private long GetSizeFromListing()
        {
            FtpWebRequest request = CreateRequest(WebRequestMethods.Ftp.ListDirectoryDetails);
            using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                string[] fields = reader.ReadToEnd().Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                long size;
                if (fields.Length > 4 && long.TryParse(fields[4], out size))
                    return size;
                return -1;
            }
        }

        protected override Stream CreateInputStream(Segment segment)
        {
            FtpWebRequest request = CreateRequest(WebRequestMethods.Ftp.DownloadFile);
            request.ContentOffset = segment.CurrentPosition;
            return new RequestStream(request, request.GetResponse());
        }
    }
}
