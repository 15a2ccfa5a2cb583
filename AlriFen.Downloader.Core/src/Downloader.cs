using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace AlriFen.Downloader.Core
{
    public enum DownloaderState
    {
        NeedToPrepare,
        Preparing,
        Working,
        Stopped,
        Ended,
        EndedWithError
    }

    /// <summary>
    /// One file being downloaded from Url to LocalFile in one or more segments, each on its own
    /// thread. A protocol handler supplies GetRemoteFileInfo and CreateInputStream; this base class
    /// has none, so a download of an unknown scheme ends with an error.
    /// </summary>
    public class Downloader
    {
        private string url;
        private string localFile;
        private List<Segment> segments;
        private RemoteFileInfo remoteInfo;
        private int requestedSegmentCount;
        private DateTime createdDateTime;
        private DownloaderState state = DownloaderState.NeedToPrepare;
        private Exception lastError;
        private Thread mainThread;
        private volatile bool stopRequested;

        public event EventHandler StateChanged;

        public Downloader(string uri, string localFile, int segmentCount)
            : this(uri, localFile, new List<Segment>(), null, segmentCount, DateTime.Now)
        {
        }

        /// <summary>
        /// Segments and remote info saved from an earlier run continue from what each segment has
        /// already transfered.
        /// </summary>
        public Downloader(string uri, string localFile, List<Segment> segments, RemoteFileInfo remoteInfo,
                          int requestedSegmentCount, DateTime createdDateTime)
        {
            this.url = uri;
            this.localFile = localFile;
            this.segments = segments == null ? new List<Segment>() : segments;
            this.remoteInfo = remoteInfo;
            this.requestedSegmentCount = Math.Max(1, requestedSegmentCount);
            this.createdDateTime = createdDateTime;
        }

        public string Url
        {
            get { return url; }
        }

        public string LocalFile
        {
            get { return localFile; }
        }

        public List<Segment> Segments
        {
            get { return segments; }
        }

        public RemoteFileInfo RemoteFileInfo
        {
            get { return remoteInfo; }
        }

        public int RequestedSegmentCount
        {
            get { return requestedSegmentCount; }
        }

        public DateTime CreatedDateTime
        {
            get { return createdDateTime; }
        }

        public DownloaderState State
        {
            get { return state; }
        }

        public Exception LastError
        {
            get { return lastError; }
        }

        /// <summary>
        /// The length the server reported, -1 while unknown.
        /// </summary>
        public long FileSize
        {
            get { return remoteInfo == null ? -1 : remoteInfo.FileSize; }
        }

        public long Transfered
        {
            get
            {
                long sum = 0;
                foreach (Segment segment in segments.ToArray())
                    sum += segment.Transfered;
                return sum;
            }
        }

        /// <summary>
        /// Percent done, 0 while the length is unknown.
        /// </summary>
        public double Progress
        {
            get
            {
                long size = FileSize;
                if (size <= 0)
                    return state == DownloaderState.Ended ? 100 : 0;
                return Transfered * 100.0 / size;
            }
        }

        public bool IsWorking
        {
            get { return state == DownloaderState.Preparing || state == DownloaderState.Working; }
        }

        public void Start()
        {
            lock (this)
            {
                if (IsWorking || state == DownloaderState.Ended)
                    return;
                stopRequested = false;
                lastError = null;
                SetState(DownloaderState.Preparing);
                mainThread = new Thread(new ThreadStart(Run));
                mainThread.IsBackground = true;
                mainThread.Start();
            }
        }

        /// <summary>
        /// Asks the segment threads to stop; the state turns Stopped once they have.
        /// </summary>
        public void Stop()
        {
            stopRequested = true;
        }

        /// <summary>
        /// Asks the server for the file's length and whether it serves ranges.
        /// </summary>
        protected virtual RemoteFileInfo GetRemoteFileInfo()
        {
            throw new NotSupportedException("No protocol handler for " + url);
        }

        /// <summary>
        /// Opens the remote file at the segment's CurrentPosition.
        /// </summary>
        protected virtual Stream CreateInputStream(Segment segment)
        {
            throw new NotSupportedException("No protocol handler for " + url);
        }

        private void SetState(DownloaderState newState)
        {
            state = newState;
            if (StateChanged != null)
                StateChanged(this, EventArgs.Empty);
        }

        private void MakeSegments()
        {
            long size = remoteInfo.FileSize;
            int count = (size > 0 && remoteInfo.AcceptRanges) ? requestedSegmentCount : 1;
            if (size > 0 && count > size)
                count = (int)size;
            long part = size > 0 ? size / count : 0;
            for (int i = 0; i < count; i++)
            {
                Segment segment = new Segment();
                segment.Index = i;
                segment.StartPosition = i * part;
                segment.EndPosition = i == count - 1 ? size : (i + 1) * part;
                segments.Add(segment);
            }
        }

        private void Run()
        {
            try
            {
                if (remoteInfo == null)
                    remoteInfo = GetRemoteFileInfo();
                if (segments.Count == 0)
                    MakeSegments();

                string folder = Path.GetDirectoryName(Path.GetFullPath(localFile));
                if (!Directory.Exists(folder))
                    Directory.CreateDirectory(folder);
                bool fresh = Transfered == 0;
                foreach (Segment segment in segments)
                {
                    FileStream fs = new FileStream(localFile, FileMode.OpenOrCreate, FileAccess.Write, FileShare.ReadWrite);
                    if (fresh && segment.Index == 0)
                        fs.SetLength(remoteInfo.FileSize > 0 ? remoteInfo.FileSize : 0);
                    segment.OutputStream = fs;
                    segment.LastError = null;
                }

                SetState(DownloaderState.Working);
                List<Thread> threads = new List<Thread>();
                foreach (Segment segment in segments)
                {
                    if (segment.IsCompleted)
                        continue;
                    Thread thread = new Thread(new ParameterizedThreadStart(RunSegment));
                    thread.IsBackground = true;
                    thread.Start(segment);
                    threads.Add(thread);
                }
                foreach (Thread thread in threads)
                    thread.Join();

                CloseOutputStreams();
                foreach (Segment segment in segments)
                    if (segment.LastError != null && lastError == null)
                        lastError = segment.LastError;
                if (lastError != null)
                    SetState(DownloaderState.EndedWithError);
                else if (stopRequested)
                    SetState(DownloaderState.Stopped);
                else
                {
                    if (remoteInfo.FileSize < 0)
                        remoteInfo.FileSize = Transfered;
                    SetState(DownloaderState.Ended);
                }
            }
            catch (Exception ex)
            {
                CloseOutputStreams();
                lastError = ex;
                SetState(DownloaderState.EndedWithError);
            }
        }

        private void RunSegment(object item)
        {
            Segment segment = (Segment)item;
            Stream input = null;
            try
            {
                input = CreateInputStream(segment);
                byte[] buffer = new byte[16384];
                segment.OutputStream.Position = segment.CurrentPosition;
                while (!stopRequested)
                {
                    int count = buffer.Length;
                    if (segment.EndPosition >= 0)
                        count = (int)Math.Min(count, segment.EndPosition - segment.CurrentPosition);
                    if (count <= 0)
                        break;
                    int read = input.Read(buffer, 0, count);
                    if (read <= 0)
                        break;
                    segment.OutputStream.Write(buffer, 0, read);
                    segment.Transfered += read;
                }
                if (!stopRequested && segment.EndPosition >= 0 && !segment.IsCompleted)
                    throw new IOException("The connection closed before the end of segment " + segment.Index);
            }
            catch (Exception ex)
            {
                if (!stopRequested)
                    segment.LastError = ex;
            }
            finally
            {
                // A stream closed before its end may complain; the bytes are already written.
                try
                {
                    if (input != null)
                        input.Close();
                }
                catch
                {
                }
            }
        }

        private void CloseOutputStreams()
        {
            foreach (Segment segment in segments)
                if (segment.OutputStream != null)
                    segment.OutputStream.Close();
        }
    }
}
