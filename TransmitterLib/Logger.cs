/*
 * Shows five read-only logs, PC In, PC Out, Sim In, Sim Out and Log, each picked by casting a
 * LoggerId to an index into logTextBoxes. Both SetLogText overloads go through append, which moves
 * the write onto the window's thread. Closing by the person only hides the window. Ticking the
 * simulator box enables the port list and asks the GUI to detect test ports.
 */
namespace TransmitterLib
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Utils;

    /// <summary>
    /// The log window: what the PC sends and receives, and what the simulator receives and answers, byte by
    /// byte. Its simulator box switches the built-in panel simulator on, on the port chosen beside it.
    /// </summary>
    public class Logger : Form
    {
        private System.ComponentModel.IContainer components;
        private TransmitterGUI _gui;
        /// <summary>
        /// One counter shared by every log, so numbers rise across all five boxes together.
        /// </summary>
        public int counter;
        public CheckBox isTest;
        public ComboBox TestComSelectionComboBox;
        private RichTextBox[] logTextBoxes;
        private Label[] logLabels;
        private delegate void AppendCallback(string text, Color color, LoggerId id);

        public Logger(TransmitterGUI gui)
        {
            Functions.LogMethod("Logger");
            _gui = gui;
            this.InitializeComponent();
            // Creates the window handle at once, so InvokeRequired and BeginInvoke in append work
            // before the window is ever shown.
            this.CreateHandle();
        }

        private void InitializeComponent()
        {
            string[] titles = { "PC In", "PC Out", "Sim In", "Sim Out", "Log" };
            this.isTest = new CheckBox();
            this.TestComSelectionComboBox = new ComboBox();
            this.logTextBoxes = new RichTextBox[titles.Length];
            this.logLabels = new Label[titles.Length];
            base.SuspendLayout();
            this.isTest.AutoSize = true;
            this.isTest.Location = new Point(8, 8);
            this.isTest.Name = "isTest";
            this.isTest.Text = "Simülatör";
            this.isTest.CheckedChanged += new EventHandler(this.isTest_CheckedChanged);
            this.TestComSelectionComboBox.Enabled = false;
            this.TestComSelectionComboBox.Location = new Point(100, 6);
            this.TestComSelectionComboBox.Name = "TestComSelectionComboBox";
            this.TestComSelectionComboBox.Size = new Size(140, 21);
            for (int i = 0; i < titles.Length; i++)
            {
                this.logLabels[i] = new Label();
                this.logLabels[i].Location = new Point(8 + i * 190, 36);
                this.logLabels[i].Size = new Size(180, 16);
                this.logLabels[i].Text = titles[i];
                this.logTextBoxes[i] = new RichTextBox();
                this.logTextBoxes[i].BackColor = Color.Black;
                this.logTextBoxes[i].Font = new Font(FontFamily.GenericMonospace, 8f);
                this.logTextBoxes[i].Location = new Point(8 + i * 190, 54);
                this.logTextBoxes[i].Name = "logTextBox" + i;
                this.logTextBoxes[i].ReadOnly = true;
                this.logTextBoxes[i].Size = new Size(180, 400);
                base.Controls.Add(this.logLabels[i]);
                base.Controls.Add(this.logTextBoxes[i]);
            }
            base.Controls.Add(this.isTest);
            base.Controls.Add(this.TestComSelectionComboBox);
            this.ClientSize = new Size(960, 462);
            base.Name = "Logger";
            this.Text = "Log";
            base.FormClosing += new FormClosingEventHandler(this.Logger_FormClosing);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        public RichTextBox getLogTextBox(LoggerId id)
        {
            // id must be 0 to 4, in the order of the titles array.
            return this.logTextBoxes[(int)id];
        }

        /// <summary>Writes one byte, numbered, into the log of id.</summary>
        public void SetLogText(int b, Color color, LoggerId id)
        {
            // The counter is raised before use, so the first byte is numbered 1: byte 65 first
            // logged writes "1: 65" and a tab.
            this.append((++this.counter) + ": " + b + "\t", color, id);
        }

        /// <summary>Writes text into the log of id, ending the line when newLine.</summary>
        public void SetLogText(string text, Color color, LoggerId id, bool newLine)
        {
            this.append(newLine ? text + "\n" : text, color, id);
        }

        private void append(string text, Color color, LoggerId id)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new AppendCallback(this.append), new object[] { text, color, id });
                return;
            }
            RichTextBox box = this.logTextBoxes[(int)id];
            // Moving the caret to the end and setting the colour first makes only the appended
            // text take that colour.
            box.SelectionStart = box.TextLength;
            box.SelectionColor = color;
            box.AppendText(text);
        }

        private void isTest_CheckedChanged(object sender, EventArgs e)
        {
            Functions.LogMethod("Logger");
            this.TestComSelectionComboBox.Enabled = this.isTest.Checked;
            if (this.isTest.Checked)
            {
                _gui.detectTestPorts();
            }
        }

        private void Logger_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a close by the person is turned into hiding; other reasons, such as the
            // application exiting, still close the window.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                base.Hide();
            }
        }
    }
}
