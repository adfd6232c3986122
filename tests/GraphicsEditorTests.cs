/*
 * Exercises the graphics editor's GIF import with per-frame waits, level edits in the import
 * window, the cut of over-wide images, adding an animation to the message through the listener,
 * GIF export, and the Functions colour routines. Editors are built through newEditor. Their
 * private frame order, wait and bitmap dictionaries are then read by reflection, keyed by file
 * name plus "_F_" and the frame index. Frames come from Priv.Frame or ImageSharp, so every
 * expected pixel can be traced from the formula that drew it.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GraphicsEditor;
using Gif.Components;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats.Gif;
using SixLabors.ImageSharp.PixelFormats;
using Utils;
using Xunit;
using Editor = GraphicsEditor.GraphicsEditor;
using Color = System.Drawing.Color;
using Image = System.Drawing.Image;
using Size = System.Drawing.Size;

namespace MidApp.Tests
{
    public class GraphicsEditorTests
    {
        /// <summary>
        /// The generator picks colours from this array by index, so the tests look up expected
        /// pixels here rather than writing them as numbers.
        /// </summary>
        static readonly Color[] bit3Colours = { Color.Red, Color.Lime, Color.Blue, Color.Yellow, Color.White, Color.Black };

        /// <summary>A 2-frame GIF, 8 x 16, frame delays 50 and 120 ms, each frame another pattern of panel colours.</summary>
        internal static string twoFrameGif()
        {
            string path = Path.Combine(Path.GetTempPath(), "anim2.gif");
            using (var gif = new SixLabors.ImageSharp.Image<Rgba32>(8, 16))
            {
                // CreateFrame appends a second frame of the same size after the root frame.
                var second = gif.Frames.CreateFrame();
                for (int y = 0; y < 16; y++)
                    for (int x = 0; x < 8; x++)
                    {
                        // At pixel (1,2) the first frame gets index (1+2)%6 = 3, yellow, and the
                        // second (1*2)%6 = 2, blue; the import test checks exactly these two.
                        Color a = bit3Colours[(x + y) % 6], b = bit3Colours[(x * y) % 6];
                        gif.Frames.RootFrame[x, y] = new Rgba32(a.R, a.G, a.B);
                        second[x, y] = new Rgba32(b.R, b.G, b.B);
                    }
                // GIF frame delays are in hundredths of a second, so 5 and 12 correspond to the 50
                // and 120 ms the import must report.
                gif.Frames.RootFrame.Metadata.GetGifMetadata().FrameDelay = 5;
                second.Metadata.GetGifMetadata().FrameDelay = 12;
                gif.Save(path, new GifEncoder());
            }
            return path;
        }

        static Editor newEditor(EditorRecorder app)
        {
            Editor ge = new Editor(app);
            ge.initializeEditor(ColorLayering.single, LayeringStyle.onoff, 16, 96, newcolorMode.bit3, false);
            ge.Show();
            return ge;
        }

        [Fact]
        public void ImportingAnAnimatedGifGivesEveryFrameInOrderWithItsWait()
        {
            Editor ge = newEditor(new EditorRecorder());
            Assert.True(ge.import(twoFrameGif(), true));

            List<string> order = Priv.Get<List<string>>(ge, "orderList");
            var waits = Priv.Get<Dictionary<string, int>>(ge, "bitmapsWait");
            var frames = Priv.Get<Dictionary<string, Bitmap>>(ge, "bitmapsText");
            Assert.Equal(new[] { "anim2.gif_F_0", "anim2.gif_F_1" }, order);
            Assert.Equal(50, waits["anim2.gif_F_0"]);
            Assert.Equal(120, waits["anim2.gif_F_1"]);
            Assert.Equal(bit3Colours[3].ToArgb(), frames["anim2.gif_F_0"].GetPixel(1, 2).ToArgb());
            Assert.Equal(bit3Colours[2].ToArgb(), frames["anim2.gif_F_1"].GetPixel(1, 2).ToArgb());

            // the import window's Reset takes the levels back in its preview too
            ImportWindow window = new ImportWindow(ge, (Bitmap)Image.FromFile(twoFrameGif()), "anim2.gif", false);
            window.Show();
            window.trackBarRed.Value = 255;
            // Setting Value raises no Scroll event, so the protected OnScroll is called through
            // reflection to make the window apply the new red level.
            typeof(TrackBar).GetMethod("OnScroll", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window.trackBarRed, new object[] { System.EventArgs.Empty });
            // Pixel (0,2) of the first frame is blue, since (0+2)%6 = 2. Adding 255 red gives
            // magenta, and Reset must bring it back to plain blue.
            Assert.Equal(Color.FromArgb(255, 0, 255).ToArgb(), window.tempBitmaps["anim2.gif_F_0"].GetPixel(0, 2).ToArgb());
            Priv.Click(window, "buttonReset");
            Assert.Equal(Color.Blue.ToArgb(), window.tempBitmaps["anim2.gif_F_0"].GetPixel(0, 2).ToArgb());
            window.Dispose();

            // an image wider than 255 columns at the panel's height is cut to 255
            string wide = Path.Combine(Path.GetTempPath(), "wide.bmp");
            Priv.Frame(600, 16, (x, y) => Color.Red).Save(wide, ImageFormat.Bmp);
            // At height 16, 600 columns are over the limit. DismissingAlerts closes the alert and
            // collects its text, and the stored frame must be 255 wide.
            Assert.Contains("Resim Uzunluğu 255 pikselden fazla. Resim yeniden boyutlandırıldı!", Priv.DismissingAlerts(() => Assert.True(ge.import(wide, true))));
            Assert.Equal(255, frames["wide.bmp_F_0"].Width);
            ge.Dispose();
        }

        [Fact]
        public void AnAnimationAddedToTheMessageComesBackFromItsTempFileUnchanged()
        {
            EditorRecorder app = new EditorRecorder();
            Editor ge = newEditor(app);
            ge.import(twoFrameGif(), true);
            var frames = Priv.Get<Dictionary<string, Bitmap>>(ge, "bitmapsText");
            // Copies are taken first because the click renames the frames to temp-file keys, and
            // the comparison needs the pixels from before.
            Bitmap first = new Bitmap(frames["anim2.gif_F_0"]), second = new Bitmap(frames["anim2.gif_F_1"]);

            Priv.Click(ge, "buttonAddAnimation");

            // The new name comes from EditorRecorder, whose temp file number starts at 100.
            Assert.Equal(new[] { "tempFile100_F_0", "tempFile100_F_1" }, Priv.Get<List<string>>(ge, "orderList"));
            Priv.SamePixels(first, frames["tempFile100_F_0"]);
            Priv.SamePixels(second, frames["tempFile100_F_1"]);
            var waits = Priv.Get<Dictionary<string, int>>(ge, "bitmapsWait");
            Assert.Equal(50, waits["tempFile100_F_0"]);
            Assert.Equal(120, waits["tempFile100_F_1"]);
            // Exactly one command reaches the listener: an animation tag followed by one graphics
            // tag per frame.
            Assert.Equal("<animation|2|1><graphics|tempFile100_F_0|2><graphics|tempFile100_F_1|7>", Assert.Single(app.commands));
            ge.Dispose();
        }

        /// <summary>Export Gif keeps each frame's wait; the encoder keeps every frame of a full colour image.</summary>
        [Fact]
        public void ExportedGifOfAFullColourImageReadsBackWithEveryFrame()
        {
            Editor ge = newEditor(new EditorRecorder());
            ge.import(twoFrameGif(), true);
            string exported = Path.Combine(Path.GetTempPath(), "waits.gif");
            File.Delete(exported);
            Priv.Answering(f =>
            {
                // The answer runs for every open form on each tick, so only the save dialog is
                // handled.
                if (f.GetType().Name != "DialogForm")
                    return;
                List<Control> all = new List<Control>();
                // The list grows while it is walked. At i = -1 the dialog's own children are
                // added, and each later index adds the children of a control already found, so
                // every nested control ends up in the list.
                for (int i = -1; i < all.Count; i++)
                    all.AddRange((i < 0 ? f : all[i]).Controls.Cast<Control>());
                // The editable drop-down combo box in the save dialog is taken as the file name
                // field.
                all.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = exported;
                all.OfType<Button>().First(b => b.Text == "Save").PerformClick();
            }, () => Priv.Click(ge, "buttonSaveGif"));
            using (var back = SixLabors.ImageSharp.Image.Load<Rgba32>(exported))
                Assert.Equal(new[] { 5, 12 }, back.Frames.Cast<ImageFrame<Rgba32>>().Select(fr => fr.Metadata.GetGifMetadata().FrameDelay));
            ge.Dispose();

            string path = Path.Combine(Path.GetTempPath(), "export.gif");
            AnimatedGifEncoder enc = new AnimatedGifEncoder();
            enc.Start(path);
            enc.SetDelay(20);
            enc.SetRepeat(0);
            enc.SetQuality(1);
            for (int i = 0; i < 3; i++)
                enc.AddFrame(Priv.Frame(40, 16, (x, y) => Color.FromArgb(x * 6, y * 16, i * 100)));
            Assert.True(enc.Finish());

            using (Image back = Image.FromFile(path))
            {
                Assert.Equal(3, back.GetFrameCount(FrameDimension.Time));
                Assert.Equal(new Size(40, 16), back.Size);
            }
        }

        static Color edit(Color c, int red, int green, int blue, bool inverse, bool allInRed)
        {
            Bitmap b = Priv.Frame(1, 1, (x, y) => c);
            Functions.ColorEdit(b, red, green, blue, inverse, allInRed, newcolorMode.V3);
            return b.GetPixel(0, 0);
        }

        [Fact]
        public void ColorEditAddsClampedLevelsThenInvertsThenMergesIntoRed()
        {
            // Levels are added and clamped: 100+200 and 200+100 cap at 255, and 50-100 floors at
            // 0.
            Assert.Equal(Color.FromArgb(255, 255, 0).ToArgb(), edit(Color.FromArgb(100, 200, 50), 200, 100, -100, false, false).ToArgb());
            // Inverting alone gives 255 minus each channel.
            Assert.Equal(Color.FromArgb(245, 235, 225).ToArgb(), edit(Color.FromArgb(10, 20, 30), 0, 0, 0, true, false).ToArgb());
            // Adding comes before inverting: (10+245, 20-20, 30-30) is (255,0,0), which inverts to
            // (0,255,255).
            Assert.Equal(Color.FromArgb(0, 255, 255).ToArgb(), edit(Color.FromArgb(10, 20, 30), 245, -20, -30, true, false).ToArgb());
            Color merged = edit(Color.FromArgb(10, 200, 30), 0, 0, 0, false, true);
            Assert.Equal(Color.FromArgb(200, 0, 0).ToArgb(), merged.ToArgb());
            // Merging a colour that is already merged into red leaves it unchanged.
            Assert.Equal(merged.ToArgb(), edit(merged, 0, 0, 0, false, true).ToArgb());
        }

        static Color depth(Color c, int bits, int layering, LayeringStyle style)
        {
            Bitmap b = Priv.Frame(1, 1, (x, y) => c);
            Functions.setColorDepth(b, bits, (ColorLayering)layering, style);
            Color once = b.GetPixel(0, 0);
            Functions.setColorDepth(b, bits, (ColorLayering)layering, style);
            // The second pass must change nothing, so every theory row also checks that
            // setColorDepth is stable on its own output.
            Assert.Equal(once, b.GetPixel(0, 0));
            return once;
        }

        [Theory]
        [InlineData(8, 2, LayeringStyle.onoff, 0xFF, 0x9F, 0x7F, 255, 145, 85)]
        [InlineData(3, 2, LayeringStyle.onoff, 200, 127, 128, 255, 0, 255)]
        [InlineData(3, 4, LayeringStyle.onoff, 200, 100, 60, 255, 85, 0)]
        [InlineData(3, 4, LayeringStyle.pwm, 200, 0x3F, 0xFF, 218, 36, 255)]
        [InlineData(1, 2, LayeringStyle.pwm, 200, 255, 255, 255, 0, 0)]
        [InlineData(1, 4, LayeringStyle.onoff, 100, 0, 0, 85, 0, 0)]
        public void SetColorDepthKeepsWhatThePanelShows(int bits, int layering, LayeringStyle style, int r, int g, int b, int er, int eg, int eb)
        {
            Assert.Equal(Color.FromArgb(er, eg, eb).ToArgb(), depth(Color.FromArgb(r, g, b), bits, layering, style).ToArgb());
        }
    }
}
