/* Stand-in for RIFTEK's RF60x.dll (RF603-type laser triangulation sensor), built as libRF60x.so.
   Simulates one RF60x sensor, reached on any serial port name ("\\.\" prefix or not) and on Ethernet.
   Settings from the environment: RF60X_TYPE (60), RF60X_FIRMWARE (10), RF60X_SERIAL (1234),
   RF60X_BASE (base distance, 30 mm), RF60X_RANGE (50 mm), RF60X_BAUD (9600), RF60X_ADDRESS (1).
   It answers only on a port opened at its baud rate and to its RS485 address: parameters 4 (baud / 2400,
   128 for 921600) and 3 of its 256-byte parameter memory, so writing them moves it. Restore puts back the
   factory values except these two; flush keeps the current ones.
   The target moves: 8192 + 3000 sin(2 pi t / 5 s) + noise, in sensor units (16384 = the range), given
   relative to the zero point (parameter 0x17). Measures come every sampling period (parameter 8, in 10 us),
   on the serial stream at most baud / 40 per second; Ethernet packets carry 168 of them.
   Only the functions that Scanner.dll calls. */
#include <stdlib.h>
#include <string.h>
#include <stdint.h>
#include <math.h>
#include <time.h>
#include <unistd.h>
#include <pthread.h>

#define NH 64
#define NPK 168

struct port { intptr_t id; int speed, eth, streaming; double t0; long n; unsigned char count; };

static pthread_mutex_t mx = PTHREAD_MUTEX_INITIALIZER;
static int ready;
static unsigned char mem[256], factory[256];
static unsigned ident[5]; /* type, firmware, serial, base, range */
static struct port ports[NH];
static intptr_t lastid;
static unsigned seed = 1;

static unsigned env(const char *name, unsigned def)
{
    const char *v = getenv(name);
    return v && *v ? (unsigned)strtoul(v, 0, 0) : def;
}

static double now(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return ts.tv_sec + ts.tv_nsec / 1e9;
}

static void put(unsigned a, unsigned size, uint32_t v)
{
    for (unsigned i = 0; i < size; i++)
        mem[(a + i) & 255] = v >> 8 * i;
}

static uint32_t get(unsigned a, unsigned size)
{
    uint32_t v = 0;
    for (unsigned i = 0; i < size; i++)
        v |= (uint32_t)mem[(a + i) & 255] << 8 * i;
    return v;
}

static void init(void)
{
    unsigned baud;
    if (ready)
        return;
    ready = 1;
    ident[0] = env("RF60X_TYPE", 60);
    ident[1] = env("RF60X_FIRMWARE", 10);
    ident[2] = env("RF60X_SERIAL", 1234);
    ident[3] = env("RF60X_BASE", 30);
    ident[4] = env("RF60X_RANGE", 50);
    baud = env("RF60X_BAUD", 9600);
    put(0, 1, 1);                 /* laser on */
    put(3, 1, env("RF60X_ADDRESS", 1));
    put(4, 1, baud == 921600 ? 128 : baud / 2400);
    put(6, 1, 1);                 /* averaging count */
    put(8, 2, 20);                /* sampling period 200 us */
    put(0x0a, 2, 200);            /* integration time limit */
    put(0x0e, 2, 16384);          /* analog window end */
    put(0x20, 1, 100);            /* CAN 500 kbit/s */
    put(0x22, 2, 1);              /* CAN identifier */
    put(0x6c, 4, 0xC0A800FF);     /* destination 192.168.0.255 */
    put(0x70, 4, 0xC0A80001);     /* gateway 192.168.0.1 */
    put(0x74, 4, 0xFFFFFF00);     /* mask 255.255.255.0 */
    put(0x78, 4, 0xC0A80003);     /* source 192.168.0.3 */
    memcpy(factory, mem, sizeof mem);
}

static int baudrate(void)
{
    return mem[4] == 128 ? 921600 : mem[4] * 2400;
}

static struct port *find(intptr_t h)
{
    for (int i = 0; i < NH; i++)
        if (h && ports[i].id == h)
            return &ports[i];
    return 0;
}

static int open_port(int speed, int eth, intptr_t *h)
{
    init();
    for (int i = 0; i < NH; i++)
        if (!ports[i].id) {
            memset(&ports[i], 0, sizeof ports[i]);
            ports[i].id = *h = ++lastid;
            ports[i].speed = speed;
            ports[i].eth = eth;
            ports[i].t0 = now();
            return 1;
        }
    return 0;
}

static int close_port(intptr_t h)
{
    struct port *p;
    pthread_mutex_lock(&mx);
    p = find(h);
    if (p)
        p->id = 0;
    pthread_mutex_unlock(&mx);
    return p != 0;
}

/* the sensor hears the command: port at its baud rate, its address */
static struct port *answer(intptr_t h, unsigned char addr)
{
    struct port *p = find(h);
    return p && !p->eth && p->speed == baudrate() && addr == mem[3] ? p : 0;
}

static unsigned short measure(double t, unsigned char *status)
{
    double d;
    if (!mem[0]) {
        *status = 0;
        return 0;
    }
    seed = seed * 1103515245 + 12345;
    d = 8192 + 3000 * sin(2 * M_PI * t / 5) + (int)(seed >> 16 & 31) - 16;
    *status = 1;
    return (unsigned short)((int)d - (int)get(0x17, 2));
}

static double rate(struct port *p)
{
    double r = 1e5 / (get(8, 2) ? get(8, 2) : 1);
    return p->eth || r < p->speed / 40.0 ? r : p->speed / 40.0;
}

static void records(struct port *p, unsigned char *buf, int n, double r)
{
    for (int i = 0; i < n; i++, p->n++) {
        unsigned short v = measure(p->t0 + p->n / r, &buf[3 * i + 2]);
        buf[3 * i] = v;
        buf[3 * i + 1] = v >> 8;
    }
}

int RF60x_OpenPort(const char *port, int speed, intptr_t *h)
{
    int ok;
    pthread_mutex_lock(&mx);
    ok = port && *port && open_port(speed, 0, h);
    pthread_mutex_unlock(&mx);
    return ok;
}

int RF60x_ClosePort(intptr_t h)
{
    return close_port(h);
}

int RF60x_HelloCmd(intptr_t h, unsigned char addr, unsigned char *ha)
{
    int ok;
    pthread_mutex_lock(&mx);
    ok = answer(h, addr) != 0;
    if (ok) {
        /* type, firmware, then serial, base distance, range as words */
        ha[0] = ident[0];
        ha[1] = ident[1];
        for (int i = 0; i < 3; i++) {
            ha[2 + 2 * i] = ident[2 + i];
            ha[3 + 2 * i] = ident[2 + i] >> 8;
        }
    }
    pthread_mutex_unlock(&mx);
    return ok;
}

/* the value goes to a pointer-sized slot (C# ref IntPtr): 4-byte values signed as on 32-bit Windows */
int RF60x_ReadCustomParameter(intptr_t h, unsigned char addr, unsigned char pa, unsigned char size, int64_t *val)
{
    int ok;
    pthread_mutex_lock(&mx);
    ok = answer(h, addr) && size <= 4;
    if (ok)
        *val = size == 4 ? (int64_t)(int32_t)get(pa, 4) : (int64_t)get(pa, size);
    pthread_mutex_unlock(&mx);
    return ok;
}

int RF60x_WriteCustomParameter(intptr_t h, unsigned char addr, unsigned char pa, unsigned char size, const unsigned char *val)
{
    int ok;
    pthread_mutex_lock(&mx);
    ok = answer(h, addr) && size <= 4;
    for (int i = 0; ok && i < size; i++)
        mem[(pa + i) & 255] = val[i];
    pthread_mutex_unlock(&mx);
    return ok;
}

int RF60x_FlushToFlash(intptr_t h, unsigned char addr)
{
    int ok;
    pthread_mutex_lock(&mx);
    ok = answer(h, addr) != 0;
    pthread_mutex_unlock(&mx);
    return ok;
}

int RF60x_RestoreFromFlash(intptr_t h, unsigned char addr)
{
    int ok;
    unsigned char a, b;
    pthread_mutex_lock(&mx);
    ok = answer(h, addr) != 0;
    if (ok) {
        a = mem[3];
        b = mem[4];
        memcpy(mem, factory, sizeof mem);
        mem[3] = a;
        mem[4] = b;
    }
    pthread_mutex_unlock(&mx);
    return ok;
}

int RF60x_Measure(intptr_t h, unsigned char addr, unsigned short *v)
{
    int ok;
    unsigned char status;
    pthread_mutex_lock(&mx);
    ok = answer(h, addr) != 0;
    if (ok)
        *v = measure(now(), &status);
    pthread_mutex_unlock(&mx);
    return ok;
}

static int stream(intptr_t h, unsigned char addr, int on)
{
    struct port *p;
    pthread_mutex_lock(&mx);
    p = answer(h, addr);
    if (p) {
        p->streaming = on;
        p->t0 = now();
        p->n = 0;
    }
    pthread_mutex_unlock(&mx);
    return p != 0;
}

int RF60x_StartStream(intptr_t h, unsigned char addr)
{
    return stream(h, addr, 1);
}

int RF60x_StopStream(intptr_t h, unsigned char addr)
{
    return stream(h, addr, 0);
}

/* waits up to 50 ms for count measures; the port buffer holds 100000 bytes (33333 records) */
int RF60x_GetStreamMeasures(intptr_t h, unsigned char *buf, unsigned short count, uint32_t *res, uint32_t *err)
{
    double until = now() + 0.05;
    *res = *err = 0;
    for (;;) {
        struct port *p;
        double r, t;
        long avail;
        pthread_mutex_lock(&mx);
        p = find(h);
        if (!p || !p->streaming || p->speed != baudrate()) {
            pthread_mutex_unlock(&mx);
            return 0;
        }
        r = rate(p);
        t = now();
        avail = (long)((t - p->t0) * r) - p->n;
        if (avail > 33333) {
            *err += avail - 33333;
            p->n += avail - 33333;
            avail = 33333;
        }
        if (avail >= count || t >= until) {
            *res = avail < count ? avail : count;
            records(p, buf, *res, r);
            pthread_mutex_unlock(&mx);
            return 1;
        }
        pthread_mutex_unlock(&mx);
        usleep(2000);
    }
}

int RF60x_Ethernet_OpenPort(intptr_t *h)
{
    int ok;
    pthread_mutex_lock(&mx);
    ok = open_port(0, 1, h);
    pthread_mutex_unlock(&mx);
    return ok;
}

int RF60x_Ethernet_ClosePort(intptr_t h)
{
    return close_port(h);
}

/* RF60x_UDP_PACKET: 168 x {u16 value, u8 status}, serial, base, range, packet count, reserved, sum */
int RF603_Ethernet_GetStreamMeasure(intptr_t h, unsigned char *pk)
{
    for (;;) {
        struct port *p;
        double r, t, due;
        pthread_mutex_lock(&mx);
        p = find(h);
        if (!p || !p->eth) {
            pthread_mutex_unlock(&mx);
            return 0;
        }
        r = rate(p);
        t = now();
        due = p->t0 + (p->n + NPK) / r;
        if (t >= due) {
            unsigned sum = 0;
            if (t - due > 1)   /* a slow reader loses packets */
                p->n = (long)((t - p->t0) * r) - NPK;
            records(p, pk, NPK, r);
            for (int i = 0; i < 3; i++) {
                pk[504 + 2 * i] = ident[2 + i];
                pk[505 + 2 * i] = ident[2 + i] >> 8;
            }
            pk[510] = p->count++;
            memset(pk + 511, 0, 4);
            for (int i = 0; i < 515; i++)
                sum += pk[i];
            pk[515] = sum;
            pthread_mutex_unlock(&mx);
            return 1;
        }
        pthread_mutex_unlock(&mx);
        usleep(due - t < 0.005 ? (useconds_t)((due - t) * 1e6) + 1 : 5000);
    }
}
