/*
 * Refreshes a meter display form on a timer. Each tick reads the current values held in DinRail
 * and either writes them into the grid of the selected tab or, on the live-waveform tab, appends
 * them to rolling chart series. ConnectionMode picks the layout: going by the region labels, 0 is
 * three-phase four-wire, 1 is three-phase three-wire and 2 is single-phase, and any other value
 * writes nothing. DataFormat turns a reading into text whose number of decimals depends on the
 * unit. DrawCompositeCurve adds one time-stamped point to each series of the current mode. Both
 * helpers log and rethrow, and the tick handler catches, logs and then restarts its timer.
 */
namespace DinRail
{
    #region using引用

    using System;
    using System.Windows.Forms;

    using Rate;

    using BaseData;

    using ZedGraph;

    using MeterDataStructure;

    #endregion

    public partial class FrmDinRailShow: Form
    {
        /// <summary>
        /// 刷新显示
        /// </summary>
        private void timer_Refresh_Tick(object sender, EventArgs e)
        {
            // The timer is stopped for the whole refresh and restarted in finally, so no further
            // tick fires while this one runs, and an exception still leaves the timer running.
            try
            {
                timer_Refresh.Enabled = false;

                int i, j, k;

                // Only the visible tab is updated; a tab name not listed here matches no case and
                // nothing is written.
                switch (tc.SelectedTab.Name)
                {
                    case "tp_Measuring":         //实时测量

                        switch (DinRail.ConnectionMode)
                        {
                            case 0:

                                #region 三相四线
                                // Any reading equal to zero is shown as "----"; otherwise
                                // DataFormat appends the unit, so 229.94 with "V" becomes
                                // "229.9V".
                                fpMeasuring_Sheet1.Cells[0, 3].Value = (DinRail.U1[0, 0] == 0) ? "----" : DataFormat(DinRail.U1[0, 0], "V");
                                fpMeasuring_Sheet1.Cells[1, 3].Value = (DinRail.U1[0, 1] == 0) ? "----" : DataFormat(DinRail.U1[0, 1], "V");
                                fpMeasuring_Sheet1.Cells[2, 3].Value = (DinRail.U1[0, 2] == 0) ? "----" : DataFormat(DinRail.U1[0, 2], "V");

                                // The second row of U1 fills grid rows 3–5; in three-wire mode
                                // these are the only voltage rows written.
                                fpMeasuring_Sheet1.Cells[3, 3].Value = (DinRail.U1[1, 0] == 0) ? "----" : DataFormat(DinRail.U1[1, 0], "V");
                                fpMeasuring_Sheet1.Cells[4, 3].Value = (DinRail.U1[1, 1] == 0) ? "----" : DataFormat(DinRail.U1[1, 1], "V");
                                fpMeasuring_Sheet1.Cells[5, 3].Value = (DinRail.U1[1, 2] == 0) ? "----" : DataFormat(DinRail.U1[1, 2], "V");

                                fpMeasuring_Sheet1.Cells[6, 3].Value = (DinRail.I1[0] == 0) ? "----" : DataFormat(DinRail.I1[0], "A");
                                fpMeasuring_Sheet1.Cells[7, 3].Value = (DinRail.I1[1] == 0) ? "----" : DataFormat(DinRail.I1[1], "A");
                                fpMeasuring_Sheet1.Cells[8, 3].Value = (DinRail.I1[2] == 0) ? "----" : DataFormat(DinRail.I1[2], "A");

                                // P, Q, S and PF take rows 9–12, 13–16, 17–20 and 21–24. The curve
                                // code pairs index 3 with the plain P and Q curves and indices 0–2
                                // with the per-phase ones.
                                for (i = 0; i < 4; i++)
                                {
                                    fpMeasuring_Sheet1.Cells[9 + i, 3].Value = (DinRail.P1[i] == 0) ? "----" : DataFormat(DinRail.P1[i], "kW");
                                    fpMeasuring_Sheet1.Cells[13 + i, 3].Value = (DinRail.Q1[i] == 0) ? "----" : DataFormat(DinRail.Q1[i], "kvar");
                                    fpMeasuring_Sheet1.Cells[17 + i, 3].Value = (DinRail.S1[i] == 0) ? "----" : DataFormat(DinRail.S1[i], "kVA");
                                    // PF is gated on S1[i], not on PF1[i]. So a zero apparent
                                    // power shows "----", while a zero PF with a non-zero S is
                                    // printed as "0.000".
                                    fpMeasuring_Sheet1.Cells[21 + i, 3].Value = (DinRail.S1[i] == 0) ? "----" : DataFormat(DinRail.PF1[i], "");
                                }

                                fpMeasuring_Sheet1.Cells[25, 3].Value = (DinRail.F1 == 0) ? "----" : DataFormat(DinRail.F1, "Hz");

                                // Energies are concatenated directly rather than passed through
                                // DataFormat, so they use default double formatting: 12.5 gives
                                // "12.5kWh". Column 1 of Epq1 gets a "-" prefix, so a stored 3.2
                                // displays as "-3.2kWh".
                                fpMeasuring_Sheet1.Cells[26, 3].Value = (DinRail.Epq1[0, 0] == 0) ? "----" : DinRail.Epq1[0, 0] + "kWh";
                                fpMeasuring_Sheet1.Cells[27, 3].Value = (DinRail.Epq1[0, 1] == 0) ? "----" : "-" + DinRail.Epq1[0, 1] + "kWh";
                                fpMeasuring_Sheet1.Cells[28, 3].Value = (DinRail.Epq1[1, 0] == 0) ? "----" : DinRail.Epq1[1, 0] + "kvarh";
                                fpMeasuring_Sheet1.Cells[29, 3].Value = (DinRail.Epq1[1, 1] == 0) ? "----" : "-" + DinRail.Epq1[1, 1] + "kvarh";

                                fpMeasuring_Sheet1.Cells[30, 3].Value = (DinRail.Ulnavg == 0) ? "----" : DataFormat(DinRail.Ulnavg, "V");
                                fpMeasuring_Sheet1.Cells[31, 3].Value = (DinRail.Ullavg == 0) ? "----" : DataFormat(DinRail.Ullavg, "V");
                                fpMeasuring_Sheet1.Cells[32, 3].Value = (DinRail.Iavg == 0) ? "----" : DataFormat(DinRail.Iavg, "A");

                                // PQS_Avg is divided by 1000 before it is labelled with a k-unit,
                                // so a stored 2500 shows as "2.5000kW".
                                fpMeasuring_Sheet1.Cells[33, 3].Value = (DinRail.PQS_Avg[0] == 0) ? "----" : DataFormat(DinRail.PQS_Avg[0] / 1000f, "kW");
                                fpMeasuring_Sheet1.Cells[34, 3].Value = (DinRail.PQS_Avg[1] == 0) ? "----" : DataFormat(DinRail.PQS_Avg[1] / 1000f, "kvar");
                                fpMeasuring_Sheet1.Cells[35, 3].Value = (DinRail.PQS_Avg[2] == 0) ? "----" : DataFormat(DinRail.PQS_Avg[2] / 1000f, "kVA");
                                #endregion 三相四线

                                break;

                            case 1:

                                #region 三相三线
                                // Three-wire mode does not write rows 0–2, so those cells keep
                                // whatever they last held.
                                fpMeasuring_Sheet1.Cells[3, 3].Value = (DinRail.U1[1, 0] == 0) ? "----" : DataFormat(DinRail.U1[1, 0], "V");
                                fpMeasuring_Sheet1.Cells[4, 3].Value = (DinRail.U1[1, 1] == 0) ? "----" : DataFormat(DinRail.U1[1, 1], "V");
                                fpMeasuring_Sheet1.Cells[5, 3].Value = (DinRail.U1[1, 2] == 0) ? "----" : DataFormat(DinRail.U1[1, 2], "V");

                                fpMeasuring_Sheet1.Cells[6, 3].Value = (DinRail.I1[0] == 0) ? "----" : DataFormat(DinRail.I1[0], "A");
                                fpMeasuring_Sheet1.Cells[7, 3].Value = (DinRail.I1[1] == 0) ? "----" : DataFormat(DinRail.I1[1], "A");
                                fpMeasuring_Sheet1.Cells[8, 3].Value = (DinRail.I1[2] == 0) ? "----" : DataFormat(DinRail.I1[2], "A");

                                for (i = 0; i < 4; i++)
                                {
                                    // Only index 3 writes P, Q and S, into rows 12, 16 and 20. The
                                    // PF rows 21–24 are still written for all four indices.
                                    if (i == 3)
                                    {
                                        fpMeasuring_Sheet1.Cells[9 + i, 3].Value = (DinRail.P1[i] == 0) ? "----" : DataFormat(DinRail.P1[i], "kW");
                                        fpMeasuring_Sheet1.Cells[13 + i, 3].Value = (DinRail.Q1[i] == 0) ? "----" : DataFormat(DinRail.Q1[i], "kvar");
                                        fpMeasuring_Sheet1.Cells[17 + i, 3].Value = (DinRail.S1[i] == 0) ? "----" : DataFormat(DinRail.S1[i], "kVA");
                                    }
                                    fpMeasuring_Sheet1.Cells[21 + i, 3].Value = (DinRail.S1[i] == 0) ? "----" : DataFormat(DinRail.PF1[i], "");
                                }

                                fpMeasuring_Sheet1.Cells[25, 3].Value = (DinRail.F1 == 0) ? "----" : DataFormat(DinRail.F1, "Hz");

                                fpMeasuring_Sheet1.Cells[26, 3].Value = (DinRail.Epq1[0, 0] == 0) ? "----" : DinRail.Epq1[0, 0] + "kWh";
                                fpMeasuring_Sheet1.Cells[27, 3].Value = (DinRail.Epq1[0, 1] == 0) ? "----" : "-" + DinRail.Epq1[0, 1] + "kWh";
                                fpMeasuring_Sheet1.Cells[28, 3].Value = (DinRail.Epq1[1, 0] == 0) ? "----" : DinRail.Epq1[1, 0] + "kvarh";
                                fpMeasuring_Sheet1.Cells[29, 3].Value = (DinRail.Epq1[1, 1] == 0) ? "----" : "-" + DinRail.Epq1[1, 1] + "kvarh";

                                fpMeasuring_Sheet1.Cells[30, 3].Value = (DinRail.Ulnavg == 0) ? "----" : DataFormat(DinRail.Ulnavg, "V");
                                fpMeasuring_Sheet1.Cells[31, 3].Value = (DinRail.Ullavg == 0) ? "----" : DataFormat(DinRail.Ullavg, "V");
                                fpMeasuring_Sheet1.Cells[32, 3].Value = (DinRail.Iavg == 0) ? "----" : DataFormat(DinRail.Iavg, "A");

                                fpMeasuring_Sheet1.Cells[33, 3].Value = (DinRail.PQS_Avg[0] == 0) ? "----" : DataFormat(DinRail.PQS_Avg[0] / 1000f, "kW");
                                fpMeasuring_Sheet1.Cells[34, 3].Value = (DinRail.PQS_Avg[1] == 0) ? "----" : DataFormat(DinRail.PQS_Avg[1] / 1000f, "kvar");
                                fpMeasuring_Sheet1.Cells[35, 3].Value = (DinRail.PQS_Avg[2] == 0) ? "----" : DataFormat(DinRail.PQS_Avg[2] / 1000f, "kVA");
                                #endregion 三相三线

                                break;

                            case 2:

                                #region 单相
                                // Single-phase uses a compact layout in rows 0–10 and takes its
                                // power values from index 3 of P1, Q1, S1 and PF1.
                                fpMeasuring_Sheet1.Cells[0, 3].Value = (DinRail.U1[0, 0] == 0) ? "----" : DataFormat(DinRail.U1[0, 0], "V");

                                fpMeasuring_Sheet1.Cells[1, 3].Value = (DinRail.I1[0] == 0) ? "----" : DataFormat(DinRail.I1[0], "A");

                                fpMeasuring_Sheet1.Cells[2, 3].Value = (DinRail.P1[3] == 0) ? "----" : DataFormat(DinRail.P1[3], "kW");
                                fpMeasuring_Sheet1.Cells[3, 3].Value = (DinRail.Q1[3] == 0) ? "----" : DataFormat(DinRail.Q1[3], "kvar");
                                fpMeasuring_Sheet1.Cells[4, 3].Value = (DinRail.S1[3] == 0) ? "----" : DataFormat(DinRail.S1[3], "kVA");
                                fpMeasuring_Sheet1.Cells[5, 3].Value = (DinRail.S1[3] == 0) ? "----" : DataFormat(DinRail.PF1[3], "");

                                fpMeasuring_Sheet1.Cells[6, 3].Value = (DinRail.F1 == 0) ? "----" : DataFormat(DinRail.F1, "Hz");

                                fpMeasuring_Sheet1.Cells[7, 3].Value = (DinRail.Epq1[0, 0] == 0) ? "----" : DinRail.Epq1[0, 0] + "kWh";
                                fpMeasuring_Sheet1.Cells[8, 3].Value = (DinRail.Epq1[0, 1] == 0) ? "----" : "-" + DinRail.Epq1[0, 1] + "kWh";
                                fpMeasuring_Sheet1.Cells[9, 3].Value = (DinRail.Epq1[1, 0] == 0) ? "----" : DinRail.Epq1[1, 0] + "kvarh";
                                fpMeasuring_Sheet1.Cells[10, 3].Value = (DinRail.Epq1[1, 1] == 0) ? "----" : "-" + DinRail.Epq1[1, 1] + "kvarh";
                                #endregion 单相

                                break;
                        }
                        break;

                    case "tp_ExtremumLog":          //极值

                        switch (DinRail.ConnectionMode)
                        {
                            // Modes 0 and 1 share one extremum layout.
                            case 0:
                            case 1:

                                #region 三相
                                // i is the first index of each maximum array and writes to column
                                // 0 or 2 (i * 2), so the odd columns are left untouched.
                                for (i = 0; i < 2; i++)
                                {
                                    fpExtremum_Sheet1.Cells[0, i * 2].Value = DataFormat(DinRail.U_Max[i, 0], "V");
                                    fpExtremum_Sheet1.Cells[1, i * 2].Value = DataFormat(DinRail.U_Max[i, 1], "V");
                                    fpExtremum_Sheet1.Cells[2, i * 2].Value = DataFormat(DinRail.I_Max[i], "A");
                                    // The maxima are whole W, var and VA.
                                    fpExtremum_Sheet1.Cells[3, i * 2].Value = DataFormat(DinRail.PQS_Max[i, 0], "W");
                                    fpExtremum_Sheet1.Cells[4, i * 2].Value = DataFormat(DinRail.PQS_Max[i, 1], "var");
                                    fpExtremum_Sheet1.Cells[5, i * 2].Value = DataFormat(DinRail.PQS_Max[i, 2], "VA");
                                }
                                #endregion 三相

                                break;

                            case 2:

                                #region 单相
                                // With a single voltage, the rows shift up by one compared with
                                // the three-phase layout: current moves to row 1 and the powers to
                                // rows 2–4.
                                for (i = 0; i < 2; i++)
                                {
                                    fpExtremum_Sheet1.Cells[0, i * 2].Value = DataFormat(DinRail.U_Max[i, 0], "V");
                                    fpExtremum_Sheet1.Cells[1, i * 2].Value = DataFormat(DinRail.I_Max[i], "A");
                                    fpExtremum_Sheet1.Cells[2, i * 2].Value = DataFormat(DinRail.PQS_Max[i, 0], "W");
                                    fpExtremum_Sheet1.Cells[3, i * 2].Value = DataFormat(DinRail.PQS_Max[i, 1], "var");
                                    fpExtremum_Sheet1.Cells[4, i * 2].Value = DataFormat(DinRail.PQS_Max[i, 2], "VA");
                                }
                                #endregion 单相

                                break;
                        }


                        
                        break;

                    case "tp_Demand":     //需量  

                        #region 电流需量
                        // Row i gets Demand_PQS_Current[i] in column 1 and Demand_PQS_Max[j, i] in
                        // columns 2 and 3. The maximum array is indexed with j first, so it is
                        // transposed relative to the grid.
                        for (i = 0; i < 3; i++)
                        {
                            fpDemand_Sheet1.Cells[i, 1].Value = DinRail.Demand_PQS_Current[i];
                            for (j = 0; j < 2; j++)
                            {
                                fpDemand_Sheet1.Cells[i, j + 2].Value = DinRail.Demand_PQS_Max[j, i];
                            }
                        }
                        #endregion 电流需量

                        break;

                    case "tp_EE":       //电能量

                        // The energy tab has its own tab control, and only its selected inner tab
                        // is refreshed.
                        switch (tc_EE.SelectedTab.Name)
                        {
                            case "tp_EPQ":        //组合电能

                                #region 组合电能
                                // Each energy is handed to GlobalClass.MElecticEnergy together
                                // with the form's PT and CT and a base unit, and the returned
                                // value is written to the cell as is.
                                fpEPQ_Sheet1.Cells[2, 0].Value = GlobalClass.MElecticEnergy(DinRail.Es, PT, CT, "VAh", true);
                                for (i = 0; i < 2; i++)
                                {
                                    fpEPQ_Sheet1.Cells[0, i].Value = GlobalClass.MElecticEnergy(DinRail.Epq2[0, i], PT, CT, "Wh", true);
                                    fpEPQ_Sheet1.Cells[1, i].Value = GlobalClass.MElecticEnergy(DinRail.Epq2[1, i], PT, CT, "varh", true);
                                }
                                #endregion 组合电能

                                break;

                            case "tp_Quadrant":     //象限电能

                                #region 象限电能
                                // The four entries of Eq_4Quadrant2 go to rows 0–3 of column 0.
                                for (i = 0; i < 4; i++)
                                    fpQuadrant_Sheet1.Cells[i, 0].Value = GlobalClass.MElecticEnergy(DinRail.Eq_4Quadrant2[i], PT, CT, "varh", true);
                                #endregion 象限电能

                                break;

                            case "tp_ME":         //多费率

                                #region 多费率
                                // Ep_Rate[i, j] goes to row i * 2 and column j, so rows 0, 2, 4
                                // and 6 are filled and the odd rows are left alone.
                                for(i=0;i<4;i++)
                                    for(j=0;j<5;j++)
                                    {
                                        fpME_Sheet1.Cells[i * 2, j].Value = GlobalClass.MElecticEnergy(DinRail.Ep_Rate[i,j], PT, CT, "Wh", true);
                                    }
                                #endregion 多费率

                                break;
                        }
                        break;

                    case "tp_PowerQuality":     //电能质量             

                        #region 谐波含量

                        // Column 1 + i holds item i. Rows 0–1 take THD_All, row 2 takes HR[0, i]
                        // in V and row 3 takes HR[1, i] in A.
                        for (i = 0; i < 3; i++)
                        {
                            for (j = 0; j < 2; j++)
                            {
                                // In mode 1 the middle column shows "----" for rows 0–2, while row
                                // 3 is still written from HR[1, 1].
                                if (i == 1 && DinRail.ConnectionMode == 1)   //三相三线B相没有谐波
                                    fpHWD2_Sheet1.Cells[j, 1 + i].Value = "----";
                                else
                                    fpHWD2_Sheet1.Cells[j, 1 + i].Value = DinRail.THD_All[j, i] + "%";
                            }
                            if (i == 1 && DinRail.ConnectionMode == 1)    //三相三线没有L1分量
                                fpHWD2_Sheet1.Cells[2, 1 + i].Value = "----";
                            else
                                fpHWD2_Sheet1.Cells[2, 1 + i].Value = DinRail.HR[0, i] + "V";

                            // These values are concatenated with their unit using default double
                            // formatting, not DataFormat.
                            fpHWD2_Sheet1.Cells[3, 1 + i].Value = DinRail.HR[1, i] + "A";
                        }
                        #endregion 谐波含量

                        break;

                    case "tp_MeterRecordLog":       //电表日志

                        #region 电表日志
                        // Eventlog must hold at least three entries; otherwise the indexing throws
                        // and the catch below logs it.
                        for (i = 0; i < 3; i++)
                        {
                            fpEventLog_Sheet1.Cells[i, 0].Value = DinRail.Eventlog[i].strDateTime;
                            fpEventLog_Sheet1.Cells[i, 1].Value = DinRail.Eventlog[i].iNumber;
                        }
                        #endregion 电表日志

                        break;

                    case "tp_RealTimeWave":       //实时波形

                        #region 实时波形
                        // Each tick on this tab adds exactly one point to every series of the
                        // current connection mode.
                        DrawCompositeCurve();
                        #endregion 实时波形

                        break;
                }
            }
            catch (Exception theException)
            {
                // The exception is logged and not rethrown, so cells after the failing line stay
                // stale for this tick and the next tick tries again.
                BaseData.WriteLog(GlobalClass.blWriteLog, "FrmDinRailShow:timer_Refresh_Tick(object sender, EventArgs e):" + theException.ToString());

            }
            finally
            {
                timer_Refresh.Enabled = true;
            }
        }

        /// <summary>
        /// 数据格式化
        /// </summary>
        /// <param name="dData">数值</param>
        /// <param name="strUnit">单位</param>
        private string DataFormat(double dData, string strUnit)
        {
            try
            {
                string strData = "0";
                string strFormat = dData.ToString("#0.000");
                // The unit decides the number of decimals. For example, 230.456 with "V" gives
                // "230.5V", 1.23456 with "kW" gives "1.2346kW", 50.004 with "Hz" gives "50.00Hz",
                // and 0.8734 with "" gives "0.873". A unit not listed leaves strData at "0".
                switch (strUnit)
                {
                    case "V": strData = dData.ToString("F1"); break; 
                    case "A": strData = dData.ToString("F3"); break;
                    case "kW": case "kvar": case "kVA": strData = dData.ToString("F4"); break;
                    case "": strData = dData.ToString("F3"); break;
                    case "Hz": strData = dData.ToString("F2"); break;
                    case "%": strData = dData.ToString("F1"); break;
                    case "W": case "var": case "VA": strData = dData.ToString("F0"); break;
                }
                // The unit is appended with no space, and "" yields the bare number. The "F"
                // formats use the current culture's decimal separator.
                return strData + strUnit;
            }
            catch (Exception theException)
            {
                BaseData.WriteLog(GlobalClass.blWriteLog, "FrmDinRailShow:DataFormat(double dData, string strUnit):" + theException.ToString());
                // Rethrowing passes the error to the tick handler, whose catch logs it a second
                // time.
                throw theException;
            }
        }

        /// <summary>
        /// 绘制复合曲线
        /// </summary>
        private void DrawCompositeCurve()
        {
            try
            {
                // One XDate value is shared by every point added in this call, so all curves line
                // up at the same X position.
                double Time = (double)(new XDate(DateTime.Now));
                switch (DinRail.ConnectionMode)
                {
                    // 三相四线
                    case 0:

                        // IsVisible is reloaded from its checkbox on every tick, so unchecking
                        // only hides the curve; points keep being collected.
                        myCurve_Ua.IsVisible = chk_Ua.Checked;
                        // The oldest point is dropped once 600 are held, before the new one is
                        // added, so each list stays at 600 points, which is 600 ticks of history.
                        if (list_Ua.Count >= 600) list_Ua.RemoveAt(0);
                        list_Ua.Add(Time, (double)(DinRail.U2[0, 0]));

                        myCurve_Ub.IsVisible = chk_Ub.Checked;
                        if (list_Ub.Count >= 600) list_Ub.RemoveAt(0);
                        list_Ub.Add(Time, (double)(DinRail.U2[0, 1]));

                        myCurve_Uc.IsVisible = chk_Uc.Checked;
                        if (list_Uc.Count >= 600) list_Uc.RemoveAt(0);
                        list_Uc.Add(Time, (double)(DinRail.U2[0, 2]));

                        myCurve_Ia.IsVisible = chk_Ia.Checked;
                        if (list_Ia.Count >= 600) list_Ia.RemoveAt(0);
                        list_Ia.Add(Time, (double)(DinRail.I2[0]));

                        myCurve_Ib.IsVisible = chk_Ib.Checked;
                        if (list_Ib.Count >= 600) list_Ib.RemoveAt(0);
                        list_Ib.Add(Time, (double)(DinRail.I2[1]));

                        myCurve_Ic.IsVisible = chk_Ic.Checked;
                        if (list_Ic.Count >= 600) list_Ic.RemoveAt(0);
                        list_Ic.Add(Time, (double)(DinRail.I2[2]));

                        myCurve_P.IsVisible = chk_P.Checked;
                        if (list_P.Count >= 600) list_P.RemoveAt(0);
                        // The combined P and Q curves take index 3, and the per-phase Pa–Pc and
                        // Qa–Qc curves take indices 0–2.
                        list_P.Add(Time, (double)(DinRail.P2[3] ));

                        myCurve_Pa.IsVisible = chk_Pa.Checked;
                        if (list_Pa.Count >= 600) list_Pa.RemoveAt(0);
                        list_Pa.Add(Time, (double)(DinRail.P2[0]));

                        myCurve_Pb.IsVisible = chk_Pb.Checked;
                        if (list_Pb.Count >= 600) list_Pb.RemoveAt(0);
                        list_Pb.Add(Time, (double)(DinRail.P2[1]));

                        myCurve_Pc.IsVisible = chk_Pc.Checked;
                        if (list_Pc.Count >= 600) list_Pc.RemoveAt(0);
                        list_Pc.Add(Time, (double)(DinRail.P2[2]));

                        myCurve_Q.IsVisible = chk_Q.Checked;
                        if (list_Q.Count >= 600) list_Q.RemoveAt(0);
                        list_Q.Add(Time, (double)(DinRail.Q2[3]));

                        myCurve_Qa.IsVisible = chk_Qa.Checked;
                        if (list_Qa.Count >= 600) list_Qa.RemoveAt(0);
                        list_Qa.Add(Time, (double)(DinRail.Q2[0]));

                        myCurve_Qb.IsVisible = chk_Qb.Checked;
                        if (list_Qb.Count >= 600) list_Qb.RemoveAt(0);
                        list_Qb.Add(Time, (double)(DinRail.Q2[1]));

                        myCurve_Qc.IsVisible = chk_Qc.Checked;
                        if (list_Qc.Count >= 600) list_Qc.RemoveAt(0);
                        list_Qc.Add(Time, (double)(DinRail.Q2[2]));

                        break;

                    // 三相三线
                    case 1:

                        // Three-wire mode plots Uab from U2[1, 0] and Ubc from U2[1, 2], and only
                        // the Ia and Ic currents.
                        myCurve_Uab.IsVisible = chk_Uab.Checked;
                        if (list_Uab.Count >= 600) list_Uab.RemoveAt(0);
                        list_Uab.Add(Time, (double)(DinRail.U2[1, 0]));

                        myCurve_Ubc.IsVisible = chk_Ubc.Checked;
                        if (list_Ubc.Count >= 600) list_Ubc.RemoveAt(0);
                        list_Ubc.Add(Time, (double)(DinRail.U2[1, 2]));

                        myCurve_Ia.IsVisible = chk_Ia.Checked;
                        if (list_Ia.Count >= 600) list_Ia.RemoveAt(0);
                        list_Ia.Add(Time, (double)(DinRail.I2[0]));

                        myCurve_Ic.IsVisible = chk_Ic.Checked;
                        if (list_Ic.Count >= 600) list_Ic.RemoveAt(0);
                        list_Ic.Add(Time, (double)(DinRail.I2[2]));

                        myCurve_P.IsVisible = chk_P.Checked;
                        if (list_P.Count >= 600) list_P.RemoveAt(0);
                        list_P.Add(Time, (double)(DinRail.P2[3]));

                        myCurve_Q.IsVisible = chk_Q.Checked;
                        if (list_Q.Count >= 600) list_Q.RemoveAt(0);
                        list_Q.Add(Time, (double)(DinRail.Q2[3]));

                        break;

                    // 单相
                    case 2:       
                        // Single-phase reuses the Ua, Ia, P and Q series; series that belong only
                        // to other modes get no new points.
                        myCurve_Ua.IsVisible = chk_Ua.Checked;
                        if (list_Ua.Count >= 600) list_Ua.RemoveAt(0);
                        list_Ua.Add(Time, (double)(DinRail.U2[0, 0]));

                        myCurve_Ia.IsVisible = chk_Ia.Checked;
                        if (list_Ia.Count >= 600) list_Ia.RemoveAt(0);
                        list_Ia.Add(Time, (double)(DinRail.I2[0]));

                        myCurve_P.IsVisible = chk_P.Checked;
                        if (list_P.Count >= 600) list_P.RemoveAt(0);
                        list_P.Add(Time, (double)(DinRail.P2[3]));

                        myCurve_Q.IsVisible = chk_Q.Checked;
                        if (list_Q.Count >= 600) list_Q.RemoveAt(0);
                        list_Q.Add(Time, (double)(DinRail.Q2[3]));

                        break;
                }
                // AxisChange recomputes the axis ranges from the updated lists before Refresh
                // repaints, so new points are not drawn against the old scale.
                zedGraphControl_CompositeCurve.AxisChange();
                zedGraphControl_CompositeCurve.Refresh();
            }
            catch(Exception theException)
            {
                // The error is logged here and then rethrown to the tick handler, which logs it
                // again and restarts the timer.
                BaseData.WriteLog(GlobalClass.blWriteLog, "FrmDinRailShow:DrawCompositeCurve():" + theException.ToString());
                throw theException;
            }
        }
    }
}
