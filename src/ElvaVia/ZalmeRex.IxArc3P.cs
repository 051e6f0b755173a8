using System;
using ElvaVia.cEIP;
using ElvaVia.MLink2;
using ElvaVia.RTEX;
using ElvaVia.EtherCAT;
using ElvaVia.MLink3;
using ElvaVia.SSCNET3;

namespace ElvaVia
{
    public static partial class ZalmeRex
    {
        #region IxArc3P API
        /// <summary>
        /// Center P2(x,y) Point To P3(x,y) Point N Axes I/P Arc Interpolation Motion.
        /// Controller의 Device Index(DevIndex)를 제공합니다.
        /// </summary>
        /// <param name="deviceIndex">Controller Device Index</param>
        /// <param name="nodeID">ML-II 슬레이브 NodeID</param>
        /// <param name="mapIndex">mapIndex</param>
        /// <param name="P2">2번 점의 Map에 매핑된 좌표 값(x,y)</param>
        /// <param name="P3">3번 점의 Map에 매핑된 좌표 값(x,y)</param>
        /// <param name="endAngle">End Angle(Not Used (Not Used (Not Used))) 항상 -1</param>
        /// <param name="errorCode">에러 코드</param>
        /// <returns>에러 코드</returns>
        public static bool IxArc3P(int deviceIndex, int nodeID, int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode)
        {
            // Sends one arc command to the device at deviceIndex and chooses the native call from
            // its DeviceType. P2 and P3 must each hold at least two values, read as [0] = x and
            // [1] = y. Exceptions are logged and not rethrown, so the bool result is the only
            // failure signal the caller gets.
            try
            {
                // A device type with no case here, including the slave types that only the Start
                // variants handle, skips every native call and leaves errorCode as the caller
                // passed it. For example, an incoming errorCode of 0 makes the method return true
                // although no motion was commanded.
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.cEIP:
                        {
                            // cEIP and PCI_Pulse are addressed by mapIndex alone, without
                            // Devices[deviceIndex].ID. The x and y values are unpacked from the
                            // arrays, and the native return value becomes errorCode.
                            errorCode = ElvaVia.cEIP.SafeNativeMethods.cemIxArc3P(mapIndex, P2[0], P2[1], P3[0], P3[1], endAngle, isBlocking);
                            // The log entry is written after the native call, so it records the
                            // code that call returned.
                            Log.Add(new LogInfo(mapIndex.ToString(), "cemIxArc3P", $"P2_X = {P2[0]}. P2_Y = {P2[1]}. P3_X= {P3[0]}. P3_Y = {P3[1]}. endAngle = {endAngle}. isBlocking = 1", errorCode, LogLevel.CMD));
                        }
                        break;
                    case DevType.PCI_Pulse:
                        {
                            errorCode = ElvaVia.CMM.SafeNativeMethods.cmmIxArc3P(mapIndex, P2[0], P2[1], P3[0], P3[1], endAngle, isBlocking);
                            Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArc3P", $"P2_X = {P2[0]}. P2_Y = {P2[1]}. P3_X= {P3[0]}. P3_Y = {P3[1]}. endAngle = {endAngle}. isBlocking = 1", errorCode, LogLevel.CMD));
                        }
                        break;
                    case DevType.RTEX:
                        {
                            // The RTEX, MLink3, SSCNET3 and MLink2 paths pass the device ID and
                            // the whole P2 and P3 arrays. The log line indexes [0] and [1] only
                            // after the call. A one-element array can therefore reach the native
                            // call and then throw in the log line, and the result still reflects
                            // the native code.
                            errorCode = ElvaVia.RTEX.SafeNativeMethods.IxArc3P(Devices[deviceIndex].ID, mapIndex, P2, P3, endAngle, isBlocking);
                            Log.Add(new LogInfo(mapIndex.ToString(), "IxArc3P", $"deviceIndex = {Devices[deviceIndex].ID}. P2_X = {P2[0]}. P2_Y = {P2[1]}. P3_X  = {P3[0]}. P3_Y = {P3[1]}. endAngle = {endAngle}. isBlocking = 1", errorCode, LogLevel.CMD));
                        }
                        break;
                    case DevType.MLink3:
                        {
                            errorCode = ElvaVia.MLink3.SafeNativeMethods.IxArc3P(Devices[deviceIndex].ID, mapIndex, P2, P3, endAngle, isBlocking);
                            Log.Add(new LogInfo(mapIndex.ToString(), "IxArc3P", $"deviceIndex = {Devices[deviceIndex].ID}. P2_X = {P2[0]}. P2_Y = {P2[1]}. P3_X  = {P3[0]}. P3_Y = {P3[1]}. endAngle = {endAngle}. isBlocking = 1", errorCode, LogLevel.CMD));
                        }
                        break;
                    case DevType.SSCNET3:
                        {
                            errorCode = ElvaVia.SSCNET3.SafeNativeMethods.IxArc3P(Devices[deviceIndex].ID, mapIndex, P2, P3, endAngle, isBlocking);
                            Log.Add(new LogInfo(mapIndex.ToString(), "IxArc3P", $"deviceIndex = {Devices[deviceIndex].ID}. P2_X = {P2[0]}. P2_Y = {P2[1]}. P3_X  = {P3[0]}. P3_Y = {P3[1]}. endAngle = {endAngle}. isBlocking = 1", errorCode, LogLevel.CMD));
                        }
                        break;
                    case DevType.MLink2:
                        {
                            errorCode = ElvaVia.MLink2.SafeNativeMethods.IxArc3P(Devices[deviceIndex].ID, mapIndex, P2, P3, endAngle, isBlocking);
                            Log.Add(new LogInfo(mapIndex.ToString(), "IxArc3P", $"deviceIndex = {Devices[deviceIndex].ID}. P2_X = {P2[0]}. P2_Y = {P2[1]}. P3_X  = {P3[0]}. P3_Y = {P3[1]}. endAngle = {endAngle}. isBlocking = 1", errorCode, LogLevel.CMD));
                        }
                        break;
                    case DevType.EtherCAT:
                        {
                            // Only an isBlocking value of exactly 1 selects the blocking entry
                            // point. Any other value selects the _NB variant.
                            if(isBlocking == 1)
                            {
                                // The EtherCAT entry points report through ref errorCode rather
                                // than a return value, so errorCode is not assigned on this line.
                                ElvaVia.EtherCAT.SafeNativeMethods.ecmIxMot_Arc3P_R(Devices[deviceIndex].ID, mapIndex, P2[0], P2[1], P3[0], P3[1], endAngle, ref errorCode);
                                Log.Add(new LogInfo(mapIndex.ToString(), "ecmIxMot_Arc3P_R", $"netID = {Devices[deviceIndex].ID}. P2_X = {P2[0]}. P2_Y = {P2[1]}. P3_X= {P3[0]}. P3_Y = {P3[1]}. endAngle = {endAngle}", errorCode, LogLevel.CMD));
                            }
                            else
                            {
                                ElvaVia.EtherCAT.SafeNativeMethods.ecmIxMot_Arc3P_R_NB(Devices[deviceIndex].ID, mapIndex, P2[0], P2[1], P3[0], P3[1], endAngle, ref errorCode);
                                Log.Add(new LogInfo(mapIndex.ToString(), "ecmIxMot_Arc3P_R_NB", $"netID = {Devices[deviceIndex].ID}. P2_X = {P2[0]}. P2_Y = {P2[1]}. P3_X= {P3[0]}. P3_Y = {P3[1]}. endAngle = {endAngle}", errorCode, LogLevel.CMD));
                            }
                        }
                        break;
                }
            }
            catch (System.Exception e)
            {
                // errorCode keeps whatever it held when the exception occurred. If a bad
                // deviceIndex or a null or short array throws before any native call, that is the
                // caller's incoming value, and the result depends on it.
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArc3P", e));
            }

            // Only an error code of exactly 0 counts as success. Any nonzero code, negative or
            // positive, returns false.
            return errorCode == 0;
        }
        /// <summary>
        /// Center P2(x,y) Point To P3(x,y) Point N Axes I/P Arc Interpolation Motion Start.
        /// Non Block Mode Motion입니다.
        /// </summary>
        /// <param name="mapIndex">mapIndex</param>
        /// <param name="P2">2번 점의 Map에 매핑된 좌표 값(x,y)</param>
        /// <param name="P3">3번 점의 Map에 매핑된 좌표 값(x,y)</param>
        /// <param name="endAngle">End Angle(Not Used (Not Used (Not Used))) 항상 -1</param>
        /// <param name="errorCode">에러 코드</param>
        /// <returns>에러 코드</returns>
        public static bool IxArc3PStart(int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode)
        {
            // Uses the current Device.DeviceIndex and nodeID 0. nodeID only matters for the slave
            // device types.
            return IxArc3PStart(Device.DeviceIndex, 0, mapIndex, P2, P3, endAngle, ref errorCode);
        }
        /// <summary>
        /// Center P2(x,y) Point To P3(x,y) Point N Axes I/P Arc Interpolation Motion Start.
        /// Non Block Mode Motion입니다.
        /// Controller의 Device Index(DevIndex)를 제공합니다.
        /// </summary>
        /// <param name="deviceIndex">Controller Device Index</param>
        /// <param name="mapIndex">mapIndex</param>
        /// <param name="P2">2번 점의 Map에 매핑된 좌표 값(x,y)</param>
        /// <param name="P3">3번 점의 Map에 매핑된 좌표 값(x,y)</param>
        /// <param name="endAngle">End Angle(Not Used (Not Used (Not Used))) 항상 -1</param>
        /// <param name="errorCode">에러 코드</param>
        /// <returns>에러 코드</returns>
        public static bool IxArc3PStart(int deviceIndex, int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode)
        {
            // nodeID 0 is passed, so this overload suits master-side device types. A slave device
            // type would get node 0.
            return IxArc3PStart(deviceIndex, 0, mapIndex, P2, P3, endAngle, ref errorCode);
        }
        /// <summary>
        /// Center P2(x,y) Point To P3(x,y) Point N Axes I/P Arc Interpolation Motion Start.
        /// Non Block Mode Motion입니다.
        /// Controller의 Device Index(DevIndex), ML-II 슬레이브 NodeID를 제공합니다.
        /// </summary>
        /// <param name="deviceIndex">Controller Device Index</param>
        /// <param name="nodeID">ML-II 슬레이브 NodeID</param>
        /// <param name="mapIndex">mapIndex</param>
        /// <param name="P2">2번 점의 Map에 매핑된 좌표 값(x,y)</param>
        /// <param name="P3">3번 점의 Map에 매핑된 좌표 값(x,y)</param>
        /// <param name="endAngle">End Angle(Not Used (Not Used (Not Used))) 항상 -1</param>
        /// <param name="errorCode">에러 코드</param>
        /// <returns>에러 코드</returns>
        public static bool IxArc3PStart(int deviceIndex, int nodeID, int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode)
        {
            // The Start variants take no isBlocking argument in any path, and they also handle the
            // RT_Slave, ML2_Slave and ML3_Slave types that IxArc3P has no case for. Unmatched
            // types and exceptions behave as in IxArc3P, and the result comes from errorCode.
            try
            {

                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.cEIP:
                        {
                            // Unlike IxArc3P, this call passes no blocking flag. The Start entry
                            // points are called with coordinates and endAngle only.
                            errorCode = ElvaVia.cEIP.SafeNativeMethods.cemIxArc3PStart(mapIndex, P2[0], P2[1], P3[0], P3[1], endAngle);
                            Log.Add(new LogInfo(mapIndex.ToString(), "cemIxArc3PStart", $"P2_X = {P2[0]}. P2_Y = {P2[1]}. P3_X= {P3[0]}. P3_Y = {P3[1]}. endAngle = {endAngle}", errorCode, LogLevel.CMD));
                        }
                        break;
                    case DevType.PCI_Pulse:
                        {
                            errorCode = ElvaVia.CMM.SafeNativeMethods.cmmIxArc3PStart(mapIndex, P2[0], P2[1], P3[0], P3[1], endAngle);
                            Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArc3PStart", $"P2_X = {P2[0]}. P2_Y = {P2[1]}. P3_X= {P3[0]}. P3_Y = {P3[1]}. endAngle = {endAngle}", errorCode, LogLevel.CMD));
                        }
                        break;
                    case DevType.RTEX:
                        {
                            // As in IxArc3P, the whole arrays go to the native call first. A short
                            // array only throws afterwards, in the log line.
                            errorCode = ElvaVia.RTEX.SafeNativeMethods.IxArc3PStart(Devices[deviceIndex].ID, mapIndex, P2, P3, endAngle);
                            Log.Add(new LogInfo(mapIndex.ToString(), "IxArc3PStart", $"deviceIndex = {Devices[deviceIndex].ID}. P2_X = {P2[0]}. P2_Y = {P2[1]}. P3_X = {P3[0]}. P3_Y = {P3[1]}. endAngle = {endAngle}", errorCode, LogLevel.CMD));
                        }
                        break;
                    case DevType.MLink3:
                        {
                            errorCode = ElvaVia.MLink3.SafeNativeMethods.IxArc3PStart(Devices[deviceIndex].ID, mapIndex, P2, P3, endAngle);
                            Log.Add(new LogInfo(mapIndex.ToString(), "IxArc3PStart", $"deviceIndex = {Devices[deviceIndex].ID}. P2_X = {P2[0]}. P2_Y = {P2[1]}. P3_X = {P3[0]}. P3_Y = {P3[1]}. endAngle = {endAngle}", errorCode, LogLevel.CMD));
                        }
                        break;
                    case DevType.SSCNET3:
                        {
                            errorCode = ElvaVia.SSCNET3.SafeNativeMethods.IxArc3PStart(Devices[deviceIndex].ID, mapIndex, P2, P3, endAngle);
                            Log.Add(new LogInfo(mapIndex.ToString(), "IxArc3PStart", $"deviceIndex = {Devices[deviceIndex].ID}. P2_X = {P2[0]}. P2_Y = {P2[1]}. P3_X = {P3[0]}. P3_Y = {P3[1]}. endAngle = {endAngle}", errorCode, LogLevel.CMD));
                        }
                        break;
                    case DevType.MLink2:
                        {
                            errorCode = ElvaVia.MLink2.SafeNativeMethods.IxArc3PStart(Devices[deviceIndex].ID, mapIndex, P2, P3, endAngle);
                            Log.Add(new LogInfo(mapIndex.ToString(), "IxArc3PStart", $"deviceIndex = {Devices[deviceIndex].ID}. P2_X = {P2[0]}. P2_Y = {P2[1]}. P3_X = {P3[0]}. P3_Y = {P3[1]}. endAngle = {endAngle}", errorCode, LogLevel.CMD));
                        }
                        break;
                    case DevType.EtherCAT:
                        {
                            // EtherCAT has one Start entry point here, so isBlocking is not
                            // consulted. The error code comes back through ref.
                            ElvaVia.EtherCAT.SafeNativeMethods.ecmIxMot_Arc3P_R_Start(Devices[deviceIndex].ID, mapIndex, P2[0], P2[1], P3[0], P3[1], endAngle, ref errorCode);
                            Log.Add(new LogInfo(mapIndex.ToString(), "ecmIxMot_Arc3P_R_Start", $"netID = {Devices[deviceIndex].ID}. P2_X = {P2[0]}. P2_Y = {P2[1]}. P3_X = {P3[0]}. P3_Y = {P3[1]}. endAngle = {endAngle}", errorCode, LogLevel.CMD));
                        }
                        break;
                    // The slave types are the only paths that use nodeID. They unpack x and y
                    // instead of passing the arrays, so a short array throws before the native
                    // call and errorCode stays unchanged.
                    case DevType.RT_Slave:
                        {
                            // RT_Slave is served through the RTEX native methods, ML2_Slave
                            // through MLink2 and ML3_Slave through MLink3, each with the
                            // Pm-prefixed entry point.
                            errorCode = ElvaVia.RTEX.SafeNativeMethods.PmIxArc3PStart(Devices[deviceIndex].ID, nodeID, mapIndex, P2[0], P2[1], P3[0], P3[1], endAngle);
                            Log.Add(new LogInfo(mapIndex.ToString(), "PmIxArc3PStart", $"deviceIndex = {Devices[deviceIndex].ID}. nodeID = {nodeID}. P2_X = {P2[0]}. P2_Y = {P2[1]}. P3_X = {P3[0]}. P3_Y = {P3[1]}. endAngle = {endAngle}", errorCode, LogLevel.CMD));
                        }
                        break;
                    case DevType.ML2_Slave:
                        {
                            errorCode = ElvaVia.MLink2.SafeNativeMethods.PmIxArc3PStart(Devices[deviceIndex].ID, nodeID, mapIndex, P2[0], P2[1], P3[0], P3[1], endAngle);
                            Log.Add(new LogInfo(mapIndex.ToString(), "PmIxArc3PStart", $"deviceIndex = {Devices[deviceIndex].ID}. nodeID = {nodeID}. P2_X = {P2[0]}. P2_Y = {P2[1]}. P3_X = {P3[0]}. P3_Y = {P3[1]}. endAngle = {endAngle}", errorCode, LogLevel.CMD));
                        }
                        break;
                    case DevType.ML3_Slave:
                        {
                            errorCode = ElvaVia.MLink3.SafeNativeMethods.PmIxArc3PStart(Devices[deviceIndex].ID, nodeID, mapIndex, P2[0], P2[1], P3[0], P3[1], endAngle);
                            Log.Add(new LogInfo(mapIndex.ToString(), "PmIxArc3PStart", $"deviceIndex = {Devices[deviceIndex].ID}. nodeID = {nodeID}. P2_X = {P2[0]}. P2_Y = {P2[1]}. P3_X = {P3[0]}. P3_Y = {P3[1]}. endAngle = {endAngle}", errorCode, LogLevel.CMD));
                        }
                        break;
                }
            }
            catch (System.Exception e)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArc3PStart", e));
            }

            // Success again means exactly 0. After an exception thrown before any assignment, the
            // caller's incoming value decides the result.
            return errorCode == 0;
        }
        #endregion
        #region IxArc3PTo API
        /// <summary>
        /// Tangential Central P2(x,y) Point To P3(x,y) Point N Axes I/P Arc Interpolation Motion.
        /// 현재 Position이 호의 시작위치가 됨(Tangential한 Arc경로로 주변 10% 경로와 부드러운 연속성을 가짐)
        /// Controller의 Device Index(DevIndex)를 제공합니다.
        /// </summary>
        /// <param name="deviceIndex">Controller Device Index.</param>
        /// <param name="mapIndex">mapIndex</param>
        /// <param name="P2">2번 점의 Map에 매핑된 좌표 값(x,y)</param>
        /// <param name="P3">3번 점의 Map에 매핑된 좌표 값(x,y)</param>
        /// <param name="endAngle">End Angle(Not Used (Not Used (Not Used))) 항상 -1</param>
        /// <param name="errorCode">에러 코드</param>
        /// <returns>에러 코드</returns>
        public static bool IxArc3PTo(int deviceIndex, int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode)
        {
            // Forwards with nodeID 0, which matches the other two-index overloads.
            return IxArc3PTo(deviceIndex, 0, mapIndex, P2, P3, endAngle, ref errorCode);
        }
        /// <summary>
        /// Tangential Central P2(x,y) Point To P3(x,y) Point N Axes I/P Arc Interpolation Motion
        /// 현재 Position이 호의 시작위치가 됨(Tangential한 Arc경로로 주변 10% 경로와 부드러운 연속성을 가짐)
        /// </summary>
        /// <param name="mapIndex">mapIndex</param>
        /// <param name="P2">2번 점의 Map에 매핑된 좌표 값(x,y)</param>
        /// <param name="P3">3번 점의 Map에 매핑된 좌표 값(x,y)</param>
        /// <param name="endAngle">End Angle(Not Used (Not Used (Not Used))) 항상 -1</param>
        /// <param name="errorCode">에러 코드</param>
        /// <returns>에러 코드</returns>
        public static bool IxArc3PTo(int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode)
        {
            // Uses the current Device.DeviceIndex and nodeID 0.
            return IxArc3PTo(Device.DeviceIndex, 0, mapIndex, P2, P3, endAngle, ref errorCode);
        }
        /// <summary>
        /// Tangential Central P2(x,y) Point To P3(x,y) Point N Axes I/P Arc Interpolation Motion.
        /// 현재 Position이 호의 시작위치가 됨(Tangential한 Arc경로로 주변 10% 경로와 부드러운 연속성을 가짐)
        /// Controller의 Device Index(DevIndex)를 제공합니다.
        /// </summary>
        /// <param name="deviceIndex">Controller Device Index.</param>
        /// <param name="nodeID">ML-II 슬레이브 NodeID</param>
        /// <param name="mapIndex">mapIndex</param>
        /// <param name="P2">2번 점의 Map에 매핑된 좌표 값(x,y)</param>
        /// <param name="P3">3번 점의 Map에 매핑된 좌표 값(x,y)</param>
        /// <param name="endAngle">End Angle(Not Used (Not Used (Not Used))) 항상 -1</param>
        /// <param name="errorCode">에러 코드</param>
        /// <returns>에러 코드</returns>
        public static bool IxArc3PTo(int deviceIndex, int nodeID, int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode)
        {
            // This method has the same dispatch rules as IxArc3P: unmatched device types leave
            // errorCode untouched, and exceptions are logged and swallowed. The difference is the
            // EtherCAT path, which calls the _A entry points where IxArc3P calls the _R ones.
            try
            {

                // The slave device types have no case here, so they fall through with errorCode
                // unchanged.
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.cEIP:
                        {
                            // The cEIP and PCI_Pulse paths pass isBlocking to the native call and
                            // are addressed by mapIndex only.
                            errorCode = ElvaVia.cEIP.SafeNativeMethods.cemIxArc3PTo(mapIndex, P2[0], P2[1], P3[0], P3[1], endAngle, isBlocking);
                            Log.Add(new LogInfo(mapIndex.ToString(), "cemIxArc3PTo", $"P2_X = {P2[0]}. P2_Y = {P2[1]}. P3_X= {P3[0]}. P3_Y = {P3[1]}. endAngle = {endAngle}, isBlocking = 1", errorCode, LogLevel.CMD));
                        }
                        break;
                    case DevType.PCI_Pulse:
                        {
                            errorCode = ElvaVia.CMM.SafeNativeMethods.cmmIxArc3PTo(mapIndex, P2[0], P2[1], P3[0], P3[1], endAngle, isBlocking);
                            Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArc3PTo", $"P2_X = {P2[0]}. P2_Y = {P2[1]}. P3_X= {P3[0]}. P3_Y = {P3[1]}. endAngle = {endAngle}, isBlocking = 1", errorCode, LogLevel.CMD));
                        }
                        break;
                    case DevType.RTEX:
                        {
                            // The whole arrays are passed before the log line reads [0] and [1],
                            // as in IxArc3P.
                            errorCode = ElvaVia.RTEX.SafeNativeMethods.IxArc3PTo(Devices[deviceIndex].ID, mapIndex, P2, P3, endAngle, isBlocking);
                            Log.Add(new LogInfo(mapIndex.ToString(), "IxArc3PTo", $"deviceIndex = {Devices[deviceIndex].ID}. P2_X = {P2[0]}. P2_Y = {P2[1]}. P3_X = {P3[0]}. P3_Y = {P3[1]}. endAngle = {endAngle}. isBlocking = 1", errorCode, LogLevel.CMD));
                        }
                        break;
                    case DevType.MLink3:
                        {
                            errorCode = ElvaVia.MLink3.SafeNativeMethods.IxArc3PTo(Devices[deviceIndex].ID, mapIndex, P2, P3, endAngle, isBlocking);
                            Log.Add(new LogInfo(mapIndex.ToString(), "IxArc3PTo", $"deviceIndex = {Devices[deviceIndex].ID}. P2_X = {P2[0]}. P2_Y = {P2[1]}. P3_X = {P3[0]}. P3_Y = {P3[1]}. endAngle = {endAngle}. isBlocking = 1", errorCode, LogLevel.CMD));
                        }
                        break;
                    case DevType.SSCNET3:
                        {
                            errorCode = ElvaVia.SSCNET3.SafeNativeMethods.IxArc3PTo(Devices[deviceIndex].ID, mapIndex, P2, P3, endAngle, isBlocking);
                            Log.Add(new LogInfo(mapIndex.ToString(), "IxArc3PTo", $"deviceIndex = {Devices[deviceIndex].ID}. P2_X = {P2[0]}. P2_Y = {P2[1]}. P3_X = {P3[0]}. P3_Y = {P3[1]}. endAngle = {endAngle}. isBlocking = 1", errorCode, LogLevel.CMD));
                        }
                        break;
                    case DevType.MLink2:
                        {
                            errorCode = ElvaVia.MLink2.SafeNativeMethods.IxArc3PTo(Devices[deviceIndex].ID, mapIndex, P2, P3, endAngle, isBlocking);
                            Log.Add(new LogInfo(mapIndex.ToString(), "IxArc3PTo", $"deviceIndex = {Devices[deviceIndex].ID}. P2_X = {P2[0]}. P2_Y = {P2[1]}. P3_X = {P3[0]}. P3_Y = {P3[1]}. endAngle = {endAngle}. isBlocking = 1", errorCode, LogLevel.CMD));
                        }
                        break;
                    case DevType.EtherCAT:
                        {
                            // Only isBlocking == 1 selects ecmIxMot_Arc3P_A. Every other value
                            // selects the _NB variant.
                            if(isBlocking==1)
                            {
                                // The result is written through ref errorCode, not returned.
                                ElvaVia.EtherCAT.SafeNativeMethods.ecmIxMot_Arc3P_A(Devices[deviceIndex].ID, mapIndex, P2[0], P2[1], P3[0], P3[1], endAngle, ref errorCode);
                                Log.Add(new LogInfo(mapIndex.ToString(), "ecmIxMot_Arc3P_A", $"deviceIndex = {Devices[deviceIndex].ID}. P2_X = {P2[0]}. P2_Y = {P2[1]}. P3_X = {P3[0]}. P3_Y = {P3[1]}. endAngle = {endAngle}", errorCode, LogLevel.CMD));
                            }
                            else
                            {
                                ElvaVia.EtherCAT.SafeNativeMethods.ecmIxMot_Arc3P_A_NB(Devices[deviceIndex].ID, mapIndex, P2[0], P2[1], P3[0], P3[1], endAngle, ref errorCode);
                                Log.Add(new LogInfo(mapIndex.ToString(), "ecmIxMot_Arc3P_A_NB", $"deviceIndex = {Devices[deviceIndex].ID}. P2_X = {P2[0]}. P2_Y = {P2[1]}. P3_X = {P3[0]}. P3_Y = {P3[1]}. endAngle = {endAngle}", errorCode, LogLevel.CMD));
                            }
                        }
                        break;
                }
            }
            catch (System.Exception e)
            {
                // Logged under the method name with the exception. errorCode keeps the value it
                // held at the throw.
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArc3PTo", e));
            }

            // Returns true only for error code 0, which includes an untouched incoming 0.
            return errorCode == 0;
        }
        /// <summary>
        /// Tangential Center P2(x,y) Point To P3(x,y) Point N Axes I/P Arc Interpolation Motion Start.
        /// Non Block Mode Motion입니다.
        /// </summary>
        /// <param name="mapIndex">mapIndex</param>
        /// <param name="P2">2번 점의 Map에 매핑된 좌표 값(x,y)</param>
        /// <param name="P3">3번 점의 Map에 매핑된 좌표 값(x,y)</param>
        /// <param name="endAngle">End Angle(Not Used (Not Used (Not Used))) 항상 -1</param>
        /// <param name="errorCode">에러 코드</param>
        /// <returns>에러 코드</returns>
        public static bool IxArc3PToStart(int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode)
        {
            // Uses the current Device.DeviceIndex and nodeID 0.
            return IxArc3PToStart(Device.DeviceIndex, 0, mapIndex, P2, P3, endAngle, ref errorCode);
        }
        /// <summary>
        /// Tangential Center P2(x,y) Point To P3(x,y) Point N Axes I/P Arc Interpolation Motion Start.
        /// Non Block Mode Motion입니다.
        /// Controller의 Device Index(DevIndex)를 제공합니다.
        /// </summary>
        /// <param name="deviceIndex">Controller Device Index</param>
        /// <param name="mapIndex">mapIndex</param>
        /// <param name="P2">2번 점의 Map에 매핑된 좌표 값(x,y)</param>
        /// <param name="P3">3번 점의 Map에 매핑된 좌표 값(x,y)</param>
        /// <param name="endAngle">End Angle(Not Used (Not Used (Not Used))) 항상 -1</param>
        /// <param name="errorCode">에러 코드</param>
        /// <returns>에러 코드</returns>
        public static bool IxArc3PToStart(int deviceIndex, int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode)
        {
            // Forwards with nodeID 0.
            return IxArc3PToStart(deviceIndex, 0, mapIndex, P2, P3, endAngle, ref errorCode);
        }
        /// <summary>
        /// Tangential Center P2(x,y) Point To P3(x,y) Point N Axes I/P Arc Interpolation Motion Start.
        /// Non Block Mode Motion입니다.
        /// Controller의 Device Index(DevIndex), ML-II 슬레이브 NodeID를 제공합니다.
        /// </summary>
        /// <param name="deviceIndex">Controller Device Index</param>
        /// <param name="nodeID">ML-II 슬레이브 NodeID</param>
        /// <param name="mapIndex">mapIndex</param>
        /// <param name="P2">2번 점의 Map에 매핑된 좌표 값(x,y)</param>
        /// <param name="P3">3번 점의 Map에 매핑된 좌표 값(x,y)</param>
        /// <param name="endAngle">End Angle(Not Used (Not Used (Not Used))) 항상 -1</param>
        /// <param name="errorCode">에러 코드</param>
        /// <returns>에러 코드</returns>
        public static bool IxArc3PToStart(int deviceIndex, int nodeID, int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode)
        {
            // This method mirrors IxArc3PStart, including the three slave cases. Its EtherCAT path
            // calls ecmIxMot_Arc3P_A_Start instead of the _R_Start entry point.
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.cEIP:
                        {
                            // No blocking flag is passed on any Start path.
                            errorCode = ElvaVia.cEIP.SafeNativeMethods.cemIxArc3PToStart(mapIndex, P2[0], P2[1], P3[0], P3[1], endAngle);
                            Log.Add(new LogInfo(mapIndex.ToString(), "cemIxArc3PToStart", $"P2_X = {P2[0]}. P2_Y = {P2[1]}. P3_X= {P3[0]}. P3_Y = {P3[1]}. endAngle = {endAngle}", errorCode, LogLevel.CMD));
                        }
                        break;
                    case DevType.PCI_Pulse:
                        {
                            errorCode = ElvaVia.CMM.SafeNativeMethods.cmmIxArc3PToStart(mapIndex, P2[0], P2[1], P3[0], P3[1], endAngle);
                            Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArc3PToStart", $"P2_X = {P2[0]}. P2_Y = {P2[1]}. P3_X= {P3[0]}. P3_Y = {P3[1]}. endAngle = {endAngle}", errorCode, LogLevel.CMD));
                        }
                        break;
                    case DevType.RTEX:
                        {
                            // The device ID and whole arrays are passed, and [0] and [1] are read
                            // only when logging.
                            errorCode = ElvaVia.RTEX.SafeNativeMethods.IxArc3PToStart(Devices[deviceIndex].ID, mapIndex, P2, P3, endAngle);
                            Log.Add(new LogInfo(mapIndex.ToString(), "IxArc3PToStart", $"deviceIndex = {Devices[deviceIndex].ID}. P2_X = {P2[0]}. P2_Y = {P2[1]}. P3_X = {P3[0]}. P3_Y = {P3[1]}. endAngle = {endAngle}", errorCode, LogLevel.CMD));
                        }
                        break;
                    case DevType.MLink3:
                        {
                            errorCode = ElvaVia.MLink3.SafeNativeMethods.IxArc3PToStart(Devices[deviceIndex].ID, mapIndex, P2, P3, endAngle);
                            Log.Add(new LogInfo(mapIndex.ToString(), "IxArc3PToStart", $"deviceIndex = {Devices[deviceIndex].ID}. P2_X = {P2[0]}. P2_Y = {P2[1]}. P3_X = {P3[0]}. P3_Y = {P3[1]}. endAngle = {endAngle}", errorCode, LogLevel.CMD));
                        }
                        break;
                    case DevType.SSCNET3:
                        {
                            errorCode = ElvaVia.SSCNET3.SafeNativeMethods.IxArc3PToStart(Devices[deviceIndex].ID, mapIndex, P2, P3, endAngle);
                            Log.Add(new LogInfo(mapIndex.ToString(), "IxArc3PToStart", $"deviceIndex = {Devices[deviceIndex].ID}. P2_X = {P2[0]}. P2_Y = {P2[1]}. P3_X = {P3[0]}. P3_Y = {P3[1]}. endAngle = {endAngle}", errorCode, LogLevel.CMD));
                        }
                        break;
                    case DevType.MLink2:
                        {
                            errorCode = ElvaVia.MLink2.SafeNativeMethods.IxArc3PToStart(Devices[deviceIndex].ID, mapIndex, P2, P3, endAngle);
                            Log.Add(new LogInfo(mapIndex.ToString(), "IxArc3PToStart", $"deviceIndex = {Devices[deviceIndex].ID}. P2_X = {P2[0]}. P2_Y = {P2[1]}. P3_X = {P3[0]}. P3_Y = {P3[1]}. endAngle = {endAngle}", errorCode, LogLevel.CMD));
                        }
                        break;
                    case DevType.EtherCAT:
                        {
                            // There is a single EtherCAT Start entry point, independent of
                            // isBlocking, and errorCode comes back through ref.
                            ElvaVia.EtherCAT.SafeNativeMethods.ecmIxMot_Arc3P_A_Start(Devices[deviceIndex].ID, mapIndex, P2[0], P2[1], P3[0], P3[1], endAngle, ref errorCode);
                            Log.Add(new LogInfo(mapIndex.ToString(), "ecmIxMot_Arc3P_A_Start", $"netID = {Devices[deviceIndex].ID}. P2_X = {P2[0]}. P2_Y = {P2[1]}. P3_X = {P3[0]}. P3_Y = {P3[1]}. endAngle = {endAngle}", errorCode, LogLevel.CMD));
                        }
                        break;
                    // nodeID is used only in the slave cases. Coordinates are unpacked before the
                    // call, so short arrays throw before anything is sent.
                    case DevType.RT_Slave:
                        {
                            errorCode = ElvaVia.RTEX.SafeNativeMethods.PmIxArc3PToStart(Devices[deviceIndex].ID, nodeID, mapIndex, P2[0], P2[1], P3[0], P3[1], endAngle);
                            Log.Add(new LogInfo(mapIndex.ToString(), "PmIxArc3PToStart", $"deviceIndex = {Devices[deviceIndex].ID}. nodeID = {nodeID}. P2_X = {P2[0]}. P2_Y = {P2[1]}. P3_X = {P3[0]}. P3_Y = {P3[1]}. endAngle = {endAngle}", errorCode, LogLevel.CMD));
                        }
                        break;
                    case DevType.ML2_Slave:
                        {
                            errorCode = ElvaVia.MLink2.SafeNativeMethods.PmIxArc3PToStart(Devices[deviceIndex].ID, nodeID, mapIndex, P2[0], P2[1], P3[0], P3[1], endAngle);
                            Log.Add(new LogInfo(mapIndex.ToString(), "PmIxArc3PToStart", $"deviceIndex = {Devices[deviceIndex].ID}. nodeID = {nodeID}. P2_X = {P2[0]}. P2_Y = {P2[1]}. P3_X = {P3[0]}. P3_Y = {P3[1]}. endAngle = {endAngle}", errorCode, LogLevel.CMD));
                        }
                        break;
                    case DevType.ML3_Slave:
                        {
                            errorCode = ElvaVia.MLink3.SafeNativeMethods.PmIxArc3PToStart(Devices[deviceIndex].ID, nodeID, mapIndex, P2[0], P2[1], P3[0], P3[1], endAngle);
                            Log.Add(new LogInfo(mapIndex.ToString(), "PmIxArc3PToStart", $"deviceIndex = {Devices[deviceIndex].ID}. nodeID = {nodeID}. P2_X = {P2[0]}. P2_Y = {P2[1]}. P3_X = {P3[0]}. P3_Y = {P3[1]}. endAngle = {endAngle}", errorCode, LogLevel.CMD));
                        }
                        break;

                }
            }
            catch (System.Exception e)
            {
                // errorCode keeps the value it held when the exception occurred.
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArc3PToStart", e));
            }

            // Success means the error code is exactly 0.
            return errorCode == 0;
        }
        #endregion
        #region IxMapAxes API
        /// <summary>
        /// Set How Axes will be involved in an I/P coordinates System.
        /// </summary>
        /// <param name="mapIndex">mapIndex</param>
        /// <param name="mapMask">Cooordination I/P System Bit Pattern에 맵핑된 각 축의 타입 (x축: 양의 정수, y축: 음의 정수). 
        /// => axis에서 매핑할 축 번호(axis: 1, 2, 3, 4, 5, ...n),
        ///       mapMask = axis가 [-1~-n] 까지 순서대로 ex) S자 3D 원호 운동
        /// 대기상태인 DSP IMap을 취하고 IMap Buffer(array of map)에 데이터를 씁니다.
        /// 만약 coordination Map이 이미 존재한다면, mapMask는 모든 축이 결합된 것임.
        /// </param>
        /// <param name="errorCode">에러 코드</param>
        /// <returns>에러 코드</returns>
        public static bool IxMapAxes(int mapIndex, int mapMask, ref int errorCode)
        {
            // Uses the current Device.DeviceIndex and passes 0 both right after the device index
            // and right after mapMask, the same defaults the deviceIndex overload uses.
            return IxMapAxes(Device.DeviceIndex, 0, mapIndex, mapMask, 0, ref errorCode);
        }
        /// <summary>
        /// Set How Axes will be involved in an I/P coordinates System.
        /// Controller의 Device Index(DevIndex)를 제공합니다.
        /// </summary>
        /// <param name="deviceIndex">Controller Device Index.</param>
        /// <param name="mapIndex">mapIndex</param>
        /// <param name="mapMask">Cooordination I/P System Bit Pattern에 맵핑된 각 축의 타입 (x축: 양의 정수, y축: 음의 정수). 
        /// => axis에서 매핑할 축 번호(axis: 1, 2, 3, 4, 5, ...n),
        ///       mapMask = axis가 [-1~-n] 까지 순서대로 ex) S자 3D 원호 운동
        /// 대기상태인 DSP IMap을 취하고 IMap Buffer(array of map)에 데이터를 씁니다.
        /// 만약 coordination Map이 이미 존재한다면, mapMask는 모든 축이 결합된 것임.
        /// </param>
        /// <param name="errorCode">에러 코드</param>
        /// <returns>에러 코드</returns>
        public static bool IxMapAxes(int deviceIndex, int mapIndex, int mapMask, ref int errorCode)
        {
            // Passes 0 right after deviceIndex and 0 after mapMask, so this call and the overload
            // without a device index differ only in which device they address.
            return IxMapAxes(deviceIndex, 0, mapIndex, mapMask, 0, ref errorCode);
        }

        /// <summary>
        /// Set How Axes will be involved in an I/P coordinates System.
        /// Controller의 Device Index(DevIndex)를 제공합니다.
        /// </summary>
        /// <param name="deviceIndex">Controller Device Index.</param>
        /// <param name="mapIndex">mapIndex</param>
        /// <param name="mapMask">Cooordination I/P System Bit Pattern에 맵핑된 각 축의 타입 (x축: 양의 정수, y축: 음의 정수). 
        /// => axis에서 매핑할 축 번호(axis: 1, 2, 3, 4, 5, ...n),
        ///       mapMask = axis가 [-1~-n] 까지 순서대로 ex) S자 3D 원호 운동
        /// 대기상태인 DSP IMap을 취하고 IMap Buffer(array of map)에 데이터를 씁니다.
        /// 만약 coordination Map이 이미 존재한다면, mapMask는 모든 축이 결합된 것임.
        /// </param>
        /// <param name="ixMode">ix2 or ix3</param>
        /// <param name="errorCode">에러 코드</param>
        /// <returns>에러 코드</returns>
        public static bool IxMapAxes(int deviceIndex, int mapIndex, int mapMask, int ixMode, ref int errorCode)
        {
            // ixMode is passed through unchanged. The only value filled in here is the 0 after
            // deviceIndex.
            return IxMapAxes(deviceIndex, 0, mapIndex, mapMask, ixMode, ref errorCode);
        }
        #endregion
    }
}
