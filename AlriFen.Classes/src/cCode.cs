/*
 * Compiles source text in C# or Visual Basic into an assembly and caches it in the AddIns folder
 * under the MD5 of the source. It then calls a named method on an instance of
 * AlriFen.Extensions.Extension from that assembly. GetAssembly either loads the cached DLL or
 * compiles with a fixed reference list plus the References entries. After compiling it copies the
 * produced DLL to its hash name and deletes the temporary files. Compile and execution problems
 * are shown in message boxes and give null.
 */
using System;
using System.Collections.ObjectModel;
using System.Text;
using System.IO;
using System.Reflection;
using System.CodeDom.Compiler;
using Microsoft.CSharp;
using Microsoft.VisualBasic;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace AlriFen.Classes
{
    public class Code
    {
        #region Statics
        /// <summary>
        /// Compilers shared by all Code instances; the C# one is used only for CODE_TYPE.CS, and
        /// the Visual Basic one for every other value.
        /// </summary>
        private static ICodeCompiler _vbcompiler = new Microsoft.VisualBasic.VBCodeProvider().CreateCompiler();
        private static ICodeCompiler _cscompiler = new Microsoft.CSharp.CSharpCodeProvider().CreateCompiler();

        /// <summary>
        /// One hasher shared by every GetMD5 call.
        /// </summary>
        private static MD5CryptoServiceProvider x = new MD5CryptoServiceProvider();

        #endregion

        private string _strCodeText = null;
        private string[] _a_strReferences = null;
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
        /// Hashes the UTF-8 bytes of the text and writes each of the 16 digest bytes as two
        /// lowercase hex digits, giving a 32-character name; a byte of 10 becomes "0a". A null
        /// argument throws.
        /// </summary>
        public static string GetMD5(string _strIn)
        {
            byte[] hashed = ASCIIEncoding.UTF8.GetBytes(_strIn);
            hashed = x.ComputeHash(hashed);
            StringBuilder sb = new StringBuilder();
            foreach (byte h in hashed) {
                sb.Append(h.ToString("x2").ToLower());
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns the invoked method's return value, or null when compilation fails, the assembly
        /// cannot be loaded or the call throws.
        /// </summary>
        public object GetAssembly(string _strMethodName, object[] _data)
        {
            ICodeCompiler com = null;
            if (_codetype == CODE_TYPE.CS)
                com = _cscompiler;
            else
                com = _vbcompiler;
            Assembly assembly = null;

            string x = CodeText;
            // The key covers only the source text, so changing References or CodeType alone reuses
            // an existing DLL.
            string md5 = GetMD5(x);
            // In First We Check if Its Already exists

            if (!File.Exists(Application.StartupPath + "\\AddIns\\" + md5 + ".dll"))
            {

                CompilerParameters cp = new CompilerParameters();
                cp.GenerateInMemory = false;
                // Temp files go to AddIns with keepFiles true, so the compiled DLL stays on disk
                // to be copied below; the later loop removes them.
                cp.TempFiles = new TempFileCollection(
                    Application.StartupPath + "\\"+ "AddIns\\",
                    true
                );
                cp.ReferencedAssemblies.Add("System.dll");
                cp.ReferencedAssemblies.Add("System.XML.dll");
                cp.ReferencedAssemblies.Add("System.Data.dll");
                cp.ReferencedAssemblies.Add("System.Drawing.dll");
                cp.ReferencedAssemblies.Add("System.Windows.Forms.dll");
                cp.ReferencedAssemblies.Add("System.Windows.Forms.dll");
                cp.ReferencedAssemblies.Add("AlriFen.Classes.dll");
                cp.ReferencedAssemblies.Add("System.Web.dll");

                cp.ReferencedAssemblies.Add("GlacialList.dll");
                cp.ReferencedAssemblies.Add("MyDownloader.App.dll");                
                cp.ReferencedAssemblies.Add("MyDownloader.Core.dll");
                cp.ReferencedAssemblies.Add("MyDownloader.Extension.dll");
                cp.ReferencedAssemblies.Add("OpenSmtp.dll");                
                cp.ReferencedAssemblies.Add("Newtonsoft.Json.dll");
                cp.ReferencedAssemblies.Add("MyDownloader.Extension.AntiVirus.dll");
                cp.ReferencedAssemblies.Add("MyDownloader.Extension.Notifications.dll");                

                try
                {
                    if (_a_strReferences != null)
                    {
                        foreach (string str in _a_strReferences)
                        {
                            
                            try
                            {
                                if (str != null && str.Trim()!="")
                                {
                                    // Each extra reference is tried in AddIns, then in the startup
                                    // folder, and otherwise passed on as given for the compiler to
                                    // resolve. Blank entries are skipped, and an error on one
                                    // entry does not stop the others.
                                    if (File.Exists(Application.StartupPath + "\\AddIns\\" + str))
                                        cp.ReferencedAssemblies.Add(Application.StartupPath + "\\AddIns\\" + str);
                                    else if (File.Exists(Application.StartupPath + "\\" + str))
                                        cp.ReferencedAssemblies.Add(Application.StartupPath + "\\" + str);
                                    else
                                        cp.ReferencedAssemblies.Add(str);
                                }
                            } catch
                            {
                            }
                        }
                    }
                } catch {
                }

                CompilerResults cr = com.CompileAssemblyFromSource(cp, x);
                // Warnings alone also bring up the message box, but only errors stop the DLL from
                // being used.
                if (cr.Errors.HasErrors || cr.Errors.HasWarnings)
                {
                    string strErrors = cr.Errors.Count.ToString() + " Compile Errors:\n";
                    string strWarnings = cr.Errors.Count.ToString() + " Compile Warnings:\n";

                    for (int i = 0; i <= (cr.Errors.Count - 1); i++)
                    {
                        if (!cr.Errors[i].IsWarning)
                            strErrors += "Number :" + cr.Errors[i].ErrorNumber + " Line : " + cr.Errors[i].Line.ToString() + " Column : " + cr.Errors[i].Column.ToString() + " - " + cr.Errors[i].ErrorText + "\n";
                        else
                            strWarnings += "Number :" + cr.Errors[i].ErrorNumber + " Line : " + cr.Errors[i].Line.ToString() + " Column : " + cr.Errors[i].Column.ToString() + " - " + cr.Errors[i].ErrorText + "\n";
                    }
                    if ((strErrors + "\n" + strWarnings).Length > 0)
                        MessageBox.Show(strErrors + "\n" + strWarnings);
                }

                if (!cr.Errors.HasErrors)
                {
                    foreach (object o in cr.TempFiles)
                    {
                        string filePath = (string)o;
                        // Picks temp files ending in .dll. For a temp path ending in
                        // \AddIns\tmp1.dll, cutting the 8-character file name leaves the AddIns
                        // folder, so the copy lands at AddIns\ plus the hash plus .dll, the path
                        // loaded below.
                        if (filePath.Substring(filePath.Length - 4, 4).ToLower() == ".dll")
                        {
                            string fileName = FileSystem.ExtractFileName(filePath, "\\");
                            File.Copy(filePath, filePath.Substring(0, filePath.Length - fileName.Length) + md5 + ".dll");
                        }
                    }
                }
                // All temp files, including the DLL the compiler produced, are deleted whatever
                // the outcome; failed deletes are ignored.
                foreach (object o in cr.TempFiles)
                {
                    string filePath = (string)o;
                    try
                    {
                        File.Delete(filePath);
                    }
                    catch
                    {
                    }
                }

                if (cr.Errors.HasErrors)
                    return null;

                assembly = Assembly.LoadFrom(Application.StartupPath + "\\AddIns\\" + md5 + ".dll");
            }
            else
            {
                assembly = Assembly.LoadFrom(Application.StartupPath + "\\AddIns\\" + md5 + ".dll");
            }

            

            if (assembly == null)
            {
                MessageBox.Show("Cannot load assembly");
                return null;
            }

            // Assembly.CreateInstance returns null when the type is missing, so the GetType call
            // below then fails inside the try and is reported as an execution error.
            object o2 = assembly.CreateInstance("AlriFen.Extensions.Extension");
            object[] parameters = _data;
            try
            {
                // Late-bound call by method name. _data must match a public method's parameter
                // count and types; otherwise the binder throws and null is returned.
                object retValue =
                o2.GetType().InvokeMember(_strMethodName,
                    BindingFlags.InvokeMethod,
                    null,
                    o2,
                    parameters);
                // retValue holds the return value
                return retValue;
            }
            catch (Exception e)
            {
                MessageBox.Show("Execution Error: " + e.Message);
                return null;
            }
        }
    }
    public class CodeCollection : Collection<Code>
    {
    }
}
