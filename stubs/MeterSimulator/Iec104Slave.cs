// Stand-in for the meter device: IEC 60870-5-104 slave on 127.0.0.1, answering from the same device
// memory as the Modbus side (common address = device address). Also holds the answers both IEC sides
// give (Answer, in the 104 ASDU layout; the 101 side converts).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace MeterSimulator
{
    public class Iec104Slave
    {
        /// <summary>The object address of the 48 parameter words (C_RD_NA_1).</summary>
        public const int ParameterObject = 25089;

        public int Port;

        private readonly Dictionary<byte, Device> devices;
        private TcpListener listener;

        public Iec104Slave(Dictionary<byte, Device> devices)
        {
            this.devices = devices;
        }

        public void Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Background(() =>
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    Background(() => Serve(client));
                }
            });
        }

        public void Stop()
        {
            listener.Stop();
        }

        public static void Background(ThreadStart run)
        {
            new Thread(() =>
            {
                try { run(); }
                catch (Exception) { }  // the link was closed
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// One connection: U frames (STARTDT/STOPDT/TESTFR act) are confirmed; I frames are answered
        /// once STARTDT is active, an I frame out of sequence closes the connection; an ASDU for a
        /// common address the map lacks gets no answer (only an S frame).
        /// </summary>
        private void Serve(TcpClient client)
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                int ns = 0, nr = 0;
                bool started = false;
                byte[] head, apdu;
                while ((head = Read(stream, 2)) != null && head[0] == 0x68 && head[1] >= 4 && (apdu = Read(stream, head[1])) != null)
                {
                    if ((apdu[0] & 3) == 3)
                    {
                        if ((apdu[0] & 0x14) != 0)
                            started = apdu[0] == 0x07;
                        if ((apdu[0] & 0x54) != 0)
                            Write(stream, new byte[] { (byte)((apdu[0] & 0xFC) << 1 | 3), 0, 0, 0 });
                        continue;
                    }
                    if ((apdu[0] & 1) != 0)
                        continue;
                    if ((apdu[0] >> 1 | apdu[1] << 7) != nr)
                        break;
                    nr = (nr + 1) & 0x7FFF;
                    Device device;
                    byte[] asdu = apdu.Skip(4).ToArray();
                    List<byte[]> answers = started && asdu.Length >= 9 && asdu[5] == 0 && devices.TryGetValue(asdu[4], out device)
                        ? Answer(device, asdu) : new List<byte[]>();
                    foreach (byte[] answer in answers)
                    {
                        Write(stream, new byte[] { (byte)(ns << 1), (byte)(ns >> 7), (byte)(nr << 1), (byte)(nr >> 7) }.Concat(answer).ToArray());
                        ns = (ns + 1) & 0x7FFF;
                    }
                    if (answers.Count == 0)
                        Write(stream, new byte[] { 1, 0, (byte)(nr << 1), (byte)(nr >> 7) });
                }
            }
        }

        private static void Write(Stream stream, byte[] apdu)
        {
            byte[] frame = new byte[] { 0x68, (byte)apdu.Length }.Concat(apdu).ToArray();
            stream.Write(frame, 0, frame.Length);
        }

        private static byte[] Read(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            for (int offset = 0, n; offset < count; offset += n)
                if ((n = stream.Read(buffer, offset, count - offset)) <= 0)
                    return null;
            return buffer;
        }

        /// <summary>
        /// The device's answers to one command ASDU (type, VSQ, cause, originator, common address 2,
        /// object address 3, ...):
        /// C_IC_NA_1 (100): activation confirmation; single points M_SP_NA_1 at objects 1-32 = DI
        /// (registers 102-103 bits 0-15), 33-64 = DO (registers 100-101); short floats M_ME_NC_1 at
        /// objects 4001H.. = the measured values (float i at register 06 + 2i, high word first, as
        /// far as the map defines them); activation termination.
        /// C_RD_NA_1 (102) of object 25089: 48 scaled values M_ME_NB_1 = registers 940-94F, 960-97F;
        /// other objects or undefined registers: negative confirmation, cause 47.
        /// Other types: negative confirmation, cause 44.
        /// </summary>
        public static List<byte[]> Answer(Device device, byte[] a)
        {
            List<byte[]> answers = new List<byte[]>();
            int ioa = a[6] | a[7] << 8 | a[8] << 16;
            lock (device)
            {
                Dictionary<int, ushort> r = device.Registers;
                if (a[0] == 100)
                {
                    answers.Add(Mirror(a, 7));
                    if (Enumerable.Range(0x100, 4).All(r.ContainsKey))
                        answers.Add(Block(a, 1, 20, 1, Enumerable.Range(0, 64).Select(p =>
                            (byte)(r[(p < 32 ? 0x102 : 0x100) + p % 32 / 16] >> (p % 16) & 1)).ToList()));
                    int floats = Enumerable.Range(0, 36).TakeWhile(i => r.ContainsKey(6 + 2 * i) && r.ContainsKey(7 + 2 * i)).Count();
                    if (floats > 0)
                        answers.Add(Block(a, 13, 20, 0x4001, Enumerable.Range(0, floats).SelectMany(i => new byte[] {
                            (byte)r[7 + 2 * i], (byte)(r[7 + 2 * i] >> 8), (byte)r[6 + 2 * i], (byte)(r[6 + 2 * i] >> 8), 0 }).ToList()));
                    answers.Add(Mirror(a, 10));
                }
                else if (a[0] == 102)
                {
                    int[] words = Enumerable.Range(0, 48).Select(k => k < 16 ? 0x940 + k : 0x960 + k - 16).ToArray();
                    if (ioa == ParameterObject && words.All(r.ContainsKey))
                        answers.Add(Block(a, 11, 5, ioa, words.SelectMany(w => new byte[] { (byte)r[w], (byte)(r[w] >> 8), 0 }).ToList()));
                    else
                        answers.Add(Mirror(a, 0x40 | 47));
                }
                else
                    answers.Add(Mirror(a, 0x40 | 44));
            }
            return answers;
        }

        private static byte[] Mirror(byte[] a, int cause)
        {
            byte[] m = (byte[])a.Clone();
            m[2] = (byte)cause;
            return m;
        }

        /// <summary>A sequence (SQ=1) of elements of one type from object ioa.</summary>
        private static byte[] Block(byte[] a, byte type, int cause, int ioa, List<byte> elements)
        {
            int size = type == 1 ? 1 : (type == 11 ? 3 : 5);
            return new byte[] { type, (byte)(0x80 | elements.Count / size), (byte)cause, 0, a[4], a[5], (byte)ioa, (byte)(ioa >> 8), (byte)(ioa >> 16) }
                .Concat(elements).ToArray();
        }
    }
}
