using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using Thumb;
using AlriFen.Localization;
using AlriFen.Extension;
using System.Windows.Forms;


namespace AlriFen.Common.WindowsForms
{
    public class CommonFunctions
    {
        /// <summary>
        /// Safely add an item to the list of linkstruct whilst not repeating it
        /// </summary>
        public static void AddToListIfNotAdded(System.Windows.Forms.ListBox lst, LinkStruct toadd)
        {
            // Duplicates are detected by Link only, so two entries with the same Link but a
            // different Type count as one.
            for (int j = 0; j < lst.Items.Count; j++)
                if (((LinkStruct)lst.Items[j]).Link == toadd.Link)
                    return;
            lst.Items.Add(toadd);
            // Display and value members are set after every add. Each entry is shown by its Type.
            lst.DisplayMember = "Type";
            lst.ValueMember = "Link";
        }
        public static void AddToListIfNotAdded(System.Windows.Forms.ListBox lst, string toadd)
        {
            // The string is stored in lower case and compared with a fixed culture, so "Foo" is
            // added as "foo" and a later "FOO" is skipped.
            toadd = toadd.ToLower(Utility.EnglishCulture);
            for (int j = 0; j < lst.Items.Count; j++)
                if (((string)lst.Items[j]).ToLower(Utility.EnglishCulture) == toadd)
                    return;
            lst.Items.Add(toadd);
        }

        /// <summary>
        /// This function is used to arrenge the rotated small pictures.
        /// </summary>
        /// <param name="bmp">The bitmap with the original image;</param>
        /// <param name="IMAGE_SMALL_HEIGHT">The maxheight of the image</param>
        /// <param name="IMAGE_SMALL_WIDTH">The maxwidth of the image</param>
        /// <param name="picturebackground">The background of the image (color)</param>
        /// <returns>The arranged image, or null if the image could not be read</returns>
        public static Bitmap ArrengeSmallPicture(Bitmap bmp, int IMAGE_SMALL_HEIGHT, int IMAGE_SMALL_WIDTH, Color picturebackground)
        {
			MemoryStream data = new MemoryStream();
			// The source is copied as JPEG into a stream because ThumbMaker is built from a
			// stream.
			bmp.Save(data, ImageFormat.Jpeg);
			ThumbMaker thumb;
			try
			{
				thumb = new ThumbMaker(data);
			}
			catch
			{
				// An image ThumbMaker cannot read gives null, so callers must check the result.
				return null;
			}
			using (MemoryStream ms2 = new MemoryStream())
			{
				// Landscape images are sized by the target width and others by the target height,
				// with the other dimension passed as 0.
				if (thumb.OrgBitmap.Width > thumb.OrgBitmap.Height) 
					thumb.ResizeToJpeg(IMAGE_SMALL_WIDTH,0,100L, ms2);
				else 
					thumb.ResizeToJpeg(0,IMAGE_SMALL_HEIGHT,100L, ms2);
				using (Bitmap bmpTmp = new Bitmap(ms2))
				{
					// The returned bitmap is not disposed here, so the caller owns it.
					Bitmap bmpNew = new Bitmap(IMAGE_SMALL_WIDTH, IMAGE_SMALL_HEIGHT);
					using (Graphics grpResize = Graphics.FromImage(bmpNew))
					{
						grpResize.FillRectangle(new SolidBrush(picturebackground), new Rectangle(0, 0, IMAGE_SMALL_WIDTH, IMAGE_SMALL_HEIGHT));
						int x0 = 0, y0 = 0;
						// The thumbnail is centred in the box. For example, with a width of 120
						// and a thumbnail 100 wide, x0 is 10. A side that is not smaller than the
						// box keeps offset 0 and is clipped at the right or bottom.
						if (bmpTmp.Width < IMAGE_SMALL_WIDTH )
							x0 = (IMAGE_SMALL_WIDTH - bmpTmp.Width)/2;
						if(bmpTmp.Height < IMAGE_SMALL_HEIGHT)
							y0 = (IMAGE_SMALL_HEIGHT - bmpTmp.Height)/2;
						grpResize.DrawImage(bmpTmp,x0,y0);

						return bmpNew;
					}
				}
			}
        }
    }
}
