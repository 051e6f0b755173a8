/*
 * Declares P/Invoke entry points into one native Soft EtherCAT master library: device loading,
 * slave scanning and product info, CoE SDO, EEPROM and ESC register access, and digital and analog
 * I/O addressed by global channel. Each entry point takes a ref errorCode that the native side
 * fills beside its return value. A second class in another namespace adds single DO-channel calls
 * on the same library by reusing the DLL constant, and forwards its multi-channel DO read to the
 * first class.
 */
using System.Runtime.InteropServices;
using System.Security;

namespace ElvaVia.EtherCAT.SoftECAT
{
    /// <summary>
    /// WELREDEX Soft EtherCAT 마스터 SDK (WelredexSWEcatSdk.dll) 선언. 슬레이브 번호(slaveIndex)는 1부터.
    /// Declarations written from the call sites (DeviceLoad_SoftECAT.cs, SwEtherCAT_ref.cs, I/O channel classes).
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    public class SafeNativeMethods
    {
        /// <summary>
        /// Internal rather than private so the second SafeNativeMethods class can bind to the same
        /// library; changing it retargets both classes.
        /// </summary>
        internal const string DLL = "WelredexSWEcatSdk.dll";

        #region struct
        /// <summary> 슬레이브 제품 정보. eep_rev 의 16진 표기로 moduleList 에서 모듈을 찾는다 </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TEcSlvProdInfoEx
        {
            /// <summary>
            /// The only field declared, so with sequential layout the native call writes this uint
            /// at offset 0 of the struct passed by ref.
            /// </summary>
            public uint eep_rev;
        }
        #endregion

        #region General
        /// <summary>
        /// Returns an int status and also reports through errorCode; callers must check both.
        /// </summary>
        [DllImport(DLL)] public static extern int ecGn_LoadDevices(ref int errorCode);
        /// <summary> 네트워크를 스캔하고 찾은 슬레이브 수를 돌려준다 </summary>
        [DllImport(DLL)] public static extern uint ecNet_ScanSlaves(int netID, ref int errorCode);
        /// <summary>
        /// Fills the caller's TEcSlvProdInfoEx in place through the ref parameter.
        /// </summary>
        [DllImport(DLL)] public static extern int ecSlv_GetProdInfo_A(int netID, int slaveIndex, ref TEcSlvProdInfoEx prodInfo, ref int errorCode);
        #endregion

        #region CoE SDO / EEPROM / ESC register
        /// <summary>
        /// The data buffer is a ref int, so the native side receives a pointer to a single managed
        /// int where the value read lands.
        /// </summary>
        [DllImport(DLL)] public static extern int ecSlv_ReadCoeSdo_A(int netID, int slaveIndex, int index, int subIndex, int isComptAccess, int dataSize, ref int pBuf, ref int errorCode);
        /// <summary>
        /// Unlike the read, this returns bool, which default marshaling maps from a 4-byte native
        /// BOOL.
        /// </summary>
        [DllImport(DLL)] public static extern bool ecSlv_WriteCoeSdo_A(int netID, int slaveIndex, int index, int subIndex, int isComptAccess, int dataSize, ref int pBuf, ref int errorCode);
        [DllImport(DLL)] public static extern int ecSlv_ReadEEPR_A(int netID, int slaveIndex, int eeprAddr, int dataSize, ref int pData, ref int errorCode);
        [DllImport(DLL)] public static extern int ecSlv_WriteEEPR_A(int netID, int slaveIndex, int eeprAddr, int dataSize, ref int pData, ref int errorCode);
        [DllImport(DLL)] public static extern int ecSlv_ReadReg_A(int netID, int slaveIndex, int register, int size, ref int pData, ref int errorCode);
        [DllImport(DLL)] public static extern int ecSlv_WriteReg_A(int netID, int slaveIndex, int register, int size, ref int pData, ref int errorCode);
        #endregion

        #region Digital I/O (global channel)
        /// <summary>
        /// Reads one input channel state directly as a bool.
        /// </summary>
        [DllImport(DLL)] public static extern bool ecdiGetOne(int netID, uint channel, ref int errorCode);
        [DllImport(DLL)] public static extern uint ecdiGetMulti(int netID, uint iniChannel, byte numChannels, ref int errorCode);
        [DllImport(DLL)] public static extern uint ecdoGetMulti(int netID, uint iniChannel, byte numChannels, ref int errorCode);
        /// <summary>
        /// Output states for the numChannels channels starting at iniChannel are carried together
        /// in putMask.
        /// </summary>
        [DllImport(DLL)] public static extern int ecdoPutMulti(int netID, uint iniChannel, byte numChannels, uint putMask, ref int errorCode);
        #endregion

        #region Analog I/O (_I = digit, _F = volt/current)
        [DllImport(DLL)] public static extern int ecaiGetChanVal_I(int netID, uint channel, ref int errorCode);
        /// <summary>
        /// The _F variant returns the scaled value as double, while the _I variant returns the raw
        /// integer.
        /// </summary>
        [DllImport(DLL)] public static extern double ecaiGetChanVal_F(int netID, uint channel, ref int errorCode);
        [DllImport(DLL)] public static extern int ecaoSetChanVal_I(int netID, uint channel, int value, ref int errorCode);
        [DllImport(DLL)] public static extern int ecaoSetChanVal_F(int netID, uint channel, double value, ref int errorCode);
        /// <summary>
        /// Reads back the analog output value currently set, not a measured input.
        /// </summary>
        [DllImport(DLL)] public static extern int ecaoGetOutValue_I(int netID, uint channel, ref int errorCode);
        [DllImport(DLL)] public static extern double ecaoGetOutValue_F(int netID, uint channel, ref int errorCode);
        #endregion
    }
}

namespace ElvaVia.SoftECAT
{
    /// <summary>
    /// Soft EtherCAT 단일 DO 채널 함수 (ZalmeRex.DoOne.cs 가 SoftECAT.SafeNativeMethods 로 부른다).
    /// Same library as ElvaVia.EtherCAT.SoftECAT.SafeNativeMethods.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    public class SafeNativeMethods
    {
        /// <summary>
        /// netID is uint here but int in the first class; both marshal as 32-bit values.
        /// </summary>
        [DllImport(EtherCAT.SoftECAT.SafeNativeMethods.DLL)] public static extern bool ecdoGetOne(uint netID, uint channel, ref int errorCode);
        [DllImport(EtherCAT.SoftECAT.SafeNativeMethods.DLL)] public static extern int ecdoPutOne(uint netID, uint channel, bool state, ref int errorCode);

        /// <summary> 여러 DO 채널 읽기 (named by nameof in the log of ecdoGetOne) </summary>
        public static uint ecdoGetMulti(int netID, uint iniChannel, byte numChannels, ref int errorCode)
            => EtherCAT.SoftECAT.SafeNativeMethods.ecdoGetMulti(netID, iniChannel, numChannels, ref errorCode);
    }
}
