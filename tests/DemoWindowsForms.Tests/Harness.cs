using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Demo.WindowsForms;
using Demo.WindowsForms.Properties;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DemoWindowsForms.Tests
{
    /// <summary>The main window as a test reaches it: WndProc and private members.</summary>
    public class TestForm : MainForm
    {
        public void HotKey(int id)
        {
            Message m = Message.Create(Handle, 0x0312, (IntPtr)id, IntPtr.Zero);
            WndProc(ref m);
        }

        public T Get<T>(string name) => (T)Member(name, null, false);
        public void Set(string name, object value) => Member(name, value, true);
        public TextBox Box(string name) => Get<TextBox>(name);

        /// <summary>The time to the path box (total minutes:seconds) in seconds.</summary>
        public int SecondsToPath()
        {
            string[] mmss = Box("textBox29").Text.Split(':');
            return int.Parse(mmss[0]) * 60 + int.Parse(mmss[1]);
        }

        public object Call(string name, params object[] args)
        {
            MethodInfo method = typeof(MainForm).GetMethod(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            try { return method.Invoke(this, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        /// <summary>Pumps the message queue until the condition holds; false on timeout.</summary>
        public static bool Pump(Func<bool> until, int timeoutMs = 15000)
        {
            var watch = Stopwatch.StartNew();
            while (!until())
            {
                if (watch.ElapsedMilliseconds > timeoutMs) return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        private object Member(string name, object value, bool set)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type t = typeof(MainForm); t != null; t = t.BaseType)
            {
                FieldInfo field = t.GetField(name, all);
                if (field != null) { if (set) field.SetValue(this, value); return field.GetValue(this); }
                PropertyInfo property = t.GetProperty(name, all);
                if (property != null) { if (set) property.SetValue(this, value); return property.GetValue(this); }
            }
            throw new MissingMemberException(name);
        }

        /// <summary>
        /// A shown main window on fresh settings, its files in a new temporary folder, with the
        /// start-up path profile and midpoint lookups finished.
        /// </summary>
        internal static TestForm Open(Action<Settings> settings = null)
        {
            Settings.Default.Reset();
            Settings.Default.userFilePath = NewTempDir();
            settings?.Invoke(Settings.Default);
            // The map stands right of the screen's centre, where an untouched pointer rests, so only
            // the tests' own mouse events reach it.
            var form = new TestForm { StartPosition = FormStartPosition.Manual, Location = new System.Drawing.Point(1000, 40) };
            form.Show();
            Pump(() => form.Get<BackgroundWorker>("backgroundWorker2").IsBusy == false && form.Get<BackgroundWorker>("backgroundWorker6").IsBusy == false);
            return form;
        }

        /// <summary>
        /// Runs the action while every modal window it opens (message boxes, dialogs) is handed
        /// to answer, which must close it; returns those windows' captions.
        /// </summary>
        public static List<string> WithDialogs(Action action, Action<Form> answer)
        {
            var seen = new List<Form>();
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && !seen.Contains(f)).ToList())
                {
                    seen.Add(f);
                    answer(f);
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
            return seen.Select(f => f.Text).ToList();
        }

        /// <summary>Writes an SRTM3 tile under userFilePath: 1201 x 1201 big-endian int16, rows north to south.</summary>
        public static void WriteTile(string userFilePath, string name, Func<int, int, short> heightAt)
        {
            string dir = Path.Combine(userFilePath, "ElevationData", "SRTM3");
            Directory.CreateDirectory(dir);
            var bytes = new byte[2 * 1201 * 1201];
            for (int i = 0; i < 1201 * 1201; i++)
            {
                short h = heightAt(i / 1201, i % 1201);
                bytes[2 * i] = (byte)(h >> 8);
                bytes[2 * i + 1] = (byte)h;
            }
            File.WriteAllBytes(Path.Combine(dir, name + ".hgt"), bytes);
        }

        public static string NewTempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "dwf-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
