using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalneMex
{
    /// <summary>Shows a row for each panel being sent to; closes itself once its count panels have ended.</summary>
    public class TransmissionDialog : Form
    {
        private System.ComponentModel.IContainer components = null;
        public Label caption;
        public Panel panel1;
        /// <summary>Panels being sent to.</summary>
        public int count;
        /// <summary>
        /// Changed only on the window thread, through MyThread.show.
        /// </summary>
        private int ended;
        private Timer closeTimer;

        public TransmissionDialog()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.caption = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.closeTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // caption
            // 
            this.caption.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.caption.Location = new System.Drawing.Point(8, 8);
            this.caption.Name = "caption";
            this.caption.Size = new System.Drawing.Size(360, 20);
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Location = new System.Drawing.Point(8, 32);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(370, 200);
            // 
            // closeTimer
            // 
            this.closeTimer.Enabled = true;
            this.closeTimer.Interval = 1000;
            this.closeTimer.Tick += new System.EventHandler(this.closeTimer_Tick);
            // 
            // TransmissionDialog
            // 
            this.ClientSize = new System.Drawing.Size(386, 240);
            this.Controls.Add(this.caption);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "TransmissionDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Gönderiliyor";
            this.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>A panel's send has ended (MyThread calls it on the window's thread).</summary>
        public void panelEnded()
        {
            ended++;
        }

        /// <summary>Closes once every panel has ended. While a modal window is up this window is disabled and
        /// Close does nothing (Mono), so the timer goes on until it has closed; disposing stops it.</summary>
        private void closeTimer_Tick(object sender, EventArgs e)
        {
            // Uses >= so a count at or below ended still closes. With count 0 the window closes on
            // the first tick, about one second after opening.
            if (ended >= count)
            {
                Close();
            }
        }
    }
}
