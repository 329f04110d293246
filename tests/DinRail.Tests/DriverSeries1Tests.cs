/*
 * Runs four meter drivers end to end against the simulator. Each test writes a register, coil or
 * file map as text and starts a SimulatorFixture from it. It then calls the drivers' static
 * methods with fixed link settings and checks either the fields the driver filled in or the
 * simulated device's memory through sim.Sim.Devices[1]. Start has to run before any helper,
 * because every call takes its TCP port or serial port name from the fixture Start creates. None
 * of the maps has an address line, so the simulator loads all of it into device 1, the address
 * every call passes.
 */
using System;
using MeterDataStructure;
using MeterRW;
using Xunit;

namespace DinRail.Tests
{
    // The drivers Torterix100, Torterix400, Torterix610 and PD194EZ9HY9FY against the meter stand-in,
    // called as the program calls them: one test a job a driver (live values, settings, write and
    // read back, control, logs), the main read over both links, the rest over Modbus TCP.
    public class DriverSeries1Tests : IDisposable
    {
        /// <summary>
        /// Mirrors the shared signature of the drivers' read methods, so a method group such as
        /// Torterix100.GetFirstValue converts to it and Get can supply the link arguments. T is the
        /// driver's data class, whose fields the read fills.
        /// </summary>
        private delegate bool Read<T>(string ip, int port, string portName, int baud, int bits, string parity, string stop, int wt, int rt, string address, T data, ref string msg);
        /// <summary>
        /// The same signature without a data object, for the command methods (calibration steps,
        /// save, reset) that Ok sends one after another.
        /// </summary>
        private delegate bool Command(string ip, int port, string portName, int baud, int bits, string parity, string stop, int wt, int rt, string address, ref string msg);

        // 24 floats from register 6: U, I, P, Q, S, PF, F and the four energies
        private const string Floats = "float 6 = 230.1 229.8 230.4 398.6 398.2 399.1 5.01 4.98 5.03 1.1 1.08 1.12 3.3 0.21 0.2 0.22 0.63 3.36 0.982 49.996 1234.5 12 321.7 4\n";

        /// <summary>
        /// Created by Start and disposed in Dispose. xUnit builds a new instance of the class for
        /// every test, so each test gets its own simulator loaded from its own map.
        /// </summary>
        private SimulatorFixture sim;
        /// <summary>
        /// Passed by ref to every driver call, which leaves its status text here. The asserts use
        /// it as the failure message, so a failed call shows why it failed.
        /// </summary>
        private string msg = "";

        public void Dispose()
        {
            if (sim != null)
                sim.Dispose();
        }

        private void Start(string map)
        {
            sim = new SimulatorFixture(map);
        }

        private bool Get<T>(Read<T> read, T data, bool tcp = true)
        {
            if (tcp)
                return read("127.0.0.1", sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", data, ref msg);
            return read("", 0, sim.SerialPort, 9600, 8, "None", "1", 500, 500, "1", data, ref msg);
        }

        private void Ok<T>(Read<T> read, T data)
        {
            Assert.True(Get(read, data), msg);
        }

        /// <summary>
        /// Runs each command over TCP in turn and stops at the first one that returns false, naming
        /// it by its method name. Without the name, a chain of eight calibration steps would give
        /// no hint which step failed.
        /// </summary>
        private void Ok(params Command[] commands)
        {
            foreach (Command command in commands)
                Assert.True(command("127.0.0.1", sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", ref msg), command.Method.Name + ": " + msg);
        }

        /// <summary>
        /// For driver calls that take extra arguments (an output number, a count, a date, file
        /// records) and so cannot go through the delegates; the caller passes ref msg itself.
        /// </summary>
        private void Ok(bool result)
        {
            Assert.True(result, msg);
        }

        // ---------------------------------------------------------------- Torterix100

        [Theory, InlineData(false), InlineData(true)]
        public void T100ReadsMeasurements(bool tcp)
        {
            Start(Floats);
            ClsTorterix100 c = new ClsTorterix100();
            // Runs once per link, serial for false and Modbus TCP for true, from the same map.
            // Float i sits at register 6 + 2i, so Ic1 is the ninth value, 5.03, and Eq_plus1 is
            // the twenty-third, 321.7, at register 0x32.
            Assert.True(Get(Torterix100.GetFirstValue, c, tcp), msg);
            Assert.Equal(230.1f, c.Ua1);
            Assert.Equal(5.03f, c.Ic1);
            Assert.Equal(3.3f, c.P1);
            // The map holds 49.996 for this value, yet the test expects exactly 50f back.
            Assert.Equal(50f, c.F1);
            Assert.Equal(321.7f, c.Eq_plus1);
        }

        [Fact]
        public void T100ReadsEnergyHarmonicsDemandAndIo()
        {
            // Map addresses are hex, and values are decimal unless written as 0x; value*count
            // repeats a value. Later lines overwrite earlier ones, so reg 600 = 0*99 defines
            // 0x600-0x662 and the next line replaces the first four. long writes the high word
            // first: 123450 = 0x0001E23A puts 1 in 0x122 and 0xE23A in 0x123.
            Start("reg 106 = 2301 0*24 982 5000\nlong 122 = 123450 1200 32170 400 0 500 0*33 99\n"
                + "reg 400 = 215 198 230 812 790 830 0*48\nreg 421 = 35\n"
                + "reg 600 = 0*99\nreg 600 = 380 0x180C 0x0E0A 0x1E00\nreg 660 = 330 63 336\n"
                + "coil 0 = 1 0 1 1\ninput 0 = 0 1 0 0\n");
            ClsTorterix100 c = new ClsTorterix100();
            Ok(Torterix100.GetSecondValue2, c);
            Assert.Equal(new[] { 2301, 982, 5000 }, new[] { c.Ua2, c.PF2, c.F2 });
            Ok(Torterix100.GetSecondValue3, c);
            // Ep[0,0] is the sixth long (500, at 0x12C) and Ep[6,4] is the fortieth (99, at
            // 0x170). They lie 34 longs apart, which fits rows of five longs.
            Assert.Equal(new long[] { 123450, 1200, 32170, 400, 500, 99 }, new[] { c.Ep_plus2, c.Ep_minus2, c.Eq_plus2, c.Eq_minus2, c.Ep[0, 0], c.Ep[6, 4] });
            Ok(Torterix100.GetHarmonicWave, c);
            Assert.Equal(812, c.THD_All[1, 0]);
            Assert.Equal(35, c.HRIa[3]);
            Ok(Torterix100.GetDemandMaxMin2, c);
            Assert.Equal(380, c.DemanMax[0, 0]);
            // The three words after 380 hold the time one byte per field, high byte first: 0x18 =
            // 24 and 0x0C = 12, 0x0E = 14 and 0x0A = 10, 0x1E = 30 and 0 seconds. Together they
            // give 2024-12-14 10:30:00.
            Assert.Equal("2024-12-14 10:30:00", c.DemanMaxTime[0, 0]);
            Assert.Equal(new[] { 330, 63, 336 }, new[] { c.Pdem, c.Qdem, c.Sdem });
            Ok(Torterix100.GetDOStatus("127.0.0.1", sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", 4, c, ref msg));
            // Coils 1 0 1 1 are asked for with a count of 4. The string has one character per
            // coil, first coil first, and the test expects zeros after them up to eight
            // characters.
            Assert.Equal("10110000", c.DOStatus);
            Ok(Torterix100.GetDIStatus("127.0.0.1", sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", 4, c, ref msg));
            Assert.Equal("01000000", c.DIStatus);
        }

        [Fact]
        public void T100ReadsSettings()
        {
            // Most setting words carry two byte-sized fields, high byte first. 0x0105 at 0x804
            // gives DeviceAddress1 1 and BaudRate1 5, 0x0203 gives 2 and 3, and 0x0100 at 0x808
            // gives ConnectionMode 1.
            Start("reg 802 = 0x0101 60 0x0105 0 0x0203 0x0100\nreg 808 = 0x0100 0 100 5 0 0\nlong 80E = 10000 200\n"
                + "reg 918 = 0xC0A8 0x0164 0xFFFF 0xFF00 0xC0A8 0x0101 0 0 0x0012 0x34AB 0xCDEF\n");
            ClsTorterix100 c = new ClsTorterix100();
            Ok(Torterix100.GetSystemSetting, c);
            // the meter's brightness code 1 is shown as level 3
            Assert.Equal(new[] { 1, 3, 60, 1, 5, 2, 3, 1 }, new[] { c.CycShow, c.Light, c.LithtingTime, c.DeviceAddress1, c.BaudRate1, c.DeviceAddress2, c.BaudRate2, c.DataFormat2 });
            // written back as read, the meter keeps its brightness code
            Ok(Torterix100.SetSystemSetting, c);
            Assert.Equal(0x0101, sim.Sim.Devices[1].Registers[0x802]);
            Ok(Torterix100.GetSignalInput, c);
            Assert.Equal(new long[] { 1, 100, 5, 10000, 200 }, new long[] { c.ConnectionMode, c.U_Two, c.I_Two, c.U_One, c.I_One });
            Ok(Torterix100.GetTCPIP, c);
            // 0xC0A8 0x0164 at 0x918 give 192.168.1.100. The last three words, 0x0012 0x34AB
            // 0xCDEF, give the MAC as six lowercase hex pairs.
            Assert.Equal(new[] { 192, 168, 1, 100 }, c.IP);
            Assert.Equal(new[] { "00", "12", "34", "ab", "cd", "ef" }, c.MACAddress);
        }

        [Fact]
        public void T100WritesSettingsAndReadsThemBack()
        {
            // The simulator answers exception 02 to any access that touches an undefined register.
            // The map therefore zero-fills 0x812-0x819, 0x822-0x839 and 0x83A-0x84B for the
            // setters to write and the getters to read back.
            Start("reg 812 = 0*8\nreg 822 = 0*24\nreg 83A = 0*18\n");
            ClsTorterix100 w = new ClsTorterix100 { DO_1_Model = 1, DO_2_AlarmThreshold = 2200, DO_4_AlarmDelay = 30, PeriodOfTime_3_Hour = 8, PeriodOfTime_3_Minute = 30, Rate12 = 3, AO_2_Upper = 20 };
            Ok(Torterix100.SetDO, w);
            Ok(Torterix100.SetTimeSegment, w);
            Ok(Torterix100.SetAO2, w);
            ClsTorterix100 r = new ClsTorterix100();
            Ok(Torterix100.GetDO, r);
            Ok(Torterix100.GetTimeSegment, r);
            Ok(Torterix100.GetAO2, r);
            Assert.Equal(new[] { 1, 2200, 30, 8, 30, 3, 20 }, new[] { r.DO_1_Model, r.DO_2_AlarmThreshold, r.DO_4_AlarmDelay, r.PeriodOfTime_3_Hour, r.PeriodOfTime_3_Minute, r.Rate12, r.AO_2_Upper });
        }

        [Fact]
        public void T100ControlsOutputsClockCalibrationAndReset()
        {
            // clock 100 marks 0x100-0x103 as the registers the simulator's set-clock frame writes,
            // and reg 100 defines them so they can be read back. reg 39 holds the two values
            // GetPMW_1 must still find after the calibration steps, which the simulator only
            // echoes.
            Start("coil 0 = 0 0 0 0\nclock 100\nreg 100 = 0 0 0 0\nreg 39 = 4000 20000\nreg 822 = 0*24\n");
            ClsTorterix100 c = new ClsTorterix100();
            Ok(Torterix100.SetDOClose("127.0.0.1", sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", 2, ref msg));
            // Output numbers count from 1, so output 2 is coil 1.
            Assert.True(sim.Sim.Devices[1].Coils[1]);
            Ok(Torterix100.SetDOOpen("127.0.0.1", sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", 2, ref msg));
            Assert.False(sim.Sim.Devices[1].Coils[1]);
            Ok(Torterix100.SetDataTime("127.0.0.1", sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", new DateTime(2024, 12, 14, 10, 30, 5), ref msg));
            Ok(Torterix100.GetSecondValue1, c);
            // 14 December 2024 is a Saturday, and the test expects Week 6, the value .NET's
            // DayOfWeek gives for Saturday. The clock registers started at zero, so every field
            // read here came from SetDataTime.
            Assert.Equal(new[] { 24, 12, 14, 10, 30, 5, 6 }, new[] { c.Year, c.Month, c.Day, c.Hour, c.Minute, c.Second, c.Week });
            Ok(Torterix100.SetEnterCalibration, Torterix100.SetUIZeroCalibration, Torterix100.SetUIFullCalibration, Torterix100.SetPSCalibration,
                Torterix100.SetQCalibration, Torterix100.SetPhasicCalibration, Torterix100.SetSaveCalibration, Torterix100.SetExitCalibration);
            Ok(Torterix100.SetAOCalibration("127.0.0.1", sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", "1", 1000, 1, ref msg));
            Ok(Torterix100.SetAOSaveCalibration);
            Ok(Torterix100.GetPMW_1, c);
            Assert.Equal(new[] { 4000, 20000 }, new[] { c.PWM_1_4, c.PWM_1_20 });
            c.DO_1_Model = 2;
            Ok(Torterix100.SetDO, c);
            Ok(Torterix100.SetReset);
            Ok(Torterix100.GetDO, c);
            // The assert holds only if SetReset brings back the values Device.Load copied when the
            // map was parsed, where DO_1_Model's register was 0, replacing the 2 written just
            // before.
            Assert.Equal(0, c.DO_1_Model);
        }

        [Fact]
        public void T100ReadsTrendAndLimitLogs()
        {
            // 0*2520 defines 360 trend records of seven words from 0xC000. The last record starts
            // at 0xC000 + 359 × 7 = 0xC9D1, which the third line fills. The limit log has 32
            // records of six words (0*192) from 0xB000. -5 is stored as 0xFFFB and is expected
            // back signed.
            Start("reg C000 = 0*2520\nreg C000 = 0x180C 0x0E0A 0x1E00 2301 -5 100 7\nreg C9D1 = 0x1801 0x0203 0x0405 1 2 3 4\n"
                + "reg B000 = 0*192\nreg B000 = 0x1306 0x030E 0x0509 42 0x0102 500\n");
            ClsTorterix100 c = new ClsTorterix100();
            Ok(Torterix100.GetTrendLog_Value, c);
            Assert.Equal("2024-12-14 10:30:00", c.TrendLog_Time[0]);
            Assert.Equal(new[] { 2301, -5, 100, 7 }, new[] { c.TrendLog_Value[0, 0], c.TrendLog_Value[0, 1], c.TrendLog_Value[0, 2], c.TrendLog_Value[0, 3] });
            Assert.Equal("2024-01-02 03:04:05", c.TrendLog_Time[359]);
            Assert.Equal(4, c.TrendLog_Value[359, 3]);
            Ok(Torterix100.GetMoreLimited_Value, c);
            // 0x1306 0x030E 0x0509 give 19 and 06, 03 and hour 14, then 05 and 09, and the fourth
            // word, 42, adds the milliseconds. The next word, 0x0102, splits into the two values 1
            // and 2.
            Assert.Equal("2019-06-03 14:05:09.042", c.MoreLimited_Time[0]);
            Assert.Equal(new[] { 1, 2, 500 }, new[] { c.MoreLimited_Value[0, 0], c.MoreLimited_Value[0, 1], c.MoreLimited_Value[0, 2] });
            // Record 31 is still all zeros, which the test expects to format with year 2000 and
            // zero month and day.
            Assert.Equal("2000-00-00 00:00:00.000", c.MoreLimited_Time[31]);
        }

        // ---------------------------------------------------------------- Torterix400

        [Theory, InlineData(false), InlineData(true)]
        public void T400ReadsMeasurements(bool tcp)
        {
            Start(Floats);
            ClsTorterix400 c = new ClsTorterix400();
            Assert.True(Get(Torterix400.GetFirstValue, c, tcp), msg);
            // The same float block as the Torterix100 test. Ia1 is the seventh float, and Ep_plus1
            // is the twenty-first, 1234.5, at register 0x2E.
            Assert.Equal(new[] { 230.1f, 5.01f, 3.3f, 0.982f, 50f, 1234.5f }, new[] { c.Ua1, c.Ia1, c.P1, c.PF1, c.F1, c.Ep_plus1 });
        }

        [Fact]
        public void T400ReadsEnergyHarmonicsDemandWaveAndIo()
        {
            // The harmonic map zero-fills 0x500-0x62B and 0x632-0x75D and leaves 0x62C-0x631
            // undefined, so the test passes only if the reads leave that gap out. -90 is stored as
            // 0xFFA6 in the last register of the second range.
            Start("reg 106 = 2301 0*36 980 5000\nlong 130 = 123450 1200 0*29 31 0 33 0*4 77\n"
                + "reg 500 = 0*300\nreg 500 = 11\nreg 578 = 22\nreg 632 = 0*300\nreg 75D = -90\n"
                + "reg 800 = 0*102\nreg 800 = 120\nreg 806 = 350 0x3000 0x1410 0x2412\n"
                + "reg A00 = 0*192\nreg A00 = 0x0102\nreg A60 = 0x0304\n"
                + "reg 19A = 5 0 2 0 1 0\ncoil 0 = 1 0 1 1\ninput 0 = 0 1 0 0\n");
            ClsTorterix400 c = new ClsTorterix400();
            Ok(Torterix400.GetSecondValue2, c);
            Assert.Equal(new[] { 2301, 980, 5000 }, new[] { c.Ua2, c.FWPF2, c.F2 });
            Ok(Torterix400.GetSecondValue3, c);
            // fundamental energies: phase B active, phase A reactive, phase C apparent
            Assert.Equal(new long[] { 123450, 1200, 31, 33, 77 }, new[] { c.Ep_plus2, c.Ep_minus2, c.E_JBT[0, 2], c.E_JBT[1, 1], c.E_JBT[2, 3] });
            Ok(Torterix400.GetHarmonicWave, c);
            // the 120-register blocks split the rows: register 0x578 is voltage phase C, order 21
            Assert.Equal(new[] { 11, 22, -90 }, new[] { c.HRUIabc[0, 0, 0], c.HRUIabc[0, 2, 20], c.HRPAUIabc[1, 2, 49] });
            Ok(Torterix400.GetSecondValue_Demand, c);
            Assert.Equal(120, c.Demand_Current[0]);
            Assert.Equal(350, c.Demand_Value[0, 0]);
            // The expected time implies BCD in reverse word order: 0x2412 gives 24-12, 0x1410
            // gives day 14 and hour 10, and 0x3000 gives minute 30.
            Assert.Equal("2024-12-14 10:30", c.Demand_Time[0, 0]);
            Ok(Torterix400.GetWave, c);
            // Each wave word yields two samples, low byte first, so 0x0102 at 0xA00 gives 2 and
            // then 1. WaveData[1,0,0] comes from 0xA60, 96 words on, so the 192 zero-filled words
            // hold two such blocks.
            Assert.Equal(new[] { 2, 1, 4 }, new[] { c.WaveData[0, 0, 0], c.WaveData[0, 0, 1], c.WaveData[1, 0, 0] });
            Ok(Torterix400.GetSecondValue5, c);
            // 0x19A, 0x19C and 0x19E hold 5, 2 and 1. Each becomes a 16-character bit string,
            // lowest bit first: 5 gives 1010..., 2 gives 0100..., and 1 makes AlarmStatus start
            // with 1000.
            Assert.Equal("1010000000000000", c.DOStatus);
            Assert.Equal("0100000000000000", c.DIStatus);
            Assert.StartsWith("1000", c.AlarmStatus);
            Ok(Torterix400.GetDOStatus("127.0.0.1", sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", 4, c, ref msg));
            Assert.Equal("10110000", c.DOStatus);
            Ok(Torterix400.GetDIStatus("127.0.0.1", sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", 4, c, ref msg));
            Assert.Equal("01000000", c.DIStatus);
        }

        [Fact]
        public void T400ReadsSettings()
        {
            // Unlike the Torterix100 map, this TCP/IP block keeps one byte per register:
            // 0x938-0x93A are the three SCI values, and 192 168 1 100 follow one word each. text
            // packs two ASCII characters per register, high byte first, so "V1.02" fills
            // 0x710-0x712 with a zero low byte last. reg 700 = 0*32 defines 0x700-0x71F as zero
            // wherever the text lines do not reach. The test expects MeterType without the space
            // that "TX 400" holds.
            Start("reg 808 = 0x0101 0x0101 100 5 0 0\nlong 80E = 10000 200\nreg 938 = 1 2 3 192 168 1 100 255 255 255 0 192 168 1 1 0 0x12 0x34 0xab 0xcd 0xef\n"
                + "reg 700 = 0*32\ntext 700 = TX 400\ntext 710 = V1.02\n");
            ClsTorterix400 c = new ClsTorterix400();
            Ok(Torterix400.GetSignalInput, c);
            Assert.Equal(new long[] { 1, 1, 1, 1, 100, 5, 10000, 200 }, new long[] { c.ConnectionMode, c.UseTransformer_U, c.UseTransformer_I, c.HarmonicPercentOrValue, c.U_Two, c.I_Two, c.U_One, c.I_One });
            // written back as read, the meter keeps its harmonic mode
            Ok(Torterix400.SetSignalInput, c);
            Assert.Equal(0x0101, sim.Sim.Devices[1].Registers[0x809]);
            Ok(Torterix400.GetTCPIP, c);
            Assert.Equal(new[] { 1, 2, 3 }, c.SCI);
            Assert.Equal(new[] { 192, 168, 1, 100 }, c.IP);
            Assert.Equal(new[] { "00", "12", "34", "ab", "cd", "ef" }, c.MACAddress);
            Ok(Torterix400.GetProductInfo, c);
            Assert.Equal("TX400", c.MeterType);
            Assert.Equal("V1.02", c.SoftWareVersion);
        }

        [Fact]
        public void T400WritesSettingsAndReadsThemBack()
        {
            // Every register the four setters and four getters use must be defined, hence the
            // zero-filled ranges 0x8CA-0x935, 0x84C-0x8C7 and 0x960-0x964. 0x830 has twelve zeros
            // and then 190-193 at 0x83C-0x83F.
            Start("reg 8CA = 0*108\nreg 84C = 0*124\nreg 960 = 0*5\nreg 830 = 0*12 190 191 192 193\n");
            ClsTorterix400 w = new ClsTorterix400();
            w.RateMonth[11] = 12;
            w.Rate[3, 11, 0] = 2;
            w.Rate[3, 11, 1] = 7;
            w.Rate[3, 11, 2] = 1500;
            w.DO_Model[3] = 2;
            w.DO_Hysteresis[3, 5] = 15;
            w.Duration[0] = 3;
            w.Duration[9] = 9;
            w.Demand_CalculationPeriod[2] = 15;
            Ok(Torterix400.SetDemand, w);
            // 0x83C held 190 from the map, so this checks that SetDemand left that register as
            // loaded.
            Assert.Equal(190, sim.Sim.Devices[1].Registers[0x83C]);
            Ok(Torterix400.SetExpenseRate, w);
            Ok(Torterix400.SetDO, w);
            Ok(Torterix400.SetDuration, w);
            ClsTorterix400 r = new ClsTorterix400();
            Ok(Torterix400.GetExpenseRate, r);
            Ok(Torterix400.GetDO, r);
            Ok(Torterix400.GetDuration, r);
            Ok(Torterix400.GetDemand, r);
            Assert.Equal(new[] { 12, 2, 7, 1500, 2, 15, 3, 9, 15 }, new[] { r.RateMonth[11], r.Rate[3, 11, 0], r.Rate[3, 11, 1], r.Rate[3, 11, 2], r.DO_Model[3], r.DO_Hysteresis[3, 5], r.Duration[0], r.Duration[9], r.Demand_CalculationPeriod[2] });
        }

        [Fact]
        public void T400RunsCalibrationAndReset()
        {
            // Here the word at 0x2008 is 20000 and the word after it is 4000, the reverse of the
            // order at 0x39 in the Torterix100 and PD194 maps. PWM_1_4 must still come back as
            // 4000.
            Start("reg 2008 = 20000 4000\nreg 8C8 = 1 0\n");
            ClsTorterix400 c = new ClsTorterix400 { MeterReading_Day = 15, MeterReading_Hour = 8 };
            Ok(Torterix400.SetMeterReading, c);
            Ok(Torterix400.SetEnterCalibration, Torterix400.SetUIZeroCalibration, Torterix400.SetUIFullCalibration, Torterix400.SetPSCalibration,
                Torterix400.SetQCalibration, Torterix400.SetPhasicCalibration, Torterix400.SetSaveCalibration, Torterix400.SetExitCalibration);
            Ok(Torterix400.SetAOCalibration("127.0.0.1", sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", "1", 1000, 1, ref msg));
            Ok(Torterix400.SetAOSaveCalibration);
            Ok(Torterix400.GetPMW_1, c);
            Assert.Equal(new[] { 4000, 20000 }, new[] { c.PWM_1_4, c.PWM_1_20 });
            Ok(Torterix400.SetReset);
            // The test expects the map's 1 and 0 rather than the 15 and 8 that SetMeterReading
            // wrote, so SetReset must restore the registers Device.Load copied from the map.
            Ok(Torterix400.GetMeterReading, c);
            Assert.Equal(new[] { 1, 0 }, new[] { c.MeterReading_Day, c.MeterReading_Hour });
        }

        [Fact]
        public void SerialReadFromSilentDeviceFailsWithMessage()
        {
            Start(Floats);
            ClsTorterix400 c = new ClsTorterix400 { Ua1 = 1 };
            // The map declares only device 1, so address 2 has nothing behind it. The test expects
            // the message "Timeout", with the read timeout cut to 300 ms, and expects Ua1, set to
            // 1 beforehand, to be cleared to 0 although the call failed.
            Assert.False(Torterix400.GetFirstValue("", 0, sim.SerialPort, 9600, 8, "None", "1", 500, 300, "2", c, ref msg));
            Assert.Equal("Timeout", msg);
            Assert.Equal(0f, c.Ua1);
        }

        // ---------------------------------------------------------------- Torterix610

        [Theory, InlineData(false), InlineData(true)]
        public void T610ReadsMeasurements(bool tcp)
        {
            // Float indexes: 0.05 is the tenth float, the fourth current; 3.3 is the fourteenth,
            // the fourth power; PF1[3] is the 26th, 0.982; and Temperature1[0] is the 37th, 36.5,
            // at register 0x4E.
            Start("float 6 = 230.1 229.8 230.4 398.6 398.2 399.1 5.01 4.98 5.03 0.05 1.1 1.08 1.12 3.3 0 0 0 0 0 0 0 0 0.982 0.981 0.983 0.982 49.99 1234.5 12 321.7 4 0 0 0 0 0.5 36.5\n");
            ClsTorterix610 c = new ClsTorterix610();
            Assert.True(Get(Torterix610.GetFirstValue, c, tcp), msg);
            Assert.Equal(new[] { 230.1f, 399.1f, 0.05f, 3.3f, 0.982f, 49.99f, 12f, 36.5f }, new[] { c.U1[0, 0], c.U1[1, 2], c.I1[3], c.P1[3], c.PF1[3], c.F1, c.Epq1[0, 1], c.Temperature1[0] });
        }

        [Fact]
        public void T610ReadsScaledValuesEnergyHarmonicsDemandWaveAndIo()
        {
            // The asserts imply these scales: voltage /10 (2301 gives 230.1), current and power
            // factor /1000 (5010 gives 5.01), frequency /100 (5000 gives 50.0), and power unscaled
            // (330). long 40A overwrites three of the 32 zero longs from 0x400 with 777, 600010
            // (0x0009 0x27CA) and 600020. long 43E = -3 stores 0xFFFF 0xFFFD, which is expected
            // back as -3.
            Start("reg 106 = 2301 2298 2304 3986 3982 3991 5010 4980 5030 12 110 108 112 330 0*8 982 981 983 982 5000 2300 3985 5006\n"
                + "long 400 = 123450 0*31\nlong 40A = 777 600010 600020\nlong 43E = -3\nreg 192 = 0*372\nreg 192 = 312\nreg 305 = 45\n"
                + "reg 600 = 330 0*28 -7\nreg 124 = 5 0 0x8001 0\nreg 720 = 0*192\nreg 720 = -100\nreg 7DF = 77\n"
                + "coil 0 = 1 0 1 1 0 0 0 0\ninput 0 = 0 1 0 0 0 0 0 0\n");
            ClsTorterix610 c = new ClsTorterix610();
            Ok(Torterix610.GetSecondValue, c);
            Assert.Equal(230.1, c.U2[0, 0], 3);
            Assert.Equal(5.01, c.I2[0], 3);
            Assert.Equal(330, c.P2[3]);
            Assert.Equal(0.982, c.PF2[0], 3);
            Assert.Equal(50.0, c.F2, 3);
            Assert.Equal(5.006, c.UIavg2[2], 3);
            Ok(Torterix610.GetEnergyPower1, c);
            Assert.Equal(new long[] { 123450, 777, 600010, 600020, -3 }, new[] { c.EpqZABC[0, 0], c.EpqZABC[0, 1], c.EpqZABC[0, 2], c.EpqZABC[0, 3], c.E_XBB[2, 3] });
            Ok(Torterix610.GetPowerQuality3, c);
            // reg 192 = 0*372 covers 6 rows of 62 harmonic ratios. HR[0,0,1] is the first word
            // (312 gives 3.12), and HR[1,2,62] is word (1 × 3 + 2) × 62 + 61 = 371 = 0x305 - 0x192
            // (45 gives 0.45).
            Assert.Equal(new[] { 3.12M, 0.45M }, new[] { c.HR[0, 0, 1], c.HR[1, 2, 62] });
            Ok(Torterix610.GetDemandValue, c);
            // Demand rows are six words long. Demand_Value[4,5] is word 4 × 6 + 5 = 29 after
            // 0x600, where -7 follows the 28 zeros.
            Assert.Equal(new[] { 330, -7 }, new[] { c.Demand_Value[0, 0], c.Demand_Value[4, 5] });
            Ok(Torterix610.GetWave, c);
            // Wave data is 192 signed words from 0x720 in rows of 32. WaveData[1,2,31] is word (1
            // × 3 + 2) × 32 + 31 = 191 = 0x7DF - 0x720.
            Assert.Equal(new short[] { -100, 77 }, new[] { c.WaveData[0, 0, 0], c.WaveData[1, 2, 31] });
            Ok(Torterix610.GetIO1, c);
            Assert.Equal("1010000000000000" + "0000000000000000", c.DOStatus);
            // 0x124-0x127 hold 5, 0, 0x8001 and 0, two words per status, so DOStatus has 32
            // characters. 0x8001 sets the lowest and the highest bit of DIStatus's first word.
            Assert.StartsWith("1000000000000001", c.DIStatus);
            Ok(Torterix610.GetDOStatus("127.0.0.1", sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", 8, c, ref msg));
            Assert.Equal("10110000", c.DOStatus);
            Ok(Torterix610.GetDIStatus("127.0.0.1", sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", 8, c, ref msg));
            Assert.Equal("01000000", c.DIStatus);
        }

        [Fact]
        public void T610ReadsSettings()
        {
            // History parameters are bytes, two per word, high byte first: 0x0107 0x0B17 0x1821
            // 0x2200 give 1, 7, 11, 23, 24, 33, 34, 0. The RS485 words split the same way, 0x0105
            // into 1 and 5 and 0x0203 into 2 and 3.
            Start("reg 808 = 0x0100 0 100 5 1 0\nlong 80E = 10000 200 300\nreg 997 = 15 0x0107 0x0B17 0x1821 0x2200\nreg 804 = 0x0105 0x0100 0x0203 0x0000\n");
            ClsTorterix610 c = new ClsTorterix610();
            Ok(Torterix610.GetSignalInput, c);
            Assert.Equal(new long[] { 1, 100, 5, 1, 10000, 200, 300 }, new long[] { c.ConnectionMode, c.U_Two, c.I_Two, c.I_Two_4, c.U_One, c.I_One, c.I_One_4 });
            Ok(Torterix610.GetHistoryRecordPara, c);
            Assert.Equal(15, c.HistoryRecordInterval);
            Assert.Equal(new[] { 1, 7, 11, 23, 24, 33, 34, 0 }, c.HistoryRecordPara);
            Ok(Torterix610.GetCommParameter, c);
            Assert.Equal(new[] { 1, 5, 1, 2, 3, 0 }, new[] { c.RS485[0, 0], c.RS485[0, 1], c.RS485[0, 2], c.RS485[1, 0], c.RS485[1, 1], c.RS485[1, 2] });
        }

        [Fact]
        public void T610WritesSettingsAndReadsThemBack()
        {
            // Every register the three setters and three getters touch must exist: 0x802-0x803,
            // 0x804-0x807 and 0x816-0x82B.
            Start("reg 802 = 0 0\nreg 804 = 0*4\nreg 816 = 0*22\n");
            ClsTorterix610 w = new ClsTorterix610 { CycShowInterval = 5, Light = 3, DefalutForm = 2, AlertPercentOrLanguage = 1 };
            w.RS485[0, 0] = 7;
            w.RS485[0, 1] = 4;
            w.RS485[0, 2] = 2;
            Ok(Torterix610.SetSystemSetting, w);
            Ok(Torterix610.SetCommParameter, w);
            w.Enabled[2] = 1;
            Ok(Torterix610.SetSDLBEnable, w);
            ClsTorterix610 r = new ClsTorterix610();
            Ok(Torterix610.GetSystemSetting, r);
            Ok(Torterix610.GetCommParameter, r);
            Ok(Torterix610.GetPowerGridQuality, r);
            Assert.Equal(1, r.Enabled[2]);
            Assert.Equal(new[] { 5, 3, 2, 1, 7, 4, 2 }, new[] { r.CycShowInterval, r.Light, r.DefalutForm, r.AlertPercentOrLanguage, r.RS485[0, 0], r.RS485[0, 1], r.RS485[0, 2] });
        }

        [Fact]
        public void T610ReadsHistorySoeRecordsAndWaveRecordings()
        {
            // "file f r = values" puts words at records r, r+1, ... of file f. The simulator
            // answers function 20 only when every requested record is defined, so each record set
            // is padded with zeros. Most sets open with the time words 0x180C 0x0E0A 0x1E00, which
            // give 2024-12-14 10:30:00.
            Start("file 1 0 = 0x180C 0x0E0A 0x1E00 2301 5010 110 5000 500 0 0 0\n"
                + "file 2 3 = 0x180C 0x0E0A 0x1E05 42 0x0100 0 0 0\n"
                + "file 3 1 = 0x180C 0x0E0A 0x1E00 0 0x180C 0x0E0A 0x1E01 500 1985 0*9\n"
                + "file 4 2 = 0x180C 0x0E0A 0x0001 0xE23A 0*14\n"
                + "file 5 256 = 0x180C 0x0E0A 0x1E00 0 0x180C 0x0E0A 0x1E00 100 2301 0 0 0 0 0 5010 0 0 3\nfile 7 264 = -5 0*78 9\n"
                + "file 6 0 = 0x180C 0x0E0A 0x1E00 5 0x180C 0x0E0A 0x1E01 0 2301 0*8\n");
            ClsTorterix610 c = new ClsTorterix610 { U_One = 10000, U_Two = 100, I_One = 200, I_Two = 5 };
            new[] { 1, 7, 11, 23, 33, 0, 0, 0 }.CopyTo(c.HistoryRecordPara, 0);
            Ok(Torterix610.GetHistoryRecord("127.0.0.1", sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", new[,] { { 1, 0 } }, c, ref msg));
            Assert.Equal(new DateTime(2024, 12, 14, 10, 30, 0), c.arrHistoryData.dtRecordDate);
            // The asserts turn values into primary quantities with the ratios set above: 2301 ×
            // 0.1 × 10000/100 = 23010, 5010 × 0.001 × 200/5 = 200.4, and power 110 × 100 × 40 =
            // 440000.
            Assert.Equal(new[] { 23010f, 200.4f, 440000f, 50f, 50f, 0f }, new[] { c.arrHistoryData.Data[0], c.arrHistoryData.Data[1], c.arrHistoryData.Data[2], c.arrHistoryData.Data[3], c.arrHistoryData.Data[4], c.arrHistoryData.Data[5] });
            Ok(Torterix610.GetSOEEvent("127.0.0.1", sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", new[,] { { 2, 3 } }, c, ref msg));
            Assert.Equal("2024-12-14 10:30:05.042", c.SOEEvent[3, 0]);
            // 0x0100 as the first status word sets bit 8, the ninth character when the lowest bit
            // comes first. The second word, 0, gives the other sixteen characters.
            Assert.Equal("0000000010000000" + "0000000000000000", c.SOEEvent[3, 1]);
            Ok(Torterix610.GetURecord("127.0.0.1", sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", new[,] { { 3, 1 } }, c, ref msg));
            Assert.Equal(new DateTime(2024, 12, 14, 10, 30, 1, 500), c.uRecord[1].dtEnd);
            // The record holds a start time and milliseconds (ending 0x1E00, 0), an end time and
            // milliseconds (ending 0x1E01, 500), and then 1985, which is expected as 198.5.
            Assert.Equal(198.5, c.uRecord[1].fValue, 3);
            Ok(Torterix610.GetEpqRecord("127.0.0.1", sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", new[,] { { 4, 2 } }, c, ref msg));
            Assert.Equal(new DateTime(2024, 12, 14, 10, 0, 0), c.EpqRecord_DateTime[2]);
            // Only two time words come before the value here, and the expected time is 10:00:00.
            // The long 0x0001 0xE23A is 123450.
            Assert.Equal(123450f, c.EpqRecord_Value[2, 0]);
            // fault recording 1: header (segment 0), then wave segment 8 (the stand-in addresses file
            // records by register, so the overlapping segment is kept in a file of its own)
            Ok(Torterix610.GetGZLB("127.0.0.1", sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", new[,] { { 5, 0x0100 } }, c, ref msg));
            Assert.Equal("2024-12-14 10:30:00.100", c.GZLB_DateTime[1, 1]);
            Assert.Equal(23010, c.GZLB_Extremum[1, 0, 0], 1);
            Assert.Equal(200.4, c.GZLB_Extremum[1, 2, 0], 3);
            // The last header word, 3, sets bits 0 and 1, which gives 1100... here. The 100 in the
            // eighth word is the milliseconds of 10:30:00.100.
            Assert.Equal("1100000000000000", c.GZLB_GZLX[1]);
            Ok(Torterix610.GetGZLB("127.0.0.1", sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", new[,] { { 7, 0x0108 } }, c, ref msg));
            // File 7 holds 80 words from record 264 (0x108), with -5 first and 9 last, matching
            // the sample indexes 0 and 79.
            Assert.Equal(new[] { -5, 9 }, new[] { c.GZLB_Wave[1, 1, 0, 1, 0], c.GZLB_Wave[1, 1, 0, 1, 79] });
            Ok(Torterix610.GetSDLB("127.0.0.1", sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", new[,] { { 6, 0 } }, c, ref msg));
            Assert.Equal("2024-12-14 10:30:00.5", c.SDLB_DateTime[0, 0]);
            Assert.Equal(23010, c.SDLB_Extremum[0, 0, 0], 1);
        }

        [Fact]
        public void TcpReadOfMissingRegistersFailsWithMessage()
        {
            Start("reg 200 = 0\n");
            ClsTorterix610 c = new ClsTorterix610();
            c.U1[0, 0] = 1;
            Assert.False(Get(Torterix610.GetFirstValue, c));
            // The map defines only 0x200, so the float read from register 6 fails the simulator's
            // definition check and gets exception 02. The test expects that exception's text as
            // the message and U1[0,0], set beforehand, cleared to 0.
            Assert.Equal("Exception 02: illegal data address", msg);
            Assert.Equal(0f, c.U1[0, 0]);
        }

        // ---------------------------------------------------------------- PD194EZ9HY9FY

        [Theory, InlineData(false), InlineData(true)]
        public void PD194ReadsMeasurements(bool tcp)
        {
            Start(Floats);
            ClsPD194EZ9HY9FY c = new ClsPD194EZ9HY9FY();
            Assert.True(Get(PD194EZ9HY9FY.GetFirstValue, c, tcp), msg);
            // Eq_minus1 is the last of the 24 floats, 4, at register 0x34.
            Assert.Equal(new[] { 230.1f, 5.03f, 3.3f, 0.982f, 50f, 4f }, new[] { c.Ua1, c.Ic1, c.P1, c.PF1, c.F1, c.Eq_minus1 });
        }

        [Fact]
        public void PD194ReadsEnergyHarmonicsAndIo()
        {
            // reg 36 = 5 2 carries the output and input states as bitmaps, lowest bit first: 5 =
            // 101 in binary gives 10100000, and 2 gives 01000000. In reg E0 the sixth word, 26, is
            // THD[1,2], which fits rows of three, and 0x10C holds H[1,2,3].
            Start("reg 36 = 5 2\nreg 3D = 2301 0*20 982 5000\nlong 54 = 123450 1200 32170 400\nreg E0 = 215 0*4 26 0*46\nreg 10C = 31\n"
                + "coil 0 = 1 0 1 1\ninput 0 = 0 1 0 0\n");
            ClsPD194EZ9HY9FY c = new ClsPD194EZ9HY9FY();
            Ok(PD194EZ9HY9FY.GetSecondValue1, c);
            Assert.Equal("10100000", c.DOStatus);
            Assert.Equal("01000000", c.DIStatus);
            Ok(PD194EZ9HY9FY.GetSecondValue2, c);
            Assert.Equal(new[] { 2301, 982, 5000 }, new[] { c.Ua2, c.PF2, c.F2 });
            Ok(PD194EZ9HY9FY.GetSecondValue3, c);
            Assert.Equal(new long[] { 123450, 1200, 32170, 400 }, new[] { c.Ep_plus2, c.Ep_minus2, c.Eq_plus2, c.Eq_minus2 });
            Ok(PD194EZ9HY9FY.GetHarmonicWave, c);
            Assert.Equal(new[] { 215, 26, 31 }, new[] { c.THD[0, 0], c.THD[1, 2], c.H[1, 2, 3] });
            Ok(PD194EZ9HY9FY.GetDOStatus("127.0.0.1", sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", 4, c, ref msg));
            Assert.Equal("10110000", c.DOStatus);
            Ok(PD194EZ9HY9FY.GetDIStatus("127.0.0.1", sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", 4, c, ref msg));
            Assert.Equal("01000000", c.DIStatus);
        }

        [Fact]
        public void PD194ReadsSettings()
        {
            // 0x0105 0x0100 at 0x65-0x66 give RS485 1, 5, 1, and 0x0102 0x0500 at 0x69-0x6A give
            // ConnectionMode 1, U_Two 2 and I_Two 5. A rate row's first two columns share one word
            // (0x0800 gives 8 and 0). The third column packs two rows per word from 0xF6, so
            // 0x0102 gives 1 for row 0 and 2 for row 1.
            Start("reg 60 = 0x180C 0x0E0A 0x1E00 0 1234 0x0105 0x0100 0 0 0x0102 0x0500 100 200\n"
                + "reg EA = 0x0800 0x0100 0*10 0x0102 0*5\n");
            ClsPD194EZ9HY9FY c = new ClsPD194EZ9HY9FY();
            Ok(PD194EZ9HY9FY.GetSystemSetting, c);
            Assert.Equal(new[] { 24, 12, 14, 10, 30, 0 }, c.Time);
            Assert.Equal(new[] { 1234, 1, 5, 1, 1, 2, 5, 100, 200 }, new[] { c.Code, c.RS485[0], c.RS485[1], c.RS485[2], c.ConnectionMode, c.U_Two, c.I_Two, c.PT, c.CT });
            Ok(PD194EZ9HY9FY.GetRate, c);
            Assert.Equal(new[] { 8, 0, 1, 0, 1, 2 }, new[] { c.Rate[0, 0], c.Rate[0, 1], c.Rate[1, 0], c.Rate[1, 1], c.Rate[0, 2], c.Rate[1, 2] });
        }

        [Fact]
        public void PD194WritesSettings()
        {
            // the meter takes its settings at 0x00-0x2B and shows them at 0x60-0x78 and 0xEA-0xFC;
            // the stand-in has one plain register space, so the written words are checked in place
            Start("reg 0 = 0*44\n");
            ClsPD194EZ9HY9FY w = new ClsPD194EZ9HY9FY { Code = 1234, ConnectionMode = 1, U_Two = 2, I_Two = 5, PT = 100, CT = 200 };
            w.RS485[0] = 1;
            w.RS485[1] = 5;
            w.RS485[2] = 1;
            w.DO[2, 1] = 9;
            w.Rate[0, 0] = 8;
            w.Rate[11, 2] = 3;
            w.Copy[0] = 1;
            w.Copy[1] = 6;
            Ok(PD194EZ9HY9FY.SetSetting, w);
            System.Collections.Generic.Dictionary<int, ushort> m = sim.Sim.Devices[1].Registers;
            // Byte pairs share a word, high byte first: RS485 1 and 5 give 0x0105, and Copy 1 and
            // 6 give 0x0106. Rate[11,2] = 3 takes the low byte of 0x2A, and the unset Rate[10,2]
            // leaves its high byte at 0.
            Assert.Equal(new ushort[] { 1234, 0x0105, 0x0100, 0x0102, 0x0500, 100, 200, 9, 0x0800, 0x0003, 0x0106 },
                new[] { m[0], m[1], m[2], m[5], m[6], m[7], m[8], m[0x10], m[0x19], m[0x2A], m[0x2B] });
        }

        [Fact]
        public void PD194ControlsOutputsCalibrationAndReset()
        {
            Start("coil 0 = 0 0 0 0\nreg 39 = 4000 20000\nreg 6F = 0*6\n");
            ClsPD194EZ9HY9FY c = new ClsPD194EZ9HY9FY();
            Ok(PD194EZ9HY9FY.SetDOClose("127.0.0.1", sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", 3, ref msg));
            Assert.True(sim.Sim.Devices[1].Coils[2]);
            Ok(PD194EZ9HY9FY.SetDOOpen("127.0.0.1", sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", 3, ref msg));
            Assert.False(sim.Sim.Devices[1].Coils[2]);
            Ok(PD194EZ9HY9FY.SetEnterCalibration, PD194EZ9HY9FY.SetUIZeroCalibration, PD194EZ9HY9FY.SetUIFullCalibration, PD194EZ9HY9FY.SetPSCalibration,
                PD194EZ9HY9FY.SetQCalibration, PD194EZ9HY9FY.SetPhasicCalibration, PD194EZ9HY9FY.SetSaveCalibration, PD194EZ9HY9FY.SetExitCalibration);
            Ok(PD194EZ9HY9FY.SetAOCalibration("127.0.0.1", sim.TcpPort, "", 9600, 8, "None", "1", 500, 500, "1", "1", 1000, 0, ref msg));
            Ok(PD194EZ9HY9FY.SetAOSaveCalibration);
            Ok(PD194EZ9HY9FY.GetPMW_1, c);
            Assert.Equal(new[] { 4000, 20000 }, new[] { c.PWM_1_4, c.PWM_1_20 });
            // This is written directly into the simulator after Load has taken its copy, so the
            // copy still holds 0 at 0x6F. The assert after SetReset checks that the register went
            // back to that 0.
            sim.Sim.Devices[1].Registers[0x6F] = 7;
            Ok(PD194EZ9HY9FY.SetReset);
            Ok(PD194EZ9HY9FY.GetDO, c);
            Assert.Equal(0, c.DO[0, 0]);
        }
    }
}
