/*
 * Reads two blocks of meter data through SharingFunction.GETorSET, using either the IP/port or the
 * serial settings passed in, and copies the results into the supplied ClsTorterix200300PD19MFM
 * object. GetSecondValue4 maps 38 unsigned words onto the object's instantaneous-value fields by
 * position. GetSecondValue5 turns four words into the DOStatus and DIStatus bit strings. The
 * object is changed only when GETorSET reports success. The bool from GETorSET is returned as is,
 * and any exception reaches the caller.
 */
using MeterDataStructure;
using System;

namespace MeterRW
{
    /// <summary>
    /// 智能电表：TORTERIX-200/300-PD19-MFM
    /// </summary>
    public partial class Torterix200300PD19MFM
    {
        /// <summary>
        /// 获取瞬时量
        /// </summary>
        public static bool GetSecondValue4(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {
            bool blag = false;
            try
            {
                // The length 38 lines up with the switch below, which handles indices 0 to 37. The
                // array goes to GETorSET by ref, and the loop reads it afterwards.
                ushort[] objRValue = new ushort[38];
                blag = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "196", null, ref objRValue, ref strMsg);
                // When the read fails, no field is touched and false is returned, so the object
                // keeps the values from its last successful read.
                if (blag)
                {
                    for (int i = 0; i < objRValue.Length; i++)
                    {
                        // Values are assigned by position. The three-element arrays take
                        // consecutive words, and the four-element arrays take four. Index 25 has
                        // no case, so it falls to default and is not stored.
                        switch (i)
                        {
                            // Casting ushort to int keeps the unsigned range 0 to 65535. For
                            // example, a raw 0xFFFF is stored as 65535, not -1.
                            case 0: clsTorterix200300PD19MFM.TDF = (int)objRValue[i]; break;
                            case 1: clsTorterix200300PD19MFM.THFF[0] = (int)objRValue[i]; break;
                            case 2: clsTorterix200300PD19MFM.THFF[1] = (int)objRValue[i]; break;
                            case 3: clsTorterix200300PD19MFM.THFF[2] = (int)objRValue[i]; break;
                            case 4: clsTorterix200300PD19MFM.IK[0] = (int)objRValue[i]; break;
                            case 5: clsTorterix200300PD19MFM.IK[1] = (int)objRValue[i]; break;
                            case 6: clsTorterix200300PD19MFM.IK[2] = (int)objRValue[i]; break;
                            case 7: clsTorterix200300PD19MFM.UKPR[0] = (int)objRValue[i]; break;
                            case 8: clsTorterix200300PD19MFM.UKPR[1] = (int)objRValue[i]; break;
                            case 9: clsTorterix200300PD19MFM.UKPR[2] = (int)objRValue[i]; break;
                            case 10: clsTorterix200300PD19MFM.U_PMZI[0] = (int)objRValue[i]; break;
                            case 11: clsTorterix200300PD19MFM.U_PMZI[1] = (int)objRValue[i]; break;
                            case 12: clsTorterix200300PD19MFM.U_PMZI[2] = (int)objRValue[i]; break;
                            case 13: clsTorterix200300PD19MFM.U_PMZI[3] = (int)objRValue[i]; break;
                            case 14: clsTorterix200300PD19MFM.U_MaxMinAvg[0] = (int)objRValue[i]; break;
                            case 15: clsTorterix200300PD19MFM.U_MaxMinAvg[1] = (int)objRValue[i]; break;
                            // This chained assignment writes one word to two places,
                            // U_MaxMinAvg[2] and Ulnavg, so the two always match after a read.
                            // Index 24 does the same for I_MaxMinAvg[2] and Iavg.
                            case 16: clsTorterix200300PD19MFM.U_MaxMinAvg[2] = clsTorterix200300PD19MFM.Ulnavg = (int)objRValue[i]; break;
                            case 17: clsTorterix200300PD19MFM.Ullavg = (int)objRValue[i]; break;
                            case 18: clsTorterix200300PD19MFM.I_PMZI[0] = (int)objRValue[i]; break;
                            case 19: clsTorterix200300PD19MFM.I_PMZI[1] = (int)objRValue[i]; break;
                            case 20: clsTorterix200300PD19MFM.I_PMZI[2] = (int)objRValue[i]; break;
                            case 21: clsTorterix200300PD19MFM.I_PMZI[3] = (int)objRValue[i]; break;
                            case 22: clsTorterix200300PD19MFM.I_MaxMinAvg[0] = (int)objRValue[i]; break;
                            case 23: clsTorterix200300PD19MFM.I_MaxMinAvg[1] = (int)objRValue[i]; break;
                            case 24: clsTorterix200300PD19MFM.I_MaxMinAvg[2] = clsTorterix200300PD19MFM.Iavg = (int)objRValue[i]; break;
                            // Indices 26 to 31 fill THD row by row: row 0 takes 26 to 28 and row 1
                            // takes 29 to 31.
                            case 26: clsTorterix200300PD19MFM.THD[0, 0] = (int)objRValue[i]; break;
                            case 27: clsTorterix200300PD19MFM.THD[0, 1] = (int)objRValue[i]; break;
                            case 28: clsTorterix200300PD19MFM.THD[0, 2] = (int)objRValue[i]; break;
                            case 29: clsTorterix200300PD19MFM.THD[1, 0] = (int)objRValue[i]; break;
                            case 30: clsTorterix200300PD19MFM.THD[1, 1] = (int)objRValue[i]; break;
                            case 31: clsTorterix200300PD19MFM.THD[1, 2] = (int)objRValue[i]; break;
                            // Indices 32 to 37 fill Phase in the same row-major order as THD.
                            case 32: clsTorterix200300PD19MFM.Phase[0, 0] = (int)objRValue[i]; break;
                            case 33: clsTorterix200300PD19MFM.Phase[0, 1] = (int)objRValue[i]; break;
                            case 34: clsTorterix200300PD19MFM.Phase[0, 2] = (int)objRValue[i]; break;
                            case 35: clsTorterix200300PD19MFM.Phase[1, 0] = (int)objRValue[i]; break;
                            case 36: clsTorterix200300PD19MFM.Phase[1, 1] = (int)objRValue[i]; break;
                            case 37: clsTorterix200300PD19MFM.Phase[1, 2] = (int)objRValue[i]; break;
                            default: break;
                        }
                    }
                }

                return blag;


            }
            catch (Exception ex)
            {
                // Exceptions go back to the caller, so a transport error surfaces as an exception
                // rather than as a false return.
                throw ex;
            }
        }
        /// <summary>
        /// 获取开关量
        /// </summary>
        public static bool GetSecondValue5(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {
            bool blag = false;
            try
            {
                // Signed words are used here. Words 0 and 1 build DOStatus, and words 2 and 3
                // build DIStatus.
                short[] objRValue = new short[4];
                blag = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "1BC", null, ref objRValue, ref strMsg);
                if (blag)
                {
                    // Each word becomes a 16-character binary string. For example, 5 gives "101",
                    // which is padded to "0000000000000101". A negative short already yields all
                    // 16 bits. Each string passes through StringDaoZhi before the two results are
                    // joined, word 0 first.
                    clsTorterix200300PD19MFM.DOStatus = BaseData.BaseData.StringDaoZhi(Convert.ToString(objRValue[0], 2).PadLeft(16, '0')) + BaseData.BaseData.StringDaoZhi(Convert.ToString(objRValue[1], 2).PadLeft(16, '0'));
                    // Uses the same conversion as DOStatus, applied to words 2 and 3.
                    clsTorterix200300PD19MFM.DIStatus = BaseData.BaseData.StringDaoZhi(Convert.ToString(objRValue[2], 2).PadLeft(16, '0')) + BaseData.BaseData.StringDaoZhi(Convert.ToString(objRValue[3], 2).PadLeft(16, '0'));
                }

                // A false result leaves DOStatus and DIStatus unchanged.
                return blag;

            }
            catch (Exception ex)
            {
                // Any exception from the read or the conversion is passed on to the caller.
                throw ex;
            }
        }
    }
}
