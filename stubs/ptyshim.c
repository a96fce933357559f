/* STAND-IN helper, not part of LaserProtect: an LD_PRELOAD shim for running the program
 * against the scanner stand-in over socat ptys. Mono's SerialPort.Open sets DTR/RTS with
 * modem-line ioctls that a pty refuses ("Inappropriate ioctl for device"); when such a call
 * fails, this answers success instead. Every other ioctl, and every one that works, is untouched.
 * Build: gcc -shared -fPIC -o bin/ptyshim.so ptyshim.c -ldl */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long req, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    va_start(ap, req);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int r = real_ioctl(fd, req, arg);
    if (r == -1 && (req == TIOCMBIS || req == TIOCMBIC || req == TIOCMSET || req == TIOCMGET)) {
        if (req == TIOCMGET && arg)
            *(int *)arg = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR;
        return 0;
    }
    return r;
}
