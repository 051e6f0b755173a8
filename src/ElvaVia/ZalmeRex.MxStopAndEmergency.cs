/*
 * Routes multi-axis stop, emergency stop and completion polling, plus device unload, emergency
 * get/set and reset, to the native library for each device family, and turns the native status
 * into a boolean. Each method reads the shared Devices list at deviceIndex, switches on its
 * DeviceType, calls that family's SafeNativeMethods and records the call and its errorCode in Log.
 * For the slave types (ML2_Slave, ML3_Slave, RT_Slave), the call takes a node ID and the mask
 * built by GetMapMask instead of the axis array. Shorter overloads pass 0 for deviceIndex and
 * nodeID.
 */
#region Using directives

using System;

using System.Runtime.CompilerServices;
using Microsoft.CSharp;
using ElvaVia.cEIP;
using ElvaVia.CMM;
using ElvaVia.RTEX;
using ElvaVia.MLink3;
using ElvaVia.SSCNET3;
using ElvaVia.MLink2;
using ElvaVia.EtherCAT;
using ElvaVia.CPSD;
using ElvaVia.LX;
using ElvaVia.DX;
using ElvaVia.CNet;

#endregion

namespace ElvaVia {
    public static partial class ZalmeRex {

        /// <summary>
        /// Stops the axes in axesList on the chosen device and returns true only when the native
        /// call leaves errorCode at 0. isWaitCompt is passed on only by cEIP, PCI_Pulse, EtherCAT
        /// and the slave types; RTEX, MLink3, SSCNET3 and MLink2 receive only the device ID and the
        /// axis list.
        /// </summary>
        public static bool MxStop(int deviceIndex, int nodeID, int numAxes, int[] axesList, int isWaitCompt, ref int errorCode) {
            try {
                // The mask is built before the switch for every device type, although only the
                // slave cases use it, so any exception from GetMapMask ends in the catch below
                // even for list-based devices.
                int axisMask = GetMapMask(numAxes, axesList);
                switch (Devices[deviceIndex].DeviceType) {
                    case DevType.cEIP:
                        // The cEIP and PCI_Pulse calls take no device ID, so they act on whatever
                        // device their library currently addresses, and they are always called
                        // with isBlocking 0.
                        errorCode = ElvaVia.cEIP.SafeNativeMethods.cemMxStop(numAxes, axesList, isWaitCompt, 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cemMxStop", string.Format("numAxes = {0}. axesList = {1}. isWaitCompt = {2}. isBlocking = 0", numAxes, mxAxesList, isWaitCompt), errorCode, LogLevel.CMD));
                        break;
                    case DevType.PCI_Pulse:
                        errorCode = ElvaVia.CMM.SafeNativeMethods.cmmMxStop(numAxes, axesList, isWaitCompt, 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmmMxStop", string.Format("numAxes = {0}. axesList = {1}. isWaitCompt = {2}. isBlocking = 0", numAxes, mxAxesList, isWaitCompt), errorCode, LogLevel.CMD));
                        break;
                    case DevType.RTEX:
                        errorCode = ElvaVia.RTEX.SafeNativeMethods.MxStop(Devices[deviceIndex].ID, numAxes, axesList);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "MxStop", string.Format("deviceIndex = {0}. numAxes = {1}. axesList = {2}", Devices[deviceIndex].ID, numAxes, mxAxesList), errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink3:
                        errorCode = ElvaVia.MLink3.SafeNativeMethods.MxStop(Devices[deviceIndex].ID, numAxes, axesList);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "MxStop", string.Format("deviceIndex = {0}. numAxes = {1}. axesList = {2}", Devices[deviceIndex].ID, numAxes, mxAxesList), errorCode, LogLevel.CMD));
                        break;
                    case DevType.SSCNET3:
                        errorCode = ElvaVia.SSCNET3.SafeNativeMethods.MxStop(Devices[deviceIndex].ID, numAxes, axesList);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "MxStop", string.Format("deviceIndex = {0}. numAxes = {1}. axesList = {2}", Devices[deviceIndex].ID, numAxes, mxAxesList), errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink2:
                        errorCode = ElvaVia.MLink2.SafeNativeMethods.MxStop(Devices[deviceIndex].ID, numAxes, axesList);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "MxStop", string.Format("deviceIndex = {0}. numAxes = {1}. axesList = {2}", Devices[deviceIndex].ID, numAxes, mxAxesList), errorCode, LogLevel.CMD));
                        break;
                    case DevType.EtherCAT:
                        // This EtherCAT call reports its status through the ref errorCode instead
                        // of a return value. The literal 1 passed here is the argument that the
                        // log text below labels isDecelStop.
                        EtherCAT.SafeNativeMethods.ecmMxMot_Stop(Devices[deviceIndex].ID, numAxes, axesList, 1, isWaitCompt, ref errorCode);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecmMxMot_Stop", string.Format("deviceIndex = {0}. numAxes = {1}. axesList = {2}. isDecelStop = 1. isWaitCompt = {3}", Devices[deviceIndex].ID, numAxes, mxAxesList, isWaitCompt), errorCode, LogLevel.CMD));
                        break;
                    case DevType.ML2_Slave:
                        // Slave variants address one node and select axes by bitmask. The same
                        // numAxes and axisMask pair is sent unchanged to the MLink2, MLink3 and
                        // RTEX slave calls.
                        errorCode = ElvaVia.MLink2.SafeNativeMethods.PmMxStop(Devices[deviceIndex].ID, nodeID, numAxes, axisMask, isWaitCompt);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmMxStop", string.Format("deviceIndex = {0}. nodeID = {1} numAxes = {2}. axisMask = {3}. isWaitComplete = {4}", Devices[deviceIndex].ID, nodeID, numAxes, axisMask, isWaitCompt), errorCode, LogLevel.CMD));
                        break;
                    case DevType.ML3_Slave:
                        errorCode = ElvaVia.MLink3.SafeNativeMethods.PmMxStop(Devices[deviceIndex].ID, nodeID, numAxes, axisMask, isWaitCompt);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmMxStop", string.Format("deviceIndex = {0}. nodeID = {1} numAxes = {2}. axisMask = {3}. isWaitComplete = {4}", Devices[deviceIndex].ID, nodeID, numAxes, axisMask, isWaitCompt), errorCode, LogLevel.CMD));
                        break;
                    case DevType.RT_Slave:
                        errorCode = ElvaVia.RTEX.SafeNativeMethods.PmMxStop(Devices[deviceIndex].ID, nodeID, numAxes, axisMask, isWaitCompt);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmMxStop", string.Format("deviceIndex = {0}. nodeID = {1} numAxes = {2}. axisMask = {3}. isWaitComplete = {4}", Devices[deviceIndex].ID, nodeID, numAxes, axisMask, isWaitCompt), errorCode, LogLevel.CMD));
                        break;
                }
            } catch (Exception ex) {
                // Any exception is logged under the generic name MxStop and reported as false,
                // without touching errorCode.
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "MxStop", ex));
                return false;
            }
            // If the device type matches no case, no native call is made and the result reflects
            // whatever errorCode the caller passed in.
            return (errorCode == 0);
        }

        /// <summary>
        /// Uses device 0 and node 0.
        /// </summary>
        public static bool MxStopEmg(int numAxes, int[] axesList, ref int errorCode) {
            return MxStopEmg(0, 0, numAxes, axesList, ref errorCode);
        }

        /// <summary>
        /// Uses node 0, which the non-slave device types ignore.
        /// </summary>
        public static bool MxStopEmg(int deviceIndex, int numAxes, int[] axesList, ref int errorCode) {
            return MxStopEmg(deviceIndex, 0, numAxes, axesList, ref errorCode);
        }

        /// <summary>
        /// Stops the listed axes with the emergency form of each family's call, following the same
        /// dispatch, logging and return rules as MxStop but without a wait argument.
        /// </summary>
        public static bool MxStopEmg(int deviceIndex, int nodeID, int numAxes, int[] axesList, ref int errorCode) {
            try {
                int axisMask = GetMapMask(numAxes, axesList);
                switch (Devices[deviceIndex].DeviceType) {
                    case DevType.cEIP:
                        // These emergency calls take no wait or blocking flag, unlike cemMxStop
                        // and cmmMxStop.
                        errorCode = ElvaVia.cEIP.SafeNativeMethods.cemMxStopEmg(numAxes, axesList);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cemMxStopEmg", string.Format("numAxes = {0}. axesList = {1}", numAxes, mxAxesList), errorCode, LogLevel.CMD));
                        break;
                    case DevType.PCI_Pulse:
                        errorCode = ElvaVia.CMM.SafeNativeMethods.cmmMxStopEmg(numAxes, axesList);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmmMxStopEmg", string.Format("numAxes = {0}. axesList = {1}", numAxes, mxAxesList), errorCode, LogLevel.CMD));
                        break;
                    case DevType.RTEX:
                        errorCode = ElvaVia.RTEX.SafeNativeMethods.MxStopEmg(Devices[deviceIndex].ID, numAxes, axesList);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "MxStopEmg", string.Format("deviceIndex = {0}. numAxes = {1}. axesList = {2}", Devices[deviceIndex].ID, numAxes, mxAxesList), errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink3:
                        errorCode = ElvaVia.MLink3.SafeNativeMethods.MxStopEmg(Devices[deviceIndex].ID, numAxes, axesList);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "MxStopEmg", string.Format("deviceIndex = {0}. numAxes = {1}. axesList = {2}", Devices[deviceIndex].ID, numAxes, mxAxesList), errorCode, LogLevel.CMD));
                        break;
                    case DevType.SSCNET3:
                        errorCode = ElvaVia.SSCNET3.SafeNativeMethods.MxStopEmg(Devices[deviceIndex].ID, numAxes, axesList);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "MxStopEmg", string.Format("deviceIndex = {0}. numAxes = {1}. axesList = {2}", Devices[deviceIndex].ID, numAxes, mxAxesList), errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink2:
                        errorCode = ElvaVia.MLink2.SafeNativeMethods.MxStopEmg(Devices[deviceIndex].ID, numAxes, axesList);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "MxStopEmg", string.Format("deviceIndex = {0}. numAxes = {1}. axesList = {2}", Devices[deviceIndex].ID, numAxes, mxAxesList), errorCode, LogLevel.CMD));
                        break;
                    case DevType.EtherCAT:
                        // EtherCAT has no separate emergency function here: it reuses
                        // ecmMxMot_Stop with both trailing flags at 0, which the log labels
                        // isDecelStop = 0 and isWaitCompt = 0, whereas MxStop passes 1 and the
                        // caller's isWaitCompt.
                        EtherCAT.SafeNativeMethods.ecmMxMot_Stop(Devices[deviceIndex].ID, numAxes, axesList, 0, 0, ref errorCode);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecmMxMot_Stop", string.Format("deviceIndex = {0}. numAxes = {1}. axesList = {2}. isDecelStop = 0. isWaitCompt = 0", Devices[deviceIndex].ID, numAxes, mxAxesList), errorCode, LogLevel.CMD));
                        break;
                    case DevType.ML2_Slave:
                        // Slave emergency stops take the node ID and axis mask but, unlike
                        // PmMxStop, no wait flag.
                        errorCode = ElvaVia.MLink2.SafeNativeMethods.PmMxStopEmg(Devices[deviceIndex].ID, nodeID, numAxes, axisMask);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmMxStopEmg", string.Format("deviceIndex = {0}. nodeID = {1} numAxes = {2}. axisMask = {3}", Devices[deviceIndex].ID, nodeID, numAxes, axisMask), errorCode, LogLevel.CMD));
                        break;
                    case DevType.ML3_Slave:
                        errorCode = ElvaVia.MLink3.SafeNativeMethods.PmMxStopEmg(Devices[deviceIndex].ID, nodeID, numAxes, axisMask);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmMxStopEmg", string.Format("deviceIndex = {0}. nodeID = {1} numAxes = {2}. axisMask = {3}", Devices[deviceIndex].ID, nodeID, numAxes, axisMask), errorCode, LogLevel.CMD));
                        break;
                    case DevType.RT_Slave:
                        errorCode = ElvaVia.RTEX.SafeNativeMethods.PmMxStopEmg(Devices[deviceIndex].ID, nodeID, numAxes, axisMask);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmMxStopEmg", string.Format("deviceIndex = {0}. nodeID = {1} numAxes = {2}. axisMask = {3}", Devices[deviceIndex].ID, nodeID, numAxes, axisMask), errorCode, LogLevel.CMD));
                        break;
                }
            } catch (Exception ex) {
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "MxStopEmg", ex));
                return false;
            }
            // Success means errorCode is 0 after the call. An unlisted device type leaves the
            // caller's errorCode in place.
            return (errorCode == 0);
        }

        /// <summary>
        /// Uses device 0 and node 0.
        /// </summary>
        public static bool MxIsDone(int numAxes, int[] axesList, ref int isDone, ref int errorCode) {
            return MxIsDone(0, 0, numAxes, axesList, ref isDone, ref errorCode);
        }

        /// <summary>
        /// Uses node 0, which the non-slave device types ignore.
        /// </summary>
        public static bool MxIsDone(int deviceIndex, int numAxes, int[] axesList, ref int isDone, ref int errorCode) {
            return MxIsDone(deviceIndex, 0, numAxes, axesList, ref isDone, ref errorCode);
        }

        /// <summary>
        /// Writes the motion-done flag for the listed axes into isDone and returns true when the
        /// query itself succeeded. The return value says nothing about whether motion has finished;
        /// callers must read isDone.
        /// </summary>
        public static bool MxIsDone(int deviceIndex, int nodeID, int numAxes, int[] axesList, ref int isDone, ref int errorCode) {
            try {
                int axisMask = GetMapMask(numAxes, axesList);
                switch (Devices[deviceIndex].DeviceType) {
                    case DevType.cEIP:
                        errorCode = ElvaVia.cEIP.SafeNativeMethods.cemMxIsDone(numAxes, axesList, ref isDone);
                        // The log line is built after the call, so it records the isDone value the
                        // library returned. These polling queries log at LogLevel.ALL, while the
                        // slave queries further down log at LogLevel.CMD.
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cemMxIsDone", string.Format("numAxes = {0}. axesList = {1}. isDone = {2}", numAxes, mxAxesList, isDone), errorCode, LogLevel.ALL));
                        break;
                    case DevType.PCI_Pulse:
                        errorCode = ElvaVia.CMM.SafeNativeMethods.cmmMxIsDone(numAxes, axesList, ref isDone);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmmMxIsDone", string.Format("numAxes = {0}. axesList = {1}. isDone = {2}", numAxes, mxAxesList, isDone), errorCode, LogLevel.ALL));
                        break;
                    case DevType.RTEX:
                        errorCode = ElvaVia.RTEX.SafeNativeMethods.MxIsDone(Devices[deviceIndex].ID, numAxes, axesList, ref isDone);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "MxIsDone", string.Format("deviceIndex = {0}. numAxes = {1}. axesList = {2}. isDone = {3}", Devices[deviceIndex].ID, numAxes, mxAxesList, isDone), errorCode, LogLevel.ALL));
                        break;
                    case DevType.MLink3:
                        errorCode = ElvaVia.MLink3.SafeNativeMethods.MxIsDone(Devices[deviceIndex].ID, numAxes, axesList, ref isDone);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "MxIsDone", string.Format("deviceIndex = {0}. numAxes = {1}. axesList = {2}. isDone = {3}", Devices[deviceIndex].ID, numAxes, mxAxesList, isDone), errorCode, LogLevel.ALL));
                        break;
                    case DevType.SSCNET3:
                        errorCode = ElvaVia.SSCNET3.SafeNativeMethods.MxIsDone(Devices[deviceIndex].ID, numAxes, axesList, ref isDone);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "MxIsDone", string.Format("deviceIndex = {0}. numAxes = {1}. axesList = {2}. isDone = {3}", Devices[deviceIndex].ID, numAxes, mxAxesList, isDone), errorCode, LogLevel.ALL));
                        break;
                    case DevType.MLink2:
                        errorCode = ElvaVia.MLink2.SafeNativeMethods.MxIsDone(Devices[deviceIndex].ID, numAxes, axesList, ref isDone);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "MxIsDone", string.Format("deviceIndex = {0}. numAxes = {1}. axesList = {2}. isDone = {3}", Devices[deviceIndex].ID, numAxes, mxAxesList, isDone), errorCode, LogLevel.ALL));
                        break;
                    case DevType.EtherCAT:
                        // EtherCAT reports the opposite condition as a bool, with its status in
                        // the ref errorCode.
                        bool isBusy = EtherCAT.SafeNativeMethods.ecmMxSt_IsBusy(Devices[deviceIndex].ID, numAxes, axesList, ref errorCode);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecmMxSt_IsBusy", string.Format("netID = {0}. numAxes = {1}. axesList = {2}. isBusy = {3}", Devices[deviceIndex].ID, numAxes, mxAxesList, isBusy), errorCode, LogLevel.ALL));
                        // Busy becomes not done, so isBusy true gives isDone 0 and isBusy false
                        // gives isDone 1, matching the 0/1 integer form the other families write.
                        isDone = isBusy ? 0 : 1;
                        break;
                    case DevType.ML2_Slave:
                        // The slave query selects axes by the mask and node ID rather than the
                        // axis array.
                        errorCode = ElvaVia.MLink2.SafeNativeMethods.PmMxIsDone(Devices[deviceIndex].ID, nodeID, numAxes, axisMask, ref isDone);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmMxIsDone", string.Format("deviceIndex = {0}. nodeID = {1} numAxes = {2}. axisMask = {3}, isDone = {4}", Devices[deviceIndex].ID, nodeID, numAxes, axisMask, isDone), errorCode, LogLevel.CMD));
                        break;
                    case DevType.ML3_Slave:
                        errorCode = ElvaVia.MLink3.SafeNativeMethods.PmMxIsDone(Devices[deviceIndex].ID, nodeID, numAxes, axisMask, ref isDone);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmMxIsDone", string.Format("deviceIndex = {0}. nodeID = {1} numAxes = {2}. axisMask = {3}, isDone = {4}", Devices[deviceIndex].ID, nodeID, numAxes, axisMask, isDone), errorCode, LogLevel.CMD));
                        break;
                    case DevType.RT_Slave:
                        errorCode = ElvaVia.RTEX.SafeNativeMethods.PmMxIsDone(Devices[deviceIndex].ID, nodeID, numAxes, axisMask, ref isDone);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmMxIsDone", string.Format("deviceIndex = {0}. nodeID = {1} numAxes = {2}. axisMask = {3}, isDone = {4}", Devices[deviceIndex].ID, nodeID, numAxes, axisMask, isDone), errorCode, LogLevel.CMD));
                        break;
                }
            } catch (Exception ex) {
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "MxIsDone", ex));
                return false;
            }
            // When this returns false, either through a nonzero errorCode or an exception, isDone
            // may still hold the value the caller passed in.
            return (errorCode == 0);
        }

        /// <summary>
        /// Walks every entry in Devices in order, calls the unload routine for its family and stops
        /// at the first entry that leaves errorCode nonzero, returning false in that case.
        /// </summary>
        public static bool UnloadDevice(ref int errorCode) {
            // Stays true unless a device ends with a nonzero errorCode.
            bool flag = true;
            try {
                for (int i = 0; i < Devices.Count; i++) {
                    switch (Devices[i].DeviceType) {
                        // cEIP makes no call, so errorCode keeps the value left by the previous
                        // device or, for the first entry, the caller's value. The check after the
                        // switch then reacts to that carried value.
                        case DevType.cEIP:
                            break;
                        case DevType.PCI_Pulse:
                            // These family unload calls take no device argument, so each matching
                            // entry in Devices triggers its own call.
                            errorCode = ElvaVia.CMM.SafeNativeMethods.cmmGnDeviceUnload();
                            break;
                        case DevType.RTEX:
                            errorCode = ElvaVia.RTEX.SafeNativeMethods.GnUnloadDevice();
                            break;
                        case DevType.MLink3:
                            errorCode = ElvaVia.MLink3.SafeNativeMethods.GnUnloadDevice();
                            break;
                        case DevType.SSCNET3:
                            errorCode = ElvaVia.SSCNET3.SafeNativeMethods.GnUnloadDevice();
                            break;
                        case DevType.MLink2:
                            errorCode = ElvaVia.MLink2.SafeNativeMethods.GnUnloadDevice();
                            break;
                        case DevType.EtherCAT:
                            // Writes its status through the ref errorCode.
                            EtherCAT.SafeNativeMethods.ecGn_UnloadDevices(ref errorCode);
                            break;
                        // The DAQ, DX and CNet unload calls do not assign errorCode, so the check
                        // below uses the carried value for them too. SD and CP share one
                        // handle-based call, and so do LX1 and LX2.
                        case DevType.DAQ_SD:
                        case DevType.DAQ_CP:
                            // Only these handle-based calls pass the device's own deviceHandle.
                            ElvaVia.CPSD.SafeNativeMethods.WELREDEX_UnloadDevice(Devices[i].deviceHandle);
                            break;
                        case DevType.DAQ_LX1:
                        case DevType.DAQ_LX2:
                            LX.SafeNativeMethods.COMILX_UnloadDevice(Devices[i].deviceHandle);
                            break;
                        case DevType.DAQ_DX:
                            DX.SafeNativeMethods.DX_GnUnloadDevice();
                            break;
                        case DevType.CNet:
                            ElvaVia.CNet.SafeNativeMethods.cmnGnUnloadDevice();
                            break;
                    }
                    // One entry is logged per device at LogLevel.ERROR, whatever the result.
                    Log.Add(new LogInfo(Devices[i].Name, "UnloadDevice", string.Format("DeviceType : {0}", Devices[i].DeviceType), errorCode, LogLevel.ERROR));
                    // Example: if the second of three devices returns 5, the loop stops there, the
                    // third device is never unloaded and errorCode stays 5.
                    if (errorCode != 0) {
                        flag = false;
                        break;
                    }
                }
            } catch (Exception ex) {
                // The exception is logged under the class name, because a failure here is not tied
                // to one device.
                Log.Add(new LogInfo("ZalmeRex", "UnloadDevice", ex));
            }
            return flag;
        }

        /// <summary>
        /// Returns whether the emergency state is active on the device. The return value is the
        /// state, not the call's success; the call's status is left in errorCode.
        /// </summary>
        public static bool GnGetEmergency(int deviceIndex, ref int isDecelStop, ref int errorCode) {
            try {
                // Starts at 0, so if the device type matches no case, or the call does not write
                // it, the method returns false.
                int state = 0;
                switch (Devices[deviceIndex].DeviceType) {
                    case DevType.cEIP:
                        // Only cEIP passes the device ID, which its log labels nodeID. cEIP and
                        // PCI_Pulse do not write isDecelStop, so the caller's value stays in
                        // place.
                        errorCode = ElvaVia.cEIP.SafeNativeMethods.ceGnEmergency_Get(Devices[deviceIndex].ID, ref state);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "ceGnEmergency_Get", string.Format("nodeID = {0}. state = {1}", Devices[deviceIndex].ID, state), errorCode, LogLevel.ALL));
                        break;
                    case DevType.PCI_Pulse:
                        errorCode = ElvaVia.CMM.SafeNativeMethods.cmmGnGetEmergency(ref state);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmmGnGetEmergency", string.Format("state = {0}", state), errorCode, LogLevel.ALL));
                        break;
                    case DevType.RTEX:
                        // The "All" variants take no device ID and also report the stop mode
                        // through isDecelStop.
                        errorCode = ElvaVia.RTEX.SafeNativeMethods.GnGetEmergencyAll(ref isDecelStop, ref state);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "GnGetEmergencyAll", string.Format("isDecelStop = {0}. state = {1}", isDecelStop, state), errorCode, LogLevel.ALL));
                        break;
                    case DevType.MLink3:
                        errorCode = ElvaVia.MLink3.SafeNativeMethods.GnGetEmergencyAll(ref isDecelStop, ref state);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "GnGetEmergencyAll", string.Format("isDecelStop = {0}. state = {1}", isDecelStop, state), errorCode, LogLevel.ALL));
                        break;
                    case DevType.SSCNET3:
                        errorCode = ElvaVia.SSCNET3.SafeNativeMethods.GnGetEmergencyAll(ref isDecelStop, ref state);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "GnGetEmergencyAll", string.Format("isDecelStop = {0}. state = {1}", isDecelStop, state), errorCode, LogLevel.ALL));
                        break;
                    case DevType.MLink2:
                        errorCode = ElvaVia.MLink2.SafeNativeMethods.GnGetEmergencyAll(ref isDecelStop, ref state);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "GnGetEmergencyAll", string.Format("isDecelStop = {0}. state = {1}", isDecelStop, state), errorCode, LogLevel.ALL));
                        break;
                    case DevType.EtherCAT:
                        // EtherCAT makes two calls on the same errorCode, so after the second call
                        // errorCode shows only the state query's status.
                        bool bIsDecelStop = ElvaVia.EtherCAT.SafeNativeMethods.ecmSEMG_GetStopMode(Devices[deviceIndex].ID, ref errorCode);

                        // The bool stop mode is turned into the 0/1 form the other families use.
                        isDecelStop = bIsDecelStop ? 1 : 0;
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecmSEMG_GetStopMode", string.Format("isDecelStop = {0}", isDecelStop), errorCode, LogLevel.ALL));
                        bool bState = ElvaVia.EtherCAT.SafeNativeMethods.ecmSEMG_GetState(Devices[deviceIndex].ID, ref errorCode);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecmSEMG_GetState", string.Format("state = {0}", bState), errorCode, LogLevel.ALL));
                        // The EtherCAT state is returned directly, skipping the state == 1
                        // comparison below.
                        return bState;

                }
                // Only a value of exactly 1 counts as active; for example, a state of 2 returns
                // false.
                return (state == 1);
            } catch (EntryPointNotFoundException) {
                // A native library that lacks the entry point is logged as unsupported, and the
                // method returns true as the emergency state.
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "GnGetEmergency", "Unsupported version"));
                return true;
            } catch (Exception ex) {
                // Any other failure is also returned as true.
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "GnGetEmergency", ex));
                return true;
            }
        }

        /// <summary>
        /// Turns the emergency state on or off, passing a stop mode where the family takes one, and
        /// returns true when errorCode ends at 0.
        /// </summary>
        public static bool GnSetEmergency(int deviceIndex, bool state, int isDecelStop, ref int errorCode) {
            try {
                switch (Devices[deviceIndex].DeviceType) {
                    case DevType.cEIP:
                        // cEIP takes only the device ID and the 0/1 state. isDecelStop is not
                        // sent.
                        errorCode = ElvaVia.cEIP.SafeNativeMethods.ceGnEmergency_Set(Devices[deviceIndex].ID, state ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "ceGnEmergency_Set", string.Format("nodeID = {0}. state = {1}", Devices[deviceIndex].ID, state), errorCode, LogLevel.CMD));
                        break;
                    case DevType.PCI_Pulse:
                        // PCI_Pulse takes the state first and the stop mode second.
                        errorCode = ElvaVia.CMM.SafeNativeMethods.cmmGnSetEmergency(state ? 1 : 0, isDecelStop);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmmGnSetEmergency", string.Format("enable = {0}. isDecelStop = {1}", state, isDecelStop), errorCode, LogLevel.CMD));
                        break;
                    case DevType.RTEX:
                        // The bus-wide calls take the stop mode first and the state second, the
                        // reverse of the PCI_Pulse order.
                        errorCode = ElvaVia.RTEX.SafeNativeMethods.GnSetEmergencyAll(isDecelStop, state ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "GnSetEmergencyAll", string.Format("isDecelStop = {0}. enable = {1}", isDecelStop, state), errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink3:
                        errorCode = ElvaVia.MLink3.SafeNativeMethods.GnSetEmergencyAll(isDecelStop, state ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "GnSetEmergencyAll", string.Format("isDecelStop = {0}. enable = {1}", isDecelStop, state), errorCode, LogLevel.CMD));
                        break;
                    case DevType.SSCNET3:
                        errorCode = ElvaVia.SSCNET3.SafeNativeMethods.GnSetEmergencyAll(isDecelStop, state ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "GnSetEmergencyAll", string.Format("isDecelStop = {0}. enable = {1}", isDecelStop, state), errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink2:
                        errorCode = ElvaVia.MLink2.SafeNativeMethods.GnSetEmergencyAll(isDecelStop, state ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "GnSetEmergencyAll", string.Format("isDecelStop = {0}. enable = {1}", isDecelStop, state), errorCode, LogLevel.CMD));
                        break;
                    case DevType.EtherCAT:
                        // Only exactly 1 selects true; 0, 2 and every other value give false.
                        bool bIsDecelStop = isDecelStop == 1;
                        ElvaVia.EtherCAT.SafeNativeMethods.ecmSEMG_SetStopMode(Devices[deviceIndex].ID, bIsDecelStop, ref errorCode);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecmSEMG_SetStopMode", string.Format("isDecelStop = {0}", isDecelStop), errorCode, LogLevel.CMD));
                        // The state is written only when setting the stop mode succeeded, so a
                        // failed mode call leaves the emergency state unchanged and its error in
                        // errorCode.
                        if (errorCode == 0) {
                            ElvaVia.EtherCAT.SafeNativeMethods.ecmSEMG_SetState(Devices[deviceIndex].ID, state, ref errorCode);
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecmSEMG_SetStopMode", string.Format("state = {0}", state), errorCode, LogLevel.CMD));
                        }
                        // When state is true, the axes are stopped whether or not the native calls
                        // above succeeded. The loop covers only the first entry of motionList, up
                        // to its AxisCount.
                        if (state) {
                            for (int i=0; i < Devices[deviceIndex].motionList[0].AxisCount; i++) {
                                // Each axis of that motion list receives SxStop(0).
                                Devices[deviceIndex].motionList[0].axisList[i].SxStop(0);
                            }
                        }
                        break;
                }
                // For EtherCAT this is the status of the last native call made, either the stop
                // mode call or the state call.
                return (errorCode == 0);
            } catch (EntryPointNotFoundException) {
                // Unlike the general failure below, a missing native entry point is reported as
                // success.
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "GnSetEmergency", "Unsupported version"));
                return true;
            } catch (Exception ex) {
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "GnSetEmergency", ex));
                // Every other exception returns false.
                return false;
            }
        }

        /// <summary>
        /// Resets the device through its family's reset call and returns true when errorCode ends
        /// at 0.
        /// </summary>
        public static bool GnResetDevice(int deviceIndex, ref int errorCode) {
            try {
                switch (Devices[deviceIndex].DeviceType) {
                    case DevType.cEIP:
                        // cEIP resets the device by its ID with the fixed mode 2, as the log
                        // records.
                        errorCode = ElvaVia.cEIP.SafeNativeMethods.ceGnResetNode(Devices[deviceIndex].ID, 2);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "ceGnResetNode", string.Format("nodeID = {0}. resetMode = 2", Devices[deviceIndex].ID), errorCode, LogLevel.CMD));
                        break;
                    case DevType.PCI_Pulse:
                        // The PCI_Pulse reset takes no device argument.
                        errorCode = ElvaVia.CMM.SafeNativeMethods.cmmGnDeviceReset();
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmmGnDeviceReset", "", errorCode, LogLevel.CMD));
                        break;
                    case DevType.RTEX:
                        // RTEX, MLink3, SSCNET3 and MLink2 all pass the same fixed mask 0xFF.
                        errorCode = ElvaVia.RTEX.SafeNativeMethods.GnResetDevice(Devices[deviceIndex].ID, 0xFF);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "GnResetDevice", string.Format("deviceID = {0}. resetMask = 0xFF", Devices[deviceIndex].ID), errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink3:
                        errorCode = ElvaVia.MLink3.SafeNativeMethods.GnResetDevice(Devices[deviceIndex].ID, 0xFF);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "GnResetDevice", string.Format("deviceID = {0}. resetMask = 0xFF", Devices[deviceIndex].ID), errorCode, LogLevel.CMD));
                        break;
                    case DevType.SSCNET3:
                        errorCode = ElvaVia.SSCNET3.SafeNativeMethods.GnResetDevice(Devices[deviceIndex].ID, 0xFF);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "GnResetDevice", string.Format("deviceID = {0}. resetMask = 0xFF", Devices[deviceIndex].ID), errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink2:
                        errorCode = ElvaVia.MLink2.SafeNativeMethods.GnResetDevice(Devices[deviceIndex].ID, 0xFF);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "GnResetDevice", string.Format("deviceID = {0}. resetMask = 0xFF", Devices[deviceIndex].ID), errorCode, LogLevel.CMD));
                        break;
                    // EtherCAT makes no reset call, so the result comes from the caller's
                    // errorCode.
                    case DevType.EtherCAT:
                        break;
                }
            } catch (Exception ex) {
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "ResetDevice", ex));
                return false;
            }
            // Device types with no case also fall through to this check on the caller's errorCode.
            return (errorCode == 0);
        }

    }
}
