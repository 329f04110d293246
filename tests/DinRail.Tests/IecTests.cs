/*
 * Runs each IEC case twice, over the serial pty and over loopback TCP, and checks that
 * DigitalDisplay fills the same fields from the one Map either way. xUnit builds a new instance
 * for each case, so every case gets its own socat process, temp folder, 104 port and pair of
 * slaves, and Dispose removes them. Ip and Pty give the program only the endpoint of the transport
 * under test.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using BaseData;
using MeterDataStructure;
using MeterRW;
using MeterSimulator;
using Xunit;

namespace DinRail.Tests
{
    // DigitalDisplay's IEC 101/104 jobs through the IEC masters (006) against the meter stand-in's IEC
    // slaves (101 on its own socat pty pair, 104 on a loopback port), both serving one device memory.
    public class IecTests : IDisposable
    {
        /// <summary>
        /// The 36 floats are what the 104 slave sends from object 4001H, reg 100 holds the DO words
        /// and then the DI words, and reg 940 plus reg 960 make up the 16 + 32 parameter words read
        /// at object 25089.
        /// </summary>
        private const string Map = "address 1\n"
            + "float 6 = 220.1 220.2 220.3 381.1 381.2 381.3 1.5 1.6 1.7 0.33 0.35 0.37 1.05 0.11 0.12 0.13 0.36 1.11 0.95 50.01"
            + " 9 1.2 2.3 0.4 0.34 0.36 0.38 0.96 0.97 0.98 0.5 0.05 220.2 1.6 0.2 0.02\n"
            + "reg 100 = 0x0005 0x8000 0x0003 0x0001\n"
            + "reg 940 = 0 0 0 0 1 13 1 45 30 15 10 20 0 0 5 60\n"
            + "reg 960 = 2201 2202 2203 3811 3812 3813 1500 1600 1700 -330 350 370 1050 110 120 130 360 1110 950 5001 1 2200 3810 1600 340 360 380 960 970 980 5 20\n";

        private readonly string folder = Path.Combine(Path.GetTempPath(), "iec-sim-" + Guid.NewGuid().ToString("N"));
        private readonly Process socat;
        private readonly Iec101Slave iec101;
        private readonly Iec104Slave iec104;

        public IecTests()
        {
            System.Collections.Generic.Dictionary<byte, Device> devices = Device.Load(Map);
            iec104 = new Iec104Slave(devices);
            iec104.Start(0);
            Directory.CreateDirectory(folder);
            string slave = Path.Combine(folder, "slave");
            socat = Process.Start(new ProcessStartInfo("socat",
                "pty,raw,echo=0,link=" + Path.Combine(folder, "master") + " pty,raw,echo=0,link=" + slave) { UseShellExecute = false });
            // Waits up to 100 x 50 ms for socat to create both links before the slave path is
            // handed to Iec101Slave.Start.
            for (int i = 0; i < 100 && !(File.Exists(Path.Combine(folder, "master")) && File.Exists(slave)); i++)
                Thread.Sleep(50);
            iec101 = new Iec101Slave(devices);
            iec101.Start(slave);
        }

        public void Dispose()
        {
            socat.Kill();
            socat.WaitForExit();
            iec101.Stop();
            iec104.Stop();
            Directory.Delete(folder, true);
        }

        private string Ip(bool tcp)
        {
            return tcp ? "127.0.0.1" : "";
        }

        private string Pty(bool tcp)
        {
            return tcp ? "" : Path.Combine(folder, "master");
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void FirstValueReadsStatesAndMeasuredValues(bool tcp)
        {
            Struct.DigitalDisplay d = new Struct.DigitalDisplay();
            string msg = "";
            Assert.True(DigitalDisplay.GetFirstValue_IEC101104(Ip(tcp), iec104.Port, 2, Pty(tcp), 9600, 8, "None", "1", 500, 300, "1", ref d, ref msg), msg);
            // DI words 0x0003 and 0x0001 set points 1, 2 and 17, and DO words 0x0005 and 0x8000
            // set points 1, 3 and 32, one character per point.
            Assert.Equal("11" + new string('0', 14) + "1" + new string('0', 15), d.DIStatus);
            Assert.Equal("101" + new string('0', 28) + "1", d.DOStatus);
            // These are the 1st, 20th, 22nd, 30th and 36th floats of the map, and EP1 is expected
            // to stay 0.
            Assert.Equal(new[] { 220.1f, 50.01f, 0f, 1.2f, 0.98f, 0.02f }, new[] { d.Ua1, d.F1, d.EP1, d.Une1, d.PFc1, d.I_Negative1 });
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ParameterReadDecodesTheWords(bool tcp)
        {
            Struct.DigitalDisplay d = new Struct.DigitalDisplay();
            string msg = "";
            Assert.True(DigitalDisplay.GetIEC104Parameter_IEC101104(Ip(tcp), iec104.Port, Pty(tcp), 9600, 8, "None", "1", 500, 300, "1", ref d, ref msg), msg);
            Assert.Equal(new[] { 1, 13, 45, 20, 5, 60 }, new[] { d.InformationAdd_104, d.Type_YaoCe_104, d.Type_YaoKong_104, d.T3_104, d.BackScan_104, d.CyclicCirculate_104 });
            // The words 2201, -330, 5001 and 20 of reg 960 are expected as 220.1, -0.33, 50.01 and
            // 0.02, and the negative one checks that words are read as signed.
            Assert.Equal(new[] { 220.1m, -0.33m, 50.01m, 0.02m }, new[] { d.Ua_104, d.Pa_104, d.F_104, d.I0_104 });
            Assert.Equal(1, d.RemoteSet_104);
        }

        [Theory]
        [InlineData(false, "Request status of link: no answer")]
        [InlineData(true, "General interrogation: no answer")]
        public void SilentDeviceFailsWithStatus(bool tcp, string status)
        {
            Struct.DigitalDisplay d = new Struct.DigitalDisplay();
            string msg = "";
            // The last string is "5" here, and the map defines only address 1, so no slave
            // answers; over 104 the U frames are still confirmed, so the first unanswered step is
            // the general interrogation.
            Assert.False(DigitalDisplay.GetFirstValue_IEC101104(Ip(tcp), iec104.Port, 3, Pty(tcp), 9600, 8, "None", "1", 500, 300, "5", ref d, ref msg));
            Assert.Equal(status, msg);
            // The same text lands in the global status of the link used: iec104 at the index given
            // as third argument, or iec101.
            Assert.Equal(status, tcp ? GlobalClass.iec104[3].IECStatus : GlobalClass.iec101.IECStatus);
        }
    }
}
