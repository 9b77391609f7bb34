/*
 * Shared setup for every test class. The static constructor runs once: it makes a temporary folder
 * holding the account list and served files, starts the local HTTP server on it, and routes
 * WebRequest traffic through that server as the default proxy. It then starts one STA thread
 * running a message loop and keeps a control created there, so Ui can marshal work onto that
 * thread with Invoke. The other helpers build on Ui: forms are created, clicked, read and closed
 * there, and private fields and handlers are reached by reflection. Test parallelization is off
 * for the assembly because every class shares this state, Settings.Default and the process
 * environment.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using RapidWare.Properties;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RapidWare.Tests
{
    /// <summary>
    /// One UI thread with a message loop for every form of the tests, and one RapidShare stand-in
    /// serving a temporary folder, reached through the default proxy.
    /// </summary>
    public static class TestHost
    {
        /// <summary>
        /// The control whose thread Invoke runs work on.
        /// </summary>
        private static Control marshal;
        public static RapidShareServer.RapidShareServer Server;
        /// <summary>
        /// Dir holds accounts.txt, configs and logs; Files holds the served files.
        /// </summary>
        public static string Dir;
        public static string Files;

        static TestHost()
        {
            Start();
        }

        private static void Start()
        {
            Dir = Path.Combine(Path.GetTempPath(), "rwx-" + Guid.NewGuid().ToString("N"));
            Files = Path.Combine(Dir, "files");
            Directory.CreateDirectory(Files);
            // One line per account; the tests treat alice as valid, bob as expired and carol as
            // lacking direct downloads.
            File.WriteAllText(Path.Combine(Dir, "accounts.txt"),
                "alice secret 4102444800 1 10485760\nbob secret 1000000000 1 100\ncarol secret 4102444800 0 2048\n");
            Server = new RapidShareServer.RapidShareServer(0, Dir, 0);
            Server.Start();
            // Every WebRequest goes to the server, except requests to the loopback addresses in
            // the bypass list.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + Server.Port, true, new string[] { "127\\.0\\.0\\.1", "localhost" });

            // The UI thread reaches no static member, since they wait for this constructor.
            ManualResetEvent ready = new ManualResetEvent(false);
            Control control = null;
            Thread thread = new Thread(delegate()
            {
                control = new Control();
                control.CreateControl();
                // Reading Handle forces the window handle to exist on this thread, which Invoke
                // needs.
                IntPtr handle = control.Handle;
                ready.Set();
                // Runs the message loop for the rest of the process.
                Application.Run();
            });
            // Windows Forms controls need a single-threaded apartment; as a background thread, it
            // doesn't keep the process alive.
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            // Waits until the handle exists, before any Ui call can be made.
            ready.WaitOne();
            marshal = control;
        }

        public static T Ui<T>(Func<T> function)
        {
            // Invoke blocks until the function has run on the UI thread and rethrows any exception
            // it raises to the caller.
            return (T)marshal.Invoke(function);
        }

        public static void Ui(Action action)
        {
            marshal.Invoke(action);
        }

        public static string AddFile(string name, int size)
        {
            byte[] bytes = new byte[size];
            // Seeded by the name's hash, so the same name gives the same bytes within a run; the
            // link uses the hash as its id and ends with the name.
            new Random(name.GetHashCode()).NextBytes(bytes);
            File.WriteAllBytes(Path.Combine(Files, name), bytes);
            return "http://rapidshare.com/files/" + Math.Abs(name.GetHashCode()) + "/" + name;
        }

        /// <summary>
        /// Saved settings for a form that starts without any box: a good account, no update
        /// check, no web UI, a new download folder.
        /// </summary>
        public static string ResetSettings()
        {
            string folder = Path.Combine(Dir, "dl-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // Reset restores the defaults first, so nothing from an earlier test survives.
            Settings.Default.Reset();
            Settings.Default.username = "alice";
            Settings.Default.password = "secret";
            Settings.Default.checkforupdates = false;
            Settings.Default.confirmclose = false;
            Settings.Default.webuienabled = false;
            Settings.Default.downloadfolder = folder;
            Settings.Default.downloads = null;
            Settings.Default.notepad = "";
            Settings.Default.Save();
            return folder;
        }

        public static RapidWare NewForm()
        {
            return Ui(delegate()
            {
                // Created and shown on the UI thread, so the form's handle and controls belong to
                // that thread.
                RapidWare form = new RapidWare();
                form.Show();
                return form;
            });
        }

        public static void Close(RapidWare form)
        {
            Ui(delegate() { form.Close(); form.Dispose(); });
        }

        public static T Get<T>(object owner, string name)
        {
            // Looks up an instance field of any visibility on the runtime type; with a wrong name
            // GetField returns null and the call throws.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        public static object Call(object owner, string name, params object[] args)
        {
            // Arguments must match the method's parameters; an overloaded name makes GetMethod
            // throw AmbiguousMatchException.
            return owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, args);
        }

        /// <summary>
        /// Calls a form's handler on the UI thread as a click would.
        /// </summary>
        public static void Click(RapidWare form, string handler)
        {
            // The form is the sender, with EventArgs.Empty as the args.
            Ui(delegate() { Call(form, handler, form, EventArgs.Empty); });
        }

        public static void SetText(RapidWare form, string control, string text)
        {
            // Setting Text raises the control's change events, as typing would.
            Ui(delegate() { Get<Control>(form, control).Text = text; });
        }

        public static string Text(RapidWare form, string control)
        {
            return Ui(delegate() { return Get<Control>(form, control).Text; });
        }

        public static bool WaitFor(Func<bool> condition, int seconds)
        {
            // For example, 10 seconds gives about 100 checks, 100 ms apart.
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end)
            {
                if (condition()) return true;
                Thread.Sleep(100);
            }
            // One last check after the deadline, so a condition that became true during the final
            // sleep still passes.
            return condition();
        }
    }
}
