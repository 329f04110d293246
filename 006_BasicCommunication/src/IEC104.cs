/*
 * Runs an IEC 60870-5-104 master over one TCP connection. Open connects and performs the STARTDT
 * handshake. CallAll and Control_Read both go through Command, which builds an I-format APDU,
 * sends it through Send and pulls frames through Receive until the handler taken from IEC101
 * yields a result, then acknowledges with an S frame. The sequence counters ns and nr are shared
 * across all calls and are reset only when a new connection is made. Exceptions route through
 * Fail, which drops the connection so the next Open starts fresh.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace BasicCommunication
{
    /// <summary>
    /// IEC 60870-5-104 主站(TCP)。APCI:68 长度 + 4 字节控制域(I 格式带收发序号,S 格式确认,U 格式 STARTDT/TESTFR);
    /// ASDU:类型、VSQ、传送原因 2 字节、公共地址 2 字节 = 设备地址(十六进制文本)、信息体地址 3 字节。
    /// 信息体地址与 IEC101 相同。Open 已连到同一地址且连接未断时沿用该连接;出错时断开,下次 Open 重连
    /// </summary>
    public class IEC104
    {
        /// <summary>
        /// Used in milliseconds for the connect wait and SendTimeout, and multiplied by 1000 as
        /// microseconds for Socket.Poll in ReadFull, so each wait is 3 s.
        /// </summary>
        private const int TimeOut = 3000;

        public string IECStatus = "";

        private TcpClient client;
        /// <summary>
        /// The "ip:port" text of the live connection; Open compares it to decide whether the
        /// existing socket can be reused.
        /// </summary>
        private string endpoint;
        /// <summary>
        /// 15-bit send and receive sequence numbers; each wraps from 32767 back to 0 through the
        /// &amp; 0x7FFF mask.
        /// </summary>
        private int ns, nr;

        /// <summary>
        /// 连接并启动数据传输(STARTDT)
        /// </summary>
        public bool Open(string strIP, int iPort)
        {
            // Poll reporting readable while nothing is available means the peer closed, so only a
            // same-endpoint socket that is still open is kept.
            if (client != null && endpoint == strIP + ":" + iPort && !(client.Client.Poll(0, SelectMode.SelectRead) && client.Client.Available == 0))
                return true;
            Close();
            try
            {
                client = new TcpClient();
                IAsyncResult ar = client.BeginConnect(strIP, iPort, null, null);
                if (!ar.AsyncWaitHandle.WaitOne(TimeOut))
                    throw new TimeoutException();
                client.EndConnect(ar);
                client.SendTimeout = TimeOut;
                endpoint = strIP + ":" + iPort;
                ns = nr = 0;
                Send(new byte[] { 0x07, 0, 0, 0 });
                while (Receive()[0] != 0x0B)
                {
                }
                IECStatus = "Open successful";
                return true;
            }
            catch (Exception ex)
            {
                return Fail("Open", ex);
            }
        }

        public bool Close()
        {
            if (client != null)
                client.Close();
            client = null;
            // Clearing the endpoint makes the next Open connect again instead of reusing.
            endpoint = null;
            return true;
        }

        /// <summary>
        /// 总召唤 C_IC_NA_1(QOI 20),收到激活终止为止
        /// </summary>
        public bool CallAll(string strDeviceAddress, ref int[] DIStatus, ref int[] DOStatus, ref float[] dFloat)
        {
            // Type 100 with cause 6 at object address 0 and qualifier 20.
            return Command(strDeviceAddress, 100, 6, 0, 20, IEC101.Interrogation(3, DIStatus, DOStatus, dFloat), "General interrogation");
        }

        /// <summary>
        /// 读命令 C_RD_NA_1 读 iObjectAddress,应答为 iCount 个标度化值,按小端字节放入 bytValues
        /// </summary>
        public bool Control_Read(string strDeviceAddress, int iObjectAddress, int iCount, ref byte[] bytValues)
        {
            return Command(strDeviceAddress, 102, 5, iObjectAddress, -1, IEC101.Read(3, iObjectAddress, iCount, bytValues), "Read");
        }

        /// <summary>
        /// 发一个命令 ASDU(qualifier 小于 0 时无限定词),把该公共地址的 I 格式应答交给 handle,最后以 S 格式确认
        /// </summary>
        private bool Command(string strDeviceAddress, byte type, byte cause, int ioa, int qualifier, Func<byte[], string> handle, string step)
        {
            ushort ca;
            try
            {
                // Device address text is hex: "1A" is common address 26; text outside 0..FFFF
                // fails here before anything is sent.
                ca = Convert.ToUInt16(strDeviceAddress, 16);
            }
            catch (Exception)
            {
                IECStatus = "Device address error";
                return false;
            }
            if (client == null)
            {
                IECStatus = "Not connected";
                return false;
            }
            try
            {
                // 13 bytes is the 4-byte control field plus a 9-byte ASDU; the 14th byte carries
                // the qualifier, so with a qualifier below 0 the copy stops before it.
                byte[] apdu = new byte[qualifier < 0 ? 13 : 14];
                // Sequence numbers are shifted left one bit across two bytes: ns = 200 is sent as
                // 0x90, 0x01.
                apdu[0] = (byte)(ns << 1);
                apdu[1] = (byte)(ns >> 7);
                apdu[2] = (byte)(nr << 1);
                apdu[3] = (byte)(nr >> 7);
                // Type, VSQ 1, cause, originator 0, common address low then high, information
                // object address as three low-first bytes, then the qualifier.
                byte[] asdu = new byte[] { type, 1, cause, 0, (byte)ca, (byte)(ca >> 8), (byte)ioa, (byte)(ioa >> 8), (byte)(ioa >> 16), (byte)qualifier };
                Array.Copy(asdu, 0, apdu, 4, apdu.Length - 4);
                ns = (ns + 1) & 0x7FFF;
                Send(apdu);
                string result = null;
                while (result == null)
                {
                    apdu = Receive();
                    if ((apdu[0] & 1) == 0 && apdu.Length > 10 && (apdu[8] | apdu[9] << 8) == ca)
                    {
                        asdu = new byte[apdu.Length - 4];
                        Array.Copy(apdu, 4, asdu, 0, asdu.Length);
                        result = handle(asdu);
                    }
                }
                // S frame acknowledging everything received up to nr.
                Send(new byte[] { 0x01, 0, (byte)(nr << 1), (byte)(nr >> 7) });
                IECStatus = result == "" ? "Read successful" : result;
                return result == "";
            }
            catch (Exception ex)
            {
                return Fail(step, ex);
            }
        }

        private void Send(byte[] apdu)
        {
            byte[] frame = new byte[apdu.Length + 2];
            frame[0] = 0x68;
            frame[1] = (byte)apdu.Length;
            apdu.CopyTo(frame, 2);
            client.GetStream().Write(frame, 0, frame.Length);
        }

        /// <summary>
        /// 收一个 APDU(控制域起);I 格式核对发送序号,TESTFR 激活即时确认
        /// </summary>
        private byte[] Receive()
        {
            byte[] head = ReadFull(2);
            // Every frame must start with 0x68 and carry at least the 4-byte control field.
            if (head[0] != 0x68 || head[1] < 4)
                throw new IOException("Frame error");
            byte[] apdu = ReadFull(head[1]);
            if ((apdu[0] & 1) == 0)
            {
                // Decodes the peer's send number the same way it was encoded; any gap against nr
                // aborts the exchange.
                if ((apdu[0] >> 1 | apdu[1] << 7) != nr)
                    throw new IOException("Sequence error");
                nr = (nr + 1) & 0x7FFF;
            }
            else if (apdu[0] == 0x43)
                Send(new byte[] { 0x83, 0, 0, 0 });
            return apdu;
        }

        private byte[] ReadFull(int count)
        {
            byte[] buffer = new byte[count];
            for (int offset = 0, n; offset < count; offset += n)
            {
                if (!client.Client.Poll(TimeOut * 1000, SelectMode.SelectRead))
                    throw new TimeoutException();
                // A read of 0 bytes means the peer closed the connection.
                if ((n = client.GetStream().Read(buffer, offset, count - offset)) <= 0)
                    throw new IOException("Connection closed");
            }
            return buffer;
        }

        /// <summary>
        /// 记下出错步骤(超时为 no answer)并断开连接
        /// </summary>
        private bool Fail(string step, Exception ex)
        {
            // Timeouts show as "no answer", other errors by message, e.g. "Read: Sequence error".
            IECStatus = step + ": " + (ex is TimeoutException ? "no answer" : ex.Message);
            Close();
            return false;
        }
    }
}
