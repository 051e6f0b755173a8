/*
 * Reads and writes per-axis input-filter and alarm settings on whichever motion controller family
 * the axis belongs to, chosen by deviceType. Each getter copies its cached field into a matching
 * _prv field and calls the native get for that device. The native call writes straight into the
 * cached field through out or ref. The getter logs only when the value changed and returns the
 * cached field. Each setter calls the native set, logs the attempt with its return code, and
 * stores the new value in the cache only when retValue is 0. Exceptions are caught and logged
 * instead of being passed to the caller.
 */
using System;

namespace ElvaVia
{
    public partial class Info_Axis : IDisposable
    {
        /// <summary>
        /// General filter enable flag for the axis. Each get re-reads the controller and refreshes
        /// the filter_Enable cache. Each set writes to the controller and updates the cache only on
        /// a zero return code.
        /// </summary>
        public int Filter_Enable
        {
            get
            {
                try
                {
                    // retValue starts at 0. A deviceType with no case here, such as EtherCAT,
                    // makes no call and returns filter_Enable unchanged.
                    int retValue = 0;
                    // The snapshot must be taken before the switch, because the out argument below
                    // overwrites filter_Enable. For example, with a cached 0 and a read of 1, the
                    // log shows "enable = 0 → 1". A read of 0 again logs nothing.
                    filter_Enable_prv = filter_Enable;
                    
                    // PCI_Pulse and cEIP address the axis by ID alone. The ML2, ML3 and RT slave
                    // types also pass motInfo.ID and info.nodeID, so those two must be valid
                    // before this property is read.
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            retValue = CMM.SafeNativeMethods.cmmCfgGetFilter(ID, out filter_Enable);
                            // Logged at SETUPCHANGE level only on a difference. retValue travels
                            // with the entry but is not checked before the read value is kept.
                            if (filter_Enable_prv != filter_Enable) Log.Add(new LogInfo(axisName, "cmmCfgGetFilter", string.Format("enable = {0} → {1}", filter_Enable_prv, filter_Enable), retValue, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.cEIP:
                            retValue = cEIP.SafeNativeMethods.cemCfgFilter_Get(ID, out filter_Enable);
                            if (filter_Enable_prv != filter_Enable) Log.Add(new LogInfo(axisName, "cemCfgFilter_Get", string.Format("enable = {0} → {1}", filter_Enable_prv, filter_Enable), retValue, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML2_Slave:
                            // The three network slave families share one call shape and differ
                            // only in the native class used.
                            retValue = MLink2.SafeNativeMethods.PmCfgGetFilter(motInfo.ID, info.nodeID, ID, out filter_Enable);
                            if (filter_Enable_prv != filter_Enable) Log.Add(new LogInfo(axisName, "PmCfgGetFilter", string.Format("deviceID = {0}. nodeID = {1}. enable = {2} → {3}", motInfo.ID, info.nodeID, filter_Enable_prv, filter_Enable), retValue, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML3_Slave:
                            retValue = MLink3.SafeNativeMethods.PmCfgGetFilter(motInfo.ID, info.nodeID, ID, out filter_Enable);
                            if (filter_Enable_prv != filter_Enable) Log.Add(new LogInfo(axisName, "PmCfgGetFilter", string.Format("deviceID = {0}. nodeID = {1}. enable = {2} → {3}", motInfo.ID, info.nodeID, filter_Enable_prv, filter_Enable), retValue, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.RT_Slave:
                            retValue = RTEX.SafeNativeMethods.PmCfgGetFilter(motInfo.ID, info.nodeID, ID, out filter_Enable);
                            if (filter_Enable_prv != filter_Enable) Log.Add(new LogInfo(axisName, "PmCfgGetFilter", string.Format("deviceID = {0}. nodeID = {1}. enable = {2} → {3}", motInfo.ID, info.nodeID, filter_Enable_prv, filter_Enable), retValue, LogLevel.SETUPCHANGE));
                            break;
                    }
                }
                catch (Exception err)
                {
                    // Only the operation label and the exception are logged. The getter then falls
                    // through and returns whatever filter_Enable holds at that point.
                    Log.Add(new LogInfo(axisName, "FilterEnable_Get", err));
                }
                
                // The cached field is returned rather than a local. After a caught exception, or
                // for an unhandled device type, callers get the last known value.
                return filter_Enable;
            }

            set
            {
                try
                {
                    // Because retValue starts at 0, a deviceType with no case leaves it at 0. The
                    // check below then stores value in filter_Enable without writing anything to
                    // hardware.
                    int retValue = 0;
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            retValue = CMM.SafeNativeMethods.cmmCfgSetFilter(ID, value);
                            // Every set is logged at ERROR level whatever the outcome. The entry
                            // carries retValue, so a successful write also produces an entry.
                            Log.Add(new LogInfo(axisName, "cmmCfgSetFilter", string.Format("enable = {0}.", value), retValue, LogLevel.ERROR));
                            break;
                        case DevType.cEIP:
                            retValue = cEIP.SafeNativeMethods.cemCfgFilter_Set(ID, value);
                            Log.Add(new LogInfo(axisName, "cemCfgFilter_Set", string.Format("enable = {0}.", value), retValue, LogLevel.ERROR));
                            break;
                        case DevType.ML2_Slave:
                            retValue = MLink2.SafeNativeMethods.PmCfgSetFilter(motInfo.ID, info.nodeID, ID, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetFilter", string.Format("deviceID = {0}. nodeID = {1}. enable = {2}", motInfo.ID, info.nodeID, value), retValue, LogLevel.ERROR));
                            break;
                        case DevType.ML3_Slave:
                            retValue = MLink3.SafeNativeMethods.PmCfgSetFilter(motInfo.ID, info.nodeID, ID, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetFilter", string.Format("deviceID = {0}. nodeID = {1}. enable = {2}", motInfo.ID, info.nodeID, value), retValue, LogLevel.ERROR));
                            break;
                        case DevType.RT_Slave:
                            retValue = RTEX.SafeNativeMethods.PmCfgSetFilter(motInfo.ID, info.nodeID, ID, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetFilter", string.Format("deviceID = {0}. nodeID = {1}. enable = {2}", motInfo.ID, info.nodeID, value), retValue, LogLevel.ERROR));
                            break;
                    }
                    // A non-zero return leaves the previous cached value in place. A later get
                    // re-reads the controller in any case.
                    if (retValue == 0)
                    {
                        filter_Enable = value;
                    }
                }
                catch (Exception err)
                {
                    // If the native call throws, the cache is not updated, since the assignment
                    // above is skipped.
                    Log.Add(new LogInfo(axisName, "FilterEnable_Set", err));
                }
            }
        }

        /// <summary>
        /// Same pattern as Filter_Enable, but through the FilterAB functions with 0 as the second
        /// argument. Filter_Enable_PAPB passes 1 to the same functions, so the two properties read
        /// and write separate settings.
        /// </summary>
        public int Filter_Enable_Enc
        {
            get
            {
                try
                {
                    int retValue = 0;
                    // The snapshot is taken before the out argument below replaces
                    // filter_Enable_Enc, so the change check compares old against new.
                    filter_Enable_Enc_prv = filter_Enable_Enc;
                    
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            // The literal 0 is the selector that keeps this property apart from
                            // Filter_Enable_PAPB. Changing it would make both properties address
                            // the same setting.
                            retValue = CMM.SafeNativeMethods.cmmCfgGetFilterAB(ID, 0, out filter_Enable_Enc);
                            if (filter_Enable_Enc_prv != filter_Enable_Enc) Log.Add(new LogInfo(axisName, "cmmCfgGetFilterAB", string.Format("enable = {0} → {1}", filter_Enable_Enc_prv, filter_Enable_Enc), retValue, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.cEIP:
                            retValue = cEIP.SafeNativeMethods.cemCfgFilterAB_Get(ID, 0, out filter_Enable_Enc);
                            if (filter_Enable_Enc_prv != filter_Enable_Enc) Log.Add(new LogInfo(axisName, "cemCfgFilterAB_Get", string.Format("enable = {0} → {1}", filter_Enable_Enc_prv, filter_Enable_Enc), retValue, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML2_Slave:
                            // Network slaves need motInfo.ID and info.nodeID as well as the
                            // selector 0.
                            retValue = MLink2.SafeNativeMethods.PmCfgGetFilterAB(motInfo.ID, info.nodeID, ID, 0, out filter_Enable_Enc);
                            if (filter_Enable_Enc_prv != filter_Enable_Enc) Log.Add(new LogInfo(axisName, "PmCfgGetFilterAB", string.Format("deviceID = {0}. nodeID = {1}. enable = {2} → {3}", motInfo.ID, info.nodeID, filter_Enable_Enc_prv, filter_Enable_Enc), retValue, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML3_Slave:
                            retValue = MLink3.SafeNativeMethods.PmCfgGetFilterAB(motInfo.ID, info.nodeID, ID, 0, out filter_Enable_Enc);
                            if (filter_Enable_Enc_prv != filter_Enable_Enc) Log.Add(new LogInfo(axisName, "PmCfgGetFilterAB", string.Format("deviceID = {0}. nodeID = {1}. enable = {2} → {3}", motInfo.ID, info.nodeID, filter_Enable_Enc_prv, filter_Enable_Enc), retValue, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.RT_Slave:
                            retValue = RTEX.SafeNativeMethods.PmCfgGetFilterAB(motInfo.ID, info.nodeID, ID, 0, out filter_Enable_Enc);
                            if (filter_Enable_Enc_prv != filter_Enable_Enc) Log.Add(new LogInfo(axisName, "PmCfgGetFilterAB", string.Format("deviceID = {0}. nodeID = {1}. enable = {2} → {3}", motInfo.ID, info.nodeID, filter_Enable_Enc_prv, filter_Enable_Enc), retValue, LogLevel.SETUPCHANGE));
                            break;
                    }
                }
                catch (Exception err)
                {
                    // Exceptions are logged under a descriptive label, and the getter still
                    // returns the cached value.
                    Log.Add(new LogInfo(axisName, "Encoder Filter Get", err));
                }

                // On failure or an unhandled device type, this is the value from the last
                // successful set or read.
                return filter_Enable_Enc;
            }

            set
            {
                try
                {
                    // Starts at 0, so unhandled device types count as success below and only the
                    // cache changes.
                    int retValue = 0;
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            retValue = CMM.SafeNativeMethods.cmmCfgSetFilterAB(ID, 0, value);
                            // Logged at ERROR level on every attempt, with retValue attached.
                            Log.Add(new LogInfo(axisName, "cmmCfgSetFilterAB", string.Format("enable = {0}.", value), retValue, LogLevel.ERROR));
                            break;
                        case DevType.cEIP:
                            retValue = cEIP.SafeNativeMethods.cemCfgFilterAB_Set(ID, 0, value);
                            Log.Add(new LogInfo(axisName, "cemCfgFilterAB_Set", string.Format("enable = {0}.", value), retValue, LogLevel.ERROR));
                            break;
                        case DevType.ML2_Slave:
                            retValue = MLink2.SafeNativeMethods.PmCfgSetFilterAB(motInfo.ID, info.nodeID, ID, 0, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetFilterAB", string.Format("deviceID = {0}. nodeID = {1}. enable = {2}", motInfo.ID, info.nodeID, value), retValue, LogLevel.ERROR));
                            break;
                        case DevType.ML3_Slave:
                            retValue = MLink3.SafeNativeMethods.PmCfgSetFilterAB(motInfo.ID, info.nodeID, ID, 0, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetFilterAB", string.Format("deviceID = {0}. nodeID = {1}. enable = {2}", motInfo.ID, info.nodeID, value), retValue, LogLevel.ERROR));
                            break;
                        case DevType.RT_Slave:
                            retValue = RTEX.SafeNativeMethods.PmCfgSetFilterAB(motInfo.ID, info.nodeID, ID, 0, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetFilterAB", string.Format("deviceID = {0}. nodeID = {1}. enable = {2}", motInfo.ID, info.nodeID, value), retValue, LogLevel.ERROR));
                            break;
                    }
                    // The cache follows the hardware only after a zero return.
                    if (retValue == 0)
                    {
                        filter_Enable_Enc = value;
                    }
                }
                catch (Exception err)
                {
                    Log.Add(new LogInfo(axisName, "Encoder Filter Set", err));
                }
            }
        }

        /// <summary>
        /// Shares the FilterAB functions with Filter_Enable_Enc but passes selector 1, and has its
        /// own cache field and _prv snapshot.
        /// </summary>
        public int Filter_Enable_PAPB
        {
            get
            {
                try
                {
                    int retValue = 0;
                    // Captured first, because the out argument overwrites filter_Enable_PAPB.
                    filter_Enable_PAPB_prv = filter_Enable_PAPB;
                    
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            // Selector 1 is the only difference from the matching call in
                            // Filter_Enable_Enc.
                            retValue = CMM.SafeNativeMethods.cmmCfgGetFilterAB(ID, 1, out filter_Enable_PAPB);
                            if (filter_Enable_PAPB_prv != filter_Enable_PAPB) Log.Add(new LogInfo(axisName, "cmmCfgGetFilterAB", string.Format("enable = {0} → {1}", filter_Enable_PAPB_prv, filter_Enable_PAPB), retValue, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.cEIP:
                            retValue = cEIP.SafeNativeMethods.cemCfgFilterAB_Get(ID, 1, out filter_Enable_PAPB);
                            if (filter_Enable_PAPB_prv != filter_Enable_PAPB) Log.Add(new LogInfo(axisName, "cemCfgFilterAB_Get", string.Format("enable = {0} → {1}", filter_Enable_PAPB_prv, filter_Enable_PAPB), retValue, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML2_Slave:
                            retValue = MLink2.SafeNativeMethods.PmCfgGetFilterAB(motInfo.ID, info.nodeID, ID, 1, out filter_Enable_PAPB);
                            if (filter_Enable_PAPB_prv != filter_Enable_PAPB) Log.Add(new LogInfo(axisName, "PmCfgGetFilterAB", string.Format("deviceID = {0}. nodeID = {1}. enable = {2} → {3}", motInfo.ID, info.nodeID, filter_Enable_PAPB_prv, filter_Enable_PAPB), retValue, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML3_Slave:
                            retValue = MLink3.SafeNativeMethods.PmCfgGetFilterAB(motInfo.ID, info.nodeID, ID, 1, out filter_Enable_PAPB);
                            if (filter_Enable_PAPB_prv != filter_Enable_PAPB) Log.Add(new LogInfo(axisName, "PmCfgGetFilterAB", string.Format("deviceID = {0}. nodeID = {1}. enable = {2} → {3}", motInfo.ID, info.nodeID, filter_Enable_PAPB_prv, filter_Enable_PAPB), retValue, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.RT_Slave:
                            retValue = RTEX.SafeNativeMethods.PmCfgGetFilterAB(motInfo.ID, info.nodeID, ID, 1, out filter_Enable_PAPB);
                            if (filter_Enable_PAPB_prv != filter_Enable_PAPB) Log.Add(new LogInfo(axisName, "PmCfgGetFilterAB", string.Format("deviceID = {0}. nodeID = {1}. enable = {2} → {3}", motInfo.ID, info.nodeID, filter_Enable_PAPB_prv, filter_Enable_PAPB), retValue, LogLevel.SETUPCHANGE));
                            break;
                    }
                }
                catch (Exception err)
                {
                    Log.Add(new LogInfo(axisName, "PAPB Filter Get", err));
                }

                // Returns the cache. A read that threw or matched no case leaves the previous
                // value.
                return filter_Enable_PAPB;
            }

            set
            {
                try
                {
                    // As in the other setters, a zero start means device types with no case update
                    // the cache without a write.
                    int retValue = 0;
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            retValue = CMM.SafeNativeMethods.cmmCfgSetFilterAB(ID, 1, value);
                            Log.Add(new LogInfo(axisName, "cmmCfgSetFilterAB", string.Format("enable = {0}.", value), retValue, LogLevel.ERROR));
                            break;
                        case DevType.cEIP:
                            retValue = cEIP.SafeNativeMethods.cemCfgFilterAB_Set(ID, 1, value);
                            Log.Add(new LogInfo(axisName, "cemCfgFilterAB_Set", string.Format("enable = {0}.", value), retValue, LogLevel.ERROR));
                            break;
                        case DevType.ML2_Slave:
                            retValue = MLink2.SafeNativeMethods.PmCfgSetFilterAB(motInfo.ID, info.nodeID, ID, 1, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetFilterAB", string.Format("deviceID = {0}. nodeID = {1}. enable = {2}", motInfo.ID, info.nodeID, value), retValue, LogLevel.ERROR));
                            break;
                        case DevType.ML3_Slave:
                            retValue = MLink3.SafeNativeMethods.PmCfgSetFilterAB(motInfo.ID, info.nodeID, ID, 1, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetFilterAB", string.Format("deviceID = {0}. nodeID = {1}. enable = {2}", motInfo.ID, info.nodeID, value), retValue, LogLevel.ERROR));
                            break;
                        case DevType.RT_Slave:
                            retValue = RTEX.SafeNativeMethods.PmCfgSetFilterAB(motInfo.ID, info.nodeID, ID, 1, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetFilterAB", string.Format("deviceID = {0}. nodeID = {1}. enable = {2}", motInfo.ID, info.nodeID, value), retValue, LogLevel.ERROR));
                            break;
                    }
                    // A rejected write, with non-zero retValue, keeps the old cached value.
                    if (retValue == 0)
                    {
                        filter_Enable_PAPB = value;
                    }
                }

                catch (Exception err)
                {
                    Log.Add(new LogInfo(axisName, "PAPB Filter Set", err));
                }
            }
        }

        /// <summary>
        /// Alarm input logic read and written as MIO property 0. Unlike the filter properties,
        /// EtherCAT has a case here, and its setter writes through CoE SDO on slave axes.
        /// </summary>
        public int Alarm_Logic
        {
            get
            {
                try
                {
                    int retValue = 0;
                    // Snapshot before the out argument replaces logic_Alarm, so only real changes
                    // are logged.
                    logic_Alarm_prv = logic_Alarm;

                    switch (this.deviceType)
                    {
                        case DevType.PCI_Pulse:
                            // Property 0 is passed directly. The log text gives it a readable name
                            // for each controller family.
                            retValue = CMM.SafeNativeMethods.cmmCfgGetMioProperty(ID, 0, out logic_Alarm);
                            if (logic_Alarm_prv != logic_Alarm) Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = cmALM_LOGIC. propVal = {0} → {1}", logic_Alarm_prv, logic_Alarm), retValue, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.cEIP:
                            retValue =    cEIP.SafeNativeMethods.cemCfgMioProperty_Get(ID, 0, out logic_Alarm);
                            if (logic_Alarm_prv != logic_Alarm) Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = cemALM_LOGIC. propVal = {0} → {1}", logic_Alarm_prv, logic_Alarm), retValue, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML2_Slave:
                            // Network slave families again need motInfo.ID and info.nodeID
                            // alongside the axis ID.
                            retValue = MLink2.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 0, out logic_Alarm);
                            if (logic_Alarm_prv != logic_Alarm) Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_ALM_LOGIC. propVal = {2} → {3}", motInfo.ID, info.nodeID, logic_Alarm_prv, logic_Alarm), retValue, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML3_Slave:
                            retValue = MLink3.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 0, out logic_Alarm);
                            if (logic_Alarm_prv != logic_Alarm) Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_ALM_LOGIC. propVal = {2} → {3}", motInfo.ID, info.nodeID, logic_Alarm_prv, logic_Alarm), retValue, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.RT_Slave:
                            retValue = RTEX.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 0, out logic_Alarm);
                            if (logic_Alarm_prv != logic_Alarm) Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_ALM_LOGIC. propVal = {2} → {3}", motInfo.ID, info.nodeID, logic_Alarm_prv, logic_Alarm), retValue, LogLevel.SETUPCHANGE));
                            break;
                        // The EtherCAT get makes no call. logic_Alarm on EtherCAT therefore
                        // changes only through a successful set below.
                        case DevType.EtherCAT:
                            break;
                    }
                }
                catch (Exception err)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(Alarm_Logic)", err));
                }
                   
                // Returns the cache. For EtherCAT this is whatever the setter last stored, or the
                // field's prior value.
                return logic_Alarm;
            }

            set
            {
                try
                {
                    // Starts at 0, so EtherCAT axes that are not slaves skip the write and still
                    // reach the cache update with 0.
                    int retValue = 0;

                    switch (this.deviceType)
                    {
                        case DevType.PCI_Pulse:
                            retValue = CMM.SafeNativeMethods.cmmCfgSetMioProperty(ID, 0, value);
                            // Every attempt is logged at ERROR level with its return code.
                            Log.Add(new LogInfo(axisName, "cmmCfgSetMioProperty", string.Format("propID = cmALM_LOGIC. propVal = {0}", value), retValue, LogLevel.ERROR));
                            break;
                        case DevType.cEIP:
                            retValue =    cEIP.SafeNativeMethods.cemCfgMioProperty_Set(ID, 0, value);
                            Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Set", string.Format("propID = cemALM_LOGIC. propVal = {0}", value), retValue, LogLevel.ERROR));
                            break;
                        case DevType.ML2_Slave:
                            retValue = MLink2.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 0, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_ALM_LOGIC. propVal = {2}", motInfo.ID, info.nodeID, value), retValue, LogLevel.ERROR));
                            break;
                        case DevType.ML3_Slave:
                            retValue = MLink3.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 0, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_ALM_LOGIC. propVal = {2}", motInfo.ID, info.nodeID, value), retValue, LogLevel.ERROR));
                            break;
                        case DevType.RT_Slave:
                            retValue = RTEX.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 0, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_ALM_LOGIC. propVal = {2}", motInfo.ID, info.nodeID, value), retValue, LogLevel.ERROR));
                            break;
                        case DevType.EtherCAT:
                            // Only EtherCAT slave axes are written, by a CoE SDO write rather than
                            // an MIO property call.
                            if (info.isSlave)
                            {
                                // With connectState at 0 the setter returns at once. Nothing is
                                // written, nothing is logged, and the cache is unchanged.
                                if (connectState == 0) return;

                                // The SDO call takes its data by ref, so a local copy is passed.
                                int setValue = value;
                                // The object index is 8192 plus indexOnSlave times pdoIndexOffset.
                                // For example, indexOnSlave 2 with a pdoIndexOffset of 16 gives
                                // 8192 + 32 = 8224. The call is logged at CMD level and reports
                                // its result through retValue by ref.
                                EtherCAT.EtherCAT_ref.ecSlv_WriteCoeSdo(motInfo.ID, info.physAddr, 8192 + ((indexOnSlave * pdoIndexOffset)), 1, 0, 1, ref setValue, ref retValue, LogLevel.CMD);
                                // A return of -5020 clears connectState. Later sets then stop at
                                // the connectState check above until something else changes it.
                                // This path returns before the cache update.
                                if (retValue == -5020)
                                {
                                    connectState = 0;
                                    return;
                                }
                            }
                            break;

                    }
                    // Reached with retValue 0 after a good SDO write, for EtherCAT axes that are
                    // not slaves, or for unhandled types. In each of those cases logic_Alarm takes
                    // the new value.
                    if (retValue == 0)
                    {
                        logic_Alarm = value;
                    }
                }
                catch (Exception err)
                {
                    // An exception skips the cache update, so logic_Alarm keeps its previous
                    // value.
                    Log.Add(new LogInfo(axisName, "MioState_Set(Alarm_Logic)", err));
                }
            }
        }

        /// <summary>
        /// Alarm stop mode, MIO property 1. The native getters here take mode_Alarm by ref rather
        /// than out, and EtherCAT is read and written through the ecmSxCfg MIO property functions.
        /// </summary>
        public int Alarm_StopMode
        {
            get
            {
                try
                {
                    int retValue = 0;
                    // Snapshot before the ref call modifies mode_Alarm, which makes the
                    // change-only logging work.
                    mode_Alarm_prv = mode_Alarm;

                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            // Passed by ref, so the native call receives the current cached value
                            // as input as well as writing the result back into it.
                            retValue = CMM.SafeNativeMethods.cmmCfgGetMioProperty(ID, 1, ref mode_Alarm);
                            if (mode_Alarm_prv != mode_Alarm) Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = cmALM_MODE. propVal = {0} → {1}", mode_Alarm_prv, mode_Alarm), retValue, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.cEIP:
                            retValue = cEIP.SafeNativeMethods.cemCfgMioProperty_Get(ID, 1, ref mode_Alarm);
                            if (mode_Alarm_prv != mode_Alarm) Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = ALM_MODE. propVal = {0} → {1}", mode_Alarm_prv, mode_Alarm), retValue, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML2_Slave:
                            retValue = MLink2.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 1, ref mode_Alarm);
                            if (mode_Alarm_prv != mode_Alarm) Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_ALM_MODE. propVal = {2} → {3}", motInfo.ID, info.nodeID, mode_Alarm_prv, mode_Alarm), retValue, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML3_Slave:
                            retValue = MLink3.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 1, ref mode_Alarm);
                            if (mode_Alarm_prv != mode_Alarm) Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_ALM_MODE. propVal = {2} → {3}", motInfo.ID, info.nodeID, mode_Alarm_prv, mode_Alarm), retValue, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.RT_Slave:
                            retValue = RTEX.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 1, ref mode_Alarm);
                            if (mode_Alarm_prv != mode_Alarm) Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_ALM_MODE. propVal = {2} → {3}", motInfo.ID, info.nodeID, mode_Alarm_prv, mode_Alarm), retValue, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.EtherCAT:
                            // For EtherCAT the property value is the function's return value, cast
                            // to int. The status comes back through out retValue. The log labels
                            // motInfo.ID as netID.
                            mode_Alarm = (int)EtherCAT.SafeNativeMethods.ecmSxCfg_GetMioProp(motInfo.ID, ID, EtherCAT.SafeNativeMethods.EEcmMioPropId.ecmMPID_ALM_STOP_MODE, out retValue);
                            if (mode_Alarm_prv != mode_Alarm) Log.Add(new LogInfo(axisName, "ecmSxCfg_GetMioProp", string.Format("netID = {0}. propID = ecmMPID_ALM_STOP_MODE. propVal = {1} → {2}", motInfo.ID, mode_Alarm_prv, mode_Alarm), retValue, LogLevel.SETUPCHANGE));
                            break;
                    }
                }
                
                catch (Exception err)
                {
                    // The getter continues to the return below, so callers still get mode_Alarm.
                    Log.Add(new LogInfo(axisName, "MioState_Get(ALM_MODE)", err));
                }
                // Returns the cache, which the native call refreshes in place on each read.
                return mode_Alarm;
            }

            set
            {
                try
                {
                    // Starts at 0. Unhandled device types therefore update mode_Alarm with no
                    // hardware write.
                    int retValue = 0;

                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            retValue = CMM.SafeNativeMethods.cmmCfgSetMioProperty(ID, 1, value);
                            // Logged at ERROR level for every attempt. retValue shows whether the
                            // controller accepted the value.
                            Log.Add(new LogInfo(axisName, "cmmCfgSetMioProperty", string.Format("propID = cmALM_MODE. propVal = {0}", value), retValue, LogLevel.ERROR));
                            break;
                        case DevType.cEIP:
                            retValue = cEIP.SafeNativeMethods.cemCfgMioProperty_Set(ID, 1, value);
                            Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Set", string.Format("propID = ALM_MODE. propVal = {0}", value), retValue, LogLevel.ERROR));
                            break;
                        case DevType.ML2_Slave:
                            retValue = MLink2.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 1, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_ALM_MODE. propVal = {2}", motInfo.ID, info.nodeID, value), retValue, LogLevel.ERROR));
                            break;
                        case DevType.ML3_Slave:
                            retValue = MLink3.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 1, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_ALM_MODE. propVal = {2}", motInfo.ID, info.nodeID, value), retValue, LogLevel.ERROR));
                            break;
                        case DevType.RT_Slave:
                            retValue = RTEX.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 1, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_ALM_MODE. propVal = {2}", motInfo.ID, info.nodeID, value), retValue, LogLevel.ERROR));
                            break;
                        case DevType.EtherCAT:
                            // The EtherCAT set reports its status only through out retValue, which
                            // the zero check below then uses.
                            EtherCAT.SafeNativeMethods.ecmSxCfg_SetMioProp(motInfo.ID, ID, EtherCAT.SafeNativeMethods.EEcmMioPropId.ecmMPID_ALM_STOP_MODE, value, out retValue);
                            Log.Add(new LogInfo(axisName, "ecmSxCfg_SetMioProp", string.Format("netID = {0}. propID = ecmMPID_ALM_STOP_MODE. propVal = {1}", motInfo.ID, value), retValue, LogLevel.ERROR));
                            break;
                    }
                    // A non-zero status from any family leaves mode_Alarm at its previous value.
                    if (retValue == 0)
                    {
                        mode_Alarm = value;
                    }
                }

                catch (Exception err)
                {
                    // Exceptions are logged, and mode_Alarm stays as it was because the assignment
                    // above was skipped.
                    Log.Add(new LogInfo(axisName, "MioState_Set(ALM_MODE)", err));
                } 
                
            }
        }
    }
}
