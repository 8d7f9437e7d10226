/* Stand-in for RIFTEK's RFS3_Driver.dll (RFS3 3-D scanner: X/Y table with a laser sensor), built as
   libRFS3_Driver.so. Simulates one scanner at RFS3_ADDR (default 127.0.0.1): axes that move in time,
   a sensor over a wavy surface, and scans read out as 6-byte records (value nibbles in bytes 0-3;
   byte 4: bit 0 valid, bit 1 set on the way back, which ioDSF.loadFromDSF drops between lines).
   Only the functions that Scanner.dll (Scanner.Scanner) calls. */
#include <stdlib.h>
#include <string.h>
#include <math.h>
#include <time.h>
#include <arpa/inet.h>

#define RANGE 25.0f
#define AREA 200.0f
#define RATE 10000.0 /* sensor samples per second, divided by the divider */
enum { RUN = 1, SHORT = 2 };

#pragma pack(push, 1)
typedef struct { float w, h, range, base; short serial; unsigned char info; int hw, sw; } HELLO;
typedef struct { unsigned cur, engine; unsigned char x, y, scanner; } STATUS;
#pragma pack(pop)

typedef struct { double p0, dist, v, t0; int dir, err; } AXIS;
static struct {
    int on, scan, finished;
    AXIS ax[2];
    float ms[2], speed[2];
    unsigned divider, average;
    int fast, nl, n;          /* scan: fast axis, lines, points per line */
    double s0[2], step, dy, t0, period, tline;
    long next;                /* records handed out */
} d = { .ms = { 0.0025f, 0.0025f }, .speed = { 10, 10 }, .divider = 1, .average = 1 };

static double now(void)
{
    struct timespec t;
    clock_gettime(CLOCK_MONOTONIC, &t);
    return t.tv_sec + t.tv_nsec * 1e-9;
}

static float surface(double x, double y) { return RANGE * (0.45 + 0.3 * sin(x / 7) * cos(y / 11)); }

static unsigned measure(double x, double y)
{
    unsigned s = 0;
    for (unsigned i = 0; i < d.average; i++)
        s += (RANGE - surface(x, y)) / RANGE * 16376 + rand() % 9;
    return s / d.average;
}

static double travelled(AXIS *a) { double s = a->v * (now() - a->t0); return s < a->dist ? s : a->dist; }
static double pos(int i) { return d.ax[i].p0 + d.ax[i].dir * travelled(&d.ax[i]); }
static int moving(int i) { return travelled(&d.ax[i]) < d.ax[i].dist; }

static int ok(void *h) { return h == &d && d.on; }

static void point(long k, double *p)
{
    int j = k / d.n, v = k % d.n, back = j & 1;
    p[d.fast] = d.s0[d.fast] + (d.fast || back ? (v + 1) * d.step : (d.n - v) * d.step);
    p[!d.fast] = d.s0[!d.fast] + j * d.dy;
}

static long produced(void)
{
    double t = now() - d.t0;
    long j = t / d.tline, v = (t - j * d.tline) / d.period;
    long k = j * d.n + (v < d.n ? v : d.n), all = (long)d.nl * d.n;
    return k < all ? k : all;
}

static void end_scan(long k)
{
    double p[2];
    point(k > 0 ? k - 1 : 0, p);
    for (int i = 0; i < 2; i++)
        d.ax[i] = (AXIS){ p[i], 0, 1, 0, 1, 0 };
    d.scan = 0;
}

static void update(void)
{
    if (d.scan && d.next == (long)d.nl * d.n) {
        end_scan(d.next);
        d.finished = 1;
    }
}

int RFS3_Driver_Connect(unsigned char *ip, void **h)
{
    const char *e = getenv("RFS3_ADDR");
    struct in_addr a;
    if (!ip || inet_pton(AF_INET, e ? e : "127.0.0.1", &a) != 1 || memcmp(ip, &a, 4)) return 0;
    d.on = 1;
    *h = &d;
    return 1;
}

int RFS3_Driver_Disconnect(void *h)
{
    if (!ok(h)) return 0;
    d.on = d.scan = 0;
    return 1;
}

int RFS3_Driver_Hello(void *h, HELLO *o)
{
    if (!ok(h)) return 0;
    *o = (HELLO){ AREA, AREA, RANGE, 80, 101, 1, 1, 0x0102 };
    return 1;
}

int RFS3_Driver_GetStatus(void *h, STATUS *s)
{
    if (!ok(h)) return 0;
    update();
    unsigned char b[2];
    for (int i = 0; i < 2; i++)
        b[i] = (moving(i) || (d.scan && i == d.fast) ? RUN : 0) | (d.ax[i].err && !moving(i) ? SHORT : 0);
    *s = (STATUS){ (d.scan ? 0x80000000u : 0) | (d.finished ? 0x40000000u : 0), b[0] | b[1] << 8, b[0], b[1], 0 };
    d.finished = 0;
    return 1;
}

static int move(void *h, int i, int dir, double dist, float speed)
{
    if (!ok(h) || d.scan || dist < 0) return 0;
    double p = pos(i), lim = AREA, to = p + (dir ? dist : -dist);
    if (speed > 0) d.speed[i] = speed;
    d.ax[i] = (AXIS){ p, fabs((to < 0 ? 0 : to > lim ? lim : to) - p), d.speed[i], now(), dir ? 1 : -1, 0 };
    return 1;
}

int RFS3_Driver_MoveAxis_X(void *h, int dir, float dist, int ret, float speed) { return move(h, 0, dir, dist, speed); }
int RFS3_Driver_MoveAxis_Y(void *h, int dir, float dist, int ret, float speed) { return move(h, 1, dir, dist, speed); }
int RFS3_Driver_MoveAxis_X_ByStep(void *h, unsigned char dir, int steps, int ret) { return move(h, 0, dir, steps * (double)d.ms[0], 0); }
int RFS3_Driver_MoveAxis_Y_ByStep(void *h, unsigned char dir, int steps, int ret) { return move(h, 1, dir, steps * (double)d.ms[1], 0); }

static int stop(void *h, int i)
{
    if (!ok(h)) return 0;
    if (moving(i)) d.ax[i] = (AXIS){ pos(i), 0, 1, 0, 1, 1 };
    return 1;
}

int RFS3_Driver_StopAxis_X(void *h) { return stop(h, 0); }
int RFS3_Driver_StopAxis_Y(void *h) { return stop(h, 1); }

int RFS3_Driver_GoHome(void *h)
{
    return move(h, 0, 0, pos(0), 20) && move(h, 1, 0, pos(1), 20);
}

int RFS3_Driver_SetMicrostepValue(void *h, float x, float y)
{
    if (!ok(h) || x <= 0 || y <= 0) return 0;
    d.ms[0] = x;
    d.ms[1] = y;
    return 1;
}

int RFS3_Driver_Scanner_SetDevider(void *h, unsigned v)
{
    if (!ok(h) || !v) return 0;
    d.divider = v;
    return 1;
}

int RFS3_Driver_ScannerSetAverageValue(void *h, unsigned char v)
{
    if (!ok(h) || !v) return 0;
    d.average = v;
    return 1;
}

int RFS3_Driver_ScannerGetMeasure(void *h, unsigned short *v)
{
    if (!ok(h) || d.scan) return 0;
    *v = measure(pos(0), pos(1));
    return 1;
}

static int start(int fast, int nl, int n, double step, double dy, double speed, double tturn)
{
    if (d.scan || n < 2 || speed <= 0) return 0;
    double p = fabs(step) / speed, q = d.divider / RATE;
    for (int i = 0; i < 2; i++) {
        d.s0[i] = pos(i);
        d.ax[i] = (AXIS){ d.s0[i], 0, 1, 0, 1, 0 };
    }
    d.fast = fast; d.nl = nl; d.n = n; d.step = step; d.dy = dy;
    d.period = p > q ? p : q;
    d.tline = n * d.period + tturn;
    d.t0 = now();
    d.next = 0;
    d.scan = 1;
    d.finished = 0;
    return 1;
}

int RFS3_Driver_StartScan(void *h, float x, float y, float dx, float dy, float vx, float vy, unsigned long long div)
{
    if (!ok(h) || dx <= 0 || dy <= 0 || vy <= 0 || !div) return 0;
    int nl = (int)(y / dy + 0.5f) + 1;
    d.divider = div;
    return start(0, nl + (nl & 1), (int)(x / dx + 0.5f), dx, dy, vx, dy / vy);
}

int RFS3_Driver_MoveAxis_With_Scan_Y(void *h, unsigned char dir, float dist, int ret, float speed)
{
    if (!ok(h)) return 0;
    double step = d.ms[1] * d.divider;
    return start(1, 1, (int)(dist / step), dir ? step : -step, 0, speed, 0);
}

int RFS3_Driver_StopScan(void *h)
{
    if (!ok(h)) return 0;
    if (d.scan) end_scan(produced());
    return 1;
}

int RFS3_Driver_ReadScanData(void *h, unsigned char *b, unsigned size, unsigned *read)
{
    *read = 0;
    if (!ok(h)) return 0;
    if (!d.scan) return 1;
    long k = produced();
    for (; d.next < k && *read + 6 <= size; d.next++, b += 6, *read += 6) {
        double p[2];
        point(d.next, p);
        unsigned m = measure(p[0], p[1]), valid = surface(p[0], p[1]) > RANGE / 5; /* too deep: no return */
        for (int i = 0; i < 4; i++)
            b[i] = i << 4 | (valid ? m >> 4 * i & 15 : 0);
        b[4] = valid | (d.nl > 1 && (d.next / d.n & 1)) << 1;
        b[5] = 0;
    }
    update();
    return 1;
}
