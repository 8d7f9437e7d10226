/* Stand-in for RIFTEK's 65xMove.dll (the carriage drive of the RF650, on the sensor's serial line), built as
   lib65xMove.so. It drives the carriage that libRF65x.so simulates: the port handle that RF65x_OpenPort
   gives begins with the carriage state. Only the functions that Scanner.dll (Scanner.RF650) calls. */
#include <time.h>

typedef struct { volatile int forward; double t0; } CARRIAGE;

void moveForward(CARRIAGE *c)
{
    struct timespec t;
    clock_gettime(CLOCK_MONOTONIC, &t);
    if (!c) return;
    c->t0 = t.tv_sec + t.tv_nsec * 1e-9;
    c->forward = 1;
}

void moveZero(CARRIAGE *c)
{
    if (c) c->forward = 0;
}
