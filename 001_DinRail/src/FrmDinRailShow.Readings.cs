/*
 * Builds and drives the meter display form. SetMultiLanguage fills tab titles and grid headers
 * from the language file, SetCompositeCurve prepares a ten-minute trend chart, and
 * GetConnectionMode titles the window and disables check boxes for channels the wiring mode lacks.
 * GetTorterixValue then polls until blClose1 turns true, choosing a reader by the selected tab;
 * each reader then branches on DinRail.ConnectionMode (0 is 3P4W, 1 is 3P3W, 2 is 1P2W). Each
 * reader passes the GlobalClass1 link settings, strDeviceAddress and this.DinRail to a
 * MeterRW.DinRail call. ConnectionMode is the shared switch: headers, curves, check boxes and
 * reads all branch on it.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;

using BaseData;

namespace DinRail
{
    public partial class FrmDinRailShow : Form
    {
        /// <summary>
        /// Reads labels from the Measuring section of the language file named by
        /// GlobalClass.strLanguage and writes them into tab titles and grid headers. It also
        /// assigns the form fields ini, strEp, strEq, strEpAll, strEqAll, the per-phase Ep/Eq
        /// strings, strNormal and strError, which other members read later; GetConnectionMode's
        /// error path, for one, reads its message through ini. The extremum grid's row count and
        /// row headers depend on the wiring mode, so DinRail.ConnectionMode must already hold its
        /// value when this runs.
        /// </summary>
        private void SetMultiLanguage()
        {
            // One try wraps the whole method: an exception at any step is logged, labels set
            // before that step stay translated, and every label after it keeps its designer text.
            try
            {
                // 设置语言
                ini = new Language.Ini(GlobalClass.strLanguage);
                tp_Measuring.Text = ini.ReadValue("Measuring", "Measuring");
                tp_ExtremumLog.Text = ini.ReadValue("Measuring", "Extremum");
                tp_Demand.Text = ini.ReadValue("Measuring", "Demand");
                tp_EE.Text = ini.ReadValue("Measuring", "PowerEnergy");
                tp_EPQ.Text = ini.ReadValue("Measuring", "EPQ");
                tp_Quadrant.Text = ini.ReadValue("Measuring", "Quadrant");
                tp_ME.Text = ini.ReadValue("Measuring", "ME");
                tp_PowerQuality.Text = ini.ReadValue("Measuring", "PowerQuality");
                tp_RealTimeWave.Text = ini.ReadValue("Measuring", "RealTimeWave");
                tp_MeterRecordLog.Text = ini.ReadValue("Measuring", "EventLog");

                // 测量
                string strAddress = ini.ReadValue("Measuring", "Address");
                string strType = ini.ReadValue("Measuring", "ValueType");
                string strSymbol = ini.ReadValue("Measuring", "Symbol");
                string strValue = ini.ReadValue("Measuring", "Value");
                string strRemark = ini.ReadValue("Measuring", "Remark");
                // Unlike the locals around them, these values go into fields, so they remain
                // available after this method returns.
                strEp = ini.ReadValue("Measuring", "Ep");
                strEq = ini.ReadValue("Measuring", "Eq");
                strEpAll = ini.ReadValue("Measuring", "EpAll");
                strEqAll = ini.ReadValue("Measuring", "EqAll");
                string strEp_Positive = ini.ReadValue("Measuring", "Ep+");
                string strEp_Negtive = ini.ReadValue("Measuring", "Ep-");
                string strEq_Positive = ini.ReadValue("Measuring", "Eq+");
                string strEq_Negtive = ini.ReadValue("Measuring", "Eq-");
                strEp_A = ini.ReadValue("Measuring", "Ep_A");
                strEp_B = ini.ReadValue("Measuring", "Ep_B");
                strEp_C = ini.ReadValue("Measuring", "Ep_C");
                strEq_A = ini.ReadValue("Measuring", "Eq_A");
                strEq_B = ini.ReadValue("Measuring", "Eq_B");
                strEq_C = ini.ReadValue("Measuring", "Eq_C");
                string strME_All = ini.ReadValue("Measuring", "All");
                string strME_Sharp = ini.ReadValue("Measuring", "Sharp");
                string strME_Peak = ini.ReadValue("Measuring", "Peak");
                string strME_Shoulder = ini.ReadValue("Measuring", "Shoulder");
                string strME_OffPeak = ini.ReadValue("Measuring", "OffPeak");
                string strCalendar = ini.ReadValue("Measuring", "Calendar");
                string strHistory = ini.ReadValue("Measuring", "Histroy");
                string strCurrent = ini.ReadValue("Measuring", "Current");
                string strMax = ini.ReadValue("Measuring", "Max");
                string strMin = ini.ReadValue("Measuring", "Min");
                string strCurrentMonth = ini.ReadValue("Measuring", "CurrentMonth");
                string strLastMonth = ini.ReadValue("Measuring", "LastMonth");
                string strBeforeLastMonth = ini.ReadValue("Measuring", "BeforeLastMonth");
                string strBeforeMonth1 = ini.ReadValue("Measuring", "BeforeMonth1");
                string strBeforeMonth2 = ini.ReadValue("Measuring", "BeforeMonth2");
                string strHR = ini.ReadValue("Measuring", "HR");
                strNormal = ini.ReadValue("Measuring", "Normal");
                strError = ini.ReadValue("Measuring", "Error");
                // 设置测量表列头
                fpMeasuring_Sheet1.Columns[0].Label = strAddress;
                fpMeasuring_Sheet1.Columns[1].Label = strType;
                fpMeasuring_Sheet1.Columns[2].Label = strSymbol;
                fpMeasuring_Sheet1.Columns[3].Label = strValue;
                fpMeasuring_Sheet1.Columns[4].Label = strRemark;
                // 设置极值表
                // 第一列表头
                fpExtremum_Sheet1.ColumnHeader.Cells[0, 0].Value = strHistory;
                fpExtremum_Sheet1.ColumnHeader.Cells[0, 2].Value = strCurrentMonth;
                // 第二列表头
                for (int i = 0; i < 2; i++)
                {
                    fpExtremum_Sheet1.ColumnHeader.Cells[1, i * 2].Value = strMax;
                    fpExtremum_Sheet1.ColumnHeader.Cells[1, (i * 2) + 1].Value = strMin;
                }
                // 行头
                switch (this.DinRail.ConnectionMode)
                {
                    case 0:
                    case 1:
                        // Rows.Count is set before the header cells are written, so indexes 0 to 5
                        // (or 0 to 4 in mode 2) exist.
                        fpExtremum_Sheet1.Rows.Count = 6;
                        fpExtremum_Sheet1.RowHeader.Cells[0, 0].Text = "V";
                        fpExtremum_Sheet1.RowHeader.Cells[1, 0].Text = "U";
                        fpExtremum_Sheet1.RowHeader.Cells[2, 0].Text = "I";
                        fpExtremum_Sheet1.RowHeader.Cells[3, 0].Text = "P";
                        fpExtremum_Sheet1.RowHeader.Cells[4, 0].Text = "Q";
                        fpExtremum_Sheet1.RowHeader.Cells[5, 0].Text = "S";
                        break;
                    case 2:
                        fpExtremum_Sheet1.Rows.Count = 5;
                        fpExtremum_Sheet1.RowHeader.Cells[0, 0].Text = "V";
                        fpExtremum_Sheet1.RowHeader.Cells[1, 0].Text = "I";
                        fpExtremum_Sheet1.RowHeader.Cells[2, 0].Text = "P";
                        fpExtremum_Sheet1.RowHeader.Cells[3, 0].Text = "Q";
                        fpExtremum_Sheet1.RowHeader.Cells[4, 0].Text = "S";
                        break;
                }

                // 设置极值表内容，初始化
                for (int i = 0; i < fpExtremum_Sheet1.Rows.Count; i++)
                {
                    fpExtremum_Sheet1.Cells[i, 1].Value = "----";
                    fpExtremum_Sheet1.Cells[i, 3].Value = "----";
                }
                // 设置需量
                fpDemand_Sheet1.Columns[1].Label = strCurrent;
                fpDemand_Sheet1.Columns[2].Label = strHistory + " " + strMax;
                fpDemand_Sheet1.Columns[3].Label = strCurrentMonth + " " + strMax;


                // 设置电能和容量
                fpEPQ_Sheet1.Columns[0].Label = ini.ReadValue("Measuring", "Positive");
                fpEPQ_Sheet1.Columns[1].Label = ini.ReadValue("Measuring", "Reverse");
                fpEPQ_Sheet1.Rows[2].Label = ini.ReadValue("Measuring", "SAll");
                fpEPQ_Sheet1.Rows[0].Label = this.strEp;
                fpEPQ_Sheet1.Rows[1].Label = this.strEq;

                // 设置电能象限
                fpQuadrant_Sheet1.Columns[0].Label = this.strEq;
                fpQuadrant_Sheet1.Rows[0].Label = ini.ReadValue("Measuring", "Quadrant1");
                fpQuadrant_Sheet1.Rows[1].Label = ini.ReadValue("Measuring", "Quadrant2");
                fpQuadrant_Sheet1.Rows[2].Label = ini.ReadValue("Measuring", "Quadrant3");
                fpQuadrant_Sheet1.Rows[3].Label = ini.ReadValue("Measuring", "Quadrant4");

                // 设置多费率累积电功率
                fpME_Sheet1.Columns[0].Label = strME_All;
                fpME_Sheet1.Columns[1].Label = strME_Sharp;
                fpME_Sheet1.Columns[2].Label = strME_Peak;
                fpME_Sheet1.Columns[3].Label = strME_Shoulder;
                fpME_Sheet1.Columns[4].Label = strME_OffPeak;
                fpME_Sheet1.RowHeader.Cells[0, 0].Value = strME_All;
                fpME_Sheet1.RowHeader.Cells[2, 0].Value = strCurrentMonth;
                fpME_Sheet1.RowHeader.Cells[4, 0].Value = strBeforeMonth1;
                fpME_Sheet1.RowHeader.Cells[6, 0].Value = strBeforeMonth2;
                // For each of the four periods i, row 2i is the Ep row and row 2i+1 is the Eq row;
                // for example, i = 2 labels rows 4 and 5. The inner loop puts "----" in all five
                // cells of each Eq row.
                for (int i = 0; i < 4; i++)
                {
                    fpME_Sheet1.RowHeader.Cells[i * 2, 1].Value = this.strEp;
                    fpME_Sheet1.RowHeader.Cells[(i * 2) + 1, 1].Value = this.strEq;
                    for (int j = 0; j < 5; j++)
                    {
                        fpME_Sheet1.Cells[(i * 2) + 1, j].Value = "----";
                    }
                }
                // 设置谐波
                fpHWD2_Sheet1.Cells[0, 0].Value = ini.ReadValue("Measuring", "THDu");
                fpHWD2_Sheet1.Cells[1, 0].Value = ini.ReadValue("Measuring", "THDi");
                fpHWD2_Sheet1.Cells[2, 0].Value = ini.ReadValue("Measuring", "UXBHL");
                fpHWD2_Sheet1.Cells[3, 0].Value = ini.ReadValue("Measuring", "IXBHL");

                // 事件记录
                fpEventLog_Sheet1.ColumnHeader.Cells[0, 0].Value = ini.ReadValue("Measuring", "EventTime");
                fpEventLog_Sheet1.ColumnHeader.Cells[0, 1].Value = ini.ReadValue("Measuring", "EventNumber");
                fpEventLog_Sheet1.RowHeader.Cells[0, 0].Value = ini.ReadValue("Measuring", "PowerOnLog");
                fpEventLog_Sheet1.RowHeader.Cells[1, 0].Value = ini.ReadValue("Measuring", "ProgrammingLog");
                fpEventLog_Sheet1.RowHeader.Cells[2, 0].Value = ini.ReadValue("Measuring", "EEClearLog");
            }
            catch (Exception error)
            {
                // The exception text goes to BaseData.WriteLog together with the
                // GlobalClass.blWriteLog flag, and the form stays open.
                BaseData.BaseData.WriteLog(GlobalClass.blWriteLog, "FrmDinRailShow:SetMultiLanguage():" + error.ToString());
            }
        }

        /// <summary>
        /// Configures the trend chart and adds one curve for each channel the wiring mode has. Each
        /// curve is backed by a form-level point list pre-filled with ten minutes of zero readings.
        /// The curves draw from the list objects handed to AddCurve here, so code that adds live
        /// points has to use those same lists.
        /// </summary>
        private void SetCompositeCurve()				// 参数曲线
        {
            ZedGraph.Axis xaxis;
            try
            {
                // The pane title is hidden, and the legend sits to the right of the plot with
                // 14-point text.
                zedGraphControl_CompositeCurve.GraphPane.Title.IsVisible = false;
                zedGraphControl_CompositeCurve.GraphPane.Legend.FontSpec.Size = 14;//说明文字大小
                zedGraphControl_CompositeCurve.GraphPane.Legend.Position = ZedGraph.LegendPos.Right;
                #region X轴设置
                xaxis = zedGraphControl_CompositeCurve.GraphPane.XAxis;
                //横坐标说明文字
                xaxis.Title.IsVisible = false;  //横坐标的值是否可见
                xaxis.Scale.Format = "HH:mm:ss";  //横坐标的显示格式
                //横坐标是否做网格可见
                xaxis.MajorGrid.IsVisible = true;
                //设置横坐标为Date类型
                xaxis.Type = ZedGraph.AxisType.DateAsOrdinal;
                #endregion

                #region Y轴设置
                ZedGraph.Axis yaxis = zedGraphControl_CompositeCurve.GraphPane.YAxis;
                yaxis.Title.Text = "Value";		//纵坐标的说明文字
                yaxis.MajorGrid.IsVisible = true;
                // Minor grid lines fall every 10 units and major lines every 20. The scale range
                // itself is computed by AxisChange at the end.
                yaxis.Scale.MinorStep = 10;	//子网格步长
                yaxis.Scale.MajorStep = 20;	//主网格步长

                #endregion
                // 默认显示最近600秒的数值
                for (int i = 0; i < 600; i++)
                {
                    double f = new ZedGraph.XDate(System.DateTime.Now.AddSeconds(-(600 - i)));
                    this.list_Ua.Add(f, 0);
                    this.list_Ub.Add(f, 0);
                    this.list_Uc.Add(f, 0);
                    this.list_Uab.Add(f, 0);
                    this.list_Ubc.Add(f, 0);
                    this.list_Ia.Add(f, 0);
                    this.list_Ib.Add(f, 0);
                    this.list_Ic.Add(f, 0);
                    this.list_P.Add(f, 0);
                    this.list_Pa.Add(f, 0);
                    this.list_Pb.Add(f, 0);
                    this.list_Pc.Add(f, 0);
                    this.list_Q.Add(f, 0);
                    this.list_Qa.Add(f, 0);
                    this.list_Qb.Add(f, 0);
                    this.list_Qc.Add(f, 0);
                }
                // Mode 0 adds 14 curves (three phase voltages, three currents, plus total and
                // per-phase P and Q). Mode 1 adds 6: the two line voltages U1/U2, I1, I3, P and Q.
                // Mode 2 adds 4: V1, I1, P and Q. Any other value adds no curves, and curve fields
                // not assigned in the chosen case keep their previous value.
                switch (this.DinRail.ConnectionMode)
                {
                    case 0:
                        // Legend names such as V1, I1 and P1 are fixed strings, not read from the
                        // language file.
                        myCurve_Ua = zedGraphControl_CompositeCurve.GraphPane.AddCurve("V1", list_Ua, GlobalClass.color_Ua,
                            ZedGraph.SymbolType.Default);
                        myCurve_Ub = zedGraphControl_CompositeCurve.GraphPane.AddCurve("V2", list_Ub, GlobalClass.color_Ub,
                            ZedGraph.SymbolType.Default);
                        myCurve_Uc = zedGraphControl_CompositeCurve.GraphPane.AddCurve("V3", list_Uc, GlobalClass.color_Uc,
                            ZedGraph.SymbolType.Default);
                        myCurve_Ia = zedGraphControl_CompositeCurve.GraphPane.AddCurve("I1", list_Ia, GlobalClass.color_Ic,
                            ZedGraph.SymbolType.Default);
                        myCurve_Ib = zedGraphControl_CompositeCurve.GraphPane.AddCurve("I2", list_Ib, GlobalClass.color_Ib,
                            ZedGraph.SymbolType.Default);
                        myCurve_Ic = zedGraphControl_CompositeCurve.GraphPane.AddCurve("I3", list_Ic, GlobalClass.color_Ic,
                            ZedGraph.SymbolType.Default);
                        // Power curves take their color from BaseData.GetRandomColor, one call per
                        // curve, while voltage and current curves use the GlobalClass colors.
                        myCurve_P = zedGraphControl_CompositeCurve.GraphPane.AddCurve("P", list_P, BaseData.BaseData.GetRandomColor(),
                            ZedGraph.SymbolType.Default);
                        myCurve_Pa = zedGraphControl_CompositeCurve.GraphPane.AddCurve("P1", list_Pa, BaseData.BaseData.GetRandomColor(),
                            ZedGraph.SymbolType.Default);
                        myCurve_Pb = zedGraphControl_CompositeCurve.GraphPane.AddCurve("P2", list_Pb, BaseData.BaseData.GetRandomColor(),
                            ZedGraph.SymbolType.Default);
                        myCurve_Pc = zedGraphControl_CompositeCurve.GraphPane.AddCurve("P3", list_Pc, BaseData.BaseData.GetRandomColor(),
                            ZedGraph.SymbolType.Default);
                        myCurve_Q = zedGraphControl_CompositeCurve.GraphPane.AddCurve("Q", list_Q, BaseData.BaseData.GetRandomColor(),
                            ZedGraph.SymbolType.Default);
                        myCurve_Qa = zedGraphControl_CompositeCurve.GraphPane.AddCurve("Q1", list_Qa, BaseData.BaseData.GetRandomColor(),
                            ZedGraph.SymbolType.Default);
                        myCurve_Qb = zedGraphControl_CompositeCurve.GraphPane.AddCurve("Q2", list_Qb, BaseData.BaseData.GetRandomColor(),
                            ZedGraph.SymbolType.Default);
                        myCurve_Qc = zedGraphControl_CompositeCurve.GraphPane.AddCurve("Q3", list_Qc, BaseData.BaseData.GetRandomColor(),
                            ZedGraph.SymbolType.Default);
                        break;
                    case 1:
                        myCurve_Uab = zedGraphControl_CompositeCurve.GraphPane.AddCurve("U1", list_Uab, GlobalClass.color_Ua,
                            ZedGraph.SymbolType.Default);
                        myCurve_Ubc = zedGraphControl_CompositeCurve.GraphPane.AddCurve("U2", list_Ubc, GlobalClass.color_Uc,
                            ZedGraph.SymbolType.Default);
                        myCurve_Ia = zedGraphControl_CompositeCurve.GraphPane.AddCurve("I1", list_Ia, GlobalClass.color_Ic,
                            ZedGraph.SymbolType.Default);
                        myCurve_Ic = zedGraphControl_CompositeCurve.GraphPane.AddCurve("I3", list_Ic, GlobalClass.color_Ic,
                            ZedGraph.SymbolType.Default);
                        myCurve_P = zedGraphControl_CompositeCurve.GraphPane.AddCurve("P", list_P, BaseData.BaseData.GetRandomColor(),
                            ZedGraph.SymbolType.Default);
                        myCurve_Q = zedGraphControl_CompositeCurve.GraphPane.AddCurve("Q", list_Q, BaseData.BaseData.GetRandomColor(),
                            ZedGraph.SymbolType.Default);
                        break;
                    case 2:
                        myCurve_Ua = zedGraphControl_CompositeCurve.GraphPane.AddCurve("V1", list_Ua, GlobalClass.color_Ua,
                            ZedGraph.SymbolType.Default);
                        myCurve_Ia = zedGraphControl_CompositeCurve.GraphPane.AddCurve("I1", list_Ia, GlobalClass.color_Ic,
                            ZedGraph.SymbolType.Default);
                        myCurve_P = zedGraphControl_CompositeCurve.GraphPane.AddCurve("P", list_P, BaseData.BaseData.GetRandomColor(),
                            ZedGraph.SymbolType.Default);
                        myCurve_Q = zedGraphControl_CompositeCurve.GraphPane.AddCurve("Q", list_Q, BaseData.BaseData.GetRandomColor(),
                            ZedGraph.SymbolType.Default);
                        break;
                }
                // AxisChange runs after all curves are added, so the scales are computed from
                // their data; Refresh then repaints the control.
                zedGraphControl_CompositeCurve.AxisChange();
                zedGraphControl_CompositeCurve.Refresh();
            }
            catch (Exception error)
            {
                BaseData.BaseData.WriteLog(GlobalClass.blWriteLog, "FrmDinRailShow:SetCompositeCurve():" + error.ToString());
            }
        }

        /// <summary>
        /// Appends the wiring tag to strText in the window title and disables the check boxes of
        /// channels the mode does not measure. The enabled boxes match the curve sets that
        /// SetCompositeCurve adds for the same mode.
        /// </summary>
        private void GetConnectionMode()
        {
            try
            {
                switch (this.DinRail.ConnectionMode)
                {
                    // Mode 1 (3P3W) switches off the phase voltages, Ib, and per-phase P and Q,
                    // leaving Uab, Ubc, Ia, Ic, P and Q.
                    case 1:
                        this.Text = strText + " [3P3W]";
                        chk_Ua.Enabled = false;
                        chk_Ub.Enabled = false;
                        chk_Uc.Enabled = false;
                        chk_Ib.Enabled = false;
                        chk_Pa.Enabled = false;
                        chk_Pb.Enabled = false;
                        chk_Pc.Enabled = false;
                        chk_Qa.Enabled = false;
                        chk_Qb.Enabled = false;
                        chk_Qc.Enabled = false;
                        break;
                    // In mode 2 (1P2W), only Ua, Ia, P and Q stay enabled.
                    case 2:
                        this.Text = strText + " [1P2W]";
                        chk_Ub.Enabled = false;
                        chk_Uc.Enabled = false;
                        chk_Uab.Enabled = false;
                        chk_Ubc.Enabled = false;
                        chk_Ib.Enabled = false;
                        chk_Ic.Enabled = false;
                        chk_Pa.Enabled = false;
                        chk_Pb.Enabled = false;
                        chk_Pc.Enabled = false;
                        chk_Qa.Enabled = false;
                        chk_Qb.Enabled = false;
                        chk_Qc.Enabled = false;
                        break;
                    // Mode 0, and any value other than 1 or 2, is treated as 3P4W, where only the
                    // line voltages Uab and Ubc are switched off.
                    default:
                        this.Text = strText + " [3P4W]";
                        chk_Uab.Enabled = false;
                        chk_Ubc.Enabled = false;
                        break;
                }
            }
            catch (Exception error)
            {
                // On failure the error is logged under the tag GetSignalType, a localized message
                // is shown and the form closes. This path reads ini, which SetMultiLanguage
                // assigns.
                BaseData.BaseData.WriteLog(GlobalClass.blWriteLog, "FrmDinRailShow:GetSignalType():" + error.ToString());
                MessageBox.Show(ini.ReadValue("Message", "FailToObtainModelOfSignal"));
                this.Close();
            }
        }

        /// <summary>
        /// Runs until blClose1 becomes true, re-reading the selected tab on every pass, so
        /// switching tabs changes what is read from the next pass on. Because Thread.Sleep blocks
        /// the thread running it, that thread is held for the whole session. After the loop ends it
        /// waits 100 ms, sets blth_GetMeterValueStop to true and closes frmRuning, in that order.
        /// </summary>
        private void GetTorterixValue()			// 读数据
        {
            while (blClose1 == false)
            {
                try
                {
                    // Only the selected tab's data is requested. A tab name with no case here
                    // makes the pass do nothing but sleep.
                    switch (tc.SelectedTab.Name)			// 获取当前TabPage名称
                    {
                        case "tp_Measuring":
                            GetFirstValue();
                            break;
                        case "tp_ExtremumLog":
                            GetMaxMin();
                            break;
                        case "tp_Demand":
                            GetDemand();
                            break;
                        case "tp_EE":
                            // On the energy tab the inner tab decides: the three listed sub-tabs
                            // share one reader, GetEnergyPower, and any other sub-tab reads
                            // nothing.
                            switch (tc_EE.SelectedTab.Name)
                            {
                                case "tp_EPQ":
                                case "tp_Quadrant":
                                case "tp_ME":
                                    GetEnergyPower();
                                    break;
                            }
                            break;
                        case "tp_PowerQuality":
                            // Power quality is read only in modes 0 and 1; in mode 2 this tab
                            // triggers no read.
                            switch (this.DinRail.ConnectionMode)
                            {
                                case 0:
                                case 1:
                                    GetSecondValue();
                                    break;
                            }
                            break;
                        case "tp_RealTimeWave":
                            // The waveform tab uses the same reader for every mode; GetSecondValue
                            // chooses between the 3P and 1P calls itself.
                            GetSecondValue();
                            break;
                        case "tp_MeterRecordLog":
                            GetMeterRecord();
                            break;
                    }
                }
                catch (Exception error)
                {
                    // An exception that escapes a reader, or one from reading the selected tab, is
                    // logged here, and the loop goes on to the next pass.
                    BaseData.BaseData.WriteLog(GlobalClass.blWriteLog, "FrmDinRailShow:GetTorterixValue():" + error.ToString());
                }
                finally
                {
                    // Sleeping in finally means the one-second wait follows every pass, whether
                    // the read succeeded, threw, or the tab had no reader, so the period is one
                    // second plus the read time.
                    Thread.Sleep(1000);
                }
            }
            Thread.Sleep(100);
            blth_GetMeterValueStop = true;
            frmRuning.Close();
        }

        /// <summary>
        /// Measurement-tab reader. In modes 0 and 1 it makes two MeterRW calls per pass, first the
        /// three-phase first values and then the three-phase demand values, and both share one
        /// strError. Mode 2 makes only the single-phase first-value call, and any other mode makes
        /// none.
        /// </summary>
        private void GetFirstValue()			// 测量
        {
            try
            {
                // strError is passed by ref to each call. The empty if-blocks mean a false return
                // does not change the flow; only thrown exceptions reach the log.
                string strError = "";
                switch (this.DinRail.ConnectionMode)
                {
                    case 0:
                    case 1:
                        // Every MeterRW call gets the same argument list: the network endpoint,
                        // the serial port settings and the write/read timeouts from GlobalClass1,
                        // followed by strDeviceAddress and this.DinRail.
                        if (!MeterRW.DinRail.GetFirstValue_3P(GlobalClass1.strIP,GlobalClass1.iPort
                            ,GlobalClass1.strPortName, GlobalClass1.iBaudRate,GlobalClass1.iDataBits
                            ,GlobalClass1.strParity,GlobalClass1.strStopBits, GlobalClass1.iWriteTimeOut,GlobalClass1.iReadTimeOut
                            , strDeviceAddress, this.DinRail, ref strError))
                        { }
                        if (!MeterRW.DinRail.GetDemandValue_3P(GlobalClass1.strIP, GlobalClass1.iPort,
                            GlobalClass1.strPortName, GlobalClass1.iBaudRate, GlobalClass1.iDataBits
                            , GlobalClass1.strParity, GlobalClass1.strStopBits, GlobalClass1.iWriteTimeOut, GlobalClass1.iReadTimeOut
                            , strDeviceAddress, this.DinRail, ref strError) )
                        { }
                        break;
                    case 2:
                        if (!MeterRW.DinRail.GetFirstValue_1P(GlobalClass1.strIP, GlobalClass1.iPort,
                            GlobalClass1.strPortName, GlobalClass1.iBaudRate, GlobalClass1.iDataBits
                            , GlobalClass1.strParity, GlobalClass1.strStopBits, GlobalClass1.iWriteTimeOut, GlobalClass1.iReadTimeOut
                            , strDeviceAddress, this.DinRail, ref strError))
                        { }

                        break;
                }
            }
            catch (Exception error)
            {
                BaseData.BaseData.WriteLog(GlobalClass.blWriteLog, "FrmDinRailShow:GetTorterixFirstValue():" + error.ToString());
            }

        }

        /// <summary>
        /// Reader for the power-quality and waveform tabs. It uses the three-phase second-value
        /// call for modes 0 and 1 and the single-phase one for mode 2, with no call for other
        /// values. Exceptions are logged under the tag GetTorterixFirstValue.
        /// </summary>
        private void GetSecondValue()			// 质量
        {
            try
            {
                string strError = "";
                switch (this.DinRail.ConnectionMode)
                {
                    case 0:
                    case 1:
                        if (!MeterRW.DinRail.GetSecondValue_3P(GlobalClass1.strIP, GlobalClass1.iPort,
                            GlobalClass1.strPortName, GlobalClass1.iBaudRate, GlobalClass1.iDataBits
                            , GlobalClass1.strParity, GlobalClass1.strStopBits, GlobalClass1.iWriteTimeOut, GlobalClass1.iReadTimeOut
                            , strDeviceAddress, this.DinRail, ref strError))
                        { }
                        break;
                    case 2:
                        if (!MeterRW.DinRail.GetSecondValue_1P(GlobalClass1.strIP, GlobalClass1.iPort,
                            GlobalClass1.strPortName, GlobalClass1.iBaudRate, GlobalClass1.iDataBits
                            , GlobalClass1.strParity, GlobalClass1.strStopBits, GlobalClass1.iWriteTimeOut, GlobalClass1.iReadTimeOut
                            , strDeviceAddress, this.DinRail, ref strError))
                        { }
                        break;
                }
            }
            catch (Exception error)
            {
                BaseData.BaseData.WriteLog(GlobalClass.blWriteLog, "FrmDinRailShow:GetTorterixFirstValue():" + error.ToString());
            }
        }

        /// <summary>
        /// Extremum-tab reader. It sends the same demand-value request as GetDemand: three-phase
        /// for modes 0 and 1, single-phase for mode 2.
        /// </summary>
        private void GetMaxMin()			// 极值
        {
            string strError = "";
            try
            {
                switch (this.DinRail.ConnectionMode)
                {
                    case 0:
                    case 1:
                        if (!MeterRW.DinRail.GetDemandValue_3P(GlobalClass1.strIP, GlobalClass1.iPort,
                            GlobalClass1.strPortName, GlobalClass1.iBaudRate, GlobalClass1.iDataBits
                            , GlobalClass1.strParity, GlobalClass1.strStopBits, GlobalClass1.iWriteTimeOut, GlobalClass1.iReadTimeOut
                            , strDeviceAddress, this.DinRail, ref strError))
                        { }
                        break;
                    case 2:
                        if (!MeterRW.DinRail.GetDemandValue_1P(GlobalClass1.strIP, GlobalClass1.iPort,
                            GlobalClass1.strPortName, GlobalClass1.iBaudRate, GlobalClass1.iDataBits
                            , GlobalClass1.strParity, GlobalClass1.strStopBits, GlobalClass1.iWriteTimeOut, GlobalClass1.iReadTimeOut
                            , strDeviceAddress, this.DinRail, ref strError))
                        { }
                        break;
                }
            }
            catch (Exception error)
            {
                BaseData.BaseData.WriteLog(GlobalClass.blWriteLog, "FrmDinRailShow:GetMaxMin():" + error.ToString());
            }
        }


        /// <summary>
        /// Demand-tab reader: one demand-value call per pass, chosen by mode as in GetMaxMin; other
        /// mode values make no request.
        /// </summary>
        private void GetDemand()				// 需量
        {
            string strError = "";
            try
            {
                switch (this.DinRail.ConnectionMode)
                {
                    case 0:
                    case 1:
                        if (!MeterRW.DinRail.GetDemandValue_3P(GlobalClass1.strIP, GlobalClass1.iPort,
                            GlobalClass1.strPortName, GlobalClass1.iBaudRate, GlobalClass1.iDataBits
                            , GlobalClass1.strParity, GlobalClass1.strStopBits, GlobalClass1.iWriteTimeOut, GlobalClass1.iReadTimeOut
                            , strDeviceAddress, this.DinRail, ref strError))
                        { }
                        break;
                    case 2:
                        if (!MeterRW.DinRail.GetDemandValue_1P(GlobalClass1.strIP, GlobalClass1.iPort,
                            GlobalClass1.strPortName, GlobalClass1.iBaudRate, GlobalClass1.iDataBits
                            , GlobalClass1.strParity, GlobalClass1.strStopBits, GlobalClass1.iWriteTimeOut, GlobalClass1.iReadTimeOut
                            , strDeviceAddress, this.DinRail, ref strError))
                        { }
                        break;
                }
            }
            catch (Exception error)
            {
                BaseData.BaseData.WriteLog(GlobalClass.blWriteLog, "FrmDinRailShow:GetDemand():" + error.ToString());
            }
        }

        /// <summary>
        /// Reader for the three energy sub-tabs. It makes a single GetEnergyPower call with no mode
        /// switch, so the same request goes out for three-phase and single-phase meters.
        /// </summary>
        private void GetEnergyPower()			// 电能和容量
        {
            string strError = "";
            try
            {
                if (!MeterRW.DinRail.GetEnergyPower(GlobalClass1.strIP, GlobalClass1.iPort,
                    GlobalClass1.strPortName, GlobalClass1.iBaudRate, GlobalClass1.iDataBits
                    , GlobalClass1.strParity, GlobalClass1.strStopBits, GlobalClass1.iWriteTimeOut, GlobalClass1.iReadTimeOut
                    , strDeviceAddress, this.DinRail, ref strError))
                { }
            }
            catch (Exception error)
            {
                BaseData.BaseData.WriteLog(GlobalClass.blWriteLog, "FrmDinRailShow:GetEnergyPower1():" + error.ToString());
            }
        }

        /// <summary>
        /// Makes the same calls as GetSecondValue, GetSecondValue_3P for modes 0 and 1 and
        /// GetSecondValue_1P for mode 2, and logs failures under the tag GetPowerQuality1.
        /// </summary>
        private void GetPowerQuality()			// 质量
        {
            string strError = "";
            try
            {
                switch (this.DinRail.ConnectionMode)
                {
                    case 0:
                    case 1:
                        if (!MeterRW.DinRail.GetSecondValue_3P(GlobalClass1.strIP, GlobalClass1.iPort,
                            GlobalClass1.strPortName, GlobalClass1.iBaudRate, GlobalClass1.iDataBits
                            , GlobalClass1.strParity, GlobalClass1.strStopBits, GlobalClass1.iWriteTimeOut, GlobalClass1.iReadTimeOut
                            , strDeviceAddress, this.DinRail, ref strError))
                        { }
                        break;
                    case 2:
                        if (!MeterRW.DinRail.GetSecondValue_1P(GlobalClass1.strIP, GlobalClass1.iPort,
                            GlobalClass1.strPortName, GlobalClass1.iBaudRate, GlobalClass1.iDataBits
                            , GlobalClass1.strParity, GlobalClass1.strStopBits, GlobalClass1.iWriteTimeOut, GlobalClass1.iReadTimeOut
                            , strDeviceAddress, this.DinRail, ref strError))
                        { }
                        break;
                }
            }
            catch (Exception error)
            {
                BaseData.BaseData.WriteLog(GlobalClass.blWriteLog, "FrmDinRailShow:GetPowerQuality1():" + error.ToString());
            }
        }

        /// <summary>
        /// There is no try/catch here, unlike the other readers, so an exception reaches the catch
        /// in GetTorterixValue and is logged there with that method's name.
        /// </summary>
        private void GetMeterRecord()			// 记录
        {
            string strError = "";
            // Event-record reader: GetEventRecord_3P for modes 0 and 1, GetEventRecord_1P for mode
            // 2, and nothing for other values.
            switch (this.DinRail.ConnectionMode)
            {
                case 0:
                case 1:
                    if (!MeterRW.DinRail.GetEventRecord_3P(GlobalClass1.strIP, GlobalClass1.iPort,
                        GlobalClass1.strPortName, GlobalClass1.iBaudRate, GlobalClass1.iDataBits
                        , GlobalClass1.strParity, GlobalClass1.strStopBits, GlobalClass1.iWriteTimeOut, GlobalClass1.iReadTimeOut
                        , strDeviceAddress, this.DinRail, ref strError))
                    { }
                    break;
                case 2:
                    if (!MeterRW.DinRail.GetEventRecord_1P(GlobalClass1.strIP, GlobalClass1.iPort,
                        GlobalClass1.strPortName, GlobalClass1.iBaudRate, GlobalClass1.iDataBits
                        , GlobalClass1.strParity, GlobalClass1.strStopBits, GlobalClass1.iWriteTimeOut, GlobalClass1.iReadTimeOut
                        , strDeviceAddress, this.DinRail, ref strError))
                    { }
                    break;
            }
        }

    }
}
