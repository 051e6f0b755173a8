/*
 * Reads and writes four per-axis motion I/O settings on the controller: the positive end-limit
 * logic, the end-limit stop mode, the alarm-reset logic and the alarm-reset output select. Each
 * accessor switches on deviceType and calls the matching native configuration function for that
 * bus. PCI_Pulse and cEIP pass only ID. The master-mode buses pass motInfo.ID and then ID. The
 * slave types insert info.nodeID between those two. Getters refresh a cached field and log only
 * when its value changed, while setters log each native call with its return code and update the
 * cache only when that code is 0.
 */
using System;
using ElvaVia;


using ElvaVia.CMM;
using ElvaVia.cEIP;
using ElvaVia.MLink2;
using ElvaVia.MLink3;
using ElvaVia.RTEX;
using ElvaVia.SSCNET3;
using ElvaVia.EtherCAT;



namespace ElvaVia
{
    public partial class Info_Axis : IDisposable
    {
        /// <summary>
        /// Positive End Limit Logic
        /// </summary>
        public int EL_P_Logic
        {
            // The cached field logic_PEL is passed by ref to the native getter, so whatever the
            // call leaves in it becomes both the cache and the returned value.
            get
            {
                try
                {
                    int r = 0;

                    // The snapshot has to be taken before the switch; if it were taken after the
                    // native call, the comparison below would always find the two values equal and
                    // no change would ever be logged.
                    logic_PEL_prv = logic_PEL;

                    // Device types not listed here make no call, leave r at 0 and leave logic_PEL
                    // as it was, so the getter simply returns the last cached value.
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            // PCI_Pulse addresses the axis by ID alone; no device or node
                            // identifier is passed.
                            r = CMM.SafeNativeMethods.cmmCfgGetMioProperty(ID, (int)CMM.SafeNativeMethods.EmmEioProp.cmm_MP_EL_LOGIC, ref logic_PEL);
                            // The SETUPCHANGE entry is written only when the value differs from
                            // the snapshot, for example 0 → 1. A read that returns the same value
                            // adds nothing to the log, whatever r is.
                            if (logic_PEL_prv != logic_PEL) ElvaVia.Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = EL_LOGIC. propVal = {0} → {1}", logic_PEL_prv, logic_PEL), r, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.cEIP:
                            r = cEIP.SafeNativeMethods.cemCfgMioProperty_Get(ID, (int)cEIP.SafeNativeMethods.EcdaPropId.cem_MP_EL_LOGIC_LEVEL, ref logic_PEL);
                            if (logic_PEL_prv != logic_PEL) ElvaVia.Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Get", string.Format("propID = EL_LOGIC. propVal = {0} → {1}", logic_PEL_prv, logic_PEL), r, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.RTEX:
                            // For RTEX the first argument is the device identifier from motInfo.ID
                            // and the second is this axis's ID. That order is the same for MLink3,
                            // SSCNET3 and MLink2 below.
                            r = RTEX.SafeNativeMethods.CfgGetMioProperty(motInfo.ID, ID, (int)RTEX.SafeNativeMethods.McEioProp.MP_EL_LOGIC, ref logic_PEL);
                            if (logic_PEL_prv != logic_PEL) ElvaVia.Log.Add(new LogInfo(axisName, "CfgGetMioProperty", string.Format("deviceID = {0}. propID = PEL_LOGIC. propVal = {1} → {2}", motInfo.ID, logic_PEL_prv, logic_PEL), r, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.MLink3:
                            r = MLink3.SafeNativeMethods.CfgGetMioProperty(motInfo.ID, ID, (int)MLink3.SafeNativeMethods.McMioProp.MP_EL_LOGIC, ref logic_PEL);
                            if (logic_PEL_prv != logic_PEL) ElvaVia.Log.Add(new LogInfo(axisName, "CfgGetMioProperty", string.Format("deviceID = {0}. propID = PEL_LOGIC. propVal = {1} → {2}", motInfo.ID, logic_PEL_prv, logic_PEL), r, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.SSCNET3:
                            // The SSCNET3 property enum sits directly in the SSCNET3 namespace
                            // instead of under its SafeNativeMethods class, unlike the other
                            // buses.
                            r = SSCNET3.SafeNativeMethods.CfgGetMioProperty(motInfo.ID, ID, (int)SSCNET3.EDiMMioProp.MP_EL_LOGIC, ref logic_PEL);
                            if (logic_PEL_prv != logic_PEL) ElvaVia.Log.Add(new LogInfo(axisName, "CfgGetMioProperty", string.Format("deviceID = {0}. propID = PEL_LOGIC. propVal = {1} → {2}", motInfo.ID, logic_PEL_prv, logic_PEL), r, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.MLink2:
                            r = MLink2.SafeNativeMethods.CfgGetMioProperty(motInfo.ID, ID, (int)MLink2.SafeNativeMethods.McMioProp.MP_EL_LOGIC, ref logic_PEL);
                            if (logic_PEL_prv != logic_PEL) ElvaVia.Log.Add(new LogInfo(axisName, "CfgGetMioProperty", string.Format("deviceID = {0}. propID = PEL_LOGIC. propVal = {1} → {2}", motInfo.ID, logic_PEL_prv, logic_PEL), r, LogLevel.SETUPCHANGE));
                            break;
                        // No native call is made for EtherCAT in this getter, so it returns the
                        // cached logic_PEL as it stands.
                        case DevType.EtherCAT:
                            if (info.isSlave)
                            {
                            }
                            break;
                        case DevType.ML2_Slave:
                            // Slave types use the Pm-prefixed functions and address the axis by
                            // three values: device (motInfo.ID), node (info.nodeID) and axis (ID).
                            // The node ID is also written into the change-log text.
                            r = MLink2.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, (int)MLink2.SafeNativeMethods.PmMioProp.PM_MP_EL_LOGIC, ref logic_PEL);
                            if (logic_PEL_prv != logic_PEL) ElvaVia.Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_EL_LOGIC. propVal = {2} → {3}", motInfo.ID, info.nodeID, logic_PEL_prv, logic_PEL), r, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML3_Slave:
                            r = MLink3.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, (int)MLink3.SafeNativeMethods.PmMioProp.PM_MP_EL_LOGIC, ref logic_PEL);
                            if (logic_PEL_prv != logic_PEL) ElvaVia.Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_EL_LOGIC. propVal = {2} → {3}", motInfo.ID, info.nodeID, logic_PEL_prv, logic_PEL), r, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.RT_Slave:
                            r = RTEX.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, (int)RTEX.SafeNativeMethods.PmMioProp.PM_MP_EL_LOGIC, ref logic_PEL);
                            if (logic_PEL_prv != logic_PEL) ElvaVia.Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_EL_LOGIC. propVal = {2} → {3}", motInfo.ID, info.nodeID, logic_PEL_prv, logic_PEL), r, LogLevel.SETUPCHANGE));

                            break;
                    }

                }
                catch (System.Exception ex)
                {
                    // Any exception from a native call or from logging is caught and logged here.
                    // The getter then still returns logic_PEL, so the caller gets the last cached
                    // value and no exception.
                    ElvaVia.Log.Add(new LogInfo(axisName, "MioState_Get(PEL_LOGIC)", ex));
                }

                // The cached field is returned, so callers always see a value, even for
                // unsupported device types or after a failed read.
                return logic_PEL;
            }
            // The setter writes to the controller first and changes the cache only if the
            // controller accepted the value. EL_P_Logic is the only property here that also
            // updates a second field, logic_NEL.
            set
            {
                try
                {
                    // r starts at 0, so a device type that matches no case still counts as a
                    // success in the check after the switch.
                    int r = 0;
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            r = CMM.SafeNativeMethods.cmmCfgSetMioProperty(ID, (int)CMM.SafeNativeMethods.EmmEioProp.cmm_MP_EL_LOGIC, value);
                            // Each set call is logged at ERROR level along with its return code r,
                            // whether it succeeded or failed. The log entry passes r on, so the
                            // log can tell success from failure.
                            ElvaVia.Log.Add(new LogInfo(axisName, "cmmCfgSetMioProperty", string.Format("propID = EL_LOGIC. propVal = {0}", value), r, LogLevel.ERROR));
                            break;
                        case DevType.cEIP:
                            r = cEIP.SafeNativeMethods.cemCfgMioProperty_Set(ID, (int)cEIP.SafeNativeMethods.EcdaPropId.cem_MP_EL_LOGIC_LEVEL, value);
                            ElvaVia.Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Set", string.Format("propID = EL_LOGIC. propVal = {0}", value), r, LogLevel.ERROR));
                            break;
                        case DevType.RTEX:
                            r = RTEX.SafeNativeMethods.CfgSetMioProperty(motInfo.ID, ID, (int)RTEX.SafeNativeMethods.McEioProp.MP_EL_LOGIC, value);
                            ElvaVia.Log.Add(new LogInfo(axisName, "CfgSetMioProperty", string.Format("deviceID = {0}. propID = PEL_LOGIC. propVal = {1}", motInfo.ID, value), r, LogLevel.ERROR));
                            break;
                        case DevType.MLink3:
                            r = MLink3.SafeNativeMethods.CfgSetMioProperty(motInfo.ID, ID, (int)MLink3.SafeNativeMethods.McMioProp.MP_EL_LOGIC, value);
                            ElvaVia.Log.Add(new LogInfo(axisName, "CfgSetMioProperty", string.Format("deviceID = {0}. propID = PEL_LOGIC. propVal = {1}", motInfo.ID, value), r, LogLevel.ERROR));
                            break;
                        case DevType.SSCNET3:
                            r = SSCNET3.SafeNativeMethods.CfgSetMioProperty(motInfo.ID, ID, (int)SSCNET3.EDiMMioProp.MP_EL_LOGIC, value);
                            ElvaVia.Log.Add(new LogInfo(axisName, "CfgSetMioProperty", string.Format("deviceID = {0}. propID = PEL_LOGIC. propVal = {1}", motInfo.ID, value), r, LogLevel.ERROR));
                            break;
                        case DevType.MLink2:
                            r = MLink2.SafeNativeMethods.CfgSetMioProperty(motInfo.ID, ID, (int)MLink2.SafeNativeMethods.McMioProp.MP_EL_LOGIC, value);
                            ElvaVia.Log.Add(new LogInfo(axisName, "CfgSetMioProperty", string.Format("deviceID = {0}. propID = PEL_LOGIC. propVal = {1}", motInfo.ID, value), r, LogLevel.ERROR));
                            break;
                        // For EtherCAT no device call is made and r stays 0, so the code after the
                        // switch stores value in logic_PEL. When info.isSlave is true it also
                        // copies value into logic_NEL.
                        case DevType.EtherCAT:
                            if (info.isSlave)
                            {
                            }
                            break;
                        case DevType.ML2_Slave:
                            r = MLink2.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, (int)MLink2.SafeNativeMethods.PmMioProp.PM_MP_EL_LOGIC, value);
                            ElvaVia.Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_EL_LOGIC. propVal = {2}", motInfo.ID, info.nodeID, value), r, LogLevel.ERROR));
                            break;
                        case DevType.ML3_Slave:
                            r = MLink3.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, (int)MLink3.SafeNativeMethods.PmMioProp.PM_MP_EL_LOGIC, value);
                            ElvaVia.Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_EL_LOGIC. propVal = {2}", motInfo.ID, info.nodeID, value), r, LogLevel.ERROR));
                            break;
                        case DevType.RT_Slave:
                            r = RTEX.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, (int)RTEX.SafeNativeMethods.PmMioProp.PM_MP_EL_LOGIC, value);
                            ElvaVia.Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_EL_LOGIC. propVal = {2}", motInfo.ID, info.nodeID, value), r, LogLevel.ERROR));
                            break;
                    }
                    // A non-zero return code leaves logic_PEL unchanged, so the cache keeps
                    // matching the last value the controller accepted.
                    if (r == 0)
                    {
                        logic_PEL = value;

                        // The positive limit logic is copied to the negative limit logic for
                        // PCI_Pulse, for a deviceType whose numeric value is 0, for the three
                        // slave types, and for EtherCAT only when info.isSlave is true. For
                        // example, setting 1 on an ML2_Slave axis that succeeds leaves both
                        // logic_PEL and logic_NEL at 1, while on an RTEX axis logic_NEL is left
                        // unchanged.
                        if ((int)deviceType == (int)DevType.PCI_Pulse ||
                        (int)deviceType == 0 ||
                        deviceType == DevType.ML2_Slave ||
                        deviceType == DevType.ML3_Slave ||
                        deviceType == DevType.RT_Slave ||
                        (deviceType == DevType.EtherCAT && info.isSlave))
                        {
                            logic_NEL = logic_PEL;
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // If the native call or the logging throws, the success check is never
                    // reached, so neither logic_PEL nor logic_NEL changes.
                    ElvaVia.Log.Add(new LogInfo(axisName, "MioState_Set(PEL_LOGIC)", ex));
                }
            }
        }
        /// <summary>
        /// End Limit Stop Mode
        /// </summary>
        public int EL_StopMode
        {
            // The getter follows the same snapshot, read and compare pattern as EL_P_Logic, using
            // mode_EL as the cache. Unlike EL_P_Logic, it also reads the value for EtherCAT.
            get
            {
                try
                {
                    int r = 0;

                    // mode_EL_prv holds the value from before this read, which is what the change
                    // log compares against.
                    mode_EL_prv = mode_EL;

                    // Device types without a case leave mode_EL and r unchanged, and the cached
                    // stop mode is returned.
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            r = CMM.SafeNativeMethods.cmmCfgGetMioProperty(ID, (int)CMM.SafeNativeMethods.EmmEioProp.cmm_MP_EL_MODE, ref mode_EL);
                            if (mode_EL_prv != mode_EL) ElvaVia.Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = cmEL_MODE. propVal = {0} → {1}", mode_EL_prv, mode_EL), r, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.cEIP:
                            r = cEIP.SafeNativeMethods.cemCfgMioProperty_Get(ID, (int)cEIP.SafeNativeMethods.EcdaPropId.cem_MP_EL_MODE_LEVEL, ref mode_EL);
                            if (mode_EL_prv != mode_EL) ElvaVia.Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Get", string.Format("propID = cemEL_MODE. propVal = {0} → {1}", mode_EL_prv, mode_EL), r, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.RTEX:
                            r = RTEX.SafeNativeMethods.CfgGetMioProperty(motInfo.ID, ID, (int)RTEX.SafeNativeMethods.McEioProp.MP_EL_MODE, ref mode_EL);
                            if (mode_EL_prv != mode_EL) ElvaVia.Log.Add(new LogInfo(axisName, "CfgGetMioProperty", string.Format("deviceID = {0}. propID = EL_MODE. propVal = {1} → {2}", motInfo.ID, mode_EL_prv, mode_EL), r, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.MLink3:
                            r = MLink3.SafeNativeMethods.CfgGetMioProperty(motInfo.ID, ID, (int)MLink3.SafeNativeMethods.McMioProp.MP_EL_MODE, ref mode_EL);
                            if (mode_EL_prv != mode_EL) ElvaVia.Log.Add(new LogInfo(axisName, "CfgGetMioProperty", string.Format("deviceID = {0}. propID = EL_MODE. propVal = {1} → {2}", motInfo.ID, mode_EL_prv, mode_EL), r, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.SSCNET3:
                            r = SSCNET3.SafeNativeMethods.CfgGetMioProperty(motInfo.ID, ID, (int)SSCNET3.EDiMMioProp.MP_EL_MODE, ref mode_EL);
                            if (mode_EL_prv != mode_EL) ElvaVia.Log.Add(new LogInfo(axisName, "CfgGetMioProperty", string.Format("deviceID = {0}. propID = EL_MODE. propVal = {1} → {2}", motInfo.ID, mode_EL_prv, mode_EL), r, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.MLink2:
                            r = MLink2.SafeNativeMethods.CfgGetMioProperty(motInfo.ID, ID, (int)MLink2.SafeNativeMethods.McMioProp.MP_EL_MODE, ref mode_EL);
                            if (mode_EL_prv != mode_EL) ElvaVia.Log.Add(new LogInfo(axisName, "CfgGetMioProperty", string.Format("deviceID = {0}. propID = EL_MODE. propVal = {1} → {2}", motInfo.ID, mode_EL_prv, mode_EL), r, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.EtherCAT:
                            // The EtherCAT API works the other way round from the other buses. It
                            // returns the property as its result, which is cast to int and stored
                            // in mode_EL, and it reports its error code through out r. motInfo.ID
                            // is logged as the network ID.
                            mode_EL = (int)EtherCAT.SafeNativeMethods.ecmSxCfg_GetMioProp(motInfo.ID, ID, EtherCAT.SafeNativeMethods.EEcmMioPropId.ecmMPID_EL_STOP_MODE, out r);
                            if (mode_EL_prv != mode_EL) ElvaVia.Log.Add(new LogInfo(axisName, "ecmSxCfg_GetMioProp", string.Format("netID = {0}. propID = ecmMPID_EL_STOP_MODE. propVal = {1} → {2}", motInfo.ID, mode_EL_prv, mode_EL), r, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML2_Slave:
                            r = MLink2.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, (int)MLink2.SafeNativeMethods.PmMioProp.PM_MP_EL_MODE, ref mode_EL);
                            if (mode_EL_prv != mode_EL) ElvaVia.Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_EL_MODE. propVal = {2} → {3}", motInfo.ID, info.nodeID, mode_EL_prv, mode_EL), r, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML3_Slave:
                            r = MLink3.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, (int)MLink3.SafeNativeMethods.PmMioProp.PM_MP_EL_MODE, ref mode_EL);
                            if (mode_EL_prv != mode_EL) ElvaVia.Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_EL_MODE. propVal = {2} → {3}", motInfo.ID, info.nodeID, mode_EL_prv, mode_EL), r, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.RT_Slave:
                            r = RTEX.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, (int)RTEX.SafeNativeMethods.PmMioProp.PM_MP_EL_MODE, ref mode_EL);
                            if (mode_EL_prv != mode_EL) ElvaVia.Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_EL_MODE. propVal = {2} → {3}", motInfo.ID, info.nodeID, mode_EL_prv, mode_EL), r, LogLevel.SETUPCHANGE));
                            break;
                    }

                }
                catch (System.Exception ex)
                {
                    // On an exception mode_EL may already hold a newly read value or still hold
                    // the old one, depending on where the exception was thrown. Either way, that
                    // value is returned.
                    ElvaVia.Log.Add(new LogInfo(axisName, "MioState_Get(EL_MODE)", ex));
                }

                // The cached stop mode is returned whether or not a native call was made for this
                // device type.
                return mode_EL;
            }
            // The setter covers every device type that the getter covers, EtherCAT included. The
            // cache is updated only after the native call reports success.
            set
            {
                try
                {
                    // r starts at 0, so a device type with no case counts as a success and its
                    // value is still written into mode_EL.
                    int r = 0;
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            r = CMM.SafeNativeMethods.cmmCfgSetMioProperty(ID, (int)CMM.SafeNativeMethods.EmmEioProp.cmm_MP_EL_MODE, value);
                            ElvaVia.Log.Add(new LogInfo(axisName, "cmmCfgSetMioProperty", string.Format("propID = cmEL_MODE. propVal = {0}", value), r, LogLevel.ERROR));
                            break;
                        case DevType.cEIP:
                            r = cEIP.SafeNativeMethods.cemCfgMioProperty_Set(ID, (int)cEIP.SafeNativeMethods.EcdaPropId.cem_MP_EL_MODE_LEVEL, value);
                            ElvaVia.Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Set", string.Format("propID = cemEL_MODE. propVal = {0}", value), r, LogLevel.ERROR));
                            break;
                        case DevType.RTEX:
                            r = RTEX.SafeNativeMethods.CfgSetMioProperty(motInfo.ID, ID, (int)RTEX.SafeNativeMethods.McEioProp.MP_EL_MODE, value);
                            ElvaVia.Log.Add(new LogInfo(axisName, "CfgSetMioProperty", string.Format("deviceID = {0}. propID = EL_MODE. propVal = {1}", motInfo.ID, value), r, LogLevel.ERROR));
                            break;
                        case DevType.MLink3:
                            r = MLink3.SafeNativeMethods.CfgSetMioProperty(motInfo.ID, ID, (int)MLink3.SafeNativeMethods.McMioProp.MP_EL_MODE, value);
                            ElvaVia.Log.Add(new LogInfo(axisName, "CfgSetMioProperty", string.Format("deviceID = {0}. propID = EL_MODE. propVal = {1}", motInfo.ID, value), r, LogLevel.ERROR));
                            break;
                        case DevType.SSCNET3:
                            r = SSCNET3.SafeNativeMethods.CfgSetMioProperty(motInfo.ID, ID, (int)SSCNET3.EDiMMioProp.MP_EL_MODE, value);
                            ElvaVia.Log.Add(new LogInfo(axisName, "CfgSetMioProperty", string.Format("deviceID = {0}. propID = EL_MODE. propVal = {1}", motInfo.ID, value), r, LogLevel.ERROR));
                            break;
                        case DevType.MLink2:
                            r = MLink2.SafeNativeMethods.CfgSetMioProperty(motInfo.ID, ID, (int)MLink2.SafeNativeMethods.McMioProp.MP_EL_MODE, value);
                            ElvaVia.Log.Add(new LogInfo(axisName, "CfgSetMioProperty", string.Format("deviceID = {0}. propID = EL_MODE. propVal = {1}", motInfo.ID, value), r, LogLevel.ERROR));
                            break;
                        case DevType.EtherCAT:
                            // The EtherCAT set function delivers its error code through out r.
                            // Only that out value takes part in the success check, because the
                            // call's return value is not used.
                            EtherCAT.SafeNativeMethods.ecmSxCfg_SetMioProp(motInfo.ID, ID, EtherCAT.SafeNativeMethods.EEcmMioPropId.ecmMPID_EL_STOP_MODE, value, out r);
                            ElvaVia.Log.Add(new LogInfo(axisName, "ecmSxCfg_SetMioProp", string.Format("netID = {0}. propID = ecmMPID_EL_STOP_MODE. propVal = {1}", motInfo.ID, value), r, LogLevel.ERROR));
                            break;
                        case DevType.ML2_Slave:
                            r = MLink2.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, (int)MLink2.SafeNativeMethods.PmMioProp.PM_MP_EL_MODE, value);
                            ElvaVia.Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_EL_MODE. propVal = {2}", motInfo.ID, info.nodeID, value), r, LogLevel.ERROR));
                            break;
                        case DevType.ML3_Slave:
                            r = MLink3.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, (int)MLink3.SafeNativeMethods.PmMioProp.PM_MP_EL_MODE, value);
                            ElvaVia.Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_EL_MODE. propVal = {2}", motInfo.ID, info.nodeID, value), r, LogLevel.ERROR));
                            break;
                        case DevType.RT_Slave:
                            r = RTEX.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, (int)RTEX.SafeNativeMethods.PmMioProp.PM_MP_EL_MODE, value);
                            ElvaVia.Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_EL_MODE. propVal = {2}", motInfo.ID, info.nodeID, value), r, LogLevel.ERROR));
                            break;
                    }
                    // Only the stop-mode cache is updated on success. Unlike EL_P_Logic, nothing
                    // is copied to any other field.
                    if (r == 0) mode_EL = value;
                }
                catch (System.Exception ex)
                {
                    // An exception leaves mode_EL unchanged, because the assignment comes after
                    // the native call.
                    ElvaVia.Log.Add(new LogInfo(axisName, "MioState_Set(EL_MODE)", ex));
                }
            }
        }
        /// <summary>
        /// Alarm Reset Level Logic
        /// </summary>
        public int ERC_Logic
        {
            // The getter reads the alarm-reset logic level only for PCI_Pulse, cEIP and the three
            // slave types. The RTEX, MLink2, MLink3, SSCNET3 and EtherCAT master types make no
            // call and get the cached logic_ERC back.
            get
            {
                try
                {
                    int r = 0;

                    // The snapshot is taken before the native read, so a changed level such as 0 →
                    // 1 can be detected and logged at SETUPCHANGE.
                    logic_ERC_prv = logic_ERC;

                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            r = CMM.SafeNativeMethods.cmmCfgGetMioProperty(ID, (int)CMM.SafeNativeMethods.EmmEioProp.cmm_MP_ERC_LOGIC, ref logic_ERC);
                            if (logic_ERC_prv != logic_ERC) ElvaVia.Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = cmERC_LOGIC. propVal = {0} → {1}", logic_ERC_prv, logic_ERC), r, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.cEIP:
                            r = cEIP.SafeNativeMethods.cemCfgMioProperty_Get(ID, (int)cEIP.SafeNativeMethods.EcdaPropId.cem_MP_ERC_LOGIC_LEVEL, ref logic_ERC);
                            if (logic_ERC_prv != logic_ERC) ElvaVia.Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = ERC_LOGIC. propVal = {0} → {1}", logic_ERC_prv, logic_ERC), r, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML2_Slave:
                            // The slave types pass the device, node and axis IDs in the same order
                            // as in the end-limit properties, but with the ERC property ID.
                            r = MLink2.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, (int)MLink2.SafeNativeMethods.PmMioProp.PM_MP_ERC_LOGIC, ref logic_ERC);
                            if (logic_ERC_prv != logic_ERC) ElvaVia.Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_ERC_LOGIC. propVal = {2} → {3}", motInfo.ID, info.nodeID, logic_ERC_prv, logic_ERC), r, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML3_Slave:
                            r = MLink3.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, (int)MLink3.SafeNativeMethods.PmMioProp.PM_MP_ERC_LOGIC, ref logic_ERC);
                            if (logic_ERC_prv != logic_ERC) ElvaVia.Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_ERC_LOGIC. propVal = {2} → {3}", motInfo.ID, info.nodeID, logic_ERC_prv, logic_ERC), r, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.RT_Slave:
                            r = RTEX.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, (int)RTEX.SafeNativeMethods.PmMioProp.PM_MP_ERC_LOGIC, ref logic_ERC);
                            if (logic_ERC_prv != logic_ERC) ElvaVia.Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_ERC_LOGIC. propVal = {2} → {3}", motInfo.ID, info.nodeID, logic_ERC_prv, logic_ERC), r, LogLevel.SETUPCHANGE));
                            break;
                    }

                }
                catch (System.Exception ex)
                {
                    // The exception is logged and the cached logic_ERC is still returned, so a
                    // failed read shows up as an unchanged value.
                    ElvaVia.Log.Add(new LogInfo(axisName, "MioState_Get(ERC_Logic)", ex));
                }

                // The returned value is the cache, which holds whatever the last native read or
                // successful set left in it.
                return logic_ERC;
            }
            // The setter covers the same five device types as the getter. For any other type no
            // call is made, r stays 0 and value is written into the cache.
            set
            {
                try
                {
                    int r = 0;
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            // PCI_Pulse writes by axis ID alone, and the call is logged at ERROR
                            // level together with its return code.
                            r = CMM.SafeNativeMethods.cmmCfgSetMioProperty(ID, (int)CMM.SafeNativeMethods.EmmEioProp.cmm_MP_ERC_LOGIC, value);
                            ElvaVia.Log.Add(new LogInfo(axisName, "cmmCfgSetMioProperty", string.Format("propID = cmERC_LOGIC. propVal = {0}", value), r, LogLevel.ERROR));
                            break;
                        case DevType.cEIP:
                            r = cEIP.SafeNativeMethods.cemCfgMioProperty_Set(ID, (int)cEIP.SafeNativeMethods.EcdaPropId.cem_MP_ERC_LOGIC_LEVEL, value);
                            ElvaVia.Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Set", string.Format("propID = cmERC_LOGIC. propVal = {0}", value), r, LogLevel.ERROR));
                            break;
                        case DevType.ML2_Slave:
                            r = MLink2.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, (int)MLink2.SafeNativeMethods.PmMioProp.PM_MP_ERC_LOGIC, value);
                            ElvaVia.Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_ERC_LOGIC. propVal = {2}", motInfo.ID, info.nodeID, value), r, LogLevel.ERROR));
                            break;
                        case DevType.ML3_Slave:
                            r = MLink3.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, (int)MLink3.SafeNativeMethods.PmMioProp.PM_MP_ERC_LOGIC, value);
                            ElvaVia.Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_ERC_LOGIC. propVal = {2}", motInfo.ID, info.nodeID, value), r, LogLevel.ERROR));
                            break;
                        case DevType.RT_Slave:
                            r = RTEX.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, (int)RTEX.SafeNativeMethods.PmMioProp.PM_MP_ERC_LOGIC, value);
                            ElvaVia.Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_ERC_LOGIC. propVal = {2}", motInfo.ID, info.nodeID, value), r, LogLevel.ERROR));
                            break;
                    }
                    // The cache is updated only when the native call returns 0, so a rejected
                    // value is never reported back by the getter.
                    if (r == 0)
                    {
                        logic_ERC = value;
                    }
                }
                catch (System.Exception ex)
                {
                    // If the native call throws, logic_ERC keeps its previous value.
                    ElvaVia.Log.Add(new LogInfo(axisName, "MioState_Set(cmERC_LOGIC)", ex));
                }
            }
        }

        /// <summary>
        /// Alarm Reset Signal Out Select
        /// </summary>
        public int ERC_Out
        {
            // The getter reads the alarm-reset output select for the same five device types as
            // ERC_Logic. Every other type gets the cached out_ERC back without a device call.
            get
            {
                try
                {
                    int r = 0;

                    // Taking the snapshot before the switch is what allows a changed selection to
                    // be detected and logged.
                    out_ERC_prv = out_ERC;

                    // Device types with no case leave out_ERC and r unchanged.
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            // PCI_Pulse reads the property into out_ERC by ref using only the axis
                            // ID, and logs only if the value changed.
                            r = CMM.SafeNativeMethods.cmmCfgGetMioProperty(ID, (int)CMM.SafeNativeMethods.EmmEioProp.cmm_MP_ERC_OUT, ref out_ERC);
                            if (out_ERC_prv != out_ERC) ElvaVia.Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = cmERC_OUT. propVal = {0} → {1}", out_ERC_prv, out_ERC), r, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.cEIP:
                            r = cEIP.SafeNativeMethods.cemCfgMioProperty_Get(ID, (int)cEIP.SafeNativeMethods.EcdaPropId.cem_MP_ERC_OUT, ref out_ERC);
                            if (out_ERC_prv != out_ERC) ElvaVia.Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = ERC_OUT. propVal = {0} → {1}", out_ERC_prv, out_ERC), r, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML2_Slave:
                            // The slave read uses the three-part device, node and axis address,
                            // and the log entry includes both the device and node IDs.
                            r = MLink2.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, (int)MLink2.SafeNativeMethods.PmMioProp.PM_MP_ERC_OUT, ref out_ERC);
                            if (out_ERC_prv != out_ERC) ElvaVia.Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_ERC_OUT. propVal = {2} → {3}", motInfo.ID, info.nodeID, out_ERC_prv, out_ERC), r, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML3_Slave:
                            r = MLink3.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, (int)MLink3.SafeNativeMethods.PmMioProp.PM_MP_ERC_OUT, ref out_ERC);
                            if (out_ERC_prv != out_ERC) ElvaVia.Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_ERC_OUT. propVal = {2} → {3}", motInfo.ID, info.nodeID, out_ERC_prv, out_ERC), r, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.RT_Slave:
                            r = RTEX.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, (int)RTEX.SafeNativeMethods.PmMioProp.PM_MP_ERC_OUT, ref out_ERC);
                            if (out_ERC_prv != out_ERC) ElvaVia.Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_ERC_OUT. propVal = {2} → {3}", motInfo.ID, info.nodeID, out_ERC_prv, out_ERC), r, LogLevel.SETUPCHANGE));
                            break;
                    }

                }
                catch (System.Exception ex)
                {
                    // Any exception is logged, and the cached out_ERC is still returned as the
                    // result.
                    ElvaVia.Log.Add(new LogInfo(axisName, "MioState_Get(ERC_OUT)", ex));
                }

                // The cached output select is returned on every path, whether the read succeeded,
                // failed or was never made.
                return out_ERC;
            }
            // The setter writes to the device before it updates the cache, and only the five
            // supported device types make a native call.
            set
            {
                try
                {
                    // r starts at 0, so a device type with no case counts as a success and the new
                    // value is stored in the cache.
                    int r = 0;
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            // Each native set is logged at ERROR level with its return code, so a
                            // failed write stays visible in the log.
                            r = CMM.SafeNativeMethods.cmmCfgSetMioProperty(ID, (int)CMM.SafeNativeMethods.EmmEioProp.cmm_MP_ERC_OUT, value);
                            ElvaVia.Log.Add(new LogInfo(axisName, "cmmCfgSetMioProperty", string.Format("propID = ERC_OUT. propVal = {0}", value), r, LogLevel.ERROR));
                            break;
                        case DevType.cEIP:
                            r = cEIP.SafeNativeMethods.cemCfgMioProperty_Set(ID, (int)cEIP.SafeNativeMethods.EcdaPropId.cem_MP_ERC_OUT, value);
                            ElvaVia.Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Set", string.Format("propID = ERC_OUT. propVal = {0}", value), r, LogLevel.ERROR));
                            break;
                        case DevType.ML2_Slave:
                            r = MLink2.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, (int)MLink2.SafeNativeMethods.PmMioProp.PM_MP_ERC_OUT, value);
                            ElvaVia.Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_ERC_OUT. propVal = {2}", motInfo.ID, info.nodeID, value), r, LogLevel.ERROR));
                            break;
                        case DevType.ML3_Slave:
                            r = MLink3.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, (int)MLink3.SafeNativeMethods.PmMioProp.PM_MP_ERC_OUT, value);
                            ElvaVia.Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_ERC_OUT. propVal = {2}", motInfo.ID, info.nodeID, value), r, LogLevel.ERROR));
                            break;
                        case DevType.RT_Slave:
                            r = RTEX.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, (int)RTEX.SafeNativeMethods.PmMioProp.PM_MP_ERC_OUT, value);
                            ElvaVia.Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_ERC_OUT. propVal = {2}", motInfo.ID, info.nodeID, value), r, LogLevel.ERROR));
                            break;
                    }
                    // A non-zero return code keeps the previous out_ERC, so the getter's cache
                    // never holds a value the device rejected.
                    if (r == 0)
                    {
                        out_ERC = value;
                    }
                }
                catch (System.Exception ex)
                {
                    // If the native call throws, the exception is logged and out_ERC is not
                    // changed.
                    ElvaVia.Log.Add(new LogInfo(axisName, "MioState_Set(ERC_OUT)", ex));
                }
            }
        }

    }

}
