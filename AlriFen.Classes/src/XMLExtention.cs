/*
 * Loads site definitions from every XML file under the Sites folder beside the executable, then
 * runs named extension methods written in those files. It also downloads trailer thumbnail images
 * into the cache folder. XMLExtentionCollection.Extensions loads lazily on first access and builds
 * one XMLExtention per file, holding Sites with their Pages and Codes. Each Execute method reads a
 * method name stored on a Site or Page and passes it, with its arguments, to ExecuteCode, which
 * asks the site's Code entries in turn. ImageDownloader reuses a cached file when it opens as a
 * bitmap, otherwise starts an asynchronous WebClient download, and reports the result through
 * DownloadComplete with its image index.
 */
using System;
using System.Xml;
using System.Collections.ObjectModel;
using System.Web;
using System.Text.RegularExpressions;
using CThumb;
using MyDownloader.App;
namespace AlriFen.Classes
{
    public class XMLExtention
    {
        /// <summary>
        /// Holds the sites read from one XML file. Lookups below match Name with ordinal,
        /// case-sensitive string equality, and the first site with that name wins.
        /// </summary>
        SiteCollection _sites = new SiteCollection();

        public SiteCollection Sites
        {
            get { return _sites; }
            set { _sites = value; }
        }
        /// <summary>
        /// Returns the first page whose Internal value equals _strPage, searching every site named
        /// _strSite in order, or null when none matches.
        /// </summary>
        public Page GetPage(string _strSite,string _strPage)
        {
            foreach (Site e in _sites)
            {
                if (e.Name == _strSite)
                {
                    foreach (Page p in e.Pages)
                    {
                        if (p.Internal == _strPage)
                        {
                            return p;
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Returns the first site with the given name, or null. The Execute methods below read a
        /// member from the result at once, so the site must be present.
        /// </summary>
        public Site GetSite(string _strSite)
        {
            foreach (Site e in _sites)
            {
                if (e.Name == _strSite)
                {
                    return e;
                }
            }
            return null;
        }
        /// <summary>
        /// Unlike GetPage, this search continues into later sites with the same name when the
        /// matching page has no GetItems name, because the outer loop only breaks once _method is
        /// non-null. A null result from ExecuteCode passes through the cast as null.
        /// </summary>
        public MatchCollection ExecuteGetItems(string _strSite, string _strPage, CWebBehavior _cwebbehavior, string _strIncomingData)
        {
            string _method=null;
            foreach (Site e in _sites)
            {
                if (e.Name == _strSite)
                {
                    foreach (Page p in e.Pages)
                    {
                        if (p.Internal == _strPage)
                        {
                            _method = p.GetItems;
                            break;
                        }
                    }
                    if (_method != null)
                    {
                        break;
                    }
                }
            }
            if (_method == null)
                return null;
            else
                return (MatchCollection)ExecuteCode(_strSite, _method, new object[] { _cwebbehavior, _strIncomingData });
        }
      
        /// <summary>
        /// This overload and the Match overload below use the same GetItem method name, so the
        /// extension method is handed either raw text or a regex match as its second argument. The
        /// page must exist.
        /// </summary>
        public Trailer ExecuteGetItem(string _strSite, string _strPage, CWebBehavior _cwebbehavior, string _strIncomingData)
        {

            string _method = GetPage(_strSite, _strPage).GetItem;
            if (_method == null)
                return null;
            else
                return (Trailer)ExecuteCode(_strSite, _method, new object[] { _cwebbehavior, _strIncomingData });
            
        }
        /// <summary>
        /// A site-level method called with only the behavior object.
        /// </summary>
        public string ExecuteGetRssFeedFileUrl(string _strSite, string _strPage, CWebBehavior _cwebbehavior)
        {
            string _method = GetSite(_strSite).GetRssFeedFileUrl;
            if (_method == null)
                return null;
            else
                return (string)ExecuteCode(_strSite, _method, new object[] { _cwebbehavior });

        }
        public string ExecuteGetRssFile(string _strSite,string _strPage, CWebBehavior _cwebbehavior)
        {
            string _method = GetSite(_strSite).GetRssFile;
            if (_method == null)
                return null;
            else
                return (string)ExecuteCode(_strSite, _method, new object[] { _cwebbehavior });

        }
        /// <summary>
        /// Overload for callers that already hold a regex match from ExecuteGetItems, passing the
        /// Match itself to the extension method.
        /// </summary>
        public Trailer ExecuteGetItem(string _strSite, string _strPage, CWebBehavior _cwebbehavior,Match _match)
        {

            string _method = GetPage(_strSite, _strPage).GetItem;
            if (_method == null)
                return null;
            else
                return (Trailer)ExecuteCode(_strSite, _method, new object[] { _cwebbehavior, _match });

        }
    
        /// <summary>
        /// Returns false when the page defines no Paging method. When one is defined, it must
        /// produce a boolean, since a null result from ExecuteCode cannot be unboxed to bool.
        /// </summary>
        public bool ExecuteGetPaging(string _strSite,string _strPage,CWebBehavior _cwebbehavior,string _strIncomingData)
        {
            string _method = GetPage(_strSite, _strPage).Paging;
            if (_method == null)
                return false;
            else
                return (bool)ExecuteCode(_strSite, _method, new object[]{_cwebbehavior,_strIncomingData});
        }
        /// <summary>
        /// Runs the site's Toolbar method to build tree nodes from the behavior alone.
        /// </summary>
        public System.Windows.Forms.TreeNode[] ExecuteArrangeToolbar(string _strSite,CWebBehavior _cwebbehavior)
        {
            string _method = GetSite(_strSite).ToolbarFunction;
            if (_method == null)
                return null;
            else
                return (System.Windows.Forms.TreeNode[])ExecuteCode(_strSite, _method, new object[] { _cwebbehavior});
        }
        /// <summary>
        /// Runs the site's ToolbarClick method with the clicked node, returning the nodes it
        /// produces.
        /// </summary>
        public System.Windows.Forms.TreeNode[] ExecuteArrangeToolbarClick(string _strSite, CWebBehavior _cwebbehavior,System.Windows.Forms.TreeNode Node)
        {
            string _method = GetSite(_strSite).ToolbarClickFunction;
            if (_method == null)
                return null;
            else
                return (System.Windows.Forms.TreeNode[])ExecuteCode(_strSite, _method, new object[] { _cwebbehavior,Node });
        }
        /// <summary>
        /// The link extractor itself is passed as the first argument, so the extension method can
        /// call back into it.
        /// </summary>
        public LINK_STRUCT[] ExecuteExtractLinks(string _strSite,CLinkExtractor sender,string _strIncomingData)
        { 
            string _method=GetSite(_strSite).LinkExtraction;
            if(_method==null) 
                return null;
            else 
                return (LINK_STRUCT[])ExecuteCode(_strSite,_method,new object[]{sender,_strIncomingData});
        }
        /// <summary>
        /// Passes the trailer being filled and the XML node describing it to the site's RSSRetrieve
        /// method, returning the trailer that method produces.
        /// </summary>
        public Trailer ExecuteRSSRetrieveClip(string _strSite,CWebBehavior _cwebbehavior,Trailer t,XmlNode def)
        {
            string _method = GetSite(_strSite).RSSRetrieve;
            if (_method == null)
                return null;
            else
                return (Trailer)ExecuteCode(_strSite, _method, new object[] { _cwebbehavior,t,def });
        }
        /// <summary>
        /// Tries each Code of the site in file order and returns the first non-null result, so a
        /// Code that yields null for this method falls through to the next. For example, with two
        /// Codes where only the second defines the method, the second one's result is returned.
        /// Returns null when every Code yields null.
        /// </summary>
        public object ExecuteCode(string _strSite,string _method,object[] _parameters)
        {
            Site site=GetSite(_strSite);
            object retobj;
            foreach (Code c in site.Codes)
            {
                retobj = c.GetAssembly(_method, _parameters);
                if (retobj != null)
                    return retobj;
            }
            return null;
        }        
    }
        
    /// <summary>
    /// One entry per XML file found by Load, each holding that file's sites.
    /// </summary>
    public class XMLExtentionCollection:Collection<XMLExtention>
    {
        /// <summary>
        /// A process-wide cache of the loaded extensions. Setting it to null makes the next read of
        /// Extensions load the files again.
        /// </summary>
        static XMLExtentionCollection _xmlextensions=null;


        public static XMLExtentionCollection Extensions
        {
            get 
            {
                if (_xmlextensions == null)
                    _xmlextensions = XMLExtentionCollection.Load();
                return _xmlextensions; 
            }
            set { _xmlextensions = value; }
        }
        

        /// <summary>
        /// An exception while reading or parsing any file propagates out of Load before
        /// _xmlextensions is assigned, so the next read of Extensions tries again. A missing Sites
        /// folder yields an empty collection.
        /// </summary>
        private static XMLExtentionCollection Load()
        {
            XMLExtentionCollection _collection = new XMLExtentionCollection();
            string dpath=System.Windows.Forms.Application.StartupPath+"\\Sites";
            if (System.IO.Directory.Exists(dpath))
            {
                System.IO.DirectoryInfo dir=new System.IO.DirectoryInfo(dpath);
                // Searches subfolders too, so every .xml file anywhere under Sites becomes its own
                // XMLExtention.
                foreach (System.IO.FileInfo i in dir.GetFiles("*.xml", System.IO.SearchOption.AllDirectories))
                {
                    XMLExtention xe = new XMLExtention();
                    _collection.Add(xe);
                    XmlDocument doc = new XmlDocument();
                    // With no resolver, the loader does not fetch external DTDs or entities while
                    // parsing.
                    doc.XmlResolver = null;
                    doc.Load(i.FullName);
                    // A Version attribute on the root Sites element is copied only when present
                    // and non-empty.
                    XmlNodeList siteslist = doc.SelectNodes("/Sites");
                    if ((siteslist != null) && (siteslist.Count > 0))
                    {
                        if ((siteslist[0].Attributes["Version"] != null) && (!string.IsNullOrEmpty(siteslist[0].Attributes["Version"].Value)))
                            xe.Sites.Version = siteslist[0].Attributes["Version"].Value;
                    }

                    XmlNodeList nodelist = doc.SelectNodes("/Sites/Site");
                    foreach (XmlNode node in nodelist)
                    {
                        Site site = new Site();
                        xe.Sites.Add(site);
                        // Every Site element must carry a Name attribute, since its value is read
                        // without a null check.
                        site.Name = node.Attributes["Name"].Value;
                        // Each optional child element's inner text is stored as the name of an
                        // extension method. A missing child leaves that field at its default,
                        // which the Execute methods treat as "no method" when it is null.
                        XmlNode n = node.SelectSingleNode("Toolbar");
                        if (n != null)
                            site.ToolbarFunction = n.InnerText;

                        n = node.SelectSingleNode("LinkExtraction");
                        if (n != null)
                            site.LinkExtraction = n.InnerText;

                        n = node.SelectSingleNode("ToolbarClick");
                        if (n != null)
                            site.ToolbarClickFunction = n.InnerText;

                        n = node.SelectSingleNode("RSSRetrieve");
                        if (n != null)
                            site.RSSRetrieve = n.InnerText;

                        n = node.SelectSingleNode("GetRssFeedFileUrl");
                        if (n != null)
                            site.GetRssFeedFileUrl = n.InnerText;

                        n = node.SelectSingleNode("GetRssFile");
                        if (n != null)
                            site.GetRssFile = n.InnerText;


                        // Pages are read from Pages/Page children in document order, which is the
                        // order GetPage searches them.
                        XmlNodeList pagelist = node.SelectNodes("Pages/Page");
                        foreach (XmlNode pageNode in pagelist)
                        {
                            Page page = new Page();
                            site.Pages.Add(page);
                            // Internal is the key that GetPage and ExecuteGetItems match against
                            // _strPage.
                            if (pageNode.Attributes["Internal"] != null)
                                page.Internal = pageNode.Attributes["Internal"].Value;

                            n = pageNode.SelectSingleNode("GetItems");
                            if (n != null)
                                page.GetItems = n.InnerText;

                            n = pageNode.SelectSingleNode("GetItem");
                            if (n != null)
                                page.GetItem = n.InnerText;

                            n = pageNode.SelectSingleNode("Paging");
                            if (n != null)
                                page.Paging = n.InnerText;
                        }

                        // Codes are kept in document order, which is the order ExecuteCode tries
                        // them in.
                        XmlNodeList codelist = node.SelectNodes("Codes/Code");
                        foreach (XmlNode codeNode in codelist)
                        {
                            Code code = new Code();
                            site.Codes.Add(code);
                            if (codeNode.Attributes["References"] != null)
                                code.References = codeNode.Attributes["References"].Value.Split('|');
                            if (codeNode.Attributes["CodeType"] != null)
                                code.CodeType = CODE_TYPE.CS.ToString() == codeNode.Attributes["CodeType"].Value ? CODE_TYPE.CS : CODE_TYPE.VB;
                            code.CodeText = codeNode.InnerText;
                        }

                    }

                }
            }
            return _collection;

        }
    }


    #region[Image downloader class]
    /// <summary>
    /// Downloads one image for a trailer into the cache folder, or first asks the current behavior
    /// for the trailer's details when no URL is known yet.
    /// </summary>
    public class ImageDownloader
    {
        #region[Variables and Prpperties]

        /// <summary>
        /// The active web client, or null when no download is running.
        /// </summary>
        System.Net.WebClient wcCheck = null;
        System.Net.WebProxy myProxy = null;
        Trailer trailer = null;
        /// <summary>
        /// The cache folder, captured once at construction.
        /// </summary>
        string ImageSavePath = "";
        private string imageUrl = "";
        private bool downloadCompleted = false;
        /// <summary>
        /// Position of the trailer in the behavior's ParentCollection.items, reported back in
        /// DownloadComplete. It stays -1 until set.
        /// </summary>
        private int imageIndex = -1;

        public Trailer Trailer
        {
            get { return trailer; }
            set { trailer = value; }
        }
        public string ImageUrl { get { return imageUrl; } set { imageUrl = value; } }
        public bool DownloadCompleted
        {
            get { return downloadCompleted; }
            set { }
        }
        public int ImageIndex
        {
            get { return imageIndex; }
            set { imageIndex = value; }

        }

        #endregion     

        /// <summary>
        /// Reads the cache folder from CWebBehavior.CurrentBehavior, so a current behavior must
        /// exist before any downloader is constructed.
        /// </summary>
        public ImageDownloader()
        {
            ImageSavePath = CWebBehavior.CurrentBehavior.GetCacheFolder();

        }

        private void CheckDownloadProgressChanged(object sender, System.Net.DownloadProgressChangedEventArgs e)
        {
        }

        public ImageDownloader(string imageUrl,int index,Trailer t)
            : this()
        {
            this.imageUrl = imageUrl;
            this.imageIndex = index;
            this.Trailer = t;
        }

        /// <summary>
        /// Does nothing when no client exists, so each completion path can call it without checking
        /// first.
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
        /// On cancellation or error, deletes both possible cache files, the URL-named one and the
        /// hash-named .jpg, so a partial file is not reused later. Delete failures are ignored. The
        /// event then carries e.Error, which is null on success.
        /// </summary>
        private void CheckDownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            downloadCompleted = true;
            DisposeWebClient();
            if (e.Cancelled || e.Error != null)
            {
                try
                {
                    System.IO.File.Delete(ImageSavePath + "/" + FileSystem.StablizeFileName(imageUrl));
                    System.IO.File.Delete(ImageSavePath + "/" + FileSystem.StablizeFileName(imageUrl.GetHashCode().ToString())+".jpg");
                }
                catch {}
            }
           
            if (DownloadComplete != null)
                DownloadComplete(this, new DownloadComleteEventArgs(e.Error,imageIndex));
        }
        /// <summary>
        /// WebClient.CancelAsync makes the client raise DownloadFileCompleted with Cancelled set,
        /// so cleanup and the event happen in CheckDownloadFileCompleted.
        /// </summary>
        public virtual void Cancel()
        {
            if (wcCheck != null)
                wcCheck.CancelAsync();
        }

        /// <summary>
        /// Starts the work for this image. Subscribe to DownloadComplete before calling, because a
        /// cache hit or an early exception raises the event before this method returns.
        /// </summary>
        public void StartDownload()
        {
            try
            {
                if (imageUrl != null && imageUrl != "")
                {
                    downloadCompleted = false;
                    // The first candidate file is named after the stabilized URL. When it is
                    // absent, the path switches to the stabilized hash of the URL plus .jpg, and a
                    // new download is written to that hash-named path.
                    string path=CWebBehavior.CurrentBehavior.GetCacheFolder()+"/" + FileSystem.StablizeFileName(imageUrl);
                   
                        bool download = true;
                        if (!System.IO.File.Exists(path))
                        {
                            path = ImageSavePath + "/" + FileSystem.StablizeFileName(imageUrl.GetHashCode().ToString()) + ".jpg";
                        }
                        if (System.IO.File.Exists(path))
                        {
                            try
                            {
                                // Opening the file as a Bitmap checks that it is a readable image.
                                // If it is not, download stays true and the file is fetched again
                                // over the same path.
                                using (System.Drawing.Bitmap b = new System.Drawing.Bitmap(path))
                                {

                                }
                                download = false;
                            }
                            catch { download = true; }
                        }
                        else { download = true; }


                        if (download)
                        {
                            wcCheck = new System.Net.WebClient();
                            wcCheck.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(CheckDownloadFileCompleted);
                            wcCheck.DownloadProgressChanged += new System.Net.DownloadProgressChangedEventHandler(CheckDownloadProgressChanged);
                            CommonFunctions.ArrangeAuthontication(wcCheck, myProxy);

                            // A URL without an http or https scheme gets a fixed host prefix. The
                            // ImageUrl setter writes the imageUrl field, so the Uri below uses the
                            // prefixed value.
                            if (!imageUrl.Trim().StartsWith("http://", StringComparison.OrdinalIgnoreCase) && !imageUrl.Trim().StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                                ImageUrl = "http://video.google.com/" + ImageUrl;
                            wcCheck.DownloadFileAsync(new Uri(imageUrl), path);

                        }
                        else
                        {
                            // Cache hit: the event is raised synchronously with no error.
                            downloadCompleted = true;
                            DisposeWebClient();
                            if (DownloadComplete != null)
                                DownloadComplete(this, new DownloadComleteEventArgs(null,imageIndex));

                        }
                   

                }
                else
                {
                    // With no URL, the handler on the shared behavior is replaced, not added to,
                    // so only the most recent downloader taking this path hears the result. The
                    // behavior is then asked to fetch the trailer at imageIndex.
                    CWebBehavior.CurrentBehavior.OnImageGot = null;
                    CWebBehavior.CurrentBehavior.OnImageGot += new CWebBehavior.ImageGotDelegate(OnImagesGotFromBehavior);
                    CWebBehavior.CurrentBehavior.GetImage((Trailer)CWebBehavior.CurrentBehavior.ParentCollection.items[imageIndex]);
                }
            }
            catch(Exception e)
            {
                // Any exception above is reported through the event with that exception, after the
                // same cleanup used on completion.
                downloadCompleted = true;
                DisposeWebClient();
                if (DownloadComplete != null)
                    DownloadComplete(this, new DownloadComleteEventArgs(e, imageIndex));
            }



        }

        /// <summary>
        /// Copies each non-blank field of the fetched trailer onto the collection item at
        /// imageIndex, adds the trailer to the shared cache, then downloads its image. When
        /// imageIndex is past the end of the collection, nothing happens and no event is raised.
        /// </summary>
        void OnImagesGotFromBehavior(object sender, CWebBehavior.ImageGotEventArgs e)
        {
            if (imageIndex < CWebBehavior.CurrentBehavior.ParentCollection.items.Count)
            {
               
                if (e.trailer.author.Trim() != "")
                ((Trailer)CWebBehavior.CurrentBehavior.ParentCollection.items[imageIndex]).author = e.trailer.author;
                if (e.trailer.category.Trim() != "")
                ((Trailer)CWebBehavior.CurrentBehavior.ParentCollection.items[imageIndex]).category = e.trailer.category;
                if (e.trailer.credit.Trim() != "")
                ((Trailer)CWebBehavior.CurrentBehavior.ParentCollection.items[imageIndex]).credit = e.trailer.credit;
                if (e.trailer.description.Trim() != "")
                ((Trailer)CWebBehavior.CurrentBehavior.ParentCollection.items[imageIndex]).description = e.trailer.description;
                if (e.trailer.image != null && e.trailer.image.Trim() != "")
                ((Trailer)CWebBehavior.CurrentBehavior.ParentCollection.items[imageIndex]).image = e.trailer.image;
                if (e.trailer.name.Trim() != "")
                ((Trailer)CWebBehavior.CurrentBehavior.ParentCollection.items[imageIndex]).name = e.trailer.name;
                if (e.trailer.pubDate.Trim() != "")
                ((Trailer)CWebBehavior.CurrentBehavior.ParentCollection.items[imageIndex]).pubDate = e.trailer.pubDate;
               
                TrailerCollection.theCache.Add(e.trailer);
                if (e.trailer.image!=null && e.trailer.image.Trim() != "")
                {
                    imageUrl = e.trailer.image;
                    // imageUrl is now non-empty, so StartDownload takes the file branch and does
                    // not return to the behavior.
                    StartDownload();
                
                }
                else
                {
                    // The fetched trailer has no image, so the work ends here and the event
                    // reports no error.
                    downloadCompleted = true;
                    DisposeWebClient();
                    if (DownloadComplete != null)
                        DownloadComplete(this, new DownloadComleteEventArgs(null, imageIndex));
                }

            }
        }

        #region[Event]


        /// <summary>
        /// exception is null on success, on a cache hit and when no image exists. imageIndex
        /// identifies which trailer the result belongs to.
        /// </summary>
        public class DownloadComleteEventArgs : EventArgs
        {
            public Exception exception;
            public int imageIndex;
            public DownloadComleteEventArgs() { }
            public DownloadComleteEventArgs(Exception e, int i)
            {
                exception = e;
                imageIndex = i;
            }
        }

        public delegate void DownloadCompleteEvent(Object sender, DownloadComleteEventArgs e);
        /// <summary>
        /// Raised either from the WebClient completion callback or synchronously from StartDownload
        /// and OnImagesGotFromBehavior.
        /// </summary>
        public event DownloadCompleteEvent DownloadComplete;
        #endregion


    }
    #endregion
}
