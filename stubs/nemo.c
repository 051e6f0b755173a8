/* Stand-in for the WELREDEX NEMO board SDKs: WelredexRTEX.dll, WelredexMLink2.dll, WelredexMLink3.dll and
 * WelredexSSCNET3.dll share one API shape, so this one source is built four times (-DNEMO_RTEX, -DNEMO_MLINK2,
 * -DNEMO_MLINK3, -DNEMO_SSCNET3; see build.sh). Each build exports the functions its C# declarations name
 * (ElvaVia.<Family>.SafeNativeMethods), a few more do no harm.
 *
 * The board: one device (ID 0 = its index) with four master axes on nodes 0..3. RTEX, MLink2 and MLink3 also
 * have node 4, a slave node of type Item.NodeMaster.SAME_WELREDEX with a DIO (16 DI + 16 DO), an AI (8), an
 * AO (4) and an AXIS (2 axes, the Pm* functions) module; SSCNET3 has no slave nodes. Motion moves the command and
 * feedback positions of the addressed axes and finishes at once (a velocity move runs until stopped), Set/Get
 * pairs store per axis or channel, DI reads the DO of the same channel and AI reads the AO of the same channel. */
#include "standin.h"

#if !defined(NEMO_RTEX) && !defined(NEMO_MLINK2) && !defined(NEMO_MLINK3) && !defined(NEMO_SSCNET3)
#error "build with -DNEMO_RTEX, -DNEMO_MLINK2, -DNEMO_MLINK3 or -DNEMO_SSCNET3"
#endif
#ifndef NEMO_SSCNET3
#define HAS_SLAVE 1
#endif

#define NUM_AXES       4        /* master axes, nodes 0..3 */
#define SLAVE_NODE     4        /* the slave I/O node */
#define SAME_WELREDEX  0x5A5A   /* Item.NodeMaster.SAME_WELREDEX */
#define HARDWARE_ERROR 0xFFFF   /* Item.NodeMaster.HARDWARE_ERROR */
enum { MOD_AXIS, MOD_DI, MOD_DO, MOD_DIO, MOD_AI, MOD_AO };   /* Item.SlaveModuleTypeEx */
enum { ST_INP = 4, ST_SVON = 5, ST_RDY = 6, ST_HOME = 7, ST_EMG = 8 };   /* NEMO_Def.SafeNativeMethods.IoST_S */

typedef struct { unsigned short nSlaveType, nNumModule, ModuleType[16]; } SlaveInfo;   /* NEMO_Def SlaveInfo */

/* axis keys in the store: master axis n -> n, slave axis (node, n) -> 1000 + node * 100 + n; a master axis the board
 * lacks -> NO_AXIS, which the helpers below answer with the SDK's error code */
#define NO_AXIS    (-1000)
#define MA(ax)     ((ax) >= 0 && (ax) < NUM_AXES ? (ax) : NO_AXIS)
#define AX_OK(ax)  if (MA(ax) == NO_AXIS) return -1
#define SA(nd, ax) (1000 + (nd) * 100 + (ax))
#define MASTER     (-1)     /* "node" of the master axes for interpolation maps */

/* ---- small helpers ---------------------------------------------------------------------------------------- */
static int put(const char *k, int a, int b, double v) { if (a == NO_AXIS) return -1; si_set(k, a, b, v); return 0; }
static int geti(const char *k, int a, int b, int *p) { if (a == NO_AXIS) return -1; if (p) *p = si_geti(k, a, b, 0); return 0; }
static int getd(const char *k, int a, int b, double *p) { if (a == NO_AXIS) return -1; if (p) *p = si_get(k, a, b, 0); return 0; }
static int iround(double x) { return (int)(x >= 0 ? x + 0.5 : x - 0.5); }
static double udist(int a) { double u = si_get("ud", a, 0, 1.0); return u == 0 ? 1.0 : u; }

/* sine/cosine of an angle in degrees, without libm */
static double dsin(double deg)
{
    while (deg > 180) deg -= 360;
    while (deg < -180) deg += 360;
    if (deg > 90) deg = 180 - deg;
    if (deg < -90) deg = -180 - deg;
    double x = deg * 3.14159265358979323846 / 180, t = x, s = x;
    for (int n = 1; n < 12; n++) { t *= -x * x / ((2 * n) * (2 * n + 1)); s += t; }
    return s;
}
static double dcos(double deg) { return dsin(deg + 90); }

/* speed pattern: mode, work speed, accel, decel at b0..b0+3 */
static int sp_put(const char *k, int a, int b0, int mode, double w, double ac, double dc)
{ if (a == NO_AXIS) return -1; si_set(k, a, b0, mode); si_set(k, a, b0 + 1, w); si_set(k, a, b0 + 2, ac); si_set(k, a, b0 + 3, dc); return 0; }
static int sp_get(const char *k, int a, int b0, int *mode, double *w, double *ac, double *dc)
{ geti(k, a, b0, mode); getd(k, a, b0 + 1, w); getd(k, a, b0 + 2, ac); return getd(k, a, b0 + 3, dc); }

/* ---- axis state: positions, velocity moves, list motion ---------------------------------------------------- */
#define LM_MAX 8
static int lm_run[LM_MAX], lm_sus[LM_MAX], lm_cnt[LM_MAX], lm_next[LM_MAX];
static int lm_ok(int i) { return i >= 0 && i < LM_MAX; }

static void lm_note(void) { for (int i = 0; i < LM_MAX; i++) if (lm_run[i] && !lm_sus[i]) lm_cnt[i]++; }
static void mv_to(int a, double p) { si_set("cmd", a, 0, p); si_set("fb", a, 0, p); si_set("vm", a, 0, 0); }
static void mv_by(int a, double d)
{ si_set("cmd", a, 0, si_get("cmd", a, 0, 0) + d); si_set("fb", a, 0, si_get("fb", a, 0, 0) + d); si_set("vm", a, 0, 0); }
static int sx_by(int a, double d) { if (a == NO_AXIS) return -1; mv_by(a, d); lm_note(); return 0; }
static int sx_to(int a, double p) { if (a == NO_AXIS) return -1; mv_to(a, p); lm_note(); return 0; }
static int vmove(int a, int dir) { if (a == NO_AXIS) return -1; si_set("vm", a, 0, dir ? 1 : -1); return 0; }
static int stop(int a) { if (a == NO_AXIS) return -1; si_set("vm", a, 0, 0); return 0; }
static int done(int a) { return si_geti("vm", a, 0, 0) == 0; }
static int is_done(int a, int *p) { if (a == NO_AXIS) return -1; if (p) *p = done(a); return 0; }
static int home(int a) { if (a == NO_AXIS) return -1; mv_to(a, 0); si_set("home", a, 0, 1); return 0; }

/* nSource: 0 = command, 1 = feedback, others are stored as given */
static const char *pos_key(int src) { return src == 0 ? "cmd" : src == 1 ? "fb" : "pos"; }
static int pos_set(int a, int src, double p) { if (a == NO_AXIS) return -1; si_set(pos_key(src), a, src > 1 ? src : 0, p); return 0; }
static double pos_get(int a, int src) { return si_get(pos_key(src), a, src > 1 ? src : 0, 0); }
static double speed(int a)
{ return si_geti("vm", a, 0, 0) * si_get("sp", a, 1, si_get("spT", a, 1, 0)); }
static int mio(int a)
{
    return (done(a) << ST_INP) | (si_geti("svon", a, 0, 0) ? 1 << ST_SVON : 0) | (1 << ST_RDY)
         | (si_geti("home", a, 0, 0) ? 1 << ST_HOME : 0) | (si_geti("emg", 0, 0, 0) ? 1 << ST_EMG : 0);
}
static int st_set_pos(int a, int src, double p) { return pos_set(a, src, p); }
static int st_get_pos(int a, int src, double *p) { if (a == NO_AXIS) return -1; if (p) *p = pos_get(a, src); return 0; }
static int st_set_cnt(int a, int src, int c) { return pos_set(a, src, c * udist(a)); }
static int st_get_cnt(int a, int src, int *p) { if (a == NO_AXIS) return -1; if (p) *p = iround(pos_get(a, src) / udist(a)); return 0; }
static int st_get_spd(int a, int src, double *p) { if (a == NO_AXIS) return -1; if (p) *p = speed(a); return 0; }

/* ---- interpolation maps: axes of map (node, map) from the mask, X/Y are the first two ----------------------- */
static int ix_axes(int node, int map, int *keys)
{
    int mask = si_geti("ixmap", node, map, 0), n = 0;
    for (int i = 0; i < 32 && n < 32; i++)
        if (mask >> i & 1) keys[n++] = node == MASTER ? MA(i) : SA(node, i);
    return n;
}
static int ix_line(int node, int map, const double *v, int rel)
{
    int k[32], n = ix_axes(node, map, k);
    for (int i = 0; v && i < n; i++) { if (rel) mv_by(k[i], v[i]); else mv_to(k[i], v[i]); }
    lm_note();
    return 0;
}
/* ends an arc at (ex, ey) on the first two mapped axes */
static int ix_end(int node, int map, double ex, double ey)
{
    int k[32], n = ix_axes(node, map, k);
    if (n >= 1) mv_to(k[0], ex);
    if (n >= 2) mv_to(k[1], ey);
    lm_note();
    return 0;
}
static void ix_start(int node, int map, double *x, double *y)
{
    int k[32], n = ix_axes(node, map, k);
    *x = n >= 1 ? si_get("cmd", k[0], 0, 0) : 0;
    *y = n >= 2 ? si_get("cmd", k[1], 0, 0) : 0;
}
/* arc around a center by an angle (degrees, positive = counter-clockwise) */
static int ix_arc_a(int node, int map, double cx, double cy, double ang, int rel)
{
    double x, y;
    ix_start(node, map, &x, &y);
    if (rel) { cx += x; cy += y; }
    double dx = x - cx, dy = y - cy, c = dcos(ang), s = dsin(ang);
    return ix_end(node, map, cx + dx * c - dy * s, cy + dx * s + dy * c);
}
/* arc to an end point */
static int ix_arc_p(int node, int map, double ex, double ey, int rel)
{
    double x, y;
    ix_start(node, map, &x, &y);
    return rel ? ix_end(node, map, x + ex, y + ey) : ix_end(node, map, ex, ey);
}
/* arc through the current point, P2 and P3: ends at P3, or turns by ang (if not 0 or -1, "not used") around the
 * circle's center in the direction P1 -> P2 -> P3 */
static int ix_arc_3p(int node, int map, double p2x, double p2y, double p3x, double p3y, double ang, int rel)
{
    double x, y;
    ix_start(node, map, &x, &y);
    if (rel) { p2x += x; p2y += y; p3x += x; p3y += y; }
    double d = 2 * (x * (p2y - p3y) + p2x * (p3y - y) + p3x * (y - p2y));
    if (ang == 0 || ang == -1 || d == 0) return ix_end(node, map, p3x, p3y);
    double s1 = x * x + y * y, s2 = p2x * p2x + p2y * p2y, s3 = p3x * p3x + p3y * p3y;
    double cx = (s1 * (p2y - p3y) + s2 * (p3y - y) + s3 * (y - p2y)) / d;
    double cy = (s1 * (p3x - p2x) + s2 * (x - p3x) + s3 * (p2x - x)) / d;
    double cross = (p2x - x) * (p3y - p2y) - (p2y - y) * (p3x - p2x);
    return ix_arc_a(node, map, cx, cy, cross >= 0 ? ang : -ang, 0);
}
static int ix_stop(int node, int map)
{ int k[32], n = ix_axes(node, map, k); for (int i = 0; i < n; i++) stop(k[i]); return 0; }
static int ix_done(int node, int map, int *p)
{ int k[32], n = ix_axes(node, map, k), r = 1; for (int i = 0; i < n; i++) r &= done(k[i]); if (p) *p = r; return 0; }

/* ==== 장치 로드 / 일반 (Device load, general) ================================================================== */
EXPORT int GnLoadDevice(int *nNumDevs, int *nDevIdList, int *nNumMotors)
{
    if (nNumDevs) *nNumDevs = 1;
    if (nDevIdList) nDevIdList[0] = 0;
    if (nNumMotors) *nNumMotors = NUM_AXES;
    return 0;
}
EXPORT int GnUnloadDevice(void) { return 0; }
EXPORT int GnResetDevice(int nDevId, int nResetMask) { return 0; }
EXPORT int GnResetComm(int nDevId) { return 0; }
EXPORT int GnGetAxisMap(int nDevId, int *nAxisMapMask)
{
#ifdef HAS_SLAVE
    if (nAxisMapMask) *nAxisMapMask = ((1 << NUM_AXES) - 1) | (1 << SLAVE_NODE);
#else
    if (nAxisMapMask) *nAxisMapMask = (1 << NUM_AXES) - 1;
#endif
    return 0;
}
#ifdef HAS_SLAVE
EXPORT int GnGetNodeInfo(int nDevId, int nNodeId, SlaveInfo *p)
{
    if (!p) return -1;
    memset(p, 0, sizeof *p);
    if (nNodeId >= 0 && nNodeId < NUM_AXES) return 0;   /* master axis node: type 0 */
    if (nNodeId != SLAVE_NODE) { p->nSlaveType = HARDWARE_ERROR; return -1; }
    p->nSlaveType = SAME_WELREDEX;
    p->nNumModule = 4;
    p->ModuleType[0] = MOD_DIO;
    p->ModuleType[1] = MOD_AI;
    p->ModuleType[2] = MOD_AO;
    p->ModuleType[3] = MOD_AXIS;
    return 0;
}
#endif
EXPORT int GnGetCommStates(int nDevId, int nAxis, int nStateId, int *nState) { AX_OK(nAxis); if (nState) *nState = 0; return 0; }
EXPORT int GnSetServoOn(int nDevId, int nAxis, int bEnable) { return put("svon", MA(nAxis), 0, bEnable != 0); }
EXPORT int GnGetServoOn(int nDevId, int nAxis, int *bEnable) { return geti("svon", MA(nAxis), 0, bEnable); }
EXPORT int GnSetAlarmRes(int nDevId, int nAxis) { AX_OK(nAxis); return 0; }
EXPORT int GnSetEmergencyAll(int bDecelStop, int bState)
{
    if (bState) for (int i = 0; i < NUM_AXES; i++) stop(MA(i));
    put("emg", 0, 1, bDecelStop);
    return put("emg", 0, 0, bState != 0);
}
EXPORT int GnGetEmergencyAll(int *bDecelStop, int *bState) { geti("emg", 0, 1, bDecelStop); return geti("emg", 0, 0, bState); }
EXPORT int GnSetABSMode(int nDevId, int nAxis, int nMode) { return put("abs", MA(nAxis), 0, nMode); }
EXPORT int GnGetABSMode(int nDevId, int nAxis, int *nMode) { return geti("abs", MA(nAxis), 0, nMode); }
EXPORT int GnSetABSHome(int nDevId, int nAxis) { AX_OK(nAxis); mv_to(MA(nAxis), 0); return 0; }
EXPORT int GnSetControlMode(int nDevId, int nAxis, int nMode) { return put("ctrl", MA(nAxis), 0, nMode); }
EXPORT int GnGetControlMode(int nDevId, int nAxis, int *nMode) { return geti("ctrl", MA(nAxis), 0, nMode); }
EXPORT int GnSetPositionTorqueMode(int nDevId, int nAxis, int nMode) { return put("ptmode", MA(nAxis), 0, nMode); }
EXPORT int GnGetPositionTorqueMode(int nDevId, int nAxis, int *nMode) { return geti("ptmode", MA(nAxis), 0, nMode); }
EXPORT int GnSetParam(int nDevId, int nAxis, int nParamId, int nParamData, int nParamId2, int nParamData2)
{ put("param", MA(nAxis), nParamId, nParamData); return put("param", MA(nAxis), nParamId2, nParamData2); }
EXPORT int GnGetParam(int nDevId, int nAxis, int nParamId, int *nParamData, int nParamId2, int *nParamData2)
{ geti("param", MA(nAxis), nParamId, nParamData); return geti("param", MA(nAxis), nParamId2, nParamData2); }
EXPORT int GnSetLogLevel(int nLogLevel) { return 0; }
EXPORT int GnSetLogMode(int nLogMode) { return 0; }

/* ==== 펌웨어 (Firmware) ========================================================================================= */
EXPORT int AdvFwGetVersion(int nDevId, int *nVerMs, int *nVerLs)   /* 1.0.0.0 */
{ if (nVerMs) *nVerMs = 1; if (nVerLs) *nVerLs = 0; return 0; }
EXPORT int AdvFwGetSystemState(int nDevId, int *nState) { return geti("fwupd", 0, 0, nState); }
EXPORT int AdvFwSystemReset(int nDevId, int bReset) { return bReset ? put("fwupd", 0, 0, 0) : 0; }
EXPORT int AdvFwUpdateMode(int nDevId, int bEnable) { return put("fwupd", 0, 0, bEnable != 0); }
EXPORT int AdvFwSetBootFlag(int nDevId, int nFlag) { return put("boot", 0, 0, nFlag); }
EXPORT int AdvFwGetBootFlag(int nDevId, int *nFlag) { return geti("boot", 0, 0, nFlag); }
EXPORT int AdvFwSetFwuBit(int nDevId, int bAnswer, int nValue) { return put("fwu", 0, bAnswer, nValue); }
EXPORT int AdvFwGetFwuBit(int nDevId, int bAnswer, int *nValue) { return geti("fwu", 0, bAnswer, nValue); }
EXPORT int AdvFwDnFrame(int nDevId, int nFrameType, unsigned *frameData, int nFrameSize) { return 0; }
EXPORT int AdvFwDnFrameVerify(int nDevId, int nFrameType, unsigned *frameData, int nFrameSize) { return 0; }

/* ==== 축 환경 설정 (Axis configuration) ========================================================================= */
EXPORT int CfgSetMioProperty(int nDevId, int nAxis, int nPropId, int nValue) { return put("mio", MA(nAxis), nPropId, nValue); }
EXPORT int CfgGetMioProperty(int nDevId, int nAxis, int nPropId, int *nValue) { return geti("mio", MA(nAxis), nPropId, nValue); }
EXPORT int CfgSetSoftLimit(int nDevId, int nAxis, int bEnable, double fLimitN, double fLimitP)
{ put("slim", MA(nAxis), 0, bEnable); put("slim", MA(nAxis), 1, fLimitN); return put("slim", MA(nAxis), 2, fLimitP); }
EXPORT int CfgGetSoftLimit(int nDevId, int nAxis, int *bEnable, double *fLimitN, double *fLimitP)
{ geti("slim", MA(nAxis), 0, bEnable); getd("slim", MA(nAxis), 1, fLimitN); return getd("slim", MA(nAxis), 2, fLimitP); }
EXPORT int CfgSetRingCntr(int nDevId, int nAxis, int bEnable, int nMin, int nMax)
{ put("ring", MA(nAxis), 0, bEnable); put("ring", MA(nAxis), 1, nMin); return put("ring", MA(nAxis), 2, nMax); }
EXPORT int CfgGetRingCntr(int nDevId, int nAxis, int *bEnable, int *nMin, int *nMax)
{ geti("ring", MA(nAxis), 0, bEnable); geti("ring", MA(nAxis), 1, nMin); return geti("ring", MA(nAxis), 2, nMax); }
EXPORT int CfgSetUnitDist(int nDevId, int nAxis, double fUnitDist) { return put("ud", MA(nAxis), 0, fUnitDist); }
EXPORT int CfgGetUnitDist(int nDevId, int nAxis, double *fUnitDist) { AX_OK(nAxis); if (fUnitDist) *fUnitDist = udist(MA(nAxis)); return 0; }
EXPORT int CfgSetUnitSpeed(int nDevId, int nAxis, double fUnitSpeed) { return put("us", MA(nAxis), 0, fUnitSpeed); }
EXPORT int CfgGetUnitSpeed(int nDevId, int nAxis, double *fUnitSpeed) { return getd("us", MA(nAxis), 0, fUnitSpeed); }
EXPORT int CfgSetSpeedPattern(int nDevId, int nAxis, int nSpeedMode, double fWorkSpeed, double fAccel, double fDecel,
                              double fIniSpeed, double fEndSpeed)
{ put("sp", MA(nAxis), 4, fIniSpeed); put("sp", MA(nAxis), 5, fEndSpeed); return sp_put("sp", MA(nAxis), 0, nSpeedMode, fWorkSpeed, fAccel, fDecel); }
EXPORT int CfgGetSpeedPattern(int nDevId, int nAxis, int *nSpeedMode, double *fWorkSpeed, double *fAccel, double *fDecel,
                              double *fIniSpeed, double *fEndSpeed)
{ getd("sp", MA(nAxis), 4, fIniSpeed); getd("sp", MA(nAxis), 5, fEndSpeed); return sp_get("sp", MA(nAxis), 0, nSpeedMode, fWorkSpeed, fAccel, fDecel); }
EXPORT int CfgSetSpeedPattern_T(int nDevId, int nAxis, int nSpeedMode, double fWorkSpeed, double fAccelTime, double fDecelTime,
                                double fIniSpeed, double fEndSpeed)
{ put("spT", MA(nAxis), 4, fIniSpeed); put("spT", MA(nAxis), 5, fEndSpeed); return sp_put("spT", MA(nAxis), 0, nSpeedMode, fWorkSpeed, fAccelTime, fDecelTime); }
EXPORT int CfgGetSpeedPattern_T(int nDevId, int nAxis, int *nSpeedMode, double *fWorkSpeed, double *fAccelTime, double *fDecelTime,
                                double *fIniSpeed, double *fEndSpeed)
{ getd("spT", MA(nAxis), 4, fIniSpeed); getd("spT", MA(nAxis), 5, fEndSpeed); return sp_get("spT", MA(nAxis), 0, nSpeedMode, fWorkSpeed, fAccelTime, fDecelTime); }

/* ==== 원점 복귀 (Homing): finishes at once at position 0 ========================================================= */
EXPORT int HomeSetConfig(int nDevId, int nAxis, int nConfigId, int nValue) { return put("hcfg", MA(nAxis), nConfigId, nValue); }
EXPORT int HomeGetConfig(int nDevId, int nAxis, int nConfigId, int *nValue) { return geti("hcfg", MA(nAxis), nConfigId, nValue); }
EXPORT int HomeSetOffset(int nDevId, int nAxis, double fOffset) { return put("hofs", MA(nAxis), 0, fOffset); }
EXPORT int HomeGetOffset(int nDevId, int nAxis, double *fOffset) { return getd("hofs", MA(nAxis), 0, fOffset); }
EXPORT int HomeSetSpeedPattern(int nDevId, int nAxis, int nStep, int nSpeedMode, double fVel, double fAccel, double fDecel)
{ return sp_put("hsp", MA(nAxis), nStep * 4, nSpeedMode, fVel, fAccel, fDecel); }
EXPORT int HomeGetSpeedPattern(int nDevId, int nAxis, int nStep, int *nSpeedMode, double *fVel, double *fAccel, double *fDecel)
{ return sp_get("hsp", MA(nAxis), nStep * 4, nSpeedMode, fVel, fAccel, fDecel); }
EXPORT int HomeMove(int nDevId, int nAxis, int bWaitCompt) { return home(MA(nAxis)); }
EXPORT int HomeMoveStart(int nDevId, int nAxis) { return home(MA(nAxis)); }
EXPORT int HomeIsBusy(int nDevId, int nAxis, int *bBusy) { AX_OK(nAxis); if (bBusy) *bBusy = 0; return 0; }
EXPORT int HomeSetSuccess(int nDevId, int nAxis, int bSuccess) { return put("home", MA(nAxis), 0, bSuccess); }
EXPORT int HomeGetSuccess(int nDevId, int nAxis, int *bSuccess) { return geti("home", MA(nAxis), 0, bSuccess); }

/* ==== 단축 이송 (Single-axis motion) ============================================================================ */
EXPORT int SxMove(int nDevId, int nAxis, double fDistance, int bWaitCompt) { return sx_by(MA(nAxis), fDistance); }
EXPORT int SxMoveStart(int nDevId, int nAxis, double fDistance) { return sx_by(MA(nAxis), fDistance); }
EXPORT int SxMoveTo(int nDevId, int nAxis, double fPosition, int bWaitCompt) { return sx_to(MA(nAxis), fPosition); }
EXPORT int SxMoveToStart(int nDevId, int nAxis, double fPosition) { return sx_to(MA(nAxis), fPosition); }
EXPORT int SxVMoveStart(int nDevId, int nAxis, int nDir) { return vmove(MA(nAxis), nDir); }
EXPORT int SxStop(int nDevId, int nAxis) { return stop(MA(nAxis)); }
EXPORT int SxStopEmg(int nDevId, int nAxis) { return stop(MA(nAxis)); }
EXPORT int SxIsDone(int nDevId, int nAxis, int *bDone) { return is_done(MA(nAxis), bDone); }
EXPORT int SxSetCorrection(int nDevId, int nAxis, int nCorrMode, double fCorrAmount, double fCorrVel, int nCtrlMask) { AX_OK(nAxis); return 0; }
EXPORT int OverrideSpeedSet(int nDevId, int nAxis) { AX_OK(nAxis); return 0; }

/* ==== 다축 이송 (Multi-axis motion): axisList[i] moves by/to list[i] ============================================ */
static int mx_ok(int n, const int *ax) { for (int i = 0; ax && i < n; i++) if (MA(ax[i]) == NO_AXIS) return 0; return 1; }
static int mx(int n, const int *ax, const double *v, int rel)
{
    if (!mx_ok(n, ax)) return -1;
    for (int i = 0; ax && v && i < n; i++) { if (rel) mv_by(MA(ax[i]), v[i]); else mv_to(MA(ax[i]), v[i]); }
    lm_note();
    return 0;
}
EXPORT int MxMove(int nDevId, int nNumAxes, int *axisList, double *distList, int bWaitCompt) { return mx(nNumAxes, axisList, distList, 1); }
EXPORT int MxMoveStart(int nDevId, int nNumAxes, int *axisList, double *distList) { return mx(nNumAxes, axisList, distList, 1); }
EXPORT int MxMoveTo(int nDevId, int nNumAxes, int *axisList, double *posList, int bWaitCompt) { return mx(nNumAxes, axisList, posList, 0); }
EXPORT int MxMoveToStart(int nDevId, int nNumAxes, int *axisList, double *posList) { return mx(nNumAxes, axisList, posList, 0); }
EXPORT int MxVMoveStart(int nDevId, int nNumAxes, int *axisList, int *dirList)
{ if (!mx_ok(nNumAxes, axisList)) return -1; for (int i = 0; axisList && dirList && i < nNumAxes; i++) vmove(MA(axisList[i]), dirList[i]); return 0; }
EXPORT int MxStop(int nDevId, int nNumAxes, int *axisList) { if (!mx_ok(nNumAxes, axisList)) return -1; for (int i = 0; axisList && i < nNumAxes; i++) stop(MA(axisList[i])); return 0; }
EXPORT int MxStopEmg(int nDevId, int nNumAxes, int *axisList) { return MxStop(nDevId, nNumAxes, axisList); }
EXPORT int MxIsDone(int nDevId, int nNumAxes, int *axisList, int *bDone)
{ if (!mx_ok(nNumAxes, axisList)) return -1; int r = 1; for (int i = 0; axisList && i < nNumAxes; i++) r &= done(MA(axisList[i])); if (bDone) *bDone = r; return 0; }

/* ==== 보간 이송 (Interpolation) ================================================================================= */
EXPORT int IxMapAxes(int nDevId, int nMapIndex, int nMapMask, int nIxMode)
{ if ((unsigned)nMapMask >> NUM_AXES) return -1; put("ixmode", MASTER, nMapIndex, nIxMode); return put("ixmap", MASTER, nMapIndex, nMapMask); }
EXPORT int IxUnMapAxes(int nDevId, int nMapIndex) { return put("ixmap", MASTER, nMapIndex, 0); }
EXPORT int IxLine(int nDevId, int nMapIndex, double *distList, int bWaitCompt) { return ix_line(MASTER, nMapIndex, distList, 1); }
EXPORT int IxLineStart(int nDevId, int nMapIndex, double *distList) { return ix_line(MASTER, nMapIndex, distList, 1); }
EXPORT int IxLineTo(int nDevId, int nMapIndex, double *posList, int bWaitCompt) { return ix_line(MASTER, nMapIndex, posList, 0); }
EXPORT int IxLineToStart(int nDevId, int nMapIndex, double *posList) { return ix_line(MASTER, nMapIndex, posList, 0); }
EXPORT int IxArcA(int nDevId, int nMapIndex, double fXCentOffset, double fYCentOffset, double fEndAngle, int bWaitCompt)
{ return ix_arc_a(MASTER, nMapIndex, fXCentOffset, fYCentOffset, fEndAngle, 1); }
EXPORT int IxArcAStart(int nDevId, int nMapIndex, double fXCentOffset, double fYCentOffset, double fEndAngle)
{ return ix_arc_a(MASTER, nMapIndex, fXCentOffset, fYCentOffset, fEndAngle, 1); }
EXPORT int IxArcATo(int nDevId, int nMapIndex, double fXCent, double fYCent, double fEndAngle, int bWaitCompt)
{ return ix_arc_a(MASTER, nMapIndex, fXCent, fYCent, fEndAngle, 0); }
EXPORT int IxArcAToStart(int nDevId, int nMapIndex, double fXCent, double fYCent, double fEndAngle)
{ return ix_arc_a(MASTER, nMapIndex, fXCent, fYCent, fEndAngle, 0); }
EXPORT int IxArcP(int nDevId, int nMapIndex, double fXCentOffset, double fYCentOffset, double fXEndOffset, double fYEndOffset, int nDir, int bWaitCompt)
{ return ix_arc_p(MASTER, nMapIndex, fXEndOffset, fYEndOffset, 1); }
EXPORT int IxArcPStart(int nDevId, int nMapIndex, double fXCentOffset, double fYCentOffset, double fXEndOffset, double fYEndOffset, int nDir)
{ return ix_arc_p(MASTER, nMapIndex, fXEndOffset, fYEndOffset, 1); }
EXPORT int IxArcPTo(int nDevId, int nMapIndex, double fXCent, double fYCent, double fXEnd, double fYEnd, int nDir, int bWaitCompt)
{ return ix_arc_p(MASTER, nMapIndex, fXEnd, fYEnd, 0); }
EXPORT int IxArcPToStart(int nDevId, int nMapIndex, double fXCent, double fYCent, double fXEnd, double fYEnd, int nDir)
{ return ix_arc_p(MASTER, nMapIndex, fXEnd, fYEnd, 0); }
EXPORT int IxArc3P(int nDevId, int nMapIndex, double *P2, double *P3, double fEndAngle, int bWaitCompt)
{ return P2 && P3 ? ix_arc_3p(MASTER, nMapIndex, P2[0], P2[1], P3[0], P3[1], fEndAngle, 1) : -1; }
EXPORT int IxArc3PStart(int nDevId, int nMapIndex, double *P2, double *P3, double fEndAngle)
{ return IxArc3P(nDevId, nMapIndex, P2, P3, fEndAngle, 0); }
EXPORT int IxArc3PTo(int nDevId, int nMapIndex, double *P2, double *P3, double fEndAngle, int bWaitCompt)
{ return P2 && P3 ? ix_arc_3p(MASTER, nMapIndex, P2[0], P2[1], P3[0], P3[1], fEndAngle, 0) : -1; }
EXPORT int IxArc3PToStart(int nDevId, int nMapIndex, double *P2, double *P3, double fEndAngle)
{ return IxArc3PTo(nDevId, nMapIndex, P2, P3, fEndAngle, 0); }
EXPORT int IxStop(int nDevId, int nMapIndex, int bWaitCompt, int bDecelStop) { return ix_stop(MASTER, nMapIndex); }
EXPORT int IxStopEmg(int nDevId, int nMapIndex) { return ix_stop(MASTER, nMapIndex); }
EXPORT int IxSetSpeedPattern(int nDevId, int nMapIndex, int bVec, int nMode, double v, double a, double d, double ini, double end)
{ (void)nDevId; ixsp_set(MASTER, nMapIndex, bVec, nMode, v, a, d, ini, end); return 0; }
EXPORT int IxGetSpeedPattern(int nDevId, int nMapIndex, int *bVec, int *nMode, double *v, double *a, double *d, double *ini, double *end)
{ (void)nDevId; ixsp_get(MASTER, nMapIndex, bVec, nMode, v, a, d, ini, end); return 0; }
EXPORT int IxIsDone(int nDevId, int nMapIndex, int *bDone) { return ix_done(MASTER, nMapIndex, bDone); }

/* ==== 리스트 이송 (List motion): commands run at once; the list counts them ===================================== */
EXPORT int LmxStart(int nDevId, int nLmIndex, int nLmMode, int nAxisMask)
{ if (!lm_ok(nLmIndex) || (unsigned)nAxisMask >> NUM_AXES) return -1; lm_run[nLmIndex] = 1; lm_sus[nLmIndex] = 0; lm_cnt[nLmIndex] = 0; return 0; }
EXPORT int LmxEnd(int nDevId, int nLmIndex) { if (!lm_ok(nLmIndex)) return -1; lm_run[nLmIndex] = lm_sus[nLmIndex] = 0; return 0; }
EXPORT int LmxSuspend(int nDevId, int nLmIndex, int bWaitCompt) { if (!lm_ok(nLmIndex)) return -1; lm_sus[nLmIndex] = 1; return 0; }
EXPORT int LmxResume(int nDevId, int nLmIndex, int bWaitCompt) { if (!lm_ok(nLmIndex)) return -1; lm_sus[nLmIndex] = 0; return 0; }
EXPORT int LmxSetNextItemId(int nDevId, int nLmIndex, int nSeqId) { if (!lm_ok(nLmIndex)) return -1; lm_next[nLmIndex] = nSeqId; return 0; }
/* nStatesId: 0 = running, 1 = suspended, 2 = items run since LmxStart, 3 = next item ID */
EXPORT int LmxGetStates(int nDevId, int nLmIndex, int nStatesId, int *nStatesVal)
{
    if (!lm_ok(nLmIndex)) return -1;
    int v[4] = { lm_run[nLmIndex] && !lm_sus[nLmIndex], lm_sus[nLmIndex], lm_cnt[nLmIndex], lm_next[nLmIndex] };
    if (nStatesVal) *nStatesVal = nStatesId >= 0 && nStatesId < 4 ? v[nStatesId] : 0;
    return 0;
}

/* ==== 마스터-슬레이브 동기 (Master/slave) ======================================================================= */
EXPORT int MsRegisterSlave(int nDevId, int nSlaveAxis, int nMasterAxis) { return put("ms", MA(nSlaveAxis), 0, nMasterAxis); }
EXPORT int MsUnregisterSlave(int nDevId, int nSlaveAxis) { return put("ms", MA(nSlaveAxis), 0, -1); }
EXPORT int MsGetMasterAxis(int nDevId, int nSlaveAxis, int *nMasterAxis)
{ AX_OK(nSlaveAxis); if (nMasterAxis) *nMasterAxis = si_geti("ms", MA(nSlaveAxis), 0, -1); return 0; }

/* ==== 상태 (Status) ============================================================================================= */
EXPORT int StSetPosition(int nDevId, int nAxis, int nSource, double fPosition) { return st_set_pos(MA(nAxis), nSource, fPosition); }
EXPORT int StGetPosition(int nDevId, int nAxis, int nSource, double *fPosition) { return st_get_pos(MA(nAxis), nSource, fPosition); }
EXPORT int StSetCount(int nDevId, int nAxis, int nSource, int nCount) { return st_set_cnt(MA(nAxis), nSource, nCount); }
EXPORT int StGetCount(int nDevId, int nAxis, int nSource, int *nCount) { return st_get_cnt(MA(nAxis), nSource, nCount); }
EXPORT int StGetSpeed(int nDevId, int nAxis, int nSource, double *fSpeed) { return st_get_spd(MA(nAxis), nSource, fSpeed); }
EXPORT int StSetTorque(int nDevId, int nAxis, int nTorque) { return put("trq", MA(nAxis), 0, nTorque); }
#ifdef NEMO_RTEX
EXPORT int StGetTorque(int nDevId, int nAxis, double *fTorque) { return getd("trq", MA(nAxis), 0, fTorque); }   /* RTEX: double */
#else
EXPORT int StGetTorque(int nDevId, int nAxis, int *nTorque) { return geti("trq", MA(nAxis), 0, nTorque); }
#endif
EXPORT int StSetTorqueLimit(int nDevId, int nAxis, int nDir, int nLimit) { return put("tlim", MA(nAxis), nDir, nLimit); }
EXPORT int StGetTorqueLimit(int nDevId, int nAxis, int nDir, int *nLimit) { return geti("tlim", MA(nAxis), nDir, nLimit); }
EXPORT int StSetTorqueVelLimit(int nDevId, int nAxis, int nVelLimit) { return put("tvlim", MA(nAxis), 0, nVelLimit); }
EXPORT int StGetTorqueVelLimit(int nDevId, int nAxis, int *nVelLimit) { return geti("tvlim", MA(nAxis), 0, nVelLimit); }
EXPORT int StSetVelocity(int nDevId, int nAxis, int nVelocity) { return put("vel", MA(nAxis), 0, nVelocity); }
EXPORT int StGetVelocity(int nDevId, int nAxis, int *nVelocity) { return geti("vel", MA(nAxis), 0, nVelocity); }
EXPORT int StReadMioStatuses(int nDevId, int nAxis, int *nMioStates) { AX_OK(nAxis); if (nMioStates) *nMioStates = mio(MA(nAxis)); return 0; }
EXPORT int StSxReadMotionState(int nDevId, int nAxis, int *nMotionState) { AX_OK(nAxis); if (nMotionState) *nMotionState = !done(MA(nAxis)); return 0; }

#ifdef HAS_SLAVE
/* ==== 슬레이브 DIO (Slave digital I/O): DI channel n reads DO channel n ========================================= */
EXPORT int DioSetIomode(int nDevId, int nNodeId, int nChannel, int nIoMode)
{ if (nNodeId != SLAVE_NODE || nChannel < 0 || nChannel >= 16) return -1; return put("iomode", nNodeId, nChannel, nIoMode); }   /* DIO16: channels 0..15 */
EXPORT int DioGetIomode(int nDevId, int nNodeId, int nChannel, int *nIoMode) { return geti("iomode", nNodeId, nChannel, nIoMode); }
EXPORT int DioSetLogic(int nDevId, int nNodeId, int nChannel, int nLogic) { return put("dlogic", nNodeId, nChannel, nLogic); }
EXPORT int DioGetLogic(int nDevId, int nNodeId, int nChannel, int *nLogic) { return geti("dlogic", nNodeId, nChannel, nLogic); }
EXPORT int DioPutOne(int nDevId, int nNodeId, int nChannel, int nState) { return put("do", nNodeId, nChannel, nState != 0); }
EXPORT int DioGetOne(int nDevId, int nNodeId, int nChannel, int *nState) { return geti("do", nNodeId, nChannel, nState); }
EXPORT int DioPutMulti(int nDevId, int nNodeId, int nChOffset, int nChCount, int nStates)
{ for (int i = 0; i < nChCount && i < 32; i++) put("do", nNodeId, nChOffset + i, nStates >> i & 1); return 0; }
EXPORT int DioGetMulti(int nDevId, int nNodeId, int nChOffset, int nChCount, int *nStates)
{
    unsigned s = 0;
    for (int i = 0; i < nChCount && i < 32; i++) if (si_geti("do", nNodeId, nChOffset + i, 0)) s |= 1u << i;
    if (nStates) *nStates = (int)s;
    return 0;
}

/* ==== 슬레이브 AIO (Slave analog I/O): AI channel n reads AO channel n ========================================== */
EXPORT int AiSetVoltRangeMode(int nDevId, int nNodeId, int nChannel, int nRangeMode) { return put("airange", nNodeId, nChannel, nRangeMode); }
EXPORT int AiGetVoltRangeMode(int nDevId, int nNodeId, int nChannel, int *nRangeMode) { return geti("airange", nNodeId, nChannel, nRangeMode); }
EXPORT int AiGetVolt(int nDevId, int nNodeId, int nChannel, double *fVolt) { return getd("aov", nNodeId, nChannel, fVolt); }
EXPORT int AiGetCurrent(int nDevId, int nNodeId, int nChannel, double *fCurrent) { return getd("aoc", nNodeId, nChannel, fCurrent); }
EXPORT int AiGetDigit(int nDevId, int nNodeId, int nChannel, int *nDigit) { return geti("aod", nNodeId, nChannel, nDigit); }
EXPORT int AoOutVolt(int nDevId, int nNodeId, int nChannel, double fVolt) { return put("aov", nNodeId, nChannel, fVolt); }
EXPORT int AoOutCurrent(int nDevId, int nNodeId, int nChannel, double fCurrent) { return put("aoc", nNodeId, nChannel, fCurrent); }
EXPORT int AoOutDigit(int nDevId, int nNodeId, int nChannel, int nDigit) { return put("aod", nNodeId, nChannel, nDigit); }

/* ==== 슬레이브 축: 일반 / 환경 설정 (Slave axis: general, configuration) ======================================== */
#define S SA(nNodeId, nAxis)
EXPORT int PmGnSetServoOn(int nDevId, int nNodeId, int nAxis, int bEnable) { return put("svon", S, 0, bEnable != 0); }
EXPORT int PmGnGetServoOn(int nDevId, int nNodeId, int nAxis, int *bEnable) { return geti("svon", S, 0, bEnable); }
EXPORT int PmGnAlarmReset(int nDevId, int nNodeId, int nAxis, int bReset) { return 0; }
EXPORT int PmCfgSetMioProperty(int nDevId, int nNodeId, int nAxis, int nPropId, int nValue) { return put("pmio", S, nPropId, nValue); }
EXPORT int PmCfgGetMioProperty(int nDevId, int nNodeId, int nAxis, int nPropId, int *nValue) { return geti("pmio", S, nPropId, nValue); }
EXPORT int PmCfgSetCtrlMode(int nDevId, int nNodeId, int nAxis, int nMode) { return put("ctrl", S, 0, nMode); }
EXPORT int PmCfgGetCtrlMode(int nDevId, int nNodeId, int nAxis, int *nMode) { return geti("ctrl", S, 0, nMode); }
EXPORT int PmCfgSetFilter(int nDevId, int nNodeId, int nAxis, int bEnable) { return put("filt", S, 0, bEnable); }
EXPORT int PmCfgGetFilter(int nDevId, int nNodeId, int nAxis, int *bEnable) { return geti("filt", S, 0, bEnable); }
EXPORT int PmCfgSetFilterAB(int nDevId, int nNodeId, int nAxis, int nTarget, int bEnable) { return put("filtab", S, nTarget, bEnable); }
EXPORT int PmCfgGetFilterAB(int nDevId, int nNodeId, int nAxis, int nTarget, int *bEnable) { return geti("filtab", S, nTarget, bEnable); }
EXPORT int PmCfgSetInMode(int nDevId, int nNodeId, int nAxis, int nInMode, int bReverse)
{ put("inmode", S, 0, nInMode); return put("inmode", S, 1, bReverse); }
EXPORT int PmCfgGetInMode(int nDevId, int nNodeId, int nAxis, int *nInMode, int *bReverse)
{ geti("inmode", S, 0, nInMode); return geti("inmode", S, 1, bReverse); }
EXPORT int PmCfgSetInOutRatio(int nDevId, int nNodeId, int nAxis, int nRatio) { return put("ioratio", S, 0, nRatio); }
EXPORT int PmCfgGetInOutRatio(int nDevId, int nNodeId, int nAxis, int *nRatio) { return geti("ioratio", S, 0, nRatio); }
EXPORT int PmCfgSetOutMode(int nDevId, int nNodeId, int nAxis, int nOutMode) { return put("outmode", S, 0, nOutMode); }
EXPORT int PmCfgGetOutMode(int nDevId, int nNodeId, int nAxis, int *nOutMode) { return geti("outmode", S, 0, nOutMode); }
EXPORT int PmCfgSetRingCntr(int nDevId, int nNodeId, int nAxis, int nTarget, int bEnable, int nMax)
{ put("pring", S, nTarget * 2, bEnable); return put("pring", S, nTarget * 2 + 1, nMax); }
EXPORT int PmCfgGetRingCntr(int nDevId, int nNodeId, int nAxis, int nTarget, int *bEnable, int *nMax)
{ geti("pring", S, nTarget * 2, bEnable); return geti("pring", S, nTarget * 2 + 1, nMax); }
EXPORT int PmCfgSetSoftLimit(int nDevId, int nNodeId, int nAxis, int bEnable, double fLimitN, double fLimitP)
{ put("slim", S, 0, bEnable); put("slim", S, 1, fLimitN); return put("slim", S, 2, fLimitP); }
EXPORT int PmCfgGetSoftLimit(int nDevId, int nNodeId, int nAxis, int *bEnable, double *fLimitN, double *fLimitP)
{ geti("slim", S, 0, bEnable); getd("slim", S, 1, fLimitN); return getd("slim", S, 2, fLimitP); }
EXPORT int PmCfgSetSpeedPattern(int nDevId, int nNodeId, int nAxis, int nSpeedMode, double fWorkSpeed, double fAccel, double fDecel)
{ return sp_put("sp", S, 0, nSpeedMode, fWorkSpeed, fAccel, fDecel); }
EXPORT int PmCfgGetSpeedPattern(int nDevId, int nNodeId, int nAxis, int *nSpeedMode, double *fWorkSpeed, double *fAccel, double *fDecel)
{ return sp_get("sp", S, 0, nSpeedMode, fWorkSpeed, fAccel, fDecel); }
EXPORT int PmCfgSetSpeedPattern_T(int nDevId, int nNodeId, int nAxis, int nSpeedMode, double fWorkSpeed, double fAccelTime, double fDecelTime)
{ return sp_put("spT", S, 0, nSpeedMode, fWorkSpeed, fAccelTime, fDecelTime); }
EXPORT int PmCfgGetSpeedPattern_T(int nDevId, int nNodeId, int nAxis, int *nSpeedMode, double *fWorkSpeed, double *fAccelTime, double *fDecelTime)
{ return sp_get("spT", S, 0, nSpeedMode, fWorkSpeed, fAccelTime, fDecelTime); }
EXPORT int PmCfgSetSpeedRange(int nDevId, int nNodeId, int nAxis, int nMaxSpeed) { return put("sprange", S, 0, nMaxSpeed); }
EXPORT int PmCfgGetSpeedRange(int nDevId, int nNodeId, int nAxis, int *nMaxSpeed) { return geti("sprange", S, 0, nMaxSpeed); }
EXPORT int PmCfgSetUnitDist(int nDevId, int nNodeId, int nAxis, double fUnitDist) { return put("ud", S, 0, fUnitDist); }
EXPORT int PmCfgGetUnitDist(int nDevId, int nNodeId, int nAxis, double *fUnitDist) { if (fUnitDist) *fUnitDist = udist(S); return 0; }
EXPORT int PmCfgSetUnitSpeed(int nDevId, int nNodeId, int nAxis, double fUnitSpeed) { return put("us", S, 0, fUnitSpeed); }
EXPORT int PmCfgGetUnitSpeed(int nDevId, int nNodeId, int nAxis, double *fUnitSpeed) { return getd("us", S, 0, fUnitSpeed); }

/* ==== 슬레이브 축: 원점 복귀 (Slave axis: homing) =============================================================== */
EXPORT int PmHomeSetConfig(int nDevId, int nNodeId, int nAxis, int nHomeMode, int nDir, int nEzCount, int nEscDist, double fOffset)
{
    put("phcfg", S, 0, nHomeMode); put("phcfg", S, 1, nDir); put("phcfg", S, 2, nEzCount); put("phcfg", S, 3, nEscDist);
    return put("hofs", S, 0, fOffset);
}
EXPORT int PmHomeGetConfig(int nDevId, int nNodeId, int nAxis, int *nHomeMode, int *nDir, int *nEzCount, int *nEscDist, double *fOffset)
{
    geti("phcfg", S, 0, nHomeMode); geti("phcfg", S, 1, nDir); geti("phcfg", S, 2, nEzCount); geti("phcfg", S, 3, nEscDist);
    return getd("hofs", S, 0, fOffset);
}
EXPORT int PmHomeSetPosClrMode(int nDevId, int nNodeId, int nAxis, int nPosClrMode) { return put("hpcm", S, 0, nPosClrMode); }
EXPORT int PmHomeGetPosClrMode(int nDevId, int nNodeId, int nAxis, int *nPosClrMode) { return geti("hpcm", S, 0, nPosClrMode); }
EXPORT int PmHomeSetSpeedPattern(int nDevId, int nNodeId, int nAxis, int nSpeedMode, double fVel, double fAccel, double fDecel, double fRevVel)
{ put("hsp", S, 4, fRevVel); return sp_put("hsp", S, 0, nSpeedMode, fVel, fAccel, fDecel); }
EXPORT int PmHomeGetSpeedPattern(int nDevId, int nNodeId, int nAxis, int *nSpeedMode, double *fVel, double *fAccel, double *fDecel, double *fRevVel)
{ getd("hsp", S, 4, fRevVel); return sp_get("hsp", S, 0, nSpeedMode, fVel, fAccel, fDecel); }
EXPORT int PmHomeMoveStart(int nDevId, int nNodeId, int nAxis) { return home(S); }
EXPORT int PmHomeSetSuccess(int nDevId, int nNodeId, int nAxis, int bSuccess) { return put("home", S, 0, bSuccess); }
EXPORT int PmHomeGetSuccess(int nDevId, int nNodeId, int nAxis, int *bSuccess) { return geti("home", S, 0, bSuccess); }

/* ==== 슬레이브 축: 단축 이송 (Slave axis: single-axis motion) =================================================== */
EXPORT int PmSxMove(int nDevId, int nNodeId, int nAxis, double fDistance, int bWaitCompt) { return sx_by(S, fDistance); }
EXPORT int PmSxMoveStart(int nDevId, int nNodeId, int nAxis, double fDistance) { return sx_by(S, fDistance); }
EXPORT int PmSxMoveTo(int nDevId, int nNodeId, int nAxis, double fPosition, int bWaitCompt) { return sx_to(S, fPosition); }
EXPORT int PmSxMoveToStart(int nDevId, int nNodeId, int nAxis, double fPosition) { return sx_to(S, fPosition); }
EXPORT int PmSxVMoveStart(int nDevId, int nNodeId, int nAxis, int nDir) { return vmove(S, nDir); }
EXPORT int PmSxStop(int nDevId, int nNodeId, int nAxis, int bWaitCompt) { return stop(S); }
EXPORT int PmSxStopEmg(int nDevId, int nNodeId, int nAxis) { return stop(S); }
EXPORT int PmSxIsDone(int nDevId, int nNodeId, int nAxis, int *bDone) { return is_done(S, bDone); }
EXPORT int PmSxSetOptIniSpeed(int nDevId, int nNodeId, int nAxis, double fIniSpeed) { return put("ini", S, 0, fIniSpeed); }
EXPORT int PmSxGetOptIniSpeed(int nDevId, int nNodeId, int nAxis, double *fIniSpeed) { return getd("ini", S, 0, fIniSpeed); }
EXPORT int PmSxSetSpeedRatio(int nDevId, int nNodeId, int nAxis, int nSpeedMode, double fVelRatio, double fAccRatio, double fDecRatio) { return 0; }
EXPORT int PmOverrideSpeedSet(int nDevId, int nNodeId, int nAxis) { return 0; }
#undef S

/* ==== 슬레이브 축: 다축 이송 (Slave axis: multi-axis motion): the i-th set bit of nAxisMask takes list[i] ======== */
static int pm_mx(int node, int mask, const double *v, int rel)
{
    for (int ax = 0, i = 0; v && ax < 32; ax++)
        if (mask >> ax & 1) { if (rel) mv_by(SA(node, ax), v[i]); else mv_to(SA(node, ax), v[i]); i++; }
    lm_note();
    return 0;
}
EXPORT int PmMxMove(int nDevId, int nNodeId, int nNumAxes, int nAxisMask, double *distList, int bWaitCompt) { return pm_mx(nNodeId, nAxisMask, distList, 1); }
EXPORT int PmMxMoveStart(int nDevId, int nNodeId, int nNumAxes, int nAxisMask, double *distList) { return pm_mx(nNodeId, nAxisMask, distList, 1); }
EXPORT int PmMxMoveTo(int nDevId, int nNodeId, int nNumAxes, int nAxisMask, double *posList, int bWaitCompt) { return pm_mx(nNodeId, nAxisMask, posList, 0); }
EXPORT int PmMxMoveToStart(int nDevId, int nNodeId, int nNumAxes, int nAxisMask, double *posList) { return pm_mx(nNodeId, nAxisMask, posList, 0); }
/* bit n of nDirMask: direction of axis n (1 = +, 0 = -) */
EXPORT int PmMxVMoveStart(int nDevId, int nNodeId, int nNumAxes, int nAxisMask, int nDirMask)
{ for (int ax = 0; ax < 32; ax++) if (nAxisMask >> ax & 1) vmove(SA(nNodeId, ax), nDirMask >> ax & 1); return 0; }
EXPORT int PmMxStop(int nDevId, int nNodeId, int nNumAxes, int nAxisMask, int bWaitCompt)
{ for (int ax = 0; ax < 32; ax++) if (nAxisMask >> ax & 1) stop(SA(nNodeId, ax)); return 0; }
EXPORT int PmMxStopEmg(int nDevId, int nNodeId, int nNumAxes, int nAxisMask) { return PmMxStop(nDevId, nNodeId, nNumAxes, nAxisMask, 0); }
EXPORT int PmMxIsDone(int nDevId, int nNodeId, int nNumAxes, int nAxisMask, int *bDone)
{ int r = 1; for (int ax = 0; ax < 32; ax++) if (nAxisMask >> ax & 1) r &= done(SA(nNodeId, ax)); if (bDone) *bDone = r; return 0; }

/* ==== 슬레이브 축: 보간 이송 (Slave axis: interpolation) ======================================================== */
EXPORT int PmIxMapAxes(int nDevId, int nNodeId, int nMapIndex, int nMapMask) { return put("ixmap", nNodeId, nMapIndex, nMapMask); }
EXPORT int PmIxUnMapAxes(int nDevId, int nNodeId, int nMapIndex) { return put("ixmap", nNodeId, nMapIndex, 0); }
EXPORT int PmIxLineStart(int nDevId, int nNodeId, int nMapIndex, double *distList) { return ix_line(nNodeId, nMapIndex, distList, 1); }
EXPORT int PmIxLineToStart(int nDevId, int nNodeId, int nMapIndex, double *posList) { return ix_line(nNodeId, nMapIndex, posList, 0); }
EXPORT int PmIxArcAStart(int nDevId, int nNodeId, int nMapIndex, double fXCentOffset, double fYCentOffset, double fEndAngle)
{ return ix_arc_a(nNodeId, nMapIndex, fXCentOffset, fYCentOffset, fEndAngle, 1); }
EXPORT int PmIxArcAToStart(int nDevId, int nNodeId, int nMapIndex, double fXCent, double fYCent, double fEndAngle)
{ return ix_arc_a(nNodeId, nMapIndex, fXCent, fYCent, fEndAngle, 0); }
EXPORT int PmIxArcPStart(int nDevId, int nNodeId, int nMapIndex, double fXCentOffset, double fYCentOffset, double fXEndOffset, double fYEndOffset, int nDir)
{ return ix_arc_p(nNodeId, nMapIndex, fXEndOffset, fYEndOffset, 1); }
EXPORT int PmIxArcPToStart(int nDevId, int nNodeId, int nMapIndex, double fXCent, double fYCent, double fXEnd, double fYEnd, int nDir)
{ return ix_arc_p(nNodeId, nMapIndex, fXEnd, fYEnd, 0); }
EXPORT int PmIxArc3PStart(int nDevId, int nNodeId, int nMapIndex, double fP2X, double fP2Y, double fP3X, double fP3Y, double fEndAngle)
{ return ix_arc_3p(nNodeId, nMapIndex, fP2X, fP2Y, fP3X, fP3Y, fEndAngle, 1); }
EXPORT int PmIxArc3PToStart(int nDevId, int nNodeId, int nMapIndex, double fP2X, double fP2Y, double fP3X, double fP3Y, double fEndAngle)
{ return ix_arc_3p(nNodeId, nMapIndex, fP2X, fP2Y, fP3X, fP3Y, fEndAngle, 0); }
EXPORT int PmIxStop(int nDevId, int nNodeId, int nMapIndex) { return ix_stop(nNodeId, nMapIndex); }
EXPORT int PmIxStopEmg(int nDevId, int nNodeId, int nMapIndex) { return ix_stop(nNodeId, nMapIndex); }
EXPORT int PmIxSetSpeedPattern(int nDevId, int nNodeId, int nMapIndex, int bVec, int nMode, double v, double a, double d)
{ (void)nDevId; ixsp_set(nNodeId, nMapIndex, bVec, nMode, v, a, d, 0, 0); return 0; }
EXPORT int PmIxGetSpeedPattern(int nDevId, int nNodeId, int nMapIndex, int *bVec, int *nMode, double *v, double *a, double *d)
{ (void)nDevId; ixsp_get(nNodeId, nMapIndex, bVec, nMode, v, a, d, 0, 0); return 0; }
EXPORT int PmIxIsDone(int nDevId, int nNodeId, int nMapIndex, int *bDone) { return ix_done(nNodeId, nMapIndex, bDone); }

/* ==== 슬레이브 축: 상태 (Slave axis: status) ==================================================================== */
#define S SA(nNodeId, nAxis)
EXPORT int PmStSetPosition(int nDevId, int nNodeId, int nAxis, int nSource, double fPosition) { return st_set_pos(S, nSource, fPosition); }
EXPORT int PmStGetPosition(int nDevId, int nNodeId, int nAxis, int nSource, double *fPosition) { return st_get_pos(S, nSource, fPosition); }
EXPORT int PmStSetCount(int nDevId, int nNodeId, int nAxis, int nSource, int nCount) { return st_set_cnt(S, nSource, nCount); }
EXPORT int PmStGetCount(int nDevId, int nNodeId, int nAxis, int nSource, int *nCount) { return st_get_cnt(S, nSource, nCount); }
EXPORT int PmStGetSpeed(int nDevId, int nNodeId, int nAxis, int nSource, double *fSpeed) { return st_get_spd(S, nSource, fSpeed); }
EXPORT int PmStReadMIOStatus(int nDevId, int nNodeId, int nAxis, int *nMioStates) { if (nMioStates) *nMioStates = mio(S); return 0; }
EXPORT int PmStReadMotionState(int nDevId, int nNodeId, int nAxis, int *nMotionState) { if (nMotionState) *nMotionState = !done(S); return 0; }
#undef S
#endif /* HAS_SLAVE */
