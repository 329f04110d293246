/*
 * Reads and writes meter settings on a device over Modbus. Each public static method takes either
 * serial port settings or an IP address and port, plus a device address and a ClsTorterix100 that
 * supplies or receives the values. Reads use function code 03 to fetch a block of registers and
 * unpack bytes or 16-bit values into fields of clsTorterix100. Writes pack fields into a short
 * array, often two byte-sized values per register, and send it with function code 16. Most methods
 * pass the whole exchange to SharingFunction.GETorSET, while SetSignalInput, SetDOClose and
 * SetDOOpen drive the shared GlobalClass.mdbs or GlobalClass.mdbsTcpIP objects themselves.
 */
using System;
using System.IO.Ports;
using BaseData;
using MeterDataStructure;

namespace MeterRW
{
    public partial class Torterix100
    {
        #region 读取
        /// <summary>
        /// 读取抄表时间
        /// </summary>
        /// <param name="clsTorterix100"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetMeterCopyTime2(string strIP, int iPort, string portName,
            int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix100 clsTorterix100, ref string strMsg)
        {
            // The Get methods share one pattern: a Modbus read with function code "03" into a
            // buffer passed by ref, then a copy into clsTorterix100 only when the call reports
            // success. On failure the object keeps its old values and strMsg carries the status
            // text.
            bool blnRtn = false;
            try
            {
                byte[] serverData = new byte[2];
                blnRtn = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                            strDeviceAddress, "03", "840", null, ref serverData, ref strMsg);
                if (blnRtn)
                {
                    // Each byte is assigned as it arrives, with no range check here, so whatever
                    // the device returns becomes the day and the hour.
                    clsTorterix100.MeterReading_Day = serverData[0];
                    clsTorterix100.MeterReading_Hour = serverData[1];
                }
                return blnRtn;
            }
            catch (Exception ex)
            {
                // The catch adds no handling and throws the exception on to the caller, so a
                // transport error surfaces as an exception rather than as a false return. The same
                // catch ends every method below.
                throw ex;
            }
        }


        /// <summary>
        /// 读取扩展模块
        /// </summary>
        /// <param name="clsTorterix100"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetExpansionModule(string strIP, int iPort, string portName,
            int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix100 clsTorterix100, ref string strMsg)
        {
            bool blnRtn = false;
            try
            {
                // Unlike the byte buffers in the neighbouring reads, this buffer holds 16-bit
                // values, so each of its two elements is one whole register value copied as it is.
                ushort[] serverData = new ushort[2];
                blnRtn = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                            strDeviceAddress, "03", "914", null, ref serverData, ref strMsg);
                if (blnRtn)
                {
                    // Function comes from element 0 and Communication from element 1, the same
                    // order SetExpansionModule uses when it writes them back to "914".
                    clsTorterix100.ExpansionModule_Function = serverData[0];
                    clsTorterix100.ExpansionModule_Communication = serverData[1];
                }
                return blnRtn;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// TCP/IP
        /// </summary>
        /// <param name="clsTorterix100"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetTCPIP(string strIP, int iPort, string portName,
            int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix100 clsTorterix100, ref string strMsg)
        {
            bool blnRtn = false;
            try
            {
                // The 22 bytes are laid out as IP in bytes 0 to 3, subnet mask in 4 to 7, gateway
                // in 8 to 11 and MAC address in 16 to 21. Bytes 12 to 15 match no case in the
                // switch below, so they are not copied anywhere.
                byte[] serverData = new byte[22];
                blnRtn = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                            strDeviceAddress, "03", "918", null, ref serverData, ref strMsg);
                if (blnRtn)
                {
                    // The loop walks every index, and the switch has no default, so indices
                    // without a case, here 12 to 15, pass through without writing anything.
                    for (int i = 0; i < serverData.Length; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                // IP, SubnetMask and Gateway take raw byte values in order, one
                                // per element, so bytes 0 to 3 land in IP[0] to IP[3] with no
                                // reordering.
                                clsTorterix100.IP[0] = serverData[i];
                                break;
                            case 1:
                                clsTorterix100.IP[1] = serverData[i];
                                break;
                            case 2:
                                clsTorterix100.IP[2] = serverData[i];
                                break;
                            case 3:
                                clsTorterix100.IP[3] = serverData[i];
                                break;
                            case 4:
                                // These arrays are indexed into rather than created, so IP,
                                // SubnetMask and Gateway must already exist on clsTorterix100 with
                                // at least four elements each.
                                clsTorterix100.SubnetMask[0] = serverData[i];
                                break;
                            case 5:
                                clsTorterix100.SubnetMask[1] = serverData[i];
                                break;
                            case 6:
                                clsTorterix100.SubnetMask[2] = serverData[i];
                                break;
                            case 7:
                                clsTorterix100.SubnetMask[3] = serverData[i];
                                break;
                            case 8:
                                clsTorterix100.Gateway[0] = serverData[i];
                                break;
                            case 9:
                                clsTorterix100.Gateway[1] = serverData[i];
                                break;
                            case 10:
                                clsTorterix100.Gateway[2] = serverData[i];
                                break;
                            case 11:
                                clsTorterix100.Gateway[3] = serverData[i];
                                break;
                            case 16:
                                // Each MAC byte becomes base-16 text padded on the left to two
                                // characters. 0x0A gives "a" from Convert.ToString, which becomes
                                // "0a", and 0xFF stays "ff". The digits are lower case because
                                // that is what Convert.ToString with base 16 produces. MACAddress
                                // must already hold six elements.
                                clsTorterix100.MACAddress[0] = Convert.ToString(serverData[i], 16).PadLeft(2, '0');
                                break;
                            case 17:
                                clsTorterix100.MACAddress[1] = Convert.ToString(serverData[i], 16).PadLeft(2, '0');
                                break;
                            case 18:
                                clsTorterix100.MACAddress[2] = Convert.ToString(serverData[i], 16).PadLeft(2, '0');
                                break;
                            case 19:
                                clsTorterix100.MACAddress[3] = Convert.ToString(serverData[i], 16).PadLeft(2, '0');
                                break;
                            case 20:
                                clsTorterix100.MACAddress[4] = Convert.ToString(serverData[i], 16).PadLeft(2, '0');
                                break;
                            case 21:
                                clsTorterix100.MACAddress[5] = Convert.ToString(serverData[i], 16).PadLeft(2, '0');
                                break;
                        }
                    }
                }
                return blnRtn;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 历史记录参数
        /// </summary>
        /// <param name="clsTorterix100"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetTrendLog(string strIP, int iPort, string portName,
            int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix100 clsTorterix100, ref string strMsg)
        {
            bool blnRtn = false;
            try
            {
                // The six bytes split as follows: bytes 0 and 1 together form
                // DirectionLog_Interval, and bytes 2 to 5 fill the four DirectionLog_Type slots,
                // one byte each.
                byte[] serverData = new byte[6];
                blnRtn = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                            strDeviceAddress, "03", "84D", null, ref serverData, ref strMsg);
                if (blnRtn)
                {
                    // The interval is taken from two bytes starting at offset 0 through
                    // BaseData.ByteToUInt16, which fixes their byte order. The type bytes
                    // therefore start at index 2.
                    clsTorterix100.DirectionLog_Interval = BaseData.BaseData.ByteToUInt16(serverData, 0);
                    // DirectionLog_Type is filled in place, so it must already hold at least four
                    // elements.
                    clsTorterix100.DirectionLog_Type[0] = serverData[2];
                    clsTorterix100.DirectionLog_Type[1] = serverData[3];
                    clsTorterix100.DirectionLog_Type[2] = serverData[4];
                    clsTorterix100.DirectionLog_Type[3] = serverData[5];
                }
                return blnRtn;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// This copy of GetTrendLog reads from "841" instead of "84D". Both write
        /// DirectionLog_Interval and DirectionLog_Type, so after calling both, clsTorterix100 holds
        /// whatever the later call read.
        /// </summary>
        public static bool GetTrendLog2(string strIP, int iPort, string portName,
            int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix100 clsTorterix100, ref string strMsg)
        {
            bool blnRtn = false;
            try
            {
                byte[] serverData = new byte[6];
                blnRtn = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                            strDeviceAddress, "03", "841", null, ref serverData, ref strMsg);
                if (blnRtn)
                {
                    clsTorterix100.DirectionLog_Interval = BaseData.BaseData.ByteToUInt16(serverData, 0);
                    clsTorterix100.DirectionLog_Type[0] = serverData[2];
                    clsTorterix100.DirectionLog_Type[1] = serverData[3];
                    clsTorterix100.DirectionLog_Type[2] = serverData[4];
                    clsTorterix100.DirectionLog_Type[3] = serverData[5];
                }
                return blnRtn;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 越限值参数
        /// </summary>
        /// <param name="clsTorterix100"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetLimitLog(string strIP, int iPort, string portName,
            int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix100 clsTorterix100, ref string strMsg)
        {
            bool blnRtn = false;
            try
            {
                // Sixteen 16-bit values fill the 4×4 MoreLimited array row by row. Element [i, j]
                // takes serverData[i * 4 + j], so [2, 1] takes index 9 and [3, 3] takes index 15.
                ushort[] serverData = new ushort[16];
                blnRtn = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                            strDeviceAddress, "03", "850", null, ref serverData, ref strMsg);
                if (blnRtn)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        for (int j = 0; j < 4; j++)
                        {
                            // MoreLimited is filled in place, not replaced, so it must already be
                            // a two-dimensional array of at least 4×4 on clsTorterix100.
                            clsTorterix100.MoreLimited[i, j] = serverData[i * 4 + j];
                        }
                    }
                }
                return blnRtn;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// This uses the same 4×4 row-by-row unpacking as GetLimitLog, but reads from "844" instead
        /// of "850". Both write MoreLimited, so the later call's values are the ones that remain.
        /// </summary>
        public static bool GetLimitLog2(string strIP, int iPort, string portName,
            int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix100 clsTorterix100, ref string strMsg)
        {
            bool blnRtn = false;
            try
            {
                ushort[] serverData = new ushort[16];
                blnRtn = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                            strDeviceAddress, "03", "844", null, ref serverData, ref strMsg);
                if (blnRtn)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        for (int j = 0; j < 4; j++)
                        {
                            clsTorterix100.MoreLimited[i, j] = serverData[i * 4 + j];
                        }
                    }
                }
                return blnRtn;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region 写入

        /// <summary>
        /// 系统设置
        /// </summary>
        /// <param name="clsTorterix100"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetSystemSetting(string strIP, int iPort, string portName,
            int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix100 clsTorterix100, ref string strMsg)
        {
            try
            {
                short[] serverData = new short[2];
                // Two byte-sized settings share register 0: CycShow in the high byte and the
                // brightness code in the low byte. The code is 4 - Light, the inverse of the read
                // in GetSystemSetting: CycShow 1 and Light 1 give 0x0103. CycShow of 128 or more
                // makes the short negative.
                serverData[0] = (short)(clsTorterix100.CycShow << 8);
                // The low byte is added rather than masked in, so a Light above 4 makes 4 - Light
                // negative and borrows from the high byte. For example, CycShow 1 and Light 5 give
                // 0x0100 + (-1) = 0x00FF.
                serverData[0] += (short)(4 - clsTorterix100.Light);
                // LithtingTime is sent whole as the second register, so this write covers two
                // consecutive registers starting at "802".
                serverData[1] = (short)clsTorterix100.LithtingTime;

                // Function code "16" writes multiple registers. Unlike the reads, nothing is
                // copied into clsTorterix100, and the result of GETorSET is returned directly.
                return SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                            strDeviceAddress, "16", "802", null, ref serverData, ref strMsg);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 扩展模块
        /// </summary>
        /// <param name="clsTorterix100"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetExpansionModule(string strIP, int iPort, string portName,
            int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix100 clsTorterix100, ref string strMsg)
        {
            try
            {
                short[] serverData = new short[2];
                // These are the same two registers that GetExpansionModule reads at "914". In an
                // unchecked context the short cast keeps the low 16 bits, so a value of 40000 goes
                // out with the bit pattern 0x9C40, which the short holds as -25536.
                serverData[0] = (short)clsTorterix100.ExpansionModule_Function;
                serverData[1] = (short)clsTorterix100.ExpansionModule_Communication;

                return SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                            strDeviceAddress, "16", "914", null, ref serverData, ref strMsg);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 通讯参数
        /// </summary>
        /// <param name="clsTorterix100"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetCommParameter(string strIP, int iPort, string portName,
            int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix100 clsTorterix100, ref string strMsg)
        {
            try
            {
                // Four registers hold two sets of settings. Register 0 has DeviceAddress1 in the
                // high byte and BaudRate1 in the low byte, and register 1 has DataFormat1 in the
                // high byte. Registers 2 and 3 repeat that layout for the second set.
                // DeviceAddress1 = 5 with BaudRate1 = 2 gives 0x0502.
                short[] serverData = new short[4];
                serverData[0] = (short)(clsTorterix100.DeviceAddress1 << 8);
                // The baud value is added, not masked. Values from 0 to 255 stay in the low byte,
                // while 256 would carry 1 into the address byte.
                serverData[0] += (short)clsTorterix100.BaudRate1;
                // Only the high byte is set here, so the low byte of registers 1 and 3 is always
                // sent as 0. DataFormat1 = 3 gives 0x0300.
                serverData[1] = (short)(clsTorterix100.DataFormat1 << 8);
                serverData[2] = (short)(clsTorterix100.DeviceAddress2 << 8);
                serverData[2] += (short)clsTorterix100.BaudRate2;
                serverData[3] = (short)(clsTorterix100.DataFormat2 << 8);

                return SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                            strDeviceAddress, "16", "804", null, ref serverData, ref strMsg);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 信号输入通道
        /// </summary>
        /// <param name="clsTorterix100"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetSignalInput(string strIP, int iPort, string portName,
            int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix100 clsTorterix100, ref string strMsg)
        {
            // This method sends three separate FC16 writes over one open connection: one register
            // at "808", two at "80A", then four at "80E". Each write is attempted only if the
            // previous one succeeded. If a later write fails, the earlier ones have already
            // reached the device and are not undone.
            bool blnRtn = false;
            try
            {
                short[] serverData = new short[1];
                // ConnectionMode goes into the high byte of the single register at "808", and the
                // low byte is sent as 0. For example, ConnectionMode 2 gives 0x0200.
                serverData[0] = (short)(clsTorterix100.ConnectionMode << 8);

                // A null or empty strIP selects the serial object GlobalClass.mdbs, and any other
                // value selects GlobalClass.mdbsTcpIP. SetDOClose and SetDOOpen choose the
                // transport by the same rule.
                if (string.IsNullOrEmpty(strIP))
                {
                    // Locking the shared object keeps other code that locks it from opening,
                    // sending on or closing it while this Open, write and Close sequence runs.
                    lock (GlobalClass.mdbs)
                    {
                        // Open receives the full serial settings on every call. If it returns
                        // false, nothing is sent and strMsg carries the status from the open
                        // attempt.
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            blnRtn = GlobalClass.mdbs.SendFc16(strDeviceAddress, "808", 1, serverData);
                            // strMsg is overwritten after each step, so on return it describes
                            // only the latest step attempted, not the earlier ones.
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (blnRtn)
                            {
                                // serverData is replaced by a new array before each write so that
                                // its length matches the register count passed to SendFc16: 1, 2
                                // and then 4.
                                serverData = new short[2];
                                // U_Two and I_Two each take one register and are sent as a pair
                                // starting at "80A".
                                serverData[0] = (short)clsTorterix100.U_Two;
                                serverData[1] = (short)clsTorterix100.I_Two;
                                blnRtn = GlobalClass.mdbs.SendFc16(strDeviceAddress, "80A", 2, serverData);
                                strMsg = GlobalClass.mdbs.modbusStatus;
                                if (blnRtn)
                                {
                                    // U_One and I_One each take two registers, with the high word
                                    // first and the low word second. For example, 0x00012345 is
                                    // sent as 0x0001 followed by 0x2345.
                                    serverData = new short[4];
                                    serverData[0] = BaseData.BaseData.Long32LToShort(clsTorterix100.U_One);
                                    serverData[1] = BaseData.BaseData.Long32HToShort(clsTorterix100.U_One);
                                    serverData[2] = BaseData.BaseData.Long32LToShort(clsTorterix100.I_One);
                                    serverData[3] = BaseData.BaseData.Long32HToShort(clsTorterix100.I_One);
                                    blnRtn = GlobalClass.mdbs.SendFc16(strDeviceAddress, "80E", 4, serverData);
                                    strMsg = GlobalClass.mdbs.modbusStatus;
                                }
                            }
                            // Close runs after the writes whether or not they succeeded. A failed
                            // Close makes the whole result false and replaces the write status in
                            // strMsg with the close status, even when every write succeeded.
                            if (!GlobalClass.mdbs.Close())
                            {
                                strMsg = GlobalClass.mdbs.modbusStatus;
                                return false;
                            }
                            else
                                return blnRtn;
                        }
                        else
                        {
                            // When Open fails, no write is attempted and Close is not called.
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            return false;
                        }
                    }
                }
                else
                {
                    // The TCP branch repeats the serial branch step for step on
                    // GlobalClass.mdbsTcpIP, under its own lock, with Open taking only the address
                    // and port.
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            blnRtn = GlobalClass.mdbsTcpIP.SendFc16(strDeviceAddress, "808", 1, serverData);
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            if (blnRtn)
                            {
                                serverData = new short[2];
                                serverData[0] = (short)clsTorterix100.U_Two;
                                serverData[1] = (short)clsTorterix100.I_Two;
                                blnRtn = GlobalClass.mdbsTcpIP.SendFc16(strDeviceAddress, "80A", 2, serverData);
                                strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                                if (blnRtn)
                                {
                                    serverData = new short[4];
                                    serverData[0] = BaseData.BaseData.Long32LToShort(clsTorterix100.U_One);
                                    serverData[1] = BaseData.BaseData.Long32HToShort(clsTorterix100.U_One);
                                    serverData[2] = BaseData.BaseData.Long32LToShort(clsTorterix100.I_One);
                                    serverData[3] = BaseData.BaseData.Long32HToShort(clsTorterix100.I_One);
                                    blnRtn = GlobalClass.mdbsTcpIP.SendFc16(strDeviceAddress, "80E", 4, serverData);
                                    strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                                }
                            }
                            if (!GlobalClass.mdbsTcpIP.Close())
                            {
                                strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                                return false;
                            }
                            else
                                return blnRtn;
                        }
                        else
                        {
                            // As in the serial branch, a failed Open returns false with the open
                            // status and skips both the writes and Close.
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            return false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 设置AO输出设置
        /// </summary>
        /// <param name="clsTorterix100"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetAO(string strIP, int iPort, string portName,
            int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix100 clsTorterix100, ref string strMsg)
        {
            try
            {
                // Sixteen registers at "812" hold four per analog output, in the order Model,
                // Project, Lower, Upper. Output n starts at index (n - 1) * 4, so AO_3 occupies
                // indices 8 to 11.
                short[] serverData = new short[16];
                // Each property is cast to short on its own with no byte packing, so each one maps
                // to a whole register.
                serverData[0] = (short)clsTorterix100.AO_1_Model;
                serverData[1] = (short)clsTorterix100.AO_1_Project;
                serverData[2] = (short)clsTorterix100.AO_1_Lower;
                serverData[3] = (short)clsTorterix100.AO_1_Upper;
                serverData[4] = (short)clsTorterix100.AO_2_Model;
                serverData[5] = (short)clsTorterix100.AO_2_Project;
                serverData[6] = (short)clsTorterix100.AO_2_Lower;
                serverData[7] = (short)clsTorterix100.AO_2_Upper;
                serverData[8] = (short)clsTorterix100.AO_3_Model;
                serverData[9] = (short)clsTorterix100.AO_3_Project;
                serverData[10] = (short)clsTorterix100.AO_3_Lower;
                serverData[11] = (short)clsTorterix100.AO_3_Upper;
                serverData[12] = (short)clsTorterix100.AO_4_Model;
                serverData[13] = (short)clsTorterix100.AO_4_Project;
                serverData[14] = (short)clsTorterix100.AO_4_Lower;
                serverData[15] = (short)clsTorterix100.AO_4_Upper;

                return SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                            strDeviceAddress, "16", "812", null, ref serverData, ref strMsg);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 设置AO输出设置(2个AO)
        /// </summary>
        /// <param name="clsTorterix100"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetAO2(string strIP, int iPort, string portName,
            int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix100 clsTorterix100, ref string strMsg)
        {
            try
            {
                // This uses the same start address and per-output layout as SetAO, but writes only
                // the first two outputs' eight registers. Registers for later outputs are not touched.
                short[] serverData = new short[8];
                serverData[0] = (short)clsTorterix100.AO_1_Model;
                serverData[1] = (short)clsTorterix100.AO_1_Project;
                serverData[2] = (short)clsTorterix100.AO_1_Lower;
                serverData[3] = (short)clsTorterix100.AO_1_Upper;
                serverData[4] = (short)clsTorterix100.AO_2_Model;
                serverData[5] = (short)clsTorterix100.AO_2_Project;
                serverData[6] = (short)clsTorterix100.AO_2_Lower;
                serverData[7] = (short)clsTorterix100.AO_2_Upper;

                return SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                            strDeviceAddress, "16", "812", null, ref serverData, ref strMsg);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 设置DO输出设置(4个DO)
        /// </summary>
        /// <param name="clsTorterix100"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetDO(string strIP, int iPort, string portName,
            int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix100 clsTorterix100, ref string strMsg)
        {
            try
            {
                // Twenty-four registers at "822" hold six per digital output, in the order Model,
                // PulseWidth, Project, AlarmThreshold, Hysteresis, AlarmDelay. Output n starts at
                // (n - 1) * 6, so DO_3 begins at index 12.
                short[] serverData = new short[24];
                serverData[0] = (short)clsTorterix100.DO_1_Model;
                serverData[1] = (short)clsTorterix100.DO_1_PulseWidth;
                serverData[2] = (short)clsTorterix100.DO_1_Project;
                serverData[3] = (short)clsTorterix100.DO_1_AlarmThreshold;
                serverData[4] = (short)clsTorterix100.DO_1_Hysteresis;
                serverData[5] = (short)clsTorterix100.DO_1_AlarmDelay;
                serverData[6] = (short)clsTorterix100.DO_2_Model;
                serverData[7] = (short)clsTorterix100.DO_2_PulseWidth;
                serverData[8] = (short)clsTorterix100.DO_2_Project;
                serverData[9] = (short)clsTorterix100.DO_2_AlarmThreshold;
                serverData[10] = (short)clsTorterix100.DO_2_Hysteresis;
                serverData[11] = (short)clsTorterix100.DO_2_AlarmDelay;
                serverData[12] = (short)clsTorterix100.DO_3_Model;
                serverData[13] = (short)clsTorterix100.DO_3_PulseWidth;
                serverData[14] = (short)clsTorterix100.DO_3_Project;
                serverData[15] = (short)clsTorterix100.DO_3_AlarmThreshold;
                serverData[16] = (short)clsTorterix100.DO_3_Hysteresis;
                serverData[17] = (short)clsTorterix100.DO_3_AlarmDelay;
                serverData[18] = (short)clsTorterix100.DO_4_Model;
                serverData[19] = (short)clsTorterix100.DO_4_PulseWidth;
                serverData[20] = (short)clsTorterix100.DO_4_Project;
                serverData[21] = (short)clsTorterix100.DO_4_AlarmThreshold;
                serverData[22] = (short)clsTorterix100.DO_4_Hysteresis;
                serverData[23] = (short)clsTorterix100.DO_4_AlarmDelay;

                // All four outputs go out in this one multi-register write, and its result is
                // returned as it is, with no retry in this method.
                return SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                            strDeviceAddress, "16", "822", null, ref serverData, ref strMsg);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 设置DO输出设置(2个DO)
        /// </summary>
        /// <param name="clsTorterix100"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetDO2(string strIP, int iPort, string portName,
            int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix100 clsTorterix100, ref string strMsg)
        {
            try
            {
                // These are the first twelve registers of the SetDO layout at the same address
                // "822", covering DO_1 and DO_2 only. The registers that SetDO uses for DO_3 and
                // DO_4 are not written.
                short[] serverData = new short[12];
                serverData[0] = (short)clsTorterix100.DO_1_Model;
                serverData[1] = (short)clsTorterix100.DO_1_PulseWidth;
                serverData[2] = (short)clsTorterix100.DO_1_Project;
                serverData[3] = (short)clsTorterix100.DO_1_AlarmThreshold;
                serverData[4] = (short)clsTorterix100.DO_1_Hysteresis;
                serverData[5] = (short)clsTorterix100.DO_1_AlarmDelay;
                serverData[6] = (short)clsTorterix100.DO_2_Model;
                serverData[7] = (short)clsTorterix100.DO_2_PulseWidth;
                serverData[8] = (short)clsTorterix100.DO_2_Project;
                serverData[9] = (short)clsTorterix100.DO_2_AlarmThreshold;
                serverData[10] = (short)clsTorterix100.DO_2_Hysteresis;
                serverData[11] = (short)clsTorterix100.DO_2_AlarmDelay;

                return SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                            strDeviceAddress, "16", "822", null, ref serverData, ref strMsg);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 关仪表
        /// </summary>
        /// <param name="iChannel"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetDOClose(string strIP, int iPort, string portName,
            int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, int iChannel, ref string strMsg)
        {
            // This writes one coil with function code 05 instead of registers. iChannel counts
            // from 1, and the coil address is iChannel - 1 turned into decimal text, so channel 1
            // uses "0" and channel 4 uses "3". An iChannel of 0 would give "-1".
            bool blnRtn = false;
            try
            {
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // SetDOClose sends true as the coil value and SetDOOpen sends false;
                            // apart from that, the two methods follow the same steps.
                            blnRtn = GlobalClass.mdbs.SendFc05(strDeviceAddress, (iChannel - 1).ToString(), true);
                            strMsg = GlobalClass.mdbs.modbusStatus;

                            // As in SetSignalInput, a failed Close overrides the coil result with
                            // false and puts the close status in strMsg.
                            if (!GlobalClass.mdbs.Close())
                            {
                                strMsg = GlobalClass.mdbs.modbusStatus;
                                return false;
                            }
                            else
                                return blnRtn;
                        }
                        else
                        {
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            return false;
                        }
                    }
                }
                else
                {
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            // The TCP branch uses the same zero-based coil address and the same
                            // true value as the serial branch.
                            blnRtn = GlobalClass.mdbsTcpIP.SendFc05(strDeviceAddress, (iChannel - 1).ToString(), true);
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;


                            if (!GlobalClass.mdbsTcpIP.Close())
                            {
                                strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                                return false;
                            }
                            else
                                return blnRtn;
                        }
                        else
                        {
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            return false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 开仪表
        /// </summary>
        /// <param name="iChannel"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetDOOpen(string strIP, int iPort, string portName,
            int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, int iChannel, ref string strMsg)
        {
            bool blnRtn = false;
            try
            {
                // The transport rule, the locking and the Open, send, Close order are the same as
                // in SetDOClose.
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // The coil value here is false, the opposite of SetDOClose, and the
                            // coil address is again iChannel - 1.
                            blnRtn = GlobalClass.mdbs.SendFc05(strDeviceAddress, (iChannel - 1).ToString(), false);
                            strMsg = GlobalClass.mdbs.modbusStatus;

                            if (!GlobalClass.mdbs.Close())
                            {
                                strMsg = GlobalClass.mdbs.modbusStatus;
                                return false;
                            }
                            else
                                return blnRtn;
                        }
                        else
                        {
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            return false;
                        }
                    }
                }
                else
                {
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            blnRtn = GlobalClass.mdbsTcpIP.SendFc05(strDeviceAddress, (iChannel - 1).ToString(), false);
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;


                            if (!GlobalClass.mdbsTcpIP.Close())
                            {
                                strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                                return false;
                            }
                            else
                                return blnRtn;
                        }
                        else
                        {
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            return false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 时段及费率设置
        /// </summary>
        /// <param name="clsTorterix100"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetTimeSegment(string strIP, int iPort, string portName,
            int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix100 clsTorterix100, ref string strMsg)
        {
            try
            {
                // Eighteen registers at "83A" hold the schedule. Registers 0 to 11 hold twelve
                // time points, each with the hour in the high byte and the minute in the low byte.
                // Registers 12 to 17 hold twelve rate codes, two per register, with the
                // odd-numbered rate high and the even-numbered rate low.
                short[] serverData = new short[18];
                // Hour 8 and minute 30 give (8 << 8) + 30 = 0x081E, which is 2078. Because the
                // minute is added rather than masked, a minute above 255 would carry into the hour
                // byte.
                serverData[0] = (short)(clsTorterix100.PeriodOfTime_1_Hour << 8);
                serverData[0] += (short)clsTorterix100.PeriodOfTime_1_Minute;
                serverData[1] = (short)(clsTorterix100.PeriodOfTime_2_Hour << 8);
                serverData[1] += (short)clsTorterix100.PeriodOfTime_2_Minute;
                serverData[2] = (short)(clsTorterix100.PeriodOfTime_3_Hour << 8);
                serverData[2] += (short)clsTorterix100.PeriodOfTime_3_Minute;
                serverData[3] = (short)(clsTorterix100.PeriodOfTime_4_Hour << 8);
                serverData[3] += (short)clsTorterix100.PeriodOfTime_4_Minute;
                serverData[4] = (short)(clsTorterix100.PeriodOfTime_5_Hour << 8);
                serverData[4] += (short)clsTorterix100.PeriodOfTime_5_Minute;
                serverData[5] = (short)(clsTorterix100.PeriodOfTime_6_Hour << 8);
                serverData[5] += (short)clsTorterix100.PeriodOfTime_6_Minute;
                serverData[6] = (short)(clsTorterix100.PeriodOfTime_7_Hour << 8);
                serverData[6] += (short)clsTorterix100.PeriodOfTime_7_Minute;
                serverData[7] = (short)(clsTorterix100.PeriodOfTime_8_Hour << 8);
                serverData[7] += (short)clsTorterix100.PeriodOfTime_8_Minute;
                serverData[8] = (short)(clsTorterix100.PeriodOfTime_9_Hour << 8);
                serverData[8] += (short)clsTorterix100.PeriodOfTime_9_Minute;
                serverData[9] = (short)(clsTorterix100.PeriodOfTime_10_Hour << 8);
                serverData[9] += (short)clsTorterix100.PeriodOfTime_10_Minute;
                serverData[10] = (short)(clsTorterix100.PeriodOfTime_11_Hour << 8);
                serverData[10] += (short)clsTorterix100.PeriodOfTime_11_Minute;
                serverData[11] = (short)(clsTorterix100.PeriodOfTime_12_Hour << 8);
                serverData[11] += (short)clsTorterix100.PeriodOfTime_12_Minute;
                // Rate1 = 1 and Rate2 = 3 give 0x0103. The remaining pairs follow the same
                // pattern, up to Rate11 and Rate12 in register 17.
                serverData[12] = (short)(clsTorterix100.Rate1 << 8);
                serverData[12] += (short)clsTorterix100.Rate2;
                serverData[13] = (short)(clsTorterix100.Rate3 << 8);
                serverData[13] += (short)clsTorterix100.Rate4;
                serverData[14] = (short)(clsTorterix100.Rate5 << 8);
                serverData[14] += (short)clsTorterix100.Rate6;
                serverData[15] = (short)(clsTorterix100.Rate7 << 8);
                serverData[15] += (short)clsTorterix100.Rate8;
                serverData[16] = (short)(clsTorterix100.Rate9 << 8);
                serverData[16] += (short)clsTorterix100.Rate10;
                serverData[17] = (short)(clsTorterix100.Rate11 << 8);
                serverData[17] += (short)clsTorterix100.Rate12;

                // Like the other writes, this returns GETorSET's result without changing
                // clsTorterix100.
                return SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                            strDeviceAddress, "16", "83A", null, ref serverData, ref strMsg);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// This builds the same 18-register payload as SetTimeSegment, with the same packing, and
        /// sends it to "82E" instead of "83A".
        /// </summary>
        public static bool SetTimeSegment2(string strIP, int iPort, string portName,
            int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix100 clsTorterix100, ref string strMsg)
        {
            try
            {
                short[] serverData = new short[18];
                serverData[0] = (short)(clsTorterix100.PeriodOfTime_1_Hour << 8);
                serverData[0] += (short)clsTorterix100.PeriodOfTime_1_Minute;
                serverData[1] = (short)(clsTorterix100.PeriodOfTime_2_Hour << 8);
                serverData[1] += (short)clsTorterix100.PeriodOfTime_2_Minute;
                serverData[2] = (short)(clsTorterix100.PeriodOfTime_3_Hour << 8);
                serverData[2] += (short)clsTorterix100.PeriodOfTime_3_Minute;
                serverData[3] = (short)(clsTorterix100.PeriodOfTime_4_Hour << 8);
                serverData[3] += (short)clsTorterix100.PeriodOfTime_4_Minute;
                serverData[4] = (short)(clsTorterix100.PeriodOfTime_5_Hour << 8);
                serverData[4] += (short)clsTorterix100.PeriodOfTime_5_Minute;
                serverData[5] = (short)(clsTorterix100.PeriodOfTime_6_Hour << 8);
                serverData[5] += (short)clsTorterix100.PeriodOfTime_6_Minute;
                serverData[6] = (short)(clsTorterix100.PeriodOfTime_7_Hour << 8);
                serverData[6] += (short)clsTorterix100.PeriodOfTime_7_Minute;
                serverData[7] = (short)(clsTorterix100.PeriodOfTime_8_Hour << 8);
                serverData[7] += (short)clsTorterix100.PeriodOfTime_8_Minute;
                serverData[8] = (short)(clsTorterix100.PeriodOfTime_9_Hour << 8);
                serverData[8] += (short)clsTorterix100.PeriodOfTime_9_Minute;
                serverData[9] = (short)(clsTorterix100.PeriodOfTime_10_Hour << 8);
                serverData[9] += (short)clsTorterix100.PeriodOfTime_10_Minute;
                serverData[10] = (short)(clsTorterix100.PeriodOfTime_11_Hour << 8);
                serverData[10] += (short)clsTorterix100.PeriodOfTime_11_Minute;
                serverData[11] = (short)(clsTorterix100.PeriodOfTime_12_Hour << 8);
                serverData[11] += (short)clsTorterix100.PeriodOfTime_12_Minute;
                serverData[12] = (short)(clsTorterix100.Rate1 << 8);
                serverData[12] += (short)clsTorterix100.Rate2;
                serverData[13] = (short)(clsTorterix100.Rate3 << 8);
                serverData[13] += (short)clsTorterix100.Rate4;
                serverData[14] = (short)(clsTorterix100.Rate5 << 8);
                serverData[14] += (short)clsTorterix100.Rate6;
                serverData[15] = (short)(clsTorterix100.Rate7 << 8);
                serverData[15] += (short)clsTorterix100.Rate8;
                serverData[16] = (short)(clsTorterix100.Rate9 << 8);
                serverData[16] += (short)clsTorterix100.Rate10;
                serverData[17] = (short)(clsTorterix100.Rate11 << 8);
                serverData[17] += (short)clsTorterix100.Rate12;

                return SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                            strDeviceAddress, "16", "82E", null, ref serverData, ref strMsg);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
    }
}
