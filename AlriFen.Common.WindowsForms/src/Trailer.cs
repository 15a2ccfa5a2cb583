/*
 * Trailer holds one trailer's text fields and its list of LinkStruct download links, and keeps a
 * reference to the collection that contains it. It can be built empty, from a URL that must pass
 * IsATrailerURL, or from an XML node. An RSS "item" node is handed to the container's
 * WebBehavior.RetrieveClip. Any other node is read child by child, and its "Links" child goes to
 * RetrieveLinks. XmlDefinition writes the fields back as a Trailer element whose child names and
 * link child order match what the XML constructor reads, so a saved trailer can be loaded again.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Web;
using AlriFen.Localization;
using AlriFen.Extension;

namespace AlriFen.Common.WindowsForms
{
    public class Trailer : ITrailer
    {
        public string name;
        public string url;
        public string image;
        public string description;
        public string local;
        public LinkStructCollection links = new LinkStructCollection();
        public string author, pubDate, category, credit;
        ITrailerCollection _Container;

        public string Name { get { return name; } set { name = value; } }
        public string Url { get { return url; } set { url = value; } }
        public string Image { get { return image; } set { image = value; } }
        public string Description { get { return description; } set { description = value; } }
        public string Local { get { return local; } set { local = value; } }
        public string Author { get { return author; } set { author = value; } }
        public string PubDate { get { return pubDate; } set { pubDate = value; } }
        public string Category { get { return category; } set { category = value; } }
        public string Credit { get { return credit; } set { credit = value; } }
        public LinkStructCollection Links { get { return links; } }

        public ITrailerCollection Container { get { return _Container; } set { _Container = value; } }

        /// <summary>
        /// Every field starts as an empty string except Local, which starts as "no"; the other
        /// constructors set the same defaults.
        /// </summary>
        public Trailer(TrailerCollection sender)
        {
            _Container = sender;
            name = "";
            url = "";
            image = "";
            description = "";
            local = "no";
            author = "";
            pubDate = "";
            category = "";
            credit = "";
        }
        /// <summary>
        /// Chains to the four-argument constructor with an empty name and image, so the URL check
        /// still runs.
        /// </summary>
        public Trailer(TrailerCollection sender, string url)
            : this(sender, url, "") { }

        public Trailer(TrailerCollection sender, string url, string name)
            : this(sender, url, name, "") { }


        public static bool IsATrailerURL(string url)
        {
            if (url.Contains("/trailers/") && url != "/trailers/" && url != "http://www.apple.com/trailers/"
                && !url.Contains("phobos.apple.com") && !url.Contains("newtrailers.rss"))
                return true;
            return false;
        }
        public Trailer(TrailerCollection sender, string url, string name, string image)
		{
            _Container = sender;
			// When the check fails, an Exception with a translated message is thrown and no
			// Trailer is produced.
			if (IsATrailerURL(url)){
				this.name = name;
				this.url = url;
				this.image = image;
                this.description = "";
                this.local = "no";
                this.author = "";
                this.pubDate = "";
                this.category = "";
                this.credit = "";
			}
			else
                throw new Exception(LanguageDictionary.Instance.GetStringTranslation("Provided URL is Not a trailer URL!"));
		}

        /// <summary>
        /// This function constructs a trailer item given the de parsed xml
        /// </summary>
        /// <param name="def">The parsed xml node</param>
        public Trailer(TrailerCollection sender, XmlNode def)
        {
            name = "";
            url = "";
            image = "";
            description = "";
            local = "no";
            author = "";
            pubDate = "";
            category = "";
            credit = "";
            _Container = sender;
            // The defaults above are set before RetrieveClip so it starts from empty values, and
            // the return skips the element-by-element parse below.
            if (def.Name == "item")
            //Its an rss!!
            {
                sender.WebBehavior.RetrieveClip(this, def);
                return;
            }

            for (int k = 0; k < def.ChildNodes.Count; k++) 
            {
                XmlNode Item = def.ChildNodes[k];//Tag Child, such as Item, image, links
                //check for all primitive types of the trailer
                switch (Item.Name){
                    case "Name": 
                        name = Item.InnerText;
                        break;
                    case "URL":
                        url = Item.InnerText;
                        break;
                    case "Description":
                        description = Item.InnerText;
                        break;
                    case "Image":
                        image = Item.InnerText;
                        break;
                    case "Local":
                        local = Item.InnerText;
                        break;
                    case "Links":
                        RetrieveLinks(Item);
                        break;
                }
            }
        }
        /// <summary>
        /// The loop body returns on its first pass. The result is true only when a link with this
        /// exact URL exists and its Name and Ext both equal the arguments; an empty list, an
        /// unknown URL or any mismatch gives false.
        /// </summary>
        public bool FindIfLinksExists(string url, string name, string ext) {
            for (int j = 0; j < links.Count; j++) {
                int index = IsFoundOnList(url);
                if (index != -1) {
                    if (links[index].Name != name || links[index].Ext != ext)
                        return false;
                    else return true;
                }
                return false;
            }
            return false;
        }
        /// <summary>
        /// Returns the index of the first link whose Link equals url exactly, or -1 when there is
        /// none.
        /// </summary>
        public int IsFoundOnList(string url) {
            for(int i = 0; i < links.Count; i++)
                if (links[i].Link == url) {
                    return i;
                }
            return -1;
        }
        #region Private Fetch/Return functions
        /// <summary>
        /// This function adds a LinkStruct for every link in specific def node
        /// </summary>
        /// <param name="def">The parsed <links>def</links></param>
        private void RetrieveLinks(XmlNode def) {
            for (int j = 0; j < def.ChildNodes.Count; j++){
                XmlNode link = def.ChildNodes[j];
                LinkStruct ls = new LinkStruct(this);
                // Children are read by position in the order Name, Link, Ext, Type, with
                // SavedLocations optional fifth, matching what XmlDefinition writes; a link node
                // with fewer than four children makes the indexer throw.
                ls.Name = link.ChildNodes[0].InnerText;
                ls.Link = link.ChildNodes[1].InnerText;
                ls.Ext = link.ChildNodes[2].InnerText;
                ls.Type = link.ChildNodes[3].InnerText;
                if (link.ChildNodes.Count > 4)
                    ls.SavedLocations.AddRange(link.ChildNodes[4].InnerText.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries));
                links.Add(ls);
            }
        }
        #endregion

        public string XmlDefinition()
        {
            string result = "<Trailer>";
            result += "<Name>"+HttpUtility.HtmlEncode(name)+"</Name>";
            result += "<URL>" + HttpUtility.HtmlEncode(url) + "</URL>";
            result += "<Image>" + HttpUtility.HtmlEncode(image) + "</Image>";
            // The description goes inside CDATA without encoding, so any markup in it is kept as
            // is. The other values are HTML-encoded so characters like & and < cannot break the
            // element.
            result += "<Description><![CDATA[" + description + "]]></Description>";
            result += "<Local>" + HttpUtility.HtmlEncode(local) + "</Local>";
            result += "<Links>";
            for (int i = 0; i < links.Count; i++) {
                result += "<Link><Name>" + HttpUtility.HtmlEncode(links[i].Name) + "</Name>";
                result += "<Link>" + HttpUtility.HtmlEncode(links[i].Link) + "</Link>";
                result += "<Ext>" + HttpUtility.HtmlEncode(links[i].Ext) + "</Ext>";
                result += "<Type>" + HttpUtility.HtmlEncode(links[i].Type) + "</Type>";
                // Saved locations are joined with commas, the reverse of the split in
                // RetrieveLinks.
                result += "<SavedLocations>" + HttpUtility.HtmlEncode(string.Join(",", (string[])links[i].SavedLocations.ToArray(typeof(string)))) + "</SavedLocations></Link>";
            }
            result += "</Links>";
            result += "</Trailer>";
            return result;
        }
    }
}
