using System;
using System.ComponentModel;
using AlriFen.Extension;
using System.Net;
using AlriFen.Events;
using System.IO;

namespace AlriFen.Common.WindowsForms
{
    /// <summary>
    /// Each instance hooks the static BehaviourEvents.ImageGot in its constructor, so it stays
    /// reachable through that event until Dispose unhooks it, as ImageDownloaderCollection.Clear
    /// does for its items.
    /// </summary>
    public class ImageDownloader : IImageDownloader, IDisposable
    {
        DownloadCompleteEvent downloadCompleteHandlers;
        /// <summary>
        /// Event raised when the downloading of the item is finished, wether successfull or error
        /// </summary>
        public event DownloadCompleteEvent DownloadComplete
        {
            add
            {
                downloadCompleteHandlers+= value;
            }
            remove
            {
                downloadCompleteHandlers-= value;
            }
        }

        private string ImageSavePath = "";

        private string imageUrl = "";
        /// <summary>
        /// Thumbnail of the item
        /// </summary>
        public string ImageUrl
        {
            get { return imageUrl; }
            set { imageUrl = value; }
        }
        /// <summary>
        /// WebClient responsible for downloading the thumbnail image
        /// </summary>
        WebClient wcCheck;
        /// <summary>
        /// Proxy configured for downloading the thumbnail image
        /// </summary>
        WebProxy myProxy;
        /// <summary>
        /// The item where the thumbnail is related to
        /// </summary>
        ITrailer trailer;
        /// <summary>
        /// Item where the thumbnail is related to
        /// </summary>
        public ITrailer Trailer
        {
            get { return trailer; }
            set { trailer = value; }
        }
        /// <summary>
        /// Return if the operation of downloading is completed (wether successfull or error)
        /// </summary>
        bool downloadCompleted;
        /// <summary>
        /// Return if the operation of downloading is completed (wether successfull or error)
        /// </summary>
        public bool DownloadCompleted
        {
            get { return downloadCompleted; }
            set {}
        }
        /// <summary>
        /// Index of the item in the collection group
        /// </summary>
        int imageIndex = -1;
        /// <summary>
        /// Get or set the index of the associated item in the parent collection
        /// </summary>
        public int ImageIndex
        {
            get { return imageIndex; }
            set { imageIndex = value; }
        }

        /// <summary>
        /// Constructor of ImageDownloader
        /// </summary>
        public ImageDownloader ()
        {
            BehaviourEvents.ImageGot +=new ImageGotEventHandler(OnImagesGotFromBehavior);
        }

        public void Dispose()
        {
            // A new delegate over the same instance method compares equal to the one added, so
            // this unhooks it.
            BehaviourEvents.ImageGot -= new ImageGotEventHandler(OnImagesGotFromBehavior);
        }

        /// <summary>
        /// Constructor of ImageDownloader
        /// </summary>
        /// <param name="sender">Item refering to the image that will be downloaded</param>
        public ImageDownloader(IImageDownloaderCollection sender)
            : this()
        {
            _Container = sender;
            // Needs sender, its Container and its WebBehavior to be non-null, or construction
            // throws.
            ImageSavePath = Container.Container.WebBehavior.GetCacheFolder();
        }

        private void CheckDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
        }

        /// <summary>
        /// Constructor of ImageDownloader
        /// </summary>
        /// <param name="sender">Item refering to the image that will be downloaded</param>
        /// <param name="imageUrl">URL of the downloaded thumbnail image</param>
        /// <param name="index">Index of thumbnail in the parent collection group</param>
        public ImageDownloader(IImageDownloaderCollection sender, string imageUrl, int index, ITrailer t)
            : this(sender)
        {
            ImageUrl = imageUrl;
            imageIndex = index;
            Trailer = t;
        }
        /// <summary>
        /// Release the instance of webClient used
        /// </summary>
        private void DisposeWebClient()
        {
            if (wcCheck != null)
            {
                wcCheck.CancelAsync();
                wcCheck.Dispose();
                wcCheck = null;
            }
        }

        /// <summary>
        /// Downloading operation has been completed, handle the event
        /// </summary>
        /// <param name="sender">The item that send the event</param>
        /// <param name="e">Complete information related to the complete event</param>
        private void CheckDownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Set before anything else so callers polling DownloadCompleted see the end state even
            // if a handler below throws.
            downloadCompleted = true;
            DisposeWebClient();
            if (e.Cancelled || e.Error != null)
            {
                try
                {
                    // Both cache names are deleted because a failed or cancelled download may
                    // leave a partial file. File.Delete does not throw when the file is absent.
                    File.Delete(ImageSavePath + "/" + FileSystem.StablizeFileName(ImageUrl));
                    File.Delete(ImageSavePath + "/" + FileSystem.StablizeFileName(ImageUrl.GetHashCode().ToString()) + ".jpg");
                }
                catch (Exception ee)
                {
                    SystemEvents.OnErrorRaised(this, new ErrornousEventArgs(ee, "Cannot delete image :" + ImageUrl + "\n\n" + Trailer.Container.WebBehavior.UserFriendlyName + "\n\n" + Trailer.Container.CollectionGenerator + "\n\n" + Trailer.Container.CollectionLink + "\n\n" + Trailer.Container.CollectionTitle + "\n\n" + Trailer.Container.CollectionDescription));
                }
                finally
                {
                    // Runs whether or not the deletion failed. On cancellation e.Error is null, so
                    // the error is still reported with a null exception.
                    SystemEvents.OnErrorRaised(this, new ErrornousEventArgs(e.Error, "Error when downloading image :" + ImageUrl + "\n\n" + Trailer.Container.WebBehavior.UserFriendlyName + "\n\n" + Trailer.Container.CollectionGenerator + "\n\n" + Trailer.Container.CollectionLink + "\n\n" + Trailer.Container.CollectionTitle + "\n\n" + Trailer.Container.CollectionDescription));
                }
            }
            if (downloadCompleteHandlers != null)
            {
                // Handlers are raised on failure as well as success. The error argument tells them
                // apart.
                downloadCompleteHandlers(this, new DownloadComleteEventArgs(e.Error, imageIndex));
            }
        }

        /// <summary>
        /// Stop the download operation
        /// </summary>
        public virtual void Cancel()
        {
            if (wcCheck != null)
                wcCheck.CancelAsync();
        }

        public string SafeImageUrl
        {
            get
            {
                    // The download address always goes through the behavior's GetSafeRssFeed,
                    // never the raw ImageUrl.
                    return Trailer.Container.WebBehavior.GetSafeRssFeed (imageUrl );
            }
        }

        /// <summary>
        /// Download the thumbnail
        /// </summary>
        public void StartDownload()
        {
            try
            {
                if (ImageUrl != null && ImageUrl != "")
                {
                    downloadCompleted = false;
                    // The first cache name comes from the URL itself. The fallback uses the URL's
                    // hash code, which the .NET Framework keeps the same across runs but which two
                    // URLs can share.
                    string localImageFile = Container.Container.WebBehavior.GetCacheFolder() + "/" + FileSystem.StablizeFileName(ImageUrl);
                    bool useLocalHash = true;
                    if (File.Exists(localImageFile))
                    {
                        useLocalHash = false;
                    }
                    else
                    {
                        localImageFile = ImageSavePath + "/" + FileSystem.StablizeFileName(ImageUrl.GetHashCode().ToString()) + ".jpg";
                    }
                    if (File.Exists(localImageFile))
                    {
                        try
                        {
                            // The bitmap is only opened to prove the cached file decodes. A
                            // truncated or corrupt file throws, and the image is downloaded again
                            // over it.
                            using (System.Drawing.Bitmap originalBitmap = new System.Drawing.Bitmap(localImageFile))
                            {
                            }
                            useLocalHash = false;
                        }
                        catch
                        {
                            useLocalHash = true;
                        }
                    }
                    else
                    {
                        useLocalHash = true;
                    }
                    if (useLocalHash)
                    {
                        wcCheck = new WebClient();
                        wcCheck.DownloadFileCompleted += new AsyncCompletedEventHandler(CheckDownloadFileCompleted);
                        wcCheck.DownloadProgressChanged += new DownloadProgressChangedEventHandler(CheckDownloadProgressChanged);
                        SystemEvents.OnArrangeAuthontication(wcCheck, myProxy);
                        if (!ImageUrl.Trim().StartsWith("http://", StringComparison.OrdinalIgnoreCase) && !ImageUrl.Trim().StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                        {
                            ImageUrl = "http://video.google.com/" + ImageUrl;
                        }
                        // Completion is reported later by CheckDownloadFileCompleted. The file
                        // goes to the hash path unless the URL-named file already existed.
                        wcCheck.DownloadFileAsync(new Uri(SafeImageUrl), localImageFile);
                    }
                    else
                    {
                        downloadCompleted = true;
                        DisposeWebClient();
                        if (downloadCompleteHandlers != null)
                        {
                            // A valid cached file completes synchronously, so handlers may run
                            // before StartDownload returns.
                            downloadCompleteHandlers(this, new DownloadComleteEventArgs(null, imageIndex));
                        }
                    }
                }
                else
                {
                    // With no URL, the behavior is asked to find the image. The answer comes back
                    // through OnImagesGotFromBehavior, which restarts the download. imageIndex
                    // must be a valid index here, or the catch below reports the error.
                    Container.Container.WebBehavior.GetImage(Container.Container.WebBehavior.ParentCollection .Items [imageIndex]);
                }
            }
            catch (Exception e)
            {
                // Trailer details are added to the message only when Trailer and its Container
                // are non-null.
                string details = "";
                if (Trailer != null && Trailer.Container != null)
                    details = "\n\n" + Trailer.Container.WebBehavior.UserFriendlyName + "\n\n" + Trailer.Container.CollectionGenerator + "\n\n" + Trailer.Container.CollectionLink + "\n\n" + Trailer.Container.CollectionTitle + "\n\n" + Trailer.Container.CollectionDescription;
                SystemEvents.OnErrorRaised(this, new ErrornousEventArgs(e, "Error When starting to download image :" + ImageUrl + details));
                downloadCompleted = true;
                DisposeWebClient();
                if (downloadCompleteHandlers != null)
                {
                    downloadCompleteHandlers(this, new DownloadComleteEventArgs(e, imageIndex));
                }
            }
        }

        /// <summary>
        /// Event raised when there is an image or more that got from the items downloading
        /// </summary>
        /// <param name="sender">An image downloader object, which is supposed not to be this</param>
        /// <param name="e">Arguments related to the image get event</param>
        private void OnImagesGotFromBehavior(object sender, ImageGotEventArgs e)
        {
            // Every downloader gets every ImageGot event, so only events for this item's Url are
            // handled. Events without a trailer, or a downloader without one, are ignored.
            if (e.trailer == null || trailer == null || e.trailer.Url != trailer.Url )
                return;
            if (e.trailer != null)
            {
                // A stale index past the end of the list is ignored silently, and no completion is
                // raised.
                if (imageIndex < Container.Container.WebBehavior.ParentCollection.Items.Count)
                {
                    // Only non-empty fields overwrite the item, so blanks in the reply never erase
                    // known values. Each field must be non-null, or Trim throws.
                    if (e.trailer.Author.Trim() != "")
                        Container.Container.WebBehavior.ParentCollection.Items[imageIndex].Author = e.trailer.Author;
                    if (e.trailer.Category.Trim() != "")
                        Container.Container.WebBehavior.ParentCollection.Items[imageIndex].Category = e.trailer.Category;
                    if (e.trailer.Credit.Trim() != "")
                        Container.Container.WebBehavior.ParentCollection.Items[imageIndex].Credit = e.trailer.Credit;
                    if (e.trailer.Description.Trim() != "")
                        Container.Container.WebBehavior.ParentCollection.Items[imageIndex].Description = e.trailer.Description;
                    if (e.trailer.Image.Trim() != "")
                        Container.Container.WebBehavior.ParentCollection.Items[imageIndex].Image = e.trailer.Image;
                    if (e.trailer.Name.Trim() != "")
                        Container.Container.WebBehavior.ParentCollection.Items[imageIndex].Name = e.trailer.Name;
                    if (e.trailer.PubDate.Trim() != "")
                        Container.Container.WebBehavior.ParentCollection.Items[imageIndex].PubDate = e.trailer.PubDate;
                    // Added to the cache on every matching event, with no check for duplicates.
                    e.trailer.Container.WebBehavior.theCache.Add(e.trailer);
                    if (e.trailer.Image != null && e.trailer.Image.Trim () != "")
                    {
                        ImageUrl = e.trailer.Image;
                        // Recursion is bounded: with a non-empty ImageUrl, StartDownload no longer
                        // asks the behavior again.
                        StartDownload();
                    }
                    else
                    {
                        downloadCompleted = true;
                        DisposeWebClient();
                        if (downloadCompleteHandlers != null)
                        {
                            downloadCompleteHandlers(this, new DownloadComleteEventArgs(null, imageIndex));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Extension for ImageDownloader
        /// </summary>
        private IImageDownloaderCollection _Container;
        /// <summary>
        /// Extension for ImageDownloader
        /// </summary>
        public IImageDownloaderCollection Container
        {
            get
            {
                return _Container;
            }
            set
            {
                _Container = value;
            }
        }
    }
}
