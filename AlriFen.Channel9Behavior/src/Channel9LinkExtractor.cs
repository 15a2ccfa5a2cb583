/*
 * Finds the media links for one page. When the cache already holds a trailer with links, those
 * links are offered at once. Otherwise the page is downloaded asynchronously to a temp file, and
 * CheckDownloadFileCompleted reads it and extracts links with the XMLExtentions handler. The
 * extracted links are stored on the trailer and cached. One link is chosen automatically if it is
 * the only one, or through the frmVideoLinks dialog if there are several. Each path ends by
 * raising LinkAckquiredFromExtractor with ParentBehavior as sender, which lets the parent
 * behaviour forward LinkCatched and Trailer.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Text;
using System.Text.RegularExpressions;
using AlriFen.Common.WindowsForms;
using AlriFen.Extension;
using AlriFen.Events;
using AlriFen.Localization;

namespace AlriFen
{
  public class Channel9LinkExtractor : LinkExtractor
  {
    /// <summary>
    /// The dialog that lists the found links; lstLinksStartDownload reads its items by index.
    /// </summary>
    frmVideoLinks frm;
    // The temp page is read back under the name it was saved under: once saved, the page's own
    // title would name it otherwise.
    String tempPage;
    public Channel9LinkExtractor()
    {
    }

    public override void CheckDownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
    {
      SystemEvents.OnSetStatus(this, new SetStatusEventArgs(LanguageDictionary.Instance.GetStringTranslation("Get link completed."), -1));
      try
      {
        // On error or cancellation, the event is raised here and the method returns before the
        // second try, so it fires once on these paths.
        if (e.Error != null)
        {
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
        String submtchtxt;
        if (!canceled)
        {
          if (File.Exists(tempPage))
          {
            // Files over 30,000,000 bytes are read only if the user agrees, and smaller files are
            // read directly. A size of exactly 30,000,000 matches neither test and is skipped.
            if ((FileSystem.GetFileSize(tempPage) > 30000000 && MessageBox.Show(LanguageDictionary.Instance.GetStringTranslation("File size is bigger than 30MB, continue?"), "AlriFen", MessageBoxButtons.YesNo) == DialogResult.Yes)
                || (FileSystem.GetFileSize(tempPage) < 30000000))
            {
              submtchtxt = File.ReadAllText(tempPage, Encoding.GetEncoding("UTF-8"));
              LinkStruct[] lsResults = null;
              lsResults = XMLExtentions.Instance.ExecuteExtractLinks("Channel9", this, submtchtxt);

              // show dialog for multiple links (sources).
              frm = new frmVideoLinks();
              frm.lstLinks.Items.Clear();
              if (lsResults.Length != 0)
              {
                foreach (LinkStruct _ls in lsResults)
                {
                  if (Trailer != null)
                    Trailer.Links.Add(_ls);
                }

                // Caching the trailer with its links lets a later Start(url) for the same URL take
                // the StartFromTrailerLinks path without downloading.
                if (Trailer != null)
                  ParentBehavior.theCache.Add(Trailer);

                frm.lstLinks.DataSource = lsResults;
                frm.lstLinks.ValueMember = "Link";
                frm.lstLinks.DisplayMember = "Type";
                if (lsResults.Length == 1)
                {
                  // With a single link, it is taken without showing the dialog, and the extension
                  // check below is not applied.
                  lstLinksStartDownload(0);
                }
                else
                {
                  if (frm.lstLinks.Items.Count > 1)
                    frm.ShowDialog((IWin32Window)AvailableExtentions.CurrentFrmListing);
                  else if (frm.lstLinks.Items.Count > 0)
                    frm.lstLinks.SelectedIndex = 0;

                  if (frm.lstLinks.SelectedItem != null && !frm.IsDisposed)
                  {
                    // The extension is appended unless the name already ends with it. "Talk" with
                    // ".wmv" gives LastIndexOf -1, so the name becomes "Talk.wmv". "Talk.wmv"
                    // gives index 4, which equals 8-4, so the name is left unchanged.
                    if (LinkCatched.Name.LastIndexOf(((LinkStruct)frm.lstLinks.SelectedItem).Ext) == -1 || (LinkCatched.Name.LastIndexOf(((LinkStruct)frm.lstLinks.SelectedItem).Ext) != LinkCatched.Name.Length - ((LinkStruct)frm.lstLinks.SelectedItem).Ext.Length))
                    {
                      LinkCatched.Name += ((LinkStruct)frm.lstLinks.SelectedItem).Ext;
                    }

                    lstLinksStartDownload(frm.lstLinks.SelectedIndex);
                  }
                  else
                  {
                    // A dismissed dialog leaves no selection, so the event raised in finally
                    // carries a null link.
                    LinkCatched = null;
                  }
                }
              }
            }
          }
          else
          {
            MessageBox.Show(LanguageDictionary.Instance.GetTranslationFromKey("2"));
          }
        }
      }
      finally
      { BehaviourEvents.OnLinkAckquiredFromExtractor(ParentBehavior, e); }
    }

    /// <summary>
    /// Start download of link.
    /// </summary>
    /// <param name="startWhich">Start from downloading which link.</param>
    private void lstLinksStartDownload(int startWhich)
    {
      // Only sets LinkCatched from the list item; no download is started here. The check Count >=
      // startWhich lets startWhich equal Count through, and the indexer then throws into the
      // catch, which shows a message. A busy web client also shows a message.
      canceled = false;

      if (frm.lstLinks.Items.Count >= startWhich && !wcCheck.IsBusy)
      {
        try
        {
          LinkCatched = (LinkStruct)frm.lstLinks.Items[startWhich];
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

    private String GetGoogleFLVName(bool getpath)
    {
      // The name is chosen in order from three sources: the cached trailer's name, the title
      // parsed from a saved page, or the last URL segment. With getpath, the full temp folder path
      // is prefixed and the name is limited to 258 minus the prefix length. For example, a
      // 21-character prefix caps the name at 237 characters.
      String strPath = Path.GetFullPath(ParentBehavior.GetTempFolder());
      Trailer t = (Trailer)ParentBehavior.theCache.FindInCollection(UrlToGet);
      if (t != null && t.Name.Trim() != "")
      {
        if (getpath == false)
          return FileSystem.StablizeFileName(t.Name);
        else
          return strPath + "\\" + FileSystem.StablizeFileName(t.Name, 258 - (strPath + "\\").Length);
      }
      else
      {
        String strResult = "";
        strResult = GetFLVFilename(getpath, false);
        if (strResult.Trim() == "")
        {
          if (getpath == false)
            return FileSystem.StablizeFileName(FileSystem.ExtractFileName(UrlToGet, "/"));
          else
            return strPath + "\\" + FileSystem.StablizeFileName(FileSystem.ExtractFileName(UrlToGet, "/"), 258 - (strPath + "\\").Length);
        }
        else
          return strResult;
      }
    }

    private String GetFLVFilename(bool getpath, bool deleteintermediatefiles)
    {
      String strPath = Path.GetFullPath(ParentBehavior.GetTempFolder()); ;
      String strResult;
      try
      {
        // The page is looked for under its URL-derived name in the temp folder; any missing file,
        // refused size or exception falls back to that name.
        if (File.Exists(strPath + "\\" + FileSystem.StablizeFileName(FileSystem.ExtractFileName(UrlToGet, "/"))))
        {
          if ((FileSystem.GetFileSize(strPath + "\\" + FileSystem.StablizeFileName(FileSystem.ExtractFileName(UrlToGet, "/"))) > 30000000 && MessageBox.Show(LanguageDictionary.Instance.GetStringTranslation("File size is bigger than 30MB, continue?"), "AlriFen", MessageBoxButtons.YesNo) == DialogResult.Yes)
            || (FileSystem.GetFileSize(strPath + "\\" + FileSystem.StablizeFileName(FileSystem.ExtractFileName(UrlToGet, "/"))) < 30000000))
          {
            String strRead;
            strRead = File.ReadAllText(strPath + "\\" + FileSystem.StablizeFileName(FileSystem.ExtractFileName(UrlToGet, "/")), Encoding.GetEncoding("UTF-8"));

            String strPatt;
            String MovieName;

            // Takes the text from the marker comment to the first </h1> and strips the tags, tabs
            // and line breaks, with spaces becoming underscores. For example, "<!-- begin main
            // presentation code -->\n<h1>My Talk</h1>" gives "My_Talk" before stabilizing. Only
            // the first match is used.
            strPatt = "<!-- begin main presentation code -->(.|\n)*?</h1>";
            Regex rgPatt1 = new Regex(strPatt, RegexOptions.IgnoreCase);
            MatchCollection mc1;
            mc1 = rgPatt1.Matches(strRead);
            if (mc1.Count != 0)
            {
              MovieName = "";
              foreach (Match m1 in mc1)
              {
                MovieName = FileSystem.StablizeFileName(m1.Value.
                  Replace("<!-- begin main presentation code -->", "")
                  .Replace(" ", "_")
                  .Replace("<h1>", "")
                  .Replace("</h1>", "")
                  .Replace("\n", "")
                  .Replace("\r", "")
                  .Replace("\t", ""));
                break;
              }

              // The only caller here passes false, so the saved page is kept.
              if (deleteintermediatefiles)
              {
                File.Delete(strPath + "\\" + FileSystem.StablizeFileName(FileSystem.ExtractFileName(UrlToGet, "/")));
              }

              strResult = (getpath ? strPath + "\\" : "") + MovieName;
            }
            else
            {
              strResult = (getpath ? strPath + "\\" : "") + FileSystem.StablizeFileName(FileSystem.ExtractFileName(UrlToGet, "/"));
            }
          }
          else
          {
            strResult = (getpath ? strPath + "\\" : "") + FileSystem.StablizeFileName(FileSystem.ExtractFileName(UrlToGet, "/"));
          }
        }
        else
        {
          strResult = (getpath ? strPath + "\\" : "") + FileSystem.StablizeFileName(FileSystem.ExtractFileName(UrlToGet, "/"));
        }
      }
      catch
      {
        strResult = (getpath ? strPath + "\\" : "") + FileSystem.StablizeFileName(FileSystem.ExtractFileName(UrlToGet, "/"));
      }
      return strResult;
    }

    public override void Start(string strURL)
    {
      canceled = false;
      UrlToGet = strURL;
      if (UrlToGet.Trim() != "")
      {
        // A cached trailer that already has links skips the download entirely.
        Trailer t = (Trailer)ParentBehavior.theCache.FindInCollection(strURL);
        if (t != null && t.Links.Count > 0)
        {
          Start(t);
        }
        else
        {
          SystemEvents.OnSetStatus(this, new SetStatusEventArgs(LanguageDictionary.Instance.GetStringTranslation("Started getting link"), -1));

          lstLinks.Clear();
          // An unknown URL gets a new trailer of this behaviour, so the link reaches its download
          // folder.
          if (Trailer == null)
          {
            // Here t is either null or a cached trailer with no links, so that trailer is reused
            // before a new one is created.
            Trailer = (ITrailer)t ?? ParentBehavior.CreateTrailer();
            Trailer.Url = strURL;
          }
          // The name is derived before trailing slashes are stripped from UrlToGet below.
          LinkCatched.Name = GetGoogleFLVName(false);

          try
          {
            while (UrlToGet.Length > 0 && UrlToGet.Substring(UrlToGet.Length - 1, 1) == "/")
            {
              UrlToGet = UrlToGet.Substring(0, UrlToGet.Length - 1);
            }

            // Authentication, proxy and UTF-8 encoding are set on the client before the download
            // starts. The temp file path is fixed at the moment the download begins.
            SystemEvents.OnArrangeAuthontication(wcCheck, myProxy);
            ParentBehavior.ArrangeWebClient(wcCheck);
            wcCheck.DownloadFileAsync(new Uri(UrlToGet), tempPage = GetGoogleFLVName(true));
          }
          catch
          {
            MessageBox.Show(LanguageDictionary.Instance.GetTranslationFromKey("3"));
          }
        }
      }
      else
      {
        MessageBox.Show(LanguageDictionary.Instance.GetTranslationFromKey("4"));
      }
    }

    public override void Start(ITrailer t)
    {
      // Trailer is set first, so when there are no links Start(url) keeps this trailer rather than
      // creating a new one.
      UrlToGet = t.Url;
      Trailer = (Trailer)t;
      LinkCatched.Name = GetGoogleFLVName(false);
      if (t.Links.Count == 0)
        Start(t.Url);
      else
        StartFromTrailerLinks(t);
    }

    /// <summary>
    /// Gets link from trailer's collection, this aspect used to speed up the link catching.
    /// </summary>
    public override void StartFromTrailerLinks(ITrailer t)
    {
      // No download happens here. The dialog appears only when there is more than one link, and
      // the completion event fires right away with the dialog's Canceled flag as the cancelled
      // state.
      frm = new frmVideoLinks();
      frm.lstLinks.DataSource = t.Links;
      frm.lstLinks.ValueMember = "Link";
      frm.lstLinks.DisplayMember = "Type";

      if (frm.lstLinks.Items.Count > 1)
        frm.ShowDialog((IWin32Window)AvailableExtentions.CurrentFrmListing);
      else if (frm.lstLinks.Items.Count > 0)
        frm.lstLinks.SelectedIndex = 0;

      if (frm.lstLinks.SelectedItem != null && !frm.IsDisposed)
      {
        LinkCatched = (LinkStruct)frm.lstLinks.SelectedItem;
      }

      BehaviourEvents.OnLinkAckquiredFromExtractor(ParentBehavior, new AsyncCompletedEventArgs(null, frm.Canceled, null));
      SystemEvents.OnSetStatus(this, new SetStatusEventArgs(LanguageDictionary.Instance.GetTranslationFromKey("203"), -1));
    }
  }
}
