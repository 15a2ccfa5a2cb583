/*
 * Extracts downloadable video links from a YouTube page. Start(string) either reuses a cached
 * trailer that already has links or downloads the page asynchronously through wcCheck into the
 * behaviour's temp folder, saving the target path in tempPage. CheckDownloadFileCompleted then
 * reads that file and runs the "YouTube" extraction rules over it. It stores each link on the
 * trailer and in lstLinks, caches the trailer and makes the first link LinkCatched. File names
 * come from GetGoogleFLVName, which prefers the cached trailer's name, then a title cut from a
 * saved page, then the URL's last segment. The completion handler raises the link-acquired event
 * whether the download failed, was cancelled or succeeded.
 */
namespace AlriFen.YouTubeBehavior
{
    #region Imports

    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    using AlriFen.Common.WindowsForms;
    using AlriFen.Events;
    using AlriFen.Extension;
    using AlriFen.Localization;

    #endregion

    public class YoutubeLinkExtractor : LinkExtractor
    {
        // The path the page is saved under; read back from it, as the name computed again after
        // the download may differ (the page's title).
        private string tempPage;

        #region Public methods

        /// <summary>
        /// Youtube Link Extractor Class
        /// </summary>
        public YoutubeLinkExtractor()
        {
        }
        #endregion

        #region From LinkExtractor derived class

        /// <summary>
        /// Checks the DownloadFileCompleted event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void CheckDownloadFileCompleted(Object sender, AsyncCompletedEventArgs e)
        {
            SystemEvents.OnSetStatus(this, new SetStatusEventArgs(LanguageDictionary.Instance.GetStringTranslation("Link get completed."), -1));
            // Any exception from these status or event calls is swallowed and processing falls
            // through to the second block, whose finally still raises the event.
            try
            {
                // Returning here or at the cancel check leaves the method before the second try,
                // so failed or cancelled downloads raise the link-acquired event here.
                if (e.Error != null)
                {
                    // Error, cancel and success report translation keys 201, 202 and 203 in that
                    // order.
                    SystemEvents.OnSetStatus(this, new SetStatusEventArgs(LanguageDictionary.Instance.GetTranslationFromKey("201"), -1));
                    BehaviourEvents.OnLinkAckquiredFromExtractor(ParentBehavior, e);
                    return;
                }
                if (e.Cancelled)
                {
                    SystemEvents.OnSetStatus(this, new SetStatusEventArgs(LanguageDictionary.Instance.GetTranslationFromKey("202"), -1));
                    BehaviourEvents.OnLinkAckquiredFromExtractor(ParentBehavior, e);
                    return;
                }
                SystemEvents.OnSetStatus(this, new SetStatusEventArgs(LanguageDictionary.Instance.GetTranslationFromKey("203"), -1));
            }
            catch { }
            try
            {
                string strSourceCode = "";
                // canceled is reset to false by Start and lstLinksStartDownload; when it is set,
                // parsing is skipped but the finally below still raises the event.
                if (!canceled)
                {
                    if (File.Exists(this.tempPage))
                    {
                        // A page over 30000000 bytes is parsed only if the user answers Yes, and
                        // one under it is parsed directly; a page of exactly 30000000 bytes
                        // matches neither branch and is skipped silently.
                        if ((FileSystem.GetFileSize(this.tempPage) > 30000000 &&
                            MessageBox.Show("File size is bigger than 30MB, continue?", "AlriFen", MessageBoxButtons.YesNo) == DialogResult.Yes) ||
                            FileSystem.GetFileSize(this.tempPage) < 30000000)
                        {
                            strSourceCode =  File.ReadAllText(this.tempPage, Encoding.GetEncoding("UTF-8"));
                            LinkStruct[] ar = null;
                            // The result is read for its Length without a null check.
                            ar = XMLExtentions.Instance.ExecuteExtractLinks("YouTube", this, strSourceCode);
                            if (ar.Length != 0)
                            {
                                // The same link objects go into both Trailer.Links and lstLinks,
                                // so later renames through either list show in both.
                                foreach (LinkStruct l in ar)
                                {
                                    if (Trailer != null)
                                    {
                                        Trailer.Links.Add(l);
                                    }
                                    this.lstLinks.Add(l);
                                }
                                if (Trailer != null)
                                {
                                    // Caching the filled trailer lets a later Start on the same
                                    // URL find it with links and skip the download.
                                    ParentBehavior.theCache.Add(Trailer);
                                }
                                if (lstLinks.Count > 0)
                                {
                                    this.lstLinksStartDownload(0);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Only a missing page file shows this message; the event is still raised
                        // by the finally.
                        MessageBox.Show(LanguageDictionary.Instance.GetTranslationFromKey("2"));
                    }
                }
            }
            finally
            {
                BehaviourEvents.OnLinkAckquiredFromExtractor(ParentBehavior, e);
            }
        }

        /// <summary>
        /// Selects the link at the given index as the caught link
        /// </summary>
        /// <param name="startWhich"></param>
        private void lstLinksStartDownload(int startWhich)
        {
            this.canceled = false;

            // With Count 0 and startWhich 0 the check passes and the indexing throws, which the
            // catch reports with key 3.
            if (this.lstLinks.Count >= startWhich && !this.wcCheck.IsBusy)
            {
                try
                {
                    // Appends ".flv" unless the name already ends with it: "clip" becomes
                    // "clip.flv", "clip.flv" stays, and "a.flv.txt" becomes "a.flv.txt.flv".
                    if (this.LinkCatched.Name.LastIndexOf(".flv") == -1 || this.LinkCatched.Name.LastIndexOf(".flv") != this.LinkCatched.Name.Length - (".flv").Length)
                        this.LinkCatched.Name += ".flv";
                    // The chosen link is saved under the clip's name that Start found, not under
                    // the link's label, so clips do not overwrite each other.
                    ((LinkStruct)lstLinks[startWhich]).Name = this.LinkCatched.Name;
                    // Members of LinkStruct are assigned through a cast, so it is a reference
                    // type, and LinkCatched becomes the very object held in lstLinks and the
                    // cached trailer.
                    this.LinkCatched = (LinkStruct)lstLinks[startWhich];
                }
                catch
                {
                    MessageBox.Show(LanguageDictionary.Instance.GetTranslationFromKey("3"));
                }
            }
            else
            {
                MessageBox.Show(LanguageDictionary.Instance.GetTranslationFromKey("85"));
            }
        }

        /// <summary>
        /// Returns the clip's file name, or with getpath its full path in the temp folder. A cached
        /// trailer with a non-blank name wins, then GetFLVFilename, then the URL's last segment.
        /// </summary>
        private string GetGoogleFLVName(bool getpath)
        {
            string path = System.IO.Path.GetFullPath(ParentBehavior.GetTempFolder());
            Trailer t = (Trailer)ParentBehavior.theCache.FindInCollection(this.UrlToGet);
            if (t != null && t.name.Trim() != "")
            {
                // The second argument is 258 minus the prefix length; for a temp folder "C:\Tmp"
                // the prefix "C:\Tmp\" has 7 characters, giving 251.
                if (!getpath) return FileSystem.StablizeFileName(t.name);
                else return path + @"\" + FileSystem.StablizeFileName(t.name, 258 - (path + @"\").Length);
            }
            // With getpath this result already carries the folder prefix, so it is returned as is.
            string filename = this.GetFLVFilename(getpath, false);
            if (filename.Trim() == "")
            {
                if (!getpath) return FileSystem.StablizeFileName(FileSystem.ExtractFileName(this.UrlToGet, "/"));
                else return path + @"\" + FileSystem.StablizeFileName(FileSystem.ExtractFileName(this.UrlToGet, "/"), 258 - (path + @"\").Length);
            }
            return filename;
        }

        /// <summary>
        /// Reads a page saved earlier under the URL's last segment and takes the heading after the
        /// presentation marker as the name, falling back to the segment itself on any miss.
        /// </summary>
        private string GetFLVFilename(bool getpath, bool deleteintermediatefiles)
        {
            string path = System.IO.Path.GetFullPath(ParentBehavior.GetTempFolder());
            try
            {
                // The page is looked for under the URL's last segment, stabilised, in the temp
                // folder.
                if (File.Exists(path + "\\" + FileSystem.StablizeFileName(FileSystem.ExtractFileName(this.UrlToGet, "/"))))
                {
                    if ((FileSystem.GetFileSize(path + "\\" + FileSystem.StablizeFileName(FileSystem.ExtractFileName(this.UrlToGet, "/"))) > 30000000 &&
                    MessageBox.Show(LanguageDictionary.Instance.GetStringTranslation("File size is bigger than 30MB, continue?"), "AlriFen", MessageBoxButtons.YesNo) == DialogResult.Yes) ||
                    FileSystem.GetFileSize(path + "\\" + FileSystem.StablizeFileName(FileSystem.ExtractFileName(this.UrlToGet, "/"))) < 30000000)
                    {
                    
                        string s = File.ReadAllText(path + "\\" + FileSystem.StablizeFileName(FileSystem.ExtractFileName(this.UrlToGet, "/")), Encoding.GetEncoding("UTF-8"));
                        // Non-greedy from the marker comment to the first "</h1>"; "(.|\n)" lets
                        // the match cross line breaks, which "." alone does not match.
                        string expression = "<!-- begin main presentation code -->(.|\n)*?</h1>";
                        Regex re = new Regex(expression, RegexOptions.IgnoreCase);
                        MatchCollection matches = re.Matches(s);
                        if (matches.Count != 0)
                        {
                            string dspname = "";
                            foreach (Match match in matches)
                            {
                                // A match of the marker, then "\n<h1>My Clip</h1>", yields
                                // "My_Clip" before StablizeFileName.
                                dspname = FileSystem.StablizeFileName (match.Value.Replace("<!-- begin main presentation code -->", "").Replace(" ", "_").Replace("<h1>", "").Replace("</h1>", "").Replace("\n", "").Replace("\r", "").Replace("\t","")
                                );
                                // Only the first match is used.
                                break;
                            }
                            // GetGoogleFLVName passes false, so the saved page is kept there.
                            if (deleteintermediatefiles)
                            {
                                File.Delete(path + "\\" + FileSystem.StablizeFileName(FileSystem.ExtractFileName(this.UrlToGet, "/")));
                            }
                            // An empty heading gives an empty name, or the bare folder prefix with
                            // getpath.
                            return (getpath ? path + @"\" : "") + dspname;
                        }
                        return (getpath ? path + @"\" : "") + FileSystem.StablizeFileName(FileSystem.ExtractFileName(this.UrlToGet, "/"));
                    }
                    return (getpath ? path + @"\" : "") + FileSystem.StablizeFileName(FileSystem.ExtractFileName(this.UrlToGet, "/"));

                }
                return (getpath ? path + @"\" : "") + FileSystem.StablizeFileName(FileSystem.ExtractFileName(this.UrlToGet, "/"));
            }
            catch
            {
                // Any read or regex failure falls back to the URL-segment name.
                return (getpath ? path + @"\" : "") + FileSystem.StablizeFileName(FileSystem.ExtractFileName(this.UrlToGet, "/"));
            }
        }

        /// <summary>
        /// Starts the from html source
        /// </summary>
        /// <param name="strURL"></param>
        public override void Start(string strURL)
        {
            this.canceled = false;
            this.UrlToGet = strURL;
            if (this.UrlToGet.Trim() != "")
            {
                // A cached trailer counts only if it already holds links; otherwise the page is
                // fetched again.
                Trailer foundTrailer = (Trailer)ParentBehavior.theCache.FindInCollection(strURL);
                if (foundTrailer != null && foundTrailer.links.Count > 0)
                {
                    this.Start((ITrailer)foundTrailer);
                    return;
                }
                // An unknown URL gets a new trailer of this behaviour, so its link reaches the
                // behaviour's download folder.
                if (this.Trailer == null)
                {
                    // An existing Trailer, such as one set by Start(ITrailer), is kept and filled
                    // instead.
                    this.Trailer = this.ParentBehavior.CreateTrailer();
                    this.Trailer.Url = strURL;
                }
                SystemEvents.OnSetStatus(this, new SetStatusEventArgs(LanguageDictionary.Instance.GetStringTranslation("Started getting link"), -1));
                // Cleared so links from a previous page are not offered again.
                this.lstLinks.Clear();

                // This name is computed before trailing slashes are stripped below; the save path
                // is computed after.
                this.LinkCatched.Name = GetGoogleFLVName(false);

                try
                {
                    while (this.UrlToGet.Length > 0 && this.UrlToGet.Substring(this.UrlToGet.Length - 1, 1) == "/" )   
                        this.UrlToGet = this.UrlToGet.Substring(0, this.UrlToGet.Length - 1);
                    SystemEvents.OnArrangeAuthontication(this.wcCheck, myProxy);
                    this.ParentBehavior.ArrangeWebClient(this.wcCheck);
                    // Trick for YT
                    this.wcCheck.DownloadFileAsync(new Uri(this.ParentBehavior.GetSafeRssFeed(this.UrlToGet.Replace("http://youtube.com/?", "http://youtube.com/watch?"))), this.tempPage = this.GetGoogleFLVName(true));
                }
                catch
                {
                    // A failure while setting up the request shows key 3 and raises no
                    // link-acquired event.
                    MessageBox.Show(LanguageDictionary.Instance.GetTranslationFromKey("3"));
                }
            }
            else
            {
                // A blank or whitespace URL shows key 4 and starts nothing.
                MessageBox.Show(LanguageDictionary.Instance.GetTranslationFromKey("4"));
            }
        }

        /// <summary>
        /// Sets LinkCatched.Name on the current LinkCatched object before the trailer is assigned.
        /// </summary>
        public override void Start(ITrailer t)
        {
            this.UrlToGet = t.Url;
            this.LinkCatched.Name = GetGoogleFLVName(false);
            this.Trailer = (Trailer)t;

            if (t.Links.Count == 0)
            {
                // Start(string) keeps this trailer, since Trailer is now set, and may still pick
                // up a cached trailer for the URL that has links.
                this.Start(t.Url);
                return;
            }
            this.StartFromTrailerLinks(t);
        }

        /// <summary>
        /// Uses the trailer's first stored link without downloading anything.
        /// </summary>
        public override void StartFromTrailerLinks(ITrailer t)
        {
            this.LinkCatched = (LinkStruct)t.Links[0];

            //YOUTUBE
            if (this.LinkCatched.Name.LastIndexOf(t.Links[0].Ext) == -1 || this.LinkCatched.Name.LastIndexOf(t.Links[0].Ext) != this.LinkCatched.Name.Length - (t.Links[0].Ext).Length)
            {
                // Appends the link's own extension unless the name already ends with it, e.g.
                // "clip" with ".mp4" becomes "clip.mp4".
                this.LinkCatched.Name += t.Links[0].Ext;
            }

            // A fresh AsyncCompletedEventArgs with no error and no cancellation makes listeners
            // treat this like a successful download.
            BehaviourEvents.OnLinkAckquiredFromExtractor(ParentBehavior, new AsyncCompletedEventArgs(null, false, null));
            SystemEvents.OnSetStatus(this, new SetStatusEventArgs(LanguageDictionary.Instance.GetTranslationFromKey("203"), -1));
        }
        #endregion
    }
}
