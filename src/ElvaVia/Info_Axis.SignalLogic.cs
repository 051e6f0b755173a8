/*
 * Reads and writes per-axis motion I/O logic settings (servo-off move mode, CMP, DR and EL logic)
 * by sending each request to the native library that matches the axis's deviceType. Each property
 * keeps a cached backing field, and getters and setters both work through that cache. A getter
 * first copies the cached value into its matching _prv field, then lets the library overwrite the
 * cache, and logs a SETUPCHANGE entry only when the two differ. A setter pushes the value to the
 * library, logs the attempt with the return code, and updates the cache only when that code is 0.
 * Exceptions are caught and logged in every accessor, so callers always get the cached value back
 * and never see an exception.
 */
using System;

using ElvaVia.CMM;
using ElvaVia.EtherCAT;
using ElvaVia.cEIP;
using ElvaVia.MLink2;
using ElvaVia.MLink3;
using ElvaVia.RTEX;

namespace ElvaVia
{
    public partial class Info_Axis : IDisposable
    {
        #region UTIL PROPERTY
        /// <summary>
        /// Servo-off move mode. The library is queried or written only for EtherCAT axes; on every
        /// other device type the property behaves as a plain cached int.
        /// </summary>
        public int ServoOffMoveMode
        {
            // The returned value is always mode_ServoOffMove. On device types that have no query
            // here, that field simply keeps whatever was last stored or set.
            get
            {
                try
                {
                    int ret = 0;

                    // The snapshot has to be taken before the library call. The change check below
                    // compares against it, and without it every read would look unchanged or every
                    // read would be logged.
                    mode_ServoOffMove_prv = mode_ServoOffMove;

                    // Only the EtherCAT case touches the hardware. The other listed types break at
                    // once, and any unlisted type falls through the switch, so both return the
                    // cached value untouched.
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            break;
                        case DevType.cEIP:
                            break;
                        case DevType.ML2_Slave:
                            break;
                        case DevType.ML3_Slave:
                            break;
                        case DevType.RT_Slave:
                            break;
                        case DevType.EtherCAT:
                            // Unlike the other properties here, this library returns the property
                            // value directly and reports its status through the out parameter ret.
                            // motInfo.ID goes in as the network ID and this.ID as the axis index.
                            mode_ServoOffMove = ElvaVia.EtherCAT.SafeNativeMethods.ecmSxCfg_GetMioProp(motInfo.ID, this.ID, ElvaVia.EtherCAT.SafeNativeMethods.EEcmMioPropId.ecmMPID_SVOFF_MOVE_MODE, out ret);
                            // Logging only on a real change keeps repeated polling of an unchanged
                            // value out of the log. For example, reading 1 twice in a row logs
                            // once on the first change and not on the second read.
                            if (mode_ServoOffMove_prv != mode_ServoOffMove) Log.Add(new LogInfo(this.axisName, "ecmSxCfg_GetMioProp", String.Format("netID = {0}. propID = ecmMPID_SVOFF_MOVE_MODE. propVal = {1} → {2}", motInfo.ID, mode_ServoOffMove_prv, mode_ServoOffMove), ret, LogLevel.SETUPCHANGE));
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // After the exception is logged, control reaches the return below, so the
                    // caller gets the last cached value rather than an error.
                    Log.Add(new LogInfo(this.axisName, "MioState_Get(ServoOffMoveMode)", ex));
                }

                return this.mode_ServoOffMove;
            }
            // Writing a value caches it only when ret is 0. A failed write leaves the previous
            // cached value in place, so the next get still reports the old setting.
            set
            {
                try
                {
                    int ret = 0;

                    // The cases that do nothing leave ret at 0. For those device types, and for
                    // any unlisted type, the check below still stores value in the cache, even
                    // though nothing was sent to a device.
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            break;
                        case DevType.cEIP:
                            break;
                        case DevType.ML2_Slave:
                            break;
                        case DevType.ML3_Slave:
                            break;
                        case DevType.RT_Slave:
                            break;
                        case DevType.EtherCAT:
                            // The status comes back through out ret, which then drives both the
                            // log entry and the cache update below.
                            ElvaVia.EtherCAT.SafeNativeMethods.ecmSxCfg_SetMioProp(motInfo.ID, this.ID, ElvaVia.EtherCAT.SafeNativeMethods.EEcmMioPropId.ecmMPID_SVOFF_MOVE_MODE, value, out ret);
                            // An entry is added for every EtherCAT write attempt, whatever ret is.
                            // The return code is carried in the entry, so both successes and
                            // failures appear in the log.
                            Log.Add(new LogInfo(this.axisName, "ecmSxCfg_SetMioProp", String.Format("netID = {0}. propID = ecmMPID_SVOFF_MOVE_MODE. propVal = {1}", motInfo.ID, value), ret, LogLevel.ERROR));
                            break;
                    }

                    // Gating on ret == 0 keeps the cache in step with the device: it changes only
                    // after the library reports success.
                    if (ret == 0)
                    {
                        this.mode_ServoOffMove = value;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "MioState_Set(ServoOffMoveMode)", ex));
                }

            }
        }

        /// <summary>
        /// CMP signal logic. Five device families are routed here, each through its own library and
        /// its own property ID for the same setting.
        /// </summary>
        public int CMP_Logic
        {
            get
            {
                try
                {
                    int ret = 0;

                    // This keeps the pre-read value so the getter can log a before → after pair
                    // when the device reports something different.
                    logic_CMP_prv = logic_CMP;

                    // PCI_Pulse and cEIP address the axis by this.ID alone. The ML2, ML3 and RT
                    // slave families also need the device ID (motInfo.ID) and the slave's nodeID.
                    // EtherCAT and any other type fall through and return the cache.
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            // logic_CMP is passed by ref, so the library writes straight into the
                            // cached field. The getter does not check ret before the compare and
                            // return, which means the cache holds whatever the call left there.
                            ret = ElvaVia.CMM.SafeNativeMethods.cmmCfgGetMioProperty(this.ID, (int)ElvaVia.CMM.EC.cmmMioPropertyID.cmCMP_LOGIC, ref logic_CMP);
                            if (logic_CMP_prv != logic_CMP) Log.Add(new LogInfo(this.axisName, "cmmCfgGetMioProperty", String.Format("propID = cmCMP_LOGIC. propVal = {0} → {1}", logic_CMP_prv, logic_CMP), ret, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.cEIP:
                            ret = ElvaVia.cEIP.SafeNativeMethods.cemCfgMioProperty_Get(this.ID, (int)ElvaVia.cEIP.EC.cemMioPropertyID.cmCMP_LOGIC, ref logic_CMP);
                            if (logic_CMP_prv != logic_CMP) Log.Add(new LogInfo(this.axisName, "cmmCfgGetMioProperty", String.Format("propID = CMP_LOGIC. propVal = {0} → {1}", logic_CMP_prv, logic_CMP), ret, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML2_Slave:
                            // The MLink2, MLink3 and RTEX slave calls share one signature shape
                            // (device, node, axis, property, ref value). Only the namespace and
                            // the enum they take the property ID from differ.
                            ret = ElvaVia.MLink2.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, this.ID, (int)ElvaVia.MLink2.EC.PmMioPropertyID.PM_CMP_LOGIC, ref logic_CMP);
                            if (logic_CMP_prv != logic_CMP) Log.Add(new LogInfo(this.axisName, "PmCfgGetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_CMP_LOGIC. propVal = {2} → {3}", motInfo.ID, info.nodeID, logic_CMP_prv, logic_CMP), ret, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML3_Slave:
                            ret = ElvaVia.MLink3.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, this.ID, (int)ElvaVia.MLink3.EC.PmMioPropertyID.PM_CMP_LOGIC, ref logic_CMP);
                            if (logic_CMP_prv != logic_CMP) Log.Add(new LogInfo(this.axisName, "PmCfgGetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_CMP_LOGIC. propVal = {2} → {3}", motInfo.ID, info.nodeID, logic_CMP_prv, logic_CMP), ret, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.RT_Slave:
                            ret = ElvaVia.RTEX.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, this.ID, (int)ElvaVia.RTEX.EC.PmMioPropertyID.PM_CMP_LOGIC, ref logic_CMP);
                            if (logic_CMP_prv != logic_CMP) Log.Add(new LogInfo(this.axisName, "PmCfgGetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_CMP_LOGIC. propVal = {2} → {3}", motInfo.ID, info.nodeID, logic_CMP_prv, logic_CMP), ret, LogLevel.SETUPCHANGE));
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "MioState_Get(CMP_Logic)", ex));
                }

                // The value is returned outside the try block, so it is reached both after a
                // normal read and after a caught exception.
                return this.logic_CMP;
            }
            set
            {
                try
                {
                    int ret = 0;

                    // If deviceType matches no case, ret stays 0 and the cache takes value without
                    // any library call.
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            ret = ElvaVia.CMM.SafeNativeMethods.cmmCfgSetMioProperty(this.ID, (int)ElvaVia.CMM.EC.cmmMioPropertyID.cmCMP_LOGIC, value);
                            // Each write is logged with its return code at LogLevel.ERROR,
                            // regardless of whether it succeeded.
                            Log.Add(new LogInfo(this.axisName, "cmmCfgSetMioProperty", String.Format("propID = cmCMP_LOGIC. propVal = {0}", value), ret, LogLevel.ERROR));
                            break;
                        case DevType.cEIP:
                            ret = ElvaVia.cEIP.SafeNativeMethods.cemCfgMioProperty_Set(this.ID, (int)ElvaVia.cEIP.EC.cemMioPropertyID.cmCMP_LOGIC, value);
                            Log.Add(new LogInfo(this.axisName, "cemCfgMioProperty_Set", String.Format("propID = cmCMP_LOGIC. propVal = {0}", value), ret, LogLevel.ERROR));
                            break;
                        case DevType.ML2_Slave:
                            ret = ElvaVia.MLink2.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, this.ID, (int)ElvaVia.MLink2.EC.PmMioPropertyID.PM_CMP_LOGIC, value);
                            Log.Add(new LogInfo(this.axisName, "PmCfgSetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_CMP_LOGIC. propVal = {2}", motInfo.ID, info.nodeID, value), ret, LogLevel.ERROR));  
                            break;
                        case DevType.ML3_Slave:
                            ret = ElvaVia.MLink3.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, this.ID, (int)ElvaVia.MLink3.EC.PmMioPropertyID.PM_CMP_LOGIC, value);
                            Log.Add(new LogInfo(this.axisName, "PmCfgSetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_CMP_LOGIC. propVal = {2}", motInfo.ID, info.nodeID, value), ret, LogLevel.ERROR));
                            break;
                        case DevType.RT_Slave:
                            ret = ElvaVia.RTEX.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, this.ID, (int)ElvaVia.RTEX.EC.PmMioPropertyID.PM_CMP_LOGIC, value);
                            Log.Add(new LogInfo(this.axisName, "PmCfgSetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_CMP_LOGIC. propVal = {2}", motInfo.ID, info.nodeID, value), ret, LogLevel.ERROR));
                            break;
                    }

                    // Only a successful library write (ret == 0), or a type that made no call,
                    // updates logic_CMP. A non-zero code leaves the previous cached value in
                    // place.
                    if (ret == 0)
                    {
                        this.logic_CMP = value;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "MioState_Set(cmCMP_LOGIC)", ex));
                }

            }
        }

        /// <summary>
        /// DR signal logic. It follows the same routing, snapshot-and-compare read, and
        /// success-gated write as CMP_Logic, with only the property IDs changed.
        /// </summary>
        public int DR_Logic
        {
            get
            {
                try
                {
                    int ret = 0;

                    // The snapshot of logic_DR is overwritten on every read, so logic_DR_prv
                    // always holds the value from just before the most recent get.
                    logic_DR_prv = logic_DR;

                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            // The ref argument writes straight into logic_DR. For example, if the
                            // cache held 0 and the device reports 1, the entry logs "0 → 1" and
                            // the getter returns 1.
                            ret = ElvaVia.CMM.SafeNativeMethods.cmmCfgGetMioProperty(this.ID, (int)ElvaVia.CMM.EC.cmmMioPropertyID.cmDR_LOGIC, ref logic_DR);
                            if (logic_DR_prv != logic_DR) Log.Add(new LogInfo(this.axisName, "cmmCfgGetMioProperty", String.Format("propID = cmDR_LOGIC. propVal = {0} → {1}", logic_DR_prv, logic_DR), ret, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.cEIP:
                            ret = ElvaVia.cEIP.SafeNativeMethods.cemCfgMioProperty_Get(this.ID, (int)ElvaVia.cEIP.EC.cemMioPropertyID.cmDR_LOGIC, ref logic_DR);
                            if (logic_DR_prv != logic_DR) Log.Add(new LogInfo(this.axisName, "cmmCfgGetMioProperty", String.Format("propID = DR_LOGIC. propVal = {0} → {1}", logic_DR_prv, logic_DR), ret, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML2_Slave:
                            ret = ElvaVia.MLink2.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, this.ID, (int)ElvaVia.MLink2.EC.PmMioPropertyID.PM_DR_LOGIC, ref logic_DR);
                            if (logic_DR_prv != logic_DR) Log.Add(new LogInfo(this.axisName, "PmCfgGetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_DR_LOGIC. propVal = {2} → {3}", motInfo.ID, info.nodeID, logic_DR_prv, logic_DR), ret, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML3_Slave:
                            ret = ElvaVia.MLink3.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, this.ID, (int)ElvaVia.MLink3.EC.PmMioPropertyID.PM_DR_LOGIC, ref logic_DR);
                            if (logic_DR_prv != logic_DR) Log.Add(new LogInfo(this.axisName, "PmCfgGetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_DR_LOGIC. propVal = {2} → {3}", motInfo.ID, info.nodeID, logic_DR_prv, logic_DR), ret, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.RT_Slave:
                            ret = ElvaVia.RTEX.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, this.ID, (int)ElvaVia.RTEX.EC.PmMioPropertyID.PM_DR_LOGIC, ref logic_DR);
                            if (logic_DR_prv != logic_DR) Log.Add(new LogInfo(this.axisName, "PmCfgGetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_DR_LOGIC. propVal = {2} → {3}", motInfo.ID, info.nodeID, logic_DR_prv, logic_DR), ret, LogLevel.SETUPCHANGE));
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "MioState_Get(DR_Logic)", ex));
                }

                // This returns the cache, whether it was refreshed by the call above, left
                // unchanged, or left after a caught exception.
                return this.logic_DR;
            }
            set
            {
                try
                {
                    int ret = 0;
                    // EtherCAT and any unlisted types match no case here, so they keep ret at 0
                    // and get the cache update below with no device write.
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            ret = ElvaVia.CMM.SafeNativeMethods.cmmCfgSetMioProperty(this.ID, (int)ElvaVia.CMM.EC.cmmMioPropertyID.cmDR_LOGIC, value);
                            Log.Add(new LogInfo(this.axisName, "cmmCfgSetMioProperty", String.Format("propID = cmDR_LOGIC. propVal = {0}", value), ret, LogLevel.ERROR));
                            break;
                        case DevType.cEIP:
                            ret = ElvaVia.cEIP.SafeNativeMethods.cemCfgMioProperty_Set(this.ID, (int)ElvaVia.cEIP.EC.cemMioPropertyID.cmDR_LOGIC, value);
                            Log.Add(new LogInfo(this.axisName, "cemCfgMioProperty_Set", String.Format("propID = cmDR_LOGIC. propVal = {0}", value), ret, LogLevel.ERROR));
                            break;
                        case DevType.ML2_Slave:
                            ret = ElvaVia.MLink2.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, this.ID, (int)ElvaVia.MLink2.EC.PmMioPropertyID.PM_DR_LOGIC, value);
                            Log.Add(new LogInfo(this.axisName, "PmCfgSetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_DR_LOGIC. propVal = {2}", motInfo.ID, info.nodeID, value), ret, LogLevel.ERROR));
                            break;
                        case DevType.ML3_Slave:
                            ret = ElvaVia.MLink3.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, this.ID, (int)ElvaVia.MLink3.EC.PmMioPropertyID.PM_DR_LOGIC, value);
                            Log.Add(new LogInfo(this.axisName, "PmCfgSetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_DR_LOGIC. propVal = {2}", motInfo.ID, info.nodeID, value), ret, LogLevel.ERROR));
                            break;
                        case DevType.RT_Slave:
                            ret = ElvaVia.RTEX.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, this.ID, (int)ElvaVia.RTEX.EC.PmMioPropertyID.PM_DR_LOGIC, value);
                            Log.Add(new LogInfo(this.axisName, "PmCfgSetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_DR_LOGIC. propVal = {2}", motInfo.ID, info.nodeID, value), ret, LogLevel.ERROR));
                            break;
                    }

                    // The cache changes only on success. After a failed write, the next get
                    // re-reads the device value into logic_DR.
                    if (ret == 0)
                    {
                        this.logic_DR = value;
                    }

                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "MioState_Set(cmDR_LOGIC)", ex));
                }
            }
        }

        /// <summary>
        /// End-limit logic. This property covers more device families than the others: the
        /// master-style RTEX, MLink3, SSCNET3 and MLink2 libraries, which are addressed by device
        /// ID and axis ID without a node. For several families, a successful write also copies the
        /// value into logic_PEL.
        /// </summary>
        public int EL_N_Logic
        {
            get
            {
                try
                {
                    int ret = 0;
                    // The previous value is stored before any case runs, so the change log below
                    // can show the transition for whichever library answers.
                    logic_NEL_prv = logic_NEL;

                    switch (deviceType)
                    {
                        // PCI_Pulse and cEIP expose a single EL property. That single property is
                        // why the setter mirrors the written value into logic_PEL for these types.
                        case DevType.PCI_Pulse:
                            ret = ElvaVia.CMM.SafeNativeMethods.cmmCfgGetMioProperty(this.ID, (int)ElvaVia.CMM.EC.cmmMioPropertyID.cmEL_LOGIC, ref logic_NEL);
                            if (logic_NEL_prv != logic_NEL) Log.Add(new LogInfo(this.axisName, "cmmCfgGetMioProperty", String.Format("propID = EL_LOGIC. propVal = {0} → {1}", logic_NEL_prv, logic_NEL), ret, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.cEIP:
                            ret = ElvaVia.cEIP.SafeNativeMethods.cemCfgMioProperty_Get(this.ID, (int)ElvaVia.cEIP.EC.cemMioPropertyID.cmEL_LOGIC, ref logic_NEL);
                            if (logic_NEL_prv != logic_NEL) Log.Add(new LogInfo(this.axisName, "cemCfgMioProperty_Get", String.Format("propID = EL_LOGIC. propVal = {0} → {1}", logic_NEL_prv, logic_NEL), ret, LogLevel.SETUPCHANGE));
                            break;
                        // The master-style families (RTEX, MLink3, SSCNET3, MLink2) pass
                        // motInfo.ID and this.ID with no nodeID, and take their property ID from a
                        // NEL-specific enum member.
                        case DevType.RTEX:
                            ret = ElvaVia.RTEX.SafeNativeMethods.CfgGetMioProperty(motInfo.ID, this.ID, (int)ElvaVia.RTEX.EC.mioPropertyID.EC_mioPropertyID_NEL_LOGIC, ref logic_NEL);
                            if (logic_NEL_prv != logic_NEL) Log.Add(new LogInfo(this.axisName, "CfgGetMioProperty", String.Format("deviceID = {0}. propID = NEL_LOGIC. propVal = {1} → {2}", motInfo.ID, logic_NEL_prv, logic_NEL), ret, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.MLink3:
                            ret = ElvaVia.MLink3.SafeNativeMethods.CfgGetMioProperty(motInfo.ID, this.ID, (int)ElvaVia.MLink3.EC.mioPropertyID.EC_mioPropertyID_NEL_LOGIC, ref logic_NEL);
                            if (logic_NEL_prv != logic_NEL) Log.Add(new LogInfo(this.axisName, "CfgGetMioProperty", String.Format("deviceID = {0}. propID = NEL_LOGIC. propVal = {1} → {2}", motInfo.ID, logic_NEL_prv, logic_NEL), ret, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.SSCNET3:
                            ret = ElvaVia.SSCNET3.SafeNativeMethods.CfgGetMioProperty(motInfo.ID, this.ID, (int)ElvaVia.SSCNET3.EC.mioPropertyID.EC_mioPropertyID_NEL_LOGIC, ref logic_NEL);
                            if (logic_NEL_prv != logic_NEL) Log.Add(new LogInfo(this.axisName, "CfgGetMioProperty", String.Format("deviceID = {0}. propID = NEL_LOGIC. propVal = {1} → {2}", motInfo.ID, logic_NEL_prv, logic_NEL), ret, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.MLink2:
                            ret = ElvaVia.MLink2.SafeNativeMethods.CfgGetMioProperty(motInfo.ID, this.ID, (int)ElvaVia.MLink2.EC.cfgMioPropertyID.EC_mioPropertyID_NEL_LOGIC, ref logic_NEL);
                            if (logic_NEL_prv != logic_NEL) Log.Add(new LogInfo(this.axisName, "CfgGetMioProperty", String.Format("deviceID = {0}. propID = NEL_LOGIC. propVal = {1} → {2}", motInfo.ID, logic_NEL_prv, logic_NEL), ret, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.EtherCAT:
                            if(info.isSlave)
                            {
                            }
                            break;
                        case DevType.ML2_Slave:
                            // The slave families use the same PM_EL_LOGIC ID as PCI/cEIP use
                            // cmEL_LOGIC, with the device and node added to select the remote
                            // axis.
                            ret = ElvaVia.MLink2.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID,info.nodeID, this.ID, (int)ElvaVia.MLink2.EC.PmMioPropertyID.PM_EL_LOGIC, ref logic_NEL);
                            if (logic_NEL_prv != logic_NEL) Log.Add(new LogInfo(this.axisName, "PmCfgGetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_EL_LOGIC. propVal = {2} → {3}", motInfo.ID, info.nodeID, logic_NEL_prv, logic_NEL), ret, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML3_Slave:
                            ret = ElvaVia.MLink3.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID,info.nodeID, this.ID, (int)ElvaVia.MLink3.EC.PmMioPropertyID.PM_EL_LOGIC, ref logic_NEL);
                            if (logic_NEL_prv != logic_NEL) Log.Add(new LogInfo(this.axisName, "PmCfgGetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_EL_LOGIC. propVal = {2} → {3}", motInfo.ID, info.nodeID, logic_NEL_prv, logic_NEL), ret, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.RT_Slave:
                            ret = ElvaVia.RTEX.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, this.ID, (int)ElvaVia.RTEX.EC.PmMioPropertyID.PM_EL_LOGIC, ref logic_NEL);
                            if (logic_NEL_prv != logic_NEL) Log.Add(new LogInfo(this.axisName, "PmCfgGetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = PM_EL_LOGIC. propVal = {2} → {3}", motInfo.ID,info.nodeID, logic_NEL_prv, logic_NEL), ret, LogLevel.SETUPCHANGE));
                            break;
                    }


                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "MioState_Get(NEL_LOGIC)", ex));
                }

                // The cached logic_NEL is returned in every path, including device types that
                // performed no read.
                return this.logic_NEL;

            }

            // Setting the value writes the end-limit logic to the device. On success it updates
            // logic_NEL, and for single-EL families it also updates logic_PEL.
            set
            {
                try
                {
                    int ret = 0;

                    // Any type with no case falls through with ret still 0, which makes the code
                    // below cache value as if the write had succeeded.
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            ret = ElvaVia.CMM.SafeNativeMethods.cmmCfgSetMioProperty(this.ID, (int)ElvaVia.CMM.EC.cmmMioPropertyID.cmEL_LOGIC, value);
                            Log.Add(new LogInfo(this.axisName, "cmmCfgSetMioProperty", String.Format("propID = EL_LOGIC. propVal = {0}", value), ret, LogLevel.ERROR));
                            break;
                        case DevType.cEIP:
                            ret = ElvaVia.cEIP.SafeNativeMethods.cemCfgMioProperty_Set(this.ID, (int)ElvaVia.cEIP.EC.cemMioPropertyID.cmEL_LOGIC, value);
                            Log.Add(new LogInfo(this.axisName, "cemCfgMioProperty_Set", String.Format("propID = EL_LOGIC. propVal = {0}", value), ret, LogLevel.ERROR));
                            break;
                        case DevType.RTEX:
                            ret = ElvaVia.RTEX.SafeNativeMethods.CfgSetMioProperty(motInfo.ID, this.ID, (int)ElvaVia.RTEX.EC.mioPropertyID.EC_mioPropertyID_NEL_LOGIC, value);
                            Log.Add(new LogInfo(this.axisName, "CfgSetMioProperty", String.Format("deviceID = {0}. propID = NEL_LOGIC. propVal = {1}", motInfo.ID, value), ret, LogLevel.ERROR));
                            break;
                        case DevType.MLink3:
                            ret = ElvaVia.MLink3.SafeNativeMethods.CfgSetMioProperty(motInfo.ID, this.ID, (int)ElvaVia.MLink3.EC.mioPropertyID.EC_mioPropertyID_NEL_LOGIC, value);
                            Log.Add(new LogInfo(this.axisName, "CfgSetMioProperty", String.Format("deviceID = {0}. propID = NEL_LOGIC. propVal = {1}", motInfo.ID, value), ret, LogLevel.ERROR));
                            break;
                        case DevType.SSCNET3:
                            ret = ElvaVia.SSCNET3.SafeNativeMethods.CfgSetMioProperty(motInfo.ID, this.ID, (int)ElvaVia.SSCNET3.EC.mioPropertyID.EC_mioPropertyID_NEL_LOGIC, value);
                            Log.Add(new LogInfo(this.axisName, "CfgSetMioProperty", String.Format("deviceID = {0}. propID = NEL_LOGIC. propVal = {1}", motInfo.ID, value), ret, LogLevel.ERROR));
                            break;
                        case DevType.MLink2:
                            ret = ElvaVia.MLink2.SafeNativeMethods.CfgSetMioProperty(motInfo.ID, this.ID, (int)ElvaVia.MLink2.EC.cfgMioPropertyID.EC_mioPropertyID_NEL_LOGIC, value);
                            Log.Add(new LogInfo(this.axisName, "CfgSetMioProperty", String.Format("deviceID = {0}. propID = NEL_LOGIC. propVal = {1}", motInfo.ID, value), ret, LogLevel.ERROR));
                            break;
                        case DevType.EtherCAT:
                            // Only EtherCAT slave axes are written here, through a CoE SDO. For an
                            // EtherCAT axis that is not a slave, ret stays 0 and only the cache
                            // changes.
                            if (info.isSlave)
                            {
                                // When connectState is 0, the setter returns at once. No SDO is
                                // sent, nothing is logged, and neither logic_NEL nor logic_PEL
                                // changes.
                                if (this.connectState == 0)
                                    return;

                                // The copy is needed because the SDO call takes the data by ref,
                                // and the property's value keyword cannot be passed by ref.
                                int NewValue = value;
                                // The object index is computed per axis as 0x2000 + indexOnSlave *
                                // pdoIndexOffset. For example, indexOnSlave 2 with pdoIndexOffset
                                // 0x10 gives 0x2020. The status code is returned through ref ret,
                                // which feeds the checks below.
                                ElvaVia.EtherCAT.EtherCAT_ref.ecSlv_WriteCoeSdo(motInfo.ID, info.physAddr, 0x2000 + this.indexOnSlave * this.pdoIndexOffset, 2, 0, 1, ref NewValue, ref ret, LogLevel.CMD);
                                // That specific return code clears connectState. Every later EL
                                // write on this axis then takes the early return above until
                                // connectState is set non-zero somewhere else.
                                if (ret == -5020) this.connectState = 0;
                            }
                            break;
                        case DevType.ML2_Slave:
                            ret = ElvaVia.MLink2.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, this.ID, (int)ElvaVia.MLink2.EC.PmMioPropertyID.PM_EL_LOGIC, value);
                            Log.Add(new LogInfo(this.axisName, "PmCfgSetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = NEL_LOGIC. propVal = {2}", motInfo.ID, info.nodeID, value), ret, LogLevel.ERROR));
                            break;
                        case DevType.ML3_Slave:
                            ret = ElvaVia.MLink3.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID,info.nodeID, this.ID, (int)ElvaVia.MLink3.EC.PmMioPropertyID.PM_EL_LOGIC, value);
                            Log.Add(new LogInfo(this.axisName, "PmCfgSetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = NEL_LOGIC. propVal = {2}", motInfo.ID, info.nodeID, value), ret, LogLevel.ERROR));
                            break;
                        case DevType.RT_Slave:
                            ret = ElvaVia.RTEX.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, this.ID, (int)ElvaVia.RTEX.EC.PmMioPropertyID.PM_EL_LOGIC, value);
                            Log.Add(new LogInfo(this.axisName, "PmCfgSetMioProperty", String.Format("deviceID = {0}. nodeID = {1}. propID = NEL_LOGIC. propVal = {2}", motInfo.ID, info.nodeID, value), ret, LogLevel.ERROR));
                            break;
                    }

                    // ret is 0 after a successful library call, and also on the paths that made no
                    // call. Either way the cached logic is updated.
                    if (ret == 0)
                    {
                        this.logic_NEL = value;
                        // The families listed here have one shared limit-logic setting. For them,
                        // mirroring the value into logic_PEL keeps the positive-limit cache
                        // matching the device. The master-style families and non-slave EtherCAT
                        // leave logic_PEL untouched.
                        if (deviceType == DevType.PCI_Pulse || deviceType == DevType.cEIP || deviceType == DevType.ML2_Slave || deviceType == DevType.ML3_Slave || deviceType == DevType.RT_Slave ||
                            (deviceType == DevType.EtherCAT && info.isSlave))
                            this.logic_PEL = this.logic_NEL;
                    }
                }
                catch (Exception ex)
                {
                    // A caught exception is logged under the NEL tag. Any cache assignments that
                    // had not yet run are skipped, so the old values remain.
                    Log.Add(new LogInfo(this.axisName, "MioState_Set(NEL_LOGIC)", ex));
                }
            }
        }
        #endregion
    }
}
