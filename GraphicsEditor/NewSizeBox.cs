/*
 * Builds a fixed, non-resizable dialog with public text boxes for width, height, folder and name,
 * and Ok and Cancel buttons whose DialogResult ends a ShowDialog call with OK or Cancel. Nothing
 * here parses or checks the typed text.
 */
namespace GraphicsEditor
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>Asks the size, folder and name of a new bitmap.</summary>
    public class NewSizeBox : Form
    {
        private IContainer components;
        public TextBox textBoxWidth;
        public TextBox textBoxHeight;
        public TextBox textBoxPath;
        public TextBox textBoxName;
        private Label labelWidth;
        private Label labelHeight;
        private Label labelPath;
        private Label labelName;
        private Button buttonOk;
        private Button buttonCancel;

        public NewSizeBox()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.textBoxWidth = new TextBox();
            this.textBoxHeight = new TextBox();
            this.textBoxPath = new TextBox();
            this.textBoxName = new TextBox();
            this.labelWidth = new Label();
            this.labelHeight = new Label();
            this.labelPath = new Label();
            this.labelName = new Label();
            this.buttonOk = new Button();
            this.buttonCancel = new Button();
            base.SuspendLayout();
            this.labelWidth.AutoSize = true;
            this.labelWidth.Location = new Point(10, 12);
            this.labelWidth.Name = "labelWidth";
            this.labelWidth.Text = "Width";
            this.textBoxWidth.Location = new Point(80, 9);
            this.textBoxWidth.Name = "textBoxWidth";
            this.textBoxWidth.Size = new Size(60, 20);
            this.textBoxWidth.TabIndex = 0;
            this.labelHeight.AutoSize = true;
            this.labelHeight.Location = new Point(10, 38);
            this.labelHeight.Name = "labelHeight";
            this.labelHeight.Text = "Height";
            this.textBoxHeight.Location = new Point(80, 35);
            this.textBoxHeight.Name = "textBoxHeight";
            this.textBoxHeight.Size = new Size(60, 20);
            this.textBoxHeight.TabIndex = 1;
            this.labelPath.AutoSize = true;
            this.labelPath.Location = new Point(10, 64);
            this.labelPath.Name = "labelPath";
            this.labelPath.Text = "Folder";
            this.textBoxPath.Location = new Point(80, 61);
            this.textBoxPath.Name = "textBoxPath";
            this.textBoxPath.Size = new Size(200, 20);
            this.textBoxPath.TabIndex = 2;
            this.labelName.AutoSize = true;
            this.labelName.Location = new Point(10, 90);
            this.labelName.Name = "labelName";
            this.labelName.Text = "Name";
            this.textBoxName.Location = new Point(80, 87);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new Size(200, 20);
            this.textBoxName.TabIndex = 3;
            this.buttonOk.DialogResult = DialogResult.OK;
            this.buttonOk.Location = new Point(80, 120);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new Size(95, 23);
            this.buttonOk.TabIndex = 4;
            this.buttonOk.Text = "Ok";
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(185, 120);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(95, 23);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Cancel";
            base.AcceptButton = this.buttonOk;
            base.CancelButton = this.buttonCancel;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(292, 155);
            base.Controls.Add(this.labelWidth);
            base.Controls.Add(this.textBoxWidth);
            base.Controls.Add(this.labelHeight);
            base.Controls.Add(this.textBoxHeight);
            base.Controls.Add(this.labelPath);
            base.Controls.Add(this.textBoxPath);
            base.Controls.Add(this.labelName);
            base.Controls.Add(this.textBoxName);
            base.Controls.Add(this.buttonOk);
            base.Controls.Add(this.buttonCancel);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.Name = "NewSizeBox";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "NewSizeBox";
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
    }
}
