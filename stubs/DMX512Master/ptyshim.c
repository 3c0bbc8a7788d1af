/*
 * Part of the DMX512 master stand-in, loaded with LD_PRELOAD into the Mono process of the
 * program or its tests. Mono's SerialPort reads and sets the modem lines (TIOCMGET, TIOCMSET,
 * TIOCMBIS, TIOCMBIC), which a pseudo-terminal does not have: the kernel answers ENOTTY and Open
 * fails. Here those four calls succeed when the real call fails that way; a pty reports no lines.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, void *);
    va_list ap;
    void *arg;
    int rc;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl) {
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    }
    rc = real_ioctl(fd, request, arg);
    if (rc == -1 && errno == ENOTTY &&
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET) {
            *(int *)arg = 0;
        }
        rc = 0;
    }
    return rc;
}
