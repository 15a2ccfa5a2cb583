/*
 * Describes one extracted link by its address, name, extension and type, tied to a parent
 * ITrailer, and records the local files it has been saved to. It can render itself as a display
 * string or as an XML fragment. AddSavedLocation keeps the saved-location list free of duplicates.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;

namespace AlriFen.Extension
{
    [Serializable]
    public class LinkStruct
    {
        private string link;
        private string ext;
        private string name;
        private string type;
        private ArrayList _SavedLocations = new ArrayList();

        /// <summary>
        /// Computed on every read through the parent trailer's Container.WebBehavior, so Trailer
        /// must be set first.
        /// </summary>
        public string SafeLink
        {
            get { return Trailer.Container.WebBehavior.GetSafeRssFeed(link); }
        }

        public string Link
        {
            get { return link; }
            set { link = value; }
        }

        public string Ext
        {
            get { return ext; }
            set { ext = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Falls back to Name when no type is set, so a null or empty type reads as the name.
        /// </summary>
        public string Type
        {
            get
            {
                if (string.IsNullOrEmpty(type))
                {
                    return name;
                }
                return type;
            }
            set { type = value; }
        }

        public ITrailer Trailer { get; set; }

        public LinkStruct(ITrailer ParentTrailer)
        {
            Trailer = ParentTrailer;
        }

        public LinkStruct(string link, string name, string ext, string type, ITrailer ParentTrailer)
            : this(ParentTrailer)
        {
            this.link = link;
            this.name = name;
            this.ext = ext;
            this.type = type;
            Trailer = ParentTrailer;
        }

        public override string ToString()
        {
            // The placeholders are used out of order: the link is argument 0 but prints on the
            // second line.
            return string.Format("Name:{1}({2})\nLink:{0}\nType:{3}", Link, Name, Ext, Type);
        }

        public string XMLDefinition()
        {
            // Only the link is XML-escaped. The name goes into a CDATA section, ext and type are
            // inserted as they are, and saved locations are joined with commas; for example, two
            // paths give "p1,p2".
            return string.Format("<LinkStruct><Link>{0}</Link><Name><![CDATA[{1}]]></Name><Ext>{2}</Ext><Type>{3}</Type><SavedLocations>{4}</SavedLocations></LinkStruct>",
                System.Security.SecurityElement.Escape(link), name, ext, type, string.Join(",", (string[])_SavedLocations.ToArray(typeof(string))));
        }

        /// <summary>
        /// Returns the live list, so entries added through it bypass the duplicate check in
        /// AddSavedLocation.
        /// </summary>
        public ArrayList SavedLocations
        {
            get { return _SavedLocations; }
        }

        /// <summary>
        /// Compares paths linearly and case-sensitively, and ignores a path that is already listed.
        /// </summary>
        public void AddSavedLocation(string File)
        {
            foreach (string location in _SavedLocations)
            {
                if (location == File)
                {
                    return;
                }
            }

            _SavedLocations.Add(File);
        }
    }

    [Serializable]
    public class LinkStructCollection : Collection<LinkStruct>
    {
        public LinkStructCollection()
        {
        }
    }
}
