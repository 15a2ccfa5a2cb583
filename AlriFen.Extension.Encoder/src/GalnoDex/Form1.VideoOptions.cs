/*
 * Handles the video option controls of the encoder form. Each checkbox, slider, dropdown or text
 * box handler writes its value into one of three encoder setting objects (ffmpegVideo, xvidVideo,
 * x264Video), and the three sync methods copy those objects back into the controls. The use2pass
 * field is shared by all encoders and decides the pass mode each sync method shows. A bitrate
 * calculator dialog fills the bitrate box beside the clicked link. Closing the form stops the
 * tracked threads and processes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using Microsoft.Win32;
using AlriFen.Localization;
using AlriFen.DUSystem;

namespace GalnoDex
{
	/// <summary>
	/// The user interface and the main part of the program
	/// </summary>
	public partial class Form1 : System.Windows.Forms.Form
	{
		#region GUI ELemente
		/// <summary>
		/// Static, so it is created once when Form1 is first used and shared by every Form1
		/// instance.
		/// </summary>
		private static SettingsForm _SettingsWindow = new SettingsForm();

		/*
		 * audio-tool encoding enums
		 */
		public enum audioEncoder {mp3lame, lavc, vorbis, copy, extractRaw, extractWav, none};
		/*
		 * Parameter for the choosen video codec
		 */
		public enum videoCodecs
		{
			/// <summary>
			/// The entries keep declaration order, so their int values run from 0 (mpeg4) to 22
			/// (copy).
			/// </summary>
			mpeg4, mpeg1, mpeg2, snow, h264, h263, h263p, nuv,
			mjpeg, ljpeg, msmpeg4, msmpeg4v2, wmv1, wmv2, rv10,
			huffyuv, ffvhuff, asv1, asv2, ffv1, svq1, svq2, copy};
		#endregion


		/// <summary>
		/// Turns trell on or off for the ffmpeg encoder
		/// </summary>
		private void videoFfmpegTrell_CheckedChanged(object sender, System.EventArgs e)
		{
			// Checkbox states are stored as 1 or 0 ints, not bools; syncFFmpegOptions turns them
			// back into checkbox states.
			if(this.videoFfmpegTrell.Checked) {
				this.ffmpegVideo.trell = 1;
			} else {
				this.ffmpegVideo.trell = 0;
			}
		}
		private void videoFfmpegQpel_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.videoFfmpegQpel.Checked) {
				this.ffmpegVideo.qpel = 1;
			} else {
				this.ffmpegVideo.qpel = 0;
			}
		}


		/// <summary>
		/// bitrate selection
		/// </summary>
		private void videoXvidBitrate_TextChanged(object sender, System.EventArgs e)
		{
			short tmpNum = 1600;
			// The ok flag makes setBitrate run only after a successful parse. Text that is empty,
			// non-numeric or above 32767 (the Int16 range) throws, is caught, and leaves the xvid
			// bitrate unchanged, so the 1600 start value is never passed on.
			bool ok = false;
			try{
				tmpNum = Int16.Parse(this.videoXvidBitrate.Text);
				ok = true;
			} catch (Exception ex) {
				ex.Equals(ex);
			}
			if(ok) {
				this.xvidVideo.setBitrate(tmpNum,false);
			}
		}


		/// <summary>
		/// xvid hq select
		/// </summary>
		private void videoXvidHqsel_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The dropdown index is stored as vhq with no mapping, and syncXvidOptions sets
			// SelectedIndex from vhq, so both sides depend on the item order in the dropdown.
			this.xvidVideo.vhq = this.videoXvidHqsel.SelectedIndex;
		}


		/// <summary>
		/// trellis setting for xvid
		/// </summary>
		private void videoXvidTrellis_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.videoXvidTrellis.Checked) {
				this.xvidVideo.trellis = 1;
			} else {
				this.xvidVideo.trellis = 0;
			}
		}


		/// <summary>
		/// use Qpel with xvid
		/// </summary>
		private void videoXvidQpel_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.videoXvidQpel.Checked) {
				this.xvidVideo.qpel = 1;
			} else {
				this.xvidVideo.qpel = 0;
			}
		}


		/// <summary>
		/// use gmc with xvid
		/// </summary>
		private void videoXvidGmc_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.videoXvidGmc.Checked) {
				this.xvidVideo.gmc = 1;
			} else {
				this.xvidVideo.gmc = 0;
			}
		}


		/// <summary>
		/// sync all ffmpeg options in the gui to the parameter
		/// </summary>
		public void syncFFmpegOptions(){
			this.videoFfmpegCodec.SelectedItem = ffmpegVideo.getChoosenCodec() ;
			this.videoFfmpegBitrate.Text = ffmpegVideo.getBitrate().ToString();
			this.videoFfmpegVqscale.Value = ffmpegVideo.vqscale;
			this.videoFfmpegVqscaleTextBox.Text = ffmpegVideo.vqscale.ToString();
			// Two-pass takes priority over vqscale. With use2pass true and useVqScale also true,
			// the form shows two-pass mode and disables the vqscale controls. When neither is set,
			// the form falls back to single pass.
			if(this.use2pass) {
				this.videoFfmpegSinglePass.Checked = false;
				this.videoFfmpegUseVqscale.Checked = false;
				this.videoFfmpegVqscale.Enabled = false;
				this.videoFfmpegVqscaleTextBox.Enabled = false;

				this.videoFfmpeg2Pass.Checked = true;
				this.videoFfmpegTurbo.Enabled = true;
				this.videoFfmpegBitrate.Enabled = true;
				// The turbo checkbox is updated only in two-pass mode; in the other two modes it
				// is disabled and keeps whatever check state it had.
				if(this.ffmpegVideo.turbo == 1) {
					this.videoFfmpegTurbo.Checked = true;
				} else {
					this.videoFfmpegTurbo.Checked = false;
				}
			} else if(this.ffmpegVideo.useVqScale == true){
				this.videoFfmpegSinglePass.Checked = false;
				this.videoFfmpeg2Pass.Checked = false;
				this.videoFfmpegUseVqscale.Checked = true;
				this.videoFfmpegVqscale.Enabled = true;
				this.videoFfmpegVqscaleTextBox.Enabled = true;
				this.videoFfmpegTurbo.Enabled = false;
				this.videoFfmpegBitrate.Enabled = false;
			} else {
				this.videoFfmpeg2Pass.Checked = false;
				this.videoFfmpegSinglePass.Checked = true;
				this.videoFfmpegTurbo.Enabled = false;
				this.videoFfmpegUseVqscale.Checked = false;
				this.videoFfmpegVqscale.Enabled = false;
				this.videoFfmpegVqscaleTextBox.Enabled = false;
				this.videoFfmpegBitrate.Enabled = true;
			}
			this.videoFfmpegHqsel.SelectedIndex = this.ffmpegVideo.mbd;
			// ffmpeg flags count as on only when they equal 1. For example, trell 2 shows as
			// unchecked.
			if(ffmpegVideo.v4mv == 1) {
				this.videoFfmpeg4mv.Checked = true;
			} else {
				this.videoFfmpeg4mv.Checked = false;
			}
			if(ffmpegVideo.trell == 1) {
				this.videoFfmpegTrell.Checked = true;
			} else {
				this.videoFfmpegTrell.Checked = false;
			}
			if(ffmpegVideo.qpel == 1) {
				this.videoFfmpegQpel.Checked = true;
			} else {
				this.videoFfmpegQpel.Checked = false;
			}
			this.videoFfmpegBframesSel.Value = ffmpegVideo.vmax_b_frames;
			this.videoFfmpegDia.Value = (decimal)ffmpegVideo.dia;
			this.videoFfmpegQnsSel.Value = (decimal)ffmpegVideo.qns;
			// The one interlace checkbox stands for two flags and is checked only when both are 1.
			// With ilme 1 and ildct 0 it shows as unchecked.
			if(ffmpegVideo.ilme == 1 && ffmpegVideo.ildct == 1) {
				this.videoFfmpegIl.Checked = true;
			} else {
				this.videoFfmpegIl.Checked = false;
			}
			if(ffmpegVideo.mv0 == 1) {
				this.videoFfmpegMv0.Checked = true;
			} else {
				this.videoFfmpegMv0.Checked = false;
			}
			if(ffmpegVideo.autoaspect == 1) {
				this.videoFfmpegAutoaspect.Checked = true;
			} else {
				this.videoFfmpegAutoaspect.Checked = false;
			}
			return;
		} // syncFFmpegOptions()


		/// <summary>
		/// syncs the xvidVideo options to the gui
		/// </summary>
		public void syncXvidOptions () {
			videoXvidBitrate.Text = xvidVideo.getBitrate().ToString();
			if(use2pass) {
				videoXvid2pass.Checked = true;
				videoXvidSinglepass.Checked = false;
			} else {
				videoXvidSinglepass.Checked = true;
				videoXvid2pass.Checked = false;
			}
			videoXvidHqsel.SelectedIndex = xvidVideo.vhq;
			// xvid flags count as on when they are above 0, unlike the ffmpeg flags. For example,
			// trellis 2 shows as checked here.
			if(xvidVideo.trellis > 0) {
				videoXvidTrellis.Checked = true;
			} else {
				videoXvidTrellis.Checked = false;
			}
			if(xvidVideo.qpel > 0) {
				videoXvidQpel.Checked = true;
			} else {
				videoXvidQpel.Checked = false;
			}
			if(xvidVideo.gmc > 0) {
				videoXvidGmc.Checked = true;
			} else {
				videoXvidGmc.Checked = false;
			}
		} // syncXvidOptions()


		/// <summary>
		/// syncs the x264Video options to the gui
		/// </summary>
		public void syncX264Options () {
			// Unlike the ffmpeg view, the x264 view has no vqscale mode, so use2pass alone chooses
			// between its two radio buttons.
			videoX264Bitrate.Text		= x264Video.getBitrate().ToString();
			this.X264KeyintSel.Value	= x264Video.keyint;
			this.X264FramerefSel.Value	= x264Video.frameref;
			this.X264BframeSel.Value	= x264Video.bframes;
			this.X264subqSel.Value		= x264Video.subq;
			if(use2pass) {
				this.X264TwoPassButton.Checked = true;
				this.X264SinglePassButton.Checked = false;
			} else {
				this.X264SinglePassButton.Checked = true;
				this.X264TwoPassButton.Checked = false;
			}
			if(this.x264Video.b_adapt > 0) {
				this.X264B_adapt.Checked = true;
			} else {
				this.X264B_adapt.Checked = false;
			}
			if(this.x264Video.b_pyramid > 0) {
				this.X264B_pyramid.Checked = true;
			} else {
				this.X264B_pyramid.Checked = false;
			}
			if(this.x264Video.weight_b > 0) {
				this.X264weight_b.Checked = true;
			} else {
				this.X264weight_b.Checked = false;
			}
		} // syncX264Options()


		/// <summary>
		/// checkbox for vqscale mode
		/// </summary>
		private void videoFfmpegUseVqscale_CheckedChanged(object sender, System.EventArgs e)
		{
			// Unchecking leaves the rest of the controls to the radio button that was selected and
			// only clears useVqScale.
			if(this.videoFfmpegUseVqscale.Checked == true) {
				// Clearing use2pass keeps a later syncFFmpegOptions from showing two-pass mode,
				// because that method checks use2pass before useVqScale.
				this.use2pass = false;
				this.videoFfmpegBitrate.Enabled = false;
				this.linkLabel2.Enabled = false;
				this.videoFfmpegTurbo.Enabled = false;
				this.videoFfmpegVqscale.Enabled = true;
				this.videoFfmpegVqscaleTextBox.Enabled = true;
				this.ffmpegVideo.useVqScale = true;
			} else {
				this.ffmpegVideo.useVqScale = false;
			}
		}


		/// <summary>
		/// vqscale slider in mode vqscale
		/// </summary>
		private void videoFfmpegVqscale_Scroll(object sender, System.EventArgs e)
		{
			// The slider and the text box below both feed the same setVqscale call, so whichever
			// changes last sets the value.
			this.ffmpegVideo.setVqscale(this.videoFfmpegVqscale.Value);
		}


		/// <summary>
		/// textbox showing vqscale as number %)
		/// </summary>
		private void videoFfmpegVqscaleTextBox_TextChanged(object sender, System.EventArgs e)
		{
			try {
				// Text that fails to parse as an Int16 is ignored, and the previous vqscale stays
				// in place.
				this.ffmpegVideo.setVqscale(Int16.Parse(this.videoFfmpegVqscaleTextBox.Text));
			} catch (Exception ex) {
				ex.Equals(ex);
			}
		}


		private void ffmpegAdvPage_Click(object sender, System.EventArgs e)
		{
		}


		/// <summary>
		/// set the ffmpeg advanced option
		/// </summary>
		private void videoFfmpegMv0_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.videoFfmpegMv0.Checked) {
				this.ffmpegVideo.mv0 = 1;
			} else {
				this.ffmpegVideo.mv0 = 0;
			}
		}


		/// <summary>
		/// set the ffmpeg advanced option
		/// </summary>
		private void videoFfmpegAutoaspect_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.videoFfmpegAutoaspect.Checked) {
				this.ffmpegVideo.autoaspect = 1;
			} else {
				this.ffmpegVideo.autoaspect = 0;
			}
		}


		/// <summary>
		/// set the ffmpeg advanced option
		/// </summary>
		private void videoFfmpegQnsSel_ValueChanged(object sender, System.EventArgs e)
		{
			// An explicit decimal-to-short cast drops any fraction and throws OverflowException
			// outside -32768..32767. The same holds for the other numeric selectors in this file.
			this.ffmpegVideo.qns = (short)this.videoFfmpegQnsSel.Value;
		}


		/// <summary>
		/// set the ffmpeg advanced option
		/// </summary>
		private void videoFfmpegDia_ValueChanged(object sender, System.EventArgs e)
		{
			this.ffmpegVideo.dia = (short)this.videoFfmpegDia.Value;
		}


		/// <summary>
		/// set the ffmpeg advanced option
		/// </summary>
		private void videoFfmpegBframesSel_ValueChanged(object sender, System.EventArgs e)
		{
			this.ffmpegVideo.vmax_b_frames = (short)this.videoFfmpegBframesSel.Value;
		}


		/// <summary>
		/// set if x264 is used for encoding
		/// </summary>
		private void videoUseX264_CheckedChanged(object sender, System.EventArgs e)
		{
			//if use x264 show the advanced x264 group box
			if(this.videoUseX264.Checked) {
				// Picking x264 makes it the active encoder and reads the pass mode from its radio
				// buttons first, so syncGui, called through VideoEncoderInterface, shows the
				// matching mode.
				choosenVideoEncoder = x264Video;
				if(this.X264TwoPassButton.Checked == true) {
					this.use2pass = true;
				} else {
					this.use2pass = false;
				}
				this.choosenVideoEncoder.syncGui();
				x264Box.Show();
			} else {
				// Unchecking only hides the x264 box; choosenVideoEncoder stays set to x264Video.
				x264Box.Hide();
			}
		}


		/// <summary>
		/// x264 bitrate
		/// </summary>
		private void videoX264Bitrate_TextChanged(object sender, System.EventArgs e)
		{
			try {
				x264Video.setBitrate(Int16.Parse(this.videoX264Bitrate.Text),false);
			} catch (Exception ex) {
				ex.Equals(ex);
			}
		}


		/// <summary>
		/// Opens a assistent beeing able of calculating the bitrate of files
		/// </summary>
		private void linkLabel4_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			BitrateForm calculator = new BitrateForm();
			// Empty or non-numeric text in the chosen audio bitrate box counts as no audio (0).
			double audioBitrate;
			// TryParse sets audioBitrate to 0 when it fails, so the dialog starts with no audio
			// share.
			double.TryParse(this.audioBitrateText(), out audioBitrate);
			calculator.AudioBitrateDouble	= audioBitrate;
			calculator.ShowDialog();
			if (calculator.RetStatus == 1) {
				// Worked example: size 700, count 1, duration 90 and audio 128 give 700*1*8*1024 =
				// 5,734,400, divided by 5,400 seconds = 1061.93, minus 128 = 933.93, which rounds
				// to 934.
				double BitrateDouble	= calculator.MediaSizeDouble * calculator.MediaCountDouble *8 * 1024;
				double SecondsDouble	= calculator.VideoDurationDouble * 60;
				double Division			= BitrateDouble / SecondsDouble;
				double ResultDouble		= Division - calculator.AudioBitrateDouble;
				int Result				= (int) Math.Round(ResultDouble);
				// The result goes into the bitrate box beside the link that was clicked (ffmpeg,
				// xvid, else x264); its TextChanged handler passes the number on to the encoder.
				TextBox bitrateBox = sender == this.linkLabel2 ? this.videoFfmpegBitrate : (sender == this.linkLabel3 ? this.videoXvidBitrate : this.videoX264Bitrate);
				bitrateBox.Text = Result.ToString();
			}
			// A form shown with ShowDialog is not disposed when it closes, so it is disposed here
			// after its values have been read.
			calculator.Dispose();
		}


		private void radioButton2_CheckedChanged(object sender, System.EventArgs e)
		{
			// The pass mode follows the single-pass button; when that button is unchecked,
			// two-pass mode is assumed.
			if(X264SinglePassButton.Checked == true) {
				use2pass = false;
			} else {
				use2pass = true;
			}
		}


		private void X264TwoPassButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if (X264TwoPassButton.Checked == true) {
				use2pass = true;
			} else {
				use2pass = false;
			}
		}


		private void X264KeyintSel_ValueChanged(object sender, System.EventArgs e)
		{
			x264Video.keyint = (short)this.X264KeyintSel.Value;
		}


		private void X264FramerefSel_ValueChanged(object sender, System.EventArgs e)
		{
			x264Video.frameref = (short)this.X264FramerefSel.Value;
		}


		private void X264BframeSel_ValueChanged(object sender, System.EventArgs e)
		{
			x264Video.bframes = (short)this.X264BframeSel.Value;
		}


		private void X264subqSel_ValueChanged(object sender, System.EventArgs e)
		{
			x264Video.subq = (short)X264subqSel.Value;
		}


		private void X264B_adapt_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.X264B_adapt.Checked == true) {
				this.x264Video.b_adapt = 1;
			} else {
				this.x264Video.b_adapt = 0;
			}
		}


		private void X264B_pyramid_CheckedChanged(object sender, System.EventArgs e)
		{
			if(X264B_pyramid.Checked == true) {
				x264Video.b_pyramid = 1;
			} else {
				x264Video.b_pyramid = 0;
			}
		}


		private void X264weight_b_CheckedChanged(object sender, System.EventArgs e)
		{
			if(X264weight_b.Checked == true) {
				x264Video.weight_b = 1;
			} else {
				x264Video.weight_b = 0;
			}
		}


		private void FourCCCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			// The combo box is enabled only while the FourCC change is switched on.
			changeFourCC = FourCCCheckBox.Checked;
			FourCCComboBox.Enabled = changeFourCC;
		}


		private void DvdChaptersCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			// This checkbox and the local DVD one below write the same selectChapters field, so
			// the one toggled last decides it.
			selectChapters = DvdChaptersCheckBox.Checked;
			DvdChaptersTextBox.Enabled = selectChapters;
		}


		private void LocalDvdSelectChaptersCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			selectChapters = LocalDvdSelectChaptersCheckBox.Checked;
			LocalDvdSelectChaptersTextBox.Enabled = selectChapters;
		}


		/// <summary>
		/// kill all running threads and processes on closing
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			//kill all running thread and wait that they end
			for(int i = 0; i < allThreads.Count; i++) {
				// Each entry is tested by type: Thread entries are aborted and Process entries are
				// killed if they are still running. Entries of any other type are skipped.
				if(allThreads[i] is Thread) {
					Thread curThread = (Thread)this.allThreads[i];
					curThread.Abort();
				}
				if(allThreads[i] is Process) {
					Process curProcess = (Process)this.allThreads[i];
					if( !curProcess.HasExited) {
						curProcess.Kill();
					}
				}
			}

			// The separate running process is killed only when it is set and has not exited yet.
			if(!object.Equals(this.running, null) && !this.running.HasExited) {
				this.running.Kill();
			}
			// base.OnClosing raises the Closing event after the stops, so a handler that cancels
			// the close finds the threads and processes already aborted or killed.
			base.OnClosing (e);
		}


		#region other gui events not executing the full methods
		/// <summary>
		/// A delegate type for methods that take no arguments and return nothing.
		/// </summary>
		private delegate void SingleMet
		();

		private void FiltersTab_Click(object sender, System.EventArgs e)
		{

		}


		/// <summary>
		/// A struct, so assigning or passing one copies its fields, although the Process reference
		/// inside still points to the same object.
		/// </summary>
		private struct scriptElement {
			public string elemName;
			public Process elemProc;
			public bool progress;
		}


		private void toolStripButton1_Click(object sender, System.EventArgs e)
		{
			// The about dialog gets the version value and is disposed once its modal display ends.
			Form aboutW = new aboutForm(galnodexVersion);
			aboutW.ShowDialog();
			aboutW.Dispose();
		}
		#endregion


		/// <summary>
		/// The form's Load handler does nothing, so all setup happens elsewhere.
		/// </summary>
		private void Form1_Load(object sender, EventArgs e) {
		}
	}
}
