/*
 * Exposes an axis's software travel limits (negative bound, positive bound) and, on EtherCAT, the
 * soft-limit stop mode as properties that call the motion library for whichever device family
 * deviceType selects. Each getter reads from the device into the shared cached fields
 * softLimit_Enable, softLimit_N, softLimit_P (and softLimit_StopMode on EtherCAT). It logs a
 * SETUPCHANGE line when the value differs from the previous cache, then returns the cache. Each
 * setter sends the new bound together with the other cached settings, because the native calls
 * take them all at once. The cache is updated only when the setter's result is 0. Exceptions are
 * caught and logged rather than rethrown, so callers always get a value back from a getter.
 */
using System;
using System.Windows.Forms;

namespace ElvaVia
{
    public partial class Info_Axis : IDisposable
    {
        /// <summary>
        /// Negative software limit of this axis. Reads go to the device each time, and writes are
        /// accepted into the cache only on a zero result. The getter and setter share their fields
        /// with SoftLimit_P and SoftLimit_StopMode, so the three properties must be kept consistent
        /// when any one of them changes.
        /// </summary>
        public double SoftLimit_N
        {
            // Reading this property is not side-effect free: it issues a native call and may
            // refresh the enable flag, the positive bound and the stop mode as well.
            get
            {
                try
                {
                    int result = 0;
                    // Snapshot the cache before the native call overwrites it through the ref
                    // argument, so the change check below compares the device value against what
                    // was held before this read.
                    softLimit_N_prv = softLimit_N;

                    // Device types with no case here make no call. For them the cached softLimit_N
                    // is returned unchanged and nothing is logged.
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            // One call fills all three ref fields, so reading N also refreshes
                            // softLimit_Enable and softLimit_P. A change to P picked up here is
                            // stored without a log line, and a later SoftLimit_P read then finds
                            // nothing different to report.
                            result = CMM.SafeNativeMethods.cmmCfgGetSoftLimit(ID, ref softLimit_Enable, ref softLimit_N, ref softLimit_P);
                            // Logging happens only on a change. For example, a cached -100 and a
                            // device value of -50 logs "-100 → -50", while an identical value logs
                            // nothing. The returned code is attached to the log entry but not
                            // otherwise checked.
                            if (softLimit_N_prv != softLimit_N)
                                Log.Add(new LogInfo(axisName, "cmmCfgGetSoftLimit", string.Format("softLimitEnable = {0}. softLimitN = {1}  → {2}, softLimitP = {3}"
                                                                                                , softLimit_Enable, softLimit_N_prv, softLimit_N, softLimit_P), result, LogLevel.SETUPCHANGE));
                            break;

                        case DevType.cEIP:
                            result = cEIP.SafeNativeMethods.cemCfgSoftLimit_Get(ID, ref softLimit_Enable, ref softLimit_N, ref softLimit_P);
                            if (softLimit_N_prv != softLimit_N)
                                Log.Add(new LogInfo(axisName, "cemCfgSoftLimit_Get", string.Format("softLimitEnable = {0}. softLimitN = {1} → {2}, softLimitP = {3}"
                                                                                                  , softLimit_Enable, softLimit_N_prv, softLimit_N, softLimit_P), result, LogLevel.SETUPCHANGE));
                            break;

                        case DevType.RTEX:
                            // The RTEX, MLink3, SSCNET3 and MLink2 libraries take motInfo.ID ahead
                            // of the axis ID. That is why their log text carries it as deviceID
                            // while the PCI_Pulse and cEIP calls do not.
                            result = RTEX.SafeNativeMethods.CfgGetSoftLimit(motInfo.ID, ID, ref softLimit_Enable, ref softLimit_N, ref softLimit_P);
                            if (softLimit_N_prv != softLimit_N)
                                Log.Add(new LogInfo(axisName, "CfgGetSoftLimit", string.Format("deviceID = {0}. softLimitEnable = {1}. softLimitN = {2}  → {3}, softLimitP = {4}"
                                                                                             , motInfo.ID, softLimit_Enable, softLimit_N_prv, softLimit_N, softLimit_P), result, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.MLink3:
                            result = MLink3.SafeNativeMethods.CfgGetSoftLimit(motInfo.ID, ID, ref softLimit_Enable, ref softLimit_N, ref softLimit_P);
                            if (softLimit_N_prv != softLimit_N)
                                Log.Add(new LogInfo(axisName, "CfgGetSoftLimit", string.Format("deviceID = {0}. softLimitEnable = {1}. softLimitN = {2}  → {3}, softLimitP = {4}"
                                                                                             , motInfo.ID, softLimit_Enable, softLimit_N_prv, softLimit_N, softLimit_P), result, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.SSCNET3:
                            result = SSCNET3.SafeNativeMethods.CfgGetSoftLimit(motInfo.ID, ID, ref softLimit_Enable, ref softLimit_N, ref softLimit_P);
                            if (softLimit_N_prv != softLimit_N)
                                Log.Add(new LogInfo(axisName, "CfgGetSoftLimit", string.Format("deviceID = {0}. softLimitEnable = {1}. softLimitN = {2}  → {3}, softLimitP = {4}"
                                                                                             , motInfo.ID, softLimit_Enable, softLimit_N_prv, softLimit_N, softLimit_P), result, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.MLink2:
                            result = MLink2.SafeNativeMethods.CfgGetSoftLimit(motInfo.ID, ID, ref softLimit_Enable, ref softLimit_N, ref softLimit_P);
                            if (softLimit_N_prv != softLimit_N)
                                Log.Add(new LogInfo(axisName, "CfgGetSoftLimit", string.Format("deviceID = {0}. softLimitEnable = {1}. softLimitN = {2}  → {3}, softLimitP = {4}"
                                                                                             , motInfo.ID, softLimit_Enable, softLimit_N_prv, softLimit_N, softLimit_P), result, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.EtherCAT:
                            // Only a non-slave EtherCAT axis is read here. For a slave axis the
                            // switch is left without a call and the cached value is returned as it
                            // stands.
                            if (!info.isSlave)
                            {
                                // This call reports its status through the last ref argument
                                // instead of a return value. It also refreshes softLimit_StopMode,
                                // which is therefore updated as a side effect of reading the
                                // negative bound.
                                EtherCAT.SafeNativeMethods.ecmSxCfg_GetSoftLimit(motInfo.ID, ID, ref softLimit_Enable, ref softLimit_N, ref softLimit_P, ref softLimit_StopMode, ref result);
                                if (softLimit_N_prv != softLimit_N)
                                    Log.Add(new LogInfo(axisName, "ecmSxCfg_GetSoftLimit", string.Format("netID = {0}. isEnable = {1}. softLimitN = {2} → {3}, softLimitP = {4}. isDecelStop = {5}"
                                                                                             , motInfo.ID, tempBool, softLimit_N_prv, softLimit_N, softLimit_P, softLimit_StopMode), result, LogLevel.SETUPCHANGE));
                            }
                            break;

                        case DevType.ML2_Slave:
                            // The slave variants add info.nodeID between the device ID and the
                            // axis ID, addressing an axis on a node behind the device.
                            result = MLink2.SafeNativeMethods.PmCfgGetSoftLimit(motInfo.ID, info.nodeID, ID, ref softLimit_Enable, ref softLimit_N, ref softLimit_P);
                            if (softLimit_N_prv != softLimit_N)
                                Log.Add(new LogInfo(axisName, "PmCfgGetSoftLimit", string.Format("deviceID = {0}. nodeID = {1}. softLimitEnable = {2}. softLimitN = {3} → {4}, softLimitP = {5}"
                                                                                              , motInfo.ID, info.nodeID, softLimit_Enable, softLimit_N_prv, softLimit_N, softLimit_P), result, LogLevel.SETUPCHANGE));
                            break;

                        case DevType.ML3_Slave:
                            result = MLink3.SafeNativeMethods.PmCfgGetSoftLimit(motInfo.ID, info.nodeID, ID, ref softLimit_Enable, ref softLimit_N, ref softLimit_P);
                            if (softLimit_N_prv != softLimit_N)
                                Log.Add(new LogInfo(axisName, "PmCfgGetSoftLimit", string.Format("deviceID = {0}. nodeID = {1}. softLimitEnable = {2}. softLimitN = {3} → {4}, softLimitP = {5}"
                                                                                              , motInfo.ID, info.nodeID, softLimit_Enable, softLimit_N_prv, softLimit_N, softLimit_P), result, LogLevel.SETUPCHANGE));
                            break;

                        case DevType.RT_Slave:
                            result = RTEX.SafeNativeMethods.PmCfgGetSoftLimit(motInfo.ID, info.nodeID, ID, ref softLimit_Enable, ref softLimit_N, ref softLimit_P);
                            if (softLimit_N_prv != softLimit_N)
                                Log.Add(new LogInfo(axisName, "PmCfgGetSoftLimit", string.Format("deviceID = {0}. nodeID = {1}. softLimitEnable = {2}. softLimitN = {3} → {4}, softLimitP = {5}"
                                                                                              , motInfo.ID, info.nodeID, softLimit_Enable, softLimit_N_prv, softLimit_N, softLimit_P), result, LogLevel.SETUPCHANGE));
                            break;
                    }
                }
                catch (Exception e)
                {
                    // On an exception the fields keep whatever the partial work left in them, and
                    // the getter still falls through to return softLimit_N.
                    Log.Add(new LogInfo(axisName, "SoftLimitN_Get", e));
                }

                // The native result is never tested before returning. The caller gets the field's
                // current content whether or not the read succeeded.
                return softLimit_N;
            }
            // The setter pushes the requested negative bound to the device. It commits it to the
            // cache only when the final result is 0.
            set
            {
                try
                {
                    // result starts at 0 and stays 0 for device types without a case and for any
                    // branch that skips the call. In those paths the check at the end still stores
                    // value in the cache.
                    int result = 0;

                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            // The call takes all three settings, so the cached enable flag and
                            // positive bound are sent back alongside the new value. If that cache
                            // is older than the device's own values, those older values are what
                            // gets written.
                            result = CMM.SafeNativeMethods.cmmCfgSetSoftLimit(this.ID, softLimit_Enable, value, softLimit_P);
                            // A log entry is written for every attempt, with the call's result,
                            // whether or not it succeeded.
                            Log.Add(new LogInfo(axisName, "cmmCfgSetSoftLimit", string.Format("softLimitEnable = {0}. softLimitN = {1}, softLimitP = {2}", softLimit_Enable, value, softLimit_P), result, LogLevel.ERROR));
                            break;

                        case DevType.cEIP:
                            result = cEIP.SafeNativeMethods.cemCfgSoftLimit_Set(this.ID, softLimit_Enable, value, softLimit_P);
                            Log.Add(new LogInfo(axisName, "cemCfgSoftLimit_Set", string.Format("softLimitEnable = {0}. softLimitN = {1}, softLimitP = {2}", softLimit_Enable, value, softLimit_P), result, LogLevel.ERROR));
                            break;

                        case DevType.RTEX:
                            result = RTEX.SafeNativeMethods.CfgSetSoftLimit(motInfo.ID, ID, softLimit_Enable, value, softLimit_P);
                            Log.Add(new LogInfo(axisName, "CfgSetSoftLimit", string.Format("deviceID = {0}. softLimitEnable = {1}. softLimitN = {2}, softLimitP = {3}", motInfo.ID, softLimit_Enable, value, softLimit_P), result, LogLevel.ERROR));
                            break;    
                        case DevType.MLink3:
                            result = MLink3.SafeNativeMethods.CfgSetSoftLimit(motInfo.ID, ID, softLimit_Enable, value, softLimit_P);
                            Log.Add(new LogInfo(axisName, "CfgSetSoftLimit", string.Format("deviceID = {0}. softLimitEnable = {1}. softLimitN = {2}, softLimitP = {3}", motInfo.ID, softLimit_Enable, value, softLimit_P), result, LogLevel.ERROR));
                            break;
                        case DevType.SSCNET3:
                            result = SSCNET3.SafeNativeMethods.CfgSetSoftLimit(motInfo.ID, ID, softLimit_Enable, value, softLimit_P);
                            Log.Add(new LogInfo(axisName, "CfgSetSoftLimit", string.Format("deviceID = {0}. softLimitEnable = {1}. softLimitN = {2}, softLimitP = {3}", motInfo.ID, softLimit_Enable, value, softLimit_P), result, LogLevel.ERROR));
                            break;
                        case DevType.MLink2:
                            result = MLink2.SafeNativeMethods.CfgSetSoftLimit(motInfo.ID, ID, softLimit_Enable, value, softLimit_P);
                            Log.Add(new LogInfo(axisName, "CfgSetSoftLimit", string.Format("deviceID = {0}. softLimitEnable = {1}. softLimitN = {2}, softLimitP = {3}", motInfo.ID, softLimit_Enable, value, softLimit_P), result, LogLevel.ERROR));
                            break;
                        case DevType.EtherCAT:
                            if (!info.isSlave)
                            {
                                // The cached softLimit_StopMode is written along with the limits.
                                // Setting a bound therefore also reasserts whatever stop mode the
                                // cache holds.
                                EtherCAT.SafeNativeMethods.ecmSxCfg_SetSoftLimit(motInfo.ID, ID, softLimit_Enable, value, softLimit_P, softLimit_StopMode, ref result);
                                Log.Add(new LogInfo(axisName, "ecmSxCfg_SetSoftLimit", string.Format("netID = {0}. isEnable = {1}. softLimitN = {2}, softLimitP = {3}. isDecelStop = {4}", motInfo.ID, softLimit_Enable, value, softLimit_P, softLimit_StopMode), result, LogLevel.ERROR));
                            }
                            else
                            {
                                // With connectState 0 the switch is left with result still 0. The
                                // value is then stored in the cache without any write reaching the
                                // slave.
                                if (connectState == 0) break;
                                // The slave write is a 4-byte float, so the double is narrowed.
                                // For example, 0.1 goes out as roughly 0.100000001, while the
                                // cache keeps the original double.
                                float softLimit_N_float = (float)value;
                                // Only ETS_MC02P servos receive the write, at subindex 0x01 of the
                                // base index offset by indexOnSlave times pdoEntryOffset. With
                                // indexOnSlave 0 that is 0x607D itself. Other servo types skip the
                                // write, leave result at 0, and still have the value cached.
                                if (info.servoType == Item.ServoType.ETS_MC02P)
                                    EtherCAT.EtherCAT_ref.ecSlv_WriteCoeSdo_Float(motInfo.ID, info.physAddr, 0x607D + indexOnSlave * pdoEntryOffset, 0x01, AppState.isComptAccess, 4, ref softLimit_N_float, ref result, LogLevel.CMD);
                                // This result code clears connectState. Every later slave-side
                                // write in these setters then stops at the connectState check
                                // until something else sets it non-zero again.
                                if (result == -5020) connectState = 0;
                                // The log shows the float that was sent, not the double passed in,
                                // so any rounding from the narrowing is visible here.
                                Log.Add(new LogInfo(axisName, "SetSoftLimit", string.Format("netID = {0}. info.physAddr = {1}. indexOnSlave : {2}. softLimitN = {3}, softLimitP = {4}", motInfo.ID, info.physAddr, indexOnSlave, softLimit_N_float, softLimit_P), result, LogLevel.ERROR));
                            }
                            break;

                        case DevType.ML2_Slave:
                            result = MLink2.SafeNativeMethods.PmCfgSetSoftLimit(motInfo.ID, info.nodeID, ID, softLimit_Enable, value, softLimit_P);
                            Log.Add(new LogInfo(axisName, "PmCfgSetSoftLimit", string.Format("deviceID = {0}. nodeID = {1}. softLimitEnable = {2}. softLimitN = {3}, softLimitP = {4}", motInfo.ID, info.nodeID, softLimit_Enable, value, softLimit_P), result, LogLevel.ERROR));
                            break;

                        case DevType.ML3_Slave:
                            result = MLink3.SafeNativeMethods.PmCfgSetSoftLimit(motInfo.ID, info.nodeID, ID, softLimit_Enable, value, softLimit_P);
                            Log.Add(new LogInfo(axisName, "PmCfgSetSoftLimit", string.Format("deviceID = {0}. nodeID = {1}. softLimitEnable = {2}. softLimitN = {3}, softLimitP = {4}", motInfo.ID, info.nodeID, softLimit_Enable, value, softLimit_P), result, LogLevel.ERROR));
                            break;

                        case DevType.RT_Slave:
                            result = RTEX.SafeNativeMethods.PmCfgSetSoftLimit(motInfo.ID, info.nodeID, ID, softLimit_Enable, value, softLimit_P);
                            Log.Add(new LogInfo(axisName, "PmCfgSetSoftLimit", string.Format("deviceID = {0}. nodeID = {1}. softLimitEnable = {2}. softLimitN = {3}, softLimitP = {4}", motInfo.ID, info.nodeID, softLimit_Enable, value, softLimit_P), result, LogLevel.ERROR));
                            break;
                    }

                    // Committing only on success keeps the cache from recording a bound the device
                    // rejected. Paths that leave result at 0 without a call still commit.
                    if (result == 0)
                    {
                        softLimit_N = value;
                    }
                }
                catch (Exception e)
                {
                    // A failed set is logged under its own tag. The cached bound keeps its earlier
                    // value because the assignment above is never reached.
                    Log.Add(new LogInfo(axisName, "SoftLimitN_Set", e));
                }
            }
        }

        /// <summary>
        /// Positive software limit of this axis. It mirrors SoftLimit_N, shares the same native
        /// calls and cached fields, and differs only in which bound is logged, passed as value, and
        /// written.
        /// </summary>
        public double SoftLimit_P
        {
            get
            {
                try
                {
                    int result = 0;
                    // Snapshot taken before the read so that only a real change in the positive
                    // bound produces a SETUPCHANGE entry.
                    softLimit_P_prv = softLimit_P;

                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            // Like the negative getter, this refreshes softLimit_N and
                            // softLimit_Enable too. A change to N seen here is stored silently and
                            // a later SoftLimit_N read will not log it.
                            result = CMM.SafeNativeMethods.cmmCfgGetSoftLimit(ID, ref softLimit_Enable, ref softLimit_N, ref softLimit_P);
                            if (softLimit_P_prv != softLimit_P)
                                Log.Add(new LogInfo(axisName, "cmmCfgGetSoftLimit", string.Format("softLimitEnable = {0}. softLimitN = {1}, softLimitP = {2} → {3}"
                                                                                               , softLimit_Enable, softLimit_N, softLimit_P_prv, softLimit_P), result, LogLevel.SETUPCHANGE));
                            break;

                        case DevType.cEIP:
                            result = cEIP.SafeNativeMethods.cemCfgSoftLimit_Get(ID, ref softLimit_Enable, ref softLimit_N, ref softLimit_P);
                            if (softLimit_P_prv != softLimit_P)
                                Log.Add(new LogInfo(axisName, "cemCfgSoftLimit_Get", string.Format("softLimitEnable = {0}. softLimitN = {1}, softLimitP = {2} → {3}"
                                                                                               , softLimit_Enable, softLimit_N, softLimit_P_prv, softLimit_P), result, LogLevel.SETUPCHANGE));
                            break;

                        case DevType.RTEX:
                            result = RTEX.SafeNativeMethods.CfgGetSoftLimit(motInfo.ID, ID, ref softLimit_Enable, ref softLimit_N, ref softLimit_P);
                            if (softLimit_P_prv != softLimit_P)
                                Log.Add(new LogInfo(axisName, "CfgGetSoftLimit", string.Format("deviceID = {0}. softLimitEnable = {1}. softLimitN = {2}, softLimitP = {3} → {4}"
                                                                                             , motInfo.ID, softLimit_Enable, softLimit_N, softLimit_P_prv, softLimit_P), result, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.MLink3:
                            result = MLink3.SafeNativeMethods.CfgGetSoftLimit(motInfo.ID, ID, ref softLimit_Enable, ref softLimit_N, ref softLimit_P);
                            if (softLimit_P_prv != softLimit_P)
                                Log.Add(new LogInfo(axisName, "CfgGetSoftLimit", string.Format("deviceID = {0}. softLimitEnable = {1}. softLimitN = {2}, softLimitP = {3} → {4}"
                                                                                             , motInfo.ID, softLimit_Enable, softLimit_N, softLimit_P_prv, softLimit_P), result, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.SSCNET3:
                            result = SSCNET3.SafeNativeMethods.CfgGetSoftLimit(motInfo.ID, ID, ref softLimit_Enable, ref softLimit_N, ref softLimit_P);
                            if (softLimit_P_prv != softLimit_P)
                                Log.Add(new LogInfo(axisName, "CfgGetSoftLimit", string.Format("deviceID = {0}. softLimitEnable = {1}. softLimitN = {2}, softLimitP = {3} → {4}"
                                                                                             , motInfo.ID, softLimit_Enable, softLimit_N, softLimit_P_prv, softLimit_P), result, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.MLink2:
                            result = MLink2.SafeNativeMethods.CfgGetSoftLimit(motInfo.ID, ID, ref softLimit_Enable, ref softLimit_N, ref softLimit_P);
                            if (softLimit_P_prv != softLimit_P)
                                Log.Add(new LogInfo(axisName, "CfgGetSoftLimit", string.Format("deviceID = {0}. softLimitEnable = {1}. softLimitN = {2}, softLimitP = {3} → {4}"
                                                                                             , motInfo.ID, softLimit_Enable, softLimit_N, softLimit_P_prv, softLimit_P), result, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.EtherCAT:
                            // A slave EtherCAT axis is not read here and keeps its cached positive
                            // bound.
                            if (!info.isSlave)
                            {
                                // Status comes back through the final ref argument.
                                // softLimit_StopMode is refreshed along with the limits.
                                EtherCAT.SafeNativeMethods.ecmSxCfg_GetSoftLimit(motInfo.ID, ID, ref softLimit_Enable, ref softLimit_N, ref softLimit_P, ref softLimit_StopMode, ref result);
                                if (softLimit_P_prv != softLimit_P)
                                    Log.Add(new LogInfo(axisName, "ecmSxCfg_GetSoftLimit", string.Format("netID = {0}. isEnable = {1}. softLimitN = {2}, softLimitP = {3} → {4}. isDecelStop = {5}"
                                                                                                       , motInfo.ID, softLimit_Enable, softLimit_N, softLimit_P_prv, softLimit_P, softLimit_StopMode), result, LogLevel.SETUPCHANGE));
                            }
                            break;

                        case DevType.ML2_Slave:
                            result = MLink2.SafeNativeMethods.PmCfgGetSoftLimit(motInfo.ID, info.nodeID, ID, ref softLimit_Enable, ref softLimit_N, ref softLimit_P);
                            if (softLimit_P_prv != softLimit_P)
                                Log.Add(new LogInfo(axisName, "PmCfgGetSoftLimit", string.Format("deviceID = {0}. nodeID = {1}. softLimitEnable = {2}. softLimitN = {3}. softLimitP = {4} → {5}"
                                                                                               , motInfo.ID, info.nodeID, softLimit_Enable, softLimit_N, softLimit_P_prv, softLimit_P), result, LogLevel.SETUPCHANGE));
                            break;

                        case DevType.ML3_Slave:
                            result = MLink3.SafeNativeMethods.PmCfgGetSoftLimit(motInfo.ID, info.nodeID, ID, ref softLimit_Enable, ref softLimit_N, ref softLimit_P);
                            if (softLimit_P_prv != softLimit_P)
                                Log.Add(new LogInfo(axisName, "PmCfgGetSoftLimit", string.Format("deviceID = {0}. nodeID = {1}. softLimitEnable = {2}. softLimitN = {3}. softLimitP = {4} → {5}"
                                                                                               , motInfo.ID, info.nodeID, softLimit_Enable, softLimit_N, softLimit_P_prv, softLimit_P), result, LogLevel.SETUPCHANGE));
                            break;

                        case DevType.RT_Slave:
                            result = RTEX.SafeNativeMethods.PmCfgGetSoftLimit(motInfo.ID, info.nodeID, ID, ref softLimit_Enable, ref softLimit_N, ref softLimit_P);
                            if (softLimit_P_prv != softLimit_P)
                                Log.Add(new LogInfo(axisName, "PmCfgGetSoftLimit", string.Format("deviceID = {0}. nodeID = {1}. softLimitEnable = {2}. softLimitN = {3}. softLimitP = {4} → {5}"
                                                                                               , motInfo.ID, info.nodeID, softLimit_Enable, softLimit_N, softLimit_P_prv, softLimit_P), result, LogLevel.SETUPCHANGE));
                            break;
                    }
                }
                catch (Exception e)
                {
                    // On an exception the getter still returns softLimit_P as it stands after the
                    // catch.
                    Log.Add(new LogInfo(axisName, "SoftLimitP_Get", e));
                }

                // Returned without checking result, so a failed read yields the field's current
                // content.
                return softLimit_P;
            }
            // Writes a new positive bound. The cached enable flag and negative bound are resent
            // with it, and the cache changes only on a zero result.
            set
            {
                try
                {
                    int result = 0;

                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            // The cached negative bound is passed unchanged, so reading
                            // SoftLimit_N beforehand is what keeps it in step with the device.
                            result = CMM.SafeNativeMethods.cmmCfgSetSoftLimit(this.ID, softLimit_Enable, softLimit_N, value);
                            Log.Add(new LogInfo(axisName, "cmmCfgSetSoftLimit", string.Format("softLimitEnable = {0}. softLimitN = {1}, softLimitP = {2}", softLimit_Enable, softLimit_N, value), result, LogLevel.ERROR));
                            break;

                        case DevType.cEIP:
                            result = cEIP.SafeNativeMethods.cemCfgSoftLimit_Set(this.ID, softLimit_Enable, softLimit_N, value);
                            Log.Add(new LogInfo(axisName, "cemCfgSoftLimit_Set", string.Format("softLimitEnable = {0}. softLimitN = {1}, softLimitP = {2}", softLimit_Enable, softLimit_N, value), result, LogLevel.ERROR));
                            break;

                        case DevType.RTEX:
                            result = RTEX.SafeNativeMethods.CfgSetSoftLimit(motInfo.ID, ID, softLimit_Enable, softLimit_N, value);
                            Log.Add(new LogInfo(axisName, "CfgSetSoftLimit", string.Format("deviceID = {0}. softLimitEnable = {1}. softLimitN = {2}, softLimitP = {3}", motInfo.ID, softLimit_Enable, softLimit_N, value), result, LogLevel.ERROR));
                            break;
                        case DevType.MLink3:
                            result = MLink3.SafeNativeMethods.CfgSetSoftLimit(motInfo.ID, ID, softLimit_Enable, softLimit_N, value);
                            Log.Add(new LogInfo(axisName, "CfgSetSoftLimit", string.Format("deviceID = {0}. softLimitEnable = {1}. softLimitN = {2}, softLimitP = {3}", motInfo.ID, softLimit_Enable, softLimit_N, value), result, LogLevel.ERROR));
                            break;
                        case DevType.SSCNET3:
                            result = SSCNET3.SafeNativeMethods.CfgSetSoftLimit(motInfo.ID, ID, softLimit_Enable, softLimit_N, value);
                            Log.Add(new LogInfo(axisName, "CfgSetSoftLimit", string.Format("deviceID = {0}. softLimitEnable = {1}. softLimitN = {2}, softLimitP = {3}", motInfo.ID, softLimit_Enable, softLimit_N, value), result, LogLevel.ERROR));
                            break;
                        case DevType.MLink2:
                            result = MLink2.SafeNativeMethods.CfgSetSoftLimit(motInfo.ID, ID, softLimit_Enable, softLimit_N, value);
                            Log.Add(new LogInfo(axisName, "CfgSetSoftLimit", string.Format("deviceID = {0}. softLimitEnable = {1}. softLimitN = {2}, softLimitP = {3}", motInfo.ID, softLimit_Enable, softLimit_N, value), result, LogLevel.ERROR));
                            break;
                        case DevType.EtherCAT:
                            if (!info.isSlave)
                            {
                                // Status is returned through the final ref argument, and the
                                // cached stop mode is rewritten along with both bounds.
                                EtherCAT.SafeNativeMethods.ecmSxCfg_SetSoftLimit(motInfo.ID, ID, softLimit_Enable, softLimit_N, value, softLimit_StopMode, ref result);
                                Log.Add(new LogInfo(axisName, "ecmSxCfg_SetSoftLimit", string.Format("netID = {0}. isEnable = {1}. softLimitN = {2}, softLimitP = {3}. isDecelStop = {4}", motInfo.ID, softLimit_Enable, softLimit_N, value, softLimit_StopMode), result, LogLevel.ERROR));
                            }
                            else
                            {
                                // As in the negative setter, a cleared connectState skips the
                                // write but leaves result 0, so the new bound is still cached.
                                if (connectState == 0) break;
                                float softLimit_P_float = (float)value;
                                // Same base index and offset as the negative bound but subindex
                                // 0x02, so each bound is written to its own subindex of one
                                // object.
                                if (info.servoType == Item.ServoType.ETS_MC02P)
                                    EtherCAT.EtherCAT_ref.ecSlv_WriteCoeSdo_Float(motInfo.ID, info.physAddr, 0x607D + indexOnSlave * pdoEntryOffset, 0x02, AppState.isComptAccess, 4, ref softLimit_P_float, ref result, LogLevel.CMD);
                                // This result code clears connectState, disabling further slave
                                // writes from these setters until it is set again elsewhere.
                                if (result == -5020) connectState = 0;
                                Log.Add(new LogInfo(axisName, "SetSoftLimit", string.Format("netID = {0}. info.physAddr = {1}. indexOnSlave : {2}. softLimitN = {3}, softLimitP = {4}", motInfo.ID, info.physAddr, indexOnSlave, softLimit_N, softLimit_P_float), result, LogLevel.ERROR));
                            }
                            break;

                        case DevType.ML2_Slave:
                            result = MLink2.SafeNativeMethods.PmCfgSetSoftLimit(motInfo.ID, info.nodeID, ID, softLimit_Enable, softLimit_N, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetSoftLimit", string.Format("deviceID = {0}. nodeID = {1}. softLimitEnable = {2}. softLimitN = {3}, softLimitP = {4}", motInfo.ID, info.nodeID, softLimit_Enable, softLimit_N, value), result, LogLevel.ERROR));
                            break;

                        case DevType.ML3_Slave:
                            result = MLink3.SafeNativeMethods.PmCfgSetSoftLimit(motInfo.ID, info.nodeID, ID, softLimit_Enable, softLimit_N, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetSoftLimit", string.Format("deviceID = {0}. nodeID = {1}. softLimitEnable = {2}. softLimitN = {3}, softLimitP = {4}", motInfo.ID, info.nodeID, softLimit_Enable, softLimit_N, value), result, LogLevel.ERROR));
                            break;

                        case DevType.RT_Slave:
                            result = RTEX.SafeNativeMethods.PmCfgSetSoftLimit(motInfo.ID, info.nodeID, ID, softLimit_Enable, softLimit_N, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetSoftLimit", string.Format("deviceID = {0}. nodeID = {1}. softLimitEnable = {2}. softLimitN = {3}, softLimitP = {4}", motInfo.ID, info.nodeID, softLimit_Enable, softLimit_N, value), result, LogLevel.ERROR));
                            break;
                    }

                    // Commit on success. Device types with no case, and skipped slave writes, also
                    // reach here with result 0.
                    if (result == 0)
                    {
                        softLimit_P = value;
                    }
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "SoftLimitP_Set", e));
                }
            }
        }

        /// <summary>
        /// Soft-limit stop mode, handled only for EtherCAT. On other device types the getter
        /// returns the cache untouched and the setter stores the value without any device call.
        /// </summary>
        public int SoftLimit_StopMode
        {
            get
            {
                try
                {
                    int result = 0;
                    // Previous value kept so that a log line is written only when the property
                    // read from the device differs from it.
                    softLimit_StopMode_prv = softLimit_StopMode;

                    switch (deviceType)
                    {
                        case DevType.EtherCAT:
                            // The return value is assigned directly to the cache before result is
                            // looked at. A failed read therefore still replaces the cached stop
                            // mode with whatever the call returned.
                            softLimit_StopMode = EtherCAT.SafeNativeMethods.ecmSxCfg_GetMioProp(motInfo.ID, ID, EtherCAT.SafeNativeMethods.EEcmMioPropId.ecmMPID_SWL_STOP_MODE, out result);
                            if (softLimit_StopMode_prv != softLimit_StopMode)
                                Log.Add(new LogInfo(axisName, "ecmSxCfg_GetMioProp", string.Format("netID = {0}. propID = ecmMPID_SWL_STOP_MODE. propVal = {1} → {2}", motInfo.ID, softLimit_StopMode_prv, softLimit_StopMode), result, LogLevel.SETUPCHANGE));
                            break;
                    }
                }
                catch (Exception e)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(ecmMPID_SWL_STOP_MODE)", e));
                }

                // Returns the cache, which the N and P getters on a non-slave EtherCAT axis may
                // also have refreshed.
                return softLimit_StopMode;
            }
            // Writes the stop mode as a motion-I/O property through a call separate from the limit
            // setters. Those setters also resend the cached stop mode, so this cache should match
            // the device.
            set
            {
                try
                {
                    int result = 0;

                    switch (deviceType)
                    {
                        case DevType.EtherCAT:
                            // The status is delivered through the out argument, and the call's own
                            // return value is discarded.
                            EtherCAT.SafeNativeMethods.ecmSxCfg_SetMioProp(motInfo.ID, ID, EtherCAT.SafeNativeMethods.EEcmMioPropId.ecmMPID_SWL_STOP_MODE, value, out result);
                            Log.Add(new LogInfo(axisName, "ecmSxCfg_SetMioProp", string.Format("netID = {0}. propID = ecmMPID_SWL_STOP_MODE. propVal = {1}", motInfo.ID, value), result, LogLevel.ERROR));
                            break;
                    }

                    // For device types other than EtherCAT result remains 0, so the value is
                    // cached even though nothing was sent.
                    if (result == 0)
                    {
                        softLimit_StopMode = value;
                    }
                }
                catch (Exception e)
                {
                    // A failed set is logged under its own tag, and the cached stop mode stays as
                    // it was.
                    Log.Add(new LogInfo(axisName, "MioState_Set(ecmMPID_SWL_STOP_MODE)", e));
                }
            }
        }
    }
}
