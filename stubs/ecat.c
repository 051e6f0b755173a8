/* Stand-in for the WELREDEX EtherCAT master SDK "WelredexEcatSdk.Dll" (built as libWelredexEcatSdk.Dll.so), which this
 * machine lacks. It describes one network: a WELREDEX-LX551 master board (ProdId 42320, moduleList "A5505032") with three
 * slaves: slave 0 (0x1001) a 4-axis servo/pulse drive (axes 0..3), slave 1 (0x1002) a 16 DI / 16 DO I/O module, slave 2
 * (0x1003) a 4 AI / 4 AO analog module (global channels 0..3; each AI reads the AO of the same channel); and a
 * second network (a second LX551) with slave 0 (0x2001) a coupler without channels and slave 1 (0x2002) a CMC 6-axis
 * step controller, whose axes Info_Mot makes PDO slave axes (Info_Mot counts those from slave 1).
 * Motion commands move the command and feedback positions of the axes they address and finish at once (a V-move runs
 * until a stop; list motion runs its recorded steps on ecmLmCtl_Run); Set/Get pairs store per axis (map, list, channel)
 * and read back; each DI reads the DO of the same global channel; each slave keeps a CoE object dictionary, an EEPROM and
 * its registers, and real PDO buffers. Signatures follow ElvaVia.EtherCAT.SafeNativeMethods
 * (src/ElvaVia/EtherCAT/SafeNativeMethods.cs). */
#include "ecat_shared.h"
#include <pthread.h>
#include <time.h>

#define NAX    4
#define NSLV   5                /* slaves 0..2 on network 0, 3..4 on network 1 */
#define NSLV0  3
#define NDI    16
#define NDO    16
#define NMAP   8
#define NLM    8
#define PRODID 42320            /* WELREDEX-LX551 */
#define VEND   0x5032u
#define LA_BASE 0               /* process image byte offset of the DI module's inputs: the logic bit address of DI
                                   channel n is n, as Info_Axis.ExtStop_Channel reads it back (byte * 8 + bit) */
#define API EXPORT int

typedef struct { int AxisType; unsigned VendId, ProdCode; unsigned short PhysAddr; unsigned AxisCount; int AliasILValue; } TEcSlaveCfg;
typedef struct { int NumChannels, StaGlobChannel; } TEcSlvChanInfo;
typedef struct { TEcSlvChanInfo DiInfo, DoInfo, aiInfo, aoInfo; } TEcSlvTypeInfo;
typedef struct { int ProdId; } TEcDevInfo;
typedef struct { int MajorVer, MinorVer, BuildNo, RevNo; } TEcVerInfo;
typedef struct { int nFwCompResult, nWdmCompResult; } TEcFileVerInfo_SDK;
typedef struct { int nFwCompResult; } TEcFileVerInfo_WDM;
typedef struct { TEcVerInfo CurVer; } TEcFileVerInfo_FW;
typedef struct { unsigned short AddrOfs, BitIdx; } TEcLogicAddr;

static const TEcSlaveCfg slv[NSLV] = {
    { 1, VEND, 0x50324004u, 0x1001, NAX, 1 },   /* AxisType ServoOrPulse, 4 axes, alias = first axis + 1 */
    { 0, VEND, 0x5032D316u, 0x1002, 0, 0 },     /* AxisType NONE: I/O */
    { 0, VEND, 0x5032A044u, 0x1003, 0, 0 },     /* AxisType NONE: analog I/O */
    { 0, VEND, 0x5032A000u, 0x2001, 0, 0 },     /* network 1: coupler */
    { 2, VEND, 0x50323766u, 0x2002, 6, 1 },     /* network 1: AxisType StepServo, CMC (6 axes) */
};
static const TEcSlvTypeInfo slvio[NSLV] = { { {0, 0}, {0, 0}, {0, 0}, {0, 0} }, { {NDI, 0}, {NDO, 0}, {0, 0}, {0, 0} },
                                            { {0, 0}, {0, 0}, {4, 0}, {4, 0} } };
static unsigned char in_pdo[NSLV][1024], out_pdo[NSLV][1024];
static void *pdo_cycle(void *arg);

typedef struct { double cmd, fb; int moving, vdir, homed; } axis_t;
static axis_t ax[NAX];
static unsigned sxdo[NAX];                      /* driver DO of each axis */
static int map_n[NMAP], map_ax[NMAP][NAX];      /* interpolation maps */
typedef struct { int rec, state, steps, rem, runIdx; unsigned mask; double c[NAX], f[NAX], targ[NAX]; } lm_t;
static lm_t lm[NLM];                            /* list motion: state 0 idle, 1 built, 2 running, 3 done, 4 stopped */

#define SV(k, a, b, v) si_set(k, a, b, (double)(v))
static int ax_ok(int a) { return a >= 0 && a < NAX; }
static void init(void)
{
    static int done;
    if (done) return;
    done = 1;
    for (int s = 0; s < NSLV; s++) es_identity(s, slv[s].VendId, slv[s].ProdCode, 1, slv[s].PhysAddr);
    pthread_t t;
    pthread_create(&t, 0, pdo_cycle, 0);
}
static int phys2idx(unsigned short phys) { for (int s = 0; s < NSLV; s++) if (slv[s].PhysAddr == phys) return s; return -1; }
/* slave s of network net -> index in slv[] */
static int slot(int net, int s) { int n = net ? NSLV - NSLV0 : NSLV0; return s >= 0 && s < n ? (net ? NSLV0 : 0) + s : -1; }

/* ---- general ----------------------------------------------------------------------------------------------- */
API ecGn_LoadDevice(int *e) { init(); return es_ok(e); }
API ecGn_UnloadDevices(int *e) { return es_ok(e); }
API ecGn_GetNumNetworks(int *e) { es_ok(e); return 2; }
API ecNet_GetDevIdx(int net) { return net; }
API ecGn_GetDevInfo(int dev, TEcDevInfo *d, int *e) { if (dev < 0 || dev > 1 || !d) return es_fail(e); d->ProdId = PRODID; return es_ok(e); }
EXPORT unsigned ecNet_GetCfgSlaveCount(int net, int *e) { es_ok(e); return net ? NSLV - NSLV0 : NSLV0; }
API ecNet_GetVerInfo(int net, TEcFileVerInfo_SDK *sdk, TEcFileVerInfo_WDM *wdm, TEcFileVerInfo_FW *fw, int *e)
{
    TEcVerInfo fwv = { 1, 90, 0, 0 };            /* firmware 1.90.0.0 */
    if (sdk) { sdk->nFwCompResult = 1; sdk->nWdmCompResult = 1; }
    if (wdm) wdm->nFwCompResult = 1;
    if (fw) fw->CurVer = fwv;
    es_ok(e);
    return 1;                                   /* versions match */
}

/* ---- slaves ------------------------------------------------------------------------------------------------ */
API ecCfg_GetSlaveConfig(int net, int s, TEcSlaveCfg *cfg, int *e)
{ int k = slot(net, s); if (k < 0 || !cfg) return es_fail(e); *cfg = slv[k]; return es_ok(e); }
API ecSlv_GetTypeInfo_A(int net, int s, TEcSlvTypeInfo *ti, int *e)
{ int k = slot(net, s); if (k < 0 || !ti) return es_fail(e); *ti = slvio[k]; return es_ok(e); }
API ecSlv_PhysAddr2SlvIdx(int net, unsigned short phys, int *e) { int s = phys2idx(phys); if (s < 0) es_fail(e); else es_ok(e); return s < NSLV0 ? s : s - NSLV0; }
EXPORT void *ecSlv_InPDO_GetBufPtr(int net, unsigned short phys, int pdo, int *e)
{ int s = phys2idx(phys); if (s < 0) { es_fail(e); return 0; } es_ok(e); return in_pdo[s]; }
EXPORT void *ecSlv_OutPDO_GetBufPtr(int net, unsigned short phys, int pdo, int *e)
{ int s = phys2idx(phys); if (s < 0) { es_fail(e); return 0; } es_ok(e); return out_pdo[s]; }

/* the CMC's CiA 402 drives: every 0.1 ms (the process data cycle) each axis reads its output PDO (Control_Word u16,
 * Modes_of_Operation s8, Target_Position i32, Target_Velocity i32: 11 bytes) and, when it changed, answers in its input
 * PDO (Status_Word u16, Modes_of_Operation_Display s8, Position_Actual_Value i32, Velocity_Actual_Value i32,
 * Digital_Input u32: 15 bytes). Control_Word 0x0F = operation enabled; in mode 1 (profile position) a rising bit 4 takes
 * Target_Position, relative to the actual position when bit 6 is set, and gets there at once, unless it is the end of
 * the position range (+-0x7FFFFFFF): then it runs until bit 8 (halt); mode 3 (profile velocity) runs at Target_Velocity
 * unless halted; mode 6 (homing) on a rising bit 4 makes the actual position 0; a rising bit 11 clears the position.
 * Status_Word: 0x40 switch on disabled, 0x21 ready, 0x23 switched on, 0x27 operation enabled; bit 10 target reached,
 * bit 12 set-point acknowledged (mode 1) / homing attained (mode 6). Status_Word is written last. */
typedef struct { unsigned short cw; signed char mode; int vel, run, homed; } drive_t;
static drive_t drv[NSLV][8];
static void drive(unsigned char *in, const unsigned char *out, drive_t *d)
{
    unsigned short cw, sw, rise;
    signed char mode = (signed char)out[2];
    int tpos, vel, pos, en;
    memcpy(&cw, out, 2); memcpy(&tpos, out + 3, 4); memcpy(&vel, out + 7, 4); memcpy(&pos, in + 3, 4);
    if (cw == d->cw && mode == d->mode && vel == d->vel) return;
    rise = cw & ~d->cw;
    d->cw = cw; d->mode = mode; d->vel = vel;
    en = (cw & 0x0F) == 0x0F;
    if (en && (rise & 0x10) && mode == 1) {
        d->run = tpos >= 0x7FFFFFFF || tpos <= -0x7FFFFFFF;
        if (!d->run) pos = (cw & 0x40 ? pos : 0) + tpos;
    }
    if (en && (rise & 0x10) && mode == 6) { pos = 0; d->homed = 1; }
    if (rise & 0x800) pos = 0;
    if (!en || (cw & 0x100) || mode != 1) d->run = 0;
    vel = en && mode == 3 && !(cw & 0x100) ? vel : 0;
    sw = (cw & 6) != 6 ? 0x40 : !(cw & 1) ? 0x21 : !(cw & 8) ? 0x23 : 0x27;
    if (!d->run) sw |= 0x400;
    if ((mode == 1 && (cw & 0x10)) || (mode == 6 && d->homed)) sw |= 0x1000;
    in[2] = (unsigned char)mode; memcpy(in + 3, &pos, 4); memcpy(in + 7, &vel, 4); memcpy(in, &sw, 2);
}
static void *pdo_cycle(void *arg)
{
    struct timespec t = { 0, 100000 };
    for (;;) {
        for (int s = 0; s < NSLV; s++)              /* AxisType StepServo: the CMC */
            for (unsigned j = 0; slv[s].AxisType == 2 && j < slv[s].AxisCount; j++)
                drive(in_pdo[s] + 15 * j, out_pdo[s] + 11 * j, &drv[s][j]);
        nanosleep(&t, 0);
    }
    return arg;
}

/* CoE SDO: _A by slave index, otherwise by physical address */
#define SDO_A(FN, T, CAP, W) API FN(int net, int s, int idx, int sub, int ca, int size, T buf, int *e) { init(); return es_sdo(slot(net, s), idx, sub, size, buf, CAP, W, e); }
#define SDO_P(FN, T, CAP, W) API FN(int net, unsigned short phys, int idx, int sub, int ca, int size, T buf, int *e) { init(); return es_sdo(phys2idx(phys), idx, sub, size, buf, CAP, W, e); }
SDO_A(ecSlv_ReadCoeSdo_A, int *, 4, 0)
SDO_A(ecSlv_ReadCoeSdo_A_L, long long *, 8, 0)
SDO_A(ecSlv_ReadCoeSdo_A_Float, float *, 4, 0)
SDO_A(ecSlv_ReadCoeSdo_A_Array, unsigned char *, size, 0)
SDO_A(ecSlv_WriteCoeSdo_A, int *, 4, 1)
SDO_A(ecSlv_WriteCoeSdo_A_L, long long *, 8, 1)
SDO_A(ecSlv_WriteCoeSdo_A_Float, float *, 4, 1)
SDO_A(ecSlv_WriteCoeSdo_A_Array, unsigned char *, size, 1)
SDO_P(ecSlv_ReadCoeSdo, int *, 4, 0)
SDO_P(ecSlv_ReadCoeSdo_Float, float *, 4, 0)
SDO_P(ecSlv_ReadCoeSdo_Array, unsigned char *, size, 0)
SDO_P(ecSlv_WriteCoeSdo, int *, 4, 1)
SDO_P(ecSlv_WriteCoeSdo_Float, float *, 4, 1)
SDO_P(ecSlv_WriteCoeSdo_Array, unsigned char *, size, 1)

/* EEPROM and ESC registers */
#define MEM_A(FN, F, W) API FN(int net, int s, int addr, int size, int *d, int *e) { init(); return F(slot(net, s), addr, size, d, W, e); }
#define MEM_P(FN, F, W) API FN(int net, unsigned short phys, int addr, int size, int *d, int *e) { init(); return F(phys2idx(phys), addr, size, d, W, e); }
MEM_A(ecSlv_ReadEEPR_A, es_eeprom, 0)
MEM_A(ecSlv_WriteEEPR_A, es_eeprom, 1)
MEM_P(ecSlv_ReadEEPR, es_eeprom, 0)
MEM_P(ecSlv_WriteEEPR, es_eeprom, 1)
MEM_A(ecSlv_ReadReg_A, es_register, 0)
MEM_A(ecSlv_WriteReg_A, es_register, 1)
MEM_P(ecSlv_ReadReg, es_register, 0)
MEM_P(ecSlv_WriteReg, es_register, 1)

/* ---- digital I/O: global channels 0..15 on slave 1; _L = slave address + local channel ------------------------- */
static int dio_base(unsigned short phys, int isdo)
{ int s = phys2idx(phys); if (s < 0) return -1; TEcSlvChanInfo c = isdo ? slvio[s].DoInfo : slvio[s].DiInfo; return c.NumChannels ? c.StaGlobChannel : -1; }
static int di_one(int ch, int *e) { if (ch < 0 || ch >= NDI) return es_fail(e), 0; es_ok(e); return es_do >> ch & 1; }
static unsigned di_multi(int ini, int n, int *e) { if (ini < 0 || ini >= NDI) return es_fail(e), 0; es_ok(e); return es_bits(es_do, ini, es_min(n, NDI - ini)); }
static int do_put(int ini, int n, unsigned mask, int *e)
{ if (ini < 0 || ini >= NDO) return es_fail(e); es_put_bits(ini, es_min(n, NDO - ini), mask); return es_ok(e); }

API ecdiGetNumChannels(int net, int *e) { es_ok(e); return NDI; }
API ecdoGetNumChannels(int net, int *e) { es_ok(e); return NDO; }
API ecdiGetOne(int net, int ch, int *e) { return di_one(ch, e); }
API ecdiGetOne_L(int net, unsigned short phys, int ch, int *e) { int b = dio_base(phys, 0); return b < 0 ? (es_fail(e), 0) : di_one(b + ch, e); }
EXPORT unsigned ecdiGetMulti(int net, unsigned ini, unsigned char n, int *e) { return di_multi((int)ini, n, e); }
EXPORT unsigned ecdiGetMulti_L(int net, unsigned short phys, unsigned ini, unsigned char n, int *e)
{ int b = dio_base(phys, 0); return b < 0 ? (es_fail(e), 0) : di_multi(b + (int)ini, n, e); }
/* (exported functions never call each other: another stand-in loaded in the same process may export the same name) */
static int do_one(int ch, int *e) { if (ch < 0 || ch >= NDO) return es_fail(e), 0; es_ok(e); return es_do >> ch & 1; }
static unsigned do_multi(int ini, int n, int *e) { if (ini < 0 || ini >= NDO) return es_fail(e), 0; es_ok(e); return es_bits(es_do, ini, es_min(n, NDO - ini)); }
API ecdoGetOne(unsigned net, unsigned ch, int *e) { return do_one((int)ch, e); }
API ecdoGetOne_L(unsigned net, unsigned short phys, int ch, int *e) { int b = dio_base(phys, 1); return b < 0 ? (es_fail(e), 0) : do_one(b + ch, e); }
API ecdoPutOne(unsigned net, unsigned ch, int st, int *e) { return do_put((int)ch, 1, st ? 1 : 0, e); }
API ecdoPutOne_L(unsigned net, unsigned short phys, int ch, int st, int *e) { int b = dio_base(phys, 1); return b < 0 ? es_fail(e) : do_put(b + ch, 1, st ? 1 : 0, e); }
EXPORT unsigned ecdoGetMulti(int net, unsigned ini, unsigned char n, int *e) { return do_multi((int)ini, n, e); }
EXPORT unsigned ecdoGetMulti_L(int net, unsigned short phys, unsigned ini, unsigned char n, int *e)
{ int b = dio_base(phys, 1); return b < 0 ? (es_fail(e), 0) : do_multi(b + (int)ini, n, e); }
API ecdoPutMulti(int net, unsigned ini, unsigned char n, unsigned mask, int *e) { return do_put((int)ini, n, mask, e); }
API ecdoPutMulti_L(int net, unsigned short phys, unsigned ini, unsigned char n, unsigned mask, int *e)
{ int b = dio_base(phys, 1); return b < 0 ? es_fail(e) : do_put(b + (int)ini, n, mask, e); }

/* logic bit address of a DI channel: low 16 bits = byte offset in the process image, high 16 bits = bit */
static unsigned la_from(int ch, int *e) { if (ch < 0 || ch >= NDI) return es_fail(e), 0; es_ok(e); return (unsigned)(LA_BASE + ch / 8) | (unsigned)(ch % 8) << 16; }
EXPORT unsigned ecdiGetLogicAddr(int net, unsigned ch, int *e) { return la_from((int)ch, e); }
EXPORT unsigned ecdiLogBitAddr_FromGlobalChannel(int net, int ch, int *e) { return la_from(ch, e); }
API ecdiLogBitAddr_ToGlobalChannel(int net, unsigned la, int *e)
{
    int ch = ((int)(la & 0xFFFF) - LA_BASE) * 8 + (int)(la >> 16);
    if ((la >> 16) > 7 || ch < 0 || ch >= NDI) return es_fail(e), -1;
    es_ok(e);
    return ch;
}

ES_AIO_FUNCS

/* ---- motion ------------------------------------------------------------------------------------------------ */
API ecmGn_GetAxisList(int net, unsigned char *list, int size, int *e)
{ for (int i = 0; !net && list && i < NAX && i < size; i++) list[i] = (unsigned char)i; es_ok(e); return net ? 0 : NAX; }
API ecmGn_AxisToSlaveIndex(int net, int a, int *e) { if (!ax_ok(a)) return es_fail(e), -1; es_ok(e); return 0; }
API ecmGn_SlaveIndexToAxis(int net, int s, int *e) { int k = slot(net, s); if (k < 0 || !slv[k].AxisCount) return es_fail(e), -1; es_ok(e); return slv[k].AliasILValue - 1; }

/* list motion: a motion command given while a list records (Begin..End) on one of its axes is one step; End puts
 * the axes back where Begin found them and Run moves them to where the steps ended. A list Run while it records
 * carries its steps out as they come (state 2 until the first, then 3); Stop holds it (state 4): the steps given then
 * wait, the axes staying where they are, until Run moves them to where those steps end */
static void lm_step(lm_t *l)
{
    l->steps++;
    if (l->state == 2) l->state = 3;
    if (l->state == 3) l->runIdx = l->steps - 1;
    if (l->state == 4) { l->rem++; for (int a = 0; a < NAX; a++) if (l->mask >> a & 1) { l->targ[a] = ax[a].cmd; ax[a].cmd = l->c[a]; ax[a].fb = l->f[a]; } }
}
static void lm_note(unsigned mask) { for (int i = 0; i < NLM; i++) if (lm[i].rec && (lm[i].mask & mask)) lm_step(&lm[i]); }
static void go(int a, double pos) { ax[a].cmd = ax[a].fb = pos; ax[a].moving = 0; ax[a].vdir = 0; }

static int sx_move(int a, double v, int rel, int *e)
{ if (!ax_ok(a)) return es_fail(e); go(a, rel ? ax[a].cmd + v : v); lm_note(1u << a); return es_ok(e); }
#define SX_MOVE(FN, REL) API FN(int net, int a, double v, int *e) { return sx_move(a, v, REL, e); }
SX_MOVE(ecmSxMot_Move, 1)
SX_MOVE(ecmSxMot_Move_NB, 1)
SX_MOVE(ecmSxMot_MoveStart, 1)
SX_MOVE(ecmSxMot_MoveTo, 0)
SX_MOVE(ecmSxMot_MoveTo_NB, 0)
SX_MOVE(ecmSxMot_MoveToStart, 0)
API ecmSxMot_VMoveStart(int net, int a, int dir, int *e)
{ if (!ax_ok(a)) return es_fail(e); ax[a].moving = 1; ax[a].vdir = dir ? 1 : -1; lm_note(1u << a); return es_ok(e); }
API ecmSxMot_Stop(int net, int a, int mode, int wait, int *e) { if (!ax_ok(a)) return es_fail(e); ax[a].moving = 0; ax[a].vdir = 0; return es_ok(e); }
API ecmSxMot_OverrideSpeed(int net, int a, int *e) { return ax_ok(a) ? es_ok(e) : es_fail(e); }
API ecmSxMot_SetTargTorq(int net, int a, int t, int *e) { SV("TargTorq", a, 0, t); return es_ok(e); }

EXPORT double ecmSxSt_GetPosition(int net, int a, int src, int *e) { if (!ax_ok(a)) return es_fail(e), 0; es_ok(e); return src % 2 ? ax[a].fb : ax[a].cmd; }  /* even sources command, odd feedback */
API ecmSxSt_SetPosition(int net, int a, double p, int *e) { if (!ax_ok(a)) return es_fail(e); ax[a].cmd = ax[a].fb = p; return es_ok(e); }
static double unit_dist(int a) { double u = si_get("UnitDist", a, 0, 1.0); return u != 0 ? u : 1.0; }
/* count = position / unit distance; even sources are command counts, odd ones feedback counts */
API ecmSxSt_GetCount(int net, int a, int src, int *e) { if (!ax_ok(a)) return es_fail(e), 0; es_ok(e); return es_round((src % 2 ? ax[a].fb : ax[a].cmd) / unit_dist(a)); }
API ecmSxSt_SetCount(int net, int a, int c, int *e) { if (!ax_ok(a)) return es_fail(e); ax[a].cmd = ax[a].fb = c * unit_dist(a); return es_ok(e); }
EXPORT double ecmSxSt_GetCurSpeed(int net, int a, int src, int *e)
{ if (!ax_ok(a)) return es_fail(e), 0; es_ok(e); return ax[a].moving ? ax[a].vdir * si_get("sp.work", a, 0, 0) : 0; }
EXPORT double ecmSxSt_GetCurTorque(int net, int a, int *e) { es_ok(e); return si_get("TargTorq", a, 0, 0); }
/* flags: bit 2 = servo on; home flags: bit 2 = homing done */
EXPORT unsigned short ecmSxSt_GetFlags(int net, int a, int *e) { if (!ax_ok(a)) return es_fail(e), 0; es_ok(e); return si_geti("Svon", a, 0, 0) ? 1 << 2 : 0; }
EXPORT unsigned short ecmSxSt_GetDI(int net, int a, int *e) { if (!ax_ok(a)) es_fail(e); else es_ok(e); return 0; }  /* no mechanical input is wired */
API ecmSxSt_GetMotState(int net, int a, int *e) { if (!ax_ok(a)) return es_fail(e), 0; es_ok(e); return ax[a].moving; }
EXPORT unsigned char ecmSxSt_IsBusy(int net, int a, int *e) { if (!ax_ok(a)) return es_fail(e), 0; es_ok(e); return (unsigned char)ax[a].moving; }

/* multi axis */
static int mx_ok(int n, const int *axes) { if (!axes || n < 0 || n > NAX) return 0; for (int i = 0; i < n; i++) if (!ax_ok(axes[i])) return 0; return 1; }
static unsigned mx_mask(int n, const int *axes) { unsigned m = 0; for (int i = 0; i < n; i++) m |= 1u << axes[i]; return m; }
API ecmMxMot_MoveStart(int net, int n, int *axes, double *d, int *e)
{ if (!mx_ok(n, axes) || !d) return es_fail(e); for (int i = 0; i < n; i++) go(axes[i], ax[axes[i]].cmd + d[i]); lm_note(mx_mask(n, axes)); return es_ok(e); }
API ecmMxMot_MoveToStart(int net, int n, int *axes, double *p, int *e)
{ if (!mx_ok(n, axes) || !p) return es_fail(e); for (int i = 0; i < n; i++) go(axes[i], p[i]); lm_note(mx_mask(n, axes)); return es_ok(e); }
API ecmMxMot_VMoveStart(int net, int n, int *axes, int *dir, int *e)
{
    if (!mx_ok(n, axes) || !dir) return es_fail(e);
    for (int i = 0; i < n; i++) { ax[axes[i]].moving = 1; ax[axes[i]].vdir = dir[i] ? 1 : -1; }
    lm_note(mx_mask(n, axes));
    return es_ok(e);
}
API ecmMxMot_Stop(int net, int n, int *axes, int mode, int wait, int *e)
{ if (!mx_ok(n, axes)) return es_fail(e); for (int i = 0; i < n; i++) ax[axes[i]].moving = ax[axes[i]].vdir = 0; return es_ok(e); }
API ecmMxSt_IsBusy(int net, int n, int *axes, int *e)
{ if (!mx_ok(n, axes)) return es_fail(e), 0; es_ok(e); for (int i = 0; i < n; i++) if (ax[axes[i]].moving) return 1; return 0; }
API ecmMxSt_WaitCompt(int net, int n, int *axes, int *e) { return mx_ok(n, axes) ? es_ok(e) : es_fail(e); }
API ecmMxSt_WaitCompt_NB(int net, int n, int *axes, int *e) { return mx_ok(n, axes) ? es_ok(e) : es_fail(e); }

/* interpolation: maps, lines, arcs (on the first two axes of the map) */
static int map_ok(int m) { return m >= 0 && m < NMAP && map_n[m] > 0; }
API ecmIxCfg_MapAxes(int net, int m, int n, int *axes, int *e)
{
    if (m < 0 || m >= NMAP || n < 1 || !mx_ok(n, axes)) return es_fail(e);
    map_n[m] = n;
    for (int i = 0; i < n; i++) map_ax[m][i] = axes[i];
    return es_ok(e);
}
API ecmIxCfg_UnmapAxes(int net, int m, int *e) { if (m < 0 || m >= NMAP) return es_fail(e); map_n[m] = 0; return es_ok(e); }
static int ix_line(int m, const double *v, int rel, int *e)
{
    if (!map_ok(m) || !v) return es_fail(e);
    for (int i = 0; i < map_n[m]; i++) { int a = map_ax[m][i]; go(a, rel ? ax[a].cmd + v[i] : v[i]); }
    lm_note(mx_mask(map_n[m], map_ax[m]));
    return es_ok(e);
}
#define IX_LINE(FN, REL) API FN(int net, int m, double *v, int *e) { return ix_line(m, v, REL, e); }
IX_LINE(ecmIxMot_Line, 1)
IX_LINE(ecmIxMot_LineStart, 1)
IX_LINE(ecmIxMot_LineTo, 0)
IX_LINE(ecmIxMot_LineToStart, 0)

/* sine and cosine of an angle in degrees (exact at multiples of 90) */
static void sincos_deg(double deg, double *s, double *c)
{
    const double PI = 3.14159265358979323846;
    double q = deg / 90.0;
    long long qi = (long long)(q < 0 ? q - 0.5 : q + 0.5);
    if (q == (double)qi) { static const double S[4] = { 0, 1, 0, -1 }; int k = (int)(((qi % 4) + 4) % 4); *s = S[k]; *c = S[(k + 1) % 4]; return; }
    double r = deg * PI / 180.0;
    r -= 2 * PI * (double)(long long)(r / (2 * PI));
    if (r > PI) r -= 2 * PI; else if (r < -PI) r += 2 * PI;
    double ts = r, tc = 1, ss = 0, cc = 0;
    for (int k = 0; k < 24; k++) {
        ss += ts; ts *= -r * r / ((2 * k + 2) * (2 * k + 3));
        cc += tc; tc *= -r * r / ((2 * k + 1) * (2 * k + 2));
    }
    *s = ss; *c = cc;
}
/* end the arc of map m at (x, y) */
static int ix_end(int m, double x, double y, int *e)
{
    go(map_ax[m][0], x); go(map_ax[m][1], y);
    lm_note(mx_mask(2, map_ax[m]));
    return es_ok(e);
}
static int ix_rot(int m, double cx, double cy, double ang, int *e)
{
    double x0 = ax[map_ax[m][0]].cmd - cx, y0 = ax[map_ax[m][1]].cmd - cy, s, c;
    sincos_deg(ang, &s, &c);
    return ix_end(m, cx + x0 * c - y0 * s, cy + x0 * s + y0 * c, e);
}
static int arc_ang(int m, double cx, double cy, double ang, int abs, int *e)
{
    if (!map_ok(m) || map_n[m] < 2) return es_fail(e);
    if (!abs) { cx += ax[map_ax[m][0]].cmd; cy += ax[map_ax[m][1]].cmd; }
    return ix_rot(m, cx, cy, ang, e);
}
static int arc_pos(int m, double ex, double ey, int abs, int *e)
{
    if (!map_ok(m) || map_n[m] < 2) return es_fail(e);
    if (!abs) { ex += ax[map_ax[m][0]].cmd; ey += ax[map_ax[m][1]].cmd; }
    return ix_end(m, ex, ey, e);
}
/* three-point arc from the current point through P2 to P3; a non-zero endAngle sweeps that many degrees instead */
static int arc_3p(int m, double x2, double y2, double x3, double y3, double ang, int abs, int *e)
{
    if (!map_ok(m) || map_n[m] < 2) return es_fail(e);
    double x0 = ax[map_ax[m][0]].cmd, y0 = ax[map_ax[m][1]].cmd;
    if (!abs) { x2 += x0; y2 += y0; x3 += x0; y3 += y0; }
    double d = 2 * (x0 * (y2 - y3) + x2 * (y3 - y0) + x3 * (y0 - y2));
    if (ang == 0 || ang == -1 || d == 0) return ix_end(m, x3, y3, e);     /* -1: end angle not used */
    double a0 = x0 * x0 + y0 * y0, a2 = x2 * x2 + y2 * y2, a3 = x3 * x3 + y3 * y3;
    double cx = (a0 * (y2 - y3) + a2 * (y3 - y0) + a3 * (y0 - y2)) / d;
    double cy = (a0 * (x3 - x2) + a2 * (x0 - x3) + a3 * (x2 - x0)) / d;
    double sweep = ang < 0 ? -ang : ang;
    return ix_rot(m, cx, cy, d > 0 ? sweep : -sweep, e);      /* d > 0: the three points turn counter-clockwise */
}
#define ARC_ANG(FN, ABS) API FN(int net, int m, double cx, double cy, double ang, int *e) { return arc_ang(m, cx, cy, ang, ABS, e); }
#define ARC_POS(FN, ABS) API FN(int net, int m, double cx, double cy, double ex, double ey, int dir, int *e) { return arc_pos(m, ex, ey, ABS, e); }
#define ARC_3P(FN, ABS) API FN(int net, int m, double x2, double y2, double x3, double y3, double ang, int *e) { return arc_3p(m, x2, y2, x3, y3, ang, ABS, e); }
ARC_ANG(ecmIxMot_ArcAng_R, 0) ARC_ANG(ecmIxMot_ArcAng_R_NB, 0) ARC_ANG(ecmIxMot_ArcAng_R_Start, 0)
ARC_ANG(ecmIxMot_ArcAng_A, 1) ARC_ANG(ecmIxMot_ArcAng_A_NB, 1) ARC_ANG(ecmIxMot_ArcAng_A_Start, 1)
ARC_POS(ecmIxMot_ArcPos_R, 0) ARC_POS(ecmIxMot_ArcPos_R_NB, 0) ARC_POS(ecmIxMot_ArcPos_R_Start, 0)
ARC_POS(ecmIxMot_ArcPos_A, 1) ARC_POS(ecmIxMot_ArcPos_A_NB, 1) ARC_POS(ecmIxMot_ArcPos_A_Start, 1)
ARC_3P(ecmIxMot_Arc3P_R, 0) ARC_3P(ecmIxMot_Arc3P_R_NB, 0) ARC_3P(ecmIxMot_Arc3P_R_Start, 0)
ARC_3P(ecmIxMot_Arc3P_A, 1) ARC_3P(ecmIxMot_Arc3P_A_NB, 1) ARC_3P(ecmIxMot_Arc3P_A_Start, 1)
API ecmIxMot_Stop(int net, int m, int mode, int wait, int *e)
{ if (!map_ok(m)) return es_fail(e); for (int i = 0; i < map_n[m]; i++) ax[map_ax[m][i]].moving = ax[map_ax[m][i]].vdir = 0; return es_ok(e); }
API ecmIxSt_IsBusy(int net, int m, int *e)
{ if (!map_ok(m)) return es_fail(e), 0; es_ok(e); for (int i = 0; i < map_n[m]; i++) if (ax[map_ax[m][i]].moving) return 1; return 0; }

/* homing: the axis ends at the origin (0) and reports homing done */
static int home(int a, int *e) { if (!ax_ok(a)) return es_fail(e); go(a, 0); ax[a].homed = 1; lm_note(1u << a); return es_ok(e); }
API ecmHomeMot_Move(int net, int a, int dir, int *e) { return home(a, e); }
API ecmHomeMot_MoveStart(int net, int a, int dir, int *e) { return home(a, e); }
API ecmHomeMot_MoveStartAll(int net, int n, int *axes, int *fast, int *e)
{ if (!mx_ok(n, axes)) return es_fail(e); for (int i = 0; i < n; i++) home(axes[i], e); return es_ok(e); }
EXPORT unsigned short ecmHomeSt_GetFlags(int net, int a, int *e) { if (!ax_ok(a)) return es_fail(e), 0; es_ok(e); return ax[a].homed ? 1 << 2 : 0; }
API ecmHomeSt_IsBusy(int net, int a, int *e) { return ax_ok(a) ? es_ok(e) : es_fail(e); }

/* list motion */
static lm_t *lm_get(int i, int *e) { if (i < 0 || i >= NLM) { es_fail(e); return 0; } es_ok(e); return &lm[i]; }
API ecmLmCtl_Begin(int net, int i, unsigned mask1, unsigned mask2, int *e)
{
    lm_t *l = lm_get(i, e);
    if (!l) return ES_ERR;
    l->rec = 1; l->mask = mask1; l->steps = l->rem = l->state = 0; l->runIdx = -1;
    for (int a = 0; a < NAX; a++) { l->c[a] = ax[a].cmd; l->f[a] = ax[a].fb; }
    return 0;
}
API ecmLmCtl_End(int net, int i, int *e)
{
    lm_t *l = lm_get(i, e);
    if (!l) return ES_ERR;
    if (!l->rec || l->state >= 2) { l->rec = 0; return 0; }      /* not recording, or it ran: nothing moves */
    l->rec = 0; l->rem = l->steps; l->state = 1;
    for (int a = 0; a < NAX; a++) if (l->mask >> a & 1) { l->targ[a] = ax[a].cmd; ax[a].cmd = l->c[a]; ax[a].fb = l->f[a]; }
    return 0;
}
API ecmLmCtl_Run(int net, int i, int *e)
{
    lm_t *l = lm_get(i, e);
    if (!l) return ES_ERR;
    if (l->state == 1 || (l->state == 4 && l->rem)) for (int a = 0; a < NAX; a++) if (l->mask >> a & 1) go(a, l->targ[a]);
    l->runIdx = l->steps - 1; l->rem = 0; l->state = l->rec && !l->steps ? 2 : 3;
    return 0;
}
API ecmLmCtl_Stop(int net, int i, int comptCurStep, int decelTime, int *e)
{
    lm_t *l = lm_get(i, e);
    if (!l) return ES_ERR;
    if (l->rec && l->state >= 2) { l->state = 4; for (int a = 0; a < NAX; a++) { l->c[a] = ax[a].cmd; l->f[a] = ax[a].fb; } }
    else { l->rec = 0; l->state = 3; }
    l->rem = 0;
    return 0;
}
API ecmLmCtl_ClearQue(int net, int i, int *e) { lm_t *l = lm_get(i, e); if (!l) return ES_ERR; l->steps = l->rem = l->state = 0; return 0; }
API ecmLmCmd_Delay(int net, int i, int ms, int *e) { lm_t *l = lm_get(i, e); if (!l) return ES_ERR; if (l->rec) lm_step(l); return 0; }
API ecmLmResetAll(int net, int *e) { memset(lm, 0, sizeof lm); return es_ok(e); }
API ecmLmSt_GetRemStepCount(int net, int i, int *e) { lm_t *l = lm_get(i, e); return l ? l->rem : 0; }
API ecmLmSt_GetRunStepInfo(int net, int i, int *stepId, int *runIdx, int *state, int *e)
{
    lm_t *l = lm_get(i, e);
    if (!l) return ES_ERR;
    if (stepId) *stepId = si_geti("LmStepId", i, 0, 0);
    if (runIdx) *runIdx = l->runIdx;
    if (state) *state = l->state;
    return 0;
}
API ecmLmCfg_SetStepId(int net, int i, int id, int *e) { SV("LmStepId", i, 0, id); return es_ok(e); }

/* ---- Set/Get pairs (per axis, map, list or network) --------------------------------------------------------- */
#define PAIR_I(SET, GET, KEY, DEF) \
    API SET(int net, int a, int v, int *e) { SV(KEY, a, 0, v); return es_ok(e); } \
    API GET(int net, int a, int *e) { es_ok(e); return si_geti(KEY, a, 0, DEF); }
#define PAIR_D(SET, GET, KEY, DEF) \
    API SET(int net, int a, double v, int *e) { SV(KEY, a, 0, v); return es_ok(e); } \
    EXPORT double GET(int net, int a, int *e) { es_ok(e); return si_get(KEY, a, 0, DEF); }
#define PAIR_N(SET, GET, KEY) \
    API SET(int net, int v, int *e) { SV(KEY, net, 0, v); return es_ok(e); } \
    API GET(int net, int *e) { es_ok(e); return si_geti(KEY, net, 0, 0); }
PAIR_D(ecmSxCfg_SetJerkRatio, ecmSxCfg_GetJerkRatio, "Jerk", 0)
PAIR_D(ecmSxCfg_SetUnitDist, ecmSxCfg_GetUnitDist, "UnitDist", 1)
PAIR_D(ecmSxCfg_SetUnitSpeed, ecmSxCfg_GetUnitSpeed, "UnitSpeed", 1)
PAIR_D(ecmSxCfg_SetRdpOffset, ecmSxCfg_GetRdpOffset, "RdpOffset", 0)
PAIR_D(ecmSxCfg_SetMaxProfSpdOfCT, ecmSxCfg_GetMaxProfSpdOfCT, "MaxProfSpdCT", 0)
PAIR_I(ecmSxCfg_PosCorr_SetEnable, ecmSxCfg_PosCorr_GetEnable, "PosCorr", 0)
PAIR_I(ecmSxCfg_Ring_SetEnable, ecmSxCfg_Ring_GetEnable, "Ring.en", 0)
PAIR_I(ecmSxCfg_Ring_SetDirMode, ecmSxCfg_Ring_GetDirMode, "Ring.dir", 0)
PAIR_D(ecmSxCfg_Ring_SetPosRange, ecmSxCfg_Ring_GetPosRange, "Ring.range", 0)
PAIR_I(ecmSxCfg_ExtStop_SetEnable, ecmSxCfg_ExtStop_GetEnable, "ExtStop.en", 0)
PAIR_I(ecmSxCfg_ExtStop_SetOfsDistMode, ecmSxCfg_ExtStop_GetOfsDistMode, "ExtStop.distMode", 0)
PAIR_I(ecmSxSD_SetEnable, ecmSxSD_GetEnable, "SD.en", 0)
PAIR_I(ecmSxSD_SetLatchMode, ecmSxSD_GetLatchMode, "SD.latch", 0)
PAIR_D(ecmSxSD_SetSpeed, ecmSxSD_GetSpeed, "SD.speed", 0)
PAIR_I(ecmIxSD_SetEnable, ecmIxSD_GetEnable, "IxSD.en", 0)
PAIR_I(ecmIxSD_SetLatchMode, ecmIxSD_GetLatchMode, "IxSD.latch", 0)
PAIR_D(ecmIxSD_SetSpeed, ecmIxSD_GetSpeed, "IxSD.speed", 0)
EXPORT int ecmIxCfg_SetSpeedPatt(int net, int map, int vec, int mode, double ini, double end, double v, double a, double d, int *err)
{ (void)net; ixsp_set(0, map, vec, mode, v, a, d, ini, end); if (err) *err = 0; return 0; }
EXPORT int ecmIxCfg_GetSpeedPatt(int net, int map, int *vec, int *mode, double *ini, double *end, double *v, double *a, double *d, int *err)
{ (void)net; ixsp_get(0, map, vec, mode, v, a, d, ini, end); if (err) *err = 0; return 0; }
PAIR_D(ecmSxMot_SetTargVel, ecmSxMot_GetTargVel, "TargVel", 0)
PAIR_I(ecmSxCtl_SetSvon, ecmSxCtl_GetSvon, "Svon", 0)
PAIR_I(ecmHomeCfg_SetMode, ecmHomeCfg_GetMode, "Home.mode", 0)
PAIR_D(ecmHomeCfg_SetOffset, ecmHomeCfg_GetOffset, "Home.offset", 0)
PAIR_I(ecmLmCfg_SetQueDepth, ecmLmCfg_GetQueDepth, "LmQueDepth", 0)
PAIR_N(ecmSEMG_SetState, ecmSEMG_GetState, "SEMG.state")
PAIR_N(ecmSEMG_SetStopMode, ecmSEMG_GetStopMode, "SEMG.stopMode")
API ecmSxCtl_ResetAlm(int net, int a, int *e) { return ax_ok(a) ? es_ok(e) : es_fail(e); }
API ecmSxCfg_SetSpeedRatio(int net, int a, double r, int *e) { SV("SpeedRatio", a, 0, r); return es_ok(e); }
API ecmSxCfg_SetMaxSpdOfCT(int net, int a, unsigned v, int *e) { SV("MaxSpdCT", a, 0, v); return es_ok(e); }
EXPORT unsigned ecmSxCfg_GetMaxSpdOfCT(int net, int a, int *e) { es_ok(e); return (unsigned)si_get("MaxSpdCT", a, 0, 0); }
API ecmSxCfg_SetTouchProbeFunc(int net, int a, unsigned char ch, int func, int *e) { SV("TProbe", a, ch, func); return es_ok(e); }
API ecmSxCfg_SetMioProp(int net, int a, int id, int v, int *e) { SV("Mio", a, id, v); return es_ok(e); }
API ecmSxCfg_GetMioProp(int net, int a, int id, int *e) { es_ok(e); return si_geti("Mio", a, id, 0); }
API ecmSxCfg_SetOperMode(int net, int a, int mode, int *e) { SV("OperMode", a, 0, mode); return es_ok(e); }
API ecmSxCfg_GetOperMode(int net, int a, int *e) { es_ok(e); return si_geti("OperMode", a, 0, 8); }  /* 8 = position */
API ecmHomeCfg_SetOption(int net, int a, int id, int v, int *e) { SV("Home.opt", a, id, v); return es_ok(e); }
API ecmHomeCfg_GetOption(int net, int a, int id, int *e) { es_ok(e); return si_geti("Home.opt", a, id, 0); }

/* several values per call: key, axis, field number */
#define G(k, a, i)  si_get(k, a, i, 0)
#define GI(k, a, i) si_geti(k, a, i, 0)
API ecmSxCfg_SetSoftLimit(int net, int a, int en, double n, double p, int stop, int *e)
{ SV("SoftLim", a, 0, en); SV("SoftLim", a, 1, n); SV("SoftLim", a, 2, p); SV("SoftLim", a, 3, stop); return es_ok(e); }
API ecmSxCfg_GetSoftLimit(int net, int a, int *en, double *n, double *p, int *stop, int *e)
{ *en = GI("SoftLim", a, 0); *n = G("SoftLim", a, 1); *p = G("SoftLim", a, 2); *stop = GI("SoftLim", a, 3); return es_ok(e); }
API ecmSxCfg_SetMastInp(int net, int a, int en, double range, int *e) { SV("MastInp", a, 0, en); SV("MastInp", a, 1, range); return es_ok(e); }
API ecmSxCfg_GetMastInp(int net, int a, int *en, double *range, int *e) { *en = GI("MastInp", a, 0); *range = G("MastInp", a, 1); return es_ok(e); }
API ecmSxCfg_Ring_SetPosRangeEx(int net, int a, double range, int isAbs, int *e) { SV("Ring.range", a, 0, range); SV("Ring.abs", a, 0, isAbs); return es_ok(e); }
EXPORT double ecmSxCfg_Ring_GetPosRangeEx(int net, int a, int *isAbs, int *e) { *isAbs = GI("Ring.abs", a, 0); es_ok(e); return G("Ring.range", a, 0); }
API ecmSxCfg_SetSyncOtherEnable(int net, int a, int en, int atStop, int *e) { SV("Sync.en", a, 0, en); SV("Sync.en", a, 1, atStop); return es_ok(e); }
API ecmSxCfg_GetSyncOtherEnable(int net, int a, int *en, int *atStop, int *e) { *en = GI("Sync.en", a, 0); *atStop = GI("Sync.en", a, 1); return es_ok(e); }
API ecmSxCfg_SetSyncOtherEnv(int net, int a, int ref, int type, int method, double pos, int *e)
{ SV("Sync", a, 0, ref); SV("Sync", a, 1, type); SV("Sync", a, 2, method); SV("Sync", a, 3, pos); return es_ok(e); }
API ecmSxCfg_GetSyncOtherEnv(int net, int a, int *ref, int *type, int *method, double *pos, int *e)
{ *ref = GI("Sync", a, 0); *type = GI("Sync", a, 1); *method = GI("Sync", a, 2); *pos = G("Sync", a, 3); return es_ok(e); }
API ecmMsCfg_SetSlvEnv(int net, int a, int master, double ratio, int *e) { SV("Ms", a, 0, master); SV("Ms", a, 1, ratio); return es_ok(e); }
API ecmMsCfg_GetSlvEnv(int net, int a, int *master, double *ratio, int *e) { *master = GI("Ms", a, 0); *ratio = G("Ms", a, 1); return es_ok(e); }
API ecmMsCtl_StartSlv(int net, int a, int *e) { SV("Ms.on", a, 0, 1); return es_ok(e); }
API ecmMsCtl_StopSlv(int net, int a, int *e) { SV("Ms.on", a, 0, 0); return es_ok(e); }
API ecmMsSt_IsSlvStarted(int net, int a, int *e) { es_ok(e); return GI("Ms.on", a, 0); }

/* external stop: signal address and edge are shared by Env and Env2 */
static void xs_set(int a, TEcLogicAddr s, int edge) { SV("XS.ofs", a, 0, s.AddrOfs); SV("XS.bit", a, 0, s.BitIdx); SV("XS.edge", a, 0, edge); }
static void xs_get(int a, TEcLogicAddr *s, int *edge) { s->AddrOfs = (unsigned short)GI("XS.ofs", a, 0); s->BitIdx = (unsigned short)GI("XS.bit", a, 0); *edge = GI("XS.edge", a, 0); }
API ecmSxCfg_ExtStop_SetEnv(int net, int a, TEcLogicAddr s, int edge, int t, int *e) { xs_set(a, s, edge); SV("XS.time", a, 0, t); return es_ok(e); }
API ecmSxCfg_ExtStop_GetEnv(int net, int a, TEcLogicAddr *s, int *edge, int *t, int *e) { xs_get(a, s, edge); *t = GI("XS.time", a, 0); return es_ok(e); }
API ecmSxCfg_ExtStop_SetEnv2(int net, int a, TEcLogicAddr s, int edge, double d, int *e) { xs_set(a, s, edge); SV("XS.dist", a, 0, d); return es_ok(e); }
API ecmSxCfg_ExtStop_GetEnv2(int net, int a, TEcLogicAddr *s, int *edge, double *d, int *e) { xs_get(a, s, edge); *d = G("XS.dist", a, 0); return es_ok(e); }
API ecmSxCfg_ExtStop_SetEnv3(int net, int a, unsigned char ch, int edge, double d, int *e)
{ SV("XS.ch", a, 0, ch); SV("XS.edge3", a, 0, edge); SV("XS.dist", a, 0, d); return es_ok(e); }
API ecmSxCfg_ExtStop_GetEnv3(int net, int a, unsigned char *ch, int *edge, double *d, int *e)
{ *ch = (unsigned char)GI("XS.ch", a, 0); *edge = GI("XS.edge3", a, 0); *d = G("XS.dist", a, 0); return es_ok(e); }

/* slow down: Sx per axis, Ix per map */
#define SD_FUNCS(P, K) \
    API P##SetInputEnv(int net, int a, unsigned la, int inv, int flt, int *e) { SV(K ".la", a, 0, la); SV(K ".inv", a, 0, inv); SV(K ".flt", a, 0, flt); return es_ok(e); } \
    API P##GetInputEnv(int net, int a, unsigned *la, int *inv, int *flt, int *e) \
    { *la = (unsigned)G(K ".la", a, 0); *inv = GI(K ".inv", a, 0); *flt = GI(K ".flt", a, 0); return es_ok(e); }
SD_FUNCS(ecmSxSD_, "SD")
SD_FUNCS(ecmIxSD_, "IxSD")
API ecmSxSD_SetOffset(int net, int a, int type, double ofs, int *e) { SV("SD.ofsType", a, 0, type); SV("SD.ofs", a, 0, ofs); return es_ok(e); }
API ecmSxSD_GetOffset(int net, int a, int *type, double *ofs, int *e) { *type = GI("SD.ofsType", a, 0); *ofs = G("SD.ofs", a, 0); return es_ok(e); }
API ecmIxSD_SetOffset(int net, int m, int type, double ofs, int oax, int *e)
{ SV("IxSD.ofsType", m, 0, type); SV("IxSD.ofs", m, 0, ofs); SV("IxSD.ofsAxis", m, 0, oax); return es_ok(e); }
API ecmIxSD_GetOffset(int net, int m, int *type, double *ofs, int *oax, int *e)
{ *type = GI("IxSD.ofsType", m, 0); *ofs = G("IxSD.ofs", m, 0); *oax = GI("IxSD.ofsAxis", m, 0); return es_ok(e); }

/* speed patterns: rates and times are both kept, each setter derives the other (time = (work - ini) / rate) */
static double ratio(double num, double den) { return den > 0 ? num / den : 0; }
static void sp_set(int a, int mode, double ini, double end, double work, double acc, double dec, double acct, double dect)
{
    SV("sp.mode", a, 0, mode); SV("sp.ini", a, 0, ini); SV("sp.end", a, 0, end); SV("sp.work", a, 0, work);
    SV("sp.acc", a, 0, acc); SV("sp.dec", a, 0, dec); SV("sp.acct", a, 0, acct); SV("sp.dect", a, 0, dect);
}
static void sp_get(int a, int *mode, double *ini, double *end, double *work)
{ *mode = GI("sp.mode", a, 0); *ini = G("sp.ini", a, 0); *end = G("sp.end", a, 0); *work = G("sp.work", a, 0); }
API ecmSxCfg_SetSpeedPatt(int net, int a, int mode, double ini, double end, double work, double acc, double dec, int *e)
{ sp_set(a, mode, ini, end, work, acc, dec, ratio(work - ini, acc), ratio(work - end, dec)); return es_ok(e); }
API ecmSxCfg_SetSpeedPatt_Time(int net, int a, int mode, double ini, double end, double work, double acct, double dect, int *e)
{ sp_set(a, mode, ini, end, work, ratio(work - ini, acct), ratio(work - end, dect), acct, dect); return es_ok(e); }
API ecmSxCfg_GetSpeedPatt(int net, int a, int *mode, double *ini, double *end, double *work, double *acc, double *dec, int *e)
{ sp_get(a, mode, ini, end, work); *acc = G("sp.acc", a, 0); *dec = G("sp.dec", a, 0); return es_ok(e); }
API ecmSxCfg_GetSpeedPatt_Time(int net, int a, int *mode, double *ini, double *end, double *work, double *acct, double *dect, int *e)
{ sp_get(a, mode, ini, end, work); *acct = G("sp.acct", a, 0); *dect = G("sp.dect", a, 0); return es_ok(e); }
API ecmHomeCfg_SetSpeedPatt(int net, int a, int mode, double work, double acc, double dec, double rev, int *e)
{ SV("Home.sp", a, 0, mode); SV("Home.sp", a, 1, work); SV("Home.sp", a, 2, acc); SV("Home.sp", a, 3, dec); SV("Home.sp", a, 4, rev); return es_ok(e); }
API ecmHomeCfg_GetSpeedPatt(int net, int a, int *mode, double *work, double *acc, double *dec, double *rev, int *e)
{ *mode = GI("Home.sp", a, 0); *work = G("Home.sp", a, 1); *acc = G("Home.sp", a, 2); *dec = G("Home.sp", a, 3); *rev = G("Home.sp", a, 4); return es_ok(e); }

/* driver DO of each axis (32 channels) */
API ecmSxDO_PutOne(unsigned net, int a, int ch, int st, int *e)
{ if (!ax_ok(a) || ch < 0 || ch > 31) return es_fail(e); sxdo[a] = st ? sxdo[a] | 1u << ch : sxdo[a] & ~(1u << ch); return es_ok(e); }
API ecmSxDO_GetOne(unsigned net, int a, int ch, int *e) { if (!ax_ok(a) || ch < 0 || ch > 31) return es_fail(e), 0; es_ok(e); return sxdo[a] >> ch & 1; }
API ecmSxDO_PutMulti(int net, int a, int mask, int *e) { if (!ax_ok(a)) return es_fail(e); sxdo[a] = (unsigned)mask; return es_ok(e); }
API ecmSxDO_GetMulti(int net, int a, int *e) { if (!ax_ok(a)) return es_fail(e), 0; es_ok(e); return (int)sxdo[a]; }
API ecmSxDO_SetBitMask(unsigned net, int a, int en, int mask, int *e) { SV("DoMask", a, 0, en); SV("DoMask", a, 1, mask); return es_ok(e); }
API ecmSxDO_GetBitMask(unsigned net, int a, int *en, int *mask, int *e) { *en = GI("DoMask", a, 0); *mask = GI("DoMask", a, 1); return es_ok(e); }
