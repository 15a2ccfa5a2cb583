/*
 * Compiles extension source text held in Code objects with the VB or C# CodeDom provider and
 * caches each build as a DLL in the AddIns folder under the startup path. It then loads that DLL
 * and invokes a named method on it by reflection. The cache key is the lowercase hex MD5 of the
 * source text, so identical text reuses the cached DLL and any edit produces a new file name.
 * Compile diagnostics and invocation errors are shown in message boxes with translated text rather
 * than thrown. Every Code instance shares the two providers and the hash object.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using AlriFen.Localization;

namespace AlriFen.Extension
{
    /// <summary>
    /// GetAssembly picks its compiler from this value: CS selects C#, and every other value, VB
    /// included, selects VB.
    /// </summary>
    public enum CODE_TYPE : int
    {
        VB = 0,
        CS = 1,
    }

    public class Code
    {
        /// <summary>
        /// Both providers are created once, when the type is first used, and reused by every
        /// compilation.
        /// </summary>
        private static CodeDomProvider _vbcompiler = CodeDomProvider.CreateProvider("VB");
        private static CodeDomProvider _cscompiler = CodeDomProvider.CreateProvider("C#");
        private static MD5CryptoServiceProvider _md5 = new MD5CryptoServiceProvider();

        private string _strCodeText;
        /// <summary>
        /// Extra references for compilation. GetAssembly resolves each entry against the AddIns
        /// folder first, then the startup folder, and otherwise passes it through unchanged.
        /// </summary>
        private string[] _a_strReferences;
        private CODE_TYPE _codetype;

        public string CodeText
        {
            get { return _strCodeText; }
            set { _strCodeText = value; }
        }

        public string[] References
        {
            get { return _a_strReferences; }
            set { _a_strReferences = value; }
        }

        public CODE_TYPE CodeType
        {
            get { return _codetype; }
            set { _codetype = value; }
        }

        /// <summary>
        /// Hashes the UTF-8 bytes of the input and writes each of the 16 digest bytes as two
        /// lowercase hex digits, giving a 32-character string; for example, the byte 0x0A becomes
        /// "0a". A null input throws in GetBytes.
        /// </summary>
        public static string GetMD5(string _strIn)
        {
            byte[] hash = Encoding.UTF8.GetBytes(_strIn);
            hash = _md5.ComputeHash(hash);

            StringBuilder builder = new StringBuilder();
            foreach (byte value in hash)
            {
                builder.Append(value.ToString("x2").ToLower());
            }

            return builder.ToString();
        }

        /// <summary>
        /// Compiles CodeText into AddIns\&lt;md5&gt;.dll unless that file already exists, then
        /// loads it and invokes the named method on a AlriFen.Extension.XmlExtension instance.
        /// Returns null after compile errors, load failure or an exception in the invoked method.
        /// </summary>
        public object GetAssembly(string _strMethodName, object[] _data)
        {
            // A CodeType outside the enum falls through to the VB provider as well.
            CodeDomProvider provider = null;
            if (_codetype == CODE_TYPE.CS)
            {
                provider = _cscompiler;
            }
            else
            {
                provider = _vbcompiler;
            }

            Assembly assembly = null;
            string codeText = CodeText;
            // The hash of the source text is also the cache file name, so checking for that file
            // is the whole cache lookup.
            string hash = GetMD5(codeText);
            // The path ends in a backslash, so appending hash + ".dll" forms a full file path.
            string addInsPath = Application.StartupPath + "\\AddIns\\";

            // When a DLL for this exact source already exists, compilation is skipped and
            // References is never read.
            if (!File.Exists(addInsPath + hash + ".dll"))
            {
                CompilerParameters parameters = new CompilerParameters();
                // With GenerateInMemory off and temp files rooted in AddIns, the compiler writes
                // its output DLL into that folder, where it is copied under the hash name below.
                parameters.GenerateInMemory = false;
                parameters.TempFiles = new TempFileCollection(addInsPath, true);
                // The fixed reference set is framework assemblies plus the application's own and
                // bundled libraries, all given by bare file name.
                parameters.ReferencedAssemblies.Add("System.dll");
                parameters.ReferencedAssemblies.Add("System.Xml.dll");
                parameters.ReferencedAssemblies.Add("System.Data.dll");
                parameters.ReferencedAssemblies.Add("System.Drawing.dll");
                parameters.ReferencedAssemblies.Add("System.Windows.Forms.dll");
                parameters.ReferencedAssemblies.Add("System.Windows.Forms.dll");
                parameters.ReferencedAssemblies.Add("AlriFen.Common.WindowsForms.dll");
                parameters.ReferencedAssemblies.Add("AlriFen.Localization.dll");
                parameters.ReferencedAssemblies.Add("System.Web.dll");
                parameters.ReferencedAssemblies.Add("AlriFen.DUSystem.dll");
                parameters.ReferencedAssemblies.Add("AlriFen.Downloader.App.dll");
                parameters.ReferencedAssemblies.Add("AlriFen.Downloader.Core.dll");
                parameters.ReferencedAssemblies.Add("AlriFen.Extension.dll");
                parameters.ReferencedAssemblies.Add("OpenSmtp.dll");
                parameters.ReferencedAssemblies.Add("Newtonsoft.Json.dll");
                parameters.ReferencedAssemblies.Add("AlriFen.Extension.AntiVirus.dll");
                parameters.ReferencedAssemblies.Add("AlriFen.Extension.Notifications.dll");
                parameters.ReferencedAssemblies.Add("HtmlAgilityPack.dll");
                parameters.ReferencedAssemblies.Add("HtmlAgilityPack.Extension.dll");

                try
                {
                    // Each reference is tried against AddIns, then the startup folder, and
                    // otherwise passed through as is. For example, "Foo.dll" that exists only
                    // beside the executable becomes StartupPath\Foo.dll. Null or blank entries are
                    // skipped, and an exception on one entry is swallowed so the rest are still
                    // added.
                    if (_a_strReferences != null)
                    {
                        foreach (string reference in _a_strReferences)
                        {
                            try
                            {
                                if (reference != null && reference.Trim() != "")
                                {
                                    if (File.Exists(addInsPath + reference))
                                    {
                                        parameters.ReferencedAssemblies.Add(addInsPath + reference);
                                    }
                                    else if (File.Exists(Application.StartupPath + "\\" + reference))
                                    {
                                        parameters.ReferencedAssemblies.Add(Application.StartupPath + "\\" + reference);
                                    }
                                    else
                                    {
                                        parameters.ReferencedAssemblies.Add(reference);
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                catch
                {
                }

                // The whole CodeText is compiled as a single source unit.
                CompilerResults results = provider.CompileAssemblyFromSource(parameters, new string[] { codeText });

                // Diagnostics are shown when there are errors or warnings. Warnings alone do not
                // stop the build from being cached and used below. Both headers show the total
                // count of errors and warnings together.
                if (results.Errors.HasErrors || results.Errors.HasWarnings)
                {
                    string errors = results.Errors.Count.ToString() + " " + LanguageDictionary.Instance.GetStringTranslation("Addin Compile Errors") + ":\n";
                    string warnings = results.Errors.Count.ToString() + " " + LanguageDictionary.Instance.GetStringTranslation("Addin Compile Warnings") + ":\n";

                    for (int i = 0; i <= results.Errors.Count - 1; i++)
                    {
                        CompilerError error = results.Errors[i];
                        if (!error.IsWarning)
                        {
                            errors += string.Format(LanguageDictionary.Instance.GetStringTranslation("Number : {0} \nLine : {1} \nColumn : {2} \nError text: {3}"),
                                error.ErrorNumber, error.Line.ToString(), error.Column.ToString(), error.ErrorText);
                        }
                        else
                        {
                            warnings += string.Format(LanguageDictionary.Instance.GetStringTranslation("Number : {0} \nLine : {1} \nColumn : {2} \nWarning text:{3}"),
                                error.ErrorNumber, error.Line.ToString(), error.Column.ToString(), error.ErrorText);
                        }
                    }

                    if ((errors + "\n" + warnings).Length > 0)
                    {
                        MessageBox.Show(errors + "\n" + warnings);
                    }
                }

                // Only a build without errors is kept: the temporary .dll is copied beside itself
                // as <hash>.dll.
                if (!results.Errors.HasErrors)
                {
                    foreach (string tempFile in results.TempFiles)
                    {
                        if (tempFile.Substring(tempFile.Length - 4, 4).ToLower() == ".dll")
                        {
                            // ExtractFileName returns the part after the last backslash, so
                            // trimming that many characters from the end leaves the folder with
                            // its trailing separator.
                            string fileName = FileSystem.ExtractFileName(tempFile, "\\");
                            File.Copy(tempFile, tempFile.Substring(0, tempFile.Length - fileName.Length) + hash + ".dll");
                        }
                    }
                }

                // Deletes every temp file, the compiler's own DLL included. The hash-named copy is
                // not in TempFiles, so it survives as the cache. Failures to delete are ignored.
                foreach (string tempFile in results.TempFiles)
                {
                    try
                    {
                        File.Delete(tempFile);
                    }
                    catch
                    {
                    }
                }

                // On errors it returns null only after cleanup, so no cached DLL is left and the
                // next call compiles again.
                if (results.Errors.HasErrors)
                {
                    return null;
                }

                assembly = Assembly.LoadFrom(addInsPath + hash + ".dll");
            }
            else
            {
                assembly = Assembly.LoadFrom(addInsPath + hash + ".dll");
            }

            if (assembly == null)
            {
                MessageBox.Show(string.Format(LanguageDictionary.Instance.GetStringTranslation("Cannot load addin assembly: {0}"), hash));
                return null;
            }

            // The compiled source must define a public type with exactly this full name. If it
            // does not, CreateInstance yields null, the GetType call below throws, and the catch
            // reports that as an execution error.
            object instance = assembly.CreateInstance("AlriFen.Extension.XmlExtension");

            try
            {
                // Looks the method up by name and passes _data as its arguments. Its return value
                // comes back unchanged, so to ExecuteCode a method that returns null looks the
                // same as a failure.
                return instance.GetType().InvokeMember(_strMethodName, BindingFlags.InvokeMethod, null, instance, _data);
            }
            catch (Exception ex)
            {
                MessageBox.Show(LanguageDictionary.Instance.GetStringTranslation("Addin Execution Error") + ": " + ex.Message);
                return null;
            }
        }

        public Code()
        {
        }
    }

    /// <summary>
    /// Holds a site's code blocks in order; ExecuteCode tries them in that order.
    /// </summary>
    public class CodeCollection : Collection<Code>
    {
        public CodeCollection()
        {
        }
    }
}
