/*
 * Reloads a trailer collection on a background thread while a dialog shows the download progress,
 * then closes itself when a completion event arrives. The constructor subscribes to the static
 * PageLoadCompleted event, and FormClosed removes that subscription. Load translates captions from
 * their Tag keys and then starts the thread that runs Download. Download hooks the web client's
 * progress event, and each progress report is posted to ArrangeProgress on the UI thread. The
 * cancel path, Esc and closing the window all go through button1_Click, and the formdisposing flag
 * keeps that path from calling Close a second time.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using AlriFen.Localization;

namespace AlriFen.Common.WindowsForms
{
    public partial class DownloadTrailers : Form
    {
        /// <summary>
        /// Runs Download. Load starts it, and button1_Click aborts it if it is still active.
        /// </summary>
        private Thread download_thread;
        /// <summary>
        /// Set on the first FormClosing, so that button1_Click, which runs from inside closing,
        /// skips its own Close.
        /// </summary>
        bool formdisposing = false;

        /// <summary>
        /// Carries the progress arguments across to the UI thread through BeginInvoke.
        /// </summary>
        private delegate void ArrangeProgressDelegate(DownloadProgressChangedEventArgs e);

        public DownloadTrailers()
        {
            InitializeComponent();

            Utility.ArrangeAllResources(this);

            // The static event holds a reference to this form until FormClosed removes the
            // handler.
            AlriFen.Events.BehaviourEvents.PageLoadCompleted += new AlriFen.Events.PageLoadCompletedEventHandler(trailers_CollectionGetCompletedEvent);
            FormClosed += new FormClosedEventHandler(DownloadTrailers_FormClosed);
        }

        void DownloadTrailers_FormClosed(object sender, FormClosedEventArgs e)
        {
            // A new delegate instance still unsubscribes the handler, because delegates compare
            // equal by their target and method.
            AlriFen.Events.BehaviourEvents.PageLoadCompleted -= new AlriFen.Events.PageLoadCompletedEventHandler(trailers_CollectionGetCompletedEvent);
        }

        public DownloadTrailers(Extension.ITrailerCollection trailers)
            : this()
        {
            // Download reloads this collection, the cancel paths cancel it, and the error reports
            // include its details.
            this.trailers = trailers;
        }

        private void ArrangeProgress(DownloadProgressChangedEventArgs e)
        {
            
            try
            {
                progressBar1.Minimum = 0;
                if (e.TotalBytesToReceive >= 0)
                {
                    // Maximum is set before Value, so Value stays in range. For example, a total
                    // of 20480 with 10240 received fills half the bar.
                    progressBar1.Maximum = (int)e.TotalBytesToReceive;
                }
                else
                {
                    // A negative total means the size is unknown. In that case the bar is scaled
                    // to the bytes received so far: with a total of -1 and 5000 received, Maximum
                    // and Value are both 5000, and the bar shows full.
                    progressBar1.Maximum = (int)e.BytesReceived;
                }
                progressBar1.Value = (int)e.BytesReceived;
                string tempBytes = ((decimal)e.BytesReceived / 1024).ToString("#,##0.00") + "  KB";
                string totalBytes = ((decimal)e.TotalBytesToReceive / 1024).ToString("#,##0.00") + "  KB";
            }
            catch (Exception ex)
            {
                // Any failure while setting the bar, such as a Value outside its range, is
                // reported with the collection's details instead of being thrown.
                AlriFen.Events.SystemEvents.OnErrorRaised(this, new AlriFen.Events.ErrornousEventArgs(ex, "Error On Progress : Download Trailer\n\n"
                    + trailers.WebBehavior.UserFriendlyName + "\n\n"
                    + trailers.CollectionGenerator + "\n\n"
                    + trailers.CollectionLink + "\n\n"
                    + trailers.CollectionTitle + "\n\n"
                    + trailers.CollectionDescription));
            }
        }

        Extension.ITrailerCollection trailers;

        private void CheckDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            try
            {
                // BeginInvoke needs a window handle, so reports that arrive before the handle
                // exists are dropped. BeginInvoke does not block the thread that raised the event.
                // The empty catch swallows the case where the handle is lost between the check and
                // the call.
                if (IsHandleCreated)
                {
                    ArrangeProgressDelegate apdProgress = new ArrangeProgressDelegate(ArrangeProgress);
                    this.BeginInvoke(apdProgress, new object[] { e });
                }
            }
            catch { }
        }

        /// <summary>
        /// Set by the Cancel Download button so the next completion event is ignored once. The
        /// dialog then stays open for a retry.
        /// </summary>
        bool cancelFromList = false;

        private void trailers_CollectionGetCompletedEvent(object sender, AsyncCompletedEventArgs e)
        {
            // The sender is not checked, so any PageLoadCompleted event raised while the form is
            // subscribed takes this path.
            if (!cancelFromList)
            {
                if (!e.Cancelled && (e.Error == null))
                {
                    if (IsHandleCreated)
                    {
                        // Invoke runs Step1 on the UI thread and blocks until the label has been
                        // updated.
                        Invoke(new Step1Delegate(Step1));
                    }
                }
                else
                {
                    if (!e.Cancelled && (e.Error != null))
                    {
                        // Shows the inner exception's message when there is one, otherwise the
                        // error's own message.
                        MessageBox.Show(LanguageDictionary.Instance.GetTranslationFromKey("3") + (e.Error != null ? e.Error.InnerException == null ? "\n\n" + e.Error.Message : "\n\n" + e.Error.InnerException.Message : ""));
                        AlriFen.Events.SystemEvents.OnErrorRaised(this, new AlriFen.Events.ErrornousEventArgs(e.Error, "Error On Trailer Collection Download\n\n"
                            + trailers.WebBehavior.UserFriendlyName + "\n\n"
                            + trailers.CollectionGenerator + "\n\n"
                            + trailers.CollectionLink + "\n\n"
                            + trailers.CollectionTitle + "\n\n"
                            + trailers.CollectionDescription));
                    }
                }
                // The form is closed on success and on error alike, by marshalling to
                // UpdateComplete. Without a handle the form cannot be invoked, so the failure is
                // only reported.
                try
                {
                    if (IsHandleCreated)
                    {
                        Invoke(new UpdateCompleteDelegate(UpdateComplete));
                    }
                    else
                    {
                        AlriFen.Events.SystemEvents.OnErrorRaised(this, new AlriFen.Events.ErrornousEventArgs(e.Error, "Error On Trailer Collection Download to start UpdateDelegate: Handle not created.\n\n"
                            + trailers.WebBehavior.UserFriendlyName + "\n\n"
                            + trailers.CollectionGenerator + "\n\n"
                            + trailers.CollectionLink + "\n\n"
                            + trailers.CollectionTitle + "\n\n"
                            + trailers.CollectionDescription));
                    }
                }
                catch (Exception)
                {
                    AlriFen.Events.SystemEvents.OnErrorRaised(this, new AlriFen.Events.ErrornousEventArgs(e.Error, "Error On Trailer Collection Download to start UpdateDelegate\n\n"
                        + trailers.WebBehavior.UserFriendlyName + "\n\n"
                        + trailers.CollectionGenerator + "\n\n"
                        + trailers.CollectionLink + "\n\n"
                        + trailers.CollectionTitle + "\n\n"
                        + trailers.CollectionDescription));
                }
            }
            else
            {
                // The flag is reset so that later completions, for example after a retry, are
                // handled again.
                cancelFromList = false;
            }
        }

        public delegate void UpdateCompleteDelegate();

        public delegate void Step1Delegate();

        public void Step1()
        {
            step1_label.Text = LanguageDictionary.Instance.GetTranslationFromKey("82");
            // Switches from the dim designer colour to normal text colour to show that the step
            // has finished.
            step1_label.ForeColor = System.Drawing.SystemColors.ControlText;
        }

        public void UpdateComplete()
        {
            // Closing raises FormClosing, which cancels the collection through the cancel button.
            Close();
        }

        /// <summary>
        /// This button is also the form's CancelButton, so Esc and DownloadTrailers_Closing both
        /// reach this handler.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            step1_label.Text = LanguageDictionary.Instance.GetTranslationFromKey("83");
            if (trailers != null)
            {
                trailers.Cancel();
            }

            if ((download_thread != null) )
            {
                // Aborts the thread only when it is still live, that is, not yet started, finished
                // or already stopping.
                if (download_thread.ThreadState != ThreadState.Aborted &&
                    download_thread.ThreadState != ThreadState.AbortRequested &&
                    download_thread.ThreadState != ThreadState.Stopped &&
                    download_thread.ThreadState != ThreadState.StopRequested &&
                    download_thread.ThreadState != ThreadState.Unstarted)
                {
                    download_thread.Abort();
                }
            }

            // Inside FormClosing the form is already closing, so Close is skipped there.
            if (!formdisposing)
            {
                Close();
            }
        }

        private void Download()
        {
            try
            {
                // Progress is taken from the current listing's web client, while the reload is
                // called on the stored collection.
                Extension.AvailableExtentions.CurrentFrmListing.Trailers.WebClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(CheckDownloadProgressChanged);
                trailers.Reload();
            }
            catch (Exception ex)
            {
                // Reload failures are shown to the user and reported, because this thread has no
                // other place to surface them.
                MessageBox.Show(LanguageDictionary.Instance.GetTranslationFromKey("84") + ex.Message);
                AlriFen.Events.SystemEvents.OnErrorRaised(this, new AlriFen.Events.ErrornousEventArgs(ex,
                    "ERROR_LOADING_MOVIE_CLIP\n\n"
                            + trailers.WebBehavior.UserFriendlyName + "\n\n"
                            + trailers.CollectionGenerator + "\n\n"
                            + trailers.CollectionLink + "\n\n"
                            + trailers.CollectionTitle + "\n\n"
                            + trailers.CollectionDescription));
            }
        }

        private void DownloadTrailers_Load(object sender, EventArgs e)
        {
            cancelFromList = false;
            // Tags hold keys for the language dictionary. An empty Tag or one made only of spaces
            // keeps the designer text.
            if ((Tag != null) && (Tag.ToString().Trim() != string.Empty))
            {
                Text = LanguageDictionary.Instance.GetTranslationFromKey(Tag.ToString());
            }

            // Only top-level controls are walked, so controls nested inside containers are not
            // translated here.
            foreach (Control f in Controls)
            {
                if ((f.Tag != null) && (f.Tag.ToString().Trim() != string.Empty))
                {
                    f.Text = LanguageDictionary.Instance.GetTranslationFromKey(f.Tag.ToString());
                }
            }
            // The download starts only after the captions are translated, so the progress and
            // completion updates land on a translated form.
            download_thread = new Thread(Download);
            download_thread.Start();
        }

        private void DownloadTrailers_Closing(object sender, FormClosingEventArgs e)
        {
            if (!formdisposing)
            {
                // The flag is set before PerformClick, so button1_Click sees it and does not call
                // Close again while closing is under way.
                formdisposing = true;
                CancelButton.PerformClick();
                trailers.Cancel();
            }
        }

        private void cmdCancelRetrieveList_Click(object sender, EventArgs e)
        {
            cancelFromList = true;
            // Cancels the current listing's collection but leaves the dialog open, and the
            // following completion event is skipped.
            Extension.AvailableExtentions.CurrentFrmListing.Trailers.Cancel();
        }

        private void cmdRetry_Click(object sender, EventArgs e)
        {
            // Runs Reload directly on the UI thread, not on download_thread, and leaves
            // cancelFromList as it is.
            Extension.AvailableExtentions.CurrentFrmListing.Trailers.Reload();
        }
    }
}
