/*
 * Declares the native entry points of WelredexEcatSdk.Dll for P/Invoke. They cover device and
 * network queries, slave configuration and PDO buffers, CoE SDO, EEPROM and register access,
 * global-channel digital and analog I/O, and the ecm* motion calls for single axes, multi-axis
 * groups, interpolation maps, gantry pairs, list motion and soft emergency stop. Every import
 * names the library through one constant and sets no calling convention, so the platform default
 * applies. Most calls take a trailing errorCode by ref or out. Many getters return their value
 * directly and use errorCode only for the result code. The structs copy native layouts field by
 * field.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace ElvaVia.EtherCAT
{
    /// <summary>
    /// WELREDEX EtherCAT 마스터 SDK (WelredexEcatSdk.Dll) 선언.
    /// Declarations written from the call sites in this library: ec* (network/slave/IO) and ecm* (motion).
    /// netID = 네트워크 번호 (Info_Dev.ID), axis = 축 번호, errorCode = 함수 결과 코드 (0 = 성공).
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    public class SafeNativeMethods
    {
        /// <summary>
        /// Every DllImport in this class names the library through this constant, so changing it
        /// changes the load target for all of them. The runtime resolves the library on the first
        /// call to an import, not when the class is loaded.
        /// </summary>
        private const string DLL = "WelredexEcatSdk.Dll";

        #region enum
        /// <summary> ecmSxCfg_Get/SetMioProp 의 속성 ID (Mechanical I/O property) </summary>
        public enum EEcmMioPropId
        {
            /// <summary>
            /// The IDs are assigned implicitly from 0 in declaration order, so ALM_STOP_MODE is 0
            /// and SVOFF_MOVE_MODE is 7. The enum is sent as its int value, so reordering or
            /// inserting members changes the IDs the SDK receives.
            /// </summary>
            ecmMPID_ALM_STOP_MODE,
            ecmMPID_EL_STOP_MODE,
            ecmMPID_SWL_STOP_MODE,
            ecmMPID_IGNORE_ELP,
            ecmMPID_IGNORE_ELN,
            ecmMPID_ELP_INPUT_SEL,
            ecmMPID_ELN_INPUT_SEL,
            /// <summary>
            /// This is the last member, so its value is 7.
            /// </summary>
            ecmMPID_SVOFF_MOVE_MODE
        }

        /// <summary> 운전 모드. Info_Axis.InputMode.cs 가 (ControlMode + 8) 로 변환한다: Position -> 8, Speed -> 9 </summary>
        public enum EEcmOperMode
        {
            /// <summary> Cyclic synchronous position </summary>
            ecmOPMODE_CSP = 8,
            /// <summary> Cyclic synchronous velocity </summary>
            ecmOPMODE_CSV = 9,
            /// <summary> Cyclic synchronous torque </summary>
            ecmOPMODE_CST = 10
        }

        /// <summary> ecmHomeCfg_Get/SetOption 의 옵션 ID </summary>
        public enum EEcmHomeOptID
        {
            /// <summary>
            /// As the only member it has the value 0, and ecmHomeCfg_SetOption and GetOption send
            /// that int.
            /// </summary>
            ecmHOID_TPROB_EDGE_SEL
        }
        #endregion

        #region struct
        /// <summary> 네트워크(마스터 보드) 정보. ProdId 로 제품을 구분한다 (42320 = LX551 ...) </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TEcDevInfo
        {
            /// <summary>
            /// The single int makes this managed struct 4 bytes, and ecGn_GetDevInfo fills it
            /// through its ref argument.
            /// </summary>
            public int ProdId;
        }

        /// <summary> 슬레이브 구성 정보 (ecCfg_GetSlaveConfig) </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TEcSlaveCfg
        {
            /// <summary> 축 종류: NONE = I/O 슬레이브 </summary>
            public AxisType AxisType;
            /// <summary>
            /// The vendor and product codes are unsigned 32-bit, so codes with the top bit set stay
            /// positive here.
            /// </summary>
            public uint VendId;
            /// <summary>
            /// The next field, PhysAddr, is a ushort. Default sequential packing adds 2 padding
            /// bytes after it so that AxisCount starts on a 4-byte boundary, and the native struct
            /// must have the same layout.
            /// </summary>
            public uint ProdCode;
            /// <summary> Physical (station) address </summary>
            public ushort PhysAddr;
            /// <summary> 슬레이브에 달린 축 수 (0 = 알 수 없음) </summary>
            public uint AxisCount;
            /// <summary> Station alias (축 번호 + 1) </summary>
            public int AliasILValue;
        }

        /// <summary> 한 종류 채널의 갯수와 전역 시작 채널 </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TEcSlvChanInfo
        {
            /// <summary>
            /// Both fields are ints, so each block is 8 bytes. The slave's channels run from
            /// StaGlobChannel for NumChannels channels; for example, 8 channels starting at 16
            /// means global channels 16 to 23.
            /// </summary>
            public int NumChannels;
            public int StaGlobChannel;
        }

        /// <summary> I/O 슬레이브의 채널 구성 (ecSlv_GetTypeInfo_A) </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TEcSlvTypeInfo
        {
            /// <summary>
            /// Four 8-byte blocks in a fixed order (DI, DO, then the two analog blocks), 32 bytes
            /// in all. ecSlv_GetTypeInfo_A writes all four through one ref.
            /// </summary>
            public TEcSlvChanInfo DiInfo;
            public TEcSlvChanInfo DoInfo;
            public TEcSlvChanInfo aiInfo;
            public TEcSlvChanInfo aoInfo;
        }

        /// <summary> 버전 번호 Major.Minor.Build.Rev </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TEcVerInfo
        {
            /// <summary>
            /// Four ints in Major, Minor, Build, Rev order, 16 bytes. TEcFileVerInfo_FW embeds one
            /// of them inline.
            /// </summary>
            public int MajorVer;
            public int MinorVer;
            public int BuildNo;
            public int RevNo;
        }

        /// <summary> SDK 버전 비교 결과: 1 = OK, -1/-2 = 높음/낮음 </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TEcFileVerInfo_SDK
        {
            /// <summary>
            /// Each field carries its own comparison code, so both have to be checked.
            /// </summary>
            public int nFwCompResult;
            public int nWdmCompResult;
        }

        /// <summary> 드라이버(WDM) 버전 비교 결과 </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TEcFileVerInfo_WDM
        {
            /// <summary>
            /// This struct holds only one comparison code, so it is 4 bytes.
            /// </summary>
            public int nFwCompResult;
        }

        /// <summary> 펌웨어 버전 </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TEcFileVerInfo_FW
        {
            /// <summary>
            /// Embedded by value, so this struct is the 16 bytes of TEcVerInfo with no pointer
            /// inside.
            /// </summary>
            public TEcVerInfo CurVer;
        }

        /// <summary> 논리 비트 주소: 프로세스 이미지 바이트 오프셋 + 비트 번호 </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TEcLogicAddr
        {
            /// <summary>
            /// Two ushorts with no padding, 4 bytes. On a little-endian machine a uint laid over
            /// the same memory has AddrOfs in its low 16 bits and BitIdx in its high 16 bits. For
            /// example, 0x00030010 gives AddrOfs 16 and BitIdx 3.
            /// </summary>
            public ushort AddrOfs;
            public ushort BitIdx;
        }

        /// <summary> 축 상태 플래그 (bit 2 = Servo On) </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TEcmSxSt_Flags
        {
            /// <summary>
            /// This holds the raw 16-bit word from ecmSxSt_GetFlags. Bit 2 is tested with the mask
            /// 0x0004, so a word of 0x0005 has it set and 0x0003 does not.
            /// </summary>
            public ushort word;
        }

        /// <summary> 축 기계 입력 상태 </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TEcmSxSt_DI
        {
            /// <summary>
            /// This holds the ushort from ecmSxSt_GetDI unchanged.
            /// </summary>
            public ushort word;
        }

        /// <summary> 원점복귀 상태 플래그 (bit 2 = 원점복귀 완료) </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TEcmHomeSt_Flags
        {
            /// <summary>
            /// This holds the ushort from ecmHomeSt_GetFlags, and bit 2 uses the mask 0x0004. For
            /// example, 0x0006 has the bit set and 0x0003 does not.
            /// </summary>
            public ushort word;
        }

        /// <summary> 회전수 카운터 슬레이브의 채널 PDO (채널당 3바이트) </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct RPMData
        {
            /// <summary>
            /// Pack = 1 keeps the struct at 3 bytes. Default packing would pad it to 4, and channel
            /// n would no longer start at byte 3 * n (channel 2 at byte 6).
            /// </summary>
            public ushort rpmValue;
            public byte isAlarm;
        }
        #endregion

        #region General (ecGn / ecNet)
        /// <summary>
        /// Loading and unloading report their status both through the return value and through
        /// errorCode. Because errorCode is ref, the caller's variable must be assigned before the
        /// call.
        /// </summary>
        [DllImport(DLL)] public static extern int ecGn_LoadDevice(ref int errorCode);
        [DllImport(DLL)] public static extern int ecGn_UnloadDevices(ref int errorCode);
        /// <summary>
        /// The network count comes back as the return value. ecGn_GetDevInfo takes a device index,
        /// while the ecNet_* calls take a netID.
        /// </summary>
        [DllImport(DLL)] public static extern int ecGn_GetNumNetworks(ref int errorCode);
        [DllImport(DLL)] public static extern int ecGn_GetDevInfo(int devIdx, ref TEcDevInfo devInfo, ref int errorCode);
        /// <summary>
        /// This is one of the few imports without an errorCode argument, so the result is known
        /// only from its return value.
        /// </summary>
        [DllImport(DLL)] public static extern int ecNet_GetDevIdx(int netID);
        /// <summary>
        /// The count comes back as a uint, so it cannot be negative.
        /// </summary>
        [DllImport(DLL)] public static extern uint ecNet_GetCfgSlaveCount(int netID, ref int errorCode);
        /// <summary>
        /// The bool return is marshalled from a 4-byte Win32 BOOL by default. The three version
        /// structs are filled through their refs in the same call.
        /// </summary>
        [DllImport(DLL)] public static extern bool ecNet_GetVerInfo(int netID, ref TEcFileVerInfo_SDK sdkInfo, ref TEcFileVerInfo_WDM wdmInfo, ref TEcFileVerInfo_FW fwInfo, ref int errorCode);
        #endregion

        #region Slave (ecCfg / ecSlv)
        /// <summary>
        /// The filled TEcSlaveCfg carries PhysAddr. That value is what the ushort physAddr
        /// parameters of ecSlv_InPDO_GetBufPtr, ecSlv_OutPDO_GetBufPtr and the suffix-less SDO,
        /// EEPROM and register calls take.
        /// </summary>
        [DllImport(DLL)] public static extern int ecCfg_GetSlaveConfig(int netID, int slaveIndex, ref TEcSlaveCfg slaveCfg, ref int errorCode);
        [DllImport(DLL)] public static extern int ecSlv_GetTypeInfo_A(int netID, int slaveIndex, ref TEcSlvTypeInfo typeInfo, ref int errorCode);
        /// <summary>
        /// Turns a physical address into the slave index used by the _A calls, the reverse of
        /// reading PhysAddr from ecCfg_GetSlaveConfig.
        /// </summary>
        [DllImport(DLL)] public static extern int ecSlv_PhysAddr2SlvIdx(int netID, ushort physAddr, ref int errorCode);
        /// <summary> 슬레이브 입력 PDO 버퍼 주소 </summary>
        [DllImport(DLL)] public static extern IntPtr ecSlv_InPDO_GetBufPtr(int netID, ushort physAddr, int pdoIndex, ref int errorCode);
        /// <summary> 슬레이브 출력 PDO 버퍼 주소 </summary>
        [DllImport(DLL)] public static extern IntPtr ecSlv_OutPDO_GetBufPtr(int netID, ushort physAddr, int pdoIndex, ref int errorCode);
        #endregion

        #region CoE SDO (slave index: _A, physical address: no suffix)
        /// <summary>
        /// The managed buffer is 4 bytes for ref int and ref float, and 8 bytes for ref long.
        /// dataSize travels separately and the marshaller does not check it against that type, so
        /// the variant must match the size of the object being read.
        /// </summary>
        [DllImport(DLL)] public static extern int ecSlv_ReadCoeSdo_A(int netID, int slaveIndex, int index, int subIndex, int isComptAccess, int dataSize, ref int pBuf, ref int errorCode);
        [DllImport(DLL)] public static extern int ecSlv_ReadCoeSdo_A_L(int netID, int slaveIndex, int index, int subIndex, int isComptAccess, int dataSize, ref long pBuf, ref int errorCode);
        [DllImport(DLL)] public static extern int ecSlv_ReadCoeSdo_A_Float(int netID, int slaveIndex, int index, int subIndex, int isComptAccess, int dataSize, ref float pBuf, ref int errorCode);
        /// <summary>
        /// byte[] is blittable, so the array is pinned and passed as a pointer to its first
        /// element. The bytes the SDK writes land directly in the caller's array, and the array
        /// length is the only buffer size available.
        /// </summary>
        [DllImport(DLL)] public static extern int ecSlv_ReadCoeSdo_A_Array(int netID, int slaveIndex, int index, int subIndex, int isComptAccess, int dataSize, byte[] pBuf, ref int errorCode);
        /// <summary>
        /// The physical-address forms take a ushort where the _A forms take an int slave index.
        /// Otherwise the argument lists are the same.
        /// </summary>
        [DllImport(DLL)] public static extern int ecSlv_ReadCoeSdo(int netID, ushort physAddr, int index, int subIndex, int isComptAccess, int dataSize, ref int pBuf, ref int errorCode);
        [DllImport(DLL)] public static extern int ecSlv_ReadCoeSdo_Float(int netID, ushort physAddr, int index, int subIndex, int isComptAccess, int dataSize, ref float pBuf, ref int errorCode);
        [DllImport(DLL)] public static extern int ecSlv_ReadCoeSdo_Array(int netID, ushort physAddr, int index, int subIndex, int isComptAccess, int dataSize, byte[] pBuf, ref int errorCode);
        /// <summary>
        /// The write variants also pass the value by ref, so the SDK receives the address of the
        /// caller's variable and not a copy of the number.
        /// </summary>
        [DllImport(DLL)] public static extern int ecSlv_WriteCoeSdo_A(int netID, int slaveIndex, int index, int subIndex, int isComptAccess, int dataSize, ref int pBuf, ref int errorCode);
        [DllImport(DLL)] public static extern int ecSlv_WriteCoeSdo_A_L(int netID, int slaveIndex, int index, int subIndex, int isComptAccess, int dataSize, ref long pBuf, ref int errorCode);
        [DllImport(DLL)] public static extern int ecSlv_WriteCoeSdo_A_Float(int netID, int slaveIndex, int index, int subIndex, int isComptAccess, int dataSize, ref float pBuf, ref int errorCode);
        [DllImport(DLL)] public static extern int ecSlv_WriteCoeSdo_A_Array(int netID, int slaveIndex, int index, int subIndex, int isComptAccess, int dataSize, byte[] pBuf, ref int errorCode);
        [DllImport(DLL)] public static extern int ecSlv_WriteCoeSdo(int netID, ushort physAddr, int index, int subIndex, int isComptAccess, int dataSize, ref int pBuf, ref int errorCode);
        [DllImport(DLL)] public static extern int ecSlv_WriteCoeSdo_Float(int netID, ushort physAddr, int index, int subIndex, int isComptAccess, int dataSize, ref float pBuf, ref int errorCode);
        [DllImport(DLL)] public static extern int ecSlv_WriteCoeSdo_Array(int netID, ushort physAddr, int index, int subIndex, int isComptAccess, int dataSize, byte[] pBuf, ref int errorCode);
        #endregion

        #region EEPROM / ESC register
        /// <summary>
        /// pData is a single 4-byte int passed by ref, so it is the only room the caller provides
        /// for the data.
        /// </summary>
        [DllImport(DLL)] public static extern int ecSlv_ReadEEPR_A(int netID, int slaveIndex, int eeprAddr, int dataSize, ref int pData, ref int errorCode);
        [DllImport(DLL)] public static extern int ecSlv_WriteEEPR_A(int netID, int slaveIndex, int eeprAddr, int dataSize, ref int pData, ref int errorCode);
        [DllImport(DLL)] public static extern int ecSlv_ReadEEPR(int netID, ushort physAddr, int eeprAddr, int dataSize, ref int pData, ref int errorCode);
        [DllImport(DLL)] public static extern int ecSlv_WriteEEPR(int netID, ushort physAddr, int eeprAddr, int dataSize, ref int pData, ref int errorCode);
        /// <summary>
        /// register is a plain int, and size and pData follow the same 4-byte rule as the EEPROM
        /// calls.
        /// </summary>
        [DllImport(DLL)] public static extern int ecSlv_ReadReg_A(int netID, int slaveIndex, int register, int size, ref int pData, ref int errorCode);
        [DllImport(DLL)] public static extern int ecSlv_WriteReg_A(int netID, int slaveIndex, int register, int size, ref int pData, ref int errorCode);
        [DllImport(DLL)] public static extern int ecSlv_ReadReg(int netID, ushort physAddr, int register, int size, ref int pData, ref int errorCode);
        [DllImport(DLL)] public static extern int ecSlv_WriteReg(int netID, ushort physAddr, int register, int size, ref int pData, ref int errorCode);
        #endregion

        #region Digital I/O (global channel; _L = slave physical address + local channel)
        /// <summary>
        /// Returns the DI channel count of the network directly. ecdoGetNumChannels does the same
        /// for outputs.
        /// </summary>
        [DllImport(DLL)] public static extern int ecdiGetNumChannels(int netID, ref int errorCode);
        /// <summary>
        /// The bool return comes from a 4-byte BOOL. Here channel is an int, but the ecdiGetMulti
        /// and ecdiGetLogicAddr forms take a uint.
        /// </summary>
        [DllImport(DLL)] public static extern bool ecdiGetOne(int netID, int channel, ref int errorCode);
        [DllImport(DLL)] public static extern bool ecdiGetOne_L(int netID, ushort slaveAddr, int localChannel, ref int errorCode);
        /// <summary>
        /// numChannels is a byte (0 to 255), but the states come back in one uint, which holds only
        /// 32 one-bit states.
        /// </summary>
        [DllImport(DLL)] public static extern uint ecdiGetMulti(int netID, uint iniChannel, byte numChannels, ref int errorCode);
        [DllImport(DLL)] public static extern uint ecdiGetMulti_L(int netID, ushort slaveAddr, uint iniChannel, byte numChannels, ref int errorCode);
        /// <summary> 논리 주소: 하위 16비트 = AddrOfs, 상위 16비트 = BitIdx </summary>
        [DllImport(DLL)] public static extern uint ecdiGetLogicAddr(int netID, uint channel, ref int errorCode);
        /// <summary>
        /// These two convert between a global channel and a packed uint logic bit address. The uint
        /// from FromGlobalChannel has the type that ecmSxSD_SetInputEnv and ecmIxSD_SetInputEnv
        /// take as logicBitAddr.
        /// </summary>
        [DllImport(DLL)] public static extern uint ecdiLogBitAddr_FromGlobalChannel(int netID, int channel, ref int errorCode);
        [DllImport(DLL)] public static extern int ecdiLogBitAddr_ToGlobalChannel(int netID, uint logicBitAddr, ref int errorCode);
        [DllImport(DLL)] public static extern int ecdoGetNumChannels(int netID, ref int errorCode);
        /// <summary>
        /// Unlike the DI imports, ecdoGetOne, ecdoPutOne and their _L forms declare netID as uint,
        /// and the non-_L forms declare channel as uint too. An int value must be cast explicitly,
        /// and a negative int turns into a large uint.
        /// </summary>
        [DllImport(DLL)] public static extern bool ecdoGetOne(uint netID, uint channel, ref int errorCode);
        [DllImport(DLL)] public static extern bool ecdoGetOne_L(uint netID, ushort slaveAddr, int localChannel, ref int errorCode);
        /// <summary>
        /// state is marshalled as a 4-byte BOOL, with true sent as 1.
        /// </summary>
        [DllImport(DLL)] public static extern int ecdoPutOne(uint netID, uint channel, bool state, ref int errorCode);
        [DllImport(DLL)] public static extern int ecdoPutOne_L(uint netID, ushort slaveAddr, int localChannel, bool state, ref int errorCode);
        [DllImport(DLL)] public static extern uint ecdoGetMulti(int netID, uint iniChannel, byte numChannels, ref int errorCode);
        [DllImport(DLL)] public static extern uint ecdoGetMulti_L(int netID, ushort slaveAddr, uint iniChannel, byte numChannels, ref int errorCode);
        /// <summary>
        /// The Multi forms take netID as int and exchange states as a uint, so they accept the
        /// plain int netID without a cast.
        /// </summary>
        [DllImport(DLL)] public static extern int ecdoPutMulti(int netID, uint iniChannel, byte numChannels, uint putMask, ref int errorCode);
        [DllImport(DLL)] public static extern int ecdoPutMulti_L(int netID, ushort slaveAddr, uint iniChannel, byte numChannels, uint putMask, ref int errorCode);
        #endregion

        #region Analog I/O (_I = digit, _F = volt/current)
        /// <summary>
        /// _I and _F read the same channel as an integer or as a double, and the value is the
        /// return value itself.
        /// </summary>
        [DllImport(DLL)] public static extern int ecaiGetChanVal_I(int netID, uint channel, ref int errorCode);
        [DllImport(DLL)] public static extern double ecaiGetChanVal_F(int netID, uint channel, ref int errorCode);
        /// <summary>
        /// Analog outputs are written with ecaoSetChanVal_I or _F and read back separately with
        /// ecaoGetOutValue_I or _F.
        /// </summary>
        [DllImport(DLL)] public static extern int ecaoSetChanVal_I(int netID, uint channel, int value, ref int errorCode);
        [DllImport(DLL)] public static extern int ecaoSetChanVal_F(int netID, uint channel, double value, ref int errorCode);
        [DllImport(DLL)] public static extern int ecaoGetOutValue_I(int netID, uint channel, ref int errorCode);
        [DllImport(DLL)] public static extern double ecaoGetOutValue_F(int netID, uint channel, ref int errorCode);
        #endregion

        #region Motion General (ecmGn)
        /// <summary> 축 번호 목록을 axisList 에 채우고 축 수를 돌려준다 </summary>
        [DllImport(DLL)] public static extern int ecmGn_GetAxisList(int netID, byte[] axisList, int bufSize, ref int errorCode);
        /// <summary>
        /// These are the two inverse mappings between an axis number and the slave index that
        /// ecCfg_GetSlaveConfig and the _A calls use.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmGn_AxisToSlaveIndex(int netID, int axis, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmGn_SlaveIndexToAxis(int netID, int slaveIndex, ref int errorCode);
        #endregion

        #region Single axis: configuration (ecmSxCfg)
        /// <summary>
        /// Takes accel and decel, while ecmSxCfg_SetSpeedPatt_Time takes accelTime and decelTime in
        /// the same position. Both keep speedMode and the three speeds in the same order.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmSxCfg_SetSpeedPatt(int netID, int axis, int speedMode, double iniSpeed, double endSpeed, double workSpeed, double accel, double decel, ref int errorCode);
        /// <summary>
        /// The getter passes every value by ref, so all six output variables and errorCode must be
        /// assigned before the call.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmSxCfg_GetSpeedPatt(int netID, int axis, ref int speedMode, ref double iniSpeed, ref double endSpeed, ref double workSpeed, ref double accel, ref double decel, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmSxCfg_SetSpeedPatt_Time(int netID, int axis, int speedMode, double iniSpeed, double endSpeed, double workSpeed, double accelTime, double decelTime, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmSxCfg_GetSpeedPatt_Time(int netID, int axis, ref int speedMode, ref double iniSpeed, ref double endSpeed, ref double workSpeed, ref double accelTime, ref double decelTime, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmSxCfg_SetJerkRatio(int netID, int axis, double jerkRatio, ref int errorCode);
        /// <summary>
        /// Returns the jerk ratio directly as a double. ecmSxCfg_SetSpeedRatio sets a separate
        /// ratio.
        /// </summary>
        [DllImport(DLL)] public static extern double ecmSxCfg_GetJerkRatio(int netID, int axis, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmSxCfg_SetSpeedRatio(int netID, int axis, double ratio, ref int errorCode);
        /// <summary>
        /// The MioProp and OperMode imports declare errorCode as out instead of ref, so the caller
        /// need not initialise it.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmSxCfg_SetMioProp(int netID, int axis, EEcmMioPropId propId, int value, out int errorCode);
        /// <summary>
        /// Returns the property value directly, and propId is sent as the enum's int value from 0
        /// to 7.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmSxCfg_GetMioProp(int netID, int axis, EEcmMioPropId propId, out int errorCode);
        /// <summary>
        /// The mode is sent as 8, 9 or 10 from EEcmOperMode. ecmSxCfg_GetOperMode returns a plain
        /// int to compare against those values.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmSxCfg_SetOperMode(int netID, int axis, EEcmOperMode mode, out int errorCode);
        [DllImport(DLL)] public static extern int ecmSxCfg_GetOperMode(int netID, int axis, out int errorCode);
        /// <summary>
        /// enable and stopMode are ints here and not bool. The getter fills all four values through
        /// refs.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmSxCfg_SetSoftLimit(int netID, int axis, int enable, double limitN, double limitP, int stopMode, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmSxCfg_GetSoftLimit(int netID, int axis, ref int enable, ref double limitN, ref double limitP, ref int stopMode, ref int errorCode);
        /// <summary>
        /// The unit distance and unit speed each have a setter that takes a double and a getter
        /// that returns a double.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmSxCfg_SetUnitDist(int netID, int axis, double unitDist, ref int errorCode);
        [DllImport(DLL)] public static extern double ecmSxCfg_GetUnitDist(int netID, int axis, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmSxCfg_SetUnitSpeed(int netID, int axis, double unitSpeed, ref int errorCode);
        [DllImport(DLL)] public static extern double ecmSxCfg_GetUnitSpeed(int netID, int axis, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmSxCfg_SetRdpOffset(int netID, int axis, double offset, ref int errorCode);
        [DllImport(DLL)] public static extern double ecmSxCfg_GetRdpOffset(int netID, int axis, ref int errorCode);
        /// <summary>
        /// The setter takes enable as a bool by value, and the getter writes it through ref bool.
        /// Both are marshalled as 4-byte BOOL.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmSxCfg_SetMastInp(int netID, int axis, bool enable, double range, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmSxCfg_GetMastInp(int netID, int axis, ref bool enable, ref double range, ref int errorCode);
        /// <summary> Max speed of cyclic torque mode </summary>
        [DllImport(DLL)] public static extern int ecmSxCfg_SetMaxSpdOfCT(int netID, int axis, uint maxSpeed, ref int errorCode);
        /// <summary>
        /// MaxSpdOfCT is a uint in both directions, while MaxProfSpdOfCT below is a double.
        /// </summary>
        [DllImport(DLL)] public static extern uint ecmSxCfg_GetMaxSpdOfCT(int netID, int axis, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmSxCfg_SetMaxProfSpdOfCT(int netID, int axis, double maxSpeed, ref int errorCode);
        [DllImport(DLL)] public static extern double ecmSxCfg_GetMaxProfSpdOfCT(int netID, int axis, ref int errorCode);
        /// <summary>
        /// channel is a byte, so it can only be 0 to 255, and function is a plain int.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmSxCfg_SetTouchProbeFunc(int netID, int axis, byte channel, int function, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmSxCfg_PosCorr_SetEnable(int netID, int axis, bool enable, ref int errorCode);
        [DllImport(DLL)] public static extern bool ecmSxCfg_PosCorr_GetEnable(int netID, int axis, ref int errorCode);
        #endregion

        #region Single axis: sync / ring counter / external stop
        /// <summary>
        /// The two bool flags are set together in one call and read back together through refs.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmSxCfg_SetSyncOtherEnable(int netID, int axis, bool enable, bool isSyncAtStop, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmSxCfg_GetSyncOtherEnable(int netID, int axis, ref bool enable, ref bool isSyncAtStop, ref int errorCode);
        /// <summary>
        /// refAxis, syncType and syncMethod are plain ints with no enum declared here, and
        /// syncPosition is a double.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmSxCfg_SetSyncOtherEnv(int netID, int axis, int refAxis, int syncType, int syncMethod, double syncPosition, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmSxCfg_GetSyncOtherEnv(int netID, int axis, ref int refAxis, ref int syncType, ref int syncMethod, ref double syncPosition, ref int errorCode);

        /// <summary>
        /// The ring counter has a bool enable, an int direction mode and a double position range,
        /// each with its own getter.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmSxCfg_Ring_SetEnable(int netID, int axis, bool enable, ref int errorCode);
        [DllImport(DLL)] public static extern bool ecmSxCfg_Ring_GetEnable(int netID, int axis, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmSxCfg_Ring_SetDirMode(int netID, int axis, int dirMode, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmSxCfg_Ring_GetDirMode(int netID, int axis, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmSxCfg_Ring_SetPosRange(int netID, int axis, double posRange, ref int errorCode);
        [DllImport(DLL)] public static extern double ecmSxCfg_Ring_GetPosRange(int netID, int axis, ref int errorCode);
        /// <summary>
        /// The Ex form adds isAbsMode. GetPosRangeEx returns the range and writes isAbsMode through
        /// ref.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmSxCfg_Ring_SetPosRangeEx(int netID, int axis, double posRange, bool isAbsMode, ref int errorCode);
        [DllImport(DLL)] public static extern double ecmSxCfg_Ring_GetPosRangeEx(int netID, int axis, ref bool isAbsMode, ref int errorCode);

        [DllImport(DLL)] public static extern int ecmSxCfg_ExtStop_SetEnable(int netID, int axis, bool enable, ref int errorCode);
        [DllImport(DLL)] public static extern bool ecmSxCfg_ExtStop_GetEnable(int netID, int axis, ref int errorCode);
        /// <summary>
        /// sigAddr is passed by value as the 4-byte TEcLogicAddr. Env2 keeps the address but takes
        /// a double offsetDist, and Env3 takes a byte channel in place of the address.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmSxCfg_ExtStop_SetEnv(int netID, int axis, TEcLogicAddr sigAddr, int edge, int offsetTime, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmSxCfg_ExtStop_GetEnv(int netID, int axis, ref TEcLogicAddr sigAddr, ref int edge, ref int offsetTime, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmSxCfg_ExtStop_SetEnv2(int netID, int axis, TEcLogicAddr sigAddr, int edge, double offsetDist, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmSxCfg_ExtStop_GetEnv2(int netID, int axis, ref TEcLogicAddr sigAddr, ref int edge, ref double offsetDist, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmSxCfg_ExtStop_SetEnv3(int netID, int axis, byte channel, int edge, double offsetDist, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmSxCfg_ExtStop_GetEnv3(int netID, int axis, ref byte channel, ref int edge, ref double offsetDist, ref int errorCode);
        /// <summary>
        /// This bool flag pairs with the Env calls: Env uses offsetTime, while Env2 and Env3 take a
        /// distance.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmSxCfg_ExtStop_SetOfsDistMode(int netID, int axis, bool isDistMode, ref int errorCode);
        [DllImport(DLL)] public static extern bool ecmSxCfg_ExtStop_GetOfsDistMode(int netID, int axis, ref int errorCode);
        #endregion

        #region Single axis: slow down (ecmSxSD) / interpolation slow down (ecmIxSD)
        /// <summary>
        /// The single-axis slow-down setters each have a matching getter, and each is keyed by
        /// netID and axis.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmSxSD_SetEnable(int netID, int axis, bool enable, ref int errorCode);
        [DllImport(DLL)] public static extern bool ecmSxSD_GetEnable(int netID, int axis, ref int errorCode);
        /// <summary>
        /// logicBitAddr is the packed uint, for example from ecdiLogBitAddr_FromGlobalChannel.
        /// invertLogic and filterCount are set in the same call.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmSxSD_SetInputEnv(int netID, int axis, uint logicBitAddr, bool invertLogic, int filterCount, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmSxSD_GetInputEnv(int netID, int axis, ref uint logicBitAddr, ref bool invertLogic, ref int filterCount, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmSxSD_SetLatchMode(int netID, int axis, bool isLatch, ref int errorCode);
        [DllImport(DLL)] public static extern bool ecmSxSD_GetLatchMode(int netID, int axis, ref int errorCode);
        /// <summary>
        /// offsetType is a plain int that selects how the double offset is applied.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmSxSD_SetOffset(int netID, int axis, int offsetType, double offset, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmSxSD_GetOffset(int netID, int axis, ref int offsetType, ref double offset, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmSxSD_SetSpeed(int netID, int axis, double speed, ref int errorCode);
        [DllImport(DLL)] public static extern double ecmSxSD_GetSpeed(int netID, int axis, ref int errorCode);

        /// <summary>
        /// The ecmIxSD_* calls repeat the ecmSxSD_* set but are keyed by mapIndex, the group bound
        /// with ecmIxCfg_MapAxes, instead of by a single axis.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmIxSD_SetEnable(int netID, int mapIndex, bool enable, ref int errorCode);
        [DllImport(DLL)] public static extern bool ecmIxSD_GetEnable(int netID, int mapIndex, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmIxSD_SetInputEnv(int netID, int mapIndex, uint logicBitAddr, bool invertLogic, int filterCount, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmIxSD_GetInputEnv(int netID, int mapIndex, ref uint logicBitAddr, ref bool invertLogic, ref int filterCount, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmIxSD_SetLatchMode(int netID, int mapIndex, bool isLatch, ref int errorCode);
        [DllImport(DLL)] public static extern bool ecmIxSD_GetLatchMode(int netID, int mapIndex, ref int errorCode);
        /// <summary>
        /// Adds offsetAxis compared with ecmSxSD_SetOffset, and the getter returns it through ref.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmIxSD_SetOffset(int netID, int mapIndex, int offsetType, double offset, int offsetAxis, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmIxSD_GetOffset(int netID, int mapIndex, ref int offsetType, ref double offset, ref int offsetAxis, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmIxSD_SetSpeed(int netID, int mapIndex, double speed, ref int errorCode);
        /// <summary>
        /// isVectorSpeed is an int flag placed in front of the same speedMode, speeds, accel and
        /// decel that ecmSxCfg_SetSpeedPatt takes.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmIxCfg_SetSpeedPatt(int netID, int mapIndex, int isVectorSpeed, int speedMode, double iniSpeed, double endSpeed, double workSpeed, double accel, double decel, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmIxCfg_GetSpeedPatt(int netID, int mapIndex, ref int isVectorSpeed, ref int speedMode, ref double iniSpeed, ref double endSpeed, ref double workSpeed, ref double accel, ref double decel, ref int errorCode);
        [DllImport(DLL)] public static extern double ecmIxSD_GetSpeed(int netID, int mapIndex, ref int errorCode);
        #endregion

        #region Single axis: control / motion / status
        /// <summary>
        /// enable is an int here, while ecmSxCtl_GetSvon returns a bool. The same state is also bit
        /// 2 (mask 0x0004) of ecmSxSt_GetFlags.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmSxCtl_SetSvon(int netID, int axis, int enable, ref int errorCode);
        [DllImport(DLL)] public static extern bool ecmSxCtl_GetSvon(int netID, int axis, ref int errorCode);
        /// <summary>
        /// Takes only the network and axis.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmSxCtl_ResetAlm(int netID, int axis, ref int errorCode);

        /// <summary> 상대 이동 (완료까지 대기) </summary>
        [DllImport(DLL)] public static extern int ecmSxMot_Move(int netID, int axis, double distance, ref int errorCode);
        /// <summary>
        /// The _NB and Start forms share the argument list of ecmSxMot_Move, a relative distance.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmSxMot_Move_NB(int netID, int axis, double distance, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmSxMot_MoveStart(int netID, int axis, double distance, ref int errorCode);
        /// <summary> 절대 이동 </summary>
        [DllImport(DLL)] public static extern int ecmSxMot_MoveTo(int netID, int axis, double position, ref int errorCode);
        /// <summary>
        /// These are the absolute-position counterparts of the _NB and Start move forms, each
        /// taking a target position.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmSxMot_MoveTo_NB(int netID, int axis, double position, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmSxMot_MoveToStart(int netID, int axis, double position, ref int errorCode);
        /// <summary> 연속 이동 (direction: 0 = -, 1 = +) </summary>
        [DllImport(DLL)] public static extern int ecmSxMot_VMoveStart(int netID, int axis, int direction, ref int errorCode);
        /// <summary>
        /// stopMode and isWaitCompt are ints. The same pair appears in ecmMxMot_Stop and
        /// ecmIxMot_Stop.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmSxMot_Stop(int netID, int axis, int stopMode, int isWaitCompt, ref int errorCode);
        /// <summary>
        /// Takes no speed argument.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmSxMot_OverrideSpeed(int netID, int axis, ref int errorCode);
        /// <summary>
        /// Velocity is set as a double with a matching getter. Torque is set as an int.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmSxMot_SetTargVel(int netID, int axis, double velocity, ref int errorCode);
        [DllImport(DLL)] public static extern double ecmSxMot_GetTargVel(int netID, int axis, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmSxMot_SetTargTorq(int netID, int axis, int torque, ref int errorCode);

        /// <summary> source: 0 = command, 1 = feedback </summary>
        [DllImport(DLL)] public static extern double ecmSxSt_GetPosition(int netID, int axis, int source, ref int errorCode);
        /// <summary>
        /// Unlike the getter, the setter takes no source argument.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmSxSt_SetPosition(int netID, int axis, double position, ref int errorCode);
        /// <summary>
        /// The count getter and setter use ints, while the position calls use doubles.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmSxSt_GetCount(int netID, int axis, int source, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmSxSt_SetCount(int netID, int axis, int count, ref int errorCode);
        /// <summary>
        /// Current speed takes the same source argument, while current torque takes none.
        /// </summary>
        [DllImport(DLL)] public static extern double ecmSxSt_GetCurSpeed(int netID, int axis, int source, ref int errorCode);
        [DllImport(DLL)] public static extern double ecmSxSt_GetCurTorque(int netID, int axis, ref int errorCode);
        /// <summary>
        /// The ushort can be stored in TEcmSxSt_Flags. Bit 2 (mask 0x0004) is servo on.
        /// </summary>
        [DllImport(DLL)] public static extern ushort ecmSxSt_GetFlags(int netID, int axis, ref int errorCode);
        [DllImport(DLL)] public static extern ushort ecmSxSt_GetDI(int netID, int axis, ref int errorCode);
        /// <summary>
        /// The state comes back as a plain int code.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmSxSt_GetMotState(int netID, int axis, ref int errorCode);
        /// <summary> 1 = 동작 중 </summary>
        [DllImport(DLL)] public static extern byte ecmSxSt_IsBusy(int netID, int axis, ref int errorCode);
        #endregion

        #region Single axis: driver DO (axis = node)
        /// <summary>
        /// These calls declare netID as uint and take an int channel on that axis's drive.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmSxDO_PutOne(uint netID, int axis, int channel, bool state, ref int errorCode);
        [DllImport(DLL)] public static extern bool ecmSxDO_GetOne(uint netID, int axis, int channel, ref int errorCode);
        /// <summary>
        /// The Multi forms exchange all outputs as one int and declare netID as int.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmSxDO_PutMulti(int netID, int axis, int putMask, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmSxDO_GetMulti(int netID, int axis, ref int errorCode);
        /// <summary>
        /// isEnable and bitMask are set together and read back together through refs.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmSxDO_SetBitMask(uint netID, int axis, bool isEnable, int bitMask, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmSxDO_GetBitMask(uint netID, int axis, ref bool isEnable, ref int bitMask, ref int errorCode);
        #endregion

        #region Homing
        /// <summary>
        /// The homing mode and offset each have a setter and a getter. The mode is an int and the
        /// offset a double.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmHomeCfg_SetMode(int netID, int axis, int mode, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmHomeCfg_GetMode(int netID, int axis, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmHomeCfg_SetOffset(int netID, int axis, double offset, ref int errorCode);
        [DllImport(DLL)] public static extern double ecmHomeCfg_GetOffset(int netID, int axis, ref int errorCode);
        /// <summary>
        /// optId is sent as the int value of EEcmHomeOptID, which is 0 for ecmHOID_TPROB_EDGE_SEL.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmHomeCfg_SetOption(int netID, int axis, EEcmHomeOptID optId, int value, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmHomeCfg_GetOption(int netID, int axis, EEcmHomeOptID optId, ref int errorCode);
        /// <summary>
        /// Next to workSpeed, accel and decel this takes revSpeed, and it has no iniSpeed or
        /// endSpeed.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmHomeCfg_SetSpeedPatt(int netID, int axis, int speedMode, double workSpeed, double accel, double decel, double revSpeed, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmHomeCfg_GetSpeedPatt(int netID, int axis, ref int speedMode, ref double workSpeed, ref double accel, ref double decel, ref double revSpeed, ref int errorCode);
        /// <summary>
        /// direction is an int, in the same position for both the blocking Move and MoveStart.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmHomeMot_Move(int netID, int axis, int direction, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmHomeMot_MoveStart(int netID, int axis, int direction, ref int errorCode);
        /// <summary>
        /// axisList and fast2ReadyList are separate int arrays passed as pointers. numAxes is the
        /// only length the SDK receives, so each array must hold at least numAxes entries.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmHomeMot_MoveStartAll(int netID, int numAxes, int[] axisList, int[] fast2ReadyList, ref int errorCode);
        /// <summary>
        /// The ushort matches TEcmHomeSt_Flags, where bit 2 (mask 0x0004) marks homing as finished.
        /// </summary>
        [DllImport(DLL)] public static extern ushort ecmHomeSt_GetFlags(int netID, int axis, ref int errorCode);
        /// <summary>
        /// Returns bool for one axis, unlike ecmSxSt_IsBusy, which returns a byte.
        /// </summary>
        [DllImport(DLL)] public static extern bool ecmHomeSt_IsBusy(int netID, int axis, ref int errorCode);
        #endregion

        #region Multi axis (ecmMx)
        /// <summary>
        /// axisList[i] pairs with distList[i]. Both arrays are pinned and passed as pointers, so
        /// each needs at least numAxes elements.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmMxMot_MoveStart(int netID, int numAxes, int[] axisList, double[] distList, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmMxMot_MoveToStart(int netID, int numAxes, int[] axisList, double[] posList, ref int errorCode);
        /// <summary>
        /// dirList holds one int direction per axis, and the same numAxes length rule applies.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmMxMot_VMoveStart(int netID, int numAxes, int[] axisList, int[] dirList, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmMxMot_Stop(int netID, int numAxes, int[] axisList, int stopMode, int isWaitCompt, ref int errorCode);
        /// <summary>
        /// Gives one bool for the whole group of numAxes axes.
        /// </summary>
        [DllImport(DLL)] public static extern bool ecmMxSt_IsBusy(int netID, int numAxes, int[] axisList, ref int errorCode);
        /// <summary>
        /// Takes the same group description as the other ecmMx calls.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmMxSt_WaitCompt(int netID, int numAxes, int[] axisList, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmMxSt_WaitCompt_NB(int netID, int numAxes, int[] axisList, ref int errorCode);
        #endregion

        #region Interpolation (ecmIx): map, line, arc
        /// <summary>
        /// Binds numAxes axes from axisList to mapIndex. The ecmIxMot_* and ecmIxSD_* calls then
        /// address the group by that index until ecmIxCfg_UnmapAxes releases it.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmIxCfg_MapAxes(int netID, int mapIndex, int numAxes, int[] axisList, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmIxCfg_UnmapAxes(int netID, int mapIndex, ref int errorCode);
        /// <summary>
        /// distList and posList are passed only as pointers, so they must hold a value for every
        /// mapped axis.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmIxMot_Line(int netID, int mapIndex, double[] distList, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmIxMot_LineStart(int netID, int mapIndex, double[] distList, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmIxMot_LineTo(int netID, int mapIndex, double[] posList, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmIxMot_LineToStart(int netID, int mapIndex, double[] posList, ref int errorCode);
        /// <summary> 중심(상대)과 회전각(도, + = CCW)으로 원호 </summary>
        [DllImport(DLL)] public static extern int ecmIxMot_ArcAng_R(int netID, int mapIndex, double xCentOffset, double yCentOffset, double endAngle, ref int errorCode);
        /// <summary>
        /// The _NB and _Start forms keep the argument list of ecmIxMot_ArcAng_R.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmIxMot_ArcAng_R_NB(int netID, int mapIndex, double xCentOffset, double yCentOffset, double endAngle, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmIxMot_ArcAng_R_Start(int netID, int mapIndex, double xCentOffset, double yCentOffset, double endAngle, ref int errorCode);
        /// <summary>
        /// The _A forms take absolute centre positions, where the _R forms take centre offsets.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmIxMot_ArcAng_A(int netID, int mapIndex, double xCentPos, double yCentPos, double endAngle, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmIxMot_ArcAng_A_NB(int netID, int mapIndex, double xCentPos, double yCentPos, double endAngle, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmIxMot_ArcAng_A_Start(int netID, int mapIndex, double xCentPos, double yCentPos, double endAngle, ref int errorCode);
        /// <summary> 중심과 끝점으로 원호 (direction: 0 = CW, 1 = CCW) </summary>
        [DllImport(DLL)] public static extern int ecmIxMot_ArcPos_R(int netID, int mapIndex, double xCentOffset, double yCentOffset, double xEndPointDist, double yEndPointDist, int direction, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmIxMot_ArcPos_R_NB(int netID, int mapIndex, double xCentOffset, double yCentOffset, double xEndPointDist, double yEndPointDist, int direction, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmIxMot_ArcPos_R_Start(int netID, int mapIndex, double xCentOffset, double yCentOffset, double xEndPointDist, double yEndPointDist, int direction, ref int errorCode);
        /// <summary>
        /// The absolute form takes an end position, where the _R form takes end-point distances.
        /// Both keep the int direction last.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmIxMot_ArcPos_A(int netID, int mapIndex, double xCentPos, double yCentPos, double xEndPos, double yEndPos, int direction, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmIxMot_ArcPos_A_NB(int netID, int mapIndex, double xCentPos, double yCentPos, double xEndPos, double yEndPos, int direction, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmIxMot_ArcPos_A_Start(int netID, int mapIndex, double xCentPos, double yCentPos, double xEndPos, double yEndPos, int direction, ref int errorCode);
        /// <summary> 세 점 원호: 현재점 - P2 - P3 (endAngle 0 = P3 에서 끝남) </summary>
        [DllImport(DLL)] public static extern int ecmIxMot_Arc3P_R(int netID, int mapIndex, double p2x, double p2y, double p3x, double p3y, double endAngle, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmIxMot_Arc3P_R_NB(int netID, int mapIndex, double p2x, double p2y, double p3x, double p3y, double endAngle, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmIxMot_Arc3P_R_Start(int netID, int mapIndex, double p2x, double p2y, double p3x, double p3y, double endAngle, ref int errorCode);
        /// <summary>
        /// The _A forms take the same seven arguments as the _R forms: the p2 and p3 coordinates
        /// followed by endAngle.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmIxMot_Arc3P_A(int netID, int mapIndex, double p2x, double p2y, double p3x, double p3y, double endAngle, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmIxMot_Arc3P_A_NB(int netID, int mapIndex, double p2x, double p2y, double p3x, double p3y, double endAngle, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmIxMot_Arc3P_A_Start(int netID, int mapIndex, double p2x, double p2y, double p3x, double p3y, double endAngle, ref int errorCode);
        /// <summary>
        /// The stop takes the same stopMode and isWaitCompt pair as the single-axis stop, but is
        /// keyed by mapIndex.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmIxMot_Stop(int netID, int mapIndex, int stopMode, int isWaitCompt, ref int errorCode);
        /// <summary>
        /// Returns bool for the whole interpolation map.
        /// </summary>
        [DllImport(DLL)] public static extern bool ecmIxSt_IsBusy(int netID, int mapIndex, ref int errorCode);
        #endregion

        #region Master / slave (gantry)
        /// <summary>
        /// ratio is a double linking slaveAxis to masterAxis. The getter returns both through refs.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmMsCfg_SetSlvEnv(int netID, int slaveAxis, int masterAxis, double ratio, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmMsCfg_GetSlvEnv(int netID, int slaveAxis, ref int masterAxis, ref double ratio, ref int errorCode);
        /// <summary>
        /// Start and stop take only the slave axis, and ecmMsSt_IsSlvStarted reports the result as
        /// bool.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmMsCtl_StartSlv(int netID, int slaveAxis, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmMsCtl_StopSlv(int netID, int slaveAxis, ref int errorCode);
        [DllImport(DLL)] public static extern bool ecmMsSt_IsSlvStarted(int netID, int slaveAxis, ref int errorCode);
        #endregion

        #region List motion (ecmLm)
        /// <summary>
        /// Begin, End, Run, Stop and ClearQue all address one list by lmIndex. mapMask1 and
        /// mapMask2 are two separate 32-bit masks.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmLmCtl_Begin(int netID, int lmIndex, uint mapMask1, uint mapMask2, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmLmCtl_End(int netID, int lmIndex, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmLmCtl_Run(int netID, int lmIndex, ref int errorCode);
        /// <summary>
        /// isComptCurStep is a bool and decelTime an int, unlike the double values used by the
        /// single-axis calls.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmLmCtl_Stop(int netID, int lmIndex, bool isComptCurStep, int decelTime, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmLmCtl_ClearQue(int netID, int lmIndex, ref int errorCode);
        /// <summary>
        /// The queue depth is an int, read back as the getter's return value.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmLmCfg_SetQueDepth(int netID, int lmIndex, int queDepth, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmLmCfg_GetQueDepth(int netID, int lmIndex, ref int errorCode);
        [DllImport(DLL)] public static extern int ecmLmCfg_SetStepId(int netID, int lmIndex, int stepId, ref int errorCode);
        /// <summary>
        /// The delay is given in milliseconds as an int.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmLmCmd_Delay(int netID, int lmIndex, int delayTime_ms, ref int errorCode);
        /// <summary>
        /// Takes no lmIndex, so it covers every list on the network.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmLmResetAll(int netID, ref int errorCode);
        /// <summary>
        /// Returns the remaining step count directly.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmLmSt_GetRemStepCount(int netID, int lmIndex, ref int errorCode);
        /// <summary> runStepState 3 = 완료 </summary>
        [DllImport(DLL)] public static extern int ecmLmSt_GetRunStepInfo(int netID, int lmIndex, ref int stepId, ref int runStepIndex, ref int runStepState, ref int errorCode);
        #endregion

        #region Soft emergency stop (ecmSEMG)
        /// <summary>
        /// The soft emergency stop is set and read per network, not per axis, with bool marshalled
        /// as a 4-byte BOOL.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmSEMG_SetState(int netID, bool state, ref int errorCode);
        [DllImport(DLL)] public static extern bool ecmSEMG_GetState(int netID, ref int errorCode);
        /// <summary>
        /// The stop mode is a single bool per network, set and read back separately from the state.
        /// </summary>
        [DllImport(DLL)] public static extern int ecmSEMG_SetStopMode(int netID, bool isDecelStop, ref int errorCode);
        [DllImport(DLL)] public static extern bool ecmSEMG_GetStopMode(int netID, ref int errorCode);
        #endregion
    }
}
