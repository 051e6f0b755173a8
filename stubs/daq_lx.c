/* Stands in for the WELREDEX LX DAQ board SDK (WelredexDasLx.dll, ElvaVia.LX.SafeNativeMethods).
 * One board: WELREDEX-LX101 (sub-system ID 0xA101, moduleList row "A1015032"), instance 0, with 16 DI + 16 DO
 * (the loader treats them as 32 DIO channels because LX boards have a DIO usage setting), 8 AD, 2 DA and
 * 2 32-bit counters. DO writes are stored; each DI reads the DO of the same channel (loopback); AD channel n reads
 * what DA channel n was told (within the AD range set for it). Int results: 0 = success. */
#include "standin.h"

#define MAX_DEVICES 16
typedef struct { int wSubSysID, nInstance, nNumDiChan, nNumDoChan, nNumAdChan, nNumDaChan, nNumCntrChan, nNumPgChan; } DaqDevInfo;
typedef struct { int nNumDev; DaqDevInfo DevInfo[MAX_DEVICES]; } DaqDevList;

static const DaqDevInfo board = { 0xA101, 0, 16, 16, 8, 2, 2 };
#define NUM_DIO 32   /* nNumDiChan + nNumDoChan */
static struct { int loaded; unsigned dout; } dev;   /* the handle points here */

#define DEV_OK(h) ((h) == (void *)&dev && dev.loaded)
#define CH_OK(ch, n) ((ch) >= 0 && (ch) < (n))

/* General */
EXPORT int COMILX_GetAvailDevList(DaqDevList *list)
{
    memset(list, 0, sizeof *list);
    list->nNumDev = 1;
    list->DevInfo[0] = board;
    return 0;
}
EXPORT void *COMILX_LoadDevice(int subSysId, int instance)
{
    if (subSysId != board.wSubSysID || instance != board.nInstance) return 0;
    dev.loaded = 1;
    return &dev;
}
EXPORT int COMILX_UnloadDevice(void *h) { if (!DEV_OK(h)) return -1; dev.loaded = 0; return 0; }

/* DIO */
EXPORT int COMILX_DIO_GetUsage(void *h) { (void)h; return si_geti("DioUsage", 0, 0, 0); }
EXPORT int COMILX_DIO_SetUsage(void *h, int usage) { (void)h; si_set("DioUsage", 0, 0, usage); return 0; }
/* each counter input is wired to the DO of the same channel: a rising edge counts one */
static void dout_set(unsigned v)
{
    for (int c = 0; c < board.nNumCntrChan; c++)
        if (!(dev.dout >> c & 1) && (v >> c & 1)) si_set("Cnt32", c, 0, si_get("Cnt32", c, 0, 0) + 1);
    dev.dout = v;
}
EXPORT int COMILX_DI_GetOne(void *h, int ch) { return DEV_OK(h) && CH_OK(ch, NUM_DIO) ? (int)((dev.dout >> ch) & 1) : 0; }
EXPORT unsigned COMILX_DI_GetAll(void *h) { return DEV_OK(h) ? dev.dout : 0; }
EXPORT int COMILX_DO_PutOne(void *h, int ch, int state)
{
    if (!DEV_OK(h) || !CH_OK(ch, NUM_DIO)) return -1;
    dout_set(state ? dev.dout | 1u << ch : dev.dout & ~(1u << ch));
    return 0;
}
EXPORT int COMILX_DO_PutAll(void *h, unsigned states) { if (!DEV_OK(h)) return -1; dout_set(states); return 0; }
EXPORT int COMILX_DO_GetOne(void *h, int ch) { return DEV_OK(h) && CH_OK(ch, NUM_DIO) ? (int)((dev.dout >> ch) & 1) : 0; }
EXPORT unsigned COMILX_DO_GetAll(void *h) { return DEV_OK(h) ? dev.dout : 0; }

/* AD / DA: AD reads the DA of the same channel, clipped to the AD range (default -10..10 V), 16-bit digits */
EXPORT int COMILX_AD_SetRange(void *h, int ch, float vMin, float vMax)
{
    if (!DEV_OK(h) || !CH_OK(ch, board.nNumAdChan) || !(vMax > vMin)) return -1;
    si_set("AdMin", ch, 0, vMin); si_set("AdMax", ch, 0, vMax);
    return 0;
}
EXPORT double COMILX_AD_GetVolt(void *h, int ch)
{
    if (!DEV_OK(h) || !CH_OK(ch, board.nNumAdChan)) return 0;
    double v = si_get("DaVolt", ch, 0, 0), lo = si_get("AdMin", ch, 0, -10), hi = si_get("AdMax", ch, 0, 10);
    return v < lo ? lo : v > hi ? hi : v;
}
EXPORT int COMILX_AD_GetDigit(void *h, int ch)
{
    if (!DEV_OK(h) || !CH_OK(ch, board.nNumAdChan)) return 0;
    double lo = si_get("AdMin", ch, 0, -10), hi = si_get("AdMax", ch, 0, 10);
    return (int)((COMILX_AD_GetVolt(h, ch) - lo) / (hi - lo) * 65535.0 + 0.5);
}
EXPORT int COMILX_DA_Out(void *h, int ch, float volt)   /* C# bool: 1 = done */
{
    if (!DEV_OK(h) || !CH_OK(ch, board.nNumDaChan)) return 0;
    si_set("DaVolt", ch, 0, volt);
    return 1;
}

/* Counters: counter n counts the rising edges of DO n (see dout_set) until cleared */
EXPORT unsigned COMILX_ReadCounter32(void *h, int ch) { (void)h; return (unsigned)si_get("Cnt32", ch, 0, 0); }
EXPORT int COMILX_ClearCounter32(void *h, int ch) { (void)h; si_set("Cnt32", ch, 0, 0); return 0; }
