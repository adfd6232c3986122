/*
 * Drives TransmitterGUI over two linked serial ports. The GUI sends on pcPort, while each test
 * reads and answers on panelPort, either with its own SerialPort or through the GUI's simulator.
 * The nested App is the listener the GUI calls back: sendDATA hands the transmitter a copy of the
 * message and starts the send, and sendComplete counts finished sends. Each test first builds the
 * GUI with rig, then clicks SendButton. It then checks the bytes seen at the far end, the answers
 * traded, the log boxes and whether the port is closed afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using TransmitterLib;
using Utils;
using Xunit;

namespace MidApp.Tests
{
    /// <summary>Serial sending over the stand-in cable (stubs/serial/run.sh: /dev/ttyS80 linked to /dev/ttyS81).</summary>
    public class SerialTests
    {
        /// <summary>
        /// pcPort is the GUI's side; panelPort is the far end, read by openPeer and chosen as the
        /// simulator's test port.
        /// </summary>
        const string pcPort = "/dev/ttyS80", panelPort = "/dev/ttyS81";

        /// <summary>Plays the main window: sends the given bytes when asked.</summary>
        class App : iComTransmitterListener
        {
            public TransmitterGUI gui;
            public List<byte> message;
            /// <summary>
            /// sendRequests counts calls to sendDATA, so a test can show the GUI never asked for
            /// data; completed counts sendComplete calls.
            /// </summary>
            public int sendRequests, completed;
            /// <summary>
            /// When true, send is told to skip the startup, and only the data bytes go out.
            /// </summary>
            public bool nostart;
            public void sendDATA()
            {
                sendRequests++;
                // The transmitter gets its own list, so app.message stays intact for comparing
                // with what arrives.
                gui._transmitter.byteListToSend = new List<byte>(message);
                gui._transmitter.send(message.Count, nostart, Functions.getint("BaslangicByte"));
            }
            public void sendComplete() { completed++; }
        }

        static App rig(int messageLength)
        {
            // Message byte i is i*7 cut to a byte. For example, i=37 gives 259, stored as 3, so
            // each position carries a distinct pattern.
            App app = new App { gui = new TransmitterGUI(), message = Enumerable.Range(0, messageLength).Select(i => (byte)(i * 7)).ToList() };
            Form f = new Form();
            f.Controls.Add(app.gui);
            f.Show();
            app.gui.prepare(app);
            // Selecting the port must succeed and read back the same name; otherwise every later
            // check would run against a different port.
            Assert.True(app.gui.setPortExternally(pcPort));
            Assert.Equal(pcPort, app.gui.getSelectedCom());
            return app;
        }

        static Control find(Control root, string name) { return root.Controls.Find(name, true)[0]; }

        static SerialPort openPeer()
        {
            SerialPort peer = new SerialPort(panelPort, 9600) { ReadTimeout = 5000 };
            peer.Open();
            // Drops bytes left over from earlier use, so reads start at this test's first byte.
            peer.DiscardInBuffer();
            return peer;
        }

        static byte[] read(SerialPort peer, int count)
        {
            byte[] b = new byte[count];
            for (int i = 0; i < count; i++)
                b[i] = (byte)peer.ReadByte();
            return b;
        }

        /// <summary>First "Stay Connected" fails (the simulator has no port yet): that must not close the next send.</summary>
        [Fact]
        public void MessageOfSeveralPacketsReachesTheSimulatorEveryPacketAnswered()
        {
            App app = rig(150);
            app.gui._logger.isTest.Checked = true;
            // Exactly one alert with this text must appear, and the checkbox stays off because
            // nothing is open on the far port yet.
            Assert.Equal(new[] { "Seri Port Açılamadı : -" }, Priv.DismissingAlerts(() => app.gui.setStayConnectedExternally(true)));
            Assert.False(app.gui.checkBoxAllwaysOpen.Checked);
            Assert.Contains(panelPort, app.gui._logger.TestComSelectionComboBox.Items.Cast<object>());
            app.gui.setSelectedTestCom(panelPort);
            Assert.Equal(panelPort, app.gui.getSelectedTestCom());

            Priv.Click(app.gui, "SendButton");
            // Waits up to 20000 ms for one completed send and for the button to be enabled again.
            Assert.True(Priv.Pump(() => app.completed == 1 && find(app.gui, "SendButton").Enabled, 20000));

            // Pumping 500 ms with a condition that is never true just lets pending log lines
            // arrive.
            Priv.Pump(() => false, 500);
            string pcIn = app.gui._logger.getLogTextBox(LoggerId.pcIn).Text, simIn = app.gui._logger.getLogTextBox(LoggerId.simIn).Text;
            Assert.Contains("Protocol kabul geldi", pcIn);
            // 150 bytes at 64 per packet make three packets of 64, 64 and 22 bytes. The counts
            // expect two lines with this text and one line with the next.
            Assert.Equal(2, pcIn.Split('\n').Count(l => l.Contains("CheckSum dogru alindi, Yeni data")));
            Assert.Single(pcIn.Split('\n'), l => l.Contains("SON PAKET"));
            Assert.Contains("Termination Byte:LAST DATA", simIn);
            Assert.DoesNotContain("RESEND", simIn);
            Assert.Contains("Data", app.gui._logger.getLogTextBox(LoggerId.pcOut).Text);
            // With stay-connected left off, the port is closed after the send.
            Assert.False(app.gui._transmitter.isPortOpen());

            // A packet answered 'E' whose end byte comes on its own: the simulator waits for the same packet again
            Assert.True(app.gui._simTransmitter.openPort());
            using (SerialPort pc = new SerialPort(pcPort, 9600) { ReadTimeout = 5000 })
            {
                pc.Open();
                // Data bytes 1 to 64 are zero except byte 1, so their sum is 9. Index 65 holds the
                // checksum, and this packet has no end byte.
                byte[] startup = Transmitter.buildStartupProtocol(null, 254, 1), packet = new byte[66];
                pc.Write(startup, 0, startup.Length);
                Assert.Equal((int)'T', pc.ReadByte());
                packet[0] = 0xFD;
                packet[1] = 9;
                // A checksum of 8 does not match the sum 9, so the simulator answers 'E'.
                packet[65] = 8;
                pc.Write(packet, 0, packet.Length);
                Assert.Equal((int)'E', pc.ReadByte());
                // The end byte arrives on its own, after the 'E'.
                pc.Write(new byte[] { 0xFF }, 0, 1);
                Priv.Pump(() => false, 500);
                // The checksum now matches the sum 9, and the same packet is answered 'D'.
                packet[65] = 9;
                pc.Write(packet, 0, packet.Length);
                Assert.Equal((int)'D', pc.ReadByte());
            }
            app.gui.ClosePorts();
        }

        [Fact]
        public void WithoutProtocolTheStartupDataAndEndByteGoOutWithNoAnswerAwaited()
        {
            App app = rig(10);
            app.gui.setNoProtocol(true);
            using (SerialPort peer = openPeer())
            {
                Priv.Click(app.gui, "SendButton");
                Assert.Equal(1, app.completed);
                // The 29 bytes are 18 startup bytes, then the 10 data bytes at offsets 18 to 27,
                // then the end byte 0xFF at 28.
                byte[] got = read(peer, 18 + 10 + 1);
                Assert.Equal(new byte[] { 254, 254, 254, 1 }, got.Take(4));
                Assert.Equal(app.message, got.Skip(18).Take(10));
                Assert.Equal(0xFF, got[28]);

                // without the start: the data alone
                app.nostart = true;
                Priv.Click(app.gui, "SendButton");
                Assert.Equal(app.message, read(peer, 10));
                // Nothing more may arrive, not even an end byte, once the data has been read.
                Priv.Pump(() => false, 300);
                Assert.Equal(0, peer.BytesToRead);
            }
            Assert.True(Priv.Pump(() => !app.gui._transmitter.isPortOpen()));
        }

        [Fact]
        public void PacketAnsweredWithErrorIsSentAgain()
        {
            App app = rig(40);
            using (SerialPort peer = openPeer())
            {
                Priv.Click(app.gui, "SendButton");
                // With the protocol the startup is 28 bytes: five 0x55 and five 0xAA come ahead of
                // the 18 bytes sent without it.
                byte[] startup = read(peer, 28);
                Assert.Equal(new byte[] { 0x55, 0x55, 0x55, 0x55, 0x55, 0xAA, 0xAA, 0xAA, 0xAA, 0xAA, 254, 254, 254, 1 }, startup.Take(14));
                // 'T' accepts the startup, and the GUI then sends the first packet.
                peer.Write("T");
                // The 67 bytes are 0xFD, 64 data bytes, the checksum, and the 0xFF end byte.
                byte[] first = read(peer, 67);
                Assert.Equal(0xFD, first[0]);
                Assert.Equal(app.message, first.Skip(1).Take(40));
                // The checksum is the sum of the 64 data bytes kept to its low 8 bits, since the
                // cast to byte drops the carry.
                Assert.Equal((byte)first.Skip(1).Take(64).Sum(b => b), first[65]);
                Assert.Equal(0xFF, first[66]);
                peer.Write("E");
                // 'E' makes the GUI send the identical 67 bytes again.
                Assert.Equal(first, read(peer, 67));
                peer.Write("D");
                Assert.True(Priv.Pump(() => app.completed == 1));
            }
            Assert.Contains("!!!RESEND!!!", app.gui._logger.getLogTextBox(LoggerId.pcOut).Text);
        }

        [Fact]
        public void PanelNumberOutsideOneTo254IsRefusedBeforeAnyPortOpens()
        {
            App app = rig(10);
            // 255 is above the range, 0 is below it, and x is not a number.
            foreach (string no in new[] { "255", "0", "x" })
            {
                ((TextBox)find(app.gui, "panelNoTextBox")).Text = no;
                Assert.Equal(new[] { "Panel Number Error" }, Priv.DismissingAlerts(() => Priv.Click(app.gui, "SendButton")));
                Assert.False(app.gui._transmitter.isPortOpen());
            }
            // Zero requests shows the number is refused before the listener is asked for data.
            Assert.Equal(0, app.sendRequests);
        }

        [Fact]
        public void FindPortAnswersThePortWhereThePanelAnswersAndNoneElsewhere()
        {
            App app = rig(10);
            ComboBox ports = new ComboBox();
            // The item pairs a display name with the port path, and detectPort returns the item
            // itself.
            ports.Items.Add(new KeyValuePair<string, string>("ttyS80", pcPort));

            // While the StandIn on panelPort exists, detectPort returns the listed item; after it
            // is disposed, the same call returns null.
            using (new StandIn(panelPort))
                Assert.Equal(ports.Items[0], app.gui._transmitter.detectPort(ports.Items));
            Assert.Null(app.gui._transmitter.detectPort(ports.Items));
        }
    }
}
