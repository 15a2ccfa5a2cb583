/*
 * Holds the settings of one audio stream: id, codec, comments, the chosen Form1.audioEncoder,
 * per-encoder settings stored as strings with defaults, and resample and volume switches.
 * AudioEncoderInterface has only an empty constructor.
 */
namespace GalnoDex {
	public class audioStream {
		public int id;
		public string codec;
		public string comments;

		public Form1.audioEncoder encoder;

		//encoder setting or commandstrings
		public string encoderSettingLame1		= "112";
		public string encoderSettingFFmpeg1	= "mp2";
		public string encoderSettingFFmpeg2	= "112";
		public string encoderSettingVorbis1	= "1";
		public string encoderSettingExRaw1	= "audio.dump";
		public string encoderSettingExRaw2	= "_audio.dump";
		public string encoderSettingExWav1	= "audio.wav";
		public string encoderSettingExWav2	= "_audio.wav";
		public bool resample;
		public string resampleRate;
		public bool changeVol;
		public string volume;
	}

	public class AudioEncoderInterface {
		public AudioEncoderInterface() {
		}
	}
}
