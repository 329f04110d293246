/*
 * Acts as an IEC 60870-5-101 master for one station on a serial port. Each public call builds a
 * frame in Exchange, which sends it, checks the answer and reduces it to control byte plus ASDU.
 * Poll then requests class 1 or 2 data according to the ACD bit and passes user-data ASDUs to a
 * handler from Interrogation or Read, and these handlers parse them through Objects. The caller
 * keeps the FCB counter passed by ref, and every result lands in IECStatus.
 */
using System;
using System.IO.Ports;

namespace BasicCommunication
{
    /// <summary>
    /// IEC 60870-5-101 主站(串口,非平衡方式)。FT1.2 固定帧 10 C A CS 16,可变帧 68 L L 68 C A ASDU CS 16;
    /// 链路地址 1 字节 = 设备地址(十六进制文本)。ASDU:类型、VSQ、传送原因 1 字节、公共地址 1 字节(= 链路地址)、
    /// 信息体地址 2 字节。iClass 为帧计数位 FCB:复位链路后为 0,每个 FCV=1 的帧翻转一次。
    /// 信息体地址:单点 1~32 为 DI、33~64 为 DO,短浮点 4001H 起为测量值;参数读取应答为标度化值序列
    /// </summary>
    public class IEC101
    {
        /// <summary>
        /// Every public method leaves its outcome here as text, such as "Open successful" or a step
        /// name plus an error; callers read it after a false return.
        /// </summary>
        public string IECStatus = "";

        private SerialPort port;

        /// <summary>
        /// 打开串口;parity 为 "None"/"Odd"/"Even",stopBits 为 "1"/"1.5"/"2"
        /// </summary>
        public bool Open(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut)
        {
            Close();
            try
            {
                // Any text other than "2" or "1.5" selects one stop bit.
                StopBits bits = stopBits == "2" ? StopBits.Two : (stopBits == "1.5" ? StopBits.OnePointFive : StopBits.One);
                // The parity text must name a Parity member exactly; anything else throws and is
                // reported below.
                port = new SerialPort(portName, baudRate, (Parity)Enum.Parse(typeof(Parity), parity), databits, bits);
                port.WriteTimeout = iWriteTimeOut;
                port.ReadTimeout = iReadTimeOut;
                port.Open();
                IECStatus = "Open successful";
                return true;
            }
            catch (Exception ex)
            {
                port = null;
                IECStatus = ex.Message;
                return false;
            }
        }

        public bool Close()
        {
            try
            {
                if (port != null)
                    port.Close();
                return true;
            }
            catch (Exception ex)
            {
                IECStatus = ex.Message;
                return false;
            }
            finally
            {
                port = null;
            }
        }

        /// <summary>
        /// 请求链路状态(功能码 9)、复位远方链路(功能码 0),再取完 1 级数据(初始化结束)
        /// </summary>
        public bool LinkInitialization(string strDeviceAddress, ref int iClass)
        {
            byte address;
            if (!Address(strDeviceAddress, out address))
                return false;
            // Function 9 is sent without FCV, so the counter is not toggled; the answer must carry
            // function 11 (status of link).
            byte[] reply = Exchange(9, address, ref iClass, null, "Request status of link");
            if (reply == null || !Expect(reply, 11, "Request status of link"))
                return false;
            reply = Exchange(0, address, ref iClass, null, "Reset of remote link");
            if (reply == null || !Expect(reply, 0, "Reset of remote link"))
                return false;
            // Exchange toggles before sending, so resetting to 0 here makes the next FCV frame go
            // out with FCB 1.
            iClass = 0;
            // The reset answer's control byte starts the poll: while ACD is set, class 1 data is
            // fetched, and once ACD is clear the method succeeds.
            return Poll(address, ref iClass, reply[0], null, "Link initialization");
        }

        /// <summary>
        /// 总召唤 C_IC_NA_1(QOI 20),轮询 1/2 级数据直到激活终止
        /// </summary>
        public bool CallAll(string strDeviceAddress, ref int iClass, ref int[] DIStatus, ref int[] DOStatus, ref float[] dFloat)
        {
            byte address;
            if (!Address(strDeviceAddress, out address))
                return false;
            // Function 3 carries type 100, VSQ 1, cause 6 (activation), the common address, object
            // address 0 and QOI 20 (station interrogation).
            byte[] reply = Exchange(3, address, ref iClass, new byte[] { 100, 1, 6, address, 0, 0, 20 }, "General interrogation");
            // A single-character E5 acknowledgement also passes, because Exchange returns it as
            // control byte 0.
            if (reply == null || !Expect(reply, 0, "General interrogation"))
                return false;
            return Poll(address, ref iClass, reply[0], Interrogation(2, DIStatus, DOStatus, dFloat), "General interrogation");
        }

        /// <summary>
        /// 读命令 C_RD_NA_1 读 iObjectAddress,应答为从该地址起 iCount 个标度化值(M_ME_NB_1),按小端字节放入 bytValues
        /// </summary>
        public bool Control_Read(string strDeviceAddress, ref int iAPDU, int iObjectAddress, int iCount, ref byte[] bytValues)
        {
            byte address;
            if (!Address(strDeviceAddress, out address))
                return false;
            // The frame carries type 102, VSQ 1 and cause 5 (request), then the object address low
            // byte first, so 0x1234 is sent as 0x34, 0x12; a read command has no information
            // element.
            byte[] asdu = new byte[] { 102, 1, 5, address, (byte)iObjectAddress, (byte)(iObjectAddress >> 8) };
            byte[] reply = Exchange(3, address, ref iAPDU, asdu, "Read");
            if (reply == null || !Expect(reply, 0, "Read"))
                return false;
            return Poll(address, ref iAPDU, reply[0], Read(2, iObjectAddress, iCount, bytValues), "Read");
        }

        private bool Address(string text, out byte address)
        {
            try
            {
                // The address text is hexadecimal, so "1F" gives 31; non-hex text or a value above
                // FF throws.
                address = Convert.ToByte(text, 16);
                return true;
            }
            catch (Exception)
            {
                address = 0;
                IECStatus = "Device address error";
                return false;
            }
        }

        private bool Expect(byte[] reply, int function, string step)
        {
            if ((reply[0] & 0x0F) == function)
                return true;
            IECStatus = step + ": function " + (reply[0] & 0x0F) + " in answer";
            return false;
        }

        /// <summary>
        /// 上一应答 ACD=1 时请求 1 级数据,否则请求 2 级数据;每个用户数据 ASDU 交给 handle
        /// (返回 null 继续,"" 完成,其他为错误文本)。handle 为 null 时取到 ACD=0 为止
        /// </summary>
        private bool Poll(byte address, ref int iClass, byte control, Func<byte[], string> handle, string step)
        {
            // At most 100 request frames are sent, so a station that never ends its data cannot
            // hold the caller forever.
            for (int i = 0; i < 100; i++)
            {
                bool acd = (control & 0x20) != 0;
                if (handle == null && !acd)
                {
                    IECStatus = step + " successful";
                    return true;
                }
                // Function 10 requests class 1 data and 11 requests class 2 data.
                byte[] reply = Exchange((byte)(acd ? 10 : 11), address, ref iClass, null, step);
                if (reply == null)
                    return false;
                control = reply[0];
                // Function 8 marks user data, and a length above 4 requires the control byte plus
                // at least four ASDU bytes; any other answer just continues the loop.
                if ((control & 0x0F) == 8 && reply.Length > 4 && handle != null)
                {
                    byte[] asdu = new byte[reply.Length - 1];
                    Array.Copy(reply, 1, asdu, 0, asdu.Length);
                    string result = handle(asdu);
                    if (result != null)
                    {
                        // A handler result of "" ends with true and "Read successful"; any other
                        // text becomes the status and ends with false.
                        IECStatus = result == "" ? "Read successful" : result;
                        return result == "";
                    }
                }
            }
            IECStatus = step + ": no end of data";
            return false;
        }

        /// <summary>
        /// 发一帧(asdu 为 null 时为固定帧)并收应答;返回 控制域 + ASDU,失败返回 null
        /// </summary>
        private byte[] Exchange(byte function, byte address, ref int iClass, byte[] asdu, string step)
        {
            if (port == null)
            {
                IECStatus = "Port not open";
                return null;
            }
            byte control = (byte)(0x40 | function);
            if (function == 3 || function == 10 || function == 11)
            {
                // Example: iClass 0 with function 11 becomes 1, giving control 0x40 | 0x0B | 0x10
                // | 0x20 = 0x7B; the next such frame gets 0x5B.
                iClass ^= 1;
                control |= (byte)(0x10 | iClass << 5);
            }
            byte[] frame;
            // A fixed frame's checksum is control plus address modulo 256, so function 9 to
            // address 1 gives 0x10 0x49 0x01 0x4A 0x16.
            if (asdu == null)
                frame = new byte[] { 0x10, control, address, (byte)(control + address), 0x16 };
            else
            {
                // L counts C, A and the ASDU, so the 7-byte interrogation ASDU gives L 9 and a
                // 15-byte frame.
                frame = new byte[asdu.Length + 8];
                frame[0] = frame[3] = 0x68;
                frame[1] = frame[2] = (byte)(asdu.Length + 2);
                frame[4] = control;
                frame[5] = address;
                asdu.CopyTo(frame, 6);
                frame[frame.Length - 2] = Sum(frame, 4, asdu.Length + 2);
                frame[frame.Length - 1] = 0x16;
            }
            try
            {
                // Dropping stale input keeps a late answer to an earlier frame from being taken as
                // this answer.
                port.DiscardInBuffer();
                port.Write(frame, 0, frame.Length);
                byte start = ReadFull(1)[0];
                if (start == 0xE5)
                    return new byte[] { 0 };
                byte[] body;
                if (start == 0x10)
                    body = ReadFull(4);
                else if (start == 0x68)
                {
                    byte[] head = ReadFull(3);
                    // Both length bytes must agree, and L must be at least 2 to hold C and A.
                    if (head[0] != head[1] || head[2] != 0x68 || head[0] < 2)
                        throw new FormatException();
                    body = ReadFull(head[0] + 2);
                }
                else
                    throw new FormatException();
                // n is the number of bytes covered by the checksum: body[n] is the checksum and
                // body[n + 1] is the end byte.
                int n = body.Length - 2;
                if (body[n + 1] != 0x16 || Sum(body, 0, n) != body[n])
                {
                    IECStatus = step + ": checksum error";
                    return null;
                }
                if (body[1] != address)
                {
                    IECStatus = step + ": address error";
                    return null;
                }
                // The address byte is dropped, so a fixed answer yields only its control byte.
                byte[] reply = new byte[n - 1];
                reply[0] = body[0];
                Array.Copy(body, 2, reply, 1, n - 2);
                return reply;
            }
            catch (TimeoutException)
            {
                // port.Read inside ReadFull throws this when ReadTimeout passes with bytes still
                // missing.
                IECStatus = step + ": no answer";
                return null;
            }
            catch (FormatException)
            {
                IECStatus = step + ": frame error";
                return null;
            }
            catch (Exception ex)
            {
                IECStatus = ex.Message;
                return null;
            }
        }

        private byte[] ReadFull(int count)
        {
            byte[] buffer = new byte[count];
            // Read may return fewer bytes than asked, so it repeats until count bytes have
            // arrived.
            for (int offset = 0; offset < count; )
                offset += port.Read(buffer, offset, count - offset);
            return buffer;
        }

        private static byte Sum(byte[] data, int start, int count)
        {
            int sum = 0;
            for (int i = start; i < start + count; i++)
                sum += data[i];
            return (byte)sum;
        }

        /// <summary>
        /// 总召唤应答(101/104 共用,ioaLength 为信息体地址字节数):激活确认为否定时出错,激活终止时完成
        /// </summary>
        internal static Func<byte[], string> Interrogation(int ioaLength, int[] di, int[] dout, float[] values)
        {
            return a =>
            {
                // For echoes of the command, P/N bit 0x40 means refused, cause 10 (activation
                // termination) ends the poll, and the confirmation continues it.
                if (a[0] == 100)
                    return (a[2] & 0x40) != 0 ? "General interrogation: negative confirmation" : ((a[2] & 0x3F) == 10 ? "" : null);
                Objects(a, ioaLength, di, dout, values, null, 0);
                return null;
            };
        }

        /// <summary>
        /// 读命令应答(101/104 共用):否定确认时出错,收到 count 个标度化值时完成
        /// </summary>
        internal static Func<byte[], string> Read(int ioaLength, int objectAddress, int count, byte[] words)
        {
            return a =>
            {
                if (a[0] == 102 && (a[2] & 0x40) != 0)
                    return "Read: negative confirmation, cause " + (a[2] & 0x3F);
                if (a[0] != 11 || (a[2] & 0x3F) != 5)
                    return null;
                // The first scaled-value answer with cause 5 decides, so all count values must
                // arrive in that one ASDU.
                return Objects(a, ioaLength, null, null, null, words, objectAddress) >= count ? "" : "Read: too few values";
            };
        }

        /// <summary>
        /// 拆信息体:单点 M_SP_NA_1(1)、标度化值 M_ME_NB_1(11)、短浮点 M_ME_NC_1(13),SQ=0/1 均可;返回存入的个数
        /// </summary>
        private static int Objects(byte[] a, int ioaLength, int[] di, int[] dout, float[] values, byte[] words, int firstWord)
        {
            // Element size after the address is 1 byte for a single point, 2 plus quality for a
            // scaled value and 4 plus quality for a short float; other types give 0 and are
            // skipped.
            int size = a[0] == 1 ? 1 : (a[0] == 11 ? 3 : (a[0] == 13 ? 5 : 0));
            // Objects start at offset 4 in 101, where cause and common address are 1 byte each,
            // and at offset 6 in 104, where each takes 2 bytes.
            int at = ioaLength == 3 ? 6 : 4, ioa = 0, stored = 0;
            for (int k = 0; size > 0 && k < (a[1] & 0x7F); k++)
            {
                // With SQ (0x80) set, only the first element carries an address, and the following
                // ones count up from it.
                bool own = k == 0 || (a[1] & 0x80) == 0;
                // A truncated ASDU stops parsing at the last complete element.
                if (at + (own ? ioaLength : 0) + size > a.Length)
                    break;
                if (own)
                {
                    ioa = a[at] | a[at + 1] << 8 | (ioaLength == 3 ? a[at + 2] << 16 : 0);
                    at += ioaLength;
                }
                else
                    ioa++;
                if (a[0] == 1 && di != null && ioa >= 1 && ioa <= 64)
                {
                    // Address 35 sets dout[2] from the lowest bit.
                    int[] target = ioa <= 32 ? di : dout;
                    if ((ioa - 1) % 32 < target.Length)
                    {
                        target[(ioa - 1) % 32] = a[at] & 1;
                        stored++;
                    }
                }
                else if (a[0] == 13 && values != null && ioa >= 0x4001 && ioa - 0x4001 < values.Length)
                {
                    // Address 0x4001 goes to values[0], and 0x4003 goes to values[2].
                    values[ioa - 0x4001] = BitConverter.ToSingle(a, at);
                    stored++;
                }
                else if (a[0] == 11 && words != null && ioa >= firstWord && (ioa - firstWord) * 2 + 1 < words.Length)
                {
                    // A scaled value is stored low byte first at twice its offset, so firstWord +
                    // 2 fills words[4] and words[5].
                    words[(ioa - firstWord) * 2] = a[at];
                    words[(ioa - firstWord) * 2 + 1] = a[at + 1];
                    stored++;
                }
                at += size;
            }
            return stored;
        }
    }
}
