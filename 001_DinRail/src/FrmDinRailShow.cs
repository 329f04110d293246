/*
 * Shows live readings from one DIN-rail meter in a tabbed window of grids and curves. Both
 * constructors set the thread's UI culture, store the meter type in DinRail and build the
 * controls. InitializeComponent2 normalises the type string, derives the connection mode and PT/CT
 * values from it, and lays out the measuring grid and the set of visible tabs to match. On load,
 * the form either enables timer_Refresh for external gathering or starts a background reader
 * thread. The UI thread and that reader share blth_GetMeterValueStop, and closing waits on it
 * before aborting the thread and disposing the form.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;
using BaseData;
using MeterRW;
using MeterDataStructure;


namespace DinRail
{
    public partial class FrmDinRailShow : Form
    {
        /// <summary>
        /// Holds the meter type and connection mode. Each constructor sets MeterType before
        /// InitializeComponent2 runs, because that method switches on the type.
        /// </summary>
        private ClsDinRail DinRail = new ClsDinRail();

        /// <summary>
        /// Set only by the second constructor; the first one leaves it null.
        /// </summary>
        private string strDeviceAddress;
        private string strNormal;
        private string strError;
        private FrmRuning frmRuning;
        private Language.Ini ini;
        /// <summary>
        /// Reader thread created in FrmDinRailShow_Load only when blExteriorGather is false.
        /// Otherwise it stays null, which the closing handler checks for.
        /// </summary>
        private Thread th_GetDinRailValue;
        private string strConnectionMode;
        /// <summary>
        /// Chooses between timer refresh (true) and the background thread (false). Only the second
        /// constructor assigns it, so the first constructor always leads to the thread branch.
        /// </summary>
        bool blExteriorGather;
        /// <summary>
        /// True while no reader thread is running. It starts as true so that closing does not wait
        /// in timer mode. Load clears it just before starting the thread, and FormClosing polls
        /// until it is true again.
        /// </summary>
        bool blth_GetMeterValueStop = true;
        /// <summary>
        /// Raised at the very start of closing, before the modal dialog and the wait on
        /// blth_GetMeterValueStop.
        /// </summary>
        bool blClose1 = false;

        float fPWPowerDan, fPWPower;
        float fPW_U;
        float fPW_I;
        float fPWPowerDanCurve;
        float fPWPowerCurve;

        string strHuaCha;
        string strGuDing;
        string strTongBu;
        string strHuaChaTime;
        string strJiSuanZhouQi;
        string strEp;
        string strEq;
        string strEpAll;
        string strEqAll;
        string strEp_A;
        string strEp_B;
        string strEp_C;
        string strEq_A;
        string strEq_B;
        string strEq_C;
        string strText="";

        /// <summary>
        /// Defaults that InitializeComponent2 overwrites for the listed DSS/DDS/DTS types; any
        /// other type keeps 1 and 1.
        /// </summary>
        float PT = 1;
        float CT = 1;
        float PTCT = 1;
        System.Data.DataTable dt_HarmonicWave = new System.Data.DataTable();

        #region 电压、电流、功率曲线
        /// <summary>
        /// One curve per voltage, current and power quantity, named to match the list_ point lists
        /// declared below.
        /// </summary>
        ZedGraph.LineItem myCurve_Ua;
        ZedGraph.LineItem myCurve_Ub;
        ZedGraph.LineItem myCurve_Uc;
        ZedGraph.LineItem myCurve_Ulnavg;
        ZedGraph.LineItem myCurve_Uab;
        ZedGraph.LineItem myCurve_Ubc;
        ZedGraph.LineItem myCurve_Ullavg;
        ZedGraph.LineItem myCurve_Ia;
        ZedGraph.LineItem myCurve_Ib;
        ZedGraph.LineItem myCurve_Ic;
        ZedGraph.LineItem myCurve_Iavg;

        ZedGraph.LineItem myCurve_P;
        ZedGraph.LineItem myCurve_Pa;
        ZedGraph.LineItem myCurve_Pb;
        ZedGraph.LineItem myCurve_Pc;
        ZedGraph.LineItem myCurve_Q;
        ZedGraph.LineItem myCurve_Qa;
        ZedGraph.LineItem myCurve_Qb;
        ZedGraph.LineItem myCurve_Qc;
        ZedGraph.LineItem myCurve_S;
        ZedGraph.LineItem myCurve_Sa;
        ZedGraph.LineItem myCurve_Sb;
        ZedGraph.LineItem myCurve_Sc;
       

        /// <summary>
        /// Point lists named per quantity, using the same suffixes as the curve fields above.
        /// </summary>
        ZedGraph.PointPairList list_Ua = new ZedGraph.PointPairList();
        ZedGraph.PointPairList list_Ub = new ZedGraph.PointPairList();
        ZedGraph.PointPairList list_Uc = new ZedGraph.PointPairList();
        ZedGraph.PointPairList list_Ulnavg = new ZedGraph.PointPairList();
        ZedGraph.PointPairList list_Uab = new ZedGraph.PointPairList();
        ZedGraph.PointPairList list_Ubc = new ZedGraph.PointPairList();
        ZedGraph.PointPairList list_Ullavg = new ZedGraph.PointPairList();
        ZedGraph.PointPairList list_Ia = new ZedGraph.PointPairList();
        ZedGraph.PointPairList list_Ib = new ZedGraph.PointPairList();
        ZedGraph.PointPairList list_Ic = new ZedGraph.PointPairList();
        ZedGraph.PointPairList list_Iavg = new ZedGraph.PointPairList();

        ZedGraph.PointPairList list_P = new ZedGraph.PointPairList();
        ZedGraph.PointPairList list_Pa = new ZedGraph.PointPairList();
        ZedGraph.PointPairList list_Pb = new ZedGraph.PointPairList();
        ZedGraph.PointPairList list_Pc = new ZedGraph.PointPairList();
        ZedGraph.PointPairList list_Q = new ZedGraph.PointPairList();
        ZedGraph.PointPairList list_Qa = new ZedGraph.PointPairList();
        ZedGraph.PointPairList list_Qb = new ZedGraph.PointPairList();
        ZedGraph.PointPairList list_Qc = new ZedGraph.PointPairList();
        ZedGraph.PointPairList list_S = new ZedGraph.PointPairList();
        ZedGraph.PointPairList list_Sa = new ZedGraph.PointPairList();
        ZedGraph.PointPairList list_Sb = new ZedGraph.PointPairList();
        ZedGraph.PointPairList list_Sc = new ZedGraph.PointPairList();

        /// <summary>
        /// Separate per-phase point lists for voltage and current, kept apart from the curve lists
        /// above.
        /// </summary>
        ZedGraph.PointPairList list_WaveLog_Ua = new ZedGraph.PointPairList();
        ZedGraph.PointPairList list_WaveLog_Ub = new ZedGraph.PointPairList();
        ZedGraph.PointPairList list_WaveLog_Uc = new ZedGraph.PointPairList();
        ZedGraph.PointPairList list_WaveLog_Ia = new ZedGraph.PointPairList();
        ZedGraph.PointPairList list_WaveLog_Ib = new ZedGraph.PointPairList();
        ZedGraph.PointPairList list_WaveLog_Ic = new ZedGraph.PointPairList();
        #endregion

        /// <summary>
        /// Control fields used by InitializeComponent2. InitializeComponent must already have
        /// created them, which is why each constructor calls it first.
        /// </summary>
        private System.Windows.Forms.TabControl tc;
        private System.Windows.Forms.TabPage tp_Measuring;
        private System.Windows.Forms.TabPage tp_ExtremumLog;
        private System.Windows.Forms.TabPage tp_Demand;
        private System.Windows.Forms.TabPage tp_EE;
        private System.Windows.Forms.TabPage tp_PowerQuality;
        private System.Windows.Forms.TabPage tp_RealTimeWave;
        private System.Windows.Forms.TabControl tc_EE;
        private System.Windows.Forms.TabPage tp_EPQ;
        private System.Windows.Forms.TabPage tp_Quadrant;
        private System.Windows.Forms.TabPage tp_ME;
        /// <summary>
        /// Measuring grid whose row count, hidden address column, type column and label column are
        /// all set by InitializeComponent2 for the connection mode.
        /// </summary>
        private FarPoint.Win.Spread.FpSpread fpMeasuring;
        private FarPoint.Win.Spread.SheetView fpMeasuring_Sheet1;
        private System.Windows.Forms.CheckBox chk_Qb;
        private System.Windows.Forms.CheckBox chk_Pb;
        private System.Windows.Forms.CheckBox chk_Ic;
        private System.Windows.Forms.CheckBox chk_Qc;
        private System.Windows.Forms.CheckBox chk_Pc;
        private System.Windows.Forms.CheckBox chk_Uc;
        private System.Windows.Forms.CheckBox chk_Qa;
        private System.Windows.Forms.CheckBox chk_Pa;
        private System.Windows.Forms.CheckBox chk_Ib;
        private System.Windows.Forms.CheckBox chk_Ubc;
        private System.Windows.Forms.CheckBox chk_Ub;
        private System.Windows.Forms.CheckBox chk_Q;
        private System.Windows.Forms.CheckBox chk_P;
        private System.Windows.Forms.CheckBox chk_Ia;
        private System.Windows.Forms.CheckBox chk_Uab;
        private System.Windows.Forms.CheckBox chk_Ua;
        /// <summary>
        /// Enabled in Load only for external gathering, and disabled first thing in FormClosing.
        /// </summary>
        private System.Windows.Forms.Timer timer_Refresh;
        private FarPoint.Win.Spread.FpSpread fpDemand;
        private FarPoint.Win.Spread.SheetView fpDemand_Sheet1;
        private FarPoint.Win.Spread.FpSpread fpExtremum;
        private FarPoint.Win.Spread.SheetView fpExtremum_Sheet1;
        private FarPoint.Win.Spread.FpSpread fpME;
        private FarPoint.Win.Spread.SheetView fpME_Sheet1;
        private FarPoint.Win.Spread.FpSpread fpEPQ;
        private FarPoint.Win.Spread.SheetView fpEPQ_Sheet1;
        private FarPoint.Win.Spread.FpSpread fpQuadrant;
        private FarPoint.Win.Spread.SheetView fpQuadrant_Sheet1;
        private FarPoint.Win.Spread.FpSpread fpHWD2;
        private FarPoint.Win.Spread.SheetView fpHWD2_Sheet1;
        private ZedGraph.ZedGraphControl zedGraphControl_CompositeCurve;
        private System.Windows.Forms.TabPage tp_MeterRecordLog;
        private FarPoint.Win.Spread.FpSpread fp_EventLog;
        private FarPoint.Win.Spread.SheetView fpEventLog_Sheet1;

        #region 初始化窗体显示，读取电表数据；
        /// <summary>
        /// Constructor used without a device address. A language of "zh-cn" in any letter case
        /// keeps the configured culture for the UI; every other value falls back to en-US. The
        /// culture is set before InitializeComponent so that any culture-dependent resources it
        /// loads use it.
        /// </summary>
        public FrmDinRailShow(string strMeterType)
        {
            switch (GlobalClass.strLanguage.ToLower())
            {
                case "zh-cn":
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(GlobalClass.strLanguage);
                    break;
                default:
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
                    break;
            }

            // Must come before InitializeComponent2, which reads MeterType to pick the connection
            // mode and the grid layout.
            DinRail.MeterType = strMeterType;
            InitializeComponent();
            InitializeComponent2();
            SetMultiLanguage();
        }
        /// <summary>
        /// Same setup as the first constructor, but also stores the device address and the
        /// gathering mode and sets the window title from the meter type.
        /// </summary>
        public FrmDinRailShow(bool ExteriorGather, string strDeviceAddress,string strMeterType)
        {
            switch (GlobalClass.strLanguage.ToLower())
            {
                case "zh-cn":
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(GlobalClass.strLanguage);
                    break;
                default:
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
                    break;
            }
            
            DinRail.MeterType = strMeterType;
            InitializeComponent();
            InitializeComponent2();
            // Assigned after InitializeComponent2, so the grid layout cannot depend on the
            // address.
            this.strDeviceAddress = strDeviceAddress;
            SetMultiLanguage();

            blExteriorGather = ExteriorGather;
            // Applies the same normalisation the switches use. For example, "DTS 1946TS" loses its
            // space to become "DTS1946TS", then "46TS" becomes "46", giving "DTS1946". strText
            // keeps a copy of that title.
            this.Text = DinRail.MeterType.Replace(" ", "").Replace("46TS", "46");
            strText = this.Text;
        }
        /// <summary>
        /// Works in a fixed order: it derives ConnectionMode and PT/CT from the normalised type,
        /// then configures the grids and tabs. Any exception is shown in a message box instead of
        /// propagating, so the constructor still completes with a partly configured form.
        /// </summary>
        private void InitializeComponent2()
        {
            try
            {
                int i;
                // Mode 0 covers the DSS and DTS families, including their F and D variants. Mode 1
                // covers DDS and DDSF. Any other string, including misspelt or unlisted types,
                // falls into mode 2.
                switch (DinRail.MeterType.Replace(" ", "").Replace("46TS", "46"))
                {                      
                    case "DSS1946":
                    case "DSSF1946":
                    case "DSSD1946":
                    case "DTS1946":
                    case "DTSF1946":
                    case "DTSD1946":
                        DinRail.ConnectionMode = 0; 
                        break;
                    case "DDS1946":
                    case "DDSF1946":
                        DinRail.ConnectionMode = 1; 
                        break;
                    default:
                        DinRail.ConnectionMode = 2; 
                        break;
                }

                // DSS and DDS variants get PT 1 and CT 5, and DTS variants get PT 3 and CT 2.5.
                // There is no default branch, so other types keep the field values.
                switch (DinRail.MeterType.Replace(" ", "").Replace("46TS", "46"))
                {
                    case "DSS1946":
                    case "DSSF1946":
                    case "DSSD1946":              
                    case "DDS1946":
                    case "DDSF1946":
                        PT = 1;
                        CT = 5;
                        break;
                    case "DTS1946":
                    case "DTSF1946":
                    case "DTSD1946":
                        PT = 3;
                        CT = 2.5f;
                        break;
                }

                #region 初始化界面
                // The Contains check lets this run even when the tab is already absent.
                if (tc.Controls.Contains(tp_RealTimeWave))
                    tc.Controls.Remove(tp_RealTimeWave);
                //实时数据FarPoint界面初始化
                for (i = 0; i < fpMeasuring_Sheet1.RowCount; i++)//设置单元格属性
                {
                    // Only the rows and columns that exist now are affected; rows added when
                    // Rows.Count changes below are not touched by this loop.
                    fpMeasuring_Sheet1.Rows[i].Locked = true;
                    fpMeasuring_Sheet1.Rows[i].Resizable = false;
                }
                for (i = 0; i < fpMeasuring_Sheet1.ColumnCount; i++)//设置单元格属性
                {
                    fpMeasuring_Sheet1.Columns[i].Locked = true;
                    fpMeasuring_Sheet1.Columns[i].Resizable = false;
                }
                // Column 0 holds the register addresses written below, so they are filled in but
                // hidden from view.
                FPSpread.HiddenColumn(fpMeasuring_Sheet1, 0);

                // Sets the grid layout per connection mode: column 0 holds addresses, column 1 the
                // data type and column 2 the label.
                switch (DinRail.ConnectionMode)
                {                    
                    case 0:
                        // Uses 36 rows: 30 float rows, each spanning a pair of registers, followed
                        // by 6 int rows.
                        fpMeasuring_Sheet1.Rows.Count = 36;
                        for (i = 0; i < 30; i++)//设置单元格属性
                        {
                            // Row i shows registers 2i and 2i+1. For example, i = 13 gives
                            // "0x1A-0x1B" and i = 29 gives "0x3A-0x3B".
                            fpMeasuring_Sheet1.Cells[i, 0].Value = "0x" + (i * 2).ToString("X2") + "-0x" + (i * 2 + 1).ToString("X2");
                        }
                        for (i = 0; i < 6; i++)//设置单元格属性
                        {
                            // The six int rows get consecutive single addresses formatted as four
                            // hex digits. For example, i = 0 gives 1557 as "0x0615".
                            fpMeasuring_Sheet1.Cells[30 + i, 0].Value = "0x" + (1557 + i).ToString("X4");
                        }
                        for (i = 0; i < 30; i++)//设置单元格属性
                        {
                            fpMeasuring_Sheet1.Cells[i, 1].Value = "float";
                        }
                        for (i = 0; i < 6; i++)//设置单元格属性
                        {
                            fpMeasuring_Sheet1.Cells[30 + i, 1].Value = "int";
                        }

                        // Sets the labels in grid order: V1 to V3, then U1 to U3, the phase
                        // currents, then P, Q and S for each phase followed by the total, then PF,
                        // F, four energy counters and six averages.
                        fpMeasuring_Sheet1.Cells[0, 2].Value = "V1";
                        fpMeasuring_Sheet1.Cells[1, 2].Value = "V2";
                        fpMeasuring_Sheet1.Cells[2, 2].Value = "V3";

                        fpMeasuring_Sheet1.Cells[3, 2].Value = "U1";
                        fpMeasuring_Sheet1.Cells[4, 2].Value = "U2";
                        fpMeasuring_Sheet1.Cells[5, 2].Value = "U3";

                        fpMeasuring_Sheet1.Cells[6, 2].Value = "I1";
                        fpMeasuring_Sheet1.Cells[7, 2].Value = "I2";
                        fpMeasuring_Sheet1.Cells[8, 2].Value = "I3";

                        fpMeasuring_Sheet1.Cells[9, 2].Value = "P1";
                        fpMeasuring_Sheet1.Cells[10, 2].Value = "P2";
                        fpMeasuring_Sheet1.Cells[11, 2].Value = "P3";
                        fpMeasuring_Sheet1.Cells[12, 2].Value = "P";

                        fpMeasuring_Sheet1.Cells[13, 2].Value = "Q1";
                        fpMeasuring_Sheet1.Cells[14, 2].Value = "Q2";
                        fpMeasuring_Sheet1.Cells[15, 2].Value = "Q3";
                        fpMeasuring_Sheet1.Cells[16, 2].Value = "Q";

                        fpMeasuring_Sheet1.Cells[17, 2].Value = "S1";
                        fpMeasuring_Sheet1.Cells[18, 2].Value = "S2";
                        fpMeasuring_Sheet1.Cells[19, 2].Value = "S3";
                        fpMeasuring_Sheet1.Cells[20, 2].Value = "S";

                        fpMeasuring_Sheet1.Cells[21, 2].Value = "PF1";
                        fpMeasuring_Sheet1.Cells[22, 2].Value = "PF2";
                        fpMeasuring_Sheet1.Cells[23, 2].Value = "PF3";
                        fpMeasuring_Sheet1.Cells[24, 2].Value = "PF";

                        fpMeasuring_Sheet1.Cells[25, 2].Value = "F";

                        fpMeasuring_Sheet1.Cells[26, 2].Value = "kWh Import";
                        fpMeasuring_Sheet1.Cells[27, 2].Value = "kWh Export";
                        fpMeasuring_Sheet1.Cells[28, 2].Value = "kvarh Import";
                        fpMeasuring_Sheet1.Cells[29, 2].Value = "kvarh Export";

                        fpMeasuring_Sheet1.Cells[30, 2].Value = "V_Avg";
                        fpMeasuring_Sheet1.Cells[31, 2].Value = "U_Avg";
                        fpMeasuring_Sheet1.Cells[32, 2].Value = "I_Avg";
                        fpMeasuring_Sheet1.Cells[33, 2].Value = "P_Avg";
                        fpMeasuring_Sheet1.Cells[34, 2].Value = "Q_Avg";
                        fpMeasuring_Sheet1.Cells[35, 2].Value = "S_Avg";
                        break;
                    // Keeps the 36-row layout of mode 0. Rows 0 to 2 are blanked. Rows 9 to 11, 13
                    // to 15 and 17 to 19 receive an address but no label, because only the total
                    // P, Q and S rows (12, 16, 20) are labelled.
                    case 1:
                        fpMeasuring_Sheet1.Rows.Count = 36;
                        // Empty strings overwrite any text already in these cells, so the first
                        // three rows show nothing.
                        fpMeasuring_Sheet1.Cells[0, 0].Value = ""; 
                        fpMeasuring_Sheet1.Cells[1, 0].Value = ""; 
                        fpMeasuring_Sheet1.Cells[2, 0].Value = ""; 
                        for (i = 3; i < 30; i++)//设置单元格属性
                        {
                            fpMeasuring_Sheet1.Cells[i, 0].Value = "0x" + (i * 2).ToString("X2") + "-0x" + (i * 2 + 1).ToString("X2");
                        }
                        for (i = 0; i < 6; i++)//设置单元格属性
                        {
                            fpMeasuring_Sheet1.Cells[30 + i, 0].Value = "0x" + (1557 + i).ToString("X4");
                        }

                        // Column 1 is written only for rows 0 to 8, 12, 16, 20 and 30 to 35; the
                        // other rows keep whatever the sheet already held.
                        fpMeasuring_Sheet1.Cells[0, 1].Value =""; 
                        fpMeasuring_Sheet1.Cells[1, 1].Value =""; 
                        fpMeasuring_Sheet1.Cells[2, 1].Value =""; 
                        for (i = 3; i < 9; i++)//设置单元格属性
                        {
                            fpMeasuring_Sheet1.Cells[i, 1].Value = "float";
                        }
                        fpMeasuring_Sheet1.Cells[12, 1].Value = "float"; 
                        fpMeasuring_Sheet1.Cells[16, 1].Value = "float"; 
                        fpMeasuring_Sheet1.Cells[20, 1].Value = "float"; 

                        for (i = 0; i < 6; i++)//设置单元格属性
                        {
                            fpMeasuring_Sheet1.Cells[30 + i, 1].Value = "int";
                        }

                        fpMeasuring_Sheet1.Cells[0, 2].Value = "";
                        fpMeasuring_Sheet1.Cells[1, 2].Value = "";
                        fpMeasuring_Sheet1.Cells[2, 2].Value = "";

                        fpMeasuring_Sheet1.Cells[3, 2].Value = "U1";
                        fpMeasuring_Sheet1.Cells[4, 2].Value = "U2";
                        fpMeasuring_Sheet1.Cells[5, 2].Value = "U3";

                        fpMeasuring_Sheet1.Cells[6, 2].Value = "I1";
                        fpMeasuring_Sheet1.Cells[7, 2].Value = "I2";
                        fpMeasuring_Sheet1.Cells[8, 2].Value = "I3";

                        fpMeasuring_Sheet1.Cells[12, 2].Value = "P";
                        fpMeasuring_Sheet1.Cells[16, 2].Value = "Q";
                        fpMeasuring_Sheet1.Cells[20, 2].Value = "S";

                        fpMeasuring_Sheet1.Cells[21, 2].Value = "PF1";
                        fpMeasuring_Sheet1.Cells[22, 2].Value = "PF2";
                        fpMeasuring_Sheet1.Cells[23, 2].Value = "PF3";
                        fpMeasuring_Sheet1.Cells[24, 2].Value = "PF";

                        fpMeasuring_Sheet1.Cells[25, 2].Value = "F";
                        
                        fpMeasuring_Sheet1.Cells[26, 2].Value = "kWh Import";
                        fpMeasuring_Sheet1.Cells[27, 2].Value = "kWh Export";
                        fpMeasuring_Sheet1.Cells[28, 2].Value = "kvarh Import";
                        fpMeasuring_Sheet1.Cells[29, 2].Value = "kvarh Export";

                        fpMeasuring_Sheet1.Cells[30, 2].Value = "V_Avg";
                        fpMeasuring_Sheet1.Cells[31, 2].Value = "U_Avg";
                        fpMeasuring_Sheet1.Cells[32, 2].Value = "I_Avg";
                        fpMeasuring_Sheet1.Cells[33, 2].Value = "P_Avg";
                        fpMeasuring_Sheet1.Cells[34, 2].Value = "Q_Avg";
                        fpMeasuring_Sheet1.Cells[35, 2].Value = "S_Avg";
                        break;
                    case 2:
                        // Uses 11 float rows with consecutive register pairs, running from
                        // "0x00-0x01" at i = 0 to "0x14-0x15" at i = 10.
                        fpMeasuring_Sheet1.Rows.Count = 11;
                        for (i = 0; i < 11; i++)//设置单元格属性
                        {
                            fpMeasuring_Sheet1.Cells[i, 0].Value = "0x" + (i * 2).ToString("X2") + "-0x" + (i * 2 + 1).ToString("X2");
                        }
                        for (i = 0; i < 11; i++)//设置单元格属性
                        {
                            fpMeasuring_Sheet1.Cells[i, 1].Value = "float";
                        }

                        // Labels are single values without phase numbers, followed by F and the
                        // four energy counters.
                        fpMeasuring_Sheet1.Cells[0, 2].Value = "V";

                        fpMeasuring_Sheet1.Cells[1, 2].Value = "I";

                        fpMeasuring_Sheet1.Cells[2, 2].Value = "P";

                        fpMeasuring_Sheet1.Cells[3, 2].Value = "Q";

                        fpMeasuring_Sheet1.Cells[4, 2].Value = "S";
                       
                        fpMeasuring_Sheet1.Cells[5, 2].Value = "PF";

                        fpMeasuring_Sheet1.Cells[6, 2].Value = "F";

                        fpMeasuring_Sheet1.Cells[7, 2].Value = "kWh Import";
                        fpMeasuring_Sheet1.Cells[8, 2].Value = "kWh Export";
                        fpMeasuring_Sheet1.Cells[9, 2].Value = "kvarh Import";
                        fpMeasuring_Sheet1.Cells[10, 2].Value = "kvarh Export";
                        break;
                }

                //极值日志FarPoint界面初始化
                for (i = 0; i < fpExtremum_Sheet1.RowCount; i++)//设置单元格属性
                {
                    // Only rows present at this point are made non-resizable, so rows added later
                    // keep the default setting.
                    fpExtremum_Sheet1.Rows[i].Resizable = false;
                }
                for (i = 0; i < fpExtremum_Sheet1.ColumnCount; i++)//设置单元格属性
                {
                    fpExtremum_Sheet1.Columns[i].Resizable = false;
                }
                //需量日志FarPoint界面初始化
                for (i = 0; i < fpDemand_Sheet1.RowCount; i++)//设置单元格属性
                {
                    fpDemand_Sheet1.Rows[i].Resizable = false;
                }
                for (i = 0; i < fpDemand_Sheet1.ColumnCount; i++)//设置单元格属性
                {
                    fpDemand_Sheet1.Columns[i].Resizable = false;
                }
                //有功象限界面初始化
                for (i = 0; i < fpEPQ_Sheet1.RowCount; i++)//设置单元格属性
                {
                    fpEPQ_Sheet1.Rows[i].Resizable = false;
                }
                for (i = 0; i < fpEPQ_Sheet1.ColumnCount; i++)//设置单元格属性
                {
                    fpEPQ_Sheet1.Columns[i].Resizable = false;
                }
                //无功象限界面初始化
                for (i = 0; i < fpQuadrant_Sheet1.RowCount; i++)//设置单元格属性
                {
                    fpQuadrant_Sheet1.Rows[i].Resizable = false;
                }
                for (i = 0; i < fpQuadrant_Sheet1.ColumnCount; i++)//设置单元格属性
                {
                    fpQuadrant_Sheet1.Columns[i].Resizable = false;
                }
                //能量累积界面初始化
                for (i = 0; i < fpME_Sheet1.RowCount; i++)//设置单元格属性
                {
                    fpME_Sheet1.Rows[i].Resizable = false;
                }
                for (i = 0; i < fpME_Sheet1.ColumnCount; i++)//设置单元格属性
                {
                    fpME_Sheet1.Columns[i].Resizable = false;
                }


                // Modes 0 and 1 show the power-quality tab; TabPages.Add appends it at the end if
                // it is missing. Mode 2 removes the tab, so its harmonic grid is configured only
                // in the first two modes.
                switch (DinRail.ConnectionMode)
                {
                    case 0:
                    case 1:
                        if(!tc.TabPages.Contains(tp_PowerQuality))
                        tc.TabPages.Add(tp_PowerQuality);
                        //电能质量界面初始化
                        for (i = 0; i < fpHWD2_Sheet1.RowCount; i++)//设置单元格属性
                        {
                            fpHWD2_Sheet1.Rows[i].Resizable = false;
                        }
                        for (i = 0; i < fpHWD2_Sheet1.ColumnCount; i++)//设置单元格属性
                        {
                            fpHWD2_Sheet1.Columns[i].Resizable = false;
                        }
                        break;
                    case 2:
                        if (tc.TabPages.Contains(tp_PowerQuality))
                            tc.TabPages.Remove(tp_PowerQuality);
                        break;
                }
                #endregion
            }
            catch (Exception ee)
            {
                // Shows the full exception text, including the stack trace, to the user.
                MessageBox.Show(ee.ToString());
            }
        }
        /// <summary>
        /// GetConnectionMode and SetCompositeCurve run before any data source starts. After that,
        /// exactly one refresh path is chosen: the timer when gathering externally, or the reader
        /// thread otherwise. Exceptions are logged, not shown.
        /// </summary>
        private void FrmDinRailShow_Load(object sender, EventArgs e)
        {
            try
            {
                GetConnectionMode();
                SetCompositeCurve();
                if (blExteriorGather)
                {
                    timer_Refresh.Enabled = true;
                }
                else
                {
                    // Cleared before Start, so a close that begins while the thread is starting
                    // still waits for it.
                    blth_GetMeterValueStop = false;
                    th_GetDinRailValue = new Thread(new ThreadStart(GetTorterixValue));
                    // The worker's CurrentCulture comes from GlobalClass.strCulture, not the UI
                    // language. This affects number and date formatting and parsing on that
                    // thread.
                    th_GetDinRailValue.CurrentCulture = new CultureInfo(GlobalClass.strCulture);
                    // As a background thread it does not keep the process alive once the
                    // foreground threads end.
                    th_GetDinRailValue.IsBackground = true;
                    th_GetDinRailValue.Start();
                }
            }
            catch (Exception ee)
            {
                // The log entry is written through WriteLog, with GlobalClass.blWriteLog passed as
                // its first argument.
                BaseData.BaseData.WriteLog(GlobalClass.blWriteLog, "FrmDinRailShow:FrmDinRailShow_Load(object sender, EventArgs e):" + ee.ToString());
            }
        }
        /// <summary>
        /// Runs in a fixed order. It stops the timer, raises blClose1, and shows a modal FrmRuning
        /// with the "Closeing" text from the Message section. ShowDialog blocks until that dialog
        /// closes. Only then does the UI thread poll the stop flag, abort the thread if one exists
        /// and dispose the form.
        /// </summary>
        private void FrmDinRailShow_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                timer_Refresh.Enabled = false;
                blClose1 = true;
                frmRuning = new FrmRuning(ini.ReadValue("Message", "Closeing"));
                frmRuning.StartPosition = FormStartPosition.CenterParent;
                frmRuning.ShowDialog();

                // Sleeps on the UI thread in 200 ms steps. In timer mode the flag is still at its
                // initial true, so the loop is skipped.
                while (!blth_GetMeterValueStop)
                {
                    Thread.Sleep(200);
                }   

                // Null when Load took the timer branch or failed before creating the thread.
                if (th_GetDinRailValue != null)
                    th_GetDinRailValue.Abort();
                this.Dispose();
            }
            catch (Exception ee)
            {
                // Failures during closing are only logged; the form is then left to the normal
                // closing sequence.
                BaseData.BaseData.WriteLog(GlobalClass.blWriteLog, "FrmDinRailShow:FrmTorterix100Show_FormClosing(object sender, FormClosingEventArgs e):" + ee.ToString());
            }
        }
        #endregion
    }
}
