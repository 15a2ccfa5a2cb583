/*
 * Builds the proxy settings page in code. A Use proxy check box sits above labelled text boxes for
 * address, port, user name, password and domain, plus a check box for bypassing local addresses.
 * The constructor loads every field from Settings.Default and ties the other controls' Enabled
 * state to the first check box. The read-only properties hand the edited values back: the address
 * and port are trimmed, and an invalid port falls back to the saved one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AlriFen.Extension.HttpFtp.Properties;
using AlriFen.Localization;

namespace AlriFen.Extension.HttpFtp
{
    /// <summary>
    /// The HTTP/FTP settings page: the proxy that downloads and web requests go through. Shows the
    /// saved settings; HttpFtpProtocolExtension.PersistSettings reads them back.
    /// </summary>
    public class Proxy : UserControl
    {
        /// <summary>
        /// Each control is created with its field so AddRow and the constructor only position it;
        /// each one maps to one Settings property.
        /// </summary>
        private CheckBox chkUseProxy = new CheckBox();
        private TextBox txtAddress = new TextBox();
        private TextBox txtPort = new TextBox();
        private CheckBox chkByPassOnLocal = new CheckBox();
        private TextBox txtUserName = new TextBox();
        private TextBox txtPassword = new TextBox();
        private TextBox txtDomain = new TextBox();

        public Proxy()
        {
            Size = new Size(400, 230);
            Text = "HTTP/FTP";
            // Tag holds a LanguageConstants key rather than display text; the finished page is
            // passed to Utility.ArrangeAllResources at the end of the constructor.
            chkUseProxy.Tag = LanguageConstants.USE_PROXY;
            chkUseProxy.Location = new Point(10, 10);
            chkUseProxy.AutoSize = true;
            // Subscribed before Checked is loaded, but the handler is also called directly below,
            // because setting Checked to its current value raises no event.
            chkUseProxy.CheckedChanged += new EventHandler(chkUseProxy_CheckedChanged);
            Controls.Add(chkUseProxy);
            AddRow(LanguageConstants.PROXY_SERVER, "", txtAddress, 40);
            AddRow(LanguageConstants.PROXY_PORT, "", txtPort, 70);
            // This caption is literal text with no language key in Tag.
            chkByPassOnLocal.Text = "Bypass proxy server for local addresses";
            chkByPassOnLocal.Location = new Point(120, 100);
            chkByPassOnLocal.AutoSize = true;
            Controls.Add(chkByPassOnLocal);
            AddRow(LanguageConstants.PROXY_USERNAME, "", txtUserName, 130);
            AddRow(LanguageConstants.PROXY_PASSWORD, "", txtPassword, 160);
            // Domain gets a null key and a literal caption, unlike the other rows.
            AddRow(null, "Domain", txtDomain, 190);
            txtPassword.PasswordChar = '*';

            chkUseProxy.Checked = Settings.Default.UseProxy;
            txtAddress.Text = Settings.Default.ProxyAddress;
            txtPort.Text = Settings.Default.ProxyPort.ToString();
            chkByPassOnLocal.Checked = Settings.Default.ProxyByPassOnLocal;
            txtUserName.Text = Settings.Default.ProxyUserName;
            txtPassword.Text = Settings.Default.ProxyPassword;
            txtDomain.Text = Settings.Default.ProxyDomain;
            // Runs the handler once so the fields start enabled or disabled to match the loaded
            // UseProxy, even when it stays false.
            chkUseProxy_CheckedChanged(this, EventArgs.Empty);
            Utility.ArrangeAllResources(this);
        }

        /// <summary>
        /// Places one label and text box on a row at the given top; the label sits 3 pixels lower
        /// and the box starts at x 120, right of the 105-wide label; key goes to Tag, caption to
        /// Text.
        /// </summary>
        private void AddRow(string key, string caption, TextBox box, int top)
        {
            Label label = new Label();
            label.Tag = key;
            label.Text = caption;
            label.Location = new Point(10, top + 3);
            label.Size = new Size(105, 20);
            box.Location = new Point(120, top);
            box.Width = 260;
            Controls.Add(label);
            Controls.Add(box);
        }

        private void chkUseProxy_CheckedChanged(object sender, EventArgs e)
        {
            // Every control except the check box follows it, including the labels and the bypass
            // check box.
            foreach (Control control in Controls)
                if (control != chkUseProxy)
                    control.Enabled = chkUseProxy.Checked;
        }

        public bool UseProxy
        {
            get { return chkUseProxy.Checked; }
        }

        public string ProxyAddress
        {
            get { return txtAddress.Text.Trim(); }
        }

        /// <summary>
        /// A port that is not a number from 1 to 65535 is reported and the saved one kept.
        /// </summary>
        public int ProxyPort
        {
            get
            {
                int port;
                // TryParse rejects empty or non-numeric text; " 8080 " passes after Trim, while
                // "0" or "70000" fail the range test.
                if (int.TryParse(txtPort.Text.Trim(), out port) && port > 0 && port < 65536)
                    return port;
                // The message is shown from the getter itself, so each read of an invalid port
                // shows it again.
                MessageBox.Show(this, LanguageDictionary.Instance.GetTranslationFromKey(LanguageConstants.INVALID_PROXY_PORT));
                return Settings.Default.ProxyPort;
            }
        }

        public bool ProxyByPassOnLocal
        {
            get { return chkByPassOnLocal.Checked; }
        }

        public string ProxyUserName
        {
            // User name, password and domain are returned untrimmed, unlike the address.
            get { return txtUserName.Text; }
        }

        public string ProxyPassword
        {
            get { return txtPassword.Text; }
        }

        public string ProxyDomain
        {
            get { return txtDomain.Text; }
        }
    }
}
