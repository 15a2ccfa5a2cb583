using System;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using AlriFen.Extension;

namespace AlriFen.DUSystem
{
    public static class SystemUtility
    {
        /// <summary>
        /// Case-insensitive parse; an unknown name throws, which is how a behaviour reports a page it does not support.
        /// </summary>
        public static T GetEnumValue<T>(string _strValue) where T : struct
        {
            return (T)Enum.Parse(typeof(T), _strValue, true);
        }

        /// <summary>
        /// Returns the gunzipped file as UTF-8 text, or null on any failure, including a file that is not gzip data.
        /// </summary>
        public static string GZipDecompress(string filename)
        {
            try
            {
                using (FileStream source = File.Open(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (GZipStream decompressionStream = new GZipStream(source, CompressionMode.Decompress))
                using (MemoryStream uncompressedData = new MemoryStream())
                {
                    decompressionStream.CopyTo(uncompressedData);
                    return Encoding.UTF8.GetString(uncompressedData.ToArray());
                }
            }
            catch
            { }
            return null;
        }

        /// <summary>
        /// Adds the string unless the list holds it already; the case is kept.
        /// </summary>
        public static void AddToListIfNotAdded(ListBox lst, string strAdd)
        {
            for (int i = 0; i < lst.Items.Count; i++)
            {
                if ((string)lst.Items[i] == strAdd) return;
            }
            lst.Items.Add(strAdd);
        }

        /// <summary>
        /// Under Mono a setting still at its default is saved as an empty value, which the next
        /// start reads as Color.Empty or "" instead of the default; so every setting is given its
        /// own value before each save.
        /// </summary>
        public static void SaveDefaultValues(ApplicationSettingsBase settings)
        {
            settings.SettingsSaving += delegate(object sender, CancelEventArgs e)
            {
                foreach (SettingsProperty property in settings.Properties)
                    settings[property.Name] = settings[property.Name];
            };
        }
    }

    /// <summary>
    /// The FileSystem helpers for URLs, with "/" as the separator.
    /// </summary>
    public static class StringExtensions
    {
        public static string ExtractFileExtension(this string strfileName)
        {
            return FileSystem.ExtractFileExtension(strfileName, "/");
        }

        public static string ExtractFileName(this string strfileName)
        {
            return FileSystem.ExtractFileName(strfileName, "/");
        }

        public static string StablizeFileName(this string strIn)
        {
            return FileSystem.StablizeFileName(strIn);
        }
    }

    public static class DUAssemblyInfo
    {
        /// <summary>
        /// The application's version, as the updater compares it with the published one.
        /// </summary>
        public static string AssemblyVersion
        {
            get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }
    }
}
