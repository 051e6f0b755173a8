/* Stands in for the WELREDEX SD/CP DAQ board SDK (WelredexDll.dll, ElvaVia.CPSD.SafeNativeMethods).
 * One board: WELREDEX-SD101 (sub-system ID 0xB101, moduleList row "B1015032"), instance 0, with 16 DI, 16 DO,
 * 8 AD, 2 DA and 2 32-bit counters. DO writes are stored; each DI reads the DO of the same channel (loopback);
 * AD channel n reads what DA channel n was told (within the AD range set for it). Int results: 0 = success. */
#include "standin.h"

#define MAX_DEVICES 16
typedef struct { int wSubSysID, nInstance, nNumDiChan, nNumDoChan, nNumAdChan, nNumDaChan, nNumCntrChan, nNumPgChan; } DaqDevInfo;
typedef struct { int nNumDev; DaqDevInfo DevInfo[MAX_DEVICES]; } DaqDevList;

static const DaqDevInfo board = { 0xB101, 0, 16, 16, 8, 2, 2 };
static struct { int loaded; unsigned long long dout; } dev;   /* the handle points here */

#define DEV_OK(h) ((h) == (void *)&dev && dev.loaded)
#define CH_OK(ch, n) ((ch) >= 0 && (ch) < (n))

/* General */
EXPORT int WELREDEX_GetAvailDevList(DaqDevList *list)
{
    memset(list, 0, sizeof *list);
    list->nNumDev = 1;
    list->DevInfo[0] = board;
    return 0;
}
EXPORT void *WELREDEX_LoadDevice(int subSysId, int instance)
{
    if (subSysId != board.wSubSysID || instance != board.nInstance) return 0;
    dev.loaded = 1;
    return &dev;
}
EXPORT int WELREDEX_UnloadDevice(void *h) { if (!DEV_OK(h)) return -1; dev.loaded = 0; return 0; }

/* DIO usage */
EXPORT int WELREDEX_DIO_GetUsage(void *h) { (void)h; return si_geti("DioUsage", 0, 0, 0); }
EXPORT int WELREDEX_DIO_SetUsage(void *h, int usage) { (void)h; si_set("DioUsage", 0, 0, usage); return 0; }

/* each counter input is wired to the DO of the same channel: a rising edge counts one */
static void dout_set(unsigned long long v)
{
    for (int c = 0; c < board.nNumCntrChan; c++)
        if (!(dev.dout >> c & 1) && (v >> c & 1)) si_set("Cnt32", c, 0, si_get("Cnt32", c, 0, 0) + 1);
    dev.dout = v;
}

/* DI: loopback of the DO of the same channel */
EXPORT int WELREDEX_DI_GetOne(void *h, int ch) { return DEV_OK(h) && CH_OK(ch, board.nNumDiChan) ? (int)((dev.dout >> ch) & 1) : 0; }
EXPORT unsigned WELREDEX_DI_GetAll(void *h) { return DEV_OK(h) ? (unsigned)(dev.dout & ((1ull << board.nNumDiChan) - 1)) : 0; }
EXPORT int WELREDEX_DI_GetAllEx(void *h, int group)
{
    return DEV_OK(h) && CH_OK(group, 2) ? (int)(unsigned)((dev.dout & ((1ull << board.nNumDiChan) - 1)) >> (32 * group)) : 0;
}

/* DO */
EXPORT int WELREDEX_DO_PutOne(void *h, int ch, int state)
{
    if (!DEV_OK(h) || !CH_OK(ch, board.nNumDoChan)) return -1;
    dout_set(state ? dev.dout | 1ull << ch : dev.dout & ~(1ull << ch));
    return 0;
}
EXPORT int WELREDEX_DO_PutAll(void *h, unsigned states)
{
    if (!DEV_OK(h)) return -1;
    dout_set((dev.dout & ~0xFFFFFFFFull) | (states & ((1ull << board.nNumDoChan) - 1)));
    return 0;
}
EXPORT int WELREDEX_DO_PutAllEx(void *h, int group, int states)
{
    if (!DEV_OK(h) || !CH_OK(group, 2)) return -1;
    unsigned long long mask = 0xFFFFFFFFull << (32 * group), all = (1ull << board.nNumDoChan) - 1;
    dout_set((dev.dout & ~mask) | (((unsigned long long)(unsigned)states << (32 * group)) & mask & all));
    return 0;
}
EXPORT int WELREDEX_DO_GetOne(void *h, int ch) { return DEV_OK(h) && CH_OK(ch, board.nNumDoChan) ? (int)((dev.dout >> ch) & 1) : 0; }
EXPORT unsigned WELREDEX_DO_GetAll(void *h) { return DEV_OK(h) ? (unsigned)dev.dout : 0; }
EXPORT int WELREDEX_DO_GetAllEx(void *h, int group) { return DEV_OK(h) && CH_OK(group, 2) ? (int)(unsigned)(dev.dout >> (32 * group)) : 0; }

/* AD / DA: AD reads the DA of the same channel, clipped to the AD range (default -10..10 V), 16-bit digits */
EXPORT int WELREDEX_AD_SetRange(void *h, int ch, float vMin, float vMax)
{
    if (!DEV_OK(h) || !CH_OK(ch, board.nNumAdChan) || !(vMax > vMin)) return -1;
    si_set("AdMin", ch, 0, vMin); si_set("AdMax", ch, 0, vMax);
    return 0;
}
EXPORT double WELREDEX_AD_GetVolt(void *h, int ch)
{
    if (!DEV_OK(h) || !CH_OK(ch, board.nNumAdChan)) return 0;
    double v = si_get("DaVolt", ch, 0, 0), lo = si_get("AdMin", ch, 0, -10), hi = si_get("AdMax", ch, 0, 10);
    return v < lo ? lo : v > hi ? hi : v;
}
EXPORT int WELREDEX_AD_GetDigit(void *h, int ch)
{
    if (!DEV_OK(h) || !CH_OK(ch, board.nNumAdChan)) return 0;
    double lo = si_get("AdMin", ch, 0, -10), hi = si_get("AdMax", ch, 0, 10);
    return (int)((WELREDEX_AD_GetVolt(h, ch) - lo) / (hi - lo) * 65535.0 + 0.5);
}
EXPORT int WELREDEX_DA_Out(void *h, int ch, float volt)
{
    if (!DEV_OK(h) || !CH_OK(ch, board.nNumDaChan)) return 0;
    si_set("DaVolt", ch, 0, volt);
    return 1;
}

/* Counters: what was loaded is read back; clear sets 0; a 32-bit counter counts the rising edges of its DO (dout_set) */
EXPORT int WELREDEX_SetCounter(void *h, int ch, int mode, int isBcd, int clockSource, int count)
{
    (void)h;
    si_set("CntMode", ch, 0, mode); si_set("CntBcd", ch, 0, isBcd); si_set("CntSrc", ch, 0, clockSource);
    si_set("Cnt", ch, 0, (unsigned)count);
    return 0;
}
EXPORT int WELREDEX_LoadCount(void *h, int ch, int count) { (void)h; si_set("Cnt", ch, 0, (unsigned)count); return 0; }
EXPORT unsigned WELREDEX_ReadCount(void *h, int ch) { (void)h; return (unsigned)si_get("Cnt", ch, 0, 0); }
EXPORT unsigned WELREDEX_ReadCounter32(void *h, int ch) { (void)h; return (unsigned)si_get("Cnt32", ch, 0, 0); }
EXPORT int WELREDEX_ClearCounter32(void *h, int ch) { (void)h; si_set("Cnt32", ch, 0, 0); return 0; }
EXPORT int WELREDEX_ENC_Config(void *h, int ch, int inputMode, int isResetByZ)
{
    (void)h; si_set("EncMode", ch, 0, inputMode); si_set("EncResetZ", ch, 0, isResetByZ); return 0;
}
EXPORT int WELREDEX_ENC_Load(void *h, int ch, int count) { (void)h; si_set("Enc", ch, 0, count); return 0; }
EXPORT int WELREDEX_ENC_Read(void *h, int ch) { (void)h; return si_geti("Enc", ch, 0, 0); }
EXPORT int WELREDEX_ENC_LoadZ(void *h, int ch, int z) { (void)h; si_set("EncZ", ch, 0, z); return 0; }
EXPORT int WELREDEX_ENC_ReadZ(void *h, int ch) { (void)h; return si_geti("EncZ", ch, 0, 0); }
