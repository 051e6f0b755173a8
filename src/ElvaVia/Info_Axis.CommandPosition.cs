/*
 * Reads and writes an axis's command position over several motion buses by switching on deviceType
 * to the matching native library or, for EtherCAT slave axes, to the process data objects. The
 * field commandPosition is both the native out-parameter and a local cache. The getter returns
 * whatever that field holds after the query. The setter stores the requested value only when the
 * return code is zero. Each native call is followed by a log entry with its return code, and
 * exceptions raised inside either try block are logged rather than rethrown.
 */
using System;

namespace ElvaVia
{
    public partial class Info_Axis : IDisposable
    {
        /// <summary>
        /// The getter logs each native return code but never checks it, so the returned value is
        /// whatever the native call left in commandPosition.
        /// </summary>
        public double CommandPosition
        {
            get
            {
                try
                {
                    int ret = 0;
                    // A deviceType with no case makes no call, and the getter returns the cached
                    // value unchanged.
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            // Every bus call here passes 0 as the source argument. PCI_Pulse and
                            // cEIP address the axis by ID alone, while the network buses also pass
                            // motInfo.ID to select the device.
                            ret = CMM.SafeNativeMethods.cmmStGetPosition(ID, 0, ref commandPosition);
                            Log.Add(new LogInfo(axisName, "cmmStGetPosition", string.Format("source : 0. commandPosition = {0}", commandPosition), ret, LogLevel.ALL));
                            break;
                        case DevType.cEIP:
                            ret = cEIP.SafeNativeMethods.cemStPosition_Get(ID, 0, ref commandPosition);
                            Log.Add(new LogInfo(axisName, "cemStPosition_Get", string.Format("source : 0. commandPosition = {0}", commandPosition), ret, LogLevel.ALL));
                            break;
                        case DevType.RTEX:
                            ret = RTEX.SafeNativeMethods.StGetPosition(motInfo.ID, ID, 0, ref commandPosition);
                            Log.Add(new LogInfo(axisName, "StGetPosition", string.Format("deviceID = {0}. source : 0. commandPosition = {1}", motInfo.ID, commandPosition), ret, LogLevel.ALL));
                            break;
                        case DevType.MLink3:
                            ret = MLink3.SafeNativeMethods.StGetPosition(motInfo.ID, ID, 0, ref commandPosition);
                            Log.Add(new LogInfo(axisName, "StGetPosition", string.Format("deviceID = {0}. source : 0. commandPosition = {1}", motInfo.ID, commandPosition), ret, LogLevel.ALL));
                            break;
                        case DevType.SSCNET3:
                            ret = SSCNET3.SafeNativeMethods.StGetPosition(motInfo.ID, ID, 0, ref commandPosition);
                            Log.Add(new LogInfo(axisName, "StGetPosition", string.Format("deviceID = {0}. source : 0. commandPosition = {1}", motInfo.ID, commandPosition), ret, LogLevel.ALL));
                            break;
                        case DevType.MLink2:
                            ret = MLink2.SafeNativeMethods.StGetPosition(motInfo.ID, ID, 0, ref commandPosition);
                            Log.Add(new LogInfo(axisName, "StGetPosition", string.Format("deviceID = {0}. source : 0. commandPosition = {1}", motInfo.ID, commandPosition), ret, LogLevel.ALL));
                            break;
                        case DevType.EtherCAT:
                            if (!info.isSlave)
                            {
                                // Unlike the other buses, this function returns the position and
                                // reports its status through ret by reference, so commandPosition
                                // is overwritten with its return value.
                                commandPosition = EtherCAT.SafeNativeMethods.ecmSxSt_GetPosition(motInfo.ID, ID, 0, ref ret);
                                Log.Add(new LogInfo(axisName, "ecmSxSt_GetPosition", string.Format("netID = {0}. source : 0. commandPosition = {1}", motInfo.ID, commandPosition), ret, LogLevel.ALL));
                            }
                            else// Slave일 경우
                            {
                                // With no connection, the PDOs are not read and the last cached
                                // value is returned.
                                if (connectState == 0) return commandPosition;
                                // CMC and ETS_OHT servos report the actual position from the input
                                // PDO. Every other servo type reports the target position held in
                                // the output PDO, which is the value last commanded rather than
                                // one read back from the drive.
                                switch (info.servoType)
                                {
                                    case Item.ServoType.CMC:
                                    case Item.ServoType.ETS_OHT:
                                        // If the PDO object is null, the null-propagating read
                                        // gives a null double? and the cast throws. The catch
                                        // below logs this, and the cached value is returned.
                                        commandPosition = (double)(inPDO?.Position_Actual_Value);
                                        break;
                                    default:
                                        commandPosition = (double)(outPDO?.Target_Position);
                                        break;
                                }
                            }

                            break;
                        case DevType.ML2_Slave:
                            ret = MLink2.SafeNativeMethods.PmStGetPosition(motInfo.ID, info.nodeID, ID, 0, ref commandPosition);
                            Log.Add(new LogInfo(axisName, "StGetPosition", string.Format("deviceID = {0}. axisID = {1}. source : 0. commandPosition = {2}", motInfo.ID, info.nodeID, commandPosition), ret, LogLevel.ALL));
                            break;
                        case DevType.ML3_Slave:
                            ret = MLink3.SafeNativeMethods.PmStGetPosition(motInfo.ID, info.nodeID, ID, 0, ref commandPosition);
                            Log.Add(new LogInfo(axisName, "StGetPosition", string.Format("deviceID = {0}. axisID = {1}. source : 0. commandPosition = {2}", motInfo.ID, info.nodeID, commandPosition), ret, LogLevel.ALL));
                            break;
                        case DevType.RT_Slave:
                            ret = RTEX.SafeNativeMethods.PmStGetPosition(motInfo.ID, info.nodeID, ID, 0, ref commandPosition);
                            Log.Add(new LogInfo(axisName, "StGetPosition", string.Format("deviceID = {0}. axisID = {1}. source : 0. commandPosition = {2}", motInfo.ID, info.nodeID, commandPosition), ret, LogLevel.ALL));
                            break;
                    }
                }
                catch (Exception e) { Log.Add(new LogInfo(axisName, "commandPosition_Get", e)); }

                // Reached on success, on an unmatched type or after a caught exception, and each
                // time the result is the field's current content.
                return commandPosition;
            }
            set
            {
                try
                {
                    // Starts at 0 so that paths that never assign it count as success at the cache
                    // update below. These paths are the EtherCAT slave branch and an unmatched
                    // deviceType.
                    int ret = 0;

                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            ret = CMM.SafeNativeMethods.cmmStSetPosition(ID, 0, value);
                            Log.Add(new LogInfo(axisName, "cmmStSetPosition", string.Format("source : 0. commandPosition = {0}", value), ret, LogLevel.ERROR));
                            break;
                        case DevType.cEIP:
                            ret = cEIP.SafeNativeMethods.cemStPosition_Set(ID, 0, value);
                            Log.Add(new LogInfo(axisName, "cemStPosition_Set", string.Format("source : 0. commandPosition = {0}", value), ret, LogLevel.ERROR));
                            break;
                        case DevType.RTEX:
                            ret = RTEX.SafeNativeMethods.StSetPosition(motInfo.ID, ID, 0, value);
                            Log.Add(new LogInfo(axisName, "StSetPosition", string.Format("deviceID = {0}. source : 0. commandPosition = {1}", motInfo.ID, value), ret, LogLevel.ERROR));
                            break;
                        case DevType.MLink3:
                            ret = MLink3.SafeNativeMethods.StSetPosition(motInfo.ID, ID, 0, value);
                            Log.Add(new LogInfo(axisName, "StSetPosition", string.Format("deviceID = {0}. source : 0. commandPosition = {1}", motInfo.ID, value), ret, LogLevel.ERROR));
                            break;
                        case DevType.SSCNET3:
                            ret = SSCNET3.SafeNativeMethods.StSetPosition(motInfo.ID, ID, 0, value);
                            Log.Add(new LogInfo(axisName, "StSetPosition", string.Format("deviceID = {0}. source : 0. commandPosition = {1}", motInfo.ID, value), ret, LogLevel.ERROR));
                            break;
                        case DevType.MLink2:
                            ret = MLink2.SafeNativeMethods.StSetPosition(motInfo.ID, ID, 0, value);
                            Log.Add(new LogInfo(axisName, "StSetPosition", string.Format("deviceID = {0}. source : 0. commandPosition = {1}", motInfo.ID, value), ret, LogLevel.ERROR));
                            break;
                        case DevType.EtherCAT:
                            if (!info.isSlave)
                            {
                                // Takes no source argument, and the status comes back through ret
                                // by reference, as in the getter.
                                EtherCAT.SafeNativeMethods.ecmSxSt_SetPosition(motInfo.ID, ID, value, ref ret);
                                Log.Add(new LogInfo(axisName, "ecmSxSt_SetPosition", string.Format("netID = {0}. position = {1}", motInfo.ID, value), ret, LogLevel.ERROR));
                            }
                            else// Slave일 경우
                            {
                                // The slave branch ignores value: it zeroes Target_Position, sets
                                // bit 0x0800 in Control_Word while keeping the other bits, and
                                // then writes the output PDO.
                                outPDO.Target_Position = 0;
                                outPDO.Control_Word |= (Int32)0x0800;
                                // Called only after both field changes above are made, so one
                                // write carries both.
                                WriteOutPDO();
                            }
                            break;

                        case DevType.ML2_Slave:
                            // Slave variants pass info.nodeID between the device ID and the axis
                            // ID, both here and in the getter.
                            ret = MLink2.SafeNativeMethods.PmStSetPosition(motInfo.ID, info.nodeID, ID, 0, value);
                            Log.Add(new LogInfo(axisName, "PmStSetPosition", string.Format("deviceID = {0}. nodeID = {1}. source : 0. commandPosition = {2}", motInfo.ID, info.nodeID, value), ret, LogLevel.ERROR));
                            break;
                        case DevType.ML3_Slave:
                            ret = MLink3.SafeNativeMethods.PmStSetPosition(motInfo.ID, info.nodeID, ID, 0, value);
                            Log.Add(new LogInfo(axisName, "PmStSetPosition", string.Format("deviceID = {0}. nodeID = {1}. source : 0. commandPosition = {2}", motInfo.ID, info.nodeID, value), ret, LogLevel.ERROR));
                            break;
                        case DevType.RT_Slave:
                            ret = RTEX.SafeNativeMethods.PmStSetPosition(motInfo.ID, info.nodeID, ID, 0, value);
                            Log.Add(new LogInfo(axisName, "PmStSetPosition", string.Format("deviceID = {0}. nodeID = {1}. source : 0. commandPosition = {2}", motInfo.ID, info.nodeID, value), ret, LogLevel.ERROR));
                            break;
                    }

                    // Because ret stays 0 on the slave path, the cache records value even though
                    // the PDO received 0. For example, setting 125.0 on a connected EtherCAT slave
                    // of another servo type stores 125.0 here, but the getter then reads
                    // Target_Position and returns 0. An exception thrown earlier skips this line
                    // and leaves the old cache.
                    if (ret == 0) commandPosition = value;
                }
                catch (Exception e) { Log.Add(new LogInfo(axisName, "commandPosition_Set", e)); }
            }
        }
    }
}
