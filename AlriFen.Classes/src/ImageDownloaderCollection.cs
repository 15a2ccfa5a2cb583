using System;
using System.Collections;
using Thumb;

namespace AlriFen.Classes
{
	/// <summary>
	/// A class for thumb holder and downloader
	/// </summary>
	public class ImageDownloaderCollection
	{
		/// <summary>
		/// array of ImageDownloader
		/// </summary>
		public ArrayList items;

		public ImageDownloaderCollection()
		{
			items = new ArrayList();
		}

		/// <summary>
		/// clear all thumbs from the thumb cache
		/// </summary>
		public void Clear()
		{
			// Only the image currently downloading is cancelled; the rest have not started yet.
			if (currentWorkingPicture < items.Count)
				((ImageDownloader)items[currentWorkingPicture]).Cancel();
			currentWorkingPicture = 0;
			items.Clear();
		}

		/// <summary>
		/// Adds an ImageDownloader instance to the list <br />
		/// Not allowed to add an item that has same url but differt index
		/// </summary>
		public void Add(ImageDownloader tr)
		{
			int i;
			bool exists = false;
			for(i=0; i < items.Count; i++)
			{
				ImageDownloader id = (ImageDownloader)items[i];
				if (id.ImageUrl != null && id.ImageUrl.Trim() != "" && id.ImageUrl == tr.ImageUrl)
					if (tr.Trailer.url == id.Trailer.url)
					{
						exists = true;
						break;
					}
			}
			if (!exists)
			{
				tr.DownloadComplete += new ImageDownloader.DownloadCompleteEvent(ImageDownloadCompleted);
				items.Add(tr);
			}
		}

		public void Add(string ImageUrl, int ImageIndex, Trailer t)
		{
			Add(new ImageDownloader(ImageUrl, ImageIndex, t));
		}

		private int currentWorkingPicture = 0;

		/// <summary>
		/// handles async image downloader and continues downloading the next image until all are downloaded
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void ImageDownloadCompleted(object sender, ImageDownloader.DownloadComleteEventArgs e)
		{
			currentWorkingPicture++;
			DownloadCompleteForOneItem(this, new DownloadCompleteForOneItemEventArgs(e.exception, e.imageIndex));
			if (currentWorkingPicture < items.Count)
				Start(currentWorkingPicture);
		}

		/// <summary>
		/// Starts downloading thumbs
		/// </summary>
		public void Start()
		{
			try
			{
				Start(currentWorkingPicture);
			}
			catch
			{
				// If starting one item throws, it is skipped once; a second failure in a row
				// propagates out of this method.
				currentWorkingPicture++;
				Start(currentWorkingPicture);
			}
		}

		/// <summary>
		/// Starts downloading a particular index in the items arraylist (queue)
		/// </summary>
		/// <param name="which"></param>
		public void Start(int which)
		{
			// An index past the end is ignored, which is how the queue stops.
			if (which < items.Count)
				((ImageDownloader)items[which]).StartDownload();
		}

		public class DownloadCompleteForOneItemEventArgs : EventArgs
		{
		    public Exception exception;
			/// <summary>
			/// index of the image in the ArrayList (queue)
			/// </summary>
			public int imageIndex;
			public DownloadCompleteForOneItemEventArgs()
			{}

			public DownloadCompleteForOneItemEventArgs(Exception e, int i)
			{
				exception = e;
				imageIndex = i;
			}
		}

		public delegate void DownloadCompleteForOneItemEvent(object sender, DownloadCompleteForOneItemEventArgs e);
		public event DownloadCompleteForOneItemEvent DownloadCompleteForOneItem;
	}
}
