/*
 * A user control whose single rich text box fills it, showing coloured log text. SetLogText can be
 * called from any thread and marshals the call to the control's UI thread.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZalneMex
{
    public class LogView : UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.myExtRichTextBox1 = new MyExtRichTextBox.MyExtRichTextBox();
            this.SuspendLayout();
            // 
            // myExtRichTextBox1
            // 
            this.myExtRichTextBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myExtRichTextBox1.Location = new System.Drawing.Point(0, 0);
            this.myExtRichTextBox1.Name = "myExtRichTextBox1";
            this.myExtRichTextBox1.Size = new System.Drawing.Size(391, 357);
            this.myExtRichTextBox1.TabIndex = 0;
            this.myExtRichTextBox1.Text = "";
            // 
            // LogView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.myExtRichTextBox1);
            this.Name = "LogView";
            this.Size = new System.Drawing.Size(391, 357);
            this.ResumeLayout(false);

        }

        #endregion
        /// <summary>
        /// Matches SetLogText so that the method can re-post itself through BeginInvoke.
        /// </summary>
        private delegate void SetTextCallback(string text, Color c);
        public LogView()
        {
            InitializeComponent();
        }
        public void SetLogText(string text, Color color)
        {
            try
            {
                if (myExtRichTextBox1.InvokeRequired)
                {
                    SetTextCallback d = new SetTextCallback(SetLogText);
                    // Posts asynchronously and returns without waiting. Calls are queued in order,
                    // so log lines keep their order.
                    this.BeginInvoke(d, new object[] { text, color });
                }
                else
                {
                    // The colour is set on the current selection before appending. Line breaks
                    // must already be in the text.
                    this.myExtRichTextBox1.SelectionColor = color;
                    this.myExtRichTextBox1.AppendText(text);
                }
            }
            catch
            {
            }
        }
        private MyExtRichTextBox.MyExtRichTextBox myExtRichTextBox1;
    }
}
