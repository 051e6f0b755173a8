/*
 * Reads and writes an axis's limit and servo-on settings: the servo-on logic, the software limit
 * enable, and the negative and positive end-limit ignore and input-select settings. Each property
 * is backed by a cached field and is routed by deviceType to a different native library. Each
 * getter copies its cached field into a _prv twin, lets the native read replace the cache, and
 * logs a SETUPCHANGE entry only when the value moved, so routine polling stays quiet. Each setter
 * starts errCode at 0, writes through the matching API, logs the attempt with the returned code,
 * and stores the new value only when errCode is still 0. Exceptions are logged and swallowed, so
 * the getters fall back to the cached value instead of throwing.
 */
using System;
using System.Drawing.Design;
using System.Runtime.ExceptionServices;
using System.Security;

namespace ElvaVia
{
    public partial class Info_Axis : IDisposable
    {
        #region 1.SVON Logic
        /// <summary>
        /// SVONのON/OFF論理設定
        /// </summary>
        public int SVON_Logic
        {
            // Reads the servo-on logic from the device and returns it. Device types with no case
            // here, such as DevType.RTEX, DevType.MLink3 or DevType.EtherCAT, skip the read and
            // return whatever logic_SVON already holds.
            get
            {
                try
                {
                    int errCode = 0;
                    // The snapshot is taken before the read so the comparison below can tell a
                    // real change from a repeat poll. For example, a cached 0 and a read-back of 1
                    // logs "0 → 1", while a cached 1 and a read-back of 1 logs nothing.
                    logic_SVON_prv = logic_SVON;
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            // logic_SVON is passed straight as the out argument, so the cache
                            // takes whatever the call leaves there. No errCode test guards it,
                            // unlike the setter.
                            errCode = CMM.SafeNativeMethods.cmmCfgGetMioProperty(ID, CMM.SafeNativeMethods.cmMioPropertyId.cmmMPID_SVON_LOGIC, out logic_SVON);
                            if (logic_SVON_prv != logic_SVON) Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = cmSVON_LOGIC. propVal = {0} → {1}", logic_SVON_prv, logic_SVON), errCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.cEIP:
                            // cEIP addresses the axis by ID alone, as PCI_Pulse does. The slave
                            // cases below also need the master's motInfo.ID and the node's
                            // info.nodeID.
                            errCode = cEIP.SafeNativeMethods.cemCfgMioProperty_Get(ID, cEIP.SafeNativeMethods.cemMioPropertyId.cemMPID_SVON_LOGIC, out logic_SVON);
                            if (logic_SVON_prv != logic_SVON) Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = cemSVON_LOGIC. propVal = {0} → {1}", logic_SVON_prv, logic_SVON), errCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML2_Slave:
                            // The MLink2, MLink3 and RTEX slave calls share one argument order
                            // (device ID, node ID, axis ID, property ID, out value) and differ
                            // only in library and enum. Another slave type would slot in the same
                            // way.
                            errCode = MLink2.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, MLink2.SafeNativeMethods.pmMioPropertyId.PM_SVON_LOGIC, out logic_SVON);
                            if (logic_SVON_prv != logic_SVON) Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_SVON_LOGIC. propVal = {2} → {3}", motInfo.ID, info.nodeID, logic_SVON_prv, logic_SVON), errCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML3_Slave:
                            errCode = MLink3.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, MLink3.SafeNativeMethods.pmMioPropertyId.PM_SVON_LOGIC, out logic_SVON);
                            if (logic_SVON_prv != logic_SVON) Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_SVON_LOGIC. propVal = {2} → {3}", motInfo.ID, info.nodeID, logic_SVON_prv, logic_SVON), errCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.RT_Slave:
                            errCode = RTEX.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, RTEX.SafeNativeMethods.pmMioPropertyId.PM_SVON_LOGIC, out logic_SVON);
                            if (logic_SVON_prv != logic_SVON) Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_SVON_LOGIC. propVal = {2} → {3}", motInfo.ID, info.nodeID, logic_SVON_prv, logic_SVON), errCode, LogLevel.SETUPCHANGE));
                            break;
                        // Any other device type leaves logic_SVON untouched, and the getter
                        // returns the previous value.
                        default:
                            break;
                    }
                }
                catch (Exception ex) //レジスタエラー
                {
                    // The label names the property operation rather than the native function, so
                    // an exception from any device branch is filed under one tag.
                    Log.Add(new LogInfo(axisName, "MioState_Get(SVON_LOGIC)", ex));
                }
                // This line is reached on every path, including after an exception. The caller
                // therefore gets the value from the last read that ran, or the previously cached
                // value.
                return logic_SVON;
            }
            // Writes the servo-on logic to the device and caches it when the write reports
            // success.
            set
            {
                try
                {
                    // errCode stays 0 when no case matches. The cache update below then stores
                    // value even though nothing reached the hardware.
                    int errCode = 0;
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            errCode = CMM.SafeNativeMethods.cmmCfgSetMioProperty(ID, CMM.SafeNativeMethods.cmMioPropertyId.cmmMPID_SVON_LOGIC, value);
                            // Each write is logged whether it worked or not, with the returned
                            // errCode handed to LogInfo at LogLevel.ERROR.
                            Log.Add(new LogInfo(axisName, "cmmCfgSetMioProperty", string.Format("propID = cmSVON_LOGIC. propVal = {0}", value), errCode, LogLevel.ERROR));
                            break;
                        case DevType.cEIP:
                            errCode = cEIP.SafeNativeMethods.cemCfgMioProperty_Set(ID, cEIP.SafeNativeMethods.cemMioPropertyId.cemMPID_SVON_LOGIC, value);
                            Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Set", string.Format("propID = SVON_LOGIC. propVal = {0}", value), errCode, LogLevel.ERROR));
                            break;
                        case DevType.ML2_Slave:
                            errCode = MLink2.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, MLink2.SafeNativeMethods.pmMioPropertyId.PM_SVON_LOGIC, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_SVON_LOGIC. propVal = {2}", motInfo.ID, info.nodeID, value), errCode, LogLevel.ERROR));
                            break;
                        case DevType.ML3_Slave:
                            errCode = MLink3.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, MLink3.SafeNativeMethods.pmMioPropertyId.PM_SVON_LOGIC, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_SVON_LOGIC. propVal = {2}", motInfo.ID, info.nodeID, value), errCode, LogLevel.ERROR));
                            break;
                        case DevType.RT_Slave:
                            errCode = RTEX.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, RTEX.SafeNativeMethods.pmMioPropertyId.PM_SVON_LOGIC, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_SVON_LOGIC. propVal = {2}", motInfo.ID, info.nodeID, value), errCode, LogLevel.ERROR));
                            break;
                        default:
                            break;
                    }
                    // Only a zero errCode commits value, so after a failed write the getter's
                    // fallback still holds the old setting.
                    if (errCode == 0)
                    { logic_SVON = value; }
                }
                catch (Exception ex) //レジスタエラー
                {
                    // Exceptions skip the commit, so logic_SVON keeps its prior value.
                    Log.Add(new LogInfo(axisName, "MioState_Set(SVON_LOGIC)", ex));
                }
            }
        }
        #endregion

        #region 2.ソフトウェアリミット
        //軟体リミット有効設定
        public int SoftLimit_Enable
        {
            // One native call refreshes the enable flag and both limit positions together.
            // softLimit_N and softLimit_P are therefore brought up to date as a side effect, even
            // though only the flag is returned.
            get
            {
                try
                {
                    int errCode = 0;
                    // Only the enable flag gets a _prv snapshot. A change in softLimit_N or
                    // softLimit_P alone updates the cache without a log entry.
                    softLimit_Enable_prv = softLimit_Enable;
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            // PCI_Pulse and cEIP take the axis ID alone, and the three fields go
                            // by ref so the call overwrites the cache directly.
                            errCode = CMM.SafeNativeMethods.cmmCfgGetSoftLimit(ID, ref softLimit_Enable, ref softLimit_N, ref softLimit_P);
                            if (softLimit_Enable_prv != softLimit_Enable) Log.Add(new LogInfo(axisName, "cmmCfgGetSoftLimit", string.Format("softLimitEnable = {0} → {1}. softLimitN = {2}, softLimitP = {3}", softLimit_Enable_prv, softLimit_Enable, softLimit_N, softLimit_P), errCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.cEIP:
                            errCode = cEIP.SafeNativeMethods.cemCfgSoftLimit_Get(ID, ref softLimit_Enable, ref softLimit_N, ref softLimit_P);
                            if (softLimit_Enable_prv != softLimit_Enable) Log.Add(new LogInfo(axisName, "cemCfgSoftLimit_Get", string.Format("softLimitEnable = {0} → {1}. softLimitN = {2}, softLimitP = {3}", softLimit_Enable_prv, softLimit_Enable, softLimit_N, softLimit_P), errCode, LogLevel.SETUPCHANGE));
                            break;
                        // The RTEX, MLink3, SSCNET3 and MLink2 cases pass the board's motInfo.ID
                        // ahead of the axis ID, and their log lines add it as deviceID.
                        case DevType.RTEX:
                            errCode = RTEX.SafeNativeMethods.CfgGetSoftLimit(motInfo.ID, ID, ref softLimit_Enable, ref softLimit_N, ref softLimit_P);
                            if (softLimit_Enable_prv != softLimit_Enable) Log.Add(new LogInfo(axisName, "CfgGetSoftLimit", string.Format("deviceID = {0}. softLimitEnable = {1} → {2}. softLimitN = {3}, softLimitP = {4}", motInfo.ID, softLimit_Enable_prv, softLimit_Enable, softLimit_N, softLimit_P), errCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.MLink3:
                            errCode = MLink3.SafeNativeMethods.CfgGetSoftLimit(motInfo.ID, ID, ref softLimit_Enable, ref softLimit_N, ref softLimit_P);
                            if (softLimit_Enable_prv != softLimit_Enable) Log.Add(new LogInfo(axisName, "CfgGetSoftLimit", string.Format("deviceID = {0}. softLimitEnable = {1} → {2}. softLimitN = {3}, softLimitP = {4}", motInfo.ID, softLimit_Enable_prv, softLimit_Enable, softLimit_N, softLimit_P), errCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.SSCNET3:
                            errCode = SSCNET3.SafeNativeMethods.CfgGetSoftLimit(motInfo.ID, ID, ref softLimit_Enable, ref softLimit_N, ref softLimit_P);
                            if (softLimit_Enable_prv != softLimit_Enable) Log.Add(new LogInfo(axisName, "CfgGetSoftLimit", string.Format("deviceID = {0}. softLimitEnable = {1} → {2}. softLimitN = {3}, softLimitP = {4}", motInfo.ID, softLimit_Enable_prv, softLimit_Enable, softLimit_N, softLimit_P), errCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.MLink2:
                            errCode = MLink2.SafeNativeMethods.CfgGetSoftLimit(motInfo.ID, ID, ref softLimit_Enable, ref softLimit_N, ref softLimit_P);
                            if (softLimit_Enable_prv != softLimit_Enable) Log.Add(new LogInfo(axisName, "CfgGetSoftLimit", string.Format("deviceID = {0}. softLimitEnable = {1} → {2}. softLimitN = {3}, softLimitP = {4}", motInfo.ID, softLimit_Enable_prv, softLimit_Enable, softLimit_N, softLimit_P), errCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.EtherCAT:
                            // Only a non-slave EtherCAT axis is read. For a slave axis all four
                            // cached values stay as they were, and the old flag is returned.
                            if (!info.isSlave)
                            {
                                // This API reports errCode through a ref parameter instead of a
                                // return value. It also fills softLimit_StopMode, which the
                                // EtherCAT setter later sends back unchanged.
                                EtherCAT.SafeNativeMethods.ecmSxCfg_GetSoftLimit(motInfo.ID, ID, ref softLimit_Enable, ref softLimit_N, ref softLimit_P, ref softLimit_StopMode, ref errCode);
                                if (softLimit_Enable_prv != softLimit_Enable) Log.Add(new LogInfo(axisName, "ecmSxCfg_GetSoftLimit", string.Format("netID = {0}. isEnable = {1} → {2}. softLimitN = {3}, softLimitP = {4}. isDecelStop = {5}", motInfo.ID, softLimit_Enable_prv, softLimit_Enable, softLimit_N, softLimit_P, softLimit_StopMode), errCode, LogLevel.SETUPCHANGE));
                            }
                            break;
                        case DevType.ML2_Slave:
                            // The slave variants add info.nodeID between the device and axis IDs,
                            // matching the SVON slave calls.
                            errCode = MLink2.SafeNativeMethods.PmCfgGetSoftLimit(motInfo.ID, info.nodeID, ID, ref softLimit_Enable, ref softLimit_N, ref softLimit_P);
                            if (softLimit_Enable_prv != softLimit_Enable) Log.Add(new LogInfo(axisName, "PmCfgGetSoftLimit", string.Format("deviceID = {0}. nodeID = {1}. softLimitEnable = {2} → {3}. softLimitN = {4}, softLimitP = {5}", motInfo.ID, info.nodeID, softLimit_Enable_prv, softLimit_Enable, softLimit_N, softLimit_P), errCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML3_Slave:
                            errCode = MLink3.SafeNativeMethods.PmCfgGetSoftLimit(motInfo.ID, info.nodeID, ID, ref softLimit_Enable, ref softLimit_N, ref softLimit_P);
                            if (softLimit_Enable_prv != softLimit_Enable) Log.Add(new LogInfo(axisName, "PmCfgGetSoftLimit", string.Format("deviceID = {0}. nodeID = {1}. softLimitEnable = {2} → {3}. softLimitN = {4}, softLimitP = {5}", motInfo.ID, info.nodeID, softLimit_Enable_prv, softLimit_Enable, softLimit_N, softLimit_P), errCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.RT_Slave:
                            errCode = RTEX.SafeNativeMethods.PmCfgGetSoftLimit(motInfo.ID, info.nodeID, ID, ref softLimit_Enable, ref softLimit_N, ref softLimit_P);
                            if (softLimit_Enable_prv != softLimit_Enable) Log.Add(new LogInfo(axisName, "PmCfgGetSoftLimit", string.Format("deviceID = {0}. nodeID = {1}. softLimitEnable = {2} → {3}. softLimitN = {4}, softLimitP = {5}", motInfo.ID, info.nodeID, softLimit_Enable_prv, softLimit_Enable, softLimit_N, softLimit_P), errCode, LogLevel.SETUPCHANGE));
                            break;
                        default:
                            break;
                    }
                }
                catch (Exception ex) //レジスタエラー
                {
                    Log.Add(new LogInfo(axisName, "SoftLimitEnable_Get", ex));
                }
                // Callers that need the positions can read softLimit_N and softLimit_P, which this
                // getter refreshed when its read ran.
                return softLimit_Enable;
            }

            // Sends the new enable flag together with the cached softLimit_N and softLimit_P.
            // Those fields must already hold the intended positions, for example from a prior read
            // of this property, or the device limits are rewritten with whatever the cache
            // contains.
            set
            {
                try
                {
                    // With no matching case errCode remains 0. The commit at the end then stores
                    // value without any device write.
                    int errCode = 0;
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            errCode = CMM.SafeNativeMethods.cmmCfgSetSoftLimit(ID, value, softLimit_N, softLimit_P);
                            Log.Add(new LogInfo(axisName, "cmmCfgSetSoftLimit", string.Format("deviceID = {0}. softLimitEnable = {1}. softLimitN = {2}, softLimitP = {3}", motInfo.ID, value, softLimit_N, softLimit_P), errCode, LogLevel.ERROR));
                            break;
                        case DevType.cEIP:
                            errCode = cEIP.SafeNativeMethods.cemCfgSoftLimit_Set(ID, value, softLimit_N, softLimit_P);
                            Log.Add(new LogInfo(axisName, "cemCfgSoftLimit_Set", string.Format("deviceID = {0}. softLimitEnable = {1}. softLimitN = {2}, softLimitP = {3}", motInfo.ID, value, softLimit_N, softLimit_P), errCode, LogLevel.ERROR));
                            break;
                        case DevType.RTEX:
                            errCode = RTEX.SafeNativeMethods.CfgSetSoftLimit(motInfo.ID, ID, value, softLimit_N, softLimit_P);
                            Log.Add(new LogInfo(axisName, "CfgSetSoftLimit", string.Format("deviceID = {0}. softLimitEnable = {1}. softLimitN = {2}, softLimitP = {3}", motInfo.ID, value, softLimit_N, softLimit_P), errCode, LogLevel.ERROR));
                            break;
                        case DevType.MLink3:
                            errCode = MLink3.SafeNativeMethods.CfgSetSoftLimit(motInfo.ID, ID, value, softLimit_N, softLimit_P);
                            Log.Add(new LogInfo(axisName, "CfgSetSoftLimit", string.Format("deviceID = {0}. softLimitEnable = {1}. softLimitN = {2}, softLimitP = {3}", motInfo.ID, value, softLimit_N, softLimit_P), errCode, LogLevel.ERROR));
                            break;
                        case DevType.SSCNET3:
                            errCode = SSCNET3.SafeNativeMethods.CfgSetSoftLimit(motInfo.ID, ID, value, softLimit_N, softLimit_P);
                            Log.Add(new LogInfo(axisName, "CfgSetSoftLimit", string.Format("deviceID = {0}. softLimitEnable = {1}. softLimitN = {2}, softLimitP = {3}", motInfo.ID, value, softLimit_N, softLimit_P), errCode, LogLevel.ERROR));
                            break;
                        case DevType.MLink2:
                            errCode = MLink2.SafeNativeMethods.CfgSetSoftLimit(motInfo.ID, ID, value, softLimit_N, softLimit_P);
                            Log.Add(new LogInfo(axisName, "CfgSetSoftLimit", string.Format("deviceID = {0}. softLimitEnable = {1}. softLimitN = {2}, softLimitP = {3}", motInfo.ID, value, softLimit_N, softLimit_P), errCode, LogLevel.ERROR));
                            break;
                        case DevType.EtherCAT:
                            if (!info.isSlave)
                            {
                                // softLimit_StopMode goes back exactly as the getter last read it,
                                // so enabling or disabling the limit keeps the stop behaviour.
                                EtherCAT.SafeNativeMethods.ecmSxCfg_SetSoftLimit(motInfo.ID, ID, value, softLimit_N, softLimit_P, softLimit_StopMode, ref errCode);
                                Log.Add(new LogInfo(axisName, "ecmSxCfg_SetSoftLimit", string.Format("netID = {0}. softLimitEnable = {1}. softLimitN = {2}, softLimitP = {3}, isDecelStop = {4}", motInfo.ID, value, softLimit_N, softLimit_P, softLimit_StopMode), errCode, LogLevel.ERROR));
                            }
                            else
                            {
                                // On the slave side only the ETS_MC02P servo type is written.
                                // Other servo types reach the final break with errCode 0, so the
                                // cache takes value without a write.
                                if (info.servoType == Item.ServoType.ETS_MC02P)
                                {
                                    // When connectState is 0, this break leaves the switch before
                                    // the SDO write while errCode is still 0. The cached flag then
                                    // changes anyway.
                                    if (connectState == 0)
                                        break;

                                    // The object index is derived from the axis position on the
                                    // slave. For instance, with indexOnSlave 2 and a
                                    // pdoIndexOffset of 0x10, 0x2000 + 2 * 0x10 gives 0x2020, and
                                    // the subindex is fixed at 0x0a. value goes by ref, so the
                                    // commit below stores whatever the call leaves in it.
                                    EtherCAT.EtherCAT_ref.ecSlv_WriteCoeSdo(motInfo.ID, info.physAddr, 0x2000 + indexOnSlave * pdoIndexOffset, 0x0a, AppState.isComptAccess, 0x0001, ref value, ref errCode, LogLevel.SETUPCHANGE);
                                    // This return clears connectState, so later calls on this path
                                    // skip the SDO until connectState is nonzero again. The break
                                    // also skips the log line, and because errCode is nonzero the
                                    // cache keeps its old flag.
                                    if (errCode == -5020)
                                    {
                                        connectState = 0;
                                        break;
                                    }
                                    else
                                    {
                                        // Logged at LogLevel.CMD with the computed index and
                                        // subindex, not at the ERROR level the other writes use.
                                        Log.Add(new LogInfo(axisName, "SetSoftLimitEnable", string.Format("netID : {0}. info.physAddr : {1}. index : {2}. subIndex : {3} enable : {4}", motInfo.ID, info.physAddr, 0x2000 + indexOnSlave * pdoIndexOffset, 0x0a, value), errCode, LogLevel.CMD));
                                    }
                                }
                            }
                            break;

                        case DevType.ML2_Slave:
                            // The slave-node writes follow the getter's argument order, with
                            // info.nodeID inserted after the device ID.
                            errCode = MLink2.SafeNativeMethods.PmCfgSetSoftLimit(motInfo.ID, info.nodeID, ID, value, softLimit_N, softLimit_P);
                            Log.Add(new LogInfo(axisName, "PmCfgSetSoftLimit", string.Format("deviceID = {0}. nodeID = {1}. softLimitEnable = {2}. softLimitN = {3}, softLimitP = {4}", motInfo.ID, info.nodeID, value, softLimit_N, softLimit_P), errCode, LogLevel.ERROR));
                            break;
                        case DevType.ML3_Slave:
                            errCode = MLink3.SafeNativeMethods.PmCfgSetSoftLimit(motInfo.ID, info.nodeID, ID, value, softLimit_N, softLimit_P);
                            Log.Add(new LogInfo(axisName, "PmCfgSetSoftLimit", string.Format("deviceID = {0}. nodeID = {1}. softLimitEnable = {2}. softLimitN = {3}, softLimitP = {4}", motInfo.ID, info.nodeID, value, softLimit_N, softLimit_P), errCode, LogLevel.ERROR));
                            break;
                        case DevType.RT_Slave:
                            errCode = RTEX.SafeNativeMethods.PmCfgSetSoftLimit(motInfo.ID, info.nodeID, ID, value, softLimit_N, softLimit_P);
                            Log.Add(new LogInfo(axisName, "PmCfgSetSoftLimit", string.Format("deviceID = {0}. nodeID = {1}. softLimitEnable = {2}. softLimitN = {3}, softLimitP = {4}", motInfo.ID, info.nodeID, value, softLimit_N, softLimit_P), errCode, LogLevel.ERROR));
                            break;
                        default:
                            break;
                    }
                    // This is the same commit rule as the SVON setter. Early breaks that leave
                    // errCode at 0 still commit value here.
                    if (errCode == 0)
                    {
                        softLimit_Enable = value;
                    }
                }
                catch (Exception ex) //レジスタエラー
                {
                    // An exception skips the commit, so softLimit_Enable stays at its earlier
                    // value.
                    Log.Add(new LogInfo(axisName, "SoftLimitEnable_Set", ex));
                }
            }
        }
        #endregion


        #region 3.モーションIO状態
        //ディスクリート入力
        public int EL_N_Ignore
        {
            // Reads whether the negative end-limit input is ignored. Only a non-slave EtherCAT
            // axis is queried, and every other axis returns ignore_NEL as cached.
            get
            {
                try
                {
                    int errCode = 0;
                    // This snapshot feeds the change check, so only an actual flip of the ignore
                    // flag produces a SETUPCHANGE entry.
                    ignore_NEL_prv = ignore_NEL;
                    switch (deviceType)
                    {
                        #region EtherCAT
                        case DevType.EtherCAT:
                            if (!info.isSlave)
                            {
                                // The property value comes back as the return value and errCode
                                // through out. ignore_NEL is therefore replaced even when errCode
                                // is nonzero.
                                ignore_NEL = EtherCAT.SafeNativeMethods.ecmSxCfg_GetMioProp(motInfo.ID, ID, EtherCAT.SafeNativeMethods.EEcmMioPropId.ecmMPID_IGNORE_ELN, out errCode);
                                if (ignore_NEL_prv != ignore_NEL) Log.Add(new LogInfo(axisName, "ecmSxCfg_GetMioProp", string.Format("netID = {0}. propID = ecmMPID_IGNORE_ELN. propVal = {1} → {2}", motInfo.ID, ignore_NEL_prv, ignore_NEL), errCode, LogLevel.SETUPCHANGE));
                            }
                            break;
                        #endregion
                    }
                }
                catch (Exception ex) //レジスタエラー
                {
                    Log.Add(new LogInfo(axisName, "EL_N_Ignore Get", ex));
                }
                // With no query, as on a slave axis, this returns the value last stored by a read
                // or a successful set.
                return ignore_NEL;
            }
            // Writes the flag only on a non-slave EtherCAT axis. On any other axis errCode stays
            // 0, and ignore_NEL takes value without a device write.
            set
            {
                try
                {
                    int errCode = 0;
                    switch (deviceType)
                    {
                        #region EtherCAT
                        case DevType.EtherCAT:
                            if (!info.isSlave)
                            {
                                EtherCAT.SafeNativeMethods.ecmSxCfg_SetMioProp(motInfo.ID, ID, EtherCAT.SafeNativeMethods.EEcmMioPropId.ecmMPID_IGNORE_ELN, value, out errCode);
                                Log.Add(new LogInfo(axisName, "ecmSxCfg_SetMioProp", string.Format("netID = {0}. propID = ecmMPID_IGNORE_ELN. propVal = {1}", motInfo.ID, value), errCode, LogLevel.ERROR));
                            }
                            break;
                        #endregion
                    }
                    // The cache follows the device only when the write's errCode is 0.
                    if (errCode == 0)
                    {
                        ignore_NEL = value;
                    }
                }
                catch (Exception ex) //レジスタエラー
                {
                    Log.Add(new LogInfo(axisName, "EL_N_Ignore Set", ex));
                }
            }
        }
        /// <summary>
        /// This is the positive-side twin of EL_N_Ignore, with the same flow, guards and caching,
        /// using ecmMPID_IGNORE_ELP and the ignore_PEL fields.
        /// </summary>
        public int EL_P_Ignore
        {
            get
            {
                try
                {
                    int errCode = 0;
                    ignore_PEL_prv = ignore_PEL;
                    switch (deviceType)
                    {
                        #region EtherCAT
                        case DevType.EtherCAT:
                            if (!info.isSlave)
                            {
                                // As on the negative side, the returned value replaces ignore_PEL
                                // whatever errCode reports.
                                ignore_PEL = EtherCAT.SafeNativeMethods.ecmSxCfg_GetMioProp(motInfo.ID, ID, EtherCAT.SafeNativeMethods.EEcmMioPropId.ecmMPID_IGNORE_ELP, out errCode);
                                if (ignore_PEL_prv != ignore_PEL) Log.Add(new LogInfo(axisName, "ecmSxCfg_GetMioProp", string.Format("netID = {0}. propID = ecmMPID_IGNORE_ELP. propVal = {1} → {2}", motInfo.ID, ignore_PEL_prv, ignore_PEL), errCode, LogLevel.SETUPCHANGE));
                            }
                            break;
                        #endregion
                    }
                }
                catch (Exception ex) //レジスタエラー
                {
                    Log.Add(new LogInfo(axisName, "EL_P_Ignore Get", ex));
                }
                return ignore_PEL;
            }
            // Writes only on a non-slave EtherCAT axis. Elsewhere errCode stays 0 and ignore_PEL
            // simply takes value.
            set
            {
                try
                {
                    int errCode = 0;
                    switch (deviceType)
                    {
                        #region EtherCAT
                        case DevType.EtherCAT:
                            if (!info.isSlave)
                            {
                                EtherCAT.SafeNativeMethods.ecmSxCfg_SetMioProp(motInfo.ID, ID, EtherCAT.SafeNativeMethods.EEcmMioPropId.ecmMPID_IGNORE_ELP, value, out errCode);
                                Log.Add(new LogInfo(axisName, "ecmSxCfg_SetMioProp", string.Format("netID = {0}. propID = ecmMPID_IGNORE_ELP. propVal = {1}", motInfo.ID, value), errCode, LogLevel.ERROR));
                            }
                            break;
                        #endregion
                    }
                    if (errCode == 0)
                    {
                        ignore_PEL = value;
                    }
                }
                catch (Exception ex) //レジスタエラー
                {
                    Log.Add(new LogInfo(axisName, "EL_P_Ignore Set", ex));
                }
            }
        }
        /// <summary>
        /// Input-select setting for the negative end-limit, handled only for DevType.EtherCAT.
        /// Unlike the ignore properties there is no isSlave test, so slave and non-slave EtherCAT
        /// axes both reach ecmSxCfg_GetMioProp and ecmSxCfg_SetMioProp.
        /// </summary>
        public int EL_N_SignalType
        {
            get
            {
                try
                {
                    int errCode = 0;
                    type_NEL_prv = type_NEL;
                    switch (deviceType)
                    {
                        #region EtherCAT
                        case DevType.EtherCAT:
                            // The returned selection replaces type_NEL directly. The _prv snapshot
                            // taken above limits logging to reads that return a different
                            // selection.
                            type_NEL = EtherCAT.SafeNativeMethods.ecmSxCfg_GetMioProp(motInfo.ID, ID, EtherCAT.SafeNativeMethods.EEcmMioPropId.ecmMPID_ELN_INPUT_SEL, out errCode);
                            if (type_NEL_prv != type_NEL) Log.Add(new LogInfo(axisName, "ecmSxCfg_GetMioProp", string.Format("netID = {0}. propID = ecmMPID_ELN_INPUT_SEL. propVal = {1} → {2}", motInfo.ID, type_NEL_prv, type_NEL), errCode, LogLevel.SETUPCHANGE));
                            break;
                        #endregion
                    }
                }
                catch (Exception ex) //レジスタエラー
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(NEL_Type)", ex));
                }
                // Non-EtherCAT axes, or an exception, return the previous type_NEL.
                return type_NEL;
            }
            set
            {
                try
                {
                    int errCode = 0;
                    switch (deviceType)
                    {
                        #region EtherCAT
                        case DevType.EtherCAT:
                            // The errCode written through out decides below whether type_NEL keeps
                            // the new selection.
                            EtherCAT.SafeNativeMethods.ecmSxCfg_SetMioProp(motInfo.ID, ID, EtherCAT.SafeNativeMethods.EEcmMioPropId.ecmMPID_ELN_INPUT_SEL, value, out errCode);
                            Log.Add(new LogInfo(axisName, "ecmSxCfg_SetMioProp", string.Format("netID = {0}. propID = ecmMPID_ELN_INPUT_SEL. propVal = {1}", motInfo.ID, value), errCode, LogLevel.ERROR));
                            break;
                        #endregion
                    }
                    // Non-EtherCAT axes never write, yet errCode is still 0 here, so type_NEL is
                    // updated for them too.
                    if (errCode == 0)
                    {
                        type_NEL = value;
                    }
                }
                catch (Exception ex) //レジスタエラー
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(NEL_Type)", ex));
                }
            }
        }
        /// <summary>
        /// This is the positive-side twin of EL_N_SignalType, using ecmMPID_ELP_INPUT_SEL and the
        /// type_PEL fields, again without an isSlave test.
        /// </summary>
        public int EL_P_SignalType
        {
            get
            {
                try
                {
                    int errCode = 0;
                    type_PEL_prv = type_PEL;
                    switch (deviceType)
                    {
                        #region EtherCAT
                        case DevType.EtherCAT:
                            // type_PEL is replaced by the returned value, and a SETUPCHANGE entry
                            // is logged only when it differs from the snapshot.
                            type_PEL = EtherCAT.SafeNativeMethods.ecmSxCfg_GetMioProp(motInfo.ID, ID, EtherCAT.SafeNativeMethods.EEcmMioPropId.ecmMPID_ELP_INPUT_SEL, out errCode);
                            if (type_PEL_prv != type_PEL) Log.Add(new LogInfo(axisName, "ecmSxCfg_GetMioProp", string.Format("netID = {0}. propID = ecmMPID_ELP_INPUT_SEL. propVal = {1} → {2}", motInfo.ID, type_PEL_prv, type_PEL), errCode, LogLevel.SETUPCHANGE));
                            break;
                        #endregion
                    }
                }
                catch (Exception ex) //レジスタエラー
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(PEL_Type)", ex));
                }
                return type_PEL;
            }
            set
            {
                try
                {
                    int errCode = 0;
                    switch (deviceType)
                    {
                        #region EtherCAT
                        case DevType.EtherCAT:
                            // The write is logged with its errCode, and the commit below keeps
                            // type_PEL only on a zero result.
                            EtherCAT.SafeNativeMethods.ecmSxCfg_SetMioProp(motInfo.ID, ID, EtherCAT.SafeNativeMethods.EEcmMioPropId.ecmMPID_ELP_INPUT_SEL, value, out errCode);
                            Log.Add(new LogInfo(axisName, "ecmSxCfg_SetMioProp", string.Format("netID = {0}. propID = ecmMPID_ELP_INPUT_SEL. propVal = {1}", motInfo.ID, value), errCode, LogLevel.ERROR));
                            break;
                        #endregion
                    }
                    // As in every setter here, a zero errCode, including the unwritten default
                    // path, commits value to the cache.
                    if (errCode == 0)
                    {
                        type_PEL = value;
                    }
                }
                catch (Exception ex) //レジスタエラー
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(PEL_Type)", ex));
                }
            }
        }
        #endregion
    }
}
