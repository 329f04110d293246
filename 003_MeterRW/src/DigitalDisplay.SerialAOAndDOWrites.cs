/*
 * Writes groups of settings from a Struct.DigitalDisplay value into a display meter's holding
 * registers over a serial Modbus link, using function code 16 (write multiple registers). Every
 * method takes the same path: lock the shared GlobalClass.mdbs object, copy chosen fields into a
 * short array in register order, open the port with the caller's settings, send one or two FC16
 * writes, copy mdbs.modbusStatus into strMsg, and close the port. A method returns true only when
 * the open, each write it attempts and the close all succeed. Register addresses are hexadecimal
 * strings, as "82B" and "81C" show. The AO blocks at 814, 818 and 81C hold four registers per
 * channel, and the DO blocks at 820, 826 and 82C hold six per channel, so several methods write
 * overlapping subsets of the same registers.
 */
using System;
using MeterDataStructure;
using System.IO.Ports;
using BaseData;

namespace MeterRW
{
    /// <summary>
    /// 数显表
    /// </summary>
    public partial class DigitalDisplay
    {
        /// <summary>
        /// 设置信号输出返回(Modbus FC=16,两个参数)
        /// </summary>
        public static bool SetSignalInput2_U(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // Exceptions from Open, SendFc16 or Close are caught below and thrown again, so the
            // caller gets an exception rather than a false result; the lock statement still
            // releases mdbs on that path.
            try
            {
                // Every method here locks the same mdbs instance, so one call's open, write and
                // close cannot interleave with another thread using the shared port object.
                lock (GlobalClass.mdbs)
                {
                    Boolean blnRes = false;
                    // Array order is register order: U_Two goes to 1005 and U_Two_Dot to the next
                    // register, 1006.
                    short[] dataArr = new short[2];
                    dataArr[0] = (short)DigitalDisplayValue.U_Two;
                    dataArr[1] = (short)DigitalDisplayValue.U_Two_Dot;
                    
                    // If the port does not open, nothing is sent, strMsg keeps the value the
                    // caller passed in, and the method returns false.
                    if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                    {
                        // The count argument 2 matches dataArr.Length, and blnRes holds what
                        // SendFc16 reports for this one request.
                        blnRes = GlobalClass.mdbs.SendFc16(strDeviceAddress, "1005", 2, dataArr);
                     
                        // strMsg is taken right after the write, so it describes the write even if
                        // the close below then fails.
                        strMsg = GlobalClass.mdbs.modbusStatus;

                        // A failed close makes the method return false even when the write itself
                        // succeeded, so false does not prove the registers are unchanged.
                        if (!GlobalClass.mdbs.Close())
                        { return false; }

                        return blnRes;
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
        /// 设置信号输出返回(Modbus FC=16,两个参数)
        /// </summary>
        public static bool SetSignalInput2_I(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            try
            {
                lock (GlobalClass.mdbs)
                {
                    Boolean blnRes = false;
                    short[] dataArr = new short[2];
                    dataArr[0] = (short)DigitalDisplayValue.I_Two;
                    dataArr[1] = (short)DigitalDisplayValue.I_Two_Dot;

                    if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                    {
                        // Both values travel in one request, unlike the two-step DO methods
                        // further down, which send a second request only after the first succeeds.
                        blnRes = GlobalClass.mdbs.SendFc16(strDeviceAddress, "1007", 2, dataArr);

                        // The caller reads the outcome from strMsg; on a failed open it is never
                        // assigned.
                        strMsg = GlobalClass.mdbs.modbusStatus;

                        if (!GlobalClass.mdbs.Close())
                        { return false; }

                        return blnRes;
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
        /// 设置信号输出返回(Modbus FC=16,两个参数)
        /// </summary>
        public static bool SetSignalInput2_UI_m(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            try
            {
                lock (GlobalClass.mdbs)
                {
                    Boolean blnRes = false;
                    // mLampShowOnOff and VA are always sent together, to 100C and 100D. A caller
                    // that wants to change only one of them must still fill the other in the
                    // struct, or the meter gets whatever value the struct holds.
                    short[] dataArr = new short[2];
                    dataArr[0] = (short)DigitalDisplayValue.mLampShowOnOff;
                    dataArr[1] = (short)DigitalDisplayValue.VA;

                    if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                    {
                        // 100C is the register just past the AO mode block that SetAO1 writes at
                        // 1009 to 100B, so the two writes do not overlap.
                        blnRes = GlobalClass.mdbs.SendFc16(strDeviceAddress, "100C", 2, dataArr);
                     
                        strMsg = GlobalClass.mdbs.modbusStatus;

                        if (!GlobalClass.mdbs.Close())
                        { return false; }

                        return blnRes;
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
        /// 设置信号输出返回(Modbus FC=16,一个参数)
        /// </summary>
        public static bool SetSignalInput2_U_1(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            try
            {
                lock (GlobalClass.mdbs)
                {
                    Boolean blnRes = false;
                    // Only U_Two is sent, to 1005. Register 1006, which SetSignalInput2_U fills
                    // with U_Two_Dot, is left as it is on the meter.
                    short[] dataArr = new short[1];
                    dataArr[0] = (short)DigitalDisplayValue.U_Two;
                    
                    if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                    {
                        // Same start register as SetSignalInput2_U; the two methods differ only in
                        // whether the second register is rewritten.
                        blnRes = GlobalClass.mdbs.SendFc16(strDeviceAddress, "1005", 1, dataArr);

                        strMsg = GlobalClass.mdbs.modbusStatus;

                        if (!GlobalClass.mdbs.Close())
                        { return false; }

                        return blnRes;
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
        /// 设置信号输出返回(Modbus FC=16,一个参数)
        /// </summary>
        public static bool SetSignalInput2_I_2(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            try
            {
                lock (GlobalClass.mdbs)
                {
                    Boolean blnRes = false;
                    // Single-register form of SetSignalInput2_I: only I_Two goes to 1007, and 1008
                    // keeps its current value.
                    short[] dataArr = new short[1];
                    dataArr[0] = (short)DigitalDisplayValue.I_Two;

                    if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                    {
                        // Start register and count must agree with the one-element array; a count
                        // of 2 would describe a value the array does not hold.
                        blnRes = GlobalClass.mdbs.SendFc16(strDeviceAddress, "1007", 1, dataArr);

                        strMsg = GlobalClass.mdbs.modbusStatus;

                        if (!GlobalClass.mdbs.Close())
                        { return false; }

                        return blnRes;
                    }

                    return false;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        #region AO
        /// <summary>
        /// 设置AO输出模式
        /// </summary>
        public static bool SetAO1(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            try
            {
                lock (GlobalClass.mdbs)
                {
                    Boolean blnRes = false;
                    // One mode value per AO channel, in channel order: AO_1_Model to 1009,
                    // AO_2_Model to 100A and AO_3_Model to 100B.
                    short[] dataArr = new short[3];
                    dataArr[0] = (short)DigitalDisplayValue.AO_1_Model;
                    dataArr[1] = (short)DigitalDisplayValue.AO_2_Model;
                    dataArr[2] = (short)DigitalDisplayValue.AO_3_Model;

                    if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                    {
                        // All three modes are written in one request, so a caller changing one
                        // channel's mode must supply the current modes of the other two.
                        blnRes = GlobalClass.mdbs.SendFc16(strDeviceAddress, "1009", 3, dataArr);

                        // strMsg reports this single write; the close result affects only the
                        // returned value.
                        strMsg = GlobalClass.mdbs.modbusStatus;

                        if (!GlobalClass.mdbs.Close())
                        { return false; }

                        return blnRes;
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
        /// 设置AO参数
        /// </summary>
        public static bool SetAO2(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            try
            {
                lock (GlobalClass.mdbs)
                {
                    Boolean blnRes = false;
                    // Twelve registers starting at 814, four per channel: AO_1_0 to AO_1_3 land at
                    // 814 to 817, AO_2_x at 818 to 81B and AO_3_x at 81C to 81F. These are the
                    // same addresses SetAO2_1, SetAO2_2 and SetAO2_3 write one channel at a time.
                    short[] dataArr = new short[12];
                    dataArr[0] = (short)DigitalDisplayValue.AO_1_0;
                    dataArr[1] = (short)DigitalDisplayValue.AO_1_1;
                    dataArr[2] = (short)DigitalDisplayValue.AO_1_2;
                    dataArr[3] = (short)DigitalDisplayValue.AO_1_3;
                    dataArr[4] = (short)DigitalDisplayValue.AO_2_0;
                    dataArr[5] = (short)DigitalDisplayValue.AO_2_1;
                    dataArr[6] = (short)DigitalDisplayValue.AO_2_2;
                    dataArr[7] = (short)DigitalDisplayValue.AO_2_3;
                    dataArr[8] = (short)DigitalDisplayValue.AO_3_0;
                    dataArr[9] = (short)DigitalDisplayValue.AO_3_1;
                    dataArr[10] = (short)DigitalDisplayValue.AO_3_2;
                    dataArr[11] = (short)DigitalDisplayValue.AO_3_3;

                    if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                    {
                        // 814 plus 12 registers ends at 81F, just before the DO block at 820, so
                        // this write never touches DO settings.
                        blnRes = GlobalClass.mdbs.SendFc16(strDeviceAddress, "814", 12, dataArr);

                        // With a single request, strMsg and blnRes both come from the same write.
                        strMsg = GlobalClass.mdbs.modbusStatus;

                        if (!GlobalClass.mdbs.Close())
                        { return false; }

                        return blnRes;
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
        /// 设置AO1参数
        /// </summary>
        public static bool SetAO2_1(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            try
            {
                lock (GlobalClass.mdbs)
                {
                    Boolean blnRes = false;
                    // Only channel 1's four values are sent, to 814 to 817; channels 2 and 3 on
                    // the meter keep their present settings.
                    short[] dataArr = new short[4];
                    dataArr[0] = (short)DigitalDisplayValue.AO_1_0;
                    dataArr[1] = (short)DigitalDisplayValue.AO_1_1;
                    dataArr[2] = (short)DigitalDisplayValue.AO_1_2;
                    dataArr[3] = (short)DigitalDisplayValue.AO_1_3;

                    if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                    {
                        // Start and count match the first third of SetAO2's block, so for channel
                        // 1 both methods write the same registers with the same fields.
                        blnRes = GlobalClass.mdbs.SendFc16(strDeviceAddress, "814", 4, dataArr);

                        strMsg = GlobalClass.mdbs.modbusStatus;

                        if (!GlobalClass.mdbs.Close())
                        { return false; }

                        return blnRes;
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
        /// 设置AO2参数
        /// </summary>
        public static bool SetAO2_2(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            try
            {
                lock (GlobalClass.mdbs)
                {
                    Boolean blnRes = false;
                    // Channel 2 starts at 818, which is 814 plus channel 1's four registers.
                    short[] dataArr = new short[4];
                    dataArr[0] = (short)DigitalDisplayValue.AO_2_0;
                    dataArr[1] = (short)DigitalDisplayValue.AO_2_1;
                    dataArr[2] = (short)DigitalDisplayValue.AO_2_2;
                    dataArr[3] = (short)DigitalDisplayValue.AO_2_3;

                    if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                    {
                        // Writes 818 to 81B, the middle third of SetAO2's block, leaving channels
                        // 1 and 3 untouched.
                        blnRes = GlobalClass.mdbs.SendFc16(strDeviceAddress, "818", 4, dataArr);

                        strMsg = GlobalClass.mdbs.modbusStatus;

                        if (!GlobalClass.mdbs.Close())
                        { return false; }

                        return blnRes;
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
        /// 设置AO3参数
        /// </summary>
        public static bool SetAO2_3(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            try
            {
                lock (GlobalClass.mdbs)
                {
                    Boolean blnRes = false;
                    // Channel 3's four values go to 81C, which is 818 plus four.
                    short[] dataArr = new short[4];
                    dataArr[0] = (short)DigitalDisplayValue.AO_3_0;
                    dataArr[1] = (short)DigitalDisplayValue.AO_3_1;
                    dataArr[2] = (short)DigitalDisplayValue.AO_3_2;
                    dataArr[3] = (short)DigitalDisplayValue.AO_3_3;

                    if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                    {
                        // 81C plus 4 registers covers 81C to 81F, the last AO registers before the
                        // DO block at 820.
                        blnRes = GlobalClass.mdbs.SendFc16(strDeviceAddress, "81C", 4, dataArr);

                        strMsg = GlobalClass.mdbs.modbusStatus;

                        if (!GlobalClass.mdbs.Close())
                        { return false; }

                        return blnRes;
                    }
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        #endregion

        #region DO
        /// <summary>
        /// 设置DO参数
        /// </summary>
        public static bool SetDO(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            try
            {
                lock (GlobalClass.mdbs)
                {
                    Boolean blnRes = false;
                    // The eighteen values are written in the order listed, to consecutive registers
                    // starting at "820". Each array slot maps to start plus its index, so the
                    // order of these assignments sets which register each field lands in.
                    short[] dataArr = new short[18];
                    // Channel 1 fills slots 0 to 5 (820 to 825), channel 2 slots 6 to 11 (826 to
                    // 82B) and channel 3 slots 12 to 17 (82C to 831). These are the same registers
                    // SetDO_1, SetDO_2 and SetDO_3 cover in two requests each.
                    dataArr[0] = (short)DigitalDisplayValue.DO_1_0;
                    dataArr[1] = (short)DigitalDisplayValue.DO_1_1;
                    dataArr[2] = (short)DigitalDisplayValue.DO_1_2;
                    dataArr[3] = (short)DigitalDisplayValue.DO_1_3;
                    dataArr[4] = (short)DigitalDisplayValue.DO_1_4;
                    dataArr[5] = (short)DigitalDisplayValue.DO_1_5;
                    dataArr[6] = (short)DigitalDisplayValue.DO_2_0;
                    dataArr[7] = (short)DigitalDisplayValue.DO_2_1;
                    dataArr[8] = (short)DigitalDisplayValue.DO_2_2;
                    dataArr[9] = (short)DigitalDisplayValue.DO_2_3;
                    dataArr[10] = (short)DigitalDisplayValue.DO_2_4;
                    dataArr[11] = (short)DigitalDisplayValue.DO_2_5;
                    dataArr[12] = (short)DigitalDisplayValue.DO_3_0;
                    dataArr[13] = (short)DigitalDisplayValue.DO_3_1;
                    dataArr[14] = (short)DigitalDisplayValue.DO_3_2;
                    dataArr[15] = (short)DigitalDisplayValue.DO_3_3;
                    dataArr[16] = (short)DigitalDisplayValue.DO_3_4;
                    dataArr[17] = (short)DigitalDisplayValue.DO_3_5;

                    if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                    {
                        // The count of 18 must match the length of dataArr.
                        blnRes = GlobalClass.mdbs.SendFc16(strDeviceAddress, "820", 18, dataArr);

                        // All eighteen registers go in one request, so strMsg describes the whole
                        // DO block at once.
                        strMsg = GlobalClass.mdbs.modbusStatus;

                        // A close failure here gives false even when all eighteen registers were
                        // written.
                        if (!GlobalClass.mdbs.Close())
                        { return false; }

                        return blnRes;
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
        /// 设置DO1参数
        /// </summary>
        public static bool SetDO_1(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            try
            {
                lock (GlobalClass.mdbs)
                {
                    Boolean blnRes = false;
                    // Five of channel 1's six values go to 820 to 824 in the first request, and
                    // DO_1_5 follows in a separate one-register write.
                    short[] dataArr = new short[5];
                    dataArr[0] = (short)DigitalDisplayValue.DO_1_0;
                    dataArr[1] = (short)DigitalDisplayValue.DO_1_1;
                    dataArr[2] = (short)DigitalDisplayValue.DO_1_2;
                    dataArr[3] = (short)DigitalDisplayValue.DO_1_3;
                    dataArr[4] = (short)DigitalDisplayValue.DO_1_4;

                   
                    if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                    {
                        // The second write is attempted only if this one succeeds. On failure the
                        // port is closed and false returned, and strMsg describes this first
                        // write.
                        blnRes = GlobalClass.mdbs.SendFc16(strDeviceAddress, "820", 5, dataArr);
                        strMsg = GlobalClass.mdbs.modbusStatus;
                        if (blnRes)
                        {
                          
                            // dataArr is replaced by a one-element array so that the second
                            // request carries only DO_1_5.
                            dataArr = new short[1];
                            dataArr[0] = (short)DigitalDisplayValue.DO_1_5;
                            // 825 is 820 plus 5, the register right after the first block, so the
                            // two writes together cover the same six registers as channel 1 of
                            // SetDO.
                            blnRes = GlobalClass.mdbs.SendFc16(strDeviceAddress, "825", 1, dataArr);
                            // strMsg is overwritten with the status of the second write, so the
                            // first write's status is no longer visible to the caller.
                            strMsg = GlobalClass.mdbs.modbusStatus;

                            // If the first write succeeded but this write or the close fails, the
                            // method returns false even though 820 to 824 already hold the new
                            // values.
                            if (!GlobalClass.mdbs.Close())
                            { return false; }

                            return blnRes;
                        }
                        else
                        {
                            // Only the failed first write was tried on this path; the method
                            // returns false whether or not the close then succeeds.
                            if (!GlobalClass.mdbs.Close())
                            { return false; }

                            return blnRes;
                        }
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
        /// 设置DO1参数
        /// </summary>
        public static bool SetDO_1_1(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            try
            {
                lock (GlobalClass.mdbs)
                {
                    Boolean blnRes = false;
                    // Four of channel 1's values go to 820 to 823; 824 and 825 are not written.
                    short[] dataArr = new short[4];
                    dataArr[0] = (short)DigitalDisplayValue.DO_1_0;
                    dataArr[1] = (short)DigitalDisplayValue.DO_1_1;
                    dataArr[2] = (short)DigitalDisplayValue.DO_1_2;
                    dataArr[3] = (short)DigitalDisplayValue.DO_1_3;

                    if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                    {
                        // One request with count 4, so unlike SetDO_1 there is no second step and
                        // no partial result to account for.
                        blnRes = GlobalClass.mdbs.SendFc16(strDeviceAddress, "820", 4, dataArr);

                        strMsg = GlobalClass.mdbs.modbusStatus;

                        if (!GlobalClass.mdbs.Close())
                        { return false; }

                        return blnRes;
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
        /// 设置DO1参数
        /// </summary>
        public static bool SetDO_1_2(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            try
            {
                lock (GlobalClass.mdbs)
                {
                    Boolean blnRes = false;
                    // Only DO_1_0 is sent, to 820; the other five channel 1 registers keep their
                    // current values.
                    short[] dataArr = new short[1];
                    dataArr[0] = (short)DigitalDisplayValue.DO_1_0;

                    if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                    {
                        // A single-register FC16 write; the result and strMsg both come from this
                        // one request.
                        blnRes = GlobalClass.mdbs.SendFc16(strDeviceAddress, "820", 1, dataArr);

                        strMsg = GlobalClass.mdbs.modbusStatus;

                        if (!GlobalClass.mdbs.Close())
                        { return false; }

                        return blnRes;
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
        /// 设置DO1参数
        /// </summary>
        public static bool SetDO_1_3(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            try
            {
                lock (GlobalClass.mdbs)
                {
                    Boolean blnRes = false;
                    // The first step matches SetDO_1_2, DO_1_0 to 820; a second request then sends
                    // DO_1_1 to 821.
                    short[] dataArr = new short[1];
                    dataArr[0] = (short)DigitalDisplayValue.DO_1_0;

                    if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                    {
                        // If this first write fails, DO_1_1 is never sent and 821 keeps its old
                        // value.
                        blnRes = GlobalClass.mdbs.SendFc16(strDeviceAddress, "820", 1, dataArr);
                        strMsg = GlobalClass.mdbs.modbusStatus;
                        if (blnRes)
                        {

                            // A fresh one-element array is used so the second request carries only
                            // DO_1_1.
                            dataArr = new short[1];
                            dataArr[0] = (short)DigitalDisplayValue.DO_1_1;
                            // 821 is 820 plus 1, so after both writes the method has set the first
                            // two channel 1 registers.
                            blnRes = GlobalClass.mdbs.SendFc16(strDeviceAddress, "821", 1, dataArr);
                            // From here on, strMsg describes only the second write.
                            strMsg = GlobalClass.mdbs.modbusStatus;

                            // False here can follow a successful write to 820, leaving 820 updated
                            // and 821 unconfirmed.
                            if (!GlobalClass.mdbs.Close())
                            { return false; }

                            return blnRes;
                        }
                        else
                        {
                            // Reached only when the write to 820 failed; the close runs but the
                            // result stays false.
                            if (!GlobalClass.mdbs.Close())
                            { return false; }

                            return blnRes;
                        }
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
        /// 设置DO2参数
        /// </summary>
        public static bool SetDO_2(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            try
            {
                lock (GlobalClass.mdbs)
                {
                    Boolean blnRes = false;
                    // Channel 2 uses the same five-plus-one split as SetDO_1, shifted by six
                    // registers: DO_2_0 to DO_2_4 go to 826 to 82A.
                    short[] dataArr = new short[5];
                    dataArr[0] = (short)DigitalDisplayValue.DO_2_0;
                    dataArr[1] = (short)DigitalDisplayValue.DO_2_1;
                    dataArr[2] = (short)DigitalDisplayValue.DO_2_2;
                    dataArr[3] = (short)DigitalDisplayValue.DO_2_3;
                    dataArr[4] = (short)DigitalDisplayValue.DO_2_4;

                    if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                    {

                        // 826 is 820 plus 6, the first register after channel 1's six.
                        blnRes = GlobalClass.mdbs.SendFc16(strDeviceAddress, "826", 5, dataArr);
                        strMsg = GlobalClass.mdbs.modbusStatus;
                        // DO_2_5 is sent only after the first block is reported written; otherwise
                        // the port is closed and false returned.
                        if (blnRes)
                        {

                            dataArr = new short[1];
                            dataArr[0] = (short)DigitalDisplayValue.DO_2_5;
                            // 82B is 826 plus 5, the last channel 2 register and the one just
                            // before channel 3's block.
                            blnRes = GlobalClass.mdbs.SendFc16(strDeviceAddress, "82B", 1, dataArr);
                            // strMsg now reflects the second write, replacing the status of the
                            // five-register write.
                            strMsg = GlobalClass.mdbs.modbusStatus;

                            // A failure here can leave 826 to 82A updated while 82B holds its old
                            // value.
                            if (!GlobalClass.mdbs.Close())
                            { return false; }

                            return blnRes;
                        }
                        else
                        {
                            // Only the first request was attempted on this path; the result stays
                            // false whatever the close returns.
                            if (!GlobalClass.mdbs.Close())
                            { return false; }

                            return blnRes;
                        }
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
        /// 设置DO2参数
        /// </summary>
        public static bool SetDO_2_1(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            try
            {
                lock (GlobalClass.mdbs)
                {
                    Boolean blnRes = false;
                    // Four channel 2 values go to 826 to 829; 82A and 82B are left alone.
                    short[] dataArr = new short[4];
                    dataArr[0] = (short)DigitalDisplayValue.DO_2_0;
                    dataArr[1] = (short)DigitalDisplayValue.DO_2_1;
                    dataArr[2] = (short)DigitalDisplayValue.DO_2_2;
                    dataArr[3] = (short)DigitalDisplayValue.DO_2_3;

                    if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                    {
                        // Same start as SetDO_2's first request but one register shorter, in a
                        // single request.
                        blnRes = GlobalClass.mdbs.SendFc16(strDeviceAddress, "826", 4, dataArr);

                        strMsg = GlobalClass.mdbs.modbusStatus;

                        if (!GlobalClass.mdbs.Close())
                        { return false; }

                        return blnRes;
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
        /// 设置DO2参数
        /// </summary>
        public static bool SetDO_2_2(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            try
            {
                lock (GlobalClass.mdbs)
                {
                    Boolean blnRes = false;
                    // Only DO_2_0 goes to 826; the rest of channel 2 is untouched.
                    short[] dataArr = new short[1];
                    dataArr[0] = (short)DigitalDisplayValue.DO_2_0;

                    if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                    {
                        // A one-register write, so strMsg and blnRes describe the same single
                        // request.
                        blnRes = GlobalClass.mdbs.SendFc16(strDeviceAddress, "826", 1, dataArr);

                        strMsg = GlobalClass.mdbs.modbusStatus;

                        if (!GlobalClass.mdbs.Close())
                        { return false; }

                        return blnRes;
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
        /// 设置DO2参数
        /// </summary>
        public static bool SetDO_2_3(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            try
            {
                lock (GlobalClass.mdbs)
                {
                    Boolean blnRes = false;
                    // The first step sends DO_2_0 to 826, like SetDO_2_2; a second request then
                    // sends DO_2_1 to 827.
                    short[] dataArr = new short[1];
                    dataArr[0] = (short)DigitalDisplayValue.DO_2_0;

                    if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                    {
                        // The write to 827 is attempted only if this write succeeds.
                        blnRes = GlobalClass.mdbs.SendFc16(strDeviceAddress, "826", 1, dataArr);
                        strMsg = GlobalClass.mdbs.modbusStatus;
                        if (blnRes)
                        {

                            // A new one-element array carries only DO_2_1 in the second request.
                            dataArr = new short[1];
                            dataArr[0] = (short)DigitalDisplayValue.DO_2_1;
                            // 827 is 826 plus 1, so both writes together cover the first two
                            // channel 2 registers.
                            blnRes = GlobalClass.mdbs.SendFc16(strDeviceAddress, "827", 1, dataArr);
                            strMsg = GlobalClass.mdbs.modbusStatus;

                            // Returns false if the close fails, even when both writes succeeded.
                            if (!GlobalClass.mdbs.Close())
                            { return false; }

                            return blnRes;
                        }
                        else
                        {
                            // Reached after a failed write to 826; 827 was never sent.
                            if (!GlobalClass.mdbs.Close())
                            { return false; }

                            return blnRes;
                        }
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
        /// 设置DO3参数
        /// </summary>
        public static bool SetDO_3(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            try
            {
                lock (GlobalClass.mdbs)
                {
                    Boolean blnRes = false;
                    // Channel 3 uses the same split at 82C, twelve registers past 820: DO_3_0 to
                    // DO_3_4 go to 82C to 830.
                    short[] dataArr = new short[5];
                    dataArr[0] = (short)DigitalDisplayValue.DO_3_0;
                    dataArr[1] = (short)DigitalDisplayValue.DO_3_1;
                    dataArr[2] = (short)DigitalDisplayValue.DO_3_2;
                    dataArr[3] = (short)DigitalDisplayValue.DO_3_3;
                    dataArr[4] = (short)DigitalDisplayValue.DO_3_4;

                    if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                    {

                        // 82C is 826 plus 6, following channel 2's six registers.
                        blnRes = GlobalClass.mdbs.SendFc16(strDeviceAddress, "82C", 5, dataArr);
                        strMsg = GlobalClass.mdbs.modbusStatus;
                        // DO_3_5 is written only if the first block succeeds.
                        if (blnRes)
                        {

                            dataArr = new short[1];
                            dataArr[0] = (short)DigitalDisplayValue.DO_3_5;
                            // 831 is 82C plus 5, the last register the eighteen-value SetDO write
                            // reaches.
                            blnRes = GlobalClass.mdbs.SendFc16(strDeviceAddress, "831", 1, dataArr);
                            // The caller sees only the second write's status in strMsg.
                            strMsg = GlobalClass.mdbs.modbusStatus;

                            // False after a successful first write can leave 82C to 830 updated
                            // while 831 holds its old value.
                            if (!GlobalClass.mdbs.Close())
                            { return false; }

                            return blnRes;
                        }
                        else
                        {
                            // On this path only the failed first write was attempted.
                            if (!GlobalClass.mdbs.Close())
                            { return false; }

                            return blnRes;
                        }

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
        /// 设置DO3参数
        /// </summary>
        public static bool SetDO_3_1(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            try
            {
                lock (GlobalClass.mdbs)
                {
                    Boolean blnRes = false;
                    // Four channel 3 values go to 82C to 82F; 830 and 831 are not written.
                    short[] dataArr = new short[4];
                    dataArr[0] = (short)DigitalDisplayValue.DO_3_0;
                    dataArr[1] = (short)DigitalDisplayValue.DO_3_1;
                    dataArr[2] = (short)DigitalDisplayValue.DO_3_2;
                    dataArr[3] = (short)DigitalDisplayValue.DO_3_3;

                    if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                    {
                        // A single request with count 4, so no partial two-step outcome is
                        // possible.
                        blnRes = GlobalClass.mdbs.SendFc16(strDeviceAddress, "82C", 4, dataArr);

                        strMsg = GlobalClass.mdbs.modbusStatus;

                        if (!GlobalClass.mdbs.Close())
                        { return false; }

                        return blnRes;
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
        /// 设置DO3参数
        /// </summary>
        public static bool SetDO_3_2(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            try
            {
                lock (GlobalClass.mdbs)
                {
                    Boolean blnRes = false;
                    // Only DO_3_0 goes to 82C; the other channel 3 registers keep their values.
                    short[] dataArr = new short[1];
                    dataArr[0] = (short)DigitalDisplayValue.DO_3_0;

                    if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                    {
                        // A one-register write at the start of channel 3's block.
                        blnRes = GlobalClass.mdbs.SendFc16(strDeviceAddress, "82C", 1, dataArr);

                        strMsg = GlobalClass.mdbs.modbusStatus;

                        // A close failure here gives false even though 82C was written.
                        if (!GlobalClass.mdbs.Close())
                        { return false; }

                        return blnRes;
                    }
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
    }
}
