/*
 * Simulates the receiving end of a serial transfer: it opens the port chosen in TransmitterGUI,
 * reads incoming bytes in the DataReceived handler, answers them and logs every byte to the GUI's
 * logger. Traffic passes through two phases kept in instance fields. First comes a handshake of a
 * start byte, a panel number and 14 further bytes, answered with T. Then come framed packets: a
 * 253 marker, Settings.packetSize data bytes, a checksum answered with D or E, and a terminator
 * byte. reset clears the phase flags and counters, and it runs on open, from closePort on an
 * already closed port, after repeated checksum errors and after an accepted last packet.
 */
using System;
using System.IO.Ports;
using System.Threading;
using Utils;
using System.Windows.Forms;
using System.Drawing;

namespace TransmitterLib
{
    public class simTransmitter
    {
        /// <summary>
        /// Supplies the selected port name and baud rate, and owns the _logger that receives every
        /// logged byte and message.
        /// </summary>
        TransmitterGUI _gui;


        /// <summary>
        /// Its name and baud rate are replaced in openPort before Open; parity, data bits and stop
        /// bits stay as given here.
        /// </summary>
        SerialPort portTestReceive = new System.IO.Ports.SerialPort("-", 9600, System.IO.Ports.Parity.None, 8, System.IO.Ports.StopBits.One);
        /// <summary>
        /// Running sum of the current packet's data bytes, modulo 256 through the byte cast; it is
        /// cleared after each checksum comparison.
        /// </summary>
        byte[] calculatedCheckSum = new byte[1];

        /// <summary>
        /// Chosen per byte by testByteReceived: red for resent data, AntiqueWhite otherwise.
        /// </summary>
        Color logColorSim = Color.Red;

        /// <summary>
        /// Counts handler calls that pass the buffer checks; it is never reset and is only logged
        /// in the packet phase.
        /// </summary>
        int donguNo = 0;

        /// <summary>
        /// When true, the DataReceived handler returns at once and its read loops stop; reset sets
        /// it back to false.
        /// </summary>
        public bool sonlandir = false;


        /// <summary>
        /// Handshake progress: start byte seen, then a panel number from 1 to 99, then 14 more
        /// bytes counted in noOfDateByteProcessed.
        /// </summary>
        bool receivedStartByte = false;
        bool receivedPanelNo = false;
        bool received14Date = false;

        int noOfDateByteProcessed = 0;

        /// <summary>
        /// True while the handshake is pending; selects which branch of the handler consumes bytes.
        /// </summary>
        bool waitingForProtocol = true;
        /// <summary>
        /// True between a 253 marker and the packet's terminator; bytes arriving while it is false
        /// are dropped unless they are 253.
        /// </summary>
        bool acceptPacket = false;
        /// <summary>
        /// Set after a checksum mismatch, so the next packet's bytes are logged as a resend and not
        /// counted in receivedTestByteNo.
        /// </summary>
        bool receivingResendData = false;

        iTransmitterListener app;


        /// <summary>
        /// Position within the current packet after the marker: 1..packetSize are data,
        /// packetSize+1 is the checksum, packetSize+2 is the terminator.
        /// </summary>
        int receivedBytesOfAStep = 0;

        /// <summary>
        /// Consecutive checksum mismatches; a match sets it to zero, and the sixth mismatch in a
        /// row triggers reset.
        /// </summary>
        int errorCount = 0;

        /// <summary>
        /// Holds the last checksum response sent; the handler aliases it as temp, so the value
        /// survives until the terminator byte, even if that arrives in a later handler call.
        /// </summary>
        byte[] checksumResponse = new byte[1];

        public simTransmitter(iComTransmitterListener _app, TransmitterGUI gui)
        {
            this.calculatedCheckSum[0] = 0;
            this.app = _app;
            this._gui = gui;

            // ReadTimeout is set twice; the later 10 ms assignment is the one in effect.
            portTestReceive.ReadTimeout = 500;
            portTestReceive.WriteTimeout = 500;
            portTestReceive.ReadBufferSize = 1024;
            portTestReceive.WriteBufferSize = 1024;
            portTestReceive.ReadTimeout = 10;
            // The handler is attached once here, so reopening the port after closePort does not
            // add a second subscription.
            portTestReceive.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(portTestReceive_DataReceived);
        }

        /// <summary>
        /// Count of first-time data bytes; its parity picks the log shade and it is logged as the
        /// data byte number.
        /// </summary>
        int receivedTestByteNo = 0;

        /// <summary>
        /// Logs one data byte in alternating shades: an even count uses the full colour, an odd
        /// count two thirds of each channel with integer division, so AntiqueWhite (250,235,215)
        /// becomes (166,156,142). Resent bytes leave the counter unchanged, so all bytes of a
        /// resend share one shade.
        /// </summary>
        public void testByteReceived(int b, bool resend)
        {
            if (resend == true)
                logColorSim = Color.Red;
            else
                logColorSim = Color.AntiqueWhite;

            if (receivedTestByteNo % 2 == 0)
                _gui._logger.SetLogText(b, logColorSim, LoggerId.simIn);
            else
                _gui._logger.SetLogText(b, Color.FromArgb(logColorSim.R / 3 * 2, logColorSim.G / 3 * 2, logColorSim.B / 3 * 2), LoggerId.simIn);

            if (!resend)
                receivedTestByteNo++;
        }



        public bool isPortTestReceiveOpen()
        {
            return portTestReceive.IsOpen;
        }

        /// <summary>
        /// Resets the protocol state before opening, so each connection starts at the handshake. On
        /// any exception it alerts the user, clears the GUI's selected test port and returns false.
        /// </summary>
        public bool openPort()
        {

            reset();
            try
            {
                portTestReceive.PortName = _gui.getSelectedTestCom();
                portTestReceive.BaudRate = _gui.getBaudRate();

                portTestReceive.Open();
                // Runs only after Open succeeds; an exception from it also takes the failure path.
                Functions.pollSerialOnMono(portTestReceive, portTestReceive_DataReceived);
            }
            catch
            {
                Functions.showUserAlert("Seri Port Açılamadı : " + portTestReceive.PortName, "Simülatör Bağlantı Hatası", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                _gui.setSelectedTestCom("");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Discards pending bytes and closes, with pauses around each step; discard errors are
        /// ignored, and a failing Close returns false. State is reset here only when the port was
        /// already closed; an open port's state is reset by the next openPort.
        /// </summary>
        public bool closePort()
        {

            if (portTestReceive.IsOpen)
            {
                try
                {
                    Thread.Sleep(400);
                    portTestReceive.DiscardOutBuffer();
                    portTestReceive.DiscardInBuffer();
                }
                catch { }
                try
                {
                    Thread.Sleep(350);
                    portTestReceive.Close();
                    Thread.Sleep(300);
                }
                catch
                {
                    return false;
                }
            }
            else
                reset();
            return true;
        }

        /// <summary>
        /// Returns to the handshake phase and zeroes the counters; calculatedCheckSum and donguNo
        /// are left as they are.
        /// </summary>
        private void reset()
        {
            errorCount = 0;
            sonlandir = false;

            receivingResendData = false;
            waitingForProtocol = true;
            receivedStartByte = false;
            receivedPanelNo = false;
            received14Date = false;
            noOfDateByteProcessed = 0;
            acceptPacket = false;

            receivedTestByteNo = 0;

            receivedBytesOfAStep = 0;
        }

        /// <summary>
        /// Consumes the bytes currently buffered, in the phase given by waitingForProtocol. A
        /// handshake that completes mid-call leaves the remaining bytes for the next call, because
        /// its loop also checks waitingForProtocol.
        /// </summary>
        private void portTestReceive_DataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
        {

            if (sonlandir)
                return;

            // Pauses 200 ms so that bytes arriving just after the event are read in this same
            // call.
            Thread.Sleep(200);

            if (portTestReceive.IsOpen)
            {
                // More than 500 unread bytes ends the session: the port is closed and nothing is
                // read.
                if (portTestReceive.BytesToRead > 500)
                {
                    Functions.showUserAlert("Okuma tamponu doluyor", "Simülatör Bağlantı Hatası", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    closePort();
                    return;
                }


                // Unlike the read check this does not return, but once closePort succeeds the
                // IsOpen conditions stop both read loops.
                if (portTestReceive.BytesToWrite > 500)
                {
                    Functions.showUserAlert("Yazma tamponu doluyor", "Simülatör Bağlantı Hatası", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    closePort();
                }

                donguNo++;

                if (waitingForProtocol == true)
                {
                    while (!sonlandir && portTestReceive.IsOpen && portTestReceive.BytesToRead != 0 && waitingForProtocol)
                    {
                        int b;

                        try
                        {
                            b = portTestReceive.ReadByte();
                            _gui._logger.SetLogText(b, Color.GreenYellow, LoggerId.simIn);
                        }
                        catch (Exception)
                        {
                            Functions.showUserAlert("Tampon düzgün okunamadı.", "Simülatör Bağlantı Hatası", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            // After a failed read the byte is handled as 0. That value is rejected
                            // as a start byte or panel number but is counted as one of the 14
                            // bytes.
                            b = 0;
                        }

                        _gui._logger.SetLogText("Protocol", Color.YellowGreen, LoggerId.simIn, true);

                        // A byte equal to the start value that arrives after the start byte
                        // matches neither branch and is skipped, so it is neither taken as a panel
                        // number nor counted among the 14 bytes.
                        if (receivedStartByte == false || b != Functions.getint("BaslangicByte"))
                        {
                            if (receivedStartByte == false)
                            {
                                if (b == Functions.getint("BaslangicByte"))
                                {
                                    _gui._logger.SetLogText("Received254", Color.YellowGreen, LoggerId.simIn, true);
                                    receivedStartByte = true;
                                }
                                else
                                {
                                    // A wrong first byte keeps the handshake waiting for the start
                                    // byte.
                                    _gui._logger.SetLogText("Yanlis Data, 254 gerek", Color.YellowGreen, LoggerId.simIn, true);
                                    waitingForProtocol = true;
                                    receivedStartByte = false;
                                    receivedPanelNo = false;
                                    received14Date = false;
                                }
                            }
                            else if (receivedPanelNo == false)
                            {
                                // Panel numbers from 1 to 99 are accepted; any other value
                                // restarts the handshake from the start byte.
                                if (b >= 1 && b < 100) //panel no
                                {
                                    receivedPanelNo = true;
                                    _gui._logger.SetLogText("PanelNo", Color.YellowGreen, LoggerId.simIn, true);
                                }
                                else
                                {
                                    _gui._logger.SetLogText("Yanlis Data, panel no gerek", Color.YellowGreen, LoggerId.simIn, true);
                                    waitingForProtocol = true;
                                    receivedStartByte = false;
                                    receivedPanelNo = false;
                                    received14Date = false;
                                }
                            }

                            else if (received14Date == false)
                            {
                                // Any byte value counts here; the 14th ends the handshake and
                                // sends later bytes to the packet branch.
                                noOfDateByteProcessed++;
                                if (noOfDateByteProcessed == 14)
                                {
                                    received14Date = true;
                                    waitingForProtocol = false;
                                    _gui._logger.SetLogText("Protocol Kabul Edildi", Color.YellowGreen, LoggerId.simIn, true);

                                    byte[] temp = new byte[1];
                                    temp[0] = 84; // response (T)
                                    portTestReceive.Write(temp, 0, 1);

                                    _gui._logger.SetLogText(temp[0], Color.Orange, LoggerId.simOut);
                                    _gui._logger.SetLogText("DateAccepted Confirmation", Color.Orange, LoggerId.simOut, true);
                                }
                            }
                        }
                    }
                }

                else
                {
                    _gui._logger.SetLogText("dongu:" + donguNo, Color.Violet, LoggerId.simIn, true);

                    byte[] temp = checksumResponse;

                    while (!sonlandir && portTestReceive.IsOpen)
                    {
                        int bufferByteNo;

                        try
                        {
                            // Checking BytesToRead first ends the loop without blocking once the
                            // buffer is empty.
                            if (portTestReceive.BytesToRead == 0)
                                break;
                            bufferByteNo = portTestReceive.ReadByte();
                        }
                        catch (Exception)
                        {
                            Functions.showUserAlert("Tampon düzgün okunamadı.", "Simülatör Bağlantı Hatası", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            bufferByteNo = 0;
                        }

                        // 253 opens a packet only when none is open; inside a packet the same
                        // value is handled by its position.
                        if (bufferByteNo == 253 && acceptPacket == false)
                        {
                            _gui._logger.SetLogText(bufferByteNo, Color.Blue, LoggerId.simIn);
                            _gui._logger.SetLogText("Start", Color.Blue, LoggerId.simIn, true);
                            acceptPacket = true;
                        }
                        else if (acceptPacket)
                        {
                            receivedBytesOfAStep++;
                            // With packetSize 8, bytes 1 to 8 after the marker are data, byte 9 is
                            // compared with the sum and byte 10 is the terminator.
                            if (receivedBytesOfAStep == Settings.packetSize + 1)
                            {
                                _gui._logger.SetLogText(bufferByteNo, Color.Blue, LoggerId.simIn);
                                _gui._logger.SetLogText("Received Check Sum", Color.Blue, LoggerId.simIn, true);
                                _gui._logger.SetLogText("Calculated Check Sum : " + calculatedCheckSum[0] + "\t", Color.Blue, LoggerId.simIn, true);

                                // A match answers D and clears the resend and error state; a
                                // mismatch answers E and marks the next packet as a resend.
                                if (calculatedCheckSum[0] == bufferByteNo)
                                {
                                    temp[0] = 68; // response (D)
                                    receivingResendData = false;
                                    errorCount = 0;

                                }
                                else
                                {
                                    temp[0] = 69; // response (E)
                                    receivingResendData = true;
                                    errorCount++;
                                    // The sixth consecutive mismatch returns to the handshake. The
                                    // E below is still sent, and with acceptPacket cleared the
                                    // terminator byte that follows is dropped.
                                    if (errorCount > 5)
                                        reset();
                                }

                                // Cleared here so that the next packet, including a resend, sums
                                // from zero.
                                calculatedCheckSum[0] = 0;
                                try
                                {
                                    portTestReceive.Write(temp, 0, 1);
                                }
                                catch (Exception)
                                {
                                    Functions.showUserAlert("Tampona düzgün yazılamadı.", "Simülatör Bağlantı Hatası", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                }
                                _gui._logger.SetLogText(temp[0], Color.Purple, LoggerId.simOut);
                                _gui._logger.SetLogText("Checksum Confirmation", Color.Purple, LoggerId.simOut, true);
                            }
                            else if (receivedBytesOfAStep == Settings.packetSize + 2) //terminate byte
                            {
                                _gui._logger.SetLogText(bufferByteNo, Color.Blue, LoggerId.simIn);
                                // 255 marks the last packet. After a D the session returns to the
                                // handshake; after an E the state is kept so the same packet can
                                // arrive again.
                                if (bufferByteNo == 255)
                                {
                                    _gui._logger.SetLogText("Termination Byte:LAST DATA", Color.Blue, LoggerId.simIn, true);
                                    if (temp[0] != 69)
                                        reset();
                                    else
                                        _gui._logger.SetLogText("Waiting For Same Data", Color.Red, LoggerId.simIn, true);
                                }
                                else if (bufferByteNo == Functions.getint("BaslangicByte"))
                                {
                                    // A terminator equal to the start value means more packets
                                    // follow; D and E differ here only in what is logged.
                                    _gui._logger.SetLogText("Termination Byte: CONTINUE", Color.Blue, LoggerId.simIn, true);
                                    if (temp[0] == 69)
                                        _gui._logger.SetLogText("Waiting For Same Data", Color.Red, LoggerId.simIn, true);
                                }
                                // Any terminator value, including one matching neither case,
                                // closes the packet so the next 253 starts a new one.
                                receivedBytesOfAStep = 0;
                                acceptPacket = false;
                            }
                            else
                            {
                                testByteReceived(bufferByteNo, receivingResendData);

                                if (receivingResendData == true)
                                    _gui._logger.SetLogText("Data Byte No : RESEND!", Color.Red, LoggerId.simIn, true);
                                else
                                    _gui._logger.SetLogText("Data Byte No : " + receivedTestByteNo, Color.Green, LoggerId.simIn, true);

                                // Adds the byte modulo 256: with a running sum of 200 and a byte
                                // of 100, (byte)300 stores 44.
                                calculatedCheckSum[0] = (byte)(calculatedCheckSum[0] + (byte)(bufferByteNo));
                                // Positions 1 and packetSize are only logged, as the packet's
                                // first and last data bytes.
                                if (receivedBytesOfAStep == 1)
                                {
                                    _gui._logger.SetLogText("Paket Basi", Color.Green, LoggerId.simIn, true);
                                }
                                if (receivedBytesOfAStep == Settings.packetSize)
                                {
                                    _gui._logger.SetLogText("Paket Sonu", Color.Green, LoggerId.simIn, true);
                                }
                            }
                        }
                    }
                }
            }
        }


    }
}
