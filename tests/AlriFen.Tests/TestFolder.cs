using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Windows.Forms;
using AlriFen.Common.WindowsForms;
using AlriFen.Events;
using AlriFen.Extension;
using AlriFen.Localization;
using Xunit;

namespace AlriFen.Tests
{
    /// <summary>
    /// The program's parts find langs/, Sites/, AddIns/ and their folders through
    /// Application.StartupPath, which under the test host is the host's own folder: a test that
    /// needs them runs again in a process started from the test folder.
    /// </summary>
    internal static class TestFolder
    {
        public static readonly string Path = System.IO.Path.GetDirectoryName(new Uri(typeof(TestFolder).Assembly.CodeBase).LocalPath);

        private const string HostSource = "using System; using System.Reflection; static class Host { [STAThread] static void Main(string[] a) { "
            + "try { Type t = Assembly.LoadFrom(\"AlriFen.Tests.dll\").GetType(a[0]); object o = Activator.CreateInstance(t); t.GetMethod(a[1]).Invoke(o, null); if (o is IDisposable) ((IDisposable)o).Dispose(); Environment.Exit(0); } "
            + "catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); Environment.Exit(1); } } }";

        public static bool IsStartupPath
        {
            get { return System.IO.Path.GetFullPath(Application.StartupPath) == System.IO.Path.GetFullPath(Path); }
        }

        /// <summary>
        /// False when this process started in the test folder, so the test goes on here; else the
        /// test ran in a child process, whose failure fails it.
        /// </summary>
        public static bool RanTestThere(Type testClass, [CallerMemberName] string test = null)
        {
            if (IsStartupPath)
                return false;
            string host = System.IO.Path.Combine(Path, "TestsHost.exe");
            if (!File.Exists(host))
            {
                CompilerParameters parameters = new CompilerParameters(new string[] { "System.dll" }, host);
                parameters.GenerateExecutable = true;
                Assert.False(CodeDomProvider.CreateProvider("C#").CompileAssemblyFromSource(parameters, HostSource).Errors.HasErrors);
            }
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + host + "\" " + testClass.FullName + " " + test);
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.RedirectStandardError = true;
            start.WorkingDirectory = Path;
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process p = Process.Start(start))
            {
                Task<string> output = p.StandardOutput.ReadToEndAsync();
                Task<string> error = p.StandardError.ReadToEndAsync();
                if (!p.WaitForExit(90000))
                    p.Kill();
                p.WaitForExit();
                Assert.True(p.ExitCode == 0, output.Result + error.Result);
            }
            return true;
        }
    }

    /// <summary>
    /// A site behaviour as Program creates it, beside the real listing form, in the test folder.
    /// </summary>
    internal static class Site
    {
        public static T Open<T>() where T : WebBehavior
        {
            // The script compiler resolves its references from the current folder and writes to
            // AddIns beside the start-up folder, as the program does.
            Environment.CurrentDirectory = Application.StartupPath;
            foreach (string folder in new string[] { "AddIns", "Cache", "Temp" })
                Directory.CreateDirectory(System.IO.Path.Combine(Application.StartupPath, folder));
            if (!LanguageDictionary.Instance.ContainsKey("en-US"))
            {
                LanguageDictionary.Instance["en-US"] = new Language();
                LanguageDictionary.Instance.CurrentLanguage = LanguageDictionary.Instance["en-US"];
            }
            AvailableExtentions.CurrentFrmListing = new frmListing();
            return (T)Activator.CreateInstance(typeof(T));
        }

        /// <summary>
        /// Reads the sample (under Data/) as the behaviour's saved page of that list page and
        /// returns the paging it reports, null when none.
        /// </summary>
        public static PagingCompletedEventArgs Load(WebBehavior behavior, string page, int pageNumber, string search, string sample)
        {
            behavior.CurrentPageTypeName = page;
            behavior.CurrentPage = pageNumber;
            behavior.SearchString = search;
            File.Copy(System.IO.Path.Combine(Application.StartupPath, "Data", sample),
                behavior.GetSourceDir() + "/" + FileSystem.StablizeFileName(behavior.GetRssFile()), true);
            PagingCompletedEventArgs paging = null;
            PagingCompletedEventHandler handler = delegate(object sender, PagingCompletedEventArgs e) { paging = e; };
            BehaviourEvents.PagingCompleted += handler;
            try
            {
                behavior.OnPageLoadCompleted(null, new AsyncCompletedEventArgs(null, false, null));
            }
            finally
            {
                BehaviourEvents.PagingCompleted -= handler;
            }
            return paging;
        }
    }
}
