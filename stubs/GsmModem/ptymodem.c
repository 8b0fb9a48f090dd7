/*
 * Stand-in for the modem-control lines of a serial port (DTR, RTS, CTS, DSR, DCD, RI) on a pseudo-terminal,
 * for the GSM modem stand-in (stubs/GsmModem). Mono's SerialPort.Open sets DTR and RTS with the TIOCM* ioctls,
 * which a pty refuses with ENOTTY ("Inappropriate ioctl for device"). Preloaded into the program's process
 * (LD_PRELOAD), this library lets those ioctls succeed where the device refuses them, keeping the line bits per
 * file descriptor as a modem port would. Every other ioctl, and every TIOCM* ioctl the device accepts, goes to
 * the C library unchanged. Built with gcc by stubs/GsmModem/run.sh.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

#define MAX_FD 1024

static int lines[MAX_FD];

int ioctl(int fd, unsigned long request, ...)
{
    static int (*next_ioctl)(int, unsigned long, ...);
    va_list ap;
    void *arg;
    int rc;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!next_ioctl)
        next_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    rc = next_ioctl(fd, request, arg);
    if (rc == 0 || errno != ENOTTY || fd < 0 || fd >= MAX_FD || !arg)
        return rc;

    switch (request) {
    case TIOCMGET:
        *(int *)arg = lines[fd];
        return 0;
    case TIOCMSET:
        lines[fd] = *(int *)arg;
        return 0;
    case TIOCMBIS:
        lines[fd] |= *(int *)arg;
        return 0;
    case TIOCMBIC:
        lines[fd] &= ~*(int *)arg;
        return 0;
    }
    return rc;
}
