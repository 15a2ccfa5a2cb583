/*
 * Declares two download-completion delegates and their argument classes, each carrying an
 * exception and an image index. The two argument classes have identical fields. Their
 * parameterless constructors leave exception null and imageIndex zero.
 */
using System;

namespace AlriFen.Extension
{
    public delegate void DownloadCompleteEvent(object sender, DownloadComleteEventArgs e);

    /// <summary>
    /// Unlike DownloadCompleteEvent, this delegate types its sender as IImageDownloaderCollection.
    /// </summary>
    public delegate void DownloadCompleteForOneItemEvent(IImageDownloaderCollection sender, DownloadCompleteForOneItemEventArgs e);

    public class DownloadCompleteForOneItemEventArgs : EventArgs
    {
        public Exception exception;
        public int imageIndex;

        public DownloadCompleteForOneItemEventArgs()
        {
        }

        public DownloadCompleteForOneItemEventArgs(Exception e, int i)
        {
            exception = e;
            imageIndex = i;
        }
    }

    public class DownloadComleteEventArgs : EventArgs
    {
        public Exception exception;
        public int imageIndex;

        public DownloadComleteEventArgs()
        {
        }

        public DownloadComleteEventArgs(Exception e, int i)
        {
            exception = e;
            imageIndex = i;
        }
    }
}
