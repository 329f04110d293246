/*
 * Holds process-wide static state: language and culture strings, logging and user/factory flags,
 * curve colours, a shared instance of each communication class (32 for IEC 104), an energy
 * formatting helper, and default connection parameters in GlobalClass1. Everything is created at
 * type initialization and shared by every caller.
 */
using System.Drawing;
using BasicCommunication;

namespace BaseData
{
    /// <summary>
    /// 全局变量:程序设置、曲线颜色和通信对象
    /// </summary>
    public class GlobalClass
    {
        /// <summary>
        /// 程序语言(en-US、zh-CN),由配置文件读取
        /// </summary>
        public static string strLanguage = "en-US";
        /// <summary>
        /// 后台线程的区域性
        /// </summary>
        public static string strCulture = "en-US";
        /// <summary>
        /// 是否写日志
        /// </summary>
        public static bool blWriteLog = false;
        /// <summary>
        /// 用户模式(true),工厂模式(false)
        /// </summary>
        public static bool blUserModel = true;

        public static Color color_Ua = Color.Yellow;
        public static Color color_Ub = Color.Green;
        public static Color color_Uc = Color.Red;
        public static Color color_Ib = Color.Blue;
        public static Color color_Ic = Color.Purple;

        /// <summary>
        /// Modbus RTU 串口通信对象
        /// </summary>
        public static ModbusRTU mdbs = new ModbusRTU();
        /// <summary>
        /// Modbus TCP 通信对象
        /// </summary>
        public static ModbusTCP mdbsTcpIP = new ModbusTCP();
        /// <summary>
        /// IEC 60870-5-101 串口通信对象
        /// </summary>
        public static IEC101 iec101 = new IEC101();
        /// <summary>
        /// IEC 60870-5-104 通信对象,每行(每台仪表)一个
        /// </summary>
        public static IEC104[] iec104 = NewIEC104(32);
        /// <summary>
        /// IEC 60870-5-104 参数读取用的通信对象
        /// </summary>
        public static IEC104 iec1043 = new IEC104();

        private static IEC104[] NewIEC104(int iCount)
        {
            IEC104[] iec = new IEC104[iCount];
            for (int i = 0; i < iCount; i++)
                iec[i] = new IEC104();
            return iec;
        }

        /// <summary>
        /// 电能换算:原始值(Wh)乘以PT、CT,blK为true时以千为单位显示
        /// </summary>
        public static string MElecticEnergy(long lValue, float PT, float CT, string strUnit, bool blK)
        {
            // PT is cast to double, so the whole product is computed in double. Example: 1234 Wh
            // with PT 10 and CT 5 gives 61700, shown as "61.70kWh" with blK and unit "Wh", or as
            // "61700Wh" without blK.
            double dValue = lValue * (double)PT * CT;
            if (blK)
                return (dValue / 1000).ToString("0.00") + "k" + strUnit;
            return dValue.ToString("0") + strUnit;
        }
    }

    /// <summary>
    /// 通信连接参数
    /// </summary>
    public class GlobalClass1
    {
        public static string strIP = "";
        /// <summary>
        /// These defaults hold until changed: port 502, 9600 baud, 8 data bits, no parity, one stop
        /// bit and 1000 ms timeouts.
        /// </summary>
        public static int iPort = 502;
        public static string strPortName = "";
        public static int iBaudRate = 9600;
        public static int iDataBits = 8;
        public static string strParity = "None";
        public static string strStopBits = "1";
        public static int iWriteTimeOut = 1000;
        public static int iReadTimeOut = 1000;
    }
}
