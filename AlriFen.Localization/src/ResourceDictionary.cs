/*
 * Maps translation keys to texts, with a linear reverse lookup that returns the first key whose
 * value matches, or null.
 */
using System.Collections.Generic;

namespace AlriFen.Localization
{
    public class ResourceDictionary : Dictionary<string, string>
    {

        public string GetKeyFromValue(string _strValue)
        {
            foreach (string _key in this.Keys)
            {
                if (this[_key] == _strValue)
                    return _key;
            }
            return null;
        }
    }
}
