/*
 * Reads and writes a meter's register blocks, copying values into or out of a ClsTorterix610
 * instance, which is the only place results are kept. Every public method is static. Each takes
 * TCP settings (strIP, iPort), serial settings, a device address and the target instance, and
 * reports text through strMsg. Block reads pass "03" to SharingFunction.GETorSET with a start
 * string and a buffer sized to the block, then decode fixed offsets with fixed scale factors;
 * every Set method but SetSDLBEnable packs a buffer in a Get method's layout and passes "16" with
 * that same start. Record readers pass "20" with a caller-built iArrReadNo and fill the row named
 * by iArrReadNo[0, 1]. GetHistoryRecord, GetGZLB and GetSDLB scale by U_One, U_Two, I_One and
 * I_Two, so GetSignalInput should run first, and GetHistoryRecord also needs GetHistoryRecordPara;
 * GetDOStatus and GetDIStatus drive GlobalClass.mdbs or mdbsTcpIP directly under a lock.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using BaseData;
using MeterDataStructure;

namespace MeterRW
{
    /// <summary>
    /// The class keeps no fields of its own, so every decoded value lands in the ClsTorterix610
    /// argument. Apart from the locks in GetDOStatus and GetDIStatus, it takes no lock around
    /// writes to that instance, so two threads filling the same instance can interleave field
    /// writes.
    /// </summary>
    public class Torterix610
    {
        /// <summary>
        /// 读取首页数据(测量值)
        /// </summary>
        /// <param name="strIP">需要</param>
        /// <param name="iPort">需要</param>
        /// <param name="portName"></param>
        /// <param name="baudRate"></param>
        /// <param name="databits"></param>
        /// <param name="parity"></param>
        /// <param name="stopBits"></param>
        /// <param name="iWriteTimeOut"></param>
        /// <param name="iReadTimeOut"></param>
        /// <param name="strDeviceAddress">需要</param>
        /// <param name="clsTorterix610"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetFirstValue(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix610 clsTorterix610,
            ref string strMsg)
        {
            // One request fills 148 bytes, which are decoded as 37 consecutive four-byte values
            // through ByteToFloatInverse at offsets that are multiples of 4. The last value ends
            // exactly at byte 147. On failure every field this method sets is zeroed, so a caller
            // showing these fields sees zeros instead of the previous poll.
            try
            {
                // No count is passed to GETorSET, so this buffer's length is the only size
                // information the call gets; changing 148 changes how much is requested and where
                // the decode below can reach.
                byte[] bArrRtn = new byte[148];
                // The null argument is the slot the record readers fill with iArrReadNo; block
                // reads leave it empty. strMsg is passed by ref, so whatever text GETorSET writes
                // there reaches the caller on both success and failure.
                if (SharingFunction.GETorSET(strIP, iPort,
                    portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "03", "6", null, ref bArrRtn, ref strMsg))
                {
                    // U1 is stored row-major from the start of the buffer: U1[r, c] comes from
                    // byte 4 * (3 * r + c). For example, U1[1, 2] reads bytes 20 to 23.
                    clsTorterix610.U1[0, 0] = BaseData.BaseData.ByteToFloatInverse(bArrRtn, 4 * 0);
                    clsTorterix610.U1[0, 1] = BaseData.BaseData.ByteToFloatInverse(bArrRtn, 4 * 1);
                    clsTorterix610.U1[0, 2] = BaseData.BaseData.ByteToFloatInverse(bArrRtn, 4 * 2);

                    clsTorterix610.U1[1, 0] = BaseData.BaseData.ByteToFloatInverse(bArrRtn, 4 * 3);
                    clsTorterix610.U1[1, 1] = BaseData.BaseData.ByteToFloatInverse(bArrRtn, 4 * 4);
                    clsTorterix610.U1[1, 2] = BaseData.BaseData.ByteToFloatInverse(bArrRtn, 4 * 5);

                    // After the six U1 values (bytes 0 to 23), five groups of four values follow,
                    // each 16 bytes long: I1 from 24, P1 from 40, Q1 from 56, S1 from 72 and PF1
                    // from 88. For example, PF1[3] reads bytes 100 to 103.
                    for (int i = 0; i < 4; i++)
                    {
                        clsTorterix610.I1[i] = BaseData.BaseData.ByteToFloatInverse(bArrRtn, 24 + 4 * i);
                        clsTorterix610.P1[i] = BaseData.BaseData.ByteToFloatInverse(bArrRtn, 40 + 4 * i);
                        clsTorterix610.Q1[i] = BaseData.BaseData.ByteToFloatInverse(bArrRtn, 56 + 4 * i);
                        clsTorterix610.S1[i] = BaseData.BaseData.ByteToFloatInverse(bArrRtn, 72 + 4 * i);
                        clsTorterix610.PF1[i] = BaseData.BaseData.ByteToFloatInverse(bArrRtn, 88 + 4 * i);
                    }
                    // F1 sits right after PF1 at byte 104. The four Epq1 cells follow row-major at
                    // 108, 112, 116 and 120.
                    clsTorterix610.F1 = BaseData.BaseData.ByteToFloatInverse(bArrRtn, 104);

                    clsTorterix610.Epq1[0, 0] = BaseData.BaseData.ByteToFloatInverse(bArrRtn, 108);
                    clsTorterix610.Epq1[0, 1] = BaseData.BaseData.ByteToFloatInverse(bArrRtn, 112);
                    clsTorterix610.Epq1[1, 0] = BaseData.BaseData.ByteToFloatInverse(bArrRtn, 116);
                    clsTorterix610.Epq1[1, 1] = BaseData.BaseData.ByteToFloatInverse(bArrRtn, 120);

                    // Eq_4Quadrant1 takes bytes 124 to 139. LOETransformerI1[0] and
                    // Temperature1[0] take the last eight bytes, 140 to 147, which is why the
                    // buffer is 148 long.
                    for (int i = 0; i < 4; i++)
                    {
                        clsTorterix610.Eq_4Quadrant1[i] = BaseData.BaseData.ByteToFloatInverse(bArrRtn, 124 + 4 * i);
                    }
                    clsTorterix610.LOETransformerI1[0] = BaseData.BaseData.ByteToFloatInverse(bArrRtn, 140);
                    clsTorterix610.Temperature1[0] = BaseData.BaseData.ByteToFloatInverse(bArrRtn, 144);
                    return true;
                }
                else
                {
                    // The failure branch clears exactly the cells the success branch writes. If a
                    // field is added to the decode above, it must be cleared here too, or a failed
                    // poll will leave its stale value beside zeros.
                    clsTorterix610.U1[0, 0] = 0;
                    clsTorterix610.U1[0, 1] = 0;
                    clsTorterix610.U1[0, 2] = 0;

                    clsTorterix610.U1[1, 0] = 0;
                    clsTorterix610.U1[1, 1] = 0;
                    clsTorterix610.U1[1, 2] = 0;

                    for (int i = 0; i < 4; i++)
                    {
                        clsTorterix610.I1[i] = 0;
                        clsTorterix610.P1[i] = 0;
                        clsTorterix610.Q1[i] = 0;
                        clsTorterix610.S1[i] = 0;
                        clsTorterix610.PF1[i] = 0;
                    }
                    clsTorterix610.F1 = 0;

                    clsTorterix610.Epq1[0, 0] = 0;
                    clsTorterix610.Epq1[0, 1] = 0;
                    clsTorterix610.Epq1[1, 0] = 0;
                    clsTorterix610.Epq1[1, 1] = 0;

                    for (int i = 0; i < 4; i++)
                    {
                        clsTorterix610.Eq_4Quadrant1[i] = 0;
                    }
                    clsTorterix610.LOETransformerI1[0] = 0;
                    clsTorterix610.Temperature1[0] = 0;
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Any exception from GETorSET or from decoding reaches the caller. Fields assigned
                // before the exception keep their new values, so the instance can be left partly
                // updated.
                throw ex;
            }
        }

        /// <summary>
        /// 读取首页日期
        /// </summary>
        /// <param name="strIP">需要</param>
        /// <param name="iPort">需要</param>
        /// <param name="portName"></param>
        /// <param name="baudRate"></param>
        /// <param name="databits"></param>
        /// <param name="parity"></param>
        /// <param name="stopBits"></param>
        /// <param name="iWriteTimeOut"></param>
        /// <param name="iReadTimeOut"></param>
        /// <param name="strDeviceAddress">需要</param>
        /// <param name="clsTorterix610"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetDateTime(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix610 clsTorterix610,
            ref string strMsg)
        {
            // Copies raw bytes into clsTorterix610.DateTime with no decoding or scaling. On
            // failure DateTime is left as it was, unlike the measurement reads that zero their
            // fields.
            try
            {
                // Only 8 bytes are requested, so DateTime.Length must not exceed 8. A longer array
                // makes the loop index past bArrRtn, and the resulting IndexOutOfRangeException is
                // rethrown to the caller.
                byte[] bArrRtn = new byte[8];
                if (SharingFunction.GETorSET(strIP, iPort,
                    portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "03", "100", null, ref bArrRtn, ref strMsg))
                {
                    // The loop bound is the target's length, not the buffer's. With a shorter
                    // DateTime array, the trailing bytes of the reply are simply ignored.
                    for (int i = 0; i < clsTorterix610.DateTime.Length; i++)
                    {
                        clsTorterix610.DateTime[i] = bArrRtn[i];
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads 30 signed 16-bit words and turns them into the same groups as GetFirstValue (U2,
        /// I2, P2, Q2, S2, PF2, F2), plus UIavg2, by multiplying with a fixed factor per group.
        /// Read as hexadecimal, start 0x106 plus these 30 words gives 0x124, the start GetIO1 uses,
        /// so the two blocks sit back to back. On failure every target cell is zeroed.
        /// </summary>
        public static bool GetSecondValue(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix610 clsTorterix610,
            ref string strMsg)
        {
            try
            {
                // Using an Int16 buffer instead of a byte buffer means GETorSET hands back whole
                // signed words, so no ByteTo helper is needed below; raw values range from -32768
                // to 32767 before scaling.
                Int16[] iArrRtn = new Int16[30];
                if(SharingFunction.GETorSET(strIP, iPort,
                    portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "03", "106", null, ref iArrRtn, ref strMsg))
                {
                    for (int i = 0; i < 2; i++)
                    {
                        for (int j = 0; j < 3; j++)
                        {
                            // Words 0 to 5 fill U2 row-major with a factor of 0.1. For example, a
                            // raw 2205 in word 4 becomes U2[1, 1] = 220.5.
                            clsTorterix610.U2[i, j] = iArrRtn[i * 3 + j] * 0.1f;
                        }
                    }

                    for (int i = 0; i < 4; i++)
                    {
                        // Words 6 to 25 hold four entries each for I2, P2, Q2, S2 and PF2. I2 and
                        // PF2 are scaled by 0.001 (raw 980 gives PF2 = 0.98), while P2, Q2 and S2
                        // are stored unscaled.
                        clsTorterix610.I2[i] = iArrRtn[6 + i] * 0.001f;
                        clsTorterix610.P2[i] = iArrRtn[10 + i];
                        clsTorterix610.Q2[i] = iArrRtn[14 + i];
                        clsTorterix610.S2[i] = iArrRtn[18 + i];
                        clsTorterix610.PF2[i] = iArrRtn[22 + i] * 0.001f;
                    }
                    // Word 26 is scaled by 0.01, so a raw 5000 gives F2 = 50.00.
                    clsTorterix610.F2 = iArrRtn[26] * 0.01f;

                    // Words 27 to 29 end the block. The first two are scaled by 0.1 and the third
                    // by 0.001, so the three UIavg2 entries do not share one factor.
                    clsTorterix610.UIavg2[0] = iArrRtn[27] * 0.1f;
                    clsTorterix610.UIavg2[1] = iArrRtn[28] * 0.1f;
                    clsTorterix610.UIavg2[2] = iArrRtn[29] * 0.001f;

                    return true;
                }
                else
                {
                    for (int i = 0; i < 2; i++)
                    {
                        for (int j = 0; j < 3; j++)
                        {
                            clsTorterix610.U2[i, j] = 0;
                        }
                    }

                    for (int i = 0; i < 4; i++)
                    {
                        clsTorterix610.I2[i] = 0;
                        clsTorterix610.P2[i] = 0;
                        clsTorterix610.Q2[i] = 0;
                        clsTorterix610.S2[i] = 0;
                        clsTorterix610.PF2[i] = 0;
                    }
                    clsTorterix610.F2 = 0;

                    for (int i = 0; i < 3; i++)
                    {
                        clsTorterix610.UIavg2[i] = 0;
                    }
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads four words and turns them into two 32-character bit strings: words 0 and 1 form
        /// DOStatus, words 2 and 3 form DIStatus. On failure both strings are set to 32 zeros.
        /// </summary>
        public static bool GetIO1(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix610 clsTorterix610,
            ref string strMsg)
        {
            try
            {
                Int16[] iArrRtn = new Int16[4];
                if (SharingFunction.GETorSET(strIP, iPort,
                    portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "03", "124", null, ref iArrRtn, ref strMsg))
                {
                    // Convert.ToString(value, 2) gives the binary digits without leading zeros for
                    // a positive word (5 gives "101"), while a negative word, with its top bit
                    // set, gives all 16 digits. Each half goes through StringDaoZhi and is then
                    // right-padded with '0' to at least 16 characters, so word 0 leads and word 1
                    // follows in the result.
                    clsTorterix610.DOStatus = BaseData.BaseData.StringDaoZhi(Convert.ToString(iArrRtn[0], 2)).PadRight(16, '0')
                        + BaseData.BaseData.StringDaoZhi(Convert.ToString(iArrRtn[1], 2)).PadRight(16, '0');

                    clsTorterix610.DIStatus = BaseData.BaseData.StringDaoZhi(Convert.ToString(iArrRtn[2], 2)).PadRight(16, '0')
                        + BaseData.BaseData.StringDaoZhi(Convert.ToString(iArrRtn[3], 2)).PadRight(16, '0');
                    return true;
                }
                else
                {
                    clsTorterix610.DOStatus = "00000000000000000000000000000000";
                    clsTorterix610.DIStatus = "00000000000000000000000000000000";
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 电度脉冲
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
        /// <param name="clsTorterix610"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetPluse(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix610 clsTorterix610,
            ref string strMsg)
        {
            // Decodes the reply as consecutive four-byte integers through ByteToInt32 into
            // PulseNumber. Read as hexadecimal, start 0x128 plus 24 words (48 bytes) gives 0x140,
            // the start of GetIO2. On failure PulseNumber is zeroed.
            try
            {
                byte[] bArrRtn = new byte[48];
                if (SharingFunction.GETorSET(strIP, iPort,
                    portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "03", "128", null, ref bArrRtn, ref strMsg))
                {
                    // The loop runs over PulseNumber.Length, and the 48-byte buffer holds exactly
                    // 12 integers. A longer PulseNumber would read past the buffer and throw,
                    // while a shorter one leaves the trailing integers unused.
                    for (int i = 0; i < clsTorterix610.PulseNumber.Length; i++)
                    {
                        clsTorterix610.PulseNumber[i] = BaseData.BaseData.ByteToInt32(bArrRtn, i * 4);
                    }
                    return true;
                }
                else
                {
                    for (int i = 0; i < clsTorterix610.PulseNumber.Length; i++)
                    {
                        clsTorterix610.PulseNumber[i] = 0;
                    }
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 第2页标签状态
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
        /// <param name="clsTorterix610"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetIO2(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix610 clsTorterix610,
            ref string strMsg)
        {
            // Reads 12 words: four AI values, four AO values, two LOETransformerI values and two
            // Temperature values, each with its own scale. Read as hexadecimal, 0x140 plus 12
            // gives 0x14C, the start of GetPowerQuality1. On failure all twelve targets are
            // zeroed.
            try
            {
                Int16[] iArrRtn = new Int16[12];
                if (SharingFunction.GETorSET(strIP, iPort,
                    portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "03", "140", null, ref iArrRtn, ref strMsg))
                {
                    // AI comes from words 0 to 3 and AO from words 4 to 7, both scaled by 0.01.
                    // For example, a raw 1234 gives 12.34.
                    for (int i = 0; i < 4; i++)
                    {
                        clsTorterix610.AI[i] = iArrRtn[i] * 0.01f;
                        clsTorterix610.AO[i] = iArrRtn[4 + i] * 0.01f;
                    }
                    for (int i = 0; i < 2; i++)
                    {
                        // Words 8 and 9 are scaled by 0.001.
                        clsTorterix610.LOETransformerI[i] = iArrRtn[8 + i] * 0.001f;
                    }
                    // The two temperature words are scaled differently: word 10 is multiplied by
                    // 0.1 (raw 253 gives 25.3), while word 11 is stored as the raw integer.
                    clsTorterix610.Temperature[0] = iArrRtn[10] * 0.1f;
                    clsTorterix610.Temperature[1] = iArrRtn[11];
                    return true;
                }
                else
                {
                    for (int i = 0; i < 4; i++)
                    {
                        clsTorterix610.AI[i] = 0;
                        clsTorterix610.AO[i] = 0;
                    }
                    for (int i = 0; i < 2; i++)
                    {
                        clsTorterix610.LOETransformerI[i] = 0;
                    }
                    clsTorterix610.Temperature[0] = 0;
                    clsTorterix610.Temperature[1] = 0;
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 第3页 电能质量参数 1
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
        /// <param name="clsTorterix610"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetPowerQuality1(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix610 clsTorterix610,
            ref string strMsg)
        {
            // Decodes 37 words into Phase, PMZI, UKPR, IK, TelHWaveCoefficient, VCDC, PGVPercent,
            // PGFPercent and VFU. Words 10 and 15 are received but not stored anywhere, so they
            // are gaps in the layout rather than spare space for later fields. On failure all of
            // these fields are zeroed.
            try
            {
                short[] iArrRtn = new short[37];
                if (SharingFunction.GETorSET(strIP, iPort,
                    portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "03", "14C", null, ref iArrRtn, ref strMsg))
                {
                    for (int i = 0; i < 2; i++)
                    {
                        for (int j = 0; j < 3; j++)
                        {
                            // Words 0 to 5 fill Phase row-major, scaled by 0.1. For example,
                            // Phase[1, 0] takes word 3.
                            clsTorterix610.Phase[i, j] = iArrRtn[i * 3 + j] * 0.1f;
                        }
                    }

                    for (int j = 0; j < 3; j++)
                    {
                        // PMZI row 0 takes words 6 to 8 scaled by 0.1, and row 1 takes words 11 to
                        // 13 scaled by 0.001, so the two rows of the same array use different
                        // factors.
                        clsTorterix610.PMZI[0, j] = iArrRtn[6 + j] * 0.1f;
                        clsTorterix610.PMZI[1, j] = iArrRtn[11 + j] * 0.001f;
                    }
                    // The fourth column is filled separately because its words (9 and 14) sit
                    // after each row's first three, and both use 0.1 even though row 1's first
                    // three use 0.001.
                    clsTorterix610.PMZI[0, 3] = iArrRtn[9] * 0.1f;
                    clsTorterix610.PMZI[1, 3] = iArrRtn[14] * 0.1f;

                    for (int i = 0; i < 3; i++)
                    {
                        // Words 16 to 24 form three interleaved groups of three, one group per
                        // array: UKPR from 16 (factor 0.001), IK from 19 (0.01) and
                        // TelHWaveCoefficient from 22 (0.1).
                        clsTorterix610.UKPR[i] = iArrRtn[16 + i] * 0.001f;
                        clsTorterix610.IK[i] = iArrRtn[19 + i] * 0.01f;
                        clsTorterix610.TelHWaveCoefficient[i] = iArrRtn[22 + i] * 0.1f;
                    }
                    // Words 25, 26 and 27 each fill one scalar, scaled by 0.001, 0.1 and 0.1.
                    clsTorterix610.VCDC = iArrRtn[25] * 0.001f;
                    clsTorterix610.PGVPercent = iArrRtn[26] * 0.1f;
                    clsTorterix610.PGFPercent = iArrRtn[27] * 0.1f;

                    for (int i = 0; i < 3; i++)
                    {
                        for (int j = 0; j < 3; j++)
                        {
                            // VFU is a 3 by 3 block in words 28 to 36, so VFU[2, 2] takes word 28
                            // + 6 + 2 = 36, the last word of the 37-word buffer.
                            clsTorterix610.VFU[i, j] = iArrRtn[28 + i * 3 + j] * 0.1f;
                        }
                    }

                    return true;
                }
                else
                {
                    for (int i = 0; i < 2; i++)
                    {
                        for (int j = 0; j < 3; j++)
                        {
                            clsTorterix610.Phase[i, j] = 0;
                        }
                    }

                    for (int j = 0; j < 3; j++)
                    {
                        clsTorterix610.PMZI[0, j] = 0;
                        clsTorterix610.PMZI[1, j] = 0;
                    }
                    clsTorterix610.PMZI[0, 3] = 0;
                    clsTorterix610.PMZI[1, 3] = 0;

                    for (int i = 0; i < 3; i++)
                    {
                        clsTorterix610.UKPR[i] = 0;
                        clsTorterix610.IK[i] = 0;
                        clsTorterix610.TelHWaveCoefficient[i] = 0;
                    }
                    clsTorterix610.VCDC = 0;
                    clsTorterix610.PGVPercent = 0;
                    clsTorterix610.PGFPercent = 0;

                    for (int i = 0; i < 3; i++)
                    {
                        for (int j = 0; j < 3; j++)
                        {
                            clsTorterix610.VFU[i, j] = 0;
                        }
                    }
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 第3页 电能质量参数 2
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
        /// <param name="clsTorterix610"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetPowerQuality2(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix610 clsTorterix610,
            ref string strMsg)
        {
            // Reads 18 words into THD and FRHR. The factors are decimal literals, so each short
            // times 0.01M or 0.001M gives an exact decimal with no float rounding; for example,
            // 1234 * 0.01M is exactly 12.34. Read as hexadecimal, 0x180 plus 18 gives 0x192, the
            // first start used by GetPowerQuality3.
            try
            {
                short[] iArrRtn = new short[18];
                if (SharingFunction.GETorSET(strIP, iPort,
                    portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "03", "180", null, ref iArrRtn, ref strMsg))
                {
                    for (int i = 0; i < 2; i++)
                    {
                        for (int j = 0; j < 3; j++)
                        {
                            // Words 0 to 5 fill THD row-major.
                            clsTorterix610.THD[i, j] = iArrRtn[i * 3 + j] * 0.01M;
                        }
                    }

                    for (int i = 0; i < 2; i++)
                    {
                        for (int j = 0; j < 3; j++)
                        {
                            // From word 6, each i takes six words: three for FRHR[i, 0, *] scaled
                            // by 0.1, then three for FRHR[i, 1, *] scaled by 0.001. So i = 0 uses
                            // words 6 to 11 and i = 1 uses words 12 to 17.
                            clsTorterix610.FRHR[i, 0, j] = iArrRtn[6 + i * 6 + j] * 0.1M;
                            clsTorterix610.FRHR[i, 1, j] = iArrRtn[9 + i * 6 + j] * 0.001M;
                        }
                    }
                    return true;
                }
                else
                {
                    for (int i = 0; i < 2; i++)
                    {
                        for (int j = 0; j < 3; j++)
                        {
                            clsTorterix610.THD[i, j] = 0;
                        }
                    }
                    for (int i = 0; i < 2; i++)
                    {
                        for (int j = 0; j < 3; j++)
                        {
                            clsTorterix610.FRHR[i, 0, j] = 0;
                            clsTorterix610.FRHR[i, 1, j] = 0;
                        }
                    }
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Fills HR[i, j, k] for k = 1 to 62 across six series (i in 0 to 1, j in 0 to 2), from 372
        /// words fetched by four requests of 93 words each. Slot k = 0 is never written here, by
        /// either branch. The four requests are nested, so a later one is sent only if every
        /// earlier one succeeded.
        /// </summary>
        public static bool GetPowerQuality3(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix610 clsTorterix610,
            ref string strMsg)
        {
            try
            {
                // iArrRtnAll holds 372 = 4 * 93 words, the concatenation of the four replies in
                // request order; the per-phase buffers are only staging for it.
                short[] iArrRtnAll = new short[372];
                short[] iArrRtnUA = new short[93];
                short[] iArrRtnUB = new short[93];
                short[] iArrRtnUC = new short[93];
                short[] iArrRtnIA = new short[93];
                // Read as hexadecimal, the four starts 192, 1EF, 24C and 2A9 are each 93 apart
                // (0x192 + 93 = 0x1EF), the same as each buffer's length, so together they cover
                // one contiguous run of 372 words.
                if(SharingFunction.GETorSET(strIP, iPort,
                    portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "03", "192", null, ref iArrRtnUA, ref strMsg))
                {
                    // The code pauses 20 ms between consecutive requests on the same connection
                    // settings; removing the pauses changes the timing of the four back-to-back
                    // requests.
                    Thread.Sleep(20);
                    if (SharingFunction.GETorSET(strIP, iPort,
                        portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                        strDeviceAddress, "03", "1EF", null, ref iArrRtnUB, ref strMsg))
                    {
                        Thread.Sleep(20);
                        if(SharingFunction.GETorSET(strIP, iPort,
                            portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                            strDeviceAddress, "03", "24C", null, ref iArrRtnUC, ref strMsg))
                        {
                            Thread.Sleep(20);
                            if(SharingFunction.GETorSET(strIP, iPort,
                                portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                                strDeviceAddress, "03", "2A9", null, ref iArrRtnIA, ref strMsg))
                            {
                                // Copies each 93-word reply into its quarter of iArrRtnAll: UA at
                                // 0, UB at 93, UC at 186 and IA at 279.
                                for (int i = 0; i < 93; i++)
                                {
                                    iArrRtnAll[i] = iArrRtnUA[i];
                                    iArrRtnAll[93 + i] = iArrRtnUB[i];
                                    iArrRtnAll[186 + i] = iArrRtnUC[i];
                                    iArrRtnAll[279 + i] = iArrRtnIA[i];
                                }
                                for (int i = 0; i < 2; i++)
                                {
                                    for (int j = 0; j < 3; j++)
                                    {
                                        for (int k = 1; k < 63; k++)
                                        {
                                            // Each series is 62 words, and k - 1 turns the 1-based
                                            // harmonic index into an offset, so HR[i, j, k] reads
                                            // word 186 * i + 62 * j + k - 1. A series can straddle
                                            // two replies: HR[0, 1, 32] reads word 93, the first
                                            // word of the UB reply. The last cell, HR[1, 2, 62],
                                            // reads word 371. Values are decimal, so raw 157 gives
                                            // exactly 1.57.
                                            clsTorterix610.HR[i, j, k] = iArrRtnAll[i * 186 + j * 62 + (k - 1)] * 0.01M;
                                        }
                                    }
                                }
                                return true;
                            }
                        }
                    }
                }

                // Reached when any of the four requests fails, because only the innermost success
                // returns. strMsg then holds what the failing call wrote, and the replies that did
                // succeed are discarded.
                for (int i = 0; i < 2; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        for (int k = 1; k < 63; k++)
                        {
                            clsTorterix610.HR[i, j, k] = 0;
                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads 16 words into the 4 by 4 decimal array FWPQSPF. Rows 0 to 2 take words 0 to 11
        /// with factor 0.01M, and row 3 takes words 12 to 15 with 0.001M. On failure all 16 cells
        /// are zeroed.
        /// </summary>
        public static bool GetPowerQuality4(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix610 clsTorterix610,
            ref string strMsg)
        {
            try
            {
                short[] iArrRtn = new short[16];
                if (SharingFunction.GETorSET(strIP, iPort,
                    portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "03", "3CC", null, ref iArrRtn, ref strMsg))
                {
                    for (int j = 0; j < 3; j++)
                    {
                        for (int k = 0; k < 4; k++)
                        {
                            // Row-major: FWPQSPF[j, k] reads word 4 * j + k, so FWPQSPF[2, 3]
                            // takes word 11.
                            clsTorterix610.FWPQSPF[j, k] = iArrRtn[j * 4 + k] * 0.01M;
                        }
                    }

                    for (int k = 0; k < 4; k++)
                    {
                        // Row 3 gets its own loop only because its scale differs; its offsets
                        // continue the same row-major pattern at 12 + k.
                        clsTorterix610.FWPQSPF[3, k] = iArrRtn[12 + k] * 0.001M;
                    }
                    return true;
                }
                else
                {
                    for (int j = 0; j < 3; j++)
                    {
                        for (int k = 0; k < 4; k++)
                        {
                            clsTorterix610.FWPQSPF[j, k] = 0;
                        }
                    }

                    for (int k = 0; k < 4; k++)
                    {
                        clsTorterix610.FWPQSPF[3, k] = 0;
                    }
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads 128 bytes and decodes them as 32 signed 32-bit integers through ByteToInt32,
        /// without scaling. On failure both EpqZABC and E_XBB are cleared.
        /// </summary>
        public static bool GetEnergyPower1(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix610 clsTorterix610,
            ref string strMsg)
        {
            try
            {
                byte[] bArrRtn = new byte[128];
                if (SharingFunction.GETorSET(strIP, iPort,
                    portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "03", "400", null, ref bArrRtn, ref strMsg))
                {
                    for (int i = 0; i < 5; i++)
                    {
                        // Bytes 0 to 19 hold EpqZABC[i, 0] for i = 0..4. Columns 1 to 3 (phases A, B,
                        // C) start at byte 20 with a 12-byte stride. E_XBB follows at bytes 80 to
                        // 127 as 3 x 4 signed 32-bit values.
                        clsTorterix610.EpqZABC[i, 0] = BaseData.BaseData.ByteToInt32(bArrRtn, i * 4);
                        for (int j = 1; j < 4; j++)
                        {
                            // For example, EpqZABC[2, 3] reads bytes 20 + 24 + 8 = 52 to 55, and
                            // EpqZABC[4, 3] reads 76 to 79, which is just before E_XBB begins at
                            // byte 80.
                            clsTorterix610.EpqZABC[i, j] = BaseData.BaseData.ByteToInt32(bArrRtn, 20 + i * 12 + (j - 1) * 4);
                        }
                    }

                    for (int i = 0; i < 3; i++)
                    {
                        for (int j = 0; j < 4; j++)
                        {
                            // E_XBB[i, j] reads bytes 80 + 16 * i + 4 * j, so E_XBB[2, 3] covers
                            // bytes 124 to 127, the end of the buffer.
                            clsTorterix610.E_XBB[i, j] = BaseData.BaseData.ByteToInt32(bArrRtn, 80 + i * 16 + j * 4);
                        }
                    }
                    return true;
                }
                else
                {
                    // The failure branch mirrors the success loops cell for cell.
                    for (int i = 0; i < 5; i++)
                    {
                        clsTorterix610.EpqZABC[i, 0] = 0;
                        for (int j = 1; j < 4; j++)
                        {
                            clsTorterix610.EpqZABC[i, j] = 0;
                        }
                    }

                    for (int i = 0; i < 3; i++)
                    {
                        for (int j = 0; j < 4; j++)
                        {
                            clsTorterix610.E_XBB[i, j] = 0;
                        }
                    }
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Fills Epq_Rate[2, 14, 5] (140 signed 32-bit integers, 560 bytes) from four 140-byte
        /// requests. Read as hexadecimal, each start is 70 words after the previous one (0x440 + 70
        /// = 0x486), matching 140 bytes per reply, so the four replies form one contiguous block.
        /// Requests are nested and separated by 15 ms pauses, and a failure at any stage zeroes the
        /// whole array.
        /// </summary>
        public static bool GetEnergyPower2(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix610 clsTorterix610,
            ref string strMsg)
        {
            try
            {
                byte[] bArr1 = new byte[140];
                byte[] bArr2 = new byte[140];
                byte[] bArr3 = new byte[140];
                byte[] bArr4 = new byte[140];
                if(SharingFunction.GETorSET(strIP, iPort,
                    portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "03", "440", null, ref bArr1, ref strMsg))
                {
                    Thread.Sleep(15);
                    if (SharingFunction.GETorSET(strIP, iPort,
                        portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                        strDeviceAddress, "03", "486", null, ref bArr2, ref strMsg))
                    {
                        Thread.Sleep(15);
                        if(SharingFunction.GETorSET(strIP, iPort,
                            portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                            strDeviceAddress, "03", "4CC", null, ref bArr3, ref strMsg))
                        {
                            Thread.Sleep(15);
                            if(SharingFunction.GETorSET(strIP, iPort,
                                portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                                strDeviceAddress, "03", "512", null, ref bArr4, ref strMsg))
                            {
                                // The replies are concatenated in request order at 0, 140, 280 and
                                // 420 before decoding, because a single Epq_Rate index can span
                                // two replies.
                                byte[] bArrRtn = new byte[560];
                                bArr1.CopyTo(bArrRtn, 0);
                                bArr2.CopyTo(bArrRtn, 140);
                                bArr3.CopyTo(bArrRtn, 280);
                                bArr4.CopyTo(bArrRtn, 420);
                                for (int i = 0; i < 2; i++)
                                {
                                    for (int j = 0; j < 14; j++)
                                    {
                                        for (int k = 0; k < 5; k++)
                                        {
                                            // Each i covers 280 bytes, which is two replies, and
                                            // each j covers 20 bytes of five integers. For
                                            // example, Epq_Rate[1, 0, 0] starts at byte 280, the
                                            // first byte of the third reply, and Epq_Rate[1, 13,
                                            // 4] ends at byte 559.
                                            clsTorterix610.Epq_Rate[i, j, k] = BaseData.BaseData.ByteToInt32(bArrRtn, i * 280 + j * 20 + k * 4);
                                        }
                                    }
                                }
                                return true;
                            }
                        }
                    }
                }
                // Reached when any of the four requests fails. strMsg keeps the failing call's
                // text.
                for (int i = 0; i < 2; i++)
                {
                    for (int j = 0; j < 14; j++)
                    {
                        for (int k = 0; k < 5; k++)
                        {
                            clsTorterix610.Epq_Rate[i, j, k] = 0;
                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads 30 words into Demand_Value[5, 6] row-major with no scaling, so Demand_Value[i, j]
        /// is word 6 * i + j. Read as hexadecimal, 0x600 plus 30 gives 0x61E, the first start of
        /// GetMaxMin. On failure the array is zeroed.
        /// </summary>
        public static bool GetDemandValue(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix610 clsTorterix610,
            ref string strMsg)
        {
            try
            {
                Int16[] iArrRtn = new Int16[30];
                if (SharingFunction.GETorSET(strIP, iPort,
                    portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "03", "600", null, ref iArrRtn, ref strMsg))
                {
                    for(int i = 0; i < 5; i++)
                    {
                        for(int j = 0; j < 6; j++)
                        {
                            clsTorterix610.Demand_Value[i, j] = iArrRtn[i * 6 + j];
                        }
                    }
                    return true;
                }
                else
                {
                    for (int i = 0; i < 5; i++)
                    {
                        for (int j = 0; j < 6; j++)
                        {
                            clsTorterix610.Demand_Value[i, j] = 0;
                        }
                    }
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Makes two independent 80-word requests. The first fills slots 0 and 1 of U_MaxMin,
        /// THD_MaxMin, I_MaxMin and PQS_MaxMin, and the second fills slots 2 and 3 with the same
        /// layout. Read as hexadecimal, 0x61E plus 80 gives 0x66E. The second request is sent even
        /// when the first fails, and the return value reflects only the second, so a true result
        /// can come with slots 0 and 1 zeroed.
        /// </summary>
        public static bool GetMaxMin(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix610 clsTorterix610,
            ref string strMsg)
        {
            try
            {
                Int16[] iArrRtn = new Int16[80];
                Int16[] iArrRtn2 = new Int16[80];
                if(SharingFunction.GETorSET(strIP, iPort,
                    portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "03", "61E", null, ref iArrRtn, ref strMsg))
                {
                    for (int m = 0; m < 2; m++)
                    {
                        for (int i = 0; i < 2; i++)
                        {
                            for (int j = 0; j < 2; j++)
                            {
                                for (int k = 0; k < 3; k++)
                                {
                                    // U and THD share the 2 by 2 by 3 index pattern 6 * i + 3 * j
                                    // + k, with THD shifted by 28; U uses factor 0.1 and THD 0.01.
                                    // For example, THD_MaxMin[1, 1, 0, 2] reads word 40 + 28 + 6 +
                                    // 0 + 2 = 76.
                                    clsTorterix610.U_MaxMin[m, i, j, k] = iArrRtn[m * 40 + i * 6 + j * 3 + k] * 0.1f;
                                    clsTorterix610.THD_MaxMin[m, i, j, k] = iArrRtn[m * 40 + 28 + i * 6 + j * 3 + k] * 0.01f;
                                }
                            }
                            for (int j = 0; j < 5; j++)
                            {
                                clsTorterix610.I_MaxMin[m, i, j] = iArrRtn[m * 40 + 12 + i * 5 + j] * 0.001f;
                            }
                        }
                        for (int i = 0; i < 3; i++)
                        {
                            for (int j = 0; j < 2; j++)
                            {
                                // PQS is a 3 by 2 block at 22 + 2 * i + j and is stored unscaled.
                                clsTorterix610.PQS_MaxMin[m, i, j] = iArrRtn[m * 40 + 22 + i * 2 + j];
                            }
                        }
                    }
                }
                else
                {
                    for (int m = 0; m < 2; m++)
                    {
                        for (int i = 0; i < 2; i++)
                        {
                            for (int j = 0; j < 2; j++)
                            {
                                for (int k = 0; k < 3; k++)
                                {
                                    clsTorterix610.U_MaxMin[m, i, j, k] = 0;
                                    clsTorterix610.THD_MaxMin[m, i, j, k] = 0;
                                }
                            }
                            for (int j = 0; j < 5; j++)
                            {
                                clsTorterix610.I_MaxMin[m, i, j] = 0;
                            }
                        }
                        for (int i = 0; i < 3; i++)
                        {
                            for (int j = 0; j < 2; j++)
                            {
                                clsTorterix610.PQS_MaxMin[m, i, j] = 0;
                            }
                        }
                    }
                }

                // Uses iArrRtn2 rather than iArrRtn, so the first reply stays intact. The m + 2
                // indices below put this reply's two groups into slots 2 and 3.
                if(SharingFunction.GETorSET(strIP, iPort,
                    portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "03", "66E", null, ref iArrRtn2, ref strMsg))
                {
                    for (int m = 0; m < 2; m++)
                    {
                        for (int i = 0; i < 2; i++)
                        {
                            for (int j = 0; j < 2; j++)
                            {
                                for (int k = 0; k < 3; k++)
                                {
                                    // Identical offsets to the first decode; only the target slot
                                    // changes from m to m + 2. Any layout change must be made in
                                    // both decode loops and in both failure loops.
                                    clsTorterix610.U_MaxMin[m + 2, i, j, k] = iArrRtn2[m * 40 + i * 6 + j * 3 + k] * 0.1f;
                                    clsTorterix610.THD_MaxMin[m + 2, i, j, k] = iArrRtn2[m * 40 + 28 + i * 6 + j * 3 + k] * 0.01f;
                                }
                            }
                            for (int j = 0; j < 5; j++)
                            {
                                clsTorterix610.I_MaxMin[m + 2, i, j] = iArrRtn2[m * 40 + 12 + i * 5 + j] * 0.001f;
                            }
                        }
                        for (int i = 0; i < 3; i++)
                        {
                            for (int j = 0; j < 2; j++)
                            {
                                clsTorterix610.PQS_MaxMin[m + 2, i, j] = iArrRtn2[m * 40 + 22 + i * 2 + j];
                            }
                        }
                    }
                    // This true reports only the second request, whatever happened to the first.
                    return true;
                }
                else
                {
                    for (int m = 0; m < 2; m++)
                    {
                        for (int i = 0; i < 2; i++)
                        {
                            for (int j = 0; j < 2; j++)
                            {
                                for (int k = 0; k < 3; k++)
                                {
                                    clsTorterix610.U_MaxMin[m + 2, i, j, k] = 0;
                                    clsTorterix610.THD_MaxMin[m + 2, i, j, k] = 0;
                                }
                            }
                            for (int j = 0; j < 5; j++)
                            {
                                clsTorterix610.I_MaxMin[m + 2, i, j] = 0;
                            }
                        }
                        for (int i = 0; i < 3; i++)
                        {
                            for (int j = 0; j < 2; j++)
                            {
                                clsTorterix610.PQS_MaxMin[m + 2, i, j] = 0;
                            }
                        }
                    }
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads 62 bytes: six 8-byte log entries, then six single-byte counts and one 16-bit
        /// count. Each entry becomes a date-time string and a count string in MeterRecordLog. On
        /// failure the fields are left unchanged.
        /// </summary>
        public static bool GetMeterRecord(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix610 clsTorterix610,
            ref string strMsg)
        {
            try
            {
                byte[] bArrRtn = new byte[62];
                if (SharingFunction.GETorSET(strIP, iPort,
                    portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "03", "6BE", null, ref bArrRtn, ref strMsg))
                {
                    for (int i = 0; i < 6; i++)
                    {
                        // The custom format "2000" keeps the leading 2 as a literal and pads the
                        // byte to three digits, so byte 24 gives "2024"; the "00" parts pad to two
                        // digits. With bytes 24, 3, 5, 7, 8, 9 the string is "2024-03-05
                        // 07:08:09". It stays a string and is never parsed, so out-of-range bytes
                        // are stored as given.
                        clsTorterix610.MeterRecordLog[i, 0] = bArrRtn[i * 8 + 0].ToString("2000") + "-" + bArrRtn[i * 8 + 1].ToString("00")
                            + "-" + bArrRtn[i * 8 + 2].ToString("00") + " " + bArrRtn[i * 8 + 3].ToString("00")
                            + ":" + bArrRtn[i * 8 + 4].ToString("00") + ":" + bArrRtn[i * 8 + 5].ToString("00");

                        // Bytes 6 and 7 of each entry are turned into a string through
                        // ByteToInt16.
                        clsTorterix610.MeterRecordLog[i, 1] = BaseData.BaseData.ByteToInt16(bArrRtn, i * 8 + 6).ToString();
                    }
                    for (int i = 0; i < 6; i++)
                    {
                        // The six counts take one byte from each two-byte slot, at 48, 50, 52, 54,
                        // 56 and 58; the odd bytes 49 to 59 are ignored.
                        clsTorterix610.RecordNum[i] = bArrRtn[48 + i * 2];
                    }
                    // The seventh count is a full 16-bit value at bytes 60 and 61, which ends the
                    // 62-byte reply.
                    clsTorterix610.RecordNum[6] = BaseData.BaseData.ByteToInt16(bArrRtn, 60);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 开出状态
        /// </summary>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetDOStatus(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, int iChannels, ClsTorterix610 clsTorterix610, ref string strMsg)
        {
            bool flag = false;
            try
            {
                // One byte per eight channels, rounded up: 10 channels need 2 bytes, 16 need 2 and
                // 17 need 3. With iChannels = 0 the array is empty, and on success DOStatus
                // becomes "".
                byte[] outputState = new byte[(iChannels % 8 == 0 ? iChannels / 8 : iChannels / 8 + 1)];
                // A null or empty strIP selects the serial master; any other value selects the TCP
                // master with iPort.
                if (string.IsNullOrEmpty(strIP))
                {
                    // The lock serializes the whole open, send and close sequence on the shared
                    // serial master, so two callers cannot interleave requests on one port. The
                    // lock is released on both return and exception.
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            flag = GlobalClass.mdbs.SendFc01(strDeviceAddress, "0", iChannels, ref outputState);

                            // strMsg is updated only after Open succeeds. If Open fails, the
                            // method returns false and strMsg keeps whatever the caller passed in.
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (flag)
                            {
                                // DOStatus is rebuilt only on success. Each outputState byte, in
                                // array order, goes through StringDaoZhi and is right-padded with
                                // '0' to at least eight characters.
                                clsTorterix610.DOStatus = "";
                                for (int j = 0; j < outputState.Length; j++)
                                {
                                    clsTorterix610.DOStatus += BaseData.BaseData.StringDaoZhi(Convert.ToString(outputState[j], 2)).PadRight(8, '0');
                                }

                            }
                            // Close runs whether or not SendFc01 succeeded. A failing Close turns
                            // the result into false, even though DOStatus may already hold fresh
                            // data.
                            if (!GlobalClass.mdbs.Close())
                            {
                                return false;
                            }
                            return flag;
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
                        // The TCP path repeats the serial path step for step with
                        // GlobalClass.mdbsTcpIP and its own lock, so the two transports do not
                        // block each other.
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            flag = GlobalClass.mdbsTcpIP.SendFc01(strDeviceAddress, "0", iChannels, ref outputState);

                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            if (flag)
                            {
                                clsTorterix610.DOStatus = "";
                                for (int j = 0; j < outputState.Length; j++)
                                {
                                    clsTorterix610.DOStatus += BaseData.BaseData.StringDaoZhi(Convert.ToString(outputState[j], 2)).PadRight(8, '0');
                                }

                            }
                            if (!GlobalClass.mdbsTcpIP.Close())
                            {
                                return false;
                            }
                            return flag;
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
        /// 开入状态
        /// </summary>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetDIStatus(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, int iChannels, ClsTorterix610 clsTorterix610, ref string strMsg)
        {
            bool flag = false;
            try
            {
                // The count is computed as in GetDOStatus, one element per eight channels rounded
                // up, but the elements are ushort here. Each element is therefore converted in
                // base 2 and can give up to 16 digits, with a minimum width of 8 after padding.
                ushort[] outputState = new ushort[(iChannels % 8 == 0 ? iChannels / 8 : iChannels / 8 + 1)];
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // Same open, send, close order as GetDOStatus under the serial lock;
                            // the result goes to DIStatus instead of DOStatus.
                            flag = GlobalClass.mdbs.SendFc02(strDeviceAddress, "0", iChannels, ref outputState);

                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (flag)
                            {
                                clsTorterix610.DIStatus = "";
                                for (int j = 0; j < outputState.Length; j++)
                                {
                                    clsTorterix610.DIStatus += BaseData.BaseData.StringDaoZhi(Convert.ToString(outputState[j], 2)).PadRight(8, '0');
                                }

                            }
                            if (!GlobalClass.mdbs.Close())
                            {
                                return false;
                            }
                            return flag;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    // TCP branch, guarded by the lock on GlobalClass.mdbsTcpIP, with the same
                    // strMsg and Close rules as the serial branch.
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            flag = GlobalClass.mdbsTcpIP.SendFc02(strDeviceAddress, "0", iChannels, ref outputState);

                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            if (flag)
                            {
                                clsTorterix610.DIStatus = "";
                                for (int j = 0; j < outputState.Length; j++)
                                {
                                    clsTorterix610.DIStatus += BaseData.BaseData.StringDaoZhi(Convert.ToString(outputState[j], 2)).PadRight(8, '0');
                                }

                            }
                            if (!GlobalClass.mdbsTcpIP.Close())
                            {
                                return false;
                            }
                            return flag;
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
        /// 生产信息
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
        /// <param name="clsTorterix610"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetProductInfo(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix610 clsTorterix610,
            ref string strMsg)
        {
            try
            {
                // The meter type and software version are written directly into the passed
                // ClsTorterix610 through ref fields.
                return SharingFunction.GetProductInfo(strIP, iPort,
                    portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, ref clsTorterix610.MeterType, ref clsTorterix610.SoftWareVersion, ref strMsg);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 读波形数据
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
        /// <param name="clsTorterix610"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetWave(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix610 clsTorterix610,
            ref string strMsg)
        {
            // Reads two 96-word blocks into WaveData[0, *, *] and WaveData[1, *, *], each as three
            // rows of 32 raw samples. Read as hexadecimal, 0x720 plus 96 gives 0x780, so the
            // blocks are adjacent. The second request is sent only if the first succeeded.
            try
            {
                Int16[] retVal = new Int16[96];
                if (SharingFunction.GETorSET(strIP, iPort,
                    portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "03", "720", null, ref retVal, ref strMsg))
                {
                    for (int i = 0; i < 3; i++)
                    {
                        for (int j = 0; j < 32; j++)
                        {
                            // WaveData[half, i, j] takes word 32 * i + j of that half's reply, so
                            // row 2 ends at word 95.
                            clsTorterix610.WaveData[0, i, j] = retVal[i * 32 + j];
                        }
                    }
                    // A fresh buffer is allocated for the second request, so the second decode
                    // cannot see words left over from the first.
                    retVal = new Int16[96];
                    if(SharingFunction.GETorSET(strIP, iPort,
                        portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                        strDeviceAddress, "03", "780", null, ref retVal, ref strMsg))
                    {
                        for (int i = 0; i < 3; i++)
                        {
                            for (int j = 0; j < 32; j++)
                            {
                                clsTorterix610.WaveData[1, i, j] = retVal[i * 32 + j];
                            }
                        }
                        return true;
                    }
                    else
                    {
                        // If only the second request fails, half 0 keeps the data just read and
                        // only half 1 is zeroed; the method still returns false.
                        for (int i = 0; i < 3; i++)
                        {
                            for (int j = 0; j < 32; j++)
                            {
                                clsTorterix610.WaveData[1, i, j] = 0;
                            }
                        }
                        return false;
                    }
                }
                else
                {
                    // If the first request fails, only half 0 is cleared; half 1 is neither
                    // requested nor touched and keeps its previous values.
                    for (int i = 0; i < 3; i++)
                    {
                        for (int j = 0; j < 32; j++)
                        {
                            clsTorterix610.WaveData[0, i, j] = 0;
                        }
                    }
                    return false;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 系统设置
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
        /// <param name="clsTorterix610"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetSystemSetting(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix610 clsTorterix610,
            ref string strMsg)
        {
            // Reads four bytes into four display settings, one byte each. SetSystemSetting writes
            // the same four fields back in the same order to the same start. On failure the fields
            // keep their previous values.
            try
            {
                byte[] bArrRtn = new byte[4];
                if (SharingFunction.GETorSET(strIP, iPort,
                    portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "03", "802", null, ref bArrRtn, ref strMsg))
                {
                    clsTorterix610.CycShowInterval = bArrRtn[0];
                    clsTorterix610.Light = bArrRtn[1];
                    clsTorterix610.DefalutForm = bArrRtn[2];
                    clsTorterix610.AlertPercentOrLanguage = bArrRtn[3];
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 通讯参数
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
        /// <param name="clsTorterix610"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetCommParameter(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix610 clsTorterix610,
            ref string strMsg)
        {
            // Reads 8 bytes as two groups of four. Bytes 0 to 2 fill RS485 row 0 and bytes 4 to 6
            // fill row 1, while bytes 3 and 7 are ignored. On failure RS485 keeps its previous
            // values.
            try
            {
                byte[] bArrRtn = new byte[8];
                if (SharingFunction.GETorSET(strIP, iPort,
                    portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "03", "804", null, ref bArrRtn, ref strMsg))
                {
                    clsTorterix610.RS485[0, 0] = bArrRtn[0];
                    clsTorterix610.RS485[0, 1] = bArrRtn[1];
                    clsTorterix610.RS485[0, 2] = bArrRtn[2];

                    // Row 1 starts at byte 4, not byte 3, because each row sits in its own
                    // four-byte group.
                    clsTorterix610.RS485[1, 0] = bArrRtn[4];
                    clsTorterix610.RS485[1, 1] = bArrRtn[5];
                    clsTorterix610.RS485[1, 2] = bArrRtn[6];
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 电压电流额定和接线方式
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
        /// <param name="clsTorterix610"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetSignalInput(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix610 clsTorterix610,
            ref string strMsg)
        {
            // Reads 24 bytes: ConnectionMode from byte 0, three 16-bit values from bytes 4, 6 and
            // 8, and three 32-bit values from bytes 12, 16 and 20. Bytes 1 to 3 and 10 to 11 are
            // skipped. These U_One, U_Two, I_One and I_Two values are what GetHistoryRecord,
            // GetGZLB and GetSDLB divide by, so they should be read before those methods.
            try
            {
                byte[] bArrRtn = new byte[24];
                if (SharingFunction.GETorSET(strIP, iPort,
                    portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "03", "808", null, ref bArrRtn, ref strMsg))
                {
                    clsTorterix610.ConnectionMode = bArrRtn[0];
                    clsTorterix610.U_Two = BaseData.BaseData.ByteToUInt16(bArrRtn, 4);
                    clsTorterix610.I_Two = BaseData.BaseData.ByteToUInt16(bArrRtn, 6);
                    clsTorterix610.I_Two_4 = BaseData.BaseData.ByteToUInt16(bArrRtn, 8);

                    // The 32-bit values are read through ByteToUInt32; SetSignalInput must send
                    // its words in whatever byte order this helper expects for the round trip to
                    // keep the same numbers.
                    clsTorterix610.U_One = BaseData.BaseData.ByteToUInt32(bArrRtn, 12);
                    clsTorterix610.I_One = BaseData.BaseData.ByteToUInt32(bArrRtn, 16);
                    clsTorterix610.I_One_4 = BaseData.BaseData.ByteToUInt32(bArrRtn, 20);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 电网质量参数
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
        /// <param name="clsTorterix610"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetPowerGridQuality(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix610 clsTorterix610,
            ref string strMsg)
        {
            // Reads 44 bytes of 16-bit limits and three enable bytes. Unlike most block reads, a
            // failure leaves every field unchanged and returns the transport's result directly.
            bool flag = false;
            try
            {
                byte[] bArrRtn = new byte[44];
                flag = SharingFunction.GETorSET(strIP, iPort,
                    portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "03", "816", null, ref bArrRtn, ref strMsg);
                if (flag)
                {
                    for (int i = 0; i < 2; i++)
                    {
                        for (int j = 0; j < 2; j++)
                        {
                            // Qualified_UpDown[i, j] reads bytes 2 * (2 * i + j), so the four
                            // cells span bytes 0 to 7; bytes 8 to 11 are skipped.
                            clsTorterix610.Qualified_UpDown[i, j] = BaseData.BaseData.ByteToUInt16(bArrRtn, (i * 2 + j) * 2);
                        }
                    }
                    for (int i = 0; i < 3; i++)
                    {
                        for (int j = 0; j < 2; j++)
                        {
                            // ThresholdHZL_U follows at bytes 12 to 23. For example,
                            // ThresholdHZL_U[2, 1] reads 12 + 10 = 22.
                            clsTorterix610.ThresholdHZL_U[i, j] = BaseData.BaseData.ByteToUInt16(bArrRtn, 12 + (i * 2 + j) * 2);
                        }
                    }
                    for (int i = 0; i < 3; i++)
                    {
                        for (int j = 0; j < 2; j++)
                        {
                            // ThresholdHZL_GZLB continues at bytes 24 to 35; bytes 36 to 39 are
                            // skipped.
                            clsTorterix610.ThresholdHZL_GZLB[i, j] = BaseData.BaseData.ByteToUInt16(bArrRtn, 24 + (i * 2 + j) * 2);
                        }
                    }
                    // Enabled[2] at byte 42 lies in word 21 of this block. Read as hexadecimal,
                    // 0x816 plus 21 is 0x82B, the start SetSDLBEnable writes to, which is why
                    // SetPowerGridQuality writes only Enabled[0] and Enabled[1].
                    clsTorterix610.Enabled[0] = bArrRtn[40];
                    clsTorterix610.Enabled[1] = bArrRtn[41];
                    clsTorterix610.Enabled[2] = bArrRtn[42];
                }
                return flag;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 读取软开入延时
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
        /// <param name="clsTorterix610"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetDI(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix610 clsTorterix610,
            ref string strMsg)
        {
            // Copies the eight bytes starting at 82C into DI[0..7] without conversion. SetDI
            // writes the same eight bytes back to the same start. On failure DI keeps its previous
            // values.
            bool flag = false;
            try
            {
                byte[] bArrRtn = new byte[8];
                flag = SharingFunction.GETorSET(strIP, iPort,
                    portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "03", "82C", null, ref bArrRtn, ref strMsg);
                if (flag)
                {
                    for (int i = 0; i < 8; i++)
                    {
                        clsTorterix610.DI[i] = bArrRtn[i];
                    }
                }
                return flag;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 读取遥信输出方式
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
        /// <param name="clsTorterix610"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetDO(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix610 clsTorterix610,
            ref string strMsg)
        {
            // Reads 52 words as two 26-word groups, one per i. In each group, words 0 and 1 go to
            // DO[i, *] and words 2 to 25 go to DO_Logic[i, *, *] as 6 by 4. On failure the fields
            // keep their previous values.
            bool flag = false;
            try
            {
                ushort[] outputState = new ushort[52];
                flag = SharingFunction.GETorSET(strIP, iPort,
                    portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "03", "833", null, ref outputState, ref strMsg);
                if (flag)
                {
                    for (int i = 0; i < 2; i++)
                    {
                        for (int j = 0; j < 2; j++)
                        {
                            // DO[i, j] reads word 26 * i + j, so DO[1, 0] is word 26, the start of
                            // the second group.
                            clsTorterix610.DO[i, j] = (int)outputState[i * 26 + j];
                        }
                    }
                    for (int i = 0; i < 2; i++)
                    {
                        for (int j = 0; j < 6; j++)
                        {
                            for (int k = 0; k < 4; k++)
                            {
                                // DO_Logic[i, j, k] reads word 2 + 26 * i + 4 * j + k. For
                                // example, DO_Logic[1, 5, 3] reads 2 + 26 + 20 + 3 = 51, the last
                                // word. SetDO packs with the identical formula.
                                clsTorterix610.DO_Logic[i, j, k] = (int)outputState[2 + i * 26 + j * 4 + k];
                            }
                        }
                    }
                }
                return flag;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 读取遥信输出最大需量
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
        /// <param name="clsTorterix610"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetDemand(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix610 clsTorterix610,
            ref string strMsg)
        {
            // Reads 24 words into Demand[6, 4] row-major, as Demand[i, j] = word 4 * i + j. Read
            // as hexadecimal, 0x89B plus 24 gives 0x8B3, the start of GetExpenseRate. On failure
            // Demand keeps its previous values.
            bool flag = false;
            try
            {
                ushort[] outputState = new ushort[24];
                flag = SharingFunction.GETorSET(strIP, iPort,
                    portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "03", "89B", null, ref outputState, ref strMsg);
                if (flag)
                {
                    for (int i = 0; i < 6; i++)
                    {
                        for (int j = 0; j < 4; j++)
                        {
                            clsTorterix610.Demand[i, j] = (int)outputState[i * 4 + j];
                        }
                    }
                }
                return flag;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads 156 bytes into ExpenseRate_Day and ExpenseRate_Month. Only bytes 0 to 47, 96 to
        /// 119 and 144 to 155 are used; bytes 48 to 95 and 120 to 143 are received but not stored.
        /// On failure the fields keep their previous values.
        /// </summary>
        public static bool GetExpenseRate(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix610 clsTorterix610,
            ref string strMsg)
        {
            try
            {
                byte[] bArrRtn = new byte[156];
                if(SharingFunction.GETorSET(strIP, iPort,
                    portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "03", "8B3", null, ref bArrRtn, ref strMsg))
                {
                    for (int i = 0; i < 2; i++)
                    {
                        for (int j = 0; j < 12; j++)
                        {
                            // The first two values of each day entry are byte pairs at 24 * i + 2
                            // * j, so i = 1, j = 11 reads bytes 46 and 47.
                            clsTorterix610.ExpenseRate_Day[i, j, 0] = bArrRtn[i * 24 + j * 2];
                            clsTorterix610.ExpenseRate_Day[i, j, 1] = bArrRtn[i * 24 + j * 2 + 1];
                            // The third value comes from a separate table at 96 + 12 * i + j, so i
                            // = 1, j = 11 reads byte 119.
                            clsTorterix610.ExpenseRate_Day[i, j, 2] = bArrRtn[96 + i * 12 + j];
                        }
                    }
                    for (int i = 0; i < 12; i++)
                    {
                        // The twelve month entries are the last twelve bytes, 144 to 155.
                        clsTorterix610.ExpenseRate_Month[i] = bArrRtn[144 + i];
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads one word as two bytes into CopyMeterDateTime[0] and [1]. SetMeterReading writes
        /// the same two bytes back to 901.
        /// </summary>
        public static bool GetMeterReading(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix610 clsTorterix610,
            ref string strMsg)
        {
            try
            {
                byte[] bArrRtn = new byte[2];
                if (SharingFunction.GETorSET(strIP, iPort,
                    portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "03", "901", null, ref bArrRtn, ref strMsg))
                {
                    clsTorterix610.CopyMeterDateTime[0] = bArrRtn[0];
                    clsTorterix610.CopyMeterDateTime[1] = bArrRtn[1];
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads 18 bytes: four each for IP, SubnetMask and Gateway, then six for MACAddress.
        /// SetTCPIP packs the same offsets back to 902. On failure the fields keep their previous
        /// values.
        /// </summary>
        public static bool GetTCPIP(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix610 clsTorterix610,
            ref string strMsg)
        {
            try
            {
                byte[] bArrRtn = new byte[18];
                if (SharingFunction.GETorSET(strIP, iPort,
                    portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "03", "902", null, ref bArrRtn, ref strMsg))
                {
                    for (int i = 0; i < 4; i++)
                    {
                        clsTorterix610.IP[i] = bArrRtn[i];
                        clsTorterix610.SubnetMask[i] = bArrRtn[4 + i];
                        clsTorterix610.Gateway[i] = bArrRtn[8 + i];
                    }
                    for (int i = 0; i < 6; i++)
                    {
                        // Each MAC byte becomes a lowercase hex string padded to two characters;
                        // for example, 10 becomes "0a" and 255 becomes "ff". SetTCPIP parses these
                        // strings back, so the two-digit hex form is the contract between them.
                        clsTorterix610.MACAddress[i] = Convert.ToString(bArrRtn[12 + i], 16).PadLeft(2, '0');
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads a 16-bit interval from bytes 0 and 1, then eight one-byte codes from bytes 2 to 9
        /// into HistoryRecordPara. GetHistoryRecord switches on those codes to pick a scale for
        /// each of its eight values, so this read must come first. On failure the interval and all
        /// eight codes are zeroed, which makes GetHistoryRecord store 0 for every value.
        /// </summary>
        public static bool GetHistoryRecordPara(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix610 clsTorterix610,
            ref string strMsg)
        {
            try
            {
                byte[] bArrRtn = new byte[10];
                if(SharingFunction.GETorSET(strIP, iPort,
                    portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "03", "997", null, ref bArrRtn, ref strMsg))
                {
                    clsTorterix610.HistoryRecordInterval = BaseData.BaseData.ByteToUInt16(bArrRtn, 0);
                    for (int i = 0; i < 8; i++)
                    {
                        clsTorterix610.HistoryRecordPara[i] = bArrRtn[2 + i];
                    }
                    return true;
                }
                else
                {
                    clsTorterix610.HistoryRecordInterval = 0;
                    for (int i = 0; i < 8; i++)
                    {
                        clsTorterix610.HistoryRecordPara[i] = 0;
                    }
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Packs four settings into one byte each, in the order GetSystemSetting reads them, and
        /// sends them with "16" to the same start. The casts keep only the low 8 bits of a wider
        /// integer field, so 300 would be sent as 44.
        /// </summary>
        public static bool SetSystemSetting(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix610 clsTorterix610,
            ref string strMsg)
        {
            try
            {
                byte[] bArrRtn = new byte[4];
                bArrRtn[0] = (byte)clsTorterix610.CycShowInterval;
                bArrRtn[1] = (byte)clsTorterix610.Light;
                bArrRtn[2] = (byte)clsTorterix610.DefalutForm;
                bArrRtn[3] = (byte)clsTorterix610.AlertPercentOrLanguage;
                return SharingFunction.GETorSET(strIP, iPort,
                    portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "16", "802", null, ref bArrRtn, ref strMsg);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends two words built from RS485 row 0 only. Word 0 carries RS485[0, 0] in the high byte
        /// and RS485[0, 1] in the low byte, and word 1 carries RS485[0, 2] in the high byte with a
        /// zero low byte. Row 1 and the rest of the 8-byte block that GetCommParameter reads are
        /// not sent.
        /// </summary>
        public static bool SetCommParameter(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix610 clsTorterix610,
            ref string strMsg)
        {
            try
            {
                short[] bArrRtn = new short[2];
                // Shifting by 8 and then adding builds the word; for example, 3 and 1 give 0x0301
                // = 769. A high byte above 127 produces a negative short with the same bit
                // pattern, and RS485[0, 1] should stay within 0 to 255 so the addition does not
                // carry into the high byte.
                bArrRtn[0] = (short)(clsTorterix610.RS485[0, 0] << 8);
                bArrRtn[0] += (short)(clsTorterix610.RS485[0, 1]);
                // RS485[0, 2] goes into the high byte of word 1, the same position as byte 2 in
                // the 8-byte block GetCommParameter decodes.
                bArrRtn[1] = (short)(clsTorterix610.RS485[0, 2] << 8);
                return SharingFunction.GETorSET(strIP, iPort,
                    portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "16", "804", null, ref bArrRtn, ref strMsg);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 电压输入额定和电流输入额定和接线方式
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
        /// <param name="clsTorterix610"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetSignalInput(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix610 clsTorterix610,
            ref string strMsg)
        {
            // Packs the settings decoded by GetSignalInput into twelve words at the same start.
            // Words 1 and 5 stay zero, matching the bytes GetSignalInput skips (2 to 3 and 10 to
            // 11).
            try
            {
                short[] bArrRtn = new short[12];
                // ConnectionMode and a zero are combined into word 0 through TwoIntToShort,
                // mirroring GetSignalInput's read of byte 0 with byte 1 ignored.
                bArrRtn[0] = BaseData.BaseData.TwoIntToShort(clsTorterix610.ConnectionMode, 0);
                bArrRtn[2] = (short)clsTorterix610.U_Two;
                bArrRtn[3] = (short)clsTorterix610.I_Two;
                bArrRtn[4] = (short)clsTorterix610.I_Two_4;


                // Each 32-bit value is split into two words with the Long32LToShort half placed
                // first. Swapping this order changes the numbers GetSignalInput reads back through
                // ByteToUInt32 from bytes 12 to 23.
                bArrRtn[6] = BaseData.BaseData.Long32LToShort(clsTorterix610.U_One);
                bArrRtn[7] = BaseData.BaseData.Long32HToShort(clsTorterix610.U_One);
                bArrRtn[8] = BaseData.BaseData.Long32LToShort(clsTorterix610.I_One);
                bArrRtn[9] = BaseData.BaseData.Long32HToShort(clsTorterix610.I_One);
                bArrRtn[10] = BaseData.BaseData.Long32LToShort(clsTorterix610.I_One_4);
                bArrRtn[11] = BaseData.BaseData.Long32HToShort(clsTorterix610.I_One_4);
                return SharingFunction.GETorSET(strIP, iPort,
                    portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "16", "808", null, ref bArrRtn, ref strMsg);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 电网质量统计参数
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
        /// <param name="clsTorterix610"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetPowerGridQuality(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix610 clsTorterix610,
            ref string strMsg)
        {
            // Packs the limits decoded by GetPowerGridQuality into 21 words at the same start 816.
            // Words 4, 5, 18 and 19 stay zero, matching the byte ranges the read skips.
            try
            {
                ushort[] bArrRtn = new ushort[21];
                for (int i = 0; i < 2; i++)
                {
                    for (int j = 0; j < 2; j++)
                    {
                        // Word 2 * i + j matches the read offset 2 * (2 * i + j) in bytes, so the
                        // round trip lands in the same cells.
                        bArrRtn[i * 2 + j] = (ushort)(clsTorterix610.Qualified_UpDown[i, j]);
                    }
                }
                for (int i = 0; i < 3; i++)
                {
                    for (int j = 0; j < 2; j++)
                    {
                        // Limits start at word 6, which is byte 12 on the read side, and GZLB
                        // limits at word 12, which is byte 24.
                        bArrRtn[6 + i * 2 + j] = (ushort)(clsTorterix610.ThresholdHZL_U[i, j]);
                    }
                }
                for (int i = 0; i < 3; i++)
                {
                    for (int j = 0; j < 2; j++)
                    {
                        bArrRtn[12 + i * 2 + j] = (ushort)(clsTorterix610.ThresholdHZL_GZLB[i, j]);
                    }
                }
                // Only Enabled[0] and Enabled[1] are written, packed into word 20 (bytes 40 and
                // 41). Enabled[2] sits in word 21 and is written by SetSDLBEnable at 82B.
                bArrRtn[20] = (ushort)BaseData.BaseData.TwoIntToShort(clsTorterix610.Enabled[0], clsTorterix610.Enabled[1]);
                return SharingFunction.GETorSET(strIP, iPort,
                    portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "16", "816", null, ref bArrRtn, ref strMsg);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 设置示流状态有功无功使能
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
        /// <param name="clsTorterix610"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetSDLBEnable(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix610 clsTorterix610,
            ref string strMsg)
        {
            // Sends one word at 82B whose first byte is Enabled[2] and whose second byte is zero.
            // This is the word that GetPowerGridQuality reads as bytes 42 and 43 of its block.
            try
            {
                byte[] bArrRtn = new byte[2];
                bArrRtn[0] = (byte)clsTorterix610.Enabled[2];
                return SharingFunction.GETorSET(strIP, iPort,
                    portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "16", "82B", null, ref bArrRtn, ref strMsg);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 软开入延时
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
        /// <param name="clsTorterix610"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetDI(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix610 clsTorterix610,
            ref string strMsg)
        {
            // Sends the eight DI bytes to the same start that GetDI reads, in the same order.
            try
            {
                byte[] bArrRtn = new byte[8];
                for (int i = 0; i < 8; i++)
                {
                    bArrRtn[i] = (byte)(clsTorterix610.DI[i]);
                }
                return SharingFunction.GETorSET(strIP, iPort,
                    portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "16", "82C", null, ref bArrRtn, ref strMsg);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 遥信输出方式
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
        /// <param name="clsTorterix610"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetDO(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix610 clsTorterix610,
            ref string strMsg)
        {
            // Packs DO and DO_Logic into two 26-word groups with the same formulas GetDO uses.
            // Values are cast to ushort, so a negative int is sent as its low 16 bits; for
            // example, -1 becomes 65535.
            try
            {
                ushort[] bArrRtn = new ushort[52];
                for (int i = 0; i < 2; i++)
                {
                    for (int j = 0; j < 2; j++)
                    {
                        bArrRtn[i * 26 + j] = (ushort)(clsTorterix610.DO[i, j]);
                    }
                }
                for (int i = 0; i < 2; i++)
                {
                    for (int j = 0; j < 6; j++)
                    {
                        for (int k = 0; k < 4; k++)
                        {
                            bArrRtn[2 + i * 26 + j * 4 + k] = (ushort)(clsTorterix610.DO_Logic[i, j, k]);
                        }
                    }
                }
                return SharingFunction.GETorSET(strIP, iPort,
                    portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "16", "833", null, ref bArrRtn, ref strMsg);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// 遥信输出最大需量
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
        /// <param name="clsTorterix610"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetDemand(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix610 clsTorterix610,
            ref string strMsg)
        {
            // Writes Demand back as 24 words in the row-major order GetDemand reads.
            try
            {
                ushort[] bArrRtn = new ushort[24];
                for (int i = 0; i < 6; i++)
                {
                    for (int j = 0; j < 4; j++)
                    {
                        bArrRtn[i * 4 + j] = (ushort)(clsTorterix610.Demand[i, j]);
                    }
                }
                return SharingFunction.GETorSET(strIP, iPort,
                    portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "16", "89B", null, ref bArrRtn, ref strMsg);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 费率时段设置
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
        /// <param name="clsTorterix610"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetExpenseRate(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix610 clsTorterix610,
            ref string strMsg)
        {
            // Packs ExpenseRate_Day and ExpenseRate_Month into the 156-byte layout GetExpenseRate
            // decodes.
            try
            {
                // The new buffer starts all zero, so bytes 48 to 95 and 120 to 143, which
                // GetExpenseRate ignores, are sent as zeros whatever the meter held there.
                byte[] bArrRtn = new byte[156];
                for (int i = 0; i < 2; i++)
                {
                    for (int j = 0; j < 12; j++)
                    {
                        bArrRtn[i * 24 + j * 2] = (byte)(clsTorterix610.ExpenseRate_Day[i, j, 0]);
                        bArrRtn[i * 24 + j * 2 + 1] = (byte)(clsTorterix610.ExpenseRate_Day[i, j, 1]);
                        bArrRtn[96 + i * 12 + j] = (byte)(clsTorterix610.ExpenseRate_Day[i, j, 2]);
                    }
                }
                for (int i = 0; i < 12; i++)
                {
                    bArrRtn[144 + i] = (byte)(clsTorterix610.ExpenseRate_Month[i]);
                }
                return SharingFunction.GETorSET(strIP, iPort,
                    portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "16", "8B3", null, ref bArrRtn, ref strMsg);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Writes the two CopyMeterDateTime bytes to 901, mirroring GetMeterReading.
        /// </summary>
        public static bool SetMeterReading(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix610 clsTorterix610,
            ref string strMsg)
        {
            try
            {
                byte[] bArrRtn = new byte[2];
                bArrRtn[0] = (byte)(clsTorterix610.CopyMeterDateTime[0]);
                bArrRtn[1] = (byte)(clsTorterix610.CopyMeterDateTime[1]);
                return SharingFunction.GETorSET(strIP, iPort,
                    portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "16", "901", null, ref bArrRtn, ref strMsg);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Packs IP, SubnetMask, Gateway and MACAddress into the 18-byte layout GetTCPIP reads, and
        /// sends it to 902.
        /// </summary>
        public static bool SetTCPIP(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix610 clsTorterix610,
            ref string strMsg)
        {
            try
            {
                byte[] bArrRtn = new byte[18];
                for (int i = 0; i < 4; i++)
                {
                    bArrRtn[i] = (byte)(clsTorterix610.IP[i]);
                    bArrRtn[4 + i] = (byte)(clsTorterix610.SubnetMask[i]);
                    bArrRtn[8 + i] = (byte)(clsTorterix610.Gateway[i]);
                }
                for (int i = 0; i < 6; i++)
                {
                    // Each MAC string is parsed as base 16. A string that is not valid hex throws
                    // a FormatException, which is rethrown before anything is sent. A value above
                    // 255 keeps only its low byte, so "1ff" (511) becomes 255.
                    bArrRtn[12 + i] = (byte)(Convert.ToInt32(clsTorterix610.MACAddress[i], 16));
                }
                return SharingFunction.GETorSET(strIP, iPort,
                    portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "16", "902", null, ref bArrRtn, ref strMsg);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 设置历史记录参数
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
        /// <param name="clsTorterix610"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetHistoryRecordPara(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix610 clsTorterix610,
            ref string strMsg)
        {
            // Sends five words: the interval in word 0, then the eight HistoryRecordPara codes
            // packed two per word through TwoIntToShort.
            try
            {
                ushort[] bArrRtn = new ushort[5];
                bArrRtn[0] = (ushort)(clsTorterix610.HistoryRecordInterval);
                for (int i = 0; i < 4; i++)
                {
                    // Word 1 + i combines codes 2 * i and 2 * i + 1. For example, word 4 carries
                    // codes 6 and 7, matching bytes 8 and 9 of the GetHistoryRecordPara reply.
                    bArrRtn[1 + i] = (ushort)BaseData.BaseData.TwoIntToShort(clsTorterix610.HistoryRecordPara[i * 2], clsTorterix610.HistoryRecordPara[i * 2 + 1]);
                }
                return SharingFunction.GETorSET(strIP, iPort,
                    portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "16", "997", null, ref bArrRtn, ref strMsg);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 读取历史数据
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
        /// <param name="iArrReadNo"></param>
        /// <param name="clsTorterix610"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetHistoryRecord(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, int[,] iArrReadNo, ClsTorterix610 clsTorterix610,
            ref string strMsg)
        {
            // Sends a "20" request described by iArrReadNo and decodes one 22-byte history entry:
            // a six-byte timestamp, then eight 16-bit values at bytes 6, 8 and so on up to 20.
            // Each value is scaled according to the code in the same position of
            // HistoryRecordPara. The entry replaces clsTorterix610.arrHistoryData only on success.
            bool flag = false;
            try
            {
                // The buffer allows 22 bytes for each row of iArrReadNo, but only the first 22
                // bytes are decoded. Requesting several rows still yields a single entry.
                byte[] bArrRtn = new byte[iArrReadNo.GetLength(0) * 22];
                flag = SharingFunction.GETorSET(strIP, iPort,
                    portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "20", "", iArrReadNo, ref bArrRtn, ref strMsg);
                if (flag)
                {
                    // A new ClsHistoryData is created on every successful read, so Data slots
                    // whose code matches no case below keep that new object's initial values, not
                    // the previous entry's values.
                    clsTorterix610.arrHistoryData = null;
                    clsTorterix610.arrHistoryData = new ClsHistoryData();
                    // The ratios are float divisions, so a zero U_Two or I_Two gives Infinity or
                    // NaN instead of an exception. For example, U_One 10000 over U_Two 100 gives
                    // U_Ratio 100, and I_One 100 over I_Two 5 gives I_Ratio 20, so P_Ratio is
                    // 2000.
                    float U_Ratio = (float)clsTorterix610.U_One / (float)clsTorterix610.U_Two;
                    float I_Ratio = (float)clsTorterix610.I_One / (float)clsTorterix610.I_Two;
                    float P_Ratio = U_Ratio * I_Ratio;
                    // The year uses the "2000" format, so byte 24 gives "2024"; the other parts
                    // are unpadded, as in "2024-3-5 7:8:9". DateTime.Parse uses the current
                    // culture and throws on an impossible date such as month 0, and that exception
                    // reaches the caller before any Data value is set.
                    clsTorterix610.arrHistoryData.dtRecordDate = DateTime.Parse(bArrRtn[0].ToString("2000") + "-" + bArrRtn[1] + "-" + bArrRtn[2] + " " + bArrRtn[3] + ":" + bArrRtn[4] + ":" + bArrRtn[5]);
                    for (int i = 0; i < 8; i++)
                    {
                        // The code in HistoryRecordPara[i] picks one of five scalings for the word
                        // at byte 6 + 2 * i. Code 0 stores 0 directly, and codes above 34 or below
                        // 0 match no case.
                        switch (clsTorterix610.HistoryRecordPara[i])
                        {
                            case 0:
                                clsTorterix610.arrHistoryData.Data[i] = 0;
                                break;
                            case 1:
                            case 2:
                            case 3:
                            case 4:
                            case 5:
                            case 6:
                            case 24:
                            case 25:
                                // Codes 1 to 6, 24 and 25 use factor 0.1 times U_Ratio. For
                                // example, raw 2200 with U_Ratio 100 gives 22000. Math.Round then
                                // keeps three decimals.
                                clsTorterix610.arrHistoryData.Data[i] = (float)Math.Round(BaseData.BaseData.ByteToInt16(bArrRtn, 6 + i * 2) * 0.1f * U_Ratio, 3);
                                break;
                            case 7:
                            case 8:
                            case 9:
                            case 10:
                            case 26:
                                // Codes 7 to 10 and 26 use factor 0.001 times I_Ratio. For
                                // example, raw 5000 with I_Ratio 20 gives 100.
                                clsTorterix610.arrHistoryData.Data[i] = (float)Math.Round(BaseData.BaseData.ByteToInt16(bArrRtn, 6 + i * 2) * 0.001f * I_Ratio, 3);
                                break;
                            case 11:
                            case 12:
                            case 13:
                            case 14:
                            case 15:
                            case 16:
                            case 17:
                            case 18:
                            case 19:
                            case 20:
                            case 21:
                            case 22:
                                // Codes 11 to 22 use P_Ratio alone with no fixed factor, so raw 15
                                // with P_Ratio 2000 gives 30000.
                                clsTorterix610.arrHistoryData.Data[i] = (float)Math.Round(BaseData.BaseData.ByteToInt16(bArrRtn, 6 + i * 2) * P_Ratio, 3);
                                break;
                            case 23:
                            case 27:
                            case 28:
                            case 29:
                            case 30:
                            case 31:
                            case 32:
                                // Codes 23 and 27 to 32 use factor 0.01, and codes 33 and 34 below
                                // use 0.1. Neither depends on the transformer ratios.
                                clsTorterix610.arrHistoryData.Data[i] = (float)Math.Round(BaseData.BaseData.ByteToInt16(bArrRtn, 6 + i * 2) * 0.01f, 3);
                                break;
                            case 33:
                            case 34:
                                clsTorterix610.arrHistoryData.Data[i] = (float)Math.Round(BaseData.BaseData.ByteToInt16(bArrRtn, 6 + i * 2) * 0.1f, 3);
                                break;
                        }
                    }
                }
                return flag;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 读取SOE事件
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
        /// <param name="iArrReadNo"></param>
        /// <param name="clsTorterix610"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetSOEEvent(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, int[,] iArrReadNo, ClsTorterix610 clsTorterix610,
            ref string strMsg)
        {
            // Sends a "20" request described by iArrReadNo and stores one 16-byte event as five
            // strings in the SOEEvent row given by iArrReadNo[0, 1]. That index must lie inside
            // SOEEvent's first dimension, or the assignment throws and the exception is rethrown.
            bool flag = false;
            try
            {
                // The buffer allows 16 bytes for each row of iArrReadNo, but only bytes 0 to 15
                // are decoded.
                byte[] bArrRtn = new byte[iArrReadNo.GetLength(0) * 16];
                flag = SharingFunction.GETorSET(strIP, iPort,
                    portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "20", "", iArrReadNo, ref bArrRtn, ref strMsg);
                if (flag)
                {
                    // The timestamp is formatted as text and not parsed. The millisecond value
                    // from bytes 6 and 7 is padded to three digits, so 5 becomes ".005", and a
                    // full example reads "2024-03-05 07:08:09.005".
                    clsTorterix610.SOEEvent[iArrReadNo[0, 1], 0] = bArrRtn[0].ToString("2000") + "-" + bArrRtn[1].ToString("00")
                        + "-" + bArrRtn[2].ToString("00") + " " + bArrRtn[3].ToString("00")
                        + ":" + bArrRtn[4].ToString("00") + ":" + bArrRtn[5].ToString("00")
                        + "." + BaseData.BaseData.ByteToInt16(bArrRtn, 6).ToString("000");

                    // Each state word is built high byte first (byte 9, then byte 8). Each byte
                    // goes through StringDaoZhi; the first is padded to 8 characters and the
                    // second to 24, so every field is 32 characters long.
                    clsTorterix610.SOEEvent[iArrReadNo[0, 1], 1] = BaseData.BaseData.StringDaoZhi(Convert.ToString(bArrRtn[9], 2)).PadRight(8, '0')
                        + BaseData.BaseData.StringDaoZhi(Convert.ToString(bArrRtn[8], 2)).PadRight(24, '0');
                    clsTorterix610.SOEEvent[iArrReadNo[0, 1], 2] = BaseData.BaseData.StringDaoZhi(Convert.ToString(bArrRtn[11], 2)).PadRight(8, '0')
                        + BaseData.BaseData.StringDaoZhi(Convert.ToString(bArrRtn[10], 2)).PadRight(24, '0');
                    clsTorterix610.SOEEvent[iArrReadNo[0, 1], 3] = BaseData.BaseData.StringDaoZhi(Convert.ToString(bArrRtn[13], 2)).PadRight(8, '0')
                        + BaseData.BaseData.StringDaoZhi(Convert.ToString(bArrRtn[12], 2)).PadRight(24, '0');
                    clsTorterix610.SOEEvent[iArrReadNo[0, 1], 4] = BaseData.BaseData.StringDaoZhi(Convert.ToString(bArrRtn[15], 2)).PadRight(8, '0')
                        + BaseData.BaseData.StringDaoZhi(Convert.ToString(bArrRtn[14], 2)).PadRight(24, '0');
                }
                return flag;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 读取暂态过程记录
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
        /// <param name="iArrReadNo"></param>
        /// <param name="clsTorterix610"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetURecord(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, int[,] iArrReadNo, ClsTorterix610 clsTorterix610,
            ref string strMsg)
        {
            // Sends a "20" request described by iArrReadNo and decodes one record into
            // uRecord[iArrReadNo[0, 1]]: a start time from bytes 0 to 7, an end time from bytes 8
            // to 15 and a value from bytes 16 to 17. The remaining bytes of the 36-byte slot are
            // not read.
            bool flag = false;
            try
            {
                byte[] bArrRtn = new byte[iArrReadNo.GetLength(0) * 36];
                flag = SharingFunction.GETorSET(strIP, iPort,
                    portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "20", "", iArrReadNo, ref bArrRtn, ref strMsg);
                if (flag)
                {
                    string str = bArrRtn[0].ToString("2000") + "-" + bArrRtn[1].ToString("00")
                        + "-" + bArrRtn[2].ToString("00") + " " + bArrRtn[3].ToString("00")
                        + ":" + bArrRtn[4].ToString("00") + ":" + bArrRtn[5].ToString("00")
                        + "." + BaseData.BaseData.ByteToInt16(bArrRtn, 6).ToString("000");
                    // TryParse does not throw. On a bad string, such as month byte 0 or
                    // millisecond 1000 and above, dtBegin becomes DateTime.MinValue while the
                    // method still returns true.
                    DateTime.TryParse(str, out clsTorterix610.uRecord[iArrReadNo[0, 1]].dtBegin);

                    str = bArrRtn[8].ToString("2000") + "-" + bArrRtn[9].ToString("00")
                        + "-" + bArrRtn[10].ToString("00") + " " + bArrRtn[11].ToString("00")
                        + ":" + bArrRtn[12].ToString("00") + ":" + bArrRtn[13].ToString("00")
                        + "." + BaseData.BaseData.ByteToInt16(bArrRtn, 14).ToString("000");
                    DateTime.TryParse(str, out clsTorterix610.uRecord[iArrReadNo[0, 1]].dtEnd);

                    // The value is scaled by 0.1 only, without the U_One/U_Two ratio the other
                    // voltage records use; for example, raw 2300 gives 230.
                    clsTorterix610.uRecord[iArrReadNo[0, 1]].fValue = BaseData.BaseData.ByteToInt16(bArrRtn, 16) * 0.1f;
                }
                return flag;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 读取电能质量记录，暂时假设一次上传1条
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
        /// <param name="iArrReadNo"></param>
        /// <param name="clsTorterix610"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetEpqRecord(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, int[,] iArrReadNo, ClsTorterix610 clsTorterix610,
            ref string strMsg)
        {
            // Sends a "20" request described by iArrReadNo and decodes one 36-byte record into the
            // EpqRecord_DateTime and EpqRecord_Value slots selected by iArrReadNo[0, 1].
            bool flag = false;
            try
            {
                byte[] bArrRtn = new byte[iArrReadNo.GetLength(0) * 36];
                flag = SharingFunction.GETorSET(strIP, iPort,
                    portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "20", "", iArrReadNo, ref bArrRtn, ref strMsg);
                if (flag)
                {
                    // Only year, month, day and hour are sent, so minutes and seconds are fixed at
                    // ":00:00". If TryParse fails, the slot becomes DateTime.MinValue.
                    string str = bArrRtn[0].ToString("2000") + "-" + bArrRtn[1].ToString("00") + "-" + bArrRtn[2].ToString("00") + " " + bArrRtn[3].ToString("00") + ":00:00";
                    DateTime.TryParse(str, out clsTorterix610.EpqRecord_DateTime[iArrReadNo[0, 1]]);
                    for (int i = 0; i < 8; i++)
                    {
                        // Bytes 4 to 35 hold eight 32-bit integers, stored unscaled. Value i
                        // starts at byte 4 + 4 * i.
                        clsTorterix610.EpqRecord_Value[iArrReadNo[0, 1], i] = BaseData.BaseData.ByteToInt32(bArrRtn, 4 + i * 4);
                    }
                }
                return flag;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 读取故障记录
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
        /// <param name="iArrReadNo"></param>
        /// <param name="clsTorterix610"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetGZLB(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, int[,] iArrReadNo, ClsTorterix610 clsTorterix610,
            ref string strMsg)
        {
            // Reads either a record summary or one wave segment, chosen by iNum. Summaries store
            // time strings, scaled extremes and a 16-character GZLB_GZLX pattern. Segments store
            // 80 raw samples in GZLB_Wave. Both kinds are written at position iIndex.
            bool flag = false;
            try
            {
                // iIndex and iNum both come from iArrReadNo[0, 1] through the two BaseData
                // helpers, so that one int selects both the record and the part of it to read.
                int iIndex = BaseData.BaseData.Int16HToUShort(iArrReadNo[0, 1]);
                int iNum = BaseData.BaseData.Int16LToUShort(iArrReadNo[0, 1]);
                // iNum 0 requests 36 bytes for each row, for the summary. Any other value requests
                // 160 bytes for each row, which is 80 16-bit samples.
                byte[] bArrRtn = new byte[iNum == 0 ? iArrReadNo.GetLength(0) * 36 : iArrReadNo.GetLength(0) * 160];
                flag = SharingFunction.GETorSET(strIP, iPort,
                    portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "20", "", iArrReadNo, ref bArrRtn, ref strMsg);
                if (flag)
                {
                    if (iNum == 0)
                    {
                        // Both times are kept as strings with the year from the "2000" format and
                        // the milliseconds padded to three digits, so they are never validated.
                        clsTorterix610.GZLB_DateTime[iIndex, 0] = bArrRtn[0].ToString("2000") + "-" + bArrRtn[1].ToString("00")
                            + "-" + bArrRtn[2].ToString("00") + " " + bArrRtn[3].ToString("00")
                            + ":" + bArrRtn[4].ToString("00") + ":" + bArrRtn[5].ToString("00")
                            + "." + BaseData.BaseData.ByteToInt16(bArrRtn, 6).ToString("000");
                        clsTorterix610.GZLB_DateTime[iIndex, 1] = bArrRtn[8].ToString("2000") + "-" + bArrRtn[9].ToString("00")
                            + "-" + bArrRtn[10].ToString("00") + " " + bArrRtn[11].ToString("00")
                            + ":" + bArrRtn[12].ToString("00") + ":" + bArrRtn[13].ToString("00")
                            + "." + BaseData.BaseData.ByteToInt16(bArrRtn, 14).ToString("000");
                        for (int i = 0; i < 3; i++)
                        {
                            // Each extreme is evaluated left to right as raw times factor times
                            // primary divided by secondary. For example, raw 1000 with U_One 10000
                            // and U_Two 100 gives 1000 * 0.1 * 10000 / 100 = 10000. Rows 0 and 1
                            // (bytes 16 and 22) use the voltage ratio, row 2 (byte 28) uses the
                            // current ratio, and a zero secondary yields Infinity or NaN.
                            clsTorterix610.GZLB_Extremum[iIndex, 0, i] = BaseData.BaseData.ByteToInt16(bArrRtn, 16 + i * 2) * 0.1f
                                * clsTorterix610.U_One / clsTorterix610.U_Two;
                            clsTorterix610.GZLB_Extremum[iIndex, 1, i] = BaseData.BaseData.ByteToInt16(bArrRtn, 22 + i * 2) * 0.1f
                                * clsTorterix610.U_One / clsTorterix610.U_Two;
                            clsTorterix610.GZLB_Extremum[iIndex, 2, i] = BaseData.BaseData.ByteToInt16(bArrRtn, 28 + i * 2) * 0.001f
                                * clsTorterix610.I_One / clsTorterix610.I_Two;
                        }
                        // Unlike GetIO1, the word is left-padded to 16 binary digits before
                        // StringDaoZhi runs. A negative word already has 16 digits.
                        clsTorterix610.GZLB_GZLX[iIndex] = BaseData.BaseData.StringDaoZhi(Convert.ToString(BaseData.BaseData.ByteToInt16(bArrRtn, 34), 2).PadLeft(16, '0'));
                    }
                    else
                    {
                        // Segment number iNum from 1 to 12 maps to three indexes: (iNum - 1) / 6,
                        // then (iNum - 1) / 3 % 2, then (iNum - 1) % 3. For example, 1 gives [0,
                        // 0, 0], 4 gives [0, 1, 0], 7 gives [1, 0, 0] and 12 gives [1, 1, 2].
                        for (int i = 0; i < 80; i++)
                            clsTorterix610.GZLB_Wave[iIndex, (iNum - 1) / 6, (iNum - 1) / 3 % 2, (iNum - 1) % 3, i] = BaseData.BaseData.ByteToInt16(bArrRtn, i * 2);
                    }
                }
                return flag;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 读取示流波形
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
        /// <param name="iArrReadNo"></param>
        /// <param name="clsTorterix610"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetSDLB(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, int[,] iArrReadNo, ClsTorterix610 clsTorterix610,
            ref string strMsg)
        {
            // Works like GetGZLB, using iIndex and iNum from iArrReadNo[0, 1] to choose between a
            // summary and an 80-sample segment. This method fills the SDLB fields and has no
            // fault-pattern string.
            bool flag = false;
            try
            {
                int iIndex = BaseData.BaseData.Int16HToUShort(iArrReadNo[0, 1]);
                int iNum = BaseData.BaseData.Int16LToUShort(iArrReadNo[0, 1]);
                // A summary takes 34 bytes for each row here, two fewer than GetGZLB, because no
                // pattern word follows the extremes at bytes 16 to 33.
                byte[] bArrRtn = new byte[iNum == 0 ? iArrReadNo.GetLength(0) * 34 : iArrReadNo.GetLength(0) * 160];
                flag = SharingFunction.GETorSET(strIP, iPort,
                    portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "20", "", iArrReadNo, ref bArrRtn, ref strMsg);
                if (flag)
                {
                    if (iNum == 0)
                    {
                        // The millisecond part is appended without the "000" format, so 5 gives
                        // ".5" here while GetGZLB gives ".005". Code that parses or compares these
                        // strings must allow for the difference.
                        clsTorterix610.SDLB_DateTime[iIndex, 0] = bArrRtn[0].ToString("2000") + "-" + bArrRtn[1].ToString("00")
                            + "-" + bArrRtn[2].ToString("00") + " " + bArrRtn[3].ToString("00")
                            + ":" + bArrRtn[4].ToString("00") + ":" + bArrRtn[5].ToString("00")
                            + "." + BaseData.BaseData.ByteToInt16(bArrRtn, 6);
                        clsTorterix610.SDLB_DateTime[iIndex, 1] = bArrRtn[8].ToString("2000") + "-" + bArrRtn[9].ToString("00")
                            + "-" + bArrRtn[10].ToString("00") + " " + bArrRtn[11].ToString("00")
                            + ":" + bArrRtn[12].ToString("00") + ":" + bArrRtn[13].ToString("00")
                            + "." + BaseData.BaseData.ByteToInt16(bArrRtn, 14);
                        for (int i = 0; i < 3; i++)
                        {
                            // The same ratio scaling as GetGZLB: rows 0 and 1 use U_One / U_Two
                            // with factor 0.1, and row 2 uses I_One / I_Two with factor 0.001.
                            clsTorterix610.SDLB_Extremum[iIndex, 0, i] = BaseData.BaseData.ByteToInt16(bArrRtn, 16 + i * 2) * 0.1f
                                * clsTorterix610.U_One / clsTorterix610.U_Two;
                            clsTorterix610.SDLB_Extremum[iIndex, 1, i] = BaseData.BaseData.ByteToInt16(bArrRtn, 22 + i * 2) * 0.1f
                                * clsTorterix610.U_One / clsTorterix610.U_Two;
                            clsTorterix610.SDLB_Extremum[iIndex, 2, i] = BaseData.BaseData.ByteToInt16(bArrRtn, 28 + i * 2) * 0.001f
                                * clsTorterix610.I_One / clsTorterix610.I_Two;
                        }
                    }
                    else
                    {
                        // Segments use the same iNum mapping as GetGZLB, so iNum 12 fills
                        // SDLB_Wave[iIndex, 1, 1, 2, *] with 80 raw samples taken from bytes 0 to
                        // 159.
                        for (int i = 0; i < 80; i++)
                            clsTorterix610.SDLB_Wave[iIndex, (iNum - 1) / 6, (iNum - 1) / 3 % 2, (iNum - 1) % 3, i] = BaseData.BaseData.ByteToInt16(bArrRtn, i * 2);
                    }
                }
                return flag;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
