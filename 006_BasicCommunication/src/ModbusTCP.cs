/*
 * A Modbus TCP master that keeps one TcpClient inside the nested Link class, a ModbusMaster
 * subclass. Each public SendFcNN call asks Link to build a request. Link.Exchange puts the request
 * behind a 7-byte header, writes it, checks the reply header and returns the rest of the reply,
 * which ModbusMaster helpers copy into the caller's array. The plain overloads need a prior
 * successful Open; without one, Exchange sets Status to "Not connected" and the call fails. The
 * ip/port overloads go through Begin and End, which reuse a connection already open to that
 * endpoint or else open one for the single call and close it afterwards.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace BasicCommunication
{
    /// <summary>
    /// Modbus TCP 主站。MBAP 头:事务号(逐帧加一并核对)、协议号 0、长度、单元号 = 设备地址。
    /// 带 (ip, port) 的重载在未连到该地址时自行连接,发送后再断开
    /// </summary>
    public class ModbusTCP
    {
        /// <summary>
        /// Milliseconds, used both to bound the connect wait in Open and as the socket send and
        /// receive timeout.
        /// </summary>
        private const int TimeOut = 3000;

        /// <summary>
        /// Every call on this object shares this single Link, and with it the TcpClient, the
        /// endpoint text and the transaction counter.
        /// </summary>
        private readonly Link link = new Link();

        /// <summary>
        /// 最后一次操作的状态或错误信息
        /// </summary>
        public string modbusStatus
        {
            // Set by Open on success or failure and by Exchange on each error, so it describes
            // whichever of those ran last.
            get { return link.Status; }
        }

        public bool Open(string ip, int port)
        {
            // Any earlier connection is dropped first; if the new connect then fails, link.Client
            // stays null and later plain calls report "Not connected".
            Close();
            TcpClient client = new TcpClient();
            try
            {
                // BeginConnect with WaitOne caps the connect at TimeOut, whereas a blocking
                // Connect would wait for the operating system's own timeout.
                IAsyncResult ar = client.BeginConnect(ip, port, null, null);
                if (!ar.AsyncWaitHandle.WaitOne(TimeOut))
                    throw new TimeoutException("Connect timeout");
                // EndConnect rethrows the connect error, such as a refused connection, so the
                // catch below reports it through Status.
                client.EndConnect(ar);
                // With these set, a stalled Read or Write throws IOException after 3 s, which
                // Exchange turns into the "Timeout" status.
                client.ReceiveTimeout = client.SendTimeout = TimeOut;
                link.Client = client;
                link.Endpoint = ip + ":" + port;
                link.Status = "Open successful";
                return true;
            }
            catch (Exception ex)
            {
                // Only the new, half-made client is closed; link.Client was already cleared by
                // Close above.
                client.Close();
                link.Status = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Returns true even with nothing open. Endpoint is left stale, but Begin tests Client for
        /// null before it compares Endpoint.
        /// </summary>
        public bool Close()
        {
            if (link.Client != null)
                link.Client.Close();
            link.Client = null;
            return true;
        }

        public bool SendFc01(string deviceAddress, string start, int count, ref byte[] values)
        {
            // Copy receives the array itself rather than the ref, so it cannot replace it: the
            // caller must pass an allocated array to be filled.
            return ModbusMaster.Copy(link.Read(deviceAddress, 1, start, count), values);
        }

        public bool SendFc02(string deviceAddress, string start, int count, ref ushort[] values)
        {
            // Discrete inputs go through CopyBits into a ushort array, not through Copy into bytes
            // as the coils of function 1 do.
            return ModbusMaster.CopyBits(link.Read(deviceAddress, 2, start, count), values);
        }

        public bool SendFc03(string deviceAddress, string start, int count, ref byte[] values)
        {
            return ModbusMaster.Copy(link.Read(deviceAddress, 3, start, count), values);
        }

        public bool SendFc03(byte address, ushort start, int count, ref byte[] values)
        {
            // Takes a numeric unit byte and start register instead of the text forms and reaches
            // the matching Read overload.
            return ModbusMaster.Copy(link.Read(address, 3, start, count), values);
        }

        public bool SendFc03(string deviceAddress, string start, int count, ref short[] values)
        {
            return ModbusMaster.Copy(link.Read(deviceAddress, 3, start, count), values);
        }

        public bool SendFc03(string deviceAddress, string start, int count, ref ushort[] values)
        {
            return ModbusMaster.Copy(link.Read(deviceAddress, 3, start, count), values);
        }

        public bool SendFc03(string ip, int port, string deviceAddress, string start, int count, ref byte[] values)
        {
            bool own;
            // The && short-circuits: if Begin cannot open the endpoint, no request is sent, false
            // is returned and Status holds the connect error. Otherwise End closes only a
            // connection that Begin opened and passes the read's result through.
            return Begin(ip, port, out own) && End(own, SendFc03(deviceAddress, start, count, ref values));
        }

        public bool SendFc03(string ip, int port, string deviceAddress, string start, int count, ref short[] values)
        {
            bool own;
            return Begin(ip, port, out own) && End(own, SendFc03(deviceAddress, start, count, ref values));
        }

        public bool SendFc03(string ip, int port, string deviceAddress, string start, int count, ref ushort[] values)
        {
            bool own;
            return Begin(ip, port, out own) && End(own, SendFc03(deviceAddress, start, count, ref values));
        }

        public bool SendFc04(string deviceAddress, string start, int count, ref byte[] values)
        {
            return ModbusMaster.Copy(link.Read(deviceAddress, 4, start, count), values);
        }

        public bool SendFc04(string deviceAddress, string start, int count, ref short[] values)
        {
            return ModbusMaster.Copy(link.Read(deviceAddress, 4, start, count), values);
        }

        public bool SendFc04(string deviceAddress, string start, int count, ref ushort[] values)
        {
            return ModbusMaster.Copy(link.Read(deviceAddress, 4, start, count), values);
        }

        public bool SendFc05(string deviceAddress, string coil, bool on)
        {
            // Function 5 writes one coil; coil is the coil's address in the same text form as
            // start.
            return link.WriteCoil(deviceAddress, coil, on);
        }

        public bool SendFc05(string ip, int port, string deviceAddress, string coil, bool on)
        {
            bool own;
            return Begin(ip, port, out own) && End(own, SendFc05(deviceAddress, coil, on));
        }

        public bool SendFc16(string deviceAddress, string start, int registers, byte[] values)
        {
            // Function 16 takes raw bytes here; the short and ushort overloads below turn their
            // arrays into bytes with ToBytes first.
            return link.WriteRegisters(deviceAddress, start, registers, values);
        }

        public bool SendFc16(string deviceAddress, string start, int registers, short[] values)
        {
            return link.WriteRegisters(deviceAddress, start, registers, ModbusMaster.ToBytes(values));
        }

        public bool SendFc16(string deviceAddress, string start, int registers, ushort[] values)
        {
            return link.WriteRegisters(deviceAddress, start, registers, ModbusMaster.ToBytes(values));
        }

        public bool SendFc16(string ip, int port, string deviceAddress, string start, int registers, short[] values)
        {
            bool own;
            return Begin(ip, port, out own) && End(own, SendFc16(deviceAddress, start, registers, values));
        }

        public bool SendFc20(string deviceAddress, int[,] iArrFile, ref byte[] values)
        {
            // The expected byte count comes from the array: values.Length for bytes, and twice
            // that for 16-bit arrays, so a short[10] asks for 20 bytes.
            return ModbusMaster.Copy(link.ReadFile(deviceAddress, iArrFile, values.Length), values);
        }

        public bool SendFc20(string deviceAddress, int[,] iArrFile, ref short[] values)
        {
            return ModbusMaster.Copy(link.ReadFile(deviceAddress, iArrFile, values.Length * 2), values);
        }

        public bool SendFc20(string deviceAddress, int[,] iArrFile, ref ushort[] values)
        {
            return ModbusMaster.Copy(link.ReadFile(deviceAddress, iArrFile, values.Length * 2), values);
        }

        public bool SendCalibration(byte[] frame)
        {
            // The frame is handed to Link unchanged; this needs an open connection, like the other
            // plain overloads.
            return link.SendCalibration(frame);
        }

        public bool SendCalibration(string ip, int port, byte[] frame)
        {
            bool own;
            return Begin(ip, port, out own) && End(own, SendCalibration(frame));
        }

        public bool SendCustomData(ref string send, ref string response)
        {
            // Both strings are passed by ref, so Link can rewrite the sent text as well as fill
            // the response.
            return link.SendCustomData(ref send, ref response);
        }

        public bool TestConnection(byte address, string strStart)
        {
            return link.TestConnection(address, strStart);
        }

        /// <summary>
        /// 已连到 ip:port 时沿用该连接,否则自行打开(own = true,由 End 关闭)
        /// </summary>
        private bool Begin(string ip, int port, out bool own)
        {
            own = link.Client == null || link.Endpoint != ip + ":" + port;
            // Reusing the current connection counts as success without touching the socket.
            return !own || Open(ip, port);
        }

        private bool End(bool own, bool result)
        {
            // A connection that the caller opened with Open stays open after the call.
            if (own)
                Close();
            return result;
        }

        private class Link : ModbusMaster
        {
            /// <summary>
            /// Null means not connected; Exchange also sets it to null after an I/O error.
            /// </summary>
            public TcpClient Client;
            public string Endpoint;
            /// <summary>
            /// Raised before each frame, so the first frame carries 1; as a ushort it wraps to 0
            /// after 65535 in the default unchecked context.
            /// </summary>
            private ushort transaction;

            protected override byte[] Exchange(byte unit, byte[] pdu)
            {
                // Fails before any network access, so the transaction counter is not advanced.
                if (Client == null)
                {
                    Status = "Not connected";
                    return null;
                }
                try
                {
                    NetworkStream stream = Client.GetStream();
                    transaction++;
                    // 7 header bytes come before the PDU; bytes 2 and 3 stay zero, which is
                    // protocol id 0.
                    byte[] frame = new byte[7 + pdu.Length];
                    PutWord(transaction, frame, 0);
                    // The length field counts the unit byte plus the PDU: a 5-byte read PDU gives
                    // 6 and a 12-byte frame.
                    PutWord(pdu.Length + 1, frame, 4);
                    frame[6] = unit;
                    Array.Copy(pdu, 0, frame, 7, pdu.Length);
                    stream.Write(frame, 0, frame.Length);
                    // Exactly the 7 header bytes are read first, because the reply length is only
                    // known from header bytes 4 and 5.
                    byte[] head = ReadFull(stream, 7);
                    // A late reply to an earlier timed-out request would carry an older id and be
                    // rejected here instead of being taken as this reply.
                    if ((head[0] << 8 | head[1]) != transaction || head[2] != 0 || head[3] != 0)
                    {
                        Status = "Transaction id error";
                        return null;
                    }
                    if (head[6] != unit)
                    {
                        Status = "Address error";
                        return null;
                    }
                    // The unit byte is already consumed, so length − 1 bytes remain: a length of 7
                    // reads 6 bytes, starting at the function code.
                    return ReadFull(stream, (head[4] << 8 | head[5]) - 1);
                }
                catch (IOException ex)
                {
                    // 超时或断开后连接里可能留有迟到的应答,关闭它,下次 Open 重连
                    Client.Close();
                    Client = null;
                    // The socket timeouts set in Open surface as an IOException around a
                    // SocketException; both TimedOut and WouldBlock are reported as a timeout.
                    SocketException se = ex.InnerException as SocketException;
                    bool timeout = se != null && (se.SocketErrorCode == SocketError.TimedOut || se.SocketErrorCode == SocketError.WouldBlock);
                    Status = timeout ? "Timeout" : ex.Message;
                    return null;
                }
                catch (Exception ex)
                {
                    // Other errors leave Client as it is, so the next call reuses the same
                    // connection.
                    Status = ex.Message;
                    return null;
                }
            }

            /// <summary>
            /// Loops because a single Read may return fewer bytes than asked for; a return of 0
            /// means the peer closed, which is thrown as IOException so that Exchange drops the
            /// connection.
            /// </summary>
            private static byte[] ReadFull(NetworkStream stream, int count)
            {
                byte[] buffer = new byte[count];
                for (int offset = 0; offset < count; )
                {
                    int n = stream.Read(buffer, offset, count - offset);
                    if (n == 0)
                        throw new IOException("Connection closed");
                    offset += n;
                }
                return buffer;
            }
        }
    }
}
