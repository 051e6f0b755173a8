/*
 * Declares the P/Invoke entry points of WelredexSSCNET3.dll, grouped into load, firmware,
 * configuration, homing, single-axis, multi-axis, interpolation, list, master/slave and status
 * calls. It also holds the MIO property IDs that are passed to CfgSetMioProperty. Apart from
 * GnLoadDevice, GnUnloadDevice, the two emergency-all calls and the two log calls, every function
 * takes nDevId first, and most per-axis calls follow it with nAxis. Every function returns an int
 * status and hands values back through ref or out parameters. Every import names Cdecl, so any
 * signature changed here must keep that convention.
 */
using System.Security;
using System.Runtime.InteropServices;

namespace ElvaVia.SSCNET3
{
    /// <summary>
    /// WELREDEX SSCNET3 보드 SDK (WelredexSSCNET3.dll) P/Invoke 선언. 함수는 호출부가 쓰는 것만 선언한다.
    /// (P/Invoke declarations of the SSCNET3 board SDK: only the functions the code calls.)
    /// SSCNET3 에는 슬레이브 노드(GnGetNodeInfo), 슬레이브 I/O, Pm* 함수가 없다. (No slave nodes, slave I/O or Pm* calls.)
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    public class SafeNativeMethods
    {
        #region 장치 로드 / 일반 (Device load, general)
        /// <summary>장치 로드: 장치 수, 장치 ID 목록(첫 원소를 ref로 전달), 모터(축) 수. (Loads the boards: count, ID list, axis count.)</summary>
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GnLoadDevice(ref int nNumDevs, ref int nDevIdList, ref int nNumMotors);
        /// <summary>
        /// GnLoadDevice, above, receives its ID list through a ref to one int. Passing ref ids[0]
        /// of a managed int array gives the native side a pointer into that pinned array, so it can
        /// write ids[1], ids[2] and onward. The array must therefore hold as many entries as
        /// nNumDevs can report, while a lone local int has room for only one.
        /// </summary>
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GnUnloadDevice();
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GnResetDevice(int nDevId, int nResetMask);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GnResetComm(int nDevId);
        /// <summary>노드(축) 맵 마스크: 비트 n = 노드 n 연결. (Bit n set = node n present.)</summary>
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GnGetAxisMap(int nDevId, ref int nAxisMapMask);
        /// <summary>
        /// The mask from GnGetAxisMap above is tested per node with (mask &gt;&gt; n) &amp; 1. For
        /// example, 0x0B has bits 0, 1 and 3 set, so nodes 0, 1 and 3 are present and node 2 is
        /// not.
        /// </summary>
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GnGetCommStates(int nDevId, int nAxis, int nStateId, ref int nState);
        /// <summary>
        /// Flags named b* are plain ints in this class, so the caller passes 0 or 1 and no bool
        /// marshaling takes place.
        /// </summary>
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GnSetServoOn(int nDevId, int nAxis, int bEnable);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GnGetServoOn(int nDevId, int nAxis, ref int bEnable);
        /// <summary>
        /// Unlike cmmGnSetAlarmRes in the CMM declarations, this takes no reset flag, only the
        /// board and the axis.
        /// </summary>
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GnSetAlarmRes(int nDevId, int nAxis);
        /// <summary>
        /// The emergency pair takes neither nDevId nor nAxis. The argument order is bDecelStop then
        /// bState, the reverse of CMM's cmmGnSetEmergency(enable, isDecStop), so values copied
        /// between the two SDKs must be swapped.
        /// </summary>
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GnSetEmergencyAll(int bDecelStop, int bState);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GnGetEmergencyAll(ref int bDecelStop, ref int bState);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GnSetABSMode(int nDevId, int nAxis, int nMode);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GnGetABSMode(int nDevId, int nAxis, ref int nMode);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GnSetABSHome(int nDevId, int nAxis);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GnSetControlMode(int nDevId, int nAxis, int nMode);
        /// <summary>
        /// This getter uses out while most getters here use ref. With out, the caller may pass an
        /// unassigned variable.
        /// </summary>
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GnGetControlMode(int nDevId, int nAxis, out int nMode);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GnSetPositionTorqueMode(int nDevId, int nAxis, int nMode);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GnGetPositionTorqueMode(int nDevId, int nAxis, ref int nMode);
        /// <summary>
        /// Each call writes two parameter id/data pairs. GnGetParam mirrors it with two ref data
        /// slots, so every read supplies both ids and initialized variables for both results.
        /// </summary>
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GnSetParam(int nDevId, int nAxis, int nParamId, int nParamData, int nParamId2, int nParamData2);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GnGetParam(int nDevId, int nAxis, int nParamId, ref int nParamData, int nParamId2, ref int nParamData2);
        /// <summary>
        /// The log level and log mode take no device ID, so they are not set per board.
        /// </summary>
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GnSetLogLevel(int nLogLevel);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GnSetLogMode(int nLogMode);
        #endregion

        #region 펌웨어 (Firmware)
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AdvFwGetVersion(int nDevId, ref int nVerMs, ref int nVerLs);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AdvFwGetSystemState(int nDevId, ref int nState);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AdvFwSystemReset(int nDevId, int bReset);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AdvFwUpdateMode(int nDevId, int bEnable);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AdvFwSetBootFlag(int nDevId, int nFlag);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AdvFwGetBootFlag(int nDevId, ref int nFlag);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AdvFwSetFwuBit(int nDevId, int bAnswer, int nValue);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AdvFwGetFwuBit(int nDevId, int bAnswer, ref int nValue);
        /// <summary>
        /// frameData passes as a pointer to its first uint with no length of its own. nFrameSize is
        /// the only size the native side receives, so it must describe no more data than frameData
        /// holds. AdvFwDnFrameVerify takes the same arguments.
        /// </summary>
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AdvFwDnFrame(int nDevId, int nFrameType, uint[] frameData, int nFrameSize);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AdvFwDnFrameVerify(int nDevId, int nFrameType, uint[] frameData, int nFrameSize);
        #endregion

        #region 축 환경 설정 (Axis configuration)
        /// <summary>
        /// nPropId is a plain int, so the enum IDs at the end of this file need an (int) cast,
        /// while ConstantNativeMethods.INP_EN passes as it is.
        /// </summary>
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CfgSetMioProperty(int nDevId, int nAxis, int nPropId, int nValue);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CfgGetMioProperty(int nDevId, int nAxis, int nPropId, ref int nValue);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CfgSetSoftLimit(int nDevId, int nAxis, int bEnable, double fLimitN, double fLimitP);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CfgGetSoftLimit(int nDevId, int nAxis, ref int bEnable, ref double fLimitN, ref double fLimitP);
        /// <summary>
        /// This takes an int minimum and an int maximum, whereas the CMM declaration takes a target
        /// selector and a single double maximum.
        /// </summary>
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CfgSetRingCntr(int nDevId, int nAxis, int bEnable, int nMin, int nMax);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CfgGetRingCntr(int nDevId, int nAxis, ref int bEnable, ref int nMin, ref int nMax);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CfgSetUnitDist(int nDevId, int nAxis, double fUnitDist);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CfgGetUnitDist(int nDevId, int nAxis, ref double fUnitDist);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CfgSetUnitSpeed(int nDevId, int nAxis, double fUnitSpeed);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CfgGetUnitSpeed(int nDevId, int nAxis, ref double fUnitSpeed);
        /// <summary>
        /// Besides work speed, acceleration and deceleration, each pattern carries fIniSpeed and
        /// fEndSpeed, which CMM's cmmCfgSetSpeedPattern lacks. The Get form returns all six values
        /// through ref.
        /// </summary>
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CfgSetSpeedPattern(int nDevId, int nAxis, int nSpeedMode, double fWorkSpeed, double fAccel, double fDecel, double fIniSpeed, double fEndSpeed);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CfgGetSpeedPattern(int nDevId, int nAxis, ref int nSpeedMode, ref double fWorkSpeed, ref double fAccel, ref double fDecel, ref double fIniSpeed, ref double fEndSpeed);
        /// <summary>
        /// This keeps the argument positions of CfgSetSpeedPattern, but the two doubles after
        /// fWorkSpeed are named as times.
        /// </summary>
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CfgSetSpeedPattern_T(int nDevId, int nAxis, int nSpeedMode, double fWorkSpeed, double fAccelTime, double fDecelTime, double fIniSpeed, double fEndSpeed);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CfgGetSpeedPattern_T(int nDevId, int nAxis, ref int nSpeedMode, ref double fWorkSpeed, ref double fAccelTime, ref double fDecelTime, ref double fIniSpeed, ref double fEndSpeed);
        #endregion

        #region 원점 복귀 (Homing)
        /// <summary>
        /// Home settings go one id/value pair per call, unlike CMM's cmmHomeSetConfig, which writes
        /// four values together. The offset has its own double setter, HomeSetOffset, because
        /// nValue here is an int.
        /// </summary>
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int HomeSetConfig(int nDevId, int nAxis, int nConfigId, int nValue);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int HomeGetConfig(int nDevId, int nAxis, int nConfigId, ref int nValue);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int HomeSetOffset(int nDevId, int nAxis, double fOffset);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int HomeGetOffset(int nDevId, int nAxis, ref double fOffset);
        /// <summary>
        /// The pattern is keyed by nStep as well as by axis, so each step value keeps its own speed
        /// mode, velocity, acceleration and deceleration, set by separate calls.
        /// </summary>
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int HomeSetSpeedPattern(int nDevId, int nAxis, int nStep, int nSpeedMode, double fVel, double fAccel, double fDecel);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int HomeGetSpeedPattern(int nDevId, int nAxis, int nStep, ref int nSpeedMode, ref double fVel, ref double fAccel, ref double fDecel);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int HomeMove(int nDevId, int nAxis, int bWaitCompt);
        /// <summary>
        /// HomeMove has bWaitCompt and HomeMoveStart does not. For a started run, HomeIsBusy and
        /// HomeGetSuccess are the declared ways to read its progress and result.
        /// </summary>
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int HomeMoveStart(int nDevId, int nAxis);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int HomeIsBusy(int nDevId, int nAxis, ref int bBusy);
        /// <summary>
        /// The caller can write the success flag that HomeGetSuccess reads back.
        /// </summary>
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int HomeSetSuccess(int nDevId, int nAxis, int bSuccess);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int HomeGetSuccess(int nDevId, int nAxis, ref int bSuccess);
        #endregion

        #region 단축 이송 (Single-axis motion)
        /// <summary>
        /// Relative moves (fDistance) and absolute moves (fPosition) each have a bWaitCompt form
        /// and a Start form. The Start forms lack the flag, and SxIsDone reports when they finish.
        /// </summary>
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SxMove(int nDevId, int nAxis, double fDistance, int bWaitCompt);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SxMoveStart(int nDevId, int nAxis, double fDistance);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SxMoveTo(int nDevId, int nAxis, double fPosition, int bWaitCompt);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SxMoveToStart(int nDevId, int nAxis, double fPosition);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SxVMoveStart(int nDevId, int nAxis, int nDir);
        /// <summary>
        /// Unlike CMM's cmmSxStop, which takes wait and blocking flags, this takes only the board
        /// and the axis.
        /// </summary>
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SxStop(int nDevId, int nAxis);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SxStopEmg(int nDevId, int nAxis);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SxIsDone(int nDevId, int nAxis, ref int bDone);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SxSetCorrection(int nDevId, int nAxis, int nCorrMode, double fCorrAmount, double fCorrVel, int nCtrlMask);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int OverrideSpeedSet(int nDevId, int nAxis);
        #endregion

        #region 다축 이송 (Multi-axis motion)
        /// <summary>
        /// nNumAxes is the only count the native side gets for axisList and distList, because
        /// arrays pass as bare pointers. For example, nNumAxes 3 needs both arrays to hold at least
        /// 3 entries.
        /// </summary>
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int MxMove(int nDevId, int nNumAxes, int[] axisList, double[] distList, int bWaitCompt);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int MxMoveStart(int nDevId, int nNumAxes, int[] axisList, double[] distList);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int MxMoveTo(int nDevId, int nNumAxes, int[] axisList, double[] posList, int bWaitCompt);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int MxMoveToStart(int nDevId, int nNumAxes, int[] axisList, double[] posList);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int MxVMoveStart(int nDevId, int nNumAxes, int[] axisList, int[] dirList);
        /// <summary>
        /// MxStop, like SxStop, carries no wait or blocking flags.
        /// </summary>
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int MxStop(int nDevId, int nNumAxes, int[] axisList);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int MxStopEmg(int nDevId, int nNumAxes, int[] axisList);
        /// <summary>
        /// One bDone comes back for the whole axis list.
        /// </summary>
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int MxIsDone(int nDevId, int nNumAxes, int[] axisList, ref int bDone);
        #endregion

        #region 보간 이송 (Interpolation)
        /// <summary>
        /// Compared with CMM's cmmIxMapAxes, this adds nIxMode and has an IxUnMapAxes counterpart.
        /// Every Ix call afterwards reaches axes only through nMapIndex on the given board.
        /// </summary>
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IxMapAxes(int nDevId, int nMapIndex, int nMapMask, int nIxMode);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IxUnMapAxes(int nDevId, int nMapIndex);
        /// <summary>
        /// distList carries no length across the call and is read against the axes mapped to
        /// nMapIndex.
        /// </summary>
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IxLine(int nDevId, int nMapIndex, double[] distList, int bWaitCompt);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IxLineStart(int nDevId, int nMapIndex, double[] distList);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IxLineTo(int nDevId, int nMapIndex, double[] posList, int bWaitCompt);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IxLineToStart(int nDevId, int nMapIndex, double[] posList);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IxArcA(int nDevId, int nMapIndex, double fXCentOffset, double fYCentOffset, double fEndAngle, int bWaitCompt);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IxArcAStart(int nDevId, int nMapIndex, double fXCentOffset, double fYCentOffset, double fEndAngle);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IxArcATo(int nDevId, int nMapIndex, double fXCent, double fYCent, double fEndAngle, int bWaitCompt);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IxArcAToStart(int nDevId, int nMapIndex, double fXCent, double fYCent, double fEndAngle);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IxArcP(int nDevId, int nMapIndex, double fXCentOffset, double fYCentOffset, double fXEndOffset, double fYEndOffset, int nDir, int bWaitCompt);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IxArcPStart(int nDevId, int nMapIndex, double fXCentOffset, double fYCentOffset, double fXEndOffset, double fYEndOffset, int nDir);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IxArcPTo(int nDevId, int nMapIndex, double fXCent, double fYCent, double fXEnd, double fYEnd, int nDir, int bWaitCompt);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IxArcPToStart(int nDevId, int nMapIndex, double fXCent, double fYCent, double fXEnd, double fYEnd, int nDir);
        /// <summary>
        /// Each point is a double array here, rather than separate x and y arguments as in CMM's
        /// cmmIxArc3P. The arrays carry no length across the call.
        /// </summary>
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IxArc3P(int nDevId, int nMapIndex, double[] P2, double[] P3, double fEndAngle, int bWaitCompt);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IxArc3PStart(int nDevId, int nMapIndex, double[] P2, double[] P3, double fEndAngle);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IxArc3PTo(int nDevId, int nMapIndex, double[] P2, double[] P3, double fEndAngle, int bWaitCompt);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IxArc3PToStart(int nDevId, int nMapIndex, double[] P2, double[] P3, double fEndAngle);
        /// <summary>
        /// Unlike CMM's cmmIxStop, the second flag here is named bDecelStop rather than a blocking
        /// flag.
        /// </summary>
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IxStop(int nDevId, int nMapIndex, int bWaitCompt, int bDecelStop);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IxStopEmg(int nDevId, int nMapIndex);
        /// <summary>
        /// Beyond CMM's pattern, this adds fIniSpeed and fEndSpeed, and the pattern is set per
        /// nMapIndex rather than per axis.
        /// </summary>
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IxSetSpeedPattern(int nDevId, int nMapIndex, int bVectorSpeed, int nSpeedMode, double fWorkSpeed, double fAccel, double fDecel, double fIniSpeed, double fEndSpeed);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IxGetSpeedPattern(int nDevId, int nMapIndex, ref int bVectorSpeed, ref int nSpeedMode, ref double fWorkSpeed, ref double fAccel, ref double fDecel, ref double fIniSpeed, ref double fEndSpeed);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IxIsDone(int nDevId, int nMapIndex, ref int bDone);
        #endregion

        #region 리스트 이송 (List motion)
        /// <summary>
        /// nLmMode and nAxisMask tie axes to nLmIndex, and the later Lmx calls name only the index.
        /// </summary>
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int LmxStart(int nDevId, int nLmIndex, int nLmMode, int nAxisMask);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int LmxEnd(int nDevId, int nLmIndex);
        /// <summary>
        /// Both LmxSuspend and LmxResume take bWaitCompt, whereas CMM's cmmLmxPause takes no flag
        /// and cmmLmxResume takes a reserved int.
        /// </summary>
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int LmxSuspend(int nDevId, int nLmIndex, int bWaitCompt);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int LmxResume(int nDevId, int nLmIndex, int bWaitCompt);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int LmxSetNextItemId(int nDevId, int nLmIndex, int nSeqId);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int LmxGetStates(int nDevId, int nLmIndex, int nStatesId, ref int nStatesVal);
        #endregion

        #region 마스터-슬레이브 동기 (Master/slave)
        /// <summary>
        /// The master axis is passed when registering, while CMM's cmmMsRegisterSlave takes a
        /// maximum speed and an inverse flag instead.
        /// </summary>
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int MsRegisterSlave(int nDevId, int nSlaveAxis, int nMasterAxis);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int MsUnregisterSlave(int nDevId, int nSlaveAxis);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int MsGetMasterAxis(int nDevId, int nSlaveAxis, ref int nMasterAxis);
        #endregion

        #region 상태 (Status)
        /// <summary>
        /// nSource here is the same selector documented on StGetPosition below.
        /// </summary>
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int StSetPosition(int nDevId, int nAxis, int nSource, double fPosition);
        /// <summary>nSource 0 = 지령(command), 1 = 피드백(feedback).</summary>
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int StGetPosition(int nDevId, int nAxis, int nSource, ref double fPosition);
        /// <summary>
        /// The counts are ints and the positions are doubles, and both pairs take the same nSource
        /// selector.
        /// </summary>
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int StSetCount(int nDevId, int nAxis, int nSource, int nCount);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int StGetCount(int nDevId, int nAxis, int nSource, ref int nCount);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int StGetSpeed(int nDevId, int nAxis, int nSource, ref double fSpeed);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int StSetTorque(int nDevId, int nAxis, int nTorque);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int StGetTorque(int nDevId, int nAxis, ref int nTorque);
        /// <summary>
        /// The torque limit is kept per nDir, so each direction is set and read with its own call.
        /// </summary>
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int StSetTorqueLimit(int nDevId, int nAxis, int nDir, int nLimit);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int StGetTorqueLimit(int nDevId, int nAxis, int nDir, ref int nLimit);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int StSetTorqueVelLimit(int nDevId, int nAxis, int nVelLimit);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int StGetTorqueVelLimit(int nDevId, int nAxis, ref int nVelLimit);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int StSetVelocity(int nDevId, int nAxis, int nVelocity);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int StGetVelocity(int nDevId, int nAxis, ref int nVelocity);
        /// <summary>
        /// NEMO_Def.SafeNativeMethods.IoST_S is declared for the bit positions of this call. With
        /// it, 0x21 sets bits 0 and 5, which are ALM and SVON, and bit n is tested with (nMioStates
        /// &gt;&gt; n) &amp; 1.
        /// </summary>
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int StReadMioStatuses(int nDevId, int nAxis, ref int nMioStates);
        [DllImport("WelredexSSCNET3.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int StSxReadMotionState(int nDevId, int nAxis, ref int nMotionState);
        #endregion
    }

    /// <summary>
    /// MIO 속성 ID (Cfg*MioProperty). 0 EL 논리, 1 EL 모드, 2 ORG 논리, 3 INP 사용, 4 -EL 논리.
    /// (MIO property ids; call sites also pass literal 2 for the ORG logic.)
    /// </summary>
    public enum EDiMMioProp
    {
        /// <summary>
        /// Only IDs 0 and 1 are named here. ID 3 lives in ConstantNativeMethods and 4 lives in EC,
        /// so the three holders together cover the summary's list except 2.
        /// </summary>
        MP_EL_LOGIC = 0,
        MP_EL_MODE = 1
    }

    /// <summary>
    /// MIO 속성 ID 상수 (SafeNativeMethods.*MioProp 과 같은 순번). (MIO property id constants.)
    /// </summary>
    public static class ConstantNativeMethods
    {
        /// <summary>
        /// As a const int, INP_EN needs no cast and compiles into each caller as the literal 3.
        /// </summary>
        public const int INP_EN = 3;
    }

    /// <summary>
    /// MIO 속성 ID 열거형 모음 (EC). (MIO property id enums.)
    /// </summary>
    public static class EC
    {
        /// <summary>
        /// ElvaVia.CMM also declares SafeNativeMethods, ConstantNativeMethods and EC. A file that
        /// imports both namespaces must qualify these names, or the compiler reports them as
        /// ambiguous.
        /// </summary>
        public enum mioPropertyID
        {
            /// <summary>
            /// In this SDK, 4 is the NEL logic ID, while CMM's EC.cmmMioPropertyID uses 4 for
            /// cmDR_LOGIC. Property IDs from one SDK's holders cannot be passed to the other SDK's
            /// calls.
            /// </summary>
            EC_mioPropertyID_NEL_LOGIC = 4
        }
    }
}
