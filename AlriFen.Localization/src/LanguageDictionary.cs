/*
 * Keeps every loaded Language in one static Instance, keyed by culture name. LoadLanguages reads a
 * folder of .lng files into it, and CurrentLanguage picks the entry for the machine's current
 * culture on first use. GetTranslationFromKey maps a resource key to current-language text.
 * GetStringTranslation maps English text back to its key through the en-US entry, then forward to
 * the current language. Both return their input when no translation is found.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using System.IO;

namespace AlriFen.Localization
{
    public class LanguageDictionary  : Dictionary<string, Language>
    {
        #region Private Members

        private Language _CurrentLanguage;

        #endregion

        #region Properties

        public Language EnglishLanguage
        {
            get
            {

                return this["en-US"];
            }
        }

        
        /// <summary>
        /// Hides the base indexer, so it applies only through a LanguageDictionary reference. A
        /// missing key is resolved through CultureInfo.GetCultureInfo, which throws for unknown
        /// names. For example, "en-us" normalises to "en-US", and the second lookup then hits an
        /// existing key at once. The setter stores the key exactly as given.
        /// </summary>
        public new Language this[string key]
        {
            get
            {
                if (ContainsKey(key))
                    return base[key];
                 
                CultureInfo _info = System.Globalization.CultureInfo.GetCultureInfo(key);
                if (_info == null || !ContainsKey(_info.Name))
                    throw new Exception("System does not have " + key + " dictionary.");

                return this[_info.Name]; 
            }
            set
            {
                base[key] = value;
            }
        }

        public String GetTranslationFromKey(String _strForeignString)
        {
            if (String.IsNullOrEmpty(_strForeignString) || _strForeignString.Trim().Length == 0)
                return _strForeignString;

            // Reading CurrentLanguage here fills the lazily set field before the next line reads
            // _CurrentLanguage directly.
            if ( CurrentLanguage.Resources.ContainsKey(_strForeignString))
            {
                return _CurrentLanguage.Resources[_strForeignString];
                
            }
            
            return _strForeignString;
        }

        /// <summary>
        /// Reverse lookup: if en-US maps key "10" to the given text and the current language also
        /// has "10", that language's text is returned. Both the value test and GetKeyFromValue scan
        /// every entry, and when several keys share the English text the first one enumerated wins.
        /// </summary>
        public String GetStringTranslation(String _strForeignString)
        {
            string _strRet = _strForeignString;

            if (String.IsNullOrEmpty(_strForeignString) || _strForeignString.Trim().Length == 0)
                return _strForeignString;

            if (EnglishLanguage.Resources.ContainsValue(_strForeignString))
            {
                string _strKey = EnglishLanguage.Resources.GetKeyFromValue(_strForeignString); 
                if (!String.IsNullOrEmpty(_strKey)) 
                {
                    if (CurrentLanguage.Resources.ContainsKey(_strKey))
                    {
                        _strRet = _CurrentLanguage.Resources[_strKey];
 
                    }
                    else
                    {
                        _strRet = _strForeignString;
                    }
                }
            }
            return _strRet;
        }

        public Language CurrentLanguage
        {
            get
            {
                // Resolved once from CultureInfo.CurrentCulture and looked up in the static
                // Instance rather than in this dictionary. Assigning null makes the next read
                // resolve it again.
                if (_CurrentLanguage == null)
                {
                    if (_Instance.ContainsKey(CultureInfo.CurrentCulture.Name))
                    {
                        _CurrentLanguage = _Instance[CultureInfo.CurrentCulture.Name];
                    }
                    else
                    {
                        throw new Exception(CultureInfo.CurrentCulture.Name + " language is not supported.");
                    }
                }

                return _CurrentLanguage;
            }
            set
            {
                _CurrentLanguage = value;
            }
        }

        #endregion

        #region Static Members
        private static LanguageDictionary _Instance = new LanguageDictionary();
        public static  LanguageDictionary Instance
        {
            get
            {
                return _Instance;
            }
            set
            {
                _Instance = value;
            }
        }

        #endregion

        #region Methods

        public static Language GetLanguage(string _strLanguageName)
        {
            return GetLanguage(_strLanguageName, false);
        }

        public static Language GetLanguage(string _strLanguageName, bool _bThrow)
        {
            // An unknown name falls back to the "English" entry when one exists. Only when both
            // are absent does _bThrow choose between throwing and returning null.
            if (_Instance.ContainsKey(_strLanguageName))
            {
                return _Instance[_strLanguageName];
            }
            else if (_Instance.ContainsKey("English"))
                return _Instance["English"];

            if (_bThrow) 
                throw new Exception(_strLanguageName + " language not loaded.");
            else
                return null;

        }

        public static LanguageDictionary LoadLanguages(string _strLanguageFolder)
        {
            
            if (!Directory.Exists(_strLanguageFolder))
            {
                throw new Exception(_strLanguageFolder + " do not exists");
            }
            DirectoryInfo _dInfo = new DirectoryInfo(_strLanguageFolder);
            
            Language _language = null;

            foreach (FileInfo _fi in  _dInfo.GetFiles())
            {
                // The extension comparison is exact, so a file ending in ".LNG" is skipped.
                if (_fi.Extension ==".lng")
                {
                    StreamReader sr = new StreamReader(_fi.FullName, Encoding.Default);
                    try
                    {
                        // The first line names the culture, with ";", "[" and "]" stripped, so
                        // "[de-DE]" gives "de-DE". A file with no lines makes ReadLine return null
                        // and this call throws. New languages are stored under Culture.Name, so a
                        // header that differs only in case from a loaded name creates a fresh
                        // entry that replaces the loaded one.
                        string tmp = sr.ReadLine().Replace(";", "").Replace("]", "").Replace("[", "").Trim();
                        if (_Instance.ContainsKey(tmp))
                        {
                            _language = _Instance[tmp];
                        }
                        else
                        {

                            _language = new Language();
                            _language.LanguageName = tmp;
                            _language.Culture = System.Globalization.CultureInfo.GetCultureInfo(tmp);
                            _Instance[_language.Culture.Name] = _language;
                        }

                        _language.LanguagePath = _fi.FullName;

                        try
                        {
                            // The icon path swaps ".lng" for ".ico" throughout the full path. Any
                            // failure while loading the icon leaves it null, so the language
                            // itself still loads.
                            if (File.Exists(_fi.FullName.Replace(".lng", ".ico")))
                            {
                                _language.LanguageIcon = new System.Drawing.Bitmap(_fi.FullName.Replace(".lng", ".ico"));
                            }
                            else 
                            {
                                _language.LanguageIcon = null;


                            }
                        }
                        catch 
                        {
                            _language.LanguageIcon = null;
                            
                        }
                        // Runs after the header line has been consumed, so LoadLanguage sees only
                        // entries. An exception here ends the whole load, and languages from files
                        // already read stay in Instance.
                        _language.LoadLanguage(sr);
                    }
                    finally
                    {
                        if (sr != null) sr.Dispose();
                    }
                }
            }
            return _Instance;
        }



        #endregion
    }
}
