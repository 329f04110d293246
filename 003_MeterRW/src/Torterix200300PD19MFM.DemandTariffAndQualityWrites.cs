/*
 * Turns the settings held in a ClsTorterix200300PD19MFM object into fixed-length arrays of 16-bit
 * register words and writes each array to the meter with SharingFunction.GETorSET. Every public
 * static method takes the same connection arguments: network address, port and serial settings,
 * timeouts and device address. Each method fills a short array in a set order and makes one
 * GETorSET call with "16", its own start address string, null and the array. It returns that
 * call's bool and passes strMsg through. Setting the clock is the exception: it hands a DateTime
 * to SharingFunction.SetDataTime. The methods touch no shared fields here, so each one stands
 * alone.
 */
using System;
using BaseData;
using MeterDataStructure;

namespace MeterRW
{
    /// <summary>
    /// Torterix200300PD19MFM电表
    /// </summary>
    public partial class Torterix200300PD19MFM
    {
        #region 设定功能参数TTC
        /// <summary>
        /// 需量参数 2sfere200300pd1.9 RK-7 滑差时间及周期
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
        public static bool SetDemand(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {
            // Fills a 16-register block and writes it starting at address "822". The settings
            // object must not be null. Each of Demand_Project, Demand_Model,
            // Demand_SlipDifferential and Demand_CalculationPeriod needs at least four entries, or
            // the indexing throws before any write is attempted.
            try
            {
                // This count must match the assignments below. A register that is never assigned
                // is still written, as zero, because a new short array starts zeroed.
                int iWordLen = 16;//寄存器数

                short[] values = new short[iWordLen];//参数值

                // Registers are grouped by entry index, not by field. Entry i fills values[4i] to
                // values[4i+3] in the order project, model, slip, period. For example, entry 2 of
                // each array lands in values[8] to values[11]. Each value is cast to short to fit
                // one register.
                values[0] = (short)clsTorterix200300PD19MFM.Demand_Project[0];
                values[1] = (short)clsTorterix200300PD19MFM.Demand_Model[0];
                values[2] = (short)clsTorterix200300PD19MFM.Demand_SlipDifferential[0];
                values[3] = (short)clsTorterix200300PD19MFM.Demand_CalculationPeriod[0];

                values[4] = (short)clsTorterix200300PD19MFM.Demand_Project[1];
                values[5] = (short)clsTorterix200300PD19MFM.Demand_Model[1];
                values[6] = (short)clsTorterix200300PD19MFM.Demand_SlipDifferential[1];
                values[7] = (short)clsTorterix200300PD19MFM.Demand_CalculationPeriod[1];

                values[8] = (short)clsTorterix200300PD19MFM.Demand_Project[2];
                values[9] = (short)clsTorterix200300PD19MFM.Demand_Model[2];
                values[10] = (short)clsTorterix200300PD19MFM.Demand_SlipDifferential[2];
                values[11] = (short)clsTorterix200300PD19MFM.Demand_CalculationPeriod[2];

                values[12] = (short)clsTorterix200300PD19MFM.Demand_Project[3];
                values[13] = (short)clsTorterix200300PD19MFM.Demand_Model[3];
                values[14] = (short)clsTorterix200300PD19MFM.Demand_SlipDifferential[3];
                values[15] = (short)clsTorterix200300PD19MFM.Demand_CalculationPeriod[3];

                // The "16" and null arguments are the same in every block writer here; only the
                // start address and the array change between methods. The bool comes straight from
                // GETorSET, and whatever it leaves in strMsg reaches the caller through the ref
                // parameter.
                return SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "16", "822", null, ref values, ref strMsg);//写操作

            }
            catch (Exception ex)
            {
                // The exception is rethrown, so no failure becomes a false return in this method.
                // A false result can only come from GETorSET itself. The other methods in this
                // file follow the same pattern.
                throw ex;
            }
        }

        /// <summary>
        /// 费率参数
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
        public static bool SetExpenseRate(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {
            // Writes a 54-register tariff block at "8CE": six words for the monthly table, then
            // four 12-word groups, one per tariff. Every register packs two integers through
            // BaseData.TwoIntToShort. So RateMonth needs 12 entries and Rate must accept indexes
            // up to [3, 1, 11], or an index exception escapes before the write.
            try
            {
                // 54 is 6 month words plus 4 tariffs times 12 words. Changing the layout means
                // updating this count and every index below together.
                int iWordLen = 54;//寄存器数

                short[] values = new short[iWordLen];//参数值

                //每月的费率表--0-11
                values[0] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.RateMonth[0], clsTorterix200300PD19MFM.RateMonth[1]);
                // Months are packed in consecutive pairs, with RateMonth[2k] and RateMonth[2k+1]
                // sharing values[k]. For example, RateMonth[6] and RateMonth[7] go to values[3],
                // and the last pair fills values[5].
                values[1] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.RateMonth[2], clsTorterix200300PD19MFM.RateMonth[3]);
                values[2] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.RateMonth[4], clsTorterix200300PD19MFM.RateMonth[5]);
                values[3] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.RateMonth[6], clsTorterix200300PD19MFM.RateMonth[7]);
                values[4] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.RateMonth[8], clsTorterix200300PD19MFM.RateMonth[9]);
                values[5] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.RateMonth[10], clsTorterix200300PD19MFM.RateMonth[11]);

                //费率1--0-11
                values[6] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Rate[0, 0, 0], clsTorterix200300PD19MFM.Rate[0, 1, 0]);
                // Within tariff r, word k combines Rate[r, 0, k] with Rate[r, 1, k], and tariff r
                // starts at values[6 + 12r]. The first tariff therefore spans values[6] to
                // values[17], one word per k from 0 to 11.
                values[7] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Rate[0, 0, 1], clsTorterix200300PD19MFM.Rate[0, 1, 1]);
                values[8] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Rate[0, 0, 2], clsTorterix200300PD19MFM.Rate[0, 1, 2]);
                values[9] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Rate[0, 0, 3], clsTorterix200300PD19MFM.Rate[0, 1, 3]);
                values[10] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Rate[0, 0, 4], clsTorterix200300PD19MFM.Rate[0, 1, 4]);
                values[11] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Rate[0, 0, 5], clsTorterix200300PD19MFM.Rate[0, 1, 5]);
                values[12] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Rate[0, 0, 6], clsTorterix200300PD19MFM.Rate[0, 1, 6]);
                values[13] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Rate[0, 0, 7], clsTorterix200300PD19MFM.Rate[0, 1, 7]);
                values[14] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Rate[0, 0, 8], clsTorterix200300PD19MFM.Rate[0, 1, 8]);
                values[15] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Rate[0, 0, 9], clsTorterix200300PD19MFM.Rate[0, 1, 9]);
                values[16] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Rate[0, 0, 10], clsTorterix200300PD19MFM.Rate[0, 1, 10]);
                values[17] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Rate[0, 0, 11], clsTorterix200300PD19MFM.Rate[0, 1, 11]);

                //费率2--0-11
                values[18] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Rate[1, 0, 0], clsTorterix200300PD19MFM.Rate[1, 1, 0]);
                // The second tariff block repeats the pattern with first index 1, starting right
                // after the first block at values[18].
                values[19] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Rate[1, 0, 1], clsTorterix200300PD19MFM.Rate[1, 1, 1]);
                values[20] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Rate[1, 0, 2], clsTorterix200300PD19MFM.Rate[1, 1, 2]);
                values[21] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Rate[1, 0, 3], clsTorterix200300PD19MFM.Rate[1, 1, 3]);
                values[22] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Rate[1, 0, 4], clsTorterix200300PD19MFM.Rate[1, 1, 4]);
                values[23] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Rate[1, 0, 5], clsTorterix200300PD19MFM.Rate[1, 1, 5]);
                values[24] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Rate[1, 0, 6], clsTorterix200300PD19MFM.Rate[1, 1, 6]);
                values[25] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Rate[1, 0, 7], clsTorterix200300PD19MFM.Rate[1, 1, 7]);
                values[26] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Rate[1, 0, 8], clsTorterix200300PD19MFM.Rate[1, 1, 8]);
                values[27] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Rate[1, 0, 9], clsTorterix200300PD19MFM.Rate[1, 1, 9]);
                values[28] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Rate[1, 0, 10], clsTorterix200300PD19MFM.Rate[1, 1, 10]);
                values[29] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Rate[1, 0, 11], clsTorterix200300PD19MFM.Rate[1, 1, 11]);

                //费率3--0-11
                values[30] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Rate[2, 0, 0], clsTorterix200300PD19MFM.Rate[2, 1, 0]);
                // Worked offset for this block: Rate[2, 0, 5] and Rate[2, 1, 5] land at values[6 +
                // 24 + 5], which is values[35].
                values[31] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Rate[2, 0, 1], clsTorterix200300PD19MFM.Rate[2, 1, 1]);
                values[32] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Rate[2, 0, 2], clsTorterix200300PD19MFM.Rate[2, 1, 2]);
                values[33] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Rate[2, 0, 3], clsTorterix200300PD19MFM.Rate[2, 1, 3]);
                values[34] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Rate[2, 0, 4], clsTorterix200300PD19MFM.Rate[2, 1, 4]);
                values[35] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Rate[2, 0, 5], clsTorterix200300PD19MFM.Rate[2, 1, 5]);
                values[36] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Rate[2, 0, 6], clsTorterix200300PD19MFM.Rate[2, 1, 6]);
                values[37] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Rate[2, 0, 7], clsTorterix200300PD19MFM.Rate[2, 1, 7]);
                values[38] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Rate[2, 0, 8], clsTorterix200300PD19MFM.Rate[2, 1, 8]);
                values[39] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Rate[2, 0, 9], clsTorterix200300PD19MFM.Rate[2, 1, 9]);
                values[40] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Rate[2, 0, 10], clsTorterix200300PD19MFM.Rate[2, 1, 10]);
                values[41] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Rate[2, 0, 11], clsTorterix200300PD19MFM.Rate[2, 1, 11]);

                //费率4--0-11
                values[42] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Rate[3, 0, 0], clsTorterix200300PD19MFM.Rate[3, 1, 0]);
                // The last tariff fills values[42] to values[53], ending exactly at the final slot
                // of the 54-word array.
                values[43] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Rate[3, 0, 1], clsTorterix200300PD19MFM.Rate[3, 1, 1]);
                values[44] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Rate[3, 0, 2], clsTorterix200300PD19MFM.Rate[3, 1, 2]);
                values[45] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Rate[3, 0, 3], clsTorterix200300PD19MFM.Rate[3, 1, 3]);
                values[46] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Rate[3, 0, 4], clsTorterix200300PD19MFM.Rate[3, 1, 4]);
                values[47] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Rate[3, 0, 5], clsTorterix200300PD19MFM.Rate[3, 1, 5]);
                values[48] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Rate[3, 0, 6], clsTorterix200300PD19MFM.Rate[3, 1, 6]);
                values[49] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Rate[3, 0, 7], clsTorterix200300PD19MFM.Rate[3, 1, 7]);
                values[50] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Rate[3, 0, 8], clsTorterix200300PD19MFM.Rate[3, 1, 8]);
                values[51] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Rate[3, 0, 9], clsTorterix200300PD19MFM.Rate[3, 1, 9]);
                values[52] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Rate[3, 0, 10], clsTorterix200300PD19MFM.Rate[3, 1, 10]);
                values[53] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Rate[3, 0, 11], clsTorterix200300PD19MFM.Rate[3, 1, 11]);

                return SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "16", "8CE", null, ref values, ref strMsg);//写操作

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 电能质量参数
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
        public static bool SetPowerQuality(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {
            // Writes five registers at "904" with no packing. Each property is cast straight to
            // short, so the order below is the only layout rule: PQ_U_Lower, PQ_U_Upper,
            // PQ_F_Lower, PQ_F_Upper, then PQ_UnbalanceDegree.
            try
            {
                int iWordLen = 5;//寄存器数

                short[] values = new short[iWordLen];//参数值

                values[0] = (short)clsTorterix200300PD19MFM.PQ_U_Lower;
                values[1] = (short)clsTorterix200300PD19MFM.PQ_U_Upper;
                values[2] = (short)clsTorterix200300PD19MFM.PQ_F_Lower;
                values[3] = (short)clsTorterix200300PD19MFM.PQ_F_Upper;
                values[4] = (short)clsTorterix200300PD19MFM.PQ_UnbalanceDegree;

                return SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "16", "904", null, ref values, ref strMsg);//写操作

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region 抄表设定

        /// <summary>
        /// 抄表日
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
        public static bool SetMeterReading(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {
            // Writes a three-register block at "8CA" in which only the first and third registers
            // are assigned. values[1] keeps the zero from array creation and is sent as zero, so a
            // value already in that register is overwritten.
            try
            {
                int iWordLen = 3;//寄存器数

                short[] values = new short[iWordLen];//参数值

                // Each assigned register holds a day in its high byte and an hour in its low byte.
                // For example, day 15 and hour 8 give 15 << 8 = 3840, plus 8 = 3848. An hour above
                // 255 would carry into the day byte. A day of 128 or more no longer fits a
                // positive short after the shift.
                values[0] = (short)(clsTorterix200300PD19MFM.MeterReading_Day << 8);
                values[0] += (short)clsTorterix200300PD19MFM.MeterReading_Hour;

                // The third register uses the same byte layout for MeterReading_Day_Demand and
                // MeterReading_Hour_Demand.
                values[2] = (short)(clsTorterix200300PD19MFM.MeterReading_Day_Demand << 8);
                values[2] += (short)clsTorterix200300PD19MFM.MeterReading_Hour_Demand;

                return SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "16", "8CA", null, ref values, ref strMsg);//写操作

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 校时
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
        /// <param name="datetime"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool SetDataTime(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, DateTime datetime, ref string strMsg)
        {
            // Nothing is packed here. The DateTime and connection arguments go straight to
            // SharingFunction.SetDataTime, so the clock's register layout is handled there.
            try
            {
                return SharingFunction.SetDataTime(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, datetime, ref strMsg);//写操作
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
     

        /// <summary>
        /// 电表TCP/IP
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
        public static bool SetTCPIP(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {
            // Writes 13 registers at "916". The five four-entry arrays SCI, IP, SubnetMask,
            // Gateway and DNS take two words each, and the six MACAddress entries take three,
            // giving 5 × 2 + 3 = 13.
            try
            {
                int iWordLen = 13;//寄存器数

                short[] values = new short[iWordLen];//参数值

                // Entries are paired in order, 0 with 1 and 2 with 3. For IP, for example, the
                // first word combines IP[0] and IP[1] and the second combines IP[2] and IP[3].
                values[0] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.SCI[0], clsTorterix200300PD19MFM.SCI[1]);
                values[1] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.SCI[2], clsTorterix200300PD19MFM.SCI[3]);

                values[2] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.IP[0], clsTorterix200300PD19MFM.IP[1]);
                values[3] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.IP[2], clsTorterix200300PD19MFM.IP[3]);

                values[4] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.SubnetMask[0], clsTorterix200300PD19MFM.SubnetMask[1]);
                values[5] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.SubnetMask[2], clsTorterix200300PD19MFM.SubnetMask[3]);

                values[6] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Gateway[0], clsTorterix200300PD19MFM.Gateway[1]);
                values[7] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.Gateway[2], clsTorterix200300PD19MFM.Gateway[3]);

                values[8] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.DNS[0], clsTorterix200300PD19MFM.DNS[1]);
                values[9] = BaseData.BaseData.TwoIntToShort(clsTorterix200300PD19MFM.DNS[2], clsTorterix200300PD19MFM.DNS[3]);

                // MACAddress entries are strings parsed as base-16 numbers, so "1A" becomes 26
                // before packing. A string that is not valid hexadecimal makes Convert.ToInt32
                // throw before GETorSET is reached, so nothing is sent. The catch block then
                // rethrows that exception to the caller.
                values[10] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(clsTorterix200300PD19MFM.MACAddress[0], 16), Convert.ToInt32(clsTorterix200300PD19MFM.MACAddress[1], 16));
                values[11] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(clsTorterix200300PD19MFM.MACAddress[2], 16), Convert.ToInt32(clsTorterix200300PD19MFM.MACAddress[3], 16));
                values[12] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(clsTorterix200300PD19MFM.MACAddress[4], 16), Convert.ToInt32(clsTorterix200300PD19MFM.MACAddress[5], 16));

                // Only the 13-word array and its start address differ from the other block writes.
                return SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "16", "916", null, ref values, ref strMsg);//写操作

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
    }
}
