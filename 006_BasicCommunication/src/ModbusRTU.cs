/*
 * Serves as a serial Modbus RTU master whose public methods delegate to a private Link, a
 * ModbusMaster subclass that holds the SerialPort and implements Exchange. Open must succeed
 * before any request, otherwise Exchange reports that the port is not open. Each SendFc call reads
 * or writes through Link and copies reply data into the caller's array in place. Exchange wraps
 * the PDU with address and CRC and reads a 3-byte header to learn the reply length. It then reads
 * the rest and checks CRC and address before returning the bare reply PDU.
 */
using System;
using System.IO.Ports;

namespace BasicCommunication
{
    /// <summary>
    /// Modbus RTU 主站(串口)。每帧带 CRC-16(低字节在前),应答的读超时取 Open 的 readTimeout
    /// </summary>
    public class ModbusRTU
    {
        private readonly Link link = new Link();

        /// <summary>
        /// 最后一次操作的状态或错误信息
        /// </summary>
        public string modbusStatus
        {
            // Reads the status kept by the shared ModbusMaster logic, so it reflects whichever
            // call ran last.
            get { return link.Status; }
        }

        /// <summary>
        /// 打开串口;parity 为 "None"/"Odd"/"Even",stopBits 为 "1"/"1.5"/"2"
        /// </summary>
        public bool Open(string portName, int baudRate, int databits, string parity, string stopBits, int writeTimeout, int readTimeout)
        {
            // Closes any previous port first, so reopening with new settings releases the old one.
            Close();
            try
            {
                // Any text other than "2" or "1.5" means one stop bit.
                StopBits bits = stopBits == "2" ? StopBits.Two : (stopBits == "1.5" ? StopBits.OnePointFive : StopBits.One);
                // Enum.Parse matches the parity text against Parity member names and throws on an
                // unknown name, which lands in the catch below.
                SerialPort port = new SerialPort(portName, baudRate, (Parity)Enum.Parse(typeof(Parity), parity), databits, bits);
                port.WriteTimeout = writeTimeout;
                // ReadTimeout bounds each Port.Read in Exchange; when it expires the request fails
                // with "Timeout".
                port.ReadTimeout = readTimeout;
                port.Open();
                link.Port = port;
                link.Status = "Open successful";
                return true;
            }
            catch (Exception ex)
            {
                link.Status = ex.Message;
                return false;
            }
        }

        public bool Close()
        {
            try
            {
                if (link.Port != null)
                    link.Port.Close();
                link.Port = null;
                return true;
            }
            catch (Exception ex)
            {
                // Port is cleared even when closing throws, so later requests report the port as
                // not open.
                link.Port = null;
                link.Status = ex.Message;
                return false;
            }
        }

        public bool SendFc01(string deviceAddress, string start, int count, ref byte[] values)
        {
            // The byte overload keeps coils packed eight per byte; the ushort overloads put one
            // packed byte in each element.
            return ModbusMaster.Copy(link.Read(deviceAddress, 1, start, count), values);
        }

        public bool SendFc01(string deviceAddress, string start, int count, ref ushort[] values)
        {
            return ModbusMaster.CopyBits(link.Read(deviceAddress, 1, start, count), values);
        }

        public bool SendFc02(string deviceAddress, string start, int count, ref ushort[] values)
        {
            return ModbusMaster.CopyBits(link.Read(deviceAddress, 2, start, count), values);
        }

        public bool SendFc03(string deviceAddress, string start, int count, ref byte[] values)
        {
            return ModbusMaster.Copy(link.Read(deviceAddress, 3, start, count), values);
        }

        public bool SendFc03(byte address, ushort start, int count, ref byte[] values)
        {
            // Takes a numeric address and start, so no hex text parsing happens.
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
            return link.WriteCoil(deviceAddress, coil, on);
        }

        public bool SendFc16(string deviceAddress, string start, int registers, byte[] values)
        {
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

        public bool SendFc20(string deviceAddress, int[,] iArrFile, ref byte[] values)
        {
            // Bytes requested equal the array length; the short and ushort overloads ask for two
            // bytes per element.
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
            return link.SendCalibration(frame);
        }

        public bool SendCustomData(ref string send, ref string response)
        {
            return link.SendCustomData(ref send, ref response);
        }

        public bool TestConnection(byte address, string strStart)
        {
            return link.TestConnection(address, strStart);
        }

        private class Link : ModbusMaster
        {
            public SerialPort Port;

            protected override byte[] Exchange(byte unit, byte[] pdu)
            {
                if (Port == null)
                {
                    Status = "Port not open";
                    return null;
                }
                // Address, PDU, then CRC low byte first: unit 1 with 03 00 00 00 0A becomes an
                // 8-byte frame.
                byte[] frame = new byte[pdu.Length + 3];
                frame[0] = unit;
                Array.Copy(pdu, 0, frame, 1, pdu.Length);
                ushort crc = Crc16(frame, frame.Length - 2);
                frame[frame.Length - 2] = (byte)crc;
                frame[frame.Length - 1] = (byte)(crc >> 8);
                try
                {
                    // Drops stale input so the bytes read next belong to this reply.
                    Port.DiscardInBuffer();
                    Port.Write(frame, 0, frame.Length);
                    // The first three bytes hold address, function code and, for most replies, a
                    // byte count, which is enough for ReplyLength to size the frame.
                    byte[] reply = new byte[3];
                    ReadFull(reply, 0);
                    // Resize keeps the header already read, so the second ReadFull continues at
                    // offset 3.
                    Array.Resize(ref reply, ReplyLength(reply, frame.Length));
                    ReadFull(reply, 3);
                    // The CRC covers everything but its own two bytes, which are stored low byte
                    // first.
                    if (Crc16(reply, reply.Length - 2) != (reply[reply.Length - 2] | reply[reply.Length - 1] << 8))
                    {
                        Status = "CRC error";
                        return null;
                    }
                    if (reply[0] != unit)
                    {
                        Status = "Address error";
                        return null;
                    }
                    // Strips the address and CRC, leaving the reply PDU for Request.
                    return Sub(reply, 1, reply.Length - 3);
                }
                catch (TimeoutException)
                {
                    Status = "Timeout";
                    return null;
                }
                catch (Exception ex)
                {
                    Status = ex.Message;
                    return null;
                }
            }

            private void ReadFull(byte[] buffer, int offset)
            {
                // Port.Read can return fewer bytes than asked, so reading repeats until the buffer
                // is full; a read timeout throws TimeoutException out to Exchange.
                while (offset < buffer.Length)
                    offset += Port.Read(buffer, offset, buffer.Length - offset);
            }

            /// <summary>
            /// 由应答的前 3 字节得出整帧长度;08(回送)和 0E(自组帧)等原样返回的帧与请求等长
            /// </summary>
            private static int ReplyLength(byte[] head, int requestLength)
            {
                // Exception replies are address, code with bit 7 set, exception code and CRC: 5
                // bytes.
                if ((head[1] & 0x80) != 0)
                    return 5;
                switch (head[1])
                {
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 20:
                        // Address, function code, byte count, data and CRC: reading 10 registers
                        // gives count 20 and 25 bytes; for code 20 the third byte is the response
                        // data length.
                        return 5 + head[2];
                    case 5:
                    case 6:
                    case 15:
                    case 16:
                        // Write replies are address, function code, four bytes of address and
                        // quantity or value, and CRC.
                        return 8;
                    default:
                        // Other codes, such as 08 and the 0E frames, are treated as echoes as long
                        // as the request.
                        return requestLength;
                }
            }
        }
    }
}
