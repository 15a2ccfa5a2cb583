/*
 * Names the keys under which translated texts are stored in each Language's Resources and looked
 * up by LanguageDictionary. Each value must match the text before "=" on a line of a .lng file
 * exactly, because lookups use the dictionary's default case-sensitive string comparison.
 */
namespace AlriFen.Localization
{
    /// <summary>
    /// Being const, these values are copied into every assembly that references them, so changing
    /// one means rebuilding those callers as well as editing every .lng file.
    /// </summary>
    public class LanguageConstants  
    {
        /// <summary>
        /// Values are key strings, not quantities; their order and the gaps between them have no
        /// effect. A new constant needs a value no other entry uses, or both names will resolve to
        /// the same translated text.
        /// </summary>
        public const string INVALID_PROXY_PORT =  "0";
        public const string DOWNLOAD_COMPLETED = "1";
        public const string COULD_NOT_FIND_DOWNLOADED_FILE = "2";
        public const string SOME_ERROR = "3";
        public const string CHOOSE_A_SAVE_PLACE = "4";
        public const string SELECT_DOWNLOAD_PLACE = "5";
        public const string OK_BUTTON = "6";
        public const string GET_BUTTON = "7";
        public const string CANCEL_BUTTON = "8";
        public const string DOWNLOAD_LOCATION = "9";
        public const string SAVE_PLACE = "10";
        public const string TOOLS = "11";
        public const string OPTIONS = "12";
        public const string HELP = "13";
        public const string ABOUT = "14";
        public const string TYPE_OF_MOVIES = "15";
        public const string TRAILERS_IN_THIS_PAGE = "16";
        public const string LANGUAGES = "17";
        /// <summary>
        /// This is a key like the others; the app title inserted into values comes from the
        /// %%APP_TITLE%% replacement in Language.LoadLanguage, not from this entry.
        /// </summary>
        public const string AlriFen = "18";
        public const string SETTINGS_SAVED = "19";
        public const string PROXY_PORT = "20";
        public const string PROXY_SERVER = "21";
        public const string PROXY_USERNAME = "22";
        public const string PROXY_PASSWORD = "23";
        public const string LOGIN_USERNAME = "24";
        public const string LOGIN_PASSWORD = "25";
        public const string USE_PROXY = "26";
        public const string USE_LOGIN = "27";
        public const string SETTINGS_SAVE = "28";
        public const string SETTINGS_FORM = "29";
        
        #region Messages
        /// <summary>
        /// Keys jump from 29 to 70 here and skip several further ranges; only the exact strings
        /// matter to lookups.
        /// </summary>
        public const string COULDNOTPARSE_CACHED_XML = "70";
        public const string COULDNOTPARSE_OTHER_CACHED_XML = "71";
        public const string COLLECTION_CANNOT_BE_RELOADED = "72";
        public const string ERROR_PARSING_RSS_FEED = "73";
        public const string ASSEMBLY_TITLE_ABOUT = "74";
        public const string ASSEMBLY_VERSION = "75";
        public const string ASSEMBLY_DESCRIPTION = "76";
        public const string CANNOT_SET_FILE_SIZE_LESS_THAN_ZERO = "77";        
        public const string MAIN_LIST_LOADED = "82";
        public const string CANCELING = "83";
        public const string ERROR_LOADING_MOVIE_CLIP = "84";
        public const string IN_PROGRESS_ALREADY = "85";
        
        public const string INVALID_URL = "92";
        public const string INVALID_SAVE_PLACE_OR_URL = "93";
        public const string FILE_ALREADY_EXISTS = "94";
        public const string FILE_DOWNLOAD = "95";
        public const string DOWNLOAD_FAILED_REASON = "96";
        public const string DOWNLOAD_STOPPED = "97";
        

        public const string INITIALISING = "101";
        public const string DOWNLOAD_STARTED = "102";
        public const string RECIEVING_DATA = "103";
        public const string DOWNLOAD_FAILED = "104";
        public const string COULDNOT_ADD_TO_DOWNLOADED = "105";
        public const string COULDNOT_ADD_TO_DELETED = "106";
        public const string TOTAL_NUMBER_OF_DOWNLOADS = "107";
        
        public const string AUTHOR = "118";
        public const string CATEGORY = "119";
        public const string PUBLISHED_DATE = "120";
        public const string CREDIT = "121";
        public const string TOTAL = "122";
        public const string CAN_SAVE = "125";
        public const string INALID_SECOND_VALUE = "126";
        public const string NO_SEARCH_STRING_PROVIDED = "127";
        public const string FILE_DOWNLOAD_ID_COLUMN = "133";
        public const string FILE_SIZE_COLUMN = "134";
        public const string LOCAL_FOLDER_COLUMN = "135";
        public const string PERCENT_COMPLETE_COLUMN = "136";
        public const string STATUS_COLUMN = "137";
        public const string URL_COLUMN = "138";
        public const string DOWNLOAD_STATUS_COLUMN = "139";
        public const string ONLY_DOWNLOADED = "194";
        public const string USE_MPLAYER_OR_DEFAULT = "197";
        public const string MPLAYER_NOT_FOUND = "198";
        /// <summary>
        /// DESCRIPTION is an ordinary numbered key and is separate from TRANSLATOR_DESCRIPTION
        /// below, which is the key Language.Description reads.
        /// </summary>
        public const string DESCRIPTION = "199";
        public const string RETRIEVING_MOVIE = "200";
        public const string ERROR_RETRIEVING_MOVIE = "201";
        public const string RETRIEVING_MOVIE_CANCELED = "202";
        public const string RETRIEVING_MOVIE_COMPLETED = "203";
        public const string THIS_PROTOCOL_NOT_SUPPORTED = "246";
        /// <summary>
        /// The last two keys are words rather than numbers; Language.LanguageTranslator and
        /// Language.Description look them up and return fixed fallback text when a .lng file lacks
        /// them.
        /// </summary>
        public const string TRANSLATOR = "Translator";
        public const string TRANSLATOR_DESCRIPTION = "Description";


        #endregion

    }
}
