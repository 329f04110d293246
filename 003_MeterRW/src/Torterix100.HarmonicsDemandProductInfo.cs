/*
 * Reads blocks of values from a Torterix100 meter through SharingFunction.GETorSET and unpacks
 * them into fields of a caller-supplied ClsTorterix100. Each of the four static methods makes one
 * request with function code "03" at a fixed start address string ("400", "600" or "700"). It
 * passes a typed buffer by ref and passes the connection settings straight through. When the read
 * succeeds it copies buffer positions into fields; when it fails it writes nothing and leaves
 * strMsg as GETorSET set it. The only state the methods share is the ClsTorterix100 instance.
 * GetDemandMaxMin and GetDemandMaxMin2 both read from "600" and both write Pdem, Qdem and Sdem, so
 * the later call's values remain.
 */
using System;
using System.Text;
using MeterDataStructure;

namespace MeterRW
{
    public partial class Torterix100
    {
        /// <summary>
        /// 获取谐波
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
        /// <param name="clsTorterix100"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetHarmonicWave(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress,
                                       ClsTorterix100 clsTorterix100, ref string strMsg)
        {
            // This method returns true only when GETorSET reports success. The caller must pass a
            // non-null clsTorterix100 whose arrays are already allocated with at least 2x3 for
            // THD_All and H and 7 entries for each HR array, or the assignments below throw.
            bool bRel = false;
            // Exceptions from the read or from the unpacking are not handled here; the catch
            // passes them on to the caller, so a caller sees either a bool result or an exception.
            try
            {


                // 54 words are 6 THD values, 6 H values and 7 harmonic orders for each of six
                // channels (6 + 6 + 7 × 6 = 54).
                ushort[] usRead = new ushort[54];
                // usRead is passed by ref, and the loop below takes its bound from whatever array
                // comes back, not from the 54 allocated here.
                bRel = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "400", null, ref usRead, ref strMsg);


                if (bRel)
                {
                    // Each index is handled by exactly one case. An index past 53 matches no case
                    // and is skipped. A shorter returned array leaves the later fields with their
                    // previous values.
                    for (int i = 0; i < usRead.Length; i++)
                    {
                        switch (i)
                        {
                            // Indices 0 to 5 fill THD_All row by row, index i going to [i / 3, i %
                            // 3]; for example, index 4 goes to [1, 1].
                            case 0:
                                clsTorterix100.THD_All[0,0] = usRead[i];

                                break;
                            case 1:
                                clsTorterix100.THD_All[0, 1] = usRead[i];
                                break;
                            case 2:
                                clsTorterix100.THD_All[0, 2] = usRead[i];
                                break;
                            case 3:
                                clsTorterix100.THD_All[1, 0] = usRead[i];
                                break;
                            case 4:
                                clsTorterix100.THD_All[1, 1] = usRead[i];
                                break;
                            case 5:
                                clsTorterix100.THD_All[1, 2] = usRead[i];
                                break;
                            // Indices 6 to 11 fill H the same way, offset by 6; for example, index
                            // 9 gives 9 - 6 = 3, which goes to [1, 0].
                            case 6:
                                clsTorterix100.H[0, 0] = usRead[i];
                                break;
                            case 7:
                                clsTorterix100.H[0, 1] = usRead[i];
                                break;
                            case 8:
                                clsTorterix100.H[0, 2] = usRead[i];
                                break;
                            case 9:
                                clsTorterix100.H[1, 0] = usRead[i];
                                break;
                            case 10:
                                clsTorterix100.H[1, 1] = usRead[i];
                                break;
                            case 11:
                                clsTorterix100.H[1, 2] = usRead[i];
                                break;

                            // From index 12 on, the words come in groups of six, one group per
                            // harmonic order. The order is (i - 12) / 6 and the channel is (i -
                            // 12) % 6, in the sequence Ua, Ub, Uc, Ia, Ib, Ic. For example, index
                            // 31 gives 19, so order 3 and channel 1, which is HRUb[3].
                            case 12:
                                clsTorterix100.HRUa[0] = usRead[i];
                                break;
                            case 13:
                                clsTorterix100.HRUb[0] = usRead[i];
                                break;
                            case 14:
                                clsTorterix100.HRUc[0] = usRead[i];
                                break;
                            case 15:
                                clsTorterix100.HRIa[0] = usRead[i];
                                break;
                            case 16:
                                clsTorterix100.HRIb[0] = usRead[i];
                                break;
                            case 17:
                                clsTorterix100.HRIc[0] = usRead[i];
                                break;

                            case 18:
                                clsTorterix100.HRUa[1] = usRead[i];
                                break;
                            case 19:
                                clsTorterix100.HRUb[1] = usRead[i];
                                break;
                            case 20:
                                clsTorterix100.HRUc[1] = usRead[i];
                                break;
                            case 21:
                                clsTorterix100.HRIa[1] = usRead[i];
                                break;
                            case 22:
                                clsTorterix100.HRIb[1] = usRead[i];
                                break;
                            case 23:
                                clsTorterix100.HRIc[1] = usRead[i];
                                break;

                            case 24:
                                clsTorterix100.HRUa[2] = usRead[i];
                                break;
                            case 25:
                                clsTorterix100.HRUb[2] = usRead[i];
                                break;
                            case 26:
                                clsTorterix100.HRUc[2] = usRead[i];
                                break;
                            case 27:
                                clsTorterix100.HRIa[2] = usRead[i];
                                break;
                            case 28:
                                clsTorterix100.HRIb[2] = usRead[i];
                                break;
                            case 29:
                                clsTorterix100.HRIc[2] = usRead[i];
                                break;

                            case 30:
                                clsTorterix100.HRUa[3] = usRead[i];
                                break;
                            case 31:
                                clsTorterix100.HRUb[3] = usRead[i];
                                break;
                            case 32:
                                clsTorterix100.HRUc[3] = usRead[i];
                                break;
                            case 33:
                                clsTorterix100.HRIa[3] = usRead[i];
                                break;
                            case 34:
                                clsTorterix100.HRIb[3] = usRead[i];
                                break;
                            case 35:
                                clsTorterix100.HRIc[3] = usRead[i];
                                break;

                            case 36:
                                clsTorterix100.HRUa[4] = usRead[i];
                                break;
                            case 37:
                                clsTorterix100.HRUb[4] = usRead[i];
                                break;
                            case 38:
                                clsTorterix100.HRUc[4] = usRead[i];
                                break;
                            case 39:
                                clsTorterix100.HRIa[4] = usRead[i];
                                break;
                            case 40:
                                clsTorterix100.HRIb[4] = usRead[i];
                                break;
                            case 41:
                                clsTorterix100.HRIc[4] = usRead[i];
                                break;

                            case 42:
                                clsTorterix100.HRUa[5] = usRead[i];
                                break;
                            case 43:
                                clsTorterix100.HRUb[5] = usRead[i];
                                break;
                            case 44:
                                clsTorterix100.HRUc[5] = usRead[i];
                                break;
                            case 45:
                                clsTorterix100.HRIa[5] = usRead[i];
                                break;
                            case 46:
                                clsTorterix100.HRIb[5] = usRead[i];
                                break;
                            case 47:
                                clsTorterix100.HRIc[5] = usRead[i];
                                break;

                            // Indices 48 to 53 are the seventh and last group and bring the total
                            // to the 54 words read.
                            case 48:
                                clsTorterix100.HRUa[6] = usRead[i];
                                break;
                            case 49:
                                clsTorterix100.HRUb[6] = usRead[i];
                                break;
                            case 50:
                                clsTorterix100.HRUc[6] = usRead[i];
                                break;
                            case 51:
                                clsTorterix100.HRIa[6] = usRead[i];
                                break;
                            case 52:
                                clsTorterix100.HRIb[6] = usRead[i];
                                break;
                            case 53:
                                clsTorterix100.HRIc[6] = usRead[i];
                                break;
                        }
                    }

                }

                // The result is the value GETorSET returned. When it is false, this method has
                // written no field of clsTorterix100.
                return bRel;
            }
            catch (Exception ex)
            {

                // The exception object that was caught is thrown again unchanged, so callers must
                // be ready for communication or indexing exceptions as well as a false result.
                throw ex;
            }
        }


        /// <summary>
        /// 获取最大需量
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
        /// <param name="clsTorterix100"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetDemandMaxMin(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress,
                                      ClsTorterix100 clsTorterix100, ref string strMsg)
        {
            // clsTorterix100 must not be null. On a failed read none of the max or demand fields are
            // written.
            bool bRel = false;
            try
            {


                // The buffer is short rather than ushort, so every field below receives a signed
                // 16-bit value. There are 11 elements, one per field.
                short[] usRead = new short[11];
                // This uses the same start address "600" as GetDemandMaxMin2, which passes a
                // byte[198] buffer instead of short[11].
                bRel = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "600", null, ref usRead, ref strMsg);


                if (bRel)
                {
                    for (int i = 0; i < usRead.Length; i++)
                    {
                        switch (i)
                        {
                            // Positions 0 to 4 hold the five maxima Umax, Imax, Pmax, Qmax and
                            // Smax. Positions 5 to 10 hold three pairs, each a current demand
                            // followed by its maximum: P at 5 and 6, Q at 7 and 8, S at 9 and 10.
                            case 0:
                                clsTorterix100.Umax = usRead[i];

                                break;
                            case 1:
                                clsTorterix100.Imax = usRead[i];
                                break;
                            case 2:
                                clsTorterix100.Pmax = usRead[i];
                                break;
                            case 3:
                                clsTorterix100.Qmax = usRead[i];
                                break;
                            case 4:
                                clsTorterix100.Smax = usRead[i];
                                break;
                            case 5:
                                // Pdem, Qdem and Sdem are also written by GetDemandMaxMin2 from
                                // bytes 192 to 197, so whichever of the two methods runs last sets
                                // them. Pdemmax, Qdemmax and Sdemmax are written only here.
                                clsTorterix100.Pdem = usRead[i];
                                break;
                            case 6:
                                clsTorterix100.Pdemmax = usRead[i];
                                break;
                            case 7:
                                clsTorterix100.Qdem = usRead[i];
                                break;
                            case 8:
                                clsTorterix100.Qdemmax = usRead[i];
                                break;
                            case 9:
                                clsTorterix100.Sdem = usRead[i];
                                break;
                            case 10:
                                clsTorterix100.Sdemmax = usRead[i];
                                break;

                        }
                    }

                }

                // The result is true only when GETorSET succeeded, and only then have all 11
                // fields been updated together.
                return bRel;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }



        /// <summary>
        /// 获取最大需量2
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
        /// <param name="clsTorterix100"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetDemandMaxMin2(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress,
                                     ClsTorterix100 clsTorterix100, ref string strMsg)
        {
            // This method reads 198 bytes from "600" and splits them into 24 eight-byte records,
            // which fill a 3 × 8 table of maxima with their timestamps. Three 16-bit demand values
            // follow the records. clsTorterix100 must not be null, and DemanMax and DemanMaxTime
            // must be allocated at least [3, 8], or the writes below throw.
            bool bRel = false;
            try
            {


                // The buffer holds 24 records of 8 bytes plus 3 values of 2 bytes: 192 + 6 = 198.
                byte[] usRead = new byte[198];
                bRel = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "600", null, ref usRead, ref strMsg);


                if (bRel)
                {

                    // index is recomputed on every inner pass; the value set here is never used.
                    int index = 0;
                    for (int i = 0; i < 3; i++)
                    {

                        for (int j = 0; j < 8; j++)
                        {
                            // This is the byte offset of record (i, j) in row-major order. For
                            // example, i = 1 and j = 2 give (8 + 2) × 8 = 80, so the value comes
                            // from bytes 80 to 81 and the timestamp from bytes 82 to 87. The last
                            // record, i = 2 and j = 7, starts at 184 and ends at 191, which leaves
                            // 192 onward for the demand values.
                            index = (i * 8 + j) * 8;

                            // The first two bytes of each record form the maximum. Byte order is
                            // whatever BaseData.ByteToUInt16 uses.
                            clsTorterix100.DemanMax[i, j] = BaseData.BaseData.ByteToUInt16(usRead, index);

                            // The next six bytes are year, month, day, hour, minute and second. In
                            // the custom format "2000", the 2 is a literal followed by three zero
                            // placeholders, so a year byte of 7 prints as 2007 and 123 prints as
                            // 2123. The other five bytes are padded to two digits. No check is
                            // made on the values, so an all-zero record yields "2000-00-00
                            // 00:00:00".
                            clsTorterix100.DemanMaxTime[i, j] = usRead[index + 2].ToString("2000") + "-" + usRead[index + 3].ToString("00") + "-" + usRead[index + 4].ToString("00") + " " + usRead[index + 5].ToString("00") + ":" + usRead[index + 6].ToString("00") + ":" + usRead[index + 7].ToString("00");

                        }
                    }

                    // The three values after the records, at 192, 194 and 196, overwrite Pdem,
                    // Qdem and Sdem. Their maxima fields are not touched by this method.
                    clsTorterix100.Pdem = BaseData.BaseData.ByteToUInt16(usRead, 192);
                    clsTorterix100.Qdem = BaseData.BaseData.ByteToUInt16(usRead, 194);
                    clsTorterix100.Sdem = BaseData.BaseData.ByteToUInt16(usRead, 196);


                }

                // When the result is false, none of DemanMax, DemanMaxTime, Pdem, Qdem or Sdem has
                // been changed.
                return bRel;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }


        /// <summary>
        /// 获取产品描述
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
        /// <param name="clsTorterix100"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetProductInfo(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress,
                                    ClsTorterix100 clsTorterix100, ref string strMsg)
        {
            // This method reads 64 bytes from "700" as two fixed 32-byte text fields: the meter
            // type first and the software version second.
            bool bRel = false;
            try
            {


                // The buffer holds two 32-byte fields, so 2 × 32 = 64.
                byte[] usRead = new byte[64];
                bRel = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "700", null, ref usRead, ref strMsg);


                if (bRel)
                {
                    // Encoding.Default is the system ANSI code page on .NET Framework and UTF-8 on
                    // .NET Core and later, so bytes outside ASCII may decode differently on
                    // different runtimes. Replace removes every NUL character, not only trailing
                    // padding; for example, a field of "AB" followed by 30 zero bytes becomes
                    // "AB".
                    clsTorterix100.MeterType = Encoding.Default.GetString(usRead, 0, 32).Replace("\0", "");

                    // Bytes 32 to 63 hold the version text. It is decoded and stripped of NUL
                    // characters the same way as the meter type.
                    clsTorterix100.SoftWareVersion = Encoding.Default.GetString(usRead, 32, 32).Replace("\0", "");

                }
                else
                {


                    // This returns the same value bRel already holds. MeterType and
                    // SoftWareVersion keep whatever values they had before the call.
                    return false;

                }
                return bRel;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
    }
}
