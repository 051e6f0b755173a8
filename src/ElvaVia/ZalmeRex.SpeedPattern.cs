/*
 * Writes and reads one axis's speed profile (speed mode, working speed, acceleration and
 * deceleration, initial and end speed, and on some paths a jerk ratio). Each method switches on
 * the DeviceType of the entry in Devices and calls the matching native motion library. Every
 * native call is logged with its arguments and error code, and the methods return true only when
 * the last errorCode left standing is 0. In most multi-call branches the first nonzero code stops
 * the sequence, but the ML2_Slave, ML3_Slave and RT_Slave setter branches run all three calls and
 * keep only the last code. EtherCAT slave axes skip the library and write their values straight
 * into the drive's object dictionary over CoE SDO. Shorter overloads fill in the current device
 * index, node 0, or a minimum speed from the axis table, then forward to the full versions.
 */
using System;
using System.Windows.Forms;
using ElvaVia.CMM;
using ElvaVia.cEIP;

namespace ElvaVia
{
    public static partial class ZalmeRex
    {
        #region SpeedPattern
        /// <summary>
        /// Writes the speed profile for one axis on Devices[deviceIndex]. nodeID is used only by
        /// the three slave device types, and jerk only on the EtherCAT non-slave path. errorCode
        /// ends up holding the code of the last call made. Any exception is logged and turned into
        /// false. A DeviceType with no matching case leaves errorCode as the caller passed it.
        /// </summary>
        static public bool SetSpeedPattern(int deviceIndex, int nodeID, int axisID, int speedMode, double workSpeed, double accel, double decel, double initSpeed, double endSpeed, double jerk, ref int errorCode)
        {
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.PCI_Pulse:
                        // Initial speed is set first. A nonzero code returns at once, so the
                        // pattern and range are not written.
                        errorCode = ElvaVia.CMM.SafeNativeMethods.cmmSxOptSetIniSpeed(axisID, initSpeed);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmmSxOptSetIniSpeed", string.Format("axisID : {0}. initSpeed : {1}", axisID, initSpeed), errorCode, LogLevel.SETUPCHANGE));
                        if (errorCode != 0) return false;

                        // Only runs after the initial speed succeeded. On failure the range call
                        // below is skipped.
                        errorCode = ElvaVia.CMM.SafeNativeMethods.cmmCfgSetSpeedPattern(axisID, speedMode, workSpeed, accel, decel);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmmCfgSetSpeedPattern", string.Format("axisID : {0}. speedMode : {1}. workSpeed : {2}. accel : {3}. decel : {4}", axisID, speedMode, workSpeed, accel, decel), errorCode, LogLevel.SETUPCHANGE));
                        if (errorCode != 0) return false;

                        // endSpeed is passed as the upper speed range, and this call's code
                        // becomes the method's result.
                        errorCode = ElvaVia.CMM.SafeNativeMethods.cmmCfgSetSpeedRange(axisID, endSpeed);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmmCfgSetSpeedRange", string.Format("axisID : {0}. maxSpeed : {1}", axisID, endSpeed), errorCode, LogLevel.SETUPCHANGE));
                        break;
                    case DevType.cEIP:
                        // Same three-step order and early exits as PCI_Pulse, routed to the cEIP
                        // library.
                        errorCode = ElvaVia.cEIP.SafeNativeMethods.cemSxOptIniSpeed_Set(axisID, initSpeed);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cemSxOptIniSpeed_Set", string.Format("axisID : {0}. initSpeed : {1}", axisID, initSpeed), errorCode, LogLevel.SETUPCHANGE));
                        if (errorCode != 0) return false;

                        errorCode = ElvaVia.cEIP.SafeNativeMethods.cemCfgSpeedPattern_Set(axisID, speedMode, workSpeed, accel, decel);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cemCfgSpeedPattern_Set", string.Format("axisID : {0}. speedMode : {1}. workSpeed : {2}. accel : {3}. decel : {4}", axisID, speedMode, workSpeed, accel, decel), errorCode, LogLevel.SETUPCHANGE));
                        if (errorCode != 0) return false;

                        errorCode = ElvaVia.cEIP.SafeNativeMethods.cemCfgSpeedRange_Set(axisID, endSpeed);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cemCfgSpeedRange_Set", string.Format("axisID : {0}. maxSpeed : {1}", axisID, endSpeed), errorCode, LogLevel.SETUPCHANGE));
                        break;
                    case DevType.RTEX:
                        // RTEX takes every value in a single call keyed by the device ID, so there
                        // is no partial-write case here.
                        errorCode = ElvaVia.RTEX.SafeNativeMethods.CfgSetSpeedPattern(Devices[deviceIndex].ID, axisID, speedMode, workSpeed, accel, decel, initSpeed, endSpeed);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "CfgSetSpeedPattern", string.Format("deviceID : {0}. axisID : {1}. speedMode : {2}. workSpeed : {3}. accel : {4}. decel : {5}. init : {6}. end : {7}", Devices[deviceIndex].ID, axisID, speedMode, workSpeed, accel, decel, initSpeed, endSpeed), errorCode, LogLevel.SETUPCHANGE));
                        break;
                    case DevType.MLink3:
                        // Same single call as RTEX, on the MLink3 library.
                        errorCode = ElvaVia.MLink3.SafeNativeMethods.CfgSetSpeedPattern(Devices[deviceIndex].ID, axisID, speedMode, workSpeed, accel, decel, initSpeed, endSpeed);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "CfgSetSpeedPattern", string.Format("deviceID : {0}. axisID : {1}. speedMode : {2}. workSpeed : {3}. accel : {4}. decel : {5}. init : {6}. end : {7}", Devices[deviceIndex].ID, axisID, speedMode, workSpeed, accel, decel, initSpeed, endSpeed), errorCode, LogLevel.SETUPCHANGE));
                        break;
                    case DevType.SSCNET3:
                        // Same single call as RTEX, on the SSCNET3 library.
                        errorCode = ElvaVia.SSCNET3.SafeNativeMethods.CfgSetSpeedPattern(Devices[deviceIndex].ID, axisID, speedMode, workSpeed, accel, decel, initSpeed, endSpeed);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "CfgSetSpeedPattern", string.Format("deviceID : {0}. axisID : {1}. speedMode : {2}. workSpeed : {3}. accel : {4}. decel : {5}. init : {6}. end : {7}", Devices[deviceIndex].ID, axisID, speedMode, workSpeed, accel, decel, initSpeed, endSpeed), errorCode, LogLevel.SETUPCHANGE));
                        break;
                    case DevType.MLink2:
                        // Same single call as RTEX, on the MLink2 library.
                        errorCode = ElvaVia.MLink2.SafeNativeMethods.CfgSetSpeedPattern(Devices[deviceIndex].ID, axisID, speedMode, workSpeed, accel, decel, initSpeed, endSpeed);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "CfgSetSpeedPattern", string.Format("deviceID : {0}. axisID : {1}. speedMode : {2}. workSpeed : {3}. accel : {4}. decel : {5}. init : {6}. end : {7}", Devices[deviceIndex].ID, axisID, speedMode, workSpeed, accel, decel, initSpeed, endSpeed), errorCode, LogLevel.SETUPCHANGE));
                        break;
                    case DevType.EtherCAT:
                        // The axis is located through the first motion list only. axisToIndex
                        // turns the axis ID into a position in axisList.
                        int idx = Devices[deviceIndex].motionList[0].axisToIndex[axisID];
                        Info_Axis info = Devices[deviceIndex].motionList[0].axisList[idx];

                        // Axes that are not slaves go through the library. Slave axes get their
                        // values written object by object over SDO in the else branch.
                        if (!info.info.isSlave)
                        {
                            // This library reports through the ref errorCode rather than a return
                            // value. Its argument order puts initSpeed and endSpeed before
                            // workSpeed, unlike the other device types.
                            ElvaVia.EtherCAT.SafeNativeMethods.ecmSxCfg_SetSpeedPatt(Devices[deviceIndex].ID, axisID, speedMode, initSpeed, endSpeed, workSpeed, accel, decel, ref errorCode);
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecmSxCfg_SetSpeedPatt", string.Format("netID : {0}. speedMode : {1}. init : {2}. end : {3}. workSpeed : {4}. accel : {5}. decel : {6}", Devices[deviceIndex].ID, speedMode, initSpeed, endSpeed, workSpeed, accel, decel), errorCode, LogLevel.SETUPCHANGE));
                            if (errorCode != 0) return false;

                            // The jerk ratio is written only after the pattern succeeded, and its
                            // code becomes the method's result.
                            ElvaVia.EtherCAT.SafeNativeMethods.ecmSxCfg_SetJerkRatio(Devices[deviceIndex].ID, axisID, jerk, ref errorCode);
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecmSxCfg_SetJerkRatio", string.Format("netID : {0}. jerkRatio : {1}", Devices[deviceIndex].ID, jerk), errorCode, LogLevel.SETUPCHANGE));
                        }
                        else
                        {
                            // With connectState 0 no SDO is attempted. The method fails with
                            // errorCode -80100 and nothing is written.
                            if (info.connectState == 0)
                            {
                                errorCode = -80100;
                                return false;
                            }

                            // The SDO buffer is a 4-byte int, so workSpeed is truncated toward
                            // zero: 1500.9 is written as 1500 and -2.5 as -2.
                            int speedHex = (int)workSpeed;
                            // The object index is the base shifted by IndexOnSlave *
                            // PdoEntryOffset, so each IndexOnSlave gets its own index block. For
                            // example, IndexOnSlave 2 with PdoEntryOffset 0x800 gives 0x6081 +
                            // 0x1000 = 0x7081, while IndexOnSlave 0 uses 0x6081 itself.
                            ElvaVia.EtherCAT.EtherCAT_ref.ecSlv_WriteCoeSdo(Devices[deviceIndex].ID, info.info.physAddr, 0x6081 + info.IndexOnSlave * info.PdoEntryOffset, 0, 0, 4, ref speedHex, ref errorCode, LogLevel.SETUPCHANGE);
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecSlv_WriteCoeSdo", string.Format("netID : {0}. physAddr : {1}. index : {2}. subIndex : {3}. isComptAccess : {4}. size : 4. pBuf : {5}", Devices[deviceIndex].ID, info.info.physAddr, 0x6081 + info.IndexOnSlave * info.PdoEntryOffset, 0, AppState.isComptAccess, speedHex), errorCode, LogLevel.ALL));
                            // Error -5020 also sets connectState to 0, the value the check above
                            // refuses. Any nonzero code then returns false before the next object
                            // is written.
                            if (errorCode == -5020) info.connectState = 0;
                            if (errorCode != 0) return false;

                            // Acceleration follows the same truncation and offset rule, at the
                            // 0x6083-based index.
                            int accelHex = (int)accel;
                            ElvaVia.EtherCAT.EtherCAT_ref.ecSlv_WriteCoeSdo(Devices[deviceIndex].ID, info.info.physAddr, 0x6083 + info.IndexOnSlave * info.PdoEntryOffset, 0, 0, 4, ref accelHex, ref errorCode, LogLevel.SETUPCHANGE);
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecSlv_WriteCoeSdo", string.Format("netID : {0}. physAddr : {1}. index : {2}. subIndex : {3}. isComptAccess : {4}. size : 4. pBuf : {5}", Devices[deviceIndex].ID, info.info.physAddr, 0x6083 + info.IndexOnSlave * info.PdoEntryOffset, 0, AppState.isComptAccess, accelHex), errorCode, LogLevel.ALL));
                            // Same -5020 handling, so a failed acceleration write leaves
                            // deceleration unwritten.
                            if (errorCode == -5020) info.connectState = 0;
                            if (errorCode != 0) return false;

                            int decelHex = (int)decel; // 소수점 이하 표현 불가
                            // Deceleration goes to the 0x6084-based index with the same offset
                            // rule.
                            ElvaVia.EtherCAT.EtherCAT_ref.ecSlv_WriteCoeSdo(Devices[deviceIndex].ID, info.info.physAddr, 0x6084 + info.IndexOnSlave * info.PdoEntryOffset, 0, 0, 4, ref decelHex, ref errorCode, LogLevel.SETUPCHANGE);
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecSlv_WriteCoeSdo", string.Format("netID : {0}. physAddr : {1}. index : {2}. subIndex : {3}. isComptAccess : {4}. size : 4. pBuf : {5}", Devices[deviceIndex].ID, info.info.physAddr, 0x6084 + info.IndexOnSlave * info.PdoEntryOffset, 0, AppState.isComptAccess, decelHex), errorCode, LogLevel.ALL));
                            if (errorCode == -5020) info.connectState = 0;
                            if (errorCode != 0) return false;

                            // Only ETS_MC02P drives get speedMode written, as a 2-byte value at
                            // the 0x6086-based index. Other servo types leave it as it was.
                            switch (info.info.servoType)
                            {
                                case Item.ServoType.ETS_MC02P:
                                    int speedModeHex = speedMode;
                                    ElvaVia.EtherCAT.EtherCAT_ref.ecSlv_WriteCoeSdo(Devices[deviceIndex].ID, info.info.physAddr, 0x6086 + info.IndexOnSlave * info.PdoEntryOffset, 0, 0, 2, ref speedModeHex, ref errorCode, LogLevel.SETUPCHANGE);
                                    // Here only -5020 returns early. Any other nonzero code from
                                    // this write falls through to the final errorCode == 0 check
                                    // and still yields false.
                                    if (errorCode == -5020)
                                    {
                                        info.connectState = 0;
                                        return false;
                                    }
                                    break;
                            }
                        }
                        break;
                    case DevType.ML2_Slave:
                        // The slave branches run all three calls without stopping. Each assignment
                        // overwrites errorCode, so a failure in the first two is logged but only
                        // the range call's code decides the result.
                        errorCode = ElvaVia.MLink2.SafeNativeMethods.PmSxSetOptIniSpeed(Devices[deviceIndex].ID, nodeID, axisID, initSpeed);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmSxSetOptIniSpeed", string.Format("deviceID : {0}. nodeID : {1}. initSpeed : {2}", Devices[deviceIndex].ID, axisID, initSpeed), errorCode, LogLevel.SETUPCHANGE));

                        errorCode = ElvaVia.MLink2.SafeNativeMethods.PmCfgSetSpeedPattern(Devices[deviceIndex].ID, nodeID, axisID, speedMode, workSpeed, accel, decel);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmCfgSetSpeedPattern", string.Format("deviceID : {0}. nodeID : {1}. speedMode : {2}. workSpeed : {3}. accel : {4}. decel : {5}", Devices[deviceIndex].ID, nodeID, speedMode, workSpeed, accel, decel), errorCode, LogLevel.SETUPCHANGE));

                        // The range call takes an int, so endSpeed is truncated toward zero:
                        // 10000.6 becomes 10000.
                        errorCode = ElvaVia.MLink2.SafeNativeMethods.PmCfgSetSpeedRange(Devices[deviceIndex].ID, nodeID, axisID, (int)endSpeed);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmCfgSetSpeedRange", string.Format("deviceID : {0}. nodeID : {1}. maxPPS : {2}", Devices[deviceIndex].ID, nodeID, endSpeed), errorCode, LogLevel.SETUPCHANGE));
                        break;
                    case DevType.ML3_Slave:
                        // Same three calls with no early exit as ML2_Slave, on the MLink3 library.
                        errorCode = ElvaVia.MLink3.SafeNativeMethods.PmSxSetOptIniSpeed(Devices[deviceIndex].ID, nodeID, axisID, initSpeed);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmSxSetOptIniSpeed", string.Format("deviceID : {0}. nodeID : {1}. initSpeed : {2}", Devices[deviceIndex].ID, axisID, initSpeed), errorCode, LogLevel.SETUPCHANGE));

                        errorCode = ElvaVia.MLink3.SafeNativeMethods.PmCfgSetSpeedPattern(Devices[deviceIndex].ID, nodeID, axisID, speedMode, workSpeed, accel, decel);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmCfgSetSpeedPattern", string.Format("deviceID : {0}. nodeID : {1}. speedMode : {2}. workSpeed : {3}. accel : {4}. decel : {5}", Devices[deviceIndex].ID, nodeID, speedMode, workSpeed, accel, decel), errorCode, LogLevel.SETUPCHANGE));

                        errorCode = ElvaVia.MLink3.SafeNativeMethods.PmCfgSetSpeedRange(Devices[deviceIndex].ID, nodeID, axisID, (int)endSpeed);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmCfgSetSpeedRange", string.Format("deviceID : {0}. nodeID : {1}. maxPPS : {2}", Devices[deviceIndex].ID, nodeID, endSpeed), errorCode, LogLevel.SETUPCHANGE));
                        break;
                    case DevType.RT_Slave:
                        // Same three calls with no early exit as ML2_Slave, on the RTEX library.
                        errorCode = ElvaVia.RTEX.SafeNativeMethods.PmSxSetOptIniSpeed(Devices[deviceIndex].ID, nodeID, axisID, initSpeed);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmSxSetOptIniSpeed", string.Format("deviceID : {0}. nodeID : {1}. initSpeed : {2}", Devices[deviceIndex].ID, axisID, initSpeed), errorCode, LogLevel.SETUPCHANGE));

                        errorCode = ElvaVia.RTEX.SafeNativeMethods.PmCfgSetSpeedPattern(Devices[deviceIndex].ID, nodeID, axisID, speedMode, workSpeed, accel, decel);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmCfgSetSpeedPattern", string.Format("deviceID : {0}. nodeID : {1}. speedMode : {2}. workSpeed : {3}. accel : {4}. decel : {5}", Devices[deviceIndex].ID, nodeID, speedMode, workSpeed, accel, decel), errorCode, LogLevel.SETUPCHANGE));

                        errorCode = ElvaVia.RTEX.SafeNativeMethods.PmCfgSetSpeedRange(Devices[deviceIndex].ID, nodeID, axisID, (int)endSpeed);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmCfgSetSpeedRange", string.Format("deviceID : {0}. nodeID : {1}. maxPPS : {2}", Devices[deviceIndex].ID, nodeID, endSpeed), errorCode, LogLevel.SETUPCHANGE));
                        break;
                }

                // Reached by every branch that did not return early. For an unmatched device type
                // it reports the caller's incoming errorCode.
                return errorCode == 0;
            }
            catch (Exception e)
            {
                // The exception itself is logged under the name SpeedPattern_Set and the method
                // reports false, leaving errorCode as the last call set it.
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "SpeedPattern_Set", e));
                return false;
            }
        }

        /// <summary>
        /// Targets Device.DeviceIndex with node 0. The full overload's last double slot goes to a
        /// local and is discarded, so the caller never sees the PCI_Pulse minimum speed or the
        /// EtherCAT jerk ratio.
        /// </summary>
        static public bool GetSpeedPattern_T(int axisID, ref int speedMode, ref double workSpeed, ref double accel, ref double decel, ref double initSpeed, ref double maxSpeed, ref int errorCode)
        {
            double minSpeed = 0;
            return GetSpeedPattern_T(Device.DeviceIndex, 0, axisID, ref speedMode, ref workSpeed, ref accel, ref decel, ref initSpeed, ref maxSpeed, ref minSpeed, ref errorCode);
        }
        /// <summary>
        /// Same as above with an explicit device index. endSpeed receives the upper speed, and the
        /// last slot is discarded.
        /// </summary>
        static public bool GetSpeedPattern_T(int deviceIndex, int axisID, ref int speedMode, ref double workSpeed, ref double accel, ref double decel, ref double initSpeed, ref double endSpeed, ref int errorCode)
        {
            double minSpeed = 0;
            return GetSpeedPattern_T(deviceIndex, 0, axisID, ref speedMode, ref workSpeed, ref accel, ref decel, ref initSpeed, ref endSpeed, ref minSpeed, ref errorCode);
        }
        /// <summary>
        /// Passes nodeID through for the slave device types, and again drops the last double slot.
        /// </summary>
        static public bool GetSpeedPattern_T(int deviceIndex, int nodeID, int axisID, ref int speedMode, ref double workSpeed, ref double accel, ref double decel, ref double initSpeed, ref double maxSpeed, ref int errorCode)
        {
            double minSpeed = 0;
            return GetSpeedPattern_T(deviceIndex, nodeID, axisID, ref speedMode, ref workSpeed, ref accel, ref decel, ref initSpeed, ref maxSpeed, ref minSpeed, ref errorCode);
        }
        /// <summary>
        /// Reads the profile back in time form (accelTime, decelTime), using the same device-type
        /// dispatch as SetSpeedPattern. The jerk slot does double duty: PCI_Pulse fills it from the
        /// speed-range call, whose log labels it minSpeed, and EtherCAT fills it with the jerk
        /// ratio. Other types leave it unchanged. Multi-step branches return false at the first
        /// nonzero code, so outputs from later steps keep their incoming values.
        /// </summary>
        static public bool GetSpeedPattern_T(int deviceIndex, int nodeID, int axisID, ref int speedMode, ref double workSpeed, ref double accelTime, ref double decelTime, ref double initSpeed, ref double endSpeed, ref double jerk, ref int errorCode)
        {
            try
            {
                // Receives the int range from the slave libraries before it is widened into
                // endSpeed.
                int tmp = 0;
                // Holds each step's success so a failing step can return immediately.
                bool result = false;
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.PCI_Pulse:
                        // Initial speed is read first. If it fails, the pattern and range outputs
                        // are left untouched.
                        errorCode = ElvaVia.CMM.SafeNativeMethods.cmmSxOptGetIniSpeed(axisID, ref initSpeed);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmmSxOptGetIniSpeed", string.Format("initSpeed : {0}", initSpeed), errorCode, LogLevel.ALL));
                        result = (errorCode == 0); if (!result) return result;

                        errorCode = ElvaVia.CMM.SafeNativeMethods.cmmCfgGetSpeedPattern_T(axisID, ref speedMode, ref workSpeed, ref accelTime, ref decelTime);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmmCfgGetSpeedPattern_T", string.Format("speedMode : {0}. workSpeed : {1}. accelTime : {2}. decelTime : {3}", speedMode, workSpeed, accelTime, decelTime), errorCode, LogLevel.ALL));
                        result = (errorCode == 0); if (!result) return result;

                        // The first value of the range goes into jerk and the second into
                        // endSpeed.
                        errorCode = ElvaVia.CMM.SafeNativeMethods.cmmCfgGetSpeedRange(axisID, ref jerk, ref endSpeed);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmmCfgGetSpeedRange", string.Format("minSpeed : {0}. maxSpeed : {1}", jerk, endSpeed), errorCode, LogLevel.ALL));
                        break;
                    case DevType.cEIP:
                        // Reading is not offered for cEIP. errorCode -1 makes the method return
                        // false with every output unchanged.
                        errorCode = -1; //Not Supported
                        break;
                    case DevType.RTEX:
                        // The bus types read all values in one call keyed by the device ID,
                        // including initSpeed and endSpeed.
                        errorCode = ElvaVia.RTEX.SafeNativeMethods.CfgGetSpeedPattern_T(Devices[deviceIndex].ID, axisID, ref speedMode, ref workSpeed, ref accelTime, ref decelTime, ref initSpeed, ref endSpeed);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "CfgGetSpeedPattern_T", string.Format("deviceID : {0}. speedMode : {1}. workSpeed : {2}. accelTime : {3}. decelTime : {4}. init : {5}. end : {6}", Devices[deviceIndex].ID, speedMode, workSpeed, accelTime, decelTime, initSpeed, endSpeed), errorCode, LogLevel.ALL));
                        break;
                    case DevType.MLink3:
                        errorCode = ElvaVia.MLink3.SafeNativeMethods.CfgGetSpeedPattern_T(Devices[deviceIndex].ID, axisID, ref speedMode, ref workSpeed, ref accelTime, ref decelTime, ref initSpeed, ref endSpeed);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "CfgGetSpeedPattern_T", string.Format("deviceID : {0}. speedMode : {1}. workSpeed : {2}. accelTime : {3}. decelTime : {4}. init : {5}. end : {6}", Devices[deviceIndex].ID, speedMode, workSpeed, accelTime, decelTime, initSpeed, endSpeed), errorCode, LogLevel.ALL));
                        break;
                    case DevType.SSCNET3:
                        errorCode = ElvaVia.SSCNET3.SafeNativeMethods.CfgGetSpeedPattern_T(Devices[deviceIndex].ID, axisID, ref speedMode, ref workSpeed, ref accelTime, ref decelTime, ref initSpeed, ref endSpeed);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "CfgGetSpeedPattern_T", string.Format("deviceID : {0}. speedMode : {1}. workSpeed : {2}. accelTime : {3}. decelTime : {4}. init : {5}. end : {6}", Devices[deviceIndex].ID, speedMode, workSpeed, accelTime, decelTime, initSpeed, endSpeed), errorCode, LogLevel.ALL));
                        break;
                    case DevType.MLink2:
                        errorCode = ElvaVia.MLink2.SafeNativeMethods.CfgGetSpeedPattern_T(Devices[deviceIndex].ID, axisID, ref speedMode, ref workSpeed, ref accelTime, ref decelTime, ref initSpeed, ref endSpeed);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "CfgGetSpeedPattern_T", string.Format("deviceID : {0}. speedMode : {1}. workSpeed : {2}. accelTime : {3}. decelTime : {4}. init : {5}. end : {6}", Devices[deviceIndex].ID, speedMode, workSpeed, accelTime, decelTime, initSpeed, endSpeed), errorCode, LogLevel.ALL));
                        break;
                    case DevType.EtherCAT:
                        // EtherCAT reports through the ref errorCode. Here too, initSpeed and
                        // endSpeed come before workSpeed in the argument list.
                        ElvaVia.EtherCAT.SafeNativeMethods.ecmSxCfg_GetSpeedPatt_Time(Devices[deviceIndex].ID, axisID, ref speedMode, ref initSpeed, ref endSpeed, ref workSpeed, ref accelTime, ref decelTime, ref errorCode);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecmSxCfg_SetSpeedPatt_Time", string.Format("netID : {0}. speedMode : {1}. init : {2}. end : {3}. workSpeed : {4}. accelTime : {5}. decelTime : {6}", Devices[deviceIndex].ID, speedMode, initSpeed, endSpeed, workSpeed, accelTime, decelTime), errorCode, LogLevel.ALL));
                        result = (errorCode == 0); if (!result) return result;

                        // The jerk ratio is the function's return value. It is read only after the
                        // pattern read succeeded, and its error code becomes the method's result.
                        jerk = ElvaVia.EtherCAT.SafeNativeMethods.ecmSxCfg_GetJerkRatio(Devices[deviceIndex].ID, axisID, ref errorCode);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecmSxCfg_GetJerkRatio", string.Format("netID : {0}. jerkRatio : {1}", Devices[deviceIndex].ID, jerk), errorCode, LogLevel.ALL));
                        break;
                    case DevType.ML2_Slave:
                        // Unlike the slave branches of the setter, these getter branches stop at
                        // the first failing call.
                        errorCode = ElvaVia.MLink2.SafeNativeMethods.PmSxGetOptIniSpeed(Devices[deviceIndex].ID, nodeID, axisID, ref initSpeed);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmSxGetOptIniSpeed", string.Format("deviceID : {0}. nodeID : {1}. initSpeed : {2}", Devices[deviceIndex].ID, axisID, initSpeed), errorCode, LogLevel.ALL));
                        result = (errorCode == 0); if (!result) return result;

                        errorCode = ElvaVia.MLink2.SafeNativeMethods.PmCfgGetSpeedPattern_T(Devices[deviceIndex].ID, nodeID, axisID, ref speedMode, ref workSpeed, ref accelTime, ref decelTime);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "CfgGetSpeedPattern_T", string.Format("deviceID : {0}. nodeID : {1}. speedMode : {2}. workSpeed : {3}. accelTime : {4}. decelTime : {5}", Devices[deviceIndex].ID, nodeID, speedMode, workSpeed, accelTime, decelTime), errorCode, LogLevel.ALL));
                        result = (errorCode == 0); if (!result) return result;

                        errorCode = ElvaVia.MLink2.SafeNativeMethods.PmCfgGetSpeedRange(Devices[deviceIndex].ID, nodeID, axisID, ref tmp);
                        // Widened from int, so endSpeed is always a whole number on the slave
                        // paths.
                        endSpeed = tmp;
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmCfgGetSpeedRange", string.Format("deviceID : {0}. nodeID : {1}. maxPPS : {2}", Devices[deviceIndex].ID, nodeID, endSpeed), errorCode, LogLevel.ALL));
                        break;
                    case DevType.ML3_Slave:
                        // Same three steps and early exits as ML2_Slave, on the MLink3 library.
                        errorCode = ElvaVia.MLink3.SafeNativeMethods.PmSxGetOptIniSpeed(Devices[deviceIndex].ID, nodeID, axisID, ref initSpeed);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmSxGetOptIniSpeed", string.Format("deviceID : {0}. nodeID : {1}. initSpeed : {2}", Devices[deviceIndex].ID, axisID, initSpeed), errorCode, LogLevel.ALL));
                        result = (errorCode == 0); if (!result) return result;

                        errorCode = ElvaVia.MLink3.SafeNativeMethods.PmCfgGetSpeedPattern_T(Devices[deviceIndex].ID, nodeID, axisID, ref speedMode, ref workSpeed, ref accelTime, ref decelTime);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "CfgGetSpeedPattern_T", string.Format("deviceID : {0}. nodeID : {1}. speedMode : {2}. workSpeed : {3}. accelTime : {4}. decelTime : {5}", Devices[deviceIndex].ID, nodeID, speedMode, workSpeed, accelTime, decelTime), errorCode, LogLevel.ALL));
                        result = (errorCode == 0); if (!result) return result;

                        errorCode = ElvaVia.MLink3.SafeNativeMethods.PmCfgGetSpeedRange(Devices[deviceIndex].ID, nodeID, axisID, ref tmp);
                        endSpeed = tmp;
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmCfgGetSpeedRange", string.Format("deviceID : {0}. nodeID : {1}. maxPPS : {2}", Devices[deviceIndex].ID, nodeID, endSpeed), errorCode, LogLevel.ALL));
                        break;
                    case DevType.RT_Slave:
                        // Same three steps and early exits as ML2_Slave, on the RTEX library.
                        errorCode = ElvaVia.RTEX.SafeNativeMethods.PmSxGetOptIniSpeed(Devices[deviceIndex].ID, nodeID, axisID, ref initSpeed);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmSxGetOptIniSpeed", string.Format("deviceID : {0}. nodeID : {1}. initSpeed : {2}", Devices[deviceIndex].ID, axisID, initSpeed), errorCode, LogLevel.ALL));
                        result = (errorCode == 0); if (!result) return result;

                        errorCode = ElvaVia.RTEX.SafeNativeMethods.PmCfgGetSpeedPattern_T(Devices[deviceIndex].ID, nodeID, axisID, ref speedMode, ref workSpeed, ref accelTime, ref decelTime);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "CfgGetSpeedPattern_T", string.Format("deviceID : {0}. nodeID : {1}. speedMode : {2}. workSpeed : {3}. accelTime : {4}. decelTime : {5}", Devices[deviceIndex].ID, nodeID, speedMode, workSpeed, accelTime, decelTime), errorCode, LogLevel.ALL));
                        result = (errorCode == 0); if (!result) return result;

                        errorCode = ElvaVia.RTEX.SafeNativeMethods.PmCfgGetSpeedRange(Devices[deviceIndex].ID, nodeID, axisID, ref tmp);
                        endSpeed = tmp;
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmCfgGetSpeedRange", string.Format("deviceID : {0}. nodeID : {1}. maxPPS : {2}", Devices[deviceIndex].ID, nodeID, endSpeed), errorCode, LogLevel.ALL));
                        break;
                }

                // Reports the code of the last call. For an unmatched device type this is whatever
                // errorCode held on entry.
                return errorCode == 0;
            }
            catch (Exception e)
            {
                // Exceptions from the native calls, the logging, or the Devices lookup end here,
                // and the method reports false.
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "GetSpeedPattern_T", e));
                return false;
            }
        }

        /// <summary>
        /// Convenience setter for the current Device with node 0. It finds the axis through
        /// Device.Motion.axisToIndex and passes that axis's stored axisSpeed at SetSpeed.Min as the
        /// final speed argument.
        /// </summary>
        static public bool SetSpeedPattern_T(int axisID, int speedMode, double workSpeed, double accel, double decel, double initSpeed, double maxSpeed, ref int errorCode)
        {
            Info_Axis axis = Device.Motion[Device.Motion.axisToIndex[axisID]];
            return SetSpeedPattern_T(Device.DeviceIndex, 0, axisID, speedMode, workSpeed, accel, decel, initSpeed, maxSpeed, axis.axisSpeed[(int)SetSpeed.Min], ref errorCode);
        }
        /// <summary>
        /// Same as above for an explicit device index. The minimum speed comes from that device's
        /// Motion table.
        /// </summary>
        static public bool SetSpeedPattern_T(int deviceIndex, int axisID, int speedMode, double workSpeed, double accel, double decel, double initSpeed, double endSpeed, ref int errorCode)
        {
            Info_Axis axis = Devices[deviceIndex].Motion[Devices[deviceIndex].Motion.axisToIndex[axisID]];
            return SetSpeedPattern_T(deviceIndex, 0, axisID, speedMode, workSpeed, accel, decel, initSpeed, endSpeed, axis.axisSpeed[(int)SetSpeed.Min], ref errorCode);
        }
        /// <summary>
        /// Despite the ref parameters, the values are forwarded by value, so the called setter
        /// cannot write them back to the caller. Only errorCode is shared.
        /// </summary>
        static public bool SetSpeedPattern_T(int deviceIndex, int nodeID, int axisID, ref int speedMode, ref double workSpeed, ref double accel, ref double decel, ref double initSpeed, ref double maxSpeed, ref int errorCode)
        {
            Info_Axis axis = Devices[deviceIndex].Motion[Devices[deviceIndex].Motion.axisToIndex[axisID]];
            return SetSpeedPattern_T(deviceIndex, nodeID, axisID, speedMode, workSpeed, accel, decel, initSpeed, maxSpeed, axis.axisSpeed[(int)SetSpeed.Min], ref errorCode);
        }
        #endregion
    }
}
