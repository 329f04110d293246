/*
 * Drives the DIN-rail main window and its serial-port dialog end to end: it builds the real forms
 * on FormDriver's STA thread and calls their private handlers. Each meter test opens a
 * SimulatorFixture, points GlobalClass1.strPortName at its serial port through NewForm, and
 * afterwards reads the simulated device's registers directly to confirm what the form wrote. The
 * message box texts FormDriver collects are checked after Run returns, in the order they appeared.
 * Tests that change settings run inside KeepConfig, so the host's config file is restored even
 * when an assertion fails.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using BaseData;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using MeterDataStructure;
using Rate;
using Xunit;

namespace DinRail.Tests
{
    // The main window's jobs, driven through its own handlers as a click would; FormDriver answers the
    // message boxes and file dialogs. Meter jobs run against the stand-in over the serial port (a pty:
    // the run needs LD_PRELOAD=stubs/ptymodem.so). Settings come from this test host's App.config.
    [Collection("Forms")]
    public class MainWindowTests
    {
        /// <summary>
        /// xUnit creates a new class instance for each fact, so every test gets its own driver and
        /// an empty Messages list.
        /// </summary>
        private readonly FormDriver ui = new FormDriver();

        /// <summary>
        /// blUserModel is set before the constructor runs, so the form is built in the requested
        /// mode; factory true means blUserModel false. The port is assigned afterwards, so it
        /// replaces any port name set during construction.
        /// </summary>
        private static FrmDinRail NewForm(string port, bool factory)
        {
            GlobalClass.blUserModel = !factory;
            FrmDinRail form = new FrmDinRail();
            GlobalClass1.strPortName = port;
            return form;
        }

        private static SheetView Sheet(Form form, string name)
        {
            // Reads a grid's sheet from the form's private field of that name.
            return FormDriver.Field<SheetView>(form, name);
        }

        private static void Click(Form form, string handler)
        {
            // Passes the form as sender with empty event args, the same pair a click delivers to
            // the handler.
            FormDriver.Call(form, handler, form, EventArgs.Empty);
        }

        private static string Stored(string key)
        {
            // The configuration is opened afresh on each call, so the value reflects what the
            // dialogs saved to disk. A missing key yields a null setting, and reading Value then
            // throws.
            return ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings[key].Value;
        }

        // Runs body and puts the test host's config file back as it was.
        private void KeepConfig(Action body)
        {
            string path = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).FilePath;
            // The whole file is captured before the body runs and written back in the finally, so
            // a failed assertion that Run rethrows still leaves the config as it was found.
            string text = File.ReadAllText(path);
            try { ui.Run(body); }
            finally { File.WriteAllText(path, text); }
        }

        [Fact]
        public void StartShowsConfiguredLanguageAndGridChoices()
        {
            ui.Run(() =>
            {
                using (FrmDinRail form = NewForm("", false))
                {
                    SheetView system = Sheet(form, "fpSystem_Sheet1"), rate = Sheet(form, "fpExpenseRate_Sheet1");
                    Assert.Equal("DIN-Rail Energy Meter", form.Text);
                    Assert.Equal("Cyclic Display", system.Rows[1].Label);
                    Assert.Equal(new[] { "U", "I", "F", "P", "Q", "S", "PF", "EN" }, ((ComboBoxCellType)system.Cells[2, 0].CellType).Items);
                    Assert.Equal("January", rate.RowHeader.Cells[0, 0].Text);
                    Assert.Equal(new[] { "Sharp", "Peak", "Shoulder", "Off-Peak" }, ((ComboBoxCellType)rate.Cells[11, 5].CellType).Items);
                    Assert.Equal("Baud Rate", Sheet(form, "fpSerialPort_Sheet1").Columns[1].Label);
                }
            });
            // Messages is read only after Run returns and the form thread has finished. An empty
            // list means the window opened without a message box.
            Assert.Empty(ui.Messages);
        }

        [Fact]
        public void SerialPortDialogListsPortsShowsAndStoresSettings()
        {
            // The ports are sorted because the dialog's list is compared item by item.
            // LastOrDefault falls back to "" when the machine has no ports, and the test still
            // runs with an empty port name.
            string[] ports = SerialPort.GetPortNames().OrderBy(p => p).ToArray();
            string port = ports.LastOrDefault() ?? "";
            KeepConfig(() =>
            {
                // The globals are set before the dialog is constructed, and the asserts below
                // expect the dialog to show them.
                GlobalClass1.strPortName = port;
                GlobalClass1.iBaudRate = 4800;
                GlobalClass1.strParity = "Even";
                using (FrmSerialPortSetting dialog = new FrmSerialPortSetting())
                {
                    dialog.Show();
                    ComboBox names = FormDriver.Field<ComboBox>(dialog, "cbo_PortName"), baud = FormDriver.Field<ComboBox>(dialog, "cbo_BaudRate");
                    Assert.Equal(ports, names.Items.Cast<string>());
                    Assert.Equal(port, names.Text);
                    Assert.Equal("4800", baud.Text);
                    Assert.Equal("Even", FormDriver.Field<ComboBox>(dialog, "cbo_Parity").Text);
                    // 19200 differs from the 4800 set above, so the asserts prove that both the
                    // global and the stored setting changed.
                    baud.Text = "19200";
                    Click(dialog, "btn_Accept_Click");
                }
                Assert.Equal(19200, GlobalClass1.iBaudRate);
                Assert.Equal(new[] { "19200", "Even", port }, new[] { Stored("BaudRate"), Stored("Parity"), Stored("PortName") });
            });
            Assert.Empty(ui.Messages);
        }

        [Fact]
        public void SerialPortDialogWithUnlistedBaudRateStoresNothing()
        {
            string stored = "";
            KeepConfig(() =>
            {
                // The stored rate is read inside KeepConfig, before the dialog can touch it.
                stored = Stored("BaudRate");
                // 12345 is not among the dialog's baud rates, so accepting it is expected to fail:
                // one failure message and no change to the stored BaudRate.
                GlobalClass1.iBaudRate = 12345;
                using (FrmSerialPortSetting dialog = new FrmSerialPortSetting())
                {
                    dialog.Show();
                    Click(dialog, "btn_Accept_Click");
                }
                Assert.Equal(stored, Stored("BaudRate"));
            });
            Assert.Equal(new[] { "Set serialport parameters failed !" }, ui.Messages);
        }

        [Fact]
        public void LanguageMenuRelabelsWindowAndStoresChoice()
        {
            KeepConfig(() =>
            {
                using (FrmDinRail form = NewForm("", false))
                {
                    // Switches to Chinese and then back to English, checking the title, the tariff
                    // combo items and the stored Language each time.
                    Click(form, "TSMI_CN_Click");
                    Assert.Equal("导轨安装式电能表", form.Text);
                    Assert.Equal("尖", ((ComboBoxCellType)Sheet(form, "fpExpenseRate_Sheet1").Cells[0, 3].CellType).Items[0]);
                    Assert.Equal("zh-CN", Stored("Language"));
                    Click(form, "TSMI_EN_Click");
                    Assert.Equal("DIN-Rail Energy Meter", form.Text);
                    Assert.Equal("en-US", Stored("Language"));
                    Assert.True(FormDriver.Field<ToolStripMenuItem>(form, "TSMI_EN").Checked);
                }
            });
            Assert.Empty(ui.Messages);
        }

        [Fact]
        public void UploadReadsSettingsTariffsProductInfoAndClock()
        {
            // the shipped meter moved to slave address 10
            string map = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dinrail.map"));
            // Replace rewrites only a line that is exactly "address 1", moving the simulated meter
            // to address 10 to match the device address set on the form below.
            using (SimulatorFixture sim = new SimulatorFixture(map.Replace("\naddress 1\n", "\naddress 10\n")))
            {
                ui.Run(() =>
                {
                    using (FrmDinRail form = NewForm(sim.SerialPort, true))
                    {
                        // The form's device address must equal the map's address 10 for the upload
                        // to get answers.
                        FormDriver.Field<NumericUpDown>(form, "nud_DeviceAddress").Value = 10;
                        Click(form, "btn_Receive_Click");
                        SheetView system = Sheet(form, "fpSystem_Sheet1"), rate = Sheet(form, "fpExpenseRate_Sheet1");
                        Assert.Equal(new object[] { 3, true, 100, 1 }, new[] { system.Cells[0, 0].Value, system.Cells[1, 0].Value, system.Cells[3, 0].Value, system.Cells[4, 0].Value });
                        Assert.Equal(new[] { "06:00", "Shoulder", "07:00", "Set 2" }, new[] { rate.Cells[1, 2].Text, rate.Cells[1, 3].Text, rate.Cells[1, 4].Text, rate.Cells[5, 0].Text });
                        Assert.Equal("9600", Sheet(form, "fpSerialPort_Sheet1").Cells[0, 1].Text);
                        Assert.Equal("DSS1946 V1.02", FormDriver.Field<TextBox>(form, "txt_MeterType").Text + " " + FormDriver.Field<TextBox>(form, "txt_SoftWareVersion").Text);
                        // Cell [5,0] holds the meter clock as a DateTime value.
                        Assert.Equal(new DateTime(2024, 12, 14, 10, 30, 0), system.Cells[5, 0].Value);
                    }
                });
            }
            Assert.Equal(new[] { "Upload succeeded." }, ui.Messages);
        }

        [Fact]
        public void UploadWithNoMeterAnsweringShowsFailure()
        {
            // The map's only device is at address 2 and the form's address is left as built, so
            // the upload is expected to fail and leave the CT cell [3,0] empty.
            using (SimulatorFixture sim = new SimulatorFixture("address 2\nreg 0 = 0\n"))
            {
                ui.Run(() =>
                {
                    using (FrmDinRail form = NewForm(sim.SerialPort, false))
                    {
                        Click(form, "btn_Receive_Click");
                        Assert.Null(Sheet(form, "fpSystem_Sheet1").Cells[3, 0].Value);
                    }
                });
            }
            // Two message boxes appear; only the second, the final result, is checked.
            Assert.Equal(2, ui.Messages.Count);
            Assert.Equal("Upload failed.", ui.Messages[1]);
        }

        [Fact]
        public void DownloadWritesGridsToMeter()
        {
            using (SimulatorFixture sim = new SimulatorFixture())
            {
                ui.Run(() =>
                {
                    using (FrmDinRail form = NewForm(sim.SerialPort, false))
                    {
                        // The upload comes first so every grid holds meter values; the send then
                        // writes them back with the three edits.
                        Click(form, "btn_Receive_Click");
                        Sheet(form, "fpSystem_Sheet1").Cells[3, 0].Value = 250;
                        SheetView rate = Sheet(form, "fpExpenseRate_Sheet1");
                        rate.Cells[2, 4].Value = "09:30";
                        // Tariff cells take the combo index as a string: "0" reads back as
                        // "Sharp", the first item, and "1" in cell [0,0] as "Set 2".
                        rate.Cells[2, 5].Value = "0";
                        rate.Cells[0, 0].Value = "1";
                        Click(form, "btn_Send_Click");
                    }
                    // A fresh form uploads again, so the asserts show what the meter actually kept
                    // rather than the edited grid.
                    using (FrmDinRail form = NewForm(sim.SerialPort, false))
                    {
                        Click(form, "btn_Receive_Click");
                        SheetView rate = Sheet(form, "fpExpenseRate_Sheet1");
                        Assert.Equal(250, Sheet(form, "fpSystem_Sheet1").Cells[3, 0].Value);
                        Assert.Equal(new[] { "09:30", "Sharp", "Set 2" }, new[] { rate.Cells[2, 4].Text, rate.Cells[2, 5].Text, rate.Cells[0, 0].Text });
                    }
                });
                // The CT value 250 typed into cell [3,0] is checked directly in simulator register
                // 0x811.
                Assert.Equal(250, sim.Sim.Devices[1].Registers[0x811]);
            }
            Assert.Equal(new[] { "Upload succeeded.", "Setting succeeded.", "Upload succeeded." }, ui.Messages);
        }

        [Fact]
        public void ClockButtonsSendCellTimeThenPcTime()
        {
            using (SimulatorFixture sim = new SimulatorFixture())
            {
                ushort[] sent = null, synced = null;
                DateTime now = DateTime.MinValue;
                // Reads the three registers starting at 0x100 from simulated device 1.
                Func<ushort[]> clock = () => Enumerable.Range(0x100, 3).Select(a => sim.Sim.Devices[1].Registers[a]).ToArray();
                ui.Run(() =>
                {
                    using (FrmDinRail form = NewForm(sim.SerialPort, false))
                    {
                        SheetView system = Sheet(form, "fpSystem_Sheet1");
                        system.Cells[5, 0].Value = new DateTime(2023, 5, 6, 7, 8, 9);
                        // The first click sends the cell's time. sent is sampled at once, before
                        // the second click overwrites the same registers.
                        FormDriver.Call(form, "fpSystem_ButtonClicked", form, new EditorNotifyEventArgs(5, 3));
                        sent = clock();
                        FormDriver.Call(form, "fpSystem_ButtonClicked", form, new EditorNotifyEventArgs(6, 0));
                        synced = clock();
                        now = (DateTime)system.Cells[5, 0].Value;
                    }
                });
                // Each register packs two fields, high byte first: 2023-05-06 07:08:09 gives
                // (23<<8)|5 = 0x1705, (6<<8)|7 = 0x0607 and (8<<8)|9 = 0x0809.
                Assert.Equal(new ushort[] { 0x1705, 0x0607, 0x0809 }, sent);
                // The second click puts the PC time into cell [5,0]; it must lie no more than 30
                // seconds before this check.
                Assert.InRange((DateTime.Now - now).TotalSeconds, 0, 30);
                // The same packing, applied to the cell time, must equal the synced registers, so
                // the meter received exactly what the cell shows.
                Assert.Equal(new[] { (now.Year % 100) << 8 | now.Month, now.Day << 8 | now.Hour, now.Minute << 8 | now.Second }, synced.Select(r => (int)r));
            }
            Assert.Equal(new[] { "Setting succeeded.", "Setting succeeded." }, ui.Messages);
        }

        [Fact]
        public void EnergyResetClearsMeterEnergy()
        {
            using (SimulatorFixture sim = new SimulatorFixture())
            {
                // A register already at zero would let the check below pass without any reset, so
                // one nonzero register is confirmed first.
                Assert.NotEqual(0, sim.Sim.Devices[1].Registers[0x107]);
                ui.Run(() =>
                {
                    using (FrmDinRail form = NewForm(sim.SerialPort, true))
                        Click(form, "btn_Zero_Click");
                });
                // Each of the 58 registers from 0x106 through 0x13F must read zero afterwards.
                Assert.All(Enumerable.Range(0x106, 58), a => Assert.Equal(0, sim.Sim.Devices[1].Registers[a]));
            }
            // The reset reports success with this fixed Chinese text.
            Assert.Equal(new[] { "发送成功" }, ui.Messages);
        }

        [Fact]
        public void SaveAsWritesParametersAndOpenReadsThemBack()
        {
            // The Guid name keeps repeated runs from sharing a file.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            XmlDocument xml = new XmlDocument();
            string saved = null;
            using (SimulatorFixture sim = new SimulatorFixture())
            {
                ui.Run(() =>
                {
                    using (FrmDinRail form = NewForm(sim.SerialPort, false))
                    {
                        Click(form, "btn_Receive_Click");
                        // FileName must be set before the save click, because FormDriver types it
                        // into the file dialog the handler opens.
                        ui.FileName = path;
                        Click(form, "btn_SaveAs_Click");
                        xml.Load(path);
                        // The six nodes are read in a fixed order, so they can be checked in one
                        // string comparison at the end.
                        saved = string.Join(" ", new[] { "MeterType/Type", "MeterType/SettingModel", "Parameter/CT", "Parameter/TimeZero1_1_H",
                            "Parameter/ExpenseRate1_1", "Parameter/ExpenseMonth_5" }.Select(n => xml.SelectSingleNode("/Meter/" + n).InnerText));
                        // The file is edited on disk and then reopened, so the asserts prove that
                        // Open reads the file instead of keeping the grid values.
                        xml.SelectSingleNode("/Meter/Parameter/CT").InnerText = "333";
                        xml.SelectSingleNode("/Meter/Parameter/ExpenseRate2_3").InnerText = "3";
                        xml.Save(path);
                        Click(form, "btn_Open_Click");
                        Assert.Equal(333, Sheet(form, "fpSystem_Sheet1").Cells[3, 0].Value);
                        // ExpenseRate2_3 set to "3" shows as "Off-Peak", the fourth tariff item,
                        // in cell [3,5].
                        Assert.Equal("Off-Peak", Sheet(form, "fpExpenseRate_Sheet1").Cells[3, 5].Text);
                    }
                });
            }
            // The file is deleted only after the form thread has ended.
            File.Delete(path);
            Assert.Equal(new[] { "Upload succeeded.", "File saved." }, ui.Messages);
            Assert.Equal("DSS1946 User 100 6 2 1", saved);
        }

        [Fact]
        public void OpenRefusesOtherMeterTypeAndUserFileInFactoryMode()
        {
            // Each file holds only the MeterType node, which is enough for Open to judge the file
            // and refuse it.
            string other = Path.GetTempFileName(), user = Path.GetTempFileName();
            File.WriteAllText(other, "<Meter><MeterType><Type>DDS1946</Type><SettingModel>Factory</SettingModel></MeterType></Meter>");
            File.WriteAllText(user, "<Meter><MeterType><Type>DSS1946</Type><SettingModel>User</SettingModel></MeterType></Meter>");
            ui.Run(() =>
            {
                using (FrmDinRail form = NewForm("", true))
                {
                    // The form's meter type is set directly. The first expected message names
                    // DSS1946 as the type a file must carry.
                    FormDriver.Field<ClsDinRail>(form, "DinRail").MeterType = "DSS 1946TS";
                    foreach (string file in new[] { other, user })
                    {
                        ui.FileName = file;
                        Click(form, "btn_Open_Click");
                    }
                }
            });
            File.Delete(other);
            File.Delete(user);
            // Each message starts with the file path and a CRLF, then the reason. The DDS1946 file
            // fails the type check, and the user-mode file fails because the form is in factory
            // mode.
            Assert.Equal(new[] { other + "\r\nThis is not a parameter file for DSS1946.", user + "\r\nThis is not a factory-mode parameter file." }, ui.Messages);
        }

        [Fact]
        public void TariffHeaderDoubleClickDrawsThatDaysSlices()
        {
            Form shown = null;
            Color at3h = Color.Empty, at3hDayBefore = Color.Empty;
            // OnForm runs on the form thread while the rate window is modal and before FormDriver
            // closes it, so the dial can still be drawn.
            ui.OnForm = f =>
            {
                shown = f;
                TimeSegment dial = f.Controls.OfType<TimeSegment>().Single();
                using (Bitmap bitmap = new Bitmap(dial.Width, dial.Height))
                {
                    dial.Draw(Graphics.FromImage(bitmap));
                    // 03:00 lies 45 degrees clockwise from the top
                    float r = (dial.Height - 60) * 0.3f;
                    at3h = bitmap.GetPixel((int)(dial.Width / 2 + r * 0.7071f), (int)(dial.Height / 2 - r * 0.7071f));
                    // the same slices parsed the day before, as when the window stays open past midnight
                    dial.Update(Enumerable.Range(0, 12).Select(i => DateTime.Today.AddDays(-1).AddHours(i * 2)).ToArray(), Enumerable.Range(0, 12).Select(i => (i + 1) % 4).ToArray());
                    dial.Draw(Graphics.FromImage(bitmap));
                    at3hDayBefore = bitmap.GetPixel((int)(dial.Width / 2 + r * 0.7071f), (int)(dial.Height / 2 - r * 0.7071f));
                }
            };
            ui.Run(() =>
            {
                using (FrmDinRail form = NewForm("", false))
                {
                    SheetView rate = Sheet(form, "fpExpenseRate_Sheet1");
                    for (int i = 0; i < 12; i++)
                    {
                        // Row i gets start hour 2i and tariff (i+1) mod 4: 00:00 tariff 1, 02:00
                        // tariff 2, 04:00 tariff 3, 06:00 tariff 0, and so on up to 22:00.
                        rate.Cells[i, 4].Value = (i * 2).ToString("00") + ":00";
                        rate.Cells[i, 5].Value = ((i + 1) % 4).ToString();
                    }
                    // The double-click handler is called for row 0, column 4; FormDriver hands the
                    // window it opens to OnForm.
                    FormDriver.Call(form, "fpExpenseRate_CellDoubleClick", form, new CellClickEventArgs(0, 4, true, false));
                }
                // a dial shrunk to nothing, as in a minimized window
                using (TimeSegment collapsed = new TimeSegment())
                    collapsed.Height = 0;
            });
            Assert.Empty(ui.Messages);
            // The window captured by OnForm must be the rate form.
            Assert.IsType<FrmRate>(shown);
            // 02:00-04:00 has tariff 2, the shoulder colour
            Assert.Equal(Color.Lime.ToArgb(), at3h.ToArgb());
            Assert.Equal(Color.Lime.ToArgb(), at3hDayBefore.ToArgb());
        }
    }
}
