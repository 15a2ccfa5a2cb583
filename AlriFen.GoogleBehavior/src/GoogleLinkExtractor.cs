/*
 * Resolves the downloadable video link for a page URL and hands it to the parent behaviour.
 * Start(string) either takes a direct download URL as it is, reuses links that a cached trailer
 * already holds, or saves the page to the temp folder with an asynchronous download.
 * CheckDownloadFileCompleted then reads that saved page, asks the "Google" extraction for its
 * links and caches them on the trailer. When several links are found the user picks one in a
 * dialog, and the choice is written into LinkCatched under the name built earlier. The paths that
 * reach a result report through BehaviourEvents.OnLinkAckquiredFromExtractor, and UrlToGet,
 * Trailer, LinkCatched and tempPage carry the state between these steps.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using AlriFen.Common.WindowsForms;
using AlriFen.Events;
using AlriFen.Localization;
using AlriFen.Extension;
using System.Text;

namespace AlriFen
{
    /// <summary>
    /// also extract from youtube
    /// </summary>
    class GoogleLinkExtractor : AlriFen.Common.WindowsForms.LinkExtractor
    {

        /// <summary>
        /// Reads the page at tempPage once the download reports completion. Error and cancellation
        /// pass e on and return early; on success the link-acquired event is raised once, from the
        /// finally block, with the dialog's Canceled flag, even when reading or extracting throws.
        /// </summary>
        public override void CheckDownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            SystemEvents.OnSetStatus(this, new SetStatusEventArgs(LanguageDictionary.Instance.GetStringTranslation("Link get completed."), -1));
            // The empty catch keeps a failing status or event call from stopping the success path
            // below.
            try
            {
                // The status is reported as error, cancel or success. Error and cancel are
                // reported as the link-acquired event before returning.
                if (e.Error != null)
                {
                    SystemEvents.OnSetStatus(this, new SetStatusEventArgs(LanguageDictionary.Instance.GetTranslationFromKey("201"), -1));
                    BehaviourEvents.OnLinkAckquiredFromExtractor(ParentBehavior, e);
                    return;
                }
                else if (e.Cancelled)
                {
                    SystemEvents.OnSetStatus(this, new SetStatusEventArgs(LanguageDictionary.Instance.GetTranslationFromKey("202"), -1));
                    BehaviourEvents.OnLinkAckquiredFromExtractor(ParentBehavior, e);
                    return;
                }
                else
                {
                    SystemEvents.OnSetStatus(this, new SetStatusEventArgs(LanguageDictionary.Instance.GetTranslationFromKey("203"), -1));
                }
            }
            catch
            {
            }
            // The form is created before the try so the finally block can read its Canceled flag
            // even when no dialog was shown.
            frmVideoLinks frm = new frmVideoLinks();
            try
            {

                string strData = "";
                // canceled is checked separately from e.Cancelled; when it is set nothing is read
                // and only the finally event is raised.
                if (!canceled)
                {
                    // The page is read from the path it was saved to.
                    if (File.Exists(tempPage))
                    {
                        //no way a flv movie will be bigger than 30 megs ... it is dangerous to read it to the memory then, and trim it by regExp
                        if ((Extension.FileSystem.GetFileSize(tempPage) > 30000000 &&
                             System.Windows.Forms.MessageBox.Show(LanguageDictionary.Instance.GetStringTranslation("File size is bigger than 30MB, continue?"), "AlriFen", MessageBoxButtons.YesNo) == DialogResult.Yes) ||
                            Extension.FileSystem.GetFileSize(tempPage) < 30000000)
                        {
                            frm.lstLinks.Items.Clear();
                            // Reached for pages under 30,000,000 bytes, or larger ones only after
                            // the user answers Yes; the whole file is read into memory as UTF-8
                            // text.
                            strData = File.ReadAllText(tempPage, Encoding.GetEncoding("UTF-8"));

                            Extension.LinkStruct[] links = null;
                            // The page text is handed to the extraction registered under "Google",
                            // together with this extractor.
                            links = Extension.XMLExtentions.Instance.ExecuteExtractLinks("Google", this, strData);

                            // Found links are appended to the trailer's Links and the trailer is
                            // then added to the parent's cache, so a later Start(string) whose
                            // FindInCollection returns it with links calls Start(yt) instead of
                            // downloading again.
                            if (links.Length != 0)
                            {
                                foreach (LinkStruct link in links)
                                {
                                    if (Trailer != null)
                                        Trailer.Links.Add(link);
                                }
                            }
                            if (Trailer != null)
                                ParentBehavior.theCache.Add(Trailer);

                            // The list shows each link's Type and uses its Link as the value.
                            frm.lstLinks.DataSource = links;
                            frm.lstLinks.ValueMember = "Link";
                            frm.lstLinks.DisplayMember = "Type";

                            // Two or more links open the dialog modally over the main window;
                            // exactly one is selected without asking; none leaves SelectedItem
                            // null, so LinkCatched stays unchanged.
                            if (frm.lstLinks.Items.Count > 1)
                                frm.ShowDialog((IWin32Window)AvailableExtentions.CurrentFrmAlriFen);
                            else if (frm.lstLinks.Items.Count > 0)
                                frm.lstLinks.SelectedIndex = 0;
                            if (frm.lstLinks.SelectedItem != null)
                                if (!frm.IsDisposed)
                                {
                                    //should check if the extension is already there :-)
                                    if (LinkCatched.Name.LastIndexOf(((LinkStruct)(frm.lstLinks.SelectedItem)).Ext) == -1 ||
                                       LinkCatched.Name.LastIndexOf(((LinkStruct)(frm.lstLinks.SelectedItem)).Ext) != LinkCatched.Name.Length - ((LinkStruct)(frm.lstLinks.SelectedItem)).Ext.Length)
                                    {
                                        // Ext is appended unless Name already ends with it: for
                                        // Name "clip" and Ext ".flv" LastIndexOf gives -1, so it
                                        // becomes "clip.flv"; for "clip.flv" it gives 4, which
                                        // equals 8 - 4, so nothing is added.
                                        LinkCatched.Name += ((LinkStruct)(frm.lstLinks.SelectedItem)).Ext;
                                    }
                                    // The name is saved, the selected struct replaces LinkCatched
                                    // so its Link and other fields are taken, and the saved name
                                    // is put back.
                                    string LinkCatchedName = LinkCatched.Name;
                                    LinkCatched = (LinkStruct)(frm.lstLinks.SelectedItem);
                                    LinkCatched.Name = LinkCatchedName;
                                }
                        }
                    }
                    else
                    {
                        // Shown when no file exists at tempPage; the finally event still follows.
                        MessageBox.Show(LanguageDictionary.Instance.GetTranslationFromKey("2"));
                    }
                }
            }
            finally
            {
                // Raised with no error; whether it counts as cancelled comes only from the dialog,
                // not from e.
                BehaviourEvents.OnLinkAckquiredFromExtractor(ParentBehavior, new AsyncCompletedEventArgs(null, frm.Canceled, null));
            }
        }
        /// <summary>
        /// Entry for a trailer: with no stored links the page is fetched through Start(string),
        /// otherwise the stored links are offered at once without any download.
        /// </summary>
        public override void Start(Extension.ITrailer t)
        {
            UrlToGet = t.Url;
            // The trailer is set first: the link is made from it when first read.
            this.Trailer = (AlriFen.Common.WindowsForms.Trailer)t;
            // UrlToGet is already set here, so GetGoogleFLVName can use a cached trailer's name or
            // the title of a page saved earlier.
            LinkCatched.Name = GetGoogleFLVName(false);
            if (t.Links.Count == 0)
            {
                this.Start(UrlToGet);
            }
            else
            {
                StartFromTrailerLinks(t);
            }
        }

        /// <summary>
        /// Start from trailer links
        /// </summary>
        /// <param name="t"></param>
        public override void StartFromTrailerLinks(Extension.ITrailer t)
        {
            // Same selection flow as CheckDownloadFileCompleted, but fed from t.Links; items are
            // added one by one rather than bound as a DataSource, and nothing is cached.
            frmVideoLinks frm = new frmVideoLinks();

            frm.lstLinks.Items.Clear();
            for (int i = 0; i < t.Links.Count; i++)
            {
                LinkStruct ls = t.Links[i];
                frm.lstLinks.Items.Add(ls);
                frm.lstLinks.ValueMember = "Link";
                frm.lstLinks.DisplayMember = "Type";
            }

            if (frm.lstLinks.Items.Count > 1)
                frm.ShowDialog((IWin32Window)AvailableExtentions.CurrentFrmAlriFen);
            else if (frm.lstLinks.Items.Count > 0)
                frm.lstLinks.SelectedIndex = 0;
            if (frm.lstLinks.SelectedItem != null)
                if (!frm.IsDisposed)
                {
                    //should check if the extension is already there :-)
                    if (LinkCatched.Name.LastIndexOf(((LinkStruct)(frm.lstLinks.SelectedItem)).Ext) == -1 ||
                       LinkCatched.Name.LastIndexOf(((LinkStruct)(frm.lstLinks.SelectedItem)).Ext) != LinkCatched.Name.Length - ((LinkStruct)(frm.lstLinks.SelectedItem)).Ext.Length)
                    {
                        LinkCatched.Name += ((LinkStruct)(frm.lstLinks.SelectedItem)).Ext;
                    }
                    // As on the download path, the selected struct replaces LinkCatched and keeps
                    // the name built just above.
                    string LinkCatchedName = LinkCatched.Name;
                    LinkCatched = (LinkStruct)(frm.lstLinks.SelectedItem);
                    LinkCatched.Name = LinkCatchedName;
                }
            // Here the event is raised directly before returning, followed by the success status.
            BehaviourEvents.OnLinkAckquiredFromExtractor(ParentBehavior, new AsyncCompletedEventArgs(null, frm.Canceled, null));
            SystemEvents.OnSetStatus(this, new SetStatusEventArgs(LanguageDictionary.Instance.GetTranslationFromKey("203"), -1));
        }
        /// <summary>
        /// A blank or whitespace URL only shows message "4". A cached trailer whose links list is
        /// not empty is passed to Start(ITrailer) instead of downloading.
        /// </summary>
        public override void Start(string strURL)
        {
            UrlToGet = strURL;
            if (UrlToGet.Trim() != "")
            {
                Trailer yt = (AlriFen.Common.WindowsForms.Trailer)ParentBehavior.theCache.FindInCollection(strURL);
                if (yt != null)
                {
                    if (yt.links.Count > 0)
                    {
                        this.Start(yt);
                        return;
                    }
                }

                // An unknown URL gets a new trailer of this behaviour, so the link reaches its
                // download folder.
                if (Trailer == null)
                {
                    Trailer = ParentBehavior.CreateTrailer();
                    Trailer.Url = strURL;
                }
                // LinkCatched is tied to the trailer before any path below reports it.
                LinkCatched.Trailer = Trailer;
                LinkCatched.Name = GetGoogleFLVName(false);
                // A URL containing the direct videodownload address is already the file link, so
                // no page is fetched; ".flv" is added when the extracted extension, with dots and
                // spaces removed, is empty, so "clip" becomes "clip.flv".
                if (strURL.IndexOf("http://vp.video.google.com/videodownload?") != -1)
                {
                    LinkCatched.Link = strURL;
                    LinkCatched.Name = GetGoogleFLVName(false);
                    if (Extension.FileSystem.ExtractFileExtension(LinkCatched.Name, "/").Trim().Replace(".", "") == "")
                        LinkCatched.Name += ".flv";
                    BehaviourEvents.OnLinkAckquiredFromExtractor(ParentBehavior, new AsyncCompletedEventArgs(null, false, null));  //cancelled is false,
                    SystemEvents.OnSetStatus(this, new SetStatusEventArgs(LanguageDictionary.Instance.GetTranslationFromKey("203"), -1));
                    return;
                }

                try
                {
                    // Trailing slashes are removed one at a time, so ".../watch//" becomes
                    // ".../watch"; the Length check stops at an empty string, and an all-slash URL
                    // then fails in the Uri constructor and lands in the catch.
                    while (UrlToGet.Length > 0 && UrlToGet.Substring(UrlToGet.Length - 1,1) == "/")
                    {
                        UrlToGet = UrlToGet.Substring(0, UrlToGet.Length - 1);
                    }

                    // Authentication and the behaviour's web client settings are applied to
                    // wcCheck before the download starts.
                    SystemEvents.OnArrangeAuthontication(this.wcCheck, this.myProxy);
                    ParentBehavior.ArrangeWebClient(wcCheck);

                    SystemEvents.OnSetStatus(this, new SetStatusEventArgs(LanguageDictionary.Instance.GetStringTranslation("Started getting link"), -1));
                    // The page is saved under the temp name, and CheckDownloadFileCompleted reads
                    // it back from the same path, kept in tempPage.
                    tempPage = GetGoogleFLVName(true);
                    // The download runs asynchronously, so this method returns before the page is
                    // written and the result is handled on completion.
                    this.wcCheck.DownloadFileAsync(new System.Uri(UrlToGet), tempPage);
                }
                catch
                {
                    // Any exception while preparing or starting the download, such as an invalid
                    // URI, shows message "3" and raises no link event.
                    MessageBox.Show(LanguageDictionary.Instance.GetTranslationFromKey("3"));
                }
            }
            else
            {
                MessageBox.Show(LanguageDictionary.Instance.GetTranslationFromKey("4"));
            }
        }


        /// <summary>
        /// Full path of the page saved by Start(string) and read back in
        /// CheckDownloadFileCompleted.
        /// </summary>
        private string tempPage;

        /// <summary>
        /// Returns a name for the link or, with getpath, a full path in the temp folder. It tries a
        /// cached trailer's non-blank name, then GetFLVFilename's result, then the stabilized last
        /// URL segment. With a path, StablizeFileName gets 258 minus the prefix length: for
        /// "C:\Temp" the prefix "C:\Temp\" has 8 characters, giving 250.
        /// </summary>
        private string GetGoogleFLVName(bool getpath)
        {
            string arrPath = Path.GetFullPath(ParentBehavior.GetTempFolder());
            Trailer t = (Trailer)ParentBehavior.theCache.FindInCollection(UrlToGet);
            if (t != null)
                if (t.name.Trim() != "")
                    if (!getpath)
                        return Extension.FileSystem.StablizeFileName(t.name);
                    else
                        return arrPath + @"\" + Extension.FileSystem.StablizeFileName(t.name, 258 - (arrPath + @"\").Length);

            // With getpath every result of GetFLVFilename starts with the folder, so the fallback
            // below is reached only without it.
            string strFileName = GetFLVFilename(getpath, false);
            if (strFileName.Trim() == "")
            {
                if (!getpath)
                    return Extension.FileSystem.StablizeFileName(Extension.FileSystem.ExtractFileName(UrlToGet, "/"));
                else
                    return arrPath + @"\" + Extension.FileSystem.StablizeFileName(Extension.FileSystem.ExtractFileName(UrlToGet, "/"), 258 - (arrPath + @"\").Length);
            }
            return strFileName;
        }

        /// <summary>
        /// Looks for a page already saved in the temp folder under the stabilized last URL segment
        /// and, if it can be read, names the link after its first title element; in every other
        /// case, exceptions included, that URL segment is the name.
        /// </summary>
        private string GetFLVFilename(bool getpath, bool deleteintermediatefiles)
        {
            string arrPath = Path.GetFullPath(ParentBehavior.GetTempFolder());
            string strFileName = "";
            try
            {
                if (File.Exists(arrPath + @"\" + Extension.FileSystem.StablizeFileName(Extension.FileSystem.ExtractFileName(this.UrlToGet, "/"))))
                {
                    // Same 30,000,000-byte rule as the download path; a large page the user
                    // declines falls back to the URL segment.
                    if ((Extension.FileSystem.GetFileSize(arrPath + @"\" + Extension.FileSystem.StablizeFileName(Extension.FileSystem.ExtractFileName(this.UrlToGet, "/"))) > 30000000 &&
                         System.Windows.Forms.MessageBox.Show(LanguageDictionary.Instance.GetStringTranslation("File size is bigger than 30MB, continue?"), "AlriFen", MessageBoxButtons.YesNo) == DialogResult.Yes) ||
                        Extension.FileSystem.GetFileSize(arrPath + @"\" + Extension.FileSystem.StablizeFileName(Extension.FileSystem.ExtractFileName(this.UrlToGet, "/"))) < 30000000)
                    {
                        String strData = File.ReadAllText(arrPath + @"\" + Extension.FileSystem.StablizeFileName(Extension.FileSystem.ExtractFileName(this.UrlToGet, "/")), Encoding.GetEncoding("UTF-8"));
                        // The lazy pattern spans newlines and stops at the first closing tag; only
                        // the first match is used, with line breaks and tabs removed before
                        // stabilizing.
                        string strXPattern = "<title>(.|\n)*?</title>";
                        Regex r = new Regex(strXPattern, RegexOptions.IgnoreCase);
                        MatchCollection m;

                        m = r.Matches(strData);
                        if (m.Count != 0)
                        {
                            string title = "";
                            foreach (Match match in m)
                            {
                                title = Extension.FileSystem.StablizeFileName(Extractor.Extract(match.Value).Replace("\n", "").Replace("\r", "").Replace("\t", ""));
                                break;
                            }



                            // The saved page is deleted only when a title was found and the flag
                            // is set; the call in this class passes false.
                            if (deleteintermediatefiles)
                                File.Delete(arrPath + @"\" + Extension.FileSystem.StablizeFileName(Extension.FileSystem.ExtractFileName(this.UrlToGet, "/")));
                            strFileName = (getpath == true ? arrPath + @"\" : "") + title;
                        }
                        else
                        {
                            strFileName = (getpath == true ? arrPath + @"\" : "") + Extension.FileSystem.StablizeFileName(Extension.FileSystem.ExtractFileName(this.UrlToGet, "/"));
                        }
                    }
                    else
                    {
                        strFileName = (getpath == true ? arrPath + @"\" : "") + Extension.FileSystem.StablizeFileName(Extension.FileSystem.ExtractFileName(this.UrlToGet, "/"));
                    }
                }
                else
                {
                    strFileName = (getpath == true ? arrPath + @"\" : "") + Extension.FileSystem.StablizeFileName(AlriFen.Extension.FileSystem.ExtractFileName(this.UrlToGet, "/"));
                }
            }
            catch
            {
                // Any failure, including reading the file or the title, falls back to the
                // stabilized URL segment.
                strFileName = (getpath == true ? arrPath + @"\" : "") + AlriFen.Extension.FileSystem.StablizeFileName(Extension.FileSystem.ExtractFileName(this.UrlToGet, "/"));
            }
            return strFileName;
        }
    }
}
