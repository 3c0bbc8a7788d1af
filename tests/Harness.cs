using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DMX512control;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DMX512control.Tests
{
    /// <summary>
    /// The real FormMain, shown in a temporary working folder that holds a copy of the shipped
    /// DMX512control.xml, or no settings file when xml is "". Events are raised on the controls,
    /// so they run through the handlers that the layout attached.
    /// </summary>
    public sealed class Harness : IDisposable
    {
        public readonly string Folder;
        public readonly FormMain Form;
        private readonly string previousFolder = Environment.CurrentDirectory;

        public Harness(string xml = null, string folder = null)
        {
            Folder = folder ?? NewFolder();
            string shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "src", "DMX512control.xml");
            if (xml != "" && !File.Exists(Path.Combine(Folder, "DMX512control.xml"))) {
                File.WriteAllText(Path.Combine(Folder, "DMX512control.xml"), xml ?? File.ReadAllText(shipped));
            }
            Environment.CurrentDirectory = Folder;
            Form = new FormMain(new string[0]);
            Form.Show();
            Pump(100);
        }

        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "dmx512control-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>Setup > Open COM port with this name; returns the texts of the dialogs.</summary>
        public string[] ChoosePort(string port)
        {
            return WithDialogs(() => Click("MenuItemSetupOpenComPort"), dialog => {
                dialog.Controls.OfType<ComboBox>().Single().Text = port;
                dialog.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
            });
        }

        /// <summary>Opens the port to the master stand-in and waits until the master answered.</summary>
        public void OpenPort(string port)
        {
            ChoosePort(port);
            WaitFor(() => Get<ToolStripStatusLabel>("StatusBarConnectionStatus").Text == "DMX512 Master connected", 5000, "master connected");
        }

        /// <summary>
        /// Starts the master stand-in and the program in a new folder, opens the port and runs
        /// job; stand-in arguments such as "--fixtures 2" may be given.
        /// </summary>
        public static void WithMaster(Action<Socat, Harness> job, string args = "")
        {
            string folder = NewFolder();
            using (var master = Socat.Master(folder, args))
            using (var h = new Harness(folder: folder)) {
                h.OpenPort(master.Port);
                job(master, h);
            }
        }

        public T Get<T>(string name)
        {
            return (T)typeof(FormMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).GetValue(Form);
        }

        public void Set(string name, object value)
        {
            typeof(FormMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Form, value);
        }

        public object Call(string method, params object[] args)
        {
            return typeof(FormMain).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, args);
        }

        /// <summary>Raises an event the way the control itself does, through its On... method.</summary>
        public static void Raise(object control, string onMethod, EventArgs args)
        {
            MethodInfo m = control.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance)
                .First(x => x.Name == onMethod && x.GetParameters().Length == 1);
            m.Invoke(control, new object[] { args });
        }

        public void Type(string box, string text, Keys key = Keys.Return)
        {
            Control c = Get<Control>(box);
            c.Text = text;
            Raise(c, "OnKeyDown", new KeyEventArgs(key));
            Pump(20);
        }

        public void Click(string item)
        {
            object o = Get<object>(item);
            if (o is ToolStripItem) {
                ((ToolStripItem)o).PerformClick();
            }
            else {
                Raise(o, "OnClick", EventArgs.Empty);
            }
            Pump(20);
        }

        /// <summary>
        /// Runs action, which opens modal dialogs; a timer on this thread hands the n-th dialog
        /// that appears to the n-th handler, if any, and closes it unless the handler did.
        /// Returns the texts of each dialog's controls.
        /// </summary>
        public static string[] WithDialogs(Action action, params Action<Form>[] handlers)
        {
            var seen = new System.Collections.Generic.List<string>();
            Form current = null;
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) => {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible);
                if (dialog == current) {
                    return;
                }
                current = dialog;
                if (dialog == null) {
                    return;
                }
                seen.Add(string.Join("|", dialog.Controls.Cast<Control>().Select(c => c.Text)));
                if (seen.Count <= handlers.Length) {
                    handlers[seen.Count - 1](dialog);
                }
                if (dialog.Visible) {
                    dialog.DialogResult = DialogResult.OK;
                }
            };
            timer.Start();
            try {
                action();
            }
            finally {
                timer.Dispose();
            }
            return seen.ToArray();
        }

        /// <summary>Lets the message loop run until cond holds, or fails after timeoutMs.</summary>
        public static void WaitFor(Func<bool> cond, int timeoutMs = 5000, string what = "condition")
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!cond()) {
                if (DateTime.Now > end) {
                    throw new TimeoutException("Timed out waiting for " + what);
                }
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        public static void Pump(int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            do {
                Application.DoEvents();
                Thread.Sleep(5);
            } while (DateTime.Now < end);
        }

        /// <summary>Closes the window; the folder stays while keepFolder is set.</summary>
        public void Dispose()
        {
            Form.Close();
            Form.Dispose();
            Environment.CurrentDirectory = previousFolder;
            if (!KeepFolder) {
                try {
                    Directory.Delete(Folder, true);
                }
                catch (IOException) { }
            }
        }

        public bool KeepFolder;
    }
}
