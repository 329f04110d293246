/*
 * Reads measurement, switch-state and settings registers from a meter through SendFc03 calls on
 * the shared GlobalClass.mdbs object, then unpacks them into the display data structure or class.
 * Every method follows the same path: it locks the shared object, opens the port with the caller's
 * settings, reads one or more register blocks into short or ushort buffers, closes the port, and
 * only then decodes the buffers. When there are several blocks, each later read is attempted only
 * if the earlier ones succeeded, and on failure the driver's modbusStatus text ends up in strMsg.
 * Some methods zero their fields on failure and others leave them untouched. Each method returns
 * whether all of its reads succeeded.
 */
using System;
using System.Text;
using static MeterDataStructure.Struct;
using BaseData;
using MeterDataStructure;

namespace MeterRW
{
    public partial class DigitalDisplay
    {

        #region 获取PQ数据


        /// <summary>
        /// 获取PQ数据
        /// </summary>
        /// <param name="portName"></param>
        /// <param name="baudRate"></param>
        /// <param name="databits"></param>
        /// <param name="parity"></param>
        /// <param name="stopBits"></param>
        /// <param name="iWriteTimeOut"></param>
        /// <param name="iReadTimeOut"></param>
        /// <param name="strDeviceAddress"></param>
        /// <param name="DigitalDisplayValue"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetFistValue2(string portName, int baudRate, int databits,
            string parity, string stopBits,
            int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress,
            ref MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {

            // Reads 60 registers as two blocks of 30 and decodes each consecutive register pair
            // into one floating-point value, giving 30 values. On success every field in the
            // switch is overwritten. On any read failure all 30 are set to 0, so the return value
            // is the only way to tell a real zero reading from a failed read.
            try
            {
                #region 读取

                // Becomes true only when both block reads succeed. It gates the decoding step and
                // is also the return value.
                bool bResult = false;

                // Flat buffer for both blocks. Block 0 fills indexes 0-29 and block 1 fills 30-59,
                // so pairs (0,1) through (58,59) map to switch cases 0 through 29.
                ushort[] MD1s = new ushort[60];
                // One 30-register receive buffer per request. Each is passed by ref to SendFc03,
                // which can therefore replace the array as well as fill it.
                ushort[][] MD1_ss = new ushort[2][];
                for (int i = 0; i < 2; i++)
                {
                    MD1_ss[i] = new ushort[30];
                }
                // Holding the lock on the shared driver object for the whole open-read-close
                // sequence stops another thread from reopening or closing the same port between
                // these steps.
                lock (GlobalClass.mdbs)
                {
                    // The port is opened on every call with the caller's settings, so successive
                    // calls through the one shared object can target different ports or baud
                    // rates.
                    GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                    // The second block is requested only if this first read succeeds. If this read
                    // fails, no further request is sent.
                    if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "06", 30, ref MD1_ss[0]))//读取表1：一次值
                    {
                        // The second block's outcome alone decides bResult, because reaching this
                        // line means the first block already succeeded.
                        if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "24", 30, ref MD1_ss[1]))
                        {
                            bResult = true;
                        }
                        else
                        {
                            // Only a failing read writes strMsg. When both reads succeed, strMsg
                            // keeps whatever value the caller passed in.
                            strMsg = GlobalClass.mdbs.modbusStatus;
                        }
                    }
                    else
                    {
                        strMsg = GlobalClass.mdbs.modbusStatus;
                    }
                    // Close runs after both the success and failure branches, so the port is
                    // released before decoding or zeroing starts.
                    GlobalClass.mdbs.Close();
                }
                #endregion

                #region 解析
                // Decoding happens outside the lock, so other callers can use the port while these
                // values are converted.
                if (bResult)
                {
                    // Concatenates the two blocks in request order so that decoding can walk a
                    // single index.
                    for (int i = 0; i < 2; i++)
                    {
                        for (int j = 0; j < 30; j++)
                        {
                            // Example: MD1_ss[1][4] lands at MD1s[34].
                            MD1s[i * 30 + j] = MD1_ss[i][j];
                        }
                    }
                    // 60 registers divided by 2 gives 30 iterations, one float per register pair.
                    for (int i = 0; i < MD1s.Length / 2; i++)
                    {

                        int X = 0;
                        X = MD1s[2 * i];
                        // The first register of the pair becomes the high word. Example: registers
                        // 0x4348 and 0x0000 give X = 0x43480000. A high word of 0x8000 or more
                        // makes the int negative but keeps the bit pattern intact.
                        X <<= 16;
                        // After the shift the low 16 bits are zero, so adding the unsigned low
                        // word (0-65535) fills them without carrying into the high word.
                        X = X + MD1s[2 * i + 1];
                        // In every case the int's bits are reinterpreted as an IEEE single:
                        // GetBytes and ToSingle use the same byte order, so 0x43480000 becomes
                        // 200.0f. The float is then rounded, formatted and parsed back, so each
                        // stored value carries at most 3 or 6 decimals.
                        switch (i)
                        {
                            case 0:
                                // Voltages, currents, power factors and energy use 3 decimals. For
                                // example, 220.12345 rounds to 220.123, "F3" produces "220.123",
                                // and parsing gives the nearest float. Formatting and parsing both
                                // use the current culture, so the decimal separator round-trips.
                                DigitalDisplayValue.Ua1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(X), 0), 3).ToString("F3")); //电压Ua：一次值
                                break;
                            case 1:
                                DigitalDisplayValue.Ub1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(X), 0), 3).ToString("F3"));    //电压Ub：一次值
                                break;
                            case 2:

                                DigitalDisplayValue.Uc1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(X), 0), 3).ToString("F3"));  //电压Uc：一次值
                                break;
                            case 3:

                                DigitalDisplayValue.Uab1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(X), 0), 3).ToString("F3"));   //电压UAB：一次值
                                break;
                            case 4:
                                DigitalDisplayValue.Ubc1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(X), 0), 3).ToString("F3")); //电压UBC：一次值
                                break;
                            case 5:
                                DigitalDisplayValue.Uca1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(X), 0), 3).ToString("F3"));    //电压UCA：一次值

                                break;
                            case 6:
                                DigitalDisplayValue.Ia1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(X), 0), 3).ToString("F3"));  //电流IA：一次值

                                break;
                            case 7:
                                DigitalDisplayValue.Ib1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(X), 0), 3).ToString("F3"));    //电流IB：一次值
                                break;

                            case 8:
                                DigitalDisplayValue.Ic1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(X), 0), 3).ToString("F3"));    //电流IC：一次值
                                break;

                            case 9:
                                // The active, reactive and apparent power cases keep 6 decimals
                                // instead of 3.
                                DigitalDisplayValue.Pa1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(X), 0), 6).ToString("F6"));    //有功功率Pa：一次值

                                break;

                            case 10:
                                DigitalDisplayValue.Pb1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(X), 0), 6).ToString("F6"));    //有功功率Pb：一次值
                                break;

                            case 11:
                                DigitalDisplayValue.Pc1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(X), 0), 6).ToString("F6"));    //有功功率Pc：一次值
                                break;

                            case 12:
                                DigitalDisplayValue.P1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(X), 0), 6).ToString("F6"));    //总有功功率Ptot：一次值
                                break;
                            case 13:
                                DigitalDisplayValue.Qa1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(X), 0), 6).ToString("F6"));   //无功功率Qa：一次值
                                break;

                            case 14:
                                DigitalDisplayValue.Qb1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(X), 0), 6).ToString("F6"));   //无功功率Qb：一次值
                                break;

                            case 15:
                                // Case 15 uses MD1s[30] and MD1s[31], the first pair of the second
                                // block. Moving either block's start address shifts this field and
                                // every later one.
                                DigitalDisplayValue.Qc1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(X), 0), 6).ToString("F6"));   //无功功率Qc：一次值
                                break;
                            case 16:
                                DigitalDisplayValue.Q1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(X), 0), 6).ToString("F6"));   //总无功功率Qtot:一次值
                                break;
                            case 17:
                                DigitalDisplayValue.S1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(X), 0), 6).ToString("F6"));   //视在功率Stot：一次值
                                break;

                            case 18:
                                DigitalDisplayValue.PF1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(X), 0), 3).ToString("F3"));  //总功率因数PFtot：一次值

                                break;
                            case 19:
                                // Frequency is rounded to 3 decimals but formatted with "F2", so
                                // it is stored with two decimals: 49.996 stays 49.996 after
                                // rounding and then formats as "50.00".
                                DigitalDisplayValue.F1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(X), 0), 3).ToString("F2"));    //频率Freg：一次值

                                break;
                            case 20:
                                // EP1 goes through the same single-precision path, so large energy
                                // totals keep only about seven significant digits before rounding
                                // is applied.
                                DigitalDisplayValue.EP1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(X), 0), 3).ToString("F3"));   //有功电能EP：一次值

                                break;
                            case 21:
                                DigitalDisplayValue.Une1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(X), 0), 3).ToString("F3"));  //电压Une：一次值
                                break;

                            case 22:
                                DigitalDisplayValue.Ule1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(X), 0), 3).ToString("F3"));  //电压Ule：一次值
                                break;
                            case 23:
                                DigitalDisplayValue.Ie1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(X), 0), 3).ToString("F3"));    //电流Ie:一次值
                                break;
                            case 24:
                                DigitalDisplayValue.Sa1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(X), 0), 6).ToString("F6"));    //视在功率Sa：一次值
                                break;

                            case 25:
                                DigitalDisplayValue.Sb1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(X), 0), 6).ToString("F6"));    //视在功率Sb：一次值
                                break;

                            case 26:
                                DigitalDisplayValue.Sc1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(X), 0), 6).ToString("F6"));    //视在功率Sc：一次值

                                break;

                            case 27:
                                DigitalDisplayValue.PFa1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(X), 0), 3).ToString("F3"));   //有功功率因数PFa：一次值

                                break;
                            case 28:
                                DigitalDisplayValue.PFb1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(X), 0), 3).ToString("F3"));   //有功功率因数PFb：一次值
                                break;

                            case 29:
                                DigitalDisplayValue.PFc1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(X), 0), 3).ToString("F3"));   //有功功率因数PFc：一次值
                                break;
                        }
                    }
                }
                else
                {
                    // Failure path: every field that the success path writes is reset to 0, so
                    // readings from an earlier call do not survive a failed one.
                    DigitalDisplayValue.Ua1 = 0f;
                    DigitalDisplayValue.Ub1 = 0f;
                    DigitalDisplayValue.Uc1 = 0f;
                    DigitalDisplayValue.Uab1 = 0f;
                    DigitalDisplayValue.Ubc1 = 0f;
                    DigitalDisplayValue.Uca1 = 0f;
                    DigitalDisplayValue.Ia1 = 0f;
                    DigitalDisplayValue.Ib1 = 0f;
                    DigitalDisplayValue.Ic1 = 0f;
                    DigitalDisplayValue.Pa1 = 0f;
                    DigitalDisplayValue.Pb1 = 0f;
                    DigitalDisplayValue.Pc1 = 0f;
                    DigitalDisplayValue.P1 = 0f;
                    DigitalDisplayValue.Qa1 = 0f;
                    DigitalDisplayValue.Qb1 = 0f;
                    DigitalDisplayValue.Qc1 = 0f;
                    DigitalDisplayValue.Q1 = 0f;
                    DigitalDisplayValue.S1 = 0f;
                    DigitalDisplayValue.PF1 = 0f;
                    DigitalDisplayValue.F1 = 0f;
                    DigitalDisplayValue.EP1 = 0f;
                    DigitalDisplayValue.Une1 = 0f;
                    DigitalDisplayValue.Ule1 = 0f;
                    DigitalDisplayValue.Ie1 = 0f;
                    DigitalDisplayValue.Sa1 = 0f;
                    DigitalDisplayValue.Sb1 = 0f;
                    DigitalDisplayValue.Sc1 = 0f;
                    DigitalDisplayValue.PFa1 = 0f;
                    DigitalDisplayValue.PFb1 = 0f;
                    DigitalDisplayValue.PFc1 = 0f;

                }

                // True only when both blocks were read. The fields then hold decoded values;
                // otherwise they hold zeros.
                return bResult;
                #endregion
            }
            catch (Exception ex)
            {
                // Exceptions from opening, reading or parsing propagate to the caller. The lock is
                // released as the exception leaves the lock block.
                throw ex;
            }

        }
        #endregion

        #region 获取二次侧数据
        /// <summary>
        /// 获取二次侧数据
        /// </summary>
        /// <param name="portName"></param>
        /// <param name="baudRate"></param>
        /// <param name="databits"></param>
        /// <param name="parity"></param>
        /// <param name="stopBits"></param>
        /// <param name="iWriteTimeOut"></param>
        /// <param name="iReadTimeOut"></param>
        /// <param name="strDeviceAddress"></param>
        /// <param name="DigitalDisplayValue"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetSecondValue1(string portName, int baudRate, int databits,
           string parity, string stopBits,
           int iWriteTimeOut, int iReadTimeOut,
           string strDeviceAddress,
           ref MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {

            // Reads three blocks of 9 registers and stores 20 of the 27 raw signed 16-bit values
            // directly into the ...2 fields, with no scaling and no float decoding. The struct is
            // passed by ref, so the assignments reach the caller's copy. On failure the same 20
            // fields are zeroed.
            try
            {
                #region 读取
                bool bResult = false;
                // 27 = 3 blocks × 9 registers. Block k fills indexes 9k through 9k+8.
                short[] MD1s = new short[27];
                short[][] MD1_ss = new short[3][];
                for (int i = 0; i < 3; i++)
                {
                    MD1_ss[i] = new short[9];
                }
                // The same lock as every other method here, so these three reads are not
                // interleaved with any other request on the shared object.
                lock (GlobalClass.mdbs)
                {
                    GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                    // Three chained reads. Each later block is requested only if every earlier one
                    // succeeded, and the status from the first failure is what ends up in strMsg.
                    if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "106", 9, ref MD1_ss[0]))//读取表1：0X0101次值
                    {
                        if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "10F", 9, ref MD1_ss[1]))
                        {
                            if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "118", 9, ref MD1_ss[2]))
                            {
                                bResult = true;
                            }
                            else
                            {
                                strMsg = GlobalClass.mdbs.modbusStatus;
                            }
                        }
                        else
                        {
                            strMsg = GlobalClass.mdbs.modbusStatus;
                        }
                    }
                    else
                    {
                        strMsg = GlobalClass.mdbs.modbusStatus;
                    }
                    // The port is closed after any of the three outcomes, before the buffers are
                    // inspected.
                    GlobalClass.mdbs.Close();
                }
                #endregion

                #region 解析
                if (bResult)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        for (int j = 0; j < 9; j++)
                        {
                            // Example: MD1_ss[1][4] lands at MD1s[13], which case 13 stores in P2.
                            MD1s[i * 9 + j] = MD1_ss[i][j];
                        }
                    }
                    // Indexes with no case (9, 18, 19, 20, 22, 23 and 24) are read but not stored
                    // anywhere.
                    for (int i = 0; i < MD1s.Length; i++)
                    {

                        switch (i)
                        {
                            case 0:
                                // Each value is the raw register taken as a signed short, so a
                                // register holding 0xFFFF arrives as -1.
                                DigitalDisplayValue.Ua2 = MD1s[i];//电压Ua：0X0106:次值
                                break;
                            case 1:
                                DigitalDisplayValue.Ub2 = MD1s[i];//电压Ub：0X0109：次值
                                break;
                            case 2:

                                DigitalDisplayValue.Uc2 = MD1s[i];//电压Uc：0X010C：次值
                                break;
                            case 3:

                                DigitalDisplayValue.Uab2 = MD1s[i];//电压UAB：0X010F：次值
                                break;
                            case 4:
                                DigitalDisplayValue.Ubc2 = MD1s[i];//电压UBC：0X0112：次值
                                break;
                            case 5:
                                DigitalDisplayValue.Uca2 = MD1s[i];//电压UCA：0X0115：次值
                                break;
                            case 6:
                                DigitalDisplayValue.Ia2 = MD1s[i];//电压IA：0X0118：次值
                                break;
                            case 7:
                                DigitalDisplayValue.Ib2 = MD1s[i];//电压IB：0X011B：次值
                                break;
                            case 8:
                                DigitalDisplayValue.Ic2 = MD1s[i];//电压IC：0X011E：次值
                                break;

                            // Index 10 is the second register of the block requested from "10F"
                            // (indexes 9-17).
                            case 10:
                                DigitalDisplayValue.Pa2 = MD1s[i];// 有功功率Pa：X0125：次值
                                break;
                            case 11:
                                DigitalDisplayValue.Pb2 = MD1s[i];// 有功功率Pb: 0X0128：次值
                                break;
                            case 12:
                                DigitalDisplayValue.Pc2 = MD1s[i];//有功功率Pc：0X012B：次值 
                                break;
                            case 13:
                                DigitalDisplayValue.P2 = MD1s[i];//	总有功功率Ptot： 0X012E：次值
                                break;


                            // Indexes 14-17 are the last four registers of the second block.
                            case 14:
                                DigitalDisplayValue.Qa2 = MD1s[i];// 无功功率Qa：X0132：次值
                                break;
                            case 15:
                                DigitalDisplayValue.Qb2 = MD1s[i];// 无功功率Qb: 0X0135：次值
                                break;
                            case 16:
                                DigitalDisplayValue.Qc2 = MD1s[i];//无功功率Qc：0X0138：次值 
                                break;
                            case 17:
                                DigitalDisplayValue.Q2 = MD1s[i];//	总无功功率Qtot： 0X013B：次值
                                break;

                            // Index 21 is the fourth register of the third block (indexes 18-26).
                            case 21:
                                DigitalDisplayValue.S2 = MD1s[i];//	总视在功率Stot： 0X0144：次值
                                break;
                            // Indexes 25 and 26 are the last two registers of the third block.
                            case 25:
                                DigitalDisplayValue.PF2 = MD1s[i];//	总功率因数PFtot： 0X0150：次值
                                break;
                            case 26:
                                DigitalDisplayValue.F2 = MD1s[i];//	频率Freg： 0X0153：次值
                                break;

                        }
                    }
                }
                else
                {
                    // Only the 20 fields that the switch maps are cleared. Other fields of the
                    // struct keep their earlier values.
                    DigitalDisplayValue.Ua2 = 0;
                    DigitalDisplayValue.Ub2 = 0;
                    DigitalDisplayValue.Uc2 = 0;
                    DigitalDisplayValue.Uab2 = 0;
                    DigitalDisplayValue.Ubc2 = 0;
                    DigitalDisplayValue.Uca2 = 0;
                    DigitalDisplayValue.Ia2 = 0;
                    DigitalDisplayValue.Ib2 = 0;
                    DigitalDisplayValue.Ic2 = 0;
                    DigitalDisplayValue.Pa2 = 0;
                    DigitalDisplayValue.Pb2 = 0;
                    DigitalDisplayValue.Pc2 = 0;
                    DigitalDisplayValue.P2 = 0;
                    DigitalDisplayValue.Qa2 = 0;
                    DigitalDisplayValue.Qb2 = 0;
                    DigitalDisplayValue.Qc2 = 0;
                    DigitalDisplayValue.Q2 = 0;
                    DigitalDisplayValue.S2 = 0;
                    DigitalDisplayValue.PF2 = 0;
                    DigitalDisplayValue.F2 = 0;

                }
                // True only when all three blocks were read successfully.
                return bResult;
                #endregion
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// 获取二次侧数据
        /// </summary>
        /// <param name="portName"></param>
        /// <param name="baudRate"></param>
        /// <param name="databits"></param>
        /// <param name="parity"></param>
        /// <param name="stopBits"></param>
        /// <param name="iWriteTimeOut"></param>
        /// <param name="iReadTimeOut"></param>
        /// <param name="strDeviceAddress"></param>
        /// <param name="DigitalDisplayValue"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetSecondValue1(string portName, int baudRate, int databits,
           string parity, string stopBits,
           int iWriteTimeOut, int iReadTimeOut,
           string strDeviceAddress,
            MeterDataStructure.ClsDigitalDisplay DigitalDisplayValue, ref string strMsg)
        {

            // Performs the same three reads, index mapping and zeroing as the struct overload
            // above, but writes into a ClsDigitalDisplay object passed without ref. The fields are
            // therefore set on the caller's instance through its reference. Any change to the
            // register layout must be made in both overloads to keep their results in step.
            try
            {
                #region 读取
                bool bResult = false;
                short[] MD1s = new short[27];
                short[][] MD1_ss = new short[3][];
                for (int i = 0; i < 3; i++)
                {
                    MD1_ss[i] = new short[9];
                }
                // This lock serializes with every other method that uses GlobalClass.mdbs.
                lock (GlobalClass.mdbs)
                {
                    GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                    // Same chaining as the struct overload: a failure stops the sequence and
                    // leaves the driver status in strMsg.
                    if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "106", 9, ref MD1_ss[0]))//读取表1：0X0101次值
                    {
                        if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "10F", 9, ref MD1_ss[1]))
                        {
                            if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "118", 9, ref MD1_ss[2]))
                            {
                                bResult = true;
                            }
                            else
                            {
                                strMsg = GlobalClass.mdbs.modbusStatus;
                            }
                        }
                        else
                        {
                            strMsg = GlobalClass.mdbs.modbusStatus;
                        }
                    }
                    else
                    {
                        strMsg = GlobalClass.mdbs.modbusStatus;
                    }
                    // Closing here ensures that a failed chain still frees the port before the
                    // object is updated.
                    GlobalClass.mdbs.Close();
                }
                #endregion

                #region 解析
                if (bResult)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        for (int j = 0; j < 9; j++)
                        {
                            // Flattens the three blocks into 27 entries in request order.
                            MD1s[i * 9 + j] = MD1_ss[i][j];
                        }
                    }
                    // Indexes 9, 18-20 and 22-24 fall through the switch and are not stored.
                    for (int i = 0; i < MD1s.Length; i++)
                    {

                        switch (i)
                        {
                            case 0:
                                // The assignment writes straight into the caller's object, so the
                                // caller sees each value as soon as it is set.
                                DigitalDisplayValue.Ua2 = MD1s[i];//电压Ua：0X0106:次值
                                break;
                            case 1:
                                DigitalDisplayValue.Ub2 = MD1s[i];//电压Ub：0X0109：次值
                                break;
                            case 2:

                                DigitalDisplayValue.Uc2 = MD1s[i];//电压Uc：0X010C：次值
                                break;
                            case 3:

                                DigitalDisplayValue.Uab2 = MD1s[i];//电压UAB：0X010F：次值
                                break;
                            case 4:
                                DigitalDisplayValue.Ubc2 = MD1s[i];//电压UBC：0X0112：次值
                                break;
                            case 5:
                                DigitalDisplayValue.Uca2 = MD1s[i];//电压UCA：0X0115：次值
                                break;
                            case 6:
                                DigitalDisplayValue.Ia2 = MD1s[i];//电压IA：0X0118：次值
                                break;
                            case 7:
                                DigitalDisplayValue.Ib2 = MD1s[i];//电压IB：0X011B：次值
                                break;
                            case 8:
                                DigitalDisplayValue.Ic2 = MD1s[i];//电压IC：0X011E：次值
                                break;

                            case 10:
                                DigitalDisplayValue.Pa2 = MD1s[i];// 有功功率Pa：X0125：次值
                                break;
                            case 11:
                                DigitalDisplayValue.Pb2 = MD1s[i];// 有功功率Pb: 0X0128：次值
                                break;
                            case 12:
                                DigitalDisplayValue.Pc2 = MD1s[i];//有功功率Pc：0X012B：次值 
                                break;
                            case 13:
                                DigitalDisplayValue.P2 = MD1s[i];//	总有功功率Ptot： 0X012E：次值
                                break;


                            case 14:
                                DigitalDisplayValue.Qa2 = MD1s[i];// 无功功率Qa：X0132：次值
                                break;
                            case 15:
                                DigitalDisplayValue.Qb2 = MD1s[i];// 无功功率Qb: 0X0135：次值
                                break;
                            case 16:
                                DigitalDisplayValue.Qc2 = MD1s[i];//无功功率Qc：0X0138：次值 
                                break;
                            case 17:
                                DigitalDisplayValue.Q2 = MD1s[i];//	总无功功率Qtot： 0X013B：次值
                                break;

                            case 21:
                                DigitalDisplayValue.S2 = MD1s[i];//	总视在功率Stot： 0X0144：次值
                                break;
                            case 25:
                                DigitalDisplayValue.PF2 = MD1s[i];//	总功率因数PFtot： 0X0150：次值
                                break;
                            case 26:
                                DigitalDisplayValue.F2 = MD1s[i];//	频率Freg： 0X0153：次值
                                break;

                        }
                    }
                }
                else
                {
                    // On failure these 20 fields on the caller's object are zeroed. Its other
                    // members are left unchanged.
                    DigitalDisplayValue.Ua2 = 0;
                    DigitalDisplayValue.Ub2 = 0;
                    DigitalDisplayValue.Uc2 = 0;
                    DigitalDisplayValue.Uab2 = 0;
                    DigitalDisplayValue.Ubc2 = 0;
                    DigitalDisplayValue.Uca2 = 0;
                    DigitalDisplayValue.Ia2 = 0;
                    DigitalDisplayValue.Ib2 = 0;
                    DigitalDisplayValue.Ic2 = 0;
                    DigitalDisplayValue.Pa2 = 0;
                    DigitalDisplayValue.Pb2 = 0;
                    DigitalDisplayValue.Pc2 = 0;
                    DigitalDisplayValue.P2 = 0;
                    DigitalDisplayValue.Qa2 = 0;
                    DigitalDisplayValue.Qb2 = 0;
                    DigitalDisplayValue.Qc2 = 0;
                    DigitalDisplayValue.Q2 = 0;
                    DigitalDisplayValue.S2 = 0;
                    DigitalDisplayValue.PF2 = 0;
                    DigitalDisplayValue.F2 = 0;

                }
                // The caller's object holds either fresh raw values or zeros, according to this
                // result.
                return bResult;
                #endregion
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }




        /// <summary>
        /// 获取二次侧PQ数据2
        /// </summary>
        /// <param name="portName"></param>
        /// <param name="baudRate"></param>
        /// <param name="databits"></param>
        /// <param name="parity"></param>
        /// <param name="stopBits"></param>
        /// <param name="iWriteTimeOut"></param>
        /// <param name="iReadTimeOut"></param>
        /// <param name="strDeviceAddress"></param>
        /// <param name="DigitalDisplayValue"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetSecondValue2(string portName, int baudRate, int databits,
           string parity, string stopBits,
           int iWriteTimeOut, int iReadTimeOut,
           string strDeviceAddress,
           ref MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {

            // Reads one block of 8 registers from "110" into the active and reactive power fields
            // as raw signed shorts. A single request decides the result. On failure only these
            // eight fields are zeroed.
            try
            {
                #region 读取
                bool bResult = false;
                // Eight entries, matching the 8 registers requested, so index i maps directly to
                // one field.
                short[] MD1s = new short[8];
                lock (GlobalClass.mdbs)
                {
                    GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                    // With a single request, success here is the whole outcome, and no chaining is
                    // needed.
                    if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "110", 8, ref MD1s))//读取表2
                    {
                        bResult = true;
                    }
                    else
                    {
                        strMsg = GlobalClass.mdbs.modbusStatus;
                    }
                    // Close runs whether or not the read succeeded.
                    GlobalClass.mdbs.Close();
                }
                #endregion

                #region 解析
                if (bResult)
                {
                    // Indexes 0-3 go to Pa2, Pb2, Pc2 and P2, and indexes 4-7 go to Qa2, Qb2, Qc2
                    // and Q2.
                    for (int i = 0; i < MD1s.Length; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                DigitalDisplayValue.Pa2 = MD1s[i];// 有功功率Pa：0X0110：次值
                                break;
                            case 1:
                                DigitalDisplayValue.Pb2 = MD1s[i];// 有功功率Pb: 0X0111：次值
                                break;
                            case 2:
                                DigitalDisplayValue.Pc2 = MD1s[i];//有功功率Pc：0X0112：次值 
                                break;
                            case 3:
                                DigitalDisplayValue.P2 = MD1s[i];//	总有功功率Ptot： 0X0113：次值
                                break;


                            case 4:
                                DigitalDisplayValue.Qa2 = MD1s[i];// 无功功率Qa：0X0114：次值
                                break;
                            case 5:
                                DigitalDisplayValue.Qb2 = MD1s[i];// 无功功率Qb: 0X0115：次值
                                break;
                            case 6:
                                DigitalDisplayValue.Qc2 = MD1s[i];//无功功率Qc：0X0116：次值 
                                break;
                            case 7:
                                DigitalDisplayValue.Q2 = MD1s[i];//	总无功功率Qtot： 0X0117：次值
                                break;
                        }
                    }
                }
                else
                {
                    // Only the eight power fields are reset. The struct's other fields keep their
                    // earlier values.
                    DigitalDisplayValue.Pa2 = 0;
                    DigitalDisplayValue.Pb2 = 0;
                    DigitalDisplayValue.Pc2 = 0;
                    DigitalDisplayValue.P2 = 0;
                    DigitalDisplayValue.Qa2 = 0;
                    DigitalDisplayValue.Qb2 = 0;
                    DigitalDisplayValue.Qc2 = 0;
                    DigitalDisplayValue.Q2 = 0;

                }
                // True when the single 8-register read succeeded.
                return bResult;
                #endregion
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        #endregion

        #region 获取二次侧PQ数据 4
        /// <summary>
        /// 获取二次侧PQ数据集4
        /// </summary>
        /// <param name="portName"></param>
        /// <param name="baudRate"></param>
        /// <param name="databits"></param>
        /// <param name="parity"></param>
        /// <param name="stopBits"></param>
        /// <param name="iWriteTimeOut"></param>
        /// <param name="iReadTimeOut"></param>
        /// <param name="strDeviceAddress"></param>
        /// <param name="DigitalDisplayValue"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetSecondValue4(string portName, int baudRate, int databits,
           string parity, string stopBits,
           int iWriteTimeOut, int iReadTimeOut,
           string strDeviceAddress,
           ref MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {

            // Reads two registers from "11F" into PF2 and F2 as raw signed shorts. It uses the
            // same single-request pattern and zeroes both fields on failure.
            try
            {
                #region 读取
                bool bResult = false;
                // Two entries, one for each register requested.
                short[] MD1s = new short[2];
                lock (GlobalClass.mdbs)
                {
                    GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                    if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "11F", 2, ref MD1s))//读取表4
                    {
                        bResult = true;
                    }
                    else
                    {
                        strMsg = GlobalClass.mdbs.modbusStatus;
                    }
                    GlobalClass.mdbs.Close();
                }
                #endregion

                #region 解析
                if (bResult)
                {
                    // Index 0 goes to PF2 and index 1 goes to F2.
                    for (int i = 0; i < MD1s.Length; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                DigitalDisplayValue.PF2 = MD1s[i];//	总功率因数PFtot： 0X011F：次值
                                break;
                            case 1:
                                DigitalDisplayValue.F2 = MD1s[i];//	频率Freg： 0X0120：次值
                                break;


                        }
                    }
                }
                else
                {
                    // Failure clears just these two fields.
                    DigitalDisplayValue.PF2 = 0;
                    DigitalDisplayValue.F2 = 0;

                }
                return bResult;
                #endregion
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        #endregion

        #region 获取二次侧PQ数据 5
        /// <summary>
        /// 获取二次侧PQ数据集5
        /// </summary>
        /// <param name="portName"></param>
        /// <param name="baudRate"></param>
        /// <param name="databits"></param>
        /// <param name="parity"></param>
        /// <param name="stopBits"></param>
        /// <param name="iWriteTimeOut"></param>
        /// <param name="iReadTimeOut"></param>
        /// <param name="strDeviceAddress"></param>
        /// <param name="DigitalDisplayValue"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetSecondValue5(string portName, int baudRate, int databits,
           string parity, string stopBits,
           int iWriteTimeOut, int iReadTimeOut,
           string strDeviceAddress,
           ref MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {

            // Reads 5 registers from "100" and turns them into two binary strings. DOStatus is
            // built from registers 0-1 (32 characters) and DIStatus from registers 2-4 (48
            // characters), and each is passed through BaseData.StringDaoZhi before it is stored.
            // On failure neither field is touched, so both keep the values the caller passed in.
            try
            {
                #region 读取
                bool bResult = false;
                // The buffer holds five entries and five registers are requested from 0x100.
                short[] MD1s = new short[5];
                lock (GlobalClass.mdbs)
                {
                    GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                    // One request covers both the output registers (indexes 0-1) and the input
                    // registers (indexes 2-4).
                    if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "100", 5, ref MD1s))//读取表5
                    {
                        bResult = true;
                    }
                    else
                    {
                        strMsg = GlobalClass.mdbs.modbusStatus;
                    }
                    GlobalClass.mdbs.Close();
                }
                #endregion

                #region 解析
                // There is no failure branch here, unlike the measurement readers, so a failed
                // read leaves DOStatus and DIStatus as they were.
                if (bResult)
                {
                    // Registers are concatenated with the higher index first, each as a
                    // 16-character binary string. Example: MD1s[0] = 5 and MD1s[1] = 0 give
                    // sixteen zeros followed by "0000000000000101". Convert.ToString already
                    // returns 16 digits for a negative short, so PadLeft only matters for
                    // non-negative values.
                    DigitalDisplayValue.DOStatus = BaseData.BaseData.StringDaoZhi(Convert.ToString(MD1s[1], 2).PadLeft(16, '0') + Convert.ToString(MD1s[0], 2).PadLeft(16, '0'));//开关量输出:0X0100
                    // Inputs use the same order: register 4, then 3, then 2, giving 48 characters
                    // before StringDaoZhi is applied.
                    DigitalDisplayValue.DIStatus = BaseData.BaseData.StringDaoZhi(Convert.ToString(MD1s[4], 2).PadLeft(16, '0') + Convert.ToString(MD1s[3], 2).PadLeft(16, '0') + Convert.ToString(MD1s[2], 2).PadLeft(16, '0'));//开关量输入：0X0102
                }
                // True when the 5-register read succeeded, whether or not the strings changed.
                return bResult;
                #endregion
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Overload for ClsDigitalDisplay. It performs the same 5-register read from "100", but
        /// stores the concatenated strings as built, without the StringDaoZhi call. For the same
        /// registers its DOStatus and DIStatus can therefore differ from the struct overload's. The
        /// object is reached through its reference, so no ref is needed, and on failure its fields
        /// are left unchanged.
        /// </summary>
        public static bool GetSecondValue5(string portName, int baudRate, int databits,
           string parity, string stopBits,
           int iWriteTimeOut, int iReadTimeOut,
           string strDeviceAddress,
           MeterDataStructure.ClsDigitalDisplay DigitalDisplayValue, ref string strMsg)
        {

            try
            {
                #region 读取
                bool bResult = false;
                short[] MD1s = new short[5];
                lock (GlobalClass.mdbs)
                {
                    GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                    // A single request for all five registers.
                    if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "100", 5, ref MD1s))//读取表5
                    {
                        bResult = true;
                    }
                    else
                    {
                        strMsg = GlobalClass.mdbs.modbusStatus;
                    }
                    GlobalClass.mdbs.Close();
                }
                #endregion

                #region 解析
                if (bResult)
                {
                    // Example: MD1s[1] = 1 and MD1s[0] = 2 give "0000000000000001" followed by
                    // "0000000000000010". The higher register comes first.
                    DigitalDisplayValue.DOStatus = Convert.ToString(MD1s[1], 2).PadLeft(16, '0') + Convert.ToString(MD1s[0], 2).PadLeft(16, '0');//开关量输出:0X0100
                    // 48 characters built from registers 4, 3 and 2, in that order.
                    DigitalDisplayValue.DIStatus = Convert.ToString(MD1s[4], 2).PadLeft(16, '0') + Convert.ToString(MD1s[3], 2).PadLeft(16, '0') + Convert.ToString(MD1s[2], 2).PadLeft(16, '0');//开关量输入：0X0102
                }
                return bResult;
                #endregion
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        #endregion

        #region 读取PMW信息

        /// <summary>
        /// 读取PMW信息
        /// </summary>
        /// <param name="portName"></param>
        /// <param name="baudRate"></param>
        /// <param name="databits"></param>
        /// <param name="parity"></param>
        /// <param name="stopBits"></param>
        /// <param name="iWriteTimeOut"></param>
        /// <param name="iReadTimeOut"></param>
        /// <param name="strDeviceAddress"></param>
        /// <param name="DigitalDisplayValue"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetPWMValue(string portName, int baudRate, int databits,
         string parity, string stopBits,
         int iWriteTimeOut, int iReadTimeOut,
         string strDeviceAddress,
         ref MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {

            // Reads 18 registers as two blocks of 9 and copies them, as raw shorts, into three
            // groups of six PWM fields. On failure no field is changed and false is returned.
            try
            {
                #region 读取

                bool bResult = false;
                // 18 = 2 × 9. The second group straddles the blocks: MD1s[6..8] come from the
                // first block and MD1s[9..11] from the second.
                short[] MD1s = new short[18];
                short[][] MD1_ss = new short[2][];

                MD1_ss[0] = new short[9];
                MD1_ss[1] = new short[9];

                // The lock is held across both reads and the pause between them, so other callers
                // of the shared object wait for all of it.
                lock (GlobalClass.mdbs)
                {
                    GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                    // The second block is requested only after this one succeeds. A failure here
                    // goes straight to strMsg.
                    if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "130", 9, ref MD1_ss[0]))
                    {
                        // A 111 ms pause separates the two requests while the port stays open and
                        // the lock stays held.
                        System.Threading.Thread.Sleep(111);
                        if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "139", 9, ref MD1_ss[1]))
                        {
                            bResult = true;
                        }
                        else
                        {
                            strMsg = GlobalClass.mdbs.modbusStatus;
                        }
                    }
                    else
                    {
                        strMsg = GlobalClass.mdbs.modbusStatus;
                    }
                    // The port is closed after either outcome, including after a failure of the
                    // second read.
                    GlobalClass.mdbs.Close();
                }
                #endregion

                #region 解析
                // There is no else branch: a failed read leaves every PWM field with its previous
                // value.
                if (bResult)
                {
                    // Copies the blocks in request order, so the first block fills indexes 0-8 and
                    // the second fills 9-17.
                    for (int i = 0; i < 2; i++)
                    {
                        for (int j = 0; j < 9; j++)
                        {
                            MD1s[i * 9 + j] = MD1_ss[i][j];
                        }
                    }

                    // Group 1 takes MD1s[0..5], all from the first block.
                    DigitalDisplayValue.PWM_1_00 = MD1s[0];
                    DigitalDisplayValue.PWM_1_02 = MD1s[1];
                    DigitalDisplayValue.PWM_1_05 = MD1s[2];
                    DigitalDisplayValue.PWM_1_06 = MD1s[3];
                    DigitalDisplayValue.PWM_1_10 = MD1s[4];
                    DigitalDisplayValue.PWM_1_F10 = MD1s[5];

                    // Group 2 takes MD1s[6..11]: three values from each block.
                    DigitalDisplayValue.PWM_2_00 = MD1s[6];
                    DigitalDisplayValue.PWM_2_02 = MD1s[7];
                    DigitalDisplayValue.PWM_2_05 = MD1s[8];
                    DigitalDisplayValue.PWM_2_06 = MD1s[9];
                    DigitalDisplayValue.PWM_2_10 = MD1s[10];
                    DigitalDisplayValue.PWM_2_F10 = MD1s[11];

                    // Group 3 takes MD1s[12..17], all from the second block.
                    DigitalDisplayValue.PWM_3_00 = MD1s[12];
                    DigitalDisplayValue.PWM_3_02 = MD1s[13];
                    DigitalDisplayValue.PWM_3_05 = MD1s[14];
                    DigitalDisplayValue.PWM_3_06 = MD1s[15];
                    DigitalDisplayValue.PWM_3_10 = MD1s[16];
                    DigitalDisplayValue.PWM_3_F10 = MD1s[17];

                }

                // True only when both blocks were read.
                return bResult;
                #endregion
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        #endregion

        #region 读取用户设置值3
        /// <summary>
        /// 读取用户设置值3
        /// </summary>
        /// <param name="portName"></param>
        /// <param name="baudRate"></param>
        /// <param name="databits"></param>
        /// <param name="parity"></param>
        /// <param name="stopBits"></param>
        /// <param name="iWriteTimeOut"></param>
        /// <param name="iReadTimeOut"></param>
        /// <param name="strDeviceAddress"></param>
        /// <param name="DigitalDisplayValue"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetUserSettingInfo1(string portName, int baudRate, int databits,
           string parity, string stopBits,
           int iWriteTimeOut, int iReadTimeOut,
           string strDeviceAddress,
           ref MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {

            // Reads 6 registers from "800" in one request into six settings fields as raw shorts.
            // Unlike the other methods, strMsg is overwritten with the driver's status after every
            // call, on success as well as failure. On failure the fields are left as they were.
            try
            {
                #region 读取
                bool bResult = false;
                short[] MD1s = new short[6];

                lock (GlobalClass.mdbs)
                {
                    GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                    // bResult is taken directly from SendFc03 instead of being set inside an if.
                    bResult = GlobalClass.mdbs.SendFc03(strDeviceAddress, "800", 6, ref MD1s);
                    // Runs on every outcome, so after a successful read strMsg holds the driver's
                    // status for that success.
                    strMsg = GlobalClass.mdbs.modbusStatus;
                    GlobalClass.mdbs.Close();
                }
                #endregion

                #region 解析
                if (bResult)
                {
                    // Indexes 0-5 map in order to CycShowInterval, LEDLighteness, DeviceAddress,
                    // BaudRate, DataFormat and RangeAbility.
                    for (int i = 0; i < MD1s.Length; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                DigitalDisplayValue.CycShowInterval = MD1s[0];
                                break;
                            case 1:
                                DigitalDisplayValue.LEDLighteness = MD1s[1];
                                break;
                            case 2:

                                // Holds the raw register read from the device, not the
                                // strDeviceAddress string used for this request.
                                DigitalDisplayValue.DeviceAddress = MD1s[2];
                                break;
                            case 3:

                                // The raw register value is stored as read. It is not the baudRate
                                // argument used to open the port.
                                DigitalDisplayValue.BaudRate = MD1s[3];
                                break;
                            case 4:

                                DigitalDisplayValue.DataFormat = MD1s[4];
                                break;
                            case 5:

                                DigitalDisplayValue.RangeAbility = MD1s[5];
                                break;

                        }
                    }
                }

                // True when the 6-register read succeeded. strMsg has been set on every outcome.
                return bResult;
                #endregion
            }
            catch (Exception ex)
            {
                // Exceptions from the port or the read reach the caller, and no field is cleared
                // on that path.
                throw ex;
            }

        }
        #endregion
    }
}
