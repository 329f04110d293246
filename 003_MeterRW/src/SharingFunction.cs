/*
 * Sends Modbus-style requests and fixed calibration frames to a meter over either a serial port or
 * TCP, using two shared connection objects held in GlobalClass. Every public method picks the
 * transport by whether strIP is null or empty, then works inside a lock on that shared object.
 * Most methods open the connection, run one or a few exchanges, copy the object's modbusStatus
 * text into strMsg, and close the connection before returning, so nothing stays open between
 * calls. Calibration commands are 14-byte arrays holding an address, 0x0E, a command byte, a
 * sub-command byte and 0x55 padding, and they go out through SendCalibration. Register reads and
 * writes go through the GETorSET overloads, which GetProductInfo and GetMeterType build on.
 */
using System;
using System.Text;
using MeterDataStructure;
using BaseData;

namespace MeterRW
{
    /// <summary>
    /// 电表读写功能
    /// </summary>
    public class SharingFunction
    {
        /// <summary>
        /// 设置DO接点断开/继电器(电动阀)关闭
        /// </summary>
        /// <param name="strIP"></param>
        /// <param name="iPort"></param>
        /// <param name="portName"></param>
        /// <param name="baudRate"></param>
        /// <param name="databits"></param>
        /// <param name="parity"></param>
        /// <param name="stopBits"></param>
        /// <param name="iWriteTimeOut"></param>
        /// <param name="iReadTimeOut"></param>
        /// <param name="strDeviceAddress"></param>
        /// <param name="iChannel"></param>
        /// <returns></returns>
        public static bool SetDOClose(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, int iChannel, ref string strMsg)
        {
            // Writes one coil with function 05, setting it to true, at coil address iChannel - 1
            // given as four hex digits. Channels count from 1: channel 1 gives "0000" and channel
            // 12 gives "000B". Channel 0 gives -1, which formats as "FFFFFFFF". bResult stays
            // false until the write runs, so any early exit reports failure.
            bool bResult = false;
            try
            {
                // Null or empty strIP selects the serial port and any other text selects TCP. The
                // serial settings are ignored on the TCP path, and strIP and iPort are ignored on
                // the serial path.
                if (string.IsNullOrEmpty(strIP))
                {
                    // lock needs a non-null object, so GlobalClass.mdbs must exist before any
                    // serial call. Holding it across Open, the write and Close stops another
                    // thread from reopening or closing the same port mid-exchange. The TCP path
                    // locks a different object, so a serial call and a TCP call can run at the
                    // same time.
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // The device address string is passed on as given, and the coil
                            // address is the zero-based channel in hex.
                            bResult = GlobalClass.mdbs.SendFc05(strDeviceAddress, (iChannel - 1).ToString("X4"), true);
                            // strMsg takes the status text after the write, whether or not it
                            // succeeded.
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            // A failed Close makes the method return false even when the write
                            // succeeded, and strMsg still holds the write's status rather than the
                            // close status.
                            if (!GlobalClass.mdbs.Close())
                            {
                                return false;
                            }
                        }
                        else
                        {
                            // When the port cannot be opened nothing is sent, and strMsg keeps
                            // whatever the caller passed in.
                            return false;
                        }
                    }
                }
                else
                {
                    // The TCP object is locked for the whole open, write and close, in the same
                    // way as the serial object above.
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        // Open takes only the address and port here. The timeouts given to the
                        // method are not applied on this path.
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            // This SendFc05 overload is also given the IP and port, although the
                            // connection was opened just above.
                            bResult = GlobalClass.mdbsTcpIP.SendFc05(strIP, iPort, strDeviceAddress, (iChannel - 1).ToString("X4"), true);
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            if (!GlobalClass.mdbsTcpIP.Close())
                            {
                                // As on the serial side, a failed Close outweighs a successful
                                // write.
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }

                // On this path the result is the write's own result, because both Close calls
                // succeeded.
                return bResult;
            }
            catch (Exception ex)
            {
                // Exceptions from Open, the exchange or Close reach the caller; they are not
                // turned into a false result.
                throw ex;
            }
        }

        /// <summary>
        /// 设置DO接点断开/继电器(电动阀)打开
        /// </summary>
        /// <param name="strIP"></param>
        /// <param name="iPort"></param>
        /// <param name="portName"></param>
        /// <param name="baudRate"></param>
        /// <param name="databits"></param>
        /// <param name="parity"></param>
        /// <param name="stopBits"></param>
        /// <param name="iWriteTimeOut"></param>
        /// <param name="iReadTimeOut"></param>
        /// <param name="strDeviceAddress"></param>
        /// <param name="iChannel"></param>
        /// <returns></returns>
        public static bool SetDOOpen(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, int iChannel, ref string strMsg)
        {
            // Runs the same open, write and close sequence as SetDOClose, but writes false to the
            // coil. The channel maps to coil iChannel - 1 in the same way, so channel 3 addresses
            // coil "0002".
            bool bResult = false;
            try
            {
                // The transport is chosen exactly as in SetDOClose: empty strIP means serial.
                if (string.IsNullOrEmpty(strIP))
                {
                    // This shares the serial lock with every other method here, so a DO write
                    // waits for any running calibration or read to finish.
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // false is the coil value. The two DO methods differ only in this
                            // flag.
                            bResult = GlobalClass.mdbs.SendFc05(strDeviceAddress, (iChannel - 1).ToString("X4"), false);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            // A Close failure returns false and leaves strMsg holding the write
                            // status.
                            if (!GlobalClass.mdbs.Close())
                            {
                                return false;
                            }
                        }
                        else
                        {
                            // A failed Open returns false without touching strMsg.
                            return false;
                        }
                    }
                }
                else
                {
                    // The TCP connection object is shared process-wide, so it is locked for the
                    // whole exchange.
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            // Unlike the TCP call in SetDOClose, this SendFc05 call is given only
                            // the device address, the coil address and the value.
                            bResult = GlobalClass.mdbsTcpIP.SendFc05(strDeviceAddress, (iChannel - 1).ToString("X4"), false);
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            if (!GlobalClass.mdbsTcpIP.Close())
                            {
                                // A successful write is still reported as false when Close fails.
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }

                // Reached only when Open and Close both succeeded, so the result is the write's
                // result.
                return bResult;
            }
            catch (Exception ex)
            {
                // Errors are passed up to the caller as exceptions and are not encoded in the
                // return value.
                throw ex;
            }
        }

        /// <summary>
        /// 0902检测表协议包
        /// </summary>
        /// <param name="strIP"></param>
        /// <param name="iPort"></param>
        /// <param name="portName"></param>
        /// <param name="baudRate"></param>
        /// <param name="databits"></param>
        /// <param name="parity"></param>
        /// <param name="stopBits"></param>
        /// <param name="iWriteTimeOut"></param>
        /// <param name="iReadTimeOut"></param>
        /// <param name="strDeviceAddress"></param>
        /// <param name="strStart">检测表协议包开始标识</param>
        /// <param name="strMsg">错误提示信息</param>
        /// <returns></returns>
        public static bool TestConnection(string strIP, int iPort, string portName, int baudRate, string databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, string strStart, ref string strMsg)
        {
            // Asks the meter to answer a test exchange identified by strStart, and returns whether
            // the exchange succeeded. Unlike most methods here, databits arrives as text.
            bool bResult = false;
            try
            {
                // Empty strIP selects the serial path, as in the other methods.
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        // int.Parse throws FormatException for non-numeric databits before
                        // anything is opened, and the exception is rethrown below.
                        if (GlobalClass.mdbs.Open(portName, baudRate, int.Parse(databits), parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // The address is parsed as hex, as in the other methods: "10" gives
                            // 16. Values above FF or non-hex digits throw.
                            bResult = GlobalClass.mdbs.TestConnection(Convert.ToByte(strDeviceAddress, 16), strStart);
                            // strMsg is updated only when Open succeeded, so a failed Open returns
                            // false with strMsg unchanged.
                            strMsg = GlobalClass.mdbs.modbusStatus;
                        }
                        // Close is called whether or not Open succeeded, and its result is
                        // ignored, so the return value reflects only the test exchange.
                        GlobalClass.mdbs.Close();
                    }
                }
                else
                {
                    // Same lock as the other TCP calls, so a connection test waits for any running
                    // TCP exchange.
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            // The address conversion is the same as on the serial side.
                            bResult = GlobalClass.mdbsTcpIP.TestConnection(Convert.ToByte(strDeviceAddress, 16), strStart);
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                        }
                        // As on the serial side, Close runs unconditionally and its result does
                        // not affect bResult.
                        GlobalClass.mdbsTcpIP.Close();
                    }
                }
                // False unless Open succeeded and the test exchange returned true.
                return bResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// 恢复出厂设置
        /// </summary>
        /// <param name="portName"></param>
        /// <param name="baudRate"></param>
        /// <param name="databits"></param>
        /// <param name="parity"></param>
        /// <param name="stopBits"></param>
        /// <param name="iWriteTimeOut"></param>
        /// <param name="iReadTimeOut"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool Reset(string strIP, int iPort, string portName, int baudRate, string databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, ref string strMsg)
        {
            // Delegates with address "00", which the other overload parses as hex and turns into
            // byte 0.
            try
            {
                // databits stays text here; the overload parses it itself.
                return Reset(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, "00", ref strMsg);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 恢复出厂设置
        /// </summary>
        /// <param name="portName"></param>
        /// <param name="baudRate"></param>
        /// <param name="databits"></param>
        /// <param name="parity"></param>
        /// <param name="stopBits"></param>
        /// <param name="iWriteTimeOut"></param>
        /// <param name="iReadTimeOut"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool Reset(string strIP, int iPort, string portName, int baudRate, string databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            // Sends two frames in sequence: first the enter-calibration frame through
            // SetEnterCalibration, then a frame with command 0xA5 and sub-command 0x0F. The first
            // call's bool result is not checked, and its strMsg is overwritten by the second
            // exchange, so only the second frame decides the return value.
            bool bResult = false;
            try
            {
                // SetEnterCalibration opens and closes the connection itself, so the two frames go
                // out in two separate open/close cycles, each under its own lock. int.Parse throws
                // on non-numeric databits before anything is sent.
                SetEnterCalibration(strIP, iPort, portName, baudRate, int.Parse(databits), parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, ref strMsg);
                // Only bytes 0 to 11 are filled below. Bytes 12 and 13 stay 0 and are handed to
                // SendCalibration with the rest.
                byte[] value = new byte[14];
                string str = "";
                str = strDeviceAddress;
                // The address is hex text, so "1F" gives 31. ToInt16 accepts up to four hex digits
                // and the byte cast keeps only the low byte, so "1FF" (511) becomes 0xFF. Non-hex
                // text throws FormatException.
                value[0] = (byte)Convert.ToInt16(str, 16);
                str = "0E";
                // 0x0E is the same second byte used by every frame built in this class.
                value[1] = (byte)Convert.ToInt16(str, 16);
                str = "A5";
                value[2] = (byte)Convert.ToInt16(str, 16);
                str = "0F";
                value[3] = (byte)Convert.ToInt16(str, 16);
                // 0x55 fills bytes 4 to 11, the same padding the calibration frames use.
                str = "55";
                value[4] = (byte)Convert.ToInt16(str, 16);
                value[5] = (byte)Convert.ToInt16(str, 16);
                value[6] = (byte)Convert.ToInt16(str, 16);
                value[7] = (byte)Convert.ToInt16(str, 16);
                value[8] = (byte)Convert.ToInt16(str, 16);
                value[9] = (byte)Convert.ToInt16(str, 16);
                value[10] = (byte)Convert.ToInt16(str, 16);
                value[11] = (byte)Convert.ToInt16(str, 16);

                // Transport choice as elsewhere. Both frames of a reset use the same transport
                // because the same strIP is passed to both.
                if (string.IsNullOrEmpty(strIP))
                {
                    // The lock is taken only for the second frame; another thread could use the
                    // port between the two frames.
                    lock (GlobalClass.mdbs)
                    {
                        // databits is parsed from text a second time for this Open.
                        if (GlobalClass.mdbs.Open(portName, baudRate, int.Parse(databits), parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // The finished 14-byte array goes to SendCalibration unchanged.
                            bResult = GlobalClass.mdbs.SendCalibration(value);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (!GlobalClass.mdbs.Close())
                            {
                                // A Close failure reports false even when the reset frame was
                                // accepted.
                                return false;
                            }
                        }
                        else
                        {
                            // A failed Open returns false with strMsg left from the
                            // enter-calibration step.
                            return false;
                        }
                    }
                }
                else
                {
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        // TCP Open uses only the address and port.
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            // The same frame goes to the TCP object's SendCalibration.
                            bResult = GlobalClass.mdbsTcpIP.SendCalibration(value);
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            if (!GlobalClass.mdbsTcpIP.Close())
                            {
                                return false;
                            }
                        }
                        else
                        {
                            // A failed TCP Open returns false with strMsg left from the
                            // enter-calibration step.
                            return false;
                        }
                    }
                }
                // The result of the reset frame alone.
                return bResult;
            }
            catch (Exception ex)
            {
                // Parse errors on the address or on databits surface here as exceptions.
                throw ex;
            }
        }

        /// <summary>
        /// 设置表头时间
        /// </summary>
        /// <param name="portName"></param>
        /// <param name="baudRate"></param>
        /// <param name="databits"></param>
        /// <param name="parity"></param>
        /// <param name="stopBits"></param>
        /// <param name="iWriteTimeOut"></param>
        /// <param name="iReadTimeOut"></param>
        /// <param name="datetime"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetDataTime(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, System.DateTime datetime, ref string strMsg)
        {
            try
            {
                // Delegates with address "00", so byte 0 of the frame becomes 0.
                return SetDataTime(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, "00", datetime, ref strMsg);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 设置表头时间
        /// </summary>
        /// <param name="portName"></param>
        /// <param name="baudRate"></param>
        /// <param name="databits"></param>
        /// <param name="parity"></param>
        /// <param name="stopBits"></param>
        /// <param name="iWriteTimeOut"></param>
        /// <param name="iReadTimeOut"></param>
        /// <param name="datetime"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetDataTime(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, System.DateTime datetime, ref string strMsg)
        {
            // Frame layout: address, 0x0E, command 0xA3, 0x00, then seven time bytes and one 0x55
            // pad byte. Bytes 12 and 13 stay 0. The whole frame is sent with SendCalibration, like
            // the calibration commands.
            bool bResult = false;
            try
            {
                byte[] value = new byte[14];
                string str = "";
                str = strDeviceAddress;
                // The address is hex text and cast to a byte, so "0A" gives 10 and anything above
                // FF keeps only its low byte.
                value[0] = (byte)Convert.ToInt16(str, 16);
                str = "0E";
                value[1] = (byte)Convert.ToInt16(str, 16);
                str = "A3";
                value[2] = (byte)Convert.ToInt16(str, 16);
                str = "00";
                value[3] = (byte)Convert.ToInt16(str, 16);
                // Substring(2) drops the first two digits of a four-digit year, and the rest is
                // parsed as decimal, so a year ending in 31 sends 31 (0x1F). Like the bytes below,
                // this is plain binary, not BCD.
                value[4] = (byte)ushort.Parse(datetime.Year.ToString().Substring(2));
                // Month, day, hour, minute and second all fit in a byte unchanged. A time of
                // 14:05:09 sends 0x0E, 0x05, 0x09.
                value[5] = (byte)datetime.Month;
                value[6] = (byte)datetime.Day;
                value[7] = (byte)datetime.Hour;
                value[8] = (byte)datetime.Minute;
                value[9] = (byte)datetime.Second;
                // The DayOfWeek enum runs from Sunday = 0 to Saturday = 6, so a Friday sends 5.
                value[10] = (byte)datetime.DayOfWeek;
                str = "55";
                // Only byte 11 is padded here, because bytes 4 to 10 carry the time.
                value[11] = (byte)Convert.ToInt16(str, 16);

                // Null or empty strIP selects serial, as in the other methods.
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        // databits is already an int here, unlike in Reset.
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // Sent through SendCalibration like the calibration frames.
                            bResult = GlobalClass.mdbs.SendCalibration(value);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            // A Close failure returns false and keeps the send status in strMsg.
                            if (!GlobalClass.mdbs.Close())
                            {
                                return false;
                            }
                        }
                        else
                        {
                            // A failed Open returns false with strMsg unchanged.
                            return false;
                        }
                    }
                }
                else
                {
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        // TCP Open uses only the address and port.
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            // The same frame goes over TCP.
                            bResult = GlobalClass.mdbsTcpIP.SendCalibration(value);
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            if (!GlobalClass.mdbsTcpIP.Close())
                            {
                                return false;
                            }
                        }
                        else
                        {
                            // A failed TCP Open returns false with strMsg unchanged.
                            return false;
                        }
                    }
                }

                // The send result, reached only if Open and Close succeeded.
                return bResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 读取表的型号和软件版本号 
        /// </summary>
        /// <param name="portName"></param>
        /// <param name="baudRate"></param>
        /// <param name="databits"></param>
        /// <param name="parity"></param>
        /// <param name="stopBits"></param>
        /// <param name="iWriteTimeOut"></param>
        /// <param name="iReadTimeOut"></param>
        /// <param name="MeterType"></param>
        /// <param name="SoftWareVersion"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetProductInfo(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string MeterType, ref string SoftWareVersion, ref string strMsg)
        {
            // Reads 32 registers (64 bytes) from register "700" with function 03 through GETorSET,
            // which opens, reads and closes the connection. iArrFile is null because only the "20"
            // case in GETorSET uses it.
            bool bResult = false;
            try
            {
                // GETorSET takes the register count from this buffer: 64 / 2 = 32 registers.
                byte[] value = new byte[64];
                bResult = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "700", null, ref value, ref strMsg);
                if (bResult)
                {
                    // Bytes 0 to 31 hold the type text. It is decoded with Encoding.Default, which
                    // depends on the runtime and system code page, and all NULs and spaces are
                    // removed, so "AB 12" followed by NULs becomes "AB12". Spaces inside the text
                    // disappear too.
                    MeterType = System.Text.Encoding.Default.GetString(value, 0, 32).Replace("\0", "").Replace(" ", "");
                    // Bytes 32 to 63 are the version, cleaned the same way.
                    SoftWareVersion = System.Text.Encoding.Default.GetString(value, 32, 32).Replace("\0", "").Replace(" ", "");
                }
                else
                {
                    // On failure MeterType and SoftWareVersion keep the caller's values, and
                    // strMsg holds the status GETorSET set.
                    return false;
                }

                // Always true here, because the false case returned above.
                return bResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }



        /// <summary>
        /// 仅读取表的型号
        /// </summary>
        /// <param name="portName"></param>
        /// <param name="baudRate"></param>
        /// <param name="databits"></param>
        /// <param name="parity"></param>
        /// <param name="stopBits"></param>
        /// <param name="iWriteTimeOut"></param>
        /// <param name="iReadTimeOut"></param>
        /// <param name="strMeterType"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetMeterType(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMeterType, ref string strMsg)
        {
            // Reads the same register block as GetProductInfo but only its first half: a 32-byte
            // buffer means 16 registers.
            bool bResult = false;
            try
            {
                // Growing this buffer to 64 bytes would read the version too, as GetProductInfo
                // does.
                byte[] value = new byte[32];
                bResult = GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "700", null, ref value, ref strMsg);
                if (bResult)
                {
                    // NULs and spaces are removed as in GetProductInfo.
                    strMeterType = System.Text.Encoding.Default.GetString(value, 0, 32).Replace("\0", "").Replace(" ", "");
                }
                else
                {
                    // strMeterType is left unchanged on failure.
                    return false;
                }

                return bResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// 仅读取表的型号和软件版本号
        /// </summary>
        /// <param name="portName"></param>
        /// <param name="baudRate"></param>
        /// <param name="databits"></param>
        /// <param name="parity"></param>
        /// <param name="stopBits"></param>
        /// <param name="iWriteTimeOut"></param>
        /// <param name="iReadTimeOut"></param>
        /// <param name="strMeterType"></param>
        /// <param name="strSoftWareVersion"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetMeterTypeAndSoftWareVersion(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMeterType, ref string strSoftWareVersion, ref string strMsg)
        {
            // Reads a 32-byte identification string that starts at register FF00. The whole string
            // becomes the software version, and the text before the first '.' becomes the meter
            // type. It reads the block in two 8-register halves and compares them before deciding
            // how to fill the final buffer.
            bool bResult = false;
            // bIsSame starts true, so if either half-read fails the comparison is skipped. The
            // full 16-register read below is still attempted, and that read alone can make the
            // method succeed.
            bool bIsSame = true;
            try
            {
                // value receives 16 registers from a single read. values[0] and values[1] each
                // receive 8 registers (16 bytes).
                byte[] value = new byte[32];
                byte[][] values = new byte[2][];
                for (int i = 0; i < 2; i++)
                {
                    values[i] = new byte[16];
                }
                // The serial branch opens and closes the port itself. The TCP branch below passes
                // the IP and port to each read instead.
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        // The result of Open is not used; the reads below decide bResult.
                        GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                        // FF08 lies 8 registers past FF00, so the two half-reads together cover
                        // the same 16 registers as the full read.
                        if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "FF00", 8, ref values[0]))
                        {
                            if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "FF08", 8, ref values[1]))
                            {
                                bResult = true;
                            }
                            else
                            {
                                // The second half failed, so bResult stays false and the
                                // comparison is skipped.
                                strMsg = GlobalClass.mdbs.modbusStatus;
                            }
                        }
                        else
                        {
                            strMsg = GlobalClass.mdbs.modbusStatus;
                        }

                        // Compares the halves byte by byte and stops at the first difference.
                        // Identical halves leave bIsSame true.
                        if (bResult)
                        {
                            for (int i = 0; i < 16; i++)
                            {
                                if (values[0][i] != values[1][i])
                                {
                                    bIsSame = false;
                                    break;
                                }
                            }
                        }

                        // Runs when the halves match, or when a half-read failed. The full read
                        // replaces bResult, so a failure here turns earlier half-read success into
                        // false, and a success here overrides earlier half-read failure.
                        if (bIsSame)
                        {
                            if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "FF00", 16, ref value))
                            {
                                bResult = true;
                            }
                            else
                            {
                                bResult = false;
                                strMsg = GlobalClass.mdbs.modbusStatus;
                            }
                        }
                        // A Close failure only replaces strMsg; bResult is not changed by it.
                        if (!GlobalClass.mdbs.Close())
                        {
                            strMsg = GlobalClass.mdbs.modbusStatus;
                        }
                    }

                }
                else
                {
                    // The lock still serializes TCP use, although no Open or Close is called on
                    // this path.
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        // This SendFc03 overload is given the IP and port directly, alongside the
                        // device and register addresses.
                        if (GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "FF00", 8, ref values[0]))
                        {
                            if (GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "FF08", 8, ref values[1]))
                            {
                                bResult = true;
                            }
                            else
                            {
                                strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            }
                        }
                        else
                        {
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                        }

                        // The same byte-by-byte comparison as on the serial side.
                        if (bResult)
                        {
                            for (int i = 0; i < 16; i++)
                            {
                                if (values[0][i] != values[1][i])
                                {
                                    bIsSame = false;
                                    break;
                                }
                            }
                        }

                        // Same rule as on the serial side: matching halves, or a failed half-read,
                        // lead to one full 16-register read.
                        if (bIsSame)
                        {
                            // The full read's result replaces whatever the half-reads produced.
                            if (GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "FF00", 16, ref value))
                            {
                                bResult = true;
                            }
                            else
                            {
                                bResult = false;
                                strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            }
                        }
                    }
                    
                }
                // Both transports meet here, with value holding the full read, or with the halves
                // still to be joined.
                if (bResult)
                {
                    // When the halves differed the full read was skipped. values[0] fills bytes 0
                    // to 15 and values[1] fills bytes 16 to 31, for example i = 1, j = 3 writes
                    // value[19].
                    if (!bIsSame)
                    {
                        for (int i = 0; i < 2; i++)
                        {
                            for (int j = 0; j < 16; j++)
                            {
                                value[i * 16 + j] = values[i][j];
                            }
                        }
                    }
                    // All 32 bytes are decoded and only NULs are removed; spaces are kept, unlike
                    // in GetProductInfo. A decoded "X1.05" gives the type "X1".
                    strSoftWareVersion = System.Text.Encoding.Default.GetString(value).Replace("\0", "");
                    //如果没有"."则返回全部字符
                   if (strSoftWareVersion.Contains("."))
                       strMeterType = strSoftWareVersion.Substring(0, strSoftWareVersion.IndexOf('.'));
                   else
                       strMeterType = strSoftWareVersion;
                }
                else
                {
                    // Both outputs are cleared on failure, unlike GetProductInfo, which leaves
                    // them untouched.
                    strSoftWareVersion = "";
                    strMeterType = "";

                    return false;
                }
                return bResult;
            }
            catch (Exception ex)
            {
                // Exceptions from the reads or from decoding go to the caller.
                throw ex;
            }
        }


        /// <summary>
        /// 设置表计为校准模式
        /// </summary>
        public static bool SetEnterCalibration(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            // Builds and sends the enter-calibration frame; Reset calls this method before its own
            // frame. Bytes 12 and 13 stay 0. The connection is opened and closed within this call.
            bool bResult = false;
            try
            {
                byte[] value = new byte[14];
                string str = "";
                // Convert.ToByte without a base parses decimal text, so "00" gives 0.
                // strDeviceAddress is not used in this frame, so byte 0 is 0 whatever address the
                // caller passes.
                value[0] = System.Convert.ToByte("00");
                str = "0E";//发送命令始终固定为 0E
                value[1] = (byte)Convert.ToInt16(str, 16);
                str = "AA";//0xAA 设置进入校准模式
                value[2] = (byte)Convert.ToInt16(str, 16);
                str = "00";//表号低位 不对表计鉴权
                value[3] = (byte)Convert.ToInt16(str, 16);
                str = "55";//固定默认值
                value[4] = (byte)Convert.ToInt16(str, 16);
                value[5] = (byte)Convert.ToInt16(str, 16);
                value[6] = (byte)Convert.ToInt16(str, 16);
                value[7] = (byte)Convert.ToInt16(str, 16);
                value[8] = (byte)Convert.ToInt16(str, 16);
                value[9] = (byte)Convert.ToInt16(str, 16);
                value[10] = (byte)Convert.ToInt16(str, 16);
                value[11] = (byte)Convert.ToInt16(str, 16);
                // Null or empty strIP means serial; otherwise TCP.
                if (string.IsNullOrEmpty(strIP))
                {
                    // The lock covers open, send and close.
                    lock (GlobalClass.mdbs)
                    {
                        // A failed Open returns false with strMsg unchanged.
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            bResult = GlobalClass.mdbs.SendCalibration(value);
                            // strMsg reflects the send, even when it failed.
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (!GlobalClass.mdbs.Close())
                            {
                                // A Close failure returns false and leaves the send status in
                                // strMsg.
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        // TCP Open uses only the IP and port.
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            // The same frame as on the serial path.
                            bResult = GlobalClass.mdbsTcpIP.SendCalibration(value);
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            if (!GlobalClass.mdbsTcpIP.Close())
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }

                // Reached only if Open and Close succeeded; the result is the send result.
                return bResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// 设置表计退出校准模式
        /// </summary>
        public static bool SetExitCalibration(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            // Same layout as the enter-calibration frame, with command 0x55 instead of 0xAA. The
            // result is byte 0 = 0, byte 1 = 0x0E, byte 3 = 0x00, and bytes 2 and 4 to 11 all
            // 0x55.
            bool bResult = false;
            try
            {
                byte[] value = new byte[14];
                string str = "";
                // Decimal parse of "00", so the address byte is 0; strDeviceAddress does not reach
                // this frame.
                value[0] = System.Convert.ToByte("00");
                str = "0E";//发送命令始终固定为 0E
                value[1] = (byte)Convert.ToInt16(str, 16);
                str = "55";//55 设置退出校准模式
                value[2] = (byte)Convert.ToInt16(str, 16);
                str = "00";//表号低位 对表计鉴权
                value[3] = (byte)Convert.ToInt16(str, 16);
                str = "55";//固定默认值
                value[4] = (byte)Convert.ToInt16(str, 16);
                value[5] = (byte)Convert.ToInt16(str, 16);
                value[6] = (byte)Convert.ToInt16(str, 16);
                value[7] = (byte)Convert.ToInt16(str, 16);
                value[8] = (byte)Convert.ToInt16(str, 16);
                value[9] = (byte)Convert.ToInt16(str, 16);
                value[10] = (byte)Convert.ToInt16(str, 16);
                value[11] = (byte)Convert.ToInt16(str, 16);

                // Transport selection as in the other methods.
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        // A failed Open leads to false with strMsg unchanged, as in
                        // SetEnterCalibration.
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // The frame goes out unchanged through SendCalibration.
                            bResult = GlobalClass.mdbs.SendCalibration(value);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (!GlobalClass.mdbs.Close())
                            {
                                // A Close failure gives false and keeps the send status in strMsg.
                                return false;
                            }
                        }
                        else
                        {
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
                            // Same frame over TCP.
                            bResult = GlobalClass.mdbsTcpIP.SendCalibration(value);
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            if (!GlobalClass.mdbsTcpIP.Close())
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }

                // The send result when Open and Close both succeeded.
                return bResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// 新表修改校准指令
        /// 0E 为功能码
        /// A0 为电压和电流校准
        /// 00 为电压校准
        /// 01 为电流全校准
        /// 02 1mA校准 
        /// 03 为功率校准
        /// 04 为Q校准
        /// 05 为相角校准 
        /// 0F 保存校准参数 
        /// aa 启动clipping校准
        /// </summary>
        /// <param name="portName"></param>
        /// <param name="baudRate"></param>
        /// <param name="databits"></param>
        /// <param name="parity"></param>
        /// <param name="stopBits"></param>
        /// <param name="iWriteTimeOut"></param>
        /// <param name="iReadTimeOut"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetUIZeroCalibration(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,string strDeviceAddress, ref string strMsg)
        {
            // Sends command 0xA0 with sub-command 0x00. This method and the A0 methods after it
            // also refresh strMsg from modbusStatus when Open or Close fails, so the caller sees
            // the latest status text, unlike SetEnterCalibration and SetExitCalibration.
            bool bResult = false;
            try
            {
                byte[] value = new byte[14];
                string str = "";
                // Byte 0 is 0 from a decimal parse; strDeviceAddress is not placed in the frame.
                value[0] = System.Convert.ToByte("00");
                str = "0E";//发送命令始终固定为 0E
                value[1] = (byte)Convert.ToInt16(str, 16);
                str = "A0";//0xA0 设置为电压电流校准模式
                value[2] = (byte)Convert.ToInt16(str, 16);
                str = "00";//00 执行电压校准
                value[3] = (byte)Convert.ToInt16(str, 16);
                str = "55";//固定默认值
                value[4] = (byte)Convert.ToInt16(str, 16);
                value[5] = (byte)Convert.ToInt16(str, 16);
                value[6] = (byte)Convert.ToInt16(str, 16);
                value[7] = (byte)Convert.ToInt16(str, 16);
                value[8] = (byte)Convert.ToInt16(str, 16);
                value[9] = (byte)Convert.ToInt16(str, 16);
                value[10] = (byte)Convert.ToInt16(str, 16);
                value[11] = (byte)Convert.ToInt16(str, 16);
                // Empty strIP selects serial.
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // bResult records the send and is replaced by false if Close fails.
                            bResult = GlobalClass.mdbs.SendCalibration(value);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (!GlobalClass.mdbs.Close())
                            {
                                // This overwrites the send status with the close status.
                                strMsg = GlobalClass.mdbs.modbusStatus;
                                return false;
                            }
                        }
                        else
                        {
                            // Unlike the enter and exit methods, a failed Open leaves its status
                            // in strMsg.
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            return false;
                        }
                    }
                }
                else
                {
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        // TCP Open with only the address and port.
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            bResult = GlobalClass.mdbsTcpIP.SendCalibration(value);
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            if (!GlobalClass.mdbsTcpIP.Close())
                            {
                                // Close status replaces the send status.
                                strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                                return false;
                            }
                        }
                        else
                        {
                            // The open failure status is reported.
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            return false;
                        }
                    }
                }
                // The send result when both Open and Close succeeded.
                return bResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 新表修改校准指令
        /// 0E 为功能码
        /// A0 为电压和电流校准
        /// 00 为电压校准
        /// 01 为电流全校准
        /// 02 1mA校准 
        /// 03 为功率校准
        /// 04 为Q校准
        /// 05 为相角校准 
        /// 0F 保存校准参数 
        /// aa 启动clipping校准
        /// </summary>
        /// <param name="portName"></param>
        /// <param name="baudRate"></param>
        /// <param name="databits"></param>
        /// <param name="parity"></param>
        /// <param name="stopBits"></param>
        /// <param name="iWriteTimeOut"></param>
        /// <param name="iReadTimeOut"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetUIFullCalibration(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            // Sub-command 0x01. Everything else, including strMsg handling and the zero address
            // byte, matches SetUIZeroCalibration.
            bool bResult = false;
            try
            {
                byte[] value = new byte[14];
                string str = "";
                // Decimal "00", so byte 0 is 0 regardless of strDeviceAddress.
                value[0] = System.Convert.ToByte("00");
                str = "0E";//发送命令始终固定为 0E
                value[1] = (byte)Convert.ToInt16(str, 16);
                str = "A0";//0xA0 设置为电压电流校准模式
                value[2] = (byte)Convert.ToInt16(str, 16);
                str = "01";//执行1A教准
                value[3] = (byte)Convert.ToInt16(str, 16);
                str = "55";//固定默认值
                value[4] = (byte)Convert.ToInt16(str, 16);
                value[5] = (byte)Convert.ToInt16(str, 16);
                value[6] = (byte)Convert.ToInt16(str, 16);
                value[7] = (byte)Convert.ToInt16(str, 16);
                value[8] = (byte)Convert.ToInt16(str, 16);
                value[9] = (byte)Convert.ToInt16(str, 16);
                value[10] = (byte)Convert.ToInt16(str, 16);
                value[11] = (byte)Convert.ToInt16(str, 16);

                // Serial when strIP is empty.
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // The send result becomes bResult.
                            bResult = GlobalClass.mdbs.SendCalibration(value);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (!GlobalClass.mdbs.Close())
                            {
                                // The close status overwrites the send status.
                                strMsg = GlobalClass.mdbs.modbusStatus;
                                return false;
                            }
                        }
                        else
                        {
                            // The open failure status goes to strMsg.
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
                            // Same frame over TCP.
                            bResult = GlobalClass.mdbsTcpIP.SendCalibration(value);
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            if (!GlobalClass.mdbsTcpIP.Close())
                            {
                                // TCP close status replaces the send status.
                                strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                                return false;
                            }
                        }
                        else
                        {
                            // TCP open failure status.
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            return false;
                        }
                    }
                }
                // True only if the send and Close both succeeded.
                return bResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 设置三相
        /// </summary>
        /// <param name="strIP"></param>
        /// <param name="iPort"></param>
        /// <param name="portName"></param>
        /// <param name="baudRate"></param>
        /// <param name="databits"></param>
        /// <param name="parity"></param>
        /// <param name="stopBits"></param>
        /// <param name="iWriteTimeOut"></param>
        /// <param name="iReadTimeOut"></param>
        /// <param name="strDeviceAddress"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetPSCalibration(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            // Sub-command 0x03; the frame is otherwise the same as in the other A0 methods, and
            // the flow matches SetUIZeroCalibration.
            bool bResult = false;
            try
            {
                byte[] value = new byte[14];
                string str = "";
                // The address byte is 0 here as well.
                value[0] = System.Convert.ToByte("00");
                str = "0E";//发送命令始终固定为 0E
                value[1] = (byte)Convert.ToInt16(str, 16);
                str = "A0";//0xA0 设置为电压电流校准模式
                value[2] = (byte)Convert.ToInt16(str, 16);
                str = "03";//执行相校准
                value[3] = (byte)Convert.ToInt16(str, 16);
                str = "55";//固定默认值
                value[4] = (byte)Convert.ToInt16(str, 16);
                value[5] = (byte)Convert.ToInt16(str, 16);
                value[6] = (byte)Convert.ToInt16(str, 16);
                value[7] = (byte)Convert.ToInt16(str, 16);
                value[8] = (byte)Convert.ToInt16(str, 16);
                value[9] = (byte)Convert.ToInt16(str, 16);
                value[10] = (byte)Convert.ToInt16(str, 16);
                value[11] = (byte)Convert.ToInt16(str, 16);

                // Transport selection by strIP.
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // Returns the meter's acceptance of the frame as reported by
                            // SendCalibration.
                            bResult = GlobalClass.mdbs.SendCalibration(value);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (!GlobalClass.mdbs.Close())
                            {
                                // A Close failure updates strMsg and returns false.
                                strMsg = GlobalClass.mdbs.modbusStatus;
                                return false;
                            }
                        }
                        else
                        {
                            // An Open failure updates strMsg and returns false.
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
                            // TCP send of the same frame.
                            bResult = GlobalClass.mdbsTcpIP.SendCalibration(value);
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            if (!GlobalClass.mdbsTcpIP.Close())
                            {
                                // Close status replaces the send status.
                                strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                                return false;
                            }
                        }
                        else
                        {
                            // The open failure status is kept.
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            return false;
                        }
                    }
                }
                // The send result.
                return bResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 设置QJD
        /// </summary>
        /// <param name="strIP"></param>
        /// <param name="iPort"></param>
        /// <param name="portName"></param>
        /// <param name="baudRate"></param>
        /// <param name="databits"></param>
        /// <param name="parity"></param>
        /// <param name="stopBits"></param>
        /// <param name="iWriteTimeOut"></param>
        /// <param name="iReadTimeOut"></param>
        /// <param name="strDeviceAddress"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetQCalibration(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            // Sub-command 0x04. The frame bytes are 00 0E A0 04, then eight 0x55 bytes, then two
            // zero bytes.
            bool bResult = false;
            try
            {
                byte[] value = new byte[14];
                string str = "";
                // The address byte is 0; strDeviceAddress is unused.
                value[0] = System.Convert.ToByte("00");
                str = "0E";//发送命令始终固定为 0E
                value[1] = (byte)Convert.ToInt16(str, 16);
                str = "A0";//0xA0 设置为电压电流校准模式
                value[2] = (byte)Convert.ToInt16(str, 16);
                str = "04";//执行Q校准
                value[3] = (byte)Convert.ToInt16(str, 16);
                str = "55";//固定默认值
                value[4] = (byte)Convert.ToInt16(str, 16);
                value[5] = (byte)Convert.ToInt16(str, 16);
                value[6] = (byte)Convert.ToInt16(str, 16);
                value[7] = (byte)Convert.ToInt16(str, 16);
                value[8] = (byte)Convert.ToInt16(str, 16);
                value[9] = (byte)Convert.ToInt16(str, 16);
                value[10] = (byte)Convert.ToInt16(str, 16);
                value[11] = (byte)Convert.ToInt16(str, 16);

                // Serial when strIP is empty.
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // The send result is kept unless Close fails.
                            bResult = GlobalClass.mdbs.SendCalibration(value);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (!GlobalClass.mdbs.Close())
                            {
                                // Close status overwrite.
                                strMsg = GlobalClass.mdbs.modbusStatus;
                                return false;
                            }
                        }
                        else
                        {
                            // Open failure status.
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
                            // TCP send.
                            bResult = GlobalClass.mdbsTcpIP.SendCalibration(value);
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            if (!GlobalClass.mdbsTcpIP.Close())
                            {
                                // Close status overwrite.
                                strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                                return false;
                            }
                        }
                        else
                        {
                            // Open failure status.
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            return false;
                        }
                    }
                }
                // The send result.
                return bResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 设置相角
        /// </summary>
        /// <param name="strIP"></param>
        /// <param name="iPort"></param>
        /// <param name="portName"></param>
        /// <param name="baudRate"></param>
        /// <param name="databits"></param>
        /// <param name="parity"></param>
        /// <param name="stopBits"></param>
        /// <param name="iWriteTimeOut"></param>
        /// <param name="iReadTimeOut"></param>
        /// <param name="strDeviceAddress"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetPhasicCalibration(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            // Sub-command 0x05; the rest matches the other A0 calibration methods.
            bool bResult = false;
            try
            {
                byte[] value = new byte[14];
                string str = "";
                // The address byte is 0 from a decimal parse.
                value[0] = System.Convert.ToByte("00");
                str = "0E";//发送命令始终固定为 0E
                value[1] = (byte)Convert.ToInt16(str, 16);
                str = "A0";//0xA0 设置为电压电流校准模式
                value[2] = (byte)Convert.ToInt16(str, 16);
                str = "05";//执行相角校准
                value[3] = (byte)Convert.ToInt16(str, 16);
                str = "55";//固定默认值
                value[4] = (byte)Convert.ToInt16(str, 16);
                value[5] = (byte)Convert.ToInt16(str, 16);
                value[6] = (byte)Convert.ToInt16(str, 16);
                value[7] = (byte)Convert.ToInt16(str, 16);
                value[8] = (byte)Convert.ToInt16(str, 16);
                value[9] = (byte)Convert.ToInt16(str, 16);
                value[10] = (byte)Convert.ToInt16(str, 16);
                value[11] = (byte)Convert.ToInt16(str, 16);

                // Transport selection.
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // SendCalibration result.
                            bResult = GlobalClass.mdbs.SendCalibration(value);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (!GlobalClass.mdbs.Close())
                            {
                                // Close failure updates strMsg.
                                strMsg = GlobalClass.mdbs.modbusStatus;
                                return false;
                            }
                        }
                        else
                        {
                            // Open failure updates strMsg.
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
                            // TCP send of the same frame.
                            bResult = GlobalClass.mdbsTcpIP.SendCalibration(value);
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            if (!GlobalClass.mdbsTcpIP.Close())
                            {
                                // TCP close failure status.
                                strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                                return false;
                            }
                        }
                        else
                        {
                            // TCP open failure status.
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            return false;
                        }
                    }
                }
                // True only if the send and Close both succeeded.
                return bResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 设置保存校准数据
        /// </summary>
        /// <param name="strIP"></param>
        /// <param name="iPort"></param>
        /// <param name="portName"></param>
        /// <param name="baudRate"></param>
        /// <param name="databits"></param>
        /// <param name="parity"></param>
        /// <param name="stopBits"></param>
        /// <param name="iWriteTimeOut"></param>
        /// <param name="iReadTimeOut"></param>
        /// <param name="strDeviceAddress"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetSaveCalibration(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            // Sub-command 0x0F. The frame is built and sent exactly like the other A0 commands,
            // differing only in byte 3.
            bool bResult = false;
            try
            {
                byte[] value = new byte[14];
                string str = "";
                // The address byte is 0 here too.
                value[0] = System.Convert.ToByte("00");
                str = "0E";//发送命令始终固定为 0E
                value[1] = (byte)Convert.ToInt16(str, 16);
                str = "A0";//0xA0 设置为电压电流校准模式
                value[2] = (byte)Convert.ToInt16(str, 16);
                str = "0F";//保存校准值
                value[3] = (byte)Convert.ToInt16(str, 16);
                str = "55";//固定默认值
                value[4] = (byte)Convert.ToInt16(str, 16);
                value[5] = (byte)Convert.ToInt16(str, 16);
                value[6] = (byte)Convert.ToInt16(str, 16);
                value[7] = (byte)Convert.ToInt16(str, 16);
                value[8] = (byte)Convert.ToInt16(str, 16);
                value[9] = (byte)Convert.ToInt16(str, 16);
                value[10] = (byte)Convert.ToInt16(str, 16);
                value[11] = (byte)Convert.ToInt16(str, 16);
                // Empty strIP selects serial.
                if (string.IsNullOrEmpty(strIP))
                {

                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // The send result.
                            bResult = GlobalClass.mdbs.SendCalibration(value);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (!GlobalClass.mdbs.Close())
                            {
                                // Close status replaces the send status.
                                strMsg = GlobalClass.mdbs.modbusStatus;
                                return false;
                            }
                        }
                        else
                        {
                            // Open failure status.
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
                            // TCP send.
                            bResult = GlobalClass.mdbsTcpIP.SendCalibration(value);
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            if (!GlobalClass.mdbsTcpIP.Close())
                            {
                                // Close status replaces the send status.
                                strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                                return false;
                            }
                        }
                        else
                        {
                            // Open failure status.
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            return false;
                        }
                    }
                }
                // The send result when the connection opened and closed cleanly.
                return bResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// 将变量寄存器接口公开 拉力机将调用这些接口 
        /// </summary>
        /// <param name="strIP"></param>
        /// <param name="iPort"></param>
        /// <param name="portName"></param>
        /// <param name="baudRate"></param>
        /// <param name="databits"></param>
        /// <param name="parity"></param>
        /// <param name="stopBits"></param>
        /// <param name="iWriteTimeOut"></param>
        /// <param name="iReadTimeOut"></param>
        /// <param name="strDeviceAddress"></param>
        /// <param name="strFunctionCode"></param>
        /// <param name="strRegisterAddress"></param>
        /// <param name="iArrFile"></param>
        /// <param name="values"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GETorSET(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, string strFunctionCode, string strRegisterAddress, int[,] iArrFile, ref byte[] values, ref string strMsg)
        {
            // Generic register access for byte buffers. The function code text selects the call,
            // and the register count is values.Length / 2, so a 64-byte buffer moves 32 registers
            // and a 5-byte buffer asks for 2. For reads the caller sizes the buffer to the number
            // of bytes wanted.
            try
            {
                // Stays false if Open fails or the function code matches no case.
                bool returnValues = false;
                // Serial when strIP is null or empty.
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        // Open runs before the function code is checked, so an unknown code still
                        // opens and closes the port.
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // Codes are matched as exact strings, so "3" or "0x03" match nothing.
                            // returnValues then stays false, and strMsg receives whatever status
                            // the object already holds.
                            switch (strFunctionCode)
                            {
                                case "03":
                                    // ref lets the read put its data into the caller's array.
                                    returnValues = GlobalClass.mdbs.SendFc03(strDeviceAddress, strRegisterAddress, values.Length / 2, ref values);
                                    break;
                                case "04":
                                    // Function 04 uses the same count rule and ref buffer as 03.
                                    returnValues = GlobalClass.mdbs.SendFc04(strDeviceAddress, strRegisterAddress, values.Length / 2, ref values);
                                    break;
                                case "16":
                                    // Writes the buffer's contents; values is passed without ref,
                                    // so the call is given the caller's array.
                                    returnValues = GlobalClass.mdbs.SendFc16(strDeviceAddress, strRegisterAddress, values.Length / 2, values);
                                    break;
                                case "20":
                                    // Uses iArrFile instead of a register address and count;
                                    // callers of the read cases pass null for it.
                                    returnValues = GlobalClass.mdbs.SendFc20(strDeviceAddress, iArrFile, ref values);                                    
                                    break;
                            }
                            // Status text after the exchange, whether it succeeded or not.
                            strMsg = GlobalClass.mdbs.modbusStatus;

                            // A Close failure returns false even if the exchange succeeded, and
                            // strMsg switches to the close status.
                            if (!GlobalClass.mdbs.Close())
                            {
                                strMsg = GlobalClass.mdbs.modbusStatus;
                                return false;
                            }
                        }
                        else
                        {
                            // Open failure: strMsg gets the status and the method falls through to
                            // return false.
                            strMsg = GlobalClass.mdbs.modbusStatus;
                        }
                    }
                }
                else
                {
                    // The TCP path mirrors the serial one under the TCP lock.
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        // TCP Open with only the address and port; the serial timeouts are not
                        // used.
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            switch (strFunctionCode)
                            {
                                case "03":
                                    // Same count rule: bytes / 2 registers.
                                    returnValues = GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, strRegisterAddress, values.Length/2, ref values);
                                    break;
                                case "04":
                                    returnValues = GlobalClass.mdbsTcpIP.SendFc04(strDeviceAddress, strRegisterAddress, values.Length/2, ref values);
                                    break;
                                case "16":
                                    // Write of values.Length / 2 registers over TCP.
                                    returnValues = GlobalClass.mdbsTcpIP.SendFc16(strDeviceAddress, strRegisterAddress, values.Length / 2, values);
                                    break;
                                case "20":
                                    // Function 20 over TCP, driven by iArrFile.
                                    returnValues = GlobalClass.mdbsTcpIP.SendFc20(strDeviceAddress, iArrFile, ref values);
                                    break;
                            }
                            // Status after the TCP exchange.
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;

                            if (!GlobalClass.mdbsTcpIP.Close())
                            {
                                // TCP close failure gives false and the close status.
                                strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                                return false;
                            }
                        }
                        else
                        {
                            // TCP open failure status; the method returns false.
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                        }
                    }
                }
                // The exchange result after a clean close, or false.
                return returnValues;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// 将变量寄存器接口公开 拉力机将调用这些接口
        /// </summary>
        /// <param name="strIP"></param>
        /// <param name="iPort"></param>
        /// <param name="portName"></param>
        /// <param name="baudRate"></param>
        /// <param name="databits"></param>
        /// <param name="parity"></param>
        /// <param name="stopBits"></param>
        /// <param name="iWriteTimeOut"></param>
        /// <param name="iReadTimeOut"></param>
        /// <param name="strDeviceAddress"></param>
        /// <param name="strFunctionCode"></param>
        /// <param name="strRegisterAddress"></param>
        /// <param name="iArrFile"></param>
        /// <param name="values"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GETorSET(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, string strFunctionCode, string strRegisterAddress, int[,] iArrFile, ref short[] values, ref string strMsg)
        {
            // Same as the byte overload, but each short is one register, so the count is
            // values.Length: 10 shorts move 10 registers.
            try
            {
                bool returnValues = false;
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // Exact string match on the code, as in the byte overload.
                            switch (strFunctionCode)
                            {
                                case "03":
                                    // The read fills the caller's short array in place through
                                    // ref.
                                    returnValues = GlobalClass.mdbs.SendFc03(strDeviceAddress, strRegisterAddress, values.Length, ref values);
                                    break;
                                case "04":
                                    returnValues = GlobalClass.mdbs.SendFc04(strDeviceAddress, strRegisterAddress, values.Length, ref values);
                                    break;
                                case "16":
                                    // Writes values.Length registers from the array.
                                    returnValues = GlobalClass.mdbs.SendFc16(strDeviceAddress, strRegisterAddress, values.Length, values);
                                    break;
                                case "20":
                                    // Function 20 uses iArrFile rather than the array length.
                                    returnValues = GlobalClass.mdbs.SendFc20(strDeviceAddress, iArrFile, ref values);
                                    break;
                            }
                            // Status after the exchange.
                            strMsg = GlobalClass.mdbs.modbusStatus;

                            // Close failure overrides success.
                            if (!GlobalClass.mdbs.Close())
                            {
                                strMsg = GlobalClass.mdbs.modbusStatus;
                                return false;
                            }
                        }
                        else
                        {
                            // Open failure status; the result stays false.
                            strMsg = GlobalClass.mdbs.modbusStatus;
                        }
                    }
                }
                else
                {
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            // TCP dispatch with the same codes.
                            switch (strFunctionCode)
                            {
                                case "03":
                                    // values.Length registers over TCP.
                                    returnValues = GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, strRegisterAddress, values.Length, ref values);
                                    break;
                                case "04":
                                    returnValues = GlobalClass.mdbsTcpIP.SendFc04(strDeviceAddress, strRegisterAddress, values.Length, ref values);
                                    break;
                                case "16":
                                    // TCP write of values.Length registers.
                                    returnValues = GlobalClass.mdbsTcpIP.SendFc16(strDeviceAddress, strRegisterAddress, values.Length, values);
                                    break;
                                case "20":
                                    returnValues = GlobalClass.mdbsTcpIP.SendFc20(strDeviceAddress, iArrFile, ref values);
                                    break;
                            }
                            // TCP status.
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;

                            if (!GlobalClass.mdbsTcpIP.Close())
                            {
                                // TCP close failure status, result false.
                                strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                                return false;
                            }
                        }
                        else
                        {
                            // TCP open failure status.
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                        }
                    }
                }
                // The exchange result, or false.
                return returnValues;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 将变量寄存器接口公开 拉力机将调用这些接口
        /// </summary>
        /// <param name="strIP"></param>
        /// <param name="iPort"></param>
        /// <param name="portName"></param>
        /// <param name="baudRate"></param>
        /// <param name="databits"></param>
        /// <param name="parity"></param>
        /// <param name="stopBits"></param>
        /// <param name="iWriteTimeOut"></param>
        /// <param name="iReadTimeOut"></param>
        /// <param name="strDeviceAddress"></param>
        /// <param name="strFunctionCode"></param>
        /// <param name="strRegisterAddress"></param>
        /// <param name="iArrFile"></param>
        /// <param name="values"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GETorSET(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, string strFunctionCode, string strRegisterAddress, int[,] iArrFile, ref ushort[] values, ref string strMsg)
        {
            // Unsigned variant: one ushort per register, count = values.Length, with the same
            // open, dispatch and close steps as the other overloads.
            try
            {
                bool returnValues = false;
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // Unknown codes leave the result false after an open and close.
                            switch (strFunctionCode)
                            {
                                case "03":
                                    // Read into the caller's ushort array.
                                    returnValues = GlobalClass.mdbs.SendFc03(strDeviceAddress, strRegisterAddress, values.Length, ref values);
                                    break;
                                case "04":
                                    returnValues = GlobalClass.mdbs.SendFc04(strDeviceAddress, strRegisterAddress, values.Length, ref values);
                                    break;
                                case "16":
                                    // Write of values.Length registers.
                                    returnValues = GlobalClass.mdbs.SendFc16(strDeviceAddress, strRegisterAddress, values.Length, values);
                                    break;
                                case "20":
                                    // iArrFile-driven function 20.
                                    returnValues = GlobalClass.mdbs.SendFc20(strDeviceAddress, iArrFile, ref values);
                                    break;
                            }
                            strMsg = GlobalClass.mdbs.modbusStatus;

                            // Close failure overrides success.
                            if (!GlobalClass.mdbs.Close())
                            {
                                strMsg = GlobalClass.mdbs.modbusStatus;
                                return false;
                            }
                        }
                        else
                        {
                            // Open failure status.
                            strMsg = GlobalClass.mdbs.modbusStatus;
                        }
                    }
                }
                else
                {
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            // TCP dispatch.
                            switch (strFunctionCode)
                            {
                                case "03":
                                    returnValues = GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, strRegisterAddress, values.Length, ref values);
                                    break;
                                case "04":
                                    returnValues = GlobalClass.mdbsTcpIP.SendFc04(strDeviceAddress, strRegisterAddress, values.Length, ref values);
                                    break;
                                case "16":
                                    // TCP write.
                                    returnValues = GlobalClass.mdbsTcpIP.SendFc16(strDeviceAddress, strRegisterAddress, values.Length, values);
                                    break;
                                case "20":
                                    returnValues = GlobalClass.mdbsTcpIP.SendFc20(strDeviceAddress, iArrFile, ref values);
                                    break;
                            }
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;

                            // TCP close failure status.
                            if (!GlobalClass.mdbsTcpIP.Close())
                            {
                                strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                                return false;
                            }
                        }
                        else
                        {
                            // TCP open failure status.
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                        }
                    }
                }
                // The exchange result, or false.
                return returnValues;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// 校准命令下发
        /// 0E 为功能码
        /// A0 为电压和电流校准
        /// 00 为电压校准
        /// 01 为电流全校准
        /// 02 1mA校准 
        /// 03 为功率校准
        /// 04 为Q校准
        /// 05 为相角校准 
        /// 0F 保存校准参数 
        /// aa 启动clipping校准
        /// </summary>
        /// <param name="strIP"></param>
        /// <param name="iPort"></param>
        /// <param name="portName"></param>
        /// <param name="baudRate"></param>
        /// <param name="databits"></param>
        /// <param name="parity"></param>
        /// <param name="stopBits"></param>
        /// <param name="iWriteTimeOut"></param>
        /// <param name="iReadTimeOut"></param>
        /// <param name="bSendData"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SendCalibration(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, byte[] bSendData, ref string strMsg)
        {
            // Sends a caller-built calibration frame unchanged, so any command byte and
            // sub-command can be used. The Set*Calibration methods build their frames with 14
            // bytes and the first 12 filled. strMsg handling matches the A0 methods: refreshed on
            // send, close failure and open failure.
            bool bResult = false;
            try
            {
                // Serial when strIP is empty.
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // No check on bSendData's length or contents is made here.
                            bResult = GlobalClass.mdbs.SendCalibration(bSendData);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (!GlobalClass.mdbs.Close())
                            {
                                // Close status replaces the send status.
                                strMsg = GlobalClass.mdbs.modbusStatus;
                                return false;
                            }
                        }
                        else
                        {
                            // Open failure status.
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
                            // TCP send of the same bytes.
                            bResult = GlobalClass.mdbsTcpIP.SendCalibration(bSendData);
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            if (!GlobalClass.mdbsTcpIP.Close())
                            {
                                // TCP close failure status.
                                strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                                return false;
                            }
                        }
                        else
                        {
                            // TCP open failure status.
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            return false;
                        }
                    }
                }
                // True only if the send and Close both succeeded.
                return bResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 自定义数据下发
        /// </summary>
        /// <param name="strIP"></param>
        /// <param name="iPort"></param>
        /// <param name="portName"></param>
        /// <param name="baudRate"></param>
        /// <param name="databits"></param>
        /// <param name="parity"></param>
        /// <param name="stopBits"></param>
        /// <param name="iWriteTimeOut"></param>
        /// <param name="iReadTimeOut"></param>
        /// <param name="strSendData"></param>
        /// <param name="strResposeData"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SendCustomData(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, ref string strSendData, ref string strResposeData, ref string strMsg)
        {
            // Sends caller-supplied data and returns the reply text. Both strings are passed by
            // ref, so the transport can rewrite them. The TCP check comes first here, the reverse
            // of the other methods, but the selection rule is the same. strMsg is written only on
            // failure, so a successful call leaves the caller's text in it.
            bool bResult = false;
            try
            {
                // Non-empty strIP selects TCP.
                if (!string.IsNullOrEmpty(strIP))
                {
                    // The TCP exchange and close run inside the TCP lock.
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        // The TCP connection is closed again after the exchange, and a failed
                        // Open leaves strMsg unchanged.
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            // The exchange result is kept even if Close fails below.
                            bResult = GlobalClass.mdbsTcpIP.SendCustomData(ref strSendData, ref strResposeData);
                            // A Close failure sets strMsg but does not change bResult.
                            if (!GlobalClass.mdbsTcpIP.Close())
                            {
                                strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            }
                            // If both Close and the exchange failed, this later read of
                            // modbusStatus is what strMsg ends with.
                            if (!bResult)
                            {
                                strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            }
                        }
                    }
                }
                else
                {
                    // The serial path locks the shared port object like the other methods.
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // Serial exchange with the same ref strings.
                            bResult = GlobalClass.mdbs.SendCustomData(ref strSendData, ref strResposeData);
                            // Close failure records status but keeps the exchange result.
                            if (!GlobalClass.mdbs.Close())
                            {
                                strMsg = GlobalClass.mdbs.modbusStatus;
                            }
                            // An exchange failure sets strMsg.
                            if (!bResult)
                            {
                                strMsg = GlobalClass.mdbs.modbusStatus;
                            }
                        }
                        else
                        {
                            // A serial Open failure records its status, while a TCP Open failure
                            // does not.
                            strMsg = GlobalClass.mdbs.modbusStatus;
                        }
                    }
                }

                // The exchange result; a failed Close alone does not make it false.
                return bResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

    }
}
