/*
 * Provides static string helpers that join paths, replace characters not allowed in Windows file
 * names, and split off the folder, name or extension using a separator the caller chooses. It also
 * has helpers that read a file's size and fill a buffer from a stream in chunks. The path and name
 * helpers work on strings alone; only GetFileSize and ReadAllBytesFromStream touch files or
 * streams. Code.GetAssembly uses ExtractFileName to find the folder of its temporary DLL.
 */
using System;
using System.IO;

namespace AlriFen.Extension
{
    public class FileSystem
    {
        /// <summary>
        /// Returns the second part unchanged when it already starts with the first, so a full path
        /// is not prefixed twice. Otherwise it adds one separator only when neither side has one.
        /// For example, ("C:\a", "b", "\") and ("C:\a\", "b", "\") both give "C:\a\b".
        /// </summary>
        public static string CombinePath(string _strFirst, string _strSecond, string _strSep)
        {
            if (!_strSecond.StartsWith(_strFirst) && !_strSecond.StartsWith(_strSep) && !_strFirst.EndsWith(_strSep))
            {
                _strSecond = _strSep + _strSecond;
            }
            if (!_strSecond.StartsWith(_strFirst))
            {
                return _strFirst + _strSecond;
            }
            return _strSecond;
        }

        /// <summary>
        /// Replaces each of : / \ &lt; &gt; * ? " | with a dot, removes newlines, then cuts the
        /// result to 259 characters. Null or whitespace-only input gives an empty string. For
        /// example, "a:b?c" becomes "a.b.c".
        /// </summary>
        public static string StablizeFileName(string strIn)
        {
            string result = "";
            if (strIn != null && strIn.Trim() != "")
            {
                result = strIn.Replace(":", ".").Replace("/", ".").Replace("\\", ".").Replace("<", ".").Replace(">", ".").Replace(">", ".").Replace("*", ".").Replace("?", ".").Replace("\"", ".").Replace("|", ".").Replace("\n", "");
                if (result.Length > 259)
                {
                    result = result.Substring(0, 259);
                }
            }
            return result;
        }

        /// <summary>
        /// Uses the same replacements, but the length limit is maxLength minus 10; for example,
        /// maxLength 100 keeps at most 90 characters.
        /// </summary>
        public static string StablizeFileName(string strIn, int maxLength)
        {
            string result = "";
            if (strIn.Trim() != "")
            {
                result = strIn.Replace(":", ".").Replace("/", ".").Replace("\\", ".").Replace("<", ".").Replace(">", ".").Replace(">", ".").Replace("*", ".").Replace("?", ".").Replace("\"", ".").Replace("|", ".").Replace("\n", "");
                if (result.Length > maxLength - 10)
                {
                    result = result.Substring(0, maxLength - 10);
                }
            }
            return result;
        }

        /// <summary>
        /// FileInfo.Length throws when the file does not exist.
        /// </summary>
        public static long GetFileSize(string file)
        {
            FileInfo info = new FileInfo(file);
            return info.Length;
        }

        /// <summary>
        /// Keeps everything up to and including the last separator, and an empty separator means
        /// backslash. For example, "C:\a\b.txt" gives "C:\a\". With no separator, LastIndexOf
        /// returns -1 and the result is empty.
        /// </summary>
        public static string ExtractFilePath(string strfileName, string fileSep)
        {
            if (fileSep == "")
            {
                fileSep = "\\";
            }
            return strfileName.Substring(0, strfileName.LastIndexOf(fileSep) + 1);
        }

        /// <summary>
        /// Removes one trailing separator first, so a folder path gives its last folder name. For
        /// example, "C:\a\b\" gives "b", and "b.txt" with no separator comes back whole.
        /// </summary>
        public static string ExtractFileName(string strfileName, string fileSep)
        {
            if (string.IsNullOrEmpty(strfileName))
            {
                return "";
            }
            if (fileSep == "")
            {
                fileSep = "\\";
            }
            if (strfileName.Substring(strfileName.Length - 1, 1) == fileSep)
            {
                strfileName = strfileName.Substring(0, strfileName.Length - 1);
            }
            return strfileName.Substring(strfileName.LastIndexOf(fileSep) + 1);
        }

        /// <summary>
        /// Returns the text from the last dot only when that dot is among the last five characters,
        /// allowing up to four characters after it. For example, "clip.mpeg" gives ".mpeg" but
        /// "clip.html5x" gives "". Input shorter than three characters, or ending in the separator,
        /// gives "".
        /// </summary>
        public static string ExtractFileExtension(string strfileName, string fileSep)
        {
            if (strfileName.Trim() == "" || strfileName.Length < 3)
            {
                return "";
            }
            if (fileSep == "")
            {
                fileSep = "\\";
            }
            if (strfileName.Substring(strfileName.Length - 1, 1) == fileSep)
            {
                return "";
            }
            int index = strfileName.LastIndexOf(".");
            if (index < 0 || index < strfileName.Length - 5)
            {
                return "";
            }
            return strfileName.Substring(index);
        }

        /// <summary>
        /// Fills the buffer from the start in reads of at most 1000 bytes. It stops when the buffer
        /// is full, the stream returns 0, or a read throws; the exception is swallowed and the
        /// count so far is returned. For example, a 2500-byte buffer over a longer stream reads
        /// 1000, 1000 and 500 bytes and returns 2500.
        /// </summary>
        public static int ReadAllBytesFromStream(Stream stream, byte[] buffer)
        {
            int offset = 0;
            int total = 0;
            while (true)
            {
                int read = 0;
                try
                {
                    int count = Math.Min(1000, buffer.Length - offset);
                    if (count <= 0)
                    {
                        break;
                    }
                    read = stream.Read(buffer, offset, count);
                    if (read == 0)
                    {
                        break;
                    }
                }
                catch
                {
                    break;
                }
                offset += read;
                total += read;
            }
            return total;
        }

        public FileSystem()
        {
        }
    }
}
