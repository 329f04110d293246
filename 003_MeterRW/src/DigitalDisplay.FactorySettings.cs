/*
 * Reads network settings, a version string and factory-setting registers from a meter over Modbus,
 * and copies them into a display data value. Each method uses the serial link when strIP is null
 * or empty. In that case it opens, reads and closes the shared GlobalClass.mdbs under a lock.
 * Otherwise it sends the same read through the shared GlobalClass.mdbsTcpIP to strIP and iPort
 * under that object's own lock. The received registers are unpacked into fields only after the
 * read reports success; the factory-setting reads reset their fields to 0 on failure, while the
 * network and version reads leave them unchanged. Most operations have two overloads, one filling
 * a MeterDataStructure.Struct.DigitalDisplay passed by ref and one filling a
 * MeterDataStructure.ClsDigitalDisplay object, with the same requests, and read failures come back
 * as false plus strMsg while exceptions reach the caller.
 */
using static MeterDataStructure.Struct;
using System;
using System.Text;

namespace MeterRW
{
    public partial class DigitalDisplay
    {
        /// <summary>
        /// 获取 网络设置
        /// </summary>
        public static Boolean GetTCPIP(String strIP, Int32 iPort, String portName,
            Int32 baudRate, Int32 databits, String parity,
            String stopBits, Int32 iWriteTimeOut, Int32 iReadTimeOut,
            String strDeviceAddress, ref MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref String strMsg)
        {
            // bRet stays false unless the read reports success, so any path that skips the success
            // branch returns false and leaves the output fields untouched.
            Boolean bRet = false;
            try
            {
                // The request below asks for 11 registers, and at two bytes each that is 22 bytes.
                // The unpacking reads every index from 0 to 21, so the buffer size and the
                // register count must change together.
                Byte[] pRecvBytes = new Byte[22];


                // A null or empty strIP selects the serial link built from portName and the line
                // settings. Any other value selects Modbus TCP to strIP and iPort, and the serial
                // parameters are then not used.
                if (String.IsNullOrEmpty(strIP))
                {
                    // The serial master is one shared object, so the lock keeps one caller's open,
                    // request and close from interleaving with another thread's use of the same
                    // port.
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        // The port is opened on every call with this call's settings and closed
                        // again below, so no connection state carries over from one read to the
                        // next.
                        BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                        // On the serial path strMsg is written only when the read fails. On
                        // success it keeps whatever text the caller passed in.
                        if (BaseData.GlobalClass.mdbs.SendFc03(
                        strDeviceAddress, "918", 11, ref pRecvBytes))
                        {
                            bRet = true;
                        }
                        else
                        {
                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                        }
                        // Close runs after a successful or a failed read, freeing the port for the
                        // next caller that takes the lock.
                        BaseData.GlobalClass.mdbs.Close();
                    }
                }
                else
                {
                    // The TCP master has its own lock, separate from the serial one, so a serial
                    // read and a TCP read on different threads do not wait for each other.
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        bRet = BaseData.GlobalClass.mdbsTcpIP.SendFc03(strIP,
                                  iPort,
                                  strDeviceAddress, "918", 11, ref pRecvBytes);

                        // Unlike the serial path, the TCP path copies modbusStatus into strMsg
                        // after every request, so strMsg is overwritten even when bRet is true.
                        strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                    }
                }

                // The output fields are touched only on success. A failed read leaves
                // DigitalDisplayValue as the caller passed it.
                if (bRet)
                {

                    // The two bytes of each register are taken in swapped order, odd index first.
                    // For example, with pRecvBytes[0] = 168 and pRecvBytes[1] = 192, IP0 becomes
                    // 192 and IP1 becomes 168. The same pairing, [1],[0] then [3],[2], repeats for
                    // every four-byte group below.
                    DigitalDisplayValue.IP0 = pRecvBytes[1];
                    DigitalDisplayValue.IP1 = pRecvBytes[0];
                    DigitalDisplayValue.IP2 = pRecvBytes[3];
                    DigitalDisplayValue.IP3 = pRecvBytes[2];

                    // The subnet mask comes from bytes 4 to 7, the third and fourth registers,
                    // with the same swap inside each register.
                    DigitalDisplayValue.SubnetMask0 = pRecvBytes[5];
                    DigitalDisplayValue.SubnetMask1 = pRecvBytes[4];
                    DigitalDisplayValue.SubnetMask2 = pRecvBytes[7];
                    DigitalDisplayValue.SubnetMask3 = pRecvBytes[6];

                    // The gateway occupies bytes 8 to 11, the fifth and sixth registers.
                    DigitalDisplayValue.Gateway0 = pRecvBytes[9];
                    DigitalDisplayValue.Gateway1 = pRecvBytes[8];
                    DigitalDisplayValue.Gateway2 = pRecvBytes[11];
                    DigitalDisplayValue.Gateway3 = pRecvBytes[10];

                    // DNS occupies bytes 12 to 15, the seventh and eighth registers.
                    DigitalDisplayValue.DNS0 = pRecvBytes[13];
                    DigitalDisplayValue.DNS1 = pRecvBytes[12];
                    DigitalDisplayValue.DNS2 = pRecvBytes[15];
                    DigitalDisplayValue.DNS3 = pRecvBytes[14];

                    // The last three registers, bytes 16 to 21, hold six MAC octets stored as
                    // text. Convert.ToString with base 16 gives lowercase hex without a leading
                    // zero, so 0x0A becomes "a", and PadLeft turns it into "0a". Every part is
                    // therefore exactly two characters.
                    DigitalDisplayValue.MACAddress0 = Convert.ToString(pRecvBytes[17], 16).PadLeft(2, '0');
                    DigitalDisplayValue.MACAddress1 = Convert.ToString(pRecvBytes[16], 16).PadLeft(2, '0');
                    DigitalDisplayValue.MACAddress2 = Convert.ToString(pRecvBytes[19], 16).PadLeft(2, '0');
                    DigitalDisplayValue.MACAddress3 = Convert.ToString(pRecvBytes[18], 16).PadLeft(2, '0');
                    DigitalDisplayValue.MACAddress4 = Convert.ToString(pRecvBytes[21], 16).PadLeft(2, '0');
                    DigitalDisplayValue.MACAddress5 = Convert.ToString(pRecvBytes[20], 16).PadLeft(2, '0');

                }

                return bRet;
            }
            catch (Exception ex)
            {
                // Any exception from opening the port or sending the request goes to the caller
                // instead of being turned into a false result.
                throw ex;
            }
        }


        /// <summary>
        /// 获取 网络设置
        /// </summary>
        public static Boolean GetTCPIP(String strIP, Int32 iPort, String portName,
           Int32 baudRate, Int32 databits, String parity,
           String stopBits, Int32 iWriteTimeOut, Int32 iReadTimeOut,
           String strDeviceAddress, MeterDataStructure.ClsDigitalDisplay DigitalDisplayValue, ref String strMsg)
        {
            // This overload makes the same request and unpacking as the ref-struct overload above.
            // Here DigitalDisplayValue is a class instance, so the fields are written into the
            // caller's object without ref.
            Boolean bRet = false;
            try
            {
                // 22 bytes hold the 11 registers requested from "918", two bytes per register.
                Byte[] pRecvBytes = new Byte[22];


                if (String.IsNullOrEmpty(strIP))
                {
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                        // As in the struct overload, strMsg changes on the serial path only when
                        // this read fails.
                        if (BaseData.GlobalClass.mdbs.SendFc03(
                        strDeviceAddress, "918", 11, ref pRecvBytes))
                        {
                            bRet = true;
                        }
                        else
                        {
                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                        }
                        BaseData.GlobalClass.mdbs.Close();
                    }
                }
                else
                {
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        bRet = BaseData.GlobalClass.mdbsTcpIP.SendFc03(strIP,
                                  iPort,
                                  strDeviceAddress, "918", 11, ref pRecvBytes);

                        // strMsg is refreshed from the TCP master even when bRet is true.
                        strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                    }
                }

                // When the read fails, the passed object is not modified.
                if (bRet)
                {

                    // Bytes are swapped within each register as above: IP0 comes from byte 1, IP1
                    // from byte 0, IP2 from byte 3 and IP3 from byte 2.
                    DigitalDisplayValue.IP0 = pRecvBytes[1];
                    DigitalDisplayValue.IP1 = pRecvBytes[0];
                    DigitalDisplayValue.IP2 = pRecvBytes[3];
                    DigitalDisplayValue.IP3 = pRecvBytes[2];

                    DigitalDisplayValue.SubnetMask0 = pRecvBytes[5];
                    DigitalDisplayValue.SubnetMask1 = pRecvBytes[4];
                    DigitalDisplayValue.SubnetMask2 = pRecvBytes[7];
                    DigitalDisplayValue.SubnetMask3 = pRecvBytes[6];

                    DigitalDisplayValue.Gateway0 = pRecvBytes[9];
                    DigitalDisplayValue.Gateway1 = pRecvBytes[8];
                    DigitalDisplayValue.Gateway2 = pRecvBytes[11];
                    DigitalDisplayValue.Gateway3 = pRecvBytes[10];

                    DigitalDisplayValue.DNS0 = pRecvBytes[13];
                    DigitalDisplayValue.DNS1 = pRecvBytes[12];
                    DigitalDisplayValue.DNS2 = pRecvBytes[15];
                    DigitalDisplayValue.DNS3 = pRecvBytes[14];

                    // Each of the six MAC bytes becomes two-character lowercase hex text,
                    // zero-padded on the left.
                    DigitalDisplayValue.MACAddress0 = Convert.ToString(pRecvBytes[17], 16).PadLeft(2, '0');
                    DigitalDisplayValue.MACAddress1 = Convert.ToString(pRecvBytes[16], 16).PadLeft(2, '0');
                    DigitalDisplayValue.MACAddress2 = Convert.ToString(pRecvBytes[19], 16).PadLeft(2, '0');
                    DigitalDisplayValue.MACAddress3 = Convert.ToString(pRecvBytes[18], 16).PadLeft(2, '0');
                    DigitalDisplayValue.MACAddress4 = Convert.ToString(pRecvBytes[21], 16).PadLeft(2, '0');
                    DigitalDisplayValue.MACAddress5 = Convert.ToString(pRecvBytes[20], 16).PadLeft(2, '0');

                }

                return bRet;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }




        /// <summary>
        /// Reads 8 registers from "9AA" and stores them as a text version string in
        /// DigitalDisplayValue, which is passed by ref. The field changes only on success, and
        /// strMsg follows the same serial and TCP rules as GetTCPIP.
        /// </summary>
        public static Boolean GetExpansionModule_Communication_Version(String strIP, Int32 iPort, String portName,
    Int32 baudRate, Int32 databits, String parity,
    String stopBits, Int32 iWriteTimeOut, Int32 iReadTimeOut,
    String strDeviceAddress, ref MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref String strMsg)
        {
            Boolean bRet = false;
            try
            {
                // 8 registers at 2 bytes each give 16 bytes, and all of them are decoded as text.
                Byte[] pRecvBytes = new Byte[16];


                if (String.IsNullOrEmpty(strIP))
                {
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        // The serial port is opened and closed around this single request while
                        // the lock is held.
                        BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                        if (BaseData.GlobalClass.mdbs.SendFc03(
                        strDeviceAddress, "9AA", 8, ref pRecvBytes))
                        {
                            bRet = true;
                        }
                        else
                        {
                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                        }
                        BaseData.GlobalClass.mdbs.Close();
                    }
                }
                else
                {
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        bRet = BaseData.GlobalClass.mdbsTcpIP.SendFc03(strIP,
                                  iPort,
                                  strDeviceAddress, "9AA", 8, ref pRecvBytes);

                        // On TCP, strMsg receives the status after every request, whether it
                        // succeeded or failed.
                        strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                    }
                }

                if (bRet)
                {
                    // All 16 bytes go through the platform default encoding, and then every NUL
                    // character is removed, so zero padding after a short string disappears. For
                    // example, bytes spelling "V1.2" followed by twelve zero bytes give "V1.2". A
                    // NUL in the middle is removed as well, which joins the text on either side.
                    DigitalDisplayValue.ExpansionModule_Communication_Version =
                        System.Text.Encoding.Default.GetString(pRecvBytes).Replace("\0", "");
                }

                return bRet;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// This is the class-instance overload of the version read. It uses the same request,
        /// decoding and failure behaviour, and writes into the passed object.
        /// </summary>
        public static Boolean GetExpansionModule_Communication_Version(String strIP, Int32 iPort, String portName,
    Int32 baudRate, Int32 databits, String parity,
    String stopBits, Int32 iWriteTimeOut, Int32 iReadTimeOut,
    String strDeviceAddress, MeterDataStructure.ClsDigitalDisplay DigitalDisplayValue, ref String strMsg)
        {
            Boolean bRet = false;
            try
            {
                // 16 bytes hold the 8 registers requested from "9AA".
                Byte[] pRecvBytes = new Byte[16];


                if (String.IsNullOrEmpty(strIP))
                {
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                        if (BaseData.GlobalClass.mdbs.SendFc03(
                        strDeviceAddress, "9AA", 8, ref pRecvBytes))
                        {
                            bRet = true;
                        }
                        else
                        {
                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                        }
                        BaseData.GlobalClass.mdbs.Close();
                    }
                }
                else
                {
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        bRet = BaseData.GlobalClass.mdbsTcpIP.SendFc03(strIP,
                                  iPort,
                                  strDeviceAddress, "9AA", 8, ref pRecvBytes);

                        strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                    }
                }

                if (bRet)
                {
                    // Decoding matches the ref overload: the default encoding is applied, and NUL
                    // characters are stripped from anywhere in the result.
                    DigitalDisplayValue.ExpansionModule_Communication_Version =
                        System.Text.Encoding.Default.GetString(pRecvBytes).Replace("\0", "");
                }

                return bRet;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// 获取  出厂参数(整定时读取)
        /// </summary>
        public static Boolean GetFactorySettingInfo(String strIP, Int32 iPort, String portName,
    Int32 baudRate, Int32 databits, String parity,
    String stopBits, Int32 iWriteTimeOut, Int32 iReadTimeOut,
    String strDeviceAddress, ref MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref String strMsg)
        {
            // bRet is true only after a successful read of the full 12-register block.
            Boolean bRet = false;
            try
            {
                // This Int16 buffer holds one element per register, so 12 elements match the 12
                // registers requested from "1000".
                Int16[] pRecvBytes = new Int16[12];


                if (String.IsNullOrEmpty(strIP))
                {
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                        // The whole factory block is read in one serial request, instead of the
                        // split reads done by GetFactorySettingInfo1, GetFactorySettingInfo2 and
                        // GetFactorySettingInfo3.
                        if (BaseData.GlobalClass.mdbs.SendFc03(
                        strDeviceAddress, "1000", 12, ref pRecvBytes))
                        {
                            bRet = true;
                        }
                        else
                        {
                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                        }
                        BaseData.GlobalClass.mdbs.Close();
                    }
                }
                else
                {
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        bRet = BaseData.GlobalClass.mdbsTcpIP.SendFc03(strIP,
                                  iPort,
                                  strDeviceAddress, "1000", 12, ref pRecvBytes);

                        // As in the other single-read methods, the TCP path sets strMsg after
                        // every request.
                        strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                    }
                }

                if (bRet)
                {
                    // The loop with a switch maps each element index to a field. Its layout
                    // matches the split reads. Elements 0–4 match what GetFactorySettingInfo1
                    // reads from "1000", elements 5–8 match what GetFactorySettingInfo2 reads from
                    // "1005", and elements 9–11 match what GetFactorySettingInfo3 reads from
                    // "1009".
                    for (Int32 iIndex = 0; iIndex < pRecvBytes.Length; iIndex++)
                    {
                        switch (iIndex)
                        {
                            case 0:
                                // Element 0 is also what GetFactorySettingInfo1 stores in
                                // SignalType. Element 1 matches the single register that
                                // GetFactorySettingInfo_ConnectionMode reads from "1001".
                                DigitalDisplayValue.SignalType = pRecvBytes[iIndex];
                                break;

                            case 1:
                                DigitalDisplayValue.ConnectionMode = pRecvBytes[iIndex];
                                break;

                            case 2:
                                DigitalDisplayValue.ACorDC = pRecvBytes[iIndex];
                                break;

                            case 3:
                                DigitalDisplayValue.ExpansionModule = pRecvBytes[iIndex];
                                break;

                            case 4:
                                DigitalDisplayValue.ShowSetting = pRecvBytes[iIndex];
                                break;
                            case 5:
                                // Elements 5 to 8 fill U_Two, U_Two_Dot, I_Two and I_Two_Dot in
                                // that order, the same order GetFactorySettingInfo2 uses for its
                                // first buffer.
                                DigitalDisplayValue.U_Two = pRecvBytes[iIndex];
                                break;
                            case 6:
                                DigitalDisplayValue.U_Two_Dot = pRecvBytes[iIndex];
                                break;
                            case 7:
                                DigitalDisplayValue.I_Two = pRecvBytes[iIndex];
                                break;
                            case 8:
                                DigitalDisplayValue.I_Two_Dot = pRecvBytes[iIndex];
                                break;
                            case 9:
                                // Elements 9 to 11 fill the three AO model fields in order, as
                                // GetFactorySettingInfo3 does from its elements 0 to 2.
                                DigitalDisplayValue.AO_1_Model = pRecvBytes[iIndex];
                                break;
                            case 10:
                                DigitalDisplayValue.AO_2_Model = pRecvBytes[iIndex];
                                break;
                            case 11:
                                DigitalDisplayValue.AO_3_Model = pRecvBytes[iIndex];
                                break;

                        }
                    }

                }
                else
                {
                    // On failure all twelve fields are reset to 0 instead of keeping earlier
                    // values. After a false return they read the same as a successful read of
                    // all-zero registers, so callers must check the return value.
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
                return bRet;
            }
            catch (Exception ex)
            {
                // Exceptions reach the caller without any fields being reset.
                throw ex;
            }
        }



        /// <summary>
        /// 获取  出厂参数1(整定时读取)
        /// </summary>
        public static Boolean GetFactorySettingInfo1(String strIP, Int32 iPort, String portName,
    Int32 baudRate, Int32 databits, String parity,
    String stopBits, Int32 iWriteTimeOut, Int32 iReadTimeOut,
    String strDeviceAddress, ref MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref String strMsg)
        {
            Boolean bRet = false;
            try
            {
                // Five elements hold the five registers requested from "1000", which are the first
                // five of the block GetFactorySettingInfo reads.
                Int16[] pRecvBytes = new Int16[5];


                if (String.IsNullOrEmpty(strIP))
                {
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                        // The serial request runs between Open and Close while holding the shared
                        // lock, like every other serial read here.
                        if (BaseData.GlobalClass.mdbs.SendFc03(
                        strDeviceAddress, "1000", 5, ref pRecvBytes))
                        {
                            bRet = true;
                        }
                        else
                        {
                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                        }
                        BaseData.GlobalClass.mdbs.Close();
                    }
                }
                else
                {
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        bRet = BaseData.GlobalClass.mdbsTcpIP.SendFc03(strIP,
                                  iPort,
                                  strDeviceAddress, "1000", 5, ref pRecvBytes);

                        // strMsg is set from the TCP master whatever the outcome.
                        strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                    }
                }

                if (bRet)
                {
                    for (Int32 iIndex = 0; iIndex < pRecvBytes.Length; iIndex++)
                    {
                        switch (iIndex)
                        {
                            case 0:
                                DigitalDisplayValue.SignalType = pRecvBytes[iIndex];
                                break;

                            case 1:
                                DigitalDisplayValue.ConnectionMode = pRecvBytes[iIndex];
                                break;

                            case 2:
                                DigitalDisplayValue.ACorDC = pRecvBytes[iIndex];
                                break;

                            case 3:
                                DigitalDisplayValue.ExpansionModule = pRecvBytes[iIndex];
                                break;

                            case 4:
                                DigitalDisplayValue.ShowSetting = pRecvBytes[iIndex];
                                break;

                        }
                    }

                }
                else
                {
                    // Failure resets only the five fields this read covers.
                    DigitalDisplayValue.SignalType = 0;
                    DigitalDisplayValue.ConnectionMode = 0;
                    DigitalDisplayValue.ACorDC = 0;
                    DigitalDisplayValue.ExpansionModule = 0;
                    DigitalDisplayValue.ShowSetting = 0;

                }
                return bRet;
            }
            catch (Exception ex)
            {
                // Before rethrowing, the catch closes the shared serial master, so an exception
                // between Open and Close does not leave that port open for the next caller.
                BaseData.GlobalClass.mdbs.Close();
                throw ex;
            }
        }

        /// <summary>
        /// 获取  出厂参数1(整定时读取)
        /// </summary>
        public static Boolean GetFactorySettingInfo1(String strIP, Int32 iPort, String portName,
    Int32 baudRate, Int32 databits, String parity,
    String stopBits, Int32 iWriteTimeOut, Int32 iReadTimeOut,
    String strDeviceAddress, MeterDataStructure.ClsDigitalDisplay DigitalDisplayValue, ref String strMsg)
        {
            // This is the class-instance overload with the same five-register read and field
            // mapping. It writes into the passed object.
            Boolean bRet = false;
            try
            {
                Int16[] pRecvBytes = new Int16[5];


                if (String.IsNullOrEmpty(strIP))
                {
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                        // The request starts at "1000" for 5 registers, matching the ref overload.
                        if (BaseData.GlobalClass.mdbs.SendFc03(
                        strDeviceAddress, "1000", 5, ref pRecvBytes))
                        {
                            bRet = true;
                        }
                        else
                        {
                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                        }
                        BaseData.GlobalClass.mdbs.Close();
                    }
                }
                else
                {
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        bRet = BaseData.GlobalClass.mdbsTcpIP.SendFc03(strIP,
                                  iPort,
                                  strDeviceAddress, "1000", 5, ref pRecvBytes);

                        strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                    }
                }

                if (bRet)
                {
                    // Elements 0–4 go to SignalType, ConnectionMode, ACorDC, ExpansionModule and
                    // ShowSetting, in that order.
                    for (Int32 iIndex = 0; iIndex < pRecvBytes.Length; iIndex++)
                    {
                        switch (iIndex)
                        {
                            case 0:
                                DigitalDisplayValue.SignalType = pRecvBytes[iIndex];
                                break;

                            case 1:
                                DigitalDisplayValue.ConnectionMode = pRecvBytes[iIndex];
                                break;

                            case 2:
                                DigitalDisplayValue.ACorDC = pRecvBytes[iIndex];
                                break;

                            case 3:
                                DigitalDisplayValue.ExpansionModule = pRecvBytes[iIndex];
                                break;

                            case 4:
                                DigitalDisplayValue.ShowSetting = pRecvBytes[iIndex];
                                break;

                        }
                    }

                }
                else
                {
                    // On failure only these five fields on the object are set to 0.
                    DigitalDisplayValue.SignalType = 0;
                    DigitalDisplayValue.ConnectionMode = 0;
                    DigitalDisplayValue.ACorDC = 0;
                    DigitalDisplayValue.ExpansionModule = 0;
                    DigitalDisplayValue.ShowSetting = 0;

                }
                return bRet;
            }
            catch (Exception ex)
            {
                // The serial master is closed before the exception is rethrown.
                BaseData.GlobalClass.mdbs.Close();
                throw ex;
            }
        }



        /// <summary>
        /// 接线方式
        /// </summary>
        public static Boolean GetFactorySettingInfo_ConnectionMode(String strIP, Int32 iPort, String portName,
    Int32 baudRate, Int32 databits, String parity,
    String stopBits, Int32 iWriteTimeOut, Int32 iReadTimeOut,
    String strDeviceAddress, ref MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref String strMsg)
        {
            Boolean bRet = false;
            try
            {
                // Only one register is read. "1001" is one step past the "1000" start used by
                // GetFactorySettingInfo, whose element 1 is also ConnectionMode.
                Int16[] pRecvBytes = new Int16[1];


                if (String.IsNullOrEmpty(strIP))
                {
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                        if (BaseData.GlobalClass.mdbs.SendFc03(
                        strDeviceAddress, "1001", 1, ref pRecvBytes))
                        {
                            bRet = true;
                        }
                        else
                        {
                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                        }
                        BaseData.GlobalClass.mdbs.Close();
                    }
                }
                else
                {
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        bRet = BaseData.GlobalClass.mdbsTcpIP.SendFc03(strIP,
                                  iPort,
                                  strDeviceAddress, "1001", 1, ref pRecvBytes);

                        strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                    }
                }

                if (bRet)
                {
                    // With a one-element buffer the loop runs once, for element 0, so the default
                    // branch is never reached.
                    for (Int32 iIndex = 0; iIndex < pRecvBytes.Length; iIndex++)
                    {
                        switch (iIndex)
                        {
                            case 0:
                                DigitalDisplayValue.ConnectionMode = pRecvBytes[iIndex];
                                break;

                            default:
                                break;

                        }
                    }

                }
                else
                {
                    // On failure ConnectionMode is reset to 0 and nothing else changes.
                    DigitalDisplayValue.ConnectionMode = 0;

                }
                return bRet;
            }
            catch (Exception ex)
            {
                // The shared serial master is closed before the exception is rethrown.
                BaseData.GlobalClass.mdbs.Close();
                throw ex;
            }
        }


        /// <summary>
        /// 接线方式
        /// </summary>
        public static Boolean GetFactorySettingInfo_ConnectionMode(String strIP, Int32 iPort, String portName,
    Int32 baudRate, Int32 databits, String parity,
    String stopBits, Int32 iWriteTimeOut, Int32 iReadTimeOut,
    String strDeviceAddress, MeterDataStructure.ClsDigitalDisplay DigitalDisplayValue, ref String strMsg)
        {
            // This is the class-instance overload of the single ConnectionMode read, with the same
            // request and reset-on-failure rule.
            Boolean bRet = false;
            try
            {
                Int16[] pRecvBytes = new Int16[1];


                if (String.IsNullOrEmpty(strIP))
                {
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                        // One register is read from "1001" into the one-element buffer.
                        if (BaseData.GlobalClass.mdbs.SendFc03(
                        strDeviceAddress, "1001", 1, ref pRecvBytes))
                        {
                            bRet = true;
                        }
                        else
                        {
                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                        }
                        BaseData.GlobalClass.mdbs.Close();
                    }
                }
                else
                {
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        bRet = BaseData.GlobalClass.mdbsTcpIP.SendFc03(strIP,
                                  iPort,
                                  strDeviceAddress, "1001", 1, ref pRecvBytes);

                        strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                    }
                }

                if (bRet)
                {
                    for (Int32 iIndex = 0; iIndex < pRecvBytes.Length; iIndex++)
                    {
                        switch (iIndex)
                        {
                            case 0:
                                DigitalDisplayValue.ConnectionMode = pRecvBytes[iIndex];
                                break;

                            default:
                                break;

                        }
                    }

                }
                else
                {
                    // A failed read sets the object's ConnectionMode to 0.
                    DigitalDisplayValue.ConnectionMode = 0;

                }
                return bRet;
            }
            catch (Exception ex)
            {
                // The serial master is closed before the exception propagates.
                BaseData.GlobalClass.mdbs.Close();
                throw ex;
            }
        }



        /// <summary>
        /// 获取  出厂参数2(整定时读取)
        /// </summary>
        public static Boolean GetFactorySettingInfo2(String strIP, Int32 iPort, String portName,
    Int32 baudRate, Int32 databits, String parity,
    String stopBits, Int32 iWriteTimeOut, Int32 iReadTimeOut,
    String strDeviceAddress, ref MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref String strMsg)
        {
            Boolean bRet = false;
            try
            {
                // Two buffers serve two separate requests: 4 registers from "1005" and 2 registers
                // from "100C".
                Int16[] pRecvBytes = new Int16[4];
                Int16[] pRecvBytes1 = new Int16[2];


                if (String.IsNullOrEmpty(strIP))
                {
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                        // The second request is sent only when the first succeeds. If the first
                        // fails, its status goes to strMsg and the second request is skipped.
                        if (BaseData.GlobalClass.mdbs.SendFc03(
                        strDeviceAddress, "1005", 4, ref pRecvBytes))
                        {
                            // A fixed 111 ms pause separates the two requests on the same open
                            // port. The lock is held for the whole sequence, so other serial
                            // callers wait at least that long.
                            System.Threading.Thread.Sleep(111);
                            if (BaseData.GlobalClass.mdbs.SendFc03(
                                strDeviceAddress, "100C", 2, ref pRecvBytes1))
                            {
                                // bRet becomes true only when both requests succeed.
                                bRet = true;
                            }
                            else
                            {
                                strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                            }
                        }
                        else
                        {
                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                        }
                        BaseData.GlobalClass.mdbs.Close();
                    }
                }
                else
                {
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        bRet = BaseData.GlobalClass.mdbsTcpIP.SendFc03(strIP,
                                  iPort,
                                  strDeviceAddress, "1005", 4, ref pRecvBytes);
                        // The TCP path chains the requests the same way. The second runs only
                        // after the first succeeds, with the same 111 ms pause, and bRet ends as
                        // the result of the second request.
                        if (bRet)
                        {
                            System.Threading.Thread.Sleep(111);

                            bRet = BaseData.GlobalClass.mdbsTcpIP.SendFc03(strIP,
                            iPort,
                            strDeviceAddress, "100C", 2, ref pRecvBytes1);
                            // Here strMsg is set only on failure, unlike the single-read TCP
                            // paths, which always copy the status.
                            if (!bRet)
                            {
                                strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                            }
                        }
                        else
                        {
                            strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                        }
                    }
                }

                // Fields are written only when both reads succeeded. If the first read succeeds
                // but the second fails, the failure branch is taken and the values from the first
                // read are dropped.
                if (bRet)
                {
                    // Elements 0–3 of the first buffer map to U_Two, U_Two_Dot, I_Two and
                    // I_Two_Dot.
                    for (Int32 iIndex = 0; iIndex < pRecvBytes.Length; iIndex++)
                    {
                        switch (iIndex)
                        {
                            case 0:
                                DigitalDisplayValue.U_Two = pRecvBytes[iIndex];
                                break;
                            case 1:
                                DigitalDisplayValue.U_Two_Dot = pRecvBytes[iIndex];
                                break;
                            case 2:
                                DigitalDisplayValue.I_Two = pRecvBytes[iIndex];
                                break;
                            case 3:
                                DigitalDisplayValue.I_Two_Dot = pRecvBytes[iIndex];
                                break;
                        }
                    }
                    // Element 0 of the second buffer goes to mLampShowOnOff and element 1 goes to
                    // VA.
                    DigitalDisplayValue.mLampShowOnOff = pRecvBytes1[0];
                    DigitalDisplayValue.VA = pRecvBytes1[1];
                }
                else
                {
                    DigitalDisplayValue.U_Two = 0;
                    DigitalDisplayValue.U_Two_Dot = 0;
                    DigitalDisplayValue.I_Two = 0;
                    DigitalDisplayValue.I_Two_Dot = 0;
                    DigitalDisplayValue.mLampShowOnOff = 0;
                }
                return bRet;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }



        /// <summary>
        /// 获取  出厂参数2(整定时读取)
        /// </summary>
        public static Boolean GetFactorySettingInfo2(String strIP, Int32 iPort, String portName,
    Int32 baudRate, Int32 databits, String parity,
    String stopBits, Int32 iWriteTimeOut, Int32 iReadTimeOut,
    String strDeviceAddress, MeterDataStructure.ClsDigitalDisplay DigitalDisplayValue, ref String strMsg)
        {
            // This is the class-instance overload of the two-step read, with the same order, pause
            // and success rule, writing into the passed object.
            Boolean bRet = false;
            try
            {
                Int16[] pRecvBytes = new Int16[4];
                Int16[] pRecvBytes1 = new Int16[2];


                if (String.IsNullOrEmpty(strIP))
                {
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                        if (BaseData.GlobalClass.mdbs.SendFc03(
                        strDeviceAddress, "1005", 4, ref pRecvBytes))
                        {
                            // This is the same 111 ms pause between the "1005" and "100C" requests
                            // while the serial lock is held.
                            System.Threading.Thread.Sleep(111);
                            if (BaseData.GlobalClass.mdbs.SendFc03(
                                strDeviceAddress, "100C", 2, ref pRecvBytes1))
                            {
                                bRet = true;
                            }
                            else
                            {
                                strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                            }
                        }
                        else
                        {
                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                        }
                        BaseData.GlobalClass.mdbs.Close();
                    }
                }
                else
                {
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        bRet = BaseData.GlobalClass.mdbsTcpIP.SendFc03(strIP,
                                  iPort,
                                  strDeviceAddress, "1005", 4, ref pRecvBytes);
                        if (bRet)
                        {
                            System.Threading.Thread.Sleep(111);

                            // The second TCP request replaces bRet, so the method succeeds only if
                            // both requests succeed.
                            bRet = BaseData.GlobalClass.mdbsTcpIP.SendFc03(strIP,
                            iPort,
                            strDeviceAddress, "100C", 2, ref pRecvBytes1);
                            if (!bRet)
                            {
                                strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                            }
                        }
                        else
                        {
                            strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                        }
                    }
                }

                // The object is filled only when both reads worked.
                if (bRet)
                {
                    for (Int32 iIndex = 0; iIndex < pRecvBytes.Length; iIndex++)
                    {
                        switch (iIndex)
                        {
                            case 0:
                                DigitalDisplayValue.U_Two = pRecvBytes[iIndex];
                                break;
                            case 1:
                                DigitalDisplayValue.U_Two_Dot = pRecvBytes[iIndex];
                                break;
                            case 2:
                                DigitalDisplayValue.I_Two = pRecvBytes[iIndex];
                                break;
                            case 3:
                                DigitalDisplayValue.I_Two_Dot = pRecvBytes[iIndex];
                                break;
                        }
                    }
                    // The two registers from "100C" feed mLampShowOnOff and VA.
                    DigitalDisplayValue.mLampShowOnOff = pRecvBytes1[0];
                    DigitalDisplayValue.VA = pRecvBytes1[1];
                }
                else
                {
                    DigitalDisplayValue.U_Two = 0;
                    DigitalDisplayValue.U_Two_Dot = 0;
                    DigitalDisplayValue.I_Two = 0;
                    DigitalDisplayValue.I_Two_Dot = 0;
                    DigitalDisplayValue.mLampShowOnOff = 0;
                }
                return bRet;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }



        /// <summary>
        /// 获取  出厂参数3(整定时读取)
        /// </summary>
        public static Boolean GetFactorySettingInfo3(String strIP, Int32 iPort, String portName,
    Int32 baudRate, Int32 databits, String parity,
    String stopBits, Int32 iWriteTimeOut, Int32 iReadTimeOut,
    String strDeviceAddress, ref MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref String strMsg)
        {
            Boolean bRet = false;
            try
            {
                // Three elements hold the three registers requested from "1009".
                Int16[] pRecvBytes = new Int16[3];


                if (String.IsNullOrEmpty(strIP))
                {
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                        // This is one serial request inside the open–close pair under the lock.
                        if (BaseData.GlobalClass.mdbs.SendFc03(
                        strDeviceAddress, "1009", 3, ref pRecvBytes))
                        {
                            bRet = true;
                        }
                        else
                        {
                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                        }
                        BaseData.GlobalClass.mdbs.Close();
                    }
                }
                else
                {
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        bRet = BaseData.GlobalClass.mdbsTcpIP.SendFc03(strIP,
                                  iPort,
                                  strDeviceAddress, "1009", 3, ref pRecvBytes);

                        // The TCP path copies the status into strMsg after every request.
                        strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                    }
                }

                if (bRet)
                {
                    // Elements 0–2 map to AO_1_Model, AO_2_Model and AO_3_Model, the same fields
                    // that GetFactorySettingInfo fills from its elements 9–11.
                    for (Int32 iIndex = 0; iIndex < pRecvBytes.Length; iIndex++)
                    {
                        switch (iIndex)
                        {
                            case 0:
                                DigitalDisplayValue.AO_1_Model = pRecvBytes[iIndex];
                                break;

                            case 1:
                                DigitalDisplayValue.AO_2_Model = pRecvBytes[iIndex];
                                break;

                            case 2:
                                DigitalDisplayValue.AO_3_Model = pRecvBytes[iIndex];
                                break;

                        }
                    }

                }
                else
                {
                    // Failure resets only the three AO fields to 0.
                    DigitalDisplayValue.AO_1_Model = 0;
                    DigitalDisplayValue.AO_2_Model = 0;
                    DigitalDisplayValue.AO_3_Model = 0;
                }
                return bRet;
            }
            catch (Exception ex)
            {
                // Exceptions go to the caller, and no fields are reset on that route.
                throw ex;
            }
        }

    }
}
