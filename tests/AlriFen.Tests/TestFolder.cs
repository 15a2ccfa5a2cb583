using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Windows.Forms;
using AlriFen.Common.WindowsForms;
using AlriFen.Events;
using AlriFen.Extension;
using AlriFen.Localization;
using Xunit;

// One test at a time: Mono's loader has crashed the test host when the test classes loaded
// assemblies on several threads at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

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
    /// The tests of a site: its behaviour as Program creates it, once a class, beside the real
    /// listing form, in the process started from the test folder.
    /// </summary>
    public abstract class SiteTests<T> where T : WebBehavior
    {
        protected static T behavior;
        protected static frmListing listing;

        protected SiteTests()
        {
            if (behavior != null || !TestFolder.IsStartupPath)
                return;
            behavior = Site.Open<T>();
            listing = (frmListing)AvailableExtentions.CurrentFrmListing;
        }

        protected static ITrailer Item(int i)
        {
            return behavior.ParentCollection.Items[i];
        }

        /// <summary>
        /// The toolbar's Downloaded node carries the behaviour, and a click on it lists the clip
        /// downloaded under this name and URL.
        /// </summary>
        protected static void ClickOnDownloadedListsIt(string name, string url)
        {
            ITreeNode[] nodes = behavior.ArrangeToolbar();
            TreeNode[] found = ((TreeNode)nodes[0]).Nodes.Find("NodeDownloaded", true);
            Assert.Same(behavior, ((ITreeNode)found[0]).WebBehavior);
            ITrailer t = behavior.CreateTrailer();
            t.Name = name;
            t.Url = url;
            behavior.DownloadedTrailers.Items.Clear();
            behavior.DownloadedTrailers.Add(t);
            listing.TxtSearch.Text = "";

            behavior.OnToolBarClick((ITreeNode)found[0]);

            Assert.Equal("DOWNLOADED", behavior.CurrentPageTypeName);
            Assert.Equal(name, listing.Trailers_list.Items[0].Text);
            listing.Hide();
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
        /// Pumps the thread's messages (the page loads and link forms run on them) until done, for
        /// at most 20 seconds.
        /// </summary>
        public static void WaitFor(Func<bool> done)
        {
            for (DateTime end = DateTime.Now.AddSeconds(20); !done() && DateTime.Now < end; Thread.Sleep(20))
                Application.DoEvents();
        }

        /// <summary>
        /// The link the behaviour reports once start has run, waiting while its page loads.
        /// </summary>
        public static LinkAckquiredFromBehaviourEventArgs Acquire(Action start)
        {
            LinkAckquiredFromBehaviourEventArgs got = null;
            LinkAckquiredFromBehaviourEventHandler handler = delegate(object sender, LinkAckquiredFromBehaviourEventArgs e) { got = e; };
            BehaviourEvents.LinkAcquiredFromBehaviour += handler;
            try
            {
                start();
                WaitFor(() => got != null);
            }
            finally
            {
                BehaviourEvents.LinkAcquiredFromBehaviour -= handler;
            }
            Assert.NotNull(got);
            return got;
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
