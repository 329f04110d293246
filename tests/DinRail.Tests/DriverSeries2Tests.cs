/*
 * These tests drive two meter drivers, Torterix200300PD19MFM and DigitalDisplay, end to end
 * against a register-level simulator that SimulatorFixture builds from a text script. The
 * simulator is reached over Modbus TCP on loopback and, in a few calls, over its serial port. Each
 * script seeds registers, floats, coils, text and a file record. The tests either read those
 * values back through a driver and compare the decoded fields, or write model values and check
 * them through the matching getter. Each driver call returns true on success and puts its error
 * text in the ref message, which Assert.True shows when the call fails.
 */
using System;
using MeterDataStructure;
using MeterRW;
using Xunit;

namespace DinRail.Tests
{
    // Torterix200300PD19MFM against the meter stand-in, over Modbus TCP on loopback (one test on the pty).
    public class Torterix200300Sim : SimulatorFixture
    {
        /// <summary>
        /// Register addresses in the script are hexadecimal: the test below checks "reg 802" at
        /// Registers[0x802]. The float list at 6 supplies the live values in order: 230.1 is the
        /// first, 5.012 the seventh, 3.36 the eighteenth and 4 the last. The words at reg 100, the
        /// words after 1234 at reg 600, and the file record all begin with the same three packed
        /// time words.
        /// </summary>
        public Torterix200300Sim() : base(@"
address 1
reg 0 = 0*4096
reg 1800 = 0*116
float 6 = 230.1 229.8 230.4 398.6 398.2 399.1 5.012 4.98 5.03 1.101 1.08 1.12 3.3 0.21 0.2 0.22 0.63 3.36 0.982 49.996 1234.5 12 321.7 4
clock 100
reg 100 = 0x180C 0x0E0A 0x1E00 0x0700
reg 400 = 11 12 13 21 22 23 31 32 33 41 42 43 101 102 103 104 105 106
reg 4EA = 3701 3702 3703 3704 3705 3706
reg 600 = 1234 0x180C 0x0E0A 0x1E00
reg 650 = -5 7
reg 69F = 8 9
text 700 = PD194E-2S4
text 710 = V2.02.01
reg 802 = 0x0A05 0x0150
coil 0 = 0*8
file 1 0 = 0x180C 0x0E0A 0x1E00 0x0600 1 0xE240 0*6 2301 2298 2304 2301 3986 3982 3991 3986 5010 4980 5030 5007 -982 981 983 982
")
        {
        }
    }

    /// <summary>
    /// All tests in this class share one fixture instance, so settings written by one test stay in
    /// the simulator for the others. xUnit builds a fresh test object for each test, so msg starts
    /// empty every time.
    /// </summary>
    public class Torterix200300Tests : IClassFixture<Torterix200300Sim>
    {
        private readonly Torterix200300Sim sim;
        /// <summary>
        /// Receives the driver's error text and is passed to each Assert.True as the failure
        /// message.
        /// </summary>
        private string msg = "";

        public Torterix200300Tests(Torterix200300Sim sim)
        {
            this.sim = sim;
        }

        private string Ip { get { return "127.0.0.1"; } }

        [Fact]
        public void ReadsLiveValuesHarmonicsDemandAndMaxMin()
        {
            ClsTorterix200300PD19MFM m = new ClsTorterix200300PD19MFM();
            // The arguments are IP, TCP port, serial port name, baud, data bits, parity, stop
            // bits, two timing values, slave address, model and message. Here an IP and port are
            // given and the serial name is empty; the failure test at the end does the opposite.
            Assert.True(Torterix200300PD19MFM.GetFirstValue(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", m, ref msg), msg);
            Assert.Equal(230.1f, m.Ua1);
            Assert.Equal(5.012f, m.Ia1);
            Assert.Equal(3.36f, m.S1);
            // The stored frequency is 49.996, yet 50 is expected, so this driver's F1 comes out
            // rounded. The DigitalDisplay test expects 49.996 from the same float.
            Assert.Equal(50f, m.F1);
            Assert.Equal(4f, m.Eq_minus1);

            Assert.True(Torterix200300PD19MFM.GetHarmonicWave(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", m, ref msg), msg);
            // reg 400 begins with THD rows of three words, 11 12 13 and then 21 22 23, so [1,2]
            // picks 23.
            Assert.Equal(23, m.THD_All[1, 2]);
            Assert.Equal(41, m.H[1, 0]);
            // Harmonic ratios come in groups of six words, Ua through Ic, with group 0 at 0x40C
            // (101 to 106). Group 37 therefore sits at 0x40C + 37*6 = 0x4EA, which is why the
            // script seeds 3701 to 3706 there.
            Assert.Equal(new[] { 101, 106, 3701, 3706 }, new[] { m.HRUa[0], m.HRIc[0], m.HRUa[37], m.HRIc[37] });

            Assert.True(Torterix200300PD19MFM.GetSecondValue_Demand(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", m, ref msg), msg);
            Assert.Equal(1234, m.Demand_Value[0]);
            // The demand value 1234 is followed by three packed words. 0x180C, 0x0E0A and 0x1E00
            // split into the byte pairs 24/12, 14/10 and 30/0, and these pairs make up the
            // expected string.
            Assert.Equal("2024-12-14 10:30:00", m.Demand_Time[0]);

            Assert.True(Torterix200300PD19MFM.GetMaxMin(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", m, ref msg), msg);
            // The max/min log is read as consecutive words from 0x650, with two values per entry
            // and 20 entries per block. [1,19,1] lands at 1*40 + 19*2 + 1 = 79 = 0x69F and [2,0,0]
            // at 0x6A0, hence the 8 and 9 seeded there.
            Assert.Equal(new[] { -5, 7, 8, 9 }, new[] { m.DataLog[0, 0, 0], m.DataLog[0, 0, 1], m.DataLog[1, 19, 1], m.DataLog[2, 0, 0] });
        }

        [Fact]
        public void SettingsWrittenAreReadBack()
        {
            ClsTorterix200300PD19MFM w = new ClsTorterix200300PD19MFM();
            w.ConnectionMode = 2; w.UseTransformer_U = 1; w.UseTransformer_I = 1; w.U_Two = 100; w.I_Two = 5;
            w.RateMonth[11] = 3; w.Rate[3, 1, 11] = 45;
            w.Weekend[7] = 1; w.TZDayStart[11, 1] = 30;
            w.Holiday[99, 0] = 100; w.Holiday[99, 1] = 12; w.Holiday[99, 2] = 31;
            w.GPRS = new[] { 1, 2, 3, 4 };
            w.GPRS_Port = "5020"; w.GPRS_DomainName = ""; w.GPRS_IP = "127.0.0.1"; w.GPRS_ServiceCenter = ""; w.GPRS_AdminPW = "";
            w.GPRS_UserNumber = new[] { "", "", "13800000000" }; w.GPRS_CompanyName = ""; w.GPRS_UserCode = ""; w.GPRS_ANP = "cmnet";
            w.GPRS_HertTime = "60"; w.GPRS_APN_UserName = ""; w.GPRS_APN_UserCode = ""; w.GPRS_Password = "pw";
            w.MeterDescription = "Line 3 feeder";
            // Each setter writes into the shared simulator. The separate model r below proves the
            // values came back from the device and not from w.
            Assert.True(Torterix200300PD19MFM.SetSignalInput(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", w, ref msg), msg);
            Assert.True(Torterix200300PD19MFM.SetExpenseRate(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", w, ref msg), msg);
            Assert.True(Torterix200300PD19MFM.SetHolidayWeekend(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", w, ref msg), msg);
            Assert.True(Torterix200300PD19MFM.SetGPRS(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", w, ref msg), msg);
            Assert.True(Torterix200300PD19MFM.SetRemark(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", w, ref msg), msg);

            ClsTorterix200300PD19MFM r = new ClsTorterix200300PD19MFM();
            Assert.True(Torterix200300PD19MFM.GetSignalInput(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", r, ref msg), msg);
            Assert.Equal(new[] { 2, 1, 1, 100, 5 }, new[] { r.ConnectionMode, r.UseTransformer_U, r.UseTransformer_I, r.U_Two, r.I_Two });
            Assert.True(Torterix200300PD19MFM.GetExpenseRate(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", r, ref msg), msg);
            Assert.Equal(new[] { 3, 45 }, new[] { r.RateMonth[11], r.Rate[3, 1, 11] });
            Assert.True(Torterix200300PD19MFM.GetHolidayWeekend(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", r, ref msg), msg);
            Assert.Equal(new[] { 1, 30, 100, 12, 31 }, new[] { r.Weekend[7], r.TZDayStart[11, 1], r.Holiday[99, 0], r.Holiday[99, 1], r.Holiday[99, 2] });
            Assert.True(Torterix200300PD19MFM.GetGPRSSetting(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", r, ref msg), msg);
            Assert.Equal(new[] { 1, 2, 3, 4 }, r.GPRS);
            // These string fields are compared after trailing NUL characters are removed.
            // MeterDescription below is compared as is.
            Assert.Equal("127.0.0.1", r.GPRS_IP.TrimEnd('\0'));
            Assert.Equal("13800000000", r.GPRS_UserNumber[2].TrimEnd('\0'));
            Assert.Equal("pw", r.GPRS_Password.TrimEnd('\0'));
            Assert.True(Torterix200300PD19MFM.GetMeterDescription(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", r, ref msg), msg);
            Assert.Equal("Line 3 feeder", r.MeterDescription);
        }

        [Fact]
        public void HistoryRecordsAndTheirSettingsOverFunction20()
        {
            ClsTorterix200300PD19MFM m = new ClsTorterix200300PD19MFM();
            m.HistoryRecordPara = new[,] { { 1, 2 }, { 3, 4 }, { 5, 6 }, { 7, 8 } };
            Assert.True(Torterix200300PD19MFM.SetHistoryRecordPara(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", m, ref msg), msg);
            // Cleared before reading, so the assertion cannot pass on the values just written.
            m.HistoryRecordPara = new int[4, 2];
            Assert.True(Torterix200300PD19MFM.GetHistoryRecordPara(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", m, ref msg), msg);
            Assert.Equal(new[,] { { 1, 2 }, { 3, 4 }, { 5, 6 }, { 7, 8 } }, m.HistoryRecordPara);
            m.HistoryRecordInterval = 15;
            Assert.True(Torterix200300PD19MFM.SetHistoryRecordInterval(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", m, ref msg), msg);
            // Zeroed so the next check proves that 15 came from the device.
            m.HistoryRecordInterval = 0;
            Assert.True(Torterix200300PD19MFM.GetHistoryRecordInterval(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", m, ref msg), msg);
            Assert.Equal(15, m.HistoryRecordInterval);

            // { { 1, 0 } } asks for file 1, record 0, which is the record the script seeds with
            // "file 1 0". Modbus function 20 reads file records.
            Assert.True(Torterix200300PD19MFM.GetHistoryRecord(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", new[,] { { 1, 0 } }, m, ref msg), msg);
            HistoryData h = Assert.Single(m.arrHistoryData);
            Assert.Equal(new DateTime(2024, 12, 14, 10, 30, 0), h.dtRecordDate);
            // The fourth word, 0x0600, carries the 6 in its high byte.
            Assert.Equal(6, h.iWeek);
            // Words five and six, 1 and 0xE240, form the 32-bit value 0x0001E240 = 123456, which
            // is expected back as 123.456.
            Assert.Equal(123.456f, h.Ep_Import);
            Assert.Equal(230.1f, h.Ua);
            // Each voltage and current group holds four words: three phases and then the average.
            // Ullavg takes 3986, the fourth word of the line-voltage group, giving 398.6. Currents
            // scale by 1000, so 5030 becomes 5.03.
            Assert.Equal(398.6f, h.Ullavg);
            Assert.Equal(5.03f, h.Ic);
            // Signed words keep their sign: -982 becomes -0.982.
            Assert.Equal(-0.982f, h.PFa);
        }

        [Fact]
        public void DoControlClockResetAndCalibrationSequence()
        {
            ClsTorterix200300PD19MFM m = new ClsTorterix200300PD19MFM();
            // DO number 2 maps to coil index 1, as the status string and the Coils[1] check both
            // show.
            Assert.True(Torterix200300PD19MFM.SetDOClose(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", 2, ref msg), msg);
            Assert.True(Torterix200300PD19MFM.GetDOStatus(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", 8, m, ref msg), msg);
            // Eight coils are read into one character each, coil 0 first.
            Assert.Equal("01000000", m.DOStatus);
            Assert.True(Torterix200300PD19MFM.SetDOOpen(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", 2, ref msg), msg);
            Assert.False(sim.Sim.Devices[1].Coils[1]);

            Assert.True(Torterix200300PD19MFM.SetDataTime(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", new DateTime(2025, 3, 4, 5, 6, 7), ref msg), msg);
            Assert.True(Torterix200300PD19MFM.GetSecondValue1(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", m, ref msg), msg);
            // Year comes back as two digits. Week 2 is the weekday of the date written, counting
            // Sunday as 0 as DayOfWeek does.
            Assert.Equal(new[] { 25, 3, 4, 5, 6, 7, 2 }, new[] { m.Year, m.Month, m.Day, m.Hour, m.Minute, m.Second, m.Week });

            m.CycShowInterval = 1; m.Light = 2; m.DefalutFormOrLanguage = 3; m.AlertPercent = 4;
            Assert.True(Torterix200300PD19MFM.SetSystemSetting(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", m, ref msg), msg);
            // CycShowInterval and Light are packed into one word as high and low byte, so 1 and 2
            // give 0x0102.
            Assert.Equal(0x0102, sim.Sim.Devices[1].Registers[0x802]);
            Assert.True(Torterix200300PD19MFM.SetReset(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", ref msg), msg);
            Assert.True(Torterix200300PD19MFM.GetSystemSetting(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", m, ref msg), msg);
            // After SetReset the getter returns the bytes of the script's reg 802 words 0x0A05 and
            // 0x0150 (10, 5, 1, 0x50). The test therefore relies on reset restoring the seeded
            // values.
            Assert.Equal(new[] { 10, 5, 1, 0x50 }, new[] { m.CycShowInterval, m.Light, m.DefalutFormOrLanguage, m.AlertPercent });

            // The calibration steps run in order, entered first and exited last; each call only
            // has to succeed.
            Assert.True(Torterix200300PD19MFM.SetEnterCalibration(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", ref msg), msg);
            Assert.True(Torterix200300PD19MFM.SetUIZeroCalibration(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", ref msg), msg);
            Assert.True(Torterix200300PD19MFM.SetUIFullCalibration(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", ref msg), msg);
            Assert.True(Torterix200300PD19MFM.SetPSCalibration(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", ref msg), msg);
            Assert.True(Torterix200300PD19MFM.SetQCalibration(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", ref msg), msg);
            Assert.True(Torterix200300PD19MFM.SetPhasicCalibration(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", ref msg), msg);
            Assert.True(Torterix200300PD19MFM.SetSaveCalibration(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", ref msg), msg);
            Assert.True(Torterix200300PD19MFM.SetExitCalibration(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", ref msg), msg);
        }

        [Fact]
        public void FailedSerialReadSetsMessageAndZeroes()
        {
            ClsTorterix200300PD19MFM m = new ClsTorterix200300PD19MFM();
            m.Ua1 = 1;
            // An empty IP and port 0 send the request over the serial port to slave 7. The script
            // declares only address 1, so nothing answers and the read times out.
            Assert.False(Torterix200300PD19MFM.GetFirstValue("", 0, sim.SerialPort, 9600, 8, "None", "1", 500, 300, "7", m, ref msg));
            Assert.Equal("Timeout", msg);
            // Ua1 was preset to 1 to show that a failed read zeroes the model instead of leaving
            // old values.
            Assert.Equal(0f, m.Ua1);
        }
    }

    // DigitalDisplay (both overload families) against the meter stand-in over Modbus TCP.
    public class DigitalDisplaySim : SimulatorFixture
    {
        /// <summary>
        /// The float list here runs to thirty values, so per-phase apparent power and power factor,
        /// such as Sa1 = 1.12 and PFc1 = 0.984 (the last), also come from it. reg 127 and reg 130
        /// are adjacent but do not overlap: 0x127 to 0x12E, then 0x130.
        /// </summary>
        public DigitalDisplaySim() : base(@"
address 1
reg 0 = 0*512
reg 800 = 0*64
reg 900 = 0*192
reg 1000 = 0*32
float 6 = 230.1 229.8 230.4 398.6 398.2 399.1 5.012 4.98 5.03 1.101 1.08 1.12 3.3 0.21 0.2 0.22 0.63 3.36 0.982 49.996 1234.5 230.1 398.6 0.05 1.12 1.1 1.14 0.981 0.983 0.984
reg 100 = 5 0 0 0 1
reg 106 = 2301 2298 2304 3986 3982 3991 501 498 503 0 110 108 112 330 21 20 22 63 0 0 0 336 0 0 0 982 5000
reg 127 = 1 2 3 4 5 6 27 28
reg 130 = 1 2 3 4 5 6 7 8 9 10 11 12 13 14 15 16 17 18
reg 800 = 5 3 1 5 0 2
reg 806 = 1 10000 1 500 2
reg 918 = 0xA8C0 0x0A01 0*6 0x3412 0x7856 0xBC9A
reg 1000 = 1 3 0 2 1
reg 2100 = 2 1 4 2 0 0x8B 1
reg FF00 = 0*16
text FF00 = PD194Z.2.15
")
        {
        }
    }

    /// <summary>
    /// One fixture is shared by all tests here, so values written in one test persist. The
    /// calibration test's SetReset brings U_One back to its seeded value.
    /// </summary>
    public class DigitalDisplayTests : IClassFixture<DigitalDisplaySim>
    {
        private readonly DigitalDisplaySim sim;
        private string msg = "";

        public DigitalDisplayTests(DigitalDisplaySim sim)
        {
            this.sim = sim;
        }

        private string Ip { get { return "127.0.0.1"; } }

        [Fact]
        public void ReadsFirstAndSecondValuesAndPwm()
        {
            ClsDigitalDisplay d = new ClsDigitalDisplay();
            Assert.True(DigitalDisplay.GetFirstValue(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", d, ref msg), msg);
            // EP1 is the twenty-first float and PFc1 the thirtieth. Frequency keeps its three
            // decimals with this driver.
            Assert.Equal(new[] { 230.1f, 5.012f, 3.36f, 49.996f, 1234.5f, 1.12f, 0.984f }, new[] { d.Ua1, d.Ia1, d.S1, d.F1, d.EP1, d.Sa1, d.PFc1 });
            Assert.True(DigitalDisplay.GetSecondValue1(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", d, ref msg), msg);
            // GetSecondValue1 yields raw integers from 0x106 on: Ua2 is the first word, Ic2 the
            // ninth, Pa2 the eleventh, Q2 the eighteenth, S2 the twenty-second, PF2 the
            // twenty-sixth and F2 the twenty-seventh.
            Assert.Equal(new[] { 2301, 503, 110, 63, 336, 982, 5000 }, new[] { d.Ua2, d.Ic2, d.Pa2, d.Q2, d.S2, d.PF2, d.F2 });
            Assert.True(DigitalDisplay.GetSecondValue7(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", d, ref msg), msg);
            // reg 127 starts 1 2 3 4 5 6 27 28. U_Zero2 is the first word, I_Negative2 the sixth,
            // and the two unbalance factors the seventh and eighth.
            Assert.Equal(new[] { 1f, 6f, 27f, 28f }, new[] { d.U_Zero2, d.I_Negative2, d.U_UnbalanceFactor2, d.I_UnbalanceFactor2 });
            Struct.DigitalDisplay s = new Struct.DigitalDisplay();
            // the fifth status word, 0x104, holds the highest 16 inputs
            Assert.True(DigitalDisplay.GetSecondValue5(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", d, ref msg), msg);
            // Both overload families read the same status word, yet they build mirror-image
            // strings. The class overload puts that word first, with the set bit last of its 16
            // characters. The struct overload puts it last, with the set bit first.
            Assert.Equal("0000000000000001" + new string('0', 32), d.DIStatus);
            Assert.True(DigitalDisplay.GetSecondValue5(sim.SerialPort, 9600, 8, "None", "1", 500, 500, "1", ref s, ref msg), msg);
            Assert.Equal(new string('0', 32) + "1000000000000000", s.DIStatus);
            Assert.True(DigitalDisplay.GetPWMValue(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", ref s, ref msg), msg);
            // reg 130 holds three groups of six values, one group per PWM channel. PWM_1_F10 is
            // the sixth value, PWM_2_00 the seventh and PWM_3_F10 the eighteenth.
            Assert.Equal(new[] { 1, 6, 7, 18 }, new[] { s.PWM_1_00, s.PWM_1_F10, s.PWM_2_00, s.PWM_3_F10 });
        }

        [Fact]
        public void ReadsUserAndFactorySettings()
        {
            ClsDigitalDisplay d = new ClsDigitalDisplay();
            Assert.True(DigitalDisplay.GetTCPIP(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", d, ref msg), msg);
            // Each IP word yields two octets, low byte first: 0xA8C0 gives IP0 = 0xC0 and IP1 =
            // 0xA8.
            Assert.Equal(new[] { 192, 168, 1, 10 }, new[] { d.IP0, d.IP1, d.IP2, d.IP3 });
            // The MAC words are split the same way, low byte first, and each part appears as two
            // lowercase hex digits. The six zero words between the IP words and the MAC words are
            // not part of either.
            Assert.Equal("12:34:56:78:9a:bc", string.Join(":", d.MACAddress0, d.MACAddress1, d.MACAddress2, d.MACAddress3, d.MACAddress4, d.MACAddress5));
            Assert.True(DigitalDisplay.GetFactorySettingInfo1(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", d, ref msg), msg);
            Assert.Equal(new[] { 1, 3, 0, 2, 1 }, new[] { d.SignalType, d.ConnectionMode, d.ACorDC, d.ExpansionModule, d.ShowSetting });
        }

        [Fact]
        public void ReadsSoftwareVersion()
        {
            ClsDigitalDisplay d = new ClsDigitalDisplay();
            Assert.True(DigitalDisplay.GetSoftWareVersion(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", d, ref msg), msg);
            // The text at 0xFF00 is returned whole and also split at its dots into a type and two
            // version parts.
            Assert.Equal(new[] { "PD194Z.2.15", "PD194Z", "2", "15" }, new[] { d.SoftWareVersion, d.MeterType, d.SoftWareVersion1, d.SoftWareVersion2 });
        }

        [Fact]
        public void ReadsModuleLayout()
        {
            ClsDigitalDisplay d = new ClsDigitalDisplay();
            Assert.True(DigitalDisplay.GetAloneModule(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", d, ref msg), msg);
            Assert.Equal(new[] { 2, 1, 4, 2, 0 }, new[] { d.Module_Communication, d.Module_AOs, d.Module_DIs, d.Module_DOs, d.Module_Ideotype });
            // The sixth word, 0x8B, comes back as uppercase hex text.
            Assert.Equal("8B", d.strVersion_8B0);
        }

        [Fact]
        public void SettingsWrittenAreReadBack()
        {
            // These values differ from the seeded reg 800 and reg 806 words, so the readbacks
            // prove that the writes reached the device.
            Struct.DigitalDisplay w = new Struct.DigitalDisplay();
            w.CycShowInterval = 9; w.LEDLighteness = 4; w.RangeAbility = 1;
            w.DeviceAddress = 17; w.BaudRate = 3; w.DataFormat = 2;
            w.ExpansionModule_Communication = 3; w.ExpansionModule_Communication_Working = 1; w.Have38400_2 = 1; w.SamplingSpeed = 2;
            w.kLampShowOnOff = 0; w.U_One = 380; w.U_One_Dot = 0; w.I_One = 100; w.I_One_Dot = 1;
            w.AO_1_Model = 1; w.AO_2_Model = 2; w.AO_3_Model = 3;
            w.DO_1_0 = 1; w.DO_1_1 = 200; w.DO_1_2 = 5; w.DO_1_3 = 2200; w.DO_1_4 = 30; w.DO_1_5 = 4;
            w.DO_2_1 = 7; w.DO_3_5 = 9;
            Assert.True(DigitalDisplay.SetDO(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", w, ref msg), msg);
            Assert.True(DigitalDisplay.SetSystemSetting(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", w, ref msg), msg);
            Assert.True(DigitalDisplay.SetCommParameter(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", w, ref msg), msg);
            Assert.True(DigitalDisplay.SetExpansionModule_Communication(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", w, ref msg), msg);
            Assert.True(DigitalDisplay.SetSignalInput1(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", w, ref msg), msg);
            Assert.True(DigitalDisplay.SetAO1(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", w, ref msg), msg);
            Assert.True(DigitalDisplay.SetDO_1(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", w, ref msg), msg);

            Struct.DigitalDisplay s = new Struct.DigitalDisplay();
            // The reads come after all seven setters, so they also show that no later setter
            // overwrote an earlier one's fields.
            Assert.True(DigitalDisplay.GetUserSettingInfo1(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", ref s, ref msg), msg);
            Assert.Equal(new[] { 9, 4, 17, 3, 2, 1 }, new[] { s.CycShowInterval, s.LEDLighteness, s.DeviceAddress, s.BaudRate, s.DataFormat, s.RangeAbility });
            Assert.True(DigitalDisplay.GetUserSettingInfo4(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", ref s, ref msg), msg);
            Assert.Equal(new[] { 1, 200, 5, 2200, 30, 4, 7, 9 }, new[] { s.DO_1_0, s.DO_1_1, s.DO_1_2, s.DO_1_3, s.DO_1_4, s.DO_1_5, s.DO_2_1, s.DO_3_5 });
            w.DO_3_5 = 11;
            // The serial overload of SetDO and the TCP getter reach the same device, so reading 11
            // over TCP proves the serial write.
            Assert.True(DigitalDisplay.SetDO(sim.SerialPort, 9600, 8, "None", "1", 500, 500, "1", w, ref msg), msg);
            Assert.True(DigitalDisplay.GetUserSettingInfo4(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", ref s, ref msg), msg);
            Assert.Equal(11, s.DO_3_5);
            // Class-model getters read back what the struct-model setters wrote.
            ClsDigitalDisplay d = new ClsDigitalDisplay();
            Assert.True(DigitalDisplay.GetExpansionModule_Communication(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", d, ref msg), msg);
            Assert.Equal(new[] { 3, 1, 1, 2 }, new[] { d.ExpansionModule_Communication, d.ExpansionModule_Communication_Working, d.Have38400_2, d.SamplingSpeed });
            Assert.True(DigitalDisplay.GetUserSettingInfo2(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", d, ref msg), msg);
            Assert.Equal(new[] { 0, 380, 0, 100, 1 }, new[] { d.kLampShowOnOff, d.U_One, d.U_One_Dot, d.I_One, d.I_One_Dot });
            Assert.True(DigitalDisplay.GetFactorySettingInfo3(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", d, ref msg), msg);
            Assert.Equal(new[] { 1, 2, 3 }, new[] { d.AO_1_Model, d.AO_2_Model, d.AO_3_Model });
        }

        [Fact]
        public void CalibrationSequenceAndResetRestoresFactoryValues()
        {
            Struct.DigitalDisplay s = new Struct.DigitalDisplay();
            // The struct is filled first because the zero, full and phase calibration calls take
            // it as an argument.
            Assert.True(DigitalDisplay.GetSoftWareVersion(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", ref s, ref msg), msg);
            Assert.True(DigitalDisplay.SetEnterCalibration(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", ref msg), msg);
            Assert.True(DigitalDisplay.SetUIZeroCalibration(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", s, ref msg), msg);
            Assert.True(DigitalDisplay.SetUIFullCalibration(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", s, ref msg), msg);
            Assert.True(DigitalDisplay.SetPhasicCalibration(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", s, ref msg), msg);
            Assert.True(DigitalDisplay.SetSaveCalibration(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", ref msg), msg);
            Assert.True(DigitalDisplay.SetExitCalibration(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", ref msg), msg);

            // U_One is set to 1 so the check after SetReset can see it return to the seeded 10000,
            // the second word of reg 806.
            s.U_One = 1;
            Assert.True(DigitalDisplay.SetSignalInput1(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", s, ref msg), msg);
            Assert.True(DigitalDisplay.SetReset(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", ref msg), msg);
            ClsDigitalDisplay d = new ClsDigitalDisplay();
            Assert.True(DigitalDisplay.GetUserSettingInfo2(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", d, ref msg), msg);
            Assert.Equal(10000, d.U_One);
        }

        [Fact]
        public void ResetCommReportsAFailedWrite()
        {
            // This ResetComm overload takes data bits as a string. Slave 2 is not in the script,
            // so the write gets no reply and the call returns false with Timeout.
            Assert.False(DigitalDisplay.ResetComm(sim.SerialPort, 9600, "8", "None", "1", 500, 300, "2", ref msg));
            Assert.Equal("Timeout", msg);
            // Cleared so the second call has to set the message itself.
            msg = "";
            // The overload with IP and port is given an empty IP and port 0, so it too goes over
            // the serial port.
            Assert.False(DigitalDisplay.ResetComm("", 0, sim.SerialPort, 9600, "8", "None", "1", 500, 300, "2", ref msg));
            Assert.Equal("Timeout", msg);
        }

        [Fact]
        public void FailedTcpReadSetsMessageAndZeroes()
        {
            ClsDigitalDisplay d = new ClsDigitalDisplay();
            // A nonzero sample placed in advance shows that the failed read clears WaveData.
            d.WaveData[1, 2, 35] = 1;
            // The device rejects this read with Modbus exception 02, and the driver reports it as
            // the text checked below.
            Assert.False(DigitalDisplay.GetSecondValue8(Ip, sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", d, ref msg));
            Assert.Equal("Exception 02: illegal data address", msg);
            Assert.Equal(0, d.WaveData[1, 2, 35]);
        }
    }
}
