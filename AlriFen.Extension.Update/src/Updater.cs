/*
 * Checks for a newer program build and a newer sites file, then asks the user what to do.
 * StartChecking compares downloaded version text with the running assembly version. On a mismatch
 * it queues a zip download in the download list form, or shows a message when no download address
 * is available. Otherwise it compares the sites version and rewrites Sites/AlriFen.xml through
 * StartUpdate. StartUpdate either returns downloaded text or saves to a file, backing up the old
 * copy and restoring it if the download fails.
 */
using System;
using System.Net;
using System.Windows.Forms;
using AlriFen.Localization;
using System.IO;

namespace AlriFen.Extension.Update
{
    class Updater
    {
        public Updater()
        {
        }
        /// <summary>
        /// Lets StartUpdateFromSystem be marshalled onto the download list form's thread, because
        /// StartChecking runs on a worker thread.
        /// </summary>
        delegate void StartUpdateDelegate(Uri _url);

        /// <summary>
        /// Initialize Update System
        /// </summary>
        public void StartChecking()
        {
            // Both texts are fetched before any comparison; either one is null if its fetch
            // failed, and a null version skips the program update entirely.
            string downVersion = StartUpdate(Properties.Settings.Default.LastVersionLocation.ToString(), null);
            string downUrl = StartUpdate(Properties.Settings.Default.LastVersionDownload.ToString(), null);
            // Any difference counts, not only a higher number: remote "1.2.0" against local
            // "1.2.1" still offers an update. The comparison ignores case.
            if (downVersion != null && downVersion.ToLower() != DUSystem.DUAssemblyInfo.AssemblyVersion.ToLower())
            {

                Uri url = null;
                // A null or relative downUrl fails TryCreate and falls to the message branch.
                if (Uri.TryCreate(downUrl, UriKind.Absolute, out url))
                {
                    // The version is formatted into the text before it reaches
                    // GetStringTranslation, so the lookup receives the already filled string.
                    if (MessageBox.Show(null,LanguageDictionary.Instance.GetStringTranslation(string.Format("New program update ({0}) available. Would you like to download?", downVersion)), "AlriFen", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        
                        if (AvailableExtentions.CurrentFrmDownloadList.InvokeRequired) {
                            StartUpdateDelegate D = new StartUpdateDelegate(StartUpdateFromSystem);
                            // Invoke blocks this worker thread until the form's thread has run
                            // StartUpdateFromSystem with the url.
                            AvailableExtentions.CurrentFrmDownloadList.Invoke(D, new object[] { url });
                        }
                        else
                            AvailableExtentions.CurrentFrmDownloadList.NewDownload(url.ToString(), "AlriFen" + DUSystem.DUAssemblyInfo.AssemblyVersion.ToLower() + ".zip", ".");
                        // Accepting ends the check here; declining falls through to the sites
                        // check below.
                        return;
                    }
                }
                else {
                    MessageBox.Show(null,LanguageDictionary.Instance.GetStringTranslation(string.Format("New program update ({0}) available. Please goto http://sourceforge.net/projects/alrifen for further information.", downVersion)), "AlriFen");
                    return;
                }
            }

            // Asks for a file specific to the running version by inserting the lowercased version
            // before ".txt". With version "1.0", "siteslastversion.txt" becomes
            // "siteslastversion1.0.txt".
            string siteVersion = StartUpdate(Properties.Settings.Default.LastVersionOfSitesLocation.ToString().Replace(".txt",DUSystem.DUAssemblyInfo.AssemblyVersion.ToLower() + ".txt"), null);
            if (siteVersion != null && XMLExtentions.Instance.Sites.Version.ToLower() != siteVersion.ToLower())
            {
                if (MessageBox.Show(null,LanguageDictionary.Instance.GetStringTranslation("New site update available. Would you like to Download?"), "AlriFen", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // Same version insertion before ".xml". A non-null result means the file was
                    // written, since StartUpdate returns "Success." on that path.
                    string strDownloadResult = StartUpdate(Properties.Settings.Default.UpdateLocation.ToString().Replace(".xml",DUSystem.DUAssemblyInfo.AssemblyVersion.ToLower() + ".xml"), "Sites/AlriFen.xml");
                    if (strDownloadResult != null)
                    {
                        MessageBox.Show(null,LanguageDictionary.Instance.GetStringTranslation("Update Successful. Please restart AlriFen."), "AlriFen");
                    }
                    else
                    {
                        MessageBox.Show(null,LanguageDictionary.Instance.GetStringTranslation("Update Unsuccessful. Please try again later."), "AlriFen");
                    }
                }
            }
        }
        public void StartUpdateFromSystem(Uri _url) {
            AvailableExtentions.CurrentFrmDownloadList.NewDownload(_url.ToString(), "AlriFen" + DUSystem.DUAssemblyInfo.AssemblyVersion.ToLower() + ".zip", ".");
        }
        /// <summary>
        /// Without a save path, returns the downloaded text. With one, returns "Success." after
        /// writing the file. Returns null on blank input or any failure; callers only test for
        /// null.
        /// </summary>
        public string StartUpdate(string _strUpdateLoc, string _strPathToSave)
        {
            try
            {

                if (_strUpdateLoc != null && _strUpdateLoc.Trim() != "")
                {
                    WebClient wc = new WebClient();
                    WebProxy wp = null;
                    // The client goes to the authentication hook before any request, along with a
                    // null proxy.
                    Events.SystemEvents.OnArrangeAuthontication(wc, wp);

                    if (string.IsNullOrEmpty(_strPathToSave))
                    {
                        return wc.DownloadString(new Uri(_strUpdateLoc));
                    }
                    else
                    {
                        // True only while a backup copy exists; the finally block uses it to
                        // decide whether to delete that copy.
                        bool noAdd = false;
                        // The GUID names a backup placed beside the target, in the path that
                        // ExtractFilePath returns for it.
                        string strAddition = Guid.NewGuid().ToString();
                        try
                        {
                            if (!string.IsNullOrEmpty(_strPathToSave) && File.Exists(_strPathToSave))
                            {
                                File.Copy(_strPathToSave, FileSystem.ExtractFilePath(_strPathToSave, @"/") + strAddition);
                                noAdd = true;
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failed backup aborts before the download can overwrite the target.
                            MessageBox.Show(null,string.Format(LanguageDictionary.Instance.GetStringTranslation("Cannot backup {0}."), _strPathToSave) + "\n\n " + ex.Message, "AlriFen");
                            return null;
                        }
                        try
                        {
                            try
                            {
                                wc.DownloadFile(new Uri(_strUpdateLoc), _strPathToSave);
                            }
                            catch (Exception exx)
                            {
                                MessageBox.Show(null,string.Format(LanguageDictionary.Instance.GetStringTranslation("Cannot download {0}."), _strUpdateLoc) + "\n\n " + exx.Message, "AlriFen");
                                if (noAdd)
                                {
                                    // Restores only if the target is gone or its size no longer
                                    // matches the backup, meaning the failed download damaged it.
                                    if (!File.Exists(_strPathToSave) || FileSystem.GetFileSize(FileSystem.ExtractFilePath(_strPathToSave, @"/") + strAddition) != FileSystem.GetFileSize(_strPathToSave))
                                    {
                                        try
                                        {
                                            File.Copy(FileSystem.ExtractFilePath(_strPathToSave, @"/") + strAddition, _strPathToSave, true);
                                        }
                                        catch (Exception ex)
                                        {
                                            // Clearing the flag keeps the finally block from
                                            // deleting the only good copy.
                                            noAdd = false;
                                            MessageBox.Show(null,LanguageDictionary.Instance.GetStringTranslation("Cannot restore update.") + "\n\n " + ex.Message, "AlriFen");
                                        }
                                    }
                                }
                                return null;
                            }


                        }
                        finally
                        {
                            try
                            {
                                // Runs on success and after a failed download, so the backup does
                                // not outlive the call.
                                if (noAdd)
                                {
                                    File.Delete(FileSystem.ExtractFilePath(_strPathToSave, @"/") + strAddition);
                                }
                            }
                            catch { }
                        }
                        return "Success.";
                    }
                }
                return null;
            }
            catch
            {
            }
            // Exceptions not handled above, such as a malformed address passed to new Uri, end up
            // here as null.
            return null;
        }
    }
}
