// Shared fixture, the stand-in for the meter device (stubs/MeterSimulator) run in this process:
// new SimulatorFixture(mapText) (parameterless: the shipped dinrail.map) serves 127.0.0.1:TcpPort and a socat
// pty pair whose master end SerialPort (a /tmp link) the drivers open (test run under LD_PRELOAD=ptymodem.so).
// Sim.Devices[address].Registers/Coils/Inputs/Files is the memory; Sim.CorruptNextReply spoils one RTU CRC.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using MeterSimulator;

// The drivers share static links and the forms share one UI: the test classes run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace DinRail.Tests
{
    public class SimulatorFixture : IDisposable
    {
        public readonly Simulator Sim;
        public readonly int TcpPort;
        public readonly string SerialPort;

        private readonly string folder = Path.Combine(Path.GetTempPath(), "meter-sim-" + Guid.NewGuid().ToString("N"));
        private readonly Process socat;

        public SimulatorFixture()
            : this(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dinrail.map")))
        {
        }

        public SimulatorFixture(string mapText)
        {
            Sim = new Simulator(mapText);
            Sim.StartTcp(0);
            TcpPort = Sim.TcpPort;
            Directory.CreateDirectory(folder);
            SerialPort = Path.Combine(folder, "master");
            string slave = Path.Combine(folder, "slave");
            socat = Process.Start(new ProcessStartInfo("socat",
                "pty,raw,echo=0,link=" + SerialPort + " pty,raw,echo=0,link=" + slave) { UseShellExecute = false });
            for (int i = 0; i < 100 && !(File.Exists(SerialPort) && File.Exists(slave)); i++)
                Thread.Sleep(50);
            Sim.StartSerial(slave);
        }

        public void Dispose()
        {
            if (!socat.HasExited)
                socat.Kill();
            socat.WaitForExit();
            Sim.Stop();
            Directory.Delete(folder, true);
        }
    }
}
