/*
 * Reads status and configuration blocks from a Torterix100 meter over Modbus and copies the
 * decoded values into a caller-supplied ClsTorterix100. An empty or null strIP selects
 * GlobalClass's shared serial client; any other value selects its shared TCP client. The
 * trend-log, DO-status and DI-status readers drive those clients directly: each call locks the
 * client, opens it, sends its requests and closes it. The parameter readers pass function "03", a
 * start address string and a buffer sized to the block to SharingFunction.GETorSET, then map byte
 * or word offsets onto named fields. Fields are written only from data that was received, each
 * method reports through a bool and strMsg, and exceptions are rethrown to the caller.
 */
using System;
using MeterDataStructure;
using BaseData;

namespace MeterRW
{
    public partial class Torterix100
    {
        /// <summary>
        ///  趋势记录 数值
        /// </summary>
        public static bool GetTrendLog_Value(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsTorterix100 clsTorterix100, ref string strMsg)
        {
            // blnResult starts false, so a failed Open returns false with no records written. Each
            // successful record sets it true and the first failure sets it false again, so the
            // final value is true only when all 360 reads succeed.
            bool blnResult = false;
            try
            {
                // The meter holds 360 trend records. Each flag marks whether that record was
                // actually read, so only received records overwrite the old values in clsTorterix100.
                bool[] blnArray = new bool[360];
                // Each record buffer is 14 bytes, which matches the 7 registers requested per
                // read. SendFc03 fills the buffer for that record index, passed by ref.
                byte[][] btArray = new byte[360][];
                for (int i = 0; i < 360; i++)
                {
                    btArray[i] = new byte[14];
                }

                // An empty or null strIP selects the serial client, opened with portName and the
                // line settings. Any other value selects the TCP client, opened with strIP and
                // iPort. The serial settings are ignored on the TCP path, and iPort is ignored on
                // the serial path.
                if (string.IsNullOrEmpty(strIP))
                {
                    // The lock on the shared serial client keeps Open, the whole 360-read loop and
                    // Close from interleaving with any other method that locks the same object.
                    // One trend download therefore holds the port until it finishes or fails.
                    lock (GlobalClass.mdbs)
                    {
                        // Records lie back to back from 0xC000, 7 registers each, so record i
                        // starts at 0xC000 + 7*i. Record 1 starts at 0xC007, and the last, record
                        // 359, at 0xC9D1 (51665), which still fits the UInt16 conversion below.
                        int startAddress = 0xC000;

                        // If Open fails, no request is sent, every flag stays false and strMsg
                        // receives the client's status text.
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            for (int i = 0; i < 360; i++)
                            {
                                // strDeviceAddress is parsed as hexadecimal, so "1F" addresses
                                // slave 31. A non-hex string makes Convert.ToByte throw before
                                // anything is sent, and the exception reaches the caller through
                                // the catch below.
                                if (GlobalClass.mdbs.SendFc03(Convert.ToByte(strDeviceAddress, 16), Convert.ToUInt16(startAddress), 7, ref btArray[i]))
                                {
                                    blnArray[i] = true;
                                    blnResult = true;
                                    // The pause after each successful record spaces the requests
                                    // on the serial line. The TCP branch waits 10 ms instead of 20
                                    // ms.
                                    System.Threading.Thread.Sleep(20);
                                }
                                else
                                {
                                    blnArray[i] = false;
                                    blnResult = false;
                                    strMsg = GlobalClass.mdbs.modbusStatus;
                                    // The download stops at the first failed record. Records
                                    // before it keep their true flags and are still decoded below,
                                    // while later records keep their previous values in
                                    // clsTorterix100.
                                    break;
                                }
                                // Stepping by 7 keeps each request aligned with the next record.
                                // The register count of 7, this step and the 14-byte buffers must
                                // change together.
                                startAddress += 7;
                            }

                            // Close is reached only when Open succeeded, whether the loop ran to
                            // the end or broke early.
                            GlobalClass.mdbs.Close();
                        }
                        else
                        {
                            strMsg = GlobalClass.mdbs.modbusStatus;
                        }
                    }
                }
                else
                {
                    // The TCP client has its own lock, so it follows the same sequence as the
                    // serial branch without waiting on serial users. A serial download and a TCP
                    // download can therefore proceed at the same time.
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        int startAddress = 0xC000;

                        // Open takes only the host and port here; the timeouts and line settings
                        // play no part on this path.
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            for (int i = 0; i < 360; i++)
                            {
                                // The same hex parse of strDeviceAddress, with the same 7-register
                                // request per record, so both paths fill the buffers identically.
                                if (GlobalClass.mdbsTcpIP.SendFc03(Convert.ToByte(strDeviceAddress, 16), Convert.ToUInt16(startAddress), 7, ref btArray[i]))
                                {
                                    blnArray[i] = true;
                                    blnResult = true;
                                    System.Threading.Thread.Sleep(10);
                                }
                                else
                                {
                                    blnArray[i] = false;
                                    blnResult = false;
                                    strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                                    // As on the serial path, the break leaves every later record
                                    // flagged false, so those records are not decoded.
                                    break;
                                }
                                startAddress += 7;
                            }

                            GlobalClass.mdbsTcpIP.Close();
                        }
                        else
                        {
                            // A failed TCP Open reports the TCP client's status and leaves
                            // blnResult false.
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                        }
                    }
                }

                // Decoding runs after the connection is closed and outside both locks. Only
                // flagged records are written, so a partial download still refreshes the records
                // that arrived before the failure.
                for (int i = 0; i < 360; i++)
                {
                    if (blnArray[i])
                    {
                        // Bytes 0–5 are year, month, day, hour, minute and second. In the custom
                        // format "2000", the leading 2 is a literal followed by three zero-padded
                        // digits, so a year byte of 23 gives "2023" and 5 gives "2005". The other
                        // parts use "00", so month 3 becomes "03" and the result looks like
                        // "2023-03-07 14:05:09".
                        clsTorterix100.TrendLog_Time[i] = btArray[i][0].ToString("2000") + "-" + btArray[i][1].ToString("00") + "-" + btArray[i][2].ToString("00") + " "
                                + btArray[i][3].ToString("00") + ":" + btArray[i][4].ToString("00") + ":" + btArray[i][5].ToString("00");

                        // Bytes 6–13 hold four 16-bit values at offsets 6, 8, 10 and 12, stored in
                        // columns 0–3 of the record's row. TrendLog_Value therefore needs at least
                        // 360 rows and 4 columns, and TrendLog_Time at least 360 entries.
                        clsTorterix100.TrendLog_Value[i, 0] = BaseData.BaseData.ByteToInt16(btArray[i], 6);
                        clsTorterix100.TrendLog_Value[i, 1] = BaseData.BaseData.ByteToInt16(btArray[i], 8);
                        clsTorterix100.TrendLog_Value[i, 2] = BaseData.BaseData.ByteToInt16(btArray[i], 10);
                        clsTorterix100.TrendLog_Value[i, 3] = BaseData.BaseData.ByteToInt16(btArray[i], 12);
                    }
                }
                // True means every record arrived. False with some records refreshed means the
                // download broke partway, and strMsg then holds the status from the failing
                // request.
                return blnResult;
            }
            catch (Exception ex)
            {
                // The catch only rethrows. Parse errors, client exceptions and out-of-range writes
                // into clsTorterix100 all propagate to the caller.
                throw ex;
            }
        }

        /// <summary>
        /// 读取DO通道状态
        /// </summary>
        /// <param name="iChannels">通道个数：1,2,3,4</param>
        public static bool GetDOStatus(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, int iChannels, ClsTorterix100 clsTorterix100, ref string strMsg)
        {
            try
            {
                bool blnResult = false;
                // The buffer holds one byte per 8 channels, rounded up: 4 channels need 1 byte, 8
                // need 1 and 9 need 2. An iChannels of 0 gives an empty buffer.
                byte[] btData = new byte[iChannels % 8 == 0 ? iChannels / 8 : iChannels / 8 + 1];          /* 线圈数据 */
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // Function 01 reads iChannels coils starting at address "0". Unlike
                            // the trend download, the device and start addresses are passed to
                            // SendFc01 as strings rather than as a parsed byte and UInt16.
                            blnResult = GlobalClass.mdbs.SendFc01(strDeviceAddress, "0", iChannels, ref btData);
                            // strMsg takes the client status whether or not the read succeeded, so
                            // the caller always sees the latest request outcome on this path.
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (blnResult)
                            {
                                // arrDOStatus needs at least as many entries as the coil buffer.
                                // Each entry receives the raw byte that covers 8 channels.
                                for (int i = 0; i < btData.Length; i++)
                                {
                                    clsTorterix100.arrDOStatus[i] = btData[i];
                                }

                                // DOStatus is cleared before it is rebuilt so that repeated polls
                                // do not pile text onto the previous result.
                                clsTorterix100.DOStatus = "";

                                for (int i = 0; i < btData.Length; i++)
                                {
                                    // Each byte becomes binary text without leading zeros, so 5
                                    // gives "101". That text goes through StringDaoZhi and is
                                    // padded on the right with '0' when shorter than 8 characters.
                                    // The per-byte blocks are appended in byte order.
                                    clsTorterix100.DOStatus += BaseData.BaseData.StringDaoZhi(Convert.ToString(btData[i], 2)).PadRight(8, '0');
                                }
                            }

                            // A failed Close makes the method return false even though the coils
                            // were read and the fields already updated. strMsg still holds the
                            // read status in that case.
                            if (!GlobalClass.mdbs.Close())
                            {
                                return false;
                            }
                            return blnResult;
                        }
                        else
                        {
                            // When Open fails, the method returns false with the client status and
                            // leaves DOStatus and arrDOStatus unchanged.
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
                            // This is the same function 01 read, from address "0", on the TCP
                            // client. The decoding that follows matches the serial branch step for
                            // step.
                            blnResult = GlobalClass.mdbsTcpIP.SendFc01(strDeviceAddress, "0", iChannels, ref btData);
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            if (blnResult)
                            {
                                for (int i = 0; i < btData.Length; i++)
                                {
                                    clsTorterix100.arrDOStatus[i] = btData[i];
                                }

                                clsTorterix100.DOStatus = "";

                                for (int i = 0; i < btData.Length; i++)
                                {
                                    clsTorterix100.DOStatus += BaseData.BaseData.StringDaoZhi(Convert.ToString(btData[i], 2)).PadRight(8, '0');
                                }
                            }

                            // As on the serial path, a failed TCP Close overrides a successful
                            // read and returns false without updating strMsg.
                            if (!GlobalClass.mdbsTcpIP.Close())
                            {
                                return false;
                            }
                            return blnResult;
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
        /// 读取DI通道状态
        /// </summary>
        /// <param name="iChannels">通道个数：1,2,3,4</param>
        public static bool GetDIStatus(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, int iChannels, ClsTorterix100 clsTorterix100, ref string strMsg)
        {
            try
            {
                bool blnResult = false;
                // Discrete-input results go into ushort elements, one per 8 channels rounded up,
                // using the same sizing rule as the DO buffer; 3 channels give one element.
                ushort[] usPoint = new ushort[iChannels % 8 == 0 ? iChannels / 8 : iChannels / 8 + 1];          /* 线圈数据 */
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // Function 02 reads iChannels discrete inputs starting at address "0"
                            // into the ushort buffer.
                            blnResult = GlobalClass.mdbs.SendFc02(strDeviceAddress, "0", iChannels, ref usPoint);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (blnResult)
                            {
                                for (int i = 0; i < usPoint.Length; i++)
                                {
                                    // arrDIStatus must be at least as long as usPoint. Each
                                    // element is copied as received.
                                    clsTorterix100.arrDIStatus[i] = usPoint[i];
                                }

                                clsTorterix100.DIStatus = "";
                                for (int i = 0; i < usPoint.Length; i++)
                                {
                                    // Convert.ToString widens the ushort to int before producing
                                    // binary text. A value above 255 yields more than 8 digits,
                                    // and PadRight never shortens text, so that element's block in
                                    // DIStatus is longer than 8 characters.
                                    clsTorterix100.DIStatus += BaseData.BaseData.StringDaoZhi(Convert.ToString(usPoint[i], 2)).PadRight(8, '0');
                                }
                            }

                            // Unlike GetDOStatus, a failed Close here also replaces strMsg with
                            // the close status.
                            if (!GlobalClass.mdbs.Close())
                            {
                                strMsg = GlobalClass.mdbs.modbusStatus;
                                return false;
                            }
                            return blnResult;

                        }
                        else
                        {
                            // A failed Open returns false without touching strMsg, so the caller
                            // still sees whatever text it passed in.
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
                            // The TCP branch issues the same function 02 request and decodes it
                            // the same way as the serial branch.
                            blnResult = GlobalClass.mdbsTcpIP.SendFc02(strDeviceAddress, "0", iChannels, ref usPoint);
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            if (blnResult)
                            {
                                for (int i = 0; i < usPoint.Length; i++)
                                {
                                    clsTorterix100.arrDIStatus[i] = usPoint[i];
                                }

                                clsTorterix100.DIStatus = "";
                                for (int i = 0; i < usPoint.Length; i++)
                                {
                                    clsTorterix100.DIStatus += BaseData.BaseData.StringDaoZhi(Convert.ToString(usPoint[i], 2)).PadRight(8, '0');
                                }
                            }

                            if (!GlobalClass.mdbsTcpIP.Close())
                            {
                                strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                                return false;
                            }
                            return blnResult;

                        }
                        else
                        {
                            // As in the serial branch, a failed TCP Open leaves strMsg unchanged.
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

        #region 读取参数
        /// <summary>
        /// 读取系统设置
        /// </summary>
        public static bool GetSystemSetting(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsTorterix100 clsTorterix100, ref string strMsg)
        {
            bool blnResult = false;
            try
            {
                // No register count is passed to GETorSET, so the length of this 12-byte buffer is
                // the only size information it receives. Offsets 3, 7 and 11 are never mapped to a
                // field.
                byte[] btData = new byte[12];

                // The connection arguments are forwarded unchanged, together with function "03",
                // start "802" and a null argument. btData and strMsg come back by ref.
                blnResult = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "802", null, ref btData, ref strMsg);

                if (blnResult)
                {
                    // Each offset runs through the switch, and each case copies one byte position
                    // into one field. Positions without a case fall to default and are skipped.
                    for (int i = 0; i < btData.Length; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                // The byte at offset 0 is stored in CycShow as it is.
                                clsTorterix100.CycShow = btData[i];
                                break;
                            case 1:
                                // The Light byte is inverted, so Light = 4 − raw: raw 1 stores 3
                                // and raw 4 stores 0. Raw values above 4 match no case and leave
                                // Light unchanged.
                                switch (btData[i])
                                {
                                    case 0:
                                        clsTorterix100.Light = 4;
                                        break;
                                    case 1:
                                        clsTorterix100.Light = 3;
                                        break;
                                    case 2:
                                        clsTorterix100.Light = 2;
                                        break;
                                    case 3:
                                        clsTorterix100.Light = 1;
                                        break;
                                    case 4:
                                        clsTorterix100.Light = 0;
                                        break;
                                    default:
                                        break;
                                }
                                break;
                            case 2:
                                // LithtingTime is a 16-bit value built by BaseData.ByteToInt16
                                // from bytes 2 and 3, which is why offset 3 has no case of its
                                // own.
                                clsTorterix100.LithtingTime = BaseData.BaseData.ByteToInt16(btData, 2);
                                break;
                            case 4:
                                // Bytes 4–6 fill the first address, baud rate and format fields,
                                // and bytes 8–10 fill the second set. These are raw byte codes.
                                // GetCommParameter writes the same six fields from its own block.
                                clsTorterix100.DeviceAddress1 = btData[i];
                                break;
                            case 5:
                                clsTorterix100.BaudRate1 = btData[i];
                                break;
                            case 6:
                                clsTorterix100.DataFormat1 = btData[i];
                                break;
                            case 8:
                                clsTorterix100.DeviceAddress2 = btData[i];
                                break;
                            case 9:
                                clsTorterix100.BaudRate2 = btData[i];
                                break;
                            case 10:
                                clsTorterix100.DataFormat2 = btData[i];
                                break;
                            default:
                                break;
                        }
                    }
                }
                // Fields change only when GETorSET returned true. On false the object keeps its
                // previous settings, and strMsg holds whatever GETorSET left in it.
                return blnResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 读取通信参数
        /// </summary>
        public static bool GetCommParameter(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsTorterix100 clsTorterix100, ref string strMsg)
        {
            bool blnResult = false;
            try
            {
                // This 8-byte block has the same relative layout as bytes 4–11 of
                // GetSystemSetting. Address, baud rate and format sit at offsets 0–2 and 4–6, and
                // offsets 3 and 7 are skipped.
                byte[] btData = new byte[8];

                // Read as hexadecimal, "804" is two above GetSystemSetting's "802", and 0x808 −
                // 0x804 is 4, the number of two-byte registers that fit this 8-byte buffer.
                blnResult = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "804", null, ref btData, ref strMsg);

                if (blnResult)
                {
                    for (int i = 0; i < btData.Length; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                clsTorterix100.DeviceAddress1 = btData[i];
                                break;
                            case 1:
                                clsTorterix100.BaudRate1 = btData[i];
                                break;
                            case 2:
                                clsTorterix100.DataFormat1 = btData[i];
                                break;
                            case 4:
                                clsTorterix100.DeviceAddress2 = btData[i];
                                break;
                            case 5:
                                clsTorterix100.BaudRate2 = btData[i];
                                break;
                            case 6:
                                clsTorterix100.DataFormat2 = btData[i];
                                break;
                            default:
                                break;
                        }
                    }
                }
                // On failure none of the six communication fields are altered.
                return blnResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 读取信号输入
        /// </summary>
        public static bool GetSignalInput(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsTorterix100 clsTorterix100, ref string strMsg)
        {
            bool blnResult = false;
            try
            {
                // The 20-byte block mixes widths: one byte at offset 0, 16-bit values at offsets 4
                // and 6, and 32-bit values at offsets 12 and 16. Bytes 1–3 and 8–11 are not
                // mapped.
                byte[] btData = new byte[20];

                // Read as hexadecimal, 0x812 − 0x808 is 10 registers, which is 20 bytes at two
                // bytes each and matches this buffer.
                blnResult = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "808", null, ref btData, ref strMsg);

                if (blnResult)
                {
                    for (int i = 0; i < btData.Length; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                // ConnectionMode is copied as a raw byte code.
                                clsTorterix100.ConnectionMode = btData[i];
                                break;
                            case 4:
                                // ByteToUInt16 reads the two bytes that start at i, so offset 4
                                // covers bytes 4–5 and offset 6 covers bytes 6–7.
                                clsTorterix100.U_Two = BaseData.BaseData.ByteToUInt16(btData, i);
                                break;
                            case 6:
                                clsTorterix100.I_Two = BaseData.BaseData.ByteToUInt16(btData, i);
                                break;
                            case 12:
                                // Each 32-bit field spans four bytes: U_One comes from bytes 12–15
                                // and I_One from bytes 16–19. The last field ends on the final
                                // byte, so the buffer cannot shrink below 20 bytes without moving
                                // it.
                                clsTorterix100.U_One = BaseData.BaseData.ByteToUInt32(btData, i);
                                break;
                            case 16:
                                clsTorterix100.I_One = BaseData.BaseData.ByteToUInt32(btData, i);
                                break;
                            default:
                                break;
                        }
                    }
                }
                return blnResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 读取模拟信号输出
        /// </summary>
        public static bool GetAO(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsTorterix100 clsTorterix100, ref string strMsg)
        {
            bool blnResult = false;
            try
            {
                // The sixteen words hold four per analog output channel, in the order Model,
                // Project, Lower, Upper. Word i belongs to channel i/4 + 1 and field i % 4, so
                // word 10 is AO_3_Lower and word 15 is AO_4_Upper.
                ushort[] usData = new ushort[16];

                // This call passes a ushort buffer, so each field below is taken straight from a
                // 16-bit element with no byte conversion.
                blnResult = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "812", null, ref usData, ref strMsg);

                if (blnResult)
                {
                    for (int i = 0; i < usData.Length; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                clsTorterix100.AO_1_Model = usData[i];
                                break;
                            case 1:
                                clsTorterix100.AO_1_Project = usData[i];
                                break;
                            case 2:
                                clsTorterix100.AO_1_Lower = usData[i];
                                break;
                            case 3:
                                clsTorterix100.AO_1_Upper = usData[i];
                                break;
                            case 4:
                                clsTorterix100.AO_2_Model = usData[i];
                                break;
                            case 5:
                                clsTorterix100.AO_2_Project = usData[i];
                                break;
                            case 6:
                                clsTorterix100.AO_2_Lower = usData[i];
                                break;
                            case 7:
                                clsTorterix100.AO_2_Upper = usData[i];
                                break;
                            case 8:
                                clsTorterix100.AO_3_Model = usData[i];
                                break;
                            case 9:
                                clsTorterix100.AO_3_Project = usData[i];
                                break;
                            case 10:
                                clsTorterix100.AO_3_Lower = usData[i];
                                break;
                            case 11:
                                clsTorterix100.AO_3_Upper = usData[i];
                                break;
                            case 12:
                                clsTorterix100.AO_4_Model = usData[i];
                                break;
                            case 13:
                                clsTorterix100.AO_4_Project = usData[i];
                                break;
                            case 14:
                                clsTorterix100.AO_4_Lower = usData[i];
                                break;
                            case 15:
                                clsTorterix100.AO_4_Upper = usData[i];
                                break;
                            default:
                                break;
                        }
                    }
                }
                // On failure the sixteen AO fields keep their previous values.
                return blnResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 读取模拟信号输出
        /// </summary>
        public static bool GetAO2(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsTorterix100 clsTorterix100, ref string strMsg)
        {
            bool blnResult = false;
            try
            {
                // Reads the first 8 words from "812", so channels 1 and 2 are updated. Channels
                // 3 and 4 keep whatever values they had.
                ushort[] usData = new ushort[8];

                // The function and start address are the same as in GetAO; only the buffer length
                // differs, and that alone sets how many channels are refreshed.
                blnResult = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "812", null, ref usData, ref strMsg);

                if (blnResult)
                {
                    for (int i = 0; i < usData.Length; i++)
                    {
                        // This switch has no default, and none is needed: cases 0–7 cover every
                        // index of the 8-word buffer.
                        switch (i)
                        {
                            case 0:
                                clsTorterix100.AO_1_Model = usData[i];
                                break;
                            case 1:
                                clsTorterix100.AO_1_Project = usData[i];
                                break;
                            case 2:
                                clsTorterix100.AO_1_Lower = usData[i];
                                break;
                            case 3:
                                clsTorterix100.AO_1_Upper = usData[i];
                                break;
                            case 4:
                                clsTorterix100.AO_2_Model = usData[i];
                                break;
                            case 5:
                                clsTorterix100.AO_2_Project = usData[i];
                                break;
                            case 6:
                                clsTorterix100.AO_2_Lower = usData[i];
                                break;
                            case 7:
                                clsTorterix100.AO_2_Upper = usData[i];
                                break;
                        }
                    }
                }
                return blnResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 读取开关量信号输出
        /// </summary>
        public static bool GetDO(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsTorterix100 clsTorterix100, ref string strMsg)
        {
            bool blnResult = false;
            try
            {
                // The 24 words hold six per digital output channel: Model, PulseWidth, Project,
                // AlarmThreshold, Hysteresis, AlarmDelay. Word i goes to channel i/6 + 1 and field
                // i % 6, so word 15 is DO_3_AlarmThreshold and word 23 is DO_4_AlarmDelay.
                ushort[] usData = new ushort[24];

                // Read as hexadecimal, "822" is 16 above GetAO's "812", which equals the 16 words
                // GetAO reads. In the same way, 0x83A − 0x822 is 24, the word count here.
                blnResult = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "822", null, ref usData, ref strMsg);

                if (blnResult)
                {
                    for (int i = 0; i < usData.Length; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                clsTorterix100.DO_1_Model = usData[i];
                                break;
                            case 1:
                                clsTorterix100.DO_1_PulseWidth = usData[i];
                                break;
                            case 2:
                                clsTorterix100.DO_1_Project = usData[i];
                                break;
                            case 3:
                                clsTorterix100.DO_1_AlarmThreshold = usData[i];
                                break;
                            case 4:
                                clsTorterix100.DO_1_Hysteresis = usData[i];
                                break;
                            case 5:
                                clsTorterix100.DO_1_AlarmDelay = usData[i];
                                break;
                            case 6:
                                clsTorterix100.DO_2_Model = usData[i];
                                break;
                            case 7:
                                clsTorterix100.DO_2_PulseWidth = usData[i];
                                break;
                            case 8:
                                clsTorterix100.DO_2_Project = usData[i];
                                break;
                            case 9:
                                clsTorterix100.DO_2_AlarmThreshold = usData[i];
                                break;
                            case 10:
                                clsTorterix100.DO_2_Hysteresis = usData[i];
                                break;
                            case 11:
                                clsTorterix100.DO_2_AlarmDelay = usData[i];
                                break;
                            case 12:
                                clsTorterix100.DO_3_Model = usData[i];
                                break;
                            case 13:
                                clsTorterix100.DO_3_PulseWidth = usData[i];
                                break;
                            case 14:
                                clsTorterix100.DO_3_Project = usData[i];
                                break;
                            case 15:
                                clsTorterix100.DO_3_AlarmThreshold = usData[i];
                                break;
                            case 16:
                                clsTorterix100.DO_3_Hysteresis = usData[i];
                                break;
                            case 17:
                                clsTorterix100.DO_3_AlarmDelay = usData[i];
                                break;
                            case 18:
                                clsTorterix100.DO_4_Model = usData[i];
                                break;
                            case 19:
                                clsTorterix100.DO_4_PulseWidth = usData[i];
                                break;
                            case 20:
                                clsTorterix100.DO_4_Project = usData[i];
                                break;
                            case 21:
                                clsTorterix100.DO_4_AlarmThreshold = usData[i];
                                break;
                            case 22:
                                clsTorterix100.DO_4_Hysteresis = usData[i];
                                break;
                            case 23:
                                clsTorterix100.DO_4_AlarmDelay = usData[i];
                                break;
                            default:
                                break;
                        }
                    }
                }
                // Fields change only when the read returns true. Otherwise all 24 DO fields keep
                // their previous values.
                return blnResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 读取开关量信号输出
        /// </summary>
        public static bool GetDO2(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsTorterix100 clsTorterix100, ref string strMsg)
        {
            bool blnResult = false;
            try
            {
                // Twelve words use the same six-word layout but cover only channels 1 and 2. The
                // DO_3 and DO_4 fields are left as they were.
                ushort[] usData = new ushort[12];

                // The start is the same "822" as GetDO, so the first twelve words are identical in
                // both reads.
                blnResult = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "822", null, ref usData, ref strMsg);

                if (blnResult)
                {
                    for (int i = 0; i < usData.Length; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                clsTorterix100.DO_1_Model = usData[i];
                                break;
                            case 1:
                                clsTorterix100.DO_1_PulseWidth = usData[i];
                                break;
                            case 2:
                                clsTorterix100.DO_1_Project = usData[i];
                                break;
                            case 3:
                                clsTorterix100.DO_1_AlarmThreshold = usData[i];
                                break;
                            case 4:
                                clsTorterix100.DO_1_Hysteresis = usData[i];
                                break;
                            case 5:
                                clsTorterix100.DO_1_AlarmDelay = usData[i];
                                break;
                            case 6:
                                clsTorterix100.DO_2_Model = usData[i];
                                break;
                            case 7:
                                clsTorterix100.DO_2_PulseWidth = usData[i];
                                break;
                            case 8:
                                clsTorterix100.DO_2_Project = usData[i];
                                break;
                            case 9:
                                clsTorterix100.DO_2_AlarmThreshold = usData[i];
                                break;
                            case 10:
                                clsTorterix100.DO_2_Hysteresis = usData[i];
                                break;
                            case 11:
                                clsTorterix100.DO_2_AlarmDelay = usData[i];
                                break;
                            default:
                                break;
                        }
                    }
                }
                return blnResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 分时段
        /// </summary>
        public static bool GetTimeSegment(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsTorterix100 clsTorterix100, ref string strMsg)
        {
            bool blnResult = false;
            try
            {
                // The 36 bytes hold twelve hour/minute pairs in bytes 0–23, with period n at bytes
                // 2n−2 and 2n−1. Twelve single-byte rates follow, with Rate n at byte 23 + n.
                // Period 7 therefore uses bytes 12 and 13, and Rate5 is byte 28.
                byte[] btData = new byte[36];

                // Read as hexadecimal, 0x84C − 0x83A is 18 registers, which is 36 bytes at two
                // bytes each and matches this buffer.
                blnResult = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "83A", null, ref btData, ref strMsg);
                if (blnResult)
                {
                    for (int i = 0; i < btData.Length; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                // Hours and minutes are stored as raw bytes with no range check,
                                // so the device's values pass through unchanged.
                                clsTorterix100.PeriodOfTime_1_Hour = btData[i];
                                break;
                            case 1:
                                clsTorterix100.PeriodOfTime_1_Minute = btData[i];
                                break;
                            case 2:
                                clsTorterix100.PeriodOfTime_2_Hour = btData[i];
                                break;
                            case 3:
                                clsTorterix100.PeriodOfTime_2_Minute = btData[i];
                                break;
                            case 4:
                                clsTorterix100.PeriodOfTime_3_Hour = btData[i];
                                break;
                            case 5:
                                clsTorterix100.PeriodOfTime_3_Minute = btData[i];
                                break;
                            case 6:
                                clsTorterix100.PeriodOfTime_4_Hour = btData[i];
                                break;
                            case 7:
                                clsTorterix100.PeriodOfTime_4_Minute = btData[i];
                                break;
                            case 8:
                                clsTorterix100.PeriodOfTime_5_Hour = btData[i];
                                break;
                            case 9:
                                clsTorterix100.PeriodOfTime_5_Minute = btData[i];
                                break;
                            case 10:
                                clsTorterix100.PeriodOfTime_6_Hour = btData[i];
                                break;
                            case 11:
                                clsTorterix100.PeriodOfTime_6_Minute = btData[i];
                                break;
                            case 12:
                                clsTorterix100.PeriodOfTime_7_Hour = btData[i];
                                break;
                            case 13:
                                clsTorterix100.PeriodOfTime_7_Minute = btData[i];
                                break;
                            case 14:
                                clsTorterix100.PeriodOfTime_8_Hour = btData[i];
                                break;
                            case 15:
                                clsTorterix100.PeriodOfTime_8_Minute = btData[i];
                                break;
                            case 16:
                                clsTorterix100.PeriodOfTime_9_Hour = btData[i];
                                break;
                            case 17:
                                clsTorterix100.PeriodOfTime_9_Minute = btData[i];
                                break;
                            case 18:
                                clsTorterix100.PeriodOfTime_10_Hour = btData[i];
                                break;
                            case 19:
                                clsTorterix100.PeriodOfTime_10_Minute = btData[i];
                                break;
                            case 20:
                                clsTorterix100.PeriodOfTime_11_Hour = btData[i];
                                break;
                            case 21:
                                clsTorterix100.PeriodOfTime_11_Minute = btData[i];
                                break;
                            case 22:
                                clsTorterix100.PeriodOfTime_12_Hour = btData[i];
                                break;
                            case 23:
                                clsTorterix100.PeriodOfTime_12_Minute = btData[i];
                                break;
                            case 24:
                                // Each Rate field receives its single raw byte; there is no
                                // mapping like the one applied to Light.
                                clsTorterix100.Rate1 = btData[i];
                                break;
                            case 25:
                                clsTorterix100.Rate2 = btData[i];
                                break;
                            case 26:
                                clsTorterix100.Rate3 = btData[i];
                                break;
                            case 27:
                                clsTorterix100.Rate4 = btData[i];
                                break;
                            case 28:
                                clsTorterix100.Rate5 = btData[i];
                                break;
                            case 29:
                                clsTorterix100.Rate6 = btData[i];
                                break;
                            case 30:
                                clsTorterix100.Rate7 = btData[i];
                                break;
                            case 31:
                                clsTorterix100.Rate8 = btData[i];
                                break;
                            case 32:
                                clsTorterix100.Rate9 = btData[i];
                                break;
                            case 33:
                                clsTorterix100.Rate10 = btData[i];
                                break;
                            case 34:
                                clsTorterix100.Rate11 = btData[i];
                                break;
                            case 35:
                                clsTorterix100.Rate12 = btData[i];
                                break;
                            default:
                                break;
                        }
                    }
                }
                // On failure none of the twelve periods or rates change.
                return blnResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 分时段
        /// </summary>
        public static bool GetTimeSegment2(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsTorterix100 clsTorterix100, ref string strMsg)
        {
            bool blnResult = false;
            try
            {
                // The 36-byte layout and the target fields are the same as in GetTimeSegment, so
                // whichever of the two runs last decides the stored periods and rates.
                byte[] btData = new byte[36];

                // Only the start address differs. Read as hexadecimal, 0x82E − 0x822 is 12, the
                // word count GetDO2 reads from "822".
                blnResult = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "82E", null, ref btData, ref strMsg);
                if (blnResult)
                {
                    for (int i = 0; i < btData.Length; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                clsTorterix100.PeriodOfTime_1_Hour = btData[i];
                                break;
                            case 1:
                                clsTorterix100.PeriodOfTime_1_Minute = btData[i];
                                break;
                            case 2:
                                clsTorterix100.PeriodOfTime_2_Hour = btData[i];
                                break;
                            case 3:
                                clsTorterix100.PeriodOfTime_2_Minute = btData[i];
                                break;
                            case 4:
                                clsTorterix100.PeriodOfTime_3_Hour = btData[i];
                                break;
                            case 5:
                                clsTorterix100.PeriodOfTime_3_Minute = btData[i];
                                break;
                            case 6:
                                clsTorterix100.PeriodOfTime_4_Hour = btData[i];
                                break;
                            case 7:
                                clsTorterix100.PeriodOfTime_4_Minute = btData[i];
                                break;
                            case 8:
                                clsTorterix100.PeriodOfTime_5_Hour = btData[i];
                                break;
                            case 9:
                                clsTorterix100.PeriodOfTime_5_Minute = btData[i];
                                break;
                            case 10:
                                clsTorterix100.PeriodOfTime_6_Hour = btData[i];
                                break;
                            case 11:
                                clsTorterix100.PeriodOfTime_6_Minute = btData[i];
                                break;
                            case 12:
                                clsTorterix100.PeriodOfTime_7_Hour = btData[i];
                                break;
                            case 13:
                                clsTorterix100.PeriodOfTime_7_Minute = btData[i];
                                break;
                            case 14:
                                clsTorterix100.PeriodOfTime_8_Hour = btData[i];
                                break;
                            case 15:
                                clsTorterix100.PeriodOfTime_8_Minute = btData[i];
                                break;
                            case 16:
                                clsTorterix100.PeriodOfTime_9_Hour = btData[i];
                                break;
                            case 17:
                                clsTorterix100.PeriodOfTime_9_Minute = btData[i];
                                break;
                            case 18:
                                clsTorterix100.PeriodOfTime_10_Hour = btData[i];
                                break;
                            case 19:
                                clsTorterix100.PeriodOfTime_10_Minute = btData[i];
                                break;
                            case 20:
                                clsTorterix100.PeriodOfTime_11_Hour = btData[i];
                                break;
                            case 21:
                                clsTorterix100.PeriodOfTime_11_Minute = btData[i];
                                break;
                            case 22:
                                clsTorterix100.PeriodOfTime_12_Hour = btData[i];
                                break;
                            case 23:
                                clsTorterix100.PeriodOfTime_12_Minute = btData[i];
                                break;
                            case 24:
                                clsTorterix100.Rate1 = btData[i];
                                break;
                            case 25:
                                clsTorterix100.Rate2 = btData[i];
                                break;
                            case 26:
                                clsTorterix100.Rate3 = btData[i];
                                break;
                            case 27:
                                clsTorterix100.Rate4 = btData[i];
                                break;
                            case 28:
                                clsTorterix100.Rate5 = btData[i];
                                break;
                            case 29:
                                clsTorterix100.Rate6 = btData[i];
                                break;
                            case 30:
                                clsTorterix100.Rate7 = btData[i];
                                break;
                            case 31:
                                clsTorterix100.Rate8 = btData[i];
                                break;
                            case 32:
                                clsTorterix100.Rate9 = btData[i];
                                break;
                            case 33:
                                clsTorterix100.Rate10 = btData[i];
                                break;
                            case 34:
                                clsTorterix100.Rate11 = btData[i];
                                break;
                            case 35:
                                clsTorterix100.Rate12 = btData[i];
                                break;
                            default:
                                break;
                        }
                    }
                }
                // A false result leaves the previously stored periods and rates in place.
                return blnResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 复抄
        /// </summary>
        public static bool GetMeterCopyTime(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsTorterix100 clsTorterix100, ref string strMsg)
        {
            bool blnResult = false;
            try
            {
                // Two bytes, one register's worth: byte 0 goes to MeterReading_Day and byte 1 to
                // MeterReading_Hour, each copied raw.
                byte[] btData = new byte[2];

                // Start "84C" is where GetTimeSegment's 18-register block ends when the addresses
                // are read as hexadecimal.
                blnResult = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "84C", null, ref btData, ref strMsg);

                if (blnResult)
                {
                    clsTorterix100.MeterReading_Day = btData[0];
                    clsTorterix100.MeterReading_Hour = btData[1];
                }
                // When the read fails, MeterReading_Day and MeterReading_Hour keep their earlier
                // values, and the false result tells the caller they were not refreshed.
                return blnResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
    }
}
