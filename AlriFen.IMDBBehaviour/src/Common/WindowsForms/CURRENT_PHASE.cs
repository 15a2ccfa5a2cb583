using System.Collections.Generic;

namespace AlriFen.Common.WindowsForms
{
	/// <summary>
	/// This definition is used to determine which phase is currently locked.
	/// </summary>
	public enum CURRENT_PHASE
	{
		/// <summary>
		/// state we don't lock any trailers. It is empty again.
		/// </summary>
		CHECK_PAGE,
		/// <summary>
		/// Queue the movies first. So we don't allow removing from movies only adding up to the movies.
		/// </summary>
		CHECK_MOVIE,
		/// <summary>
		/// state we are checking for Links only!
		/// </summary>
		CHECK_LINKS,
		/// <summary>
		/// state if we want to lock all trailers? we are downloading and checking Thumnails
		/// </summary>
		DOWNLOAD_MOVIE
	}
}
