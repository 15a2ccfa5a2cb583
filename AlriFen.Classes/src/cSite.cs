/*
 * Site stores a name, several strings and its pages and code entries, with every string null until
 * set; SiteCollection groups sites under a version string. No logic runs here.
 */
using System;

namespace AlriFen.Classes
{
    public class Site
    {
        private string _strName = null;
        private string _strToolbarFunction = null;
        private string _strToolbarClickFunction = null;
        private string _strLinkExtraction = null;
        private string _strRSSRetrieve = null;
        private string _GetRssFeedFileUrl = null;
        private string _GetRssFile = null;

        /// <summary>
        /// Both collections start empty for each Site, so Pages and Codes are non-null unless a
        /// caller assigns null.
        /// </summary>
        PageCollection _pages = new PageCollection();
        CodeCollection _codes = new CodeCollection();
        
        public string Name
        {
            get { return _strName; }
            set { _strName = value; }
        }
        public string ToolbarFunction
        {
            get { return _strToolbarFunction; }
            set { _strToolbarFunction = value; }
        }
        public string ToolbarClickFunction
        {
            get { return _strToolbarClickFunction; }
            set { _strToolbarClickFunction = value; }
        }
        public string LinkExtraction
        {
            get { return _strLinkExtraction; }
            set { _strLinkExtraction = value; }
        }
        public string RSSRetrieve
        {
            get { return _strRSSRetrieve; }
            set { _strRSSRetrieve = value; }
        }
        public string GetRssFeedFileUrl
        {
            get { return _GetRssFeedFileUrl; }
            set { _GetRssFeedFileUrl = value; }
        }
        public string GetRssFile
        {
            get { return _GetRssFile; }
            set { _GetRssFile = value; }
        }

        public PageCollection Pages
        {
            get { return _pages; }
            set { _pages = value; }
        }
        public CodeCollection Codes
        {
            get { return _codes; }
            set { _codes = value; }
        }

    }
    /// <summary>
    /// An ordinary ordered list of Site objects that also carries a version.
    /// </summary>
    public class SiteCollection : System.Collections.ObjectModel.Collection<Site>
    {
        /// <summary>
        /// Defaults to "1.0" until Version is set.
        /// </summary>
        private string _strVersion = "1.0";
        public string Version
        {
            get { return _strVersion; }
            set { _strVersion = value; }
        }
    }
}
