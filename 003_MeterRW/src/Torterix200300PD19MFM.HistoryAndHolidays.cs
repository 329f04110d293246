/*
 * Reads and writes a meter's load-record parameters, its weekend, holiday and time-zone rate
 * table, and its stored history records. Each static method builds or decodes a raw buffer around
 * one SharingFunction.GETorSET call, passing a code string and an address string. Setters pack
 * fields of the passed ClsTorterix200300PD19MFM into Int16 words, and getters decode the returned
 * bytes back into that same object. So the object carries state from a read, through the caller's
 * edits, to a later write. The holiday getter and setter share one 232-byte layout at address
 * 1800. Exceptions from any step reach the caller instead of becoming false.
 */
using System;

using MeterDataStructure;
using BaseData;

namespace MeterRW
{
    public partial class Torterix200300PD19MFM
    {
        #region 负荷记录参数读写
        /// <summary>
        /// 负荷记录参数读写-
        /// PD1.9MFM  设置负荷记录参数
        /// 书写完整 可测试
        /// 20140730
        /// </summary>
        public static bool SetHistoryRecordPara(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, Int32 iWriteTimeOut, Int32 iReadTimeOut, string strDeviceAddress, ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {
            // Builds five Int16 words from rows 0 to 3 of HistoryRecordPara and sends them in one
            // write. The bool returned is GETorSET's result, and any exception is rethrown.
            try
            {
                // HistoryRecordPara needs at least four rows of two columns. A smaller array makes
                // the indexing below throw IndexOutOfRangeException, which the catch rethrows.
                Int16[] iArrWrite = new Int16[5];
                // TwoIntToShort combines column 0 and column 1 of each row into one word, and row
                // n lands in word n, so the words go out in the same order as the array rows.
                iArrWrite[0] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.HistoryRecordPara[0, 0], clsTorterix200300PD19MFM.HistoryRecordPara[0, 1]);
                iArrWrite[1] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.HistoryRecordPara[1, 0], clsTorterix200300PD19MFM.HistoryRecordPara[1, 1]);
                iArrWrite[2] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.HistoryRecordPara[2, 0], clsTorterix200300PD19MFM.HistoryRecordPara[2, 1]);
                iArrWrite[3] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.HistoryRecordPara[3, 0], clsTorterix200300PD19MFM.HistoryRecordPara[3, 1]);
                // The fifth word is always written as zero, so nothing in the object can change
                // it.
                iArrWrite[4] = 0;

                // Uses code string 16 with address 9D2 and no read-number table. iArrWrite goes by
                // ref, and strMsg carries whatever message GETorSET reports.
                return (SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "16", "9D2", null, ref iArrWrite, ref strMsg));
            }
            catch (System.Exception ex)
            {
                // Every exception, whether from the array indexing or from GETorSET, is passed on
                // to the caller. This method returns false only when GETorSET does.
                throw ex;
            }
        }
        #endregion

        #region 周末及假日和时区费率设置
        /// <summary>
        /// 周末及假日和时区费率设置-
        /// PD1.9MFM 查询周末及假日和时区费率
        /// 书写完整 可测试
        /// 20140730
        /// </summary>
        public static bool GetHolidayWeekend(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, Int32 iWriteTimeOut, Int32 iReadTimeOut, string strDeviceAddress, ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {
            // Reads the whole 232-byte table in one call and splits it into Weekend, TZDayStart
            // and Holiday on the passed object. If the call fails, all three arrays are zeroed
            // instead.
            try
            {
                // 232 bytes = 8 weekend bytes (0–7) + 12×2 time-zone bytes (8–31) + 100×2 holiday
                // bytes (32–231). This is the same size as the 116 words SetHolidayWeekend writes.
                byte[] iArrRead = new byte[232];
                // Uses code string 03 at address 1800, the address the setter writes to. The
                // buffer is decoded only when the call returns true.
                if (SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "1800", null, ref iArrRead, ref strMsg))
                {
                    for (int i = 0; i < 8; i++)
                    {
                        // Each of the first eight bytes becomes one Weekend entry unchanged, in
                        // the range 0 to 255.
                        clsTorterix200300PD19MFM.Weekend[i] = (Int16)iArrRead[i];
                    }

                    for (int i = 0; i < 12; i++)
                    {
                        for (int j = 0; j < 2; j++)
                        {
                            // Row i, column j reads byte 8 + 2i + j, so the rows follow each other
                            // with no gap. For example, row 3, column 1 is byte 15, and row 11,
                            // column 1 is byte 31, the last byte before the holidays.
                            clsTorterix200300PD19MFM.TZDayStart[i, j] = (Int16)iArrRead[8 + i * 2 + j];
                        }
                    }

                    string strTemp = "";
                    for (int i = 0; i < 100; i++)
                    {
                        // Each holiday is two bytes, the lower index first, turned into a
                        // 16-character bit string. PadLeft(8) keeps the leading zeros so the bit
                        // positions used below stay fixed.
                        strTemp = System.Convert.ToString(iArrRead[32 + i * 2], 2).PadLeft(8, '0') + System.Convert.ToString(iArrRead[32 + i * 2 + 1], 2).PadLeft(8, '0');
                        // The 16 bits split 7/4/5: string positions 0–6, 7–10 and 11–15. Bytes
                        // 0x1C and 0xAF give 0001110010101111, so the fields are 14, 5 and 15.
                        // Field 0 ranges over 0–127, field 1 over 0–15 and field 2 over 0–31.
                        clsTorterix200300PD19MFM.Holiday[i, 0] = System.Convert.ToInt16(strTemp.Substring(0, 7), 2);
                        clsTorterix200300PD19MFM.Holiday[i, 1] = System.Convert.ToInt16(strTemp.Substring(7, 4), 2);
                        clsTorterix200300PD19MFM.Holiday[i, 2] = System.Convert.ToInt16(strTemp.Substring(11, 5), 2);
                    }

                    // True means the three arrays now hold the table just read from the device.
                    return true;
                }
                else
                {
                    // On failure, Weekend, TZDayStart and Holiday are all reset to zero. A caller
                    // reading them after a false return therefore sees zeros, not values left over
                    // from an earlier successful read.
                    for (int i = 0; i < 8; i++)
                    {
                        clsTorterix200300PD19MFM.Weekend[i] = 0;
                    }

                    for (int i = 0; i < 12; i++)
                    {
                        for (int j = 0; j < 2; j++)
                        {
                            clsTorterix200300PD19MFM.TZDayStart[i, j] = 0;
                        }
                    }

                    for (int i = 0; i < 100; i++)
                    {
                        for (int j = 0; j < 3; j++)
                        {
                            clsTorterix200300PD19MFM.Holiday[i, j] = 0;
                        }
                    }
                    // strMsg, passed through GETorSET, is the only place a reason for this false
                    // can appear.
                    return false;
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region 设置周末及假日和时区费率
        /// <summary>
        /// 设置周末及假日和时区费率设置-
        /// PD1.9MFM 设置周末及假日和时区费率
        /// 书写完整 可测试
        /// 20140730
        /// </summary>
        public static bool SetHolidayWeekend(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, Int32 iWriteTimeOut, Int32 iReadTimeOut, string strDeviceAddress, ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {
            // Does the inverse of GetHolidayWeekend. It packs the same table into 116 words in the
            // same order and writes them to address 1800 with code string 16.
            try
            {
                // 4 weekend words + 12 time-zone words + 100 holiday words = 116 words, matching
                // the 232 bytes the getter reads.
                Int16[] iArrWrite = new Int16[4 + 12 + 100];
                // Weekend entries go in pairs, entry 2k with entry 2k+1 in word k. The getter
                // reads the same eight entries back as bytes 0–7 in sequence.
                iArrWrite[0] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Weekend[0], clsTorterix200300PD19MFM.Weekend[1]);
                iArrWrite[1] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Weekend[2], clsTorterix200300PD19MFM.Weekend[3]);
                iArrWrite[2] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Weekend[4], clsTorterix200300PD19MFM.Weekend[5]);
                iArrWrite[3] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Weekend[6], clsTorterix200300PD19MFM.Weekend[7]);

                // Words 4–15 carry TZDayStart rows 0–11, one row per word, with column 0 paired
                // with column 1.
                iArrWrite[4] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.TZDayStart[0, 0], clsTorterix200300PD19MFM.TZDayStart[0, 1]);
                iArrWrite[5] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.TZDayStart[1, 0], clsTorterix200300PD19MFM.TZDayStart[1, 1]);
                iArrWrite[6] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.TZDayStart[2, 0], clsTorterix200300PD19MFM.TZDayStart[2, 1]);
                iArrWrite[7] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.TZDayStart[3, 0], clsTorterix200300PD19MFM.TZDayStart[3, 1]);

                iArrWrite[8] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.TZDayStart[4, 0], clsTorterix200300PD19MFM.TZDayStart[4, 1]);
                iArrWrite[9] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.TZDayStart[5, 0], clsTorterix200300PD19MFM.TZDayStart[5, 1]);
                iArrWrite[10] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.TZDayStart[6, 0], clsTorterix200300PD19MFM.TZDayStart[6, 1]);
                iArrWrite[11] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.TZDayStart[7, 0], clsTorterix200300PD19MFM.TZDayStart[7, 1]);

                iArrWrite[12] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.TZDayStart[8, 0], clsTorterix200300PD19MFM.TZDayStart[8, 1]);
                iArrWrite[13] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.TZDayStart[9, 0], clsTorterix200300PD19MFM.TZDayStart[9, 1]);
                iArrWrite[14] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.TZDayStart[10, 0], clsTorterix200300PD19MFM.TZDayStart[10, 1]);
                iArrWrite[15] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.TZDayStart[11, 0], clsTorterix200300PD19MFM.TZDayStart[11, 1]);

                string strTemp = "";
                for (int i = 0; i < 100; i++)
                {
                    // Rebuilds the 7/4/5-bit string that the getter splits: 14, 5 and 15 become
                    // 0001110 + 0101 + 01111 = 0001110010101111. PadLeft adds zeros but never
                    // cuts, so each field must fit its width (0–127, 0–15, 0–31).
                    strTemp = System.Convert.ToString(clsTorterix200300PD19MFM.Holiday[i, 0], 2).PadLeft(7, '0') + System.Convert.ToString(clsTorterix200300PD19MFM.Holiday[i, 1], 2).PadLeft(4, '0') + System.Convert.ToString(clsTorterix200300PD19MFM.Holiday[i, 2], 2).PadLeft(5, '0');
                    // The example string parses to 0x1CAF = 7343. A field too wide for its width
                    // makes the string longer than 16 digits, and Convert.ToInt16 then throws
                    // OverflowException. A field 0 of 64 or more sets the top bit and yields a
                    // negative Int16 that still holds the same 16 bits.
                    iArrWrite[16 + i] = System.Convert.ToInt16(strTemp, 2);
                }

                // All 116 words go out in one write, and the method returns GETorSET's bool.
                return (SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "16", "1800", null, ref iArrWrite, ref strMsg));
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region 历史记录读取
        /// <summary>
        /// 历史记录读取-
        /// PD1.9MFM  历史记录读取  读电压电流、功率因素、多象限电能
        /// 书写完整 可测试
        /// 20140730
        /// </summary>
        public static bool GetHistoryRecord(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, Int32 iWriteTimeOut, Int32 iReadTimeOut, string strDeviceAddress, int[,] iArrReadNo, ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {
            // Result stays false unless GETorSET succeeds, and it is what the method returns.
            bool Result = false;
            try
            {
                // Each row of iArrReadNo stands for one 56-byte record, so the buffer is rows × 56
                // bytes. With 3 rows it is 168 bytes, and record i starts at byte i × 56. With
                // zero rows both the buffer and the decode loop are empty.
                byte[] iArryHistoryData = new byte[iArrReadNo.GetLength(0) * 56];
                // Uses code string 20 with an empty address. Unlike the setters, iArrReadNo is
                // passed here in place of null.
                Result = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "20", "", iArrReadNo, ref iArryHistoryData, ref strMsg);

                if (Result)
                {
                    // A fresh array, one element per row of iArrReadNo, replaces arrHistoryData
                    // only after a successful call. On failure the previous array stays as it was.
                    clsTorterix200300PD19MFM.arrHistoryData = null;
                    clsTorterix200300PD19MFM.arrHistoryData = new HistoryData[iArrReadNo.GetLength(0)];
                    for (int i = 0; i < clsTorterix200300PD19MFM.arrHistoryData.Length; i++)
                    {
                        // Bytes 0–5 fill the year, month, day, hour, minute and second parts of
                        // the text given to DateTime.Parse. The custom format "2000" prints a
                        // literal 2 followed by the byte as three zero-padded digits, so byte 7
                        // gives "2007" and byte 123 gives "2123". Impossible values such as month
                        // 0 make Parse throw, and the whole call fails with that exception.
                        clsTorterix200300PD19MFM.arrHistoryData[i].dtRecordDate = System.DateTime.Parse(iArryHistoryData[i * 56 + 0].ToString("2000") + "-" + iArryHistoryData[i * 56 + 1] + "-" + iArryHistoryData[i * 56 + 2] + " " + iArryHistoryData[i * 56 + 3] + ":" + iArryHistoryData[i * 56 + 4] + ":" + iArryHistoryData[i * 56 + 5]);
                        // Byte 6 is copied to iWeek unchanged, and byte 7 is not read by this
                        // method.
                        clsTorterix200300PD19MFM.arrHistoryData[i].iWeek = iArryHistoryData[i * 56 + 6];

                        // Bytes 8–23 are four 4-byte values read with ByteToUInt32 and divided by
                        // 1000. A raw 123456 becomes 123.456 in Ep_Import, Ep_Export, Eq_Import or
                        // Eq_Export.
                        clsTorterix200300PD19MFM.arrHistoryData[i].Ep_Import = BaseData.BaseData.ByteToUInt32(iArryHistoryData, i * 56 + 8) / 1000f;
                        clsTorterix200300PD19MFM.arrHistoryData[i].Ep_Export = BaseData.BaseData.ByteToUInt32(iArryHistoryData, i * 56 + 12) / 1000f;
                        clsTorterix200300PD19MFM.arrHistoryData[i].Eq_Import = BaseData.BaseData.ByteToUInt32(iArryHistoryData, i * 56 + 16) / 1000f;
                        clsTorterix200300PD19MFM.arrHistoryData[i].Eq_Export = BaseData.BaseData.ByteToUInt32(iArryHistoryData, i * 56 + 20) / 1000f;

                        // Bytes 24–39 are eight 2-byte values in tenths, so a raw 2205 gives
                        // 220.5. The order is Ua, Ub, Uc and Ulnavg, followed by Uab, Ubc, Uca and
                        // Ullavg.
                        clsTorterix200300PD19MFM.arrHistoryData[i].Ua = BaseData.BaseData.ByteToUInt16(iArryHistoryData, i * 56 + 24) / 10f;
                        clsTorterix200300PD19MFM.arrHistoryData[i].Ub = BaseData.BaseData.ByteToUInt16(iArryHistoryData, i * 56 + 26) / 10f;
                        clsTorterix200300PD19MFM.arrHistoryData[i].Uc = BaseData.BaseData.ByteToUInt16(iArryHistoryData, i * 56 + 28) / 10f;
                        clsTorterix200300PD19MFM.arrHistoryData[i].Ulnavg = BaseData.BaseData.ByteToUInt16(iArryHistoryData, i * 56 + 30) / 10f;

                        clsTorterix200300PD19MFM.arrHistoryData[i].Uab = BaseData.BaseData.ByteToUInt16(iArryHistoryData, i * 56 + 32) / 10f;
                        clsTorterix200300PD19MFM.arrHistoryData[i].Ubc = BaseData.BaseData.ByteToUInt16(iArryHistoryData, i * 56 + 34) / 10f;
                        clsTorterix200300PD19MFM.arrHistoryData[i].Uca = BaseData.BaseData.ByteToUInt16(iArryHistoryData, i * 56 + 36) / 10f;
                        clsTorterix200300PD19MFM.arrHistoryData[i].Ullavg = BaseData.BaseData.ByteToUInt16(iArryHistoryData, i * 56 + 38) / 10f;

                        // Bytes 40–47 are four 2-byte values in thousandths, so a raw 1500 gives
                        // 1.5.
                        clsTorterix200300PD19MFM.arrHistoryData[i].Ia = BaseData.BaseData.ByteToUInt16(iArryHistoryData, i * 56 + 40) / 1000f;
                        clsTorterix200300PD19MFM.arrHistoryData[i].Ib = BaseData.BaseData.ByteToUInt16(iArryHistoryData, i * 56 + 42) / 1000f;
                        clsTorterix200300PD19MFM.arrHistoryData[i].Ic = BaseData.BaseData.ByteToUInt16(iArryHistoryData, i * 56 + 44) / 1000f;
                        clsTorterix200300PD19MFM.arrHistoryData[i].Iavg = BaseData.BaseData.ByteToUInt16(iArryHistoryData, i * 56 + 46) / 1000f;

                        // Bytes 48–55 are read with ByteToInt16 rather than ByteToUInt16, so a raw
                        // −985 gives −0.985. Offset 54 plus two bytes reaches byte 55, the last
                        // byte of the record.
                        clsTorterix200300PD19MFM.arrHistoryData[i].PFa = BaseData.BaseData.ByteToInt16(iArryHistoryData, i * 56 + 48) / 1000f;
                        clsTorterix200300PD19MFM.arrHistoryData[i].PFb = BaseData.BaseData.ByteToInt16(iArryHistoryData, i * 56 + 50) / 1000f;
                        clsTorterix200300PD19MFM.arrHistoryData[i].PFc = BaseData.BaseData.ByteToInt16(iArryHistoryData, i * 56 + 52) / 1000f;
                        clsTorterix200300PD19MFM.arrHistoryData[i].PF = BaseData.BaseData.ByteToInt16(iArryHistoryData, i * 56 + 54) / 1000f;
                    }
                }
                // Returns GETorSET's result. arrHistoryData is rebuilt only when that result is
                // true.
                return Result;
            }
            catch (System.Exception ex)
            {
                // Parse, conversion and communication exceptions all go to the caller; none of
                // them is turned into a false return.
                throw ex;
            }
        }
        #endregion

        #region 历史记录读取
        /// <summary>
        /// 历史记录读取-
        /// PD1.9MFM  历史记录读取
        /// 书写完整 可测试
        /// 20140730
        /// </summary>
        public static bool GetHistoryRecord2(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, Int32 iWriteTimeOut, Int32 iReadTimeOut, string strDeviceAddress, int[,] iArrReadNo, string strChannelText, ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {
            // Result starts false and takes GETorSET's answer, and decoding runs only when it is
            // true.
            bool Result = false;
            try
            {
                // Records here are 24 bytes long. They start with the same 8-byte date and week
                // header as GetHistoryRecord, followed by 16 data bytes (8–23) whose meaning
                // depends on strChannelText.
                byte[] iArryHistoryData = new byte[iArrReadNo.GetLength(0) * 24];
                // Uses the same code string 20, empty address and iArrReadNo as GetHistoryRecord;
                // only the expected record size differs.
                Result = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "20", "", iArrReadNo, ref iArryHistoryData, ref strMsg);

                if (Result)
                {
                    // As in GetHistoryRecord, the array is replaced only after success, with one
                    // element per row.
                    clsTorterix200300PD19MFM.arrHistoryData = null;
                    clsTorterix200300PD19MFM.arrHistoryData = new HistoryData[iArrReadNo.GetLength(0)];
                    for (int i = 0; i < clsTorterix200300PD19MFM.arrHistoryData.Length; i++)
                    {
                        // Uses the same date decoding with a 24-byte stride, so record 2 reads its
                        // timestamp from bytes 48–53.
                        clsTorterix200300PD19MFM.arrHistoryData[i].dtRecordDate = System.DateTime.Parse(iArryHistoryData[i * 24 + 0].ToString("2000") + "-" + iArryHistoryData[i * 24 + 1] + "-" + iArryHistoryData[i * 24 + 2] + " " + iArryHistoryData[i * 24 + 3] + ":" + iArryHistoryData[i * 24 + 4] + ":" + iArryHistoryData[i * 24 + 5]);
                        clsTorterix200300PD19MFM.arrHistoryData[i].iWeek = iArryHistoryData[i * 24 + 6];

                        // strChannelText must match a case exactly, including capitals. Any other
                        // text behaves like OFF: the date and week are still filled, but no Data
                        // field is set. These case names differ from GetHistoryRecord3's (U
                        // against UI, Ep/Eq against EpEq).
                        switch (strChannelText)
                        {
                            case "OFF":
                                break;
                            // Eight 2-byte values in tenths fill Data1–Data8, using all 16 data
                            // bytes.
                            case "U":
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data1 = BaseData.BaseData.ByteToUInt16(iArryHistoryData, i * 24 + 8) / 10f;
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data2 = BaseData.BaseData.ByteToUInt16(iArryHistoryData, i * 24 + 10) / 10f;
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data3 = BaseData.BaseData.ByteToUInt16(iArryHistoryData, i * 24 + 12) / 10f;
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data4 = BaseData.BaseData.ByteToUInt16(iArryHistoryData, i * 24 + 14) / 10f;
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data5 = BaseData.BaseData.ByteToUInt16(iArryHistoryData, i * 24 + 16) / 10f;
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data6 = BaseData.BaseData.ByteToUInt16(iArryHistoryData, i * 24 + 18) / 10f;
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data7 = BaseData.BaseData.ByteToUInt16(iArryHistoryData, i * 24 + 20) / 10f;
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data8 = BaseData.BaseData.ByteToUInt16(iArryHistoryData, i * 24 + 22) / 10f;
                                break;
                            // Reads six 2-byte values from bytes 8–19, the first five in
                            // thousandths, so a raw 2500 gives 2.5. Bytes 20–23 are not read.
                            case "I/F":
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data1 = BaseData.BaseData.ByteToUInt16(iArryHistoryData, i * 24 + 8) / 1000f;
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data2 = BaseData.BaseData.ByteToUInt16(iArryHistoryData, i * 24 + 10) / 1000f;
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data3 = BaseData.BaseData.ByteToUInt16(iArryHistoryData, i * 24 + 12) / 1000f;
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data4 = BaseData.BaseData.ByteToUInt16(iArryHistoryData, i * 24 + 14) / 1000f;
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data5 = BaseData.BaseData.ByteToUInt16(iArryHistoryData, i * 24 + 16) / 1000f;
                                // Data6 alone is divided by 100, so a raw 5000 gives 50.00.
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data6 = BaseData.BaseData.ByteToUInt16(iArryHistoryData, i * 24 + 18) / 100f;
                                break;
                            // P, Q and S decode the same way: four 4-byte values read through
                            // ByteToFloatInverse at offsets 8, 12, 16 and 20, filling the 16 data
                            // bytes with no scaling.
                            case "P":
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data1 = (float)BaseData.BaseData.ByteToFloatInverse(iArryHistoryData, i * 24 + 8);
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data2 = (float)BaseData.BaseData.ByteToFloatInverse(iArryHistoryData, i * 24 + 12);
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data3 = (float)BaseData.BaseData.ByteToFloatInverse(iArryHistoryData, i * 24 + 16);
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data4 = (float)BaseData.BaseData.ByteToFloatInverse(iArryHistoryData, i * 24 + 20);
                                break;
                            case "Q":
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data1 = (float)BaseData.BaseData.ByteToFloatInverse(iArryHistoryData, i * 24 + 8);
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data2 = (float)BaseData.BaseData.ByteToFloatInverse(iArryHistoryData, i * 24 + 12);
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data3 = (float)BaseData.BaseData.ByteToFloatInverse(iArryHistoryData, i * 24 + 16);
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data4 = (float)BaseData.BaseData.ByteToFloatInverse(iArryHistoryData, i * 24 + 20);
                                break;
                            case "S":
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data1 = (float)BaseData.BaseData.ByteToFloatInverse(iArryHistoryData, i * 24 + 8);
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data2 = (float)BaseData.BaseData.ByteToFloatInverse(iArryHistoryData, i * 24 + 12);
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data3 = (float)BaseData.BaseData.ByteToFloatInverse(iArryHistoryData, i * 24 + 16);
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data4 = (float)BaseData.BaseData.ByteToFloatInverse(iArryHistoryData, i * 24 + 20);
                                break;
                            // Reads a 2-byte value with ByteToInt16 at the start of each 4-byte
                            // slot (8, 12, 16, 20), in thousandths, so a raw −870 gives −0.87.
                            // Bytes 10–11, 14–15, 18–19 and 22–23 are not read.
                            case "PF":
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data1 = BaseData.BaseData.ByteToInt16(iArryHistoryData, i * 24 + 8) / 1000f;
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data2 = BaseData.BaseData.ByteToInt16(iArryHistoryData, i * 24 + 12) / 1000f;
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data3 = BaseData.BaseData.ByteToInt16(iArryHistoryData, i * 24 + 16) / 1000f;
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data4 = BaseData.BaseData.ByteToInt16(iArryHistoryData, i * 24 + 20) / 1000f;
                                break;
                            // Uses the same four float slots as P, Q and S, but divides each value
                            // by 1000 after the conversion.
                            case "Ep/Eq":
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data1 = (float)BaseData.BaseData.ByteToFloatInverse(iArryHistoryData, i * 24 + 8) / 1000f;
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data2 = (float)BaseData.BaseData.ByteToFloatInverse(iArryHistoryData, i * 24 + 12) / 1000f;
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data3 = (float)BaseData.BaseData.ByteToFloatInverse(iArryHistoryData, i * 24 + 16) / 1000f;
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data4 = (float)BaseData.BaseData.ByteToFloatInverse(iArryHistoryData, i * 24 + 20) / 1000f;
                                break;
                        }
                    }
                }
                // Returns GETorSET's bool, which an unmatched channel text does not change.
                return Result;
            }
            catch (System.Exception ex)
            {
                // Rethrows whatever was caught, including a FormatException from DateTime.Parse.
                throw ex;
            }
        }
        #endregion

        #region 读取历史负荷记录
        /// <summary>
        /// 读取历史负荷记录-
        /// PD1.9MFM  读取历史负荷记录
        /// 根据功能码读取不同的数据类型！！！
        /// 书写完整 可测试
        /// 20140730
        /// </summary>
        public static bool GetHistoryRecord3(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, Int32 iWriteTimeOut, Int32 iReadTimeOut, string strDeviceAddress, int[,] iArrReadNo, string strChannelText, ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {
            // Result holds GETorSET's answer and is returned unchanged.
            bool Result = false;
            try
            {
                // Uses 56-byte records again, as in GetHistoryRecord: 8 header bytes, then 48 data
                // bytes (8–55) decoded according to strChannelText.
                byte[] iArryHistoryData = new byte[iArrReadNo.GetLength(0) * 56];
                Result = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "20", "", iArrReadNo, ref iArryHistoryData, ref strMsg);

                if (Result)
                {
                    // A successful read replaces arrHistoryData with one element per row, and a
                    // failed one leaves it alone.
                    clsTorterix200300PD19MFM.arrHistoryData = null;
                    clsTorterix200300PD19MFM.arrHistoryData = new HistoryData[iArrReadNo.GetLength(0)];
                    for (int i = 0; i < clsTorterix200300PD19MFM.arrHistoryData.Length; i++)
                    {
                        // Date and week decoding matches GetHistoryRecord exactly, including the
                        // "2000" format on the year byte.
                        clsTorterix200300PD19MFM.arrHistoryData[i].dtRecordDate = System.DateTime.Parse(iArryHistoryData[i * 56 + 0].ToString("2000") + "-" + iArryHistoryData[i * 56 + 1] + "-" + iArryHistoryData[i * 56 + 2] + " " + iArryHistoryData[i * 56 + 3] + ":" + iArryHistoryData[i * 56 + 4] + ":" + iArryHistoryData[i * 56 + 5]);
                        clsTorterix200300PD19MFM.arrHistoryData[i].iWeek = iArryHistoryData[i * 56 + 6];

                        // The recognised texts are OFF, UI, PQS, EpEq and THD, matched exactly.
                        // Any other text leaves the Data fields unset.
                        switch (strChannelText)
                        {
                            case "OFF":
                                break;
                            case "UI":
                                // UI uses all 48 data bytes. Data1–Data8 are 2-byte values in
                                // tenths from bytes 8–23, so a raw 2301 gives 230.1.
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data1 = BaseData.BaseData.ByteToUInt16(iArryHistoryData, i * 56 + 8) / 10f;
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data2 = BaseData.BaseData.ByteToUInt16(iArryHistoryData, i * 56 + 10) / 10f;
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data3 = BaseData.BaseData.ByteToUInt16(iArryHistoryData, i * 56 + 12) / 10f;
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data4 = BaseData.BaseData.ByteToUInt16(iArryHistoryData, i * 56 + 14) / 10f;
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data5 = BaseData.BaseData.ByteToUInt16(iArryHistoryData, i * 56 + 16) / 10f;
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data6 = BaseData.BaseData.ByteToUInt16(iArryHistoryData, i * 56 + 18) / 10f;
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data7 = BaseData.BaseData.ByteToUInt16(iArryHistoryData, i * 56 + 20) / 10f;
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data8 = BaseData.BaseData.ByteToUInt16(iArryHistoryData, i * 56 + 22) / 10f;
                                // Data9–Data13 (bytes 24–33) are 2-byte values in thousandths.
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data9 = BaseData.BaseData.ByteToUInt16(iArryHistoryData, i * 56 + 24) / 1000f;
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data10 = BaseData.BaseData.ByteToUInt16(iArryHistoryData, i * 56 + 26) / 1000f;
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data11 = BaseData.BaseData.ByteToUInt16(iArryHistoryData, i * 56 + 28) / 1000f;
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data12 = BaseData.BaseData.ByteToUInt16(iArryHistoryData, i * 56 + 30) / 1000f;
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data13 = BaseData.BaseData.ByteToUInt16(iArryHistoryData, i * 56 + 32) / 1000f;
                                // Data14, at bytes 34–35, is in hundredths, so a raw 4998 gives
                                // 49.98.
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data14 = BaseData.BaseData.ByteToUInt16(iArryHistoryData, i * 56 + 34) / 100f;
                                // Data15–Data18 (bytes 36–43) are read with ByteToInt16 in
                                // thousandths, so a raw −950 gives −0.95.
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data15 = BaseData.BaseData.ByteToInt16(iArryHistoryData, i * 56 + 36) / 1000f;
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data16 = BaseData.BaseData.ByteToInt16(iArryHistoryData, i * 56 + 38) / 1000f;
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data17 = BaseData.BaseData.ByteToInt16(iArryHistoryData, i * 56 + 40) / 1000f;
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data18 = BaseData.BaseData.ByteToInt16(iArryHistoryData, i * 56 + 42) / 1000f;
                                // Data19–Data22 (bytes 44–51) are read with ByteToInt16 and stored
                                // with no scaling.
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data19 = BaseData.BaseData.ByteToInt16(iArryHistoryData, i * 56 + 44);
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data20 = BaseData.BaseData.ByteToInt16(iArryHistoryData, i * 56 + 46);
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data21 = BaseData.BaseData.ByteToInt16(iArryHistoryData, i * 56 + 48);
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data22 = BaseData.BaseData.ByteToInt16(iArryHistoryData, i * 56 + 50);
                                // The last four bytes, 52–55, are copied one byte each into
                                // Data23–Data26, each in the range 0 to 255.
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data23 = iArryHistoryData[i * 56 + 52];
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data24 = iArryHistoryData[i * 56 + 53];
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data25 = iArryHistoryData[i * 56 + 54];
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data26 = iArryHistoryData[i * 56 + 55];
                                break;
                            case "PQS":
                                // PQS fills Data1–Data12 from twelve consecutive 4-byte values
                                // read through ByteToFloatInverse at offsets 8 through 52, which
                                // ends exactly at byte 55.
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data1 = (float)BaseData.BaseData.ByteToFloatInverse(iArryHistoryData, i * 56 + 8);
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data2 = (float)BaseData.BaseData.ByteToFloatInverse(iArryHistoryData, i * 56 + 12);
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data3 = (float)BaseData.BaseData.ByteToFloatInverse(iArryHistoryData, i * 56 + 16);
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data4 = (float)BaseData.BaseData.ByteToFloatInverse(iArryHistoryData, i * 56 + 20);
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data5 = (float)BaseData.BaseData.ByteToFloatInverse(iArryHistoryData, i * 56 + 24);
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data6 = (float)BaseData.BaseData.ByteToFloatInverse(iArryHistoryData, i * 56 + 28);
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data7 = (float)BaseData.BaseData.ByteToFloatInverse(iArryHistoryData, i * 56 + 32);
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data8 = (float)BaseData.BaseData.ByteToFloatInverse(iArryHistoryData, i * 56 + 36);
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data9 = (float)BaseData.BaseData.ByteToFloatInverse(iArryHistoryData, i * 56 + 40);
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data10 = (float)BaseData.BaseData.ByteToFloatInverse(iArryHistoryData, i * 56 + 44);
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data11 = (float)BaseData.BaseData.ByteToFloatInverse(iArryHistoryData, i * 56 + 48);
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data12 = (float)BaseData.BaseData.ByteToFloatInverse(iArryHistoryData, i * 56 + 52);
                                break;
                            case "EpEq":
                                // EpEq reads four floats at offsets 8, 12, 16 and 20, each divided
                                // by 1000 after conversion. Bytes 24–55 are not read.
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data1 = (float)BaseData.BaseData.ByteToFloatInverse(iArryHistoryData, i * 56 + 8) / 1000f;
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data2 = (float)BaseData.BaseData.ByteToFloatInverse(iArryHistoryData, i * 56 + 12) / 1000f;
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data3 = (float)BaseData.BaseData.ByteToFloatInverse(iArryHistoryData, i * 56 + 16) / 1000f;
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data4 = (float)BaseData.BaseData.ByteToFloatInverse(iArryHistoryData, i * 56 + 20) / 1000f;
                                break;
                            case "THD":
                                // THD reads six 2-byte values in tenths from bytes 8–19 into
                                // Data1–Data6, so a raw 35 gives 3.5.
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data1 = BaseData.BaseData.ByteToUInt16(iArryHistoryData, i * 56 + 8) / 10f;
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data2 = BaseData.BaseData.ByteToUInt16(iArryHistoryData, i * 56 + 10) / 10f;
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data3 = BaseData.BaseData.ByteToUInt16(iArryHistoryData, i * 56 + 12) / 10f;
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data4 = BaseData.BaseData.ByteToUInt16(iArryHistoryData, i * 56 + 14) / 10f;
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data5 = BaseData.BaseData.ByteToUInt16(iArryHistoryData, i * 56 + 16) / 10f;
                                clsTorterix200300PD19MFM.arrHistoryData[i].Data6 = BaseData.BaseData.ByteToUInt16(iArryHistoryData, i * 56 + 18) / 10f;
                                break;
                        }
                    }
                }
                // Returns GETorSET's bool; the channel text affects only which Data fields were
                // filled.
                return Result;
            }
            catch (System.Exception ex)
            {
                // Exceptions from GETorSET, DateTime.Parse or the byte conversions reach the
                // caller unchanged in kind.
                throw ex;
            }
        }
        #endregion
    }
}
