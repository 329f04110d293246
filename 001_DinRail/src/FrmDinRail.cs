/*
 * Edits the settings of an energy meter in three grids (system, tariff and communication) and
 * moves them between the grids, the shared ClsDinRail object DinRail, the meter and XML files. The
 * constructor reads the app settings and sets the UI culture. InitializeComponent2 then fixes the
 * connection mode from DinRail.MeterType, calls SetMultiLanguage and locks cells. Upload runs
 * GetSystemParameter, which fills DinRail through the MeterRW calls and then copies it into the
 * grids. Download runs SetSystem, which copies the grids into DinRail and writes it back. Every
 * meter call takes its serial settings from GlobalClass1, and message texts come from the ini
 * object that SetMultiLanguage creates.
 */
using MeterDataStructure;
using MeterRW;
using System;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using BaseData;
using Language;

namespace DinRail
{
    public partial class FrmDinRail : Form
    {
        #region 类字段定义

        /// <summary>
        /// 导轨表参数
        /// </summary>
        private ClsDinRail DinRail = new ClsDinRail();
        /// <summary>
        /// 语言文件类对象
        /// </summary>
        private Ini ini = null;
        /// <summary>
        /// 正在运行的提示窗口对象
        /// </summary>
        private FrmRuning frmRuning;
        /// <summary>
        /// 表示表格每行的对象
        /// </summary>
        private DataGridViewRow dgvr;

        #endregion

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public FrmDinRail()
        {
            //获取程序语言
            GlobalClass.strLanguage = ConfigurationManager.AppSettings["Language"].ToString();

            //读取配置文件中写日志参数
            if (ConfigurationManager.AppSettings["blWriteLog"].ToString().ToLower() == "true")//blWriteLog参数为true
            {
                // The setting is lowered before the comparison, so "True" or "TRUE" also turn
                // logging on. If the blWriteLog key is missing, AppSettings returns null and
                // ToString throws, and the form cannot be built.
                GlobalClass.blWriteLog = true;
            }
            else//blWriteLog参数不为true
            {
                GlobalClass.blWriteLog = false;
            }

            //根据语言修改线程UI区域性
            switch (GlobalClass.strLanguage.ToLower())
            {
                // The language is lowered before matching, so "EN-US" and "en-us" both land here.
                // The culture is set before InitializeComponent, which reads the form's resources
                // through ComponentResourceManager for the current UI culture.
                case "en-us":
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
                    break;
                case "zh-cn":
                    // This case passes the configured text itself, such as "zh-cn", and
                    // CultureInfo accepts it in any letter case.
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(GlobalClass.strLanguage);
                    break;
                // Any other value, including an empty one, falls back to English.
                default:
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
                    break;
            }

            //自动生成的初始化组件
            InitializeComponent();
            //初始化实体类
            InitializeComponent2();
        }

        /// <summary>
        /// 实体类初始化函数
        /// </summary>
        private void InitializeComponent2()
        {
            // Any failure below jumps to the catch, for example a non-numeric BaudRate in the
            // config. The catch shows the raw exception and skips every later step, including
            // SetMultiLanguage and the cell locking.
            try
            {
                //设置语言菜单选择项
                switch (GlobalClass.strLanguage)
                {
                    // This match is exact and case-sensitive, and any other spelling checks the
                    // English item.
                    case "en-US":
                        TSMI_EN.Checked = true;
                        break;
                    case "zh-CN":
                        TSMI_CN.Checked = true;
                        break;
                    default:
                        TSMI_EN.Checked = true;
                        break;
                }

                //连接方式
                GlobalClass1.strIP = "";
                // strIP is emptied and port 502 is set alongside the serial settings. Every meter
                // call in this form passes both sets of values.
                GlobalClass1.iPort = 502;
                GlobalClass1.strPortName = ConfigurationManager.AppSettings["PortName"].ToString();
                GlobalClass1.iBaudRate = int.Parse(ConfigurationManager.AppSettings["BaudRate"].ToString());
                GlobalClass1.iDataBits = int.Parse(ConfigurationManager.AppSettings["DataBits"].ToString());
                GlobalClass1.strParity = ConfigurationManager.AppSettings["Parity"].ToString();
                GlobalClass1.strStopBits = ConfigurationManager.AppSettings["StopBits"].ToString();
                GlobalClass1.iWriteTimeOut = int.Parse(ConfigurationManager.AppSettings["WriteTimeOut"].ToString());
                GlobalClass1.iReadTimeOut = int.Parse(ConfigurationManager.AppSettings["ReadTimeOut"].ToString());

                //根据表型选择连接类型
                string strMeterType = DinRail.MeterType.Replace(" ", "").Replace("46TS", "46");
                // strMeterType is DinRail.MeterType with the spaces removed and "46TS" shortened
                // to "46", so "DSS 1946TS" becomes "DSS1946". The same normalization is repeated
                // wherever the type is compared, shown or saved.
                switch (strMeterType)
                {
                    case "DSS1946":
                    case "DSSF1946":
                    case "DSSD1946":
                        DinRail.ConnectionMode = (int)EnumMeterConnectionMode.TransparentTransmissionMode;
                        break;
                    case "DDS1946":
                    case "DDSF1946":
                        DinRail.ConnectionMode = (int)EnumMeterConnectionMode.RepeaterMode;
                        break;
                    // ConnectionMode is set only here, from whatever MeterType holds when the form
                    // is built. GetSystemParameter later refreshes MeterType but not this mode.
                    // Both the pulse-constant cell and its row label depend on the mode.
                    default:
                        DinRail.ConnectionMode = 0;
                        break;
                }


                //多语言设置
                SetMultiLanguage();

                //通信设置
                btn_Zero.Visible = !GlobalClass.blUserModel;

                #region 系统

                //单元格设置读写权限
                for (int i = 0; i < fpSystem_Sheet1.Rows.Count; i++)
                    fpSystem_Sheet1.Rows[i].Resizable = false;
                for (int i = 0; i < fpSystem_Sheet1.ColumnCount; i++)
                    fpSystem_Sheet1.Columns[i].Resizable = false;

                //CT类型
                FarPoint.Win.Spread.CellType.ComboBoxCellType ctct = new FarPoint.Win.Spread.CellType.ComboBoxCellType();
                // A new combo type replaces the designer's pulse-constant cell. In direct and
                // transparent modes the cell is editable and lists four constants; only the fourth
                // differs, 6400 in user mode and 12800 in factory mode. In repeater mode or any
                // other mode the cell is locked and its items are blanks, matching the blank row
                // label written by SetMultiLanguage.
                switch (DinRail.ConnectionMode)
                {
                    case (int)EnumMeterConnectionMode.DirectMode:
                    case (int)EnumMeterConnectionMode.TransparentTransmissionMode:
                        fpSystem_Sheet1.Cells[0, 0].Locked = false;
                        if (GlobalClass.blUserModel)
                        {
                            ctct.Items = new string[] { "400imp/kWh", "800imp/kWh", "1600imp/kWh", "6400imp/kWh" };
                        }
                        else
                        {
                            ctct.Items = new string[] { "400imp/kWh", "800imp/kWh", "1600imp/kWh", "12800imp/kWh" };
                        }
                        break;
                    case (int)EnumMeterConnectionMode.RepeaterMode:
                    default:
                        fpSystem_Sheet1.Cells[0, 0].Locked = true;
                        ctct.Items = new string[] { " ", " ", " ", " " };
                        break;
                }
                // With Editable false, the user can pick only the listed items. AutoSearch off and
                // MaxDrop 20 are repeated on every combo type this form builds.
                ctct.AutoSearch = FarPoint.Win.AutoSearch.Off;
                ctct.MaxDrop = 20;
                ctct.EditorValue = FarPoint.Win.Spread.CellType.EditorValue.ItemData;
                ctct.Editable = false;
                fpSystem_Sheet1.Cells[0, 0].CellType = ctct;

                //循环显示类型
                FarPoint.Win.Spread.CellType.ComboBoxCellType cstt = new FarPoint.Win.Spread.CellType.ComboBoxCellType();
                // These eight choices go to cell [2,0], the power-on display row, in the same
                // order as the designer's "0-U" to "7-EN" list.
                cstt.Items = new string[] { "U", "I", "F", "P", "Q", "S", "PF", "EN" };
                cstt.AutoSearch = FarPoint.Win.AutoSearch.Off;
                cstt.MaxDrop = 20;
                cstt.EditorValue = FarPoint.Win.Spread.CellType.EditorValue.ItemData;
                cstt.Editable = false;
                fpSystem_Sheet1.Cells[2, 0].CellType = cstt;

                //是否启用RTU
                switch (DinRail.MeterType.Replace(" ", "").Replace("46TS", "46"))
                {
                    case "DSS1946":
                    case "DTS1946":
                    case "DDS1946":
                        // Rows 5 and 6, columns 0 to 4, hold the clock value, its update buttons
                        // and the PC-sync button. For these three normalized types the whole block
                        // is locked, and SetMultiLanguage blanks its row header. This list
                        // includes DTS1946 and leaves out the F and D variants, unlike the
                        // connection-mode list above.
                        fpSystem_Sheet1.Cells[5, 0, 6, 4].Locked = true;
                        break;
                    default:
                        fpSystem_Sheet1.Cells[5, 0, 6, 4].Locked = false;
                        break;
                }

                //仪表型号、软件版本
                txt_MeterType.Text = txt_SoftWareVersion.Text = "";
                // The type and version boxes start empty and, like the clear-energy button, are
                // shown only outside user mode. GetSystemParameter fills them.
                lbl_MeterType.Visible = txt_MeterType.Visible = lbl_SoftwareVersion.Visible = txt_SoftWareVersion.Visible = !GlobalClass.blUserModel;

                #endregion

                #region 费率

                //单元格设置读写权限
                for (int i = 0; i < fpExpenseRate_Sheet1.Rows.Count; i++)
                    fpExpenseRate_Sheet1.Rows[i].Resizable = false;
                for (int i = 0; i < fpExpenseRate_Sheet1.ColumnCount; i++)
                    fpExpenseRate_Sheet1.Columns[i].Resizable = false;
                // The first month's two start-time cells are locked. SetSystem also skips row 0
                // when it reads times, so the first start times sent to the meter are whatever
                // DinRail already holds.
                fpExpenseRate_Sheet1.Cells[0, 2].Locked = fpExpenseRate_Sheet1.Cells[0, 4].Locked = true;

                #endregion

                #region 通讯

                //单元格设置读写权限
                for (int i = 0; i < fpSerialPort_Sheet1.Rows.Count; i++)
                    fpSerialPort_Sheet1.Rows[i].Resizable = false;
                // The single-row communication grid gets the same rule: no row or column can be
                // resized.
                for (int i = 0; i < fpSerialPort_Sheet1.Columns.Count; i++)
                    fpSerialPort_Sheet1.Columns[i].Resizable = false;

                #endregion
            }
            catch (Exception ex)
            {
                // This shows the raw exception text, not a localized message; ini is created only
                // inside SetMultiLanguage.
                MessageBox.Show(ex.ToString());
            }
        }

        #endregion

        #region 类方法

        #region 事件

        /// <summary>
        /// Control.CheckForIllegalCrossThreadCalls is static, so turning it off here applies to
        /// every control in the process from this Load on.
        /// </summary>
        private void FrmDinRail_Load(object sender, EventArgs e)
        {
            try
            {
                //使用线程对窗体控件属性进行赋值时发生异常设置
                Control.CheckForIllegalCrossThreadCalls = false;
            }
            catch (Exception ex)
            {
                //写异常日志
                BaseData.BaseData.WriteLog(GlobalClass.blWriteLog, "FrmDinRail:FrmDinRail_Load(object sender, EventArgs e):" + ex.ToString());
            }
        }

        private void FrmDinRail_FormClosing(object sender, FormClosingEventArgs e)
        {

        }

        #region 语言

        private void TSMI_SerialPort_Click(object sender, EventArgs e)
        {
            try
            {
                // Meter calls in this form read GlobalClass1 each time, so any value this dialog
                // stores there takes effect on the next call.
                FrmSerialPortSetting fm = new FrmSerialPortSetting();
                fm.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                // This handler always logs, whatever blWriteLog says, and it also shows the
                // exception message.
                BaseData.BaseData.WriteLog(true, "FrmMain:TSMI_SerialPort_Click(object sender, EventArgs e):" + ex.ToString());
            }
        }

        private void TSMI_EN_Click(object sender, EventArgs e)
        {
            // Clicking the item that is already checked does nothing. The checks swap only when
            // ModifyLanguage returns true, so a failed save leaves the menu as it was.
            if (!TSMI_EN.Checked)
            {
                if (ModifyLanguage("en-US"))
                {
                    TSMI_EN.Checked = true;
                    TSMI_CN.Checked = false;
                }
            }
        }

        private void TSMI_CN_Click(object sender, EventArgs e)
        {
            // This mirrors TSMI_EN_Click for Chinese.
            if (!TSMI_CN.Checked)
            {
                if (ModifyLanguage("zh-CN"))
                {
                    TSMI_CN.Checked = true;
                    TSMI_EN.Checked = false;
                }
            }
        }

        /// <summary>
        /// 修改语言
        /// </summary>
        /// <param name="strLanguage">修改的语言</param>
        /// <returns></returns>
        private bool ModifyLanguage(string strLanguage)
        {
            try
            {
                // Opens the executable's own configuration. If the Language key is missing, the
                // indexer returns null and the next line throws; the catch turns that into a
                // message box and a false result.
                System.Configuration.Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

                config.AppSettings.Settings["Language"].Value = strLanguage;
                // Only modified settings are saved, and the choice lasts until the next start,
                // when the constructor sets the UI culture from it. This method changes only the
                // texts read through ini, not the thread's culture.
                config.Save(ConfigurationSaveMode.Modified);

                GlobalClass.strLanguage = strLanguage;

                // Rebuilds every localized text and combo cell type from the new language file.
                SetMultiLanguage();

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return false;
            }
        }
        #endregion

        private void TSMI_Monitoring_Click(object sender, EventArgs e)
        {
            try
            {
                // The monitoring form gets the current address, in hex as the drivers read it, and the
                // meter type as last read.
                FrmDinRailShow fm = new FrmDinRailShow(false, ((int)nud_DeviceAddress.Value).ToString("X"), DinRail.MeterType);
                fm.ShowDialog();
            }
            catch (Exception ex)
            {
                // Errors here are only logged, and only when blWriteLog is on. The user sees no
                // message.
                BaseData.BaseData.WriteLog(GlobalClass.blWriteLog, "FrmMain:TSMI_Monitoring_Click(object sender, EventArgs e):" + ex.ToString());
            }
        }
        #endregion

        #region 功能函数

        #region 多语言设置

        /// <summary>
        /// 设置语言函数
        /// </summary>
        private void SetMultiLanguage()
        {
            // ini is created at the start of this method and kept in the field. Every localized
            // message box in this form reads from it, so this method must run before any upload,
            // download or file action.
            try
            {
                //访问语言配置文件对象
                ini = new Ini(GlobalClass.strLanguage);

                #region 主界面

                // Each ReadValue takes a section and a key of the language file. The "(&S)" suffix
                // makes S the access key of the menu.
                this.Text = ini.ReadValue("Main", "DinRailEnergyMeter");
                TSMI_Setting.Text = ini.ReadValue("Main", "Setting") + "(&S)";
                TSMI_SerialPort.Text = ini.ReadValue("Main", "SerialPortSetup");
                TSMI_EN.Text = ini.ReadValue("SystemParameter", "English");
                TSMI_CN.Text = ini.ReadValue("SystemParameter", "Chinese");
                TSMI_Monitoring.Text = ini.ReadValue("Main", "Measuring");
                lbl_Address.Text = ini.ReadValue("Public", "SlaveAddress");
                // lbl_Address is AutoSize, so its width changes with the new text. The address box
                // is moved to start at the label's right edge: a left of 586 plus a width of 31
                // puts it at 617.
                nud_DeviceAddress.Left = lbl_Address.Left + lbl_Address.Width;
                gb_System.Text = ini.ReadValue("Public", "BaseSetup");
                gb_ExpenseRate.Text = ini.ReadValue("Public", "Rate");
                gb_CommSetting.Text = ini.ReadValue("Public", "Communication");
                btn_Open.Text = ini.ReadValue("Public", "Open");
                btn_SaveAs.Text = ini.ReadValue("Public", "SaveAs");
                btn_Default.Text = ini.ReadValue("Public", "Defalut");
                btn_Send.Text = ini.ReadValue("Public", "Download");
                btn_Receive.Text = ini.ReadValue("Public", "Upload");

                #endregion

                #region 系统

                // This mirrors the locking in InitializeComponent2. Only direct and transparent
                // modes show the pulse-constant label; other modes show a blank.
                switch (DinRail.ConnectionMode)
                {
                    case (int)EnumMeterConnectionMode.DirectMode:
                    case (int)EnumMeterConnectionMode.TransparentTransmissionMode:
                        fpSystem_Sheet1.Rows[0].Label = ini.ReadValue("Public", "PulseConstant");
                        break;
                    case (int)EnumMeterConnectionMode.RepeaterMode:
                    default:
                        fpSystem_Sheet1.Rows[0].Label = " ";
                        break;
                }

                fpSystem_Sheet1.Rows[1].Label = ini.ReadValue("Public", "CycleShow");
                fpSystem_Sheet1.Rows[2].Label = ini.ReadValue("Public", "PowerOnShowForm");
                fpSystem_Sheet1.Rows[3].Label = ini.ReadValue("Public", "CT");
                fpSystem_Sheet1.Rows[4].Label = ini.ReadValue("Public", "CoypEnergy");
                // Uses the same three normalized types as the clock locking. The designer makes
                // this header cell span rows 5 and 6, so one text labels both clock rows.
                switch (DinRail.MeterType.Replace(" ", "").Replace("46TS", "46"))
                {
                    case "DSS1946":
                    case "DTS1946":
                    case "DDS1946":
                        fpSystem_Sheet1.RowHeader.Cells[5, 0].Text = " ";
                        break;
                    default:
                        fpSystem_Sheet1.RowHeader.Cells[5, 0].Text = ini.ReadValue("Public", "RTU");
                        break;
                }
                // These are the unit texts beside the day and hour spin cells of the auto-read
                // row, not row labels.
                fpSystem_Sheet1.Cells[4, 1].Value = ini.ReadValue("Public", "CopyDay");
                fpSystem_Sheet1.Cells[4, 3].Value = ini.ReadValue("Public", "CopyHour");
                // New button types replace the designer's cells at [5,3] and [6,0] so that their
                // captions follow the language. The button at [5,2] keeps its designer caption.
                // Any of these buttons raises fpSystem_ButtonClicked.
                FarPoint.Win.Spread.CellType.ButtonCellType bct_Update = new FarPoint.Win.Spread.CellType.ButtonCellType();
                bct_Update.ButtonColor = Color.DarkGray;
                bct_Update.Text = ini.ReadValue("Public", "Update");
                fpSystem_Sheet1.Cells[5, 3].CellType = bct_Update;
                FarPoint.Win.Spread.CellType.ButtonCellType bct_RealTimeClock = new FarPoint.Win.Spread.CellType.ButtonCellType();
                bct_RealTimeClock.ButtonColor = Color.DarkGray;
                bct_RealTimeClock.Text = ini.ReadValue("Public", "SystemDateTimeSetting");
                fpSystem_Sheet1.Cells[6, 0].CellType = bct_RealTimeClock;

                #endregion

                #region 费率

                // Header cells [0,0] and [0,1] are the merged month-tariff and day-tariff titles.
                // Cells [1,2] and [1,4] name the two day-tariff sets, and header row 2 holds the
                // time and tariff titles of each set.
                fpExpenseRate_Sheet1.ColumnHeader.Cells[0, 0].Text = ini.ReadValue("Rate", "RateMonth");
                fpExpenseRate_Sheet1.ColumnHeader.Cells[0, 1].Text = ini.ReadValue("Rate", "RateDay");
                fpExpenseRate_Sheet1.ColumnHeader.Cells[1, 2].Text = ini.ReadValue("Rate", "First");
                fpExpenseRate_Sheet1.ColumnHeader.Cells[1, 4].Text = ini.ReadValue("Rate", "Second");
                fpExpenseRate_Sheet1.ColumnHeader.Cells[2, 2].Text = 
                fpExpenseRate_Sheet1.ColumnHeader.Cells[2, 4].Text = ini.ReadValue("Rate", "TimeZero");
                fpExpenseRate_Sheet1.ColumnHeader.Cells[2, 3].Text =
                fpExpenseRate_Sheet1.ColumnHeader.Cells[2, 5].Text = ini.ReadValue("Rate", "Tariff");
                // The row headers become the twelve month names, with row i for month i + 1. This
                // matches the month number the designer puts in column 1.
                fpExpenseRate_Sheet1.RowHeader.Cells[0, 0].Text = ini.ReadValue("Public", "January");
                fpExpenseRate_Sheet1.RowHeader.Cells[1, 0].Text = ini.ReadValue("Public", "February");
                fpExpenseRate_Sheet1.RowHeader.Cells[2, 0].Text = ini.ReadValue("Public", "March");
                fpExpenseRate_Sheet1.RowHeader.Cells[3, 0].Text = ini.ReadValue("Public", "April");
                fpExpenseRate_Sheet1.RowHeader.Cells[4, 0].Text = ini.ReadValue("Public", "May");
                fpExpenseRate_Sheet1.RowHeader.Cells[5, 0].Text = ini.ReadValue("Public", "June");
                fpExpenseRate_Sheet1.RowHeader.Cells[6, 0].Text = ini.ReadValue("Public", "Jnly");
                fpExpenseRate_Sheet1.RowHeader.Cells[7, 0].Text = ini.ReadValue("Public", "August");
                fpExpenseRate_Sheet1.RowHeader.Cells[8, 0].Text = ini.ReadValue("Public", "September");
                fpExpenseRate_Sheet1.RowHeader.Cells[9, 0].Text = ini.ReadValue("Public", "October");
                fpExpenseRate_Sheet1.RowHeader.Cells[10, 0].Text = ini.ReadValue("Public", "November");
                fpExpenseRate_Sheet1.RowHeader.Cells[11, 0].Text = ini.ReadValue("Public", "December");

                // One combo type with two monthly tariff choices is shared by column 0 of all
                // twelve rows. It is built anew on each call, so a language change refreshes the
                // shown texts.
                FarPoint.Win.Spread.CellType.ComboBoxCellType cbct_MonthMeterTeriff = new FarPoint.Win.Spread.CellType.ComboBoxCellType();
                cbct_MonthMeterTeriff.Items = new string[] { ini.ReadValue("Rate", "Rate1"), ini.ReadValue("Rate", "Rate2") };
                cbct_MonthMeterTeriff.AutoSearch = FarPoint.Win.AutoSearch.Off;
                cbct_MonthMeterTeriff.MaxDrop = 20;
                cbct_MonthMeterTeriff.EditorValue = FarPoint.Win.Spread.CellType.EditorValue.ItemData;
                cbct_MonthMeterTeriff.Editable = false;
                for (int i = 0; i < 12; i++)
                {
                    fpExpenseRate_Sheet1.Cells[i, 0].CellType = cbct_MonthMeterTeriff;
                }

                // One four-item day-tariff type is shared by the tariff columns of both sets, 3
                // and 5. The cells hold integer values that GetSystemParameter writes and
                // SetSystem parses back.
                FarPoint.Win.Spread.CellType.ComboBoxCellType cbct_DayMeterTeriff = new FarPoint.Win.Spread.CellType.ComboBoxCellType();
                cbct_DayMeterTeriff.Items = new string[] { ini.ReadValue("Rate", "Sharp"), ini.ReadValue("Rate", "Peak"), ini.ReadValue("Rate", "Shoulder"), ini.ReadValue("Rate", "Off-peak") };
                cbct_DayMeterTeriff.AutoSearch = FarPoint.Win.AutoSearch.Off;
                cbct_DayMeterTeriff.MaxDrop = 20;
                cbct_DayMeterTeriff.EditorValue = FarPoint.Win.Spread.CellType.EditorValue.ItemData;
                cbct_DayMeterTeriff.Editable = false;
                for (int i = 0; i < 12; i++)
                {
                    fpExpenseRate_Sheet1.Cells[i, 3].CellType = cbct_DayMeterTeriff;
                    fpExpenseRate_Sheet1.Cells[i, 5].CellType = cbct_DayMeterTeriff;
                }

                #endregion

                #region 通信

                // Only the column labels change here; the address, baud-rate and data-format cell
                // types stay as the designer built them.
                fpSerialPort_Sheet1.Columns[0].Label = ini.ReadValue("Public", "Address");
                fpSerialPort_Sheet1.Columns[1].Label = ini.ReadValue("Public", "BaudRate");
                fpSerialPort_Sheet1.Columns[2].Label = ini.ReadValue("Public", "DataFromat");

                #endregion
            }
            catch (Exception ex)
            {
                // Any error is only logged. Texts set before the error keep their new values, and
                // later ones keep their old values.
                BaseData.BaseData.WriteLog(GlobalClass.blWriteLog, "FrmDinRail:SetMultiLanguage():" + ex.ToString());
            }
        }

        #endregion

        #region 仪表参数获取和下装函数

        /// <summary>
        /// 获取仪表参数值
        /// </summary>
        private void GetMeterParameter()
        {
            // Reads everything and then closes frmRuning if one exists. The bool result of
            // GetSystemParameter is not checked, so the close also happens after a failed read.
            try
            {
                //读取系统参数
                GetSystemParameter();

                if (frmRuning != null)
                {
                    frmRuning.Close();
                }
            }
            catch (Exception ex)
            {
                // GetSystemParameter catches its own exceptions, so this branch is reached only
                // when closing frmRuning throws.
                MessageBox.Show(ini.ReadValue("Message", "FailToReceive"));
                if (frmRuning != null)
                {
                    frmRuning.Close();
                }
                BaseData.BaseData.WriteLog(GlobalClass.blWriteLog, "FrmDinRail:GetMeterParameter():" + ex.ToString());
            }
        }

        /// <summary>
        /// 读取系统参数
        /// </summary>
        private bool GetSystemParameter()
        {
            try
            {
                // strCommandMessage is reused by every call below. When a meter call fails, its
                // explanation is shown here before the method returns false.
                string strCommandMessage = "";

                //读取基本设置
                if (!MeterRW.DinRail.GetMeterSetting(GlobalClass1.strIP, GlobalClass1.iPort, GlobalClass1.strPortName, GlobalClass1.iBaudRate,
                    GlobalClass1.iDataBits, GlobalClass1.strParity, GlobalClass1.strStopBits, GlobalClass1.iWriteTimeOut, GlobalClass1.iReadTimeOut,
                    ((int)nud_DeviceAddress.Value).ToString("X"), DinRail, ref strCommandMessage))
                {
                    MessageBox.Show(strCommandMessage);
                    return false;
                }
                // The four requests are separated by 50 ms pauses, and the whole read blocks the
                // UI thread.
                Thread.Sleep(50);

                //读取年月日费率
                if (!MeterRW.DinRail.GetExpenseRateNew(GlobalClass1.strIP, GlobalClass1.iPort, GlobalClass1.strPortName, GlobalClass1.iBaudRate, 
                    GlobalClass1.iDataBits, GlobalClass1.strParity, GlobalClass1.strStopBits, GlobalClass1.iWriteTimeOut, GlobalClass1.iReadTimeOut,
                    ((int)nud_DeviceAddress.Value).ToString("X"), DinRail, ref strCommandMessage))
                {
                    MessageBox.Show(strCommandMessage);
                    return false;
                }
                Thread.Sleep(50);

                //读取系统信息
                if (!MeterRW.SharingFunction.GetProductInfo(GlobalClass1.strIP, GlobalClass1.iPort, GlobalClass1.strPortName, GlobalClass1.iBaudRate,
                     GlobalClass1.iDataBits, GlobalClass1.strParity, GlobalClass1.strStopBits, GlobalClass1.iWriteTimeOut, GlobalClass1.iReadTimeOut,
                    ((int)nud_DeviceAddress.Value).ToString("X"), ref DinRail.MeterType, ref DinRail.SoftWareVersion, ref strCommandMessage))
                {
                    MessageBox.Show(strCommandMessage);
                    return false;
                }
                else
                {
                    // The grids are filled only after the first three reads succeed. A failed read
                    // leaves the grids as they were, although DinRail may already hold new values
                    // from the earlier reads.
                    fpSystem_Sheet1.Cells[0, 0].Value = DinRail.PulseConstant;
                    // Any CycShow other than 1, including 0 or an unexpected code, shows as
                    // unchecked.
                    fpSystem_Sheet1.Cells[1, 0].Value = (DinRail.CycShow == 1) ? true : false;
                    fpSystem_Sheet1.Cells[2, 0].Value = DinRail.DefalutForm;
                    fpSystem_Sheet1.Cells[3, 0].Value = DinRail.CT;
                    fpSystem_Sheet1.Cells[4, 0].Value = DinRail.CopyMeterDateTime[0];
                    fpSystem_Sheet1.Cells[4, 2].Value = DinRail.CopyMeterDateTime[1];
                    // GetProductInfo updates DinRail.MeterType through ref, and the box shows the
                    // normalized form.
                    txt_MeterType.Text = DinRail.MeterType.Replace(" ", "").Replace("46TS", "46");
                    txt_SoftWareVersion.Text = DinRail.SoftWareVersion;
                    
                    // RS485 holds the address, baud-rate index and data-format index, in the
                    // column order of the communication grid.
                    fpSerialPort_Sheet1.Cells[0, 0].Value = DinRail.RS485[0];
                    fpSerialPort_Sheet1.Cells[0, 1].Value = DinRail.RS485[1];
                    fpSerialPort_Sheet1.Cells[0, 2].Value = DinRail.RS485[2];

                    for (int i = 0; i < 12; i++)
                    {
                        fpExpenseRate_Sheet1.Cells[i, 0].Value = DinRail.ExpenseRate_Month[i];
                        // ExpenseRate_Day is indexed as [set, month, field], with field 0 the
                        // hour, 1 the minute and 2 the tariff. The time is written as zero-padded
                        // text, so hour 7 and minute 5 give "07:05".
                        fpExpenseRate_Sheet1.Cells[i, 2].Value = DinRail.ExpenseRate_Day[0, i, 0].ToString("00") + ":" + DinRail.ExpenseRate_Day[0, i, 1].ToString("00");
                        fpExpenseRate_Sheet1.Cells[i, 3].Value = DinRail.ExpenseRate_Day[0, i, 2];
                        fpExpenseRate_Sheet1.Cells[i, 4].Value = DinRail.ExpenseRate_Day[1, i, 0].ToString("00") + ":" + DinRail.ExpenseRate_Day[1, i, 1].ToString("00");
                        fpExpenseRate_Sheet1.Cells[i, 5].Value = DinRail.ExpenseRate_Day[1, i, 2];
                    }

                }

                //读取仪表实时时钟
                if (MeterRW.DinRail.GetDateTime(GlobalClass1.strIP, GlobalClass1.iPort, GlobalClass1.strPortName, GlobalClass1.iBaudRate,
                    GlobalClass1.iDataBits, GlobalClass1.strParity, GlobalClass1.strStopBits, GlobalClass1.iWriteTimeOut, GlobalClass1.iReadTimeOut,
                    ((int)nud_DeviceAddress.Value).ToString("X"), DinRail, ref strCommandMessage))
                {
                    try
                    {
                        // The meter keeps a two-digit year, so the parts are joined as "yyyy-M-d H:m:s"
                        // (any culture parses it). If not parsed, the cell keeps its old value silently.
                        fpSystem_Sheet1.Cells[5, 0].Value = DateTime.Parse((2000 + DinRail.DateTime[0]) + "-" + DinRail.DateTime[1] + "-" + DinRail.DateTime[2] + " " + DinRail.DateTime[3] + ":" + DinRail.DateTime[4] + ":" + DinRail.DateTime[5]);
                    }
                    catch
                    {
                    }
                }
                else
                {
                    // A failed clock read returns false even though the grids were already
                    // refreshed above.
                    MessageBox.Show(strCommandMessage);
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                // An exception from any step is logged and reported as false; the caller then
                // shows its own failure message.
                BaseData.BaseData.WriteLog(GlobalClass.blWriteLog, "FrmDinRail:GetFactorySettingParameter():" + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// 下装系统参数
        /// </summary>
        private void SetSystem()
        {
            try
            {
                //基本设置
                DinRail.PulseConstant = int.Parse(fpSystem_Sheet1.Cells[0, 0].Value.ToString());
                // Values are read back through Value.ToString, int.Parse and a bool cast. An empty
                // cell throws, and the catch shows FailToSetting before anything is written to the
                // meter.
                DinRail.CycShow = ((bool)fpSystem_Sheet1.Cells[1, 0].Value) ? 1 : 0;
                DinRail.DefalutForm = int.Parse(fpSystem_Sheet1.Cells[2, 0].Value.ToString());
                DinRail.CT = int.Parse(fpSystem_Sheet1.Cells[3, 0].Value.ToString());
                DinRail.CopyMeterDateTime[0] = int.Parse(fpSystem_Sheet1.Cells[4, 0].Value.ToString());
                DinRail.CopyMeterDateTime[1] = int.Parse(fpSystem_Sheet1.Cells[4, 2].Value.ToString());

                DinRail.RS485[0] = int.Parse(fpSerialPort_Sheet1.Cells[0, 0].Value.ToString());
                DinRail.RS485[1] = int.Parse(fpSerialPort_Sheet1.Cells[0, 1].Value.ToString());
                DinRail.RS485[2] = int.Parse(fpSerialPort_Sheet1.Cells[0, 2].Value.ToString());

                for (int i = 0; i < 12; i++)
                {
                    DinRail.ExpenseRate_Month[i] = int.Parse(fpExpenseRate_Sheet1.Cells[i, 0].Value.ToString());
                    // Row 0's start times are not read from the grid, because its time cells are
                    // locked. ExpenseRate_Day[set, 0, 0] and [set, 0, 1] keep their current
                    // values, while row 0's tariff type is still read.
                    if (i != 0)
                    {
                        // Text such as "07:30" parses as that time on the current date, giving
                        // Hour 7 and Minute 30. The cell is parsed once for each field.
                        DinRail.ExpenseRate_Day[0, i, 0] = DateTime.Parse(fpExpenseRate_Sheet1.Cells[i, 2].Value.ToString()).Hour;
                        DinRail.ExpenseRate_Day[0, i, 1] = DateTime.Parse(fpExpenseRate_Sheet1.Cells[i, 2].Value.ToString()).Minute;
                    }
                    DinRail.ExpenseRate_Day[0, i, 2] = int.Parse(fpExpenseRate_Sheet1.Cells[i, 3].Value.ToString());

                    if (i != 0)
                    {
                        DinRail.ExpenseRate_Day[1, i, 0] = DateTime.Parse(fpExpenseRate_Sheet1.Cells[i, 4].Value.ToString()).Hour;
                        DinRail.ExpenseRate_Day[1, i, 1] = DateTime.Parse(fpExpenseRate_Sheet1.Cells[i, 4].Value.ToString()).Minute;
                    }
                    DinRail.ExpenseRate_Day[1, i, 2] = int.Parse(fpExpenseRate_Sheet1.Cells[i, 5].Value.ToString());
                }

                string strCommandMessage = "";
                //发送写指令
                if (MeterRW.DinRail.SetMeterSetting(GlobalClass1.strIP, GlobalClass1.iPort, GlobalClass1.strPortName, GlobalClass1.iBaudRate,
                    GlobalClass1.iDataBits, GlobalClass1.strParity, GlobalClass1.strStopBits, GlobalClass1.iWriteTimeOut, GlobalClass1.iReadTimeOut,
                    ((int)nud_DeviceAddress.Value).ToString("X"), DinRail, ref strCommandMessage) == false)//写指令失败
                {
                    // On failure, the localized message is followed by the driver's explanation on
                    // a new line.
                    MessageBox.Show(ini.ReadValue("Message", "FailToSetting") + "\r\n" + strCommandMessage);
                }
                else//写指令成功
                {
                    MessageBox.Show(ini.ReadValue("Message", "SucceedInSetting"));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ini.ReadValue("Message", "FailToSetting"));
                BaseData.BaseData.WriteLog(GlobalClass.blWriteLog, "FrmDinRail:SetSystem():" + ex.ToString());
            }
        }

        /// <summary>
        /// 下装仪表实时时钟
        /// </summary>
        /// <param name="datetime">仪表实时时钟</param>
        private void SetMeterDateTime(DateTime datetime)
        {
            try
            {
                string strCommandMessage = "";
                // The address passed here is the fixed string "00", not the value of
                // nud_DeviceAddress. The date and time go through SharingFunction.SetDataTime.
                if (!MeterRW.SharingFunction.SetDataTime(GlobalClass1.strIP, GlobalClass1.iPort, GlobalClass1.strPortName, GlobalClass1.iBaudRate,
                    GlobalClass1.iDataBits, GlobalClass1.strParity, GlobalClass1.strStopBits, GlobalClass1.iWriteTimeOut, GlobalClass1.iReadTimeOut,
                    "00", datetime, ref strCommandMessage))
                {
                    MessageBox.Show(ini.ReadValue("Message", "FailToSetting") + "\r\n" + strCommandMessage);
                }
                else
                {
                    MessageBox.Show(ini.ReadValue("Message", "SucceedInSetting"));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ini.ReadValue("Message", "FailToSetting"));
                BaseData.BaseData.WriteLog(GlobalClass.blWriteLog, "FrmDinRail:SetMeterDate(DateTime datetime):" + ex.ToString());
            }
        }
        #endregion

        #region 通信命令按钮动作

        /// <summary>
        /// 电能清零
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Zero_Click(object sender, EventArgs e)
        {
            try
            {
                string strCommandMessage = "";
                // The button is hidden while the command runs and shown again in finally, so it
                // cannot be clicked a second time during the blocking send.
                btn_Zero.Visible = false;
                // Fourteen bytes are sent. Bytes 12 and 13 are never assigned and stay 0 from the
                // allocation.
                byte[] byDataContent = new byte[14];
                //获取数据内容信息
                byDataContent[0] = byte.Parse(nud_DeviceAddress.Value.ToString());
                byDataContent[1] = 14;
                byDataContent[2] = 167;
                byDataContent[3] = 120;
                byDataContent[4] = 0;
                byDataContent[5] = 0;
                byDataContent[6] = 0;
                byDataContent[7] = 0;
                byDataContent[8] = 33;
                byDataContent[9] = 0;
                byDataContent[10] = 0;
                byDataContent[11] = 0;

                //发送操作命令
                if (SharingFunction.SendCalibration(GlobalClass1.strIP, GlobalClass1.iPort, GlobalClass1.strPortName, GlobalClass1.iBaudRate, GlobalClass1.iDataBits, GlobalClass1.strParity, GlobalClass1.strStopBits, GlobalClass1.iWriteTimeOut, GlobalClass1.iReadTimeOut, byDataContent, ref strCommandMessage))
                {
                    // Both results use fixed Chinese text rather than ini, so they do not follow
                    // the language setting.
                    MessageBox.Show("发送成功");
                }
                else
                {
                    MessageBox.Show("发送失败" + "\r\n" + strCommandMessage);
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, and the user sees no message.
                BaseData.BaseData.WriteLog(GlobalClass.blWriteLog, "FrmDinRail:btn_Zero_Click(object sender, EventArgs e):" + ex.ToString());
            }
            finally
            {
                btn_Zero.Visible = true;
            }
        }

        /// <summary>
        /// 上装
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Receive_Click(object sender, EventArgs e)
        {
            try
            {
                // Both transfer buttons are hidden, so no other upload or download can start until
                // this one ends. finally shows them again even after an exception.
                btn_Receive.Visible = btn_Send.Visible = false;
                if (GetSystemParameter())
                {
                    MessageBox.Show(ini.ReadValue("Message", "SucceedInUpload"));
                }
                else
                {
                    // On failure, GetSystemParameter may already have shown the driver's message,
                    // so the user can see two boxes.
                    MessageBox.Show(ini.ReadValue("Message", "FailToUpload"));
                }
            }
            catch (Exception ex)
            {
                BaseData.BaseData.WriteLog(GlobalClass.blWriteLog, "FrmDinRail:btn_Receive_Click(object sender, EventArgs e):" + ex.ToString());
            }
            finally
            {
                btn_Receive.Visible = btn_Send.Visible = true;
            }
        }

        /// <summary>
        /// 下装
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Send_Click(object sender, EventArgs e)
        {
            try
            {
                btn_Receive.Visible = btn_Send.Visible = false;
                // SetSystem shows its own success or failure message and catches its own
                // exceptions.
                SetSystem();
            }
            catch (Exception ex)
            {
                BaseData.BaseData.WriteLog(GlobalClass.blWriteLog, "FrmDinRail:btn_Send_Click(object sender, EventArgs e):" + ex.ToString());
            }
            finally
            {
                btn_Receive.Visible = btn_Send.Visible = true;
            }
        }

        #endregion

        #region 文件按钮事件

        /// <summary>
        /// 另存为
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_SaveAs_Click(object sender, EventArgs e)
        {
            try
            {
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.Filter = "xml files (*.xml)|*.xml";
                sfd.RestoreDirectory = true;
                if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)//如果点击的是保存按钮
                {
                    // The XML root is Meter. Open reads back the same element paths, so renaming
                    // any element here breaks the loading of existing files.
                    if (BaseData.XmlHelper.CreateXmlDocument(sfd.FileName, "Meter", "utf-8"))
                    {
                        if (BaseData.XmlHelper.Open(sfd.FileName))
                        {
                            //写入仪表型号
                            BaseData.XmlHelper.Append(sfd.FileName, "/Meter", "MeterType", "", "");
                            // Type holds the normalized meter type, and Open refuses any file
                            // whose Type differs.
                            BaseData.XmlHelper.Append(sfd.FileName, "/Meter/MeterType", "Type", "", DinRail.MeterType.Replace(" ", "").Replace("46TS", "46"));
                            // SettingModel records the mode. Factory mode loads only files marked
                            // Factory, while user mode accepts either mode.
                            if (GlobalClass.blUserModel)
                            {
                                BaseData.XmlHelper.Append(sfd.FileName, "/Meter/MeterType", "SettingModel", "", "User");
                            }
                            else
                            {
                                BaseData.XmlHelper.Append(sfd.FileName, "/Meter/MeterType", "SettingModel", "", "Factory");
                            }

                            //写入参数
                            BaseData.XmlHelper.Append(sfd.FileName, "/Meter", "Parameter", "", "");
                            // Values are taken from the grids, not from DinRail, so edits that
                            // were never sent are saved too. An empty cell throws and ends in the
                            // failure message.
                            BaseData.XmlHelper.Append(sfd.FileName, "/Meter/Parameter", "PulseConstant", "", fpSystem_Sheet1.Cells[0, 0].Value.ToString());
                            // The checkbox value goes through ToString and bool.Parse and is
                            // written in lowercase, so True becomes "true".
                            BaseData.XmlHelper.Append(sfd.FileName, "/Meter/Parameter", "CycShow", "", bool.Parse(fpSystem_Sheet1.Cells[1, 0].Value.ToString()) ? "true" : "false");
                            BaseData.XmlHelper.Append(sfd.FileName, "/Meter/Parameter", "DefalutForm", "", fpSystem_Sheet1.Cells[2, 0].Value.ToString());
                            BaseData.XmlHelper.Append(sfd.FileName, "/Meter/Parameter", "CT", "", fpSystem_Sheet1.Cells[3, 0].Value.ToString());
                            BaseData.XmlHelper.Append(sfd.FileName, "/Meter/Parameter", "ReadMeterDay", "", fpSystem_Sheet1.Cells[4, 0].Value.ToString());
                            BaseData.XmlHelper.Append(sfd.FileName, "/Meter/Parameter", "ReadMeterHour", "", fpSystem_Sheet1.Cells[4, 2].Value.ToString());
                            for (int i = 0; i < 12; i++)
                            {
                                // Each row writes seven elements with the row index in their
                                // names. For example, row 3 holding "07:30" gives TimeZero1_3_H =
                                // 7 and TimeZero1_3_M = 30. Row 0 is saved too, although SetSystem
                                // does not send its times.
                                BaseData.XmlHelper.Append(sfd.FileName, "/Meter/Parameter", "TimeZero1_" + i + "_H", "", DateTime.Parse(fpExpenseRate_Sheet1.Cells[i, 2].Value.ToString()).Hour.ToString());
                                BaseData.XmlHelper.Append(sfd.FileName, "/Meter/Parameter", "TimeZero1_" + i + "_M", "", DateTime.Parse(fpExpenseRate_Sheet1.Cells[i, 2].Value.ToString()).Minute.ToString());
                                BaseData.XmlHelper.Append(sfd.FileName, "/Meter/Parameter", "ExpenseRate1_" + i, "", fpExpenseRate_Sheet1.Cells[i, 3].Value.ToString());

                                BaseData.XmlHelper.Append(sfd.FileName, "/Meter/Parameter", "TimeZero2_" + i + "_H", "", DateTime.Parse(fpExpenseRate_Sheet1.Cells[i, 4].Value.ToString()).Hour.ToString());
                                BaseData.XmlHelper.Append(sfd.FileName, "/Meter/Parameter", "TimeZero2_" + i + "_M", "", DateTime.Parse(fpExpenseRate_Sheet1.Cells[i, 4].Value.ToString()).Minute.ToString());
                                BaseData.XmlHelper.Append(sfd.FileName, "/Meter/Parameter", "ExpenseRate2_" + i, "", fpExpenseRate_Sheet1.Cells[i, 5].Value.ToString());
                                BaseData.XmlHelper.Append(sfd.FileName, "/Meter/Parameter", "ExpenseMonth_" + i, "", fpExpenseRate_Sheet1.Cells[i, 0].Value.ToString());
                            }
                            // The communication grid is saved under DeviceAddress1, BaudRate1 and
                            // DataFmart1, the same spellings that Open reads.
                            BaseData.XmlHelper.Append(sfd.FileName, "/Meter/Parameter", "DeviceAddress1", "", fpSerialPort_Sheet1.Cells[0, 0].Value.ToString());
                            BaseData.XmlHelper.Append(sfd.FileName, "/Meter/Parameter", "BaudRate1", "", fpSerialPort_Sheet1.Cells[0, 1].Value.ToString());
                            BaseData.XmlHelper.Append(sfd.FileName, "/Meter/Parameter", "DataFmart1", "", fpSerialPort_Sheet1.Cells[0, 2].Value.ToString());

                            //关闭文档
                            if (BaseData.XmlHelper.Close(sfd.FileName))
                            {
                                // Success is reported only after Close returns true. Any false
                                // result along the way falls through to the failure message below.
                                MessageBox.Show(ini.ReadValue("Message", "SucceedInCreateFile"));
                                return;
                            }
                        }
                    }
                    MessageBox.Show(ini.ReadValue("Message", "FailToSaveTheDataPleaseTryAgain"));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ini.ReadValue("Message", "FailToSaveTheDataPleaseTryAgain"));
                BaseData.BaseData.WriteLog(GlobalClass.blWriteLog, "FrmDinRail:btn_SaveAs_Click(object sender, EventArgs e):" + ex.ToString());
            }
        }

        /// <summary>
        /// 打开
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Open_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.Filter = "xml files (*.xml)|*.xml";
                ofd.RestoreDirectory = true;
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    // Passing false loads the file's parameters into the grids instead of only
                    // checking the file.
                    Open(ofd.FileName, false);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ini.ReadValue("Message", "ErrorInReadingTheDocument") + ":" + ex.ToString());
                BaseData.BaseData.WriteLog(GlobalClass.blWriteLog, "FrmDinRail:btn_Open_Click(object sender, EventArgs e):" + ex.ToString());
            }
        }

        /// <summary>
        /// 打开文档,读取参数
        /// </summary>
        /// <param name="strPath">打开文档的路径</param>
        /// <param name="blRevert">是否读取还原参数文件</param>
        private void Open(string strPath, bool blRevert)
        {
            try
            {
                //判断是否是该仪表的参数文件
                if (BaseData.XmlHelper.Read(strPath, "/Meter/MeterType/Type", "") != DinRail.MeterType.Replace(" ", "").Replace("46TS", "46"))
                {
                    // A file for another meter type is rejected before any cell changes.
                    MessageBox.Show(strPath + "\r\n" + ini.ReadValue("Message", "IsNotThe") + " " + DinRail.MeterType.Replace(" ", "").Replace("46TS", "46") + ini.ReadValue("Message", "File"));
                    return;
                }
                if (GlobalClass.blUserModel == false)
                {
                    // Only factory mode checks SettingModel; in user mode a file saved in either
                    // mode is accepted.
                    if (BaseData.XmlHelper.Read(strPath, "/Meter/MeterType/SettingModel", "") != "Factory")
                    {
                        MessageBox.Show(strPath + "\r\n" + ini.ReadValue("Message", "IsNotAFactoryModeDocument"));
                        return;
                    }
                }
                // When blRevert is true, nothing is loaded after the checks. Otherwise cells are
                // filled one by one, so if a later element fails to parse, the grids keep the
                // values loaded before it. The exception then reaches the catch in btn_Open_Click.
                if (blRevert == false)
                {
                    //系统设置
                    fpSystem_Sheet1.Cells[0, 0].Value = int.Parse(BaseData.XmlHelper.Read(strPath, "/Meter/Parameter/PulseConstant", ""));
                    fpSystem_Sheet1.Cells[1, 0].Value = bool.Parse(BaseData.XmlHelper.Read(strPath, "/Meter/Parameter/CycShow", ""));
                    fpSystem_Sheet1.Cells[2, 0].Value = int.Parse(BaseData.XmlHelper.Read(strPath, "/Meter/Parameter/DefalutForm", ""));
                    fpSystem_Sheet1.Cells[3, 0].Value = int.Parse(BaseData.XmlHelper.Read(strPath, "/Meter/Parameter/CT", ""));
                    fpSystem_Sheet1.Cells[4, 0].Value = int.Parse(BaseData.XmlHelper.Read(strPath, "/Meter/Parameter/ReadMeterDay", ""));
                    fpSystem_Sheet1.Cells[4, 2].Value = int.Parse(BaseData.XmlHelper.Read(strPath, "/Meter/Parameter/ReadMeterHour", ""));
                    for (int i = 0; i < 12; i++)
                    {
                        // The hour and minute are rebuilt into the grid's "HH:mm" text, so 7 and 5
                        // give "07:05".
                        fpExpenseRate_Sheet1.Cells[i, 2].Value = int.Parse(BaseData.XmlHelper.Read(strPath, "/Meter/Parameter/TimeZero1_" + i + "_H", "")).ToString("00") + ":" + int.Parse(BaseData.XmlHelper.Read(strPath, "/Meter/Parameter/TimeZero1_" + i + "_M", "")).ToString("00");
                        fpExpenseRate_Sheet1.Cells[i, 3].Value = int.Parse(BaseData.XmlHelper.Read(strPath, "/Meter/Parameter/ExpenseRate1_" + i, ""));
                        fpExpenseRate_Sheet1.Cells[i, 4].Value = int.Parse(BaseData.XmlHelper.Read(strPath, "/Meter/Parameter/TimeZero2_" + i + "_H", "")).ToString("00") + ":" + int.Parse(BaseData.XmlHelper.Read(strPath, "/Meter/Parameter/TimeZero2_" + i + "_M", "")).ToString("00");
                        fpExpenseRate_Sheet1.Cells[i, 5].Value = int.Parse(BaseData.XmlHelper.Read(strPath, "/Meter/Parameter/ExpenseRate2_" + i, ""));
                        fpExpenseRate_Sheet1.Cells[i, 0].Value = int.Parse(BaseData.XmlHelper.Read(strPath, "/Meter/Parameter/ExpenseMonth_" + i, ""));
                    }
                    //通信设置
                    fpSerialPort_Sheet1.Cells[0, 0].Value = decimal.Parse(BaseData.XmlHelper.Read(strPath, "/Meter/Parameter/DeviceAddress1", ""));
                    // Baud rate and data format load as ints, while the address just before them
                    // loads as a decimal.
                    fpSerialPort_Sheet1.Cells[0, 1].Value = int.Parse(BaseData.XmlHelper.Read(strPath, "/Meter/Parameter/BaudRate1", ""));
                    fpSerialPort_Sheet1.Cells[0, 2].Value = int.Parse(BaseData.XmlHelper.Read(strPath, "/Meter/Parameter/DataFmart1", ""));
                }
            }
            catch (Exception ex)
            {
                // Rethrown so that the caller shows the localized read error and logs the
                // exception.
                throw ex;
            }
        }

        #endregion

        #region 按钮

        /// <summary>
        /// 系统表格单元格内按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fpSystem_ButtonClicked(object sender, FarPoint.Win.Spread.EditorNotifyEventArgs e)
        {
            try
            {
                // Rows 5 and 6 hold the clock buttons. The update buttons in row 5 send the edited
                // cell value, while the button in row 6 first sets that cell to the PC's current
                // time and then sends it.
                if (e.Row == 5 || e.Row == 6)
                {
                    if (e.Row == 6)
                        fpSystem_Sheet1.Cells[5, 0].Value = DateTime.Now;
                    // The cell value goes through ToString and back through DateTime.Parse in the
                    // current culture before SetMeterDateTime sends it.
                    SetMeterDateTime(DateTime.Parse(fpSystem_Sheet1.Cells[5, 0].Value.ToString()));
                }
            }
            catch (Exception ex)
            {
                BaseData.BaseData.WriteLog(GlobalClass.blWriteLog, "FrmDinRail:fpSystem_ButtonClicked(object sender, FarPoint.Win.Spread.EditorNotifyEventArgs e):" + ex.ToString());
            }
        }

        private void fpExpenseRate_CellDoubleClick(object sender, FarPoint.Win.Spread.CellClickEventArgs e)
        {
            try
            {
                // Reacts only to a double-click on the first column-header row. e.Column picks a
                // time column, and the tariff column right after it is paired with it, so column 2
                // pairs with 3 and column 4 with 5.
                if (e.ColumnHeader && e.Row == 0 && e.Column >= 0)
                {
                    DateTime[] time = new DateTime[12];
                    int[] iMonthlyTariff = new int[12];
                    for (int i = 0; i < 12; i++)
                    {
                        // If the chosen column holds values that are not times, such as the
                        // monthly tariff codes in column 0, the parse throws here. The catch then
                        // shows the full exception.
                        time[i] = DateTime.Parse(fpExpenseRate_Sheet1.Cells[i, e.Column].Value.ToString());
                        iMonthlyTariff[i] = int.Parse(fpExpenseRate_Sheet1.Cells[i, e.Column + 1].Value.ToString());
                    }
                    // FrmRate gets the twelve start times and tariff codes of that set, one per
                    // month row. The arrays are built fresh here, so nothing FrmRate does to them
                    // reaches the grid.
                    FrmRate fm = new FrmRate(time, iMonthlyTariff);
                    fm.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                BaseData.BaseData.WriteLog(GlobalClass.blWriteLog, "FrmDinRail:fpExpenseRate_CellDoubleClick(object sender, FarPoint.Win.Spread.CellClickEventArgs e):" + ex.ToString());
            }
        }

        #endregion

        #endregion

        #endregion
    }
}
