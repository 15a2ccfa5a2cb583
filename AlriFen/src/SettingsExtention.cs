/*
 * Supplies the program's own settings as an extension. CreateSettingsView returns one
 * MainSettingsView, whose controls start from the saved values. PersistSettings reads them back
 * from that same view, saves them and switches the current language. The view clamps saved numbers
 * into the ranges its spinners accept, and keeps the chosen background colour in a field until
 * PersistSettings takes it. The menu hooks add nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AlriFen.Extension;
using AlriFen.Localization;
using AlriFen.Properties;

namespace AlriFen
{
    /// <summary>
    /// The program's own page in Options: the language, the thumbnail size and background, and
    /// how often the lists are saved.
    /// </summary>
    public class SettingsExtention : IExtension
    {
        public string Name
        {
            get { return LanguageDictionary.Instance.GetTranslationFromKey(LanguageConstants.AlriFen); }
        }

        public Control[] CreateSettingsView()
        {
            // PersistSettings casts index 0 of the array it gets back, so this array must hold
            // this view first.
            return new Control[] { new MainSettingsView() };
        }

        public void PersistSettings(Control[] settingsView)
        {
            MainSettingsView view = (MainSettingsView)settingsView[0];
            Settings.Default.currentLanguage = view.Language;
            Settings.Default.imagewidth = view.ImageWidth;
            Settings.Default.imageheight = view.ImageHeight;
            Settings.Default.picturebackground = view.PictureBackground;
            Settings.Default.listssaveschedule = view.ListsSaveSchedule;
            Settings.Default.Save();
            // Texts read from now on use the new language; open windows keep theirs until restart.
            LanguageDictionary.Instance.CurrentLanguage = LanguageDictionary.Instance[view.Language];
        }

        public void OnFillDownloadListContextMenu(ContextMenu menu)
        {
        }

        public void OnFillClipListContextMenu(ContextMenu menu)
        {
        }

        public void OnFillToolsMenu(ToolStripMenuItem menu)
        {
        }
    }

    /// <summary>
    /// The controls of the main settings page, filled from the settings.
    /// </summary>
    public class MainSettingsView : UserControl
    {
        private ComboBox cboLanguage = new ComboBox();
        private NumericUpDown numWidth = new NumericUpDown();
        private NumericUpDown numHeight = new NumericUpDown();
        private Button cmdBackground = new Button();
        internal NumericUpDown numSchedule = new NumericUpDown();
        /// <summary>
        /// The colour shown on the button and returned by PictureBackground; it starts from the
        /// saved colour and changes only when the colour dialog is confirmed.
        /// </summary>
        private Color background = Settings.Default.picturebackground;

        public MainSettingsView()
        {
            LanguageDictionary dic = LanguageDictionary.Instance;
            AddRow(0, dic.GetTranslationFromKey(LanguageConstants.LANGUAGES), cboLanguage);
            AddRow(1, dic.GetStringTranslation("Thumbnail width"), numWidth);
            AddRow(2, dic.GetStringTranslation("Thumbnail height"), numHeight);
            AddRow(3, dic.GetStringTranslation("Thumbnail background"), cmdBackground);
            AddRow(4, dic.GetStringTranslation("Save the lists every (seconds)"), numSchedule);
            // Five rows 30 pixels apart plus 8 give a height of 158, enough for the last input,
            // which spans 124 to 148.
            Size = new Size(520, 5 * 30 + 8);

            cboLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (string culture in dic.Keys)
                cboLanguage.Items.Add(culture);
            // If the current culture's name is not among the keys, nothing is selected and
            // Language returns null.
            cboLanguage.SelectedItem = dic.CurrentLanguage.Culture.Name;
            // Minimum and Maximum are set before Value because a Value outside the range throws; a
            // saved width of 300 is shown as 256 and one of 8 as 16.
            numWidth.Minimum = numHeight.Minimum = 16;
            numWidth.Maximum = numHeight.Maximum = 256;
            numWidth.Value = Math.Max(16, Math.Min(256, Settings.Default.imagewidth));
            numHeight.Value = Math.Max(16, Math.Min(256, Settings.Default.imageheight));
            cmdBackground.FlatStyle = FlatStyle.Flat;
            cmdBackground.BackColor = background;
            cmdBackground.Click += new EventHandler(cmdBackground_Click);
            // The spinner's default maximum is 100, so the range is widened before the saved
            // schedule is assigned; a saved 5 becomes 10.
            numSchedule.Minimum = 10;
            numSchedule.Maximum = 86400;
            numSchedule.Value = Math.Max(10, Math.Min(86400, Settings.Default.listssaveschedule));
        }

        /// <summary>
        /// Row r puts its label at y 8 + 30r and its input 4 pixels higher, so row 2 has the label
        /// at 68 and the input at 64.
        /// </summary>
        private void AddRow(int row, string text, Control input)
        {
            Label label = new Label();
            label.Text = text;
            label.SetBounds(4, 8 + row * 30, 240, 20);
            input.SetBounds(250, 4 + row * 30, 160, 24);
            Controls.Add(label);
            Controls.Add(input);
        }

        void cmdBackground_Click(object sender, EventArgs e)
        {
            using (ColorDialog dialog = new ColorDialog())
            {
                dialog.Color = background;
                // Cancelling the dialog keeps the previous colour.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    cmdBackground.BackColor = background = dialog.Color;
            }
        }

        public string Language
        {
            get { return (string)cboLanguage.SelectedItem; }
        }

        public int ImageWidth
        {
            get { return (int)numWidth.Value; }
        }

        public int ImageHeight
        {
            get { return (int)numHeight.Value; }
        }

        public Color PictureBackground
        {
            get { return background; }
        }

        public int ListsSaveSchedule
        {
            get { return (int)numSchedule.Value; }
        }
    }
}
