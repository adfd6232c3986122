using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GraphicsEditor;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace MidApp.Tests
{
    static class Priv
    {
        public static T Get<T>(object o, string field)
        {
            // Reflection on the runtime type does not find private fields declared in a base
            // class.
            return (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>Clicks the button, then lets the window handle what that left, as its message loop would.</summary>
        public static void Click(Control root, string name)
        {
            ((Button)root.Controls.Find(name, true)[0]).PerformClick();
            // DoEvents lets the window handle the messages the click left behind.
            Application.DoEvents();
        }

        /// <summary>Works in a new empty folder, with the settings file pointing discovery at this machine.</summary>
        public static void FreshWorkingDirectory()
        {
            // A new folder for each call, so ips.dat and the settings from one test never reach
            // another.
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "midapp-" + Guid.NewGuid())).FullName;
            File.WriteAllText(Utils.Functions.settingsFile, "PanoBulAdresi\tstring\t127.0.0.1\n");
        }

        /// <summary>Writes ips.dat with the panels ("ip_port_panelNo_checked").</summary>
        public static void SavedPanels(params string[] panels)
        {
            File.WriteAllLines("ips.dat", panels.Select(p => "ip" + p + "\tstring\t" + p));
        }

        /// <summary>Runs the window's messages until done() holds or the time is up.</summary>
        public static bool Pump(Func<bool> done, int ms = 10000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!done())
            {
                if (sw.ElapsedMilliseconds > ms)
                    return false;
                Application.DoEvents();
                // Sleeps so the wait does not spin a core.
                Thread.Sleep(10);
            }
            return true;
        }

        /// <summary>Runs action while answer is given each open window, five times a second, then the messages it left.</summary>
        public static void Answering(Action<Form> answer, Action action)
        {
            // A Forms timer ticks whenever messages are pumped, including inside a modal dialog's
            // loop, so it can answer dialogs that action opens and waits on.
            System.Windows.Forms.Timer answerer = new System.Windows.Forms.Timer { Interval = 200 };
            answerer.Tick += (sender, e) =>
            {
                // Copied first, because answer may close forms and change OpenForms while it is
                // being enumerated.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    answer(f);
            };
            answerer.Start();
            try
            {
                action();
                Application.DoEvents();
            }
            finally
            {
                // Stopped even when action fails, so it never answers windows in later tests.
                answerer.Stop();
            }
        }

        /// <summary>Runs action, closing each message box it opens once it has been up for readingMs; gives their texts.</summary>
        public static List<string> DismissingAlerts(Action action, int readingMs = 0)
        {
            List<string> texts = new List<string>();
            Stopwatch reading = new Stopwatch();
            Answering(f =>
            {
                if (f.GetType().Name == "MessageBoxForm")
                {
                    // Start does nothing on a running watch, so timing begins when the box is
                    // first seen. Reset stops it again for the next box.
                    reading.Start();
                    if (reading.ElapsedMilliseconds < readingMs)
                        return;
                    reading.Reset();
                    // The text is read through a private field by name, so this works only where
                    // the message box form has a field of that name.
                    texts.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                    f.Close();
                }
            }, action);
            return texts;
        }

        public static Bitmap Frame(int width, int height, Func<int, int, Color> pixel)
        {
            Bitmap b = new Bitmap(width, height);
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                    b.SetPixel(x, y, pixel(x, y));
            return b;
        }

        public static void SamePixels(Bitmap expected, Bitmap actual)
        {
            Assert.Equal(expected.Size, actual.Size);
            for (int y = 0; y < expected.Height; y++)
                for (int x = 0; x < expected.Width; x++)
                    Assert.Equal(expected.GetPixel(x, y).ToArgb() & 0xFFFFFF, actual.GetPixel(x, y).ToArgb() & 0xFFFFFF);
        }
    }

    /// <summary>Records what the graphics editor hands to its window.</summary>
    class EditorRecorder : iGraphicsEditorListener
    {
        public List<string> commands = new List<string>();
        /// <summary>
        /// The first temp names are "tempFile100..."; the tests rely on this.
        /// </summary>
        int tempFileNo = 100;
        public void BringFormToFront() { }
        public void insertCommand(string command, Bitmap bitmap, string name) { commands.Add(command); }
        public int getTempFileNo() { return tempFileNo; }
        public void increaseTempFileNo() { tempFileNo++; }
    }

    /// <summary>stubs/PanelStandIn, started with the arguments; what it prints is kept in lines.</summary>
    class StandIn : IDisposable
    {
        readonly Process p;
        public readonly List<string> lines = new List<string>();

        public StandIn(string args)
        {
            p = Process.Start(new ProcessStartInfo("mono", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PanelStandIn.exe") + " " + args)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            Assert.StartsWith("READY", p.StandardOutput.ReadLine());
            // Keeps draining stdout so the child never blocks on a full pipe.
            new System.Threading.Thread(() =>
            {
                string line;
                // lines is shared with Messages on the test thread, hence the lock.
                while ((line = p.StandardOutput.ReadLine()) != null)
                    lock (lines) lines.Add(line);
            }) { IsBackground = true }.Start();
        }

        /// <summary>The data bytes of the messages it received.</summary>
        public List<string> Messages()
        {
            lock (lines) return lines.Where(l => l.StartsWith("DATA ")).ToList();
        }

        public void Dispose()
        {
            if (!p.HasExited)
                p.Kill();
            p.WaitForExit();
        }
    }
}
