/* Shared part of the device stand-ins in stubs/: they stand in for the WELREDEX board SDKs (and kernel32's INI
 * functions), which this machine lacks. A small per-library store keeps what a Set call was told, so that the
 * matching Get call answers it. Keys are (name, a, b): e.g. ("SpeedPattern.vel", axis, 0). */
#ifndef STANDIN_H
#define STANDIN_H
#include <string.h>
#include <stdlib.h>

#define SI_MAX 8192
typedef struct { char name[48]; int a, b; double v; int used; } si_slot;
static si_slot si_tab[SI_MAX];

static unsigned si_hash(const char *n, int a, int b)
{
    unsigned h = 2166136261u;
    while (*n) h = (h ^ (unsigned char)*n++) * 16777619u;
    h = (h ^ (unsigned)a) * 16777619u;
    h = (h ^ (unsigned)b) * 16777619u;
    return h % SI_MAX;
}

static si_slot *si_find(const char *n, int a, int b, int create)
{
    unsigned i = si_hash(n, a, b);
    for (int k = 0; k < SI_MAX; k++, i = (i + 1) % SI_MAX) {
        si_slot *s = &si_tab[i];
        if (!s->used) {
            if (!create) return 0;
            strncpy(s->name, n, sizeof s->name - 1);
            s->a = a; s->b = b; s->used = 1; s->v = 0;
            return s;
        }
        if (s->a == a && s->b == b && strncmp(s->name, n, sizeof s->name - 1) == 0) return s;
    }
    return 0;
}

/* store a value */
static void si_set(const char *n, int a, int b, double v) { si_slot *s = si_find(n, a, b, 1); if (s) s->v = v; }
/* read a stored value, or def when nothing was stored */
static double si_get(const char *n, int a, int b, double def) { si_slot *s = si_find(n, a, b, 0); return s ? s->v : def; }
static int si_geti(const char *n, int a, int b, int def) { return (int)si_get(n, a, b, def); }

/* interpolation speed pattern per map: stored, read back */
static void ixsp_set(int key, int map, int vec, int mode, double v, double a, double d, double ini, double end)
{ si_set("IxSp.vec", key, map, vec); si_set("IxSp.mode", key, map, mode); si_set("IxSp.v", key, map, v);
  si_set("IxSp.a", key, map, a); si_set("IxSp.d", key, map, d); si_set("IxSp.ini", key, map, ini); si_set("IxSp.end", key, map, end); }
static void ixsp_get(int key, int map, int *vec, int *mode, double *v, double *a, double *d, double *ini, double *end)
{ *vec = si_geti("IxSp.vec", key, map, 0); *mode = si_geti("IxSp.mode", key, map, 0); *v = si_get("IxSp.v", key, map, 0);
  *a = si_get("IxSp.a", key, map, 0); *d = si_get("IxSp.d", key, map, 0);
  if (ini) *ini = si_get("IxSp.ini", key, map, 0);
  if (end) *end = si_get("IxSp.end", key, map, 0); }

#ifdef _WIN32
#define EXPORT __declspec(dllexport)
#else
#define EXPORT __attribute__((visibility("default")))
#endif
#endif
