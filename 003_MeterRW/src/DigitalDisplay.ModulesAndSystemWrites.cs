/*
 * Reads measurement, protocol and module data from a digital display meter and writes its display,
 * range and sampling settings. The transport is picked per call: when strIP is null or empty the
 * serial parameters are used, otherwise strIP and iPort. Reads turn raw 16-bit values into
 * decimals by fixed divisors (10 for voltages, 100 for frequency, 1000 for currents, powers and
 * power factors) and store them in a DigitalDisplay struct passed by ref or in a ClsDigitalDisplay
 * object. Serial paths lock a shared GlobalClass connection, open it, do their work and close it.
 * On failure most methods return false with strMsg taken from the connection status.
 */
using System;
using MeterDataStructure;
using BaseData;
namespace MeterRW
{
    public partial class DigitalDisplay
    {
        /// <summary>
        /// Reads 32 consecutive 16-bit registers through SharingFunction.GETorSET and scales each
        /// into the matching _104 field of the object. The object is changed in place and needs no
        /// ref, since it is a class instance. On a failed read every field is set to zero.
        /// </summary>
        public static bool GetIEC104_Parameter2(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress,
                                                    ClsDigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            bool bStatus = false;
            try
            {
                // GETorSET fills this array by ref, and the field mapping below assumes all 32
                // entries are present: index 0 is Ua_104 and index 31 is I0_104.
                ushort[] ushtTemp = new ushort[32];
                // Function code "03" with start address "0960" and null write data makes this a
                // read; strMsg is set by GETorSET.
                bStatus = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "0960", null, ref ushtTemp, ref strMsg);
                if (bStatus)
                {
                    // Voltages are divided by 10, so a raw 2205 becomes 220.5. The values are
                    // unsigned, so they range from 0 to 6553.5.
                    DigitalDisplayValue.Ua_104 = (decimal)ushtTemp[0] / 10; DigitalDisplayValue.Ub_104 = (decimal)ushtTemp[1] / 10;
                    DigitalDisplayValue.Uc_104 = (decimal)ushtTemp[2] / 10;
                    // Currents, powers and power factors are divided by 1000, so a raw 1500 in
                    // ushtTemp[6] gives Ia_104 = 1.5.
                    DigitalDisplayValue.Uab_104 = (decimal)ushtTemp[3] / 10; DigitalDisplayValue.Ubc_104 = (decimal)ushtTemp[4] / 10; DigitalDisplayValue.Uca_104 = (decimal)ushtTemp[5] / 10; DigitalDisplayValue.Ia_104 = (decimal)ushtTemp[6] / 1000;
                    DigitalDisplayValue.Ib_104 = (decimal)ushtTemp[7] / 1000; DigitalDisplayValue.Ic_104 = (decimal)ushtTemp[8] / 1000; DigitalDisplayValue.Pa_104 = (decimal)ushtTemp[9] / 1000;
                    DigitalDisplayValue.Pb_104 = (decimal)ushtTemp[10] / 1000; DigitalDisplayValue.Pc_104 = (decimal)ushtTemp[11] / 1000; DigitalDisplayValue.P_104 = (decimal)ushtTemp[12] / 1000; DigitalDisplayValue.Qa_104 = (decimal)ushtTemp[13] / 1000;
                    DigitalDisplayValue.Qb_104 = (decimal)ushtTemp[14] / 1000; DigitalDisplayValue.Qc_104 = (decimal)ushtTemp[15] / 1000; DigitalDisplayValue.Q_104 = (decimal)ushtTemp[16] / 1000; DigitalDisplayValue.S_104 = (decimal)ushtTemp[17] / 1000;
                    // Frequency uses divisor 100, so a raw 5000 gives F_104 = 50. RemoteSet_104 is
                    // copied unscaled as an int.
                    DigitalDisplayValue.PF_104 = (decimal)ushtTemp[18] / 1000; DigitalDisplayValue.F_104 = (decimal)ushtTemp[19] / 100; DigitalDisplayValue.RemoteSet_104 = (int)ushtTemp[20];
                    DigitalDisplayValue.Ulnag_104 = (decimal)ushtTemp[21] / 10; DigitalDisplayValue.Ullag_104 = (decimal)ushtTemp[22] / 10;
                    DigitalDisplayValue.Iag_104 = (decimal)ushtTemp[23] / 1000; DigitalDisplayValue.Sa_104 = (decimal)ushtTemp[24] / 1000; DigitalDisplayValue.Sb_104 = (decimal)ushtTemp[25] / 1000;
                    DigitalDisplayValue.Sc_104 = (decimal)ushtTemp[26] / 1000; DigitalDisplayValue.PFa_104 = (decimal)ushtTemp[27] / 1000;
                    DigitalDisplayValue.PFb_104 = (decimal)ushtTemp[28] / 1000; DigitalDisplayValue.PFc_104 = (decimal)ushtTemp[29] / 1000;
                    // The last two registers, index 30 and 31, hold U0_104 (divided by 10) and
                    // I0_104 (divided by 1000).
                    DigitalDisplayValue.U0_104 = (decimal)ushtTemp[30] / 10; DigitalDisplayValue.I0_104 = (decimal)ushtTemp[31] / 1000;
                }
                else
                {
                    // A failed read clears every field, so no value from an earlier successful
                    // read stays on the object.
                    DigitalDisplayValue.Ua_104 = 0; DigitalDisplayValue.Ub_104 = 0;
                    DigitalDisplayValue.Uc_104 = 0;
                    DigitalDisplayValue.Uab_104 = 0; DigitalDisplayValue.Ubc_104 = 0; DigitalDisplayValue.Uca_104 = 0; DigitalDisplayValue.Ia_104 = 0;
                    DigitalDisplayValue.Ib_104 = 0; DigitalDisplayValue.Ic_104 = 0; DigitalDisplayValue.Pa_104 = 0;
                    DigitalDisplayValue.Pb_104 = 0; DigitalDisplayValue.Pc_104 = 0; DigitalDisplayValue.P_104 = 0; DigitalDisplayValue.Qa_104 = 0;
                    DigitalDisplayValue.Qb_104 = 0; DigitalDisplayValue.Qc_104 = 0; DigitalDisplayValue.Q_104 = 0; DigitalDisplayValue.S_104 = 0;
                    DigitalDisplayValue.PF_104 = 0; DigitalDisplayValue.F_104 = 0; DigitalDisplayValue.RemoteSet_104 = 0;
                    DigitalDisplayValue.Ulnag_104 = 0; DigitalDisplayValue.Ullag_104 = 0;
                    DigitalDisplayValue.Iag_104 = 0; DigitalDisplayValue.Sa_104 = 0; DigitalDisplayValue.Sb_104 = 0;
                    DigitalDisplayValue.Sc_104 = 0; DigitalDisplayValue.PFa_104 = 0;
                    DigitalDisplayValue.PFb_104 = 0; DigitalDisplayValue.PFc_104 = 0;
                    DigitalDisplayValue.U0_104 = 0; DigitalDisplayValue.I0_104 = 0;
                }
                // Returns the GETorSET result; on false, strMsg holds its status text.
                return bStatus;
            }
            catch (Exception e)
            {
                // Any exception from the read or from the field assignments is passed on to the
                // caller.
                throw e;
            }
        }

        /// <summary>
        /// Reads a 96-byte block over an IEC link: serial through GlobalClass.iec101 when strIP is
        /// empty, otherwise TCP through GlobalClass.iec1043. It then decodes signed 16-bit values
        /// at fixed byte offsets into the struct passed by ref. Unlike the register-based reader, a
        /// failed read leaves the struct's fields as they were.
        /// </summary>
        public static bool GetIEC104Parameter_IEC101104(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress,
                                                ref MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            bool bStatus = false;
            try
            {
                // Sized at 96 bytes, twice the count 48 passed to Control_Read. The last field
                // decoded sits at offset 94, so it reads the final two bytes.
                byte[] btaTempValue = new byte[96];

                // An empty or null IP chooses the serial IEC path; any other string chooses the
                // TCP path.
                if (string.IsNullOrEmpty(strIP))
                {
                    // iAPDU starts at 0 and is handed by ref from LinkInitialization to
                    // Control_Read. The lock makes callers sharing GlobalClass.iec101 use the
                    // serial link one at a time.
                    int iAPDU = 0; lock (GlobalClass.iec101)
                    {
                        // When Open fails, no link setup or read is tried and the status text is
                        // returned in strMsg.
                        if (GlobalClass.iec101.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // The link must be initialised before Control_Read; this call may
                            // update iAPDU, which the read then uses.
                            if (GlobalClass.iec101.LinkInitialization(strDeviceAddress, ref iAPDU))
                            {
                                // Reads 48 units starting at 25089 into btaTempValue; only a true
                                // result lets the decoding below run.
                                if (GlobalClass.iec101.Control_Read(strDeviceAddress, ref iAPDU, 25089, 48, ref btaTempValue))
                                {
                                    bStatus = true;
                                }
                                else
                                {
                                    // A failed read reports the driver's IECStatus text to the
                                    // caller.
                                    strMsg = GlobalClass.iec101.IECStatus;
                                    bStatus = false;
                                }
                            }
                            else
                            {
                                strMsg = GlobalClass.iec101.IECStatus;
                                bStatus = false;
                            }
                            // Close runs whenever Open succeeded, whether link setup or the read
                            // then passed or failed.
                            GlobalClass.iec101.Close();
                        }
                        else
                        {
                            // If Open failed, Close is not called.
                            strMsg = GlobalClass.iec101.IECStatus;
                            bStatus = false;
                        }
                    }
                }
                else
                {
                    // The TCP path locks the shared iec1043 object so that concurrent callers do
                    // not interleave requests on it.
                    lock (GlobalClass.iec1043)
                    {
                        // Opens by IP and port; strDeviceAddress is only used in the read that
                        // follows.
                        if (GlobalClass.iec1043.Open(strIP, iPort))
                        {
                            // Unlike the serial path, there is no link initialisation step and no
                            // APDU counter here.
                            if (GlobalClass.iec1043.Control_Read(strDeviceAddress, 25089, 48, ref btaTempValue))
                            {
                                bStatus = true;
                            }
                            else
                            {
                                strMsg = GlobalClass.iec1043.IECStatus;
                                bStatus = false;
                            }
                        }
                        else
                        {
                            strMsg = GlobalClass.iec1043.IECStatus;
                            bStatus = false;
                        }
                    }
                }
                // Decoding runs only after a successful read. On failure the struct keeps its
                // previous values and only strMsg changes.
                if (bStatus)
                {
                    // Each field is a signed 16-bit value at an even byte offset, read with
                    // BitConverter in the machine's byte order. Bytes 0 to 7 are not mapped to any
                    // field.
                    DigitalDisplayValue.InformationAdd_104 = BitConverter.ToInt16(btaTempValue, 8);
                    DigitalDisplayValue.Type_YaoCe_104 = BitConverter.ToInt16(btaTempValue, 10);
                    DigitalDisplayValue.Type_YaoXin_104 = BitConverter.ToInt16(btaTempValue, 12);
                    DigitalDisplayValue.Type_YaoKong_104 = BitConverter.ToInt16(btaTempValue, 14);
                    // T0_104 to T3_104 occupy offsets 16 to 22. Bytes 24 to 27 are skipped before
                    // BackScan_104 at offset 28.
                    DigitalDisplayValue.T0_104 = BitConverter.ToInt16(btaTempValue, 16);
                    DigitalDisplayValue.T1_104 = BitConverter.ToInt16(btaTempValue, 18);
                    DigitalDisplayValue.T2_104 = BitConverter.ToInt16(btaTempValue, 20);
                    DigitalDisplayValue.T3_104 = BitConverter.ToInt16(btaTempValue, 22);
                    DigitalDisplayValue.BackScan_104 = BitConverter.ToInt16(btaTempValue, 28);
                    DigitalDisplayValue.CyclicCirculate_104 = BitConverter.ToInt16(btaTempValue, 30);
                    // These values are signed, so negative readings are kept: raw 2205 gives
                    // 220.5, and raw -500 at offset 56 gives P_104 = -0.5.
                    DigitalDisplayValue.Ua_104 = (decimal)BitConverter.ToInt16(btaTempValue, 32) / 10;
                    DigitalDisplayValue.Ub_104 = (decimal)BitConverter.ToInt16(btaTempValue, 34) / 10;
                    DigitalDisplayValue.Uc_104 = (decimal)BitConverter.ToInt16(btaTempValue, 36) / 10;
                    DigitalDisplayValue.Uab_104 = (decimal)BitConverter.ToInt16(btaTempValue, 38) / 10;
                    DigitalDisplayValue.Ubc_104 = (decimal)BitConverter.ToInt16(btaTempValue, 40) / 10;
                    DigitalDisplayValue.Uca_104 = (decimal)BitConverter.ToInt16(btaTempValue, 42) / 10;
                    DigitalDisplayValue.Ia_104 = (decimal)BitConverter.ToInt16(btaTempValue, 44) / 1000;
                    DigitalDisplayValue.Ib_104 = (decimal)BitConverter.ToInt16(btaTempValue, 46) / 1000;
                    DigitalDisplayValue.Ic_104 = (decimal)BitConverter.ToInt16(btaTempValue, 48) / 1000;
                    DigitalDisplayValue.Pa_104 = (decimal)BitConverter.ToInt16(btaTempValue, 50) / 1000;
                    DigitalDisplayValue.Pb_104 = (decimal)BitConverter.ToInt16(btaTempValue, 52) / 1000;
                    DigitalDisplayValue.Pc_104 = (decimal)BitConverter.ToInt16(btaTempValue, 54) / 1000;
                    DigitalDisplayValue.P_104 = (decimal)BitConverter.ToInt16(btaTempValue, 56) / 1000;
                    DigitalDisplayValue.Qa_104 = (decimal)BitConverter.ToInt16(btaTempValue, 58) / 1000;
                    DigitalDisplayValue.Qb_104 = (decimal)BitConverter.ToInt16(btaTempValue, 60) / 1000;
                    DigitalDisplayValue.Qc_104 = (decimal)BitConverter.ToInt16(btaTempValue, 62) / 1000;
                    DigitalDisplayValue.Q_104 = (decimal)BitConverter.ToInt16(btaTempValue, 64) / 1000;
                    DigitalDisplayValue.S_104 = (decimal)BitConverter.ToInt16(btaTempValue, 66) / 1000;
                    DigitalDisplayValue.PF_104 = (decimal)BitConverter.ToInt16(btaTempValue, 68) / 1000;
                    // Frequency again uses divisor 100, so raw 4998 gives 49.98.
                    DigitalDisplayValue.F_104 = (decimal)BitConverter.ToInt16(btaTempValue, 70) / 100;
                    // RemoteSet_104 is stored unscaled, widened from Int16 to int.
                    DigitalDisplayValue.RemoteSet_104 = (int)BitConverter.ToInt16(btaTempValue, 72);
                    DigitalDisplayValue.Ulnag_104 = (decimal)BitConverter.ToInt16(btaTempValue, 74) / 10;
                    DigitalDisplayValue.Ullag_104 = (decimal)BitConverter.ToInt16(btaTempValue, 76) / 10;
                    DigitalDisplayValue.Iag_104 = (decimal)BitConverter.ToInt16(btaTempValue, 78) / 1000;
                    DigitalDisplayValue.Sa_104 = (decimal)BitConverter.ToInt16(btaTempValue, 80) / 1000;
                    DigitalDisplayValue.Sb_104 = (decimal)BitConverter.ToInt16(btaTempValue, 82) / 1000;
                    DigitalDisplayValue.Sc_104 = (decimal)BitConverter.ToInt16(btaTempValue, 84) / 1000;
                    DigitalDisplayValue.PFa_104 = (decimal)BitConverter.ToInt16(btaTempValue, 86) / 1000;
                    DigitalDisplayValue.PFb_104 = (decimal)BitConverter.ToInt16(btaTempValue, 88) / 1000;
                    DigitalDisplayValue.PFc_104 = (decimal)BitConverter.ToInt16(btaTempValue, 90) / 1000;
                    DigitalDisplayValue.U0_104 = (decimal)BitConverter.ToInt16(btaTempValue, 92) / 10;
                    // Offset 94 is the last two-byte slot of the 96-byte buffer.
                    DigitalDisplayValue.I0_104 = (decimal)BitConverter.ToInt16(btaTempValue, 94) / 1000;
                }
                // strMsg is only set on failure; a success leaves it as the caller passed it.
                return bStatus;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Same IEC read and decoding as the struct overload, but the result goes into a
        /// ClsDigitalDisplay object. The TCP path uses the connection GlobalClass.iec104[iRow]
        /// instead of one shared TCP object. iRow is ignored when strIP is empty.
        /// </summary>
        public static bool GetIEC104Parameter_IEC101104(string strIP, int iPort,int iRow, string portName, int baudRate, int databits, string parity, string stopBits,int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, 
                                            ClsDigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            bool bStatus = false;
            try
            {
                byte[] btaTempValue = new byte[96];

                if (string.IsNullOrEmpty(strIP))
                {
                    // The serial branch matches the struct overload step for step and takes the
                    // same GlobalClass.iec101 lock, so both overloads are serialised against each
                    // other.
                    int iAPDU = 0; lock (GlobalClass.iec101)
                    {
                        if (GlobalClass.iec101.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            if (GlobalClass.iec101.LinkInitialization(strDeviceAddress, ref iAPDU))
                            {
                                if (GlobalClass.iec101.Control_Read(strDeviceAddress, ref iAPDU, 25089, 48, ref btaTempValue))
                                {
                                    bStatus = true;
                                }
                                else
                                {
                                    strMsg = GlobalClass.iec101.IECStatus;
                                    bStatus = false;
                                }
                            }
                            else
                            {
                                strMsg = GlobalClass.iec101.IECStatus;
                                bStatus = false;
                            }
                            GlobalClass.iec101.Close();
                        }
                        else
                        {
                            strMsg = GlobalClass.iec101.IECStatus;
                            bStatus = false;
                        }
                    }
                }
                else
                {
                    // Each iRow entry is locked separately, so reads on different rows can run at
                    // the same time while reads on the same row wait.
                    lock (GlobalClass.iec104[iRow])
                    {
                        if (GlobalClass.iec104[iRow].Open(strIP, iPort))
                        {
                            // Same start 25089 and count 48 as the serial read, so both transports
                            // fill the same byte layout.
                            if (GlobalClass.iec104[iRow].Control_Read(strDeviceAddress, 25089, 48, ref btaTempValue))
                            {
                                bStatus = true;
                            }
                            else
                            {
                                strMsg = GlobalClass.iec104[iRow].IECStatus;
                                bStatus = false;
                            }
                        }
                        else
                        {
                            strMsg = GlobalClass.iec104[iRow].IECStatus;
                            bStatus = false;
                        }
                    }
                }
                // The offsets and divisors match the struct overload. On failure the object's
                // fields are left untouched.
                if (bStatus)
                {
                    DigitalDisplayValue.InformationAdd_104 = BitConverter.ToInt16(btaTempValue, 8);
                    DigitalDisplayValue.Type_YaoCe_104 = BitConverter.ToInt16(btaTempValue, 10);
                    DigitalDisplayValue.Type_YaoXin_104 = BitConverter.ToInt16(btaTempValue, 12);
                    DigitalDisplayValue.Type_YaoKong_104 = BitConverter.ToInt16(btaTempValue, 14);
                    DigitalDisplayValue.T0_104 = BitConverter.ToInt16(btaTempValue, 16);
                    DigitalDisplayValue.T1_104 = BitConverter.ToInt16(btaTempValue, 18);
                    DigitalDisplayValue.T2_104 = BitConverter.ToInt16(btaTempValue, 20);
                    DigitalDisplayValue.T3_104 = BitConverter.ToInt16(btaTempValue, 22);
                    DigitalDisplayValue.BackScan_104 = BitConverter.ToInt16(btaTempValue, 28);
                    DigitalDisplayValue.CyclicCirculate_104 = BitConverter.ToInt16(btaTempValue, 30);
                    DigitalDisplayValue.Ua_104 = (decimal)BitConverter.ToInt16(btaTempValue, 32) / 10;
                    DigitalDisplayValue.Ub_104 = (decimal)BitConverter.ToInt16(btaTempValue, 34) / 10;
                    DigitalDisplayValue.Uc_104 = (decimal)BitConverter.ToInt16(btaTempValue, 36) / 10;
                    DigitalDisplayValue.Uab_104 = (decimal)BitConverter.ToInt16(btaTempValue, 38) / 10;
                    DigitalDisplayValue.Ubc_104 = (decimal)BitConverter.ToInt16(btaTempValue, 40) / 10;
                    DigitalDisplayValue.Uca_104 = (decimal)BitConverter.ToInt16(btaTempValue, 42) / 10;
                    DigitalDisplayValue.Ia_104 = (decimal)BitConverter.ToInt16(btaTempValue, 44) / 1000;
                    DigitalDisplayValue.Ib_104 = (decimal)BitConverter.ToInt16(btaTempValue, 46) / 1000;
                    DigitalDisplayValue.Ic_104 = (decimal)BitConverter.ToInt16(btaTempValue, 48) / 1000;
                    DigitalDisplayValue.Pa_104 = (decimal)BitConverter.ToInt16(btaTempValue, 50) / 1000;
                    DigitalDisplayValue.Pb_104 = (decimal)BitConverter.ToInt16(btaTempValue, 52) / 1000;
                    DigitalDisplayValue.Pc_104 = (decimal)BitConverter.ToInt16(btaTempValue, 54) / 1000;
                    DigitalDisplayValue.P_104 = (decimal)BitConverter.ToInt16(btaTempValue, 56) / 1000;
                    DigitalDisplayValue.Qa_104 = (decimal)BitConverter.ToInt16(btaTempValue, 58) / 1000;
                    DigitalDisplayValue.Qb_104 = (decimal)BitConverter.ToInt16(btaTempValue, 60) / 1000;
                    DigitalDisplayValue.Qc_104 = (decimal)BitConverter.ToInt16(btaTempValue, 62) / 1000;
                    DigitalDisplayValue.Q_104 = (decimal)BitConverter.ToInt16(btaTempValue, 64) / 1000;
                    DigitalDisplayValue.S_104 = (decimal)BitConverter.ToInt16(btaTempValue, 66) / 1000;
                    DigitalDisplayValue.PF_104 = (decimal)BitConverter.ToInt16(btaTempValue, 68) / 1000;
                    DigitalDisplayValue.F_104 = (decimal)BitConverter.ToInt16(btaTempValue, 70) / 100;
                    DigitalDisplayValue.RemoteSet_104 = (int)BitConverter.ToInt16(btaTempValue, 72);
                    DigitalDisplayValue.Ulnag_104 = (decimal)BitConverter.ToInt16(btaTempValue, 74) / 10;
                    DigitalDisplayValue.Ullag_104 = (decimal)BitConverter.ToInt16(btaTempValue, 76) / 10;
                    DigitalDisplayValue.Iag_104 = (decimal)BitConverter.ToInt16(btaTempValue, 78) / 1000;
                    DigitalDisplayValue.Sa_104 = (decimal)BitConverter.ToInt16(btaTempValue, 80) / 1000;
                    DigitalDisplayValue.Sb_104 = (decimal)BitConverter.ToInt16(btaTempValue, 82) / 1000;
                    DigitalDisplayValue.Sc_104 = (decimal)BitConverter.ToInt16(btaTempValue, 84) / 1000;
                    DigitalDisplayValue.PFa_104 = (decimal)BitConverter.ToInt16(btaTempValue, 86) / 1000;
                    DigitalDisplayValue.PFb_104 = (decimal)BitConverter.ToInt16(btaTempValue, 88) / 1000;
                    DigitalDisplayValue.PFc_104 = (decimal)BitConverter.ToInt16(btaTempValue, 90) / 1000;
                    DigitalDisplayValue.U0_104 = (decimal)BitConverter.ToInt16(btaTempValue, 92) / 10;
                    DigitalDisplayValue.I0_104 = (decimal)BitConverter.ToInt16(btaTempValue, 94) / 1000;
                }
                // Returns true only when Open and Control_Read both succeeded on the chosen
                // transport.
                return bStatus;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Reads 7 registers from address "2100" into the struct's module fields, including Shield.
        /// On failure it zeroes those fields and returns false.
        /// </summary>
        public static bool GetAloneModule(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress,
                                                ref MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            try
            {
                // Seven entries are read here, one more than the class overload, because the
                // struct version also fills Shield from index 6.
                ushort[] usTemValue = new ushort[7];
                // Function code "03" with null write data makes this a read of the module
                // information registers; strMsg carries GETorSET's status.
                if (SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "2100", null, ref usTemValue, ref strMsg))
                {
                    DigitalDisplayValue.Module_Communication = usTemValue[0];
                    DigitalDisplayValue.Module_AOs = usTemValue[1];
                    DigitalDisplayValue.Module_DIs = usTemValue[2];
                    DigitalDisplayValue.Module_DOs = usTemValue[3];
                    DigitalDisplayValue.Module_Ideotype = usTemValue[4];
                    // "X2" formats in hex with at least two digits, so 0x12 gives "12" and 0x1A3
                    // gives "1A3".
                    DigitalDisplayValue.strVersion_8B0 = usTemValue[5].ToString("X2");
                    // Shield is set only by this struct overload.
                    DigitalDisplayValue.Shield = usTemValue[6];
                    return true;
                }
                else
                {
                    // On failure the counts are zeroed, and the version string is set to "00", the
                    // same text a zero register gives through "X2".
                    DigitalDisplayValue.Module_Communication = 0;
                    DigitalDisplayValue.Module_AOs = 0;
                    DigitalDisplayValue.Module_DIs = 0;
                    DigitalDisplayValue.Module_DOs = 0;
                    DigitalDisplayValue.Module_Ideotype = 0;
                    DigitalDisplayValue.strVersion_8B0 = "00";
                    DigitalDisplayValue.Shield = 0;
                    return false;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Reads the same module registers at "2100" into a ClsDigitalDisplay object, but only the
        /// first six. Shield is neither read nor cleared.
        /// </summary>
        public static bool GetAloneModule(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, 
                                            ClsDigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            try
            {
                // With six entries, index 5 (the version) is the last one mapped.
                ushort[] usTemValue = new ushort[6];
                if (SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "2100", null, 
                                                        ref usTemValue, ref strMsg))
                {
                    DigitalDisplayValue.Module_Communication = usTemValue[0]; DigitalDisplayValue.Module_AOs = usTemValue[1];
                    DigitalDisplayValue.Module_DIs = usTemValue[2]; DigitalDisplayValue.Module_DOs = usTemValue[3];
                    DigitalDisplayValue.Module_Ideotype = usTemValue[4]; DigitalDisplayValue.strVersion_8B0 = usTemValue[5].ToString("X2");
                    return true;
                }
                else
                {
                    // Failure resets only the six fields this overload reads.
                    DigitalDisplayValue.Module_Communication = 0; DigitalDisplayValue.Module_AOs = 0;
                    DigitalDisplayValue.Module_DIs = 0; DigitalDisplayValue.Module_DOs = 0;
                    DigitalDisplayValue.Module_Ideotype = 0; DigitalDisplayValue.strVersion_8B0 = "00";
                    return false;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

       
        /// <summary>
        /// Writes the cycle display interval and LED brightness as two registers starting at "800",
        /// then RangeAbility to "805". The second write is sent only if the first succeeded. Each
        /// value is cast to short before sending.
        /// </summary>
        public static bool SetSystemSetting(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress,
                                        MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            bool bStatus = false;
            try
            {
                //显示参数
                short[] shtSystemSettingValue = new short[] {   (short)DigitalDisplayValue.CycShowInterval,
                                                                (short)DigitalDisplayValue.LEDLighteness};
                // RangeAbility goes in its own array because "805" does not follow on from the two
                // registers written at "800", so it needs a second function-16 request.
                short[] shtSystemSettingValueTO = new short[] { (short)DigitalDisplayValue.RangeAbility };

                // An empty IP uses the serial Modbus object, which must be opened and closed here.
                // The TCP object takes the IP and port on each call instead.
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        // When Open fails, false is returned without updating strMsg, so the
                        // caller still sees the text it passed in.
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // Order matters: CycShowInterval goes to the register at "800" and
                            // LEDLighteness to the next one, matching the array order.
                            bStatus = GlobalClass.mdbs.SendFc16(strDeviceAddress, "800", 2, shtSystemSettingValue);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (bStatus)
                            {
                                // A 150 ms pause before the second serial write gives the device
                                // time between frames. The TCP branch does not wait.
                                System.Threading.Thread.Sleep(150);
                                // strMsg is overwritten by this second write, so on return it
                                // describes the last request sent.
                                bStatus = GlobalClass.mdbs.SendFc16(strDeviceAddress, "805", 1, shtSystemSettingValueTO);
                                strMsg = GlobalClass.mdbs.modbusStatus;
                                // Close also decides the result: if Close fails, false is returned
                                // even when both writes succeeded.
                                if (GlobalClass.mdbs.Close())
                                {
                                    return bStatus;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                // After a failed first write the port is still closed, and the
                                // first write's status stays in strMsg.
                                if (GlobalClass.mdbs.Close())
                                {
                                    return bStatus;
                                }
                                else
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
                    // Serialises TCP writes on the shared mdbsTcpIP object.
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        // Same two-register write to "800" as the serial path, sent to
                        // strIP:iPort.
                        bStatus = GlobalClass.mdbsTcpIP.SendFc16(strIP, iPort, strDeviceAddress, "800", 2, shtSystemSettingValue);
                        strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                        if (bStatus)
                        {
                            // Runs only after the first write succeeded; its result becomes the
                            // return value.
                            bStatus = GlobalClass.mdbsTcpIP.SendFc16(strIP, iPort, strDeviceAddress, "805", 1, shtSystemSettingValueTO);
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            return bStatus;
                        }
                        else
                        {
                            return bStatus;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// 只改变显示参数时用此函数
        /// </summary>
        public static bool SetSystemSetting2(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress,
                                        MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            bool bStatus = false;
            try
            {
                //显示参数
                short[] shtSystemSettingValue = new short[] { 
                                                                (short)DigitalDisplayValue.LEDLighteness};
                // Unlike SetSystemSetting, only LEDLighteness is sent, as a single register at
                // "801", so the interval register at "800" is left unchanged. RangeAbility is
                // still written to "805" afterwards.
                short[] shtSystemSettingValueTO = new short[] { (short)DigitalDisplayValue.RangeAbility };
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // "801" is the second register of the pair that SetSystemSetting
                            // writes from "800", the one it fills with LEDLighteness.
                            bStatus = GlobalClass.mdbs.SendFc16(strDeviceAddress, "801", 1, shtSystemSettingValue);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (bStatus)
                            {
                                // Same 150 ms serial pause as SetSystemSetting before the range
                                // write.
                                System.Threading.Thread.Sleep(150);
                                bStatus = GlobalClass.mdbs.SendFc16(strDeviceAddress, "805", 1, shtSystemSettingValueTO);
                                strMsg = GlobalClass.mdbs.modbusStatus;
                                // As in SetSystemSetting, a failed Close turns the result into
                                // false.
                                if (GlobalClass.mdbs.Close())
                                {
                                    return bStatus;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                if (GlobalClass.mdbs.Close())
                                {
                                    return bStatus;
                                }
                                else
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
                        // On TCP the brightness write goes straight out with no Open or Close. The
                        // range write follows only on success.
                        bStatus = GlobalClass.mdbsTcpIP.SendFc16(strIP, iPort, strDeviceAddress, "801", 1, shtSystemSettingValue);
                        strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                        if (bStatus)
                        {
                            bStatus = GlobalClass.mdbsTcpIP.SendFc16(strIP, iPort, strDeviceAddress, "805", 1, shtSystemSettingValueTO);
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            return bStatus;
                        }
                        else
                        {
                            return bStatus;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Sets the device clock by handing every argument to SharingFunction.SetDataTime and
        /// returning its result. Transport choice and strMsg handling happen there.
        /// </summary>
        public static bool SetDataTime(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress,
                                            DateTime datetime, ref string strMsg)
        {
            try
            {
                // Any exception from the shared routine reaches the caller through the rethrow.
                return SharingFunction.SetDataTime(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, datetime, ref strMsg);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Writes SamplingSpeed as one register at "80B" over serial or TCP. It returns the write
        /// result, or false if the serial port fails to open or close.
        /// </summary>
        public static bool SetSamplingSpeed(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress,
                                        MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            bool bStatus = false;
            try
            {
                // The value is cast to short, since SendFc16 takes a short array.
                short[] shtSystemSettingValue = new short[] { (short)DigitalDisplayValue.SamplingSpeed };
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // A single register write, so there is no second request and no pause.
                            bStatus = GlobalClass.mdbs.SendFc16(strDeviceAddress, "80B", 1, shtSystemSettingValue);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            // The port is closed after the write whether it succeeded or not. A
                            // failed Close returns false.
                            if (GlobalClass.mdbs.Close())
                            {
                                return bStatus;
                            }
                            else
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
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        // The TCP write needs no Open or Close here; its status is copied to
                        // strMsg before returning.
                        bStatus = GlobalClass.mdbsTcpIP.SendFc16(strIP, iPort, strDeviceAddress, "80B", 1, shtSystemSettingValue);
                        strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                        return bStatus;
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
