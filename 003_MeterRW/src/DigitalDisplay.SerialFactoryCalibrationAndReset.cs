/*
 * Sends configuration, relay and calibration commands to a digital display meter over a serial
 * port, all through the shared GlobalClass.mdbs object. Every public method follows the same
 * sequence: lock that object, open the port with the given settings, send one request (two in
 * SetDO_3_3), copy mdbs.modbusStatus into strMsg, then close the port. A method returns true only
 * when the port opens, the request reports success and the close also succeeds. The register
 * methods use the Fc16, Fc05 and Fc01 calls with address strings. The calibration and reset
 * methods instead build a 14-byte frame and pass it to SendCalibration. Exceptions are not turned
 * into a false result; they go on to the caller.
 */
using System;
using BaseData;

namespace MeterRW
{
    /// <summary>
    ///  数显表读写类
    /// </summary>
    public partial class DigitalDisplay
    {
        /// <summary>
        /// 写DW3.3
        /// </summary>
        /// <param name="portName"></param>
        /// <param name="baudRate"></param>
        /// <param name="databits"></param>
        /// <param name="parity"></param>
        /// <param name="stopBits"></param>
        /// <param name="iWriteTimeOut"></param>
        /// <param name="iReadTimeOut"></param>
        /// <param name="strDeviceAddress"></param>
        /// <param name="DigitalDisplayValue"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetDO_3_3(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // The catch only rethrows, so an exception from the port object or from a conversion
            // reaches the caller rather than becoming a false return; callers must handle both
            // outcomes.
            try
            {
                // flag holds the result of the most recent SendFc16, so after the second write it
                // reflects only the DO_3_1 write; reaching that write already means the first one
                // succeeded.
                bool flag = false;
                // Locking the shared mdbs serialises every method in this class that touches it,
                // so two threads cannot interleave their open, send and close steps on the same
                // port object; the whole sequence runs inside the lock.
                lock (GlobalClass.mdbs)
                {
                    // One short per register: the value is narrowed to short because the write
                    // call takes a short array, and the array length of 1 matches the count
                    // argument passed below.
                    short[] buf = new short[1];
                    buf[0] = (short)DigitalDisplayValue.DO_3_0;
                    // If Open fails nothing is sent, strMsg keeps whatever the caller passed in,
                    // and control falls through to the final return false.
                    if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                    {

                        // First write: DO_3_0 goes to address "82C" as a single register; the
                        // second value is written only if this one reports success.
                        flag = GlobalClass.mdbs.SendFc16(strDeviceAddress, "82C", 1, buf);
                        // strMsg is refreshed after each request, so it always describes the
                        // latest request actually sent, not the overall outcome.
                        strMsg = GlobalClass.mdbs.modbusStatus;

                        if (flag)
                        {
                            // A fresh one-element buffer carries DO_3_1 to "82D"; the two values
                            // travel in two separate single-register requests rather than one
                            // two-register request.
                            buf = new short[1];
                            buf[0] = (short)DigitalDisplayValue.DO_3_1;
                            flag = GlobalClass.mdbs.SendFc16(strDeviceAddress, "82D", 1, buf);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            // The port is closed on both branches; a failed Close overrides the
                            // write results and returns false even when both writes succeeded.
                            if (!(GlobalClass.mdbs.Close()))
                            {
                                return false;
                            }
                            return flag;
                        }
                        else
                        {
                            // The first write failed, so the second is skipped, strMsg keeps the
                            // first write's status, and after closing the method returns that
                            // false flag.
                            if (!(GlobalClass.mdbs.Close()))
                            {
                                return false;
                            }
                            return flag;
                        }
                    }
                    // Reached only when Open returned false.
                    return false;
                }


            }
            catch (Exception ex)
            {
                // On this path strMsg is not updated by the method itself and the exception
                // carries the failure instead.
                throw ex;
            }

        }

        /// <summary>
        /// 关闭继电器  
        /// </summary>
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
        public static bool SetDOClose(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, int iChannel, ref string strMsg)
        {
            try
            {
                bool flag = false;
                // Same lock as every other method here, held across open, send and close so the
                // coil write cannot interleave with another call on the shared port object.
                lock (GlobalClass.mdbs)
                {
                    if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                    {
                        // iChannel is 1-based and maps to coil address "0", "1" or "2"; this
                        // method sends true as the coil value, while SetDOOpen sends false to the
                        // same three addresses.
                        switch (iChannel)
                        {
                            case 1:
                                flag = GlobalClass.mdbs.SendFc05(strDeviceAddress, "0", true);
                                break;
                            case 2:
                                flag = GlobalClass.mdbs.SendFc05(strDeviceAddress, "1", true);
                                break;
                            case 3:
                                flag = GlobalClass.mdbs.SendFc05(strDeviceAddress, "2", true);
                                break;
                        }
                        // Any iChannel other than 1, 2 or 3 matches no case: nothing is sent, flag
                        // stays false, and strMsg still receives whatever modbusStatus holds after
                        // Open, which does not describe a request from this call.
                        strMsg = GlobalClass.mdbs.modbusStatus;
                        // A failed Close turns even a successful coil write into false.
                        if (!(GlobalClass.mdbs.Close()))
                        {
                            return false;
                        }

                        return flag;
                    }
                    // The port could not be opened, so no coil was written.
                    return false;
                }


            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// 打开继电器
        /// </summary>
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
        public static bool SetDOOpen(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, int iChannel, ref string strMsg)
        {
            try
            {
                bool flag = false;
                lock (GlobalClass.mdbs)
                {
                    if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                    {
                        // Same channel-to-address mapping as SetDOClose (1 to "0", 2 to "1", 3 to
                        // "2"), but with false as the coil value.
                        switch (iChannel)
                        {
                            case 1:
                                flag = GlobalClass.mdbs.SendFc05(strDeviceAddress, "0", false);
                                break;
                            case 2:
                                flag = GlobalClass.mdbs.SendFc05(strDeviceAddress, "1", false);
                                break;
                            case 3:
                                flag = GlobalClass.mdbs.SendFc05(strDeviceAddress, "2", false);
                                break;
                        }
                        // For an out-of-range channel the port is still opened and closed, no
                        // request is made, and the method returns false.
                        strMsg = GlobalClass.mdbs.modbusStatus;
                        if (!(GlobalClass.mdbs.Close()))
                        {
                            return false;
                        }

                        return flag;
                    }
                    return false;
                }


            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 读继电器状态
        /// </summary>
        /// <param name="portName"></param>
        /// <param name="baudRate"></param>
        /// <param name="databits"></param>
        /// <param name="parity"></param>
        /// <param name="stopBits"></param>
        /// <param name="iWriteTimeOut"></param>
        /// <param name="iReadTimeOut"></param>
        /// <param name="strDeviceAddress"></param>
        /// <param name="iChannels"></param>
        /// <param name="uvalues"></param>
        /// <returns></returns>
        public static bool GetDOStatus(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, int iChannels, ref ushort[] uvalues, ref string strMsg)
        {
            try
            {
                bool flag = false;
                lock (GlobalClass.mdbs)
                {
                    if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                    {
                        // Reads iChannels coil states starting at address "0" into uvalues, passed
                        // by ref so SendFc01 can fill or replace the caller's array; for example
                        // iChannels = 3 spans addresses 0 to 2, the three coils SetDOOpen and
                        // SetDOClose write.
                        flag = GlobalClass.mdbs.SendFc01(strDeviceAddress, "0", iChannels, ref uvalues);
                        strMsg = GlobalClass.mdbs.modbusStatus;
                        // Whatever SendFc01 placed in uvalues stays there even if Close then fails
                        // and the method returns false, so callers should check the return value
                        // before using the array.
                        if (!(GlobalClass.mdbs.Close()))
                        {
                            return false;
                        }

                        return flag;
                    }
                    return false;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// 数显表出厂设置 
        /// </summary>
        /// <param name="portName"></param>
        /// <param name="baudRate"></param>
        /// <param name="databits"></param>
        /// <param name="parity"></param>
        /// <param name="stopBits"></param>
        /// <param name="iWriteTimeOut"></param>
        /// <param name="iReadTimeOut"></param>
        /// <param name="strDeviceAddress"></param>
        /// <param name="DigitalDisplayValue"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetFactorySetting(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress,  MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            try
            {
                bool flag = false;
                lock (GlobalClass.mdbs)
                {
                    // The five values are written as one block starting at "1000", so buf order is
                    // register order: SignalType at 1000, ConnectionMode at 1001, ACorDC at 1002,
                    // ExpansionModule at 1003, ShowSetting at 1004. The partial writers below use
                    // exactly these addresses, so reordering buf would break that match.
                    short[] buf = new short[5];
                    // Each field is cast to short before it is stored; the cast decides what
                    // reaches the register if a field holds a value outside the short range.
                    buf[0] = (short)DigitalDisplayValue.SignalType;
                    buf[1] = (short)DigitalDisplayValue.ConnectionMode;
                    buf[2] = (short)DigitalDisplayValue.ACorDC;
                    buf[3] = (short)DigitalDisplayValue.ExpansionModule;
                    buf[4] = (short)DigitalDisplayValue.ShowSetting;
                    // The buffer is filled before Open; if Open fails it is simply dropped and
                    // false is returned with strMsg unchanged.
                    if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                    {
                        // The count argument 5 equals buf.Length; the partial writers pass 1 or 3
                        // to match their own buffers, and the two must always agree.
                        flag = GlobalClass.mdbs.SendFc16(strDeviceAddress, "1000", 5, buf);
                        strMsg = GlobalClass.mdbs.modbusStatus;
                        if (!(GlobalClass.mdbs.Close()))
                        {
                            return false;
                        }
                        return flag;
                    }
                    return false;
                }


            }
            catch (Exception ex)
            {
                throw ex;
            }


        }

        /// <summary>
        /// 数显表出厂设置 1000
        /// </summary>
        /// <param name="portName"></param>
        /// <param name="baudRate"></param>
        /// <param name="databits"></param>
        /// <param name="parity"></param>
        /// <param name="stopBits"></param>
        /// <param name="iWriteTimeOut"></param>
        /// <param name="iReadTimeOut"></param>
        /// <param name="strDeviceAddress"></param>
        /// <param name="DigitalDisplayValue"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetFactorySetting_1(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            try
            {
                bool flag = false;
                lock (GlobalClass.mdbs)
                {
                    short[] buf = new short[1];
                    // Sends only SignalType, the first field of the five-register factory block,
                    // without sending the other four fields.
                    buf[0] = (short)DigitalDisplayValue.SignalType;
                    if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                    {
                        // Same start address as the full block write, with count 1.
                        flag = GlobalClass.mdbs.SendFc16(strDeviceAddress, "1000", 1, buf);
                        strMsg = GlobalClass.mdbs.modbusStatus;
                        if (!(GlobalClass.mdbs.Close()))
                        {
                            return false;
                        }
                        return flag;
                    }
                    return false;
                }


            }
            catch (Exception ex)
            {
                throw ex;
            }


        }

        /// <summary>
        /// 数显表出厂设置 1002
        /// </summary>
        /// <param name="portName"></param>
        /// <param name="baudRate"></param>
        /// <param name="databits"></param>
        /// <param name="parity"></param>
        /// <param name="stopBits"></param>
        /// <param name="iWriteTimeOut"></param>
        /// <param name="iReadTimeOut"></param>
        /// <param name="strDeviceAddress"></param>
        /// <param name="DigitalDisplayValue"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetFactorySetting_2(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            try
            {
                bool flag = false;
                lock (GlobalClass.mdbs)
                {
                    // The last three factory fields, in the same order they hold in
                    // SetFactorySetting's five-value buffer, so they land at 1002, 1003 and 1004.
                    short[] buf = new short[3];
                    buf[0] = (short)DigitalDisplayValue.ACorDC;
                    buf[1] = (short)DigitalDisplayValue.ExpansionModule;
                    buf[2] = (short)DigitalDisplayValue.ShowSetting;
                    if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                    {
                        // Count 3 matches the three-element buffer; the block starts at "1002",
                        // right after the ConnectionMode register.
                        flag = GlobalClass.mdbs.SendFc16(strDeviceAddress, "1002", 3, buf);
                        strMsg = GlobalClass.mdbs.modbusStatus;
                        if (!(GlobalClass.mdbs.Close()))
                        {
                            return false;
                        }
                        return flag;
                    }
                    return false;
                }


            }
            catch (Exception ex)
            {
                throw ex;
            }


        }

        /// <summary>
        /// 数显表出厂设置 1001
        /// </summary>
        /// <param name="portName"></param>
        /// <param name="baudRate"></param>
        /// <param name="databits"></param>
        /// <param name="parity"></param>
        /// <param name="stopBits"></param>
        /// <param name="iWriteTimeOut"></param>
        /// <param name="iReadTimeOut"></param>
        /// <param name="strDeviceAddress"></param>
        /// <param name="DigitalDisplayValue"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetFactorySetting_ConnectionMode(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            try
            {
                bool flag = false;
                lock (GlobalClass.mdbs)
                {
                    short[] buf = new short[1];
                    // Only ConnectionMode, the second field of the factory block, which
                    // SetFactorySetting writes at "1001" as part of its five-register block.
                    buf[0] = (short)DigitalDisplayValue.ConnectionMode;
                    if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                    {
                        // A single-register write; the other four factory fields are not sent.
                        flag = GlobalClass.mdbs.SendFc16(strDeviceAddress, "1001", 1, buf);
                        strMsg = GlobalClass.mdbs.modbusStatus;
                        if (!(GlobalClass.mdbs.Close()))
                        {
                            return false;
                        }
                        return flag;
                    }
                    return false;
                }


            }
            catch (Exception ex)
            {
                throw ex;
            }


        }

        /// <summary>
        /// 校正模式0  进入
        /// </summary>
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
        public static bool SetEnterCalibration(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            try
            {
                bool flag = false;
                // The frame is a 14-byte array; only bytes 0 to 11 are assigned below, so bytes 12
                // and 13 are still 0 when it is passed to SendCalibration.
                byte[] sendbyte = new byte[14];
                string strs = "";
                // Convert.ToByte with no base parses decimal text, so "00" gives 0 for byte 0.
                sendbyte[0] = Convert.ToByte("00");
                strs = "0E";
                // Each hex constant is parsed with Convert.ToInt16(s, 16), widened by
                // Convert.ToUInt16 and cast to byte; for example "AA" gives 170, then 170, then
                // 0xAA. A constant of 8000 hex or more would parse as a negative short and make
                // Convert.ToUInt16 throw OverflowException.
                sendbyte[1] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                strs = "AA";
                sendbyte[2] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                strs = "00";
                sendbyte[3] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                // strs stays "55" for bytes 4 through 11, so all eight get 0x55 (85); every frame
                // in this file except SetAOCalibration's uses this same filler.
                strs = "55";
                sendbyte[4] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[5] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[6] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[7] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[8] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[9] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[10] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[11] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));

                // The frame is built before the lock is taken; only the port work is serialised,
                // and building the frame touches no shared state.
                lock (GlobalClass.mdbs)
                {
                    if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                    {
                        // SendCalibration takes the raw frame; its result becomes flag and
                        // modbusStatus becomes strMsg, just as with the register calls.
                        flag = GlobalClass.mdbs.SendCalibration(sendbyte);
                        strMsg = GlobalClass.mdbs.modbusStatus;
                        if (!(GlobalClass.mdbs.Close()))
                        {
                            return false;
                        }
                        return flag;
                    }
                    return false;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        ///  校正模式0  退出
        /// </summary>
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
        public static bool SetExitCalibration(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            try
            {
                bool flag = false;
                byte[] sendbyte = new byte[14];
                string strs = "";
                sendbyte[0] = Convert.ToByte("00");
                strs = "0E";
                // This frame matches SetEnterCalibration's except for byte 2, which becomes 0x55
                // here instead of 0xAA; byte 3 is 0 in both.
                sendbyte[1] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                strs = "55";
                sendbyte[2] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                strs = "00";
                sendbyte[3] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                strs = "55";
                sendbyte[4] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[5] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[6] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[7] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[8] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[9] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[10] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[11] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));

                lock (GlobalClass.mdbs)
                {
                    if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                    {
                        // Same send, status copy and close sequence as the enter frame; a failed
                        // Close again overrides a successful send.
                        flag = GlobalClass.mdbs.SendCalibration(sendbyte);
                        strMsg = GlobalClass.mdbs.modbusStatus;
                        if (!(GlobalClass.mdbs.Close()))
                        {
                            return false;
                        }
                        return flag;
                    }
                    return false;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 电压调零取
        /// </summary>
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
        public static bool SetUIZeroCalibration(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            try
            {
                bool flag = false;
                byte[] sendbyte = new byte[14];
                string strs = "";
                sendbyte[0] = Convert.ToByte("00");
                strs = "0E";
                sendbyte[1] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                // Byte 2 = 0xA0 (160) is shared by the zero, full-scale, phase and save frames;
                // byte 3 tells them apart: 0x00 here, 0x01 for full scale, 0x05 for phase and 0x0F
                // for save.
                strs = "A0";
                sendbyte[2] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                strs = "00";
                sendbyte[3] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                strs = "55";
                sendbyte[4] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[5] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[6] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[7] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[8] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[9] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[10] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[11] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));

                lock (GlobalClass.mdbs)
                {
                    if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                    {
                        // The frame carries no measured value; it is a fixed command, so repeated
                        // calls send identical bytes.
                        flag = GlobalClass.mdbs.SendCalibration(sendbyte);
                        strMsg = GlobalClass.mdbs.modbusStatus;
                        if (!(GlobalClass.mdbs.Close()))
                        {
                            return false;
                        }
                        return flag;
                    }
                    return false;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 电压满刻度值校检
        /// </summary>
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
        public static bool SetUIFullCalibration(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            try
            {
                bool flag = false;
                byte[] sendbyte = new byte[14];
                string strs = "";
                sendbyte[0] = Convert.ToByte("00");
                strs = "0E";
                sendbyte[1] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                strs = "A0";
                sendbyte[2] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                // Byte 3 = 0x01 is the only byte that differs from SetUIZeroCalibration's frame.
                strs = "01";
                sendbyte[3] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                strs = "55";
                sendbyte[4] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[5] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[6] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[7] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[8] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[9] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[10] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[11] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));

                lock (GlobalClass.mdbs)
                {
                    if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                    {
                        // As with the other fixed frames, success means only that the send and the
                        // close both reported true.
                        flag = GlobalClass.mdbs.SendCalibration(sendbyte);
                        strMsg = GlobalClass.mdbs.modbusStatus;
                        if (!(GlobalClass.mdbs.Close()))
                        {
                            return false;
                        }
                        return flag;
                    }
                    return false;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 相角校正
        /// </summary>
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
        public static bool SetPhasicCalibration(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            try
            {
                bool flag = false;
                byte[] sendbyte = new byte[14];
                string strs = "";
                sendbyte[0] = Convert.ToByte("00");
                strs = "0E";
                sendbyte[1] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                strs = "A0";
                sendbyte[2] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                // Byte 3 = 0x05; every other byte is the same as in the zero and full-scale
                // frames.
                strs = "05";
                sendbyte[3] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                strs = "55";
                sendbyte[4] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[5] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[6] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[7] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[8] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[9] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[10] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[11] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));

                lock (GlobalClass.mdbs)
                {
                    if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                    {
                        flag = GlobalClass.mdbs.SendCalibration(sendbyte);
                        strMsg = GlobalClass.mdbs.modbusStatus;
                        if (!(GlobalClass.mdbs.Close()))
                        {
                            return false;
                        }
                        return flag;
                    }
                    return false;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 系数保存
        /// </summary>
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
        public static bool SetSaveCalibration(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            try
            {
                bool flag = false;
                byte[] sendbyte = new byte[14];
                string strs = "";
                sendbyte[0] = Convert.ToByte("00");
                strs = "0E";
                sendbyte[1] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                strs = "A0";
                sendbyte[2] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                // Byte 3 = 0x0F, the same value SetAOSaveCalibration and SetReset put in byte 3,
                // but paired here with 0xA0 rather than their 0xA1 and 0xA5.
                strs = "0F";
                sendbyte[3] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                strs = "55";
                sendbyte[4] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[5] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[6] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[7] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[8] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[9] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[10] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[11] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));

                lock (GlobalClass.mdbs)
                {
                    if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                    {
                        // Nothing in this class enforces an order between the calibration calls;
                        // each one opens, sends and closes on its own, so any required sequence is
                        // up to the caller.
                        flag = GlobalClass.mdbs.SendCalibration(sendbyte);
                        strMsg = GlobalClass.mdbs.modbusStatus;
                        if (!(GlobalClass.mdbs.Close()))
                        {
                            return false;
                        }
                        return flag;
                    }
                    return false;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 校模式1  AO校正
        /// </summary>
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
        public static bool SetAOCalibration(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, string strChannel, int iPWMvalue, string strModulus, string strF, ref string strMsg)
        {
            try
            {
                bool flag = false;
                byte[] sendbyte = new byte[14];
                string strs = "";
                // Unlike the mode-0 frames, which always carry 0 in byte 0, the AO frames put the
                // device address here. It is parsed as hex, so "10" becomes 0x10, and anything
                // above FF throws before the port is opened.
                sendbyte[0] = Convert.ToByte(strDeviceAddress, 16);
                strs = "0E";
                sendbyte[1] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                strs = "A1";
                // Byte 2 = 0xA1 sets the two AO frames apart from the 0xA0 frames.
                sendbyte[2] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));

                // strChannel is parsed as decimal, unlike strDeviceAddress, so "10" gives 10. The
                // casts are unchecked by default and keep the low byte: "300" gives 44 and "-1"
                // gives 65535, then 255. Non-numeric text throws FormatException before the port
                // is touched.
                sendbyte[3] = (byte)(ushort)Convert.ToInt16(strChannel);

                strs = "00";
                // Byte 4 is always 0 in this frame.
                sendbyte[4] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));

                // strModulus is matched as exact text: "0.0" to 1, "0.2" to 2, "0.5" to 3, "0.6"
                // to 4, "1.0" to 5, "-1.0" to 6; a value such as "1" or "1.00" does not match any
                // of these cases.
                switch (strModulus)
                {
                    case "0.0":
                        strs = "01";
                        sendbyte[5] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                        break;
                    case "0.2":
                        strs = "02";
                        sendbyte[5] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                        break;
                    case "0.5":
                        strs = "03";
                        sendbyte[5] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                        break;
                    case "0.6":
                        strs = "04";
                        sendbyte[5] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                        break;
                    case "1.0":
                        strs = "05";
                        sendbyte[5] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                        break;
                    case "-1.0":
                        strs = "06";
                        sendbyte[5] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                        break;
                    // Unmatched text, null included, is sent as 1, the same code as "0.0", so a
                    // bad modulus is not rejected and cannot be told apart on the wire.
                    default:
                        strs = "01";
                        sendbyte[5] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                        break;
                }

                // iPWMvalue is split big-endian into bytes 6 and 7: 1000 = 0x03E8 gives 0x03 then
                // 0xE8. The ushort cast keeps only the low 16 bits, so 70000 is sent as 0x1170 and
                // -1 as 0xFFFF.
                sendbyte[6] = (byte)(((ushort)iPWMvalue) >> 8);
                sendbyte[7] = (byte)((ushort)iPWMvalue);

                strs = "55";
                // Only bytes 8 to 11 get the 0x55 filler here, because bytes 3 to 7 hold the
                // channel, a zero, the modulus code and the two PWM bytes.
                sendbyte[8] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[9] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[10] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[11] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));

                lock (GlobalClass.mdbs)
                {
                    if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                    {
                        // Each call sends one PWM setting; keeping the adjusted value on the
                        // device goes through the separate SetAOSaveCalibration frame.
                        flag = GlobalClass.mdbs.SendCalibration(sendbyte);
                        strMsg = GlobalClass.mdbs.modbusStatus;
                        if (!(GlobalClass.mdbs.Close()))
                        {
                            return false;
                        }
                        return flag;
                    }
                    return false;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 校模式1  AO保存
        /// </summary>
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
        public static bool SetAOSaveCalibration(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            try
            {
                bool flag = false;
                byte[] sendbyte = new byte[14];
                string strs = "";
                // The device address is parsed as hex into byte 0, as in SetAOCalibration; invalid
                // text throws before the lock is taken.
                sendbyte[0] = Convert.ToByte(strDeviceAddress, 16);
                strs = "0E";
                sendbyte[1] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                strs = "A1";
                sendbyte[2] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                // Byte 3 = 0x0F with byte 2 = 0xA1; bytes 4 to 11 go back to the 0x55 filler used
                // by the fixed frames.
                strs = "0F";
                sendbyte[3] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                strs = "55";
                sendbyte[4] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[5] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[6] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[7] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[8] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[9] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[10] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[11] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));

                lock (GlobalClass.mdbs)
                {
                    if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                    {
                        // The send, status copy and close sequence is the same as in every other
                        // frame method here.
                        flag = GlobalClass.mdbs.SendCalibration(sendbyte);
                        strMsg = GlobalClass.mdbs.modbusStatus;
                        if (!(GlobalClass.mdbs.Close()))
                        {
                            return false;
                        }
                        return flag;
                    }
                    return false;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 系统复位
        /// </summary>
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
        public static bool SetReset(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            try
            {
                bool flag = false;
                byte[] sendbyte = new byte[14];
                string strs = "";
                // Byte 0 is 0 here, as in the 0xA0 frames, not the device address used by the two
                // AO frames.
                sendbyte[0] = Convert.ToByte("00");
                strs = "0E";
                sendbyte[1] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                // Byte 2 = 0xA5 appears only in this frame; byte 3 is 0x0F.
                strs = "A5";
                sendbyte[2] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                strs = "0F";
                sendbyte[3] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                strs = "55";
                sendbyte[4] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[5] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[6] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[7] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[8] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[9] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[10] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));
                sendbyte[11] = (byte)Convert.ToUInt16(Convert.ToInt16(strs, 16));

                lock (GlobalClass.mdbs)
                {
                    if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                    {
                        // The method only reports what SendCalibration and Close return; it does
                        // not wait for or check anything on the device afterwards.
                        flag = GlobalClass.mdbs.SendCalibration(sendbyte);
                        strMsg = GlobalClass.mdbs.modbusStatus;
                        if (!(GlobalClass.mdbs.Close()))
                        {
                            return false;
                        }
                        return flag;
                    }
                    return false;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// 重启通讯
        /// </summary>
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
        public static bool ResetComm(string portName, int baudRate, string databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            // databits arrives as a string here, unlike in every other method, and is converted to
            // int only inside the Open call.
            try
            {
                bool flag = false;
                lock (GlobalClass.mdbs)
                {
                    // buf holds the fixed values 1, 2 and 0 in that order; none of them comes from
                    // an argument, so every call sends the same three registers.
                    short[] buf = new short[3];
                    buf[0] = 1;
                    buf[1] = 2;
                    buf[2] = 0;
                    // int.Parse runs inside the lock, before Open can act; non-numeric text throws
                    // FormatException and null throws ArgumentNullException, and the catch passes
                    // either one to the caller.
                    if (GlobalClass.mdbs.Open(portName, baudRate, int.Parse(databits), parity, stopBits, iWriteTimeOut, iReadTimeOut))
                    {
                        // The 3-register write goes to 0x802; its result is returned once Close
                        // succeeds.
                        flag = GlobalClass.mdbs.SendFc16(strDeviceAddress, "802", 3, buf);
                        strMsg = GlobalClass.mdbs.modbusStatus;
                        // A failed Close makes the method return false even if the three-register
                        // write succeeded.
                        if (!(GlobalClass.mdbs.Close()))
                        {
                            return false;
                        }
                        return flag;
                    }

                    // Open failed, so nothing was written and strMsg keeps the value the caller
                    // passed in.
                    return false;
                }


            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
