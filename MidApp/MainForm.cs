/*
 * Joins the message box, both transmitters, the log and the graphics editor, and implements their
 * listener interfaces. sendDATA and sendDATAIP each turn the message box's text into panel bytes
 * through prepareMessage, written straight into that transmitter's own byte list, and a wrong tag
 * stops the send. The index in lang picks the text for control labels and status messages.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GraphicsEditor;
using TransmitterLib;
using Utils;
using ZalneMex;

namespace MidApp
{
    /// <summary>
    /// The main window: the message box, the serial and the network transmitters and the graphics editor,
    /// joined. The panel's format comes from the settings file, with defaults in code.
    /// </summary>
    public partial class MainForm : Form, iComTransmitterListener, iIPTransmitterListener, iGraphicsEditorListener, iLoggerListener
    {
        private readonly DataPreparer.DataPreparer dataPreparer = new DataPreparer.DataPreparer();
        private readonly LogView logView = new LogView();
        private GraphicsEditor.GraphicsEditor editor;
        /// <summary>
        /// Read and raised by the editor through getTempFileNo and increaseTempFileNo; it starts at
        /// 0 on each run and is kept only in memory.
        /// </summary>
        private int tempFileNo;
        /// <summary>
        /// Index into each Functions.langs entry: 0 for English and 1 for Turkish, the order
        /// comboBoxLang lists them in and prepareLangs passes the texts in.
        /// </summary>
        private int lang;

        public MainForm()
        {
            InitializeComponent();
            prepareLangs();
            transmitterGUI.prepare(this);
            ipTransmitterGUI.prepare(this, logView, false);
            ipTransmitterGUI.loadIPS();
            logView.Dock = DockStyle.Bottom;
            logView.Height = 150;
            editor = new GraphicsEditor.GraphicsEditor(this);
            editor.initializeEditor(layering, layeringStyle, rows, Functions.getint("SutunSayisi"), colorMode, false);
            // Must stay after the editor is created: setting the index raises
            // SelectedIndexChanged, and setLang calls editor.setEditorLang.
            comboBoxLang.SelectedIndex = 0;
        }

        /// <summary>
        /// These properties call Functions.getint on every read, so each message is prepared with
        /// the settings as they are at that moment.
        /// </summary>
        private int rows { get { return Functions.getint("SatirSayisi"); } }
        private newcolorMode colorMode { get { return (newcolorMode)Functions.getint("RenkModu"); } }
        private ColorLayering layering { get { return (ColorLayering)Functions.getint("Katman"); } }
        private LayeringStyle layeringStyle { get { return (LayeringStyle)Functions.getint("KatmanStili"); } }

        private void prepareLangs()
        {
            Functions.la("buttonEditor", "Graphics Editor", "Grafik Editör");
            Functions.la("buttonLog", "Log", "Kayıt");
            Functions.la("checkBoxOneWay", "One Way", "Tek Yön");
            Functions.la("sendComplete", "Sent to the panel.", "Panoya gönderildi.");
            Functions.la("messageError", "The message has a wrong tag.", "Mesajda hatalı etiket var.");
        }

        /// <summary>The message in the panel's bytes, into bytes; false (and the person told) when it has a wrong tag.</summary>
        private bool prepareMessage(ref List<byte> bytes)
        {
            if (dataPreparer.prepareTextData(messageTextBox, colorMode, layering, layeringStyle, ref bytes, Functions.getSetting("Parlaklik"), Functions.getSetting("Hiz"), rows, rows, true))
                return true;
            Functions.showUserAlert(Functions.langs["messageError"][lang]);
            return false;
        }

        public void sendDATA()
        {
            // The transmitter's list field is passed by ref, so prepareTextData fills, or may
            // replace, the very list that send reads. On a wrong tag the port is signalled to
            // close and nothing is sent.
            if (!prepareMessage(ref transmitterGUI._transmitter.byteListToSend))
            {
                transmitterGUI.setClosePortSignal(true);
                return;
            }
            transmitterGUI._transmitter.send(transmitterGUI._transmitter.byteListToSend.Count, false, Functions.getint("BaslangicByte"));
        }

        public void sendDATAIP()
        {
            // On a wrong tag nothing is sent; prepareMessage has already shown the alert.
            if (prepareMessage(ref ipTransmitterGUI.byteListToSend))
                ipTransmitterGUI.sendWithTMD();
        }

        public void sendComplete()
        {
            // BeginInvoke posts the label update to the window's thread and returns at once, so
            // this may be called from another thread.
            BeginInvoke(new MethodInvoker(() => labelStatus.Text = Functions.langs["sendComplete"][lang]));
        }

        public void BringFormToFront()
        {
            Activate();
        }

        /// <summary>Puts the editor's picture or animation into the message at the caret.</summary>
        public void insertCommand(string command, Bitmap bitmap, string name)
        {
            // The message box owns the bitmap from here on and disposes it once that object's
            // character is deleted.
            messageTextBox.InsertMyObject(command, bitmap);
        }

        public int getTempFileNo()
        {
            return tempFileNo;
        }

        public void increaseTempFileNo()
        {
            tempFileNo++;
        }

        public void toggleLog()
        {
            // The logger's visibility decides the new state and logView follows it, so the two
            // stay in step even after the logger was hidden by closing it.
            bool show = !transmitterGUI._logger.Visible;
            transmitterGUI._logger.Visible = show;
            logView.Visible = show;
            if (show)
                transmitterGUI._logger.BringToFront();
        }

        private void setLang(int i)
        {
            lang = i;
            transmitterGUI.setTransmitterLang(i);
            editor.setEditorLang(i);
            foreach (KeyValuePair<string, string[]> entry in Functions.langs)
            {
                // Searches only the form's direct children by Name, so keys with no such control,
                // like sendComplete and messageError, are skipped.
                Control[] controls = Controls.Find(entry.Key, false);
                if (controls.Length > 0)
                    controls[0].Text = entry.Value[i];
            }
        }

        private void buttonEditor_Click(object sender, EventArgs e)
        {
            // The editor is built once in the constructor, so each click shows and raises that
            // same window.
            editor.Show();
            editor.BringToFront();
        }

        private void buttonLog_Click(object sender, EventArgs e)
        {
            toggleLog();
        }

        private void checkBoxOneWay_CheckedChanged(object sender, EventArgs e)
        {
            transmitterGUI.setNoProtocol(checkBoxOneWay.Checked);
        }

        private void comboBoxLang_SelectedIndexChanged(object sender, EventArgs e)
        {
            setLang(comboBoxLang.SelectedIndex);
        }
    }
}
