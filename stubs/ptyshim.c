/* Stand-in shim, not part of the program: an LD_PRELOAD library that lets Mono open a
 * pseudo-terminal (the reader stand-in's port) as a serial port. Mono's SerialPort.Open sets the
 * modem lines, which a pseudo-terminal refuses with ENOTTY; this answers those four requests with
 * success when the real call fails that way, and passes every other call through unchanged. */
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
    int res;

    va_start(args, request);
    arg = va_arg(args, void *);
    va_end(args);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    res = real_ioctl(fd, request, arg);
    if (res == -1 && errno == ENOTTY &&
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        errno = 0;
        return 0;
    }
    return res;
}
