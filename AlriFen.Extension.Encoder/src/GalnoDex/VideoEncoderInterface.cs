namespace GalnoDex {
	public interface VideoEncoderInterface {
		// string to start the encoding, pass can be 0,1,2
		string getEncodingString(int pass);

		// target bitrate for some encoders   - in kbit/s
		int getBitrate ();

		// sets the target bitrate of the encoder
		void setBitrate (int newRate, bool updateGui);

		// returns an array with all the supported codecs
		System.Collections.ArrayList getPossibleCodecs ();

		// returns the codec number
		Form1.videoCodecs getChoosenCodec ();

		// changes to another codec
		void chooseCodec (Form1.videoCodecs newCodec);

		// sync the settings in the form
		void syncGui();
	}
}
