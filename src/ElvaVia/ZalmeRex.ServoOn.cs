/*
 * Resets servo alarms and reads the servo-on state of one axis, choosing the vendor native call by
 * the DeviceType of Devices[deviceIndex]. Several buses reset alarms as a pulse: write 1, wait 100
 * ms, then write 0. Servo-on reads compare the hardware value with the cached
 * axisInfo.servoOnState and log only when they differ; nothing here writes that cache back.
 * EtherCAT axes flagged as slave skip the native calls and work on the axis PDO objects instead.
 * The short overloads forward with deviceIndex 0 and nodeID 0, and any exception is logged and
 * turned into false.
 */
using System;
using System.Threading;

#region ElvaVia import
using CMM = ElvaVia.CMM;
using cEIP = ElvaVia.cEIP;
using RTEX = ElvaVia.RTEX;
using MLink2 = ElvaVia.MLink2;
using MLink3 = ElvaVia.MLink3;
using SSCNET3 = ElvaVia.SSCNET3;
using EtherCAT = ElvaVia.EtherCAT;
#endregion

namespace ElvaVia
{
    public static partial class ZalmeRex
    {
        #region Servo - GetServoOn()
        /// <summary>
        /// Returns true only when errorCode is 0 after the chosen branch. The EtherCAT slave branch
        /// and any device type without a case never assign errorCode, so for them the result
        /// depends on the value the caller passed in.
        /// </summary>
        public static bool ResetAlarm(int deviceIndex, int nodeID, int axisID, ref int errorCode)
        {
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    // Pulse reset: the reset input is raised to 1, held for about 100 ms, then
                    // released. The first call's errorCode is overwritten by the release call, so
                    // only the release decides the return value, though both calls are logged.
                    case DevType.cEIP:
                        errorCode = cEIP.SafeNativeMethods.cemGnAlarmReset(axisID, 1);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cemGnAlarmReset", String.Format("axisID : {0}. isReset : 1", axisID), errorCode, LogLevel.CMD));
                        Thread.Sleep(100);
                        errorCode = cEIP.SafeNativeMethods.cemGnAlarmReset(axisID, 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cemGnAlarmReset", String.Format("axisID : {0}. isReset : 0", axisID), errorCode, LogLevel.CMD));
                        break;
                    case DevType.PCI_Pulse:
                        errorCode = CMM.SafeNativeMethods.cmmGnSetAlarmRes(axisID, 1);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmmGnSetAlarmRes", String.Format("axisID : {0}. isReset : 1", axisID), errorCode, LogLevel.CMD));
                        Thread.Sleep(100);
                        errorCode = CMM.SafeNativeMethods.cmmGnSetAlarmRes(axisID, 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmmGnSetAlarmRes", String.Format("axisID : {0}. isReset : 0", axisID), errorCode, LogLevel.CMD));
                        break;
                    case DevType.RTEX:
                        // RTEX, MLink3, SSCNET3 and MLink2 reset with one call and no pulse,
                        // addressed by the device's ID plus axisID.
                        errorCode = RTEX.SafeNativeMethods.GnSetAlarmRes(Devices[deviceIndex].ID, axisID);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "GnSetAlarmRes", String.Format("deviceID : {0}. axisID : {1}", Devices[deviceIndex].ID, axisID), errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink3:
                        errorCode = MLink3.SafeNativeMethods.GnSetAlarmRes(Devices[deviceIndex].ID, axisID);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "GnSetAlarmRes", String.Format("deviceID : {0}. axisID : {1}", Devices[deviceIndex].ID, axisID), errorCode, LogLevel.CMD));
                        break;
                    case DevType.SSCNET3:
                        errorCode = SSCNET3.SafeNativeMethods.GnSetAlarmRes(Devices[deviceIndex].ID, axisID);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "GnSetAlarmRes", String.Format("deviceID : {0}. axisID : {1}", Devices[deviceIndex].ID, axisID), errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink2:
                        errorCode = MLink2.SafeNativeMethods.GnSetAlarmRes(Devices[deviceIndex].ID, axisID);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "GnSetAlarmRes", String.Format("deviceID : {0}. axisID : {1}", Devices[deviceIndex].ID, axisID), errorCode, LogLevel.CMD));
                        break;
                    case DevType.EtherCAT:
                        // axisToIndex maps the hardware axisID to its position in axisList of the
                        // first motion entry. A missing key or bad index throws, which the catch
                        // below turns into false.
                        int axisIndex = Devices[deviceIndex].motionList[0].axisToIndex[axisID];
                        Info_Axis axisInfo = Devices[deviceIndex].motionList[0].axisList[axisIndex];

                        if (!axisInfo.info.isSlave)
                        {
                            // Non-slave EtherCAT axes go through the native reset, which reports
                            // its result through errorCode by ref.
                            EtherCAT.SafeNativeMethods.ecmSxCtl_ResetAlm(Devices[deviceIndex].ID, axisID, ref errorCode);
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecmSxCtl_ResetAlm", String.Format("deviceID : {0}. axisID : {1}", Devices[deviceIndex].ID, axisID), errorCode, LogLevel.CMD));
                        }
                        else
                        {
                            switch (axisInfo.info.servoType)
                            {
                                case Item.ServoType.ETS_MC02P:
                                    // Slave ETS_MC02P axes pulse bit 7 of Control_Word: 0x000F |
                                    // 0x80 gives 0x008F, and 2 ms later 0x008F & ~0x80 gives
                                    // 0x000F again. outPDO is read from axisInfo again before
                                    // clearing. Members are bound at run time through dynamic, so
                                    // a missing Control_Word throws into the catch. Other servo
                                    // types fall through and do nothing.
                                    dynamic outPDO = axisInfo.outPDO;
                                    outPDO.Control_Word |= 0x80;
                                    Thread.Sleep(2);
                                    outPDO = axisInfo.outPDO;
                                    outPDO.Control_Word &= ~(0x80);
                                    break;

                            }
                        }
                        break;

                    case DevType.RT_Slave:
                        // Slave device types also pass nodeID to address the axis, and use the
                        // same 1, 100 ms, 0 pulse as cEIP.
                        errorCode = RTEX.SafeNativeMethods.PmGnAlarmReset(Devices[deviceIndex].ID, nodeID, axisID, 1);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmGnAlarmReset", String.Format("deviceID : {0}, nodeID : {1}, axisID : {2} value : 1", Devices[deviceIndex].ID, nodeID, axisID), errorCode, LogLevel.CMD));
                        Thread.Sleep(100);
                        errorCode = RTEX.SafeNativeMethods.PmGnAlarmReset(Devices[deviceIndex].ID, nodeID, axisID, 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmGnAlarmReset", String.Format("deviceID : {0}, nodeID : {1}, axisID : {2} value : 0", Devices[deviceIndex].ID, nodeID, axisID), errorCode, LogLevel.CMD));
                        break;

                    case DevType.ML2_Slave:
                        // Same pulse as RT_Slave, through the MLink2 library.
                        errorCode = MLink2.SafeNativeMethods.PmGnAlarmReset(Devices[deviceIndex].ID, nodeID, axisID, 1);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmGnAlarmReset", String.Format("deviceID : {0}, nodeID : {1}, axisID : {2} value : 1", Devices[deviceIndex].ID, nodeID, axisID), errorCode, LogLevel.CMD));
                        Thread.Sleep(100);
                        errorCode = MLink2.SafeNativeMethods.PmGnAlarmReset(Devices[deviceIndex].ID, nodeID, axisID, 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmGnAlarmReset", String.Format("deviceID : {0}, nodeID : {1}, axisID : {2} value : 0", Devices[deviceIndex].ID, nodeID, axisID), errorCode, LogLevel.CMD));
                        break;

                    case DevType.ML3_Slave:
                        // Same pulse as RT_Slave, through the MLink3 library.
                        errorCode = MLink3.SafeNativeMethods.PmGnAlarmReset(Devices[deviceIndex].ID, nodeID, axisID, 1);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmGnAlarmReset", String.Format("deviceID : {0}, nodeID : {1}, axisID : {2} value : 1", Devices[deviceIndex].ID, nodeID, axisID), errorCode, LogLevel.CMD));
                        Thread.Sleep(100);
                        errorCode = MLink3.SafeNativeMethods.PmGnAlarmReset(Devices[deviceIndex].ID, nodeID, axisID, 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmGnAlarmReset", String.Format("deviceID : {0}, nodeID : {1}, axisID : {2} value : 0", Devices[deviceIndex].ID, nodeID, axisID), errorCode, LogLevel.CMD));
                        break;
                }
                return errorCode == 0;
            }
            catch (Exception ex)
            {
                // Logs the exception under the device name and reports failure. errorCode keeps
                // whatever the last native call wrote before the throw.
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "ResetAlarm", ex));
                return false;
            }
        }

        public static bool GetServoOn(int axisID, ref int errorCode)
        {
            // Shorthand for device 0, node 0.
            return GetServoOn(0, 0, axisID, ref errorCode);
        }
        public static bool GetServoOn(int deviceIndex, int axisID, ref int errorCode)
        {
            // Shorthand for node 0 on the given device.
            return GetServoOn(deviceIndex, 0, axisID, ref errorCode);
        }
        /// <summary>
        /// The return value comes from retV == 1, not from errorCode, so a failed native call that
        /// leaves retV at 0 also reads as off. Callers must check errorCode to tell "off" from
        /// "error". retV starts at 0, so a device type with no case returns false.
        /// </summary>
        public static bool GetServoOn(int deviceIndex, int nodeID, int axisID, ref int errorCode)
        {
            try
            {
                int retV = 0;


                // The axis lookup runs before the switch, so every device type needs axisID
                // registered in motionList[0]. Otherwise the lookup throws and the method returns
                // false.
                int axisIndex = Devices[deviceIndex].motionList[0].axisToIndex[axisID];
                Info_Axis axisInfo = Devices[deviceIndex].motionList[0].axisList[axisIndex];
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.PCI_Pulse:
                        errorCode = CMM.SafeNativeMethods.cmmGnGetServoOn(axisID, ref retV);
                        // Logs only on a change against the cached state, so repeated polling of
                        // an unchanged axis adds no log entries.
                        if (axisInfo.servoOnState != (retV == 1))
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmmGnGetServoOn", String.Format("axisID : {0}. isOn : {1} → {2}", axisID, axisInfo.servoOnState, retV == 1), errorCode, LogLevel.SETUPCHANGE));

                        break;
                    case DevType.cEIP:
                        errorCode = cEIP.SafeNativeMethods.cemStReadMioStatuses(axisID, ref retV);
                        // Servo-on is bit 16 of the MIO status word. For example, 0x00010004 >> 16
                        // is 0x1, and & 0x1 gives 1 (on). 0x00000004 gives 0 (off).
                        retV = (retV >> 16) & 0x1;
                        if (axisInfo.servoOnState != (retV == 1))
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "cemStReadMioStatuses", String.Format("axisID : {0}. isOn : {1} → {2}", axisID, axisInfo.servoOnState, retV == 1), errorCode, LogLevel.SETUPCHANGE));

                        break;
                    case DevType.RTEX:
                        errorCode = RTEX.SafeNativeMethods.GnGetServoOn(Devices[deviceIndex].ID, axisID, ref retV);
                        if (axisInfo.servoOnState != (retV == 1))
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "GnGetServoOn", String.Format("deviceID : {0}. axisID : {1}. isOn : {2} → {3}", Devices[deviceIndex].ID, axisID, axisInfo.servoOnState, retV == 1), errorCode, LogLevel.SETUPCHANGE));

                        break;
                    case DevType.MLink3:
                        errorCode = MLink3.SafeNativeMethods.GnGetServoOn(Devices[deviceIndex].ID, axisID, ref retV);
                        if (axisInfo.servoOnState != (retV == 1))
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "GnGetServoOn", String.Format("deviceID : {0}. axisID : {1}. isOn : {2} → {3}", Devices[deviceIndex].ID, axisID, axisInfo.servoOnState, retV == 1), errorCode, LogLevel.SETUPCHANGE));
                        break;
                    case DevType.SSCNET3:
                        errorCode = SSCNET3.SafeNativeMethods.GnGetServoOn(Devices[deviceIndex].ID, axisID, ref retV);
                        if (axisInfo.servoOnState != (retV == 1))
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "GnGetServoOn", String.Format("deviceID : {0}. axisID : {1}. isOn : {2} → {3}", Devices[deviceIndex].ID, axisID, axisInfo.servoOnState, retV == 1), errorCode, LogLevel.SETUPCHANGE));
                        break;
                    case DevType.MLink2:
                        errorCode = MLink2.SafeNativeMethods.GnGetServoOn(Devices[deviceIndex].ID, axisID, ref retV);
                        if (axisInfo.servoOnState != (retV == 1))
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "GnGetServoOn", String.Format("deviceID : {0}. axisID : {1}. isOn : {2} → {3}", Devices[deviceIndex].ID, axisID, axisInfo.servoOnState, retV == 1), errorCode, LogLevel.SETUPCHANGE));
                        break;
                    case DevType.EtherCAT:
                        if (!axisInfo.info.isSlave)
                        {
                            // The flag is checked on Device, not on Devices[deviceIndex]. When
                            // GetSvOn is supported, the native bool is mapped to 1 or 0. Otherwise
                            // the state is taken from the axis flags.
                            if (Device.supportedFunction.HasFlag(SupportedFunction.GetSvOn))
                            {
                                retV = EtherCAT.SafeNativeMethods.ecmSxCtl_GetSvon(Devices[deviceIndex].ID, axisID, ref errorCode) ? 1 : 0;
                            }
                            else
                            {
                                UInt16 flags = EtherCAT.SafeNativeMethods.ecmSxSt_GetFlags(Devices[deviceIndex].ID, axisID, ref errorCode);
                                // Servo-on is bit 2 of the flags. 0x0005 >> 2 is 1, and & 1 gives
                                // 1 (on). 0x0003 >> 2 is 0, so off.
                                retV = (flags >> 2) & 0x001;
                            }
                        }
                        else
                        {
                            // A slave axis with connectState 0 returns early with the fixed
                            // errorCode -80100 and writes no log entry, because its PDO data
                            // cannot be read yet.
                            if (axisInfo.connectState == 0)
                            {
                                errorCode = -80100;//EtherCAT의 SoftwerReseationErrorID
                                return false;
                            }
                            // Bit 2 of the slave's Status_Word: 0x0237 >> 2 is 0x8D, and & 1 gives
                            // 1 (on).
                            retV = (axisInfo.inPDO.Status_Word >> 2) & 0x0001;
                        }
                        // All three EtherCAT paths log under the ecmSxSt_GetFlags name and at
                        // LogLevel.ALL, not SETUPCHANGE as the other buses do.
                        if (axisInfo.servoOnState != (retV == 1))
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecmSxSt_GetFlags", String.Format("netID : {0}. axisID : {1}. isOn : {2} → {3}", Devices[deviceIndex].ID, axisID, axisInfo.servoOnState, retV == 1), errorCode, LogLevel.ALL));
                        break;
                    case DevType.ML2_Slave:
                        // Slave device types address the axis by device ID, nodeID and axisID.
                        errorCode = MLink2.SafeNativeMethods.PmGnGetServoOn(Devices[deviceIndex].ID, nodeID, axisID, ref retV);
                        if (axisInfo.servoOnState != (retV == 1))
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmGnGetServoOn", String.Format("deviceID : {0}. nodeID : {1}. axisID : {2}. isOn : {3} → {4}", Devices[deviceIndex].ID, nodeID, axisID, axisInfo.servoOnState, retV == 1), errorCode, LogLevel.ALL));
                        break;
                    case DevType.ML3_Slave:
                        errorCode = MLink3.SafeNativeMethods.PmGnGetServoOn(Devices[deviceIndex].ID, nodeID, axisID, ref retV);
                        if (axisInfo.servoOnState != (retV == 1))
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmGnGetServoOn", String.Format("deviceID : {0}. nodeID : {1}. axisID : {2}. isOn : {3} → {4}", Devices[deviceIndex].ID, nodeID, axisID, axisInfo.servoOnState, retV == 1), errorCode, LogLevel.ALL));
                        break;
                    case DevType.RT_Slave:
                        errorCode = RTEX.SafeNativeMethods.PmGnGetServoOn(Devices[deviceIndex].ID, nodeID, axisID, ref retV);
                        if (axisInfo.servoOnState != (retV == 1))
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmGnGetServoOn", String.Format("deviceID : {0}. nodeID : {1}. axisID : {2}. isOn : {3} → {4}", Devices[deviceIndex].ID, nodeID, axisID, axisInfo.servoOnState, retV == 1), errorCode, LogLevel.ALL));
                        break;
                }
                // Only exactly 1 counts as on. Any other value, including a nonzero native value
                // other than 1, reads as off.
                return retV == 1;
            }
            catch (Exception ex)
            {
                // Logs the exception and reports the servo as off. errorCode is left as the last
                // native call set it.
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "GetServoOn", ex));
                return false;
            }
        }
        #endregion
        #region Servo - SetServoOn()
        public static bool SetServoOn(int axisID, bool enable, ref int errorCode)
        {
            // Shorthand for device 0, node 0, forwarding enable unchanged.
            return SetServoOn(0, 0, axisID, enable, ref errorCode);
        }
        public static bool SetServoOn(int deviceIndex, int axisID, bool enable, ref int errorCode)
        {
            // Shorthand for node 0 on the given device.
            return SetServoOn(deviceIndex, 0, axisID, enable, ref errorCode);
        }
        #endregion
    }
}
