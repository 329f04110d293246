/*
 * Reads and writes configuration on an MFM20-series GPRS concentrator over Modbus, through either
 * a serial port or TCP. The two Get methods call SharingFunction.GETorSET with function code "03"
 * and a byte buffer of fixed size, then unpack the reply at fixed offsets into the
 * ClsTorterix200300PD19MFM object passed in. Most Set methods work the other way: they pack fields
 * of that object into a short array laid out register by register and send it with function code
 * "16" and a start address string. SetDOClose and SetDOOpen skip that helper and drive the shared
 * GlobalClass Modbus objects themselves, under a lock, with an open, write-one-coil, close
 * sequence. Each method takes the same link parameters; strMsg carries status text back and the
 * bool reports success.
 */
using System;
using System.Text;
using BaseData;


using System.Runtime;

namespace MeterRW
{
    public partial class Torterix200300PD19MFM
    {
        #region TCPIP相关
        /// <summary>
        /// MFM20系列GPRS集中器读取网络信息及MAC地址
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
        /// <param name="clsTorterix200300PD19MFM"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetTCPIP(string strIP, int iPort, string portName, int baudRate, int databits
            , string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress
            , MeterDataStructure.ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {
            // Stays false unless the exchange reports success, so a failed read returns false and
            // leaves every network field of the object untouched.
            bool result = false;

            try
            {
                // The reply is expected to be exactly 26 bytes: 4 SCI, 4 IP, 4 subnet mask, 4
                // gateway, 4 DNS, then 6 MAC bytes, in that order.
                Byte[] RevBytes = new Byte[26];

                // Function code "03" is the Modbus read-holding-registers code; the buffer is
                // passed by ref so the helper can fill it, and strMsg receives its status text.
                result = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits
                        , iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "916", null, ref RevBytes, ref strMsg);

                // Only a successful exchange writes into the object; on failure the caller's
                // previous values stay as they were.
                if (result)
                {
                    // The loop runs over the buffer's actual length, so if the helper hands back a
                    // longer array the extra bytes match no case and are ignored, and a shorter
                    // one leaves the later fields at their old values.
                    for (int i = 0; i < RevBytes.Length; i++)
                    {
                        // Each index maps to one target slot; the switch is the same as copying
                        // bytes 0-3, 4-7, 8-11, 12-15 and 16-19 into the four-element address
                        // arrays and converting bytes 20-25 for the MAC.
                        switch (i)
                        {
                            // The four SCI bytes are copied raw, with no conversion.
                            case 0:
                                clsTorterix200300PD19MFM.SCI[0] = RevBytes[i];
                                break;
                            case 1:
                                clsTorterix200300PD19MFM.SCI[1] = RevBytes[i];
                                break;
                            case 2:
                                clsTorterix200300PD19MFM.SCI[2] = RevBytes[i];
                                break;
                            case 3:
                                clsTorterix200300PD19MFM.SCI[3] = RevBytes[i];
                                break;
                            // IP, subnet mask, gateway and DNS each take four raw bytes in the
                            // order they arrive, so IP[0] holds the first octet as received.
                            case 4:
                                clsTorterix200300PD19MFM.IP[0] = RevBytes[i];
                                break;
                            case 5:
                                clsTorterix200300PD19MFM.IP[1] = RevBytes[i];
                                break;
                            case 6:
                                clsTorterix200300PD19MFM.IP[2] = RevBytes[i];
                                break;
                            case 7:
                                clsTorterix200300PD19MFM.IP[3] = RevBytes[i];
                                break;
                            // Mask bytes land in SubnetMask[0..3] in arrival order, following the
                            // same pattern as the IP block above.
                            case 8:
                                clsTorterix200300PD19MFM.SubnetMask[0] = RevBytes[i];
                                break;
                            case 9:
                                clsTorterix200300PD19MFM.SubnetMask[1] = RevBytes[i];
                                break;
                            case 10:
                                clsTorterix200300PD19MFM.SubnetMask[2] = RevBytes[i];
                                break;
                            case 11:
                                clsTorterix200300PD19MFM.SubnetMask[3] = RevBytes[i];
                                break;
                            // Gateway bytes come from offsets 12 to 15.
                            case 12:
                                clsTorterix200300PD19MFM.Gateway[0] = RevBytes[i];
                                break;
                            case 13:
                                clsTorterix200300PD19MFM.Gateway[1] = RevBytes[i];
                                break;
                            case 14:
                                clsTorterix200300PD19MFM.Gateway[2] = RevBytes[i];
                                break;
                            case 15:
                                clsTorterix200300PD19MFM.Gateway[3] = RevBytes[i];
                                break;
                            // DNS bytes come from offsets 16 to 19, the last raw-byte block before
                            // the MAC.
                            case 16:
                                clsTorterix200300PD19MFM.DNS[0] = RevBytes[i];
                                break;
                            case 17:
                                clsTorterix200300PD19MFM.DNS[1] = RevBytes[i];
                                break;
                            case 18:
                                clsTorterix200300PD19MFM.DNS[2] = RevBytes[i];
                                break;
                            case 19:
                                clsTorterix200300PD19MFM.DNS[3] = RevBytes[i];
                                break;
                            case 20:
                                // MAC bytes are stored as text, not raw bytes: base-16 conversion
                                // gives lowercase digits and PadLeft adds a leading zero, so 0x0A
                                // becomes "a" then "0a", and 0xFF becomes "ff".
                                clsTorterix200300PD19MFM.MACAddress[0] = Convert.ToString(RevBytes[i], 16).PadLeft(2,'0');
                                break;
                            case 21:
                                clsTorterix200300PD19MFM.MACAddress[1] = Convert.ToString(RevBytes[i], 16).PadLeft(2, '0');
                                break;
                            case 22:
                                clsTorterix200300PD19MFM.MACAddress[2] = Convert.ToString(RevBytes[i], 16).PadLeft(2, '0');
                                break;
                            case 23:
                                clsTorterix200300PD19MFM.MACAddress[3] = Convert.ToString(RevBytes[i], 16).PadLeft(2, '0');
                                break;
                            case 24:
                                clsTorterix200300PD19MFM.MACAddress[4] = Convert.ToString(RevBytes[i], 16).PadLeft(2, '0');
                                break;
                            case 25:
                                // Offset 25 is the last byte of the 26-byte reply and the sixth
                                // MAC byte.
                                clsTorterix200300PD19MFM.MACAddress[5] = Convert.ToString(RevBytes[i], 16).PadLeft(2, '0');
                                break;
                        }
                    }
                }

                // Returns the helper's result unchanged; true means the object now holds the
                // values read from the device.
                return result;
            }
            catch (System.Exception ex)
            {
                // Any exception from the exchange or the unpacking goes on to the caller; the
                // method itself never turns an exception into a false return.
                throw ex;
            }
        }
        #endregion

        /// <summary>
        /// MFM20系列GPRS集中器GPRS参数读取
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
        /// <param name="clsTorterix200300PD19MFM"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetGPRSSetting(string strIP, int iPort, string portName, int baudRate, int databits
            , string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress
            , MeterDataStructure.ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {
            // Reported as the result only; the fields below are filled only when this becomes
            // true.
            bool result = false;

            try
            {
                // 248 bytes is the whole GPRS parameter block; the fixed offsets below end at 240
                // + 8 = 248, so every byte of the buffer is assigned to exactly one field.
                Byte[] RevBytes = new Byte[248];

                // Same read pattern as GetTCPIP, with function code "03" and start address "926"
                // in place of "916".
                result = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits
                        , iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "926", null, ref RevBytes, ref strMsg);

                // The first three bytes are each decoded as one character and parsed as an
                // integer, so the byte 0x31 ('1') gives 1; a byte that does not decode to a digit
                // makes Convert.ToInt32 throw a FormatException, which escapes to the caller.
                if (result)
                {
                    //ipkm
                    clsTorterix200300PD19MFM.GPRS[0] = Convert.ToInt32(Encoding.Default.GetString(RevBytes, 0, 1));//127H
                    //filetype
                    clsTorterix200300PD19MFM.GPRS[1] = Convert.ToInt32(Encoding.Default.GetString(RevBytes, 1, 1));//16#
                    //connecttype
                    clsTorterix200300PD19MFM.GPRS[2] = Convert.ToInt32(Encoding.Default.GetString(RevBytes, 2, 1));
                    //45H
                    if (RevBytes[3] == 0)
                    {
                        // A zero byte is handled separately because decoding it gives "\0", which
                        // Convert.ToInt32 cannot parse; zero therefore maps straight to 0.
                        clsTorterix200300PD19MFM.GPRS[3] = 0;
                    }
                    else
                    {
                        // Any non-zero byte is parsed like the three before it and throws on a
                        // non-digit.
                        clsTorterix200300PD19MFM.GPRS[3] = Convert.ToInt32(Encoding.Default.GetString(RevBytes, 3, 1));
                    }

                    //读取服务器通信端口
                    clsTorterix200300PD19MFM.GPRS_Port = Encoding.Default.GetString(RevBytes, 4, 8);
                    //域名
                    clsTorterix200300PD19MFM.GPRS_DomainName = Encoding.Default.GetString(RevBytes, 12, 24);
                    //IP地址
                    clsTorterix200300PD19MFM.GPRS_IP = Encoding.Default.GetString(RevBytes, 36, 16);
                    //通讯模块服务中心
                    clsTorterix200300PD19MFM.GPRS_ServiceCenter = Encoding.Default.GetString(RevBytes, 52, 16);
                    //管理密码
                    clsTorterix200300PD19MFM.GPRS_AdminPW = Encoding.Default.GetString(RevBytes, 68, 16);
                    //用户号码
                    clsTorterix200300PD19MFM.GPRS_UserNumber[0] = Encoding.Default.GetString(RevBytes, 84, 16);
                    // The text fields sit back to back: port 4-11, domain 12-35, IP 36-51, service
                    // center 52-67, admin password 68-83, then three 16-byte user numbers at 84,
                    // 100 and 116. Encoding.Default is the system ANSI code page on .NET Framework
                    // and UTF-8 on .NET Core, so non-ASCII bytes can decode differently between
                    // runtimes.
                    clsTorterix200300PD19MFM.GPRS_UserNumber[1] = Encoding.Default.GetString(RevBytes, 100, 16);
                    // GetString does no trimming, so any padding bytes inside a field stay in the
                    // resulting string; callers comparing or displaying these values may need to
                    // trim them. The layout continues with company name at 132, user code at 148,
                    // ANP at 156, heartbeat at 192, APN user name at 196, APN user code at 220 and
                    // password at 240.
                    clsTorterix200300PD19MFM.GPRS_UserNumber[2] = Encoding.Default.GetString(RevBytes, 116, 16);
                    //<公司名称></公司名称>
                    clsTorterix200300PD19MFM.GPRS_CompanyName = Encoding.Default.GetString(RevBytes, 132, 16);
                    //<用户编码></用户编码>
                    clsTorterix200300PD19MFM.GPRS_UserCode = Encoding.Default.GetString(RevBytes, 148, 8);
                    //<个性化ANP名称></个性化ANP名称>
                    clsTorterix200300PD19MFM.GPRS_ANP = Encoding.Default.GetString(RevBytes, 156, 36);
                    //<用户在线检测心跳时间></用户在线检测心跳时间>
                    clsTorterix200300PD19MFM.GPRS_HertTime = Encoding.Default.GetString(RevBytes, 192, 4);
                    //<CDMA　APN用户名></CDMA　APN用户名>
                    clsTorterix200300PD19MFM.GPRS_APN_UserName = Encoding.Default.GetString(RevBytes, 196, 24);
                    //<域名解析编码></域名解析编码>
                    clsTorterix200300PD19MFM.GPRS_APN_UserCode = Encoding.Default.GetString(RevBytes, 220, 20);
                    //<高级用户密码></高级用户密码>
                    clsTorterix200300PD19MFM.GPRS_Password = Encoding.Default.GetString(RevBytes, 240, 8);

                }

                // On failure the GPRS fields keep their previous values, since nothing above ran.
                return result;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// MFM20系列GPRS集中器设置仪表备注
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
        /// <param name="clsTorterix200300PD19MFM"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetRemark(string strIP, int iPort, string portName, int baudRate, int databits
            , string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress
            , MeterDataStructure.ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {
            // Writes the meter description as a fixed-length ASCII block with function code "16",
            // the Modbus write-multiple-registers code, at address "730".
            try
            {
                // Unlike the other Set methods this sends a byte array rather than a short array,
                // because the payload is text.
                Byte[] SendBytes;
                // PadRight brings a short description up to 20 characters with NUL, so "A1"
                // becomes "A1" plus 18 NULs and 20 bytes; it never truncates, so a longer
                // description is sent at full length. Encoding.ASCII turns any non-ASCII character
                // into '?', and a null MeterDescription throws before anything is sent.
                SendBytes = Encoding.ASCII.GetBytes(clsTorterix200300PD19MFM.MeterDescription.PadRight(20, '\0'));

                // The buffer is passed by ref because the helper's signature takes ref, even
                // though this call only writes.
                return SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits
                        , iWriteTimeOut, iReadTimeOut, strDeviceAddress, "16", "730", null, ref SendBytes, ref strMsg);
            }
            catch (System.Exception ex)
            {
                // Exceptions, including the null-description case above, go on to the caller.
                throw ex;
            }
        }

        /// <summary>
        /// MFM20系列GPRS集中器系统设置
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
        /// <param name="clsTorterix200300PD19MFM"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetSystemSetting(string strIP, int iPort, string portName, int baudRate, int databits
            , string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress
            , MeterDataStructure.ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {
            // Sends two registers at address "802", each packing two settings into one 16-bit
            // word.
            try
            {
                // One short per Modbus register; the array length sets how many registers are
                // written.
                short[] SendBytes = new short[2];
                // High byte holds CycShowInterval: an interval of 5 gives 5 << 8 = 1280 (0x0500).
                SendBytes[0] = (short)(clsTorterix200300PD19MFM.CycShowInterval << 8);
                // Low byte holds Light, added in: with Light 3 the word becomes 1283 (0x0503). A
                // value above 255 here would carry into the high byte, so both fields must stay
                // within 0-255; a high byte of 128 or more still keeps its bit pattern even though
                // the short reads as negative.
                SendBytes[0] += (short)clsTorterix200300PD19MFM.Light;

                // Second register uses the same high/low packing: DefalutFormOrLanguage in the
                // high byte.
                SendBytes[1] = (short)(clsTorterix200300PD19MFM.DefalutFormOrLanguage << 8);
                // AlertPercent goes in the low byte, so it also must stay within 0-255.
                SendBytes[1] += (short)clsTorterix200300PD19MFM.AlertPercent;

                // Read as hexadecimal, 0x802 plus these 2 registers is 0x804, the address
                // SetCommParameter writes next.
                return SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits
                    , iWriteTimeOut, iReadTimeOut, strDeviceAddress, "16", "802", null, ref SendBytes, ref strMsg);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// MFM20系列GPRS集中器扩展模块参数设置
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
        /// <param name="clsTorterix200300PD19MFM"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetExpansionModule(string strIP, int iPort, string portName, int baudRate, int databits
            , string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress
            , MeterDataStructure.ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {
            try
            {
                // Two registers, one value each, with no byte packing.
                short[] SendBytes = new short[2];
                // Function setting, cast straight to short; values above 32767 wrap to negative
                // while keeping their low 16 bits.
                SendBytes[0] = (short)clsTorterix200300PD19MFM.ExpansionModule_Function;
                // Communication setting for the expansion module, in the second register.
                SendBytes[1] = (short)clsTorterix200300PD19MFM.ExpansionModule_Communication;
                
                // Written at address "914", just below the "916" block that GetTCPIP reads.
                return SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits
                    , iWriteTimeOut, iReadTimeOut, strDeviceAddress, "16", "914", null, ref SendBytes, ref strMsg);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// MFM20系列GPRS集中器通信参数设置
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
        /// <param name="clsTorterix200300PD19MFM"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetCommParameter(string strIP, int iPort, string portName, int baudRate, int databits
            , string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress
            , MeterDataStructure.ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {
            try
            {
                // Four registers: two for serial port RS1, then the same pair for RS2, at address
                // "804".
                short[] SendBytes = new short[4];
                //RS1
                SendBytes[0] = (short)(clsTorterix200300PD19MFM.DeviceAddress[0] << 8);
                // Register 0 packs the RS1 device address in the high byte and the baud-rate code
                // in the low byte: address 1 with baud code 3 gives 0x0103 = 259. Both values must
                // fit in a byte or the low one spills into the high byte.
                SendBytes[0] += (short)clsTorterix200300PD19MFM.BaudRate[0];

                // Data format occupies only the high byte; the low byte is always sent as zero, so
                // format 2 is sent as 0x0200 = 512.
                SendBytes[1] = (short)(clsTorterix200300PD19MFM.DataFormat[0] << 8);

                //RS2
                SendBytes[2] = (short)(clsTorterix200300PD19MFM.DeviceAddress[1] << 8);
                // RS2 uses index 1 of the same arrays, packed exactly like register 0; each array
                // needs at least two elements.
                SendBytes[2] += (short)clsTorterix200300PD19MFM.BaudRate[1];

                // RS2 data format, again high byte only with a zero low byte.
                SendBytes[3] = (short)(clsTorterix200300PD19MFM.DataFormat[1] << 8);

                // Read as hexadecimal, 0x804 plus 4 registers is 0x808, the start used by
                // SetSignalInput.
                return SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits
                    , iWriteTimeOut, iReadTimeOut, strDeviceAddress, "16", "804", null, ref SendBytes, ref strMsg);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 设置电压电流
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
        /// <param name="clsTorterix200300PD19MFM"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetSignalInput(string strIP, int iPort, string portName, int baudRate, int databits
            , string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress
            , MeterDataStructure.ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {
            try
            {
                // Ten registers at address "808"; registers 4 and 5 are never assigned and so go
                // out as zero, since a new short array starts zeroed.
                short[] SendBytes = new short[10];
                // Register 0 combines connection mode and the voltage-transformer flag through
                // BaseData.TwoIntToShort; argument order decides which value lands where, so
                // swapping them changes the register.
                SendBytes[0] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.ConnectionMode, clsTorterix200300PD19MFM.UseTransformer_U);
                // Register 1 combines the current-transformer flag with a fixed 0 as its second
                // input.
                SendBytes[1] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.UseTransformer_I, 0);
                // Secondary voltage and, next, secondary current are cast straight to short, one
                // register each.
                SendBytes[2] = (short)clsTorterix200300PD19MFM.U_Two;
                SendBytes[3] = (short)clsTorterix200300PD19MFM.I_Two;
                // U_One is spread over registers 6 and 7: the Long32LToShort result goes first, at
                // the lower index, and the Long32HToShort result second. Swapping the pair would
                // send the halves in the other order.
                SendBytes[6] = BaseData.BaseData.Long32LToShort(clsTorterix200300PD19MFM.U_One);
                // High half of U_One, paired with register 6 above.
                SendBytes[7] = BaseData.BaseData.Long32HToShort(clsTorterix200300PD19MFM.U_One);
                // I_One follows the same low-then-high order in registers 8 and 9.
                SendBytes[8] = BaseData.BaseData.Long32LToShort(clsTorterix200300PD19MFM.I_One);
                SendBytes[9] = BaseData.BaseData.Long32HToShort(clsTorterix200300PD19MFM.I_One);

                // Read as hexadecimal, 0x808 plus these 10 registers is 0x812, the start used by
                // SetAO.
                return SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits
                    , iWriteTimeOut, iReadTimeOut, strDeviceAddress, "16", "808", null, ref SendBytes, ref strMsg);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// MFM20系列GPRS集中器模拟输出设置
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
        /// <param name="clsTorterix200300PD19MFM"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetAO(string strIP, int iPort, string portName, int baudRate, int databits
            , string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress
            , MeterDataStructure.ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {
            try
            {
                // Sixteen registers: four analog outputs, each taking four consecutive registers
                // in the order project, model, lower, upper.
                short[] SendBytes = new short[16];
                // Channel n starts at register 4n, so channel 0 uses registers 0-3.
                SendBytes[0] = (short)clsTorterix200300PD19MFM.AO_Project[0];
                SendBytes[1] = (short)clsTorterix200300PD19MFM.AO_Model[0];
                SendBytes[2] = (short)clsTorterix200300PD19MFM.AO_Lower[0];
                SendBytes[3] = (short)clsTorterix200300PD19MFM.AO_Upper[0];
                // Second output, registers 4-7.
                SendBytes[4] = (short)clsTorterix200300PD19MFM.AO_Project[1];
                SendBytes[5] = (short)clsTorterix200300PD19MFM.AO_Model[1];
                SendBytes[6] = (short)clsTorterix200300PD19MFM.AO_Lower[1];
                SendBytes[7] = (short)clsTorterix200300PD19MFM.AO_Upper[1];
                // Third output, registers 8-11.
                SendBytes[8] = (short)clsTorterix200300PD19MFM.AO_Project[2];
                SendBytes[9] = (short)clsTorterix200300PD19MFM.AO_Model[2];
                SendBytes[10] = (short)clsTorterix200300PD19MFM.AO_Lower[2];
                SendBytes[11] = (short)clsTorterix200300PD19MFM.AO_Upper[2];
                // Fourth output, registers 12-15; each AO array must hold at least four elements
                // or an IndexOutOfRangeException escapes to the caller.
                SendBytes[12] = (short)clsTorterix200300PD19MFM.AO_Project[3];
                SendBytes[13] = (short)clsTorterix200300PD19MFM.AO_Model[3];
                SendBytes[14] = (short)clsTorterix200300PD19MFM.AO_Lower[3];
                SendBytes[15] = (short)clsTorterix200300PD19MFM.AO_Upper[3];

                // Written at address "812" with function code "16".
                return SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits
                    , iWriteTimeOut, iReadTimeOut, strDeviceAddress, "16", "812", null, ref SendBytes, ref strMsg);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// MFM20系列GPRS集中器数字量输入配置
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
        /// <param name="clsTorterix200300PD19MFM"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetDI(string strIP, int iPort, string portName, int baudRate, int databits
            , string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress
            , MeterDataStructure.ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {
            try
            {
                // Sixteen registers, one per entry of DI_Setting, in index order.
                short[] SendBytes = new short[16];
                // The count is fixed at 16 rather than taken from DI_Setting, so the array must
                // have at least 16 elements; any entries beyond 16 are not sent.
                for (int i = 0; i < 16; i++)
                {
                    // Each setting is cast to short; values outside the short range wrap and keep
                    // only their low 16 bits.
                    SendBytes[i] = (short)clsTorterix200300PD19MFM.DI_Setting[i];
                }

                // Read as hexadecimal, 0x832 plus 16 registers is 0x842, the address SetDO1
                // writes.
                return SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits
                    , iWriteTimeOut, iReadTimeOut, strDeviceAddress, "16", "832", null, ref SendBytes, ref strMsg);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// MFM20系列GPRS集中器数字量输出设置
        /// 第1路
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
        /// <param name="clsTorterix200300PD19MFM"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetDO1(string strIP, int iPort, string portName, int baudRate, int databits
            , string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress
            , MeterDataStructure.ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {
            try
            {
                // Thirty-four registers for digital output channel 1: model at 0, pulse width at
                // 1, then eight groups of project, threshold and hysteresis four registers apart,
                // with the alarm delay in register 5.
                short[] SendBytes = new short[34];
                // Row 0 of the DO arrays belongs to channel 1; SetDO2 to SetDO4 use rows 1 to 3
                // with the same layout.
                SendBytes[0] = (short)clsTorterix200300PD19MFM.DO_Model[0];
                // Pulse width comes second, ahead of the first alarm group.
                SendBytes[1] = (short)clsTorterix200300PD19MFM.DO_PulseWidth[0];
                // Group k sits at registers 2 + 4k to 4 + 4k; group 0 therefore takes 2, 3 and 4.
                SendBytes[2] = (short)clsTorterix200300PD19MFM.DO_Project[0, 0];
                SendBytes[3] = (short)clsTorterix200300PD19MFM.DO_AlarmThreshold[0, 0];
                SendBytes[4] = (short)clsTorterix200300PD19MFM.DO_Hysteresis[0, 0];
                // Register 5 is the fourth slot of group 0 and holds the alarm delay; in groups 1
                // to 7 the fourth slot (9, 13, 17, 21, 25, 29, 33) is never assigned and is sent
                // as zero.
                SendBytes[5] = (short)clsTorterix200300PD19MFM.DO_AlarmDelay[0];

                // Group 1: 2 + 4 × 1 = 6, so registers 6 to 8.
                SendBytes[6] = (short)clsTorterix200300PD19MFM.DO_Project[0, 1];
                SendBytes[7] = (short)clsTorterix200300PD19MFM.DO_AlarmThreshold[0, 1];
                SendBytes[8] = (short)clsTorterix200300PD19MFM.DO_Hysteresis[0, 1];

                // Group 2 starts at 10, skipping register 9, which stays zero.
                SendBytes[10] = (short)clsTorterix200300PD19MFM.DO_Project[0, 2];
                SendBytes[11] = (short)clsTorterix200300PD19MFM.DO_AlarmThreshold[0, 2];
                SendBytes[12] = (short)clsTorterix200300PD19MFM.DO_Hysteresis[0, 2];

                SendBytes[14] = (short)clsTorterix200300PD19MFM.DO_Project[0, 3];
                SendBytes[15] = (short)clsTorterix200300PD19MFM.DO_AlarmThreshold[0, 3];
                SendBytes[16] = (short)clsTorterix200300PD19MFM.DO_Hysteresis[0, 3];

                SendBytes[18] = (short)clsTorterix200300PD19MFM.DO_Project[0, 4];
                SendBytes[19] = (short)clsTorterix200300PD19MFM.DO_AlarmThreshold[0, 4];
                SendBytes[20] = (short)clsTorterix200300PD19MFM.DO_Hysteresis[0, 4];

                SendBytes[22] = (short)clsTorterix200300PD19MFM.DO_Project[0, 5];
                SendBytes[23] = (short)clsTorterix200300PD19MFM.DO_AlarmThreshold[0, 5];
                SendBytes[24] = (short)clsTorterix200300PD19MFM.DO_Hysteresis[0, 5];

                SendBytes[26] = (short)clsTorterix200300PD19MFM.DO_Project[0, 6];
                SendBytes[27] = (short)clsTorterix200300PD19MFM.DO_AlarmThreshold[0, 6];
                SendBytes[28] = (short)clsTorterix200300PD19MFM.DO_Hysteresis[0, 6];

                // Group 7 is the last: 2 + 4 × 7 = 30, so registers 30 to 32, leaving register 33
                // as zero at the end of the 34.
                SendBytes[30] = (short)clsTorterix200300PD19MFM.DO_Project[0, 7];
                SendBytes[31] = (short)clsTorterix200300PD19MFM.DO_AlarmThreshold[0, 7];
                SendBytes[32] = (short)clsTorterix200300PD19MFM.DO_Hysteresis[0, 7];

                // Channel 1 block at "842"; read as hex, the four DO blocks at 0x842, 0x864, 0x886
                // and 0x8A8 step by 0x22 = 34, matching the 34 registers each one sends.
                return SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits
                    , iWriteTimeOut, iReadTimeOut, strDeviceAddress, "16", "842", null, ref SendBytes, ref strMsg);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// MFM20系列GPRS集中器数字量输出设置
        /// 第2路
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
        /// <param name="clsTorterix200300PD19MFM"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetDO2(string strIP, int iPort, string portName, int baudRate, int databits
            , string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress
            , MeterDataStructure.ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {
            try
            {
                // Same 34-register layout as SetDO1, built from row 1 of the DO arrays for channel
                // 2.
                short[] SendBytes = new short[34];
                // Index 1 selects channel 2 in each one-dimensional DO array.
                SendBytes[0] = (short)clsTorterix200300PD19MFM.DO_Model[1];
                SendBytes[1] = (short)clsTorterix200300PD19MFM.DO_PulseWidth[1];
                SendBytes[2] = (short)clsTorterix200300PD19MFM.DO_Project[1, 0];
                SendBytes[3] = (short)clsTorterix200300PD19MFM.DO_AlarmThreshold[1, 0];
                SendBytes[4] = (short)clsTorterix200300PD19MFM.DO_Hysteresis[1, 0];
                // Alarm delay for channel 2, again only in register 5.
                SendBytes[5] = (short)clsTorterix200300PD19MFM.DO_AlarmDelay[1];

                SendBytes[6] = (short)clsTorterix200300PD19MFM.DO_Project[1, 1];
                SendBytes[7] = (short)clsTorterix200300PD19MFM.DO_AlarmThreshold[1, 1];
                SendBytes[8] = (short)clsTorterix200300PD19MFM.DO_Hysteresis[1, 1];

                SendBytes[10] = (short)clsTorterix200300PD19MFM.DO_Project[1, 2];
                SendBytes[11] = (short)clsTorterix200300PD19MFM.DO_AlarmThreshold[1, 2];
                SendBytes[12] = (short)clsTorterix200300PD19MFM.DO_Hysteresis[1, 2];

                SendBytes[14] = (short)clsTorterix200300PD19MFM.DO_Project[1, 3];
                SendBytes[15] = (short)clsTorterix200300PD19MFM.DO_AlarmThreshold[1, 3];
                SendBytes[16] = (short)clsTorterix200300PD19MFM.DO_Hysteresis[1, 3];

                SendBytes[18] = (short)clsTorterix200300PD19MFM.DO_Project[1, 4];
                SendBytes[19] = (short)clsTorterix200300PD19MFM.DO_AlarmThreshold[1, 4];
                SendBytes[20] = (short)clsTorterix200300PD19MFM.DO_Hysteresis[1, 4];

                SendBytes[22] = (short)clsTorterix200300PD19MFM.DO_Project[1, 5];
                SendBytes[23] = (short)clsTorterix200300PD19MFM.DO_AlarmThreshold[1, 5];
                SendBytes[24] = (short)clsTorterix200300PD19MFM.DO_Hysteresis[1, 5];

                SendBytes[26] = (short)clsTorterix200300PD19MFM.DO_Project[1, 6];
                SendBytes[27] = (short)clsTorterix200300PD19MFM.DO_AlarmThreshold[1, 6];
                SendBytes[28] = (short)clsTorterix200300PD19MFM.DO_Hysteresis[1, 6];

                SendBytes[30] = (short)clsTorterix200300PD19MFM.DO_Project[1, 7];
                SendBytes[31] = (short)clsTorterix200300PD19MFM.DO_AlarmThreshold[1, 7];
                SendBytes[32] = (short)clsTorterix200300PD19MFM.DO_Hysteresis[1, 7];

                // 0x842 + 0x22 = 0x864, the channel 2 block.
                return SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits
                    , iWriteTimeOut, iReadTimeOut, strDeviceAddress, "16", "864", null, ref SendBytes, ref strMsg);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// MFM20系列GPRS集中器数字量输出设置
        /// 第3路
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
        /// <param name="clsTorterix200300PD19MFM"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetDO3(string strIP, int iPort, string portName, int baudRate, int databits
            , string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress
            , MeterDataStructure.ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {
            try
            {
                // Same layout again, from row 2 of the DO arrays for channel 3.
                short[] SendBytes = new short[34];
                // Index 2 is channel 3; the DO arrays must have at least three rows for this
                // method.
                SendBytes[0] = (short)clsTorterix200300PD19MFM.DO_Model[2];
                SendBytes[1] = (short)clsTorterix200300PD19MFM.DO_PulseWidth[2];
                SendBytes[2] = (short)clsTorterix200300PD19MFM.DO_Project[2, 0];
                SendBytes[3] = (short)clsTorterix200300PD19MFM.DO_AlarmThreshold[2, 0];
                SendBytes[4] = (short)clsTorterix200300PD19MFM.DO_Hysteresis[2, 0];
                SendBytes[5] = (short)clsTorterix200300PD19MFM.DO_AlarmDelay[2];

                SendBytes[6] = (short)clsTorterix200300PD19MFM.DO_Project[2, 1];
                SendBytes[7] = (short)clsTorterix200300PD19MFM.DO_AlarmThreshold[2, 1];
                SendBytes[8] = (short)clsTorterix200300PD19MFM.DO_Hysteresis[2, 1];

                SendBytes[10] = (short)clsTorterix200300PD19MFM.DO_Project[2, 2];
                SendBytes[11] = (short)clsTorterix200300PD19MFM.DO_AlarmThreshold[2, 2];
                SendBytes[12] = (short)clsTorterix200300PD19MFM.DO_Hysteresis[2, 2];

                SendBytes[14] = (short)clsTorterix200300PD19MFM.DO_Project[2, 3];
                SendBytes[15] = (short)clsTorterix200300PD19MFM.DO_AlarmThreshold[2, 3];
                SendBytes[16] = (short)clsTorterix200300PD19MFM.DO_Hysteresis[2, 3];

                SendBytes[18] = (short)clsTorterix200300PD19MFM.DO_Project[2, 4];
                SendBytes[19] = (short)clsTorterix200300PD19MFM.DO_AlarmThreshold[2, 4];
                SendBytes[20] = (short)clsTorterix200300PD19MFM.DO_Hysteresis[2, 4];

                SendBytes[22] = (short)clsTorterix200300PD19MFM.DO_Project[2, 5];
                SendBytes[23] = (short)clsTorterix200300PD19MFM.DO_AlarmThreshold[2, 5];
                SendBytes[24] = (short)clsTorterix200300PD19MFM.DO_Hysteresis[2, 5];

                SendBytes[26] = (short)clsTorterix200300PD19MFM.DO_Project[2, 6];
                SendBytes[27] = (short)clsTorterix200300PD19MFM.DO_AlarmThreshold[2, 6];
                SendBytes[28] = (short)clsTorterix200300PD19MFM.DO_Hysteresis[2, 6];

                SendBytes[30] = (short)clsTorterix200300PD19MFM.DO_Project[2, 7];
                SendBytes[31] = (short)clsTorterix200300PD19MFM.DO_AlarmThreshold[2, 7];
                SendBytes[32] = (short)clsTorterix200300PD19MFM.DO_Hysteresis[2, 7];

                // 0x864 + 0x22 = 0x886, the channel 3 block.
                return SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits
                    , iWriteTimeOut, iReadTimeOut, strDeviceAddress, "16", "886", null, ref SendBytes, ref strMsg);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// MFM20系列GPRS集中器数字量输出设置
        /// 第4路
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
        /// <param name="clsTorterix200300PD19MFM"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetDO4(string strIP, int iPort, string portName, int baudRate, int databits
            , string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress
            , MeterDataStructure.ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {
            try
            {
                // Same 34-register layout for channel 4, built from row 3; the DO arrays therefore
                // need four rows and eight columns for all four methods to run.
                short[] SendBytes = new short[34];

                // Index 3 is the fourth and last channel written by this group of methods.
                SendBytes[0] = (short)clsTorterix200300PD19MFM.DO_Model[3];
                SendBytes[1] = (short)clsTorterix200300PD19MFM.DO_PulseWidth[3];

                SendBytes[2] = (short)clsTorterix200300PD19MFM.DO_Project[3, 0];
                SendBytes[3] = (short)clsTorterix200300PD19MFM.DO_AlarmThreshold[3, 0];
                SendBytes[4] = (short)clsTorterix200300PD19MFM.DO_Hysteresis[3, 0];
                SendBytes[5] = (short)clsTorterix200300PD19MFM.DO_AlarmDelay[3];

                SendBytes[6] = (short)clsTorterix200300PD19MFM.DO_Project[3, 1];
                SendBytes[7] = (short)clsTorterix200300PD19MFM.DO_AlarmThreshold[3, 1];
                SendBytes[8] = (short)clsTorterix200300PD19MFM.DO_Hysteresis[3, 1];

                SendBytes[10] = (short)clsTorterix200300PD19MFM.DO_Project[3, 2];
                SendBytes[11] = (short)clsTorterix200300PD19MFM.DO_AlarmThreshold[3, 2];
                SendBytes[12] = (short)clsTorterix200300PD19MFM.DO_Hysteresis[3, 2];

                SendBytes[14] = (short)clsTorterix200300PD19MFM.DO_Project[3, 3];
                SendBytes[15] = (short)clsTorterix200300PD19MFM.DO_AlarmThreshold[3, 3];
                SendBytes[16] = (short)clsTorterix200300PD19MFM.DO_Hysteresis[3, 3];

                SendBytes[18] = (short)clsTorterix200300PD19MFM.DO_Project[3, 4];
                SendBytes[19] = (short)clsTorterix200300PD19MFM.DO_AlarmThreshold[3, 4];
                SendBytes[20] = (short)clsTorterix200300PD19MFM.DO_Hysteresis[3, 4];

                SendBytes[22] = (short)clsTorterix200300PD19MFM.DO_Project[3, 5];
                SendBytes[23] = (short)clsTorterix200300PD19MFM.DO_AlarmThreshold[3, 5];
                SendBytes[24] = (short)clsTorterix200300PD19MFM.DO_Hysteresis[3, 5];

                SendBytes[26] = (short)clsTorterix200300PD19MFM.DO_Project[3, 6];
                SendBytes[27] = (short)clsTorterix200300PD19MFM.DO_AlarmThreshold[3, 6];
                SendBytes[28] = (short)clsTorterix200300PD19MFM.DO_Hysteresis[3, 6];

                SendBytes[30] = (short)clsTorterix200300PD19MFM.DO_Project[3, 7];
                SendBytes[31] = (short)clsTorterix200300PD19MFM.DO_AlarmThreshold[3, 7];
                SendBytes[32] = (short)clsTorterix200300PD19MFM.DO_Hysteresis[3, 7];

                // 0x886 + 0x22 = 0x8A8, the channel 4 block; the address contains the hex digit A,
                // which is why these addresses are read as hexadecimal.
                return SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits
                    , iWriteTimeOut, iReadTimeOut, strDeviceAddress, "16", "8A8", null, ref SendBytes, ref strMsg);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// MFM20系列GPRS集中器数字量输出第＃路输出关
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
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetDOClose(string strIP, int iPort, string portName, int baudRate, int databits
            , string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress
            , int iChannel, ref string strMsg)
        {
            // Assigned only after a successful open; every failure path returns false directly.
            bool result = false;

            try
            {
                // A null or empty IP selects the serial link; any other value selects Modbus TCP
                // with iPort.
                if (string.IsNullOrEmpty(strIP))
                {
                    // GlobalClass.mdbs is one shared serial Modbus object, so the lock makes
                    // concurrent callers wait for each full open, write, close sequence instead of
                    // interleaving on the port.
                    lock (GlobalClass.mdbs)
                    {
                        // The port is opened for this single write and closed again below, so
                        // nothing stays connected between calls.
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits
                            , iWriteTimeOut, iReadTimeOut))
                        {
                            // Writes one coil with Modbus function 05; channels are numbered from
                            // 1 and coils from 0, so iChannel 1 becomes coil "0" and iChannel 4
                            // becomes "3". This method sends the value true.
                            result = GlobalClass.mdbs.SendFc05(strDeviceAddress, (iChannel - 1).ToString(), true);
                            // Takes the status text right after the write, so the caller sees the
                            // write's outcome when the close succeeds.
                            strMsg = GlobalClass.mdbs.modbusStatus;

                            // The port is closed before returning, whether or not the write
                            // succeeded.
                            if (!GlobalClass.mdbs.Close())
                            {
                                // A failed close replaces the write's status with the close status
                                // and returns false, even if the coil write itself succeeded.
                                strMsg = GlobalClass.mdbs.modbusStatus;
                                return false;
                            }
                            else
                            {
                                return result;
                            }
                        }
                        else
                        {
                            // The port would not open; no write was attempted, and strMsg holds
                            // the reason from the Modbus object.
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            return false;
                        }
                    }
                }
                else
                {
                    // The TCP path uses a separate shared object with its own lock, so a serial
                    // call and a TCP call can run at the same time.
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        // Opens a connection to strIP and iPort for this single write.
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            // Same 1-based to 0-based coil mapping and the same true value as the
                            // serial path.
                            result = GlobalClass.mdbsTcpIP.SendFc05(strDeviceAddress, (iChannel - 1).ToString(), true);
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;

                            // Closing is attempted in every case after the write, and its failure
                            // overrides the result as on the serial path.
                            if (!GlobalClass.mdbsTcpIP.Close())
                            {
                                strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                                return false;
                            }
                            else
                            {
                                return result;
                            }
                        }
                        else
                        {
                            // The connection failed to open, so nothing was written.
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            return false;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Exceptions from opening, writing or closing go on to the caller; an exception
                // thrown inside either lock releases that lock on the way out.
                throw ex;
            }
        }

        /// <summary>
        /// MFM20系列GPRS集中器数字量输出第＃路输出开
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
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetDOOpen(string strIP, int iPort, string portName, int baudRate, int databits
            , string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress
            , int iChannel, ref string strMsg)
        {
            // Mirrors SetDOClose step for step; the only difference is the coil value sent.
            bool result = false;

            try
            {
                // Null or empty IP selects serial, otherwise TCP, as in SetDOClose.
                if (string.IsNullOrEmpty(strIP))
                {
                    // Shares the same lock object as SetDOClose, so open and close requests on the
                    // serial link are never interleaved.
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits
                            , iWriteTimeOut, iReadTimeOut))
                        {
                            // Writes the value false to coil iChannel - 1; SetDOClose sends true
                            // for the same channel.
                            result = GlobalClass.mdbs.SendFc05(strDeviceAddress, (iChannel - 1).ToString(), false);
                            strMsg = GlobalClass.mdbs.modbusStatus;

                            // The status from the write is kept unless the close fails, in which
                            // case the close status replaces it.
                            if (!GlobalClass.mdbs.Close())
                            {
                                strMsg = GlobalClass.mdbs.modbusStatus;
                                return false;
                            }
                            else
                            {
                                // True only when both the coil write and the close succeeded.
                                return result;
                            }
                        }
                        else
                        {
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            return false;
                        }
                    }
                }
                else
                {
                    // TCP path guarded by the shared TCP object's lock, the same one SetDOClose
                    // uses.
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            // Same coil mapping as the serial path: channel 1 goes to coil "0",
                            // with the value false.
                            result = GlobalClass.mdbsTcpIP.SendFc05(strDeviceAddress, (iChannel - 1).ToString(), false);
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;

                            // The connection is closed in every case after the write.
                            if (!GlobalClass.mdbsTcpIP.Close())
                            {
                                strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                                return false;
                            }
                            else
                            {
                                return result;
                            }
                        }
                        else
                        {
                            // Open failure: returns false with the connection status and sends
                            // nothing.
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            return false;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Exceptions are passed on to the caller unchanged in type.
                throw ex;
            }
        }
    }
}
