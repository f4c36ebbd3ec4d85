/*
 * Sets up a per-process scratch folder and environment, then runs every test body on one
 * long-lived STA thread that owns a message loop. Ui.Run marshals each body onto that thread after
 * Env.Reset clears the ini file, the device table and the static connection fields in general, so
 * tests share only the thread. Reader starts a reader process through the stubs/reader script and
 * blocks until the device table lists its port. App shows a MainForm, closes message boxes from a
 * timer, and reads the form's private fields by reflection. The assembly runs one test at a time,
 * and the lazily created thread and the static state assume it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using tFxPet2;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tFxPet2.Tests
{
    /// <summary>
    /// The run's own folders and files: the ini file's ApplicationData, the device table, and the
    /// working folder where a Bluetooth reader's COMn link goes. Each test starts from no ini
    /// file and an empty table.
    /// </summary>
    public static class Env
    {
        /// <summary>
        /// Keyed by process id, so two test processes running at once get separate folders.
        /// </summary>
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "fxpet-tests-" + Process.GetCurrentProcess().Id);
        public static readonly string Repo;

        static Env()
        {
            // Climbs from the test binaries' folder towards the root until it finds stubs/reader;
            // that folder becomes Repo, the base of the script path that Reader runs.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "reader"))) dir = Path.GetDirectoryName(dir);
            Repo = dir;
            Directory.CreateDirectory(Root);
            // HOME and XDG_CONFIG_HOME point into Root, so on Unix ApplicationData resolves to
            // Root/config, where IniPath looks. The static constructor runs before the first use
            // of any Env member, and Ui.Run calls Env.Reset before each body, so these are set
            // before any MainForm exists.
            Environment.SetEnvironmentVariable("HOME", Root);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "config"));
            // Table is this same path, and Reader waits on that file for its port to appear.
            Environment.SetEnvironmentVariable("FXPET_DEVICES", Path.Combine(Root, "devices.txt"));
            Environment.CurrentDirectory = Root;
        }

        public static string IniPath { get { return Path.Combine(Root, "config", "fxPetPhone.ini"); } }
        public static string Table { get { return Path.Combine(Root, "devices.txt"); } }

        /// <summary>
        /// Called at the start of every Ui.Run body. The general fields are static and the process
        /// lives for the whole run, so without this a connection flag or a Bluetooth attempt count
        /// from one test would carry into the next.
        /// </summary>
        public static void Reset()
        {
            File.Delete(IniPath);
            File.Delete(Table);
            general.fxPetConectado = false;
            general.fxPetConectadoPor = general.tipoDeConexion.sinConectar;
            general.intentosDeConexionPorBluetooth = 0;
        }

        /// <summary>
        /// Reads a key of the [General] section through a fresh IniFile, so it sees what the app
        /// last wrote; a missing file or key gives an empty string, as IniFileTests shows.
        /// </summary>
        public static string Ini(string key)
        {
            return new IniFile(IniPath).IniReadValue("General", key);
        }
    }

    /// <summary>A reader stand-in started through stubs/reader; disposing it unplugs it.</summary>
    public sealed class Reader : IDisposable
    {
        public readonly string Port;
        private readonly Process process;

        public Reader(string kind, string port, params string[] options)
        {
            Port = port;
            process = Process.Start(new ProcessStartInfo("bash", Path.Combine(Env.Repo, "stubs", "reader") + " " + kind + " " + port + " " + string.Join(" ", options.Select(o => "'" + o + "'"))) {
                UseShellExecute = false,
                WorkingDirectory = Env.Root,
            });
            // Must run inside Ui.Run, since the wait pumps the UI thread's messages. The match
            // needs a space before the port and a newline after it, so /dev/ttyUSB9 does not match
            // a line for /dev/ttyUSB91; after 15 s the test fails with "timed out".
            Ui.Until(() => File.Exists(Env.Table) && File.ReadAllText(Env.Table).Contains(" " + port + "\n"), 15000);
        }

        public void Dispose()
        {
            // Sends SIGTERM through kill and waits for kill itself, then gives the script up to 10
            // s to exit; unlike SIGKILL, TERM can be caught, so the script may run its own
            // teardown first.
            Process.Start("kill", "-TERM " + process.Id).WaitForExit();
            process.WaitForExit(10000);
        }
    }

    /// <summary>
    /// Runs test bodies on one UI thread that lives for the whole run, and pumps its messages.
    /// </summary>
    public static class Ui
    {
        /// <summary>
        /// Created on the UI thread, so Invoke on it runs a delegate on that thread; null until the
        /// first Run.
        /// </summary>
        private static Control marshal;

        public static void Run(Action body)
        {
            // The first call starts the thread. STA is required by Windows Forms, IsBackground
            // lets the process end while the loop still runs, and the ready event holds the caller
            // until CreateControl has run, because Invoke needs the control's handle.
            if (marshal == null) {
                ManualResetEvent ready = new ManualResetEvent(false);
                Thread thread = new Thread(() => {
                    marshal = new Control();
                    marshal.CreateControl();
                    ready.Set();
                    Application.Run();
                });
                thread.SetApartmentState(ApartmentState.STA);
                thread.IsBackground = true;
                thread.Start();
                ready.WaitOne();
            }
            // Invoke blocks the test thread until the body returns. An exception from the body is
            // captured on the UI thread and rethrown here with its original stack trace, so a
            // failed assertion fails the test with its own message.
            Exception error = null;
            marshal.Invoke((MethodInvoker)delegate {
                try { Env.Reset(); body(); } catch (Exception e) { error = e; }
            });
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>
        /// Processes queued messages for about ms milliseconds; called from a body on the UI
        /// thread, it lets timers, worker completions and the form's events run while the test
        /// waits.
        /// </summary>
        public static void Pump(int ms)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < ms) {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// The condition is checked before each pump, so one that is already true returns at once;
        /// once ms has passed it fails the test with "timed out" instead of waiting on.
        /// </summary>
        public static void Until(Func<bool> condition, int ms = 10000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition()) {
                Assert.True(watch.ElapsedMilliseconds < ms, "timed out");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }
    }

    /// <summary>
    /// A shown MainForm, as the program starts it. Every message box is closed as it opens and its
    /// text recorded; any other dialog is handed to Dialog.
    /// </summary>
    public sealed class App : IDisposable
    {
        public readonly MainForm Form;
        public readonly List<string> Messages = new List<string>();
        public Action<Form> Dialog;
        /// <summary>
        /// Ticks every 50 ms on the UI thread. A modal dialog runs its own message loop, so the
        /// timer still fires while the form's code sits inside ShowDialog, and Answer can close the
        /// dialog.
        /// </summary>
        private readonly System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 50 };

        public App()
        {
            // Started before MainForm is built, so message boxes raised while the form loads are
            // caught too. The constructor then pumps 300 ms for start-up and waits for any read
            // the worker has begun.
            closer.Tick += delegate { Answer(); };
            closer.Start();
            Form = new MainForm();
            Form.Show();
            Ui.Pump(300);
            WaitForWorker();
        }

        /// <summary>
        /// Reads a MainForm field by name, public or not; the cast to T fails when the field holds
        /// another type.
        /// </summary>
        public T Get<T>(string field)
        {
            return (T)typeof(MainForm).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(Form);
        }

        public ToolStripMenuItem Menu(string field)
        {
            return Get<ToolStripMenuItem>(field);
        }

        /// <summary>
        /// Only Button and ToolStripMenuItem fields are handled; anything else fails the cast. The
        /// pump and the worker wait let the click's handlers and any background read or write
        /// finish before the caller checks state.
        /// </summary>
        public void Click(string field)
        {
            object control = Get<object>(field);
            if (control is Button) ((Button)control).PerformClick();
            else ((ToolStripMenuItem)control).PerformClick();
            Ui.Pump(200);
            WaitForWorker();
        }

        public string Label { get { return Get<Label>("labFxPetConnected").Text.Trim(); } }
        /// <summary>
        /// TrimEnd drops trailing spaces, so a padded box still compares equal to the number that
        /// was typed.
        /// </summary>
        public string Phone0 { get { return Get<TextBox>("phone0_box").Text.TrimEnd(); } }
        public string Phone1 { get { return Get<TextBox>("phone1_box").Text.TrimEnd(); } }
        /// <summary>
        /// True on the write screen: the write button shows and the read prompt is hidden, as after
        /// a chip has been read.
        /// </summary>
        public bool WriteState { get { return Get<Button>("write_both").Visible && !Get<Label>("labRead").Visible; } }

        /// <summary>
        /// Returns the Tag of each checked item, for example "Automatic" or a port path such as
        /// /dev/ttyUSB91; Cast expects every drop-down item to be a ToolStripMenuItem.
        /// </summary>
        public string[] CheckedPorts {
            get {
                return Menu("configurationToolStripMenuItem").DropDownItems.Cast<ToolStripMenuItem>()
                    .Where(m => m.Checked).Select(m => m.Tag.ToString()).ToArray();
            }
        }

        public void WaitForWorker()
        {
            // Waits up to 30 s for backgroundWorker1 to stop; the extra pump lets messages queued
            // at its completion run before any assertion.
            Ui.Until(() => !Get<System.ComponentModel.BackgroundWorker>("backgroundWorker1").IsBusy, 30000);
            Ui.Pump(100);
        }

        private void Answer()
        {
            // Iterates a copy because closing a dialog changes OpenForms. A form counts as a
            // message box when its type has a non-public msgbox_text field; its text is recorded
            // in order and DialogResult OK closes it. Other visible forms go to Dialog on every
            // tick until they close, and they stay open when Dialog is null.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) {
                if (f == Form || !f.Visible) continue;
                FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                if (text != null) {
                    Messages.Add((string)text.GetValue(f));
                    f.DialogResult = DialogResult.OK;
                } else if (Dialog != null) {
                    Dialog(f);
                }
            }
        }

        public void Dispose()
        {
            // Waits for the worker first so the form is not closed in the middle of a read or
            // write; the last pump runs the messages the close has queued.
            WaitForWorker();
            Form.Close();
            Form.Dispose();
            closer.Dispose();
            Ui.Pump(100);
        }
    }
}
