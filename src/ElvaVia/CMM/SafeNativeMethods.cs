/*
 * Declares the P/Invoke surface of cmmsdk.dll for the PCI_Pulse boards, together with the structs,
 * enums and constants its callers pass through it. Every function returns an int status and hands
 * values back through ref or out parameters that the caller supplies. CmmError names only the zero
 * status. The enumeration structs embed fixed arrays of MAX_DEVICES entries so the native side can
 * fill a whole board list in one call. MIO property IDs are spread over cmMioPropertyId,
 * EmmEioProp, ConstantNativeMethods, EC.cmmMioPropertyID and cmMIO, and all of them end up in the
 * same int propId of cmmCfgSetMioProperty and cmmCfgGetMioProperty.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

// PCI_Pulse (WELREDEX-LX5xx / GX5xx / SRC508) 보드의 SDK "cmmsdk.dll" 선언.
// 호출부(src/ 의 ZalmeRex.*, Info_Axis.*, DevLoad_Pulse.cs, Info_Dev.cs ...)에서 쓰는 함수와 형식만 둡니다.
// Declarations for the PCI_Pulse board SDK, written from the library's call sites only.
namespace ElvaVia.CMM
{
    /// <summary>
    /// SuppressUnmanagedCodeSecurity skips the per-call unmanaged-code permission stack walk on
    /// runtimes that enforce code access security, and changes nothing in what the native calls do.
    /// No DllImport in this class sets CallingConvention, so all of them use the platform default,
    /// which is stdcall on 32-bit Windows. The SSCNET3 declarations name Cdecl instead.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    public class SafeNativeMethods
    {
        #region 정의 상수
        /// <summary>TMotDevEnum / TDioDevEnum 이 담을 수 있는 최대 보드 수</summary>
        public const int MAX_DEVICES = 8;
        #endregion

        #region struct - Device enumeration
        /// <summary>모션 보드 한 장의 정보 (deviceID: 모델 ID, 예 0xA5045032)</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TMotDevInfo
        {
            /// <summary>
            /// The type is int, so model IDs with the top bit set, such as 0xA5045032, read back as
            /// negative numbers. C# types that literal as uint, so comparing it directly with
            /// deviceID promotes both sides to long and never matches. Compare with
            /// unchecked((int)0xA5045032), or cast the field to uint.
            /// </summary>
            public int deviceID;
            public int numAxes;
            /// <summary>
            /// Three 4-byte ints with no padding make each entry 12 bytes. The native array stride
            /// depends on this, so adding, removing or reordering fields shifts every entry after
            /// the first.
            /// </summary>
            public int iniAxis;
        }

        /// <summary>cmmAdvEnumMotDevices 결과</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TMotDevEnum
        {
            /// <summary>
            /// Dev always holds MAX_DEVICES slots whatever this count says. A loop that reads only
            /// the first numDevs entries, and never more than 8, stays inside the array.
            /// </summary>
            public int numDevs;
            /// <summary>
            /// ByValArray with SizeConst places 8 TMotDevInfo inline after numDevs, so the struct
            /// is 4 + 8 × 12 = 100 bytes. Create Dev with exactly MAX_DEVICES elements so its
            /// length matches SizeConst when the struct is passed by ref.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_DEVICES)]
            public TMotDevInfo[] Dev;
        }

        /// <summary>DIO 보드(또는 모션 보드의 DIO 부분) 한 장의 정보</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TDioDevInfo
        {
            public int deviceID;
            /// <summary>
            /// UnmanagedType.Bool marshals the field as a 4-byte Win32 BOOL, where any nonzero
            /// value is true. As a result every field here is 4 bytes and an entry is 24 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.Bool)]
            public bool bMotionDevice;
            /// <summary>
            /// Fields are matched to the native layout by position, so the DI and DO pairs must
            /// stay in this order.
            /// </summary>
            public int diNum;
            public int diIniChan;
            public int doNum;
            public int doIniChan;
        }

        /// <summary>cmmAdvEnumDioDevices 결과</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TDioDevEnum
        {
            /// <summary>
            /// This has the same shape as TMotDevEnum but with 24-byte entries, giving 4 + 8 × 24 =
            /// 196 bytes in all.
            /// </summary>
            public int numDevs;
            /// <summary>
            /// Like TMotDevEnum.Dev, allocate exactly MAX_DEVICES entries before passing the struct
            /// by ref.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_DEVICES)]
            public TDioDevInfo[] Dev;
        }
        #endregion

        #region enum - MIO property / state
        // MIO property ID 는 cmmCfgSet/GetMioProperty 의 propId 하나의 번호 공간입니다.
        // 호출부가 숫자로 고정한 값: 0 ALM logic, 1 ALM mode, 12 LTC2 source, 13 ORG logic, 14 SD enable,
        // 15 SD logic, 16 SD latch, 17 SD mode, 18 STA mode, 19 STA trigger.
        // 나머지(아래 열거형, ConstantNativeMethods, EC, cmMIO)는 서로 겹치지 않게 정한 값입니다.
        public enum cmMioPropertyId
        {
            /// <summary>
            /// This is the only ID with its own overloads of cmmCfgSetMioProperty and
            /// cmmCfgGetMioProperty, so it goes through without a cast. The value 25 collides with
            /// no other ID declared in this file.
            /// </summary>
            cmmMPID_SVON_LOGIC = 25
        }

        /// <summary>
        /// No overload takes this enum, so its members are cast to int for the propId parameter.
        /// </summary>
        public enum EmmEioProp
        {
            cmm_MP_EL_LOGIC = 5,
            cmm_MP_EL_MODE = 6,
            cmm_MP_ERC_LOGIC = 7,
            cmm_MP_ERC_OUT = 8
        }

        /// <summary>cmmStReadMioStatuses 가 돌려주는 비트의 위치 (bit index)</summary>
        public enum _TCmMioState
        {
            /// <summary>
            /// The values are bit indexes, not masks. Test a state with (mioStates &gt;&gt;
            /// (int)cmMST_INPOS) &amp; 1, or build a mask as 1 &lt;&lt; index. For example, 0x2002
            /// has bits 1 and 13 set, which are INPOS and SERVO_ON.
            /// </summary>
            cmMST_ALARM = 0,
            cmMST_INPOS = 1,
            cmMST_SLOWDOWN = 2,
            cmMST_ORIGIN = 3,
            cmMST_INDEX = 4,
            cmMST_LIMIT_N = 5,
            cmMST_LIMIT_P = 6,
            cmMST_DRIVE_N = 7,
            cmMST_DRIVE_P = 8,
            cmMST_START = 9,
            cmMST_STOP = 10,
            cmMST_ERC = 11,
            cmMST_LATCH = 12,
            cmMST_SERVO_ON = 13,
            cmMST_COMPARE = 14,
            /// <summary>
            /// The sixteen positions 0 to 15 cover only the low half of the int from
            /// cmmStReadMioStatuses. No name here refers to bits 16 to 31.
            /// </summary>
            cmMST_EMG = 15
        }
        #endregion

        #region General Function
        /// <summary>
        /// isResetDevice is a plain int flag. numAxes is passed by ref, so the caller passes an
        /// initialized variable and reads the axis count from it after the call. The return value
        /// carries the status, and 0 matches CmmError.ER_NoError.
        /// </summary>
        [DllImport("cmmsdk.dll")]
        public static extern int cmmGnDeviceLoad(int isResetDevice, ref int numAxes);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmGnDeviceUnload();
        [DllImport("cmmsdk.dll")]
        public static extern int cmmGnDeviceReset();
        /// <summary>
        /// Flags such as enable cross as plain 32-bit ints with no bool conversion, so the caller
        /// passes 0 or 1 explicitly.
        /// </summary>
        [DllImport("cmmsdk.dll")]
        public static extern int cmmGnSetServoOn(int axis, int enable);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmGnGetServoOn(int axis, ref int enable);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmGnSetAlarmRes(int axis, int isReset);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmGnSetEmergency(int enable, int isDecStop);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmGnGetEmergency(ref int enable);
        #endregion

        #region Advanced Function - Device enumeration
        /// <summary>
        /// The struct goes by ref, and it holds an array, so the marshaler copies its contents in
        /// before the call and copies what the native side wrote back out after it.
        /// </summary>
        [DllImport("cmmsdk.dll")]
        public static extern int cmmAdvEnumMotDevices(ref TMotDevEnum motDevEnum);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmAdvEnumDioDevices(ref TDioDevEnum dioDevEnum);
        /// <param name="isInputChannel">0: DO, 1: DI</param>
        [DllImport("cmmsdk.dll")]
        public static extern int cmmAdvGetNumAvailDioChan(int isInputChannel, ref int numChannels);
        #endregion

        #region Configuration - MIO property / mode
        [DllImport("cmmsdk.dll")]
        public static extern int cmmCfgSetMioProperty(int axis, int propId, int propVal);
        /// <summary>
        /// Both overloads reach the same export. An enum marshals as its underlying int, so the
        /// cmMioPropertyId form only spares the cast.
        /// </summary>
        [DllImport("cmmsdk.dll")]
        public static extern int cmmCfgSetMioProperty(int axis, cmMioPropertyId propId, int propVal);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmCfgGetMioProperty(int axis, int propId, ref int propVal);
        /// <summary>
        /// Unlike the ref overload, the out form accepts an unassigned variable. Both give the
        /// native side a pointer to one int.
        /// </summary>
        [DllImport("cmmsdk.dll")]
        public static extern int cmmCfgGetMioProperty(int axis, cmMioPropertyId propId, out int propVal);

        [DllImport("cmmsdk.dll")]
        public static extern int cmmCfgSetFilter(int axis, int enable);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmCfgGetFilter(int axis, out int enable);
        /// <param name="target">0: encoder(EA/EB), 1: manual pulse(PA/PB)</param>
        [DllImport("cmmsdk.dll")]
        public static extern int cmmCfgSetFilterAB(int axis, int target, int enable);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmCfgGetFilterAB(int axis, int target, out int enable);

        [DllImport("cmmsdk.dll")]
        public static extern int cmmCfgSetInMode(int axis, int inputMode, int isReverse);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmCfgGetInMode(int axis, out int inputMode, out int isReverse);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmCfgSetOutMode(int axis, int outputMode);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmCfgGetOutMode(int axis, ref int outputMode);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmCfgSetCtrlMode(int axis, int ctrlMode);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmCfgGetCtrlMode(int axis, out int ctrlMode);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmCfgSetInOutRatio(int axis, double ratio);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmCfgGetInOutRatio(int axis, out double ratio);
        #endregion

        #region Configuration - Unit / speed
        [DllImport("cmmsdk.dll")]
        public static extern int cmmCfgSetUnitDist(int axis, double unitDist);
        /// <summary>
        /// The unit getters here use ref, while several configuration getters above use out. Check
        /// which one a call needs before passing an unassigned local.
        /// </summary>
        [DllImport("cmmsdk.dll")]
        public static extern int cmmCfgGetUnitDist(int axis, ref double unitDist);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmCfgSetUnitSpeed(int axis, double unitSpeed);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmCfgGetUnitSpeed(int axis, ref double unitSpeed);

        /// <summary>
        /// Only maxPPS can be set, while cmmCfgGetSpeedRange also reports a minimum. These
        /// declarations therefore offer no way to set that minimum.
        /// </summary>
        [DllImport("cmmsdk.dll")]
        public static extern int cmmCfgSetSpeedRange(int axis, double maxPPS);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmCfgGetSpeedRange(int axis, ref double minPPS, ref double maxPPS);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmCfgSetSpeedPattern(int axis, int speedMode, double workSpeed, double accel, double decel);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmCfgGetSpeedPattern(int axis, ref int speedMode, ref double workSpeed, ref double accel, ref double decel);
        /// <summary>가감속을 시간(초)으로 지정</summary>
        [DllImport("cmmsdk.dll")]
        public static extern int cmmCfgSetSpeedPattern_T(int axis, int speedMode, double workSpeed, double accelTime, double decelTime);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmCfgGetSpeedPattern_T(int axis, ref int speedMode, ref double workSpeed, ref double accelTime, ref double decelTime);
        /// <summary>
        /// Unlike the other configuration calls, this takes no axis argument, so the check cannot
        /// be set per axis through this declaration.
        /// </summary>
        [DllImport("cmmsdk.dll")]
        public static extern int cmmCfgSetActSpdCheck(int enable, int interval);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmCfgGetActSpdCheck(ref int enable, ref int interval);
        #endregion

        #region Configuration - Soft limit / ring counter
        [DllImport("cmmsdk.dll")]
        public static extern int cmmCfgSetSoftLimit(int axis, int enable, double limitN, double limitP);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmCfgGetSoftLimit(int axis, ref int enable, ref double limitN, ref double limitP);
        /// <summary>
        /// Unlike SSCNET3's CfgSetRingCntr, this takes a target selector and a single double
        /// maximum.
        /// </summary>
        [DllImport("cmmsdk.dll")]
        public static extern int cmmCfgSetRingCntr(int axis, int target, int enable, double maxValue);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmCfgGetRingCntr(int axis, int target, ref int enable, ref double maxValue);
        #endregion

        #region Home Return
        /// <summary>
        /// All four values are set together, and no single-field setter is declared. To change one
        /// of them, read all four with cmmHomeGetConfig and write them back with the one value
        /// changed.
        /// </summary>
        [DllImport("cmmsdk.dll")]
        public static extern int cmmHomeSetConfig(int axis, int homeMode, int ezCount, double escDist, double offset);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmHomeGetConfig(int axis, ref int homeMode, ref int ezCount, ref double escDist, ref double offset);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmHomeSetPosClrMode(int axis, int posClrMode);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmHomeGetPosClrMode(int axis, ref int posClrMode);
        /// <summary>
        /// The same whole-set rule applies to the speed pattern: the five values, including
        /// revSpeed, go in one call.
        /// </summary>
        [DllImport("cmmsdk.dll")]
        public static extern int cmmHomeSetSpeedPattern(int axis, int speedMode, double workSpeed, double accel, double decel, double revSpeed);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmHomeGetSpeedPattern(int axis, ref int speedMode, ref double workSpeed, ref double accel, ref double decel, ref double revSpeed);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmHomeMove(int axis, int direction, int isBlocking);
        /// <summary>
        /// cmmHomeMove carries an isBlocking flag and the Start form has none. cmmHomeIsBusy is the
        /// call declared here for following a homing run that has been started.
        /// </summary>
        [DllImport("cmmsdk.dll")]
        public static extern int cmmHomeMoveStart(int axis, int direction);
        /// <summary>
        /// The caller can write the success flag that cmmHomeGetSuccess reads back.
        /// </summary>
        [DllImport("cmmsdk.dll")]
        public static extern int cmmHomeSetSuccess(int axis, int isSuccess);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmHomeGetSuccess(int axis, ref int isSuccess);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmHomeIsBusy(int axis, ref int isBusy);
        #endregion

        #region Single axis motion (Sx)
        /// <summary>
        /// Relative moves (distance) and absolute moves (position) each come in a form with
        /// isBlocking and in a Start form without it. Completion of a Start move is checked with
        /// cmmSxIsDone.
        /// </summary>
        [DllImport("cmmsdk.dll")]
        public static extern int cmmSxMove(int axis, double distance, int isBlocking);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmSxMoveStart(int axis, double distance);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmSxMoveTo(int axis, double position, int isBlocking);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmSxMoveToStart(int axis, double position);
        /// <param name="direction">1: 정방향, -1: 역방향, 0: 감속 정지</param>
        [DllImport("cmmsdk.dll")]
        public static extern int cmmSxVMoveStart(int axis, int direction);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmSxStop(int axis, int isWaitComplete, int isBlocking);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmSxStopEmg(int axis);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmSxIsDone(int axis, ref int isDone);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmSxSetSpeedRatio(int axis, int speedMode, double velRatio, double accRatio, double decRatio);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmSxSetCorrection(int axis, int corrMode, double corrAmount, double corrVel, int ctrlMask);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmSxGetCorrection(int axis, ref int corrMode, ref double corrAmount, ref double corrVel, ref int ctrlMask);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmSxOptSetIniSpeed(int axis, double iniSpeed);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmSxOptGetIniSpeed(int axis, ref double iniSpeed);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmSxOptSetRdpOffset(int axis, double offset);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmSxOptGetRdpOffset(int axis, ref double offset);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmSxOptSetSyncMode(int axis, int syncType, int refAxis, int syncMethod);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmSxOptGetSyncMode(int axis, ref int syncType, ref int refAxis, ref int syncMethod);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmOverrideSpeedSet(int axis);
        #endregion

        #region Multi axis motion (Mx)
        /// <summary>
        /// The int[] and double[] arrays are blittable and pass as pointers to their first element
        /// with no length, so numAxes is the only count the native side gets and must not exceed
        /// either array. For example, numAxes 2 with axisList {0, 1} and distList {10.0, -5.0}
        /// names both axes in one call.
        /// </summary>
        [DllImport("cmmsdk.dll")]
        public static extern int cmmMxMove(int numAxes, int[] axisList, double[] distList, int isBlocking);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmMxMoveStart(int numAxes, int[] axisList, double[] distList);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmMxMoveTo(int numAxes, int[] axisList, double[] posList, int isBlocking);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmMxMoveToStart(int numAxes, int[] axisList, double[] posList);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmMxVMoveStart(int numAxes, int[] axisList, int[] dirList);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmMxStop(int numAxes, int[] axisList, int isWaitComplete, int isBlocking);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmMxStopEmg(int numAxes, int[] axisList);
        /// <summary>
        /// A single isDone comes back for the whole axis list, not one per axis.
        /// </summary>
        [DllImport("cmmsdk.dll")]
        public static extern int cmmMxIsDone(int numAxes, int[] axisList, ref int isDone);
        #endregion

        #region Interpolation motion (Ix)
        /// <summary>
        /// The Ix calls take a mapIndex and no axis list. The axes they drive therefore come from
        /// the mapping made here, which has to exist before any line or arc call on that index.
        /// </summary>
        [DllImport("cmmsdk.dll")]
        public static extern int cmmIxMapAxes(int mapIndex, int mapMask, int reserved);
        /// <summary>
        /// distList carries no length across the call and is read against the axes mapped to
        /// mapIndex.
        /// </summary>
        [DllImport("cmmsdk.dll")]
        public static extern int cmmIxLine(int mapIndex, double[] distList, int isBlocking);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmIxLineStart(int mapIndex, double[] distList);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmIxLineTo(int mapIndex, double[] posList, int isBlocking);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmIxLineToStart(int mapIndex, double[] posList);
        // 원호: 중심(상대/절대)과 회전각
        [DllImport("cmmsdk.dll")]
        public static extern int cmmIxArcA(int mapIndex, double xCentOffset, double yCentOffset, double endAngle, int isBlocking);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmIxArcAStart(int mapIndex, double xCentOffset, double yCentOffset, double endAngle);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmIxArcATo(int mapIndex, double xCent, double yCent, double endAngle, int isBlocking);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmIxArcAToStart(int mapIndex, double xCent, double yCent, double endAngle);
        // 원호: 중심과 끝점(상대/절대), 방향
        [DllImport("cmmsdk.dll")]
        public static extern int cmmIxArcP(int mapIndex, double xCentOffset, double yCentOffset, double xEndPointDist, double yEndPointDist, int direction, int isBlocking);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmIxArcPStart(int mapIndex, double xCentOffset, double yCentOffset, double xEndPointDist, double yEndPointDist, int direction);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmIxArcPTo(int mapIndex, double xCent, double yCent, double xEndPos, double yEndPos, int direction, int isBlocking);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmIxArcPToStart(int mapIndex, double xCent, double yCent, double xEndPos, double yEndPos, int direction);
        // 원호: 3점 (P2 경유, P3 끝점)
        [DllImport("cmmsdk.dll")]
        public static extern int cmmIxArc3P(int mapIndex, double p2x, double p2y, double p3x, double p3y, double endAngle, int isBlocking);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmIxArc3PStart(int mapIndex, double p2x, double p2y, double p3x, double p3y, double endAngle);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmIxArc3PTo(int mapIndex, double p2x, double p2y, double p3x, double p3y, double endAngle, int isBlocking);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmIxArc3PToStart(int mapIndex, double p2x, double p2y, double p3x, double p3y, double endAngle);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmIxStop(int mapIndex, int isWaitComplete, int isBlocking);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmIxStopEmg(int mapIndex);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmIxSetSpeedPattern(int mapIndex, int isVectorSpeed, int speedMode, double workSpeed, double accel, double decel);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmIxGetSpeedPattern(int mapIndex, ref int isVectorSpeed, ref int speedMode, ref double workSpeed, ref double accel, ref double decel);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmIxIsDone(int mapIndex, ref int isDone);
        #endregion

        #region List motion (Lm / Lmx)
        /// <summary>
        /// Every Lm and Lmx call takes an lmIndex. Axes are tied to that index only through the
        /// axisMask of cmmLmMapAxes or cmmLmxStart.
        /// </summary>
        [DllImport("cmmsdk.dll")]
        public static extern int cmmLmMapAxes(int lmIndex, int axisMask, int reserved);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmLmBeginList(int lmIndex);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmLmEndList(int lmIndex);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmLmStartMotion(int lmIndex);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmLmAbortMotion(int lmIndex);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmLmxStart(int lmIndex, int axisMask, int reserved);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmLmxEnd(int lmIndex);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmLmxPause(int lmIndex);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmLmxResume(int lmIndex, int reserved);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmLmxSetNextItemId(int lmIndex, int seqId);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmLmxGetSts(int lmIndex, int stsId, ref int stsValue);
        #endregion

        #region Master / Slave
        /// <summary>
        /// Registration names only the slave axis plus maxSpeed and isInverse, and the master is
        /// read back through cmmMsGetMasterAxis. The SSCNET3 version passes the master axis when
        /// registering.
        /// </summary>
        [DllImport("cmmsdk.dll")]
        public static extern int cmmMsRegisterSlave(int axis, double maxSpeed, int isInverse);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmMsUnregisterSlave(int axis);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmMsCheckSlaveState(int axis, ref int slaveState);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmMsGetMasterAxis(int axis, ref int masterAxis);
        #endregion

        #region Status
        /// <param name="source">0: command, 1: feedback</param>
        [DllImport("cmmsdk.dll")]
        public static extern int cmmStSetCount(int axis, int source, int count);
        /// <summary>
        /// The count calls use int and the position calls use double. Both take the same source
        /// selector documented on cmmStSetCount.
        /// </summary>
        [DllImport("cmmsdk.dll")]
        public static extern int cmmStGetCount(int axis, int source, ref int count);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmStSetPosition(int axis, int source, double position);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmStGetPosition(int axis, int source, ref double position);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmStGetSpeed(int axis, int source, ref double speed);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmStReadMotionState(int axis, ref int motionState);
        /// <summary>비트 위치는 _TCmMioState</summary>
        [DllImport("cmmsdk.dll")]
        public static extern int cmmStReadMioStatuses(int axis, ref int mioStates);
        #endregion

        #region Digital I/O
        [DllImport("cmmsdk.dll")]
        public static extern int cmmDiSetInputLogic(int channel, int logic);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmDiGetInputLogic(int channel, ref int logic);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmDiGetOne(int channel, ref int state);
        /// <summary>
        /// states is a single 32-bit uint, so one call can return at most 32 channel states if each
        /// channel takes one bit, starting at iniChan.
        /// </summary>
        [DllImport("cmmsdk.dll")]
        public static extern int cmmDiGetMulti(int iniChan, int numChan, ref uint states);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmDoSetOutputLogic(int channel, int logic);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmDoGetOutputLogic(int channel, ref int logic);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmDoPutOne(int channel, int state);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmDoGetOne(int channel, ref int state);
        /// <summary>
        /// states is a signed int here, while cmmDoGetMulti returns a uint. A pattern with bit 31
        /// set, 0x80000000, has to be passed as unchecked((int)0x80000000).
        /// </summary>
        [DllImport("cmmsdk.dll")]
        public static extern int cmmDoPutMulti(int iniChan, int numChan, int states);
        [DllImport("cmmsdk.dll")]
        public static extern int cmmDoGetMulti(int iniChan, int numChan, ref uint states);
        #endregion
    }

    /// <summary>MIO property ID 상수 (cmmCfgSet/GetMioProperty 의 propId)</summary>
    public static class ConstantNativeMethods
    {
        /// <summary>
        /// These are plain int constants, so they pass to the int overloads of cmmCfgSetMioProperty
        /// without a cast and compile into each caller as literals.
        /// </summary>
        public const int cmEZ_LOGIC = 10;
        public const int cmINP_EN = 11;
        public const int cmINP_LOGIC = 20;
        public const int cmLTC_LOGIC = 21;
    }

    /// <summary>
    /// ElvaVia.SSCNET3 also declares SafeNativeMethods, ConstantNativeMethods and EC. A file that
    /// imports both namespaces must qualify these names.
    /// </summary>
    public static class EC
    {
        public enum cmmMioPropertyID
        {
            cmCMP_LOGIC = 2,
            cmDR_LOGIC = 4,
            /// <summary>
            /// This shares the value 5 with EmmEioProp.cmm_MP_EL_LOGIC, so either name selects the
            /// same property. Like that enum, it needs an (int) cast.
            /// </summary>
            cmEL_LOGIC = 5
        }
    }

    /// <summary>MIO property ID (여러 보드 계열의 호출부가 (int)로 바꿔 씁니다)</summary>
    /// <summary>SDK 반환 코드 (return codes)</summary>
    public enum CmmError
    {
        /// <summary>
        /// Only the zero status has a name here, and any other return value has no name in this
        /// enum. Compare results against (int)CmmError.ER_NoError.
        /// </summary>
        ER_NoError = 0
    }

    /// <summary>cEIP 와 NEMO 슬레이브 축의 호출부도 쓰므로 그쪽 ID(0..20)와도 겹치지 않는 값입니다</summary>
    public enum cmMIO
    {
        /// <summary>
        /// The members are not in numeric order: 26 and 27 come before 22 to 24. Reordering them
        /// changes nothing, but changing a number changes which property a call reaches.
        /// </summary>
        cmCMP_PWIDTH = 26,
        cmERC_ONTIME = 27,
        cmSTP_MODE = 22,
        cmCLR_CNTR = 23,
        cmCLR_SIGTYPE = 24
    }
}
