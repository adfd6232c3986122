/*
 * Manages a list of network panel endpoints in a checked list box. Each item is a key of
 * "ip:port", prefixed with "*" when it was found by discovery rather than loaded, mapped to a list
 * of IP, port and panel number. Saved entries are loaded from and written back to ips.dat. A UDP
 * broadcast adds starred entries, which become saved ones once the user checks them. Sending walks
 * the checked entries, validates each one, and starts one MyThread on its own thread per unique
 * endpoint, handing it the shared byte list, program data and startup byte. prepare must run
 * before sending, because it supplies the host and the log view that the send path uses.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;

namespace ZalneMex
{
    public class IPTransmitterGUI : UserControl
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
            // The container is disposed only on an explicit Dispose, not when called from a
            // finalizer with disposing false.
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
            this.button1 = new System.Windows.Forms.Button();
            this.listBoxIP = new System.Windows.Forms.CheckedListBox();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.labelEnc = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(4, 229);
            this.button1.Margin = new System.Windows.Forms.Padding(4);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(144, 28);
            this.button1.TabIndex = 0;
            this.button1.Text = "Gönder";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // listBoxIP
            // 
            this.listBoxIP.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.listBoxIP.FormattingEnabled = true;
            this.listBoxIP.Location = new System.Drawing.Point(4, 41);
            this.listBoxIP.Margin = new System.Windows.Forms.Padding(4);
            this.listBoxIP.Name = "listBoxIP";
            this.listBoxIP.Size = new System.Drawing.Size(145, 154);
            this.listBoxIP.TabIndex = 1;
            this.listBoxIP.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listBoxIP_ItemCheck);
            this.listBoxIP.MouseLeave += new System.EventHandler(this.listBoxIP_MouseLeave);
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(6, 5);
            this.buttonAdd.Margin = new System.Windows.Forms.Padding(4);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(67, 28);
            this.buttonAdd.TabIndex = 2;
            this.buttonAdd.Text = "Ekle";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonRemove
            // 
            this.buttonRemove.Location = new System.Drawing.Point(82, 5);
            this.buttonRemove.Margin = new System.Windows.Forms.Padding(4);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(67, 28);
            this.buttonRemove.TabIndex = 3;
            this.buttonRemove.Text = "Sil";
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // labelEnc
            // 
            this.labelEnc.AutoSize = true;
            this.labelEnc.ForeColor = System.Drawing.Color.Lime;
            this.labelEnc.Location = new System.Drawing.Point(73, 277);
            this.labelEnc.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelEnc.Name = "labelEnc";
            this.labelEnc.Size = new System.Drawing.Size(16, 17);
            this.labelEnc.TabIndex = 4;
            this.labelEnc.Text = "_";
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(4, 260);
            this.button2.Margin = new System.Windows.Forms.Padding(4);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(144, 28);
            this.button2.TabIndex = 5;
            this.button2.Text = "Pano Bul";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click_1);
            // 
            // IPTransmitterGUI
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.labelEnc);
            this.Controls.Add(this.buttonRemove);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.listBoxIP);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "IPTransmitterGUI";
            this.Size = new System.Drawing.Size(153, 300);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        /// <summary>
        /// Passed unchanged to every MyThread created after setProgramData; the default applies if
        /// setProgramData is never called.
        /// </summary>
        private int startupByte = 0xFE;
        private byte[] programDATA;
        /// <summary>
        /// Public so the host can fill it before a send; the same list instance is handed to every
        /// sending thread.
        /// </summary>
        public List<byte> byteListToSend;
        private iIPTransmitterListener _app;
        private Button button1;
        private CheckedListBox listBoxIP;
        private Button buttonAdd;
        /// <summary>
        /// Running count of entries added by loadIPS, reset to 0 before each reload and decremented
        /// on removal.
        /// </summary>
        private int index = 0;
        private Button buttonRemove;
        private Label labelEnc;
        private Button button2;
        private LogView logView1;
        private int maxindex = 0;
        /// <summary>
        /// Holds a socket and a 1024-byte buffer; StartListener sizes its receive buffer from
        /// BufferSize but reads at most 40 bytes per datagram.
        /// </summary>
        public class StateObject
        {
            // Client socket.
            public Socket workSocket = null;
            // Size of receive buffer.
            public const int BufferSize = 1024;
            // Receive buffer.
            public byte[] buffer = new byte[BufferSize];
            // Received data string.
            public StringBuilder sb = new StringBuilder();
        }
        public IPTransmitterGUI()
        {
            byteListToSend = new List<byte>();
            InitializeComponent();
            // Items are KeyValuePair objects, so "Key" makes the list show the "ip:port" text.
            listBoxIP.DisplayMember = "Key";
            listBoxIP.ValueMember = "Value";
            // MyThread.encrypted is static, so the label colour reflects its value when this
            // control is constructed, not later changes.
            if (MyThread.encrypted)
                labelEnc.ForeColor = System.Drawing.Color.Red;

            listBoxIP.Items.Clear();
            index = 0;
        }
        /// <summary>
        /// Must be called before sending, since every MyThread created afterwards receives these
        /// values.
        /// </summary>
        public void setProgramData(byte[] prog14, int _startupByte)
        {
            programDATA = prog14;
            startupByte = _startupByte;
        }
        /// <summary>
        /// The cast requires app to be a Form, because the log view is added to its controls
        /// hidden. DoEvents lets that addition be processed before the optional discovery runs.
        /// </summary>
        public void prepare(iIPTransmitterListener app, LogView _logView1, bool checkDevices)
        {
            _app = app;
            logView1 = _logView1;
            logView1.Visible = false;
            ((System.Windows.Forms.Form)_app).Controls.Add(_logView1);
            System.Windows.Forms.Application.DoEvents();
            if (checkDevices)
                button2_Click_1(null, null);
        }
        private void button1_Click(object sender, EventArgs e)
        {
            // The host decides which send path to use; this button only forwards the request.
            _app.sendDATAIP();
        }
        public void sendWithTMD()
        {
            // Saving first persists the current check states before the threads start.
            saveIPS();
            startSending("", ref byteListToSend, null);
        }
        public void sendWithoutTMD()
        {
            saveIPS();
            startSendingWithoutTMD("", ref byteListToSend, null);
        }
        /// <summary>
        /// Does the same as startSending but without a progress dialog. It returns as soon as the
        /// threads are started, and never waits for or joins them.
        /// </summary>
        private void startSendingWithoutTMD(string dataFilename, ref List<byte> _byteListTOSEND, byte[] _buffer18)
        {
            List<string> IPBox = new List<string>();
            // Static counter shared by all MyThread instances, reset before a new batch is
            // launched.
            MyThread.sira = 0;
            int i = 0;
            int j = 0;
            j = listBoxIP.Items.Count;
            List<System.Threading.Thread> threadList = new List<System.Threading.Thread>();
            List<MyThread> tList = new List<MyThread>();
            for (i = 0; i < j; i++)
            {
                string targetAddress = "", ipAddress = "";
                string _transmitterName = "";
                int port = 0;
                _transmitterName = ((KeyValuePair<string, List<string>>)listBoxIP.Items[i]).Value[0];
                // Skips a key already launched in this pass, so each "ip:port" gets at most one
                // thread.
                if (IPBox.Contains(((KeyValuePair<string, List<string>>)listBoxIP.Items[i]).Key))
                    continue;
                if (listBoxIP.GetItemCheckState(i) == System.Windows.Forms.CheckState.Unchecked)
                    continue;
                try
                {

                    // Both the address and the name come from the first value (the IP). The port
                    // is parsed from the second value, and a non-numeric port lands in the catch
                    // below.
                    targetAddress = ((KeyValuePair<string, List<string>>)listBoxIP.Items[i]).Value[0];
                    ipAddress = ((KeyValuePair<string, List<string>>)listBoxIP.Items[i]).Value[0];
                    port = int.Parse(((KeyValuePair<string, List<string>>)listBoxIP.Items[i]).Value[1]);
                }
                catch
                {
                    System.Windows.Forms.MessageBox.Show(_transmitterName + " alıcısının portu hatalı!");
                    continue;
                }
                if (targetAddress == "")
                {
                    System.Windows.Forms.MessageBox.Show("Alıcı ismi boş!");
                    continue;
                }
                if (ipAddress == "")
                {
                    System.Windows.Forms.MessageBox.Show("IP boş!");
                    continue;
                }
                // Each failed check shows a modal message and skips only that entry; the remaining
                // entries are still processed.
                if (!Utils.Functions.IsAddressValid(ipAddress))
                {
                    System.Windows.Forms.MessageBox.Show(_transmitterName + " alıcısının IP adresi hatalı!");
                    continue;
                }
                MyThread myThread = new MyThread(ipAddress, port, _transmitterName, logView1, _byteListTOSEND, _buffer18, false, programDATA, startupByte);
                System.Threading.Thread thread = new System.Threading.Thread(myThread.run);
                thread.Name = _transmitterName;
                threadList.Add(thread);
                tList.Add(myThread);
                thread.Start();
                // The key is recorded only after the thread has started, so entries that failed
                // validation do not block a later duplicate.
                IPBox.Add(((KeyValuePair<string, List<string>>)listBoxIP.Items[i]).Key);
            }
        }
        /// <summary>
        /// Opens a non-modal TransmissionDialog. Its count starts at the total number of items and
        /// drops by one for each unchecked or invalid entry.
        /// </summary>
        private void startSending(string dataFilename, ref List<byte> _byteListTOSEND, byte[] _buffer18)
        {
            List<string> IPBox = new List<string>();
            MyThread.sira = 0;
            int i = 0;
            int j = 0;
            TransmissionDialog dlg = new TransmissionDialog();
            j = listBoxIP.Items.Count;
            dlg.caption.Text = "Panolar";
            dlg.count = j - i;
            dlg.Show();
            List<System.Threading.Thread> threadList = new List<System.Threading.Thread>();
            List<MyThread> tList = new List<MyThread>();
            for (i = 0; i < j; i++)
            {
                string targetAddress = "", ipAddress = "";
                string _transmitterName = "";
                int port = 0;
                _transmitterName = ((KeyValuePair<string, List<string>>)listBoxIP.Items[i]).Value[0];
                if (IPBox.Contains(((KeyValuePair<string, List<string>>)listBoxIP.Items[i]).Key))
                    continue;
                if (listBoxIP.GetItemCheckState(i) == System.Windows.Forms.CheckState.Unchecked)
                {
                    dlg.count--; continue;
                }
                try
                {

                    targetAddress = ((KeyValuePair<string, List<string>>)listBoxIP.Items[i]).Value[0];
                    ipAddress = ((KeyValuePair<string, List<string>>)listBoxIP.Items[i]).Value[0];
                    port = int.Parse(((KeyValuePair<string, List<string>>)listBoxIP.Items[i]).Value[1]);
                }
                catch
                {
                    dlg.count--;
                    System.Windows.Forms.MessageBox.Show(_transmitterName + " alıcısının portu hatalı!");
                    continue;
                }
                if (targetAddress == "")
                {
                    dlg.count--;
                    System.Windows.Forms.MessageBox.Show("Alıcı ismi boş!");
                    continue;
                }
                if (ipAddress == "")
                {
                    dlg.count--;
                    System.Windows.Forms.MessageBox.Show("IP boş!");
                    continue;
                }
                if (!Utils.Functions.IsAddressValid(ipAddress))
                {
                    dlg.count--;
                    System.Windows.Forms.MessageBox.Show(_transmitterName + " alıcısının IP adresi hatalı!");
                    continue;
                }
                MyThread myThread = new MyThread(ipAddress, port, _transmitterName, logView1, _byteListTOSEND, _buffer18, false, programDATA, startupByte);
                // Each thread's label and progress bar are placed in the dialog before the thread
                // starts.
                dlg.panel1.Controls.Add(myThread.getLabel());
                dlg.panel1.Controls.Add(myThread.getProgressBar());
                System.Threading.Thread thread = new System.Threading.Thread(myThread.run);
                thread.Name = _transmitterName;
                threadList.Add(thread);
                tList.Add(myThread);
                thread.Start();
                IPBox.Add(((KeyValuePair<string, List<string>>)listBoxIP.Items[i]).Key);
            }
        }
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            AddIPWindow ip = new AddIPWindow();
            System.Windows.Forms.DialogResult result = ip.ShowDialog();
            if (result != System.Windows.Forms.DialogResult.OK)
                return;
            // The entry is added as a saved, unstarred item at position 0 and is written to
            // ips.dat at once.
            addPanel(ip.textBoxIP.Text, ip.textBoxPort.Text, ip.textBoxPanelNo.Text, false, 0);
            saveIPS();
        }

        private void sendDiscoveryPacket()
        {
            StartListener();
        }
        private void ReceiveCallback( IAsyncResult ar)
        {
        }
        /// <summary>
        /// Accepts any message containing "kay" in any case and takes the part after the first '/'
        /// as the port; for example, "KAY/5000" gives "5000". A matching message without '/'
        /// throws, which the receive loop treats like a timeout.
        /// </summary>
        private bool parseMessage(string s,out String port)
        {
            port = "";
            if (Contains(s,"kay",StringComparison.InvariantCultureIgnoreCase))
            {
                String[] splitted = s.Split('/');

                port = splitted[1];
                return true;
            }
            return false;
        }
        public bool Contains(string original, string value, StringComparison comparisonType)
        {
            // A case-aware substring test through IndexOf; a null original throws.
            return original.IndexOf(value, comparisonType) >= 0;
        }
        /// <summary>
        /// The key gets a "*" prefix for discovered panels. An endpoint already present in either
        /// the starred or the plain form is not inserted again, so a discovered panel that matches
        /// a saved one is ignored.
        /// </summary>
        private void addPanel(string ip, string port, string panelNo, bool discovery, int index)
        {
            string discoveryS = "";
            if (discovery)
                discoveryS = "*";
            List<string> values = new List<string>();
            values.Add(ip);
            values.Add(port);
            values.Add(panelNo);
            KeyValuePair<string, List<string>> entry = new KeyValuePair<string, List<string>>(discoveryS + ip + ":" + port, values);
            if (!listboxContains(ip + ":" + port) && !listboxContains("*" + ip + ":" + port))
            {
                listBoxIP.Items.Insert(index, entry);

                // For index 0 this sets SelectedIndex to -1, which clears the selection.
                if (listBoxIP.Items.Count > index - 1)
                    listBoxIP.SelectedIndex = index - 1;
                index++;
            }
        }
        private bool listboxContains(string key)
        {
            // A linear exact match on the key, so "*" and plain forms are distinct keys.
            foreach (KeyValuePair<string, List<string>> ld in listBoxIP.Items)
            {
                if (ld.Key == key)
                    return true;

            }
            return false;
        }

        /// <summary>
        /// Binds UDP port 65534 on all interfaces and broadcasts a one-byte "X" to the address in
        /// the "PanoBulAdresi" setting on port 65535. It then collects replies until a 2-second
        /// receive timeout occurs. This blocks the UI thread for the whole discovery.
        /// </summary>
        private void StartListener()
        {
            Socket socket = null;
            try
            {
               
                socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                IPEndPoint localEndPoint = new IPEndPoint(IPAddress.Any, 65534);
                socket.EnableBroadcast = true;
                socket.Bind(localEndPoint);
                string deviceString = "X";
                byte[] sendBuffer = Encoding.ASCII.GetBytes(deviceString);
                // The remote end point is reused as the ref argument to ReceiveFrom, so after each
                // receive it holds the sender of that reply.
                EndPoint remoteEndPoint = new IPEndPoint(IPAddress.Parse(Utils.Functions.getSetting("PanoBulAdresi")), 65535);

                socket.SendTo(sendBuffer, remoteEndPoint);


                Console.WriteLine("Message sent to the broadcast address");
                // Waits 100 ms after sending before the receive loop starts.
                System.Threading.Thread.Sleep(100);

                byte[] Buffer = new byte[StateObject.BufferSize];
                StateObject state = new StateObject();
                state.workSocket = socket;

              
                SocketFlags socketFlags = SocketFlags.None;
              

                socket.ReceiveTimeout = 2000;
                bool timeout = false;
                // Any exception ends the loop and closes the socket, whether it comes from a
                // 2-second gap with no datagram or from a reply that cannot be parsed.
                while (!timeout)
                {
                    try
                    {
                        int received = socket.ReceiveFrom(Buffer, 0, 40, socketFlags, ref remoteEndPoint);

                        String message = ByteToString(Buffer, 0, received);
                        string port = "";
                       
                        if (parseMessage(message,out port))
                            addPanel(((IPEndPoint)remoteEndPoint).Address.ToString(), port, "1", true, 0);
                        }
                    catch
                    {
                        timeout = true;
                        socket.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors in setup, such as a port already bound or a missing or invalid setting,
                // close the socket and show a network error.
                if (socket != null)
                    socket.Close();
                System.Windows.Forms.MessageBox.Show(ex.Message, "Ağ hatası!");
            }

        }
        
        private string ByteToString(byte[] Veri, int i,int l)
        {
            System.Text.ASCIIEncoding ASCII = new System.Text.ASCIIEncoding();
            // Decodes l bytes starting at offset i as ASCII; bytes above 127 come out as '?'.
            return ASCII.GetString(Veri, i, l);
        }
        private void buttonRemove_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show("Sayfayı silmek istiyormusunuz?", "Sayfa Silme İşlemi",
                                                                                            System.Windows.Forms.MessageBoxButtons.YesNo,
                                                                                            System.Windows.Forms.MessageBoxIcon.Exclamation);
            if (System.Windows.Forms.DialogResult.Yes != result)
                return;
            // Holds -1 when nothing is selected.
            int index = listBoxIP.SelectedIndex;
            if (listBoxIP.SelectedItem != null)
            {
                listBoxIP.Items.RemoveAt(listBoxIP.SelectedIndex);
                this.index--;
            }
            if (listBoxIP.Items.Count > 0)
            {
                // When the last item was removed, the selection moves to the new last item;
                // otherwise it stays at the same position. For example, removing index 2 of 3
                // leaves Count 2, which equals 2, so index 1 is selected.
                if (listBoxIP.Items.Count == index)
                    listBoxIP.SelectedIndex = index - 1;
                else
                    listBoxIP.SelectedIndex = index;
            }
            saveIPS();
        }
        public void loadIPS()
        {
            Dictionary<string, Utils.Ayar> ips = new Dictionary<string, Utils.Ayar>();
            string _dir = Utils.Functions.getWorkingDirectory();
            // Each setting value is expected in the form ip_port_panelNo_checked; fewer than four
            // '_'-separated parts throws at the indexing below.
            Utils.Functions.loadSettings(_dir + "\\ips.dat", false, ref ips);
            foreach (KeyValuePair<string, Utils.Ayar> kv in ips)
            {
                string[] s = kv.Value.value.Split('_');
                List<string> dataSource = new List<string>();
                dataSource.Add(s[0]);
                dataSource.Add(s[1]);
                dataSource.Add(s[2]);
                index++;
                KeyValuePair<string, List<string>> k = new KeyValuePair<string, List<string>>(dataSource[0] + ":" + dataSource[1], dataSource);
                // Adds to the end without checking for duplicates, so callers clear the list
                // first. A fourth part of "1" restores the checked state.
                listBoxIP.Items.Add(k, s[3] == "1");
                listBoxIP.SelectedIndex = index - 1;



            }
        }
        private void saveIPS()
        {
            Dictionary<string, Utils.Ayar> ips = new Dictionary<string, Utils.Ayar>();
            for (int i = 0; i < listBoxIP.Items.Count; i++)
            {
                // Starred, discovered entries are not saved until the user checks them.
                if (((KeyValuePair<string, List<string>>)listBoxIP.Items[i]).Key.StartsWith("*"))
                    continue;
                string text = ((KeyValuePair<string, List<string>>)listBoxIP.Items[i]).Value[0] + "_" + ((KeyValuePair<string, List<string>>)listBoxIP.Items[i]).Value[1] + "_" + ((KeyValuePair<string, List<string>>)listBoxIP.Items[i]).Value[2] + "_" + (listBoxIP.GetItemCheckState(i) == System.Windows.Forms.CheckState.Checked ? "1" : "0");
                ips.Add("ip" + ((KeyValuePair<string, List<string>>)listBoxIP.Items[i]).Value[0] + ((KeyValuePair<string, List<string>>)listBoxIP.Items[i]).Value[1] + "", new Utils.Ayar(text, "string"));
            }
            Utils.Functions.saveSettings(Utils.Functions.getWorkingDirectory() + "\\ips.dat", false, ref ips);
        }

        public void button2_Click_1(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            // DoEvents repaints the cleared list before the blocking load and discovery. Saved
            // entries are loaded first, so discovered duplicates of them are skipped by addPanel.
            listBoxIP.Items.Clear();
            System.Windows.Forms.Application.DoEvents();
            index = 0;
            loadIPS();
            sendDiscoveryPacket();
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void listBoxIP_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
        {
            // Checking or unchecking a starred entry replaces it at the same position with an
            // unstarred copy and saves it. The copy's key has no "*", so the ItemCheck raised by
            // SetItemCheckState does not repeat this branch.
            if (listBoxIP.Items[e.Index] != null && ((KeyValuePair<string, List<string>>)listBoxIP.Items[e.Index]).Key.Contains("*"))
            {
                KeyValuePair<string, List<string>> temp = (KeyValuePair<string, List<string>>)listBoxIP.Items[e.Index];
                listBoxIP.Items.Remove(temp);
                addPanel(temp.Value[0], temp.Value[1], temp.Value[2], false, e.Index);
                listBoxIP.SetItemCheckState(e.Index, e.NewValue);
                saveIPS();
            }
        }
        private void listBoxIP_MouseLeave(object sender, EventArgs e)
        {

        }
    }
}
