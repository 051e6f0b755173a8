/*
 * Writes and reads a correction setting (mode, amount, velocity and control mask) for one axis.
 * The values go unchanged to the native library of the controller type at Devices[deviceIndex].
 * Setting is dispatched for PCI_Pulse, RTEX, MLink3, SSCNET3 and MLink2, but reading only for
 * PCI_Pulse. The other types fall through empty cases, so both methods return errorCode == 0 on
 * the caller's own errorCode and leave the ref outputs unchanged. Exceptions are logged and turned
 * into false without touching errorCode.
 */
using System;
using ElvaVia.CMM;
using ElvaVia.RTEX;
using ElvaVia.MLink2;
using ElvaVia.MLink3;
using ElvaVia.SSCNET3;
using ElvaVia.EtherCAT;

namespace ElvaVia
{
	public static partial class ZalmeRex
	{

        /// <summary>
        /// Passes the four correction arguments through untouched, and nodeID is not used by any
        /// case. cEIP and EtherCAT have empty cases, so for them a caller passing errorCode 0 gets
        /// true without any native call being made.
        /// </summary>
        public static bool SxSetCorrection(int deviceIndex, int nodeID, int axisID, int corrMode, double corrAmount, double corrVel, int controlMask, ref int errorCode)
        {
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.cEIP: //CEIP는 해당 명령이 없음.	
                        break;
                    case DevType.PCI_Pulse:
                        // PCI_Pulse addresses the axis alone; the network types below also pass
                        // the device's ID ahead of axisID.
                        errorCode = CMM.SafeNativeMethods.cmmSxSetCorrection(axisID, corrMode, corrAmount, corrVel, controlMask);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmmSxSetCorrection", string.Format("axisID : {0}. corrMode : {1}. corrAmount : {2}. corrVal : {3}. controlMask : {4}", axisID, corrMode, corrAmount, corrVel, controlMask), errorCode, LogLevel.CMD));
                        break;
                    case DevType.RTEX:
                        errorCode = RTEX.SafeNativeMethods.SxSetCorrection(Devices[deviceIndex].ID, axisID, corrMode, corrAmount, corrVel, controlMask);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxSetCorrection", string.Format("deviceID : {0}. axisID : {1}. corrMode : {2}. corrAmount : {3}. corrVal : {4}. controlMask : {5}", Devices[deviceIndex].ID, axisID, corrMode, corrAmount, corrVel, controlMask), errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink3:
                        errorCode = MLink3.SafeNativeMethods.SxSetCorrection(Devices[deviceIndex].ID, axisID, corrMode, corrAmount, corrVel, controlMask);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxSetCorrection", string.Format("deviceID : {0}. axisID : {1}. corrMode : {2}. corrAmount : {3}. corrVal : {4}. controlMask : {5}", Devices[deviceIndex].ID, axisID, corrMode, corrAmount, corrVel, controlMask), errorCode, LogLevel.CMD));
                        break;
                    case DevType.SSCNET3:
                        errorCode = SSCNET3.SafeNativeMethods.SxSetCorrection(Devices[deviceIndex].ID, axisID, corrMode, corrAmount, corrVel, controlMask);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxSetCorrection", string.Format("deviceID : {0}. axisID : {1}. corrMode : {2}. corrAmount : {3}. corrVal : {4}. controlMask : {5}", Devices[deviceIndex].ID, axisID, corrMode, corrAmount, corrVel, controlMask), errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink2:
                        errorCode = MLink2.SafeNativeMethods.SxSetCorrection(Devices[deviceIndex].ID, axisID, corrMode, corrAmount, corrVel, controlMask);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxSetCorrection", string.Format("deviceID : {0}. axisID : {1}. corrMode : {2}. corrAmount : {3}. corrVal : {4}. controlMask : {5}", Devices[deviceIndex].ID, axisID, corrMode, corrAmount, corrVel, controlMask), errorCode, LogLevel.CMD));
                        break;
                    case DevType.EtherCAT:
                        break;
                }
                // errorCode is assigned only in dispatched cases. The empty cEIP and EtherCAT
                // cases, and any type without a case, keep the incoming value.
                return errorCode == 0;
            }
            catch (Exception e)
            {
                // The catch leaves errorCode unchanged and returns false.
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxSetCorrection", e));
                return false;
            }
        }

        /// <summary>
        /// 0번 DLL 인스턴스 사용
        /// </summary>
        public static bool SxGetCorrection(int axisID, ref int corrMode, ref double corrAmount, ref double corrVel, ref int controlMask, ref int errorCode)
        {
            // Uses device 0 and node 0.
            return SxGetCorrection(0, 0, axisID, ref corrMode, ref corrAmount, ref corrVel, ref controlMask, ref errorCode);
        }

        /// <summary>
        /// deviceIndex 번째 DLL 인스턴스 사용
        /// </summary>
        public static bool SxGetCorrection(int deviceIndex, int axisID, ref int corrMode, ref double corrAmount, ref double corrVel, ref int controlMask, ref int errorCode)
        {
            // nodeID is fixed at 0; the full overload does not use it.
            return SxGetCorrection(deviceIndex, 0, axisID, ref corrMode, ref corrAmount, ref corrVel, ref controlMask, ref errorCode);
        }

        /// <summary>
        /// Only PCI_Pulse queries the native library, filling all four ref outputs and errorCode.
        /// Every other listed type breaks without a call, so the outputs keep what the caller
        /// passed in.
        /// </summary>
        public static bool SxGetCorrection(int deviceIndex, int nodeID, int axisID, ref int corrMode, ref double corrAmount, ref double corrVel, ref int controlMask, ref int errorCode)
		{
			try
			{
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.cEIP:		//CEIP는 해당 명령이 없음.	
						break;
					case DevType.PCI_Pulse:
						errorCode = CMM.SafeNativeMethods.cmmSxGetCorrection(axisID, ref corrMode, ref corrAmount, ref corrVel, ref controlMask);
                        // Logged after the call, so the record shows the values just read back
                        // rather than the caller's inputs.
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmmSxGetCorrection", string.Format("axisID : {0}. corrMode : {1}. corrAmount : {2}. corrVal : {3}. controlMask : {4}", axisID, corrMode, corrAmount, corrVel, controlMask), errorCode, LogLevel.CMD));
						break;
                    case DevType.RTEX:
                    case DevType.MLink2:
                    case DevType.MLink3:
                    case DevType.SSCNET3:   //지원하지 않는 명령입니다.
                        break;
					case DevType.EtherCAT:
						// 지원하지 않는 명령입니다.
						break;
                }
                // Example: a caller passing errorCode 0 for an RTEX device gets true with corrMode
                // and the other outputs untouched. A true result carries freshly read values only
                // for PCI_Pulse.
                return errorCode == 0;
            }
			catch (Exception e)
			{
                // errorCode keeps its value, and the ref outputs hold whatever they had when the
                // exception occurred.
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxGetCorrection", e));
                return false;
            }
		}
		
	}
}
