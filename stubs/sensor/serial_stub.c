/* Stand-in, not a real device: the serial colour meters that CL200IF and SR3IF open by port name.
 * It opens a pseudo-terminal, links its name to the path given (the port name to set), and
 * answers there what those classes send, with readings from the display model (display_model.c).
 *     serial_stub cl200 /tmp/ttyCL200      serial_stub sr3 /tmp/ttySR3
 * Written from the callers in Sensor_Library only. */
#define _DEFAULT_SOURCE
#define _XOPEN_SOURCE 600
#include <fcntl.h>
#include <math.h>
#include <poll.h>
#include <signal.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <termios.h>
#include <time.h>
#include <unistd.h>
#include "display_model.h"

static int master = -1;
static const char *link_path;
static dm_reading reading;

static void quit(int sig)
{
    unlink(link_path);
    _exit(0);
}

static void send_bytes(const char *buf, size_t len)
{
    if (write(master, buf, len) != (ssize_t)len)
    {
        perror("serial_stub: write");
    }
}

/* CL200 field: sign, four digits, exponent digit e; the value is digits x 10^(e-4). */
static void cl200_field(char *out, double v)
{
    double a = fabs(v);
    int e = a > 0.0 ? (int)floor(log10(a)) + 1 : 0;
    long d;
    if (e < 0)
    {
        e = 0;
    }
    if (e > 9)
    {
        e = 9;
    }
    d = lround(a / pow(10.0, e - 4));
    if (d > 9999 && e < 9)
    {
        e++;
        d = lround(a / pow(10.0, e - 4));
    }
    sprintf(out, "%c%04ld%d", v < 0.0 ? '-' : '+', d > 9999 ? 9999 : d, e);
}

/* A CL200 frame is STX, device (2), command (2), data (4), ETX, BCC (2), CR, LF; the BCC is the
 * XOR of the bytes from the device number through ETX, as two hex digits. */
static void cl200_reply(const char *dev, const char *cmd, const char *status, const double *f)
{
    char buf[64];
    int n = 0, i, bcc = 0;

    n += sprintf(buf, "\002%.2s%.2s%.4s", dev, cmd, status);
    for (i = 0; f != NULL && i < 3; i++)
    {
        cl200_field(buf + n, f[i]);
        n += 6;
    }
    buf[n++] = '\003';
    for (i = 1; i < n; i++)
    {
        bcc ^= (unsigned char)buf[i];
    }
    n += sprintf(buf + n, "%02X\r\n", bcc);
    send_bytes(buf, n);
}

static void cl200_frame(const char *fr)
{
    char status[5] = "0 00";
    double f[3];
    int i, bcc = 0;
    char hex[3];

    for (i = 1; i <= 9; i++)
    {
        bcc ^= (unsigned char)fr[i];
    }
    sprintf(hex, "%02X", bcc);
    if (fr[0] != '\002' || fr[9] != '\003' || memcmp(hex, fr + 10, 2) != 0)
    {
        return;     /* a garbled frame gets no answer */
    }
    if (memcmp(fr + 3, "40", 2) == 0)
    {
        dm_measure(&reading);
    }
    if (memcmp(fr + 3, "01", 2) == 0)
    {
        f[0] = reading.X; f[1] = reading.Y; f[2] = reading.Z;
    }
    else if (memcmp(fr + 3, "02", 2) == 0)
    {
        f[0] = reading.Y; f[1] = reading.x; f[2] = reading.y;
    }
    else if (memcmp(fr + 3, "03", 2) == 0)
    {
        f[0] = reading.Y; f[1] = reading.u; f[2] = reading.v;
    }
    else if (memcmp(fr + 3, "08", 2) == 0)
    {
        f[0] = reading.Y; f[1] = reading.Tcp; f[2] = reading.duv;
    }
    else
    {
        cl200_reply(fr + 1, fr + 3, status, NULL);
        return;
    }
    if (reading.Y < 0.1)
    {
        status[1] = '6';    /* under range */
    }
    cl200_reply(fr + 1, fr + 3, status, f);
}

/* SR3 value: "d.dddd" mantissa, 'E', exponent sign and two digits (10 characters). */
static int sr3_field(char *out, double v)
{
    int e = v != 0.0 ? (int)floor(log10(fabs(v))) : 0;
    double m = v / pow(10.0, e);
    if (fabs(m) >= 9.99995)
    {
        e++;
        m /= 10.0;
    }
    return sprintf(out, v < 0.0 ? "%6.3fE%c%02d\r\n" : "%6.4fE%c%02d\r\n", m, e < 0 ? '-' : '+', abs(e));
}

/* The data block after ST: one value a line, X Y Z on lines 5 to 7. */
static void sr3_data(void)
{
    char buf[256];
    double f[10];
    int n = 0, i;

    f[0] = reading.Y; f[1] = reading.x; f[2] = reading.y; f[3] = reading.u;
    f[4] = reading.X; f[5] = reading.Y; f[6] = reading.Z; f[7] = reading.v;
    f[8] = reading.Tcp; f[9] = reading.duv;
    for (i = 0; i < 10; i++)
    {
        n += sr3_field(buf + n, f[i]);
    }
    send_bytes(buf, n);
}

int main(int argc, char **argv)
{
    char buf[256], line[64];
    int len = 0, cl200, slave, pending = 0;
    struct termios tio;
    struct timespec due = { 0, 0 }, t;

    if (argc != 3 || (strcmp(argv[1], "cl200") != 0 && strcmp(argv[1], "sr3") != 0))
    {
        fprintf(stderr, "usage: serial_stub cl200|sr3 PORT-PATH\n");
        return 2;
    }
    cl200 = strcmp(argv[1], "cl200") == 0;
    link_path = argv[2];
    master = posix_openpt(O_RDWR | O_NOCTTY);
    if (master < 0 || grantpt(master) != 0 || unlockpt(master) != 0)
    {
        perror("serial_stub: pty");
        return 1;
    }
    /* keep the port side open too, raw, so that the port can be closed and opened again */
    slave = open(ptsname(master), O_RDWR | O_NOCTTY);
    tcgetattr(slave, &tio);
    cfmakeraw(&tio);
    tcsetattr(slave, TCSANOW, &tio);
    unlink(link_path);
    if (symlink(ptsname(master), link_path) != 0)
    {
        perror("serial_stub: link");
        return 1;
    }
    signal(SIGTERM, quit);
    signal(SIGINT, quit);
    printf("serial_stub %s on %s\n", argv[1], link_path);
    fflush(stdout);

    for (;;)
    {
        struct pollfd p = { master, POLLIN, 0 };
        int got;

        poll(&p, 1, 20);
        clock_gettime(CLOCK_MONOTONIC, &t);
        if (pending && (t.tv_sec > due.tv_sec || (t.tv_sec == due.tv_sec && t.tv_nsec >= due.tv_nsec)))
        {
            pending = 0;
            sr3_data();
        }
        if (!(p.revents & POLLIN) || (got = read(master, buf + len, sizeof(buf) - len)) <= 0)
        {
            continue;
        }
        len += got;
        while (len > 0)
        {
            char *lf = memchr(buf, '\n', len);
            int n;
            if (lf == NULL)
            {
                len = len == (int)sizeof(buf) ? 0 : len;
                break;
            }
            n = (int)(lf - buf) + 1;
            memcpy(line, buf, n < (int)sizeof(line) ? n : (int)sizeof(line) - 1);
            line[n < (int)sizeof(line) ? n : (int)sizeof(line) - 1] = '\0';
            memmove(buf, buf + n, len - n);
            len -= n;
            if (cl200)
            {
                if (n == 14)
                {
                    cl200_frame(line);
                }
            }
            else if (n == 4 && (memcmp(line, "RM", 2) == 0 || memcmp(line, "LM", 2) == 0
                                || memcmp(line, "D0", 2) == 0 || memcmp(line, "D1", 2) == 0))
            {
                send_bytes("OK\r\n", 4);
            }
            else if (n == 4 && memcmp(line, "ST", 2) == 0)
            {
                /* the measurement runs for a second (two when dark), then the data follows */
                send_bytes("OK\r\n", 4);
                dm_measure(&reading);
                clock_gettime(CLOCK_MONOTONIC, &due);
                due.tv_sec += reading.Y < 1.0 ? 2 : 1;
                pending = 1;
            }
        }
    }
}
