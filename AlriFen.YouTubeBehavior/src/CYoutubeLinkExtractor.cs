/*
 * Resolves a YouTube watch page into a playable link. Start downloads the page into the Temp
 * folder unless the trailer already holds links; CheckDownloadFileCompleted then reads the page
 * back and has the first registered extension extract the links; finally the first link and a file
 * name are published through OnLinkAckquireCompletedEvent. Found links are also stored on the
 * trailer, which is added to the static cache so later requests skip the download. The file name
 * comes from the cached trailer name, from a title cut out of a previously saved page, or from the
 * URL.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using AlriFen.Classes;

namespace AlriFen
{
	/// <summary>
	/// Summary description for CYoutubeLinkExtractor.
	/// </summary>
	public class CYoutubeLinkExtractor:CLinkExtractor
	{
		/// <summary>
		/// Full path of the saved watch page; Start sets it before the download and
		/// CheckDownloadFileCompleted reads it.
		/// </summary>
		private string strPageFile="";

		public CYoutubeLinkExtractor()
		{
		}


		/// <summary>
		/// Check if download completed successfully
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public override void CheckDownloadFileCompleted(Object sender,AsyncCompletedEventArgs e)
		{
			CommonFunctions.OnSetStatus("",-1);
			try
			{
				// Errors and cancellations still raise the completion event, passing e unchanged,
				// so the waiting behavior is notified.
				if(e.Error!=null) //If there is an error
				{
					CommonFunctions.OnSetStatus(Localization.GetResourceString(201),-1);
					OnLinkAckquireCompletedEvent(e);
					return;
				}
				if(e.Cancelled)  //If user cancel the dowloading
				{
					CommonFunctions.OnSetStatus(Localization.GetResourceString(202),-1);
					OnLinkAckquireCompletedEvent(e);
					return;
				}
				CommonFunctions.OnSetStatus(Localization.GetResourceString(203),-1);
			}
			catch
			{
			}
			String strTemp="";
			if (!canceled)
			{
				if(System.IO.File.Exists(strPageFile)) //If the link is correctly catched
				{
					// Pages over 30000000 bytes need the user's yes, and smaller ones go ahead; a
					// page of exactly 30000000 bytes passes neither test and is left unread.
					if ((FileSystem.GetFileSize(strPageFile)>30000000 && MessageBox.Show("File size is bigger than 30MB, continue?","AlriFen v.2",MessageBoxButtons.YesNo)==DialogResult.Yes)||FileSystem.GetFileSize(strPageFile)<30000000)
					{
						strTemp=System.IO.File.ReadAllText(strPageFile,Encoding.GetEncoding("UTF-8")); 	//Read the file and save it in the strTemp
				
						LINK_STRUCT[] retLinks = null;
						retLinks = XMLExtentionCollection.Extensions[0].ExecuteExtractLinks("YouTube", this, strTemp);
						if(retLinks.Length != 0)
						{
							foreach(LINK_STRUCT l in retLinks)
							{
								// Links go onto the trailer only when Start came from one; caching
								// that trailer lets later requests reuse the links.
								if (trailer != null) trailer.links.Add(l);
								lstLinks.Add(l);
							}
							if (trailer != null) TrailerCollection.theCache.Add(trailer);
							if (lstLinks.Count > 0)
							{
								// Only the first extracted link is used.
								lstLinksStartDownload(0);
							}
						}
					}
				}
				else
				{
					// Resource 2 is shown when the page file was never written.
					MessageBox.Show(Localization.GetResourceString(2));
				}
			}
		}

		/// <summary>
		/// Start putting link to the download list
		/// </summary>
		/// <param name="startWhich"></param>
		private void lstLinksStartDownload(int startWhich)
		{
			canceled=false;
			// Refuses while the WebClient is still busy and shows resource 85.
			if(lstLinks.Count>=startWhich && wcCheck.IsBusy!=true)
			{
				try
				{
					// ".flv" is appended unless the name already ends with it: "clip" becomes
					// "clip.flv", "clip.flv" stays, and "a.flv.txt" becomes "a.flv.txt.flv".
					if (DownloadFileName.LastIndexOf(".flv")==-1||DownloadFileName.LastIndexOf(".flv")!=DownloadFileName.Length-".flv".Length) DownloadFileName+=".flv";
					LinkCatched=((LINK_STRUCT)lstLinks[startWhich]).Link;
					
					// No file is downloaded here; the event only hands LinkCatched and
					// DownloadFileName to the listener.
					OnLinkAckquireCompletedEvent(new AsyncCompletedEventArgs(null,false,null));
                    
				}
				catch
				{
					MessageBox.Show(Localization.GetResourceString(3));
				}
			}
			else
			{
				MessageBox.Show(Localization.GetResourceString(85));
			}
		}

		/// <summary>
		/// Get the full flv file name
		/// </summary>
		/// <param name="getpath">Get path?</param>
		/// <returns></returns>
		private string GetGoogleFLVName(bool getpath)
		{
			string path=Path.GetFullPath(CWebBehavior.CurrentBehavior.GetTempFolder());
			Trailer t=TrailerCollection.theCache.FindInCollection(UrlToGet);
			// A cached trailer's non-blank name wins; otherwise a title from a saved page is used,
			// and failing that, the name derived from the URL.
			if (t!=null&&t.name.Trim()!="")
			{
				// With a path, the second argument to StablizeFileName is 258 minus the length of
				// the folder prefix, e.g. 246 for the 12-character "C:\App\Temp\".
				return getpath?path+"\\"+ FileSystem.StablizeFileName(t.name,258-(path+"\\").Length):FileSystem.StablizeFileName(t.name);
			}
			else
			{
				string strTemp=GetFLVFilename(getpath,false);
				return strTemp.Trim()==""?(getpath?path+"\\"+FileSystem.StablizeFileName(FileSystem.ExtractFileName(UrlToGet,"/"),258-(path+"\\").Length):FileSystem.StablizeFileName(FileSystem.ExtractFileName(UrlToGet,"/"))):strTemp;
			}
		}

		/// <summary>
		/// Get the flv file saved name from downloaded google file
		/// </summary>
		/// <param name="getpath"></param>
		/// <param name="deleteintermediatefiles">Whether the google file is deleted at last</param>
		/// <returns></returns>
		private string GetFLVFilename(bool getpath,bool deleteintermediatefiles)
		{
			string path=Path.GetFullPath(CWebBehavior.CurrentBehavior.GetTempFolder());
			try
			{
				// Looks for a page already saved under the URL-derived name. When it is missing,
				// too large, declined, has no title match or fails to read, that URL-derived name
				// is returned instead.
				if (File.Exists(path+"\\"+FileSystem.StablizeFileName(FileSystem.ExtractFileName(UrlToGet,"/"))))
				{
					if ((FileSystem.GetFileSize(path+"\\"+FileSystem.StablizeFileName(FileSystem.ExtractFileName(UrlToGet,"/")))>30000000 && MessageBox.Show("File size is bigger than 30MB, continue?","AlriFen v.2",MessageBoxButtons.YesNo)==DialogResult.Yes)||FileSystem.GetFileSize(path+"\\"+FileSystem.StablizeFileName(FileSystem.ExtractFileName(UrlToGet,"/")))<30000000)
					{
						string strTemp=File.ReadAllText(path+"\\"+FileSystem.StablizeFileName(FileSystem.ExtractFileName(UrlToGet,"/")),Encoding.GetEncoding("UTF-8"));
						// The lazy match runs from the marker comment to the first closing h1, and
						// only the first match is used: "<!-- begin main presentation code
						// -->\n<h1>My Clip</h1>" gives "My_Clip" before StablizeFileName.
						string strPattern1= "<!-- begin main presentation code -->(.|\n)*?</h1>";
						Regex r = new Regex(strPattern1, RegexOptions.IgnoreCase);
						MatchCollection mc=r.Matches(strTemp);
						if (mc.Count!=0)
						{
							string FLVname="";
							foreach(Match m in mc)
							{
								FLVname=FileSystem.StablizeFileName(m.Value.Replace("<!-- begin main presentation code -->","")
									.Replace(" ","_")
									.Replace("<h1>","")
									.Replace("</h1>","")
									.Replace("\n","")
									.Replace("\r","")
									.Replace("\t",""));
								break;
							}
							if (deleteintermediatefiles) File.Delete(path+"\\"+FileSystem.StablizeFileName(FileSystem.ExtractFileName(UrlToGet,"/")));
							return (getpath?path+"\\":"") + FLVname; 
						}
						else
						{
							return (getpath?path+"\\":"") + FileSystem.StablizeFileName(FileSystem.ExtractFileName(UrlToGet,"/")); 
						}
					}
					else
					{
						return (getpath?path+"\\":"") + FileSystem.StablizeFileName(FileSystem.ExtractFileName(UrlToGet,"/")); 
					}
				}
				else
				{
					return (getpath?path+"\\":"") + FileSystem.StablizeFileName(FileSystem.ExtractFileName(UrlToGet,"/")); 
				}
			}
			catch
			{
				return (getpath?path+"\\":"") + FileSystem.StablizeFileName(FileSystem.ExtractFileName(UrlToGet,"/")); 
			}
		}

		/// <summary>
		/// The entry point of the item
		/// </summary>
		/// <param name="strURL"></param>
		public override void Start(string strURL)
		{
			canceled=false;
			UrlToGet=strURL;
			if (UrlToGet.Trim()!="")
			{
				// A cached trailer that already has links skips the page download.
				Trailer t=TrailerCollection.theCache.FindInCollection(strURL);
				if (t!=null&&t.links.Count>0)
				{
					Start(t);
				}
				else
				{
					CommonFunctions.OnSetStatus("",-1);
					lstLinks.Clear();
					
					// DownloadFileName is taken before trailing slashes are trimmed below, while
					// the page file path is computed after trimming.
					DownloadFileName=GetGoogleFLVName(false);

					// Trailing slashes are stripped from UrlToGet, so ".../watch?v=abc/" loses its
					// final "/".
					try 
					{
						//Getting the google file
						while(UrlToGet.Length>0 && UrlToGet.Substring(UrlToGet.Length-1,1)=="/") UrlToGet=UrlToGet.Substring(0,UrlToGet.Length-1);
						CommonFunctions.ArrangeAuthontication(wcCheck,myProxy);
						CWebBehavior.CurrentBehavior.ArrangeWebClient(wcCheck);
						strPageFile=GetGoogleFLVName(true);
						// The root-level "?" form is rewritten to "watch?" only in the requested
						// URI, and UrlToGet keeps its original text. The download completes
						// asynchronously.
						wcCheck.DownloadFileAsync(new Uri(UrlToGet.Replace("http://youtube.com/?","http://youtube.com/watch?")),strPageFile);
					}
					catch
					{
						MessageBox.Show(Localization.GetResourceString(3));
					}
				}
			}
			else
			{
				MessageBox.Show(Localization.GetResourceString(4));
			}
		}
		public override void Start(Trailer t)
		{
			UrlToGet=t.url;

			DownloadFileName=GetGoogleFLVName(false);
			
			if (t.links.Count==0)
			{
				// Remembering the trailer lets CheckDownloadFileCompleted attach the found links
				// to it and cache it.
				trailer=t;
				Start(t.url);
			}
			else
			{
				StartFromTrailerLinks(t);
			}
		}
		public override void StartFromTrailerLinks(Trailer t)
		{
			// Needs at least one stored link. Only the first is used, and its Ext is appended
			// unless the name already ends with it; no download takes place.
			LinkCatched=((LINK_STRUCT)t.links[0]).Link;
			if (DownloadFileName.LastIndexOf(((LINK_STRUCT)t.links[0]).Ext)==-1||DownloadFileName.LastIndexOf(((LINK_STRUCT)t.links[0]).Ext)!=DownloadFileName.Length-((LINK_STRUCT)t.links[0]).Ext.Length) DownloadFileName+=((LINK_STRUCT)t.links[0]).Ext;
			OnLinkAckquireCompletedEvent(new AsyncCompletedEventArgs(null,false,null));
		}
	}
}
