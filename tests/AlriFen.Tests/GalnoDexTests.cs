/*
 * Drives the GalnoDex Form1 through its controls the way a user would. NewForm opens a form whose
 * source is a one-second AVI and whose target sits in a fresh temporary folder; the AVI is made
 * once by ffmpeg and then cached in a static field. Tests set controls found by name and press
 * buttons. After Encode or Extract, RunJobs pumps messages until the jobs end. Exported scripts
 * are read back from the .sh file next to the target, and encoded output is checked with ffprobe.
 * AnswerNextDialog handles modal dialogs, so it must be armed before the click that opens one.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GalnoDex;
using Xunit;

namespace AlriFen.Tests
{
    /// <summary>
    /// The GalnoDex encoder form (AlriFen.Extension.Encoder): the option strings of the encoders, Encode through MEncoder
    /// and Export Script, on a one-second sample made with ffmpeg.
    /// </summary>
    public class GalnoDexTests
    {
        /// <summary>
        /// Path of the generated sample, null until Sample is first called and then shared by every
        /// test in the process.
        /// </summary>
        private static string sample;

        /// <summary>
        /// Starts the program without the shell, which means it is looked up on PATH. Only standard
        /// output is captured and returned; standard error is not redirected.
        /// </summary>
        private static string Run(string program, string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo(program, arguments);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            using (Process p = Process.Start(info))
            {
                // Reading the output to its end before WaitForExit keeps the child from blocking
                // on a full output pipe.
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }

        private static string Sample()
        {
            if (sample == null)
            {
                string file = Path.Combine(Path.GetTempPath(), "galnodex_sample.avi");
                // Builds one second of lavfi test pattern (96x64 at 10 fps) plus a sine tone, with
                // mpeg4 video and PCM audio. -y overwrites a file left from an earlier run.
                Run("ffmpeg", "-v error -y -f lavfi -i testsrc=duration=1:size=96x64:rate=10 -f lavfi -i sine=duration=1 -c:v mpeg4 -c:a pcm_s16le \"" + file + "\"");
                // The path is cached whether or not ffmpeg succeeded.
                sample = file;
            }
            return sample;
        }

        private static T Find<T>(Form form, string name) where T : Control
        {
            // Searches all nested controls and takes the first match. A missing name throws an
            // index error, and a control of another type throws a cast error.
            return (T)form.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// a form with the sample as source and a fresh target in its own folder
        /// </summary>
        private static Form1 NewForm(out string target)
        {
            // The "N" format gives 32 hex digits with no dashes, so each form writes to its own
            // folder and outputs from different tests never collide.
            string dir = Path.Combine(Path.GetTempPath(), "galnodex_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            target = Path.Combine(dir, "out.avi");
            Form1 form = new Form1();
            form.Show();
            Find<TextBox>(form, "sourcePath").Text = Sample();
            Find<TextBox>(form, "targetPath").Text = target;
            Find<TabControl>(form, "tabControl1").SelectedTab = Find<TabPage>(form, "EncodeTab");
            return form;
        }

        /// <summary>
        /// does what the user does in the dialog that opens next, from a timer of its modal loop
        /// </summary>
        private static void AnswerNextDialog(Action<Form> answer)
        {
            // A Windows Forms timer ticks on the UI thread, so it still fires inside the dialog's
            // modal loop while the caller is blocked in the call that opened the dialog.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form open in Application.OpenForms)
                {
                    if (open.Modal)
                    {
                        // The timer stops before answering, so each call answers exactly one
                        // dialog.
                        timer.Stop();
                        answer(open);
                        return;
                    }
                }
            };
            timer.Start();
        }

        [Fact]
        public void EncodersBuildTheirOptionStrings()
        {
            FFmpegVideoEncoder ffmpeg = new FFmpegVideoEncoder(null);
            // Pass 1 with the default bitrate of 1600 adds vpass=1 and turbo=1.
            Assert.Equal("-ovc lavc -lavcopts vcodec=mpeg4:vbitrate=1600:vmax_b_frames=1:mbd=2:v4mv:autoaspect:dia=2:trell:o=mpv_flags=+mv0:vpass=1:turbo=1", ffmpeg.getEncodingString(1));
            ffmpeg.useVqScale = true;
            // With useVqScale set, vqscale=2 replaces vbitrate, and pass 2 adds no pass options.
            Assert.Equal("-ovc lavc -lavcopts vcodec=mpeg4:vqscale=2:vmax_b_frames=1:mbd=2:v4mv:autoaspect:dia=2:trell:o=mpv_flags=+mv0", ffmpeg.getEncodingString(2));
            // a masking value keeps its decimal point where the culture writes a comma
            System.Globalization.CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // German formatting writes 0.1 as "0,1", which would break the option string. The
            // culture is restored in finally so later tests are unaffected.
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            ffmpeg.lumi_mask = 0.1f;
            try { Assert.Contains(":lumi_mask=0.1:", ffmpeg.getEncodingString(2)); }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
            XvidVideoEncoder xvid = new XvidVideoEncoder(null);
            xvid.gmc = 1;
            // Setting gmc to 1 adds the bare gmc flag, and pass 2 appears as pass=2.
            Assert.Equal("-ovc xvid -xvidencopts bitrate=1600:me_quality=6:nointerlacing:max_bframes=2:noqpel:gmc:nohq_ac:trellis:quant_type=mpeg:chroma_opt:vhq=1:autoaspect:pass=2", xvid.getEncodingString(2));
        }

        /// <summary>
        /// presses the button on its tab and waits until the jobs that it started have ended
        /// </summary>
        private static void RunJobs(Form1 form, string tab, string button)
        {
            Find<TabControl>(form, "tabControl1").SelectedTab = Find<TabPage>(form, tab);
            Find<Button>(form, button).PerformClick();
            // Waits up to 60 seconds. DoEvents lets the form's handlers run on this thread, and
            // the button text returning to "Encode" marks the end. If the deadline passes, the
            // status assertion below fails.
            DateTime end = DateTime.Now.AddSeconds(60);
            while (Find<Button>(form, "button3").Text != "Encode" && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.Equal("Done", Find<Label>(form, "encodeStatusLabel").Text);
        }

        [Fact]
        public void EncodeWritesAnAviWithLavcVideoAndMp3Audio()
        {
            string target;
            Form1 form = NewForm(out target);
            Find<RadioButton>(form, "videoFfmpegSinglePass").Checked = true;
            RunJobs(form, "EncodeTab", "button3");
            Assert.Equal(100, Find<ProgressBar>(form, "progressBar1").Value);
            // ffprobe prints one codec name per stream: mpeg4 for the video, then mp3 for the
            // audio.
            Assert.Equal("mpeg4\nmp3\n", Run("ffprobe", "-v error -show_entries stream=codec_name -of csv=p=0 \"" + target + "\""));
            form.Close();
        }

        [Fact]
        public void ExportScriptWritesBothX264Passes()
        {
            string target;
            Form1 form = NewForm(out target);
            Find<RadioButton>(form, "videoUseX264").Checked = true;
            // button5 exports the script, and the script takes the target's name with a .sh
            // extension.
            Find<Button>(form, "button5").PerformClick();
            string script = Path.ChangeExtension(target, ".sh");
            Assert.Equal("Script written to " + script, Find<Label>(form, "ScriptOutputLabel").Text);
            string[] lines = File.ReadAllLines(script);
            // Both passes share this command and differ only in the pass number. They use the same
            // pass log, the target path plus ".log".
            string common = "mencoder \"" + Sample() + "\" -o \"" + target + "\" -aid 1 -oac mp3lame -lameopts cbr:br=112 -ovc x264 -x264encopts bitrate=1600:keyint=600:frameref=6:bframes=4:b_adapt:b_pyramid=normal:weight_b:subq=5";
            Assert.Equal(new string[] { "#!/bin/sh",
                common + ":pass=1 -passlogfile \"" + target + ".log\"",
                common + ":pass=2 -passlogfile \"" + target + ".log\"" }, lines);
            form.Close();
        }

        [Fact]
        public void ConstantQualityIsLeftForASinglePassWithLavcAudioFiltersAndFourCC()
        {
            string target;
            Form1 form = NewForm(out target);
            Find<RadioButton>(form, "videoFfmpegUseVqscale").Checked = true;
            Find<RadioButton>(form, "videoFfmpegSinglePass").Checked = true;
            Find<RadioButton>(form, "soundFfmpegButton").Checked = true;
            Find<CheckBox>(form, "cropCheckBox").Checked = true;
            Find<TextBox>(form, "cropWidth").Text = "80";
            Find<TextBox>(form, "cropHeight").Text = "48";
            Find<CheckBox>(form, "scaleCheckBox").Checked = true;
            Find<TextBox>(form, "scaleWidth").Text = "64";
            Find<TabControl>(form, "tabControl1").SelectedTab = Find<TabPage>(form, "FiltersTab");
            Find<Button>(form, "vfAutoHeight").PerformClick();
            Find<CheckBox>(form, "FourCCCheckBox").Checked = true;
            Find<TabControl>(form, "tabControl1").SelectedTab = Find<TabPage>(form, "EncodeTab");
            Find<Button>(form, "button5").PerformClick();
            // audio and video of libavcodec share one -lavcopts; 64 * 48 / 80 gives 38.4, aligned by 16 to 32
            Assert.Equal("mencoder \"" + Sample() + "\" -o \"" + target + "\" -aid 1 -oac lavc -ovc lavc -lavcopts acodec=mp2:abitrate=112:vcodec=mpeg4:vbitrate=1600:vmax_b_frames=1:mbd=2:v4mv:autoaspect:dia=2:trell:o=mpv_flags=+mv0 -vf crop=80:48:0:0,scale=64:32 -ffourcc DIVX",
                File.ReadAllLines(Path.ChangeExtension(target, ".sh"))[1]);
            form.Close();
        }

        [Fact]
        public void ExtractNowWritesTheWavBesideTheTarget()
        {
            string target;
            Form1 form = NewForm(out target);
            Find<RadioButton>(form, "soundPcmButton").Checked = true;
            RunJobs(form, "SoundTab", "button10");
            // A canonical WAV header is 44 bytes, so a larger file holds audio samples.
            Assert.True(new FileInfo(Path.Combine(Path.GetDirectoryName(target), "audio.wav")).Length > 44);
            form.Close();
        }

        [Fact]
        public void ADirectorySourceGivesOneCommandPerFile()
        {
            string target;
            Form1 form = NewForm(out target);
            string dir = Path.GetDirectoryName(target);
            // The folder holds only a.avi and b.avi, since the target itself is never written
            // here.
            File.Copy(Sample(), Path.Combine(dir, "a.avi"));
            File.Copy(Sample(), Path.Combine(dir, "b.avi"));
            Find<RadioButton>(form, "dirSourceButton").Checked = true;
            Find<TextBox>(form, "mfSourceBox").Text = dir;
            Find<TextBox>(form, "mfTargetBox").Text = dir;
            Find<RadioButton>(form, "videoCopySource").Checked = true;
            Find<Button>(form, "button5").PerformClick();
            // The script is named after the first file. Its three lines are the shebang and one
            // command per file, with b.avi last.
            string[] lines = File.ReadAllLines(Path.Combine(dir, "a_encoded.sh"));
            Assert.Equal(3, lines.Length);
            Assert.Equal("mencoder \"" + Path.Combine(dir, "b.avi") + "\" -o \"" + Path.Combine(dir, "b_encoded.avi") + "\" -aid 1 -oac mp3lame -lameopts cbr:br=112 -ovc copy", lines[2]);
            form.Close();
        }

        [Fact]
        public void EncodeWithoutASourceIsRefused()
        {
            Form1 form = new Form1();
            form.Show();
            Find<TabControl>(form, "tabControl1").SelectedTab = Find<TabPage>(form, "EncodeTab");
            // No source is set; the dialog the click opens is closed unanswered, and the form
            // stays idle.
            AnswerNextDialog(delegate(Form box) { box.Close(); });
            Button encode = Find<Button>(form, "button3");
            encode.PerformClick();
            Assert.Equal("Please choose the source first.", Find<Label>(form, "encodeStatusLabel").Text);
            Assert.Equal("Encode", encode.Text);
            form.Close();
        }

        [Fact]
        public void BitrateCalculatorSubtractsTheChosenAudio()
        {
            string target;
            Form1 form = NewForm(out target);
            // The calculator link's handler is private; it is invoked through reflection with a
            // null sender and null arguments.
            MethodInfo calc = typeof(Form1).GetMethod("linkLabel4_LinkClicked", BindingFlags.NonPublic | BindingFlags.Instance);
            TextBox bitrate = Find<TextBox>(form, "videoX264Bitrate");
            Action<Form> pressOk = delegate(Form calculator) { ((Button)calculator.AcceptButton).PerformClick(); };
            // 700 MB on one medium for 90 minutes: 700 * 8192 / 5400 = 1061.9 kbit/s, less 112 for mp3
            AnswerNextDialog(pressOk);
            calc.Invoke(form, new object[] { null, null });
            // 1061.9 − 112 = 949.9, which is shown rounded as 950.
            Assert.Equal("950", bitrate.Text);
            // an emptied mp3 bitrate counts as no audio, and the calculator still opens
            Find<TextBox>(form, "lameBitrate").Text = "";
            AnswerNextDialog(pressOk);
            calc.Invoke(form, new object[] { null, null });
            // With no audio subtracted, 1061.9 rounds to 1062.
            Assert.Equal("1062", bitrate.Text);
            // With no audio track selected, the full 1062 is also expected.
            Find<CheckedListBox>(form, "soundSelectAudioListBox").SetItemChecked(0, false);
            AnswerNextDialog(pressOk);
            calc.Invoke(form, new object[] { null, null });
            Assert.Equal("1062", bitrate.Text);
            form.Close();
        }
    }
}
