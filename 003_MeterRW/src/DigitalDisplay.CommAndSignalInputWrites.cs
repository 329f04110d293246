/*
 * Writes configuration registers to a digital display meter over Modbus. There is one public
 * static method per settings group: communication type, serial parameters, expansion module,
 * second RTU port, TCP/IP addressing, and the voltage and current inputs of channels 1 and 2. Each
 * method first packs fields of a MeterDataStructure.Struct.DigitalDisplay into a short array. It
 * then picks the transport from strIP: a null or empty IP uses the shared serial client
 * GlobalClass.mdbs, which is opened with the given port settings, written with SendFc16 and closed
 * again, and any other IP uses the shared GlobalClass.mdbsTcpIP client. Each client is locked for
 * the whole exchange, and strMsg receives that client's modbusStatus text.
 */
using System;
using BaseData;

namespace MeterRW
{
    /// <summary>
    /// 数显
    /// </summary>
    public partial class DigitalDisplay
    {
        /// <summary>
        ///  设置通信方式
        /// </summary>
        /// <param name="DigitalDisplayValue"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetCommunicationType(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // blResult stays false unless a SendFc16 call reports success, so an unopened port or
            // a failed write yields false.
            bool blResult = false;
            try
            {
                // The communication type fills one register, so the array has one element and the
                // count passed to SendFc16 is 1; the count always matches the array length.
                short[] arrValue = new short[1];
                arrValue[0] = (short)DigitalDisplayValue.CommunicationType;
                // A null or empty strIP selects the serial path and the IP and port are then
                // unused; with an IP set, the serial arguments portName through iReadTimeOut are
                // unused instead.
                if (string.IsNullOrEmpty(strIP))
                {
                    // Open, write and Close all run inside this lock, so another thread using the
                    // same shared port cannot reopen or close it between these steps; the lock
                    // statement releases it even if an exception leaves the block.
                    lock (GlobalClass.mdbs)
                    {
                        // If the port cannot be opened, the method returns false without writing
                        // and without touching strMsg, so the caller still holds whatever text it
                        // passed in.
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // Writes the single value starting at register "80C" of the device
                            // named by strDeviceAddress.
                            blResult = GlobalClass.mdbs.SendFc16(strDeviceAddress, "80C", 1, arrValue);
                            // The status is read right after the write and before Close, so strMsg
                            // describes the write itself.
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            // A failed Close makes the call return false even when the write
                            // succeeded; in this method strMsg keeps the write status rather than
                            // being refreshed after the close.
                            if (!GlobalClass.mdbs.Close())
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
                else
                {
                    // The TCP client is neither opened nor closed here; IP and port travel with
                    // each SendFc16 call, and the lock only keeps two callers from using the
                    // shared client at once.
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        blResult = GlobalClass.mdbsTcpIP.SendFc16(strIP, iPort, strDeviceAddress, "80C", 1, arrValue);
                        strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                    }
                }
                // On the serial path this return is reached only after a successful Open and
                // Close, so the value is exactly the outcome of the write.
                return blResult;
            }
            catch (System.Exception ex)
            {
                // Exceptions from the casts, the conversions or either Modbus client are passed on
                // to the caller instead of being turned into a false result.
                throw ex;
            }
        }


        /// <summary>
        /// 设置通讯参数
        /// </summary>
        /// <param name="DigitalDisplayValue"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetCommParameter(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // Sends device address, baud rate and data format in a single three-register write, so
            // the meter receives all three in one request.
            bool blResult = false;
            try
            {
                // The array order follows the register order: index 0 goes to "802" and indexes 1
                // and 2 go to the two registers after it, so reordering these lines changes which
                // setting each register receives.
                short[] arrValue = new short[3];
                arrValue[0] = (short)DigitalDisplayValue.DeviceAddress;
                arrValue[1] = (short)DigitalDisplayValue.BaudRate;
                arrValue[2] = (short)DigitalDisplayValue.DataFormat;
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        // The port is opened with the link settings passed as arguments, while the
                        // values being written come from DigitalDisplayValue; the two sets can
                        // differ when the link settings themselves are being changed.
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // One request writes three consecutive registers from "802".
                            blResult = GlobalClass.mdbs.SendFc16(strDeviceAddress, "802", 3, arrValue);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (!GlobalClass.mdbs.Close())
                            {
                                // Here a failed Close replaces strMsg with the client's status
                                // after closing, so the message explains the close rather than the
                                // write.
                                strMsg = GlobalClass.mdbs.modbusStatus;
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
                        // The TCP path writes the same three registers at "802" in one request.
                        blResult = GlobalClass.mdbsTcpIP.SendFc16(strIP, iPort, strDeviceAddress, "802", 3, arrValue);
                        strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                    }
                }
                // Returns the write result; on the serial path a failed Close has already returned
                // false above.
                return blResult;
            }
            catch (System.Exception ex)
            {
                // Any exception is rethrown to the caller, as in the other setters.
                throw ex;
            }
        }


        /// <summary>
        /// 设置扩展模块接口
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
        public static bool SetExpansionModule_Communication(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // Packs the expansion module settings into one 16-bit register at "915":
            // ExpansionModule_Communication goes in the high byte, and a bit string built from
            // three other fields goes in the low byte.
            bool blResult = false;
            try
            {
                short[] arrValue = new short[1];
                arrValue[0] = (short)DigitalDisplayValue.ExpansionModule_Communication;
                // Shifting by 8 moves the module value into the high byte, so 1 becomes 256
                // (0x0100); the shift runs in int and is cast back to short, so a value of 128 or
                // more keeps the same bits but reads as a negative short.
                arrValue[0] <<= 8;
                // The low byte is built as text. SamplingSpeed is written in base 2 and
                // left-padded to two digits (1 gives "01", 3 gives "11") and passed through
                // StringDaoZhi. It is then appended after ExpansionModule_Communication_Working
                // and Have38400_2 as their ToString text, and the whole string goes through
                // StringDaoZhi again. PadRight adds '0' characters up to eight and Convert.ToInt16
                // parses the result as binary. For example, "1010" becomes "10100000" = 160, and
                // with a module value of 1 the register is 256 + 160 = 416. A character other than
                // '0' or '1' throws FormatException.
                arrValue[0] += Convert.ToInt16(BaseData.BaseData.StringDaoZhi(DigitalDisplayValue.ExpansionModule_Communication_Working.ToString() + DigitalDisplayValue.Have38400_2.ToString() + BaseData.BaseData.StringDaoZhi(Convert.ToString(DigitalDisplayValue.SamplingSpeed, 2).PadLeft(2, '0'))).PadRight(8, '0'), 2);
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // The packed word is written as a single register at "915".
                            blResult = GlobalClass.mdbs.SendFc16(strDeviceAddress, "915", 1, arrValue);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (!GlobalClass.mdbs.Close())
                            {
                                // A failed Close overwrites strMsg with the status after closing.
                                strMsg = GlobalClass.mdbs.modbusStatus;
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
                        // Over TCP the same packed word goes to register "915".
                        blResult = GlobalClass.mdbsTcpIP.SendFc16(strIP, iPort, strDeviceAddress, "915", 1, arrValue);
                        strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                    }
                }
                // True only when the single register write at "915" succeeded and, on the serial
                // path, the port closed.
                return blResult;
            }
            catch (System.Exception ex)
            {
                // Exceptions, including a FormatException from the binary parse above, propagate
                // to the caller.
                throw ex;
            }
        }

        /// <summary>
        /// 设置modbus 写RTU 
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
        public static bool SetSecondModbusRTUSCI(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // Configures the second RTU port with two registers at "916"; each register is a short
            // that TwoIntToShort builds from a pair of fields.
            bool blResult = false;
            try
            {
                short[] arrValue = new short[2];
                // The first register combines BaudRate2 with DeviceAddress2, and the second
                // combines SCI0 with DataFormat2; the argument order fixes where each field lands,
                // so swapping arguments changes what the meter receives.
                arrValue[0] = BaseData.BaseData.TwoIntToShort(DigitalDisplayValue.BaudRate2, DigitalDisplayValue.DeviceAddress2);
                arrValue[1] = BaseData.BaseData.TwoIntToShort(DigitalDisplayValue.SCI0, DigitalDisplayValue.DataFormat2);

                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {

                            // Both words go out in one request of count 2, so the meter receives
                            // the pair together or not at all as far as this result shows.
                            blResult = GlobalClass.mdbs.SendFc16(strDeviceAddress, "916", 2, arrValue);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (!GlobalClass.mdbs.Close())
                            {
                                // A failed Close replaces the write status with the status after
                                // closing.
                                strMsg = GlobalClass.mdbs.modbusStatus;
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
                        // The TCP path writes the same two registers from "916".
                        blResult = GlobalClass.mdbsTcpIP.SendFc16(strIP, iPort, strDeviceAddress, "916", 2, arrValue);
                        strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                    }
                }
                // Returns the single write result, or false from an earlier exit on the serial
                // path.
                return blResult;
            }
            catch (System.Exception ex)
            {
                // Exceptions propagate to the caller unchanged.
                throw ex;
            }
        }

        /// <summary>
        /// 设置TCPIP参数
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
        public static bool SetTCPIP(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // Writes the network settings in three register blocks, stops at the first block that
            // fails, and returns true only if all three succeed.
            bool blResult = false;
            try
            {
                // There is one array per write: arrValue holds IP address and subnet mask,
                // gatewayValue holds gateway and DNS, and MACAddressValue holds the six MAC parts
                // two per register.
                short[] arrValue = new short[4];
                short[] gatewayValue = new short[4];
                short[] MACAddressValue = new short[3];
                // Each four-part address spans two registers, and each TwoIntToShort call takes
                // the higher-indexed part first (IP1 before IP0, IP3 before IP2); the mask,
                // gateway, DNS and MAC lines follow the same pattern, so any added field should
                // match it.
                arrValue[0] = BaseData.BaseData.TwoIntToShort(DigitalDisplayValue.IP1, DigitalDisplayValue.IP0);
                arrValue[1] = BaseData.BaseData.TwoIntToShort(DigitalDisplayValue.IP3, DigitalDisplayValue.IP2);
                arrValue[2] = BaseData.BaseData.TwoIntToShort(DigitalDisplayValue.SubnetMask1, DigitalDisplayValue.SubnetMask0);
                arrValue[3] = BaseData.BaseData.TwoIntToShort(DigitalDisplayValue.SubnetMask3, DigitalDisplayValue.SubnetMask2);
                gatewayValue[0] = BaseData.BaseData.TwoIntToShort(DigitalDisplayValue.Gateway1, DigitalDisplayValue.Gateway0);
                gatewayValue[1] = BaseData.BaseData.TwoIntToShort(DigitalDisplayValue.Gateway3, DigitalDisplayValue.Gateway2);
                gatewayValue[2] = BaseData.BaseData.TwoIntToShort(DigitalDisplayValue.DNS1, DigitalDisplayValue.DNS0);
                gatewayValue[3] = BaseData.BaseData.TwoIntToShort(DigitalDisplayValue.DNS3, DigitalDisplayValue.DNS2);
                // MAC parts arrive as hexadecimal text and are parsed in base 16, so "1A" becomes
                // 26; text that is not valid hexadecimal throws FormatException here, before any
                // register is written.
                MACAddressValue[0] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(DigitalDisplayValue.MACAddress1, 16), Convert.ToInt32(DigitalDisplayValue.MACAddress0, 16));
                MACAddressValue[1] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(DigitalDisplayValue.MACAddress3, 16), Convert.ToInt32(DigitalDisplayValue.MACAddress2, 16));
                MACAddressValue[2] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(DigitalDisplayValue.MACAddress5, 16), Convert.ToInt32(DigitalDisplayValue.MACAddress4, 16));
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // The block starts line up end to end when read as hexadecimal: 918
                            // plus 4 registers is 91C, and 91C plus 4 is 920, so the three writes
                            // cover eleven registers.
                            if (GlobalClass.mdbs.SendFc16(strDeviceAddress, "918", 4, arrValue))
                            {
                                // The 50 ms pause runs only after a successful block, so a failure
                                // skips the remaining blocks and their pauses.
                                System.Threading.Thread.Sleep(50);
                                if (GlobalClass.mdbs.SendFc16(strDeviceAddress, "91C", 4, gatewayValue))
                                {
                                    System.Threading.Thread.Sleep(50);
                                    // The MAC block is last, so a true result here means all
                                    // eleven registers were accepted.
                                    if (GlobalClass.mdbs.SendFc16(strDeviceAddress, "920", 3, MACAddressValue))
                                    {

                                        blResult = true;
                                    }
                                }
                            }
                            // strMsg is read once after the chain, so it carries the status of
                            // whichever write ran last, which is the failed one if the chain
                            // stopped early.
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (!GlobalClass.mdbs.Close())
                            {
                                // A failed Close discards the write result and replaces strMsg
                                // with the status after closing.
                                strMsg = GlobalClass.mdbs.modbusStatus;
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
                        // The TCP path runs the same three-block chain with the same 50 ms pauses
                        // between successful blocks.
                        if (GlobalClass.mdbsTcpIP.SendFc16(strIP, iPort, strDeviceAddress, "918", 4, arrValue))
                        {
                            System.Threading.Thread.Sleep(50);
                            if (GlobalClass.mdbsTcpIP.SendFc16(strIP, iPort, strDeviceAddress, "91C", 4, gatewayValue))
                            {
                                System.Threading.Thread.Sleep(50);
                                if (GlobalClass.mdbsTcpIP.SendFc16(strIP, iPort, strDeviceAddress, "920", 3, MACAddressValue))
                                {

                                    blResult = true;
                                }
                            }
                        }
                        // As on the serial path, the status comes from the last write attempted.
                        strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                    }
                }
                // blResult was set to true only inside the innermost block, so any partial success
                // returns false.
                return blResult;
            }
            catch (System.Exception ex)
            {
                // Exceptions, including the hexadecimal parse errors above, go to the caller.
                throw ex;
            }
        }
        /// <summary>
        /// 通道1信号输入
        /// </summary>
        /// <param name="DigitalDisplayValue"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetSignalInput1(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // Writes all of channel 1 as one five-register block from "806": kLampShowOnOff,
            // U_One, U_One_Dot, I_One, I_One_Dot.
            bool blResult = false;
            try
            {
                // These five values map to registers 806 through 80A in order; the other channel 1
                // setters write slices of this block, for example SetSignalInput1_2 starts at 807
                // with the four values after kLampShowOnOff.
                short[] arrValue = new short[5];
                arrValue[0] = (short)DigitalDisplayValue.kLampShowOnOff;
                arrValue[1] = (short)DigitalDisplayValue.U_One;
                arrValue[2] = (short)DigitalDisplayValue.U_One_Dot;
                arrValue[3] = (short)DigitalDisplayValue.I_One;
                arrValue[4] = (short)DigitalDisplayValue.I_One_Dot;
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // One request writes all five registers, so the lamp, voltage and
                            // current settings are sent together.
                            blResult = GlobalClass.mdbs.SendFc16(strDeviceAddress, "806", 5, arrValue);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (!GlobalClass.mdbs.Close())
                            {
                                // strMsg already holds the write status; a failed Close returns
                                // false without refreshing it.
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
                        // The TCP path writes the same five-register block at "806".
                        blResult = GlobalClass.mdbsTcpIP.SendFc16(strIP, iPort, strDeviceAddress, "806", 5, arrValue);
                        strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                    }
                }
                // Returns the write result for the five-register block.
                return blResult;
            }
            catch (System.Exception ex)
            {
                // Exceptions propagate unchanged.
                throw ex;
            }
        }

        /// <summary>
        /// 通道1信号输入 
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
        /// <param name="DigitalDisplayValue"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetSignalInput1_2(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // Writes channel 1 voltage and current without kLampShowOnOff: four registers from
            // "807", leaving register 806 untouched.
            bool blResult = false;
            try
            {
                // Index 0 lands in 807 and index 3 in 80A, the same slots these fields occupy in
                // SetSignalInput1.
                short[] arrValue = new short[4];
                arrValue[0] = (short)DigitalDisplayValue.U_One;
                arrValue[1] = (short)DigitalDisplayValue.U_One_Dot;
                arrValue[2] = (short)DigitalDisplayValue.I_One;
                arrValue[3] = (short)DigitalDisplayValue.I_One_Dot;
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // Start register "807" with count 4 skips the kLampShowOnOff register
                            // at 806.
                            blResult = GlobalClass.mdbs.SendFc16(strDeviceAddress, "807", 4, arrValue);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (!GlobalClass.mdbs.Close())
                            {
                                // A failed Close returns false even after a successful write, and
                                // strMsg keeps the write status.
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
                        // The TCP path writes the same four registers from "807".
                        blResult = GlobalClass.mdbsTcpIP.SendFc16(strIP, iPort, strDeviceAddress, "807", 4, arrValue);
                        strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                    }
                }
                // Returns the outcome of the single four-register write.
                return blResult;
            }
            catch (System.Exception ex)
            {
                // Exceptions propagate unchanged.
                throw ex;
            }
        }
        /// <summary>
        /// 通道1信号输入 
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
        /// <param name="DigitalDisplayValue"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetSignalInput1_I(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // Updates kLampShowOnOff and the channel 1 current settings with two separate writes,
            // leaving the voltage registers 807 and 808 between them unchanged.
            bool blResult = false;
            try
            {
                short[] arrValue = new short[1];
                // The first write carries only kLampShowOnOff, at register "806".
                arrValue[0] = (short)DigitalDisplayValue.kLampShowOnOff;
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {

                            blResult = GlobalClass.mdbs.SendFc16(strDeviceAddress, "806", 1, arrValue);
                            // The current registers are written only if the first write succeeded;
                            // otherwise blResult stays false and the status of the failed write is
                            // reported.
                            if (blResult)
                            {
                                // On the serial path, a 150 ms pause separates the two writes on
                                // the open port; the TCP path below sends the second write without
                                // a pause.
                                System.Threading.Thread.Sleep(150);
                                arrValue = null;
                                // A new two-element array replaces the first one because the
                                // second write covers two registers and the count must match the
                                // array length.
                                arrValue = new short[2];
                                arrValue[0] = (short)DigitalDisplayValue.I_One;
                                arrValue[1] = (short)DigitalDisplayValue.I_One_Dot;
                                // "809" is the I_One slot of the channel 1 block, so I_One and
                                // I_One_Dot land in 809 and 80A.
                                blResult = GlobalClass.mdbs.SendFc16(strDeviceAddress, "809", 2, arrValue);
                                // strMsg reflects the second write, so a failure here is reported
                                // even though kLampShowOnOff at 806 was already written and stays
                                // written.
                                strMsg = GlobalClass.mdbs.modbusStatus;
                                // The port is closed on both branches; a failed Close returns
                                // false whatever the writes did.
                                if (!GlobalClass.mdbs.Close())
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                // Only the first write ran, so this status describes the failed
                                // kLampShowOnOff write.
                                strMsg = GlobalClass.mdbs.modbusStatus;
                                if (!GlobalClass.mdbs.Close())
                                {
                                    return false;
                                }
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
                        // Over TCP the same two-step sequence runs, first kLampShowOnOff alone at
                        // "806".
                        blResult = GlobalClass.mdbsTcpIP.SendFc16(strIP, iPort, strDeviceAddress, "806", 1, arrValue);
                        if (blResult)
                        {
                            arrValue = null;
                            arrValue = new short[2];
                            arrValue[0] = (short)DigitalDisplayValue.I_One;
                            arrValue[1] = (short)DigitalDisplayValue.I_One_Dot;
                            // The second TCP write sends I_One and I_One_Dot to "809" right after
                            // the first succeeds.
                            blResult = GlobalClass.mdbsTcpIP.SendFc16(strIP, iPort, strDeviceAddress, "809", 2, arrValue);
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                        }
                        else
                        {
                            // The first TCP write failed, so the second is skipped and its status
                            // is reported.
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                        }
                    }
                }
                // True only if both writes succeeded and, on the serial path, the port closed.
                return blResult;
            }
            catch (System.Exception ex)
            {
                // Exceptions propagate unchanged.
                throw ex;
            }
        }
        /// <summary>
        /// 设置通道1信号输入 电压 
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
        /// <param name="DigitalDisplayValue"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetSignalInput1_U(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // Writes kLampShowOnOff and the channel 1 voltage settings as registers 806 through
            // 808, leaving the current registers 809 and 80A unchanged.
            bool blResult = false;
            try
            {
                // Three values in block order: 806 kLampShowOnOff, 807 U_One, 808 U_One_Dot.
                short[] arrValue = new short[3];
                arrValue[0] = (short)DigitalDisplayValue.kLampShowOnOff;
                arrValue[1] = (short)DigitalDisplayValue.U_One;
                arrValue[2] = (short)DigitalDisplayValue.U_One_Dot;
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {

                            // Count 3 from "806" stops just before I_One at 809.
                            blResult = GlobalClass.mdbs.SendFc16(strDeviceAddress, "806", 3, arrValue);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (!GlobalClass.mdbs.Close())
                            {
                                // A failed Close returns false with strMsg still holding the write
                                // status.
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
                        // The TCP path writes the same three registers from "806".
                        blResult = GlobalClass.mdbsTcpIP.SendFc16(strIP, iPort, strDeviceAddress, "806", 3, arrValue);
                        strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                    }
                }
                // Returns the result of the single three-register write.
                return blResult;
            }
            catch (System.Exception ex)
            {
                // Exceptions propagate unchanged.
                throw ex;
            }
        }


        /// <summary>
        /// 通道2信号输入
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
        public static bool SetSignalInput2(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // The channel 2 block starts at "1005" with no lamp register in front of it: U_Two,
            // U_Two_Dot, I_Two and I_Two_Dot go to 1005 through 1008.
            bool blResult = false;
            try
            {
                // Array order must follow the register order; the other channel 2 setters write
                // slices of this block at 1005 or 1007.
                short[] arrValue = new short[4];
                arrValue[0] = (short)DigitalDisplayValue.U_Two;
                arrValue[1] = (short)DigitalDisplayValue.U_Two_Dot;
                arrValue[2] = (short)DigitalDisplayValue.I_Two;
                arrValue[3] = (short)DigitalDisplayValue.I_Two_Dot;
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {

                            // One request writes all four channel 2 registers.
                            blResult = GlobalClass.mdbs.SendFc16(strDeviceAddress, "1005", 4, arrValue);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (!GlobalClass.mdbs.Close())
                            {
                                // A failed Close overrides a successful write with false.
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
                        // The TCP path writes the same four registers from "1005".
                        blResult = GlobalClass.mdbsTcpIP.SendFc16(strIP, iPort, strDeviceAddress, "1005", 4, arrValue);
                        strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                    }
                }
                // Returns the outcome of the four-register write.
                return blResult;
            }
            catch (System.Exception ex)
            {
                // Exceptions propagate unchanged.
                throw ex;
            }
        }
        /// <summary>
        /// 设置通道2信号输入 电压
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
        public static bool SetSignalInput2_U(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // Writes only the channel 2 voltage pair, registers 1005 and 1006, leaving the current
            // registers unchanged.
            bool blResult = false;
            try
            {
                // U_Two goes to 1005 and U_Two_Dot to 1006, the first half of the SetSignalInput2
                // block.
                short[] arrValue = new short[2];
                arrValue[0] = (short)DigitalDisplayValue.U_Two;
                arrValue[1] = (short)DigitalDisplayValue.U_Two_Dot;
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {

                            // Same start as SetSignalInput2 but with count 2, so the write stops
                            // before I_Two.
                            blResult = GlobalClass.mdbs.SendFc16(strDeviceAddress, "1005", 2, arrValue);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (!GlobalClass.mdbs.Close())
                            {
                                // A failed Close returns false even after a successful write.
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
                        // The TCP path writes the same two registers from "1005".
                        blResult = GlobalClass.mdbsTcpIP.SendFc16(strIP, iPort, strDeviceAddress, "1005", 2, arrValue);
                        strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                    }
                }
                // Returns the two-register write result.
                return blResult;
            }
            catch (System.Exception ex)
            {
                // Exceptions propagate unchanged.
                throw ex;
            }
        }
        /// <summary>
        /// 设置通道2信号输入 电流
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
        public static bool SetSignalInput2_I(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // Writes only the channel 2 current pair, registers 1007 and 1008, leaving the voltage
            // registers unchanged.
            bool blResult = false;
            try
            {
                // I_Two goes to 1007 and I_Two_Dot to 1008, the second half of the SetSignalInput2
                // block.
                short[] arrValue = new short[2];
                arrValue[0] = (short)DigitalDisplayValue.I_Two;
                arrValue[1] = (short)DigitalDisplayValue.I_Two_Dot;
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {

                            // Starting at "1007" skips the two voltage registers at 1005 and 1006.
                            blResult = GlobalClass.mdbs.SendFc16(strDeviceAddress, "1007", 2, arrValue);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (!GlobalClass.mdbs.Close())
                            {
                                // A failed Close returns false even after a successful write.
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
                        // The TCP path writes the same two registers from "1007".
                        blResult = GlobalClass.mdbsTcpIP.SendFc16(strIP, iPort, strDeviceAddress, "1007", 2, arrValue);
                        strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                    }
                }
                // Returns the two-register write result.
                return blResult;
            }
            catch (System.Exception ex)
            {
                // Exceptions propagate unchanged.
                throw ex;
            }
        }
        /// <summary>
        /// 通道2信号输入 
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
        /// <param name="DigitalDisplayValue"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetSignalInput2_UI_m(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // Writes mLampShowOnOff and VA for channel 2 as two registers at "100C", a block apart
            // from the 1005 to 1008 input registers.
            bool blResult = false;
            try
            {
                // mLampShowOnOff goes to 100C and VA to the register after it.
                short[] arrValue = new short[2];
                arrValue[0] = (short)DigitalDisplayValue.mLampShowOnOff;
                arrValue[1] = (short)DigitalDisplayValue.VA;
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {

                            // One request covers both registers, so both settings are sent
                            // together.
                            blResult = GlobalClass.mdbs.SendFc16(strDeviceAddress, "100C", 2, arrValue);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (!GlobalClass.mdbs.Close())
                            {
                                // A failed Close returns false even after a successful write.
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
                        // The TCP path writes the same two registers at "100C".
                        blResult = GlobalClass.mdbsTcpIP.SendFc16(strIP, iPort, strDeviceAddress, "100C", 2, arrValue);
                        strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                    }
                }
                // Returns the two-register write result.
                return blResult;
            }
            catch (System.Exception ex)
            {
                // Exceptions propagate unchanged.
                throw ex;
            }
        }
        /// <summary>
        /// 设置通道2信号输入 电压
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
        public static bool SetSignalInput2_U_1(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // Writes only U_Two at register 1005 and leaves U_Two_Dot at 1006 unchanged, unlike
            // SetSignalInput2_U, which writes both.
            bool blResult = false;
            try
            {
                // One element and count 1: the write touches exactly one register.
                short[] arrValue = new short[1];
                arrValue[0] = (short)DigitalDisplayValue.U_Two;
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {

                            // Single-register write at "1005".
                            blResult = GlobalClass.mdbs.SendFc16(strDeviceAddress, "1005", 1, arrValue);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (!GlobalClass.mdbs.Close())
                            {
                                // A failed Close returns false even after a successful write.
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
                        // The TCP path writes the same single register at "1005".
                        blResult = GlobalClass.mdbsTcpIP.SendFc16(strIP, iPort, strDeviceAddress, "1005", 1, arrValue);
                        strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                    }
                }
                // Returns the single-register write result.
                return blResult;
            }
            catch (System.Exception ex)
            {
                // Exceptions propagate unchanged.
                throw ex;
            }
        }
        /// <summary>
        /// 设置通道2信号输入 电流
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
        public static bool SetSignalInput2_I_2(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // Writes only I_Two at register 1007 and leaves I_Two_Dot at 1008 unchanged, unlike
            // SetSignalInput2_I, which writes both.
            bool blResult = false;
            try
            {
                // One element and count 1: only the I_Two register is written.
                short[] arrValue = new short[1];
                arrValue[0] = (short)DigitalDisplayValue.I_Two;
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {

                            // Single-register write at "1007".
                            blResult = GlobalClass.mdbs.SendFc16(strDeviceAddress, "1007", 1, arrValue);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (!GlobalClass.mdbs.Close())
                            {
                                // A failed Close returns false even after a successful write.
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
                        // The TCP path writes the same single register at "1007".
                        blResult = GlobalClass.mdbsTcpIP.SendFc16(strIP, iPort, strDeviceAddress, "1007", 1, arrValue);
                        strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                    }
                }
                // Returns the single-register write result.
                return blResult;
            }
            catch (System.Exception ex)
            {
                // Exceptions propagate unchanged.
                throw ex;
            }
        }
    }
}
