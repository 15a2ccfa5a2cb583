namespace AlriFen.Common.WindowsForms
{
    partial class AnonymousProxyControl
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
            this.chkEnableAnonymousProxy = new System.Windows.Forms.CheckBox();
            this.txtAnonymousProxyAddres = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // chkEnableAnonymousProxy
            // 
            this.chkEnableAnonymousProxy.AutoSize = true;
            this.chkEnableAnonymousProxy.Location = new System.Drawing.Point(3, 3);
            this.chkEnableAnonymousProxy.Name = "chkEnableAnonymousProxy";
            this.chkEnableAnonymousProxy.Size = new System.Drawing.Size(144, 17);
            this.chkEnableAnonymousProxy.TabIndex = 0;
            this.chkEnableAnonymousProxy.Text = "Enable anonymous proxy";
            this.chkEnableAnonymousProxy.UseVisualStyleBackColor = true;
            this.chkEnableAnonymousProxy.CheckedChanged += new System.EventHandler(this.chkEnableAnonymousProxy_CheckedChanged);
            // 
            // txtAnonymousProxyAddres
            // 
            this.txtAnonymousProxyAddres.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAnonymousProxyAddres.Enabled = false;
            this.txtAnonymousProxyAddres.Location = new System.Drawing.Point(3, 26);
            this.txtAnonymousProxyAddres.Name = "txtAnonymousProxyAddres";
            this.txtAnonymousProxyAddres.Size = new System.Drawing.Size(282, 20);
            this.txtAnonymousProxyAddres.TabIndex = 1;
            // 
            // AnonymousProxyControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtAnonymousProxyAddres);
            this.Controls.Add(this.chkEnableAnonymousProxy);
            this.Name = "AnonymousProxyControl";
            this.Size = new System.Drawing.Size(288, 67);
            this.Load += new System.EventHandler(this.AnonymousProxy_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public System.Windows.Forms.CheckBox chkEnableAnonymousProxy;
        public System.Windows.Forms.TextBox txtAnonymousProxyAddres;
    }
}
