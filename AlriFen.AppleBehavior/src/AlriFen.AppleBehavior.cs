namespace AlriFen
{
    /// <summary>
    /// Members are declared in job order, so their implicit values rise 0 to 3; NONE, before any
    /// job, comes last.
    /// </summary>
    public enum CURRENT_PHASE
    {
        CHECK_PAGE,
        CHECK_LINKS,
        CHECK_MOVIE,
        DOWNLOAD_MOVIE,
        NONE
    }
}
