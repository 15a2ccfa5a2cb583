using System;
using System.Drawing;
using System.Windows.Forms;
using AlriFen.Events;
using AlriFen.Localization;

namespace AlriFen
{
    /// <summary>
    /// The start-up window. It shows the loading steps, and the status lines that the lists raise
    /// while the plug-ins load, until the main window closes it.
    /// </summary>
    public class SplashForm : Form
    {
        private Label lblTitle;
        private Label lblStatus;

        public SplashForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            BackColor = Color.White;
            Size = new Size(420, 140);

            lblTitle = new Label();
            lblTitle.Tag = LanguageConstants.AlriFen;
            lblTitle.Font = new Font(FontFamily.GenericSansSerif, 24F, FontStyle.Bold);
            lblTitle.TextAlign = ContentAlignment.MiddleCenter;
            lblTitle.Dock = DockStyle.Fill;

            lblStatus = new Label();
            lblStatus.Dock = DockStyle.Bottom;
            lblStatus.Height = 30;
            lblStatus.TextAlign = ContentAlignment.MiddleLeft;

            Controls.Add(lblTitle);
            Controls.Add(lblStatus);
            lblTitle.Text = LanguageDictionary.Instance.GetTranslationFromKey(LanguageConstants.AlriFen);

            SystemEvents.SetStatus += new SetStatusEventHandler(SystemEvents_SetStatus);
            FormClosed += new FormClosedEventHandler(SplashForm_FormClosed);
        }

        public void SetStatus(string status)
        {
            lblStatus.Text = status;
            lblStatus.Refresh();
        }

        void SystemEvents_SetStatus(object sender, SetStatusEventArgs e)
        {
            // Only the lines raised on the UI thread (the lists read during the plug-in scan) are
            // shown here; the main window's status strip takes the rest.
            if (!InvokeRequired)
                SetStatus(e.Text);
        }

        void SplashForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            SystemEvents.SetStatus -= new SetStatusEventHandler(SystemEvents_SetStatus);
        }
    }
}
