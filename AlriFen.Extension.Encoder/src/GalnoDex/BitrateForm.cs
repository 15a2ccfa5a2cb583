/*
 * A fixed-size dialog with four labelled text boxes, stacked by addField, and OK and Cancel
 * buttons. The values are read back as doubles through the properties, and the audio bitrate box
 * can also be preset through its setter.
 */
using System.Windows.Forms;

namespace GalnoDex
{
	/// <summary>
	/// Asks for the size and number of the target media, the length of the video and the audio
	/// bitrate, from which the video bitrate is calculated. RetStatus is 1 when OK was pressed.
	/// </summary>
	public class BitrateForm : Form
	{
		private TextBox MediaSize;
		private TextBox MediaCount;
		private TextBox VideoDuration;
		private TextBox AudioBitrate;
		/// <summary>
		/// Stays 0 unless OK is clicked. Cancel only sets DialogResult, so RetStatus tells OK apart
		/// from Cancel or the close box.
		/// </summary>
		public int RetStatus;

		public BitrateForm()
		{
			this.MediaSize		= addField("Size of one medium (MB):", "700", 0);
			this.MediaCount		= addField("Number of media:", "1", 1);
			this.VideoDuration	= addField("Length of the video (min.):", "90", 2);
			this.AudioBitrate	= addField("Audio bitrate (kbit/s):", "0", 3);
			Button ok = new Button();
			ok.Text = "OK";
			ok.SetBounds(100, 124, 75, 23);
			// OK records success in RetStatus itself and then closes the form.
			ok.Click += delegate { this.RetStatus = 1; this.Close(); };
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(185, 124, 75, 23);
			this.Text = "Bitrate calculator";
			this.ClientSize = new System.Drawing.Size(272, 158);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.AcceptButton = ok;
			this.CancelButton = cancel;
			this.Controls.Add(ok);
			this.Controls.Add(cancel);
		}

		/// <summary>
		/// Adds the label and the box in the given row, 28 pixels apart. Row 3, for example, puts
		/// the label at y = 12 + 3 * 28 = 96 and the box at 94. The box is returned so its text can
		/// be read later.
		/// </summary>
		private TextBox addField(string text, string value, int row)
		{
			Label label = new Label();
			label.Text = text;
			label.SetBounds(8, 12 + row * 28, 160, 20);
			TextBox box = new TextBox();
			box.Text = value;
			box.SetBounds(172, 10 + row * 28, 88, 20);
			this.Controls.Add(label);
			this.Controls.Add(box);
			return box;
		}

		public double MediaSizeDouble {
			// Each getter parses the current text with double.Parse under the current culture, so
			// an empty or non-numeric box throws FormatException when read.
			get { return double.Parse(this.MediaSize.Text); }
		}

		public double MediaCountDouble {
			get { return double.Parse(this.MediaCount.Text); }
		}

		public double VideoDurationDouble {
			get { return double.Parse(this.VideoDuration.Text); }
		}

		public double AudioBitrateDouble {
			get { return double.Parse(this.AudioBitrate.Text); }
			set { this.AudioBitrate.Text = value.ToString(); }
		}
	}
}
