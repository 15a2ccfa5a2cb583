/*
 * Turns Google Video feeds, listing pages and searches into trailer lists for a listing form, and
 * hands clip links to an extractor. Setting CurrentRSS picks a mode and lays out the form.
 * GetRssFeedFileUrl and GetRssFile name what to download and where it is stored under
 * GetSourceDir. When the download ends, OnPageLoadCompleted parses the file as XML, a page of HTML
 * blocks or a search page. Parsed items go into both ParentCollection and theCache. Page-specific
 * parsing, paging and toolbar work are passed to XMLExtentions under the key "Google" and the mode
 * name. YouTube clips and feeds go to behaviour and extractor objects loaded from a separate
 * assembly.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Data;
using System.Web;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.Reflection;
using AlriFen.Common.WindowsForms;
using System.Text.RegularExpressions;
using System.Xml;
using AlriFen.Localization;
using AlriFen.Extension;
using AlriFen.Events;
using AlriFen.DUSystem;
using System.Drawing;
namespace AlriFen
{
	public class GoogleBehavior : WebBehavior
	{
		public GoogleBehavior()
		{
			// Each instance subscribes to the shared completion event, so every instance's handler
			// runs for every completion and must filter by sender.
			BehaviourEvents.LinkAckquiredFromExtractor += new LinkAckquiredFromExtractorEventHandler(extractor_LinkAckquireCompletedEvent);
		}
		/// <summary>
		/// Values up to WESTERN are used as indexes into rssfeeds, so the enum order and the array
		/// order must match. SEARCH, CACHE, DELETED and DOWNLOADED have no feed entry.
		/// </summary>
		public enum RSS_TYPE
		{
			RSS_POPULAR,
			RSS_FETURED,
			RSS_COMEDY,
			RSS_MUSIC,
			RSS_MOVIE_TRAILERS,
			RSS_TV_SHOWS,
			RSS_SPORTS,
			RSS_EDUCATION,
			SELECTED_VIDEOS,
			TOP_100,
			COMEDY,
			MUSIC_VIDEOS,
			MOVIES,
			SPORTS,
			ANIMATION,
			TV_SHOWS,
			BUSINESS,
			COMMERCIALS,
			DANCE,
			DOCUMENTARY,
			DRAMA,
			EDUCATIONAL,
			HEALTH_AND_FITNESS,
			GAMING,
			GOOGLE_PICKS,
			HOME_VIDEO,
			HORROR,
			MOVIE_TRAILERS,
			NEWS,
			RELIGIOUS,
			ROMANCE,
			SCIENCE_FICTION,
			STOCK_FOOTAGES,
			THRILLER,
			TRAVEL,
			WESTERN,
			SEARCH,
			CACHE,
			DELETED,
			DOWNLOADED,
		}
				
		


		private RSS_TYPE currentRSS;
		public RSS_TYPE CurrentRSS
		{
			get
			{
				return currentRSS;
			}
			set
			{
				currentRSS = value;
				
				// CACHE, DELETED and DOWNLOADED keep their existing collection. Every other mode
				// starts a fresh, empty TrailerCollection and hides the count labels until paging
				// reports numbers.
				if (!(value == RSS_TYPE.CACHE || value == RSS_TYPE.DELETED || value == RSS_TYPE.DOWNLOADED))
				{
					ParentCollection = new TrailerCollection(this);
					ParentCollection.Items.Clear();
					AvailableExtentions.CurrentFrmListing.LblMovies.Visible = false;
					AvailableExtentions.CurrentFrmListing.LblOf.Visible = false;
					AvailableExtentions.CurrentFrmListing.LblSlash.Visible = false;
				}	


				AvailableExtentions.CurrentFrmListing.Imagedownloaderlist.Clear();
				AvailableExtentions.CurrentFrmListing.ImageList1.Images.Clear();
				AvailableExtentions.CurrentFrmListing.TxtSearch.Visible = true;
				AvailableExtentions.CurrentFrmListing.CmdSearch.Visible = true;
				// TOP_100 counts as a web page search, but the inner test sends it on to the
				// full-height layout. The early return keeps the full-height layout below from
				// overriding the under-the-page-box placement.
				if (CurrentRSS == RSS_TYPE.SEARCH ||  IsWebPageSearch() || CurrentRSS == RSS_TYPE.CACHE || CurrentRSS==RSS_TYPE.DELETED || CurrentRSS == RSS_TYPE.DOWNLOADED)
				{
					if (currentRSS != RSS_TYPE.TOP_100)
					{
						// Fixed listing pages have no query, so the search box and button are
						// hidden for them; the local modes keep them visible.
						if (IsWebPageSearch() && !(currentRSS == RSS_TYPE.CACHE || currentRSS == RSS_TYPE.DELETED || currentRSS == RSS_TYPE.DOWNLOADED))
						{
							AvailableExtentions.CurrentFrmListing.TxtSearch.Visible = false;
							AvailableExtentions.CurrentFrmListing.CmdSearch.Visible = false;
						}
						AvailableExtentions.CurrentFrmListing.Trailers_list.Location = new System.Drawing.Point(0, AvailableExtentions.CurrentFrmListing.CboPage.Location.Y + AvailableExtentions.CurrentFrmListing.CboPage.Size.Height);
                        AvailableExtentions.CurrentFrmListing.Trailers_list.Size = new System.Drawing.Size(((Form)AvailableExtentions.CurrentFrmListing).Width, AvailableExtentions.CurrentFrmListing.Height - AvailableExtentions.CurrentFrmListing.CboPage.Location.Y - AvailableExtentions.CurrentFrmListing.CboPage.Size.Height -20);
                        return;

					}
				}
				AvailableExtentions.CurrentFrmListing.Trailers_list.Location = new System.Drawing.Point(0, 0);
				AvailableExtentions.CurrentFrmListing.Trailers_list.Size = new System.Drawing.Size(((Form)AvailableExtentions.CurrentFrmListing).Size.Width - 5, AvailableExtentions.CurrentFrmListing.Height - 25);



			}
		}



		/// <summary>
		/// One URL per RSS_TYPE value, indexed by (int)currentRSS. The videofeed entries return RSS
		/// XML. The videosearch, videoranking and videocaptioned entries are HTML pages that
		/// IsWebPageSearch treats as paged.
		/// </summary>
		private string[] rssfeeds = new String[] {
		/*0*/
		"http://video.google.com/videofeed?type=top100new&num=333",//top 100
		"http://video.google.com/videofeed?type=search&q=site%3Avideo.google.com&so=1&num=333&output=rss",//featured
		"http://video.google.com/videofeed?type=search&q=genre:comedy&so=1&num=333",//comedy
		"http://video.google.com/videofeed?type=search&q=type:music_video&so=1&num=333",//music
		"http://video.google.com/videofeed?type=search&q=genre%3AMOVIE_TRAILER&num=333",//movie trailers
		"http://video.google.com/videofeed?type=search&q=type:tvshow&so=1&num=333",//tv series
		"http://video.google.com/videofeed?type=search&q=type:sports%20OR%20genre:sports&so=1&num=333",//sports
		"http://video.google.com/videofeed?type=search&q=genre:educational&so=1&num=333",//education

		"http://video.google.com/videocaptioned",// videos with cc
		
		"http://video.google.com/videoranking?type=viewed&start=0",//2006's most viewed

		"http://video.google.com/videosearch?q=genre%3Acomedy",//comedy
		"http://video.google.com/videosearch?q=type:music_video+OR+genre:music",//music
		"http://video.google.com/videosearch?q=type%3Amovie_feature",//movies
		"http://video.google.com/videosearch?q=type%3Asports%20OR%20genre%3Asports",//sports
		"http://video.google.com/videosearch?q=genre%3Aanimation",//animation
		"http://video.google.com/videosearch?q=type%3Atvshow",//tv_series
		"http://video.google.com/videosearch?q=genre%3Abusiness",//business
		"http://video.google.com/videosearch?q=genre%3Aad_promo",//commercials
		"http://video.google.com/videosearch?q=genre%3Adance",//dance
		"http://video.google.com/videosearch?q=genre%3Adocumentary",//documentary
		"http://video.google.com/videosearch?q=genre%3Adrama",//drama
		"http://video.google.com/videosearch?q=genre%3Aeducational",//educational
		"http://video.google.com/videosearch?q=genre%3Afitness",//healts and fitness
		"http://video.google.com/videosearch?q=genre%3Agaming",//gaming
		"http://video.google.com/videosearch?q=type%3Agpick&so=1",//google's picks
		"http://video.google.com/videosearch?q=genre%3Ahome_video",//home_video
		"http://video.google.com/videosearch?q=genre%3Ahorror",//horro
		"http://video.google.com/movietrailers.html",//movie trailer
		"http://video.google.com/videosearch?q=genre%3Anews",//news
		"http://video.google.com/videosearch?q=genre%3Areligious",//religious
		"http://video.google.com/videosearch?q=genre%3Aromance",//romance
		"http://video.google.com/videosearch?q=genre%3Ascience_fiction",//scinece fiction
		"http://video.google.com/videosearch?q=genre%3Astock_footage",//stock footage
		"http://video.google.com/videosearch?q=genre%3Athriller",//thriller
		"http://video.google.com/videosearch?q=genre%3Atravel",//travel
		"http://video.google.com/videosearch?q=genre%3Awestern",//western
	};

		#region IWebBehavior Members

		public override string[] RSSFeeds
		{
			get
			{
				return rssfeeds;
			}
			set
			{
				rssfeeds = value;
			}
		}

		/// <summary>
		/// RSS feeds
		/// </summary>
		/// <returns>file name</returns>
		public override string GetRssFile()
		{
			// The folder and file names returned are relative, so the working directory is reset
			// to the application folder before each of them is used.
			Environment.CurrentDirectory = Application.StartupPath;
			if (currentRSS != RSS_TYPE.SEARCH)
			{
				// The returned name must be the same one the download step stored, so it is
				// derived from the exact URL GetRssFeedFileUrl builds. TOP_100 and SELECTED_VIDEOS
				// page with "&page=N" and "?page=N"; others with "&start=(N-1)*10", e.g. page 3 gives "&start=20".
				return (currentRSS == RSS_TYPE.TOP_100 || currentRSS == RSS_TYPE.SELECTED_VIDEOS)
				? FileSystem.ExtractFileName(IsWebPageSearch() ? (this.rssfeeds[(int)currentRSS] + (currentRSS == RSS_TYPE.TOP_100 ? "&page=" : "?page=") + this.CurrentPage.ToString(Utility.EnglishCulture)) : this.rssfeeds[(int)currentRSS], "/")
				: FileSystem.ExtractFileName(IsWebPageSearch() ? (this.rssfeeds[(int)currentRSS] + "&start=" + ((this.CurrentPage - 1) * 10).ToString(Utility.EnglishCulture)) : this.rssfeeds[(int)currentRSS], "/");
			}
			else
			{
				// In search mode the file is named after the search text itself, which is what the
				// download step must also use.
				return this.SearchString;
			}
		}

		public override string GetSourceDir()
		{
			Environment.CurrentDirectory = Application.StartupPath;
			// Search results go to the temporary folder; every other mode reads from and writes to
			// the cache folder.
			return currentRSS != RSS_TYPE.SEARCH ? "GoogleCache" : "GoogleTemp";

		}

		public override string GetCacheFolder()
		{
			Environment.CurrentDirectory = Application.StartupPath;
			return "GoogleCache";
		}

		public override string GetTempFolder()
		{
			Environment.CurrentDirectory = Application.StartupPath;
			return "GoogleTemp";
		}

		public override string GetRssFeedFileUrl()
		{
			// Cached items are not downloaded, so no URL is produced.
			if (currentRSS == RSS_TYPE.CACHE)
			{
				return "";
			}
			else if (currentRSS != RSS_TYPE.SEARCH && currentRSS != RSS_TYPE.CACHE && currentRSS != RSS_TYPE.DELETED && currentRSS != RSS_TYPE.DOWNLOADED)
			{
				if (currentRSS == RSS_TYPE.TOP_100 || currentRSS == RSS_TYPE.SELECTED_VIDEOS)
				{
					// Only the two listing pages get a page parameter. For example, TOP_100 on
					// page 2 appends "&page=2", while SELECTED_VIDEOS appends "?page=2" because
					// its URL has no query yet.
					return IsWebPageSearch() ? (this.rssfeeds[(int)currentRSS] + (currentRSS == RSS_TYPE.TOP_100 ? "&page=" : "?page=") + this.CurrentPage.ToString(Utility.EnglishCulture)) : (this.rssfeeds[(int)currentRSS]);
				}
				else if (currentRSS == RSS_TYPE.RSS_MOVIE_TRAILERS)
				{
					return this.rssfeeds[(int)currentRSS];
				}
				return IsWebPageSearch() ? (this.rssfeeds[(int)currentRSS] + "&start=" + ((this.CurrentPage - 1) * 10).ToString(Utility.EnglishCulture)) : (this.rssfeeds[(int)currentRSS]);

			}
			else
			{
				// Page 0 and page 1 both mean the first page, so no start offset is added.
				if (this.CurrentPage == 1 || this.CurrentPage == 0)
				{
					return "http://video.google.com/videosearch?q=" + HttpUtility.UrlEncode(this.SearchString, Encoding.GetEncoding("UTF-8"));
				}
				// Ten results per page: page 2 gives "&start=10".
				return "http://video.google.com/videosearch?q=" + HttpUtility.UrlEncode(this.SearchString, Encoding.GetEncoding("UTF-8")) + "&start=" + ((this.CurrentPage - 1) * 10).ToString(Utility.EnglishCulture);
			}
		}

		public override string GetCacheFile()
		{
			Environment.CurrentDirectory = Application.StartupPath;
			return "GoogleCache/cachedcls.xml";
		}

		public override string GetDeletedsFolder()
		{
			Environment.CurrentDirectory = Application.StartupPath;
			return "Googledeleted.xml";
		}

		public override string GetDownloadedsFolder()
		{
			Environment.CurrentDirectory = Application.StartupPath;
			return "Googledownlded.xml";
		}


		/// <summary>
		/// Returns false for SEARCH and the local modes before rssfeeds is indexed, since those
		/// values have no entry. Otherwise it is true only when the feed URL is one of the HTML
		/// listing pages rather than an RSS feed.
		/// </summary>
		private bool IsWebPageSearch()
		{
			if (currentRSS == RSS_TYPE.SEARCH || currentRSS == RSS_TYPE.DELETED || currentRSS == RSS_TYPE.CACHE || currentRSS == RSS_TYPE.DOWNLOADED)
			{
				return false;
			}
			else if (this.rssfeeds[(int)currentRSS].IndexOf("http://video.google.com/videoranking") != -1 || this.rssfeeds[(int)currentRSS].IndexOf("http://video.google.com/videocaptioned") != -1 || this.rssfeeds[(int)currentRSS].IndexOf("http://video.google.com/videosearch") != -1)
			{
				return true;
			}
			return false;
		}

		public override string GetMovieFolder()
		{
			Environment.CurrentDirectory = Application.StartupPath;
			return "Google Movie Clips";
		}
		public override string UserFriendlyName
		{
			set
			{

				// Setting the name is not supported and always throws.
				throw new Exception(string.Format(LanguageDictionary.Instance.GetStringTranslation("{0}: The method or operation is not implemented."), "UserFriendlyName"));
			}

			get
			{
				return LanguageDictionary.Instance.GetStringTranslation("Google Videos");
			}
		}
		public override void OnPageLoadCompleted(object sender, AsyncCompletedEventArgs e)
		{
			// Parsing runs only on a successful, uncancelled load, but the completion event below
			// is raised in every case so listeners can react to errors too.
			if (e.Error == null && e.Cancelled == false)
			{
				if (this.CurrentRSS == RSS_TYPE.MOVIE_TRAILERS)
				{
					GetFromTrailers();
				}
				else
				{
					// && binds tighter than ||. RSS feed modes and RSS_MOVIE_TRAILERS take the XML
					// path; search and HTML listing pages take the page path.
					if (this.currentRSS != RSS_TYPE.SEARCH && this.IsWebPageSearch() == false || this.currentRSS == RSS_TYPE.RSS_MOVIE_TRAILERS)
					{
						GetFromXML(); 
					}
					else
					{
						GetFromPage();
					}
				}
				
			}
			BehaviourEvents.OnPageLoadCompleted(this, e);
		}
		public  override string GetTypeName()
		{
			return "GoogleBehavior";
		}
		/// <summary>
		/// Scans from _iStart and returns the index of the first "&lt;/" found before any other
		/// '&lt;'. For "ab&lt;/c&gt;" from 0 it returns 2. If a plain '&lt;' comes first, it
		/// returns -1 and sets _iLastSought to that index. The scan stops when it reaches the
		/// second-to-last character and returns -1 with _iLastSought set to the last index.
		/// </summary>
		public static int FindCloseOpening(string _strXML, int _iStart,out int _iLastSought)
		{
			int i;
			_iLastSought = 0;
			for (i = _iStart; i < _strXML.Length;i++)
			{
				if (i == _strXML.Length - 2)
				{
					_iLastSought = _strXML.Length -1;
					return -1;
				}
				char c = _strXML[i];
				if (i + 1 < _strXML.Length && c.ToString() + _strXML[i + 1].ToString() == "</")
				{
					return i;
				}
				if (_strXML[i] == '<')
				{
					_iLastSought = i;
					return -1;
				}
			}
			_iLastSought = i - 1;
			return -1;
		}
		void GetFromXML()
		{

			
			XmlDocument myXmlDocument = new XmlDocument();

			try
			{
				//get source from file then parse and add trailers to list
				ParentCollection.Items.Clear();
				String text = File.ReadAllText(this.GetSourceDir() + "/"+FileSystem.StablizeFileName( this.GetRssFile()));
		
				
				// The four markup characters are swapped for marker strings so HtmlEncode leaves
				// the markup intact while encoding any other characters it rewrites. The longer
				// markers are restored first because each shorter marker is contained in the
				// longer ones; reversing that order would split them wrongly.
				text = text.Replace("<", "----||||----||||----");
				text=text.Replace(">","----||||----");
				text = text.Replace("\"", "----||||----||||----||||----");
				text = text.Replace("&", "----||||----||||----||||----||||----");
				

				text = HttpUtility.HtmlEncode(text);

				text = text.Replace("----||||----||||----||||----||||----","&" );
				text =text.Replace("----||||----||||----||||----","\"");
				text = text.Replace("----||||----||||----","<");
				text=text.Replace("----||||----",">");

			


				using (System.IO.MemoryStream ms = new System.IO.MemoryStream(Encoding.GetEncoding("UTF-8").GetBytes(text)))
					myXmlDocument.Load(ms);

				// Expects the XML declaration as the first child, so the second child is the root
				// element, and its first child holds the item elements.
				XmlNode CompleteList = myXmlDocument.ChildNodes[1].ChildNodes[0];
				for (int i = 0; i < CompleteList.ChildNodes.Count; i++)
				{
					XmlNode thisNode = CompleteList.ChildNodes[i];
					// Only item elements become trailers; channel metadata such as the title is
					// skipped.
					if (thisNode.Name == "item")
					{
						Trailer t = new Trailer((TrailerCollection)ParentCollection,thisNode);
						
						this.ParentCollection.Add(t);
						this.theCache.Add(t);
						
					}
				}
			}
			catch (Exception eex)
			{
                // Any read, parse or structure error is reported in a message box instead of being
                // thrown, and leaves whatever items were added before the failure.
                MessageBox.Show(LanguageDictionary.Instance.GetTranslationFromKey("73") + eex.Message);
			}
		}

		

		void GetFromTrailers()
		{
			//get source from file then parse and add trailers to list
			String text = File.ReadAllText(this.GetSourceDir() + "/" + FileSystem.StablizeFileName(this.GetRssFile()), System.Text.Encoding.GetEncoding("UTF-8"));

			// Each non-greedy match is one block div; (.|\n) lets a block span several lines, and
			// the first closing div ends the match.
			string regexString = "<div class=\"block\">(.|\n)*?</div>";
			Regex myRegex = new Regex(regexString, RegexOptions.IgnoreCase);
			MatchCollection theMatches = myRegex.Matches(text);
			if (theMatches.Count == 0)
			{
				// With no blocks found, paging is not evaluated and no paging event is raised.
				return;
			}
			foreach (Match m in theMatches)
			{

				GetItem(m.Value);
			}
			if (this.currentRSS != RSS_TYPE.TOP_100)
				GetNumberOfPage(text);
		}
		private void GetItem(String incomingData)
		{
			ITrailer t=null;

			// How a block becomes a trailer depends on the mode name, so the same markup can be
			// read differently per category.
			t = XMLExtentions.Instance.ExecuteGetItem("Google", this.currentRSS.ToString(), this, incomingData);
			
			this.ParentCollection.Add(t);
			this.theCache.Add(t);
		}
		private MatchCollection GetItems(String _strIncomingData)
		{

			return XMLExtentions.Instance.ExecuteGetItems<MatchCollection>("Google", this.currentRSS.ToString(),this,_strIncomingData);
		}
		void GetFromPage()
		{
			//get source from file then parse and add trailers to list
			string text = File.ReadAllText(this.GetSourceDir() + "/" + FileSystem.StablizeFileName(this.GetRssFile()), System.Text.Encoding.GetEncoding("UTF-8"));
			
			// The pattern that splits a search or listing page into items also comes from the
			// extension, keyed by the current mode.
			MatchCollection theMatches = GetItems(text);
			if (theMatches.Count == 0)
			{
				return;
			}
			foreach (Match m in theMatches)
			{

				GetItem(m.Value);
			}
			

			if (this.currentRSS != RSS_TYPE.TOP_100)
				GetNumberOfPage(text);
		}

		

		private bool ArrangeGetPageNumber(WebBehavior _cwebbehavior, string incomingData)
		{
			// The extension reads the paging numbers from the page and reports whether it found
			// them. The current instance is passed, not the _cwebbehavior argument.
			return XMLExtentions.Instance.ExecuteGetPaging("Google", this.currentRSS.ToString(), this, incomingData);
			
		}

		private void GetNumberOfPage(string incomingData)
		{
			if (ArrangeGetPageNumber(this, incomingData))
			{
				// Sends the current MovieCount, CurrentFirst and CurrentLast values.
				BehaviourEvents.OnPagingCompleted(this, new PagingCompletedEventArgs(MovieCount, CurrentFirst, CurrentLast,null));

			}
		}

		



		public override void OnToolBarClick(ITreeNode Node)
		{
			XMLExtentions.Instance.ExecuteArrangeToolbarClick("Google",this, (TreeNode)Node);

		}
		public override ITreeNode[] ArrangeToolbar()
		{

			return (ITreeNode[])XMLExtentions.Instance.ExecuteArrangeToolbar("Google", this);

		}



		/// <summary>
		/// The YouTube behaviour is loaded lazily from the application folder and kept in a static
		/// field, so all instances share one copy. A failed load is swallowed and leaves null, so
		/// the load is tried again on the next access.
		/// </summary>
		IWebBehavior YoutubeBehaviour
		{
			get
			{
				if (_YoutubeBehaviour == null)
				{
					try
					{
						Assembly theAssembly;
						theAssembly = Assembly.LoadFile(Application.StartupPath + "\\AlriFen.YouTubeBehavior.dll");

						_YoutubeBehaviour = (IWebBehavior)theAssembly.CreateInstance("AlriFen.YouTubeBehavior.YoutubeBehavior");
					}
					catch {  }
				}
				return _YoutubeBehaviour;
			}
		}

		static IWebBehavior _YoutubeBehaviour;
		static ILinkExtractor _YoutubeLinkExtractor;


		/// <summary>
		/// Holds the most recently started extractor, which the completion handler reads its
		/// trailer and link from.
		/// </summary>
		private ILinkExtractor extractor;
		
		public override string AckquireLink(string url)
		{
			

			// Google pages that embed a YouTube clip carry its address in the vidurl parameter and
			// go to the YouTube extractor. Both branches return an empty string because the link
			// arrives later through the completion event.
			if (!url.Contains("&vidurl=http://www.youtube.com/"))
			{
				extractor = new GoogleLinkExtractor();
				extractor.ParentBehavior = this;
				extractor.Start(url);
				return "";
			}
			else
			{
				extractor = YoutubeLinkExtractor;
					
				if (YoutubeLinkExtractor != null)
					YoutubeLinkExtractor.Start(url);
				return "";
			}
		}
		public override string AckquireLink(ITrailer tin)
		{
			Trailer t = (Trailer)tin;
			if ((t == null) || (string.IsNullOrEmpty(t.url)))
			{
				return null;
			}
			if (!t.url.Contains("http://www.youtube.com/"))
			{
				if ((t.url.IndexOf("http://") == -1) || (t.url.IndexOf("http://") > 0))
				{
					t.url = "http://video.google.com" + t.url;
				}
				extractor = new GoogleLinkExtractor();
					extractor.ParentBehavior = this;
					extractor.Start(t);
				return "";
			}
			else
			{
				try
				{
					extractor = YoutubeLinkExtractor;
					
					if (YoutubeLinkExtractor != null)
						YoutubeLinkExtractor.Start(t);
				}
				catch { }
				return "";
			}
		}
		void extractor_LinkAckquireCompletedEvent(object sender, AsyncCompletedEventArgs e)
		{
			// Only completions raised by this behaviour or by an extractor working on a YouTube clip
			// are forwarded, so events meant for other behaviours are ignored.
			if (sender == this || (extractor!=null && extractor.Trailer != null && extractor.Trailer.Url != null && extractor.Trailer.Url.ToLower(Utility.EnglishCulture).Contains("http://www.youtube.com/")))
			{
				// Reports the trailer and link held by the extractor field, together with the
				// error and cancel state of the event.
				BehaviourEvents.OnLinkAcquiredFromBehaviour(new LinkAckquiredFromBehaviourEventArgs(extractor.Trailer, extractor.LinkCatched, e.Error, e.Cancelled));
			}
		}

		public override void ArrangeWebClient(WebClient wcCheck)
		{
			wcCheck.Encoding = Encoding.GetEncoding("UTF-8");
			// Responses are decoded as UTF-8 and requests carry a fixed browser user-agent string.
			wcCheck.Headers.Add("User-Agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1; SV1; .NET CLR 2.0.50727; .NET CLR 1.1.4322)");
		}

		/// <summary>
		/// Retrives other properties of a Trailer
		/// </summary>
		/// <param name="def">Node</param>
		public override void RetrieveClip(ITrailer t, XmlNode def)
		{
			XMLExtentions.Instance.ExecuteRSSRetrieveClip("Google", this, t, def);
		}
		public override void GetImage(ITrailer t)
		{
			// No image is downloaded; listeners are told at once that the trailer has no image.
			BehaviourEvents.OnImageGot(new ImageGotEventArgs((ITrailer)(Trailer)t, null));
		}

		public override void CancelImageGet()
		{
			//nothing to cancel
		}

		public override string CurrentPageTypeName
		{
			set
			{
				// Goes through the CurrentRSS setter, so switching mode by name also resets the
				// collection and layout.
				this.CurrentRSS = SystemUtility.GetEnumValue<RSS_TYPE>(value);
			}
			get
			{
				return this.currentRSS.ToString();
			}
		}

		public override bool CanYouManageThisLink(string _strURL)
		{
			_strURL = _strURL.Trim().ToLower().Replace(" ", "");
			if (_strURL.StartsWith("http://video.google.com/") || _strURL.StartsWith("video.google.com/"))
			{
				return true;
			}
			return false;
		}



		ILinkExtractor YoutubeLinkExtractor
		{
			get
			{
				// Loaded lazily and shared like YoutubeBehaviour. Its ParentBehavior is set to the
				// instance that first loads it.
				if (_YoutubeLinkExtractor == null)
				{
					try
					{
						Assembly theAssembly;
						theAssembly = Assembly.LoadFile(Application.StartupPath + "\\AlriFen.YouTubeBehavior.dll");

						_YoutubeLinkExtractor = (ILinkExtractor)theAssembly.CreateInstance("AlriFen.YouTubeBehavior.YoutubeLinkExtractor");
						_YoutubeLinkExtractor.ParentBehavior = this;
					}
					catch { }
				}
				return _YoutubeLinkExtractor;
			}
		}

        public override string GetSafeRssFeed(string Feed)
        {
            if (Feed != null)
            {
                // Thumbnail hosts and YouTube addresses are rewritten by the YouTube behaviour
                // when it loads; other feeds, and all feeds when it fails to load, come back
                // unchanged.
                if (Feed.ToLower(Utility.EnglishCulture).StartsWith("http://i.ytimg.com") || Feed.ToLower(Utility.EnglishCulture).IndexOf("youtube.com") >0)
                {
                    if (YoutubeBehaviour != null)
                        return this.YoutubeBehaviour.GetSafeRssFeed(Feed);
                }
            }
            return Feed;
        }
        public override string GetUnSafeRssFeed(string Feed)
        {
            // The feed is returned unchanged.
            return Feed;
        }
		#endregion
	}
}
