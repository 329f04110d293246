/*
 * Reads blocks of meter registers through SharingFunction.GETorSET and copies the decoded readings
 * into a ClsTorterix100 that the caller supplies. Each reader takes the same connection settings:
 * network address and port, serial line settings, timeouts and device address. It passes "03", a
 * start address of its own, and a buffer whose element type matches the layout it expects, then
 * walks the buffer by position and assigns fields. The float readers join pairs of 16-bit words
 * into IEEE singles, the short readers copy signed words unchanged, and the byte readers take
 * values from fixed offsets. Several readers write the same fields (Ua1 to F1, Ua2 to F2,
 * I_Zero2), so when more than one runs against one object, the last call decides the value.
 */
using System;
using System.Data;
using MeterDataStructure;


namespace MeterRW
{
    /// <summary>
    /// Static helpers that each read one register block from a meter and copy the decoded values
    /// into the ClsTorterix100 passed in. Every method returns the result of SharingFunction.GETorSET
    /// and puts any message in strMsg. Exceptions are rethrown to the caller.
    /// </summary>
    public partial class Torterix100
    {

        #region 读取数据

        /// <summary>
        /// 3 相电能表数据
        /// </summary>
        /// <param name="clsTorterix100"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetFirstValue(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsTorterix100 clsTorterix100, ref string strMsg)
        {
            // Decodes 24 floats from the block at start address "6" into the *1 fields. When the
            // transfer fails, it zeroes those same fields instead, so the object never holds a mix
            // of old and new readings from this block.
            bool bRetValue = false;
            try
            {
                // 48 words make 24 two-word pairs, and every pair index from 0 to 23 has a case
                // below, so the whole buffer is used.
                ushort[] sValue = new ushort[48];
                // The buffer goes by ref, so GETorSET may hand back a different array; the loop
                // reads the returned array's Length, not the 48 allocated here. strMsg is passed
                // through by ref as well, so any text GETorSET writes reaches the caller as is.
                bRetValue = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "03", "6", null, ref sValue, ref strMsg);

                // Only a successful transfer is decoded; a false result goes to the zeroing
                // branch, and the flag is returned in both cases.
                if (bRetValue == true)
                {
                    int i;
                    int j;
                    // Pair i lives in words 2*i and 2*i+1, so with 48 words the loop runs i = 0 to
                    // 23. The initial j = 0 is overwritten at the top of each pass.
                    for (i = 0, j = 0; i < (sValue.Length / 2); i++)
                    {
                        j = 0;
                        j = sValue[2 * i];           //取高位字
                        // The first word of the pair is the high half. Shifting it left 16 bits
                        // and adding the second word gives the 32-bit pattern; for example, words
                        // 0x4364 and 0x0000 give j = 0x43640000. A high word of 0x8000 or more
                        // sets the int's sign bit, which does not matter because j is used only as
                        // a bit pattern.
                        j = j << 16;
                        j = j + sValue[2 * i + 1];   //取低位字
                        switch (i)
                        {
                            case 0:
                                // BitConverter.GetBytes and ToSingle both use the machine's byte
                                // order, so together they reinterpret j's 32 bits as a float
                                // without changing them; 0x43640000 becomes 228.0. The float is
                                // widened to double for Math.Round, rounded to three places, and
                                // formatted with F3. It is then parsed back, and both formatting
                                // and parsing use the current culture, so the decimal separator
                                // matches.
                                clsTorterix100.Ua1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 3).ToString("F3"));  //当前A相电压  @1  Float unsigned V
                                break;
                            case 1:
                                clsTorterix100.Ub1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 3).ToString("F3"));  //当前B相电压  @1  Float unsigned V
                                break;
                            case 2:
                                clsTorterix100.Uc1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 3).ToString("F3"));  //当前C相电压  @1  Float unsigned V
                                break;
                            case 3:
                                clsTorterix100.Uab1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 3).ToString("F3")); //A-B线电压      @1  Float unsigned V
                                break;
                            case 4:
                                clsTorterix100.Ubc1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 3).ToString("F3"));  //B-C线电压@1  Float unsigned V
                                break;
                            case 5:
                                clsTorterix100.Uca1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 3).ToString("F3"));  //C-A线电压@1  Float unsigned V
                                break;
                            case 6:
                                clsTorterix100.Ia1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 3).ToString("F3"));  //A相电流    @1  Float unsigned     A
                                break;
                            case 7:
                                clsTorterix100.Ib1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 3).ToString("F3"));  //B相电流    @1  Float unsigned A
                                break;
                            case 8:
                                clsTorterix100.Ic1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 3).ToString("F3"));  //C相电流    @1  Float unsigned A
                                break;
                            case 9:
                                // Power readings keep six decimals instead of three; otherwise the
                                // decode is the same as for voltage and current.
                                clsTorterix100.Pa1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 6).ToString("F6"));  //A相功率    @1  Float unsigned kW
                                break;
                            case 10:
                                clsTorterix100.Pb1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 6).ToString("F6"));  //B相功率    @1  Float unsigned kW
                                break;
                            case 11:
                                clsTorterix100.Pc1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 6).ToString("F6"));  //C相功率    @1  Float unsigned kW
                                break;
                            case 12:
                                clsTorterix100.P1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 6).ToString("F6")); //当前总有功功率@1  Float unsigned kW
                                break;
                            case 13:
                                clsTorterix100.Qa1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 6).ToString("F6"));  //A相无功功率@1  Float unsigned kW
                                break;
                            case 14:
                                clsTorterix100.Qb1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 6).ToString("F6"));  //B相无功功率@1  Float unsigned kW
                                break;
                            case 15:
                                clsTorterix100.Qc1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 6).ToString("F6"));  //C相无功功率@1  Float unsigned kW
                                break;
                            case 16:
                                clsTorterix100.Q1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 6).ToString("F6")); //当前总无功功率@1  Float kW
                                break;
                            case 17:
                                clsTorterix100.S1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 6).ToString("F6")); //当前总视在功率@1  Float unsigned kW
                                break;
                            case 18:
                                // The power factor is signed, so the sign bit in the high word
                                // survives the reinterpretation and a negative value is stored as
                                // negative.
                                clsTorterix100.PF1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 3).ToString("F3"));   //当前总功率因数@1  Float -1.000 ~ 1.000
                                break;
                            case 19:
                                // The value is rounded to three places but formatted with F2, so
                                // the stored frequency keeps two decimals. For example, 49.9876
                                // rounds to 49.988 and formats as "49.99".
                                clsTorterix100.F1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 3).ToString("F2"));  //当前频率@1  Float unsigned Hz
                                break;
                            case 20:
                                clsTorterix100.Ep_plus1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 3).ToString("F3"));   //组合有功电能（正向）@1  Float unsigned kWh
                                break;
                            case 21:
                                clsTorterix100.Ep_minus1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 3).ToString("F3")); //组合有功电能（反向）@1  Float unsigned kWh
                                break;
                            case 22:
                                clsTorterix100.Eq_plus1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 3).ToString("F3")); //组合无功电能（第Ⅰ+Ⅱ象限）@1  Float unsigned kvarh
                                break;
                            case 23:
                                clsTorterix100.Eq_minus1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 3).ToString("F3")); //组合无功电能（第Ⅲ+Ⅳ象限）@1  Float unsigned kvarh
                                break;
                        }
                    }
                }
                else
                {
                    /*-------------------------*/
                    //
                    //加上此那么里面的数据有每次都置为零；
                    //如果不加下面的代码，那么即使怎么touch，数据也有可能是以前的数据
                    //
                    clsTorterix100.Ua1 = 0;                   //当前A相电压 0.000~300.000
                    // The zeroing covers all 24 fields the switch can assign. After a failed call
                    // the object therefore reports zeros for this block rather than a reading from
                    // an earlier call.
                    clsTorterix100.Ub1 = 0;                   //当前a相电压0.000~300.000
                    clsTorterix100.Uc1 = 0;                    //当前C相电压0.000~300.000
                    clsTorterix100.Uab1 = 0;                    //A-B线电压0.000~500.000
                    clsTorterix100.Ubc1 = 0;                    //B-C线电压0.000~500.000
                    clsTorterix100.Uca1 = 0;                    //C-A线电压0.000~500.000
                    clsTorterix100.Ia1 = 0;                    //A相电流0.000~6.000
                    clsTorterix100.Ib1 = 0;                    //B相电流0.000~6.000
                    clsTorterix100.Ic1 = 0;                    //C相电流0.000~6.000
                    clsTorterix100.Pa1 = 0;                    //A相功率(-0.999~0.999)
                    clsTorterix100.Pb1 = 0;                    //B相功率(-0.999~0.999)
                    clsTorterix100.Pc1 = 0;                    //C相功率(-0.999~0.999)
                    clsTorterix100.P1 = 0;                   //当前总有功功率(-0.999~0.999)
                    clsTorterix100.Qa1 = 0;                    //A相无功功率(-0.999~0.999)
                    clsTorterix100.Qb1 = 0;                    //B相无功功率(-0.999~0.999)
                    clsTorterix100.Qc1 = 0;                    //C相无功功率(-0.999~0.999)
                    clsTorterix100.Q1 = 0;                   //当前总无功功率(-0.999~0.999)
                    clsTorterix100.S1 = 0;                   //当前总视在功率-1.000 ~ 1.000
                    clsTorterix100.PF1 = 0;                   //当前总功率因数0.500~1.000
                    clsTorterix100.F1 = 0;                   //当前频率0.000~1.000
                    clsTorterix100.Ep_plus1 = 0;                   //组合有功电能（正向）0.000~1.000
                    clsTorterix100.Ep_minus1 = 0;                    //组合有功电能（反向）0.000~1.000
                    clsTorterix100.Eq_plus1 = 0;                   //组合无功电能（第Ⅰ+Ⅱ象限）0.000~1.000
                    clsTorterix100.Eq_minus1 = 0;                   //组合无功电能（第Ⅲ+Ⅳ象限）0.000~1.000
                }
                // Callers need to check this flag, because after a failure the fields hold zeros,
                // which look the same as a genuine zero reading.
                return bRetValue;
            }
            catch (Exception ex)
            {
                // Any exception from GETorSET or from decoding reaches the caller. If it is raised
                // part-way through the switch, fields for earlier pairs are already updated and
                // later ones keep their previous values.
                throw ex;
            }
        }


        /// <summary>
        /// 3 相电能表数据
        /// </summary>
        /// <param name="clsTorterix100"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetFistValue2(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsTorterix100 clsTorterix100, ref string strMsg)
        {
            // Reads from the same start address "6" as GetFirstValue but over 64 words. Pairs 0 to
            // 19 fill the same fields, and pairs 21 to 31 fill Une1 through I_Zero1. The energy
            // fields Ep_plus1 to Eq_minus1 are never touched here.
            bool bRetValue = false;
            try
            {
                // 64 words make 32 pairs, which match cases 0 to 31 of the switch below.
                ushort[] sValue = new ushort[64];
                bRetValue = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "03", "6", null, ref sValue, ref strMsg);

                if (bRetValue == true)
                {
                    int i;
                    int j;
                    // With the 64-word buffer, i runs from 0 to 31; each pass builds j from words
                    // 2*i and 2*i+1 as in GetFirstValue.
                    for (i = 0, j = 0; i < (sValue.Length / 2); i++)
                    {
                        j = 0;
                        j = sValue[2 * i];           //取高位字
                        j = j << 16;
                        j = j + sValue[2 * i + 1];   //取低位字
                        // Up to pair 19 this mapping is the same as GetFirstValue's. From pair 20
                        // onward the two methods assign different fields, so a change to one map
                        // does not carry over to the other.
                        switch (i)
                        {
                            case 0:
                                clsTorterix100.Ua1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 3).ToString("F3"));  //当前A相电压  @1  Float unsigned V
                                break;
                            case 1:
                                clsTorterix100.Ub1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 3).ToString("F3"));  //当前B相电压  @1  Float unsigned V
                                break;
                            case 2:
                                clsTorterix100.Uc1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 3).ToString("F3"));  //当前C相电压  @1  Float unsigned V
                                break;
                            case 3:
                                clsTorterix100.Uab1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 3).ToString("F3")); //A-B线电压      @1  Float unsigned V
                                break;
                            case 4:
                                clsTorterix100.Ubc1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 3).ToString("F3"));  //B-C线电压@1  Float unsigned V
                                break;
                            case 5:
                                clsTorterix100.Uca1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 3).ToString("F3"));  //C-A线电压@1  Float unsigned V
                                break;
                            case 6:
                                clsTorterix100.Ia1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 3).ToString("F3"));  //A相电流    @1  Float unsigned     A
                                break;
                            case 7:
                                clsTorterix100.Ib1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 3).ToString("F3"));  //B相电流    @1  Float unsigned A
                                break;
                            case 8:
                                clsTorterix100.Ic1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 3).ToString("F3"));  //C相电流    @1  Float unsigned A
                                break;
                            case 9:
                                clsTorterix100.Pa1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 6).ToString("F6"));  //A相功率    @1  Float unsigned kW
                                break;
                            case 10:
                                clsTorterix100.Pb1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 6).ToString("F6"));  //B相功率    @1  Float unsigned kW
                                break;
                            case 11:
                                clsTorterix100.Pc1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 6).ToString("F6"));  //C相功率    @1  Float unsigned kW
                                break;
                            case 12:
                                clsTorterix100.P1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 6).ToString("F6")); //当前总有功功率@1  Float unsigned kW
                                break;
                            case 13:
                                clsTorterix100.Qa1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 6).ToString("F6"));  //A相无功功率@1  Float unsigned kW
                                break;
                            case 14:
                                clsTorterix100.Qb1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 6).ToString("F6"));  //B相无功功率@1  Float unsigned kW
                                break;
                            case 15:
                                clsTorterix100.Qc1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 6).ToString("F6"));  //C相无功功率@1  Float unsigned kW
                                break;
                            case 16:
                                clsTorterix100.Q1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 6).ToString("F6")); //当前总无功功率@1  Float kW
                                break;
                            case 17:
                                clsTorterix100.S1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 6).ToString("F6")); //当前总视在功率@1  Float unsigned kW
                                break;
                            case 18:
                                clsTorterix100.PF1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 3).ToString("F3"));   //当前总功率因数@1  Float -1.000 ~ 1.000
                                break;
                            case 19:
                                clsTorterix100.F1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 3).ToString("F2"));  //当前频率@1  Float unsigned Hz
                                break;
                            // Pair 20 (words 40 and 41) has no target field; its bits are combined
                            // into j and then dropped.
                            case 20:
                                break;
                            case 21:
                                // Une1, Ule1 and Ie1 are decoded like the voltages and currents
                                // above: reinterpret, round to three places, format, parse.
                                clsTorterix100.Une1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 3).ToString("F3"));
                                break;
                            case 22:
                                clsTorterix100.Ule1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 3).ToString("F3"));
                                break;
                            case 23:
                                clsTorterix100.Ie1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 3).ToString("F3"));
                                break;
                            case 24:
                                // The per-phase apparent powers keep six decimals, like the other
                                // power readings.
                                clsTorterix100.Sa1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 6).ToString("F6"));
                                break;
                            case 25:
                                clsTorterix100.Sb1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 6).ToString("F6"));
                                break;
                            case 26:
                                clsTorterix100.Sc1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 6).ToString("F6"));
                                break;
                            case 27:
                                // The per-phase power factors keep three decimals, like the total
                                // power factor PF1.
                                clsTorterix100.PFa1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 3).ToString("F3"));
                                break;
                            case 28:
                                clsTorterix100.PFb1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 3).ToString("F3"));
                                break;
                            case 29:
                                clsTorterix100.PFc1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 3).ToString("F3"));
                                break;
                            case 30:
                                // The zero-sequence voltage and current fill the last two pairs,
                                // 30 and 31, which end exactly at word 63.
                                clsTorterix100.U_Zero1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 3).ToString("F3"));
                                break;
                            case 31:
                                clsTorterix100.I_Zero1 = float.Parse(Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(j), 0), 3).ToString("F3"));
                                break;
                        }
                    }
                }
                else
                {
                    /*-------------------------*/
                    //
                    //加上此那么里面的数据有每次都置为零；
                    //如果不加下面的代码，那么即使怎么touch，数据也有可能是以前的数据
                    //
                    clsTorterix100.Ua1 = 0;                   //当前A相电压 0.000~300.000
                    // This reset zeroes the same 31 fields the switch can assign, including Une1
                    // through I_Zero1, so a failure leaves no value from an earlier read of this
                    // block.
                    clsTorterix100.Ub1 = 0;                   //当前a相电压0.000~300.000
                    clsTorterix100.Uc1 = 0;                    //当前C相电压0.000~300.000
                    clsTorterix100.Uab1 = 0;                    //A-B线电压0.000~500.000
                    clsTorterix100.Ubc1 = 0;                    //B-C线电压0.000~500.000
                    clsTorterix100.Uca1 = 0;                    //C-A线电压0.000~500.000
                    clsTorterix100.Ia1 = 0;                    //A相电流0.000~6.000
                    clsTorterix100.Ib1 = 0;                    //B相电流0.000~6.000
                    clsTorterix100.Ic1 = 0;                    //C相电流0.000~6.000
                    clsTorterix100.Pa1 = 0;                    //A相功率(-0.999~0.999)
                    clsTorterix100.Pb1 = 0;                    //B相功率(-0.999~0.999)
                    clsTorterix100.Pc1 = 0;                    //C相功率(-0.999~0.999)
                    clsTorterix100.P1 = 0;                   //当前总有功功率(-0.999~0.999)
                    clsTorterix100.Qa1 = 0;                    //A相无功功率(-0.999~0.999)
                    clsTorterix100.Qb1 = 0;                    //B相无功功率(-0.999~0.999)
                    clsTorterix100.Qc1 = 0;                    //C相无功功率(-0.999~0.999)
                    clsTorterix100.Q1 = 0;                   //当前总无功功率(-0.999~0.999)
                    clsTorterix100.S1 = 0;                   //当前总视在功率-1.000 ~ 1.000
                    clsTorterix100.PF1 = 0;                   //当前总功率因数0.500~1.000
                    clsTorterix100.F1 = 0;                   //当前频率0.000~1.000
                    clsTorterix100.Une1 = 0;                   //瞬时中性电压有效值
                    clsTorterix100.Ule1 = 0;                    //瞬时线电压有效值
                    clsTorterix100.Ie1 = 0;                    //瞬时中性电流有效值
                    clsTorterix100.Sa1 = 0;                    //A相视在功率
                    clsTorterix100.Sb1 = 0;                    //B相视在功率
                    clsTorterix100.Sc1 = 0;                    //C相视在功率
                    clsTorterix100.PFa1 = 0;                    //A相功率因数
                    clsTorterix100.PFb1 = 0;                    //B相功率因数
                    clsTorterix100.PFc1 = 0;                    //C相功率因数
                    clsTorterix100.U_Zero1 = 0;                   //零序电压
                    clsTorterix100.I_Zero1 = 0;                   //零序电流
                }
                // Returns the transfer flag; the decoded values are delivered only through the
                // fields of the object the caller passed in.
                return bRetValue;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 3 相电能表数据
        /// </summary>
        /// <param name="clsTorterix100"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetSecondValue1(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsTorterix100 clsTorterix100, ref string strMsg)
        {
            // Reads the meter clock as raw bytes and copies seven of them one-to-one into Year
            // through Week. If the transfer fails, these fields are left as they were.
            bool bRetValue = false;
            try
            {
                // Of the 8 bytes, indices 0 to 6 are used and byte 7 is not read below. The fixed
                // indices assume at least seven bytes come back through the ref buffer.
                byte[] bValue = new byte[8];
                //从256（0x0100 日期时间 HEX年月日时分秒周） 寄存器开始读
                bRetValue = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "03", "100", null, ref bValue, ref strMsg);

                // Unlike the measurement readers, nothing is cleared on failure, so the clock
                // fields keep whatever an earlier successful call stored.
                if (bRetValue == true)
                {
                    // Each byte is assigned without conversion, so any decoding of the register's
                    // encoding is left to code that reads these fields.
                    clsTorterix100.Year = bValue[0];  //年
                    clsTorterix100.Month = bValue[1];  //月
                    clsTorterix100.Day = bValue[2];  //日
                    clsTorterix100.Hour = bValue[3];  //时
                    clsTorterix100.Minute = bValue[4];  //分
                    clsTorterix100.Second = bValue[5];  //秒
                    clsTorterix100.Week = bValue[6];  //周
                }
                return bRetValue;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 3 相电能表数据
        /// </summary>
        /// <param name="clsTorterix100"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetSecondValue2(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix100 clsTorterix100, ref string strMsg)
        {
            // Reads 27 signed 16-bit words from address "106" and stores them unscaled in the *2
            // fields. The ranges in the comments describe readings, but each field receives the
            // register word as is.
            bool bRetValue = false;
            try
            {
                // The buffer uses short rather than ushort so that signed quantities stay
                // negative: a word of 0xFFFF arrives as -1, not 65535.
                short[] sValue = new short[27];
                bRetValue = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "03", "106", null, ref sValue, ref strMsg);

                if (bRetValue == true)
                {
                    // The loop and switch form a positional map in which i is the word offset from
                    // the start address, and each word goes to at most one field.
                    for (int i = 0; i < sValue.Length; i++)
                    {
                        // Indices 22, 23 and 24 have no case, so those three words are read and
                        // discarded. Indices 25 and 26 carry the total power factor and the
                        // frequency.
                        switch (i)
                        {
                            case 0:
                                clsTorterix100.Ua2 = sValue[i];     //当前A相电压0.000~300.000 V,如果电压值超过65535则不上送
                                break;
                            case 1:
                                clsTorterix100.Ub2 = sValue[i];    //当前a相电压
                                break;
                            case 2:
                                clsTorterix100.Uc2 = sValue[i];    //当前C相电压
                                break;
                            case 3:
                                clsTorterix100.Uab2 = sValue[i];    //A-B线电压 0.000~500.000 V,如果电压值超过65535则不上送
                                break;
                            case 4:
                                clsTorterix100.Ubc2 = sValue[i];    //B-C线电压
                                break;
                            case 5:
                                clsTorterix100.Uca2 = sValue[i];    //C-A线电压
                                break;
                            case 6:
                                clsTorterix100.Ia2 = sValue[i];     //A相电流0.000~6.000  A
                                break;
                            case 7:
                                clsTorterix100.Ib2 = sValue[i];    //B相电流0.000~6.000
                                break;
                            case 8:
                                clsTorterix100.Ic2 = sValue[i];    //C相电流0.000~6.000
                                break;
                            case 9:
                                clsTorterix100.Id2 = sValue[i];    //中线电流0.000~6.000
                                break;
                            case 10:
                                clsTorterix100.Pa2 = sValue[i];     //A相功率(-0.999~0.999) kW
                                break;
                            case 11:
                                clsTorterix100.Pb2 = sValue[i];     //B相功率(-0.999~0.999)
                                break;
                            case 12:
                                clsTorterix100.Pc2 = sValue[i];     //C相功率(-0.999~0.999)
                                break;
                            case 13:
                                clsTorterix100.P2 = sValue[i];    //当前总有功功率(-0.999~0.999)
                                break;
                            case 14:
                                clsTorterix100.Qa2 = sValue[i];     //A相无功功率(-0.999~0.999)
                                break;
                            case 15:
                                clsTorterix100.Qb2 = sValue[i];     //B相无功功率(-0.999~0.999)
                                break;
                            case 16:
                                clsTorterix100.Qc2 = sValue[i];     //C相无功功率(-0.999~0.999)
                                break;
                            case 17:
                                clsTorterix100.Q2 = sValue[i];    //当前总无功功率(-0.999~0.999)
                                break;
                            case 18:
                                // Like the other fields in this method, the apparent power gets
                                // the signed word with no scaling applied here.
                                clsTorterix100.Sa2 = sValue[i];     //当前A相视在功率-1.000 ~ 1.000  0.001 * 32768 
                                break;
                            case 19:
                                clsTorterix100.Sb2 = sValue[i];      //当前b相视在功率
                                break;
                            case 20:
                                clsTorterix100.Sc2 = sValue[i];      //当前c相视在功率
                                break;
                            case 21:
                                clsTorterix100.S2 = sValue[i];     //当前总视在功率-1.000 ~ 1.000
                                break;
                            case 25:
                                clsTorterix100.PF2 = sValue[i];     //当前总功率因数0.500~1.000
                                break;
                            case 26:
                                clsTorterix100.F2 = sValue[i];     //当前频率45.00~65.00
                                break;
                        }
                    }
                }
                else
                {
                    /*-------------------------*/
                    //
                    //加上此那么里面的数据有每次都置为零；
                    //如果不加下面的代码，那么即使怎么touch，数据也有可能是以前的数据
                    //
                    clsTorterix100.Ua2 = 0;                   //当前A相电压 0.000~300.000
                    // On failure the listed *2 fields are set to zero, so a caller polling after a
                    // failed transfer sees zeros for them instead of an earlier reading.
                    clsTorterix100.Ub2 = 0;                   //当前a相电压0.000~300.000
                    clsTorterix100.Uc2 = 0;                    //当前C相电压0.000~300.000
                    clsTorterix100.Uab2 = 0;                    //A-B线电压0.000~500.000
                    clsTorterix100.Ubc2 = 0;                    //B-C线电压0.000~500.000
                    clsTorterix100.Uca2 = 0;                    //C-A线电压0.000~500.000
                    clsTorterix100.Ia2 = 0;                    //A相电流0.000~6.000
                    clsTorterix100.Ib2 = 0;                    //B相电流0.000~6.000
                    clsTorterix100.Ic2 = 0;                    //C相电流0.000~6.000
                    clsTorterix100.Id2 = 0;                    //D相电流0.000~6.000
                    clsTorterix100.Pa2 = 0;                    //A相功率(-0.999~0.999)
                    clsTorterix100.Pb2 = 0;                    //B相功率(-0.999~0.999)
                    clsTorterix100.Pc2 = 0;                    //C相功率(-0.999~0.999)
                    clsTorterix100.P2 = 0;                   //当前总有功功率(-0.999~0.999)
                    clsTorterix100.Qa2 = 0;                    //A相无功功率(-0.999~0.999)
                    clsTorterix100.Qb2 = 0;                    //B相无功功率(-0.999~0.999)
                    clsTorterix100.Qc2 = 0;                    //C相无功功率(-0.999~0.999)
                    clsTorterix100.Q2 = 0;                   //当前总无功功率(-0.999~0.999)
                    clsTorterix100.S2 = 0;                   //当前总视在功率-1.000 ~ 1.000
                    clsTorterix100.PF2 = 0;                   //当前总功率因数0.500~1.000
                    clsTorterix100.F2 = 0;                   //当前频率0.000~1.000
                }
                // The flag is GETorSET's result; the decoded data is available only through
                // clsTorterix100.
                return bRetValue;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 3 相电能表数据
        /// </summary>
        /// <param name="clsTorterix100"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetSecondValue22(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix100 clsTorterix100, ref string strMsg)
        {
            // Reads the same block as GetSecondValue2, starting at "106", but takes 35 words.
            // Indices 0 to 26 map exactly as in that method, and indices 27 to 34 add the six
            // Phase_* fields plus U_Zero2 and I_Zero2.
            bool bRetValue = false;
            try
            {
                // The 8 words beyond GetSecondValue2's 27 are what feed Phase_Ua through I_Zero2.
                short[] sValue = new short[35];
                bRetValue = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "03", "106", null, ref sValue, ref strMsg);

                if (bRetValue == true)
                {
                    for (int i = 0; i < sValue.Length; i++)
                    {
                        // As in GetSecondValue2, indices 22 to 24 match no case and are skipped.
                        switch (i)
                        {
                            case 0: clsTorterix100.Ua2 = sValue[i]; break;//当前A相电压0.000~300.000 V,如果电压值超过65535则不上送
                            case 1: clsTorterix100.Ub2 = sValue[i]; break;//当前a相电压
                            case 2: clsTorterix100.Uc2 = sValue[i]; break;//当前C相电压
                            case 3: clsTorterix100.Uab2 = sValue[i]; break;//A-B线电压 0.000~500.000 V,如果电压值超过65535则不上送
                            case 4: clsTorterix100.Ubc2 = sValue[i]; break;//B-C线电压
                            case 5: clsTorterix100.Uca2 = sValue[i]; break;//C-A线电压
                            case 6: clsTorterix100.Ia2 = sValue[i]; break;//A相电流0.000~6.000  A
                            case 7: clsTorterix100.Ib2 = sValue[i]; break;//B相电流0.000~6.000
                            case 8: clsTorterix100.Ic2 = sValue[i]; break;//C相电流0.000~6.000
                            case 9: clsTorterix100.Id2 = sValue[i]; break;//中线电流0.000~6.000
                            case 10: clsTorterix100.Pa2 = sValue[i]; break;//A相功率(-0.999~0.999) kW
                            case 11: clsTorterix100.Pb2 = sValue[i]; break;//B相功率(-0.999~0.999)
                            case 12: clsTorterix100.Pc2 = sValue[i]; break;//C相功率(-0.999~0.999)
                            case 13: clsTorterix100.P2 = sValue[i]; break;//当前总有功功率(-0.999~0.999)
                            case 14: clsTorterix100.Qa2 = sValue[i]; break;//A相无功功率(-0.999~0.999)
                            case 15: clsTorterix100.Qb2 = sValue[i]; break;//B相无功功率(-0.999~0.999)
                            case 16: clsTorterix100.Qc2 = sValue[i]; break;//C相无功功率(-0.999~0.999)
                            case 17: clsTorterix100.Q2 = sValue[i]; break;//当前总无功功率(-0.999~0.999)
                            case 18: clsTorterix100.Sa2 = sValue[i]; break;//当前A相视在功率-1.000 ~ 1.000  0.001 * 32768 kVA
                            case 19: clsTorterix100.Sb2 = sValue[i]; break;//当前b相视在功率
                            case 20: clsTorterix100.Sc2 = sValue[i]; break;//当前c相视在功率
                            case 21: clsTorterix100.S2 = sValue[i]; break;//当前总视在功率-1.000 ~ 1.000
                            case 25: clsTorterix100.PF2 = sValue[i]; break;//当前总功率因数0.500~1.000
                            case 26: clsTorterix100.F2 = sValue[i]; break;//当前频率45.00~65.00

                            // The Phase_* fields receive the signed word as is, with no scaling or
                            // unit conversion in this method.
                            case 27: clsTorterix100.Phase_Ua = sValue[i]; break;
                            case 28: clsTorterix100.Phase_Ub = sValue[i]; break;
                            case 29: clsTorterix100.Phase_Uc = sValue[i]; break;
                            case 30: clsTorterix100.Phase_Ia = sValue[i]; break;
                            case 31: clsTorterix100.Phase_Ib = sValue[i]; break;
                            case 32: clsTorterix100.Phase_Ic = sValue[i]; break;
                            // I_Zero2 is also written by GetSecondValue4 from its own block, so
                            // its value reflects whichever of the two methods ran last.
                            case 33: clsTorterix100.U_Zero2 = sValue[i]; break;//零序电压
                            case 34: clsTorterix100.I_Zero2 = sValue[i]; break;//零序电流
                        }
                    }
                }
                else
                {
                    /*-------------------------*/
                    //
                    //加上此那么里面的数据有每次都置为零；
                    //如果不加下面的代码，那么即使怎么touch，数据也有可能是以前的数据
                    //
                    clsTorterix100.Ua2 = 0;                   //当前A相电压 0.000~300.000
                    clsTorterix100.Ub2 = 0;                   //当前a相电压0.000~300.000
                    clsTorterix100.Uc2 = 0;                    //当前C相电压0.000~300.000
                    clsTorterix100.Uab2 = 0;                    //A-B线电压0.000~500.000
                    clsTorterix100.Ubc2 = 0;                    //B-C线电压0.000~500.000
                    clsTorterix100.Uca2 = 0;                    //C-A线电压0.000~500.000
                    clsTorterix100.Ia2 = 0;                    //A相电流0.000~6.000
                    clsTorterix100.Ib2 = 0;                    //B相电流0.000~6.000
                    clsTorterix100.Ic2 = 0;                    //C相电流0.000~6.000
                    clsTorterix100.Id2 = 0;                    //D相电流0.000~6.000
                    clsTorterix100.Pa2 = 0;                    //A相功率(-0.999~0.999)
                    clsTorterix100.Pb2 = 0;                    //B相功率(-0.999~0.999)
                    clsTorterix100.Pc2 = 0;                    //C相功率(-0.999~0.999)
                    clsTorterix100.P2 = 0;                   //当前总有功功率(-0.999~0.999)
                    clsTorterix100.Qa2 = 0;                    //A相无功功率(-0.999~0.999)
                    clsTorterix100.Qb2 = 0;                    //B相无功功率(-0.999~0.999)
                    clsTorterix100.Qc2 = 0;                    //C相无功功率(-0.999~0.999)
                    clsTorterix100.Q2 = 0;                   //当前总无功功率(-0.999~0.999)
                    clsTorterix100.S2 = 0;                   //当前总视在功率-1.000 ~ 1.000
                    clsTorterix100.PF2 = 0;                   //当前总功率因数0.500~1.000
                    clsTorterix100.F2 = 0;                   //当前频率0.000~1.000

                    // The phase and zero-sequence fields are cleared as well. A failure that
                    // follows a successful read therefore leaves them at zero rather than holding
                    // the earlier values.
                    clsTorterix100.Phase_Ua = 0;
                    clsTorterix100.Phase_Ub = 0;
                    clsTorterix100.Phase_Uc = 0;
                    clsTorterix100.Phase_Ia = 0;
                    clsTorterix100.Phase_Ib = 0;
                    clsTorterix100.Phase_Ic = 0;
                    clsTorterix100.U_Zero2 = 0;
                    clsTorterix100.I_Zero2 = 0;
                }
                // Returns the transfer flag; the fields just assigned or zeroed are the method's
                // real output.
                return bRetValue;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 3 相电能表数据
        /// </summary>
        /// <param name="clsTorterix100"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetSecondValue3(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ClsTorterix100 clsTorterix100, ref string strMsg)
        {
            // Reads 160 bytes from address "122" and unpacks 32-bit unsigned counters with
            // BaseData.ByteToUInt32 at fixed byte offsets: four totals first, then a 7 by 5 grid
            // into Ep.
            bool bRetValue = false;
            try
            {
                // The 160 bytes are laid out as 16 bytes of totals, a 4-byte gap, and a 7 x 5 grid
                // of 4-byte counters: 16 + 4 + 140 = 160. A shorter array coming back through the
                // ref buffer would make the fixed offsets below run past its end.
                byte[] bValue = new byte[160];
                bRetValue = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "03", "122", null, ref bValue, ref strMsg);

                // There is no reset on failure, so the energy totals and the Ep grid keep their
                // previous values.
                if (bRetValue == true)
                {
                    // Offsets 0, 4, 8 and 12 hold the four totals. The byte order inside each
                    // 4-byte group is whatever ByteToUInt32 implements; this method does not
                    // reorder bytes.
                    clsTorterix100.Ep_plus2 = BaseData.BaseData.ByteToUInt32(bValue, 0);       //正向有功
                    clsTorterix100.Ep_minus2 = BaseData.BaseData.ByteToUInt32(bValue, 4);      //反向有功
                    clsTorterix100.Eq_plus2 = BaseData.BaseData.ByteToUInt32(bValue, 8);       //正向无功
                    clsTorterix100.Eq_minus2 = BaseData.BaseData.ByteToUInt32(bValue, 12);      //反向无功

                    // Bytes 16 to 19 are not read; the grid starts at byte 20.
                    for (int i = 0; i < 7; i++)
                    {
                        for (int j = 0; j < 5; j++)
                        {
                            // Counter (i, j) is at byte (i*5 + j)*4 + 20, stored row by row. For
                            // example, (0,0) is at 20, (1,2) at (5+2)*4+20 = 48, and (6,4), the
                            // last, at 34*4+20 = 156, ending at byte 159. Ep must already exist
                            // with at least 7 x 5 elements, or the assignment throws.
                            clsTorterix100.Ep[i,j] = BaseData.BaseData.ByteToUInt32(bValue, (i * 5 + j) * 4 + 20);     //正向有功
                        }
                    }
                }
                return bRetValue;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads 24 signed words from address "1A0". Words 0 to 6 go to the average fields and
        /// I_Zero2, words 7 to 19 are discarded, and words 20 to 23 fill PPer[0] through PPer[3].
        /// Nothing is zeroed when the transfer fails.
        /// </summary>
        public static bool GetSecondValue4(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsTorterix100 clsTorterix100, ref string strMsg)
        {
            bool bRetValue = false;
            try
            {
                // The 24 words cover indices 0 to 23, and the switch uses only 0 to 6 and 20 to
                // 23.
                short[] sValue = new short[24];
                bRetValue = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut,
                    strDeviceAddress, "03", "1A0", null, ref sValue, ref strMsg);

                if (bRetValue == true)
                {
                    for (int i = 0; i < sValue.Length; i++)
                    {
                        switch (i)
                        {
                            // The averages are stored as unscaled signed words, like the values in
                            // GetSecondValue2.
                            case 0: clsTorterix100.Unavg = sValue[i]; break;//当前A相相电压的平均值（A相）
                            case 1: clsTorterix100.Ulavg = sValue[i]; break;//当前A相线电压的平均值（即线电压的平均值）
                            case 2: clsTorterix100.Iavg = sValue[i]; break;//当前A相电流的平均值（即电流的平均值）
                            case 3: clsTorterix100.Pavg = sValue[i]; break;//当前A相有功功率的平均值（即总有功功率平均值）
                            case 4: clsTorterix100.Qavg = sValue[i]; break;//当前A相无功功率的平均值（即总无功功率平均值）
                            case 5: clsTorterix100.Savg = sValue[i]; break;//当前A相视在功率的平均值（即总视在功率的平均值）
                            // This overwrites any I_Zero2 that GetSecondValue22 stored, and
                            // GetSecondValue22 overwrites this one in turn.
                            case 6: clsTorterix100.I_Zero2 = sValue[i]; break;//当前零序电流

                            // PPer must already hold at least four elements, otherwise these
                            // assignments throw. The words are stored without scaling.
                            case 20: clsTorterix100.PPer[0] = sValue[i]; break;//PT
                            case 21: clsTorterix100.PPer[1] = sValue[i]; break;//CT
                            case 22: clsTorterix100.PPer[2] = sValue[i]; break;//总PT
                            case 23: clsTorterix100.PPer[3] = sValue[i]; break;//总CT
                        }
                    }
                }
                // Returns GETorSET's flag; if it is false, PPer and the average fields still hold
                // whatever was there before the call.
                return bRetValue;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static bool GetSecondValue5(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsTorterix100 clsTorterix100, ref string strMsg)
        {
            bool bRetValue = false;
            return bRetValue;
        }
        #endregion
    }
}
