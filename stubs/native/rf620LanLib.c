/* Stand-in for RIFTEK's rf620LanLib.dll (RF620 laser scanners on the LAN), built as librf620LanLib.so.
   Simulates RF620_COUNT scanners (default 2) at RF620_IP (default 127.0.0.1; scanner k at last octet + k).
   Each has a 512-byte parameter memory and looks at a tilted surface with a ridge and a dark stripe.
   Only the functions that Scanner.dll (RF620, RF620Collection) calls. */
#include <stdlib.h>
#include <string.h>
#include <stdio.h>
#include <math.h>

#pragma pack(push, 1)
typedef struct dib {
    unsigned short usDeviceType;
    unsigned char ucIP[4], ucMAC[6], ucInfo[20];
    struct dib *pNext;
} UDP_DEVINFOBLOCK_PC;
#pragma pack(pop)

#define MAXDEV 8
#define NPTS 1024
enum { ZRANGE = 100, XRANGE = 40, XRANGEE = 80, DISCRETE = 16384, ERRV = 0x8000 };

static int ndev = -1;
static unsigned ip[4] = { 127, 0, 0, 1 };
static UDP_DEVINFOBLOCK_PC blocks[MAXDEV];
static unsigned char params[MAXDEV][512];
static unsigned short counter[MAXDEV];
static int conns[64]; /* > 0: TCP to scanner conns - 1; < 0: UDP port -conns */

static void put16(unsigned char *p, unsigned v) { p[0] = v & 0xff; p[1] = v >> 8; }

static void factory(int k)
{
    unsigned char *p = params[k];
    memset(p, 0, 512);
    p[0] = 40;               /* level */
    put16(p + 1, 300);       /* integration */
    p[6] = p[8] = 100;       /* window: left, width, up, height in % */
    p[14] = 1;               /* divider */
    for (int i = 0; i < 4; i++) {
        p[21 - i] = blocks[k].ucIP[i];
        p[25 - i] = i < 3 ? 255 : 0;
        p[29 - i] = ip[i];   /* UDP stream goes to this machine */
    }
    put16(p + 30, 6003 + k);
}

static void init(void)
{
    const char *s = getenv("RF620_IP"), *c = getenv("RF620_COUNT");
    if (ndev >= 0) return;
    if (s) sscanf(s, "%u.%u.%u.%u", &ip[0], &ip[1], &ip[2], &ip[3]);
    ndev = c ? atoi(c) : 2;
    if (ndev < 1 || ndev > MAXDEV) ndev = 2;
    for (int k = 0; k < ndev; k++) {
        UDP_DEVINFOBLOCK_PC *b = &blocks[k];
        unsigned serial = 620100 + k;
        unsigned char mac[6] = { 0x00, 0x0c, 0x62, serial >> 16, serial >> 8, serial };
        b->usDeviceType = 620;
        for (int i = 0; i < 4; i++) b->ucIP[i] = ip[i] + (i == 3 ? k : 0);
        memcpy(b->ucMAC, mac, 6);
        b->ucInfo[0] = 0x0f; /* protocol 2, sync 2, measure sync 2, analog out 1 */
        b->ucInfo[1] = serial; put16(b->ucInfo + 2, serial >> 8);
        put16(b->ucInfo + 4, ZRANGE);
        put16(b->ucInfo + 6, ZRANGE);
        put16(b->ucInfo + 8, XRANGE);
        put16(b->ucInfo + 10, XRANGEE);
        put16(b->ucInfo + 12, DISCRETE);
        put16(b->ucInfo + 14, ERRV);
        put16(b->ucInfo + 16, 112);
        factory(k);
    }
}

UDP_DEVINFOBLOCK_PC *RF_Search(unsigned short type, unsigned short timeout_ms)
{
    init();
    if (type != 620) return NULL;
    for (int k = 0; k < ndev; k++) blocks[k].pNext = k + 1 < ndev ? &blocks[k + 1] : NULL;
    return &blocks[0];
}

static unsigned newconn(int v)
{
    for (int i = 0; i < 64; i++)
        if (!conns[i]) { conns[i] = v; return i + 1; }
    return 0;
}

static int tcp(unsigned sock) { return sock && sock <= 64 && conns[sock - 1] > 0 ? conns[sock - 1] - 1 : -1; }

unsigned RF620_Connect(UDP_DEVINFOBLOCK_PC *b)
{
    init();
    for (int k = 0; k < ndev; k++)
        if (!memcmp(b->ucIP, blocks[k].ucIP, 10)) return newconn(k + 1);
    return 0;
}

unsigned RF620_UDP_Connect(unsigned short port)
{
    for (int i = 0; i < 64; i++)
        if (conns[i] == -port) return 0; /* port already bound */
    return port ? newconn(-port) : 0;
}

int RF620_Disconnect(unsigned sock)
{
    if (tcp(sock) < 0) return 0;
    conns[sock - 1] = 0;
    return 1;
}

int RF620_UDP_Disconnect(unsigned sock)
{
    if (!sock || sock > 64 || conns[sock - 1] >= 0) return 0;
    conns[sock - 1] = 0;
    return 1;
}

int RF620_ReadParams(unsigned sock, unsigned char *p)
{
    int k = tcp(sock);
    if (k < 0) return 0;
    memcpy(p, params[k], 512);
    return 1;
}

int RF620_WriteParams(unsigned sock, const unsigned char *p)
{
    int k = tcp(sock);
    if (k < 0) return 0;
    memcpy(params[k], p, 512);
    return 1;
}

int RF620_FlushParams(unsigned sock, int defaults)
{
    int k = tcp(sock);
    if (k < 0) return 0;
    if (defaults) factory(k);
    return 1;
}

/* Z (distance from the range start) then X, in discrete units; ERRV where nothing valid is seen. */
static void profile(int k, short *buf)
{
    unsigned char *p = params[k];
    double integ = p[1] | p[2] << 8;
    buf[0] = counter[k]++;
    buf[1] = NPTS;
    for (int i = 0; i < NPTS; i++) {
        double x = (i / (NPTS - 1.0) - 0.5) * XRANGEE;
        double h = 40 + tan((4 + 3 * k) * M_PI / 180) * x + (fabs(x) < 6 ? 8 : 0), d = ZRANGE - h;
        double light = fmin(255, ((x > 15 && x < 20) ? 0.2 : 1.0) * integ * 255 / 1000);
        int ok = d >= 0 && d <= ZRANGE && fabs(x) <= (XRANGE + (XRANGEE - XRANGE) * d / ZRANGE) / 2
            && i >= p[5] * NPTS / 100 && i < (p[5] + p[6]) * NPTS / 100
            && d >= p[7] * ZRANGE / 100.0 && d <= (p[7] + p[8]) * ZRANGE / 100.0 && light >= p[0];
        buf[2 + 2 * i] = ok ? (short)lround(d * DISCRETE / ZRANGE) : (short)ERRV;
        buf[3 + 2 * i] = ok ? (short)lround(x * DISCRETE / XRANGEE) : (short)ERRV;
    }
}

int RF620_GetResult(unsigned sock, short *buf)
{
    int k = tcp(sock);
    if (k < 0) return 0;
    profile(k, buf);
    return 1;
}

int RF620_UDP_GetResult(unsigned sock, short *buf)
{
    if (!sock || sock > 64 || conns[sock - 1] >= 0) return 0;
    for (int k = 0; k < ndev; k++)
        if ((params[k][30] | params[k][31] << 8) == -conns[sock - 1]) { profile(k, buf); return 1; }
    return 0; /* no scanner streams to this port */
}

/* Tilt of the surface: least-squares line through the valid points, fitted again without the points off
   the first line (a ridge), in 60/32767 degree units. */
int RF620_CalcAngle(unsigned sock, short *angle)
{
    short b[2 + 2 * NPTS];
    double a = 0, s = 0;
    int k = tcp(sock);
    if (k < 0) return 0;
    profile(k, b);
    for (int pass = 0; pass < 2; pass++) {
        double n = 0, sx = 0, sz = 0, sxx = 0, sxz = 0;
        for (int i = 0; i < NPTS; i++) {
            double x = b[3 + 2 * i] * (double)XRANGEE / DISCRETE, z = -b[2 + 2 * i] * (double)ZRANGE / DISCRETE;
            if (b[2 + 2 * i] == (short)ERRV || (pass && fabs(z - a - s * x) > 3)) continue;
            n++; sx += x; sz += z; sxx += x * x; sxz += x * z;
        }
        if (n < 2) return 0;
        s = (n * sxz - sx * sz) / (n * sxx - sx * sx);
        a = (sz - s * sx) / n;
    }
    *angle = (short)lround(atan(s) * 180 / M_PI * 32767 / 60);
    return 1;
}
