/*
 * Declares the contracts other code uses to reach two forms' controls and state. A listing form
 * exposes its menus, trailer list view, image list, timer, paging and search controls, image
 * downloader list and trailer collection, and a main form exposes only its tree view. The enum
 * names the two languages that site extension code can be written in.
 */
using System.Windows.Forms;
namespace AlriFen.Classes
{
    /// <summary>
    /// The XML loader sets CS only when a Code element's CodeType attribute is exactly "CS", case
    /// included, and sets VB for any other value.
    /// </summary>
    public enum CODE_TYPE
    { 
        VB,CS
        
    }
    public interface IFrmListing
    {
        MenuStrip Mainmenu
        {
            get; set;
        }
        ToolStripMenuItem TrailersToolStripMenuItem
        {
            get; set;
        }
        ToolStripMenuItem GetLatestTrailersToolStripMenuItem
        {
            get; set;
        }
        ListView Trailers_list
        {
            get; set;
        }
        ImageList ImageList1
        {
            get; set;
        }
        Timer Timer1
        {
            get; set;
        }
        ComboBox CboPage
        {
            get; set;
        }
        Button CmdSearch
        {
            get; set;
        }
        TextBox TxtSearch
        {
            get; set;
        }
        Label RecordCountLabel
        {
            get; set;
        }
        Label LblOf
        {
            get; set;
        }
        Label LblMovies
        {
            get; set;
        }
        Label PageCountLabel
        {
            get; set;
        }
        Label LblSlash
        {
            get; set;
        }
        ToolStripSeparator ToolStripMenuItem1
        {
            get; set;
        }
        ToolStripMenuItem ClearCacheToolStripMenuItem
        {
            get; set;
        }
        ToolStripMenuItem ClearDownloadedTrailersToolStripMenuItem
        {
            get; set;
        }
        ToolStripMenuItem ClearDeletedTrailersToolStripMenuItem
        {
            get; set;
        }
        ImageDownloaderCollection Imagedownloaderlist
        {
            get; set;
        }
        TrailerCollection Trailers
        {
            get; set;
        }
        bool ClickCanwork
        {
            get; set;
        }
        void ReadTrailers();
        int Height
        {
            get; set;
        }
        void RefreshForm();
    }
    /// <summary>
    /// The tree view is read-only through this contract, so callers can fill or change its nodes
    /// but cannot replace the control.
    /// </summary>
    public interface IFrmAlriFen
    {
        TreeView TreeView1
        {
            get;
        }
    }

}
