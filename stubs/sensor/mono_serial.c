/* Stand-in support, not product code: lets Mono's SerialPort use the pseudo-terminal of
 * serial_stub as it uses a serial port. MonoSerialPorts maps two of Mono's port functions here:
 * set_signal, which fails on a pty in Mono 6.8 because a pty has no modem lines, and
 * discard_buffer, whose output flush on a pty would drop the bytes just written before the other
 * end reads them (on a port they are already sent). The library links libMonoPosixHelper so
 * Mono finds its other functions through this one. */
#include <errno.h>
#include <sys/ioctl.h>
#include <termios.h>

static int is_pty(int fd, int *bits)
{
    return ioctl(fd, TIOCMGET, bits) == -1 && (errno == ENOTTY || errno == EINVAL);
}

int pty_set_signal(int fd, int signal, int value)
{
    int bits, code = signal == 8 ? TIOCM_DTR : (signal == 16 ? TIOCM_RTS : 0);

    if (is_pty(fd, &bits))
    {
        return 1;
    }
    bits = value ? (bits | code) : (bits & ~code);
    return ioctl(fd, TIOCMSET, &bits) == -1 ? -1 : 1;
}

int pty_discard_buffer(int fd, int input)
{
    int bits;

    if (!input && is_pty(fd, &bits))
    {
        return 0;
    }
    return tcflush(fd, input ? TCIFLUSH : TCOFLUSH);
}
