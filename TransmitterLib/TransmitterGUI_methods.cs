/*
 * Handles user and external requests to pick a port, set the panel number, stay connected and
 * send, plus the localised texts of the control. Each external setter returns false while
 * _transmitter is transmitting. Send and stay-connected both check that the panel number is
 * between 1 and 254, then call OpenPorts, clear the logger's input boxes and, for Send, call
 * _app.sendDATA. Port lists are rebuilt from SerialPort.GetPortNames. The main list holds (file
 * name, full port name) pairs with the full name used as the selection value.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using System.Collections.Generic;
using Utils;

namespace TransmitterLib
{
    public partial class TransmitterGUI : UserControl
    {
        /// <summary>
        /// Each entry maps a control Name to its texts, indexed by the language number that
        /// setTransmitterLang receives; index 0 holds the English text.
        /// </summary>
        private void prepareLangs()
        {
            Functions.LogMethod("TransmitterGUI");
            Functions.langs["SendButton"] = new string[] { "Send", "Gönder" };
            Functions.langs["ConnectionButton"] = new string[] { "Connect", "Bağlan" };
            Functions.langs["labelPanelNo"] = new string[] { "Panel No", "Pano Numarası" };
            Functions.langs["checkBoxAllwaysOpen"] = new string[] { "Stay Connected", "Bağlı Kal" };
            Functions.langs["portLabel"] = new string[] { "Port", "Bağlantı Noktası" };
            Functions.langs["baudRateLabel"] = new string[] { "BaudRate", "Bağlantı Hızı" };
            Functions.langs["buttonFindPort"] = new string[] { "Find Port", "Port Bul" };
        }
        /// <summary>
        /// Entries whose key matches no control under this one, such as ConnectionButton, are
        /// skipped; only the first match found is renamed.
        /// </summary>
        public void setTransmitterLang(int i)
        {
            Functions.LogMethod("TransmitterGUI");
            foreach (KeyValuePair<string, string[]> entry in Functions.langs)
            {
                Control[] controls = this.Controls.Find(entry.Key, true);
                if (controls.Length > 0)
                {
                    controls[0].Text = Functions.langs[entry.Key][i];

                }
            }
        }

        /// <summary>
        /// Stay-connected can only be turned on here, never off. Checking it runs the
        /// CheckedChanged handler, which opens the ports; the Send click then reuses that open port
        /// through OpenPorts.
        /// </summary>
        public Boolean sendExternalSendSignal(Boolean stayConnected)
        {
            Functions.LogMethod("TransmitterGUI");
            if (_transmitter.transmitting)
            {
                return false;
            }
            if (checkBoxAllwaysOpen.Checked == false)
            {
                if (stayConnected)
                    checkBoxAllwaysOpen.Checked = true;
            }
            SendButton_Click(null, null);
            return true;
        }

        public Boolean setStayConnectedExternally(Boolean stayConnected)
        {
            Functions.LogMethod("TransmitterGUI");
            if (_transmitter.transmitting)
                return false;
            checkBoxAllwaysOpen.Checked = stayConnected;
            return true;
        }

        public void setPanelNoExternally(int i)
        {
            panelNoTextBox.Text = i.ToString();
        }
        
                
        /// <summary>
        /// Matches by full port name (the pair's Value). Returns true whether or not a match was
        /// found; with no match the selection is left unchanged.
        /// </summary>
        public Boolean setPortExternally(String s)
        {
            Functions.LogMethod("TransmitterGUI");
            if (_transmitter.transmitting)
                return false;
            for (int i = 0; i < ComSelectionComboBox.Items.Count; i++)
            {
                if (((KeyValuePair<string, string>)ComSelectionComboBox.Items[i]).Value == s)
                {
                    ComSelectionComboBox.SelectedItem = ComSelectionComboBox.Items[i];
                    break;
                }

            }
            return true;
        }


        public void setSelectedTestCom(String s)
        {
            Functions.LogMethod("TransmitterGUI");
            _logger.TestComSelectionComboBox.SelectedIndex = _logger.TestComSelectionComboBox.Items.IndexOf(s);
        }

        /// <summary>Fills the port list with (shown name, port name) pairs, keeping the chosen port.</summary>
        public void detectPorts()
        {
            Functions.LogMethod("TransmitterGUI");
            // The chosen port is read before Clear and restored afterwards; with nothing chosen,
            // "-" matches no port and the list is left unselected.
            String selected = getSelectedCom();
            ComSelectionComboBox.DisplayMember = "Key";
            ComSelectionComboBox.Items.Clear();
            foreach (String port in SerialPort.GetPortNames())
            {
                ComSelectionComboBox.Items.Add(new KeyValuePair<string, string>(System.IO.Path.GetFileName(port), port));
            }
            setPortExternally(selected);
        }

        public void detectTestPorts()
        {
            Functions.LogMethod("TransmitterGUI");
            _logger.TestComSelectionComboBox.Items.Clear();
            String[] ports = SerialPort.GetPortNames();
            for (int i = 0; i < ports.Length; i++)
            {
                // Trailing characters that are not digits are removed. Example: "COM3x" becomes
                // "COM3".
                while (ports[i][ports[i].Length-1] < '0' || ports[i][ports[i].Length-1] > '9' ) 
                {
                    ports[i] = ports[i].Remove(ports[i].Length-1);
                }
                // The port chosen in the main list is left out of the test list.
                if (getSelectedCom() != ports[i]) {
                    _logger.TestComSelectionComboBox.Items.Add(ports[i]);
                }
            }
        }

        public String getSelectedCom()
        {
            Functions.LogMethod("TransmitterGUI");
            // "-" stands for no selection in this getter and in getSelectedTestCom.
            if (ComSelectionComboBox.SelectedItem != null)
                return ((KeyValuePair<string, string>)ComSelectionComboBox.SelectedItem).Value;
            else return "-";
        }
        public String getSelectedTestCom()
        {
            Functions.LogMethod("TransmitterGUI");
            if (_logger.TestComSelectionComboBox.SelectedItem != null)
                return _logger.TestComSelectionComboBox.SelectedItem.ToString();
            else return "-";
        }


        /// <summary>
        /// Clicking the list rescans the ports, so newly attached ports show up before choosing.
        /// </summary>
        private void ComSelectionComboBox_MouseClick(object sender, MouseEventArgs e)
        {
            Functions.LogMethod("TransmitterGUI");
            detectPorts();
        }
        
        private void SendButton_Click(object sender, System.EventArgs e){
            Functions.LogMethod("TransmitterGUI");

            // TryParse writes _panelNo even when it fails. Valid numbers are 1 to 254: "0", "255"
            // or "abc" show the alert and stop before any port is opened.
            if (Int32.TryParse(panelNoTextBox.Text,out _panelNo) == false || _panelNo >=255 || _panelNo <= 0)
            {
                Functions.showUserAlert("Panel Number Error", "Panel Number Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (OpenPorts() == false)
                return;
                

            // The input logs and the logger's counter are reset only after the ports opened, so a
            // failed open keeps the previous session's output.
            _logger.getLogTextBox(LoggerId.pcIn).Clear();
            _logger.counter = 0;
             _logger.getLogTextBox(LoggerId.simIn).Clear();

                lastPacketDate = DateTime.Now;
                _app.sendDATA();
            

        }

        private void UpdateBar()
        {
            // Advances only while a full packet still fits below Maximum. Example: Maximum 100 and
            // packetSize 16 give 0, 16, ..., 80, 96, then stop at 96.
            if (this.sendProgressBar.Value < this.sendProgressBar.Maximum-Settings.packetSize)
                this.sendProgressBar.Value += Settings.packetSize;
        }
        private void ZeroBar()
        {
            this.sendProgressBar.Value = 0;
        }

        private void DisableSend(Boolean b)
        {
            Functions.LogMethod("TransmitterGUI");
            if (b)
            {
                this.SendButton.Enabled = false;
            }
            else
            {
                this.SendButton.Enabled = true;
            }
        }

        
        /// <summary>
        /// 9600 is selected by default; getBaudRate reads whichever item is selected.
        /// </summary>
        private void prepareBaudRates(){
            Functions.LogMethod("TransmitterGUI");
            this.BaudRateComboBox.Items.Add("2400");
            this.BaudRateComboBox.Items.Add("9600");
            this.BaudRateComboBox.Items.Add("19200");
            this.BaudRateComboBox.Items.Add("57600");
            this.BaudRateComboBox.Items.Add("115200");
            this.BaudRateComboBox.SelectedItem = "9600";
        }




        /// <summary>
        /// The test port list is re-enabled only when test mode is on. Baud rate and panel number
        /// stay disabled after disableSomeItems.
        /// </summary>
        private void enablePortConfig(){
            Functions.LogMethod("TransmitterGUI");
            this.ComSelectionComboBox.Enabled = true;
            if (_logger.isTest.Checked) {
                _logger.TestComSelectionComboBox.Enabled = true;
            }

            _logger.isTest.Enabled = true;
            if (!someItemsDisabled) {
                this.BaudRateComboBox.Enabled = true;
                this.panelNoTextBox.Enabled = true;
            }
        }

        private Boolean isTestReceivePort()
        {
            return this._logger.isTest.Checked;
        }

        private void disablePortConfig(){
            
               
            Functions.LogMethod("TransmitterGUI");

                // The panel number box is not disabled here.
                this.ComSelectionComboBox.Enabled = false;
                this._logger.TestComSelectionComboBox.Enabled = false;
                this.BaudRateComboBox.Enabled = false;
                this._logger.isTest.Enabled = false;
        }

        private void checkBoxAllwaysOpen_CheckedChanged(object sender, System.EventArgs e) {
            Functions.LogMethod("TransmitterGUI");
            if (checkBoxAllwaysOpen.Checked == true) {

                if (Int32.TryParse(panelNoTextBox.Text,out _panelNo) == false || _panelNo >=255 || _panelNo <= 0)
                {
                    Functions.showUserAlert("Panel Number Error", "Panel Number Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // On failure the box is unchecked, which runs this handler again through the else
                // branch.
                if (OpenPorts() == false)
                {
                    checkBoxAllwaysOpen.Checked = false;
                    return;
                }
                _logger.getLogTextBox(LoggerId.pcIn).Clear();
                _logger.getLogTextBox(LoggerId.simIn).Clear();
            
            }
            else {
                // Closing is deferred to the next Clock1 tick, and requested only if the main port
                // is open.
                setClosePortSignal(_transmitter.isPortOpen());
            }
        }

        private void ComSelectionComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void buttonFindPort_Click(object sender, EventArgs e)
        {
            // The selection is whatever Transmitter.detectPort returns from the current list
            // items.
            ComSelectionComboBox.SelectedItem = _transmitter.detectPort(ComSelectionComboBox.Items);
        }
    }
}
