/*
 * Implements the video encoder interface for stream copy. The encoding string is always "-ovc
 * copy", copy is the only codec offered and chosen, and the bitrate reads as zero. Setting a
 * bitrate, choosing a codec or syncing the GUI does nothing.
 */
using System;
using System.Collections;
using System.Windows.Forms;


namespace GalnoDex
{
	public class CopyVideoEncoder : VideoEncoderInterface
	{
		public CopyVideoEncoder()
		{		}

		/// <summary>
		/// The pass number is ignored, so every pass gets the same string.
		/// </summary>
		public String getEncodingString( int pass )
		{
			String returnValue="-ovc copy";
			return returnValue;
		}

		public int getBitrate()
		{
			int returnvalue = 0;
			return returnvalue;
		}

		public void setBitrate( int newRate , bool updateGui )
		{		}

		public ArrayList getPossibleCodecs()
		{
			ArrayList returnValue = new ArrayList();
			returnValue.Add( Form1.videoCodecs.copy );
			return returnValue;
		}

		public Form1.videoCodecs getChoosenCodec()
		{
			return Form1.videoCodecs.copy;
		}

		public void chooseCodec( Form1.videoCodecs newCodec )
		{		} 

		public void syncGui()
		{		}
	}
}
