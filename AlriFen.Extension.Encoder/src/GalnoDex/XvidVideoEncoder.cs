/*
 * Builds the command-line options that select Xvid video output, using the public settings fields.
 * Callers can change those fields at any time, and each call to getEncodingString reads their
 * current values. The class offers a single codec, mpeg4, and syncGui passes control to the Form1
 * instance given to the constructor.
 */
namespace GalnoDex
{
    public class XvidVideoEncoder : VideoEncoderInterface
    {
        private Form1 Gui;

        /// <summary>
        /// Private, and only setBitrate changes it; it is emitted only when useFixedQuant is false.
        /// </summary>
        int bitrate = 1600;
        public int me_quality = 6;
        public int max_bframes = 2;
        /// <summary>
        /// When true, fixed_quant is emitted instead of bitrate, and no pass option is added.
        /// </summary>
        public bool useFixedQuant;
        public int fixed_quant;
        /// <summary>
        /// These int switches count as on when greater than zero; zero or negative emits the "no"
        /// form of the option.
        /// </summary>
        public int interlacing;
        public int qpel;
        public int gmc;
        public int trellis = 1;
        public bool useMpegQuantType = true;
        public int hq_ac;
        public int chroma_opt = 1;
        public int vhq = 1;
        public int autoaspect = 1;

        public XvidVideoEncoder(Form1 myGui)
        {
            this.Gui = myGui;
        }

        /// <summary>
        /// With the defaults and pass 1 this returns "-ovc xvid -xvidencopts
        /// bitrate=1600:me_quality=6:nointerlacing:max_bframes=2:noqpel:nogmc:nohq_ac:trellis:quant_type=mpeg:chroma_opt:vhq=1:autoaspect:pass=1".
        /// </summary>
        public string getEncodingString(int pass)
        {
            string encodingString = "-ovc xvid -xvidencopts ";

            // The first option takes no leading colon, so every later option starts with ":" to
            // separate it from the one before.
            if (useFixedQuant)
            {
                encodingString += "fixed_quant=" + fixed_quant;
            }
            else
            {
                encodingString += "bitrate=" + bitrate;
            }
            encodingString += ":me_quality=" +me_quality;
            if (interlacing > 0)
            {
                encodingString += ":interlacing";
            }else{
                encodingString += ":nointerlacing";
            }
            encodingString += ":max_bframes=" +max_bframes;
            if (qpel > 0)
            {
                encodingString += ":qpel";
            }
            else
            {
                encodingString += ":noqpel";
            }
            if (gmc > 0)
            {
                encodingString += ":gmc";
            }
            else
            {
                encodingString += ":nogmc";
            }

            if (hq_ac > 0)
            {
                encodingString += ":hq_ac";
            }
            else
            {
                encodingString += ":nohq_ac";
            }

            if (trellis > 0)
            {
                encodingString += ":trellis";
            }
            else
            {
                encodingString += ":notrellis";
            }

            if (useMpegQuantType)
            {
                encodingString += ":quant_type=mpeg";
            }
            else
            {
                encodingString += ":quant_type=h263";
            }

            if (chroma_opt > 0)
            {
                encodingString += ":chroma_opt";
            }
            else
            {
                encodingString += ":nochroma_opt";
            }

            // vhq is passed through as a number, with no range check here.
            encodingString += ":vhq=" + vhq;

            if (autoaspect > 0)
            {
                encodingString += ":autoaspect";
            }
            else
            {
                encodingString += ":noautoaspect";
            }

            // Pass 0, or any pass value other than 1 or 2, adds nothing and leaves a single-pass
            // string.
            if (!useFixedQuant)
            {
                switch (pass)
                {
                    case 0:
                        break;
                    case 1:
                        encodingString += ":pass=1";
                        break;
                    case 2:
                        encodingString += ":pass=2";
                        break;
                }
            }

            return encodingString;
        }

        public int getBitrate()
        {
            return bitrate;
        }

        public void setBitrate(int newRate, bool updateGui)
        {
            // A value of zero or less is ignored, and the previous bitrate is kept.
            if (newRate > 0)
            {
                bitrate = newRate;
            }
        }
        /// <summary>
        /// Builds a new list on each call, holding only mpeg4.
        /// </summary>
        public System.Collections.ArrayList getPossibleCodecs()
        {
            System.Collections.ArrayList codecList = new System.Collections.ArrayList();
            codecList.Add(Form1.videoCodecs.mpeg4);
            return codecList;
        }

        /// <summary>
        /// Returns mpeg4 whatever value chooseCodec receives.
        /// </summary>
        public Form1.videoCodecs getChoosenCodec()
        {
            return Form1.videoCodecs.mpeg4;
        }

        public void chooseCodec(Form1.videoCodecs newCodec)
        {
        }

        public void syncGui()
        {
            Gui.syncXvidOptions();
        }
    }
}
