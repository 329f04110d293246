/*
 * Reads blocks of meter values through SharingFunction.GETorSET and decodes them into fields and
 * arrays of a ClsTorterix200300PD19MFM object that the caller owns and passes in. Every method
 * follows one path: size a buffer for its block, pass the connection settings plus "03" and a
 * block-specific second string to GETorSET, then decode the buffer at fixed positions only when
 * the call reports success. Decoding varies by block: word pairs rebuilt into floats, BaseData
 * helpers reading floats or UInt32 values from bytes, single raw bytes, or signed 16-bit values.
 * The methods share no state beyond the target object, and GetSecondValue3 reads that object's
 * VersionArea, so VersionArea must be set first.
 */
using MeterDataStructure;
using BaseData;
using System;
using System.Text;
namespace MeterRW
{
    /// <summary>
    /// Static helpers that read one block of meter data each and copy it into the
    /// ClsTorterix200300PD19MFM object the caller passes in. Each method returns the bool from
    /// SharingFunction.GETorSET, and strMsg carries back whatever message that call sets.
    /// Exceptions are rethrown to the caller. When that happens, none of the zeroing below runs, so
    /// the object keeps whatever it held before.
    /// </summary>
    public partial class Torterix200300PD19MFM
    {
        #region 读第一组数据
        /// <summary>
        /// 读第一组数据
        /// </summary>
        /// <param name="strIP">IP地址</param>
        /// <param name="iPort">端口</param>
        /// <param name="portName">端口名</param>
        /// <param name="baudRate">波特率</param>
        /// <param name="databits">数据位</param>
        /// <param name="parity">校验位</param>
        /// <param name="stopBits">停止位</param>
        /// <param name="iWriteTimeOut">写入超时</param>
        /// <param name="iReadTimeOut">读取超时</param>
        /// <param name="strDeviceAddress">地址</param>
        /// <param name="clsTorterix200300PD19MFM">存值的外部类指针</param>
        /// <param name="strMsg">存返回信息指针</param>
        public static bool GetFirstValue(string strIP, int iPort, string portName, int baudRate, int databits,
            string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress,
            ClsTorterix200300PD19MFM clsTorterix200300PD19MFM,  ref string strMsg)
        {

            // Starts false so the method reports failure unless GETorSET returns true; the value
            // returned at the end is exactly the one GETorSET produced.
            bool bReturn =false  ;

            try
            {
                // 48 registers of 16 bits hold 24 values of two registers each; the loop below
                // takes its bound from this length, so 48 gives the 24 pair indexes the switch
                // handles.
                ushort[] arrRegisters = new ushort[48];
               // Only the second string argument differs between the methods in this class; the
               // buffer is passed by ref and read after the call, so decoding sees whatever
               // GETorSET leaves in it.
               bReturn= SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress,
                    "03", "06", null, ref arrRegisters, ref strMsg);
                // On success all 24 pairs are decoded; on failure the same 24 fields are set to 0,
                // so old readings do not survive a failed read.
                if (bReturn)
                {
                    // Being an Int32, it makes BitConverter.GetBytes return exactly four bytes,
                    // which ToSingle then reads as one float.
                    Int32 Value = 0;
                    // Pair index i runs from 0 to 23, and pair i uses registers 2*i and 2*i+1; for
                    // example i = 6 reads registers 12 and 13 into Ia1.
                    for (int i = 0; i < arrRegisters.Length / 2; i++)
                    {
                        Value = 0;
                        // The first register of each pair is the high half; shifting it left by 16
                        // can set the Int32 sign bit (0x8000 becomes 0x80000000, a negative int),
                        // but only the bit pattern matters here.
                        Value = arrRegisters[2 * i];
                        Value = Value << 16;
                        // The shift left the low 16 bits at zero, so adding a value of at most
                        // 0xFFFF cannot carry and the result equals (high << 16) | low; for
                        // example high 0x4348 and low 0x0000 give 0x43480000.
                        Value = Value + arrRegisters[2 * i + 1];

                        // Each case turns the rebuilt pattern into a float, rounds it, formats it
                        // with a fixed number of decimals and parses it back, so the stored float
                        // carries only those decimals; cases 0 to 8 and 18 to 23 keep three, cases
                        // 9 to 17 keep six, and case 19 ends with two.
                        switch (i)
                        {
                            case 0:
                                // Worked trace: the pattern 0x43480000 is reinterpreted through
                                // GetBytes and ToSingle as 200.0f, rounded to 200.000, formatted
                                // as "200.000" and parsed back to 200f. GetBytes and ToSingle both
                                // use the machine byte order, so the round trip keeps the bit
                                // pattern on any platform.
                                clsTorterix200300PD19MFM.Ua1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(Value), 0), 3).ToString("F3")); break;
                            case 1:
                                clsTorterix200300PD19MFM.Ub1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(Value), 0), 3).ToString("F3")); break;
                            case 2:
                                clsTorterix200300PD19MFM.Uc1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(Value), 0), 3).ToString("F3")); break;
                            case 3:
                                clsTorterix200300PD19MFM.Uab1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(Value), 0), 3).ToString("F3")); break;
                            case 4:
                                clsTorterix200300PD19MFM.Ubc1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(Value), 0), 3).ToString("F3")); break;
                            case 5:
                                clsTorterix200300PD19MFM.Uca1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(Value), 0), 3).ToString("F3")); break;

                            case 6:
                                clsTorterix200300PD19MFM.Ia1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(Value), 0), 3).ToString("F3")); break;
                            case 7:
                                clsTorterix200300PD19MFM.Ib1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(Value), 0), 3).ToString("F3")); break;
                            case 8:
                                clsTorterix200300PD19MFM.Ic1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(Value), 0), 3).ToString("F3")); break;

                            case 9:
                                // Power values keep six decimals rather than three, so a small
                                // magnitude such as 0.0004567 is stored as 0.000457 instead of
                                // collapsing to 0.
                                clsTorterix200300PD19MFM.Pa1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(Value), 0), 6).ToString("F6")); break;
                            case 10:
                                clsTorterix200300PD19MFM.Pb1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(Value), 0), 6).ToString("F6")); break;
                            case 11:
                                clsTorterix200300PD19MFM.Pc1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(Value), 0), 6).ToString("F6")); break;
                            case 12:
                                clsTorterix200300PD19MFM.P1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(Value), 0), 6).ToString("F6")); break;

                            case 13:
                                clsTorterix200300PD19MFM.Qa1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(Value), 0), 6).ToString("F6")); break;
                            case 14:
                                clsTorterix200300PD19MFM.Qb1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(Value), 0), 6).ToString("F6")); break;
                            case 15:
                                clsTorterix200300PD19MFM.Qc1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(Value), 0), 6).ToString("F6")); break;
                            case 16:
                                clsTorterix200300PD19MFM.Q1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(Value), 0), 6).ToString("F6")); break;

                            case 17:
                                clsTorterix200300PD19MFM.S1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(Value), 0), 6).ToString("F6")); break;

                            case 18:
                                // Three decimals again here; for example 0.9876 is rounded to
                                // 0.988 and stored as 0.988f.
                                clsTorterix200300PD19MFM.PF1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(Value), 0), 3).ToString("F3")); break;

                            case 19:
                                // Rounded to three decimals but then formatted with two, so a
                                // reading of 49.987 stays 49.987 after Math.Round, is printed as
                                // "49.99" and is stored as 49.99f; the F2 formatting rounds the
                                // already rounded value a second time.
                                clsTorterix200300PD19MFM.F1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(Value), 0), 3).ToString("F2")); break;

                            // Pairs 20 to 23 are the last the switch handles, and pair 23 reads
                            // registers 46 and 47, the final two of the 48-register buffer.
                            case 20:
                                clsTorterix200300PD19MFM.Ep_plus1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(Value), 0), 3).ToString("F3")); break;
                            case 21:
                                clsTorterix200300PD19MFM.Ep_minus1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(Value), 0), 3).ToString("F3")); break;

                            case 22:
                                clsTorterix200300PD19MFM.Eq_plus1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(Value), 0), 3).ToString("F3")); break;
                            case 23:
                                clsTorterix200300PD19MFM.Eq_minus1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(Value), 0), 3).ToString("F3")); break;
                        }
                    }

                }
                else
                {
                    // Failure path: the 24 fields the switch writes are reset to 0, so callers
                    // must check the returned value and strMsg, not the fields, to tell a failed
                    // read from a meter that reports zeros.
                    clsTorterix200300PD19MFM.Ua1 = 0;
                    clsTorterix200300PD19MFM.Ub1 = 0;
                    clsTorterix200300PD19MFM.Uc1 = 0;
                    clsTorterix200300PD19MFM.Uab1 = 0;
                    clsTorterix200300PD19MFM.Ubc1 = 0;
                    clsTorterix200300PD19MFM.Uca1 = 0;

                    clsTorterix200300PD19MFM.Ia1 = 0;
                    clsTorterix200300PD19MFM.Ib1 = 0;
                    clsTorterix200300PD19MFM.Ic1 = 0;

                    clsTorterix200300PD19MFM.Pa1 = 0;
                    clsTorterix200300PD19MFM.Pb1 = 0;
                    clsTorterix200300PD19MFM.Pc1 = 0;
                    clsTorterix200300PD19MFM.P1 = 0;

                    clsTorterix200300PD19MFM.Qa1 = 0;
                    clsTorterix200300PD19MFM.Qb1 = 0;
                    clsTorterix200300PD19MFM.Qc1 = 0;
                    clsTorterix200300PD19MFM.Q1 = 0;

                    clsTorterix200300PD19MFM.S1 = 0;

                    clsTorterix200300PD19MFM.PF1 = 0;

                    clsTorterix200300PD19MFM.F1 = 0;

                    clsTorterix200300PD19MFM.Ep_plus1 = 0;
                    clsTorterix200300PD19MFM.Ep_minus1 = 0;

                    clsTorterix200300PD19MFM.Eq_plus1 = 0;
                    clsTorterix200300PD19MFM.Eq_minus1 = 0;
                }
            }
            catch (Exception ex) { throw ex; }
            // Returns GETorSET's result unchanged; an exception raised by the call or by decoding
            // reaches the caller instead of a return value.
            return bReturn;
        }
        #endregion
        #region 获取第一类数据的备用
        /// <summary>
        /// 获取第一类数据的备用
        /// </summary>
        /// <param name="strIP">IP地址</param>
        /// <param name="iPort">端口</param>
        /// <param name="portName">端口名</param>
        /// <param name="baudRate">波特率</param>
        /// <param name="databits">数据位</param>
        /// <param name="parity">校验位</param>
        /// <param name="stopBits">停止位</param>
        /// <param name="iWriteTimeOut">写入超时</param>
        /// <param name="iReadTimeOut">读取超时</param>
        /// <param name="strDeviceAddress">地址</param>
        /// <param name="clsTorterix200300PD19MFM">存值的外部类指针</param>
        /// <param name="strMsg">存返回信息指针</param>
        public static bool GetFistValue2(string strIP, int iPort, string portName, int baudRate, int databits,
            string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress,
            ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {

            // Same convention as GetFirstValue: false unless GETorSET succeeds.
            bool bReturn = false;

            try
            {
                // 144 bytes hold exactly 36 four-byte values, laid out back to back with no gaps:
                // 10 in the 2 by 5 grid, 16 in the 4 by 4 grid, 4 single values and 6 in the 2 by
                // 3 grid.
                byte[] arrRegisters = new byte[144];
                // Unlike GetFirstValue, this buffer is a byte array, and the offsets below index
                // it in bytes, four per value.
                bReturn = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress,
                     "03", "B8", null, ref arrRegisters, ref strMsg);
                if (bReturn)
                {
                    // Each block maps a row and column to the byte offset block start + (row *
                    // width + column) * 4; this first block starts at 0 and spans bytes 0 to 39.
                    for (int i = 0; i < 2; i++)
                    {
                        for (int j = 0; j < 5; j++)
                        {
                            // For example i = 1, j = 2 reads offset (1 * 5 + 2) * 4 = 28, the
                            // eighth value of the block.
                            clsTorterix200300PD19MFM.arrEpq_plus_All1[i, j] = BaseData.BaseData.ByteToFloatInverse(arrRegisters, (i * 5 + j) * 4);
                        }
                    }
                    // The second block starts at byte 40, right after the 2 by 5 grid, and spans
                    // bytes 40 to 103.
                    for (int i = 0; i < 4; i++)
                    {
                        for (int j = 0; j < 4; j++)
                        {
                            // For example i = 3, j = 3 reads 40 + 15 * 4 = 100, whose four bytes
                            // end at 103, just before the next block.
                            clsTorterix200300PD19MFM.Epq_JXTT1[i, j] = BaseData.BaseData.ByteToFloatInverse(arrRegisters, 40 + (i * 4 + j) * 4);
                        }
                    }
                    // The four single values occupy bytes 104 to 119; i = 3 reads offset 116.
                    for (int i = 0; i < 4; i++)
                    {
                        clsTorterix200300PD19MFM.Eq_Quadrant1[i] = BaseData.BaseData.ByteToFloatInverse(arrRegisters, 104 + i * 4);
                    }
                    // The last grid starts at byte 120; i = 1, j = 2 reads 120 + 5 * 4 = 140,
                    // whose four bytes end at 143, the final byte, so these fixed offsets need all
                    // 144 bytes to be present.
                    for (int i = 0; i < 2; i++)
                    {
                        for (int j = 0; j < 3; j++)
                        {
                            clsTorterix200300PD19MFM.Epq_ABC1[i, j] = BaseData.BaseData.ByteToFloatInverse(arrRegisters, 120 + (i * 3 + j) * 4);
                        }
                    }
                }
                else
                {
                    // Failure path: the same loop bounds are reused, so exactly the cells decoded
                    // on success are set to 0 here.
                    for (int i = 0; i < 2; i++)
                    {
                        for (int j = 0; j < 5; j++)
                        {
                            clsTorterix200300PD19MFM.arrEpq_plus_All1[i, j] = 0;
                        }
                    }
                    for (int i = 0; i < 4; i++)
                    {
                        for (int j = 0; j < 4; j++)
                        {
                            clsTorterix200300PD19MFM.Epq_JXTT1[i, j] = 0;
                        }
                    }
                    for (int i = 0; i < 4; i++)
                    {
                        clsTorterix200300PD19MFM.Eq_Quadrant1[i] = 0;
                    }
                    for (int i = 0; i < 2; i++)
                    {
                        for (int j = 0; j < 3; j++)
                        {
                            clsTorterix200300PD19MFM.Epq_ABC1[i, j] = 0;
                        }
                    }
                }
            }
            catch (Exception ex) { throw ex; }
            // Returns GETorSET's result; depending on it, the arrays were either decoded or
            // zeroed.
            return bReturn;
        }
        #endregion
        #region 获取第二类数据中的前七个
        /// <summary>
        /// 获取第二类数据中的前七个
        /// </summary>
        /// <param name="strIP">IP地址</param>
        /// <param name="iPort">端口</param>
        /// <param name="portName">端口名</param>
        /// <param name="baudRate">波特率</param>
        /// <param name="databits">数据位</param>
        /// <param name="parity">校验位</param>
        /// <param name="stopBits">停止位</param>
        /// <param name="iWriteTimeOut">写入超时</param>
        /// <param name="iReadTimeOut">读取超时</param>
        /// <param name="strDeviceAddress">地址</param>
        /// <param name="clsTorterix200300PD19MFM">存值的外部类指针</param>
        /// <param name="strMsg">存返回信息指针</param>
        public static bool GetSecondValue1(string strIP, int iPort, string portName, int baudRate, int databits,
            string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress,
            ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {

            // Same false-until-success convention as the methods above.
            bool bReturn = false;

            try
            {
                // Eight bytes are requested but only the first seven are used; byte 7 is never
                // read.
                byte[] arrRegisters = new byte[8];
                bReturn = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress,
                     "03", "100", null, ref arrRegisters, ref strMsg);
                // There is no failure branch here: on a false result the seven date and time
                // fields keep the values they held before, unlike most other methods, which zero
                // their fields.
                if (bReturn)
                {
                    // Bytes 0 to 6 are copied in order with no scaling or decoding, so whatever
                    // encoding the meter uses for each byte is carried into these fields
                    // unchanged.
                    clsTorterix200300PD19MFM.Year = arrRegisters[0];
                    clsTorterix200300PD19MFM.Month = arrRegisters[1];
                    clsTorterix200300PD19MFM.Day = arrRegisters[2];
                    clsTorterix200300PD19MFM.Hour = arrRegisters[3];
                    clsTorterix200300PD19MFM.Minute = arrRegisters[4];
                    clsTorterix200300PD19MFM.Second = arrRegisters[5];
                    clsTorterix200300PD19MFM.Week = arrRegisters[6];
                }
            }
            catch (Exception ex) { throw ex; }
            // Returns GETorSET's result; since nothing is reset on failure, callers that need to
            // know whether the date fields are current must check it.
            return bReturn;
        }
        #endregion
        #region 获取第二类数据中的后七个
        /// <summary>
        /// 获取第二类数据中的后七个
        /// </summary>
        /// <param name="strIP">IP地址</param>
        /// <param name="iPort">端口</param>
        /// <param name="portName">端口名</param>
        /// <param name="baudRate">波特率</param>
        /// <param name="databits">数据位</param>
        /// <param name="parity">校验位</param>
        /// <param name="stopBits">停止位</param>
        /// <param name="iWriteTimeOut">写入超时</param>
        /// <param name="iReadTimeOut">读取超时</param>
        /// <param name="strDeviceAddress">地址</param>
        /// <param name="clsTorterix200300PD19MFM">存值的外部类指针</param>
        /// <param name="strMsg">存返回信息指针</param>
        public static bool GetSecondValue2(string strIP, int iPort, string portName, int baudRate, int databits,
            string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress,
            ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {

            // Same false-until-success convention as the methods above.
            bool bReturn = false;

            try
            {
                // 27 signed 16-bit values at indexes 0 to 26; the switch below handles 26 of them.
                Int16[] arrRegisters = new Int16[27];
                // The element type here is Int16, so each register arrives as a signed value and
                // is stored without any scaling.
                bReturn = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress,
                      "03", "106", null, ref arrRegisters, ref strMsg);
                if (bReturn)
                {
                    // Any index without a matching case is passed over silently, so only the
                    // listed positions reach the object.
                    for (int i = 0; i < arrRegisters.Length; i++)
                    {
                        // Index 9 has no case, so the value at that position is read but never
                        // stored; every other index from 0 to 26 maps to exactly one field.
                        switch (i)
                        {
                            case 0:
                                // Each Int16 reaches its field through an implicit conversion,
                                // which keeps the sign, so a register holding 0xFFFF is stored as
                                // -1.
                                clsTorterix200300PD19MFM.Ua2 = arrRegisters[i]; break;
                            case 1:
                                clsTorterix200300PD19MFM.Ub2 = arrRegisters[i]; break;
                            case 2:
                                clsTorterix200300PD19MFM.Uc2 = arrRegisters[i]; break;
                            case 3:
                                clsTorterix200300PD19MFM.Uab2 = arrRegisters[i]; break;
                            case 4:
                                clsTorterix200300PD19MFM.Ubc2 = arrRegisters[i]; break;
                            case 5:
                                clsTorterix200300PD19MFM.Uca2 = arrRegisters[i]; break;
                            case 6:
                                clsTorterix200300PD19MFM.Ia2 = arrRegisters[i]; break;
                            case 7:
                                clsTorterix200300PD19MFM.Ib2 = arrRegisters[i]; break;
                            case 8:
                                clsTorterix200300PD19MFM.Ic2 = arrRegisters[i]; break;
                            // The jump from 8 to 10 is where index 9 is skipped; moving these case
                            // labels would attach the later fields to different registers.
                            case 10:
                                clsTorterix200300PD19MFM.Pa2 = arrRegisters[i]; break;
                            case 11:
                                clsTorterix200300PD19MFM.Pb2 = arrRegisters[i]; break;
                            case 12:
                                clsTorterix200300PD19MFM.Pc2 = arrRegisters[i]; break;
                            case 13:
                                clsTorterix200300PD19MFM.P2 = arrRegisters[i]; break;
                            case 14:
                                clsTorterix200300PD19MFM.Qa2 = arrRegisters[i]; break;
                            case 15:
                                clsTorterix200300PD19MFM.Qb2 = arrRegisters[i]; break;
                            case 16:
                                clsTorterix200300PD19MFM.Qc2 = arrRegisters[i]; break;
                            case 17:
                                clsTorterix200300PD19MFM.Q2 = arrRegisters[i]; break;
                            case 18:
                                clsTorterix200300PD19MFM.Sa2 = arrRegisters[i]; break;
                            case 19:
                                clsTorterix200300PD19MFM.Sb2 = arrRegisters[i]; break;
                            case 20:
                                clsTorterix200300PD19MFM.Sc2 = arrRegisters[i]; break;
                            case 21:
                                clsTorterix200300PD19MFM.S2 = arrRegisters[i]; break;
                            case 22:
                                clsTorterix200300PD19MFM.PFa2 = arrRegisters[i]; break;
                            case 23:
                                clsTorterix200300PD19MFM.PFb2 = arrRegisters[i]; break;
                            case 24:
                                clsTorterix200300PD19MFM.PFc2 = arrRegisters[i]; break;
                            case 25:
                                clsTorterix200300PD19MFM.PF2 = arrRegisters[i]; break;
                            case 26:
                                // Index 26 is the last element of the 27-element buffer.
                                clsTorterix200300PD19MFM.F2 = arrRegisters[i]; break;
                        }
                    }
                }
                else
                {
                    // Failure path: exactly the 26 fields the switch can set are reset to 0; index
                    // 9 has no field, so none is missed.
                    clsTorterix200300PD19MFM.Ua2 = 0;
                    clsTorterix200300PD19MFM.Ub2 = 0;
                    clsTorterix200300PD19MFM.Uc2 = 0;
                    clsTorterix200300PD19MFM.Uab2 = 0;
                    clsTorterix200300PD19MFM.Ubc2 = 0;
                    clsTorterix200300PD19MFM.Uca2 = 0;
                    clsTorterix200300PD19MFM.Ia2 = 0;
                    clsTorterix200300PD19MFM.Ib2 = 0;
                    clsTorterix200300PD19MFM.Ic2 = 0;
                    clsTorterix200300PD19MFM.Pa2 = 0;
                    clsTorterix200300PD19MFM.Pb2 = 0;
                    clsTorterix200300PD19MFM.Pc2 = 0;
                    clsTorterix200300PD19MFM.P2 = 0;
                    clsTorterix200300PD19MFM.Qa2 = 0;
                    clsTorterix200300PD19MFM.Qb2 = 0;
                    clsTorterix200300PD19MFM.Qc2 = 0;
                    clsTorterix200300PD19MFM.Q2 = 0;
                    clsTorterix200300PD19MFM.Sa2 = 0;
                    clsTorterix200300PD19MFM.Sb2 = 0;
                    clsTorterix200300PD19MFM.Sc2 = 0;
                    clsTorterix200300PD19MFM.S2 = 0;
                    clsTorterix200300PD19MFM.PFa2 = 0;
                    clsTorterix200300PD19MFM.PFb2 = 0;
                    clsTorterix200300PD19MFM.PFc2 = 0;
                    clsTorterix200300PD19MFM.PF2 = 0;
                    clsTorterix200300PD19MFM.F2 = 0;
                }
            }
            catch (Exception ex) { throw ex; }
            // Returns GETorSET's result unchanged.
            return bReturn;
        }
        #endregion
        #region 获取第二类数据中的后十四个
        /// <summary>
        /// 获取第二类数据中的后十四个
        /// </summary>
        /// <param name="strIP">IP地址</param>
        /// <param name="iPort">端口</param>
        /// <param name="portName">端口名</param>
        /// <param name="baudRate">波特率</param>
        /// <param name="databits">数据位</param>
        /// <param name="parity">校验位</param>
        /// <param name="stopBits">停止位</param>
        /// <param name="iWriteTimeOut">写入超时</param>
        /// <param name="iReadTimeOut">读取超时</param>
        /// <param name="strDeviceAddress">地址</param>
        /// <param name="clsTorterix200300PD19MFM">存值的外部类指针</param>
        /// <param name="strMsg">存返回信息指针</param>
        public static bool GetSecondValue3(string strIP, int iPort, string portName, int baudRate, int databits,
            string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress,
            ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {

            // Same false-until-success convention as the methods above.
            bool bReturn = false;

            try
            {
                // 220 bytes hold 55 four-byte slots at offsets 0 to 216; the branches below read
                // at most 54 of them, and neither reads the slot at offset 56.
                byte[] arrRegisters = new byte[220];
                // The UInt32 values below are read from this byte buffer at explicit byte offsets
                // through BaseData.ByteToUInt32.
                bReturn = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress,
                      "03", "122", null, ref arrRegisters, ref strMsg);

                // There is no failure branch: on a false result none of the fields or arrays below
                // are touched, so they keep their previous contents.
                if (bReturn)
                {
                    
                    // The layout depends on VersionArea, compared case-insensitively through
                    // ToLower, so "TH" also matches; a null VersionArea throws a
                    // NullReferenceException, which the catch rethrows, and any other value takes
                    // the default branch.
                    switch (clsTorterix200300PD19MFM.VersionArea.ToLower())
                    {
                        // For "th" only the slots from offset 60 to 216 are decoded; the fourteen
                        // scalar fields that the default branch fills from offsets 0 to 52 are
                        // left as they were.
                        case "th":
                            // Each index k of Ep_plus, Ep_minus, Eq_plus and Eq_minus takes a
                            // 16-byte group starting at 60 + 16 * k, so index 2 starts at 92 and
                            // index 3 at 108.
                            clsTorterix200300PD19MFM.Ep_plus[0] = BaseData.BaseData.ByteToUInt32(arrRegisters,60);
                            clsTorterix200300PD19MFM.Ep_minus[0] = BaseData.BaseData.ByteToUInt32(arrRegisters, 64);
                            clsTorterix200300PD19MFM.Eq_plus[0] = BaseData.BaseData.ByteToUInt32(arrRegisters, 68);
                            clsTorterix200300PD19MFM.Eq_minus[0] = BaseData.BaseData.ByteToUInt32(arrRegisters, 72);

                            clsTorterix200300PD19MFM.Ep_plus[1] = BaseData.BaseData.ByteToUInt32(arrRegisters, 76);
                            clsTorterix200300PD19MFM.Ep_minus[1] = BaseData.BaseData.ByteToUInt32(arrRegisters, 80);
                            clsTorterix200300PD19MFM.Eq_plus[1] = BaseData.BaseData.ByteToUInt32(arrRegisters, 84);
                            clsTorterix200300PD19MFM.Eq_minus[1] = BaseData.BaseData.ByteToUInt32(arrRegisters, 88);

                            clsTorterix200300PD19MFM.Ep_plus[2] = BaseData.BaseData.ByteToUInt32(arrRegisters, 92);
                            clsTorterix200300PD19MFM.Ep_minus[2] = BaseData.BaseData.ByteToUInt32(arrRegisters, 96);
                            clsTorterix200300PD19MFM.Eq_plus[2] = BaseData.BaseData.ByteToUInt32(arrRegisters, 100);
                            clsTorterix200300PD19MFM.Eq_minus[2] = BaseData.BaseData.ByteToUInt32(arrRegisters, 104);

                            clsTorterix200300PD19MFM.Ep_plus[3] = BaseData.BaseData.ByteToUInt32(arrRegisters, 108);
                            clsTorterix200300PD19MFM.Ep_minus[3] = BaseData.BaseData.ByteToUInt32(arrRegisters, 112);
                            clsTorterix200300PD19MFM.Eq_plus[3] = BaseData.BaseData.ByteToUInt32(arrRegisters, 116);
                            clsTorterix200300PD19MFM.Eq_minus[3] = BaseData.BaseData.ByteToUInt32(arrRegisters, 120);

                            // The four Eq_Quadrant values follow directly at 124 to 136, after the
                            // last group ends at byte 123.
                            clsTorterix200300PD19MFM.Eq_Quadrant[0] = BaseData.BaseData.ByteToUInt32(arrRegisters, 124);
                            clsTorterix200300PD19MFM.Eq_Quadrant[1] = BaseData.BaseData.ByteToUInt32(arrRegisters, 128);
                            clsTorterix200300PD19MFM.Eq_Quadrant[2] = BaseData.BaseData.ByteToUInt32(arrRegisters, 132);
                            clsTorterix200300PD19MFM.Eq_Quadrant[3] = BaseData.BaseData.ByteToUInt32(arrRegisters, 136);

                            // Ep_ABC takes 140, 144 and 148, and Eq_ABC takes 152, 156 and 160,
                            // three consecutive slots each.
                            clsTorterix200300PD19MFM.Ep_ABC[0] = BaseData.BaseData.ByteToUInt32(arrRegisters, 140);
                            clsTorterix200300PD19MFM.Ep_ABC[1] = BaseData.BaseData.ByteToUInt32(arrRegisters, 144);
                            clsTorterix200300PD19MFM.Ep_ABC[2] = BaseData.BaseData.ByteToUInt32(arrRegisters, 148);
                            clsTorterix200300PD19MFM.Eq_ABC[0] = BaseData.BaseData.ByteToUInt32(arrRegisters, 152);
                            clsTorterix200300PD19MFM.Eq_ABC[1] = BaseData.BaseData.ByteToUInt32(arrRegisters, 156);
                            clsTorterix200300PD19MFM.Eq_ABC[2] = BaseData.BaseData.ByteToUInt32(arrRegisters, 160);

                            // PulseQty[k] sits at 164 + 4 * k, so k = 13 reads 216, whose four
                            // bytes end at 219, the last byte of the buffer.
                            clsTorterix200300PD19MFM.PulseQty[0] = BaseData.BaseData.ByteToUInt32(arrRegisters, 164);
                            clsTorterix200300PD19MFM.PulseQty[1] = BaseData.BaseData.ByteToUInt32(arrRegisters, 168);
                            clsTorterix200300PD19MFM.PulseQty[2] = BaseData.BaseData.ByteToUInt32(arrRegisters, 172);
                            clsTorterix200300PD19MFM.PulseQty[3] = BaseData.BaseData.ByteToUInt32(arrRegisters, 176);
                            clsTorterix200300PD19MFM.PulseQty[4] = BaseData.BaseData.ByteToUInt32(arrRegisters, 180);
                            clsTorterix200300PD19MFM.PulseQty[5] = BaseData.BaseData.ByteToUInt32(arrRegisters, 184);
                            clsTorterix200300PD19MFM.PulseQty[6] = BaseData.BaseData.ByteToUInt32(arrRegisters, 188);
                            clsTorterix200300PD19MFM.PulseQty[7] = BaseData.BaseData.ByteToUInt32(arrRegisters, 192);
                            clsTorterix200300PD19MFM.PulseQty[8] = BaseData.BaseData.ByteToUInt32(arrRegisters, 196);
                            clsTorterix200300PD19MFM.PulseQty[9] = BaseData.BaseData.ByteToUInt32(arrRegisters, 200);
                            clsTorterix200300PD19MFM.PulseQty[10] = BaseData.BaseData.ByteToUInt32(arrRegisters, 204);
                            clsTorterix200300PD19MFM.PulseQty[11] = BaseData.BaseData.ByteToUInt32(arrRegisters, 208);
                            clsTorterix200300PD19MFM.PulseQty[12] = BaseData.BaseData.ByteToUInt32(arrRegisters, 212);
                            clsTorterix200300PD19MFM.PulseQty[13] = BaseData.BaseData.ByteToUInt32(arrRegisters, 216);
                            // Leaves the outer switch; C# does not allow control to fall from this
                            // section into the default section.
                            break;
                        // Default branch: walks every byte index and relies on the inner switch to
                        // act only on the listed offsets, giving the same results for 60 to 216 as
                        // the "th" branch plus the scalar fields at 0 to 52.
                        default:
                            // The loop runs 220 times, but only 54 indexes match a case; all
                            // others, including 56 and every index that is not a multiple of 4,
                            // fall through without effect.
                            for (int i = 0; i < arrRegisters.Length; i++)
                            {
                                // The case label is also the offset passed to ByteToUInt32, so
                                // each field's position in the buffer equals its case value; for
                                // example case 20 reads bytes 20 to 23.
                                switch (i)
                                {
                                    // Offsets 0 to 12 fill four scalar values in consecutive
                                    // slots.
                                    case 0:
                                        clsTorterix200300PD19MFM.Ep_plus2 = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;
                                    case 4:
                                        clsTorterix200300PD19MFM.Ep_minus2 = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;
                                    case 8:
                                        clsTorterix200300PD19MFM.Eq_plus2 = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;
                                    case 12:
                                        clsTorterix200300PD19MFM.Eq_minus2 = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;
                                    case 16:
                                        // Offsets 16 to 32 and 36 to 52 fill two runs of five
                                        // scalar values; 52 is the last scalar slot, and the next
                                        // case jumps to 60.
                                        clsTorterix200300PD19MFM.AllMonthAll = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;
                                    case 20:
                                        clsTorterix200300PD19MFM.AllMonthTine = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;
                                    case 24:
                                        clsTorterix200300PD19MFM.AllMonthPeak = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;
                                    case 28:
                                        clsTorterix200300PD19MFM.AllMonthFlat = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;
                                    case 32:
                                        clsTorterix200300PD19MFM.AllMonthLow = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;
                                    case 36:
                                        clsTorterix200300PD19MFM.NoneMonthAll = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;
                                    case 40:
                                        clsTorterix200300PD19MFM.NoneMonthTine = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;
                                    case 44:
                                        clsTorterix200300PD19MFM.NoneMonthPeak = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;
                                    case 48:
                                        clsTorterix200300PD19MFM.NoneMonthFlat = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;
                                    case 52:
                                        clsTorterix200300PD19MFM.NoneMonthLow = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;
                                    #region =================
                                    // From here on, the offsets and targets match the "th" branch
                                    // one for one, so a change to this layout has to be made in
                                    // both branches.
                                    case 60:
                                        clsTorterix200300PD19MFM.Ep_plus[0] = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;
                                    case 64:
                                        clsTorterix200300PD19MFM.Ep_minus[0] = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;
                                    case 68:
                                        clsTorterix200300PD19MFM.Eq_plus[0] = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;
                                    case 72:
                                        clsTorterix200300PD19MFM.Eq_minus[0] = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;

                                    case 76:
                                        clsTorterix200300PD19MFM.Ep_plus[1] = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;
                                    case 80:
                                        clsTorterix200300PD19MFM.Ep_minus[1] = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;
                                    case 84:
                                        clsTorterix200300PD19MFM.Eq_plus[1] = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;
                                    case 88:
                                        clsTorterix200300PD19MFM.Eq_minus[1] = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;

                                    case 92:
                                        clsTorterix200300PD19MFM.Ep_plus[2] = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;
                                    case 96:
                                        clsTorterix200300PD19MFM.Ep_minus[2] = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;
                                    case 100:
                                        clsTorterix200300PD19MFM.Eq_plus[2] = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;
                                    case 104:
                                        clsTorterix200300PD19MFM.Eq_minus[2] = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;

                                    case 108:
                                        clsTorterix200300PD19MFM.Ep_plus[3] = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;
                                    case 112:
                                        clsTorterix200300PD19MFM.Ep_minus[3] = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;
                                    case 116:
                                        clsTorterix200300PD19MFM.Eq_plus[3] = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;
                                    case 120:
                                        clsTorterix200300PD19MFM.Eq_minus[3] = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;

                                    case 124:
                                        clsTorterix200300PD19MFM.Eq_Quadrant[0] = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;
                                    case 128:
                                        clsTorterix200300PD19MFM.Eq_Quadrant[1] = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;
                                    case 132:
                                        clsTorterix200300PD19MFM.Eq_Quadrant[2] = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;
                                    case 136:
                                        clsTorterix200300PD19MFM.Eq_Quadrant[3] = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;

                                    case 140:
                                        clsTorterix200300PD19MFM.Ep_ABC[0] = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;
                                    case 144:
                                        clsTorterix200300PD19MFM.Ep_ABC[1] = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;
                                    case 148:
                                        clsTorterix200300PD19MFM.Ep_ABC[2] = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;
                                    case 152:
                                        clsTorterix200300PD19MFM.Eq_ABC[0] = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;
                                    case 156:
                                        clsTorterix200300PD19MFM.Eq_ABC[1] = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;
                                    case 160:
                                        clsTorterix200300PD19MFM.Eq_ABC[2] = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;

                                    case 164:
                                        clsTorterix200300PD19MFM.PulseQty[0] = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;
                                    case 168:
                                        clsTorterix200300PD19MFM.PulseQty[1] = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;
                                    case 172:
                                        clsTorterix200300PD19MFM.PulseQty[2] = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;
                                    case 176:
                                        clsTorterix200300PD19MFM.PulseQty[3] = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;
                                    case 180:
                                        clsTorterix200300PD19MFM.PulseQty[4] = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;
                                    case 184:
                                        clsTorterix200300PD19MFM.PulseQty[5] = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;
                                    case 188:
                                        clsTorterix200300PD19MFM.PulseQty[6] = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;
                                    case 192:
                                        clsTorterix200300PD19MFM.PulseQty[7] = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;
                                    case 196:
                                        clsTorterix200300PD19MFM.PulseQty[8] = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;
                                    case 200:
                                        clsTorterix200300PD19MFM.PulseQty[9] = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;
                                    case 204:
                                        clsTorterix200300PD19MFM.PulseQty[10] = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;
                                    case 208:
                                        clsTorterix200300PD19MFM.PulseQty[11] = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;
                                    case 212:
                                        clsTorterix200300PD19MFM.PulseQty[12] = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;
                                    case 216:
                                        clsTorterix200300PD19MFM.PulseQty[13] = BaseData.BaseData.ByteToUInt32(arrRegisters, i); break;
                                        #endregion
                                }
                            }
                            break;
                    }
                }
            }
            catch (Exception ex) { throw ex; }
            // Returns GETorSET's result; since nothing is reset on failure, it is the only sign of
            // whether the fields above hold fresh values.
            return bReturn;
        }
        #endregion
    }
}
