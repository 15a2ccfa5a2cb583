/*
 * Collects error reports from the host application into an XML log and offers to upload it to a
 * web service once it grows large. A static constructor attaches two static handlers to host
 * events and loads any existing log into the shared static collection. When the stored enable
 * setting is on, each handler builds a LogStruct, appends it through NewLog, which rewrites the
 * whole file, and then calls SendHealthInfo. SendHealthInfo checks the file size, asks the user
 * once, and posts the file text to the web service. On success it deletes the file and empties the
 * collection. The IExtension members supply the name, a settings view and its persistence.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;
using AlriFen.Extension.HealthSeeking.Properties;
using AlriFen.Extension.HealthSeeking.WebServices.HealthSeeker;
using AlriFen.Extension;
using AlriFen.Events;
using System.Runtime.CompilerServices;
namespace AlriFen.Extension.HealthSeeking
{
    public sealed class HealthSeeker : IExtension
    {        
        /// <summary>
        /// Static, so the one-prompt-per-process rule in SendHealthInfo holds across every
        /// HealthSeeker instance; once true, no further upload prompts appear.
        /// </summary>
        private static bool _Asked;



        public static bool Asked
        {
            get { return _Asked; }
            set { _Asked = value; }
        }


        #region IExtension Members

        public string Name
        {
            get { return AlriFen.Localization.LanguageDictionary.Instance.GetStringTranslation("Health Seeker"); }
        }

        public Control[] CreateSettingsView()
        {
            return new Control[]{new HealthSeekerSettings()};
        }

        public void PersistSettings(Control[] settingsView)
        {            
            // Expects the array returned by CreateSettingsView, with the HealthSeekerSettings at
            // index 0; any other control there makes the cast throw.
            HealthSeekerSettings hss = (HealthSeekerSettings)settingsView[0];
            Settings.Default.EnableHelathSeekeing =hss.EnableHealthSeeking;
            Settings.Default.Save();
        }

        /// <summary>
        /// The three menu hooks add no items.
        /// </summary>
        public void OnFillDownloadListContextMenu(System.Windows.Forms.ContextMenu menu)
        {
            
        }

        public void OnFillClipListContextMenu(System.Windows.Forms.ContextMenu menu)
        {
            
        }



        public void OnFillToolsMenu(System.Windows.Forms.ToolStripMenuItem menu)
        {
        }

        #endregion
        private static LogStructCollection _Logs = new LogStructCollection();
        /// <summary>
        /// A relative name, so the file is resolved against the process's current directory.
        /// </summary>
        private static string FileName = "HealthSeeking.xml";
        

        /// <summary>
        /// The static field initializers run before this body, so _Logs exists before Load fills
        /// it; the handlers are attached once, when the type is first used.
        /// </summary>
        static HealthSeeker()
        {
            AlriFen.Events.BehaviourEvents.LinkAcquiredFromBehaviour+=OnLinkGot;
            AlriFen.Events.SystemEvents.ErrorRaised += OnErrorRaised;
            _Logs.Load(FileName);
        }
        /// <summary>
        /// Rewrites the whole file for every entry, so the size checked in SendHealthInfo grows
        /// with the log.
        /// </summary>
        private static void NewLog(LogStruct Value)
        {
            _Logs.Add(Value);
            _Logs.Save(FileName);
        }

        private static void OnLinkGot(object sender, LinkAckquiredFromBehaviourEventArgs e)
        {
            if (Settings.Default.EnableHelathSeekeing)
            {
                // Because && binds tighter than ||, this logs a non-canceled acquisition whose
                // link text is null or empty, and also any event carrying an Error regardless of
                // Canceled.
                if (e.Canceled == false && (e.Link != null && string.IsNullOrEmpty(e.Link.Link)) || e.Error != null)
                {
                    // Any exception while building or saving the entry is swallowed, and
                    // SendHealthInfo still runs.
                    try
                    {
                        NewLog(new LogStruct() { EventError = GetExceptionDetails(e.Error, true), EventName = "LinkAcquire", EventObjects = e.Link.XMLDefinition(), EvetDescription = e.Trailer != null ? e.Trailer.XmlDefinition() : "No Trailer", EventDate = System.DateTime.Now });
                    }
                    catch (Exception)
                    {
                        //ex should not be handled since the error is with this
                        //extension
                    }
                    SendHealthInfo();
                }
            }
        }

        private static void OnErrorRaised(object sender, ErrornousEventArgs e)
        {
            if (Settings.Default.EnableHelathSeekeing)
            {
                if (e.Error != null)
                {
                    try
                    {
                        LogStruct ls = new LogStruct();
                        ls.EventError = GetExceptionDetails(e.Error, true);
                        ls.EventName = "ErrorRaised";
                        if (sender != null)
                        {                            
                            Type t=sender.GetType();                            
                            // For example, a sender of type System.String with value abc gives
                            // System.String|abc.
                            ls.EventObjects =t.FullName + "|" +sender.ToString();
                        }
                        else {
                            ls.EventObjects="Sender is null";
                        }
                        ls.EvetDescription = e.ErrorDescription;
                        ls.EventDate = DateTime.Now;
                        NewLog(ls);                        
                    }
                    catch (Exception)
                    {
                        //ex should not be handled since the error is with this
                        //extension
                    }
                    SendHealthInfo();
                }
            }
        }

       
        private static object _sync = new object();
        /// <summary>
        /// The lock keeps concurrent handlers from prompting or uploading at the same time. Nothing
        /// happens until the log file exists and FileSystem.GetFileSize reports more than 150000
        /// for it.
        /// </summary>
        private static void SendHealthInfo()
        {
            lock (_sync)
            {                
                if (File.Exists(FileName) && FileSystem.GetFileSize(FileName) > 150000)
                {
                    if (!Asked)
                    {
                        if (MessageBox.Show(AlriFen.Localization.LanguageDictionary.Instance.GetStringTranslation("Probably, there have been some errors. Would you like to send the error texts to the developer. No information of you will be send. Just the error infos."), "AlriFen", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.OK)
                        {
                            string url = Settings.Default.AlriFen_Extension_HealthSeeking_WebServices_HealthSeeker_HealthSeeker;
                            AlriFen.Extension.HealthSeeking.WebServices.HealthSeeker.HealthSeeker ws = new HealthSeeking.WebServices.HealthSeeker.HealthSeeker();
                            ws.Url = url;
                            // The proxy is handed to SystemEvents.OnArrangeAuthontication before
                            // the call is made.
                            SystemEvents.OnArrangeAuthontication(ws,null);
                            try
                            {
                                // Sends the whole file text as one string.
                                ws.GetInfo(File.ReadAllText(FileName));
                                try
                                {
                                    File.Delete(FileName);
                                }
                                catch (Exception)
                                {                                    
                                    // If the file cannot be deleted it stays above the threshold,
                                    // so setting Asked stops the prompt from repeating on every
                                    // later error.
                                    Asked = true;                                    
                                }
                                // Clearing the collection keeps the next NewLog from writing the
                                // uploaded entries back into a fresh file.
                                _Logs.Clear();
                                MessageBox.Show(AlriFen.Localization.LanguageDictionary.Instance.GetStringTranslation("Send succesfull."), "AlriFen");
                            }
                            catch (Exception ex)
                            {
                                // A failed upload, like a Cancel answer, sets Asked, so the user
                                // is not asked again in this process.
                                Asked = true;
                                MessageBox.Show(AlriFen.Localization.LanguageDictionary.Instance.GetStringTranslation("Send failed")+":" + GetExceptionDetails(ex, false), "AlriFen");
                            }                            
                        }
                        else {
                            Asked = true;
                        }
                    }
                }
            }

        }
        #region ExceptionLog
        #region GetExceptionDetails
        /// <summary>
        /// Walks the exception and its InnerException chain, outermost first, and concatenates one
        /// block per exception. With GetXML true, each block is an Exception element with CDATA
        /// sections; otherwise it is plain labelled text. For an exception with one inner
        /// exception, the XML form yields two Exception elements side by side. details starts null,
        /// so a null exception returns null; otherwise the first concatenation turns it into text.
        /// </summary>
        private static string GetExceptionDetails(Exception _ex, bool GetXML)
        {
            Exception _Exception = _ex;
            string details = null;
            while (_Exception != null)
            {
                if (GetXML)
                {
                    details += "<Exception Type=\"" + _Exception.GetType().FullName + "\"><Message><![CDATA[" + _Exception.Message + "]]></Message><StackTrace><![CDATA[" + _Exception.StackTrace + "]]></StackTrace><Source><![CDATA[" + _Exception.Source + "]]></Source></Exception>";
                }
                else {
                    details += "Exception Type=" + _Exception.GetType().FullName + "\n\n" + "Message=" + _Exception.Message + "\n\nStack Trace=" + _Exception.StackTrace + "\n\nSource=" + _Exception.Source;
                }
                _Exception = _Exception.InnerException;
            }

            return details;
        }
        #endregion
        
        #endregion
    }
}
