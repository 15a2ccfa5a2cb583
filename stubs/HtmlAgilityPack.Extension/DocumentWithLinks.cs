// Stand-in for the outside HtmlAgilityPack.Extension library, which no package serves: only the
// member that frmAppleLinks calls, collecting the page's links with the real HtmlAgilityPack.
using System.Collections;

namespace HtmlAgilityPack.Extension
{
    /// <summary>
    /// The link targets of a parsed page.
    /// </summary>
    public class DocumentWithLinks
    {
        private ArrayList _all = new ArrayList();

        /// <summary>
        /// Every href and src value of the document, in page order, duplicates kept.
        /// </summary>
        public ArrayList All
        {
            get { return _all; }
        }

        public DocumentWithLinks(HtmlDocument doc)
        {
            HtmlNodeCollection nodes = doc.DocumentNode.SelectNodes("//*[@href or @src]");
            if (nodes == null)
                return;
            foreach (HtmlNode node in nodes)
            {
                foreach (HtmlAttribute att in node.Attributes)
                {
                    if (att.Name == "href" || att.Name == "src")
                        _all.Add(att.Value);
                }
            }
        }
    }
}
