using System;
using System.Collections.Generic;
using System.Diagnostics;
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
            return (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        }

        public static void Click(Control root, string name)
        {
            ((Button)root.Controls.Find(name, true)[0]).PerformClick();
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
                Thread.Sleep(10);
            }
            return true;
        }

        /// <summary>Runs action, closing each message box it opens; gives the alerts' texts.</summary>
        public static List<string> DismissingAlerts(Action action)
        {
            AlertListener alerts = new AlertListener();
            Trace.Listeners.Add(alerts);
            System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 100 };
            closer.Tick += (sender, e) =>
            {
                foreach (Form f in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                    if (f.GetType().Name == "MessageBoxForm")
                        f.Close();
            };
            closer.Start();
            try
            {
                action();
            }
            finally
            {
                closer.Stop();
                Trace.Listeners.Remove(alerts);
            }
            return alerts.texts;
        }

        class AlertListener : TraceListener
        {
            public List<string> texts = new List<string>();
            public override void Write(string message) { }
            public override void WriteLine(string message)
            {
                if (message.StartsWith("Alert: "))
                    lock (texts) texts.Add(message.Substring(7));
            }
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
        int tempFileNo = 100;
        public void BringFormToFront() { }
        public void insertCommand(string command, Bitmap bitmap, string name) { commands.Add(command); }
        public int getTempFileNo() { return tempFileNo; }
        public void increaseTempFileNo() { tempFileNo++; }
    }
}
