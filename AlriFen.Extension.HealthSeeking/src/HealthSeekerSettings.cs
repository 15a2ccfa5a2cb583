/*
 * Settings page with one checkbox that turns health seeking on or off. The constructor builds the
 * controls, translates the title and checkbox text, and sets the box from the stored setting.
 * HealthSeeker.PersistSettings later reads EnableHealthSeeking and saves it.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AlriFen.Extension.HealthSeeking
{
    public class HealthSeekerSettings : UserControl
    {
        private IContainer components;
        private FolderBrowserDialog folderBrowserDialog1;
        private CheckBox chkEnable;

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
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.chkEnable = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // chkEnable
            // 
            this.chkEnable.AutoSize = true;
            this.chkEnable.Location = new System.Drawing.Point(3, 3);
            this.chkEnable.Name = "chkEnable";
            this.chkEnable.Size = new System.Drawing.Size(130, 17);
            this.chkEnable.TabIndex = 0;
            this.chkEnable.Text = "Enable Health Seeking";
            this.chkEnable.UseVisualStyleBackColor = true;
            // 
            // HealthSeeker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkEnable);
            this.Name = "HealthSeeker";
            this.Size = new System.Drawing.Size(506, 389);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        public HealthSeekerSettings()
        {
            this.InitializeComponent();
            this.Text = AlriFen.Localization.LanguageDictionary.Instance.GetStringTranslation("Health Seeker");
            this.chkEnable.Text = AlriFen.Localization.LanguageDictionary.Instance.GetStringTranslation(chkEnable.Text);
            this.chkEnable.Checked = Properties.Settings.Default.EnableHelathSeekeing;
        }
        /// <summary>
        /// Reports the checkbox as it stands now; nothing is stored until PersistSettings runs.
        /// </summary>
        public bool EnableHealthSeeking { get { return this.chkEnable.Checked; } }

    }
}
