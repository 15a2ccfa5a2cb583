using System;
using System.Collections.Generic;

namespace AlriFen.Downloader.Core
{
    /// <summary>
    /// Holds the protocol handlers and the downloads; a download is made by the handler registered
    /// for its URL's scheme.
    /// </summary>
    public class DownloadManager
    {
        private static DownloadManager instance = new DownloadManager();

        private Dictionary<string, IDownloaderBuilder> protocolHandlers =
            new Dictionary<string, IDownloaderBuilder>(StringComparer.OrdinalIgnoreCase);
        private List<Downloader> downloads = new List<Downloader>();

        /// <summary>
        /// Raised on the download's own thread once its file is complete.
        /// </summary>
        public event EventHandler<DownloaderEventArgs> DownloadEnded;

        public static DownloadManager Instance
        {
            get { return instance; }
        }

        public Dictionary<string, IDownloaderBuilder> ProtocolHandlers
        {
            get { return protocolHandlers; }
        }

        public List<Downloader> Downloads
        {
            get { return downloads; }
        }

        public void RegisterProtocolHandler(string protocol, IDownloaderBuilder builder)
        {
            protocolHandlers[protocol] = builder;
        }

        /// <summary>
        /// A URL with no registered scheme still gets a Downloader, which ends with an error when
        /// started.
        /// </summary>
        public Downloader Add(string uri, string localFile, int segmentCount, bool autoStart)
        {
            IDownloaderBuilder builder = null;
            Uri parsed;
            if (Uri.TryCreate(uri, UriKind.Absolute, out parsed))
                protocolHandlers.TryGetValue(parsed.Scheme, out builder);
            Downloader downloader = builder != null
                ? builder.Build(uri, localFile, segmentCount)
                : new Downloader(uri, localFile, segmentCount);
            downloader.StateChanged += new EventHandler(downloader_StateChanged);
            lock (downloads)
                downloads.Add(downloader);
            if (autoStart)
                downloader.Start();
            return downloader;
        }

        public void Remove(Downloader downloader)
        {
            downloader.Stop();
            lock (downloads)
                downloads.Remove(downloader);
        }

        private void downloader_StateChanged(object sender, EventArgs e)
        {
            Downloader downloader = (Downloader)sender;
            if (downloader.State == DownloaderState.Ended && DownloadEnded != null)
                DownloadEnded(this, new DownloaderEventArgs(downloader));
        }
    }
}
