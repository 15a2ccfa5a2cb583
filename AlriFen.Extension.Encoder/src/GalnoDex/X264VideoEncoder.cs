/*
 * Builds the x264 command-line option string from public tuning fields and a private bitrate. It
 * reports h264 as its only codec and, when asked, pushes bitrate changes back to the owning Form1
 * through syncX264Options.
 */
using System;
using System.Collections;
using System.Windows.Forms;


namespace GalnoDex
{
	public class X264VideoEncoder : VideoEncoderInterface
	{
		private Form1 Gui;
		public X264VideoEncoder( Form1 myGui )
		{
			Gui = myGui;
		}

		/// <summary>
		/// The default is 1600, and setBitrate replaces it only with positive values.
		/// </summary>
		private int bitrate = 1600;
		public int keyint = 600;
		public int frameref = 6;
		public int bframes = 4;
		/// <summary>
		/// b_adapt, b_pyramid and weight_b act as switches: any value above zero turns the option
		/// on, and zero or below turns it off.
		/// </summary>
		public int b_adapt = 1;
		public int b_pyramid = 1;
		public int weight_b = 1;
		public int subq = 5;

		public String getEncodingString( int pass )
		{
			String nReturn = "-ovc x264";
			// With defaults and pass 2: "-ovc x264 -x264encopts
			// bitrate=1600:keyint=600:frameref=6:bframes=4:b_adapt:b_pyramid=normal:weight_b:subq=5:pass=2".
			nReturn += " -x264encopts bitrate=" + bitrate;
			nReturn += ":keyint=" + keyint;
			nReturn += ":frameref=" + frameref;
			nReturn += ":bframes=" + bframes;
			if( b_adapt > 0 )
				nReturn += ":b_adapt";
			else
				nReturn += ":nob_adapt";
			if( b_pyramid > 0 )
				nReturn += ":b_pyramid=normal";
			else
				nReturn += ":b_pyramid=none";
			if( weight_b > 0 )
				nReturn += ":weight_b";
			else
				nReturn += ":noweight_b";
			nReturn += ":subq=" + subq;
			// A pass of 0 or below leaves the pass option out entirely.
			if( pass > 0 )
				nReturn += ":pass=" + pass;

			return nReturn;
		}

		public int getBitrate()
		{
			return bitrate;
		}

		public void setBitrate( int newRate , bool updateGui )
		{
			if( newRate > 0 )
				bitrate = newRate;

			// Syncing runs even when newRate was rejected, so the form is refreshed with the
			// unchanged bitrate.
			if( updateGui )
				syncGui();
		}

		public ArrayList getPossibleCodecs()
		{
			ArrayList returnValue = new ArrayList();
			returnValue.Add( Form1.videoCodecs.h264);
			return returnValue;
		}

		public Form1.videoCodecs getChoosenCodec()
		{
			return Form1.videoCodecs.h264;
		}

		/// <summary>
		/// The argument is ignored, because the chosen codec is always h264.
		/// </summary>
		public void chooseCodec( Form1.videoCodecs newCodec )
		{		}

		public void syncGui()
		{
			Gui.syncX264Options();
		}
	}
}
