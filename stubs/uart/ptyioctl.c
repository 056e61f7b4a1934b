/*
 * LD_PRELOAD helper for the uart stand-in: not part of HUM232U.
 * Mono's SerialPort.Open asks and sets the modem lines (DTR, RTS) with TIOCMGET / TIOCMSET /
 * TIOCMBIS / TIOCMBIC, which a pseudo-terminal refuses. This ioctl answers them on a pty from a
 * kept copy of the lines and passes every other request on.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <unistd.h>

static int lines[1024];

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real)(int, unsigned long, void *);
    va_list ap;
    va_start(ap, request);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!real)
        real = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    int result = real(fd, request, arg);
    if (result == 0 || fd < 0 || fd >= 1024 || !isatty(fd))
        return result;
    int *bits = (int *)arg;
    switch (request) {
    case TIOCMGET: *bits = lines[fd]; break;
    case TIOCMSET: lines[fd] = *bits; break;
    case TIOCMBIS: lines[fd] |= *bits; break;
    case TIOCMBIC: lines[fd] &= ~*bits; break;
    default: return result;
    }
    errno = 0;
    return 0;
}
