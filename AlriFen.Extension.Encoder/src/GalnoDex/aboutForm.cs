/*
 * Builds a fixed-size About dialog in code. It shows a label with the caller's version text and an
 * OK button; when the form is shown with ShowDialog, a click or Enter closes it with
 * DialogResult.OK.
 */
using System.Windows.Forms;

namespace GalnoDex
{
	/// <summary>
	/// Shows the name and version of GalnoDex.
	/// </summary>
	public class aboutForm : Form
	{
		public aboutForm(string version)
		{
			Label label = new Label();
			label.Text = "GalnoDex - MEncoder Windows GUI\nVersion " + version;
			label.SetBounds(12, 12, 276, 40);
			Button ok = new Button();
			ok.Text = "OK";
			// With DialogResult set, a click closes a modal form and returns OK without any
			// handler.
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(112, 60, 75, 23);
			this.Text = "About GalnoDex";
			this.ClientSize = new System.Drawing.Size(300, 95);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			// As AcceptButton, the button also answers the Enter key.
			this.AcceptButton = ok;
			this.Controls.Add(label);
			this.Controls.Add(ok);
		}
	}
}
