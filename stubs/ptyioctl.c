/*
 * Stand-in for the modem-control lines of the LPG unit's USB serial bridge, for this machine only.
 * A pseudo-terminal has no DTR/RTS lines: Linux refuses TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC on it,
 * and Mono's SerialPort.Open fails on that. Preloaded (LD_PRELOAD) by stubs/with-unit.sh, this
 * wraps ioctl: when one of those four calls fails with ENOTTY or EINVAL it reports success
 * (TIOCMGET gives no lines set). Every other call goes to the real ioctl unchanged.
 * Build: gcc -shared -fPIC -o ptyioctl.so ptyioctl.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list args;
    void *arg;
    int result;

    va_start(args, request);
    arg = va_arg(args, void *);
    va_end(args);

    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");

    result = real_ioctl(fd, request, arg);
    if (result == -1 && (errno == ENOTTY || errno == EINVAL)
        && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC))
    {
        if (request == TIOCMGET && arg)
            *(int *)arg = 0;
        result = 0;
    }
    return result;
}
