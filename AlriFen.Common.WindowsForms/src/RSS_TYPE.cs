namespace AlriFen.Common.WindowsForms
{
	/// <summary>
	/// Different kinds of rss available
	/// </summary>
	public enum RSS_TYPE : int
	{
		/// <summary>
		/// Represents searches
		/// </summary>
		SEARCH = -4,
		/// <summary>
		/// Represents the XML where we store some trailers
		/// in cache
		/// </summary>
		CACHE = -3,
		/// <summary>
		/// Doesn't represents a feed, but specifies trailers deleted
		/// </summary>
		DELETED = -2,
		/// <summary>
		/// Doesn't represents a feed, but specifies one that the user downloaded
		/// </summary>
		DOWNLOADED = -1

	}
}
