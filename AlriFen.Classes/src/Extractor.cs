using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows;
using System.Web;


namespace AlriFen.Classes
{
    /// <summary>
    /// Strips angle-bracket tags from text and extracts double-quoted img src values from HTML.
    /// </summary>
    public class Extractor
    {
        public Extractor() { 
            
        }

        // Return the index of the first occurrence of close_char following the position Position
        static int FoundOpener(string text, int Position)
        {
            int x = 0;

            // The search starts after the '<' itself. With no closing '>', the last index is
            // returned, so an unclosed tag removes everything to the end of the text.
            x = text.IndexOf('>', Position + 1);
            if (x == -1)
                x = text.Length - 1;

            return x;
        }

        // Extract all text between angle brackets
        public static string Extract(string srctext)
        {
            int x = 0;
            int pos_final = 0;
            int intLength = 0;
            int intEndVal = srctext.Length - 1;

            while (x <= intEndVal )
            {
                // Found an opening angle bracket
                if (srctext.Substring(x, 1) == "<")
                {
                    // Find the next closing angle bracket
                    pos_final = FoundOpener(srctext, x);    
                    // Calculate the length of the text that needs to be removed
                    intLength = CalculateLength(x, pos_final);
                    // E.g. "a<b>c": x=1 and pos_final=3 give length 3, leaving "ac". Stepping back
                    // one place rechecks the same index, so adjacent tags such as "<a><b>" are
                    // both removed.
                    srctext = srctext.Remove(x, intLength);
                    // Adjust the source text length
                    intEndVal = srctext.Length - 1;
                    // Move back one character and continue
                    x--;
                }

                x++;
            }

            // Now do some tidying up
            // Squash duplicate spaces
            for ( ; srctext.Length > 1 && srctext.IndexOf("  ", 0) > -1 ; )
            {
                // Replace one instance of duplicated tabs or spaces
                srctext = srctext.Replace("  ", " ");
            }

            
            // Squash duplicate returns
            for (; srctext.IndexOf("\n\n", 0) > -1 || srctext.IndexOf("\n \n", 0) > -1 || srctext.IndexOf("\r\n\r\n", 0) > -1 || srctext.IndexOf("\r\n \r\n", 0) > -1; )
            { 
                // Replace duplicated newlines with a single one
                srctext = srctext.Replace("\r\n\r\n", "\r\n");
                srctext = srctext.Replace("\r\n \r\n", "\r\n");
                srctext = srctext.Replace("\n\n", "\n");
                srctext = srctext.Replace("\n \n", "\n");
            }
            // Each Replace pass only halves a run, so the loops repeat until none remain, e.g.
            // four spaces become two, then one.
            return srctext;
        }


        // Calculates the length of text to be removed
        private static int CalculateLength(int start, int final)
        {
            // Both ends are inclusive: start 2 and final 5 give 4.
            return (final - start) + 1;     
        }

        /// <summary>
        /// Returns the first src found, or an empty string when there is no match.
        /// </summary>
        public static string GetImageFromPage(string s) {
            MatchCollection ms = GetImageMatchCollectionFromPage(s);
            if (ms.Count != 0)
            {
                return ms[0].Groups[1].Value;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Returns null rather than an empty array when there is no match.
        /// </summary>
        public static string[] GetImagesFromPage(string s)
        {
            MatchCollection ms = GetImageMatchCollectionFromPage(s);
            if (ms.Count != 0)
            {
                string[] images = new string[ms.Count];
                int i = 0;
                foreach (Match m in ms)
                {
                    images[i] = m.Groups[1].Value;
                    i++;
                }
                return images;
            }
            else
            {
                return null;
            }

        }
        public static MatchCollection GetImageMatchCollectionFromPage(string s)
        {
            // Matches only when src is the first attribute right after "<img ", in double quotes,
            // with no whitespace in the value. Case is ignored.
            Regex r = new Regex("<img src=\"([\\S]+)\"", RegexOptions.IgnoreCase);
            MatchCollection ms = r.Matches(s);
            return ms;
        }
    }
}
