// Stand-in for the meter device: a Modbus slave serving the devices of a map file, RTU on the
// serial side (a pty opened as a plain file, raw mode set by socat) and Modbus TCP on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace MeterSimulator
{
    public class Simulator
    {
        public Dictionary<byte, Device> Devices;
        /// <summary>Spoils the CRC of the next RTU reply (for the link layer's error path).</summary>
        public bool CorruptNextReply;
        public int TcpPort;

        private FileStream serial;
        private TcpListener listener;

        public Simulator(string mapText)
        {
            Devices = Device.Load(mapText);
        }

        public static int Main(string[] args)
        {
            string map = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dinrail.map"), pty = null, iec101 = null;
            int port = -1, iec104 = -1;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--map")
                    map = args[i + 1];
                else if (args[i] == "--serial")
                    pty = args[i + 1];
                else if (args[i] == "--tcp")
                    port = int.Parse(args[i + 1]);
                else if (args[i] == "--iec101")
                    iec101 = args[i + 1];
                else if (args[i] == "--iec104")
                    iec104 = int.Parse(args[i + 1]);
            }
            if (args.Length % 2 != 0 || (pty == null && port < 0 && iec101 == null && iec104 < 0))
            {
                Console.Error.WriteLine("usage: mono MeterSimulator.exe --map FILE [--serial /path/to/pty] [--tcp PORT] [--iec101 /path/to/pty] [--iec104 PORT]");
                return 2;
            }
            Simulator sim = new Simulator(File.ReadAllText(map));
            Console.WriteLine("map " + map + ": device address(es) " + string.Join(", ", sim.Devices.Keys));
            if (pty != null)
            {
                sim.StartSerial(pty);
                Console.WriteLine("Modbus RTU on " + pty);
            }
            if (port >= 0)
            {
                sim.StartTcp(port);
                Console.WriteLine("Modbus TCP on 127.0.0.1:" + sim.TcpPort);
            }
            if (iec101 != null)
            {
                new Iec101Slave(sim.Devices).Start(iec101);
                Console.WriteLine("IEC 101 on " + iec101);
            }
            if (iec104 >= 0)
            {
                Iec104Slave slave = new Iec104Slave(sim.Devices);
                slave.Start(iec104);
                Console.WriteLine("IEC 104 on 127.0.0.1:" + slave.Port);
            }
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        /// <summary>
        /// Unit 0 goes to the first device and is answered only for the 0E frames (sent to address
        /// 00 by the program); a unit the map lacks gets no answer.
        /// </summary>
        public byte[] Serve(byte unit, byte[] pdu)
        {
            Device device;
            if (unit == 0)
                device = Devices.Values.First();
            else if (!Devices.TryGetValue(unit, out device))
                return null;
            byte[] reply = device.Handle(pdu);
            // Under Modbus RTU, unit 0 is a broadcast that every slave carries out and none
            // answers. Here only the first device carries it out, and a 0E request to unit 0 does
            // get a reply.
            return (unit == 0 && pdu[0] != 0x0E) ? null : reply;
        }

        public void StartSerial(string path)
        {
            serial = new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
            Background(SerialLoop);
        }

        public void StartTcp(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            TcpPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            Background(AcceptLoop);
        }

        public void Stop()
        {
            if (listener != null)
                listener.Stop();
            if (serial != null)
                serial.Dispose();
        }

        private static void Background(ThreadStart run)
        {
            new Thread(() =>
            {
                try { run(); }
                catch (Exception) { }  // the link was closed
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// RTU: the frame length follows from the function code; for other codes (08, custom
        /// data) the frame ends where a CRC matches. Frames with a bad CRC are dropped unanswered.
        /// </summary>
        private void SerialLoop()
        {
            List<byte> buffer = new List<byte>();
            byte[] chunk = new byte[512];
            int n;
            while ((n = serial.Read(chunk, 0, chunk.Length)) > 0)
            {
                buffer.AddRange(chunk.Take(n));
                int length;
                while ((length = FrameLength(buffer)) > 0 && buffer.Count >= length)
                {
                    byte[] frame = buffer.Take(length).ToArray();
                    buffer.RemoveRange(0, length);
                    if (Crc(frame, length - 2) != (frame[length - 2] | frame[length - 1] << 8))
                    {
                        buffer.Clear();
                        break;
                    }
                    byte[] pdu = Serve(frame[0], frame.Skip(1).Take(length - 3).ToArray());
                    if (pdu == null)
                        continue;
                    byte[] reply = new byte[pdu.Length + 3];
                    reply[0] = frame[0];
                    pdu.CopyTo(reply, 1);
                    ushort crc = (ushort)(Crc(reply, reply.Length - 2) ^ (CorruptNextReply ? 1 : 0));
                    CorruptNextReply = false;
                    reply[reply.Length - 2] = (byte)crc;
                    reply[reply.Length - 1] = (byte)(crc >> 8);
                    serial.Write(reply, 0, reply.Length);
                    serial.Flush();
                }
                if (buffer.Count > 300)
                    buffer.Clear();
            }
        }

        private static int FrameLength(List<byte> b)
        {
            if (b.Count < 3)
                return 0;
            switch (b[1])
            {
                case 1: case 2: case 3: case 4: case 5: case 6:
                    return 8;
                case 15: case 16:
                    return b.Count < 7 ? 0 : 9 + b[6];
                case 20:
                    return 5 + b[2];
                case 0x0E:
                    return 14;
                default:
                    byte[] a = b.ToArray();
                    for (int i = 4; i <= a.Length; i++)
                        if (Crc(a, i - 2) == (a[i - 2] | a[i - 1] << 8))
                            return i;
                    return 0;
            }
        }

        private void AcceptLoop()
        {
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                Background(() => TcpLoop(client));
            }
        }

        /// <summary>
        /// Modbus TCP: MBAP header (transaction id, protocol 0, length, unit id), answered with the
        /// same transaction id.
        /// </summary>
        private void TcpLoop(TcpClient client)
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                byte[] head;
                while ((head = ReadFull(stream, 7)) != null)
                {
                    byte[] pdu = ReadFull(stream, (head[4] << 8 | head[5]) - 1);
                    if (pdu == null)
                        break;
                    byte[] reply = Serve(head[6], pdu);
                    if (reply == null)
                        continue;
                    byte[] frame = head.Take(4).Concat(new[] { (byte)((reply.Length + 1) >> 8), (byte)(reply.Length + 1), head[6] }).Concat(reply).ToArray();
                    stream.Write(frame, 0, frame.Length);
                }
            }
        }

        private static byte[] ReadFull(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            for (int offset = 0, n; offset < count; offset += n)
                if ((n = stream.Read(buffer, offset, count - offset)) <= 0)
                    return null;
            return buffer;
        }

        public static ushort Crc(byte[] data, int count)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < count; i++)
            {
                crc ^= data[i];
                for (int j = 0; j < 8; j++)
                    crc = (ushort)((crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1);
            }
            return crc;
        }
    }
}
