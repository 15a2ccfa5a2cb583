using System;
using System.IO;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Net;
using System.Xml;
using AlriFen.Extension;
using AlriFen.Events;
using AlriFen.Localization;
using System.Windows.Forms;

namespace AlriFen.Common.WindowsForms
{
    /// <summary>
    /// this component is used in case of web source in which you cannot take direct link to a
    /// trailer or whatsover from web. this is an underexplored area for a good .Net programmer.
    /// Any source, that returns a Quiktime Stream XML format (QuickTime headquarters Uses this)
    /// you can use a generic LinkExtractor, in which you will not have to rewrite load the xml and
    /// specify category/name/date etc. But "URL", so, you`ll have to write each link extractor per web source.
    /// In this class you can reaquire link when the SourceFile Loaded and you can be able to catch links which
    /// throws "File Not Found" exception because the link expires. And this is crucial, AlriFen will be able to
    /// download them smoothly next time.
    /// </summary>
    public abstract class LinkExtractor : ILinkExtractor
    {
        private IWebBehavior _ParentBehavior;		// our web behavior.
        private LinkStruct linkCatched;
        private ITrailer _trailer;				// Trailer to check whether we can get its url from web. (if so, then parent object needs to be set to non-null)
        protected ArrayList lstLinks= new ArrayList();
        /// <summary>
        /// One WebClient per extractor; its completion and progress handlers are wired once in the
        /// constructor.
        /// </summary>
        protected WebClient wcCheck = new WebClient();			// Web Client Check webClient1 stuff...
        protected WebProxy myProxy;  
        private string urlToGet = "";
        protected bool canceled = false;


        public LinkExtractor()
        {
            this.wcCheck.DownloadFileCompleted += new AsyncCompletedEventHandler(CheckDownloadFileCompleted);
            this.wcCheck.DownloadProgressChanged += new DownloadProgressChangedEventHandler(ArrangeWebProgress);
        }

        public string UrlToGet
        {
            get { return urlToGet; }
            set { urlToGet = value; }
        }

        public IWebBehavior ParentBehavior
        {
            get { return _ParentBehavior; }
            set { _ParentBehavior = value; }
        }
        public LinkStruct LinkCatched
        {
            get 
            {
                // Created lazily from the current Trailer, so setting Trailer after the first read
                // does not change the cached link.
                if (linkCatched == null)
                    linkCatched = new LinkStruct(Trailer);
                return linkCatched;
            }
            set { linkCatched = value; }
        }
        
        public ITrailer Trailer
        {
            get { return _trailer; }
            set { _trailer = value; }
        }

        public abstract void Start(ITrailer t);//Call this method if you are going to catch the link from current url
        public abstract void Start(string strURL);//Call this method if you are going to catch the link from strURL
        public abstract void StartFromTrailerLinks(ITrailer t);

        /// <summary>
        /// Cancel sets the flag before aborting the request, so a completion handler can tell a
        /// cancel from a failure.
        /// </summary>
        public void Cancel()
        {
            canceled = true;
            wcCheck.CancelAsync();
        }

        #region	   "WEB" related event methods
        private void ArrangeWebProgress(object sender, DownloadProgressChangedEventArgs e)
        {
            // Progress at 100 is not reported, leaving the final status to the completion handler.
            if (e.ProgressPercentage < 100)
            {
                SystemEvents.OnSetStatus(this, new SetStatusEventArgs(LanguageDictionary.Instance.GetTranslationFromKey("200"), e.ProgressPercentage));
            }
        }

        public abstract void CheckDownloadFileCompleted(object sender,AsyncCompletedEventArgs e);//Abstract because each source returns a different result.
        #endregion  
        
    }

	/// <summary>
	/// This component is a module of WebBehavior component. It is used to acccomplish image downloading.
	/// Synchronous or thread based csoding.
	/// </summary>
	public class ImageDownloaderCollection : IImageDownloaderCollection
	{
		private ArrayList _items;
		public ArrayList Items
		{
			get{return _items;}
			set{_items=value;}
		}
		public ImageDownloaderCollection()
		{
			Items=new ArrayList();
		}


        private DownloadCompleteForOneItemEvent c;
        public event DownloadCompleteForOneItemEvent DownloadCompleteForOneItem
		{
			// The add and remove accessors are synchronized so subscribers can change from other
			// threads without losing a combined delegate.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				c = (DownloadCompleteForOneItemEvent)System.Delegate.Combine(c, value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				c = (DownloadCompleteForOneItemEvent)System.Delegate.Remove(c, value);
			}
		}

        private int currentWorkingPicture = 0;
        /// <summary>
        /// Clears all work (downloaded, or unstarted, in downloadCollection)
        /// </summary>
        public void Clear()
		{
			// Only the download at the current index can be running, since items are started one
			// after another.
			if(currentWorkingPicture < Items.Count)
				((IImageDownloader)Items[currentWorkingPicture]).Cancel();//cancel the thread accordingly
			currentWorkingPicture=0;//set it to zero for later use
			foreach (object item in Items)
				if (item is IDisposable) ((IDisposable)item).Dispose();//stop it handling ImageGot
			Items.Clear();//clear the collection
		}

		/// <summary>
		/// Add an image Downloader to this collection
		/// </summary>
		/// <param name="tr">The image downloader to be added.</param>
		public void Add(IImageDownloader tr)
		{
			//checks if the item in the collection is already downloaded
			//If it is, then the item is omitted.
			bool blWeHaveItemAlready=false;
			// A queued item matches only on equal image url and equal trailer url; entries with an
			// empty image url are never treated as matches.
			for (int i=0;i<Items.Count;i++)
			{
				IImageDownloader trl=(IImageDownloader)Items[i];
				if (trl.ImageUrl != null && !(trl.ImageUrl.Trim() ==""))
				{
					if ((trl.ImageUrl == tr.ImageUrl) && (tr.Trailer.Url == trl.Trailer.Url))
					{
						blWeHaveItemAlready=true;
						break;
					}
					else
						continue;
				}
			}

            if (!blWeHaveItemAlready )//if not, add this item and assign the event
            {
                // The completion handler is attached only to items that are really queued, so
                // duplicates never advance the index.
                tr.DownloadComplete += new DownloadCompleteEvent(ImageDownloadCompleted);
                Items.Add(tr);
            }
            else if (tr is IDisposable)
                ((IDisposable)tr).Dispose();//a dropped duplicate stops handling ImageGot
        }
        private ITrailerCollection _Container=null;
        public ITrailerCollection Container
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
        /// <summary>
        /// Add an image Downloader to this collection
        /// </summary>
        /// <param name="sender">Must be the ITrailerCollection</param>
        /// <param name="ImageUrl">Image Url</param>
        /// <param name="ImageIndex">Image index to be added to the collection</param>
        /// <param name="t">The trailer the image belongs to</param>
        public void Add(ITrailerCollection sender, string ImageUrl, int ImageIndex, ITrailer t)
        {
            // Remembers the collection that asked for the image, replacing any earlier one for the
            // whole queue.
            _Container = sender;
            Add(new ImageDownloader(this, ImageUrl, ImageIndex, t));
        }

		void ImageDownloadCompleted(object sender, DownloadComleteEventArgs e)
		{
			// Downloads run one at a time: each completion moves the index forward and starts the
			// next item.
			currentWorkingPicture++;//interprets that we are done with this downloadItem

			// The event is raised without a subscriber check, so at least one handler must be
			// attached before downloads complete.
			c( this, new DownloadCompleteForOneItemEventArgs(e.exception, e.imageIndex));//say that we have completed.
            
            //If there is another one in the collection
            if (currentWorkingPicture < Items.Count)
                Start(currentWorkingPicture);//start that trailer
		}

        /// <summary>
        /// Start all items in the collection to download.
        /// </summary>
		public void Start()
		{
			// If starting the current item throws, it is skipped and the next one is tried once; a
			// second failure propagates.
			try
			{
				Start(currentWorkingPicture);
			}
			catch
			{
				currentWorkingPicture++;
				Start(currentWorkingPicture);
			}
		}

        /// <summary>
        /// Start which - indexed item in the collection to download.
        /// </summary>
        /// <param name="which">item`s index to start</param>
		public void Start(int which)
		{
			// An index past the end is ignored, which ends the chain.
			if(which < Items.Count)//if there is an other item to start.
                ((IImageDownloader)Items[which]).StartDownload();
		}
	}

	/// <summary>
	/// This component is the main manager of trailers. The component is taken from RSS Tamplate and 
    /// various implementation. Having a TrailerCollection usable by Main Application.
	/// </summary>
	public class TrailerCollection: ITrailerCollection
	{
		public string CollectionTitle
		{
			get{ return collectionTitle; }
			set{ collectionTitle = value; }
		}	//Collection Title

		public string CollectionLink
		{
			get{ return collectionLink; }
			set{ collectionLink = value; }
		}	//Collection Link

		public string CollectionDescription
		{
			get{ return collectionDescription; }
			set{ collectionDescription = value; }
		}	//Collection Description

		public string CollectionGenerator
		{
			get{ return collectionGenerator; }
			set{ collectionGenerator = value; }
		}	//Collection Generator

        private WebProxy myProxy;				// This is our proxy
        
		public WebClient WebClient
		{
			get{ return cl; }
		}
        IWebBehavior _CurrentBehavior;
        /// <summary>
        /// Behavior of this collection
        /// </summary>
        public IWebBehavior WebBehavior
        {
            get { return _CurrentBehavior; }
        }

        /// <summary>
        /// Get or set the trailers of this collection
        /// </summary>
        public Collection<ITrailer> Items
        {
            get { return items; }
            set { items = value; }
        }
        
        private string collectionTitle		= "";				// Our collection title
		private string collectionLink		= "";				// Our collection link
		private string collectionDescription= "";				// Our collection description
		private string collectionGenerator	= "";				// Our collection generator

		/// <summary>
		/// our items collection. This holds ourTrailers objects.
		/// </summary>
        private Collection<ITrailer> items;					//Trailers List

  
		/// <summary>
		/// The collection's own WebClient fetches the source feed; its completion is passed on to
		/// the behavior.
		/// </summary>
		private WebClient cl = new WebClient();					// Web Client stuff...
		
		/// <summary>
		/// Our constructor. This creates our object where we pass the behavior
		/// </summary>
		/// <param name="sender">WebBehavior that owns this object</param>
		public TrailerCollection(WebBehavior sender)
		{
            _CurrentBehavior = sender;
			items = new Collection<ITrailer> ();
			cl.DownloadFileCompleted += new AsyncCompletedEventHandler(CheckDownloadFileCompleted);
		}
		
		/// <summary>
		/// our constructor. which gets file in a xml form with optional filepath.
		/// </summary>
		/// <param name="sender">Our behavior that`s holding this object</param>
		/// <param name="filePath">file path to contain our data. if null or missing the collection stays empty</param>
        public TrailerCollection(WebBehavior sender, String filePath)
            : this(sender)
        {
            try
            {

                // A null or blank path leaves the collection empty without touching the disk.
                if (filePath == null || filePath.Trim() == "")
                    return;

                if (File.Exists(filePath))
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    // With no resolver, external entities and DTDs referenced by the file are not
                    // fetched.
                    xmlDoc.XmlResolver = null;
                    xmlDoc.Load(filePath);

                    // The first child node is taken as the root, so the file must start with the
                    // list element and no XML declaration or comment.
                    XmlNode root = xmlDoc.ChildNodes[0];
                    for (int iMain = 0; iMain < root.ChildNodes.Count; iMain++)
                    {
                        XmlNode trailer = (XmlNode)root.ChildNodes[iMain];
                        Trailer t = new Trailer(this, trailer);
                        // Entries without a name are dropped, matching what SaveToFile writes.
                        if ((t.Name != null) && !(t.Name.Trim() == ""))
                            items.Add(t);

                        // Status is reported about every 1% of entries; with fewer than 100
                        // entries the step is 0 and every entry reports, which also avoids a
                        // modulo by zero.
                        int prevItem = ((int)(root.ChildNodes.Count / 100));
                        if (iMain == 0 || (prevItem == 0) || iMain % ((int)(root.ChildNodes.Count / 100)) == 0)
                            SystemEvents.OnSetStatus(this, new SetStatusEventArgs(string.Format(LanguageDictionary.Instance.GetStringTranslation("Loading Behavior: {0} ->  Trailer: {1}/{2}"), WebBehavior.UserFriendlyName, iMain.ToString(), root.ChildNodes.Count.ToString()), (int)(((double)iMain / (double)root.ChildNodes.Count) * 100)));
                    }
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(LanguageDictionary.Instance.GetTranslationFromKey("71") + exc.Message);
                SystemEvents.OnErrorRaised(this, new ErrornousEventArgs(exc, "COULDNOTPARSE_OTHER_CACHED_XML\n\n" +
                    WebBehavior.UserFriendlyName + "\n\n" +
                    CollectionGenerator + "\n\n" +
                    CollectionLink + "\n\n" +
                    CollectionTitle + "\n\n" +
                    CollectionDescription));

            }
        }

		/// <summary>
		/// gets index of link (whether exists or not
		/// </summary>
		/// <param name="t">trailer to check</param>
		/// <param name="url">url to find in collection/param>
		/// <returns>index of link if found, -1 if not.</returns>
		public int IsFoundOnList(ITrailer t, string url)
		{
			// Compares links exactly, case and all.
			for (int i=0;i<t.Links.Count;i++)
			{
				if (t.Links [i].Link == url)
					return i;
			}
			return -1;
		}

		/// <summary>
		/// finds and returns the trailer that is holded by the url
		/// </summary>
		/// <param name="url">url to look into trailer</param>
		/// <returns>trailer if found, null if not.</returns>
		public ITrailer FindInCollection(string url)
		{
			for (int i = 0; i < items.Count; i++)
			{//if the trailer holds a url like "url" then return the trailer
                // Looks first at the trailer url, then at each of its links, so any known link
                // finds its trailer.
                if (items[i].Url == url)
                    return items[i];

                for (int ii = 0; ii < items[i].Links.Count; ii++)
					if (items[i].Links[ii].Link == url)
                        return items[i];
			}
			return null;
		}

        /// <summary>
        /// Add to our collection another trailer.
        /// This add method reassures that the trailer, we tried to add is unique.
        /// It is supposed not to break any links or so. (if their contens are same)
        /// If the trailer is already known, its missing description and image are filled in,
        /// names and extensions of its known links are updated and its unknown links are added.
        /// </summary>
        /// <param name="tr">trailer to be added</param>
        public void Add(ITrailer tr)
		{
			if (tr == null)
				return;//break away if there is a null or empty trailer.

			//Find if we are aware of this... Url is must and also it should be unique...
			//If it is found then find the proper links that we dont have in that
			//item and then add them.
			bool blWeHaveItemAlready=false;
			for (int i=0;i<items.Count;i++)
			{
                // The trailer url is the identity: a second trailer with the same url is merged
                // into the first rather than added.
                if (items[i].Url == tr.Url)
				{
					blWeHaveItemAlready=true;//item is found already.
					//if we already knew the trailer, we might not know its description or image, so
					//set them if we need these and they are available in the collection`s one.
					if (tr.Description != "" && items[i].Description =="")
                        items[i].Description = tr.Description;

					if (tr.Image !="" && items[i].Image =="")
                        items[i].Image = tr.Image;
                    
                    //now go over each link (by index) in the trailer (the new one to add) link collection.
                    for (int ii=0;ii<tr.Links.Count;ii++)//for retrieving each link in target trailer
                    {//find out if there is any update for that trailer... including bare url without tag the trailer	
						int iIndexOfLink = IsFoundOnList(items[i], tr.Links[ii].Link);
						if ( iIndexOfLink != -1 )//if there are
						{//they are different so update the collection one
                            if ((items[i].Links[iIndexOfLink].Name != tr.Links[ii].Name ||
                                items[i].Links[iIndexOfLink].Ext != tr.Links[ii].Ext))
                            {//if they are not the same, update the old ones...
                                // A blank name or extension on the incoming link never clears the
                                // stored value.
                                if (tr.Links[ii].Name.Trim() != "")
                                    items[i].Links[iIndexOfLink].Name =   tr.Links[ii].Name;

                                if (tr.Links[ii].Ext.Trim() != "")
                                    items[i].Links[iIndexOfLink].Ext =    tr.Links[ii].Ext;
                            }
						}else//we can not found the link in the collection so add it
                            items[i].Links.Add(tr.Links[ii]);
					}
					break;
				}
				else
					continue;
			}

			if (!blWeHaveItemAlready)//if not add..
				items.Add(tr);
		}


		/// <summary>
		/// This methods save the collection items into file
		/// </summary>
		/// <param name="strIn">file name to cache the items</param>
		public void SaveToFile(string strIn)
		{
			// Paths with forward slashes are turned into backslashes and taken relative to the
			// application folder.
			string fileName = strIn;//strIn may contains [/] slashes

            try
            {


                using (StreamWriter sw = new StreamWriter(Application.StartupPath + "\\" + fileName.Replace("/", "\\")))//Create new to save to
                {
                    //write the collection type... save title, description and other stuff....
                    sw.Write("<MovieClips>");//Write... (xml mode)

                    for (int i = 0; i < items.Count; i++)
                    {

                        Trailer t = (Trailer)items[i];
                        if ((t.Name != null) && !(t.Name.Trim() == ""))
                            sw.Write(t.XmlDefinition());//Write each item..

                        // The percentage is taken before the item counts, so the last report is
                        // below 100.
                        SystemEvents.OnSetStatus(this, new SetStatusEventArgs(string.Format(LanguageDictionary.Instance.GetStringTranslation("Saving List ({0} items): {1}"), items.Count, fileName), (int)(((double)i / (double)items.Count) * 100)));
                    }
                    sw.Write("</MovieClips>");//Write

                    sw.Close();//flush - close the file..
                }
                SystemEvents.OnSetStatus(this, new SetStatusEventArgs(string.Format(LanguageDictionary.Instance.GetStringTranslation("Saving List Completed : {0}"), fileName), 0));
            }
            catch (Exception ex)
            {
                MessageBox.Show(LanguageDictionary.Instance.GetTranslationFromKey("3") + ":" + ex.Message);
                SystemEvents.OnErrorRaised(this, new ErrornousEventArgs(ex, 
                    "Cannot save the trailers to file:" + strIn + "\n\n" +
                    WebBehavior.UserFriendlyName + "\n\n" +
                    CollectionGenerator + "\n\n" +
                    CollectionLink + "\n\n" +
                    CollectionTitle + "\n\n" +
                    CollectionDescription));

 
            }
        }
        
		/// <summary>
		/// this does a web request to gather the feed from the server
		/// </summary>
		public void Reload()
		{
            Cancel();//cancel all operation if there is any.

            // The previously downloaded source file is removed before the new download.
            if (File.Exists(WebBehavior.GetSourceDir() + "/" + FileSystem.StablizeFileName(WebBehavior.GetRssFile())))//if we have already in the html file
            {//hard delete it to try to spare memory and also to investigate more errors in the future...
                // An IOException, such as the file being held by another process, retries once;
                // any other error or a second failure gives up and the download is still attempted.
                bool retried = false;
                while(true)
                    try
                    {
                        File.Delete(WebBehavior.GetSourceDir() + "/" +  FileSystem.StablizeFileName(WebBehavior.GetRssFile()));
                        break;
                    }
                    catch(Exception exc)
                    {
                        SystemEvents.OnErrorRaised(this, new ErrornousEventArgs(exc, "Cannot reload the trailers\n\n" +
                            WebBehavior.UserFriendlyName + "\n\n" +
                            CollectionGenerator + "\n\n" +
                            CollectionLink + "\n\n" +
                            CollectionTitle + "\n\n" +
                            CollectionDescription));
                        if (exc is IOException && !retried)
                        {
                            retried = true;
                            continue;
                        }
                        else
                            break;
                    }	
            }
            
            try
            {
               WebBehavior.ArrangeWebClient(cl);
	            // Credentials and proxy are arranged after the behavior's own settings, so they
	            // can override them.
	            SystemEvents.OnArrangeAuthontication(cl, myProxy);
                // The feed is saved asynchronously to the same path deleted above; completion is
                // reported through OnPageLoadCompleted.
                cl.DownloadFileAsync(new Uri(WebBehavior.GetRssFeedFileUrl()), WebBehavior.GetSourceDir() + "/" + FileSystem.StablizeFileName(WebBehavior.GetRssFile()));

            }
            catch(Exception exc)
            {//cannot reacquire the link from web, so only report the error
                SystemEvents.OnErrorRaised(this, new ErrornousEventArgs(exc, "Cannot download the trailers from server:" 
                    + WebBehavior.GetRssFeedFileUrl() + "\n\n" +
                    WebBehavior.UserFriendlyName + "\n\n" +
                    CollectionGenerator + "\n\n" +
                    CollectionLink + "\n\n" +
                    CollectionTitle + "\n\n" + 
                    CollectionDescription));
            }

        }

        private void CheckDownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            WebBehavior.OnPageLoadCompleted(sender, e);
        }

        public void Cancel()
        {
            cl.CancelAsync();
        }
    }
}
