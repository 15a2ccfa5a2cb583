using System;
using System.Windows.Forms;

using AlriFen.Extension.Encoder.Properties;
using AlriFen.Localization;

namespace AlriFen.Extension.Encoder
{
	public sealed class GalnoDexEncoder : IExtension
	{
		//form
		private static GalnoDex.Form1 _EncoderForm;
		
		#region IExtension implementation
		public string Name {
			get {
				return LanguageDictionary.Instance.GetStringTranslation("GalnoDex Encoder For AlriFen");
			}
		}
		
		/// <summary>
		/// Get the UI to be put into the settings view
		/// </summary>
		public Control[] CreateSettingsView()
		{
			return new Control[] { new GalnoDexSettingsControl()};
		}
		
		/// <summary>
		/// Save the settings to registry
		/// </summary>
		public void PersistSettings(Control[] settingsView)
		{
			GalnoDexSettingsControl settingsControl = (GalnoDexSettingsControl) settingsView[0];
			settingsControl.saveConfig();
		}
		
		/// <summary>
		/// Called when building the download list's context menu
		/// </summary>
		public void OnFillDownloadListContextMenu(ContextMenu menu)
		{
		}
		
		/// <summary>
		/// Called when building the clip list's context menu
		/// </summary>
		public void OnFillClipListContextMenu(ContextMenu menu)
		{
		}
		
		/// <summary>
		/// Called when filling the tools menu
		/// </summary>
		public void OnFillToolsMenu(ToolStripMenuItem menu)
		{
			ToolStripMenuItem _menu = new ToolStripMenuItem(LanguageDictionary.Instance.GetStringTranslation("GalnoDex  Encoder"));
				_menu.Click += new EventHandler(_menu_Click);
			menu.DropDownItems.AddRange(new ToolStripItem[] {_menu});
		}
		#endregion
		
		#region Extension Speciffic
		public GalnoDex.Form1 EncoderForm { get
		{
			// A closed MDI child is disposed, so a new form is created the next time the window is
			// opened.
			if (_EncoderForm == null || _EncoderForm.IsDisposed)
			{
				_EncoderForm = new GalnoDex.Form1();
			}
			// The parent is checked again on every access in case the host's main window has
			// changed.
			if (_EncoderForm.MdiParent != (Form)AvailableExtentions.CurrentFrmAlriFen)
			{
				//makes the main window the parent of the extension form
				_EncoderForm.MdiParent = (Form)AvailableExtentions.CurrentFrmAlriFen;
			}
			return _EncoderForm;
		} set {
			_EncoderForm = value;
		} }
		
		void _menu_Click(object sender, EventArgs e)
		{
			// Show has to run before Activate and maximizing take effect on an MDI child.
			EncoderForm.Show();
			EncoderForm.Activate();
			if (EncoderForm.WindowState != FormWindowState.Maximized)
			{
				EncoderForm.WindowState = FormWindowState.Maximized;
			}
			EncoderForm.Show();
		}
		#endregion
	}
}
