/*
 * Edits the mail settings in Settings.Default: the nickname, the personal message, whether to send
 * through a mail server, and that server's details. The constructor lays out the rows at fixed
 * heights, fills them from the saved values and then sets which rows are enabled. The check-box
 * handler switches every control placed lower than the check box, so the server rows must stay
 * below it. Nothing is stored while the user types; only SaveSettings copies the boxes into the
 * settings and saves them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AlriFen.Extension.SendToAFriend.Properties;
using AlriFen.Localization;

namespace AlriFen.Extension.SendToAFriend
{
    /// <summary>
    /// The Send To a Friend settings page: the nickname and personal message of each mail, and the
    /// SMTP server that sends it when there is one. Shows the saved settings; SaveSettings writes
    /// them back.
    /// </summary>
    public class SendToAFriendOptions : UserControl
    {
        internal TextBox txtNickname = new TextBox();
        internal TextBox txtMessage = new TextBox();
        internal CheckBox chkHaveAMailServer = new CheckBox();
        internal TextBox txtServer = new TextBox();
        internal TextBox txtPort = new TextBox();
        internal TextBox txtFrom = new TextBox();
        internal TextBox txtUserName = new TextBox();
        internal TextBox txtPassword = new TextBox();

        public SendToAFriendOptions()
        {
            Size = new Size(400, 250);
            Text = "Send To a Friend";
            // Rows sit 30 pixels apart, and the check box takes the 70 slot between the message
            // row and the server rows.
            AddRow("Your nickname", txtNickname, 10);
            AddRow("Personal message", txtMessage, 40);
            chkHaveAMailServer.Text = "Send through a mail server (else the desktop's mail program)";
            chkHaveAMailServer.Location = new Point(10, 70);
            chkHaveAMailServer.AutoSize = true;
            chkHaveAMailServer.CheckedChanged += new EventHandler(chkHaveAMailServer_CheckedChanged);
            Controls.Add(chkHaveAMailServer);
            AddRow("SMTP server", txtServer, 100);
            AddRow("Port", txtPort, 130);
            AddRow("Your e-mail", txtFrom, 160);
            AddRow("User name", txtUserName, 190);
            AddRow("Password", txtPassword, 220);
            txtPassword.PasswordChar = '*';

            txtNickname.Text = Settings.Default.usernickname;
            txtMessage.Text = Settings.Default.mailpersonalmessage;
            chkHaveAMailServer.Checked = Settings.Default.haveamailserver;
            txtServer.Text = Settings.Default.mailserver;
            txtPort.Text = Settings.Default.mailserverport.ToString();
            txtFrom.Text = Settings.Default.mailfrom;
            txtUserName.Text = Settings.Default.mailusername;
            txtPassword.Text = Settings.Default.mailpassword;
            // Setting Checked to false when it is already false raises no event, so the handler is
            // called here to disable the server rows in that case too.
            chkHaveAMailServer_CheckedChanged(this, EventArgs.Empty);
            Utility.ArrangeAllResources(this);
        }

        /// <summary>
        /// Places the caption at x 10 and the box at x 120, 260 wide, with the label 3 pixels lower
        /// so its text lines up with the box's text; for top 100 the label lands at 103 and the box
        /// at 100.
        /// </summary>
        private void AddRow(string caption, TextBox box, int top)
        {
            Label label = new Label();
            label.Text = caption;
            label.Location = new Point(10, top + 3);
            label.Size = new Size(105, 20);
            box.Location = new Point(120, top);
            box.Width = 260;
            Controls.Add(label);
            Controls.Add(box);
        }

        /// <summary>
        /// The server's fields are the rows below the check box.
        /// </summary>
        private void chkHaveAMailServer_CheckedChanged(object sender, EventArgs e)
        {
            // With the check box at 70, the server rows' labels (103 to 223) and boxes (100 to
            // 220) are switched. The nickname and message rows (10 to 43) stay enabled, and so
            // does the check box, whose Top is not greater than 70.
            foreach (Control control in Controls)
                if (control.Top > chkHaveAMailServer.Top)
                    control.Enabled = chkHaveAMailServer.Checked;
        }

        /// <summary>
        /// A port that is not a number from 1 to 65535 keeps the saved one.
        /// </summary>
        public void SaveSettings()
        {
            // The nickname, server and sender address are trimmed; the message, user name and
            // password are kept exactly as typed, spaces included.
            Settings.Default.usernickname = txtNickname.Text.Trim();
            Settings.Default.mailpersonalmessage = txtMessage.Text;
            Settings.Default.haveamailserver = chkHaveAMailServer.Checked;
            Settings.Default.mailserver = txtServer.Text.Trim();
            int port;
            // For example "25" or " 587 " is saved, while "0", "70000" or "abc" leave
            // mailserverport as it was.
            if (int.TryParse(txtPort.Text.Trim(), out port) && port > 0 && port < 65536)
                Settings.Default.mailserverport = port;
            Settings.Default.mailfrom = txtFrom.Text.Trim();
            Settings.Default.mailusername = txtUserName.Text;
            Settings.Default.mailpassword = txtPassword.Text;
            Settings.Default.Save();
        }
    }
}
