/*
 * Runs a pixel-grid bitmap and animation editor form. Named bitmaps live in bitmapsText, their
 * display order in orderList and their per-frame delays in milliseconds in bitmapsWait, all under
 * the same key. Each entry is shown as a thumbnail, and the selected one is mirrored onto a grid
 * of small picture boxes in groupBox1, scrolled sideways by offsetX. Mouse input on that grid
 * writes both to the cell and to the bitmap. Images come in through generateCustomAnimation, which
 * splits them into frames and converts colours. Animations and single images are re-saved to a
 * temp file and re-imported before their command string and a copy of the bitmap are handed to the
 * listener.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Resources;
using System.Drawing.Imaging;
using Utils;

namespace GraphicsEditor
{
    public class GraphicsEditor : Form
    {
        /// <summary>
        /// Receives the graphics and animation commands, supplies temp file numbers and brings the
        /// host window forward.
        /// </summary>
        public iGraphicsEditorListener app;        
        /// <summary>
        /// Delay in milliseconds for each frame key. It is filled on import or when a delay combo
        /// changes, and read when exporting and when building animation commands.
        /// </summary>
        Dictionary<string, int> bitmapsWait = new Dictionary<string, int>();
        /// <summary>
        /// Every bitmap being edited, keyed by name. Thumbnails show these same objects, so drawing
        /// on a bitmap shows up once its thumbnail is invalidated.
        /// </summary>
        Dictionary<string, Bitmap> bitmapsText;
        /// <summary>
        /// Frame order; each key also names its thumbnail control in bitmapsGroupBox.
        /// </summary>
        List<string> orderList = new List<string>();
        /// <summary>
        /// Key of the bitmap shown on the grid; an empty string means nothing is selected, and most
        /// handlers return early on it.
        /// </summary>
        string selectedBitmap = "";
        /// <summary>
        /// Import options copied out of the last ImportWindow by setImageSettings and read straight
        /// after by import.
        /// </summary>
        ImageProp imageProp = new ImageProp();
        
        /// <summary>
        /// Number of grid columns built by prepareGrid; it is also the widest stretch of a bitmap
        /// shown at once.
        /// </summary>
        int defGridWidth = 96;
        /// <summary>
        /// Columns actually filled for the current bitmap, the smaller of its width and
        /// defGridWidth.
        /// </summary>
        int gridWidth = 96;
        const int pixelSize = 8;
        const int defaultFrameDelay = 20;
        int waitCoef = 18;

        Pen pen = new Pen(Color.DarkSlateGray);
        /// <summary>
        /// The grid itself is not built here; initializeEditor must run before any bitmap is
        /// selected or drawn.
        /// </summary>
        public GraphicsEditor(iGraphicsEditorListener _app)
        {            
            Utils.Functions.LogMethod("GraphicsEditor");            
            bitmapsText = new Dictionary<string, Bitmap>();
            app = _app;
            InitializeComponent();
            // The "all frames" delay combo gets the same fixed list as the per-thumbnail combos,
            // so a selected item from it matches their items by value.
            prepareDelayCombobox(ref comboBoxAllDelay);
            PrepareLangs();            
        }
        /// <summary>
        /// Static, so every editor instance shares one copy of these settings.
        /// </summary>
        public static EditorSettings settings;
        /// <summary>
        /// A requested height of 10 still builds a 16-row grid and sets ROWS10PANEL, which keeps
        /// rows 10 and up hidden in viewBitmap. Any other height is used as given.
        /// </summary>
        public void initializeEditor(ColorLayering _layeringMode, LayeringStyle _layeringStyle, int _defGridHeight,int _panelWidth,newcolorMode _newcolormode, bool _widthLocked)
        {            
            settings.defGridHeight = _defGridHeight;
            if (_defGridHeight == 10)
            {
                ROWS10PANEL = true;
                settings.defGridHeight = 16;
            }
            settings.layeringmode = _layeringMode;
            settings.newcolormode = _newcolormode;
            settings.panelWidth = _panelWidth;
            settings.layeringStyle = _layeringStyle;
            settings.widthLocked = _widthLocked;
            prepareGrid(defGridWidth, settings.defGridHeight);
        }
        public bool generateCustomAnimation(string _filename, Bitmap _originalBitmap, Dictionary<string, Bitmap> outputDic, List<string> _outputOrderList, int _oldIndex,newcolorMode _colorMode, int _redLevel, int _greenLevel, int _blueLevel, bool inverse,bool allInRed, bool _stretch, RotateFlipType _rotation)
        {
            Utils.Functions.LogMethod("GraphicsEditor");
            // Without stretch the width keeps the aspect ratio. For example, 64x32 at height 16
            // gives 16*64/32 = 32 columns. With stretch the configured panel width is used.
            int width;
            int height = settings.defGridHeight;
            if (_stretch)
            {
                width = settings.panelWidth;
            }else{
                width = (int)((float)height * (float)_originalBitmap.Width / _originalBitmap.Height);
            }
            // Widths are held between 1 and 255.
            if (width > 255)
            {
                MessageBox.Show("Resim Uzunluğu 255 pikselden fazla. Resim yeniden boyutlandırıldı!");
                width = 255;
            }
            if(width == 0) {
                width = 1;
            }
            if (_originalBitmap != null)
            {                
                FrameDimension frameDimension = new FrameDimension(_originalBitmap.FrameDimensionsList[0]);
                byte[] wait = null;
                for (int i = 0; i < _originalBitmap.GetFrameCount(frameDimension); i++)
                {                    
                    _originalBitmap.SelectActiveFrame(frameDimension, i);
                    try {
                        // The property value is read as packed 32-bit numbers, one per frame. It
                        // is left null if the frame does not carry it.
                        wait = _originalBitmap.GetPropertyItem(0x5100).Value;                    
                    } catch (Exception ) {
                        wait = null;
                    }
                    Size size = new Size(width, height);                                    
                    Bitmap tempBitmap = new Bitmap(_originalBitmap);
                    tempBitmap.RotateFlip(_rotation);
                    Bitmap newBitmap;
                    if (_stretch)
                    {
                        newBitmap = new Bitmap(tempBitmap, new Size(width, height));
                    }else{
                        // Recomputes the aspect width from the rotated copy, so a 90-degree turn
                        // uses the swapped dimensions, again capped at 255.
                        newBitmap = new Bitmap(tempBitmap, new Size(Math.Min((int)((float)height / (float)tempBitmap.Height * tempBitmap.Width), 255), height));
                    }                    
                    tempBitmap.Dispose();
                    
                    // Colour levels, inversion and merging are applied before the depth reduction
                    // chosen by the colour mode.
                    Functions.ColorEdit(newBitmap, _redLevel, _greenLevel, _blueLevel, inverse, allInRed, _colorMode);
                    switch (_colorMode)
                    {
                        case newcolorMode.bit8: Functions.setColorDepth(newBitmap, 8, settings.layeringmode, settings.layeringStyle);
                            break;
                        case newcolorMode.bit3: Functions.setColorDepth(newBitmap, 3, settings.layeringmode, settings.layeringStyle);
                            break;
                        case newcolorMode.mono: Functions.setColorDepth(newBitmap, 1, settings.layeringmode, settings.layeringStyle);
                            break;
                    }
                    _filename = Path.GetFileName(_filename);
                    if (outputDic.ContainsKey(_filename + "_F_" + i))
                    {
                        return false;
                    }
                    outputDic.Add(_filename + "_F_" + i, newBitmap);
                    // An existing delay for this key is kept; otherwise the frame's own value,
                    // times 10, is used as milliseconds. For example, a stored 5 gives 50 ms; with
                    // no value the default of 20 ms applies. An offset past the array's end falls
                    // back to the first value.
                    if (!bitmapsWait.ContainsKey(_filename + "_F_" + i))
                    {
                        int currentFrameWait = defaultFrameDelay;
                        int currentFrameWaitMs;
                        if (wait != null) {
                            currentFrameWaitMs = BitConverter.ToInt32(wait, wait.Length > 4 * i ? 4 * i : 0) * 10;
                        }else{
                            currentFrameWaitMs = defaultFrameDelay;
                        }
                        if (currentFrameWaitMs != -1) {
                            currentFrameWait = currentFrameWaitMs;
                        }                       
                        bitmapsWait.Add(_filename + "_F_" + i, currentFrameWait);
                    }
                    if (_outputOrderList != null)
                    {
                        // A negative index appends. Otherwise each frame is inserted at _oldIndex,
                        // the position a replaced bitmap had in the list.
                        if (_oldIndex < 0)
                        {
                            _outputOrderList.Add(_filename + "_F_" + i);
                        }
                        else
                        {
                            _outputOrderList.Insert(_oldIndex, _filename + "_F_" + i);
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Registers an English and a Turkish text for each control name; setEditorLang later picks
        /// one column by index.
        /// </summary>
        void PrepareLangs()
        {
            Utils.Functions.la("newGraphicButton", "New Bitmap", "Yeni Resim");
            Utils.Functions.la("buttonDeleteImage", "Delete Bitmap", "Resmi Sil");
            Utils.Functions.la("buttonCopyBitmap", "Copy Bitmap", "Resmi Kopyala");
            Utils.Functions.la("buttonClearAll", "Clear All", "Hepsini Sil");
            Utils.Functions.la("importButton", "Import", "Gif Aç");
            Utils.Functions.la("buttonSaveImage", "Export Image", "Resmi Kaydet");
            Utils.Functions.la("buttonSaveGif", "Export Gif", "Gif Kaydet");
            Utils.Functions.la("addToTextButton", "Add Sliding Image", "Kayan Grafik Ekle");
            Utils.Functions.la("buttonAddAnimation", "Add Animation", "Animasyonu Ekle");
            Utils.Functions.la("labelLoopCount", "Loop Count","Döngü Sayısı");
            Utils.Functions.la("checkBoxAutoSave", "Auto Save", "Otomatik Kaydet");
            Utils.Functions.la("buttonFill", "Fill" ,"Boya");
            Utils.Functions.la("GraphicsEditor", "Graphics Editor", "Grafik Editör");
            Utils.Functions.la("buttonImageOrderUp", "Up","Yukarı");
            Utils.Functions.la("buttonImageOrderDown", "Down", "Aşağı");
            Utils.Functions.la("checkBoxInverse", "Inverse", "Ters");
            Utils.Functions.la("checkBoxMergeColors", "Merge Colors", "Renkleri Birleştir");
            Utils.Functions.la("checkBoxStretch", "Stretch", "Resmi Uzat");
            Utils.Functions.la("labelSkipFrame", "Division Coef", "Kısaltma Oranı");
            Utils.Functions.la("colorLabelRed", "Red", "Kırmızı");
            Utils.Functions.la("colorLabelBlue", "Blue", "Mavi");
            Utils.Functions.la("colorLabelGreen", "Green", "Yeşil");
            Utils.Functions.la("buttonOk", "Ok", "Tamam");
            Utils.Functions.la("buttonReset", "Reset", "Reset");
        }
        int currentLang;
        /// <summary>
        /// Looks up each registered name anywhere in the control tree and sets the text from the
        /// chosen language column. The index is remembered so import windows can use the same
        /// language.
        /// </summary>
        public void setEditorLang(int i)
        {
            Utils.Functions.LogMethod("GraphicsEditor");
            currentLang = i;
            foreach (KeyValuePair<string, string[]> k in Utils.Functions.langs)
            {
                Control[] component =
                this.Controls.Find(k.Key, true);
                if (component.Length > 0)
                {
                    component[0].Text = Utils.Functions.langs[k.Key][i];
                }
            }
        }
        /// <summary>
        /// Moves the existing thumbnails into list order without rebuilding them. Each slot is 106
        /// px tall (a 100 px thumbnail plus a gap), so the third item sits at y = 106*2 + 5 = 217.
        /// </summary>
        public void reorderThumbnails() {
            Utils.Functions.LogMethod("GraphicsEditor");
            for (int i = 0; i < orderList.Count;i++ )
            {
                int x = 5;
                int y = 106 * i + 5;
                bitmapsGroupBox.Controls[orderList[i]].Location = new Point(x, y);
            }
            bitmapsGroupBox.Invalidate();
        }
        /// <summary>
        /// Set when the editor was asked for 10 rows. The grid then has 16 rows, and only the first
        /// 10 are ever shown.
        /// </summary>
        bool ROWS10PANEL;
        /// <summary>
        /// Rebuilds every thumbnail from orderList. Each one is named after its key so later
        /// lookups by name work. Its caption is added first and its delay combo second;
        /// comboBoxAllDelay_SelectedIndexChanged relies on the combo being child 1.
        /// </summary>
        public void prepareThumbnails()
        {
            Utils.Functions.LogMethod("GraphicsEditor");
            Size bitmapPanelSize = new Size(150, 100);            
            clearGroupboxBitmaps();
            int counter = 0;
            for (int a = 0; a < orderList.Count; a++)
            {
                int x = 5;
                int y = 106 * counter + 5;
                MyPicBox currentpicbox = new MyPicBox();
                currentpicbox.BackColor = Color.White;
                Bitmap currentbitmap = bitmapsText[orderList[a]];
                string tag = orderList[a];
                currentpicbox.Image = currentbitmap;
                currentpicbox.SizeMode = PictureBoxSizeMode.Zoom;
                currentpicbox.Location = new Point(x, y);
                currentpicbox.Name = tag;
                currentpicbox.Size = bitmapPanelSize;
                currentpicbox.TabIndex = 0;
                currentpicbox.BackColor = Color.DarkGray;
                currentpicbox.TabStop = false;
                Label caption = new Label();
                caption.AutoSize = false;
                caption.Font = new Font("Arial", 6);
                caption.BackColor = Color.White;
                caption.ForeColor = Color.Blue;
                string tooltiptag = tag;
                // Long keys are cut to their last 15 characters behind "...". The end of a path
                // usually tells frames apart.
                if (tooltiptag.Length > 15) {
                    tooltiptag = "..." + tooltiptag.Substring(tooltiptag.Length - 15, 15);
                }
                caption.Text = tooltiptag +" : "+currentbitmap.Width+" x "+currentbitmap.Height;
                currentpicbox.Controls.Add(caption);
                caption.Size = new Size(100, 11);
                caption.Location = new Point(0, 0);

                ComboBox delayComboBox = new ComboBox();
                prepareDelayCombobox(ref delayComboBox);
                if (bitmapsWait.ContainsKey(tag))
                {
                    // Only the text is set, without selecting an item, so bitmapsWait changes only
                    // when the user picks an entry.
                    delayComboBox.Text = bitmapsWait[tag].ToString();
                }
                else
                {
                    delayComboBox.Text = defaultFrameDelay.ToString();
                }
                delayComboBox.Size = new Size(55, 8);
                delayComboBox.Location = new Point(bitmapPanelSize.Width - delayComboBox.Width, bitmapPanelSize.Height - delayComboBox.Height);
                currentpicbox.Controls.Add(delayComboBox);
                delayComboBox.SelectedIndexChanged += new EventHandler(comboBoxFrameWait_SelectedIndexChanged);
                bitmapsGroupBox.Controls.Add(currentpicbox);                
                currentpicbox.MouseDown += new MouseEventHandler(thumbnailClicked);
                counter++;
            }
            updateAnimationFileSize();
            bitmapsGroupBox.Invalidate();
        }
        /// <summary>
        /// Estimates output size from the frame count after skipping, the grid height, the first
        /// frame's width, and the layering and colour-mode enums cast to int. For example, 10
        /// frames with skip 3 give ceil(10/3) = 4 frames, and 4*16*96 = 6144 before the enum
        /// factors and the divide by 8.
        /// </summary>
        void updateAnimationFileSize() {
            if (bitmapsText.Count > 0)
                labelAnimationKb.Text = ((int)Math.Ceiling((double)bitmapsText.Count / (double)getSkipFrame()) * settings.defGridHeight * bitmapsText[orderList[0]].Width * ((int)settings.layeringmode - 1) * (int)settings.newcolormode / 8) + " bytes";
            else
                labelAnimationKb.Text = "0 byte";
        }

        /// <summary>
        /// Items are key/value pairs: the key is shown ("50ms") and the value is read back as whole
        /// milliseconds.
        /// </summary>
        void prepareDelayCombobox(ref ComboBox c) {
            c.DisplayMember = "Key";
            c.ValueMember = "Value";
            KeyValuePair<string, int> a;
            a = new KeyValuePair<string, int>("20ms", 20);
            c.Items.Add(a);
            a = new KeyValuePair<string, int>("50ms", 50);
            c.Items.Add(a);
            a = new KeyValuePair<string, int>("60ms", 60);
            c.Items.Add(a);
            a = new KeyValuePair<string, int>("70ms", 70);
            c.Items.Add(a);
            a = new KeyValuePair<string, int>("80ms", 80);
            c.Items.Add(a);
            a = new KeyValuePair<string, int>("90ms", 90);
            c.Items.Add(a);
            a = new KeyValuePair<string, int>("100ms", 100);
            c.Items.Add(a);
            a = new KeyValuePair<string, int>("125ms", 125);
            c.Items.Add(a);
            a = new KeyValuePair<string, int>("150ms", 150);
            c.Items.Add(a);
            a = new KeyValuePair<string, int>("175ms", 175);
            c.Items.Add(a);
            a = new KeyValuePair<string, int>("200ms", 200);
            c.Items.Add(a);
            a = new KeyValuePair<string, int>("225ms", 225);
            c.Items.Add(a);
            a = new KeyValuePair<string, int>("250ms", 250);
            c.Items.Add(a);
            a = new KeyValuePair<string, int>("500ms", 500);
            c.Items.Add(a);
            a = new KeyValuePair<string, int>("1s", 1000);
            c.Items.Add(a);
            a = new KeyValuePair<string, int>("2s", 2000);
            c.Items.Add(a);
            a = new KeyValuePair<string, int>("4s", 4000);
            c.Items.Add(a);
        }


        private void clearGroupboxBitmaps()
        {
            Utils.Functions.LogMethod("GraphicsEditor");
            // Disposing a control also removes it from its parent, so index 0 is a new control
            // each pass and the loop ends when the panel is empty.
            while (bitmapsGroupBox.Controls.Count > 0)
                bitmapsGroupBox.Controls[0].Dispose(); // Mono still paints a thumbnail taken out of the list
            bitmapsGroupBox.Controls.Clear();
        }

        void thumbnailClicked(object sender, MouseEventArgs e)
        {
            Utils.Functions.LogMethod("GraphicsEditor");
            selectBitmap(((PictureBox)sender).Name);
        }

        /// <summary>
        /// Asks for the size and name of a blank bitmap, built from the chosen folder and name with
        /// ".bmp" appended. Bad numbers, a name already in use, a width outside 1-255 or a height
        /// below 1 reopen the dialog through a recursive call.
        /// </summary>
        private void newGraphicButton_Click(object sender, EventArgs e)
        {
            Utils.Functions.LogMethod("GraphicsEditor");
            NewSizeBox sizebox = new NewSizeBox();
            sizebox.textBoxHeight.Text = settings.defGridHeight.ToString();
            sizebox.textBoxWidth.Text = settings.panelWidth.ToString();            
            
            sizebox.textBoxPath.Text = Path.GetDirectoryName(Application.ExecutablePath);
            DialogResult result = sizebox.ShowDialog();
            if (DialogResult.OK == result)
            {
                int width, height;
                string name;
                try
                {
                    width = Int32.Parse(sizebox.textBoxWidth.Text);
                    height = Int32.Parse(sizebox.textBoxHeight.Text);
                    name = sizebox.textBoxPath.Text + "\\" + sizebox.textBoxName.Text + ".bmp";
                }catch {
                    sizebox.textBoxWidth.Text = "";
                    sizebox.textBoxHeight.Text = "";
                    newGraphicButton_Click(sender, e);
                    return;
                }
                if (bitmapsText.ContainsKey(name))
                {
                    MessageBox.Show("Bu isimde resim zaten mevcut!");
                    newGraphicButton_Click(sender, e);

                    return;
                }
                if (width >= 256 || width <= 0)
                {
                    MessageBox.Show("Resim genişliği 1 ile 255 arasında olabilir!");
                    newGraphicButton_Click(sender, e);

                    return;
                }
                if (height <= 0)
                {
                    MessageBox.Show("Resim yüksekliği 0'dan büyük olmalı!");
                    newGraphicButton_Click(sender, e);

                    return;
                }
                orderList.Add(name);
                bitmapsText.Add(name, new Bitmap(width, height));
                sizebox.Dispose();
                prepareThumbnails();                
                selectBitmap(name);
            }
            else if (DialogResult.Cancel == result)
            {
                sizebox.Dispose();
            }

            // Runs on every path through the dialog, so the editor stays in front after the dialog
            // closes.
            Show();
            app.BringFormToFront();
            BringToFront();
        }

        /// <summary>
        /// Imports each chosen file in turn and stops at the first that fails to load or collides
        /// with an existing key. The first newly added frame is then selected.
        /// </summary>
        private void import_Click(object sender, EventArgs e)
        {
            Utils.Functions.LogMethod("GraphicsEditor");
            int oldCount = orderList.Count;
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.Multiselect = true;
            if (openFileDialog1.ShowDialog() == DialogResult.OK) {                                
                for (int k = 0; k < openFileDialog1.FileNames.Length; k++)
                {
                   if(!import(openFileDialog1.FileNames[k])) {
                       break;
                   }
                }
                prepareThumbnails();  
                if (orderList.Count > oldCount)
                    selectBitmap(orderList[oldCount]);
            }
        }

        /// <summary>
        /// With reload set, the window is built but never shown, so its initial control values
        /// become the import options. The rotation combo's selected item must be a
        /// string/RotateFlipType pair or the cast throws.
        /// </summary>
        private void setImageSettings(bool reload, Bitmap b, string fileName) {
            Utils.Functions.LogMethod("GraphicsEditor");
            ImportWindow imageSettings = new ImportWindow(this, b,fileName,reload);
            imageSettings.setImportWindowLang(currentLang);
            if (!reload) {        
                imageSettings.ShowDialog();
            }
            imageProp.redAdjustment = imageSettings.trackBarRed.Value;
            imageProp.greenAdjustment = imageSettings.trackBarGreen.Value;
            imageProp.blueAdjustment = imageSettings.trackBarBlue.Value;
            imageProp.imageInverse = imageSettings.checkBoxInverse.Checked;
            imageProp.imageMerged = imageSettings.checkBoxMergeColors.Checked;
            imageProp.stretch = imageSettings.checkBoxStretch.Checked;
            imageProp.rotateFlipType = ((KeyValuePair<string,RotateFlipType>) imageSettings.comboBoxRotation.SelectedItem).Value;
        }

        /// <summary>
        /// Returns false when the file cannot be read as an image or a frame key already exists.
        /// setImageSettings must run first because the options it fills are read here.
        /// </summary>
        public bool import(string fileName, bool reload=false, int oldIndex=-1)
        {
            Utils.Functions.LogMethod("GraphicsEditor");
            Bitmap tempBitmap = null;
            try
            {
                tempBitmap = (Bitmap)Image.FromFile(fileName);
            }
            catch
            {
                tempBitmap = null;
            }
            if (tempBitmap == null)
            {
                return false;
            }
            setImageSettings(reload, tempBitmap, fileName);
            if (!generateCustomAnimation(fileName, tempBitmap, bitmapsText, orderList, oldIndex, settings.newcolormode, imageProp.redAdjustment, imageProp.greenAdjustment, imageProp.blueAdjustment, imageProp.imageInverse, imageProp.imageMerged, imageProp.stretch, imageProp.rotateFlipType))
            {
                fileName = "";
                tempBitmap.Dispose();
                return false;
            }
            fileName = "";
            tempBitmap.Dispose();
            return true;
        }

        /// <summary>
        /// Hides the columns the old bitmap used beyond the new one's width. For example, going
        /// from a 96-wide image to a 40-wide one hides columns 40-95. Width is capped at
        /// defGridWidth and the view scrolls back to column 0.
        /// </summary>
        private void selectBitmap(string bitmapName)
        {
            Utils.Functions.LogMethod("GraphicsEditor");
            int width = defGridWidth;
            if (selectedBitmap != "")
            {
                width = (bitmapsText[selectedBitmap].Width);
            }
            if (width > defGridWidth)
                width = defGridWidth;
            offsetX = 0;            
            selectedBitmap = bitmapName;            
            Bitmap b = bitmapsText[bitmapName];
            if (width > b.Width)
            {
                hideGrid(b.Width, width);
            }
            // The scroll range is the number of columns left over. A 200-wide bitmap shows 96
            // columns with a maximum offset of 104; with LargeChange 1 that offset can be reached,
            // so column offsetX + 95 is at most 199.
            gridWidth = b.Width > defGridWidth ? defGridWidth : b.Width;
            setScrollBar((b.Width - gridWidth));            
            viewBitmap(b, true);
            bitmapsGroupBox.Invalidate();
            groupBox1.Invalidate();
        }

        void button1_MouseMove(object sender, MouseEventArgs e)
        {
            groupBox1_MouseMove(sender, e);
        }
        /// <summary>
        /// The cell's row is its index in its column, and the column is the column's index in the
        /// grid panel; the scroll offset is added to the column to give the bitmap x.
        /// </summary>
        void button1_down(object sender, MouseEventArgs e)
        {
            if (selectedBitmap == "") return;
            int y = ((Control)sender).Parent.Controls.GetChildIndex((Control)sender);
            int x = ((Control)sender).Parent.Parent.Controls.GetChildIndex(((Control)sender).Parent);
            bitmapsText[selectedBitmap].SetPixel(x + offsetX, y, Color.Red);                
            ((Control)sender).BackColor = Color.Red;
        }
        /// <summary>
        /// Paints the whole grid first, whatever the bitmap's size, then sets every pixel of the
        /// selected bitmap, if there is one.
        /// </summary>
        void fillScreen(Color c) {
            Utils.Functions.LogMethod("GraphicsEditor");
            for (int i = 0; i < settings.defGridHeight; i++) {
                for (int j = 0; j < defGridWidth; j++) {
                    groupBox1.Controls[j].Controls[i].BackColor = c;
                }
            }
            if (selectedBitmap == "") return;
            Bitmap b = bitmapsText[selectedBitmap];
            for (int i = 0; i < b.Height; i++ ) {
                for (int j = 0; j < b.Width; j++ ) {
                    b.SetPixel(j, i, c);
                }
            }
        }


        /// <summary>
        /// Re-saves and re-imports the selected bitmap first. That replaces it with a new key, so
        /// selectedBitmap already holds the new name when the command is built.
        /// </summary>
        private void addToTextButton_Click(object sender, EventArgs e)
        {
            Utils.Functions.LogMethod("GraphicsEditor");
            if (selectedBitmap == "") return;
            if (!saveSingleImageToTemp(selectedBitmap)) {
                return;
            }
            app.insertCommand("<graphics|" + selectedBitmap + "|0>", new Bitmap(bitmapsText[selectedBitmap]),selectedBitmap);
            if (modal) {
                Close();
            }
        }
        /// <summary>
        /// True only while showModal's dialog is open; the add buttons then close the form after
        /// sending their command.
        /// </summary>
        public bool modal;
        public void showModal() {            
            modal = true;
            ShowDialog();
            modal = false;
        }
        /// <summary>
        /// A user close is turned into a hide, and all bitmaps and delays are cleared, so the same
        /// form instance can be shown again empty.
        /// </summary>
        private void GraphicsEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            Utils.Functions.LogMethod("GraphicsEditor");
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
                deleteAllBitmaps();
                bitmapsWait.Clear();
            }            
        }

        private void GraphicsEditor_Load(object sender, EventArgs e)
        {
            Utils.Functions.LogMethod("GraphicsEditor");
        }

        /// <summary>
        /// Hides the cells in columns width through endWidth - 1 on every row of the grid.
        /// </summary>
        void hideGrid(int width, int endWidth)
        {
            Utils.Functions.LogMethod("GraphicsEditor");
            for (int i = width; i < endWidth; i++)
            {
                for (int j = 0; j < settings.defGridHeight; j++)
                {
                    groupBox1.Controls[i].Controls[j].Hide();
                }
            }
        }
        /// <summary>
        /// Builds width column controls 8 px apart, each holding height cells 8 px apart. A cell is
        /// 7 px, leaving a 1 px gap. Cells start hidden and disabled; viewBitmap shows them and the
        /// panel's own mouse handlers do the drawing.
        /// </summary>
        void prepareGrid(int width, int height)
        {
            Utils.Functions.LogMethod("GraphicsEditor");
            Size pixelSize = new Size(7, 7);
            groupBox1.Controls.Clear();
            for (int i = 0; i < width; i++)
            {
                Control component = new Control();                
                groupBox1.Controls.Add(component);
                component.Location = new Point(i * 8, 0);
                component.Size = new Size(8, 8 * height);

                for (int j = 0; j < height; j++)
                {
                    PictureBox pb1 = new PictureBox();
                    pb1.Size = pixelSize;
                    pb1.Capture = false;
                    component.Enabled = false;
                    pb1.Enabled = false;
                    pb1.Location = new Point(0, j * 8);
                    pb1.BackColor = Color.Black;
                    pb1.Paint += new PaintEventHandler(pixel_Paint);
                    component.Controls.Add(pb1);
                    pb1.Hide();
                }
            }
        }

        /// <summary>
        /// With totemp, the selected bitmap is written under the temp folder using name as the file
        /// name, whatever bitmap name refers to. Otherwise the bitmap named name goes to a path the
        /// user picks. Returns the path written, or an empty string on cancel or error.
        /// </summary>
        string saveBitmap(string name, bool totemp)
        {
            Utils.Functions.LogMethod("GraphicsEditor");
            string newFileName;
            if (totemp)
            {
                if (name == "") return "";
                newFileName = AnimPaths.tempFolderPath + name;
                bitmapsText[selectedBitmap].Save(newFileName, ImageFormat.Bmp);
                return newFileName;
            }
            else
            {
                SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                saveFileDialog1.Filter = "BMP files (*.bmp)|*.bmp|All files (*.*)|*.*";
                saveFileDialog1.FilterIndex = 1;
                saveFileDialog1.RestoreDirectory = true;
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    try {
                        bitmapsText[name].Save(saveFileDialog1.FileName, ImageFormat.Bmp);
                    }catch (Exception exc) {
                        MessageBox.Show(exc.Message);
                        return "";
                    }
                    return saveFileDialog1.FileName;
                }
                else
                {
                    return "";
                }
            }
        }
        /// <summary>
        /// Writes all frames, in list order and with their delays, to a temp file through the
        /// shared helper. Returns that path, or an empty string if the helper reports failure.
        /// </summary>
        string oldGifSaver(string _name) {
            string fullPath = AnimPaths.tempFolderPath + _name;
            bool ok = Utils.Functions.SaveToTiff(bitmapsText, orderList, bitmapsWait, fullPath, defaultFrameDelay);
            if (ok)
            {
                return fullPath;
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// Returns an empty string when there are no bitmaps, the user cancels or the encoder
        /// reports failure. toTemp goes through oldGifSaver with no dialog.
        /// </summary>
        string saveGif(string name, bool toTemp) {
            Utils.Functions.LogMethod("GraphicsEditor");
            if (bitmapsText.Count < 1) {
                return "";
            }
            if (toTemp)
            {
                return oldGifSaver(name);
            }
            
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();            
            saveFileDialog1.Filter = "GIF files (*.gif)|*.gif|All files (*.*)|*.*";
            saveFileDialog1.FilterIndex = 1;
            saveFileDialog1.RestoreDirectory = true;
            string fileName = "";
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                fileName = saveFileDialog1.FileName;
                Gif.Components.AnimatedGifEncoder gifEnc = new Gif.Components.AnimatedGifEncoder();
                gifEnc.Start(fileName);
                gifEnc.SetDelay(defaultFrameDelay);
                // A repeat count of 0 is passed to the encoder; each frame's own delay is set just
                // before it is added.
                gifEnc.SetRepeat(0);
                gifEnc.SetQuality(1);                
                for (int i = 0; i < orderList.Count; i++)
                {   
                    gifEnc.SetDelay(bitmapsWait.ContainsKey(orderList[i]) ? bitmapsWait[orderList[i]] : defaultFrameDelay);
                    gifEnc.AddFrame(bitmapsText[orderList[i]]);
                }
                bool ok = gifEnc.Finish();
                if (ok) {
                    return fileName;
                }
                else {
                    return "";
                }
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// Copies the visible part of the bitmap into cell colours through a locked 24-bit view.
        /// With firstTime, it also shows the cells it fills.
        /// </summary>
        void viewBitmap(Bitmap b, bool firstTime) {
            System.Drawing.Imaging.BitmapData btmD = b.LockBits(new Rectangle(0, 0, b.Width, b.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
            int stride = btmD.Stride;
            IntPtr ptr1 = btmD.Scan0;
            unsafe {
                byte* ptr = (byte*)ptr1;
                // Row padding: a 5-pixel row uses 15 bytes in a 16-byte stride, so align is 1. Row
                // 2 then starts at 2*15 + 2*1 = 32, which is 2*stride.
                int align = stride - (b.Width * 3);
                int dataStartPos = 0;
                for (int h = 0; h < settings.defGridHeight && h < b.Height; h++) {
                    for (int w = 0; w < b.Width && w < gridWidth; w++) {
                        int fullDataStart = h * b.Width * 3;
                        int pixelStartPos = (w + offsetX) * 3;
                        int currentPixelStart = fullDataStart + pixelStartPos + dataStartPos;

                        // Pixel bytes are stored blue, green, red, so they are read in reverse.
                        groupBox1.Controls[w].Controls[h].BackColor = Color.FromArgb(ptr[currentPixelStart + 2], ptr[currentPixelStart + 1], ptr[currentPixelStart + 0]);
                        // In 10-row mode only rows 0-9 are made visible, though all rows get their
                        // colour.
                        if (!ROWS10PANEL || h < 10)
                        {
                            if (firstTime) groupBox1.Controls[w].Controls[h].Show();
                        }
                    }
                    dataStartPos += align;
                }
            }
            b.UnlockBits(btmD);
        }

        private void groupBox1_Paint(object sender, PaintEventArgs e)
        {
            Graphics myGraphics = groupBox1.CreateGraphics();           
            myGraphics.Clear(Color.Black);
        }

        /// <summary>
        /// Each cell is drawn as a 6 px circle, filled with the cell's BackColor, on the panel's
        /// background. The class constant pixelSize applies here, not prepareGrid's local size.
        /// </summary>
        private void pixel_Paint(object sender, PaintEventArgs e)
        {            
            Graphics g = e.Graphics;
            e.Graphics.Clear(groupBox1.BackColor);
            g.DrawEllipse(pen, 0, 0, pixelSize - 2, pixelSize - 2);
            SolidBrush solidBrush = new SolidBrush(((PictureBox)sender).BackColor);
            g.FillEllipse(solidBrush, 0, 0, pixelSize - 2, pixelSize - 2);
            solidBrush.Dispose();
        }

        /// <summary>
        /// Frames the selected thumbnail, found by its key, with a red box 3 px outside its edges.
        /// </summary>
        private void bitmapsGroupBox_Paint(object sender, PaintEventArgs e)
        {
            if (selectedBitmap == "") return;
            Pen redPen = new Pen(Color.Red);

            e.Graphics.DrawRectangle(redPen, bitmapsGroupBox.Controls[selectedBitmap].Location.X - 3,bitmapsGroupBox.Controls[selectedBitmap].Location.Y - 3,bitmapsGroupBox.Controls[selectedBitmap].Width + 6,bitmapsGroupBox.Controls[selectedBitmap].Height  + 6);
            redPen.Dispose();
        }

        void setScrollBar(int max){
            hScrollBar1.Maximum = max;
        }
        int offsetX = 0;
        /// <summary>
        /// Only colours are refreshed on scroll; which cells are visible stays as selectBitmap left
        /// it.
        /// </summary>
        private void hScrollBar1_Scroll(object sender, ScrollEventArgs e) {
            offsetX = e.NewValue;
            if (selectedBitmap == "") return;
            viewBitmap(bitmapsText[selectedBitmap], false);
        }

        private void buttonSaveImage_Click(object sender, EventArgs e)
        {
            Utils.Functions.LogMethod("GraphicsEditor");
            if(selectedBitmap != "") {
                exportSingleImage(selectedBitmap);
            }
        }

        /// <summary>
        /// Finds the column under the pointer, then the cell inside it using column-local
        /// coordinates. Hidden cells are ignored. The left button paints the current colour, the
        /// right paints black; both change the bitmap, the cell and the thumbnail. The readouts are
        /// updated on any move over a visible cell.
        /// </summary>
        void processMouse(MouseEventArgs e) {
            if (selectedBitmap == "") return;
            Control gp = groupBox1.GetChildAtPoint(e.Location);
            if (gp != null)
            {
                PictureBox p = (PictureBox)gp.GetChildAtPoint(new Point(e.Location.X - gp.Location.X, e.Location.Y - gp.Location.Y));

                if (p != null && p.Visible)
                {
                    int y = gp.Controls.GetChildIndex(p);
                    int x = groupBox1.Controls.GetChildIndex(gp);
                    label1.Text = String.Format("X: {0:000}  Y: {1:000}", ((x + offsetX)), (y));

                    Color filledColor = new Color();
                    
                    if (e.Button == MouseButtons.Left)
                    {
                        filledColor = pictureBox1.BackColor;
                        bitmapsText[selectedBitmap].SetPixel(x + offsetX, y, filledColor);
                        p.BackColor = filledColor;
                        bitmapsGroupBox.Controls[selectedBitmap].Invalidate();
                    }
                    else if (e.Button == MouseButtons.Right)
                    {
                        filledColor = System.Drawing.Color.Black;
                        bitmapsText[selectedBitmap].SetPixel(x + offsetX, y, filledColor);
                        p.BackColor = filledColor;
                        bitmapsGroupBox.Controls[selectedBitmap].Invalidate();
                    }
                    Color t = bitmapsText[selectedBitmap].GetPixel(x + offsetX, y);
                    labelRGBLevels.Text = String.Format("R: {0:000}  G: {1:000}  B: {2:000}", t.R, t.G, t.B);
                }
            }
        }
        private void groupBox1_MouseMove(object sender, MouseEventArgs e)
        {
            processMouse(e);
        }

        private void groupBox1_SizeChanged(object sender, EventArgs e)
        {

        }

        private void label1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Reads how many frames to step over each time. Blank, non-numeric or values below 1 all
        /// become 1.
        /// </summary>
        int getSkipFrame()
        {
            int skipframe = 1;
            try
            {
                skipframe = Int32.Parse(textBoxSkipFrame.Text);
            }
            catch (Exception )
            {
                skipframe = 1;
            }
            if (skipframe < 1)
            {
                skipframe = 1;
            }
            return skipframe;
        }

        /// <summary>
        /// Loop counts from 0 to 254 are accepted. The frames are saved to a temp file and
        /// re-imported first, so the keys used below are the new "tempFile&lt;n&gt;_F_&lt;i&gt;"
        /// names.
        /// </summary>
        private void buttonAddAnimation_Click(object sender, EventArgs e)
        {
            Utils.Functions.LogMethod("GraphicsEditor");
            int skipframe = getSkipFrame();
            int loop;
            bool ok = Int32.TryParse(comboBoxAnimationLoop.Text,out loop);
            if (!ok || loop < 0 || loop >= 255)
            {
                MessageBox.Show("Döngü sayısı yanlış!");
                return;
            }
            if (bitmapsText.Count < 1) {
                return;
            }
            if (!saveAnimationToTemp()) {
                return;
            }
            
            // Frame count after skipping, for example 10 frames with skip 3 give 4 (indexes 0, 3,
            // 6, 9), matching the loop below.
            int framecount = (int)Math.Ceiling((double)bitmapsText.Count / (double)skipframe);
            string startstr = "<animation|" + framecount + "|" + loop+">";
            string defaulttag = "";
            for (int i = 0; i < orderList.Count; i += skipframe)
            {
                string filename = orderList[i];
                if (defaulttag == "")
                    defaulttag = filename;
                float waitFloat;
                if (bitmapsWait.ContainsKey(filename))
                    waitFloat = bitmapsWait[filename];
                else
                    waitFloat = defaultFrameDelay;
                // Milliseconds are turned into a step count by (ms - 4.33) / 15.66, truncated,
                // with 0 raised to 1. For example, 20 ms gives 1, 100 ms gives 6, 500 ms gives 31
                // and 4000 ms gives 255. The string reads like
                // "<animation|4|1><graphics|key|1>...".
                int wait = (int)((waitFloat - 4.33f) / 15.66f);
                if (wait == 0) wait = 1;
                startstr += "<graphics|" + filename + "|" + wait + ">";                
            }
            // The first frame included stands for the whole animation in the call.
            app.insertCommand(startstr,new Bitmap(bitmapsText[defaulttag]),defaulttag);
            if (modal) {
                Close();
            }
        }

        private void buttonDeleteImage_Click(object sender, EventArgs e)
        {
            Utils.Functions.LogMethod("GraphicsEditor");
            removeBitmap(selectedBitmap);
        }
        /// <summary>
        /// Returns the removed key's former position in orderList, or -1 when the name is empty.
        /// The grid is blacked out and nothing is left selected. Its delay entry stays in
        /// bitmapsWait.
        /// </summary>
        int removeBitmap(string name)
        {
            Utils.Functions.LogMethod("GraphicsEditor");
            if (name == "")
                return -1;
            clearGroupboxBitmaps();
            bitmapsText[name].Dispose();
            bitmapsText.Remove(name);
            int index = orderList.IndexOf(name);            
            orderList.Remove(name);
            selectedBitmap = "";
            prepareThumbnails();
            fillScreen(Color.Black);
            return index;
        }
        /// <summary>
        /// Hides all grid columns and leaves bitmapsWait as is; the closing handler clears that
        /// separately.
        /// </summary>
        public void deleteAllBitmaps()
        {
            Utils.Functions.LogMethod("GraphicsEditor");
            clearGroupboxBitmaps();

            foreach (Bitmap b in bitmapsText.Values)
                b.Dispose();
            bitmapsText.Clear();
            orderList.Clear();
            hideGrid(0, defGridWidth);
            selectedBitmap = "";
            prepareThumbnails();
            fillScreen(Color.Black);
        }

        private void buttonFill_Click(object sender, EventArgs e)
        {
            Utils.Functions.LogMethod("GraphicsEditor");
            fillScreen(pictureBox1.BackColor);
            if (selectedBitmap != "")
                bitmapsGroupBox.Controls[selectedBitmap].Invalidate();
        }

        /// <summary>
        /// In mono mode the colour only toggles between red and black; any other colour, such as
        /// one picked from the grid, stays unchanged. Other modes open the colour dialog.
        /// </summary>
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            if (settings.newcolormode == newcolorMode.mono) {
                if (pictureBox1.BackColor == Color.Red)
                {
                    pictureBox1.BackColor = Color.Black;
                }
                else if (pictureBox1.BackColor == Color.Black)
                {
                    pictureBox1.BackColor = Color.Red;
                }
                return;
            }
            DialogResult dr = colorDialog1.ShowDialog();

            if (DialogResult.OK == dr) {
                 pictureBox1.BackColor = colorDialog1.Color;
            }            
        }
        /// <summary>
        /// Each call uses and then advances the host's temp number so file names do not repeat. On
        /// success all bitmaps are replaced by the re-imported file, with the dialog skipped.
        /// </summary>
        bool saveAnimationToTemp() {
            Utils.Functions.LogMethod("GraphicsEditor");
            string resultPath = saveGif("tempFile" + app.getTempFileNo(), true);
            app.increaseTempFileNo();
            if (resultPath != "") {        
                deleteAllBitmaps();
                import(resultPath, true);
                prepareThumbnails();
                return true;
            }
            else
            {
                MessageBox.Show("animasyon eklenemedi");
                return false;
            }
        }
        bool exportGif() {
            Utils.Functions.LogMethod("GraphicsEditor");
            string resultPath = saveGif("", false);
            if (resultPath != "")
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Saves the selected bitmap to a temp file, removes it and re-imports the file at the same
        /// list position. The new key is the bare temp file name plus "_F_0", for example
        /// "tempFile7_F_0".
        /// </summary>
        bool saveSingleImageToTemp(string oldName) {
            Utils.Functions.LogMethod("GraphicsEditor");
            string resultPath = saveBitmap("tempFile" + app.getTempFileNo(), true);
            app.increaseTempFileNo();
            if (resultPath != "")
            {                
                int index = removeBitmap(oldName);
                import(resultPath, true, index);
                prepareThumbnails(); 
                selectBitmap(Path.GetFileName(resultPath) + "_F_0");
                return true;
            }
            else
            {
                return false;
            }
        }
        bool exportSingleImage(string oldName) {
            Utils.Functions.LogMethod("GraphicsEditor");
            string resultPath = saveBitmap(oldName, false);
            if (resultPath != "")
            {                
                return true;
            }
            else
            {
                return false;
            }
        }

        private void buttonSaveGif_Click(object sender, EventArgs e)
        {
            exportGif();
        }
        /// <summary>
        /// The combo's parent is the thumbnail, whose name is the frame key. A combo with no item
        /// selected makes the cast throw, and that case is swallowed with no change.
        /// </summary>
        private void comboBoxFrameWait_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (bitmapsWait.ContainsKey(((Control)sender).Parent.Name))
                {                    
                    bitmapsWait[((Control)sender).Parent.Name] = ((KeyValuePair<string, int>)((ComboBox)sender).SelectedItem).Value;
                }
                else
                {
                    bitmapsWait.Add(((Control)sender).Parent.Name, ((KeyValuePair<string, int>)((ComboBox)sender).SelectedItem).Value);
                 }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Copies are named from the key with any "_Copy..." tail removed. Suffixes 1 to 499 are
        /// tried and the first free one is used, so copying "a.bmp_Copy2" makes "a.bmp_Copy1" if
        /// that is free. The copy goes right after the original in the order.
        /// </summary>
        private void buttonCopyBitmap_Click(object sender, EventArgs e)
        {
            Utils.Functions.LogMethod("GraphicsEditor");
            if (selectedBitmap == "")
            {
                return;
            }
            int keySuffix;
            int indexOfCopy = selectedBitmap.IndexOf("_Copy");
            string oldKey ="";
            if (indexOfCopy > -1) {
                oldKey = selectedBitmap.Substring(0, indexOfCopy); 
            }else
            {
                oldKey = selectedBitmap;
            }
            for (keySuffix = 1; keySuffix < 500; keySuffix++)
            {                
                if (!bitmapsText.ContainsKey(oldKey + "_Copy" + keySuffix))
                {  
                    
                    if (orderList.IndexOf(selectedBitmap) >= 0)
                    {
                        orderList.Insert(orderList.IndexOf(selectedBitmap)+1, oldKey + "_Copy" + keySuffix);
                        
                    }
                    else {
                        MessageBox.Show("Resim Listesi sıralaması hatalı!");                        
                    }
                    bitmapsText.Add(oldKey + "_Copy" + keySuffix, new Bitmap(bitmapsText[selectedBitmap]));
                    break;
                }
            }
            int oldOffsetX = offsetX;
            prepareThumbnails();
            selectBitmap(oldKey + "_Copy" + keySuffix);
            hScrollBar1.Value = oldOffsetX;
            viewBitmap(bitmapsText[selectedBitmap], true);
        }
        /// <summary>
        /// In eyedropper mode one click takes the cell's colour as the current colour and leaves
        /// the mode, whether or not a cell was hit. Otherwise the click draws like a mouse move.
        /// </summary>
        private void groupBox1_MouseDown(object sender, MouseEventArgs e) {
            if (getColorMode)
            {
                Control gp = groupBox1.GetChildAtPoint(e.Location);
                if (gp != null)
                {
                    PictureBox p = (PictureBox)gp.GetChildAtPoint(new Point(e.Location.X - gp.Location.X, e.Location.Y - gp.Location.Y));

                    if (p != null && p.Visible)
                    {                    
                        pictureBox1.BackColor = p.BackColor;                    
                    }
                }
                getColorMode = false;                
                Cursor = Cursors.Default;

            }else
            processMouse(e);
        }

        private void buttonClearAll_Click(object sender, EventArgs e) {
            deleteAllBitmaps();
        }

        /// <summary>
        /// Reversing the two-item range at the selected index swaps it with the next item. For
        /// example, [a, b, c] with b selected becomes [a, c, b].
        /// </summary>
        private void buttonImageOrderDown_Click(object sender, EventArgs e)
        {
            if (orderList.IndexOf(selectedBitmap) >= 0 && orderList.IndexOf(selectedBitmap) < orderList.Count - 1)
            {
                orderList.Reverse(orderList.IndexOf(selectedBitmap), 2);
                reorderThumbnails();
            }
        }

        /// <summary>
        /// Reverses the range that starts one earlier, which swaps the selection with the item
        /// before it.
        /// </summary>
        private void buttonImageOrderUp_Click(object sender, EventArgs e)
        {
            if (orderList.IndexOf(selectedBitmap) >= 1)
            {
                orderList.Reverse(orderList.IndexOf(selectedBitmap) - 1, 2);
                reorderThumbnails();
            }
        }

        private void GraphicsEditor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete) {
                buttonDeleteImage_Click(null,null);
            }
        }

        private void labelLoopCount_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Selecting the same item in each thumbnail's combo (child 1) fires that combo's own
        /// handler, which writes the delay into bitmapsWait for every frame. The items are matched
        /// by value.
        /// </summary>
        private void comboBoxAllDelay_SelectedIndexChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < bitmapsGroupBox.Controls.Count; i++)
            {
                ((ComboBox)bitmapsGroupBox.Controls[i].Controls[1]).SelectedItem = ((ComboBox)sender).SelectedItem;
            }
        }

        /// <summary>
        /// Keeps the scroll bar just below the grid panel and as wide as it.
        /// </summary>
        private void panel2_SizeChanged(object sender, EventArgs e)
        {
            hScrollBar1.Location = new Point(hScrollBar1.Location.X,panel2.Bottom + 1);
            hScrollBar1.Size = new Size(panel2.Width,hScrollBar1.Size.Height);
        }

        private void groupBox1_Paint_1(object sender, PaintEventArgs e)
        {

        }

        private void textBoxSkipFrame_TextChanged(object sender, EventArgs e)
        {
            updateAnimationFileSize();
        }

        bool getColorMode;
        /// <summary>
        /// Turns on eyedropper mode until a grid click, a click on the form or the pointer leaving
        /// the grid.
        /// </summary>
        private void buttonGetColor_Click(object sender, EventArgs e)
        {
            getColorMode = true;
            Cursor = Cursors.Cross;
        }
        private void GraphicsEditor_MouseClick(object sender, MouseEventArgs e)
        {
            getColorMode = false;
            Cursor = Cursors.Default;            
        }

        private void groupBox1_MouseLeave(object sender, EventArgs e)
        {
            Cursor = Cursors.Default;
            getColorMode = false;
        }

        private void groupBox1_MouseEnter(object sender, EventArgs e)
        {
            if (getColorMode)
            {
                Cursor = Cursors.Cross;
            }
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed controls and wires their events. The grid cells and thumbnails are
        /// added later at run time.
        /// </summary>
        private void InitializeComponent()
        {
            this.newGraphicButton = new System.Windows.Forms.Button();
            this.bitmapsGroupBox = new System.Windows.Forms.Panel();
            this.importButton = new System.Windows.Forms.Button();
            this.addToTextButton = new System.Windows.Forms.Button();
            this.hScrollBar1 = new System.Windows.Forms.HScrollBar();
            this.groupBox1 = new System.Windows.Forms.Panel();
            this.buttonSaveImage = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonAddAnimation = new System.Windows.Forms.Button();
            this.buttonDeleteImage = new System.Windows.Forms.Button();
            this.buttonFill = new System.Windows.Forms.Button();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.buttonSaveGif = new System.Windows.Forms.Button();
            this.comboBoxAnimationLoop = new System.Windows.Forms.ComboBox();
            this.buttonCopyBitmap = new System.Windows.Forms.Button();
            this.buttonClearAll = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.labelLoopCount = new System.Windows.Forms.Label();
            this.buttonImageOrderUp = new System.Windows.Forms.Button();
            this.buttonImageOrderDown = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.comboBoxAllDelay = new System.Windows.Forms.ComboBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.labelRGBLevels = new System.Windows.Forms.Label();
            this.textBoxSkipFrame = new System.Windows.Forms.TextBox();
            this.labelSkipFrame = new System.Windows.Forms.Label();
            this.labelAnimationKb = new System.Windows.Forms.Label();
            this.buttonGetColor = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // newGraphicButton
            // 
            this.newGraphicButton.Location = new System.Drawing.Point(7, 16);
            this.newGraphicButton.Margin = new System.Windows.Forms.Padding(4);
            this.newGraphicButton.Name = "newGraphicButton";
            this.newGraphicButton.Size = new System.Drawing.Size(124, 28);
            this.newGraphicButton.TabIndex = 1;
            this.newGraphicButton.Text = "New Bitmap";
            this.newGraphicButton.UseVisualStyleBackColor = true;
            this.newGraphicButton.Click += new System.EventHandler(this.newGraphicButton_Click);
            // 
            // bitmapsGroupBox
            // 
            this.bitmapsGroupBox.AutoSize = true;
            this.bitmapsGroupBox.BackColor = System.Drawing.Color.LightGray;
            this.bitmapsGroupBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.bitmapsGroupBox.Location = new System.Drawing.Point(15, 1);
            this.bitmapsGroupBox.Margin = new System.Windows.Forms.Padding(4);
            this.bitmapsGroupBox.Name = "bitmapsGroupBox";
            this.bitmapsGroupBox.Size = new System.Drawing.Size(219, 425);
            this.bitmapsGroupBox.TabIndex = 2;
            this.bitmapsGroupBox.Paint += new System.Windows.Forms.PaintEventHandler(this.bitmapsGroupBox_Paint);
            // 
            // importButton
            // 
            this.importButton.BackColor = System.Drawing.Color.FromArgb(255, 128, 0);
            this.importButton.Location = new System.Drawing.Point(8, 15);
            this.importButton.Margin = new System.Windows.Forms.Padding(4);
            this.importButton.Name = "importButton";
            this.importButton.Size = new System.Drawing.Size(255, 28);
            this.importButton.TabIndex = 3;
            this.importButton.Text = "Import  Gif";
            this.importButton.UseVisualStyleBackColor = false;
            this.importButton.Click += new System.EventHandler(this.import_Click);
            // 
            // addToTextButton
            // 
            this.addToTextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.addToTextButton.Location = new System.Drawing.Point(273, 523);
            this.addToTextButton.Margin = new System.Windows.Forms.Padding(4);
            this.addToTextButton.Name = "addToTextButton";
            this.addToTextButton.Size = new System.Drawing.Size(145, 49);
            this.addToTextButton.TabIndex = 4;
            this.addToTextButton.Text = "Add Bitmap";
            this.addToTextButton.UseVisualStyleBackColor = true;
            this.addToTextButton.Click += new System.EventHandler(this.addToTextButton_Click);
            // 
            // hScrollBar1
            // 
            this.hScrollBar1.LargeChange = 1;
            this.hScrollBar1.Location = new System.Drawing.Point(271, 498);
            this.hScrollBar1.Name = "hScrollBar1";
            this.hScrollBar1.Size = new System.Drawing.Size(1040, 17);
            this.hScrollBar1.TabIndex = 7;
            this.hScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar1_Scroll);
            // 
            // groupBox1
            // 
            this.groupBox1.AllowDrop = true;
            this.groupBox1.AutoSize = true;
            this.groupBox1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBox1.BackColor = System.Drawing.Color.Black;
            this.groupBox1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.groupBox1.Location = new System.Drawing.Point(1, 1);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox1.MinimumSize = new System.Drawing.Size(132, 122);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(132, 122);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.Text = "groupBox1";
            this.groupBox1.SizeChanged += new System.EventHandler(this.groupBox1_SizeChanged);
            this.groupBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.groupBox1_Paint_1);
            this.groupBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.groupBox1_MouseDown);
            this.groupBox1.MouseEnter += new System.EventHandler(this.groupBox1_MouseEnter);
            this.groupBox1.MouseLeave += new System.EventHandler(this.groupBox1_MouseLeave);
            this.groupBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.groupBox1_MouseMove);
            // 
            // buttonSaveImage
            // 
            this.buttonSaveImage.Location = new System.Drawing.Point(8, 50);
            this.buttonSaveImage.Margin = new System.Windows.Forms.Padding(4);
            this.buttonSaveImage.Name = "buttonSaveImage";
            this.buttonSaveImage.Size = new System.Drawing.Size(124, 28);
            this.buttonSaveImage.TabIndex = 9;
            this.buttonSaveImage.Text = "Save Image";
            this.buttonSaveImage.UseVisualStyleBackColor = true;
            this.buttonSaveImage.Click += new System.EventHandler(this.buttonSaveImage_Click);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Location = new System.Drawing.Point(1209, 47);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(113, 21);
            this.label1.TabIndex = 10;
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.label1.Click += new System.EventHandler(this.label1_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.bitmapsGroupBox);
            this.panel1.Location = new System.Drawing.Point(1, 102);
            this.panel1.Margin = new System.Windows.Forms.Padding(4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(260, 437);
            this.panel1.TabIndex = 11;
            // 
            // buttonAddAnimation
            // 
            this.buttonAddAnimation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonAddAnimation.BackColor = System.Drawing.Color.FromArgb(0, 192, 0);
            this.buttonAddAnimation.Location = new System.Drawing.Point(427, 523);
            this.buttonAddAnimation.Margin = new System.Windows.Forms.Padding(4);
            this.buttonAddAnimation.Name = "buttonAddAnimation";
            this.buttonAddAnimation.Size = new System.Drawing.Size(145, 49);
            this.buttonAddAnimation.TabIndex = 12;
            this.buttonAddAnimation.Text = "Add Animation";
            this.buttonAddAnimation.UseVisualStyleBackColor = false;
            this.buttonAddAnimation.Click += new System.EventHandler(this.buttonAddAnimation_Click);
            // 
            // buttonDeleteImage
            // 
            this.buttonDeleteImage.Location = new System.Drawing.Point(139, 16);
            this.buttonDeleteImage.Margin = new System.Windows.Forms.Padding(4);
            this.buttonDeleteImage.Name = "buttonDeleteImage";
            this.buttonDeleteImage.Size = new System.Drawing.Size(124, 28);
            this.buttonDeleteImage.TabIndex = 13;
            this.buttonDeleteImage.Text = "Delete Bitmap";
            this.buttonDeleteImage.UseVisualStyleBackColor = true;
            this.buttonDeleteImage.Click += new System.EventHandler(this.buttonDeleteImage_Click);
            // 
            // buttonFill
            // 
            this.buttonFill.Location = new System.Drawing.Point(587, 55);
            this.buttonFill.Margin = new System.Windows.Forms.Padding(4);
            this.buttonFill.Name = "buttonFill";
            this.buttonFill.Size = new System.Drawing.Size(124, 28);
            this.buttonFill.TabIndex = 14;
            this.buttonFill.Text = "Fill";
            this.buttonFill.UseVisualStyleBackColor = true;
            this.buttonFill.Click += new System.EventHandler(this.buttonFill_Click);
            // 
            // buttonSaveGif
            // 
            this.buttonSaveGif.Location = new System.Drawing.Point(139, 50);
            this.buttonSaveGif.Margin = new System.Windows.Forms.Padding(4);
            this.buttonSaveGif.Name = "buttonSaveGif";
            this.buttonSaveGif.Size = new System.Drawing.Size(124, 28);
            this.buttonSaveGif.TabIndex = 20;
            this.buttonSaveGif.Text = "Save Gif";
            this.buttonSaveGif.UseVisualStyleBackColor = true;
            this.buttonSaveGif.Click += new System.EventHandler(this.buttonSaveGif_Click);
            // 
            // comboBoxAnimationLoop
            // 
            this.comboBoxAnimationLoop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.comboBoxAnimationLoop.FormattingEnabled = true;
            this.comboBoxAnimationLoop.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10"});
            this.comboBoxAnimationLoop.Location = new System.Drawing.Point(580, 546);
            this.comboBoxAnimationLoop.Margin = new System.Windows.Forms.Padding(4);
            this.comboBoxAnimationLoop.Name = "comboBoxAnimationLoop";
            this.comboBoxAnimationLoop.Size = new System.Drawing.Size(88, 24);
            this.comboBoxAnimationLoop.TabIndex = 21;
            this.comboBoxAnimationLoop.Text = "1";
            // 
            // buttonCopyBitmap
            // 
            this.buttonCopyBitmap.Location = new System.Drawing.Point(7, 52);
            this.buttonCopyBitmap.Margin = new System.Windows.Forms.Padding(4);
            this.buttonCopyBitmap.Name = "buttonCopyBitmap";
            this.buttonCopyBitmap.Size = new System.Drawing.Size(124, 28);
            this.buttonCopyBitmap.TabIndex = 22;
            this.buttonCopyBitmap.Text = "Copy Bitmap";
            this.buttonCopyBitmap.UseVisualStyleBackColor = true;
            this.buttonCopyBitmap.Click += new System.EventHandler(this.buttonCopyBitmap_Click);
            // 
            // buttonClearAll
            // 
            this.buttonClearAll.Location = new System.Drawing.Point(139, 52);
            this.buttonClearAll.Margin = new System.Windows.Forms.Padding(4);
            this.buttonClearAll.Name = "buttonClearAll";
            this.buttonClearAll.Size = new System.Drawing.Size(124, 28);
            this.buttonClearAll.TabIndex = 24;
            this.buttonClearAll.Text = "Clear All";
            this.buttonClearAll.UseVisualStyleBackColor = true;
            this.buttonClearAll.Click += new System.EventHandler(this.buttonClearAll_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.buttonDeleteImage);
            this.groupBox2.Controls.Add(this.buttonClearAll);
            this.groupBox2.Controls.Add(this.newGraphicButton);
            this.groupBox2.Controls.Add(this.buttonCopyBitmap);
            this.groupBox2.Location = new System.Drawing.Point(16, 5);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox2.Size = new System.Drawing.Size(275, 90);
            this.groupBox2.TabIndex = 25;
            this.groupBox2.TabStop = false;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.importButton);
            this.groupBox3.Controls.Add(this.buttonSaveImage);
            this.groupBox3.Controls.Add(this.buttonSaveGif);
            this.groupBox3.Location = new System.Drawing.Point(299, 5);
            this.groupBox3.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox3.Size = new System.Drawing.Size(275, 90);
            this.groupBox3.TabIndex = 26;
            this.groupBox3.TabStop = false;
            // 
            // labelLoopCount
            // 
            this.labelLoopCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelLoopCount.AutoSize = true;
            this.labelLoopCount.Location = new System.Drawing.Point(580, 527);
            this.labelLoopCount.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelLoopCount.Name = "labelLoopCount";
            this.labelLoopCount.Size = new System.Drawing.Size(81, 17);
            this.labelLoopCount.TabIndex = 27;
            this.labelLoopCount.Text = "Loop Count";
            this.labelLoopCount.Click += new System.EventHandler(this.labelLoopCount_Click);
            // 
            // buttonImageOrderUp
            // 
            this.buttonImageOrderUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonImageOrderUp.Location = new System.Drawing.Point(27, 544);
            this.buttonImageOrderUp.Margin = new System.Windows.Forms.Padding(4);
            this.buttonImageOrderUp.Name = "buttonImageOrderUp";
            this.buttonImageOrderUp.Size = new System.Drawing.Size(99, 28);
            this.buttonImageOrderUp.TabIndex = 29;
            this.buttonImageOrderUp.Text = "Up";
            this.buttonImageOrderUp.UseVisualStyleBackColor = true;
            this.buttonImageOrderUp.Click += new System.EventHandler(this.buttonImageOrderUp_Click);
            // 
            // buttonImageOrderDown
            // 
            this.buttonImageOrderDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonImageOrderDown.Location = new System.Drawing.Point(125, 544);
            this.buttonImageOrderDown.Margin = new System.Windows.Forms.Padding(4);
            this.buttonImageOrderDown.Name = "buttonImageOrderDown";
            this.buttonImageOrderDown.Size = new System.Drawing.Size(99, 28);
            this.buttonImageOrderDown.TabIndex = 30;
            this.buttonImageOrderDown.Text = "Down";
            this.buttonImageOrderDown.UseVisualStyleBackColor = true;
            this.buttonImageOrderDown.Click += new System.EventHandler(this.buttonImageOrderDown_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Red;
            this.pictureBox1.Location = new System.Drawing.Point(719, 55);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(4);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(36, 28);
            this.pictureBox1.TabIndex = 15;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // comboBoxAllDelay
            // 
            this.comboBoxAllDelay.FormattingEnabled = true;
            this.comboBoxAllDelay.Location = new System.Drawing.Point(587, 23);
            this.comboBoxAllDelay.Margin = new System.Windows.Forms.Padding(4);
            this.comboBoxAllDelay.Name = "comboBoxAllDelay";
            this.comboBoxAllDelay.Size = new System.Drawing.Size(123, 24);
            this.comboBoxAllDelay.TabIndex = 31;
            this.comboBoxAllDelay.SelectedIndexChanged += new System.EventHandler(this.comboBoxAllDelay_SelectedIndexChanged);
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.AutoScroll = true;
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.Controls.Add(this.groupBox1);
            this.panel2.Location = new System.Drawing.Point(269, 102);
            this.panel2.Margin = new System.Windows.Forms.Padding(4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1057, 393);
            this.panel2.TabIndex = 32;
            this.panel2.SizeChanged += new System.EventHandler(this.panel2_SizeChanged);
            // 
            // labelRGBLevels
            // 
            this.labelRGBLevels.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelRGBLevels.BackColor = System.Drawing.Color.Transparent;
            this.labelRGBLevels.Location = new System.Drawing.Point(1127, 68);
            this.labelRGBLevels.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelRGBLevels.Name = "labelRGBLevels";
            this.labelRGBLevels.Size = new System.Drawing.Size(196, 17);
            this.labelRGBLevels.TabIndex = 33;
            this.labelRGBLevels.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxSkipFrame
            // 
            this.textBoxSkipFrame.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBoxSkipFrame.Location = new System.Drawing.Point(695, 546);
            this.textBoxSkipFrame.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxSkipFrame.Name = "textBoxSkipFrame";
            this.textBoxSkipFrame.Size = new System.Drawing.Size(59, 22);
            this.textBoxSkipFrame.TabIndex = 34;
            this.textBoxSkipFrame.TextChanged += new System.EventHandler(this.textBoxSkipFrame_TextChanged);
            // 
            // labelSkipFrame
            // 
            this.labelSkipFrame.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelSkipFrame.AutoSize = true;
            this.labelSkipFrame.Location = new System.Drawing.Point(691, 527);
            this.labelSkipFrame.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSkipFrame.Name = "labelSkipFrame";
            this.labelSkipFrame.Size = new System.Drawing.Size(79, 17);
            this.labelSkipFrame.TabIndex = 35;
            this.labelSkipFrame.Text = "Skip Frame";
            // 
            // labelAnimationKb
            // 
            this.labelAnimationKb.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelAnimationKb.AutoSize = true;
            this.labelAnimationKb.Location = new System.Drawing.Point(787, 550);
            this.labelAnimationKb.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelAnimationKb.Name = "labelAnimationKb";
            this.labelAnimationKb.Size = new System.Drawing.Size(47, 17);
            this.labelAnimationKb.TabIndex = 36;
            this.labelAnimationKb.Text = "0 byte";
            // 
            // buttonGetColor
            // 
            this.buttonGetColor.BackgroundImage = Resource1.GetColorIcon;
            this.buttonGetColor.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonGetColor.Location = new System.Drawing.Point(720, 21);
            this.buttonGetColor.Margin = new System.Windows.Forms.Padding(4);
            this.buttonGetColor.Name = "buttonGetColor";
            this.buttonGetColor.Size = new System.Drawing.Size(35, 28);
            this.buttonGetColor.TabIndex = 37;
            this.buttonGetColor.UseVisualStyleBackColor = true;
            this.buttonGetColor.Click += new System.EventHandler(this.buttonGetColor_Click);
            // 
            // GraphicsEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(1325, 580);
            this.Controls.Add(this.buttonGetColor);
            this.Controls.Add(this.labelAnimationKb);
            this.Controls.Add(this.labelSkipFrame);
            this.Controls.Add(this.textBoxSkipFrame);
            this.Controls.Add(this.labelRGBLevels);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.hScrollBar1);
            this.Controls.Add(this.comboBoxAllDelay);
            this.Controls.Add(this.buttonImageOrderDown);
            this.Controls.Add(this.buttonImageOrderUp);
            this.Controls.Add(this.labelLoopCount);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.comboBoxAnimationLoop);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.buttonFill);
            this.Controls.Add(this.buttonAddAnimation);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.addToTextButton);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximumSize = new System.Drawing.Size(1343, 1097);
            this.MinimumSize = new System.Drawing.Size(1343, 572);
            this.Name = "GraphicsEditor";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GraphicsEditor_FormClosing);
            this.Load += new System.EventHandler(this.GraphicsEditor_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GraphicsEditor_KeyDown);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.GraphicsEditor_MouseClick);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button newGraphicButton;
        /// <summary>
        /// Holds one thumbnail per frame, each named by its key.
        /// </summary>
        private System.Windows.Forms.Panel bitmapsGroupBox;
        private System.Windows.Forms.Button importButton;
        private System.Windows.Forms.Button addToTextButton;
        private System.Windows.Forms.HScrollBar hScrollBar1;
        /// <summary>
        /// Holds the pixel grid: child i is column i, and its child j is the cell on row j.
        /// </summary>
        private System.Windows.Forms.Panel groupBox1;
        private System.Windows.Forms.Button buttonSaveImage;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button buttonAddAnimation;
        private System.Windows.Forms.Button buttonDeleteImage;
        private System.Windows.Forms.Button buttonFill;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.Button buttonSaveGif;
        private System.Windows.Forms.ComboBox comboBoxAnimationLoop;
        private System.Windows.Forms.Button buttonCopyBitmap;
        private System.Windows.Forms.Button buttonClearAll;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label labelLoopCount;
        private System.Windows.Forms.Button buttonImageOrderUp;
        private System.Windows.Forms.Button buttonImageOrderDown;
        private System.Windows.Forms.ComboBox comboBoxAllDelay;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label labelRGBLevels;
        private System.Windows.Forms.TextBox textBoxSkipFrame;
        private System.Windows.Forms.Label labelSkipFrame;
        private System.Windows.Forms.Label labelAnimationKb;
        private System.Windows.Forms.Button buttonGetColor;
    }
}
