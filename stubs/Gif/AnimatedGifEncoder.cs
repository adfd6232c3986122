// Stand-in for the outside GIF library (Gif.Components.AnimatedGifEncoder) that no registry serves.
// Only the members the graphics editor calls, written from its calls; the encoding itself is handed on to
// the NuGet package SixLabors.ImageSharp.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats.Gif;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;
using SixLabors.ImageSharp.Processing.Processors.Quantization;
using Color = System.Drawing.Color;
using Image = System.Drawing.Image;
using ImageSharpColor = SixLabors.ImageSharp.Color;

namespace Gif.Components
{
    public class AnimatedGifEncoder
    {
        private string file;
        private int delay;
        private int repeat = -1;
        private int quality = 10;
        private readonly List<KeyValuePair<Bitmap, int>> frames = new List<KeyValuePair<Bitmap, int>>();

        /// <summary>Starts a new animation written to file by Finish.</summary>
        public void Start(string file)
        {
            this.file = file;
            frames.Clear();
        }

        /// <summary>Delay of the frames added after this call, in milliseconds (a GIF keeps hundredths).</summary>
        public void SetDelay(int ms)
        {
            delay = ms / 10;
        }

        /// <summary>Times the animation plays again: 0 for ever, -1 once.</summary>
        public void SetRepeat(int n)
        {
            repeat = n;
        }

        /// <summary>1 is the best colour reduction, larger values are faster.</summary>
        public void SetQuality(int q)
        {
            quality = q;
        }

        public void AddFrame(Image image)
        {
            frames.Add(new KeyValuePair<Bitmap, int>(new Bitmap(image), delay));
        }

        /// <summary>Writes the frames (opaque, on a canvas as large as the largest) and tells whether it could.</summary>
        public bool Finish()
        {
            if (file == null || frames.Count == 0)
                return false;
            int width = frames.Max(f => f.Key.Width), height = frames.Max(f => f.Key.Height);
            HashSet<Rgba32> colours = new HashSet<Rgba32>();
            using (Image<Rgba32> gif = new Image<Rgba32>(width, height))
            {
                for (int i = 0; i < frames.Count; i++)
                {
                    ImageFrame<Rgba32> frame = i == 0 ? gif.Frames.RootFrame : gif.Frames.CreateFrame();
                    Bitmap b = frames[i].Key;
                    for (int y = 0; y < height; y++)
                    {
                        for (int x = 0; x < width; x++)
                        {
                            Color c = x < b.Width && y < b.Height ? b.GetPixel(x, y) : Color.Black;
                            frame[x, y] = new Rgba32(c.R, c.G, c.B, 255);
                            colours.Add(frame[x, y]);
                        }
                    }
                    frame.Metadata.GetGifMetadata().FrameDelay = frames[i].Value;
                    b.Dispose();
                }
                gif.Metadata.GetGifMetadata().RepeatCount = (ushort)(repeat < 0 ? 1 : repeat);
                IQuantizer quantizer;
                if (colours.Count <= 256)
                    quantizer = new PaletteQuantizer(colours.Select(c => new ImageSharpColor(c)).ToArray(), new QuantizerOptions { Dither = null });
                else
                    quantizer = quality <= 1 ? KnownQuantizers.Wu : KnownQuantizers.Octree;
                gif.Save(file, new GifEncoder { Quantizer = quantizer, ColorTableMode = GifColorTableMode.Global });
            }
            frames.Clear();
            return true;
        }
    }
}
