/*
 * Keeps the per-axis external stop, synchronisation and MIO slow-down (SD) settings in backing
 * fields and syncs them with whichever native library matches deviceType. Each getter first copies
 * the cached field into its _prv twin, asks the device for the current value, and logs only when
 * the value changed. Each setter writes to the device and updates the cached field only when err
 * comes back 0, so for device types with no matching case the value is cached without any device
 * write. The external stop properties act only on EtherCAT and pick between a signal-address API
 * (Env/Env2) and a channel API (Env3) by extStopSourceType. Those calls share fields: a read of
 * edge, distance or channel refreshes all three together, and each setter sends the cached values
 * of the others, so reading before writing keeps them current. Exceptions from the native calls
 * are caught and logged, and getters then return the last cached value.
 */
using System;
using static ElvaVia.CMM.SafeNativeMethods;
using ecm = ElvaVia.EtherCAT.SafeNativeMethods;
using mlk = ElvaVia.MLink2;
using ml3 = ElvaVia.MLink3;
using rtex = ElvaVia.RTEX;

namespace ElvaVia {
    public partial class Info_Axis : IDisposable {

        #region EtherCAT

        /// <summary>
        /// 同期位置　指令位置同期
        /// </summary>
        public double Sync_Position {
            // The device is read only for EtherCAT; the other device types leave sync_Position as
            // it was and return the cached value.
            get {
                try {
                    int err = 0;
                    // The snapshot lets the EtherCAT branch log a change at SETUPCHANGE level, but
                    // only when the read actually moved the value.
                    sync_Position_prv = sync_Position;
                    switch (deviceType) {
                        case DevType.PCI_Pulse:
                        case DevType.RTEX:
                            break;
                        case DevType.MLink3:
                            // For MLink3 the getter forces mode_Absolute to 1 and does not read a
                            // sync position, so sync_Position stays at its cached value.
                            mode_Absolute = 1;//モード指令位置同期固定（この同期取得は無い）
                            break;
                        case DevType.SSCNET3:
                        case DevType.MLink2:
                            break;
                        case DevType.EtherCAT:
                            // The same call also fills sync_RefAxis, sync_Type and sync_Method
                            // through ref, and the setter later sends those cached fields back
                            // unchanged.
                            ecm.ecmSxCfg_GetSyncOtherEnv(motInfo.ID, ID, ref sync_RefAxis, ref sync_Type, ref sync_Method, ref sync_Position, ref err);
                            if (sync_Position_prv != sync_Position) Log.Add(new LogInfo(axisName, "ecmSxCfg_GetSyncOtherEnv", $"netID = {motInfo.ID}. syncAxis = {sync_RefAxis}. syncType = {sync_Type}. syncMethod = {sync_Method}. syncPosition = {sync_Position_prv} → {sync_Position}", err, LogLevel.SETUPCHANGE));
                            break;
                    }
                }
                catch (Exception ex) {
                    Log.Add(new LogInfo(axisName, "syncPosition_Get", ex));
                }
                return sync_Position;
            }
            // For EtherCAT the new position is written together with the cached reference axis,
            // type and method, so those fields should be refreshed by a get first or stale values
            // go back to the device.
            set {
                try {
                    int err = 0;
                    switch (deviceType) {
                        case DevType.EtherCAT:
                            ecm.ecmSxCfg_SetSyncOtherEnv(motInfo.ID, ID, sync_RefAxis, sync_Type, sync_Method, value, ref err);
                            // This entry is logged on every EtherCAT write at ERROR level,
                            // whatever err holds.
                            Log.Add(new LogInfo(axisName, "ecmSxCfg_GetSyncOtherEnv", $"netID = {motInfo.ID}. syncAxis = {sync_RefAxis}. syncType = {sync_Type}. syncMethod = {sync_Method}. syncPosition = {value}", err, LogLevel.ERROR));
                            break;
                        default:
                            break;
                    }
                    // Device types other than EtherCAT never touch err, so it stays 0 and the
                    // value is cached with no device write.
                    if (err == 0) {
                        sync_Position = value;
                    }
                }
                catch (Exception ex) {
                    Log.Add(new LogInfo(axisName, "syncPosition_Set", ex));
                }
            }
        }

        /// <summary>
        /// 外部信号を用いて停止・原点復帰を行うかどうか設定する
        /// 1 : 行う
        /// 0 : 行わない
        /// </summary>
        public int ExtStop_Enable {
            // Only EtherCAT reads the device; its boolean result is stored as 1 for true and 0 for
            // false.
            get {
                try {
                    int err = 0;
                    extStop_Enable_prv = extStop_Enable;
                    switch (deviceType) {
                        case DevType.EtherCAT:
                            extStop_Enable = ecm.ecmSxCfg_ExtStop_GetEnable(motInfo.ID, ID, ref err) ? 1 : 0;
                            if (extStop_Enable != extStop_Enable_prv) Log.Add(new LogInfo(axisName, "ecmSxCfg_ExtStop_GetEnable", $"netID = {motInfo.ID}. enable = {extStop_Enable}", err, LogLevel.ALL));
                            break;
                        default:
                            break;
                    }
                }
                catch (Exception ex) {
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_ExtStop_GetEnable", ex));
                }
                return extStop_Enable;
            }
            // The device receives value == 1, so any value other than 1 turns the feature off. If
            // the call succeeds, that raw value is still cached: setting 2 disables it on the
            // device but leaves extStop_Enable at 2 until the next get turns it into 0.
            set {
                try {
                    int err = 0;
                    switch (deviceType) {
                        case DevType.EtherCAT:
                            ecm.ecmSxCfg_ExtStop_SetEnable(motInfo.ID, ID, value == 1, ref err);
                            // The comparison runs before the assignment below, so the log shows
                            // old → new, and it is skipped when the value is unchanged.
                            if (extStop_Enable != value) Log.Add(new LogInfo(axisName, "ecmSxCfg_ExtStop_SetEnable", $"netID = {motInfo.ID}. enable = {extStop_Enable} → {value}", err, LogLevel.SETUPCHANGE));
                            break;
                        default:
                            break;
                    }
                    if (err == 0) {
                        extStop_Enable = value;
                    }
                }
                catch (Exception ex) {
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_ExtStop_SetEnable", ex));
                }
            }
        }

        /// <summary>
        /// 停止・原点復帰を行う際の外部信号のトリガエッジを指定する。
        /// 0 : 立ち上がり
        /// 1 : 立ち下がり
        /// </summary>
        public int ExtStop_Edge {
            // Both branches also overwrite extStop_Distance. The source type 0 branch refreshes
            // sigAddr, and the other branch refreshes extStop_Channel, so reading the edge keeps
            // all cached stop settings consistent.
            get {
                try {
                    int err = 0;
                    extStop_Edge_prv = extStop_Edge;
                    switch (deviceType) {
                        case DevType.EtherCAT:
                            // Source type 0 uses the signal-address form; any other source type
                            // uses the channel form below.
                            if(extStopSourceType == 0) ecm.ecmSxCfg_ExtStop_GetEnv2(motInfo.ID, ID, ref sigAddr, ref extStop_Edge, ref extStop_Distance, ref err);
                            else {
                                // The channel comes back as a byte and is widened into the uint
                                // field.
                                byte ch = 0;
                                ecm.ecmSxCfg_ExtStop_GetEnv3(motInfo.ID, ID, ref ch, ref extStop_Edge, ref extStop_Distance, ref err);
                                extStop_Channel = ch;
                            }
                            if (extStop_Edge != extStop_Edge_prv) Log.Add(new LogInfo(axisName, "ecmSxCfg_ExtStop_GetEnv", $"netID = {motInfo.ID}. extStopEdge = {extStop_Edge}, extStopDistance = {extStop_Distance}", err, LogLevel.ALL));
                            break;
                        default:
                            break;
                    }
                }
                catch (Exception ex) {
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_ExtStop_GetEnv", ex));
                }
                return extStop_Edge;
            }
            // Source type 0 writes the edge with the cached sigAddr and distance. Otherwise the
            // touch probe function is cycled before the channel-form write, as the existing
            // comment requires.
            set {
                try {
                    int err = 0;
                    switch (deviceType) {
                        case DevType.EtherCAT:
                            if(extStopSourceType == 0) ecm.ecmSxCfg_ExtStop_SetEnv2(motInfo.ID, ID, sigAddr, value, extStop_Distance, ref err);
                            else {
                                //トリガーエッジ変更にはタッチプローブ関数を無効化する必要がある
                                ecm.ecmSxCfg_SetTouchProbeFunc(motInfo.ID, ID, (byte)(extStop_Channel), 0, ref err);
                                System.Threading.Thread.Sleep(1);
                                // The function is written as 0 and then 0x11 with a 1 ms pause
                                // after each; the edge is written only after both steps.
                                ecm.ecmSxCfg_SetTouchProbeFunc(motInfo.ID, ID, (byte)(extStop_Channel), 0x11, ref err);
                                System.Threading.Thread.Sleep(1);
                                // The same err is passed to all three calls, so the check below
                                // sees whatever the last call left in it.
                                ecm.ecmSxCfg_ExtStop_SetEnv3(motInfo.ID, ID, (byte)(extStop_Channel), value, extStop_Distance, ref err);
                            }
                            if (extStop_Edge != value) Log.Add(new LogInfo(axisName, "ecmSxCfg_ExtStop_SetEnv", $"netID = {motInfo.ID}. extStopEdge = {extStop_Edge} → {value}, extStopDistance = {extStop_Distance}", err, LogLevel.SETUPCHANGE));
                            break;
                        default:
                            break;
                    }
                    if (err == 0) {
                        extStop_Edge = value;
                    }
                }
                catch (Exception ex) {
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_ExtStop_SetEnable", ex));
                }
            }
        }

        /// <summary>
        /// Plain auto-property: it holds whatever is assigned and is not read from or written to
        /// any device here.
        /// </summary>
        public int ExtStop_OffsetType { get; set; }

        /// <summary>
        /// 停止・原点復帰を行った際の、減速停止時の移動距離を指定する。
        /// </summary>
        public double ExtStop_Distance {
            // The read is the same as in ExtStop_Edge: one device call refreshes edge, distance
            // and either sigAddr or the channel.
            get {
                try {
                    int err = 0;
                    extStop_Distance_prv = extStop_Distance;
                    switch (deviceType) {
                        case DevType.EtherCAT:
                            if(extStopSourceType == 0) ecm.ecmSxCfg_ExtStop_GetEnv2(motInfo.ID, ID, ref sigAddr, ref extStop_Edge, ref extStop_Distance, ref err);
                            else {
                                byte ch = 0;
                                ecm.ecmSxCfg_ExtStop_GetEnv3(motInfo.ID, ID, ref ch, ref extStop_Edge, ref extStop_Distance, ref err);
                                extStop_Channel = ch;
                            }
                            if (extStop_Distance != extStop_Distance_prv) Log.Add(new LogInfo(axisName, "ecmSxCfg_ExtStop_GetEnv", $"netID = {motInfo.ID}. extStopEdge = {extStop_Edge} , extStopDistance = {extStop_Distance}", err, LogLevel.ALL));
                            break;
                        default:
                            break;
                    }
                }
                catch (Exception ex) {
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_ExtStop_GetEnv", ex));
                }
                return extStop_Distance;
            }
            // Follows the ExtStop_Edge setter, with value as the distance and the cached
            // extStop_Edge as the edge.
            set {
                try {
                    int err = 0;
                    switch (deviceType) {
                        case DevType.EtherCAT:
                            if(extStopSourceType == 0) ecm.ecmSxCfg_ExtStop_SetEnv2(motInfo.ID, ID, sigAddr, extStop_Edge, value, ref err);
                            else {
                                //トリガーディスタンス変更にはタッチプローブ関数を無効化する必要がある
                                ecm.ecmSxCfg_SetTouchProbeFunc(motInfo.ID, ID, (byte)(extStop_Channel), 0, ref err);
                                System.Threading.Thread.Sleep(1);
                                ecm.ecmSxCfg_SetTouchProbeFunc(motInfo.ID, ID, (byte)(extStop_Channel), 0x11, ref err);
                                System.Threading.Thread.Sleep(1);
                                // As in the edge setter, the probe is switched to 0 and then 0x11
                                // before the distance is written through the channel form.
                                ecm.ecmSxCfg_ExtStop_SetEnv3(motInfo.ID, ID, (byte)(extStop_Channel), extStop_Edge, value, ref err);
                            }
                            if (extStop_Distance != value) Log.Add(new LogInfo(axisName, "ecmSxCfg_ExtStop_SetEnv", $"netID = {motInfo.ID}. extStopEdge = {extStop_Edge}, extStopDistance = {extStop_Distance} → {value}", err, LogLevel.SETUPCHANGE));
                            break;
                        default:
                            break;
                    }
                    if (err == 0) {
                        extStop_Distance = value;
                    }
                }
                catch (Exception ex) {
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_ExtStop_SetEnv", ex));
                }
            }
        }

        /// <summary>
        /// 停止・原点復帰を行った際の、減速停止時の最低移動時間を指定する。
        /// </summary>
        public int ExtStop_OffsetTime {
            // The device is read only when extStopSourceType is 0, using the older Env form, which
            // also refreshes sigAddr and extStop_Edge. With any other source type the cached time
            // is returned unchanged.
            get {
                try {
                    int err = 0;
                    extStop_OffsetTime_prv = extStop_OffsetTime;
                    switch (deviceType) {
                        case DevType.EtherCAT:
                            if(extStopSourceType == 0) ecm.ecmSxCfg_ExtStop_GetEnv(motInfo.ID, ID, ref sigAddr, ref extStop_Edge, ref extStop_OffsetTime, ref err);
                            // This check runs even when no read took place, but then the value
                            // cannot have changed, so nothing is logged.
                            if (extStop_OffsetTime != extStop_OffsetTime_prv) Log.Add(new LogInfo(axisName, "ecmSxCfg_ExtStop_GetEnv", $"netID = {motInfo.ID}. extStopEdge = {extStop_Edge} , extStop_OffsetTime = {extStop_OffsetTime}", err, LogLevel.ALL));
                            break;
                        default:
                            break;
                    }
                }
                catch (Exception ex) {
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_ExtStop_GetEnv", ex));
                }
                return extStop_OffsetTime;
            }
            // With a source type other than 0 no device call is made, err stays 0, and the value
            // is only cached.
            set {
                try {
                    int err = 0;
                    switch (deviceType) {
                        case DevType.EtherCAT:
                            if(extStopSourceType == 0) ecm.ecmSxCfg_ExtStop_SetEnv(motInfo.ID, ID, sigAddr, extStop_Edge, value, ref err);
                            if (extStop_OffsetTime != value) Log.Add(new LogInfo(axisName, "ecmSxCfg_ExtStop_SetEnv", $"netID = {motInfo.ID}. extStopEdge = {extStop_Edge}, extStop_OffsetTime = {extStop_OffsetTime} → {value}", err, LogLevel.SETUPCHANGE));
                            break;
                        default:
                            break;
                    }
                    if (err == 0) {
                        extStop_OffsetTime = value;
                    }
                }
                catch (Exception ex) {
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_ExtStop_SetEnv", ex));
                }
            }
        }

        /// <summary>
        /// The channel is held as a uint for both source types, but its meaning depends on
        /// extStopSourceType: a bit number built from sigAddr, or the raw channel byte.
        /// </summary>
        public uint ExtStop_Channel {
            get {
                try {
                    int err = 0;
                    extStop_Channel_prv = extStop_Channel;
                    switch (deviceType) {
                        case DevType.EtherCAT:
                            if (extStopSourceType == 0) {
                                ecm.ecmSxCfg_ExtStop_GetEnv2(motInfo.ID, ID, ref sigAddr, ref extStop_Edge, ref extStop_Distance, ref err);
                                // The address is flattened into one bit index, 8 bits per offset:
                                // AddrOfs 2 and BitIdx 3 give 2 * 8 + 3 = 19.
                                extStop_Channel = (uint)(sigAddr.AddrOfs * 8 + sigAddr.BitIdx);
                            } else {
                                byte ch = 0;
                                ecm.ecmSxCfg_ExtStop_GetEnv3(motInfo.ID, ID, ref ch, ref extStop_Edge, ref extStop_Distance, ref err);
                                extStop_Channel = ch;
                            }
                            if (extStop_Channel != extStop_Channel_prv) Log.Add(new LogInfo(axisName, "ecmSxCfg_ExtStop_GetEnv", $"netID = {motInfo.ID}. source = {extStop_Channel}, extStopEdge = {extStop_Edge} , extStopDistance = {extStop_Distance}", err, LogLevel.ALL));
                            break;
                        default:
                            break;
                    }
                }
                catch (Exception ex) {
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_ExtStop_GetEnv", ex));
                }
                return extStop_Channel;
            }
            // For source type 0 the channel number is turned into a signal address through the
            // library before the write. Otherwise it is sent directly as the channel byte.
            set {
                try {
                    int err = 0;
                    switch (deviceType) {
                        case DevType.EtherCAT:
                            if (extStopSourceType == 0) {
                                // The library returns the address packed into a uint: the offset
                                // in the low 16 bits and the bit index in the high 16. For
                                // example, 0x00030002 gives AddrOfs 2 and BitIdx 3.
                                uint ret = ecm.ecdiGetLogicAddr(motInfo.ID, value, ref err);
                                sigAddr.AddrOfs = (ushort)(ret & 0xFFFF);
                                sigAddr.BitIdx  = (ushort)((ret >> 16) & 0xFFFF);
                                ecm.ecmSxCfg_ExtStop_SetEnv2(motInfo.ID, ID, sigAddr, extStop_Edge, extStop_Distance, ref err);
                            } else ecm.ecmSxCfg_ExtStop_SetEnv3(motInfo.ID, ID, (byte)value, extStop_Edge, extStop_Distance, ref err);
                            if (extStop_Channel != value) Log.Add(new LogInfo(axisName, "ecmSxCfg_ExtStop_SetEnv", $"netID = {motInfo.ID}. extStopEdge = {extStop_Edge}, extStopDistance = {extStop_Channel} → {value}", err, LogLevel.SETUPCHANGE));
                            break;
                        default:
                            break;
                    }
                    if (err == 0) {
                        // If the write succeeds, the requested channel number is cached, not the
                        // packed address, so the getter's AddrOfs * 8 + BitIdx later recomputes it
                        // from the device.
                        extStop_Channel = value;
                    }
                }
                catch (Exception ex) {
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_ExtStop_SetEnable", ex));
                }
            }
        }

        /// <summary>
        /// The switch has no default case, so for any device type other than EtherCAT the cached
        /// mode is returned.
        /// </summary>
        public int ExtStop_OffsetMode {
            get {
                try {
                    int err = 0;
                    extStop_OffsetMode_prv = extStop_OffsetMode;
                    bool b = false;
                    switch (deviceType) {
                        case DevType.EtherCAT:
                            // Reading ExtStop_Enable queries the device again and may log. The
                            // mode is read only while external stop is enabled; otherwise the
                            // cached mode is kept.
                            if (ExtStop_Enable == 1) {
                                b = ecm.ecmSxCfg_ExtStop_GetOfsDistMode(motInfo.ID, ID, ref err);
                                extStop_OffsetMode = (b ? 1 : 0);
                                if (extStop_OffsetMode != extStop_OffsetMode_prv) Log.Add(new LogInfo(axisName, "ecmSxCfg_ExtStop_GetOfsDistMode", $"netID = {motInfo.ID}. isEnsuringOffset = {b}", err, LogLevel.ALL));
                            }
                            break;
                    }
                }
                catch (Exception ex) {
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_ExtStop_GetOfsDistMode", ex));
                }
                return extStop_OffsetMode;
            }
            // The device receives true only for value 1. The field is updated as soon as the call
            // reports err 0, with no separate check afterwards.
            set {
                try {
                    int err = 0;
                    switch (deviceType) {
                        case DevType.EtherCAT:
                            ecm.ecmSxCfg_ExtStop_SetOfsDistMode(motInfo.ID, ID, (value == 1 ? true : false), ref err);
                            if (err == 0) extStop_OffsetMode = value;
                            // Every EtherCAT write is logged, even on failure. The old value shown
                            // is extStop_OffsetMode_prv, which only the getter sets, so it is the
                            // mode as of the last get. Both ints are cast to
                            // Item.ExtStopOffsetMode so the log shows names.
                            Log.Add(new LogInfo(axisName, "ecmSxCfg_ExtStop_SetOfsDistMode", $"netID = {motInfo.ID}. ExtStopOffsetMode = {(Item.ExtStopOffsetMode)extStop_OffsetMode_prv} → {(Item.ExtStopOffsetMode)extStop_OffsetMode}", err, LogLevel.SETUPCHANGE));
                            break;
                    }
                }
                catch (Exception ex) {
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_ExtStop_SetOfsDistMode", ex));
                }
            }
        }
        #endregion

        #region MIO

        /// <summary>
        /// MIO機能SD_Enable
        /// </summary>
        public int SD_Enable {
            // Each device type reads property 14 from its own library. PCI_Pulse and cEIP address
            // the axis by ID alone, and the slave types add motInfo.ID and info.nodeID. EtherCAT
            // uses a boolean call mapped to 1 or 0.
            get {
                try {
                    int err = 0;
                    sd_Enable_prv = sd_Enable;
                    switch (deviceType) {
                        // Device types without a case here, such as RTEX or MLink2, are not read
                        // and return the cached value.
                        case DevType.PCI_Pulse:
                            //----------------------------------
                            //  Get Internal MIO Parameter
                            //----------------------------------
                            err = cmmCfgGetMioProperty(ID, 14, ref sd_Enable);
                            if (sd_Enable_prv != sd_Enable) Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", $"propID = cmSD_EN. propVal = {sd_Enable_prv} → {sd_Enable}", err, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.cEIP:
                            err = cEIP.SafeNativeMethods.cemCfgMioProperty_Get(ID, 14, ref sd_Enable);
                            if (sd_Enable_prv != sd_Enable) Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Get", $"propID = cemSD_EN. propVal = {sd_Enable_prv} → {sd_Enable}", err, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.EtherCAT:
                            sd_Enable = ecm.ecmSxSD_GetEnable(motInfo.ID, ID, ref err) ? 1 : 0;
                            if (sd_Enable_prv != sd_Enable) Log.Add(new LogInfo(axisName, "ecmSxSD_GetEnable", $"devID = {motInfo.ID}. isEnable = {sd_Enable_prv} → {sd_Enable}", err, LogLevel.SETUPCHANGE));
                            break;
                        // The ML2, ML3 and RTEX slave branches share one call shape and differ
                        // only in which library namespace they go through.
                        case DevType.ML2_Slave:
                            err = mlk.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 14, ref sd_Enable);
                            if (sd_Enable_prv != sd_Enable) Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. propID = SD_EN. propVal = {sd_Enable_prv} → {sd_Enable}", err, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML3_Slave:
                            err = ml3.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 14, ref sd_Enable);
                            if (sd_Enable_prv != sd_Enable) Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. propID = SD_EN. propVal = {sd_Enable_prv} → {sd_Enable}", err, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.RT_Slave:
                            err = rtex.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 14, ref sd_Enable);
                            if (sd_Enable_prv != sd_Enable) Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. propID = SD_EN. propVal = {sd_Enable_prv} → {sd_Enable}", err, LogLevel.SETUPCHANGE));
                            break;
                    }
                }
                catch (Exception ex) {
                    Log.Add(new LogInfo(axisName, "MioState_Get(SD_Enable)", ex));
                }
                return sd_Enable;
            }
            // Each write is logged at ERROR level whatever err holds. EtherCAT receives value == 1
            // as a bool, while the other libraries receive the raw int.
            set {
                try {
                    int err = 0;
                    switch (deviceType) {
                        case DevType.PCI_Pulse:
                            err = cmmCfgSetMioProperty(ID, 14, value);
                            Log.Add(new LogInfo(axisName, "cmmCfgSetMioProperty", $"propID = cmSD_EN. propVal = {value}", err, LogLevel.ERROR));
                            break;
                        case DevType.cEIP:
                            err = cEIP.SafeNativeMethods.cemCfgMioProperty_Set(ID, 14, value);
                            Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Set", $"propID = cemSD_EN. propVal = {value}", err, LogLevel.ERROR));
                            break;
                        case DevType.EtherCAT:
                            ecm.ecmSxSD_SetEnable(motInfo.ID, ID, value == 1, ref err);
                            Log.Add(new LogInfo(axisName, "ecmSxSD_SetEnable", $"devID = {motInfo.ID}. isEnable = {value}", err, LogLevel.ERROR));
                            break;
                        case DevType.ML2_Slave:
                            err = mlk.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 14, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. propID = PM_SD_EN. propVal = {value}", err, LogLevel.ERROR));
                            break;
                        case DevType.ML3_Slave:
                            err = ml3.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 14, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. propID = PM_SD_EN. propVal = {value}", err, LogLevel.ERROR));
                            break;
                        case DevType.RT_Slave:
                            err = rtex.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 14, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. propID = PM_SD_EN. propVal = {value}", err, LogLevel.ERROR));
                            break;
                    }
                    // Device types without a case leave err at 0, so they cache the value with no
                    // device write, the same as the getter's fallback.
                    if (err == 0) sd_Enable = value;
                }
                catch (Exception ex) {
                    Log.Add(new LogInfo(axisName, "MioState_Set(SD_Enable)", ex));
                }
            }
        }

        /// <summary>
        /// MIO機能SD_Logic
        /// </summary>
        public int SD_Logic {
            // Property 15 is read for the same device types as SD_Enable, except EtherCAT, which
            // has no case here; on EtherCAT the getter just returns the cached value.
            get {
                try {
                    int err = 0;
                    sd_Logic_prv = sd_Logic;
                    switch (deviceType) {
                        case DevType.PCI_Pulse:
                            err = cmmCfgGetMioProperty(ID, 15, ref sd_Logic);
                            if (sd_Logic_prv != sd_Logic) Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", $"propID = cmSD_LOGIC. propVal = {sd_Logic_prv} → {sd_Logic}", err, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.cEIP:
                            err = cEIP.SafeNativeMethods.cemCfgMioProperty_Get(ID, 15, ref sd_Logic);
                            // The cEIP branch uses its own library read; only the label in the log
                            // entry differs from the call made.
                            if (sd_Logic_prv != sd_Logic) Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", $"propID = cemSD_LOGIC. propVal = {sd_Logic_prv} → {sd_Logic}", err, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML2_Slave:
                            err = mlk.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 15, ref sd_Logic);
                            if (sd_Logic_prv != sd_Logic) Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. propID = PM_SD_LOGIC. propVal = {sd_Logic_prv} → {sd_Logic}", err, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML3_Slave:
                            err = ml3.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 15, ref sd_Logic);
                            if (sd_Logic_prv != sd_Logic) Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. propID = PM_SD_LOGIC. propVal = {sd_Logic_prv} → {sd_Logic}", err, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.RT_Slave:
                            err = rtex.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 15, ref sd_Logic);
                            if (sd_Logic_prv != sd_Logic) Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. propID = PM_SD_LOGIC. propVal = {sd_Logic_prv} → {sd_Logic}", err, LogLevel.SETUPCHANGE));
                            break;
                    }
                }
                catch (Exception ex) {
                    Log.Add(new LogInfo(axisName, "MioState_Get(SD_LOGIC)", ex));
                }
                return sd_Logic;
            }
            // Writes property 15 with the same addressing per device type as the getter. EtherCAT
            // and other unlisted types skip the device and cache the value because err stays 0.
            set {
                try {
                    int err = 0;
                    switch (deviceType) {
                        case DevType.PCI_Pulse:
                            err = cmmCfgSetMioProperty(ID, 15, value);
                            Log.Add(new LogInfo(axisName, "cmmCfgSetMioProperty", $"propID = cmSD_LOGIC. propVal = {value}", err, LogLevel.ERROR));
                            break;
                        case DevType.cEIP:
                            err = cEIP.SafeNativeMethods.cemCfgMioProperty_Set(ID, 15, value);
                            Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Set", $"propID = SD_LOGIC. propVal = {value}", err, LogLevel.ERROR));
                            break;
                        case DevType.ML2_Slave:
                            err = mlk.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 15, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. propID = PM_SD_LOGIC. propVal = {value}", err, LogLevel.ERROR));
                            break;
                        case DevType.ML3_Slave:
                            err = ml3.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 15, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. propID = PM_SD_LOGIC. propVal = {value}", err, LogLevel.ERROR));
                            break;
                        case DevType.RT_Slave:
                            err = rtex.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 15, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. propID = PM_SD_LOGIC. propVal = {value}", err, LogLevel.ERROR));
                            break;
                    }
                    // The field changes only after a successful write or when no device call was
                    // made, so a failed write keeps the previous logic setting.
                    if (err == 0) {
                        sd_Logic = value;
                    }
                }
                catch (Exception ex) {
                    Log.Add(new LogInfo(axisName, "MioState_Set(SD_LOGIC)", ex));
                }
            }
        }
        #endregion

    }


}
