/*
 * Holds IWebBehavior instances. Find returns the first one, in insertion order, whose
 * UserFriendlyName matches exactly and case-sensitively, or null when none does.
 */
using System.Collections.ObjectModel;

namespace AlriFen.Extension
{
    public class WebBehaviorCollection : Collection<IWebBehavior>
    {
        public IWebBehavior Find(string _strName)
        {
            foreach (IWebBehavior behavior in this)
            {
                if (behavior.UserFriendlyName == _strName)
                {
                    return behavior;
                }
            }

            return null;
        }

        public WebBehaviorCollection()
        {
        }
    }
}
