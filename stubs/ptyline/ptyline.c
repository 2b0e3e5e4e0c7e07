/* Stand-in for the modem lines and parity of a USB-UART adapter: LD_PRELOAD library that
   lets a pseudo-terminal accept what Mono's SerialPort.Open() asks of it: the modem-line
   ioctls (DTR/RTS) and a termios with parity, which the kernel's pty drops (glibc's
   tcsetattr then reports EINVAL).
   Build: gcc -shared -fPIC -o libptyline.so stubs/ptyline/ptyline.c -ldl */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <termios.h>
#include <unistd.h>

#define MAX_FD 4096

static int lines[MAX_FD];

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    void *arg;
    int rc, err, *bits;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    rc = real_ioctl(fd, request, arg);
    /* A real serial device answers itself; only a pty refuses these with ENOTTY/EINVAL. */
    if (rc == 0 || fd < 0 || fd >= MAX_FD || (errno != ENOTTY && errno != EINVAL))
        return rc;
    err = errno;
    bits = (int *)arg;
    switch (isatty(fd) ? request : 0)
    {
    case TIOCMGET:
        *bits = lines[fd];
        return 0;
    case TIOCMSET:
        lines[fd] = *bits;
        return 0;
    case TIOCMBIS:
        lines[fd] |= *bits;
        return 0;
    case TIOCMBIC:
        lines[fd] &= ~*bits;
        return 0;
    }
    errno = err;
    return rc;
}

int tcsetattr(int fd, int actions, const struct termios *t)
{
    static int (*real_tcsetattr)(int, int, const struct termios *);
    struct termios plain;
    int rc;

    if (!real_tcsetattr)
        real_tcsetattr = (int (*)(int, int, const struct termios *))dlsym(RTLD_NEXT, "tcsetattr");
    rc = real_tcsetattr(fd, actions, t);
    if (rc == 0 || errno != EINVAL || !(t->c_cflag & PARENB))
        return rc;
    /* A pty carries bytes, not bits: parity means nothing there, so accept it without. */
    plain = *t;
    plain.c_cflag &= ~(PARENB | PARODD | CMSPAR);
    return real_tcsetattr(fd, actions, &plain);
}
