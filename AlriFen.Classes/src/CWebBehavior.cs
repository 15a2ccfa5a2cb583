using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Net;
using System.Xml;
using System.Windows.Forms;

namespace AlriFen.Classes
{
	/// <summary>
	/// A collection of all web behaviors
	/// </summary>
	/// <example>
	/// CWebBehavior wb = CommonFunctions.CurrentFrmAlriFen.WebBehaviors.Find("Apple.com");
	/// CommonFunctions.CurrentFrmAlriFen.CurrentPageBehavior = wb;
	/// </example>
	public class CWebBehaviorCollection : Collection<CWebBehavior>
	{
		/// <summary>
		/// Matches on UserFriendlyName with case-sensitive equality and returns the first match, or
		/// null.
		/// </summary>
		public CWebBehavior Find(string _strName)
		{
			foreach (CWebBehavior _obj in this)
			{
				if (_obj.UserFriendlyName == _strName) return _obj;
			}
			return null;
		}
	}

	/// <summary>
	/// Encapsulation for all procedures to be done while working with databank
	/// </summary>
	public abstract class CWebBehavior
	{
        public abstract string GetRssFile();

        /// <summary>
        /// Gets the directory to sources saved in resources
        /// </summary>
        /// <returns>Soouces directory</returns>
        public abstract string GetSourceDir();

        /// <summary>
        /// Retrieves the file url for RSSFeed file for editing
        /// </summary>
        /// <returns>local rssfeed file uri</returns>
        public abstract string GetRssFeedFileUrl();

        public abstract string GetCacheFile();

        public abstract string GetDeletedsFolder();

        public abstract string GetDownloadedsFolder();
		
		public abstract void OnDownloadFileCompleted(object sender, AsyncCompletedEventArgs e);

		/// <summary>
		/// Handles when a toolbar button clicked and what should be shown
		/// </summary>
		/// <param name="tr">Behavior parent node clicked</param>
		public abstract void OnToolBarClick(TreeNode tr);

        public abstract void Refresh();
		
		public abstract void Search();

		public abstract void ArrangeToolbar();

		public abstract void SetLanguage();
        
        public abstract string GetTypeName();

        /// <summary>
		/// This attrib is set upon construction and used to differentiate between Behaviors (should be unique)
		/// </summary>
		public abstract string UserFriendlyName { get; set; }

		/// <summary>
		/// This attrib contains general information about deserving behavior for example Trailers / Samples / Soundtracks
		/// </summary>
		public abstract string CurrentPageTypeName { get; set; }

		/// <summary>
		/// Retrieves movie folder for current behavior (implementation specific)
		/// </summary>
		/// <returns></returns>
		public abstract string GetMovieFolder();

		/// <summary>
		/// Retrieves cache folder for current behavior (implementation specific)
		/// </summary>
		/// <returns></returns>
		public abstract string GetCacheFolder();

		/// <summary>
		/// Retrieves temp folder for current behavior (implementation specific)
		/// </summary>
		/// <returns></returns>
		public abstract string GetTempFolder();

		public abstract string AckquireLink(string url);

		public abstract string AckquireLink(Trailer t);

		/// <summary>
		/// Associates webclient with correct authontication and encodings
		/// </summary>
		/// <param name="wcCheck"></param>
		public abstract void ArrangeWebClient(WebClient wcCheck);

		public abstract void Play();

		public abstract void RetrieveClip(Trailer t, XmlNode def);

		#region Extra Data related Members

		private object _objExtraData;
		public object ExtraData
		{
			get { return _objExtraData; }
			set { _objExtraData = value; }
		}

		#endregion

		/// <summary>
		/// static attrib to hold the current behavior owner
		/// </summary>
		private static CWebBehavior _CurrentBehavior;

		/// <summary>
		/// Process-wide current behaviour; Trailer(XmlNode) depends on it for RSS items.
		/// </summary>
		public static CWebBehavior CurrentBehavior
		{
			get { return _CurrentBehavior; }
			set { _CurrentBehavior = value; }
		}

		private TrailerCollection parentCollection;
		public TrailerCollection ParentCollection
		{
			get { return parentCollection; } 
			set { parentCollection = value; }
		}

		private int movieCount = 0;
		public int MovieCount
		{
			get { return movieCount; } 
			set { movieCount = value; }
		}

		private int currentFirst = 0;
		public int CurrentFirst
		{
			get { return currentFirst; } 
			set { currentFirst = value; }
		}

		private int currentLast = 0;
		public int CurrentLast
		{
			get { return currentLast; } 
			set { currentLast = value; }
		}

		public delegate void PagesEventDelegate(int count, int currentFirst, int currentLast);


		private string searchString = "";
		public string SearchString
		{
			get { return searchString; } 
			set { searchString = value; }
		}

		private int currentPage = 1;
		public int CurrentPage
		{
			get { return currentPage; } 
			set { currentPage = value; }
		}

		private int pageSize = 1;
		public int PageSize
		{
			get { return pageSize; } 
			set { pageSize = value; }
		}


		public PagesEventDelegate OnPagesGot;


		#region Event Specific Members
		public delegate void LinkAckquireDelegate(object sender, LinkGotEventArgs e);
		public LinkAckquireDelegate OnLinkGot;
		public class LinkGotEventArgs : EventArgs
		{
			public string link;
			public string name;
			public LinkGotEventArgs()
			{}
			public LinkGotEventArgs(string url, string name)
			{
				this.link = url;
				this.name = name;
			}
		}
		#endregion

		#region Game Lists Events
		public delegate void ImageGotDelegate(object sender, ImageGotEventArgs e);
		public ImageGotDelegate OnImageGot;

		public delegate void CollectionGetCompletedEvent(object sender, AsyncCompletedEventArgs e);
		public CollectionGetCompletedEvent OnCollectionGetCompleted;
		public class ImageGotEventArgs : EventArgs
		{
			public Trailer trailer;
			public ImageGotEventArgs()
			{}
			public ImageGotEventArgs(Trailer tr)
			{
				this.trailer = tr;
			}
		}
		#endregion


		public abstract void GetImage(Trailer t);

		public abstract void CancelImageGet();

		public abstract string[] RSSFeeds { get; set; }
	}
}
