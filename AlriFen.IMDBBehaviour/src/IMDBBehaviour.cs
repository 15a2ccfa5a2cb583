using System;
using System.Text;
using AlriFen.Extension;
using System.Windows.Forms;
using System.Net;
using System.IO;
using AlriFen.Common.WindowsForms;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.Drawing;
using AlriFen.Events;
using System.Xml;
using AlriFen.DUSystem;
using AlriFen.Localization;

namespace AlriFen
{
	/// <summary>
	/// This class is responsible for the behaviour for fetching the IMDB trailers (http://www.imdb.com/trailers/) and 
	/// parsing the information.
	/// </summary>
	public class IMDBBehaviour:WebBehavior
	{
		IMDBLinkExtractor extractor;
        WebProxy myProxy = null;

        /// <summary>
        /// Gets or sets the rss feeds.
        /// </summary>
        /// <value>The rss feeds.</value>
        public override string[] RSSFeeds
        {
            get
            {
                return this.rssfeeds;
            }
            set
            {
                this.rssfeeds = value;
            }
        }
		
        /// <summary>
        /// This is the RSS file to get the movies from IMDB
        /// </summary>
        private string[] rssfeeds =  
         { 
			#region Normal Trailers

				"http://www.imdb.com/RandomTitle",
				"http://us.imdb.com/Sections/Trailers/A",
				"http://us.imdb.com/Sections/Trailers/B",
				"http://us.imdb.com/Sections/Trailers/C",
				"http://us.imdb.com/Sections/Trailers/D",
				"http://us.imdb.com/Sections/Trailers/E",
				"http://us.imdb.com/Sections/Trailers/F",
				"http://us.imdb.com/Sections/Trailers/G",
				"http://us.imdb.com/Sections/Trailers/H",
				"http://us.imdb.com/Sections/Trailers/I",
				"http://us.imdb.com/Sections/Trailers/J",
				"http://us.imdb.com/Sections/Trailers/K",
				"http://us.imdb.com/Sections/Trailers/L",
				"http://us.imdb.com/Sections/Trailers/M",
				"http://us.imdb.com/Sections/Trailers/N",
				"http://us.imdb.com/Sections/Trailers/O",
				"http://us.imdb.com/Sections/Trailers/P",
				"http://us.imdb.com/Sections/Trailers/Q",
				"http://us.imdb.com/Sections/Trailers/R",
				"http://us.imdb.com/Sections/Trailers/S",
				"http://us.imdb.com/Sections/Trailers/T",
				"http://us.imdb.com/Sections/Trailers/U",
				"http://us.imdb.com/Sections/Trailers/V",
				"http://us.imdb.com/Sections/Trailers/W",
				"http://us.imdb.com/Sections/Trailers/X",
				"http://us.imdb.com/Sections/Trailers/Y",
				"http://us.imdb.com/Sections/Trailers/Z",
				"http://us.imdb.com/Sections/Trailers/Other",
                #endregion
				#region IMDB Charts - Awards
				"http://www.imdb.com/chart/top",
				"http://www.imdb.com/chart/bottom",

				#endregion
				#region IMDB Charts - Box Office / U.S. Box Office

				"http://www.imdb.com/boxoffice/",
				"http://www.imdb.com/boxoffice/?region=uk",
				"http://www.imdb.com/boxoffice/rentals",

				#endregion
				#region IMDB Charts - Box Office / Box Office All-Time
				"http://www.imdb.com/boxoffice/alltimegross",
				"http://www.imdb.com/boxoffice/alltimegross?region=non-us",
				"http://www.imdb.com/boxoffice/alltimegross?region=world-wide",
				#endregion
				#region IMDB Charts - By Genre / Action
				"http://www.imdb.com/chart/action",
				"http://www.imdb.com/chart/adventure",
				"http://www.imdb.com/chart/animation",
				"http://www.imdb.com/chart/biography",
				"http://www.imdb.com/chart/comedy",
				"http://www.imdb.com/chart/crime",
				"http://www.imdb.com/chart/documentary",
				"http://www.imdb.com/chart/drama",
				"http://www.imdb.com/chart/family",
				"http://www.imdb.com/chart/fantasy",
				"http://www.imdb.com/chart/filmnoir",
				"http://www.imdb.com/chart/history",
				"http://www.imdb.com/chart/horror",
				"http://www.imdb.com/chart/independent",
				"http://www.imdb.com/chart/music",
				"http://www.imdb.com/chart/musical",
				"http://www.imdb.com/chart/mystery",
				"http://www.imdb.com/chart/romance",
				"http://www.imdb.com/chart/scifi",
				"http://www.imdb.com/chart/short",
				"http://www.imdb.com/chart/sport",
				"http://www.imdb.com/chart/thriller", 
				"http://www.imdb.com/chart/tvminiseries",
				"http://www.imdb.com/chart/war",
				"http://www.imdb.com/chart/western",
				#endregion
				#region IMDB Charts - By Decade
				"http://www.imdb.com/chart/1910s",
				"http://www.imdb.com/chart/1920s",
				"http://www.imdb.com/chart/1930s",
				"http://www.imdb.com/chart/1940s",
				"http://www.imdb.com/chart/1950s",
				"http://www.imdb.com/chart/1960s",
				"http://www.imdb.com/chart/1970s",
				"http://www.imdb.com/chart/1980s",
				"http://www.imdb.com/chart/1990s",
				"http://www.imdb.com/chart/2000s",
				#endregion
				#region IMDB Charts - by Gender
				"http://www.imdb.com/chart/male",
				"http://www.imdb.com/chart/female",
				#endregion
				#region IMDB Charts - Popular Movies By Genre
				"http://www.imdb.com/chart/action?mode=popular",
				"http://www.imdb.com/chart/adventure?mode=popular",
				"http://www.imdb.com/chart/animation?mode=popular",
				"http://www.imdb.com/chart/biography?mode=popular",
				"http://www.imdb.com/chart/comedy?mode=popular",
				"http://www.imdb.com/chart/crime?mode=popular",
				"http://www.imdb.com/chart/documentary?mode=popular",
				"http://www.imdb.com/chart/drama?mode=popular",
				"http://www.imdb.com/chart/family?mode=popular",
				"http://www.imdb.com/chart/fantasy?mode=popular",
				"http://www.imdb.com/chart/filmnoir?mode=popular",
				"http://www.imdb.com/chart/history?mode=popular",
				"http://www.imdb.com/chart/horror?mode=popular",
				"http://www.imdb.com/chart/independent?mode=popular",
				"http://www.imdb.com/chart/music?mode=popular",
				"http://www.imdb.com/chart/musical?mode=popular",
				"http://www.imdb.com/chart/mystery?mode=popular",
				"http://www.imdb.com/chart/romance?mode=popular",
				"http://www.imdb.com/chart/scifi?mode=popular",
				"http://www.imdb.com/chart/short?mode=popular",
				"http://www.imdb.com/chart/sport?mode=popular",
				"http://www.imdb.com/chart/thriller?mode=popular",
				"http://www.imdb.com/chart/tvminiseries?mode=popular",
				"http://www.imdb.com/chart/war?mode=popular",
				"http://www.imdb.com/chart/western?mode=popular",
				#endregion
				#region IMDB Charts - Popular Movies By Year_In
				"http://www.imdb.com/chart/1910s?mode=popular",
				"http://www.imdb.com/chart/1920s?mode=popular",
				"http://www.imdb.com/chart/1930s?mode=popular",
				"http://www.imdb.com/chart/1940s?mode=popular",
				"http://www.imdb.com/chart/1950s?mode=popular",
				"http://www.imdb.com/chart/1960s?mode=popular",
				"http://www.imdb.com/chart/1970s?mode=popular",
				"http://www.imdb.com/chart/1980s?mode=popular",
				"http://www.imdb.com/chart/1990s?mode=popular",
				"http://www.imdb.com/chart/2000s?mode=popular",
				#endregion
				#region IMDB - Awards, Years and Now Playing
				"http://www.imdb.com/Sections/Awards/Events",
				"http://www.imdb.com/Sections/Years/",
				"http://www.imdb.com/nowplaying/"
				#endregion
       };

		/// <summary>
		/// This is the current rss we are using to get the information
		/// </summary>
		RSS_TYPE currentRSS = RSS_TYPE.BOX_OFFICE_US;
		/// <summary>
		/// The web client used to download the images.
		/// </summary>
		WebClient wcCheck = new WebClient();
		/// <summary>
		/// What kind of RSS are we using? http://www.imdb.com/trailers/? http://www.imdb.com/video/? or 
		/// what?
		/// </summary>
		public enum RSS_TYPE
		{
			/// <summary>
			/// RSS types of random movie, if they have the trailer.
			/// </summary>
			RANDOM_MOVIE,
			/// <summary>
			/// RSS types of movies starting with A and got a trailer.
			/// </summary>
			TRAILERS_A,
			/// <summary>
			/// RSS types of movies starting with B and got a trailer.
			/// </summary>
			TRAILERS_B,
			/// <summary>
			/// RSS types of movies starting with C and got a trailer.
			/// </summary>
			TRAILERS_C,
			/// <summary>
			/// RSS types of movies starting with D and got a trailer.
			/// </summary>
			TRAILERS_D,
			/// <summary>
			/// RSS types of movies starting with E and got a trailer.
			/// </summary>
			TRAILERS_E,
			/// <summary>
			/// RSS types of movies starting with F and got a trailer.
			/// </summary>
			TRAILERS_F,
			/// <summary>
			/// RSS types of movies starting with G and got a trailer.
			/// </summary>
			TRAILERS_G,
			/// <summary>
			/// RSS types of movies starting with H and got a trailer.
			/// </summary>
			TRAILERS_H,
			/// <summary>
			/// RSS types of movies starting with I and got a trailer.
			/// </summary>
			TRAILERS_I,
			/// <summary>
			/// RSS types of movies starting with J and got a trailer.
			/// </summary>
			TRAILERS_J,
			/// <summary>
			/// RSS types of movies starting with K and got a trailer.
			/// </summary>
			TRAILERS_K,
			/// <summary>
			/// RSS types of movies starting with L and got a trailer.
			/// </summary>
			TRAILERS_L,
			/// <summary>
			/// RSS types of movies starting with M and got a trailer.
			/// </summary>
			TRAILERS_M,
			/// <summary>
			/// RSS types of movies starting with N and got a trailer.
			/// </summary>
			TRAILERS_N,
			/// <summary>
			/// RSS types of movies starting with O and got a trailer.
			/// </summary>
			TRAILERS_O,
			/// <summary>
			/// RSS types of movies starting with P and got a trailer.
			/// </summary>
			TRAILERS_P,
			/// <summary>
			/// RSS types of movies starting with Q and got a trailer.
			/// </summary>
			TRAILERS_Q,
			/// <summary>
			/// RSS types of movies starting with R and got a trailer.
			/// </summary>
			TRAILERS_R,
			/// <summary>
			/// RSS types of movies starting with S and got a trailer.
			/// </summary>
			TRAILERS_S,
			/// <summary>
			/// RSS types of movies starting with T and got a trailer.
			/// </summary>
			TRAILERS_T,
			/// <summary>
			/// RSS types of movies starting with U and got a trailer.
			/// </summary>
			TRAILERS_U,
			/// <summary>
			/// RSS types of movies starting with V and got a trailer.
			/// </summary>
			TRAILERS_V,
			/// <summary>
			/// RSS types of movies starting with W and got a trailer.
			/// </summary>
			
			TRAILERS_W,
			/// <summary>
			/// RSS types of movies starting with X and got a trailer.
			/// </summary>
			TRAILERS_X,
			/// <summary>
			/// RSS types of movies starting with Y and got a trailer.
			/// </summary>
			TRAILERS_Y,
			/// <summary>
			/// RSS types of movies starting with Z and got a trailer.
			/// </summary>
			TRAILERS_Z,
			/// <summary>
			/// RSS types of movies starting with anything else and got a trailer.
			/// </summary>
			TRAILERS_OTHER,
			TOP_250,
			BOTTOM_100,
			BOX_OFFICE_US,
			BOX_OFFICE_UK,
			TOP_50_VIDEO_RENTALS_WEEKLY,
			BOX_OFFICE_ALLTIME_US,
			BOX_OFFICE_ALLTIME_INTERNATIONAL,
			BOX_OFFICE_ALLTIME_WORLDWIDE,
			CHARTS_GENRE_ACTION,
			CHARTS_GENRE_ADVENTURE,
			CHARTS_GENRE_ANIMATION,
			CHARTS_GENRE_BIOGRAPHY,
			CHARTS_GENRE_COMEDY,
			CHARTS_GENRE_CRIME,
			CHARTS_GENRE_DOCUMENTARY,
			CHARTS_GENRE_DRAMA,
			CHARTS_GENRE_FAMILY,
			CHARTS_GENRE_FANTASY,
			CHARTS_GENRE_FILM_NOIR,
			CHARTS_GENRE_HISTORY,
			CHARTS_GENRE_HORROR,
			CHARTS_GENRE_INDEPENDENT,
			CHARTS_GENRE_MUSIC,
			CHARTS_GENRE_MUSICAL,
			CHARTS_GENRE_MYSTERY,
			CHARTS_GENRE_ROMANCE,
			CHARTS_GENRE_SCI_FI,
			CHARTS_GENRE_SHORT,
			CHARTS_GENRE_SPORT,
			CHARTS_GENRE_THRILLER,
			CHARTS_GENRE_TV_MINI_SERIES,
			CHARTS_GENRE_WAR,
			CHARTS_GENRE_WESTERN,
			CHARTS_DECADE_1910_20,
			CHARTS_DECADE_1920_29,
			CHARTS_DECADE_1930_39,
			CHARTS_DECADE_1940_49,
			CHARTS_DECADE_1950_59,
			CHARTS_DECADE_1960_69,
			CHARTS_DECADE_1970_79,
			CHARTS_DECADE_1980_89,
			CHARTS_DECADE_1990_99,
			CHARTS_DECADE_2000_2009,
			CHARTS_GENDER_MALE,
			CHARTS_GENDER_FEMALE,
			CHARTS_LAST_WEEK_GENRE_ACTION,
			CHARTS_LAST_WEEK_GENRE_ADVENTURE,
			CHARTS_LAST_WEEK_GENRE_ANIMATION,
			CHARTS_LAST_WEEK_GENRE_BIOGRAPHY,
			CHARTS_LAST_WEEK_GENRE_COMEDY,
			CHARTS_LAST_WEEK_GENRE_CRIME,
			CHARTS_LAST_WEEK_GENRE_DOCUMENTARY,
			CHARTS_LAST_WEEK_GENRE_DRAMA,
			CHARTS_LAST_WEEK_GENRE_FAMILY,
			CHARTS_LAST_WEEK_GENRE_FANTASY,
			CHARTS_LAST_WEEK_GENRE_FILM_NOIR,
			CHARTS_LAST_WEEK_GENRE_HISTORY,
			CHARTS_LAST_WEEK_GENRE_HORROR,
			CHARTS_LAST_WEEK_GENRE_INDEPENDENT,
			CHARTS_LAST_WEEK_GENRE_MUSIC,
			CHARTS_LAST_WEEK_GENRE_MUSICAL,
			CHARTS_LAST_WEEK_GENRE_MYSTERY,
			CHARTS_LAST_WEEK_GENRE_ROMANCE,
			CHARTS_LAST_WEEK_GENRE_SCI_FI,
			CHARTS_LAST_WEEK_GENRE_SHORT,
			CHARTS_LAST_WEEK_GENRE_SPORT,
			CHARTS_LAST_WEEK_GENRE_THRILLER,
			CHARTS_LAST_WEEK_GENRE_TV_MINI_SERIES,
			CHARTS_LAST_WEEK_GENRE_WAR,
			CHARTS_LAST_WEEK_GENRE_WESTERN,
			CHARTS_LAST_WEEK_DECADE_1910_20,
			CHARTS_LAST_WEEK_DECADE_1920_29,
			CHARTS_LAST_WEEK_DECADE_1930_39,
			CHARTS_LAST_WEEK_DECADE_1940_49,
			CHARTS_LAST_WEEK_DECADE_1950_59,
			CHARTS_LAST_WEEK_DECADE_1960_69,
			CHARTS_LAST_WEEK_DECADE_1970_79,
			CHARTS_LAST_WEEK_DECADE_1980_89,
			CHARTS_LAST_WEEK_DECADE_1990_99,
			CHARTS_LAST_WEEK_DECADE_2000_2009,
			AWARDS,
			IN_THIS_YEAR,
			NOW_PLAYING,
			SEARCH,
			CACHE,
			DELETED,
			DOWNLOADED
		}
		/// <summary>
		/// Construtor
		/// </summary>
		public IMDBBehaviour()
		{
			// The handler is attached to a static event, so it stays subscribed for as long as the
			// event holds it. It only reacts when the sender is this behaviour.
			AlriFen.Events.BehaviourEvents.LinkAckquiredFromExtractor += new LinkAckquiredFromExtractorEventHandler(extractor_LinkAckquireCompletedEvent);
			// The script indexes RSSFeeds with ExtraData, which the initializer above leaves unset.
			this.ExtraData = (int)currentRSS;
		}
		/// <summary>
		/// Gets the name of the movie folder.
		/// </summary>
		/// <returns></returns>
		public override string GetMovieFolder()
		{
			// Sets the working directory to the startup folder so that the relative folder name
			// returned here resolves beside the executable.
			Environment.CurrentDirectory = Application.StartupPath;
			return  "IMDB Movie Trailers";
		}
		/// <summary>
		/// Gets the name of the behaviour.
		/// </summary>
		/// <returns>String.IMDB_Movies</returns>
		public override string UserFriendlyName
		{
			get
			{
				return LanguageDictionary.Instance.GetStringTranslation("IMDB:Movies");
			}
			set
			{
				throw new Exception(string.Format(LanguageDictionary.Instance.GetStringTranslation("{0}: The method or operation is not implemented."), "UserFriendlyName - Set"));
			}
		}
		/// <summary>
		/// Gets the name of the type.
		/// </summary>
		/// <returns></returns>
		public override string GetTypeName()
		{
			return "IMDBBehavior";
		}
		
		/// <summary>
		/// Gets the name of the cache folder.
		/// </summary>
		/// <returns></returns>
		public override string GetCacheFolder()
		{
			// The relative cache folder name resolves against the startup folder because the
			// working directory is reset first.
			Environment.CurrentDirectory = Application.StartupPath;
			return "IMDBCache";
		}
		/// <summary>
		/// Gets the name of the temp folder.
		/// </summary>
		/// <returns></returns>
		public override string GetTempFolder()
		{
			// The temp folder name is relative, so the working directory is reset first.
			// Downloaded preview files land under the startup folder.
			Environment.CurrentDirectory = Application.StartupPath;
			return  "IMDBTemp";
		}
		/// <summary>
		/// Gets or sets the current RSS.
		/// </summary>
		/// <value>The current RSS.</value>
		public RSS_TYPE CurrentRSS
		{
			get
			{
				return currentRSS;
			}
			set
			{
				currentRSS = value;
				// ExtraData stores the numeric value of the enum. Inserting or reordering RSS_TYPE
				// members shifts these numbers for every member after the change.
				this.ExtraData = (int)currentRSS;
				// Listing pages get a fresh, empty collection and the page counter labels are
				// hidden. The cache, deleted and downloaded views keep their current collection.
				if (value != RSS_TYPE.CACHE && value != RSS_TYPE.DELETED && value != RSS_TYPE.DOWNLOADED)
				{
					this.ParentCollection = new TrailerCollection(this);
					this.ParentCollection.Items.Clear();
					AvailableExtentions.CurrentFrmListing.LblMovies.Visible = false;
					AvailableExtentions.CurrentFrmListing.LblOf.Visible = false;
					AvailableExtentions.CurrentFrmListing.LblSlash.Visible = false;
				}
				// The queued image downloads and shown thumbnails are cleared for every type,
				// including the cache, deleted and downloaded views.
				AvailableExtentions.CurrentFrmListing.Imagedownloaderlist.Clear();
				AvailableExtentions.CurrentFrmListing.ImageList1.Images.Clear();
				// The search controls are shown by default. The branch below can hide them again.
				AvailableExtentions.CurrentFrmListing.TxtSearch.Visible = true;
				AvailableExtentions.CurrentFrmListing.CmdSearch.Visible = true;
				if (CurrentRSS == RSS_TYPE.CACHE || CurrentRSS == RSS_TYPE.DELETED || CurrentRSS == RSS_TYPE.DOWNLOADED || currentRSS == RSS_TYPE.SEARCH)
				{
					if (currentRSS != RSS_TYPE.CACHE && currentRSS != RSS_TYPE.DELETED && currentRSS != RSS_TYPE.DOWNLOADED && currentRSS != RSS_TYPE.SEARCH && 
                        this.GetRssFeedFileUrl().IndexOf(this.GetRssFile()) != -1)
					{
						AvailableExtentions.CurrentFrmListing.TxtSearch.Visible = false;
						AvailableExtentions.CurrentFrmListing.CmdSearch.Visible = false;
					}

					// For the cache, deleted, downloaded and search views, the list starts just
					// below the page combo box so that the combo stays visible.
					AvailableExtentions.CurrentFrmListing.Trailers_list.Location = new Point(0, AvailableExtentions.CurrentFrmListing.CboPage.Location.Y + AvailableExtentions.CurrentFrmListing.CboPage.Size.Height);
					// The height is the form height minus the combo's bottom edge minus 20 pixels.
					// For example, a 600 px form with the combo at Y 10 and 25 px high gives a
					// list 545 px high.
					AvailableExtentions.CurrentFrmListing.Trailers_list.Size = new Size(((Form)AvailableExtentions.CurrentFrmListing).Size.Width, AvailableExtentions.CurrentFrmListing.Height - AvailableExtentions.CurrentFrmListing.CboPage.Location.Y - AvailableExtentions.CurrentFrmListing.CboPage.Size.Height - 20);
				}
				else
				{
					// Listing views have no page combo above the list, so the list fills the form
					// from the top-left corner.
					AvailableExtentions.CurrentFrmListing.Trailers_list.Location = new Point(0, 0);
					// A margin of 5 px in width and 25 px in height is kept inside the form size.
					AvailableExtentions.CurrentFrmListing.Trailers_list.Size = new Size(((Form)AvailableExtentions.CurrentFrmListing).Size.Width - 5, ((Form)AvailableExtentions.CurrentFrmListing).Height - 25);
				}

			}
		}

		/// <summary>
		/// Gets the name of the rss file.
		/// </summary>
		/// <returns></returns>
		public override string GetRssFile()
		{
			Environment.CurrentDirectory = Application.StartupPath;
			// The URL is looked up in the shared XML extension configuration by the "IMDB" key and
			// the current type's enum name. Renaming an enum member breaks this lookup.
			return XMLExtentions.Instance.ExecuteGetRssFeedFileUrl("IMDB",currentRSS.ToString(), this);
		}
		/// <summary>
		/// Gets the name of the movie source dir.
		/// </summary>
		/// <returns>This is the folder of the files base on the currentRSS</returns>
		public override string GetSourceDir()
		{
			Environment.CurrentDirectory = Application.StartupPath;
			// Search results are read from the temp folder. Every other type reads from the cache
			// folder.
			if (currentRSS == RSS_TYPE.SEARCH)
				return	"IMDBTemp";
			else  
				return  "IMDBCache";
		}
		/// <summary>
		/// Gets the rss feed file URL.
		/// </summary>
		/// <returns></returns>
		public override string GetRssFeedFileUrl()
		{
			// Uses the same lookup as GetRssFile, so both return the same value for the same
			// current type.
			return XMLExtentions.Instance.ExecuteGetRssFeedFileUrl("IMDB", currentRSS.ToString(), this);
		}

		/// <summary>
		/// Gets the cached folder where we keep our cached files.
		/// </summary>
		/// <returns>The location of the cached file</returns>
		public override string GetCacheFile()
		{
			Environment.CurrentDirectory = Application.StartupPath;
			return "IMDBCache/cachedcls.xml";
		}


		/// <summary>
		/// Gets the deleteds folder.
		/// </summary>
		/// <returns>Returns the name of the deleted files folder</returns>
		public override string GetDeletedsFolder()
		{
			Environment.CurrentDirectory = Application.StartupPath;
			return "IMDBdeleted.xml";
		}
		/// <summary>
		/// Gets the downloadeds folder.
		/// </summary>
		/// <returns>Returns the name of the downloaded files folder</returns>
		public override string GetDownloadedsFolder()
		{
			Environment.CurrentDirectory = Application.StartupPath;
			return "IMDBdownlded.xml";
		}
		/// <summary>
		/// Gets the items.
		/// </summary>
		/// <param name="_strIncomingData">The _STR incoming data.</param>
		/// <returns></returns>
		private MatchCollection GetItems(string _strIncomingData)
		{
			// The matching rules come from the XML extension configuration for the current type. A
			// page only yields entries when the configured pattern matches it.
			return XMLExtentions.Instance.ExecuteGetItems<MatchCollection>("IMDB", currentRSS.ToString(), this, _strIncomingData);
		}
		/// <summary>
		/// Gets the item.
		/// </summary>
		/// <param name="incomingData">The incoming data.</param>
		/// <returns></returns>
		private Trailer GetItem(string incomingData)
		{
			ITrailer t =  null;
			t  =  XMLExtentions.Instance.ExecuteGetItem("IMDB", currentRSS.ToString(), this, incomingData);
			// Each parsed item goes into both the visible collection and the cache. Calling this
			// twice for the same data adds it twice to each.
			this.ParentCollection.Add(t);
			this.theCache.Add(t);
			return (Trailer) t;
		}

		/// <summary>
		/// Gets the item.
		/// </summary>
		/// <param name="incomingData">The incoming data.</param>
		/// <returns></returns>
		private Trailer GetItem(Match incomingData)
		{
			ITrailer t = null;
			t  =  XMLExtentions.Instance.ExecuteGetItem("IMDB", currentRSS.ToString(), this, incomingData);
			this.ParentCollection.Add(t);
			this.theCache.Add(t);
			return (Trailer) t;
		}

		/// <summary>
		/// Gets the trailers.
		/// </summary>
		private void GetTrailersGeneral()
		{
			try
			{
				// The saved page is read from the source folder under a stabilised form of the
				// feed URL and decompressed as GZip. A missing or non-GZip file throws and is
				// swallowed by the catch below.
				string _strIncomingData = SystemUtility.GZipDecompress(GetSourceDir() + "/" + FileSystem.StablizeFileName(GetRssFile()));
				MatchCollection mc = GetItems(_strIncomingData);
				// When no entries match, nothing is added and the collection stays empty.
				if(mc.Count  ==  0)
				{
					return;
				}
				// Entries are added in match order, so the listing follows the order of the page.
				foreach(Match m in mc)
				{
					GetItem(m);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Called when [page loading is completed].
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.ComponentModel.AsyncCompletedEventArgs"/> instance containing the event data.</param>
		public override void OnPageLoadCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)			
		{
			if(e.Error  ==  null && !e.Cancelled)
			{
				switch(currentRSS)
				{
					case RSS_TYPE.RANDOM_MOVIE:
					{
						// The random title is not read from a saved page. A null string is handed
						// to the configured item parser instead.
						GetItem((string)null);
						break;
					}
					case RSS_TYPE.TRAILERS_A:
					case RSS_TYPE.TRAILERS_B:
					case RSS_TYPE.TRAILERS_C:
					case RSS_TYPE.TRAILERS_D:
					case RSS_TYPE.TRAILERS_E:
					case RSS_TYPE.TRAILERS_F:
					case RSS_TYPE.TRAILERS_G:
					case RSS_TYPE.TRAILERS_H:
					case RSS_TYPE.TRAILERS_I:
					case RSS_TYPE.TRAILERS_J:
					case RSS_TYPE.TRAILERS_K:
					case RSS_TYPE.TRAILERS_L:
					case RSS_TYPE.TRAILERS_M:
					case RSS_TYPE.TRAILERS_N:
					case RSS_TYPE.TRAILERS_O:
					case RSS_TYPE.TRAILERS_P:
					case RSS_TYPE.TRAILERS_Q:
					case RSS_TYPE.TRAILERS_R:
					case RSS_TYPE.TRAILERS_S:
					case RSS_TYPE.TRAILERS_T:
					case RSS_TYPE.TRAILERS_U:
					case RSS_TYPE.TRAILERS_V:
					case RSS_TYPE.TRAILERS_W:
					case RSS_TYPE.TRAILERS_X:
					case RSS_TYPE.TRAILERS_Y:
					case RSS_TYPE.TRAILERS_Z:
					case RSS_TYPE.TRAILERS_OTHER:
					case RSS_TYPE.TOP_250:
					case RSS_TYPE.BOTTOM_100:
					case RSS_TYPE.BOX_OFFICE_US:
					case RSS_TYPE.BOX_OFFICE_UK:
					case RSS_TYPE.TOP_50_VIDEO_RENTALS_WEEKLY:
					case RSS_TYPE.BOX_OFFICE_ALLTIME_US:
					case RSS_TYPE.BOX_OFFICE_ALLTIME_INTERNATIONAL:
					case RSS_TYPE.BOX_OFFICE_ALLTIME_WORLDWIDE:
					case RSS_TYPE.NOW_PLAYING:
					case RSS_TYPE.SEARCH:
					// Every type not listed explicitly, such as the genre and decade charts, also
					// falls through to the general page parser.
					default:
					{
						GetTrailersGeneral();
						break;
					}
				}
			}
			// Listeners are notified even when the load failed or was cancelled. In those cases no
			// items were added.
			AlriFen.Events.BehaviourEvents.OnPageLoadCompleted(this, e);
		}


		/// <summary>
		/// Called when [tool bar click].
		/// </summary>
		/// <param name="Node">The node.</param>
		public override void OnToolBarClick(ITreeNode Node)
		{
			XMLExtentions.Instance.ExecuteArrangeToolbarClick("IMDB", this, (TreeNode) Node);
		}
		
		/// <summary>
		/// Arranges the tool bar.
		/// </summary>
		/// <returns></returns>
		public override ITreeNode[] ArrangeToolbar()
		{
			return (ITreeNode[]) XMLExtentions.Instance.ExecuteArrangeToolbar("IMDB", this);

		}
		
		/// <summary>
		/// Ackquires the link.
		/// </summary>
		/// <param name="url">The URL.</param>
		/// <returns></returns>
		public override string AckquireLink(string url)
		{
			// A new extractor is created on every call. The field keeps only the latest one, and
			// the completion handler reads its trailer and link.
			extractor  =  new IMDBLinkExtractor();
			extractor.ParentBehavior  =  this;
			extractor.Start(url);
			// The link is not returned here. It arrives later through the link-acquired event, so
			// callers get an empty string.
			return "";
			
		}
		/// <summary>
		/// Ackquires the link.
		/// </summary>
		/// <param name="t">T.</param>
		/// <returns></returns>
		public override string AckquireLink(ITrailer t)
		{
			// The extractor keeps the trailer, whose container the link is reported with. The
			// link is delivered through the event.
			extractor  =  new IMDBLinkExtractor();
			extractor.ParentBehavior  =  this;
			extractor.Start(t);
			return "";
		}
		/// <summary>
		/// Extracts the link to the trailer.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.ComponentModel.AsyncCompletedEventArgs"/> instance containing the event data.</param>
		private void extractor_LinkAckquireCompletedEvent(object sender, AsyncCompletedEventArgs e)
		{
			if(sender == this)
			{
				// The trailer and link are taken from the most recently started extractor, while
				// the error and cancel flags come from the event.
				AlriFen.Events.BehaviourEvents.OnLinkAcquiredFromBehaviour(new AlriFen.Events.LinkAckquiredFromBehaviourEventArgs(extractor.Trailer, extractor.LinkCatched, e.Error, e.Cancelled));
			}
		}
		/// <summary>
		/// Arranges the web client.
		/// </summary>
		/// <param name="wcCheck">The wc check.</param>
		public override void ArrangeWebClient(WebClient wcCheck)
		{
			// These headers are added on each call. Calling this twice on one client makes
			// Headers.Add append to the existing values.
			wcCheck.Headers.Add("Accept", "image/gif, image/x-xbitmap, image/jpeg, image/pjpeg, application/x-ms-application, application/vnd.ms-xpsdocument, application/xaml+xml, application/x-ms-xbap, application/vnd.ms-excel, application/vnd.ms-powerpoint, application/msword, application/x-silverlight, application/x-shockwave-flash, */*");
			// gzip and deflate are accepted, which matches the saved pages being read back with
			// GZip decompression.
			wcCheck.Headers.Add("Accept-Encoding", "deflate, gzip");
			wcCheck.Headers.Add("User-Agent", "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 6.0; SLCC1; .NET CLR 2.0.50727; Media Center PC 5.0; .NET CLR 3.0.04506; MS-RTC LM 8)");
			wcCheck.Headers.Add("Referrer", "http://www.imdb.com/title/tt0480249/");
		}

		/// <summary>
		/// Retrieves the clip.
		/// </summary>
		/// <param name="t">The t.</param>
		/// <param name="def">The def.</param>
		public override void RetrieveClip(ITrailer t, XmlNode def)
		{
		}

		private void DisposeWebClient()
		{
			if(wcCheck  !=  null)
			{
				// The pending download is cancelled before disposal so that the old client does
				// not finish into the shared temp file.
				wcCheck.CancelAsync();
				wcCheck.Dispose();
				// The field is cleared so that later calls create a new client instead of using a
				// disposed one.
				wcCheck  =  null;
			}

		}
		/// <summary>
		/// Gets the image from a trailer
		/// </summary>
		/// <param name="t">The trailer</param>
		public override void GetImage(ITrailer t)
		{
			try
			{
				Trailer cachedTrailer;
                // The cache is looked up by the trailer's URL. A cached entry that already has a
                // non-blank image is reported at once, with no download.
                cachedTrailer = (Trailer)theCache.FindInCollection(t.Url);
				if(cachedTrailer  !=  null && cachedTrailer.Image != null && cachedTrailer.Image.Trim()  !=  "")
				{
					BehaviourEvents.OnImageGot(new ImageGotEventArgs(t, null));
					return;
				}
				// Only one image download runs at a time. Starting a new one cancels and discards
				// the previous client.
				DisposeWebClient();
				wcCheck  =  new WebClient();
				// tmpfile is a single field, so only the most recent download's file name is
				// remembered for the completion handler.
				tmpfile = FileSystem.StablizeFileName(t.Url, 150);
				// A blank URL cannot be downloaded. ImageGot is still raised so that the caller is
				// not left waiting.
				if(t.Url.Trim()  !=  "")
				{
					wcCheck.DownloadFileCompleted += new AsyncCompletedEventHandler(CheckDownloadFileCompleted);
					wcCheck.DownloadProgressChanged += new DownloadProgressChangedEventHandler(CheckDownloadProgressChanged);
					// Authentication and the proxy are applied before the IMDB headers. myProxy is
					// passed as it stands.
					SystemEvents.OnArrangeAuthontication(wcCheck, myProxy);

					ArrangeWebClient(wcCheck);
					// Any leftover file of the same name is removed so that the download writes a
					// fresh copy.
					if(File.Exists(GetTempFolder() + "/" + tmpfile))
						File.Delete(GetTempFolder() + "/" + tmpfile);
					wcCheck.DownloadFileAsync(new Uri(t.Url), GetTempFolder() + "/" + tmpfile);
				}
				else
				{
					BehaviourEvents.OnImageGot(new ImageGotEventArgs(t, null));
				}
			}
			catch
			{
				// Any exception still raises ImageGot with a null image, so every call ends in
				// exactly one notification from this path.
				BehaviourEvents.OnImageGot(new ImageGotEventArgs(t, null));
			}
		}

		string tmpfile = "";
		/// <summary>
		/// Checks the download progress changed.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.Net.DownloadProgressChangedEventArgs"/> instance containing the event data.</param>
		private void CheckDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
		{
		}
		/// <summary>
		/// Checks the download file completed. Called when a files completed download.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.ComponentModel.AsyncCompletedEventArgs"/> instance containing the event data.</param>
		private void CheckDownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
		{
			// The client is released as soon as any download ends, whether it completed, failed or
			// was cancelled.
			if(sender != wcCheck)
			{
				((WebClient)sender).Dispose();
				return;
			}
			DisposeWebClient();
			wcCheck  =  null;
			// The listing form may already be closed. Without a handle, no item is parsed and no
			// ImageGot is raised. The same holds for a failed or cancelled download.
			if(e.Error == null && !e.Cancelled && ((Form)AvailableExtentions.CurrentFrmListing).IsHandleCreated)
			{
                // The downloaded file's path is passed to the configured item parser. The result
                // is also added to the collection and the cache.
                Trailer t = GetItem(GetTempFolder() + "/" + tmpfile);
				BehaviourEvents.OnImageGot(new ImageGotEventArgs(t, null));
			}
		}
		/// <summary>
		/// Cancels the image get.
		/// </summary>
		public override void CancelImageGet()
		{
			if(wcCheck !=  null)
			{
				// Only the async operation is cancelled here. The completion handler then disposes
				// the client.
				wcCheck.CancelAsync();
			}
		}



		/// <summary>
		/// Gets or sets the type of the current page.
		/// </summary>
		/// <value>The type of the current page.</value>
		public override string CurrentPageTypeName
		{
			get
			{
				return currentRSS.ToString();
			}
			set
			{
				// The name is parsed into RSS_TYPE and goes through the CurrentRSS setter, so the
				// listing window is reset as well.
				CurrentRSS = SystemUtility.GetEnumValue<RSS_TYPE>(value);
			}
		}
		
		/// <summary>
		/// This method check if this behaviour can manage the given link of the web site.
		/// </summary>
		/// <returns></returns>
		public override bool CanYouManageThisLink(string _strURL)
		{
			_strURL  =  _strURL.Trim().ToLower().Replace(" ", "");
			if(_strURL.StartsWith("http://www.imdb.com") || _strURL.StartsWith("www.imdb.com") || _strURL.StartsWith("imdb.com"))
			{
				return true;
			}
			return false;
		}

        /// <summary>
        /// Gets the source RSS feed.
        /// </summary>
        /// <returns></returns>
        public override string GetSafeRssFeed(string Feed)
        {
            // The feed is returned unchanged in both directions.
            return Feed;
        }

        /// <summary>
        /// Gets the source RSS feed.
        /// </summary>
        /// <returns></returns>
        public override string GetUnSafeRssFeed(string Feed)
        {
            return Feed;
        }
	}
}
