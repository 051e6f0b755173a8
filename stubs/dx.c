/* Stands in for the WELREDEX DX DAQ board SDK (WelredexDXDll.dll / WelredexDxDll.dll, ElvaVia.DX.SafeNativeMethods).
 * One board: WELREDEX-DX101 (device ID 0xF101, moduleList row "F1015032"), instance 0, with 16 DI, 16 DO, 4 AD,
 * 2 DA, 2 counters and 2 pulse generators (+ latch / compare channels addressed by number). DO writes are stored and
 * each DI (and DIO read) returns the DO of the same channel (loopback); AD channel n reads what DA channel n was told.
 * Set/Get pairs store per channel; starting a finite pulse train finishes at once, a continuous one (number 0) runs
 * until stopped. An AD scan fills its whole buffer at once with the AD readings. Every function returns 0 (success)
 * unless its arguments are out of range (-1). Every function the C# declarations name exists here. */
#define _GNU_SOURCE
#include "standin.h"
#include <dlfcn.h>
#include <stdio.h>

typedef struct { int wSubSysID, nInstance, nNumDiChan, nNumDoChan, nNumAdChan, nNumDaChan, nNumCntrChan, nNumPgChan; } DaqDevInfo;
static const DaqDevInfo board = { 0xF101, 0, 16, 16, 4, 2, 2, 2 };
static struct { int loaded; unsigned dout; } dev;   /* the handle points here */

#define H void *h
#define CH_OK(ch, n) ((ch) >= 0 && (ch) < (n))
#define CHK(c) do { (void)h; if (!(c)) return -1; } while (0)

/* Set/Get pairs: device-wide (G) or per channel (C), one or more int values */
#define SETG(fn, key) EXPORT int fn(H, int v) { (void)h; si_set(key, 0, 0, v); return 0; }
#define GETG(fn, key) EXPORT int fn(H, int *v) { (void)h; *v = si_geti(key, 0, 0, 0); return 0; }
#define SETC(fn, key) EXPORT int fn(H, int ch, int v) { (void)h; si_set(key, ch, 0, v); return 0; }
#define GETC(fn, key) EXPORT int fn(H, int ch, int *v) { (void)h; *v = si_geti(key, ch, 0, 0); return 0; }
#define ACT(pre, key) \
    EXPORT int pre##Start(H, int ch) { (void)h; si_set(key, ch, 0, 1); return 0; } \
    EXPORT int pre##Stop(H, int ch) { (void)h; si_set(key, ch, 0, 0); return 0; } \
    EXPORT int pre##IsActive(H, int ch, int *v) { (void)h; *v = si_geti(key, ch, 0, 0); return 0; }
static void setn(const char *key, int ch, int n, const int *v) { for (int i = 0; i < n; i++) si_set(key, ch, i, v[i]); }
static void getn(const char *key, int ch, int n, int **v) { for (int i = 0; i < n; i++) *v[i] = si_geti(key, ch, i, 0); }

/* ---- General ---- */
EXPORT void DX_UnloadDll(void) { dev.loaded = 0; }
EXPORT int DX_GnLoadDevice(int *numDevs, void **hDevList) { dev.loaded = 1; *numDevs = 1; *hDevList = &dev; return 0; }
EXPORT int DX_GnIsDevLoaded(char *isLoaded) { *isLoaded = (char)(dev.loaded != 0); return 0; }
EXPORT int DX_GnUnloadDevice(void) { dev.loaded = 0; return 0; }
EXPORT int DX_GnGetDevInfo(H, DaqDevInfo *info) { CHK(h == &dev && dev.loaded); *info = board; return 0; }

/* ---- DIO: DI = DO of the same channel ---- */
SETG(DX_DioSetUsage, "DioUsage")
GETG(DX_DioGetUsage, "DioUsage")
/* each counter input is wired to the DO of the same channel: a rising edge counts one */
static void dout_set(unsigned v)
{
    for (int c = 0; c < board.nNumCntrChan; c++)
        if (!(dev.dout >> c & 1) && (v >> c & 1)) si_set("CntCount", c, 0, si_get("CntCount", c, 0, 0) + 1);
    dev.dout = v;
}
EXPORT int DX_DoPutOne(H, int ch, int state)
{
    CHK(CH_OK(ch, board.nNumDoChan));
    dout_set(state ? dev.dout | 1u << ch : dev.dout & ~(1u << ch));
    return 0;
}
EXPORT int DX_DoPutAll(H, int states) { (void)h; dout_set((unsigned)states & ((1u << board.nNumDoChan) - 1)); return 0; }
EXPORT int DX_DoGetOne(H, int ch, int *state) { CHK(CH_OK(ch, board.nNumDoChan)); *state = (dev.dout >> ch) & 1; return 0; }
EXPORT int DX_DoGetAll(H, int *states) { (void)h; *states = (int)dev.dout; return 0; }
EXPORT int DX_DiGetOne(H, int ch, int *state) { CHK(CH_OK(ch, board.nNumDiChan)); *state = (dev.dout >> ch) & 1; return 0; }
EXPORT int DX_DiGetAll(H, int *states) { (void)h; *states = (int)(dev.dout & ((1u << board.nNumDiChan) - 1)); return 0; }
EXPORT int DX_DioGetOne(H, int ch, int *state) { return DX_DiGetOne(h, ch, state); }
EXPORT int DX_DioGetAll(H, int *states) { return DX_DiGetAll(h, states); }

/* ---- AD: reads the DA of the same channel; digits are 16-bit over -10..10 V ---- */
static double ad_volt(int ch) { return si_get("DaVolt", ch, 0, 0); }
static int ad_digit(double v) { v = v < -10 ? -10 : v > 10 ? 10 : v; return (int)((v + 10) / 20 * 65535 + 0.5); }
SETG(DX_AdSetInputType, "AdInputType")
GETG(DX_AdGetInputType, "AdInputType")
SETG(DX_AdSetRange, "AdRange")
GETG(DX_AdGetRange, "AdRange")
EXPORT int DX_AdGetVolt(H, int ch, double *v) { CHK(CH_OK(ch, board.nNumAdChan)); *v = ad_volt(ch); return 0; }
EXPORT int DX_AdGetDigit(H, int ch, int *v) { CHK(CH_OK(ch, board.nNumAdChan)); *v = ad_digit(ad_volt(ch)); return 0; }

/* ---- AD scan: channel order k samples AD channel k; Start fills the whole buffer at once ----
 * Some scan functions are imported from "WelredexDxDll.dll", the rest from "WelredexDXDll.dll": two copies of this
 * library. The scan state therefore lives in the WelredexDXDll copy, and the other copy finds it through dlsym. */
typedef struct { int trg, inv, range, numCh, scanFreq, sampFreq, trs, pause, buf, count, active, fType, fAvg; double fCut; } scan_t;
static scan_t scan_own = { .numCh = 1 };
EXPORT scan_t *DX_StandinScanState(void) { return &scan_own; }
static scan_t *scan_state(void)
{
    static scan_t *p;
    Dl_info di;
    if (p) return p;
    p = &scan_own;
    const char *other = "libWelredexDxDll.dll.so", *base;
    if (dladdr((void *)scan_state, &di) && di.dli_fname && (base = strrchr(di.dli_fname, '/')) && !strcmp(base + 1, other)) {
        char path[4096];
        snprintf(path, sizeof path, "%.*slibWelredexDXDll.so", (int)(base + 1 - di.dli_fname), di.dli_fname);
        void *lib = dlopen(path, RTLD_NOW), *fn = lib ? dlsym(lib, "DX_StandinScanState") : 0;
        if (fn) p = ((scan_t *(*)(void))fn)();
    }
    return p;
}
#define S (scan_state())
EXPORT int DX_AdScanSetTriggerMode(H, int mode, int inverse) { (void)h; S->trg = mode; S->inv = inverse; return 0; }
EXPORT int DX_AdScanGetTriggerMode(H, int *mode, int *inverse) { (void)h; *mode = S->trg; *inverse = S->inv; return 0; }
EXPORT int DX_AdScanSetRange(H, int range) { (void)h; S->range = range; return 0; }
EXPORT int DX_AdScanGetRange(H, int *range) { (void)h; *range = S->range; return 0; }
EXPORT int DX_AdScanSetChannelList(H, int numChannel, int **chanList)
{
    (void)chanList; CHK(CH_OK(numChannel - 1, board.nNumAdChan)); S->numCh = numChannel; return 0;
}
EXPORT int DX_AdScanStart(H, int scanFreq, int sampFreq, int bufSize, int trsMethod, int isPauseAtFull)
{
    CHK(bufSize > 0);
    scan_t *s = S;
    s->scanFreq = scanFreq; s->sampFreq = sampFreq; s->trs = trsMethod; s->pause = isPauseAtFull;
    s->buf = s->count = bufSize; s->active = 1;
    return 0;
}
EXPORT int DX_AdScanFilterStart(H, int scanFreq, int sampFreq, int bufSize) { return DX_AdScanStart(h, scanFreq, sampFreq, bufSize, 0, 0); }
EXPORT int DX_AdScanStop(H, int isReleaseBuf) { (void)h; S->active = 0; if (isReleaseBuf) S->count = 0; return 0; }
EXPORT int DX_AdScanClear(H) { (void)h; S->count = 0; return 0; }
EXPORT int DX_AdScanResume(H) { (void)h; S->active = 1; S->count = S->buf; return 0; }
EXPORT int DX_AdScanGetFreq(H, int *scanFreq, int *sampFreq) { (void)h; *scanFreq = S->scanFreq; *sampFreq = S->sampFreq; return 0; }
EXPORT int DX_AdScanChangeFreq(H, int scanFreq, int sampFreq) { (void)h; S->scanFreq = scanFreq; S->sampFreq = sampFreq; return 0; }
EXPORT int DX_AdScanGetCurCount(H, int *count) { (void)h; *count = S->count; return 0; }
EXPORT int DX_AdScanIsBufFull(H, char *isFull) { (void)h; *isFull = (char)(S->buf > 0 && S->count >= S->buf); return 0; }
static int scan_avail(int start, int max) { int n = S->count - start; n = n < max ? n : max; return n < 0 ? 0 : n; }
#define RETR_CH(fn, T, conv) EXPORT int fn(H, int order, int start, int max, T *buf, int *got) \
    { CHK(CH_OK(order, S->numCh)); int n = scan_avail(start, max); \
      for (int i = 0; i < n; i++) { buf[i] = (T)conv(ad_volt(order)); } *got = n; return 0; }
#define RETR_BLK(fn, T, conv) EXPORT int fn(H, int start, int maxScan, T *buf, int *retrStart) \
    { (void)h; int nch = S->numCh, n = scan_avail(start, maxScan); \
      for (int i = 0; i < n; i++) { for (int c = 0; c < nch; c++) buf[i * nch + c] = (T)conv(ad_volt(c)); } \
      *retrStart = start; return 0; }
#define VOLT(v) (v)
#define DIGIT(v) (ad_digit(v) - 32768)
RETR_CH(DX_AdScanRetrChannelI2, short, DIGIT)
RETR_CH(DX_AdScanRetrChannelF4, float, VOLT)
RETR_CH(DX_AdScanRetrChannelF8, double, VOLT)
RETR_BLK(DX_AdScanRetrBlockI2, short, DIGIT)
RETR_BLK(DX_AdScanRetrBlockF4, float, VOLT)
RETR_BLK(DX_AdScanRetrBlockF8, double, VOLT)
EXPORT int DX_AdScanFilterConfig(H, int type, double *cutOff, int avgCount)
{
    (void)h; S->fType = type; S->fCut = *cutOff; S->fAvg = avgCount; return 0;
}
EXPORT int DX_AdScanGetMinMax(H, int order, double *minV, double *maxV) { CHK(CH_OK(order, board.nNumAdChan)); *minV = *maxV = ad_volt(order); return 0; }
EXPORT int DX_AdScanMinMaxClear(H, int order) { CHK(CH_OK(order, board.nNumAdChan)); return 0; }

/* ---- DA ---- */
EXPORT int DX_DaClear(H) { (void)h; for (int c = 0; c < board.nNumDaChan; c++) si_set("DaVolt", c, 0, 0); return 0; }
SETC(DX_DaSetRange, "DaRange")
GETC(DX_DaGetRange, "DaRange")
EXPORT int DX_DaOut(H, int ch, double volt) { CHK(CH_OK(ch, board.nNumDaChan)); si_set("DaVolt", ch, 0, volt); return 0; }

/* ---- Counter: counter n counts the rising edges of DO n (dout_set) until cleared ---- */
EXPORT int DX_CntClear(H, int ch) { CHK(CH_OK(ch, board.nNumCntrChan)); si_set("CntCount", ch, 0, 0); return 0; }
SETC(DX_CntSetClearMode, "CntClrMode")
GETC(DX_CntGetClearMode, "CntClrMode")
SETC(DX_CntSetFilter, "CntFilter")
GETC(DX_CntGetFilter, "CntFilter")
EXPORT int DX_CntSetConfig(H, int ch, int edge, int upDown, int src) { (void)h; int v[] = { edge, upDown, src }; setn("CntConfig", ch, 3, v); return 0; }
EXPORT int DX_CntGetConfig(H, int ch, int *edge, int *upDown, int *src) { (void)h; int *v[] = { edge, upDown, src }; getn("CntConfig", ch, 3, v); return 0; }
ACT(DX_Cnt, "CntActive")
SETC(DX_CntSetDefault, "CntDefault")
GETC(DX_CntGetDefault, "CntDefault")
GETC(DX_CntGetCount, "CntCount")

/* ---- Pulse generator: a finite train (number > 0) is done at once; number 0 runs until stopped ---- */
EXPORT int DX_PgSetConfig(H, int ch, double freq, int duty, int number)
{
    (void)h; si_set("PgFreq", ch, 0, freq); si_set("PgDuty", ch, 0, duty); si_set("PgNumber", ch, 0, number); return 0;
}
EXPORT int DX_PgGetConfig(H, int ch, double *freq, int *duty, int *number)
{
    (void)h; *freq = si_get("PgFreq", ch, 0, 0); *duty = si_geti("PgDuty", ch, 0, 0); *number = si_geti("PgNumber", ch, 0, 0); return 0;
}
SETC(DX_PgSetInverse, "PgInverse")
GETC(DX_PgGetInverse, "PgInverse")
EXPORT int DX_PgStart(H, int ch) { (void)h; si_set("PgActive", ch, 0, si_geti("PgNumber", ch, 0, 0) == 0); return 0; }
EXPORT int DX_PgStop(H, int ch) { (void)h; si_set("PgActive", ch, 0, 0); return 0; }
GETC(DX_PgIsActive, "PgActive")

/* ---- Latch counter: no edges arrive here, so no data is latched ---- */
SETC(DX_LtcSetMode, "LtcMode")
GETC(DX_LtcGetMode, "LtcMode")
ACT(DX_Ltc, "LtcActive")
EXPORT int DX_LtcClear(H, int ch) { (void)h; si_set("LtcCount", ch, 0, 0); return 0; }
GETC(DX_LtcGetDataCount, "LtcCount")
EXPORT int DX_LtcReadOneLatch(H, int ch, int idx, int *data) { CHK(CH_OK(idx, si_geti("LtcCount", ch, 0, 0))); *data = 0; return 0; }
EXPORT int DX_LtcReadAllLatch(H, int ch, int startCnt, int count, int **dataList)
{
    (void)dataList; CHK(startCnt >= 0 && startCnt + count <= si_geti("LtcCount", ch, 0, 0)); return 0;
}

/* ---- Compare output ---- */
EXPORT int DX_CmpSetConfig(H, int ch, int mode, int method, int inv, int width) { (void)h; int v[] = { mode, method, inv, width }; setn("CmpConfig", ch, 4, v); return 0; }
EXPORT int DX_CmpGetConfig(H, int ch, int *mode, int *method, int *inv, int *width) { (void)h; int *v[] = { mode, method, inv, width }; getn("CmpConfig", ch, 4, v); return 0; }
EXPORT int DX_CmpSetRegularData(H, int ch, int iniPos, int interval, int plsCount, int repInterval, int repCount)
{
    (void)h; int v[] = { iniPos, interval, plsCount, repInterval, repCount }; setn("CmpRegular", ch, 5, v); return 0;
}
EXPORT int DX_CmpGetRegularData(H, int ch, int *iniPos, int *interval, int *plsCount, int *repInterval, int *repCount)
{
    (void)h; int *v[] = { iniPos, interval, plsCount, repInterval, repCount }; getn("CmpRegular", ch, 5, v); return 0;
}
EXPORT int DX_CmpSetRandomData(H, int ch, int count, int **dataList) { (void)h; (void)dataList; si_set("CmpRandomN", ch, 0, count); return 0; }
EXPORT int DX_CmpGetRandomData(H, int ch, int *count, int *dataList) { (void)h; (void)dataList; *count = si_geti("CmpRandomN", ch, 0, 0); return 0; }
ACT(DX_Cmp, "CmpActive")
EXPORT int DX_CmpClear(H, int ch) { (void)h; si_set("CmpActive", ch, 0, 0); si_set("CmpRandomN", ch, 0, 0); return 0; }
