/*
 * Sends linear interpolated moves to motion hardware by picking, for each call, the native library
 * that matches the type of the device stored at Devices[deviceIndex]. It passes the caller's axis
 * map index and value array straight through, and it writes a log entry for every command sent and
 * for every exception caught. Each public method has shorter overloads that fill in
 * Device.DeviceIndex and a node ID of 0, then call the full form. The static ixDist buffer is
 * shared by all four command families. Each call clears it and fills it again before use, so its
 * text holds only the values of the most recent call. The SxMove overloads at the end only supply
 * default arguments and forward the call.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Windows.Forms;
using ElvaVia.cEIP;
using ElvaVia.CMM;
using ElvaVia.EtherCAT;
using ElvaVia.MLink2;
using ElvaVia.MLink3;
using ElvaVia.RTEX;
using ElvaVia.SSCNET3;

namespace ElvaVia
{
    public static partial class ZalmeRex
    {
        #region IxLine
        /// <summary>
        /// Runs a blocking relative line move over the axes grouped under mapIndex, reporting the
        /// outcome both through errorCode and through the bool result. nodeID is accepted but not
        /// used in any branch here. The switch has no slave device types, so for those types no
        /// native call is made.
        /// </summary>
        public static bool IxLine(int deviceIndex, int nodeID, int mapIndex, double[] distList, ref int errorCode)
        {
            try
            {
                // ixDist only feeds the log text: each value is followed by ", ", so {1.5, -2}
                // becomes "1.5, -2, " with a trailing separator. A null distList throws at
                // Count(), before any hardware call, and the catch below turns that into a false
                // result.
                ixDist.Clear();
                for (int i = 0; i < distList.Count(); i++)
                    ixDist.AppendFormat("{0}, ", distList[i]);

                // Devices[deviceIndex] is read before the switch runs, so an index outside the
                // collection throws and is caught below, leaving errorCode as the caller passed
                // it. A device type with no case here makes no call and does not change errorCode,
                // so the result follows whatever value came in.
                switch (Devices[deviceIndex].DeviceType)
                {
                    // The cEIP and PCI_Pulse libraries take only the map index, not a device ID.
                    // The final 1 is the blocking flag, as the log text records.
                    case DevType.cEIP:
                        errorCode = cEIP.SafeNativeMethods.cemIxLine(mapIndex, distList, 1);
                        Log.Add(new LogInfo(mapIndex.ToString(), "cemIxLine",
                            string.Format("distList = {0}. isBlocking = 1", ixDist), errorCode, LogLevel.CMD));
                        break;
                    case DevType.PCI_Pulse:
                        errorCode = CMM.SafeNativeMethods.cmmIxLine(mapIndex, distList, 1);
                        Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxLine",
                            string.Format("distList = {0}. isBlocking = 1", ixDist), errorCode, LogLevel.CMD));
                        break;
                    // The RTEX, MLink3, SSCNET3 and MLink2 calls share one signature of device ID,
                    // map index, values and blocking flag. The error code comes back as the return
                    // value.
                    case DevType.RTEX:
                        errorCode = RTEX.SafeNativeMethods.IxLine(Devices[deviceIndex].ID, mapIndex, distList, 1);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxLine",
                            string.Format("deviceList = {0}. distList = {1}. isBlocking = 1", Devices[deviceIndex].ID, ixDist),
                            errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink3:
                        errorCode = MLink3.SafeNativeMethods.IxLine(Devices[deviceIndex].ID, mapIndex, distList, 1);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxLine",
                            string.Format("deviceList = {0}. distList = {1}. isBlocking = 1", Devices[deviceIndex].ID, ixDist),
                            errorCode, LogLevel.CMD));
                        break;
                    case DevType.SSCNET3:
                        errorCode = SSCNET3.SafeNativeMethods.IxLine(Devices[deviceIndex].ID, mapIndex, distList, 1);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxLine",
                            string.Format("deviceList = {0}. distList = {1}. isBlocking = 1", Devices[deviceIndex].ID, ixDist),
                            errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink2:
                        errorCode = MLink2.SafeNativeMethods.IxLine(Devices[deviceIndex].ID, mapIndex, distList, 1);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxLine",
                            string.Format("deviceList = {0}. distList = {1}. isBlocking = 1", Devices[deviceIndex].ID, ixDist),
                            errorCode, LogLevel.CMD));
                        break;
                    // The EtherCAT call returns nothing usable here and writes the error code
                    // through the ref argument instead. The log line therefore reads errorCode
                    // only after the call has filled it in, and it records no blocking flag.
                    case DevType.EtherCAT:
                        EtherCAT.SafeNativeMethods.ecmIxMot_Line(Devices[deviceIndex].ID, mapIndex, distList, ref errorCode);
                        Log.Add(new LogInfo(mapIndex.ToString(), "ecmIxMot_Line",
                            string.Format("netID = {0}. distList = {1}", Devices[deviceIndex].ID, ixDist),
                            errorCode, LogLevel.CMD));
                        break;
                }
            }
            catch (Exception e)
            {
                // Any exception from indexing, counting or the native call ends up here. The
                // method logs it under the map index and returns false without setting errorCode,
                // so callers must check the bool result and not rely on errorCode alone.
                Log.Add(new LogInfo(mapIndex.ToString(), "IxLine", e));
                return false;
            }

            // Success means only that the selected library reported code 0. A caller that passes a
            // nonzero errorCode for an unhandled device type gets false.
            return errorCode == 0;
        }

        /// <summary>
        /// Uses the current Device.DeviceIndex and node 0, so it only suits device types that do
        /// not need a node ID.
        /// </summary>
        public static bool IxLineStart(int mapIndex, double[] distList, ref int errorCode)
        {
            return IxLineStart(Device.DeviceIndex, 0, mapIndex, distList, ref errorCode);
        }

        /// <summary>
        /// Fills in node 0 and forwards the call. For the three slave device types this addresses
        /// node 0.
        /// </summary>
        public static bool IxLineStart(int deviceIndex, int mapIndex, double[] distList, ref int errorCode)
        {
            return IxLineStart(deviceIndex, 0, mapIndex, distList, ref errorCode);
        }

        /// <summary>
        /// Start form of the relative line move. Apart from EtherCAT, the native calls here take no
        /// blocking flag, unlike IxLine. Beyond the seven device types IxLine handles, this method
        /// also covers RT_Slave, ML2_Slave and ML3_Slave. Those three are the only branches that
        /// use nodeID.
        /// </summary>
        public static bool IxLineStart(int deviceIndex, int nodeID, int mapIndex, double[] distList, ref int errorCode)
        {
            try
            {
                ixDist.Clear();
                for (int i = 0; i < distList.Count(); i++)
                    ixDist.AppendFormat("{0}, ", distList[i]);

                switch (Devices[deviceIndex].DeviceType)
                {
                    // The cEIP and PCI_Pulse Start calls take just the map index and values. Their
                    // log text omits the device ID because none is sent.
                    case DevType.cEIP:
                        errorCode = cEIP.SafeNativeMethods.cemIxLineStart(mapIndex, distList);
                        Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxLine",
                            String.Format("distList = {0}", ixDist),
                            errorCode, LogLevel.CMD));
                        break;
                    case DevType.PCI_Pulse:
                        errorCode = CMM.SafeNativeMethods.cmmIxLineStart(mapIndex, distList);
                        Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxLineStart",
                            String.Format("distList = {0}", ixDist),
                            errorCode, LogLevel.CMD));
                        break;
                    // For these four bus types the log label says deviceIndex, but the value
                    // logged is the device's ID, the same one passed to the native call.
                    case DevType.RTEX:
                        errorCode = RTEX.SafeNativeMethods.IxLineStart(Devices[deviceIndex].ID, mapIndex, distList);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxLineStart",
                            string.Format("deviceIndex = {0}. distList = {1}", Devices[deviceIndex].ID, ixDist),
                            errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink3:
                        errorCode = MLink3.SafeNativeMethods.IxLineStart(Devices[deviceIndex].ID, mapIndex, distList);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxLineStart",
                            string.Format("deviceIndex = {0}. distList = {1}", Devices[deviceIndex].ID, ixDist),
                            errorCode, LogLevel.CMD));
                        break;
                    case DevType.SSCNET3:
                        errorCode = SSCNET3.SafeNativeMethods.IxLineStart(Devices[deviceIndex].ID, mapIndex, distList);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxLineStart",
                            string.Format("deviceIndex = {0}. distList = {1}", Devices[deviceIndex].ID, ixDist),
                            errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink2:
                        errorCode = MLink2.SafeNativeMethods.IxLineStart(Devices[deviceIndex].ID, mapIndex, distList);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxLineStart",
                            string.Format("deviceIndex = {0}. distList = {1}", Devices[deviceIndex].ID, ixDist),
                            errorCode, LogLevel.CMD));
                        break;
                    // As in IxLine, EtherCAT reports its error through the ref argument rather
                    // than a return value.
                    case DevType.EtherCAT:
                        EtherCAT.SafeNativeMethods.ecmIxMot_LineStart(Devices[deviceIndex].ID, mapIndex, distList, ref errorCode);
                        Log.Add(new LogInfo(mapIndex.ToString(), "ecmIxMot_LineStart",
                            string.Format("netID = {0}. distList = {1}", Devices[deviceIndex].ID, ixDist),
                            errorCode, LogLevel.CMD));
                        break;
                    // For the slave types, the library of the matching bus family receives both
                    // the device ID and the caller's nodeID, through its Pm-prefixed entry point.
                    // So an RT_Slave goes through the RTEX library and an ML3_Slave through the
                    // MLink3 library.
                    case DevType.RT_Slave:
                        errorCode = RTEX.SafeNativeMethods.PmIxLineStart(Devices[deviceIndex].ID, nodeID, mapIndex, distList);
                        Log.Add(new LogInfo(mapIndex.ToString(), "PmIxLineStart",
                            string.Format("deviceIndex = {0}. nodeID = {1}. distList = {2}",
                            Devices[deviceIndex].ID, nodeID, ixDist), errorCode, LogLevel.CMD));
                        break;
                    case DevType.ML2_Slave:
                        errorCode = MLink2.SafeNativeMethods.PmIxLineStart(Devices[deviceIndex].ID, nodeID, mapIndex, distList);
                        Log.Add(new LogInfo(mapIndex.ToString(), "PmIxLineStart",
                            string.Format("deviceIndex = {0}. nodeID = {1}. distList = {2}",
                            Devices[deviceIndex].ID, nodeID, ixDist), errorCode, LogLevel.CMD));
                        break;
                    case DevType.ML3_Slave:
                        errorCode = MLink3.SafeNativeMethods.PmIxLineStart(Devices[deviceIndex].ID, nodeID, mapIndex, distList);
                        Log.Add(new LogInfo(mapIndex.ToString(), "PmIxLineStart",
                            string.Format("deviceIndex = {0}. nodeID = {1}. distList = {2}",
                            Devices[deviceIndex].ID, nodeID, ixDist), errorCode, LogLevel.CMD));
                        break;
                }
            }
            catch (Exception e)
            {
                // The catch works as in IxLine: the exception is logged under this method's name,
                // false is returned and errorCode is left unchanged.
                Log.Add(new LogInfo(mapIndex.ToString(), "IxLineStart", e));
                return false;
            }

            return errorCode == 0;
        }

        /// <summary>
        /// Line move toward the values in positionList, called on the current device with node 0.
        /// </summary>
        public static bool IxLineTo(int mapIndex, double[] positionList, ref int errorCode)
        {
            return IxLineTo(Device.DeviceIndex, 0, mapIndex, positionList, ref errorCode);
        }

        /// <summary>
        /// Passes node 0 so that the dispatch logic lives in the full overload.
        /// </summary>
        public static bool IxLineTo(int deviceIndex, int mapIndex, double[] positionList, ref int errorCode)
        {
            return IxLineTo(deviceIndex, 0, mapIndex, positionList, ref errorCode);
        }

        /// <summary>
        /// Blocking line move that passes positionList to the native "To" entry points. It has the
        /// same device coverage as IxLine, so the slave types are skipped and nodeID goes unused.
        /// ixDist is filled from positionList here and is logged under the label posList.
        /// </summary>
        public static bool IxLineTo(int deviceIndex, int nodeID, int mapIndex, double[] positionList, ref int errorCode)
        {
            try
            {
                ixDist.Clear();
                for (int i = 0; i < positionList.Count(); i++)
                    ixDist.AppendFormat("{0}, ", positionList[i]);

                switch (Devices[deviceIndex].DeviceType)
                {
                    // The blocking flag is again fixed at 1 for cEIP and PCI_Pulse, and for the
                    // four bus libraries below.
                    case DevType.cEIP:
                        errorCode = cEIP.SafeNativeMethods.cemIxLineTo(mapIndex, positionList, 1);
                        Log.Add(new LogInfo(mapIndex.ToString(), "cemIxLineTo",
                            string.Format("posList = {0}. isBlocking = 1", ixDist), errorCode, LogLevel.CMD));
                        break;
                    case DevType.PCI_Pulse:
                        errorCode = CMM.SafeNativeMethods.cmmIxLineTo(mapIndex, positionList, 1);
                        Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxLineTo",
                            string.Format("posList = {0}. isBlocking = 1", ixDist), errorCode, LogLevel.CMD));
                        break;
                    case DevType.RTEX:
                        errorCode = RTEX.SafeNativeMethods.IxLineTo(Devices[deviceIndex].ID, mapIndex, positionList, 1);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxLineTo",
                            string.Format("deviceList = {0}. posList = {1}. isBlocking = 1",
                            Devices[deviceIndex].ID, ixDist), errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink3:
                        errorCode = MLink3.SafeNativeMethods.IxLineTo(Devices[deviceIndex].ID, mapIndex, positionList, 1);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxLineTo",
                            string.Format("deviceList = {0}. posList = {1}. isBlocking = 1",
                            Devices[deviceIndex].ID, ixDist), errorCode, LogLevel.CMD));
                        break;
                    case DevType.SSCNET3:
                        errorCode = SSCNET3.SafeNativeMethods.IxLineTo(Devices[deviceIndex].ID, mapIndex, positionList, 1);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxLineTo",
                            string.Format("deviceList = {0}. posList = {1}. isBlocking = 1",
                            Devices[deviceIndex].ID, ixDist), errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink2:
                        errorCode = MLink2.SafeNativeMethods.IxLineTo(Devices[deviceIndex].ID, mapIndex, positionList, 1);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxLineTo",
                            string.Format("deviceList = {0}. posList = {1}. isBlocking = 1",
                            Devices[deviceIndex].ID, ixDist), errorCode, LogLevel.CMD));
                        break;
                    // EtherCAT has its own entry point and ref error argument. Its log line
                    // records the net ID and positions but no blocking flag.
                    case DevType.EtherCAT:
                        EtherCAT.SafeNativeMethods.ecmIxMot_LineTo(Devices[deviceIndex].ID, mapIndex, positionList, ref errorCode);
                        Log.Add(new LogInfo(mapIndex.ToString(), "ecmIxMot_LineTo",
                            string.Format("netID = {0}. posList = {1}", Devices[deviceIndex].ID, ixDist),
                            errorCode, LogLevel.CMD));
                        break;
                }
            }
            catch (Exception e)
            {
                // Exception handling is the same as in the other methods: log, return false, leave
                // errorCode untouched.
                Log.Add(new LogInfo(mapIndex.ToString(), "IxLineTo", e));
                return false;
            }

            return errorCode == 0;
        }
        
        /// <summary>
        /// Start form of the move toward positions, called on the current device with node 0.
        /// </summary>
        public static bool IxLineToStart(int mapIndex, double[] positionList, ref int errorCode)
        {
            return IxLineToStart(Device.DeviceIndex, 0, mapIndex, positionList, ref errorCode);
        }

        /// <summary>
        /// Forwards with node 0. The slave branches in the full overload then address node 0.
        /// </summary>
        public static bool IxLineToStart(int deviceIndex, int mapIndex, double[] positionList, ref int errorCode)
        {
            return IxLineToStart(deviceIndex, 0, mapIndex, positionList, ref errorCode);
        }

        /// <summary>
        /// Non-blocking counterpart of IxLineTo. Like IxLineStart, it adds the three slave device
        /// types, which take nodeID, and it passes no blocking flag except through EtherCAT's own
        /// signature.
        /// </summary>
        public static bool IxLineToStart(int deviceIndex, int nodeID, int mapIndex, double[] positionList, ref int errorCode)
        {
            try
            {
                ixDist.Clear();
                for (int i = 0; i < positionList.Count(); i++)
                    ixDist.AppendFormat("{0}, ", positionList[i]);

                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.cEIP:
                        // cEIP and PCI_Pulse again address the move by map index alone.
                        errorCode = cEIP.SafeNativeMethods.cemIxLineToStart(mapIndex, positionList);
                        Log.Add(new LogInfo(mapIndex.ToString(), "cemIxLineToStart",
                            String.Format("posList = {0}", ixDist),
                            errorCode, LogLevel.CMD));
                        break;
                    case DevType.PCI_Pulse:
                        errorCode = CMM.SafeNativeMethods.cmmIxLineToStart(mapIndex, positionList);
                        Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxLineToStart",
                            String.Format("posList = {0}", ixDist),
                            errorCode, LogLevel.CMD));
                        break;
                    case DevType.RTEX:
                        errorCode = RTEX.SafeNativeMethods.IxLineToStart(Devices[deviceIndex].ID, mapIndex, positionList);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxLineToStart",
                            string.Format("deviceIndex = {0}. posList = {1}", Devices[deviceIndex].ID, ixDist),
                            errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink3:
                        errorCode = MLink3.SafeNativeMethods.IxLineToStart(Devices[deviceIndex].ID, mapIndex, positionList);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxLineToStart",
                            string.Format("deviceIndex = {0}. posList = {1}", Devices[deviceIndex].ID, ixDist),
                            errorCode, LogLevel.CMD));
                        break;
                    case DevType.SSCNET3:
                        errorCode = SSCNET3.SafeNativeMethods.IxLineToStart(Devices[deviceIndex].ID, mapIndex, positionList);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxLineToStart",
                            string.Format("deviceIndex = {0}. posList = {1}", Devices[deviceIndex].ID, ixDist),
                            errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink2:
                        errorCode = MLink2.SafeNativeMethods.IxLineToStart(Devices[deviceIndex].ID, mapIndex, positionList);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxLineToStart",
                            string.Format("deviceIndex = {0}. posList = {1}", Devices[deviceIndex].ID, ixDist),
                            errorCode, LogLevel.CMD));
                        break;
                    case DevType.EtherCAT:
                        EtherCAT.SafeNativeMethods.ecmIxMot_LineToStart(Devices[deviceIndex].ID, mapIndex, positionList, ref errorCode);
                        Log.Add(new LogInfo(mapIndex.ToString(), "ecmIxMot_LineToStart",
                            string.Format("netID = {0}. posList = {1}", Devices[deviceIndex].ID, ixDist),
                            errorCode, LogLevel.CMD));
                        break;
                    // Each slave type goes to the PmIxLineToStart of its bus library, with the
                    // device ID and nodeID placed before the map index.
                    case DevType.RT_Slave:
                        errorCode = RTEX.SafeNativeMethods.PmIxLineToStart(Devices[deviceIndex].ID, nodeID, mapIndex, positionList);
                        Log.Add(new LogInfo(mapIndex.ToString(), "PmIxLineToStart",
                            string.Format("deviceIndex = {0}. nodeID = {1}. posList = {2}",
                            Devices[deviceIndex].ID, nodeID, ixDist), errorCode, LogLevel.CMD));
                        break;
                    case DevType.ML2_Slave:
                        errorCode = MLink2.SafeNativeMethods.PmIxLineToStart(Devices[deviceIndex].ID, nodeID, mapIndex, positionList);
                        Log.Add(new LogInfo(mapIndex.ToString(), "PmIxLineToStart",
                            string.Format("deviceIndex = {0}. nodeID = {1}. posList = {2}",
                            Devices[deviceIndex].ID, nodeID, ixDist), errorCode, LogLevel.CMD));
                        break;
                    case DevType.ML3_Slave:
                        errorCode = MLink3.SafeNativeMethods.PmIxLineToStart(Devices[deviceIndex].ID, nodeID, mapIndex, positionList);
                        Log.Add(new LogInfo(mapIndex.ToString(), "PmIxLineToStart",
                            string.Format("deviceIndex = {0}. nodeID = {1}. posList = {2}",
                            Devices[deviceIndex].ID, nodeID, ixDist), errorCode, LogLevel.CMD));
                        break;
                }
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxLineToStart", e));
                return false;
            }

            // True only when the native layer reported 0. For a device type with no case, the
            // result depends on the errorCode the caller passed in.
            return errorCode == 0;
        }
        #endregion

        #region SxMove
        /// <summary>
        /// Uses Device.DeviceIndex, puts 0 in the second argument and uses 0 for isBlocking, then
        /// forwards to the six-argument SxMove.
        /// </summary>
        public static bool SxMove(int axisID, double distance, ref int errorCode)
        {
            return SxMove(Device.DeviceIndex, 0, axisID, distance, 0, ref errorCode);
        }

        /// <summary>
        /// Same defaults as the overload above, but on the device given by deviceIndex.
        /// </summary>
        public static bool SxMove(int deviceIndex, int axisID, double distance, ref int errorCode)
        {
            return SxMove(deviceIndex, 0, axisID, distance, 0, ref errorCode);
        }

        /// <summary>
        /// Lets the caller choose isBlocking while the second argument stays 0 in the forwarded
        /// call.
        /// </summary>
        public static bool SxMove(int deviceIndex, int axisID, double distance, int isBlocking, ref int errorCode)
        {
            return SxMove(deviceIndex, 0, axisID, distance, isBlocking, ref errorCode);
        }

        #endregion
    }
}
