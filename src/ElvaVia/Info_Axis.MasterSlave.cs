/*
 * Reads and writes one axis's master/slave coupling settings and its two torque limits, sending
 * each request to the native library for the axis's deviceType (PCI_Pulse, cEIP, RTEX, MLink3,
 * SSCNET3, MLink2 or EtherCAT). Private cache fields hold the last known value of each setting.
 * Getters refresh a cache from the device, log a SETUPCHANGE entry only when the value moved, and
 * return the cache. Setters issue the device command and update the cache only when the return
 * code is 0. The properties share those caches: enabling on the network buses registers against
 * the cached master axis ID, and on PCI_Pulse and cEIP against the cached inverse flag, so those
 * should be set before MasterSlave_Enable is set to 1.
 */
using System;
using System.Windows.Forms;
using ElvaVia;
using ElvaVia.CMM;
using ElvaVia.MLink2;
using ElvaVia.MLink3;
using ElvaVia.SSCNET3;
using ElvaVia.RTEX;
using ElvaVia.cEIP;
using ElvaVia.EtherCAT;

namespace ElvaVia
{
    public partial class Info_Axis : IDisposable
    {
        /// <summary>
        /// Master/slave state as an int flag: 1 means the axis is currently coupled as a slave, 0
        /// means it is not.
        /// </summary>
        public int MasterSlave_Enable
        {
            get
            {
                try
                {
                    int rtn = 0;
                    // Keep the old cached flag so that only a real change produces a log entry;
                    // the native call below overwrites the cache in place through ref.
                    masterSlave_Enable_prv = masterSlave_Enable;
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            // The CMM call writes the slave state straight into the cache field;
                            // rtn is its error code and is only logged here, not checked.
                            rtn = CMM.SafeNativeMethods.cmmMsCheckSlaveState(ID, ref masterSlave_Enable);
                            if (masterSlave_Enable_prv != masterSlave_Enable) Log.Add(new LogInfo(axisName, "cmmMsCheckSlaveState", string.Format("slaveState = {0} → {1}", masterSlave_Enable_prv, masterSlave_Enable), rtn, LogLevel.SETUPCHANGE));
                            break;

                        case DevType.cEIP:
                            rtn = cEIP.SafeNativeMethods.cemMsCheckSlaveState(ID, ref masterSlave_Enable);
                            if (masterSlave_Enable_prv != masterSlave_Enable) Log.Add(new LogInfo(axisName, "cemMsCheckSlaveState", string.Format("slaveState = {0} → {1}", masterSlave_Enable_prv, masterSlave_Enable), rtn, LogLevel.SETUPCHANGE));
                            break;

                        case DevType.RTEX:
                            // These buses have no direct state query, so the state is derived from
                            // the registered master axis ID. This also refreshes the
                            // masterSlave_MasterAxisID cache as a side effect of reading
                            // MasterSlave_Enable.
                            rtn = RTEX.SafeNativeMethods.MsGetMasterAxis(motInfo.ID, ID, ref masterSlave_MasterAxisID);
                            // A master ID of -1 means no master, so enable is 0; any other ID, for
                            // example 3, gives enable 1.
                            masterSlave_Enable = masterSlave_MasterAxisID == -1 ? 0 : 1;
                            if (masterSlave_Enable_prv != masterSlave_Enable) Log.Add(new LogInfo(axisName, "MsGetMasterAxis", string.Format("deviceID = {0}. masterSlaveEnable = {1} → {2}", motInfo.ID, masterSlave_Enable_prv, masterSlave_Enable), rtn, LogLevel.SETUPCHANGE));
                            break;

                        case DevType.MLink3:
                            rtn = MLink3.SafeNativeMethods.MsGetMasterAxis(motInfo.ID, ID, ref masterSlave_MasterAxisID);
                            masterSlave_Enable = masterSlave_MasterAxisID == -1 ? 0 : 1;
                            if (masterSlave_Enable_prv != masterSlave_Enable) Log.Add(new LogInfo(axisName, "MsGetMasterAxis", string.Format("deviceID = {0}. masterSlaveEnable = {1} → {2}", motInfo.ID, masterSlave_Enable_prv, masterSlave_Enable), rtn, LogLevel.SETUPCHANGE));
                            break;

                        case DevType.SSCNET3:
                            rtn = SSCNET3.SafeNativeMethods.MsGetMasterAxis(motInfo.ID, ID, ref masterSlave_MasterAxisID);
                            masterSlave_Enable = masterSlave_MasterAxisID == -1 ? 0 : 1;
                            if (masterSlave_Enable_prv != masterSlave_Enable) Log.Add(new LogInfo(axisName, "MsGetMasterAxis", string.Format("deviceID = {0}. masterSlaveEnable = {1} → {2}", motInfo.ID, masterSlave_Enable_prv, masterSlave_Enable), rtn, LogLevel.SETUPCHANGE));
                            break;

                        case DevType.MLink2:
                            rtn = MLink2.SafeNativeMethods.MsGetMasterAxis(motInfo.ID, ID, ref masterSlave_MasterAxisID);
                            masterSlave_Enable = masterSlave_MasterAxisID == -1 ? 0 : 1;
                            if (masterSlave_Enable_prv != masterSlave_Enable) Log.Add(new LogInfo(axisName, "MsGetMasterAxis", string.Format("deviceID = {0}. masterSlaveEnable = {1} → {2}", motInfo.ID, masterSlave_Enable_prv, masterSlave_Enable), rtn, LogLevel.SETUPCHANGE));
                            break;

                        case DevType.EtherCAT:
                            // EtherCAT returns the started state as a bool and reports its error
                            // code through ref rtn rather than as the return value.
                            bool b_isStart = EtherCAT.SafeNativeMethods.ecmMsSt_IsSlvStarted(motInfo.ID, ID, ref rtn); // netID, slvID
                            masterSlave_Enable = b_isStart ? 1 : 0;
                            // The new state is logged as the bool (True/False) while the old state
                            // is logged as the int cache, so a change reads like "0 → True".
                            if (masterSlave_Enable_prv != masterSlave_Enable) Log.Add(new LogInfo(axisName, "ecmMsSt_IsSlvStarted", string.Format("netID = {0}. masterSlaveEnable = {1} → {2}", motInfo.ID, masterSlave_Enable_prv, b_isStart), rtn, LogLevel.SETUPCHANGE));
                            break;

                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "masterSlaveEnable_Get", ex));
                }

                // For a deviceType with no case above, nothing is queried and the cached flag is
                // returned unchanged.
                return masterSlave_Enable;
            }
            // Registering or unregistering the axis as a slave; the cache is updated only if the
            // bus call returns 0.
            set
            {
                try
                {
                    int rtn = 0;
                    // Only exactly 1 enables; every other value, such as 0, 2 or -1, takes the
                    // unregister branch below.
                    if (value == 1)//Enable
                    {
                        switch (deviceType)
                        {
                            case DevType.PCI_Pulse:
                                // PCI_Pulse and cEIP register with the axis's MaxSpeed and the
                                // cached inverse flag; no master axis ID is passed on these two
                                // paths.
                                rtn = CMM.SafeNativeMethods.cmmMsRegisterSlave(ID, MaxSpeed, masterSlave_IsInverse);
                                Log.Add(new LogInfo(axisName, "cmmMsRegisterSlave", string.Format("maxSpeed = {0}. isInverse = {1}", axisSpeed[4], masterSlave_IsInverse), rtn, LogLevel.CMD));
                                break;

                            case DevType.cEIP:
                                rtn = cEIP.SafeNativeMethods.cemMsRegisterSlave(ID, MaxSpeed, masterSlave_IsInverse);
                                Log.Add(new LogInfo(axisName, "cemMsRegisterSlave", string.Format("maxSpeed = {0}. isInverse = {1}", axisSpeed[4], masterSlave_IsInverse), rtn, LogLevel.CMD));
                                break;

                            case DevType.RTEX:
                                // The network buses register against the cached master axis ID, so
                                // MasterSlave_MasterAxisID must hold the intended master before
                                // enabling.
                                rtn = RTEX.SafeNativeMethods.MsRegisterSlave(motInfo.ID, ID, masterSlave_MasterAxisID);
                                Log.Add(new LogInfo(axisName, "MsRegisterSlave", string.Format("deviceID = {0}. masterAxis = {1}.", motInfo.ID, masterSlave_MasterAxisID), rtn, LogLevel.CMD));
                                break;

                            case DevType.MLink3:
                                rtn = MLink3.SafeNativeMethods.MsRegisterSlave(motInfo.ID, ID, masterSlave_MasterAxisID);
                                Log.Add(new LogInfo(axisName, "MsRegisterSlave", string.Format("deviceID = {0}. masterAxis = {1}.", motInfo.ID, masterSlave_MasterAxisID), rtn, LogLevel.CMD));
                                break;

                            case DevType.SSCNET3:
                                rtn = SSCNET3.SafeNativeMethods.MsRegisterSlave(motInfo.ID, ID, masterSlave_MasterAxisID);
                                Log.Add(new LogInfo(axisName, "MsRegisterSlave", string.Format("deviceID = {0}. masterAxis = {1}.", motInfo.ID, masterSlave_MasterAxisID), rtn, LogLevel.CMD));
                                break;

                            case DevType.MLink2:
                                rtn = MLink2.SafeNativeMethods.MsRegisterSlave(motInfo.ID, ID, masterSlave_MasterAxisID);
                                Log.Add(new LogInfo(axisName, "MsRegisterSlave", string.Format("deviceID = {0}. masterAxis = {1}.", motInfo.ID, masterSlave_MasterAxisID), rtn, LogLevel.CMD));
                                break;

                            case DevType.EtherCAT:
                                // EtherCAT coupling is configured only when info.isSlave is false;
                                // when it is true, no call is made and rtn stays 0.
                                if (info.isSlave == false)
                                {
                                    // The slave environment (master axis and ratio from the
                                    // caches) is configured first, and the slave is started only
                                    // when that configuration returned 0.
                                    EtherCAT.SafeNativeMethods.ecmMsCfg_SetSlvEnv(motInfo.ID, ID, masterSlave_MasterAxisID, masterSlave_Ratio, ref rtn);
                                    Log.Add(new LogInfo(axisName, "ecmMsCfg_SetSlvEnv", string.Format("netID = {0}. masterAxis = {1}. msRatio = {2}", motInfo.ID, masterSlave_MasterAxisID, masterSlave_Ratio), rtn, LogLevel.CMD));

                                    // Without this check a failed configuration would still be
                                    // followed by a start; with it, a nonzero rtn skips the start
                                    // and leaves the cache as it was.
                                    if (rtn == 0)
                                    {
                                        EtherCAT.SafeNativeMethods.ecmMsCtl_StartSlv(motInfo.ID, ID, ref rtn);
                                        Log.Add(new LogInfo(axisName, "ecmMsCtl_StartSlv", string.Format("netID = {0}", motInfo.ID), rtn, LogLevel.CMD));

                                    }
                                }
                                break;

                        }

                        // For EtherCAT, rtn here is the start result if the start ran, otherwise
                        // the configuration result. Any path that made no call also leaves rtn at
                        // 0.
                        if (rtn == 0) masterSlave_Enable = 1;

                    }
                    else
                    {
                        // The disable path mirrors the enable path: each bus's unregister call,
                        // with its error code logged at CMD level.
                        switch (deviceType)
                        {
                            case DevType.PCI_Pulse:
                                rtn = CMM.SafeNativeMethods.cmmMsUnregisterSlave(ID);
                                Log.Add(new LogInfo(axisName, "cmmMsUnregisterSlave", "", rtn, LogLevel.CMD));
                                break;

                            case DevType.cEIP:
                                rtn = cEIP.SafeNativeMethods.cemMsUnregisterSlave(ID);
                                Log.Add(new LogInfo(axisName, "cemMsUnregisterSlave", "", rtn, LogLevel.CMD));
                                break;

                            case DevType.RTEX:
                                rtn = RTEX.SafeNativeMethods.MsUnregisterSlave(motInfo.ID, ID);
                                Log.Add(new LogInfo(axisName, "MsUnregisterSlave", string.Format("deviceID = {0}", motInfo.ID), rtn, LogLevel.CMD));
                                break;

                            case DevType.MLink3:
                                rtn = MLink3.SafeNativeMethods.MsUnregisterSlave(motInfo.ID, ID);
                                Log.Add(new LogInfo(axisName, "MsUnregisterSlave", string.Format("deviceID = {0}", motInfo.ID), rtn, LogLevel.CMD));

                                break;

                            case DevType.SSCNET3:
                                rtn = SSCNET3.SafeNativeMethods.MsUnregisterSlave(motInfo.ID, ID);
                                Log.Add(new LogInfo(axisName, "MsUnregisterSlave", string.Format("deviceID = {0}", motInfo.ID), rtn, LogLevel.CMD));
                                break;

                            case DevType.MLink2:
                                rtn = MLink2.SafeNativeMethods.MsUnregisterSlave(motInfo.ID, ID);
                                Log.Add(new LogInfo(axisName, "MsUnregisterSlave", string.Format("deviceID = {0}", motInfo.ID), rtn, LogLevel.CMD));
                                break;

                            case DevType.EtherCAT:
                                if (info.isSlave == false)
                                {
                                    // EtherCAT only stops the slave. The environment set during
                                    // enable is not cleared here, so the cached master axis and
                                    // ratio still describe it.
                                    EtherCAT.SafeNativeMethods.ecmMsCtl_StopSlv(motInfo.ID, ID, ref rtn);
                                    Log.Add(new LogInfo(axisName, "ecmMsCtl_StopSlv", string.Format("netID = {0}", motInfo.ID), rtn, LogLevel.CMD));
                                }
                                break;

                        }
                        // The cached flag becomes 0 only when the stop or unregister returned 0;
                        // on failure the axis still reports as enabled.
                        if (rtn == 0) masterSlave_Enable = 0;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "masterSlaveEnable_Set", ex));
                }

            }
        }

        /// <summary>
        /// ID of the axis this axis follows as a slave. On the network buses -1 is read as "no
        /// master" by MasterSlave_Enable.
        /// </summary>
        public int MasterSlave_MasterAxisID
        {
            get
            {
                try
                {
                    int rtn = 0;
                    // As in the other getters, the old value is kept only to decide whether the
                    // refresh is worth a SETUPCHANGE log line.
                    masterSlave_MasterAxisID_prv = masterSlave_MasterAxisID;
                    switch (deviceType)
                    {

                        case DevType.PCI_Pulse:
                            // PCI_Pulse and cEIP each have their own master-axis query, while
                            // RTEX, MLink3, SSCNET3 and MLink2 share the MsGetMasterAxis form that
                            // also takes the device ID.
                            rtn = CMM.SafeNativeMethods.cmmMsGetMasterAxis(ID, ref masterSlave_MasterAxisID);
                            if (masterSlave_MasterAxisID_prv != masterSlave_MasterAxisID) Log.Add(new LogInfo(axisName, "cmmMsGetMasterAxis", string.Format("masterAxis = {0}  → {1}", masterSlave_MasterAxisID_prv, masterSlave_MasterAxisID), rtn, LogLevel.SETUPCHANGE));
                            break;

                        case DevType.cEIP:
                            rtn = cEIP.SafeNativeMethods.cemMsMasterAxis_Get(ID, ref masterSlave_MasterAxisID);
                            if (masterSlave_MasterAxisID_prv != masterSlave_MasterAxisID) Log.Add(new LogInfo(axisName, "cemMsMasterAxis_Get", string.Format("masterAxis = {0} → {1}", masterSlave_MasterAxisID_prv, masterSlave_MasterAxisID), rtn, LogLevel.SETUPCHANGE));
                            break;

                        case DevType.RTEX:
                            rtn = RTEX.SafeNativeMethods.MsGetMasterAxis(motInfo.ID, ID, ref masterSlave_MasterAxisID);
                            if (masterSlave_MasterAxisID_prv != masterSlave_MasterAxisID) Log.Add(new LogInfo(axisName, "MsGetMasterAxis", string.Format("deviceID = {0}. masterAxis = {1} → {2}", motInfo.ID, masterSlave_MasterAxisID_prv, masterSlave_MasterAxisID), rtn, LogLevel.SETUPCHANGE));
                            break;

                        case DevType.MLink3:
                            rtn = MLink3.SafeNativeMethods.MsGetMasterAxis(motInfo.ID, ID, ref masterSlave_MasterAxisID);
                            if (masterSlave_MasterAxisID_prv != masterSlave_MasterAxisID) Log.Add(new LogInfo(axisName, "MsGetMasterAxis", string.Format("deviceID = {0}. masterAxis = {1} → {2}", motInfo.ID, masterSlave_MasterAxisID_prv, masterSlave_MasterAxisID), rtn, LogLevel.SETUPCHANGE));
                            break;

                        case DevType.SSCNET3:
                            rtn = SSCNET3.SafeNativeMethods.MsGetMasterAxis(motInfo.ID, ID, ref masterSlave_MasterAxisID);
                            if (masterSlave_MasterAxisID_prv != masterSlave_MasterAxisID) Log.Add(new LogInfo(axisName, "MsGetMasterAxis", string.Format("deviceID = {0}. masterAxis = {1} → {2}", motInfo.ID, masterSlave_MasterAxisID_prv, masterSlave_MasterAxisID), rtn, LogLevel.SETUPCHANGE));
                            break;

                        case DevType.MLink2:
                            rtn = MLink2.SafeNativeMethods.MsGetMasterAxis(motInfo.ID, ID, ref masterSlave_MasterAxisID);
                            if (masterSlave_MasterAxisID_prv != masterSlave_MasterAxisID) Log.Add(new LogInfo(axisName, "MsGetMasterAxis", string.Format("deviceID = {0}. masterAxis = {1} → {2}", motInfo.ID, masterSlave_MasterAxisID_prv, masterSlave_MasterAxisID), rtn, LogLevel.SETUPCHANGE));
                            break;

                        case DevType.EtherCAT:
                            // On EtherCAT one call returns both master ID and ratio, so reading
                            // this property also refreshes the masterSlave_Ratio cache.
                            EtherCAT.SafeNativeMethods.ecmMsCfg_GetSlvEnv(motInfo.ID, ID, ref masterSlave_MasterAxisID, ref masterSlave_Ratio, ref rtn); // netID, slvID, masterID, ratio
                            // Only a change of master ID triggers the log; a ratio change seen
                            // here is recorded in the cache silently.
                            if (masterSlave_MasterAxisID_prv != masterSlave_MasterAxisID) Log.Add(new LogInfo(axisName, "ecmMsCfg_GetSlvEnv", string.Format("netID = {0}. masterAxis = {1} → {2}. msRatio = {3}", motInfo.ID, masterSlave_MasterAxisID_prv, masterSlave_MasterAxisID, masterSlave_Ratio), rtn, LogLevel.SETUPCHANGE));
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "masterAxis_Get", ex));
                }

                return masterSlave_MasterAxisID;
            }
            // Unlike the other setters this one has no try/catch, so an exception from a native
            // call reaches the caller and the cache is left unchanged.
            set
            {
                int rtn = 0;
                switch (deviceType)
                {
                    case DevType.PCI_Pulse:
                        // On PCI_Pulse and cEIP the new value is not sent to the device; the call
                        // re-registers with MaxSpeed and the inverse flag, and value is only
                        // cached if that returns 0.
                        rtn = CMM.SafeNativeMethods.cmmMsRegisterSlave(ID, MaxSpeed, masterSlave_IsInverse);
                        Log.Add(new LogInfo(axisName, "cmmMsRegisterSlave", string.Format("maxSpeed = {0}. isInverse = {1}", axisSpeed[4], masterSlave_IsInverse), rtn, LogLevel.ERROR));
                        break;

                    case DevType.cEIP:
                        rtn = cEIP.SafeNativeMethods.cemMsRegisterSlave(ID, MaxSpeed, masterSlave_IsInverse);
                        Log.Add(new LogInfo(axisName, "cemMsRegisterSlave", string.Format("maxSpeed = {0}. isInverse = {1}", axisSpeed[4], masterSlave_IsInverse), rtn, LogLevel.ERROR));
                        break;

                    case DevType.RTEX:
                        // On the network buses setting the master ID registers the slave
                        // immediately, so writing this property also couples the axis without
                        // going through MasterSlave_Enable.
                        rtn = RTEX.SafeNativeMethods.MsRegisterSlave(motInfo.ID, ID, value);
                        Log.Add(new LogInfo(axisName, "MsRegisterSlave", string.Format("deviceID = {0}. masterAxis = {1}.", motInfo.ID, masterSlave_MasterAxisID), rtn, LogLevel.ERROR));
                        break;

                    case DevType.MLink3:
                        rtn = MLink3.SafeNativeMethods.MsRegisterSlave(motInfo.ID, ID, value);
                        Log.Add(new LogInfo(axisName, "MsRegisterSlave", string.Format("deviceID = {0}. masterAxis = {1}.", motInfo.ID, masterSlave_MasterAxisID), rtn, LogLevel.ERROR));
                        break;

                    case DevType.SSCNET3:
                        rtn = SSCNET3.SafeNativeMethods.MsRegisterSlave(motInfo.ID, ID, value);
                        Log.Add(new LogInfo(axisName, "MsRegisterSlave", string.Format("deviceID = {0}. masterAxis = {1}.", motInfo.ID, masterSlave_MasterAxisID), rtn, LogLevel.ERROR));
                        break;

                    case DevType.MLink2:
                        rtn = MLink2.SafeNativeMethods.MsRegisterSlave(motInfo.ID, ID, value);
                        Log.Add(new LogInfo(axisName, "MsRegisterSlave", string.Format("deviceID = {0}. masterAxis = {1}.", motInfo.ID, masterSlave_MasterAxisID), rtn, LogLevel.ERROR));
                        break;
                    case DevType.EtherCAT:
                        // When info.isSlave is true, no EtherCAT call is made, rtn stays 0, and
                        // the new ID is cached without reaching the device.
                        if (info.isSlave == false)
                        {
                            // EtherCAT only stores the new master and cached ratio in the slave
                            // environment; it does not start the slave, which MasterSlave_Enable
                            // does.
                            EtherCAT.SafeNativeMethods.ecmMsCfg_SetSlvEnv(motInfo.ID, ID, value, masterSlave_Ratio, ref rtn);
                            Log.Add(new LogInfo(axisName, "ecmMsCfg_SetSlvEnv", string.Format("netID = {0}. masterAxis = {1}. msRatio = {2}", motInfo.ID, masterSlave_MasterAxisID, masterSlave_Ratio), rtn, LogLevel.ERROR));
                        }
                        break;

                }

                // The cache follows the request only on success. Example: on RTEX with value 2 and
                // rtn 0 the cache becomes 2; with a nonzero rtn it keeps its old ID.
                if (rtn == 0) masterSlave_MasterAxisID = value;
            }
        }

        /// <summary>
        /// Direction flag passed to the PCI_Pulse and cEIP slave registration; the getter returns
        /// only the cached value and never queries the device.
        /// </summary>
        public int MasterSlave_IsInverse
        {
            get
            {
                return masterSlave_IsInverse;
            }
            set
            {
                try
                {
                    int rtn = 0;
                    // The device needs updating only while coupled, because registration is the
                    // only place the flag is sent; the cached enable flag decides, not a fresh
                    // device read.
                    if (masterSlave_Enable == 1)//Enable
                    {
                        switch (deviceType)
                        {

                            case DevType.cEIP:
                                // Re-registering with the new flag is how the direction changes on
                                // an already-enabled cEIP or PCI_Pulse slave.
                                rtn = cEIP.SafeNativeMethods.cemMsRegisterSlave(ID, MaxSpeed, value);
                                Log.Add(new LogInfo(axisName, "cemMsRegisterSlave", string.Format("maxSpeed = {0}. isInverse = {1}", axisSpeed[4], value), rtn, LogLevel.ERROR));
                                break;

                            case DevType.PCI_Pulse:
                                rtn = CMM.SafeNativeMethods.cmmMsRegisterSlave(ID, MaxSpeed, value);
                                Log.Add(new LogInfo(axisName, "cmmMsRegisterSlave", string.Format("MaxSpeed = {0}. isInverse = {1}", MaxSpeed, value), rtn, LogLevel.ERROR));
                                break;

                            // The network buses take no inverse flag, so rtn stays 0 and the value
                            // is cached without any device call.
                            case DevType.RTEX:
                                break;

                            case DevType.MLink3:
                                break;

                            case DevType.SSCNET3:
                                break;

                            case DevType.MLink2:
                                break;

                            case DevType.EtherCAT:
                                break;

                        }

                        // On a failed re-registration the old flag is kept, so the cache matches
                        // what the device was last registered with.
                        if (rtn == 0) masterSlave_IsInverse = value;

                    }
                    else masterSlave_IsInverse = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "isMasterSlaveInverse_Set", ex));
                }
            }
        }

        /// <summary>
        /// Master/slave ratio as a double. Only the EtherCAT path reads or writes it on the device;
        /// the other buses only use the cache.
        /// </summary>
        public double MasterSlave_Ratio
        {
            get
            {
                try
                {
                    int rtn = 0;
                    // The comparison below uses exact double inequality, so any bit-level
                    // difference, even 0.5 against 0.5000001, is logged as a change.
                    masterSlave_Ratio_prv = masterSlave_Ratio;
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            break;

                        case DevType.cEIP:
                            break;

                        case DevType.RTEX:
                            break;

                        case DevType.MLink3:
                            break;

                        case DevType.SSCNET3:
                            break;

                        case DevType.MLink2:
                            break;

                        case DevType.EtherCAT:
                            // This is the same combined query as in MasterSlave_MasterAxisID, so
                            // reading the ratio also overwrites the cached master axis ID.
                            EtherCAT.SafeNativeMethods.ecmMsCfg_GetSlvEnv(motInfo.ID, ID, ref masterSlave_MasterAxisID, ref masterSlave_Ratio, ref rtn); // netID, slvID, masterID, ratio
                            if (masterSlave_Ratio_prv != masterSlave_Ratio) Log.Add(new LogInfo(axisName, "ecmMsCfg_GetSlvEnv", string.Format("netID = {0}. masterAxis = {1}. msRatio = {2} → {3}", motInfo.ID, masterSlave_MasterAxisID, masterSlave_Ratio_prv, masterSlave_Ratio), rtn, LogLevel.SETUPCHANGE));
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "masterSlaveRatio_Get", ex));
                }

                // For non-EtherCAT buses the cached ratio is returned as last set, with no device
                // query.
                return masterSlave_Ratio;
            }
            set
            {
                try
                {
                    int rtn = 0;

                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            break;

                        case DevType.cEIP:
                            break;

                        case DevType.RTEX:
                            break;

                        case DevType.MLink3:
                            break;

                        case DevType.SSCNET3:
                            break;

                        case DevType.MLink2:
                            break;
                        case DevType.EtherCAT:
                            // The ratio is written together with the cached master ID, because the
                            // EtherCAT environment call sets both at once; this path has no
                            // info.isSlave check.
                            EtherCAT.SafeNativeMethods.ecmMsCfg_SetSlvEnv(motInfo.ID, ID, masterSlave_MasterAxisID, value, ref rtn);
                            Log.Add(new LogInfo(axisName, "ecmMsCfg_SetSlvEnv", string.Format("netID = {0}. masterAxis = {1}. msRatio = {2}", motInfo.ID, masterSlave_MasterAxisID, value), rtn, LogLevel.ERROR));
                            break;


                    }
                    // Non-EtherCAT buses leave rtn at 0, so the new ratio is cached for them
                    // without a device call.
                    if (rtn == 0) masterSlave_Ratio = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "masterSlaveRatio_Set", ex));
                }


            }
        }
        /// <summary>
        /// Torque limit for direction 0, the counterpart of Torque_Limit_P, which uses direction 1.
        /// </summary>
        public int Torque_Limit_N
        {
            get
            {
                try
                {
                    int rtn = 0;
                    // The previous limit is saved so that only an actual change read from the
                    // drive is logged as SETUPCHANGE.
                    torque_LimitN_prv = torque_LimitN;
                    switch (deviceType)
                    {
                        case DevType.RTEX:
                            // The third argument selects the direction: 0 here and 1 in
                            // Torque_Limit_P; the limit is written directly into the cache.
                            rtn = RTEX.SafeNativeMethods.StGetTorqueLimit(motInfo.ID, ID, 0, ref torque_LimitN);
                            if (torque_LimitN_prv != torque_LimitN) Log.Add(new LogInfo(axisName, "StGetTorqueLimit", string.Format("deviceID = {0}. dir = 0.  torqueLimitN = {1} → {2}", motInfo.ID, torque_LimitN_prv, torque_LimitN), rtn, LogLevel.SETUPCHANGE));
                            break;

                        case DevType.MLink3:
                            rtn = MLink3.SafeNativeMethods.StGetTorqueLimit(motInfo.ID, ID, 0, ref torque_LimitN);
                            if (torque_LimitN_prv != torque_LimitN) Log.Add(new LogInfo(axisName, "StGetTorqueLimit", string.Format("deviceID = {0}. dir = 0.  torqueLimitN = {1} → {2}", motInfo.ID, torque_LimitN_prv, torque_LimitN), rtn, LogLevel.SETUPCHANGE));
                            break;

                        case DevType.SSCNET3:
                            rtn = SSCNET3.SafeNativeMethods.StGetTorqueLimit(motInfo.ID, ID, 0, ref torque_LimitN);
                            if (torque_LimitN_prv != torque_LimitN) Log.Add(new LogInfo(axisName, "StGetTorqueLimit", string.Format("deviceID = {0}. dir = 0.  torqueLimitN = {1} → {2}", motInfo.ID, torque_LimitN_prv, torque_LimitN), rtn, LogLevel.SETUPCHANGE));
                            break;

                        // MLink2 and EtherCAT make no query, so the getter returns the cached
                        // limit unchanged for them.
                        case DevType.MLink2:
                            break;

                        case DevType.EtherCAT:
                            break;

                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "torqueLimitN_Get", ex));
                }

                return torque_LimitN;
            }
            set
            {
                try
                {
                    int rtn = 0;
                    switch (deviceType)
                    {
                        case DevType.RTEX:
                            // Each successful set is still logged at ERROR level, the same level
                            // the other setters in this file use for their command logs.
                            rtn = RTEX.SafeNativeMethods.StSetTorqueLimit(motInfo.ID, ID, 0, value);
                            Log.Add(new LogInfo(axisName, "StSetTorqueLimit", string.Format("deviceID = {0}. dir = 0.  torqueLimitN = {1}", motInfo.ID, value), rtn, LogLevel.ERROR));
                            break;

                        case DevType.MLink3:
                            rtn = MLink3.SafeNativeMethods.StSetTorqueLimit(motInfo.ID, ID, 0, value);
                            Log.Add(new LogInfo(axisName, "StSetTorqueLimit", string.Format("deviceID = {0}. dir = 0.  torqueLimitN = {1}", motInfo.ID, value), rtn, LogLevel.ERROR));
                            break;

                        case DevType.SSCNET3:
                            rtn = SSCNET3.SafeNativeMethods.StSetTorqueLimit(motInfo.ID, ID, 0, value);
                            Log.Add(new LogInfo(axisName, "StSetTorqueLimit", string.Format("deviceID = {0}. dir = 0.  torqueLimitN = {1}", motInfo.ID, value), rtn, LogLevel.ERROR));
                            break;

                        case DevType.MLink2:
                            Log.Add(new LogInfo(axisName, "StSetTorqueLimit", string.Format("deviceID = {0}. dir = 0.  torqueLimitN = {1}", motInfo.ID, value), rtn, LogLevel.ERROR));
                            break;

                        case DevType.EtherCAT:
                            break;

                    }
                    // The limit is cached only on a 0 return. Buses that make no call leave rtn at
                    // 0, so their value is cached as given.
                    if (rtn == 0) torque_LimitN = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "torqueLimitN_Set", ex));
                }
            }
        }

        /// <summary>
        /// Torque limit for direction 1. Apart from the direction argument and the log text it
        /// follows Torque_Limit_N.
        /// </summary>
        public int Torque_Limit_P
        {
            get
            {
                try
                {
                    int rtn = 0;
                    // The previous limit is kept so that a refresh that returns the same value
                    // adds no log entry.
                    torque_LimitP_prv = torque_LimitP;
                    switch (deviceType)
                    {
                        case DevType.RTEX:
                            // Direction 1 is passed in the same argument slot that Torque_Limit_N
                            // fills with 0.
                            rtn = RTEX.SafeNativeMethods.StGetTorqueLimit(motInfo.ID, ID, 1, ref torque_LimitP);
                            if (torque_LimitP_prv != torque_LimitP) Log.Add(new LogInfo(axisName, "StGetTorqueLimit", string.Format("deviceID = {0}. dir = 1.  torqueLimitP = {1} → {2}", motInfo.ID, torque_LimitP_prv, torque_LimitP), rtn, LogLevel.SETUPCHANGE));
                            break;

                        case DevType.MLink3:
                            rtn = MLink3.SafeNativeMethods.StGetTorqueLimit(motInfo.ID, ID, 1, ref torque_LimitP);
                            if (torque_LimitP_prv != torque_LimitP) Log.Add(new LogInfo(axisName, "StGetTorqueLimit", string.Format("deviceID = {0}. dir = 1.  torqueLimitP = {1} → {2}", motInfo.ID, torque_LimitP_prv, torque_LimitP), rtn, LogLevel.SETUPCHANGE));
                            break;

                        case DevType.SSCNET3:
                            rtn = SSCNET3.SafeNativeMethods.StGetTorqueLimit(motInfo.ID, ID, 1, ref torque_LimitP);
                            if (torque_LimitP_prv != torque_LimitP) Log.Add(new LogInfo(axisName, "StGetTorqueLimit", string.Format("deviceID = {0}. dir = 1.  torqueLimitP = {1} → {2}", motInfo.ID, torque_LimitP_prv, torque_LimitP), rtn, LogLevel.SETUPCHANGE));
                            break;

                        case DevType.MLink2:
                            break;

                        case DevType.EtherCAT:
                            break;

                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "torqueLimitP_Get", ex));
                }

                // On an exception or an unsupported bus this returns the cached value, which for
                // those buses is whatever was last set.
                return torque_LimitP;
            }
            set
            {
                try
                {
                    int rtn = 0;
                    switch (deviceType)
                    {
                        case DevType.RTEX:
                            // The set mirrors the get: direction 1 with the caller's value, and
                            // the error code logged each time.
                            rtn = RTEX.SafeNativeMethods.StSetTorqueLimit(motInfo.ID, ID, 1, value);
                            Log.Add(new LogInfo(axisName, "StSetTorqueLimit", string.Format("deviceID = {0}. dir = 1.  torqueLimitP = {1}", motInfo.ID, value), rtn, LogLevel.ERROR));
                            break;

                        case DevType.MLink3:
                            rtn = MLink3.SafeNativeMethods.StSetTorqueLimit(motInfo.ID, ID, 1, value);
                            Log.Add(new LogInfo(axisName, "StSetTorqueLimit", string.Format("deviceID = {0}. dir = 1.  torqueLimitP = {1}", motInfo.ID, value), rtn, LogLevel.ERROR));
                            break;

                        case DevType.SSCNET3:
                            rtn = SSCNET3.SafeNativeMethods.StSetTorqueLimit(motInfo.ID, ID, 1, value);
                            Log.Add(new LogInfo(axisName, "StSetTorqueLimit", string.Format("deviceID = {0}. dir = 1.  torqueLimitP = {1}", motInfo.ID, value), rtn, LogLevel.ERROR));
                            break;

                        case DevType.MLink2:
                            break;

                        case DevType.EtherCAT:
                            break;

                    }
                    // If rtn is nonzero the old limit stays cached, so a later get on RTEX, MLink3
                    // or SSCNET3 re-reads the drive's actual value.
                    if (rtn == 0) torque_LimitP = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "torqueLimitP_Set", ex));
                }
            }
        }
    }
}
