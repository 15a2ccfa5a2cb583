// Stand-in for the outside Thumb library, which no package serves: only the members that
// AlriFen.Common.WindowsForms calls, resizing for real with System.Drawing.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

namespace Thumb
{
    public class ThumbMaker
    {
        private Bitmap _orgBitmap;

        /// <summary>
        /// Reads the image from the start of the stream; throws when it is not an image.
        /// </summary>
        public ThumbMaker(Stream input)
        {
            input.Position = 0;
            using (Image image = Image.FromStream(input))
                _orgBitmap = new Bitmap(image);
        }

        public Bitmap OrgBitmap
        {
            get { return _orgBitmap; }
        }

        /// <summary>
        /// Writes the image as a JPEG of the given size and quality; a size of 0 keeps the aspect ratio.
        /// The output is left at its start, ready to be read.
        /// </summary>
        public void ResizeToJpeg(int width, int height, long quality, Stream output)
        {
            if (width <= 0 && height <= 0)
            {
                width = _orgBitmap.Width;
                height = _orgBitmap.Height;
            }
            else if (width <= 0)
                width = Math.Max(1, (int)Math.Round((double)_orgBitmap.Width * height / _orgBitmap.Height));
            else if (height <= 0)
                height = Math.Max(1, (int)Math.Round((double)_orgBitmap.Height * width / _orgBitmap.Width));

            using (Bitmap resized = new Bitmap(width, height))
            {
                using (Graphics g = Graphics.FromImage(resized))
                {
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    g.DrawImage(_orgBitmap, 0, 0, width, height);
                }
                ImageCodecInfo jpeg = Array.Find(ImageCodecInfo.GetImageEncoders(), c => c.FormatID == ImageFormat.Jpeg.Guid);
                EncoderParameters parameters = new EncoderParameters(1);
                parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);
                long start = output.Position;
                resized.Save(output, jpeg, parameters);
                output.Position = start;
            }
        }
    }
}
