/*
 * Exposes per-axis settings (output mode, encoder speed check and its interval, touch-probe edge,
 * absolute mode, position correction enable, home mode) as int properties, and sends each read or
 * write to the native library that matches deviceType. Each getter saves a _prv copy of its cached
 * field, lets the native call overwrite that field by ref, logs a SETUPCHANGE entry only when the
 * value changed, and returns the field. On a device type with no case, or after an exception, it
 * returns the cached value as it stands. Each setter calls the native setter and updates the cache
 * only when the return code is 0. The EtherCAT functions are called without qualification through
 * the using static imports below.
 */
using System;

#region CMM, RTEX, MLink2, MLink3, SSCNET3, cEIP namespace
using ElvaVia.CMM;
using ElvaVia.RTEX;
using ElvaVia.MLink2;
using ElvaVia.MLink3;
using ElvaVia.SSCNET3;
using ElvaVia.cEIP;
#region EtherCAT
using ElvaVia.EtherCAT;
using static ElvaVia.EtherCAT.SafeNativeMethods;
using static ElvaVia.EtherCAT.EtherCAT_ref;
#endregion
#endregion
#region ETC namespace
#endregion

namespace ElvaVia {
    public partial class Info_Axis : IDisposable {
        #region OutputMode
        /// <summary>1 축 출력 모드 관련 속성</summary>
        public int Output_Mode {
            get {
                try {
                    int ret = 0;
                    // The snapshot must come before the native call, because every native getter
                    // below writes straight into mode_Output by ref and would otherwise leave
                    // nothing to compare against.
                    mode_Output_prv = mode_Output;
                    switch (deviceType) {
                        case DevType.PCI_Pulse:
                            // PCI_Pulse and cEIP address the axis by ID alone. The three slave
                            // network types below also need the board (motInfo.ID) and the node
                            // (info.nodeID).
                            ret = CMM.SafeNativeMethods.cmmCfgGetOutMode(ID, ref mode_Output);
                            // An entry is made only on change, so repeated polling of an unchanged
                            // mode adds nothing to the log. The native return code is recorded
                            // with the entry.
                            if (mode_Output_prv != mode_Output) Log.Add(new LogInfo(axisName, "cmmCfgGetOutMode", string.Format("outMode = {0} → {1}", mode_Output_prv, mode_Output), ret, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.cEIP:
                            ret = cEIP.SafeNativeMethods.cemCfgOutMode_Get(ID, ref mode_Output);
                            if (mode_Output_prv != mode_Output) Log.Add(new LogInfo(axisName, "cemCfgOutMode_Get", string.Format("outMode = {0} → {1}", mode_Output_prv, mode_Output), ret, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML2_Slave:
                            // The MLink2, MLink3 and RTEX slave getters share one signature and
                            // one log format; only the library namespace differs.
                            ret = MLink2.SafeNativeMethods.PmCfgGetOutMode(motInfo.ID, info.nodeID, ID, ref mode_Output);
                            if (mode_Output_prv != mode_Output) Log.Add(new LogInfo(axisName, "PmCfgGetOutMode", string.Format("deviceID = {0}. nodeID = {1}. outMode = {2} → {3}", motInfo.ID, info.nodeID, mode_Output_prv, mode_Output), ret, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML3_Slave:
                            ret = MLink3.SafeNativeMethods.PmCfgGetOutMode(motInfo.ID, info.nodeID, ID, ref mode_Output);
                            if (mode_Output_prv != mode_Output) Log.Add(new LogInfo(axisName, "PmCfgGetOutMode", string.Format("deviceID = {0}. nodeID = {1}. outMode = {2} → {3}", motInfo.ID, info.nodeID, mode_Output_prv, mode_Output), ret, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.RT_Slave:
                            ret = RTEX.SafeNativeMethods.PmCfgGetOutMode(motInfo.ID, info.nodeID, ID, ref mode_Output);
                            if (mode_Output_prv != mode_Output) Log.Add(new LogInfo(axisName, "PmCfgGetOutMode", string.Format("deviceID = {0}. nodeID = {1}. outMode = {2} → {3}", motInfo.ID, info.nodeID, mode_Output_prv, mode_Output), ret, LogLevel.SETUPCHANGE));
                            break;
                        // EtherCAT axes are not read back here, so the getter returns the last
                        // value the setter cached.
                        case DevType.EtherCAT:
                            break;
                        default: break;
                    }
                }
                catch (Exception ex) {
                    // Exceptions from the native call or from logging are swallowed here, and
                    // control falls through to return the cache.
                    Log.Add(new LogInfo(axisName, "outMode_Get", ex));
                }
                // Returned whether the native call ran, was skipped or threw, so the caller always
                // receives the current mode_Output field.
                return mode_Output;
            }
            // Each non-EtherCAT branch logs its write with the return code, whether or not the
            // value changed. The cache is touched only after the switch, so a nonzero code leaves
            // mode_Output at its previous value.
            set {
                try {
                    int ret = 0;
                    switch (deviceType) {
                        case DevType.PCI_Pulse:
                            ret = CMM.SafeNativeMethods.cmmCfgSetOutMode(ID, value);
                            Log.Add(new LogInfo(axisName, "cmmCfgSetOutMode", string.Format("outMode = {0}", value), ret, LogLevel.ERROR));
                            break;
                        case DevType.cEIP:
                            ret = cEIP.SafeNativeMethods.cemCfgOutMode_Set(ID, value);
                            Log.Add(new LogInfo(axisName, "cemCfgOutMode_Set", string.Format("outMode = {0}", value), ret, LogLevel.ERROR));
                            break;
                        case DevType.ML2_Slave:
                            ret = MLink2.SafeNativeMethods.PmCfgSetOutMode(motInfo.ID, info.nodeID, ID, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetInMode", string.Format("deviceID = {0}. nodeID = {1}. outMode = {2}", motInfo.ID, info.nodeID, value), ret, LogLevel.ERROR));
                            break;
                        case DevType.ML3_Slave:
                            ret = MLink3.SafeNativeMethods.PmCfgSetOutMode(motInfo.ID, info.nodeID, ID, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetInMode", string.Format("deviceID = {0}. nodeID = {1}. outMode = {2}", motInfo.ID, info.nodeID, value), ret, LogLevel.ERROR));
                            break;
                        case DevType.RT_Slave:
                            ret = RTEX.SafeNativeMethods.PmCfgSetOutMode(motInfo.ID, info.nodeID, ID, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetInMode", string.Format("deviceID = {0}. nodeID = {1}. outMode = {2}", motInfo.ID, info.nodeID, value), ret, LogLevel.ERROR));
                            break;
                        case DevType.EtherCAT:
                            // Only slave-mode EtherCAT axes are written, through a CoE SDO
                            // download. The object index is 0x2000 plus indexOnSlave *
                            // pdoIndexOffset, at subindex 0x06; for indexOnSlave 0 that is 0x2000.
                            // The value is copied into wData because the write takes it by ref.
                            if (info.isSlave) {
                                int wData = value;
                                ecSlv_WriteCoeSdo(motInfo.ID, info.physAddr, 0x2000 + indexOnSlave * pdoIndexOffset, 0x06, 0x00, 0x01, ref wData, ref ret, LogLevel.CMD);
                                // A result of -5020 clears connectState. The EtherCAT slave branch
                                // of Home_Mode checks that flag and skips its SDO write while it
                                // is 0.
                                if (ret == -5020) connectState = 0;
                            }
                            else
                                ret = 0;
                            break;
                        default: break;
                    }
                    // Any type that reaches this point without a native call (the default case)
                    // keeps ret at its initial 0, so the value is cached without writing to
                    // hardware.
                    if (ret == 0) {
                        mode_Output = value;
                    }
                }
                catch (Exception ex) {
                    // If the native call throws, the cache update above is skipped and mode_Output
                    // keeps its earlier value.
                    Log.Add(new LogInfo(axisName, "outMode_Set", ex));
                }
            }
        }
        #endregion
        #region EncoderSpeedCheck
        /// <summary>엔코더 속도체크 사용 Enable/Disable</summary>
        public int Input_IsSpeedCheck {
            // The enable flag and the interval come from one native call that fills both
            // isFeedbackSpeedCheck and feedbackSpeedCheckInterval. Reading this property therefore
            // also refreshes the interval cache, although only a change in the flag is logged
            // here.
            get {
                try {
                    int ret = 0;
                    isFeedbackSpeedCheck_prv = isFeedbackSpeedCheck;
                    switch (deviceType) {
                        case DevType.PCI_Pulse:
                            // The PCI_Pulse call takes no axis ID, unlike the cEIP call below,
                            // which passes ID first.
                            ret = CMM.SafeNativeMethods.cmmCfgGetActSpdCheck(ref isFeedbackSpeedCheck, ref feedbackSpeedCheckInterval);
                            if (isFeedbackSpeedCheck_prv != isFeedbackSpeedCheck) Log.Add(new LogInfo(axisName, "cmmCfgGetActSpdCheck", string.Format("isFeedbackSpeedCheck = {0} → {1}", isFeedbackSpeedCheck_prv, isFeedbackSpeedCheck), ret, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.cEIP:
                            ret = cEIP.SafeNativeMethods.cemCfgActSpdCheck_Get(ID, ref isFeedbackSpeedCheck, ref feedbackSpeedCheckInterval);
                            if (isFeedbackSpeedCheck_prv != isFeedbackSpeedCheck) Log.Add(new LogInfo(axisName, "cmmCfgGetActSpdCheck", string.Format("isFeedbackSpeedCheck = {0} → {1}", isFeedbackSpeedCheck_prv, isFeedbackSpeedCheck), ret, LogLevel.SETUPCHANGE));
                            break;
                        // Any other device type returns the cached flag without a native call.
                        default: break;
                    }
                }
                catch (Exception ex) {
                    Log.Add(new LogInfo(axisName, "IsFeedbackSpeedCheck", ex));
                }
                return isFeedbackSpeedCheck;
            }
            // The native setter needs both values at once, so the cached
            // feedbackSpeedCheckInterval is sent along with the new flag. Whatever that field
            // holds is written back, so reading either property first brings both fields up to
            // date.
            set {
                try {
                    int ret = 0;
                    switch (deviceType) {
                        case DevType.PCI_Pulse:
                            // For example, with the interval cached as 100 and value 1, the call
                            // sends (1, 100).
                            ret = CMM.SafeNativeMethods.cmmCfgSetActSpdCheck(value, feedbackSpeedCheckInterval);
                            Log.Add(new LogInfo(axisName, "cmmCfgSetActSpdCheck", string.Format("isFeedbackSpeedCheck = {0}", value), ret, LogLevel.CMD));
                            break;
                        case DevType.cEIP:
                            ret = cEIP.SafeNativeMethods.cemCfgActSpdCheck_Set(ID, value, feedbackSpeedCheckInterval);
                            Log.Add(new LogInfo(axisName, "cemCfgActSpdCheck_Set", string.Format("isFeedbackSpeedCheck = {0}", value), ret, LogLevel.CMD));
                            break;
                        default: break;
                    }
                    // Only the flag is cached on success; the interval field is left as it was. On
                    // other device types ret stays 0, so the flag is cached without a native call.
                    if (ret == 0) {
                        isFeedbackSpeedCheck = value;
                    }
                }
                catch (Exception ex) {
                    Log.Add(new LogInfo(axisName, "IsFeedbackSpeedCheck", ex));
                }
            }
        }
        /// <summary>엔코더 속도 체크 시간</summary>
        public int Input_SpeedCheckInterval {
            // Works like the Input_IsSpeedCheck getter with the same combined call, but snapshots
            // and logs the interval instead. The flag field is refreshed without a log entry.
            get {
                try {
                    int ret = 0;
                    feedbackSpeedCheckInterval_prv = feedbackSpeedCheckInterval;
                    switch (deviceType) {
                        case DevType.PCI_Pulse:
                            ret = CMM.SafeNativeMethods.cmmCfgGetActSpdCheck(ref isFeedbackSpeedCheck, ref feedbackSpeedCheckInterval);
                            if (feedbackSpeedCheckInterval_prv != feedbackSpeedCheckInterval) Log.Add(new LogInfo(axisName, "cmmCfgGetActSpdCheck", string.Format("feedbackSpeedCheckInterval = {0} → {1}", feedbackSpeedCheckInterval_prv, feedbackSpeedCheckInterval), ret, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.cEIP:
                            ret = cEIP.SafeNativeMethods.cemCfgActSpdCheck_Get(ID, ref isFeedbackSpeedCheck, ref feedbackSpeedCheckInterval);
                            if (feedbackSpeedCheckInterval_prv != feedbackSpeedCheckInterval) Log.Add(new LogInfo(axisName, "cmmCfgGetActSpdCheck", string.Format("feedbackSpeedCheckInterval = {0} → {1}", feedbackSpeedCheckInterval_prv, feedbackSpeedCheckInterval), ret, LogLevel.SETUPCHANGE));
                            break;
                        default: break;
                    }
                }
                catch (Exception ex) {
                    Log.Add(new LogInfo(axisName, "FeedbackSpeedCheckInterval", ex));
                }
                return feedbackSpeedCheckInterval;
            }
            // Sends the cached flag with the new interval. For example, flag 0 and value 50 send
            // (0, 50), so a read of either property beforehand keeps the flag current.
            set {
                try {
                    int ret = 0;
                    switch (deviceType) {
                        case DevType.PCI_Pulse:
                            ret = CMM.SafeNativeMethods.cmmCfgSetActSpdCheck(isFeedbackSpeedCheck, value);
                            Log.Add(new LogInfo(axisName, "cmmCfgSetActSpdCheck", string.Format("feedbackSpeedCheckInterval = {0}", value), ret, LogLevel.CMD));
                            break;
                        case DevType.cEIP:
                            ret = cEIP.SafeNativeMethods.cemCfgActSpdCheck_Set(ID, isFeedbackSpeedCheck, value);
                            Log.Add(new LogInfo(axisName, "cemCfgActSpdCheck_Set", string.Format("feedbackSpeedCheckInterval = {0}", value), ret, LogLevel.CMD));
                            break;
                        default: break;
                    }
                    // On any nonzero code the previous interval stays cached.
                    if (ret == 0) {
                        feedbackSpeedCheckInterval = value;
                    }
                }
                catch (Exception ex) {
                    Log.Add(new LogInfo(axisName, "feedbackSpeedCheckInterval", ex));
                }
            }
        }
        #endregion
        #region TouchProbe.Edge : {0 : 상승엣지, 1 : 하강엣지}
        /// <summary>TouchProbe Edge Option</summary>
        public int TouchProbe_Edge {
            // Only EtherCAT reads this setting, through the homing option table with
            // ecmHOID_TPROB_EDGE_SEL. The function returns the option value and reports its status
            // through ret by ref. Other types return the cached touchProbeEdge.
            get {
                try {
                    int ret = 0;
                    touchProbeEdge_prv = touchProbeEdge;
                    switch (deviceType) {
                        case DevType.EtherCAT:
                            touchProbeEdge = ecmHomeCfg_GetOption(motInfo.ID, ID, EEcmHomeOptID.ecmHOID_TPROB_EDGE_SEL, ref ret);
                            if (touchProbeEdge_prv != touchProbeEdge) Log.Add(new LogInfo(axisName, "ecmHomeCfg_GetOption", string.Format("netID = {0}. optionID = ecmHOID_TPROB_EDGE_SEL. touchProbeEdge = {1} → {2}", motInfo.ID, touchProbeEdge_prv, touchProbeEdge), ret, LogLevel.SETUPCHANGE));
                            break;
                        default: break;
                    }
                }
                catch (Exception ex) {
                    Log.Add(new LogInfo(axisName, "touchProbeEdge_Get", ex));
                }
                return touchProbeEdge;
            }
            // The EtherCAT setter reports its status only through ret by ref, so the cache update
            // below depends on that value. For every other type ret stays 0 and the value is
            // simply cached.
            set {
                try {
                    int ret = 0;
                    switch (deviceType) {
                        case DevType.EtherCAT:
                            ecmHomeCfg_SetOption(motInfo.ID, ID, EEcmHomeOptID.ecmHOID_TPROB_EDGE_SEL, value, ref ret);
                            Log.Add(new LogInfo(axisName, "ecmHomeCfg_SetOption", string.Format("netID = {0}. optionID = ecmHOID_TPROB_EDGE_SEL. touchProbeEdge = {1}", motInfo.ID, value), ret, LogLevel.ERROR));
                            break;
                        default: break;
                    }
                    if (ret == 0) {
                        touchProbeEdge = value;
                    }
                }
                catch (Exception ex) {
                    Log.Add(new LogInfo(axisName, "touchProbeEdge_Set", ex));
                }
            }
        }
        #endregion
        #region Absolute Position Data
        /// <summary>Absolute 값을 사용할지 여부</summary>
        public int Mode_Absolute {
            // Routing here uses the network types (RTEX, MLink3, SSCNET3, MLink2), not the pulse
            // or *_Slave types used by Output_Mode. A PCI_Pulse, cEIP or *_Slave axis therefore
            // returns the cached mode_Absolute.
            get {
                try {
                    int ret_E_NO_ERROR = 0;
                    mode_Absolute_prv = mode_Absolute;
                    switch (deviceType) {
                        case DevType.RTEX:
                            ret_E_NO_ERROR = RTEX.SafeNativeMethods.GnGetABSMode(motInfo.ID, ID, ref mode_Absolute);
                            if (mode_Absolute_prv != mode_Absolute) Log.Add(new LogInfo(axisName, "GnGetABSMode", string.Format("deviceID = {0}. absMode = {1} → {2}", motInfo.ID, mode_Absolute_prv, mode_Absolute), ret_E_NO_ERROR, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.MLink3:
                            // MLink3 is not queried: the cache is set to 1 on every read, so
                            // whatever the setter stored for MLink3 is replaced here, and no
                            // change is logged.
                            mode_Absolute = 1;
                            break;
                        case DevType.SSCNET3:
                            ret_E_NO_ERROR = SSCNET3.SafeNativeMethods.GnGetABSMode(motInfo.ID, ID, ref mode_Absolute);
                            if (mode_Absolute_prv != mode_Absolute) Log.Add(new LogInfo(axisName, "GnGetABSMode", string.Format("deviceID = {0}. absMode = {1} → {2}", motInfo.ID, mode_Absolute_prv, mode_Absolute), ret_E_NO_ERROR, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.MLink2:
                            ret_E_NO_ERROR = MLink2.SafeNativeMethods.GnGetABSMode(motInfo.ID, ID, ref mode_Absolute);
                            if (mode_Absolute_prv != mode_Absolute) Log.Add(new LogInfo(axisName, "GnGetABSMode", string.Format("deviceID = {0}. absMode = {1} → {2}", motInfo.ID, mode_Absolute_prv, mode_Absolute), ret_E_NO_ERROR, LogLevel.SETUPCHANGE));
                            break;
                        // EtherCAT has no absolute-mode call here and keeps the cached value.
                        case DevType.EtherCAT:
                            break;
                        default: break;
                    }
                }
                catch (Exception ex) {
                    Log.Add(new LogInfo(axisName, "absMode_Get", ex));
                }
                return mode_Absolute;
            }
            // RTEX, SSCNET3 and MLink2 write through GnSetABSMode. MLink3 and EtherCAT make no
            // call, so ret_E_NO_ERROR stays 0 and the value is cached; for MLink3 the next read
            // sets it back to 1.
            set {
                try {
                    int ret_E_NO_ERROR = 0;
                    switch (deviceType) {
                        case DevType.RTEX:
                            ret_E_NO_ERROR = RTEX.SafeNativeMethods.GnSetABSMode(motInfo.ID, ID, value);
                            Log.Add(new LogInfo(axisName, "GnSetABSMode", string.Format("deviceID = {0}. absMode = {1}", motInfo.ID, value), ret_E_NO_ERROR, LogLevel.ERROR));
                            break;
                        case DevType.MLink3:
                            break;
                        case DevType.SSCNET3:
                            ret_E_NO_ERROR = SSCNET3.SafeNativeMethods.GnSetABSMode(motInfo.ID, ID, value);
                            Log.Add(new LogInfo(axisName, "GnSetABSMode", string.Format("deviceID = {0}. absMode = {1}", motInfo.ID, value), ret_E_NO_ERROR, LogLevel.ERROR));
                            break;
                        case DevType.MLink2:
                            ret_E_NO_ERROR = MLink2.SafeNativeMethods.GnSetABSMode(motInfo.ID, ID, value);
                            Log.Add(new LogInfo(axisName, "GnSetABSMode", string.Format("deviceID = {0}. absMode = {1}", motInfo.ID, value), ret_E_NO_ERROR, LogLevel.ERROR));
                            break;
                        case DevType.EtherCAT:
                            break;
                        default: break;
                    }
                    if (ret_E_NO_ERROR == 0) {
                        mode_Absolute = value;
                    }
                }
                catch (Exception ex) {
                    Log.Add(new LogInfo(axisName, "absMode_Set", ex));
                }
            }
        }
        #endregion
        #region PositionCorrection
        /// <summary>포지션 보정 Enable/Disable</summary>
        public int PosCorr_Enable {
            // The backing field is a bool that the EtherCAT call fills from its return value, with
            // the call status coming back through retVal by ref. The property turns the bool into
            // an int on the way out.
            get {
                try {
                    int retVal = 0;
                    enable_PosCorrection_prv = enable_PosCorrection;
                    switch (deviceType) {
                        case DevType.EtherCAT:
                            enable_PosCorrection = ecmSxCfg_PosCorr_GetEnable(motInfo.ID, ID, ref retVal);
                            if (enable_PosCorrection_prv != enable_PosCorrection) Log.Add(new LogInfo(axisName, "ecmSxCfg_PosCorr_GetEnable", string.Format("netID = {0}. axisID = {1}. posCorrEnable = {2} → {3}. ", motInfo.ID, ID, enable_PosCorrection_prv, enable_PosCorrection), retVal, LogLevel.SETUPCHANGE));
                            break;
                        default: break;
                    }
                }
                catch (Exception ex) {
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_PosCorr_GetEnable", ex));
                }
                // true maps to 1 and false to 0, so this getter never returns any other number.
                return enable_PosCorrection ? 1 : 0;
            }
            // Only an exact 1 enables correction. Any other int, for example 2 or -1, is sent as
            // false and cached as false, so a later read returns 0.
            set {
                try {
                    int retVal = 0;
                    switch (deviceType) {
                        case DevType.EtherCAT:
                            ecmSxCfg_PosCorr_SetEnable(motInfo.ID, ID, (value == 1) ? true : false, ref retVal);
                            Log.Add(new LogInfo(axisName, "ecmSxCfg_PosCorr_SetEnable", string.Format("netID = {0}. axisID = {1}. isEnable = {2}", motInfo.ID, ID, value), retVal, LogLevel.ERROR));
                            break;
                        default: break;
                    }
                    // For non-EtherCAT types retVal stays 0 and the flag is cached without a
                    // native call.
                    if (retVal == 0) {
                        enable_PosCorrection = (value == 1) ? true : false;
                    }
                }
                catch (Exception ex) {
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_PosCorr_SetEnable", ex));
                }
            }
        }
        #endregion

        #region Home.Mode
        /// <summary>Homing에서 필요한 설정</summary>
        public int Home_Mode {
            // Each device family reads a different amount of homing data. PCI_Pulse also fills
            // home_EzCount, home_EscapeDistance and home_Offset, and cEIP adds home_Direction. The
            // RTEX, MLink3, SSCNET3 and MLink2 types read only the mode, with a fixed 0 argument,
            // while the *_Slave types also fill direction, EzCount and offset. Only a change in
            // the mode produces a log entry, even when the other fields change.
            get {
                try {
                    int ret = 0;
                    home_Mode_prv = home_Mode;
                    switch (deviceType) {
                        case DevType.PCI_Pulse:
                            ret = CMM.SafeNativeMethods.cmmHomeGetConfig(ID, ref home_Mode, ref home_EzCount, ref home_EscapeDistance, ref home_Offset);
                            if (home_Mode_prv != home_Mode) Log.Add(new LogInfo(axisName, "cmmHomeGetConfig", string.Format("homeMode = {0} → {1}. homeEzCount = {2}. homeEscapeDistance = {3}. homeOffset = {4}", home_Mode_prv, home_Mode, home_EzCount, home_EscapeDistance, home_Offset), ret, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.cEIP:
                            ret = cEIP.SafeNativeMethods.cemHomeConfig_Get(ID, ref home_Mode, ref home_Direction, ref home_EzCount, ref home_EscapeDistance, ref home_Offset);
                            if (home_Mode_prv != home_Mode) Log.Add(new LogInfo(axisName, "cemHomeConfig_Get", string.Format("homeMode = {0} → {1}. homeDir = {2}. homeEzCount = {3}. homeEscapeDistance = {4}. homeOffset = {5}", home_Mode_prv, home_Mode, home_Direction, home_EzCount, home_EscapeDistance, home_Offset), ret, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.RTEX:
                            ret = RTEX.SafeNativeMethods.HomeGetConfig(motInfo.ID, ID, 0, ref home_Mode);
                            if (home_Mode_prv != home_Mode) Log.Add(new LogInfo(axisName, "HomeGetConfig", string.Format("deviceID = {0}. homeMode = {1} → {2}", motInfo.ID, home_Mode_prv, home_Mode), ret, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.MLink3:
                            ret = MLink3.SafeNativeMethods.HomeGetConfig(motInfo.ID, ID, 0, ref home_Mode);
                            if (home_Mode_prv != home_Mode) Log.Add(new LogInfo(axisName, "HomeGetConfig", string.Format("deviceID = {0}. homeMode = {1} → {2}", motInfo.ID, home_Mode_prv, home_Mode), ret, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.SSCNET3:
                            ret = SSCNET3.SafeNativeMethods.HomeGetConfig(motInfo.ID, ID, 0, ref home_Mode);
                            if (home_Mode_prv != home_Mode) Log.Add(new LogInfo(axisName, "HomeGetConfig", string.Format("deviceID = {0}. homeMode = {1} → {2}", motInfo.ID, home_Mode_prv, home_Mode), ret, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.MLink2:
                            ret = MLink2.SafeNativeMethods.HomeGetConfig(motInfo.ID, ID, 0, ref home_Mode);
                            if (home_Mode_prv != home_Mode) Log.Add(new LogInfo(axisName, "HomeGetConfig", string.Format("deviceID = {0}. homeMode = {1} → {2}", motInfo.ID, home_Mode_prv, home_Mode), ret, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.EtherCAT:
                            // Only non-slave EtherCAT axes are read. A slave-mode axis returns the
                            // cached home_Mode, which only the setter's SDO branch updates.
                            if (!info.isSlave) {
                                home_Mode = ecmHomeCfg_GetMode(motInfo.ID, ID, ref ret);
                                if (home_Mode_prv != home_Mode) Log.Add(new LogInfo(axisName, "ecmHomeCfg_GetMode", string.Format("netID = {0}. homeMode = {1} → {2}", motInfo.ID, home_Mode_prv, home_Mode), ret, LogLevel.SETUPCHANGE));
                            }
                            break;
                        case DevType.ML2_Slave:
                            // The slave calls write the escape distance into tempInt, not
                            // home_EscapeDistance, so that field keeps its earlier value for these
                            // types; here tempInt only feeds the log message.
                            ret = MLink2.SafeNativeMethods.PmHomeGetConfig(motInfo.ID, info.nodeID, ID, ref home_Mode, ref home_Direction, ref home_EzCount, ref tempInt, ref home_Offset);
                            if (home_Mode_prv != home_Mode) Log.Add(new LogInfo(axisName, "PmHomeGetConfig", string.Format("deviceID = {0}. nodeID = {1}. homeMode = {2} → {3}. homeDir = {4}. homeEzCount = {5}. homeEscapeDistance = {6}. homeOffset = {7}", motInfo.ID, info.nodeID, home_Mode_prv, home_Mode, home_Direction, home_EzCount, tempInt, home_Offset), ret, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML3_Slave:
                            ret = MLink3.SafeNativeMethods.PmHomeGetConfig(motInfo.ID, info.nodeID, ID, ref home_Mode, ref home_Direction, ref home_EzCount, ref tempInt, ref home_Offset);
                            if (home_Mode_prv != home_Mode) Log.Add(new LogInfo(axisName, "PmHomeGetConfig", string.Format("deviceID = {0}. nodeID = {1}. homeMode = {2} → {3}. homeDir = {4}. homeEzCount = {5}. homeEscapeDistance = {6}. homeOffset = {7}", motInfo.ID, info.nodeID, home_Mode_prv, home_Mode, home_Direction, home_EzCount, tempInt, home_Offset), ret, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.RT_Slave:
                            ret = RTEX.SafeNativeMethods.PmHomeGetConfig(motInfo.ID, info.nodeID, ID, ref home_Mode, ref home_Direction, ref home_EzCount, ref tempInt, ref home_Offset);
                            if (home_Mode_prv != home_Mode) Log.Add(new LogInfo(axisName, "PmHomeGetConfig", string.Format("deviceID = {0}. nodeID = {1}. homeMode = {2} → {3}. homeDir = {4}. homeEzCount = {5}. homeEscapeDistance = {6}. homeOffset = {7}", motInfo.ID, info.nodeID, home_Mode_prv, home_Mode, home_Direction, home_EzCount, tempInt, home_Offset), ret, LogLevel.SETUPCHANGE));
                            break;
                        default: break;
                    }
                }
                catch (Exception ex) {
                    Log.Add(new LogInfo(axisName, "homeMode_Get", ex));
                }
                return home_Mode;
            }
            // Most branches send the cached homing fields (direction, EzCount, escape distance,
            // offset) along with the new mode, so whatever those fields hold when the setter runs
            // is written back with it. On PCI_Pulse and cEIP, a read of Home_Mode beforehand
            // refreshes them from the device.
            set {
                try {
                    int retVal = 0;
                    switch (deviceType) {
                        case DevType.PCI_Pulse:
                            retVal = CMM.SafeNativeMethods.cmmHomeSetConfig(ID, value, home_EzCount, home_EscapeDistance, home_Offset);
                            Log.Add(new LogInfo(axisName, "cmmHomeSetConfig", string.Format("homeMode = {0}. homeEzCount = {1}. homeEscapeDistance = {2}. homeOffset = {3}", value, home_EzCount, home_EscapeDistance, home_Offset), retVal, LogLevel.ERROR));
                            break;
                        case DevType.cEIP:
                            retVal = cEIP.SafeNativeMethods.cemHomeConfig_Set(ID, value, home_Direction, home_EzCount, home_EscapeDistance, home_Offset);
                            Log.Add(new LogInfo(axisName, "cemHomeConfig_Set", string.Format("homeMode = {0}. homeDir = {1}. homeEzCount = {2}. homeEscapeDistance = {3}. homeOffset = {4}", value, home_Direction, home_EzCount, home_EscapeDistance, home_Offset), retVal, LogLevel.ERROR));
                            break;
                        case DevType.RTEX:
                            // The network types send only the mode, with the same fixed 0 argument
                            // as the getter; no other homing field is passed.
                            retVal = RTEX.SafeNativeMethods.HomeSetConfig(motInfo.ID, ID, 0, value);
                            Log.Add(new LogInfo(axisName, "HomeSetConfig", string.Format("deviceID = {0}. homeMode = {1}", motInfo.ID, value), retVal, LogLevel.ERROR));
                            break;
                        case DevType.MLink3:
                            retVal = MLink3.SafeNativeMethods.HomeSetConfig(motInfo.ID, ID, 0, value);
                            Log.Add(new LogInfo(axisName, "HomeSetConfig", string.Format("deviceID = {0}. homeMode = {1}", motInfo.ID, value), retVal, LogLevel.ERROR));
                            break;
                        case DevType.SSCNET3:
                            retVal = SSCNET3.SafeNativeMethods.HomeSetConfig(motInfo.ID, ID, 0, value);
                            Log.Add(new LogInfo(axisName, "HomeSetConfig", string.Format("deviceID = {0}. homeMode = {1}", motInfo.ID, value), retVal, LogLevel.ERROR));
                            break;
                        case DevType.MLink2:
                            retVal = MLink2.SafeNativeMethods.HomeSetConfig(motInfo.ID, ID, 0, value);
                            Log.Add(new LogInfo(axisName, "HomeSetConfig", string.Format("deviceID = {0}. homeMode = {1}", motInfo.ID, value), retVal, LogLevel.ERROR));
                            break;
                        case DevType.EtherCAT:
                            if (!info.isSlave) {
                                ecmHomeCfg_SetMode(motInfo.ID, ID, value, ref retVal);
                                Log.Add(new LogInfo(axisName, "ecmHomeCfg_SetMode", string.Format("netID = {0}. homeMode = {1}", motInfo.ID, value), retVal, LogLevel.ERROR));
                            }
                            else {
                                // While connectState is 0 the setter returns before writing and
                                // before the cache update, so home_Mode keeps its old value.
                                // connectState is cleared when an EtherCAT slave SDO write in
                                // these setters returns -5020.
                                if (connectState == 0) return;
                                int wData = value;
                                // The object index steps by 2048 (0x800) for each indexOnSlave:
                                // index 0 uses 0x6098 and index 1 uses 0x6898, both at subindex
                                // 0x00. Unlike the output-mode write, this one is logged at
                                // SETUPCHANGE.
                                ecSlv_WriteCoeSdo(motInfo.ID, info.physAddr, 0x6098 + 2048 * indexOnSlave, 0x00, 0x00, 2, ref wData, ref retVal, LogLevel.SETUPCHANGE);
                                if (retVal == -5020) connectState = 0;
                            }
                            break;
                        case DevType.ML2_Slave:
                            // The escape distance goes through an (int) cast for the slave calls,
                            // while the log message shows the field without the cast.
                            retVal = MLink2.SafeNativeMethods.PmHomeSetConfig(motInfo.ID, info.nodeID, ID, value, home_Direction, home_EzCount, (int)home_EscapeDistance, home_Offset);
                            Log.Add(new LogInfo(axisName, "PmHomeSetConfig", string.Format("deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3}. homeEzCount = {4}. homeEscapeDistance = {5}. homeOffset = {6}", motInfo.ID, info.nodeID, value, home_Direction, home_EzCount, home_EscapeDistance, home_Offset), retVal, LogLevel.ERROR));
                            break;
                        case DevType.ML3_Slave:
                            retVal = MLink3.SafeNativeMethods.PmHomeSetConfig(motInfo.ID, info.nodeID, ID, value, home_Direction, home_EzCount, (int)home_EscapeDistance, home_Offset);
                            Log.Add(new LogInfo(axisName, "PmHomeSetConfig", string.Format("deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3}. homeEzCount = {4}. homeEscapeDistance = {5}. homeOffset = {6}", motInfo.ID, info.nodeID, value, home_Direction, home_EzCount, home_EscapeDistance, home_Offset), retVal, LogLevel.ERROR));
                            break;
                        case DevType.RT_Slave:
                            retVal = RTEX.SafeNativeMethods.PmHomeSetConfig(motInfo.ID, info.nodeID, ID, value, home_Direction, home_EzCount, (int)home_EscapeDistance, home_Offset);
                            Log.Add(new LogInfo(axisName, "PmHomeSetConfig", string.Format("deviceID = {0}. nodeID = {1}. homeMode = {2}. homeDir = {3}. homeEzCount = {4}. homeEscapeDistance = {5}. homeOffset = {6}", motInfo.ID, info.nodeID, value, home_Direction, home_EzCount, home_EscapeDistance, home_Offset), retVal, LogLevel.ERROR));
                            break;
                        default: break;
                    }
                    // Every branch reaches this point except the early return above. A nonzero
                    // retVal leaves home_Mode unchanged, and types with no case cache the value
                    // with no native call.
                    if (retVal == 0) {
                        home_Mode = value;
                    }
                }
                catch (Exception ex) {
                    // If a native call throws, the cache update is skipped and the exception is
                    // only logged.
                    Log.Add(new LogInfo(axisName, "homeMode_Set", ex));
                }
            }
        }
        #endregion
    }
}
