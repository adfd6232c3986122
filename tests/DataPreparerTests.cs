/*
 * Checks how the data preparer turns message text into the byte list for a panel: first from tag
 * strings through prepareTextDataS, then from a rich text box holding an embedded picture through
 * prepareTextData. The box tests build a shown form and box and save the picture as a bitmap under
 * the name its graphics tag carries. They then compare the full byte list for single-colour,
 * three-colour on-off and three-colour pwm output.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using DataPreparer;
using Utils;
using Xunit;
using Box = MyExtRichTextBox.MyExtRichTextBox;

namespace MidApp.Tests
{
    public class DataPreparerTests
    {
        static List<byte> textBytes(string s, bool expectOk = true)
        {
            List<byte> bytes = new List<byte>();
            // The call fills bytes through ref and its return must equal expectOk, so refused
            // input is checked by passing false and ignoring the bytes.
            Assert.Equal(expectOk, new DataPreparer.DataPreparer().prepareTextDataS(s, ref bytes));
            return bytes;
        }

        [Fact]
        public void TextWithColourTagTurkishLetterAndEffectsBecomesPanelBytes()
        {
            // Traced: "A" gives 65, the colour tag gives 200 then its r, g and b bytes, ç and ş
            // become one byte each, <h|3> gives 131 and 3, "B" gives 66, <testbyte|7> gives only
            // 7, and the list ends with 128.
            Assert.Equal(new byte[] { 65, 200, 255, 0, 0, 231, 254, 131, 3, 66, 7, 128 }, textBytes("A<hr r255 g0 b0>çş<h|3>B<testbyte|7>"));
            // The other colour tag gives 201, followed by the same three component bytes.
            Assert.Equal(new byte[] { 201, 1, 2, 3, 68, 128 }, textBytes("<zr r1 g2 b3>D"));
        }

        [Fact]
        public void ColourOutOfRangeOrMalformedIsRefused()
        {
            // Each of these is refused: a component above 255, a negative one, a missing b and an
            // extra component.
            textBytes("A<hr r256 g0 b0>", false);
            textBytes("A<hr r-1 g0 b0>", false);
            textBytes("A<hr r1 g0>", false);
            textBytes("A<hr r1 g0 b0 x1>", false);
        }

        [Fact]
        public void GraphicsCommandCarriesItsPictureNumberAndUnknownTagsStayText()
        {
            List<byte> bytes = textBytes("<graphics|pic_F_0|2><foo|1>");
            // The number is read after the call, and the dictionary indexer throws if no "pic_F_0"
            // entry is there; its four bytes follow BitConverter's machine byte order.
            byte[] number = System.BitConverter.GetBytes(EffectManager.Instance.tempDic["pic_F_0"]);
            Assert.Equal(new byte[] { 136, number[0], number[1], number[2], number[3], 2 }, bytes.GetRange(0, 6));
            // The unknown tag passes through as its seven ASCII characters, so the closing 128
            // lands at index 13.
            Assert.Equal("<foo|1>", System.Text.Encoding.ASCII.GetString(bytes.GetRange(6, 7).ToArray()));
            Assert.Equal(128, bytes[13]);
        }

        /// <summary>A red-on-black box, as the main window's, holding "Abcd" with a picture after "A".</summary>
        static Box boxWithPicture(string name, Bitmap picture)
        {
            Form f = new Form();
            Box box = new Box();
            box.ForeColor = Color.Red;
            box.BackColor = Color.Black;
            f.Controls.Add(box);
            f.Show();
            box.Text = "Abcd";
            picture.Save(AnimPaths.tempFolderPath + name, ImageFormat.Bmp);
            box.Select(1, 0);
            box.InsertMyObject("<graphics|" + name + "_F_0|1>", picture);
            return box;
        }

        static List<byte> panelBytes(Box box, newcolorMode mode, int layering, LayeringStyle style, bool startup)
        {
            List<byte> bytes = new List<byte>();
            Assert.True(new DataPreparer.DataPreparer().prepareTextData(box, mode, (ColorLayering)layering, style, ref bytes, "7", startup ? "3" : "5", 16, 16, startup));
            return bytes;
        }

        [Fact]
        public void SingleColourPictureBecomesColumnsOfRowBitsAndBoldColouredTextItsCodes()
        {
            Box box = boxWithPicture("dpMono", Priv.Frame(3, 16, (x, y) => (x + y) % 2 == 0 ? Color.Red : Color.Black));
            box.Select(3, 2);
            box.SelectionFont = new Font(box.Font, FontStyle.Bold);
            box.SelectionColor = Color.Lime;

            // The picture sits between "A" and "b". Within each column byte, bit 7 is the top row,
            // so column 0 (lit on even rows) gives 170 for rows 0 to 7 and again for rows 8 to 15,
            // and column 1 gives 85. The bold lime run adds 129 and 200,0,255,0 before "c".
            Assert.Equal(new byte[] { 65, 136, 3, 1, 170, 170, 85, 85, 170, 170, 98, 129, 200, 0, 255, 0, 99, 100, 128 },
                panelBytes(box, newcolorMode.newclr_Single, 2, LayeringStyle.onoff, false));
        }

        [Fact]
        public void ThreeColourOnOffPictureGivesRedGreenBlueBytesForEachEightRows()
        {
            Box box = boxWithPicture("dpOnOff", Priv.Frame(2, 16, (x, y) => Color.FromArgb(y < 8 ? 255 : 0, x == 1 ? 200 : 100, y % 4 == 0 ? 255 : 0)));

            List<byte> bytes = panelBytes(box, newcolorMode.newclr_Three, 2, LayeringStyle.onoff, false);
            Assert.Equal(new byte[] { 65, 136, 2, 1, 255, 0, 0x88, 0, 0, 0x88, 255, 255, 0x88, 0, 255, 0x88, 98, 99, 100, 128 }, bytes);
        }

        [Fact]
        public void ThreeColourPwmPictureSendsOneBitPlaneALayerAfterTheStartupCommands()
        {
            Box box = boxWithPicture("dpPwm", Priv.Frame(1, 16, (x, y) => Color.FromArgb(0xE0, 0xA0, 0x40)));

            List<byte> bytes = panelBytes(box, newcolorMode.newclr_Three, 4, LayeringStyle.pwm, true);
            // Each of the three layers carries one of the top three bits of each channel, highest
            // first: 0xE0 keeps red on in all three, 0xA0 gives green on, off, on, and 0x40 gives
            // blue off, on, off.
            Assert.Equal(new byte[] { 133, 3, 132, 7, 131, 3, 65,
                136, 1, 1, 255, 255, 0, 255, 255, 0,
                136, 1, 1, 255, 0, 255, 255, 0, 255,
                136, 1, 1, 255, 255, 0, 255, 255, 0,
                98, 99, 100, 128 }, bytes);
        }
    }
}
