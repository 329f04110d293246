namespace DinRail
{
    partial class FrmSerialPortSetting
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.nud_ReadTimeOut = new System.Windows.Forms.NumericUpDown();
            this.nud_WriteTimeOut = new System.Windows.Forms.NumericUpDown();
            this.cbo_Parity = new System.Windows.Forms.ComboBox();
            this.cbo_StopBits = new System.Windows.Forms.ComboBox();
            this.cbo_DataBits = new System.Windows.Forms.ComboBox();
            this.cbo_BaudRate = new System.Windows.Forms.ComboBox();
            this.cbo_PortName = new System.Windows.Forms.ComboBox();
            this.lbl_ReadTimeOut = new System.Windows.Forms.Label();
            this.lbl_WriteTimeOut = new System.Windows.Forms.Label();
            this.lbl_Parity = new System.Windows.Forms.Label();
            this.lbl_StopBits = new System.Windows.Forms.Label();
            this.lbl_DataBits = new System.Windows.Forms.Label();
            this.lbl_BaudRate = new System.Windows.Forms.Label();
            this.lbl_PortName = new System.Windows.Forms.Label();
            this.btn_Accept = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nud_ReadTimeOut)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_WriteTimeOut)).BeginInit();
            this.SuspendLayout();
            // 
            // nud_ReadTimeOut
            // 
            this.nud_ReadTimeOut.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nud_ReadTimeOut.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nud_ReadTimeOut.Location = new System.Drawing.Point(124, 250);
            this.nud_ReadTimeOut.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.nud_ReadTimeOut.Maximum = new decimal(new int[] {
            3000,
            0,
            0,
            0});
            this.nud_ReadTimeOut.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.nud_ReadTimeOut.Name = "nud_ReadTimeOut";
            this.nud_ReadTimeOut.Size = new System.Drawing.Size(199, 21);
            this.nud_ReadTimeOut.TabIndex = 6;
            this.nud_ReadTimeOut.Value = new decimal(new int[] {
            600,
            0,
            0,
            0});
            // 
            // nud_WriteTimeOut
            // 
            this.nud_WriteTimeOut.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nud_WriteTimeOut.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nud_WriteTimeOut.Location = new System.Drawing.Point(124, 221);
            this.nud_WriteTimeOut.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.nud_WriteTimeOut.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.nud_WriteTimeOut.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.nud_WriteTimeOut.Name = "nud_WriteTimeOut";
            this.nud_WriteTimeOut.Size = new System.Drawing.Size(199, 21);
            this.nud_WriteTimeOut.TabIndex = 5;
            this.nud_WriteTimeOut.Value = new decimal(new int[] {
            600,
            0,
            0,
            0});
            // 
            // cbo_Parity
            // 
            this.cbo_Parity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbo_Parity.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbo_Parity.FormattingEnabled = true;
            this.cbo_Parity.Items.AddRange(new object[] {
            "None",
            "Odd",
            "Even"});
            this.cbo_Parity.Location = new System.Drawing.Point(124, 104);
            this.cbo_Parity.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbo_Parity.Name = "cbo_Parity";
            this.cbo_Parity.Size = new System.Drawing.Size(199, 23);
            this.cbo_Parity.TabIndex = 2;
            // 
            // cbo_StopBits
            // 
            this.cbo_StopBits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbo_StopBits.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbo_StopBits.FormattingEnabled = true;
            this.cbo_StopBits.Items.AddRange(new object[] {
            "1",
            "1.5",
            "2"});
            this.cbo_StopBits.Location = new System.Drawing.Point(124, 166);
            this.cbo_StopBits.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbo_StopBits.Name = "cbo_StopBits";
            this.cbo_StopBits.Size = new System.Drawing.Size(199, 23);
            this.cbo_StopBits.TabIndex = 4;
            // 
            // cbo_DataBits
            // 
            this.cbo_DataBits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbo_DataBits.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbo_DataBits.FormattingEnabled = true;
            this.cbo_DataBits.Items.AddRange(new object[] {
            "5",
            "6",
            "7",
            "8"});
            this.cbo_DataBits.Location = new System.Drawing.Point(124, 135);
            this.cbo_DataBits.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbo_DataBits.Name = "cbo_DataBits";
            this.cbo_DataBits.Size = new System.Drawing.Size(199, 23);
            this.cbo_DataBits.TabIndex = 3;
            // 
            // cbo_BaudRate
            // 
            this.cbo_BaudRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbo_BaudRate.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbo_BaudRate.FormattingEnabled = true;
            this.cbo_BaudRate.Items.AddRange(new object[] {
            "1200",
            "2400",
            "4800",
            "9600",
            "19200",
            "38400",
            "57600"});
            this.cbo_BaudRate.Location = new System.Drawing.Point(124, 54);
            this.cbo_BaudRate.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbo_BaudRate.Name = "cbo_BaudRate";
            this.cbo_BaudRate.Size = new System.Drawing.Size(199, 23);
            this.cbo_BaudRate.TabIndex = 1;
            // 
            // cbo_PortName
            // 
            this.cbo_PortName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbo_PortName.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbo_PortName.FormattingEnabled = true;
            this.cbo_PortName.Location = new System.Drawing.Point(124, 23);
            this.cbo_PortName.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbo_PortName.Name = "cbo_PortName";
            this.cbo_PortName.Size = new System.Drawing.Size(199, 23);
            this.cbo_PortName.TabIndex = 0;
            // 
            // lbl_ReadTimeOut
            // 
            this.lbl_ReadTimeOut.AutoSize = true;
            this.lbl_ReadTimeOut.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_ReadTimeOut.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbl_ReadTimeOut.Location = new System.Drawing.Point(33, 254);
            this.lbl_ReadTimeOut.Name = "lbl_ReadTimeOut";
            this.lbl_ReadTimeOut.Size = new System.Drawing.Size(85, 15);
            this.lbl_ReadTimeOut.TabIndex = 15;
            this.lbl_ReadTimeOut.Text = "Read Timeout";
            // 
            // lbl_WriteTimeOut
            // 
            this.lbl_WriteTimeOut.AutoSize = true;
            this.lbl_WriteTimeOut.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_WriteTimeOut.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbl_WriteTimeOut.Location = new System.Drawing.Point(35, 223);
            this.lbl_WriteTimeOut.Name = "lbl_WriteTimeOut";
            this.lbl_WriteTimeOut.Size = new System.Drawing.Size(83, 15);
            this.lbl_WriteTimeOut.TabIndex = 14;
            this.lbl_WriteTimeOut.Text = "Write Timeout";
            // 
            // lbl_Parity
            // 
            this.lbl_Parity.AutoSize = true;
            this.lbl_Parity.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Parity.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbl_Parity.Location = new System.Drawing.Point(81, 107);
            this.lbl_Parity.Name = "lbl_Parity";
            this.lbl_Parity.Size = new System.Drawing.Size(37, 15);
            this.lbl_Parity.TabIndex = 13;
            this.lbl_Parity.Text = "Parity";
            // 
            // lbl_StopBits
            // 
            this.lbl_StopBits.AutoSize = true;
            this.lbl_StopBits.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_StopBits.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbl_StopBits.Location = new System.Drawing.Point(62, 169);
            this.lbl_StopBits.Name = "lbl_StopBits";
            this.lbl_StopBits.Size = new System.Drawing.Size(56, 15);
            this.lbl_StopBits.TabIndex = 12;
            this.lbl_StopBits.Text = "Stop Bits";
            // 
            // lbl_DataBits
            // 
            this.lbl_DataBits.AutoSize = true;
            this.lbl_DataBits.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_DataBits.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbl_DataBits.Location = new System.Drawing.Point(61, 138);
            this.lbl_DataBits.Name = "lbl_DataBits";
            this.lbl_DataBits.Size = new System.Drawing.Size(57, 15);
            this.lbl_DataBits.TabIndex = 11;
            this.lbl_DataBits.Text = "Data Bits";
            // 
            // lbl_BaudRate
            // 
            this.lbl_BaudRate.AutoSize = true;
            this.lbl_BaudRate.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_BaudRate.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbl_BaudRate.Location = new System.Drawing.Point(53, 59);
            this.lbl_BaudRate.Name = "lbl_BaudRate";
            this.lbl_BaudRate.Size = new System.Drawing.Size(65, 15);
            this.lbl_BaudRate.TabIndex = 10;
            this.lbl_BaudRate.Text = "Baud Rate";
            // 
            // lbl_PortName
            // 
            this.lbl_PortName.AutoSize = true;
            this.lbl_PortName.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_PortName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbl_PortName.Location = new System.Drawing.Point(52, 26);
            this.lbl_PortName.Name = "lbl_PortName";
            this.lbl_PortName.Size = new System.Drawing.Size(66, 15);
            this.lbl_PortName.TabIndex = 9;
            this.lbl_PortName.Text = "Port Name";
            // 
            // btn_Accept
            // 
            this.btn_Accept.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Accept.Location = new System.Drawing.Point(218, 288);
            this.btn_Accept.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btn_Accept.Name = "btn_Accept";
            this.btn_Accept.Size = new System.Drawing.Size(105, 30);
            this.btn_Accept.TabIndex = 7;
            this.btn_Accept.Text = "Accept(&A)";
            this.btn_Accept.UseVisualStyleBackColor = true;
            this.btn_Accept.Click += new System.EventHandler(this.btn_Accept_Click);
            // 
            // FrmSerialPortSetting
            // 
            this.AcceptButton = this.btn_Accept;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(357, 341);
            this.Controls.Add(this.btn_Accept);
            this.Controls.Add(this.nud_ReadTimeOut);
            this.Controls.Add(this.nud_WriteTimeOut);
            this.Controls.Add(this.cbo_Parity);
            this.Controls.Add(this.cbo_StopBits);
            this.Controls.Add(this.cbo_DataBits);
            this.Controls.Add(this.cbo_BaudRate);
            this.Controls.Add(this.cbo_PortName);
            this.Controls.Add(this.lbl_ReadTimeOut);
            this.Controls.Add(this.lbl_WriteTimeOut);
            this.Controls.Add(this.lbl_Parity);
            this.Controls.Add(this.lbl_StopBits);
            this.Controls.Add(this.lbl_DataBits);
            this.Controls.Add(this.lbl_BaudRate);
            this.Controls.Add(this.lbl_PortName);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSerialPortSetting";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SerialPort Setup";
            this.Load += new System.EventHandler(this.FrmSerialPortSetting_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nud_ReadTimeOut)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_WriteTimeOut)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.NumericUpDown nud_ReadTimeOut;
        private System.Windows.Forms.NumericUpDown nud_WriteTimeOut;
        private System.Windows.Forms.ComboBox cbo_Parity;
        private System.Windows.Forms.ComboBox cbo_StopBits;
        private System.Windows.Forms.ComboBox cbo_DataBits;
        private System.Windows.Forms.ComboBox cbo_BaudRate;
        private System.Windows.Forms.ComboBox cbo_PortName;
        private System.Windows.Forms.Label lbl_ReadTimeOut;
        private System.Windows.Forms.Label lbl_WriteTimeOut;
        private System.Windows.Forms.Label lbl_Parity;
        private System.Windows.Forms.Label lbl_StopBits;
        private System.Windows.Forms.Label lbl_DataBits;
        private System.Windows.Forms.Label lbl_BaudRate;
        private System.Windows.Forms.Label lbl_PortName;
        private System.Windows.Forms.Button btn_Accept;
    }
}
