/*
 * Declares P/Invoke bindings to the native cEIP SDK library. Every method is an extern entry point
 * resolved by name from one DLL. The constants, property-id enums, status bit numbers and
 * sequential structs exist to serve those signatures. Nothing here holds state or logic: each call
 * returns the SDK's int result code, and outputs come back through ref or out parameters or
 * caller-allocated arrays. The structs mirror the native node-information layout, so their field
 * order and fixed array sizes must match the library exactly. Property ids are spread over several
 * types that share one numbering and reach the same int parameter.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

// cEIP (EtherNet/IP 노드형 모션/IO) SDK "ceSDKDLL.dll" 선언.
// 호출부(src/)에서 실제로 쓰는 함수/형식만 선언한다. 축 ID(axis)는 전역 축 번호, ch는 전역 채널 번호, nodeID는 노드 ID.
namespace ElvaVia.cEIP
{
    /// <summary>MIO property ids passed as int to cemCfgMioProperty_Get/_Set.</summary>
    public static class ConstantNativeMethods
    {
        /// <summary>
        /// Plain int constants, so they go straight into the int propId overloads of
        /// cemCfgMioProperty_Get/_Set without a cast; they occupy ids 8 to 11 of the shared
        /// numbering.
        /// </summary>
        public const int cemEZ_LOGIC = 8;
        public const int cemINP_EN = 9;
        public const int cemINP_LOGIC = 10;
        public const int cemLTC_LOGIC = 11;
    }

    /// <summary>
    /// A non-static holder with only a nested enum. Its values must be cast to int to reach
    /// cemCfgMioProperty_Get/_Set, because the enum overloads of those functions take
    /// SafeNativeMethods.cemMioPropertyId, not this type.
    /// </summary>
    public class EC
    {
        /// <summary>MIO property ids (same numbering as ConstantNativeMethods / SafeNativeMethods.EcdaPropId).</summary>
        public enum cemMioPropertyID
        {
            cmCMP_LOGIC = 2,
            cmDR_LOGIC = 3,
            /// <summary>
            /// Id 4 is also named cem_MP_EL_LOGIC_LEVEL in SafeNativeMethods.EcdaPropId, so both
            /// names select the same property.
            /// </summary>
            cmEL_LOGIC = 4,
        }
    }

    /// <summary>
    /// On .NET Framework this attribute drops the per-call stack walk for unmanaged-code permission
    /// on every extern below; on .NET Core and later it has no effect.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    public class SafeNativeMethods
    {
        /// <summary>
        /// Every DllImport below names this one library, so all entry points are looked up in it by
        /// method name with the default Winapi calling convention.
        /// </summary>
        private const string DLL = "ceSDKDLL.dll";

        #region 정의 상수 - node information sizes
        /// <summary>
        /// These values double as the SizeConst of the fixed arrays in TNodeInfo, TNodeInformation
        /// and TCNetMasterInfo. Changing one changes the marshaled struct size, which must still
        /// match the native layout.
        /// </summary>
        public const int MAX_NODE = 16;
        public const int MAX_MODULE = 16;
        public const int MAX_CNET_MASTER = 4;
        public const int MAX_CNET_MODULE = 32;
        #endregion

        #region enum - MIO property / MIO state
        /// <summary>MIO property ids (cemCfgMioProperty_Get/_Set). Numbering shared by every property-id type of this
        /// namespace; the literal ids used in src/ are: 0 ALM logic, 1 ALM mode, 12 LTC2 source, 13 ORG logic, 14 SD enable,
        /// 15 SD logic, 16 SD latch, 17 SD mode, 18 STA mode, 19 STA trigger.</summary>
        public enum EcdaPropId
        {
            /// <summary>
            /// The enum overloads of cemCfgMioProperty_* take cemMioPropertyId, so this type
            /// reaches the native call only after a cast to int for the int propId parameter.
            /// </summary>
            cem_MP_ALM_LOGIC_LEVEL = 0,
            cem_MP_EL_LOGIC_LEVEL = 4,
            cem_MP_EL_MODE_LEVEL = 5,
            cem_MP_ERC_LOGIC_LEVEL = 6,
            cem_MP_ERC_OUT = 7,
        }

        public enum cemMioPropertyId
        {
            /// <summary>
            /// This is the only enum accepted directly by the typed cemCfgMioProperty_Get/_Set
            /// overloads. An enum marshals as its underlying int, so it reaches the same export as
            /// the int overloads.
            /// </summary>
            cemMPID_SVON_LOGIC = 20,
        }

        /// <summary>Bit numbers of the word returned by cemStReadMioStatuses.</summary>
        public enum MioState
        {
            /// <summary>
            /// Values are bit positions, not masks: test a flag with (mioStates &gt;&gt; (int)flag)
            /// &amp; 1. For example, a word of 0x81 has bits 0 and 7 set, so ALM and INP read as on
            /// and every other listed flag reads as off.
            /// </summary>
            cemIOST_ALM = 0,
            cemIOST_PEL = 1,
            cemIOST_NEL = 2,
            cemIOST_ORG = 3,
            cemIOST_EZ = 4,
            cemIOST_LTC = 5,
            cemIOST_SD = 6,
            cemIOST_INP = 7,
            cemIOST_ERC = 8,
            /// <summary>
            /// Members are not listed in bit order, and SVON sits at bit 16, above RDY and STA, so
            /// its mask is 0x10000 rather than a value below 0x1000.
            /// </summary>
            cemIOST_SVON = 16,
            cemIOST_RDY = 10,
            cemIOST_STA = 11,
        }
        #endregion

        #region struct - node information (cemAdvGetAllNodeInformation)
        /// <summary>One I/O module of a node (DIO, AI, AO, CNT) or one slave module behind a CNet master.</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TModuleInfo
        {
            /// <summary>
            /// Three 4-byte ints with no padding, so each element takes 12 bytes inline in the
            /// arrays that hold it.
            /// </summary>
            public int nModuleNumber;
            public int nChannelCount;
            public int nModuleType;     // Item.functionType (DI, DO, MC, AI, AO, DIO, CNT, SC); CNet: CNetSlaveType key
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct TMotModuleInfo
        {
            /// <summary>
            /// Same 12-byte size as TModuleInfo, but the channel count comes first. The two structs
            /// are not interchangeable, because field order decides which slot the native side
            /// writes each value into.
            /// </summary>
            public int nMotChannelCount;
            public int nModuleNumber;
            public int nModuleType;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct TCNetMasterInfo
        {
            public int nModuleNumber;
            public int nTotalCNetModule;
            /// <summary>
            /// ByValArray embeds exactly MAX_CNET_MODULE elements inline, making this struct 8 + 32
            /// × 12 = 392 bytes. A managed array of any other length fails marshaling with an
            /// ArgumentException.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_CNET_MODULE)]
            public TModuleInfo[] CNetModule;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct TNodeInfo
        {
            /// <summary>
            /// Seven leading ints take 28 bytes. Five module arrays of 16 × 12 = 192 bytes and four
            /// CNet masters of 392 bytes follow, giving 2556 bytes per node. The Total* counts are
            /// separate fields, and each array always has its full SizeConst slots whatever the
            /// counts say.
            /// </summary>
            public int ID;
            public int TotalDIOModule;
            public int TotalMotModule;
            public int TotalAIModule;
            public int TotalAOModule;
            public int TotalCNTModule;
            public int TotalCNETMasterModule;
            /// <summary>
            /// Any array assigned to these fields must have exactly its SizeConst length, and so
            /// must the nested CNetModule array inside each CNETMasterModule element.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_MODULE)]
            public TModuleInfo[] DIOModule;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_MODULE)]
            public TMotModuleInfo[] MotModule;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_MODULE)]
            public TModuleInfo[] AIModule;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_MODULE)]
            public TModuleInfo[] AOModule;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_MODULE)]
            public TModuleInfo[] CNTModule;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_CNET_MASTER)]
            public TCNetMasterInfo[] CNETMasterModule;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct TNodeInformation
        {
            /// <summary>
            /// Sixteen nodes of 2556 bytes make the whole block 40,896 bytes. It is copied to
            /// native memory and back on each cemAdvGetAllNodeInformation call, because it is
            /// passed by ref.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_NODE)]
            public TNodeInfo[] Node;
        }
        #endregion

        #region General - 노드 검색/로드
        [DllImport(DLL)] public static extern int ceGnLoad();
        [DllImport(DLL)] public static extern int ceGnIsSearchedDevice(ref int isSearched);
        /// <summary>
        /// realNode and isBlocking are 16-bit ushorts here, unlike the int flags elsewhere. The
        /// declared width must match the export, and resultNode is ref, so the caller must
        /// initialize it.
        /// </summary>
        [DllImport(DLL)] public static extern int ceGnSearchDevice(ushort realNode, uint timeOut, ushort isBlocking, ref int resultNode);
        [DllImport(DLL)] public static extern int ceGnReSearchDevice(ushort realNode, uint timeOut, ushort isBlocking, ref int resultNode);
        /// <summary>
        /// nodeID is ushort here while most node functions take int. An int node id therefore needs
        /// an explicit cast for this call, because C# converts int to ushort only explicitly.
        /// </summary>
        [DllImport(DLL)] public static extern int ceGnModuleCount_Dio(ushort nodeID, ref int moduleCount);
        [DllImport(DLL)] public static extern int ceGnEmergency_Get(int nodeID, ref int state);
        [DllImport(DLL)] public static extern int ceGnEmergency_Set(int nodeID, int state);
        [DllImport(DLL)] public static extern int ceGnResetNode(int nodeID, int resetMode);
        /// <summary>
        /// Fills the caller's TNodeInformation in place. The struct is marshaled in both
        /// directions, so every nested array must already have its declared length before the call.
        /// </summary>
        [DllImport(DLL)] public static extern int cemAdvGetAllNodeInformation(ref TNodeInformation nodeInfo);
        /// <summary>
        /// The arrays travel as pointers with no length. inParams is copied to native only, while
        /// outParams is In/Out, so values the library writes are copied back. outParamCount is the
        /// only size passed, so outParams must hold at least that many elements.
        /// </summary>
        [DllImport(DLL)] public static extern int cemAdvManualPacket(int nodeID, int key, [In] double[] inParams, int inLogicalAxis, [In, Out] double[] outParams, int outParamCount, int reserved1, int reserved2);
        #endregion

        #region Analog In / Out
        /// <summary>
        /// ch is one global channel number per call. Results return through ref locals, which C#
        /// requires to be assigned before they are passed.
        /// </summary>
        [DllImport(DLL)] public static extern int ceaiVolt_Get(int ch, ref double volt);
        [DllImport(DLL)] public static extern int ceaiCurrent_Get(int ch, ref double current);
        [DllImport(DLL)] public static extern int ceaiDigit_Get(int ch, ref int digit);
        [DllImport(DLL)] public static extern int ceaiVoltRangeMode_Get(int ch, ref int rangeMode);
        /// <summary>
        /// Range mode is a plain int code shared by the getter and setter, so a value read back can
        /// be written again unchanged.
        /// </summary>
        [DllImport(DLL)] public static extern int ceaiVoltRangeMode_Set(int ch, int rangeMode);
        /// <summary>
        /// Outputs take their value by value and report only the int result; no readback function
        /// for analog outputs is declared among these.
        /// </summary>
        [DllImport(DLL)] public static extern int ceaoVolt_Out(int ch, double volt);
        [DllImport(DLL)] public static extern int ceaoCurrent_Out(int ch, double current);
        [DllImport(DLL)] public static extern int ceaoDigit_Out(int ch, int digit);
        #endregion

        #region Counter
        /// <summary>
        /// count and edge are declared uint, so they marshal as unsigned 32-bit. Storing a count
        /// above int.MaxValue in an int needs an unchecked cast.
        /// </summary>
        [DllImport(DLL)] public static extern int cec_Get(int ch, ref uint count);
        [DllImport(DLL)] public static extern int cecClearOne(int ch);
        [DllImport(DLL)] public static extern int cecEdgeOne_Get(int ch, ref uint edge);
        [DllImport(DLL)] public static extern int cecEdgeOne_Set(int ch, uint edge);
        /// <summary>
        /// The filter frequency is a signed int while edge is uint. Each declared type must keep
        /// the width and signedness of the export.
        /// </summary>
        [DllImport(DLL)] public static extern int cecFilterFreq_Get(int ch, ref int filterFreq);
        [DllImport(DLL)] public static extern int cecFilterFreq_Set(int ch, int filterFreq);
        [DllImport(DLL)] public static extern int cecOverflowFlagGetOne(int ch, ref uint flag);
        [DllImport(DLL)] public static extern int cecOverflowFlagClearOne(int ch);
        #endregion

        #region CNet (CNet master module) DIO / local AIO
        /// <summary>
        /// Single-channel reads use an int. The Multi forms pack the states into one uint, so a
        /// single call can carry at most 32 channel bits.
        /// </summary>
        [DllImport(DLL)] public static extern int cecnetDIOne_Get(int ch, ref int state);
        [DllImport(DLL)] public static extern int cecnetDIMulti_Get(int chOffset, int chCount, ref uint states);
        [DllImport(DLL)] public static extern int cecnetDOOne_Get(int ch, ref int state);
        [DllImport(DLL)] public static extern int cecnetDOMulti_Get(int chOffset, int chCount, ref uint states);
        /// <summary>
        /// No single-channel put is declared for CNet outputs, so writes go through this
        /// multi-channel word only.
        /// </summary>
        [DllImport(DLL)] public static extern int cecnetMulti_Put(int chOffset, int chCount, uint states);
        [DllImport(DLL)] public static extern int cecnetLogicOne_Get(int ch, ref int logic);
        [DllImport(DLL)] public static extern int cecnetLogicOne_Set(int ch, int logic);
        /// <summary>
        /// The channel-count queries take a ushort node id, while the value functions below take an
        /// int node id for the same node.
        /// </summary>
        [DllImport(DLL)] public static extern int cecnetLocalAiNumChannels_Get(ushort nodeID, ref int numChannels);
        [DllImport(DLL)] public static extern int cecnetLocalAoNumChannels_Get(ushort nodeID, ref int numChannels);
        /// <summary>
        /// Local analog calls address a channel by node plus channel, unlike the ceai/ceao
        /// functions, which take a single global channel.
        /// </summary>
        [DllImport(DLL)] public static extern int cecnetLocalAiVolt_Get(int nodeID, int ch, ref double volt);
        [DllImport(DLL)] public static extern int cecnetLocalAiCurrent_Get(int nodeID, int ch, ref double current);
        [DllImport(DLL)] public static extern int cecnetLocalAiDigit_Get(int nodeID, int ch, ref int digit);
        [DllImport(DLL)] public static extern int cecnetLocalAiVoltRangeMode_Get(int nodeID, int ch, ref int rangeMode);
        [DllImport(DLL)] public static extern int cecnetLocalAiVoltRangeMode_Set(int nodeID, int ch, int rangeMode);
        [DllImport(DLL)] public static extern int cecnetLocalAoVolt_Set(int nodeID, int ch, double volt);
        [DllImport(DLL)] public static extern int cecnetLocalAoCurrent_Set(int nodeID, int ch, double current);
        [DllImport(DLL)] public static extern int cecnetLocalAoDigit_Set(int nodeID, int ch, int digit);
        #endregion

        #region Digital I/O (DIO module)
        /// <summary>
        /// Single-channel state and logic use ref int, while cedioMulti_Get and cedioMulti_Put pack
        /// up to 32 states into a uint word.
        /// </summary>
        [DllImport(DLL)] public static extern int cedioOne_Get(int ch, ref int state);
        [DllImport(DLL)] public static extern int cedioOne_Put(int ch, int state);
        [DllImport(DLL)] public static extern int cedioMulti_Get(int chOffset, int chCount, ref uint states);
        [DllImport(DLL)] public static extern int cedioMulti_Put(int chOffset, int chCount, uint states);
        [DllImport(DLL)] public static extern int cedioLogicOne_Get(int ch, ref int logic);
        [DllImport(DLL)] public static extern int cedioLogicOne_Set(int ch, int logic);
        /// <summary>dioMode: 0 = input, 1 = output.</summary>
        [DllImport(DLL)] public static extern int cedioMode_Get(int ch, ref int dioMode);
        /// <summary>
        /// Takes the same 0/1 codes that the getter documents.
        /// </summary>
        [DllImport(DLL)] public static extern int cedioMode_Set(int ch, int dioMode);
        #endregion

        #region Digital I/O on motion modules
        /// <summary>
        /// Motion-module I/O follows the same convention as the DIO functions: int for one channel
        /// and a packed uint word for several.
        /// </summary>
        [DllImport(DLL)] public static extern int cemDiOne_Get(int ch, ref int state);
        [DllImport(DLL)] public static extern int cemDiMulti_Get(int chOffset, int chCount, ref uint states);
        [DllImport(DLL)] public static extern int cemDoOne_Get(int ch, ref int state);
        [DllImport(DLL)] public static extern int cemDoOne_Put(int ch, int state);
        [DllImport(DLL)] public static extern int cemDoMulti_Get(int chOffset, int chCount, ref uint states);
        [DllImport(DLL)] public static extern int cemDoMulti_Put(int chOffset, int chCount, uint states);
        #endregion

        #region Motion - configuration
        [DllImport(DLL)] public static extern int cemCfgActSpdCheck_Get(int axis, ref int isEnable, ref int interval);
        [DllImport(DLL)] public static extern int cemCfgActSpdCheck_Set(int axis, int isEnable, int interval);
        /// <summary>
        /// Some getters in this section use out, so the caller need not initialize the variable,
        /// while others use ref. Both marshal as a pointer, so only the C# call site differs.
        /// </summary>
        [DllImport(DLL)] public static extern int cemCfgCtrlMode_Get(int axis, out int ctrlMode);
        [DllImport(DLL)] public static extern int cemCfgCtrlMode_Set(int axis, int ctrlMode);
        [DllImport(DLL)] public static extern int cemCfgFilter_Get(int axis, out int isEnable);
        [DllImport(DLL)] public static extern int cemCfgFilter_Set(int axis, int isEnable);
        /// <summary>target: 0 = encoder input, 1 = PA/PB input.</summary>
        [DllImport(DLL)] public static extern int cemCfgFilterAB_Get(int axis, int target, out int isEnable);
        [DllImport(DLL)] public static extern int cemCfgFilterAB_Set(int axis, int target, int isEnable);
        [DllImport(DLL)] public static extern int cemCfgInMode_Get(int axis, out int inputMode, out int isReverse);
        [DllImport(DLL)] public static extern int cemCfgInMode_Set(int axis, int inputMode, int isReverse);
        [DllImport(DLL)] public static extern int cemCfgInOutRatio_Get(int axis, out double ratio);
        [DllImport(DLL)] public static extern int cemCfgInOutRatio_Set(int axis, double ratio);
        /// <summary>
        /// There are two overloads for each direction. The int form takes ids from
        /// ConstantNativeMethods, EC or EcdaPropId after a cast, and the enum form takes
        /// cemMioPropertyId. Both bind to one export, since the enum marshals as an int; the
        /// getters also differ in ref versus out.
        /// </summary>
        [DllImport(DLL)] public static extern int cemCfgMioProperty_Get(int axis, int propId, ref int propVal);
        [DllImport(DLL)] public static extern int cemCfgMioProperty_Get(int axis, cemMioPropertyId propId, out int propVal);
        [DllImport(DLL)] public static extern int cemCfgMioProperty_Set(int axis, int propId, int propVal);
        [DllImport(DLL)] public static extern int cemCfgMioProperty_Set(int axis, cemMioPropertyId propId, int propVal);
        [DllImport(DLL)] public static extern int cemCfgOutMode_Get(int axis, ref int outMode);
        [DllImport(DLL)] public static extern int cemCfgOutMode_Set(int axis, int outMode);
        /// <summary>
        /// The enable flag and the maximum come back together, in the same order that _Set takes
        /// them.
        /// </summary>
        [DllImport(DLL)] public static extern int cemCfgRingCntr_Get(int axis, int target, ref int isEnable, ref double maxValue);
        [DllImport(DLL)] public static extern int cemCfgRingCntr_Set(int axis, int target, int isEnable, double maxValue);
        /// <summary>
        /// The negative limit comes before the positive one in both the getter and the setter, and
        /// both are doubles, so swapped arguments would compile without complaint.
        /// </summary>
        [DllImport(DLL)] public static extern int cemCfgSoftLimit_Get(int axis, ref int isEnable, ref double limitN, ref double limitP);
        [DllImport(DLL)] public static extern int cemCfgSoftLimit_Set(int axis, int isEnable, double limitN, double limitP);
        /// <summary>
        /// speedMode, workSpeed, accel and decel appear in this order here, in
        /// cemHomeSpeedPattern_* (which adds revSpeed) and in cemIxSpeedPattern_*. The three
        /// doubles share one type, so position is the only thing telling them apart.
        /// </summary>
        [DllImport(DLL)] public static extern int cemCfgSpeedPattern_Get(int axis, ref int speedMode, ref double workSpeed, ref double accel, ref double decel);
        [DllImport(DLL)] public static extern int cemCfgSpeedPattern_Set(int axis, int speedMode, double workSpeed, double accel, double decel);
        /// <summary>
        /// The getter returns both minSpeed and maxSpeed, but the setter takes only maxSpeed.
        /// </summary>
        [DllImport(DLL)] public static extern int cemCfgSpeedRange_Get(int axis, ref double minSpeed, ref double maxSpeed);
        [DllImport(DLL)] public static extern int cemCfgSpeedRange_Set(int axis, double maxSpeed);
        [DllImport(DLL)] public static extern int cemCfgUnitDist_Get(int axis, ref double unitDist);
        [DllImport(DLL)] public static extern int cemCfgUnitDist_Set(int axis, double unitDist);
        [DllImport(DLL)] public static extern int cemCfgUnitSpeed_Get(int axis, ref double unitSpeed);
        [DllImport(DLL)] public static extern int cemCfgUnitSpeed_Set(int axis, double unitSpeed);
        #endregion

        #region Motion - general / servo
        /// <summary>
        /// isReset and isOn are plain int flags, and the signatures accept any int value.
        /// </summary>
        [DllImport(DLL)] public static extern int cemGnAlarmReset(int axis, int isReset);
        [DllImport(DLL)] public static extern int cemGnServoOn_Set(int axis, int isOn);
        [DllImport(DLL)] public static extern int cemOverrideSpeedSet(int axis);
        #endregion

        #region Motion - home return
        /// <summary>
        /// The getter returns five outputs in the order mode, direction, EZ count, escape distance,
        /// offset. _Set takes them in the same order, so a read-modify-write can pass them across
        /// positionally.
        /// </summary>
        [DllImport(DLL)] public static extern int cemHomeConfig_Get(int axis, ref int homeMode, ref int direction, ref int ezCount, ref double escapeDistance, ref double offset);
        [DllImport(DLL)] public static extern int cemHomeConfig_Set(int axis, int homeMode, int direction, int ezCount, double escapeDistance, double offset);
        [DllImport(DLL)] public static extern int cemHomePosClrMode_Get(int axis, ref int posClrMode);
        [DllImport(DLL)] public static extern int cemHomePosClrMode_Set(int axis, int posClrMode);
        [DllImport(DLL)] public static extern int cemHomeSpeedPattern_Get(int axis, ref int speedMode, ref double workSpeed, ref double accel, ref double decel, ref double revSpeed);
        [DllImport(DLL)] public static extern int cemHomeSpeedPattern_Set(int axis, int speedMode, double workSpeed, double accel, double decel, double revSpeed);
        [DllImport(DLL)] public static extern int cemHomeSuccess_Get(int axis, ref int isSuccess);
        [DllImport(DLL)] public static extern int cemHomeSuccess_Set(int axis, int isSuccess);
        [DllImport(DLL)] public static extern int cemHomeIsBusy(int axis, ref int isBusy);
        /// <summary>
        /// Like the Sx, Mx and Ix commands, homing comes in two forms: one with an isBlocking
        /// argument and a Start form without it.
        /// </summary>
        [DllImport(DLL)] public static extern int cemHomeMove(int axis, int isBlocking);
        [DllImport(DLL)] public static extern int cemHomeMoveStart(int axis);
        #endregion

        #region Motion - status
        /// <summary>target: 0 = command, 1 = feedback.</summary>
        [DllImport(DLL)] public static extern int cemStCount_Get(int axis, int target, ref int count);
        [DllImport(DLL)] public static extern int cemStCount_Set(int axis, int target, int count);
        /// <summary>
        /// Position and speed are read as doubles per target, while cemStCount_Get returns an int
        /// count for the same target codes.
        /// </summary>
        [DllImport(DLL)] public static extern int cemStPosition_Get(int axis, int target, ref double position);
        [DllImport(DLL)] public static extern int cemStPosition_Set(int axis, int target, double position);
        [DllImport(DLL)] public static extern int cemStSpeed_Get(int axis, int target, ref double speed);
        /// <summary>Bits as in <see cref="MioState"/>.</summary>
        [DllImport(DLL)] public static extern int cemStReadMioStatuses(int axis, ref int mioStates);
        /// <summary>
        /// motionState is a raw int, and no enum for its values is declared here.
        /// </summary>
        [DllImport(DLL)] public static extern int cemStReadMotionState(int axis, ref int motionState);
        #endregion

        #region Motion - single axis (Sx)
        /// <summary>
        /// Move takes a distance and MoveTo takes a position. Each has a form with a blocking flag
        /// and a Start form without one.
        /// </summary>
        [DllImport(DLL)] public static extern int cemSxMove(int axis, double distance, int isBlocking);
        [DllImport(DLL)] public static extern int cemSxMoveStart(int axis, double distance);
        [DllImport(DLL)] public static extern int cemSxMoveTo(int axis, double position, int isBlocking);
        [DllImport(DLL)] public static extern int cemSxMoveToStart(int axis, double position);
        [DllImport(DLL)] public static extern int cemSxVMoveStart(int axis, int direction);
        /// <summary>
        /// cemSxStop carries two flags, wait-complete and blocking, while cemSxStopEmg takes only
        /// the axis.
        /// </summary>
        [DllImport(DLL)] public static extern int cemSxStop(int axis, int isWaitComplete, int isBlocking);
        [DllImport(DLL)] public static extern int cemSxStopEmg(int axis);
        [DllImport(DLL)] public static extern int cemSxIsDone(int axis, ref int isDone);
        [DllImport(DLL)] public static extern int cemSxOptIniSpeed_Get(int axis, ref double iniSpeed);
        [DllImport(DLL)] public static extern int cemSxOptIniSpeed_Set(int axis, double iniSpeed);
        /// <summary>
        /// The three ratios follow speedMode in the order velocity, acceleration, deceleration.
        /// </summary>
        [DllImport(DLL)] public static extern int cemSxSpeedRatio_Set(int axis, int speedMode, double velRatio, double accRatio, double decRatio);
        #endregion

        #region Motion - multi axis (Mx)
        /// <summary>
        /// The arrays pass as pointers to their first elements with no length, so numAxes is the
        /// only count the library receives. Entries are matched by index: numAxes 2, axisList {0,
        /// 3} and distList {10.0, -5.0} pair axis 0 with 10.0 and axis 3 with -5.0.
        /// </summary>
        [DllImport(DLL)] public static extern int cemMxMove(int numAxes, int[] axisList, double[] distList, int isBlocking);
        [DllImport(DLL)] public static extern int cemMxMoveStart(int numAxes, int[] axisList, double[] distList);
        [DllImport(DLL)] public static extern int cemMxMoveTo(int numAxes, int[] axisList, double[] posList, int isBlocking);
        [DllImport(DLL)] public static extern int cemMxMoveToStart(int numAxes, int[] axisList, double[] posList);
        /// <summary>
        /// dirList is int[], while the other multi-axis commands carry double[] values.
        /// </summary>
        [DllImport(DLL)] public static extern int cemMxVMoveStart(int numAxes, int[] axisList, int[] dirList);
        [DllImport(DLL)] public static extern int cemMxStop(int numAxes, int[] axisList, int isWaitComplete, int isBlocking);
        [DllImport(DLL)] public static extern int cemMxStopEmg(int numAxes, int[] axisList);
        /// <summary>
        /// A single isDone int comes back for the whole axis list.
        /// </summary>
        [DllImport(DLL)] public static extern int cemMxIsDone(int numAxes, int[] axisList, ref int isDone);
        #endregion

        #region Motion - interpolation (Ix)
        /// <summary>
        /// mapIndex links the interpolation calls: cemIxMapAxes maps axes under an index, the later
        /// Ix functions take that index, and cemIxUnMap takes it to end the mapping.
        /// </summary>
        [DllImport(DLL)] public static extern int cemIxMapAxes(int mapIndex, int nodeID, int mapMask, int reserved);
        [DllImport(DLL)] public static extern int cemIxUnMap(int mapIndex);
        /// <summary>
        /// No length travels with distList or posList, so the size of these arrays is not checked
        /// on the managed side.
        /// </summary>
        [DllImport(DLL)] public static extern int cemIxLine(int mapIndex, double[] distList, int isBlocking);
        [DllImport(DLL)] public static extern int cemIxLineStart(int mapIndex, double[] distList);
        [DllImport(DLL)] public static extern int cemIxLineTo(int mapIndex, double[] posList, int isBlocking);
        [DllImport(DLL)] public static extern int cemIxLineToStart(int mapIndex, double[] posList);
        // 중심 + 회전각 (endAngle: degree, -360 ~ 360)
        [DllImport(DLL)] public static extern int cemIxArcA(int mapIndex, double xCentOffset, double yCentOffset, double endAngle, int isBlocking);
        [DllImport(DLL)] public static extern int cemIxArcAStart(int mapIndex, double xCentOffset, double yCentOffset, double endAngle);
        [DllImport(DLL)] public static extern int cemIxArcATo(int mapIndex, double xCent, double yCent, double endAngle, int isBlocking);
        [DllImport(DLL)] public static extern int cemIxArcAToStart(int mapIndex, double xCent, double yCent, double endAngle);
        // 중심 + 종점 (direction: 1 = 정방향, -1 = 역방향)
        [DllImport(DLL)] public static extern int cemIxArcP(int mapIndex, double xCentOffset, double yCentOffset, double xEndPointDist, double yEndPointDist, int direction, int isBlocking);
        [DllImport(DLL)] public static extern int cemIxArcPStart(int mapIndex, double xCentOffset, double yCentOffset, double xEndPointDist, double yEndPointDist, int direction);
        [DllImport(DLL)] public static extern int cemIxArcPTo(int mapIndex, double xCent, double yCent, double xEndPos, double yEndPos, int direction, int isBlocking);
        [DllImport(DLL)] public static extern int cemIxArcPToStart(int mapIndex, double xCent, double yCent, double xEndPos, double yEndPos, int direction);
        // 3점 원호 (현재 위치, P2, P3; 원호는 P3에서 끝남. endAngle은 쓰지 않음)
        [DllImport(DLL)] public static extern int cemIxArc3P(int mapIndex, double p2x, double p2y, double p3x, double p3y, double endAngle, int isBlocking);
        [DllImport(DLL)] public static extern int cemIxArc3PStart(int mapIndex, double p2x, double p2y, double p3x, double p3y, double endAngle);
        [DllImport(DLL)] public static extern int cemIxArc3PTo(int mapIndex, double p2x, double p2y, double p3x, double p3y, double endAngle, int isBlocking);
        [DllImport(DLL)] public static extern int cemIxArc3PToStart(int mapIndex, double p2x, double p2y, double p3x, double p3y, double endAngle);
        [DllImport(DLL)] public static extern int cemIxIsDone(int mapIndex, ref int isDone);
        [DllImport(DLL)] public static extern int cemIxStop(int mapIndex);
        [DllImport(DLL)] public static extern int cemIxStopEmg(int mapIndex);
        /// <summary>
        /// Set and Get list the same fields in the same order, with isVectorSpeed first.
        /// </summary>
        [DllImport(DLL)] public static extern int cemIxSpeedPattern_Set(int mapIndex, int isVectorSpeed, int speedMode, double workSpeed, double accel, double decel);
        [DllImport(DLL)] public static extern int cemIxSpeedPattern_Get(int mapIndex, ref int isVectorSpeed, ref int speedMode, ref double workSpeed, ref double accel, ref double decel);
        #endregion

        #region Motion - list motion (Lm)
        /// <summary>
        /// lmIndex appears in all three list functions, while listIndex and axisMask are passed
        /// only when a list begins.
        /// </summary>
        [DllImport(DLL)] public static extern int cemLmBeginList(int lmIndex, int listIndex, int axisMask);
        [DllImport(DLL)] public static extern int cemLmEndList(int lmIndex);
        [DllImport(DLL)] public static extern int cemLmStart(int lmIndex);
        #endregion

        #region Motion - master/slave
        /// <summary>
        /// isInverse is an int flag. cemMsMasterAxis_Get later reports the master of a given axis
        /// through a ref int.
        /// </summary>
        [DllImport(DLL)] public static extern int cemMsRegisterSlave(int axis, double maxSpeed, int isInverse);
        [DllImport(DLL)] public static extern int cemMsUnregisterSlave(int axis);
        [DllImport(DLL)] public static extern int cemMsCheckSlaveState(int axis, ref int slaveState);
        [DllImport(DLL)] public static extern int cemMsMasterAxis_Get(int axis, ref int masterAxis);
        #endregion
    }
}
