using System;
using System.IO;

namespace AlriFen.Downloader.Core
{
    /// <summary>
    /// One part of a download: the bytes from StartPosition up to EndPosition (exclusive, -1 when
    /// the length is unknown), written to OutputStream at their place in the local file.
    /// </summary>
    public class Segment
    {
        private int index;
        private long startPosition;
        private long endPosition = -1;
        private long transfered;
        private Stream outputStream;
        private Exception lastError;

        public int Index
        {
            get { return index; }
            set { index = value; }
        }

        public long StartPosition
        {
            get { return startPosition; }
            set { startPosition = value; }
        }

        public long EndPosition
        {
            get { return endPosition; }
            set { endPosition = value; }
        }

        /// <summary>
        /// Bytes of this segment already written; a restarted segment continues from here.
        /// </summary>
        public long Transfered
        {
            get { return transfered; }
            set { transfered = value; }
        }

        public long CurrentPosition
        {
            get { return startPosition + transfered; }
        }

        public bool IsCompleted
        {
            get { return endPosition >= 0 && CurrentPosition >= endPosition; }
        }

        /// <summary>
        /// The FileStream on the local file that this segment writes to.
        /// </summary>
        public Stream OutputStream
        {
            get { return outputStream; }
            set { outputStream = value; }
        }

        public Exception LastError
        {
            get { return lastError; }
            set { lastError = value; }
        }
    }
}
