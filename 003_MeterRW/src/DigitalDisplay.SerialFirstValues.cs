/*
 * Reads measurements from a digital panel meter over a serial Modbus link through the one shared
 * master object GlobalClass.mdbs. Each method locks that object, opens the port with the caller's
 * settings, issues function-code-03 holding-register reads, and closes the port before any
 * decoding, so no port state carries over between calls. GetBaseData copies one raw register into
 * Have38400. The two GetFistValue overloads read 60 consecutive registers in five blocks of 12,
 * join them in pairs into 30 IEEE single-precision values, round them and store them in either a
 * ClsDigitalDisplay object or a Struct.DigitalDisplay passed by ref. When a read fails, the Modbus
 * status text goes to strMsg and false is returned, and GetFistValue also sets all 30 outputs to
 * zero.
 */
using System;
using System.Text;
using BaseData;
using MeterDataStructure;

namespace MeterRW
{
    /// <summary>
    /// 数显表读取数据 现有的读取
    /// </summary>
    public partial class DigitalDisplay
    {
        /// <summary>
        /// 读取常数
        /// </summary>
        public static bool GetBaseData(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // Returns true only when the single register read succeeds. On success the raw 16-bit
            // value is stored with no conversion. On failure the struct is left as it was and
            // strMsg gets the Modbus status text. strMsg is never written on success, so a caller
            // that reuses the same string must clear it itself.
            bool bReturn = false;
            // One-element buffer because exactly one register is requested. It is passed by ref so
            // SendFc03 can fill it in.
            ushort[] usValue = new ushort[1];

            try
            {
                // The lock makes every caller that shares GlobalClass.mdbs take turns. No other
                // thread can reopen the port with other settings, or send its own request, between
                // this Open, read and Close.
                lock (GlobalClass.mdbs)
                {
                    // The port is opened again on every call with the caller's settings. Meters
                    // with different baud rates or parity can therefore share the one master, at
                    // the cost of one open and one close per read.
                    GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);

                    // Function code 03 reads holding registers. Here it reads a count of 1,
                    // starting at the address given as the text "38".
                    if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "38", 1, ref usValue))
                    {
                        bReturn = true;
                    }
                    else
                    {
                        strMsg = GlobalClass.mdbs.modbusStatus;
                    }

                    // Close runs inside the lock before the value is used, so the port is free for
                    // the next waiting caller as soon as the exchange ends.
                    GlobalClass.mdbs.Close();
                }

                if (bReturn)
                {
                    // This runs outside the lock because it only touches the caller's data. Since
                    // DigitalDisplayValue is passed by ref, the assignment writes straight into
                    // the caller's variable.
                    DigitalDisplayValue.Have38400 = usValue[0];
                }

                return bReturn;
            }
            catch (Exception ex)
            {
                // Any exception from opening, reading or closing reaches the caller instead of
                // becoming a false return. Callers need a try/catch as well as a check of the
                // result.
                throw ex;
            }
        }

        /// <summary>
        /// Overload that fills a ClsDigitalDisplay. Because that is a reference type, its fields
        /// are set on the caller's own instance without ref. Returns true only when all five block
        /// reads succeed. A null object is not checked; the first field assignment would then
        /// throw, after the port is already closed, and the catch passes the exception on.
        /// </summary>
        public static bool GetFistValue(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress,ClsDigitalDisplay clsDigitalDisplayValue, ref string strMsg)
        {
            bool bReturn = false;
            // Flat buffer for 5 blocks × 12 = 60 registers, which are later taken two at a time to
            // build 30 values.
            ushort[] usValue = new ushort[60];
            // Jagged array, so each block read has its own 12-element buffer and cannot overwrite
            // another block's data.
            ushort[][] usValues = new ushort[5][];

            for (int i = 0; i < 5; i++)
            {
                usValues[i] = new ushort[12];
            }
            // Holds the 32-bit pattern built from one register pair, and is reused on each loop
            // pass.
            int iValue = 0;

            try
            {

                lock (GlobalClass.mdbs)
                {
                    GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);

                    // The start addresses are hex text: 06, 12, 1E, 2A, 36. Each is 0x0C = 12
                    // above the one before, so the five 12-register reads cover one unbroken
                    // range, 0x06 to 0x41. Because the reads are nested, the first failure ends
                    // the chain and the later blocks are never requested.
                    if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "06", 12, ref usValues[0]))
                    {

                        if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "12", 12, ref usValues[1]))
                        {
                            if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "1E", 12, ref usValues[2]))
                            {
                                if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "2A", 12, ref usValues[3]))
                                {
                                    if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "36", 12, ref usValues[4]))
                                    {
                                        bReturn = true;
                                    }
                                    else
                                    {
                                        // Whichever read fails first sets strMsg to the master's
                                        // status text. Blocks that were already read are thrown
                                        // away, because decoding needs all five.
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

                    // Close runs whether the reads succeeded or not, because every failure branch
                    // falls through to this point.
                    GlobalClass.mdbs.Close();
                }

                // Decoding happens only when every block arrived, so no field is ever built from a
                // mix of fresh and missing registers.
                if (bReturn)
                {
                    for (int i = 0; i < 5; i++)
                    {
                        for (int j = 0; j < 12; j++)
                        {
                            // Block i, register j goes to index i*12+j, which restores register
                            // order. For example, block 2 register 5 goes to index 29, which is
                            // address 0x1E + 5 = 0x23 = 0x06 + 29.
                            usValue[i * 12 + j] = usValues[i][j];
                        }
                    }

                    // 60 / 2 = 30 passes, one per float value. The pass number i picks the target
                    // field in the switch below.
                    for (int i = 0; i < usValue.Length / 2; i++)
                    {
                        iValue = 0;
                        // The first register of each pair is the high word, so iValue =
                        // (usValue[2i] << 16) + usValue[2i+1]. For example, the registers 0x4364
                        // and 0x0000 give 0x43640000.
                        iValue = usValue[2 * i];
                        // A high word of 0x8000 or more moves into the int's sign bit and makes
                        // iValue negative. The low 16 bits are still zero after the shift, so
                        // adding the low word still gives the exact bit pattern.
                        iValue = iValue << 16;
                        iValue += usValue[2 * i + 1];
                        // Pair i comes from registers 0x06+2i and 0x07+2i. For example, case 6
                        // (Ia1) uses 0x12 and 0x13, the first two registers of the second block.
                        switch (i)
                        {
                            case 0:
                                // GetBytes and ToSingle both use the machine's byte order, so the
                                // int's bits are read unchanged as an IEEE 754 single: 0x43640000
                                // becomes 228.0. Math.Round works on the float widened to double,
                                // ToString("F3") keeps three decimals, and float.Parse turns that
                                // text back into a float. For example, 229.98765 becomes 229.988,
                                // stored as the nearest float.
                                clsDigitalDisplayValue.Ua1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 3).ToString("F3"));       //第1相电压
                                break;
                            case 1:
                                clsDigitalDisplayValue.Ub1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 3).ToString("F3"));       //第2相电压
                                break;
                            case 2:
                                clsDigitalDisplayValue.Uc1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 3).ToString("F3"));       //第3相电压
                                break;
                            case 3:
                                clsDigitalDisplayValue.Uab1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 3).ToString("F3"));      //第l相至第2相线问电压
                                break;
                            case 4:
                                clsDigitalDisplayValue.Ubc1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 3).ToString("F3"));      //第2相至第3相线问电压
                                break;
                            case 5:
                                clsDigitalDisplayValue.Uca1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 3).ToString("F3"));      //第3相至第l相线问电压
                                break;
                            case 6:
                                clsDigitalDisplayValue.Ia1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 3).ToString("F3"));        //第1相电流
                                break;
                            case 7:
                                clsDigitalDisplayValue.Ib1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 3).ToString("F3"));        //第2相电流
                                break;
                            case 8:
                                clsDigitalDisplayValue.Ic1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 3).ToString("F3"));        //第3相申i流
                                break;
                            case 9:
                                // Power values keep six decimals instead of three. For example,
                                // 0.0012345678 is rounded to 0.001235 before it is parsed back.
                                clsDigitalDisplayValue.Pa1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 6).ToString("F6"));        //第I相有功功率
                                break;
                            case 10:
                                clsDigitalDisplayValue.Pb1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 6).ToString("F6"));        //第2相有功功率
                                break;
                            case 11:
                                clsDigitalDisplayValue.Pc1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 6).ToString("F6"));        //第3相有功功率
                                break;
                            case 12:
                                clsDigitalDisplayValue.P1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 6).ToString("F6"));        //总有功功率
                                break;
                            case 13:
                                clsDigitalDisplayValue.Qa1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 6).ToString("F6"));        //第1相无功功率
                                break;
                            case 14:
                                clsDigitalDisplayValue.Qb1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 6).ToString("F6"));        //第2相无功功率
                                break;
                            case 15:
                                clsDigitalDisplayValue.Qc1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 6).ToString("F6"));        //第3相无功功率
                                break;
                            case 16:
                                clsDigitalDisplayValue.Q1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 6).ToString("F6"));        //总无功功率
                                break;
                            case 17:
                                clsDigitalDisplayValue.S1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 6).ToString("F6"));        //总视在功率
                                break;
                            case 18:
                                clsDigitalDisplayValue.PF1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 3).ToString("F3"));       //总功率因数
                                break;
                            case 19:
                                // Frequency is rounded to three decimals, but the text keeps two,
                                // so the stored value has two. For example, 49.9876 becomes
                                // 49.988, then "49.99", then 49.99.
                                clsDigitalDisplayValue.F1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 3).ToString("F2"));       //频率
                                break;
                            case 20:
                                clsDigitalDisplayValue.EP1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 3).ToString("F3"));       //总有功电能
                                break;
                            case 21:
                                clsDigitalDisplayValue.Une1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 3).ToString("F3"));      //零线电压
                                break;
                            case 22:
                                clsDigitalDisplayValue.Ule1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 3).ToString("F3"));      //零电压
                                break;
                            case 23:
                                clsDigitalDisplayValue.Ie1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 3).ToString("F3"));      //零线电流
                                break;
                            case 24:
                                clsDigitalDisplayValue.Sa1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 6).ToString("F6"));        //第l相视在功率
                                break;
                            case 25:
                                clsDigitalDisplayValue.Sb1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 6).ToString("F6"));        //第2相视在功率
                                break;
                            case 26:
                                clsDigitalDisplayValue.Sc1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 6).ToString("F6"));        //第3相视在功率
                                break;
                            case 27:
                                clsDigitalDisplayValue.PFa1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 3).ToString("F3"));       //第l相功率因数
                                break;
                            case 28:
                                clsDigitalDisplayValue.PFb1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 3).ToString("F3"));       //第2相功率因数
                                break;
                            case 29:
                                clsDigitalDisplayValue.PFc1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 3).ToString("F3"));       //第3相功率因数
                                break;
                        }
                    }
                }
                else
                {
                    // On any failed read all 30 fields are set to 0, so the caller does not keep
                    // values from an earlier poll. A zero here looks the same as a real zero
                    // reading, so the return value is the only sign of failure.
                    clsDigitalDisplayValue.Ua1 = 0;
                    clsDigitalDisplayValue.Ub1 = 0;
                    clsDigitalDisplayValue.Uc1 = 0;
                    clsDigitalDisplayValue.Uab1 = 0;
                    clsDigitalDisplayValue.Ubc1 = 0;
                    clsDigitalDisplayValue.Uca1 = 0;
                    clsDigitalDisplayValue.Ia1 = 0;
                    clsDigitalDisplayValue.Ib1 = 0;
                    clsDigitalDisplayValue.Ic1 = 0;
                    clsDigitalDisplayValue.Pa1 = 0;
                    clsDigitalDisplayValue.Pb1 = 0;
                    clsDigitalDisplayValue.Pc1 = 0;
                    clsDigitalDisplayValue.P1 = 0;
                    clsDigitalDisplayValue.Qa1 = 0;
                    clsDigitalDisplayValue.Qb1 = 0;
                    clsDigitalDisplayValue.Qc1 = 0;
                    clsDigitalDisplayValue.Q1 = 0;
                    clsDigitalDisplayValue.S1 = 0;
                    clsDigitalDisplayValue.PF1 = 0;
                    clsDigitalDisplayValue.F1 = 0;
                    clsDigitalDisplayValue.EP1 = 0;
                    clsDigitalDisplayValue.Une1 = 0;
                    clsDigitalDisplayValue.Ule1 = 0;
                    clsDigitalDisplayValue.Ie1 = 0;
                    clsDigitalDisplayValue.Sa1 = 0;
                    clsDigitalDisplayValue.Sb1 = 0;
                    clsDigitalDisplayValue.Sc1 = 0;
                    clsDigitalDisplayValue.PFa1 = 0;
                    clsDigitalDisplayValue.PFb1 = 0;
                    clsDigitalDisplayValue.PFc1 = 0;
                }

                // True only after all five reads and all 30 decodes. A decode problem would throw
                // rather than return false.
                return bReturn;
            }
            catch (Exception ex)
            {
                // Exceptions from the link, or from writing to a null object, are passed on to the
                // caller unchanged.
                throw ex;
            }
        }
      
        /// <summary>
        /// 读取数据
        /// </summary>
        public static bool GetFistValue(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress,  ref Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // Same reads and decoding as the ClsDigitalDisplay overload, but the results go into a
            // Struct.DigitalDisplay. ref is needed because the struct is a value type; without it,
            // every assignment would change only a local copy. Fields the switch does not set,
            // such as Have38400 from GetBaseData, keep whatever the caller had.
            bool bReturn = false;

            // 60 registers are flattened here after the five reads, in the same layout as the
            // other overload.
            ushort[] usValue = new ushort[60];
            ushort[][] usValues = new ushort[5][];

            for (int i = 0; i < 5; i++)
            {
                usValues[i] = new ushort[12];
            }
            int iValue = 0;


            try
            {
                // Same lock as the other methods, so this read sequence cannot interleave with
                // GetBaseData or the class overload on the shared master.
                lock (GlobalClass.mdbs)
                {
                    GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);

                    // Same five contiguous 12-register blocks starting at hex 06, each start 0x0C
                    // above the last. Nesting stops at the first failed read.
                    if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "06", 12, ref usValues[0]))
                    {

                        if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "12", 12, ref usValues[1]))
                        {
                            if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "1E", 12, ref usValues[2]))
                            {
                                if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "2A", 12, ref usValues[3]))
                                {
                                    if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "36", 12, ref usValues[4]))
                                    {
                                        bReturn = true;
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
                 
                    // Reached on success and on every failure branch, so the port is closed before
                    // the lock is released.
                    GlobalClass.mdbs.Close();
                }

                if (bReturn)
                {
                    for (int i = 0; i < 5; i++)
                    {
                        for (int j = 0; j < 12; j++)
                        {
                            usValue[i * 12 + j] = usValues[i][j];
                        }
                    }

                    // 30 passes, each turning one register pair into one float field.
                    for (int i = 0; i < usValue.Length / 2;  i++)
                    {
                        iValue = 0;
                        // High word first. For example, 0xC364 and 0x0000 give the pattern
                        // 0xC3640000, which reads as -228.0.
                        iValue = usValue[2 * i];
                        iValue = iValue << 16;
                        iValue += usValue[2 * i + 1];
                        switch (i)
                        {
                            case 0:
                                // Same reinterpret, round, format and parse chain as the class
                                // overload. Voltages, currents and power factors keep three
                                // decimals.
                                DigitalDisplayValue.Ua1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 3).ToString("F3"));       //第1相电压
                                break;
                            case 1:
                                DigitalDisplayValue.Ub1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 3).ToString("F3"));       //第2相电压
                                break;
                            case 2:
                                DigitalDisplayValue.Uc1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 3).ToString("F3"));       //第3相电压
                                break;
                            case 3:
                                DigitalDisplayValue.Uab1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 3).ToString("F3"));      //第l相至第2相线问电压
                                break;
                            case 4:
                                DigitalDisplayValue.Ubc1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 3).ToString("F3"));      //第2相至第3相线问电压
                                break;
                            case 5:
                                DigitalDisplayValue.Uca1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 3).ToString("F3"));      //第3相至第l相线问电压
                                break;
                            case 6:
                                DigitalDisplayValue.Ia1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 3).ToString("F3"));        //第1相电流
                                break;
                            case 7:
                                DigitalDisplayValue.Ib1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 3).ToString("F3"));        //第2相电流
                                break;
                            case 8:
                                DigitalDisplayValue.Ic1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 3).ToString("F3"));        //第3相申i流
                                break;
                            case 9:
                                // Active, reactive and apparent power keep six decimals.
                                DigitalDisplayValue.Pa1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 6).ToString("F6"));        //第I相有功功率
                                break;
                            case 10:
                                DigitalDisplayValue.Pb1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 6).ToString("F6"));        //第2相有功功率
                                break;
                            case 11:
                                DigitalDisplayValue.Pc1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 6).ToString("F6"));        //第3相有功功率
                                break;
                            case 12:
                                DigitalDisplayValue.P1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 6).ToString("F6"));        //总有功功率
                                break;
                            case 13:
                                DigitalDisplayValue.Qa1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 6).ToString("F6"));        //第1相无功功率
                                break;
                            case 14:
                                DigitalDisplayValue.Qb1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 6).ToString("F6"));        //第2相无功功率
                                break;
                            case 15:
                                DigitalDisplayValue.Qc1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 6).ToString("F6"));        //第3相无功功率
                                break;
                            case 16:
                                DigitalDisplayValue.Q1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 6).ToString("F6"));        //总无功功率
                                break;
                            case 17:
                                DigitalDisplayValue.S1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 6).ToString("F6"));        //总视在功率
                                break;
                            case 18:
                                DigitalDisplayValue.PF1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 3).ToString("F3"));       //总功率因数
                                break;
                            case 19:
                                // Frequency ends up with two decimals, because the F2 text is what
                                // gets parsed.
                                DigitalDisplayValue.F1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 3).ToString("F2"));       //频率
                                break;
                            case 20:
                                DigitalDisplayValue.EP1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 3).ToString("F3"));       //总有功电能
                                break;
                            case 21:
                                DigitalDisplayValue.Une1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 3).ToString("F3"));      //零线电压
                                break;
                            case 22:
                                DigitalDisplayValue.Ule1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 3).ToString("F3"));      //零电压
                                break;
                            case 23:
                                DigitalDisplayValue.Ie1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 3).ToString("F3"));      //零线电流
                                break;
                            case 24:
                                DigitalDisplayValue.Sa1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 6).ToString("F6"));        //第l相视在功率
                                break;
                            case 25:
                                DigitalDisplayValue.Sb1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 6).ToString("F6"));        //第2相视在功率
                                break;
                            case 26:
                                DigitalDisplayValue.Sc1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 6).ToString("F6"));        //第3相视在功率
                                break;
                            case 27:
                                DigitalDisplayValue.PFa1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 3).ToString("F3"));       //第l相功率因数
                                break;
                            case 28:
                                DigitalDisplayValue.PFb1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 3).ToString("F3"));       //第2相功率因数
                                break;
                            case 29:
                                DigitalDisplayValue.PFc1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(iValue), 0), 3).ToString("F3"));       //第3相功率因数
                                break;
                        }
                    }
                }
                else
                {
                    // Failure clears every decoded field in the caller's struct. Since the struct
                    // is passed by ref, the zeros replace the caller's earlier values.
                    DigitalDisplayValue.Ua1 = 0;
                    DigitalDisplayValue.Ub1 = 0;
                    DigitalDisplayValue.Uc1 = 0;
                    DigitalDisplayValue.Uab1 = 0;
                    DigitalDisplayValue.Ubc1 = 0;
                    DigitalDisplayValue.Uca1 = 0;
                    DigitalDisplayValue.Ia1 = 0;
                    DigitalDisplayValue.Ib1 = 0;
                    DigitalDisplayValue.Ic1 = 0;
                    DigitalDisplayValue.Pa1 = 0;
                    DigitalDisplayValue.Pb1 = 0;
                    DigitalDisplayValue.Pc1 = 0;
                    DigitalDisplayValue.P1 = 0;
                    DigitalDisplayValue.Qa1 = 0;
                    DigitalDisplayValue.Qb1 = 0;
                    DigitalDisplayValue.Qc1 = 0;
                    DigitalDisplayValue.Q1 = 0;
                    DigitalDisplayValue.S1 = 0;
                    DigitalDisplayValue.PF1 = 0;
                    DigitalDisplayValue.F1 = 0;
                    DigitalDisplayValue.EP1 = 0;
                    DigitalDisplayValue.Une1 = 0;
                    DigitalDisplayValue.Ule1 = 0;
                    DigitalDisplayValue.Ie1 = 0;
                    DigitalDisplayValue.Sa1 = 0;
                    DigitalDisplayValue.Sb1 = 0;
                    DigitalDisplayValue.Sc1 = 0;
                    DigitalDisplayValue.PFa1 = 0;
                    DigitalDisplayValue.PFb1 = 0;
                    DigitalDisplayValue.PFc1 = 0;
                }

                // True only when all five reads succeeded and the struct holds fresh values.
                return bReturn;
            }
            catch (Exception ex)
            {
                // Exceptions from the port or the master go to the caller rather than producing a
                // false return.
                throw ex;
            }
        }
    }
}
