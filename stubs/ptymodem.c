/* Part of the CM1000 stand-in (stubs/cm1000.py), not of the product: a pseudo-terminal has no
 * modem lines, and Mono's SerialPort.Open sets DTR and RTS, which a pty refuses (ENOTTY). This
 * preload answers those modem-line requests on a pty as done, with no line raised.
 * Build: gcc -shared -fPIC -o ptymodem.so ptymodem.c -ldl; start mono with LD_PRELOAD=<path>. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    va_list args;
    va_start(args, request);
    void *arg = va_arg(args, void *);
    va_end(args);
    static int (*real)(int, unsigned long, void *);
    if (!real)
        real = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    int result = real(fd, request, arg);
    if (result == -1 && errno == ENOTTY && (request == TIOCMGET || request == TIOCMSET))
    {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        return 0;
    }
    return result;
}
