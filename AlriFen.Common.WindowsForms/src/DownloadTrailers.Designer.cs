namespace AlriFen.Common.WindowsForms
{
    partial class DownloadTrailers
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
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

        private System.Windows.Forms.Button close_button;
        private System.Windows.Forms.Label step1_label;
        private System.Windows.Forms.Button cmdCancelRetrieveList;
        private System.Windows.Forms.Button cmdRetry;
        private System.Windows.Forms.ProgressBar progressBar1;
    }
}
