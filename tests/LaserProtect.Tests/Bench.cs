using System;
using LaserProtect.Stubs;

namespace LaserProtect.Tests
{
    /// <summary>
    /// The scanner stand-in on two virtual serial lines, as stubs/start.sh sets it up, on ports of
    /// this test run's own so that a running bench or another run is left alone.
    /// </summary>
    public sealed class Bench : IDisposable
    {
        private static readonly string Prefix = "/tmp/laserprotect-test-" + System.Diagnostics.Process.GetCurrentProcess().Id;
        public static readonly string BackPort = Prefix + "-ttyUSB0";
        public static readonly string FrontPort = Prefix + "-ttyUSB1";
        private readonly System.Diagnostics.Process backLine;
        private readonly System.Diagnostics.Process frontLine;
        public readonly ScannerSimulator Sim = new ScannerSimulator();

        public Bench()
        {
            backLine = ScannerSimulator.StartLine(BackPort, Prefix + "-back");
            frontLine = ScannerSimulator.StartLine(FrontPort, Prefix + "-front");
            Sim.Start(Prefix + "-back", Prefix + "-front");
        }

        public void Dispose()
        {
            Sim.Stop();
            ScannerSimulator.StopLine(backLine);
            ScannerSimulator.StopLine(frontLine);
        }
    }
}
