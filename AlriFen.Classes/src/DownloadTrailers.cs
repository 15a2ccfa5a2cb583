/*
 * Shows a small progress dialog while a trailer list downloads in the background, and closes it
 * when the download ends. The constructor makes this form the only listener for the current web
 * behavior's collection-completed event. Load localizes the captions and starts a worker thread
 * that hooks WebClient progress events and calls Reload on the collection. Progress and completion
 * arrive off the UI thread and are passed back to it with Invoke. Cancel, Retry and form closing
 * share two flags, cancelFromList and formdisposing, which decide whether a finished or cancelled
 * download closes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

namespace AlriFen.Classes
{
    public class DownloadTrailers : Form
    {
        private Button close_button;
        private System.ComponentModel.IContainer components = null;

        private Label step1_label;
        public delegate void Step1Delegate();
        private Button cmdCancelRetrieveList;
        private Button cmdRetry;

        public delegate void UpdateCompleteDelegate();
        private ProgressBar progressBar1;
        /// <summary>
        /// Worker started in Load to run Download; button1_Click aborts it only while it is still
        /// running.
        /// </summary>
        private Thread download_thread;

        // for Classes
        private TrailerCollection trailers;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.close_button = new System.Windows.Forms.Button();
            this.step1_label = new System.Windows.Forms.Label();
            this.cmdCancelRetrieveList = new System.Windows.Forms.Button();
            this.cmdRetry = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // close_button
            // 
            this.close_button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.close_button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.close_button.Location = new System.Drawing.Point(322, 113);
            this.close_button.Name = "close_button";
            this.close_button.Size = new System.Drawing.Size(75, 23);
            this.close_button.TabIndex = 0;
            this.close_button.Tag = "8";
            this.close_button.Text = "&Cancel";
            this.close_button.UseVisualStyleBackColor = true;
            this.close_button.Click += new System.EventHandler(this.button1_Click);
            // 
            // step1_label
            // 
            this.step1_label.AutoSize = true;
            this.step1_label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.step1_label.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.step1_label.Location = new System.Drawing.Point(12, 9);
            this.step1_label.Name = "step1_label";
            this.step1_label.Size = new System.Drawing.Size(60, 13);
            this.step1_label.TabIndex = 3;
            this.step1_label.Tag = "81";
            this.step1_label.Text = "Loading list";
            // 
            // cmdCancelRetrieveList
            // 
            this.cmdCancelRetrieveList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCancelRetrieveList.Location = new System.Drawing.Point(207, 113);
            this.cmdCancelRetrieveList.Name = "cmdCancelRetrieveList";
            this.cmdCancelRetrieveList.Size = new System.Drawing.Size(109, 23);
            this.cmdCancelRetrieveList.TabIndex = 4;
            this.cmdCancelRetrieveList.Tag = "195";
            this.cmdCancelRetrieveList.Text = "C&ancel Download";
            this.cmdCancelRetrieveList.UseVisualStyleBackColor = true;
            this.cmdCancelRetrieveList.Click += new System.EventHandler(this.cmdCancelRetrieveList_Click);
            // 
            // cmdRetry
            // 
            this.cmdRetry.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdRetry.Location = new System.Drawing.Point(126, 113);
            this.cmdRetry.Name = "cmdRetry";
            this.cmdRetry.Size = new System.Drawing.Size(75, 23);
            this.cmdRetry.TabIndex = 5;
            this.cmdRetry.Tag = "196";
            this.cmdRetry.Text = "&Retry";
            this.cmdRetry.UseVisualStyleBackColor = true;
            this.cmdRetry.Click += new System.EventHandler(this.cmdRetry_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar1.Location = new System.Drawing.Point(15, 70);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(388, 23);
            this.progressBar1.TabIndex = 13;
            // 
            // DownloadTrailers
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font; 
            this.CancelButton = this.close_button;
            this.ClientSize = new System.Drawing.Size(415, 151);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.cmdRetry);
            this.Controls.Add(this.cmdCancelRetrieveList);
            this.Controls.Add(this.step1_label);
            this.Controls.Add(this.close_button);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "DownloadTrailers";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Tag = "80";
            this.Text = "Downloading..";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DownloadTrailers_Closing);
            this.Load += new System.EventHandler(this.DownloadTrailers_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public void Step1() {
            step1_label.Text = Localization.GetResourceString(82);
            step1_label.ForeColor = SystemColors.ControlText;
        }

        public void UpdateComplete()
        {
            this.Close();
        }

        private delegate void ArrangeProgressDelegate(
            System.Net.DownloadProgressChangedEventArgs e
        );
        /// <summary>
        /// Set once closing has begun, so the cancel path does not call Close again and the closing
        /// handler does not click the button a second time.
        /// </summary>
        private bool formdisposing = false;
        /// <summary>
        /// Set by the Cancel Download button so that the completion handler which follows leaves
        /// the form open for Retry instead of closing it; that handler clears the flag again.
        /// </summary>
        private bool cancelFromList = false;
        public DownloadTrailers(TrailerCollection trailers)
        {   
            InitializeComponent();

            // for Classes
            this.trailers = trailers;

            // Assigning null first drops any handler left by an earlier dialog, so after the +=
            // only this form reacts when the collection finishes.
            CWebBehavior.CurrentBehavior.OnCollectionGetCompleted = null;
            CWebBehavior.CurrentBehavior.OnCollectionGetCompleted += (trailers_CollectionGetCompletedEvent);
        }

        private void ArrangeProgress(System.Net.DownloadProgressChangedEventArgs e)
        {

            string bttl = "";
            string ttl = "";
            try
            {
                progressBar1.Minimum = 0;
                // A negative total means the size is unknown, so the maximum follows the bytes
                // received and the bar shows full. For 512000 of 1024000 bytes the bar sits at
                // half. An out-of-range value throws, and the empty catch swallows it.
                if (e.TotalBytesToReceive >= 0)
                    progressBar1.Maximum = (int)e.TotalBytesToReceive;
                else
                    progressBar1.Maximum = (int)e.BytesReceived;
                
                progressBar1.Value = (int)e.BytesReceived;
                
                // Converts bytes to kilobytes with grouping and two decimals, so 1536 bytes
                // becomes "1.50  KB".
                bttl = ((System.Decimal)e.BytesReceived / new System.Decimal(1024)).ToString("#,##0.00") + "  KB";
                ttl = ((System.Decimal)e.TotalBytesToReceive / new System.Decimal(1024)).ToString("#,##0.00") + "  KB";

            }
            catch
            {
            }
        }

        

        private void CheckDownloadProgressChanged(object sender, System.Net.DownloadProgressChangedEventArgs e)
        {
            try
            {
                DownloadTrailers.ArrangeProgressDelegate df = new ArrangeProgressDelegate(ArrangeProgress);
                object[] o = new object[] { e };
                // WebClient raises progress on another thread, so the update runs on the UI thread
                // through Invoke; failures such as a disposed form are ignored.
                this.Invoke(df, o);
            }
            catch
            {
            }
        }


        private void trailers_CollectionGetCompletedEvent(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // A completion caused by the Cancel Download button only resets the flag and keeps the
            // form open. Otherwise, success moves the label to its next text, and an error shows a
            // message that uses the inner exception's text when there is one. The form then closes
            // in both cases.
            if (!cancelFromList)
            {
                
                if (!e.Cancelled && e.Error == null)
                {
                    //Go to step 2
                    this.Invoke(new Step1Delegate(Step1));
                }
                else
                {
                    if(e.Error != null)
                        MessageBox.Show(
                            Localization.GetResourceString(3) +
                            (e.Error != null ? (e.Error.InnerException == null ? "\n\n" + e.Error.Message : "\n\n" + e.Error.InnerException.Message) : "")
                        );
                }
                try
                {
                    // Close must run on the UI thread; the catch covers the case where the form is
                    // already gone.
                    this.Invoke(new UpdateCompleteDelegate(UpdateComplete));
                }
                catch
                {
                }
            }
            else
            {
                cancelFromList = false;
            }
        }


        private void button1_Click(object sender, EventArgs e)
        {
            step1_label.Text = Localization.GetResourceString(83);
            
            // for Classes
            if(trailers != null)
                trailers.Cancel();

            // Abort is attempted only when the thread has started and has neither stopped nor been
            // asked to stop or abort.
            if (download_thread != null && download_thread.ThreadState != ThreadState.Aborted && download_thread.ThreadState != ThreadState.AbortRequested && download_thread.ThreadState != ThreadState.Stopped && download_thread.ThreadState != ThreadState.StopRequested && download_thread.ThreadState != ThreadState.Unstarted)
                download_thread.Abort();
            
            // When this click comes from DownloadTrailers_Closing the form is already closing, so
            // Close is skipped.
            if(!formdisposing)
                Close();
        }

        private void Download()
        {
            try
            {
                CommonFunctions.CurrentFrmListing.Trailers.WebClient.DownloadProgressChanged +=
                    new System.Net.DownloadProgressChangedEventHandler(CheckDownloadProgressChanged);

                // The pauses around Reload keep the dialog on screen for a moment. Reload only
                // starts an asynchronous download, so this thread ends soon after while the
                // download goes on.
                System.Threading.Thread.Sleep(1000);
                // for Classes
                if(trailers != null)
                    trailers.Reload();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(Localization.GetResourceString(84) + ex.Message);
            }
            System.Threading.Thread.Sleep(1000);
        }

        private void DownloadTrailers_Load(object sender, EventArgs e)
        {
            cancelFromList = false;

            // Tag holds a resource number, and a non-numeric Tag makes int.Parse throw. The same
            // lookup relabels every direct child control that has a Tag.
            if (Tag != null && Tag.ToString().Trim() != "")
            {
                Text = Localization.GetResourceString(int.Parse(Tag.ToString()));
            }

            foreach (Control c in Controls)
            {
                if (c.Tag != null && c.Tag.ToString().Trim() != "")
                {
                    c.Text = Localization.GetResourceString(int.Parse(c.Tag.ToString()));
                }
            }

            download_thread = new Thread(new ThreadStart(this.Download));
            download_thread.Start();
        }

        private void DownloadTrailers_Closing(object sender, FormClosingEventArgs e)
        {
            if (!formdisposing)
            {
                formdisposing = true;
                // CancelButton is close_button, so closing by any means runs button1_Click, which
                // cancels the download and aborts the worker.
                this.CancelButton.PerformClick();
            }
        }

        private void cmdCancelRetrieveList_Click(object sender, EventArgs e)
        {
            cancelFromList = true;
            // Cancelling raises the completed event, which sees cancelFromList and keeps the
            // dialog open.
            CommonFunctions.CurrentFrmListing.Trailers.WebClient.CancelAsync();
        }

        private void cmdRetry_Click(object sender, EventArgs e)
        {
            // Reloads the collection held by CommonFunctions.CurrentFrmListing, the same one whose
            // WebClient progress is watched; Reload cancels any running download before starting
            // again.
            CommonFunctions.CurrentFrmListing.Trailers.Reload();
        }
    }
}
