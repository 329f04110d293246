/*
 * Reads and writes one meter's measurements and settings over Modbus, through either a serial port
 * or TCP, and stores the results in a ClsPD194EZ9HY9FY object supplied by the caller. Most getters
 * pass a function code, a start address string and a buffer of fixed size to
 * SharingFunction.GETorSET, then unpack that buffer into fields of the object. Most setters pack
 * fields into a short array and send it the same way with code "16". The coil, input, PWM,
 * calibration and reset methods use the shared GlobalClass.mdbs (serial) or GlobalClass.mdbsTcpIP
 * (TCP) object directly. They pick serial when strIP is null or empty, lock the object, and open
 * and close it around a single request. All results come back as a bool, with status text passed
 * by reference in strMsg.
 */
using System;
using System.Text;
using BaseData;
using System.Net.Sockets;
using MeterDataStructure;

namespace MeterRW
{
    /// <summary>
    /// The class has only static methods and no fields. The only state that survives between calls
    /// is the ClsPD194EZ9HY9FY instance passed in and the two connection objects in GlobalClass.
    /// Because every direct-link method locks one of those objects for its whole open, send and
    /// close sequence, two threads cannot interleave frames on the same link through these methods.
    /// </summary>
    public class PD194EZ9HY9FY
    {
        //获取首页数据
        public static bool GetFirstValue(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsPD194EZ9HY9FY clsPD194EZ9HY, ref string strMsg)
        {
            // bResult starts false and takes the value returned by GETorSET. True selects the
            // decoding branch and false selects the zeroing branch. Either way it becomes the
            // return value, so callers see the same flag that chose the branch.
            bool bResult = false;
            try
            {
                // The buffer holds 48 sixteen-bit words, which form 24 values of two words each.
                // The loop below runs uiR.Length / 2 = 24 times, once for each switch case 0 to
                // 23. If the buffer grows without new cases, the extra pairs are decoded and then
                // dropped by the switch.
                UInt16[] uiR = new UInt16[48];

                // The call uses function code "03" and start address "6", with uiR passed by
                // reference. The decoding below reads only the words left in this same array, so
                // changing its length changes how many values are unpacked.
                bResult = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "6", null, ref uiR, ref strMsg);
                if (bResult)
                {
                    UInt32 uiTemp;
                    // Each pass takes the words at i * 2 and i * 2 + 1. For example, pass 5 uses
                    // words 10 and 11 and stores the result in Uca1.
                    for (int i = 0; i < uiR.Length / 2; i++)
                    {
                        // uiTemp is reset before each pair, although the next line overwrites it
                        // anyway. Nothing carries over from the previous pass.
                        uiTemp = 0;
                        uiTemp = uiR[i * 2];
                        // The first word of a pair becomes the high 16 bits and the second word is
                        // added as the low 16 bits. Words 0x4364 and 0x8000 give 0x43648000.
                        // Because the low half of uiTemp is zero after the shift, the addition
                        // cannot carry into the high word.
                        uiTemp <<= 16;
                        uiTemp += uiR[i * 2 + 1];
                        switch (i)
                        {
                            case 0:
                                // BitConverter.GetBytes and ToSingle both use the machine's byte
                                // order, so together they reinterpret the 32 bits of uiTemp as an
                                // IEEE 754 single. They do not convert the integer's value:
                                // 0x43648000 becomes 228.5f, not 1130659840. The result is then
                                // rounded to three decimals, formatted with F3 and parsed back, so
                                // the stored float matches the three-decimal text.
                                clsPD194EZ9HY.Ua1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(uiTemp), 0), 3).ToString("F3"));
                                break;
                            case 1:
                                clsPD194EZ9HY.Ub1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(uiTemp), 0), 3).ToString("F3"));
                                break;
                            case 2:
                                clsPD194EZ9HY.Uc1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(uiTemp), 0), 3).ToString("F3"));
                                break;
                            case 3:
                                clsPD194EZ9HY.Uab1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(uiTemp), 0), 3).ToString("F3"));
                                break;
                            case 4:
                                clsPD194EZ9HY.Ubc1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(uiTemp), 0), 3).ToString("F3"));
                                break;
                            case 5:
                                clsPD194EZ9HY.Uca1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(uiTemp), 0), 3).ToString("F3"));
                                break;
                            case 6:
                                // Cases 6 to 8 decode words 12 to 17 with exactly the same
                                // conversion. Only the target field differs, so a field can be
                                // moved to another position by editing the case number alone.
                                clsPD194EZ9HY.Ia1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(uiTemp), 0), 3).ToString("F3"));
                                break;
                            case 7:
                                clsPD194EZ9HY.Ib1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(uiTemp), 0), 3).ToString("F3"));
                                break;
                            case 8:
                                clsPD194EZ9HY.Ic1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(uiTemp), 0), 3).ToString("F3"));
                                break;
                            case 9:
                                clsPD194EZ9HY.Pa1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(uiTemp), 0), 3).ToString("F3"));
                                break;
                            case 10:
                                clsPD194EZ9HY.Pb1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(uiTemp), 0), 3).ToString("F3"));
                                break;
                            case 11:
                                clsPD194EZ9HY.Pc1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(uiTemp), 0), 3).ToString("F3"));
                                break;
                            case 12:
                                // Case 12 reads words 24 and 25. The code does not compute any
                                // totals from the per-phase values; every field comes straight
                                // from its own word pair.
                                clsPD194EZ9HY.P1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(uiTemp), 0), 3).ToString("F3"));
                                break;
                            case 13:
                                clsPD194EZ9HY.Qa1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(uiTemp), 0), 3).ToString("F3"));
                                break;
                            case 14:
                                clsPD194EZ9HY.Qb1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(uiTemp), 0), 3).ToString("F3"));
                                break;
                            case 15:
                                clsPD194EZ9HY.Qc1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(uiTemp), 0), 3).ToString("F3"));
                                break;
                            case 16:
                                clsPD194EZ9HY.Q1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(uiTemp), 0), 3).ToString("F3"));
                                break;
                            case 17:
                                clsPD194EZ9HY.S1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(uiTemp), 0), 3).ToString("F3"));
                                break;
                            case 18:
                                // Case 18 uses the same F3 path as the other values, so a reading
                                // of 0.9876 is stored as 0.988.
                                clsPD194EZ9HY.PF1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(uiTemp), 0), 3).ToString("F3"));
                                break;
                            case 19:
                                // Frequency is the only value formatted with F2. After the
                                // three-decimal round, "F2" keeps two decimals, so 49.987 becomes
                                // the text "49.99" and then 49.99f.
                                clsPD194EZ9HY.F1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(uiTemp), 0), 3).ToString("F2"));
                                break;
                            case 20:
                                // Cases 20 to 23 take the four energy totals from the last four
                                // pairs, words 40 to 47, with the same float reinterpretation.
                                // Here they are floats, while GetSecondValue3 reads its energy
                                // fields as unsigned 32-bit integers.
                                clsPD194EZ9HY.Ep_plus1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(uiTemp), 0), 3).ToString("F3"));
                                break;
                            case 21:
                                clsPD194EZ9HY.Ep_minus1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(uiTemp), 0), 3).ToString("F3"));
                                break;
                            case 22:
                                clsPD194EZ9HY.Eq_plus1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(uiTemp), 0), 3).ToString("F3"));
                                break;
                            case 23:
                                clsPD194EZ9HY.Eq_minus1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(uiTemp), 0), 3).ToString("F3"));
                                break;
                        }
                    }
                }
                else
                {
                    // On a failed read, every field that the success branch would have written is
                    // set to 0. A failed poll therefore replaces the previous readings rather than
                    // leaving them in place.
                    clsPD194EZ9HY.Ua1 = 0;
                    clsPD194EZ9HY.Ub1 = 0;
                    clsPD194EZ9HY.Uc1 = 0;
                    clsPD194EZ9HY.Uab1 = 0;
                    clsPD194EZ9HY.Ubc1 = 0;
                    clsPD194EZ9HY.Uca1 = 0;
                    clsPD194EZ9HY.Ia1 = 0;
                    clsPD194EZ9HY.Ib1 = 0;
                    clsPD194EZ9HY.Ic1 = 0;
                    clsPD194EZ9HY.Pa1 = 0;
                    clsPD194EZ9HY.Pb1 = 0;
                    clsPD194EZ9HY.Pc1 = 0;
                    clsPD194EZ9HY.P1 = 0;
                    clsPD194EZ9HY.Qa1 = 0;
                    clsPD194EZ9HY.Qb1 = 0;
                    clsPD194EZ9HY.Qc1 = 0;
                    clsPD194EZ9HY.Q1 = 0;
                    clsPD194EZ9HY.S1 = 0;
                    clsPD194EZ9HY.PF1 = 0;
                    clsPD194EZ9HY.F1 = 0;
                    clsPD194EZ9HY.Ep_plus1 = 0;
                    clsPD194EZ9HY.Ep_minus1 = 0;
                    clsPD194EZ9HY.Eq_plus1 = 0;
                    clsPD194EZ9HY.Eq_minus1 = 0;
                }
                // The return value comes from GETorSET alone. The decoding and zeroing steps do
                // not change it.
                return bResult;
            }
            catch (Exception ex)
            {
                // Any exception from GETorSET or from the parsing is rethrown to the caller. The
                // object may then be partly updated, because fields decoded before the failing
                // case keep their new values.
                throw ex;
            }
        }


        /// <summary>
        /// Reads 40 words from start address "12C" and decodes them as 20 floats into the 4 by 5
        /// EP1 table. It uses the same word-pair joining, bit reinterpretation and three-decimal
        /// rounding as GetFirstValue.
        /// </summary>
        public static bool GetEP1(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsPD194EZ9HY9FY clsPD194EZ9HY9FY, ref string strMsg)
        {
            bool bResult = false;
            try
            {
                // 40 words hold 20 floats, one for each cell of EP1[4, 5]. The loop runs
                // uiR.Length / 2 = 20 times, matching switch cases 0 to 19.
                UInt16[] uiR = new UInt16[40];

                // Function code "03" with start address "12C". The decoding below depends on uiR
                // still being 40 words long after the call.
                bResult = SharingFunction.GETorSET(strIP,iPort,portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "12C", null, ref uiR, ref strMsg);
                if (bResult)
                {
                    UInt32 uiTemp;
                    for (int i = 0; i < uiR.Length / 2; i++)
                    {
                        uiTemp = 0;
                        // The high word comes first, exactly as in GetFirstValue. Words 0x3F80 and
                        // 0x0000 give 0x3F800000, which decodes to 1.0f.
                        uiTemp = uiR[i * 2];
                        uiTemp <<= 16;
                        uiTemp += uiR[i * 2 + 1];
                        // The switch is row-major: pass i writes EP1[i / 5, i % 5]. Pass 7 writes
                        // EP1[1, 2] and pass 19 writes EP1[3, 4]. Each row of EP1 therefore comes
                        // from five consecutive word pairs.
                        switch (i)
                        {
                            case 0:
                                clsPD194EZ9HY9FY.EP1[0, 0] = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(uiTemp), 0), 3).ToString("F3"));
                                break;
                            case 1:
                                clsPD194EZ9HY9FY.EP1[0, 1] = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(uiTemp), 0), 3).ToString("F3"));
                                break;
                            case 2:
                                clsPD194EZ9HY9FY.EP1[0, 2] = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(uiTemp), 0), 3).ToString("F3"));
                                break;
                            case 3:
                                clsPD194EZ9HY9FY.EP1[0, 3] = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(uiTemp), 0), 3).ToString("F3"));
                                break;
                            case 4:
                                clsPD194EZ9HY9FY.EP1[0, 4] = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(uiTemp), 0), 3).ToString("F3"));
                                break;
                            case 5:
                                clsPD194EZ9HY9FY.EP1[1, 0] = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(uiTemp), 0), 3).ToString("F3"));
                                break;
                            case 6:
                                clsPD194EZ9HY9FY.EP1[1, 1] = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(uiTemp), 0), 3).ToString("F3"));
                                break;
                            case 7:
                                clsPD194EZ9HY9FY.EP1[1, 2] = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(uiTemp), 0), 3).ToString("F3"));
                                break;
                            case 8:
                                clsPD194EZ9HY9FY.EP1[1, 3] = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(uiTemp), 0), 3).ToString("F3"));
                                break;
                            case 9:
                                clsPD194EZ9HY9FY.EP1[1, 4] = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(uiTemp), 0), 3).ToString("F3"));
                                break;
                            case 10:
                                // Pass 10 starts row 2 at words 20 and 21. Each row begins ten
                                // words after the previous one.
                                clsPD194EZ9HY9FY.EP1[2, 0] = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(uiTemp), 0), 3).ToString("F3"));
                                break;
                            case 11:
                                clsPD194EZ9HY9FY.EP1[2, 1] = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(uiTemp), 0), 3).ToString("F3"));
                                break;
                            case 12:
                                clsPD194EZ9HY9FY.EP1[2, 2] = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(uiTemp), 0), 3).ToString("F3"));
                                break;
                            case 13:
                                clsPD194EZ9HY9FY.EP1[2, 3] = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(uiTemp), 0), 3).ToString("F3"));
                                break;
                            case 14:
                                clsPD194EZ9HY9FY.EP1[2, 4] = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(uiTemp), 0), 3).ToString("F3"));
                                break;
                            case 15:
                                clsPD194EZ9HY9FY.EP1[3, 0] = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(uiTemp), 0), 3).ToString("F3"));
                                break;
                            case 16:
                                clsPD194EZ9HY9FY.EP1[3, 1] = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(uiTemp), 0), 3).ToString("F3"));
                                break;
                            case 17:
                                clsPD194EZ9HY9FY.EP1[3, 2] = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(uiTemp), 0), 3).ToString("F3"));
                                break;
                            case 18:
                                clsPD194EZ9HY9FY.EP1[3, 3] = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(uiTemp), 0), 3).ToString("F3"));
                                break;
                            case 19:
                                clsPD194EZ9HY9FY.EP1[3, 4] = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(uiTemp), 0), 3).ToString("F3"));
                                break;
                        }
                    }
                }
                else
                {
                    // The zeroing loop covers 4 rows and 5 columns, the same shape the switch
                    // writes. If EP1 changes size, both places have to change together.
                    for (int i = 0; i < 4; i++)
                    {
                        for (int j = 0; j < 5; j++)
                        {
                            clsPD194EZ9HY9FY.EP1[i, j] = 0;
                        }
                    }
                }
                // As in GetFirstValue, the result is GETorSET's flag. EP1 holds either fresh
                // values or zeros, never values from an earlier read.
                return bResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //获取二级页面数据1
        public static bool GetSecondValue1(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsPD194EZ9HY9FY clsPD194EZ9HY, ref string strMsg)
        {
            bool bResult = false;
            try
            {
                // Two signed words are read: the first becomes the DO status string and the second
                // the DI status string.
                short[] uiR = new short[2];
                // Function code "03" with start address "36". Only uiR[0] and uiR[1] are used
                // afterwards.
                bResult = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "36", null, ref uiR, ref strMsg);
                if (bResult)
                {
                    // Each word is written in base 2, left-padded to at least 8 characters, and
                    // passed through BaseData.StringDaoZhi. For example, 5 gives "101", then
                    // "00000101", before that call. A word above 255 or below 0 gives a longer
                    // string, because PadLeft never shortens its input.
                    clsPD194EZ9HY.DOStatus = BaseData.BaseData.StringDaoZhi(Convert.ToString(uiR[0], 2).PadLeft(8, '0'));
                    clsPD194EZ9HY.DIStatus = BaseData.BaseData.StringDaoZhi(Convert.ToString(uiR[1], 2).PadLeft(8, '0'));
                }
                // There is no else branch. On failure DOStatus and DIStatus keep the strings from
                // the previous successful read.
                return bResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //获取二级页面数据
        public static bool GetSecondValue2(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsPD194EZ9HY9FY clsPD194EZ9HY, ref string strMsg)
        {
            bool bResult = false;
            try
            {
                // 23 signed words are read from "3D", one for each switch case 0 to 22. They are
                // stored as raw integers, without the float decoding that GetFirstValue applies.
                short[] uiR = new short[23];
                bResult = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "3D", null, ref uiR, ref strMsg);
                if (bResult)
                {
                    // Here the loop index is the word index itself, not a pair index, so case i
                    // reads uiR[i] directly. Ua2 takes word 0 and F2 takes word 22.
                    for (int i = 0; i < uiR.Length; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                // The short is assigned unchanged. Any scaling into volts, amps or
                                // similar units is left to whatever reads these fields.
                                clsPD194EZ9HY.Ua2 = uiR[i];
                                break;
                            case 1:
                                clsPD194EZ9HY.Ub2 = uiR[i];
                                break;
                            case 2:
                                clsPD194EZ9HY.Uc2 = uiR[i];
                                break;
                            case 3:
                                clsPD194EZ9HY.Uab2 = uiR[i];
                                break;
                            case 4:
                                clsPD194EZ9HY.Ubc2 = uiR[i];
                                break;
                            case 5:
                                clsPD194EZ9HY.Uca2 = uiR[i];
                                break;
                            case 6:
                                clsPD194EZ9HY.Ia2 = uiR[i];
                                break;
                            case 7:
                                clsPD194EZ9HY.Ib2 = uiR[i];
                                break;
                            case 8:
                                clsPD194EZ9HY.Ic2 = uiR[i];
                                break;
                            case 9:
                                clsPD194EZ9HY.Pa2 = uiR[i];
                                break;
                            case 10:
                                clsPD194EZ9HY.Pb2 = uiR[i];
                                break;
                            case 11:
                                clsPD194EZ9HY.Pc2 = uiR[i];
                                break;
                            case 12:
                                clsPD194EZ9HY.P2 = uiR[i];
                                break;
                            case 13:
                                clsPD194EZ9HY.Qa2 = uiR[i];
                                break;
                            case 14:
                                clsPD194EZ9HY.Qb2 = uiR[i];
                                break;
                            case 15:
                                clsPD194EZ9HY.Qc2 = uiR[i];
                                break;
                            case 16:
                                clsPD194EZ9HY.Q2 = uiR[i];
                                break;
                            case 17:
                                // Cases 17 to 19 fill the per-phase apparent values from words 17
                                // to 19, and case 20 fills S2 from word 20.
                                clsPD194EZ9HY.Sa2 = uiR[i];
                                break;
                            case 18:
                                clsPD194EZ9HY.Sb2 = uiR[i];
                                break;
                            case 19:
                                clsPD194EZ9HY.Sc2 = uiR[i];
                                break;
                            case 20:
                                clsPD194EZ9HY.S2 = uiR[i];
                                break;
                            case 21:
                                clsPD194EZ9HY.PF2 = uiR[i];
                                break;
                            case 22:
                                // The last word, index 22, becomes F2. The array length and the
                                // highest case number must stay in step.
                                clsPD194EZ9HY.F2 = uiR[i];
                                break;
                        }
                    }
                }
                else
                {
                    // On failure the fields are reset to 0, so a failed poll shows zeros instead
                    // of older values.
                    clsPD194EZ9HY.Ua2 = 0;
                    clsPD194EZ9HY.Ub2 = 0;
                    clsPD194EZ9HY.Uc2 = 0;
                    clsPD194EZ9HY.Uab2 = 0;
                    clsPD194EZ9HY.Ubc2 = 0;
                    clsPD194EZ9HY.Uca2 = 0;
                    clsPD194EZ9HY.Ia2 = 0;
                    clsPD194EZ9HY.Ib2 = 0;
                    clsPD194EZ9HY.Ic2 = 0;
                    clsPD194EZ9HY.Pa2 = 0;
                    clsPD194EZ9HY.Pb2 = 0;
                    clsPD194EZ9HY.Pc2 = 0;
                    clsPD194EZ9HY.P2 = 0;
                    clsPD194EZ9HY.Qa2 = 0;
                    clsPD194EZ9HY.Qb2 = 0;
                    clsPD194EZ9HY.Qc2 = 0;
                    clsPD194EZ9HY.Q2 = 0;
                    clsPD194EZ9HY.S2 = 0;
                    clsPD194EZ9HY.PF2 = 0;
                    clsPD194EZ9HY.F2 = 0;
                }
                // The flag returned is GETorSET's result. No check is made on the range of the
                // stored words.
                return bResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 若0x54-0x55、0x56-0x57、0x58-0x59、0x5A-0x5B的值仅发生1次加1操作，则某个通道发生从0xFFFFFFFF到0x00000000时，
        /// 上位机读取的该通道数据如果是0x00000000，则有可能是一次读取错误而导致的数据错误。
        /// </summary>
        /// <param name="portName"></param>
        /// <param name="baudRate"></param>
        /// <param name="databits"></param>
        /// <param name="parity"></param>
        /// <param name="stopBits"></param>
        /// <param name="iWriteTimeOut"></param>
        /// <param name="iReadTimeOut"></param>
        /// <param name="strDeviceAddress"></param>
        /// <param name="clsPD194EZ9HY"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetSecondValue3(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsPD194EZ9HY9FY clsPD194EZ9HY, ref string strMsg)
        {
            bool bResult = false;
            try
            {
                // Sixteen bytes hold four 32-bit counters, read from start address "54".
                byte[] uiR = new byte[16];
                bResult = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "54", null, ref uiR, ref strMsg);
                if (bResult)
                {
                    // The counters are taken at byte offsets 0, 4, 8 and 12. Offset n covers bytes
                    // n to n + 3, so the offsets must advance by 4 for the values not to overlap.
                    clsPD194EZ9HY.Ep_plus2 = BaseData.BaseData.ByteToUInt32(uiR, 0);
                    clsPD194EZ9HY.Ep_minus2 = BaseData.BaseData.ByteToUInt32(uiR, 4);
                    clsPD194EZ9HY.Eq_plus2 = BaseData.BaseData.ByteToUInt32(uiR, 8);
                    clsPD194EZ9HY.Eq_minus2 = BaseData.BaseData.ByteToUInt32(uiR, 12);
                }
                else
                {
                    // On failure all four counters are reset to 0, matching the success branch
                    // field for field.
                    clsPD194EZ9HY.Ep_plus2 = 0;
                    clsPD194EZ9HY.Ep_minus2 = 0;
                    clsPD194EZ9HY.Eq_plus2 = 0;
                    clsPD194EZ9HY.Eq_minus2 = 0;
                }
                return bResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //获取分时电能数据
        public static bool GetEP2(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsPD194EZ9HY9FY clsPD194EZ9HY, ref string strMsg)
        {
            bool bResult = false;
            try
            {
                // 80 bytes hold 20 counters of 4 bytes each, read from start address "100" into
                // the 4 by 5 EP2 table.
                byte[] uiR = new byte[80];
                bResult = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "100", null, ref uiR, ref strMsg);
                if (bResult)
                {
                    // iTemp is the byte offset of the current counter and advances 4 per cell in
                    // row-major order. EP2[i, j] is read from offset (i * 5 + j) * 4, so EP2[2, 3]
                    // comes from bytes 52 to 55 and EP2[3, 4] from bytes 76 to 79.
                    int iTemp = 0;
                    for (int i = 0; i < 4; i++)
                    {
                        for (int j = 0; j < 5; j++)
                        {
                            clsPD194EZ9HY.EP2[i, j] = BaseData.BaseData.ByteToUInt32(uiR, iTemp);
                            iTemp += 4;
                        }
                    }
                }
                // With no else branch, a failed read leaves EP2 unchanged rather than zeroed,
                // unlike EP1 in GetEP1.
                return bResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        //获取产品信息
        public static bool GetProductInfo(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsPD194EZ9HY9FY clsPD194EZ9HY, ref string strMsg)
        {
            bool bResult = false;
            try
            {
                // 64 bytes from start address "700" hold two text fields of 32 bytes each.
                byte[] uiR = new byte[64];
                bResult = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "700", null, ref uiR, ref strMsg);
                if (bResult)
                {
                    // Bytes 0 to 31 become MeterType and bytes 32 to 63 become SoftWareVersion.
                    // Both are decoded with Encoding.Default, so the text depends on the
                    // platform's default encoding. Every NUL character is removed, including
                    // padding at the end and any NUL in the middle.
                    clsPD194EZ9HY.MeterType = System.Text.Encoding.Default.GetString(uiR, 0, 32).Replace("\0", "");
                    clsPD194EZ9HY.SoftWareVersion = System.Text.Encoding.Default.GetString(uiR, 32, 32).Replace("\0", "");
                }
                else
                {
                    // On failure this method returns false at once and leaves both strings as they
                    // were.
                    return false;
                }
                return bResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        //获取系统设置
        public static bool GetSystemSetting(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsPD194EZ9HY9FY clsPD194EZ9HY, ref string strMsg)
        {
            bool bResult = false;
            try
            {
                // 26 bytes from start address "60" cover clock, password, serial-link and signal
                // settings in one read.
                byte[] uiR = new byte[26];
                bResult = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "60", null, ref uiR, ref strMsg);
                if (bResult)
                {
                    // Bytes 0 to 5 are copied into Time[0] to Time[5] one byte each. Bytes 6 and 7
                    // are not read.
                    for (int i = 0; i < 6; i++)
                    {
                        clsPD194EZ9HY.Time[i] = uiR[i];
                    }
                    // Code is built from bytes 8 and 9 by BaseData.ByteToUInt16. SetSystemSetting
                    // and SetSetting write this field back as word 0.
                    clsPD194EZ9HY.Code = BaseData.BaseData.ByteToUInt16(uiR, 8);
                    //rs485
                    clsPD194EZ9HY.RS485[0] = uiR[10];
                    // Bytes 10 to 12 fill RS485[0] to RS485[2], the same three values
                    // GetCommParameter reads at offsets 0 to 2. Bytes 13 to 17 are not read.
                    clsPD194EZ9HY.RS485[1] = uiR[11];
                    clsPD194EZ9HY.RS485[2] = uiR[12];
                    // Bytes 18, 19 and 20 fill ConnectionMode, U_Two and I_Two.
                    // GetSignalInputSetting fills the same fields from offsets 0, 1 and 2 of its
                    // own read, so either method can supply them.
                    clsPD194EZ9HY.ConnectionMode = uiR[18];
                    clsPD194EZ9HY.U_Two = uiR[19];
                    clsPD194EZ9HY.I_Two = uiR[20];
                    //PT、CT
                    clsPD194EZ9HY.PT = BaseData.BaseData.ByteToUInt16(uiR, 22);
                    clsPD194EZ9HY.CT = BaseData.BaseData.ByteToUInt16(uiR, 24);
                }
                // On failure no field is changed and no zeroing takes place.
                return bResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        //获取信号参数设置
        public static bool GetSignalInputSetting(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsPD194EZ9HY9FY clsPD194EZ9HY, ref string strMsg)
        {
            bool bResult = false;
            try
            {
                // Eight bytes from start address "69" hold the connection mode, the two ratio
                // settings, PT and CT.
                byte[] uiR = new byte[8];
                bResult = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "69", null, ref uiR, ref strMsg);
                if (bResult)
                {
                    // Bytes 0 to 2 are stored one byte per field. Byte 3 is not read, and PT and
                    // CT are two-byte values at offsets 4 and 6.
                    clsPD194EZ9HY.ConnectionMode = uiR[0];
                    clsPD194EZ9HY.U_Two = uiR[1];
                    clsPD194EZ9HY.I_Two = uiR[2];
                    clsPD194EZ9HY.PT = BaseData.BaseData.ByteToUInt16(uiR, 4);
                    clsPD194EZ9HY.CT = BaseData.BaseData.ByteToUInt16(uiR, 6);
                }
                return bResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        //获取通讯参数设置
        public static bool GetCommParameter(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsPD194EZ9HY9FY clsPD194EZ9HY, ref string strMsg)
        {
            bool bResult = false;
            try
            {
                // Four bytes from start address "65" are read. Only the first three are stored, in
                // RS485[0] to RS485[2].
                byte[] uiR = new byte[4];
                bResult = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "65", null, ref uiR, ref strMsg);
                if (bResult)
                {
                    //rs485
                    clsPD194EZ9HY.RS485[0] = uiR[0];
                    clsPD194EZ9HY.RS485[1] = uiR[1];
                    clsPD194EZ9HY.RS485[2] = uiR[2];
                }
                return bResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        //获取DO从参数设置
        public static bool GetDO(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsPD194EZ9HY9FY clsPD194EZ9HY, ref string strMsg)
        {
            bool bResult = false;
            try
            {
                // Six unsigned words from start address "6F" fill the 3 by 2 DO table.
                UInt16[] uiR = new UInt16[6];
                bResult = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "6F", null, ref uiR, ref strMsg);
                if (bResult)
                {
                    // iTemp walks the words in row-major order: DO[0,0] takes word 0, DO[1,0]
                    // takes word 2 and DO[2,1] takes word 5. The same order is used when SetDO and
                    // SetSetting write the table back.
                    int iTemp = 0;
                    for (int i = 0; i < 3; i++)
                    {
                        for (int j = 0; j < 2; j++)
                        {
                            clsPD194EZ9HY.DO[i, j] = uiR[iTemp++];
                        }
                    }
                }
                return bResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        //获取AO设置
        public static bool GetAO(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsPD194EZ9HY9FY clsPD194EZ9HY, ref string strMsg)
        {
            bool bResult = false;
            try
            {
                // Two unsigned words from start address "77" become AO[0] and AO[1] in that order.
                UInt16[] uiR = new UInt16[2];
                bResult = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "77", null, ref uiR, ref strMsg);
                if (bResult)
                {
                    clsPD194EZ9HY.AO[0] = uiR[0];
                    clsPD194EZ9HY.AO[1] = uiR[1];
                }
                return bResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        //获取费率参数
        public static bool GetRate(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsPD194EZ9HY9FY clsPD194EZ9HY, ref string strMsg)
        {
            bool bResult = false;
            try
            {
                // 36 bytes from start address "EA" make up the 12 by 3 Rate table: 24 bytes for
                // columns 0 and 1, then 12 bytes for column 2.
                byte[] iR = new byte[36];
                bResult = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "EA", null, ref iR, ref strMsg);
                if (bResult)
                {
                    // Inside the inner loop j is incremented twice by the body and once more by
                    // the loop header. Each row i therefore runs the body once: j goes 0 to 1 to
                    // 2, the header makes it 3, and 3 < 2 ends the loop. Row i gets Rate[i,0] from
                    // byte 2i and Rate[i,1] from byte 2i + 1. After row 11, iTemp is 24.
                    int iTemp = 0;
                    for (int i = 0; i < 12; i++)
                    {
                        for (int j = 0; j < 2; j++)
                        {
                            clsPD194EZ9HY.Rate[i, j++] = iR[iTemp++];
                            clsPD194EZ9HY.Rate[i, j++] = iR[iTemp++];
                        }
                    }
                    // Column 2 is filled from bytes 24 to 35, one per row, so Rate[0,2] comes from
                    // byte 24 and Rate[11,2] from byte 35. SetRate and SetSetting pack this column
                    // two rows per word in the same row order.
                    for (int i = 0; i < 12; i++)
                    {
                        clsPD194EZ9HY.Rate[i, 2] = iR[iTemp++];
                    }
                }
                return bResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        //获取读取历史数据相关参数
        public static bool GetCopyTime(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsPD194EZ9HY9FY clsPD194EZ9HY, ref string strMsg)
        {
            bool bResult = false;
            try
            {
                // Two bytes from start address "FC" become Copy[0] and Copy[1]. SetCopy packs them
                // back into a single word with TwoIntToShort.
                byte[] uiR = new byte[2];
                bResult = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "FC", null, ref uiR, ref strMsg);
                if (bResult)
                {
                    clsPD194EZ9HY.Copy[0] = uiR[0];
                    clsPD194EZ9HY.Copy[1] = uiR[1];
                }
                return bResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        //获取谐波数据
        public static bool GetHarmonicWave(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsPD194EZ9HY9FY clsPD194EZ9HY, ref string strMsg)
        {
            bool bResult = false;
            try
            {
                // 52 unsigned words from start address "E0" are read. The loops below copy the
                // first 48 of them, 6 into THD and 42 into H, and do not copy the last four.
                UInt16[] uiR = new UInt16[52];
                bResult = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "E0", null, ref uiR, ref strMsg);
                if (bResult)
                {
                    // A single running index iTemp is shared by both loop nests, so H starts at
                    // word 6, right after the six THD words.
                    int iTemp = 0;
                    //THD
                    for (int i = 0; i < 2; i++)
                    {
                        for (int j = 0; j < 3; j++)
                        {
                            // THD is filled row-major: THD[0,0..2] from words 0 to 2 and
                            // THD[1,0..2] from words 3 to 5.
                            clsPD194EZ9HY.THD[i, j] = uiR[iTemp++];
                        }
                    }
                    //各次谐波电压含有率
                    for (int i = 0; i < 2; i++)
                    {
                        for (int j = 0; j < 3; j++)
                        {
                            for (int k = 0; k < 7; k++)
                            {
                                // H[i, j, k] comes from word 6 + i * 21 + j * 7 + k, with k
                                // changing fastest. H[1, 2, 6] is word 6 + 21 + 14 + 6 = 47, the
                                // last word copied.
                                clsPD194EZ9HY.H[i, j, k] = uiR[iTemp++];
                            }
                        }
                    }
                }
                return bResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        //获取IO状态
        public static bool GetDOStatus(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, int iChannels, ClsPD194EZ9HY9FY clsPD194EZ9HY, ref string strMsg)
        {
            bool bResult = false;
            try
            {
                // The buffer has one byte per 8 channels, rounded up. iChannels = 12 gives 12 / 8
                // + 1 = 2 bytes, iChannels = 16 gives exactly 2, and iChannels = 0 gives an empty
                // array.
                byte[] outPut = new byte[(iChannels % 8) == 0 ? (iChannels / 8) : (iChannels / 8 + 1)];
                // A null or empty strIP selects the serial link configured by portName and the
                // line settings. Any other value selects TCP to strIP:iPort, and the serial
                // parameters are then ignored.
                if (string.IsNullOrEmpty(strIP))
                {
                    // The lock is held for the whole open, send and close sequence. Another thread
                    // using GlobalClass.mdbs through these methods waits until the port is closed
                    // again.
                    lock (GlobalClass.mdbs)
                    {
                        // If the port cannot be opened, the method returns false without touching
                        // strMsg or the meter object.
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // Start address "0" is passed with iChannels as the count, and the
                            // reply bits are written into outPut.
                            bResult = GlobalClass.mdbs.SendFc01(strDeviceAddress, "0", iChannels, ref outPut);
                            // strMsg takes the link's status text whether the request succeeded or
                            // not.
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (bResult)
                            {
                                // The packed status bytes are copied one for one into arrDOStatus.
                                // That array must hold at least outPut.Length bytes.
                                for (int i = 0; i < outPut.Length; i++)
                                {
                                    clsPD194EZ9HY.arrDOStatus[i] = outPut[i];
                                }
                                // DOStatus is cleared before it is rebuilt, so it reflects only
                                // this reply.
                                clsPD194EZ9HY.DOStatus = "";
                                for (int i = 0; i < outPut.Length; i++)
                                {
                                    // Each byte is written in base 2 without leading zeros and
                                    // passed through BaseData.StringDaoZhi, then right-padded to 8
                                    // characters. For example, byte 5 becomes "101" before that
                                    // call. Two bytes therefore give a string of at least 16
                                    // characters.
                                    clsPD194EZ9HY.DOStatus += BaseData.BaseData.StringDaoZhi(Convert.ToString(outPut[i], 2)).PadRight(8, '0');
                                }
                            }
                            // The port is always closed after a successful open. A failed close
                            // returns false even if the read worked, and the meter fields keep the
                            // values just copied.
                            if (!GlobalClass.mdbs.Close())
                            {
                                return false;
                            }
                            else
                            {
                                return bResult;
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
                    // The TCP branch repeats the serial steps on GlobalClass.mdbsTcpIP under its
                    // own lock, so a serial call and a TCP call can run at the same time.
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            //modAddr 1byte; func 1byte; start 2byte; count 2byte; total 6byte;
                            bResult = GlobalClass.mdbsTcpIP.SendFc01(strDeviceAddress, "0", iChannels, ref outPut);
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            if (bResult)
                            {
                                for (int i = 0; i < outPut.Length; i++)
                                {
                                    // As in the serial branch, the reply bytes go into arrDOStatus
                                    // before the text form is built.
                                    clsPD194EZ9HY.arrDOStatus[i] = outPut[i];
                                }
                                clsPD194EZ9HY.DOStatus = "";
                                for (int i = 0; i < outPut.Length; i++)
                                {
                                    clsPD194EZ9HY.DOStatus += BaseData.BaseData.StringDaoZhi(Convert.ToString(outPut[i], 2)).PadRight(8, '0');
                                }
                            }
                            // Here too, a failed close overrides a successful read in the returned
                            // flag.
                            if (!GlobalClass.mdbsTcpIP.Close())
                            {
                                return false;
                            }
                            else
                            {
                                return bResult;
                            }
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
                // Exceptions leave the lock block normally, so the lock is released, but the port
                // may still be open when the exception is rethrown.
                throw ex;
            }
        }
        //获取IO状态
        public static bool GetDIStatus(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, int iChannels, ClsPD194EZ9HY9FY clsPD194EZ9HY, ref string strMsg)
        {
            bool bResult = false;
            try
            {
                // The reply buffer is an array of ushort, but its length is still one element per
                // 8 channels, rounded up, exactly as in GetDOStatus.
                ushort[] outPut = new ushort[(iChannels % 8) == 0 ? (iChannels / 8) : (iChannels / 8 + 1)];
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // The request uses start address "0" and iChannels points. The reply
                            // values land in outPut.
                            bResult = GlobalClass.mdbs.SendFc02(strDeviceAddress, "0", iChannels, ref outPut);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (bResult)
                            {
                                for (int i = 0; i < outPut.Length; i++)
                                {
                                    // Each ushort is cast to byte, which keeps only the low 8
                                    // bits. A value of 0x0103 would be stored as 0x03.
                                    clsPD194EZ9HY.arrDIStatus[i] = (byte)outPut[i];
                                }
                                clsPD194EZ9HY.DIStatus = "";
                                for (int i = 0; i < outPut.Length; i++)
                                {
                                    // The text form uses the full ushort, so a value above 255
                                    // gives more than 8 binary digits for that element, while
                                    // arrDIStatus keeps only the low byte.
                                    clsPD194EZ9HY.DIStatus += BaseData.BaseData.StringDaoZhi(Convert.ToString(outPut[i], 2)).PadRight(8, '0');
                                }
                            }
                            // A failed close on the serial port makes the result false regardless
                            // of bResult.
                            if (!GlobalClass.mdbs.Close())
                            {
                                return false;
                            }
                            else
                            {
                                return bResult;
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
                    // The TCP branch uses the same steps under the separate GlobalClass.mdbsTcpIP
                    // lock.
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            //modAddr 1byte; func 1byte; start 2byte; count 2byte; total 6byte;
                            bResult = GlobalClass.mdbsTcpIP.SendFc02(strDeviceAddress, "0", iChannels, ref outPut);
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            if (bResult)
                            {
                                for (int i = 0; i < outPut.Length; i++)
                                {
                                    clsPD194EZ9HY.arrDIStatus[i] = (byte)outPut[i];
                                }
                                clsPD194EZ9HY.DIStatus = "";
                                for (int i = 0; i < outPut.Length; i++)
                                {
                                    // This builds the same per-element text as the serial branch,
                                    // with an 8-character minimum width.
                                    clsPD194EZ9HY.DIStatus += BaseData.BaseData.StringDaoZhi(Convert.ToString(outPut[i], 2)).PadRight(8, '0');
                                }
                            }
                            if (!GlobalClass.mdbsTcpIP.Close())
                            {
                                return false;
                            }
                            else
                            {
                                return bResult;
                            }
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
                throw ex;
            }
        }
        //客户设置
        public static bool SetSetting(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsPD194EZ9HY9FY clsPD194EZ9HY, ref string strMsg)
        {
            try
            {
                // A 44-word block is written in a single request from start address "00". The
                // single-purpose setters below write sub-ranges of this same block. Words that are
                // never assigned here (3, 4, 9, 10, 17, 18 and 21 to 24) stay 0 and are sent as 0.
                short[] uiR = new short[44];
                //密码
                uiR[0] = (short)clsPD194EZ9HY.Code;
                //rs485波特率低位 校验高位 //rs485 stopbits bit8校验位//rs485device address
                uiR[1] = (short)(clsPD194EZ9HY.RS485[0] << 8);
                // RS485[0] goes into the high byte of word 1 and RS485[1] is added into the low
                // byte. For example, 3 and 1 give 0x0301, which is 769. The addition acts like a
                // bitwise OR only while RS485[1] is below 256.
                uiR[1] += (short)clsPD194EZ9HY.RS485[1];
                // RS485[2] goes into the high byte of word 2, and the low byte stays 0. Casting to
                // short keeps the low 16 bits, so 0x96 << 8 = 0x9600 is stored as -27136, which is
                // the same bit pattern.
                uiR[2] = (short)(clsPD194EZ9HY.RS485[2] << 8);
                //all channel connect method //A/B/C
                uiR[5] = (short)(clsPD194EZ9HY.ConnectionMode << 8);
                // Word 5 packs ConnectionMode in the high byte and U_Two in the low byte. Word 6
                // puts I_Two in its high byte. This is the layout SetSignalInputSetting sends at
                // start "05".
                uiR[5] += (short)clsPD194EZ9HY.U_Two;
                uiR[6] = (short)(clsPD194EZ9HY.I_Two << 8);
                //pt ct
                uiR[7] = (short)(clsPD194EZ9HY.PT);
                // PT and CT take words 7 and 8. Values above 32767 wrap to negative shorts but
                // keep their 16-bit pattern.
                uiR[8] = (short)(clsPD194EZ9HY.CT);
                //do
                uiR[11] = (short)clsPD194EZ9HY.DO[0, 0];
                // The six DO words occupy words 11 to 16 in the row-major order that GetDO reads.
                uiR[12] = (short)clsPD194EZ9HY.DO[0, 1];
                uiR[13] = (short)clsPD194EZ9HY.DO[1, 0];
                uiR[14] = (short)clsPD194EZ9HY.DO[1, 1];
                uiR[15] = (short)clsPD194EZ9HY.DO[2, 0];
                uiR[16] = (short)clsPD194EZ9HY.DO[2, 1];
                //ao
                uiR[19] = (short)clsPD194EZ9HY.AO[0];
                // AO[0] and AO[1] occupy words 19 and 20, the offset SetAO writes to as "13".
                uiR[20] = (short)clsPD194EZ9HY.AO[1];
                //rate
                uiR[25] = BaseData.BaseData.TwoIntToShort(clsPD194EZ9HY.Rate[0, 0], clsPD194EZ9HY.Rate[0, 1]);
                // Words 25 to 36 each combine Rate[i,0] and Rate[i,1] for rows 0 to 11 through
                // BaseData.TwoIntToShort.
                uiR[26] = BaseData.BaseData.TwoIntToShort(clsPD194EZ9HY.Rate[1, 0], clsPD194EZ9HY.Rate[1, 1]);
                uiR[27] = BaseData.BaseData.TwoIntToShort(clsPD194EZ9HY.Rate[2, 0], clsPD194EZ9HY.Rate[2, 1]);
                uiR[28] = BaseData.BaseData.TwoIntToShort(clsPD194EZ9HY.Rate[3, 0], clsPD194EZ9HY.Rate[3, 1]);
                uiR[29] = BaseData.BaseData.TwoIntToShort(clsPD194EZ9HY.Rate[4, 0], clsPD194EZ9HY.Rate[4, 1]);
                uiR[30] = BaseData.BaseData.TwoIntToShort(clsPD194EZ9HY.Rate[5, 0], clsPD194EZ9HY.Rate[5, 1]);
                uiR[31] = BaseData.BaseData.TwoIntToShort(clsPD194EZ9HY.Rate[6, 0], clsPD194EZ9HY.Rate[6, 1]);
                uiR[32] = BaseData.BaseData.TwoIntToShort(clsPD194EZ9HY.Rate[7, 0], clsPD194EZ9HY.Rate[7, 1]);
                uiR[33] = BaseData.BaseData.TwoIntToShort(clsPD194EZ9HY.Rate[8, 0], clsPD194EZ9HY.Rate[8, 1]);
                uiR[34] = BaseData.BaseData.TwoIntToShort(clsPD194EZ9HY.Rate[9, 0], clsPD194EZ9HY.Rate[9, 1]);
                uiR[35] = BaseData.BaseData.TwoIntToShort(clsPD194EZ9HY.Rate[10, 0], clsPD194EZ9HY.Rate[10, 1]);
                uiR[36] = BaseData.BaseData.TwoIntToShort(clsPD194EZ9HY.Rate[11, 0], clsPD194EZ9HY.Rate[11, 1]);
                // Words 37 to 42 hold column 2 two rows per word: Rate[0,2] with Rate[1,2], up to
                // Rate[10,2] with Rate[11,2]. Twelve values therefore fit in six words.
                uiR[37] = BaseData.BaseData.TwoIntToShort(clsPD194EZ9HY.Rate[0, 2], clsPD194EZ9HY.Rate[1, 2]);
                uiR[38] = BaseData.BaseData.TwoIntToShort(clsPD194EZ9HY.Rate[2, 2], clsPD194EZ9HY.Rate[3, 2]);
                uiR[39] = BaseData.BaseData.TwoIntToShort(clsPD194EZ9HY.Rate[4, 2], clsPD194EZ9HY.Rate[5, 2]);
                uiR[40] = BaseData.BaseData.TwoIntToShort(clsPD194EZ9HY.Rate[6, 2], clsPD194EZ9HY.Rate[7, 2]);
                uiR[41] = BaseData.BaseData.TwoIntToShort(clsPD194EZ9HY.Rate[8, 2], clsPD194EZ9HY.Rate[9, 2]);
                uiR[42] = BaseData.BaseData.TwoIntToShort(clsPD194EZ9HY.Rate[10, 2], clsPD194EZ9HY.Rate[11, 2]);
                //复制时间
                uiR[43] = BaseData.BaseData.TwoIntToShort(clsPD194EZ9HY.Copy[0], clsPD194EZ9HY.Copy[1]);

                // Function code "16" sends the whole block starting at "00". Every field listed
                // above is written from the object as it stands, so any field not loaded
                // beforehand is sent with whatever value the object currently holds.
                return SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "16", "00", null, ref uiR, ref strMsg);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        //系统设置
        public static bool SetSystemSetting(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsPD194EZ9HY9FY clsPD194EZ9HY, ref string strMsg)
        {
            try
            {
                // Only one word is written here, the password Code, which is also word 0 of
                // SetSetting's block.
                short[] uiR = new short[1];
                //密码
                uiR[0] = (short)clsPD194EZ9HY.Code;
                // Start address "00" with a single word overwrites only the first word of the
                // range that SetSetting covers.
                return SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "16", "00", null, ref uiR, ref strMsg);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        //客户设置
        public static bool SetSignalInputSetting(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsPD194EZ9HY9FY clsPD194EZ9HY, ref string strMsg)
        {
            try
            {
                // Four words carry the same values as words 5 to 8 of SetSetting's block. That is
                // why the start address below is "05".
                short[] uiR = new short[4];
                // ConnectionMode goes in the high byte and U_Two in the low byte. For example, 2
                // and 1 give 0x0201. I_Two then takes the high byte of the next word.
                uiR[0] = (short)(clsPD194EZ9HY.ConnectionMode << 8);
                uiR[0] += (short)clsPD194EZ9HY.U_Two;
                uiR[1] = (short)(clsPD194EZ9HY.I_Two << 8);
                uiR[2] = (short)clsPD194EZ9HY.PT;
                uiR[3] = (short)clsPD194EZ9HY.CT;

                // Start "05" matches the index of these four words inside SetSetting's 44-word
                // block.
                return SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "16", "05", null, ref uiR, ref strMsg);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        //客户设置
        public static bool SetCommParameter(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsPD194EZ9HY9FY clsPD194EZ9HY, ref string strMsg)
        {
            try
            {
                // Two words carry the three RS485 bytes, packed as in words 1 and 2 of SetSetting.
                short[] uiR = new short[2];
                //rs485波特率低位 校验高位 //rs485 stopbits bit8校验位//rs485device address
                uiR[0] = (short)(clsPD194EZ9HY.RS485[0] << 8);
                // The high byte holds RS485[0] and the low byte RS485[1]. The low byte of the
                // second word is left 0.
                uiR[0] += (short)clsPD194EZ9HY.RS485[1];
                uiR[1] = (short)(clsPD194EZ9HY.RS485[2] << 8);

                // Start "01" places these words at indexes 1 and 2 of the block that SetSetting
                // writes in full.
                return SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "16", "01", null, ref uiR, ref strMsg);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        //设置DO从参数
        public static bool SetDO(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsPD194EZ9HY9FY clsPD194EZ9HY, ref string strMsg)
        {
            try
            {
                short[] uiR = new short[6];
                // DO is sent row-major, DO[0,0] first and DO[2,1] last, the order in which GetDO
                // reads it back.
                uiR[0] = (short)clsPD194EZ9HY.DO[0, 0];
                uiR[1] = (short)clsPD194EZ9HY.DO[0, 1];
                uiR[2] = (short)clsPD194EZ9HY.DO[1, 0];
                uiR[3] = (short)clsPD194EZ9HY.DO[1, 1];
                uiR[4] = (short)clsPD194EZ9HY.DO[2, 0];
                uiR[5] = (short)clsPD194EZ9HY.DO[2, 1];

                // Read as hex, "0B" is 11, the index of DO[0,0] in SetSetting's block.
                return SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "16", "0B", null, ref uiR, ref strMsg);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        //设置AO参数
        public static bool SetAO(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsPD194EZ9HY9FY clsPD194EZ9HY, ref string strMsg)
        {
            try
            {
                short[] uiR = new short[2];

                // Each AO value is cast to short, so only its low 16 bits are sent.
                uiR[0] = (short)clsPD194EZ9HY.AO[0];
                uiR[1] = (short)clsPD194EZ9HY.AO[1];
                // "13" read as hex is 19, the index SetSetting uses for AO[0].
                return SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "16", "13", null, ref uiR, ref strMsg);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        //设置费率参数
        public static bool SetRate(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsPD194EZ9HY9FY clsPD194EZ9HY, ref string strMsg)
        {
            try
            {
                // 18 words form the Rate part of SetSetting's block: 12 words for columns 0 and 1,
                // then 6 words for column 2.
                short[] uiR = new short[18];

                // Word i combines Rate[i,0] and Rate[i,1] for row i. The packing order is set by
                // BaseData.TwoIntToShort.
                uiR[0] = BaseData.BaseData.TwoIntToShort(clsPD194EZ9HY.Rate[0, 0], clsPD194EZ9HY.Rate[0, 1]);
                uiR[1] = BaseData.BaseData.TwoIntToShort(clsPD194EZ9HY.Rate[1, 0], clsPD194EZ9HY.Rate[1, 1]);
                uiR[2] = BaseData.BaseData.TwoIntToShort(clsPD194EZ9HY.Rate[2, 0], clsPD194EZ9HY.Rate[2, 1]);
                uiR[3] = BaseData.BaseData.TwoIntToShort(clsPD194EZ9HY.Rate[3, 0], clsPD194EZ9HY.Rate[3, 1]);
                uiR[4] = BaseData.BaseData.TwoIntToShort(clsPD194EZ9HY.Rate[4, 0], clsPD194EZ9HY.Rate[4, 1]);
                uiR[5] = BaseData.BaseData.TwoIntToShort(clsPD194EZ9HY.Rate[5, 0], clsPD194EZ9HY.Rate[5, 1]);
                uiR[6] = BaseData.BaseData.TwoIntToShort(clsPD194EZ9HY.Rate[6, 0], clsPD194EZ9HY.Rate[6, 1]);
                uiR[7] = BaseData.BaseData.TwoIntToShort(clsPD194EZ9HY.Rate[7, 0], clsPD194EZ9HY.Rate[7, 1]);
                uiR[8] = BaseData.BaseData.TwoIntToShort(clsPD194EZ9HY.Rate[8, 0], clsPD194EZ9HY.Rate[8, 1]);
                uiR[9] = BaseData.BaseData.TwoIntToShort(clsPD194EZ9HY.Rate[9, 0], clsPD194EZ9HY.Rate[9, 1]);
                uiR[10] = BaseData.BaseData.TwoIntToShort(clsPD194EZ9HY.Rate[10, 0], clsPD194EZ9HY.Rate[10, 1]);
                uiR[11] = BaseData.BaseData.TwoIntToShort(clsPD194EZ9HY.Rate[11, 0], clsPD194EZ9HY.Rate[11, 1]);
                // From word 12 on, column 2 is packed two rows per word, so Rate[0,2] and
                // Rate[1,2] share word 12 and Rate[10,2] and Rate[11,2] share word 17.
                uiR[12] = BaseData.BaseData.TwoIntToShort(clsPD194EZ9HY.Rate[0, 2], clsPD194EZ9HY.Rate[1, 2]);
                uiR[13] = BaseData.BaseData.TwoIntToShort(clsPD194EZ9HY.Rate[2, 2], clsPD194EZ9HY.Rate[3, 2]);
                uiR[14] = BaseData.BaseData.TwoIntToShort(clsPD194EZ9HY.Rate[4, 2], clsPD194EZ9HY.Rate[5, 2]);
                uiR[15] = BaseData.BaseData.TwoIntToShort(clsPD194EZ9HY.Rate[6, 2], clsPD194EZ9HY.Rate[7, 2]);
                uiR[16] = BaseData.BaseData.TwoIntToShort(clsPD194EZ9HY.Rate[8, 2], clsPD194EZ9HY.Rate[9, 2]);
                uiR[17] = BaseData.BaseData.TwoIntToShort(clsPD194EZ9HY.Rate[10, 2], clsPD194EZ9HY.Rate[11, 2]);

                // "19" read as hex is 25, the index SetSetting uses for the first Rate word.
                // Together the two methods put the same 18 words in the same place.
                return SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "16", "19", null, ref uiR, ref strMsg);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        //客户设置
        public static bool SetCopy(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsPD194EZ9HY9FY clsPD194EZ9HY, ref string strMsg)
        {
            try
            {
                short[] uiR = new short[1];

                // Both Copy values are packed into one word. This matches word 43 of SetSetting,
                // and start "2B" is 43 in hex.
                uiR[0] = BaseData.BaseData.TwoIntToShort(clsPD194EZ9HY.Copy[0], clsPD194EZ9HY.Copy[1]);

                return SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "16", "2B", null, ref uiR, ref strMsg);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        //设置DO关闭
        public static bool SetDOClose(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, int iChannel, ref string strMsg)
        {
            // bResult is only set by the coil write. A failed open returns false without going
            // through it.
            bool bResult = false;
            try
            {
                if (string.IsNullOrEmpty(strIP))
                {
                    // The serial link is locked for the whole open, write and close sequence, as
                    // in the status readers.
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // iChannel is 1-based: channel 1 is written to coil address "0" and
                            // channel 4 to "3". This method always sends the value true.
                            bResult = GlobalClass.mdbs.SendFc05(strDeviceAddress, (iChannel - 1).ToString(), true);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            // A failed close returns false even if the coil write succeeded.
                            if (!GlobalClass.mdbs.Close())
                            {
                                return false;
                            }
                            else
                            {
                                return bResult;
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
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            //modAddr 1byte; func 1byte; start 2byte; count 2byte; total 6byte;
                            bResult = GlobalClass.mdbsTcpIP.SendFc05(strDeviceAddress, (iChannel - 1).ToString(), true);
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            if (!GlobalClass.mdbsTcpIP.Close())
                            {
                                return false;
                            }
                            else
                            {
                                return bResult;
                            }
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
                throw ex;
            }
        }
        //设置DO开启
        public static bool SetDOOpen(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, int iChannel, ref string strMsg)
        {
            bool bResult = false;
            try
            {
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // SetDOOpen is identical to SetDOClose except that it sends false
                            // instead of true.
                            bResult = GlobalClass.mdbs.SendFc05(strDeviceAddress, (iChannel - 1).ToString(), false);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (!GlobalClass.mdbs.Close())
                            {
                                return false;
                            }
                            else
                            {
                                return bResult;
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
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            //modAddr 1byte; func 1byte; start 2byte; count 2byte; total 6byte;
                            bResult = GlobalClass.mdbsTcpIP.SendFc05(strDeviceAddress, (iChannel - 1).ToString(), false);
                            // strMsg is taken from the TCP object's status right after the write
                            // and before the close.
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            if (!GlobalClass.mdbsTcpIP.Close())
                            {
                                return false;
                            }
                            else
                            {
                                return bResult;
                            }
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
                throw ex;
            }
        }

        //@进入校准
        public static bool SetEnterCalibration(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            bool bResult = false;
            try
            {
                // The calibration frame is 14 bytes. Bytes 0 to 11 are set below, and bytes 12 and
                // 13 are left at 0 for SendCalibration to receive as they are.
                byte[] arrOut = new byte[14];
                string strTemp = "";

                // Convert.ToByte("00") parses the text as decimal, giving 0. Later bytes are
                // parsed from hex text with Convert.ToInt16(strTemp, 16) and narrowed to byte.
                arrOut[0] = Convert.ToByte("00");
                strTemp = "0E";
                arrOut[1] = (byte)Convert.ToInt16(strTemp, 16);
                strTemp = "AA";
                // Byte 2 is 0xAA in this method. The calibration methods differ only in bytes 2
                // and 3: here 0xAA with 0x00, in SetExitCalibration 0x55 with 0x00, and in the A0
                // group 0xA0 with a step number.
                arrOut[2] = (byte)Convert.ToInt16(strTemp, 16);
                strTemp = "00";
                arrOut[3] = (byte)Convert.ToInt16(strTemp, 16);
                // Bytes 4 to 11 are all 0x55. The same strTemp is reused for eight assignments, so
                // changing it once changes every one of them.
                strTemp = "55";
                arrOut[4] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[5] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[6] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[7] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[8] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[9] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[10] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[11] = (byte)Convert.ToInt16(strTemp, 16);
                //串口操作
                if (string.IsNullOrEmpty(strIP))
                {
                    // The same lock, open, send and close pattern as the coil writers is used
                    // here. The frame is passed whole to SendCalibration on the chosen link.
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            bResult = GlobalClass.mdbs.SendCalibration(arrOut);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            // A failed close turns the result into false even if the frame was
                            // sent successfully.
                            if (!GlobalClass.mdbs.Close())
                            {
                                return false;
                            }
                            else
                            {
                                return bResult;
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
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            //modAddr 1byte; func 1byte; start 2byte; count 2byte; total 6byte;
                            bResult = GlobalClass.mdbsTcpIP.SendCalibration(arrOut);
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            if (!GlobalClass.mdbsTcpIP.Close())
                            {
                                return false;
                            }
                            else
                            {
                                return bResult;
                            }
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
                throw ex;
            }
        }
        //@退出校准
        public static bool SetExitCalibration(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            bool bResult = false;
            try
            {
                byte[] arrOut = new byte[14];
                string strTemp = "";

                arrOut[0] = Convert.ToByte("00");
                strTemp = "0E";
                arrOut[1] = (byte)Convert.ToInt16(strTemp, 16);
                strTemp = "55";
                // The only byte that differs from SetEnterCalibration is byte 2, which is 0x55
                // here instead of 0xAA.
                arrOut[2] = (byte)Convert.ToInt16(strTemp, 16);
                strTemp = "00";
                arrOut[3] = (byte)Convert.ToInt16(strTemp, 16);
                strTemp = "55";
                arrOut[4] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[5] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[6] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[7] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[8] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[9] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[10] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[11] = (byte)Convert.ToInt16(strTemp, 16);

                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            bResult = GlobalClass.mdbs.SendCalibration(arrOut);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (!GlobalClass.mdbs.Close())
                            {
                                return false;
                            }
                            else
                            {
                                return bResult;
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
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            //modAddr 1byte; func 1byte; start 2byte; count 2byte; total 6byte;
                            bResult = GlobalClass.mdbsTcpIP.SendCalibration(arrOut);
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            if (!GlobalClass.mdbsTcpIP.Close())
                            {
                                return false;
                            }
                            else
                            {
                                return bResult;
                            }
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
                throw ex;
            }
        }
        //@U/I零点校准
        public static bool SetUIZeroCalibration(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            bool bResult = false;
            try
            {
                byte[] arrOut = new byte[14];
                string strTemp = "";

                arrOut[0] = Convert.ToByte("00");
                strTemp = "0E";
                arrOut[1] = (byte)Convert.ToInt16(strTemp, 16);
                strTemp = "A0";
                // Byte 2 is 0xA0, and byte 3 picks the step within that group. In this method byte
                // 3 is 0x00. SetUIFullCalibration, SetPSCalibration, SetQCalibration,
                // SetPhasicCalibration and SetSaveCalibration use 0x01 to 0x05.
                arrOut[2] = (byte)Convert.ToInt16(strTemp, 16);
                strTemp = "00";
                arrOut[3] = (byte)Convert.ToInt16(strTemp, 16);
                strTemp = "55";
                arrOut[4] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[5] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[6] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[7] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[8] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[9] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[10] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[11] = (byte)Convert.ToInt16(strTemp, 16);

                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            bResult = GlobalClass.mdbs.SendCalibration(arrOut);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (!GlobalClass.mdbs.Close())
                            {
                                return false;
                            }
                            else
                            {
                                return bResult;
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
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            //modAddr 1byte; func 1byte; start 2byte; count 2byte; total 6byte;
                            bResult = GlobalClass.mdbsTcpIP.SendCalibration(arrOut);
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            if (!GlobalClass.mdbsTcpIP.Close())
                            {
                                return false;
                            }
                            else
                            {
                                return bResult;
                            }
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
                throw ex;
            }
        }
        //@U/I满度校准
        public static bool SetUIFullCalibration(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            bool bResult = false;
            try
            {
                byte[] arrOut = new byte[14];
                string strTemp = "";

                arrOut[0] = Convert.ToByte("00");
                strTemp = "0E";
                arrOut[1] = (byte)Convert.ToInt16(strTemp, 16);
                strTemp = "A0";
                arrOut[2] = (byte)Convert.ToInt16(strTemp, 16);
                strTemp = "01";
                // Byte 3 is 0x01. The frame is otherwise the same as in SetUIZeroCalibration.
                arrOut[3] = (byte)Convert.ToInt16(strTemp, 16);
                strTemp = "55";
                arrOut[4] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[5] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[6] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[7] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[8] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[9] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[10] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[11] = (byte)Convert.ToInt16(strTemp, 16);
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            bResult = GlobalClass.mdbs.SendCalibration(arrOut);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (!GlobalClass.mdbs.Close())
                            {
                                return false;
                            }
                            else
                            {
                                return bResult;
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
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            //modAddr 1byte; func 1byte; start 2byte; count 2byte; total 6byte;
                            bResult = GlobalClass.mdbsTcpIP.SendCalibration(arrOut);
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            if (!GlobalClass.mdbsTcpIP.Close())
                            {
                                return false;
                            }
                            else
                            {
                                return bResult;
                            }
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
                throw ex;
            }
        }
        //@P/S校准
        public static bool SetPSCalibration(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            bool bResult = false;
            try
            {
                byte[] arrOut = new byte[14];
                string strTemp = "";

                arrOut[0] = Convert.ToByte("00");
                strTemp = "0E";
                arrOut[1] = (byte)Convert.ToInt16(strTemp, 16);
                strTemp = "A0";
                arrOut[2] = (byte)Convert.ToInt16(strTemp, 16);
                strTemp = "02";
                // Byte 3 is 0x02 within the 0xA0 group.
                arrOut[3] = (byte)Convert.ToInt16(strTemp, 16);
                strTemp = "55";
                arrOut[4] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[5] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[6] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[7] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[8] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[9] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[10] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[11] = (byte)Convert.ToInt16(strTemp, 16);
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            bResult = GlobalClass.mdbs.SendCalibration(arrOut);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (!GlobalClass.mdbs.Close())
                            {
                                return false;
                            }
                            else
                            {
                                return bResult;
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
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            //modAddr 1byte; func 1byte; start 2byte; count 2byte; total 6byte;
                            bResult = GlobalClass.mdbsTcpIP.SendCalibration(arrOut);
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            if (!GlobalClass.mdbsTcpIP.Close())
                            {
                                return false;
                            }
                            else
                            {
                                return bResult;
                            }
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
                throw ex;
            }
        }
        //@Q校准
        public static bool SetQCalibration(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            bool bResult = false;
            try
            {
                byte[] arrOut = new byte[14];
                string strTemp = "";

                arrOut[0] = Convert.ToByte("00");
                strTemp = "0E";
                arrOut[1] = (byte)Convert.ToInt16(strTemp, 16);
                strTemp = "A0";
                arrOut[2] = (byte)Convert.ToInt16(strTemp, 16);
                strTemp = "03";
                // Byte 3 is 0x03 within the 0xA0 group.
                arrOut[3] = (byte)Convert.ToInt16(strTemp, 16);
                strTemp = "55";
                arrOut[4] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[5] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[6] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[7] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[8] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[9] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[10] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[11] = (byte)Convert.ToInt16(strTemp, 16);
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            bResult = GlobalClass.mdbs.SendCalibration(arrOut);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (!GlobalClass.mdbs.Close())
                            {
                                return false;
                            }
                            else
                            {
                                return bResult;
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
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            //modAddr 1byte; func 1byte; start 2byte; count 2byte; total 6byte;
                            bResult = GlobalClass.mdbsTcpIP.SendCalibration(arrOut);
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            if (!GlobalClass.mdbsTcpIP.Close())
                            {
                                return false;
                            }
                            else
                            {
                                return bResult;
                            }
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
                throw ex;
            }
        }
        //@相角校准
        public static bool SetPhasicCalibration(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            bool bResult = false;
            try
            {
                byte[] arrOut = new byte[14];
                string strTemp = "";

                arrOut[0] = Convert.ToByte("00");
                strTemp = "0E";
                arrOut[1] = (byte)Convert.ToInt16(strTemp, 16);
                strTemp = "A0";
                arrOut[2] = (byte)Convert.ToInt16(strTemp, 16);
                strTemp = "04";
                // Byte 3 is 0x04 within the 0xA0 group.
                arrOut[3] = (byte)Convert.ToInt16(strTemp, 16);
                strTemp = "55";
                arrOut[4] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[5] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[6] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[7] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[8] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[9] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[10] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[11] = (byte)Convert.ToInt16(strTemp, 16);
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            bResult = GlobalClass.mdbs.SendCalibration(arrOut);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (!GlobalClass.mdbs.Close())
                            {
                                return false;
                            }
                            else
                            {
                                return bResult;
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
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            //modAddr 1byte; func 1byte; start 2byte; count 2byte; total 6byte;
                            bResult = GlobalClass.mdbsTcpIP.SendCalibration(arrOut);
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            if (!GlobalClass.mdbsTcpIP.Close())
                            {
                                return false;
                            }
                            else
                            {
                                return bResult;
                            }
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
                throw ex;
            }
        }
        //@保存
        public static bool SetSaveCalibration(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            bool bResult = false;
            try
            {
                byte[] arrOut = new byte[14];
                string strTemp = "";

                arrOut[0] = Convert.ToByte("00");
                strTemp = "0E";
                arrOut[1] = (byte)Convert.ToInt16(strTemp, 16);
                strTemp = "A0";
                arrOut[2] = (byte)Convert.ToInt16(strTemp, 16);
                strTemp = "05";
                // Byte 3 is 0x05, the last step number in the 0xA0 group used by this class.
                arrOut[3] = (byte)Convert.ToInt16(strTemp, 16);
                strTemp = "55";
                arrOut[4] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[5] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[6] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[7] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[8] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[9] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[10] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[11] = (byte)Convert.ToInt16(strTemp, 16);
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            bResult = GlobalClass.mdbs.SendCalibration(arrOut);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (!GlobalClass.mdbs.Close())
                            {
                                return false;
                            }
                            else
                            {
                                return bResult;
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
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            //modAddr 1byte; func 1byte; start 2byte; count 2byte; total 6byte;
                            bResult = GlobalClass.mdbsTcpIP.SendCalibration(arrOut);
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            if (!GlobalClass.mdbsTcpIP.Close())
                            {
                                return false;
                            }
                            else
                            {
                                return bResult;
                            }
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
                throw ex;
            }
        }
        /// <summary>
        /// 获取输出1 4mA 20mA的PWM值
        /// </summary>
        /// <param name="portName"></param>
        /// <param name="baudRate"></param>
        /// <param name="databits"></param>
        /// <param name="parity"></param>
        /// <param name="stopBits"></param>
        /// <param name="iWriteTimeOut"></param>
        /// <param name="iReadTimeOut"></param>
        /// <param name="strDeviceAddress"></param>
        /// <param name="clsPD194EZ9HY"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetPMW_1(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsPD194EZ9HY9FY clsPD194EZ9HY, ref string strMsg)
        {
            bool bResult = false;
            try
            {
                // Two unsigned words are read directly from start address "39". Unlike the
                // GETorSET-based getters, the request goes straight to the locked link object.
                UInt16[] uiR = new UInt16[2];
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))//串口打开成功
                        {
                            // The request uses function code 03 with a count of 2. The reply words
                            // land in uiR and are only copied out after the lock is released.
                            if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "39", 2, ref uiR))
                            {
                                bResult = true;
                            }
                            else
                            {
                                // strMsg is set only when the read or the open fails. After a
                                // success it keeps whatever text the caller passed in.
                                strMsg = GlobalClass.mdbs.modbusStatus;
                            }
                            // The result of Close is ignored here, so, unlike the coil and
                            // calibration methods, a failed close does not change the returned
                            // flag.
                            GlobalClass.mdbs.Close();
                        }
                        else
                        {
                            strMsg = GlobalClass.mdbs.modbusStatus;
                        }
                    }
                }
                else
                {
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            if (GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "39", 2, ref uiR))
                            {
                                bResult = true;
                            }
                            else
                            {
                                strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            }
                            GlobalClass.mdbsTcpIP.Close();
                        }
                        else
                        {
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                        }
                    }
                }
                // The fields are updated outside the lock and only on success. uiR[0] becomes the
                // 4 mA value and uiR[1] the 20 mA value.
                if (bResult)
                {
                    //assign values to field in respo
                    clsPD194EZ9HY.PWM_1_4 = (uiR[0]);
                    clsPD194EZ9HY.PWM_1_20 = (uiR[1]);
                }
                return bResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// This method is the same as GetPMW_1 with start address "3C", and it fills PWM_2_4 and
        /// PWM_2_20. The four PWM getters use start addresses 3 apart (39, 3C, 3F, 42) and read 2
        /// words each.
        /// </summary>
        public static bool GetPMW_2(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsPD194EZ9HY9FY clsPD194EZ9HY, ref string strMsg)
        {
            bool bResult = false;
            try
            {
                UInt16[] uiR = new UInt16[2];
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))//串口打开成功
                        {
                            // Reading 2 words from "3C" puts the 4 mA word first and the 20 mA
                            // word second.
                            if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "3C", 2, ref uiR))
                            {
                                bResult = true;
                            }
                            else
                            {
                                strMsg = GlobalClass.mdbs.modbusStatus;
                            }
                            GlobalClass.mdbs.Close();
                        }
                        else
                        {
                            strMsg = GlobalClass.mdbs.modbusStatus;
                        }
                    }
                }
                else
                {
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            if (GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "3C", 2, ref uiR))
                            {
                                bResult = true;
                            }
                            else
                            {
                                strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            }
                            GlobalClass.mdbsTcpIP.Close();
                        }
                        else
                        {
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                        }
                    }
                }
                if (bResult)
                {
                    //assign values to field in respo
                    clsPD194EZ9HY.PWM_2_4 = (uiR[0]);
                    clsPD194EZ9HY.PWM_2_20 = (uiR[1]);
                }
                return bResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// This method is the same as GetPMW_1 with start address "3F", and it fills PWM_3_4 and
        /// PWM_3_20.
        /// </summary>
        public static bool GetPMW_3(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsPD194EZ9HY9FY clsPD194EZ9HY, ref string strMsg)
        {
            bool bResult = false;
            try
            {
                UInt16[] uiR = new UInt16[2];
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))//串口打开成功
                        {
                            if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "3F", 2, ref uiR))
                            {
                                bResult = true;
                            }
                            else
                            {
                                strMsg = GlobalClass.mdbs.modbusStatus;
                            }
                            GlobalClass.mdbs.Close();
                        }
                        else
                        {
                            strMsg = GlobalClass.mdbs.modbusStatus;
                        }
                    }
                }
                else
                {
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            if (GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "3F", 2, ref uiR))
                            {
                                bResult = true;
                            }
                            else
                            {
                                strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            }
                            GlobalClass.mdbsTcpIP.Close();
                        }
                        else
                        {
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                        }
                    }
                }
                if (bResult)
                {
                    //assign values to field in respo
                    clsPD194EZ9HY.PWM_3_4 = (uiR[0]);
                    clsPD194EZ9HY.PWM_3_20 = (uiR[1]);
                }
                return bResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// This method is the same as GetPMW_1 with start address "42", and it fills PWM_4_4 and
        /// PWM_4_20.
        /// </summary>
        public static bool GetPMW_4(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsPD194EZ9HY9FY clsPD194EZ9HY, ref string strMsg)
        {
            bool bResult = false;
            try
            {
                UInt16[] uiR = new UInt16[2];
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))//串口打开成功
                        {
                            if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "42", 2, ref uiR))
                            {
                                bResult = true;
                            }
                            else
                            {
                                strMsg = GlobalClass.mdbs.modbusStatus;
                            }
                            GlobalClass.mdbs.Close();
                        }
                        else
                        {
                            strMsg = GlobalClass.mdbs.modbusStatus;
                        }
                    }
                }
                else
                {
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            if (GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "42", 2, ref uiR))
                            {
                                bResult = true;
                            }
                            else
                            {
                                strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            }
                            GlobalClass.mdbsTcpIP.Close();
                        }
                        else
                        {
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                        }
                    }
                }
                if (bResult)
                {
                    //assign values to field in respo
                    clsPD194EZ9HY.PWM_4_4 = (uiR[0]);
                    clsPD194EZ9HY.PWM_4_20 = (uiR[1]);
                }
                return bResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 设置输出模拟校准
        /// </summary>
        /// <param name="portName"></param>
        /// <param name="baudRate"></param>
        /// <param name="databits"></param>
        /// <param name="parity"></param>
        /// <param name="stopBits"></param>
        /// <param name="iWriteTimeOut"></param>
        /// <param name="iReadTimeOut"></param>
        /// <param name="strDeviceAddress"></param>
        /// <param name="strChannel"></param>
        /// <param name="iPWMvalue"></param>
        /// <param name="iModulus"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetAOCalibration(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, string strChannel, int iPWMvalue, int iModulus, ref string strMsg)
        {
            bool bResult = false;

            try
            {
                // The AO calibration frame is 14 bytes like the other calibration frames. It
                // carries a channel, a mode byte and a 16-bit PWM value, and bytes 12 and 13 stay
                // 0.
                byte[] arrOut = new byte[14];
                string strTemp = "";

                arrOut[0] = Convert.ToByte("00");
                strTemp = "0E";
                arrOut[1] = (byte)Convert.ToInt16(strTemp, 16);
                strTemp = "A1";
                arrOut[2] = (byte)Convert.ToInt16(strTemp, 16);
                // strChannel is parsed as decimal and narrowed to byte, so "2" gives 2. Text that
                // is not a number throws FormatException, which is rethrown to the caller.
                arrOut[3] = (byte)Convert.ToInt16(strChannel);
                strTemp = "00";
                arrOut[4] = (byte)Convert.ToInt16(strTemp, 16);
                // iModulus 0 sets byte 5 to 0x01 and iModulus 1 sets it to 0x03. Any other value
                // matches no case, so byte 5 stays 0 and the frame is still sent.
                switch (iModulus)
                {
                    case 0:
                        strTemp = "01";
                        arrOut[5] = (byte)Convert.ToInt16(strTemp, 16);
                        break;
                    case 1:
                        strTemp = "03";
                        arrOut[5] = (byte)Convert.ToInt16(strTemp, 16);
                        break;
                }
                // The PWM value is split high byte first. For example, 3000 (0x0BB8) gives byte 6
                // = 0x0B and byte 7 = 0xB8. Bits above the lowest 16 are dropped by the byte
                // casts.
                arrOut[6] = (byte)((int)iPWMvalue >> 8);
                arrOut[7] = (byte)((int)iPWMvalue);
                strTemp = "55";
                // Only bytes 8 to 11 are filled with 0x55 here, because bytes 4 to 7 carry the
                // mode and the PWM value.
                arrOut[8] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[9] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[10] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[11] = (byte)Convert.ToInt16(strTemp, 16);

                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // The frame is sent with the same lock, open, send and close pattern
                            // as the other calibration commands. A failed close makes the result
                            // false.
                            bResult = GlobalClass.mdbs.SendCalibration(arrOut);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (!GlobalClass.mdbs.Close())
                            {
                                return false;
                            }
                            else
                            {
                                return bResult;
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
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            //modAddr 1byte; func 1byte; start 2byte; count 2byte; total 6byte;
                            bResult = GlobalClass.mdbsTcpIP.SendCalibration(arrOut);
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            if (!GlobalClass.mdbsTcpIP.Close())
                            {
                                return false;
                            }
                            else
                            {
                                return bResult;
                            }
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
                throw ex;
            }
        }

        /// <summary>
        /// 设置输出模拟参数保存
        /// </summary>
        /// <param name="portName"></param>
        /// <param name="baudRate"></param>
        /// <param name="databits"></param>
        /// <param name="parity"></param>
        /// <param name="stopBits"></param>
        /// <param name="iWriteTimeOut"></param>
        /// <param name="iReadTimeOut"></param>
        /// <param name="strDeviceAddress"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetAOSaveCalibration(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            bool bResult = false;

            try
            {
                byte[] arrOut = new byte[14];
                string strTemp = "";

                arrOut[0] = Convert.ToByte("00");
                strTemp = "0E";
                arrOut[1] = (byte)Convert.ToInt16(strTemp, 16);
                strTemp = "A1";
                arrOut[2] = (byte)Convert.ToInt16(strTemp, 16);
                // Byte 2 is 0xA1, the same group byte as SetAOCalibration, and byte 3 is 0x0F
                // where that method puts the channel number. Bytes 4 to 11 are then all 0x55.
                strTemp = "0F";
                arrOut[3] = (byte)Convert.ToInt16(strTemp, 16);
                strTemp = "55";
                arrOut[4] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[5] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[6] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[7] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[8] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[9] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[10] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[11] = (byte)Convert.ToInt16(strTemp, 16);
                //串口操作
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // The save frame goes through SendCalibration exactly like the
                            // calibration steps.
                            bResult = GlobalClass.mdbs.SendCalibration(arrOut);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (!GlobalClass.mdbs.Close())
                            {
                                return false;
                            }
                            else
                            {
                                return bResult;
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
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            //modAddr 1byte; func 1byte; start 2byte; count 2byte; total 6byte;
                            bResult = GlobalClass.mdbsTcpIP.SendCalibration(arrOut);
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            if (!GlobalClass.mdbsTcpIP.Close())
                            {
                                return false;
                            }
                            else
                            {
                                return bResult;
                            }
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
                throw ex;
            }
        }

        /// <summary>
        /// 设置复位
        /// </summary>
        /// <param name="portName"></param>
        /// <param name="baudRate"></param>
        /// <param name="databits"></param>
        /// <param name="parity"></param>
        /// <param name="stopBits"></param>
        /// <param name="iWriteTimeOut"></param>
        /// <param name="iReadTimeOut"></param>
        /// <param name="strDeviceAddress"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetReset(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            bool bResult = false;

            try
            {
                byte[] arrOut = new byte[14];
                string strTemp = "";

                arrOut[0] = Convert.ToByte("00");
                strTemp = "0E";
                arrOut[1] = (byte)Convert.ToInt16(strTemp, 16);
                strTemp = "A5";
                // Byte 2 is 0xA5 and byte 3 is 0x0F. Bytes 4 to 11 are 0x55, as in the other fixed
                // frames.
                arrOut[2] = (byte)Convert.ToInt16(strTemp, 16);
                strTemp = "0F";
                arrOut[3] = (byte)Convert.ToInt16(strTemp, 16);
                strTemp = "55";
                arrOut[4] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[5] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[6] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[7] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[8] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[9] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[10] = (byte)Convert.ToInt16(strTemp, 16);
                arrOut[11] = (byte)Convert.ToInt16(strTemp, 16);
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // The reset frame uses the same serial path as every other calibration
                            // command, and strMsg takes the port's status before the close.
                            bResult = GlobalClass.mdbs.SendCalibration(arrOut);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (!GlobalClass.mdbs.Close())
                            {
                                return false;
                            }
                            else
                            {
                                return bResult;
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
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            //modAddr 1byte; func 1byte; start 2byte; count 2byte; total 6byte;
                            bResult = GlobalClass.mdbsTcpIP.SendCalibration(arrOut);
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            if (!GlobalClass.mdbsTcpIP.Close())
                            {
                                return false;
                            }
                            else
                            {
                                return bResult;
                            }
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
                // As in every method here, exceptions reach the caller after the lock has been
                // released.
                throw ex;
            }
        }
    }
}
