/*
 * Checks in the background for a newer program build or site list by downloading version strings
 * from locations in the settings. Start runs StartChecking on a new thread. StartChecking compares
 * each downloaded version with the local one and, for the site list, offers to download a
 * replacement file. StartUpdate performs each download and turns an empty location or any failure
 * into null.
 */
using System;
using System.Windows.Forms;
using AlriFen;
using System.Net;
using AlriFen.Classes;
using System.Threading;

namespace AlriFen
{
    class CUpdate
    {
        /// <summary>
        /// Returns at once, while the check and its message boxes run on the separate thread.
        /// </summary>
        public void Start()
        {
           ParameterizedThreadStart th1= new ParameterizedThreadStart(StartChecking);
            Thread th2 = new Thread(th1);
            th2.Start();
        }

        private void StartChecking(object _in)
        {
            // A null result means no location is set or the download failed, so no prompt appears.
            // Any case-insensitive difference counts as an update, not only a higher version.
            string sProgramUpdateVersion = StartUpdate(Properties.Settings.Default.LastVersionLocation.ToString(), null);
            if (sProgramUpdateVersion != null && !!(sProgramUpdateVersion.ToLower() != About.AssemblyVersion.ToLower()))
            {
                MessageBox.Show(null, "New program update available. Please goto http://sourceforge.net/projects/alrifen for further information.", "AlriFen"); 
            }

            string sSiteUpdateVersion = StartUpdate(Properties.Settings.Default.LastVersionOfSitesLocation.ToString(), null);
            // Only the first loaded extension's site version is compared.
            if (sSiteUpdateVersion != null && !!(XMLExtentionCollection.Extensions[0].Sites.Version.ToLower() != sSiteUpdateVersion.ToLower()))
            {
                if (MessageBox.Show(null, "New site update available. Download?", "AlriFen", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // The relative path resolves against the process's current working directory.
                    string sResult = StartUpdate(Properties.Settings.Default.UpdateLocation.ToString(), "Sites/AlriFen.xml");
                    if (sResult != null)
                    {
                        MessageBox.Show(null, "Update Successful. Please restart AlriFen", "AlriFen");
                    }
                    else
                    {
                        MessageBox.Show(null, "Update Unsuccessful. Please try again.", "AlriFen");
                    }
                }
            }            
        }



        public string StartUpdate(string _strUpdateLoc,string _strPathToSave)
        {
            try
            {
                // An empty or whitespace-only location yields null without any network call.
                if (null != _strUpdateLoc && _strUpdateLoc.Trim() != "")
                {
                    WebClient webClient = new WebClient();
                    WebProxy proxy = null;
                    CommonFunctions.ArrangeAuthontication(webClient, proxy);

                    if (string.IsNullOrEmpty(_strPathToSave))
                        return webClient.DownloadString(new Uri(_strUpdateLoc));
                    else
                    {
                        webClient.DownloadFile(new Uri(_strUpdateLoc), _strPathToSave);
                        // Returns a non-null marker so callers test success the same way as for
                        // downloaded text.
                        return "Success.";
                    }
                }
                else
                    return null;
            }
            catch { }
            return null;
        }
    }
}
