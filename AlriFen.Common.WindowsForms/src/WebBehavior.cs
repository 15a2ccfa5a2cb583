using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using AlriFen.Events;
using AlriFen.Extension;
using AlriFen.Localization;
using AlriFen.Common.WindowsForms.UI;
using System.Net;
using System.ComponentModel;

namespace AlriFen.Common.WindowsForms
{
    /// <summary>
    /// WebBehavior class introduces a template for a 
    /// web gathering application. It essentialy, ochestrates
    /// the collection of data from specified web page and
    /// produces a user friendly TrailerCollection. IWebBehavior
    /// interface introduces the most prominent functions that
    /// AlriFen main application uses. Therefore any programmer
    /// can free (sort of) develop a Behavior for their AlriFen
    /// Application.
    /// </summary>
    public abstract class WebBehavior : IWebBehavior
    {

        /// <summary>
        /// The constructor creates the movie, cache and temp folders before loading any list, so
        /// the abstract folder getters are called from the base constructor and run before a
        /// derived constructor body has set any fields.
        /// </summary>
        public WebBehavior()
        {
            
            /* Check for directory existance */
            if (!Directory.Exists(GetMovieFolder()))
                Directory.CreateDirectory(GetMovieFolder());
            // Creating the folders here lets the cache file and list files below be found and
            // later saved without each caller checking the folder first.
            if (!Directory.Exists(GetCacheFolder()))
                Directory.CreateDirectory(GetCacheFolder());
            if(!Directory.Exists(GetTempFolder()))
                Directory.CreateDirectory(GetTempFolder());

            //_DeletedTrailers is for keeping the data for deleted items
            DeletedTrailers = new TrailerCollection(this, GetDeletedsFolder());
            //_DownloadedTrailers is for keeping the data for downloaded items
            DownloadedTrailers = new TrailerCollection(this, GetDownloadedsFolder());
			// The cache is read from a single file, unlike the deleted and downloaded lists which
			// are built from the folder paths; a missing file leaves the collection empty.
			theCache = new TrailerCollection(this, GetCacheFile()); 

            
        }

        /// <summary>
        /// This collection is contained all deleted trailers
        /// </summary>
        private ITrailerCollection _DeletedTrailers;

        /// <summary>
        /// Get or set DeletedTrailers collection
        /// </summary>
        public ITrailerCollection DeletedTrailers
        {
            get { return _DeletedTrailers; }
            set { _DeletedTrailers = value; }
        }

        /// <summary>
        /// This collection is contained all downloaded trailers
        /// </summary>
        private ITrailerCollection _DownloadedTrailers;

        /// <summary>
        /// Get or set Downloaded Trailers collection
        /// </summary>
        public ITrailerCollection DownloadedTrailers
        {
            get { return _DownloadedTrailers; }
            set { _DownloadedTrailers = value; }
        }


        /// <summary>
        /// This collection is contained all items in Cache file
        /// </summary>
        private ITrailerCollection _theCache;

        /// <summary>
        /// Get or set  Cache TrailerCollection
        /// </summary>
        public ITrailerCollection theCache
        {
            get { return _theCache; }
            set { _theCache = value; }
        }


        /// <summary>
        /// ExtraData is untyped, so each override must cast it to whatever its own behavior stored.
        /// </summary>
        private object _objExtraData;
        /// <summary>
        /// Using this you can enter any object and in "override"
        /// methods, you can retrieve it and manipulate it. 
        /// Mainly used to set/get the proxy or password to access
        /// the web
        /// </summary>
        public object ExtraData
        {
            get { return _objExtraData; }
            set { _objExtraData = value; }
        }

        #region Virtual/Abstract Members
        /// <summary>
        /// This method returns the file name that the trailers will be downloaded to in the source_dir
        /// </summary>
        /// <returns>File Name</returns>
        public abstract string GetRssFile();

        /// <summary>
        /// Each trailer made here gets its own empty collection owned by this behavior, not one of
        /// the shared lists.
        /// </summary>
        public virtual ITrailer CreateTrailer()
        {
            return new Trailer(new TrailerCollection(this));
        }

        /// <summary>
        /// This method returns the source folder which the trailers will be downloaded to
        /// </summary>
        /// <returns>Source Folder Name</returns>
        public abstract string GetSourceDir();

        /// <summary>
        /// The method returns the feed file to get trailers.
        /// </summary>
        /// <returns></returns>
        public abstract string GetRssFeedFileUrl();

        /// <summary>
        /// The method returns the Deleted Items folder to get syc.
        /// </summary>
        /// <returns></returns>
        public abstract string GetDeletedsFolder();

        /// <summary>
        /// The method returns the Deleted Items folder to get downloaded.
        /// </summary>
        /// <returns></returns>
        public abstract string GetDownloadedsFolder();

        /// <summary>
        /// The application assumes you have a TrailerCollection (see TrailerCollection.cs).
        /// A TrailerCollection is synchronously seeked for any change just after each change
        /// in the TrailerCollection. In other words, if you didn`t download a source file to the
        /// computer, it fetches it from the web. WHY? Because, it will further provides a "Reload"
        /// functionality.
        /// 
        /// Anyway, this event fires just while the source file is downloaded. Therefore this is
        /// overridable for you to check anything with the trailers were downloaded.
        /// </summary>
        /// <param name="sender">object sent. If WebClient is used, a WebClient is sent</param>
        /// <param name="e">Event Arguments</param>
        public abstract void OnPageLoadCompleted(object sender, AsyncCompletedEventArgs e);

        /// <summary>
        /// Returns fresh download link from web or null if there is no link to get
        /// </summary>
        /// <returns>Url to download trailer</returns>
        public abstract string AckquireLink(string url);
        /// <summary>
        /// Returns fresh download link from web or null if there is no link to get
        /// </summary>
        /// <returns>Url to download trailer</returns>
        public abstract string AckquireLink(ITrailer t);


        /// <summary>
        /// Before WebClient makes, a call, this method
        /// is being called. So, any setting that a programmer wants
        /// to made can be done within this method.
        /// </summary>
        public abstract void ArrangeWebClient(WebClient wcCheck);
        /// <summary>
        /// some websites cannot produce a direct link. AlriFen will do its best
        /// to acquire a link for these trailers. So you should overrite this method
        /// where appropriate too.
        /// </summary>
        /// <param name="t">Trailer to be checked/get Local file name</param>
        public abstract void RetrieveClip(ITrailer t, XmlNode def);


        /// <summary>
        /// This method makes it possible to download the image.
        /// All downloading functionalities is stopped prior to call this.
        /// </summary>
        /// <param name="t"></param>
        public abstract void GetImage(ITrailer t);
        
        /// <summary>
        /// This method stops download image thread. It is called after the 
        /// trailer manager wants to get an image from the web.
        /// </summary>
        public abstract void CancelImageGet();

        /// <summary>
        /// This method is for selective filtering of web pages. If one web page does not belongs to this web source, this method returns
        /// false, so AlriFen will not try to download it. This method can not determine if the Url is a valid proper Url to download or not,
        /// it only determines if the Url is beloong to this WebBehavior template, and it`s LinkExtractor.
        /// </summary>
        /// <param name="_strURL">String URL to check</param>
        /// <returns>True: Can manage the URL False: Can not manage the URL</returns>
        public abstract bool CanYouManageThisLink(string _strURL);

        /// <summary>
        /// This method allows to write a feed file to this behaviour
        /// The default one returns only null. You should override this method.
        /// </summary>
        /// <returns>array of string feed names</returns>
        public abstract string[] RSSFeeds { get; set; }

        /// <summary>
        /// Derived behaviors convert feed names between the stored form and the form used for
        /// requests; the two methods are expected to undo each other.
        /// </summary>
        public abstract string GetSafeRssFeed(string Feed);

        public abstract string GetUnSafeRssFeed(string Feed);
        #endregion

        private int movieCount;
        public int MovieCount
        {
            get { return movieCount; }
            set { movieCount = value; }
        }
        /// <summary>
        /// CurrentFirst and CurrentLast are 1-based item positions of the shown page; Refresh sets
        /// them only for the file-backed lists.
        /// </summary>
        private int currentFirst;
        public int CurrentFirst
        {
            get { return currentFirst; }
            set { currentFirst = value; }
        }

        /// <summary>
        /// ParentCollection is not stored here; it reads and replaces the trailer list of the
        /// current listing form, so assigning it swaps what the form shows.
        /// </summary>
        public ITrailerCollection ParentCollection
        {
            get { return AvailableExtentions.CurrentFrmListing.Trailers; }
            set { AvailableExtentions.CurrentFrmListing.Trailers = value; }
        }
        
        private int currentLast;
        public int CurrentLast
        {
            get { return currentLast; }
            set { currentLast = value; }
        }

        private string searchString = "";
        public string SearchString
        {
            get { return searchString; }
            set { searchString = value; }
        }
        
        /// <summary>
        /// Pages start at 1; Refresh derives the first item as (CurrentPage - 1) * 20 + 1.
        /// </summary>
        private int currentPage = 1;
        public int CurrentPage
        {
            get { return currentPage; }
            set { currentPage = value; }
        }
        
        /// <summary>
        /// PageSize stays 1 until Refresh serves a file-backed list, which sets it to 20.
        /// </summary>
        private int pageSize = 1;
        public int PageSize
        {
            get { return pageSize; }
            set { pageSize = value; }
        }

        /// <summary>
        /// This function sets the specified page name as the current page.
        /// </summary>
        /// <param name="_strPage"></param>
        /// <returns></returns>
        public virtual bool PageExists(string _strPage)
        {
            // Only the setter of the abstract CurrentPageTypeName can fail here, so a derived
            // behavior rejects an unsupported page by throwing from that setter.
            try
            {
                CurrentPageTypeName = _strPage;//set the page name
                return true;//it supports this page.
            }
            catch
            {//it DOES NOT support this page
                return false;
            }
        }

        /// <summary>
        /// This function provides navigation over paged results with synchronous state (not with async state, yet)
        /// </summary>
        public virtual void Refresh()
        {
            // CACHE, DELETED and DOWNLOADED are served from lists already in memory; any other
            // page name goes to the web through the download dialog.
            if(CurrentPageTypeName != "CACHE" && !(CurrentPageTypeName =="DELETED") && !(CurrentPageTypeName == "DOWNLOADED"))
            {//Not a file, so an http request will be established...
				
				if(CurrentPageTypeName =="SEARCH")//if it is searhing action, get the text and do it...
                    SearchString = AvailableExtentions.CurrentFrmListing.TxtSearch.Text;
				
                // The shown list, the queued image downloads and the image list are cleared
                // together so stale thumbnails cannot land on new rows by index.
                ParentCollection.Items.Clear();//clear the list for new items
				AvailableExtentions.CurrentFrmListing.Imagedownloaderlist.Clear();
                AvailableExtentions.CurrentFrmListing.ImageList1.Images.Clear();
                
                // The clearing above still happens for an empty search, so the list is left empty
                // rather than showing the previous results.
                if(CurrentPageTypeName =="SEARCH" && SearchString != null && SearchString.Trim() =="")//if there is no word is typed for search, exit this method
					return;

                using (DownloadTrailers d = new DownloadTrailers(ParentCollection))//Arrange our new trailer collection
                    d.ShowDialog();//show the dialog to download content
            }
            else// if it is a file, get the trailers from the file
            {
                // A fresh collection replaces the form's list so the stored cache, deleted or
                // downloaded list is only read from, never altered by paging.
                ParentCollection = new TrailerCollection(this);
                ITrailerCollection tl = CurrentPageTypeName == "CACHE" ? theCache : (CurrentPageTypeName == "DELETED" ? DeletedTrailers : DownloadedTrailers);//it is a file
                SearchString = AvailableExtentions.CurrentFrmListing.TxtSearch.Text;//get searching text from the form

                // The check uses the field, which the property setter above has just assigned, so
                // both hold the same text.
                if (!string.IsNullOrEmpty(searchString))//if its not empty...
                {
                    TrailerCollection ic = new TrailerCollection(this);//create a new one

                    // A trailer whose fields miss is added once if any of its links match, and the
                    // remaining links are not checked.
                    foreach (Trailer t in tl.Items)//look at each item in the collection
                    {//if met by anything, add it
                        if (
                            Localization.Utility.DoesStringContains(t.Author, searchString) ||
                            Localization.Utility.DoesStringContains(t.Category, searchString) ||
                            Localization.Utility.DoesStringContains(t.Credit, searchString) ||
                            Localization.Utility.DoesStringContains(t.Description, searchString) ||
                            Localization.Utility.DoesStringContains(t.Image, searchString) ||
                            Localization.Utility.DoesStringContains(t.Local, searchString) ||
                            Localization.Utility.DoesStringContains(t.Name, searchString) ||
                            Localization.Utility.DoesStringContains(t.PubDate, searchString) ||
                            Localization.Utility.DoesStringContains(t.Url, searchString))
                            ic.Items.Add(t);
                        else
                            foreach (object tsl in t.Links)//lets try to search into links also
                                if ((tsl is string) && (Localization.Utility.DoesStringContains(tsl.ToString(), searchString)))
                                { ic.Items.Add(t); break; }
                                else if ((tsl is LinkStruct) && ((Localization.Utility.DoesStringContains(((LinkStruct)tsl).Ext, searchString) || Localization.Utility.DoesStringContains(((LinkStruct)tsl).Link, searchString) || Localization.Utility.DoesStringContains(((LinkStruct)tsl).Name, searchString))))
                                { ic.Items.Add(t); break; }
                    }
                    tl = ic;//assign the newly produced one
                }

                // Pages are fixed at 20 items here regardless of any PageSize set before.
                PageSize = 20;
                MovieCount = tl.Items.Count;
                CurrentFirst = (currentPage - 1) * PageSize + 1;

                // If the page is past the end, for example page 5 of 45 items gives first item 81,
                // step back until page 3 gives first item 41; an empty list keeps the page as is.
                while (MovieCount != 0 && currentFirst > MovieCount)
                {
                    currentPage --;
                    currentFirst = (currentPage - 1) * PageSize + 1;
                }    

                // CurrentLast is reported as first + 19 even when fewer items remain, e.g. 41 to
                // 60 for 45 items; the copy loop below stops at the real count.
                currentLast = currentFirst + PageSize - 1;

                for (int i= currentFirst -1; i < tl.Items.Count && i < currentLast; i++ )
                    ParentCollection.Items.Add(tl.Items[i]);

                // Listeners get the total, first and last positions so they can show the paging
                // state.
                BehaviourEvents.OnPagingCompleted(this, new PagingCompletedEventArgs(MovieCount, currentFirst, currentLast, null));
            }
        }

        /// <summary>
        /// This function starts the searching routine..
        /// </summary>
        public virtual void Search()
        {
			// Whitespace-only text counts as empty.
			if(AvailableExtentions.CurrentFrmListing.TxtSearch.Text.Trim() !="")//if the search text field is not empty
            {
                // For file-backed lists the page name is kept, because Refresh filters those lists
                // by the search text itself.
                if (!(CurrentPageTypeName == "CACHE") &&!(CurrentPageTypeName =="DELETED") && !(CurrentPageTypeName =="DOWNLOADED")) //if the currentPageName is not a file
                    CurrentPageTypeName = "SEARCH";//sets the behavior to search, so the refresh method will go on with it.
				
				Refresh();//carry on. All other methosds will behave accordingly
			}
            else
            {
                // An empty search on a web page only shows a message, while on a file-backed list
                // it refreshes and so shows the unfiltered list.
                if (!(CurrentPageTypeName == "CACHE") && !(CurrentPageTypeName == "DELETED") && !(CurrentPageTypeName == "DOWNLOADED")) //if the currentPageName is not a file
                    MessageBox.Show((Form)AvailableExtentions.CurrentFrmListing, LanguageDictionary.Instance.GetTranslationFromKey("127"));//else means if the searchpage is searching but no word is entered...
                else
                    Refresh();
			}
		}

        public abstract ITreeNode[] ArrangeToolbar();
        public abstract void OnToolBarClick(ITreeNode tr);
        public abstract string GetTypeName();
        public abstract string CurrentPageTypeName { get; set; }
        public abstract string UserFriendlyName { get; set; }
        public abstract string GetMovieFolder();
        public abstract string GetCacheFolder();
        public abstract string GetCacheFile();
        public abstract string GetTempFolder();
        /// <summary>
        /// The user-friendly name is what list boxes and combo boxes display for this behavior.
        /// </summary>
        public override string ToString()
        {
            return UserFriendlyName;
        }
    }
}
