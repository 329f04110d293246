/*
 * Writes groups of fields from a MeterDataStructure.Struct.DigitalDisplay value into a device's
 * holding registers with Modbus function 16, over either a serial line or TCP. Each method copies
 * its chosen AO_* or DO_* fields into a short array, picks a fixed start register, and then takes
 * one of two paths. A null or empty IP selects the shared serial client GlobalClass.mdbs, which is
 * opened, written and closed while its lock is held. Any other IP selects the shared client
 * GlobalClass.mdbsTcpIP, which is written under its own lock. The client's modbusStatus text is
 * copied into strMsg after each send. Some methods split a channel into two requests and send the
 * second only after the first has succeeded.
 */
using System.IO.Ports;
using BaseData;
using MeterDataStructure;
using static MeterDataStructure.Struct;

namespace MeterRW
{
    /// <summary>
    /// 数显表
    /// </summary>
    public partial class DigitalDisplay
    {
        /// <summary>
        /// 设置AO-1
        /// </summary>
        /// <param name="strIP">IP地址</param>
        /// <param name="iPort">网口端口</param>
        /// <param name="portName">串口名称</param>
        /// <param name="baudRate">波特率</param>
        /// <param name="databits">数据位</param>
        /// <param name="parity">校验 (N/E/O)</param>
        /// <param name="stopBits">停止位(0/1/1.5/2)</param>
        /// <param name="iWriteTimeOut">写命令超时时间</param>
        /// <param name="iReadTimeOut">读取返回数据超时时间</param>
        /// <param name="strDeviceAddress">设备地址</param>
        /// <param name="DigitalDisplayValue">数据内容</param>
        /// <param name="strMsg">提示信息</param>
        /// <returns>成功失败</returns>
        public static bool SetAO1(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // res carries the send result past the Close call so it can still be returned
            // afterwards. It starts false, so no path reports success unless a send actually ran.
            bool res = false;
            try
            {
                // Three registers, one per AO model field, in the order AO_1, AO_2, AO_3. Each
                // value is narrowed to short because one Modbus holding register carries 16 bits.
                var meterParams = new short[3];
                meterParams[0] = (short)DigitalDisplayValue.AO_1_Model;
                meterParams[1] = (short)DigitalDisplayValue.AO_2_Model;
                meterParams[2] = (short)DigitalDisplayValue.AO_3_Model;

                // Start register of the three-value block. Index n of meterParams lands in
                // register start + n, so AO_2_Model goes into the register right after this one
                // and AO_3_Model into the one after that.
                string strRegisterAddress = "1009";

                // The only switch between transports is whether strIP is null or empty. That
                // choice selects the serial client and ignores strIP and iPort. Any other string
                // selects TCP and ignores every serial setting.
                if (string.IsNullOrEmpty(strIP))
                {
                    // GlobalClass.mdbs is one client shared by all these methods. Holding its lock
                    // across Open, SendFc16 and Close stops another thread from reconfiguring or
                    // closing the port in the middle of a write. It also stops another thread from
                    // replacing modbusStatus before it is copied.
                    lock (GlobalClass.mdbs)
                    {
                        // Open receives the full port configuration on every call. When it returns
                        // false, the method returns false without assigning strMsg, so the caller
                        // still holds whatever text it passed in.
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // The count 3 must equal meterParams.Length. The device address string
                            // is passed to the client unchanged.
                            res = GlobalClass.mdbs.SendFc16(strDeviceAddress, strRegisterAddress, 3, meterParams);
                            // modbusStatus is read while the lock is still held, so it describes
                            // this send and not one from another thread.
                            strMsg = GlobalClass.mdbs.modbusStatus;

                            // A failed Close turns the whole call into false even when the write
                            // itself succeeded. strMsg still holds the status of the send in that
                            // case.
                            if (!GlobalClass.mdbs.Close())
                            {
                                return false;
                            }
                            // Reached with the port closed, so res is just the result of the
                            // single write.
                            return res;
                        }

                        return false;
                    }
                }

                // The TCP path has no Open or Close step. The IP and port travel with each
                // SendFc16 call, and the lock on the shared TCP client keeps each send paired with
                // the status read that follows it.
                lock (GlobalClass.mdbsTcpIP)
                {
                    // Same array, count and start register as the serial path, so both transports
                    // write identical data.
                    res = GlobalClass.mdbsTcpIP.SendFc16(strIP, iPort, strDeviceAddress, strRegisterAddress, 3, meterParams);
                    strMsg = GlobalClass.mdbsTcpIP.modbusStatus;

                    return res;
                }
            }
            catch (System.Exception ex)
            {
                // An exception thrown anywhere inside the try, including by either client, leaves
                // the method through this rethrow. Such a failure reaches the caller as an
                // exception and not as a false return.
                throw ex;
            }
        }

        /// <summary>
        /// 设置AO-2
        /// </summary>
        /// <param name="strIP">IP地址</param>
        /// <param name="iPort">网口端口</param>
        /// <param name="portName">串口名称</param>
        /// <param name="baudRate">波特率</param>
        /// <param name="databits">数据位</param>
        /// <param name="parity">校验 (N/E/O)</param>
        /// <param name="stopBits">停止位(0/1/1.5/2)</param>
        /// <param name="iWriteTimeOut">写命令超时时间</param>
        /// <param name="iReadTimeOut">读取返回数据超时时间</param>
        /// <param name="strDeviceAddress">设备地址</param>
        /// <param name="DigitalDisplayValue">数据内容</param>
        /// <param name="strMsg">提示信息</param>
        /// <returns>成功失败</returns>
        public static bool SetAO2(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            bool res = false;
            try
            {
                // Twelve registers, four per AO channel: AO_1_0 through AO_1_3, then AO_2_x, then
                // AO_3_x. SetAO2_1, SetAO2_2 and SetAO2_3 each write one of these four-value
                // groups at its own offset, so this single request covers what those three send
                // separately.
                var meterParams = new short[12];
                meterParams[0] = (short)DigitalDisplayValue.AO_1_0;
                meterParams[1] = (short)DigitalDisplayValue.AO_1_1;
                meterParams[2] = (short)DigitalDisplayValue.AO_1_2;
                meterParams[3] = (short)DigitalDisplayValue.AO_1_3;
                meterParams[4] = (short)DigitalDisplayValue.AO_2_0;
                meterParams[5] = (short)DigitalDisplayValue.AO_2_1;
                meterParams[6] = (short)DigitalDisplayValue.AO_2_2;
                meterParams[7] = (short)DigitalDisplayValue.AO_2_3;
                meterParams[8] = (short)DigitalDisplayValue.AO_3_0;
                meterParams[9] = (short)DigitalDisplayValue.AO_3_1;
                meterParams[10] = (short)DigitalDisplayValue.AO_3_2;
                meterParams[11] = (short)DigitalDisplayValue.AO_3_3;

                // The start addresses read as hex, as "81C" in SetAO2_3 requires. AO_1_x fill
                // 0x814–0x817, AO_2_x fill 0x818–0x81B and AO_3_x fill 0x81C–0x81F. The block
                // therefore ends just before "820", where the DO methods start writing.
                string strRegisterAddress = "814";

                // string.IsNullOrEmpty treats a whitespace-only IP as present, so such a value
                // takes the TCP path and is passed to SendFc16 as the address.
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        // The port is opened for each call and not kept open between calls. Each
                        // write pays the cost of opening, and when Close succeeds the port is left
                        // closed for the next user of GlobalClass.mdbs.
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // Count 12 sends the whole array in one request. If fields are added
                            // to the array, this count and the TCP count below must change with
                            // it.
                            res = GlobalClass.mdbs.SendFc16(strDeviceAddress, strRegisterAddress, 12, meterParams);
                            strMsg = GlobalClass.mdbs.modbusStatus;

                            if (!GlobalClass.mdbs.Close())
                            {
                                return false;
                            }
                            return res;
                        }

                        // Reached only when Open failed; strMsg is not written on this branch.
                        return false;
                    }
                }

                lock (GlobalClass.mdbsTcpIP)
                {
                    // One request carries all twelve values, and res reflects that single
                    // exchange.
                    res = GlobalClass.mdbsTcpIP.SendFc16(strIP, iPort, strDeviceAddress, strRegisterAddress, 12, meterParams);
                    strMsg = GlobalClass.mdbsTcpIP.modbusStatus;

                    return res;
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 设置AO2—1
        /// </summary>
        /// <param name="strIP">IP地址</param>
        /// <param name="iPort">网口端口</param>
        /// <param name="portName">串口名称</param>
        /// <param name="baudRate">波特率</param>
        /// <param name="databits">数据位</param>
        /// <param name="parity">校验 (N/E/O)</param>
        /// <param name="stopBits">停止位(0/1/1.5/2)</param>
        /// <param name="iWriteTimeOut">写命令超时时间</param>
        /// <param name="iReadTimeOut">读取返回数据超时时间</param>
        /// <param name="strDeviceAddress">设备地址</param>
        /// <param name="DigitalDisplayValue">数据内容</param>
        /// <param name="strMsg">提示信息</param>
        /// <returns>成功失败</returns>
        public static bool SetAO2_1(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            bool res = false;
            try
            {
                // Only the first AO channel's four values are sent. They occupy the same registers
                // as indices 0–3 of SetAO2, and the other two channels' registers are not written
                // by this call.
                var meterParams = new short[4];
                meterParams[0] = (short)DigitalDisplayValue.AO_1_0;
                meterParams[1] = (short)DigitalDisplayValue.AO_1_1;
                meterParams[2] = (short)DigitalDisplayValue.AO_1_2;
                meterParams[3] = (short)DigitalDisplayValue.AO_1_3;

                // Same start as SetAO2, because this group is the first third of that block.
                string strRegisterAddress = "814";

                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // Count 4 matches the four-element array; changing one without the
                            // other would send a mismatched request.
                            res = GlobalClass.mdbs.SendFc16(strDeviceAddress, strRegisterAddress, 4, meterParams);
                            strMsg = GlobalClass.mdbs.modbusStatus;

                            if (!GlobalClass.mdbs.Close())
                            {
                                return false;
                            }
                            return res;
                        }

                        return false;
                    }
                }

                lock (GlobalClass.mdbsTcpIP)
                {
                    // The TCP request writes the same four registers starting at the same address.
                    res = GlobalClass.mdbsTcpIP.SendFc16(strIP, iPort, strDeviceAddress, strRegisterAddress, 4, meterParams);
                    strMsg = GlobalClass.mdbsTcpIP.modbusStatus;

                    return res;
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 设置AO2—2
        /// </summary>
        /// <param name="strIP">IP地址</param>
        /// <param name="iPort">网口端口</param>
        /// <param name="portName">串口名称</param>
        /// <param name="baudRate">波特率</param>
        /// <param name="databits">数据位</param>
        /// <param name="parity">校验 (N/E/O)</param>
        /// <param name="stopBits">停止位(0/1/1.5/2)</param>
        /// <param name="iWriteTimeOut">写命令超时时间</param>
        /// <param name="iReadTimeOut">读取返回数据超时时间</param>
        /// <param name="strDeviceAddress">设备地址</param>
        /// <param name="DigitalDisplayValue">数据内容</param>
        /// <param name="strMsg">提示信息</param>
        /// <returns>成功失败</returns>
        public static bool SetAO2_2(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            bool res = false;
            try
            {
                // The second AO channel's four values, which occupy indices 4–7 of the SetAO2
                // layout.
                var meterParams = new short[4];
                meterParams[0] = (short)DigitalDisplayValue.AO_2_0;
                meterParams[1] = (short)DigitalDisplayValue.AO_2_1;
                meterParams[2] = (short)DigitalDisplayValue.AO_2_2;
                meterParams[3] = (short)DigitalDisplayValue.AO_2_3;

                // 0x814 + 4 = 0x818, the first register after AO_1's group. Index 0 here
                // corresponds to index 4 in SetAO2, so AO_2_0 lands where the combined write puts
                // it.
                string strRegisterAddress = "818";

                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // Four registers are written, 0x818 through 0x81B.
                            res = GlobalClass.mdbs.SendFc16(strDeviceAddress, strRegisterAddress, 4, meterParams);
                            strMsg = GlobalClass.mdbs.modbusStatus;

                            if (!GlobalClass.mdbs.Close())
                            {
                                return false;
                            }
                            return res;
                        }

                        return false;
                    }
                }

                lock (GlobalClass.mdbsTcpIP)
                {
                    // Same block over TCP, under the TCP client's lock.
                    res = GlobalClass.mdbsTcpIP.SendFc16(strIP, iPort, strDeviceAddress, strRegisterAddress, 4, meterParams);
                    strMsg = GlobalClass.mdbsTcpIP.modbusStatus;

                    return res;
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 设置AO2—3
        /// </summary>
        /// <param name="strIP">IP地址</param>
        /// <param name="iPort">网口端口</param>
        /// <param name="portName">串口名称</param>
        /// <param name="baudRate">波特率</param>
        /// <param name="databits">数据位</param>
        /// <param name="parity">校验 (N/E/O)</param>
        /// <param name="stopBits">停止位(0/1/1.5/2)</param>
        /// <param name="iWriteTimeOut">写命令超时时间</param>
        /// <param name="iReadTimeOut">读取返回数据超时时间</param>
        /// <param name="strDeviceAddress">设备地址</param>
        /// <param name="DigitalDisplayValue">数据内容</param>
        /// <param name="strMsg">提示信息</param>
        /// <returns>成功失败</returns>
        public static bool SetAO2_3(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            bool res = false;
            try
            {
                // The third AO channel's four values, which occupy indices 8–11 of the SetAO2
                // layout.
                var meterParams = new short[4];
                meterParams[0] = (short)DigitalDisplayValue.AO_3_0;
                meterParams[1] = (short)DigitalDisplayValue.AO_3_1;
                meterParams[2] = (short)DigitalDisplayValue.AO_3_2;
                meterParams[3] = (short)DigitalDisplayValue.AO_3_3;

                // 0x818 + 4 = 0x81C. The hex digit C is what shows these start addresses are hex.
                // Four registers from here end at 0x81F.
                string strRegisterAddress = "81C";

                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // Count 4 here and in the TCP call must match the array length.
                            res = GlobalClass.mdbs.SendFc16(strDeviceAddress, strRegisterAddress, 4, meterParams);
                            strMsg = GlobalClass.mdbs.modbusStatus;

                            if (!GlobalClass.mdbs.Close())
                            {
                                return false;
                            }
                            return res;
                        }

                        return false;
                    }
                }

                lock (GlobalClass.mdbsTcpIP)
                {
                    res = GlobalClass.mdbsTcpIP.SendFc16(strIP, iPort, strDeviceAddress, strRegisterAddress, 4, meterParams);
                    strMsg = GlobalClass.mdbsTcpIP.modbusStatus;

                    return res;
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 设置数字开出
        /// </summary>
        /// <param name="strIP">IP地址</param>
        /// <param name="iPort">网口端口</param>
        /// <param name="portName">串口名称</param>
        /// <param name="baudRate">波特率</param>
        /// <param name="databits">数据位</param>
        /// <param name="parity">校验 (N/E/O)</param>
        /// <param name="stopBits">停止位(0/1/1.5/2)</param>
        /// <param name="iWriteTimeOut">写命令超时时间</param>
        /// <param name="iReadTimeOut">读取返回数据超时时间</param>
        /// <param name="strDeviceAddress">设备地址</param>
        /// <param name="DigitalDisplayValue">数据内容</param>
        /// <param name="strMsg">提示信息</param>
        /// <returns>成功失败</returns>
        public static bool SetDO(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // Writes eighteen DO values in one request starting at "820": all six fields of DO_1,
            // DO_2 and DO_3.
            bool res = false;
            // The transport choice, the locking and the Close handling follow the same pattern as
            // the AO methods above. Only the array, the count and the start register differ.
            try
            {
                // The layout matches SetDO_1 and SetDO_2: six registers per output, in field
                // order. Position alone decides the register: index n goes to the nth register
                // after "820".
                var meterParams = new short[18];
                // Worked layout: DO_1_0 to DO_1_5 fill 0x820–0x825, DO_2_x fill 0x826–0x82B, and
                // DO_3_x fill 0x82C–0x831.
                meterParams[0] = (short)DigitalDisplayValue.DO_1_0;
                meterParams[1] = (short)DigitalDisplayValue.DO_1_1;
                meterParams[2] = (short)DigitalDisplayValue.DO_1_2;
                meterParams[3] = (short)DigitalDisplayValue.DO_1_3;
                meterParams[4] = (short)DigitalDisplayValue.DO_1_4;
                meterParams[5] = (short)DigitalDisplayValue.DO_1_5;
                meterParams[6] = (short)DigitalDisplayValue.DO_2_0;
                meterParams[7] = (short)DigitalDisplayValue.DO_2_1;
                meterParams[8] = (short)DigitalDisplayValue.DO_2_2;
                meterParams[9] = (short)DigitalDisplayValue.DO_2_3;
                meterParams[10] = (short)DigitalDisplayValue.DO_2_4;
                meterParams[11] = (short)DigitalDisplayValue.DO_2_5;
                meterParams[12] = (short)DigitalDisplayValue.DO_3_0;
                meterParams[13] = (short)DigitalDisplayValue.DO_3_1;
                meterParams[14] = (short)DigitalDisplayValue.DO_3_2;
                meterParams[15] = (short)DigitalDisplayValue.DO_3_3;
                meterParams[16] = (short)DigitalDisplayValue.DO_3_4;
                meterParams[17] = (short)DigitalDisplayValue.DO_3_5;

                // Same start register as SetDO_1, SetDO_1_1, SetDO_1_2 and SetDO_1_3, so each of
                // those methods rewrites a subset of this block.
                string strRegisterAddress = "820";

                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // 18 must stay equal to meterParams.Length. Eighteen registers from
                            // 0x820 end at 0x831.
                            res = GlobalClass.mdbs.SendFc16(strDeviceAddress, strRegisterAddress, 18, meterParams);
                            // Only this one status is stored, because the whole block goes out in
                            // a single exchange.
                            strMsg = GlobalClass.mdbs.modbusStatus;

                            // Close failing makes the call return false after the registers may
                            // already have been written.
                            if (!GlobalClass.mdbs.Close())
                            {
                                return false;
                            }
                            return res;
                        }

                        // Reached only when the port could not be opened; nothing was sent.
                        return false;
                    }
                }

                lock (GlobalClass.mdbsTcpIP)
                {
                    // SetDO_1 and SetDO_2 split each channel into a five-register request and a
                    // one-register request. This path sends all eighteen values in one request.
                    res = GlobalClass.mdbsTcpIP.SendFc16(strIP, iPort, strDeviceAddress, strRegisterAddress, 18, meterParams);
                    strMsg = GlobalClass.mdbsTcpIP.modbusStatus;

                    return res;
                }
            }
            catch (System.Exception ex)
            {
                // Exceptions propagate to the caller here as in the other methods. A caller that
                // only checks the bool result does not see them.
                throw ex;
            }
        }

        /// <summary>
        /// 设置数字开出_1
        /// </summary>
        /// <param name="strIP">IP地址</param>
        /// <param name="iPort">网口端口</param>
        /// <param name="portName">串口名称</param>
        /// <param name="baudRate">波特率</param>
        /// <param name="databits">数据位</param>
        /// <param name="parity">校验 (N/E/O)</param>
        /// <param name="stopBits">停止位(0/1/1.5/2)</param>
        /// <param name="iWriteTimeOut">写命令超时时间</param>
        /// <param name="iReadTimeOut">读取返回数据超时时间</param>
        /// <param name="strDeviceAddress">设备地址</param>
        /// <param name="DigitalDisplayValue">数据内容</param>
        /// <param name="strMsg">提示信息</param>
        /// <returns>成功失败</returns>
        public static bool SetDO_1(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            bool res = false;
            try
            {
                // The first five DO_1 values go in one request. DO_1_5, the sixth value of the
                // channel, follows in a separate request below.
                var meterParams = new short[5];
                meterParams[0] = (short)DigitalDisplayValue.DO_1_0;
                meterParams[1] = (short)DigitalDisplayValue.DO_1_1;
                meterParams[2] = (short)DigitalDisplayValue.DO_1_2;
                meterParams[3] = (short)DigitalDisplayValue.DO_1_3;
                meterParams[4] = (short)DigitalDisplayValue.DO_1_4;

                // The DO_1 group starts here and spans six registers, as SetDO shows.
                string strRegisterAddress = "820";

                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // Writes registers 0x820 through 0x824.
                            res = GlobalClass.mdbs.SendFc16(strDeviceAddress, strRegisterAddress, 5, meterParams);
                            strMsg = GlobalClass.mdbs.modbusStatus;

                            // The second write runs only after a successful first one, so a failed
                            // first request never leaves DO_1_5 written on its own. If the first
                            // succeeds and the second fails, the first five registers stay written
                            // and the method returns false.
                            if (res)
                            {
                                // meterParams is replaced by a one-element array, and the count of
                                // 1 in the send that follows must match it.
                                meterParams = new short[1];
                                meterParams[0] = (short)DigitalDisplayValue.DO_1_5;
                                // 0x820 + 5 = 0x825, the register just after the five already
                                // written. Together the two requests cover the same six registers
                                // as indices 0–5 of SetDO.
                                string strRegisterAddress1 = "825";
                                res = GlobalClass.mdbs.SendFc16(strDeviceAddress, strRegisterAddress1, 1, meterParams);
                                // strMsg is overwritten with the second send's status. After a
                                // successful first write, the caller sees only the last exchange's
                                // message.
                                strMsg = GlobalClass.mdbs.modbusStatus;

                                // Both requests ran inside one Open/Close pair and one lock, so no
                                // other caller of GlobalClass.mdbs can interleave a write between
                                // them.
                                if (!GlobalClass.mdbs.Close())
                                {
                                    return false;
                                }
                                return res;
                            }
                            else
                            {
                                // The first write failed. The port is still closed before
                                // returning, and strMsg keeps the first send's status.
                                if (!GlobalClass.mdbs.Close())
                                {
                                    return false;
                                }
                            }
                            // Reached only when the first write failed and Close then succeeded,
                            // so this returns false.
                            return res;
                        }

                        return false;
                    }
                }

                lock (GlobalClass.mdbsTcpIP)
                {
                    // The TCP path mirrors the serial sequence. Both sends happen under one lock
                    // on the TCP client, and the second depends on the first.
                    res = GlobalClass.mdbsTcpIP.SendFc16(strIP, iPort, strDeviceAddress, strRegisterAddress, 5, meterParams);
                    strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                    if (res)
                    {
                        meterParams = new short[1];
                        meterParams[0] = (short)DigitalDisplayValue.DO_1_5;
                        string strRegisterAddress1 = "825";
                        // Same single register 0x825 and value DO_1_5 as the serial branch.
                        res = GlobalClass.mdbsTcpIP.SendFc16(strIP, iPort, strDeviceAddress, strRegisterAddress1, 1, meterParams);
                        strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                        // res now holds only the second send's result, which is reached only after
                        // the first succeeded.
                        return res;
                    }
                    else
                    {
                        return res;
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 设置数字开出_1—1
        /// </summary>
        /// <param name="strIP">IP地址</param>
        /// <param name="iPort">网口端口</param>
        /// <param name="portName">串口名称</param>
        /// <param name="baudRate">波特率</param>
        /// <param name="databits">数据位</param>
        /// <param name="parity">校验 (N/E/O)</param>
        /// <param name="stopBits">停止位(0/1/1.5/2)</param>
        /// <param name="iWriteTimeOut">写命令超时时间</param>
        /// <param name="iReadTimeOut">读取返回数据超时时间</param>
        /// <param name="strDeviceAddress">设备地址</param>
        /// <param name="DigitalDisplayValue">数据内容</param>
        /// <param name="strMsg">提示信息</param>
        /// <returns>成功失败</returns>
        public static bool SetDO_1_1(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            bool res = false;
            try
            {
                // The first four DO_1 values only. DO_1_4 and DO_1_5 are not part of this request.
                var meterParams = new short[4];
                meterParams[0] = (short)DigitalDisplayValue.DO_1_0;
                meterParams[1] = (short)DigitalDisplayValue.DO_1_1;
                meterParams[2] = (short)DigitalDisplayValue.DO_1_2;
                meterParams[3] = (short)DigitalDisplayValue.DO_1_3;

                // Start of the DO_1 group, shared with SetDO and SetDO_1.
                string strRegisterAddress = "820";

                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // Writes registers 0x820 through 0x823 in one request.
                            res = GlobalClass.mdbs.SendFc16(strDeviceAddress, strRegisterAddress, 4, meterParams);
                            strMsg = GlobalClass.mdbs.modbusStatus;

                            if (!GlobalClass.mdbs.Close())
                            {
                                return false;
                            }
                            return res;
                        }

                        return false;
                    }
                }

                lock (GlobalClass.mdbsTcpIP)
                {
                    // Same four registers over TCP.
                    res = GlobalClass.mdbsTcpIP.SendFc16(strIP, iPort, strDeviceAddress, strRegisterAddress, 4, meterParams);
                    strMsg = GlobalClass.mdbsTcpIP.modbusStatus;

                    return res;
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 设置数字开出_1—2
        /// </summary>
        /// <param name="strIP">IP地址</param>
        /// <param name="iPort">网口端口</param>
        /// <param name="portName">串口名称</param>
        /// <param name="baudRate">波特率</param>
        /// <param name="databits">数据位</param>
        /// <param name="parity">校验 (N/E/O)</param>
        /// <param name="stopBits">停止位(0/1/1.5/2)</param>
        /// <param name="iWriteTimeOut">写命令超时时间</param>
        /// <param name="iReadTimeOut">读取返回数据超时时间</param>
        /// <param name="strDeviceAddress">设备地址</param>
        /// <param name="DigitalDisplayValue">数据内容</param>
        /// <param name="strMsg">提示信息</param>
        /// <returns>成功失败</returns>
        public static bool SetDO_1_2(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            bool res = false;
            try
            {
                // A single value, DO_1_0, written into the first register of the DO_1 group.
                var meterParams = new short[1];
                meterParams[0] = (short)DigitalDisplayValue.DO_1_0;

                string strRegisterAddress = "820";

                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // Count 1 still uses function 16, the same client call as the block
                            // writes, with a one-register payload.
                            res = GlobalClass.mdbs.SendFc16(strDeviceAddress, strRegisterAddress, 1, meterParams);
                            strMsg = GlobalClass.mdbs.modbusStatus;

                            if (!GlobalClass.mdbs.Close())
                            {
                                return false;
                            }
                            return res;
                        }

                        return false;
                    }
                }

                lock (GlobalClass.mdbsTcpIP)
                {
                    // The TCP path sends the same one-register request.
                    res = GlobalClass.mdbsTcpIP.SendFc16(strIP, iPort, strDeviceAddress, strRegisterAddress, 1, meterParams);
                    strMsg = GlobalClass.mdbsTcpIP.modbusStatus;

                    return res;
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 设置数字开出_1—3
        /// </summary>
        /// <param name="strIP">IP地址</param>
        /// <param name="iPort">网口端口</param>
        /// <param name="portName">串口名称</param>
        /// <param name="baudRate">波特率</param>
        /// <param name="databits">数据位</param>
        /// <param name="parity">校验 (N/E/O)</param>
        /// <param name="stopBits">停止位(0/1/1.5/2)</param>
        /// <param name="iWriteTimeOut">写命令超时时间</param>
        /// <param name="iReadTimeOut">读取返回数据超时时间</param>
        /// <param name="strDeviceAddress">设备地址</param>
        /// <param name="DigitalDisplayValue">数据内容</param>
        /// <param name="strMsg">提示信息</param>
        /// <returns>成功失败</returns>
        public static bool SetDO_1_3(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            bool res = false;
            try
            {
                // The first request writes DO_1_0 at 0x820, and a second request writes DO_1_1 at
                // 0x821. Together they cover indices 0 and 1 of SetDO_1, sent as two separate
                // requests.
                var meterParams = new short[1];
                meterParams[0] = (short)DigitalDisplayValue.DO_1_0;

                string strRegisterAddress = "820";

                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            res = GlobalClass.mdbs.SendFc16(strDeviceAddress, strRegisterAddress, 1, meterParams);
                            strMsg = GlobalClass.mdbs.modbusStatus;

                            // DO_1_1 is sent only if DO_1_0 was accepted. A failure of the first
                            // request leaves 0x821 untouched.
                            if (res)
                            {
                                meterParams = new short[1];
                                meterParams[0] = (short)DigitalDisplayValue.DO_1_1;
                                // 0x820 + 1 = 0x821, the register right after DO_1_0.
                                string strRegisterAddress1 = "821";
                                res = GlobalClass.mdbs.SendFc16(strDeviceAddress, strRegisterAddress1, 1, meterParams);
                                // This replaces the first send's status, so on success strMsg
                                // describes the write to 0x821.
                                strMsg = GlobalClass.mdbs.modbusStatus;

                                if (!GlobalClass.mdbs.Close())
                                {
                                    return false;
                                }
                                return res;
                            }
                            else
                            {
                                // First send failed: the port is closed before returning false,
                                // and strMsg keeps the first send's status.
                                if (!GlobalClass.mdbs.Close())
                                {
                                    return false;
                                }
                            }
                            return res;
                        }
                        // Open failed, so neither register was written and strMsg was not
                        // assigned.
                        return false;
                    }
                }

                lock (GlobalClass.mdbsTcpIP)
                {
                    // TCP sends the same pair in the same order while holding the TCP client's
                    // lock for both.
                    res = GlobalClass.mdbsTcpIP.SendFc16(strIP, iPort, strDeviceAddress, strRegisterAddress, 1, meterParams);
                    strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                    if (res)
                    {
                        meterParams = new short[1];
                        meterParams[0] = (short)DigitalDisplayValue.DO_1_1;
                        string strRegisterAddress1 = "821";
                        // Writes DO_1_1 to 0x821 over TCP, which happens only when the send of
                        // DO_1_0 succeeded.
                        res = GlobalClass.mdbsTcpIP.SendFc16(strIP, iPort, strDeviceAddress, strRegisterAddress1, 1, meterParams);
                        strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                        return res;
                    }
                    else
                    {
                        return res;
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 设置数字开出_2
        /// </summary>
        /// <param name="strIP">IP地址</param>
        /// <param name="iPort">网口端口</param>
        /// <param name="portName">串口名称</param>
        /// <param name="baudRate">波特率</param>
        /// <param name="databits">数据位</param>
        /// <param name="parity">校验 (N/E/O)</param>
        /// <param name="stopBits">停止位(0/1/1.5/2)</param>
        /// <param name="iWriteTimeOut">写命令超时时间</param>
        /// <param name="iReadTimeOut">读取返回数据超时时间</param>
        /// <param name="strDeviceAddress">设备地址</param>
        /// <param name="DigitalDisplayValue">数据内容</param>
        /// <param name="strMsg">提示信息</param>
        /// <returns>成功失败</returns>
        public static bool SetDO_2(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            bool res = false;
            try
            {
                // Values DO_2_0 through DO_2_4 go in the first request, and DO_2_5 follows in a
                // second one.
                var meterParams = new short[5];
                meterParams[0] = (short)DigitalDisplayValue.DO_2_0;
                meterParams[1] = (short)DigitalDisplayValue.DO_2_1;
                meterParams[2] = (short)DigitalDisplayValue.DO_2_2;
                meterParams[3] = (short)DigitalDisplayValue.DO_2_3;
                meterParams[4] = (short)DigitalDisplayValue.DO_2_4;

                // 0x820 + 6 = 0x826, so the DO_2 group starts right after DO_1's six registers,
                // matching index 6 of SetDO.
                string strRegisterAddress = "826";

                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // Writes registers 0x826 through 0x82A.
                            res = GlobalClass.mdbs.SendFc16(strDeviceAddress, strRegisterAddress, 5, meterParams);
                            strMsg = GlobalClass.mdbs.modbusStatus;

                            // As in SetDO_1, DO_2_5 is written only after the first five were
                            // accepted. A second failure leaves those five written and returns
                            // false.
                            if (res)
                            {
                                meterParams = new short[1];
                                meterParams[0] = (short)DigitalDisplayValue.DO_2_5;
                                // 0x826 + 5 = 0x82B, the sixth and last register of the DO_2 group
                                // and index 11 of SetDO.
                                string strRegisterAddress1 = "82B";
                                res = GlobalClass.mdbs.SendFc16(strDeviceAddress, strRegisterAddress1, 1, meterParams);
                                // strMsg now describes the single-register write to 0x82B.
                                strMsg = GlobalClass.mdbs.modbusStatus;

                                if (!GlobalClass.mdbs.Close())
                                {
                                    return false;
                                }
                                return res;
                            }
                            else
                            {
                                // First send failed: close the port, return false and keep the
                                // first send's status in strMsg.
                                if (!GlobalClass.mdbs.Close())
                                {
                                    return false;
                                }
                            }
                            // Reached only after a failed first send and a successful Close, so
                            // this returns false.
                            return res;
                        }

                        return false;
                    }
                }

                lock (GlobalClass.mdbsTcpIP)
                {
                    // The TCP path uses the same five-then-one order under one lock on the TCP
                    // client.
                    res = GlobalClass.mdbsTcpIP.SendFc16(strIP, iPort, strDeviceAddress, strRegisterAddress, 5, meterParams);
                    strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                    if (res)
                    {
                        meterParams = new short[1];
                        meterParams[0] = (short)DigitalDisplayValue.DO_2_5;
                        string strRegisterAddress1 = "82B";
                        // Same register 0x82B and value DO_2_5 as the serial branch.
                        res = GlobalClass.mdbsTcpIP.SendFc16(strIP, iPort, strDeviceAddress, strRegisterAddress1, 1, meterParams);
                        strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                        return res;
                    }
                    else
                    {
                        return res;
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 设置数字开出_2—1
        /// </summary>
        /// <param name="strIP">IP地址</param>
        /// <param name="iPort">网口端口</param>
        /// <param name="portName">串口名称</param>
        /// <param name="baudRate">波特率</param>
        /// <param name="databits">数据位</param>
        /// <param name="parity">校验 (N/E/O)</param>
        /// <param name="stopBits">停止位(0/1/1.5/2)</param>
        /// <param name="iWriteTimeOut">写命令超时时间</param>
        /// <param name="iReadTimeOut">读取返回数据超时时间</param>
        /// <param name="strDeviceAddress">设备地址</param>
        /// <param name="DigitalDisplayValue">数据内容</param>
        /// <param name="strMsg">提示信息</param>
        /// <returns>成功失败</returns>
        public static bool SetDO_2_1(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            bool res = false;
            try
            {
                // The first four DO_2 values only. DO_2_4 and DO_2_5 are not sent.
                var meterParams = new short[4];
                meterParams[0] = (short)DigitalDisplayValue.DO_2_0;
                meterParams[1] = (short)DigitalDisplayValue.DO_2_1;
                meterParams[2] = (short)DigitalDisplayValue.DO_2_2;
                meterParams[3] = (short)DigitalDisplayValue.DO_2_3;

                // Start of the DO_2 group, as in SetDO_2.
                string strRegisterAddress = "826";

                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // Writes registers 0x826 through 0x829.
                            res = GlobalClass.mdbs.SendFc16(strDeviceAddress, strRegisterAddress, 4, meterParams);
                            strMsg = GlobalClass.mdbs.modbusStatus;

                            if (!GlobalClass.mdbs.Close())
                            {
                                return false;
                            }
                            return res;
                        }

                        return false;
                    }
                }

                lock (GlobalClass.mdbsTcpIP)
                {
                    // Same four registers over TCP.
                    res = GlobalClass.mdbsTcpIP.SendFc16(strIP, iPort, strDeviceAddress, strRegisterAddress, 4, meterParams);
                    strMsg = GlobalClass.mdbsTcpIP.modbusStatus;

                    return res;
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 设置数字开出_2—2
        /// </summary>
        /// <param name="strIP">IP地址</param>
        /// <param name="iPort">网口端口</param>
        /// <param name="portName">串口名称</param>
        /// <param name="baudRate">波特率</param>
        /// <param name="databits">数据位</param>
        /// <param name="parity">校验 (N/E/O)</param>
        /// <param name="stopBits">停止位(0/1/1.5/2)</param>
        /// <param name="iWriteTimeOut">写命令超时时间</param>
        /// <param name="iReadTimeOut">读取返回数据超时时间</param>
        /// <param name="strDeviceAddress">设备地址</param>
        /// <param name="DigitalDisplayValue">数据内容</param>
        /// <param name="strMsg">提示信息</param>
        /// <returns>成功失败</returns>
        public static bool SetDO_2_2(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            bool res = false;
            try
            {
                // A single value, DO_2_0, written into the first register of the DO_2 group.
                var meterParams = new short[1];
                meterParams[0] = (short)DigitalDisplayValue.DO_2_0;

                string strRegisterAddress = "826";

                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // One register, 0x826, in a single function-16 request.
                            res = GlobalClass.mdbs.SendFc16(strDeviceAddress, strRegisterAddress, 1, meterParams);
                            strMsg = GlobalClass.mdbs.modbusStatus;

                            if (!GlobalClass.mdbs.Close())
                            {
                                return false;
                            }
                            return res;
                        }

                        return false;
                    }
                }

                lock (GlobalClass.mdbsTcpIP)
                {
                    // The same one-register request over TCP.
                    res = GlobalClass.mdbsTcpIP.SendFc16(strIP, iPort, strDeviceAddress, strRegisterAddress, 1, meterParams);
                    strMsg = GlobalClass.mdbsTcpIP.modbusStatus;

                    return res;
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 设置数字开出_2—3
        /// </summary>
        /// <param name="strIP">IP地址</param>
        /// <param name="iPort">网口端口</param>
        /// <param name="portName">串口名称</param>
        /// <param name="baudRate">波特率</param>
        /// <param name="databits">数据位</param>
        /// <param name="parity">校验 (N/E/O)</param>
        /// <param name="stopBits">停止位(0/1/1.5/2)</param>
        /// <param name="iWriteTimeOut">写命令超时时间</param>
        /// <param name="iReadTimeOut">读取返回数据超时时间</param>
        /// <param name="strDeviceAddress">设备地址</param>
        /// <param name="DigitalDisplayValue">数据内容</param>
        /// <param name="strMsg">提示信息</param>
        /// <returns>成功失败</returns>
        public static bool SetDO_2_3(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            bool res = false;
            try
            {
                // The first request writes DO_2_0 at 0x826 and the second writes DO_2_1 at 0x827,
                // mirroring SetDO_1_3 one group higher.
                var meterParams = new short[1];
                meterParams[0] = (short)DigitalDisplayValue.DO_2_0;

                string strRegisterAddress = "826";

                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            res = GlobalClass.mdbs.SendFc16(strDeviceAddress, strRegisterAddress, 1, meterParams);
                            strMsg = GlobalClass.mdbs.modbusStatus;

                            // DO_2_1 is sent only if DO_2_0 was accepted, so a failed first
                            // request never leaves 0x827 written alone.
                            if (res)
                            {
                                meterParams = new short[1];
                                meterParams[0] = (short)DigitalDisplayValue.DO_2_1;
                                // 0x826 + 1 = 0x827, the second register of the DO_2 group.
                                string strRegisterAddress1 = "827";
                                res = GlobalClass.mdbs.SendFc16(strDeviceAddress, strRegisterAddress1, 1, meterParams);
                                // strMsg is replaced by the status of this second send.
                                strMsg = GlobalClass.mdbs.modbusStatus;

                                if (!GlobalClass.mdbs.Close())
                                {
                                    return false;
                                }
                                return res;
                            }
                            else
                            {
                                // First send failed: the port is closed, and the method returns
                                // false unless Close itself also fails, which also yields false.
                                if (!GlobalClass.mdbs.Close())
                                {
                                    return false;
                                }
                            }
                            return res;
                        }
                        // Open failed, so nothing was written and strMsg keeps the caller's value.
                        return false;
                    }
                }

                lock (GlobalClass.mdbsTcpIP)
                {
                    // TCP writes DO_2_0 first, with the same start register and count as the
                    // serial path.
                    res = GlobalClass.mdbsTcpIP.SendFc16(strIP, iPort, strDeviceAddress, strRegisterAddress, 1, meterParams);
                    strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                    if (res)
                    {
                        meterParams = new short[1];
                        meterParams[0] = (short)DigitalDisplayValue.DO_2_1;
                        string strRegisterAddress1 = "827";
                        // Writes DO_2_1 to 0x827 over TCP, reached only after the first send
                        // succeeded.
                        res = GlobalClass.mdbsTcpIP.SendFc16(strIP, iPort, strDeviceAddress, strRegisterAddress1, 1, meterParams);
                        strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                        // res is the second send's result, because the first one already succeeded
                        // to get here.
                        return res;
                    }
                    else
                    {
                        return res;
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
    }
}
