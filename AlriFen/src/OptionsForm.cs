/*
 * Builds a modal dialog with one tab for each extension in AvailableExtentions.Instance, holding
 * the controls that the extension's CreateSettingsView returns. The extension array and the view
 * array run in parallel, so index i of both belongs to the same extension. OK passes each view
 * back to its own extension's PersistSettings before closing. Cancel closes without persisting
 * anything.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AlriFen.Extension;
using AlriFen.Localization;

namespace AlriFen
{
    /// <summary>
    /// The settings dialog: one page per loaded extension holding the controls of its
    /// CreateSettingsView; OK hands each extension the same controls to persist.
    /// </summary>
    public class OptionsForm : Form
    {
        private TabControl tabControl1;
        private Button cmdOk;
        private Button cmdCancel;
        private IExtension[] extensions;
        /// <summary>
        /// views[i] holds the very controls shown on tab i, so PersistSettings reads whatever the
        /// user changed in them.
        /// </summary>
        private Control[][] views;

        public OptionsForm()
        {
            tabControl1 = new TabControl();
            cmdOk = new Button();
            cmdCancel = new Button();
            ClientSize = new Size(592, 450);

            tabControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tabControl1.SetBounds(8, 8, 576, 400);
            cmdOk.Tag = LanguageConstants.OK_BUTTON;
            cmdOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cmdOk.SetBounds(428, 416, 75, 25);
            cmdOk.Click += new EventHandler(cmdOk_Click);
            cmdCancel.Tag = LanguageConstants.CANCEL_BUTTON;
            cmdCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cmdCancel.SetBounds(509, 416, 75, 25);
            cmdCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { tabControl1, cmdOk, cmdCancel });
            AcceptButton = cmdOk;
            CancelButton = cmdCancel;
            StartPosition = FormStartPosition.CenterParent;
            Tag = LanguageConstants.SETTINGS_FORM;
            Utility.ArrangeAllResources(this);

            extensions = AvailableExtentions.Instance.ToArray();
            views = new Control[extensions.Length][];
            for (int i = 0; i < extensions.Length; i++)
            {
                TabPage page = new TabPage(extensions[i].Name);
                page.AutoScroll = true;
                views[i] = extensions[i].CreateSettingsView();
                // Views are stacked down the page with 4-pixel gaps: a first view 158 high sits at
                // 4 and the next at 166. AutoScroll lets the page scroll when they overflow.
                int top = 4;
                foreach (Control view in views[i])
                {
                    view.Location = new Point(4, top);
                    top += view.Height + 4;
                    page.Controls.Add(view);
                }
                tabControl1.TabPages.Add(page);
            }
        }

        void cmdOk_Click(object sender, EventArgs e)
        {
            // Every extension persists, in list order, before the dialog result is set and the
            // form closes.
            for (int i = 0; i < extensions.Length; i++)
                extensions[i].PersistSettings(views[i]);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
