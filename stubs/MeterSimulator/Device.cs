// Stand-in for the meter device: the memory of one simulated meter (registers, coils, discrete
// inputs, file records) loaded from a map file, and the Modbus slave that serves it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace MeterSimulator
{
    /// <summary>
    /// One meter at one device address. Holding and input registers are one space (FC03 and FC04
    /// read the same words, FC16 writes them); only addresses the map defines exist, others answer
    /// exception 02.
    /// </summary>
    public class Device
    {
        public byte Address;
        public Dictionary<int, ushort> Registers = new Dictionary<int, ushort>();
        public Dictionary<int, bool> Coils = new Dictionary<int, bool>();
        public Dictionary<int, bool> Inputs = new Dictionary<int, bool>();
        /// <summary>File number -> (record number -> register) for FC20.</summary>
        public Dictionary<int, Dictionary<int, ushort>> Files = new Dictionary<int, Dictionary<int, ushort>>();
        /// <summary>First of the registers the set-clock frame writes (yy MM dd hh mm ss dow), -1 if none.</summary>
        public int Clock = -1;
        /// <summary>{start, count} register ranges the energy-zero frame clears.</summary>
        public List<int[]> Energy = new List<int[]>();

        private Dictionary<int, ushort> factory;

        public Device(byte address)
        {
            Address = address;
        }

        /// <summary>
        /// Parses a map (see dinrail.map for the syntax) into the devices it declares.
        /// </summary>
        public static Dictionary<byte, Device> Load(string mapText)
        {
            Dictionary<byte, Device> devices = new Dictionary<byte, Device>();
            Device device = null;
            string[] lines = mapText.Split('\n');
            for (int n = 0; n < lines.Length; n++)
            {
                string line = lines[n].Split('#')[0].Trim();
                if (line == "")
                    continue;
                try
                {
                    string[] sides = line.Split(new[] { '=' }, 2);
                    string[] head = sides[0].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    string value = sides.Length > 1 ? sides[1].Trim() : "";
                    if (head[0] == "address")
                    {
                        device = new Device(byte.Parse(head[1]));
                        devices[device.Address] = device;
                        continue;
                    }
                    if (device == null)
                        devices[1] = device = new Device(1);
                    device.Set(head, value);
                }
                catch (Exception ex)
                {
                    throw new FormatException("map line " + (n + 1) + ": " + lines[n].Trim() + " (" + ex.Message + ")");
                }
            }
            foreach (Device d in devices.Values)
                d.factory = new Dictionary<int, ushort>(d.Registers);
            return devices;
        }

        private void Set(string[] head, string value)
        {
            int address = head.Length > 1 ? Convert.ToInt32(head[1], 16) : 0;
            switch (head[0])
            {
                case "reg":
                    foreach (int v in Numbers(value))
                        Registers[address++] = (ushort)v;
                    break;
                case "long":
                    foreach (int v in Numbers(value))
                    {
                        Registers[address++] = (ushort)(v >> 16);
                        Registers[address++] = (ushort)v;
                    }
                    break;
                case "float":
                    foreach (string s in value.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        byte[] b = BitConverter.GetBytes(float.Parse(s, CultureInfo.InvariantCulture));
                        Registers[address++] = (ushort)(b[3] << 8 | b[2]);
                        Registers[address++] = (ushort)(b[1] << 8 | b[0]);
                    }
                    break;
                case "text":
                    byte[] text = Encoding.ASCII.GetBytes(value);
                    for (int i = 0; i < text.Length; i += 2)
                        Registers[address++] = (ushort)(text[i] << 8 | (i + 1 < text.Length ? text[i + 1] : 0));
                    break;
                case "coil":
                case "input":
                    Dictionary<int, bool> bits = head[0] == "coil" ? Coils : Inputs;
                    foreach (int v in Numbers(value))
                        bits[address++] = v != 0;
                    break;
                case "file":
                    int file = int.Parse(head[1]);
                    int record = int.Parse(head[2]);
                    if (!Files.ContainsKey(file))
                        Files[file] = new Dictionary<int, ushort>();
                    foreach (int v in Numbers(value))
                        Files[file][record++] = (ushort)v;
                    break;
                case "clock":
                    Clock = address;
                    break;
                case "energy":
                    Energy.Add(new[] { address, int.Parse(head[2]) });
                    break;
                default:
                    throw new FormatException("unknown directive " + head[0]);
            }
        }

        /// <summary>
        /// Decimal or 0x values, each optionally repeated as value*count.
        /// </summary>
        private static IEnumerable<int> Numbers(string text)
        {
            foreach (string token in text.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] part = token.Split('*');
                int v = part[0].StartsWith("0x") ? Convert.ToInt32(part[0].Substring(2), 16) : int.Parse(part[0]);
                for (int i = part.Length > 1 ? int.Parse(part[1]) : 1; i > 0; i--)
                    yield return v;
            }
        }

        /// <summary>
        /// Serves one request PDU (function code first) and returns the reply PDU.
        /// </summary>
        public byte[] Handle(byte[] pdu)
        {
            lock (this)
            {
                byte fc = pdu[0];
                int start = pdu.Length >= 5 ? Word(pdu, 1) : 0;
                int count = pdu.Length >= 5 ? Word(pdu, 3) : 0;
                switch (fc)
                {
                    case 1:
                    case 2:
                        Dictionary<int, bool> bits = fc == 1 ? Coils : Inputs;
                        if (!Defined(bits.ContainsKey, start, count))
                            return Error(fc, 2);
                        byte[] packed = new byte[2 + (count + 7) / 8];
                        packed[0] = fc;
                        packed[1] = (byte)(packed.Length - 2);
                        for (int i = 0; i < count; i++)
                            if (bits[start + i])
                                packed[2 + i / 8] |= (byte)(1 << (i % 8));
                        return packed;
                    case 3:
                    case 4:
                        // Read quantities are not checked against the Modbus limits here (1-125
                        // registers, and 1-2000 bits for functions 01 and 02), where the Modbus
                        // specification answers exception 03. In this stub a count of 0 fails the
                        // definition check and gets exception 02 instead.
                        if (!Defined(Registers.ContainsKey, start, count))
                            return Error(fc, 2);
                        return Words(new[] { fc, (byte)(count * 2) }, Enumerable.Range(start, count).Select(a => Registers[a]));
                    case 5:
                        if (!Coils.ContainsKey(start))
                            return Error(fc, 2);
                        // Any value other than FF00 switches the coil off in this stub, whereas
                        // the Modbus specification allows only FF00 (on) and 0000 (off) for
                        // function 05 and answers other values with exception 03.
                        Coils[start] = count == 0xFF00;
                        return pdu;
                    case 16:
                        // The byte count at pdu[5] is ignored here. Under the Modbus
                        // specification, a function 16 request whose byte count is not twice the
                        // quantity, or whose quantity lies outside 1-123, gets exception 03.
                        if (!Defined(Registers.ContainsKey, start, count) || pdu.Length < 6 + count * 2)
                            return Error(fc, 2);
                        for (int i = 0; i < count; i++)
                            Registers[start + i] = (ushort)Word(pdu, 6 + i * 2);
                        return pdu.Take(5).ToArray();
                    case 20:
                        return ReadFile(pdu);
                    case 8:
                        // Diagnostics, sub-function 0000 (return query data): the test-connection frame.
                        return start == 0 ? pdu : Error(fc, 1);
                    case 0x0E:
                        return Command(pdu);
                    default:
                        return Error(fc, 1);
                }
            }
        }

        private byte[] ReadFile(byte[] pdu)
        {
            List<byte> body = new List<byte> { 20, 0 };
            for (int i = 2; i + 7 <= pdu.Length && i < 2 + pdu[1]; i += 7)
            {
                int file = Word(pdu, i + 1), record = Word(pdu, i + 3), length = Word(pdu, i + 5);
                if (pdu[i] != 6 || !Files.ContainsKey(file) || !Defined(Files[file].ContainsKey, record, length))
                    return Error(20, 2);
                body.Add((byte)(1 + length * 2));
                body.Add(6);
                body.AddRange(Words(new byte[0], Enumerable.Range(record, length).Select(r => Files[file][r])));
            }
            body[1] = (byte)(body.Count - 2);
            return body.ToArray();
        }

        /// <summary>
        /// The caller-built 0E frames: 0E, operation, sub-code, 8 data bytes. Answered with an echo;
        /// A3 sets the clock registers, A5 0F restores the map's values, A7 78 clears the energy
        /// ranges; the calibration steps (AA, 55, A0 ..) change nothing the map holds.
        /// </summary>
        private byte[] Command(byte[] pdu)
        {
            if (pdu.Length != 11)
                return Error(0x0E, 3);
            if (pdu[1] == 0xA3 && Clock >= 0)
            {
                // yy MM dd hh mm ss dow; the low byte of the fourth register is kept
                byte[] t = pdu.Skip(3).ToArray();
                t[7] = Registers.ContainsKey(Clock + 3) ? (byte)Registers[Clock + 3] : (byte)0;
                for (int i = 0; i < 4; i++)
                    Registers[Clock + i] = (ushort)(t[i * 2] << 8 | t[i * 2 + 1]);
            }
            if (pdu[1] == 0xA5 && pdu[2] == 0x0F)
                Registers = new Dictionary<int, ushort>(factory);
            if (pdu[1] == 0xA7 && pdu[2] == 0x78)
                foreach (int[] range in Energy)
                    for (int a = range[0]; a < range[0] + range[1]; a++)
                        Registers[a] = 0;
            return pdu;
        }

        private static bool Defined(Func<int, bool> has, int start, int count)
        {
            return count > 0 && Enumerable.Range(start, count).All(has);
        }

        private static int Word(byte[] data, int index)
        {
            return data[index] << 8 | data[index + 1];
        }

        private static byte[] Words(byte[] head, IEnumerable<ushort> words)
        {
            return head.Concat(words.SelectMany(w => new[] { (byte)(w >> 8), (byte)w })).ToArray();
        }

        private static byte[] Error(byte fc, byte code)
        {
            return new[] { (byte)(fc | 0x80), code };
        }
    }
}
