/*
 * Resolves a trailer URL into one named download link and announces it through behaviour events.
 * Start looks the URL up in the parent behaviour's cache. A value without an http(s) scheme is
 * taken as the link itself, while a web address opens a modal link-picking dialog. In both paths
 * the link is named from the cached trailer's name and the matching cached link's Name and Ext,
 * and then a link-acquired event and a status message are raised. The two ITrailer overloads both
 * end in Start(string).
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using AlriFen.Common.WindowsForms;
using AlriFen.Events;
using AlriFen.Localization;
using AlriFen.Extension;

namespace AlriFen
{
    public class IMDBLinkExtractor : LinkExtractor 
    {

        public IMDBLinkExtractor() : base() { }

        public override void Start(string strURL)
        {
            // Name and Ext stay empty unless a cached link matches, so a trailer with no matching
            // entry yields a name ending in just "_".
            string Name = "";
            string Ext = "";
            string fileName = "";
            UrlToGet = strURL;

            // A blank or whitespace-only URL does nothing: no trailer is created and no event is
            // raised.
            if (UrlToGet.Trim() != "")
            {
                // This direct cast throws InvalidCastException if the cache returns a non-null
                // object of another type.
                Trailer trl = (Trailer )ParentBehavior.theCache.FindInCollection(strURL);
                // The link is reported with this trailer; an unknown URL gets a new one of this
                // behaviour, so the link reaches its download folder.
                if (Trailer == null)
                    Trailer = trl;
                // A Trailer already assigned, for example by Start(ITrailer), is kept in
                // preference to the cached one.
                if (Trailer == null)
                {
                    Trailer = ParentBehavior.CreateTrailer();
                    Trailer.Url = strURL;
                }

                int i;
                if (!strURL.Trim().StartsWith("http://", StringComparison.Ordinal) && !strURL.Trim().StartsWith("https://", StringComparison.Ordinal))
                {
                    // ..use the url given by the trailer list
                    LinkCatched = new AlriFen.Extension.LinkStruct(strURL, null, null, null, Trailer);
                    fileName = FileSystem.ExtractFileName(LinkCatched.Link, "/");
                    if (trl != null)
                    {

                        // The loop does not break, so when several cached links match, the last
                        // one supplies Name and Ext.
                        for (i = 0; i < trl.links.Count; i++)
                        {
                            if (LinkCatched.Link == trl.links[i].Link)
                            {
                                Name = trl.links[i].Name;
                                Ext = trl.links[i].Ext;
                                fileName = trl.name;
                            }
                        }
                    }
                    if (trl != null)
                    {
                        // For example, trl.name "Movie", Name "HD" and Ext ".mov" give
                        // "Movie_HD.mov", which is passed to StablizeFileName with a limit of 100.
                        LinkCatched.Name = FileSystem.StablizeFileName(trl.name + "_" + Name + Ext, 100);
                    }
                    else
                    {
                        LinkCatched.Name = fileName;
                    }
                    // No dialog is involved here, so the event always reports not cancelled.
                    BehaviourEvents.OnLinkAckquiredFromExtractor(ParentBehavior, new AsyncCompletedEventArgs(null, false,null ));
                    SystemEvents.OnSetStatus(this, new SetStatusEventArgs(LanguageDictionary.Instance.GetTranslationFromKey("203"), -1));
                }
                else
                {

                    // ...show form with link and get the selected link

                    frmIMDBLinks frm = new frmIMDBLinks(this);

                    frm.Trailer = (Trailer)Trailer;

                    // URLs containing "/trailers-screenplay-" go straight to StartWithDirectLink;
                    // other URLs are turned into a trailers page address first.
                    if (UrlToGet.IndexOf("/trailers-screenplay-") != -1)
                    {
                        frm.txtDirectGetLink.Text = UrlToGet;
                        frm.LoadLinksList();
                        frm.StartWithDirectLink();
                    }
                    else
                    {
                        if (strURL.Trim().Substring(strURL.Trim().Length - 1) != "/")
                        {
                            strURL = strURL.Trim() + "/";
                        }
                        if (strURL.Trim().Substring(strURL.Trim().Length - 8) != "trailers")
                        {
                            strURL = strURL.Trim() + "trailers";
                        }

                        frm.txtURLToGet.Text = strURL;
                        frm.LoadLinksList();
                        frm.Start();

                    }

                    // The dialog is modal, so execution waits here until it closes.
                    frm.ShowDialog((IWin32Window)AvailableExtentions.CurrentFrmAlriFen);

                    // If the dialog is cancelled or nothing is selected, LinkCatched keeps its
                    // previous value, but the event below is still raised.
                    if (!frm.FormCanceled)
                    {
                        if (frm.lstLinks.SelectedItem != null)
                        {
                            LinkCatched = (LinkStruct )frm.lstLinks.SelectedItem;

                            Name = "";
                            Ext = "";
                            fileName = FileSystem.ExtractFileName(LinkCatched.Link, "/");
                            if (trl != null)
                            {
                                for (int j = 0; j < trl.links.Count; j++)
                                {
                                    if (LinkCatched.Link == trl.links[j].Link)
                                    {
                                        Name = trl.links[j].Name;
                                        Ext = trl.links[j].Ext;
                                        fileName = trl.name;
                                    }
                                }
                            }
                            if (trl != null)
                            {
                                // Links picked in the dialog are named as direct links are.
                                LinkCatched.Name = FileSystem.StablizeFileName(trl.name + "_" + Name + Ext, 100);
                            }
                            else
                            {
                                LinkCatched.Name = fileName;
                            }
                        }
                    }
                    // The cancel flag from the dialog is passed on, so listeners can tell whether
                    // a link was chosen.
                    BehaviourEvents.OnLinkAckquiredFromExtractor(ParentBehavior, new AsyncCompletedEventArgs(null, frm.FormCanceled, null));
                    SystemEvents.OnSetStatus(this, new SetStatusEventArgs(LanguageDictionary.Instance.GetTranslationFromKey("203"), -1));
                }   
                            
            }

        }

        /// <summary>
        /// Unlike Start(ITrailer), this overload leaves Trailer unchanged, so an existing or cached
        /// trailer is used.
        /// </summary>
        public override void StartFromTrailerLinks(ITrailer t)
        {
            Start(t.Url);
        }

        public override void Start(ITrailer t)
        {
            Trailer = (Trailer)t;
            Start(t.Url);
        }

        public override void CheckDownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Always throws; this extractor does no download-completion check.
            throw new Exception(string.Format(LanguageDictionary.Instance.GetStringTranslation("{0}: The method or operation is not implemented."), "CheckDownloadFileCompleted"));
        }

    }
}
