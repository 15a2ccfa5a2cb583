/*
 * Holds the Trailer objects of one feed, loads them from and saves them to an XML cache file, and
 * refreshes them by downloading the feed file asynchronously through its own WebClient. When a
 * download completes, the collection passes the event to its web behavior, which gets the
 * collection through ParentCollection. Add merges an incoming trailer into an existing one with
 * the same url. Each new trailer added to a collection not bound to a separate file also goes into
 * the shared static theCache. Static properties expose current, deleted and downloaded collections
 * for other code to share.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Net;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;

namespace AlriFen.Classes
{
    public class TrailerCollection
    {
        private static TrailerCollection _CurrentTrailers;
        private static TrailerCollection _DeletedTrailers;
        private static TrailerCollection _DownloadedTrailers;


        /// <summary>
        /// Holds Trailer objects. Loading skips entries whose name is blank, and Add keeps one
        /// entry per url as long as items are added only through it.
        /// </summary>
        public ArrayList items;

        //Header

        #region Getters & Setters

        public static TrailerCollection CurrentTrailers
        {
            get { return TrailerCollection._CurrentTrailers; }
            set { TrailerCollection._CurrentTrailers = value; }
        }

        public static TrailerCollection DeletedTrailers
        {
            get { return TrailerCollection._DeletedTrailers; }
            set { TrailerCollection._DeletedTrailers = value; }
        }

        public static TrailerCollection DownloadedTrailers
        {
            get { return TrailerCollection._DownloadedTrailers; }
            set { TrailerCollection._DownloadedTrailers = value; }
        }

        
        public string CollectionTitle
        {
            get { return collectionTitle; }
            set { collectionTitle = value; }
        }
        public string CollectionLink
        {
            get { return collectionLink; }
            set { collectionLink = value; }
        }
        public string CollectionDescription
        {
            get { return collectionDescription; }
            set { collectionDescription = value; }
        }
        public string CollectionGenerator
        {
            get { return collectionGenerator; }
            set { collectionGenerator = value; }
        }
        
        public WebClient WebClient {
            get {
                return cl;
            }
        }

        /// <summary>
        /// With no behavior set, each read returns whatever CWebBehavior.CurrentBehavior is at that
        /// moment, so an unset collection follows later changes to the current behavior.
        /// </summary>
        public CWebBehavior WebBehavior
        {
            get
            {
                if (webBehavior == null)
                    return CWebBehavior.CurrentBehavior;
                else
                    return webBehavior;
            }
            set
            {
                webBehavior = value;
            }
        }

        public bool IsStatic
        {
            get { return isStatic; }
            set { }
        }
        #endregion


        private string collectionTitle = "";
        private string collectionLink = "";
        private string collectionDescription = "";
        private string collectionGenerator = "";
        /// <summary>
        /// One client is reused by every Reload; its DownloadFileCompleted is hooked once, in the
        /// parameterless constructor.
        /// </summary>
        WebClient cl = new WebClient();
        WebProxy myProxy = null;

        // Seperate !
        private CWebBehavior webBehavior = null;


        private bool isStatic = false;
        /// <summary>
        /// True when the collection is bound to a file given to the string constructor. Such a
        /// collection saves to otherCachFile, does not feed theCache, and refuses Reload.
        /// </summary>
        private bool otherCached = false;
        private string otherCachFile = "";
        
            
        public TrailerCollection()
        {
            /*
             * Initializing a Clip Collection
             * */

            this.isStatic = false;
            this.items = new ArrayList();

            // Both other constructors chain here, so every instance sends download completion to
            // CheckDownloadFileCompleted.
            cl.DownloadFileCompleted += new
                System.ComponentModel.AsyncCompletedEventHandler(CheckDownloadFileCompleted);
            
        }
        /// <summary>
        /// Only a static collection loads anything: it pins the current behavior and reads that
        /// behavior's cache file if it exists. With false, the result matches the parameterless
        /// constructor.
        /// </summary>
        public TrailerCollection(bool isStatic)
            :this() {

            this.isStatic = isStatic;

            // If the link is already saved to hard disk, load it, but if its a fixed list do not load any cached file.
            
            if (this.isStatic)
            {
                this.WebBehavior = CWebBehavior.CurrentBehavior;
                if (File.Exists(this.WebBehavior.GetCacheFile()))
                {
                    XmlDocument x = new XmlDocument();
                    x.XmlResolver = null;
                    try
                    {
                        x.Load(this.WebBehavior.GetCacheFile());
                        // The document's first child node is taken as the root, matching the
                        // MovieClips element written by SaveToFileThread; each node under it
                        // becomes one Trailer.
                        XmlNode n = x.ChildNodes[0];
                        for (int i = 0; i < n.ChildNodes.Count; i++)
                        {
                            XmlNode tr = n.ChildNodes[i];
                            Trailer t = new Trailer(tr);
                            if (t.name != null && t.name.Trim() != "")
                                this.items.Add(t);
                        }
                    }
                    catch (Exception e2)
                    {
                        // Any load or parse error is rethrown as a plain Exception whose message
                        // is a localized prefix followed by the original message.
                        throw new Exception(
                            Localization.GetResourceString(70) +
                            e2.Message);
                    }
                }
            }
        }
        /// <summary>
        /// A null or blank path gives an ordinary collection. Any other path binds the collection
        /// to that file even if the file does not exist yet; the collection then starts empty and
        /// the first Save creates the file.
        /// </summary>
        public TrailerCollection(string filePath)
            : this()
        {

            //If its fixed, return, otherwise complete it.
            if (filePath == null ||  filePath.Trim() == "")
                return;

            this.isStatic = false;
            this.otherCached = true;
            this.otherCachFile = filePath;
            
            // If the link is already saved to hard disk, load it, but if its a fixed list do not load any cached file.
            if (File.Exists(filePath))
            {
                XmlDocument x = new XmlDocument();
                x.XmlResolver = null;
                try
                {
                    x.Load(filePath);
                    XmlNode n = x.ChildNodes[0];
                    for (int i = 0; i < n.ChildNodes.Count; i++)
                    {
                        XmlNode tr = n.ChildNodes[i];
                        Trailer t = new Trailer(tr);
                        if (t.name != null && t.name.Trim() != "")
                            this.items.Add(t);
                    }
                }
                catch (Exception e)
                {
                    // Same wrapping as the static constructor, but with a different localized
                    // prefix.
                    throw new Exception(
                        Localization.GetResourceString(71) +
                        e.Message);
                }
            }
        }

        #region General Functions

        /// <summary>
        /// Merges with the first item that has the same url. An empty description or image is
        /// filled from tr, and links whose Link is new are appended. A link already present takes
        /// tr's Name and Ext when either differs, but only the non-blank ones: existing Name "HD",
        /// Ext "" with incoming Name "", Ext "mov" ends as "HD", "mov". Only a trailer with no url
        /// match is appended, and it also goes into theCache unless this collection is file-bound.
        /// </summary>
        public void Add(Trailer tr)
        {
            bool trFound = false;
            for (int i = 0; i < items.Count; i++)
            {
                Trailer t = (Trailer)items[i];
                if (t.url == tr.url)
                {
                    trFound = true;
                    if (tr.description != "" && t.description == "")
                    {
                        t.description = tr.description;
                    }
                    if (tr.image != "" && t.image == "")
                    {
                        t.image = tr.image;
                    }
                    for (int p = 0; p < tr.links.Count; p++)
                    {
                        int linkFoundNo = IsFoundOnList((Trailer)items[i], ((LINK_STRUCT)tr.links[p]).Link);
                        if (linkFoundNo == -1)
                        {
                            //Link lists cannot be mergered add this collection's new link to found trailer
                            ((Trailer)items[i]).links.Add(tr.links[p]);
                        }
                        else
                        {
                            //Link lists can be mergered to exist item's collection
                            if (
                                ((LINK_STRUCT)((Trailer)items[i]).links[linkFoundNo]).Name != ((LINK_STRUCT)tr.links[p]).Name ||
                                ((LINK_STRUCT)((Trailer)items[i]).links[linkFoundNo]).Ext != ((LINK_STRUCT)tr.links[p]).Ext
                            )
                            {
                                // If the links mergered are differnet in their name or extension, merge to the first link which is more informative
                                // If its empty just merge up

                                if(((LINK_STRUCT)tr.links[p]).Name.Trim() != "")
                                    ((LINK_STRUCT)((Trailer)items[i]).links[linkFoundNo]).Name = ((LINK_STRUCT)tr.links[p]).Name;
                                if (((LINK_STRUCT)tr.links[p]).Ext.Trim() != "")
                                    ((LINK_STRUCT)((Trailer)items[i]).links[linkFoundNo]).Ext = ((LINK_STRUCT)tr.links[p]).Ext;
                            }
                        }
                            
                        
                    }
                    break;
                }
            }
            if (trFound == false)
            {
                items.Add(tr);
                if(!otherCached)
                    theCache.Add(tr);
            }
            
        }

        /// <summary>
        /// Returns the index of the first link in t whose Link equals url exactly, or -1 if none
        /// does.
        /// </summary>
        public int IsFoundOnList(Trailer t, string url)
        {
            for (int i = 0; i < t.links.Count; i++)
            {
                if (((LINK_STRUCT)t.links[i]).Link == url)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Checks items in order and returns the first trailer whose own url or any of whose link
        /// urls equals url; returns null if none matches.
        /// </summary>
        public Trailer FindInCollection(string url)
        {
            for (int i = 0; i < items.Count; i++)
            {
                Trailer t = (Trailer)items[i];
                if (t.url == url)
                    return t;
                for (int p = 0; p < ((Trailer)items[i]).links.Count; p++)
                {
                    if (((LINK_STRUCT)((Trailer)items[i]).links[p]).Link == url)
                        return t;
                }
            }
            return null;
        }

        #endregion


        //Save
        public void Save()
        {
            // A file-bound collection saves back to its own file; others save to the behavior's
            // cache file, which the static constructor reads.
            if (!otherCached)
            {
                SaveToFile(this.WebBehavior.GetCacheFile());
            }
            else
                SaveToFile(otherCachFile);
        }

        /// <summary>
        /// Runs on the thread started by SaveToFile, with the target path passed as the thread
        /// argument.
        /// </summary>
        private void SaveToFileThread(object strIn)
        {
            string fileName = strIn.ToString();
            try
            {
                StreamWriter x = new StreamWriter(fileName);
                // Wraps the XmlDefinition of every trailer with a non-blank name in one MovieClips
                // root.
                x.Write("<MovieClips>");
                for (int i = 0; i < items.Count; i++)
                {
                    Trailer m = (Trailer)items[i];
                    if (m.name != null && m.name.Trim() != "")
                        x.Write(m.XmlDefinition());
                    // The percentage is computed before the item counts as done, so with 50 items
                    // the last report is 98; the completion message then resets it to 0.
                    CommonFunctions.OnSetStatus("Saving List (" + items.Count +" items): " + fileName, (int)(((double)i / (double)items.Count) * 100) );
                }

                x.Write("</MovieClips>");
                x.Close();

                CommonFunctions.OnSetStatus("Saving List Completed " + fileName, 0);

            }
            catch
            {
                // Show the error message.
                MessageBox.Show(
                    Localization.GetResourceString(3));
            }
        }
        /// <summary>
        /// Starts a new thread and returns at once, so the file may still be being written when
        /// Save returns.
        /// </summary>
        private void SaveToFile(string filePath)
        {
            System.Threading.ParameterizedThreadStart pt =
                new System.Threading.ParameterizedThreadStart(SaveToFileThread);

            System.Threading.Thread t = new System.Threading.Thread(pt);

            t.Start(filePath);

            
        }

        /// <summary>
        /// Cancels any running download, removes the previously downloaded feed file, then starts
        /// an asynchronous download of the behavior's feed URL to that same path. The result
        /// arrives later through CheckDownloadFileCompleted. A file-bound collection only shows a
        /// message.
        /// </summary>
        public void Reload()
        {
            /*
             * Reloading the list of clips from the source
             * */

            // If Cached List, only reloads it
            if (!otherCached)
            {
                // Stop all
                Cancel();

                if (File.Exists(WebBehavior.GetSourceDir() + "/" + FileSystem.StablizeFileName(WebBehavior.GetRssFile())))
                {

                    // The loop body runs once: one delete attempt whose exceptions are all
                    // ignored, so a file that cannot be deleted stays and the download then
                    // targets it.
                    while (true)
                    {
                        try
                        {
                            File.Delete(WebBehavior.GetSourceDir() + "/" + FileSystem.StablizeFileName(WebBehavior.GetRssFile()));
                        }
                        catch (Exception e)
                        {
                            if (!(e is IOException))
                                break;
                            else
                                break;
                        }
                        break;
                    }
                }

                // An exception thrown while starting the download is swallowed here, and the
                // method returns normally.
                try
                {
                    // Client setup uses CWebBehavior.CurrentBehavior, whereas the URL and target
                    // path below come from this collection's WebBehavior property.
                    CWebBehavior.CurrentBehavior.ArrangeWebClient(cl);           
                    CommonFunctions.OnArrangeAuthontication(cl, myProxy);

                    cl.DownloadFileAsync(new Uri(WebBehavior.GetRssFeedFileUrl()), WebBehavior.GetSourceDir() + "/" + FileSystem.StablizeFileName(WebBehavior.GetRssFile()));
                    
                }
                catch
                {
                }
            }
            else
            {
                MessageBox.Show(Localization.GetResourceString(72));
            }
        }

        /*Event Driven*/

        private void CheckDownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // ParentCollection is set before forwarding, so the behavior knows which collection
            // finished.
            WebBehavior.ParentCollection = this;
            WebBehavior.OnDownloadFileCompleted(
                sender,
                e
            );
        }


        /// <summary>
        /// Stops a pending download on cl; WebClient then raises DownloadFileCompleted with
        /// Cancelled set.
        /// </summary>
        public void Cancel()
        {
            cl.CancelAsync();
        }

        /// <summary>
        /// Built during type initialization as a static collection, so it reads the cache file of
        /// CWebBehavior.CurrentBehavior the first time TrailerCollection is used. The current
        /// behavior must be set by then, and a load error surfaces as a type initialization
        /// failure.
        /// </summary>
        public static TrailerCollection theCache = new TrailerCollection(true);
    }
}
