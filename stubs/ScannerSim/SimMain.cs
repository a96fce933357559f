// STAND-IN, not part of LaserProtect: command-line entry of the scanner simulator, used by
// stubs/start.sh. Opens the simulator's ends of the two socat lines and answers until killed.
using System;
using System.Globalization;
using System.Threading;

namespace LaserProtect.Stubs
{
    public static class SimMain
    {
        const string Usage =
@"ScannerSim - stand-in for LaserProtect's back lidar and front radar
  --back PATH         simulator end of the back lidar line  (default /tmp/laserprotect-back, 'none' to skip)
  --front PATH        simulator end of the front radar line (default /tmp/laserprotect-front, 'none' to skip)
  --width CM          room width, left wall to right wall   (default 3000)
  --depth CM          room depth, back wall to front wall   (default 4000)
  --x CM              device distance from the left wall    (default 1500)
  --y CM              device distance from the back wall    (default 500)
  --front-model S     model string in the front info block  (default " + ScannerSimulator.DefaultFrontModel + @")
  --front-high        front radar reports/uses high resolution (mm)
  --back-high         back lidar reports/uses high resolution (mm)
  --back-serial S     back lidar serial number, 8 chars     (default LP000001)
  --back-firmware S   back lidar firmware, 4 chars          (default 1203)
  --quiet             no log lines on stderr";

        public static int Main(string[] args)
        {
            var sim = new ScannerSimulator();
            string backPath = "/tmp/laserprotect-back", frontPath = "/tmp/laserprotect-front";
            bool quiet = false;
            try
            {
                for (int i = 0; i < args.Length; i++)
                {
                    string a = args[i];
                    Func<string> val = () => { if (i + 1 >= args.Length) throw new ArgumentException(a + " needs a value"); return args[++i]; };
                    Func<double> num = () => double.Parse(val(), CultureInfo.InvariantCulture);
                    switch (a)
                    {
                        case "--back": backPath = val(); break;
                        case "--front": frontPath = val(); break;
                        case "--width": sim.RoomWidth = num(); break;
                        case "--depth": sim.RoomDepth = num(); break;
                        case "--x": sim.DeviceX = num(); break;
                        case "--y": sim.DeviceY = num(); break;
                        case "--front-model": sim.FrontModel = val(); break;
                        case "--front-high": sim.FrontHighResolution = true; break;
                        case "--back-high": sim.BackHighResolution = true; break;
                        case "--back-serial": sim.BackSerialNumber = val(); break;
                        case "--back-firmware": sim.BackFirmwareVersion = val(); break;
                        case "--quiet": quiet = true; break;
                        case "-h": case "--help": Console.WriteLine(Usage); return 0;
                        default: throw new ArgumentException("unknown option " + a);
                    }
                }
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException)
            {
                Console.Error.WriteLine(e.Message);
                Console.Error.WriteLine(Usage);
                return 2;
            }
            if (!quiet) sim.Log = s => Console.Error.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff ") + s);
            sim.Start(backPath == "none" ? null : backPath, frontPath == "none" ? null : frontPath);
            Console.Error.WriteLine("ScannerSim: back " + backPath + ", front " + frontPath + "; room "
                + sim.RoomWidth + "x" + sim.RoomDepth + " cm, device at (" + sim.DeviceX + ", " + sim.DeviceY + ")");
            var done = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
            done.WaitOne();
            sim.Stop();
            return 0;
        }
    }
}
