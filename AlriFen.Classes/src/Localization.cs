using System;
using System.IO;
using System.Windows.Forms;
using System.Text;

namespace AlriFen.Classes
{
	/// <summary>
	/// Summary description for Localization.
	/// </summary>
	public class Localization
	{
		public static int languagecount = 0;

		public const int INVALID_PROXY_PORT = 0;

		/// <summary>
		/// 1: DOWNLOAD_COMPLETED
		/// </summary>
		public const int DOWNLOAD_COMPLETED = 1;

		/// <summary>
		/// 2: COULD_NOT_FIND_DOWNLOADED_FILE
		/// </summary>
		public const int COULD_NOT_FIND_DOWNLOADED_FILE = 2;

		/// <summary>
		/// 3: SOME_ERROR
		/// </summary>
		public const int SOME_ERROR = 3;

		/// <summary>
		/// 4: CHOOSE_A_SAVE_PLACE
		/// </summary>
		public const int CHOOSE_A_SAVE_PLACE = 4;

		/// <summary>
		/// 5: SELECT_DOWNLOAD_PLACE
		/// </summary>
		public const int SELECT_DOWNLOAD_PLACE = 5;

		/// <summary>
		/// 6 OK_BUTTON
		/// </summary>
		public const int OK_BUTTON = 6;

		/// <summary>
		/// 7 GET_BUTTON
		/// </summary>
		public const int GET_BUTTON = 7;

		/// <summary>
		/// 8 CANCEL_BUTTON
		/// </summary>
		public const int CANCEL_BUTTON = 8;

		/// <summary>
		/// 9 DOWNLOAD_LOCATION
		/// </summary>
		public const int DOWNLOAD_LOCATION = 9;

		/// <summary>
		/// 10 SAVE_PLACE
		/// </summary>
		public const int SAVE_PLACE = 10;

		/// <summary>
		/// 11 TOOLS
		/// </summary>
		public const int TOOLS = 11;

		/// <summary>
		/// 12 OPTIONS
		/// </summary>
		public const int OPTIONS = 12;

		/// <summary>
		/// 13 HELP
		/// </summary>
		public const int HELP = 13;

		/// <summary>
		/// 14 ABOUT
		/// </summary>
		public const int ABOUT = 14;

		/// <summary>
		/// 15 TYPE_OF_MOVIES
		/// </summary>
		public const int TYPE_OF_MOVIES = 15;

		/// <summary>
		/// 16 TRAILERS_IN_THIS_PAGE
		/// </summary>
		public const int TRAILERS_IN_THIS_PAGE = 16;

		/// <summary>
		/// 17 LANGUAGES
		/// </summary>
		public const int LANGUAGES = 17;

		/// <summary>
		/// 18 AlriFen
		/// </summary>
		public const int AlriFen = 18;

		/// <summary>
		/// 19 SETTINGS_SAVED
		/// </summary>
		public const int SETTINGS_SAVED = 19;

		/// <summary>
		/// 20 PROXY_PORT
		/// </summary>
		public const int PROXY_PORT = 20;

		/// <summary>
		/// 21 PROXY_SERVER
		/// </summary>
		public const int PROXY_SERVER = 21;

		/// <summary>
		/// 22 PROXY_USERNAME
		/// </summary>
		public const int PROXY_USERNAME = 22;

		/// <summary>
		/// 23 PROXY_PASSWORD
		/// </summary>
		public const int PROXY_PASSWORD = 23;

		/// <summary>
		/// 24 LOGIN_USERNAME
		/// </summary>
		public const int LOGIN_USERNAME = 24;

		/// <summary>
		/// 25 LOGIN_PASSWORD
		/// </summary>
		public const int LOGIN_PASSWORD = 25;

		/// <summary>
		/// 26 USE_PROXY
		/// </summary>
		public const int USE_PROXY = 26;

		/// <summary>
		/// 27 USE_LOGIN
		/// </summary>
		public const int USE_LOGIN = 27;

		/// <summary>
		/// 28 SETTINGS_SAVE
		/// </summary>
		public const int SETTINGS_SAVE = 28;

		/// <summary>
		/// 29 SETTINGS_FORM
		/// </summary>
		public const int SETTINGS_FORM = 29;

		/// <summary>
		/// 70 COULDNOTPARSE_CACHED_XML
		/// </summary>
		public const int COULDNOTPARSE_CACHED_XML		= 70;

		/// <summary>
		/// 71 COULDNOTPARSE_OTHER_CACHED_XML
		/// </summary>
		public const int COULDNOTPARSE_OTHER_CACHED_XML	= 71;

		/// <summary>
		/// 72 COLLECTION_CANNOT_BE_RELOADED
		/// </summary>
		public const int COLLECTION_CANNOT_BE_RELOADED = 72;

		/// <summary>
		/// 73 ERROR_PARSING_RSS_FEED
		/// </summary>
		public const int ERROR_PARSING_RSS_FEED	= 73;

		/// <summary>
		/// 74 ASSEMBLY_TITLE_ABOUT
		/// </summary>
		public const int ASSEMBLY_TITLE_ABOUT	= 74;

		/// <summary>
		/// 75 ASSEMBLY_VERSION
		/// </summary>
		public const int ASSEMBLY_VERSION	= 75;

		/// <summary>
		/// 76 ASSEMBLY_DESCRIPTION
		/// </summary>
		public const int ASSEMBLY_DESCRIPTION	= 76;

		/// <summary>
		/// 77 CANNOT_SET_FILE_SIZE_LESS_THAN_ZERO
		/// </summary>
		public const int CANNOT_SET_FILE_SIZE_LESS_THAN_ZERO = 77;

		/// <summary>
		/// 82 MAIN_LIST_LOADED
		/// </summary>
		public const int MAIN_LIST_LOADED = 82;

		/// <summary>
		/// 83 CANCELING
		/// </summary>
		public const int CANCELING = 83;

		/// <summary>
		/// 84 ERROR_LOADING_MOVIE_CLIP
		/// </summary>
		public const int ERROR_LOADING_MOVIE_CLIP = 84;

		/// <summary>
		/// 85 IN_PROGRESS_ALREADY
		/// </summary>
		public const int IN_PROGRESS_ALREADY = 85;

		/// <summary>
		/// 92 INVALID_URL
		/// </summary>
		public const int INVALID_URL = 92;

		/// <summary>
		/// 93 INVALID_SAVE_PLACE
		/// </summary>
		public const int INVALID_SAVE_PLACE_OR_URL = 93;

		/// <summary>
		/// 94 FILE_ALREADY_EXISTS
		/// </summary>
		public const int FILE_ALREADY_EXISTS = 94;

		/// <summary>
		/// 95 FILE_DOWNLOAD
		/// </summary>
		public const int FILE_DOWNLOAD = 95;

		/// <summary>
		/// 96 REASON
		/// </summary>
		public const int DOWNLOAD_FAILED_REASON = 96;

		/// <summary>
		/// 97 DOWNLOAD_STOPPED
		/// </summary>
		public const int DOWNLOAD_STOPPED = 97;

		/// <summary>
		/// 101 INITIALISING
		/// </summary>
		public const int INITIALISING = 101;

		/// <summary>
		/// 102 DOWNLOAD_STARTED
		/// </summary>
		public const int DOWNLOAD_STARTED = 102;

		/// <summary>
		/// 103 RECIEVING_DATA
		/// </summary>
		public const int RECIEVING_DATA = 103;

		/// <summary>
		/// 104 DOWNLOAD_FAILED
		/// </summary>
		public const int DOWNLOAD_FAILED = 104;
		
		/// <summary>
		/// 105 COULDNOT_ADD_TO_DOWNLOADED
		/// </summary>
		public const int COULDNOT_ADD_TO_DOWNLOADED = 105;

		/// <summary>
		/// 106 COULDNOT_ADD_TO_DELETED
		/// </summary>
		public const int COULDNOT_ADD_TO_DELETED = 106;

		/// <summary>
		/// 107 TOTAL_NUMBER_OF_DOWNLOADS
		/// </summary>
		public const int TOTAL_NUMBER_OF_DOWNLOADS = 107;

		/// <summary>
		/// 118 AUTHOR
		/// </summary>
		public const int AUTHOR = 118;

		/// <summary>
		/// 119 CATEGORY
		/// </summary>
		public const int CATEGORY = 119;

		/// <summary>
		/// 120 PUBLISHED_DATE
		/// </summary>
		public const int PUBLISHED_DATE = 120;

		/// <summary>
		/// 121 CREDIT
		/// </summary>
		public const int CREDIT = 121;

		/// <summary>
		/// 122 TOTAL
		/// </summary>
		public const int TOTAL = 122;

		/// <summary>
		/// 125 CAN_SAVE
		/// </summary>
		public const int CAN_SAVE = 125;

		/// <summary>
		/// 126	INALID_SECOND_VALUE
		/// </summary>
		public const int INALID_SECOND_VALUE = 126;

		/// <summary>
		/// 127 NO_SEARCH_STRING_PROVIDED
		/// </summary>
		public const int NO_SEARCH_STRING_PROVIDED = 127;

		/// <summary>
		/// 133 FILE_DOWNLOAD_ID_COLUMN
		/// </summary>
		public const int FILE_DOWNLOAD_ID_COLUMN = 133;

		/// <summary>
		/// 134 FILE_SIZE_COLUMN
		/// </summary>
		public const int FILE_SIZE_COLUMN = 134;

		/// <summary>
		/// 135 LOCAL_FOLDER_COLUMN
		/// </summary>
		public const int LOCAL_FOLDER_COLUMN = 135;

		/// <summary>
		/// 136 PERCENT_COMPLETE_COLUMN
		/// </summary>
		public const int PERCENT_COMPLETE_COLUMN = 136;

		/// <summary>
		/// 137 STATUS_COLUMN
		/// </summary>
		public const int STATUS_COLUMN = 137;

		/// <summary>
		/// 138 URL_COLUMN
		/// </summary>
		public const int URL_COLUMN = 138;

		/// <summary>
		/// 139 DOWNLOAD_STATUS_COLUMN
		/// </summary>
		public const int DOWNLOAD_STATUS_COLUMN = 139;

		/// <summary>
		/// 194 ONLY_DOWNLOADED
		/// </summary>
		public const int ONLY_DOWNLOADED = 194;

		/// <summary>
		/// 197 USE_MPLAYER_OR_DEFAULT
		/// </summary>
		public const int USE_MPLAYER_OR_DEFAULT = 197;

		/// <summary>
		/// 198 MPLAYER_NOT_FOUND
		/// </summary>
		public const int MPLAYER_NOT_FOUND = 198;

		/// <summary>
		/// 199 DESCRIPTION
		/// </summary>
		public const int DESCRIPTION = 199;
		
		/// <summary>
		/// 200 RETRIEVING_MOVIE
		/// </summary>
		public const int RETRIEVING_MOVIE = 200;

		/// <summary>
		/// 201 ERROR_RETRIEVING_MOVIE
		/// </summary>
		public const int ERROR_RETRIEVING_MOVIE = 201;

		/// <summary>
		/// 202 RETRIEVING_MOVIE_CANCELED
		/// </summary>
		public const int RETRIEVING_MOVIE_CANCELED = 202;

		/// <summary>
		/// 203 RETRIEVING_MOVIE_COMPLETED
		/// </summary>
		public const int RETRIEVING_MOVIE_COMPLETED = 203;

		public const int THIS_PROTOCOL_NOT_SUPPORTED = 246;

		public const string TRANSLATOR = "Translator";
		public const string TRANSLATOR_DESCRIPTION = "Description";

		private static string cur_lang_name;
		public static string CurrentLanguage
		{
			get { return Localization.cur_lang_name; }
			set { Localization.cur_lang_name = value; }
		}
		
		public static LANGUAGE_FILE[] languages = new LANGUAGE_FILE[1000];

		/// <summary>
		/// Reads the first line of every ".lng" file in the "langs" folder under the startup path
		/// as the language name, stripping ';', '[' and ']', so a first line "[English]" gives
		/// "English".
		/// </summary>
		public static void LoadLanguages()
		{
			// languagecount is not reset here, so calling this a second time starts filling the
			// new array at the old count and leaves the lower slots empty.
			languages = new LANGUAGE_FILE[1000];

			DirectoryInfo di = new DirectoryInfo(Application.StartupPath + "\\langs"); 
			foreach (FileInfo f in di.GetFiles())
				if (f.Extension == ".lng")
					using (StreamReader sr = new StreamReader(f.FullName, Encoding.Default))
					{
						// ReadLine returns null on an empty file, so an empty ".lng" file throws
						// here.
						languages[languagecount].languageName = sr.ReadLine().Replace(";", "").Replace("]", "").Replace("[", "");
						languages[languagecount].languagePath = f.FullName;
						// The icon is looked up beside the language file with the same base name,
						// so "en.lng" looks for "en.ico".
						if (File.Exists(f.FullName.Replace(".lng", ".ico")))
							languages[languagecount].languageIcon = new System.Drawing.Bitmap(f.FullName.Replace(".lng", ".ico"));
						else
							languages[languagecount].languageIcon = null;
						languagecount++;
						// With 1000 slots the last valid index is 999; returning once the count
						// exceeds 999 keeps the next write inside the array.
						if (languagecount > 999) return;
					}
		}

		/// <summary>
		/// Reopens and scans the whole language file on every call, with no caching. A string ID
		/// matches the text before '=' exactly; any other ID matches only when that text parses as
		/// an int whose ToString equals the ID's ToString.
		/// </summary>
		public static string GetResourceString(object resourceID)
		{
			// Unused slots hold a null name, so they match only while CurrentLanguage is also
			// null.
			foreach (LANGUAGE_FILE lf in languages)
			{
				if (lf.languageName == Localization.CurrentLanguage)
				{
					using (StreamReader sr = new StreamReader(lf.languagePath, Encoding.Default))
					{
						string tline = "";

						while (!sr.EndOfStream)
						{
							tline = sr.ReadLine();
							// Blank lines and lines starting with ';' are comments in the language
							// file and are skipped.
							if (tline.Trim() != "" && tline.Trim().Substring(0, 1) != ";")
								if (tline.Trim() != "")
								{
									int pos = tline.IndexOf("=");
									// Lines without '=' are not entries.
									if (pos == -1) continue;
									string i1 = tline.Substring(0, pos);
									int j1 = 0;
									if (resourceID is string || int.TryParse(i1, out j1))
										if ((resourceID is string && i1 == resourceID.ToString()) || j1.ToString() == resourceID.ToString())
											return tline.Substring(pos + 1).Replace("%%APP_TITLE%%", "AlriFen").Replace("%%vbCrlf%%", "\n").Replace("%%vblf%%", "\r").Replace("%%vbTab%%", "\t");
								}
						}
					}
				}
			}
			// Returned both when no language matches CurrentLanguage and when the key is absent,
			// so callers cannot tell the two apart.
			return "Resource Not Found";
		}

		public struct LANGUAGE_FILE
		{
			public string	languageName;
			public string	languagePath;
			public string	languageTranslator;
			public System.Drawing.Bitmap languageIcon;
		}
	}
}
