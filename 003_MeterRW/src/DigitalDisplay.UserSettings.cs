/*
 * Reads settings registers from a digital display meter through the Modbus read request SendFc03
 * and copies the returned values into a caller-supplied settings object. Each method picks the
 * transport from strIP: an empty value means serial through the shared GlobalClass.mdbs, anything
 * else means TCP through GlobalClass.mdbsTcpIP. The method locks that shared object, sends one or
 * two read requests, and maps register values to fields only when every request succeeded. Several
 * readers come in pairs with the same register, count and mapping: one fills a
 * MeterDataStructure.Struct.DigitalDisplay passed by ref, the other a ClsDigitalDisplay. A failed
 * read returns false with status text in strMsg, and exceptions reach the caller.
 */
using System;
using System.IO.Ports;
using System.Threading;
using BaseData;
using static MeterDataStructure.Struct;
using MeterDataStructure;

namespace MeterRW
{
    /// <summary>
    /// 数显读取类。
    /// </summary>
    public partial class DigitalDisplay
    {
        /// <summary>
        /// 采用modbus协议读取数显拉C架设置信息状态。
        /// </summary>
        /// <param name="strIP">tcpip的ip地址</param>
        /// <param name="iPort">tcpip地址端口号</param>
        /// <param name="portName">端口名称</param>
        /// <param name="baudRate">波特率</param>
        /// <param name="databits">数据位</param>
        /// <param name="parity">校验</param>
        /// <param name="stopBits">停止位</param>
        /// <param name="iWriteTimeOut">发送超时</param>
        /// <param name="iReadTimeOut">接收超时</param>
        /// <param name="strDeviceAddress">设备地址</param>
        /// <param name="DigitalDisplayValue">获取的设置数据</param>
        /// <param name="strMsg">读取设置数据失败后返回失败信息</param>
        /// <returns></returns>
        public static bool GetUserSettingInfo2(string strIP, int iPort, string portName, int baudRate, int databits,
            string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress,
            ref MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // isOk starts false, so every path that does not end in a successful send returns
            // false and leaves DigitalDisplayValue untouched.
            bool isOk = false;
            try
            {
                // Buffer for the five registers requested below; its length also bounds the
                // mapping loop, so it has to agree with the count of 5 passed to SendFc03.
                short[] valueRec = new short[5];
                #region 打开端口
                // A null or empty strIP selects the serial transport. Any other string selects TCP
                // with iPort, and the serial parameters are then ignored.
                if (string.IsNullOrEmpty(strIP))
                {
                    // The lock serializes every caller sharing GlobalClass.mdbs, so one thread's
                    // Open, SendFc03 and Close sequence cannot interleave with another's on the
                    // same port object.
                    lock (GlobalClass.mdbs)
                    {
                        //打开端口       
                        GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                        //发送报文
                        if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "806", 5, ref valueRec))
                        {
                            // Only a successful read sets isOk, and strMsg keeps whatever the
                            // caller passed in.
                            isOk = true;
                        }
                        else
                        {
                            // On a failed read the serial transport's modbusStatus text goes back
                            // to the caller through strMsg.
                            strMsg = GlobalClass.mdbs.modbusStatus;
                        }
                        //关闭串口
                        GlobalClass.mdbs.Close();
                    }
                }
                else
                {
                    // TCP requests lock a different shared object, so a serial read and a TCP read
                    // can run at the same time, while two TCP reads cannot.
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        //发送报文
                        isOk = GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "806", 5, ref valueRec);
                        // Unlike the serial branch, strMsg is overwritten with the TCP status text
                        // whether the read succeeded or failed.
                        strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                    }
                }
                #endregion
                // Fields are written only after a successful read, so on failure the caller's
                // struct keeps its earlier values.
                if (isOk)
                {
                    // The loop and switch act as a position-to-field table: 0 is kLampShowOnOff,
                    // then U_One, U_One_Dot, I_One and I_One_Dot. For example, a reply {1, 220, 1,
                    // 5, 2} sets U_One = 220 and I_One_Dot = 2.
                    for (int j = 0; j < valueRec.Length; j++)
                    {
                        switch (j)
                        {
                            case 0:
                                DigitalDisplayValue.kLampShowOnOff = valueRec[j];
                                break;
                            case 1:
                                DigitalDisplayValue.U_One = valueRec[j];
                                break;
                            case 2:
                                DigitalDisplayValue.U_One_Dot = valueRec[j];
                                break;
                            case 3:
                                DigitalDisplayValue.I_One = valueRec[j];
                                break;
                            case 4:
                                DigitalDisplayValue.I_One_Dot = valueRec[j];
                                break;
                            default:
                                break;
                        }
                    }
                }
                // true means all five fields above were refreshed from the device in this call.
                return isOk;
            }
            catch (Exception ex)
            {
                // Exceptions from opening the port, sending or mapping reach the caller; they are
                // not turned into a false return.
                throw ex;
            }
        }

        /// <summary>
        /// 采用modbus协议读取数显拉C架设置信息状态。
        /// </summary>
        /// <param name="strIP">tcpip的ip地址</param>
        /// <param name="iPort">tcpip地址端口号</param>
        /// <param name="portName">端口名称</param>
        /// <param name="baudRate">波特率</param>
        /// <param name="databits">数据位</param>
        /// <param name="parity">校验</param>
        /// <param name="stopBits">停止位</param>
        /// <param name="iWriteTimeOut">发送超时</param>
        /// <param name="iReadTimeOut">接收超时</param>
        /// <param name="strDeviceAddress">设备地址</param>
        /// <param name="DigitalDisplayValue">获取的设置数据</param>
        /// <param name="strMsg">读取设置数据失败后返回失败信息</param>
        /// <returns></returns>
        public static bool GetUserSettingInfo2(string strIP, int iPort, string portName, int baudRate, int databits,
            string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress,
            ClsDigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // Same request and mapping as the struct overload, but the values are written to a
            // ClsDigitalDisplay argument that is not passed by ref.
            bool isOk = false;
            try
            {
                // Five registers, matching the count sent to the device and the five cases of the
                // switch below.
                short[] valueRec = new short[5];
                #region 打开端口
                // The transport is chosen from strIP as in the struct overload; iPort matters only
                // when strIP is non-empty.
                if (string.IsNullOrEmpty(strIP))
                {
                    // The port is opened and closed inside the lock, so each call runs its own
                    // open, read and close cycle on the shared serial object.
                    lock (GlobalClass.mdbs)
                    {
                        //打开端口       
                        GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                        //发送报文
                        if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "806", 5, ref valueRec))
                        {
                            // A successful serial read leaves strMsg as the caller supplied it.
                            isOk = true;
                        }
                        else
                        {
                            // The status text is copied only on failure, so a caller can tell the
                            // two outcomes apart by the return value, not by strMsg.
                            strMsg = GlobalClass.mdbs.modbusStatus;
                        }
                        //关闭串口
                        GlobalClass.mdbs.Close();
                    }
                }
                else
                {
                    // The TCP overload of SendFc03 takes the IP and port with each request, and no
                    // Open or Close is called on this path.
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        //发送报文
                        isOk = GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "806", 5, ref valueRec);
                        // strMsg is refreshed from the TCP status on success as well, so it may
                        // hold a non-error message when true is returned.
                        strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                    }
                }
                #endregion
                // Mapping happens only after a successful read; a failed read leaves the object's
                // fields as they were.
                if (isOk)
                {
                    // Index j picks the field: 0 lamp flag, 1 and 2 the U_One pair, 3 and 4 the
                    // I_One pair; valueRec[3] = 5 would set I_One = 5.
                    for (int j = 0; j < valueRec.Length; j++)
                    {
                        switch (j)
                        {
                            case 0:
                                DigitalDisplayValue.kLampShowOnOff = valueRec[j];
                                break;
                            case 1:
                                DigitalDisplayValue.U_One = valueRec[j];
                                break;
                            case 2:
                                DigitalDisplayValue.U_One_Dot = valueRec[j];
                                break;
                            case 3:
                                DigitalDisplayValue.I_One = valueRec[j];
                                break;
                            case 4:
                                DigitalDisplayValue.I_One_Dot = valueRec[j];
                                break;
                            default:
                                break;
                        }
                    }
                }
                // The result reports only whether the register read succeeded, not whether the
                // values are in any range.
                return isOk;
            }
            catch (Exception ex)
            {
                // Any exception propagates unchanged to the caller.
                throw ex;
            }
        }
        /// <summary>
        /// 采用modbus协议读取数显拉C架设置信息状态。
        /// </summary>
        /// <param name="strIP">tcpip的ip地址</param>
        /// <param name="iPort">tcpip地址端口号</param>
        /// <param name="portName">端口名称</param>
        /// <param name="baudRate">波特率</param>
        /// <param name="databits">数据位</param>
        /// <param name="parity">校验</param>
        /// <param name="stopBits">停止位</param>
        /// <param name="iWriteTimeOut">发送超时</param>
        /// <param name="iReadTimeOut">接收超时</param>
        /// <param name="strDeviceAddress">设备地址</param>
        /// <param name="DigitalDisplayValue">获取的设置数据</param>
        /// <param name="strMsg">读取设置数据失败后返回失败信息</param>
        /// <returns></returns>
        public static bool GetUserSettingInfo5(string strIP, int iPort, string portName, int baudRate, int databits,
            string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress,
            ref MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // Starts false so that a failed or missing reply reports false without touching
            // SamplingSpeed.
            bool isOk = false;
            try
            {
                // One-element buffer for the single register read; valueRec[0] is the only value
                // used.
                short[] valueRec = new short[1];
                #region 打开端口
                // Empty strIP selects the serial path and a non-empty strIP selects TCP, as in
                // every reader here.
                if (string.IsNullOrEmpty(strIP))
                {
                    // Holding the lock across Open, SendFc03 and Close keeps another thread from
                    // closing the shared port mid-request.
                    lock (GlobalClass.mdbs)
                    {
                        //打开端口       
                        GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                        //发送报文
                        if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "80B", 1, ref valueRec))
                        {
                            isOk = true;
                        }
                        else
                        {
                            // The serial status is reported only on failure.
                            strMsg = GlobalClass.mdbs.modbusStatus;
                        }
                        //关闭串口
                        GlobalClass.mdbs.Close();
                    }
                }
                else
                {
                    // The TCP object has its own lock, independent of the serial one.
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        //发送报文
                        isOk = GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "80B", 1, ref valueRec);
                        // The TCP status text is stored whatever the outcome.
                        strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                    }
                }
                #endregion
                if (isOk)
                {
                    // The register value is stored as SamplingSpeed, so a reply of 3 sets
                    // SamplingSpeed = 3. GetExpansionModule_Communication also writes
                    // SamplingSpeed from a different register, so the last reader called decides
                    // the stored value.
                    DigitalDisplayValue.SamplingSpeed = valueRec[0];
                }
                // true means SamplingSpeed now holds the device's value.
                return isOk;
            }
            catch (Exception ex)
            {
                // Exceptions reach the caller rather than becoming a false return.
                throw ex;
            }
        }
        /// <summary>
        /// 采用modbus协议读取数显拉C架设置信息状态。
        /// </summary>
        /// <param name="strIP">tcpip的ip地址</param>
        /// <param name="iPort">tcpip地址端口号</param>
        /// <param name="portName">端口名称</param>
        /// <param name="baudRate">波特率</param>
        /// <param name="databits">数据位</param>
        /// <param name="parity">校验</param>
        /// <param name="stopBits">停止位</param>
        /// <param name="iWriteTimeOut">发送超时</param>
        /// <param name="iReadTimeOut">接收超时</param>
        /// <param name="strDeviceAddress">设备地址</param>
        /// <param name="DigitalDisplayValue">获取的设置数据</param>
        /// <param name="strMsg">读取设置数据失败后返回失败信息</param>
        /// <returns></returns>
        public static bool GetUserSettingInfo5(string strIP, int iPort, string portName, int baudRate, int databits,
            string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress,
            ClsDigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // Same single-register read as the struct overload above, writing into a
            // ClsDigitalDisplay instead.
            bool isOk = false;
            try
            {
                // The single value read lands in valueRec[0].
                short[] valueRec = new short[1];
                #region 打开端口
                // Serial when strIP is null or empty, TCP otherwise.
                if (string.IsNullOrEmpty(strIP))
                {
                    // Serial access is serialized on GlobalClass.mdbs, and the port is closed
                    // again before the lock is released.
                    lock (GlobalClass.mdbs)
                    {
                        //打开端口       
                        GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                        //发送报文
                        if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "80B", 1, ref valueRec))
                        {
                            isOk = true;
                        }
                        else
                        {
                            strMsg = GlobalClass.mdbs.modbusStatus;
                        }
                        //关闭串口
                        GlobalClass.mdbs.Close();
                    }
                }
                else
                {
                    // TCP reads take the IP and port per request, with no separate open or close.
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        //发送报文
                        isOk = GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "80B", 1, ref valueRec);
                        // strMsg receives the TCP status on success and failure alike.
                        strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                    }
                }
                #endregion
                if (isOk)
                {
                    // SamplingSpeed is overwritten only on success.
                    // GetExpansionModule_Communication can later overwrite it with bits decoded
                    // from another register.
                    DigitalDisplayValue.SamplingSpeed = valueRec[0];
                }
                return isOk;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 采用modbus协议读取数显拉C架设置信息状态。
        /// </summary>
        /// <param name="strIP">tcpip的ip地址</param>
        /// <param name="iPort">tcpip地址端口号</param>
        /// <param name="portName">端口名称</param>
        /// <param name="baudRate">波特率</param>
        /// <param name="databits">数据位</param>
        /// <param name="parity">校验</param>
        /// <param name="stopBits">停止位</param>
        /// <param name="iWriteTimeOut">发送超时</param>
        /// <param name="iReadTimeOut">接收超时</param>
        /// <param name="strDeviceAddress">设备地址</param>
        /// <param name="DigitalDisplayValue">获取的设置数据</param>
        /// <param name="strMsg">读取设置数据失败后返回失败信息</param>
        /// <returns></returns>
        public static bool GetUserSettingInfo6(string strIP, int iPort, string portName, int baudRate, int databits,
            string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress,
            ref MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // False until the one-register read succeeds.
            bool isOk = false;
            try
            {
                // Room for exactly one register; the count passed to SendFc03 is also 1.
                short[] valueRec = new short[1];
                #region 打开端口
                // The choice of serial or TCP follows strIP, as in the other readers.
                if (string.IsNullOrEmpty(strIP))
                {
                    // The open, read and close sequence runs under the shared serial lock, so
                    // concurrent callers wait their turn.
                    lock (GlobalClass.mdbs)
                    {
                        //打开端口       
                        GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                        //发送报文
                        if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "80C", 1, ref valueRec))
                        {
                            isOk = true;
                        }
                        else
                        {
                            // Only a failed serial read writes strMsg.
                            strMsg = GlobalClass.mdbs.modbusStatus;
                        }
                        //关闭串口
                        GlobalClass.mdbs.Close();
                    }
                }
                else
                {
                    // The TCP branch locks its own shared object and passes strIP and iPort with
                    // the request.
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        //发送报文
                        isOk = GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "80C", 1, ref valueRec);
                        strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                    }
                }
                #endregion
                if (isOk)
                {
                    // The single register value becomes CommunicationType; a reply of 1 sets
                    // CommunicationType = 1.
                    DigitalDisplayValue.CommunicationType = valueRec[0];
                }
                // true means CommunicationType reflects the device.
                return isOk;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 采用modbus协议读取数显拉C架设置信息状态。
        /// </summary>
        /// <param name="strIP">tcpip的ip地址</param>
        /// <param name="iPort">tcpip地址端口号</param>
        /// <param name="portName">端口名称</param>
        /// <param name="baudRate">波特率</param>
        /// <param name="databits">数据位</param>
        /// <param name="parity">校验</param>
        /// <param name="stopBits">停止位</param>
        /// <param name="iWriteTimeOut">发送超时</param>
        /// <param name="iReadTimeOut">接收超时</param>
        /// <param name="strDeviceAddress">设备地址</param>
        /// <param name="DigitalDisplayValue">获取的设置数据</param>
        /// <param name="strMsg">读取设置数据失败后返回失败信息</param>
        /// <returns></returns>
        public static bool GetUserSettingInfo6(string strIP, int iPort, string portName, int baudRate, int databits,
            string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress,
            ClsDigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // Same read and mapping as the struct overload, targeting a ClsDigitalDisplay.
            bool isOk = false;
            try
            {
                // One-register buffer; only index 0 is read back.
                short[] valueRec = new short[1];
                #region 打开端口
                if (string.IsNullOrEmpty(strIP))
                {
                    // Each serial call opens and closes the port while holding the lock on
                    // GlobalClass.mdbs.
                    lock (GlobalClass.mdbs)
                    {
                        //打开端口       
                        GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                        //发送报文
                        if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "80C", 1, ref valueRec))
                        {
                            isOk = true;
                        }
                        else
                        {
                            // On failure the serial status text is returned in strMsg.
                            strMsg = GlobalClass.mdbs.modbusStatus;
                        }
                        //关闭串口
                        GlobalClass.mdbs.Close();
                    }
                }
                else
                {
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        //发送报文
                        isOk = GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "80C", 1, ref valueRec);
                        // The TCP status is copied into strMsg even after a successful read.
                        strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                    }
                }
                #endregion
                if (isOk)
                {
                    // CommunicationType is assigned only when the read succeeded.
                    DigitalDisplayValue.CommunicationType = valueRec[0];
                }
                return isOk;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 采用modbus协议读取AO1——AO3设置信息。
        /// </summary>
        /// <param name="strIP">tcpip的ip地址</param>
        /// <param name="iPort">tcpip地址端口号</param>
        /// <param name="portName">端口名称</param>
        /// <param name="baudRate">波特率</param>
        /// <param name="databits">数据位</param>
        /// <param name="parity">校验</param>
        /// <param name="stopBits">停止位</param>
        /// <param name="iWriteTimeOut">发送超时</param>
        /// <param name="iReadTimeOut">接收超时</param>
        /// <param name="strDeviceAddress">设备地址</param>
        /// <param name="DigitalDisplayValue">获取的设置数据</param>
        /// <param name="strMsg">读取设置数据失败后返回失败信息</param>
        /// <returns></returns>
        public static bool GetUserSettingInfo3(string strIP, int iPort, string portName, int baudRate, int databits,
            string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress,
            ref MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // Stays false unless the 12-register read succeeds.
            bool isOk = false;
            try
            {
                // Twelve registers hold three AO groups of four values each.
                short[] valueRec = new short[12];
                #region 打开端口
                // Serial or TCP is selected by whether strIP is empty.
                if (string.IsNullOrEmpty(strIP))
                {
                    // The lock keeps the serial open, read and close sequence atomic with respect
                    // to other callers of GlobalClass.mdbs.
                    lock (GlobalClass.mdbs)
                    {
                        //打开端口       
                        GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                        //发送报文
                        if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "814", 12, ref valueRec))
                        {
                            isOk = true;
                        }
                        else
                        {
                            // Serial failure status is passed back through strMsg.
                            strMsg = GlobalClass.mdbs.modbusStatus;
                        }
                        //关闭串口
                        GlobalClass.mdbs.Close();
                    }
                }
                else
                {
                    // The TCP branch needs no open or close here; SendFc03 is given the IP and
                    // port directly.
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        //发送报文
                        isOk = GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "814", 12, ref valueRec);
                        // strMsg carries the TCP status whether or not the read succeeded.
                        strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                    }
                }
                #endregion
                if (isOk)
                {
                    // Register index maps to AO group and slot as index = 4 × (group − 1) + slot,
                    // so valueRec[6] is AO_2_2 and valueRec[9] is AO_3_1.
                    for (int j = 0; j < valueRec.Length; j++)
                    {
                        switch (j)
                        {
                            case 0:
                                // The cases index valueRec with constants equal to j, so the
                                // result is the same as indexing with j.
                                DigitalDisplayValue.AO_1_0 = valueRec[0];
                                break;
                            case 1:
                                DigitalDisplayValue.AO_1_1 = valueRec[1];
                                break;
                            case 2:
                                DigitalDisplayValue.AO_1_2 = valueRec[2];
                                break;
                            case 3:
                                DigitalDisplayValue.AO_1_3 = valueRec[3];
                                break;
                            case 4:
                                DigitalDisplayValue.AO_2_0 = valueRec[4];
                                break;
                            case 5:
                                DigitalDisplayValue.AO_2_1 = valueRec[5];
                                break;
                            case 6:
                                DigitalDisplayValue.AO_2_2 = valueRec[6];
                                break;
                            case 7:
                                DigitalDisplayValue.AO_2_3 = valueRec[7];
                                break;
                            case 8:
                                DigitalDisplayValue.AO_3_0 = valueRec[8];
                                break;
                            case 9:
                                DigitalDisplayValue.AO_3_1 = valueRec[9];
                                break;
                            case 10:
                                DigitalDisplayValue.AO_3_2 = valueRec[10];
                                break;
                            case 11:
                                DigitalDisplayValue.AO_3_3 = valueRec[11];
                                break;
                            default:
                                break;
                        }
                    }
                }
                // true means all twelve AO fields were refreshed.
                return isOk;
            }
            catch (Exception ex)
            {
                // Exceptions are passed on to the caller.
                throw ex;
            }
        }
        /// <summary>
        /// 采用modbus协议读取DO1——DO3设置信息。
        /// </summary>
        /// <param name="strIP">tcpip的ip地址</param>
        /// <param name="iPort">tcpip地址端口号</param>
        /// <param name="portName">端口名称</param>
        /// <param name="baudRate">波特率</param>
        /// <param name="databits">数据位</param>
        /// <param name="parity">校验</param>
        /// <param name="stopBits">停止位</param>
        /// <param name="iWriteTimeOut">发送超时</param>
        /// <param name="iReadTimeOut">接收超时</param>
        /// <param name="strDeviceAddress">设备地址</param>
        /// <param name="DigitalDisplayValue">获取的设置数据</param>
        /// <param name="strMsg">读取设置数据失败后返回失败信息</param>
        /// <returns></returns>
        public static bool GetUserSettingInfo4(string strIP, int iPort, string portName, int baudRate, int databits,
            string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress,
            ref MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // Becomes true only when both of the two reads below succeed.
            bool isOk = false;
            try
            {
                // valueRec receives the merged 19 values; valueRec1 and valueRec2 receive the two
                // separate reads of 10 and 9 registers.
                short[] valueRec = new short[19];
                short[] valueRec1 = new short[10];
                short[] valueRec2 = new short[9];
                #region 打开端口
                // Serial when strIP is empty; both requests then go over the same opened port.
                if (string.IsNullOrEmpty(strIP))
                {
                    // Both requests and the close happen under one lock, so no other caller can
                    // use the port between the two reads.
                    lock (GlobalClass.mdbs)
                    {
                        //打开端口       
                        GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                        //发送报文
                        if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "820", 10, ref valueRec1))
                        {
                            // The two requests are sent back to back with a 111 ms gap between
                            // them.
                            Thread.Sleep(111);
                            // The second read runs only if the first succeeded, so strMsg reports
                            // whichever request failed first.
                            if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "82A", 9, ref valueRec2))
                            {
                                isOk = true;
                            }
                            else
                            {
                                // Status of the second request when the first one succeeded.
                                strMsg = GlobalClass.mdbs.modbusStatus;
                            }
                        }
                        else
                        {
                            // Status of the first request; the second is then never sent.
                            strMsg = GlobalClass.mdbs.modbusStatus;
                        }
                        //关闭串口
                        GlobalClass.mdbs.Close();
                    }
                }
                else
                {
                    // The TCP branch repeats the same two-step sequence under its own lock.
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        //发送报文
                        if (GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "820", 10, ref valueRec1))
                        {
                            // Same 111 ms gap between the two TCP requests as on the serial path.
                            Thread.Sleep(111);
                            if (GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "82A", 9, ref valueRec2))
                            {
                                isOk = true;
                            }
                            else
                            {
                                // Only failures write strMsg on this TCP path, unlike most of the
                                // single-read TCP branches here.
                                strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            }
                        }
                        else
                        {
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                        }
                    }
                }
                #endregion
                if (isOk)
                {
                    // Merged positions 0 to 9 come straight from the first read.
                    for (int j = 0; j < 10; j++)
                    {
                        valueRec[j] = valueRec1[j];
                    }
                    // Positions 10 to 18 come from the second read shifted by 10, so valueRec[12]
                    // = valueRec2[2].
                    for (int j = 10; j < 19; j++)
                    {
                        valueRec[j] = valueRec2[j-10];
                    }
                    // Merged index maps to DO group and slot as index = 6 × (group − 1) + slot, so
                    // index 9 is DO_2_3 and index 12 is DO_3_0.
                    for (int j = 0; j < valueRec.Length; j++)
                    {
                        switch (j)
                        {
                            case 0:
                                DigitalDisplayValue.DO_1_0 = valueRec[j];
                                break;
                            case 1:
                                DigitalDisplayValue.DO_1_1 = valueRec[j];
                                break;
                            case 2:
                                DigitalDisplayValue.DO_1_2 = valueRec[j];
                                break;
                            case 3:
                                DigitalDisplayValue.DO_1_3 = valueRec[j];
                                break;
                            case 4:
                                DigitalDisplayValue.DO_1_4 = valueRec[j];
                                break;
                            case 5:
                                DigitalDisplayValue.DO_1_5 = valueRec[j];
                                break;
                            case 6:
                                DigitalDisplayValue.DO_2_0 = valueRec[j];
                                break;
                            case 7:
                                DigitalDisplayValue.DO_2_1 = valueRec[j];
                                break;
                            case 8:
                                DigitalDisplayValue.DO_2_2 = valueRec[j];
                                break;
                            case 9:
                                DigitalDisplayValue.DO_2_3 = valueRec[j];
                                break;
                            case 10:
                                DigitalDisplayValue.DO_2_4 = valueRec[j];
                                break;
                            case 11:
                                DigitalDisplayValue.DO_2_5 = valueRec[j];
                                break;
                            case 12:
                                DigitalDisplayValue.DO_3_0 = valueRec[j];
                                break;
                            case 13:
                                DigitalDisplayValue.DO_3_1 = valueRec[j];
                                break;
                            case 14:
                                DigitalDisplayValue.DO_3_2 = valueRec[j];
                                break;
                            case 15:
                                DigitalDisplayValue.DO_3_3 = valueRec[j];
                                break;
                            case 16:
                                DigitalDisplayValue.DO_3_4 = valueRec[j];
                                break;
                            case 17:
                                DigitalDisplayValue.DO_3_5 = valueRec[j];
                                break;
                            default:
                                break;
                        }
                    }
                }
                // true means the DO fields were filled from both reads.
                return isOk;
            }
            catch (Exception ex)
            {
                // Exceptions from either read or the merging loops propagate.
                throw ex;
            }
        }

        /// <summary>
        /// 采用modbus协议读取开机界面参数。
        /// </summary>
        /// <param name="strIP">tcpip的ip地址</param>
        /// <param name="iPort">tcpip地址端口号</param>
        /// <param name="portName">端口名称</param>
        /// <param name="baudRate">波特率</param>
        /// <param name="databits">数据位</param>
        /// <param name="parity">校验</param>
        /// <param name="stopBits">停止位</param>
        /// <param name="iWriteTimeOut">发送超时</param>
        /// <param name="iReadTimeOut">接收超时</param>
        /// <param name="strDeviceAddress">设备地址</param>
        /// <param name="DigitalDisplayValue">获取的设置数据</param>
        /// <param name="strMsg">读取设置数据失败后返回失败信息</param>
        /// <returns></returns>
        public static bool GetOpenDisplayInterface(string strIP, int iPort, string portName, int baudRate, int databits,
            string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress,
            ref MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // False unless the single register read succeeds.
            bool isOk = false;
            try
            {
                // One register is requested, so only valueRec[0] is set.
                short[] valueRec = new short[1];
                #region 打开端口
                // An empty strIP selects serial; otherwise the TCP object is used with iPort.
                if (string.IsNullOrEmpty(strIP))
                {
                    // The serial port is opened, read and closed inside the lock on the shared
                    // object.
                    lock (GlobalClass.mdbs)
                    {
                        //打开端口       
                        GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                        //发送报文
                        if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "832", 1, ref valueRec))
                        {
                            isOk = true;
                        }
                        else
                        {
                            // The serial status text is returned only on failure.
                            strMsg = GlobalClass.mdbs.modbusStatus;
                        }
                        //关闭串口
                        GlobalClass.mdbs.Close();
                    }
                }
                else
                {
                    // TCP path under its own lock; the IP and port go with the request.
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        //发送报文
                        if (GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "832", 1, ref valueRec))
                        {
                            // Unlike several other TCP branches here, a successful TCP read leaves
                            // strMsg unchanged.
                            isOk = true;
                        }
                        else
                        {
                            // Only a failed TCP read writes the status into strMsg.
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                        }
                    }
                }
                #endregion
                if (isOk)
                {
                    // The register value is stored as OpenDisplayInterface only after success.
                    DigitalDisplayValue.OpenDisplayInterface = valueRec[0];
                }
                // The result tells whether OpenDisplayInterface was refreshed.
                return isOk;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 采用modbus协议读取日期时间参数。
        /// </summary>
        /// <param name="strIP">tcpip的ip地址</param>
        /// <param name="iPort">tcpip地址端口号</param>
        /// <param name="portName">端口名称</param>
        /// <param name="baudRate">波特率</param>
        /// <param name="databits">数据位</param>
        /// <param name="parity">校验</param>
        /// <param name="stopBits">停止位</param>
        /// <param name="iWriteTimeOut">发送超时</param>
        /// <param name="iReadTimeOut">接收超时</param>
        /// <param name="strDeviceAddress">设备地址</param>
        /// <param name="DigitalDisplayValue">获取的设置数据</param>
        /// <param name="strMsg">读取设置数据失败后返回失败信息</param>
        /// <returns></returns>
        public static bool GetDateTime(string strIP, int iPort, string portName, int baudRate, int databits,
            string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress,
            ref MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // Stays false if opening or sending fails on either transport.
            bool isOk = false;
            try
            {
                // A byte buffer: four 16-bit registers give 8 bytes, and each byte is mapped to a
                // separate field below.
                byte[] valueRec = new byte[8];
                #region 打开端口
                // Serial transport when strIP is null or empty.
                if (string.IsNullOrEmpty(strIP))
                {
                    // The whole open, read and close sequence is serialized on the shared serial
                    // object.
                    lock (GlobalClass.mdbs)
                    {
                        //打开端口       
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            //发送报文
                            if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "880", 4, ref valueRec))
                            {
                                // The serial read succeeded, so the bytes can be mapped.
                                isOk = true;
                            }
                            else
                            {
                                // The status text is passed back only when the read fails after a
                                // successful open.
                                strMsg = GlobalClass.mdbs.modbusStatus;
                            }
                            //关闭串口
                            GlobalClass.mdbs.Close();
                        }
                    }
                }
                else
                {
                    // Unlike the other readers, the TCP path here opens a connection explicitly
                    // and uses the SendFc03 overload without IP and port.
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        // If the open fails, nothing is sent or closed, isOk stays false and
                        // strMsg keeps the caller's text.
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            //发送报文
                            if (GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "880", 4, ref valueRec))
                            {
                                // The TCP read succeeded, so the bytes can be mapped.
                                isOk = true;
                            }
                            else
                            {
                                strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            }
                            // The TCP connection is closed after the read, whether it succeeded or
                            // not.
                            GlobalClass.mdbsTcpIP.Close();
                        }
                    }
                }
                #endregion
                // Bytes map in order: 0 Year, 1 Month, 2 Day, 3 Hour, 4 Minute, 5 Second, 6 Week.
                // Byte 7 is not stored.
                if (isOk)
                {
                    DigitalDisplayValue.Year = valueRec[0];
                    DigitalDisplayValue.Month = valueRec[1];
                    DigitalDisplayValue.Day = valueRec[2];
                    DigitalDisplayValue.Hour = valueRec[3];
                    DigitalDisplayValue.Minute = valueRec[4];
                    DigitalDisplayValue.Second = valueRec[5];
                    DigitalDisplayValue.Week = valueRec[6];
                }
                // true means all seven time fields were refreshed.
                return isOk;
            }
            catch (Exception ex)
            {
                // Exceptions from opening, reading or mapping propagate to the caller.
                throw ex;
            }
        }

        /// <summary>
        /// 采用modbus协议读取古扩模块【0021】寄存器状态。
        /// </summary>
        /// <param name="strIP">tcpip的ip地址</param>
        /// <param name="iPort">tcpip地址端口号</param>
        /// <param name="portName">端口名称</param>
        /// <param name="baudRate">波特率</param>
        /// <param name="databits">数据位</param>
        /// <param name="parity">校验</param>
        /// <param name="stopBits">停止位</param>
        /// <param name="iWriteTimeOut">发送超时</param>
        /// <param name="iReadTimeOut">接收超时</param>
        /// <param name="strDeviceAddress">设备地址</param>
        /// <param name="DigitalDisplayValue">获取的设置数据</param>
        /// <param name="strMsg">读取设置数据失败后返回失败信息</param>
        /// <returns></returns>
        public static bool GetExpansionModule_Communication(string strIP, int iPort, string portName, int baudRate, int databits,
            string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress,
            ref MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // False until the one-register read succeeds.
            bool isOk = false;
            try
            {
                // One register read as two bytes. valueRec[1] holds status bits and valueRec[0] is
                // stored as a whole value.
                byte[] valueRec = new byte[2];
                #region 打开端口
                // Serial when strIP is empty, TCP otherwise.
                if (string.IsNullOrEmpty(strIP))
                {
                    // The lock keeps this open, read and close cycle exclusive on the shared
                    // serial port object.
                    lock (GlobalClass.mdbs)
                    {
                        //打开端口       
                        GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                        //发送报文
                        if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "915", 1, ref valueRec))
                        {
                            isOk = true;
                        }
                        else
                        {
                            // Serial status is reported only on failure.
                            strMsg = GlobalClass.mdbs.modbusStatus;
                        }
                        //关闭串口
                        GlobalClass.mdbs.Close();
                    }
                }
                else
                {
                    // The TCP read passes the IP and port directly, with no explicit open.
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        //发送报文
                        isOk = GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "915", 1, ref valueRec);
                        // The TCP status is stored regardless of the outcome.
                        strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                    }
                }
                #endregion
                if (isOk)
                {
                    // The byte becomes an 8-character binary string padded with zeros, so
                    // strStatus[0] is bit 7 and strStatus[3] is bit 4. For example, 176 gives
                    // "10110000".
                    string strStatus = Convert.ToString(valueRec[1], 2).PadLeft(8, '0');
                    // Bit 4 gives the working flag; with "10110000", strStatus[3] is '1', so the
                    // flag is 1.
                    DigitalDisplayValue.ExpansionModule_Communication_Working = int.Parse(strStatus[3].ToString());
                    // Bit 5 gives Have38400_2; with "10110000" it is 1.
                    DigitalDisplayValue.Have38400_2 = int.Parse(strStatus[2].ToString());
                    // Bits 7 and 6 form a two-bit number from 0 to 3; "10110000" gives "10", so
                    // SamplingSpeed = 2. This overwrites any value set by GetUserSettingInfo5.
                    // Bits 0 to 3 are not read.
                    DigitalDisplayValue.SamplingSpeed = Convert.ToInt32(strStatus[0].ToString() + strStatus[1].ToString(), 2);
                    // The other byte of the register is stored unchanged.
                    DigitalDisplayValue.ExpansionModule_Communication = valueRec[0];
                }
                // true means the four fields above were refreshed from this register.
                return isOk;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 采用modbus协议读取古扩模块【0021】寄存器状态。
        /// </summary>
        /// <param name="strIP">tcpip的ip地址</param>
        /// <param name="iPort">tcpip地址端口号</param>
        /// <param name="portName">端口名称</param>
        /// <param name="baudRate">波特率</param>
        /// <param name="databits">数据位</param>
        /// <param name="parity">校验</param>
        /// <param name="stopBits">停止位</param>
        /// <param name="iWriteTimeOut">发送超时</param>
        /// <param name="iReadTimeOut">接收超时</param>
        /// <param name="strDeviceAddress">设备地址</param>
        /// <param name="DigitalDisplayValue">获取的设置数据</param>
        /// <param name="strMsg">读取设置数据失败后返回失败信息</param>
        /// <returns></returns>
        public static bool GetExpansionModule_Communication(string strIP, int iPort, string portName, int baudRate, int databits,
            string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress,
            ClsDigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // Same request and bit decoding as the struct overload, writing into a
            // ClsDigitalDisplay.
            bool isOk = false;
            try
            {
                // Two bytes for the single register requested.
                byte[] valueRec = new byte[2];
                #region 打开端口
                // The transport is chosen from strIP.
                if (string.IsNullOrEmpty(strIP))
                {
                    // Serial access is locked for the whole open, read and close cycle.
                    lock (GlobalClass.mdbs)
                    {
                        //打开端口       
                        GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                        //发送报文
                        if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "915", 1, ref valueRec))
                        {
                            isOk = true;
                        }
                        else
                        {
                            // The serial status is copied only on failure.
                            strMsg = GlobalClass.mdbs.modbusStatus;
                        }
                        //关闭串口
                        GlobalClass.mdbs.Close();
                    }
                }
                else
                {
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        //发送报文
                        isOk = GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "915", 1, ref valueRec);
                        // The TCP status is copied whether the read succeeded or not.
                        strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                    }
                }
                #endregion
                if (isOk)
                {
                    // Binary string of valueRec[1], left-padded to 8 characters so that index 0 is
                    // always the highest bit even for small values; for example, 5 gives
                    // "00000101".
                    string strStatus = Convert.ToString(valueRec[1], 2).PadLeft(8, '0');
                    // strStatus[3] (bit 4) is parsed as 0 or 1.
                    DigitalDisplayValue.ExpansionModule_Communication_Working = int.Parse(strStatus[3].ToString());
                    DigitalDisplayValue.Have38400_2 = int.Parse(strStatus[2].ToString());
                    // Two highest bits as a base-2 number; "01..." gives 1 and "11..." gives 3.
                    DigitalDisplayValue.SamplingSpeed = Convert.ToInt32(strStatus[0].ToString() + strStatus[1].ToString(), 2);
                    DigitalDisplayValue.ExpansionModule_Communication = valueRec[0];
                }
                // true means the decoded fields reflect the device.
                return isOk;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 采用modbus协议读取第二路Modbus RTU串口设置。
        /// </summary>
        /// <param name="strIP">tcpip的ip地址</param>
        /// <param name="iPort">tcpip地址端口号</param>
        /// <param name="portName">端口名称</param>
        /// <param name="baudRate">波特率</param>
        /// <param name="databits">数据位</param>
        /// <param name="parity">校验</param>
        /// <param name="stopBits">停止位</param>
        /// <param name="iWriteTimeOut">发送超时</param>
        /// <param name="iReadTimeOut">接收超时</param>
        /// <param name="strDeviceAddress">设备地址</param>
        /// <param name="DigitalDisplayValue">获取的设置数据</param>
        /// <param name="strMsg">读取设置数据失败后返回失败信息</param>
        /// <returns></returns>
        public static bool GetSecondModbusRTUSCI(string strIP, int iPort, string portName, int baudRate, int databits,
            string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress,
            ref MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // False until the two-register read succeeds.
            bool isOk = false;
            try
            {
                // Two registers give 4 bytes, each stored in its own field.
                byte[] valueRec = new byte[4];
                #region 打开端口
                // Serial when strIP is empty; otherwise TCP with iPort.
                if (string.IsNullOrEmpty(strIP))
                {
                    // The shared serial object is locked across open, read and close.
                    lock (GlobalClass.mdbs)
                    {
                        //打开端口       
                        GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                        //发送报文
                        if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "916", 2, ref valueRec))
                        {
                            isOk = true;
                        }
                        else
                        {
                            // Serial status text goes to strMsg only on failure.
                            strMsg = GlobalClass.mdbs.modbusStatus;
                        }
                        //关闭串口
                        GlobalClass.mdbs.Close();
                    }
                }
                else
                {
                    // TCP path with the IP and port passed per request.
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        //发送报文
                        isOk = GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "916", 2, ref valueRec);
                        // strMsg is overwritten with the TCP status in every case.
                        strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                    }
                }
                #endregion
                if (isOk)
                {
                    // Bytes map out of order: 0 BaudRate2, 1 DeviceAddress2, 2 SCI0, 3
                    // DataFormat2. Each register therefore supplies two settings, and a change in
                    // byte order would swap these pairs.
                    DigitalDisplayValue.DeviceAddress2 = valueRec[1];
                    DigitalDisplayValue.BaudRate2 = valueRec[0];
                    DigitalDisplayValue.DataFormat2 = valueRec[3];
                    DigitalDisplayValue.SCI0 = valueRec[2];
                }
                // true means all four fields were refreshed.
                return isOk;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 采用modbus协议读取第二路Modbus RTU串口设置。
        /// </summary>
        /// <param name="strIP">tcpip的ip地址</param>
        /// <param name="iPort">tcpip地址端口号</param>
        /// <param name="portName">端口名称</param>
        /// <param name="baudRate">波特率</param>
        /// <param name="databits">数据位</param>
        /// <param name="parity">校验</param>
        /// <param name="stopBits">停止位</param>
        /// <param name="iWriteTimeOut">发送超时</param>
        /// <param name="iReadTimeOut">接收超时</param>
        /// <param name="strDeviceAddress">设备地址</param>
        /// <param name="DigitalDisplayValue">获取的设置数据</param>
        /// <param name="strMsg">读取设置数据失败后返回失败信息</param>
        /// <returns></returns>
        public static bool GetSecondModbusRTUSCI(string strIP, int iPort, string portName, int baudRate, int databits,
            string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress,
            ClsDigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // Same two-register read and byte mapping as the struct overload, targeting a
            // ClsDigitalDisplay.
            bool isOk = false;
            try
            {
                // Buffer of 4 bytes for the two registers.
                byte[] valueRec = new byte[4];
                #region 打开端口
                // Serial when strIP is null or empty.
                if (string.IsNullOrEmpty(strIP))
                {
                    // The lock keeps other callers off the shared port during this call.
                    lock (GlobalClass.mdbs)
                    {
                        //打开端口       
                        GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                        //发送报文
                        if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "916", 2, ref valueRec))
                        {
                            isOk = true;
                        }
                        else
                        {
                            // Only a failed serial read writes strMsg.
                            strMsg = GlobalClass.mdbs.modbusStatus;
                        }
                        //关闭串口
                        GlobalClass.mdbs.Close();
                    }
                }
                else
                {
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        //发送报文
                        isOk = GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "916", 2, ref valueRec);
                        // The TCP status is stored on success and failure.
                        strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                    }
                }
                #endregion
                if (isOk)
                {
                    // Same byte order as the struct overload: byte 1 is the address and byte 0 the
                    // baud setting.
                    DigitalDisplayValue.DeviceAddress2 = valueRec[1];
                    DigitalDisplayValue.BaudRate2 = valueRec[0];
                    DigitalDisplayValue.DataFormat2 = valueRec[3];
                    DigitalDisplayValue.SCI0 = valueRec[2];
                }
                // true means the four settings were refreshed.
                return isOk;
            }
            catch (Exception ex)
            {
                // Exceptions propagate unchanged to the caller.
                throw ex;
            }
        }
    }
}
