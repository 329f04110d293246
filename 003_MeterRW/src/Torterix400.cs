/*
 * Reads and writes a meter's registers over Modbus, using the serial master when strIP is null or
 * empty and the TCP master otherwise, and moves the values into or out of a caller-owned
 * MeterDataStructure.ClsTorterix400. Most methods pass a function string, a hex start address and
 * a sized buffer to SharingFunction.GETorSET. The multi-block reads, the coil and input reads, the
 * pulse-count reads and the 14-byte calibration frames instead lock BaseData.GlobalClass.mdbs or
 * mdbsTcpIP and run Open, the requests and Close themselves. Every method returns a success flag,
 * copies status text into strMsg where the transport provides it, and passes exceptions up. Each
 * setter rebuilds the register layout that its matching getter decodes.
 */
using System;

using System.Text;

namespace MeterRW
{
    /// <summary>
    /// A static class with no fields. Every method takes the whole connection description on each
    /// call: IP and port for TCP, or port name, baud rate, data bits, parity, stop bits and the two
    /// timeouts for serial, plus the device address. The only state that lasts between calls is
    /// therefore the shared master objects in BaseData.GlobalClass and the ClsTorterix400 instance
    /// the caller passes in. Getters write into that instance and setters only read from it.
    /// </summary>
    public  class Torterix400
    {
        /// <summary>
        /// 接收《1级》的数据[模块0x04 - 功能码DWORD]
        /// </summary>
        public static bool GetFirstValue(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsTorterix400 clsTorterix400, ref string strMsg)
        {
            // Reads 24 floating-point values in one request, function "04" from start address
            // "06", into 48 16-bit registers with two registers per value. On success each
            // register pair is reassembled into one float. On failure every field this method owns
            // is set to zero, so after a failed read the caller does not see values from an
            // earlier successful one. The result is the flag from SharingFunction.GETorSET, which
            // also fills strMsg.
            try
            {
                bool bln = false;

                // 48 registers are 24 values of two registers each. The array length also sets the
                // loop bound below (48 / 2 = 24), so resizing the buffer changes how many switch
                // cases are visited.
                ushort[] iRecivedData = new ushort[48];

                //获取数据
                bln = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "04", "06", null, ref iRecivedData,  ref strMsg);
                

               

                if (bln == true)
                {
                    int iValue;

                    // k walks the 24 value slots. Slot k uses registers 2k and 2k+1, so slot 5 is
                    // built from registers 10 and 11.
                    for (int k = 0; k <( iRecivedData.Length /2); k++)
                    {
                        // iValue is reset on every pass. The assignment below overwrites it
                        // anyway, so each slot starts from a clean 32-bit word.
                        iValue = 0;

                        // The first register of each pair becomes the high word and the second the
                        // low word. For registers 0x4348 and 0x0000, the shift and add give
                        // 0x43480000. iValue is a signed int, so a high word of 0x8000 or more
                        // makes it negative. The 32 bits stay the same, and the bit pattern is all
                        // the float reinterpretation below needs.
                        iValue = iRecivedData[2 * k];

                        iValue <<= 16;

                        iValue += iRecivedData[2 * k + 1];

                        // Each case reinterprets the 32 bits as an IEEE 754 single.
                        // BitConverter.GetBytes writes the int in host byte order and ToSingle
                        // reads it back in the same order, so 0x43480000 becomes 200.0f. The float
                        // is widened to double, rounded, formatted with a fixed number of decimals
                        // and parsed back into a float. For example, 229.87654 is stored as
                        // 229.877.
                        switch (k)
                        {
                            case 0:
                                // Slots 0 to 8 (Ua1 through Ic1) keep three decimals.
                                // Math.Round(x, 3) and the "F3" format agree, so the format step
                                // only fixes the text that float.Parse reads back.
                                clsTorterix400.Ua1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 3).ToString("F3"));
                                break;
                            case 1:
                                clsTorterix400.Ub1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 3).ToString("F3"));
                                break;
                            case 2:
                                clsTorterix400.Uc1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 3).ToString("F3"));
                                break;
                            case 3:
                                clsTorterix400.Uab1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 3).ToString("F3"));
                                break;
                            case 4:
                                clsTorterix400.Ubc1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 3).ToString("F3"));
                                break;
                            case 5:
                                clsTorterix400.Uca1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 3).ToString("F3"));
                                break;
                            case 6:
                                // Ia1, Ib1 and Ic1 are slots 6, 7 and 8, built from registers
                                // 12–13, 14–15 and 16–17.
                                clsTorterix400.Ia1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 3).ToString("F3"));
                                break;
                            case 7:
                                clsTorterix400.Ib1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 3).ToString("F3"));
                                break;
                            case 8:
                                clsTorterix400.Ic1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 3).ToString("F3"));
                                break;
                            case 9:
                                // Slots 9 to 17 (Pa1 through S1) keep six decimals instead of
                                // three. Math.Round(x, 6) with "F6" turns 0.0123456789 into
                                // 0.012346, and float precision may then shift the last digit.
                                clsTorterix400.Pa1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 6).ToString("F6"));
                                break;
                            case 10:
                                clsTorterix400.Pb1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 6).ToString("F6"));
                                break;
                            case 11:
                                clsTorterix400.Pc1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 6).ToString("F6"));
                                break;
                            case 12:
                                // P1 is slot 12, built from registers 24 and 25. It sits after the
                                // three per-phase entries Pa1, Pb1 and Pc1.
                                clsTorterix400.P1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 6).ToString("F6"));
                                break;
                            case 13:
                                clsTorterix400.Qa1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 6).ToString("F6"));
                                break;
                            case 14:
                                clsTorterix400.Qb1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 6).ToString("F6"));

                                break;
                            case 15:
                                clsTorterix400.Qc1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 6).ToString("F6"));
                                break;
                            case 16:
                                // Q1 is slot 16 and S1 is slot 17. Only Q has per-phase slots in
                                // this block; S1 has no per-phase companions in this layout.
                                clsTorterix400.Q1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 6).ToString("F6"));
                                break;
                            case 17:
                                clsTorterix400.S1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 6).ToString("F6"));
                                break;
                            case 18:
                                // PF1, slot 18, goes back to three decimals.
                                clsTorterix400.PF1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 3).ToString("F3"));
                                break;
                            case 19:
                                // F1 is rounded to three decimals but formatted with "F2", so the
                                // stored value carries two decimals. 49.996 rounds to 49.996,
                                // formats as "50.00" and parses to 50.
                                clsTorterix400.F1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 3).ToString("F2"));
                                break;
                            case 20:
                                // Slots 20 to 23 are Ep_plus1, Ep_minus1, Eq_plus1 and Eq_minus1,
                                // each with three decimals. Slot 23 is the last one visited,
                                // because the loop stops at 48 / 2 = 24.
                                clsTorterix400.Ep_plus1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 3).ToString("F3"));
                                break;
                            case 21:
                                clsTorterix400.Ep_minus1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 3).ToString("F3"));
                                break;
                            case 22:
                                clsTorterix400.Eq_plus1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 3).ToString("F3"));
                                break;
                            case 23:
                                clsTorterix400.Eq_minus1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 3).ToString("F3"));
                                break;

                        }
                    }

                }
                else
                {
                    // On the failure path all 24 fields from the switch above are cleared, one
                    // assignment per slot, in slot order. Any slot added to the switch also needs
                    // a line here, or it will keep its old value after a failed read.
                    clsTorterix400.Ua1 = 0;
                    clsTorterix400.Ub1 = 0;
                    clsTorterix400.Uc1 = 0;
                    clsTorterix400.Uab1 = 0;
                    clsTorterix400.Ubc1 = 0;
                    clsTorterix400.Uca1 = 0;
                    clsTorterix400.Ia1 = 0;
                    clsTorterix400.Ib1 = 0;
                    clsTorterix400.Ic1 = 0;
                    clsTorterix400.Pa1 = 0;
                    clsTorterix400.Pb1 =0;
                    clsTorterix400.Pc1 = 0;
                    clsTorterix400.P1 = 0;
                    clsTorterix400.Qa1 = 0;
                    clsTorterix400.Qb1 = 0;
                    clsTorterix400.Qc1 = 0;
                    clsTorterix400.Q1 = 0;
                    clsTorterix400.S1 = 0;
                    clsTorterix400.PF1 = 0;
                    clsTorterix400.F1 = 0;
                    clsTorterix400.Ep_plus1 = 0;
                    clsTorterix400.Ep_minus1 = 0;
                    clsTorterix400.Eq_plus1 = 0;
                    clsTorterix400.Eq_minus1 = 0;

                }



                // Returns the GETorSET flag unchanged. strMsg was already written by that call, so
                // this method adds no text of its own.
                return bln;
            }
            catch (Exception ex)
            {
                // Exceptions from the transport or from the format and parse chain go to the
                // caller. No partial-success result exists, so fields assigned before the
                // exception keep their new values.
                throw ex;
            }
            
        }

        /// <summary>
        /// Reads four registers with function "04" at address "100" into an 8-byte buffer. Bytes 0
        /// to 6 are copied one-to-one into Year, Month, Day, Hour, Minute, Second and Week. Unlike
        /// GetFirstValue, a failed read leaves these fields as they were.
        /// </summary>
        public static bool GetSecondValue1(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsTorterix400 clsTorterix400, ref string strMsg)
        {
            try
            {
                bool bln = false;

                // Eight bytes hold four 16-bit registers. Each byte is taken as its own field, so
                // one register carries two fields, and byte index n in this buffer maps to the
                // field listed n-th below.
                byte[] iRecivedData = new byte[8];
                
                //获取数据
                bln = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "04", "100", null, ref iRecivedData,  ref strMsg);
               

                // Fields are only touched when the read succeeded. The comparison with true is the
                // same as testing bln directly.
                if (bln == true)
                {
                    
                        //年月日周
                        clsTorterix400.Year = iRecivedData[0];
                        // Each byte is stored as its plain numeric value with no base conversion,
                        // so a byte 0x12 becomes 18 in Month. GetSecondValue_Demand instead reads
                        // the hex digits of its time bytes as decimal digits.
                        clsTorterix400.Month= iRecivedData[1];
                        clsTorterix400.Day = iRecivedData[2];
                        clsTorterix400.Hour = iRecivedData[3];
                        clsTorterix400.Minute = iRecivedData[4];
                        clsTorterix400.Second = iRecivedData[5];

                        // Week is taken from byte 6, the last byte this method stores.
                        clsTorterix400.Week = iRecivedData[6];
                    
                }



                // The result is the GETorSET flag. On failure the fields above are untouched.
                return bln;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Reads 39 holding-style input registers (function "04", address "106") into a short[] and
        /// copies register i straight into the field for slot i. There is no scaling and no sign
        /// change beyond the short type itself, so a register 0xFFFE arrives as -2.
        /// </summary>
        public static bool GetSecondValue2(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsTorterix400 clsTorterix400, ref string strMsg)
        {
            try
            {
                bool bln = false;
                
                // 39 registers fill slots 0 to 38. The switch below has one case per slot, so the
                // array length and the cases must change together.
                short[] iRecivedData = new short[39];

                //获取数据
                bln = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "04", "106", null, ref iRecivedData,  ref strMsg);

               
                if (bln == true)
                {

                    // Looping over every index and switching on it is the same as 39 direct
                    // assignments. Index i always lands in the case with the same number.
                    for (int i = 0; i < iRecivedData.Length; i++)
                    {
                        switch (i)
                        {
                            //Ua
                            case 0:
                                // Slots 0 to 5 hold Ua2 through Uca2 in the same order
                                // GetFirstValue uses for its first six values. Here each value is
                                // one 16-bit register instead of a float pair.
                                clsTorterix400.Ua2 = iRecivedData[i];
                                break;
                            //Ub
                            case 1:
                                clsTorterix400.Ub2 = iRecivedData[i];
                                break;
                            //Uc
                            case 2:
                                clsTorterix400.Uc2 = iRecivedData[i];
                                break;
                            //Uab
                            case 3:
                                clsTorterix400.Uab2 = iRecivedData[i];
                                break;
                            //Ubc
                            case 4:
                                clsTorterix400.Ubc2 = iRecivedData[i];
                                break;
                            //Uca
                            case 5:
                                clsTorterix400.Uca2 = iRecivedData[i];
                                break;
                            //Ia
                            case 6:
                                clsTorterix400.Ia2 = iRecivedData[i];
                                break;
                            //Ib
                            case 7:
                                clsTorterix400.Ib2 = iRecivedData[i];
                                break;
                            //Ic
                            case 8:
                                clsTorterix400.Ic2 = iRecivedData[i];
                                break;
                            //Iavg
                            case 9:
                                // Iavg2 sits at slot 9, between Ic2 and Pa2. Every later entry is
                                // therefore one slot further on than in GetFirstValue, where Pa1
                                // is slot 9.
                                clsTorterix400.Iavg2 = iRecivedData[i];
                                break;
                            //Pa
                            case 10:
                                // Slots 10 to 13 are Pa2, Pb2, Pc2 and P2, and slots 14 to 17 are
                                // Qa2, Qb2, Qc2 and Q2.
                                clsTorterix400.Pa2 = iRecivedData[i];
                                break;
                            //Pb
                            case 11:
                                clsTorterix400.Pb2 = iRecivedData[i];
                                break;
                            //Pc
                            case 12:
                                clsTorterix400.Pc2 = iRecivedData[i];
                                break;
                            //P
                            case 13:
                                clsTorterix400.P2 = iRecivedData[i];
                                break;
                            //Qa
                            case 14:
                                clsTorterix400.Qa2 = iRecivedData[i];
                                break;
                            //Qb
                            case 15:
                                clsTorterix400.Qb2 = iRecivedData[i];
                                break;
                            //Qc
                            case 16:
                                clsTorterix400.Qc2 = iRecivedData[i];
                                break;
                            //Q
                            case 17:
                                clsTorterix400.Q2 = iRecivedData[i];
                                break;
                            //Sa
                            case 18:
                                // Slots 18 to 21 are Sa2, Sb2, Sc2 and S2. This layout has
                                // per-phase S entries, which GetFirstValue's layout lacks.
                                clsTorterix400.Sa2 = iRecivedData[i];
                                break;
                            //Sb
                            case 19:
                                clsTorterix400.Sb2 = iRecivedData[i];
                                break;
                            //Sc
                            case 20:
                                clsTorterix400.Sc2 = iRecivedData[i];
                                break;
                            //S
                            case 21:
                                clsTorterix400.S2 = iRecivedData[i];
                                break;
                            //PFa
                            case 22:
                                // Slots 22 to 25 are PFa2, PFb2, PFc2 and PF2, following the a, b,
                                // c, total pattern of the preceding groups.
                                clsTorterix400.PFa2 = iRecivedData[i];
                                break;
                            //PFb
                            case 23:
                                clsTorterix400.PFb2 = iRecivedData[i];
                                break;
                            //PFc
                            case 24:
                                clsTorterix400.PFc2 = iRecivedData[i];
                                break;
                            //PF
                            case 25:
                                clsTorterix400.PF2 = iRecivedData[i];
                                break;

                            //FWPa
                            case 26:
                                // Slots 26 to 37 are the FW group in a, b, c, total order: first
                                // FWPa2 to FWP2, then FWSa2 to FWS2 from slot 30, then FWPFa2 to
                                // FWPF2 from slot 34.
                                clsTorterix400.FWPa2 = iRecivedData[i];
                                break;
                            //FWPb
                            case 27:
                                clsTorterix400.FWPb2 = iRecivedData[i];
                                break;
                            //FWPc
                            case 28:
                                clsTorterix400.FWPc2 = iRecivedData[i];
                                break;
                            //FWP
                            case 29:
                                clsTorterix400.FWP2 = iRecivedData[i];
                                break;
                            //FWSa
                            case 30:
                                clsTorterix400.FWSa2 = iRecivedData[i];
                                break;
                            //FWSb
                            case 31:
                                clsTorterix400.FWSb2 = iRecivedData[i];
                                break;
                            //FWSc
                            case 32:
                                clsTorterix400.FWSc2 = iRecivedData[i];
                                break;
                            //FWS
                            case 33:
                                clsTorterix400.FWS2 = iRecivedData[i];
                                break;
                            //FWPFa
                            case 34:
                                clsTorterix400.FWPFa2 = iRecivedData[i];
                                break;
                            //FWPFb
                            case 35:
                                clsTorterix400.FWPFb2 = iRecivedData[i];
                                break;
                            //FWPFc
                            case 36:
                                clsTorterix400.FWPFc2 = iRecivedData[i];
                                break;
                            //FWPF
                            case 37:
                                clsTorterix400.FWPF2 = iRecivedData[i];
                                break;
                            //F
                            case 38:
                                // F2 is slot 38, which equals iRecivedData.Length - 1 and is the
                                // last index the loop visits.
                                clsTorterix400.F2 = iRecivedData[i];
                                break;
                        }
                    }

                }
                else
                {
                    //Ua
                    clsTorterix400.Ua2=0;
                    //Ub
                    clsTorterix400.Ub2 = 0;
                    //Uc
                    clsTorterix400.Uc2 = 0;
                    //Uab
                    clsTorterix400.Uab2 = 0;
                    //Ubc
                    clsTorterix400.Ubc2 = 0;
                    //Uca
                    clsTorterix400.Uca2 = 0;
                    //Ia
                    clsTorterix400.Ia2 =0;
                    //Ib
                    clsTorterix400.Ib2 =0;
                    //Ic
                    clsTorterix400.Ic2 = 0;
                    //Pa
                    clsTorterix400.Pa2 =0;
                    //Pb
                    clsTorterix400.Pb2 =0;
                    //Pc
                    clsTorterix400.Pc2 = 0;
                    //P
                    clsTorterix400.P2 = 0;
                    //Qa
                    clsTorterix400.Qa2 = 0;
                    //Qb
                    clsTorterix400.Qb2 = 0;
                    //Qc
                    clsTorterix400.Qc2 = 0;
                    //Q
                    clsTorterix400.Q2 = 0;
                    //S
                    clsTorterix400.S2 = 0;
                    //PF
                    clsTorterix400.PF2 = 0;
                    //F
                    clsTorterix400.F2 = 0;
                }



                // On failure the else branch above sets the listed fields to zero. Either way the
                // result is the GETorSET flag, with strMsg from that call.
                return bln;
            }
            catch (Exception ex)
            {
                // Exceptions raised while reading or assigning go to the caller unchanged.
                throw ex;
            }
        }
        /// <summary>
        /// Reads 156 bytes (78 registers) with function "04" at address "130" and decodes them as
        /// 39 unsigned 32-bit values, one per 4 bytes. They go into four scalar counters and the
        /// Ep, Eq, Eq_Quadrant and E_JBT arrays. Nothing is written when the read fails.
        /// </summary>
        public static bool GetSecondValue3(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsTorterix400 clsTorterix400, ref string strMsg)
        {
            try
            {
                bool bln = false;
                
                // 156 = 39 × 4. The switch has a case at every multiple of 4 from 0 to 152.
                byte[] iRecivedData = new byte[156];

                //获取数据
                bln = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "04", "130", null, ref iRecivedData,  ref strMsg);
                
                if (bln == true)
                {

                    // The loop visits every byte index, but only the multiples of 4 match a case;
                    // the other 117 indices pass through the switch with no effect. Each match
                    // hands the buffer and the offset to BaseData.ByteToUInt32, so offset 20
                    // produces Ep[0, 1].
                    for (int i = 0; i < iRecivedData.Length; i++)
                    {
                        switch (i)
                        {
                            //Ep_plus
                            case 0:
                                // Offsets 0, 4, 8 and 12 feed the four scalars Ep_plus2,
                                // Ep_minus2, Eq_plus2 and Eq_minus2, in that order.
                                clsTorterix400.Ep_plus2 = BaseData.BaseData.ByteToUInt32( iRecivedData,i);
                                break;
                            //Ep_minu
                            case 4:
                                clsTorterix400.Ep_minus2 = BaseData.BaseData.ByteToUInt32( iRecivedData,i);
                                break;
                            //Eq_plus
                            case 8:
                                clsTorterix400.Eq_plus2 = BaseData.BaseData.ByteToUInt32(iRecivedData, i);
                                break;
                            //Eq_minus
                            case 12:
                                clsTorterix400.Eq_minus2 = BaseData.BaseData.ByteToUInt32(iRecivedData, i);
                                break;
                            //Ep
                            //三相有功
                            case 16:
                                // Offsets 16 to 52 fill Ep as two rows of five. Offset 16 + 20r +
                                // 4c goes to Ep[r, c], so offset 44 is (44 − 16) / 4 = 7, which
                                // gives row 1, column 2.
                                clsTorterix400.Ep[0, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData, i);
                                break;
                            //A相
                            case 20:
                                clsTorterix400.Ep[0, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData, i);
                                break;
                            //B相
                            case 24:
                                clsTorterix400.Ep[0, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData, i);
                                break;
                            //C相
                            case 28:
                                clsTorterix400.Ep[0, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData, i);
                                break;
                            //剩余字节
                            case 32:
                                clsTorterix400.Ep[0, 4] =BaseData.BaseData.ByteToUInt32(iRecivedData, i);
                                break;
                            //三相无功

                            //正向
                            case 36:
                                // Row 1 of Ep starts at offset 36, exactly 20 bytes after row 0,
                                // because each row holds five 4-byte values.
                                clsTorterix400.Ep[1, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData, i);
                                break;
                            //A相
                            case 40:
                                clsTorterix400.Ep[1, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData, i);
                                break;
                            //B相
                            case 44:
                                clsTorterix400.Ep[1, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData, i);
                                break;
                            //C相
                            case 48:
                                clsTorterix400.Ep[1, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData, i);
                                break;
                            //剩余字节
                            case 52:
                                clsTorterix400.Ep[1, 4] = BaseData.BaseData.ByteToUInt32(iRecivedData, i);
                                break;

                            //Eq
                            //三相有功

                            case 56:
                                // Eq uses the same 2 × 5 layout starting at offset 56: offset 56 +
                                // 20r + 4c goes to Eq[r, c], so offset 84 is Eq[1, 2].
                                clsTorterix400.Eq[0, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData, i);
                                break;
                            //A相
                            case 60:
                                clsTorterix400.Eq[0, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData, i);
                                break;
                            //B相
                            case 64:
                                clsTorterix400.Eq[0, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData, i);
                                break;
                            //C相
                            case 68:
                                clsTorterix400.Eq[0, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData, i);
                                break;
                            //剩余字节
                            case 72:
                                clsTorterix400.Eq[0, 4] = BaseData.BaseData.ByteToUInt32(iRecivedData, i);
                                break;
                            //三相无功

                            //正向
                            case 76:
                                clsTorterix400.Eq[1, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData, i);
                                break;
                            //A相
                            case 80:
                                clsTorterix400.Eq[1, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData, i);
                                break;
                            //B相
                            case 84:
                                clsTorterix400.Eq[1, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData, i);
                                break;
                            //C相
                            case 88:
                                clsTorterix400.Eq[1, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData, i);
                                break;
                            //剩余字节
                            case 92:
                                clsTorterix400.Eq[1, 4] = BaseData.BaseData.ByteToUInt32(iRecivedData, i);
                                break;

                            //Eq_象限
                            case 96:
                                // Offsets 96 to 108 go to Eq_Quadrant[0..3]. The index is (offset
                                // − 96) / 4, so offset 104 is Eq_Quadrant[2].
                                clsTorterix400.Eq_Quadrant[0] = BaseData.BaseData.ByteToUInt32(iRecivedData, i);
                                break;
                            case 100:
                                clsTorterix400.Eq_Quadrant[1] = BaseData.BaseData.ByteToUInt32(iRecivedData, i);
                                break;
                            case 104:
                                clsTorterix400.Eq_Quadrant[2] = BaseData.BaseData.ByteToUInt32(iRecivedData, i);
                                break;
                            case 108:
                                clsTorterix400.Eq_Quadrant[3] = BaseData.BaseData.ByteToUInt32(iRecivedData, i);
                                break;

                            //直流量
                            case 112:
                                // Offset 112 is the single value E_S, between the quadrant values
                                // and the E_JBT block.
                                clsTorterix400.E_S = BaseData.BaseData.ByteToUInt32(iRecivedData, i);
                                break;
                            //基波
                            //三相有功
                            case 116:
                                // Offsets 116 to 128 fill E_JBT row 0, columns 0 to 3, one 4-byte
                                // value per column.
                                clsTorterix400.E_JBT[0, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData, i);
                                break;
                            //A相
                            case 120:
                                clsTorterix400.E_JBT[0, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData, i);
                                break;
                            //B相
                            case 124:
                                clsTorterix400.E_JBT[0, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData, i);
                                break;
                            //C相
                            case 128:
                                clsTorterix400.E_JBT[0, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData, i);
                                break;

                            //三相无功
                            //A相
                            case 132:
                                // In rows 1 and 2 of E_JBT this method writes only columns 1 to 3.
                                // Offsets 132–140 go to [1, 1..3] and 144–152 to [2, 1..3], so
                                // offset 148 is E_JBT[2, 2].
                                clsTorterix400.E_JBT[1, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData, i);
                                break;
                            //B相
                            case 136:
                                clsTorterix400.E_JBT[1, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData, i);
                                break;
                            //C相
                            case 140:
                                clsTorterix400.E_JBT[1, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData, i);
                                break;

                            //三相视在功率
                            //A相
                            case 144:
                                clsTorterix400.E_JBT[2, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData, i);
                                break;
                            //B相
                            case 148:
                                clsTorterix400.E_JBT[2, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData, i);
                                break;
                            //C相
                            case 152:
                                clsTorterix400.E_JBT[2, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData, i);
                                break;


                        }

                    }

                }

                // Returns the GETorSET flag. On failure every array and scalar keeps its earlier
                // content.
                return bln;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Reads 38 signed registers with function "04" at address "180" and spreads them by index
        /// over small arrays. UKPR and IK take three each, U_PMZI and I_PMZI four each, and THD and
        /// Phase are 2 × 3 each. Nothing is written on failure.
        /// </summary>
        public static bool GetSecondValue4(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsTorterix400 clsTorterix400, ref string strMsg)
        {
            try
            {
                bool bln = false;
                
                // The buffer holds 38 registers. The switch below assigns indices 0 to 25.
                short[] iRecivedData = new short[38];

                //获取数据
                bln = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "04", "180", null, ref iRecivedData,  ref strMsg);
                

                if (bln == true)
                {
                    

                    // Index i selects the destination through the switch. Indices with no case
                    // leave the object unchanged.
                    for (int i = 0; i < iRecivedData.Length; i++)
                    {
                        switch (i)
                        {
                            //UKPR
                            case 0:
                                // Indices 0 to 2 go to UKPR[0..2], and indices 3 to 5 go to
                                // IK[0..2] in the same order.
                                clsTorterix400.UKPR[0] = iRecivedData[i];
                                break;
                            case 1:
                                clsTorterix400.UKPR[1] = iRecivedData[i];
                                break;
                            case 2:
                                clsTorterix400.UKPR[2] = iRecivedData[i];
                                break;
                            // IK
                            case 3:
                                clsTorterix400.IK[0] = iRecivedData[i];
                                break;
                            case 4:
                                clsTorterix400.IK[1] = iRecivedData[i];
                                break;
                            case 5:
                                clsTorterix400.IK[2] = iRecivedData[i];
                                break;

                            //U_PMZI
                            case 6:
                                // Indices 6 to 9 go to U_PMZI[0..3], and 10 to 13 go to
                                // I_PMZI[0..3], so the array index is the register index minus 6
                                // or minus 10.
                                clsTorterix400.U_PMZI[0] = iRecivedData[i];
                                break;
                            case 7:
                                clsTorterix400.U_PMZI[1] = iRecivedData[i];
                                break;
                            case 8:
                                clsTorterix400.U_PMZI[2] = iRecivedData[i];
                                break;
                            case 9:
                                clsTorterix400.U_PMZI[3] = iRecivedData[i];
                                break;

                            //I_PMZI

                            case 10:
                                clsTorterix400.I_PMZI[0] = iRecivedData[i];
                                break;
                            case 11:
                                clsTorterix400.I_PMZI[1] = iRecivedData[i];
                                break;
                            case 12:
                                clsTorterix400.I_PMZI[2] = iRecivedData[i];
                                break;
                            case 13:
                                clsTorterix400.I_PMZI[3] = iRecivedData[i];
                                break;
                            //THD

                            case 14:
                                // THD is filled row by row: index 14 + 3r + c goes to THD[r, c],
                                // so index 18 lands in THD[1, 1].
                                clsTorterix400.THD[0, 0] = iRecivedData[i];
                                break;
                            case 15:
                                clsTorterix400.THD[0, 1] = iRecivedData[i];
                                break;
                            case 16:
                                clsTorterix400.THD[0, 2] = iRecivedData[i];
                                break;
                            case 17:
                                clsTorterix400.THD[1, 0] = iRecivedData[i];
                                break;
                            case 18:
                                clsTorterix400.THD[1, 1] = iRecivedData[i];
                                break;
                            case 19:
                                clsTorterix400.THD[1, 2] = iRecivedData[i];
                                break;
                            //Phase

                            case 20:
                                // Phase follows the same row-major pattern from index 20: index 20
                                // + 3r + c goes to Phase[r, c], so index 25 is Phase[1, 2].
                                clsTorterix400.Phase[0, 0] = iRecivedData[i];
                                break;
                            case 21:
                                clsTorterix400.Phase[0, 1] = iRecivedData[i];
                                break;
                            case 22:
                                clsTorterix400.Phase[0, 2] = iRecivedData[i];
                                break;
                            case 23:
                                clsTorterix400.Phase[1, 0] = iRecivedData[i];
                                break;
                            case 24:
                                clsTorterix400.Phase[1, 1] = iRecivedData[i];
                                break;
                            case 25:
                                clsTorterix400.Phase[1, 2] = iRecivedData[i];
                                break;
                            
                        }
                    }
                }
                

                // Returns the GETorSET flag; strMsg comes from that call.
                return bln;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Reads six registers with function "03" at address "19A" and turns three of them into bit
        /// strings. Register 0 becomes DOStatus, register 2 becomes DIStatus, and registers 4 and 5
        /// together become AlarmStatus. Each register is written as binary text, padded on the left
        /// with '0' to 16 characters, and passed through BaseData.StringDaoZhi before it is stored.
        /// </summary>
        public static bool GetSecondValue5(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsTorterix400 clsTorterix400, ref string strMsg)
        {
            try
            {
                bool bln = false;
               
                // A short[] buffer makes Convert.ToString(value, 2) return all 16 bits for
                // negative values, so −1 gives sixteen '1' characters. Positive values need the
                // PadLeft: 5 gives "101", which becomes "0000000000000101".
                short[] iRecivedData = new short[6];

                //获取数据
                bln = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "19A", null, ref iRecivedData,  ref strMsg);
               

                // The three status strings are rebuilt only after a successful read. AlarmStatus
                // is two converted 16-character pieces joined, register 4 first and then register
                // 5.
                if (bln == true)
                {
                   
                    //DOStatus
                    clsTorterix400.DOStatus =BaseData.BaseData.StringDaoZhi( Convert.ToString(iRecivedData[0], 2).PadLeft(16, '0'));
                    //DIStatus
                    clsTorterix400.DIStatus =BaseData.BaseData.StringDaoZhi(Convert.ToString(iRecivedData[2], 2).PadLeft(16, '0'));
                    //AlarmStatus
                    clsTorterix400.AlarmStatus =BaseData.BaseData.StringDaoZhi( Convert.ToString(iRecivedData[4], 2).PadLeft(16, '0')) +BaseData.BaseData.StringDaoZhi(Convert.ToString(iRecivedData[5], 2).PadLeft(16, '0'));
                }


                // On failure DOStatus, DIStatus and AlarmStatus keep the strings from the last
                // successful call of this method or of GetDOStatus and GetDIStatus.
                return bln;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Reads 56 registers with function "03" at address "1A0" and splits them into the 4 × 2
        /// AOCalibrateCoefficient matrix and six one-dimensional arrays. Each loop subtracts its
        /// start index so the destination array starts at 0. Nothing is written on failure.
        /// </summary>
        public static bool GetSecondValue6(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsTorterix400 clsTorterix400, ref string strMsg)
        {
            try
            {
                bool bln = false;
                // 56 = 8 + 12 + 9 + 3 + 9 + 9 + 6. The ranges below run back to back, and the last
                // loop ends exactly at index 55.
                short[] iRecivedData = new short[56];

                //获取数据
                bln = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "1A0", null, ref iRecivedData,  ref strMsg);

                
                

                if (bln == true)
                {

                    // Registers 0 to 7 fill AOCalibrateCoefficient row by row: register 2r + c
                    // goes to [r, c], so register 5 is [2, 1].
                    clsTorterix400.AOCalibrateCoefficient[0, 0] = iRecivedData[0];
                    clsTorterix400.AOCalibrateCoefficient[0, 1] = iRecivedData[1];
                    clsTorterix400.AOCalibrateCoefficient[1, 0] = iRecivedData[2];
                    clsTorterix400.AOCalibrateCoefficient[1, 1] = iRecivedData[3];
                    clsTorterix400.AOCalibrateCoefficient[2, 0] = iRecivedData[4];
                    clsTorterix400.AOCalibrateCoefficient[2, 1] = iRecivedData[5];
                    clsTorterix400.AOCalibrateCoefficient[3, 0] = iRecivedData[6];
                    clsTorterix400.AOCalibrateCoefficient[3, 1] = iRecivedData[7];
                    //ZeroWave
                    for (int i = 8; i < 20; i++)
                    {
                        // ZeroWave[0..11] comes from registers 8 to 19; i − 8 rebases the index,
                        // so register 8 lands in ZeroWave[0].
                        clsTorterix400.ZeroWave[i - 8] = iRecivedData[i];
                    }
                    //PhasicCoefficient
                    for (int i = 20; i < 29; i++)
                    {
                        // PhasicCoefficient takes nine registers, 20 to 28.
                        clsTorterix400.PhasicCoefficient[i - 20] = iRecivedData[i];
                    }
                    //UCoefficient
                    for (int i = 29; i < 32; i++)
                    {
                        // UCoefficient takes only three registers, 29 to 31.
                        clsTorterix400.UCoefficient[i - 29] = iRecivedData[i];
                    }
                    //ICoefficient
                    for (int i = 32; i < 41; i++)
                    {
                        // ICoefficient takes nine registers, 32 to 40, and Power takes the next
                        // nine, 41 to 49.
                        clsTorterix400.ICoefficient[i - 32] = iRecivedData[i];
                    }
                    //Power
                    for (int i = 41; i < 50; i++)
                    {
                        clsTorterix400.Power[i - 41] = iRecivedData[i];
                    }
                    //PGA
                    for (int i = 50; i < 56; i++)
                    {
                        // PGA takes the final six registers, 50 to 55.
                        clsTorterix400.PGA[i - 50] = iRecivedData[i];
                    }

                }




                // Returns the GETorSET flag. On failure the arrays keep their earlier content.
                return bln;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Reads six consecutive blocks of 96 registers (192 bytes each) with function 04 and
        /// decodes every 4-byte group into ElectricEnergy[12, 8, 5], two first-index rows per
        /// block. It calls the shared master directly instead of SharingFunction.GETorSET, so all
        /// six requests run inside one Open and one Close. If any request fails, the whole array is
        /// set to zero.
        /// </summary>
        public static bool GetElectricEnergy(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsTorterix400 clsTorterix400, ref string strMsg)
        {
            try
            {
                // bln turns true only after all six requests have succeeded, and it alone decides
                // between decoding and clearing further down.
                bool bln = false;
                // Six buffers, one per request. Each holds 192 bytes, which is 96 registers or 48
                // values of 4 bytes.
                byte[] iRecivedData1 = new byte[192];
                byte[] iRecivedData2 = new byte[192];
                byte[] iRecivedData3 = new byte[192];
                byte[] iRecivedData4 = new byte[192];
                byte[] iRecivedData5 = new byte[192];
                byte[] iRecivedData6 = new byte[192];
                // A null or empty strIP selects the serial master; any other string selects TCP
                // with strIP and iPort. Every method here that talks to the masters directly uses
                // the same rule.
                if (string.IsNullOrEmpty(strIP))
                {
                    // The lock stops other threads that lock the same master from interleaving
                    // their own Open, send and Close on the port while the six requests run. The
                    // lock statement releases it on every exit from the block, including an
                    // exception.
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        // Open receives all serial settings on each call. If it fails, strMsg
                        // takes the master's modbusStatus and no request is sent.
                        if (BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // Start addresses are hex strings 0x60 apart: 0x200, 0x260, 0x2C0,
                            // 0x320, 0x380 and 0x3E0. Since 0x60 = 96, the register count of each
                            // request, the six blocks cover 0x200 to 0x43F without gaps or
                            // overlap.
                            if (BaseData.GlobalClass.mdbs.SendFc04(strDeviceAddress, "200", 96, ref iRecivedData1))
                            {
                                // Each request runs only if the one before it succeeded. The first
                                // failure copies modbusStatus into strMsg and skips the remaining
                                // requests, leaving bln false.
                                if (BaseData.GlobalClass.mdbs.SendFc04(strDeviceAddress, "260", 96, ref iRecivedData2))
                                {
                                    if (BaseData.GlobalClass.mdbs.SendFc04(strDeviceAddress, "2C0", 96, ref iRecivedData3))
                                    {
                                        if (BaseData.GlobalClass.mdbs.SendFc04(strDeviceAddress, "320", 96, ref iRecivedData4))
                                        {
                                            if (BaseData.GlobalClass.mdbs.SendFc04(strDeviceAddress, "380", 96, ref iRecivedData5))
                                            {
                                                // The sixth block, 0x3E0, is the last one. Its
                                                // success is the only path that sets bln.
                                                if (BaseData.GlobalClass.mdbs.SendFc04(strDeviceAddress, "3E0", 96, ref iRecivedData6))
                                                {
                                                    // All six buffers are filled at this point, so the
                                                    // decode below can read them all.
                                                    bln = true;

                                                }
                                                else
                                                {
                                                    // Each else branch belongs to one level of the
                                                    // nesting and records the master's status text for
                                                    // whichever request failed. Only the first failure
                                                    // is ever reported, because nothing after it runs.
                                                    strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                                                }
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
                            }
                            else
                            {
                                strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                            }
                            // Close runs after the nested requests whenever Open succeeded,
                            // whether the requests worked or not. Its return value is not checked
                            // here.
                            BaseData.GlobalClass.mdbs.Close();
                        }
                        else
                        {
                            // Open failed. Nothing was sent and Close is not called.
                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                        }
                    }
                }
                else
                {
                    // The TCP path sends the same six requests through mdbsTcpIP. It locks a
                    // different object from the serial path, so a serial read and a TCP read do
                    // not wait for each other.
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        // A TCP connection is opened per call with strIP and iPort and closed
                        // again after the last request.
                        if (BaseData.GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            // The addresses, counts and nesting are the same as on the serial
                            // path, so both transports fill the six buffers identically.
                            if (BaseData.GlobalClass.mdbsTcpIP.SendFc04(strDeviceAddress, "200", 96, ref iRecivedData1))
                            {
                                if (BaseData.GlobalClass.mdbsTcpIP.SendFc04(strDeviceAddress, "260", 96, ref iRecivedData2))
                                {
                                    if (BaseData.GlobalClass.mdbsTcpIP.SendFc04(strDeviceAddress, "2C0", 96, ref iRecivedData3))
                                    {
                                        if (BaseData.GlobalClass.mdbsTcpIP.SendFc04(strDeviceAddress, "320", 96, ref iRecivedData4))
                                        {
                                            if (BaseData.GlobalClass.mdbsTcpIP.SendFc04(strDeviceAddress, "380", 96, ref iRecivedData5))
                                            {
                                                if (BaseData.GlobalClass.mdbsTcpIP.SendFc04(strDeviceAddress, "3E0", 96, ref iRecivedData6))
                                                {
                                                    bln = true;
                                                }
                                                else
                                                {
                                                    strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                                                }
                                            }
                                            else
                                            {
                                                strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                                            }
                                        }
                                        else
                                        {
                                            strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                                        }
                                    }
                                    else
                                    {
                                        strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                                    }
                                }
                                else
                                {
                                    strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                                }
                            }
                            else
                            {
                                strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                            }
                            // Close runs after any outcome once Open succeeded, and its result is
                            // ignored, as on the serial side.
                            BaseData.GlobalClass.mdbsTcpIP.Close();
                        }
                        else
                        {
                            // TCP Open failed: strMsg takes the TCP master's status and the
                            // buffers stay all zero.
                            strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                        }
                    }
                }

                // Decoding runs only when all six blocks arrived. A partly received set is never
                // decoded, because the else branch below clears the array instead.
                if (bln)
                {

                    // Block 1 fills rows 0 and 1. In each 96-byte half, offsets 0–16 fill [row, 0,
                    // 0..4], 20–36 fill [row, 1, 0..4], 40–56 fill [row, 2, 0..4] and 60–76 fill
                    // [row, 3, 0..4]. Offsets 80, 84, 88 and 92 then fill only column 0 of tiers 4
                    // to 7. That is 20 + 4 = 24 values of 4 bytes, exactly 96 bytes.
                    for (int i = 0; i < iRecivedData1.Length; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                // Only offsets that are multiples of 4 match a case. Each calls
                                // BaseData.ByteToUInt32 on the buffer at that offset, and the
                                // other byte indices do nothing.
                                clsTorterix400.ElectricEnergy[0, 0, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData1, i);
                                break;
                            //总剩余字节
                            case 4:
                                // Offsets 4 to 16 continue along the last index of tier 0, so the
                                // column is offset / 4 within this group.
                                clsTorterix400.ElectricEnergy[0, 0, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData1, i);
                                break;

                            case 8:
                                clsTorterix400.ElectricEnergy[0, 0, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData1, i);
                                break;

                            case 12:
                                clsTorterix400.ElectricEnergy[0, 0, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData1, i);
                                break;

                            case 16:
                                clsTorterix400.ElectricEnergy[0, 0, 4] = BaseData.BaseData.ByteToUInt32(iRecivedData1, i);
                                break;

                            //尖
                            case 20:
                                // Tier 1 starts at offset 20. The column is (offset − 20) / 4, so
                                // offset 28 goes to ElectricEnergy[0, 1, 2].
                                clsTorterix400.ElectricEnergy[0, 1, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData1, i);
                                break;

                            case 24:
                                clsTorterix400.ElectricEnergy[0, 1, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData1, i);
                                break;

                            case 28:
                                clsTorterix400.ElectricEnergy[0, 1, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData1, i);
                                break;

                            case 32:
                                clsTorterix400.ElectricEnergy[0, 1, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData1, i);
                                break;

                            case 36:
                                clsTorterix400.ElectricEnergy[0, 1, 4] = BaseData.BaseData.ByteToUInt32(iRecivedData1, i);
                                break;
                            //峰
                            case 40:
                                // Tier 2 covers offsets 40 to 56: offset 40 + 4c goes to
                                // ElectricEnergy[0, 2, c].
                                clsTorterix400.ElectricEnergy[0, 2, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData1, i);
                                break;

                            case 44:
                                clsTorterix400.ElectricEnergy[0, 2, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData1, i);
                                break;

                            case 48:
                                clsTorterix400.ElectricEnergy[0, 2, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData1, i);
                                break;

                            case 52:
                                clsTorterix400.ElectricEnergy[0, 2, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData1, i);
                                break;

                            case 56:
                                clsTorterix400.ElectricEnergy[0, 2, 4] = BaseData.BaseData.ByteToUInt32(iRecivedData1, i);
                                break;
                            //平
                            case 60:
                                // Tier 3 covers offsets 60 to 76 with the same five-column step.
                                clsTorterix400.ElectricEnergy[0, 3, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData1, i);
                                break;

                            case 64:
                                clsTorterix400.ElectricEnergy[0, 3, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData1, i);
                                break;
                            case 68:
                                clsTorterix400.ElectricEnergy[0, 3, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData1, i);
                                break;

                            case 72:
                                clsTorterix400.ElectricEnergy[0, 3, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData1, i);
                                break;

                            case 76:
                                clsTorterix400.ElectricEnergy[0, 3, 4] = BaseData.BaseData.ByteToUInt32(iRecivedData1, i);
                                break;
                            //谷
                            case 80:
                                // From offset 80 the tier index moves instead of the column: 80,
                                // 84, 88 and 92 go to tiers 4, 5, 6 and 7, all at column 0.
                                clsTorterix400.ElectricEnergy[0, 4, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData1, i);
                                break;
                            case 84:
                                clsTorterix400.ElectricEnergy[0, 5, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData1, i);
                                break;
                            case 88:
                                clsTorterix400.ElectricEnergy[0, 6, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData1, i);
                                break;
                            case 92:
                                clsTorterix400.ElectricEnergy[0, 7, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData1, i);
                                break;
                            //正向无功
                            case 96:
                                // Offset 96 starts the second half of block 1 and row 1. Offset 96
                                // + o maps exactly as o did above, with the row set to 1.
                                clsTorterix400.ElectricEnergy[1, 0, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData1, i);
                                break;
                            //总剩余字节
                            case 100:
                                clsTorterix400.ElectricEnergy[1, 0, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData1, i);
                                break;

                            case 104:
                                clsTorterix400.ElectricEnergy[1, 0, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData1, i);
                                break;

                            case 108:
                                clsTorterix400.ElectricEnergy[1, 0, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData1, i);
                                break;

                            case 112:
                                clsTorterix400.ElectricEnergy[1, 0, 4] = BaseData.BaseData.ByteToUInt32(iRecivedData1, i);
                                break;

                            //尖
                            case 116:
                                // Row 1, tier 1 starts at 96 + 20 = 116, mirroring offset 20 in
                                // the first half.
                                clsTorterix400.ElectricEnergy[1, 1, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData1, i);
                                break;

                            case 120:
                                clsTorterix400.ElectricEnergy[1, 1, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData1, i);
                                break;

                            case 124:
                                clsTorterix400.ElectricEnergy[1, 1, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData1, i);
                                break;

                            case 128:
                                clsTorterix400.ElectricEnergy[1, 1, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData1, i);
                                break;

                            case 132:
                                clsTorterix400.ElectricEnergy[1, 1, 4] = BaseData.BaseData.ByteToUInt32(iRecivedData1, i);
                                break;
                            //峰
                            case 136:
                                clsTorterix400.ElectricEnergy[1, 2, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData1, i);
                                break;

                            case 140:
                                clsTorterix400.ElectricEnergy[1, 2, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData1, i);
                                break;

                            case 144:
                                clsTorterix400.ElectricEnergy[1, 2, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData1, i);
                                break;

                            case 148:
                                clsTorterix400.ElectricEnergy[1, 2, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData1, i);
                                break;

                            case 152:
                                clsTorterix400.ElectricEnergy[1, 2, 4] = BaseData.BaseData.ByteToUInt32(iRecivedData1, i);
                                break;
                            //平
                            case 156:
                                clsTorterix400.ElectricEnergy[1, 3, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData1, i);
                                break;

                            case 160:
                                clsTorterix400.ElectricEnergy[1, 3, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData1, i);
                                break;

                            case 164:
                                clsTorterix400.ElectricEnergy[1, 3, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData1, i);
                                break;

                            case 168:
                                clsTorterix400.ElectricEnergy[1, 3, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData1, i);
                                break;

                            case 172:
                                clsTorterix400.ElectricEnergy[1, 3, 4] = BaseData.BaseData.ByteToUInt32(iRecivedData1, i);
                                break;
                            //谷
                            case 176:
                                // Offsets 176 to 188 are row 1's single-column tiers 4 to 7.
                                // Offset 188 is the last 4-byte group in the 192-byte buffer.
                                clsTorterix400.ElectricEnergy[1, 4, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData1, i);
                                break;
                            case 180:
                                clsTorterix400.ElectricEnergy[1, 5, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData1, i);
                                break;
                            case 184:
                                clsTorterix400.ElectricEnergy[1, 6, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData1, i);
                                break;
                            case 188:
                                clsTorterix400.ElectricEnergy[1, 7, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData1, i);

                                break;

                        }
                    }



                    //A相
                    for (int i = 0; i < iRecivedData2.Length; i++)
                    {
                        // Block 2 (address 0x260) fills rows 2 and 3 with the same offset map as
                        // block 1.
                        switch (i)
                        {
                            case 0:
                                // Offset 0 of block 2 goes to ElectricEnergy[2, 0, 0]. The row
                                // number is twice the block's zero-based position, and the second
                                // half adds one.
                                clsTorterix400.ElectricEnergy[2, 0, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData2, i);
                                break;
                            //总剩余字节
                            case 4:
                                clsTorterix400.ElectricEnergy[2, 0, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData2, i);
                                break;

                            case 8:
                                clsTorterix400.ElectricEnergy[2, 0, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData2, i);
                                break;

                            case 12:
                                clsTorterix400.ElectricEnergy[2, 0, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData2, i);
                                break;

                            case 16:
                                clsTorterix400.ElectricEnergy[2, 0, 4] = BaseData.BaseData.ByteToUInt32(iRecivedData2, i);
                                break;

                            //尖
                            case 20:
                                clsTorterix400.ElectricEnergy[2, 1, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData2, i);
                                break;

                            case 24:
                                clsTorterix400.ElectricEnergy[2, 1, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData2, i);
                                break;

                            case 28:
                                clsTorterix400.ElectricEnergy[2, 1, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData2, i);
                                break;

                            case 32:
                                clsTorterix400.ElectricEnergy[2, 1, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData2, i);
                                break;

                            case 36:
                                clsTorterix400.ElectricEnergy[2, 1, 4] = BaseData.BaseData.ByteToUInt32(iRecivedData2, i);
                                break;
                            //峰
                            case 40:
                                clsTorterix400.ElectricEnergy[2, 2, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData2, i);
                                break;

                            case 44:
                                clsTorterix400.ElectricEnergy[2, 2, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData2, i);
                                break;

                            case 48:
                                clsTorterix400.ElectricEnergy[2, 2, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData2, i);
                                break;

                            case 52:
                                clsTorterix400.ElectricEnergy[2, 2, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData2, i);
                                break;

                            case 56:
                                clsTorterix400.ElectricEnergy[2, 2, 4] = BaseData.BaseData.ByteToUInt32(iRecivedData2, i);
                                break;
                            //平
                            case 60:
                                clsTorterix400.ElectricEnergy[2, 3, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData2, i);
                                break;

                            case 64:
                                clsTorterix400.ElectricEnergy[2, 3, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData2, i);
                                break;
                            case 68:
                                clsTorterix400.ElectricEnergy[2, 3, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData2, i);
                                break;

                            case 72:
                                clsTorterix400.ElectricEnergy[2, 3, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData2, i);
                                break;

                            case 76:
                                clsTorterix400.ElectricEnergy[2, 3, 4] = BaseData.BaseData.ByteToUInt32(iRecivedData2, i);
                                break;
                            //谷
                            case 80:
                                clsTorterix400.ElectricEnergy[2, 4, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData2, i);
                                break;
                            case 84:
                                clsTorterix400.ElectricEnergy[2, 5, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData2, i);
                                break;
                            case 88:
                                clsTorterix400.ElectricEnergy[2, 6, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData2, i);
                                break;
                            case 92:
                                clsTorterix400.ElectricEnergy[2, 7, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData2, i);
                                break;
                            //正向无功
                            case 96:
                                // Offset 96 of block 2 starts row 3.
                                clsTorterix400.ElectricEnergy[3, 0, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData2, i);
                                break;
                            //总剩余字节
                            case 100:
                                clsTorterix400.ElectricEnergy[3, 0, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData2, i);
                                break;

                            case 104:
                                clsTorterix400.ElectricEnergy[3, 0, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData2, i);
                                break;

                            case 108:
                                clsTorterix400.ElectricEnergy[3, 0, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData2, i);
                                break;

                            case 112:
                                clsTorterix400.ElectricEnergy[3, 0, 4] = BaseData.BaseData.ByteToUInt32(iRecivedData2, i);
                                break;

                            //尖
                            case 116:
                                clsTorterix400.ElectricEnergy[3, 1, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData2, i);
                                break;

                            case 120:
                                clsTorterix400.ElectricEnergy[3, 1, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData2, i);
                                break;

                            case 124:
                                clsTorterix400.ElectricEnergy[3, 1, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData2, i);
                                break;

                            case 128:
                                clsTorterix400.ElectricEnergy[3, 1, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData2, i);
                                break;

                            case 132:
                                clsTorterix400.ElectricEnergy[3, 1, 4] = BaseData.BaseData.ByteToUInt32(iRecivedData2, i);
                                break;
                            //峰
                            case 136:
                                clsTorterix400.ElectricEnergy[3, 2, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData2, i);
                                break;

                            case 140:
                                clsTorterix400.ElectricEnergy[3, 2, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData2, i);
                                break;

                            case 144:
                                clsTorterix400.ElectricEnergy[3, 2, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData2, i);
                                break;

                            case 148:
                                clsTorterix400.ElectricEnergy[3, 2, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData2, i);
                                break;

                            case 152:
                                clsTorterix400.ElectricEnergy[3, 2, 4] = BaseData.BaseData.ByteToUInt32(iRecivedData2, i);
                                break;
                            //平
                            case 156:
                                clsTorterix400.ElectricEnergy[3, 3, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData2, i);
                                break;

                            case 160:
                                clsTorterix400.ElectricEnergy[3, 3, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData2, i);
                                break;

                            case 164:
                                clsTorterix400.ElectricEnergy[3, 3, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData2, i);
                                break;

                            case 168:
                                clsTorterix400.ElectricEnergy[3, 3, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData2, i);
                                break;

                            case 172:
                                clsTorterix400.ElectricEnergy[3, 3, 4] = BaseData.BaseData.ByteToUInt32(iRecivedData2, i);
                                break;
                            //谷
                            case 176:
                                clsTorterix400.ElectricEnergy[3, 4, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData2, i);
                                break;
                            case 180:
                                clsTorterix400.ElectricEnergy[3, 5, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData2, i);
                                break;
                            case 184:
                                clsTorterix400.ElectricEnergy[3, 6, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData2, i);
                                break;
                            case 188:
                                clsTorterix400.ElectricEnergy[3, 7, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData2, i);

                                break;

                        }
                    }



                    //B相
                    for (int i = 0; i < iRecivedData3.Length; i++)
                    {
                        // Block 3 (address 0x2C0) fills rows 4 and 5. For example, offset 136 is
                        // in the second half; 136 − 96 = 40 maps to tier 2, column 0, so it lands
                        // in ElectricEnergy[5, 2, 0].
                        switch (i)
                        {
                            case 0:
                                // First value of row 4, taken from offset 0 of the third buffer.
                                clsTorterix400.ElectricEnergy[4, 0, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData3, i);
                                break;
                            //总剩余字节
                            case 4:
                                clsTorterix400.ElectricEnergy[4, 0, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData3, i);
                                break;

                            case 8:
                                clsTorterix400.ElectricEnergy[4, 0, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData3, i);
                                break;

                            case 12:
                                clsTorterix400.ElectricEnergy[4, 0, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData3, i);
                                break;

                            case 16:
                                clsTorterix400.ElectricEnergy[4, 0, 4] = BaseData.BaseData.ByteToUInt32(iRecivedData3, i);
                                break;

                            //尖
                            case 20:
                                clsTorterix400.ElectricEnergy[4, 1, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData3, i);
                                break;

                            case 24:
                                clsTorterix400.ElectricEnergy[4, 1, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData3, i);
                                break;

                            case 28:
                                clsTorterix400.ElectricEnergy[4, 1, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData3, i);
                                break;

                            case 32:
                                clsTorterix400.ElectricEnergy[4, 1, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData3, i);
                                break;

                            case 36:
                                clsTorterix400.ElectricEnergy[4, 1, 4] = BaseData.BaseData.ByteToUInt32(iRecivedData3, i);
                                break;
                            //峰
                            case 40:
                                clsTorterix400.ElectricEnergy[4, 2, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData3, i);
                                break;

                            case 44:
                                clsTorterix400.ElectricEnergy[4, 2, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData3, i);
                                break;

                            case 48:
                                clsTorterix400.ElectricEnergy[4, 2, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData3, i);
                                break;

                            case 52:
                                clsTorterix400.ElectricEnergy[4, 2, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData3, i);
                                break;

                            case 56:
                                clsTorterix400.ElectricEnergy[4, 2, 4] = BaseData.BaseData.ByteToUInt32(iRecivedData3, i);
                                break;
                            //平
                            case 60:
                                clsTorterix400.ElectricEnergy[4, 3, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData3, i);
                                break;

                            case 64:
                                clsTorterix400.ElectricEnergy[4, 3, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData3, i);
                                break;
                            case 68:
                                clsTorterix400.ElectricEnergy[4, 3, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData3, i);
                                break;

                            case 72:
                                clsTorterix400.ElectricEnergy[4, 3, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData3, i);
                                break;

                            case 76:
                                clsTorterix400.ElectricEnergy[4, 3, 4] = BaseData.BaseData.ByteToUInt32(iRecivedData3, i);
                                break;
                            //谷
                            case 80:
                                clsTorterix400.ElectricEnergy[4, 4, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData3, i);
                                break;
                            case 84:
                                clsTorterix400.ElectricEnergy[4, 5, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData3, i);
                                break;
                            case 88:
                                clsTorterix400.ElectricEnergy[4, 6, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData3, i);
                                break;
                            case 92:
                                clsTorterix400.ElectricEnergy[4, 7, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData3, i);
                                break;
                            //正向无功
                            case 96:
                                // Offset 96 of block 3 starts row 5.
                                clsTorterix400.ElectricEnergy[5, 0, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData3, i);
                                break;
                            //总剩余字节
                            case 100:
                                clsTorterix400.ElectricEnergy[5, 0, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData3, i);
                                break;

                            case 104:
                                clsTorterix400.ElectricEnergy[5, 0, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData3, i);
                                break;

                            case 108:
                                clsTorterix400.ElectricEnergy[5, 0, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData3, i);
                                break;

                            case 112:
                                clsTorterix400.ElectricEnergy[5, 0, 4] = BaseData.BaseData.ByteToUInt32(iRecivedData3, i);
                                break;

                            //尖
                            case 116:
                                clsTorterix400.ElectricEnergy[5, 1, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData3, i);
                                break;

                            case 120:
                                clsTorterix400.ElectricEnergy[5, 1, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData3, i);
                                break;

                            case 124:
                                clsTorterix400.ElectricEnergy[5, 1, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData3, i);
                                break;

                            case 128:
                                clsTorterix400.ElectricEnergy[5, 1, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData3, i);
                                break;

                            case 132:
                                clsTorterix400.ElectricEnergy[5, 1, 4] = BaseData.BaseData.ByteToUInt32(iRecivedData3, i);
                                break;
                            //峰
                            case 136:
                                clsTorterix400.ElectricEnergy[5, 2, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData3, i);
                                break;

                            case 140:
                                clsTorterix400.ElectricEnergy[5, 2, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData3, i);
                                break;

                            case 144:
                                clsTorterix400.ElectricEnergy[5, 2, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData3, i);
                                break;

                            case 148:
                                clsTorterix400.ElectricEnergy[5, 2, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData3, i);
                                break;

                            case 152:
                                clsTorterix400.ElectricEnergy[5, 2, 4] = BaseData.BaseData.ByteToUInt32(iRecivedData3, i);
                                break;
                            //平
                            case 156:
                                clsTorterix400.ElectricEnergy[5, 3, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData3, i);
                                break;

                            case 160:
                                clsTorterix400.ElectricEnergy[5, 3, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData3, i);
                                break;

                            case 164:
                                clsTorterix400.ElectricEnergy[5, 3, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData3, i);
                                break;

                            case 168:
                                clsTorterix400.ElectricEnergy[5, 3, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData3, i);
                                break;

                            case 172:
                                clsTorterix400.ElectricEnergy[5, 3, 4] = BaseData.BaseData.ByteToUInt32(iRecivedData3, i);
                                break;
                            //谷
                            case 176:
                                clsTorterix400.ElectricEnergy[5, 4, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData3, i);
                                break;
                            case 180:
                                clsTorterix400.ElectricEnergy[5, 5, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData3, i);
                                break;
                            case 184:
                                clsTorterix400.ElectricEnergy[5, 6, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData3, i);
                                break;
                            case 188:
                                clsTorterix400.ElectricEnergy[5, 7, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData3, i);
                                break;

                        }
                    }

                    //C相
                    for (int i = 0; i < iRecivedData4.Length; i++)
                    {
                        // Block 4 (address 0x320) fills rows 6 and 7.
                        switch (i)
                        {
                            case 0:
                                clsTorterix400.ElectricEnergy[6, 0, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData4, i);
                                break;
                            //总剩余字节
                            case 4:
                                clsTorterix400.ElectricEnergy[6, 0, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData4, i);
                                break;

                            case 8:
                                clsTorterix400.ElectricEnergy[6, 0, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData4, i);
                                break;

                            case 12:
                                clsTorterix400.ElectricEnergy[6, 0, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData4, i);
                                break;

                            case 16:
                                clsTorterix400.ElectricEnergy[6, 0, 4] = BaseData.BaseData.ByteToUInt32(iRecivedData4, i);
                                break;

                            //尖
                            case 20:
                                clsTorterix400.ElectricEnergy[6, 1, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData4, i);
                                break;

                            case 24:
                                clsTorterix400.ElectricEnergy[6, 1, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData4, i);
                                break;

                            case 28:
                                clsTorterix400.ElectricEnergy[6, 1, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData4, i);
                                break;

                            case 32:
                                clsTorterix400.ElectricEnergy[6, 1, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData4, i);
                                break;

                            case 36:
                                clsTorterix400.ElectricEnergy[6, 1, 4] = BaseData.BaseData.ByteToUInt32(iRecivedData4, i);
                                break;
                            //峰
                            case 40:
                                clsTorterix400.ElectricEnergy[6, 2, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData4, i);
                                break;

                            case 44:
                                clsTorterix400.ElectricEnergy[6, 2, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData4, i);
                                break;

                            case 48:
                                clsTorterix400.ElectricEnergy[6, 2, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData4, i);
                                break;

                            case 52:
                                clsTorterix400.ElectricEnergy[6, 2, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData4, i);
                                break;

                            case 56:
                                clsTorterix400.ElectricEnergy[6, 2, 4] = BaseData.BaseData.ByteToUInt32(iRecivedData4, i);
                                break;
                            //平
                            case 60:
                                clsTorterix400.ElectricEnergy[6, 3, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData4, i);
                                break;

                            case 64:
                                clsTorterix400.ElectricEnergy[6, 3, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData4, i);
                                break;
                            case 68:
                                clsTorterix400.ElectricEnergy[6, 3, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData4, i);
                                break;

                            case 72:
                                clsTorterix400.ElectricEnergy[6, 3, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData4, i);
                                break;

                            case 76:
                                clsTorterix400.ElectricEnergy[6, 3, 4] = BaseData.BaseData.ByteToUInt32(iRecivedData4, i);
                                break;
                            //谷
                            case 80:
                                clsTorterix400.ElectricEnergy[6, 4, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData4, i);
                                break;
                            case 84:
                                clsTorterix400.ElectricEnergy[6, 5, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData4, i);
                                break;
                            case 88:
                                clsTorterix400.ElectricEnergy[6, 6, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData4, i);
                                break;
                            case 92:
                                clsTorterix400.ElectricEnergy[6, 7, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData4, i);
                                break;
                            //正向无功
                            case 96:
                                // Offset 96 of block 4 starts row 7.
                                clsTorterix400.ElectricEnergy[7, 0, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData4, i);
                                break;
                            //总剩余字节
                            case 100:
                                clsTorterix400.ElectricEnergy[7, 0, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData4, i);
                                break;

                            case 104:
                                clsTorterix400.ElectricEnergy[7, 0, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData4, i);
                                break;

                            case 108:
                                clsTorterix400.ElectricEnergy[7, 0, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData4, i);
                                break;

                            case 112:
                                clsTorterix400.ElectricEnergy[7, 0, 4] = BaseData.BaseData.ByteToUInt32(iRecivedData4, i);
                                break;

                            //尖
                            case 116:
                                clsTorterix400.ElectricEnergy[7, 1, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData4, i);
                                break;

                            case 120:
                                clsTorterix400.ElectricEnergy[7, 1, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData4, i);
                                break;

                            case 124:
                                clsTorterix400.ElectricEnergy[7, 1, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData4, i);
                                break;

                            case 128:
                                clsTorterix400.ElectricEnergy[7, 1, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData4, i);
                                break;

                            case 132:
                                clsTorterix400.ElectricEnergy[7, 1, 4] = BaseData.BaseData.ByteToUInt32(iRecivedData4, i);
                                break;
                            //峰
                            case 136:
                                clsTorterix400.ElectricEnergy[7, 2, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData4, i);
                                break;

                            case 140:
                                clsTorterix400.ElectricEnergy[7, 2, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData4, i);
                                break;

                            case 144:
                                clsTorterix400.ElectricEnergy[7, 2, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData4, i);
                                break;

                            case 148:
                                clsTorterix400.ElectricEnergy[7, 2, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData4, i);
                                break;

                            case 152:
                                clsTorterix400.ElectricEnergy[7, 2, 4] = BaseData.BaseData.ByteToUInt32(iRecivedData4, i);
                                break;
                            //平
                            case 156:
                                clsTorterix400.ElectricEnergy[7, 3, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData4, i);
                                break;

                            case 160:
                                clsTorterix400.ElectricEnergy[7, 3, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData4, i);
                                break;

                            case 164:
                                clsTorterix400.ElectricEnergy[7, 3, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData4, i);
                                break;

                            case 168:
                                clsTorterix400.ElectricEnergy[7, 3, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData4, i);
                                break;

                            case 172:
                                clsTorterix400.ElectricEnergy[7, 3, 4] = BaseData.BaseData.ByteToUInt32(iRecivedData4, i);
                                break;
                            //谷
                            case 176:
                                clsTorterix400.ElectricEnergy[7, 4, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData4, i);
                                break;
                            case 180:
                                clsTorterix400.ElectricEnergy[7, 5, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData4, i);
                                break;
                            case 184:
                                clsTorterix400.ElectricEnergy[7, 6, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData4, i);
                                break;
                            case 188:
                                clsTorterix400.ElectricEnergy[7, 7, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData4, i);

                                break;
                        }
                    }

                    //Ua
                    for (int i = 0; i < iRecivedData5.Length; i++)
                    {
                        // Block 5 (address 0x380) fills rows 8 and 9.
                        switch (i)
                        {
                            case 0:
                                clsTorterix400.ElectricEnergy[8, 0, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData5, i);
                                break;
                            //总剩余字节
                            case 4:
                                clsTorterix400.ElectricEnergy[8, 0, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData5, i);
                                break;

                            case 8:
                                clsTorterix400.ElectricEnergy[8, 0, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData5, i);
                                break;

                            case 12:
                                clsTorterix400.ElectricEnergy[8, 0, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData5, i);
                                break;

                            case 16:
                                clsTorterix400.ElectricEnergy[8, 0, 4] = BaseData.BaseData.ByteToUInt32(iRecivedData5, i);
                                break;

                            //尖
                            case 20:
                                clsTorterix400.ElectricEnergy[8, 1, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData5, i);
                                break;

                            case 24:
                                clsTorterix400.ElectricEnergy[8, 1, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData5, i);
                                break;

                            case 28:
                                clsTorterix400.ElectricEnergy[8, 1, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData5, i);
                                break;

                            case 32:
                                clsTorterix400.ElectricEnergy[8, 1, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData5, i);
                                break;

                            case 36:
                                clsTorterix400.ElectricEnergy[8, 1, 4] = BaseData.BaseData.ByteToUInt32(iRecivedData5, i);
                                break;
                            //峰
                            case 40:
                                clsTorterix400.ElectricEnergy[8, 2, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData5, i);
                                break;

                            case 44:
                                clsTorterix400.ElectricEnergy[8, 2, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData5, i);
                                break;

                            case 48:
                                clsTorterix400.ElectricEnergy[8, 2, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData5, i);
                                break;

                            case 52:
                                clsTorterix400.ElectricEnergy[8, 2, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData5, i);
                                break;

                            case 56:
                                clsTorterix400.ElectricEnergy[8, 2, 4] = BaseData.BaseData.ByteToUInt32(iRecivedData5, i);
                                break;
                            //平
                            case 60:
                                clsTorterix400.ElectricEnergy[8, 3, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData5, i);
                                break;

                            case 64:
                                clsTorterix400.ElectricEnergy[8, 3, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData5, i);
                                break;
                            case 68:
                                clsTorterix400.ElectricEnergy[8, 3, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData5, i);
                                break;

                            case 72:
                                clsTorterix400.ElectricEnergy[8, 3, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData5, i);
                                break;

                            case 76:
                                clsTorterix400.ElectricEnergy[8, 3, 4] = BaseData.BaseData.ByteToUInt32(iRecivedData5, i);
                                break;
                            //谷
                            case 80:
                                clsTorterix400.ElectricEnergy[8, 4, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData5, i);
                                break;
                            case 84:
                                clsTorterix400.ElectricEnergy[8, 5, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData5, i);
                                break;
                            case 88:
                                clsTorterix400.ElectricEnergy[8, 6, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData5, i);
                                break;
                            case 92:
                                clsTorterix400.ElectricEnergy[8, 7, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData5, i);
                                break;
                            //正向无功
                            case 96:
                                // Offset 96 of block 5 starts row 9.
                                clsTorterix400.ElectricEnergy[9, 0, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData5, i);
                                break;
                            //总剩余字节
                            case 100:
                                clsTorterix400.ElectricEnergy[9, 0, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData5, i);
                                break;

                            case 104:
                                clsTorterix400.ElectricEnergy[9, 0, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData5, i);
                                break;

                            case 108:
                                clsTorterix400.ElectricEnergy[9, 0, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData5, i);
                                break;

                            case 112:
                                clsTorterix400.ElectricEnergy[9, 0, 4] = BaseData.BaseData.ByteToUInt32(iRecivedData5, i);
                                break;

                            //尖
                            case 116:
                                clsTorterix400.ElectricEnergy[9, 1, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData5, i);
                                break;

                            case 120:
                                clsTorterix400.ElectricEnergy[9, 1, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData5, i);
                                break;

                            case 124:
                                clsTorterix400.ElectricEnergy[9, 1, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData5, i);
                                break;

                            case 128:
                                clsTorterix400.ElectricEnergy[9, 1, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData5, i);
                                break;

                            case 132:
                                clsTorterix400.ElectricEnergy[9, 1, 4] = BaseData.BaseData.ByteToUInt32(iRecivedData5, i);
                                break;
                            //峰
                            case 136:
                                clsTorterix400.ElectricEnergy[9, 2, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData5, i);
                                break;

                            case 140:
                                clsTorterix400.ElectricEnergy[9, 2, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData5, i);
                                break;

                            case 144:
                                clsTorterix400.ElectricEnergy[9, 2, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData5, i);
                                break;

                            case 148:
                                clsTorterix400.ElectricEnergy[9, 2, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData5, i);
                                break;

                            case 152:
                                clsTorterix400.ElectricEnergy[9, 2, 4] = BaseData.BaseData.ByteToUInt32(iRecivedData5, i);
                                break;
                            //平
                            case 156:
                                clsTorterix400.ElectricEnergy[9, 3, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData5, i);
                                break;

                            case 160:
                                clsTorterix400.ElectricEnergy[9, 3, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData5, i);
                                break;

                            case 164:
                                clsTorterix400.ElectricEnergy[9, 3, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData5, i);
                                break;

                            case 168:
                                clsTorterix400.ElectricEnergy[9, 3, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData5, i);
                                break;

                            case 172:
                                clsTorterix400.ElectricEnergy[9, 3, 4] = BaseData.BaseData.ByteToUInt32(iRecivedData5, i);
                                break;
                            //谷
                            case 176:
                                clsTorterix400.ElectricEnergy[9, 4, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData5, i);
                                break;
                            case 180:
                                clsTorterix400.ElectricEnergy[9, 5, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData5, i);
                                break;
                            case 184:
                                clsTorterix400.ElectricEnergy[9, 6, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData5, i);
                                break;
                            case 188:
                                clsTorterix400.ElectricEnergy[9, 7, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData5, i);

                                break;

                        }
                    }

                    //正向无功
                    for (int i = 0; i < iRecivedData6.Length; i++)
                    {
                        // Block 6 (address 0x3E0) fills rows 10 and 11, so the first index of
                        // ElectricEnergy runs from 0 to 11, matching j < 12 in the clearing loop
                        // below.
                        switch (i)
                        {
                            case 0:
                                clsTorterix400.ElectricEnergy[10, 0, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData6, i);
                                break;
                            //总剩余字节
                            case 4:
                                clsTorterix400.ElectricEnergy[10, 0, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData6, i);
                                break;

                            case 8:
                                clsTorterix400.ElectricEnergy[10, 0, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData6, i);
                                break;

                            case 12:
                                clsTorterix400.ElectricEnergy[10, 0, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData6, i);
                                break;

                            case 16:
                                clsTorterix400.ElectricEnergy[10, 0, 4] = BaseData.BaseData.ByteToUInt32(iRecivedData6, i);
                                break;

                            //尖
                            case 20:
                                clsTorterix400.ElectricEnergy[10, 1, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData6, i);
                                break;

                            case 24:
                                clsTorterix400.ElectricEnergy[10, 1, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData6, i);
                                break;

                            case 28:
                                clsTorterix400.ElectricEnergy[10, 1, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData6, i);
                                break;

                            case 32:
                                clsTorterix400.ElectricEnergy[10, 1, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData6, i);
                                break;

                            case 36:
                                clsTorterix400.ElectricEnergy[10, 1, 4] = BaseData.BaseData.ByteToUInt32(iRecivedData6, i);
                                break;
                            //峰
                            case 40:
                                clsTorterix400.ElectricEnergy[10, 2, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData6, i);
                                break;

                            case 44:
                                clsTorterix400.ElectricEnergy[10, 2, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData6, i);
                                break;

                            case 48:
                                clsTorterix400.ElectricEnergy[10, 2, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData6, i);
                                break;

                            case 52:
                                clsTorterix400.ElectricEnergy[10, 2, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData6, i);
                                break;

                            case 56:
                                clsTorterix400.ElectricEnergy[10, 2, 4] = BaseData.BaseData.ByteToUInt32(iRecivedData6, i);
                                break;
                            //平
                            case 60:
                                clsTorterix400.ElectricEnergy[10, 3, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData6, i);
                                break;

                            case 64:
                                clsTorterix400.ElectricEnergy[10, 3, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData6, i);
                                break;

                            case 68:
                                clsTorterix400.ElectricEnergy[10, 3, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData6, i);
                                break;

                            case 72:
                                clsTorterix400.ElectricEnergy[10, 3, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData6, i);
                                break;

                            case 76:
                                clsTorterix400.ElectricEnergy[10, 3, 4] =BaseData.BaseData.ByteToUInt32(iRecivedData6, i);
                                break;
                            //谷
                            case 80:
                                clsTorterix400.ElectricEnergy[10, 4, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData6, i);
                                break;
                            case 84:
                                clsTorterix400.ElectricEnergy[10, 5, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData6, i);
                                break;
                            case 88:
                                clsTorterix400.ElectricEnergy[10, 6, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData6, i);
                                break;
                            case 92:
                                clsTorterix400.ElectricEnergy[10, 7, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData6, i);
                                break;

                            //反向无功
                            case 96:
                                // Offset 96 of block 6 starts row 11, the last row.
                                clsTorterix400.ElectricEnergy[11, 0, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData6, i);
                                break;
                            //总剩余字节
                            case 100:
                                clsTorterix400.ElectricEnergy[11, 0, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData6, i);
                                break;

                            case 104:
                                clsTorterix400.ElectricEnergy[11, 0, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData6, i);
                                break;

                            case 108:
                                clsTorterix400.ElectricEnergy[11, 0, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData6, i);
                                break;

                            case 112:
                                clsTorterix400.ElectricEnergy[11, 0, 4] = BaseData.BaseData.ByteToUInt32(iRecivedData6, i);
                                break;

                            //尖
                            case 116:
                                clsTorterix400.ElectricEnergy[11, 1, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData6, i);
                                break;

                            case 120:
                                clsTorterix400.ElectricEnergy[11, 1, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData6, i);
                                break;

                            case 124:
                                clsTorterix400.ElectricEnergy[11, 1, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData6, i);
                                break;

                            case 128:
                                clsTorterix400.ElectricEnergy[11, 1, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData6, i);
                                break;

                            case 132:
                                clsTorterix400.ElectricEnergy[11, 1, 4] = BaseData.BaseData.ByteToUInt32(iRecivedData6, i);
                                break;
                            //峰
                            case 136:
                                clsTorterix400.ElectricEnergy[11, 2, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData6, i);
                                break;

                            case 140:
                                clsTorterix400.ElectricEnergy[11, 2, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData6, i);
                                break;

                            case 144:
                                clsTorterix400.ElectricEnergy[11, 2, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData6, i);
                                break;

                            case 148:
                                clsTorterix400.ElectricEnergy[11, 2, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData6, i);
                                break;

                            case 152:
                                clsTorterix400.ElectricEnergy[11, 2, 4] = BaseData.BaseData.ByteToUInt32(iRecivedData6, i);
                                break;
                            //平
                            case 156:
                                clsTorterix400.ElectricEnergy[11, 3, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData6, i);
                                break;

                            case 160:
                                clsTorterix400.ElectricEnergy[11, 3, 1] = BaseData.BaseData.ByteToUInt32(iRecivedData6, i);
                                break;

                            case 164:
                                clsTorterix400.ElectricEnergy[11, 3, 2] = BaseData.BaseData.ByteToUInt32(iRecivedData6, i);
                                break;

                            case 168:
                                clsTorterix400.ElectricEnergy[11, 3, 3] = BaseData.BaseData.ByteToUInt32(iRecivedData6, i);
                                break;

                            case 172:
                                clsTorterix400.ElectricEnergy[11, 3, 4] = BaseData.BaseData.ByteToUInt32(iRecivedData6, i);
                                break;
                            //谷
                            case 176:
                                clsTorterix400.ElectricEnergy[11, 4, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData6, i);
                                break;
                            case 180:
                                clsTorterix400.ElectricEnergy[11, 5, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData6, i);
                                break;
                            case 184:
                                clsTorterix400.ElectricEnergy[11, 6, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData6, i);
                                break;
                            case 188:
                                // Offset 188 of block 6 is the final value decoded:
                                // ElectricEnergy[11, 7, 0].
                                clsTorterix400.ElectricEnergy[11, 7, 0] = BaseData.BaseData.ByteToUInt32(iRecivedData6, i);

                                break;

                        }

                       

                    }

                    
                }
                else
                {
                    // On failure every cell of the 12 × 8 × 5 array is set to zero, 480
                    // assignments. This includes tiers 4 to 7, columns 1 to 4, which the decode
                    // above leaves alone.
                    for (int j = 0; j < 12; j++)
                    {
                        for (int s = 0; s < 8; s++)
                        {
                            for (int i = 0; i < 5; i++)
                            {
                                // The loop order is row, tier, then column, matching the index
                                // order used by the decode.
                                clsTorterix400.ElectricEnergy[j, s, i] = 0;
                            }
                        }
                    }
                }




                // Returns true only if all six requests succeeded. strMsg holds the status of the
                // first failure.
                return bln;
            }
            catch (Exception ex)
            {
                // An exception from Open, a request or Close goes up after the lock is released.
                throw ex;
            }
        }
        /// <summary>
        /// Reads two groups of three blocks of signed registers with function 04. The first group
        /// (0x500, 0x578, 0x5F0) fills HRUIabc and the second (0x632, 0x6AA, 0x722) fills
        /// HRPAUIabc. Each group produces 2 × 3 series of 50 values. All six requests share one
        /// Open and one Close. Nothing is written on failure.
        /// </summary>
        public static bool GetHarmonicWave(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsTorterix400 clsTorterix400, ref string strMsg)
        {
            try
            {
                // bln is set only when the sixth request succeeds, so both arrays are decoded from
                // a complete set or not at all.
                bool bln = false;
                
                // 120 + 120 + 60 = 300 = 2 × 3 × 50, the number of HRUIabc cells filled below. The
                // second set of three buffers has the same sizes for HRPAUIabc.
                short[] iRecivedData1 = new short[120];
                short[] iRecivedData2 = new short[120];
                short[] iRecivedData3 = new short[60];
                short[] iRecivedData4 = new short[120];
                short[] iRecivedData5 = new short[120];
                short[] iRecivedData6 = new short[60];
                // Null or empty strIP selects the serial master under its lock; otherwise the TCP
                // master is used.
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        // If Open fails, strMsg takes modbusStatus and none of the six requests is
                        // sent.
                        if (BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            //获取数据
                            if (BaseData.GlobalClass.mdbs.SendFc04(strDeviceAddress, "500", 120, ref iRecivedData1))
                            {

                                // 0x578 − 0x500 = 0x78 = 120, so the second block follows the
                                // first directly. 0x5F0 is another 0x78 further on and holds 60
                                // registers.
                                if (BaseData.GlobalClass.mdbs.SendFc04(strDeviceAddress, "578", 120, ref iRecivedData2))
                                {

                                    if (BaseData.GlobalClass.mdbs.SendFc04(strDeviceAddress, "5F0", 60, ref iRecivedData3))
                                    {
                                        // The second group starts at 0x632. 0x6AA and 0x722 follow
                                        // at 0x78 (120) steps, mirroring the first group's sizes.
                                        if (BaseData.GlobalClass.mdbs.SendFc04(strDeviceAddress, "632", 120, ref iRecivedData4))
                                        {
                                            if (BaseData.GlobalClass.mdbs.SendFc04(strDeviceAddress, "6AA", 120, ref iRecivedData5))
                                            {
                                                // The last request. As in GetElectricEnergy, the
                                                // first failure stops the chain and sets strMsg.
                                                if (BaseData.GlobalClass.mdbs.SendFc04(strDeviceAddress, "722", 60, ref iRecivedData6))
                                                {
                                                    bln = true;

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
                            // Close runs once Open succeeded, whatever the requests returned; its
                            // result is not checked.
                            BaseData.GlobalClass.mdbs.Close();
                        }
                        else
                        {
                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                        }
                    }
                }
                else
                {
                    // The TCP branch repeats the same six addresses and counts under the TCP
                    // master's own lock.
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        if (BaseData.GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            //获取数据
                            if (BaseData.GlobalClass.mdbsTcpIP.SendFc04(strDeviceAddress, "500", 120, ref iRecivedData1))
                            {

                                if (BaseData.GlobalClass.mdbsTcpIP.SendFc04(strDeviceAddress, "578", 120, ref iRecivedData2))
                                {

                                    if (BaseData.GlobalClass.mdbsTcpIP.SendFc04(strDeviceAddress, "5F0", 60, ref iRecivedData3))
                                    {
                                        if (BaseData.GlobalClass.mdbsTcpIP.SendFc04(strDeviceAddress, "632", 120, ref iRecivedData4))
                                        {
                                            if (BaseData.GlobalClass.mdbsTcpIP.SendFc04(strDeviceAddress, "6AA", 120, ref iRecivedData5))
                                            {
                                                // The last TCP request; success sets bln, exactly as
                                                // on the serial path.
                                                if (BaseData.GlobalClass.mdbsTcpIP.SendFc04(strDeviceAddress, "722", 60, ref iRecivedData6))
                                                {
                                                    bln = true;

                                                }
                                                else
                                                {
                                                    strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                                                }

                                            }
                                            else
                                            {
                                                strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                                            }
                                        }
                                        else
                                        {
                                            strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                                        }
                                    }
                                    else
                                    {
                                        strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                                    }

                                }
                                else
                                {
                                    strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                                }
                            }
                            else
                            {
                                strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                            }
                            // Close the TCP connection after the chain, successful or not.
                            BaseData.GlobalClass.mdbsTcpIP.Close();
                        }
                        else
                        {
                            strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                        }
                    }
                }

                // Both arrays are filled only after all six buffers arrived.
                if (bln)
                {
                    int ix, iy;

                    // ix is the read position inside the current buffer and is reset to 0 whenever
                    // the source switches buffer. iy is the position within one 50-value series.
                    ix = 0;


                    //电压
                    for (iy = 0; iy < 50; iy++)
                    {
                        // HRUIabc[0, 0, 0..49] comes from buffer 1, positions 0 to 49.
                        clsTorterix400.HRUIabc[0, 0, iy] = iRecivedData1[ix++];
                    }

                    for (iy = 0; iy <50; iy++)
                    {
                        // HRUIabc[0, 1, 0..49] comes from buffer 1, positions 50 to 99.
                        clsTorterix400.HRUIabc[0, 1, iy] = iRecivedData1[ix++];
                    }

                    for (iy = 0; iy < 20; iy++)
                    {
                        // Only 20 positions (100–119) remain in the 120-long buffer 1, so series
                        // [0, 2] is split: entries 0 to 19 come from here and 20 to 49 from buffer
                        // 2.
                        clsTorterix400.HRUIabc[0, 2, iy] = iRecivedData1[ix++];
                    }

                    // Switch to buffer 2 and start reading it from position 0.
                    ix = 0;
                    for (iy = 20; iy < 50; iy++)
                    {
                        // Buffer 2 positions 0 to 29 complete HRUIabc[0, 2, 20..49].
                        clsTorterix400.HRUIabc[0, 2, iy] = iRecivedData2[ix++];
                    }

                    for (iy = 0; iy < 50; iy++)
                    {
                        // HRUIabc[1, 0, 0..49] takes buffer 2 positions 30 to 79.
                        clsTorterix400.HRUIabc[1, 0, iy] = iRecivedData2[ix++];
                    }

                    for (iy = 0; iy < 40; iy++)
                    {
                        // HRUIabc[1, 1, 0..39] takes positions 80 to 119, which uses up buffer 2.
                        clsTorterix400.HRUIabc[1, 1, iy] = iRecivedData2[ix++];
                    }

                    ix = 0;
                    // The last ten entries of series [1, 1] come from buffer 3 positions 0 to 9.
                    for (iy = 40; iy < 50; iy++)
                    {
                        clsTorterix400.HRUIabc[1, 1, iy] = iRecivedData3[ix++];
                    }

                    for (iy = 0; iy < 50; iy++)
                    {
                        // HRUIabc[1, 2] takes buffer 3 positions 10 to 59, which is exactly the 60
                        // values read into it.
                        clsTorterix400.HRUIabc[1, 2, iy] = iRecivedData3[ix++];
                    }


                    // The same split pattern repeats for the second group, starting buffer 4 at
                    // position 0.
                    ix = 0;


                    //相角

                    for (iy = 0; iy < 50; iy++)
                    {
                        // HRPAUIabc[0, 0] and [0, 1] take buffer 4 positions 0 to 99.
                        clsTorterix400.HRPAUIabc[0, 0, iy] = iRecivedData4[ix++];
                    }

                    for (iy = 0; iy < 50; iy++)
                    {
                        clsTorterix400.HRPAUIabc[0, 1, iy] = iRecivedData4[ix++];
                    }

                    for (iy = 0; iy < 20; iy++)
                    {
                        // As in the first group, series [0, 2] gets its first 20 entries from
                        // positions 100 to 119.
                        clsTorterix400.HRPAUIabc[0, 2, iy] = iRecivedData4[ix++];
                    }

                    ix = 0;
                    for (iy = 20; iy <50; iy++)
                    {
                        // Buffer 5 positions 0 to 29 give HRPAUIabc[0, 2, 20..49].
                        clsTorterix400.HRPAUIabc[0, 2, iy] = iRecivedData5[ix++];
                    }

                    for (iy = 0; iy < 50; iy++)
                    {
                        // HRPAUIabc[1, 0] takes buffer 5 positions 30 to 79.
                        clsTorterix400.HRPAUIabc[1, 0, iy] = iRecivedData5[ix++];
                    }

                    for (iy = 0; iy < 40; iy++)
                    {
                        // HRPAUIabc[1, 1, 0..39] takes positions 80 to 119, which ends buffer 5.
                        clsTorterix400.HRPAUIabc[1, 1, iy] = iRecivedData5[ix++];
                    }

                    ix = 0;
                    for (iy = 40; iy < 50; iy++)
                    {
                        // Buffer 6 positions 0 to 9 finish series [1, 1].
                        clsTorterix400.HRPAUIabc[1, 1, iy] = iRecivedData6[ix++];
                    }

                    for (iy = 0; iy < 50; iy++)
                    {
                        // HRPAUIabc[1, 2] takes buffer 6 positions 10 to 59, which uses the whole
                        // 60-register block.
                        clsTorterix400.HRPAUIabc[1, 2, iy] = iRecivedData6[ix++];
                    }


                }

                // On failure both arrays keep their earlier content and strMsg describes the first
                // failed step.
                return bln;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Reads 204 bytes (102 registers) with function "04" at address "800". The first 12 bytes
        /// become six 16-bit values in Demand_Current. The rest forms 24 records of 8 bytes, each
        /// giving one Demand_Value entry and one Demand_Time text, indexed [0..3, 0..5].
        /// </summary>
        public static bool GetSecondValue_Demand(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsTorterix400 clsTorterix400, ref string strMsg)
        {
            try
            {
                bool bln = false;

                // 204 = 12 + 24 × 8: six 2-byte values, then 4 × 6 records of 8 bytes.
                byte[] iRecivedData = new byte[204];

                //获取数据
                bln = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "04", "800", null, ref iRecivedData,  ref strMsg);
                


                // Nothing is decoded on failure. All three arrays keep their previous content.
                if (bln == true)
                {
                    //当前每小时最大需量
                    for (int i = 0; i < 12; i = i + 2)
                    {
                        // i takes the values 0, 2, …, 10, and i / 2 gives slots 0 to 5.
                        // BaseData.ByteToUInt16 decodes the two bytes starting at i.
                        clsTorterix400.Demand_Current[i /2]  =BaseData.BaseData.ByteToUInt16(iRecivedData, i );
                    }

                    // Records begin right after the 12 bytes used by Demand_Current.
                    int iStartAddress = 12;
                    
                    // The condition is tested again only after a full 4 × 6 pass. Since 12 + 24 ×
                    // 8 = 204 = iRecivedData.Length, it is false after the first pass, so the body
                    // runs once.
                    while (iStartAddress < iRecivedData.Length )
                    {
                        //剩余4种、月最大需量
                        for (int ix = 0; ix < 4; ix++)
                        {
                            // A record starting at byte s holds its value in bytes s and s+1.
                            // Bytes s+2, s+4, s+5, s+6 and s+7 provide the parts of its time text.
                            for (int iy = 0; iy < 6; iy++)
                            {
                                
                                // In the time text each byte goes through Convert.ToString(b, 16)
                                // and Int32.Parse, so its two hex digits are read as decimal
                                // digits: 0x23 gives "23" and then 23. A byte with a digit A–F,
                                // such as 0x1A, makes Int32.Parse throw a FormatException, which
                                // the catch passes on. The year uses the format "2000", a literal
                                // 2 followed by three zero-padded digits, so 7 becomes "2007". The
                                // order is s+6, s+7 and s+4 joined by '-', then a space, then s+5
                                // and s+2 joined by ':'.
                                clsTorterix400.Demand_Value[ix, iy] = BaseData.BaseData.ByteToUInt16(iRecivedData, iStartAddress);

                                //表示时间
                                clsTorterix400.Demand_Time[ix, iy] = 
                                    Int32.Parse( Convert.ToString(iRecivedData[iStartAddress + 6],16)).ToString("2000")
                                    + "-" + 
                                    Int32.Parse( Convert.ToString(iRecivedData[iStartAddress + 7], 16) ).ToString("00")
                                    + "-" +
                                    Int32.Parse( Convert.ToString(iRecivedData[iStartAddress + 4], 16)).ToString("00")
                                    +" "+
                                    Int32.Parse( Convert.ToString(iRecivedData[iStartAddress + 5], 16)).ToString("00")+":"+
                                    Int32.Parse(Convert.ToString(iRecivedData[iStartAddress + 2], 16)).ToString("00");




                                // Move to the next 8-byte record. ix and iy visit records in
                                // row-major order, so record n (0–23) starts at byte 12 + 8n and
                                // lands in [n / 6, n % 6]; record 7 starts at byte 68 and fills
                                // [1, 1].
                                iStartAddress = iStartAddress + 8;

                            }

                        }
                    }
                }

                // Returns the GETorSET flag. A FormatException from a time byte aborts the call
                // before this line.
                return bln;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Reads two 96-register blocks with function 04, 0xA00 and 0xA60 (0x60 = 96 apart, so
        /// contiguous). Each block is unpacked into 3 × 64 single-byte samples in WaveData[block,
        /// channel, sample], with the two bytes of each register swapped. Block 0 comes from the
        /// first request and block 1 from the second.
        /// </summary>
        public static bool GetWave(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsTorterix400 clsTorterix400, ref string strMsg)
        {
            try
            {
                bool bln = false;
                
                // 192 bytes hold 3 channels × 64 samples, one byte per sample.
                byte[] iRecivedData1 = new byte[192];
                byte[] iRecivedData2 = new byte[192];
                // Transport choice: null or empty strIP means serial, anything else means TCP with
                // iPort.
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        // If the serial Open fails, strMsg takes the status and neither block is
                        // requested.
                        if (BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            //获取数据
                            if (BaseData.GlobalClass.mdbs.SendFc04(strDeviceAddress, "A00", 96, ref iRecivedData1))
                            {


                                // The second block is requested only after the first succeeded, so
                                // bln is never set with one buffer still empty.
                                if (BaseData.GlobalClass.mdbs.SendFc04(strDeviceAddress, "A60", 96, ref iRecivedData2))
                                {

                                    // Both buffers are filled at this point.
                                    bln = true;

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
                            // Close runs after either outcome once Open succeeded.
                            BaseData.GlobalClass.mdbs.Close();
                        }
                        else
                        {
                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                        }
                    }

                }
                else
                {
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        // The TCP path requests the same two addresses under the TCP master's
                        // lock.
                        if (BaseData.GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            //获取数据
                            if (BaseData.GlobalClass.mdbsTcpIP.SendFc04(strDeviceAddress, "A00", 96, ref iRecivedData1))
                            {


                                if (BaseData.GlobalClass.mdbsTcpIP.SendFc04(strDeviceAddress, "A60", 96, ref iRecivedData2))
                                {

                                    bln = true;

                                }
                                else
                                {
                                    strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                                }
                            }
                            else
                            {
                                strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                            }
                            // Closes the TCP master after either outcome once Open succeeded.
                            BaseData.GlobalClass.mdbsTcpIP.Close();
                        }
                        else
                        {
                            strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                        }
                    }
                }

                // Only a complete pair of buffers is unpacked; on failure WaveData is left as it
                // was.
                if (bln)
                {
                    int ix, iy, iz;

                    // ix runs continuously over all 192 bytes across the three channels, so
                    // channel iz covers bytes 64·iz to 64·iz + 63.
                    ix = 0;
                    //抄表波形（电压、电流、开入1）
                    for (iz = 0; iz < 3; iz++)
                    {
                        for (iy = 0; iy < 64; iy++)
                        {

                            // An even position takes the next byte and an odd position the
                            // previous one, which swaps the two bytes of every register: bytes
                            // [0x12, 0x34] become samples 0x34 and 0x12. Because 64 is even, no
                            // swapped pair crosses from one channel into the next.
                            if (ix % 2 == 0)
                            {
                                clsTorterix400.WaveData[0, iz, iy] = iRecivedData1[ix + 1];
                            }
                            else
                            {
                                clsTorterix400.WaveData[0, iz, iy] = iRecivedData1[ix - 1];
                            }

                            // Advance within the buffer. ix is not reset between channels, only
                            // between the two buffers.
                            ix++;

                        }
                    }

                    //读取来的数据，必须要按照高低位换一下。

                    ix = 0;
                    //事件波形（电压、电流、开入1）
                    for (iz = 0; iz < 3; iz++)
                    {
                        for (iy = 0; iy < 64; iy++)
                        {
                            if (ix % 2 == 0)
                            {
                                // The second buffer is unpacked the same way into WaveData[1,
                                // channel, sample].
                                clsTorterix400.WaveData[1, iz, iy] = iRecivedData2[ix + 1];
                            }
                            else
                            {
                                clsTorterix400.WaveData[1, iz, iy] = iRecivedData2[ix - 1];
                            }

                            ix++;

                        }
                    }
                }


                // Returns true only when both blocks were read. strMsg holds the status of the
                // step that failed.
                return bln;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Reads iChannels coils (Modbus function 01) starting at address "0" and builds DOStatus
        /// as a text of '0' and '1', eight characters per received byte. Unlike the fixed-size
        /// reads, the buffer size follows iChannels. A failed Open or Close turns the result into
        /// false.
        /// </summary>
        public static bool GetDOStatus(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, int iChannels, MeterDataStructure.ClsTorterix400 clsTorterix400, ref string strMsg)
        {
            try
            {
                bool bln = false;

                // The buffer has ceil(iChannels / 8) bytes: 10 channels give 1 + 1 = 2 bytes, 16
                // give 2 and 17 give 3. With iChannels = 0 the array is empty, and a successful
                // read leaves DOStatus as "".
                byte[] iRecivedData = new byte[iChannels % 8 == 0 ? (iChannels / 8) : (iChannels / 8 + 1)];
                // Null or empty strIP selects the serial master; otherwise the TCP master is used.
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (BaseData.GlobalClass.mdbs)
                    {

                        // The serial port is opened with the caller's settings for this single
                        // request and closed again below.
                        if (BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // Sends function 01 with start "0" and count iChannels. bln takes the
                            // result, and strMsg is copied from the master whether the request
                            // succeeded or not.
                            bln = BaseData.GlobalClass.mdbs.SendFc01(strDeviceAddress, "0", iChannels, ref iRecivedData);
                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                            if (bln)
                            {
                                // DOStatus is cleared only after a successful read, so a failed
                                // read keeps the previous text.
                                clsTorterix400.DOStatus = "";
                                
                                for(int i=0;i<iRecivedData.Length;i++)
                                {
                                    // Convert.ToString(byte, 2) has no leading zeros (5 gives
                                    // "101"). The result of BaseData.StringDaoZhi is then padded
                                    // on the right with '0' to eight characters. The bytes are
                                    // appended in received order.
                                    clsTorterix400.DOStatus += BaseData.BaseData.StringDaoZhi(Convert.ToString(iRecivedData[i], 2)).PadRight(8, '0');
                                }
                            }
                            // A failed Close makes the method return false even if the read and
                            // the update succeeded, and DOStatus has already been changed by then.
                            if (!BaseData.GlobalClass.mdbs.Close())
                            {
                                return false;
                            }
                        }
                        else
                        {
                            // Open failed: return false right away. This branch does not set
                            // strMsg.
                            return false;
                        }
                    }
                }
                else
                {
                    // The TCP branch sends the same coil read through mdbsTcpIP under its own
                    // lock.
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {

                        if (BaseData.GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            // Same request and status copy as the serial branch.
                            bln = BaseData.GlobalClass.mdbsTcpIP.SendFc01(strDeviceAddress, "0", iChannels, ref iRecivedData);
                            strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                            if (bln)
                            {
                                clsTorterix400.DOStatus = "";

                                for (int i = 0; i < iRecivedData.Length; i++)
                                {
                                    clsTorterix400.DOStatus += BaseData.BaseData.StringDaoZhi(Convert.ToString(iRecivedData[i], 2)).PadRight(8, '0');
                                }
                            }
                            // As on the serial side, a failed TCP Close overrides a successful
                            // read with false.
                            if (!BaseData.GlobalClass.mdbsTcpIP.Close())
                            {
                                return false;
                            }
                        }
                        else
                        {
                            // TCP Open failed; the method returns false and leaves strMsg as the
                            // caller passed it.
                            return false;
                        }
                    }
                }


                // Reached only after a successful Close; the value is the result of the coil read.
                return bln;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Same flow as GetDOStatus, but it reads discrete inputs (Modbus function 02) into
        /// DIStatus and uses a ushort[] buffer instead of byte[].
        /// </summary>
        public static bool GetDIStatus(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, int iChannels, MeterDataStructure.ClsTorterix400 clsTorterix400, ref string strMsg)
        {
            try
            {
                bool bln = false;

                // ceil(iChannels / 8) elements, the same count as GetDOStatus: 9 channels give 2
                // elements.
                ushort[] iRecivedData = new ushort[iChannels % 8 == 0 ? (iChannels / 8) : (iChannels / 8 + 1)];

                // Null or empty strIP means serial; anything else means TCP with iPort.
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (BaseData.GlobalClass.mdbs)
                    {

                        if (BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // Function 02 from address "0" for iChannels inputs. strMsg takes the
                            // master's status on both outcomes.
                            bln = BaseData.GlobalClass.mdbs.SendFc02(strDeviceAddress, "0", iChannels, ref iRecivedData);
                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                            if (bln)
                            {
                                // DIStatus is reset only after a successful read.
                                clsTorterix400.DIStatus = "";
                                for (int i = 0; i < iRecivedData.Length; i++)
                                {
                                    // Each element is written in base 2 without leading zeros,
                                    // passed through BaseData.StringDaoZhi and padded on the right
                                    // to eight characters. PadRight only lengthens, so an element
                                    // above 255 would give more than eight digits.
                                    clsTorterix400.DIStatus += BaseData.BaseData.StringDaoZhi(Convert.ToString(iRecivedData[i], 2)).PadRight(8, '0');
                                }
                            }
                            // A failed Close returns false after DIStatus was already updated.
                            if (!BaseData.GlobalClass.mdbs.Close())
                            {
                                return false;
                            }
                        }
                        else
                        {
                            // Serial Open failed; false is returned without touching DIStatus or
                            // strMsg.
                            return false;
                        }
                    }
                }
                else
                {
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {

                        if (BaseData.GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            // TCP version of the same function 02 read.
                            bln = BaseData.GlobalClass.mdbsTcpIP.SendFc02(strDeviceAddress, "0", iChannels, ref iRecivedData);
                            strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                            if (bln)
                            {
                                clsTorterix400.DIStatus = "";
                                for (int i = 0; i < iRecivedData.Length; i++)
                                {
                                    // Same bit-text conversion as the serial branch, so both
                                    // transports build identical DIStatus text.
                                    clsTorterix400.DIStatus += BaseData.BaseData.StringDaoZhi(Convert.ToString(iRecivedData[i], 2)).PadRight(8, '0');
                                }
                            }
                            if (!BaseData.GlobalClass.mdbsTcpIP.Close())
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

                // The read result, returned only after a successful Close.
                return bln;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Reads 32 registers (64 bytes) with function "03" at address "700" as two 32-byte text
        /// fields. Both are decoded with Encoding.Default, and every NUL and space character is
        /// removed.
        /// </summary>
        public static bool GetProductInfo(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsTorterix400 clsTorterix400, ref string strMsg)
        {
            try
            {
                bool bln = false;

                // 64 bytes: bytes 0–31 for MeterType and 32–63 for SoftWareVersion.
                byte[] iRecivedData = new byte[64];

                //获取数据
                bln = SharingFunction.GETorSET(strIP,iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "700", null, ref iRecivedData,  ref strMsg);

                

                if (bln == true)
                {
                    // Replace removes spaces anywhere in the text, not only the padding, so "AB
                    // 12" is stored as "AB12".
                    clsTorterix400.MeterType = Encoding.Default.GetString(iRecivedData, 0, 32).Replace("\0","").Replace(" ", "");
                    // SoftWareVersion is cleaned the same way from the second 32 bytes.
                    clsTorterix400.SoftWareVersion = Encoding.Default.GetString(iRecivedData, 32, 32).Replace("\0", "").Replace(" ", "");
                }
                else
                {
                    // Failure returns false at once. Both text fields keep their earlier values.
                    return false;
                }



                // Only reached on success, so this always returns true.
                return bln;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Reads two registers with function "03" at address "802" and takes bytes 0, 1 and 3 as
        /// LithtingTime, Light and Language. SetSystemSetting writes the same two registers back in
        /// this layout.
        /// </summary>
        public static bool GetSystemSetting(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsTorterix400 clsTorterix400, ref string strMsg)
        {
            try
            {
                bool bln = false;
                
                // 4 bytes are two registers. Byte 2 shares register 1 with Language and is not
                // stored; SetSystemSetting sends it as 0.
                byte[] iRecivedData = new byte[4];

                //获取数据
                bln = SharingFunction.GETorSET(strIP,iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "802", null, ref iRecivedData,  ref strMsg);
                

                if (bln == true)
                {
                    // Each byte is stored as a plain number with no conversion.
                    clsTorterix400.LithtingTime = iRecivedData[0];
                    clsTorterix400.Light = iRecivedData[1];
                    // Language comes from byte 3, the second byte of register 1.
                    clsTorterix400.Language = iRecivedData[3];
                }




                // Returns the GETorSET flag. On failure the three settings keep their values.
                return bln;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Reads four registers with function "03" at address "804". Bytes 0–2 go to RS485[0, 0..2]
        /// and bytes 4–6 to RS485[1, 0..2]; bytes 3 and 7 are not stored. SetCommParameter writes
        /// the same layout.
        /// </summary>
        public static bool GetCommParameter(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress,  MeterDataStructure.ClsTorterix400 clsTorterix400, ref string strMsg)
        {
            try
            {
                bool bln = false;
                
                // 8 bytes: one pair of registers per row of RS485.
                byte[] iRecivedData = new byte[8];

                //获取数据
                bln = SharingFunction.GETorSET(strIP,iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "804", null, ref iRecivedData,  ref strMsg);

               
                if (bln == true)
                {
                    // Row 0 comes from the first two registers, bytes 0 to 2.
                    clsTorterix400.RS485[0,0] = iRecivedData[0];
                    clsTorterix400.RS485[0, 1] = iRecivedData[1];
                    clsTorterix400.RS485[0, 2] = iRecivedData[2];
                    // Row 1 starts at byte 4, the first byte of register 2, so both rows have the
                    // same position within their register pair.
                    clsTorterix400.RS485[1, 0] = iRecivedData[4];
                    clsTorterix400.RS485[1, 1] = iRecivedData[5];
                    clsTorterix400.RS485[1, 2] = iRecivedData[6];
                }


                // Returns the GETorSET flag; RS485 is unchanged on failure.
                return bln;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Reads 10 registers (20 bytes) with function "03" at address "808": four one-byte
        /// settings, two 16-bit values and two 32-bit values. 0x808 + 10 = 0x812, the start address
        /// that GetHRandPulse reads next.
        /// </summary>
        public static bool GetSignalInput(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsTorterix400 clsTorterix400, ref string strMsg)
        {
            try
            {
                bool bln = false;
                
                // 20 bytes; the offsets used are 0–3, 4, 6, 12 and 16.
                byte[] iRecivedData = new byte[20];

                //获取数据
                bln = SharingFunction.GETorSET(strIP,iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "808", null, ref iRecivedData,  ref strMsg);

                
                if (bln == true)
                {

                    // The loop visits every byte index, and the switch acts only at the offsets
                    // listed, each of which starts a field.
                    for (int i = 0; i < iRecivedData.Length; i++)
                    {
                        switch (i)
                        {
                            //接线
                            case 0:
                                // Offsets 0 to 3 are one byte each: ConnectionMode,
                                // UseTransformer_U, UseTransformer_I and HarmonicPercentOrValue.
                                clsTorterix400.ConnectionMode = iRecivedData[i];
                                break;
                            //电压变换
                            case 1:
                                clsTorterix400.UseTransformer_U =iRecivedData[i];
                                break;
                            //电流变换
                            case 2:
                                clsTorterix400.UseTransformer_I = iRecivedData[i];
                                break;
                            //谐波
                            case 3:
                                clsTorterix400.HarmonicPercentOrValue = iRecivedData[i];
                                break;
                            //二次值 电压
                            case 4:
                                // U_Two is decoded from bytes 4–5 and I_Two from bytes 6–7 with
                                // BaseData.ByteToUInt16.
                                clsTorterix400.U_Two = BaseData.BaseData.ByteToUInt16(iRecivedData,  i);
                                break;
                            //二次值 电流
                            case 6:
                                clsTorterix400.I_Two = BaseData.BaseData.ByteToUInt16(iRecivedData, i);
                                break;
                            //一次值 电压
                            case 12:
                                // U_One comes from bytes 12–15 and I_One from bytes 16–19 through
                                // BaseData.ByteToUInt32. Bytes 8–11 have no case, and
                                // SetSignalInput writes those two registers as 0.
                                clsTorterix400.U_One = BaseData.BaseData.ByteToUInt32(iRecivedData, i);
                                break;
                            //一次值 电流
                            case 16:
                                clsTorterix400.I_One = BaseData.BaseData.ByteToUInt32(iRecivedData, i);
                                break;
                        }

                    }
                }


                // Returns the GETorSET flag; the fields are unchanged on failure.
                return bln;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Reads eight registers with function "03" at address "812" into Type_HR, Pulse[0..1] and
        /// Customize[0..4], one register each. SetHRandPulse sends the same eight registers back.
        /// </summary>
        public static bool GetHRandPulse(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsTorterix400 clsTorterix400, ref string strMsg)
        {
            try
            {
                bool bln = false;
                // ushort[] keeps values up to 65535 unsigned on the way in; the setter casts them
                // back to short.
                ushort[] iRecivedData = new ushort[8];

                //获取数据
                bln = SharingFunction.GETorSET(strIP,iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "812", null, ref iRecivedData,  ref strMsg);

                

                if (bln == true)
                {
                    // Register 0 is Type_HR, registers 1 and 2 are Pulse, and registers 3 to 7 are
                    // Customize.
                    clsTorterix400.Type_HR = iRecivedData[0];
                    clsTorterix400.Pulse[0] = iRecivedData[1];
                    clsTorterix400.Pulse[1] = iRecivedData[2];
                    clsTorterix400.Customize[0] = iRecivedData[3];
                    clsTorterix400.Customize[1] = iRecivedData[4];
                    clsTorterix400.Customize[2] = iRecivedData[5];
                    clsTorterix400.Customize[3] = iRecivedData[6];
                    clsTorterix400.Customize[4] = iRecivedData[7];
                }


                // Returns the GETorSET flag.
                return bln;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Reads 16 registers with function "03" at address "820": four groups of four, one group
        /// per AO index. 0x820 + 16 = 0x830, where GetDemand starts.
        /// </summary>
        public static bool GetAO(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsTorterix400 clsTorterix400, ref string strMsg)
        {
            try
            {
                bool bln = false;
                
                // 16 = 4 groups × 4 fields.
                ushort[] iRecivedData = new ushort[16];

                //获取数据
                bln = SharingFunction.GETorSET(strIP,iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "820", null, ref iRecivedData,  ref strMsg);

                
                if (bln == true)
                {

                    // Group n uses registers 4n to 4n+3 in the order Project, Model, Upper, Lower,
                    // so register 9 goes to AO_Model[2] and register 15 to AO_Lower[3].
                    for (int i = 0; i < iRecivedData.Length; i++)
                    {

                        switch (i)
                        {
                            //模出1
                            case 0:
                                clsTorterix400.AO_Project[0] = (iRecivedData[i]);
                                break;
                            case 1:
                                clsTorterix400.AO_Model[0] = iRecivedData[i];
                                break;
                            case 2:
                                clsTorterix400.AO_Upper[0] = (iRecivedData[i]);
                                break;
                            case 3:
                                clsTorterix400.AO_Lower[0] = iRecivedData[i];
                                break;
                            //模出2
                            case 4:
                                clsTorterix400.AO_Project[1] = (iRecivedData[i]);
                                break;
                            case 5:
                                clsTorterix400.AO_Model[1] = iRecivedData[i];
                                break;
                            case 6:
                                clsTorterix400.AO_Upper[1] = (iRecivedData[i]);
                                break;
                            case 7:
                                clsTorterix400.AO_Lower[1] = (iRecivedData[i]);
                                break;
                            //模出3
                            case 8:
                                clsTorterix400.AO_Project[2] = (iRecivedData[i]);
                                break;
                            case 9:
                                clsTorterix400.AO_Model[2] = iRecivedData[i];
                                break;
                            case 10:
                                clsTorterix400.AO_Upper[2] = (iRecivedData[i]);
                                break;
                            case 11:
                                clsTorterix400.AO_Lower[2] = iRecivedData[i];
                                break;
                            //模出4
                            case 12:
                                clsTorterix400.AO_Project[3] = (iRecivedData[i]);
                                break;
                            case 13:
                                clsTorterix400.AO_Model[3] = iRecivedData[i];
                                break;
                            case 14:
                                clsTorterix400.AO_Upper[3] = (iRecivedData[i]);
                                break;
                            case 15:
                                clsTorterix400.AO_Lower[3] = (iRecivedData[i]);
                                break;
                        }
                    }

                }



                // Returns the GETorSET flag; the AO arrays are unchanged on failure.
                return bln;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Reads 12 registers with function "03" at address "830": three groups of Project, Model,
        /// SlipDifferential and CalculationPeriod. SetDemand writes the same order.
        /// </summary>
        public static bool GetDemand(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsTorterix400 clsTorterix400, ref string strMsg)
        {
            try
            {
                bool bln = false;

                // 12 = 3 groups × 4 fields. 0x830 + 12 = 0x83C, GetDI's start address.
                ushort[] iRecivedData = new ushort[12];

                //获取数据
                bln = SharingFunction.GETorSET(strIP,iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "830", null, ref iRecivedData,  ref strMsg);
                

                if (bln == true)
                {
                    

                    // Group n uses registers 4n to 4n+3, so register 6 goes to
                    // Demand_SlipDifferential[1] and register 11 to Demand_CalculationPeriod[2].
                    for (int i = 0; i < iRecivedData.Length; i++)
                    {

                        switch (i)
                        {
                            //需量1
                            case 0:
                                clsTorterix400.Demand_Project[0] = (iRecivedData[i]);
                                break;
                            case 1:
                                clsTorterix400.Demand_Model[0] = iRecivedData[i];
                                break;
                            case 2:
                                clsTorterix400.Demand_SlipDifferential[0] = (iRecivedData[i]);
                                break;
                            case 3:
                                clsTorterix400.Demand_CalculationPeriod[0] = iRecivedData[i];
                                break;
                            //需量2
                            case 4:
                                clsTorterix400.Demand_Project[1] = (iRecivedData[i]);
                                break;
                            case 5:
                                clsTorterix400.Demand_Model[1] = iRecivedData[i];
                                break;
                            case 6:
                                clsTorterix400.Demand_SlipDifferential[1] = (iRecivedData[i]);
                                break;
                            case 7:
                                clsTorterix400.Demand_CalculationPeriod[1] = (iRecivedData[i]);
                                break;
                            //需量3
                            case 8:
                                clsTorterix400.Demand_Project[2] = (iRecivedData[i]);
                                break;
                            case 9:
                                clsTorterix400.Demand_Model[2] = iRecivedData[i];
                                break;
                            case 10:
                                clsTorterix400.Demand_SlipDifferential[2] = (iRecivedData[i]);
                                break;
                            case 11:
                                clsTorterix400.Demand_CalculationPeriod[2] = iRecivedData[i];
                                break;
                        }
                    }

                }


                // Returns the GETorSET flag.
                return bln;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Reads 16 registers with function "03" at address "83C" and copies them index for index
        /// into DI_Setting[0..15].
        /// </summary>
        public static bool GetDI(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsTorterix400 clsTorterix400, ref string strMsg)
        {
            try
            {
                bool bln = false;
                
                // 16 registers; 0x83C + 16 = 0x84C, where GetDO begins.
                ushort[] iRecivedData = new ushort[16];

                //获取数据
                bln = SharingFunction.GETorSET(strIP,iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "83C", null, ref iRecivedData,  ref strMsg);
                

                if (bln == true)
                {
                    for (int i = 0; i < iRecivedData.Length; i++)
                    {

                        // A straight copy with no conversion: register i goes to DI_Setting[i].
                        clsTorterix400.DI_Setting[i] = iRecivedData[i];
                    }

                }




                // Returns the GETorSET flag.
                return bln;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Reads 124 registers with function "03" at address "84C". The first four go to DO_Model,
        /// and the rest form 24 records of five fields, indexed [0..3, 0..5], for DO_Project,
        /// DO_Logic, DO_AlarmDelay, DO_AlarmThreshold and DO_Hysteresis.
        /// </summary>
        public static bool GetDO(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsTorterix400 clsTorterix400, ref string strMsg)
        {
            try
            {
                bool bln = false;
                
                // 124 = 4 + 4 × 6 × 5. 0x84C + 124 = 0x8C8, the address GetMeterReading reads.
                ushort[] iRecivedData = new ushort[124];

                //获取数据
                bln = SharingFunction.GETorSET(strIP,iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "84C", null, ref iRecivedData,  ref strMsg);

               
                if (bln == true)
                {
                    //模式
                    for (int i = 0; i < 4; i++)
                    {
                        // Registers 0 to 3 go to DO_Model[0..3].
                        clsTorterix400.DO_Model[i] = iRecivedData[i];
                    }
                    //剩余模式
                    int iStartIndex = 4;
                    // iStartIndex starts at 4 and advances five times per (ix, iy) pair, ending at
                    // 124. The record for ix = 1, iy = 2 starts at 4 + (1·6 + 2)·5 = 44: Project
                    // at 44, Logic at 45, AlarmDelay at 46, AlarmThreshold at 47 and Hysteresis at
                    // 48.
                    for (int ix = 0; ix < 4; ix++)
                    {
                        for (int iy = 0; iy < 6; iy++)
                        {
                            // The post-increment reads one register and moves on, so these five
                            // lines must keep this order to match the device layout and SetDO.
                            clsTorterix400.DO_Project[ix, iy] = iRecivedData[iStartIndex++];
                            clsTorterix400.DO_Logic[ix, iy] = iRecivedData[iStartIndex++];
                            clsTorterix400.DO_AlarmDelay[ix, iy] = iRecivedData[iStartIndex++];
                            clsTorterix400.DO_AlarmThreshold[ix, iy] = iRecivedData[iStartIndex++];
                            clsTorterix400.DO_Hysteresis[ix, iy] = iRecivedData[iStartIndex++];
                        }

                    }

                }




                // Returns the GETorSET flag; the DO arrays are unchanged on failure.
                return bln;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Reads two registers with function "03" at address "8C8" into MeterReading_Day and
        /// MeterReading_Hour.
        /// </summary>
        public static bool GetMeterReading(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsTorterix400 clsTorterix400, ref string strMsg)
        {
            try
            {
                bool bln = false;

                // Two registers; 0x8C8 + 2 = 0x8CA, where GetExpenseRate starts.
                ushort[] iRecivedData = new ushort[2];

                //获取数据
                bln = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "8C8", null, ref iRecivedData,  ref strMsg);
                

                if (bln == true)
                {

                    // Register 0 is the day value and register 1 the hour value, matching
                    // SetMeterReading.
                    clsTorterix400.MeterReading_Day = iRecivedData[0];
                    clsTorterix400.MeterReading_Hour = iRecivedData[1];


                }




                // Returns the GETorSET flag.
                return bln;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Reads 216 bytes with function "03" at address "8CA". Twelve 16-bit RateMonth values come
        /// first, then 4 × 12 records of four bytes for Rate[iTime, iMonth, 0..2].
        /// </summary>
        public static bool GetExpenseRate(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsTorterix400 clsTorterix400, ref string strMsg)
        {
            try
            {
                bool bln = false;
                
                // 216 = 24 + 4 × 12 × 4, or 108 registers, ending at 0x8CA + 108 = 0x936,
                // GetExpansionModule's address.
                byte[] iRecivedData = new byte[216];

                //获取数据
                bln = SharingFunction.GETorSET(strIP,iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "8CA", null, ref iRecivedData,  ref strMsg);

              

                if (bln == true)
                {
                    

                    //电价时区起始月
                    for (int i = 0; i < 12; i++)
                    {
                        // RateMonth[i] is decoded from bytes 2i and 2i+1 with
                        // BaseData.ByteToUInt16.
                        clsTorterix400.RateMonth[i] = BaseData.BaseData.ByteToUInt16(iRecivedData, i * 2);
                    }

                    //国网与其它地区不同、有四时区
                    int iStartIndex = 24;

                    // iStartIndex starts at 24, after the RateMonth block, and advances four bytes
                    // per (iTime, iMonth).
                    for (int iTime = 0; iTime < 4; iTime++)
                    {

                        for (int iMonth = 0; iMonth < 12; iMonth++)
                        {
                            // The first byte of a record goes to index 1 and the second to index
                            // 0. Bytes 3 and 4 of the record become index 2. For iTime 2 and
                            // iMonth 5 the record starts at 24 + (2·12 + 5)·4 = 140, so byte 140
                            // is Rate[2, 5, 1], byte 141 is Rate[2, 5, 0] and bytes 142–143 are
                            // Rate[2, 5, 2].
                            clsTorterix400.Rate[iTime, iMonth, 1] = iRecivedData[iStartIndex++];
                            clsTorterix400.Rate[iTime, iMonth, 0] = iRecivedData[iStartIndex++];
                            clsTorterix400.Rate[iTime, iMonth, 2] =BaseData.BaseData.ByteToUInt16(iRecivedData, iStartIndex);
                            // The 16-bit value was read without moving the index, so this step
                            // advances past it.
                            iStartIndex = iStartIndex + 2;

                        }
                    }



                }




                // Returns the GETorSET flag; the rate tables are unchanged on failure.
                return bln;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Reads two registers with function "03" at address "936" into ExpansionModule_Function
        /// and ExpansionModule_Communication. SetExpansionModule writes the same pair.
        /// </summary>
        public static bool GetExpansionModule(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsTorterix400 clsTorterix400, ref string strMsg)
        {
            try
            {
                bool bln = false;
                
                // Two registers; 0x936 + 2 = 0x938, GetTCPIP's start address.
                ushort[] iRecivedData = new ushort[2];

                //获取数据
                bln = SharingFunction.GETorSET(strIP,iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "936", null, ref iRecivedData,  ref strMsg);
                

                if (bln == true)
                {
                    

                    // Register 0 is the function value and register 1 the communication value.
                    clsTorterix400.ExpansionModule_Function = iRecivedData[0];
                    clsTorterix400.ExpansionModule_Communication = iRecivedData[1];
                    

                }


                // Returns the GETorSET flag.
                return bln;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Reads 21 registers with function "03" at address "938", one register per element: SCI
        /// (3), IP (4), SubnetMask (4), Gateway (4) and MACAddress (6, stored as hex text).
        /// SetTCPIP sends the same 21 registers.
        /// </summary>
        public static bool GetTCPIP(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsTorterix400 clsTorterix400, ref string strMsg)
        {
            try
            {
                bool bln = false;
                
                // 21 = 3 + 4 + 4 + 4 + 6.
                ushort[] iRecivedData = new ushort[21];

                //获取数据
                bln = SharingFunction.GETorSET(strIP,iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "938", null, ref iRecivedData,  ref strMsg);
                

                if (bln == true)
                {

                    // The index picks the destination through the switch: 0–2 go to SCI, 3–6 to
                    // IP, 7–10 to SubnetMask, 11–14 to Gateway and 15–20 to MACAddress.
                    for (int i = 0; i < iRecivedData.Length; i++)
                    {

                        switch (i)
                        {
                            case 0:
                                clsTorterix400.SCI[0] = iRecivedData[i];
                                break;
                            case 1:
                                clsTorterix400.SCI[1] = iRecivedData[i];
                                break;
                            case 2:
                                clsTorterix400.SCI[2] = iRecivedData[i];
                                break;
                            case 3:
                                // Each IP element stores the register's whole 16-bit value, not
                                // only a low byte.
                                clsTorterix400.IP[0] = iRecivedData[i];
                                break;
                            case 4:
                                clsTorterix400.IP[1] = iRecivedData[i];
                                break;
                            case 5:
                                clsTorterix400.IP[2] = iRecivedData[i];
                                break;
                            case 6:
                                clsTorterix400.IP[3] = iRecivedData[i];
                                break;
                            case 7:
                                clsTorterix400.SubnetMask[0] = iRecivedData[i];
                                break;
                            case 8:
                                clsTorterix400.SubnetMask[1] = iRecivedData[i];
                                break;
                            case 9:
                                clsTorterix400.SubnetMask[2] = iRecivedData[i];
                                break;
                            case 10:
                                clsTorterix400.SubnetMask[3] = iRecivedData[i];
                                break;
                            case 11:
                                clsTorterix400.Gateway[0] = iRecivedData[i];
                                break;
                            case 12:
                                clsTorterix400.Gateway[1] = iRecivedData[i];
                                break;
                            case 13:
                                clsTorterix400.Gateway[2] = iRecivedData[i];
                                break;
                            case 14:
                                clsTorterix400.Gateway[3] = iRecivedData[i];
                                break;
                            case 15:
                                // MAC registers are stored as lower-case hex padded to two
                                // characters: 0x0A gives "a" and then "0a". PadLeft does not
                                // shorten, so 0x1B2 stays "1b2".
                                clsTorterix400.MACAddress[0] = Convert.ToString(iRecivedData[i], 16).PadLeft(2, '0');
                                break;
                            case 16:
                                clsTorterix400.MACAddress[1] = Convert.ToString(iRecivedData[i], 16).PadLeft(2, '0');
                                break;
                            case 17:
                                clsTorterix400.MACAddress[2] = Convert.ToString(iRecivedData[i], 16).PadLeft(2, '0');
                                break;
                            case 18:
                                clsTorterix400.MACAddress[3] = Convert.ToString(iRecivedData[i], 16).PadLeft(2, '0');
                                break;
                            case 19:
                                clsTorterix400.MACAddress[4] = Convert.ToString(iRecivedData[i], 16).PadLeft(2, '0');
                                break;
                            case 20:
                                clsTorterix400.MACAddress[5] = Convert.ToString(iRecivedData[i], 16).PadLeft(2, '0');
                                break;
                        }
                    }

                }


                // Returns the GETorSET flag; the network fields are unchanged on failure.
                return bln;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Reads 16 registers with function "03" at address "950". The first ten go to
        /// ThresholdValue and the last six to UpperLower. SetThreshold writes the same split.
        /// </summary>
        public static bool GetThreshold(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsTorterix400 clsTorterix400, ref string strMsg)
        {
            try
            {
                bool bln = false;
                
                // 16 = 10 + 6.
                ushort[] iRecivedData = new ushort[16];

                //获取数据
                bln = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "950", null, ref iRecivedData,  ref strMsg);
                


                if (bln == true)
                {
                    for (int i = 0; i < 10; i++)
                    {
                        // Registers 0 to 9 go to ThresholdValue[0..9].
                        clsTorterix400.ThresholdValue[i] = iRecivedData[i];

                    }

                    for (int i = 10; i < 16; i++)
                    {
                        // Registers 10 to 15 go to UpperLower[0..5]; subtracting 10 rebases the
                        // index.
                        clsTorterix400.UpperLower[i - 10] = iRecivedData[i];
                        
                    }
                }




                // Returns the GETorSET flag.
                return bln;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Reads five registers with function "03" at address "960" as 10 bytes and stores them in
        /// Duration with the two bytes of each register swapped. SetDuration undoes the swap when
        /// writing.
        /// </summary>
        public static bool GetDuration(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsTorterix400 clsTorterix400, ref string strMsg)
        {
            try
            {
                bool bln = false;
                
                // 10 bytes are five registers, each holding two Duration entries.
                byte[] iRecivedData = new byte[10];

                //获取数据
                bln = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "960", null, ref iRecivedData,  ref strMsg);

              


                if (bln == true)
                {
                    // Even i takes byte i+1 and odd i takes byte i−1. Bytes [0x0A, 0x03] therefore
                    // give Duration[0] = 3 and Duration[1] = 10.
                    for (int i = 0; i < 10; i++)
                    {
                        if (i % 2 == 0)
                        {
                            clsTorterix400.Duration[i] = iRecivedData[i + 1];
                        }
                        else
                        {
                            clsTorterix400.Duration[i] = iRecivedData[i - 1];
                        }
                    }
                }


                // Returns the GETorSET flag; Duration is unchanged on failure.
                return bln;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Reads 124 registers (248 bytes) with function "03" at address "966". Four one-character
        /// flags come first, followed by fixed-width text fields decoded with Encoding.Default.
        /// SetGPRS packs the same byte layout back into 124 registers.
        /// </summary>
        public static bool GetGPRSSetting(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsTorterix400 clsTorterix400, ref string strMsg)
        {
            try
            {
                bool bln = false;
                
                // 248 bytes: four flag bytes and then the text fields, whose widths add up to the
                // remaining 244.
                byte[] iRecivedData = new byte[248];

                //获取数据
                bln = SharingFunction.GETorSET(strIP,iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "966", null, ref iRecivedData,  ref strMsg);

                
                // Bytes 0 to 2 are each decoded as one-character text and converted with
                // Convert.ToInt32, so a byte 0x31 ('1') gives 1. If a byte does not decode to
                // digit text, Convert.ToInt32 throws a FormatException, which the catch passes on.
                // Only byte 3 is checked for 0 first.
                if (bln == true)
                {
                    
                    //APN通道开关
                    clsTorterix400.GPRS[0] = Convert.ToInt32(Encoding.Default.GetString(iRecivedData, 0, 1));
                    //远程服务通道
                    clsTorterix400.GPRS[1] = Convert.ToInt32(Encoding.Default.GetString(iRecivedData, 1, 1));

                    //GPRS 在线方式
                    clsTorterix400.GPRS[2] = Convert.ToInt32(Encoding.Default.GetString(iRecivedData, 2, 1));
                    //短信控制开关
                    if (iRecivedData[3] == 0)
                    {
                        // A zero byte 3 stores 0 without parsing.
                        clsTorterix400.GPRS[3] = 0;
                    }
                    else
                    {
                        // Any other byte 3 is parsed like bytes 0 to 2.
                        clsTorterix400.GPRS[3] = Convert.ToInt32(Encoding.Default.GetString(iRecivedData, 3, 1));
                    }
                    //端口
                    clsTorterix400.GPRS_Port = Encoding.Default.GetString(iRecivedData, 4, 8);
                    //域名
                    clsTorterix400.GPRS_DomainName = Encoding.Default.GetString(iRecivedData, 12, 24);
                    //IP
                    clsTorterix400.GPRS_IP = Encoding.Default.GetString(iRecivedData,36,16);
                    //服务中心号
                    clsTorterix400.GPRS_ServiceCenter = Encoding.Default.GetString(iRecivedData,52,16);
                    //主站密码
                    clsTorterix400.GPRS_AdminPW = Encoding.Default.GetString(iRecivedData, 68, 16);
                    //用户号码
                    clsTorterix400.GPRS_UserNumber[0] = Encoding.Default.GetString(iRecivedData, 84, 16);
                    // Field positions: Port 4–11, DomainName 12–35, IP 36–51, ServiceCenter 52–67,
                    // AdminPW 68–83, UserNumber 84–131 (three of 16), CompanyName 132–147,
                    // UserCode 148–155, ANP 156–191, HertTime 192–195, APN_UserName 196–219,
                    // APN_UserCode 220–239 and Password 240–247, ending exactly at 248. No Replace
                    // is applied, so trailing NULs stay in the stored text.
                    clsTorterix400.GPRS_UserNumber[1] = Encoding.Default.GetString(iRecivedData, 100, 16);
                    // The third user number takes bytes 116–131, directly after the second at
                    // 100–115.
                    clsTorterix400.GPRS_UserNumber[2] = Encoding.Default.GetString(iRecivedData, 116, 16);
                    //同组用户名(公司名称)
                    clsTorterix400.GPRS_CompanyName = Encoding.Default.GetString(iRecivedData, 132, 16);
                    //用户代码
                    clsTorterix400.GPRS_UserCode = Encoding.Default.GetString(iRecivedData, 148, 8);
                    //ANP
                    clsTorterix400.GPRS_ANP = Encoding.Default.GetString(iRecivedData, 156, 36);
                    //心跳时间.
                    clsTorterix400.GPRS_HertTime = Encoding.Default.GetString(iRecivedData, 192, 4);
                    //APN用户名
                    clsTorterix400.GPRS_APN_UserName = Encoding.Default.GetString(iRecivedData, 196, 24);
                    //apn用户代码
                    clsTorterix400.GPRS_APN_UserCode = Encoding.Default.GetString(iRecivedData, 220, 20);
                    //APN连接密码
                    clsTorterix400.GPRS_Password = Encoding.Default.GetString(iRecivedData, 240, 8);
                    

                }

                // Returns the GETorSET flag; every GPRS field is unchanged on failure.
                return bln;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Writes the two registers GetSystemSetting reads at address "802", using function string
        /// "16".
        /// </summary>
        public static bool SetSystemSetting(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsTorterix400 clsTorterix400, ref string strMsg)
        {
            try
            {
                // Two registers, built in the same byte layout the getter decodes.
                short[] iSendData = new short[2];
                
                // LithtingTime << 8 fills the high byte of register 0, and the next line adds
                // Light as the low byte, so 5 and 3 give 0x0503. A Light value above 255 would
                // carry into the high byte.
                iSendData[0] =(short)  (clsTorterix400.LithtingTime << 8);
                iSendData[0] += (short) clsTorterix400.Light;
                // Register 1 combines 0 with Language through BaseData.TwoIntToShort.
                // GetSystemSetting reads Language from byte 3 of the same pair of registers.
                iSendData[1] =BaseData.BaseData.TwoIntToShort(0, clsTorterix400.Language);

                // Returns the GETorSET flag; strMsg is filled by that call.
                return SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "16", "802", null, ref iSendData,  ref strMsg);
                
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Writes ExpansionModule_Function and ExpansionModule_Communication as two registers at
        /// address "936", the pair GetExpansionModule reads.
        /// </summary>
        public static bool SetExpansionModule(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsTorterix400 clsTorterix400, ref string strMsg)
        {
            try
            {
                short[] iSendData = new short[2];
                // The (short) cast keeps the low 16 bits: 40000 (0x9C40) is sent as −25536, which
                // is the same bit pattern.
                iSendData[0] = (short)clsTorterix400.ExpansionModule_Function;
                iSendData[1] = (short)clsTorterix400.ExpansionModule_Communication;

                // Returns the GETorSET flag.
                return SharingFunction.GETorSET(strIP,iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "16", "936", null, ref iSendData,  ref strMsg);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Writes four registers at address "804" in the byte layout GetCommParameter decodes.
        /// </summary>
        public static bool SetCommParameter(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsTorterix400 clsTorterix400, ref string strMsg)
        {
            try
            {
               // Registers 0–1 carry row 0 and registers 2–3 carry row 1.
               short[] iSendData = new short[4];
                // Register 0 holds RS485[0,0] in the high byte and RS485[0,1] in the low byte,
                // matching bytes 0 and 1 of the read. The values 2 and 1 give 0x0201.
                iSendData[0] = (short)(clsTorterix400.RS485[0,0] << 8);
                iSendData[0] += (short)clsTorterix400.RS485[0,1];
                // Register 1 holds RS485[0,2] in the high byte with the low byte 0, which matches
                // the getter taking byte 2 and not storing byte 3.
                iSendData[1] = (short)(clsTorterix400.RS485[0,2] << 8);
                // Row 1 repeats the pattern in registers 2 and 3, matching bytes 4 to 7.
                iSendData[2] = (short)(clsTorterix400.RS485[1,0] << 8);
                iSendData[2] += (short)clsTorterix400.RS485[1,1];
                iSendData[3] = (short)(clsTorterix400.RS485[1,2] << 8);

                // Returns the GETorSET flag.
                return SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "16", "804", null, ref iSendData,  ref strMsg);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Writes ten registers at address "808" in the layout GetSignalInput decodes.
        /// </summary>
        public static bool SetSignalInput(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsTorterix400 clsTorterix400, ref string strMsg)
        {
            try
            {
                // A new short[10] starts all zero, so the two entries never assigned below are
                // sent as 0.
                short[] iSendData = new short[10];
                // Register 0 holds the connection mode and the voltage transformer flag. Register
                // 1 holds the current transformer flag and the harmonic mode. Registers 4 and 5
                // are sent as zero.
                iSendData[0] = BaseData.BaseData.TwoIntToShort(clsTorterix400.ConnectionMode,clsTorterix400.UseTransformer_U);
                // Each call to BaseData.TwoIntToShort packs two one-byte settings into one
                // register, in the same order as bytes 0–3 of the read.
                iSendData[1] = BaseData.BaseData.TwoIntToShort(clsTorterix400.UseTransformer_I,clsTorterix400.HarmonicPercentOrValue);
                iSendData[2] = (short)clsTorterix400.U_Two;
                // U_Two and I_Two go to registers 2 and 3, bytes 4–7 of the getter's buffer,
                // through a (short) cast that keeps the low 16 bits.
                iSendData[3] = (short)clsTorterix400.I_Two;
                // U_One is split across registers 6 and 7, with the Long32LToShort half first and
                // the Long32HToShort half second. These are bytes 12–15 of the read.
                iSendData[6] = BaseData.BaseData.Long32LToShort(clsTorterix400.U_One);
                iSendData[7] = BaseData.BaseData.Long32HToShort(clsTorterix400.U_One);
                // I_One uses registers 8 and 9 in the same order.
                iSendData[8] = BaseData.BaseData.Long32LToShort(clsTorterix400.I_One);
                iSendData[9] = BaseData.BaseData.Long32HToShort(clsTorterix400.I_One);

                // Returns the GETorSET flag.
                return SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "16", "808", null, ref iSendData,  ref strMsg);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Writes the eight registers that GetHRandPulse reads at address "812", in the same order.
        /// </summary>
        public static bool SetHRandPulse(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsTorterix400 clsTorterix400, ref string strMsg)
        {
            try
            {
                // Type_HR, two Pulse values and five Customize values make eight registers.
                short[] iSendData = new short[8];
                // The casts keep the low 16 bits, so values read as ushort above 32767 are written
                // back with the same bits.
                iSendData[0] = (short)clsTorterix400.Type_HR;
                iSendData[1] = (short)clsTorterix400.Pulse[0] ;
                iSendData[2] =(short) clsTorterix400.Pulse[1];
                iSendData[3] = (short)clsTorterix400.Customize[0];
                iSendData[4] = (short)clsTorterix400.Customize[1];
                iSendData[5] = (short)clsTorterix400.Customize[2];
                iSendData[6] = (short)clsTorterix400.Customize[3];
                iSendData[7] = (short)clsTorterix400.Customize[4];


                // Returns the GETorSET flag.
                return SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "16", "812", null, ref iSendData,  ref strMsg);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Writes 16 registers at address "820": four groups of Project, Model, Upper and Lower,
        /// matching GetAO.
        /// </summary>
        public static bool SetAO(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsTorterix400 clsTorterix400, ref string strMsg)
        {
            try
            {
                // Group n occupies registers 4n to 4n+3.
                short[] iSendData = new short[16];
                // Group 0 takes registers 0 to 3; the following groups start at 4, 8 and 12.
                iSendData[0] = (short)clsTorterix400.AO_Project[0] ;
                iSendData[1] =(short)clsTorterix400.AO_Model[0];
                iSendData[2] = (short)clsTorterix400.AO_Upper[0] ;
                iSendData[3] = (short)clsTorterix400.AO_Lower[0] ;
                iSendData[4] = (short)clsTorterix400.AO_Project[1] ;
                iSendData[5] = (short)clsTorterix400.AO_Model[1] ;
                iSendData[6] = (short)clsTorterix400.AO_Upper[1] ;
                iSendData[7] = (short)clsTorterix400.AO_Lower[1] ;
                iSendData[8] = (short)clsTorterix400.AO_Project[2] ;
                iSendData[9] = (short)clsTorterix400.AO_Model[2] ;
                iSendData[10] =(short) clsTorterix400.AO_Upper[2] ;
                iSendData[11] = (short)clsTorterix400.AO_Lower[2] ;
                iSendData[12] = (short)clsTorterix400.AO_Project[3] ;
                iSendData[13] = (short)clsTorterix400.AO_Model[3] ;
                iSendData[14] = (short)clsTorterix400.AO_Upper[3] ;
                iSendData[15] = (short)clsTorterix400.AO_Lower[3] ;

                

                

                // Returns the GETorSET flag.
                return SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "16", "820", null, ref iSendData,  ref strMsg);
                
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Writes 12 registers at address "830": three groups of Project, Model, SlipDifferential
        /// and CalculationPeriod, matching GetDemand.
        /// </summary>
        public static bool SetDemand(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsTorterix400 clsTorterix400, ref string strMsg)
        {
            try
            {
                // Group n occupies registers 4n to 4n+3.
                short[] iSendData = new short[12];
                // Each field is cast to short, which keeps the low 16 bits.
                iSendData[0] = (short)clsTorterix400.Demand_Project[0] ;
                iSendData[1] =(short)clsTorterix400.Demand_Model[0];
                iSendData[2] = (short)clsTorterix400.Demand_SlipDifferential[0] ;
                iSendData[3] = (short)clsTorterix400.Demand_CalculationPeriod[0] ;
                iSendData[4] = (short)clsTorterix400.Demand_Project[1] ;
                iSendData[5] = (short)clsTorterix400.Demand_Model[1] ;
                iSendData[6] = (short)clsTorterix400.Demand_SlipDifferential[1] ;
                iSendData[7] = (short)clsTorterix400.Demand_CalculationPeriod[1] ;
                iSendData[8] = (short)clsTorterix400.Demand_Project[2] ;
                iSendData[9] = (short)clsTorterix400.Demand_Model[2] ;
                iSendData[10] = (short)clsTorterix400.Demand_SlipDifferential[2];
                iSendData[11] = (short)clsTorterix400.Demand_CalculationPeriod[2] ;
                

                // Returns the GETorSET flag.
                return SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "16", "830", null, ref iSendData,  ref strMsg);
                
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Writes DI_Setting[0..15] as 16 registers at address "83C", index for index.
        /// </summary>
        public static bool SetDI(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsTorterix400 clsTorterix400, ref string strMsg)
        {
            try
            {
                short[] iSendData = new short[16];
                // The fixed count of 16 matches GetDI's buffer.
                for (int i = 0; i < 16; i++)
                {
                    iSendData[i] = (short)clsTorterix400.DI_Setting[i];
                }

                // Returns the GETorSET flag.
                return SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "16", "83C", null, ref iSendData,  ref strMsg);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Writes 124 registers at address "84C": four DO_Model values, then 24 records of five
        /// fields. This is the same sequence GetDO reads.
        /// </summary>
        public static bool SetDO(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsTorterix400 clsTorterix400, ref string strMsg)
        {
            try
            {
                // 124 = 4 + 4 × 6 × 5.
                short[] iSendData = new short[124];
                
                //模式
                for (int i = 0; i < 4; i++)
                {
                    // Registers 0 to 3 carry DO_Model.
                    iSendData[i] = (short)clsTorterix400.DO_Model[i];
                }
                //剩余模式
                int iStartIndex = 4;
                // iStartIndex advances five times per (ix, iy) and ends at 124, so the record for
                // ix = 1, iy = 2 again starts at register 44.
                for (int ix = 0; ix < 4; ix++)
                {
                    for (int iy = 0; iy < 6; iy++)
                    {
                        // The five assignments must keep the order Project, Logic, AlarmDelay,
                        // AlarmThreshold, Hysteresis to match the getter.
                        iSendData[iStartIndex++] = (short)clsTorterix400.DO_Project[ix, iy];
                        iSendData[iStartIndex++] = (short)clsTorterix400.DO_Logic[ix, iy];
                        iSendData[iStartIndex++] = (short)clsTorterix400.DO_AlarmDelay[ix, iy];
                        iSendData[iStartIndex++] = (short)clsTorterix400.DO_AlarmThreshold[ix, iy];
                        iSendData[iStartIndex++] = (short)clsTorterix400.DO_Hysteresis[ix, iy];
                    }
                }
                
                // Returns the GETorSET flag.
                return SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "16", "84C", null, ref iSendData,  ref strMsg);
                
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Writes MeterReading_Day and MeterReading_Hour as two registers at address "8C8".
        /// </summary>
        public static bool SetMeterReading(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsTorterix400 clsTorterix400, ref string strMsg)
        {
            try
            {
                // Register 0 is the day value and register 1 the hour value, as in
                // GetMeterReading.
                short[] iSendData = new short[2];
                iSendData[0] = (short)clsTorterix400.MeterReading_Day;
                iSendData[1] =(short) clsTorterix400.MeterReading_Hour;

                // Returns the GETorSET flag.
                return SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "16", "8C8", null, ref iSendData,  ref strMsg);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Writes 108 registers at address "8CA": twelve RateMonth registers, then two registers
        /// for each of the 4 × 12 rate records. This is the 216-byte layout GetExpenseRate reads.
        /// </summary>
        public static bool SetExpenseRate(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsTorterix400 clsTorterix400, ref string strMsg)
        {
            try
            {
                // 108 = 12 + 4 × 12 × 2 registers, which is 216 bytes.
                short[] iSendData = new short[108];

                
                //电价时区起始月
               for(int i =0;i<12;i++)
               {
                   // RateMonth[i] goes to register i; the getter reads it from bytes 2i and 2i+1.
                   iSendData[i] =(short)clsTorterix400.RateMonth[i];
               }

               //国网与其它地区不同、有四时区
               int iStartIndex = 12;

                // iStartIndex starts at 12 and advances two registers per (iTime, iMonth). For
                // iTime 2 and iMonth 5 it is 12 + 29·2 = 70, the register holding bytes 140–141 in
                // the getter.
                for (int iTime = 0; iTime < 4; iTime++)
                {
                    //12月
                    for (int iMonth = 0; iMonth < 12; iMonth++)
                    {
                        // Rate[.., 1] is passed first and Rate[.., 0] second to
                        // BaseData.TwoIntToShort. This is the same order in which the getter takes
                        // the record's first and second bytes.
                        iSendData[iStartIndex++] =BaseData.BaseData.TwoIntToShort(clsTorterix400.Rate[iTime,iMonth,1],
                            clsTorterix400.Rate[iTime,iMonth,0]);


                        // Register two of the record carries Rate[.., 2], the 16-bit value.
                        iSendData[iStartIndex++] = (short)clsTorterix400.Rate[iTime, iMonth, 2];

                    }
                }
                
                
                
                // Returns the GETorSET flag.
                return SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "16", "8CA", null, ref iSendData,  ref strMsg);
                
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Writes 21 registers at address "938" in the order GetTCPIP reads: SCI, IP, SubnetMask,
        /// Gateway, then six MAC registers parsed back from hex text.
        /// </summary>
        public static bool SetTCPIP(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress,  MeterDataStructure.ClsTorterix400 clsTorterix400, ref string strMsg)
        {
            try
            {
                // 21 registers, one per element.
                short[] iSendData = new short[21];
                // The loop with switch is the same as 21 direct assignments; register i takes the
                // element of the case with the same number.
                for (int i = 0; i < 21; i++)
                {
                    switch (i)
                    {
                        case 0:
                            // Registers 0 to 2 carry SCI[0..2].
                            iSendData[i] = (short)clsTorterix400.SCI[0];
                            break;
                        case 1:
                            iSendData[i] = (short)clsTorterix400.SCI[1];
                            break;
                        case 2:
                            iSendData[i] = (short)clsTorterix400.SCI[2];
                            break;
                        case 3:
                            // Registers 3 to 6 carry IP[0..3], and the next two groups of four
                            // carry SubnetMask and Gateway.
                            iSendData[i] = (short)clsTorterix400.IP[0];
                            break;
                        case 4:
                            iSendData[i] = (short)clsTorterix400.IP[1];
                            break;
                        case 5:
                            iSendData[i] = (short)clsTorterix400.IP[2];
                            break;
                        case 6:
                            iSendData[i] = (short)clsTorterix400.IP[3];
                            break;
                        case 7:
                            iSendData[i] = (short)clsTorterix400.SubnetMask[0];
                            break;
                        case 8:
                            iSendData[i] = (short)clsTorterix400.SubnetMask[1];
                            break;
                        case 9:
                            iSendData[i] = (short)clsTorterix400.SubnetMask[2];
                            break;
                        case 10:
                            iSendData[i] = (short)clsTorterix400.SubnetMask[3];
                            break;
                        case 11:
                            iSendData[i] = (short)clsTorterix400.Gateway[0];
                            break;
                        case 12:
                            iSendData[i] = (short)clsTorterix400.Gateway[1];
                            break;
                        case 13:
                            iSendData[i] = (short)clsTorterix400.Gateway[2];
                            break;
                        case 14:
                            iSendData[i] = (short)clsTorterix400.Gateway[3];
                            break;
                        case 15:
                            // MAC text is parsed as base 16: "0a" gives 10 and "ffff" gives −1.
                            // Text that is not valid hex makes Convert.ToInt16 throw, and the
                            // catch passes the exception on.
                            iSendData[i] = Convert.ToInt16(clsTorterix400.MACAddress[0], 16);
                            break;
                        case 16:
                            iSendData[i] = Convert.ToInt16(clsTorterix400.MACAddress[1], 16);
                            break;
                        case 17:
                            iSendData[i] = Convert.ToInt16(clsTorterix400.MACAddress[2], 16);
                            break;
                        case 18:
                            iSendData[i] = Convert.ToInt16(clsTorterix400.MACAddress[3], 16);
                            break;
                        case 19:
                            iSendData[i] = Convert.ToInt16(clsTorterix400.MACAddress[4], 16);
                            break;
                        case 20:
                            iSendData[i] = Convert.ToInt16(clsTorterix400.MACAddress[5], 16);
                            break;
                    }
                }

                

                // Returns the GETorSET flag.
                return SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "16", "938", null, ref iSendData,  ref strMsg);
                
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Writes 124 registers at address "966" in the 248-byte layout GetGPRSSetting reads. Each
        /// text field is padded with NUL to its width, encoded as ASCII, and packed two bytes per
        /// register. Register k therefore holds bytes 2k and 2k+1 of the getter's buffer.
        /// </summary>
        public static bool SetGPRS(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress,  MeterDataStructure.ClsTorterix400 clsTorterix400, ref string strMsg)
        {
            try
            {
                // Registers 0 and 1 carry the four flags GPRS[0..3]. Each is turned into text and
                // only the first ASCII byte of that text is kept, so 1 becomes 0x31 and 12 becomes
                // 0x31 as well.
                short[] iSendData = new short[124];

                //APN通道开关、远程服务通道
                

                iSendData[0] = BaseData.BaseData.TwoIntToShort(Encoding.ASCII.GetBytes(clsTorterix400.GPRS[0].ToString())[0], 
                    Encoding.ASCII.GetBytes(clsTorterix400.GPRS[1].ToString())[0]);

                //GPRS 在线方式、短信控制开关
                iSendData[1] = BaseData.BaseData.TwoIntToShort(Encoding.ASCII.GetBytes(clsTorterix400.GPRS[2].ToString())[0], 
                    Encoding.ASCII.GetBytes(clsTorterix400.GPRS[3].ToString())[0]);
                //连接端口
                byte[] bytPort = Encoding.ASCII.GetBytes(clsTorterix400.GPRS_Port.PadRight(8, '\0'));

                // Port text fills registers 2–5 (bytes 4–11). PadRight only lengthens, so text
                // longer than eight characters is cut to its first eight bytes by these fixed
                // indexes, and Encoding.ASCII turns any non-ASCII character into '?'.
                iSendData[2] = BaseData.BaseData.TwoIntToShort(bytPort[0],bytPort[1]);
                iSendData[3] = BaseData.BaseData.TwoIntToShort(bytPort[2], bytPort[3]);
                iSendData[4] = BaseData.BaseData.TwoIntToShort(bytPort[4], bytPort[5]);
                iSendData[5] = BaseData.BaseData.TwoIntToShort(bytPort[6], bytPort[7]);
                //域名
                byte[] bytDomainName = Encoding.ASCII.GetBytes(clsTorterix400.GPRS_DomainName.PadRight(24, '\0'));
                // DomainName: 24 bytes in registers 6–17, matching bytes 12–35 of the read.
                iSendData[6] = BaseData.BaseData.TwoIntToShort(bytDomainName[0], bytDomainName[1]);
                iSendData[7] = BaseData.BaseData.TwoIntToShort(bytDomainName[2], bytDomainName[3]);
                iSendData[8] = BaseData.BaseData.TwoIntToShort(bytDomainName[4], bytDomainName[5]);
                iSendData[9] = BaseData.BaseData.TwoIntToShort(bytDomainName[6], bytDomainName[7]);
                iSendData[10] = BaseData.BaseData.TwoIntToShort(bytDomainName[8], bytDomainName[9]);
                iSendData[11] = BaseData.BaseData.TwoIntToShort(bytDomainName[10], bytDomainName[11]);
                iSendData[12] = BaseData.BaseData.TwoIntToShort(bytDomainName[12], bytDomainName[13]);
                iSendData[13] = BaseData.BaseData.TwoIntToShort(bytDomainName[14], bytDomainName[15]);
                iSendData[14] = BaseData.BaseData.TwoIntToShort(bytDomainName[16], bytDomainName[17]);
                iSendData[15] = BaseData.BaseData.TwoIntToShort(bytDomainName[18], bytDomainName[19]);
                iSendData[16] = BaseData.BaseData.TwoIntToShort(bytDomainName[20], bytDomainName[21]);
                iSendData[17] = BaseData.BaseData.TwoIntToShort(bytDomainName[22],bytDomainName[23]);

                //IP
                byte[] bytIP = Encoding.ASCII.GetBytes(clsTorterix400.GPRS_IP.PadRight(16, '\0'));
                // IP text: 16 bytes in registers 18–25, matching bytes 36–51.
                iSendData[18] = BaseData.BaseData.TwoIntToShort(bytIP[0], bytIP[1]);
                iSendData[19] = BaseData.BaseData.TwoIntToShort(bytIP[2], bytIP[3]);
                iSendData[20] = BaseData.BaseData.TwoIntToShort(bytIP[4], bytIP[5]);
                iSendData[21] = BaseData.BaseData.TwoIntToShort(bytIP[6], bytIP[7]);
                iSendData[22] = BaseData.BaseData.TwoIntToShort(bytIP[8], bytIP[9]);
                iSendData[23] = BaseData.BaseData.TwoIntToShort(bytIP[10], bytIP[11]);
                iSendData[24] = BaseData.BaseData.TwoIntToShort(bytIP[12], bytIP[13]);
                iSendData[25] = BaseData.BaseData.TwoIntToShort(bytIP[14], bytIP[15]);
                //服务中心号
                byte[] bytServiceCenter = Encoding.ASCII.GetBytes(clsTorterix400.GPRS_ServiceCenter.PadRight(16, '\0'));
                // ServiceCenter: registers 26–33, bytes 52–67.
                iSendData[26] = BaseData.BaseData.TwoIntToShort(bytServiceCenter[0], bytServiceCenter[1]);
                iSendData[27] = BaseData.BaseData.TwoIntToShort(bytServiceCenter[2], bytServiceCenter[3]);
                iSendData[28] = BaseData.BaseData.TwoIntToShort(bytServiceCenter[4], bytServiceCenter[5]);
                iSendData[29] = BaseData.BaseData.TwoIntToShort(bytServiceCenter[6], bytServiceCenter[7]);
                iSendData[30] = BaseData.BaseData.TwoIntToShort(bytServiceCenter[8], bytServiceCenter[9]);
                iSendData[31] = BaseData.BaseData.TwoIntToShort(bytServiceCenter[10], bytServiceCenter[11]);
                iSendData[32] = BaseData.BaseData.TwoIntToShort(bytServiceCenter[12], bytServiceCenter[13]);
                iSendData[33] = BaseData.BaseData.TwoIntToShort(bytServiceCenter[14], bytServiceCenter[15]);
                //主站密码
                byte[] bytAdminPW = Encoding.ASCII.GetBytes(clsTorterix400.GPRS_AdminPW.PadRight(16, '\0'));
                // AdminPW: registers 34–41, bytes 68–83.
                iSendData[34] = BaseData.BaseData.TwoIntToShort(bytAdminPW[0], bytAdminPW[1]);
                iSendData[35] = BaseData.BaseData.TwoIntToShort(bytAdminPW[2], bytAdminPW[3]);
                iSendData[36] = BaseData.BaseData.TwoIntToShort(bytAdminPW[4], bytAdminPW[5]);
                iSendData[37] = BaseData.BaseData.TwoIntToShort(bytAdminPW[6], bytAdminPW[7]);
                iSendData[38] = BaseData.BaseData.TwoIntToShort(bytAdminPW[8], bytAdminPW[9]);
                iSendData[39] = BaseData.BaseData.TwoIntToShort(bytAdminPW[10], bytAdminPW[11]);
                iSendData[40] = BaseData.BaseData.TwoIntToShort(bytAdminPW[12], bytAdminPW[13]);
                iSendData[41] = BaseData.BaseData.TwoIntToShort(bytAdminPW[14], bytAdminPW[15]);
                //用户号码
                byte[] bytUserNumber = Encoding.ASCII.GetBytes(clsTorterix400.GPRS_UserNumber[0].PadRight(16, '\0'));
                // First user number: registers 42–49, bytes 84–99.
                iSendData[42] = BaseData.BaseData.TwoIntToShort(bytUserNumber[0], bytUserNumber[1]);
                iSendData[43] = BaseData.BaseData.TwoIntToShort(bytUserNumber[2], bytUserNumber[3]);
                iSendData[44] = BaseData.BaseData.TwoIntToShort(bytUserNumber[4], bytUserNumber[5]);
                iSendData[45] = BaseData.BaseData.TwoIntToShort(bytUserNumber[6], bytUserNumber[7]);
                iSendData[46] = BaseData.BaseData.TwoIntToShort(bytUserNumber[8], bytUserNumber[9]);
                iSendData[47] = BaseData.BaseData.TwoIntToShort(bytUserNumber[10], bytUserNumber[11]);
                iSendData[48] = BaseData.BaseData.TwoIntToShort(bytUserNumber[12], bytUserNumber[13]);
                iSendData[49] = BaseData.BaseData.TwoIntToShort(bytUserNumber[14], bytUserNumber[15]);
                // Second user number: registers 50–57, bytes 100–115.
                byte[] bytUserNumber1 = Encoding.ASCII.GetBytes(clsTorterix400.GPRS_UserNumber[1].PadRight(16, '\0'));
                iSendData[50] = BaseData.BaseData.TwoIntToShort(bytUserNumber1[0], bytUserNumber1[1]);
                iSendData[51] = BaseData.BaseData.TwoIntToShort(bytUserNumber1[2], bytUserNumber1[3]);
                iSendData[52] = BaseData.BaseData.TwoIntToShort(bytUserNumber1[4], bytUserNumber1[5]);
                iSendData[53] = BaseData.BaseData.TwoIntToShort(bytUserNumber1[6], bytUserNumber1[7]);
                iSendData[54] = BaseData.BaseData.TwoIntToShort(bytUserNumber1[8], bytUserNumber1[9]);
                iSendData[55] = BaseData.BaseData.TwoIntToShort(bytUserNumber1[10], bytUserNumber1[11]);
                iSendData[56] = BaseData.BaseData.TwoIntToShort(bytUserNumber1[12], bytUserNumber1[13]);
                iSendData[57] = BaseData.BaseData.TwoIntToShort(bytUserNumber1[14], bytUserNumber1[15]);
                // Third user number: registers 58–65, bytes 116–131.
                byte[] bytUserNumber2= Encoding.ASCII.GetBytes(clsTorterix400.GPRS_UserNumber[2].PadRight(16, '\0'));
                iSendData[58] = BaseData.BaseData.TwoIntToShort(bytUserNumber2[0], bytUserNumber2[1]);
                iSendData[59] = BaseData.BaseData.TwoIntToShort(bytUserNumber2[2], bytUserNumber2[3]);
                iSendData[60] = BaseData.BaseData.TwoIntToShort(bytUserNumber2[4], bytUserNumber2[5]);
                iSendData[61] = BaseData.BaseData.TwoIntToShort(bytUserNumber2[6], bytUserNumber2[7]);
                iSendData[62] = BaseData.BaseData.TwoIntToShort(bytUserNumber2[8], bytUserNumber2[9]);
                iSendData[63] = BaseData.BaseData.TwoIntToShort(bytUserNumber2[10], bytUserNumber2[11]);
                iSendData[64] = BaseData.BaseData.TwoIntToShort(bytUserNumber2[12], bytUserNumber2[13]);
                iSendData[65] = BaseData.BaseData.TwoIntToShort(bytUserNumber2[14], bytUserNumber2[15]);
                //同组用户名(公司名称)
                byte[] bytCompanyName = Encoding.ASCII.GetBytes(clsTorterix400.GPRS_CompanyName.PadRight(16, '\0'));
                // CompanyName: registers 66–73, bytes 132–147.
                iSendData[66] = BaseData.BaseData.TwoIntToShort(bytCompanyName[0], bytCompanyName[1]);
                iSendData[67] = BaseData.BaseData.TwoIntToShort(bytCompanyName[2], bytCompanyName[3]);
                iSendData[68] = BaseData.BaseData.TwoIntToShort(bytCompanyName[4], bytCompanyName[5]);
                iSendData[69] = BaseData.BaseData.TwoIntToShort(bytCompanyName[6], bytCompanyName[7]);
                iSendData[70] = BaseData.BaseData.TwoIntToShort(bytCompanyName[8], bytCompanyName[9]);
                iSendData[71] = BaseData.BaseData.TwoIntToShort(bytCompanyName[10], bytCompanyName[11]);
                iSendData[72] = BaseData.BaseData.TwoIntToShort(bytCompanyName[12], bytCompanyName[13]);
                iSendData[73] = BaseData.BaseData.TwoIntToShort(bytCompanyName[14], bytCompanyName[15]);
                //用户代码
                byte[] bytUserCode = Encoding.ASCII.GetBytes(clsTorterix400.GPRS_UserCode.PadRight(8, '\0'));
                // UserCode is eight bytes, registers 74–77, bytes 148–155.
                iSendData[74] = BaseData.BaseData.TwoIntToShort(bytUserCode[0], bytUserCode[1]);
                iSendData[75] = BaseData.BaseData.TwoIntToShort(bytUserCode[2], bytUserCode[3]);
                iSendData[76] = BaseData.BaseData.TwoIntToShort(bytUserCode[4], bytUserCode[5]);
                iSendData[77] = BaseData.BaseData.TwoIntToShort(bytUserCode[6], bytUserCode[7]);
                //ANP
                byte[] bytANP = Encoding.ASCII.GetBytes(clsTorterix400.GPRS_ANP.PadRight(36, '\0'));
                // ANP is the widest field: 36 bytes in registers 78–95, bytes 156–191.
                iSendData[78] = BaseData.BaseData.TwoIntToShort(bytANP[0], bytANP[1]);
                iSendData[79] = BaseData.BaseData.TwoIntToShort(bytANP[2], bytANP[3]);
                iSendData[80] = BaseData.BaseData.TwoIntToShort(bytANP[4], bytANP[5]);
                iSendData[81] = BaseData.BaseData.TwoIntToShort(bytANP[6], bytANP[7]);
                iSendData[82] = BaseData.BaseData.TwoIntToShort(bytANP[8], bytANP[9]);
                iSendData[83] = BaseData.BaseData.TwoIntToShort(bytANP[10], bytANP[11]);
                iSendData[84] = BaseData.BaseData.TwoIntToShort(bytANP[12], bytANP[13]);
                iSendData[85] = BaseData.BaseData.TwoIntToShort(bytANP[14], bytANP[15]);
                iSendData[86] = BaseData.BaseData.TwoIntToShort(bytANP[16], bytANP[17]);
                iSendData[87] = BaseData.BaseData.TwoIntToShort(bytANP[18], bytANP[19]);
                iSendData[88] = BaseData.BaseData.TwoIntToShort(bytANP[20], bytANP[21]);
                iSendData[89] = BaseData.BaseData.TwoIntToShort(bytANP[22], bytANP[23]);
                iSendData[90] = BaseData.BaseData.TwoIntToShort(bytANP[24], bytANP[25]);
                iSendData[91] = BaseData.BaseData.TwoIntToShort(bytANP[26], bytANP[27]);
                iSendData[92] = BaseData.BaseData.TwoIntToShort(bytANP[28], bytANP[29]);
                iSendData[93] = BaseData.BaseData.TwoIntToShort(bytANP[30], bytANP[31]);
                iSendData[94] = BaseData.BaseData.TwoIntToShort(bytANP[32], bytANP[33]);
                iSendData[95] = BaseData.BaseData.TwoIntToShort(bytANP[34], bytANP[35]);
                //心跳时间.
                byte[] bytHertTime = Encoding.ASCII.GetBytes(clsTorterix400.GPRS_HertTime.PadRight(4, '\0'));
                // HertTime takes four bytes in registers 96–97.
                iSendData[96] = BaseData.BaseData.TwoIntToShort(bytHertTime[0], bytHertTime[1]);
                iSendData[97] = BaseData.BaseData.TwoIntToShort(bytHertTime[2], bytHertTime[3]);
                //APN用户名
                byte[] bytAPN_UserName = Encoding.ASCII.GetBytes(clsTorterix400.GPRS_APN_UserName.PadRight(24, '\0'));
                // APN_UserName: 24 bytes in registers 98–109, bytes 196–219.
                iSendData[98] = BaseData.BaseData.TwoIntToShort(bytAPN_UserName[0], bytAPN_UserName[1]);
                iSendData[99] = BaseData.BaseData.TwoIntToShort(bytAPN_UserName[2], bytAPN_UserName[3]);
                iSendData[100] = BaseData.BaseData.TwoIntToShort(bytAPN_UserName[4], bytAPN_UserName[5]);
                iSendData[101] = BaseData.BaseData.TwoIntToShort(bytAPN_UserName[6], bytAPN_UserName[7]);
                iSendData[102] = BaseData.BaseData.TwoIntToShort(bytAPN_UserName[8], bytAPN_UserName[9]);
                iSendData[103] = BaseData.BaseData.TwoIntToShort(bytAPN_UserName[10], bytAPN_UserName[11]);
                iSendData[104] = BaseData.BaseData.TwoIntToShort(bytAPN_UserName[12], bytAPN_UserName[13]);
                iSendData[105] = BaseData.BaseData.TwoIntToShort(bytAPN_UserName[14], bytAPN_UserName[15]);
                iSendData[106] = BaseData.BaseData.TwoIntToShort(bytAPN_UserName[16], bytAPN_UserName[17]);
                iSendData[107] = BaseData.BaseData.TwoIntToShort(bytAPN_UserName[18], bytAPN_UserName[19]);
                iSendData[108] = BaseData.BaseData.TwoIntToShort(bytAPN_UserName[20], bytAPN_UserName[21]);
                iSendData[109] = BaseData.BaseData.TwoIntToShort(bytAPN_UserName[22], bytAPN_UserName[23]);
                //apn用户代码
                byte[] bytAPN_UserCode = Encoding.ASCII.GetBytes(clsTorterix400.GPRS_APN_UserCode.PadRight(20, '\0'));
                // APN_UserCode: 20 bytes in registers 110–119, bytes 220–239.
                iSendData[110] = BaseData.BaseData.TwoIntToShort(bytAPN_UserCode[0], bytAPN_UserCode[1]);
                iSendData[111] = BaseData.BaseData.TwoIntToShort(bytAPN_UserCode[2], bytAPN_UserCode[3]);
                iSendData[112] = BaseData.BaseData.TwoIntToShort(bytAPN_UserCode[4], bytAPN_UserCode[5]);
                iSendData[113] = BaseData.BaseData.TwoIntToShort(bytAPN_UserCode[6], bytAPN_UserCode[7]);
                iSendData[114] = BaseData.BaseData.TwoIntToShort(bytAPN_UserCode[8], bytAPN_UserCode[9]);
                iSendData[115] = BaseData.BaseData.TwoIntToShort(bytAPN_UserCode[10], bytAPN_UserCode[11]);
                iSendData[116] = BaseData.BaseData.TwoIntToShort(bytAPN_UserCode[12], bytAPN_UserCode[13]);
                iSendData[117] = BaseData.BaseData.TwoIntToShort(bytAPN_UserCode[14], bytAPN_UserCode[15]);
                iSendData[118] = BaseData.BaseData.TwoIntToShort(bytAPN_UserCode[16], bytAPN_UserCode[17]);
                iSendData[119] = BaseData.BaseData.TwoIntToShort(bytAPN_UserCode[18], bytAPN_UserCode[19]);
                //APN连接密码
                byte[] bytPassword = Encoding.ASCII.GetBytes(clsTorterix400.GPRS_Password.PadRight(8, '\0'));
                // Password closes the block in registers 120–123, bytes 240–247, so all 124
                // registers are filled.
                iSendData[120] = BaseData.BaseData.TwoIntToShort(bytPassword[0], bytPassword[1]);
                iSendData[121] = BaseData.BaseData.TwoIntToShort(bytPassword[2], bytPassword[3]);
                iSendData[122] = BaseData.BaseData.TwoIntToShort(bytPassword[4], bytPassword[5]);
                iSendData[123] = BaseData.BaseData.TwoIntToShort(bytPassword[6], bytPassword[7]);
                

                // Returns the GETorSET flag.
                return SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "16", "966", null, ref iSendData,  ref strMsg);
                
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Writes 16 registers at address "950": ten ThresholdValue entries followed by six
        /// UpperLower entries, the split GetThreshold reads.
        /// </summary>
        public static bool SetThreshold(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsTorterix400 clsTorterix400, ref string strMsg)
        {
            try
            {
                // 16 = 10 + 6.
                short[] iSendData = new short[16];

                for (int i = 0; i < 10; i++)
                {
                    // Registers 0–9 carry ThresholdValue[0..9].
                    iSendData[i] = (short)clsTorterix400.ThresholdValue[i];
                        
                }

                for (int i = 10; i < 16; i++)
                {
                    // Registers 10–15 carry UpperLower[0..5]; i − 10 rebases the index.
                    iSendData[i] = (short) clsTorterix400.UpperLower[i-10];
                        
                }


                // Returns the GETorSET flag.
                return SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "16", "950", null, ref iSendData,  ref strMsg);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Writes five registers at address "960" from the ten Duration entries. It reverses the
        /// byte swap that GetDuration applies.
        /// </summary>
        public static bool SetDuration(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsTorterix400 clsTorterix400, ref string strMsg)
        {
            try
            {
                // Five registers, each holding two Duration entries.
                short[] iSendData = new short[5];

                for (int i = 0; i < 5; i++)
                {
                    // Register i combines Duration[2i+1] and Duration[2i], in that order.
                    // GetDuration put byte 2i into Duration[2i+1], so a value read and written
                    // back returns to its original byte position.
                    iSendData[i] = BaseData.BaseData.TwoIntToShort(clsTorterix400.Duration[i * 2+1],clsTorterix400.Duration[i * 2]);

                }

               


                // Returns the GETorSET flag.
                return SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "16", "960", null, ref iSendData,  ref strMsg);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 校准模式进入=[模块0x05 - 功能码报告数据帧 - 函数代码0x0E]-8819
        /// </summary>
        public static bool SetEnterCalibration(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            // Builds a 14-byte calibration frame and sends it with SendCalibration on the serial
            // or TCP master. Bytes 0 to 3 are 0x00, 0x0E, 0xAA and 0x00, bytes 4 to 11 are 0x55,
            // and bytes 12 and 13 stay zero. Every calibration method below uses this frame and
            // differs only in bytes 2 to 7.
            try
            {
                // bln takes the SendCalibration result, and it is returned only if Close also
                // succeeds.
                bool bln = false;


                // A new byte[14] starts all zero, which is why bytes 12 and 13 go out as 0.
                byte[] Parameter = new byte[14];
                string TempStr = "";

                //站地址
                Parameter[0] = Convert.ToByte("00");

                //命令长度
                TempStr = "0E";
                // "0E" parsed as hex is 14, equal to Parameter.Length. The chain
                // Convert.ToInt16(text, 16), then ToUInt16, then a byte cast turns "AA" into 170,
                // i.e. 0xAA.
                Parameter[1] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));

                //命令字
                TempStr = "AA";
                // Byte 2 is the command byte and is 0xAA here. The other calibration methods use
                // 0x55, 0xA0, 0xA1 and 0xA5 in this position.
                Parameter[2] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));


                //命令子项
                TempStr = "00";
                // Byte 3 is the sub-item, 0x00 here.
                Parameter[3] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));

                // TempStr is set to "55" once, and the eight assignments below reuse it for bytes
                // 4 to 11.
                TempStr = "55";
                //校准参数数据
                Parameter[4] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[5] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[6] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[7] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[8] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[9] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[10] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[11] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                // Null or empty strIP means the serial master; anything else means TCP.
                if (string.IsNullOrEmpty(strIP))
                {
                    // Locking the shared serial master keeps this frame's Open, send and Close
                    // from interleaving with other callers that lock it.
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        // If Open fails, false is returned and strMsg is left as it was.
                        if (BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {

                            // SendCalibration takes the raw frame. strDeviceAddress is not placed
                            // in the frame, whose byte 0 is always 0.
                            bln = BaseData.GlobalClass.mdbs.SendCalibration(Parameter);

                            // strMsg is copied from the master whether SendCalibration succeeded
                            // or not.
                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;


                            // A failed Close turns the result into false, even after a successful
                            // send.
                            if (!BaseData.GlobalClass.mdbs.Close())
                            {
                                return false;
                            }


                            // Returns from inside the lock; the lock statement releases the master
                            // on the way out.
                            return bln;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    // The TCP branch sends the same frame through mdbsTcpIP under its own lock.
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        if (BaseData.GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {

                            // Same frame, same result handling as the serial branch.
                            bln = BaseData.GlobalClass.mdbsTcpIP.SendCalibration(Parameter);

                            strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;


                            if (!BaseData.GlobalClass.mdbsTcpIP.Close())
                            {
                                return false;
                            }


                            return bln;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Exceptions from parsing, Open, the send or Close go to the caller after the lock
                // is released.
                throw ex;
            }
        }
        
        /// <summary>
        /// 校准模式退出=[模块0x05 - 功能码报告数据帧 - 函数代码0x0E]-8815
        /// </summary>
        public static bool SetExitCalibration(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            // Same frame as SetEnterCalibration except byte 2, which is 0x55 instead of 0xAA, so
            // bytes 2 and 4 to 11 all carry 0x55 here.
            try
            {
                bool bln = false;


                // 14 bytes, zero-filled; bytes 12 and 13 are never set.
                byte[] Parameter = new byte[14];
                string TempStr = "";

                //站地址
                Parameter[0] = Convert.ToByte("00");

                //命令长度
                TempStr = "0E";
                // Byte 1 is 0x0E (14), the frame length.
                Parameter[1] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));

                //命令字
                TempStr = "55";
                // Command byte 0x55; the sub-item below stays 0x00.
                Parameter[2] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));


                //命令子项
                TempStr = "00";
                Parameter[3] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));

                TempStr = "55";
                //校准参数数据
                Parameter[4] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[5] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[6] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[7] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[8] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[9] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[10] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[11] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                // Transport choice by strIP, as in the other calibration methods.
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        if (BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {

                            // Sends the frame on the serial master; strMsg follows on the next
                            // line.
                            bln = BaseData.GlobalClass.mdbs.SendCalibration(Parameter);

                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;


                            // A failed Close returns false even when the send worked.
                            if (!BaseData.GlobalClass.mdbs.Close())
                            {
                                return false;
                            }


                            return bln;
                        }
                        else
                        {
                            // Serial Open failed; strMsg is not changed.
                            return false;
                        }
                    }


                }
                else
                {
                    // The TCP branch sends the same frame.
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        if (BaseData.GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {

                            bln = BaseData.GlobalClass.mdbsTcpIP.SendCalibration(Parameter);

                            strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;


                            if (!BaseData.GlobalClass.mdbsTcpIP.Close())
                            {
                                return false;
                            }


                            // Returns the send result after a successful TCP Close.
                            return bln;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Exceptions are passed to the caller.
                throw ex;
            }
        }

        /// <summary>
        /// 对UI校准零点[模块0x05 - 功能码报告数据帧 - 函数代码0x0E]-885AAA
        /// </summary>
        public static bool SetUIZeroCalibration(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            // Frame with command 0xA0 and sub-item 0x00. This method and the next five share
            // command byte 0xA0 and differ only in byte 3: 00, 01, 03, 04, 05 and 0F.
            try
            {
                bool bln = false;


                // The frame is zero-filled, as in every calibration method.
                byte[] Parameter = new byte[14];
                string TempStr = "";

                //站地址
                Parameter[0] = Convert.ToByte("00");

                //命令长度
                TempStr = "0E";
                Parameter[1] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));

                //命令字
                TempStr = "A0";
                // Command byte 0xA0.
                Parameter[2] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));


                //命令子项
                TempStr = "00";
                // Sub-item 0x00 selects this variant among the 0xA0 frames.
                Parameter[3] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));

                TempStr = "55";
                //校准参数数据
                Parameter[4] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[5] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[6] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[7] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[8] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[9] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[10] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[11] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));

                // Null or empty strIP means serial; otherwise TCP.
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        if (BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {

                            // Serial send of the 0xA0/0x00 frame.
                            bln = BaseData.GlobalClass.mdbs.SendCalibration(Parameter);

                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;


                            // A Close failure overrides the send result with false.
                            if (!BaseData.GlobalClass.mdbs.Close())
                            {
                                return false;
                            }


                            return bln;
                        }
                        else
                        {
                            // Serial Open failure returns false without setting strMsg.
                            return false;
                        }
                    }
                }
                else
                {
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        // TCP branch, same frame.
                        if (BaseData.GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {

                            bln = BaseData.GlobalClass.mdbsTcpIP.SendCalibration(Parameter);

                            strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;


                            if (!BaseData.GlobalClass.mdbsTcpIP.Close())
                            {
                                return false;
                            }


                            // Returns the send result after the TCP Close succeeded.
                            return bln;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Exceptions are passed on.
                throw ex;
            }
        }
        /// <summary>
        /// 校准电压满度[模块0x05 - 功能码报告数据帧 - 函数代码0x0E]-885AAA
        /// </summary>
        public static bool SetUIFullCalibration(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            // Same as SetUIZeroCalibration except sub-item byte 3 is 0x01.
            try
            {
                bool bln = false;


                byte[] Parameter = new byte[14];
                string TempStr = "";

                //站地址
                Parameter[0] = Convert.ToByte("00");

                //命令长度
                TempStr = "0E";
                Parameter[1] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));

                //命令字
                TempStr = "A0";
                // Command byte 0xA0, shared with the neighbouring methods.
                Parameter[2] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));


                //命令子项
                TempStr = "01";
                // Sub-item 0x01 is the only byte that differs from SetUIZeroCalibration.
                Parameter[3] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));

                TempStr = "55";
                //校准参数数据
                Parameter[4] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[5] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[6] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[7] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[8] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[9] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[10] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[11] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));

                // Transport choice by strIP.
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        if (BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {

                            // Serial send; strMsg takes the master's status next.
                            bln = BaseData.GlobalClass.mdbs.SendCalibration(Parameter);

                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;


                            if (!BaseData.GlobalClass.mdbs.Close())
                            {
                                return false;
                            }


                            // Returns the send result only if Close succeeded.
                            return bln;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        // TCP branch, same frame and handling.
                        if (BaseData.GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {

                            bln = BaseData.GlobalClass.mdbsTcpIP.SendCalibration(Parameter);

                            strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;


                            if (!BaseData.GlobalClass.mdbsTcpIP.Close())
                            {
                                return false;
                            }


                            return bln;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Exceptions go to the caller.
                throw ex;
            }
        }
        /// <summary>
        /// 校准功率零点[模块0x05 - 功能码报告数据帧 - 函数代码0x0E]-885AA5
        /// </summary>
        public static bool SetPSCalibration(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            // Command 0xA0 with sub-item 0x03; the rest of the frame is as in the other 0xA0
            // methods.
            try
            {
                bool bln = false;


                byte[] Parameter = new byte[14];
                string TempStr = "";

                //站地址
                Parameter[0] = Convert.ToByte("00");

                //命令长度
                TempStr = "0E";
                Parameter[1] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));

                //命令字
                TempStr = "A0";
                // Command byte 0xA0.
                Parameter[2] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));


                //命令子项
                TempStr = "03";
                // Sub-item 0x03.
                Parameter[3] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));

                TempStr = "55";
                //校准参数数据
                Parameter[4] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[5] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[6] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[7] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[8] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[9] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[10] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[11] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));

                // Null or empty strIP means serial; anything else means TCP.
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        if (BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {

                            // Serial send of the 0xA0/0x03 frame.
                            bln = BaseData.GlobalClass.mdbs.SendCalibration(Parameter);

                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;


                            if (!BaseData.GlobalClass.mdbs.Close())
                            {
                                return false;
                            }


                            return bln;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        // TCP branch, same frame.
                        if (BaseData.GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {

                            bln = BaseData.GlobalClass.mdbsTcpIP.SendCalibration(Parameter);

                            strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;


                            if (!BaseData.GlobalClass.mdbsTcpIP.Close())
                            {
                                return false;
                            }


                            return bln;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Exceptions are passed on.
                throw ex;
            }
        }
        /// <summary>
        /// 校准QXYP相角[模块0x05 - 功能码报告数据帧 - 函数代码0x0E]-885AC5
        /// </summary>
        public static bool SetQCalibration(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            // Command 0xA0 with sub-item 0x04; otherwise identical to the other 0xA0 frames.
            try
            {
                bool bln = false;


                byte[] Parameter = new byte[14];
                string TempStr = "";

                //站地址
                Parameter[0] = Convert.ToByte("00");

                //命令长度
                TempStr = "0E";
                Parameter[1] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));

                //命令字
                TempStr = "A0";
                // Command byte 0xA0.
                Parameter[2] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));


                //命令子项
                TempStr = "04";
                // Sub-item 0x04.
                Parameter[3] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));

                TempStr = "55";
                //校准参数数据
                Parameter[4] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[5] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[6] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[7] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[8] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[9] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[10] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[11] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));

                // Transport choice by strIP.
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        if (BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {

                            // Serial send; a failed Close below turns the result into false.
                            bln = BaseData.GlobalClass.mdbs.SendCalibration(Parameter);

                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;


                            if (!BaseData.GlobalClass.mdbs.Close())
                            {
                                return false;
                            }


                            return bln;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    // TCP branch, same frame.
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        if (BaseData.GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {

                            bln = BaseData.GlobalClass.mdbsTcpIP.SendCalibration(Parameter);

                            strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;


                            if (!BaseData.GlobalClass.mdbsTcpIP.Close())
                            {
                                return false;
                            }


                            return bln;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Exceptions go to the caller.
                throw ex;
            }
        }
        /// <summary>
        /// 校准DL、DU相角[模块0x05 - 功能码报告数据帧 - 函数代码0x0E]-885AD5
        /// </summary>
        public static bool SetPhasicCalibration(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            // Command 0xA0 with sub-item 0x05; otherwise identical to the other 0xA0 frames.
            try
            {
                bool bln = false;


                byte[] Parameter = new byte[14];
                string TempStr = "";

                //站地址
                Parameter[0] = Convert.ToByte("00");

                //命令长度
                TempStr = "0E";
                Parameter[1] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));

                //命令字
                TempStr = "A0";
                // Command byte 0xA0.
                Parameter[2] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));


                //命令子项
                TempStr = "05";
                // Sub-item 0x05.
                Parameter[3] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));

                TempStr = "55";
                //校准参数数据
                Parameter[4] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[5] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[6] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[7] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[8] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[9] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[10] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[11] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                // Null or empty strIP means serial; otherwise TCP.
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        if (BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {

                            // Serial send of the 0xA0/0x05 frame.
                            bln = BaseData.GlobalClass.mdbs.SendCalibration(Parameter);

                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;


                            if (!BaseData.GlobalClass.mdbs.Close())
                            {
                                return false;
                            }


                            return bln;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        // TCP branch, same frame.
                        if (BaseData.GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {

                            bln = BaseData.GlobalClass.mdbsTcpIP.SendCalibration(Parameter);

                            strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;


                            if (!BaseData.GlobalClass.mdbsTcpIP.Close())
                            {
                                return false;
                            }


                            return bln;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Exceptions are passed on.
                throw ex;
            }
        }
        /// <summary>
        /// 保存校准结果[模块0x05 - 功能码报告数据帧 - 函数代码0x0E]-885ADD
        /// </summary>
        public static bool SetSaveCalibration(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            // Command 0xA0 with sub-item 0x0F; otherwise identical to the other 0xA0 frames.
            try
            {
                bool bln = false;


                byte[] Parameter = new byte[14];
                string TempStr = "";

                //站地址
                Parameter[0] = Convert.ToByte("00");

                //命令长度
                TempStr = "0E";
                Parameter[1] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));

                //命令字
                TempStr = "A0";
                // Command byte 0xA0.
                Parameter[2] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));


                //命令子项
                TempStr = "0F";
                // Sub-item 0x0F. SetAOSaveCalibration and SetReset also use 0x0F in byte 3, with
                // different command bytes.
                Parameter[3] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));

                TempStr = "55";
                //校准参数数据
                Parameter[4] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[5] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[6] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[7] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[8] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[9] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[10] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[11] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));

                // Transport choice by strIP.
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        if (BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {

                            // Serial send; strMsg is copied next.
                            bln = BaseData.GlobalClass.mdbs.SendCalibration(Parameter);

                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;


                            if (!BaseData.GlobalClass.mdbs.Close())
                            {
                                return false;
                            }


                            return bln;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        // TCP branch, same frame.
                        if (BaseData.GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {

                            bln = BaseData.GlobalClass.mdbsTcpIP.SendCalibration(Parameter);

                            strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;


                            if (!BaseData.GlobalClass.mdbsTcpIP.Close())
                            {
                                return false;
                            }


                            return bln;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Exceptions go to the caller.
                throw ex;
            }
        }
        

        /// <summary>
        /// 获取校表过程中的脉冲数[模块0x04 - 功能码DWORD]
        /// </summary>
        public static bool GetPMW_1(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsTorterix400 clsTorterix400, ref string strMsg)
        {
            // Reads two registers with Modbus function 03 (SendFc03) at address "2008" on the
            // chosen master. Register 1 goes to PWM_1_4 and register 0 to PWM_1_20. GetPMW_2 to
            // GetPMW_4 repeat this at 0x200C, 0x2010 and 0x2014, four addresses apart.
            try
            {
                // bln is set only by a successful SendFc03, and Close does not affect it.
                bool bln = false;

                // Two registers make the whole read.
                ushort[] iRecivedData = new ushort[2];

                // Null or empty strIP means serial; otherwise TCP with iPort.
                if (string.IsNullOrEmpty(strIP))
                {

                    // The lock serializes this Open, request and Close with other callers that
                    // lock the serial master.
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        // On Open failure strMsg takes the master's status and no request is sent.
                        if (BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // Function 03, start "2008", count 2.
                            if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "2008", 2, ref iRecivedData))
                            {
                                // Success does not change strMsg.
                                bln = true;
                            }
                            else
                            {
                                // On a failed request the master's status is reported through
                                // strMsg.
                                strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                            }

                            // Close runs after either outcome once Open succeeded; its result is
                            // ignored, unlike in the calibration methods.
                            BaseData.GlobalClass.mdbs.Close();
                        }
                        else
                        {
                            // Open failure: only strMsg is set and bln stays false.
                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                        }
                    }

                }
                else
                {
                    // The TCP branch performs the same read through mdbsTcpIP.
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        if (BaseData.GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            // Same address and count as the serial request.
                            if (BaseData.GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "2008", 2, ref iRecivedData))
                            {
                                bln = true;
                            }
                            else
                            {
                                strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                            }

                            // Closes the TCP master; its return value is not used.
                            BaseData.GlobalClass.mdbsTcpIP.Close();
                        }
                        else
                        {
                            // TCP Open failure is reported through strMsg.
                            strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                        }
                    }
                }



                // The fields change only after a successful read.
                if (bln == true)
                {
                    // The order is reversed: the second register is stored in the _4 field.
                    clsTorterix400.PWM_1_4 = iRecivedData[1];
                    // The first register is stored in the _20 field.
                    clsTorterix400.PWM_1_20 = iRecivedData[0];
                }



                // Returns the read result; a failed Close does not change it.
                return bln;
            }
            catch (Exception ex)
            {
                // Exceptions go to the caller.
                throw ex;
            }

        }


        /// <summary>
        /// 获取校表过程中的脉冲数[模块0x04 - 功能码DWORD]
        /// </summary>
        public static bool GetPMW_2(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsTorterix400 clsTorterix400, ref string strMsg)
        {
            // Same as GetPMW_1 at address "200C", storing into PWM_2_4 and PWM_2_20.
            try
            {
                bool bln = false;

                // Two registers, as in the other GetPMW methods.
                ushort[] iRecivedData = new ushort[2];
                // Transport choice by strIP.
                if (string.IsNullOrEmpty(strIP))
                {

                    lock (BaseData.GlobalClass.mdbs)
                    {
                        if (BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // Function 03 at 0x200C, four addresses after GetPMW_1's start.
                            if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "200C", 2, ref iRecivedData))
                            {
                                bln = true;
                            }
                            else
                            {
                                strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                            }
                            // Close after either outcome; its result is ignored.
                            BaseData.GlobalClass.mdbs.Close();
                        }
                        else
                        {
                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                        }
                    }


                }
                else
                {
                    // TCP branch under the TCP master's lock.
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        if (BaseData.GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            // Same request on TCP.
                            if (BaseData.GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "200C", 2, ref iRecivedData))
                            {
                                bln = true;
                            }
                            else
                            {
                                strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                            }
                            // Closes the TCP connection; the result is ignored.
                            BaseData.GlobalClass.mdbsTcpIP.Close();
                        }
                        else
                        {
                            strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                        }
                    }
                }



                // Only a successful read updates the fields.
                if (bln == true)
                {
                    // The second register goes to PWM_2_4 and the first to PWM_2_20, as in
                    // GetPMW_1.
                    clsTorterix400.PWM_2_4 = iRecivedData[1];
                    clsTorterix400.PWM_2_20 = iRecivedData[0];
                }



                // Returns the read result.
                return bln;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// 获取校表过程中的脉冲数[模块0x04 - 功能码DWORD]
        /// </summary>
        public static bool GetPMW_3(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsTorterix400 clsTorterix400, ref string strMsg)
        {
            // Same as GetPMW_1 at address "2010", storing into PWM_3_4 and PWM_3_20.
            try
            {
                bool bln = false;

                ushort[] iRecivedData = new ushort[2];

                // Null or empty strIP means serial; otherwise TCP.
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        if (BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // Function 03 at 0x2010.
                            if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "2010", 2, ref iRecivedData))
                            {
                                bln = true;
                            }
                            else
                            {
                                strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                            }
                            // Close after either outcome; its result is ignored.
                            BaseData.GlobalClass.mdbs.Close();
                        }
                        else
                        {
                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                        }
                    }
                }
                else
                {
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        if (BaseData.GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            // Same request on the TCP master.
                            if (BaseData.GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "2010", 2, ref iRecivedData))
                            {
                                bln = true;
                            }
                            else
                            {
                                strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                            }
                            BaseData.GlobalClass.mdbsTcpIP.Close();
                        }
                        else
                        {
                            strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                        }
                    }
                }


                // Fields change only after a successful read.
                if (bln == true)
                {
                    // The second register goes to PWM_3_4 and the first to PWM_3_20.
                    clsTorterix400.PWM_3_4 = iRecivedData[1];
                    clsTorterix400.PWM_3_20 = iRecivedData[0];
                }



                // Returns the read result.
                return bln;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }


        /// <summary>
        /// 获取校表过程中的脉冲数[模块0x04 - 功能码DWORD]
        /// </summary>
        public static bool GetPMW_4(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsTorterix400 clsTorterix400, ref string strMsg)
        {
            // Same as GetPMW_1 at address "2014", storing into PWM_4_4 and PWM_4_20. This is the
            // last address in the series 0x2008, 0x200C, 0x2010, 0x2014.
            try
            {
                bool bln = false;

                ushort[] iRecivedData = new ushort[2];
                // Transport choice by strIP.
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        if (BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // Function 03 at 0x2014.
                            if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "2014", 2, ref iRecivedData))
                            {
                                bln = true;
                            }
                            else
                            {
                                strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                            }
                            // Close after either outcome; its result is ignored.
                            BaseData.GlobalClass.mdbs.Close();
                        }
                        else
                        {
                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                        }
                    }
                }
                else
                {
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        if (BaseData.GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            // Same request on the TCP master.
                            if (BaseData.GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "2014", 2, ref iRecivedData))
                            {
                                bln = true;
                            }
                            else
                            {
                                strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                            }
                            // TCP Close; its result is ignored.
                            BaseData.GlobalClass.mdbsTcpIP.Close();
                        }
                        else
                        {
                            strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                        }
                    }
                }


                // Fields change only after a successful read.
                if (bln == true)
                {
                    // The second register goes to PWM_4_4 and the first to PWM_4_20.
                    clsTorterix400.PWM_4_4 = iRecivedData[1];
                    clsTorterix400.PWM_4_20 = iRecivedData[0];
                }



                // Returns the read result.
                return bln;
            }
            catch (Exception ex)
            {
                // Exceptions are passed on.
                throw ex;
            }

        }



        /// <summary>
        /// 校准模拟量记录[模块0x05 - 功能码报告数据帧 - 函数代码0x0E]-88A100R3PWM
        /// </summary>
        public static bool SetAOCalibration(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, string strChannel, int iPWMvalue, int iModulus, ref string strMsg)
        {
            // Builds a 0xA1 calibration frame from the caller's channel, mode and value and sends
            // it with SendCalibration. Byte 3 is the channel, byte 5 depends on iModulus, bytes 6
            // and 7 carry iPWMvalue, and bytes 8 to 11 are 0x55.
            try
            {
                // bln takes the SendCalibration result, returned only when Close succeeds.
                bool bln = false;


                // Zero-filled, so bytes 4, 12 and 13 go out as 0, and byte 5 does too when
                // iModulus is neither 0 nor 1.
                byte[] Parameter = new byte[14];
                string TempStr = "";

                //站地址
                Parameter[0] = Convert.ToByte("00");

                //命令长度
                TempStr = "0E";
                // Byte 1 is 0x0E, the 14-byte frame length.
                Parameter[1] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));

                //命令字
                TempStr = "A1";
                // Command byte 0xA1, shared with SetAOSaveCalibration.
                Parameter[2] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));


                //通道选择
                Parameter[3] = (byte)Convert.ToInt16(strChannel);

                //4mA
                TempStr = "00";
                // Byte 4 is 0x00.
                Parameter[4] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                //状态
                switch (iModulus)
                {
                    //1mA
                    case 0:
                        // iModulus 0 puts 0x01 in byte 5.
                        TempStr = "01";
                        Parameter[5] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                        break;
                    //4mA
                    case 1:
                        // iModulus 1 puts 0x04 in byte 5. No other value has a case, so byte 5
                        // then stays 0.
                        TempStr = "04";
                        Parameter[5] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                        break;
                }


                //值
                Parameter[6] = (byte)((ushort)iPWMvalue >> 8);
                // Together with the line above, this sends iPWMvalue high byte first: 1000
                // (0x03E8) gives byte 6 = 0x03 and byte 7 = 0xE8. Only the low 16 bits are used,
                // so −1 gives 0xFF and 0xFF. The channel in byte 3 comes from
                // Convert.ToInt16(strChannel) as a decimal number: "2" gives 2, and non-numeric
                // text throws.
                Parameter[7] = (byte)iPWMvalue;
                
                
                

                //校准参数数据
                TempStr = "55";
                // Only bytes 8 to 11 carry 0x55 here, because bytes 4 to 7 hold the channel mode
                // and the value.
                Parameter[8] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[9] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[10] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[11] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));

                // Null or empty strIP means serial; otherwise TCP.
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        // Serial Open failure returns false without setting strMsg.
                        if (BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {

                            // Sends the frame; strMsg takes the status next.
                            bln = BaseData.GlobalClass.mdbs.SendCalibration(Parameter);

                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;


                            // A failed Close turns the result into false.
                            if (!BaseData.GlobalClass.mdbs.Close())
                            {
                                return false;
                            }


                            // Returns the send result; the lock is released on exit.
                            return bln;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        // TCP branch with the same frame.
                        if (BaseData.GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {

                            // TCP send of the same frame.
                            bln = BaseData.GlobalClass.mdbsTcpIP.SendCalibration(Parameter);

                            strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;


                            if (!BaseData.GlobalClass.mdbsTcpIP.Close())
                            {
                                return false;
                            }


                            // Returns the send result after a successful TCP Close.
                            return bln;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Exceptions, including a FormatException from strChannel, go to the caller.
                throw ex;
            }
        }
        /// <summary>
        /// 保存校准结果[模块0x05 - 功能码报告数据帧 - 函数代码0x0E]-7
        /// </summary>
        public static bool SetAOSaveCalibration(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            // Fixed frame with command 0xA1 and byte 3 = 0x0F, followed by eight 0x55 bytes in
            // positions 4 to 11.
            try
            {
                bool bln = false;


                // The frame is zero-filled, and bytes 12 and 13 stay zero.
                byte[] Parameter = new byte[14];
                string TempStr = "";

                //站地址
                Parameter[0] = Convert.ToByte("00");

                //命令长度
                TempStr = "0E";
                Parameter[1] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));

                //命令字
                TempStr = "A1";
                // Command byte 0xA1, as in SetAOCalibration.
                Parameter[2] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));


                //固定表和非固定表标志
                TempStr = "0F";
                // Byte 3 is 0x0F here instead of a channel number.
                Parameter[3] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));

                // "55" fills bytes 4 to 11.
                TempStr = "55";
                //校准参数数据
                Parameter[4] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[5] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[6] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[7] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[8] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[9] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[10] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[11] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                // Transport choice by strIP.
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        if (BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {

                            // Serial send; a failed Close below overrides the result.
                            bln = BaseData.GlobalClass.mdbs.SendCalibration(Parameter);

                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;


                            if (!BaseData.GlobalClass.mdbs.Close())
                            {
                                return false;
                            }


                            // Returns the send result.
                            return bln;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        // TCP branch, same frame.
                        if (BaseData.GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {

                            bln = BaseData.GlobalClass.mdbsTcpIP.SendCalibration(Parameter);

                            strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;


                            if (!BaseData.GlobalClass.mdbsTcpIP.Close())
                            {
                                return false;
                            }


                            return bln;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Exceptions are passed on.
                throw ex;
            }
        }

        /// <summary>
        /// 复位[模块0x05 - 功能码报告数据帧 - 函数代码0x0E]-88A580H55
        /// </summary>
        public static bool SetReset(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            // Fixed frame with command 0xA5 and byte 3 = 0x0F, followed by eight 0x55 bytes, sent
            // through SendCalibration like the calibration frames.
            try
            {
                bool bln = false;


                // 14 zero-filled bytes.
                byte[] Parameter = new byte[14];
                string TempStr = "";

                //站地址
                Parameter[0] = Convert.ToByte("00");

                //命令长度
                TempStr = "0E";
                Parameter[1] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));

                //命令字
                TempStr = "A5";
                // Command byte 0xA5, used only by this method.
                Parameter[2] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));


                //固定表和非固定表标志
                TempStr = "0F";
                // Byte 3 is 0x0F.
                Parameter[3] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));

                // "55" fills bytes 4 to 11.
                TempStr = "55";
                //校准参数数据
                Parameter[4] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[5] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[6] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[7] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[8] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[9] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[10] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                Parameter[11] = (byte)Convert.ToUInt16(Convert.ToInt16(TempStr, 16));
                // Null or empty strIP means serial; otherwise TCP.
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        if (BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {

                            // Serial send; strMsg is copied from the master next.
                            bln = BaseData.GlobalClass.mdbs.SendCalibration(Parameter);

                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;


                            if (!BaseData.GlobalClass.mdbs.Close())
                            {
                                return false;
                            }


                            // Returns the send result once Close succeeded.
                            return bln;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        if (BaseData.GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {

                            // TCP branch, same frame.
                            bln = BaseData.GlobalClass.mdbsTcpIP.SendCalibration(Parameter);

                            strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;


                            if (!BaseData.GlobalClass.mdbsTcpIP.Close())
                            {
                                return false;
                            }


                            return bln;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Exceptions go to the caller.
                throw ex;
            }
        }
        /// <summary>
        /// 读取通信模块版本信息[模块0x04 0x03 - 功能码读保持寄存器数据帧 - 起始地址（0x09AA）-n=8]
        /// </summary>
        public static bool GetExpansionModule_Communication_Version(string strIP, int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsTorterix400 clsTorterix400, ref string strMsg)
        {
            // Reads eight registers (16 bytes) with function "03" at address "9AA" and decodes
            // them with Encoding.Default into ExpansionModule_Communication_Version, with NUL
            // characters removed.
            try
            {
                bool bln = false;
                
                // 16 bytes hold the whole text field.
                byte[] iRecivedData = new byte[16];

                //获取数据
                bln = SharingFunction.GETorSET(strIP,iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "9AA", null, ref iRecivedData,  ref strMsg);

                

                // Only NULs are removed. Unlike GetProductInfo, spaces are kept.
                if (bln == true)
                {
                    
                    //电能通信模块的版本号
                    clsTorterix400.ExpansionModule_Communication_Version = Encoding.Default.GetString(iRecivedData).Replace("\0", "");
                }




                // Returns the GETorSET flag; the version text is unchanged on failure.
                return bln;
            }
            catch (Exception ex)
            {
                // Exceptions are passed to the caller.
                throw ex;
            }
        }

    }
}
