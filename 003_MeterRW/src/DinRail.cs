/*
 * Reads and writes meter data by calling SharingFunction.GETorSET with a device address, a code
 * and a start address, then mapping fixed byte or register offsets of the buffer into a
 * caller-supplied MeterDataStructure.ClsDinRail. Every read passes code "03", and both writes pass
 * "16". Each static method stands alone, and the only shared state is the ClsDinRail object.
 * Several methods fill overlapping fields (F1, RS485, ExpenseRate_Day, CopyMeterDateTime and the
 * settings bytes), so the last successful call decides their values. The measurement reads zero
 * their fields when the exchange fails, while the date, event and settings reads leave them
 * unchanged.
 */
using System;

namespace MeterRW
{
    /// <summary>
    /// Has no fields. Every method takes the full set of network and serial settings and hands them
    /// unchanged to GETorSET, together with the same ref strMsg.
    /// </summary>
    public class DinRail
    {
        /// <summary>
        /// Fills the single-phase first values from 44 bytes, read as eleven 4-byte floats at
        /// offsets 0, 4 … 40 and decoded by BaseData.ByteToFloatInverse. Only U1[0,0] and I1[0] are
        /// set. P1, Q1, S1 and PF1 go into index 3, the slot that GetFirstValue_3P fills from the
        /// fourth value of each four-value block.
        /// </summary>
        public static bool GetFirstValue_1P(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
                                           string strDeviceAddress, MeterDataStructure.ClsDinRail clsDinRail, ref string strMsg)
        {
            try
            {
                bool bResult = false;
                // 11 floats × 4 bytes = 44, so every offset used below must stay under 44.
                byte[] bytReadBuffer = new byte[44];

                // Starts at address "0", the same start as the three-phase read, which differs
                // only in using a longer buffer.
                if (SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "0", null, ref bytReadBuffer, ref strMsg))
                {
                    clsDinRail.U1[0, 0] = BaseData.BaseData.ByteToFloatInverse(bytReadBuffer, 0);
                    clsDinRail.I1[0] = BaseData.BaseData.ByteToFloatInverse(bytReadBuffer, 4);
                    clsDinRail.P1[3] = BaseData.BaseData.ByteToFloatInverse(bytReadBuffer, 8);
                    clsDinRail.Q1[3] = BaseData.BaseData.ByteToFloatInverse(bytReadBuffer, 12);
                    clsDinRail.S1[3] = BaseData.BaseData.ByteToFloatInverse(bytReadBuffer, 16);
                    clsDinRail.PF1[3] = BaseData.BaseData.ByteToFloatInverse(bytReadBuffer, 20);
                    clsDinRail.F1 = BaseData.BaseData.ByteToFloatInverse(bytReadBuffer, 24);
                    // Epq1 is 2×2 in row-major order after frequency: [0,0] at 28, [0,1] at 32,
                    // [1,0] at 36 and [1,1] at 40.
                    clsDinRail.Epq1[0, 0] = BaseData.BaseData.ByteToFloatInverse(bytReadBuffer, 28);
                    clsDinRail.Epq1[0, 1] = BaseData.BaseData.ByteToFloatInverse(bytReadBuffer, 32);
                    clsDinRail.Epq1[1, 0] = BaseData.BaseData.ByteToFloatInverse(bytReadBuffer, 36);
                    clsDinRail.Epq1[1, 1] = BaseData.BaseData.ByteToFloatInverse(bytReadBuffer, 40);

                    bResult = true;
                }
                else
                {
                    // Clears every slot the three-phase read would set, not just the ones filled
                    // above, so a failed call leaves no older three-phase value behind.
                    clsDinRail.U1[0, 0] = 0;
                    clsDinRail.U1[0, 1] = 0;
                    clsDinRail.U1[0, 2] = 0;
                    clsDinRail.U1[1, 0] = 0;
                    clsDinRail.U1[1, 1] = 0;
                    clsDinRail.U1[1, 2] = 0;
                    clsDinRail.I1[0] = 0;
                    clsDinRail.I1[1] = 0;
                    clsDinRail.I1[2] = 0;
                    for (int iLoop = 0; iLoop < 4; iLoop++)
                    {
                        clsDinRail.P1[iLoop] = 0;
                        clsDinRail.Q1[iLoop] = 0;
                        clsDinRail.S1[iLoop] = 0;
                        clsDinRail.PF1[iLoop] = 0;
                    }
                    clsDinRail.F1 = 0;
                    clsDinRail.Epq1[0, 0] = 0;
                    clsDinRail.Epq1[0, 1] = 0;
                    clsDinRail.Epq1[1, 0] = 0;
                    clsDinRail.Epq1[1, 1] = 0;
                    bResult = false;
                }

                return bResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Three-phase version using 120 bytes, i.e. 30 floats. U1 row 0 is at 0–8 and row 1 at
        /// 12–20, and I1 per phase is at 24–32. P, Q, S and PF follow as four blocks of four
        /// floats, then frequency at 100 and Epq1 at 104–116.
        /// </summary>
        public static bool GetFirstValue_3P(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
                                           string strDeviceAddress, MeterDataStructure.ClsDinRail clsDinRail, ref string strMsg)
        {
            try
            {
                bool bResult = false;
                byte[] bytReadBuffer = new byte[120];

                if (SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "0", null, ref bytReadBuffer, ref strMsg))
                {
                    clsDinRail.U1[0, 0] = BaseData.BaseData.ByteToFloatInverse(bytReadBuffer, 0);
                    clsDinRail.U1[0, 1] = BaseData.BaseData.ByteToFloatInverse(bytReadBuffer, 4);
                    clsDinRail.U1[0, 2] = BaseData.BaseData.ByteToFloatInverse(bytReadBuffer, 8);
                    clsDinRail.U1[1, 0] = BaseData.BaseData.ByteToFloatInverse(bytReadBuffer, 12);
                    clsDinRail.U1[1, 1] = BaseData.BaseData.ByteToFloatInverse(bytReadBuffer, 16);
                    clsDinRail.U1[1, 2] = BaseData.BaseData.ByteToFloatInverse(bytReadBuffer, 20);
                    clsDinRail.I1[0] = BaseData.BaseData.ByteToFloatInverse(bytReadBuffer, 24);
                    clsDinRail.I1[1] = BaseData.BaseData.ByteToFloatInverse(bytReadBuffer, 28);
                    clsDinRail.I1[2] = BaseData.BaseData.ByteToFloatInverse(bytReadBuffer, 32);
                    // Each block holds 16 bytes. For iLoop = 2, P1 comes from 36 + 8 = 44, Q1 from
                    // 60, S1 from 76 and PF1 from 92. The last PF slot ends at 84 + 12 + 4 = 100,
                    // where frequency starts.
                    for (int iLoop = 0; iLoop < 4; iLoop++)
                    {
                        clsDinRail.P1[iLoop] = BaseData.BaseData.ByteToFloatInverse(bytReadBuffer, 36 + (iLoop * 4));
                        clsDinRail.Q1[iLoop] = BaseData.BaseData.ByteToFloatInverse(bytReadBuffer, 52 + (iLoop * 4));
                        clsDinRail.S1[iLoop] = BaseData.BaseData.ByteToFloatInverse(bytReadBuffer, 68 + (iLoop * 4));
                        clsDinRail.PF1[iLoop] = BaseData.BaseData.ByteToFloatInverse(bytReadBuffer, 84 + (iLoop * 4));
                    }
                    clsDinRail.F1 = BaseData.BaseData.ByteToFloatInverse(bytReadBuffer, 100);
                    clsDinRail.Epq1[0, 0] = BaseData.BaseData.ByteToFloatInverse(bytReadBuffer, 104);
                    clsDinRail.Epq1[0, 1] = BaseData.BaseData.ByteToFloatInverse(bytReadBuffer, 108);
                    clsDinRail.Epq1[1, 0] = BaseData.BaseData.ByteToFloatInverse(bytReadBuffer, 112);
                    clsDinRail.Epq1[1, 1] = BaseData.BaseData.ByteToFloatInverse(bytReadBuffer, 116);

                    bResult = true;
                }
                else
                {
                    // Uses the same clearing as the single-phase read, so a failure from either
                    // method leaves the same zero state.
                    clsDinRail.U1[0, 0] = 0;
                    clsDinRail.U1[0, 1] = 0;
                    clsDinRail.U1[0, 2] = 0;
                    clsDinRail.U1[1, 0] = 0;
                    clsDinRail.U1[1, 1] = 0;
                    clsDinRail.U1[1, 2] = 0;
                    clsDinRail.I1[0] = 0;
                    clsDinRail.I1[1] = 0;
                    clsDinRail.I1[2] = 0;
                    for (int iLoop = 0; iLoop < 4; iLoop++)
                    {
                        clsDinRail.P1[iLoop] = 0;
                        clsDinRail.Q1[iLoop] = 0;
                        clsDinRail.S1[iLoop] = 0;
                        clsDinRail.PF1[iLoop] = 0;
                    }
                    clsDinRail.F1 = 0;
                    clsDinRail.Epq1[0, 0] = 0;
                    clsDinRail.Epq1[0, 1] = 0;
                    clsDinRail.Epq1[1, 0] = 0;
                    clsDinRail.Epq1[1, 1] = 0;
                    bResult = false;
                }

                return bResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Copies raw bytes from address "100" into clsDinRail.DateTime without decoding them. The
        /// loop is bounded by the length of DateTime, so that array must hold no more than the 8
        /// bytes allocated here. On failure the method returns false and leaves DateTime untouched.
        /// </summary>
        public static bool GetDateTime(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
                                          string strDeviceAddress, MeterDataStructure.ClsDinRail clsDinRail, ref string strMsg)
        {
            try
            {
                bool bResult = false;
                byte[] bytReadBuffer = new byte[8];
                if (SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "100", null, ref bytReadBuffer, ref strMsg))
                {
                    for (int iLoop = 0; iLoop < clsDinRail.DateTime.Length; iLoop++)
                        clsDinRail.DateTime[iLoop] = bytReadBuffer[iLoop];

                    bResult = true;
                }

                return bResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads 116 bytes as 29 32-bit integers through BaseData.ByteToInt32 and stores each one
        /// multiplied by 10. The order is Epq2 (2×2, row-major, offsets 0–12), Es at 16, four
        /// Eq_4Quadrant2 values at 20–32, then Ep_Rate 4×5 at 36–112.
        /// </summary>
        public static bool GetEnergyPower(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
                                          string strDeviceAddress, MeterDataStructure.ClsDinRail clsDinRail, ref string strMsg)
        {
            try
            {
                bool bResult = false;
                byte[] bytReadBuffer = new byte[116];
                if (SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "106", null, ref bytReadBuffer, ref strMsg))
                {
                    for (int iLoopI = 0; iLoopI < 2; iLoopI++)
                        for (int iLoopJ = 0; iLoopJ < 2; iLoopJ++)
                            clsDinRail.Epq2[iLoopI, iLoopJ] = BaseData.BaseData.ByteToInt32(bytReadBuffer, ((iLoopI * 2) + iLoopJ) * 4) * 10L;

                    clsDinRail.Es = BaseData.BaseData.ByteToInt32(bytReadBuffer, 16) * 10L;

                    for (int iLoopI = 0; iLoopI < 4; iLoopI++)
                        clsDinRail.Eq_4Quadrant2[iLoopI] = BaseData.BaseData.ByteToInt32(bytReadBuffer, 20 + (iLoopI * 4)) * 10L;

                    for (int iLoopI = 0; iLoopI < 4; iLoopI++)
                        for (int iLoopJ = 0; iLoopJ < 5; iLoopJ++)
                            clsDinRail.Ep_Rate[iLoopI, iLoopJ] = BaseData.BaseData.ByteToInt32(bytReadBuffer, 36 + ((iLoopI * 5 + iLoopJ) * 4)) * 10L;

                    bResult = true;
                }
                else
                {
                    // Zeroes exactly the fields that a successful read sets above.
                    for (int iLoopI = 0; iLoopI < 2; iLoopI++)
                        for (int iLoopJ = 0; iLoopJ < 2; iLoopJ++)
                            clsDinRail.Epq2[iLoopI, iLoopJ] = 0;

                    clsDinRail.Es = 0;

                    for (int iLoopI = 0; iLoopI < 4; iLoopI++)
                        clsDinRail.Eq_4Quadrant2[iLoopI] = 0;

                    for (int iLoopI = 0; iLoopI < 4; iLoopI++)
                        for (int iLoopJ = 0; iLoopJ < 5; iLoopJ++)
                            clsDinRail.Ep_Rate[iLoopI, iLoopJ] = 0;

                    bResult = false;
                }

                return bResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The second-value reads pass a short[], so each entry is one 16-bit register. This one
        /// reads seven registers from address "200": U, I, P, Q, S, PF and frequency. Voltage is
        /// scaled by 0.1, current and frequency by 0.01, PF by 0.001, and the powers by 10.
        /// </summary>
        public static bool GetSecondValue_1P(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
                                           string strDeviceAddress, MeterDataStructure.ClsDinRail clsDinRail, ref string strMsg)
        {
            try
            {
                bool bResult = false;
                short[] sReadBuffer = new short[7];

                if (SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "200", null, ref sReadBuffer, ref strMsg))
                {
                    // A raw 2301 becomes 230.1 V and a raw PF of 985 becomes 0.985. The powers are
                    // multiplied in int, so a signed register of -50 stays negative as -500.
                    clsDinRail.U2[0, 0] = (float)(sReadBuffer[0] * 0.1f);
                    clsDinRail.I2[0] = (float)(sReadBuffer[1] * 0.01f);
                    clsDinRail.P2[3] = sReadBuffer[2] * 10;
                    clsDinRail.Q2[3] = sReadBuffer[3] * 10;
                    clsDinRail.S2[3] = sReadBuffer[4] * 10;
                    clsDinRail.PF2[3] = (float)(sReadBuffer[5] * 0.001f);
                    // Both first-value reads also write F1, so whichever of these reads ran last
                    // decides the value held.
                    clsDinRail.F1 = (float)(sReadBuffer[6] * 0.01f);

                    bResult = true;
                }
                else
                {
                    // Only the single-phase slots are cleared. The other U2, I2 and power slots
                    // keep whatever a three-phase read stored.
                    clsDinRail.U2[0, 0] = 0;
                    clsDinRail.I2[0] = 0;
                    clsDinRail.P2[3] = 0;
                    clsDinRail.Q2[3] = 0;
                    clsDinRail.S2[3] = 0;
                    clsDinRail.PF2[3] = 0;
                    clsDinRail.F1 = 0;
                    bResult = false;
                }

                return bResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Reads 38 registers from address "200": U2 at 0–5, I2 at 6–8, P, Q, S and PF as blocks of
        /// four starting at 9, 13, 17 and 21, frequency at 25, THD_All at 26–31 and HR at 32–37.
        /// Scaling matches the single-phase read.
        /// </summary>
        public static bool GetSecondValue_3P(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
                                           string strDeviceAddress, MeterDataStructure.ClsDinRail clsDinRail, ref string strMsg)
        {
            try
            {
                bool bResult = false;
                short[] sReadBuffer = new short[38];
                
                if (SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "200", null, ref sReadBuffer, ref strMsg))
                {
                    for (int iLoop1 = 0; iLoop1 < 2; iLoop1++)
                    {
                        for(int iLoop2 = 0; iLoop2 < 3; iLoop2++)
                        {
                            // Row-major 2×3. For iLoop1 = 1 and iLoop2 = 2 the register is 5, the
                            // last voltage before current at 6.
                            clsDinRail.U2[iLoop1, iLoop2] = (float)(sReadBuffer[iLoop1 * 3 + iLoop2] * 0.1f);
                        }
                    }
                    clsDinRail.I2[0] = (float)(sReadBuffer[6] * 0.01f);
                    clsDinRail.I2[1] = (float)(sReadBuffer[7] * 0.01f);
                    clsDinRail.I2[2] = (float)(sReadBuffer[8] * 0.01f);
                    for (int iLoop = 0; iLoop < 4; iLoop++)
                    {
                        clsDinRail.P2[iLoop] = sReadBuffer[9 + iLoop] * 10;
                        clsDinRail.Q2[iLoop] = sReadBuffer[13 + iLoop] * 10;
                        clsDinRail.S2[iLoop] = sReadBuffer[17 + iLoop] * 10;
                        clsDinRail.PF2[iLoop] = (float)(sReadBuffer[21 + iLoop] * 0.001f);
                    }
                    clsDinRail.F1 = (float)(sReadBuffer[25] * 0.01f);
                    for (int iLoop1 = 0; iLoop1 < 2; iLoop1++)
                    {
                        for (int iLoop2 = 0; iLoop2 < 3; iLoop2++)
                        {
                            // THD_All is a 2×3 grid scaled by 0.01 and read from register 26 + 3 ×
                            // row + column. Row 1, column 0 is register 29.
                            clsDinRail.THD_All[iLoop1, iLoop2] = (float)(sReadBuffer[26 + iLoop1 * 3 + iLoop2] * 0.01f);
                        }
                    }
                    for (int iLoop1 = 0; iLoop1 < 3; iLoop1++)
                    {
                        // HR row 0 comes from registers 32–34 scaled by 0.1, and row 1 from 35–37
                        // scaled by 0.01. Register 37 is the last index of the 38-entry buffer.
                        clsDinRail.HR[0, iLoop1] = (float)(sReadBuffer[32 + iLoop1] * 0.1f);
                        clsDinRail.HR[1, iLoop1] = (float)(sReadBuffer[35 + iLoop1] * 0.01f);
                    }
                    bResult = true;
                }
                else
                {
                    // Clears every field set in the success branch, including THD_All and HR.
                    for (int iLoop1 = 0; iLoop1 < 2; iLoop1++)
                    {
                        for (int iLoop2 = 0; iLoop2 < 3; iLoop2++)
                        {
                            clsDinRail.U2[iLoop1, iLoop2] = 0;
                        }
                    }
                    clsDinRail.I2[0] = 0;
                    clsDinRail.I2[1] = 0;
                    clsDinRail.I2[2] = 0;
                    for (int iLoop = 0; iLoop < 4; iLoop++)
                    {
                        clsDinRail.P2[iLoop] = 0;
                        clsDinRail.Q2[iLoop] = 0;
                        clsDinRail.S2[iLoop] = 0;
                        clsDinRail.PF2[iLoop] = 0;
                    }
                    clsDinRail.F1 = 0;
                    for (int iLoop1 = 0; iLoop1 < 2; iLoop1++)
                    {
                        for (int iLoop2 = 0; iLoop2 < 3; iLoop2++)
                        {
                            clsDinRail.THD_All[iLoop1, iLoop2] = 0;
                        }
                    }
                    for (int iLoop1 = 0; iLoop1 < 3; iLoop1++)
                    {
                        clsDinRail.HR[0, iLoop1] = 0;
                        clsDinRail.HR[1, iLoop1] = 0;
                    }
                    bResult = false;
                }

                return bResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads 19 registers from address "600" into the maximum and demand fields, and zeroes
        /// those same fields when the exchange fails.
        /// </summary>
        public static bool GetDemandValue_1P(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
                                           string strDeviceAddress, MeterDataStructure.ClsDinRail clsDinRail, ref string strMsg)
        {
            try
            {
                bool bResult = false;
                short[] sReadBuffer = new short[19];
                int i,j;
                if (SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "600", null, ref sReadBuffer, ref strMsg))
                {
                    // Single-phase maxima repeat in two 8-register groups, so group i starts at 8
                    // × i: U, I, P Q S max, P Q S demand max. Present demand follows at 16–18,
                    // which gives 19 registers.
                    for (i = 0; i < 2; i++)
                    {
                        clsDinRail.U_Max[i, 0] = (float)(sReadBuffer[8 * i + 0] * 0.1f);
                        clsDinRail.I_Max[i] = (float)(sReadBuffer[8 * i + 1] * 0.01f);
                        for (j = 0; j < 3; j++)
                        {
                            // Powers are scaled by 10 in int. For group 1 with j = 2, PQS_Max
                            // comes from register 12 and Demand_PQS_Max from register 15.
                            clsDinRail.PQS_Max[i, j] = sReadBuffer[8 * i + 2 + j]*10;
                            clsDinRail.Demand_PQS_Max[i, j] = sReadBuffer[8 * i + 5 + j]*10;
                        }
                    }
                    for (j = 0; j < 3; j++)
                    {
                        clsDinRail.Demand_PQS_Current[j] = sReadBuffer[16 + j]*10;
                    }

                    bResult = true;
                }
                else
                {
                    for (i = 0; i < 2; i++)
                    {
                        // Clears only column 0 of U_Max. Column 1, which only the three-phase read
                        // sets, keeps its last value.
                        clsDinRail.U_Max[i, 0] = 0;
                        clsDinRail.I_Max[i] = 0;
                        for (j = 0; j < 3; j++)
                        {
                            clsDinRail.PQS_Max[i, j] = 0;
                            clsDinRail.Demand_PQS_Max[i, j] = 0;
                        }
                    }
                    for (j = 0; j < 3; j++)
                    {
                        clsDinRail.Demand_PQS_Current[j] = 0;
                    }
                    bResult = false;
                }

                return bResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// The three-phase layout starts at the same address "600" but uses 27 registers. It has
        /// two 9-register groups (two voltage maxima, current, three power maxima, three demand
        /// maxima), present demand at 18–20, Ulnavg, Ullavg and Iavg at 21–23, and PQS_Avg at
        /// 24–26.
        /// </summary>
        public static bool GetDemandValue_3P(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
                                           string strDeviceAddress, MeterDataStructure.ClsDinRail clsDinRail, ref string strMsg)
        {
            try
            {
                bool bResult = false;
                short[] sReadBuffer = new short[27];
                int i, j;
                if (SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "600", null, ref sReadBuffer, ref strMsg))
                {
                    for (i = 0; i < 2; i++)
                    {
                        // The group stride is 9 here rather than 8 because of the second voltage
                        // column, so group 1 starts at register 9.
                        clsDinRail.U_Max[i, 0] = (float)(sReadBuffer[9 * i + 0] * 0.1f);
                        clsDinRail.U_Max[i, 1] = (float)(sReadBuffer[9 * i + 1] * 0.1f);
                        clsDinRail.I_Max[i] = (float)(sReadBuffer[9 * i + 2] * 0.01f);
                        for (j = 0; j < 3; j++)
                        {
                            clsDinRail.PQS_Max[i, j] = sReadBuffer[9 * i + 3 + j] * 10;
                            clsDinRail.Demand_PQS_Max[i, j] = sReadBuffer[9 * i + 6 + j] * 10;
                        }
                    }
                    for (j = 0; j < 3; j++)
                    {
                        clsDinRail.Demand_PQS_Current[j] = sReadBuffer[18 + j] * 10;
                    }
                    // The averages use the same scales as the other values: 0.1 for voltage, 0.01
                    // for current and 10 for power.
                    clsDinRail.Ulnavg = (float)(sReadBuffer[21] * 0.1f);
                    clsDinRail.Ullavg = (float)(sReadBuffer[22] * 0.1f);
                    clsDinRail.Iavg = (float)(sReadBuffer[23] * 0.01f);
                    for (j = 0; j < 3; j++)
                    {
                        clsDinRail.PQS_Avg[j] = sReadBuffer[24 + j] * 10;
                    }
                    bResult = true;
                }
                else
                {
                    for (i = 0; i < 2; i++)
                    {
                        clsDinRail.U_Max[i, 0] = 0;
                        clsDinRail.U_Max[i, 1] = 0;
                        clsDinRail.I_Max[i] = 0;
                        for (j = 0; j < 3; j++)
                        {
                            clsDinRail.PQS_Max[i, j] = 0;
                            clsDinRail.Demand_PQS_Max[i, j] = 0;
                        }
                    }
                    for (j = 0; j < 3; j++)
                    {
                        clsDinRail.Demand_PQS_Current[j] = 0;
                    }
                    clsDinRail.Ulnavg = 0;
                    clsDinRail.Ullavg = 0;
                    clsDinRail.Iavg = 0;
                    for (j = 0; j < 3; j++)
                    {
                        clsDinRail.PQS_Avg[j] = 0;
                    }
                    bResult = false;
                }

                return bResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads 18 bytes from address "614" as three 6-byte records, each a number byte followed
        /// by five date bytes. Eventlog must already hold at least three entries, and a failed read
        /// leaves it unchanged.
        /// </summary>
        public static bool GetEventRecord_1P(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
                                          string strDeviceAddress, MeterDataStructure.ClsDinRail clsDinRail, ref string strMsg)
        {
            try
            {
                bool bResult = false;
                byte[] bytReadBuffer = new byte[18];

                if (SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "614", null, ref bytReadBuffer, ref strMsg))
                {
                    for (int iLoop = 0; iLoop < 3; iLoop++)
                    {
                        clsDinRail.Eventlog[iLoop].iNumber = bytReadBuffer[iLoop * 6];
                        // In the custom format "2000" the 2 is a literal and 000 gives three
                        // zero-padded digits, so a byte of 24 prints as 2024 and 5 as 2005. The
                        // other parts pad to two digits, producing text such as 2024-03-07 09:05.
                        clsDinRail.Eventlog[iLoop].strDateTime = bytReadBuffer[iLoop * 6 + 1].ToString("2000") + "-"
                                                                + bytReadBuffer[iLoop * 6 + 2].ToString("00") + "-"
                                                                + bytReadBuffer[iLoop * 6 + 3].ToString("00") + " "
                                                                + bytReadBuffer[iLoop * 6 + 4].ToString("00") + ":"
                                                                + bytReadBuffer[iLoop * 6 + 5].ToString("00");
                    }
                    bResult = true;
                }

                return bResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Parses the same three 6-byte records as the single-phase read. Only the start address,
        /// "61C", differs.
        /// </summary>
        public static bool GetEventRecord_3P(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
                                          string strDeviceAddress, MeterDataStructure.ClsDinRail clsDinRail, ref string strMsg)
        {
            try
            {
                bool bResult = false;
                byte[] bytReadBuffer = new byte[18];

                if (SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "61C", null, ref bytReadBuffer, ref strMsg))
                {
                    for (int iLoop = 0; iLoop < 3; iLoop++)
                    {
                        clsDinRail.Eventlog[iLoop].iNumber = bytReadBuffer[iLoop * 6];
                        clsDinRail.Eventlog[iLoop].strDateTime = bytReadBuffer[iLoop * 6 + 1].ToString("2000") + "-"
                                                                + bytReadBuffer[iLoop * 6 + 2].ToString("00") + "-"
                                                                + bytReadBuffer[iLoop * 6 + 3].ToString("00") + " "
                                                                + bytReadBuffer[iLoop * 6 + 4].ToString("00") + ":"
                                                                + bytReadBuffer[iLoop * 6 + 5].ToString("00");
                    }

                    bResult = true;
                }

                return bResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Reads a 72-byte settings block from "801". Single bytes sit at 0, 2, 3, 6 and 7, and
        /// 16-bit values at 8–9 and 32–33 go through BaseData.ByteToInt16. Row 0 of the day table
        /// fills 34–69 and CopyMeterDateTime fills 70–71. Bytes 1, 4–5 and 10–31 are not read, and
        /// a failure changes no field.
        /// </summary>
        public static bool GetMeterSetting(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
                                      string strDeviceAddress, MeterDataStructure.ClsDinRail clsDinRail, ref string strMsg)
        {
            try
            {
                bool bResult = false;
                byte[] bytReadBuffer = new byte[72];
                // The offsets agree with the smaller reads if the addresses are hex register
                // numbers of two bytes each. "804" is 3 registers past "801", i.e. byte 6, where
                // RS485 starts. "812" is 0x11 = 17 registers on, i.e. byte 34, where the rate
                // table starts.
                bResult = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "801", null, ref bytReadBuffer, ref strMsg);
                if (bResult)
                {
                    clsDinRail.PulseConstant = bytReadBuffer[0] ;
                    clsDinRail.CycShow = bytReadBuffer[2];
                    clsDinRail.DefalutForm = bytReadBuffer[3];
                    clsDinRail.RS485[0] = bytReadBuffer[6];
                    clsDinRail.RS485[1] = bytReadBuffer[7];
                    clsDinRail.RS485[2] = BaseData.BaseData.ByteToInt16(bytReadBuffer, 8);
                    clsDinRail.CT = BaseData.BaseData.ByteToInt16(bytReadBuffer, 32);
                    for (int iLoopJ = 0; iLoopJ < 12; iLoopJ++)
                    {
                        // Each of the 12 entries takes two interleaved bytes at 34 + 2j and 35 +
                        // 2j and a third byte from a separate run at 58 + j. For j = 11 that is
                        // 56, 57 and 69.
                        clsDinRail.ExpenseRate_Day[0, iLoopJ, 0] = bytReadBuffer[34+iLoopJ*2];
                        clsDinRail.ExpenseRate_Day[0, iLoopJ, 1] = bytReadBuffer[34+iLoopJ*2+1];
                        clsDinRail.ExpenseRate_Day[0, iLoopJ, 2] = bytReadBuffer[58+iLoopJ];
                    }
                    clsDinRail.CopyMeterDateTime[0] = bytReadBuffer[70];
                    clsDinRail.CopyMeterDateTime[1] = bytReadBuffer[71];

                    bResult = true;
                }
                else
                {
                    bResult = false;
                }

                return bResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads only the first 4 bytes of the "801" block, giving the same three fields as the
        /// start of GetMeterSetting. Byte 1 is skipped in both.
        /// </summary>
        public static bool GetSystemSetting(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
                                      string strDeviceAddress, MeterDataStructure.ClsDinRail clsDinRail, ref string strMsg)
        {
            try
            {
                bool bResult = false;
                byte[] bytReadBuffer = new byte[4];
                bResult = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "801", null, ref bytReadBuffer, ref strMsg);
                if (bResult)
                {
                    clsDinRail.PulseConstant = bytReadBuffer[0];
                    clsDinRail.CycShow = bytReadBuffer[2];
                    clsDinRail.DefalutForm = bytReadBuffer[3];

                    bResult = true;
                }
                else
                {
                    bResult = false;
                }

                return bResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Reads 4 bytes at "804", the same RS485 values that GetMeterSetting takes from bytes 6–9:
        /// two single bytes, then one 16-bit value.
        /// </summary>
        public static bool GetCommParameter(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
                                      string strDeviceAddress, MeterDataStructure.ClsDinRail clsDinRail, ref string strMsg)
        {
            try
            {
                bool bResult = false;
                byte[] bytReadBuffer = new byte[4];
                bResult = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "804", null, ref bytReadBuffer, ref strMsg);
                if (bResult)
                {
                    clsDinRail.RS485[0] = bytReadBuffer[0];
                    clsDinRail.RS485[1] = bytReadBuffer[1];
                    clsDinRail.RS485[2] = BaseData.BaseData.ByteToInt16(bytReadBuffer, 2);

                    bResult = true;
                }
                else
                {
                    bResult = false;
                }

                return bResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Reads 38 bytes at "812": row 0 of the day table in GetMeterSetting's layout shifted down
        /// by 34, so entry j uses 2j, 2j + 1 and 24 + j. CopyMeterDateTime follows at 36–37.
        /// </summary>
        public static bool GetExpenseRate(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
                                      string strDeviceAddress, MeterDataStructure.ClsDinRail clsDinRail, ref string strMsg)
        {
            try
            {
                bool bResult = false;
                byte[] bytReadBuffer = new byte[38];
                bResult = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "812", null, ref bytReadBuffer, ref strMsg);
                if (bResult)
                {
                    for (int iLoopJ = 0; iLoopJ < 12; iLoopJ++)
                    {
                        clsDinRail.ExpenseRate_Day[0, iLoopJ, 0] = bytReadBuffer[iLoopJ * 2];
                        clsDinRail.ExpenseRate_Day[0, iLoopJ, 1] = bytReadBuffer[iLoopJ * 2 + 1];
                        clsDinRail.ExpenseRate_Day[0, iLoopJ, 2] = bytReadBuffer[24 + iLoopJ];
                    }
                    clsDinRail.CopyMeterDateTime[0] = bytReadBuffer[36];
                    clsDinRail.CopyMeterDateTime[1] = bytReadBuffer[37];
                    
                    bResult = true;
                }
                else
                {
                    bResult = false;
                }

                return bResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Reads 86 bytes at "844", holding both rows of the day table, a 12-byte month table and
        /// the two CopyMeterDateTime bytes.
        /// </summary>
        public static bool GetExpenseRateNew(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
                                      string strDeviceAddress, MeterDataStructure.ClsDinRail clsDinRail, ref string strMsg)
        {
            try
            {
                bool bResult = false;
                byte[] bytReadBuffer = new byte[86];
                bResult = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "844", null, ref bytReadBuffer, ref strMsg);
                if (bResult)
                {
                    for (int iLoopI = 0; iLoopI < 2; iLoopI++)
                    {
                        for (int iLoopJ = 0; iLoopJ < 12; iLoopJ++)
                        {
                            // Pairs for row i occupy i × 24 + 2j and the byte after it (0–47), and
                            // the third bytes sit at 48 + 12i + j (48–71). Row 1 with j = 11 uses
                            // 46, 47 and 71.
                            clsDinRail.ExpenseRate_Day[iLoopI, iLoopJ, 0] = bytReadBuffer[iLoopI * 24 + iLoopJ * 2];
                            clsDinRail.ExpenseRate_Day[iLoopI, iLoopJ, 1] = bytReadBuffer[iLoopI * 24 + iLoopJ * 2 + 1];
                            clsDinRail.ExpenseRate_Day[iLoopI, iLoopJ, 2] = bytReadBuffer[48 + iLoopI * 12 + iLoopJ];
                        }
                    }
                    // Month values sit at 72–83, and the two date bytes end the buffer at 84–85.
                    for (int iLoopI = 0; iLoopI < 12; iLoopI++)
                        clsDinRail.ExpenseRate_Month[iLoopI] = bytReadBuffer[72 + iLoopI];
                    clsDinRail.CopyMeterDateTime[0] = bytReadBuffer[84];
                    clsDinRail.CopyMeterDateTime[1] = bytReadBuffer[85];

                    bResult = true;
                }
                else
                {
                    bResult = false;
                }

                return bResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Builds a 220-byte image and sends it with code "16" to "801". Bytes 0–71 follow
        /// GetMeterSetting's layout, and bytes 134–219 follow GetExpenseRateNew's layout shifted by
        /// 134, matching "844" being 0x43 = 67 registers after "801". Unassigned bytes such as 1,
        /// 4–5, 10–31 and 72–133 go out as zero. The (byte) casts keep only the low 8 bits of each
        /// field.
        /// </summary>
        public static bool SetMeterSetting(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
                                      string strDeviceAddress, MeterDataStructure.ClsDinRail clsDinRail, ref string strMsg)
        {
            try
            {
                bool bResult = false;
                byte[] bytReadBuffer = new byte[220];
                bytReadBuffer[0] = (byte)(clsDinRail.PulseConstant);
                bytReadBuffer[2] = (byte)(clsDinRail.CycShow);
                bytReadBuffer[3] = (byte)(clsDinRail.DefalutForm);
                bytReadBuffer[6] = (byte)(clsDinRail.RS485[0]);
                bytReadBuffer[7] = (byte)(clsDinRail.RS485[1]);
                // Writes the high half, then the low half: the order that ByteToInt16 in
                // GetMeterSetting reads back from the same offsets.
                bytReadBuffer[8] = (byte)(BaseData.BaseData.Int16HToUShort(clsDinRail.RS485[2]));
                bytReadBuffer[9] = (byte)(BaseData.BaseData.Int16LToUShort(clsDinRail.RS485[2]));
                bytReadBuffer[32] = (byte)(BaseData.BaseData.Int16HToUShort(clsDinRail.CT));
                bytReadBuffer[33] = (byte)(BaseData.BaseData.Int16LToUShort(clsDinRail.CT));
                for (int iLoopJ = 0; iLoopJ < 12; iLoopJ++)
                {
                    // Row 0 of the day table is written twice, here at 34–69 and again at 134–181
                    // below, so both copies carry the same values.
                    bytReadBuffer[34 + iLoopJ * 2] = (byte)(clsDinRail.ExpenseRate_Day[0, iLoopJ,0]);
                    bytReadBuffer[34 + iLoopJ * 2 + 1] = (byte)(clsDinRail.ExpenseRate_Day[0, iLoopJ, 1]);
                    bytReadBuffer[58 + iLoopJ] = (byte)(clsDinRail.ExpenseRate_Day[0, iLoopJ, 2]);
                }
                bytReadBuffer[70] = (byte)(clsDinRail.CopyMeterDateTime[0]);
                bytReadBuffer[71] = (byte)(clsDinRail.CopyMeterDateTime[1]);

                
                // Rebuilds the whole GetExpenseRateNew layout at base 134. Row 1, j = 11 lands at
                // 134 + 46 = 180, 181 and 182 + 23 = 205, just before the month bytes at 206.
                for (int iLoopI = 0; iLoopI < 2; iLoopI++)
                {
                    for (int iLoopJ = 0; iLoopJ < 12; iLoopJ++)
                    {
                        bytReadBuffer[134 + iLoopI * 24 + iLoopJ * 2] = (byte)(clsDinRail.ExpenseRate_Day[iLoopI, iLoopJ, 0]);
                        bytReadBuffer[134 + iLoopI * 24 + iLoopJ * 2 + 1] = (byte)(clsDinRail.ExpenseRate_Day[iLoopI, iLoopJ, 1]);
                        bytReadBuffer[182 + iLoopI * 12 + iLoopJ] = (byte)(clsDinRail.ExpenseRate_Day[iLoopI, iLoopJ, 2]);
                    }
                }
                for (int iLoopI = 0; iLoopI < 12; iLoopI++)
                    bytReadBuffer[206 + iLoopI] = (byte)(clsDinRail.ExpenseRate_Month[iLoopI]);
                bytReadBuffer[218] = (byte)(clsDinRail.CopyMeterDateTime[0]);
                bytReadBuffer[219] = (byte)(clsDinRail.CopyMeterDateTime[1]);

                // Despite its name, the buffer carries the outgoing data here. The result is just
                // GETorSET's boolean, and no ClsDinRail field changes.
                bResult = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "16", "801", null, ref bytReadBuffer, ref strMsg);
                return bResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Writes the 86-byte layout read by GetExpenseRateNew back to "844" with code "16", so a
        /// table read and then written unchanged lands at the same offsets. Values above 255 lose
        /// their high bits in the byte casts.
        /// </summary>
        public static bool SetExpenseRateNew(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut,
                                      string strDeviceAddress, MeterDataStructure.ClsDinRail clsDinRail, ref string strMsg)
        {
            try
            {
                bool bResult = false;
                byte[] bytReadBuffer = new byte[86];

                for (int iLoopI = 0; iLoopI < 2; iLoopI++)
                {
                    for (int iLoopJ = 0; iLoopJ < 12; iLoopJ++)
                    {
                        bytReadBuffer[iLoopI * 24 + iLoopJ * 2] = (byte)(clsDinRail.ExpenseRate_Day[iLoopI, iLoopJ, 0]);
                        bytReadBuffer[iLoopI * 24 + iLoopJ * 2 + 1] = (byte)(clsDinRail.ExpenseRate_Day[iLoopI, iLoopJ, 1]);
                        bytReadBuffer[48 + iLoopI * 12 + iLoopJ] = (byte)(clsDinRail.ExpenseRate_Day[iLoopI, iLoopJ, 2]);
                    }
                }
                for (int iLoopI = 0; iLoopI < 12; iLoopI++)
                    bytReadBuffer[72 + iLoopI] = (byte)(clsDinRail.ExpenseRate_Month[iLoopI]);
                bytReadBuffer[84] = (byte)(clsDinRail.CopyMeterDateTime[0]);
                bytReadBuffer[85] = (byte)(clsDinRail.CopyMeterDateTime[1]);

                bResult = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "16", "844", null, ref bytReadBuffer, ref strMsg);
                return bResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        
    }
}
