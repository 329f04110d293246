/*
 * Sends setup, calibration and reset commands to a digital display meter over a serial port or
 * TCP, and reads one value back from it. Ten of the methods fill a 14-byte frame and pass it to
 * SendCalibration: an address byte, then 0x0E, a command byte, a sub-command byte and mostly 0x55
 * filler. SetAloneModule and ResetComm write holding registers instead, and GetBaseData reads one
 * register over serial only. A null or empty strIP selects the shared serial client
 * GlobalClass.mdbs, which is opened, used and closed while a lock on it is held; any other strIP
 * selects the shared GlobalClass.mdbsTcpIP client, again under a lock. Errors are rethrown to the
 * caller rather than returned as false.
 */
using System;
using System.Linq;
using BaseData;
using MeterDataStructure;

namespace MeterRW
{
    public partial class DigitalDisplay
    {
       /// <summary>
       /// Packs five module settings into 16-bit values in a fixed order: communication, AOs, DIs,
       /// DOs, Ideotype. It writes them from register "2100" with function code "16" through
       /// SharingFunction.GETorSET, which gets all the serial and TCP settings unchanged. The
       /// int[,] argument is passed as null. u16Value goes by ref, so GETorSET may change it, but
       /// only the bool result comes back to the caller.
       /// </summary>
       public static bool SetAloneModule(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            bool blnRet = false;
            try
            {
                // Array order is register order. With function 16, the standard Modbus
                // multi-register write, index 0 goes to the start address "2100" and index 4 to
                // the fifth register after it, so reordering these lines moves values between
                // registers.
                ushort[] u16Value = new ushort[5];
                u16Value[0] = (UInt16)DigitalDisplayValue.Module_Communication;
                u16Value[1] = (UInt16)DigitalDisplayValue.Module_AOs;
                u16Value[2] = (UInt16)DigitalDisplayValue.Module_DIs;
                u16Value[3] = (UInt16)DigitalDisplayValue.Module_DOs;
                u16Value[4] = (UInt16)DigitalDisplayValue.Module_Ideotype;
                // strMsg is passed through by ref, so whatever status text GETorSET writes is what
                // the caller sees. Nothing here adds to it or overrides it.
                blnRet = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "16", "2100", (int[,])null, ref u16Value, ref strMsg);
                return blnRet;
            }
            catch (Exception ex)
            {
                // throw ex hands the same exception object back to the caller. No error is turned
                // into a false return, so a bad parse or a port error surfaces as an exception.
                throw ex;
            }
        }

        /// <summary>
        /// Sends the frame 00 0E AA 00, then eight 0x55 bytes, with bytes 12 and 13 left at zero.
        /// Byte 2 = 0xAA is what separates this frame from SetExitCalibration's. The address byte
        /// is always 0x00 here, whatever strDeviceAddress holds.
        /// </summary>
        public static bool SetEnterCalibration(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            bool blnRet = false;
            try
            {
                // A new byte[14] starts all zero, so send[12] and send[13] are 0x00 when the array
                // reaches SendCalibration. Each hex string below is parsed in base 16 and then
                // narrowed, for example "AA" becomes 170, which is 0xAA, and fits in a byte.
                Byte[] send = new byte[14];
                string strValue = "";
                // Convert.ToByte("00") parses decimal text, so the result is 0. That gives a 0x00
                // address byte, not the device address.
                send[0] = Convert.ToByte("00");
                strValue = "0E";
                send[1] = (byte)(Convert.ToInt16(strValue, 16));
                strValue = "AA";
                send[2] = (byte)(Convert.ToInt16(strValue, 16));
                strValue = "00";
                send[3] = (byte)(Convert.ToInt16(strValue, 16));
                // strValue stays "55" for the next eight assignments, so bytes 4 through 11 are
                // all 0x55.
                strValue = "55";
                send[4] = (byte)(Convert.ToInt16(strValue, 16));
                send[5] = (byte)(Convert.ToInt16(strValue, 16));
                send[6] = (byte)(Convert.ToInt16(strValue, 16));
                send[7] = (byte)(Convert.ToInt16(strValue, 16));
                send[8] = (byte)(Convert.ToInt16(strValue, 16));
                send[9] = (byte)(Convert.ToInt16(strValue, 16));
                send[10] = (byte)(Convert.ToInt16(strValue, 16));
                send[11] = (byte)(Convert.ToInt16(strValue, 16));

                // Only null or "" count as no IP. Whitespace or any other text takes the TCP
                // branch.
                if (string.IsNullOrEmpty(strIP))
                {
                    // The lock is held across Open, send and Close, so no other caller can open,
                    // use or close the shared serial client during this exchange.
                    lock (GlobalClass.mdbs)
                    {
                        // If Open returns false, the method returns false without setting strMsg,
                        // and the caller keeps whatever text strMsg held before.
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            blnRet = GlobalClass.mdbs.SendCalibration(send);
                            // The status is copied before Close, so strMsg describes the send, not
                            // the close.
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            // A failed Close makes the result false even when SendCalibration
                            // returned true. strMsg then still holds the send's status.
                            if (!GlobalClass.mdbs.Close()) return false;
                            return blnRet;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    // The TCP client is neither opened nor closed in this code. IP and port go
                    // with each call, and the lock keeps concurrent callers from interleaving on
                    // the shared client.
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        blnRet = GlobalClass.mdbsTcpIP.SendCalibration(strIP, iPort, send);
                        strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                        return blnRet;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Same flow as SetEnterCalibration. Only byte 2 changes, from 0xAA to 0x55, so bytes 2 to
        /// 11 are all 0x55 except byte 3, which is 0x00.
        /// </summary>
        public static bool SetExitCalibration(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            bool blnRet = false;
            try
            {
                Byte[] send = new byte[14];
                string strValue = "";
                send[0] = Convert.ToByte("00");
                strValue = "0E";
                send[1] = (byte)(Convert.ToInt16(strValue, 16));
                strValue = "55";
                // This 0x55 is the command byte. It is not part of the filler that starts at byte
                // 4.
                send[2] = (byte)(Convert.ToInt16(strValue, 16));
                strValue = "00";
                send[3] = (byte)(Convert.ToInt16(strValue, 16));
                strValue = "55";
                send[4] = (byte)(Convert.ToInt16(strValue, 16));
                send[5] = (byte)(Convert.ToInt16(strValue, 16));
                send[6] = (byte)(Convert.ToInt16(strValue, 16));
                send[7] = (byte)(Convert.ToInt16(strValue, 16));
                send[8] = (byte)(Convert.ToInt16(strValue, 16));
                send[9] = (byte)(Convert.ToInt16(strValue, 16));
                send[10] = (byte)(Convert.ToInt16(strValue, 16));
                send[11] = (byte)(Convert.ToInt16(strValue, 16));

                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            blnRet = GlobalClass.mdbs.SendCalibration(send);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (!GlobalClass.mdbs.Close()) return false;
                            return blnRet;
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
                        blnRet = GlobalClass.mdbsTcpIP.SendCalibration(strIP, iPort, send);
                        strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                        return blnRet;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends 0E A0 00 with 0x55 filler. The A0 command byte is shared with SetUIFullCalibration
        /// (sub-command 01), SetPhasicCalibration (05) and SetSaveCalibration (0F), so byte 3 is
        /// what picks the step. Unlike the save step, the address byte here depends on the meter's
        /// software version.
        /// </summary>
        public static bool SetUIZeroCalibration(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            bool blnRet = false;
            try
            {
                Byte[] send = new byte[14];
                string strValue = "";

                // ToUpper makes the test case-insensitive, and Contains matches the text anywhere:
                // "aotest.1000" and "X-AOTEST.1000B" both select the device address. A null
                // SoftWareVersion throws NullReferenceException, which is rethrown.
                if (DigitalDisplayValue.SoftWareVersion.ToUpper().Contains("AOTEST.1000"))
                {
                    // Convert.ToByte parses the address as hex 00 to FF. Anything else throws,
                    // and the catch below rethrows it to the caller, so no frame is sent.
                    send[0] = Convert.ToByte(strDeviceAddress, 16);
                }
                else
                {
                    // Every other version gets address 0x00, the same value the enter, exit, save
                    // and reset frames always send.
                    send[0] = Convert.ToByte("00");
                }
                   
                strValue = "0E";
                send[1] = (byte)(Convert.ToInt16(strValue, 16));
                strValue = "A0";
                send[2] = (byte)(Convert.ToInt16(strValue, 16));
                // Sub-command 0x00 is the only byte that separates this frame from the full
                // calibration frame, which sends 0x01.
                strValue = "00";
                send[3] = (byte)(Convert.ToInt16(strValue, 16));
                strValue = "55";
                send[4] = (byte)(Convert.ToInt16(strValue, 16));
                send[5] = (byte)(Convert.ToInt16(strValue, 16));
                send[6] = (byte)(Convert.ToInt16(strValue, 16));
                send[7] = (byte)(Convert.ToInt16(strValue, 16));
                send[8] = (byte)(Convert.ToInt16(strValue, 16));
                send[9] = (byte)(Convert.ToInt16(strValue, 16));
                send[10] = (byte)(Convert.ToInt16(strValue, 16));
                send[11] = (byte)(Convert.ToInt16(strValue, 16));
                // Transport handling is the same as in SetEnterCalibration: serial for a null or
                // empty IP, with Open, send and Close under the lock, and TCP otherwise.
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            blnRet = GlobalClass.mdbs.SendCalibration(send);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (!GlobalClass.mdbs.Close()) return false;
                            return blnRet;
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
                        blnRet = GlobalClass.mdbsTcpIP.SendCalibration(strIP, iPort, send);
                        strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                        return blnRet;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Identical to SetUIZeroCalibration, including the AOTEST.1000 address rule, except that
        /// byte 3 is 0x01.
        /// </summary>
        public static bool SetUIFullCalibration(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            bool blnRet = false;
            try
            {
                Byte[] send = new byte[14];
                string strValue = "";

                if (DigitalDisplayValue.SoftWareVersion.ToUpper().Contains("AOTEST.1000"))
                {
                    // The hex parse here throws for any text outside 00 to FF, so such a call
                    // never reaches either transport.
                    send[0] = Convert.ToByte(strDeviceAddress, 16);
                }
                else
                {
                    send[0] = Convert.ToByte("00");
                }

                strValue = "0E";
                send[1] = (byte)(Convert.ToInt16(strValue, 16));
                strValue = "A0";
                send[2] = (byte)(Convert.ToInt16(strValue, 16));
                // This 0x01 sub-command is what a maintainer changes to retarget the frame within
                // the A0 group.
                strValue = "01";
                send[3] = (byte)(Convert.ToInt16(strValue, 16));
                strValue = "55";
                send[4] = (byte)(Convert.ToInt16(strValue, 16));
                send[5] = (byte)(Convert.ToInt16(strValue, 16));
                send[6] = (byte)(Convert.ToInt16(strValue, 16));
                send[7] = (byte)(Convert.ToInt16(strValue, 16));
                send[8] = (byte)(Convert.ToInt16(strValue, 16));
                send[9] = (byte)(Convert.ToInt16(strValue, 16));
                send[10] = (byte)(Convert.ToInt16(strValue, 16));
                send[11] = (byte)(Convert.ToInt16(strValue, 16));
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            blnRet = GlobalClass.mdbs.SendCalibration(send);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (!GlobalClass.mdbs.Close()) return false;
                            return blnRet;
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
                        blnRet = GlobalClass.mdbsTcpIP.SendCalibration(strIP, iPort, send);
                        strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                        return blnRet;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

       /// <summary>
       /// Same frame and address rule as SetUIZeroCalibration, with sub-command 0x05 in byte 3.
       /// </summary>
       public static bool SetPhasicCalibration(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            bool blnRet = false;
            try
            {
                Byte[] send = new byte[14];
                string strValue = "";

                if (DigitalDisplayValue.SoftWareVersion.ToUpper().Contains("AOTEST.1000"))
                {
                    send[0] = Convert.ToByte(strDeviceAddress, 16);
                }
                else
                {
                    send[0] = Convert.ToByte("00");
                }

                strValue = "0E";
                send[1] = (byte)(Convert.ToInt16(strValue, 16));
                strValue = "A0";
                send[2] = (byte)(Convert.ToInt16(strValue, 16));
                // 0x05 is the only difference from the zero and full frames. Bytes 4 to 11 are
                // still 0x55.
                strValue = "05";
                send[3] = (byte)(Convert.ToInt16(strValue, 16));
                strValue = "55";
                send[4] = (byte)(Convert.ToInt16(strValue, 16));
                send[5] = (byte)(Convert.ToInt16(strValue, 16));
                send[6] = (byte)(Convert.ToInt16(strValue, 16));
                send[7] = (byte)(Convert.ToInt16(strValue, 16));
                send[8] = (byte)(Convert.ToInt16(strValue, 16));
                send[9] = (byte)(Convert.ToInt16(strValue, 16));
                send[10] = (byte)(Convert.ToInt16(strValue, 16));
                send[11] = (byte)(Convert.ToInt16(strValue, 16));
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            blnRet = GlobalClass.mdbs.SendCalibration(send);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (!GlobalClass.mdbs.Close()) return false;
                            return blnRet;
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
                        blnRet = GlobalClass.mdbsTcpIP.SendCalibration(strIP, iPort, send);
                        strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                        return blnRet;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends A0 with sub-command 0x0F. The address byte is fixed at 0x00 even when the meter
        /// reports AOTEST.1000, unlike in the zero, full and phasic frames.
        /// </summary>
        public static bool SetSaveCalibration(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            bool blnRet = false;
            try
            {
                Byte[] send = new byte[14];
                string strValue = "";
                // The address is decimal-parsed "00", so it is always 0x00. No software-version
                // check is made here.
                send[0] = Convert.ToByte("00");
                strValue = "0E";
                send[1] = (byte)(Convert.ToInt16(strValue, 16));
                strValue = "A0";
                send[2] = (byte)(Convert.ToInt16(strValue, 16));
                strValue = "0F";
                send[3] = (byte)(Convert.ToInt16(strValue, 16));
                strValue = "55";
                send[4] = (byte)(Convert.ToInt16(strValue, 16));
                send[5] = (byte)(Convert.ToInt16(strValue, 16));
                send[6] = (byte)(Convert.ToInt16(strValue, 16));
                send[7] = (byte)(Convert.ToInt16(strValue, 16));
                send[8] = (byte)(Convert.ToInt16(strValue, 16));
                send[9] = (byte)(Convert.ToInt16(strValue, 16));
                send[10] = (byte)(Convert.ToInt16(strValue, 16));
                send[11] = (byte)(Convert.ToInt16(strValue, 16));

                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            blnRet = GlobalClass.mdbs.SendCalibration(send);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (!GlobalClass.mdbs.Close()) return false;
                            return blnRet;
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
                        blnRet = GlobalClass.mdbsTcpIP.SendCalibration(strIP, iPort, send);
                        strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                        return blnRet;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Builds a 0E A1 frame that carries caller data, unlike the fixed frames. Byte 3 holds the
        /// channel, byte 4 is 0x00, byte 5 holds a code chosen from strModulus, and bytes 6 and 7
        /// hold the PWM value high byte first. Only bytes 8 to 11 are 0x55 filler.
        /// </summary>
        public static bool SetAOCalibration(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, string strChannel, int iPWMvalue, string strModulus, string strF, MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            bool blnRet = false;
            try
            {
                Byte[] send = new byte[14];
                string strValue = "";
                // The device address is used only when the upper-cased version contains "UI-9K1."
                // or "UI-9K4.". Because of the trailing dot, "UI-9K1.2" matches but "UI-9K10" does
                // not. A null version throws NullReferenceException.
                if (DigitalDisplayValue.SoftWareVersion.ToUpper().Contains("UI-9K1.") || DigitalDisplayValue.SoftWareVersion.ToUpper().Contains("UI-9K4."))                
                {
                    // The address is parsed as hex. "0A" gives 10, while text above FF or non-hex
                    // text throws before anything is sent.
                    send[0] = Convert.ToByte(strDeviceAddress, 16);
                }
                else
                {
                    send[0] = Convert.ToByte("00");
                }

                strValue = "0E";
                send[1] = (byte)(Convert.ToInt16(strValue, 16));
                strValue = "A1";
                send[2] = (byte)(Convert.ToInt16(strValue, 16));
                // The channel is parsed as decimal, unlike the hex address, and then cut to its
                // low byte: "3" gives 0x03, "257" gives 0x01 and "-1" gives 0xFF. Text that is not
                // a number or is out of Int16 range throws FormatException or OverflowException.
                send[3] = (byte)Convert.ToInt16(strChannel);
                strValue = "00";
                send[4] = (byte)(Convert.ToInt16(strValue, 16));

                // Cases compare exact text. "0.5" gives 0x03, but "0.50", ".5" or null fall to the
                // default and send 0x01, the same code as "0.0".
                switch (strModulus)
                {
                    case "0.0":
                        strValue = "01";
                        send[5] = (byte)(Convert.ToInt16(strValue, 16));
                        break;
                    case "0.2":
                        strValue = "02";
                        send[5] = (byte)(Convert.ToInt16(strValue, 16));
                        break;
                    case "0.5":
                        strValue = "03";
                        send[5] = (byte)(Convert.ToInt16(strValue, 16));
                        break;
                    case "0.6":
                        strValue = "04";
                        send[5] = (byte)(Convert.ToInt16(strValue, 16));
                        break;
                    case "1.0":
                        strValue = "05";
                        send[5] = (byte)(Convert.ToInt16(strValue, 16));
                        break;
                    case "-1.0":
                        strValue = "06";
                        send[5] = (byte)(Convert.ToInt16(strValue, 16));
                        break;
                    default:
                        strValue = "01";
                        send[5] = (byte)(Convert.ToInt16(strValue, 16));
                        break;
                }

                // High byte first: for iPWMvalue 1000 (0x03E8), send[6] is 0x03 and send[7] is
                // 0xE8. In an unchecked context the UInt16 cast keeps the low 16 bits, so 70000
                // (0x11170) is sent as 0x1170 and -1 as FF FF.
                send[6] = (byte)((UInt16)iPWMvalue >> 8);
                // The byte cast keeps the low eight bits of the int. That is the same low byte the
                // UInt16 cast above would give, so bytes 6 and 7 always describe one 16-bit value.
                send[7] = (byte)(iPWMvalue);
                // Filler starts at byte 8 here, not byte 4, because bytes 4 to 7 carry data in
                // this frame.
                strValue = "55";
                send[8] = (byte)(Convert.ToInt16(strValue, 16));
                send[9] = (byte)(Convert.ToInt16(strValue, 16));
                send[10] = (byte)(Convert.ToInt16(strValue, 16));
                send[11] = (byte)(Convert.ToInt16(strValue, 16));

                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            blnRet = GlobalClass.mdbs.SendCalibration(send);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (!GlobalClass.mdbs.Close()) return false;
                            return blnRet;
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
                        blnRet = GlobalClass.mdbsTcpIP.SendCalibration(strIP, iPort, send);
                        strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                        return blnRet;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends A1 with sub-command 0x0F and 0x55 filler. It uses the same UI-9K1./UI-9K4. address
        /// rule as SetAOCalibration, so both AO steps reach the same address byte.
        /// </summary>
        public static bool SetAOSaveCalibration(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            bool blnRet = false;
            try
            {
                Byte[] send = new byte[14];
                string strValue = "";

                if (DigitalDisplayValue.SoftWareVersion.ToUpper().Contains("UI-9K1.") || DigitalDisplayValue.SoftWareVersion.ToUpper().Contains("UI-9K4."))                
                {
                    send[0] = Convert.ToByte(strDeviceAddress, 16);
                }
                else  
                {
                    send[0] = Convert.ToByte("00");
                }
                    

                strValue = "0E";
                send[1] = (byte)(Convert.ToInt16(strValue, 16));
                strValue = "A1";
                send[2] = (byte)(Convert.ToInt16(strValue, 16));
                // 0x0F is also the save sub-command in the A0 group. Byte 2 (A1 or A0) decides
                // which group it applies to.
                strValue = "0F";
                send[3] = (byte)(Convert.ToInt16(strValue, 16));
                strValue = "55";
                send[4] = (byte)(Convert.ToInt16(strValue, 16));
                send[5] = (byte)(Convert.ToInt16(strValue, 16));
                send[6] = (byte)(Convert.ToInt16(strValue, 16));
                send[7] = (byte)(Convert.ToInt16(strValue, 16));
                send[8] = (byte)(Convert.ToInt16(strValue, 16));
                send[9] = (byte)(Convert.ToInt16(strValue, 16));
                send[10] = (byte)(Convert.ToInt16(strValue, 16));
                send[11] = (byte)(Convert.ToInt16(strValue, 16));

                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            blnRet = GlobalClass.mdbs.SendCalibration(send);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (!GlobalClass.mdbs.Close()) return false;
                            return blnRet;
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
                        blnRet = GlobalClass.mdbsTcpIP.SendCalibration(strIP, iPort, send);
                        strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                        return blnRet;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends command byte 0xA5 with sub-command 0x0F and address 0x00. SetCommDefault uses the
        /// same command byte with sub-command 0x1F, so byte 3 alone keeps the two apart.
        /// </summary>
        public static bool SetReset(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            bool blnRet = false;
            try
            {
                Byte[] send = new byte[14];
                string strValue = "";
                send[0] = Convert.ToByte("00");
                strValue = "0E";
                send[1] = (byte)(Convert.ToInt16(strValue, 16));
                strValue = "A5";
                send[2] = (byte)(Convert.ToInt16(strValue, 16));
                // Mixing up 0x0F here and 0x1F in SetCommDefault would swap the two commands,
                // because the rest of both frames is identical.
                strValue = "0F";
                send[3] = (byte)(Convert.ToInt16(strValue, 16));
                strValue = "55";
                send[4] = (byte)(Convert.ToInt16(strValue, 16));
                send[5] = (byte)(Convert.ToInt16(strValue, 16));
                send[6] = (byte)(Convert.ToInt16(strValue, 16));
                send[7] = (byte)(Convert.ToInt16(strValue, 16));
                send[8] = (byte)(Convert.ToInt16(strValue, 16));
                send[9] = (byte)(Convert.ToInt16(strValue, 16));
                send[10] = (byte)(Convert.ToInt16(strValue, 16));
                send[11] = (byte)(Convert.ToInt16(strValue, 16));

                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            blnRet = GlobalClass.mdbs.SendCalibration(send);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (!GlobalClass.mdbs.Close()) return false;
                            return blnRet;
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
                        blnRet = GlobalClass.mdbsTcpIP.SendCalibration(strIP, iPort, send);
                        strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                        return blnRet;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Writes three holding registers starting at "802" with the values 1, 2 and 0, using
        /// Modbus function 16 rather than the 14-byte frame the other commands use. Unlike the
        /// other methods, databits arrives as a string.
        /// </summary>
        public static bool ResetComm(string strIP, int iPort, string portName, int baudRate, string databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            bool blnRet = false;
            try
            {
                // Int16 is the element type handed to SendFc16. The array length must match the
                // count of 3 passed below.
                Int16[] dataSended = new Int16[3];
                dataSended[0] = 0x0001;
                dataSended[1] = 0x0002;
                dataSended[2] = 0x0000;
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        // databits is parsed as a decimal int before Open runs. Non-numeric text
                        // throws FormatException and null throws ArgumentNullException, so the
                        // port is never opened in those cases.
                        if (GlobalClass.mdbs.Open(portName, baudRate, Int32.Parse(databits), parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // Here strDeviceAddress is actually sent as the Modbus slave address.
                            // The frame-based methods only use it for some software versions.
                            blnRet = GlobalClass.mdbs.SendFc16(strDeviceAddress, "802", 3, dataSended);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (!GlobalClass.mdbs.Close()) return false;
                            return blnRet;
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
                        // The TCP overload takes IP and port ahead of the same slave address,
                        // start register "802", count and data. Here too this code neither opens
                        // nor closes anything.
                        blnRet = GlobalClass.mdbsTcpIP.SendFc16(strIP, iPort, strDeviceAddress, "802", 3, dataSended);
                        strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                        return blnRet;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends 0E A5 1F with 0x55 filler and address 0x00. Only the sub-command separates it from
        /// SetReset.
        /// </summary>
        public static bool SetCommDefault(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            bool blnRet = false;
            try
            {
                Byte[] send = new byte[14];
                string strValue = "";
                send[0] = Convert.ToByte("00");
                strValue = "0E";
                send[1] = (byte)(Convert.ToInt16(strValue, 16));
                strValue = "A5";
                send[2] = (byte)(Convert.ToInt16(strValue, 16));
                strValue = "1F";
                send[3] = (byte)(Convert.ToInt16(strValue, 16));
                strValue = "55";
                send[4] = (byte)(Convert.ToInt16(strValue, 16));
                send[5] = (byte)(Convert.ToInt16(strValue, 16));
                send[6] = (byte)(Convert.ToInt16(strValue, 16));
                send[7] = (byte)(Convert.ToInt16(strValue, 16));
                send[8] = (byte)(Convert.ToInt16(strValue, 16));
                send[9] = (byte)(Convert.ToInt16(strValue, 16));
                send[10] = (byte)(Convert.ToInt16(strValue, 16));
                send[11] = (byte)(Convert.ToInt16(strValue, 16));

                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            blnRet = GlobalClass.mdbs.SendCalibration(send);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (!GlobalClass.mdbs.Close()) return false;
                            return blnRet;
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
                        blnRet = GlobalClass.mdbsTcpIP.SendCalibration(strIP, iPort, send);
                        strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                        return blnRet;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads one holding register at "38" with Modbus function 03 over the serial client only;
        /// there is no TCP branch. On success it copies the value into
        /// clsDigitalDisplayValue.Have38400. The return values of Open and Close are not checked,
        /// so blnRet reflects only SendFc03.
        /// </summary>
        public static bool GetBaseData(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsDigitalDisplay clsDigitalDisplayValue, ref string strMsg)
        {
            bool blnRet = false;
            try
            {
                // One slot matches the count of 1 requested. It is passed by ref so SendFc03 can
                // fill or replace it.
                UInt16[] meterInfo = new UInt16[1];

                lock (GlobalClass.mdbs)
                {
                    GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);

                    if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "38", 1, ref meterInfo))
                    {
                        blnRet = true;
                    }
                    else
                    {
                        // strMsg is written only on failure. On success the caller's previous text
                        // is left as it was.
                        strMsg = GlobalClass.mdbs.modbusStatus;
                    }
                    // Close runs before the lock is released, so the next caller to take the lock
                    // finds the port in the state this call left it in.
                    GlobalClass.mdbs.Close();
                }
                // The caller's object is touched only after a successful read. A failed read
                // leaves Have38400 unchanged, and a null clsDigitalDisplayValue throws only on the
                // success path, after the read has finished.
                if (blnRet == true)
                {
                    clsDigitalDisplayValue.Have38400 = meterInfo[0];
                }
                return blnRet;
            }
            catch (Exception ex)
            {
                // Exceptions from Open, SendFc03 or Close inside the lock release the lock as they
                // leave and reach the caller unchanged.
                throw ex;
            }
        }
    }
}
