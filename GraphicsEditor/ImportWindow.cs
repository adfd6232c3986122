/*
 * Builds an import preview in which a source bitmap, possibly with several frames, is turned into
 * adjusted frames that the user tunes before closing. Every option control regenerates through
 * generateBitmap: the colour sliders, a master slider that drives them all, inverse, merge-colors,
 * stretch and rotation. generateBitmap clears tempBitmaps and passes the current settings to the
 * editor's generateCustomAnimation. setPicBox then shows the entry picked by the frame slider,
 * which only reselects and never regenerates. Global settings decide whether merge-colors and
 * stretch can be changed.
 */
namespace GraphicsEditor
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Windows.Forms;
    using Utils;

    public class ImportWindow : Form
    {
        private IContainer components;
        /// <summary>
        /// Cleared and rebuilt on every regeneration; after the dialog closes it still holds the
        /// last result.
        /// </summary>
        public Dictionary<string, Bitmap> tempBitmaps = new Dictionary<string, Bitmap>();
        private MyPicBox pictureBox1;
        /// <summary>
        /// Frame selector; its value is a position in tempBitmaps, from 0 to frame count minus one.
        /// </summary>
        private TrackBar trackBar4;
        private Button buttonOk;
        public TrackBar trackBarBlue;
        public TrackBar trackBarRed;
        public TrackBar trackBarGreen;
        private Label colorLabelRed;
        private Label colorLabelBlue;
        private Label colorLabelGreen;
        public CheckBox checkBoxInverse;
        public CheckBox checkBoxMergeColors;
        private GroupBox groupBox1;
        private Button buttonReset;
        public CheckBox checkBoxStretch;
        public ComboBox comboBoxRotation;
        public TrackBar trackBar1;
        private GraphicsEditor editor;
        private Bitmap originalBitmap;
        private string fileName;

        /// <summary>
        /// prepareRotationCombobox must run before generateBitmap, which casts
        /// comboBoxRotation.SelectedItem. Selecting index 0 there already fires a first
        /// regeneration through SelectedIndexChanged.
        /// </summary>
        public ImportWindow(GraphicsEditor _editor, Bitmap _originalBitmap, string _fileName, bool _reload)
        {
            Functions.LogMethod("ImportWindow");
            this.originalBitmap = _originalBitmap;
            this.fileName = _fileName;
            this.editor = _editor;
            this.InitializeComponent();
            this.prepareRotationCombobox();
            // A single-frame image gives the frame slider a range of 0 to 0.
            FrameDimension dimension = new FrameDimension(this.originalBitmap.FrameDimensionsList[0]);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            this.generateBitmap(this.originalBitmap, this.fileName);
            this.trackBar4.Minimum = 0;
            this.trackBar4.Maximum = this.originalBitmap.GetFrameCount(dimension) - 1;
            this.setPicBox();
            // Changing Checked fires its handler, so in V3 mode the sliders are reset and the
            // preview is rebuilt. Outside V3, merge-colors stays off and locked.
            if (GraphicsEditor.settings.newcolormode == Utils.newcolorMode.V3)
            {
                this.checkBoxMergeColors.Checked = true;
            }
            else
            {
                this.checkBoxMergeColors.Checked = false;
                this.checkBoxMergeColors.Enabled = false;
            }
            // Stretch is forced on and locked, and its handler regenerates.
            if (GraphicsEditor.settings.widthLocked)
            {
                this.checkBoxStretch.Checked = true;
                this.checkBoxStretch.Enabled = false;
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            Functions.LogMethod("ImportWindow");
            base.Close();
        }

        private void checkBoxInverse_CheckedChanged(object sender, EventArgs e)
        {
            Functions.LogMethod("ImportWindow");
            this.generateBitmap(this.originalBitmap, this.fileName);
            this.setPicBox();
        }

        /// <summary>
        /// Has an effect only in V3 mode. When checked, every channel goes to 0 and blue and green
        /// are unlocked. When unchecked, blue and green are pinned at -255 and disabled, so only
        /// red stays adjustable.
        /// </summary>
        private void checkBoxMergeColors_CheckedChanged(object sender, EventArgs e)
        {
            Functions.LogMethod("ImportWindow");
            if (GraphicsEditor.settings.newcolormode == Utils.newcolorMode.V3)
            {
                if (this.checkBoxMergeColors.Checked)
                {
                    this.trackBarBlue.Value = 0;
                    this.trackBarGreen.Value = 0;
                    this.trackBarRed.Value = 0;
                    this.trackBarBlue.Enabled = true;
                    this.trackBarGreen.Enabled = true;
                }
                else
                {
                    this.trackBarBlue.Value = -255;
                    this.trackBarGreen.Value = -255;
                    this.trackBarRed.Value = 0;
                    this.trackBarBlue.Enabled = false;
                    this.trackBarGreen.Enabled = false;
                }
                this.generateBitmap(this.originalBitmap, this.fileName);
                this.setPicBox();
            }
        }

        private void checkBoxStretch_CheckedChanged(object sender, EventArgs e)
        {
            Functions.LogMethod("ImportWindow");
            this.generateBitmap(this.originalBitmap, this.fileName);
            this.setPicBox();
        }

        private void comboBoxRotation_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.generateBitmap(this.originalBitmap, this.fileName);
            this.setPicBox();
        }

        /// <summary>
        /// The channel sliders and the master slider all span -255 to 255, so copying the master
        /// value into the channel sliders always stays in range.
        /// </summary>
        private void InitializeComponent()
        {
            this.trackBarBlue = new TrackBar();
            this.trackBarRed = new TrackBar();
            this.trackBarGreen = new TrackBar();
            this.trackBar4 = new TrackBar();
            this.buttonOk = new Button();
            this.colorLabelRed = new Label();
            this.colorLabelBlue = new Label();
            this.colorLabelGreen = new Label();
            this.checkBoxInverse = new CheckBox();
            this.checkBoxMergeColors = new CheckBox();
            this.groupBox1 = new GroupBox();
            this.comboBoxRotation = new ComboBox();
            this.checkBoxStretch = new CheckBox();
            this.buttonReset = new Button();
            this.pictureBox1 = new MyPicBox();
            this.trackBar1 = new TrackBar();
            this.trackBarBlue.BeginInit();
            this.trackBarRed.BeginInit();
            this.trackBarGreen.BeginInit();
            this.trackBar4.BeginInit();
            this.groupBox1.SuspendLayout();
            ((ISupportInitialize)this.pictureBox1).BeginInit();
            this.trackBar1.BeginInit();
            base.SuspendLayout();
            this.trackBarBlue.Location = new Point(40, 89);
            this.trackBarBlue.Maximum = 255;
            this.trackBarBlue.Minimum = -255;
            this.trackBarBlue.Name = "trackBarBlue";
            this.trackBarBlue.Size = new Size(104, 45);
            this.trackBarBlue.TabIndex = 1;
            this.trackBarBlue.Scroll += new EventHandler(this.trackBar_Scroll);
            this.trackBarRed.Location = new Point(40, 10);
            this.trackBarRed.Maximum = 255;
            this.trackBarRed.Minimum = -255;
            this.trackBarRed.Name = "trackBarRed";
            this.trackBarRed.Size = new Size(104, 45);
            this.trackBarRed.TabIndex = 2;
            this.trackBarRed.Scroll += new EventHandler(this.trackBar_Scroll);
            this.trackBarGreen.Location = new Point(40, 48);
            this.trackBarGreen.Maximum = 255;
            this.trackBarGreen.Minimum = -255;
            this.trackBarGreen.Name = "trackBarGreen";
            this.trackBarGreen.Size = new Size(104, 45);
            this.trackBarGreen.TabIndex = 3;
            this.trackBarGreen.Scroll += new EventHandler(this.trackBar_Scroll);
            this.trackBar4.Location = new Point(4, 140);
            this.trackBar4.Name = "trackBar4";
            this.trackBar4.Size = new Size(194, 45);
            this.trackBar4.TabIndex = 4;
            this.trackBar4.Scroll += new EventHandler(this.trackBar4_Scroll);
            this.buttonOk.Location = new Point(207, 225);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new Size(99, 23);
            this.buttonOk.TabIndex = 5;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new EventHandler(this.buttonOk_Click);
            this.colorLabelRed.AutoSize = true;
            this.colorLabelRed.Location = new Point(7, 20);
            this.colorLabelRed.Name = "colorLabelRed";
            this.colorLabelRed.Size = new Size(27, 13);
            this.colorLabelRed.TabIndex = 6;
            this.colorLabelRed.Text = "Red";
            this.colorLabelBlue.AutoSize = true;
            this.colorLabelBlue.Location = new Point(7, 95);
            this.colorLabelBlue.Name = "colorLabelBlue";
            this.colorLabelBlue.Size = new Size(28, 13);
            this.colorLabelBlue.TabIndex = 7;
            this.colorLabelBlue.Text = "Blue";
            this.colorLabelBlue.Click += new EventHandler(this.colorLabelBlue_Click);
            this.colorLabelGreen.AutoSize = true;
            this.colorLabelGreen.Location = new Point(7, 57);
            this.colorLabelGreen.Name = "colorLabelGreen";
            this.colorLabelGreen.Size = new Size(36, 13);
            this.colorLabelGreen.TabIndex = 8;
            this.colorLabelGreen.Text = "Green";
            this.colorLabelGreen.Click += new EventHandler(this.colorLabelGreen_Click);
            this.checkBoxInverse.AutoSize = true;
            this.checkBoxInverse.Location = new Point(25, 125);
            this.checkBoxInverse.Name = "checkBoxInverse";
            this.checkBoxInverse.Size = new Size(61, 17);
            this.checkBoxInverse.TabIndex = 9;
            this.checkBoxInverse.Text = "Inverse";
            this.checkBoxInverse.UseVisualStyleBackColor = true;
            this.checkBoxInverse.CheckedChanged += new EventHandler(this.checkBoxInverse_CheckedChanged);
            this.checkBoxMergeColors.AutoSize = true;
            this.checkBoxMergeColors.Location = new Point(25, 148);
            this.checkBoxMergeColors.Name = "checkBoxMergeColors";
            this.checkBoxMergeColors.Size = new Size(85, 17);
            this.checkBoxMergeColors.TabIndex = 10;
            this.checkBoxMergeColors.Text = "MergeColors";
            this.checkBoxMergeColors.UseVisualStyleBackColor = true;
            this.checkBoxMergeColors.CheckedChanged += new EventHandler(this.checkBoxMergeColors_CheckedChanged);
            this.groupBox1.Controls.Add(this.comboBoxRotation);
            this.groupBox1.Controls.Add(this.checkBoxStretch);
            this.groupBox1.Controls.Add(this.checkBoxInverse);
            this.groupBox1.Controls.Add(this.checkBoxMergeColors);
            this.groupBox1.Controls.Add(this.trackBarGreen);
            this.groupBox1.Controls.Add(this.trackBarBlue);
            this.groupBox1.Controls.Add(this.colorLabelGreen);
            this.groupBox1.Controls.Add(this.colorLabelBlue);
            this.groupBox1.Controls.Add(this.trackBarRed);
            this.groupBox1.Controls.Add(this.colorLabelRed);
            this.groupBox1.Location = new Point(207, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(148, 219);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            this.comboBoxRotation.FormattingEnabled = true;
            this.comboBoxRotation.Location = new Point(15, 191);
            this.comboBoxRotation.Name = "comboBoxRotation";
            this.comboBoxRotation.Size = new Size(121, 21);
            this.comboBoxRotation.TabIndex = 12;
            this.comboBoxRotation.SelectedIndexChanged += new EventHandler(this.comboBoxRotation_SelectedIndexChanged);
            this.checkBoxStretch.AutoSize = true;
            this.checkBoxStretch.Location = new Point(25, 168);
            this.checkBoxStretch.Name = "checkBoxStretch";
            this.checkBoxStretch.Size = new Size(60, 17);
            this.checkBoxStretch.TabIndex = 11;
            this.checkBoxStretch.Text = "Stretch";
            this.checkBoxStretch.UseVisualStyleBackColor = true;
            this.checkBoxStretch.CheckedChanged += new EventHandler(this.checkBoxStretch_CheckedChanged);
            this.buttonReset.Location = new Point(47, 225);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new Size(99, 23);
            this.buttonReset.TabIndex = 12;
            this.buttonReset.Text = "Reset";
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Click += new EventHandler(this.buttonReset_Click);
            this.pictureBox1.Location = new Point(4, 6);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(194, 128);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.trackBar1.Location = new Point(94, 174);
            this.trackBar1.Maximum = 255;
            this.trackBar1.Minimum = -255;
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.Size = new Size(104, 45);
            this.trackBar1.TabIndex = 13;
            this.trackBar1.Scroll += new EventHandler(this.trackBar1_Scroll);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.ControlLight;
            this.ClientSize = new Size(360, 260);
            base.Controls.Add(this.trackBar1);
            base.Controls.Add(this.buttonReset);
            base.Controls.Add(this.groupBox1);
            base.Controls.Add(this.buttonOk);
            base.Controls.Add(this.trackBar4);
            base.Controls.Add(this.pictureBox1);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.Name = "ImportWindow";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "ImportWindow";
            this.trackBarBlue.EndInit();
            this.trackBarRed.EndInit();
            this.trackBarGreen.EndInit();
            this.trackBar4.EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((ISupportInitialize)this.pictureBox1).EndInit();
            this.trackBar1.EndInit();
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

        /// <summary>
        /// DisplayMember and ValueMember point at each pair's Key and Value; generateBitmap reads
        /// the RotateFlipType back from the selected pair.
        /// </summary>
        private void prepareRotationCombobox()
        {
            this.comboBoxRotation.DisplayMember = "Key";
            this.comboBoxRotation.ValueMember = "Value";
            this.comboBoxRotation.Items.Add(new KeyValuePair<string, RotateFlipType>("Normal", RotateFlipType.RotateNoneFlipNone));
            this.comboBoxRotation.Items.Add(new KeyValuePair<string, RotateFlipType>("90 Derece Sağa", RotateFlipType.Rotate90FlipNone));
            this.comboBoxRotation.SelectedIndex = 0;
        }

        /// <summary>
        /// Clearing first keeps frames made under earlier settings from lingering into setPicBox.
        /// </summary>
        private void generateBitmap(Bitmap _originalBitmap, string _fileName)
        {
            Functions.LogMethod("ImportWindow");
            this.tempBitmaps.Clear();
            this.editor.generateCustomAnimation(_fileName, _originalBitmap, this.tempBitmaps, null, -1, GraphicsEditor.settings.newcolormode, this.trackBarRed.Value, this.trackBarGreen.Value, this.trackBarBlue.Value, this.checkBoxInverse.Checked, this.checkBoxMergeColors.Checked, this.checkBoxStretch.Checked, ((KeyValuePair<string, RotateFlipType>) this.comboBoxRotation.SelectedItem).Value);
        }

        /// <summary>
        /// Treats each key of Functions.langs as a control name, searching all nested controls. The
        /// first match gets the i-th string of that key, and keys with no match are skipped.
        /// setImportWindowLang is identical.
        /// </summary>
        public void setEditorLang(int i)
        {
            Functions.LogMethod("ImportWindow");
            foreach (KeyValuePair<string, string[]> pair in Functions.langs)
            {
                Control[] controlArray = base.Controls.Find(pair.Key, true);
                if (controlArray.Length > 0)
                {
                    controlArray[0].Text = Functions.langs[pair.Key][i];
                }
            }
        }

        public void setImportWindowLang(int i)
        {
            Functions.LogMethod("ImportWindow");
            foreach (KeyValuePair<string, string[]> pair in Functions.langs)
            {
                Control[] controlArray = base.Controls.Find(pair.Key, true);
                if (controlArray.Length > 0)
                {
                    controlArray[0].Text = Functions.langs[pair.Key][i];
                }
            }
        }

        /// <summary>
        /// Counts through tempBitmaps and keeps the key at the position equal to the frame slider
        /// value. For example, a value of 2 selects the third entry enumerated.
        /// </summary>
        private void setPicBox()
        {
            Functions.LogMethod("ImportWindow");
            int num = 0;
            string str = "";
            foreach (KeyValuePair<string, Bitmap> pair in this.tempBitmaps)
            {
                if (num == this.trackBar4.Value)
                {
                    str = pair.Key;
                }
                num++;
            }
            this.pictureBox1.Image = this.tempBitmaps[str];
        }

        private void trackBar_Scroll(object sender, EventArgs e)
        {
            this.generateBitmap(this.originalBitmap, this.fileName);
            this.setPicBox();
        }

        private void trackBar4_Scroll(object sender, EventArgs e)
        {
            this.setPicBox();
        }

        private void colorLabelGreen_Click(object sender, EventArgs e)
        {
        }

        private void colorLabelBlue_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Resets the channels to 0, turns inverse off and returns merge-colors to its mode
        /// default. Stretch, rotation, the master slider and the frame slider are left unchanged. A
        /// checkbox change may already regenerate through its handler before the final regeneration
        /// here.
        /// </summary>
        private void buttonReset_Click(object sender, EventArgs e)
        {
            Functions.LogMethod("ImportWindow");
            this.trackBarBlue.Value = 0;
            this.trackBarGreen.Value = 0;
            this.trackBarRed.Value = 0;
            this.checkBoxInverse.Checked = false;
            if (GraphicsEditor.settings.newcolormode == Utils.newcolorMode.V3)
            {
                this.checkBoxMergeColors.Checked = true;
            }
            else
            {
                this.checkBoxMergeColors.Checked = false;
            }
            this.generateBitmap(this.originalBitmap, this.fileName);
            this.setPicBox();
        }

        /// <summary>
        /// Assigning Value in code does not raise Scroll, so the channel sliders do not re-enter
        /// trackBar_Scroll. For example, moving the master slider to -40 sets red, green and blue
        /// to -40, even when blue and green are disabled.
        /// </summary>
        private void trackBar1_Scroll(object sender, EventArgs e)
        {
            this.trackBarRed.Value = this.trackBar1.Value;
            this.trackBarBlue.Value = this.trackBar1.Value;
            this.trackBarGreen.Value = this.trackBar1.Value;
            this.generateBitmap(this.originalBitmap, this.fileName);
            this.setPicBox();
        }
    }
}
