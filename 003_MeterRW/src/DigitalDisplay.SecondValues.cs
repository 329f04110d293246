/*
 * Reads blocks of holding registers from a digital display meter through the SendFc03 function-03
 * read, and copies them into a caller-supplied DigitalDisplay struct or ClsDigitalDisplay object.
 * Every method follows the same path. A null or empty strIP selects the shared serial client
 * GlobalClass.mdbs, which is opened, read and closed under a lock within the one call. Any other
 * strIP selects the shared TCP client GlobalClass.mdbsTcpIP under its own lock. The read result
 * decides whether register values are copied into fields, and most methods zero their fields when
 * the read fails. The bool result reports the read, and strMsg carries the client's modbusStatus
 * text.
 */
using System;
using BaseData;
namespace MeterRW
{
    /// <summary>
    /// 数显表通讯类
    /// </summary>
    public partial class DigitalDisplay
    {
        //
        //二次侧数据
        //
        public static bool GetSecondValue2(string strIP,int iPort,
                                            string portName, int baudRate, 
                                            int databits, string parity, 
                                            string stopBits, int iWriteTimeOut, 
                                            int iReadTimeOut, string strDeviceAddress,
                                            ref MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue,
                                            ref string strMsg)
        {
            // Reads 8 consecutive registers starting at address string "110" and stores them in
            // order in Pa2, Pb2, Pc2, P2, Qa2, Qb2, Qc2 and Q2, returning true. If the read fails,
            // it zeroes all eight fields and returns false. DigitalDisplayValue is passed by ref,
            // so these writes reach the caller's variable.
            try
            {
                // Stays false unless the read succeeds; it is both the return value and the switch
                // between copying and zeroing the fields.
                bool bolResult = false;
                // Sized to the register count requested below; each short receives one register,
                // in the order the device returns them.
                short[] iReadArr = new short[8];
                //读数据
                if (string.IsNullOrEmpty(strIP))
                {
                    // The lock serializes every caller sharing the one serial client, so one
                    // request's open, read and close cannot interleave with another's. The TCP
                    // client has a separate lock, so a serial read and a TCP read can run at the
                    // same time.
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        // The port is opened with the caller's settings on every call, so
                        // successive calls may use different serial parameters on the same shared
                        // client.
                        BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);//打开串口
                        // strMsg is written only when this read fails; on success it keeps
                        // whatever text the caller passed in.
                        if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "110", 8, ref iReadArr))
                            bolResult = true;
                        else
                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                        // Closing before the lock is released leaves the port free for whichever
                        // caller acquires the lock next.
                        BaseData.GlobalClass.mdbs.Close();//关闭串口
                    }
                }
                else
                {
                    // The TCP client takes the address and port on each request, so one shared
                    // client object serves every device.
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        // Unlike the serial branch, strMsg is overwritten with modbusStatus
                        // whether the read succeeded or not.
                        bolResult = BaseData.GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "110", 8, ref iReadArr);
                        strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                    }
                }
                // Both branches meet here, so the field mapping below is the same for serial and
                // TCP reads.
                if (bolResult)
                {
                    // The loop with its switch is a fixed index-to-field mapping. Register 0 goes
                    // to Pa2, register 3 to P2 and register 7 to Q2. Values are stored exactly as
                    // read, with no scaling.
                    for (int i = 0; i < iReadArr.Length; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                DigitalDisplayValue.Pa2 = iReadArr[i];
                                break;
                            case 1:
                                DigitalDisplayValue.Pb2 = iReadArr[i];
                                break;
                            case 2:
                                DigitalDisplayValue.Pc2 = iReadArr[i];
                                break;
                            case 3:
                                DigitalDisplayValue.P2 = iReadArr[i];
                                break;
                            case 4:
                                DigitalDisplayValue.Qa2 = iReadArr[i];
                                break;
                            case 5:
                                DigitalDisplayValue.Qb2 = iReadArr[i];
                                break;
                            case 6:
                                DigitalDisplayValue.Qc2 = iReadArr[i];
                                break;
                            case 7:
                                DigitalDisplayValue.Q2 = iReadArr[i];
                                break;

                        }
                    }

                }
                else
                {
                    // Zeroing on failure means the fields alone cannot tell a failed read from a
                    // real zero reading, so callers must check the return value.
                    DigitalDisplayValue.Pa2 = 0;
                    DigitalDisplayValue.Pb2 = 0;
                    DigitalDisplayValue.Pc2 = 0;
                    DigitalDisplayValue.P2 = 0;
                    DigitalDisplayValue.Qa2 = 0;
                    DigitalDisplayValue.Qb2 = 0;
                    DigitalDisplayValue.Qc2 = 0;
                    DigitalDisplayValue.Q2 = 0;
                }
                return bolResult;
            }
            catch (Exception error)
            {
                // Exceptions from opening or reading reach the caller instead of being turned into
                // a false return.
                throw error;
            }
        }
        /// <summary>
        /// Reads 2 registers starting at address string "11F" into PF2 and F2, using the same
        /// serial-or-TCP path and the same strMsg rules as the 8-register reader above. Both fields
        /// are zeroed when the read fails.
        /// </summary>
        public static bool GetSecondValue4(string strIP, int iPort,
                                            string portName, int baudRate,
                                            int databits, string parity,
                                            string stopBits, int iWriteTimeOut,
                                            int iReadTimeOut, string strDeviceAddress,
                                            ref MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue,
                                            ref string strMsg)
        {
            try
            {
                bool bolResult = false;
                // One slot for each of the two registers requested.
                short[] iReadArr = new short[2];
                //读数据
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);//打开串口
                        // On the serial path, strMsg receives the status text only if this read
                        // fails.
                        if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "11F", 2, ref iReadArr))
                            bolResult = true;
                        else
                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                        BaseData.GlobalClass.mdbs.Close();//关闭串口
                    }
                }
                else
                {
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        // The TCP path copies modbusStatus after the read whatever its outcome.
                        bolResult = BaseData.GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "11F", 2, ref iReadArr);
                        strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                    }
                }
                if (bolResult)
                {
                    // Index 0 goes to PF2 and index 1 goes to F2; both are copied unscaled.
                    for (int i = 0; i < iReadArr.Length; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                DigitalDisplayValue.PF2 = iReadArr[i];
                                break;
                            case 1:
                                DigitalDisplayValue.F2 = iReadArr[i];
                                break;

                        }
                    }

                }
                else
                {
                    // Zeroed on failure so values from an earlier successful read do not remain in
                    // the struct.
                    DigitalDisplayValue.PF2 = 0;
                    DigitalDisplayValue.F2 = 0;
                }
                return bolResult;
            }
            catch (Exception error)
            {
                throw error;
            }

        }

        /// <summary>
        /// Reads 5 registers starting at address string "100" and turns them into bit strings.
        /// DOStatus is built from registers 1 and 0, and DIStatus from registers 4, 3 and 2. Each
        /// string is passed through BaseData.BaseData.StringDaoZhi before it is stored. Unlike the
        /// numeric readers, a failed read leaves DOStatus and DIStatus unchanged.
        /// </summary>
        public static bool GetSecondValue5(string strIP, int iPort,
                                            string portName, int baudRate,
                                           int databits, string parity,
                                           string stopBits, int iWriteTimeOut,
                                           int iReadTimeOut, string strDeviceAddress,
                                           ref MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue,
                                            ref string strMsg)
        {
            try
            {
                bool bolResult = false;
                // Registers 0 and 1 feed the output status string, and registers 2 to 4 feed the
                // input status string.
                short[] iReadArr = new short[5];
                //读数据
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);//打开串口
                        // strMsg is set here only on failure, as in the other serial reads.
                        if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "100", 5, ref iReadArr))
                            bolResult = true;
                        else
                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                        BaseData.GlobalClass.mdbs.Close();//关闭串口
                    }
                }
                else
                {
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        bolResult = BaseData.GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "100", 5, ref iReadArr);
                        strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                    }
                }
                if (bolResult)
                {
                    // Convert.ToString with base 2 gives the register's binary digits, and
                    // PadLeft(16, '0') widens each to 16 characters; a negative short already
                    // yields 16 two's-complement digits. Example: register 1 = 1 and register 0 =
                    // 5 give "0000000000000001" followed by "0000000000000101". The result is 32
                    // characters, with the higher-index register first.
                    DigitalDisplayValue.DOStatus = BaseData.BaseData.StringDaoZhi(Convert.ToString(iReadArr[1], 2).PadLeft(16, '0') + Convert.ToString(iReadArr[0], 2).PadLeft(16, '0'));
                    // Same scheme over three registers, giving 48 characters in the order register
                    // 4, register 3, register 2 before StringDaoZhi is applied.
                    DigitalDisplayValue.DIStatus = BaseData.BaseData.StringDaoZhi(Convert.ToString(iReadArr[4], 2).PadLeft(16, '0') + Convert.ToString(iReadArr[3], 2).PadLeft(16, '0') + Convert.ToString(iReadArr[2], 2).PadLeft(16, '0'));

                }
                // On false, strMsg holds the status text and the two status strings keep their
                // earlier values.
                return bolResult;
            }
            catch (Exception error)
            {
                throw error;
            }
        }
        /// <summary>
        /// Overload for a ClsDigitalDisplay object. It performs the same 5-register read at "100",
        /// but stores the concatenated binary strings directly, without the StringDaoZhi step the
        /// struct overload applies. The object is updated through its reference, so no ref is
        /// needed for the caller to see the values.
        /// </summary>
        public static bool GetSecondValue5(string strIP, int iPort,
                                            string portName, int baudRate,
                                           int databits, string parity,
                                           string stopBits, int iWriteTimeOut,
                                           int iReadTimeOut, string strDeviceAddress,
                                           MeterDataStructure.ClsDigitalDisplay DigitalDisplayValue,
                                            ref string strMsg)
        {
            try
            {
                bool bolResult = false;
                // Same 5-register layout as the struct overload: two output registers followed by
                // three input registers.
                short[] iReadArr = new short[5];
                //读数据
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);//打开串口
                        if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "100", 5, ref iReadArr))
                            bolResult = true;
                        else
                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                        BaseData.GlobalClass.mdbs.Close();//关闭串口
                    }
                }
                else
                {
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        bolResult = BaseData.GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "100", 5, ref iReadArr);
                        strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                    }
                }
                if (bolResult)
                {
                    // DOStatus is 32 characters: register 1's 16 digits first, then register 0's.
                    DigitalDisplayValue.DOStatus = Convert.ToString(iReadArr[1], 2).PadLeft(16, '0') + Convert.ToString(iReadArr[0], 2).PadLeft(16, '0');
                    // DIStatus is 48 characters: registers 4, 3 and 2 in that order, each padded
                    // to 16 digits.
                    DigitalDisplayValue.DIStatus = Convert.ToString(iReadArr[4], 2).PadLeft(16, '0') + Convert.ToString(iReadArr[3], 2).PadLeft(16, '0')
												   + Convert.ToString(iReadArr[2], 2).PadLeft(16, '0');

                }
                // On failure, the object's status strings are left as they were.
                return bolResult;
            }
            catch (Exception error)
            {
                throw error;
            }
        }

        /// <summary>
        /// Reads 6 registers starting at address string "121" into Phase_Ua, Phase_Ub, Phase_Uc,
        /// Phase_Ia, Phase_Ib and Phase_Ic, in that order. All six are zeroed when the read fails.
        /// </summary>
        public static bool GetSecondValue6(string strIP, int iPort,
                                            string portName, int baudRate, 
                                            int databits, string parity, 
                                            string stopBits, int iWriteTimeOut, 
                                            int iReadTimeOut, string strDeviceAddress,
                                            ref MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue,
                                            ref string strMsg)
        {
            try
            {
                bool bolResult = false;
                // One short per register, matching the count of 6 sent in both branches below.
                short[] iReadArr = new short[6];
                //读数据
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);//打开串口
                        // The count passed here must match the array length and the number of
                        // switch cases below.
                        if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "121", 6, ref iReadArr))
                            bolResult = true;
                        else
                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                        BaseData.GlobalClass.mdbs.Close();//关闭串口
                    }
                }
                else
                {
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        bolResult = BaseData.GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "121", 6, ref iReadArr);
                        strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                    }
                }
                if (bolResult)
                {
                    for (int i = 0; i < iReadArr.Length; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                DigitalDisplayValue.Phase_Ua = iReadArr[i];
                                break;
                            case 1:
                                DigitalDisplayValue.Phase_Ub = iReadArr[i];
                                break;
                            case 2:
                                DigitalDisplayValue.Phase_Uc = iReadArr[i];
                                break;
                            case 3:
                                DigitalDisplayValue.Phase_Ia = iReadArr[i];
                                break;
                            case 4:
                                DigitalDisplayValue.Phase_Ib = iReadArr[i];
                                break;
                            case 5:
                                DigitalDisplayValue.Phase_Ic = iReadArr[i];
                                break;

                        }
                    }

                }
                else
                {
                    // Zeroes all six phase fields so a failed read leaves no stale values.
                    DigitalDisplayValue.Phase_Ua = 0;
                    DigitalDisplayValue.Phase_Ub = 0;
                    DigitalDisplayValue.Phase_Uc = 0;
                    DigitalDisplayValue.Phase_Ia = 0;
                    DigitalDisplayValue.Phase_Ib = 0;
                    DigitalDisplayValue.Phase_Ic = 0;
                }
                return bolResult;
            }
            catch (Exception error)
            {
                throw error;
            }
        }
        /// <summary>
        /// Same read and mapping as the struct overload above, written through the
        /// ClsDigitalDisplay reference. A change to the register address, count or field order has
        /// to be made in both overloads.
        /// </summary>
        public static bool GetSecondValue6(string strIP, int iPort,
                                            string portName, int baudRate,
                                           int databits, string parity,
                                           string stopBits, int iWriteTimeOut,
                                           int iReadTimeOut, string strDeviceAddress,
                                           MeterDataStructure.ClsDigitalDisplay DigitalDisplayValue,
                                            ref string strMsg)
        {
            try
            {
                bool bolResult = false;
                // Six registers, the same layout as the struct overload.
                short[] iReadArr = new short[6];
                //读数据
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);//打开串口
                        if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "121", 6, ref iReadArr))
                            bolResult = true;
                        else
                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                        BaseData.GlobalClass.mdbs.Close();//关闭串口
                    }
                }
                else
                {
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        bolResult = BaseData.GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "121", 6, ref iReadArr);
                        strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                    }
                }
                if (bolResult)
                {
                    for (int i = 0; i < iReadArr.Length; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                DigitalDisplayValue.Phase_Ua = iReadArr[i];
                                break;
                            case 1:
                                DigitalDisplayValue.Phase_Ub = iReadArr[i];
                                break;
                            case 2:
                                DigitalDisplayValue.Phase_Uc = iReadArr[i];
                                break;
                            case 3:
                                DigitalDisplayValue.Phase_Ia = iReadArr[i];
                                break;
                            case 4:
                                DigitalDisplayValue.Phase_Ib = iReadArr[i];
                                break;
                            case 5:
                                DigitalDisplayValue.Phase_Ic = iReadArr[i];
                                break;

                        }
                    }

                }
                else
                {
                    // Zeroed on failure, matching the struct overload.
                    DigitalDisplayValue.Phase_Ua = 0;
                    DigitalDisplayValue.Phase_Ub = 0;
                    DigitalDisplayValue.Phase_Uc = 0;
                    DigitalDisplayValue.Phase_Ia = 0;
                    DigitalDisplayValue.Phase_Ib = 0;
                    DigitalDisplayValue.Phase_Ic = 0;
                }
                return bolResult;
            }
            catch (Exception error)
            {
                throw error;
            }
        }

        /// <summary>
        /// Reads 8 registers starting at address string "127" into the zero, positive and negative
        /// sequence fields and the two unbalance factors, alternating U and I. All eight are zeroed
        /// when the read fails.
        /// </summary>
        public static bool GetSecondValue7(string strIP, int iPort,
                                            string portName, int baudRate, 
                                            int databits, string parity, 
                                            string stopBits, int iWriteTimeOut, 
                                            int iReadTimeOut, string strDeviceAddress,
                                            ref MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue,
                                            ref string strMsg)
        {
            try
            {
                bool bolResult = false;
                // Eight shorts, one per register requested below.
                short[] iReadArr = new short[8];
                //读数据
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);//打开串口
                        if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "127", 8, ref iReadArr))
                            bolResult = true;
                        else
                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                        BaseData.GlobalClass.mdbs.Close();//关闭串口
                    }
                }
                else
                {
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        bolResult = BaseData.GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "127", 8, ref iReadArr);
                        strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                    }
                }
                if (bolResult)
                {
                    // The order alternates U and I: index 0 is U_Zero2, index 1 is I_Zero2, and so
                    // on through index 7, which is I_UnbalanceFactor2.
                    for (int i = 0; i < iReadArr.Length; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                DigitalDisplayValue.U_Zero2 = iReadArr[i];
                                break;
                            case 1:
                                DigitalDisplayValue.I_Zero2 = iReadArr[i];
                                break;
                            case 2:
                                DigitalDisplayValue.U_Positive2 = iReadArr[i];
                                break;
                            case 3:
                                DigitalDisplayValue.I_Positive2 = iReadArr[i];
                                break;
                            case 4:
                                DigitalDisplayValue.U_Negative2 = iReadArr[i];
                                break;
                            case 5:

                                DigitalDisplayValue.I_Negative2 = iReadArr[i];
                                break;
                            case 6:
                                DigitalDisplayValue.U_UnbalanceFactor2 = iReadArr[i];
                                break;
                            case 7:
                                DigitalDisplayValue.I_UnbalanceFactor2 = iReadArr[i];
                                break;

                        }
                    }

                }
                else
                {
                    // A failed read clears every field this method fills, so stale values are not
                    // left behind.
                    DigitalDisplayValue.U_Zero2 = 0;
                    DigitalDisplayValue.I_Zero2 = 0;
                    DigitalDisplayValue.U_Positive2 = 0;
                    DigitalDisplayValue.I_Positive2 = 0;
                    DigitalDisplayValue.U_Negative2 = 0;
                    DigitalDisplayValue.I_Negative2 = 0;
                    DigitalDisplayValue.U_UnbalanceFactor2 = 0;
                    DigitalDisplayValue.I_UnbalanceFactor2 = 0;
                }
                return bolResult;
            }
            catch (Exception error)
            {
                throw error;
            }
        }
        /// <summary>
        /// Class overload of the sequence-component read, sharing the address, count and field
        /// order of the struct overload; both have to be changed together.
        /// </summary>
        public static bool GetSecondValue7(string strIP, int iPort,
                                            string portName, int baudRate,
                                           int databits, string parity,
                                           string stopBits, int iWriteTimeOut,
                                           int iReadTimeOut, string strDeviceAddress,
                                           MeterDataStructure.ClsDigitalDisplay DigitalDisplayValue,
                                            ref string strMsg)
        {
            try
            {
                bool bolResult = false;
                // Eight registers at 0x127, as in the struct overload above.
                short[] iReadArr = new short[8];
                //读数据
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);//打开串口
                        if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "127", 8, ref iReadArr))
                            bolResult = true;
                        else
                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                        BaseData.GlobalClass.mdbs.Close();//关闭串口
                    }
                }
                else
                {
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        bolResult = BaseData.GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "127", 8, ref iReadArr);
                        strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                    }
                }
                if (bolResult)
                {
                    // Same alternating U/I mapping as the struct overload, written through the
                    // object reference.
                    for (int i = 0; i < iReadArr.Length; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                DigitalDisplayValue.U_Zero2 = iReadArr[i];
                                break;
                            case 1:
                                DigitalDisplayValue.I_Zero2 = iReadArr[i];
                                break;
                            case 2:
                                DigitalDisplayValue.U_Positive2 = iReadArr[i];
                                break;
                            case 3:
                                DigitalDisplayValue.I_Positive2 = iReadArr[i];
                                break;
                            case 4:
                                DigitalDisplayValue.U_Negative2 = iReadArr[i];
                                break;
                            case 5:

                                DigitalDisplayValue.I_Negative2 = iReadArr[i];
                                break;
                            case 6:
                                DigitalDisplayValue.U_UnbalanceFactor2 = iReadArr[i];
                                break;
                            case 7:
                                DigitalDisplayValue.I_UnbalanceFactor2 = iReadArr[i];
                                break;

                        }
                    }

                }
                else
                {
                    // Zeroes the eight fields on the object when the read fails.
                    DigitalDisplayValue.U_Zero2 = 0;
                    DigitalDisplayValue.I_Zero2 = 0;
                    DigitalDisplayValue.U_Positive2 = 0;
                    DigitalDisplayValue.I_Positive2 = 0;
                    DigitalDisplayValue.U_Negative2 = 0;
                    DigitalDisplayValue.I_Negative2 = 0;
                    DigitalDisplayValue.U_UnbalanceFactor2 = 0;
                    DigitalDisplayValue.I_UnbalanceFactor2 = 0;
                }
                return bolResult;
            }
            catch (Exception error)
            {
                throw error;
            }
        }

        /// <summary>
        /// Reads two blocks of 54 registers, from address strings "200" and "236", into byte
        /// buffers. It spreads the first block over WaveData[0,*,*] and the second over
        /// WaveData[1,*,*], each as 3 rows of 36. The second read is sent only after the first
        /// succeeds. Any failure zeroes the whole 2 by 3 by 36 range.
        /// </summary>
        public static bool GetSecondValue8(string strIP, int iPort,
                                            string portName, int baudRate, 
                                            int databits, string parity, 
                                            string stopBits, int iWriteTimeOut, 
                                            int iReadTimeOut, string strDeviceAddress,
                                            MeterDataStructure.ClsDigitalDisplay DigitalDisplayValue,
                                            ref string strMsg)
        {
            try
            {
                bool bolResult = false;
                // 108 bytes hold 54 registers at two bytes each; this SendFc03 call fills a byte
                // array rather than shorts.
                byte[] iArrAA = new byte[108];
                byte[] iArrBB = new byte[108];
                // k walks the flat byte buffer, while i and j index the WaveData slice being
                // filled.
                int k = 0;
                int j;
                int i;
                //读数据
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);//打开串口
                        // If this first read fails, the second request is never sent, and strMsg
                        // takes this failure's status.
                        if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "200", 54, ref iArrAA))
                        {
                            // The 111 ms pause happens while the lock is held and the port is
                            // open, so no other caller can use the serial client between the two
                            // requests.
                            System.Threading.Thread.Sleep(111);
                            if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "236", 54, ref iArrBB))
                                bolResult = true;
                            else
                                strMsg = BaseData.GlobalClass.mdbs.modbusStatus;

                        }
                        else
                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;

                        // Closed once, after both reads, whatever their outcome.
                        BaseData.GlobalClass.mdbs.Close();//关闭串口
                    }
                }
                else
                {
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        // On this TCP path, strMsg is set only on failure, unlike the single-read
                        // TCP paths above, which always copy modbusStatus.
                        if (BaseData.GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "200", 54, ref iArrAA))
                        {
                            // The same pause separates the two TCP requests, still inside the
                            // lock.
                            System.Threading.Thread.Sleep(111);
                            if (BaseData.GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "236", 54, ref iArrBB))
                                bolResult = true;
                            else
                                strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;

                        }
                        else
                            strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                    }
                }
                if (bolResult)
                {
                    // Row-major copy with k = i * 36 + j: byte 36 lands in WaveData[0,1,0] and
                    // byte 107 in WaveData[0,2,35]. Each byte is stored on its own, not combined
                    // into a 16-bit value.
                    k = 0;
                    for (i = 0; i < 3; i++)
                    {
                        for (j = 0; j < 36; j++)
                        {
                            // WaveData must have at least 2 by 3 by 36 cells, or these writes
                            // throw IndexOutOfRangeException, which is passed on to the caller.
                            DigitalDisplayValue.WaveData[0, i, j] = iArrAA[k];
                            k++;
                        }
                    }
                    // k restarts at 0 so the second buffer fills WaveData[1,*,*] with the same
                    // layout.
                    k = 0;
                    for (i = 0; i < 3; i++)
                    {
                        for (j = 0; j < 36; j++)
                        {
                            DigitalDisplayValue.WaveData[1, i, j] = iArrBB[k];
                            k++;
                        }
                    }
                }
                else
                {
                    // Here k is reused as the first WaveData index to clear both blocks, 216 cells
                    // in all, even when the first read had succeeded.
                    for (k = 0; k < 2; k++)
                    {
                        for (i = 0; i < 3; i++)
                        {
                            for (j = 0; j < 36; j++)
                            {
                                DigitalDisplayValue.WaveData[k, i, j] = 0;
                            }
                        }
                    }
                }
                return bolResult;
            }
            catch (Exception error)
            {
                throw error;
            }
        }

        /// <summary>
        /// Reads 9 registers from "130" and 9 more from "139", joins them into one 18-entry array
        /// and copies it to the eighteen PWM fields in order. The second read is sent only after
        /// the first succeeds. On failure the PWM fields are left unchanged, unlike the zeroing
        /// readers above.
        /// </summary>
        public static bool GetPWMValue(string strIP, int iPort,
                                        string portName, int baudRate,
                                        int databits, string parity,
                                        string stopBits, int iWriteTimeOut,
                                        int iReadTimeOut, string strDeviceAddress,
                                        ref MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue,
                                        ref string strMsg)
        {
            try
            {
                bool bolResult = false;
                // Flat buffer for the 18 values; it is filled only after both reads succeed.
                short[] iReadArr = new short[18];
                // One 9-element array per request; each element is passed by ref to SendFc03, so
                // the client can fill or replace that array.
                short[][] iArrCC = new short[2][];
                iArrCC[0] = new short[9];
                iArrCC[1] = new short[9];
                int i;
                int j;
                //读数据
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);//打开串口
                        // A failure here skips the second request and records this read's status
                        // in strMsg.
                        if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "130", 9, ref (iArrCC[0])))
                        {

                            // The 111 ms pause is taken with the lock held and the port still
                            // open, so nothing else reaches the serial client between the two
                            // requests.
                            System.Threading.Thread.Sleep(111);

                            if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "139", 9, ref (iArrCC[1])))
                                bolResult = true;
                            else
                                strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                        }
                        else
                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;

                        // Closed once, after both requests or after the first one fails.
                        BaseData.GlobalClass.mdbs.Close();//关闭串口
                    }
                }
                else
                {
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        // TCP branch with the same two-step order; strMsg is written only on a
                        // failed request.
                        if (BaseData.GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "130", 9, ref (iArrCC[0])))
                        {
                            System.Threading.Thread.Sleep(111);
                            if (BaseData.GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "139", 9, ref (iArrCC[1])))
                                bolResult = true;
                            else
                                strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                        }
                        else
                            strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                    }
                }
                if (bolResult)
                {
                    // Joining uses index = i * 9 + j, so iArrCC[1][0] becomes iReadArr[9]
                    // (PWM_2_06) and iArrCC[1][8] becomes iReadArr[17] (PWM_3_F10).
                    for (i = 0; i < 2; i++)
                    {
                        for (j = 0; j < 9; j++)
                        {
                            iReadArr[i * 9 + j] = iArrCC[i][j];
                        }
                    }
                    // Fields take the flat order in groups of six: indexes 0–5 go to PWM_1_*, 6–11
                    // to PWM_2_* and 12–17 to PWM_3_*. These groups do not line up with the two
                    // 9-register reads.
                    DigitalDisplayValue.PWM_1_00 = iReadArr[0];
                    DigitalDisplayValue.PWM_1_02 = iReadArr[1];
                    DigitalDisplayValue.PWM_1_05 = iReadArr[2];
                    DigitalDisplayValue.PWM_1_06 = iReadArr[3];
                    DigitalDisplayValue.PWM_1_10 = iReadArr[4];
                    DigitalDisplayValue.PWM_1_F10 = iReadArr[5];
                    DigitalDisplayValue.PWM_2_00 = iReadArr[6];
                    DigitalDisplayValue.PWM_2_02 = iReadArr[7];
                    DigitalDisplayValue.PWM_2_05 = iReadArr[8];
                    DigitalDisplayValue.PWM_2_06 = iReadArr[9];
                    DigitalDisplayValue.PWM_2_10 = iReadArr[10];
                    DigitalDisplayValue.PWM_2_F10 = iReadArr[11];
                    DigitalDisplayValue.PWM_3_00 = iReadArr[12];
                    DigitalDisplayValue.PWM_3_02 = iReadArr[13];
                    DigitalDisplayValue.PWM_3_05 = iReadArr[14];
                    DigitalDisplayValue.PWM_3_06 = iReadArr[15];
                    DigitalDisplayValue.PWM_3_10 = iReadArr[16];
                    DigitalDisplayValue.PWM_3_F10 = iReadArr[17];
                }
                // On false, strMsg holds the failing request's status and the PWM fields keep
                // their earlier values.
                return bolResult;
            }
            catch (Exception error)
            {
                throw error;
            }
        }
        /// <summary>
        /// Reads 6 registers starting at address string "800" into CycShowInterval, LEDLighteness,
        /// DeviceAddress, BaudRate, DataFormat and RangeAbility. Unlike the other readers, strMsg
        /// receives modbusStatus after the read on both paths. The fields are left unchanged when
        /// the read fails.
        /// </summary>
        public static bool GetUserSettingInfo1(string strIP, int iPort,
                                                string portName, int baudRate,
                                                int databits, string parity,
                                                string stopBits, int iWriteTimeOut,
                                                int iReadTimeOut, string strDeviceAddress,
                                                ref MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue,
                                                ref string strMsg)
        {
            try
            {
                bool bolResult = false;
                // One short per setting, in the order the fields are filled below.
                short[] iReadArr = new short[6];
                //读数据
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);//打开串口
                        // The result goes straight into bolResult, so the next line overwrites
                        // strMsg on success as well as on failure.
                        bolResult = BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "800", 6, ref iReadArr);
                        strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                        BaseData.GlobalClass.mdbs.Close();//关闭串口
                    }
                }
                else
                {
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        bolResult = BaseData.GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "800", 6, ref iReadArr);
                        strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                    }
                }
                if (bolResult)
                {
                    // Each case indexes its register with a fixed number, so register 2 becomes
                    // DeviceAddress and register 3 becomes BaudRate; values are stored as read,
                    // with no conversion.
                    for (int i = 0; i < iReadArr.Length; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                DigitalDisplayValue.CycShowInterval = iReadArr[0];
                                break;
                            case 1:
                                DigitalDisplayValue.LEDLighteness = iReadArr[1];
                                break;
                            case 2:
                                DigitalDisplayValue.DeviceAddress = iReadArr[2];
                                break;
                            case 3:
                                DigitalDisplayValue.BaudRate = iReadArr[3];
                                break;
                            case 4:
                                DigitalDisplayValue.DataFormat = iReadArr[4];
                                break;
                            case 5:
                                DigitalDisplayValue.RangeAbility = iReadArr[5];
                                break;
                        }
                    }

                }
                // False means the read failed; strMsg then holds the status text, and the settings
                // fields keep their previous values.
                return bolResult;
            }
            catch (Exception error)
            {
                throw error;
            }
        }
    }
}
