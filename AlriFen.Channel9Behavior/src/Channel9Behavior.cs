/*
 * Plugs a set of web feed pages into the WebBehavior framework. CurrentRSS picks a feed by index
 * into rssfeeds; GetRssFeedFileUrl adds the current page to that feed's address to build the
 * download URL. Once the page download succeeds, the saved page is read back from the temp folder
 * and split into items by handlers in XMLExtentions. Those handlers are keyed on "Channel9" and
 * the current type name, and each item they return is added to ParentCollection and theCache. Link
 * lookup is passed to a fresh Channel9LinkExtractor. Its completion comes back through a static
 * event that the constructor subscribes to, and is re-raised as a behaviour-level event.
 */
using System;
using System.Text;
using System.Net;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using AlriFen.Common.WindowsForms;
using AlriFen.Extension;
using AlriFen.Localization;
using AlriFen.Events;

namespace AlriFen
{
  public class Channel9Behavior : WebBehavior
  {
    /// <summary>
    /// Values count from 0, so VIDEOS, PODCASTS and SCREENCASTS are positions 0–2 in rssfeeds.
    /// CACHE, DELETED and DOWNLOADED are local lists that the code excludes from building a fetch
    /// URL and from resetting the collection.
    /// </summary>
    public enum RSS_TYPE
    {
      VIDEOS = 0,
      PODCASTS,
      SCREENCASTS,
      CACHE,
      DELETED,
      DOWNLOADED
    };

    public override String[] RSSFeeds
    {
      get { return rssfeeds; }
      set { rssfeeds = value; }
    }

    private String[] rssfeeds = new string[] { 
      "http://channel9.msdn.com/Media/Videos", 
      "http://channel9.msdn.com/Media/Podcasts/",
      "http://channel9.msdn.com/Media/Screencasts/",
      "http://channel9.msdn.com/ShowForum.aspx?ForumID=30"
    };

    /// <summary>
    /// Defaults to VIDEOS (0) until CurrentRSS or CurrentPageTypeName is set.
    /// </summary>
    RSS_TYPE currentRSS;
    /// <summary>
    /// Only the most recently started extractor is kept, and the completion handler reads its
    /// Trailer and LinkCatched. A second AckquireLink call before the first completes replaces it.
    /// </summary>
    Channel9LinkExtractor extractor;
    public Channel9Behavior()
    {
      // The event is static and shared by every extractor, so the handler checks the sender to
      // pick out completions for this behaviour.
      BehaviourEvents.LinkAckquiredFromExtractor += new LinkAckquiredFromExtractorEventHandler(extractor_LinkAckquireCompletedEvent);
    }

    /// <summary>
    /// The folder getters reset the current directory first, so the relative names they return
    /// resolve under the application's startup folder.
    /// </summary>
    public override String GetMovieFolder()
    {
      Environment.CurrentDirectory = Application.StartupPath;
      return "Channel9 Videos";
    }

    public override String UserFriendlyName
    {
      get
      {
        return LanguageDictionary.Instance.GetStringTranslation("Channel9 Videos");
      }
      set
      {
        // The name is read-only in practice: assigning it always throws.
        throw new Exception(String.Format(LanguageDictionary.Instance.GetStringTranslation("{0}: The method or operation is not implemented."), "UserFriendlyName - Set"));
      }
    }

    public override String GetTypeName()
    {
      return "Channel9Behavior";
    }

    public override String GetCacheFolder()
    {
      Environment.CurrentDirectory = Application.StartupPath;
      return "Channel9 Cache";
    }

    public override String GetTempFolder()
    {
      Environment.CurrentDirectory = Application.StartupPath;
      return "Channel9 Temp";
    }

    public RSS_TYPE CurrentRSS
    {
      get
      {
        return currentRSS;
      }
      set
      {
        // For web feeds, a new TrailerCollection replaces the old list and the page counter labels
        // are hidden. Image lists are cleared for every type.
        currentRSS = value;
        if (value != RSS_TYPE.CACHE && value != RSS_TYPE.DELETED && value != RSS_TYPE.DOWNLOADED)
        {
          /* new collection, so need recatch from RSS */
          ParentCollection = new TrailerCollection(this);
          ParentCollection.Items.Clear();

          AvailableExtentions.CurrentFrmListing.LblMovies.Visible = false;
          AvailableExtentions.CurrentFrmListing.LblOf.Visible = false;
          AvailableExtentions.CurrentFrmListing.LblSlash.Visible = false;
        }
        AvailableExtentions.CurrentFrmListing.Imagedownloaderlist.Clear();
        AvailableExtentions.CurrentFrmListing.ImageList1.Images.Clear();

        // The search box is shown only for the three local lists and hidden for web feeds.
        if (currentRSS != RSS_TYPE.CACHE && currentRSS != RSS_TYPE.DELETED && currentRSS != RSS_TYPE.DOWNLOADED)
        {
          AvailableExtentions.CurrentFrmListing.TxtSearch.Visible = false;
          AvailableExtentions.CurrentFrmListing.CmdSearch.Visible = false;
        }
        else
        {
          AvailableExtentions.CurrentFrmListing.TxtSearch.Visible = true;
          AvailableExtentions.CurrentFrmListing.CmdSearch.Visible = true;
        }

        // The list is placed just below CboPage and fills the rest of the form, less 20 pixels.
        // For example, with CboPage at Y 30 and 21 high on a 500-high form, the list starts at Y
        // 51 and is 500-30-21-20 = 429 high.
        AvailableExtentions.CurrentFrmListing.Trailers_list.Location =
            new System.Drawing.Point(0, AvailableExtentions.CurrentFrmListing.CboPage.Location.Y +
                AvailableExtentions.CurrentFrmListing.CboPage.Size.Height);
        AvailableExtentions.CurrentFrmListing.Trailers_list.Size =
            new System.Drawing.Size(((Form)AvailableExtentions.CurrentFrmListing).Size.Width,
                AvailableExtentions.CurrentFrmListing.Height -
                AvailableExtentions.CurrentFrmListing.CboPage.Location.Y -
                AvailableExtentions.CurrentFrmListing.CboPage.Size.Height - 20);
      }
    }

    /// <summary>
    /// Builds the name the downloaded page is stored under: the feed entry plus the page index,
    /// passed through ExtractFileName. GetFromPage stabilizes this name and reads the file from
    /// GetSourceDir.
    /// </summary>
    public override String GetRssFile()
    {
      Environment.CurrentDirectory = Application.StartupPath;
      return FileSystem.ExtractFileName((String)rssfeeds[(int)currentRSS] +
          "&PageIndex=" + CurrentPage.ToString() + "&d=0", "/");
    }

    public override String GetSourceDir()
    {
      Environment.CurrentDirectory = Application.StartupPath;
      return "Channel9 Temp";
    }

    public override String GetRssFeedFileUrl()
    {
      // Local lists return an empty string because they have nothing to fetch. For page 3 of
      // PODCASTS, the result is entry 1 of rssfeeds followed by "?Page=3".
      if (currentRSS != RSS_TYPE.CACHE && currentRSS != RSS_TYPE.DELETED && currentRSS != RSS_TYPE.DOWNLOADED)
      {
        return rssfeeds[(int)currentRSS] + "?Page=" + CurrentPage.ToString();
      }
      else
      {
        return "";
      }
    }

    public override String GetCacheFile()
    {
      Environment.CurrentDirectory = Application.StartupPath;
      return "Channel9 Cache/cachedcls.xml";
    }

    public override String GetDeletedsFolder()
    {
      Environment.CurrentDirectory = Application.StartupPath;
      return "Channel9deleted.xml";
    }

    public override String GetDownloadedsFolder()
    {
      Environment.CurrentDirectory = Application.StartupPath;
      return "Channel9downlded.xml";
    }

    public override void OnPageLoadCompleted(object sender, AsyncCompletedEventArgs e)
    {
      // The page is parsed only after a download that succeeded and was not cancelled. The
      // completion event is raised in every case so listeners can finish.
      if (e.Error == null && !e.Cancelled)
      {
        GetFromPage();
      }
      BehaviourEvents.OnPageLoadCompleted(this, e);
    }

    private void GetItem(String incomingData)
    {
      ITrailer theTrailer = null;
      // The item is built by the XML-driven handler. Adding it to theCache as well lets the link
      // extractor find it later by URL.
      theTrailer = XMLExtentions.Instance.ExecuteGetItem("Channel9", currentRSS.ToString(), this, incomingData);
      ParentCollection.Add(theTrailer);

      theCache.Add(theTrailer);
    }

    private String[] GetItems(String _strIncomingData)
    {
      return XMLExtentions.Instance.ExecuteGetItems<String[]>("Channel9", currentRSS.ToString(), this, _strIncomingData);
    }

    private void GetFromPage()
    {
      // Read as UTF-8, the same encoding that ArrangeWebClient sets on the web client.
      String incomingData = File.ReadAllText(GetSourceDir() + "/" + FileSystem.StablizeFileName(GetRssFile()), Encoding.GetEncoding("UTF-8"));
      String[] items = GetItems(incomingData);

      // An empty item list returns here, so no paging event is raised for that page.
      if (items != null && items.Length == 0)
      {
        return;
      }

      foreach (String item in items)
      {
        GetItem(item);
      }

      // Paging runs after all items are added. PagingCompleted fires only when the paging handler
      // returns true.
      GetNumberOfPage(incomingData);
    }

    private void GetNumberOfPage(String incomingData)
    {
      if (ArrangeGetPageNumber(this, incomingData))
        BehaviourEvents.OnPagingCompleted(this, new PagingCompletedEventArgs(MovieCount, CurrentFirst, CurrentLast, null));
    }

    private bool ArrangeGetPageNumber(WebBehavior _cwebbehavior, string incomingData)
    {
      return XMLExtentions.Instance.ExecuteGetPaging("Channel9", currentRSS.ToString(), this, incomingData);
    }

    public override void OnToolBarClick(ITreeNode Node)
    {
      XMLExtentions.Instance.ExecuteArrangeToolbarClick("Channel9", this, (TreeNode)Node);
    }

    public override ITreeNode[] ArrangeToolbar()
    {
      return (ITreeNode[])XMLExtentions.Instance.ExecuteArrangeToolbar("Channel9", this);
    }

    public override String AckquireLink(String url)
    {
      // Returns an empty string right away; the link arrives later through the completion event.
      extractor = new Channel9LinkExtractor();
      extractor.ParentBehavior = this;
      extractor.Start(url);
      return "";
    }

    public override string AckquireLink(ITrailer t)
    {
      extractor = new Channel9LinkExtractor();
      extractor.ParentBehavior = this;
      extractor.Start((Trailer)t);
      return "";
    }

    void extractor_LinkAckquireCompletedEvent(object sender, AsyncCompletedEventArgs e)
    {
      // Only completions raised with this behaviour as sender are forwarded, together with the
      // extractor's current trailer and link.
      if (sender == this)
      {
        BehaviourEvents.OnLinkAcquiredFromBehaviour(new LinkAckquiredFromBehaviourEventArgs(extractor.Trailer, extractor.LinkCatched, e.Error, e.Cancelled));
      }
    }

    public override void ArrangeWebClient(WebClient wcCheck)
    {
      wcCheck.Encoding = Encoding.GetEncoding("UTF-8");
    }

    public override void RetrieveClip(ITrailer t, System.Xml.XmlNode def)
    {
      XMLExtentions.Instance.ExecuteRSSRetrieveClip("Channel9", this, t, def);
    }

    public override void GetImage(ITrailer t)
    {
      // Reports completion at once with no image, so no image is fetched for this behaviour.
      BehaviourEvents.OnImageGot(new ImageGotEventArgs((Trailer)t, null));
    }

    public override void CancelImageGet()
    {

    }

    public override string CurrentPageTypeName
    {
      get
      {
        return currentRSS.ToString();
      }
      set
      {
        // Converts the name to the enum and goes through CurrentRSS, so the collection and form
        // layout are reset as well.
        CurrentRSS = (RSS_TYPE)AlriFen.DUSystem.SystemUtility.GetEnumValue<RSS_TYPE>(value);
      }
    }

    public override bool CanYouManageThisLink(string _strURL)
    {
      // The URL is trimmed, lower-cased and stripped of all spaces before the prefix test. Padded
      // or upper-case input still matches, with or without the scheme.
      _strURL = _strURL.Trim().ToLower().Replace(" ", "");
      if (_strURL.StartsWith("http://channel9.msdn.com/") || _strURL.StartsWith("channel9.msdn.com/"))
        return true;
      else
        return false;
    }

    public override string GetSafeRssFeed(string Feed)
    {
      // Feeds are passed through unchanged in both directions.
      return Feed;
    }

    public override string GetUnSafeRssFeed(string Feed)
    {
      return Feed;
    }
  }
}
