using System.Drawing;
using System.Windows.Forms;
using Spread = FarPoint.Win.Spread;

namespace DinRail
{
    partial class FrmDinRail
    {
        /// <summary>
        /// 必需的设计器变量
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设置单元格对齐方式(垂直居中)
        /// </summary>
        private static void AlignCell(Spread.Cell cell, Spread.CellHorizontalAlignment horizontalAlignment)
        {
            cell.HorizontalAlignment = horizontalAlignment;
            cell.VerticalAlignment = Spread.CellVerticalAlignment.Center;
        }

        /// <summary>
        /// 创建费率时间单元格类型
        /// </summary>
        private static Spread.CellType.DateTimeCellType CreateRateTimeCellType(System.ComponentModel.ComponentResourceManager resources, int index)
        {
            Spread.CellType.DateTimeCellType cellType = new Spread.CellType.DateTimeCellType();
            cellType.Calendar = (System.Globalization.Calendar)resources.GetObject("dateTimeCellType" + index + ".Calendar");
            cellType.CalendarSurroundingDaysColor = SystemColors.GrayText;
            cellType.DateDefault = new System.DateTime(2014, 6, 24, 16, 4, 54, 0);
            cellType.DateTimeFormat = Spread.CellType.DateTimeFormat.UserDefined;
            cellType.MaximumTime = System.TimeSpan.Parse("23:59:59.9999999");
            cellType.TimeDefault = new System.DateTime(2014, 6, 24, 16, 4, 54, 0);
            cellType.UserDefinedFormat = "HH:mm";
            return cellType;
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmDinRail));
            System.Globalization.CultureInfo cultureInfo = new System.Globalization.CultureInfo("zh-CN", false);
            Spread.CellType.ComboBoxCellType comboBoxCellType1 = new Spread.CellType.ComboBoxCellType();
            Spread.CellType.TextCellType textCellType1 = new Spread.CellType.TextCellType();
            Spread.CellType.CheckBoxCellType checkBoxCellType1 = new Spread.CellType.CheckBoxCellType();
            Spread.CellType.ComboBoxCellType comboBoxCellType2 = new Spread.CellType.ComboBoxCellType();
            Spread.CellType.NumberCellType numberCellType1 = new Spread.CellType.NumberCellType();
            Spread.CellType.NumberCellType numberCellType2 = new Spread.CellType.NumberCellType();
            Spread.CellType.TextCellType textCellType2 = new Spread.CellType.TextCellType();
            Spread.CellType.NumberCellType numberCellType3 = new Spread.CellType.NumberCellType();
            Spread.CellType.TextCellType textCellType3 = new Spread.CellType.TextCellType();
            Spread.CellType.DateTimeCellType dateTimeCellType1 = new Spread.CellType.DateTimeCellType();
            Spread.CellType.ButtonCellType buttonCellType1 = new Spread.CellType.ButtonCellType();
            Spread.CellType.ButtonCellType buttonCellType2 = new Spread.CellType.ButtonCellType();
            Spread.CellType.ButtonCellType buttonCellType3 = new Spread.CellType.ButtonCellType();
            Spread.CellType.NumberCellType numberCellType4 = new Spread.CellType.NumberCellType();
            Spread.CellType.ComboBoxCellType comboBoxCellType3 = new Spread.CellType.ComboBoxCellType();
            Spread.CellType.ComboBoxCellType comboBoxCellType4 = new Spread.CellType.ComboBoxCellType();
            this.gb_System = new GroupBox();
            this.fpSystem = new Spread.FpSpread();
            this.fpSystem_Sheet1 = new Spread.SheetView();
            this.gb_CommSetting = new GroupBox();
            this.fpSerialPort = new Spread.FpSpread();
            this.fpSerialPort_Sheet1 = new Spread.SheetView();
            this.gb_ExpenseRate = new GroupBox();
            this.fpExpenseRate = new Spread.FpSpread();
            this.fpExpenseRate_Sheet1 = new Spread.SheetView();
            this.btn_Open = new Button();
            this.btn_Default = new Button();
            this.btn_SaveAs = new Button();
            this.btn_Send = new Button();
            this.btn_Receive = new Button();
            this.txt_MeterType = new TextBox();
            this.lbl_MeterType = new Label();
            this.txt_SoftWareVersion = new TextBox();
            this.lbl_SoftwareVersion = new Label();
            this.btn_Zero = new Button();
            this.menuStrip1 = new MenuStrip();
            this.TSMI_Setting = new ToolStripMenuItem();
            this.TSMI_SerialPort = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.TSMI_EN = new ToolStripMenuItem();
            this.TSMI_CN = new ToolStripMenuItem();
            this.TSMI_Monitoring = new ToolStripMenuItem();
            this.nud_DeviceAddress = new NumericUpDown();
            this.cbo_SerialPort = new ComboBox();
            this.lbl_Address = new Label();
            this.lbl_SerialPort = new Label();
            this.gb_System.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fpSystem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fpSystem_Sheet1)).BeginInit();
            this.gb_CommSetting.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fpSerialPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fpSerialPort_Sheet1)).BeginInit();
            this.gb_ExpenseRate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fpExpenseRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fpExpenseRate_Sheet1)).BeginInit();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_DeviceAddress)).BeginInit();
            this.SuspendLayout();
            // 
            // gb_System
            // 
            this.gb_System.Controls.Add(this.fpSystem);
            this.gb_System.Location = new Point(28, 41);
            this.gb_System.Margin = new Padding(3, 4, 3, 4);
            this.gb_System.Name = "gb_System";
            this.gb_System.Padding = new Padding(3, 4, 3, 4);
            this.gb_System.Size = new Size(598, 215);
            this.gb_System.TabIndex = 0;
            this.gb_System.TabStop = false;
            this.gb_System.Text = "系统";
            // 
            // fpSystem
            // 
            this.fpSystem.AccessibleDescription = "fpSystem, Sheet1, Row 0, Column 0, ";
            this.fpSystem.HorizontalScrollBarPolicy = Spread.ScrollBarPolicy.Never;
            this.fpSystem.Location = new Point(26, 30);
            this.fpSystem.Margin = new Padding(3, 4, 3, 4);
            this.fpSystem.Name = "fpSystem";
            this.fpSystem.Sheets.AddRange(new Spread.SheetView[] { this.fpSystem_Sheet1 });
            this.fpSystem.Size = new Size(547, 173);
            this.fpSystem.TabIndex = 1;
            this.fpSystem.VerticalScrollBarPolicy = Spread.ScrollBarPolicy.Never;
            this.fpSystem.ButtonClicked += new Spread.EditorNotifyEventHandler(this.fpSystem_ButtonClicked);
            // 
            // fpSystem_Sheet1
            // 
            this.fpSystem_Sheet1.Reset();
            this.fpSystem_Sheet1.SheetName = "Sheet1";
            this.fpSystem_Sheet1.ReferenceStyle = Spread.Model.ReferenceStyle.R1C1;
            this.fpSystem_Sheet1.ColumnCount = 5;
            this.fpSystem_Sheet1.RowCount = 7;
            //电能脉冲常数
            comboBoxCellType1.ButtonAlign = FarPoint.Win.ButtonAlign.Right;
            comboBoxCellType1.EditorValue = Spread.CellType.EditorValue.ItemData;
            comboBoxCellType1.ItemData = new string[] { "0", "1", "2", "3" };
            comboBoxCellType1.Items = new string[] { "400imp/kWh", "800imp/kWh", "1600imp/kWh", "6400imp/kWh" };
            this.fpSystem_Sheet1.Cells.Get(0, 0).CellType = comboBoxCellType1;
            this.fpSystem_Sheet1.Cells.Get(0, 0).ColumnSpan = 5;
            AlignCell(this.fpSystem_Sheet1.Cells.Get(0, 0), Spread.CellHorizontalAlignment.Left);
            this.fpSystem_Sheet1.Cells.Get(0, 0).Locked = true;
            this.fpSystem_Sheet1.Cells.Get(0, 0).Value = "";
            AlignCell(this.fpSystem_Sheet1.Cells.Get(0, 1), Spread.CellHorizontalAlignment.Center);
            AlignCell(this.fpSystem_Sheet1.Cells.Get(0, 2), Spread.CellHorizontalAlignment.Center);
            this.fpSystem_Sheet1.Cells.Get(0, 4).CellType = textCellType1;
            AlignCell(this.fpSystem_Sheet1.Cells.Get(0, 4), Spread.CellHorizontalAlignment.Center);
            this.fpSystem_Sheet1.Cells.Get(0, 4).Locked = true;
            this.fpSystem_Sheet1.Cells.Get(0, 4).Value = "s";
            //循环显示
            this.fpSystem_Sheet1.Cells.Get(1, 0).CellType = checkBoxCellType1;
            this.fpSystem_Sheet1.Cells.Get(1, 0).ColumnSpan = 5;
            AlignCell(this.fpSystem_Sheet1.Cells.Get(1, 0), Spread.CellHorizontalAlignment.Center);
            AlignCell(this.fpSystem_Sheet1.Cells.Get(1, 1), Spread.CellHorizontalAlignment.Center);
            AlignCell(this.fpSystem_Sheet1.Cells.Get(1, 2), Spread.CellHorizontalAlignment.Center);
            //上电显示界面
            comboBoxCellType2.ButtonAlign = FarPoint.Win.ButtonAlign.Right;
            comboBoxCellType2.EditorValue = Spread.CellType.EditorValue.ItemData;
            comboBoxCellType2.ItemData = new string[] { "0", "1", "2", "3", "4", "5", "6", "7" };
            comboBoxCellType2.Items = new string[] { "0-U", "1-I", "2-F", "3-P", "4-Q", "5-S", "6-PF", "7-EN" };
            this.fpSystem_Sheet1.Cells.Get(2, 0).CellType = comboBoxCellType2;
            this.fpSystem_Sheet1.Cells.Get(2, 0).ColumnSpan = 5;
            AlignCell(this.fpSystem_Sheet1.Cells.Get(2, 0), Spread.CellHorizontalAlignment.Left);
            AlignCell(this.fpSystem_Sheet1.Cells.Get(2, 1), Spread.CellHorizontalAlignment.Center);
            AlignCell(this.fpSystem_Sheet1.Cells.Get(2, 2), Spread.CellHorizontalAlignment.Center);
            //CT
            numberCellType1.DecimalPlaces = 0;
            numberCellType1.MaximumValue = 9999D;
            numberCellType1.MinimumValue = 1D;
            numberCellType1.SpinButton = true;
            this.fpSystem_Sheet1.Cells.Get(3, 0).CellType = numberCellType1;
            this.fpSystem_Sheet1.Cells.Get(3, 0).ColumnSpan = 5;
            AlignCell(this.fpSystem_Sheet1.Cells.Get(3, 0), Spread.CellHorizontalAlignment.Center);
            //电能自动抄表
            numberCellType2.DecimalPlaces = 0;
            numberCellType2.MaximumValue = 28D;
            numberCellType2.MinimumValue = 1D;
            numberCellType2.NullDisplay = "1~28";
            numberCellType2.SpinButton = true;
            this.fpSystem_Sheet1.Cells.Get(4, 0).CellType = numberCellType2;
            AlignCell(this.fpSystem_Sheet1.Cells.Get(4, 0), Spread.CellHorizontalAlignment.Center);
            this.fpSystem_Sheet1.Cells.Get(4, 1).CellType = textCellType2;
            AlignCell(this.fpSystem_Sheet1.Cells.Get(4, 1), Spread.CellHorizontalAlignment.Left);
            this.fpSystem_Sheet1.Cells.Get(4, 1).Locked = true;
            this.fpSystem_Sheet1.Cells.Get(4, 1).Value = "日";
            numberCellType3.DecimalPlaces = 0;
            numberCellType3.MaximumValue = 23D;
            numberCellType3.MinimumValue = 0D;
            numberCellType3.NullDisplay = "0~23";
            numberCellType3.SpinButton = true;
            this.fpSystem_Sheet1.Cells.Get(4, 2).CellType = numberCellType3;
            AlignCell(this.fpSystem_Sheet1.Cells.Get(4, 2), Spread.CellHorizontalAlignment.Center);
            this.fpSystem_Sheet1.Cells.Get(4, 3).CellType = textCellType3;
            this.fpSystem_Sheet1.Cells.Get(4, 3).ColumnSpan = 2;
            AlignCell(this.fpSystem_Sheet1.Cells.Get(4, 3), Spread.CellHorizontalAlignment.Left);
            this.fpSystem_Sheet1.Cells.Get(4, 3).Locked = true;
            this.fpSystem_Sheet1.Cells.Get(4, 3).Value = "时";
            //实时时钟
            dateTimeCellType1.Calendar = (System.Globalization.Calendar)resources.GetObject("dateTimeCellType1.Calendar");
            dateTimeCellType1.CalendarSurroundingDaysColor = SystemColors.GrayText;
            dateTimeCellType1.DateDefault = new System.DateTime(2014, 6, 20, 9, 40, 10, 0);
            dateTimeCellType1.DateTimeFormat = Spread.CellType.DateTimeFormat.UserDefined;
            dateTimeCellType1.DropDownButton = true;
            dateTimeCellType1.MaximumTime = System.TimeSpan.Parse("23:59:59.9999999");
            dateTimeCellType1.TimeDefault = new System.DateTime(2014, 6, 20, 9, 40, 10, 0);
            dateTimeCellType1.UserDefinedFormat = "yyyy-MM-dd HH:mm:ss";
            dateTimeCellType1.WordWrap = true;
            this.fpSystem_Sheet1.Cells.Get(5, 0).CellType = dateTimeCellType1;
            this.fpSystem_Sheet1.Cells.Get(5, 0).ColumnSpan = 3;
            AlignCell(this.fpSystem_Sheet1.Cells.Get(5, 0), Spread.CellHorizontalAlignment.Center);
            AlignCell(this.fpSystem_Sheet1.Cells.Get(5, 1), Spread.CellHorizontalAlignment.Center);
            buttonCellType1.ButtonColor2 = SystemColors.ButtonFace;
            buttonCellType1.Text = "更新";
            this.fpSystem_Sheet1.Cells.Get(5, 2).CellType = buttonCellType1;
            AlignCell(this.fpSystem_Sheet1.Cells.Get(5, 2), Spread.CellHorizontalAlignment.Center);
            buttonCellType2.ButtonColor2 = SystemColors.ButtonFace;
            buttonCellType2.Text = "更新";
            this.fpSystem_Sheet1.Cells.Get(5, 3).CellType = buttonCellType2;
            this.fpSystem_Sheet1.Cells.Get(5, 3).ColumnSpan = 2;
            buttonCellType3.ButtonColor2 = SystemColors.ButtonFace;
            buttonCellType3.Text = "与PC时间同步";
            this.fpSystem_Sheet1.Cells.Get(6, 0).CellType = buttonCellType3;
            this.fpSystem_Sheet1.Cells.Get(6, 0).ColumnSpan = 5;
            AlignCell(this.fpSystem_Sheet1.Cells.Get(6, 0), Spread.CellHorizontalAlignment.Center);
            AlignCell(this.fpSystem_Sheet1.Cells.Get(6, 1), Spread.CellHorizontalAlignment.Center);
            AlignCell(this.fpSystem_Sheet1.Cells.Get(6, 2), Spread.CellHorizontalAlignment.Center);
            //表头与行列尺寸
            this.fpSystem_Sheet1.ColumnHeader.Rows.Get(0).Height = 22F;
            this.fpSystem_Sheet1.ColumnHeader.Visible = false;
            this.fpSystem_Sheet1.Columns.Get(0).Width = 77F;
            this.fpSystem_Sheet1.Columns.Get(1).Width = 70F;
            this.fpSystem_Sheet1.Columns.Get(2).Width = 66F;
            this.fpSystem_Sheet1.Columns.Get(3).Width = 55F;
            this.fpSystem_Sheet1.Columns.Get(4).Width = 15F;
            string[] systemRowLabels = new string[] { "电能脉冲常数", "循环显示", "上电显示界面", "CT", "电能自动抄表(每月)", "实时时钟" };
            float[] systemRowHeights = new float[] { 24F, 24F, 24F, 25F, 24F, 24F, 24F };
            for (int i = 0; i < 7; i++)
            {
                this.fpSystem_Sheet1.RowHeader.Cells.Get(i, 0).HorizontalAlignment = Spread.CellHorizontalAlignment.Left;
            }
            for (int i = 0; i < systemRowLabels.Length; i++)
            {
                this.fpSystem_Sheet1.RowHeader.Cells.Get(i, 0).Value = systemRowLabels[i];
            }
            this.fpSystem_Sheet1.RowHeader.Cells.Get(5, 0).RowSpan = 2;
            this.fpSystem_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.fpSystem_Sheet1.RowHeader.Columns.Get(0).Width = 260F;
            for (int i = 0; i < systemRowHeights.Length; i++)
            {
                this.fpSystem_Sheet1.Rows.Get(i).Height = systemRowHeights[i];
                if (i < systemRowLabels.Length)
                    this.fpSystem_Sheet1.Rows.Get(i).Label = systemRowLabels[i];
            }
            this.fpSystem_Sheet1.ReferenceStyle = Spread.Model.ReferenceStyle.A1;
            // 
            // gb_CommSetting
            // 
            this.gb_CommSetting.Controls.Add(this.fpSerialPort);
            this.gb_CommSetting.Location = new Point(28, 643);
            this.gb_CommSetting.Margin = new Padding(3, 4, 3, 4);
            this.gb_CommSetting.Name = "gb_CommSetting";
            this.gb_CommSetting.Padding = new Padding(3, 4, 3, 4);
            this.gb_CommSetting.Size = new Size(375, 87);
            this.gb_CommSetting.TabIndex = 0;
            this.gb_CommSetting.TabStop = false;
            this.gb_CommSetting.Text = "通信";
            // 
            // fpSerialPort
            // 
            this.fpSerialPort.AccessibleDescription = "fpSerialPort, Sheet1, Row 0, Column 0, ";
            this.fpSerialPort.HorizontalScrollBarPolicy = Spread.ScrollBarPolicy.Never;
            this.fpSerialPort.Location = new Point(19, 23);
            this.fpSerialPort.Margin = new Padding(3, 4, 3, 4);
            this.fpSerialPort.Name = "fpSerialPort";
            this.fpSerialPort.Sheets.AddRange(new Spread.SheetView[] { this.fpSerialPort_Sheet1 });
            this.fpSerialPort.Size = new Size(339, 54);
            this.fpSerialPort.TabIndex = 1;
            this.fpSerialPort.VerticalScrollBarPolicy = Spread.ScrollBarPolicy.Never;
            // 
            // fpSerialPort_Sheet1
            // 
            this.fpSerialPort_Sheet1.Reset();
            this.fpSerialPort_Sheet1.SheetName = "Sheet1";
            this.fpSerialPort_Sheet1.ReferenceStyle = Spread.Model.ReferenceStyle.R1C1;
            this.fpSerialPort_Sheet1.ColumnCount = 3;
            this.fpSerialPort_Sheet1.RowCount = 1;
            //地址
            numberCellType4.DecimalPlaces = 0;
            numberCellType4.MaximumValue = 247D;
            numberCellType4.MinimumValue = 1D;
            numberCellType4.SpinButton = true;
            this.fpSerialPort_Sheet1.Cells.Get(0, 0).CellType = numberCellType4;
            AlignCell(this.fpSerialPort_Sheet1.Cells.Get(0, 0), Spread.CellHorizontalAlignment.Left);
            //波特率
            comboBoxCellType3.ButtonAlign = FarPoint.Win.ButtonAlign.Right;
            comboBoxCellType3.EditorValue = Spread.CellType.EditorValue.ItemData;
            comboBoxCellType3.ItemData = new string[] { "0", "1", "2", "3", "4", "5" };
            comboBoxCellType3.Items = new string[] { "300", "600", "1200", "2400", "4800", "9600" };
            this.fpSerialPort_Sheet1.Cells.Get(0, 1).CellType = comboBoxCellType3;
            AlignCell(this.fpSerialPort_Sheet1.Cells.Get(0, 1), Spread.CellHorizontalAlignment.Left);
            //数据格式
            comboBoxCellType4.ButtonAlign = FarPoint.Win.ButtonAlign.Right;
            comboBoxCellType4.EditorValue = Spread.CellType.EditorValue.ItemData;
            comboBoxCellType4.ItemData = new string[] { "0", "1", "2", "3" };
            comboBoxCellType4.Items = new string[] { "N,8,1", "E,8,1", "O,8,1", "N,8,2" };
            this.fpSerialPort_Sheet1.Cells.Get(0, 2).CellType = comboBoxCellType4;
            AlignCell(this.fpSerialPort_Sheet1.Cells.Get(0, 2), Spread.CellHorizontalAlignment.Left);
            string[] serialPortColumnLabels = new string[] { "地址", "波特率", "数据格式" };
            for (int i = 0; i < serialPortColumnLabels.Length; i++)
            {
                this.fpSerialPort_Sheet1.ColumnHeader.Cells.Get(0, i).Value = serialPortColumnLabels[i];
            }
            this.fpSerialPort_Sheet1.ColumnHeader.Rows.Get(0).Height = 25F;
            for (int i = 0; i < serialPortColumnLabels.Length; i++)
            {
                this.fpSerialPort_Sheet1.Columns.Get(i).Label = serialPortColumnLabels[i];
                this.fpSerialPort_Sheet1.Columns.Get(i).Width = 100F;
            }
            this.fpSerialPort_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.fpSerialPort_Sheet1.Rows.Get(0).Height = 25F;
            this.fpSerialPort_Sheet1.ReferenceStyle = Spread.Model.ReferenceStyle.A1;
            // 
            // gb_ExpenseRate
            // 
            this.gb_ExpenseRate.Controls.Add(this.fpExpenseRate);
            this.gb_ExpenseRate.Location = new Point(28, 271);
            this.gb_ExpenseRate.Margin = new Padding(3, 4, 3, 4);
            this.gb_ExpenseRate.Name = "gb_ExpenseRate";
            this.gb_ExpenseRate.Padding = new Padding(3, 4, 3, 4);
            this.gb_ExpenseRate.Size = new Size(628, 346);
            this.gb_ExpenseRate.TabIndex = 0;
            this.gb_ExpenseRate.TabStop = false;
            this.gb_ExpenseRate.Text = "费率";
            // 
            // fpExpenseRate
            // 
            this.fpExpenseRate.AccessibleDescription = "fpExpenseRate, Sheet1, Row 0, Column 0, ";
            this.fpExpenseRate.HorizontalScrollBarPolicy = Spread.ScrollBarPolicy.Never;
            this.fpExpenseRate.Location = new Point(17, 28);
            this.fpExpenseRate.Margin = new Padding(3, 4, 3, 4);
            this.fpExpenseRate.Name = "fpExpenseRate";
            this.fpExpenseRate.Sheets.AddRange(new Spread.SheetView[] { this.fpExpenseRate_Sheet1 });
            this.fpExpenseRate.Size = new Size(595, 304);
            this.fpExpenseRate.TabIndex = 56;
            this.fpExpenseRate.VerticalScrollBarPolicy = Spread.ScrollBarPolicy.Never;
            this.fpExpenseRate.CellDoubleClick += new Spread.CellClickEventHandler(this.fpExpenseRate_CellDoubleClick);
            // 
            // fpExpenseRate_Sheet1
            // 
            this.fpExpenseRate_Sheet1.Reset();
            this.fpExpenseRate_Sheet1.SheetName = "Sheet1";
            this.fpExpenseRate_Sheet1.ReferenceStyle = Spread.Model.ReferenceStyle.R1C1;
            this.fpExpenseRate_Sheet1.ColumnCount = 6;
            this.fpExpenseRate_Sheet1.ColumnHeader.RowCount = 3;
            this.fpExpenseRate_Sheet1.RowCount = 12;
            //每月一行：月费率、月份、两套日费率的时间和类型
            for (int i = 0; i < 12; i++)
            {
                AlignCell(this.fpExpenseRate_Sheet1.Cells.Get(i, 0), Spread.CellHorizontalAlignment.Left);

                Spread.Cell monthCell = this.fpExpenseRate_Sheet1.Cells.Get(i, 1);
                monthCell.BackColor = Color.AliceBlue;
                monthCell.HorizontalAlignment = Spread.CellHorizontalAlignment.Center;
                monthCell.Locked = true;
                System.Globalization.NumberFormatInfo numberFormatInfo = (System.Globalization.NumberFormatInfo)cultureInfo.NumberFormat.Clone();
                numberFormatInfo.CurrencySymbol = "¥";
                numberFormatInfo.NumberDecimalDigits = 0;
                numberFormatInfo.NumberGroupSizes = new int[] { 0 };
                monthCell.ParseFormatInfo = numberFormatInfo;
                monthCell.ParseFormatString = "n";
                monthCell.Value = i + 1;
                monthCell.VerticalAlignment = Spread.CellVerticalAlignment.Center;

                this.fpExpenseRate_Sheet1.Cells.Get(i, 2).CellType = CreateRateTimeCellType(resources, 2 + i * 2);
                AlignCell(this.fpExpenseRate_Sheet1.Cells.Get(i, 2), Spread.CellHorizontalAlignment.Center);
                AlignCell(this.fpExpenseRate_Sheet1.Cells.Get(i, 3), Spread.CellHorizontalAlignment.Center);
                this.fpExpenseRate_Sheet1.Cells.Get(i, 4).CellType = CreateRateTimeCellType(resources, 3 + i * 2);
                AlignCell(this.fpExpenseRate_Sheet1.Cells.Get(i, 4), Spread.CellHorizontalAlignment.Center);
                AlignCell(this.fpExpenseRate_Sheet1.Cells.Get(i, 5), Spread.CellHorizontalAlignment.Center);
            }
            //表头
            this.fpExpenseRate_Sheet1.ColumnHeader.Cells.Get(0, 0).RowSpan = 3;
            this.fpExpenseRate_Sheet1.ColumnHeader.Cells.Get(0, 0).Value = "月费率";
            this.fpExpenseRate_Sheet1.ColumnHeader.Cells.Get(0, 1).ColumnSpan = 5;
            this.fpExpenseRate_Sheet1.ColumnHeader.Cells.Get(0, 1).Value = "日费率";
            this.fpExpenseRate_Sheet1.ColumnHeader.Cells.Get(0, 2).Value = "日费率";
            this.fpExpenseRate_Sheet1.ColumnHeader.Cells.Get(0, 4).Value = "第二套";
            this.fpExpenseRate_Sheet1.ColumnHeader.Cells.Get(1, 1).RowSpan = 2;
            this.fpExpenseRate_Sheet1.ColumnHeader.Cells.Get(1, 2).ColumnSpan = 2;
            this.fpExpenseRate_Sheet1.ColumnHeader.Cells.Get(1, 2).Value = "第一套";
            this.fpExpenseRate_Sheet1.ColumnHeader.Cells.Get(1, 3).Value = "类型";
            this.fpExpenseRate_Sheet1.ColumnHeader.Cells.Get(1, 4).ColumnSpan = 2;
            this.fpExpenseRate_Sheet1.ColumnHeader.Cells.Get(1, 4).Value = "第二套";
            this.fpExpenseRate_Sheet1.ColumnHeader.Cells.Get(1, 5).Value = "类型";
            this.fpExpenseRate_Sheet1.ColumnHeader.Cells.Get(2, 2).Value = "时间";
            this.fpExpenseRate_Sheet1.ColumnHeader.Cells.Get(2, 3).Value = "类型";
            this.fpExpenseRate_Sheet1.ColumnHeader.Cells.Get(2, 4).Value = "时间";
            this.fpExpenseRate_Sheet1.ColumnHeader.Cells.Get(2, 5).Value = "类型";
            this.fpExpenseRate_Sheet1.Columns.Get(0).Width = 100F;
            this.fpExpenseRate_Sheet1.Columns.Get(1).Width = 38F;
            this.fpExpenseRate_Sheet1.Columns.Get(2).Label = "时间";
            this.fpExpenseRate_Sheet1.Columns.Get(2).Width = 100F;
            this.fpExpenseRate_Sheet1.Columns.Get(3).Label = "类型";
            this.fpExpenseRate_Sheet1.Columns.Get(3).Width = 100F;
            this.fpExpenseRate_Sheet1.Columns.Get(4).Label = "时间";
            this.fpExpenseRate_Sheet1.Columns.Get(4).Width = 100F;
            this.fpExpenseRate_Sheet1.Columns.Get(5).Label = "类型";
            this.fpExpenseRate_Sheet1.Columns.Get(5).Width = 100F;
            this.fpExpenseRate_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.fpExpenseRate_Sheet1.RowHeader.Columns.Get(0).Width = 53F;
            this.fpExpenseRate_Sheet1.ReferenceStyle = Spread.Model.ReferenceStyle.A1;
            // 
            // btn_Open
            // 
            this.btn_Open.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btn_Open.ImeMode = ImeMode.NoControl;
            this.btn_Open.Location = new Point(671, 499);
            this.btn_Open.Margin = new Padding(3, 5, 3, 5);
            this.btn_Open.Name = "btn_Open";
            this.btn_Open.Size = new Size(101, 36);
            this.btn_Open.TabIndex = 48;
            this.btn_Open.Text = "打开";
            this.btn_Open.UseVisualStyleBackColor = true;
            this.btn_Open.Click += new System.EventHandler(this.btn_Open_Click);
            // 
            // btn_Default
            // 
            this.btn_Default.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btn_Default.ImeMode = ImeMode.NoControl;
            this.btn_Default.Location = new Point(671, 592);
            this.btn_Default.Margin = new Padding(3, 5, 3, 5);
            this.btn_Default.Name = "btn_Default";
            this.btn_Default.Size = new Size(101, 36);
            this.btn_Default.TabIndex = 49;
            this.btn_Default.Text = "默认值";
            this.btn_Default.UseVisualStyleBackColor = true;
            this.btn_Default.Visible = false;
            // 
            // btn_SaveAs
            // 
            this.btn_SaveAs.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btn_SaveAs.ImeMode = ImeMode.NoControl;
            this.btn_SaveAs.Location = new Point(671, 546);
            this.btn_SaveAs.Margin = new Padding(3, 5, 3, 5);
            this.btn_SaveAs.Name = "btn_SaveAs";
            this.btn_SaveAs.Size = new Size(101, 36);
            this.btn_SaveAs.TabIndex = 47;
            this.btn_SaveAs.Text = "另存为";
            this.btn_SaveAs.UseVisualStyleBackColor = true;
            this.btn_SaveAs.Click += new System.EventHandler(this.btn_SaveAs_Click);
            // 
            // btn_Send
            // 
            this.btn_Send.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btn_Send.ImeMode = ImeMode.NoControl;
            this.btn_Send.Location = new Point(671, 638);
            this.btn_Send.Margin = new Padding(3, 5, 3, 5);
            this.btn_Send.Name = "btn_Send";
            this.btn_Send.Size = new Size(101, 36);
            this.btn_Send.TabIndex = 45;
            this.btn_Send.Text = "下载";
            this.btn_Send.UseVisualStyleBackColor = true;
            this.btn_Send.Click += new System.EventHandler(this.btn_Send_Click);
            // 
            // btn_Receive
            // 
            this.btn_Receive.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btn_Receive.ImeMode = ImeMode.NoControl;
            this.btn_Receive.Location = new Point(671, 684);
            this.btn_Receive.Margin = new Padding(3, 5, 3, 5);
            this.btn_Receive.Name = "btn_Receive";
            this.btn_Receive.Size = new Size(101, 36);
            this.btn_Receive.TabIndex = 46;
            this.btn_Receive.Text = "上传";
            this.btn_Receive.UseVisualStyleBackColor = true;
            this.btn_Receive.Click += new System.EventHandler(this.btn_Receive_Click);
            // 
            // txt_MeterType
            // 
            this.txt_MeterType.Location = new Point(492, 661);
            this.txt_MeterType.Margin = new Padding(3, 5, 3, 5);
            this.txt_MeterType.Name = "txt_MeterType";
            this.txt_MeterType.ReadOnly = true;
            this.txt_MeterType.Size = new Size(164, 21);
            this.txt_MeterType.TabIndex = 53;
            // 
            // lbl_MeterType
            // 
            this.lbl_MeterType.AutoSize = true;
            this.lbl_MeterType.ImeMode = ImeMode.NoControl;
            this.lbl_MeterType.Location = new Point(421, 666);
            this.lbl_MeterType.Name = "lbl_MeterType";
            this.lbl_MeterType.Size = new Size(55, 15);
            this.lbl_MeterType.TabIndex = 52;
            this.lbl_MeterType.Text = "仪表型号";
            // 
            // txt_SoftWareVersion
            // 
            this.txt_SoftWareVersion.Location = new Point(492, 697);
            this.txt_SoftWareVersion.Margin = new Padding(3, 5, 3, 5);
            this.txt_SoftWareVersion.Name = "txt_SoftWareVersion";
            this.txt_SoftWareVersion.ReadOnly = true;
            this.txt_SoftWareVersion.Size = new Size(164, 21);
            this.txt_SoftWareVersion.TabIndex = 51;
            // 
            // lbl_SoftwareVersion
            // 
            this.lbl_SoftwareVersion.AutoSize = true;
            this.lbl_SoftwareVersion.ImeMode = ImeMode.NoControl;
            this.lbl_SoftwareVersion.Location = new Point(424, 703);
            this.lbl_SoftwareVersion.Name = "lbl_SoftwareVersion";
            this.lbl_SoftwareVersion.Size = new Size(55, 15);
            this.lbl_SoftwareVersion.TabIndex = 50;
            this.lbl_SoftwareVersion.Text = "软件版本";
            // 
            // btn_Zero
            // 
            this.btn_Zero.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btn_Zero.Location = new Point(671, 454);
            this.btn_Zero.Margin = new Padding(3, 4, 3, 4);
            this.btn_Zero.Name = "btn_Zero";
            this.btn_Zero.Size = new Size(101, 36);
            this.btn_Zero.TabIndex = 54;
            this.btn_Zero.Text = "电能清零";
            this.btn_Zero.UseVisualStyleBackColor = true;
            this.btn_Zero.Click += new System.EventHandler(this.btn_Zero_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
            this.TSMI_Setting,
            this.TSMI_Monitoring});
            this.menuStrip1.Location = new Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new Padding(7, 2, 0, 2);
            this.menuStrip1.Size = new Size(784, 25);
            this.menuStrip1.TabIndex = 55;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // TSMI_Setting
            // 
            this.TSMI_Setting.DropDownItems.AddRange(new ToolStripItem[] {
            this.TSMI_SerialPort,
            this.toolStripSeparator1,
            this.TSMI_EN,
            this.TSMI_CN});
            this.TSMI_Setting.Name = "TSMI_Setting";
            this.TSMI_Setting.Size = new Size(44, 21);
            this.TSMI_Setting.Text = "设置";
            // 
            // TSMI_SerialPort
            // 
            this.TSMI_SerialPort.Name = "TSMI_SerialPort";
            this.TSMI_SerialPort.Size = new Size(124, 22);
            this.TSMI_SerialPort.Text = "串口设置";
            this.TSMI_SerialPort.Click += new System.EventHandler(this.TSMI_SerialPort_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(121, 6);
            // 
            // TSMI_EN
            // 
            this.TSMI_EN.Name = "TSMI_EN";
            this.TSMI_EN.Size = new Size(124, 22);
            this.TSMI_EN.Text = "英文";
            this.TSMI_EN.Click += new System.EventHandler(this.TSMI_EN_Click);
            // 
            // TSMI_CN
            // 
            this.TSMI_CN.Name = "TSMI_CN";
            this.TSMI_CN.Size = new Size(124, 22);
            this.TSMI_CN.Text = "中文";
            this.TSMI_CN.Click += new System.EventHandler(this.TSMI_CN_Click);
            // 
            // TSMI_Monitoring
            // 
            this.TSMI_Monitoring.Name = "TSMI_Monitoring";
            this.TSMI_Monitoring.Size = new Size(68, 21);
            this.TSMI_Monitoring.Text = "监测信息";
            this.TSMI_Monitoring.Click += new System.EventHandler(this.TSMI_Monitoring_Click);
            // 
            // nud_DeviceAddress
            // 
            this.nud_DeviceAddress.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.nud_DeviceAddress.Location = new Point(620, 1);
            this.nud_DeviceAddress.Margin = new Padding(3, 5, 3, 5);
            this.nud_DeviceAddress.Maximum = new decimal(new int[] { 247, 0, 0, 0 });
            this.nud_DeviceAddress.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nud_DeviceAddress.Name = "nud_DeviceAddress";
            this.nud_DeviceAddress.Size = new Size(66, 21);
            this.nud_DeviceAddress.TabIndex = 59;
            this.nud_DeviceAddress.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // cbo_SerialPort
            // 
            this.cbo_SerialPort.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.cbo_SerialPort.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbo_SerialPort.FormattingEnabled = true;
            this.cbo_SerialPort.Location = new Point(476, 1);
            this.cbo_SerialPort.Margin = new Padding(3, 5, 3, 5);
            this.cbo_SerialPort.Name = "cbo_SerialPort";
            this.cbo_SerialPort.Size = new Size(94, 23);
            this.cbo_SerialPort.TabIndex = 58;
            this.cbo_SerialPort.Visible = false;
            // 
            // lbl_Address
            // 
            this.lbl_Address.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.lbl_Address.AutoSize = true;
            this.lbl_Address.BackColor = Color.LightBlue;
            this.lbl_Address.Location = new Point(586, 6);
            this.lbl_Address.Name = "lbl_Address";
            this.lbl_Address.Size = new Size(31, 15);
            this.lbl_Address.TabIndex = 56;
            this.lbl_Address.Text = "地址";
            // 
            // lbl_SerialPort
            // 
            this.lbl_SerialPort.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.lbl_SerialPort.AutoSize = true;
            this.lbl_SerialPort.BackColor = Color.LightBlue;
            this.lbl_SerialPort.Location = new Point(441, 8);
            this.lbl_SerialPort.Name = "lbl_SerialPort";
            this.lbl_SerialPort.Size = new Size(31, 15);
            this.lbl_SerialPort.TabIndex = 57;
            this.lbl_SerialPort.Text = "串口";
            this.lbl_SerialPort.Visible = false;
            // 
            // FrmDinRail
            // 
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Window;
            this.ClientSize = new Size(784, 748);
            this.Controls.Add(this.nud_DeviceAddress);
            this.Controls.Add(this.gb_ExpenseRate);
            this.Controls.Add(this.cbo_SerialPort);
            this.Controls.Add(this.lbl_Address);
            this.Controls.Add(this.lbl_SerialPort);
            this.Controls.Add(this.btn_Zero);
            this.Controls.Add(this.txt_MeterType);
            this.Controls.Add(this.lbl_MeterType);
            this.Controls.Add(this.txt_SoftWareVersion);
            this.Controls.Add(this.lbl_SoftwareVersion);
            this.Controls.Add(this.btn_Open);
            this.Controls.Add(this.btn_Default);
            this.Controls.Add(this.btn_SaveAs);
            this.Controls.Add(this.btn_Send);
            this.Controls.Add(this.btn_Receive);
            this.Controls.Add(this.gb_CommSetting);
            this.Controls.Add(this.gb_System);
            this.Controls.Add(this.menuStrip1);
            this.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MainMenuStrip = this.menuStrip1;
            this.Margin = new Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.Name = "FrmDinRail";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "导轨安装式电能表";
            this.Load += new System.EventHandler(this.FrmDinRail_Load);
            this.FormClosing += new FormClosingEventHandler(this.FrmDinRail_FormClosing);
            this.gb_System.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fpSystem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fpSystem_Sheet1)).EndInit();
            this.gb_CommSetting.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fpSerialPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fpSerialPort_Sheet1)).EndInit();
            this.gb_ExpenseRate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fpExpenseRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fpExpenseRate_Sheet1)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_DeviceAddress)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private GroupBox gb_System;
        private GroupBox gb_CommSetting;
        private GroupBox gb_ExpenseRate;
        private Spread.FpSpread fpSerialPort;
        private Spread.SheetView fpSerialPort_Sheet1;
        private Spread.FpSpread fpSystem;
        private Spread.SheetView fpSystem_Sheet1;
        private Button btn_Open;
        private Button btn_Default;
        private Button btn_SaveAs;
        private Button btn_Send;
        private Button btn_Receive;
        private TextBox txt_MeterType;
        private Label lbl_MeterType;
        private TextBox txt_SoftWareVersion;
        private Label lbl_SoftwareVersion;
        private Button btn_Zero;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem TSMI_Setting;
        private NumericUpDown nud_DeviceAddress;
        private ComboBox cbo_SerialPort;
        private Label lbl_Address;
        private Label lbl_SerialPort;
        private ToolStripMenuItem TSMI_Monitoring;
        private ToolStripMenuItem TSMI_SerialPort;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem TSMI_EN;
        private ToolStripMenuItem TSMI_CN;
        private Spread.FpSpread fpExpenseRate;
        private Spread.SheetView fpExpenseRate_Sheet1;
    }
}
