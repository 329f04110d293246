/*
 * Lets the user edit serial-port parameters, starting from static fields on GlobalClass1 and
 * saving them on accept. The constructor builds the designer controls, then copies the current
 * settings into them; the port name is selected later, in the Load handler. Accepting parses the
 * numeric fields, writes all seven values to the executable's appSettings, updates GlobalClass1
 * and closes the form. Errors are shown in a message box, and errors on accept are also logged.
 */
using System;
using System.Windows.Forms;
using System.Configuration;
using BaseData;

namespace DinRail
{
    public partial class FrmSerialPortSetting : Form
    {
        public FrmSerialPortSetting()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because it reads and fills the controls that
            // method creates.
            InitializeComponent2();
        }

        private void InitializeComponent2()
        {
            try
            {

                cbo_PortName.DataSource = BaseData.BaseData.GetSerialPort();
                cbo_BaudRate.Text = GlobalClass1.iBaudRate.ToString();
                cbo_DataBits.Text = GlobalClass1.iDataBits.ToString();
                cbo_StopBits.Text = GlobalClass1.strStopBits.ToString();
                cbo_Parity.Text = GlobalClass1.strParity;
                // NumericUpDown throws if the stored value is outside Minimum–Maximum (100–2000
                // here, 100–3000 for read). The catch then reports it, and the read timeout is
                // left at its designer default.
                nud_WriteTimeOut.Value = GlobalClass1.iWriteTimeOut;
                nud_ReadTimeOut.Value = GlobalClass1.iReadTimeOut;
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.ToString());
            }
        }

        private void FrmSerialPortSetting_Load(object sender, EventArgs e)
        {
            try
            {
                cbo_PortName.Text = GlobalClass1.strPortName;
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.ToString());
            }
        }

        private void btn_Accept_Click(object sender, EventArgs e)
        {
            try
            {
                // Parsing first means a non-numeric entry aborts before anything is written to the
                // config file.
                int iBaudRate = int.Parse(cbo_BaudRate.Text);
                int iDataBits = int.Parse(cbo_DataBits.Text);
                Configuration cfa = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                // Each key must already exist in appSettings. A missing key returns null here and
                // throws, so nothing is saved.
                cfa.AppSettings.Settings["PortName"].Value = cbo_PortName.Text;
                cfa.AppSettings.Settings["BaudRate"].Value = cbo_BaudRate.Text;
                cfa.AppSettings.Settings["DataBits"].Value = cbo_DataBits.Text;
                cfa.AppSettings.Settings["Parity"].Value = cbo_Parity.Text;
                cfa.AppSettings.Settings["StopBits"].Value = cbo_StopBits.Text;
                cfa.AppSettings.Settings["WriteTimeOut"].Value = nud_WriteTimeOut.Value.ToString();
                cfa.AppSettings.Settings["ReadTimeOut"].Value = nud_ReadTimeOut.Value.ToString();
                cfa.Save(ConfigurationSaveMode.Modified);

                // Globals change only after Save succeeds, so a failed save leaves the running
                // settings untouched.
                GlobalClass1.strPortName = cbo_PortName.Text;
                GlobalClass1.iBaudRate = iBaudRate;
                GlobalClass1.iDataBits = iDataBits;
                GlobalClass1.strParity = cbo_Parity.Text;
                GlobalClass1.strStopBits = cbo_StopBits.Text;
                GlobalClass1.iWriteTimeOut = (int)nud_WriteTimeOut.Value;
                GlobalClass1.iReadTimeOut = (int)nud_ReadTimeOut.Value;

                Close();
            }
            catch (Exception exc)
            {
                MessageBox.Show("Set serialport parameters failed !");
                BaseData.BaseData.WriteLog(true, "FrmSerialPortSetting:btn_Accept_Click(object sender, EventArgs e):" + exc.ToString());
            }
        }
    }
}
