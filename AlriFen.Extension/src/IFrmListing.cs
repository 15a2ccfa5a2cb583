/*
 * Declares what a trailer listing window exposes. It offers its WinForms controls: the menu items,
 * a list view with its image list, a timer, a page combo box, a search box and the count labels.
 * It also holds the trailer and image-downloader collections it shows, and a RefreshForm entry
 * point that takes the web behavior to redraw from.
 */
using System.Windows.Forms;

namespace AlriFen.Extension
{
    public interface IFrmListing
    {
        MenuStrip Mainmenu { get; set; }
        ToolStripMenuItem TrailersToolStripMenuItem { get; set; }
        ToolStripMenuItem GetLatestTrailersToolStripMenuItem { get; set; }
        ListView Trailers_list { get; set; }
        ImageList ImageList1 { get; set; }
        Timer Timer1 { get; set; }
        ComboBox CboPage { get; set; }
        Button CmdSearch { get; set; }
        TextBox TxtSearch { get; set; }
        Label RecordCountLabel { get; set; }
        Label LblOf { get; set; }
        Label LblMovies { get; set; }
        Label PageCountLabel { get; set; }
        Label LblSlash { get; set; }
        ToolStripSeparator ToolStripMenuItem1 { get; set; }
        ToolStripMenuItem ClearCacheToolStripMenuItem { get; set; }
        ToolStripMenuItem ClearDownloadedTrailersToolStripMenuItem { get; set; }
        ToolStripMenuItem ClearDeletedTrailersToolStripMenuItem { get; set; }
        /// <summary>
        /// The form holds both the downloader collection and the trailer collection, so code with
        /// only an IFrmListing can reach each of them.
        /// </summary>
        IImageDownloaderCollection Imagedownloaderlist { get; set; }
        ITrailerCollection Trailers { get; set; }
        bool ClickCanwork { get; set; }
        void ReadTrailers();
        int Height { get; set; }
        void RefreshForm(IWebBehavior sender);
    }
}
