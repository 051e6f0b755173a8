/*
 * Sends speed-profile setup, digital I/O mode and usage settings, and multi-channel digital input
 * reads to the native library that matches each device's DevType, which is looked up through the
 * shared Devices list by deviceIndex. Each native call is followed by a Log entry that records the
 * call name, its arguments and the resulting code, so the log mirrors the command stream. Shorter
 * overloads fill in device index 0 and axis or node 0, then delegate to the fullest overload,
 * which holds the switch. Status comes back through a ref errorCode where 0 means success. Two
 * static events tell listeners about DIO mode and usage writes after they happen.
 */
using System;
using System.Collections.Generic;

using System.Drawing.Drawing2D;

using ElvaVia.CMM;
using ElvaVia.cEIP;
using ElvaVia.CNet;
using ElvaVia.EtherCAT;
using ElvaVia.MLink3;
using ElvaVia.MLink2;
using ElvaVia.RTEX;
using ElvaVia.CPSD;
using ElvaVia.LX;
using ElvaVia.DX;

namespace ElvaVia
{
    public static partial class ZalmeRex
    {

        /// <summary>
        /// Use this Set S-Curve function for following devices :
        /// 
        /// - PCI-Pulse
        /// - EtherCAT
        /// - RTEX-Slave
        /// - MLink3-Slave
        /// - MLink2-Slave
        /// </summary>
        /// <param name="deviceIndex">Zero based unique ID of target device</param>
        /// <param name="nodeID">Zero based unique ID of target node. Only relevant when using RTEX-Slave, MLink3-Slave or MLink2-Slave</param>
        /// <param name="axisID">Zero based unique ID of target axis</param>
        /// <param name="speedMode">Speed mode (0=Constant, 1=Symmetry, 2=Asymmetry)</param>
        /// <param name="workSpeed">Speed value</param>
        /// <param name="accelTime">Acceleration time (msec)</param>
        /// <param name="decelTime">Deceleration time (msec)</param>
        /// <param name="initSpeed">Initial speed value</param>
        /// <param name="endSpeed">Final speed value</param>
        /// <param name="jerk">Jerk ratio</param>
        /// <param name="errorCode">Returned error value</param>
        /// <returns>True for success</returns>
        static public bool SetSpeedPattern_T(int deviceIndex, int nodeID, int axisID, int speedMode, double workSpeed, double accelTime, double decelTime, double initSpeed, double endSpeed, double jerk, ref Int32 errorCode)
        {
            // Any exception thrown by the device lookup or a native call is caught below, and the
            // method then returns false whatever errorCode holds.
            try
            {
                // The DevType chooses which native library receives the profile. Only the three
                // slave cases read nodeID, and only the EtherCAT case reads jerk, so every other
                // type ignores those two arguments.
                switch (Devices[deviceIndex].DeviceType)
                {
                    // Pulse boards take the profile in three separate calls addressed by axisID
                    // alone, and endSpeed goes in as the axis speed range. Each call overwrites
                    // errorCode, so the return value reflects only the last call. A failure in
                    // either of the first two shows up only in its log entry.
                    case DevType.PCI_Pulse:
                        // Init Speed
                        errorCode = CMM.SafeNativeMethods.cmmSxOptSetIniSpeed(axisID, initSpeed);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmmSxOptSetIniSpeed", string.Format("initSpeed : {0}", initSpeed), errorCode, LogLevel.SETUPCHANGE));

                        // Speed pattern
                        errorCode = CMM.SafeNativeMethods.cmmCfgSetSpeedPattern_T(axisID, speedMode, workSpeed, accelTime, decelTime);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmmCfgSetSpeedPattern_T", string.Format("speedMode : {0}. workSpeed : {1}. accelTime : {2}. decelTime : {3}",
                            speedMode, workSpeed, accelTime, decelTime), errorCode, LogLevel.SETUPCHANGE));

                        // Max speed
                        errorCode = CMM.SafeNativeMethods.cmmCfgSetSpeedRange(axisID, endSpeed);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmmCfgSetSpeedRange", string.Format("maxSpeed : {0}", endSpeed), errorCode, LogLevel.SETUPCHANGE));
                        break;
                    case DevType.cEIP:
                        // No native call is made here; errorCode is set straight to -1, so this
                        // device type always returns false.
                        errorCode = -1; //Not Supported
                        break;
                    // The network master takes the whole profile, including initial and end
                    // speeds, in a single call keyed by the device's ID, so one errorCode covers
                    // it.
                    case DevType.RTEX:
                        errorCode = RTEX.SafeNativeMethods.CfgSetSpeedPattern_T(Devices[deviceIndex].ID, axisID, speedMode, workSpeed, accelTime, decelTime, initSpeed, endSpeed);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "CfgSetSpeedPattern_T", string.Format("deviceID : {0}. speedMode : {1}. workSpeed : {2}. accelTime : {3}. decelTime : {4}. init : {5}. end : {6}",
                            Devices[deviceIndex].ID, speedMode, workSpeed, accelTime, decelTime, initSpeed, endSpeed), errorCode, LogLevel.SETUPCHANGE));
                        break;
                    // Same single-call form and argument order as RTEX, routed through the MLink3
                    // library.
                    case DevType.MLink3:
                        errorCode = MLink3.SafeNativeMethods.CfgSetSpeedPattern_T(Devices[deviceIndex].ID, axisID, speedMode, workSpeed, accelTime, decelTime, initSpeed, endSpeed);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "CfgSetSpeedPattern_T", string.Format("deviceID : {0}. speedMode : {1}. workSpeed : {2}. accelTime : {3}. decelTime : {4}. init : {5}. end : {6}",
                            Devices[deviceIndex].ID, speedMode, workSpeed, accelTime, decelTime, initSpeed, endSpeed), errorCode, LogLevel.SETUPCHANGE));
                        break;
                    // Same single-call form, routed through the SSCNET3 library.
                    case DevType.SSCNET3:
                        errorCode = SSCNET3.SafeNativeMethods.CfgSetSpeedPattern_T(Devices[deviceIndex].ID, axisID, speedMode, workSpeed, accelTime, decelTime, initSpeed, endSpeed);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "CfgSetSpeedPattern_T", string.Format("deviceID : {0}. speedMode : {1}. workSpeed : {2}. accelTime : {3}. decelTime : {4}. init : {5}. end : {6}",
                            Devices[deviceIndex].ID, speedMode, workSpeed, accelTime, decelTime, initSpeed, endSpeed), errorCode, LogLevel.SETUPCHANGE));
                        break;
                    // Same single-call form, routed through the MLink2 library.
                    case DevType.MLink2:
                        errorCode = MLink2.SafeNativeMethods.CfgSetSpeedPattern_T(Devices[deviceIndex].ID, axisID, speedMode, workSpeed, accelTime, decelTime, initSpeed, endSpeed);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "CfgSetSpeedPattern_T", string.Format("deviceID : {0}. speedMode : {1}. workSpeed : {2}. accelTime : {3}. decelTime : {4}. init : {5}. end : {6}",
                            Devices[deviceIndex].ID, speedMode, workSpeed, accelTime, decelTime, initSpeed, endSpeed), errorCode, LogLevel.SETUPCHANGE));
                        break;
                    // The EtherCAT library reports status through ref errorCode instead of a
                    // return value. It takes initSpeed and endSpeed before workSpeed, so its
                    // argument order differs from the other libraries.
                    case DevType.EtherCAT:
                        EtherCAT.SafeNativeMethods.ecmSxCfg_SetSpeedPatt_Time(Devices[deviceIndex].ID, axisID, speedMode, initSpeed, endSpeed, workSpeed, accelTime, decelTime, ref errorCode);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecmSxCfg_SetSpeedPatt_Time", string.Format("netID : {0}. speedMode : {1}. init : {2}. end : {3}. workSpeed : {4}. accelTime : {5}. decelTime : {6}",
                            Devices[deviceIndex].ID, speedMode, initSpeed, endSpeed, workSpeed, accelTime, decelTime), errorCode, LogLevel.SETUPCHANGE));
                        // This is the only place the jerk ratio is applied. This call overwrites
                        // errorCode from the pattern call, so a failed pattern call followed by a
                        // successful jerk call still returns true.
                        EtherCAT.SafeNativeMethods.ecmSxCfg_SetJerkRatio(Devices[deviceIndex].ID, axisID, jerk, ref errorCode);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecmSxCfg_SetJerkRatio", string.Format("netID : {0}. jerkRatio : {1}",
                            Devices[deviceIndex].ID, jerk), errorCode, LogLevel.SETUPCHANGE));
                        break;
                    // Slave nodes follow the PCI_Pulse split: initial speed, then pattern, then
                    // speed range, each addressed by device ID plus nodeID. endSpeed is truncated
                    // to int for the range call, so 1500.9 becomes 1500. The return value again
                    // reflects only the range call.
                    case DevType.ML2_Slave:
                        // Initial speed
                        errorCode = MLink2.SafeNativeMethods.PmSxSetOptIniSpeed(Devices[deviceIndex].ID, nodeID, axisID, initSpeed);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmSxSetOptIniSpeed", string.Format("deviceID : {0}. nodeID : {1}. initSpeed : {2}", Devices[deviceIndex].ID, axisID, initSpeed), errorCode, LogLevel.SETUPCHANGE));
                        // Speed pattern
                        errorCode = MLink2.SafeNativeMethods.PmCfgSetSpeedPattern_T(Devices[deviceIndex].ID, nodeID, axisID, speedMode, workSpeed, accelTime, decelTime);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmCfgSetSpeedPattern", string.Format("deviceID : {0}. nodeID : {1}. speedMode : {2}. workSpeed : {3}. accelTime : {4}. decelTime : {5}",
                            Devices[deviceIndex].ID, nodeID, speedMode, workSpeed, accelTime, decelTime), errorCode, LogLevel.SETUPCHANGE));
                        // Max speed
                        errorCode = MLink2.SafeNativeMethods.PmCfgSetSpeedRange(Devices[deviceIndex].ID, nodeID, axisID, (int)endSpeed);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmCfgSetSpeedRange", string.Format("deviceID : {0}. nodeID : {1}. maxPPS : {2}", Devices[deviceIndex].ID, nodeID, endSpeed), errorCode, LogLevel.SETUPCHANGE));
                        break;
                    // Same three-step sequence and int truncation of endSpeed, through the MLink3
                    // library.
                    case DevType.ML3_Slave:
                        // Initial speed
                        errorCode = MLink3.SafeNativeMethods.PmSxSetOptIniSpeed(Devices[deviceIndex].ID, nodeID, axisID, initSpeed);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmSxSetOptIniSpeed", string.Format("deviceID : {0}. nodeID : {1}. initSpeed : {2}", Devices[deviceIndex].ID, axisID, initSpeed), errorCode, LogLevel.SETUPCHANGE));
                        // Speed pattern
                        errorCode = MLink3.SafeNativeMethods.PmCfgSetSpeedPattern_T(Devices[deviceIndex].ID, nodeID, axisID, speedMode, workSpeed, accelTime, decelTime);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmCfgSetSpeedPattern", string.Format("deviceID : {0}. nodeID : {1}. speedMode : {2}. workSpeed : {3}. accelTime : {4}. decelTime : {5}",
                            Devices[deviceIndex].ID, nodeID, speedMode, workSpeed, accelTime, decelTime), errorCode, LogLevel.SETUPCHANGE));
                        // Max speed
                        errorCode = MLink3.SafeNativeMethods.PmCfgSetSpeedRange(Devices[deviceIndex].ID, nodeID, axisID, (int)endSpeed);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmCfgSetSpeedRange", string.Format("deviceID : {0}. nodeID : {1}. maxPPS : {2}", Devices[deviceIndex].ID, nodeID, endSpeed), errorCode, LogLevel.SETUPCHANGE));
                        break;
                    // Same three-step sequence and int truncation of endSpeed, through the RTEX
                    // library.
                    case DevType.RT_Slave:
                        // Initial speed
                        errorCode = RTEX.SafeNativeMethods.PmSxSetOptIniSpeed(Devices[deviceIndex].ID, nodeID, axisID, initSpeed);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmSxSetOptIniSpeed", string.Format("deviceID : {0}. nodeID : {1}. initSpeed : {2}", Devices[deviceIndex].ID, axisID, initSpeed), errorCode, LogLevel.SETUPCHANGE));
                        // Speed pattern
                        errorCode = RTEX.SafeNativeMethods.PmCfgSetSpeedPattern_T(Devices[deviceIndex].ID, nodeID, axisID, speedMode, workSpeed, accelTime, decelTime);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmCfgSetSpeedPattern", string.Format("deviceID : {0}. nodeID : {1}. speedMode : {2}. workSpeed : {3}. accelTime : {4}. decelTime : {5}",
                            Devices[deviceIndex].ID, nodeID, speedMode, workSpeed, accelTime, decelTime), errorCode, LogLevel.SETUPCHANGE));
                        // Max speed
                        errorCode = RTEX.SafeNativeMethods.PmCfgSetSpeedRange(Devices[deviceIndex].ID, nodeID, axisID, (int)endSpeed);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmCfgSetSpeedRange", string.Format("deviceID : {0}. nodeID : {1}. maxPPS : {2}", Devices[deviceIndex].ID, nodeID, endSpeed), errorCode, LogLevel.SETUPCHANGE));
                        break;
                }
                // A DevType with no case here, such as the DAQ types, leaves errorCode at the
                // value the caller passed in, so the result then depends on that incoming value.
                return errorCode == 0;
            }
            catch (Exception ex)
            {
                // The exception is logged under this method's name. errorCode keeps whatever the
                // last completed native call wrote before the throw.
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "SetSpeedPattern_T", ex));
                return false;
            }
        }
        
        /// <summary>
        /// Fired when the IO mode is changed 
        /// </summary>
        static public event DioModeChangeHandler DioModeChangeEvent = null;
        /// <summary>
        /// Fired when the DIO usage mask is changed
        /// </summary>
        static public event DioUsageChangeHandler DioUsageChangeEvent = null;

        /// <summary>
        /// Get the configured DIO mode (0=Input, 1=Output)
        /// </summary>
        static public int GetDioMode(int globalCh, ref Int32 errorCode)
        {
            // Short form that targets device index 0 with axis 0.
            return GetDioMode(0, 0, globalCh, ref errorCode);
        }
        static public int GetDioMode(int deviceIndex, int globalCh, ref Int32 errorCode)
        {
            // Delegates with axis 0 for callers that only pick the device.
            return GetDioMode(deviceIndex, 0, globalCh, ref errorCode);
        }
        /// <summary>
        /// In the network cases, axisID fills the native argument that the log labels nodeID, so on
        /// slave networks it selects the node.
        /// </summary>
        static public int GetDioMode(int deviceIndex, int axisID, int globalCh, ref Int32 errorCode)
        {
            // -1 is returned whenever no case assigns dioMod, as with PCI_Pulse or any unlisted
            // type. In those cases errorCode is not written at all.
            int dioMod = -1;

            // There is no try/catch here, so an out-of-range deviceIndex or an exception from a
            // native call reaches the caller.
            switch (Devices[deviceIndex].DeviceType)
            {
                // cEIP addresses the channel by globalCh alone, with no device ID or node.
                case DevType.cEIP:
                    errorCode = cEIP.SafeNativeMethods.cedioMode_Get(globalCh, ref dioMod);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "cedioMode_Get", string.Format("channel : {0}. dioMode : {1}", globalCh, dioMod), errorCode, LogLevel.ALL));
                    break;
                // Master and slave variants of each network share one native call, which takes the
                // device ID, node and channel.
                case DevType.MLink3:
                case DevType.ML3_Slave:
                    errorCode = MLink3.SafeNativeMethods.DioGetIomode(Devices[deviceIndex].ID, axisID, globalCh, ref dioMod);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioGetIomode", string.Format("deviceID : {0}, nodeID : {1}. channel : {2}. dioMode : {3}", Devices[deviceIndex].ID, axisID, globalCh, dioMod), errorCode, LogLevel.ALL));
                    break;
                case DevType.MLink2:
                case DevType.ML2_Slave:
                    errorCode = MLink2.SafeNativeMethods.DioGetIomode(Devices[deviceIndex].ID, axisID, globalCh, ref dioMod);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioGetIomode", string.Format("deviceID : {0}, nodeID : {1}. channel : {2}. dioMode : {3}", Devices[deviceIndex].ID, axisID, globalCh, dioMod), errorCode, LogLevel.ALL));
                    break;
                case DevType.RTEX:
                case DevType.RT_Slave:
                    errorCode = RTEX.SafeNativeMethods.DioGetIomode(Devices[deviceIndex].ID, axisID, globalCh, ref dioMod);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioGetIomode", string.Format("deviceID : {0}, nodeID : {1}. channel : {2}. dioMode : {3}", Devices[deviceIndex].ID, axisID, globalCh, dioMod), errorCode, LogLevel.ALL));
                    break;
                // PCI_Pulse is listed but makes no call, so dioMod stays -1 and errorCode is
                // untouched.
                case DevType.PCI_Pulse: break;
            }
            return dioMod;
        }

        /// <summary>
        /// Change the configured DIO mode for an input/output channel
        /// </summary>
        /// <param name="globalCh">Zero based DIO channel</param>
        /// <param name="dioMode">New Dio mode (0=Input, 1=Output)</param>
        /// <param name="errorCode">Returned error value</param>
        /// <returns>True for success</returns>
        static public bool SetDioMode(int globalCh, int dioMode, ref Int32 errorCode)
        {
            // Short form that targets device index 0 with axis 0.
            return SetDioMode(0, 0, globalCh, dioMode, ref errorCode);
        }
        static public bool SetDioMode(int deviceIndex, int globalCh, int dioMode, ref Int32 errorCode)
        {
            // Delegates with axis 0 for callers that only pick the device.
            return SetDioMode(deviceIndex, 0, globalCh, dioMode, ref errorCode);
        }
        /// <summary>
        /// As in GetDioMode, axisID fills the node position for the network libraries, and the cEIP
        /// case uses globalCh only.
        /// </summary>
        static public bool SetDioMode(int deviceIndex, int axisID, int globalCh, int dioMode, ref Int32 errorCode)
        {
            switch (Devices[deviceIndex].DeviceType)
            {
                case DevType.cEIP:
                    errorCode = cEIP.SafeNativeMethods.cedioMode_Set(globalCh, dioMode);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "cedioMode_Set", string.Format("channel : {0}. dioMode : {1}", globalCh, dioMode), errorCode, LogLevel.CMD));
                    break;
                case DevType.MLink3:
                case DevType.ML3_Slave:
                    errorCode = MLink3.SafeNativeMethods.DioSetIomode(Devices[deviceIndex].ID, axisID, globalCh, dioMode);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioSetIomode", string.Format("deviceID : {0}, nodeID : {1}. channel : {2}. dioMode : {3}", Devices[deviceIndex].ID, axisID, globalCh, dioMode), errorCode, LogLevel.CMD));
                    break;
                case DevType.MLink2:
                case DevType.ML2_Slave:
                    errorCode = MLink2.SafeNativeMethods.DioSetIomode(Devices[deviceIndex].ID, axisID, globalCh, dioMode);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioSetIomode", string.Format("deviceID : {0}, nodeID : {1}. channel : {2}. dioMode : {3}", Devices[deviceIndex].ID, axisID, globalCh, dioMode), errorCode, LogLevel.CMD));
                    break;
                case DevType.RTEX:
                case DevType.RT_Slave:
                    errorCode = RTEX.SafeNativeMethods.DioSetIomode(Devices[deviceIndex].ID, axisID, globalCh, dioMode);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioSetIomode", string.Format("deviceID : {0}, nodeID : {1}. channel : {2}. dioMode : {3}", Devices[deviceIndex].ID, axisID, globalCh, dioMode), errorCode, LogLevel.CMD));
                    break;
                // PCI_Pulse makes no native call and does not write errorCode.
                case DevType.PCI_Pulse: break;
            }


            // Listeners hear about a change only when errorCode is 0 after the switch. For
            // PCI_Pulse or an unlisted type, nothing here sets errorCode, so firing then depends
            // on the caller's incoming value. The device object is passed as the sender.
            if (errorCode == 0 && DioModeChangeEvent != null)
            {
                DioModeChangeEvent(Devices[deviceIndex], new DioModeChangeEventArgs(deviceIndex, globalCh, dioMode));
            }

            return errorCode == 0;
        }

        /// <summary>
        /// Get the configured DIO usage mask (bit set for each IN/OUT channel)
        /// </summary>
        /// <param name="deviceIndex">Zero based unique ID of target device</param>
        static public int GetDioUsage(int deviceIndex)
        {
            // Any DevType other than the DAQ types listed below returns 0, which is a mask with no
            // bits set.
            int usage = 0;
            switch (Devices[deviceIndex].DeviceType)
            {
                case DevType.DAQ_SD:
                case DevType.DAQ_CP:
                    // The native call returns the mask directly and gives no status, so the log
                    // records a fixed 0 as the error code.
                    usage = CPSD.SafeNativeMethods.WELREDEX_DIO_GetUsage(Devices[deviceIndex].deviceHandle);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "WELREDEX_DIO_GetUsage", string.Format("dioUsage : {0}", usage), 0, LogLevel.ALL));
                    break;
                // The three LX variants share one library call, keyed by the device handle instead
                // of an ID.
                case DevType.DAQ_LX:
                case DevType.DAQ_LX1:
                case DevType.DAQ_LX2:
                    usage = LX.SafeNativeMethods.COMILX_DIO_GetUsage(devices[deviceIndex].deviceHandle);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "COMILX_DIO_GetUsage", string.Format("dioUsage : {0}", usage), 0, LogLevel.ALL));
                    break;
            }
            return usage;
        }
        /// <summary>
        /// Change the configured DIO usage mask for each input/output channel
        /// </summary>
        /// <param name="deviceIndex">Zero based unique ID of target device</param>
        static public void SetDioUsage(int deviceIndex, int dioUsage)
        {
            // Only the DAQ types are handled. Every other DevType makes no native call, and this
            // method returns nothing to report that.
            switch (Devices[deviceIndex].DeviceType)
            {
                case DevType.DAQ_SD:
                case DevType.DAQ_CP:
                    // The native setter returns no status, so the log again records a fixed 0.
                    CPSD.SafeNativeMethods.WELREDEX_DIO_SetUsage(Devices[deviceIndex].deviceHandle, dioUsage);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "WELREDEX_DIO_SetUsage", string.Format("dioUsage : {0}", dioUsage), 0, LogLevel.CMD));
                    break;
                case DevType.DAQ_LX:
                case DevType.DAQ_LX1:
                case DevType.DAQ_LX2:
                    LX.SafeNativeMethods.COMILX_DIO_SetUsage(devices[deviceIndex].deviceHandle, dioUsage);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "COMILX_DIO_SetUsage", string.Format("dioUsage : {0}", dioUsage), 0, LogLevel.CMD));
                    break;
            }
            
            // Unlike SetDioMode, this event fires whenever a listener is attached. There is no
            // success check, and it fires even for device types that matched no case.
            if (DioUsageChangeEvent != null)
            {
                DioUsageChangeEvent(Devices[deviceIndex], new DioUsageChangeEventArgs(deviceIndex, dioUsage));
            }

        }

        //Gets a group of digital input bits, status represented by 1-bit 1 = On, 0 = Off at chOffset+i position
        static public UInt64 DiGetMulti(int chOffset, int chCount, ref Int32 errorCode)
        {
            // Short form that targets device index 0 with node 0.
            return DiGetMulti(0, 0, chOffset, chCount, ref errorCode);
        }
        static public UInt64 DiGetMulti(int deviceIndex, int chOffset, int chCount, ref Int32 errorCode)
        {
            // Delegates with node 0 for callers that only pick the device.
            return DiGetMulti(deviceIndex, 0, chOffset, chCount, ref errorCode);
        }
        /// <summary>
        /// The native libraries hand back bits in different widths, so the 32-bit results are
        /// widened into the 64-bit state before it is returned.
        /// </summary>
        static public UInt64 DiGetMulti(int deviceIndex, int nodeID, int chOffset, int chCount, ref Int32 errorCode)
        {
            // Three holders are needed: some libraries write an unsigned 32-bit value, some a
            // signed int, and others return 64 bits directly.
            UInt64 state = 0;
            UInt32 state32 = 0;
            int state_32 = 0;

            // On any exception, errorCode becomes -80000 and state returns whatever had been
            // assigned before the throw.
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.cEIP:
                        errorCode = cEIP.SafeNativeMethods.cedioMulti_Get(chOffset, chCount, ref state32);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cedioMulti_Get", string.Format("chOffset : {0}. chCount : {1}. state : {2}", chOffset, chCount, state32), errorCode, LogLevel.ALL));
                        state = state32;
                        break;
                    case DevType.PCI_Pulse:
                        errorCode = CMM.SafeNativeMethods.cmmDiGetMulti(chOffset, chCount, ref state32);
                        // cmmDiGetMulti's return counts as success when it equals chCount and is
                        // then turned into 0. For example, chCount 8 returning 8 gives errorCode
                        // 0, while any other value is passed on unchanged.
                        if (errorCode == chCount)
                            errorCode = 0; // success
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmmDiGetMulti", string.Format("chOffset : {0}. chCount : {1}. state : {2}", chOffset, chCount, state32), errorCode, LogLevel.ALL));
                        state = state32;
                        break;
                    case DevType.EtherCAT:
                        // chCount is narrowed to byte, so counts above 255 wrap (256 becomes 0).
                        // The call returns the bits and writes status through ref errorCode.
                        state = EtherCAT.SafeNativeMethods.ecdiGetMulti(Devices[deviceIndex].ID, (uint)chOffset, (byte)chCount, ref errorCode);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecdiGetMulti", string.Format("netID : {0}. chOffset : {1}. chCount : {2}. state : {3}", Devices[deviceIndex].ID, chOffset, chCount, state), errorCode, LogLevel.ALL));
                        break;
                    case DevType.Soft_EtherCAT:
                        // Same signature and handling as the EtherCAT case, taken from the
                        // SoftECAT nested library.
                        state = EtherCAT.SoftECAT.SafeNativeMethods.ecdiGetMulti(Devices[deviceIndex].ID, (uint)chOffset, (byte)chCount, ref errorCode);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecdiGetMulti", string.Format("netID : {0}. chOffset : {1}. chCount : {2}. state : {3}", Devices[deviceIndex].ID, chOffset, chCount, state), errorCode, LogLevel.ALL));
                        break;
                    case DevType.MLink2:
                    case DevType.ML2_Slave:
                        errorCode = MLink2.SafeNativeMethods.DioGetMulti(Devices[deviceIndex].ID, nodeID, chOffset, chCount, ref state_32);
                        // The signed int is cast to uint before widening. A value of -1 therefore
                        // becomes 4294967295 (0xFFFFFFFF), and the upper 32 bits stay zero.
                        state = (uint)state_32;
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioGetMulti", string.Format("deviceID : {0}. nodeID : {1}. chOffset : {2}. chCount : {3}. state : {4}", Devices[deviceIndex].ID, nodeID, chOffset, chCount, state), errorCode, LogLevel.ALL));
                        break;
                    case DevType.MLink3:
                    case DevType.ML3_Slave:
                        errorCode = MLink3.SafeNativeMethods.DioGetMulti(Devices[deviceIndex].ID, nodeID, chOffset, chCount, ref state_32);
                        // Same cast and widening as the MLink2 case.
                        state = (uint)state_32;
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioGetMulti", string.Format("deviceID : {0}. nodeID : {1}. chOffset : {2}. chCount : {3}. state : {4}", Devices[deviceIndex].ID, nodeID, chOffset, chCount, state), errorCode, LogLevel.ALL));
                        break;
                    case DevType.RTEX:
                    case DevType.RT_Slave:
                        errorCode = RTEX.SafeNativeMethods.DioGetMulti(Devices[deviceIndex].ID, nodeID, chOffset, chCount, ref state_32);
                        // Same cast and widening as the MLink2 case.
                        state = (uint)state_32;
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioGetMulti", string.Format("deviceID : {0}. nodeID : {1}. chOffset : {2}. chCount : {3}. state : {4}", Devices[deviceIndex].ID, nodeID, chOffset, chCount, state), errorCode, LogLevel.ALL));
                        break;
                    case DevType.DAQ_SD:
                    case DevType.DAQ_CP:
                        // These DAQ paths ignore chOffset and read whole groups; chCount only
                        // chooses between one 32-bit read and two. errorCode is never written
                        // here, so the logged code is the caller's incoming one.
                        if (chCount <= 32)
                        {
                            state = CPSD.SafeNativeMethods.WELREDEX_DI_GetAll(Devices[deviceIndex].deviceHandle);
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "WELREDEX_DI_GetAll", string.Format("state : {0}", state), errorCode, LogLevel.ALL));
                        }
                        else
                        {
                            state = 0;
                            // Group 0 supplies bits 0 to 31 and is cast through uint before
                            // widening.
                            state = (uint)CPSD.SafeNativeMethods.WELREDEX_DI_GetAllEx(Devices[deviceIndex].deviceHandle, 0);
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "WELREDEX_DI_GetAllEx", string.Format("groupIdx = 0. state : {0}", state), errorCode, LogLevel.ALL));

                            // Group 1 is read into the 32-bit holder so it can be shifted
                            // separately.
                            state32 = (uint)CPSD.SafeNativeMethods.WELREDEX_DI_GetAllEx(Devices[deviceIndex].deviceHandle, 1);
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "WELREDEX_DI_GetAllEx", string.Format("groupIdx = 1. state : {0}", state32), errorCode, LogLevel.ALL));

                            // Group 1 lands in bits 32 to 63. For example, group 0 = 0x1 and group
                            // 1 = 0x2 give 0x0000000200000001.
                            state |= ((UInt64)state32 << 32);
                        }
                        break;
                    // These two variants read all inputs in one call and ignore chOffset and
                    // chCount. Plain DAQ_LX has no case here, so it returns 0.
                    case DevType.DAQ_LX1:
                    case DevType.DAQ_LX2:
                        state = LX.SafeNativeMethods.COMILX_DI_GetAll(Devices[deviceIndex].deviceHandle);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "COMILX_DI_GetAll", string.Format("state : {0}", state), errorCode, LogLevel.ALL));
                        break;
                    // The cecnet call from the cEIP library is addressed by channel offset and
                    // count only, with no device ID.
                    case DevType.ceCM01A:
                        errorCode = cEIP.SafeNativeMethods.cecnetDIMulti_Get(chOffset, chCount, ref state32);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cecnetDIMulti_Get", string.Format("chOffset : {0}. chCount : {1}. state : {2}", chOffset, chCount, state32), errorCode, LogLevel.ALL));
                        state = state32;
                        break;
                    // CNet is also addressed by channel offset and count only.
                    case DevType.CNet:
                        errorCode = CNet.SafeNativeMethods.cmnDiGetMulti(chOffset, chCount, ref state32);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmnDiGetMulti", string.Format("chOffset : {0}. chCount : {1}. state : {2}", chOffset, chCount, state32), errorCode, LogLevel.ALL));
                        state = state32;
                        break;
                    // cEIP_MDIO uses its own cEIP call, again addressed by offset and count only.
                    case DevType.cEIP_MDIO:
                        errorCode = cEIP.SafeNativeMethods.cemDiMulti_Get(chOffset, chCount, ref state32);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cemDiMulti_Get", string.Format("chOffset : {0}. chCount : {1}. state : {2}", chOffset, chCount, state32), errorCode, LogLevel.ALL));
                        state = state32;
                        break;
                    // DX reads every input into an int and ignores chOffset and chCount.
                    case DevType.DAQ_DX:
                        errorCode = DX.SafeNativeMethods.DX_DiGetAll(Devices[deviceIndex].deviceHandle, ref state_32);
                        state = (UInt64)state_32;
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "DX_DiGetAll", string.Format("state : {0}", state), errorCode, LogLevel.ALL));
                        break;
                }
            }
            catch (Exception ex)
            {
                // A caught exception is reported as -80000. On the two-group DAQ read, state may
                // already hold group 0 if the second read throws.
                errorCode = -80000;
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "DiGetMulti", ex));
            }
            return state;
        }


        /// <summary>
        /// This variant addresses one EtherCAT slave by slaveAddr. Only EtherCAT is handled; every
        /// other type returns 0 and leaves errorCode unchanged.
        /// </summary>
        static public UInt64 DiGetMulti_L(int deviceIndex, UInt16 slaveAddr, int chOffset, int chCount, ref Int32 errorCode)
        {
            UInt64 state = 0;
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.EtherCAT:
                        // chCount is narrowed to byte here too, so counts above 255 wrap.
                        state = EtherCAT.SafeNativeMethods.ecdiGetMulti_L(Devices[deviceIndex].ID, slaveAddr, (uint)chOffset, (byte)chCount, ref errorCode);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecdiGetMulti_L", string.Format("netID : {0}. slaveAddr : {1}. chOffset : {2}. chCount : {3}. state : {4}", Devices[deviceIndex].ID, slaveAddr, chOffset, chCount, state), errorCode, LogLevel.ALL));
                        break;
                }
            }
            catch (Exception ex)
            {
                // Exceptions map to -80000 as in DiGetMulti and are logged under the DiGetMulti
                // name.
                errorCode = -80000;
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "DiGetMulti", ex));
            }
            return state;
        }

        //Writes a group of output bits to desired state 1 = On, 0 = Off at chOffset+i position
        public static bool DoPutMulti(int deviceIndex, int chOffset, int chCount, UInt64 putMask, ref Int32 errorCode)
        {
            // Forwards to the six-argument overload with 0 inserted after deviceIndex.
            return DoPutMulti(deviceIndex, 0, chOffset, chCount, putMask, ref errorCode);
        }
        public static bool DoPutMulti(int chOffset, int chCount, UInt64 putMask, ref Int32 errorCode)
        {
            // Uses device index 0 and 0 for the inserted argument.
            return DoPutMulti(0, 0, chOffset, chCount, putMask, ref errorCode);
        }
    }
}
