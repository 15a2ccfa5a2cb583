using System;
using System.IO;

namespace AlriFen.Classes
{
	/// <summary>
	/// Summary description for FileSystem.
	/// </summary>
	public class FileSystem
	{
		/// <summary>
		/// Replaces each character not allowed in Windows file names with '.', and cuts the result
		/// to 259 characters. Null or blank input gives "".
		/// </summary>
		public static string StablizeFileName(string strIn)
		{
			string extracted_name = "";

			if (strIn != null && strIn.Trim() != "")
			{
				extracted_name = strIn.Replace(":", ".").Replace("/", ".").Replace("\\", ".").Replace("<", ".").Replace(">", ".").Replace(">", ".").Replace("*", ".").Replace("?", ".").Replace("\"", ".").Replace("|", ".");
				if (extracted_name.Length > 260 - 1) extracted_name = extracted_name.Substring(0, 260 - 1);
			}

			return extracted_name;
		}

		/// <summary>
		/// Same replacement, but cut to maxLength - 10 characters; a maxLength below 10 makes
		/// Substring throw. Unlike the one-argument form, null input throws here.
		/// </summary>
		public static string StablizeFileName(string strIn, int maxLength)
		{
			string extracted_name = "";

			if (strIn.Trim() != "")
			{
				extracted_name = strIn.Replace(":", ".").Replace("/", ".").Replace("\\", ".").Replace("<", ".").Replace(">", ".").Replace(">", ".").Replace("*", ".").Replace("?", ".").Replace("\"", ".").Replace("|", ".");
				if (extracted_name.Length > maxLength-10) extracted_name = extracted_name.Substring(0, maxLength-10);
			}

			return extracted_name;
		}

		public static long GetFileSize(string file)
		{
			FileInfo fi = new FileInfo(file);
			return fi.Length;
		}

		/// <summary>
		/// Useful for extracting file path out of file and path string
		/// </summary>
		/// <param name="strfileName">File and path string</param>
		/// <param name="fileSep">path seperator</param>
		/// <returns>returns the path</returns>
		public static string ExtractFilePath(string strfileName, string fileSep)
		{
			// An empty separator falls back to a backslash.
			if (fileSep == "") fileSep = "\\";
			// With no separator in the string, LastIndexOf gives -1 and the result is "".
			return strfileName.Substring(0, strfileName.LastIndexOf(@fileSep) + 1);
		}

		/// <summary>
		/// Useful for extracting file name out of file and path string
		/// </summary>
		/// <param name="strfileName">File and path string</param>
		/// <param name="fileSep">path seperator</param>
		/// <returns>returns the file name</returns>
		public static string ExtractFileName(string strfileName, string fileSep)
		{
			if (strfileName.Trim() == "") return "not found";
			if (fileSep == "") fileSep = "\\";
			// A single trailing separator is dropped first, so "a\b\" gives "b".
			if (strfileName.Substring(strfileName.Length - 1, 1) == fileSep) strfileName = strfileName.Substring(0, strfileName.Length - 1);
			return strfileName.Substring(strfileName.LastIndexOf(fileSep) + 1);
		}

		/// <summary>
		/// Useful for extracting file extension out of file and path string
		/// </summary>
		/// <param name="strfileName">File and path string</param>
		/// <param name="fileSep">path seperator</param>
		/// <returns>returns the file extension</returns>
		public static string ExtractFileExtension(string strfileName, string fileSep)
		{
			if (strfileName.Trim() == "") return "";
			if (fileSep == "") fileSep = "\\";

			if (strfileName.Substring(strfileName.Length - 1, 1) == fileSep) return "";

			int i = strfileName.LastIndexOf(".");
			// Only a dot among the last five characters counts as an extension start, so "x.mpeg4"
			// gives ""; with no dot at all, i is -1 and "" is returned.
			if (i < 0 || i < strfileName.Length - 5) return "";

			return strfileName.Substring(i);
		}

		/// <summary>
		/// function to read all bytes in the stream
		/// </summary>
		/// <param name="stream">input stream</param>
		/// <param name="buffer">output buffer</param>
		/// <returns>number of bytes read</returns>
		public static int ReadAllBytesFromStream(Stream stream, byte[] buffer)
		{
			int total_read = 0;
			int read = 0;
			while (true)
			{
				int per_read = 0;
				try
				{
					per_read = stream.Read(buffer, total_read, Math.Min(1000, buffer.Length - total_read));
					if (per_read == 0) break;
				}
				catch
				{
					break;
				}
				total_read += per_read;
				read += per_read;
			}
			return read;
		}
   
	}
}
