/*
 * Holds one link entry; other code treats entries with the same Link as duplicates, shows Name as
 * list text and saves all three fields in trailer XML.
 */
namespace AlriFen.Classes
{
	/// <summary>
	/// Summary description for LINK_STRUCT.
	/// </summary>
	public class LINK_STRUCT
	{
		public LINK_STRUCT()
		{ }

		/// <summary>
		/// Stores the values as given, without checks.
		/// </summary>
		public LINK_STRUCT(string link, string name, string ext) : this()
		{
			this.link = link;
			this.name = name;
			this.ext = ext;
		}

		private string link;

		public string Link
		{
			get{ return link;    }
			set{ link = value; }
		}

		private string ext;
		public string Ext
		{
			get{ return ext;    }
			set{ ext = value; }
		}

		private string name;
		public string Name
		{
			get{ return name;    }
			set{ name = value; }
		}
	}
}
