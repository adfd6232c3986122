using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GraphicsEditor;

namespace MyExtRichTextBox
{
    /// <summary>
    /// A RichTextBox that holds picture objects at character positions. Each object stands in the text as one
    /// character of its own, from Unicode's private use area, and is shown by a PictureBox over that character;
    /// the PictureBox's Name is the object's command (e.g. &lt;graphics|tempFile0_F_0|0&gt;).
    /// </summary>
    public class MyExtRichTextBox : RichTextBox
    {
        private readonly Dictionary<char, PictureBox> objects = new Dictionary<char, PictureBox>();
        /// <summary>
        /// Each insert takes the next code point and none is reused after deletion; the private use
        /// area holds 6400 of them.
        /// </summary>
        private char nextObjectChar = '\uE000';

        /// <summary>Puts a picture object at the caret, after the selected text (which sending leaves selected).</summary>
        public void InsertMyObject(string command, Bitmap image)
        {
            int height = Font.Height;
            MyPicBox picture = new MyPicBox();
            picture.Name = command;
            picture.Image = image;
            picture.SizeMode = PictureBoxSizeMode.Zoom;
            picture.BackColor = BackColor;
            // Keeps the aspect ratio at the font's height: 64×16 at height 12 gives 48×12. Max(1,
            // …) keeps a zero-sized image from dividing by zero or giving a zero width.
            picture.Size = new Size(System.Math.Max(1, image.Width * height / System.Math.Max(1, image.Height)), height);
            objects[nextObjectChar] = picture;
            Controls.Add(picture);
            // Collapses the selection to its end so the new character is added after the selected
            // text instead of replacing it.
            Select(SelectionStart + SelectionLength, 0);
            SelectedText = (nextObjectChar++).ToString();
        }

        /// <summary>The picture object at character position i, or null.</summary>
        public PictureBox GetMyObjectByCharPosition(int i)
        {
            string text = Text;
            PictureBox picture;
            if (i >= 0 && i < text.Length && objects.TryGetValue(text[i], out picture))
                return picture;
            return null;
        }

        public new RichTextBoxSelectionTypes SelectionType
        {
            get
            {
                string selected = SelectedText;
                if (selected.Length == 1 && objects.ContainsKey(selected[0]))
                    return RichTextBoxSelectionTypes.Object;
                return base.SelectionType;
            }
        }

        /// <summary>Mono answers SystemColors.Control for text that was given no back colour: that text is on BackColor.</summary>
        public new Color SelectionBackColor
        {
            get
            {
                Color c = base.SelectionBackColor;
                return c == SystemColors.Control ? BackColor : c;
            }
            set { base.SelectionBackColor = value; }
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            placeObjects();
        }

        protected override void OnVScroll(System.EventArgs e)
        {
            base.OnVScroll(e);
            placeObjects();
        }

        /// <summary>Puts each PictureBox over its character, and drops those whose character was deleted.</summary>
        private void placeObjects()
        {
            string text = Text;
            // Iterates over a copy because entries are removed inside the loop.
            foreach (KeyValuePair<char, PictureBox> o in new List<KeyValuePair<char, PictureBox>>(objects))
            {
                // Only the first occurrence is used; a copied object character gets no picture of
                // its own.
                int i = text.IndexOf(o.Key);
                if (i < 0)
                {
                    objects.Remove(o.Key);
                    Controls.Remove(o.Value);
                    // The bitmap is disposed with its box, so the caller must not use it after
                    // inserting.
                    o.Value.Image.Dispose();
                    o.Value.Dispose();
                }
                else
                {
                    o.Value.Location = GetPositionFromCharIndex(i);
                }
            }
        }
    }
}
