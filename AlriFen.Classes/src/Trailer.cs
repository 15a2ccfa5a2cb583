using System;
using System.Xml;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.Web;

namespace AlriFen.Classes
{
	/// <summary>
	/// Description of the trailer plus list of links
	/// 
	/// The class is used in the main list and hold informations about the clip plus a list of
	/// the link of the selected movie
	/// </summary>
	/// 
	public class Trailer
	{
		/// <summary>
		/// name of the clip
		/// </summary>
		public string name = "";

		/// <summary>
		/// URL for detail page
		/// </summary>
		public string url = "";

		/// <summary>
		/// Key image too (optional)
		/// </summary>
		public string image = "";

		/// <summary>
		/// undefined yet
		/// </summary>
		public string description = "";

		/// <summary>
		/// Is the trailer locally downloaded or not
		/// </summary>
		public string local = "no";

		public string author = "";

		public string pubDate = "";

		public string category = "";
		public string credit = "";

		/// <summary>
		/// Link adr list
		/// </summary>
		public ArrayList links = new ArrayList();

		/// <summary>
		/// Constructs a new empty Trailer object.
		/// </summary>
		public Trailer()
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
		}

		/// <summary>
		/// Both shorter constructors go through the three-argument one, so they throw too when the
		/// URL is not a trailer URL.
		/// </summary>
		public Trailer(string url) : this(url, "")
		{}

		public Trailer(string url, string name) : this(url, name, "")
		{}

		/// <summary>
		/// determines if the URL supplied is in the format of URL "http://www.apple.com/trailers/..."
		/// </summary>
		/// <param name="url"></param>
		/// <returns></returns>
		public static bool IsATrailerURL(string url)
		{
			// Accepts any URL containing "/trailers/" except the bare trailers roots,
			// "phobos.apple.com" links and the "newtrailers.rss" feed. A null URL throws.
			if (url.Contains("/trailers/") && url != "/trailers/" && url != "http://www.apple.com/trailers/" && !url.Contains("phobos.apple.com") && !url.Contains("newtrailers.rss"))
				return true;
			return false;
		}

		/// <summary>
		/// Constructs a new Trailer object with the details filled.
		/// </summary>
		/// <param name="url">URL for the Trailer page.</param>
		/// <param name="name">Name of the Trailer.</param>
		/// <param name="image">Thumbnail Image URL for the Trailer.</param>
		public Trailer(string url, string name, string image)
		{
			if (IsATrailerURL(url))
			{
				this.name = name;
				this.url = url;
				this.image = image;

				description = "";
				local = "no";
				author = "";
				pubDate = "";
				category = "";
				credit = "";
			}
			else
			{
				throw new Exception("Not an trailer URL!");
			}
		}

		/// <summary>
		/// Constructor for receiving DOM node of trailer from rss feed
		/// </summary>
		public Trailer(XmlNode def)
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

			// An RSS "item" node is parsed by the current behaviour, so
			// CWebBehavior.CurrentBehavior must be set first. Any other node is read as the saved
			// form that XmlDefinition writes.
			if (def.Name == "item")
			{
				CWebBehavior.CurrentBehavior.RetrieveClip(this, def);
			}
			else
				for (int i = 0; i < def.ChildNodes.Count; i ++)
				{
					XmlNode nd = def.ChildNodes[i];
					switch(nd.Name)
					{
						case "Name":	name = nd.InnerText;						break;
						case "URL":		url = nd.InnerText;							break;
						case "Description": description = nd.InnerText;			break;
						case "Image":	image = nd.InnerText;						break;
						case "Local":	local = nd.InnerText;						break;
						case "Links":	RetrieveLinks(nd);							break;
					}
				}
		}

		/// <summary>
		/// returns true if link already in links (with all stuff same)
		/// </summary>
		/// <param name="url">url of the url</param>
		/// <param name="name">name of the file</param>
		/// <param name="ext">extension of the url</param>
		/// <returns></returns>
		public bool FindIfLinksExists(string url, string name, string ext)
		{
			for(int h=0; h < links.Count; h++)
			{
				int i = IsFoundOnList(url);
				if (i != -1)
				{
					if (((LINK_STRUCT)links[i]).Name != name || ((LINK_STRUCT)links[i]).Ext != ext )
					{
						return false;
					}
					return true;
				}
				return false;
			}
			return false;
		}

		/// <summary>
		/// Determines if link already exists in links list
		/// </summary>
		/// <param name="url"></param>
		/// <returns>returns the index in the links list (-1 if not found)</returns>
		public int IsFoundOnList(string url)
		{
			for(int i=0; i < links.Count; i++)
			{
				if (((LINK_STRUCT)links[i]).Link == url)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Retrieves links from optional saved structure (not from apple site direct)
		/// </summary>
		/// <param name="def"></param>
		private void RetrieveLinks(XmlNode def)
		{
			for (int i = 0; i < def.ChildNodes.Count; i++)
			{
				XmlNode nd = def.ChildNodes[i];
				LINK_STRUCT ls = new LINK_STRUCT();
				ls.Name = nd.ChildNodes[0].InnerText;
				ls.Link = nd.ChildNodes[1].InnerText;
				ls.Ext = nd.ChildNodes[2].InnerText;
				links.Add(ls);
			}
		}

		/// <summary>
		/// Constructs a DOM node XML-definition for trailer to be sent to XML requirements
		/// </summary>
		/// <returns>Returns an XML definition string</returns>
		public string XmlDefinition()
		{
			string retVal = "<Trailer>";
			retVal += "<Name>" + HttpUtility.HtmlEncode(name) + "</Name>";
			retVal += "<URL>" + HttpUtility.HtmlEncode(url) + "</URL>";
			retVal += "<Image>" + HttpUtility.HtmlEncode(image) + "</Image>";
			// The description goes into CDATA without encoding, so a description containing "]]>"
			// ends the section early.
			retVal += "<Description><![CDATA[" + description + "]]></Description>";
			retVal += "<Local>" + HttpUtility.HtmlEncode(local) + "</Local>";
			retVal += "<Links>";
			for (int i = 0; i < links.Count; i++)
			{
				retVal += "<Link><Name>" + HttpUtility.HtmlEncode(((LINK_STRUCT)links[i]).Name) + "</Name>";
				retVal += "<Link>" + HttpUtility.HtmlEncode(((LINK_STRUCT)links[i]).Link) + "</Link>";
				retVal += "<Ext>" + HttpUtility.HtmlEncode(((LINK_STRUCT)links[i]).Ext) + "</Ext></Link>";
			}
			retVal += "</Links>";
			retVal += "</Trailer>";
			return retVal;
		}
	}
}
