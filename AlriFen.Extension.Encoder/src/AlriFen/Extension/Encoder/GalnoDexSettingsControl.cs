using System;
using System.Windows.Forms;
using Microsoft.Win32;
using AlriFen.Localization;

namespace AlriFen.Extension.Encoder
{
	/// <summary>
	/// The GalnoDex page of the options: the MEncoder and MPlayer programs that the encoder form
	/// starts, kept in the registry (HKCU\Software\GalnoDex).
	/// </summary>
	public class GalnoDexSettingsControl : UserControl
	{
		private const string REGISTRY_KEY = "Software\\GalnoDex";
		private TextBox mencoderBox;
		private TextBox mplayerBox;

		public GalnoDexSettingsControl()
		{
			this.Text = LanguageDictionary.Instance.GetStringTranslation("GalnoDex");
			this.Size = new System.Drawing.Size(400, 64);
			this.mencoderBox = addSetting(LanguageDictionary.Instance.GetStringTranslation("MEncoder program:"), MEncoderPath, 8);
			this.mplayerBox = addSetting(LanguageDictionary.Instance.GetStringTranslation("MPlayer program:"), MPlayerPath, 36);
		}

		private TextBox addSetting(string text, string value, int top)
		{
			Label label = new Label();
			label.Text = text;
			label.SetBounds(8, top + 3, 120, 20);
			TextBox box = new TextBox();
			box.Text = value;
			box.SetBounds(132, top, 260, 20);
			this.Controls.Add(label);
			this.Controls.Add(box);
			return box;
		}

		/// <summary>
		/// The MEncoder program; by default "mencoder" from the PATH.
		/// </summary>
		public static string MEncoderPath {
			get { return readSetting("MEncoder", "mencoder"); }
		}

		/// <summary>
		/// The MPlayer program, used to play, preview and identify sources.
		/// </summary>
		public static string MPlayerPath {
			get { return readSetting("MPlayer", "mplayer"); }
		}

		private static string readSetting(string name, string defaultValue)
		{
			RegistryKey key = Registry.CurrentUser.OpenSubKey(REGISTRY_KEY);
			if (key == null) {
				return defaultValue;
			}
			string value = key.GetValue(name, defaultValue) as string;
			key.Close();
			return (value == null || value.Trim() == "") ? defaultValue : value;
		}

		/// <summary>
		/// Saves the settings to the registry
		/// </summary>
		public void saveConfig()
		{
			RegistryKey key = Registry.CurrentUser.CreateSubKey(REGISTRY_KEY);
			key.SetValue("MEncoder", this.mencoderBox.Text.Trim());
			key.SetValue("MPlayer", this.mplayerBox.Text.Trim());
			key.Close();
		}
	}
}
