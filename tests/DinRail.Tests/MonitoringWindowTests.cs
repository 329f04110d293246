using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using BaseData;
using FarPoint.Win.Spread;
using Xunit;

namespace DinRail.Tests
{
    // The monitoring window (FrmDinRailShow) against the meter stand-in over the serial port: the form is
    // shown on FormDriver's UI thread, its own thread polls the selected tab and its timer fills the grids.
    // DSS1946 selects mode 0 (3P4W), DDS1946 mode 1 (3P3W), any other type mode 2 (1P2W).
    public class MonitoringWindowTests
    {
        // The single-phase meter: dinrail.map with the 1P blocks laid over it (measurements, demand, event log).
        private static readonly string Map1P = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dinrail.map"))
            + "\nfloat 0 = 229.7 4.2 0.95 0.12 0.96 0.989 49.98 456.7 3.5 78.9 1.5\nreg 200 = 2297 420 95 12 96 989 4998\n"
            + "reg 600 = 2405 611 120 30 125 110 20 115  2260 150 100 10 101 90 8 95  96 11 97\n"
            + "reg 614 = 0x0518 0x0A03 0x0910 0x0618 0x0B05 0x1020 0x0718 0x0C02 0x0304\n";

        /// <summary>
        /// xUnit creates a new instance for each test, so Messages and OnForm start empty every
        /// time.
        /// </summary>
        private readonly FormDriver ui = new FormDriver();

        // Opens the window for meterType with tab (and energy sub-tab) selected, runs check, then closes it.
        private void Monitor(string meterType, string tab, Action<FrmDinRailShow, SimulatorFixture> check, string subTab = null)
        {
            using (SimulatorFixture sim = meterType.StartsWith("DDSU") ? new SimulatorFixture(Map1P) : new SimulatorFixture())
            {
                ui.Run(() =>
                {
                    // GlobalClass1 is process-wide, so each run points it at this fixture's pty
                    // before the form is created.
                    GlobalClass1.strPortName = sim.SerialPort;
                    FrmDinRailShow form = new FrmDinRailShow(false, "1", meterType);
                    Tabs(form).SelectedTab = FormDriver.Field<TabPage>(form, tab);
                    if (subTab != null)
                        FormDriver.Field<TabControl>(form, "tc_EE").SelectedTab = FormDriver.Field<TabPage>(form, subTab);
                    // Show, not ShowDialog: the window is not modal, so FormDriver's answering
                    // leaves it open, and check runs on this same thread.
                    form.Show();
                    // The finally closes the window even when an assertion fails, and it does so
                    // before the fixture is disposed.
                    try { check(form, sim); }
                    finally { form.Close(); }
                });
            }
        }

        private static TabControl Tabs(Form form)
        {
            return FormDriver.Field<TabControl>(form, "tc");
        }

        private static SheetView Sheet(Form form, string name)
        {
            return FormDriver.Field<SheetView>(form, name);
        }

        // Pumps the UI thread until the cell shows text (the thread polls once a second).
        private static void Shows(SheetView sheet, int row, int column, string text)
        {
            // The assertion repeats the test so that a timeout reports the cell's last text.
            Until(() => text.Equals(Convert.ToString(sheet.Cells[row, column].Value)), 8000);
            Assert.Equal(text, Convert.ToString(sheet.Cells[row, column].Value));
        }

        private static bool Until(Func<bool> done, int ms)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // DoEvents lets the form's timer and FormDriver's timer run on this thread, and the
            // final done() lets a condition met at the deadline still pass.
            while (!done() && watch.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return done();
        }

        /// <summary>
        /// The same 398.6V sits in row 31 in mode 0 and in row 3 in mode 1; for DDSU1946, rows 0
        /// and 6 show Map1P's 1st and 7th floats, 229.7 and 49.98.
        /// </summary>
        [Theory]
        [InlineData("DSS1946", 0, "230.1V", 31, "398.6V")]
        [InlineData("DSS1946", 33, "3.3000kW", 27, "-12kWh")]
        [InlineData("DDS1946", 3, "398.6V", 24, "0.982")]
        [InlineData("DDSU1946", 0, "229.7V", 6, "49.98Hz")]
        public void MeasuringTabShowsTheModeRows(string meterType, int row1, string text1, int row2, string text2)
        {
            Monitor(meterType, "tp_Measuring", (form, sim) =>
            {
                SheetView sheet = Sheet(form, "fpMeasuring_Sheet1");
                Shows(sheet, row1, 3, text1);
                Shows(sheet, row2, 3, text2);
                Assert.Equal(meterType == "DDSU1946" ? 11 : 36, sheet.RowCount);
            });
        }

        /// <summary>
        /// For DDSU1946, words 611 and 120 of Map1P's reg 600 are expected as 6.110A and 1200W.
        /// </summary>
        [Theory]
        [InlineData("DSS1946", 0, "241.2V", 3, "3800W", 2, 3600)]
        [InlineData("DDSU1946", 1, "6.110A", 2, "1200W", 2, 1150)]
        public void ExtremumAndDemandTabsShowMaximaAndDemand(string meterType, int row, string text, int powerRow, string power, int demandRow, int demandMax)
        {
            Monitor(meterType, "tp_ExtremumLog", (form, sim) =>
            {
                SheetView extremum = Sheet(form, "fpExtremum_Sheet1");
                Shows(extremum, row, 0, text);
                Shows(extremum, powerRow, 0, power);
                Tabs(form).SelectedTab = FormDriver.Field<TabPage>(form, "tp_Demand");
                Shows(Sheet(form, "fpDemand_Sheet1"), demandRow, 2, demandMax.ToString());
            });
        }

        // Energies are the meter's Wh x PT x CT: DSS1946 PT 1 CT 5, DTS1946 PT 3 CT 2.5, other types 1 and 1.
        [Theory]
        [InlineData("DSS1946", "6172.50kWh", "1600.00kvarh", "1500.00kWh")]
        [InlineData("DTS1946", "9258.75kWh", "2400.00kvarh", "2250.00kWh")]
        [InlineData("DDSU1946", "1234.50kWh", "320.00kvarh", "300.00kWh")]
        public void EnergyTabScalesByPtAndCt(string meterType, string forward, string quadrant1, string offPeak)
        {
            // The trailing argument selects tp_EPQ inside tc_EE before the form is shown.
            Monitor(meterType, "tp_EE", (form, sim) =>
            {
                TabControl energy = FormDriver.Field<TabControl>(form, "tc_EE");
                // The meter's 1234.50 kWh becomes 1234.50 x 1 x 5 = 6172.50 for DSS1946 and
                // 1234.50 x 3 x 2.5 = 9258.75 for DTS1946; the quadrant value 320 and the off-peak
                // value 300 scale the same way.
                Shows(Sheet(form, "fpEPQ_Sheet1"), 0, 0, forward);
                energy.SelectedTab = FormDriver.Field<TabPage>(form, "tp_Quadrant");
                Shows(Sheet(form, "fpQuadrant_Sheet1"), 0, 0, quadrant1);
                energy.SelectedTab = FormDriver.Field<TabPage>(form, "tp_ME");
                Shows(Sheet(form, "fpME_Sheet1"), 0, 4, offPeak);
            }, "tp_EPQ");
        }

        [Theory]
        [InlineData("DSS1946", "1.98%")]
        [InlineData("DDS1946", "----")]
        public void PowerQualityTabShowsThdAndHarmonics(string meterType, string phase2Thd)
        {
            Monitor(meterType, "tp_PowerQuality", (form, sim) =>
            {
                SheetView sheet = Sheet(form, "fpHWD2_Sheet1");
                Shows(sheet, 0, 1, "2.15%");
                Shows(sheet, 1, 3, "8.3%");
                Shows(sheet, 3, 1, "3.5A");
                // This cell is read once, after the waits above, and in mode 1 it stays "----".
                Assert.Equal(phase2Thd, sheet.Cells[0, 2].Value);
            });
        }

        [Fact]
        public void SinglePhaseWindowHasNoPowerQualityTab()
        {
            // The tab page still exists as a field, so only its presence in the tab control is
            // checked.
            Monitor("DDSU1946", "tp_Measuring", (form, sim) =>
                Assert.False(Tabs(form).TabPages.Contains(FormDriver.Field<TabPage>(form, "tp_PowerQuality"))));
        }

        [Theory]
        [InlineData("DSS1946", "2024-11-20 14:40", 2)]
        [InlineData("DDSU1946", "2024-11-05 16:32", 6)]
        public void EventLogTabShowsTheThreeRecords(string meterType, string programmed, int count)
        {
            Monitor(meterType, "tp_MeterRecordLog", (form, sim) =>
            {
                SheetView sheet = Sheet(form, "fpEventLog_Sheet1");
                Shows(sheet, 1, 0, programmed);
                // Column 1 of that row holds a count, which differs between the two maps.
                Assert.Equal(count, Convert.ToInt32(sheet.Cells[1, 1].Value));
            });
        }

        [Fact]
        public void ClosingWaitsForThePollingThreadBehindTheClosingMessage()
        {
            string message = null;
            bool closedByThread = false;
            // The closing message is modal, so FormDriver hands it here; Until pumps messages for
            // up to 3 s and reports whether the message hid itself before FormDriver would close
            // it.
            ui.OnForm = f =>
            {
                message = f.Text;
                closedByThread = Until(() => !f.Visible, 3000);
            };
            Monitor("DSS1946", "tp_Measuring", (form, sim) =>
            {
                Shows(Sheet(form, "fpMeasuring_Sheet1"), 0, 3, "230.1V");
                // Taken before Close so the thread can still be checked once the form is disposed.
                Thread thread = FormDriver.Field<Thread>(form, "th_GetDinRailValue");
                // The asserts right after this call expect the message to have been shown and
                // answered during Close.
                form.Close();
                Assert.Equal("Closing, please wait...", message);
                Assert.True(closedByThread);
                Assert.True(form.IsDisposed);
                Assert.False(thread.IsAlive);
            });
        }

        [Fact]
        public void MeterThatStopsAnsweringIsRetriedWithTheWindowOpen()
        {
            Monitor("DSS1946", "tp_Measuring", (form, sim) =>
            {
                SheetView sheet = Sheet(form, "fpMeasuring_Sheet1");
                Shows(sheet, 0, 3, "230.1V");
                var devices = sim.Sim.Devices;
                sim.Sim.Devices = new System.Collections.Generic.Dictionary<byte, MeterSimulator.Device>();
                Shows(sheet, 0, 3, "----");
                Assert.True(FormDriver.Field<Thread>(form, "th_GetDinRailValue").IsAlive);
                sim.Sim.Devices = devices;
                Shows(sheet, 0, 3, "230.1V");
            });
        }
    }
}
