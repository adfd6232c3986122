// The eyedropper button's art is missing from the sources: GetColorIcon is a blank placeholder image.
using System.Drawing;

namespace GraphicsEditor
{
    internal static class Resource1
    {
        internal static Bitmap GetColorIcon
        {
            // Each read returns a new 16x16 bitmap, owned by the caller.
            get { return new Bitmap(16, 16); }
        }
    }
}
