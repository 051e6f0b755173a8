/* Shared part of stubs/ecat.c and stubs/softecat.c, the stand-ins for the two WELREDEX EtherCAT master SDKs: per slave
 * a CoE object dictionary (by index/subindex), an EEPROM (word addresses) and the ESC register space, each reading back
 * what was written; the digital outputs (each DI reads the DO of the same global channel) and the analog channels
 * (each AI reads the AO of the same channel; digits are +-32767 for +-10 V). */
#ifndef ECAT_SHARED_H
#define ECAT_SHARED_H
#include "standin.h"

#define ES_MAXSLV 8
#define ES_NOBJ   64
#define ES_OBJLEN 64
#define ES_EEP    1024
#define ES_REG    0x1000
#define ES_NAIO   64
#define ES_ERR    (-1)          /* invalid slave, channel or address */
#define AIO_SCALE (32767.0 / 10.0)

typedef struct { int used, index, sub, len; unsigned char d[ES_OBJLEN]; } es_obj;
static es_obj es_od[ES_MAXSLV][ES_NOBJ];
static unsigned char es_eep[ES_MAXSLV][ES_EEP];
static unsigned char es_reg[ES_MAXSLV][ES_REG];
static unsigned es_do;                      /* DO state of global channels 0..31 */
static double es_ao[ES_NAIO];               /* AO value in volts */

static int es_ok(int *e) { if (e) *e = 0; return 0; }
static int es_fail(int *e) { if (e) *e = ES_ERR; return ES_ERR; }
static int es_min(int a, int b) { return a < b ? a : b; }

/* slave identity as a real slave shows it: SII words 8/10/12 (vendor, product, revision), station address 0x0010,
 * AL status 0x0130 = OP (8) */
static void es_identity(int s, unsigned vend, unsigned prod, unsigned rev, unsigned short phys)
{
    memcpy(&es_eep[s][16], &vend, 4); memcpy(&es_eep[s][20], &prod, 4); memcpy(&es_eep[s][24], &rev, 4);
    memcpy(&es_reg[s][0x10], &phys, 2); es_reg[s][0x130] = 8;
}

/* CoE SDO: cap = size of the caller's buffer */
static int es_sdo(int s, int index, int sub, int size, void *buf, int cap, int write, int *e)
{
    if (s < 0 || s >= ES_MAXSLV || !buf || size < 0) return es_fail(e);
    int n = es_min(size, es_min(cap, ES_OBJLEN)), free_slot = -1;
    for (int i = 0; i < ES_NOBJ; i++) {
        es_obj *o = &es_od[s][i];
        if (!o->used) { if (free_slot < 0) free_slot = i; continue; }
        if (o->index != index || o->sub != sub) continue;
        if (write) { memset(o->d, 0, ES_OBJLEN); memcpy(o->d, buf, n); o->len = n; }
        else { memset(buf, 0, cap); memcpy(buf, o->d, es_min(n, o->len)); }
        return es_ok(e);
    }
    if (!write) { memset(buf, 0, cap); return es_ok(e); }      /* never written: reads 0 */
    if (free_slot < 0) return es_fail(e);
    es_obj *o = &es_od[s][free_slot];
    o->used = 1; o->index = index; o->sub = sub; o->len = n;
    memset(o->d, 0, ES_OBJLEN); memcpy(o->d, buf, n);
    return es_ok(e);
}

/* EEPROM (word address) and ESC registers (byte address); the data buffer is an int */
static int es_mem(unsigned char *mem, int memsize, int off, int size, int *data, int write, int *e)
{
    int n = es_min(size, 4);
    if (!data || n < 0 || off < 0 || off + n > memsize) return es_fail(e);
    if (write) memcpy(mem + off, data, n);
    else { *data = 0; memcpy(data, mem + off, n); }
    return es_ok(e);
}
static int es_eeprom(int s, int addr, int size, int *data, int write, int *e)
{ return s < 0 || s >= ES_MAXSLV ? es_fail(e) : es_mem(es_eep[s], ES_EEP, addr * 2, size, data, write, e); }
static int es_register(int s, int reg, int size, int *data, int write, int *e)
{ return s < 0 || s >= ES_MAXSLV ? es_fail(e) : es_mem(es_reg[s], ES_REG, reg, size, data, write, e); }

/* digital: bits ini..ini+n-1 of the DO state */
static unsigned es_bits(unsigned v, unsigned ini, int n)
{ return ini >= 32 ? 0 : (v >> ini) & (n >= 32 ? 0xFFFFFFFFu : ((1u << n) - 1)); }
static void es_put_bits(unsigned ini, int n, unsigned mask)
{
    for (int i = 0; i < n && ini + i < 32; i++)
        es_do = (mask >> i & 1) ? es_do | (1u << (ini + i)) : es_do & ~(1u << (ini + i));
}

/* analog */
static int es_aio_ok(unsigned ch, int *e) { if (ch >= ES_NAIO) { es_fail(e); return 0; } es_ok(e); return 1; }
static int es_round(double v) { return (int)(v < 0 ? v - 0.5 : v + 0.5); }
#define ES_AIO_FUNCS \
    EXPORT int ecaoSetChanVal_F(int net, unsigned ch, double v, int *e) { if (es_aio_ok(ch, e)) es_ao[ch] = v; return 0; } \
    EXPORT int ecaoSetChanVal_I(int net, unsigned ch, int v, int *e) { if (es_aio_ok(ch, e)) es_ao[ch] = v / AIO_SCALE; return 0; } \
    EXPORT double ecaoGetOutValue_F(int net, unsigned ch, int *e) { return es_aio_ok(ch, e) ? es_ao[ch] : 0; } \
    EXPORT int ecaoGetOutValue_I(int net, unsigned ch, int *e) { return es_aio_ok(ch, e) ? es_round(es_ao[ch] * AIO_SCALE) : 0; } \
    EXPORT double ecaiGetChanVal_F(int net, unsigned ch, int *e) { return es_aio_ok(ch, e) ? es_ao[ch] : 0; } \
    EXPORT int ecaiGetChanVal_I(int net, unsigned ch, int *e) { return es_aio_ok(ch, e) ? es_round(es_ao[ch] * AIO_SCALE) : 0; }

#endif
