/*
 * Holds one loaded translation: a culture, a file path, an optional icon and a key-to-text map
 * that LoadLanguage fills from the remaining lines of a .lng file. The Translator and Description
 * keys in that map feed two read-only properties with fallback text, and ICanBeTranslated lets a
 * type receive the shared dictionary so it can translate itself.
 */
using System;
using System.IO;
using System.Globalization;
using System.Drawing;

namespace AlriFen.Localization
{
    public class Language 
    {
        #region Fields

        string languageName;
        CultureInfo _Culture;
        string  languagePath;
        /// <summary>
        /// Created up front so Description, LanguageTranslator and LoadLanguage see a map even
        /// before any file is read, unless the setter replaces it.
        /// </summary>
        ResourceDictionary _resources = new ResourceDictionary();
        Bitmap languageIcon;
        #endregion
        #region Properties
        public ResourceDictionary Resources
        {
            get { return _resources; }
            set { _resources = value; }
        }

        public string LanguageName
        {
            get { return languageName; }
            set { languageName = value; }
        }

        public String Description
        {
            get 
            {
                if (_resources.ContainsKey(LanguageConstants.TRANSLATOR_DESCRIPTION))
                    return _resources[LanguageConstants.TRANSLATOR_DESCRIPTION];
                return "Tranlator Description Not Set";
            }
        }

        public CultureInfo Culture
        {
            get { return _Culture; }
            set { _Culture = value; }
        }
        

        public string LanguagePath
        {
            get { return languagePath; }
            set { languagePath = value; }
        }

        public string LanguageTranslator
        {
            get
            {
                if (_resources.ContainsKey(LanguageConstants.TRANSLATOR))
                    return _resources[LanguageConstants.TRANSLATOR];
                return "Translator Not Set";
            }

        }

        public Bitmap LanguageIcon
        {
            get { return languageIcon; }
            set { languageIcon = value; }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Each key=value line adds one entry, split at the first "=", so keys cannot hold "=" and
        /// are not trimmed. Blank lines, lines starting with ";" and lines without "=" are skipped.
        /// The map is not cleared first, so a key already present, from this file or an earlier
        /// one, throws. Example: "6=Save%%Tab%%now" stores key "6" with the value "Save", a tab,
        /// then "now".
        /// </summary>
        public void LoadLanguage(StreamReader sr)
        {
            string line = "";
            while (!sr.EndOfStream)
            {

                line = sr.ReadLine();
                if (line.Trim() != "" && line.Trim().Substring(0, 1) != ";" && line.Trim() != "")
                {
                    int pos = line.IndexOf("=");
                    if (pos != -1)
                    {
                        string metin = line.Substring(0, pos);
                        if (_resources.ContainsKey(metin))
                        {
                            throw new Exception("Localization already contains " + metin + " key");
                        }
                        // Expands placeholders: %%crlf%% becomes "\r\n" and %%lf%% becomes "\n";
                        // %%EQ%% lets a value carry "=".
                        _resources[metin] = line.Substring(pos + 1).Replace("%%APP_TITLE%%", "AlriFen").Replace("%%crlf%%", "\r\n").Replace("%%lf%%", "\n").Replace("%%Tab%%", "\t").Replace("%%EQ%%", "=");
                    }
                }
            }
             

        }

        #endregion
    }

    public interface ICanBeTranslated
    {
        void Translate(LanguageDictionary _dic);
    }
}
