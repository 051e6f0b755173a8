/* Stand-in for the WELREDEX PCI_Pulse board SDK "cmmsdk.dll" (built as libcmmsdk.so), which this machine lacks.
 * It describes one WELREDEX-LX504 (model ID 0xA5045032): 4 pulse axes and 16 DI / 16 DO on the same board.
 * Motion commands move the command and feedback positions of the axes they address and finish at once (a V-move
 * runs until a stop; a list runs its recorded items on cmmLmStartMotion); Set/Get pairs store per axis (or channel)
 * and read back; each DI reads the DO of the same channel. Signatures follow ElvaVia.CMM.SafeNativeMethods
 * (src/ElvaVia/CMM/SafeNativeMethods.cs). */
#include "standin.h"

#define NAX   4
#define NDI   16
#define NDO   16
#define MODEL ((int)0xA5045032u)
#define MAXDEV 8
#define API EXPORT int

typedef struct { int deviceID, numAxes, iniAxis; } TMotDevInfo;
typedef struct { int numDevs; TMotDevInfo Dev[MAXDEV]; } TMotDevEnum;
typedef struct { int deviceID, bMotionDevice, diNum, diIniChan, doNum, doIniChan; } TDioDevInfo;
typedef struct { int numDevs; TDioDevInfo Dev[MAXDEV]; } TDioDevEnum;

/* bit positions of cmmStReadMioStatuses (enum _TCmMioState) */
enum { MST_INPOS = 1, MST_ORIGIN = 3, MST_LIMIT_N = 5, MST_LIMIT_P = 6, MST_SERVO_ON = 13, MST_EMG = 15 };

static int loaded;

#define GI(k, a, b)    si_geti(k, a, b, 0)
#define GD(k, a, b)    si_get(k, a, b, 0)
#define SV(k, a, b, v) si_set(k, a, b, (double)(v))
static int ax_ok(int ax) { return ax >= 0 && ax < NAX; }
#define AX_OK(ax) if (!ax_ok(ax)) return -1                 /* an axis the board lacks: the SDK's error code */
static int mx_ok(int n, const int *axes) { for (int i = 0; i < n; i++) if (!ax_ok(axes[i])) return 0; return 1; }

/* ---- Set/Get pairs --------------------------------------------------------------------------------------- */
#define PAIR_I(SET, GET, KEY) \
    API SET(int ax, int v) { AX_OK(ax); SV(KEY, ax, 0, v); return 0; } \
    API GET(int ax, int *v) { AX_OK(ax); *v = GI(KEY, ax, 0); return 0; }
#define PAIR_D(SET, GET, KEY) \
    API SET(int ax, double v) { AX_OK(ax); SV(KEY, ax, 0, v); return 0; } \
    API GET(int ax, double *v) { AX_OK(ax); *v = GD(KEY, ax, 0); return 0; }

PAIR_I(cmmCfgSetFilter, cmmCfgGetFilter, "Filter")
PAIR_I(cmmCfgSetOutMode, cmmCfgGetOutMode, "OutMode")
PAIR_I(cmmCfgSetCtrlMode, cmmCfgGetCtrlMode, "CtrlMode")
PAIR_D(cmmCfgSetInOutRatio, cmmCfgGetInOutRatio, "InOutRatio")
PAIR_D(cmmCfgSetUnitSpeed, cmmCfgGetUnitSpeed, "UnitSpeed")
PAIR_I(cmmHomeSetPosClrMode, cmmHomeGetPosClrMode, "HomePosClr")
PAIR_I(cmmHomeSetSuccess, cmmHomeGetSuccess, "HomeSuccess")
PAIR_D(cmmSxOptSetIniSpeed, cmmSxOptGetIniSpeed, "IniSpeed")
PAIR_D(cmmSxOptSetRdpOffset, cmmSxOptGetRdpOffset, "RdpOffset")
PAIR_I(cmmGnSetServoOn, cmmGnGetServoOn, "ServoOn")
API cmmCfgSetUnitDist(int ax, double v) { AX_OK(ax); SV("UnitDist", ax, 0, v); return 0; }
API cmmCfgGetUnitDist(int ax, double *v) { AX_OK(ax); *v = si_get("UnitDist", ax, 0, 1.0); return 0; }
static double unit_dist(int ax) { double u = si_get("UnitDist", ax, 0, 1.0); return u != 0 ? u : 1.0; }

API cmmCfgSetMioProperty(int ax, int id, int v) { AX_OK(ax); SV("Mio", ax, id, v); return 0; }
API cmmCfgGetMioProperty(int ax, int id, int *v) { AX_OK(ax); *v = GI("Mio", ax, id); return 0; }
API cmmCfgSetFilterAB(int ax, int target, int v) { AX_OK(ax); SV("FilterAB", ax, target, v); return 0; }
API cmmCfgGetFilterAB(int ax, int target, int *v) { AX_OK(ax); *v = GI("FilterAB", ax, target); return 0; }
API cmmCfgSetInMode(int ax, int mode, int rev) { AX_OK(ax); SV("InMode", ax, 0, mode); SV("InMode", ax, 1, rev); return 0; }
API cmmCfgGetInMode(int ax, int *mode, int *rev) { AX_OK(ax); *mode = GI("InMode", ax, 0); *rev = GI("InMode", ax, 1); return 0; }
API cmmCfgSetActSpdCheck(int en, int itv) { SV("ActSpd", 0, 0, en); SV("ActSpd", 0, 1, itv); return 0; }
API cmmCfgGetActSpdCheck(int *en, int *itv) { *en = GI("ActSpd", 0, 0); *itv = GI("ActSpd", 0, 1); return 0; }
API cmmCfgSetSoftLimit(int ax, int en, double n, double p)
{ AX_OK(ax); SV("SoftLim", ax, 0, en); SV("SoftLim", ax, 1, n); SV("SoftLim", ax, 2, p); return 0; }
API cmmCfgGetSoftLimit(int ax, int *en, double *n, double *p)
{ AX_OK(ax); *en = GI("SoftLim", ax, 0); *n = GD("SoftLim", ax, 1); *p = GD("SoftLim", ax, 2); return 0; }
API cmmCfgSetRingCntr(int ax, int target, int en, double max)
{ AX_OK(ax); SV("RingEn", ax, target, en); SV("RingMax", ax, target, max); return 0; }
API cmmCfgGetRingCntr(int ax, int target, int *en, double *max)
{ AX_OK(ax); *en = GI("RingEn", ax, target); *max = GD("RingMax", ax, target); return 0; }

/* speed range: the maximum is told; the minimum follows from it (16-bit rate multiplier) */
API cmmCfgSetSpeedRange(int ax, double max) { AX_OK(ax); SV("SpdMax", ax, 0, max); return 0; }
API cmmCfgGetSpeedRange(int ax, double *min, double *max) { AX_OK(ax); *max = GD("SpdMax", ax, 0); *min = *max / 65535.0; return 0; }

/* speed pattern: accel/decel kept as rates; the _T forms give them as times (rate = speed / time) */
static void sp_set(int ax, int mode, double v, double a, double d)
{ SV("Spd", ax, 0, mode); SV("Spd", ax, 1, v); SV("Spd", ax, 2, a); SV("Spd", ax, 3, d); }
API cmmCfgSetSpeedPattern(int ax, int mode, double v, double a, double d) { AX_OK(ax); sp_set(ax, mode, v, a, d); return 0; }
API cmmCfgGetSpeedPattern(int ax, int *mode, double *v, double *a, double *d)
{ AX_OK(ax); *mode = GI("Spd", ax, 0); *v = GD("Spd", ax, 1); *a = GD("Spd", ax, 2); *d = GD("Spd", ax, 3); return 0; }
API cmmCfgSetSpeedPattern_T(int ax, int mode, double v, double at, double dt)
{ AX_OK(ax); sp_set(ax, mode, v, at > 0 ? v / at : 0, dt > 0 ? v / dt : 0); return 0; }
API cmmCfgGetSpeedPattern_T(int ax, int *mode, double *v, double *at, double *dt)
{
    double a, d;
    if (cmmCfgGetSpeedPattern(ax, mode, v, &a, &d)) return -1;
    *at = a > 0 ? *v / a : 0; *dt = d > 0 ? *v / d : 0;
    return 0;
}
API cmmSxSetSpeedRatio(int ax, int mode, double vr, double ar, double dr)
{ AX_OK(ax); SV("SpdRatio", ax, 0, mode); SV("SpdRatio", ax, 1, vr); SV("SpdRatio", ax, 2, ar); SV("SpdRatio", ax, 3, dr); return 0; }
API cmmOverrideSpeedSet(int ax) { AX_OK(ax); return 0; }
API cmmSxSetCorrection(int ax, int mode, double amount, double vel, int mask)
{ AX_OK(ax); SV("Corr", ax, 0, mode); SV("Corr", ax, 1, amount); SV("Corr", ax, 2, vel); SV("Corr", ax, 3, mask); return 0; }
API cmmSxGetCorrection(int ax, int *mode, double *amount, double *vel, int *mask)
{ AX_OK(ax); *mode = GI("Corr", ax, 0); *amount = GD("Corr", ax, 1); *vel = GD("Corr", ax, 2); *mask = GI("Corr", ax, 3); return 0; }
API cmmSxOptSetSyncMode(int ax, int type, int ref, int method)
{ AX_OK(ax); SV("Sync", ax, 0, type); SV("Sync", ax, 1, ref); SV("Sync", ax, 2, method); return 0; }
API cmmSxOptGetSyncMode(int ax, int *type, int *ref, int *method)
{ AX_OK(ax); *type = GI("Sync", ax, 0); *ref = GI("Sync", ax, 1); *method = GI("Sync", ax, 2); return 0; }

/* ---- home -------------------------------------------------------------------------------------------------- */
API cmmHomeSetConfig(int ax, int mode, int ez, double esc, double ofs)
{ AX_OK(ax); SV("HomeCfg", ax, 0, mode); SV("HomeCfg", ax, 1, ez); SV("HomeCfg", ax, 2, esc); SV("HomeCfg", ax, 3, ofs); return 0; }
API cmmHomeGetConfig(int ax, int *mode, int *ez, double *esc, double *ofs)
{ AX_OK(ax); *mode = GI("HomeCfg", ax, 0); *ez = GI("HomeCfg", ax, 1); *esc = GD("HomeCfg", ax, 2); *ofs = GD("HomeCfg", ax, 3); return 0; }
API cmmHomeSetSpeedPattern(int ax, int mode, double v, double a, double d, double rv)
{ AX_OK(ax); SV("HomeSpd", ax, 0, mode); SV("HomeSpd", ax, 1, v); SV("HomeSpd", ax, 2, a); SV("HomeSpd", ax, 3, d); SV("HomeSpd", ax, 4, rv); return 0; }
API cmmHomeGetSpeedPattern(int ax, int *mode, double *v, double *a, double *d, double *rv)
{ AX_OK(ax); *mode = GI("HomeSpd", ax, 0); *v = GD("HomeSpd", ax, 1); *a = GD("HomeSpd", ax, 2); *d = GD("HomeSpd", ax, 3); *rv = GD("HomeSpd", ax, 4); return 0; }

/* ---- positions and motion ---------------------------------------------------------------------------------- */
/* "Pos"(ax, 0) command, (ax, 1) feedback; "Busy"/"Vel" describe a running V-move. */
static double pos(int ax) { return GD("Pos", ax, 0); }
static void stop_axis(int ax) { SV("Busy", ax, 0, 0); SV("Vel", ax, 0, 0); }

static void set_pos(int ax, double p)
{
    double delta = p - pos(ax);
    SV("Pos", ax, 0, p); SV("Pos", ax, 1, p);
    stop_axis(ax);
    for (int s = 0; s < NAX; s++)   /* registered slaves follow their master */
        if (s != ax && GI("MsSlave", s, 0) && GI("MsMaster", s, 0) == ax) {
            double q = pos(s) + (GI("MsInv", s, 0) ? -delta : delta);
            SV("Pos", s, 0, q); SV("Pos", s, 1, q);
        }
}
static void vmove(int ax, int dir)   /* dir 1: (+), 0: (-) */
{
    SV("Busy", ax, 0, 1); SV("Vel", ax, 0, (dir > 0 ? 1 : -1) * GD("Spd", ax, 1));
}

API cmmSxMove(int ax, double d, int blk) { AX_OK(ax); (void)blk; set_pos(ax, pos(ax) + d); return 0; }
API cmmSxMoveStart(int ax, double d) { return cmmSxMove(ax, d, 0); }
API cmmSxMoveTo(int ax, double p, int blk) { AX_OK(ax); (void)blk; set_pos(ax, p); return 0; }
API cmmSxMoveToStart(int ax, double p) { return cmmSxMoveTo(ax, p, 0); }
API cmmSxVMoveStart(int ax, int dir) { AX_OK(ax); vmove(ax, dir); return 0; }
API cmmSxStop(int ax, int wait, int blk) { AX_OK(ax); (void)wait; (void)blk; stop_axis(ax); return 0; }
API cmmSxStopEmg(int ax) { AX_OK(ax); stop_axis(ax); return 0; }
API cmmSxIsDone(int ax, int *done) { AX_OK(ax); *done = !GI("Busy", ax, 0); return 0; }

API cmmMxMove(int n, int *axes, double *dist, int blk) { if (!mx_ok(n, axes)) return -1; (void)blk; for (int i = 0; i < n; i++) set_pos(axes[i], pos(axes[i]) + dist[i]); return 0; }
API cmmMxMoveStart(int n, int *axes, double *dist) { return cmmMxMove(n, axes, dist, 0); }
API cmmMxMoveTo(int n, int *axes, double *p, int blk) { if (!mx_ok(n, axes)) return -1; (void)blk; for (int i = 0; i < n; i++) set_pos(axes[i], p[i]); return 0; }
API cmmMxMoveToStart(int n, int *axes, double *p) { return cmmMxMoveTo(n, axes, p, 0); }
API cmmMxVMoveStart(int n, int *axes, int *dirs) { if (!mx_ok(n, axes)) return -1; for (int i = 0; i < n; i++) vmove(axes[i], dirs[i]); return 0; }
API cmmMxStop(int n, int *axes, int wait, int blk) { if (!mx_ok(n, axes)) return -1; (void)wait; (void)blk; for (int i = 0; i < n; i++) stop_axis(axes[i]); return 0; }
API cmmMxStopEmg(int n, int *axes) { return cmmMxStop(n, axes, 0, 0); }
API cmmMxIsDone(int n, int *axes, int *done) { if (!mx_ok(n, axes)) return -1; *done = 1; for (int i = 0; i < n; i++) if (GI("Busy", axes[i], 0)) *done = 0; return 0; }

/* ---- interpolation: the map's axes in ascending bit order; arcs use the first two ------------------------------ */
static int map_axes(int map, int *ax)
{
    int mask = GI("IxMap", map, 0), n = 0;
    for (int i = 0; i < NAX; i++) if (mask & (1 << i)) ax[n++] = i;
    return n;
}
API cmmIxMapAxes(int map, int mask, int rsv) { (void)rsv; if ((unsigned)mask >> NAX) return -1; SV("IxMap", map, 0, mask); return 0; }
static int ix_line(int map, const double *v, int rel)
{
    int ax[NAX], n = map_axes(map, ax);
    for (int i = 0; i < n; i++) set_pos(ax[i], (rel ? pos(ax[i]) : 0) + v[i]);
    return 0;
}
API cmmIxLine(int map, double *d, int blk) { (void)blk; return ix_line(map, d, 1); }
API cmmIxLineStart(int map, double *d) { return ix_line(map, d, 1); }
API cmmIxLineTo(int map, double *p, int blk) { (void)blk; return ix_line(map, p, 0); }
API cmmIxLineToStart(int map, double *p) { return ix_line(map, p, 0); }

/* end an arc at (ex, ey); rel: the given end point is an offset from the start */
static int arc_end(int map, double ex, double ey, int rel)
{
    int ax[NAX];
    if (map_axes(map, ax) < 2) return -1;
    if (rel) { ex += pos(ax[0]); ey += pos(ax[1]); }
    set_pos(ax[0], ex); set_pos(ax[1], ey);
    return 0;
}
/* sin/cos without libm (the stand-in links nothing else): quadrant reduction, then Taylor terms to x^16 */
static const double PI = 3.14159265358979323846;
static void sincos_deg(double deg, double *s, double *c)
{
    double q = deg / 90.0, k = (double)(long long)(q + (q >= 0 ? 0.5 : -0.5));
    double x = (q - k) * PI / 2, x2 = x * x, ts = x, tc = 1, ss = x, cc = 1;
    for (int n = 1; n <= 8; n++) {
        ts *= -x2 / ((2 * n) * (2 * n + 1)); ss += ts;
        tc *= -x2 / ((2 * n - 1) * (2 * n)); cc += tc;
    }
    switch (((int)((long long)k % 4) + 4) % 4) {
    case 0: *s = ss; *c = cc; break;
    case 1: *s = cc; *c = -ss; break;
    case 2: *s = -ss; *c = -cc; break;
    default: *s = -cc; *c = ss; break;
    }
}
/* rotate the start point about the centre by angle degrees (positive: counter-clockwise) */
static int arc_angle(int map, double cx, double cy, double angle, int rel)
{
    int ax[NAX];
    if (map_axes(map, ax) < 2) return -1;
    double x = pos(ax[0]), y = pos(ax[1]);
    if (rel) { cx += x; cy += y; }
    double sn, cs, dx = x - cx, dy = y - cy;
    sincos_deg(angle, &sn, &cs);
    return arc_end(map, cx + dx * cs - dy * sn, cy + dx * sn + dy * cs, 0);
}
API cmmIxArcA(int map, double cx, double cy, double ang, int blk) { (void)blk; return arc_angle(map, cx, cy, ang, 1); }
API cmmIxArcAStart(int map, double cx, double cy, double ang) { return arc_angle(map, cx, cy, ang, 1); }
API cmmIxArcATo(int map, double cx, double cy, double ang, int blk) { (void)blk; return arc_angle(map, cx, cy, ang, 0); }
API cmmIxArcAToStart(int map, double cx, double cy, double ang) { return arc_angle(map, cx, cy, ang, 0); }
API cmmIxArcP(int map, double cx, double cy, double ex, double ey, int dir, int blk) { (void)cx; (void)cy; (void)dir; (void)blk; return arc_end(map, ex, ey, 1); }
API cmmIxArcPStart(int map, double cx, double cy, double ex, double ey, int dir) { return cmmIxArcP(map, cx, cy, ex, ey, dir, 0); }
API cmmIxArcPTo(int map, double cx, double cy, double ex, double ey, int dir, int blk) { (void)cx; (void)cy; (void)dir; (void)blk; return arc_end(map, ex, ey, 0); }
API cmmIxArcPToStart(int map, double cx, double cy, double ex, double ey, int dir) { return cmmIxArcPTo(map, cx, cy, ex, ey, dir, 0); }
/* 3-point arcs end at P3 (the callers pass endAngle -1, "not used") */
API cmmIxArc3P(int map, double p2x, double p2y, double p3x, double p3y, double ang, int blk) { (void)p2x; (void)p2y; (void)ang; (void)blk; return arc_end(map, p3x, p3y, 1); }
API cmmIxArc3PStart(int map, double p2x, double p2y, double p3x, double p3y, double ang) { return cmmIxArc3P(map, p2x, p2y, p3x, p3y, ang, 0); }
API cmmIxArc3PTo(int map, double p2x, double p2y, double p3x, double p3y, double ang, int blk) { (void)p2x; (void)p2y; (void)ang; (void)blk; return arc_end(map, p3x, p3y, 0); }
API cmmIxArc3PToStart(int map, double p2x, double p2y, double p3x, double p3y, double ang) { return cmmIxArc3PTo(map, p2x, p2y, p3x, p3y, ang, 0); }
API cmmIxStop(int map, int wait, int blk)
{ (void)wait; (void)blk; int ax[NAX], n = map_axes(map, ax); for (int i = 0; i < n; i++) stop_axis(ax[i]); return 0; }
API cmmIxStopEmg(int map) { return cmmIxStop(map, 0, 0); }
API cmmIxSetSpeedPattern(int map, int vec, int mode, double v, double a, double d) { ixsp_set(0, map, vec, mode, v, a, d, 0, 0); return 0; }
API cmmIxGetSpeedPattern(int map, int *vec, int *mode, double *v, double *a, double *d) { ixsp_get(0, map, vec, mode, v, a, d, 0, 0); return 0; }
API cmmIxIsDone(int map, int *done)
{ int ax[NAX], n = map_axes(map, ax); *done = 1; for (int i = 0; i < n; i++) if (GI("Busy", ax[i], 0)) *done = 0; return 0; }

/* ---- list motion: items given between BeginList and EndList are recorded (EndList puts the list's axes back where
 *      BeginList found them, StartMotion moves them to where the items ended); Lmx items run as they are given.
 *      Status ids 0 state (0 idle, 1 building/running, 2 paused), 1 next item id, 2 axis mask --------------------- */
API cmmLmMapAxes(int lm, int mask, int rsv) { (void)rsv; if ((unsigned)mask >> NAX) return -1; SV("Lm", lm, 2, mask); return 0; }
API cmmLmBeginList(int lm) { SV("Lm", lm, 0, 1); SV("LmRec", lm, 0, 1); for (int a = 0; a < NAX; a++) { SV("LmC", a, lm, pos(a)); SV("LmF", a, lm, GD("Pos", a, 1)); } return 0; }
API cmmLmEndList(int lm)
{
    if (!GI("LmRec", lm, 0)) return 0;                /* not recording: nothing moves */
    SV("LmRec", lm, 0, 0); SV("Lm", lm, 0, 0); SV("LmRun", lm, 0, 1);
    for (int a = 0; a < NAX; a++)
        if (GI("Lm", lm, 2) >> a & 1) { SV("LmEnd", a, lm, pos(a)); SV("Pos", a, 0, GD("LmC", a, lm)); SV("Pos", a, 1, GD("LmF", a, lm)); }
    return 0;
}
API cmmLmStartMotion(int lm)
{
    for (int a = 0; a < NAX && GI("LmRun", lm, 0); a++) if (GI("Lm", lm, 2) >> a & 1) set_pos(a, GD("LmEnd", a, lm));
    SV("Lm", lm, 0, 0); SV("LmRun", lm, 0, 0);
    return 0;
}
API cmmLmAbortMotion(int lm) { SV("Lm", lm, 0, 0); return 0; }
API cmmLmxStart(int lm, int mask, int rsv) { (void)rsv; if ((unsigned)mask >> NAX) return -1; SV("Lm", lm, 2, mask); SV("Lm", lm, 0, 1); return 0; }
API cmmLmxEnd(int lm) { SV("Lm", lm, 0, 0); return 0; }
API cmmLmxPause(int lm) { if (GI("Lm", lm, 0)) SV("Lm", lm, 0, 2); return 0; }
API cmmLmxResume(int lm, int rsv) { (void)rsv; if (GI("Lm", lm, 0) == 2) SV("Lm", lm, 0, 1); return 0; }
API cmmLmxSetNextItemId(int lm, int id) { SV("Lm", lm, 1, id); return 0; }
API cmmLmxGetSts(int lm, int id, int *v) { *v = GI("Lm", lm, id); return 0; }

/* ---- master/slave: a slave's master is its pair partner (0-1, 2-3) ------------------------------------------------ */
API cmmMsRegisterSlave(int ax, double maxSpd, int inv)
{ AX_OK(ax); SV("MsSlave", ax, 0, 1); SV("MsMaster", ax, 0, ax ^ 1); SV("MsInv", ax, 0, inv); SV("MsMaxSpd", ax, 0, maxSpd); return 0; }
API cmmMsUnregisterSlave(int ax) { AX_OK(ax); SV("MsSlave", ax, 0, 0); return 0; }
API cmmMsCheckSlaveState(int ax, int *st) { AX_OK(ax); *st = GI("MsSlave", ax, 0); return 0; }
API cmmMsGetMasterAxis(int ax, int *m) { AX_OK(ax); *m = GI("MsSlave", ax, 0) ? GI("MsMaster", ax, 0) : -1; return 0; }

/* ---- home moves finish at position 0 with success ----------------------------------------------------------------- */
API cmmHomeMove(int ax, int dir, int blk) { AX_OK(ax); (void)dir; (void)blk; set_pos(ax, 0); SV("HomeSuccess", ax, 0, 1); return 0; }
API cmmHomeMoveStart(int ax, int dir) { return cmmHomeMove(ax, dir, 0); }
API cmmHomeIsBusy(int ax, int *busy) { AX_OK(ax); *busy = 0; return 0; }

/* ---- status ------------------------------------------------------------------------------------------------------- */
API cmmStSetPosition(int ax, int src, double p) { AX_OK(ax); SV("Pos", ax, src, p); return 0; }
API cmmStGetPosition(int ax, int src, double *p) { AX_OK(ax); *p = GD("Pos", ax, src); return 0; }
API cmmStSetCount(int ax, int src, int c) { AX_OK(ax); SV("Pos", ax, src, c * unit_dist(ax)); return 0; }
API cmmStGetCount(int ax, int src, int *c) { AX_OK(ax); double q = GD("Pos", ax, src) / unit_dist(ax); *c = (int)(q >= 0 ? q + 0.5 : q - 0.5); return 0; }
API cmmStGetSpeed(int ax, int src, double *v) { AX_OK(ax); (void)src; *v = GD("Vel", ax, 0); return 0; }
API cmmStReadMotionState(int ax, int *st) { AX_OK(ax); *st = GI("Busy", ax, 0); return 0; }
API cmmStReadMioStatuses(int ax, int *st)
{
    AX_OK(ax);
    int s = 0;
    double fb = GD("Pos", ax, 1);
    if (!GI("Busy", ax, 0)) s |= 1 << MST_INPOS;
    if (GI("HomeSuccess", ax, 0) && fb == 0) s |= 1 << MST_ORIGIN;
    if (GI("SoftLim", ax, 0) && fb <= GD("SoftLim", ax, 1)) s |= 1 << MST_LIMIT_N;
    if (GI("SoftLim", ax, 0) && fb >= GD("SoftLim", ax, 2)) s |= 1 << MST_LIMIT_P;
    if (GI("ServoOn", ax, 0)) s |= 1 << MST_SERVO_ON;
    if (GI("Emg", 0, 0)) s |= 1 << MST_EMG;
    *st = s;
    return 0;
}

/* ---- general ------------------------------------------------------------------------------------------------------ */
API cmmGnDeviceLoad(int reset, int *numAxes)
{
    if (reset) memset(si_tab, 0, sizeof si_tab);
    loaded = 1;
    *numAxes = NAX;
    return 0;
}
API cmmGnDeviceUnload(void) { loaded = 0; return 0; }
API cmmGnDeviceReset(void) { memset(si_tab, 0, sizeof si_tab); return 0; }
API cmmGnSetAlarmRes(int ax, int on) { AX_OK(ax); SV("AlarmRes", ax, 0, on); return 0; }
API cmmGnSetEmergency(int on, int dec)
{
    SV("Emg", 0, 0, on); SV("Emg", 0, 1, dec);
    if (on) for (int i = 0; i < NAX; i++) stop_axis(i);
    return 0;
}
API cmmGnGetEmergency(int *on) { *on = GI("Emg", 0, 0); return 0; }

API cmmAdvEnumMotDevices(TMotDevEnum *e)
{
    memset(e, 0, sizeof *e);
    e->numDevs = 1;
    e->Dev[0].deviceID = MODEL; e->Dev[0].numAxes = NAX; e->Dev[0].iniAxis = 0;
    return 0;
}
API cmmAdvEnumDioDevices(TDioDevEnum *e)
{
    memset(e, 0, sizeof *e);
    e->numDevs = 1;   /* the DIO part of the motion board */
    TDioDevInfo *d = &e->Dev[0];
    d->deviceID = MODEL; d->bMotionDevice = 1;
    d->diNum = NDI; d->diIniChan = 0; d->doNum = NDO; d->doIniChan = 0;
    return 0;
}
API cmmAdvGetNumAvailDioChan(int isInput, int *n) { *n = isInput ? NDI : NDO; return 0; }

/* ---- digital I/O: DO stored per channel, DI reads the DO of the same channel --------------------------------------- */
API cmmDoPutOne(int ch, int v) { if (ch < 0 || ch >= NDO) return -1; SV("DO", ch, 0, v != 0); return 0; }
API cmmDoGetOne(int ch, int *v) { *v = GI("DO", ch, 0); return 0; }
API cmmDiSetInputLogic(int ch, int v) { SV("DiLogic", ch, 0, v); return 0; }
API cmmDiGetInputLogic(int ch, int *v) { *v = GI("DiLogic", ch, 0); return 0; }
API cmmDoSetOutputLogic(int ch, int v) { SV("DoLogic", ch, 0, v); return 0; }
API cmmDoGetOutputLogic(int ch, int *v) { *v = GI("DoLogic", ch, 0); return 0; }
API cmmDiGetOne(int ch, int *v) { *v = (ch >= 0 && ch < NDI) ? GI("DO", ch, 0) : 0; return 0; }
API cmmDoPutMulti(int ini, int n, int bits)
{ for (int i = 0; i < n && i < 32; i++) if (ini + i >= 0 && ini + i < NDO) SV("DO", ini + i, 0, (bits >> i) & 1); return 0; }
static unsigned get_multi(int ini, int n, int lim)
{ unsigned b = 0; for (int i = 0; i < n && i < 32; i++) if (ini + i >= 0 && ini + i < lim && GI("DO", ini + i, 0)) b |= 1u << i; return b; }
API cmmDoGetMulti(int ini, int n, unsigned *bits) { *bits = get_multi(ini, n, NDO); return 0; }
API cmmDiGetMulti(int ini, int n, unsigned *bits) { *bits = get_multi(ini, n, NDI); return 0; }
