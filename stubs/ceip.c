/* Stand-in for the WELREDEX cEIP (EtherNet/IP node) SDK, ceSDKDLL.dll (built as libceSDKDLL.so), which this machine
 * lacks. It describes ONE node (ID 0) with a 16-channel DIO module, a 4-axis motion module, an 8-channel AI module, a
 * 4-channel AO module, a 2-channel counter module and a CNet master module (ceCM01A) whose ring carries a 16-channel DI,
 * a 16-channel DO, an 8-channel AI (AI08A) and a 4-channel AO (AO04V) slave. Motion commands move command and feedback
 * positions at once (relative adds, absolute sets, arcs end at their end point); Set/Get pairs store and answer what was
 * stored; DO writes are stored and each DI reads the DO of the same channel; AI reads the AO of the same channel.
 * Declarations: src/ElvaVia/cEIP/SafeNativeMethods.cs. */
#include "standin.h"

/* --- the node that cemAdvGetAllNodeInformation describes (layout = SafeNativeMethods.TNodeInformation) --- */
#define MAX_NODE 16
#define MAX_MODULE 16
#define MAX_CNET_MASTER 4
#define MAX_CNET_MODULE 32
typedef struct { int nModuleNumber, nChannelCount, nModuleType; } TModuleInfo;
typedef struct { int nMotChannelCount, nModuleNumber, nModuleType; } TMotModuleInfo;
typedef struct { int nModuleNumber, nTotalCNetModule; TModuleInfo CNetModule[MAX_CNET_MODULE]; } TCNetMasterInfo;
typedef struct {
    int ID, TotalDIOModule, TotalMotModule, TotalAIModule, TotalAOModule, TotalCNTModule, TotalCNETMasterModule;
    TModuleInfo DIOModule[MAX_MODULE];
    TMotModuleInfo MotModule[MAX_MODULE];
    TModuleInfo AIModule[MAX_MODULE], AOModule[MAX_MODULE], CNTModule[MAX_MODULE];
    TCNetMasterInfo CNETMasterModule[MAX_CNET_MASTER];
} TNodeInfo;
typedef struct { TNodeInfo Node[MAX_NODE]; } TNodeInformation;

/* module type codes = Item.functionType (DI = 1, DO, MC, AI, AO, DIO, CNT, SC = 8) */
enum { FT_DI = 1, FT_DO, FT_MC, FT_AI, FT_AO, FT_DIO, FT_CNT, FT_SC };
#define NODE_ID   0
#define N_AXES    4
#define N_DIO     16
#define N_AI      8
#define N_AO      4
#define N_CNT     2
#define FW_VERSION 10   /* firmware 1.0 as the version packet reports it */
#define CN_MASTER 5     /* module number of the CNet master */
/* the slaves on its ring; types as CNetSlaveType keys them: 3 = 16-00 (DI), 5 = 00-16 (DO), 17 = AI08A, 24 = AO04V */
static const TModuleInfo cnet_mod[] = { { 0, 16, 3 }, { 1, 16, 5 }, { 2, 8, 17 }, { 3, 4, 24 } };
#define N_CNET_MOD ((int)(sizeof cnet_mod / sizeof cnet_mod[0]))

static int searched;

EXPORT int ceGnLoad(void) { return 0; }
EXPORT int ceGnIsSearchedDevice(int *isSearched) { *isSearched = searched; return 0; }
EXPORT int ceGnSearchDevice(unsigned short realNode, unsigned timeOut, unsigned short isBlocking, int *resultNode)
{ searched = 1; *resultNode = 1; return 0; }
EXPORT int ceGnReSearchDevice(unsigned short realNode, unsigned timeOut, unsigned short isBlocking, int *resultNode)
{ searched = 1; *resultNode = 1; return 0; }
EXPORT int ceGnModuleCount_Dio(unsigned short nodeID, int *count) { *count = nodeID == NODE_ID ? 1 : 0; return 0; }
EXPORT int ceGnResetNode(int nodeID, int mode) { return 0; }

EXPORT int cemAdvGetAllNodeInformation(TNodeInformation *ni)
{
    memset(ni, 0, sizeof *ni);
    TNodeInfo *n = &ni->Node[0];
    n->ID = NODE_ID;
    n->TotalDIOModule = 1; n->DIOModule[0] = (TModuleInfo){ 0, N_DIO, FT_DIO };
    n->TotalMotModule = 1; n->MotModule[0] = (TMotModuleInfo){ N_AXES, 1, FT_MC };
    n->TotalAIModule = 1;  n->AIModule[0] = (TModuleInfo){ 2, N_AI, FT_AI };
    n->TotalAOModule = 1;  n->AOModule[0] = (TModuleInfo){ 3, N_AO, FT_AO };
    n->TotalCNTModule = 1; n->CNTModule[0] = (TModuleInfo){ 4, N_CNT, FT_CNT };
    n->TotalCNETMasterModule = 1; n->CNETMasterModule[0].nModuleNumber = CN_MASTER;
    n->CNETMasterModule[0].nTotalCNetModule = N_CNET_MOD;
    memcpy(n->CNETMasterModule[0].CNetModule, cnet_mod, sizeof cnet_mod);
    return 0;
}

EXPORT int cemAdvManualPacket(int nodeID, int key, const double *in, int inAxis, double *out, int outCount, int r1, int r2)
{
    for (int i = 0; out && i < outCount; i++) out[i] = 0;
    if (key == 0x9000 && out && outCount > 0) out[0] = FW_VERSION;   /* firmware version request */
    return 0;
}

/* an axis the node lacks gets the SDK's error code */
static int ax(int a) { return a >= 0 && a < N_AXES; }
#define AX_OK(a) if (!ax(a)) return -1

/* --- Set/Get pairs: stored per axis/channel (and a second index where the call has one); those of the motion module
 *     (cem*) are per axis --- */
#define GS_OK(fn, a) if (!strncmp(#fn, "cem", 3) && !ax(a)) return -1
#define GS1(fn, T, def) \
    EXPORT int fn##_Get(int a, T *v) { GS_OK(fn, a); *v = (T)si_get(#fn, a, 0, def); return 0; } \
    EXPORT int fn##_Set(int a, T v) { GS_OK(fn, a); si_set(#fn, a, 0, (double)v); return 0; }
#define GS2(fn, T, def) \
    EXPORT int fn##_Get(int a, int b, T *v) { GS_OK(fn, a); *v = (T)si_get(#fn, a, b, def); return 0; } \
    EXPORT int fn##_Set(int a, int b, T v) { GS_OK(fn, a); si_set(#fn, a, b, (double)v); return 0; }

GS1(ceGnEmergency, int, 0)
GS1(ceaiVoltRangeMode, int, 0)
GS1(cecFilterFreq, int, 0)
GS1(cecEdgeOne, unsigned, 0)
GS1(cecnetLogicOne, int, 0)
GS1(cedioLogicOne, int, 0)
GS1(cedioMode, int, 1)   /* DIO channels start as outputs (1), so the loader keeps DI rows DI and DO rows DO */
GS1(cemCfgCtrlMode, int, 0)
GS1(cemCfgFilter, int, 0)
GS1(cemCfgOutMode, int, 0)
GS1(cemCfgInOutRatio, double, 1)
GS1(cemCfgUnitDist, double, 1)
GS1(cemCfgUnitSpeed, double, 1)
GS1(cemHomePosClrMode, int, 0)
GS1(cemHomeSuccess, int, 0)
GS1(cemSxOptIniSpeed, double, 0)
GS2(cemCfgFilterAB, int, 0)
GS2(cemCfgMioProperty, int, 0)
GS2(cecnetLocalAiVoltRangeMode, int, 0)

EXPORT int cemCfgActSpdCheck_Get(int a, int *en, int *iv) { AX_OK(a); *en = si_geti("spdchk.en", a, 0, 0); *iv = si_geti("spdchk.iv", a, 0, 0); return 0; }
EXPORT int cemCfgActSpdCheck_Set(int a, int en, int iv) { AX_OK(a); si_set("spdchk.en", a, 0, en); si_set("spdchk.iv", a, 0, iv); return 0; }
EXPORT int cemCfgInMode_Get(int a, int *mode, int *rev) { AX_OK(a); *mode = si_geti("inmode", a, 0, 0); *rev = si_geti("inmode.rev", a, 0, 0); return 0; }
EXPORT int cemCfgInMode_Set(int a, int mode, int rev) { AX_OK(a); si_set("inmode", a, 0, mode); si_set("inmode.rev", a, 0, rev); return 0; }
EXPORT int cemCfgRingCntr_Get(int a, int t, int *en, double *max) { AX_OK(a); *en = si_geti("ring.en", a, t, 0); *max = si_get("ring.max", a, t, 0); return 0; }
EXPORT int cemCfgRingCntr_Set(int a, int t, int en, double max) { AX_OK(a); si_set("ring.en", a, t, en); si_set("ring.max", a, t, max); return 0; }
EXPORT int cemCfgSoftLimit_Get(int a, int *en, double *n, double *p)
{ AX_OK(a); *en = si_geti("slim.en", a, 0, 0); *n = si_get("slim.n", a, 0, 0); *p = si_get("slim.p", a, 0, 0); return 0; }
EXPORT int cemCfgSoftLimit_Set(int a, int en, double n, double p) { AX_OK(a); si_set("slim.en", a, 0, en); si_set("slim.n", a, 0, n); si_set("slim.p", a, 0, p); return 0; }
EXPORT int cemCfgSpeedPattern_Get(int a, int *mode, double *vel, double *acc, double *dec)
{ AX_OK(a); *mode = si_geti("sp.mode", a, 0, 0); *vel = si_get("sp.vel", a, 0, 0); *acc = si_get("sp.acc", a, 0, 0); *dec = si_get("sp.dec", a, 0, 0); return 0; }
EXPORT int cemCfgSpeedPattern_Set(int a, int mode, double vel, double acc, double dec)
{ AX_OK(a); si_set("sp.mode", a, 0, mode); si_set("sp.vel", a, 0, vel); si_set("sp.acc", a, 0, acc); si_set("sp.dec", a, 0, dec); return 0; }
/* the range is set by its maximum; the minimum is the 16-bit resolution of that maximum */
EXPORT int cemCfgSpeedRange_Get(int a, double *minSpd, double *maxSpd) { AX_OK(a); *maxSpd = si_get("sp.max", a, 0, 0); *minSpd = *maxSpd / 65535.0; return 0; }
EXPORT int cemCfgSpeedRange_Set(int a, double maxSpd) { AX_OK(a); si_set("sp.max", a, 0, maxSpd); return 0; }
EXPORT int cemSxSpeedRatio_Set(int a, int mode, double vr, double ar, double dr)
{ AX_OK(a); si_set("sp.ratio.mode", a, 0, mode); si_set("sp.ratio.vel", a, 0, vr); si_set("sp.ratio.acc", a, 0, ar); si_set("sp.ratio.dec", a, 0, dr); return 0; }
EXPORT int cemOverrideSpeedSet(int a) { AX_OK(a); return 0; }
EXPORT int cemHomeConfig_Get(int a, int *mode, int *dir, int *ez, double *esc, double *ofs)
{ AX_OK(a); *mode = si_geti("home.mode", a, 0, 0); *dir = si_geti("home.dir", a, 0, 0); *ez = si_geti("home.ez", a, 0, 0);
  *esc = si_get("home.esc", a, 0, 0); *ofs = si_get("home.ofs", a, 0, 0); return 0; }
EXPORT int cemHomeConfig_Set(int a, int mode, int dir, int ez, double esc, double ofs)
{ AX_OK(a); si_set("home.mode", a, 0, mode); si_set("home.dir", a, 0, dir); si_set("home.ez", a, 0, ez);
  si_set("home.esc", a, 0, esc); si_set("home.ofs", a, 0, ofs); return 0; }
EXPORT int cemHomeSpeedPattern_Get(int a, int *mode, double *vel, double *acc, double *dec, double *rev)
{ AX_OK(a); *mode = si_geti("hsp.mode", a, 0, 0); *vel = si_get("hsp.vel", a, 0, 0); *acc = si_get("hsp.acc", a, 0, 0);
  *dec = si_get("hsp.dec", a, 0, 0); *rev = si_get("hsp.rev", a, 0, 0); return 0; }
EXPORT int cemHomeSpeedPattern_Set(int a, int mode, double vel, double acc, double dec, double rev)
{ AX_OK(a); si_set("hsp.mode", a, 0, mode); si_set("hsp.vel", a, 0, vel); si_set("hsp.acc", a, 0, acc);
  si_set("hsp.dec", a, 0, dec); si_set("hsp.rev", a, 0, rev); return 0; }

/* --- digital I/O: every store is one bit per channel; DI reads the DO of the same channel (loopback) --- */
static int one_get(const char *k, int ch, int *v) { *v = si_geti(k, ch, 0, 0); return 0; }
static int one_put(const char *k, int ch, int v) { si_set(k, ch, 0, v ? 1 : 0); return 0; }
static int multi_get(const char *k, int off, int n, unsigned *v)
{
    unsigned m = 0;
    for (int i = 0; i < n && i < 32; i++) if (si_geti(k, off + i, 0, 0)) m |= 1u << i;
    *v = m; return 0;
}
static int multi_put(const char *k, int off, int n, unsigned m)
{
    for (int i = 0; i < n && i < 32; i++) si_set(k, off + i, 0, (m >> i) & 1u);
    return 0;
}
/* DIO module; counter channel n counts the edges of DIO channel n chosen by cecEdgeOne (0 falling, 1 rising) */
static void cnt_edge(int ch, int v)
{
    if (ch < 0 || ch >= N_CNT || si_geti("dio", ch, 0, 0) == (v != 0)) return;
    if ((v != 0) == si_geti("cecEdgeOne", ch, 0, 0)) si_set("cnt", ch, 0, si_get("cnt", ch, 0, 0) + 1);
}
EXPORT int cedioOne_Get(int ch, int *v) { return one_get("dio", ch, v); }
EXPORT int cedioOne_Put(int ch, int v) { cnt_edge(ch, v); return one_put("dio", ch, v); }
EXPORT int cedioMulti_Get(int off, int n, unsigned *v) { return multi_get("dio", off, n, v); }
EXPORT int cedioMulti_Put(int off, int n, unsigned m) { for (int i = 0; i < n && i < 32; i++) cnt_edge(off + i, m >> i & 1); return multi_put("dio", off, n, m); }
/* motion-module DIO */
EXPORT int cemDiOne_Get(int ch, int *v) { return one_get("mdio", ch, v); }
EXPORT int cemDiMulti_Get(int off, int n, unsigned *v) { return multi_get("mdio", off, n, v); }
EXPORT int cemDoOne_Get(int ch, int *v) { return one_get("mdio", ch, v); }
EXPORT int cemDoOne_Put(int ch, int v) { return one_put("mdio", ch, v); }
EXPORT int cemDoMulti_Get(int off, int n, unsigned *v) { return multi_get("mdio", off, n, v); }
EXPORT int cemDoMulti_Put(int off, int n, unsigned m) { return multi_put("mdio", off, n, m); }
/* CNet master DIO */
EXPORT int cecnetDIOne_Get(int ch, int *v) { return one_get("cnet", ch, v); }
EXPORT int cecnetDIMulti_Get(int off, int n, unsigned *v) { return multi_get("cnet", off, n, v); }
EXPORT int cecnetDOOne_Get(int ch, int *v) { return one_get("cnet", ch, v); }
EXPORT int cecnetDOMulti_Get(int off, int n, unsigned *v) { return multi_get("cnet", off, n, v); }
EXPORT int cecnetMulti_Put(int off, int n, unsigned m) { return multi_put("cnet", off, n, m); }

/* --- analog: AO writes are stored, each AI channel reads the AO channel of the same number --- */
EXPORT int ceaoVolt_Out(int ch, double v) { si_set("ao.volt", ch, 0, v); return 0; }
EXPORT int ceaoCurrent_Out(int ch, double v) { si_set("ao.cur", ch, 0, v); return 0; }
EXPORT int ceaoDigit_Out(int ch, int v) { si_set("ao.digit", ch, 0, v); return 0; }
EXPORT int ceaiVolt_Get(int ch, double *v) { *v = si_get("ao.volt", ch, 0, 0); return 0; }
EXPORT int ceaiCurrent_Get(int ch, double *v) { *v = si_get("ao.cur", ch, 0, 0); return 0; }
EXPORT int ceaiDigit_Get(int ch, int *v) { *v = si_geti("ao.digit", ch, 0, 0); return 0; }
/* CNet master AIO: the channels of the AI08A / AO04V slaves on the ring of the node's CNet master */
static int cnet_channels(unsigned short nodeID, int type)
{
    int sum = 0;
    for (int k = 0; nodeID == NODE_ID && k < N_CNET_MOD; k++) if (cnet_mod[k].nModuleType == type) sum += cnet_mod[k].nChannelCount;
    return sum;
}
EXPORT int cecnetLocalAiNumChannels_Get(unsigned short nodeID, int *n) { *n = cnet_channels(nodeID, 17); return 0; }
EXPORT int cecnetLocalAoNumChannels_Get(unsigned short nodeID, int *n) { *n = cnet_channels(nodeID, 24); return 0; }
EXPORT int cecnetLocalAoVolt_Set(int node, int ch, double v) { si_set("cnao.volt", node, ch, v); return 0; }
EXPORT int cecnetLocalAoCurrent_Set(int node, int ch, double v) { si_set("cnao.cur", node, ch, v); return 0; }
EXPORT int cecnetLocalAoDigit_Set(int node, int ch, int v) { si_set("cnao.digit", node, ch, v); return 0; }
EXPORT int cecnetLocalAiVolt_Get(int node, int ch, double *v) { *v = si_get("cnao.volt", node, ch, 0); return 0; }
EXPORT int cecnetLocalAiCurrent_Get(int node, int ch, double *v) { *v = si_get("cnao.cur", node, ch, 0); return 0; }
EXPORT int cecnetLocalAiDigit_Get(int node, int ch, int *v) { *v = si_geti("cnao.digit", node, ch, 0); return 0; }

/* --- counters: the count (edges of the DIO channel, cnt_edge) is stored, cleared by cecClearOne --- */
EXPORT int cec_Get(int ch, unsigned *v) { *v = (unsigned)si_get("cnt", ch, 0, 0); return 0; }
EXPORT int cecClearOne(int ch) { si_set("cnt", ch, 0, 0); si_set("cnt.ovf", ch, 0, 0); return 0; }
EXPORT int cecOverflowFlagGetOne(int ch, unsigned *v) { *v = (unsigned)si_get("cnt.ovf", ch, 0, 0); return 0; }
EXPORT int cecOverflowFlagClearOne(int ch) { si_set("cnt.ovf", ch, 0, 0); return 0; }

/* --- motion: per-axis command/feedback position, jog state, servo, master/slave --- */
#define NAX 64
static double cmdPos[NAX], fbPos[NAX], jogSpd[NAX];
static int jogging[NAX], svon[NAX], homing[NAX];
static int msSlave[NAX], msInverse[NAX];        /* axis registered as slave of its pair axis (a ^ 1) */

/* list motion being recorded: moves run at once; EndList keeps their result and puts the axes back */
typedef struct { int mask, ready; double snapC[NAX], snapF[NAX], resC[NAX], resF[NAX]; int absol[NAX]; } lmlist;
static lmlist lm[8];
static lmlist *rec;

static void shift(int a, double d, int depth);

/* move axis a: absolute -> command and feedback become target; relative -> both add target */
static void mv(int a, double target, int absolute)
{
    if (!ax(a)) return;
    double to = absolute ? target : cmdPos[a] + target;
    if (si_geti("slim.en", a, 0, 0)) {                       /* software limits stop the axis at the limit */
        double n = si_get("slim.n", a, 0, 0), p = si_get("slim.p", a, 0, 0);
        if (n < p) to = to < n ? n : to > p ? p : to;
    }
    if (rec && (rec->mask >> a & 1) && absolute) rec->absol[a] = 1;
    shift(a, to - cmdPos[a], 0);
    if (absolute) fbPos[a] = cmdPos[a];
}
static void shift(int a, double d, int depth)
{
    cmdPos[a] += d; fbPos[a] += d; jogging[a] = 0; jogSpd[a] = 0;
    for (int s = 0; s < NAX && depth < 4; s++)               /* slaves follow their master */
        if (msSlave[s] && (s ^ 1) == a) shift(s, msInverse[s] ? -d : d, depth + 1);
}
static void stop(int a) { if (ax(a)) { jogging[a] = 0; jogSpd[a] = 0; homing[a] = 0; } }
static void jog(int a, int dir)   /* dir > 0: positive direction, else negative */
{
    if (!ax(a)) return;
    jogging[a] = 1;
    jogSpd[a] = (dir > 0 ? 1 : -1) * si_get("sp.vel", a, 0, 0);
}

EXPORT int cemGnServoOn_Set(int a, int on) { AX_OK(a); svon[a] = on != 0; return 0; }
EXPORT int cemGnAlarmReset(int a, int reset) { AX_OK(a); si_set("alm", a, 0, 0); return 0; }

/* single axis */
EXPORT int cemSxMove(int a, double d, int blk) { AX_OK(a); mv(a, d, 0); return 0; }
EXPORT int cemSxMoveStart(int a, double d) { AX_OK(a); mv(a, d, 0); return 0; }
EXPORT int cemSxMoveTo(int a, double p, int blk) { AX_OK(a); mv(a, p, 1); return 0; }
EXPORT int cemSxMoveToStart(int a, double p) { AX_OK(a); mv(a, p, 1); return 0; }
EXPORT int cemSxVMoveStart(int a, int dir) { AX_OK(a); jog(a, dir); return 0; }
EXPORT int cemSxStop(int a, int wait, int blk) { AX_OK(a); stop(a); return 0; }
EXPORT int cemSxStopEmg(int a) { AX_OK(a); stop(a); return 0; }
EXPORT int cemSxIsDone(int a, int *done) { AX_OK(a); *done = !jogging[a] && !homing[a]; return 0; }

/* multi axis */
static int mx_ok(int n, const int *axes) { for (int i = 0; i < n; i++) if (!ax(axes[i])) return 0; return 1; }
EXPORT int cemMxMove(int n, const int *axes, const double *d, int blk) { if (!mx_ok(n, axes)) return -1; for (int i = 0; i < n; i++) mv(axes[i], d[i], 0); return 0; }
EXPORT int cemMxMoveStart(int n, const int *axes, const double *d) { return cemMxMove(n, axes, d, 0); }
EXPORT int cemMxMoveTo(int n, const int *axes, const double *p, int blk) { if (!mx_ok(n, axes)) return -1; for (int i = 0; i < n; i++) mv(axes[i], p[i], 1); return 0; }
EXPORT int cemMxMoveToStart(int n, const int *axes, const double *p) { return cemMxMoveTo(n, axes, p, 0); }
EXPORT int cemMxVMoveStart(int n, const int *axes, const int *dir) { if (!mx_ok(n, axes)) return -1; for (int i = 0; i < n; i++) jog(axes[i], dir[i]); return 0; }
EXPORT int cemMxStop(int n, const int *axes, int wait, int blk) { if (!mx_ok(n, axes)) return -1; for (int i = 0; i < n; i++) stop(axes[i]); return 0; }
EXPORT int cemMxStopEmg(int n, const int *axes) { if (!mx_ok(n, axes)) return -1; for (int i = 0; i < n; i++) stop(axes[i]); return 0; }
EXPORT int cemMxIsDone(int n, const int *axes, int *done)
{
    int d = 1;
    if (!mx_ok(n, axes)) return -1;
    for (int i = 0; i < n; i++) if (jogging[axes[i]] || homing[axes[i]]) d = 0;
    *done = d; return 0;
}

/* interpolation: the map's axes are the set bits of its mask, the first two are X and Y of arcs */
static int ixMask[8];
static int ixAxes(int m, int *list)
{
    int n = 0;
    if (m < 0 || m >= 8) return 0;
    for (int a = 0; a < NAX && a < 32; a++) if (ixMask[m] >> a & 1) list[n++] = a;
    return n;
}
/* a map in use answers -81000 until it is unmapped */
EXPORT int cemIxMapAxes(int m, int nodeID, int mask, int reserved) { if ((unsigned)mask >> N_AXES) return -1; if (m >= 0 && m < 8) { if (ixMask[m]) return -81000; ixMask[m] = mask; } return 0; }
EXPORT int cemIxUnMap(int m) { if (m >= 0 && m < 8) ixMask[m] = 0; return 0; }
static int ixLine(int m, const double *v, int absolute)
{
    int l[32], n = ixAxes(m, l);
    for (int i = 0; i < n; i++) mv(l[i], v[i], absolute);
    return 0;
}
EXPORT int cemIxLine(int m, const double *d, int blk) { return ixLine(m, d, 0); }
EXPORT int cemIxLineStart(int m, const double *d) { return ixLine(m, d, 0); }
EXPORT int cemIxLineTo(int m, const double *p, int blk) { return ixLine(m, p, 1); }
EXPORT int cemIxLineToStart(int m, const double *p) { return ixLine(m, p, 1); }
/* arc end point -> X and Y of the map move there */
static int ixEnd(int m, double x, double y)
{
    int l[32], n = ixAxes(m, l);
    if (n >= 1) mv(l[0], x, 1);
    if (n >= 2) mv(l[1], y, 1);
    return 0;
}
static void ixXY(int m, double *x, double *y)
{
    int l[32], n = ixAxes(m, l);
    *x = n >= 1 ? cmdPos[l[0]] : 0; *y = n >= 2 ? cmdPos[l[1]] : 0;
}
/* sine and cosine of an angle in degrees, without libm */
static void sincosd(double deg, double *sn, double *cs)
{
    const double PI = 3.14159265358979323846;
    while (deg > 180) deg -= 360;
    while (deg < -180) deg += 360;
    double x = deg * PI / 180, t = x, s = 0, c = 0, tc = 1;
    for (int k = 1; k < 40; k += 2) { s += t; t *= -x * x / ((k + 1) * (k + 2)); }
    for (int k = 0; k < 40; k += 2) { c += tc; tc *= -x * x / ((k + 1) * (k + 2)); }
    *sn = s; *cs = c;
}
/* centre + angle (degrees, positive = counter-clockwise) */
static int arcA(int m, double cx, double cy, double ang, int absolute)
{
    double x, y; ixXY(m, &x, &y);
    if (!absolute) { cx += x; cy += y; }
    double sn, cs, dx = x - cx, dy = y - cy;
    sincosd(ang, &sn, &cs);
    return ixEnd(m, cx + dx * cs - dy * sn, cy + dx * sn + dy * cs);
}
EXPORT int cemIxArcA(int m, double cx, double cy, double ang, int blk) { return arcA(m, cx, cy, ang, 0); }
EXPORT int cemIxArcAStart(int m, double cx, double cy, double ang) { return arcA(m, cx, cy, ang, 0); }
EXPORT int cemIxArcATo(int m, double cx, double cy, double ang, int blk) { return arcA(m, cx, cy, ang, 1); }
EXPORT int cemIxArcAToStart(int m, double cx, double cy, double ang) { return arcA(m, cx, cy, ang, 1); }
/* centre + end point: the arc ends at the end point whatever its direction */
static int arcP(int m, double ex, double ey, int absolute)
{
    double x, y; ixXY(m, &x, &y);
    return absolute ? ixEnd(m, ex, ey) : ixEnd(m, x + ex, y + ey);
}
EXPORT int cemIxArcP(int m, double cx, double cy, double ex, double ey, int dir, int blk) { return arcP(m, ex, ey, 0); }
EXPORT int cemIxArcPStart(int m, double cx, double cy, double ex, double ey, int dir) { return arcP(m, ex, ey, 0); }
EXPORT int cemIxArcPTo(int m, double cx, double cy, double ex, double ey, int dir, int blk) { return arcP(m, ex, ey, 1); }
EXPORT int cemIxArcPToStart(int m, double cx, double cy, double ex, double ey, int dir) { return arcP(m, ex, ey, 1); }
/* three points (current, P2, P3): ends at P3 */
EXPORT int cemIxArc3P(int m, double p2x, double p2y, double p3x, double p3y, double ang, int blk) { return arcP(m, p3x, p3y, 0); }
EXPORT int cemIxArc3PStart(int m, double p2x, double p2y, double p3x, double p3y, double ang) { return arcP(m, p3x, p3y, 0); }
EXPORT int cemIxArc3PTo(int m, double p2x, double p2y, double p3x, double p3y, double ang, int blk) { return arcP(m, p3x, p3y, 1); }
EXPORT int cemIxArc3PToStart(int m, double p2x, double p2y, double p3x, double p3y, double ang) { return arcP(m, p3x, p3y, 1); }
EXPORT int cemIxIsDone(int m, int *done)
{
    int l[32], n = ixAxes(m, l), d = 1;
    for (int i = 0; i < n; i++) if (jogging[l[i]] || homing[l[i]]) d = 0;
    *done = d; return 0;
}
EXPORT int cemIxStop(int m) { int l[32], n = ixAxes(m, l); for (int i = 0; i < n; i++) stop(l[i]); return 0; }
EXPORT int cemIxStopEmg(int m) { return cemIxStop(m); }
EXPORT int cemIxSpeedPattern_Set(int map, int vec, int mode, double v, double a, double d) { ixsp_set(0, map, vec, mode, v, a, d, 0, 0); return 0; }
EXPORT int cemIxSpeedPattern_Get(int map, int *vec, int *mode, double *v, double *a, double *d) { ixsp_get(0, map, vec, mode, v, a, d, 0, 0); return 0; }

/* list motion */
EXPORT int cemLmBeginList(int lmIndex, int listIndex, int mask)
{
    if (lmIndex < 0 || lmIndex >= 8) return 0;
    if ((unsigned)mask >> N_AXES) return -1;
    lmlist *L = &lm[lmIndex];
    memset(L, 0, sizeof *L);
    L->mask = mask;
    for (int a = 0; a < 32; a++) { L->snapC[a] = cmdPos[a]; L->snapF[a] = fbPos[a]; }
    rec = L;
    return 0;
}
EXPORT int cemLmEndList(int lmIndex)
{
    if (lmIndex < 0 || lmIndex >= 8 || rec != &lm[lmIndex]) return 0;   /* not recording: nothing moves */
    lmlist *L = &lm[lmIndex];
    for (int a = 0; a < 32; a++) if (L->mask >> a & 1) {
        L->resC[a] = cmdPos[a]; L->resF[a] = fbPos[a];
        cmdPos[a] = L->snapC[a]; fbPos[a] = L->snapF[a];
    }
    L->ready = 1;
    rec = 0;
    return 0;
}
EXPORT int cemLmStart(int lmIndex)
{
    if (lmIndex < 0 || lmIndex >= 8 || !lm[lmIndex].ready) return 0;
    lmlist *L = &lm[lmIndex];
    for (int a = 0; a < 32; a++) if (L->mask >> a & 1) {
        if (L->absol[a]) { cmdPos[a] = L->resC[a]; fbPos[a] = L->resF[a]; }
        else { cmdPos[a] += L->resC[a] - L->snapC[a]; fbPos[a] += L->resF[a] - L->snapF[a]; }
    }
    return 0;
}

/* home return: finishes at once at the origin */
static int home(int a)
{
    AX_OK(a);
    stop(a);
    cmdPos[a] = 0; fbPos[a] = 0;
    si_set("cemHomeSuccess", a, 0, 1);
    return 0;
}
EXPORT int cemHomeMove(int a, int blk) { return home(a); }
EXPORT int cemHomeMoveStart(int a) { return home(a); }
EXPORT int cemHomeIsBusy(int a, int *busy) { AX_OK(a); *busy = homing[a]; return 0; }

/* master/slave: an axis registers as slave of its pair axis and then follows it */
EXPORT int cemMsRegisterSlave(int a, double maxSpeed, int inverse) { AX_OK(a); msSlave[a] = 1; msInverse[a] = inverse != 0; return 0; }
EXPORT int cemMsUnregisterSlave(int a) { AX_OK(a); msSlave[a] = 0; return 0; }
EXPORT int cemMsCheckSlaveState(int a, int *state) { AX_OK(a); *state = msSlave[a]; return 0; }
EXPORT int cemMsMasterAxis_Get(int a, int *master) { AX_OK(a); *master = msSlave[a] ? (a ^ 1) : -1; return 0; }

/* status. target: 0 = command, 1 = feedback, 2 = deviation (command - feedback) */
static int iround(double x) { return (int)(x < 0 ? x - 0.5 : x + 0.5); }
static double unitDist(int a) { double u = si_get("cemCfgUnitDist", a, 0, 1); return u != 0 ? u : 1; }
static double posOf(int a, int t) { return t == 0 ? cmdPos[a] : t == 1 ? fbPos[a] : cmdPos[a] - fbPos[a]; }
EXPORT int cemStPosition_Get(int a, int t, double *v) { AX_OK(a); *v = posOf(a, t); return 0; }
EXPORT int cemStPosition_Set(int a, int t, double v)
{
    AX_OK(a);
    if (t == 0) cmdPos[a] = v; else if (t == 1) fbPos[a] = v;
    return 0;
}
EXPORT int cemStCount_Get(int a, int t, int *v) { AX_OK(a); *v = iround(posOf(a, t) / unitDist(a)); return 0; }
EXPORT int cemStCount_Set(int a, int t, int v) { return cemStPosition_Set(a, t, v * unitDist(a)); }
EXPORT int cemStSpeed_Get(int a, int t, double *v) { AX_OK(a); *v = jogSpd[a]; return 0; }
EXPORT int cemStReadMotionState(int a, int *st) { AX_OK(a); *st = jogging[a] || homing[a] ? 1 : 0; return 0; }
/* bits as SafeNativeMethods.MioState: 0 ALM, 1 PEL, 2 NEL, 3 ORG, 7 INP, 10 RDY, 16 SVON (ZalmeRex.GetServoOn reads bit 16) */
EXPORT int cemStReadMioStatuses(int a, int *st)
{
    AX_OK(a);
    int s = 0;
    if (si_geti("alm", a, 0, 0)) s |= 1 << 0;
    if (si_geti("slim.en", a, 0, 0)) {
        double n = si_get("slim.n", a, 0, 0), p = si_get("slim.p", a, 0, 0);
        if (n < p && cmdPos[a] >= p) s |= 1 << 1;
        if (n < p && cmdPos[a] <= n) s |= 1 << 2;
    }
    if (fbPos[a] == 0) s |= 1 << 3;
    if (!jogging[a] && !homing[a]) s |= 1 << 7;
    if (svon[a]) s |= 1 << 16;
    s |= 1 << 10;
    *st = s; return 0;
}
