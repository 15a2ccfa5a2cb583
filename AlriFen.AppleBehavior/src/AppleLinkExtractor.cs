/*
 * Finds the downloadable link for a trailer page. A URL ending in .mov is taken as the link
 * itself; any other URL opens the frmAppleLinks dialog, which loads or fetches candidate links and
 * lets the user pick one. Start(string) first settles which trailer the request belongs to, then
 * fills LinkCatched. Both paths report through OnLinkAckquiredFromExtractor with ParentBehavior as
 * sender, which is what AppleBehavior's handler checks for, and then set the status text.
 * ParentBehavior must be assigned before Start.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using AlriFen.Localization;
using AlriFen.Common.WindowsForms;
using HtmlAgilityPack;
using AlriFen.Extension;
using AlriFen.Events;

namespace AlriFen
{
    public class AppleLinkExtractor : LinkExtractor
    {
        public AppleLinkExtractor()
        {
            this.LinkCatched.Trailer = this.Trailer;
        }

        public override void Start(string strURL)
        {
            // When no trailer is set, it is looked up in the behaviour's cache by URL; an unknown
            // URL gets a new trailer of this behaviour, so the link reaches its download folder.
            if (this.Trailer == null)
            {
                this.Trailer = this.ParentBehavior.theCache.FindInCollection(strURL);
            }
            if (this.Trailer == null)
            {
                this.Trailer = this.ParentBehavior.CreateTrailer();
                this.Trailer.Url = strURL;
            }
            this.LinkCatched.Trailer = this.Trailer;
            this.UrlToGet = strURL;
            if (this.UrlToGet.Trim() != "")
            {
                // A URL that does not end in .mov is treated as a page rather than a movie file,
                // so it goes through the dialog.
                if (this.UrlToGet.Trim().Substring(this.UrlToGet.Trim().Length - 4, 4) != ".mov")
                {
                    frmAppleLinks f = new frmAppleLinks(this);
                    Trailer t = (Trailer)this.ParentBehavior.theCache.FindInCollection(strURL);
                    f.Trailer = t;
                    if (FileSystem.ExtractFileExtension(this.UrlToGet, "/") == ".xml" && this.UrlToGet.IndexOf("itms://") != -1)
                    {
                        f.txtDirectGetLink.Text = this.UrlToGet.Substring(this.UrlToGet.IndexOf("itms://")).Replace("itms://", "http://");
                        f.LoadLinksList();
                        if (t != null && t.Links.Count < 1)
                        {
                            f.StartWithDirectLink();
                        }
                    }
                    else
                    {
                        if (FileSystem.ExtractFileExtension(this.UrlToGet, "/") == ".xml" && this.UrlToGet.IndexOf("itpc://") != -1)
                        {
                            f.txtDirectGetLink.Text = this.UrlToGet.Substring(this.UrlToGet.IndexOf("itpc://")).Replace("itpc://", "http://");
                            f.LoadLinksList();
                            if (t != null && t.Links.Count < 1)
                            {
                                f.StartWithDirectLink();
                            }
                        }
                        else
                        {
                            f.txtURLToGet.Text = strURL;
                            f.LoadLinksList();
                            if (t != null && t.Links.Count < 1)
                            {
                                f.Start();
                            }
                        }
                    }
                    // The dialog is modal, so Start returns only after it closes. A cancelled
                    // dialog or an empty link leaves LinkCatched.Link unset, but the event still
                    // fires and carries the cancel flag.
                    f.ShowDialog((IWin32Window)AvailableExtentions.CurrentFrmAlriFen);
                    if (!f.FormCanceled && !string.IsNullOrEmpty(f.txtLink.Text))
                    {
                        this.LinkCatched.Link = f.txtLink.Text;
                        this.LinkCatched.Name = FileSystem.ExtractFileName(this.LinkCatched.Link, "/");
                    }
                    BehaviourEvents.OnLinkAckquiredFromExtractor(this.ParentBehavior, new AsyncCompletedEventArgs(null, f.FormCanceled, null));
                    SystemEvents.OnSetStatus(this, new SetStatusEventArgs(LanguageDictionary.Instance.GetTranslationFromKey("203"), -1));
                    return;
                }
                // A .mov URL is the link itself, and its name is the last path segment.
                this.LinkCatched.Link = this.UrlToGet;
                this.LinkCatched.Name = FileSystem.ExtractFileName(this.LinkCatched.Link, "/");
                BehaviourEvents.OnLinkAckquiredFromExtractor(this.ParentBehavior, new AsyncCompletedEventArgs(null, false, null));
                SystemEvents.OnSetStatus(this, new SetStatusEventArgs(LanguageDictionary.Instance.GetTranslationFromKey("203"), -1));
            }
        }

        public override void StartFromTrailerLinks(ITrailer t)
        {
            this.LinkCatched.Trailer = t;
            this.Start(t);
        }

        /// <summary>
        /// Start(ITrailer) does not set Trailer, so Start(string) looks t.Url up in the cache and
        /// replaces LinkCatched.Trailer with the trailer it finds or creates.
        /// </summary>
        public override void Start(ITrailer t)
        {
            this.LinkCatched.Trailer = t;
            this.Start(t.Url);
        }

        public override void CheckDownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            throw new Exception(String.Format(LanguageDictionary.Instance.GetStringTranslation("{0}: The method or operation is not implemented."), "CheckDownloadFileCompleted"));
        }
    }
}
