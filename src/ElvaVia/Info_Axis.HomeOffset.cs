/*
 * Exposes an axis's homing offset and homing position-clear mode as properties that route every
 * read and write to the native motion library chosen by deviceType, with the fields home_Offset
 * and home_PosClrMode caching the last known value. Getters copy the cache into a _prv field, let
 * the native call overwrite the cache through ref, and log a SETUPCHANGE entry only when the value
 * moved. Setters send the new value, log the call with its return code, and update the cache only
 * when that code is 0. Some native calls read or write the whole homing configuration, so the
 * offset getter also refreshes home_Mode, home_EzCount and home_EscapeDistance, and the offset
 * setter sends those cached fields back.
 */
using System;
using ElvaVia.CMM;
using ElvaVia.cEIP;
using ElvaVia.EtherCAT;
using ElvaVia.MLink2;
using ElvaVia.MLink3;
using ElvaVia.RTEX;
using ElvaVia.SSCNET3;

namespace ElvaVia
{
    public partial class Info_Axis : IDisposable
    {
        /// <summary>
        /// For a device type with no case below, a read leaves the cached offset untouched, and a
        /// write, because rc stays 0, puts the value into the cache with no native call.
        /// </summary>
        public double Home_Offset
        {
            get
            {
                try
                {
                    int rc = 0;
                    // The snapshot lets each case compare before and after the native call, so a
                    // read that finds the same offset adds no log entry; with cache 5.0 and device
                    // 5.0 nothing is logged, with device 7.5 the entry reads 5 → 7.5.
                    home_Offset_prv = home_Offset;

                    // RTEX, MLink3, SSCNET3 and MLink2 cards have a dedicated offset read; the
                    // pulse card, cEIP and the slave types read the full homing configuration
                    // instead.
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            // This read fills the whole homing configuration, so home_Mode,
                            // home_EzCount and home_EscapeDistance are refreshed as a side effect;
                            // the setter later sends these same fields back with the new offset.
                            rc = CMM.SafeNativeMethods.cmmHomeGetConfig(ID, ref home_Mode, ref home_EzCount, ref home_EscapeDistance, ref home_Offset);
                            if (home_Offset_prv != home_Offset) Log.Add(new LogInfo(axisName, "cmmHomeGetConfig", string.Format("homeMode = {0}. homeEzCount = {1}. homeEscapeDistance = {2}. homeOffset = {3} → {4}", home_Mode, home_EzCount, home_EscapeDistance, home_Offset_prv, home_Offset), rc, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.cEIP:
                            // Same as the pulse case but also refreshes home_Direction, which the
                            // cEIP setter sends back.
                            rc = cEIP.SafeNativeMethods.cemHomeConfig_Get(ID, ref home_Mode, ref home_Direction, ref home_EzCount, ref home_EscapeDistance, ref home_Offset);
                            if (home_Offset_prv != home_Offset) Log.Add(new LogInfo(axisName, "cemHomeConfig_Get", string.Format("homeMode = {0}. homeDir = {1}. homeEzCount = {2}. homeEscapeDistance = {3}. homeOffset = {4} → {5}", home_Mode, home_Direction, home_EzCount, home_EscapeDistance, home_Offset_prv, home_Offset), rc, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.RTEX:
                            // Uses the card ID from motInfo.ID plus the axis ID and fetches only
                            // the offset, so the other cached homing fields keep whatever they
                            // held.
                            rc = ElvaVia.RTEX.SafeNativeMethods.HomeGetOffset(motInfo.ID, ID, ref home_Offset);
                            if (home_Offset_prv != home_Offset) Log.Add(new LogInfo(axisName, "HomeGetOffset", string.Format("deviceID = {0}. homeOffset = {1} → {2}", motInfo.ID, home_Offset_prv, home_Offset), rc, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.MLink3:
                            rc = ElvaVia.MLink3.SafeNativeMethods.HomeGetOffset(motInfo.ID, ID, ref home_Offset);
                            if (home_Offset_prv != home_Offset) Log.Add(new LogInfo(axisName, "HomeGetOffset", string.Format("deviceID = {0}. homeOffset = {1} → {2}", motInfo.ID, home_Offset_prv, home_Offset), rc, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.SSCNET3:
                            rc = ElvaVia.SSCNET3.SafeNativeMethods.HomeGetOffset(motInfo.ID, ID, ref home_Offset);
                            if (home_Offset_prv != home_Offset) Log.Add(new LogInfo(axisName, "HomeGetOffset", string.Format("deviceID = {0}. homeOffset = {1} → {2}", motInfo.ID, home_Offset_prv, home_Offset), rc, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.MLink2:
                            rc = ElvaVia.MLink2.SafeNativeMethods.HomeGetOffset(motInfo.ID, ID, ref home_Offset);
                            if (home_Offset_prv != home_Offset) Log.Add(new LogInfo(axisName, "HomeGetOffset", string.Format("deviceID = {0}. homeOffset = {1} → {2}", motInfo.ID, home_Offset_prv, home_Offset), rc, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.EtherCAT:
                            // Only a non-slave EtherCAT axis is read here; for a slave axis
                            // nothing is fetched, so the getter returns whatever the setter last
                            // cached.
                            if (!info.isSlave)
                            {
                                // Unlike the other libraries, this call returns the offset itself
                                // and reports its status through rc by ref.
                                home_Offset = ElvaVia.EtherCAT.SafeNativeMethods.ecmHomeCfg_GetOffset(motInfo.ID, ID, ref rc);
                                if (home_Offset_prv != home_Offset) Log.Add(new LogInfo(axisName, "ecmHomeCfg_GetOffset", string.Format("netID = {0}. homeOffset = {1} → {2}", motInfo.ID, home_Offset_prv, home_Offset), rc, LogLevel.SETUPCHANGE));
                            }
                            break;
                        case DevType.ML2_Slave:
                            // The slave is addressed by card ID, node ID and axis ID; escape
                            // distance comes back as an int through tempInt before being copied
                            // into home_EscapeDistance, and the setter casts it back to int for
                            // the matching set call.
                            rc = ElvaVia.MLink2.SafeNativeMethods.PmHomeGetConfig(motInfo.ID, info.nodeID, ID, ref home_Mode, ref home_Direction, ref home_EzCount, ref tempInt, ref home_Offset); home_EscapeDistance = tempInt;
                            if (home_Offset_prv != home_Offset) Log.Add(new LogInfo(axisName, "PmHomeGetConfig", string.Format("deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3}. homeEzCount = {4}. homeEscapeDistance = {5}. homeOffset = {6} → {7}", motInfo.ID, info.nodeID, home_Mode, home_Direction, home_EzCount, home_EscapeDistance, home_Offset_prv, home_Offset), rc, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML3_Slave:
                            rc = ElvaVia.MLink3.SafeNativeMethods.PmHomeGetConfig(motInfo.ID, info.nodeID, ID, ref home_Mode, ref home_Direction, ref home_EzCount, ref tempInt, ref home_Offset); home_EscapeDistance = tempInt;
                            if (home_Offset_prv != home_Offset) Log.Add(new LogInfo(axisName, "PmHomeGetConfig", string.Format("deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3}. homeEzCount = {4}. homeEscapeDistance = {5}. homeOffset = {6} → {7}", motInfo.ID, info.nodeID, home_Mode, home_Direction, home_EzCount, home_EscapeDistance, home_Offset_prv, home_Offset), rc, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.RT_Slave:
                            rc = ElvaVia.RTEX.SafeNativeMethods.PmHomeGetConfig(motInfo.ID, info.nodeID, ID, ref home_Mode, ref home_Direction, ref home_EzCount, ref tempInt, ref home_Offset); home_EscapeDistance = tempInt;
                            if (home_Offset_prv != home_Offset) Log.Add(new LogInfo(axisName, "PmHomeGetConfig", string.Format("deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3}. homeEzCount = {4}. homeEscapeDistance = {5}. homeOffset = {6} → {7}", motInfo.ID, info.nodeID, home_Mode, home_Direction, home_EzCount, home_EscapeDistance, home_Offset_prv, home_Offset), rc, LogLevel.SETUPCHANGE));
                            break;
                    }
                }
                catch (Exception er) { Log.Add(new LogInfo(axisName, "homeOffset_Get", er)); }

                // Returned even when the native call failed or threw, so a caller gets the last
                // cached value rather than an error; rc only feeds the log here.
                return home_Offset;
            }
            // The native write goes out first and the cache is updated last, once rc is known.
            set
            {
                try
                {
                    int rc = 0;
                    // Nothing here checks value; it goes to the device as given.
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            // The full configuration call needs every homing field, so mode, EZ
                            // count and escape distance come from the cache; reading Home_Offset
                            // first refreshes them from the device, otherwise whatever the fields
                            // last held is written back together with the new offset.
                            rc = CMM.SafeNativeMethods.cmmHomeSetConfig(ID, home_Mode, home_EzCount, home_EscapeDistance, value);
                            // Every set is logged with its rc at ERROR level whether or not it
                            // succeeded, while the getter's change entries use SETUPCHANGE.
                            Log.Add(new LogInfo(axisName, "cmmHomeSetConfig", string.Format("homeMode = {0}. homeEzCount = {1}. homeEscapeDistance = {2}. homeOffset = {3}", home_Mode, home_EzCount, home_EscapeDistance, value), rc, LogLevel.ERROR));
                            break;
                        case DevType.cEIP:
                            rc = cEIP.SafeNativeMethods.cemHomeConfig_Set(ID, home_Mode, home_Direction, home_EzCount, home_EscapeDistance, value);
                            Log.Add(new LogInfo(axisName, "cemHomeConfig_Set", string.Format("homeMode = {0}. homeDir = {1}. homeEzCount = {2}. homeEscapeDistance = {3}. homeOffset = {4}", home_Mode, home_Direction, home_EzCount, home_EscapeDistance, value), rc, LogLevel.ERROR));
                            break;
                        case DevType.RTEX:
                            rc = ElvaVia.RTEX.SafeNativeMethods.HomeSetOffset(motInfo.ID, ID, value);
                            Log.Add(new LogInfo(axisName, "HomeSetOffset", string.Format("deviceID = {0}. homeOffset = {1}", motInfo.ID, value), rc, LogLevel.ERROR));
                            break;
                        case DevType.MLink3:
                            rc = ElvaVia.MLink3.SafeNativeMethods.HomeSetOffset(motInfo.ID, ID, value);
                            Log.Add(new LogInfo(axisName, "HomeSetOffset", string.Format("deviceID = {0}. homeOffset = {1}", motInfo.ID, value), rc, LogLevel.ERROR));
                            break;
                        case DevType.SSCNET3:
                            rc = ElvaVia.SSCNET3.SafeNativeMethods.HomeSetOffset(motInfo.ID, ID, value);
                            Log.Add(new LogInfo(axisName, "HomeSetOffset", string.Format("deviceID = {0}. homeOffset = {1}", motInfo.ID, value), rc, LogLevel.ERROR));
                            break;
                        case DevType.MLink2:
                            rc = ElvaVia.MLink2.SafeNativeMethods.HomeSetOffset(motInfo.ID, ID, value);
                            Log.Add(new LogInfo(axisName, "HomeSetOffset", string.Format("deviceID = {0}. homeOffset = {1}", motInfo.ID, value), rc, LogLevel.ERROR));
                            break;
                        case DevType.EtherCAT:
                            // A non-slave EtherCAT axis uses the library's offset setter; a slave
                            // axis is written directly over a CoE SDO instead.
                            if (!info.isSlave)
                            {
                                ElvaVia.EtherCAT.SafeNativeMethods.ecmHomeCfg_SetOffset(motInfo.ID, ID, value, ref rc);
                                Log.Add(new LogInfo(axisName, "ecmHomeCfg_SetOffset", string.Format("netID = {0}. homeOffset = {1}", motInfo.ID, value), rc, LogLevel.ERROR));
                            }
                            else
                            {
                                // Leaves the setter without touching the cache while connectState
                                // is 0, so once a failed SDO write has cleared it, later writes
                                // are skipped until connectState changes.
                                if (connectState == 0) return;
                                // ETS_MC02P takes the offset as a 4-byte float; other slave servos
                                // take a 4-byte int.
                                if (info.servoType == Item.ServoType.ETS_MC02P)
                                {
                                    // Narrowing the double to float can drop precision.
                                    float aa = (float)value;
                                    // The object index steps by 2048 per axis on the slave:
                                    // indexOnSlave 0 gives 24700, and indexOnSlave 1 gives 24700 +
                                    // (1 << 11) = 26748. An rc of -5020 clears connectState, which
                                    // makes the early return above skip later writes.
                                    EtherCAT.EtherCAT_ref.ecSlv_WriteCoeSdo_Float(motInfo.ID, info.physAddr, 24700 + (Int32)(indexOnSlave << 11), 0, 0, 4, ref aa, ref rc, LogLevel.SETUPCHANGE); if (rc == -5020) connectState = 0;
                                }
                                else
                                {
                                    // The cast truncates toward zero, so 12.7 is sent as 12 and
                                    // -12.7 as -12.
                                    int bb = (int)value;
                                    EtherCAT.EtherCAT_ref.ecSlv_WriteCoeSdo(motInfo.ID, info.physAddr, 24700 + (Int32)(indexOnSlave << 11), 0, 0, 4, ref bb, ref rc, LogLevel.SETUPCHANGE); if (rc == -5020) connectState = 0;
                                }
                            }
                            break;
                        case DevType.ML2_Slave:
                            // Sends the cached mode, direction, EZ count and escape distance along
                            // with the new offset; unchecked means the int cast of the escape
                            // distance cannot throw OverflowException even where arithmetic is
                            // checked.
                            rc = ElvaVia.MLink2.SafeNativeMethods.PmHomeSetConfig(motInfo.ID, info.nodeID, ID, home_Mode, home_Direction, home_EzCount, unchecked((int)home_EscapeDistance), value);
                            Log.Add(new LogInfo(axisName, "PmHomeSetConfig", string.Format("deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3}. homeEzCount = {4}. homeEscapeDistance = {5}. homeOffset = {6}", motInfo.ID, info.nodeID, home_Mode, home_Direction, home_EzCount, home_EscapeDistance, value), rc, LogLevel.ERROR));
                            break;
                        case DevType.ML3_Slave:
                            rc = ElvaVia.MLink3.SafeNativeMethods.PmHomeSetConfig(motInfo.ID, info.nodeID, ID, home_Mode, home_Direction, home_EzCount, unchecked((int)home_EscapeDistance), value);
                            Log.Add(new LogInfo(axisName, "PmHomeSetConfig", string.Format("deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3}. homeEzCount = {4}. homeEscapeDistance = {5}. homeOffset = {6}", motInfo.ID, info.nodeID, home_Mode, home_Direction, home_EzCount, home_EscapeDistance, value), rc, LogLevel.ERROR));
                            break;
                        case DevType.RT_Slave:
                            rc = ElvaVia.RTEX.SafeNativeMethods.PmHomeSetConfig(motInfo.ID, info.nodeID, ID, home_Mode, home_Direction, home_EzCount, unchecked((int)home_EscapeDistance), value);
                            Log.Add(new LogInfo(axisName, "PmHomeSetConfig", string.Format("deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3}. homeEzCount = {4}. homeEscapeDistance = {5}. homeOffset = {6}", motInfo.ID, info.nodeID, home_Mode, home_Direction, home_EzCount, home_EscapeDistance, value), rc, LogLevel.ERROR));
                            break;
                    }
                    // The cache changes only on rc 0, so a failed write leaves the old offset and
                    // the next get compares against that. Device types with no case, and an
                    // EtherCAT slave write whose SDO call returned 0, also reach here with rc 0.
                    if (rc == 0) { home_Offset = value; }
                }
                catch (Exception er) { Log.Add(new LogInfo(axisName, "homeOffset_Set", er)); }
            }
        }

        /// <summary>
        /// Only the pulse card, cEIP and the three slave types have cases; for any other device
        /// type get returns the cached mode and set caches the value with no native call.
        /// </summary>
        public int Home_PosClrMode
        {
            get
            {
                try
                {
                    int rc = 0;
                    // Snapshot for change detection, as in Home_Offset, so an unchanged mode adds
                    // no log entry.
                    home_PosClrMode_prv = home_PosClrMode;

                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            rc = CMM.SafeNativeMethods.cmmHomeGetPosClrMode(ID, ref home_PosClrMode);
                            if (home_PosClrMode_prv != home_PosClrMode) Log.Add(new LogInfo(axisName, "cmmHomeGetPosClrMode", string.Format("homePosClrMode = {0} → {1}", home_PosClrMode_prv, home_PosClrMode), rc, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.cEIP:
                            rc = cEIP.SafeNativeMethods.cemHomePosClrMode_Get(ID, ref home_PosClrMode);
                            if (home_PosClrMode_prv != home_PosClrMode) Log.Add(new LogInfo(axisName, "cemHomePosClrMode_Get", string.Format("homePosClrMode = {0} → {1}.", home_PosClrMode_prv, home_PosClrMode), rc, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML2_Slave:
                            // Slave types address the axis by card ID, node ID and axis ID.
                            rc = ElvaVia.MLink2.SafeNativeMethods.PmHomeGetPosClrMode(motInfo.ID, info.nodeID, ID, ref home_PosClrMode);
                            if (home_PosClrMode_prv != home_PosClrMode) Log.Add(new LogInfo(axisName, "PmHomeGetPosClrMode", string.Format("deviceID = {0}. nodeID = {1}. homePosClrMode = {2} → {3}", motInfo.ID, info.nodeID, home_PosClrMode_prv, home_PosClrMode), rc, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML3_Slave:
                            rc = ElvaVia.MLink3.SafeNativeMethods.PmHomeGetPosClrMode(motInfo.ID, info.nodeID, ID, ref home_PosClrMode);
                            if (home_PosClrMode_prv != home_PosClrMode) Log.Add(new LogInfo(axisName, "PmHomeGetPosClrMode", string.Format("deviceID = {0}. nodeID = {1}. homePosClrMode = {2} → {3}", motInfo.ID, info.nodeID, home_PosClrMode_prv, home_PosClrMode), rc, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.RT_Slave:
                            rc = ElvaVia.RTEX.SafeNativeMethods.PmHomeGetPosClrMode(motInfo.ID, info.nodeID, ID, ref home_PosClrMode);
                            if (home_PosClrMode_prv != home_PosClrMode) Log.Add(new LogInfo(axisName, "PmHomeGetPosClrMode", string.Format("deviceID = {0}. nodeID = {1}. homePosClrMode = {2} → {3}", motInfo.ID, info.nodeID, home_PosClrMode_prv, home_PosClrMode), rc, LogLevel.SETUPCHANGE));
                            break;
                    }
                }
                catch (Exception er) { Log.Add(new LogInfo(axisName, "homePosClrMode_Get", er)); }

                // Returned regardless of rc or an exception, as in Home_Offset.
                return home_PosClrMode;
            }
            set
            {
                try
                {
                    int rc = 0;
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            rc = CMM.SafeNativeMethods.cmmHomeSetPosClrMode(ID, value);
                            // Logged with rc at ERROR level on each call, whether or not it
                            // succeeded.
                            Log.Add(new LogInfo(axisName, "cmmHomeSetPosClrMode", string.Format("homePosClrMode = {0}.", value), rc, LogLevel.ERROR));
                            break;
                        case DevType.cEIP:
                            rc = cEIP.SafeNativeMethods.cemHomePosClrMode_Set(ID, value);
                            Log.Add(new LogInfo(axisName, "cemHomePosClrMode_Set", string.Format("homePosClrMode = {0}.", value), rc, LogLevel.ERROR));
                            break;
                        case DevType.ML2_Slave:
                            rc = ElvaVia.MLink2.SafeNativeMethods.PmHomeSetPosClrMode(motInfo.ID, info.nodeID, ID, value);
                            Log.Add(new LogInfo(axisName, "PmHomeSetPosClrMode", string.Format("deviceID = {0}. nodeID = {1}. homePosClrMode = {2}", motInfo.ID, info.nodeID, value), rc, LogLevel.ERROR));
                            break;
                        case DevType.ML3_Slave:
                            rc = ElvaVia.MLink3.SafeNativeMethods.PmHomeSetPosClrMode(motInfo.ID, info.nodeID, ID, value);
                            Log.Add(new LogInfo(axisName, "PmHomeSetPosClrMode", string.Format("deviceID = {0}. nodeID = {1}. homePosClrMode = {2}", motInfo.ID, info.nodeID, value), rc, LogLevel.ERROR));
                            break;
                        case DevType.RT_Slave:
                            rc = ElvaVia.RTEX.SafeNativeMethods.PmHomeSetPosClrMode(motInfo.ID, info.nodeID, ID, value);
                            Log.Add(new LogInfo(axisName, "PmHomeSetPosClrMode", string.Format("deviceID = {0}. nodeID = {1}. homePosClrMode = {2}", motInfo.ID, info.nodeID, value), rc, LogLevel.ERROR));
                            break;
                    }
                    // Cached only on success, so a rejected mode leaves the previous value in
                    // place for the next get to compare against.
                    if (rc == 0) { home_PosClrMode = value; }
                }
                catch (Exception er) { Log.Add(new LogInfo(axisName, "homePosClrMode_Set", er)); }
            }
        }
    }
}
