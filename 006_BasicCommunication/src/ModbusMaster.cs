/*
 * Builds Modbus request PDUs, checks replies and splits out their data for any transport that
 * implements Exchange, which takes a unit address and a PDU and returns the reply PDU or null.
 * Public operations parse hex address text through Hex and send through Request, which rejects
 * exception replies and mismatched function codes. They then check lengths or echoes before
 * handing data back. The Status field is shared by every step and holds the outcome of the most
 * recent call, either success text or the first error met. Static helpers convert between hex
 * text, wire-order bytes and register arrays.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace BasicCommunication
{
    /// <summary>
    /// Modbus 主站的公共部分(RTU 与 TCP 共用):请求 PDU 的组帧、应答的检查与数据的拆分。
    /// 寄存器、线圈地址和设备地址均为十六进制文本("700" = 0x700)。
    /// </summary>
    internal abstract class ModbusMaster
    {
        /// <summary>
        /// Overwritten by each step; after a failed call it holds the first error, since later
        /// steps are skipped.
        /// </summary>
        public string Status = "";

        /// <summary>
        /// 发送一个 PDU(功能码开头)给 unit,返回应答 PDU;失败时返回 null,原因在 Status
        /// </summary>
        protected abstract byte[] Exchange(byte unit, byte[] pdu);

        /// <summary>
        /// 发送请求并检查应答的功能码与异常码,成功时返回应答 PDU
        /// </summary>
        public byte[] Request(byte unit, byte[] pdu)
        {
            byte[] reply = Exchange(unit, pdu);
            if (reply == null)
                return null;
            // An exception reply carries the request code with bit 7 set plus one code byte:
            // request 03 answered by 83 02 yields "Exception 02: illegal data address".
            if (reply.Length >= 2 && reply[0] == (pdu[0] | 0x80))
            {
                Status = ExceptionText(reply[1]);
                return null;
            }
            if (reply[0] != pdu[0])
            {
                Status = "Function code error";
                return null;
            }
            return reply;
        }

        /// <summary>
        /// 功能码 01/02/03/04:返回应答中的数据字节(线路顺序)
        /// </summary>
        public byte[] Read(string deviceAddress, byte fc, string start, int count)
        {
            ushort unit, begin;
            if (!Hex(deviceAddress, 0xFF, out unit) || !Hex(start, 0xFFFF, out begin))
                return null;
            return Read((byte)unit, fc, begin, count);
        }

        public byte[] Read(byte unit, byte fc, ushort start, int count)
        {
            byte[] pdu = new byte[5];
            pdu[0] = fc;
            PutWord(start, pdu, 1);
            PutWord(count, pdu, 3);
            byte[] reply = Request(unit, pdu);
            if (reply == null)
                return null;
            // Bit reads pack eight points per byte, register reads take two bytes each: 10 coils
            // give (10+7)/8 = 2 bytes, 10 registers give 20.
            int n = (fc <= 2) ? (count + 7) / 8 : count * 2;
            // The reply is function code, byte count and data, so its length must be n + 2 and its
            // count byte must equal n.
            if (reply.Length != n + 2 || reply[1] != n)
            {
                Status = "Reply length error";
                return null;
            }
            Status = "Read successful";
            return Sub(reply, 2, n);
        }

        /// <summary>
        /// 功能码 05:写单个线圈
        /// </summary>
        public bool WriteCoil(string deviceAddress, string coil, bool on)
        {
            ushort address;
            if (!Hex(coil, 0xFFFF, out address))
                return false;
            // Address high byte first; FF00 switches on, 0000 off, and a normal reply echoes the
            // whole request.
            byte[] pdu = new byte[] { 5, (byte)(address >> 8), (byte)address, (byte)(on ? 0xFF : 0), 0 };
            return Echoed(Request(deviceAddress, pdu), pdu);
        }

        /// <summary>
        /// 功能码 16:写多个寄存器,data 为线路顺序的字节(不足补零)
        /// </summary>
        public bool WriteRegisters(string deviceAddress, string start, int registers, byte[] data)
        {
            ushort address;
            if (!Hex(start, 0xFFFF, out address))
                return false;
            // Function code, start, quantity, byte count, then data; the zeroed array pads short
            // data with zeros, and longer data is cut to registers * 2 bytes.
            byte[] pdu = new byte[6 + registers * 2];
            pdu[0] = 16;
            PutWord(address, pdu, 1);
            PutWord(registers, pdu, 3);
            pdu[5] = (byte)(registers * 2);
            Array.Copy(data, 0, pdu, 6, Math.Min(data.Length, registers * 2));
            // A normal reply repeats only the first five bytes: function code, start and quantity.
            return Echoed(Request(deviceAddress, pdu), Sub(pdu, 0, 5));
        }

        /// <summary>
        /// 功能码 20:读文件记录。iArrFile 每行一条记录 {文件号, 记录号},
        /// 每行读 bytes/行数 个字节,每行一帧;返回各行数据依次拼接
        /// </summary>
        public byte[] ReadFile(string deviceAddress, int[,] iArrFile, int bytes)
        {
            int rows = iArrFile.GetLength(0);
            // Every row asks for the same number of registers: bytes = 40 over 2 rows gives 10
            // registers, 20 bytes per row; bytes that do not divide evenly stay zero at the end of
            // data.
            int length = bytes / rows / 2;
            byte[] data = new byte[bytes];
            for (int i = 0; i < rows; i++)
            {
                // Byte count 7, reference type 6, then file number, record number and record
                // length in registers, each written high byte first.
                byte[] pdu = new byte[] { 20, 7, 6, 0, 0, 0, 0, 0, 0 };
                PutWord(iArrFile[i, 0], pdu, 3);
                PutWord(iArrFile[i, 1], pdu, 5);
                PutWord(length, pdu, 7);
                byte[] reply = Request(deviceAddress, pdu);
                if (reply == null)
                    return null;
                // With 10 registers the reply is 24 bytes: function code, data length 22,
                // sub-response length 21, reference type 6, then the 20 data bytes.
                if (reply.Length != 4 + length * 2 || reply[1] != 2 + length * 2 || reply[2] != 1 + length * 2 || reply[3] != 6)
                {
                    Status = "Reply length error";
                    return null;
                }
                // Row i lands at offset i * length * 2, so rows appear in table order.
                Array.Copy(reply, 4, data, i * length * 2, length * 2);
            }
            Status = "Read successful";
            return data;
        }

        /// <summary>
        /// 检测表协议包:功能码 08 子功能 0000(原样返回),数据为 strStart 的十六进制字节
        /// </summary>
        public bool TestConnection(byte address, string strStart)
        {
            byte[] data = HexText(strStart);
            if (data == null)
                return false;
            // Function code 8, sub-function 0000 left zero by the new array, then the test bytes:
            // "12 34" becomes 08 00 00 12 34, which the device must echo exactly.
            byte[] pdu = new byte[3 + data.Length];
            pdu[0] = 8;
            Array.Copy(data, 0, pdu, 3, data.Length);
            if (!Echoed(Request(address, pdu), pdu))
                return false;
            Status = "Test successful";
            return true;
        }

        /// <summary>
        /// 校准/复位/校时等自组帧:frame = 地址, 功能码(0E), 数据..., 末尾 2 字节为 CRC 位(由 RTU 填写,TCP 不发)。
        /// 仪表原样返回该帧
        /// </summary>
        public bool SendCalibration(byte[] frame)
        {
            // Drops the address byte and the two trailing CRC bytes: a 7-byte frame yields a
            // 4-byte PDU sent to unit frame[0].
            byte[] pdu = Sub(frame, 1, frame.Length - 3);
            if (!Echoed(Request(frame[0], pdu), pdu))
                return false;
            Status = "Send successful";
            return true;
        }

        /// <summary>
        /// 自定义数据:send 为十六进制文本"地址 PDU"(不含 CRC/MBAP 头),response 得到应答的"地址 PDU"
        /// </summary>
        public bool SendCustomData(ref string send, ref string response)
        {
            byte[] frame = HexText(send);
            if (frame == null)
                return false;
            if (frame.Length < 2)
            {
                Status = "Invalid hex text: " + send;
                return false;
            }
            // Calls Exchange directly, so exception replies and any function code come back as
            // text instead of failing.
            byte[] reply = Exchange(frame[0], Sub(frame, 1, frame.Length - 1));
            if (reply == null)
                return false;
            // The response is the address followed by the reply PDU, as in "01 03 02 00 0A".
            response = frame[0].ToString("X2") + " " + ToHexText(reply);
            Status = "Send successful";
            return true;
        }

        private byte[] Request(string deviceAddress, byte[] pdu)
        {
            ushort unit;
            if (!Hex(deviceAddress, 0xFF, out unit))
                return null;
            return Request((byte)unit, pdu);
        }

        private bool Echoed(byte[] reply, byte[] expected)
        {
            if (reply == null)
                return false;
            if (!reply.SequenceEqual(expected))
            {
                Status = "Reply error";
                return false;
            }
            // TestConnection and SendCalibration replace this text after a match.
            Status = "Write successful";
            return true;
        }

        #region 工具

        public static string ExceptionText(byte code)
        {
            switch (code)
            {
                case 1: return "Exception 01: illegal function";
                case 2: return "Exception 02: illegal data address";
                case 3: return "Exception 03: illegal data value";
                case 4: return "Exception 04: slave device failure";
                default: return "Exception " + code.ToString("X2");
            }
        }

        /// <summary>
        /// CRC-16/Modbus(多项式 0xA001,初值 0xFFFF),线路上低字节在前
        /// </summary>
        public static ushort Crc16(byte[] data, int count)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < count; i++)
            {
                // Reflected CRC: each byte is XORed into the low end, then eight shifts apply
                // 0xA001 whenever the bit shifted out was 1; with count 0 the result stays 0xFFFF.
                crc ^= data[i];
                for (int j = 0; j < 8; j++)
                    crc = (ushort)((crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1);
            }
            return crc;
        }

        /// <summary>
        /// 十六进制文本(可含空格)转为字节;格式错误时返回 null 并写 Status
        /// </summary>
        public byte[] HexText(string text)
        {
            // Null counts as empty and yields an empty array; odd length or any non-hex pair
            // fails, so "0A1" and "0G" both return null.
            string s = (text ?? "").Replace(" ", "");
            byte[] data = new byte[s.Length / 2];
            bool ok = s.Length % 2 == 0;
            for (int i = 0; ok && i < data.Length; i++)
                ok = byte.TryParse(s.Substring(i * 2, 2), NumberStyles.HexNumber, null, out data[i]);
            if (!ok)
            {
                Status = "Invalid hex text: " + text;
                return null;
            }
            return data;
        }

        public static string ToHexText(byte[] data)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in data)
                sb.Append(b.ToString("X2")).Append(' ');
            // Uppercase pairs separated by single spaces: {0x01, 0xAB} gives "01 AB"; an empty
            // array gives "".
            return sb.ToString().Trim();
        }

        /// <summary>
        /// 十六进制地址文本("700"、"FF08")转为数值,超出 max 或格式错误时写 Status
        /// </summary>
        private bool Hex(string text, int max, out ushort value)
        {
            // "700" parses to 0x700 = 1792; for device addresses max is 0xFF, so "100" is
            // rejected.
            if (ushort.TryParse(text, NumberStyles.HexNumber, null, out value) && value <= max)
                return true;
            Status = "Invalid address: " + text;
            return false;
        }

        public static void PutWord(int value, byte[] buffer, int index)
        {
            // Writes the low 16 bits high byte first: 0x1234 becomes 12 34; higher bits are
            // dropped.
            buffer[index] = (byte)(value >> 8);
            buffer[index + 1] = (byte)value;
        }

        public static byte[] Sub(byte[] data, int offset, int count)
        {
            byte[] sub = new byte[count];
            Array.Copy(data, offset, sub, 0, count);
            return sub;
        }

        /// <summary>
        /// 寄存器数组转为线路顺序的字节(每个寄存器高字节在前)
        /// </summary>
        public static byte[] ToBytes(short[] values)
        {
            // Negative values keep their bit pattern: -1 becomes FF FF.
            return ToBytes(Array.ConvertAll(values, v => (ushort)v));
        }

        public static byte[] ToBytes(ushort[] values)
        {
            byte[] data = new byte[values.Length * 2];
            for (int i = 0; i < values.Length; i++)
                PutWord(values[i], data, i * 2);
            return data;
        }

        /// <summary>
        /// 应答数据拷入调用者的数组:字节数组逐字节,short/ushort 数组每元素一个寄存器
        /// </summary>
        public static bool Copy(byte[] data, byte[] values)
        {
            if (data == null)
                return false;
            // Copies only as many bytes as both arrays hold; extra caller elements keep their old
            // values.
            Array.Copy(data, values, Math.Min(data.Length, values.Length));
            return true;
        }

        public static bool Copy(byte[] data, short[] values)
        {
            if (data == null)
                return false;
            // Pairs are read high byte first, so 01 2C becomes 300; an odd trailing byte is
            // ignored.
            for (int i = 0; i < values.Length && i * 2 + 1 < data.Length; i++)
                values[i] = (short)((data[i * 2] << 8) | data[i * 2 + 1]);
            return true;
        }

        public static bool Copy(byte[] data, ushort[] values)
        {
            if (data == null)
                return false;
            for (int i = 0; i < values.Length && i * 2 + 1 < data.Length; i++)
                values[i] = (ushort)((data[i * 2] << 8) | data[i * 2 + 1]);
            return true;
        }

        /// <summary>
        /// 线圈/开入(01/02)的打包字节:每个数组元素放一个数据字节
        /// </summary>
        public static bool CopyBits(byte[] data, ushort[] values)
        {
            if (data == null)
                return false;
            // Each element gets a whole packed byte, not one bit: 10 coils arrive as 2 bytes
            // filling values[0] and values[1].
            for (int i = 0; i < values.Length && i < data.Length; i++)
                values[i] = data[i];
            return true;
        }

        #endregion
    }
}
