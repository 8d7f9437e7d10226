/* Stand-in for RIFTEK's RF65x.dll (RF650 two-channel laser sensor on a serial port), built as libRF65x.so.
   Simulates one sensor on port RF65X_PORT (default COM1) at RF65X_BAUD (default 115200), address RF65X_ADDR
   (default 1; 0 reaches it too), and the carriage under it that lib65xMove.so drives through the same port
   handle. While the carriage runs forward (100 mm/s, 100 mm) the stream gives a measurement every 0.0125 mm,
   the two channels in turn, of two computed surfaces; at the end of travel the stream runs dry.
   Only the functions that Scanner.dll (Scanner.RF650) calls. */
#include <stdlib.h>
#include <string.h>
#include <math.h>
#include <time.h>

#define RANGE 50
#define TRAVEL 100.0
#define SPEED 100.0
#define TICK 0.0125
#define TIMEOUT 0.02

#pragma pack(push, 1)
typedef struct { unsigned char type, modification; unsigned short serial, maxDistance, range; } HELLO;
#pragma pack(pop)

static struct {
    volatile int forward; double t0;   /* carriage, as lib65xMove.c sees it */
    int open, baud, addr, stream;
    long next;
    unsigned par[1024];
    unsigned char custom[256];
} port;

static double now(void)
{
    struct timespec t;
    clock_gettime(CLOCK_MONOTONIC, &t);
    return t.tv_sec + t.tv_nsec * 1e-9;
}

static void wait(double s)
{
    struct timespec t = { (time_t)s, (long)((s - (time_t)s) * 1e9) };
    nanosleep(&t, 0);
}

static double carriage(void) { double p = SPEED * (now() - port.t0); return !port.forward ? 0 : p < TRAVEL ? p : TRAVEL; }

static int env(const char *n, int def) { const char *e = getenv(n); return e ? atoi(e) : def; }

static int ok(void *h, unsigned char a)
{
    return h == &port && port.open && port.baud == env("RF65X_BAUD", 115200) && (a == 0 || a == port.addr);
}

int RF65x_OpenPort(const char *name, int speed, void **h)
{
    const char *e = getenv("RF65X_PORT");
    if (!name || strcmp(name, e ? e : "COM1")) return 0;
    if (!port.open) {
        memset(port.par, 0, sizeof port.par);
        port.par[262] = 0x4;
        memset(port.custom, 0, sizeof port.custom);
        port.custom[3] = port.custom[6] = 1;
        port.custom[17] = 10;
        port.custom[18] = 90;
    }
    port.open = 1;
    port.baud = speed;
    port.addr = env("RF65X_ADDR", 1);
    port.stream = 0;
    *h = &port;
    return 1;
}

int RF65x_ClosePort(void *h)
{
    if (h != &port || !port.open) return 0;
    port.open = port.stream = 0;
    return 1;
}

int RF65x_HelloCmd(void *h, unsigned char a, HELLO *o)
{
    if (!ok(h, a)) return 0;
    *o = (HELLO){ 65, 0, 650, 100, RANGE };
    return 1;
}

int RF65x_ReadParameter(void *h, unsigned char a, unsigned short p, unsigned *v)
{
    if (!ok(h, a) || p >= 1024) return 0;
    *v = port.par[p];
    return 1;
}

int RF65x_WriteParameter(void *h, unsigned char a, unsigned short p, unsigned v)
{
    if (!ok(h, a) || p >= 1024) return 0;
    port.par[p] = v;
    return 1;
}

int RF65x_ReadCustomParameter(void *h, unsigned char a, unsigned char p, unsigned char size, void *v)
{
    if (!ok(h, a) || p + size > 256) return 0;
    memcpy(v, port.custom + p, size);
    return 1;
}

int RF65x_StartStream(void *h, unsigned char a)
{
    if (!ok(h, a)) return 0;
    port.next = ((long)(carriage() / TICK) | 1) + 1;
    port.stream = 1;
    return 1;
}

int RF65x_StopStream(void *h, unsigned char a)
{
    if (!ok(h, a)) return 0;
    port.stream = 0;
    return 1;
}

int RF65x_GetStreamMeasure(void *h, unsigned short *v)
{
    if (h != &port || !port.open) return 0;
    double x = port.next * TICK, p = carriage();
    if (!port.stream || !port.forward || x > TRAVEL) {
        wait(TIMEOUT);
        return 0;
    }
    if (p < x) wait((x - p) / SPEED);
    double d = port.next & 1 ? 25 + 8 * cos(x / 6) : 20 + 12 * sin(x / 9) + (x > 80 && x < 84 ? 5 : 0);
    *v = (unsigned short)(d * 8192 / RANGE);
    port.next++;
    return 1;
}
