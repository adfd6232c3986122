using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Utils
{
    public static class Functions
    {
        /// <summary>Control Name -> { English, Türkçe }.</summary>
        public static Dictionary<string, string[]> langs = new Dictionary<string, string[]>();

        /// <summary>
        /// A later call for the same name replaces the earlier pair.
        /// </summary>
        public static void la(string name, string en, string tr)
        {
            langs[name] = new string[] { en, tr };
        }

        public static void LogMethod(string className)
        {
            // Frame 1 is the caller, so this writes "className.CallerMethod".
            Trace.WriteLine(className + "." + new StackFrame(1).GetMethod().Name);
        }

        public static void showUserAlert(string text)
        {
            MessageBox.Show(text);
        }

        public static void showUserAlert(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            MessageBox.Show(text, caption, buttons, icon);
        }

        /// <summary>
        /// The settings file, in the working directory; a key it lacks takes its default from here. The panel's
        /// format: rows, columns, colour mode (newcolorMode), layering (ColorLayering), layering style
        /// (LayeringStyle: 0 pwm, 1 onoff), brightness and speed.
        /// </summary>
        public const string settingsFile = "ayarlar.dat";
        /// <summary>
        /// Every key that getSetting is asked for must appear here; otherwise a file that lacks the
        /// key throws KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<string, string> defaults = new Dictionary<string, string>
        {
            { "BaslangicByte", "254" },
            { "PanoBulAdresi", "255.255.255.255" },
            { "SatirSayisi", "16" },
            { "SutunSayisi", "96" },
            { "RenkModu", "3" },
            { "Katman", "2" },
            { "KatmanStili", "1" },
            { "Parlaklik", "15" },
            { "Hiz", "5" }
        };

        public static string getWorkingDirectory()
        {
            return Environment.CurrentDirectory;
        }

        private static Dictionary<string, Ayar> settings = new Dictionary<string, Ayar>();
        private static string settingsLoadedFrom;

        /// <summary>A setting, read again from the file only when the file (or the working directory) changed:
        /// the simulator asks for "BaslangicByte" at every byte it receives.</summary>
        public static string getSetting(string key)
        {
            string path = Path.Combine(getWorkingDirectory(), settingsFile);
            // For a missing file the last-write time is a fixed value, so the empty load happens
            // once rather than at every call.
            string version = path + File.GetLastWriteTimeUtc(path).Ticks;
            // The serial handler reads settings on its own thread. The dictionary is swapped whole
            // under this lock and never changed in place.
            lock (defaults)
            {
                if (version != settingsLoadedFrom)
                {
                    Dictionary<string, Ayar> loaded = new Dictionary<string, Ayar>();
                    loadSettings(path, false, ref loaded);
                    settings = loaded;
                    settingsLoadedFrom = version;
                }
                // A value in the file wins over the default.
                return settings.ContainsKey(key) ? settings[key].value : defaults[key];
            }
        }

        public static int getint(string key)
        {
            // A non-numeric value throws FormatException.
            return int.Parse(getSetting(key));
        }

        /// <summary>Reads "key TAB type TAB value" lines; a missing file loads nothing. No cipher is written.</summary>
        public static void loadSettings(string path, bool encrypted, ref Dictionary<string, Ayar> settings)
        {
            // Paths written with backslashes still resolve on Unix.
            path = path.Replace('\\', Path.DirectorySeparatorChar);
            if (!File.Exists(path))
                return;
            foreach (string line in File.ReadAllLines(path))
            {
                // The split yields at most three parts, so a value may hold tabs. Shorter lines
                // are skipped, and a later line with the same key wins.
                string[] parts = line.Split(new char[] { '\t' }, 3);
                if (parts.Length == 3)
                    settings[parts[0]] = new Ayar(parts[2], parts[1]);
            }
        }

        public static void saveSettings(string path, bool encrypted, ref Dictionary<string, Ayar> settings)
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, Ayar> kv in settings)
                lines.Add(kv.Key + "\t" + kv.Value.type + "\t" + kv.Value.value);
            File.WriteAllLines(path.Replace('\\', Path.DirectorySeparatorChar), lines);
        }

        /// <summary>
        /// Mono never raises SerialPort.DataReceived: there, while the port is open, the handler is called from a
        /// thread of its own whenever bytes wait to be read.
        /// </summary>
        public static void pollSerialOnMono(SerialPort port, SerialDataReceivedEventHandler handler)
        {
            // The Mono.Runtime type exists only when running on Mono.
            if (Type.GetType("Mono.Runtime") == null)
                return;
            Thread poller = new Thread(() =>
            {
                while (port.IsOpen)
                {
                    try
                    {
                        // Exceptions are only logged, so the poller keeps going until the port
                        // closes. The handler gets null event arguments.
                        if (port.BytesToRead > 0)
                            handler(port, null);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(ex);
                    }
                    Thread.Sleep(10);
                }
            });
            // A background thread does not keep the process alive.
            poller.IsBackground = true;
            poller.Start();
        }

        /// <summary>An IPv4 address: four numbers 0..255 joined by dots.</summary>
        public static bool IsAddressValid(string address)
        {
            string[] parts = address.Split('.');
            byte b;
            // Comparing with b.ToString() rejects forms that byte.TryParse accepts: "010", "+1"
            // and spaces all fail.
            return parts.Length == 4 && Array.TrueForAll(parts, p => byte.TryParse(p, out b) && p == b.ToString());
        }

        /// <summary>Turkish letters and the one-byte codes the panel shows them by (those of code page 1254).</summary>
        private const string specialChars = "çğıöşüÇĞİÖŞÜ";
        /// <summary>
        /// These codes must stay in the same order as specialChars, index for index.
        /// </summary>
        private static readonly byte[] specialCodes = { 231, 240, 253, 246, 254, 252, 199, 208, 221, 214, 222, 220 };

        public static string convertSpecialChars(string s)
        {
            StringBuilder converted = new StringBuilder(s);
            for (int i = 0; i < converted.Length; i++)
            {
                int k = specialChars.IndexOf(converted[i]);
                if (k > -1)
                    converted[i] = (char)specialCodes[k];
            }
            return converted.ToString();
        }

        public static bool isSpecialChar(byte b)
        {
            return Array.IndexOf(specialCodes, b) > -1;
        }

        /// <summary>count bits of value, from bit first.</summary>
        public static int GetBits(int value, int first, int count)
        {
            // GetBits(44, 2, 3): 44 >> 2 is 11 (1011b), and the low three bits give 3.
            return (value >> first) & ((1 << count) - 1);
        }

        /// <summary>Which colours of a pixel a PWM layer lights.</summary>
        public class RgbBits
        {
            public bool r, g, b;
        }

        /// <summary>
        /// Adds the levels (-255..255) to each channel, clamped; then inverts; then, with allInRed, puts the
        /// brightest channel into red and clears green and blue. With 0 levels and no inverse a merged image
        /// stays as it is.
        /// </summary>
        public static void ColorEdit(Bitmap b, int red, int green, int blue, bool inverse, bool allInRed, newcolorMode mode)
        {
            for (int y = 0; y < b.Height; y++)
            {
                for (int x = 0; x < b.Width; x++)
                {
                    Color c = b.GetPixel(x, y);
                    int r = clamp(c.R + red), g = clamp(c.G + green), bl = clamp(c.B + blue);
                    if (inverse)
                    {
                        r = 255 - r;
                        g = 255 - g;
                        bl = 255 - bl;
                    }
                    if (allInRed)
                    {
                        r = Math.Max(r, Math.Max(g, bl));
                        g = 0;
                        bl = 0;
                    }
                    // Alpha is kept as it was.
                    b.SetPixel(x, y, Color.FromArgb(c.A, r, g, bl));
                }
            }
        }

        /// <summary>
        /// Reduces the image to what the panel shows, as DataPreparer sends it: 8 bits a pixel (3-3-2),
        /// 3 (one level a layer for each channel) or 1 (red alone, one level a layer).
        /// </summary>
        public static void setColorDepth(Bitmap b, int bits, ColorLayering mode, LayeringStyle style)
        {
            // The value of ColorLayering is the level count. A bits value other than 8 or 3 is
            // treated as 1.
            int levels = (int)mode;
            for (int y = 0; y < b.Height; y++)
            {
                for (int x = 0; x < b.Width; x++)
                {
                    Color c = b.GetPixel(x, y);
                    Color n;
                    if (bits == 8)
                        n = Color.FromArgb(c.A, topBits(c.R, 3), topBits(c.G, 3), topBits(c.B, 2));
                    else if (bits == 3)
                        n = Color.FromArgb(c.A, layerLevel(c.R, levels, style), layerLevel(c.G, levels, style), layerLevel(c.B, levels, style));
                    else
                        n = Color.FromArgb(c.A, layerLevel(c.R, levels, LayeringStyle.onoff), 0, 0);
                    b.SetPixel(x, y, n);
                }
            }
        }

        /// <summary>pwm: the top (levels - 1) bits that the layers carry; onoff: the number of layer thresholds passed.</summary>
        private static int layerLevel(int v, int levels, LayeringStyle style)
        {
            // Below two levels every channel is 0.
            if (levels < 2)
                return 0;
            if (style == LayeringStyle.pwm)
                return topBits(v, Math.Min(levels - 1, 8));
            int passed = 0;
            for (int layerNo = 1; layerNo < levels; layerNo++)
            {
                // onoff with 3 levels has thresholds 85 and 170. v = 100 passes one of them and
                // gives 1 * 255 / 2 = 127.
                if (v > (int)((float)layerNo * (255.0f / levels)))
                    passed++;
            }
            return passed * 255 / (levels - 1);
        }

        private static int topBits(int v, int count)
        {
            // count must be between 1 and 8: a count of 0 gives a mask of 0 and divides by zero.
            // Scaling by the mask makes an all-set value 255.
            int mask = (0xFF << (8 - count)) & 0xFF;
            return (v & mask) * 255 / mask;
        }

        private static int clamp(int v)
        {
            return v < 0 ? 0 : (v > 255 ? 255 : v);
        }

        /// <summary>
        /// Writes the frames of order into one animation file at path, each with its wait in milliseconds (or
        /// defaultDelay) as the file's frame delay (hundredths), which GraphicsEditor.import reads back (property 0x5100).
        /// libgdiplus can write no multi-frame TIFF: the file is an animated GIF.
        /// </summary>
        public static bool SaveToTiff(Dictionary<string, Bitmap> bitmaps, List<string> order, Dictionary<string, int> waits, string path, int defaultDelay)
        {
            LogMethod("Functions");
            try
            {
                Gif.Components.AnimatedGifEncoder enc = new Gif.Components.AnimatedGifEncoder();
                enc.Start(path);
                // A repeat of 0 loops the animation forever. Quality 1 is the encoder's finest and
                // slowest setting.
                enc.SetRepeat(0);
                enc.SetQuality(1);
                foreach (string name in order)
                {
                    int wait;
                    if (!waits.TryGetValue(name, out wait))
                        wait = defaultDelay;
                    enc.SetDelay(wait);
                    // A name in order that is missing from bitmaps throws, and the catch then
                    // returns false.
                    enc.AddFrame(bitmaps[name]);
                }
                return enc.Finish();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
                return false;
            }
        }
    }
}
