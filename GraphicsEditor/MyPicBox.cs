using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace GraphicsEditor
{
    /// <summary>A PictureBox that enlarges pixel images without smoothing them.</summary>
    public class MyPicBox : PictureBox
    {
        protected override void OnPaint(PaintEventArgs pe)
        {
            // Nearest-neighbour keeps enlarged pixels as hard squares; Half offset avoids losing
            // half a pixel at edges.
            pe.Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
            pe.Graphics.PixelOffsetMode = PixelOffsetMode.Half;
            base.OnPaint(pe);
        }
    }
}
