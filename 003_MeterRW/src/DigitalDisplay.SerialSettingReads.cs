/*
 * Reads configuration blocks from a digital display meter over a serial Modbus link and copies the
 * register values into the fields of a Struct.DigitalDisplay or a ClsDigitalDisplay. Every method
 * runs the same sequence under a lock on the shared GlobalClass.mdbs object: it opens the port
 * with the caller's settings, sends one or two function-03 holding-register reads, and then closes
 * the port. This keeps callers on other threads from interleaving their requests on that object. A
 * successful read returns true and is unpacked after the lock is released, either one register per
 * field or byte by byte with swapping and bit splitting. A failed read returns false and leaves
 * the Modbus status text in strMsg, and exceptions are rethrown to the caller. Most reads have two
 * overloads with identical register handling: one takes Struct.DigitalDisplay by ref and the other
 * takes a ClsDigitalDisplay.
 */
using System;
using System.Text;
using BaseData;
using MeterDataStructure;
using System.Threading; 
namespace MeterRW
{
    public partial class DigitalDisplay
    {
        #region 读数码管通信参数
        /// <summary>
        /// 读数码管显示开关量
        /// </summary>
        /// <param name="portName">端口号</param>
        /// <param name="baudRate">波特率</param>
        /// <param name="databits">数据位</param>
        /// <param name="parity">校验位</param>
        /// <param name="stopBits">停止位</param>
        /// <param name="iWriteTimeOut">写入超时</param>
        /// <param name="iReadTimeOut">读取超时</param>
        /// <param name="strDeviceAddress">表地址</param>
        /// <param name="DigitalDisplayValue">结果</param>
        /// <param name="strMsg">错误提示</param>
        /// <returns>True成功False不成功</returns>
        public static bool GetUserSettingInfo2(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // flag records whether the register read succeeded. It stays false on a reported
            // failure, so the unpacking below is skipped and the caller's fields keep whatever
            // values they had.
            bool flag = false;
            try
            {
                // Five 16-bit slots, one for each register requested below. The array is passed by
                // ref so that SendFc03 can fill it.
                short[] tempRegisterValue = new short[5];
                // The lock spans Open, SendFc03 and Close. One caller holds the shared Modbus
                // object from opening the port to closing it, and every other method here that
                // locks the same object waits until this read has finished.
                lock (GlobalClass.mdbs)
                {
                    // Opens the port with this call's settings. The Close below ends each call, so
                    // no connection or framing carries over from an earlier read.
                    GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                    // Function-03 read of 5 holding registers starting at "806" from the meter at
                    // strDeviceAddress. The start address is passed as text exactly as written.
                    if (true == GlobalClass.mdbs.SendFc03(strDeviceAddress, "806", 5, ref tempRegisterValue))
                    {
                        flag = true;
                    }
                    else
                    {
                        // On failure the Modbus object's status text becomes the error message,
                        // and no result field is touched.
                        strMsg = GlobalClass.mdbs.modbusStatus;
                    }

                    // Runs on both the success and the failure path, before the lock is released,
                    // so the next caller finds the port closed. An exception from Open or SendFc03
                    // skips this call and goes straight to the catch below.
                    GlobalClass.mdbs.Close();
                }
                // Unpacking happens outside the lock because it only touches the local buffer and
                // the caller's object.
                if (flag == true)
                {
                    // The loop and switch map index i to a field: 0 goes to kLampShowOnOff, 1 and
                    // 2 to U_One and U_One_Dot, and 3 and 4 to I_One and I_One_Dot. Changing the
                    // case order changes which register lands in which field.
                    for (int i = 0; i < tempRegisterValue.Length; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                DigitalDisplayValue.kLampShowOnOff = tempRegisterValue[i];
                                break;
                            case 1:
                                DigitalDisplayValue.U_One = tempRegisterValue[i];
                                break;
                            case 2:
                                DigitalDisplayValue.U_One_Dot = tempRegisterValue[i];
                                break;
                            case 3:
                                DigitalDisplayValue.I_One = tempRegisterValue[i];
                                break;
                            case 4:
                                DigitalDisplayValue.I_One_Dot = tempRegisterValue[i];
                                break;
                            default:
                                break;
                        }
                    }
                }
                // True only when SendFc03 reported success.
                return flag;
            }
            catch (System.Exception ex)
            {
                // Rethrows any exception from the port or the unpacking, so a port that fails to
                // open surfaces as an exception rather than as false with a message.
                throw ex;
            }
        }
        /// <summary>
        /// 读数码管显示开关量
        /// </summary>
        /// <param name="portName">端口号</param>
        /// <param name="baudRate">波特率</param>
        /// <param name="databits">数据位</param>
        /// <param name="parity">校验位</param>
        /// <param name="stopBits">停止位</param>
        /// <param name="iWriteTimeOut">写入超时</param>
        /// <param name="iReadTimeOut">读取超时</param>
        /// <param name="strDeviceAddress">表地址</param>
        /// <param name="DigitalDisplayValue">结果</param>
        /// <param name="strMsg">错误提示</param>
        /// <returns>True成功False不成功</returns>
        public static bool GetUserSettingInfo2(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsDigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // Same read and register mapping as the overload above. Here the target is a
            // ClsDigitalDisplay passed without ref, and its members are assigned directly.
            bool flag = false;
            try
            {
                short[] tempRegisterValue = new short[5];
                // Takes the same shared lock as every other read in this class.
                lock (GlobalClass.mdbs)
                {
                    GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                    // Same five-register request from "806".
                    if (true == GlobalClass.mdbs.SendFc03(strDeviceAddress, "806", 5, ref tempRegisterValue))
                    {
                        flag = true;
                    }
                    else
                    {
                        // A failed read fills strMsg and leaves the target's members unchanged.
                        strMsg = GlobalClass.mdbs.modbusStatus;
                    }

                    // Closed on every non-exception path before the lock is released.
                    GlobalClass.mdbs.Close();
                }
                if (flag == true)
                {
                    // Index 0 is kLampShowOnOff, 1–2 are the U_One pair and 3–4 are the I_One
                    // pair.
                    for (int i = 0; i < tempRegisterValue.Length; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                DigitalDisplayValue.kLampShowOnOff = tempRegisterValue[i];
                                break;
                            case 1:
                                DigitalDisplayValue.U_One = tempRegisterValue[i];
                                break;
                            case 2:
                                DigitalDisplayValue.U_One_Dot = tempRegisterValue[i];
                                break;
                            case 3:
                                DigitalDisplayValue.I_One = tempRegisterValue[i];
                                break;
                            case 4:
                                DigitalDisplayValue.I_One_Dot = tempRegisterValue[i];
                                break;
                            default:
                                break;
                        }
                    }
                }
                return flag;
            }
            catch (System.Exception ex)
            {
                // Exceptions propagate to the caller unchanged in type.
                throw ex;
            }
        }
        /// <summary>
        /// 读模拟量量程
        /// </summary>
        public static bool GetUserSettingInfo3(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // Same open, read, close pattern as the display-switch read, with a larger block.
            bool flag = false;
            try
            {
                // Twelve registers read in a single request from "814", one short per register.
                short[] tempRegisterValue = new short[12];
                lock (GlobalClass.mdbs)
                {
                    GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                    // Asks for 12 registers, which matches the buffer length above; both must
                    // change together.
                    if (true == GlobalClass.mdbs.SendFc03(strDeviceAddress, "814", 12, ref tempRegisterValue))
                    {
                        flag = true;
                    }
                    else
                    {
                        // strMsg is set only on failure, so the caller's previous text survives a
                        // successful read.
                        strMsg = GlobalClass.mdbs.modbusStatus;
                    }

                    GlobalClass.mdbs.Close();
                }
                if (flag == true)
                {
                    // Four consecutive registers go to each of three outputs, with index = 4 ×
                    // (output − 1) + position. For example, index 9 = 4 × 2 + 1 lands in AO_3_1,
                    // and index 4 starts the AO_2 group. The cases use literal indices that equal
                    // i.
                    for (int i = 0; i < tempRegisterValue.Length; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                DigitalDisplayValue.AO_1_0 = tempRegisterValue[0];
                                break;
                            case 1:
                                DigitalDisplayValue.AO_1_1 = tempRegisterValue[1];
                                break;
                            case 2:
                                DigitalDisplayValue.AO_1_2 = tempRegisterValue[2];
                                break;
                            case 3:
                                DigitalDisplayValue.AO_1_3 = tempRegisterValue[3];
                                break;
                            case 4:
                                DigitalDisplayValue.AO_2_0 = tempRegisterValue[4];
                                break;
                            case 5:
                                DigitalDisplayValue.AO_2_1 = tempRegisterValue[5];
                                break;
                            case 6:
                                DigitalDisplayValue.AO_2_2 = tempRegisterValue[6];
                                break;
                            case 7:
                                DigitalDisplayValue.AO_2_3 = tempRegisterValue[7];
                                break;
                            case 8:
                                DigitalDisplayValue.AO_3_0 = tempRegisterValue[8];
                                break;
                            case 9:
                                DigitalDisplayValue.AO_3_1 = tempRegisterValue[9];
                                break;
                            case 10:
                                DigitalDisplayValue.AO_3_2 = tempRegisterValue[10];
                                break;
                            case 11:
                                DigitalDisplayValue.AO_3_3 = tempRegisterValue[11];
                                break;
                            default:
                                break;
                        }
                    }
                }

                // False here means the AO fields were not modified.
                return flag;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 读开关量设置
        /// </summary>
        public static bool GetUserSettingInfo4(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // Combines two separate register reads into one 19-value sequence before mapping it.
            bool flag = false;
            try
            {
                // tempRegisterValue1 is the combined view built from two reads below: 10 registers
                // from "820" and 9 from "82A".
                short[] tempRegisterValue1 = new short[19];
                short[] tempRegisterValue2 = new short[10];
                short[] tempRegisterValue3 = new short[9];

                lock (GlobalClass.mdbs)
                {
                    GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                    // The first read must succeed before the second is sent. If it fails, the
                    // second request is never made and strMsg carries the first read's status.
                    if (true == GlobalClass.mdbs.SendFc03(strDeviceAddress, "820", 10, ref tempRegisterValue2))
                    {
                        // Pauses 111 ms between the two requests. The port stays open and the lock
                        // stays held during the pause, so this method blocks other users of the
                        // shared object for at least that long.
                        System.Threading.Thread.Sleep(111);
                        // Second read of 9 registers into its own buffer, which is merged after
                        // the lock is released.
                        if (true == GlobalClass.mdbs.SendFc03(strDeviceAddress, "82A", 9, ref tempRegisterValue3))
                        {
                            flag = true;
                        }
                        else
                        {
                            // If the second read fails, flag stays false, and the block already
                            // read from "820" is discarded as well.
                            strMsg = GlobalClass.mdbs.modbusStatus;
                        }
                    }
                    else
                    {
                        strMsg = GlobalClass.mdbs.modbusStatus;
                    }

                    // A single Close covers both reads and both failure branches.
                    GlobalClass.mdbs.Close();
                }

                if (flag == true)
                {
                    // Positions 0–9 copy the first read unchanged.
                    for (int i = 0; i < 10; i++)
                    {
                        tempRegisterValue1[i] = tempRegisterValue2[i];
                    }
                    // Positions 10–18 take the second read shifted down by 10, so i = 12 reads
                    // tempRegisterValue3[2].
                    for (int i = 10; i < 19; i++)
                    {
                        tempRegisterValue1[i] = tempRegisterValue3[i - 10];
                    }
                    // Six registers go to each output group, with index = 6 × (group − 1) +
                    // position, so index 12 maps to DO_3_0 and index 13 to DO_3_1. Index 18, the
                    // last value of the second read, has no case and reaches default, so it is not
                    // stored in any field.
                    for (int i = 0; i < tempRegisterValue1.Length; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                DigitalDisplayValue.DO_1_0 = tempRegisterValue1[i];
                                break;
                            case 1:
                                DigitalDisplayValue.DO_1_1 = tempRegisterValue1[i];
                                break;
                            case 2:
                                DigitalDisplayValue.DO_1_2 = tempRegisterValue1[i];
                                break;
                            case 3:
                                DigitalDisplayValue.DO_1_3 = tempRegisterValue1[i];
                                break;
                            case 4:
                                DigitalDisplayValue.DO_1_4 = tempRegisterValue1[i];
                                break;
                            case 5:
                                DigitalDisplayValue.DO_1_5 = tempRegisterValue1[i];
                                break;
                            case 6:
                                DigitalDisplayValue.DO_2_0 = tempRegisterValue1[i];
                                break;
                            case 7:
                                DigitalDisplayValue.DO_2_1 = tempRegisterValue1[i];
                                break;
                            case 8:
                                DigitalDisplayValue.DO_2_2 = tempRegisterValue1[i];
                                break;
                            case 9:
                                DigitalDisplayValue.DO_2_3 = tempRegisterValue1[i];
                                break;
                            case 10:
                                DigitalDisplayValue.DO_2_4 = tempRegisterValue1[i];
                                break;
                            case 11:
                                DigitalDisplayValue.DO_2_5 = tempRegisterValue1[i];
                                break;
                            case 12:
                                DigitalDisplayValue.DO_3_0 = tempRegisterValue1[i];
                                break;
                            case 13:
                                DigitalDisplayValue.DO_3_1 = tempRegisterValue1[i];
                                break;
                            case 14:
                                DigitalDisplayValue.DO_3_2 = tempRegisterValue1[i];
                                break;
                            case 15:
                                DigitalDisplayValue.DO_3_3 = tempRegisterValue1[i];
                                break;
                            case 16:
                                DigitalDisplayValue.DO_3_4 = tempRegisterValue1[i];
                                break;
                            case 17:
                                DigitalDisplayValue.DO_3_5 = tempRegisterValue1[i];
                                break;
                            default:
                                break;
                        }
                    }
                }

                // True only when both reads succeeded.
                return flag;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 读取扩展模块通讯1设置
        /// </summary>
        public static bool GetExpansionModule_Communication(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // Reads one register and splits its two bytes into a whole-byte value and three bit
            // fields.
            bool flag = false;
            try
            {
                // One register gives two bytes. As in the other byte-buffer reads here, the buffer
                // length is twice the register count.
                byte[] tempRegisterValue = new byte[2];
                string strRegister;
                lock (GlobalClass.mdbs)
                {
                    GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                    // Single-register read from "915" into the byte buffer overload of SendFc03.
                    if (true == GlobalClass.mdbs.SendFc03(strDeviceAddress, "915", 1, ref tempRegisterValue))
                    {
                        flag = true;
                    }
                    else
                    {
                        // On failure none of the four fields below is written.
                        strMsg = GlobalClass.mdbs.modbusStatus;
                    }

                    GlobalClass.mdbs.Close();
                }

                if (flag == true)
                {
                    // Converts the second byte to an 8-character binary string, most significant
                    // bit first. PadLeft keeps the positions fixed for small values, so character
                    // 0 is always bit 7 and character 3 is bit 4; for example, 5 becomes
                    // "00000101".
                    strRegister = System.Convert.ToString(tempRegisterValue[1], 2).PadLeft(8, '0');
                    // Character 3, which is bit 4, parsed as a 0 or 1 flag.
                    DigitalDisplayValue.ExpansionModule_Communication_Working = int.Parse(strRegister[3].ToString());
                    // Character 2, which is bit 5, parsed the same way.
                    DigitalDisplayValue.Have38400_2 = int.Parse(strRegister[2].ToString());
                    // Characters 0 and 1 (bits 7 and 6) are joined and parsed as a two-digit
                    // binary number in the range 0–3. For example, byte 176 gives "10110000", so
                    // SamplingSpeed = "10" = 2, Have38400_2 = 1 and
                    // ExpansionModule_Communication_Working = 1. The low four bits are not used.
                    DigitalDisplayValue.SamplingSpeed = Convert.ToInt32(strRegister[0].ToString() + strRegister[1].ToString(), 2);
                    // The first byte is stored whole, without splitting.
                    DigitalDisplayValue.ExpansionModule_Communication = tempRegisterValue[0];
                }
                return flag;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 读取扩展模块通讯1设置
        /// </summary>
        public static bool GetExpansionModule_Communication(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsDigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // Same one-register read and bit split as the overload above, applied to a
            // ClsDigitalDisplay.
            bool flag = false;
            try
            {
                byte[] tempRegisterValue = new byte[2];
                string strRegister;
                lock (GlobalClass.mdbs)
                {
                    GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                    // Same request: one register from "915".
                    if (true == GlobalClass.mdbs.SendFc03(strDeviceAddress, "915", 1, ref tempRegisterValue))
                    {
                        flag = true;
                    }
                    else
                    {
                        strMsg = GlobalClass.mdbs.modbusStatus;
                    }

                    GlobalClass.mdbs.Close();
                }

                if (flag == true)
                {
                    // Same MSB-first binary string of the second byte, padded to 8 characters so
                    // the character positions match the bit positions.
                    strRegister = System.Convert.ToString(tempRegisterValue[1], 2).PadLeft(8, '0');
                    DigitalDisplayValue.ExpansionModule_Communication_Working = int.Parse(strRegister[3].ToString());
                    DigitalDisplayValue.Have38400_2 = int.Parse(strRegister[2].ToString());
                    // The top two bits give a 0–3 value, as in the overload above.
                    DigitalDisplayValue.SamplingSpeed = Convert.ToInt32(strRegister[0].ToString() + strRegister[1].ToString(), 2);
                    // The first byte is stored as is.
                    DigitalDisplayValue.ExpansionModule_Communication = tempRegisterValue[0];
                }
                return flag;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 读取数码管ModbusRTUSCI
        /// </summary>
        public static bool GetSecondModbusRTUSCI(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // Reads two registers and assigns their four bytes to four separate fields.
            bool flag = false;
            try
            {
                // Two registers, four bytes.
                byte[] tempRegisterValue = new byte[4];
                lock (GlobalClass.mdbs)
                {
                    GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                    // Two-register read from "916".
                    if (true == GlobalClass.mdbs.SendFc03(strDeviceAddress, "916", 2, ref tempRegisterValue))
                    {
                        flag = true;
                    }
                    else
                    {
                        strMsg = GlobalClass.mdbs.modbusStatus;
                    }

                    GlobalClass.mdbs.Close();
                }

                if (flag == true)
                {
                    // Within each register, the byte at the odd index is assigned before the even
                    // one. The first register yields BaudRate2 from byte 0 and DeviceAddress2 from
                    // byte 1, and the second yields SCI0 from byte 2 and DataFormat2 from byte 3.
                    DigitalDisplayValue.DeviceAddress2 = tempRegisterValue[1];
                    DigitalDisplayValue.BaudRate2 = tempRegisterValue[0];
                    DigitalDisplayValue.DataFormat2 = tempRegisterValue[3];
                    DigitalDisplayValue.SCI0 = tempRegisterValue[2];
                }

                // False leaves all four fields at their earlier values.
                return flag;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 读取数码管ModbusRTUSCI
        /// </summary>
        public static bool GetSecondModbusRTUSCI(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsDigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // Same two-register read and byte mapping as above, with a ClsDigitalDisplay target.
            bool flag = false;
            try
            {
                byte[] tempRegisterValue = new byte[4];
                lock (GlobalClass.mdbs)
                {
                    GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                    // Same request to "916" for two registers.
                    if (true == GlobalClass.mdbs.SendFc03(strDeviceAddress, "916", 2, ref tempRegisterValue))
                    {
                        flag = true;
                    }
                    else
                    {
                        strMsg = GlobalClass.mdbs.modbusStatus;
                    }

                    GlobalClass.mdbs.Close();
                }

                if (flag == true)
                {
                    // Same byte-to-field mapping: bytes 1, 0, 3 and 2 go to DeviceAddress2,
                    // BaudRate2, DataFormat2 and SCI0.
                    DigitalDisplayValue.DeviceAddress2 = tempRegisterValue[1];
                    DigitalDisplayValue.BaudRate2 = tempRegisterValue[0];
                    DigitalDisplayValue.DataFormat2 = tempRegisterValue[3];
                    DigitalDisplayValue.SCI0 = tempRegisterValue[2];
                }

                return flag;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 读TCPIP
        /// </summary>
        public static bool GetTCPIP(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // Reads network settings as eleven registers and splits them into single-byte address
            // parts and hex MAC strings.
            bool flag = false;
            try
            {
                // Eleven registers give 22 bytes, read in a single request.
                byte[] tempRegisterValue = new byte[22];
                lock (GlobalClass.mdbs)
                {
                    GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                    // Register count 11 must stay half the buffer length above.
                    if (true == GlobalClass.mdbs.SendFc03(strDeviceAddress, "918", 11, ref tempRegisterValue))
                    {
                        flag = true;
                    }
                    else
                    {
                        strMsg = GlobalClass.mdbs.modbusStatus;
                    }

                    GlobalClass.mdbs.Close();
                }

                if (flag == true)
                {
                    // Each four-byte address spans two registers, with the bytes swapped inside
                    // each register: part 0 takes byte 1, part 1 byte 0, part 2 byte 3 and part 3
                    // byte 2. The same pattern repeats at offset 4 for the subnet mask, 8 for the
                    // gateway and 12 for DNS.
                    DigitalDisplayValue.IP0 = tempRegisterValue[1];
                    DigitalDisplayValue.IP1 = tempRegisterValue[0];
                    DigitalDisplayValue.IP2 = tempRegisterValue[3];
                    DigitalDisplayValue.IP3 = tempRegisterValue[2];
                    DigitalDisplayValue.SubnetMask0 = tempRegisterValue[5];
                    DigitalDisplayValue.SubnetMask1 = tempRegisterValue[4];
                    DigitalDisplayValue.SubnetMask2 = tempRegisterValue[7];
                    DigitalDisplayValue.SubnetMask3 = tempRegisterValue[6];
                    DigitalDisplayValue.Gateway0 = tempRegisterValue[9];
                    DigitalDisplayValue.Gateway1 = tempRegisterValue[8];
                    DigitalDisplayValue.Gateway2 = tempRegisterValue[11];
                    DigitalDisplayValue.Gateway3 = tempRegisterValue[10];
                    DigitalDisplayValue.DNS0 = tempRegisterValue[13];
                    DigitalDisplayValue.DNS1 = tempRegisterValue[12];
                    DigitalDisplayValue.DNS2 = tempRegisterValue[15];
                    DigitalDisplayValue.DNS3 = tempRegisterValue[14];
                    //处理MAC地址
                    DigitalDisplayValue.MACAddress0 = Convert.ToString(tempRegisterValue[17], 16).PadLeft(2, '0');
                    // Like MACAddress0 from byte 17, each MAC part is a swapped byte written as
                    // lowercase hexadecimal and padded to two characters, so byte 10 becomes "0a"
                    // and 255 becomes "ff". Parts 1–5 take bytes 16, 19, 18, 21 and 20.
                    DigitalDisplayValue.MACAddress1 = Convert.ToString(tempRegisterValue[16], 16).PadLeft(2, '0');
                    DigitalDisplayValue.MACAddress2 = Convert.ToString(tempRegisterValue[19], 16).PadLeft(2, '0');
                    DigitalDisplayValue.MACAddress3 = Convert.ToString(tempRegisterValue[18], 16).PadLeft(2, '0');
                    DigitalDisplayValue.MACAddress4 = Convert.ToString(tempRegisterValue[21], 16).PadLeft(2, '0');
                    DigitalDisplayValue.MACAddress5 = Convert.ToString(tempRegisterValue[20], 16).PadLeft(2, '0');
                }

                // True means every address part and all six MAC strings were rewritten.
                return flag;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 读TCPIP
        /// </summary>
        public static bool GetTCPIP(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsDigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // Same 22-byte network read and byte swapping as above, for a ClsDigitalDisplay
            // target.
            bool flag = false;
            try
            {
                byte[] tempRegisterValue = new byte[22];
                lock (GlobalClass.mdbs)
                {
                    GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                    // Same eleven-register request from "918".
                    if (true == GlobalClass.mdbs.SendFc03(strDeviceAddress, "918", 11, ref tempRegisterValue))
                    {
                        flag = true;
                    }
                    else
                    {
                        strMsg = GlobalClass.mdbs.modbusStatus;
                    }

                    GlobalClass.mdbs.Close();
                }

                if (flag == true)
                {
                    // Same swapped layout: for each address, the odd byte of a register comes
                    // before the even one.
                    DigitalDisplayValue.IP0 = tempRegisterValue[1];
                    DigitalDisplayValue.IP1 = tempRegisterValue[0];
                    DigitalDisplayValue.IP2 = tempRegisterValue[3];
                    DigitalDisplayValue.IP3 = tempRegisterValue[2];
                    DigitalDisplayValue.SubnetMask0 = tempRegisterValue[5];
                    DigitalDisplayValue.SubnetMask1 = tempRegisterValue[4];
                    DigitalDisplayValue.SubnetMask2 = tempRegisterValue[7];
                    DigitalDisplayValue.SubnetMask3 = tempRegisterValue[6];
                    DigitalDisplayValue.Gateway0 = tempRegisterValue[9];
                    DigitalDisplayValue.Gateway1 = tempRegisterValue[8];
                    DigitalDisplayValue.Gateway2 = tempRegisterValue[11];
                    DigitalDisplayValue.Gateway3 = tempRegisterValue[10];
                    DigitalDisplayValue.DNS0 = tempRegisterValue[13];
                    DigitalDisplayValue.DNS1 = tempRegisterValue[12];
                    DigitalDisplayValue.DNS2 = tempRegisterValue[15];
                    DigitalDisplayValue.DNS3 = tempRegisterValue[14];
                    //处理MAC地址
                    DigitalDisplayValue.MACAddress0 = Convert.ToString(tempRegisterValue[17], 16).PadLeft(2, '0');
                    // MAC bytes 16–21 are handled in swapped pairs and written as two-character
                    // lowercase hex.
                    DigitalDisplayValue.MACAddress1 = Convert.ToString(tempRegisterValue[16], 16).PadLeft(2, '0');
                    DigitalDisplayValue.MACAddress2 = Convert.ToString(tempRegisterValue[19], 16).PadLeft(2, '0');
                    DigitalDisplayValue.MACAddress3 = Convert.ToString(tempRegisterValue[18], 16).PadLeft(2, '0');
                    DigitalDisplayValue.MACAddress4 = Convert.ToString(tempRegisterValue[21], 16).PadLeft(2, '0');
                    DigitalDisplayValue.MACAddress5 = Convert.ToString(tempRegisterValue[20], 16).PadLeft(2, '0');
                }

                return flag;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 读扩展版软件版本号
        /// </summary>
        public static bool GetExpansionModule_Communication_Version(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // Reads a text value from eight registers and stores it as a string.
            bool flag = false;
            try
            {
                // Eight registers give 16 bytes of text.
                byte[] tempRegisterValue = new byte[16];
                lock (GlobalClass.mdbs)
                {
                    GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                    // Eight-register read from "9AA".
                    if (true == GlobalClass.mdbs.SendFc03(strDeviceAddress, "9AA", 8, ref tempRegisterValue))
                    {
                        flag = true;
                    }
                    else
                    {
                        strMsg = GlobalClass.mdbs.modbusStatus;
                    }

                    GlobalClass.mdbs.Close();
                }

                if (flag == true)
                {
                    // Decodes the bytes in buffer order, without the per-register swap used in
                    // GetTCPIP, using Encoding.Default, whose code page depends on the runtime and
                    // system. Every NUL character is then removed, including any between other
                    // characters, so zero padding does not show in the string.
                    DigitalDisplayValue.ExpansionModule_Communication_Version = System.Text.Encoding.Default.GetString(tempRegisterValue).Replace("\0", "");
                }

                return flag;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 读扩展版软件版本号
        /// </summary>
        public static bool GetExpansionModule_Communication_Version(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsDigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // Same 16-byte text read and decoding as the overload above, for a ClsDigitalDisplay
            // target.
            bool flag = false;
            try
            {
                byte[] tempRegisterValue = new byte[16];
                lock (GlobalClass.mdbs)
                {
                    GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                    if (true == GlobalClass.mdbs.SendFc03(strDeviceAddress, "9AA", 8, ref tempRegisterValue))
                    {
                        flag = true;
                    }
                    else
                    {
                        strMsg = GlobalClass.mdbs.modbusStatus;
                    }

                    GlobalClass.mdbs.Close();
                }

                if (flag == true)
                {
                    // Same decoding: Encoding.Default over the raw 16 bytes, then all NULs
                    // removed.
                    DigitalDisplayValue.ExpansionModule_Communication_Version = System.Text.Encoding.Default.GetString(tempRegisterValue).Replace("\0", "");
                }

                return flag;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 读数码管1初始化值
        /// </summary>
        public static bool GetFactorySettingInfo(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // Reads the twelve-register block at "1000". Unlike the reads above, it resets the
            // mapped fields on failure.
            bool flag = false;
            try
            {
                // Twelve registers from "1000". The first five are the same positions that
                // GetFactorySettingInfo1 reads.
                short[] tempRegisterValue = new short[12];
                lock (GlobalClass.mdbs)
                {
                    GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                    if (true == GlobalClass.mdbs.SendFc03(strDeviceAddress, "1000", 12, ref tempRegisterValue))
                    {
                        flag = true;
                    }
                    else
                    {
                        strMsg = GlobalClass.mdbs.modbusStatus;
                    }

                    GlobalClass.mdbs.Close();
                }
                if (flag == true)
                {
                    // Indices 0–4 map to SignalType, ConnectionMode, ACorDC, ExpansionModule and
                    // ShowSetting. Indices 5–8 map to the U_Two and I_Two pairs, and 9–11 to the
                    // AO_1 to AO_3 model fields.
                    for (int i = 0; i < tempRegisterValue.Length; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                DigitalDisplayValue.SignalType = tempRegisterValue[i];
                                break;
                            case 1:
                                DigitalDisplayValue.ConnectionMode = tempRegisterValue[i];
                                break;
                            case 2:
                                DigitalDisplayValue.ACorDC = tempRegisterValue[i];
                                break;
                            case 3:
                                DigitalDisplayValue.ExpansionModule = tempRegisterValue[i];
                                break;
                            case 4:
                                DigitalDisplayValue.ShowSetting = tempRegisterValue[i];
                                break;
                            case 5:
                                DigitalDisplayValue.U_Two = tempRegisterValue[i];
                                break;
                            case 6:
                                DigitalDisplayValue.U_Two_Dot = tempRegisterValue[i];
                                break;
                            case 7:
                                DigitalDisplayValue.I_Two = tempRegisterValue[i];
                                break;
                            case 8:
                                DigitalDisplayValue.I_Two_Dot = tempRegisterValue[i];
                                break;
                            case 9:
                                DigitalDisplayValue.AO_1_Model = tempRegisterValue[i];
                                break;
                            case 10:
                                DigitalDisplayValue.AO_2_Model = tempRegisterValue[i];
                                break;
                            case 11:
                                DigitalDisplayValue.AO_3_Model = tempRegisterValue[i];
                                break;

                            default:
                                break;
                        }
                    }
                }
                else
                {
                    // On failure every field this method fills is set to 0, so the caller does not
                    // keep stale values after a failed read. Only a thrown exception leaves them
                    // untouched.
                    DigitalDisplayValue.SignalType = 0;
                    DigitalDisplayValue.ConnectionMode = 0;
                    DigitalDisplayValue.ACorDC = 0;
                    DigitalDisplayValue.ExpansionModule = 0;
                    DigitalDisplayValue.ShowSetting = 0;
                    DigitalDisplayValue.U_Two = 0;
                    DigitalDisplayValue.U_Two_Dot = 0;
                    DigitalDisplayValue.I_Two = 0;
                    DigitalDisplayValue.I_Two_Dot = 0;
                    DigitalDisplayValue.AO_1_Model = 0;
                    DigitalDisplayValue.AO_2_Model = 0;
                    DigitalDisplayValue.AO_3_Model = 0;
                }
                // False here also means the twelve fields now hold 0.
                return flag;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 读数码管1初始化值
        /// </summary>
        public static bool GetFactorySettingInfo1(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // Reads only the first five registers of the block at "1000", the ones
            // GetFactorySettingInfo maps at indices 0–4.
            bool flag = false;
            try
            {
                short[] tempRegisterValue = new short[5];
                lock (GlobalClass.mdbs)
                {
                    GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                    // Five-register read from "1000", which covers a subset of the twelve-register
                    // read above.
                    if (true == GlobalClass.mdbs.SendFc03(strDeviceAddress, "1000", 5, ref tempRegisterValue))
                    {
                        flag = true;
                    }
                    else
                    {
                        strMsg = GlobalClass.mdbs.modbusStatus;
                    }

                    GlobalClass.mdbs.Close();
                }
                if (flag == true)
                {
                    for (int i = 0; i < tempRegisterValue.Length; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                DigitalDisplayValue.SignalType = tempRegisterValue[i];
                                break;
                            case 1:
                                DigitalDisplayValue.ConnectionMode = tempRegisterValue[i];
                                break;
                            case 2:
                                DigitalDisplayValue.ACorDC = tempRegisterValue[i];
                                break;
                            case 3:
                                DigitalDisplayValue.ExpansionModule = tempRegisterValue[i];
                                break;
                            case 4:
                                DigitalDisplayValue.ShowSetting = tempRegisterValue[i];
                                break;
                            default:
                                break;
                        }
                    }
                }
                else
                {
                    // Failure zeroes only these five fields. The other factory fields keep their
                    // values.
                    DigitalDisplayValue.SignalType = 0;
                    DigitalDisplayValue.ConnectionMode = 0;
                    DigitalDisplayValue.ACorDC = 0;
                    DigitalDisplayValue.ExpansionModule = 0;
                    DigitalDisplayValue.ShowSetting = 0;
                }
                return flag;
            }
            catch (System.Exception ex)
            {
               // Closes the shared port before rethrowing, because an exception inside the lock
               // skips the Close call there. This runs outside the lock, and it also runs after an
               // exception from the unpacking, when Close has already been called once.
               GlobalClass.mdbs.Close();
                throw ex;
            }
        }
        /// <summary>
        /// 读数码管1初始化值
        /// </summary>
        public static bool GetFactorySettingInfo1(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsDigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // Same five-register read as the ref overload above, written into a ClsDigitalDisplay.
            bool flag = false;
            try
            {
                short[] tempRegisterValue = new short[5];
                lock (GlobalClass.mdbs)
                {
                    GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                    // Same request: five registers from "1000".
                    if (true == GlobalClass.mdbs.SendFc03(strDeviceAddress, "1000", 5, ref tempRegisterValue))
                    {
                        flag = true;
                    }
                    else
                    {
                        strMsg = GlobalClass.mdbs.modbusStatus;
                    }

                    GlobalClass.mdbs.Close();
                }
                if (flag == true)
                {
                    for (int i = 0; i < tempRegisterValue.Length; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                DigitalDisplayValue.SignalType = tempRegisterValue[i];
                                break;
                            case 1:
                                DigitalDisplayValue.ConnectionMode = tempRegisterValue[i];
                                break;
                            case 2:
                                DigitalDisplayValue.ACorDC = tempRegisterValue[i];
                                break;
                            case 3:
                                DigitalDisplayValue.ExpansionModule = tempRegisterValue[i];
                                break;
                            case 4:
                                DigitalDisplayValue.ShowSetting = tempRegisterValue[i];
                                break;
                            default:
                                break;
                        }
                    }
                }
                else
                {
                    // Failure resets the same five members to 0.
                    DigitalDisplayValue.SignalType = 0;
                    DigitalDisplayValue.ConnectionMode = 0;
                    DigitalDisplayValue.ACorDC = 0;
                    DigitalDisplayValue.ExpansionModule = 0;
                    DigitalDisplayValue.ShowSetting = 0;
                }
                return flag;
            }
            catch (System.Exception ex)
            {
                // Closes the port before rethrowing, as in the overload above.
                GlobalClass.mdbs.Close();
                throw ex;
            }
        }
        /// <summary>
        /// Reads the single register at "1001" into ConnectionMode, the field that the reads
        /// starting at "1000" fill from their index 1. It returns the same success flag as the
        /// other reads, and on failure it sets the field to 0.
        /// </summary>
        public static bool GetFactorySettingInfo_ConnectionMode(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        { 
            bool flag = false;
            try
            {
                // A one-element buffer for a one-register request.
                short[] tempRegisterValue = new short[1];
                lock (GlobalClass.mdbs)
                {
                    GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                    if (true == GlobalClass.mdbs.SendFc03(strDeviceAddress, "1001", 1, ref tempRegisterValue))
                    {
                        flag = true;
                    }
                    else
                    {
                        strMsg = GlobalClass.mdbs.modbusStatus;
                        
                    }

                    GlobalClass.mdbs.Close();
                }
                if (flag == true)
                {
                    // The loop and switch over a one-element buffer amount to a single assignment
                    // of element 0.
                    for (int i = 0; i < tempRegisterValue.Length; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                DigitalDisplayValue.ConnectionMode = tempRegisterValue[i];
                                break;
                            default:
                                break;
                        }
                    }
                }
                else
                {
                    // A failed read resets ConnectionMode to 0 rather than leaving the earlier
                    // value.
                    DigitalDisplayValue.ConnectionMode = 0;
                }
                return flag;
            }
            catch (System.Exception ex)
            {  
                // Closes the port before rethrowing, since an exception raised inside the lock
                // skips the Close call there.
                GlobalClass.mdbs.Close();
                throw ex;
            }
        }
        #endregion
    }
}
