/*
 * Constructing the settings object passes it to SystemUtility.SaveDefaultValues.
 */
namespace AlriFen.Properties {
    
    
    internal sealed partial class Settings {
        
        public Settings() {
            global::AlriFen.DUSystem.SystemUtility.SaveDefaultValues(this);
        }
    }
}
