/*
 * Exercises the Modbus master the way the drivers call it, through SharingFunction's GETorSET,
 * TestConnection and SendCustomData, against an in-process simulator reached over both a serial
 * pty and TCP. Each test gets its own SimulatorFixture built from the small map below, and Dispose
 * tears it down, so writes made by one test never reach another. The master's status comes back in
 * msg, which the asserts print on failure or compare exactly.
 */
using System;
using System.Net.NetworkInformation;
using MeterRW;
using Xunit;

namespace DinRail.Tests
{
    // The Modbus RTU/TCP masters (006) against the meter stand-in, called the way the drivers call
    // them: through SharingFunction.GETorSET, whose strMsg carries the master's modbusStatus.
    public class ModbusLinkTests : IDisposable
    {
        /// <summary>
        /// Device 1 gets four zero registers from 200 and file 1 record 0; device 16 holds 7 in
        /// register 0.
        /// </summary>
        private readonly SimulatorFixture sim = new SimulatorFixture("address 1\nreg 200 = 0*4\nfile 1 0 = 0x1234 0xABCD\naddress 16\nreg 0 = 7\n");

        public void Dispose()
        {
            sim.Dispose();
        }

        private bool Serial(string address, string fc, string start, short[] values, ref string msg)
        {
            // The empty host and port 0 leave only the serial port set, so the call goes over RTU.
            return SharingFunction.GETorSET("", 0, sim.SerialPort, 9600, 8, "None", "1", 500, 300, address, fc, start, null, ref values, ref msg);
        }

        private bool Tcp(string fc, string start, byte[] values, ref string msg)
        {
            return SharingFunction.GETorSET("127.0.0.1", sim.TcpPort, "", 0, 8, "None", "1", 500, 300, "1", fc, start, null, ref values, ref msg);
        }

        [Fact]
        public void RtuWriteThenReadRoundTrips()
        {
            string msg = "";
            // The write starts at 201, so reading three words from 200 returns the untouched 0
            // first.
            Assert.True(Serial("1", "16", "201", new short[] { 1234, -5 }, ref msg), msg);
            short[] read = new short[3];
            Assert.True(Serial("1", "03", "200", read, ref msg), msg);
            Assert.Equal(new short[] { 0, 1234, -5 }, read);
        }

        [Fact]
        public void TcpWriteThenReadRoundTrips()
        {
            string msg = "";
            // The four bytes form two words, high byte first, with 0xABCD in the second register.
            Assert.True(Tcp("16", "202", new byte[] { 0x12, 0x34, 0xAB, 0xCD }, ref msg), msg);
            Assert.Equal(0xABCD, sim.Sim.Devices[1].Registers[0x203]);
            byte[] read = new byte[8];
            Assert.True(Tcp("03", "200", read, ref msg), msg);
            // Eight bytes are the four registers from 200, each written high byte first.
            Assert.Equal(new byte[] { 0, 0, 0, 0, 0x12, 0x34, 0xAB, 0xCD }, read);
        }

        [Fact]
        public void TcpFileRecordReadFillsWordBuffer()
        {
            string msg = "";
            ushort[] read = new ushort[2];
            // Function 20 takes the file and record pair from the array, not from the start
            // string.
            Assert.True(SharingFunction.GETorSET("127.0.0.1", sim.TcpPort, "", 0, 8, "None", "1", 500, 300, "1", "20", "", new[,] { { 1, 0 } }, ref read, ref msg), msg);
            Assert.Equal(new ushort[] { 0x1234, 0xABCD }, read);
        }

        [Fact]
        public void TestConnectionTakesTheAddressInHex()
        {
            string msg = "";
            // "10" names device 16, the second device in the map.
            Assert.True(SharingFunction.TestConnection("", 0, sim.SerialPort, 9600, "8", "None", "1", 500, 300, "10", "AA55", ref msg), msg);
        }

        [Fact]
        public void CustomDataOverTcpClosesTheConnection()
        {
            // The request asks device 0x10 for one register at 0, so the reply carries byte count
            // 2 and value 7.
            string msg = "", send = "10 03 00 00 00 01", response = "";
            Assert.True(SharingFunction.SendCustomData("127.0.0.1", sim.TcpPort, "", 0, 8, "None", "1", 500, 300, ref send, ref response, ref msg), msg);
            Assert.Equal("10 03 02 00 07", response);
            // No connection to the simulator port may still be established after the call returns.
            Assert.DoesNotContain(IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpConnections(),
                c => c.RemoteEndPoint.Port == sim.TcpPort && c.State == TcpState.Established);
        }

        [Fact]
        public void ReplyWithBadCrcFails()
        {
            string msg = "";
            // Only the next RTU reply gets a bad CRC.
            sim.Sim.CorruptNextReply = true;
            Assert.False(Serial("1", "03", "200", new short[2], ref msg));
            Assert.Equal("CRC error", msg);
        }

        [Fact]
        public void ExceptionReplyIsReported()
        {
            string msg = "";
            // Register 300 lies outside device 1's map, so the simulator answers with exception
            // 02.
            Assert.False(Tcp("03", "300", new byte[2], ref msg));
            Assert.Equal("Exception 02: illegal data address", msg);
        }

        [Fact]
        public void SilentDeviceTimesOut()
        {
            string msg = "";
            // The map has no device 2, so nothing replies.
            Assert.False(Serial("2", "03", "200", new short[2], ref msg));
            Assert.Equal("Timeout", msg);
        }
    }
}
