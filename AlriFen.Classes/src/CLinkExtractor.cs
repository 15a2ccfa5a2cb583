using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using Thumb;

namespace AlriFen.Classes
{
	/// <summary>
	/// Summary description for LinkExtractor.
	/// </summary>
	public abstract class CLinkExtractor
	{
		protected ArrayList		 lstLinks = new ArrayList();
		protected WebProxy	     myProxy = null;
		protected bool canceled = false;

		protected WebClient wcCheck = new WebClient();

		public abstract void Start(Trailer t);

		public abstract void Start(string strURL);

		private string downloadFileName = "";
		public string DownloadFileName
		{
			get{ return downloadFileName;}
			set{ downloadFileName = value;}
		}

		private string urlToGet = "";
		public string UrlToGet
		{
			get{ return urlToGet;}
			set{ urlToGet = value;}
		}

		private CWebBehavior _ParentBehavior;
		public CWebBehavior ParentBehavior
		{
			get { return _ParentBehavior; }
			set { _ParentBehavior = value; }
		}

		private string linkCatched = "";
		public string LinkCatched
		{
			get{ return linkCatched;}
			set{ linkCatched = value;}
		}

		protected Trailer trailer = null;

		public abstract void StartFromTrailerLinks(Trailer t);
			
		public abstract void CheckDownloadFileCompleted(object sender, AsyncCompletedEventArgs e);

		public CLinkExtractor()
		{
			wcCheck.DownloadFileCompleted += new AsyncCompletedEventHandler(CheckDownloadFileCompleted);
			wcCheck.DownloadProgressChanged += new DownloadProgressChangedEventHandler(ArrangeWebProgress);
		}

		/// <summary>
		/// Sets the flag before cancelling the request, so a completion handler that checks
		/// canceled sees it set.
		/// </summary>
		public void Cancel()
		{
			canceled = true;
			wcCheck.CancelAsync();
		}

		/// <summary>
		/// Static, so one handler receives progress from every extractor instance.
		/// </summary>
		public static DownloadProgressChangedEventHandler DownloadProgressChanged;

		private void ArrangeWebProgress(object sender, DownloadProgressChangedEventArgs e)
		{
			if (DownloadProgressChanged != null)
			{
				DownloadProgressChanged(sender, e);
			}
		}

		public delegate void LinkAckquireCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
		public event LinkAckquireCompletedEventHandler LinkAckquireCompletedEvent;
		protected virtual void OnLinkAckquireCompletedEvent(AsyncCompletedEventArgs e)
		{
			if (LinkAckquireCompletedEvent != null)
			{
				LinkAckquireCompletedEvent(this, e);
			}
		}
	}
    public class CommonFunctions
    {
		public delegate void ArrangeAuthonticationEventHandler(WebClient _wc, WebProxy _wp);
		public delegate void SetStatusEventHandler(string _strEvent, int _iProgress);

		public static SetStatusEventHandler SetStatus;
		public static void OnSetStatus(string _wc, int _wp)
		{
			if (SetStatus != null) SetStatus(_wc, _wp);
		}

		public static ArrangeAuthonticationEventHandler ArrangeAuthontication;
		public static void OnArrangeAuthontication(WebClient _wc, WebProxy _wp)
		{
			if (ArrangeAuthontication != null) ArrangeAuthontication(_wc, _wp);
		}

        public static void AddToListIfNotAdded(ListBox lst, string strAdd)
        {
            for (int i = 0; i < lst.Items.Count; i ++)
            {
                if ((string)lst.Items[i] == strAdd) return;
            }
            lst.Items.Add(strAdd);
        }

		/// <summary>
		/// Entries are compared by Link only, so a second entry with a new name but the same link
		/// is ignored. DisplayMember and ValueMember are set on every add.
		/// </summary>
		public static void AddToListIfNotAdded(ListBox lst, LINK_STRUCT toadd)
		{
			for (int i=0; i < lst.Items.Count; i ++)
			{
				if (((LINK_STRUCT)lst.Items[i]).Link == toadd.Link) return;	// it's already here!
			}
			lst.Items.Add(toadd);
			lst.DisplayMember = "Name";
			lst.ValueMember = "Link";
		}

        /// <summary>
        /// Arranges a source bitmap to a fitting size picture that's size defined in the params with a picture background specified
        /// </summary>
        /// <param name="bmp">source big bitmap</param>
        /// <param name="image_small_height">destination height</param>
        /// <param name="image_small_width">destination width</param>
        /// <param name="picturebackground">background</param>
        /// <returns>an arranged small bitmap</returns>
        public static Bitmap ArrengeSmallPicture(Bitmap bmp, int IMAGE_SMALL_HEIGHT, int IMAGE_SMALL_WIDTH, Color picturebackground)
        {
            // format is never changed, so only the JPEG branch runs.
            string format = "";

            /* create thumbmaker class onto a bmp put into a memorystream */
            MemoryStream ms_orig = new MemoryStream();
            bmp.Save(ms_orig, System.Drawing.Imaging.ImageFormat.Jpeg);
            ThumbMaker tm = null;
            try
            {
                // A bitmap ThumbMaker cannot read gives null, not an exception.
                tm = new ThumbMaker(ms_orig);
            }
            catch { return null; }

            MemoryStream ms = new MemoryStream();
            try
            {
                if (format == "gif")
                { // gif
                    if (tm.OrgBitmap.Width > tm.OrgBitmap.Height)
                        tm.ResizeToGif(IMAGE_SMALL_WIDTH, 0, ms);
                    else
                        tm.ResizeToGif(0, IMAGE_SMALL_HEIGHT, ms);
                }
                else
                { // jpeg
                    // The longer side is fitted to the target box; the other side is passed as 0.
                    if (tm.OrgBitmap.Width > tm.OrgBitmap.Height)
                        tm.ResizeToJpeg(IMAGE_SMALL_WIDTH, 0, 100L, ms);
                    else
                        tm.ResizeToJpeg(0, IMAGE_SMALL_HEIGHT, 100L, ms);
                }

                /* create small bitmap from that stream onto bitmap */
                Bitmap arranged_resized_bmp = new Bitmap(ms);
                try
                {
                    Bitmap destBmp = new Bitmap(IMAGE_SMALL_WIDTH, IMAGE_SMALL_HEIGHT);
                    Graphics g = Graphics.FromImage(destBmp);
                    try
                    {
                        g.FillRectangle(new System.Drawing.SolidBrush(picturebackground), new System.Drawing.Rectangle(0, 0, IMAGE_SMALL_WIDTH, IMAGE_SMALL_HEIGHT));

                        int awidth = 0;
                        int aheight = 0;
                        // Centres the resized image: a 100-wide image in a 120-wide box gets an
                        // offset of (120 - 100) / 2 = 10.
                        if (arranged_resized_bmp.Width < IMAGE_SMALL_WIDTH) awidth = (IMAGE_SMALL_WIDTH - arranged_resized_bmp.Width) / 2;
                        if (arranged_resized_bmp.Height < IMAGE_SMALL_HEIGHT) aheight = (IMAGE_SMALL_HEIGHT - arranged_resized_bmp.Height) / 2;

                        g.DrawImage(arranged_resized_bmp, awidth, aheight);
                        return destBmp;
                    }
                    finally { g.Dispose(); }
                }
                finally { arranged_resized_bmp.Dispose(); }
            }
            finally { ms.Dispose(); }
        }

		/// <summary>
		/// static attrib to hold the current Fullview frm instance
		/// </summary>
		private static IFrmListing _CurrentFrmListing;
		public static IFrmListing CurrentFrmListing
		{
			get { return _CurrentFrmListing; }
			set { _CurrentFrmListing = value; }
		}

		/// <summary>
		/// static attrib to hold the current AlriFen frm instance (main frm)
		/// </summary>
		private static IFrmAlriFen _CurrentFrmAlriFen;
		public static IFrmAlriFen CurrentFrmAlriFen
		{
			get { return _CurrentFrmAlriFen; }
			set { _CurrentFrmAlriFen = value; }
		}

        /// <summary>
        /// Retrieves the FrmMain of the Downloader
        /// </summary>
		public static MyDownloader.App.UI.MainForm CurrentFrmDownloadList
		{
			get
			{
                // Reparents the downloader's main form under the main AlriFen form on each
                // access if it is not there already.
                if (MyDownloader.App.UI.MainForm.CurrentForm.MdiParent != (object)CurrentFrmAlriFen) MyDownloader.App.UI.MainForm.CurrentForm.MdiParent = (Form)(object)CurrentFrmAlriFen;
                return MyDownloader.App.UI.MainForm.CurrentForm;
			}
		}

		/// <summary>
		/// Case-insensitive parse; an unknown name throws.
		/// </summary>
		public static T GetEnumValue<T>(string _strValue) where T : struct
		{
			return (T)Enum.Parse(typeof(T), _strValue, true);
		}

		/// <summary>
		/// Returns the gunzipped file as UTF-8 text, or null on any failure, including a file that
		/// is not gzip data.
		/// </summary>
		public static string GZipDecompress(string filename)
		{
			try
			{
				System.IO.FileStream infile;
				using (infile = System.IO.File.Open(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
				{
					// Setup a filestream with the file in that address to read and a zip
					// stream to use that filestream by reading it. So, it must start out
					// in read mode. It's so much simpler that way.
					byte[] data = new byte[infile.Length];
					// This first pass only checks that the whole file can be read; the data is not
					// used afterwards.
					int bytesRead = infile.Read(data, 0, data.Length);
					if (bytesRead != data.Length)
					{
						infile.Close();
						System.Console.WriteLine("Test Failed: Unable to read data from file");
						return null;
					}
				}
				using (System.IO.FileStream source = new System.IO.FileStream(filename, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite))
				{
					System.IO.Compression.GZipStream decompressionStream = new System.IO.Compression.GZipStream(source, System.IO.Compression.CompressionMode.Decompress);

					// Loop, making a new byte array that is bigger after each go
					ArrayList byteList = new ArrayList();
					int bytesRead = 0;
					int totalBytes = 0;
					while (true)
					{
						// Each read goes into a fresh buffer at offset bytesRead, so it must be
						// larger than bytesRead + 100. Because byteList.Count equals bytesRead,
						// Count + 100 is just big enough.
						byte[] buf = new byte[byteList.Count + 100];
						int amountRead = decompressionStream.Read(buf, bytesRead, 100);

						// Stick the bytes from buf which were read in the read (end) Stream byteList at the begining
						for (int i = bytesRead; i < bytesRead + amountRead; i++)
							byteList.Insert(i, buf[i]);

						// The copy loop before this runs zero times when Read returns 0, so
						// nothing extra is added at the end of the stream.
						if (amountRead == 0)
							break;

						bytesRead += amountRead;
						totalBytes += amountRead;
					}

					// Copy the unzipped data out
					byte[] uncompressedData = new byte[byteList.Count];
					byteList.CopyTo(uncompressedData);

					decompressionStream.Close();

					return Encoding.GetEncoding("UTF-8").GetString(uncompressedData);
				}
			}
			catch
			{ }
			return null;
		}
    }
}
