// Stand-in for the meter device: IEC 60870-5-101 slave (unbalanced mode, FT1.2 frames) on the serial
// side (a pty opened as a plain file, raw mode set by socat), answering from the same device memory as
// the Modbus side. Link address = common address = device address; ASDUs with a 1-byte cause, 1-byte
// common address and 2-byte object address; the answers are Iec104Slave.Answer's.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace MeterSimulator
{
    public class Iec101Slave
    {
        private readonly Dictionary<byte, Device> devices;
        private readonly Dictionary<byte, Link> links = new Dictionary<byte, Link>();
        private FileStream serial;

        /// <summary>Per link address: queued class 1 data, last frame count bit, last answer.</summary>
        private class Link
        {
            public Queue<byte[]> Class1 = new Queue<byte[]>();
            public int Fcb;
            public byte[] Last;
        }

        public Iec101Slave(Dictionary<byte, Device> devices)
        {
            this.devices = devices;
        }

        public void Start(string path)
        {
            serial = new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
            Iec104Slave.Background(SerialLoop);
        }

        public void Stop()
        {
            serial.Dispose();
        }

        /// <summary>
        /// Frames with a bad checksum or shape are dropped unanswered, as are frames for a link
        /// address the map lacks.
        /// </summary>
        private void SerialLoop()
        {
            List<byte> buffer = new List<byte>();
            byte[] chunk = new byte[512];
            int n;
            while ((n = serial.Read(chunk, 0, chunk.Length)) > 0)
            {
                buffer.AddRange(chunk.Take(n));
                while (buffer.Count > 0 && buffer[0] != 0x10 && buffer[0] != 0x68)
                    buffer.RemoveAt(0);
                int length;
                while (buffer.Count >= 5 && buffer.Count >= (length = buffer[0] == 0x10 ? 5 : buffer[1] + 6))
                {
                    byte[] frame = buffer.Take(length).ToArray();
                    buffer.RemoveRange(0, length);
                    int body = frame[0] == 0x10 ? 1 : 4;
                    if ((frame[0] == 0x68 && (frame[2] != frame[1] || frame[3] != 0x68 || frame[1] < 2)) || frame[length - 1] != 0x16
                        || (byte)frame.Skip(body).Take(length - body - 2).Sum(b => (int)b) != frame[length - 2])
                    {
                        buffer.Clear();
                        break;
                    }
                    byte[] reply = Serve(frame[body], frame[body + 1], frame[0] == 0x68 ? frame.Skip(6).Take(length - 8).ToArray() : null);
                    if (reply != null)
                    {
                        serial.Write(reply, 0, reply.Length);
                        serial.Flush();
                    }
                }
            }
        }

        /// <summary>
        /// Primary functions: 0 reset of remote link (queues end of initialization), 9 request status
        /// of link, 3 user data (a command; its answers go to class 1), 10/11 request class 1/2 data
        /// (class 2 holds none). ACD is set while class 1 data waits; a frame with FCV=1 and an
        /// unchanged FCB gets the last answer again.
        /// </summary>
        private byte[] Serve(byte control, byte address, byte[] asdu)
        {
            Device device;
            if (!devices.TryGetValue(address, out device))
                return null;
            Link link;
            if (!links.TryGetValue(address, out link))
                links[address] = link = new Link();
            bool fcv = (control & 0x10) != 0;
            int fcb = control >> 5 & 1;
            if (fcv && fcb == link.Fcb && link.Last != null)
                return link.Last;
            int function = 15;
            byte[] data = null;
            switch (control & 0x0F)
            {
                case 0:
                    link.Class1.Clear();
                    link.Class1.Enqueue(new byte[] { 70, 1, 4, address, 0, 0, 0 });
                    link.Fcb = 0;
                    link.Last = null;
                    function = 0;
                    break;
                case 9:
                    function = 11;
                    break;
                case 3:
                    if (asdu == null || asdu.Length < 6)
                        return null;
                    List<byte> wide = new List<byte>(asdu);
                    wide.Insert(3, 0);
                    wide.Insert(5, 0);
                    wide.Insert(8, 0);
                    foreach (byte[] answer in Iec104Slave.Answer(device, wide.ToArray()))
                    {
                        List<byte> narrow = new List<byte>(answer);
                        narrow.RemoveAt(8);
                        narrow.RemoveAt(5);
                        narrow.RemoveAt(3);
                        link.Class1.Enqueue(narrow.ToArray());
                    }
                    function = 0;
                    break;
                case 10:
                    if (link.Class1.Count > 0)
                        data = link.Class1.Dequeue();
                    function = data != null ? 8 : 9;
                    break;
                case 11:
                    function = 9;
                    break;
            }
            byte c = (byte)(function | (link.Class1.Count > 0 ? 0x20 : 0));
            byte[] reply = data == null
                ? new byte[] { 0x10, c, address, (byte)(c + address), 0x16 }
                : new byte[] { 0x68, (byte)(data.Length + 2), (byte)(data.Length + 2), 0x68, c, address }
                    .Concat(data).Concat(new byte[] { (byte)(c + address + data.Sum(b => (int)b)), 0x16 }).ToArray();
            if (fcv)
            {
                link.Fcb = fcb;
                link.Last = reply;
            }
            return reply;
        }
    }
}
