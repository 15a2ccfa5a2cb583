/*
 * Strips tag-like spans from text, collapses repeated spaces and blank lines, and pulls
 * double-quoted src values from img tags with a case-insensitive regex.
 */
using System;
using System.Text.RegularExpressions;

namespace AlriFen.Common.WindowsForms
{
	/// <summary>
	/// Summary description for Extractor.
	/// </summary>
	public class Extractor
	{
		public Extractor()
		{
		}
		
		public static string Extract (string srctext)
		{
			// remove all HTML tags
			int i;
			int j;
			int k;
			for(i=0;i<=srctext.Length-1;i++)
			{
				if(srctext.Substring(i,1) == "<")
				{
					// FoundOpener gives the next '>' after i, or the last index if there is none,
					// so an unclosed '<' removes the rest of the text; for "a<b>c" at i=1, j=3 and
					// k=3, leaving "ac".
					j=FoundOpener(srctext, i);
					k=CalculateLength(i,j);
					srctext=srctext.Remove(i,k);
					// Steps back so the character shifted into position i is checked next.
					i=i-1;
				}
			}
			int oldvalue=0;
			// Repeats until the length stops changing, since one Replace pass only halves each run
			// of spaces.
			while(oldvalue != srctext.Length)
			{
				oldvalue=srctext.Length;
				srctext=srctext.Replace("  "," ");
			}
			while(srctext.IndexOf ("\n\n",0) != -1 || srctext.IndexOf ("\n \n",0) != -1 || srctext.IndexOf ("\r\n\r\n",0) != -1 || srctext.IndexOf ("\r\n \r\n",0) != -1)
				srctext=srctext.Replace("\r\n\r\n","\r\n").Replace ("\r\n \r\n","\r\n").Replace ("\n\n","\n").Replace("\n \n","\n");
			return srctext;
		}

		private static int FoundOpener(string text, int Position)
		{
			int e=0;
			e=text.IndexOf('>', Position+1);
			if(e == -1)
				e=text.Length-1;
			return e;
		}

		private static int CalculateLength(int start, int final)
		{	int length=0;
			length=final-start+1;
			return length;

		}

		#region proper code
		public static string GetImageFromPage (string s)
		{
			MatchCollection m = GetImageMatchCollectionFromPage (s);
			if (m.Count != 0)
				return m[0].Groups[1].Value;
			return "";
		}

		public static string[] GetImagesFromPage (string s)
		{
			MatchCollection m = GetImageMatchCollectionFromPage (s);
			if (m.Count != 0)
			{
				string[] ret = new string[m.Count];
				int i = 0;
				foreach(Match match in m)
				{
					ret[i] = match.Groups[1].Value;
					i++;
				}
				return ret;
			}

			// Returns null rather than an empty array when nothing matches.
			return null;
		}

		public static MatchCollection GetImageMatchCollectionFromPage (string s)
		{
			// Matches only when src directly follows "<img " in double quotes and the value has no
			// whitespace.
			Regex r = new Regex("<img src=\"([\\S]+)\"", RegexOptions.IgnoreCase);
			return r.Matches (s);
		}
		#endregion
	}
}
