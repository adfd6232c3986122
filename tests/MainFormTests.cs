using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GraphicsEditor;
using TransmitterLib;
using Xunit;
using ZalneMex;
using Box = MyExtRichTextBox.MyExtRichTextBox;
using Editor = GraphicsEditor.GraphicsEditor;

namespace MidApp.Tests
{
    /// <summary>The jobs, through the main window as the program starts it.</summary>
    public class MainFormTests
    {
        /// <summary>The bytes of "Hi" and an 8 x 16 red picture, in the default format (three colours, one layer).</summary>
        static readonly byte[] expected = new byte[] { 133, 1, 132, 15, (byte)'H', (byte)'i', 136, 8, 0 }
            .Concat(Enumerable.Repeat(new byte[] { 255, 0, 0, 255, 0, 0 }, 8).SelectMany(b => b)).Concat(new byte[] { 128 }).ToArray();

        public MainFormTests()
        {
            // xUnit builds a new instance for each test, so every test gets its own folder with no
            // ips.dat left from an earlier one.
            Priv.FreshWorkingDirectory();
        }

        /// <summary>The main window, its message "Hi" and a red picture drawn in the graphics editor, put after the
        /// selected "i" (as a send leaves the last letter selected).</summary>
        static MainForm withMessage()
        {
            MainForm main = new MainForm();
            main.Show();
            Box box = Priv.Get<Box>(main, "messageTextBox");
            box.Text = "Hi";
            // Selecting "i" places the picture at character position 2, right after "Hi", which
            // the assertion below checks.
            box.Select(1, 1);
            Priv.Click(main, "buttonEditor");
            Editor editor = Priv.Get<Editor>(main, "editor");
            newBitmap(editor, "8", "red");
            // Filling turns the new bitmap red before it is added to the message.
            Priv.Click(editor, "buttonFill");
            Priv.Click(editor, "addToTextButton");
            Assert.StartsWith("<graphics|tempFile", box.GetMyObjectByCharPosition(2).Name);
            return main;
        }

        /// <summary>"New Bitmap" in the editor, answered with the width and the name.</summary>
        static void newBitmap(Editor editor, string width, string name)
        {
            Priv.Answering(f =>
            {
                NewSizeBox size = f as NewSizeBox;
                if (size != null)
                {
                    size.textBoxWidth.Text = width;
                    size.textBoxName.Text = name;
                    // Setting DialogResult closes the modal size box with OK, so the click that
                    // opened it can return.
                    size.DialogResult = DialogResult.OK;
                }
            }, () => Priv.Click(editor, "newGraphicButton"));
        }

        /// <summary>Presses the mouse on the frame's thumbnail in the editor's list, which selects it.</summary>
        static void selectFrame(Editor editor, string name)
        {
            // OnMouseDown is protected, so it is called through reflection on the thumbnail found
            // by the frame's name.
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(editor.Controls.Find(name, true)[0], new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
            Application.DoEvents();
        }

        /// <summary>With four frames in the list (two new, two imported from a GIF), "Add Sliding Image" and
        /// "Delete Bitmap" make the thumbnails anew; the dropped ones must not end the program when painted.</summary>
        [Fact]
        public void EditorWithFourFramesAddsOneToTheMessageAndDeletesOne()
        {
            MainForm main = new MainForm();
            main.Show();
            Priv.Click(main, "buttonEditor");
            Editor editor = Priv.Get<Editor>(main, "editor");
            int sizeBoxes = 0;
            // The first size box is answered with height 0 and OK, giving exactly one alert; any
            // later size box is cancelled. The DialogResult check stops a box that is already
            // answered from being answered again on later timer ticks.
            Assert.Equal(new[] { "Resim yüksekliği 0'dan büyük olmalı!" }, Priv.DismissingAlerts(() => Priv.Answering(f =>
            {
                NewSizeBox size = f as NewSizeBox;
                if (size != null && size.DialogResult == DialogResult.None)
                {
                    size.textBoxHeight.Text = "0";
                    size.DialogResult = sizeBoxes++ == 0 ? DialogResult.OK : DialogResult.Cancel;
                }
            }, () => Priv.Click(editor, "newGraphicButton"))));
            newBitmap(editor, "24", "a");
            newBitmap(editor, "24", "b");
            Priv.Answering(f =>
            {
                // The import window is accepted with its default levels.
                if (f is ImportWindow)
                    ((Button)f.Controls.Find("buttonOk", true)[0]).PerformClick();
            }, () => Assert.True(editor.import(GraphicsEditorTests.twoFrameGif())));
            editor.prepareThumbnails();
            List<string> order = Priv.Get<List<string>>(editor, "orderList");
            // Two new bitmaps and the two GIF frames make four entries.
            Assert.Equal(4, order.Count);

            selectFrame(editor, "anim2.gif_F_1");
            Priv.Click(editor, "addToTextButton");
            Assert.False(editor.IsDisposed || main.IsDisposed);
            // The message box is empty, so the added frame's object sits at position 0.
            Assert.StartsWith("<graphics|tempFile", Priv.Get<Box>(main, "messageTextBox").GetMyObjectByCharPosition(0).Name);

            string first = order[0];
            selectFrame(editor, first);
            Priv.Click(editor, "buttonDeleteImage");
            // Runs the message loop for 300 ms so the rebuilt thumbnails get painted before the
            // test checks that neither window closed.
            Priv.Pump(() => false, 300);
            Assert.False(editor.IsDisposed || main.IsDisposed);
            // order is the editor's own list object read earlier, so its count changes only if the
            // editor removes from that same list.
            Assert.Equal(3, order.Count);
            Assert.DoesNotContain(first, order);
        }

        static string status(MainForm main) { return Priv.Get<Label>(main, "labelStatus").Text; }

        [Fact]
        public void MessageWithAnEditorPictureGoesOverSerialToTheSimulator()
        {
            MainForm main = withMessage();
            TransmitterGUI gui = Priv.Get<TransmitterGUI>(main, "transmitterGUI");
            Assert.True(gui.setPortExternally("/dev/ttyS80"));
            // The logger goes into test mode with the second port selected; after the send, its
            // simulator input log must hold the termination line.
            gui._logger.isTest.Checked = true;
            gui._logger.TestComSelectionComboBox.SelectedItem = "/dev/ttyS81";

            Priv.Click(gui, "SendButton");
            // Pump waits up to its 10 s default for the status text, and a false result fails the
            // test.
            Assert.True(Priv.Pump(() => status(main) == "Sent to the panel."));
            Assert.Equal(expected, gui._transmitter.byteListToSend);
            Priv.Pump(() => false, 300);
            Assert.Contains("Termination Byte:LAST DATA", gui._logger.getLogTextBox(LoggerId.simIn).Text);
        }

        [Fact]
        public void TheSameMessageGoesToAStandInNetworkPanel()
        {
            using (StandIn panel = new StandIn("47051"))
            {
                Priv.SavedPanels("127.0.0.1_47051_1_1");
                MainForm main = withMessage();
                Priv.Click(Priv.Get<IPTransmitterGUI>(main, "ipTransmitterGUI"), "button1");
                Assert.True(Priv.Pump(() => panel.Messages().Count == 1));
                Assert.Equal("DATA 1: " + string.Join(" ", expected), panel.Messages().Single());
            }
        }

        [Fact]
        public void LanguageChoiceSwitchesEveryPartsTexts()
        {
            MainForm main = new MainForm();
            main.Show();
            ComboBox lang = Priv.Get<ComboBox>(main, "comboBoxLang");
            Control send = Priv.Get<TransmitterGUI>(main, "transmitterGUI").Controls.Find("SendButton", true)[0];
            Control newBitmap = Priv.Get<Editor>(main, "editor").Controls.Find("newGraphicButton", true)[0];

            // Index 1 gives the Turkish texts and index 0 the English ones; the check spans the
            // transmitter, the editor and the main window.
            lang.SelectedIndex = 1;
            Assert.Equal(new[] { "Gönder", "Yeni Resim", "Grafik Editör" }, new[] { send.Text, newBitmap.Text, main.Controls["buttonEditor"].Text });
            lang.SelectedIndex = 0;
            Assert.Equal(new[] { "Send", "New Bitmap", "Graphics Editor" }, new[] { send.Text, newBitmap.Text, main.Controls["buttonEditor"].Text });
        }

        [Fact]
        public void LogButtonShowsAndHidesTheLogWindowAndTheNetworkLog()
        {
            MainForm main = new MainForm();
            main.Show();
            Form logger = Priv.Get<TransmitterGUI>(main, "transmitterGUI")._logger;
            LogView logView = Priv.Get<LogView>(main, "logView");

            // One click shows both the logger window and the network log view, and a second click
            // hides both.
            Priv.Click(main, "buttonLog");
            Assert.True(logger.Visible && logView.Visible);
            Priv.Click(main, "buttonLog");
            Assert.False(logger.Visible || logView.Visible);
        }
    }
}
