// Stand-in panel (a device): plays an LED sign panel on a serial device path, for trying and testing the
// program's sending without the hardware. It answers the startup protocol with 'T', each packet with 'D'
// ('E' on a wrong checksum), ends a message at the 0xFF terminator and prints its data bytes. Given a port
// number, it is a network panel: the same protocol over TCP on 127.0.0.1 at that port, and on UDP port 65535
// it answers a discovery datagram with "kayanyazi/<its TCP port>/".
//   mono PanelStandIn.exe /dev/ttyS80      prints "DATA <panel no>: <byte> <byte> ..." for each message
//   mono PanelStandIn.exe 47001
// Under Mono a pseudo-terminal opens only with stubs/serial/run.sh's preload, as for the program itself.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace PanelStandIn
{
    public static class Program
    {
        const int startupByte = 0xFE, packetStart = 0xFD, lastPacket = 0xFF, padding = 0xFC, packetSize = 64;

        public static void Main(string[] args)
        {
            int tcpPort;
            if (int.TryParse(args[0], out tcpPort))
            {
                serveNetwork(tcpPort);
                return;
            }
            using (SerialPort device = new SerialPort(args[0], 9600, Parity.None, 8, StopBits.One))
            {
                device.Open();
                device.DiscardInBuffer();
                Console.WriteLine("READY " + args[0]);
                serve(device.BaseStream);
            }
        }

        static void serveNetwork(int tcpPort)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, tcpPort);
            listener.Start();
            UdpClient discovery = new UdpClient();
            discovery.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            discovery.Client.Bind(new IPEndPoint(IPAddress.Loopback, 65535));
            new Thread(() =>
            {
                while (true)
                {
                    IPEndPoint sender = new IPEndPoint(IPAddress.Any, 0);
                    discovery.Receive(ref sender);
                    byte[] reply = Encoding.ASCII.GetBytes("kayanyazi/" + tcpPort + "/");
                    discovery.Send(reply, reply.Length, sender);
                }
            }) { IsBackground = true }.Start();
            Console.WriteLine("READY " + tcpPort);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() =>
                {
                    using (client)
                        serve(client.GetStream());
                }) { IsBackground = true }.Start();
            }
        }

        static int next(Stream s)
        {
            int b = s.ReadByte();
            if (b < 0)
                throw new EndOfStreamException();
            return b;
        }

        static void answer(Stream s, char c)
        {
            s.WriteByte((byte)c);
            s.Flush();
        }

        /// <summary>Serves messages on the stream until it ends. A start byte outside a packet begins a new message.</summary>
        static void serve(Stream s)
        {
            try
            {
                int panelNo = -1;
                List<byte> data = new List<byte>();
                while (true)
                {
                    int b = next(s);
                    if (b == startupByte)
                    {
                        panelNo = readStartup(s);
                        data.Clear();
                        answer(s, 'T');
                    }
                    else if (b == packetStart && panelNo >= 0)
                    {
                        byte[] packet = new byte[packetSize];
                        byte sum = 0;
                        for (int i = 0; i < packetSize; i++)
                        {
                            packet[i] = (byte)next(s);
                            sum += packet[i];
                        }
                        bool good = next(s) == sum;
                        answer(s, good ? 'D' : 'E');
                        if (next(s) == lastPacket && good)
                        {
                            data.AddRange(packet);
                            while (data.Count > 0 && data[data.Count - 1] == padding)
                                data.RemoveAt(data.Count - 1);
                            Console.WriteLine("DATA " + panelNo + ": " + string.Join(" ", data));
                            panelNo = -1;
                        }
                        else if (good)
                        {
                            data.AddRange(packet);
                        }
                    }
                }
            }
            catch (Exception e) when (e is EndOfStreamException || e is IOException)
            {
            }
        }

        /// <summary>Reads the rest of the start bytes, the panel number and the 14 date bytes.</summary>
        static int readStartup(Stream s)
        {
            int b;
            while ((b = next(s)) == startupByte)
            {
            }
            for (int i = 0; i < 14; i++)
                next(s);
            return b;
        }
    }
}
