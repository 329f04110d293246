/*
 * Provides static helpers for the whole program: a daily log file writer, a sorted serial-port
 * list, a random colour, string reversal, and big-endian conversions between byte arrays,
 * 16/32-bit integers and floats.
 */
using System;
using System.Drawing;
using System.IO;
using System.IO.Ports;

namespace BaseData
{
    /// <summary>
    /// 公共函数:数据转换、日志、串口列表
    /// </summary>
    public class BaseData
    {
        private static Random random = new Random();
        /// <summary>
        /// Serves as the lock object, so concurrent WriteLog calls each append one whole line at a
        /// time.
        /// </summary>
        private static object objLog = new object();

        /// <summary>
        /// 写日志到程序目录下的 Log 文件夹
        /// </summary>
        public static void WriteLog(bool blWriteLog, string strLog)
        {
            if (!blWriteLog)
                return;
            lock (objLog)
            {
                // The folder is created on every call, and CreateDirectory does nothing when it
                // already exists; there is one file per day, named by the current day in
                // yyyy-MM-dd form.
                string strPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
                Directory.CreateDirectory(strPath);
                File.AppendAllText(Path.Combine(strPath, DateTime.Now.ToString("yyyy-MM-dd") + ".log"),
                    DateTime.Now.ToString("HH:mm:ss.fff") + " " + strLog + Environment.NewLine);
            }
        }

        /// <summary>
        /// 获取本机串口列表
        /// </summary>
        public static string[] GetSerialPort()
        {
            string[] strPorts = SerialPort.GetPortNames();
            // Sorted as text, so COM10 comes before COM2.
            Array.Sort(strPorts);
            return strPorts;
        }

        /// <summary>
        /// 随机颜色
        /// </summary>
        public static Color GetRandomColor()
        {
            // Each channel gets 0 to 255, and alpha is always 255.
            return Color.FromArgb(random.Next(256), random.Next(256), random.Next(256));
        }

        /// <summary>
        /// 字符串倒置
        /// </summary>
        public static string StringDaoZhi(string str)
        {
            char[] chs = str.ToCharArray();
            Array.Reverse(chs);
            return new string(chs);
        }

        #region 字节数组转换(高字节在前)

        public static short ByteToInt16(byte[] bytes, int iIndex)
        {
            // Example: bytes 0xFF, 0xFE give -2 here and 65534 from ByteToUInt16.
            return (short)((bytes[iIndex] << 8) | bytes[iIndex + 1]);
        }

        public static ushort ByteToUInt16(byte[] bytes, int iIndex)
        {
            return (ushort)((bytes[iIndex] << 8) | bytes[iIndex + 1]);
        }

        public static int ByteToInt32(byte[] bytes, int iIndex)
        {
            // Example: 0x12 0x34 0x56 0x78 gives 0x12345678; a first byte of 0x80 or more gives a
            // negative int, which ByteToUInt32 reinterprets as unsigned.
            return (bytes[iIndex] << 24) | (bytes[iIndex + 1] << 16) | (bytes[iIndex + 2] << 8) | bytes[iIndex + 3];
        }

        public static uint ByteToUInt32(byte[] bytes, int iIndex)
        {
            return (uint)ByteToInt32(bytes, iIndex);
        }

        /// <summary>
        /// 4个字节(高字节在前)转为浮点数
        /// </summary>
        public static float ByteToFloatInverse(byte[] bytes, int iIndex)
        {
            // The bytes are reversed into little-endian order for BitConverter on a little-endian
            // host; for example, 0x3F 0x80 0x00 0x00 gives 1.0f.
            byte[] bytFloat = new byte[] { bytes[iIndex + 3], bytes[iIndex + 2], bytes[iIndex + 1], bytes[iIndex] };
            return BitConverter.ToSingle(bytFloat, 0);
        }

        #endregion

        #region 整数拆分与合并

        /// <summary>
        /// 16位数的高字节
        /// </summary>
        public static ushort Int16HToUShort(int iValue)
        {
            // Example: 0x1234 gives 0x12 here and 0x34 from Int16LToUShort.
            return (ushort)((iValue >> 8) & 0xFF);
        }

        /// <summary>
        /// 16位数的低字节
        /// </summary>
        public static ushort Int16LToUShort(int iValue)
        {
            return (ushort)(iValue & 0xFF);
        }

        /// <summary>
        /// 32位数写入两个寄存器时高地址寄存器的值:仪表高字在前,即低16位
        /// </summary>
        public static short Long32HToShort(long iValue)
        {
            // Example: for 0x0001ABCD this returns the low word 0xABCD (as a short, -21555), and
            // Long32LToShort returns 0x0001.
            return (short)(iValue & 0xFFFF);
        }

        /// <summary>
        /// 32位数写入两个寄存器时低地址寄存器的值:仪表高字在前,即高16位
        /// </summary>
        public static short Long32LToShort(long iValue)
        {
            return (short)(iValue >> 16);
        }

        /// <summary>
        /// 两个字节合并为16位数,iHigh为高字节
        /// </summary>
        public static short TwoIntToShort(int iHigh, int iLow)
        {
            // Only the low byte of each argument is kept: (0x12, 0x34) gives 0x1234.
            return (short)(((iHigh & 0xFF) << 8) | (iLow & 0xFF));
        }

        #endregion
    }
}
