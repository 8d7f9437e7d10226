/* Stand-in for IDRProcess.dll, of which Scanner.dll calls RF3_TH (Sensor.start2glazaStream).
   RF3_TH takes the next UDP packet from the RF60x Ethernet handle (through libRF60x.so beside it),
   copies its 168 measures (u16, sensor units) to the buffer given as the second handle when that is
   not null, and returns how many of them are valid. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <string.h>
#include <stdint.h>

unsigned RF3_TH(intptr_t eth, unsigned short *out)
{
    static int (*packet)(intptr_t, unsigned char *);
    unsigned char pk[516];
    unsigned n = 0;
    if (!packet) {
        Dl_info di;
        char path[4096], *s;
        void *lib;
        if (!dladdr((void *)RF3_TH, &di) || strlen(di.dli_fname) > sizeof path - 16)
            return 0;
        strcpy(path, di.dli_fname);
        s = strrchr(path, '/');
        strcpy(s ? s + 1 : path, "libRF60x.so");
        lib = dlopen(path, RTLD_NOW);
        packet = lib ? (int (*)(intptr_t, unsigned char *))dlsym(lib, "RF603_Ethernet_GetStreamMeasure") : 0;
    }
    if (!packet || !packet(eth, pk))
        return 0;
    for (int i = 0; i < 168; i++) {
        if (out)
            out[i] = pk[3 * i] | pk[3 * i + 1] << 8;
        n += pk[3 * i + 2] & 1;
    }
    return n;
}
