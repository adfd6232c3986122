/*
 * Hosts the serial-port settings and Send control, owning a Transmitter, a simTransmitter and a
 * Logger that prepare creates. Both transmitters and the form must have been built before ports
 * can be opened. OpenPorts opens the main port and, when the logger's test box is checked, a
 * second port through simTransmitter, then starts Clock1. Clock1 ticks every 10 ms on the UI
 * thread and runs processTimer, which carries out deferred close requests and closes the ports
 * when a running transmission goes quiet. The BeginInvoke wrappers let other threads update the
 * progress bar and Send button.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;
using Utils;

namespace TransmitterLib
{
    public partial class TransmitterGUI : UserControl
    {
        public Logger _logger;
        public Transmitter _transmitter;
        public simTransmitter _simTransmitter;
        public bool _noProtocol = false;
        private iComTransmitterListener _app;

        /// <summary>
        /// Runs only between a successful OpenPorts and ClosePorts; a close signal set while it is
        /// stopped waits until it starts again.
        /// </summary>
        private Timer Clock1;
      
        /// <summary>
        /// Set through setClosePortSignal, including from the stay-connected handler, and consumed
        /// on the next Clock1 tick so the close happens on the UI thread.
        /// </summary>
        private Boolean _closePortSignal = false;
       
        /// <summary>
        /// Once true, enablePortConfig never re-enables the baud rate and panel number boxes.
        /// </summary>
        private bool someItemsDisabled = false;
        /// <summary>
        /// Holds the last value parsed from the panel number box by SendButton_Click or the
        /// stay-connected handler; a failed parse leaves it 0.
        /// </summary>
        private int _panelNo = 1;

        private DateTime lastPacketDate;
        public TransmitterGUI()
        {
            Functions.LogMethod("TransmitterGUI");
            this.InitializeComponent();
            prepareLangs();
            Clock1 = new System.Windows.Forms.Timer();
            Clock1.Interval = 10;
            Clock1.Tick += new EventHandler(Timer_Tick); //Add Tick handler
        }

       


        /// <summary>
        /// The finalizer disposes Clock1.
        /// </summary>
        ~TransmitterGUI()
        {
            Functions.LogMethod("TransmitterGUI");
            Clock1.Dispose();
        }
        private void Timer_Tick(Object sender, EventArgs eArgs)  // Clock 1 , ekranı okumak ve guncellemek icin.
        {
            if (sender == Clock1)
            {
                processTimer();
            }
        }

        
       

        /// <summary>
        /// The flag set here outlives ClosePorts, so these two boxes stay disabled for the life of
        /// the control.
        /// </summary>
        public void disableSomeItems() {
            Functions.LogMethod("TransmitterGUI");
            someItemsDisabled = true;
            this.panelNoTextBox.Enabled = false;
            this.BaudRateComboBox.Enabled = false;
        }
        private void processTimer() {
            if(_closePortSignal) {
                ClosePorts();
                _closePortSignal = false;
                return;
            }
            // Both values are seconds within a minute, so a wrap past 59 is handled by adding 60.
            // Example: lastValidDataTime 58 and current second 1 gives 61, and 61 - 58 = 3 closes
            // the ports.
            if(_transmitter.transmitting) {
                int sure = DateTime.Now.Second;
                if(_transmitter.lastValidDataTime - sure > 0) {
                    sure += 60;
                }
                if(sure - _transmitter.lastValidDataTime >= 3) {
                    ClosePorts();
                    Functions.showUserAlert("Panel is not responding.", "Connection Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        
        /// <summary>
        /// Must run before any other member that uses _transmitter, _simTransmitter or _logger.
        /// Baud rates are filled before ports are detected.
        /// </summary>
        public void prepare(iComTransmitterListener app)
        {
            Functions.LogMethod("TransmitterGUI");
            _logger = new Logger(this);
            _transmitter = new Transmitter(app, this);
            _simTransmitter = new simTransmitter(app, this);
            _app = app;
            
            prepareBaudRates();
            detectPorts();
        }

        public bool OpenPorts()
        {
            Functions.LogMethod("TransmitterGUI");
            // With stay-connected on and the port already open, the open port is reused as is.
            if (_transmitter.isPortOpen() && checkBoxAllwaysOpen.Checked) {
                return true;
            }
            // Without stay-connected, each open starts from closed ports.
            if(checkBoxAllwaysOpen.Checked==false)
                ClosePorts();
            if (getSelectedCom().Equals(String.Empty)) {
                return false;
            }
            // Test mode needs a second port for simTransmitter.
            if(isTestReceivePort() && getSelectedTestCom().Equals(string.Empty)) {
                return false;
            }

            Boolean portOpened = _transmitter.openPort();
            if (portOpened == false)
            {
                ClosePorts();
                return false;
            }

            disablePortConfig();
            if (!isTestReceivePort()) {
                Clock1.Start();
                return true;
            }
            if(portOpened && !_simTransmitter.openPort())
            {
                ClosePorts();
                return false;
            }
            Clock1.Start();
            return true;
        }

        public void ClosePorts()
        {
            Functions.LogMethod("TransmitterGUI");
            // The sonlandir flag is set before closing, so simTransmitter sees the request to end
            // before its port closes.
            _simTransmitter.sonlandir = true;
            _transmitter.closePort();
            _simTransmitter.closePort();
            enablePortConfig();
            // If this changes the box, its CheckedChanged handler runs and sets the close signal
            // from isPortOpen.
            checkBoxAllwaysOpen.Checked = false;
            Clock1.Stop();
        }

        public int getBaudRate()
        {
            Functions.LogMethod("TransmitterGUI");
            int value;
            // Returns 0 when nothing is selected or the item is not an integer.
            if (this.BaudRateComboBox.SelectedItem != null && Int32.TryParse(this.BaudRateComboBox.SelectedItem.ToString(), out value)) {
                return value;
            }
            else {
                return 0;
            }
            
        }
        
        
        private delegate void BarDelegate();
        public void UpdateProgressBar()
        {
            // BeginInvoke queues the work on the UI thread and returns at once, so these wrappers
            // can be called from non-UI threads without waiting for the update.
            this.BeginInvoke(new BarDelegate(UpdateBar));
        }
        public void ZeroProgressBar()
        {
            this.BeginInvoke(new BarDelegate(ZeroBar));
        }

        private delegate void DisableSendButtonsDelegate(Boolean b);
        public void DisableSendButtons(Boolean b)
        {
            this.BeginInvoke(new DisableSendButtonsDelegate(DisableSend), b);
        }

        public ProgressBar getProgressBar()
        {
            return this.sendProgressBar;
        }
        public void setClosePortSignal(Boolean b)
        {
            Functions.LogMethod("TransmitterGUI");
            _closePortSignal = b;
        }

        public int getPanelNo()
        {
            Functions.LogMethod("TransmitterGUI");
            return _panelNo;
        }

        public bool isProtocolDisabled() {
            return _noProtocol;
        }
        public void setNoProtocol(bool protocol) {
            this._noProtocol = protocol;
            labelProtocol.Visible = protocol;
        }
        public void noProtocol(bool b)
        {
            Functions.LogMethod("TransmitterGUI");
            if(b == false) {
                _noProtocol = false;
                labelProtocol.Visible = false;
            }
            else {
                labelProtocol.Visible = true;
                _noProtocol = true;
            }
        }
    }
}
