/*
 * The host window's side of the graphics editor: raising that window, inserting commands, counting
 * temp files.
 */
using System.Drawing;

namespace GraphicsEditor
{
    public interface iGraphicsEditorListener
    {
        void BringFormToFront();
        void insertCommand(string command, Bitmap bitmap, string name);
        int getTempFileNo();
        void increaseTempFileNo();
    }
}
