/*
 * A fixed-size dialog asking a panel's IP address, port and panel number (prefilled "1"); Enter
 * closes it with OK, Escape with Cancel, and the caller reads the three public text boxes.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZalneMex
{
    /// <summary>Asks a panel's IP address, port and panel number.</summary>
    public class AddIPWindow : Form
    {
        /// <summary>
        /// InitializeComponent never creates this container, so it stays null and Dispose releases
        /// nothing of its own.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public TextBox textBoxIP;
        public TextBox textBoxPort;
        public TextBox textBoxPanelNo;
        private Label labelIP;
        private Label labelPort;
        private Label labelPanelNo;
        private Button buttonOk;
        private Button buttonCancel;

        public AddIPWindow()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.textBoxIP = new System.Windows.Forms.TextBox();
            this.textBoxPort = new System.Windows.Forms.TextBox();
            this.textBoxPanelNo = new System.Windows.Forms.TextBox();
            this.labelIP = new System.Windows.Forms.Label();
            this.labelPort = new System.Windows.Forms.Label();
            this.labelPanelNo = new System.Windows.Forms.Label();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelIP
            // 
            this.labelIP.AutoSize = true;
            this.labelIP.Location = new System.Drawing.Point(10, 12);
            this.labelIP.Name = "labelIP";
            this.labelIP.Text = "IP";
            // 
            // textBoxIP
            // 
            this.textBoxIP.Location = new System.Drawing.Point(100, 9);
            this.textBoxIP.Name = "textBoxIP";
            this.textBoxIP.Size = new System.Drawing.Size(120, 20);
            this.textBoxIP.TabIndex = 0;
            // 
            // labelPort
            // 
            this.labelPort.AutoSize = true;
            this.labelPort.Location = new System.Drawing.Point(10, 38);
            this.labelPort.Name = "labelPort";
            this.labelPort.Text = "Port";
            // 
            // textBoxPort
            // 
            this.textBoxPort.Location = new System.Drawing.Point(100, 35);
            this.textBoxPort.Name = "textBoxPort";
            this.textBoxPort.Size = new System.Drawing.Size(120, 20);
            this.textBoxPort.TabIndex = 1;
            // 
            // labelPanelNo
            // 
            this.labelPanelNo.AutoSize = true;
            this.labelPanelNo.Location = new System.Drawing.Point(10, 64);
            this.labelPanelNo.Name = "labelPanelNo";
            this.labelPanelNo.Text = "Pano No";
            // 
            // textBoxPanelNo
            // 
            this.textBoxPanelNo.Location = new System.Drawing.Point(100, 61);
            this.textBoxPanelNo.Name = "textBoxPanelNo";
            this.textBoxPanelNo.Size = new System.Drawing.Size(120, 20);
            this.textBoxPanelNo.TabIndex = 2;
            this.textBoxPanelNo.Text = "1";
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Location = new System.Drawing.Point(30, 95);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(90, 23);
            this.buttonOk.TabIndex = 3;
            this.buttonOk.Text = "Tamam";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(130, 95);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(90, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "İptal";
            // 
            // AddIPWindow
            // 
            this.AcceptButton = this.buttonOk;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(236, 130);
            this.Controls.Add(this.labelIP);
            this.Controls.Add(this.textBoxIP);
            this.Controls.Add(this.labelPort);
            this.Controls.Add(this.textBoxPort);
            this.Controls.Add(this.labelPanelNo);
            this.Controls.Add(this.textBoxPanelNo);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "AddIPWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Pano Ekle";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
