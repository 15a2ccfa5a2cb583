/*
 * Settings page holding one anonymous proxy control that edits the two proxy values of
 * Settings.Default. The constructor builds the layout, applies resources and translation, then
 * fills the control from the stored settings; SaveSettings validates the input and writes it back,
 * returning false without saving when the address is rejected.
 */
namespace AlriFen.YouTubeBehavior
{
    using AlriFen.Localization;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class YoutubeSettings : UserControl
    {
        private IContainer components;
        private AlriFen.Common.WindowsForms.AnonymousProxyControl anonymousProxyControl1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.anonymousProxyControl1 = new AlriFen.Common.WindowsForms.AnonymousProxyControl();
            base.SuspendLayout();
            this.anonymousProxyControl1.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
            this.anonymousProxyControl1.Location = new Point(3, 12);
            this.anonymousProxyControl1.Name = "anonymousProxyControl1";
            this.anonymousProxyControl1.Size = new Size(0x17e, 0x43);
            this.anonymousProxyControl1.TabIndex = 0;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.anonymousProxyControl1);
            base.Name = "YoutubeSettings";
            base.Size = new Size(0x184, 0x1d4);
            base.Tag = "29";
            base.Load += new EventHandler(this.frmSettings_Load);
            base.ResumeLayout(false);
        }

        public YoutubeSettings()
        {
            this.InitializeComponent();
            Utility.ArrangeAllResources(this);
            this.Text = LanguageDictionary.Instance.GetStringTranslation("YouTube");
            // Must run after InitializeComponent, because it writes into the proxy control created
            // there.
            this.LoadSettings();
        }

        private void frmSettings_Load(object sender, EventArgs e)
        {
        }

        private void LoadSettings()
        {
            this.anonymousProxyControl1.chkEnableAnonymousProxy.Checked = Properties.Settings.Default.UseAnonymousProxy;
            this.anonymousProxyControl1.txtAnonymousProxyAddres.Text = Properties.Settings.Default.AnonymousProxyAddress;
        }

        public bool SaveSettings()
        {
            // An enabled proxy needs an address; an empty one is rejected before anything is
            // saved.
            if (this.anonymousProxyControl1.chkEnableAnonymousProxy.Checked && string.IsNullOrEmpty(this.anonymousProxyControl1.txtAnonymousProxyAddres.Text))
            {
                MessageBox.Show(LanguageDictionary.Instance.GetStringTranslation("Invalid Anonymous Proxy Addres"));
                return false;
            }
            else if (this.anonymousProxyControl1.chkEnableAnonymousProxy.Checked && !string.IsNullOrEmpty(this.anonymousProxyControl1.txtAnonymousProxyAddres.Text))
            {
                try
                {
                    // Only used for validation: the Uri constructor throws on a relative or
                    // malformed address such as "proxy", which returns false.
                    Uri uri = new Uri(this.anonymousProxyControl1.txtAnonymousProxyAddres.Text);
                }
                catch (Exception)
                {
                    MessageBox.Show(LanguageDictionary.Instance.GetStringTranslation("Invalid Anonymous Proxy Addres"));
                    return false;
                }
            }
            // When the proxy is disabled, the address text is saved as typed without validation.
            Properties.Settings.Default.UseAnonymousProxy = this.anonymousProxyControl1.chkEnableAnonymousProxy.Checked;
            Properties.Settings.Default.AnonymousProxyAddress = this.anonymousProxyControl1.txtAnonymousProxyAddres.Text;
            Properties.Settings.Default.Save();
            return true;
        }
    }
}
