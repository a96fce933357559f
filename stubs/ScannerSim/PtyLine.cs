// STAND-IN, not part of LaserProtect: the simulator's end of one virtual serial line (a socat
// pty), opened with plain libc calls so that it works under Mono in any process, with or without
// the ioctl shim, and can be stopped at once. A real device has a UART here instead.
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace LaserProtect.Stubs
{
    internal sealed class PtyLine : IDisposable
    {
        const int O_RDWR = 2, O_NOCTTY = 0x100, O_NONBLOCK = 0x800;
        const short POLLIN = 1, POLLOUT = 4, POLLERR = 8, POLLHUP = 0x10;
        const int EINTR = 4, EAGAIN = 11;

        [StructLayout(LayoutKind.Sequential)]
        struct PollFd { public int fd; public short events; public short revents; }

        [DllImport("libc", SetLastError = true)] static extern int open(string path, int flags);
        [DllImport("libc", SetLastError = true)] static extern int close(int fd);
        [DllImport("libc", SetLastError = true)] static extern IntPtr read(int fd, byte[] buf, IntPtr count);
        [DllImport("libc", SetLastError = true)] static extern IntPtr write(int fd, byte[] buf, IntPtr count);
        [DllImport("libc", SetLastError = true)] static extern int poll([In, Out] PollFd[] fds, UIntPtr nfds, int timeout);

        readonly int fd;
        readonly Thread reader;
        volatile bool stopping;
        readonly object writeLock = new object();

        public readonly string Path;

        /// <summary>Called on the reader thread with each chunk read, and with count 0 after
        /// 100 ms without bytes (so the caller can expire a stale partial frame).</summary>
        public Action<byte[], int> OnData;
        public Action<string> Log;

        public PtyLine(string path, Action<byte[], int> onData, Action<string> log)
        {
            Path = path;
            OnData = onData;
            Log = log;
            fd = open(path, O_RDWR | O_NOCTTY | O_NONBLOCK);
            if (fd < 0)
                throw new System.IO.IOException("cannot open " + path + " (errno " + Marshal.GetLastWin32Error() + ")");
            reader = new Thread(ReadLoop) { IsBackground = true, Name = "ScannerSim " + path };
            reader.Start();
        }

        void ReadLoop()
        {
            var buf = new byte[4096];
            var fds = new[] { new PollFd { fd = fd, events = POLLIN } };
            while (!stopping)
            {
                fds[0].revents = 0;
                int r = poll(fds, (UIntPtr)1, 100);
                if (stopping) break;
                if (r == 0) { OnData?.Invoke(buf, 0); continue; }
                if (r < 0) { if (Marshal.GetLastWin32Error() == EINTR) continue; break; }
                if ((fds[0].revents & POLLIN) != 0)
                {
                    long n = (long)read(fd, buf, (IntPtr)buf.Length);
                    if (n > 0) { OnData?.Invoke(buf, (int)n); continue; }
                    if (n < 0 && Marshal.GetLastWin32Error() == EAGAIN) continue;
                }
                // POLLHUP or POLLERR on the pty means socat has gone; wait and look again.
                if ((fds[0].revents & (POLLHUP | POLLERR)) != 0) Thread.Sleep(100);
            }
        }

        /// <summary>Writes one whole frame. Like a UART with nobody listening, the device never
        /// waits long: if the line stays full for about 2 s the rest of the frame is dropped.</summary>
        public void Write(byte[] frame)
        {
            lock (writeLock)
            {
                int off = 0, stalls = 0;
                var fds = new[] { new PollFd { fd = fd, events = POLLOUT } };
                while (off < frame.Length && !stopping)
                {
                    byte[] part = frame;
                    if (off > 0) { part = new byte[frame.Length - off]; Array.Copy(frame, off, part, 0, part.Length); }
                    long n = (long)write(fd, part, (IntPtr)part.Length);
                    if (n > 0) { off += (int)n; stalls = 0; continue; }
                    int err = Marshal.GetLastWin32Error();
                    if (n < 0 && err != EAGAIN && err != EINTR) { Log?.Invoke(Path + ": write failed, errno " + err); return; }
                    if (++stalls > 10) { Log?.Invoke(Path + ": line full, dropped " + (frame.Length - off) + " bytes"); return; }
                    fds[0].revents = 0;
                    poll(fds, (UIntPtr)1, 200);
                }
            }
        }

        public void Dispose()
        {
            stopping = true;
            if (Thread.CurrentThread != reader) reader.Join(1000);
            close(fd);
        }
    }
}
