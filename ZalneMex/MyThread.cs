using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net.Sockets;
using System.Windows.Forms;

namespace ZalneMex
{
    /// <summary>
    /// Sends a message to one panel over TCP, with the serial protocol's handshake: 5 x 0x55, 5 x 0xAA and the
    /// 18-byte startup, then after the panel's 'T' packets of 0xFD, 64 data bytes (0xFC pads), the checksum and
    /// 0xFE (more) or 0xFF (last); 'D' sends the next packet, 'E' the same one again. Its row (a label and a
    /// progress bar) shows how far it is; its log goes into the LogView.
    /// </summary>
    public class MyThread
    {
        /// <summary>Nothing sets it: messages go without a cipher.</summary>
        public static bool encrypted = false;
        /// <summary>The row the next MyThread takes; reset to 0 before a batch.</summary>
        public static int sira = 0;

        /// <summary>
        /// timeout is in milliseconds, for the connect and for each read.
        /// </summary>
        private const int packetSize = TransmitterLib.Settings.packetSize, timeout = 5000;
        private readonly string ip, name;
        private readonly int port, startupByte;
        private readonly LogView logView;
        private readonly List<byte> data;
        private readonly byte[] buffer18, programDATA;
        private readonly Label label;
        private readonly ProgressBar progressBar;

        /// <param name="nostart">As with Transmitter.send, the protocol always sends the startup.</param>
        public MyThread(string _ip, int _port, string _name, LogView _logView, List<byte> _data, byte[] _buffer18, bool nostart, byte[] _programDATA, int _startupByte)
        {
            ip = _ip;
            port = _port;
            name = _name;
            logView = _logView;
            // A copy, so the caller's list may change while this send runs.
            data = new List<byte>(_data);
            buffer18 = _buffer18;
            programDATA = _programDATA;
            startupByte = _startupByte;
            int row = sira++;
            label = new Label();
            label.Location = new Point(5, 5 + row * 30);
            label.Size = new Size(140, 20);
            label.Text = name + ":" + port;
            progressBar = new ProgressBar();
            progressBar.Location = new Point(150, 5 + row * 30);
            progressBar.Size = new Size(200, 20);
            // Packets needed, rounded up and never below 1. If packetSize is 64, 130 bytes give 3
            // and 0 bytes give 1.
            progressBar.Maximum = Math.Max(1, (data.Count + packetSize - 1) / packetSize);
        }

        public Label getLabel()
        {
            return label;
        }

        public ProgressBar getProgressBar()
        {
            return progressBar;
        }

        public void run()
        {
            bool ok = false;
            try
            {
                using (TcpClient client = new TcpClient())
                {
                    // A failed connect surfaces as an AggregateException from Wait;
                    // GetBaseException below reports the inner message.
                    if (!client.ConnectAsync(ip, port).Wait(timeout))
                        throw new TimeoutException("Bağlantı zaman aşımı");
                    NetworkStream stream = client.GetStream();
                    stream.ReadTimeout = timeout;
                    // A given startup block is used only if it is exactly 18 bytes; otherwise one
                    // is built from programDATA.
                    byte[] start = buffer18 != null && buffer18.Length == 18 ? buffer18 : TransmitterLib.Transmitter.buildStartupProtocol(programDATA, startupByte, 1);
                    List<byte> startup = new List<byte> { 0x55, 0x55, 0x55, 0x55, 0x55, 0xAA, 0xAA, 0xAA, 0xAA, 0xAA };
                    startup.AddRange(start);
                    stream.Write(startup.ToArray(), 0, startup.Count);
                    if (stream.ReadByte() != 'T')
                        throw new Exception("Protokol kabul edilmedi");
                    log("bağlandı", Color.Orange);

                    // Errors add up over the whole message, not per packet; the fifth answer other
                    // than 'D' ends the send.
                    int errors = 0;
                    // The sent == 0 term sends one packet even for no data: all 0xFC pads and the
                    // 0xFF end mark.
                    for (int sent = 0; sent < data.Count || sent == 0;)
                    {
                        byte[] packet = new byte[packetSize + 3];
                        packet[0] = 0xFD;
                        for (int i = 0; i < packetSize; i++)
                        {
                            packet[i + 1] = sent + i < data.Count ? data[sent + i] : (byte)0xFC;
                            // Byte addition wraps modulo 256, so 0xF0 + 0x20 leaves 0x10.
                            packet[packetSize + 1] += packet[i + 1];
                        }
                        packet[packetSize + 2] = (byte)(sent + packetSize >= data.Count ? 0xFF : 0xFE);
                        stream.Write(packet, 0, packet.Length);
                        // A -1 from a closed stream counts as an error like 'E', and the same
                        // packet goes again. A read past timeout throws instead.
                        int answer = stream.ReadByte();
                        if (answer == 'D')
                        {
                            sent += packetSize;
                            show(() => progressBar.Value = Math.Min(progressBar.Maximum, progressBar.Value + 1));
                        }
                        else if (++errors > 4)
                        {
                            throw new Exception("5 kez gönderim hatası");
                        }
                    }
                    ok = true;
                    log("gönderildi (" + data.Count + " byte)", Color.Green);
                }
            }
            catch (Exception ex)
            {
                log("hata: " + ex.GetBaseException().Message, Color.Red);
            }
            // Runs after success or failure, so the dialog counts every thread.
            show(() =>
            {
                label.ForeColor = ok ? Color.Green : Color.Red;
                TransmissionDialog dialog = label.FindForm() as TransmissionDialog;
                if (dialog != null)
                    dialog.panelEnded();
            });
        }

        private void log(string text, Color color)
        {
            if (logView != null)
                logView.SetLogText(name + " (" + ip + ":" + port + "): " + text + "\n", color);
        }

        /// <summary>Changes the row on the window's thread, or at once when it is on no window.</summary>
        private void show(Action change)
        {
            if (label.IsHandleCreated)
                label.BeginInvoke(change);
            else
                change();
        }
    }
}
