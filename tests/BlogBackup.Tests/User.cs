/*
 * Runs the form as a user would. A WinForms timer, replaced at each Start, polls the open forms
 * every 50 ms, clicks through the consent dialog and message boxes, and hands any other dialog to
 * Other. The static constructor runs once before first use: it resets Home, copies the sample data
 * into Data, starts the blog server on a free loopback port on a background thread, and routes web
 * requests to it as a proxy. Agree, Other and Messages are shared static state that Start resets,
 * so the tests run one at a time, as AssemblyInfo sets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using App.Consent;

namespace BlogBackup.Tests
{
    // Plays the user: starts the main window as Program does, answers its dialogs as they open,
    // and keeps the settings and the blog server's stand-in in a folder of the tests' own.
    static class User
    {
        /// <summary>
        /// Everything the tests write lives under Home, beside the test binaries.
        /// </summary>
        public static readonly string Home = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "home");
        public static readonly string Data = Path.Combine(Home, "data");
        /// <summary>
        /// Texts of the message boxes Answer has clicked, in order; Start clears them.
        /// </summary>
        public static readonly List<string> Messages = new List<string>();
        public static bool Agree;
        public static Action<Form> Other;
        static System.Windows.Forms.Timer timer;

        static User()
        {
            // On Mono, LocalApplicationData follows XDG_DATA_HOME, so the settings file also lands
            // under Home.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Home, "share"));
            if (Directory.Exists(Home))
            {
                Directory.Delete(Home, true);
            }
            // The sample folder is found relative to the build output, and each file is copied to
            // the same relative path under Data.
            string sample = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/RakutenBlogStub/sample");
            foreach (string file in Directory.GetFiles(sample, "*", SearchOption.AllDirectories))
            {
                string copy = Data + file.Substring(sample.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            // Binding port 0 lets the system pick a free port, which is then released so the
            // server can bind it.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            // The thread is a background one, so the server's endless accept loop doesn't keep the
            // process alive.
            new Thread(() => RakutenBlogStub.Program.Main(new[] { port.ToString(), Data })) { IsBackground = true }.Start();
            // Every WebRequest goes to the server as a proxy, and the server serves by path
            // whatever host the URL names.
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", port);
        }

        public static string SettingFile
        {
            get
            {
                Assembly program = typeof(BlogBackupForm).Assembly;
                // Joined with backslashes from the program assembly's company name without spaces
                // and its product name.
                return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\" + program.GetCustomAttribute<AssemblyCompanyAttribute>().Company.Replace(" ", "") +
                    "\\" + program.GetCustomAttribute<AssemblyProductAttribute>().Product + "\\Setting.INI";
            }
        }

        public static BlogBackupForm Start(bool agree = true)
        {
            // Answer reads Agree and Other on its later ticks.
            Agree = agree;
            Other = null;
            Messages.Clear();
            if (timer != null)
            {
                timer.Dispose();
            }
            // A WinForms timer ticks on the UI thread, even inside a modal dialog's message loop,
            // which is how Answer can click dialogs opened during a click; the old timer is
            // disposed so only one polls.
            timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += Answer;
            timer.Start();
            BlogBackupForm form = new BlogBackupForm();
            form.Show();
            return form;
        }

        // The settings as settingSave left them at the last run.
        public static void Saved(string user, string folder, int encode = 0, int date = 0)
        {
            // Six lines: a leading 0, ID, folder, image path fixed to imgxxxx/, encoding index and
            // date index.
            File.WriteAllLines(SettingFile, new[] { "0", user, folder, "imgxxxx/", encode.ToString(), date.ToString() });
        }

        // A backup as a user runs it: saved settings, then the date range, then バックアップ開始.
        // During: what the user does while it runs, set up before the start.
        public static BlogBackupForm Backup(string user, string folder, DateTime from, DateTime to, int encode = 0, int date = 0, Action<BlogBackupForm> during = null)
        {
            // The folder must exist before the start click; the settings store it with a trailing
            // slash.
            Directory.CreateDirectory(folder);
            Saved(user, folder + "/", encode, date);
            BlogBackupForm form = Start();
            Get<DateTimePicker>(form, "dateTimePickerSDay").Value = from;
            Get<DateTimePicker>(form, "dateTimePickerEDay").Value = to;
            if (during != null)
            {
                // The hook runs before the click, so any handlers it attaches see the whole run.
                during(form);
            }
            Get<Button>(form, "ButtonStart").PerformClick();
            return form;
        }

        static void Answer(object sender, EventArgs e)
        {
            // The list is copied first because a click may close a form and change OpenForms while
            // the loop runs.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                if (form is ConsentForm)
                {
                    Get<Button>(form, Agree ? "buttonAgree" : "buttonDisagree").PerformClick();
                }
                else if (form.GetType().Name == "MessageBoxForm")
                {
                    // Message boxes are matched by type name only; their text comes from a private
                    // field, and the first button is clicked.
                    Messages.Add(Get<string>(form, "msgbox_text"));
                    Get<Button[]>(form, "buttons")[0].PerformClick();
                }
                else if (!(form is BlogBackupForm) && Other != null)
                {
                    // Any other form except the main one goes to the test's handler on every tick
                    // until it closes.
                    Other(form);
                }
            }
        }

        public static T Get<T>(object o, string name)
        {
            // Private fields of base types are not found; a wrong name gives null and then a
            // NullReferenceException.
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        public static object Call(object o, string name, params object[] args)
        {
            // An exception thrown inside the method arrives wrapped in TargetInvocationException.
            return o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
        }
    }
}
