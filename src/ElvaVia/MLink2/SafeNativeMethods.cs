/*
 * Declares managed entry points into the native WelredexMLink2.dll motion library, grouped by
 * region: device load and general control, firmware, axis configuration, homing, single-axis,
 * multi-axis, interpolated and list motion, master/slave pairing, status, slave digital and analog
 * I/O, and a parallel Pm-prefixed set that adds a node id for slave-node axes. Every function uses
 * cdecl and returns an int as is. Results come back through ref or out parameters, and arrays are
 * pinned and passed as pointers. The enums and constant classes give names to numeric property ids
 * for the MIO functions.
 */
using System.Runtime.InteropServices;

namespace ElvaVia.MLink2
{
    /// <summary>
    /// Suppressing unmanaged code secerity should only be applied to those methods which are considered as safe.
    /// WELREDEX MLink2 보드 SDK (WelredexMLink2.dll) P/Invoke 선언. (P/Invoke declarations of the MLink2 board SDK.)
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity]
    public partial class SafeNativeMethods
    {
        #region enum - MIO 속성 (MIO property ids)
        // MIO 속성 ID (Cfg*MioProperty). 값은 이 라이브러리에서 정한 순번이며 호출부가 쓰는 리터럴과 맞춘다:
        // 0 EL 논리, 1 EL 모드, 2 ORG 논리, 3 INP 사용, 4 -EL 논리.
        // (Property ids for Cfg*MioProperty; call sites also pass literal 2 for the ORG logic.)
        public enum McMioProp
        {
            /// <summary>
            /// CfgSetMioProperty and CfgGetMioProperty take nPropId as a plain int, so this enum
            /// has to be cast, as in (int)McMioProp.MP_EL_LOGIC. Only ids 0 and 1 have names in
            /// this enum; id 3 is ConstantNativeMethods.INP_EN and id 4 is
            /// EC.cfgMioPropertyID.EC_mioPropertyID_NEL_LOGIC.
            /// </summary>
            MP_EL_LOGIC = 0,
            /// <summary>
            /// Value 1 is passed as nPropId after an int cast, the same way as value 0.
            /// </summary>
            MP_EL_MODE = 1
        }

        // 슬레이브 축 MIO 속성 ID (PmCfg*MioProperty). 호출부가 쓰는 리터럴과 같은 순번:
        // 0 ALM 논리, 1 ALM 모드, 2 CMP 논리, 3 DR 논리, 4 EL 논리, 5 EL 모드, 6 ERC 논리, 7 ERC 출력, 8 EZ 논리,
        // 9 INP 사용, 10 INP 논리, 11 LTC 논리, 12 LTC2 소스, 13 ORG 논리, 14~17 SD 사용/논리/래치/모드,
        // 18 STA 모드, 19 STA 트리거, 20 SVON 논리. (Slave-axis property ids; literals 0,1,12..19 appear at call sites.)
        public enum PmMioProp
        {
            /// <summary>
            /// Numbering begins at 4 because the listed ids 0 to 3 have no names here. The value 4
            /// equals EC.PmMioPropertyID.PM_EL_LOGIC, so both names reach the same property.
            /// </summary>
            PM_MP_EL_LOGIC = 4,
            PM_MP_EL_MODE = 5,
            /// <summary>
            /// 6 and 7 continue in order; the PmCfg numbering then goes on at 8 to 11 in
            /// ConstantNativeMethods.
            /// </summary>
            PM_MP_ERC_LOGIC = 6,
            PM_MP_ERC_OUT = 7
        }

        /// <summary>
        /// This is the only id enum with its own PmCfgSet/GetMioProperty overloads. Its underlying
        /// type is int, so it marshals as the same 4-byte value as the int overload and reaches the
        /// same native export.
        /// </summary>
        public enum pmMioPropertyId
        {
            /// <summary>
            /// 20 is the last id in the slave-axis numbering above, so values past it have no
            /// listed meaning.
            /// </summary>
            PM_SVON_LOGIC = 20
        }
        #endregion

        #region 장치 로드 / 일반 (Device load, general)
        /// <summary>장치 로드: 장치 수, 장치 ID 목록(첫 원소를 ref로 전달), 모터(축) 수. (Loads the boards: count, ID list, axis count.)</summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GnLoadDevice(ref int nNumDevs, ref int nDevIdList, ref int nNumMotors);
        /// <summary>
        /// Takes no device id, so unlike GnResetDevice it cannot target a single board.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GnUnloadDevice();
        /// <summary>
        /// DllImport keeps PreserveSig at its default here, so the native int status comes back
        /// unchanged and is never turned into an exception; every call in this class must have its
        /// return value checked by the caller.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GnResetDevice(int nDevId, int nResetMask);
        /// <summary>
        /// Has the same shape as GnResetDevice without the mask, and acts on the board chosen by
        /// nDevId.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GnResetComm(int nDevId);
        /// <summary>노드(축) 맵 마스크: 비트 n = 노드 n 연결. (Bit n set = node n present.)</summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GnGetAxisMap(int nDevId, ref int nAxisMapMask);
        /// <summary>노드 정보: 슬레이브 종류와 모듈 목록. (Node type and module list.)</summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GnGetNodeInfo(int nDevId, int nNodeId, ref NEMO_Def.SafeNativeMethods.SlaveInfo pSlaveInfo);
        /// <summary>
        /// nStateId picks which communication state to read for the given axis; the value is
        /// written into the caller's int through the ref pointer.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GnGetCommStates(int nDevId, int nAxis, int nStateId, ref int nState);
        /// <summary>
        /// bEnable travels as a 4-byte int, not a marshaled bool, so the caller passes the integer
        /// itself and no bool conversion takes place.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GnSetServoOn(int nDevId, int nAxis, int bEnable);
        /// <summary>
        /// The native side writes the servo state into bEnable through a pointer, so the caller's
        /// variable holds the result only after the call returns.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GnGetServoOn(int nDevId, int nAxis, ref int bEnable);
        /// <summary>
        /// Takes only device and axis; the slave-axis counterpart PmGnAlarmReset also carries a
        /// bReset flag.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GnSetAlarmRes(int nDevId, int nAxis);
        /// <summary>
        /// Has no device or axis argument, so it is the one emergency call that covers every board
        /// at once; both flags are plain ints.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GnSetEmergencyAll(int bDecelStop, int bState);
        /// <summary>
        /// Reads back the same two flags that GnSetEmergencyAll writes, each through its own ref
        /// pointer.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GnGetEmergencyAll(ref int bDecelStop, ref int bState);
        /// <summary>
        /// The mode is a plain int that GnGetABSMode reads back through ref; GnSetABSHome takes no
        /// value at all.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GnSetABSMode(int nDevId, int nAxis, int nMode);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GnGetABSMode(int nDevId, int nAxis, ref int nMode);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GnSetABSHome(int nDevId, int nAxis);
        /// <summary>
        /// The logging calls take no device or axis argument.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GnSetLogLevel(int nLogLevel);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GnSetLogMode(int nLogMode);
        #endregion

        #region 펌웨어 (Firmware)
        /// <summary>
        /// The version is split across two ints, nVerMs and nVerLs, and both are written through
        /// ref pointers in a single call.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AdvFwGetVersion(int nDevId, ref int nVerMs, ref int nVerLs);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AdvFwGetSystemState(int nDevId, ref int nState);
        /// <summary>
        /// bReset is a plain int flag, as are bEnable in AdvFwUpdateMode and bAnswer in the FwuBit
        /// pair.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AdvFwSystemReset(int nDevId, int bReset);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AdvFwUpdateMode(int nDevId, int bEnable);
        /// <summary>
        /// Writes an int flag that AdvFwGetBootFlag reads back through ref.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AdvFwSetBootFlag(int nDevId, int nFlag);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AdvFwGetBootFlag(int nDevId, ref int nFlag);
        /// <summary>
        /// The same bAnswer argument appears in both the set and get forms, so it picks which bit
        /// is addressed rather than being a result.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AdvFwSetFwuBit(int nDevId, int bAnswer, int nValue);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AdvFwGetFwuBit(int nDevId, int bAnswer, ref int nValue);
        /// <summary>
        /// The uint[] is blittable, so it is pinned and its first element's address is passed. No
        /// array length crosses the boundary, so nFrameSize is the only size the native side sees,
        /// and the array must hold at least that much data.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AdvFwDnFrame(int nDevId, int nFrameType, uint[] frameData, int nFrameSize);
        /// <summary>
        /// Has exactly the same parameters as AdvFwDnFrame, so the same frame buffer and size can
        /// be passed to both.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AdvFwDnFrameVerify(int nDevId, int nFrameType, uint[] frameData, int nFrameSize);
        #endregion

        #region 축 환경 설정 (Axis configuration)
        /// <summary>
        /// Ids from McMioProp, ConstantNativeMethods.INP_EN and EC.cfgMioPropertyID all arrive here
        /// as int, so the enum members need an explicit cast.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CfgSetMioProperty(int nDevId, int nAxis, int nPropId, int nValue);
        /// <summary>
        /// The property value comes back through a ref int, so the caller must initialize the
        /// variable before passing it even though the native side overwrites it.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CfgGetMioProperty(int nDevId, int nAxis, int nPropId, ref int nValue);
        /// <summary>
        /// One call sets the enable flag and both limits together; the doubles fLimitN and fLimitP
        /// are passed by value.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CfgSetSoftLimit(int nDevId, int nAxis, int bEnable, double fLimitN, double fLimitP);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CfgGetSoftLimit(int nDevId, int nAxis, ref int bEnable, ref double fLimitN, ref double fLimitP);
        /// <summary>
        /// Takes both nMin and nMax, whereas the slave-axis PmCfgSetRingCntr takes only nMax
        /// together with a target selector.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CfgSetRingCntr(int nDevId, int nAxis, int bEnable, int nMin, int nMax);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CfgGetRingCntr(int nDevId, int nAxis, ref int bEnable, ref int nMin, ref int nMax);
        /// <summary>
        /// The unit factors are doubles passed by value and read back by the matching Get call
        /// through ref double.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CfgSetUnitDist(int nDevId, int nAxis, double fUnitDist);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CfgGetUnitDist(int nDevId, int nAxis, ref double fUnitDist);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CfgSetUnitSpeed(int nDevId, int nAxis, double fUnitSpeed);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CfgGetUnitSpeed(int nDevId, int nAxis, ref double fUnitSpeed);
        /// <summary>
        /// The _T variant below has the same argument order but passes fAccelTime and fDecelTime
        /// where this one passes fAccel and fDecel, so mixing up the two functions feeds the wrong
        /// kind of value in the same slots.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CfgSetSpeedPattern(int nDevId, int nAxis, int nSpeedMode, double fWorkSpeed, double fAccel, double fDecel, double fIniSpeed, double fEndSpeed);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CfgGetSpeedPattern(int nDevId, int nAxis, ref int nSpeedMode, ref double fWorkSpeed, ref double fAccel, ref double fDecel, ref double fIniSpeed, ref double fEndSpeed);
        /// <summary>
        /// The parameters line up one for one with CfgSetSpeedPattern; only the meaning of the
        /// fourth and fifth doubles changes.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CfgSetSpeedPattern_T(int nDevId, int nAxis, int nSpeedMode, double fWorkSpeed, double fAccelTime, double fDecelTime, double fIniSpeed, double fEndSpeed);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CfgGetSpeedPattern_T(int nDevId, int nAxis, ref int nSpeedMode, ref double fWorkSpeed, ref double fAccelTime, ref double fDecelTime, ref double fIniSpeed, ref double fEndSpeed);
        #endregion

        #region 원점 복귀 (Homing)
        /// <summary>
        /// A generic id/value pair: nConfigId picks which homing setting nValue sets, and
        /// HomeGetConfig reads it back using the same id.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int HomeSetConfig(int nDevId, int nAxis, int nConfigId, int nValue);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int HomeGetConfig(int nDevId, int nAxis, int nConfigId, ref int nValue);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int HomeSetOffset(int nDevId, int nAxis, double fOffset);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int HomeGetOffset(int nDevId, int nAxis, ref double fOffset);
        /// <summary>
        /// nStep picks which homing step receives this speed pattern, so each step is set with its
        /// own call.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int HomeSetSpeedPattern(int nDevId, int nAxis, int nStep, int nSpeedMode, double fVel, double fAccel, double fDecel);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int HomeGetSpeedPattern(int nDevId, int nAxis, int nStep, ref int nSpeedMode, ref double fVel, ref double fAccel, ref double fDecel);
        /// <summary>
        /// HomeMove carries the bWaitCompt flag, while HomeMoveStart below takes only the device
        /// and axis.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int HomeMove(int nDevId, int nAxis, int bWaitCompt);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int HomeMoveStart(int nDevId, int nAxis);
        /// <summary>
        /// Reports bBusy through a ref int, which lets a caller poll after HomeMoveStart.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int HomeIsBusy(int nDevId, int nAxis, ref int bBusy);
        /// <summary>
        /// Writes the success flag directly, so it can be set or cleared without running a homing
        /// move; HomeGetSuccess reads it back.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int HomeSetSuccess(int nDevId, int nAxis, int bSuccess);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int HomeGetSuccess(int nDevId, int nAxis, ref int bSuccess);
        #endregion

        #region 단축 이송 (Single-axis motion)
        /// <summary>
        /// SxMove takes fDistance, while SxMoveTo takes fPosition; both have a Start twin without
        /// the bWaitCompt flag.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SxMove(int nDevId, int nAxis, double fDistance, int bWaitCompt);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SxMoveStart(int nDevId, int nAxis, double fDistance);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SxMoveTo(int nDevId, int nAxis, double fPosition, int bWaitCompt);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SxMoveToStart(int nDevId, int nAxis, double fPosition);
        /// <summary>
        /// Takes only a direction, with no distance or target, unlike the other Sx start calls.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SxVMoveStart(int nDevId, int nAxis, int nDir);
        /// <summary>
        /// SxStop and SxStopEmg take only device and axis, whereas PmSxStop adds a bWaitCompt flag.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SxStop(int nDevId, int nAxis);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SxStopEmg(int nDevId, int nAxis);
        /// <summary>
        /// bDone is written through a ref pointer; this is the polling partner of the Start calls.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SxIsDone(int nDevId, int nAxis, ref int bDone);
        /// <summary>
        /// nCorrMode, fCorrAmount, fCorrVel and nCtrlMask all go in one call as value arguments.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SxSetCorrection(int nDevId, int nAxis, int nCorrMode, double fCorrAmount, double fCorrVel, int nCtrlMask);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int OverrideSpeedSet(int nDevId, int nAxis);
        #endregion

        #region 다축 이송 (Multi-axis motion)
        /// <summary>
        /// No array length crosses the boundary, so nNumAxes is the only count the native side
        /// receives, and both axisList and distList must hold at least that many entries.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int MxMove(int nDevId, int nNumAxes, int[] axisList, double[] distList, int bWaitCompt);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int MxMoveStart(int nDevId, int nNumAxes, int[] axisList, double[] distList);
        /// <summary>
        /// The same count rule applies to posList, which MxMoveTo takes in place of distList.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int MxMoveTo(int nDevId, int nNumAxes, int[] axisList, double[] posList, int bWaitCompt);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int MxMoveToStart(int nDevId, int nNumAxes, int[] axisList, double[] posList);
        /// <summary>
        /// dirList is an int[], one more array that must cover nNumAxes entries.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int MxVMoveStart(int nDevId, int nNumAxes, int[] axisList, int[] dirList);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int MxStop(int nDevId, int nNumAxes, int[] axisList);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int MxStopEmg(int nDevId, int nNumAxes, int[] axisList);
        /// <summary>
        /// Returns a single bDone flag for the whole axis list rather than one flag per axis.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int MxIsDone(int nDevId, int nNumAxes, int[] axisList, ref int bDone);
        #endregion

        #region 보간 이송 (Interpolation)
        /// <summary>
        /// nMapIndex names a mapping slot that the other Ix calls refer to; nMapMask and nIxMode
        /// are plain ints.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IxMapAxes(int nDevId, int nMapIndex, int nMapMask, int nIxMode);
        /// <summary>
        /// Frees the slot by index alone, so after this call Ix calls on that nMapIndex refer to a
        /// slot that is no longer mapped.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IxUnMapAxes(int nDevId, int nMapIndex);
        /// <summary>
        /// distList carries no count; the only other link to the axes is nMapIndex, so the array
        /// has to be sized for the axes that mapping contains.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IxLine(int nDevId, int nMapIndex, double[] distList, int bWaitCompt);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IxLineStart(int nDevId, int nMapIndex, double[] distList);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IxLineTo(int nDevId, int nMapIndex, double[] posList, int bWaitCompt);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IxLineToStart(int nDevId, int nMapIndex, double[] posList);
        /// <summary>
        /// IxArcA takes the centre as an offset (fXCentOffset, fYCentOffset), while IxArcATo takes
        /// absolute fXCent and fYCent; the argument lists otherwise match.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IxArcA(int nDevId, int nMapIndex, double fXCentOffset, double fYCentOffset, double fEndAngle, int bWaitCompt);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IxArcAStart(int nDevId, int nMapIndex, double fXCentOffset, double fYCentOffset, double fEndAngle);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IxArcATo(int nDevId, int nMapIndex, double fXCent, double fYCent, double fEndAngle, int bWaitCompt);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IxArcAToStart(int nDevId, int nMapIndex, double fXCent, double fYCent, double fEndAngle);
        /// <summary>
        /// Adds an end point and an nDir int on top of the centre, and has the same
        /// offset-versus-To split as IxArcA.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IxArcP(int nDevId, int nMapIndex, double fXCentOffset, double fYCentOffset, double fXEndOffset, double fYEndOffset, int nDir, int bWaitCompt);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IxArcPStart(int nDevId, int nMapIndex, double fXCentOffset, double fYCentOffset, double fXEndOffset, double fYEndOffset, int nDir);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IxArcPTo(int nDevId, int nMapIndex, double fXCent, double fYCent, double fXEnd, double fYEnd, int nDir, int bWaitCompt);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IxArcPToStart(int nDevId, int nMapIndex, double fXCent, double fYCent, double fXEnd, double fYEnd, int nDir);
        /// <summary>
        /// P2 and P3 are double arrays with no count; the slave-axis PmIxArc3PStart passes the same
        /// points as four separate doubles.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IxArc3P(int nDevId, int nMapIndex, double[] P2, double[] P3, double fEndAngle, int bWaitCompt);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IxArc3PStart(int nDevId, int nMapIndex, double[] P2, double[] P3, double fEndAngle);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IxArc3PTo(int nDevId, int nMapIndex, double[] P2, double[] P3, double fEndAngle, int bWaitCompt);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IxArc3PToStart(int nDevId, int nMapIndex, double[] P2, double[] P3, double fEndAngle);
        /// <summary>
        /// Unlike SxStop and PmIxStop, this call carries both bWaitCompt and bDecelStop flags.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IxStop(int nDevId, int nMapIndex, int bWaitCompt, int bDecelStop);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IxStopEmg(int nDevId, int nMapIndex);
        /// <summary>
        /// bVectorSpeed comes first and adds one flag that the per-axis speed patterns lack;
        /// IxGetSpeedPattern returns the same seven values through refs.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IxSetSpeedPattern(int nDevId, int nMapIndex, int bVectorSpeed, int nSpeedMode, double fWorkSpeed, double fAccel, double fDecel, double fIniSpeed, double fEndSpeed);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IxGetSpeedPattern(int nDevId, int nMapIndex, ref int bVectorSpeed, ref int nSpeedMode, ref double fWorkSpeed, ref double fAccel, ref double fDecel, ref double fIniSpeed, ref double fEndSpeed);
        /// <summary>
        /// The polling flag for the map slot is written through a ref pointer.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IxIsDone(int nDevId, int nMapIndex, ref int bDone);
        #endregion

        #region 리스트 이송 (List motion)
        /// <summary>
        /// nLmIndex names the list slot that LmxEnd, LmxSuspend, LmxResume and the other Lmx calls
        /// refer to.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int LmxStart(int nDevId, int nLmIndex, int nLmMode, int nAxisMask);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int LmxEnd(int nDevId, int nLmIndex);
        /// <summary>
        /// Suspend and resume each carry a bWaitCompt flag and have identical signatures.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int LmxSuspend(int nDevId, int nLmIndex, int bWaitCompt);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int LmxResume(int nDevId, int nLmIndex, int bWaitCompt);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int LmxSetNextItemId(int nDevId, int nLmIndex, int nSeqId);
        /// <summary>
        /// nStatesId picks which state is read into nStatesVal.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int LmxGetStates(int nDevId, int nLmIndex, int nStatesId, ref int nStatesVal);
        #endregion

        #region 마스터-슬레이브 동기 (Master/slave)
        /// <summary>
        /// The slave axis comes before the master axis, and both are ints, so swapping them still
        /// compiles and registers the pairing the other way round.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int MsRegisterSlave(int nDevId, int nSlaveAxis, int nMasterAxis);
        /// <summary>
        /// Unregisters by slave axis alone; MsGetMasterAxis looks up the master by that same slave
        /// id.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int MsUnregisterSlave(int nDevId, int nSlaveAxis);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int MsGetMasterAxis(int nDevId, int nSlaveAxis, ref int nMasterAxis);
        #endregion

        #region 상태 (Status)
        /// <summary>
        /// nSource picks which position is set; the position is a double, while StSetCount below
        /// uses an int count.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int StSetPosition(int nDevId, int nAxis, int nSource, double fPosition);
        /// <summary>nSource 0 = 지령(command), 1 = 피드백(feedback).</summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int StGetPosition(int nDevId, int nAxis, int nSource, ref double fPosition);
        /// <summary>
        /// Counts are ints and positions are doubles, so the Count and Position pairs are not
        /// interchangeable even when they share the same nSource.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int StSetCount(int nDevId, int nAxis, int nSource, int nCount);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int StGetCount(int nDevId, int nAxis, int nSource, ref int nCount);
        /// <summary>
        /// Speed also takes nSource, while StGetTorque below takes none and returns an int.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int StGetSpeed(int nDevId, int nAxis, int nSource, ref double fSpeed);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int StGetTorque(int nDevId, int nAxis, ref int nTorque);
        /// <summary>
        /// All MIO states come back packed into one int through ref.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int StReadMioStatuses(int nDevId, int nAxis, ref int nMioStates);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int StSxReadMotionState(int nDevId, int nAxis, ref int nMotionState);
        #endregion

        #region 슬레이브 DIO (Slave digital I/O)
        /// <summary>
        /// Dio calls address a slave by nNodeId and a channel; a node is present when its bit is
        /// set in the mask from GnGetAxisMap.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DioSetIomode(int nDevId, int nNodeId, int nChannel, int nIoMode);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DioGetIomode(int nDevId, int nNodeId, int nChannel, ref int nIoMode);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DioSetLogic(int nDevId, int nNodeId, int nChannel, int nLogic);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DioGetLogic(int nDevId, int nNodeId, int nChannel, ref int nLogic);
        /// <summary>
        /// DioPutOne writes a single channel, and DioGetOne reads one back through ref.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DioPutOne(int nDevId, int nNodeId, int nChannel, int nState);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DioGetOne(int nDevId, int nNodeId, int nChannel, ref int nState);
        /// <summary>
        /// The states for the whole channel range travel in one 32-bit int rather than an array, so
        /// a range cannot need more than 32 state bits.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DioPutMulti(int nDevId, int nNodeId, int nChOffset, int nChCount, int nStates);
        /// <summary>
        /// Reads the same range back into a single int through ref.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DioGetMulti(int nDevId, int nNodeId, int nChOffset, int nChCount, ref int nStates);
        #endregion

        #region 슬레이브 AIO (Slave analog I/O)
        /// <summary>
        /// The range mode is a plain int that AiGetVoltRangeMode reads back through ref.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AiSetVoltRangeMode(int nDevId, int nNodeId, int nChannel, int nRangeMode);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AiGetVoltRangeMode(int nDevId, int nNodeId, int nChannel, ref int nRangeMode);
        /// <summary>
        /// AiGetVolt and AiGetCurrent return doubles, while AiGetDigit returns the raw reading as
        /// an int.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AiGetVolt(int nDevId, int nNodeId, int nChannel, ref double fVolt);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AiGetCurrent(int nDevId, int nNodeId, int nChannel, ref double fCurrent);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AiGetDigit(int nDevId, int nNodeId, int nChannel, ref int nDigit);
        /// <summary>
        /// The output calls mirror the input set: volts and current as doubles, and the digit form
        /// as an int.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AoOutVolt(int nDevId, int nNodeId, int nChannel, double fVolt);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AoOutCurrent(int nDevId, int nNodeId, int nChannel, double fCurrent);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AoOutDigit(int nDevId, int nNodeId, int nChannel, int nDigit);
        #endregion

        #region 슬레이브 축: 일반 / 환경 설정 (Slave axis: general, configuration)
        /// <summary>
        /// Pm calls place nNodeId between nDevId and nAxis; all three are ints, so a wrong order
        /// still compiles.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmGnSetServoOn(int nDevId, int nNodeId, int nAxis, int bEnable);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmGnGetServoOn(int nDevId, int nNodeId, int nAxis, ref int bEnable);
        /// <summary>
        /// Takes a bReset flag, which GnSetAlarmRes does not.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmGnAlarmReset(int nDevId, int nNodeId, int nAxis, int bReset);
        /// <summary>
        /// Ids from PmMioProp, EC.PmMioPropertyID and the PM_ constants in ConstantNativeMethods
        /// all need an int cast here. When no EntryPoint is given, P/Invoke binds by method name,
        /// so this overload and the enum one both reach the same export.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmCfgSetMioProperty(int nDevId, int nNodeId, int nAxis, int nPropId, int nValue);
        /// <summary>pmMioPropertyId 열거형을 받는 오버로드. (Overload taking the enum id.)</summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmCfgSetMioProperty(int nDevId, int nNodeId, int nAxis, pmMioPropertyId nPropId, int nValue);
        /// <summary>
        /// The int overload uses ref, so the variable must be initialized first; the
        /// pmMioPropertyId overload uses out and needs no initial value.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmCfgGetMioProperty(int nDevId, int nNodeId, int nAxis, int nPropId, ref int nValue);
        /// <summary>pmMioPropertyId 열거형을 받는 오버로드. (Overload taking the enum id.)</summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmCfgGetMioProperty(int nDevId, int nNodeId, int nAxis, pmMioPropertyId nPropId, out int nValue);
        /// <summary>
        /// The get side uses out int, which marshals the same as ref for a blittable int and only
        /// changes C# definite-assignment rules.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmCfgSetCtrlMode(int nDevId, int nNodeId, int nAxis, int nMode);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmCfgGetCtrlMode(int nDevId, int nNodeId, int nAxis, out int nMode);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmCfgSetFilter(int nDevId, int nNodeId, int nAxis, int bEnable);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmCfgGetFilter(int nDevId, int nNodeId, int nAxis, out int bEnable);
        /// <summary>
        /// nTarget picks which input the filter flag applies to; PmCfgGetFilterAB reads it back
        /// with the same target.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmCfgSetFilterAB(int nDevId, int nNodeId, int nAxis, int nTarget, int bEnable);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmCfgGetFilterAB(int nDevId, int nNodeId, int nAxis, int nTarget, out int bEnable);
        /// <summary>
        /// Sets the input mode and a reverse flag in one call, and both come back through out.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmCfgSetInMode(int nDevId, int nNodeId, int nAxis, int nInMode, int bReverse);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmCfgGetInMode(int nDevId, int nNodeId, int nAxis, out int nInMode, out int bReverse);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmCfgSetInOutRatio(int nDevId, int nNodeId, int nAxis, int nRatio);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmCfgGetInOutRatio(int nDevId, int nNodeId, int nAxis, out int nRatio);
        /// <summary>
        /// The getter for this pair uses ref where its neighbours use out, so callers must
        /// initialize nOutMode first.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmCfgSetOutMode(int nDevId, int nNodeId, int nAxis, int nOutMode);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmCfgGetOutMode(int nDevId, int nNodeId, int nAxis, ref int nOutMode);
        /// <summary>
        /// Takes a target selector and only nMax, unlike the main-axis CfgSetRingCntr, which takes
        /// nMin and nMax.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmCfgSetRingCntr(int nDevId, int nNodeId, int nAxis, int nTarget, int bEnable, int nMax);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmCfgGetRingCntr(int nDevId, int nNodeId, int nAxis, int nTarget, ref int bEnable, ref int nMax);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmCfgSetSoftLimit(int nDevId, int nNodeId, int nAxis, int bEnable, double fLimitN, double fLimitP);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmCfgGetSoftLimit(int nDevId, int nNodeId, int nAxis, ref int bEnable, ref double fLimitN, ref double fLimitP);
        /// <summary>
        /// Has no initial or end speed, unlike CfgSetSpeedPattern; an initial speed is set
        /// separately through PmSxSetOptIniSpeed.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmCfgSetSpeedPattern(int nDevId, int nNodeId, int nAxis, int nSpeedMode, double fWorkSpeed, double fAccel, double fDecel);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmCfgGetSpeedPattern(int nDevId, int nNodeId, int nAxis, ref int nSpeedMode, ref double fWorkSpeed, ref double fAccel, ref double fDecel);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmCfgSetSpeedPattern_T(int nDevId, int nNodeId, int nAxis, int nSpeedMode, double fWorkSpeed, double fAccelTime, double fDecelTime);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmCfgGetSpeedPattern_T(int nDevId, int nNodeId, int nAxis, ref int nSpeedMode, ref double fWorkSpeed, ref double fAccelTime, ref double fDecelTime);
        /// <summary>
        /// The maximum speed is an int here, while the work speeds in the speed patterns are
        /// doubles.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmCfgSetSpeedRange(int nDevId, int nNodeId, int nAxis, int nMaxSpeed);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmCfgGetSpeedRange(int nDevId, int nNodeId, int nAxis, ref int nMaxSpeed);
        /// <summary>
        /// As on the main axis, the unit factors are doubles and are read back through ref.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmCfgSetUnitDist(int nDevId, int nNodeId, int nAxis, double fUnitDist);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmCfgGetUnitDist(int nDevId, int nNodeId, int nAxis, ref double fUnitDist);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmCfgSetUnitSpeed(int nDevId, int nNodeId, int nAxis, double fUnitSpeed);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmCfgGetUnitSpeed(int nDevId, int nNodeId, int nAxis, ref double fUnitSpeed);
        #endregion

        #region 슬레이브 축: 원점 복귀 (Slave axis: homing)
        /// <summary>
        /// Sets mode, direction, EZ count, escape distance and offset in one call, instead of the
        /// id/value pairs that HomeSetConfig uses.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmHomeSetConfig(int nDevId, int nNodeId, int nAxis, int nHomeMode, int nDir, int nEzCount, int nEscDist, double fOffset);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmHomeGetConfig(int nDevId, int nNodeId, int nAxis, ref int nHomeMode, ref int nDir, ref int nEzCount, ref int nEscDist, ref double fOffset);
        /// <summary>
        /// The position clear mode is a plain int that PmHomeGetPosClrMode reads back.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmHomeSetPosClrMode(int nDevId, int nNodeId, int nAxis, int nPosClrMode);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmHomeGetPosClrMode(int nDevId, int nNodeId, int nAxis, ref int nPosClrMode);
        /// <summary>
        /// Adds fRevVel but has no nStep, so slave-axis homing has a single speed pattern.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmHomeSetSpeedPattern(int nDevId, int nNodeId, int nAxis, int nSpeedMode, double fVel, double fAccel, double fDecel, double fRevVel);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmHomeGetSpeedPattern(int nDevId, int nNodeId, int nAxis, ref int nSpeedMode, ref double fVel, ref double fAccel, ref double fDecel, ref double fRevVel);
        /// <summary>
        /// There is only a start form; completion has to be checked with the status or success
        /// calls.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmHomeMoveStart(int nDevId, int nNodeId, int nAxis);
        /// <summary>
        /// The success flag is written directly and read back with PmHomeGetSuccess, as on the main
        /// axis.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmHomeSetSuccess(int nDevId, int nNodeId, int nAxis, int bSuccess);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmHomeGetSuccess(int nDevId, int nNodeId, int nAxis, ref int bSuccess);
        #endregion

        #region 슬레이브 축: 단축 이송 (Slave axis: single-axis motion)
        /// <summary>
        /// These match the main-axis Sx calls with nNodeId added, and come in distance and position
        /// forms, each with a Start twin.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmSxMove(int nDevId, int nNodeId, int nAxis, double fDistance, int bWaitCompt);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmSxMoveStart(int nDevId, int nNodeId, int nAxis, double fDistance);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmSxMoveTo(int nDevId, int nNodeId, int nAxis, double fPosition, int bWaitCompt);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmSxMoveToStart(int nDevId, int nNodeId, int nAxis, double fPosition);
        /// <summary>
        /// Takes a direction only, like SxVMoveStart.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmSxVMoveStart(int nDevId, int nNodeId, int nAxis, int nDir);
        /// <summary>
        /// Adds a bWaitCompt flag that the main-axis SxStop lacks, while PmSxStopEmg takes none.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmSxStop(int nDevId, int nNodeId, int nAxis, int bWaitCompt);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmSxStopEmg(int nDevId, int nNodeId, int nAxis);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmSxIsDone(int nDevId, int nNodeId, int nAxis, ref int bDone);
        /// <summary>
        /// Provides the initial speed that PmCfgSetSpeedPattern leaves out; PmSxGetOptIniSpeed
        /// reads it back through ref.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmSxSetOptIniSpeed(int nDevId, int nNodeId, int nAxis, double fIniSpeed);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmSxGetOptIniSpeed(int nDevId, int nNodeId, int nAxis, ref double fIniSpeed);
        /// <summary>
        /// Scales velocity, acceleration and deceleration by ratios for the given nSpeedMode.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmSxSetSpeedRatio(int nDevId, int nNodeId, int nAxis, int nSpeedMode, double fVelRatio, double fAccRatio, double fDecRatio);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmOverrideSpeedSet(int nDevId, int nNodeId, int nAxis);
        #endregion

        #region 슬레이브 축: 다축 이송 (Slave axis: multi-axis motion)
        /// <summary>
        /// Axes are selected by nAxisMask together with nNumAxes instead of an axis array, but
        /// distList is still an array with no count.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmMxMove(int nDevId, int nNodeId, int nNumAxes, int nAxisMask, double[] distList, int bWaitCompt);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmMxMoveStart(int nDevId, int nNodeId, int nNumAxes, int nAxisMask, double[] distList);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmMxMoveTo(int nDevId, int nNodeId, int nNumAxes, int nAxisMask, double[] posList, int bWaitCompt);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmMxMoveToStart(int nDevId, int nNodeId, int nNumAxes, int nAxisMask, double[] posList);
        /// <summary>
        /// Directions travel as a single mask int rather than the dirList array that MxVMoveStart
        /// takes.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmMxVMoveStart(int nDevId, int nNodeId, int nNumAxes, int nAxisMask, int nDirMask);
        /// <summary>
        /// Adds a bWaitCompt flag; PmMxStopEmg has none.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmMxStop(int nDevId, int nNodeId, int nNumAxes, int nAxisMask, int bWaitCompt);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmMxStopEmg(int nDevId, int nNodeId, int nNumAxes, int nAxisMask);
        /// <summary>
        /// Reports one bDone for all masked axes on the node.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmMxIsDone(int nDevId, int nNodeId, int nNumAxes, int nAxisMask, ref int bDone);
        #endregion

        #region 슬레이브 축: 보간 이송 (Slave axis: interpolation)
        /// <summary>
        /// Has no nIxMode argument, unlike IxMapAxes.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmIxMapAxes(int nDevId, int nNodeId, int nMapIndex, int nMapMask);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmIxUnMapAxes(int nDevId, int nNodeId, int nMapIndex);
        /// <summary>
        /// The slave-axis interpolation set has only Start forms, so none of these calls takes
        /// bWaitCompt.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmIxLineStart(int nDevId, int nNodeId, int nMapIndex, double[] distList);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmIxLineToStart(int nDevId, int nNodeId, int nMapIndex, double[] posList);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmIxArcAStart(int nDevId, int nNodeId, int nMapIndex, double fXCentOffset, double fYCentOffset, double fEndAngle);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmIxArcAToStart(int nDevId, int nNodeId, int nMapIndex, double fXCent, double fYCent, double fEndAngle);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmIxArcPStart(int nDevId, int nNodeId, int nMapIndex, double fXCentOffset, double fYCentOffset, double fXEndOffset, double fYEndOffset, int nDir);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmIxArcPToStart(int nDevId, int nNodeId, int nMapIndex, double fXCent, double fYCent, double fXEnd, double fYEnd, int nDir);
        /// <summary>
        /// The two points are split into four doubles, so no array sizing rule applies here, unlike
        /// IxArc3P.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmIxArc3PStart(int nDevId, int nNodeId, int nMapIndex, double fP2X, double fP2Y, double fP3X, double fP3Y, double fEndAngle);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmIxArc3PToStart(int nDevId, int nNodeId, int nMapIndex, double fP2X, double fP2Y, double fP3X, double fP3Y, double fEndAngle);
        /// <summary>
        /// Takes no wait or deceleration flags, unlike IxStop.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmIxStop(int nDevId, int nNodeId, int nMapIndex);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmIxStopEmg(int nDevId, int nNodeId, int nMapIndex);
        /// <summary>
        /// Has no initial or end speed, unlike IxSetSpeedPattern.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmIxSetSpeedPattern(int nDevId, int nNodeId, int nMapIndex, int bVectorSpeed, int nSpeedMode, double fWorkSpeed, double fAccel, double fDecel);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmIxGetSpeedPattern(int nDevId, int nNodeId, int nMapIndex, ref int bVectorSpeed, ref int nSpeedMode, ref double fWorkSpeed, ref double fAccel, ref double fDecel);
        /// <summary>
        /// The completion flag for the node's map slot is written through ref.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmIxIsDone(int nDevId, int nNodeId, int nMapIndex, ref int bDone);
        #endregion

        #region 슬레이브 축: 상태 (Slave axis: status)
        /// <summary>
        /// These mirror the main-axis St calls, with nSource picking what is set or read.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmStSetPosition(int nDevId, int nNodeId, int nAxis, int nSource, double fPosition);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmStGetPosition(int nDevId, int nNodeId, int nAxis, int nSource, ref double fPosition);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmStSetCount(int nDevId, int nNodeId, int nAxis, int nSource, int nCount);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmStGetCount(int nDevId, int nNodeId, int nAxis, int nSource, ref int nCount);
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmStGetSpeed(int nDevId, int nNodeId, int nAxis, int nSource, ref double fSpeed);
        /// <summary>
        /// P/Invoke binds by the managed method name, so the casing here (MIOStatus) must match the
        /// DLL export exactly. Renaming any extern, for example to match StReadMioStatuses, fails
        /// with EntryPointNotFoundException at the first call.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmStReadMIOStatus(int nDevId, int nNodeId, int nAxis, ref int nMioStates);
        /// <summary>
        /// The motion state comes back as an int through ref.
        /// </summary>
        [DllImport("WelredexMLink2.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PmStReadMotionState(int nDevId, int nNodeId, int nAxis, ref int nMotionState);
        #endregion
    }

    /// <summary>
    /// MIO 속성 ID 상수 (SafeNativeMethods.*MioProp 과 같은 순번). (MIO property id constants.)
    /// </summary>
    public static class ConstantNativeMethods
    {
        /// <summary>
        /// Id 3 in the Cfg numbering is the gap between McMioProp's 0 and 1 and
        /// EC.cfgMioPropertyID's 4, and these consts need no cast.
        /// </summary>
        public const int INP_EN = 3;
        /// <summary>
        /// 8 to 11 continue the slave-axis numbering straight after PmMioProp's 7.
        /// </summary>
        public const int PM_EZ_LOGIC = 8;
        public const int PM_INP_EN = 9;
        public const int PM_INP_LOGIC = 10;
        public const int PM_LTC_LOGIC = 11;
    }

    /// <summary>
    /// MIO 속성 ID 열거형 모음 (EC). (MIO property id enums.)
    /// </summary>
    public static class EC
    {
        /// <summary>
        /// Its value 4 is the last id in the Cfg numbering that has a name.
        /// </summary>
        public enum cfgMioPropertyID
        {
            EC_mioPropertyID_NEL_LOGIC = 4
        }

        /// <summary>
        /// This enum overlaps PmMioProp: value 4 here equals PmMioProp.PM_MP_EL_LOGIC, so either
        /// name sends the same id.
        /// </summary>
        public enum PmMioPropertyID
        {
            /// <summary>
            /// 2 and 3 fill the slots below PmMioProp's first value of 4.
            /// </summary>
            PM_CMP_LOGIC = 2,
            PM_DR_LOGIC = 3,
            PM_EL_LOGIC = 4
        }
    }
}
