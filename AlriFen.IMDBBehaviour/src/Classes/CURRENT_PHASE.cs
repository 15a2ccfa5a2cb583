/*
 * Defines four named phases with fixed integer values zero to three.
 */
namespace AlriFen.Classes
{
    public enum CURRENT_PHASE
    {
        /// <summary>
        /// Zero makes this the default value of an uninitialized CURRENT_PHASE.
        /// </summary>
        CHECK_PAGE = 0,
        CHECK_MOVIE = 1,
        CHECK_LINKS = 2,
        DOWNLOAD_MOVIE = 3
    }
}
