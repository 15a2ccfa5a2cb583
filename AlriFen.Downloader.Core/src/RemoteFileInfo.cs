using System;

namespace AlriFen.Downloader.Core
{
    /// <summary>
    /// What the server reports about a file: its length (-1 when unknown) and whether it serves
    /// byte ranges.
    /// </summary>
    public class RemoteFileInfo
    {
        private long fileSize = -1;
        private bool acceptRanges;

        public long FileSize
        {
            get { return fileSize; }
            set { fileSize = value; }
        }

        public bool AcceptRanges
        {
            get { return acceptRanges; }
            set { acceptRanges = value; }
        }
    }
}
