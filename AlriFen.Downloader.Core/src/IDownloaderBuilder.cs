using System;
using System.Collections.Generic;

namespace AlriFen.Downloader.Core
{
    /// <summary>
    /// Makes the downloader for one protocol (URL scheme); registered with
    /// DownloadManager.RegisterProtocolHandler.
    /// </summary>
    public interface IDownloaderBuilder
    {
        string Name { get; set; }
        string Protocol { get; set; }
        Downloader Build(string uri, string localFile, int segmentCount);
        Downloader Build(string uri, string localFile, List<Segment> segments, RemoteFileInfo remoteInfo,
                         int requestedSegmentCount, DateTime createdDateTime);
    }

    public class DownloaderEventArgs : EventArgs
    {
        private Downloader downloader;

        public DownloaderEventArgs(Downloader downloader)
        {
            this.downloader = downloader;
        }

        public Downloader Downloader
        {
            get { return downloader; }
        }
    }
}
