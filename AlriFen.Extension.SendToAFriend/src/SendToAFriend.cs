/*
 * Adds a "send to a friend" item to the host's clip-list context menu and supplies a settings
 * control for the extension. Clicking the item looks up the selected trailer, first in the web
 * cache and then in the listing's own trailer collection. When the haveamailserver setting is on,
 * the trailer is passed to the shared send form. Otherwise a mailto link with the nickname,
 * personal message and trailer text is handed to the system to open.
 */
using System;
using System.Windows.Forms;
using AlriFen.Localization;
using AlriFen.Extension;

namespace AlriFen.Extension.SendToAFriend
{
	public class SendToAFriend : IExtension
	{
		public string Name
		{
		    get
		    {
			    return LanguageDictionary.Instance.GetStringTranslation("Send To a Friend");
		    }
		}
        private static SendToAFriendOptions _settings;
        /// <summary>
        /// The control is recreated whenever the cached one is null or disposed, so reopening the
        /// settings page after it closes gets a fresh instance.
        /// </summary>
        public static SendToAFriendOptions SettingsControl
        {
            get
            {
                if (_settings == null || _settings.IsDisposed)
                {
                    _settings = new SendToAFriendOptions();
                }
                return _settings;
            }
            set
            {
                _settings = value;
            }
        }

        public Control[] CreateSettingsView()
        {
            return new Control[] { SettingsControl };
        }

        /// <summary>
        /// Ignores the passed array and saves through the static SettingsControl, the same control
        /// that CreateSettingsView hands out.
        /// </summary>
        public void PersistSettings(Control[] settingsView)
        {
            SettingsControl.SaveSettings();
        }



		public void OnFillDownloadListContextMenu(ContextMenu menu)
		{
		}
		public void OnFillClipListContextMenu(ContextMenu menu)
		{
			MenuItem mContextSendToAFriend = new MenuItem();
			mContextSendToAFriend.Text = LanguageDictionary.Instance.GetStringTranslation("&Send To A Friend");
			mContextSendToAFriend.Click += new EventHandler(menuContextSendToAFriend_Click);
			menu.MenuItems.Add(mContextSendToAFriend);
		}

		public void OnFillToolsMenu(ToolStripMenuItem menu)
		{
		}

		private void menuContextSendToAFriend_Click(object sender, System.EventArgs e)
		{
			if (AvailableExtentions.CurrentFrmListing.Trailers_list.SelectedItems.Count > 0)
			{
				// The text of the second column of the first selected row is the lookup key.
				ITrailer theListedTrailer = AvailableExtentions.CurrentFrmListing.Trailers.WebBehavior.theCache.FindInCollection(AvailableExtentions.CurrentFrmListing.Trailers_list.SelectedItems[0].SubItems[1].Text);
				if (theListedTrailer == null)
					theListedTrailer = AvailableExtentions.CurrentFrmListing.Trailers.FindInCollection(AvailableExtentions.CurrentFrmListing.Trailers_list.SelectedItems[0].SubItems[1].Text);

                if (AlriFen.Extension.SendToAFriend.Properties.Settings.Default.haveamailserver)
                {
                    frmSendToAFriend tmpfrmSendToAFriend = frmSendToAFriend.CurrentForm;
                    // If the shared form already has a trailer assigned, that trailer is kept and
                    // not replaced.
                    if (tmpfrmSendToAFriend.Trailer == null)
                    {
                        tmpfrmSendToAFriend.Trailer = theListedTrailer;
                    }
                }
                else
                {
                    string url;

                    // UrlEncode writes spaces as '+' and literal plus signs as %2b, so each
                    // Replace turns only the spaces back into plain spaces.
                    url = "mailto:?subject=From " +
                    System.Web.HttpUtility.UrlEncode(Properties.Settings.Default.usernickname).Replace("+", " ") + ": " + 
                    System.Web.HttpUtility.UrlEncode(Properties.Settings.Default.mailpersonalmessage).Replace("+", " ") + "&body=" +
                    System.Web.HttpUtility.UrlEncode(Properties.Settings.Default.mailpersonalmessage + "\r\n\r\n" + frmSendToAFriend.GetMessageOtherBody(theListedTrailer)).Replace("+", " ");


                    try
                    {
                        // Any failure to launch the mail handler is swallowed.
                        System.Diagnostics.Process.Start(url);
                    }
                    catch { }

                }
			}
		}

    }
}
