using System.Windows.Forms;

namespace GalnoDex
{
	/// <summary>
	/// The window of the GalnoDex settings; they are edited on the GalnoDex page of the options
	/// (AlriFen.Extension.Encoder.GalnoDexSettingsControl).
	/// </summary>
	public class SettingsForm : Form
	{
		public SettingsForm()
		{
			this.Text = "GalnoDex - Settings";
		}
	}
}
