/*
 * Drives the encoder window. Handlers on the file, sound, video and filter tabs keep per-stream
 * audio settings and the chosen video encoder, and buildJobs turns them into a queue of MEncoder
 * and MPlayer command lines. Encode passes that queue to a background thread, runJobs, which
 * starts the processes one at a time, reads their output to move the progress bars through
 * BeginInvoke, and stops at the first nonzero exit code. Export Script writes the same command
 * lines into a shell or batch file instead. MPlayer is also run synchronously to find the source's
 * audio streams, size and black borders, and to play previews; stopJobs aborts the worker and
 * kills the running process.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using AlriFen.Extension.Encoder;

namespace GalnoDex
{
	/// <summary>
	/// The constructor, the handlers of the tabs and the encoding: the MEncoder command lines are
	/// built once (buildJobs) and either run (Encode) or written to a script (Export Script).
	/// </summary>
	public partial class Form1
	{
		private FFmpegVideoEncoder ffmpegVideo;
		private XvidVideoEncoder xvidVideo;
		private X264VideoEncoder x264Video;
		/// <summary>
		/// Gives the video options through getEncodingString: one of the three instances kept in
		/// the fields above, or a new CopyVideoEncoder when the source video is copied.
		/// </summary>
		private VideoEncoderInterface choosenVideoEncoder;
		/// <summary>
		/// Decides between one run with pass 0 and two runs with passes 1 and 2 in buildJobs. It is
		/// set by whichever encoder page or pass button changed last.
		/// </summary>
		private bool use2pass;
		/// <summary>
		/// When true, buildJobs adds -ffourcc with the text of FourCCComboBox to every MEncoder
		/// run.
		/// </summary>
		private bool changeFourCC;
		/// <summary>
		/// When true, sourceArguments adds the -chapter text of the DVD page in use.
		/// </summary>
		private bool selectChapters;
		// threads and processes started by this form, stopped on closing
		private ArrayList allThreads;
		// the MEncoder or MPlayer process of the job that runs now
		private Process running;
		private string galnodexVersion;
		// the audio streams of the source, in the order of soundSelectAudioListBox
		private ArrayList audioStreams = new ArrayList();

		/// <summary>
		/// Builds the three video encoders around this form, starts with the libavcodec one and
		/// fills the codec list from it. The priority chooser starts at index 1, which startJobs
		/// maps to Normal. The sound page shows the lame options before any stream exists, since no
		/// source has been scanned yet.
		/// </summary>
		public Form1()
		{
			InitializeComponent();
			this.galnodexVersion = typeof(Form1).Assembly.GetName().Version.ToString();
			this.allThreads = new ArrayList();
			this.ffmpegVideo = new FFmpegVideoEncoder(this);
			this.xvidVideo = new XvidVideoEncoder(this);
			this.x264Video = new X264VideoEncoder(this);
			this.choosenVideoEncoder = this.ffmpegVideo;
			this.use2pass = this.videoFfmpeg2Pass.Checked;
			foreach (videoCodecs codec in this.ffmpegVideo.getPossibleCodecs()) {
				this.videoFfmpegCodec.Items.Add(codec);
			}
			this.vfDeintChooser.SelectedIndex = 0;
			this.vfAlignChooser.SelectedIndex = 0;
			this.SystemSplitChooser.SelectedIndex = 0;
			this.MEncoderThisJobPriority.SelectedIndex = 1;
			this.syncXvidOptions();
			this.syncX264Options();
			this.syncFFmpegOptions();
			this.x264Box.Hide();
			this.showSoundOptions(audioEncoder.mp3lame);
		}


		#region Files tab
		/// <summary>
		/// Each source button shows its own box and, once checked, rescans the audio streams,
		/// because sourceArguments reads the box of whichever source type is checked.
		/// </summary>
		private void singleFileButton_CheckedChanged(object sender, System.EventArgs e)
		{
			this.singleSourceBox.Visible = this.singleFileSourceButton.Checked;
			if (this.singleFileSourceButton.Checked) {
				this.scanAudioStreams();
			}
		}

		private void dirSourceButton_CheckedChanged(object sender, System.EventArgs e)
		{
			this.dirSourceBox.Visible = this.dirSourceButton.Checked;
			if (this.dirSourceButton.Checked) {
				this.scanAudioStreams();
			}
		}

		private void dvdSourceButton_CheckedChanged(object sender, System.EventArgs e)
		{
			this.dvdSourceBox.Visible = this.dvdSourceButton.Checked;
			if (this.dvdSourceButton.Checked) {
				this.scanAudioStreams();
			}
		}

		private void dvdFilesSourceButton_CheckedChanged(object sender, System.EventArgs e)
		{
			this.dvdFileBox.Visible = this.dvdFilesSourceButton.Checked;
			if (this.dvdFilesSourceButton.Checked) {
				this.scanAudioStreams();
			}
		}

		/// <summary>
		/// the output format gives the extension of the target files
		/// </summary>
		private void FormatAviButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.FormatAviButton.Checked) {
				this.setTargetExtension(".avi");
			}
		}

		private void FormatMpegButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.FormatMpegButton.Checked) {
				this.setTargetExtension(".mpg");
			}
		}

		private void FormatOggButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.FormatOggButton.Checked) {
				this.setTargetExtension(".ogm");
			}
		}

		/// <summary>
		/// Only non-empty boxes change. Path.ChangeExtension swaps or appends the extension, so
		/// film.avi becomes film.mpg, and a directory suffix _enc.avi becomes _enc.mpg.
		/// </summary>
		private void setTargetExtension(string extension)
		{
			foreach (TextBox box in new TextBox[] { this.targetPath, this.dvdTargetBox, this.dvdFolderTarget, this.mfSuffixBox }) {
				if (box.Text != "") {
					box.Text = Path.ChangeExtension(box.Text, extension);
				}
			}
		}

		private void FilesTabNext_Click(object sender, System.EventArgs e)
		{
			this.tabControl1.SelectedTab = this.SoundTab;
		}

		// single file: choose source and target, play them
		private void button1_Click(object sender, System.EventArgs e)
		{
			this.sourceFileDialog.ShowDialog(this);
		}

		/// <summary>
		/// Proposes a target beside the source only when none is set. For example, clip.vob with
		/// MPEG checked gives clip_encoded.mpg in the same folder.
		/// </summary>
		private void sourceFileDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.sourcePath.Text = this.sourceFileDialog.FileName;
			if (this.targetPath.Text == "") {
				string ext = this.FormatMpegButton.Checked ? ".mpg" : (this.FormatOggButton.Checked ? ".ogm" : ".avi");
				this.targetPath.Text = Path.Combine(Path.GetDirectoryName(this.sourcePath.Text), Path.GetFileNameWithoutExtension(this.sourcePath.Text) + "_encoded" + ext);
			}
		}

		private void sourcePath_TextChanged(object sender, System.EventArgs e)
		{
			// Scans only when the text names an existing file, so incomplete text typed into the
			// box does not start MPlayer.
			if (File.Exists(this.sourcePath.Text)) {
				this.scanAudioStreams();
			}
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
			this.targetFileDialog.ShowDialog(this);
		}

		private void saveFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.targetPath.Text = this.targetFileDialog.FileName;
		}

		private void button7_Click(object sender, System.EventArgs e)
		{
			// quote keeps a path with spaces as one MPlayer argument.
			this.play(quote(this.sourcePath.Text));
		}

		private void button9_Click(object sender, System.EventArgs e)
		{
			this.play(quote(this.targetPath.Text));
		}

		// directory: every file of the source directory is encoded into the target directory
		private void button13_Click(object sender, System.EventArgs e)
		{
			if (this.mfSourceDialog.ShowDialog(this) == DialogResult.OK) {
				this.mfSourceBox.Text = this.mfSourceDialog.SelectedPath;
				// The target directory takes the source directory only while it is still empty; a
				// later source choice leaves it unchanged.
				if (this.mfTargetBox.Text == "") {
					this.mfTargetBox.Text = this.mfSourceDialog.SelectedPath;
				}
			}
		}

		private void button12_Click(object sender, System.EventArgs e)
		{
			if (this.mfTargetDialog.ShowDialog(this) == DialogResult.OK) {
				this.mfTargetBox.Text = this.mfTargetDialog.SelectedPath;
			}
		}

		private void mfSourceBox_TextChanged(object sender, System.EventArgs e)
		{
			if (Directory.Exists(this.mfSourceBox.Text)) {
				this.scanAudioStreams();
			}
		}

		// DVD (disc)
		private void dvdTitleBox_ValueChanged(object sender, System.EventArgs e)
		{
			this.scanAudioStreams();
		}

		private void dvdTargetButton_Click(object sender, System.EventArgs e)
		{
			if (this.dvdTargetFileDialog.ShowDialog(this) == DialogResult.OK) {
				this.dvdTargetBox.Text = this.dvdTargetFileDialog.FileName;
			}
		}

		private void dvdPlayButton_Click(object sender, System.EventArgs e)
		{
			this.play(this.sourceArguments());
		}

		private void button8_Click(object sender, System.EventArgs e)
		{
			this.play(quote(this.dvdTargetBox.Text));
		}

		/// <summary>
		/// the audio streams of the DVD are chosen on the sound tab
		/// </summary>
		private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			this.tabControl1.SelectedTab = this.SoundTab;
		}

		// DVD (local files)
		private void button15_Click(object sender, System.EventArgs e)
		{
			if (this.dvdFolderDialog.ShowDialog(this) == DialogResult.OK) {
				this.dvdFolderSource.Text = this.dvdFolderDialog.SelectedPath;
				this.scanAudioStreams();
			}
		}

		private void button11_Click(object sender, System.EventArgs e)
		{
			this.dvdFolderTargetDialog.ShowDialog(this);
		}

		private void dvdFolderTargetDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.dvdFolderTarget.Text = this.dvdFolderTargetDialog.FileName;
		}

		private void dvdFolderPreview_Click(object sender, System.EventArgs e)
		{
			this.play(this.sourceArguments());
		}

		private void dvdFolderPostview_Click(object sender, System.EventArgs e)
		{
			this.play(quote(this.dvdFolderTarget.Text));
		}

		private void dvdFolderAdvancedButton_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			this.tabControl1.SelectedTab = this.SoundTab;
		}
		#endregion


		#region Sound tab
		/// <summary>
		/// lists the audio streams that MPlayer finds in the source; the first is checked
		/// </summary>
		private void scanAudioStreams()
		{
			// Runs MPlayer without decoding frames and makes one audioStream per ID_AUDIO_ID line,
			// with the language taken from the matching ID_AID_n_LANG line (empty when there is
			// none). For example, ID_AUDIO_ID=128 with ID_AID_128_LANG=en is listed as "Audio
			// stream 128 en". New streams copy the current resample rate and volume text. Only the
			// first stream is checked, so it is the one checkedAudio puts into the target. With no
			// streams, no index gets selected to raise the event, so the handler is called
			// directly to disable the sound boxes.
			this.audioStreams.Clear();
			this.soundSelectAudioListBox.Items.Clear();
			string output = this.identify(" -frames 0");
			foreach (Match m in Regex.Matches(output, @"^ID_AUDIO_ID=(\d+)", RegexOptions.Multiline)) {
				audioStream stream = new audioStream();
				stream.id = int.Parse(m.Groups[1].Value);
				stream.comments = Regex.Match(output, "^ID_AID_" + stream.id + @"_LANG=(\S+)", RegexOptions.Multiline).Groups[1].Value;
				stream.resampleRate = this.lameHzBox.Text;
				stream.volume = this.soundVolume.Text;
				this.audioStreams.Add(stream);
				this.soundSelectAudioListBox.Items.Add("Audio stream " + stream.id + " " + stream.comments, this.audioStreams.Count == 1);
			}
			if (this.audioStreams.Count > 0) {
				this.soundSelectAudioListBox.SelectedIndex = 0;
			} else {
				this.soundSelectAudioListBox_SelectedIndexChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Relies on audioStreams and the list box holding the same order; returns null when
		/// nothing is selected.
		/// </summary>
		private audioStream currentAudio()
		{
			int index = this.soundSelectAudioListBox.SelectedIndex;
			return index < 0 ? null : (audioStream)this.audioStreams[index];
		}

		/// <summary>
		/// shows the settings of the selected stream
		/// </summary>
		private void soundSelectAudioListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The encoder is read into a local first, because the assignments below raise the
			// controls' change handlers, which write the same values back into this stream.
			audioStream stream = this.currentAudio();
			this.SoundEncBox.Enabled = stream != null;
			this.soundGeneralBox.Enabled = stream != null;
			if (stream == null) {
				return;
			}
			audioEncoder encoder = stream.encoder;
			this.mp3SoundButton.Checked = encoder == audioEncoder.mp3lame;
			this.soundFfmpegButton.Checked = encoder == audioEncoder.lavc;
			this.soundVorbisButton.Checked = encoder == audioEncoder.vorbis;
			this.copySoundButton.Checked = encoder == audioEncoder.copy;
			this.soundExtractRawButton.Checked = encoder == audioEncoder.extractRaw;
			this.soundPcmButton.Checked = encoder == audioEncoder.extractWav;
			this.lameBitrate.Text = stream.encoderSettingLame1;
			this.soundFfmpegCodec.Text = stream.encoderSettingFFmpeg1;
			this.soundFfmpegBitrate.Text = stream.encoderSettingFFmpeg2;
			this.SoundVorbisQualilty.Text = stream.encoderSettingVorbis1;
			this.lameResampleBox.Checked = stream.resample;
			this.lameHzBox.Text = stream.resampleRate;
			this.soundVolumeButton.Checked = stream.changeVol;
			this.soundVolume.Text = stream.volume;
			this.showSoundOptions(encoder);
		}

		/// <summary>
		/// stores the chosen encoder in the selected stream and shows its options
		/// </summary>
		private void setAudioEncoder(RadioButton button, audioEncoder encoder)
		{
			// Reacts only when the button becomes checked. The previous radio button's unchecking
			// raises the event too and is ignored.
			if (button.Checked) {
				if (this.currentAudio() != null) {
					this.currentAudio().encoder = encoder;
				}
				this.showSoundOptions(encoder);
			}
		}

		private void showSoundOptions(audioEncoder encoder)
		{
			// Afterwards exactly one of the six boxes is visible; copy shows the empty box.
			// Extraction shows the directory box for a directory source, else the single-file box.
			// It loads the stream's raw or wav name and suffix, so each extraction kind keeps its
			// own names.
			GroupBox shown = this.soundEmptyBox;
			if (encoder == audioEncoder.mp3lame) {
				shown = this.lameBox;
			} else if (encoder == audioEncoder.lavc) {
				shown = this.soundFfmpegBox;
			} else if (encoder == audioEncoder.vorbis) {
				shown = this.soundVorbisBox;
			} else if (encoder == audioEncoder.extractRaw || encoder == audioEncoder.extractWav) {
				shown = this.dirSourceButton.Checked ? this.soundDirExtract : this.soundPcmBox;
				audioStream stream = this.currentAudio();
				if (stream != null) {
					bool raw = encoder == audioEncoder.extractRaw;
					this.soundPcmTarget.Text = raw ? stream.encoderSettingExRaw1 : stream.encoderSettingExWav1;
					this.soundDirExtractTarget.Text = raw ? stream.encoderSettingExRaw2 : stream.encoderSettingExWav2;
				}
			}
			foreach (GroupBox box in new GroupBox[] { this.lameBox, this.soundFfmpegBox, this.soundVorbisBox, this.soundEmptyBox, this.soundPcmBox, this.soundDirExtract }) {
				box.Visible = box == shown;
			}
		}

		private void mp3SoundButton_CheckedChanged(object sender, System.EventArgs e)
		{
			this.setAudioEncoder(this.mp3SoundButton, audioEncoder.mp3lame);
		}

		private void soundFfmpegButton_CheckedChanged(object sender, System.EventArgs e)
		{
			this.setAudioEncoder(this.soundFfmpegButton, audioEncoder.lavc);
		}

		private void soundVorbisButton_CheckedChanged(object sender, System.EventArgs e)
		{
			this.setAudioEncoder(this.soundVorbisButton, audioEncoder.vorbis);
		}

		private void copySoundButton_CheckedChanged(object sender, System.EventArgs e)
		{
			this.setAudioEncoder(this.copySoundButton, audioEncoder.copy);
		}

		private void soundExtractRawButton_CheckedChanged(object sender, System.EventArgs e)
		{
			this.setAudioEncoder(this.soundExtractRawButton, audioEncoder.extractRaw);
		}

		private void soundPcmButton_CheckedChanged(object sender, System.EventArgs e)
		{
			this.setAudioEncoder(this.soundPcmButton, audioEncoder.extractWav);
		}

		/// <summary>
		/// Each settings box writes only into the selected stream, so every stream keeps its own
		/// values. With nothing selected, edits are not stored anywhere.
		/// </summary>
		private void lameBitrate_TextChanged(object sender, System.EventArgs e)
		{
			if (this.currentAudio() != null) {
				this.currentAudio().encoderSettingLame1 = this.lameBitrate.Text;
			}
		}

		private void soundFfmpegCodec_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.currentAudio() != null) {
				this.currentAudio().encoderSettingFFmpeg1 = this.soundFfmpegCodec.Text;
			}
		}

		private void soundFfmpegBitrate_TextChanged(object sender, System.EventArgs e)
		{
			if (this.currentAudio() != null) {
				this.currentAudio().encoderSettingFFmpeg2 = this.soundFfmpegBitrate.Text;
			}
		}

		private void SoundVorbisQualilty_TextChanged(object sender, System.EventArgs e)
		{
			if (this.currentAudio() != null) {
				this.currentAudio().encoderSettingVorbis1 = this.SoundVorbisQualilty.Text;
			}
		}

		/// <summary>
		/// target file of the extracted stream (single source)
		/// </summary>
		private void soundPcmTarget_TextChanged(object sender, System.EventArgs e)
		{
			// Stores the name into the field of the stream's current extraction kind; with any
			// other encoder the edit is not stored.
			audioStream stream = this.currentAudio();
			if (stream != null && stream.encoder == audioEncoder.extractRaw) {
				stream.encoderSettingExRaw1 = this.soundPcmTarget.Text;
			} else if (stream != null && stream.encoder == audioEncoder.extractWav) {
				stream.encoderSettingExWav1 = this.soundPcmTarget.Text;
			}
		}

		/// <summary>
		/// suffix of the extracted streams (directory source)
		/// </summary>
		private void soundDirExtractTarget_TextChanged(object sender, System.EventArgs e)
		{
			audioStream stream = this.currentAudio();
			if (stream != null && stream.encoder == audioEncoder.extractRaw) {
				stream.encoderSettingExRaw2 = this.soundDirExtractTarget.Text;
			} else if (stream != null && stream.encoder == audioEncoder.extractWav) {
				stream.encoderSettingExWav2 = this.soundDirExtractTarget.Text;
			}
		}

		private void soundPcmTargetChooser_Click(object sender, System.EventArgs e)
		{
			this.soundPcmTargetDialog.ShowDialog(this);
		}

		private void soundPcmTargetDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.soundPcmTarget.Text = this.soundPcmTargetDialog.FileName;
		}

		/// <summary>
		/// Resample rate and volume are kept per stream. audioOptions applies them to encoded or
		/// copied audio, not to extractions.
		/// </summary>
		private void lameResampleBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.currentAudio() != null) {
				this.currentAudio().resample = this.lameResampleBox.Checked;
			}
		}

		private void lameHzBox_TextChanged(object sender, System.EventArgs e)
		{
			if (this.currentAudio() != null) {
				this.currentAudio().resampleRate = this.lameHzBox.Text;
			}
		}

		private void soundVolumeButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.currentAudio() != null) {
				this.currentAudio().changeVol = this.soundVolumeButton.Checked;
			}
		}

		private void soundVolume_TextChanged(object sender, System.EventArgs e)
		{
			if (this.currentAudio() != null) {
				this.currentAudio().volume = this.soundVolume.Text;
			}
		}

		/// <summary>
		/// plays the source with the selected audio stream
		/// </summary>
		private void button4_Click_1(object sender, System.EventArgs e)
		{
			if (this.currentAudio() != null) {
				this.play(this.sourceArguments() + " -aid " + this.currentAudio().id);
			}
		}

		/// <summary>
		/// extracts the selected stream of the source now, beside the target as Encode does
		/// </summary>
		private void button10_Click(object sender, System.EventArgs e)
		{
			// Needs a selected stream, a source and a target. The single-source file name is
			// placed in the target's folder by besideTarget and runs through startJobs like
			// Encode. Any encoder other than raw takes the wav name and a pcm dump in extractJob.
			audioStream stream = this.currentAudio();
			string target = this.targetBox().Text.Trim();
			if (stream == null || this.sourceArguments() == null || target == "") {
				MessageBox.Show(this, "Please choose the source and the target first.", "GalnoDex", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			JobQueue jobs = new JobQueue();
			string file = stream.encoder == audioEncoder.extractRaw ? stream.encoderSettingExRaw1 : stream.encoderSettingExWav1;
			jobs.Enqueue(this.extractJob(stream, this.sourceArguments(), besideTarget(target, file)));
			this.startJobs(jobs);
		}

		private void SoundTab_Click(object sender, System.EventArgs e)
		{
		}

		private void SoundTabNext_Click(object sender, System.EventArgs e)
		{
			this.tabControl1.SelectedTab = this.EncodingTab;
		}
		#endregion


		#region Video tab
		private void videoUseLavc_CheckedChanged(object sender, System.EventArgs e)
		{
			// Switching the encoder also reloads use2pass from that page's pass buttons, so the
			// pass count follows the page now shown. The copy encoder always uses one pass.
			if (this.videoUseLavc.Checked) {
				this.choosenVideoEncoder = this.ffmpegVideo;
				this.use2pass = this.videoFfmpeg2Pass.Checked;
				this.choosenVideoEncoder.syncGui();
				this.libavBox.Show();
			} else {
				this.libavBox.Hide();
			}
		}

		private void videoUseXvid_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.videoUseXvid.Checked) {
				this.choosenVideoEncoder = this.xvidVideo;
				this.use2pass = this.videoXvid2pass.Checked;
				this.choosenVideoEncoder.syncGui();
				this.videoXvidBox.Show();
			} else {
				this.videoXvidBox.Hide();
			}
		}

		private void videoCopySource_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.videoCopySource.Checked) {
				this.choosenVideoEncoder = new CopyVideoEncoder();
				this.use2pass = false;
				this.videoEmptyBox.Show();
			} else {
				this.videoEmptyBox.Hide();
			}
		}

		private void videoFfmpeg2Pass_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.videoFfmpeg2Pass.Checked) {
				this.use2pass = true;
				this.videoFfmpegTurbo.Enabled = true;
				this.videoFfmpegBitrate.Enabled = true;
				this.linkLabel2.Enabled = true;
				this.videoFfmpegVqscale.Enabled = false;
				this.videoFfmpegVqscaleTextBox.Enabled = false;
			}
		}

		private void videoFfmpegSinglePass_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.videoFfmpegSinglePass.Checked) {
				this.use2pass = false;
				this.videoFfmpegTurbo.Enabled = false;
				this.videoFfmpegBitrate.Enabled = true;
				this.linkLabel2.Enabled = true;
				this.videoFfmpegVqscale.Enabled = false;
				this.videoFfmpegVqscaleTextBox.Enabled = false;
			}
		}

		private void videoFfmpegTurbo_CheckedChanged(object sender, System.EventArgs e)
		{
			this.ffmpegVideo.turbo = this.videoFfmpegTurbo.Checked ? 1 : 0;
		}

		private void videoFfmpegBitrate_TextChanged(object sender, System.EventArgs e)
		{
			// Int16.Parse rejects empty text, non-digits and values above 32767. In that case
			// setBitrate is not called and the encoder keeps its previous bitrate.
			try {
				this.ffmpegVideo.setBitrate(Int16.Parse(this.videoFfmpegBitrate.Text), false);
			} catch (Exception ex) {
				ex.Equals(ex);
			}
		}

		private void videoFfmpegCodec_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The type check skips a null selection and any item that is not a videoCodecs value.
			if (this.videoFfmpegCodec.SelectedItem is videoCodecs) {
				this.ffmpegVideo.chooseCodec((videoCodecs)this.videoFfmpegCodec.SelectedItem);
			}
		}

		private void videoFfmpegHqsel_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.ffmpegVideo.mbd = this.videoFfmpegHqsel.SelectedIndex;
		}

		private void videoFfmpegIl_CheckedChanged(object sender, System.EventArgs e)
		{
			this.ffmpegVideo.ilme = this.videoFfmpegIl.Checked ? 1 : 0;
			// Interlaced motion estimation and interlaced DCT are switched together: both 1 or
			// both 0.
			this.ffmpegVideo.ildct = this.ffmpegVideo.ilme;
		}

		private void videoFfmpeg4mv_CheckedChanged(object sender, System.EventArgs e)
		{
			this.ffmpegVideo.v4mv = this.videoFfmpeg4mv.Checked ? 1 : 0;
		}

		private void videoXvid2pass_CheckedChanged(object sender, System.EventArgs e)
		{
			// Each Xvid pass button sets use2pass when it changes. Switching fires both handlers,
			// and both give the same value.
			this.use2pass = this.videoXvid2pass.Checked;
		}

		private void videoXvidSinglepass_CheckedChanged(object sender, System.EventArgs e)
		{
			this.use2pass = !this.videoXvidSinglepass.Checked;
		}

		/// <summary>
		/// bitrate calculators of the ffmpeg and the xvid page
		/// </summary>
		private void linkLabel2_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			this.linkLabel4_LinkClicked(sender, e);
		}

		private void linkLabel3_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			this.linkLabel4_LinkClicked(sender, e);
		}

		/// <summary>
		/// bitrate of the audio that goes into the target: 0 without sound or when it is extracted
		/// </summary>
		private string audioBitrateText()
		{
			// Reads the first checked stream, not the selected one. Copy, vorbis, extraction and
			// no stream all give "0", and the text is returned as typed.
			audioStream stream = this.checkedAudio();
			if (stream != null && stream.encoder == audioEncoder.mp3lame) {
				return stream.encoderSettingLame1;
			}
			if (stream != null && stream.encoder == audioEncoder.lavc) {
				return stream.encoderSettingFFmpeg2;
			}
			return "0";
		}

		private void button6_Click_1(object sender, System.EventArgs e)
		{
			this.tabControl1.SelectedTab = this.FiltersTab;
		}
		#endregion


		#region Filters tab
		/// <summary>
		/// the -vf chain: deinterlacing, crop, scale
		/// </summary>
		private string videoFilters()
		{
			string filters = "";
			if (this.deintCheckBox.Checked) {
				// Every enabled filter is added with a leading comma, which is cut at the end.
				// Deinterlace index 1, crop 640/352/0/64 and scale 512/288 give " -vf
				// filmdint,crop=640:352:0:64,scale=512:288". An unselected chooser (-1) falls back
				// to pp=lb.
				filters += "," + new string[] { "pp=lb", "filmdint", "field" }[Math.Max(0, this.vfDeintChooser.SelectedIndex)];
			}
			if (this.cropCheckBox.Checked) {
				filters += ",crop=" + this.cropWidth.Text + ":" + this.cropHeight.Text + ":" + this.cropLeft.Text + ":" + this.cropTop.Text;
			}
			if (this.scaleCheckBox.Checked) {
				filters += ",scale=" + this.scaleWidth.Text + ":" + this.scaleHeight.Text;
			}
			return filters == "" ? "" : " -vf " + filters.Substring(1);
		}

		/// <summary>
		/// the step of the scale buttons: the chosen alignment, else 2
		/// </summary>
		private int alignment()
		{
			// int.Parse throws when the chooser text is not a number.
			return this.vfAlignCheck.Checked ? int.Parse(this.vfAlignChooser.Text) : 2;
		}

		private void vfAlignCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			this.vfAlignChooser.Enabled = this.vfAlignCheck.Checked;
		}

		private static void addToBox(TextBox box, int value)
		{
			int number;
			// Unparsable text counts as 0, and the result never drops below 0. For example, "10"
			// with -16 gives "0", and "abc" with 2 gives "2".
			int.TryParse(box.Text, out number);
			box.Text = Math.Max(0, number + value).ToString();
		}

		/// <summary>
		/// the crop buttons change the size by 2 and keep the crop centred
		/// </summary>
		private void vfCropIncWidth_Click(object sender, System.EventArgs e)
		{
			// Width grows by 2 while left moves back by 1, gaining one pixel on each side. At left
			// 0 the clamp keeps left at 0, so the crop grows only to the right.
			addToBox(this.cropWidth, 2);
			addToBox(this.cropLeft, -1);
		}

		private void vfCropDecWidth_Click(object sender, System.EventArgs e)
		{
			addToBox(this.cropWidth, -2);
			addToBox(this.cropLeft, 1);
		}

		private void vfCropIncHeight_Click(object sender, System.EventArgs e)
		{
			addToBox(this.cropHeight, 2);
			addToBox(this.cropTop, -1);
		}

		private void vfCropDecHeight_Click(object sender, System.EventArgs e)
		{
			addToBox(this.cropHeight, -2);
			addToBox(this.cropTop, 1);
		}

		private void vfScaleGrow_Click(object sender, System.EventArgs e)
		{
			// Scale width moves by one alignment step, then the height is recomputed to keep the
			// aspect.
			addToBox(this.scaleWidth, this.alignment());
			this.vfAutoHeight_Click(sender, e);
		}

		private void vfScaleShrink_Click(object sender, System.EventArgs e)
		{
			addToBox(this.scaleWidth, -this.alignment());
			this.vfAutoHeight_Click(sender, e);
		}

		/// <summary>
		/// the height that keeps the aspect of the (cropped) source at the chosen width
		/// </summary>
		private void vfAutoHeight_Click(object sender, System.EventArgs e)
		{
			// Takes the aspect from the crop boxes when cropping, else from MPlayer's reported
			// size. The height is rounded to a multiple of the alignment: 720x576 at width 704
			// with alignment 2 gives 704*576/720 = 563.2, /2 = 281.6, which rounds to 282, so the
			// height is 564. An unknown size leaves the height unchanged.
			int width, height, scaleWidth;
			if (this.cropCheckBox.Checked) {
				int.TryParse(this.cropWidth.Text, out width);
				int.TryParse(this.cropHeight.Text, out height);
			} else {
				// Width and height must be reported on consecutive lines. When they are not found,
				// identifySource gives "", which TryParse turns into 0.
				string[] size = this.identifySource(" -frames 0", @"^ID_VIDEO_WIDTH=(\d+)\s+ID_VIDEO_HEIGHT=(\d+)");
				int.TryParse(size[0], out width);
				int.TryParse(size[1], out height);
			}
			int.TryParse(this.scaleWidth.Text, out scaleWidth);
			if (width > 0 && height > 0) {
				int align = this.alignment();
				this.scaleHeight.Text = ((int)Math.Round((double)scaleWidth * height / width / align) * align).ToString();
			}
		}

		/// <summary>
		/// the size of the source
		/// </summary>
		private void vfGetScale_Click(object sender, System.EventArgs e)
		{
			string[] size = this.identifySource(" -frames 0", @"^ID_VIDEO_WIDTH=(\d+)\s+ID_VIDEO_HEIGHT=(\d+)");
			// Fills the boxes only when MPlayer reported a width.
			if (size[0] != "") {
				this.scaleWidth.Text = size[0];
				this.scaleHeight.Text = size[1];
			}
		}

		/// <summary>
		/// the black borders that the cropdetect filter finds in the first seconds of the source
		/// </summary>
		private void vfDetectBordersBt_Click(object sender, System.EventArgs e)
		{
			// Runs 100 frames through cropdetect without sound. identifySource keeps the last
			// crop=w:h:x:y line, so the suggestion from the latest frame read is used.
			string[] crop = this.identifySource(" -vf cropdetect -frames 100 -benchmark -nosound", @"crop=(\d+):(\d+):(\d+):(\d+)\)?\.?\s*$");
			if (crop[0] != "") {
				this.cropWidth.Text = crop[0];
				this.cropHeight.Text = crop[1];
				this.cropLeft.Text = crop[2];
				this.cropTop.Text = crop[3];
				this.cropCheckBox.Checked = true;
			}
		}

		private void vfPreviewButton_Click(object sender, System.EventArgs e)
		{
			this.play(this.sourceArguments() + this.videoFilters());
		}

		private void VfNext_Click(object sender, System.EventArgs e)
		{
			this.tabControl1.SelectedTab = this.EncodeTab;
		}
		#endregion


		#region Encode tab
		/// <summary>
		/// Encode: runs the MEncoder command lines one after the other; pressed again, stops them
		/// </summary>
		private void button3_Click(object sender, System.EventArgs e)
		{
			// Any live Thread in allThreads means a run is going, so the button stops it instead
			// of starting another. Players are Processes and are not counted.
			for (int i = 0; i < this.allThreads.Count; i++) {
				if (this.allThreads[i] is Thread && ((Thread)this.allThreads[i]).IsAlive) {
					this.stopJobs();
					return;
				}
			}
			JobQueue jobs = new JobQueue();
			string error = this.buildJobs(jobs);
			if (error != null) {
				this.encodeStatusLabel.Text = error;
				MessageBox.Show(this, error, "GalnoDex", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			this.startJobs(jobs);
		}

		/// <summary>
		/// Export Script: writes the same command lines into a script beside the target
		/// </summary>
		private void button5_Click(object sender, System.EventArgs e)
		{
			JobQueue jobs = new JobQueue();
			string error = this.buildJobs(jobs);
			if (error != null) {
				this.ScriptOutputLabel.Text = error;
				return;
			}
			// The platform alone picks shell or batch syntax and line ends. The program path is
			// quoted when it has a space; arguments are copied as built.
			bool unix = Environment.OSVersion.Platform == PlatformID.Unix;
			StringBuilder script = new StringBuilder(unix ? "#!/bin/sh\n" : "@echo off\r\n");
			string target = null;
			foreach (scriptElement job in jobs) {
				string program = job.elemProc.StartInfo.FileName;
				script.Append((program.IndexOf(' ') >= 0 ? quote(program) : program) + " " + job.elemProc.StartInfo.Arguments + (unix ? "\n" : "\r\n"));
				if (target == null) {
					target = job.elemName;
				}
			}
			// The script is named after the first job's target, so film.avi gives film.sh. When an
			// audio extraction comes first, the extracted file names the script. buildJobs always
			// enqueues at least one job, so target is set.
			string scriptFile = Path.ChangeExtension(target, unix ? ".sh" : ".bat");
			try {
				File.WriteAllText(scriptFile, script.ToString());
				this.ScriptOutputLabel.Text = "Script written to " + scriptFile;
			} catch (Exception ex) {
				this.ScriptOutputLabel.Text = ex.Message;
			}
		}

		/// <summary>
		/// the MEncoder source arguments of the chosen source type, null when none is given
		/// </summary>
		private string sourceArguments()
		{
			string chapters = "";
			if (this.dvdSourceButton.Checked || this.dvdFilesSourceButton.Checked) {
				TextBox chapterBox = this.dvdSourceButton.Checked ? this.DvdChaptersTextBox : this.LocalDvdSelectChaptersTextBox;
				chapters = this.selectChapters && chapterBox.Text.Trim() != "" ? " -chapter " + chapterBox.Text.Trim() : "";
			}
			if (this.dvdSourceButton.Checked) {
				return "dvd://" + this.dvdTitleBox.Value + chapters;
			}
			if (this.dvdFilesSourceButton.Checked) {
				return Directory.Exists(this.dvdFolderSource.Text) ? "dvd://" + this.dvdFolderTitle.Value + " -dvd-device " + quote(this.dvdFolderSource.Text) + chapters : null;
			}
			if (this.dirSourceButton.Checked) {
				string[] files = Directory.Exists(this.mfSourceBox.Text) ? Directory.GetFiles(this.mfSourceBox.Text) : new string[0];
				Array.Sort(files);
				return files.Length > 0 ? quote(files[0]) : null;
			}
			return this.sourcePath.Text.Trim() != "" ? quote(this.sourcePath.Text.Trim()) : null;
		}

		/// <summary>
		/// Puts the command lines of the job into jobs: per source file an audio extraction if
		/// chosen, then one MEncoder run per pass. Returns a message when a file is missing.
		/// </summary>
		private string buildJobs(JobQueue jobs)
		{
			// A directory source pairs each file, sorted by name, with a target of the same base
			// name plus the suffix in the target folder, so a.vob with _enc.avi gives a_enc.avi.
			// Other sources give a single pair.
			ArrayList sources = new ArrayList();
			ArrayList targets = new ArrayList();
			if (this.dirSourceButton.Checked) {
				if (!Directory.Exists(this.mfSourceBox.Text)) {
					return "Please choose the source directory.";
				}
				if (this.mfTargetBox.Text.Trim() == "") {
					return "Please choose the target directory.";
				}
				string[] files = Directory.GetFiles(this.mfSourceBox.Text);
				Array.Sort(files);
				foreach (string file in files) {
					sources.Add(quote(file));
					targets.Add(Path.Combine(this.mfTargetBox.Text.Trim(), Path.GetFileNameWithoutExtension(file) + this.mfSuffixBox.Text));
				}
			} else {
				TextBox target = this.targetBox();
				if (this.sourceArguments() == null) {
					return "Please choose the source first.";
				}
				if (target.Text.Trim() == "") {
					return "Please choose the target file.";
				}
				sources.Add(this.sourceArguments());
				targets.Add(target.Text.Trim());
			}
			// Reached only for a directory without files.
			if (sources.Count == 0) {
				return "The source directory holds no files.";
			}
			// AVI adds no -of option.
			string format = this.FormatMpegButton.Checked ? " -of mpeg" : (this.FormatOggButton.Checked ? " -of lavf -lavfopts format=ogg" : "");
			string fourCC = this.changeFourCC ? " -ffourcc " + this.FourCCComboBox.Text : "";
			// Pass 0 marks a single run. Passes 1 and 2 also get a -passlogfile named after the
			// target, so both runs of one file share it.
			int[] passes = this.use2pass ? new int[] { 1, 2 } : new int[] { 0 };
			for (int i = 0; i < sources.Count; i++) {
				string source = (string)sources[i];
				string target = (string)targets[i];
				string lavcAudio;
				// May enqueue an extraction job before this file's video runs, and returns
				// libavcodec audio options through lavcAudio.
				string audio = this.audioOptions(jobs, source, target, out lavcAudio);
				foreach (int pass in passes) {
					string video = this.choosenVideoEncoder.getEncodingString(pass);
					// For example, "-lavcopts vcodec=mpeg4" with "acodec=mp2:abitrate=128" becomes
					// "-lavcopts acodec=mp2:abitrate=128:vcodec=mpeg4". A video string without
					// -lavcopts gets its own.
					if (lavcAudio != null) {
						// audio and video of libavcodec share one -lavcopts
						video = video.IndexOf("-lavcopts ") >= 0 ? video.Replace("-lavcopts ", "-lavcopts " + lavcAudio + ":") : video + " -lavcopts " + lavcAudio;
					}
					string arguments = source + " -o " + quote(target) + format + audio + " " + video + this.videoFilters() + fourCC;
					if (pass > 0) {
						arguments += " -passlogfile " + quote(target + ".log");
					}
					// Only video runs are marked with progress. runJobs counts just those in its
					// total, and labels extraction jobs "(audio)".
					scriptElement job = newJob(GalnoDexSettingsControl.MEncoderPath, arguments, target);
					job.progress = true;
					jobs.EnqueueWithProgress(job);
				}
			}
			return null;
		}

		/// <summary>
		/// the target file box of the chosen single source
		/// </summary>
		private TextBox targetBox()
		{
			// The single-file box is also the fallback for a directory source, which the extract
			// button uses.
			return this.dvdSourceButton.Checked ? this.dvdTargetBox : (this.dvdFilesSourceButton.Checked ? this.dvdFolderTarget : this.targetPath);
		}

		/// <summary>
		/// a file name without a folder goes into the folder of the target
		/// </summary>
		private static string besideTarget(string target, string file)
		{
			// GetFullPath resolves a relative target against the current directory first.
			// Path.Combine keeps a rooted file as it is, so D:\out\film.avi with audio.wav gives
			// D:\out\audio.wav.
			return Path.Combine(Path.GetDirectoryName(Path.GetFullPath(target)), file);
		}

		/// <summary>
		/// the first checked audio stream, which goes into the target; null for no sound
		/// </summary>
		private audioStream checkedAudio()
		{
			// Only the lowest checked index counts; any other checked streams are ignored.
			if (this.soundSelectAudioListBox.CheckedIndices.Count == 0) {
				return null;
			}
			return (audioStream)this.audioStreams[this.soundSelectAudioListBox.CheckedIndices[0]];
		}

		/// <summary>
		/// the MEncoder audio options; an extraction job is put into jobs when one is chosen
		/// </summary>
		private string audioOptions(JobQueue jobs, string source, string target, out string lavcAudio)
		{
			lavcAudio = null;
			audioStream stream = this.checkedAudio();
			if (stream == null) {
				return " -nosound";
			}
			string options;
			switch (stream.encoder) {
				case audioEncoder.mp3lame:
					// For stream 1 at 192, mp3 gives " -aid 1 -oac mp3lame -lameopts cbr:br=192"
					// at constant bitrate.
					options = " -oac mp3lame -lameopts cbr:br=" + stream.encoderSettingLame1;
					break;
				case audioEncoder.lavc:
					options = " -oac lavc";
					lavcAudio = "acodec=" + stream.encoderSettingFFmpeg1 + ":abitrate=" + stream.encoderSettingFFmpeg2;
					break;
				// Vorbis passes only the codec name through lavcAudio.
				case audioEncoder.vorbis:
					options = " -oac lavc";
					lavcAudio = "acodec=libvorbis";
					break;
				case audioEncoder.copy:
					options = " -oac copy";
					break;
				case audioEncoder.extractRaw:
				case audioEncoder.extractWav:
					bool raw = stream.encoder == audioEncoder.extractRaw;
					// A directory source names the file after the target's base name plus the
					// stream suffix, so a_enc.avi with .wav gives a_enc.wav beside it. The target
					// itself then gets no sound.
					string file = this.dirSourceButton.Checked ? Path.GetFileNameWithoutExtension(target) + (raw ? stream.encoderSettingExRaw2 : stream.encoderSettingExWav2) : (raw ? stream.encoderSettingExRaw1 : stream.encoderSettingExWav1);
					jobs.Enqueue(this.extractJob(stream, source, besideTarget(target, file)));
					return " -nosound";
				default:
					return " -nosound";
			}
			// Resample and volume are appended only for encoded or copied audio; every extraction
			// path has already returned.
			if (stream.resample) {
				options += " -srate " + stream.resampleRate;
			}
			if (stream.changeVol) {
				options += " -af volume=" + stream.volume;
			}
			return " -aid " + stream.id + options;
		}

		/// <summary>
		/// MPlayer writes the stream as it is (raw) or decoded into a wav file
		/// </summary>
		private scriptElement extractJob(audioStream stream, string source, string file)
		{
			// Raw dumps the stream unchanged. Otherwise video is discarded and MPlayer's pcm
			// output writes the file, its name given in the %length% form so colons are taken
			// literally: C:\a\b.wav becomes file=%10%C:\a\b.wav.
			string arguments = source + " -aid " + stream.id;
			if (stream.encoder == audioEncoder.extractRaw) {
				arguments += " -dumpaudio -dumpfile " + quote(file);
			} else {
				arguments += " -vo null -vc null -ao " + quote("pcm:fast:file=%" + file.Length + "%" + file);
			}
			return newJob(GalnoDexSettingsControl.MPlayerPath, arguments, file);
		}

		private static scriptElement newJob(string program, string arguments, string target)
		{
			scriptElement job = new scriptElement();
			job.elemName = target;
			job.elemProc = newProcess(program, arguments);
			return job;
		}

		/// <summary>
		/// Runs with no shell and no window. Standard output is redirected for runJobs and
		/// identify, so it must be read or the process can block on a full pipe.
		/// </summary>
		private static Process newProcess(string program, string arguments)
		{
			Process process = new Process();
			process.StartInfo.FileName = program;
			process.StartInfo.Arguments = arguments;
			process.StartInfo.UseShellExecute = false;
			process.StartInfo.CreateNoWindow = true;
			process.StartInfo.RedirectStandardOutput = true;
			return process;
		}

		private static string quote(string path)
		{
			return "\"" + path + "\"";
		}

		/// <summary>
		/// plays with MPlayer; the player is closed with the form
		/// </summary>
		private void play(string arguments)
		{
			// The player's output is not redirected because nothing reads it. A start failure,
			// such as a wrong MPlayer path, is shown in a message box.
			Process player = newProcess(GalnoDexSettingsControl.MPlayerPath, arguments);
			player.StartInfo.RedirectStandardOutput = false;
			try {
				player.Start();
				this.allThreads.Add(player);
			} catch (Exception ex) {
				MessageBox.Show(this, ex.Message, "GalnoDex");
			}
		}

		/// <summary>
		/// runs MPlayer on the source and returns what it prints
		/// </summary>
		private string identify(string options)
		{
			// Runs synchronously on the calling thread and reads all output before WaitForExit.
			// Carriage returns become newlines so Multiline ^ and $ also match lines ended only by
			// \r. A missing source or a start failure gives "", and the failure's message goes to
			// encodeStatusLabel.
			string source = this.sourceArguments();
			if (source == null) {
				return "";
			}
			try {
				Process identify = newProcess(GalnoDexSettingsControl.MPlayerPath, "-identify -vo null -ao null" + options + " " + source);
				identify.Start();
				string output = identify.StandardOutput.ReadToEnd().Replace('\r', '\n');
				identify.WaitForExit();
				return output;
			} catch (Exception ex) {
				this.encodeStatusLabel.Text = ex.Message;
				return "";
			}
		}

		/// <summary>
		/// the groups of the last match of pattern in what MPlayer prints about the source
		/// </summary>
		private string[] identifySource(string options, string pattern)
		{
			// Always returns four strings, and only the last match counts. Groups the pattern
			// lacks, or an output with no match, stay "".
			MatchCollection matches = Regex.Matches(this.identify(options), pattern, RegexOptions.Multiline);
			string[] groups = new string[] { "", "", "", "" };
			if (matches.Count > 0) {
				Match last = matches[matches.Count - 1];
				for (int i = 1; i < last.Groups.Count && i <= 4; i++) {
					groups[i - 1] = last.Groups[i].Value;
				}
			}
			return groups;
		}

		private void startJobs(JobQueue jobs)
		{
			// Index 0, 1 or 2 maps to BelowNormal, Normal or AboveNormal, and no selection (-1)
			// gives BelowNormal. The options are read here on the UI thread and passed in, so the
			// worker never reads controls.
			ProcessPriorityClass[] priorities = { ProcessPriorityClass.BelowNormal, ProcessPriorityClass.Normal, ProcessPriorityClass.AboveNormal };
			ProcessPriorityClass priority = priorities[Math.Max(0, this.MEncoderThisJobPriority.SelectedIndex)];
			bool shutdown = this.DoShutdownThisJobBox.Checked;
			this.progressBar1.Value = 0;
			this.totalProgressBar.Value = 0;
			this.button3.Text = "Stop";
			Thread worker = new Thread(delegate() { this.runJobs(jobs, priority, shutdown); });
			// A background thread does not keep the application running after the form closes.
			worker.IsBackground = true;
			this.allThreads.Add(worker);
			worker.Start();
		}

		/// <summary>
		/// runs the jobs one after the other; MEncoder's "(NN%)" moves the progress bars
		/// </summary>
		private void runJobs(JobQueue jobs, ProcessPriorityClass priority, bool shutdown)
		{
			// total is at least 1 so showProgress never divides by zero. done counts finished
			// video runs only.
			int total = Math.Max(1, jobs.getProgressElem());
			int done = 0;
			string status = "Stopped";
			try {
				while (jobs.Count > 0) {
					scriptElement job = (scriptElement)jobs.Dequeue();
					string name = Path.GetFileName(job.elemName) + (job.progress ? "" : " (audio)");
					this.showProgress(done, total, 0, name);
					this.running = job.elemProc;
					this.allThreads.Add(this.running);
					this.running.Start();
					try {
						// A failure to set the priority is ignored and the job keeps running.
						this.running.PriorityClass = priority;
					} catch (Exception ex) {
						ex.Equals(ex);
					}
					string line;
					// ReadLine also ends lines at \r, so MEncoder's status line "Pos: 12.3s 300f (
					// 7%)" yields 7. Extraction output is read too, and discarded.
					while ((line = this.running.StandardOutput.ReadLine()) != null) {
						Match percent = Regex.Match(line, @"\(\s*(\d+)%\)");
						if (job.progress && percent.Success) {
							this.showProgress(done, total, Math.Min(100, int.Parse(percent.Groups[1].Value)), name);
						}
					}
					this.running.WaitForExit();
					// The first nonzero exit code stops the queue and leaves later jobs unstarted.
					// finally still passes the message to the label.
					if (this.running.ExitCode != 0) {
						status = Path.GetFileName(job.elemProc.StartInfo.FileName) + " failed (exit code " + this.running.ExitCode + ") on " + name;
						return;
					}
					if (job.progress) {
						done++;
					}
				}
				status = "Done";
				this.showProgress(total, total, 100, "");
				if (shutdown) {
					// Shutdown runs only after every job exited with code 0.
					Process.Start("shutdown", Environment.OSVersion.Platform == PlatformID.Unix ? "-h now" : "-s -t 0");
				}
			} catch (ThreadAbortException) {
				status = "Stopped";
			} catch (Exception ex) {
				status = ex.Message;
			} finally {
				this.finishJobs(status);
			}
		}

		private void showProgress(int done, int total, int percent, string name)
		{
			try {
				// BeginInvoke posts to the UI thread without waiting. With 4 runs, done 1 and 50%,
				// the total bar shows (100 + 50) / 4 = 37 and the label "Job 2 of 4".
				// InvalidOperationException, raised when the form has no handle, is ignored.
				this.BeginInvoke((SingleMet)delegate {
					this.progressBar1.Value = percent;
					this.totalProgressBar.Value = Math.Min(100, (done * 100 + percent) / total);
					this.encodeStatusLabel.Text = "Job " + Math.Min(done + 1, total) + " of " + total;
					this.label18.Text = name + " " + percent + "%";
				});
			} catch (InvalidOperationException ex) {
				ex.Equals(ex);
			}
		}

		private void finishJobs(string status)
		{
			try {
				// Also turns the Stop button back into Encode, whatever the outcome.
				this.BeginInvoke((SingleMet)delegate {
					this.encodeStatusLabel.Text = status;
					this.button3.Text = "Encode";
				});
			} catch (InvalidOperationException ex) {
				ex.Equals(ex);
			}
		}

		/// <summary>
		/// stops the encoding thread and the process that runs
		/// </summary>
		private void stopJobs()
		{
			// Aborts every live thread, then kills the last started job process if it has not
			// exited.
			for (int i = 0; i < this.allThreads.Count; i++) {
				if (this.allThreads[i] is Thread && ((Thread)this.allThreads[i]).IsAlive) {
					((Thread)this.allThreads[i]).Abort();
				}
			}
			if (this.running != null && !this.running.HasExited) {
				this.running.Kill();
			}
		}
		#endregion
	}
}
