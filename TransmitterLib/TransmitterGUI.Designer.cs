using System;

namespace TransmitterLib
{
    public partial class TransmitterGUI : System.Windows.Forms.UserControl
    {

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.GroupBox ConnectionGroupBox2;
        private System.Windows.Forms.Label labelProtocol;
        private System.Windows.Forms.Label labelPanelNo;
        private System.Windows.Forms.ProgressBar sendProgressBar;
        private System.Windows.Forms.TextBox panelNoTextBox;

        private System.Windows.Forms.ComboBox BaudRateComboBox;
        private System.Windows.Forms.Button SendButton;
        private System.Windows.Forms.ComboBox ComSelectionComboBox;
        private System.Windows.Forms.Label baudRateLabel;
        private System.Windows.Forms.Label portLabel;
        public System.Windows.Forms.CheckBox checkBoxAllwaysOpen;
        private System.Windows.Forms.Label labelRemainingTime;

        

        private System.Windows.Forms.Button buttonFindPort;

        
        
        
        protected override void Dispose(Boolean disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        
        private void InitializeComponent()
        {
            this.ConnectionGroupBox2 = new System.Windows.Forms.GroupBox();
            this.buttonFindPort = new System.Windows.Forms.Button();
            this.labelRemainingTime = new System.Windows.Forms.Label();
            this.checkBoxAllwaysOpen = new System.Windows.Forms.CheckBox();
            this.labelProtocol = new System.Windows.Forms.Label();
            this.labelPanelNo = new System.Windows.Forms.Label();
            this.sendProgressBar = new System.Windows.Forms.ProgressBar();
            this.panelNoTextBox = new System.Windows.Forms.TextBox();
            this.BaudRateComboBox = new System.Windows.Forms.ComboBox();
            this.SendButton = new System.Windows.Forms.Button();
            this.ComSelectionComboBox = new System.Windows.Forms.ComboBox();
            this.baudRateLabel = new System.Windows.Forms.Label();
            this.portLabel = new System.Windows.Forms.Label();
            this.ConnectionGroupBox2.SuspendLayout();
            this.SuspendLayout();
          
            // 
            // ConnectionGroupBox2
            // 
            this.ConnectionGroupBox2.Controls.Add(this.buttonFindPort);
            this.ConnectionGroupBox2.Controls.Add(this.labelRemainingTime);
            this.ConnectionGroupBox2.Controls.Add(this.checkBoxAllwaysOpen);
            this.ConnectionGroupBox2.Controls.Add(this.labelProtocol);
            this.ConnectionGroupBox2.Controls.Add(this.labelPanelNo);
            this.ConnectionGroupBox2.Controls.Add(this.sendProgressBar);
            this.ConnectionGroupBox2.Controls.Add(this.panelNoTextBox);
            this.ConnectionGroupBox2.Controls.Add(this.BaudRateComboBox);
            this.ConnectionGroupBox2.Controls.Add(this.SendButton);
            this.ConnectionGroupBox2.Controls.Add(this.ComSelectionComboBox);
            this.ConnectionGroupBox2.Controls.Add(this.baudRateLabel);
            this.ConnectionGroupBox2.Controls.Add(this.portLabel);
            this.ConnectionGroupBox2.Location = new System.Drawing.Point(0, 0);
            this.ConnectionGroupBox2.Margin = new System.Windows.Forms.Padding(0);
            this.ConnectionGroupBox2.Name = "ConnectionGroupBox2";
            this.ConnectionGroupBox2.Padding = new System.Windows.Forms.Padding(0);
            this.ConnectionGroupBox2.Size = new System.Drawing.Size(152, 300);
            this.ConnectionGroupBox2.TabIndex = 54;
            this.ConnectionGroupBox2.TabStop = false;
            // 
            // buttonFindPort
            // 
            this.buttonFindPort.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.buttonFindPort.Location = new System.Drawing.Point(78, 36);
            this.buttonFindPort.Name = "buttonFindPort";
            this.buttonFindPort.Size = new System.Drawing.Size(67, 22);
            this.buttonFindPort.TabIndex = 60;
            this.buttonFindPort.Text = "Port Bul";
            this.buttonFindPort.UseVisualStyleBackColor = true;
            this.buttonFindPort.Click += new System.EventHandler(this.buttonFindPort_Click);
            // 
            // labelRemainingTime
            // 
            this.labelRemainingTime.AutoSize = true;
            this.labelRemainingTime.Location = new System.Drawing.Point(15, 254);
            this.labelRemainingTime.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelRemainingTime.Name = "labelRemainingTime";
            this.labelRemainingTime.Size = new System.Drawing.Size(0, 17);
            this.labelRemainingTime.TabIndex = 59;
            // 
            // checkBoxAllwaysOpen
            // 
            this.checkBoxAllwaysOpen.AutoSize = true;
            this.checkBoxAllwaysOpen.Location = new System.Drawing.Point(10, 229);
            this.checkBoxAllwaysOpen.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxAllwaysOpen.Name = "checkBoxAllwaysOpen";
            this.checkBoxAllwaysOpen.Size = new System.Drawing.Size(130, 21);
            this.checkBoxAllwaysOpen.TabIndex = 58;
            this.checkBoxAllwaysOpen.Text = "Stay Connected";
            this.checkBoxAllwaysOpen.UseVisualStyleBackColor = true;
            this.checkBoxAllwaysOpen.CheckedChanged += new System.EventHandler(this.checkBoxAllwaysOpen_CheckedChanged);
            // 
            // labelProtocol
            // 
            this.labelProtocol.AutoSize = true;
            this.labelProtocol.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.labelProtocol.ForeColor = System.Drawing.Color.Red;
            this.labelProtocol.Location = new System.Drawing.Point(7, 274);
            this.labelProtocol.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelProtocol.Name = "labelProtocol";
            this.labelProtocol.Size = new System.Drawing.Size(68, 17);
            this.labelProtocol.TabIndex = 57;
            this.labelProtocol.Text = "Tek Yön";
            this.labelProtocol.Visible = false;
            // 
            // labelPanelNo
            // 
            this.labelPanelNo.AutoSize = true;
            this.labelPanelNo.Location = new System.Drawing.Point(4, 12);
            this.labelPanelNo.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelPanelNo.Name = "labelPanelNo";
            this.labelPanelNo.Size = new System.Drawing.Size(66, 17);
            this.labelPanelNo.TabIndex = 6;
            this.labelPanelNo.Text = "Panel No";
            // 
            // sendProgressBar
            // 
            this.sendProgressBar.Location = new System.Drawing.Point(4, 258);
            this.sendProgressBar.Margin = new System.Windows.Forms.Padding(4);
            this.sendProgressBar.Name = "sendProgressBar";
            this.sendProgressBar.Size = new System.Drawing.Size(141, 12);
            this.sendProgressBar.TabIndex = 53;
            // 
            // panelNoTextBox
            // 
            this.panelNoTextBox.Location = new System.Drawing.Point(8, 37);
            this.panelNoTextBox.Margin = new System.Windows.Forms.Padding(4);
            this.panelNoTextBox.MaxLength = 3;
            this.panelNoTextBox.Name = "panelNoTextBox";
            this.panelNoTextBox.Size = new System.Drawing.Size(47, 22);
            this.panelNoTextBox.TabIndex = 3;
            this.panelNoTextBox.Text = "1";
            // 
            // BaudRateComboBox
            // 
            this.BaudRateComboBox.FormattingEnabled = true;
            this.BaudRateComboBox.Location = new System.Drawing.Point(5, 92);
            this.BaudRateComboBox.Margin = new System.Windows.Forms.Padding(4);
            this.BaudRateComboBox.Name = "BaudRateComboBox";
            this.BaudRateComboBox.Size = new System.Drawing.Size(140, 24);
            this.BaudRateComboBox.TabIndex = 36;
            // 
            // SendButton
            // 
            this.SendButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.SendButton.ForeColor = System.Drawing.Color.White;
            this.SendButton.Location = new System.Drawing.Point(4, 183);
            this.SendButton.Margin = new System.Windows.Forms.Padding(4);
            this.SendButton.Name = "SendButton";
            this.SendButton.Size = new System.Drawing.Size(141, 28);
            this.SendButton.TabIndex = 1;
            this.SendButton.Text = "Send";
            this.SendButton.UseVisualStyleBackColor = false;
            this.SendButton.Click += new System.EventHandler(this.SendButton_Click);
            // 
            // ComSelectionComboBox
            // 
            this.ComSelectionComboBox.FormattingEnabled = true;
            this.ComSelectionComboBox.Location = new System.Drawing.Point(5, 141);
            this.ComSelectionComboBox.Margin = new System.Windows.Forms.Padding(4);
            this.ComSelectionComboBox.Name = "ComSelectionComboBox";
            this.ComSelectionComboBox.Size = new System.Drawing.Size(140, 24);
            this.ComSelectionComboBox.TabIndex = 5;
            this.ComSelectionComboBox.SelectedIndexChanged += new System.EventHandler(this.ComSelectionComboBox_SelectedIndexChanged);
            this.ComSelectionComboBox.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ComSelectionComboBox_MouseClick);
            // 
            // baudRateLabel
            // 
            this.baudRateLabel.AutoSize = true;
            this.baudRateLabel.Location = new System.Drawing.Point(4, 68);
            this.baudRateLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.baudRateLabel.Name = "baudRateLabel";
            this.baudRateLabel.Size = new System.Drawing.Size(71, 17);
            this.baudRateLabel.TabIndex = 38;
            this.baudRateLabel.Text = "BaudRate";
            // 
            // portLabel
            // 
            this.portLabel.AutoSize = true;
            this.portLabel.Location = new System.Drawing.Point(5, 123);
            this.portLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.portLabel.Name = "portLabel";
            this.portLabel.Size = new System.Drawing.Size(34, 17);
            this.portLabel.TabIndex = 39;
            this.portLabel.Text = "Port";        
        
            // 
            // TransmitterGUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.ConnectionGroupBox2);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "TransmitterGUI";
            this.Size = new System.Drawing.Size(160, 308);
            this.ConnectionGroupBox2.ResumeLayout(false);
            this.ConnectionGroupBox2.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
