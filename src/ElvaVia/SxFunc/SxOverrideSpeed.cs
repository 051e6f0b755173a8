/*
 * Applies a speed override to one axis of the controller at Devices[deviceIndex] and reports
 * success as errorCode == 0. The two short overloads forward to the full overload with device 0
 * and node 0 filled in. The full overload switches on DeviceType, issues the matching native
 * override call and logs it at command level. Only the three slave types use nodeID, and no speed
 * value is passed to any native call from here.
 */
using System;
using ElvaVia.CMM;
using ElvaVia.cEIP;
using ElvaVia.EtherCAT;
using ElvaVia.RTEX;
using ElvaVia.MLink2;
using ElvaVia.MLink3;
using ElvaVia.SSCNET3;

namespace ElvaVia
{
	public static partial class ZalmeRex
	{
        /// <summary>
        /// 디바이스 카드가 하나 일 때, 사용하실 수 있습니다.
        /// </summary>
        /// <param name="axisID">Zero-based axis index</param>
        /// <param name="errorCode">한국어 / English 결과코드</param>
        public static bool OverrideSpeed(int axisID, ref int errorCode)
        {
            // Targets the first device, with node 0.
            return OverrideSpeed(0, 0, axisID, ref errorCode);
        }

        /// <summary>
        /// 디바이스 카드를 두 장 이상 사용하는 경우 사용하실 수 있습니다.
        /// </summary>
        /// <param name="deviceIndex">사용할 디바이스 카드 Index</param>
        /// <param name="axisID">Zero-based axis index</param>
        /// <param name="errorCode">한국어 / English 결과코드</param>
        public static bool OverrideSpeed(int deviceIndex, int axisID, ref int errorCode)
        {
            // Node 0 reaches only the slave device types; the others ignore nodeID.
            return OverrideSpeed(deviceIndex, 0, axisID, ref errorCode);
        }

        /// <summary>
        /// 디바이스 카드를 두 장 이상 사용하는 경우 사용하실 수 있습니다.
        /// </summary>
        /// <param name="deviceIndex">사용할 디바이스 카드 Index</param>
        /// <param name="axisID">Zero-based axis index</param>
        /// <param name="errorCode">한국어 / English 결과코드</param>
        public static bool OverrideSpeed(int deviceIndex, int nodeID, int axisID, ref int errorCode)
		{
			try
			{
                switch (Devices[deviceIndex].DeviceType)
                {
					case DevType.cEIP:
						// Most cases take errorCode from the native call's return value. PCI_Pulse
						// and cEIP pass only axisID, while the network types also pass the
						// device's ID.
						errorCode = cEIP.SafeNativeMethods.cemOverrideSpeedSet(axisID);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, string.Format("axisID : {0}. cemOverrideSpeedSet", axisID), errorCode, LogLevel.CMD));
						break;
					case DevType.PCI_Pulse:
						errorCode = CMM.SafeNativeMethods.cmmOverrideSpeedSet(axisID);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, string.Format("axisID : {0}. cemOverrideSpeedSet", axisID), errorCode, LogLevel.CMD));
						break;
					case DevType.RTEX:
						errorCode = RTEX.SafeNativeMethods.OverrideSpeedSet(Devices[deviceIndex].ID, axisID);
						Log.Add(new LogInfo(Devices[deviceIndex].Name, "OverrideSpeedSet", string.Format("deviceID : {0}. axisID : {1}", Devices[deviceIndex].ID, axisID), errorCode, LogLevel.CMD));
						break;
					case DevType.MLink3:
						errorCode = MLink3.SafeNativeMethods.OverrideSpeedSet(Devices[deviceIndex].ID, axisID);
						Log.Add(new LogInfo(Devices[deviceIndex].Name, "OverrideSpeedSet", string.Format("deviceID : {0}. axisID : {1}", Devices[deviceIndex].ID, axisID), errorCode, LogLevel.CMD));
						break;
					case DevType.SSCNET3:
						errorCode = SSCNET3.SafeNativeMethods.OverrideSpeedSet(Devices[deviceIndex].ID, axisID);
						Log.Add(new LogInfo(Devices[deviceIndex].Name, "OverrideSpeedSet", string.Format("deviceID : {0}. axisID : {1}", Devices[deviceIndex].ID, axisID), errorCode, LogLevel.CMD));
						break;
					case DevType.MLink2:
						errorCode = MLink2.SafeNativeMethods.OverrideSpeedSet(Devices[deviceIndex].ID, axisID);
						Log.Add(new LogInfo(Devices[deviceIndex].Name, "OverrideSpeedSet", string.Format("deviceID : {0}. axisID : {1}", Devices[deviceIndex].ID, axisID), errorCode, LogLevel.CMD));
						break;
					case DevType.EtherCAT:
						// Here the native call writes errorCode by ref instead of returning it, so
						// the same errorCode == 0 test below applies.
						EtherCAT.SafeNativeMethods.ecmSxMot_OverrideSpeed(Devices[deviceIndex].ID, axisID, ref errorCode);
						Log.Add(new LogInfo(Devices[deviceIndex].Name, "netID", string.Format("deviceID : {0}. axisID : {1}", Devices[deviceIndex].ID, axisID), errorCode, LogLevel.CMD));
						break;
                    case DevType.RT_Slave:
                        // Slave types additionally address a node, passing nodeID between the
                        // device ID and axisID.
                        errorCode = RTEX.SafeNativeMethods.PmOverrideSpeedSet(Devices[deviceIndex].ID, nodeID, axisID);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmOverrideSpeedSet", string.Format("deviceID : {0}. nodeID : {1}. axisID : {2}", Devices[deviceIndex].ID, nodeID, axisID), errorCode, LogLevel.CMD));
                        break;
                    case DevType.ML2_Slave:
                        errorCode = MLink2.SafeNativeMethods.PmOverrideSpeedSet(Devices[deviceIndex].ID, nodeID, axisID);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmOverrideSpeedSet", string.Format("deviceID : {0}. nodeID : {1}. axisID : {2}", Devices[deviceIndex].ID, nodeID, axisID), errorCode, LogLevel.CMD));
                        break;
                    case DevType.ML3_Slave:
                        errorCode = MLink3.SafeNativeMethods.PmOverrideSpeedSet(Devices[deviceIndex].ID, nodeID, axisID);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmOverrideSpeedSet", string.Format("deviceID : {0}. nodeID : {1}. axisID : {2}", Devices[deviceIndex].ID, nodeID, axisID), errorCode, LogLevel.CMD));
                        break;
                }
                // A DeviceType with no case leaves errorCode as passed in, so the result then
                // reflects the caller's value: passing 0 yields true.
                return errorCode == 0;
			}
			catch (Exception e)
			{
                // errorCode is not changed here. It keeps its incoming value, or whatever a native
                // call already wrote before the exception, and the method still returns false.
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "OverrideSpeedSet", e));
                return false;
            }
		}
		
	}
}
