/* Stands in for the WELREDEX C-Net master board SDK (CNETSDK.dll, ElvaVia.CNet.SafeNativeMethods).
 * One master (LX412b) whose ring 0 carries four slaves: a 16-channel DI slave, a 16-channel DO slave, an 8-channel AI
 * slave (AI08A) and a 4-channel AO slave (AO04V).
 * DO writes are stored; each DI reads the DO of the same global channel (loopback); AI reads AO. */
#include "standin.h"

#define MAX_SLAVE_NUM 64
typedef struct { int nDevNumber, nDevInfo; } TCMNSlaveInfo;
typedef struct { int nTotalDevNumber; TCMNSlaveInfo SlaveInfo[MAX_SLAVE_NUM]; } TCMNDevInfo;

/* slave kind codes as CNetSlaveType (src/ElvaVia/ZalmeRex.CNetSlaveType.cs) keys them: 3 = "16-00 (DI)", 5 = "00-16 (DO)", 17 = "AI08A",
 * 24 = "AO04V" */
static const int slave_code[] = { 3, 5, 17, 24 };
#define NUM_SLAVES ((int)(sizeof slave_code / sizeof slave_code[0]))
#define NUM_DIO 256
static int loaded;
static unsigned char dout[NUM_DIO];

static int ch_ok(int ch) { return ch >= 0 && ch < NUM_DIO; }

/* General */
EXPORT int cmnGnLoadDevice(int isReset, int *numMasters)
{
    (void)isReset;
    *numMasters = 1;
    if (loaded) return -10000;              /* already loaded: the caller then reloads */
    loaded = 1;
    return 0;
}
EXPORT int cmnGnReloadDevice(int isReset, int *numMasters) { (void)isReset; loaded = 1; *numMasters = 1; return 0; }
EXPORT int cmnGnUnloadDevice(void) { loaded = 0; si_set("ring", 0, 0, 0); return 0; }
EXPORT int cmnGnGetSlaveInfoAll(int masterNo, TCMNDevInfo *info, int *ring0, int *ring1)
{
    if (masterNo != 0) return -1;
    memset(info, 0, sizeof *info);
    info->nTotalDevNumber = NUM_SLAVES;
    for (int k = 0; k < NUM_SLAVES; k++) {
        info->SlaveInfo[k].nDevNumber = k;
        info->SlaveInfo[k].nDevInfo = slave_code[k] << 1;
    }
    *ring0 = NUM_SLAVES;
    *ring1 = 0;
    return 0;
}
EXPORT int cmnGnStartRingAll(void) { si_set("ring", 0, 0, 1); return 0; }

/* DI: loopback of the DO of the same channel */
EXPORT int cmnDiGetOne(int ch, int *state) { if (!ch_ok(ch)) return -1; *state = dout[ch]; return 0; }
EXPORT int cmnDiGetMulti(int ini, int num, unsigned *states)
{
    unsigned v = 0;
    for (int i = 0; i < num && i < 32; i++) if (ch_ok(ini + i) && dout[ini + i]) v |= 1u << i;
    *states = v;
    return 0;
}
EXPORT int cmnDiSetInputLogic(int ch, int logic) { si_set("DiLogic", ch, 0, logic); return 0; }
EXPORT int cmnDiGetInputLogic(int ch, int *logic) { *logic = si_geti("DiLogic", ch, 0, 0); return 0; }

/* DO */
EXPORT int cmnDoPutOne(int ch, int state) { if (!ch_ok(ch)) return -1; dout[ch] = state != 0; return 0; }
EXPORT int cmnDoGetOne(int ch, int *state) { if (!ch_ok(ch)) return -1; *state = dout[ch]; return 0; }
EXPORT int cmnDoPutMulti(int ini, int num, unsigned states)
{
    for (int i = 0; i < num && i < 32; i++) if (ch_ok(ini + i)) dout[ini + i] = (states >> i) & 1;
    return 0;
}
EXPORT int cmnDoGetMulti(int ini, int num, unsigned *states) { return cmnDiGetMulti(ini, num, states); }
EXPORT int cmnDoSetOutputLogic(int ch, int logic) { si_set("DoLogic", ch, 0, logic); return 0; }
EXPORT int cmnDoGetOutputLogic(int ch, int *logic) { *logic = si_geti("DoLogic", ch, 0, 0); return 0; }

/* AI reads what the AO of the same channel was told; analog channels are numbered over the AI08A (8 each) and the
 * AO04V (4 each) slaves, a channel no such slave carries is refused */
static int aio_ok(int ch, int code, int per)
{
    int n = 0;
    for (int k = 0; k < NUM_SLAVES; k++) if (slave_code[k] == code) n += per;
    return ch >= 0 && ch < n;
}
#define AI_OK(ch) if (!aio_ok(ch, 17, 8)) return -1
#define AO_OK(ch) if (!aio_ok(ch, 24, 4)) return -1
EXPORT int cmnAiSetVoltRangeMode(int ch, int mode) { AI_OK(ch); si_set("AiRange", ch, 0, mode); return 0; }
EXPORT int cmnAiGetVoltRangeMode(int ch, int *mode) { AI_OK(ch); *mode = si_geti("AiRange", ch, 0, 0); return 0; }
EXPORT int cmnAiGetVolt(int ch, double *v) { AI_OK(ch); *v = si_get("AoVolt", ch, 0, 0); return 0; }
EXPORT int cmnAiGetCurrent(int ch, double *v) { AI_OK(ch); *v = si_get("AoCurrent", ch, 0, 0); return 0; }
EXPORT int cmnAiGetDigit(int ch, int *v) { AI_OK(ch); *v = si_geti("AoDigit", ch, 0, 0); return 0; }
EXPORT int cmnAoSetVolt(int ch, double v) { AO_OK(ch); si_set("AoVolt", ch, 0, v); return 0; }
EXPORT int cmnAoSetCurrent(int ch, double v) { AO_OK(ch); si_set("AoCurrent", ch, 0, v); return 0; }
EXPORT int cmnAoSetDigit(int ch, int v) { AO_OK(ch); si_set("AoDigit", ch, 0, v); return 0; }
