/*
 * Shows a clip's mail text in one shared window and sends it over SMTP to the address the user
 * types. CurrentForm creates or reuses the window, and setting Trailer fills the clip label and
 * the read-only body. The Send button builds the message from the current settings and the
 * trailer, then reports the outcome in the status label.
 */
using System;
using System.Drawing;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.Windows.Forms;
using AlriFen.Extension.SendToAFriend.Properties;
using AlriFen.Localization;

namespace AlriFen.Extension.SendToAFriend
{
    /// <summary>
    /// Mails a clip to a friend through the SMTP server of the settings: the form shows the clip and
    /// the mail's text; the user types the friend's address and sends. The subject and body are
    /// those of the mailto: link that SendToAFriend opens when there is no mail server.
    /// </summary>
    public class frmSendToAFriend : Form
    {
        /// <summary>
        /// The single window that CurrentForm hands out; it is replaced once closing has disposed
        /// it.
        /// </summary>
        private static frmSendToAFriend currentForm;
        private ITrailer trailer;
        internal Label lblClip = new Label();
        internal TextBox txtTo = new TextBox();
        internal TextBox txtBody = new TextBox();
        internal Button cmdSend = new Button();
        internal Label lblStatus = new Label();

        public frmSendToAFriend()
        {
            ClientSize = new Size(480, 330);
            Text = "Send To a Friend";
            lblClip.SetBounds(10, 10, 460, 20);
            Label lblTo = new Label();
            lblTo.Text = "Friend's e-mail";
            lblTo.SetBounds(10, 43, 105, 20);
            txtTo.SetBounds(120, 40, 350, 20);
            txtBody.Multiline = true;
            txtBody.ReadOnly = true;
            txtBody.ScrollBars = ScrollBars.Both;
            txtBody.SetBounds(10, 70, 460, 210);
            cmdSend.Text = "&Send";
            cmdSend.SetBounds(395, 292, 75, 25);
            cmdSend.Click += new EventHandler(cmdSend_Click);
            lblStatus.SetBounds(10, 296, 380, 20);
            Controls.AddRange(new Control[] { lblClip, lblTo, txtTo, txtBody, cmdSend, lblStatus });
            AcceptButton = cmdSend;
            Utility.ArrangeAllResources(this);
        }

        /// <summary>
        /// The open form, made and shown in the main window when there is none.
        /// </summary>
        public static frmSendToAFriend CurrentForm
        {
            get
            {
                // Closing a non-modal form disposes it, so IsDisposed shows that a new window is
                // needed. The new window becomes an MDI child only when the main window is an MDI
                // container.
                if (currentForm == null || currentForm.IsDisposed)
                {
                    currentForm = new frmSendToAFriend();
                    Form main = AvailableExtentions.CurrentFrmAlriFen as Form;
                    if (main != null && main.IsMdiContainer)
                        currentForm.MdiParent = main;
                }
                // Showing and activating happen on every read, so reading CurrentForm also brings
                // an existing window to the front.
                currentForm.Show();
                currentForm.Activate();
                return currentForm;
            }
        }

        public ITrailer Trailer
        {
            get { return trailer; }
            set
            {
                trailer = value;
                lblClip.Text = value == null ? "" : value.Name.Trim();
                // With a null trailer the label is empty and the body is just the personal message
                // followed by two line breaks.
                txtBody.Text = Body.Replace("\r\n", Environment.NewLine);
            }
        }

        private static string Subject
        {
            // For nickname "nick" and message "Watch this" the subject is "From nick: Watch this".
            get { return "From " + Settings.Default.usernickname + ": " + Settings.Default.mailpersonalmessage; }
        }

        private string Body
        {
            get { return Settings.Default.mailpersonalmessage + "\r\n\r\n" + GetMessageOtherBody(trailer); }
        }

        /// <summary>
        /// The clip's name, page and links, one a line.
        /// </summary>
        public static string GetMessageOtherBody(ITrailer trailer)
        {
            if (trailer == null)
                return "";
            StringBuilder body = new StringBuilder();
            // For name " Clip ", page "p" and one link HD to "l", the result is
            // "Clip\r\np\r\n\r\nHD: l". A blank line parts the page from the first link, and each
            // later link starts on its own line.
            body.Append(trailer.Name.Trim()).Append("\r\n").Append(trailer.Url).Append("\r\n");
            foreach (LinkStruct link in trailer.Links)
                body.Append("\r\n").Append(link.Name).Append(": ").Append(link.Link);
            return body.ToString();
        }

        private void cmdSend_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                // The client and the message are disposed when the block ends, whether Send
                // succeeds or throws; Subject and Body are read from the settings of this moment.
                using (SmtpClient client = new SmtpClient(Settings.Default.mailserver, Settings.Default.mailserverport))
                using (MailMessage mail = new MailMessage(new MailAddress(Settings.Default.mailfrom, Settings.Default.usernickname), new MailAddress(txtTo.Text.Trim())))
                {
                    // When the user name is empty, no credentials are set on the client.
                    if (Settings.Default.mailusername != "")
                        client.Credentials = new NetworkCredential(Settings.Default.mailusername, Settings.Default.mailpassword);
                    mail.Subject = Subject;
                    mail.Body = Body;
                    client.Send(mail);
                }
                lblStatus.Text = LanguageDictionary.Instance.GetStringTranslation("Send succesfull.");
            }
            catch (Exception ex)
            {
                // Any failure ends up here, such as an empty or malformed friend's address
                // rejected by MailAddress or an error from the server. GetBaseException shows the
                // innermost cause's message.
                lblStatus.Text = LanguageDictionary.Instance.GetStringTranslation("Send failed") + ": " + ex.GetBaseException().Message;
            }
            // Reached after both paths, since the catch takes every exception.
            Cursor = Cursors.Default;
        }
    }
}
