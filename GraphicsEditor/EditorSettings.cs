using Utils;

namespace GraphicsEditor
{
    /// <summary>The panel format the editor works for (set by GraphicsEditor.initializeEditor).</summary>
    public struct EditorSettings
    {
        /// <summary>
        /// initializeEditor stores 16 when given 10.
        /// </summary>
        public int defGridHeight;
        public int panelWidth;
        public ColorLayering layeringmode;
        public newcolorMode newcolormode;
        public LayeringStyle layeringStyle;
        public bool widthLocked;
    }
}
