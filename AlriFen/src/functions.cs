/*
 * Static helpers that apply proxy settings to a web client or SOAP proxy, save each behavior's
 * cache and trailer lists, and play a downloaded trailer. Saving runs either on a new thread,
 * returning at once without waiting, or inline when callers pass false. Both players build their
 * paths from the trailer container's behavior folders.
 */
using System;
using System.Windows.Forms;
using System.Net;
using System.Web.Services.Protocols;
using System.Threading;
using System.IO;
using System.Diagnostics;
using AlriFen.Localization;
using AlriFen.Extension;
using AlriFen.Extension.HttpFtp;
using AlriFen.Common.WindowsForms;

namespace AlriFen
{
	public class Functions
	{
		/// <summary>
		/// Only the object's runtime type picks the SetProxy overload; an object of neither type is
		/// left unchanged.
		/// </summary>
		public static void ArrangeAuthontication(Object wcCheck, WebProxy myProxy)
		{

			if(wcCheck is WebClient )
			{
				Extension.HttpFtp.BaseDownloader.SetProxy((WebClient)wcCheck);
			}
			if(wcCheck is HttpWebClientProtocol)
			{
				Extension.HttpFtp.BaseDownloader.SetProxy((HttpWebClientProtocol)wcCheck);
			}
		}
	
		public static void SaveListsThread(object _objin)
		{
			// Each list is checked for null on its own, so a behavior without a cache still gets
			// its other two lists saved.
			foreach(IWebBehavior webcitebeh in Program.Behaviors)
			{
				if(null!=webcitebeh.theCache)
					webcitebeh.theCache.SaveToFile(webcitebeh.GetCacheFile());
				if(null!=webcitebeh.DeletedTrailers)
					webcitebeh.DeletedTrailers.SaveToFile(webcitebeh.GetDeletedsFolder());
				if (null!=webcitebeh.DownloadedTrailers)
					webcitebeh.DownloadedTrailers.SaveToFile(webcitebeh.GetDownloadedsFolder());
			}
		}

		public static void SaveLists()
		{
			SaveLists(true);
		}

		public static void SaveLists(bool _bUseThread)
		{
			if(_bUseThread)
			{
				ParameterizedThreadStart SaveListsThreadstart = new ParameterizedThreadStart(SaveListsThread);
				// A new thread is a foreground thread by default, so the process stays alive until
				// saving finishes.
				Thread tSaveLists = new Thread(SaveListsThreadstart);
				tSaveLists.Start();
			}
			else
				SaveListsThread(null);
		}

		public static void PlayWithFLVPlayer(Trailer t, string file)
		{
			string sTemp = Path.GetFullPath(t.Container.WebBehavior.GetTempFolder());
			string sMovieFolder = t.Container.WebBehavior.GetMovieFolder()+"/"+file;

			// The player and movie paths are relative to the page's temp folder, so a movie folder
			// "movies" and file "abc" give file=../movies/abc.
			string bodyString = "<html><head><title>Flash FLV Player</title></head><body><object type=\"application/x-shockwave-flash\" data=\"../playflv/flvplayer.swf\" width=\"800\" height=\"600\"><param name=\"movie\" value=\"../playflv/flvplayer.swf?file=../"+sMovieFolder+"&autoStart=true\"></object></body></html>";
			
			string patho = sTemp+ "\\"+file+".html";
			if (File.Exists(patho))
				File.Delete(patho);
			File.WriteAllText(patho, bodyString);

			try
			{
				// Any launch failure is swallowed, so the user gets no message.
				Process.Start(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\Internet Explorer\\iexplore.EXE", patho);
			}
			catch
			{
			}
		}

		public static void PlayWithMplayer(Trailer t, string file)
		{
			DialogResult dresult = MessageBox.Show(LanguageDictionary.Instance.GetTranslationFromKey("197"), "AlriFen", MessageBoxButtons.YesNo);
			if (dresult == DialogResult.Yes)
			{
				if (File.Exists("mplayer/mplayer.exe"))
				{
					try
					{
						Process.Start("mplayer/mplayer.exe", "\""+Path.GetFullPath(t.Container.WebBehavior.GetMovieFolder()) + "\\" + file + ".flv\"");
					}
					catch
					{
					}
				}
				else
				{
					MessageBox.Show(LanguageDictionary.Instance.GetTranslationFromKey("198"));
				}
			}
			else
			{
				try
				{
					// The name comes from the first selected listing item, not the file argument,
					// and an empty selection throws into the error box below.
					String filename = Path.GetFullPath(Path.GetFullPath(t.Container.WebBehavior.GetMovieFolder())) + "/" + Program.FrmListing.trailers_list.SelectedItems[0].Text + ".flv";
					ProcessStartInfo pi = new ProcessStartInfo(filename);
					Process.Start(pi);
				}
				catch (Exception ex)
				{
					MessageBox.Show(Program.FrmAlriFen, LanguageDictionary.Instance.GetStringTranslation("Error") + ": \n" + ex.Message);
				}
			}
		}


	}
}
