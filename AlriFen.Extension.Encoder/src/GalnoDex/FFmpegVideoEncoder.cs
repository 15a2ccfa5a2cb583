using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;

namespace GalnoDex
{
    /// <summary>
    /// Holds the video settings for one encoder and turns them into the encoder's option string for
    /// each pass.
    /// </summary>
    public class FFmpegVideoEncoder : VideoEncoderInterface
    {
        private Form1 Gui;                          // Gui of this encoder
        private ArrayList possibleCodecs;           // List of codecs which are possible of this encoder
        private Form1.videoCodecs choosenCodec;     // Currently seleceted codec

        /// <summary>
        /// Bitrate used when useVqScale is false and the codec is neither snow nor lossless.
        /// setBitrate keeps it above 0.
        /// </summary>
        int vbitrate = 1600;        // Video bitrate
        /// <summary>
        /// Constant-quality value. setVqscale keeps it within 1 to 31.
        /// </summary>
        public int vqscale = 2;     //Variable video quality 2
        public bool useVqScale;     // Use vqScale instead of a video bitrate
        public int vmax_b_frames = 1;   //B frames 1
        public int mbd = 2;             // Macroblock decision 2
        public int v4mv = 1;            //Four motionvectors per MB 1
        public int turbo = 1;           // Turbo 1
        public int autoaspect = 1;      // Autoaspect 1
        public float lumi_mask = 0f;        // Lumi masking 0
        public float dark_mask = 0f;        // Dark masking 0
        public float tcplx_mask = 0f;       // Temporal complexity masking 0
        public float scplx_mask = 0f;       // Spatial complexity masking 0
        public int ildct = 0;               // Interlaced DCT 0
        public int ilme = 0;                // Interlaced macroblocks 0
        public int qpel = 0;                // Quarter pell sub-sampling 0
        public int dia = 2;                 // ME diamond size
        public int trell = 1;               // Trellis
        public int mv0 = 1;                 // Checks MVs at 0
        public int qns = 0;                 // Type of quantization noise shaping 0

        /// <summary>
        /// Initializes new FFmpeg video converter.
        /// </summary>
        /// <param name="myGui"></param>
        public FFmpegVideoEncoder(Form1 myGui)
        {
            // Init of supported codecs
            this.possibleCodecs = new ArrayList();
            this.possibleCodecs.Add(Form1.videoCodecs.asv1);
            this.possibleCodecs.Add(Form1.videoCodecs.asv2);
            this.possibleCodecs.Add(Form1.videoCodecs.ffv1);
            this.possibleCodecs.Add(Form1.videoCodecs.ffvhuff);
            this.possibleCodecs.Add(Form1.videoCodecs.h263);
            this.possibleCodecs.Add(Form1.videoCodecs.h263p);
            this.possibleCodecs.Add(Form1.videoCodecs.huffyuv);
            this.possibleCodecs.Add(Form1.videoCodecs.ljpeg);
            this.possibleCodecs.Add(Form1.videoCodecs.mjpeg);
            this.possibleCodecs.Add(Form1.videoCodecs.mpeg1);
            this.possibleCodecs.Add(Form1.videoCodecs.mpeg2);
            this.possibleCodecs.Add(Form1.videoCodecs.mpeg4);
            this.possibleCodecs.Add(Form1.videoCodecs.msmpeg4);
            this.possibleCodecs.Add(Form1.videoCodecs.msmpeg4v2);
            this.possibleCodecs.Add(Form1.videoCodecs.rv10);
            this.possibleCodecs.Add(Form1.videoCodecs.snow);
            this.possibleCodecs.Add(Form1.videoCodecs.svq1);
            this.possibleCodecs.Add(Form1.videoCodecs.svq2);
            this.possibleCodecs.Add(Form1.videoCodecs.wmv1);
            this.possibleCodecs.Add(Form1.videoCodecs.wmv2);
            // Init default codec
            this.choosenCodec = Form1.videoCodecs.mpeg4;
            // Gui must be set before syncGui runs, because syncGui calls it without a null check.
            this.Gui = myGui;
        }

        /// <summary>
        /// Returns option string of ffmpeg for this encoder
        /// </summary>
        /// <param name="pass"></param>
        /// <returns></returns>
        public string getEncodingString(int pass)
        {
            // The string is built incrementally in a fixed order: codec name first, then rate or
            // quality, then tuning flags, then the pass option.
            string retVal = "-ovc lavc -lavcopts vcodec=";

            switch (this.choosenCodec)
            {
                case Form1.videoCodecs.asv1: retVal += "asv1"; break;
                case Form1.videoCodecs.asv2: retVal += "asv2"; break;
                // Some codec names carry a vstrict suffix appended directly to the codec name in
                // this string.
                case Form1.videoCodecs.ffv1: retVal += "ffv1:vstrict=-1"; break;
                case Form1.videoCodecs.ffvhuff: retVal += "ffvhuff:vstrict=-1"; break;
                case Form1.videoCodecs.h263: retVal += "h263"; break;
                case Form1.videoCodecs.h263p: retVal += "h263p"; break;
                case Form1.videoCodecs.huffyuv: retVal += "huffyuv"; break;
                case Form1.videoCodecs.ljpeg: retVal += "ljpeg"; break;
                case Form1.videoCodecs.mjpeg: retVal += "mjpeg"; break;
                case Form1.videoCodecs.mpeg1: retVal += "mpeg1video"; break;
                case Form1.videoCodecs.mpeg2: retVal += "mpeg2video"; break;
                case Form1.videoCodecs.mpeg4: retVal += "mpeg4"; break;
                case Form1.videoCodecs.msmpeg4: retVal += "msmpeg4"; break;
                case Form1.videoCodecs.msmpeg4v2: retVal += "msmpeg4v2"; break;
                case Form1.videoCodecs.rv10: retVal += "rv10"; break;
                case Form1.videoCodecs.snow: retVal += "snow:vstrict=-2"; break;
                case Form1.videoCodecs.svq1: retVal += "svq1"; break;
                case Form1.videoCodecs.svq2: retVal += "svq2"; break;
                case Form1.videoCodecs.wmv1: retVal += "wmv1"; break;
                case Form1.videoCodecs.wmv2: retVal += "wmv2"; break;
                // Any codec not listed falls back to mpeg4, which is also the constructor default.
                default: retVal += "mpeg4"; break;
            }

            // Lossless codecs (ffv1, ffvhuff, huffyuv, ljpeg) get neither vqscale nor vbitrate;
            // every other codec gets exactly one of the two.
            if (this.choosenCodec != Form1.videoCodecs.ffv1 && this.choosenCodec != Form1.videoCodecs.ffvhuff && this.choosenCodec != Form1.videoCodecs.huffyuv && this.choosenCodec != Form1.videoCodecs.ljpeg)
            {
                // Snow always uses constant quality, even when useVqScale is false, so it never
                // receives a vbitrate option.
                if (this.choosenCodec == Form1.videoCodecs.snow || this.useVqScale)
                {
                    retVal += ":vqscale=" + this.vqscale.ToString();
                }
                else
                {
                    retVal += ":vbitrate=" + this.vbitrate.ToString();
                }
            }
            // Integer options are emitted only when greater than 0, so 0 or a negative value
            // leaves the option out and the encoder's own default applies.
            if (this.vmax_b_frames > 0)
            {
                retVal += ":vmax_b_frames=" + this.vmax_b_frames.ToString();
            }
            if (this.mbd > 0)
            {
                retVal += ":mbd=" + this.mbd.ToString();
            }
            if (this.v4mv > 0)
            {
                retVal += ":v4mv";
            }
            if (this.autoaspect > 0)
            {
                retVal += ":autoaspect";
            }
            // Masking values are formatted with the invariant culture, so the decimal separator
            // is a point (e.g. "0.1") whatever the system's culture.
            if (this.lumi_mask > 0f)
            {
                retVal += ":lumi_mask=" + this.lumi_mask.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            if (this.dark_mask > 0f)
            {
                retVal += ":dark_mask=" + this.dark_mask.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            if (this.tcplx_mask > 0f)
            {
                retVal += ":tcplx_mask=" + this.tcplx_mask.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            if (this.scplx_mask > 0f)
            {
                retVal += ":scplx_mask=" + this.scplx_mask.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            if (this.ildct > 0)
            {
                retVal += ":ildct";
            }
            if (this.ilme > 0)
            {
                retVal += ":ilme";
            }
            if (this.qpel > 0)
            {
                retVal += ":qpel";
            }
            if (this.dia > 0)
            {
                retVal += ":dia=" + this.dia.ToString();
            }
            if (this.trell > 0)
            {
                retVal += ":trell";
            }
            if (this.mv0 > 0)
            {
                retVal += ":o=mpv_flags=+mv0";
            }
            if (this.qns > 0)
            {
                retVal += ":o=quantizer_noise_shaping=" + this.qns.ToString();
            }

            // Is vqScale the better encoding method?
            if (this.useVqScale)
            {
                return retVal;
            }

            // Passes other than 1, 2 or 3 add no vpass option. Only pass 1 carries turbo; a turbo
            // value of 0 still emits ":turbo=0".
            switch (pass)
            {
                case 1:
                    retVal += ":vpass=1:turbo=" + this.turbo.ToString();
                    break;
                case 2:
                    retVal += ":vpass=2";
                    break;
                case 3:
                    retVal += ":vpass=3";
                    break;
                default: break;
            }

            return retVal;
        }

        /// <summary>
        /// Returns video bitrate of video encoding.
        /// </summary>
        /// <returns></returns>
        public int getBitrate()
        {
            return this.vbitrate;
        }

        /// <summary>
        /// Sets a new parameter for the video bitrate,
        /// if the parameter > 0
        /// </summary>
        /// <param name="newRate"></param>
        public void setBitrate(int newRate, bool updateGui)
        {
            // Zero or negative rates are ignored, and the GUI is not synced in that case.
            if (newRate > 0)
            {
                this.vbitrate = newRate;
                // Callers that are already updating the settings window can pass false so that the
                // sync does not run again.
                if (updateGui)
                {
                    this.syncGui();
                }
            }
        }

        /// <summary>
        /// Returns the codecs which are possible with this encoder
        /// </summary>
        /// <returns></returns>
        public ArrayList getPossibleCodecs()
        {
            // This returns the internal list itself, so changes a caller makes to it also change
            // which codecs chooseCodec accepts.
            return this.possibleCodecs;
        }

        /// <summary>
        /// Returns the currently selected codec
        /// </summary>
        /// <returns></returns>
        public Form1.videoCodecs getChoosenCodec()
        {
            return this.choosenCodec;
        }

        /// <summary>
        /// If the newCodec is in possibleCodecs, this function sets
        /// a new codec for this encoder
        /// </summary>
        /// <param name="newCodec"></param>
        public void chooseCodec(Form1.videoCodecs newCodec)
        {
            // A codec outside possibleCodecs is ignored, and the previous choice is kept.
            if (this.possibleCodecs.Contains(newCodec))
            {
                this.choosenCodec = newCodec;
            }
        }

        /// <summary>
        /// Syncs the GUI with the current config and encoding method
        /// </summary>
        public void syncGui()
        {
            // As we have only one method to setup the options for ffmpeg
            Gui.syncFFmpegOptions();
        }
        
        /// <summary>
        /// Sets a new vqscale, if 1<=newScale<=31
        /// </summary>
        /// <param name="newScale"></param>
        public void setVqscale(int newScale)
        {
            // Values outside 1 to 31, or equal to the current value, are ignored, which also skips
            // the GUI sync and avoids a redundant update when the window sets the same value back.
            if (newScale <= 31 && newScale >= 1 && newScale != this.vqscale)
            {
                this.vqscale = newScale;

                // The settings window is always synced here, unlike setBitrate, which syncs only
                // on request.
                this.syncGui();
            }
        }
    }
}
