using System;

namespace ElvaVia {
  public static partial class ZalmeRex {
    #region IxArcP
    /// <summary>
    /// MAP 좌표계 물체에 원호 보간으로 이동시작
    /// 끝점 기준 입력
    /// 종료 대기
    /// </summary>
    /// <param name="deviceIndex">장치 index</param>
    /// <param name="nodeID"> Node ID </param>
    /// <param name="mapIndex">MAP좌표계 index</param>
    /// <param name="XCentOffset">원호 중심 x좌표</param>
    /// <param name="YCentOffset">원호 중심 y좌표</param>
    /// <param name="XEndPointDist">원호 끝점 x거리</param>
    /// <param name="YEndPointDist">원호 끝점 y거리</param>
    /// <param name="direction">원호 방향 (1:정방향, -1:역방향)</param>
    /// <param name="errorCode">에러코드</param>
    /// <returns>성공여부</returns>
    public static bool IxArcP(int deviceIndex, int nodeID, int mapIndex, double XCentOffset, double YCentOffset, double XEndPointDist, double YEndPointDist, int direction, ref int errorCode) {
      try {
        // A device type with no case below makes no native call and leaves errorCode as the caller
        // passed it. A caller passing 0 then gets true with no motion started. A bad deviceIndex
        // throws here and ends in the catch.
        switch(Devices[deviceIndex].DeviceType) {
          case DevType.cEIP:
            // cEIP and PCI_Pulse calls take only mapIndex, with no device ID, so deviceIndex just
            // selects this branch. The trailing 1 is the isBlocking flag named in the log text.
            errorCode = cEIP.SafeNativeMethods.cemIxArcP(mapIndex, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction, 1);
            // Each log entry is written after its call so it carries the resulting errorCode. The
            // first field is mapIndex as text.
            Log.Add(new LogInfo(mapIndex.ToString(), "IxArcAToStart", string.Format("XCentOffset = {0}. YCentOffset = {1}. XEndPointDist = {2}. YEndPointDist = {3}. direction = {4}. isBlocking = 1", XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction), errorCode, LogLevel.CMD));
            break;
          case DevType.PCI_Pulse:
            // The trailing 1 asks the library to wait until the arc ends, as the log's isBlocking
            // = 1 records.
            errorCode = CMM.SafeNativeMethods.cmmIxArcP(mapIndex, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction, 1);
            Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcP", string.Format("XCentOffset = {0}. YCentOffset = {1}. XEndPointDist = {2}. YEndPointDist = {3}. direction = {4}. isBlocking = 1", XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction), errorCode, LogLevel.CMD));
            break;
          case DevType.RTEX:
            // Network libraries take Devices[deviceIndex].ID, not deviceIndex itself. The log
            // entry labels that ID "deviceIndex".
            errorCode = RTEX.SafeNativeMethods.IxArcP(Devices[deviceIndex].ID, mapIndex, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction, 1);
            Log.Add(new LogInfo(mapIndex.ToString(), "IxArcP", string.Format("deviceIndex = {0}. XCentPosition = {1}. YCentPosition = {2}. XEndPointDist = {3}. YEndPointDist = {4}. direction = {5}. isBlocking = 1", Devices[deviceIndex].ID, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction), errorCode, LogLevel.CMD));
            break;
          case DevType.MLink3:
            errorCode = MLink3.SafeNativeMethods.IxArcP(Devices[deviceIndex].ID, mapIndex, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction, 1);
            Log.Add(new LogInfo(mapIndex.ToString(), "IxArcP", string.Format("deviceIndex = {0}. XCentPosition = {1}. YCentPosition = {2}. XEndPointDist = {3}. YEndPointDist = {4}. direction = {5}. isBlocking = 1", Devices[deviceIndex].ID, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction), errorCode, LogLevel.CMD));
            break;
          case DevType.SSCNET3:
            errorCode = SSCNET3.SafeNativeMethods.IxArcP(Devices[deviceIndex].ID, mapIndex, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction, 1);
            Log.Add(new LogInfo(mapIndex.ToString(), "IxArcP", string.Format("deviceIndex = {0}. XCentPosition = {1}. YCentPosition = {2}. XEndPointDist = {3}. YEndPointDist = {4}. direction = {5}. isBlocking = 1", Devices[deviceIndex].ID, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction), errorCode, LogLevel.CMD));
            break;
          case DevType.MLink2:
            errorCode = MLink2.SafeNativeMethods.IxArcP(Devices[deviceIndex].ID, mapIndex, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction, 1);
            Log.Add(new LogInfo(mapIndex.ToString(), "IxArcP", string.Format("deviceIndex = {0}. XCentPosition = {1}. YCentPosition = {2}. XEndPointDist = {3}. YEndPointDist = {4}. direction = {5}. isBlocking = 1", Devices[deviceIndex].ID, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction), errorCode, LogLevel.CMD));
            break;
          case DevType.EtherCAT:
            // The EtherCAT branch chooses the waiting or the _NB call from isBlocking, which is
            // not a parameter of this method. The choice therefore follows whatever that member
            // holds at call time. Every other branch here always passes 1.
            if(isBlocking == 1) {
              // The EtherCAT calls report through ref errorCode instead of a return value. The log
              // line must come after the call so it records the code that was set.
              EtherCAT.SafeNativeMethods.ecmIxMot_ArcPos_R(Devices[deviceIndex].ID, mapIndex, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction, ref errorCode);
              Log.Add(new LogInfo(mapIndex.ToString(), "ecmIxMot_ArcPos_R", string.Format("deviceIndex = {0}. XCentPosition = {1}. YCentPosition = {2}. XEndPointDist = {3}. YEndPointDist = {4}. direction = {5}", Devices[deviceIndex].ID, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction), errorCode, LogLevel.CMD));
            }
            else {
              EtherCAT.SafeNativeMethods.ecmIxMot_ArcPos_R_NB(Devices[deviceIndex].ID, mapIndex, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction, ref errorCode);
              Log.Add(new LogInfo(mapIndex.ToString(), "ecmIxMot_ArcPos_R_NB", string.Format("deviceIndex = {0}. XCentPosition = {1}. YCentPosition = {2}. XEndPointDist = {3}. YEndPointDist = {4}. direction = {5}", Devices[deviceIndex].ID, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction), errorCode, LogLevel.CMD));
            }
            break;
        }
      }
      catch(Exception ex) {
        // errorCode is not touched here, so after an exception it still holds the incoming value
        // or the code from a call that completed before the throw.
        Log.Add(new LogInfo(mapIndex.ToString(), "IxArcP", ex));
        return(false);
      }
      // Success is judged only by errorCode being 0 after the native call. The raw code stays in
      // errorCode so the caller can read it.
      return(errorCode == 0);
    }
    
    /// <summary>
    /// MAP 좌표계 물체에 원호 보간으로 이동시작
    /// 끝점기준 입력
    /// 종료 대기 없음
    /// </summary>
    /// <param name="mapIndex">MAP좌표계 index</param>
    /// <param name="XCentOffset">원호 중심 x좌표</param>
    /// <param name="YCentOffset">원호 중심 y좌표</param>
    /// <param name="XEndPointDist">원호 끝점 x거리</param>
    /// <param name="YEndPointDist">원호 끝점 y거리</param>
    /// <param name="direction">원호 방향 (1:정방향, -1:역방향)</param>
    /// <param name="errorCode">에러코드</param>
    /// <returns>성공여부</returns>
    public static bool IxArcPStart(int mapIndex, double XCentOffset, double YCentOffset, double XEndPointDist, double YEndPointDist, int direction, ref int errorCode) {
      // Uses Device.DeviceIndex as the device and nodeID 0. nodeID is passed on only for the slave
      // device types, so 0 has effect only there.
      return(IxArcPStart(Device.DeviceIndex, 0, mapIndex, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction, ref errorCode));
    }

    /// <summary>
    /// MAP 좌표계 물체에 원호 보간으로 이동시작
    /// 끝점기준 입력
    /// 종료 대기 없음
    /// </summary>
    /// <param name="deviceIndex">장치 index</param>
    /// <param name="mapIndex">MAP좌표계 index</param>
    /// <param name="XCentOffset">원호 중심 x좌표</param>
    /// <param name="YCentOffset">원호 중심 y좌표</param>
    /// <param name="XEndPointDist">원호 끝점 x거리</param>
    /// <param name="YEndPointDist">원호 끝점 y거리</param>
    /// <param name="direction">원호 방향 (1:정방향, -1:역방향)</param>
    /// <param name="errorCode">에러코드</param>
    /// <returns>성공여부</returns>
    public static bool IxArcPStart(int deviceIndex, int mapIndex, double XCentOffset, double YCentOffset, double XEndPointDist, double YEndPointDist, int direction, ref int errorCode) {
      // nodeID 0 is passed on to the full overload. It matters only when Devices[deviceIndex] is a
      // slave type.
      return(IxArcPStart(deviceIndex, 0, mapIndex, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction, ref errorCode));
    }

    /// <summary>
    /// MAP 좌표계 물체에 원호 보간으로 이동시작
    /// 끝점기준 입력
    /// 종료 대기 없음
    /// </summary>
    /// <param name="deviceIndex">장치 index</param>
    /// <param name="nodeID">Network의 NodeID</param>
    /// <param name="mapIndex">MAP좌표계 index</param>
    /// <param name="XCentOffset">원호 중심 x좌표</param>
    /// <param name="YCentOffset">원호 중심 y좌표</param>
    /// <param name="XEndPointDist">원호 끝점 x거리</param>
    /// <param name="YEndPointDist">원호 끝점 y거리</param>
    /// <param name="direction">원호 방향 (1:정방향, -1:역방향)</param>
    /// <param name="errorCode">에러코드</param>
    /// <returns>성공여부</returns>
    public static bool IxArcPStart(int deviceIndex, int nodeID, int mapIndex, double XCentOffset, double YCentOffset, double XEndPointDist, double YEndPointDist, int direction, ref int errorCode) {
      // Every native call and log write sits inside this try, so an exception from any of them
      // becomes a false return.
      try {
        // Any device type not listed falls through without a call, so errorCode keeps its incoming
        // value and decides the result.
        switch(Devices[deviceIndex].DeviceType) {
          case DevType.cEIP:
            // Start variants pass no blocking flag. They return once the move is issued, so
            // errorCode reports only whether the start was accepted.
            errorCode = cEIP.SafeNativeMethods.cemIxArcPStart(mapIndex, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction);
            Log.Add(new LogInfo(mapIndex.ToString(), "cemIxArcPStart", string.Format("XCentOffset = {0}. YCentOffset = {1}. XEndPointDist = {2}. YEndPointDist = {3}. direction = {4}", XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction), errorCode, LogLevel.CMD));
            break;
          case DevType.PCI_Pulse:
            errorCode = CMM.SafeNativeMethods.cmmIxArcPStart(mapIndex, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction);
            Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcPStart", string.Format("XCentOffset = {0}. YCentOffset = {1}. XEndPointDist = {2}. YEndPointDist = {3}. direction = {4}", XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction), errorCode, LogLevel.CMD));
            break;
          case DevType.RTEX:
            errorCode = RTEX.SafeNativeMethods.IxArcPStart(Devices[deviceIndex].ID, mapIndex, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction);
            Log.Add(new LogInfo(mapIndex.ToString(), "IxArcPStart", string.Format("deviceIndex = {0}. XCentOffset = {1}. YCentOffset = {2}. XEndPointDist = {3}. YEndPointDist = {4}. direction = {5}", Devices[deviceIndex].ID, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction), errorCode, LogLevel.CMD));
            break;
          case DevType.MLink3:
            errorCode = MLink3.SafeNativeMethods.IxArcPStart(Devices[deviceIndex].ID, mapIndex, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction);
            Log.Add(new LogInfo(mapIndex.ToString(), "IxArcPStart", string.Format("deviceIndex = {0}. XCentOffset = {1}. YCentOffset = {2}. XEndPointDist = {3}. YEndPointDist = {4}. direction = {5}", Devices[deviceIndex].ID, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction), errorCode, LogLevel.CMD));
            break;
          case DevType.SSCNET3:
            errorCode = SSCNET3.SafeNativeMethods.IxArcPStart(Devices[deviceIndex].ID, mapIndex, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction);
            Log.Add(new LogInfo(mapIndex.ToString(), "IxArcPStart", string.Format("deviceIndex = {0}. XCentOffset = {1}. YCentOffset = {2}. XEndPointDist = {3}. YEndPointDist = {4}. direction = {5}", Devices[deviceIndex].ID, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction), errorCode, LogLevel.CMD));
            break;
          case DevType.MLink2:
            errorCode = MLink2.SafeNativeMethods.IxArcPStart(Devices[deviceIndex].ID, mapIndex, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction);
            Log.Add(new LogInfo(mapIndex.ToString(), "IxArcPStart", string.Format("deviceIndex = {0}. XCentOffset = {1}. YCentOffset = {2}. XEndPointDist = {3}. YEndPointDist = {4}. direction = {5}", Devices[deviceIndex].ID, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction), errorCode, LogLevel.CMD));
            break;
          case DevType.EtherCAT:
            // The EtherCAT start call writes errorCode through ref, as the blocking EtherCAT calls
            // do.
            EtherCAT.SafeNativeMethods.ecmIxMot_ArcPos_R_Start(Devices[deviceIndex].ID, mapIndex, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction, ref errorCode);
            Log.Add(new LogInfo(mapIndex.ToString(), "ecmIxMot_ArcPos_R_Start", string.Format("deviceIndex = {0}. XCentOffset = {1}. YCentOffset = {2}. XEndPointDist = {3}. YEndPointDist = {4}. direction = {5}", Devices[deviceIndex].ID, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction), errorCode, LogLevel.CMD));
            break;
          case DevType.RT_Slave:
            // RT_Slave, ML2_Slave and ML3_Slave are handled only in the Start variants. They are
            // the only branches that pass nodeID, through the Pm-prefixed calls of the RTEX,
            // MLink2 and MLink3 libraries.
            errorCode = RTEX.SafeNativeMethods.PmIxArcPStart(Devices[deviceIndex].ID, nodeID, mapIndex, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction);
            Log.Add(new LogInfo(mapIndex.ToString(), "PmIxArcPStart", string.Format("deviceIndex = {0}. nodeID = {1}. XCentOffset = {2}. YCentOffset = {3}. XEndPointDist = {4}. YEndPointDist = {5}. direction = {6}", Devices[deviceIndex].ID, nodeID, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction), errorCode, LogLevel.CMD));
            break;
          case DevType.ML2_Slave:
            // ML2_Slave uses the MLink2 library with the extra nodeID argument.
            errorCode = MLink2.SafeNativeMethods.PmIxArcPStart(Devices[deviceIndex].ID, nodeID, mapIndex, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction);
            Log.Add(new LogInfo(mapIndex.ToString(), "PmIxArcPStart", string.Format("deviceIndex = {0}. nodeID = {1}. XCentOffset = {2}. YCentOffset = {3}. XEndPointDist = {4}. YEndPointDist = {5}. direction = {6}", Devices[deviceIndex].ID, nodeID, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction), errorCode, LogLevel.CMD));
            break;
          case DevType.ML3_Slave:
            // ML3_Slave uses the MLink3 library with the extra nodeID argument.
            errorCode = MLink3.SafeNativeMethods.PmIxArcPStart(Devices[deviceIndex].ID, nodeID, mapIndex, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction);
            Log.Add(new LogInfo(mapIndex.ToString(), "PmIxArcPStart", string.Format("deviceIndex = {0}. nodeID = {1}. XCentOffset = {2}. YCentOffset = {3}. XEndPointDist = {4}. YEndPointDist = {5}. direction = {6}", Devices[deviceIndex].ID, nodeID, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction), errorCode, LogLevel.CMD));
            break;
        }
      }
      catch(Exception ex) {
        // On an exception the method returns false no matter what errorCode holds.
        Log.Add(new LogInfo(mapIndex.ToString(), "IxArcPStart", ex));
        return(false);
      }
      // True only when the start call left errorCode at 0. It says nothing about whether the arc
      // later finished.
      return(errorCode == 0);
    }

    /// <summary>
    /// MAP 좌표계 물체에 원호 보간으로 이동시작
    /// 원호 시작점, 중심, 끝점을 지정해서 입력
    /// 종료 대기
    /// </summary>
    /// <param name="mapIndex">MAP좌표계 index</param>
    /// <param name="XCentPositoin">원호 중심 x좌표</param>
    /// <param name="YCentPosition">원호 중심 y좌표</param>
    /// <param name="XEndPosition">원호 끝점 x좌표</param>
    /// <param name="YEndPosition">원호 끝점 y좌표</param>
    /// <param name="direction">원호 방향 (1:정방향, -1:역방향)</param>
    /// <param name="errorCode">에러코드</param>
    /// <returns>성공여부</returns>
    public static bool IxArcPTo(int mapIndex, double XCentPositoin, double YCentPosition, double XEndPosition, double YEndPosition, int direction, ref int errorCode) {
      // Same defaults as the other short overloads: Device.DeviceIndex and nodeID 0.
      return(IxArcPTo(Device.DeviceIndex, 0, mapIndex, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction, ref errorCode));
    }

    /// <summary>
    /// MAP 좌표계 물체에 원호 보간으로 이동시작
    /// 원호 시작점, 중심, 끝점을 지정해서 입력
    /// 종료 대기
    /// </summary>
    /// <param name="deviceIndex">장치 index</param>
    /// <param name="mapIndex">MAP좌표계 index</param>
    /// <param name="XCentPositoin">원호 중심 x좌표</param>
    /// <param name="YCentPosition">원호 중심 y좌표</param>
    /// <param name="XEndPosition">원호 끝점 x좌표</param>
    /// <param name="YEndPosition">원호 끝점 y좌표</param>
    /// <param name="direction">원호 방향 (1:정방향, -1:역방향)</param>
    /// <param name="errorCode">에러코드</param>
    /// <returns>성공여부</returns>
    public static bool IxArcPTo(int deviceIndex, int mapIndex, double XCentPositoin, double YCentPosition, double XEndPosition, double YEndPosition, int direction, ref int errorCode) {
      // nodeID 0 is passed on to the full overload and the other arguments go through unchanged.
      return(IxArcPTo(deviceIndex, 0, mapIndex, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction, ref errorCode));
    }

    /// <summary>
    /// MAP 좌표계 물체에 원호 보간으로 이동시작
    /// 원호 시작점, 중심, 끝점을 지정해서 입력
    /// 종료 대기
    /// </summary>
    /// <param name="deviceIndex">장치 index</param>
    /// <param name="nodeID">Network NodeID</param>
    /// <param name="mapIndex">MAP좌표계 index</param>
    /// <param name="XCentPositoin">원호 중심 x좌표</param>
    /// <param name="YCentPosition">원호 중심 y좌표</param>
    /// <param name="XEndPosition">원호 끝점 x좌표</param>
    /// <param name="YEndPosition">원호 끝점 y좌표</param>
    /// <param name="direction">원호 방향 (1:정방향, -1:역방향)</param>
    /// <param name="errorCode">에러코드</param>
    /// <returns>성공여부</returns>
    public static bool IxArcPTo(int deviceIndex, int nodeID, int mapIndex, double XCentPositoin, double YCentPosition, double XEndPosition, double YEndPosition, int direction, ref int errorCode) {
      // Exceptions from the device lookup or the native call end in the catch below, which logs
      // them under "IxArcPTo".
      try {
        // Slave types have no case in this blocking variant. For them errorCode keeps its incoming
        // value, so a 0 passed in returns true without motion.
        switch(Devices[deviceIndex].DeviceType) {
          case DevType.cEIP:
            // IxArcPTo takes the arc centre and end as positions in the MAP frame, where IxArcP
            // takes offsets and distances. The trailing 1 is the isBlocking flag.
            errorCode = cEIP.SafeNativeMethods.cemIxArcPTo(mapIndex, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction, 1);
            Log.Add(new LogInfo(mapIndex.ToString(), "cemIxArcPTo", string.Format("XCentPositoin = {0}. YCentPosition = {1}. XEndPosition = {2}. YEndPosition = {3}. direction = {4}. isBlocking = 1", XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction), errorCode, LogLevel.CMD));
            break;
          case DevType.PCI_Pulse:
            errorCode = CMM.SafeNativeMethods.cmmIxArcPTo(mapIndex, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction, 1);
            Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcPTo", string.Format("XCentPositoin = {0}. YCentPosition = {1}. XEndPosition = {2}. YEndPosition = {3}. direction = {4}. isBlocking = 1", XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction), errorCode, LogLevel.CMD));
            break;
          case DevType.RTEX:
            // The device ID, not deviceIndex, goes to the native call and appears in the log as
            // deviceIndex.
            errorCode = RTEX.SafeNativeMethods.IxArcPTo(Devices[deviceIndex].ID, mapIndex, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction, 1);
            Log.Add(new LogInfo(mapIndex.ToString(), "IxArcPTo", string.Format("deviceIndex = {0}. XCentPositoin = {1}. YCentPosition = {2}. XEndPosition = {3}. YEndPosition = {4}. direction = {5}. isBlocking = 1", Devices[deviceIndex].ID, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction), errorCode, LogLevel.CMD));
            break;
          case DevType.MLink3:
            errorCode = MLink3.SafeNativeMethods.IxArcPTo(Devices[deviceIndex].ID, mapIndex, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction, 1);
            Log.Add(new LogInfo(mapIndex.ToString(), "IxArcPTo", string.Format("deviceIndex = {0}. XCentPositoin = {1}. YCentPosition = {2}. XEndPosition = {3}. YEndPosition = {4}. direction = {5}. isBlocking = 1", Devices[deviceIndex].ID, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction), errorCode, LogLevel.CMD));
            break;
          case DevType.SSCNET3:
            errorCode = SSCNET3.SafeNativeMethods.IxArcPTo(Devices[deviceIndex].ID, mapIndex, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction, 1);
            Log.Add(new LogInfo(mapIndex.ToString(), "IxArcPTo", string.Format("deviceIndex = {0}. XCentPositoin = {1}. YCentPosition = {2}. XEndPosition = {3}. YEndPosition = {4}. direction = {5}. isBlocking = 1", Devices[deviceIndex].ID, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction), errorCode, LogLevel.CMD));
            break;
          case DevType.MLink2:
            errorCode = MLink2.SafeNativeMethods.IxArcPTo(Devices[deviceIndex].ID, mapIndex, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction, 1);
            Log.Add(new LogInfo(mapIndex.ToString(), "IxArcPTo", string.Format("deviceIndex = {0}. XCentPositoin = {1}. YCentPosition = {2}. XEndPosition = {3}. YEndPosition = {4}. direction = {5}. isBlocking = 1", Devices[deviceIndex].ID, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction), errorCode, LogLevel.CMD));
            break;
          case DevType.EtherCAT:
            // As in IxArcP, isBlocking is read from the enclosing class rather than passed in. The
            // _A call waits and the _A_NB call does not, while every other branch always passes 1.
            if(isBlocking == 1) {
              EtherCAT.SafeNativeMethods.ecmIxMot_ArcPos_A(Devices[deviceIndex].ID, mapIndex, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction, ref errorCode);
              Log.Add(new LogInfo(mapIndex.ToString(), "ecmIxMot_ArcPos_A", string.Format("deviceIndex = {0}. XCentPositoin = {1}. YCentPosition = {2}. XEndPosition = {3}. YEndPosition = {4}. direction = {5}", Devices[deviceIndex].ID, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction), errorCode, LogLevel.CMD));
            }
            else {
              EtherCAT.SafeNativeMethods.ecmIxMot_ArcPos_A_NB(Devices[deviceIndex].ID, mapIndex, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction, ref errorCode);
              Log.Add(new LogInfo(mapIndex.ToString(), "ecmIxMot_ArcPos_A_NB", string.Format("deviceIndex = {0}. XCentPositoin = {1}. YCentPosition = {2}. XEndPosition = {3}. YEndPosition = {4}. direction = {5}", Devices[deviceIndex].ID, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction), errorCode, LogLevel.CMD));
            }
            break;
        }
      }
      catch(Exception ex) {
        Log.Add(new LogInfo(mapIndex.ToString(), "IxArcPTo", ex));
        return(false);
      }
      // Returns true only if errorCode is 0 after the blocking call or the unchanged incoming
      // value is 0.
      return(errorCode == 0);
    }

    /// <summary>
    /// MAP 좌표계 물체에 원호 보간으로 이동시작
    /// 원호 시작점, 중심, 끝점을 지정해서 입력
    /// 종료 대기 없음
    /// </summary>
    /// <param name="mapIndex">MAP좌표계 index</param>
    /// <param name="XCentPositoin">원호 중심 x좌표</param>
    /// <param name="YCentPosition">원호 중심 y좌표</param>
    /// <param name="XEndPosition">원호 끝점 x좌표</param>
    /// <param name="YEndPosition">원호 끝점 y좌표</param>
    /// <param name="direction">원호 방향 (1:정방향, -1:역방향)</param>
    /// <param name="errorCode">에러코드</param>
    /// <returns>성공여부</returns>
    public static bool IxArcPToStart(int mapIndex, double XCentPositoin, double YCentPosition, double XEndPosition, double YEndPosition, int direction, ref int errorCode) {
      // Defaults to Device.DeviceIndex and nodeID 0. For a slave-type default device this targets
      // node 0.
      return(IxArcPToStart(Device.DeviceIndex, 0, mapIndex, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction, ref errorCode));
    }

    /// <summary>
    /// MAP 좌표계 물체에 원호 보간으로 이동시작
    /// 원호 시작점, 중심, 끝점을 지정해서 입력
    /// 종료 대기 없음
    /// </summary>
    /// <param name="deviceIndex">장치 index</param>
    /// <param name="mapIndex">MAP좌표계 index</param>
    /// <param name="XCentPositoin">원호 중심 x좌표</param>
    /// <param name="YCentPosition">원호 중심 y좌표</param>
    /// <param name="XEndPosition">원호 끝점 x좌표</param>
    /// <param name="YEndPosition">원호 끝점 y좌표</param>
    /// <param name="direction">원호 방향 (1:정방향, -1:역방향)</param>
    /// <param name="errorCode">에러코드</param>
    /// <returns>성공여부</returns>
    public static bool IxArcPToStart(int deviceIndex, int mapIndex, double XCentPositoin, double YCentPosition, double XEndPosition, double YEndPosition, int direction, ref int errorCode) {
      // nodeID 0 reaches the Pm calls when Devices[deviceIndex] is RT_Slave, ML2_Slave or
      // ML3_Slave.
      return(IxArcPToStart(deviceIndex, 0, mapIndex, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction, ref errorCode));
    }

    /// <summary>
    /// MAP 좌표계 물체에 원호 보간으로 이동시작
    /// 원호 시작점, 중심, 끝점을 지정해서 입력
    /// 종료 대기 없음
    /// </summary>
    /// <param name="deviceIndex">장치 index</param>
    /// <param name="nodeID"> Node ID </param>
    /// <param name="mapIndex">MAP좌표계 index</param>
    /// <param name="XCentPositoin">원호 중심 x좌표</param>
    /// <param name="YCentPosition">원호 중심 y좌표</param>
    /// <param name="XEndPosition">원호 끝점 x좌표</param>
    /// <param name="YEndPosition">원호 끝점 y좌표</param>
    /// <param name="direction">원호 방향 (1:정방향, -1:역방향)</param>
    /// <param name="errorCode">에러코드</param>
    /// <returns>성공여부</returns>
    public static bool IxArcPToStart(int deviceIndex, int nodeID, int mapIndex, double XCentPositoin, double YCentPosition, double XEndPosition, double YEndPosition, int direction, ref int errorCode) {
      // Exceptions are caught below and logged under "IxArcPToStart" with mapIndex.
      try {
        // Unlisted device types skip the switch entirely, so the result then depends only on the
        // errorCode the caller passed in.
        switch(Devices[deviceIndex].DeviceType) {
          case DevType.cEIP:
            errorCode = cEIP.SafeNativeMethods.cemIxArcPToStart(mapIndex, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction);
            Log.Add(new LogInfo(mapIndex.ToString(), "cemIxArcPToStart", string.Format("XCentPositoin = {0}. YCentPosition = {1}. XEndPosition = {2}. YEndPosition = {3}. direction = {4}", XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction), errorCode, LogLevel.CMD));
            break;
          case DevType.PCI_Pulse:
            errorCode = CMM.SafeNativeMethods.cmmIxArcPToStart(mapIndex, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction);
            Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcPToStart", string.Format("XCentPositoin = {0}. YCentPosition = {1}. XEndPosition = {2}. YEndPosition = {3}. direction = {4}", XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction), errorCode, LogLevel.CMD));
            break;
          case DevType.RTEX:
            errorCode = RTEX.SafeNativeMethods.IxArcPToStart(Devices[deviceIndex].ID, mapIndex, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction);
            Log.Add(new LogInfo(mapIndex.ToString(), "IxArcPToStart", string.Format("deviceIndex = {0}. XCentPositoin = {1}. YCentPosition = {2}. XEndPosition = {3}. YEndPosition = {4}. direction = {5}", Devices[deviceIndex].ID, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction), errorCode, LogLevel.CMD));
            break;
          case DevType.MLink3:
            errorCode = MLink3.SafeNativeMethods.IxArcPToStart(Devices[deviceIndex].ID, mapIndex, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction);
            Log.Add(new LogInfo(mapIndex.ToString(), "IxArcPToStart", string.Format("deviceIndex = {0}. XCentPositoin = {1}. YCentPosition = {2}. XEndPosition = {3}. YEndPosition = {4}. direction = {5}", Devices[deviceIndex].ID, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction), errorCode, LogLevel.CMD));
            break;
          case DevType.SSCNET3:
            errorCode = SSCNET3.SafeNativeMethods.IxArcPToStart(Devices[deviceIndex].ID, mapIndex, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction);
            Log.Add(new LogInfo(mapIndex.ToString(), "IxArcPToStart", string.Format("deviceIndex = {0}. XCentPositoin = {1}. YCentPosition = {2}. XEndPosition = {3}. YEndPosition = {4}. direction = {5}", Devices[deviceIndex].ID, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction), errorCode, LogLevel.CMD));
            break;
          case DevType.MLink2:
            errorCode = MLink2.SafeNativeMethods.IxArcPToStart(Devices[deviceIndex].ID, mapIndex, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction);
            Log.Add(new LogInfo(mapIndex.ToString(), "IxArcPToStart", string.Format("deviceIndex = {0}. XCentPositoin = {1}. YCentPosition = {2}. XEndPosition = {3}. YEndPosition = {4}. direction = {5}", Devices[deviceIndex].ID, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction), errorCode, LogLevel.CMD));
            break;
          case DevType.EtherCAT:
            // EtherCAT returns its code through ref errorCode, so nothing is assigned from a
            // return value here.
            EtherCAT.SafeNativeMethods.ecmIxMot_ArcPos_A_Start(Devices[deviceIndex].ID, mapIndex, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction, ref errorCode);
            // The value logged as netID is Devices[deviceIndex].ID, the same value other branches
            // label deviceIndex.
            Log.Add(new LogInfo(mapIndex.ToString(), "ecmIxMot_ArcPos_A_Start", string.Format("netID = {0}. XCentPositoin = {1}. YCentPosition = {2}. XEndPosition = {3}. YEndPosition = {4}. direction = {5}", Devices[deviceIndex].ID, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction), errorCode, LogLevel.CMD));
            break;
          case DevType.RT_Slave:
            // RT_Slave goes through the RTEX library's Pm call with nodeID, the same pattern as in
            // IxArcPStart.
            errorCode = RTEX.SafeNativeMethods.PmIxArcPToStart(Devices[deviceIndex].ID, nodeID, mapIndex, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction);
            Log.Add(new LogInfo(mapIndex.ToString(), "PmIxArcPToStart", string.Format("deviceIndex = {0}. nodeID = {1}. XCentPositoin = {2}. YCentPosition = {3}. XEndPosition = {4}. YEndPosition = {5}. direction = {6}", Devices[deviceIndex].ID, nodeID, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction), errorCode, LogLevel.CMD));
            break;
          case DevType.ML2_Slave:
            errorCode = MLink2.SafeNativeMethods.PmIxArcPToStart(Devices[deviceIndex].ID, nodeID, mapIndex, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction);
            Log.Add(new LogInfo(mapIndex.ToString(), "PmIxArcPToStart", string.Format("deviceIndex = {0}. nodeID = {1}. XCentPositoin = {2}. YCentPosition = {3}. XEndPosition = {4}. YEndPosition = {5}. direction = {6}", Devices[deviceIndex].ID, nodeID, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction), errorCode, LogLevel.CMD));
          break;
          case DevType.ML3_Slave:
            errorCode = MLink3.SafeNativeMethods.PmIxArcPToStart(Devices[deviceIndex].ID, nodeID, mapIndex, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction);
            Log.Add(new LogInfo(mapIndex.ToString(), "PmIxArcPToStart", string.Format("deviceIndex = {0}. nodeID = {1}. XCentPositoin = {2}. YCentPosition = {3}. XEndPosition = {4}. YEndPosition = {5}. direction = {6}", Devices[deviceIndex].ID, nodeID, XCentPositoin, YCentPosition, XEndPosition, YEndPosition, direction), errorCode, LogLevel.CMD));
            break;
        }
      }
      catch(Exception ex) {
        Log.Add(new LogInfo(mapIndex.ToString(), "IxArcPToStart", ex));
        return(false);
      }
      // The start is accepted only when errorCode is 0. The move runs on after this returns.
      return(errorCode == 0);
    }
    #endregion

    #region IxArc3P
    /// <summary>
    /// MAP 좌표계 물체에 원호 보간으로 이동시작
    /// 시작위치 대기
    /// 끝점 3점으로 원 구하고 시작좌표에서 끝점의 크기만큼 이동
    /// 종료 대기
    /// </summary>
    /// <param name="mapIndex">MAP좌표계 index</param>
    /// <param name="P2">원위 2번째 점 좌표</param>
    /// <param name="P3">원위 3번째 점 좌표</param>
    /// <param name="endAngle">이동 크기 (1:정방향, -1:역방향으로 움직이는 크기)</param>
    /// <param name="errorCode">에러코드</param>
    /// <returns>성공여부</returns>
    public static bool IxArc3P(int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode) {
      // P2 and P3 are passed through as given, with Device.DeviceIndex and nodeID 0. endAngle
      // carries both size and sign of the move.
      return(IxArc3P(Device.DeviceIndex, 0, mapIndex, P2, P3, endAngle, ref errorCode));
    }

    /// <summary>
    /// MAP 좌표계 물체에 원호 보간으로 이동시작
    /// 시작위치 대기
    /// 끝점 3점으로 원 구하고 시작좌표에서 끝점의 크기만큼 이동
    /// 종료 대기
    /// </summary>
    /// <param name="deviceIndex">장치 index</param>
    /// <param name="mapIndex">MAP좌표계 index</param>
    /// <param name="P2">원위 2번째 점 좌표</param>
    /// <param name="P3">원위 3번째 점 좌표</param>
    /// <param name="endAngle">이동 크기 (1:정방향, -1:역방향으로 움직이는 크기)</param>
    /// <param name="errorCode">에러코드</param>
    /// <returns>성공여부</returns>
    public static bool IxArc3P(int deviceIndex, int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode) {
      // Passes nodeID 0 with the given deviceIndex. The arrays and endAngle go through unchanged.
      return(IxArc3P(deviceIndex, 0, mapIndex, P2, P3, endAngle, ref errorCode));
    }
    #endregion 
  }
}
