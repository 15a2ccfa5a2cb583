using System;
using AlriFen.Classes;
using System.Windows.Forms;
using System.ComponentModel;

namespace AlriFen
{
    public class CIMDBLinkExtractor : CLinkExtractor
    {
        public CIMDBLinkExtractor() : base() { }

        public override void Start(string strURL)
        {
            string strLinkName = "";
            string strLinkExt = "";
            string strTrailerName = "";

            // if url exist
            UrlToGet = strURL;
            if (UrlToGet.Trim() != "")
            {
                Trailer curTrailer;
                // The lookup comes before the branch so that both paths can name the file from the
                // cached trailer's links. When it returns null, the file name falls back to the
                // last "/" segment of the link.
                curTrailer = TrailerCollection.theCache.FindInCollection(strURL);

                if (strURL.Trim().Substring(0, 7) != "http://")
                {
                    LinkCatched = strURL;
                    strTrailerName = FileSystem.ExtractFileName(LinkCatched, "/");

                    #region filling link name
                    // The loop does not stop at the first match, so if several entries share the
                    // link, the last one sets the name and extension.
                    if (curTrailer != null)
                        for (int i = 0; i < curTrailer.links.Count; i++)
                            if (LinkCatched == ((LINK_STRUCT)curTrailer.links[i]).Link)
                            {
                                strLinkName = ((LINK_STRUCT)curTrailer.links[i]).Name;
                                strLinkExt = ((LINK_STRUCT)curTrailer.links[i]).Ext;
                                strTrailerName = curTrailer.name;
                            }
                    #endregion

                    // generate trailer name
                    if (curTrailer != null)
                        DownloadFileName = FileSystem.StablizeFileName(curTrailer.name + "_" + strLinkName + strLinkExt, 100);
                    else
                        DownloadFileName = strTrailerName;

                    // Cancelled is false because nothing here can be cancelled.
                    OnLinkAckquireCompletedEvent(new AsyncCompletedEventArgs(null, false, null));
                }
                else
                {
                    #region Search For IMDB Links
                    frmIMDBLinks frmLinks = new frmIMDBLinks();
                    frmLinks.Trailer = curTrailer;

                    // A URL containing "/trailers-screenplay-" is loaded as a direct link page
                    // instead of a listing.
                    if (UrlToGet.IndexOf("/trailers-screenplay-") != -1)
                    {
                        frmLinks.txtDirectGetLink.Text = UrlToGet;
                        frmLinks.LoadLinksList();
                        frmLinks.StartWithDirectLink();
                    }
                    else
                    {
                        // A "/" and then "trailers" are appended when missing. For example,
                        // ".../title/tt01" becomes ".../title/tt01/trailers".
                        if (strURL.Trim().Substring(strURL.Trim().Length - 1) != @"/")
                            strURL = strURL.Trim() + @"/";
                        if (strURL.Trim().Substring(strURL.Trim().Length - 8) != "trailers")
                            strURL = strURL.Trim() + "trailers";

                        frmLinks.txtURLToGet.Text = strURL;
                        frmLinks.LoadLinksList();
                        frmLinks.Start();
                    }
                    // The selection can only be read after this call, because ShowDialog blocks
                    // until the dialog closes.
                    frmLinks.ShowDialog((Form)CommonFunctions.CurrentFrmAlriFen);

                    // When nothing is selected, LinkCatched keeps whatever value it held before.
                    if (frmLinks.lstLinks.SelectedItem != null)
                        LinkCatched = ((LINK_STRUCT)frmLinks.lstLinks.SelectedItem).Link;

                    strLinkName = "";
                    strLinkExt = "";
                    strTrailerName = FileSystem.ExtractFileName(LinkCatched, "/");

                    if (curTrailer != null)
                        for (int i = 0; i < curTrailer.links.Count; i++)
                            if (LinkCatched == ((LINK_STRUCT)curTrailer.links[i]).Link)
                            {
                                strLinkName = ((LINK_STRUCT)curTrailer.links[i]).Name;
                                strLinkExt = ((LINK_STRUCT)curTrailer.links[i]).Ext;
                                strTrailerName = curTrailer.name;
                            }

                    // generate trailer name
                    if (curTrailer != null)
                        DownloadFileName = FileSystem.StablizeFileName(curTrailer.name + "_" + strLinkName + strLinkExt, 100);
                    else
                        DownloadFileName = strTrailerName;

                    // The dialog's FormCanceled flag is passed as Cancelled, so listeners can tell
                    // a dismissed picker from a chosen link.
                    OnLinkAckquireCompletedEvent(new AsyncCompletedEventArgs(null, frmLinks.FormCanceled, null));
                    #endregion
                }
            }
        }

        public override void StartFromTrailerLinks(Trailer t)
        {

            // Only the trailer's url is used; Start(string) looks the trailer up again in the
            // cache.
            Start(t.url);
        }

        public override void Start(Trailer t)
        {
            // Behaves the same as StartFromTrailerLinks.
            Start(t.url);
        }

        public override void CheckDownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
