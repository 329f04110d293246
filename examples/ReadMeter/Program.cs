/*
 * Parses flag–value pairs from the command line, reads the first group of real-time values of a
 * three-phase meter through DinRail.GetFirstValue_3P over TCP or serial, and prints them. Returns
 * 0 on success, 1 on a failed read and 2 when neither --tcp nor --serial is given.
 */
using System;
using MeterDataStructure;
using MeterRW;

namespace ReadMeter
{
    /// <summary>
    /// MeterRW 示例:读一台三相导轨表的实时值(第一组数据)并打印。
    /// ReadMeter.exe --tcp 127.0.0.1:1502 [--address 1]
    /// ReadMeter.exe --serial /dev/ttyUSB0 [--baud 9600] [--address 1]
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            string strIP = "", portName = "", strAddress = "1";
            int iPort = 502, baudRate = 9600;
            // Arguments are taken in pairs, so a trailing flag without a value is ignored, and
            // unknown flags are skipped with their values. A non-numeric port or baud value makes
            // int.Parse throw, and nothing here catches it.
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--tcp":
                        string[] strHost = args[i + 1].Split(':');
                        strIP = strHost[0];
                        if (strHost.Length > 1)
                            iPort = int.Parse(strHost[1]);
                        break;
                    case "--serial": portName = args[i + 1]; break;
                    case "--baud": baudRate = int.Parse(args[i + 1]); break;
                    case "--address": strAddress = args[i + 1]; break;
                }
            }
            if (strIP == "" && portName == "")
            {
                Console.WriteLine("Usage: ReadMeter --tcp IP:PORT | --serial PORT [--baud 9600] [--address 1]");
                return 2;
            }

            // 地址为十六进制文本;strIP 为空时走串口(8 数据位、无校验、1 停止位)
            ClsDinRail meter = new ClsDinRail();
            string strMsg = "";
            // strMsg receives the error text printed below when the call returns false.
            if (!DinRail.GetFirstValue_3P(strIP, iPort, portName, baudRate, 8, "None", "1", 1000, 1000,
                strAddress, meter, ref strMsg))
            {
                Console.WriteLine("Read failed: " + strMsg);
                return 1;
            }
            // The rows and indexes are printed under these labels: U1 row 0 as phase and row 1 as
            // line voltages, and index 3 of the power arrays as the total.
            Console.WriteLine("Uln (V)  : {0} {1} {2}", meter.U1[0, 0], meter.U1[0, 1], meter.U1[0, 2]);
            Console.WriteLine("Ull (V)  : {0} {1} {2}", meter.U1[1, 0], meter.U1[1, 1], meter.U1[1, 2]);
            Console.WriteLine("I (A)    : {0} {1} {2}", meter.I1[0], meter.I1[1], meter.I1[2]);
            Console.WriteLine("P (kW)   : {0} {1} {2}  total {3}", meter.P1[0], meter.P1[1], meter.P1[2], meter.P1[3]);
            Console.WriteLine("Q (kvar) : {0} {1} {2}  total {3}", meter.Q1[0], meter.Q1[1], meter.Q1[2], meter.Q1[3]);
            Console.WriteLine("S (kVA)  : {0} {1} {2}  total {3}", meter.S1[0], meter.S1[1], meter.S1[2], meter.S1[3]);
            Console.WriteLine("PF       : {0} {1} {2}  total {3}", meter.PF1[0], meter.PF1[1], meter.PF1[2], meter.PF1[3]);
            Console.WriteLine("F (Hz)   : {0}", meter.F1);
            Console.WriteLine("Ep +/- (kWh): {0} {1}   Eq +/- (kvarh): {2} {3}", meter.Epq1[0, 0], meter.Epq1[0, 1], meter.Epq1[1, 0], meter.Epq1[1, 1]);
            return 0;
        }
    }
}
