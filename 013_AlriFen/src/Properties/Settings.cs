namespace AlriFen.Properties {
    
    
    internal sealed partial class Settings {
        
        /// <summary>
        /// Under Mono a setting still at its default is saved as an empty value, which the next
        /// start reads as Color.Empty (picturebackground) or "" instead of the default; so every
        /// setting is given its own value before a save.
        /// </summary>
        public Settings() {
            this.SettingsSaving += new global::System.Configuration.SettingsSavingEventHandler(this.SettingsSavingEventHandler);
        }
        
        private void SettingsSavingEventHandler(object sender, global::System.ComponentModel.CancelEventArgs e) {
            foreach (global::System.Configuration.SettingsProperty property in this.Properties) {
                this[property.Name] = this[property.Name];
            }
        }
    }
}
