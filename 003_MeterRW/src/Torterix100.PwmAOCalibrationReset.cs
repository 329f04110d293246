/*
 * Static helpers that talk to a device through one of two shared connection objects.
 * BaseData.GlobalClass.mdbs is used for a serial port and BaseData.GlobalClass.mdbsTcpIP for TCP,
 * and each call picks one by whether strIP is empty. Four readers fetch two registers each with
 * SendFc03 and copy them into a caller-supplied ClsTorterix100. Three writers build a 14-byte
 * frame and pass it to SendCalibration, and a last reader hands the exchange to
 * SharingFunction.GETorSET and decodes a text field. Each direct exchange opens, sends and closes
 * inside a lock on that connection object. Failures return false with the connection's
 * modbusStatus in strMsg; exceptions are rethrown to the caller.
 */
using System;
using System.Data;

using System.IO.Ports;
using MeterDataStructure;
using System.Text;

namespace MeterRW
{
    /// <summary>
    /// 读写狮耳100RTU设备
    /// </summary>
    public partial class Torterix100
    {
        #region 5.5 PMW微电量寄存器

        /// <summary>
        /// 读取PMW微电量1
        /// </summary>
        /// <param name="strIP">端口IP</param>
        /// <param name="iPort">端口号</param>
        /// <param name="portName">端口</param>
        /// <param name="baudRate">频特率</param>
        /// <param name="databits">数据位</param>
        /// <param name="parity">奇偶校验位</param>
        /// <param name="stopBits">停止位</param>
        /// <param name="iWriteTimeOut">写超时</param>
        /// <param name="iReadTimeOut">读超时</param>
        /// <param name="strDeviceAddress">DeviceAddress</param>
        /// <param name="clsTorterix100">Torterix100数据结构</param>
        /// <param name="strMsg">返回值</param>
        /// <returns></returns>
        public static bool GetPMW_1(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsTorterix100 clsTorterix100, ref string strMsg)
        {
            //返回值
            bool rFlag = false;
            // The catch below only rethrows, so an exception from Open, SendFc03 or Close reaches
            // the caller instead of becoming a false result.
            try
            {
                // Two slots to match the register count of 2 passed to SendFc03. After a
                // successful read, slot 0 goes to PWM_1_4 and slot 1 to PWM_1_20.
                ushort[] sta = new ushort[2];
                // An empty or null IP selects the serial connection and uses only the serial
                // settings. Any other value selects TCP and ignores portName, baudRate, databits,
                // parity, stopBits and both timeouts.
                if (String.IsNullOrEmpty(strIP))
                {
                    // The connection object is a shared global, so Open, send and Close all run
                    // under one lock. Without it, one thread could close the port while another is
                    // still waiting for its reply.
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        // The port is opened fresh on every call with the given serial settings.
                        // If Open fails, nothing is sent and only the status text is returned.
                        if (BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits,
                               iWriteTimeOut, iReadTimeOut))
                        {
                            // Reads 2 registers starting at "39" from the device at
                            // strDeviceAddress into sta, and returns whether the exchange
                            // succeeded.
                            if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "39", 2, ref sta))
                            {
                                rFlag = true;
                            }
                            else
                            {
                                // strMsg is written only on failure. On success the caller's
                                // original string is left as it was.
                                strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                            }
                            // Close runs after both a good and a bad read, but its result is not
                            // checked here, so a failed close does not change rFlag.
                            BaseData.GlobalClass.mdbs.Close();
                        }
                        else
                        {
                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                        }
                    }
                }
                else
                {
                    // The TCP branch locks a different object than the serial branch, so a serial
                    // call and a TCP call can run at the same time.
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        // Only the IP and port are used to connect; the serial arguments play no
                        // part here.
                        if (BaseData.GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            // Same request as the serial branch: 2 registers from "39" into sta.
                            if (BaseData.GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "39", 2, ref sta))
                            {
                                rFlag = true;
                            }
                            else
                            {
                                // The status comes from the TCP connection, not the serial one.
                                strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                            }
                            // Closed on both outcomes inside the lock, so the next caller always
                            // starts from Open.
                            BaseData.GlobalClass.mdbsTcpIP.Close();
                        }
                        else
                        {
                            strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                        }
                    }
                }
                // The data object is touched only after a successful read, so a failed read leaves
                // its previous PWM_1 values in place.
                if (rFlag)
                {
                    // Both words are copied as raw unsigned 16-bit values with no scaling.
                    clsTorterix100.PWM_1_4 = sta[0];
                    clsTorterix100.PWM_1_20 = sta[1];
                }
                // Returns true only when Open and SendFc03 both succeeded on the chosen
                // connection.
                return rFlag;

            }
            catch (Exception ex)
            {
                // Rethrown so callers see the exception; no status text is set on this path.
                throw ex;
            }
        }

        /// <summary>
        /// 读取PMW微电量2
        /// </summary>
        /// <param name="strIP">端口IP</param>
        /// <param name="iPort">端口号</param>
        /// <param name="portName">端口</param>
        /// <param name="baudRate">频特率</param>
        /// <param name="databits">数据位</param>
        /// <param name="parity">奇偶校验位</param>
        /// <param name="stopBits">停止位</param>
        /// <param name="iWriteTimeOut">写超时</param>
        /// <param name="iReadTimeOut">读超时</param>
        /// <param name="strDeviceAddress">DeviceAddress</param>
        /// <param name="clsTorterix100">Torterix100数据结构</param>
        /// <param name="strMsg">返回值</param>
        /// <returns></returns>
        public static bool GetPMW_2(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsTorterix100 clsTorterix100, ref string strMsg)
        {
            //返回值
            bool rFlag = false;
            try
            {
                // Same steps as GetPMW_1. Only the start string "3C" and the target fields PWM_2_4
                // and PWM_2_20 differ.
                ushort[] sta = new ushort[2];
                // Empty IP means serial, otherwise TCP, exactly as in GetPMW_1.
                if (String.IsNullOrEmpty(strIP))
                {
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        if (BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits,
                               iWriteTimeOut, iReadTimeOut))
                        {
                            if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "3C", 2, ref sta))
                            {
                                rFlag = true;
                            }
                            else
                            {
                                // Set only when the read fails.
                                strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                            }
                            BaseData.GlobalClass.mdbs.Close();
                        }
                        else
                        {
                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                        }
                    }
                }
                else
                {
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        // TCP path: connect by IP and port only.
                        if (BaseData.GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            if (BaseData.GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "3C", 2, ref sta))
                            {
                                rFlag = true;
                            }
                            else
                            {
                                strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                            }
                            BaseData.GlobalClass.mdbsTcpIP.Close();
                        }
                        else
                        {
                            strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                        }
                    }
                }
                // Fields are updated only on success, so earlier values survive a failed read.
                if (rFlag)
                {
                    // Slot 0 goes to the _4 field and slot 1 to the _20 field, the same order as
                    // the other readers.
                    clsTorterix100.PWM_2_4 = sta[0];
                    clsTorterix100.PWM_2_20 = sta[1];
                }
                return rFlag;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 读取PMW微电量3
        /// </summary>
        /// <param name="strIP">端口IP</param>
        /// <param name="iPort">端口号</param>
        /// <param name="portName">端口</param>
        /// <param name="baudRate">频特率</param>
        /// <param name="databits">数据位</param>
        /// <param name="parity">奇偶校验位</param>
        /// <param name="stopBits">停止位</param>
        /// <param name="iWriteTimeOut">写超时</param>
        /// <param name="iReadTimeOut">读超时</param>
        /// <param name="strDeviceAddress">DeviceAddress</param>
        /// <param name="clsTorterix100">Torterix100数据结构</param>
        /// <param name="strMsg">返回值</param>
        /// <returns></returns>
        public static bool GetPMW_3(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsTorterix100 clsTorterix100, ref string strMsg)
        {
            //返回值
            bool rFlag = false;
            try
            {
                // Same steps as GetPMW_1, reading 2 registers from "3F" into PWM_3_4 and PWM_3_20.
                ushort[] sta = new ushort[2];
                if (String.IsNullOrEmpty(strIP))
                {
                    // The serial connection is locked for the whole open, read and close sequence.
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        if (BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits,
                               iWriteTimeOut, iReadTimeOut))
                        {
                            if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "3F", 2, ref sta))
                            {
                                rFlag = true;
                            }
                            else
                            {
                                strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                            }
                            BaseData.GlobalClass.mdbs.Close();
                        }
                        else
                        {
                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                        }
                    }
                }
                else
                {
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        // TCP path: the serial arguments are ignored.
                        if (BaseData.GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            if (BaseData.GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "3F", 2, ref sta))
                            {
                                rFlag = true;
                            }
                            else
                            {
                                strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                            }
                            BaseData.GlobalClass.mdbsTcpIP.Close();
                        }
                        else
                        {
                            strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                        }
                    }
                }
                // On failure PWM_3_4 and PWM_3_20 are left unchanged.
                if (rFlag)
                {
                    clsTorterix100.PWM_3_4 = sta[0];
                    clsTorterix100.PWM_3_20 = sta[1];
                }
                return rFlag;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 读取PMW微电量4
        /// </summary>
        /// <param name="strIP">端口IP</param>
        /// <param name="iPort">端口号</param>
        /// <param name="portName">端口</param>
        /// <param name="baudRate">频特率</param>
        /// <param name="databits">数据位</param>
        /// <param name="parity">奇偶校验位</param>
        /// <param name="stopBits">停止位</param>
        /// <param name="iWriteTimeOut">写超时</param>
        /// <param name="iReadTimeOut">读超时</param>
        /// <param name="strDeviceAddress">DeviceAddress</param>
        /// <param name="clsTorterix100">Torterix100数据结构</param>
        /// <param name="strMsg">返回值</param>
        /// <returns></returns>
        public static bool GetPMW_4(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsTorterix100 clsTorterix100, ref string strMsg)
        {
            //返回值
            bool rFlag = false;
            try
            {
                // Same steps as GetPMW_1, reading 2 registers from "42" into PWM_4_4 and PWM_4_20.
                ushort[] sta = new ushort[2];
                if (String.IsNullOrEmpty(strIP))
                {
                    // Open, read and close all run under the serial lock.
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        if (BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits,
                               iWriteTimeOut, iReadTimeOut))
                        {
                            if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "42", 2, ref sta))
                            {
                                rFlag = true;
                            }
                            else
                            {
                                strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                            }
                            BaseData.GlobalClass.mdbs.Close();
                        }
                        else
                        {
                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                        }
                    }
                }
                else
                {
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        // TCP path, under the separate TCP lock.
                        if (BaseData.GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            if (BaseData.GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "42", 2, ref sta))
                            {
                                rFlag = true;
                            }
                            else
                            {
                                strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                            }
                            BaseData.GlobalClass.mdbsTcpIP.Close();
                        }
                        else
                        {
                            strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                        }
                    }
                }
                // Written only after a successful read.
                if (rFlag)
                {
                    clsTorterix100.PWM_4_4 = sta[0];
                    clsTorterix100.PWM_4_20 = sta[1];
                }
                return rFlag;

            }
            catch (Exception ex)
            {
                // Rethrown unchanged in meaning; strMsg is not updated on this path.
                throw ex;
            }
        }
        #endregion

        #region 5.6 校准寄存器
        /// <summary>
        /// 设置AO(仅AO数据存储)
        /// </summary>
        /// <param name="strIP">端口IP</param>
        /// <param name="iPort">端口号</param>
        /// <param name="portName">端口</param>
        /// <param name="baudRate">频特率</param>
        /// <param name="databits">数据位</param>
        /// <param name="parity">奇偶校验位</param>
        /// <param name="stopBits">停止位</param>
        /// <param name="iWriteTimeOut">写超时</param>
        /// <param name="iReadTimeOut">读超时</param>
        /// <param name="strDeviceAddress">DeviceAddress</param>
        /// <param name="strChannel">1-4</param>
        /// <param name="iPWMvalue">下限-上限</param>
        /// <param name="iModulus">0:4mA 1:20mA</param>
        /// <param name="strMsg">返回值</param>
        /// <returns></returns>
        public static bool SetAOCalibration(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, string strChannel, int iPWMvalue, int iModulus, ref string strMsg)
        {
            //返回值
            bool rFlag = false;
            try
            {
                // The request frame is 14 bytes. Indexes 0 to 11 are filled below, and indexes 12
                // and 13 are never assigned, so they reach SendCalibration as zero.
                byte[] dat = new byte[14];
                // A scratch string reused for each hex constant before it is parsed with base 16.
                string strInfor = "";

                /// _MBR1
                dat[0] = Convert.ToByte("00");

                ///请求消息数据
                // 00 0E
                strInfor = "0E";
                // "0E" parsed as base 16 is 14, the same as the frame length.
                dat[1] = (byte)Convert.ToInt16(strInfor, 16);
                ///命令号
                // A1 校准AO
                strInfor = "A1";
                // "A1" parsed as base 16 is 161. The following line parses strChannel as a decimal
                // number: "1" gives 1, and a null string gives 0. Non-numeric text throws
                // FormatException, which reaches the caller through the catch. A value above 255
                // is cut to its low byte by the cast, so "300" becomes 44.
                dat[2] = Convert.ToByte(Convert.ToInt16(strInfor, 16));
                ///亮灯号
                // 1 (1-4)
                dat[3] = (byte)Convert.ToInt16(strChannel);
                ///校准方式
                // 00写AO直接存储 01写mA值并校准
                strInfor = "00";
                // The mode byte is always 0 here; no parameter of this method selects any other
                // value.
                dat[4] = Convert.ToByte(Convert.ToInt16(strInfor, 16));
                ///再次确认
                /// 01：ADC结果值
                /// 03：DAC输出值
                switch (iModulus)
                {
                    // iModulus 0 puts 1 in dat[5].
                    case 0:
                        // 01
                        strInfor = "01";
                        dat[5] = Convert.ToByte(Convert.ToInt16(strInfor, 16));
                        break;
                    // iModulus 1 puts 3 in dat[5]. Any other value matches no case, so dat[5]
                    // stays at its default of 0 and the frame is still sent.
                    case 1:
                        // 03
                        strInfor = "03";
                        dat[5] = Convert.ToByte(Convert.ToInt16(strInfor, 16));
                        break;
                }
                ///控制数据
                ///AO结果
                ///mA输出（先写高字节再写低字节）
                dat[6] = (byte)((ushort)iPWMvalue >> 8);
                // The value is split big-endian over dat[6] and dat[7]. For example, 4000 is
                // 0x0FA0, giving dat[6] = 15 and dat[7] = 160. The ushort cast keeps only the low
                // 16 bits in the default unchecked context, so 70000 becomes 4464 (0x1170) and is
                // sent as 0x11 and 0x70.
                dat[7] = (byte)iPWMvalue;

                ///保留
                // null 0x0055 
                strInfor = "55";
                // "55" parsed as base 16 is 85, and it fills the four bytes from dat[8] to
                // dat[11].
                dat[8] = Convert.ToByte(Convert.ToInt16(strInfor, 16));
                dat[9] = Convert.ToByte(Convert.ToInt16(strInfor, 16));
                dat[10] = Convert.ToByte(Convert.ToInt16(strInfor, 16));
                dat[11] = Convert.ToByte(Convert.ToInt16(strInfor, 16));

                // The frame is fully built before the transport is chosen, so serial and TCP send
                // identical bytes.
                if (String.IsNullOrEmpty(strIP))
                {
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        if (BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits,
                               iWriteTimeOut, iReadTimeOut))
                        {
                            // SendCalibration's return value becomes the result. Unlike the
                            // readers, strMsg is set after every send, success or failure.
                            rFlag = BaseData.GlobalClass.mdbs.SendCalibration(dat);
                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                            // A failed close returns false even when the send succeeded, and
                            // strMsg then still holds the send status rather than a close error.
                            if (BaseData.GlobalClass.mdbs.Close() == false)
                            {
                                return false; //"Close port fail!"
                            }
                            return rFlag;
                        }
                        else
                        {
                            // The port did not open, so nothing was sent.
                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                            return false;
                        }
                    }
                }
                else
                {
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        // TCP path: connects by IP and port only and sends the same frame.
                        if (BaseData.GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            rFlag = BaseData.GlobalClass.mdbsTcpIP.SendCalibration(dat);
                            // The status is copied whether or not the send succeeded.
                            strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                            // As on the serial path, a failed close turns the result into false.
                            if (BaseData.GlobalClass.mdbsTcpIP.Close() == false)
                            {
                                return false; //"Close port fail!"
                            }
                            return rFlag;
                        }
                        else
                        {
                            // Unlike the serial branch, a TCP open failure does not return here.
                            // It falls through to the final return false after the lock is
                            // released.
                            strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                        }
                    }
                }
                // Reached only when the TCP connection failed to open.
                return false;
            }
            catch (Exception ex)
            {
                // Exceptions, including a FormatException from parsing strChannel, are rethrown to
                // the caller.
                throw ex;
            }
        }

        /// <summary>
        /// 保存AO校准结果
        /// </summary>
        /// <param name="strIP">端口IP</param>
        /// <param name="iPort">端口号</param>
        /// <param name="portName">端口</param>
        /// <param name="baudRate">频特率</param>
        /// <param name="databits">数据位</param>
        /// <param name="parity">奇偶校验位</param>
        /// <param name="stopBits">停止位</param>
        /// <param name="iWriteTimeOut">写超时</param>
        /// <param name="iReadTimeOut">读超时</param>
        /// <param name="strDeviceAddress">DeviceAddress</param>
        /// <param name="strMsg">返回值</param>
        /// <returns></returns>
        public static bool SetAOSaveCalibration(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            //返回值
            bool rFlag = false;
            try
            {
                ///请求帧定义
                byte[] dat = new byte[14];
                // Same 14-byte layout and header as SetAOCalibration; indexes 12 and 13 stay zero.
                string strInfor = "";
                /// _MBR1
                dat[0] = System.Convert.ToByte("00");

                ///请求消息数据
                /// 00 0E
                strInfor = "0E";
                // dat[1] is 14 (0x0E), matching the frame length.
                dat[1] = (byte)System.Convert.ToInt16(strInfor, 16);

                /// 命令号
                /// strCommand = "A1"
                /// A1 校准AO
                strInfor = "A1";
                // The same command byte, 161, that SetAOCalibration uses.
                dat[2] = (byte)System.Convert.ToInt16(strInfor, 16);
                /// 命令号
                /// strCommand = "0F"
                /// 0F 存储数据
                strInfor = "0F";
                // dat[3] is 15 (0x0F), where SetAOCalibration puts the channel number. Because of
                // that, this frame carries no channel.
                dat[3] = (byte)System.Convert.ToInt16(strInfor, 16);

                ///保留
                /// 55 55 55 55 55 55 55 55
                strInfor = "55";
                // All eight bytes from dat[4] to dat[11] are set to 85 (0x55), so no channel, mode
                // or value is included.
                dat[4] = (byte)System.Convert.ToInt16(strInfor, 16);
                dat[5] = (byte)System.Convert.ToInt16(strInfor, 16);
                dat[6] = (byte)System.Convert.ToInt16(strInfor, 16);
                dat[7] = (byte)System.Convert.ToInt16(strInfor, 16);
                dat[8] = (byte)System.Convert.ToInt16(strInfor, 16);
                dat[9] = (byte)System.Convert.ToInt16(strInfor, 16);
                dat[10] = (byte)System.Convert.ToInt16(strInfor, 16);
                dat[11] = (byte)System.Convert.ToInt16(strInfor, 16);

                // Empty IP selects serial and anything else selects TCP, as in the other methods.
                if (String.IsNullOrEmpty(strIP))
                {
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        if (BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits,
                               iWriteTimeOut, iReadTimeOut))
                        {
                            // The frame is sent once and the result comes from SendCalibration;
                            // strMsg is set whether or not the send succeeded.
                            rFlag = BaseData.GlobalClass.mdbs.SendCalibration(dat);
                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                            // A close failure overrides a successful send and returns false.
                            if (BaseData.GlobalClass.mdbs.Close() == false)
                            {
                                return false; //"Close port fail!"
                            }
                            return rFlag;
                        }
                        else
                        {
                            // An open failure returns at once with the connection's status text.
                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                            return false;
                        }
                    }
                }
                else
                {
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        // The TCP path sends the same frame under the TCP lock.
                        if (BaseData.GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            rFlag = BaseData.GlobalClass.mdbsTcpIP.SendCalibration(dat);
                            strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                            // A failed TCP close returns false whatever the send result was.
                            if (BaseData.GlobalClass.mdbsTcpIP.Close() == false)
                            {
                                return false; //"Close port fail!"
                            }
                            return rFlag;
                        }
                        else
                        {
                            // Unlike SetAOCalibration, the TCP open failure returns here directly.
                            strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                            return false;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Rethrown to the caller without setting strMsg.
                throw ex;
            }
        }
        /// <summary>
        /// 恢复出厂设置并重启
        /// </summary>
        /// <param name="strIP">端口IP</param>
        /// <param name="iPort">端口号</param>
        /// <param name="portName">端口</param>
        /// <param name="baudRate">频特率</param>
        /// <param name="databits">数据位</param>
        /// <param name="parity">奇偶校验位</param>
        /// <param name="stopBits">停止位</param>
        /// <param name="iWriteTimeOut">写超时</param>
        /// <param name="iReadTimeOut">读超时</param>
        /// <param name="strDeviceAddress">DeviceAddress</param>
        /// <param name="strMsg">返回值</param>
        /// <returns></returns>
        public static bool SetReset(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            //返回值
            bool rFlag = false;
            try
            {
                ///请求帧定义
                byte[] dat = new byte[14];
                // Built the same way as SetAOSaveCalibration. Only dat[2] differs, and indexes 12
                // and 13 stay zero.
                string strInfor = "";
                /// _MBR1
                dat[0] = System.Convert.ToByte("00");

                ///请求消息数据
                /// 00 0E
                strInfor = "0E";
                // dat[1] is 14 (0x0E), the frame length.
                dat[1] = (byte)System.Convert.ToInt16(strInfor, 16);

                /// 命令号
                /// strCommand = "A5"
                /// A5 恢复出厂设置
                strInfor = "A5";
                // "A5" parsed as base 16 is 165, the only byte in which this frame differs from
                // the save frame.
                dat[2] = (byte)System.Convert.ToInt16(strInfor, 16);
                /// 命令号
                /// strCommand = "0F"
                /// 0F 存储数据
                strInfor = "0F";
                // dat[3] is 15 (0x0F), the same as in the save frame.
                dat[3] = (byte)System.Convert.ToInt16(strInfor, 16);

                ///保留
                /// 55 55 55 55 55 55 55 55
                strInfor = "55";
                // Eight bytes, from dat[4] through dat[11], are each set to 85.
                dat[4] = (byte)System.Convert.ToInt16(strInfor, 16);
                dat[5] = (byte)System.Convert.ToInt16(strInfor, 16);
                dat[6] = (byte)System.Convert.ToInt16(strInfor, 16);
                dat[7] = (byte)System.Convert.ToInt16(strInfor, 16);
                dat[8] = (byte)System.Convert.ToInt16(strInfor, 16);
                dat[9] = (byte)System.Convert.ToInt16(strInfor, 16);
                dat[10] = (byte)System.Convert.ToInt16(strInfor, 16);
                dat[11] = (byte)System.Convert.ToInt16(strInfor, 16);

                // Transport choice by strIP, the same as in every other method here.
                if (String.IsNullOrEmpty(strIP))
                {
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        if (BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits,
                               iWriteTimeOut, iReadTimeOut))
                        {
                            // Sent through SendCalibration, the same call used for the calibration
                            // frames, with the status always copied to strMsg afterwards.
                            rFlag = BaseData.GlobalClass.mdbs.SendCalibration(dat);
                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                            // A close failure makes the call return false even after a successful
                            // send.
                            if (BaseData.GlobalClass.mdbs.Close() == false)
                            {
                                return false; //"Close port fail!"
                            }
                            return rFlag;
                        }
                        else
                        {
                            // The port did not open, so no frame was sent.
                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                            return false;
                        }
                    }
                }
                else
                {
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        // TCP path: the same frame is sent under the TCP lock.
                        if (BaseData.GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            rFlag = BaseData.GlobalClass.mdbsTcpIP.SendCalibration(dat);
                            strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                            // A close failure returns false here as well.
                            if (BaseData.GlobalClass.mdbsTcpIP.Close() == false)
                            {
                                return false; //"Close port fail!"
                            }
                            return rFlag;
                        }
                        else
                        {
                            // A TCP open failure returns false with that connection's status.
                            strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                            return false;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Exceptions reach the caller through this rethrow.
                throw ex;
            }
        }
        #endregion

        #region 5.11	扩展模块通讯版本

        /// <summary>
        /// 获取扩展模块通讯版本
        /// </summary>
        /// <param name="strIP">端口IP</param>
        /// <param name="iPort">端口号</param>
        /// <param name="portName">端口</param>
        /// <param name="baudRate">频特率</param>
        /// <param name="databits">数据位</param>
        /// <param name="parity">奇偶校验位</param>
        /// <param name="stopBits">停止位</param>
        /// <param name="iWriteTimeOut">写超时</param>
        /// <param name="iReadTimeOut">读超时</param>
        /// <param name="strDeviceAddress">DeviceAddress</param>
        /// <param name="clsTorterix100">Torterix100数据结构</param>
        /// <param name="strMsg">返回值</param>
        /// <returns></returns>
        public static bool GetExpansionModule_Communication_Version(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsTorterix100 clsTorterix100, ref string strMsg)
        {
            //返回值
            bool rFlag = false;

            try
            {
                // A 16-byte buffer passed by ref to GETorSET, which fills it with the reply data.
                byte[] recbytes = new byte[16];
                // The open, send and close steps, along with any locking, happen inside
                // SharingFunction.GETorSET. This call passes "03" and "9AA" with no payload
                // (null), plus the same connection arguments as the other methods.
                rFlag = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "9AA", null, ref recbytes, ref strMsg);
                // The data object changes only on success, so a failed read keeps the previous
                // version text.
                if (rFlag)
                {
                    // Decoded with Encoding.Default, whose code page depends on the platform, and
                    // then stripped of every NUL character. For example, the bytes of "V1.0"
                    // followed by twelve zero bytes become "V1.0". A NUL inside the text would be
                    // removed too.
                    clsTorterix100.ExpansionModule_Communication_Version = System.Text.Encoding.Default.GetString(recbytes).Replace("\0", "");
                }

                // The result is GETorSET's own, and strMsg holds whatever status that call wrote.
                return rFlag;
            }
            catch (Exception ex)
            {
                // Rethrown so callers see failures from GETorSET or from decoding.
                throw ex;
            }
        }
        #endregion
    }
}
