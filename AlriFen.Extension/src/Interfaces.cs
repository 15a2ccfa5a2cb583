/*
 * Defines the contracts shared by the host and extensions. These are the download form, which also
 * implements ISynchronizeInvoke so calls from other threads can be marshalled onto it, the
 * extension hooks for settings and context or tools menus, and the main form's tree view.
 */
using System.Windows.Forms;

namespace AlriFen.Extension
{
    public interface IDownloadForm : System.ComponentModel.ISynchronizeInvoke
    {
        void NewDownload(string _strLink, string _strName, string _strFolder, bool _bIsFolderAbsolute);
        void NewDownload();
        void NewDownload(string _strLink, string _strName, string _strFolder);
    }

    public interface IExtension
    {
        string Name { get; }
        Control[] CreateSettingsView();
        void PersistSettings(Control[] settingsView);
        void OnFillDownloadListContextMenu(ContextMenu menu);
        void OnFillClipListContextMenu(ContextMenu menu);
        void OnFillToolsMenu(ToolStripMenuItem menu);
    }

    public interface IFrmAlriFen
    {
        TreeView TreeView1 { get; }
    }
}
