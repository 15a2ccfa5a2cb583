/*
 * Page is a plain holder of four optional strings, each null until set and never checked, and
 * PageCollection is an ordinary ordered collection of pages.
 */
using System.Collections.ObjectModel;

namespace AlriFen.Classes
{
    public class Page
    {
        private string _strInternal = null;
        private string _strGetItems = null;
        private string _strGetItem = null;
        private string _strPaging = null;

        public string Internal
        {
            get { return _strInternal; }
            set { _strInternal = value; }
        }
        public string GetItems
        {
            get { return _strGetItems; }
            set { _strGetItems = value; }
        }
        public string GetItem
        {
            get { return _strGetItem; }
            set { _strGetItem = value; }
        }
        public string Paging
        {
            get { return _strPaging; }
            set { _strPaging = value; }
        }
    }
    public class PageCollection : Collection<Page>
    {
    }
}
