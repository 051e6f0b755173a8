/*
 * Exposes three homing parameters of an axis (direction, EZ count and escape distance) as
 * properties that read from and write to the controller through the native library that matches
 * deviceType. Each getter copies its cached field into a _prv twin, refreshes the field from the
 * device, logs a SETUPCHANGE entry only when the value moved, and returns the cached field. Each
 * setter sends the new value, logs the call with its result, and updates the cache only when the
 * native call returns 0. Several calls read or write home_Mode, home_Direction, home_EzCount,
 * home_EscapeDistance and home_Offset together, so all three properties share these cached fields
 * and the scratch tempInt, and a setter sends back whatever the other fields hold at that moment.
 */
using System;

namespace ElvaVia
{
    public partial class Info_Axis : IDisposable
    {
        /// <summary>
        /// Homing direction, passed as the int the native libraries take. PCI_Pulse and EtherCAT
        /// have no direction call in either accessor, so for them the property acts as a plain
        /// cached field: the getter returns it unchanged and the setter stores the value without
        /// touching the device.
        /// </summary>
        public int Home_Direction
        {
            get
            {
                // Any exception from a native call or from Log.Add is caught below and logged, so
                // a caller never sees an exception and always gets the cached field back.
                try
                {
                    // retVal is only passed to the log entries and is never checked here, so a
                    // nonzero result still returns whatever home_Direction holds after the call.
                    int retVal = 0;
                    // The snapshot has to be taken before the call, because the call overwrites
                    // home_Direction through ref. Example: the cache holds 0 and the device
                    // reports 1, so one entry "homeDir = 0 → 1" is logged; later reads that still
                    // return 1 log nothing.
                    home_Direction_prv = home_Direction;
                    switch (deviceType)
                    {
                        // There is no direction read for PCI_Pulse, so the cached value is
                        // returned as it stands.
                        case DevType.PCI_Pulse: break;
                        case DevType.cEIP:
                            // This call reads the whole homing configuration at once, so reading
                            // Direction also refreshes home_Mode, home_EzCount,
                            // home_EscapeDistance and home_Offset as a side effect.
                            retVal = cEIP.SafeNativeMethods.cemHomeConfig_Get(ID, ref home_Mode, ref home_Direction, ref home_EzCount, ref home_EscapeDistance, ref home_Offset); 
                            if (home_Direction_prv != home_Direction) Log.Add(new LogInfo(axisName, "cemHomeConfig_Get", string.Format("homeMode = {0}. homeDir = {1} → {2}. homeEzCount = {3}. homeEscapeDistance = {4}. homeOffset = {5}", home_Mode, home_Direction_prv, home_Direction, home_EzCount, home_EscapeDistance, home_Offset), retVal, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.RTEX:
                            // Reads one parameter, chosen by the selector argument. This property
                            // passes 1 on the RTEX, MLink3, SSCNET3 and MLink2 paths, and only
                            // home_Direction is written. The controller is addressed by motInfo.ID
                            // and the axis by ID.
                            retVal = RTEX.SafeNativeMethods.HomeGetConfig(motInfo.ID, ID, 1, ref home_Direction); 
                            if (home_Direction_prv != home_Direction) Log.Add(new LogInfo(axisName, "HomeGetConfig", string.Format("deviceID = {0}. homeDir = {1} → {2}", motInfo.ID, home_Direction_prv, home_Direction), retVal, LogLevel.SETUPCHANGE)); 
                            break;
                        case DevType.MLink3:
                            retVal = MLink3.SafeNativeMethods.HomeGetConfig(motInfo.ID, ID, 1, ref home_Direction); 
                            if (home_Direction_prv != home_Direction) Log.Add(new LogInfo(axisName, "HomeGetConfig", string.Format("deviceID = {0}. homeDir = {1} → {2}", motInfo.ID, home_Direction_prv, home_Direction), retVal, LogLevel.SETUPCHANGE)); 
                            break;
                        case DevType.SSCNET3:
                            retVal = SSCNET3.SafeNativeMethods.HomeGetConfig(motInfo.ID, ID, 1, ref home_Direction); 
                            if (home_Direction_prv != home_Direction) Log.Add(new LogInfo(axisName, "HomeGetConfig", string.Format("deviceID = {0}. homeDir = {1} → {2}", motInfo.ID, home_Direction_prv, home_Direction), retVal, LogLevel.SETUPCHANGE)); 
                            break;
                        case DevType.MLink2:
                            retVal = MLink2.SafeNativeMethods.HomeGetConfig(motInfo.ID, ID, 1, ref home_Direction); 
                            if (home_Direction_prv != home_Direction) Log.Add(new LogInfo(axisName, "HomeGetConfig", string.Format("deviceID = {0}. homeDir = {1} → {2}", motInfo.ID, home_Direction_prv, home_Direction), retVal, LogLevel.SETUPCHANGE)); 
                            break;
                        // EtherCAT has no call, so the cached value is returned.
                        case DevType.EtherCAT: break;
                        case DevType.ML2_Slave:
                            // The slave variants also address a node through info.nodeID. The
                            // escape-distance output lands in the scratch tempInt, so the cached
                            // home_EscapeDistance is not refreshed here. Only the
                            // Home_EscapeDistance getter copies tempInt into it. Mode, EZ count
                            // and offset are refreshed.
                            retVal = MLink2.SafeNativeMethods.PmHomeGetConfig(motInfo.ID, info.nodeID, ID, ref home_Mode, ref home_Direction, ref home_EzCount, ref tempInt, ref home_Offset); 
                            if (home_Direction_prv != home_Direction) Log.Add(new LogInfo(axisName, "PmHomeGetConfig", string.Format("deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3} → {4}. homeEzCount = {5}. homeEscapeDistance = {6}. homeOffset = {7}", motInfo.ID, info.nodeID, home_Mode, home_Direction_prv, home_Direction, home_EzCount, tempInt, home_Offset), retVal, LogLevel.SETUPCHANGE)); 
                            break;
                        case DevType.ML3_Slave:
                            retVal = MLink3.SafeNativeMethods.PmHomeGetConfig(motInfo.ID, info.nodeID, ID, ref home_Mode, ref home_Direction, ref home_EzCount, ref tempInt, ref home_Offset); 
                            if (home_Direction_prv != home_Direction) Log.Add(new LogInfo(axisName, "PmHomeGetConfig", string.Format("deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3} → {4}. homeEzCount = {5}. homeEscapeDistance = {6}. homeOffset = {7}", motInfo.ID, info.nodeID, home_Mode, home_Direction_prv, home_Direction, home_EzCount, tempInt, home_Offset), retVal, LogLevel.SETUPCHANGE)); 
                            break;
                        case DevType.RT_Slave:
                            retVal = RTEX.SafeNativeMethods.PmHomeGetConfig(motInfo.ID, info.nodeID, ID, ref home_Mode, ref home_Direction, ref home_EzCount, ref tempInt, ref home_Offset); 
                            if (home_Direction_prv != home_Direction) Log.Add(new LogInfo(axisName, "PmHomeGetConfig", string.Format("deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3} → {4}. homeEzCount = {5}. homeEscapeDistance = {6}. homeOffset = {7}", motInfo.ID, info.nodeID, home_Mode, home_Direction_prv, home_Direction, home_EzCount, tempInt, home_Offset), retVal, LogLevel.SETUPCHANGE)); 
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // After logging the exception, control falls through to the return, so the
                    // caller gets the cache as it stood when the exception was thrown.
                    Log.Add(new LogInfo(axisName, "homeDirection_Get", ex));
                }
                // The value returned is always the cached field, whether or not the device call
                // ran or succeeded.
                return home_Direction;
            }
            set
            {
                try
                {
                    // retVal starts at 0, so the device types with no call (PCI_Pulse and
                    // EtherCAT) still reach the cache update at the end and store the value
                    // locally.
                    int retVal = 0;
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse: break;
                        case DevType.cEIP:
                            // Writes the full configuration. The new direction goes with the
                            // cached mode, EZ count, escape distance and offset, so whatever those
                            // fields hold replaces the device's values. Reading one of these
                            // getters first keeps them matching the device.
                            retVal = cEIP.SafeNativeMethods.cemHomeConfig_Set(ID, home_Mode, value, home_EzCount, home_EscapeDistance, home_Offset);
                            // Every setter call is logged whatever retVal is, unlike the getters,
                            // which log only when something changed. The entry carries retVal, so
                            // a failed write shows up there.
                            Log.Add(new LogInfo(axisName, "cemHomeConfig_Get", string.Format("homeMode = {0}. homeDir = {1}. homeEzCount = {2}. homeEscapeDistance = {3}. homeOffset = {4}", home_Mode, value, home_EzCount, home_EscapeDistance, home_Offset), retVal, LogLevel.ERROR));
                            break;
                        case DevType.RTEX:
                            // Writes one parameter, chosen by the selector argument. Selector 1
                            // matches the getter's direction read, and the other homing parameters
                            // are not sent.
                            retVal = RTEX.SafeNativeMethods.HomeSetConfig(motInfo.ID, ID, 1, value);
                            Log.Add(new LogInfo(axisName, "HomeSetConfig", string.Format("deviceID = {0}. homeDir = {1}", motInfo.ID, value), retVal, LogLevel.ERROR));
                            break;
                        case DevType.MLink3:
                            retVal = MLink3.SafeNativeMethods.HomeSetConfig(motInfo.ID, ID, 1, value);
                            Log.Add(new LogInfo(axisName, "HomeSetConfig", string.Format("deviceID = {0}. homeDir = {1}", motInfo.ID, value), retVal, LogLevel.ERROR));
                            break;
                        case DevType.SSCNET3:
                            retVal = SSCNET3.SafeNativeMethods.HomeSetConfig(motInfo.ID, ID, 1, value);
                            Log.Add(new LogInfo(axisName, "HomeSetConfig", string.Format("deviceID = {0}. homeDir = {1}", motInfo.ID, value), retVal, LogLevel.ERROR));
                            break;
                        case DevType.MLink2:
                            retVal = MLink2.SafeNativeMethods.HomeSetConfig(motInfo.ID, ID, 1, value);
                            Log.Add(new LogInfo(axisName, "HomeSetConfig", string.Format("deviceID = {0}. homeDir = {1}", motInfo.ID, value), retVal, LogLevel.ERROR));
                            break;
                        case DevType.EtherCAT: break;
                        case DevType.ML2_Slave:
                            // The full slave write sends the cached escape distance cast to int,
                            // which truncates toward zero. A cached 12.9 is sent as 12 and -3.5 as
                            // -3.
                            retVal = MLink2.SafeNativeMethods.PmHomeSetConfig(motInfo.ID, info.nodeID, ID, home_Mode, value, home_EzCount, (int)home_EscapeDistance, home_Offset); 
                            Log.Add(new LogInfo(axisName, "PmHomeSetConfig", string.Format("deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3}. homeEzCount = {4}. homeEscapeDistance = {5}. homeOffset = {6}", motInfo.ID, info.nodeID, home_Mode, value, home_EzCount, home_EscapeDistance, home_Offset), retVal, LogLevel.ERROR));
                            break;
                        case DevType.ML3_Slave:
                            retVal = MLink3.SafeNativeMethods.PmHomeSetConfig(motInfo.ID, info.nodeID, ID, home_Mode, value, home_EzCount, (int)home_EscapeDistance, home_Offset); 
                            Log.Add(new LogInfo(axisName, "PmHomeSetConfig", string.Format("deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3}. homeEzCount = {4}. homeEscapeDistance = {5}. homeOffset = {6}", motInfo.ID, info.nodeID, home_Mode, value, home_EzCount, home_EscapeDistance, home_Offset), retVal, LogLevel.ERROR));
                            break;
                        case DevType.RT_Slave:
                            retVal = RTEX.SafeNativeMethods.PmHomeSetConfig(motInfo.ID, info.nodeID, ID, home_Mode, value, home_EzCount, (int)home_EscapeDistance, home_Offset); 
                            Log.Add(new LogInfo(axisName, "PmHomeSetConfig", string.Format("deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3}. homeEzCount = {4}. homeEscapeDistance = {5}. homeOffset = {6}", motInfo.ID, info.nodeID, home_Mode, value, home_EzCount, home_EscapeDistance, home_Offset), retVal, LogLevel.ERROR));
                            break;
                    }
                    // On a nonzero result the cached direction keeps its old value. No exception
                    // is raised, so the log entry above is the only trace of the failure.
                    if (retVal == 0) home_Direction = value;
                }
                catch (Exception ex)
                {
                    // An exception skips the cache update, so home_Direction keeps its previous
                    // value.
                    Log.Add(new LogInfo(axisName, "homeDirection_Set", ex));
                }
            }
        }
        /// <summary>
        /// EZ count of the homing sequence. Unlike direction, PCI_Pulse does have a device call
        /// here, through CMM. EtherCAT again has none and acts as a cached field.
        /// </summary>
        public int Home_EzCount
        {
            get
            {
                try
                {
                    int retVal = 0;
                    // The snapshot is taken before the ref calls overwrite home_EzCount, so the
                    // comparison below logs only a real change, for example "homeEzCount = 1 → 2".
                    home_EzCount_prv = home_EzCount;
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            // The CMM read has no direction parameter. It refreshes mode, EZ
                            // count, escape distance and offset together.
                            retVal = CMM.SafeNativeMethods.cmmHomeGetConfig(ID, ref home_Mode, ref home_EzCount, ref home_EscapeDistance, ref home_Offset);
                            if (home_EzCount_prv != home_EzCount) Log.Add(new LogInfo(axisName, "cmmHomeGetConfig", string.Format("homeMode = {0}. homeEzCount = {1} → {2}. homeEscapeDistance = {3}. homeOffset = {4}", home_Mode, home_EzCount_prv, home_EzCount, home_EscapeDistance, home_Offset), retVal, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.cEIP:
                            // This full read refreshes all five cached homing fields, direction
                            // included, so one property read can change what the other properties
                            // return next without a further device call.
                            retVal = cEIP.SafeNativeMethods.cemHomeConfig_Get(ID, ref home_Mode, ref home_Direction, ref home_EzCount, ref home_EscapeDistance, ref home_Offset); 
                            if (home_EzCount_prv != home_EzCount) Log.Add(new LogInfo(axisName, "cemHomeConfig_Get", string.Format("homeMode = {0}. homeDir = {1}. homeEzCount = {2} → {3}. homeEscapeDistance = {4}. homeOffset = {5}", home_Mode, home_Direction, home_EzCount_prv, home_EzCount, home_EscapeDistance, home_Offset), retVal, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.RTEX:
                            // Selector 3 is the value this property uses to read the EZ count on
                            // the per-parameter paths. Only home_EzCount is written.
                            retVal = RTEX.SafeNativeMethods.HomeGetConfig(motInfo.ID, ID, 3, ref home_EzCount); 
                            if (home_EzCount_prv != home_EzCount) Log.Add(new LogInfo(axisName, "HomeGetConfig", string.Format("deviceID = {0}. homeEzCount = {1} → {2}", motInfo.ID, home_EzCount_prv, home_EzCount), retVal, LogLevel.SETUPCHANGE)); 
                            break;
                        case DevType.MLink3:
                            retVal = MLink3.SafeNativeMethods.HomeGetConfig(motInfo.ID, ID, 3, ref home_EzCount); 
                            if (home_EzCount_prv != home_EzCount) Log.Add(new LogInfo(axisName, "HomeGetConfig", string.Format("deviceID = {0}. homeEzCount = {1} → {2}", motInfo.ID, home_EzCount_prv, home_EzCount), retVal, LogLevel.SETUPCHANGE)); 
                            break;
                        case DevType.SSCNET3:
                            retVal = SSCNET3.SafeNativeMethods.HomeGetConfig(motInfo.ID, ID, 3, ref home_EzCount); 
                            if (home_EzCount_prv != home_EzCount) Log.Add(new LogInfo(axisName, "HomeGetConfig", string.Format("deviceID = {0}. homeEzCount = {1} → {2}", motInfo.ID, home_EzCount_prv, home_EzCount), retVal, LogLevel.SETUPCHANGE)); 
                            break;
                        case DevType.MLink2:
                            retVal = MLink2.SafeNativeMethods.HomeGetConfig(motInfo.ID, ID, 3, ref home_EzCount); 
                            if (home_EzCount_prv != home_EzCount) Log.Add(new LogInfo(axisName, "HomeGetConfig", string.Format("deviceID = {0}. homeEzCount = {1} → {2}", motInfo.ID, home_EzCount_prv, home_EzCount), retVal, LogLevel.SETUPCHANGE)); 
                            break;
                        case DevType.EtherCAT: break;
                        case DevType.ML2_Slave:
                            // As in the direction getter, the slave escape distance goes only into
                            // tempInt, so home_EscapeDistance stays as it was.
                            retVal = MLink2.SafeNativeMethods.PmHomeGetConfig(motInfo.ID, info.nodeID, ID, ref home_Mode, ref home_Direction, ref home_EzCount, ref tempInt, ref home_Offset); 
                            if (home_EzCount_prv != home_EzCount) Log.Add(new LogInfo(axisName, "PmHomeGetConfig", string.Format("deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3}. homeEzCount = {4} → {5}. homeEscapeDistance = {6}. homeOffset = {7}", motInfo.ID, info.nodeID, home_Mode, home_Direction, home_EzCount_prv, home_EzCount, tempInt, home_Offset), retVal, LogLevel.SETUPCHANGE)); 
                            break;
                        case DevType.ML3_Slave:
                            retVal = MLink3.SafeNativeMethods.PmHomeGetConfig(motInfo.ID, info.nodeID, ID, ref home_Mode, ref home_Direction, ref home_EzCount, ref tempInt, ref home_Offset); 
                            if (home_EzCount_prv != home_EzCount) Log.Add(new LogInfo(axisName, "PmHomeGetConfig", string.Format("deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3}. homeEzCount = {4} → {5}. homeEscapeDistance = {6}. homeOffset = {7}", motInfo.ID, info.nodeID, home_Mode, home_Direction, home_EzCount_prv, home_EzCount, tempInt, home_Offset), retVal, LogLevel.SETUPCHANGE)); 
                            break;
                        case DevType.RT_Slave:
                            retVal = RTEX.SafeNativeMethods.PmHomeGetConfig(motInfo.ID, info.nodeID, ID, ref home_Mode, ref home_Direction, ref home_EzCount, ref tempInt, ref home_Offset); 
                            if (home_EzCount_prv != home_EzCount) Log.Add(new LogInfo(axisName, "PmHomeGetConfig", string.Format("deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3}. homeEzCount = {4} → {5}. homeEscapeDistance = {6}. homeOffset = {7}", motInfo.ID, info.nodeID, home_Mode, home_Direction, home_EzCount_prv, home_EzCount, tempInt, home_Offset), retVal, LogLevel.SETUPCHANGE)); 
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeEzCount_Get", ex));
                }
                // Returns the cached count, refreshed or not depending on the branch taken and on
                // whether an exception occurred.
                return home_EzCount;
            }
            set
            {
                try
                {
                    // Starting at 0 lets EtherCAT, which has no call, fall through to the cache
                    // update and store the value locally.
                    int retVal = 0;
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            // The CMM write takes the new count together with the cached mode,
                            // escape distance and offset. Those cached values are written to the
                            // device as they stand.
                            retVal = CMM.SafeNativeMethods.cmmHomeSetConfig(ID, home_Mode, value, home_EscapeDistance, home_Offset);
                            Log.Add(new LogInfo(axisName, "cmmHomeSetConfig", string.Format("homeMode = {0}. homeEzCount = {1}. homeEscapeDistance = {2}. homeOffset = {3}", home_Mode, value, home_EscapeDistance, home_Offset), retVal, LogLevel.ERROR));
                            break;
                        case DevType.cEIP:
                            retVal = cEIP.SafeNativeMethods.cemHomeConfig_Set(ID, home_Mode, home_Direction, value, home_EscapeDistance, Convert.ToDouble(home_Offset));
                            Log.Add(new LogInfo(axisName, "cemHomeConfig_Get", string.Format("homeMode = {0}. homeDir = {1}. homeEzCount = {2}. homeEscapeDistance = {3}. homeOffset = {4}", home_Mode, home_Direction, value, home_EscapeDistance, home_Offset), retVal, LogLevel.ERROR));
                            break;
                        case DevType.RTEX:
                            // Selector 3 mirrors the getter, so only the EZ count is written on
                            // these paths.
                            retVal = RTEX.SafeNativeMethods.HomeSetConfig(motInfo.ID, ID, 3, value);
                            Log.Add(new LogInfo(axisName, "HomeSetConfig", string.Format("deviceID = {0}. homeEzCount = {1}", motInfo.ID, value), retVal, LogLevel.ERROR));
                            break;
                        case DevType.MLink3:
                            retVal = MLink3.SafeNativeMethods.HomeSetConfig(motInfo.ID, ID, 3, value);
                            Log.Add(new LogInfo(axisName, "HomeSetConfig", string.Format("deviceID = {0}. homeEzCount = {1}", motInfo.ID, value), retVal, LogLevel.ERROR));
                            break;
                        case DevType.SSCNET3:
                            retVal = SSCNET3.SafeNativeMethods.HomeSetConfig(motInfo.ID, ID, 3, value);
                            Log.Add(new LogInfo(axisName, "HomeSetConfig", string.Format("deviceID = {0}. homeEzCount = {1}", motInfo.ID, value), retVal, LogLevel.ERROR));
                            break;
                        case DevType.MLink2:
                            retVal = MLink2.SafeNativeMethods.HomeSetConfig(motInfo.ID, ID, 3, value);
                            Log.Add(new LogInfo(axisName, "HomeSetConfig", string.Format("deviceID = {0}. homeEzCount = {1}", motInfo.ID, value), retVal, LogLevel.ERROR));
                            break;
                        case DevType.EtherCAT: break;
                        case DevType.ML2_Slave:
                            // The full slave write again truncates the cached escape distance: a
                            // cached 7.6 is sent as 7.
                            retVal = MLink2.SafeNativeMethods.PmHomeSetConfig(motInfo.ID, info.nodeID, ID, home_Mode, home_Direction, value, (int)home_EscapeDistance, home_Offset); 
                            Log.Add(new LogInfo(axisName, "PmHomeSetConfig", string.Format("deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3}. homeEzCount = {4}. homeEscapeDistance = {5}. homeOffset = {6}", motInfo.ID, info.nodeID, home_Mode, home_Direction, value, home_EscapeDistance, home_Offset), retVal, LogLevel.ERROR));
                            break;
                        case DevType.ML3_Slave:
                            retVal = MLink3.SafeNativeMethods.PmHomeSetConfig(motInfo.ID, info.nodeID, ID, home_Mode, home_Direction, value, (int)home_EscapeDistance, home_Offset); 
                            Log.Add(new LogInfo(axisName, "PmHomeSetConfig", string.Format("deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3}. homeEzCount = {4}. homeEscapeDistance = {5}. homeOffset = {6}", motInfo.ID, info.nodeID, home_Mode, home_Direction, value, home_EscapeDistance, home_Offset), retVal, LogLevel.ERROR));
                            break;
                        case DevType.RT_Slave:
                            retVal = RTEX.SafeNativeMethods.PmHomeSetConfig(motInfo.ID, info.nodeID, ID, home_Mode, home_Direction, value, (int)home_EscapeDistance, home_Offset); 
                            Log.Add(new LogInfo(axisName, "PmHomeSetConfig", string.Format("deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3}. homeEzCount = {4}. homeEscapeDistance = {5}. homeOffset = {6}", motInfo.ID, info.nodeID, home_Mode, home_Direction, value, home_EscapeDistance, home_Offset), retVal, LogLevel.ERROR));
                            break;
                    }
                    // The cache is updated only when the native call returned 0, keeping it in
                    // step with a write the device accepted.
                    if (retVal == 0) home_EzCount = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeEzCount_Set", ex));
                }
            }
        }
        /// <summary>
        /// Homing escape distance, held as a double. Only PCI_Pulse, cEIP and the three slave types
        /// have cases. RTEX, MLink3, SSCNET3, MLink2 and EtherCAT leave the switch without a call,
        /// so the getter returns the cache and the setter stores the value locally because retVal
        /// stays 0.
        /// </summary>
        public double Home_EscapeDistance
        {
            get
            {
                try
                {
                    int retVal = 0;
                    // The change test below compares doubles exactly, so any difference at all,
                    // however small, produces a SETUPCHANGE entry.
                    home_EscapeDistance_prv = home_EscapeDistance;
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            // The CMM read fills the double field directly through ref, along with
                            // mode, EZ count and offset.
                            retVal = CMM.SafeNativeMethods.cmmHomeGetConfig(ID, ref home_Mode, ref home_EzCount, ref home_EscapeDistance, ref home_Offset); 
                            if (home_EscapeDistance_prv != home_EscapeDistance) Log.Add(new LogInfo(axisName, "cmmHomeGetConfig", string.Format("homeMode = {0}. homeEzCount = {1}. homeEscapeDistance = {2} → {3}. homeOffset = {4}", home_Mode, home_EzCount, home_EscapeDistance_prv, home_EscapeDistance, home_Offset), retVal, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.cEIP:
                            // The cEIP full read also refreshes direction, so this getter can
                            // update the value Home_Direction returns next.
                            retVal = cEIP.SafeNativeMethods.cemHomeConfig_Get(ID, ref home_Mode, ref home_Direction, ref home_EzCount, ref home_EscapeDistance, ref home_Offset); 
                            if (home_EscapeDistance_prv != home_EscapeDistance) Log.Add(new LogInfo(axisName, "cemHomeConfig_Get", string.Format("homeMode = {0}. homeDir = {1}. homeEzCount = {2}. homeEscapeDistance = {3} → {4}. homeOffset = {5}", home_Mode, home_Direction, home_EzCount, home_EscapeDistance_prv, home_EscapeDistance, home_Offset), retVal, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML2_Slave:
                            // The slave libraries report the escape distance as an int in tempInt.
                            retVal = MLink2.SafeNativeMethods.PmHomeGetConfig(motInfo.ID, info.nodeID, ID, ref home_Mode, ref home_Direction, ref home_EzCount, ref tempInt, ref home_Offset);
                            // The int is widened into the double cache before the comparison. A
                            // reported 250 becomes 250.0 and matches a cached 250.0, so nothing is
                            // logged.
                            home_EscapeDistance = tempInt; 
                            if (home_EscapeDistance_prv != home_EscapeDistance) Log.Add(new LogInfo(axisName, "PmHomeGetConfig", string.Format("deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3}. homeEzCount = {4}. homeEscapeDistance = {5} → {6}. homeOffset = {7}", motInfo.ID, info.nodeID, home_Mode, home_Direction, home_EzCount, home_EscapeDistance_prv, home_EscapeDistance, home_Offset), retVal, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML3_Slave:
                            retVal = MLink3.SafeNativeMethods.PmHomeGetConfig(motInfo.ID, info.nodeID, ID, ref home_Mode, ref home_Direction, ref home_EzCount, ref tempInt, ref home_Offset);
                            home_EscapeDistance = tempInt; 
                            if (home_EscapeDistance_prv != home_EscapeDistance) Log.Add(new LogInfo(axisName, "PmHomeGetConfig", string.Format("deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3}. homeEzCount = {4}. homeEscapeDistance = {5} → {6}. homeOffset = {7}", motInfo.ID, info.nodeID, home_Mode, home_Direction, home_EzCount, home_EscapeDistance_prv, home_EscapeDistance, home_Offset), retVal, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.RT_Slave:
                            retVal = RTEX.SafeNativeMethods.PmHomeGetConfig(motInfo.ID, info.nodeID, ID, ref home_Mode, ref home_Direction, ref home_EzCount, ref tempInt, ref home_Offset);
                            home_EscapeDistance = tempInt; 
                            if (home_EscapeDistance_prv != home_EscapeDistance) Log.Add(new LogInfo(axisName, "PmHomeGetConfig", string.Format("deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3}. homeEzCount = {4}. homeEscapeDistance = {5} → {6}. homeOffset = {7}", motInfo.ID, info.nodeID, home_Mode, home_Direction, home_EzCount, home_EscapeDistance_prv, home_EscapeDistance, home_Offset), retVal, LogLevel.SETUPCHANGE));
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "homeEscapeDistance_Get", ex));
                }
                // Returns the cached distance. For the slave types it is always a whole number
                // after a successful read.
                return home_EscapeDistance;
            }
            set
            {
                try
                {
                    // Device types with no case keep retVal at 0, so the value is cached at the
                    // end without being sent anywhere.
                    int retVal = 0;
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            // The new distance is sent with the cached mode, EZ count and offset.
                            // There is no direction argument for CMM.
                            retVal = CMM.SafeNativeMethods.cmmHomeSetConfig(ID, home_Mode, home_EzCount, value, home_Offset);
                            Log.Add(new LogInfo(axisName, "cmmHomeSetConfig", string.Format("homeMode = {0}. homeEzCount = {1}. homeEscapeDistance = {2}. homeOffset = {3}", home_Mode, home_EzCount, value, home_Offset), retVal, LogLevel.ERROR));
                            break;
                        case DevType.cEIP:
                            // The full cEIP write sends the cached mode, direction, EZ count and
                            // offset, with the offset converted to double, alongside the new
                            // distance.
                            retVal = cEIP.SafeNativeMethods.cemHomeConfig_Set(ID, home_Mode, home_Direction, home_EzCount, value, Convert.ToDouble(home_Offset));
                            Log.Add(new LogInfo(axisName, "cemHomeConfig_Get", string.Format("homeMode = {0}. homeDir = {1}. homeEzCount = {2}. homeEscapeDistance = {3}. homeOffset = {4}", home_Mode, home_Direction, home_EzCount, value, home_Offset), retVal, LogLevel.ERROR));
                            break;
                        case DevType.ML2_Slave:
                            // The value is cast to int, truncating toward zero. Setting 10.8 sends
                            // 10 while the line after the switch caches 10.8, so the next read
                            // through this getter brings back 10 and logs "10.8 → 10".
                            retVal = MLink2.SafeNativeMethods.PmHomeSetConfig(motInfo.ID, info.nodeID, ID, home_Mode, home_Direction, home_EzCount, (int)value, home_Offset); 
                            Log.Add(new LogInfo(axisName, "PmHomeSetConfig", string.Format("deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3}. homeEzCount = {4}. homeEscapeDistance = {5}. homeOffset = {6}", motInfo.ID, info.nodeID, home_Mode, home_Direction, home_EzCount, value, home_Offset), retVal, LogLevel.ERROR));
                            break;
                        case DevType.ML3_Slave:
                            retVal = MLink3.SafeNativeMethods.PmHomeSetConfig(motInfo.ID, info.nodeID, ID, home_Mode, home_Direction, home_EzCount, (int)value, home_Offset); 
                            Log.Add(new LogInfo(axisName, "PmHomeSetConfig", string.Format("deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3}. homeEzCount = {4}. homeEscapeDistance = {5}. homeOffset = {6}", motInfo.ID, info.nodeID, home_Mode, home_Direction, home_EzCount, value, home_Offset), retVal, LogLevel.ERROR));
                            break;
                        case DevType.RT_Slave:
                            retVal = RTEX.SafeNativeMethods.PmHomeSetConfig(motInfo.ID, info.nodeID, ID, home_Mode, home_Direction, home_EzCount, (int)value, home_Offset); 
                            Log.Add(new LogInfo(axisName, "PmHomeSetConfig", string.Format("deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3}. homeEzCount = {4}. homeEscapeDistance = {5}. homeOffset = {6}", motInfo.ID, info.nodeID, home_Mode, home_Direction, home_EzCount, value, home_Offset), retVal, LogLevel.ERROR));
                            break;
                    }
                    // The untruncated value is cached on success, which is why a fractional value
                    // set for a slave type differs from what the device holds.
                    if (retVal == 0) home_EscapeDistance = value;
                }
                catch (Exception ex)
                {
                    // Logged under its own tag. Because the assignment above is skipped, the
                    // cached distance keeps its previous value.
                    Log.Add(new LogInfo(axisName, "homeEscapeDistance_Set", ex));
                }
            }
        }
    }
}
