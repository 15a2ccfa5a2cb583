/*
 * A settings page with one checkbox. Its initial state comes from the stored EnableUpdater value,
 * and UpdaterExtension reads it back when saving.
 */
using AlriFen.Localization;
using System.Windows.Forms;
using AlriFen.Extension.Update.Properties;

namespace AlriFen.Extension.Update
{
    public partial class UpdaterSettings : UserControl
    {
        public UpdaterSettings()
            : base()
        {
            InitializeComponent();
            this.Text = LanguageDictionary.Instance.GetStringTranslation("Updater");
            // Translates the text that InitializeComponent set on the checkbox, so it must run
            // after that call.
            chkEnable.Text = LanguageDictionary.Instance.GetStringTranslation(chkEnable.Text);
            chkEnable.Checked = Settings.Default.EnableUpdater;
        }

        public bool EnableUpdater
        {
            get { return chkEnable.Checked; }
        }
    }
}
