/*
 * Loads site definitions from every XML file under the Sites folder beside the executable into one
 * singleton created on first use. It then runs the code snippets those sites define through
 * Code.GetAssembly. A Site holds method names for its toolbar, link-extraction and RSS hooks, a
 * list of Pages keyed by their Internal attribute with item, single-item and paging method names,
 * and a list of Codes holding source text. Each Execute method looks up the method name, returns a
 * default when none is defined, and otherwise calls ExecuteCode, which tries the site's code
 * blocks in order until one returns non-null; the result is then cast to the type that hook
 * expects.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;

namespace AlriFen.Extension
{
    /// <summary>
    /// The string properties hold method names, not code; the Execute methods pass them to
    /// ExecuteCode to invoke on the compiled site code.
    /// </summary>
    public class Page
    {
        /// <summary>
        /// Internal is the key that GetPage and ExecuteGetItems compare, exactly, against the
        /// requested page name.
        /// </summary>
        private string _strInternal;
        private string _strGetItems;
        private string _strGetItemsAsString;
        private string _strGetItem;
        private string _strPaging;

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

        public string GetItemsAsString
        {
            get { return _strGetItemsAsString; }
            set { _strGetItemsAsString = value; }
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

        public Page()
        {
        }
    }

    public class PageCollection : Collection<Page>
    {
        public PageCollection()
        {
        }
    }

    /// <summary>
    /// Every lookup in XMLExtentions matches Name exactly and case-sensitively. Each hook property
    /// holds a method name, and stays null when its XML element was absent.
    /// </summary>
    public class Site
    {
        private string _strName;
        private string _strToolbarFunction;
        private string _strToolbarClickFunction;
        private string _strLinkExtraction;
        private string _strRSSRetrieve;
        private string _GetRssFeedFileUrl;
        private string _GetRssFile;
        private PageCollection _pages = new PageCollection();
        private CodeCollection _codes = new CodeCollection();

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

        public Site()
        {
        }
    }

    /// <summary>
    /// Load sets Version and WroksWith from the root attributes of each file. A later file's
    /// Version replaces an earlier one, while WorksWith values accumulate across files.
    /// </summary>
    public class SiteCollection : Collection<Site>
    {
        /// <summary>
        /// The default "1.0" remains when no loaded file sets a non-empty Version attribute.
        /// </summary>
        private string _strVersion = "1.0";
        private StringCollection _strWroksWith = new StringCollection();

        public string Version
        {
            get { return _strVersion; }
            set { _strVersion = value; }
        }

        public StringCollection WroksWith
        {
            get { return _strWroksWith; }
            set { _strWroksWith = value; }
        }

        public SiteCollection()
        {
        }
    }

    public class XMLExtentions
    {
        /// <summary>
        /// Stays null until Instance is first read, which runs Load. Assigning null through the
        /// setter makes the next read reload from disk.
        /// </summary>
        private static XMLExtentions _Instance;
        private SiteCollection _sites = new SiteCollection();

        public static XMLExtentions Instance
        {
            get
            {
                // Load runs only on first access, so edits to the XML files are not seen until
                // Instance is reset.
                if (_Instance == null)
                {
                    _Instance = Load();
                }
                return _Instance;
            }
            set { _Instance = value; }
        }

        public SiteCollection Sites
        {
            get { return _sites; }
            set { _sites = value; }
        }

        /// <summary>
        /// Searches every site with that name in load order and returns the first page whose
        /// Internal matches, or null when nothing matches.
        /// </summary>
        public Page GetPage(string _strSite, string _strPage)
        {
            foreach (Site site in _sites)
            {
                if (site.Name == _strSite)
                {
                    foreach (Page page in site.Pages)
                    {
                        if (page.Internal == _strPage)
                        {
                            return page;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the first site with that exact name, in load order across files, or null when
        /// there is none.
        /// </summary>
        public Site GetSite(string _strSite)
        {
            foreach (Site site in _sites)
            {
                if (site.Name == _strSite)
                {
                    return site;
                }
            }

            return null;
        }

        /// <summary>
        /// Matches the page the same way GetPage does, but a matching page with no GetItems lets
        /// the search continue to other sites with the same name. When nothing is found it returns
        /// default(T), which is null because T is a class. The compiled method gets the behavior
        /// and the incoming data, and the cast throws if it returns a different type.
        /// </summary>
        public T ExecuteGetItems<T>(string _strSite, string _strPage, IWebBehavior _cwebbehavior, string _strIncomingData) where T : class
        {
            string method = null;
            foreach (Site site in _sites)
            {
                if (site.Name == _strSite)
                {
                    foreach (Page page in site.Pages)
                    {
                        if (page.Internal == _strPage)
                        {
                            method = page.GetItems;
                            break;
                        }
                    }
                    if (method != null)
                    {
                        break;
                    }
                }
            }

            if (method == null)
            {
                return default(T);
            }

            // ExecuteCode looks the site up again by name, so it runs the code blocks of the first
            // site with this name, even when the method name came from a later one.
            return (T)ExecuteCode(_strSite, method, new object[] { _cwebbehavior, _strIncomingData });
        }

        public ITrailer ExecuteGetItem(string _strSite, string _strPage, IWebBehavior _cwebbehavior, string _strIncomingData)
        {
            // The site and page must exist; only a missing GetItem name gives null here.
            string method = GetPage(_strSite, _strPage).GetItem;
            if (method == null)
            {
                return null;
            }

            return (ITrailer)ExecuteCode(_strSite, method, new object[] { _cwebbehavior, _strIncomingData });
        }

        public string ExecuteGetRssFeedFileUrl(string _strSite, string _strPage, IWebBehavior _cwebbehavior)
        {
            // This hook is defined per site, and the compiled method receives only the behavior.
            string method = GetSite(_strSite).GetRssFeedFileUrl;
            if (method == null)
            {
                return null;
            }

            return (string)ExecuteCode(_strSite, method, new object[] { _cwebbehavior });
        }

        public string ExecuteGetRssFile(string _strSite, string _strPage, IWebBehavior _cwebbehavior)
        {
            string method = GetSite(_strSite).GetRssFile;
            if (method == null)
            {
                return null;
            }

            return (string)ExecuteCode(_strSite, method, new object[] { _cwebbehavior });
        }

        public ITrailer ExecuteGetItem(string _strSite, string _strPage, IWebBehavior _cwebbehavior, Match _match)
        {
            // Runs the same page hook as the string overload, but passes a regex Match instead of
            // text, so the compiled GetItem method must accept a Match as its second argument.
            string method = GetPage(_strSite, _strPage).GetItem;
            if (method == null)
            {
                return null;
            }

            return (ITrailer)ExecuteCode(_strSite, method, new object[] { _cwebbehavior, _match });
        }

        public bool ExecuteGetPaging(string _strSite, string _strPage, IWebBehavior _cwebbehavior, string _strIncomingData)
        {
            // Returns false when the page defines no paging method. Otherwise the compiled method
            // must return a bool for the unboxing cast to work.
            string method = GetPage(_strSite, _strPage).Paging;
            if (method == null)
            {
                return false;
            }

            return (bool)ExecuteCode(_strSite, method, new object[] { _cwebbehavior, _strIncomingData });
        }

        public TreeNode[] ExecuteArrangeToolbar(string _strSite, IWebBehavior _cwebbehavior)
        {
            // Uses the site's ToolbarFunction to build tree nodes, and returns null when the site
            // defines none.
            string method = GetSite(_strSite).ToolbarFunction;
            if (method == null)
            {
                return null;
            }

            return (TreeNode[])ExecuteCode(_strSite, method, new object[] { _cwebbehavior });
        }

        public TreeNode[] ExecuteArrangeToolbarClick(string _strSite, IWebBehavior _cwebbehavior, TreeNode Node)
        {
            string method = GetSite(_strSite).ToolbarClickFunction;
            if (method == null)
            {
                return null;
            }

            // Passes the clicked node together with the behavior.
            return (TreeNode[])ExecuteCode(_strSite, method, new object[] { _cwebbehavior, Node });
        }

        public LinkStruct[] ExecuteExtractLinks(string _strSite, ILinkExtractor sender, string _strIncomingData)
        {
            string method = GetSite(_strSite).LinkExtraction;
            if (method == null)
            {
                return null;
            }

            // The first argument is the ILinkExtractor that called, not a web behavior.
            return (LinkStruct[])ExecuteCode(_strSite, method, new object[] { sender, _strIncomingData });
        }

        public ITrailer ExecuteRSSRetrieveClip(string _strSite, IWebBehavior _cwebbehavior, ITrailer t, XmlNode def)
        {
            string method = GetSite(_strSite).RSSRetrieve;
            if (method == null)
            {
                return null;
            }

            // Arguments go in the order behavior, existing trailer, then the XML node that defines
            // it.
            return (ITrailer)ExecuteCode(_strSite, method, new object[] { _cwebbehavior, t, def });
        }

        /// <summary>
        /// Tries the site's code blocks in order and returns the first non-null result, so later
        /// blocks act as fallbacks. A block that fails to compile, fails to run or returns null is
        /// skipped, though its message box still appears. Null means no block produced a value, and
        /// the site must exist for the loop to start.
        /// </summary>
        public object ExecuteCode(string _strSite, string _method, object[] _parameters)
        {
            Site site = GetSite(_strSite);
            foreach (Code code in site.Codes)
            {
                object result = code.GetAssembly(_method, _parameters);
                if (result != null)
                {
                    return result;
                }
            }

            return null;
        }

        /// <summary>
        /// Searches the Sites folder and all its subfolders for *.xml and merges every file into
        /// one instance; a missing folder gives an empty instance. Malformed XML makes
        /// document.Load throw, and that exception leaves Load and the Instance getter.
        /// </summary>
        private static XMLExtentions Load()
        {
            XMLExtentions extensions = new XMLExtentions();
            string sitesPath = Application.StartupPath + "\\Sites";

            if (Directory.Exists(sitesPath))
            {
                DirectoryInfo directory = new DirectoryInfo(sitesPath);
                foreach (FileInfo file in directory.GetFiles("*.xml", SearchOption.AllDirectories))
                {
                    XmlDocument document = new XmlDocument();
                    // With no resolver, external resources such as DTDs are not fetched while
                    // loading.
                    document.XmlResolver = null;
                    document.Load(file.FullName);

                    // Reads root attributes only from a root element named Sites.
                    XmlNodeList roots = document.SelectNodes("/Sites");
                    if (roots != null && roots.Count > 0)
                    {
                        if (roots[0].Attributes["Version"] != null && !string.IsNullOrEmpty(roots[0].Attributes["Version"].Value))
                        {
                            extensions.Sites.Version = roots[0].Attributes["Version"].Value;
                        }
                        if (roots[0].Attributes["WorksWith"] != null && !string.IsNullOrEmpty(roots[0].Attributes["WorksWith"].Value))
                        {
                            // Splits on commas and drops empty entries; for example, "a,,b" adds a
                            // and b.
                            extensions.Sites.WroksWith.AddRange(roots[0].Attributes["WorksWith"].Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
                        }
                    }

                    foreach (XmlNode siteNode in document.SelectNodes("/Sites/Site"))
                    {
                        Site site = new Site();
                        extensions.Sites.Add(site);
                        // Each Site element must carry a Name attribute, because .Value is read
                        // from it without a null check.
                        site.Name = siteNode.Attributes["Name"].Value;

                        // The InnerText of each optional child element becomes a method name. An
                        // absent element leaves the property null, which the Execute methods treat
                        // as not defined.
                        XmlNode node = siteNode.SelectSingleNode("Toolbar");
                        if (node != null)
                        {
                            site.ToolbarFunction = node.InnerText;
                        }
                        node = siteNode.SelectSingleNode("LinkExtraction");
                        if (node != null)
                        {
                            site.LinkExtraction = node.InnerText;
                        }
                        node = siteNode.SelectSingleNode("ToolbarClick");
                        if (node != null)
                        {
                            site.ToolbarClickFunction = node.InnerText;
                        }
                        node = siteNode.SelectSingleNode("RSSRetrieve");
                        if (node != null)
                        {
                            site.RSSRetrieve = node.InnerText;
                        }
                        node = siteNode.SelectSingleNode("GetRssFeedFileUrl");
                        if (node != null)
                        {
                            site.GetRssFeedFileUrl = node.InnerText;
                        }
                        node = siteNode.SelectSingleNode("GetRssFile");
                        if (node != null)
                        {
                            site.GetRssFile = node.InnerText;
                        }

                        // Reads pages from Pages/Page children. A page without an Internal
                        // attribute keeps a null key.
                        foreach (XmlNode pageNode in siteNode.SelectNodes("Pages/Page"))
                        {
                            Page page = new Page();
                            site.Pages.Add(page);
                            if (pageNode.Attributes["Internal"] != null)
                            {
                                page.Internal = pageNode.Attributes["Internal"].Value;
                            }

                            node = pageNode.SelectSingleNode("GetItems");
                            if (node != null)
                            {
                                page.GetItems = node.InnerText;
                            }
                            node = pageNode.SelectSingleNode("GetItemsAsString");
                            if (node != null)
                            {
                                page.GetItemsAsString = node.InnerText;
                            }
                            node = pageNode.SelectSingleNode("GetItem");
                            if (node != null)
                            {
                                page.GetItem = node.InnerText;
                            }
                            node = pageNode.SelectSingleNode("Paging");
                            if (node != null)
                            {
                                page.Paging = node.InnerText;
                            }
                        }

                        // Code blocks keep document order, which is the order ExecuteCode tries
                        // them.
                        foreach (XmlNode codeNode in siteNode.SelectNodes("Codes/Code"))
                        {
                            Code code = new Code();
                            site.Codes.Add(code);
                            if (codeNode.Attributes["References"] != null)
                            {
                                // References are separated by '|'; for example, "a.dll|b.dll"
                                // gives two entries. Empty pieces are kept here and skipped later
                                // by GetAssembly.
                                code.References = codeNode.Attributes["References"].Value.Split(new char[] { '|' });
                            }
                            if (codeNode.Attributes["CodeType"] != null)
                            {
                                // Only the exact text "CS" selects C#. Any other value, such as
                                // "cs" or "VB", selects VB, and a missing attribute keeps the
                                // default, VB.
                                code.CodeType = CODE_TYPE.CS.ToString() == codeNode.Attributes["CodeType"].Value ? CODE_TYPE.CS : CODE_TYPE.VB;
                            }
                            // The source is the element's InnerText, so CDATA content is unwrapped
                            // and entities are decoded before it is hashed and compiled.
                            code.CodeText = codeNode.InnerText;
                        }
                    }
                }
            }

            return extensions;
        }

        public XMLExtentions()
        {
        }
    }
}
