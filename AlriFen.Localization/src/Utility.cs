/*
 * Static helpers: lazily cached English and current cultures, a case-insensitive substring test,
 * and a recursive pass that retranslates a control tree through LanguageDictionary.Instance.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace AlriFen.Localization
{
    public class Utility
    {
        #region Fields
        private static CultureInfo _EnglishCulture;
        private static CultureInfo _CurrentCulture; 
         #endregion
       
        #region Properties

        public static CultureInfo EnglishCulture
        {
            get
            {
                if (_EnglishCulture == null)
                {
                    _EnglishCulture = System.Globalization.CultureInfo.GetCultureInfo("en-US");
                }
                return _EnglishCulture;
            }

        }
        /// <summary>
        /// Captured on first read, so later changes to the thread's culture do not affect
        /// DoesStringContains.
        /// </summary>
        public static CultureInfo CurrentCulture
        {
            get
            {
                if (_CurrentCulture == null)
                {
                    _CurrentCulture = System.Globalization.CultureInfo.CurrentCulture;
                }
                return _CurrentCulture;
            }

        }

              
        
        #endregion
        #region Methods

        /// <summary>
        /// Lowercases both strings with the cached culture before searching, so "Trailer Page"
        /// contains "PAGE". A null or empty source gives false.
        /// </summary>
        public static bool DoesStringContains(string _strSource, string _strSought)
        {
            if (!String.IsNullOrEmpty(_strSource) && _strSource.ToLower(CurrentCulture).IndexOf(_strSought.ToLower(CurrentCulture)) > -1)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Works depth-first: a control with a non-blank Tag is translated by key, and otherwise
        /// its own Text is reverse-translated from English. A TextBox and all its children are left
        /// untouched.
        /// </summary>
        public static void ArrangeAllResources(Control ctlin)
        {

            if (ctlin is TextBox)
                return;

            if (ctlin.Tag != null && ctlin.Tag.ToString().Trim() != "")
                ctlin.Text = LanguageDictionary.Instance.GetTranslationFromKey(ctlin.Tag.ToString());
            else
                ctlin.Text = LanguageDictionary.Instance.GetStringTranslation(ctlin.Text);
         
            foreach (Control _ctl in ctlin.Controls)
            {
                Utility.ArrangeAllResources(_ctl);
            } 
        } 

         #endregion

    }
}
