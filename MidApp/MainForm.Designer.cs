namespace MidApp
{
    partial class MainForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.messageTextBox = new MyExtRichTextBox.MyExtRichTextBox();
            this.transmitterGUI = new TransmitterLib.TransmitterGUI();
            this.ipTransmitterGUI = new ZalneMex.IPTransmitterGUI();
            this.buttonEditor = new System.Windows.Forms.Button();
            this.buttonLog = new System.Windows.Forms.Button();
            this.checkBoxOneWay = new System.Windows.Forms.CheckBox();
            this.comboBoxLang = new System.Windows.Forms.ComboBox();
            this.labelStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // messageTextBox
            // 
            this.messageTextBox.BackColor = System.Drawing.Color.Black;
            this.messageTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.messageTextBox.ForeColor = System.Drawing.Color.Red;
            this.messageTextBox.Location = new System.Drawing.Point(12, 12);
            this.messageTextBox.Name = "messageTextBox";
            this.messageTextBox.Size = new System.Drawing.Size(440, 260);
            this.messageTextBox.TabIndex = 0;
            this.messageTextBox.Text = "";
            // 
            // transmitterGUI
            // 
            this.transmitterGUI.Location = new System.Drawing.Point(464, 12);
            this.transmitterGUI.Name = "transmitterGUI";
            this.transmitterGUI.Size = new System.Drawing.Size(160, 308);
            this.transmitterGUI.TabIndex = 1;
            // 
            // ipTransmitterGUI
            // 
            this.ipTransmitterGUI.Location = new System.Drawing.Point(634, 12);
            this.ipTransmitterGUI.Name = "ipTransmitterGUI";
            this.ipTransmitterGUI.Size = new System.Drawing.Size(153, 300);
            this.ipTransmitterGUI.TabIndex = 2;
            // 
            // buttonEditor
            // 
            this.buttonEditor.Location = new System.Drawing.Point(12, 284);
            this.buttonEditor.Name = "buttonEditor";
            this.buttonEditor.Size = new System.Drawing.Size(140, 28);
            this.buttonEditor.TabIndex = 3;
            this.buttonEditor.Text = "Graphics Editor";
            this.buttonEditor.UseVisualStyleBackColor = true;
            this.buttonEditor.Click += new System.EventHandler(this.buttonEditor_Click);
            // 
            // buttonLog
            // 
            this.buttonLog.Location = new System.Drawing.Point(160, 284);
            this.buttonLog.Name = "buttonLog";
            this.buttonLog.Size = new System.Drawing.Size(80, 28);
            this.buttonLog.TabIndex = 4;
            this.buttonLog.Text = "Log";
            this.buttonLog.UseVisualStyleBackColor = true;
            this.buttonLog.Click += new System.EventHandler(this.buttonLog_Click);
            // 
            // checkBoxOneWay
            // 
            this.checkBoxOneWay.AutoSize = true;
            this.checkBoxOneWay.Location = new System.Drawing.Point(250, 290);
            this.checkBoxOneWay.Name = "checkBoxOneWay";
            this.checkBoxOneWay.Size = new System.Drawing.Size(80, 21);
            this.checkBoxOneWay.TabIndex = 5;
            this.checkBoxOneWay.Text = "One Way";
            this.checkBoxOneWay.UseVisualStyleBackColor = true;
            this.checkBoxOneWay.CheckedChanged += new System.EventHandler(this.checkBoxOneWay_CheckedChanged);
            // 
            // comboBoxLang
            // 
            this.comboBoxLang.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLang.Items.AddRange(new object[] { "English", "Türkçe" });
            this.comboBoxLang.Location = new System.Drawing.Point(350, 288);
            this.comboBoxLang.Name = "comboBoxLang";
            this.comboBoxLang.Size = new System.Drawing.Size(102, 24);
            this.comboBoxLang.TabIndex = 6;
            this.comboBoxLang.SelectedIndexChanged += new System.EventHandler(this.comboBoxLang_SelectedIndexChanged);
            // 
            // labelStatus
            // 
            this.labelStatus.Location = new System.Drawing.Point(12, 324);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(440, 24);
            this.labelStatus.TabIndex = 7;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 520);
            this.Controls.Add(this.messageTextBox);
            this.Controls.Add(this.transmitterGUI);
            this.Controls.Add(this.ipTransmitterGUI);
            this.Controls.Add(this.buttonEditor);
            this.Controls.Add(this.buttonLog);
            this.Controls.Add(this.checkBoxOneWay);
            this.Controls.Add(this.comboBoxLang);
            this.Controls.Add(this.labelStatus);
            this.Name = "MainForm";
            this.Text = "MidApp";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private MyExtRichTextBox.MyExtRichTextBox messageTextBox;
        private TransmitterLib.TransmitterGUI transmitterGUI;
        private ZalneMex.IPTransmitterGUI ipTransmitterGUI;
        private System.Windows.Forms.Button buttonEditor;
        private System.Windows.Forms.Button buttonLog;
        private System.Windows.Forms.CheckBox checkBoxOneWay;
        private System.Windows.Forms.ComboBox comboBoxLang;
        private System.Windows.Forms.Label labelStatus;
    }
}
