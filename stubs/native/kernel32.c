/* Stand-in for the kernel32.dll serial-port calls that Scanner.dll makes on RF60x port handles
   (mapped to libkernel32.so by Scanner.dll.config). Keeps the timeouts set for each handle. */
#include <stdint.h>
#include <string.h>

typedef struct { uint32_t v[5]; } CommTimeOuts; /* COMMTIMEOUTS: five DWORDs, as Windows reads it */

static struct { intptr_t h; CommTimeOuts t; } tab[64];

static CommTimeOuts *slot(intptr_t h)
{
    int i = h & 63;
    if (tab[i].h != h) {
        tab[i].h = h;
        memset(&tab[i].t, 0, sizeof tab[i].t);
    }
    return &tab[i].t;
}

int SetupComm(intptr_t h, unsigned in, unsigned out)
{
    return h != 0;
}

int GetCommTimeouts(intptr_t h, CommTimeOuts *t)
{
    if (!h)
        return 0;
    *t = *slot(h);
    return 1;
}

int SetCommTimeouts(intptr_t h, const CommTimeOuts *t)
{
    if (!h)
        return 0;
    *slot(h) = *t;
    return 1;
}
