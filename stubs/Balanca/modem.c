/* Stand-in for a serial cable's modem lines (the scale is a device that is not here).
   Mono's SerialPort reads and sets DTR/RTS with ioctls that a pseudo-terminal refuses;
   loaded with LD_PRELOAD, this lets those four requests succeed on a pty and passes every
   other ioctl through unchanged. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real)(int, unsigned long, ...);
    va_list args;
    void *arg;

    va_start(args, request);
    arg = va_arg(args, void *);
    va_end(args);
    if (!real)
        real = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");

    int result = real(fd, request, arg);
    if (result == -1 && (errno == EINVAL || errno == ENOTTY) &&
        (request == TIOCMGET || request == TIOCMBIS || request == TIOCMBIC || request == TIOCMSET)) {
        if (request == TIOCMGET && arg)
            *(int *)arg = 0;
        return 0;
    }
    return result;
}
