// STAND-IN, not part of LaserProtect: simulates the two scanner devices the program talks to,
// the back lidar (serialPort1) and the front radar (serialPort2), for development and tests
// without the hardware. It holds each device's state and answers every frame with the reply the
// program's parsers expect, computed from that state; a frame with a bad LRC or CRC gets no reply.
// Distances are in the unit the program draws (cm at standard resolution, x10 = mm at high).
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace LaserProtect.Stubs
{
    public class ScannerSimulator : IDisposable
    {
        /// <summary>A model the program accepts as standard resolution ("观光AE4标准分辨率":
        /// block bytes 20,21,23,24,27,30 = 'L','S','0','6','D','M').</summary>
        public const string DefaultFrontModel = "LS-06-SD01M";
        /// <summary>A model the program refuses ("设备类型异常"): byte 24 is '7', matching no branch.</summary>
        public const string RefusedFrontModel = "LS-07-SD01M";

        // ---- scene: a rectangular room, the device inside it (all in cm) ----
        public double RoomWidth = 3000;   // left wall to right wall (x)
        public double RoomDepth = 4000;   // back wall to front wall (y)
        public double DeviceX = 1500;     // device distance from the left wall
        public double DeviceY = 500;      // device distance from the back wall
        /// <summary>Echo = 255 - distance / EchoFalloff, at least 1.</summary>
        public double EchoFalloff = 40;

        // ---- back lidar state ----
        public byte BackBaudCode = 12;        // cmbBaud.SelectedIndex + 1 (program default index 11)
        public byte BackResolutionCode = 1;   // 1 = 0.5°, 2 = 1°, other = 2° (cmbResolution index + 1)
        public byte BackFrequencyCode = 30;   // scans per second (cmbHZ index + 15, default index 15)
        public string BackFirmwareVersion = "1203"; // 4 characters, shown as 1.2.0.3
        public string BackSerialNumber = "LP000001"; // 8 characters
        public bool BackHighResolution;       // info byte 17: 0 standard (cm), 1 high (mm)
        /// <summary>Contour rotation in hundredths of a degree; rotate left adds one resolution step.</summary>
        public int BackAngleOffset;
        public bool BackConnected { get; private set; }
        public bool BackScanning { get { return backScanGen == backScanActive; } }
        /// <summary>Periodic scan frames sent since Start.</summary>
        public int BackScanFramesSent { get { return backFrames; } }

        // ---- front radar state ----
        public string FrontModel = DefaultFrontModel;
        public bool FrontHighResolution;      // scales distances to mm; info byte 66
        /// <summary>Angle offset in hundredths of a degree; rotate left adds 50 (one 0.5° step).</summary>
        public int FrontAngleOffset;
        /// <summary>Memory read with 0xA5. Cell 0x14 = 0xAA marks a supported device type.</summary>
        public readonly byte[] FrontMemory = new byte[65536];
        public bool FrontConnected { get; private set; }

        /// <summary>One line per command received or dropped; null for silence.</summary>
        public Action<string> Log;

        readonly object backLock = new object(), frontLock = new object();
        PtyLine back, front;
        FrameReader backReader, frontReader;
        volatile int backScanGen, backScanActive = -1, backFrames;

        public ScannerSimulator()
        {
            FrontMemory[0x14] = 0xAA;
            FrontMemory[94] = 0x01;
        }

        /// <summary>Opens the simulator's ends of the two lines (either may be null) and starts
        /// answering on background threads.</summary>
        public void Start(string backPath, string frontPath)
        {
            if (backPath != null)
            {
                backReader = new FrameReader(BackProbe, f => { lock (backLock) HandleBack(f); }, Say);
                lock (backLock) back = new PtyLine(backPath, backReader.Feed, Say);
            }
            if (frontPath != null)
            {
                frontReader = new FrameReader(FrontProbe, f => { lock (frontLock) HandleFront(f); }, Say);
                lock (frontLock) front = new PtyLine(frontPath, frontReader.Feed, Say);
            }
        }

        public void Stop()
        {
            PtyLine b, f;
            lock (backLock) { backScanGen++; b = back; back = null; }
            lock (frontLock) { f = front; front = null; }
            b?.Dispose();
            f?.Dispose();
        }

        public void Dispose() { Stop(); }

        void Say(string s) { Log?.Invoke(s); }

        /// <summary>Makes one virtual serial line with socat (`pty,raw,echo=0` at both ends,
        /// linked at the two paths) and waits up to 5 s for both links. StopLine removes it.</summary>
        public static Process StartLine(string programEnd, string simulatorEnd)
        {
            foreach (var end in new[] { programEnd, simulatorEnd })   // a stale link from a killed socat
                if (IsLink(end)) File.Delete(end);
            var p = Process.Start(new ProcessStartInfo("socat",
                "pty,raw,echo=0,link=" + programEnd + " pty,raw,echo=0,link=" + simulatorEnd)
            { UseShellExecute = false });
            var sw = Stopwatch.StartNew();
            while (!(File.Exists(programEnd) && File.Exists(simulatorEnd)))
            {
                if (p.HasExited || sw.ElapsedMilliseconds > 5000)
                    throw new IOException("socat did not make " + programEnd + " and " + simulatorEnd);
                Thread.Sleep(20);
            }
            return p;
        }

        [System.Runtime.InteropServices.DllImport("libc")] static extern int kill(int pid, int sig);

        /// <summary>Ends a line from StartLine with SIGTERM, so that socat removes its links.</summary>
        public static void StopLine(Process line)
        {
            if (line == null || line.HasExited) return;
            kill(line.Id, 15);
            if (!line.WaitForExit(2000)) line.Kill();
            line.WaitForExit();
        }

        static bool IsLink(string path)
        {
            try { return (File.GetAttributes(path) & FileAttributes.ReparsePoint) != 0; }
            catch (IOException) { return false; }
        }

        // ================= scene =================

        /// <summary>Distance in cm from the device to the room's wall along the given angle
        /// (0° = +x, to the right; 90° = +y, towards the front wall).</summary>
        public double SceneDistance(double angleDeg)
        {
            double a = angleDeg * Math.PI / 180, c = Math.Cos(a), s = Math.Sin(a);
            double t = double.MaxValue;
            if (c > 1e-9) t = Math.Min(t, (RoomWidth - DeviceX) / c);
            if (c < -1e-9) t = Math.Min(t, -DeviceX / c);
            if (s > 1e-9) t = Math.Min(t, (RoomDepth - DeviceY) / s);
            if (s < -1e-9) t = Math.Min(t, -DeviceY / s);
            return Math.Max(0, t);
        }

        ushort Distance(double angleDeg, bool high)
        {
            double d = SceneDistance(angleDeg) * (high ? 10 : 1);
            return (ushort)Math.Min(65535, Math.Round(d));
        }

        byte Echo(double distanceCm)
        {
            return (byte)Math.Max(1, Math.Min(255, Math.Round(255 - distanceCm / EchoFalloff)));
        }

        public double BackResolution
        {
            get { return BackResolutionCode == 1 ? 0.5 : BackResolutionCode == 2 ? 1.0 : 2.0; }
        }

        public int BackPointCount { get { return (int)(270 / BackResolution + 1); } }

        // ================= checksums =================

        /// <summary>CRC-16/Modbus (as ProjectSerialize.DoCheckSum), over count bytes from offset.</summary>
        public static ushort Crc16(byte[] data, int offset, int count)
        {
            ushort crc = 0xFFFF;
            for (int i = offset; i < offset + count; i++)
            {
                crc ^= data[i];
                for (int j = 0; j < 8; j++)
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
            }
            return crc;
        }

        /// <summary>Back lidar sum: bytes 4 to the end of the frame, kept in 8 bits.</summary>
        public static byte Lrc(byte[] frame, int offset, int length)
        {
            byte sum = 0;
            for (int i = offset + 4; i < offset + length; i++) sum += frame[i];
            return sum;
        }

        /// <summary>Puts the CRC of all bytes but the last two into the last two, low byte first.</summary>
        static byte[] WithCrc(byte[] f)
        {
            ushort crc = Crc16(f, 0, f.Length - 2);
            f[f.Length - 2] = (byte)crc;
            f[f.Length - 1] = (byte)(crc >> 8);
            return f;
        }

        static byte[] FrontFrame(byte cmd, byte p0, byte p1, byte p2, byte p3)
        {
            return WithCrc(new byte[] { 0xAA, cmd, p0, p1, p2, p3, 0, 0 });
        }

        /// <summary>02 lenH lenL LRC cmd body... 03, len = bytes after the two length bytes.</summary>
        static byte[] BackFrame(byte cmd, byte[] body)
        {
            var f = new byte[body.Length + 6];
            int len = f.Length - 3;
            f[0] = 0x02; f[1] = (byte)(len >> 8); f[2] = (byte)len; f[4] = cmd;
            Array.Copy(body, 0, f, 5, body.Length);
            f[f.Length - 1] = 0x03;
            f[3] = Lrc(f, 0, f.Length);
            return f;
        }

        // ================= back lidar =================

        // A frame at b[off]: 0xAA + 7 bytes with CRC, or 0x02 lenH lenL ... 0x03 with LRC.
        static int BackProbe(byte[] b, int off, int count, out string bad)
        {
            bad = null;
            if (b[off] == 0xAA) return FrontProbe(b, off, count, out bad);
            if (b[off] != 0x02) return -1;
            if (count < 3) return 0;
            int len = b[off + 1] * 256 + b[off + 2];
            if (len < 3 || len > 64) return -1;
            if (count < len + 3) return 0;
            if (b[off + len + 2] != 0x03) return -1;
            if (Lrc(b, off, len + 3) != b[off + 3]) { bad = "bad LRC"; return -1; }
            return len + 3;
        }

        void HandleBack(byte[] f)
        {
            if (back == null) return;
            if (f[0] == 0xAA)
            {
                if (f[1] == 0xBB) { BackConnected = true; Say("back: handshake"); back.Write(FrontFrame(0xBB, f[2], f[3], f[4], f[5])); }
                else if (f[1] == 0xEE && BackConnected) { Say("back: disconnect"); backScanGen++; BackConnected = false; back.Write(FrontFrame(0xEE, 0, 0, 0, 0)); }
                else Say("back: dropped AA " + f[1].ToString("X2") + (BackConnected ? " (unknown)" : " (not connected)"));
                return;
            }
            byte cmd = f[4];
            if (!BackConnected) { Say("back: dropped cmd " + cmd.ToString("X2") + " (not connected; handshake AA BB first)"); return; }
            int len = f.Length - 3;
            switch (cmd)
            {
                case 0x01:
                case 0x02:
                    if (len != 7) break;
                    {
                        byte[] r = BackScan(cmd, f[5] * 256 + f[6], f[7] * 256 + f[8]);
                        Say("back: single scan " + cmd.ToString("X2") + (r == null ? " (bad range, dropped)" : ""));
                        if (r != null) back.Write(r);
                    }
                    return;
                case 0x03:
                    if (len != 6) break;
                    BackBaudCode = f[5]; BackResolutionCode = f[6]; BackFrequencyCode = f[7];
                    Say("back: change configuration " + f[5] + " " + f[6] + " " + f[7]);
                    back.Write(BackFrame(0x03, new[] { BackBaudCode, BackResolutionCode, BackFrequencyCode }));
                    return;
                case 0x04:
                    if (len != 6) break;
                    Say("back: read configuration");
                    back.Write(BackFrame(0x04, new[] { BackBaudCode, BackResolutionCode, BackFrequencyCode }));
                    return;
                case 0x05:
                    if (len != 3) break;
                    {
                        Say("back: read information");
                        var body = new byte[13];
                        Encoding.ASCII.GetBytes(BackFirmwareVersion.PadRight(4).Substring(0, 4), 0, 4, body, 0);
                        Encoding.ASCII.GetBytes(BackSerialNumber.PadRight(8).Substring(0, 8), 0, 8, body, 4);
                        body[12] = (byte)(BackHighResolution ? 1 : 0);
                        back.Write(BackFrame(0x05, body));
                    }
                    return;
                case 0x11:
                case 0x22:
                    if (len != 7) break;
                    {
                        int start = f[5] * 256 + f[6], end = f[7] * 256 + f[8];
                        if (BackScan(cmd, start, end) == null) { Say("back: periodic scan, bad range, dropped"); return; }
                        int gen = ++backScanGen;
                        backScanActive = gen;
                        Say("back: periodic scan " + cmd.ToString("X2") + " " + start + ".." + end + " at " + BackFrequencyCode + "/s");
                        new Thread(() => BackScanLoop(cmd, start, end, gen)) { IsBackground = true, Name = "ScannerSim scan" }.Start();
                    }
                    return;
                case 0xAA:
                    if (len != 3) break;
                    Say("back: stop periodic scan");
                    backScanGen++;
                    back.Write(new byte[] { 0x02, 0x00, 0x03, 0xAD, 0xAA, 0x03 });
                    return;
                case 0x16:
                    if (len != 4 || (f[5] != 1 && f[5] != 2)) break;
                    {
                        int step = (int)Math.Round(BackResolution * 100);
                        BackAngleOffset = NormalizeHundredths(BackAngleOffset + (f[5] == 1 ? step : -step));
                        Say("back: rotate " + (f[5] == 1 ? "left" : "right") + ", offset " + BackAngleOffset / 100.0 + "°");
                        back.Write(new byte[] { 0x02, 0x16, 0x01, f[5], 0x03 });
                    }
                    return;
            }
            Say("back: dropped unknown frame, cmd " + cmd.ToString("X2") + " len " + len);
        }

        /// <summary>02 lenH lenL LRC cmd state(0) data... 03; 2 bytes a point for 0x01/0x11,
        /// distance + echo for 0x02/0x22. Null if the range does not fit the point count.</summary>
        byte[] BackScan(byte cmd, int start, int end)
        {
            if (start > end || end >= BackPointCount) return null;
            bool echo = cmd == 0x02 || cmd == 0x22;
            int n = end - start + 1, per = echo ? 3 : 2;
            var body = new byte[1 + n * per];
            double res = BackResolution, offset = BackAngleOffset / 100.0;
            for (int i = start; i <= end; i++)
            {
                double angle = i * res - 45 - offset;
                ushort d = Distance(angle, BackHighResolution);
                int p = 1 + (i - start) * per;
                body[p] = (byte)(d >> 8);
                body[p + 1] = (byte)d;
                if (echo) body[p + 2] = Echo(SceneDistance(angle));
            }
            return BackFrame(cmd, body);
        }

        void BackScanLoop(byte cmd, int start, int end, int gen)
        {
            var sw = Stopwatch.StartNew();
            double next = 0;
            while (true)
            {
                lock (backLock)
                {
                    if (gen != backScanGen || back == null) return;
                    byte[] frame = BackScan(cmd, start, end);
                    if (frame == null) { Say("back: periodic scan ended (range no longer fits)"); backScanGen++; return; }
                    back.Write(frame);
                    backFrames++;
                }
                next += 1000.0 / Math.Max((byte)1, BackFrequencyCode);
                double wait = next - sw.Elapsed.TotalMilliseconds;
                if (wait > 0) Thread.Sleep((int)Math.Ceiling(wait));
                else next = sw.Elapsed.TotalMilliseconds;
            }
        }

        static int NormalizeHundredths(int v)
        {
            v %= 36000;
            if (v > 18000) v -= 36000;
            if (v <= -18000) v += 36000;
            return v;
        }

        // ================= front radar =================

        static int FrontProbe(byte[] b, int off, int count, out string bad)
        {
            bad = null;
            if (b[off] != 0xAA) return -1;
            if (count < 8) return 0;
            ushort crc = Crc16(b, off, 6);
            if (b[off + 6] != (byte)crc || b[off + 7] != (byte)(crc >> 8)) { bad = "bad CRC"; return -1; }
            return 8;
        }

        void HandleFront(byte[] f)
        {
            if (front == null) return;
            byte cmd = f[1];
            if (cmd == 0xBB)
            {
                FrontConnected = true;
                Say("front: handshake");
                front.Write(FrontFrame(0xBB, f[2], f[3], f[4], f[5]));
                return;
            }
            if (!FrontConnected) { Say("front: dropped cmd " + cmd.ToString("X2") + " (not connected; handshake AA BB first)"); return; }
            switch (cmd)
            {
                case 0xF0:
                    {
                        Say("front: device information, model " + FrontModel);
                        var r = new byte[136];
                        r[0] = 0xAA; r[1] = 0xF0; r[5] = 128;   // bytes 2..5: length of the block
                        const int b = 6;                           // the info block starts here
                        r[b + 0] = 1;                              // working status
                        byte[] model = Encoding.ASCII.GetBytes(FrontModel ?? "");
                        Array.Copy(model, 0, r, b + 20, Math.Min(32, model.Length));
                        r[b + 52] = 10;                            // target reflectivity
                        r[b + 54] = 20;                            // protection reflectivity
                        r[b + 56] = 3;                             // sample count
                        Encoding.ASCII.GetBytes("1030", 0, 4, r, b + 58); // software version
                        Encoding.ASCII.GetBytes("0102", 0, 4, r, b + 62); // hardware version
                        r[b + 66] = (byte)(FrontHighResolution ? 1 : 0);
                        r[b + 67] = 1;                             // supports intensity output
                        r[b + 68] = 1;                             // running
                        front.Write(WithCrc(r));
                    }
                    return;
                case 0xA5:
                    {
                        int addr = f[2] * 256 + f[3];
                        Say("front: memory read 0x" + addr.ToString("X4") + " = 0x" + FrontMemory[addr].ToString("X2"));
                        front.Write(FrontFrame(0xA5, f[2], f[3], 0, FrontMemory[addr]));
                    }
                    return;
                case 0xA4:
                    {
                        int start = f[2] * 256 + f[3], end = f[4] * 256 + f[5];
                        if (start > end || end > 540) { Say("front: scan, bad range, dropped"); return; }
                        Say("front: scan " + start + ".." + end);
                        int n = end - start + 1;
                        var r = new byte[n * 2 + 8];
                        r[0] = 0xAA; r[1] = 0xA4; r[2] = f[2]; r[3] = f[3]; r[4] = f[4]; r[5] = f[5];
                        double offset = FrontAngleOffset / 100.0;
                        for (int i = start; i <= end; i++)
                        {
                            ushort d = Distance(i * 0.5 - 45 - offset, FrontHighResolution);
                            r[6 + 2 * (i - start)] = (byte)(d >> 8);
                            r[7 + 2 * (i - start)] = (byte)d;
                        }
                        front.Write(WithCrc(r));
                    }
                    return;
                case 0x14:
                    Say("front: read angle, " + FrontAngleOffset / 100.0 + "°");
                    front.Write(FrontFrame(0x14, (byte)(FrontAngleOffset >> 8), (byte)FrontAngleOffset, 0, 0));
                    return;
                case 0x13:
                    Say("front: restore default angle");
                    FrontAngleOffset = 0;
                    front.Write(FrontFrame(0x13, 0, 0, 0, 0));
                    return;
                case 0x51:
                    {
                        int addr = f[2] * 256 + f[3];
                        Say("front: clear memory cell " + addr);
                        FrontMemory[addr] = 0;
                        front.Write(FrontFrame(0x51, f[2], f[3], 0, 0));
                    }
                    return;
                case 0x16:
                    if (f[2] != 1 && f[2] != 2) break;
                    FrontAngleOffset = NormalizeHundredths(FrontAngleOffset + (f[2] == 1 ? 50 : -50));
                    Say("front: rotate " + (f[2] == 1 ? "left" : "right") + ", offset " + FrontAngleOffset / 100.0 + "°");
                    front.Write(new byte[] { 0x02, 0x16, 0x01, f[2], 0x03 });
                    return;
                case 0xEE:
                    Say("front: disconnect");
                    FrontConnected = false;
                    front.Write(FrontFrame(0xEE, 0, 0, 0, 0));
                    return;
            }
            Say("front: dropped unknown cmd " + cmd.ToString("X2"));
        }

        // ================= byte stream to frames =================

        delegate int Probe(byte[] b, int off, int count, out string bad);

        /// <summary>Collects bytes and cuts whole frames: a candidate that fails its check loses
        /// its first byte and the search goes on (resync); a partial frame that gets no more bytes
        /// for 300 ms is given up the same way.</summary>
        sealed class FrameReader
        {
            readonly Probe probe;
            readonly Action<byte[]> handle;
            readonly Action<string> log;
            byte[] buf = new byte[8192];
            int count;
            readonly Stopwatch idle = Stopwatch.StartNew();

            public FrameReader(Probe probe, Action<byte[]> handle, Action<string> log)
            {
                this.probe = probe; this.handle = handle; this.log = log;
            }

            public void Feed(byte[] data, int n)
            {
                if (n > 0)
                {
                    idle.Restart();
                    if (count + n > buf.Length) Array.Resize(ref buf, Math.Max(buf.Length * 2, count + n));
                    Array.Copy(data, 0, buf, count, n);
                    count += n;
                }
                Cut();
                while (count > 0 && idle.ElapsedMilliseconds > 300) { Drop(1); Cut(); }
            }

            void Cut()
            {
                int off = 0;
                while (off < count)
                {
                    int r = probe(buf, off, count - off, out string bad);
                    if (r == 0) break;
                    if (r < 0)
                    {
                        if (bad != null) log?.Invoke("dropped frame: " + bad);
                        off++;
                        continue;
                    }
                    var frame = new byte[r];
                    Array.Copy(buf, off, frame, 0, r);
                    off += r;
                    try { handle(frame); }
                    catch (Exception e) { log?.Invoke("error: " + e.Message); }
                }
                Drop(off);
            }

            void Drop(int k)
            {
                Array.Copy(buf, k, buf, 0, count - k);
                count -= k;
            }
        }
    }
}
