/*
 * Sends a byte list to a device over a serial port and tells an iComTransmitterListener when it is
 * done, either as one raw write or through an acknowledged packet protocol. In protocol mode, send
 * writes a preamble and an 18-byte startup block. port_DataReceived then waits for 0x54, and
 * sendStep sends each packet as 0xFD, packetSize data bytes, a checksum and a 0xFE or 0xFF
 * terminator. A 0x44 reply moves on to the next packet, 0x45 resends the last one, and a 0x44
 * after the final packet ends the transfer. The packet position, acceptance flag, stop flag and
 * error count are shared by the sending methods and the receive handler, and reset clears them.
 * openPort has to succeed and byteListToSend (and optionally setProgramData) has to be set before
 * send; detectPort probes candidate ports on separate SerialPort instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Ports;
using Utils;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;

namespace TransmitterLib
{
    public class Transmitter
    {
        /// <summary>
        /// Payload to transmit; the caller fills it before send, and sendStep and sendPlain read it
        /// by index.
        /// </summary>
        public List<Byte> byteListToSend;
        /// <summary>
        /// Set when a protocol transfer starts and cleared by reset; nothing in this class reads
        /// it.
        /// </summary>
        public bool transmitting = false;
        /// <summary>
        /// Holds only DateTime.Now.Second, so it ranges 0..59 and wraps every minute. It is
        /// refreshed when the startup frame is written and on each recognised device reply.
        /// </summary>
        public int lastValidDataTime = 0;
        private int receivedByteNo = 0;
        /// <summary>
        /// Counts consecutive 0x45 checksum-error replies; a 0x44 reply or reset sets it back to
        /// zero, and the fifth error in a row raises the close-port signal.
        /// </summary>
        private int errorCount = 0;
        private Color logColor = Color.Red;

        /// <summary>
        /// Listener notified through sendComplete when a transfer finishes.
        /// </summary>
        private iComTransmitterListener app;


        /// <summary>
        /// The name and baud rate given here are replaced in openPort from the GUI selection before
        /// the port is opened.
        /// </summary>
        private SerialPort port = new SerialPort("-", 9600, Parity.None, 8, StopBits.One);

        /// <summary>
        /// Index in byteListToSend of the first byte of the next packet. sendStep adds packetSize
        /// after each packet and subtracts it before a resend, so it can exceed Count after the
        /// last packet.
        /// </summary>
        private int lastIndexOfByteList;
        /// <summary>
        /// Becomes true on the first 0x54 reply; until then 0x54 is the only byte the receive
        /// handler acts on.
        /// </summary>
        private bool protocolAccepted;
        /// <summary>
        /// Set by closePort so the receive loop stops reading; reset clears it again.
        /// </summary>
        private bool sonlandir;
        private TransmitterGUI _gui;
        /// <summary>
        /// Optional 14 bytes placed in the startup block; when it is null or of another length, the
        /// current date and time are sent instead.
        /// </summary>
        private byte[] programDATA;
        private bool detectionData;
        private bool detectionOK;

        /// <summary>
        /// The receive handler is attached once here and stays attached across open and close
        /// cycles; buffers are 1024 bytes, and reads and writes time out after 500 ms.
        /// </summary>
        public Transmitter(iComTransmitterListener _app, TransmitterGUI gui)
        {
            Functions.LogMethod("Transmitter");
            app = _app;
            this.byteListToSend = new List<byte>();
            _gui = gui;
            port.ReadBufferSize = 1024;
            port.WriteBufferSize = 1024;
            port.ReadTimeout = 500;
            port.WriteTimeout = 500;
            port.DataReceived += new SerialDataReceivedEventHandler(port_DataReceived); 
        }
         /** opens port **/
        public bool openPort()
        {
            Functions.LogMethod("Transmitter");
            _gui.Cursor = Cursors.WaitCursor;

            // An exception from setting the name or baud rate, from Open or from the polling setup
            // shows an alert, restores the cursor and returns false.
            try
            {
                port.PortName = _gui.getSelectedCom();
                port.BaudRate = _gui.getBaudRate();
                port.Open();
                Functions.pollSerialOnMono(port, port_DataReceived);
            }
            catch
            {
                Functions.showUserAlert("Serial Port Error : " + port.PortName, "Connection Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                _gui.Cursor = Cursors.Default;

                return false;
            }

            _gui.Cursor = Cursors.Default;
            return true;
        }
        /** closes port **/
        public  bool closePort()
        {
            Functions.LogMethod("Transmitter");
            // Raised first because the port_DataReceived loop checks it on every iteration and
            // stops reading; reset clears it again at the end.
            sonlandir = true;
            _gui.Cursor = Cursors.WaitCursor;
            if (port.IsOpen)
            {
                // Pending bytes in both directions are dropped after a 400 ms pause; if this
                // throws, the state is reset and closing is still attempted.
                try
                {
                    Thread.Sleep(400);
                    port.DiscardOutBuffer();
                    port.DiscardInBuffer();
                }
                catch
                {
                    Functions.showUserAlert("Port Closing Error", "Connection Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    _gui.Cursor = Cursors.Default;
                    reset();
                }

                try
                {
                    // Adds 650 ms of sleeps around Close, blocking the calling thread; reset then
                    // re-enables the send buttons and zeroes the progress bar.
                    Thread.Sleep(350);
                    port.Close();
                    Thread.Sleep(300);
                    reset();
                }
                catch
                {
                    Functions.showUserAlert("Port Closing Error", "Connection Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    _gui.Cursor = Cursors.Default;
                    reset();
                    return false;
                }
            }
            else
            {
                // A port that was never open still gets its transfer state reset, and the method
                // returns true.
                reset();
            }
            _gui.Cursor = Cursors.Default;

            return true;
        }
        /** returns port is open or not **/
        public bool isPortOpen()
        {
            return port.IsOpen;
        }

        /** 14 byte program data (date)**/
        public void setProgramData(byte[] prog14)
        {
            // Stores the array reference as given; buildStartupProtocol uses it only when it holds
            // exactly 14 bytes.
            programDATA = prog14;
        }
        /** Converts 'hex' encoded string to byte array **/
        public static byte[] StringToByteArray(string hex)
        {
            // Each pair of hex digits becomes one byte, so "55" gives 0x55 and "AA" gives 0xAA;
            // the input is expected to have an even number of digits.
            int NumberChars = hex.Length;
            byte[] bytes = new byte[NumberChars / 2];
            for (int i = 0; i < NumberChars; i += 2)
                bytes[i / 2] = Convert.ToByte(hex.Substring(i, 2), 16);
            return bytes;
        }
        /** sends data   **/ 
        public void send(int totalBytes, bool nostart,int startupbyte)
        {
            Functions.LogMethod("Transmitter");
            // totalBytes only sets the progress bar range; the number of packets comes from
            // byteListToSend.
            _gui.getProgressBar().Maximum = totalBytes;
            receivedByteNo = 0;

            // In plain mode, the startup byte comes from the BaslangicByte setting rather than the
            // startupbyte argument, and the whole list is written at once without waiting for
            // replies.
            if (_gui.isProtocolDisabled())
            {
                sendPlain(Functions.getint("BaslangicByte"),nostart);
                return;
            }
            
           
            // If the port is closed, nothing is written and the progress bar maximum is the only
            // change.
            if (port.IsOpen)
            {
                // Clears acceptance, packet position and error count, so the next 0x54 starts a
                // fresh transfer from the first byte.
                reset();
                transmitting = true;
                if (isPortOpen())
                    _gui.DisableSendButtons(true);
                lastIndexOfByteList = 0;

                /** sends startup protocol **/
                byte[] start = getStartupProtocol(programDATA,startupbyte);
                // The frame is five 0x55 bytes and five 0xAA bytes followed by the 18-byte startup
                // block, 28 bytes in all; packets follow only after the device answers 0x54.
                byte[] startup = new byte[10 + start.Length];
                startup[0] = StringToByteArray("55")[0];
                startup[1] = StringToByteArray("55")[0];
                startup[2] = StringToByteArray("55")[0];
                startup[3] = StringToByteArray("55")[0];
                startup[4] = StringToByteArray("55")[0];
                startup[5] = StringToByteArray("AA")[0];
                startup[6] = StringToByteArray("AA")[0];
                startup[7] = StringToByteArray("AA")[0];
                startup[8] = StringToByteArray("AA")[0];
                startup[9] = StringToByteArray("AA")[0];
                for (int i = 0; i < start.Length; i++)
                {
                    startup[i + 10] = start[i];
                }
                try
                {
                    // The write is skipped while a break state is set, but the timestamp is still
                    // taken. If Write throws, the alert is shown and reset clears the state
                    // started above.
                    if (!port.BreakState&&port.IsOpen)
                        port.Write(startup, 0, startup.Length);
                    lastValidDataTime = DateTime.Now.Second;
                }
                catch (Exception)
                {
                    Functions.showUserAlert("Buffer Write Error", "Connection Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    reset();
                }
            }
        }

        private byte[] getStartupProtocol(byte[] prog14,int startupbyte)
        {
            Functions.LogMethod("Transmitter");
            // Builds the block from the stored program data, the startup byte and the GUI panel
            // number, and logs every byte as outgoing protocol data; send, sendPlain and
            // sendDetectionData all use it.
            byte[] start = buildStartupProtocol(prog14, startupbyte, _gui.getPanelNo());

            for (int i = 0; i < start.Length; i++)
            {
                _gui._logger.SetLogText(start[i], Color.GreenYellow, LoggerId.pcOut);
                _gui._logger.SetLogText("Protocol", Color.GreenYellow, LoggerId.pcOut, true);
            }

            return start;
        }

        /** 18 byte startup: 3 start bytes, panel no, 14 byte program data (date) **/
        public static byte[] buildStartupProtocol(byte[] prog14, int startupbyte, int panelNo)
        {
            // Bytes 0 to 2 repeat the startup byte, byte 3 is the panel number, and bytes 4 to 17
            // are the program data or the date and time. The byte casts keep only the low 8 bits,
            // so panel 300 is sent as 44.
            byte[] start = new byte[18];
            DateTime date = DateTime.Now;

            start[0] = (byte)startupbyte;
            start[1] = (byte)startupbyte;
            start[2] = (byte)startupbyte;
            start[3] = (byte)panelNo;
            // Program data that is null or of any length other than 14 falls back to the clock.
            if (prog14 != null && prog14.Length == 14)
            {
                start[4] = prog14[0];
                start[5] = prog14[1];
                start[6] = prog14[2];
                start[7] = prog14[3];
                start[8] = prog14[4];
                start[9] = prog14[5];
                start[10] = prog14[6];
                start[11] = prog14[7];
                start[12] = prog14[8];
                start[13] = prog14[9];
                start[14] = prog14[10];
                start[15] = prog14[11];
                start[16] = prog14[12];
                start[17] = prog14[13];
            }
            else
            {
                // Each date and time field is split into single decimal digits, one per byte, in
                // the order day, month, four-digit year, hour, minute, second. For example, hour 9
                // and minute 5 become 0, 9, 0, 5, and day 25 becomes 2, 5.
                start[4] = (byte)(date.Day / 10);
                start[5] = (byte)(date.Day % 10);
                start[6] = (byte)(date.Month / 10);
                start[7] = (byte)(date.Month % 10);
                start[8] = (byte)(date.Year / 1000);
                start[9] = (byte)((date.Year / 100) % 10);
                start[10] = (byte)((date.Year % 100) / 10);
                start[11] = (byte)(date.Year % 10);
                start[12] = (byte)(date.Hour / 10);
                start[13] = (byte)(date.Hour % 10);
                start[14] = (byte)(date.Minute / 10);
                start[15] = (byte)(date.Minute % 10);
                start[16] = (byte)(date.Second / 10);
                start[17] = (byte)(date.Second % 10);
            }

            return start;
        }

        /**  guiden logu tutar   **/
        private void byteReceived(int b)
        {
            Functions.LogMethod("Transmitter");
            if ((receivedByteNo + Settings.packetSize) % Settings.packetSize == 0)
            {
                logColor = Color.FromArgb(255 - logColor.R, 255 - logColor.G, 255 - logColor.B);
            }
            if (receivedByteNo % 2 == 0)
            {
                _gui._logger.SetLogText(b, logColor, LoggerId.pcIn);
            }
            else
            {
                _gui._logger.SetLogText(b, Color.FromArgb((logColor.R / 3) * 2, (logColor.G / 3) * 2, (logColor.B / 3) * 2), LoggerId.pcIn);
            }

            receivedByteNo++;
        }

        private void sendStep(bool resend)
        {
            Functions.LogMethod("Transmitter");
            // The progress bar advances only for new packets, not for resends.
            if(!resend)
                _gui.UpdateProgressBar();

            if (resend)
            {
                // Steps back over the packet just sent, because lastIndexOfByteList was already
                // advanced past it. With a packet size of 8, a resend after bytes 8..15 moves the
                // index from 16 back to 8 and sends the same bytes again.
                lastIndexOfByteList -= Settings.packetSize;
                _gui._logger.SetLogText("!!!RESEND!!!", Color.Red, LoggerId.pcOut, true);
            }

            byte[] toSend = new byte[Settings.packetSize];
            if (port.IsOpen)
            {
                /** bufferi doldur **/
                for (int i = 0; i < Settings.packetSize; i++)
                {
                    // Positions past the end of the list are padded with 0xFC, so every packet has
                    // exactly packetSize data bytes. With 20 bytes and a packet size of 8, the
                    // third packet holds bytes 16..19 followed by four 0xFC.
                    if (lastIndexOfByteList + i < byteListToSend.Count)
                    {
                        toSend[i] = (byteListToSend[lastIndexOfByteList + i]);
                    }
                    else
                    {
                        toSend[i] = 0xFC;
                    }
                }

                /** start  gonder **/
                byte[] start = new byte[1];
                start[0] = 0xFD;
                // The start byte, data, checksum and terminator are four separate writes, each
                // with its own handler, so an alert for one does not stop the later writes.
                try
                {
                    _gui._logger.SetLogText(start[0], Color.Blue, LoggerId.pcOut);
                    _gui._logger.SetLogText("Start", Color.Blue, LoggerId.pcOut, true);
                    port.Write(start, 0, 1);
                }
                catch (Exception)
                {
                    Functions.showUserAlert("Buffer Write Error", "Connection Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }

               /** buffer gonder **/
                try
                {
                    for (int i = 0; i < toSend.Length; i++)
                    {
                        if (!resend)
                        {
                            _gui._logger.SetLogText(toSend[i], Color.AntiqueWhite, LoggerId.pcOut);
                            _gui._logger.SetLogText("Data", Color.AntiqueWhite, LoggerId.pcOut, true);
                        }else
                        {
                            _gui._logger.SetLogText(toSend[i], Color.Red, LoggerId.pcOut);
                            _gui._logger.SetLogText("Data Resend", Color.Red, LoggerId.pcOut, true);
                        }
                    }
                    port.Write(toSend, 0, Settings.packetSize);
                }
                catch (Exception)
                {
                    Functions.showUserAlert("Buffer Write Error", "Connection Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                byte[] cs = new byte[1];
                // The checksum is the sum of all data bytes, padding included, kept in one byte so
                // it wraps modulo 256; for example, 0xF0 plus 0x20 gives 0x10.
                for (int i = 0; i < Settings.packetSize; i++)
                {
                    cs[0] += toSend[i];
                }
                //checksum gonder
                try
                {
                    _gui._logger.SetLogText(cs[0],Color.Blue, LoggerId.pcOut);
                    _gui._logger.SetLogText("CheckSum", Color.Blue, LoggerId.pcOut, true);
                    port.Write(cs, 0, 1);
                }
                catch (Exception)
                {
                    Functions.showUserAlert("Buffer Write Error", "Connection Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
           
                
                // Advancing before the terminator is chosen makes isLastPacket true for the packet
                // that reaches or passes the end of the list. With 20 bytes and size 8, the third
                // packet moves the index to 24 and ends with 0xFF; earlier packets end with 0xFE.
                lastIndexOfByteList += Settings.packetSize;

                byte[] term = new byte[1];
                if (isLastPacket())
                {
                    term[0] = 0xFF;
                }
                else
                {
                    term[0] = 0xFE;
                }
                try
                {
                    _gui._logger.SetLogText(term[0],Color.Blue, LoggerId.pcOut);
                    _gui._logger.SetLogText("Termination", Color.Blue, LoggerId.pcOut, true);
                    port.Write(term, 0, 1);
                }
                catch (Exception)
                {
                    Functions.showUserAlert("Buffer Write Error", "Connection Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        private void sendPlain(int startupbyte, bool noStart=false)
        {
            Functions.LogMethod("Transmitter");
            if (port.IsOpen)
            {
                // With noStart, this empty array is written and sends nothing; otherwise the
                // 18-byte block goes out without the 0x55/0xAA preamble.
                byte[] start = new byte[0];
                if (!noStart)
                {
                    start = getStartupProtocol(programDATA, startupbyte);
                }
                bool written = true;
                try
                {
                    port.Write(start, 0, start.Length);

                    // One extra byte is reserved for the 0xFF end marker only when the startup
                    // block is sent; with noStart, the list goes out unchanged.
                    byte[] simple = new byte[byteListToSend.Count + (noStart ? 0 : 1)];
                    for (int i = 0; i < byteListToSend.Count; i++)
                    {
                        simple[i] = byteListToSend[i];
                        _gui._logger.SetLogText(simple[i], Color.Orange, LoggerId.pcOut);
                        _gui._logger.SetLogText(" No Protocol", Color.Orange, LoggerId.pcOut, true);
                    }
                    if (!noStart)
                    {
                        simple[byteListToSend.Count] = 0xFF;
                        _gui._logger.SetLogText(255, Color.Blue, LoggerId.pcOut);
                        _gui._logger.SetLogText(" No Protocol End", Color.Blue, LoggerId.pcOut, true);
                    }

                    port.Write(simple, 0, simple.Length);
                }
                catch
                {
                    Functions.showUserAlert("Buffer Write Error", "Connection Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    written = false;
                }
                // With the always-open box checked, the port stays open and the state is reset;
                // otherwise the GUI is asked to close the port.
                if (_gui.checkBoxAllwaysOpen.Checked)
                {
                    reset();
                }
                else
                {
                    _gui.setClosePortSignal(true);
                }
                // The listener is told of completion only if no write threw; no device reply is
                // awaited in this mode.
                if (written)
                    sendComplete();
                errorCount = 0;
            }
        }

        /** tum variablelari ilk haline getir **/
        private void reset()
        {
            // Returns to idle by clearing the stop and acceptance flags, the packet position and
            // the error count, re-enabling the send buttons and zeroing the progress bar;
            // byteListToSend and programDATA are left as they are.
            Functions.LogMethod("Transmitter");
            sonlandir = false;
            protocolAccepted = false;
            _gui.DisableSendButtons(false);
            lastIndexOfByteList = 0;
            _gui.ZeroProgressBar();
            transmitting = false;
            errorCount = 0;
        }
        /** receive data **/
        private void port_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            Functions.LogMethod("Transmitter");
            // In plain mode, incoming bytes are not read here.
            if (_gui.isProtocolDisabled())
                return;

            if (sonlandir) return;
            int dataByte;
            bool exceptionOccured = false;
            if (port.IsOpen) 
            {
                // Reads the bytes already buffered one at a time until the buffer is empty,
                // closePort sets sonlandir, a read fails or the port closes; bytes that match none
                // of the cases below are ignored.
                while (sonlandir == false && !exceptionOccured && port.IsOpen)
                {
                    try
                    {
                        if (port.BytesToRead == 0)
                            break;
                        dataByte = port.ReadByte();
                    }
                    catch (Exception)
                    {
                        // After a read error, dataByte is 0, which matches no case, and the loop
                        // ends.
                        Functions.showUserAlert("Buffer Read Error", "Connection Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        exceptionOccured = true;
                        dataByte = 0;
                    }
                    if (!protocolAccepted && dataByte == 0x54)
                    {
                        // Only the first 0x54 is acted on, since later ones arrive with
                        // protocolAccepted already true; the first packet goes out at once.
                        lastValidDataTime = DateTime.Now.Second;
                        protocolAccepted = true;
                        _gui._logger.SetLogText(dataByte, Color.Orange, LoggerId.pcIn);
                        _gui._logger.SetLogText("Protocol kabul geldi ", Color.Orange, LoggerId.pcIn, true);
                        sendStep(false);
                    }
                    else if (protocolAccepted && dataByte == 0x44 && !isLastPacket())//dogru paket geldi,devam
                    {
                        // A 0x44 while data remains sends the next packet; a 0x44 after the last
                        // packet is handled by the final case below.
                        lastValidDataTime = DateTime.Now.Second;
                        _gui._logger.SetLogText(dataByte, Color.Purple, LoggerId.pcIn);
                        _gui._logger.SetLogText("CheckSum dogru alindi, Yeni data yollanacak ", Color.Purple, LoggerId.pcIn, true);
                        sendStep(false);
                        errorCount = 0;
                    }
                    else if (protocolAccepted && dataByte == 0x45)//checksum hatasý,resend
                    {
                        // Resends the packet just sent and returns at once, leaving any further
                        // buffered bytes for the next DataReceived event. On the fifth consecutive
                        // error, errorCount is 5, and the GUI gets the close signal and an alert
                        // after the resend has been written.
                        lastValidDataTime = DateTime.Now.Second;
                        _gui._logger.SetLogText(dataByte, Color.Purple, LoggerId.pcIn);
                        _gui._logger.SetLogText("CheckSum error alindi, Yeniden yollanacak ", Color.Purple, LoggerId.pcIn, true);
                        sendStep(true);
                       
                        errorCount++;
                        if (errorCount > 4)
                        {
                            _gui.setClosePortSignal(true);
                            Functions.showUserAlert("5 times transmission error.", "Connection Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        return;
                    }
                    else if (protocolAccepted && dataByte == 0x44 && isLastPacket())//son paket
                    {
                        // A 0x44 after the packet that reached the end finishes the transfer: the
                        // port is either kept open with its state reset or flagged for closing,
                        // and then the listener is notified.
                        lastValidDataTime = DateTime.Now.Second;
                        _gui._logger.SetLogText(dataByte, Color.Purple, LoggerId.pcIn);
                        _gui._logger.SetLogText("CheckSum dogru alindi, SON PAKET ", Color.Purple, LoggerId.pcIn, true);
                        if (_gui.checkBoxAllwaysOpen.Checked)
                        {
                            reset();
                        }
                        else
                        {
                            _gui.setClosePortSignal(true);
                        }
                        sendComplete();
                        errorCount = 0;
                        return;
                    }
                }
            }
        }

        /** denetleyiciye tamamen yolladigimizi gonderir **/
        private void sendComplete()
        {
            Functions.LogMethod("Transmitter");
            app.sendComplete();
        }

        private bool isLastPacket()
        {
            // True once the position has reached or passed the list length. With an empty list it
            // is true from the start, so the single packet is all 0xFC padding and ends with 0xFF.
            return lastIndexOfByteList >= byteListToSend.Count;
        }

        private void setByteList(List<byte> _byteListToSend)
        {
            byteListToSend = _byteListToSend;
        }

        public object detectPort(ComboBox.ObjectCollection oc)
        {          
            // Probes each combo entry in turn, casting it to KeyValuePair<string,string> and using
            // its Value as the port name, on a fresh SerialPort with 300 ms timeouts.
            _gui.Cursor = Cursors.WaitCursor;
            foreach (object o in oc)
            {
                SerialPort _port1 = null;
                try
                {
                    _port1 = new SerialPort("-", 9600, Parity.None, 8, StopBits.One);
                    
                    _port1.ReadTimeout = 300;
                    _port1.WriteTimeout = 300;
                    openPortForDetection(((KeyValuePair<string, string>)o).Value, _port1);
                    sendDetectionData(_port1);
                    // ReadByte blocks for up to the 300 ms timeout. A timeout, or a read on a port
                    // that failed to open, throws, and the catch closes the port and moves to the
                    // next entry.
                    if (_port1.ReadByte() == 0x54)
                    {
                        Thread.Sleep(300);
                        byte[] term = new byte[5];
                       // Five 0xFF bytes are written to a port that answered 0x54 before it is
                       // closed and its entry returned; a write failure here is ignored.
                       term[0] = 0xFF;
                       term[1] = 0xFF;
                       term[2] = 0xFF;
                       term[3] = 0xFF;
                       term[4] = 0xFF;
                        try
                        {
                            _port1.Write(term, 0, term.Length);
                        }
                        catch (Exception)
                        {
                        }
                        closePortDetection(_port1);
                        _gui.Cursor = Cursors.Default;
                        return o;
                    }
                    closePortDetection(_port1);
                }
                catch (Exception)
                {
                    if (_port1 != null)
                        closePortDetection(_port1);
                }
            }

            // When no port answers, the method waits a further five seconds before returning null;
            // the main port and its receive handler are not used while probing.
            Thread.Sleep(5000);
            _gui.Cursor = Cursors.Default;
            return null;
        }
        private void openPortForDetection(string s, SerialPort _port1)
        {
            // Errors are swallowed, so a port that fails to open stays closed and the probe relies
            // on the later read throwing.
            try
            {
                _port1.PortName = s;
                _port1.BaudRate = _gui.getBaudRate();
                _port1.Open();
            }
            catch
            {
            }
        }

        public void closePortDetection(SerialPort _port)
        {
            // Uses the same pauses and steps as closePort but shows no alerts and does not reset
            // the transfer state.
            if (_port.IsOpen)
            {

                try
                {
                    Thread.Sleep(400);
                    _port.DiscardOutBuffer();
                    _port.DiscardInBuffer();
                }
                catch
                {
                }

                try
                {
                    Thread.Sleep(350);
                    _port.Close();
                    Thread.Sleep(300);
                }
                catch
                {
                }
            }
        }

        private void sendDetectionData(SerialPort _port1)
        {
            Functions.LogMethod("Transmitter");
            // After a 200 ms pause, writes the 18-byte startup block without the 0x55/0xAA
            // preamble; write errors are ignored, and detectPort reads the reply.
            Thread.Sleep(200);
	        if ( _port1.IsOpen)
	        { 
		        byte [] start = getStartupProtocol(programDATA, Functions.getint("BaslangicByte"));
		        try
		        {
			        _port1.Write(start,0,start.Length);
		        }
		        catch
		        {
		        }
	        }

        }
    }
}
