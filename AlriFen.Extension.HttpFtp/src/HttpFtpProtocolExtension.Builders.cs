/*
 * Two builders hand out HTTP or FTP downloaders, each under a fixed protocol key and display name.
 * Each builder has one overload that starts a download split into a requested number of segments.
 * Its other overload rebuilds a download from saved segments, remote file info and creation time.
 */
using System;
using System.Collections.Generic;
using AlriFen.Downloader.Core;

namespace AlriFen.Extension.HttpFtp
{
    public partial class HttpFtpProtocolExtension
    {
        public class HttpDownloaderBuilder : IDownloaderBuilder
        {
            public string Name
            {
                get { return "HTTP Handler"; }
				// The setter is empty, so any assigned name is dropped and the getter keeps
				// returning the fixed text.
				set { }
            }

            public string Protocol
            {
                get { return "http"; }
				set { }
            }

            public Downloader.Core.Downloader Build( string uri, string localFile, int segmentCount )
            {
                // Used for a fresh download, where only the requested segment count is known.
                return new HttpDownloader( uri, localFile, segmentCount );
            }

            public Downloader.Core.Downloader Build( string uri, string localFile, List<Segment> segments,
                                                     RemoteFileInfo remoteInfo, int requestedSegmentCount,
                                                     DateTime createdDateTime )
            {
                // Passes the saved state through unchanged so the downloader continues from the
                // stored segments.
                return new HttpDownloader( uri, localFile, segments, remoteInfo, requestedSegmentCount, createdDateTime );
            }
        }

        public class FtpDownloaderBuilder : IDownloaderBuilder
        {
            public string Protocol
            {
                get { return "ftp"; }
				// As with the HTTP builder, assignments are discarded.
				set { }
            }

            public string Name
            {
                get { return "FTP Handler"; }
				set { }
            }


            public Downloader.Core.Downloader Build( string uri, string localFile, int segmentCount )
            {
                return new FtpDownloader( uri, localFile, segmentCount );
            }

            public Downloader.Core.Downloader Build( string uri, string localFile, List<Segment> segments,
                                                     RemoteFileInfo remoteInfo, int requestedSegmentCount,
                                                     DateTime createdDateTime )
            {
                // Mirrors the HTTP resume overload with an FTP downloader.
                return new FtpDownloader( uri, localFile, segments, remoteInfo, requestedSegmentCount, createdDateTime );
            }
        }
    }
}
