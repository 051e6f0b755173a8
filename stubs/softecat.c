/* Stand-in for the WELREDEX Soft EtherCAT master SDK "WelredexSWEcatSdk.dll" (built as libWelredexSWEcatSdk.so), which
 * this machine lacks. One network with two I/O slaves (slave index from 1): slave 1 a 16-channel DI module
 * (eep_rev 0x5032D116), slave 2 a 16-channel DO module (eep_rev 0x5032D216); DeviceLoad_SoftECAT finds them by that
 * hex in List.moduleList. DO writes are stored; each DI reads the DO of the same global channel; AI reads AO; each slave
 * keeps a CoE object dictionary, an EEPROM and its registers. Signatures follow ElvaVia.EtherCAT.SoftECAT and
 * ElvaVia.SoftECAT SafeNativeMethods (src/ElvaVia/EtherCAT/SoftECAT/SafeNativeMethods.cs). */
#include "ecat_shared.h"

#define NSLV 2
#define NDI  16
#define NDO  16
#define API EXPORT int

typedef struct { unsigned eep_rev; } TEcSlvProdInfoEx;
static const unsigned prod[NSLV + 1] = { 0, 0x5032D116u, 0x5032D216u };

/* slave index 1..NSLV -> memory slot */
static int slot(int s)
{
    static int done;
    if (!done) { done = 1; for (int i = 1; i <= NSLV; i++) es_identity(i, 0x5032u, prod[i], prod[i], (unsigned short)(0x1000 + i)); }
    return s >= 1 && s <= NSLV ? s : -1;
}

API ecGn_LoadDevices(int *e) { slot(1); return es_ok(e); }
EXPORT unsigned ecNet_ScanSlaves(int net, int *e) { if (net != 0) return es_fail(e), 0; es_ok(e); return NSLV; }
API ecSlv_GetProdInfo_A(int net, int s, TEcSlvProdInfoEx *pi, int *e)
{ if (slot(s) < 0 || !pi) return es_fail(e); pi->eep_rev = prod[s]; return es_ok(e); }

API ecSlv_ReadCoeSdo_A(int net, int s, int idx, int sub, int ca, int size, int *buf, int *e) { return es_sdo(slot(s), idx, sub, size, buf, 4, 0, e); }
/* returns TRUE on success */
API ecSlv_WriteCoeSdo_A(int net, int s, int idx, int sub, int ca, int size, int *buf, int *e) { return es_sdo(slot(s), idx, sub, size, buf, 4, 1, e) == 0; }
API ecSlv_ReadEEPR_A(int net, int s, int addr, int size, int *d, int *e) { return es_eeprom(slot(s), addr, size, d, 0, e); }
API ecSlv_WriteEEPR_A(int net, int s, int addr, int size, int *d, int *e) { return es_eeprom(slot(s), addr, size, d, 1, e); }
API ecSlv_ReadReg_A(int net, int s, int reg, int size, int *d, int *e) { return es_register(slot(s), reg, size, d, 0, e); }
API ecSlv_WriteReg_A(int net, int s, int reg, int size, int *d, int *e) { return es_register(slot(s), reg, size, d, 1, e); }

/* digital: DI global channels 0..15 (slave 1), DO global channels 0..15 (slave 2) */
API ecdiGetOne(int net, unsigned ch, int *e) { if (ch >= NDI) return es_fail(e), 0; es_ok(e); return es_do >> ch & 1; }
EXPORT unsigned ecdiGetMulti(int net, unsigned ini, unsigned char n, int *e) { if (ini >= NDI) return es_fail(e), 0; es_ok(e); return es_bits(es_do, ini, es_min(n, NDI - ini)); }
EXPORT unsigned ecdoGetMulti(int net, unsigned ini, unsigned char n, int *e) { if (ini >= NDO) return es_fail(e), 0; es_ok(e); return es_bits(es_do, ini, es_min(n, NDO - ini)); }
static int do_put(unsigned ini, int n, unsigned mask, int *e) { if (ini >= NDO) return es_fail(e); es_put_bits(ini, es_min(n, NDO - ini), mask); return es_ok(e); }
API ecdoPutMulti(int net, unsigned ini, unsigned char n, unsigned mask, int *e) { return do_put(ini, n, mask, e); }
API ecdoGetOne(unsigned net, unsigned ch, int *e) { if (ch >= NDO) return es_fail(e), 0; es_ok(e); return es_do >> ch & 1; }
API ecdoPutOne(unsigned net, unsigned ch, int st, int *e) { return do_put(ch, 1, st ? 1 : 0, e); }

ES_AIO_FUNCS
