using System;
using LaserProtect.Stubs;

namespace LaserProtect.Tests
{
    /// <summary>
    /// The scanner stand-in on two virtual serial lines, as stubs/start.sh sets it up, on ports of
    /// the tests' own so that a running bench is left alone.
    /// </summary>
    public sealed class Bench : IDisposable
    {
        public const string BackPort = "/dev/ttyUSB8";
        public const string FrontPort = "/dev/ttyUSB9";
        private readonly System.Diagnostics.Process backLine;
        private readonly System.Diagnostics.Process frontLine;
        public readonly ScannerSimulator Sim = new ScannerSimulator();

        public Bench()
        {
            backLine = ScannerSimulator.StartLine(BackPort, "/tmp/laserprotect-test-back");
            frontLine = ScannerSimulator.StartLine(FrontPort, "/tmp/laserprotect-test-front");
            Sim.Start("/tmp/laserprotect-test-back", "/tmp/laserprotect-test-front");
        }

        public void Dispose()
        {
            Sim.Stop();
            ScannerSimulator.StopLine(backLine);
            ScannerSimulator.StopLine(frontLine);
        }
    }
}
