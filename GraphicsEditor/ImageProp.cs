using System.Drawing;

namespace GraphicsEditor
{
    /// <summary>The ImportWindow choices an imported image is generated with.</summary>
    public class ImageProp
    {
        /// <summary>
        /// Mirror the ImportWindow colour track bars, which range from -255 to 255.
        /// </summary>
        public int redAdjustment;
        public int greenAdjustment;
        public int blueAdjustment;
        public bool imageInverse;
        public bool imageMerged;
        public bool stretch;
        public RotateFlipType rotateFlipType = RotateFlipType.RotateNoneFlipNone;
    }
}
