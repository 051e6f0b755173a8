/*
 * Exposes the ring-counter settings of one axis as five properties that read from and write to the
 * native motion library that matches deviceType. Every getter except RingCounter_Target's first
 * saves the cached field into a _prv copy. It then calls the device-specific get function, which
 * fills the cached fields by ref, logs a SETUPCHANGE entry when a compared value differs from its
 * _prv copy, and returns the cached field. Each setter calls the matching set function with the
 * new value plus the cached values of the other ring settings, logs the call with its return code,
 * and updates its own cache only when that code is 0. Because setters resend the cached enable
 * flag, target, minimum and maximum, those fields need to hold current values before a setter
 * runs, and the getters are what refresh them. Exceptions raised inside each try block are caught
 * and logged, and the getter then returns whatever is cached.
 */
using System;

namespace ElvaVia
{
    public partial class Info_Axis : IDisposable
    {
        /// <summary>
        /// Ring-counter on/off flag held as an int. The EtherCAT path maps it to and from a bool
        /// with 1 as enabled, while the other device types pass the int straight to the native
        /// call. On every device type except EtherCAT and RTEX, the getter also refreshes
        /// ringCounter_Max as a side effect, and on MLink2, MLink3 and SSCNET3 it refreshes
        /// ringCounter_Min too, but it logs only a change of the enable flag.
        /// </summary>
        public int RingCounter_Enable
        {
            // Queries the device on every access, so each read of this property costs one native
            // call.
            get
            {
                try
                {
                    int retValue = 0;
                    // Snapshot taken before the native call overwrites ringCounter_Enable by ref,
                    // so the comparison below can tell a real change from a repeated poll and
                    // keeps unchanged reads out of the log.
                    ringCounter_Enable_prv = ringCounter_Enable;
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            // The CMM call returns the maximum as a double through
                            // ringCounter_Max_double, and the next line truncates it toward zero
                            // into the int cache, so 3600.7 becomes 3600. retValue is not checked,
                            // so whatever the ref parameters hold after the call is kept.
                            retValue = CMM.SafeNativeMethods.cmmCfgGetRingCntr(this.ID, ringCounter_Target, ref ringCounter_Enable, ref ringCounter_Max_double);
                            ringCounter_Max = (int)ringCounter_Max_double;
                            if (ringCounter_Enable_prv != ringCounter_Enable) { Log.Add(new LogInfo(axisName, "cmmCfgGetRingCntr", $"TargCntr = {ringCounter_Target}. isEnable = {ringCounter_Enable_prv} → {ringCounter_Enable}, CntMax = {ringCounter_Max}", retValue, LogLevel.SETUPCHANGE)); }
                            break;
                        case DevType.cEIP:
                            retValue = cEIP.SafeNativeMethods.cemCfgRingCntr_Get(this.ID, ringCounter_Target, ref ringCounter_Enable, ref ringCounter_Max_double);
                            ringCounter_Max = (int)ringCounter_Max_double;
                            if (ringCounter_Enable_prv != ringCounter_Enable) { Log.Add(new LogInfo(axisName, "cemCfgRingCntr_Get", $"TargCntr = {ringCounter_Target}. isEnable = {ringCounter_Enable_prv} → {ringCounter_Enable}, CntMax = {ringCounter_Max}", retValue, LogLevel.SETUPCHANGE)); }
                            break;
                        // RTEX makes no call, so the getter returns the cached flag unchanged.
                        case DevType.RTEX: break;
                        case DevType.MLink3:
                            // These calls take motInfo.ID and this.ID instead of a target counter
                            // and also return a minimum, so ringCounter_Min is refreshed here and
                            // resent later by the setters in this group.
                            retValue = MLink3.SafeNativeMethods.CfgGetRingCntr(motInfo.ID, this.ID, ref ringCounter_Enable, ref ringCounter_Min, ref ringCounter_Max);
                            if (ringCounter_Enable_prv != ringCounter_Enable) { Log.Add(new LogInfo(axisName, "CfgGetRingCntr", $"deviceID = {motInfo.ID}. isEnable = {ringCounter_Enable_prv} → {ringCounter_Enable}. RinMinCntr = {ringCounter_Min}. RingMaxCntr = {ringCounter_Max}", retValue, LogLevel.SETUPCHANGE)); }
                            break;
                        case DevType.SSCNET3:
                            retValue = SSCNET3.SafeNativeMethods.CfgGetRingCntr(motInfo.ID, this.ID, ref ringCounter_Enable, ref ringCounter_Min, ref ringCounter_Max);
                            if (ringCounter_Enable_prv != ringCounter_Enable) { Log.Add(new LogInfo(axisName, "CfgGetRingCntr", $"deviceID = {motInfo.ID}. isEnable = {ringCounter_Enable_prv} → {ringCounter_Enable}. RinMinCntr = {ringCounter_Min}. RingMaxCntr = {ringCounter_Max}", retValue, LogLevel.SETUPCHANGE)); }
                            break;
                        case DevType.MLink2:
                            retValue = MLink2.SafeNativeMethods.CfgGetRingCntr(motInfo.ID, this.ID, ref ringCounter_Enable, ref ringCounter_Min, ref ringCounter_Max);
                            if (ringCounter_Enable_prv != ringCounter_Enable) { Log.Add(new LogInfo(axisName, "CfgGetRingCntr", $"deviceID = {motInfo.ID}. isEnable = {ringCounter_Enable_prv} → {ringCounter_Enable}. RinMinCntr = {ringCounter_Min}. RingMaxCntr = {ringCounter_Max}", retValue, LogLevel.SETUPCHANGE)); }
                            break;
                        case DevType.EtherCAT:
                            // The EtherCAT function returns a bool and reports its status through
                            // retValue by ref. True is stored as 1 and false as 0, so this path
                            // yields no other number.
                            ringCounter_Enable = EtherCAT.SafeNativeMethods.ecmSxCfg_Ring_GetEnable(motInfo.ID, this.ID, ref retValue) ? 1 : 0;
                            if (ringCounter_Enable_prv != ringCounter_Enable) { Log.Add(new LogInfo(axisName, "ecmSxCfg_Ring_GetEnable", $"netID = {motInfo.ID}. isEnable = {ringCounter_Enable_prv}  → {ringCounter_Enable}", retValue, LogLevel.SETUPCHANGE)); }
                            break;
                        case DevType.ML2_Slave:
                            // Slave types address the axis through motInfo.ID, info.nodeID and
                            // this.ID and select the counter with ringCounter_Target, so the flag
                            // and maximum read here belong to whichever counter the cached target
                            // names.
                            retValue = MLink2.SafeNativeMethods.PmCfgGetRingCntr(motInfo.ID, info.nodeID, this.ID, ringCounter_Target, ref ringCounter_Enable, ref ringCounter_Max);
                            if (ringCounter_Enable_prv != ringCounter_Enable) { Log.Add(new LogInfo(axisName, "PmCfgGetRingCntr", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. ringTarget = {ringCounter_Target}. ringEnable = {ringCounter_Enable_prv} → {ringCounter_Enable}. ringMax = {ringCounter_Max}", retValue, LogLevel.SETUPCHANGE)); }
                            break;
                        case DevType.ML3_Slave:
                            retValue = MLink3.SafeNativeMethods.PmCfgGetRingCntr(motInfo.ID, info.nodeID, this.ID, ringCounter_Target, ref ringCounter_Enable, ref ringCounter_Max);
                            if (ringCounter_Enable_prv != ringCounter_Enable) { Log.Add(new LogInfo(axisName, "PmCfgGetRingCntr", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. ringTarget = {ringCounter_Target}. ringEnable = {ringCounter_Enable_prv} → {ringCounter_Enable}. ringMax = {ringCounter_Max}", retValue, LogLevel.SETUPCHANGE)); }
                            break;
                        case DevType.RT_Slave:
                            retValue = RTEX.SafeNativeMethods.PmCfgGetRingCntr(motInfo.ID, info.nodeID, this.ID, ringCounter_Target, ref ringCounter_Enable, ref ringCounter_Max);
                            if (ringCounter_Enable_prv != ringCounter_Enable) { Log.Add(new LogInfo(axisName, "PmCfgGetRingCntr", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. ringTarget = {ringCounter_Target}. ringEnable = {ringCounter_Enable_prv} → {ringCounter_Enable}. ringMax = {ringCounter_Max}", retValue, LogLevel.SETUPCHANGE)); }
                            break;
                    }
                }
                catch (Exception e) { Log.Add(new LogInfo(axisName, "RingEnable_Get", e)); }
                // When an exception occurs, or for a device type with no case, this returns the
                // last cached value rather than a fresh read.
                return ringCounter_Enable;
            }
            // Sends the new flag together with the cached ringCounter_Target, ringCounter_Min and
            // ringCounter_Max, so those should be read or set first. Otherwise the cached target,
            // minimum and maximum are written back to the device along with the flag.
            set
            {
                try
                {
                    int retValue = 0;
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            // The write is logged with its return code on every call, whether the
                            // code is 0 or not.
                            retValue = CMM.SafeNativeMethods.cmmCfgSetRingCntr(this.ID, ringCounter_Target, value, ringCounter_Max);
                            Log.Add(new LogInfo(axisName, "cmmCfgSetRingCntr", $"TargCntr = {ringCounter_Target}. isEnable = {value}, CntMax = {ringCounter_Max}", retValue, LogLevel.ERROR));
                            break;
                        case DevType.cEIP:
                            retValue = cEIP.SafeNativeMethods.cemCfgRingCntr_Set(this.ID, ringCounter_Target, value, ringCounter_Max);
                            Log.Add(new LogInfo(axisName, "cemCfgRingCntr_Set", $"TargCntr = {ringCounter_Target}. isEnable = {value}, CntMax = {ringCounter_Max}", retValue, LogLevel.ERROR));
                            break;
                        // RTEX makes no call and leaves retValue at 0, so the check below still
                        // copies value into the cache. Any device type with no case takes the same
                        // path.
                        case DevType.RTEX: break;
                        case DevType.MLink3:
                            retValue = MLink3.SafeNativeMethods.CfgSetRingCntr(motInfo.ID, this.ID, value, ringCounter_Min, ringCounter_Max);
                            Log.Add(new LogInfo(axisName, "CfgSetRingCntr", $"deviceID = {motInfo.ID}. isEnable = {value}. RinMinCntr = {ringCounter_Min}. RingMaxCntr = {ringCounter_Max}", retValue, LogLevel.ERROR));
                            break;
                        case DevType.SSCNET3:
                            retValue = SSCNET3.SafeNativeMethods.CfgSetRingCntr(motInfo.ID, this.ID, value, ringCounter_Min, ringCounter_Max);
                            Log.Add(new LogInfo(axisName, "CfgSetRingCntr", $"deviceID = {motInfo.ID}. isEnable = {value}. RinMinCntr = {ringCounter_Min}. RingMaxCntr = {ringCounter_Max}", retValue, LogLevel.ERROR));
                            break;
                        case DevType.MLink2:
                            retValue = MLink2.SafeNativeMethods.CfgSetRingCntr(motInfo.ID, this.ID, value, ringCounter_Min, ringCounter_Max);
                            Log.Add(new LogInfo(axisName, "CfgSetRingCntr", $"deviceID = {motInfo.ID}. isEnable = {value}. RinMinCntr = {ringCounter_Min}. RingMaxCntr = {ringCounter_Max}", retValue, LogLevel.ERROR));
                            break;
                        case DevType.EtherCAT:
                            // Only a value of 1 is sent as true; 0 or any other number is sent as
                            // false, while the cache below stores value exactly as given.
                            EtherCAT.SafeNativeMethods.ecmSxCfg_Ring_SetEnable(motInfo.ID, this.ID, value == 1, ref retValue);
                            Log.Add(new LogInfo(axisName, "ecmSxCfg_Ring_SetEnable", $"netID = {motInfo.ID}. isEnable = {value}", retValue, LogLevel.ERROR));
                            break;
                        case DevType.ML2_Slave:
                            retValue = MLink2.SafeNativeMethods.PmCfgSetRingCntr(motInfo.ID, info.nodeID, this.ID, ringCounter_Target, value, ringCounter_Max);
                            Log.Add(new LogInfo(axisName, "PmCfgSetRingCntr", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. ringTarget = {ringCounter_Target}. ringEnable = {value}. ringMax = {ringCounter_Max}", retValue, LogLevel.ERROR));
                            break;
                        case DevType.ML3_Slave:
                            retValue = MLink3.SafeNativeMethods.PmCfgSetRingCntr(motInfo.ID, info.nodeID, this.ID, ringCounter_Target, value, ringCounter_Max);
                            Log.Add(new LogInfo(axisName, "PmCfgSetRingCntr", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. ringTarget = {ringCounter_Target}. ringEnable = {value}. ringMax = {ringCounter_Max}", retValue, LogLevel.ERROR));
                            break;
                        case DevType.RT_Slave:
                            retValue = RTEX.SafeNativeMethods.PmCfgSetRingCntr(motInfo.ID, info.nodeID, this.ID, ringCounter_Target, value, ringCounter_Max);
                            Log.Add(new LogInfo(axisName, "PmCfgSetRingCntr", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. ringTarget = {ringCounter_Target}. ringEnable = {value}. ringMax = {ringCounter_Max}", retValue, LogLevel.ERROR));
                            break;
                    }
                    // The cache changes only on a return code of 0, and any other code leaves the
                    // previous flag in place.
                    if (retValue== 0)
                    {
                        ringCounter_Enable = value;
                    }
                }
                catch (Exception e) { Log.Add(new LogInfo(axisName, "RingEnable_Set", e)); }
            }
        }

        /// <summary>
        /// Absolute-mode flag for the EtherCAT ring. Other device types make no call, so the getter
        /// returns the cached flag and the setter stores value directly.
        /// </summary>
        public bool RingCounter_AbsMode
        {
            get
            {
                try
                {
                    int retValue = 0;
                    ringCounter_AbsMode_prv = ringCounter_AbsMode;
                    switch (deviceType)
                    {
                        case DevType.EtherCAT:
                            // GetPosRangeEx returns the position range, which is truncated to int
                            // into ringCounter_Max, and fills ringCounter_AbsMode by ref. Reading
                            // this property therefore also refreshes the EtherCAT maximum.
                            ringCounter_Max = (int)EtherCAT.SafeNativeMethods.ecmSxCfg_Ring_GetPosRangeEx(motInfo.ID, this.ID, ref ringCounter_AbsMode, ref retValue);
                            if (ringCounter_Max_prv != ringCounter_Max) { Log.Add(new LogInfo(axisName, "ecmSxCfg_Ring_GetPosRangeEx", $"netID = {motInfo.ID}. posRange = {ringCounter_Max_prv} → {ringCounter_Max}, IsAbsMode = {ringCounter_AbsMode}", retValue, LogLevel.SETUPCHANGE)); }
                            break;
                    }
                }
                catch (Exception e) { Log.Add(new LogInfo(axisName, "RingCounter_AbsMode_Get", e)); }
                // Returns the cached flag when the read throws or the device is not EtherCAT.
                return ringCounter_AbsMode;
            }
            set
            {
                try
                {
                    int retValue = 0;
                    switch (deviceType)
                    {
                        case DevType.EtherCAT:
                            // The position range is resent from the cached ringCounter_Max
                            // together with the new mode, so RingCounter_Max should be read or set
                            // before changing the mode, or the cached range is written as is.
                            EtherCAT.SafeNativeMethods.ecmSxCfg_Ring_SetPosRangeEx(motInfo.ID, this.ID, ringCounter_Max, value, ref retValue);
                            Log.Add(new LogInfo(axisName, "ecmSxCfg_Ring_SetPosRangeEx", $"netID = {motInfo.ID}. posRange = {ringCounter_Max}, IsAbsMode = {value}", retValue, LogLevel.ERROR));
                            break;
                    }
                    // As in the other setters, a nonzero code leaves the cached mode unchanged.
                    if (retValue == 0)
                    {
                        ringCounter_AbsMode = value;
                    }
                }
                catch (Exception e) { Log.Add(new LogInfo(axisName, "ringCounter_AbsMode_Set", e)); }
            }
        }

        /// <summary>
        /// Ring direction mode, handled only for EtherCAT. The int is passed to and from the native
        /// call unchanged, and other device types only read or write the cache.
        /// </summary>
        public int RingCounter_Direction
        {
            get
            {
                try
                {
                    int retValue = 0;
                    ringCounter_Direction_prv = ringCounter_Direction;
                    switch (deviceType)
                    {
                        case DevType.EtherCAT:
                            // The direction arrives as the return value, while the status code
                            // arrives through retValue by ref. The snapshot above lets the log
                            // record only actual changes.
                            ringCounter_Direction = EtherCAT.SafeNativeMethods.ecmSxCfg_Ring_GetDirMode(motInfo.ID, this.ID, ref retValue);
                            if (ringCounter_Direction_prv != ringCounter_Direction) { Log.Add(new LogInfo(axisName, "ecmSxCfg_Ring_GetDirMode", $"netID = {motInfo.ID}. ringDirection = {ringCounter_Direction_prv} → {ringCounter_Direction}", retValue, LogLevel.SETUPCHANGE)); }
                            break;
                    }
                }
                catch (Exception e) { Log.Add(new LogInfo(axisName, "RingDirection_Get", e)); }
                return ringCounter_Direction;
            }
            set
            {
                try
                {
                    int retValue = 0;
                    switch (deviceType)
                    {
                        case DevType.EtherCAT:
                            // The status code comes back through retValue by ref, not as a return
                            // value, and the check below uses it.
                            EtherCAT.SafeNativeMethods.ecmSxCfg_Ring_SetDirMode(motInfo.ID, this.ID, value, ref retValue);
                            Log.Add(new LogInfo(axisName, "ecmSxCfg_Ring_SetDirMode", $"netID = {motInfo.ID}. ringDirection = {value}", retValue, LogLevel.ERROR));
                            break;
                    }
                    // A nonzero code leaves the cached direction as it was.
                    if (retValue == 0)
                    {
                        ringCounter_Direction = value;
                    }
                }
                catch (Exception e) { Log.Add(new LogInfo(axisName, "RingDirection_Set", e)); }
            }
        }

/// <summary>
/// Selects which counter the PCI_Pulse, cEIP and slave paths address, and those getters pass it to
/// the device on every read.
/// </summary>
public int RingCounter_Target
        {
            // Returns only the cached field and never queries the device, so it reflects the last
            // value the setter stored.
            get { return ringCounter_Target; }
            set
            {
                try
                {
                    int retValue = 0;
                    // Only device types whose native functions take a target counter are listed.
                    // For MLink2, MLink3, SSCNET3, EtherCAT and RTEX, no call is made, retValue
                    // stays 0, and the new target is just cached.
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            // The cached enable flag and maximum are written along with the new
                            // target, so they should already hold the values meant for that
                            // counter.
                            retValue = CMM.SafeNativeMethods.cmmCfgSetRingCntr(this.ID, value, ringCounter_Enable, ringCounter_Max);
                            Log.Add(new LogInfo(axisName, "cmmCfgSetRingCntr", $"TargCntr = {value}. isEnable = {ringCounter_Enable}, CntMax = {ringCounter_Max}", retValue, LogLevel.ERROR));
                            break;
                        case DevType.cEIP:
                            retValue = cEIP.SafeNativeMethods.cemCfgRingCntr_Set(this.ID, value, ringCounter_Enable, ringCounter_Max);
                            Log.Add(new LogInfo(axisName, "cemCfgRingCntr_Set", $"TargCntr = {value}. isEnable = {ringCounter_Enable}, CntMax = {ringCounter_Max}", retValue, LogLevel.ERROR));
                            break;
                        case DevType.ML2_Slave:
                            retValue = MLink2.SafeNativeMethods.PmCfgSetRingCntr(motInfo.ID, info.nodeID, this.ID, value, ringCounter_Enable, ringCounter_Max);
                            Log.Add(new LogInfo(axisName, "PmCfgSetRingCntr", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. ringTarget = {value}. ringEnable = {ringCounter_Enable}. ringMax = {ringCounter_Max}", retValue, LogLevel.ERROR));
                            break;
                        case DevType.ML3_Slave:
                            retValue = MLink3.SafeNativeMethods.PmCfgSetRingCntr(motInfo.ID, info.nodeID, this.ID, value, ringCounter_Enable, ringCounter_Max);
                            Log.Add(new LogInfo(axisName, "PmCfgSetRingCntr", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. ringTarget = {value}. ringEnable = {ringCounter_Enable}. ringMax = {ringCounter_Max}", retValue, LogLevel.ERROR));
                            break;
                        case DevType.RT_Slave:
                            retValue = RTEX.SafeNativeMethods.PmCfgSetRingCntr(motInfo.ID, info.nodeID, this.ID, value, ringCounter_Enable, ringCounter_Max);
                            Log.Add(new LogInfo(axisName, "PmCfgSetRingCntr", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. ringTarget = {value}. ringEnable = {ringCounter_Enable}. ringMax = {ringCounter_Max}", retValue, LogLevel.ERROR));
                            break;
                    }
                    // The target cache moves only on a 0 code, so later getters keep addressing
                    // the old counter after a failed write.
                    if (retValue == 0)
                    {
                        ringCounter_Target = value;
                    }
                }
                catch (Exception e) { Log.Add(new LogInfo(axisName, "RingTarget_Set", e)); }
            }
        }

        /// <summary>
        /// Ring maximum, or position range on EtherCAT, cached as an int. The getter refreshes
        /// ringCounter_Enable as a side effect, and ringCounter_Min where the function returns it,
        /// but it logs only a change of the maximum.
        /// </summary>
        public int RingCounter_Max
        {
            get
            {
                try
                {
                    int retValue = 0;
                    // Snapshot taken before the call, so only an actual change in the maximum
                    // produces a SETUPCHANGE log entry.
                    ringCounter_Max_prv = ringCounter_Max;
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            retValue = CMM.SafeNativeMethods.cmmCfgGetRingCntr(this.ID, ringCounter_Target, ref ringCounter_Enable, ref ringCounter_Max_double);
                            // Same truncation as in RingCounter_Enable: a returned 10000.9 is
                            // cached as 10000.
                            ringCounter_Max = (int)ringCounter_Max_double;
                            if (ringCounter_Max_prv != ringCounter_Max) { Log.Add(new LogInfo(axisName, "cmmCfgGetRingCntr", $"TargCntr = {ringCounter_Target}. isEnable = {ringCounter_Enable}. CntMax = {ringCounter_Max_prv} → {ringCounter_Max}", retValue, LogLevel.SETUPCHANGE)); }
                            break;
                        case DevType.cEIP:
                            retValue = cEIP.SafeNativeMethods.cemCfgRingCntr_Get(this.ID, ringCounter_Target, ref ringCounter_Enable, ref ringCounter_Max_double);
                            ringCounter_Max = (int)ringCounter_Max_double;
                            if (ringCounter_Max_prv != ringCounter_Max) { Log.Add(new LogInfo(axisName, "cemCfgRingCntr_Get", $"TargCntr = {ringCounter_Target}. isEnable = {ringCounter_Enable}. CntMax = {ringCounter_Max_prv} → {ringCounter_Max}", retValue, LogLevel.SETUPCHANGE)); }
                            break;
                        case DevType.RTEX: break;
                        case DevType.MLink3:
                            retValue = MLink3.SafeNativeMethods.CfgGetRingCntr(motInfo.ID, this.ID, ref ringCounter_Enable, ref ringCounter_Min, ref ringCounter_Max);
                            if (ringCounter_Max_prv != ringCounter_Max) { Log.Add(new LogInfo(axisName, "CfgGetRingCntr", $"deviceID = {motInfo.ID}. isEnable = {ringCounter_Enable}. RinMinCntr = {ringCounter_Min}. RingMaxCntr = {ringCounter_Max_prv} → {ringCounter_Max}", retValue, LogLevel.SETUPCHANGE)); }
                            break;
                        case DevType.SSCNET3:
                            retValue = SSCNET3.SafeNativeMethods.CfgGetRingCntr(motInfo.ID, this.ID, ref ringCounter_Enable, ref ringCounter_Min, ref ringCounter_Max);
                            if (ringCounter_Max_prv != ringCounter_Max) { Log.Add(new LogInfo(axisName, "CfgGetRingCntr", $"deviceID = {motInfo.ID}. isEnable = {ringCounter_Enable}. RinMinCntr = {ringCounter_Min}. RingMaxCntr = {ringCounter_Max_prv} → {ringCounter_Max}", retValue, LogLevel.SETUPCHANGE)); }
                            break;
                        case DevType.MLink2:
                            retValue = MLink2.SafeNativeMethods.CfgGetRingCntr(motInfo.ID, this.ID, ref ringCounter_Enable, ref ringCounter_Min, ref ringCounter_Max);
                            if (ringCounter_Max_prv != ringCounter_Max) { Log.Add(new LogInfo(axisName, "CfgGetRingCntr", $"deviceID = {motInfo.ID}. isEnable = {ringCounter_Enable}. RinMinCntr = {ringCounter_Min}. RingMaxCntr = {ringCounter_Max_prv} → {ringCounter_Max}", retValue, LogLevel.SETUPCHANGE)); }
                            break;
                        case DevType.EtherCAT:
                            // EtherCAT reads only the range here and truncates the returned number
                            // to int. Unlike the Ex call in RingCounter_AbsMode, it leaves
                            // ringCounter_Enable and the absolute mode untouched.
                            ringCounter_Max = (int)EtherCAT.SafeNativeMethods.ecmSxCfg_Ring_GetPosRange(motInfo.ID, this.ID, ref retValue);
                            if (ringCounter_Max_prv != ringCounter_Max) { Log.Add(new LogInfo(axisName, "ecmSxCfg_Ring_GetPosRange", $"netID = {motInfo.ID}. posRange = {ringCounter_Max_prv} → {ringCounter_Max}", retValue, LogLevel.SETUPCHANGE)); }
                            break;
                        case DevType.ML2_Slave:
                            retValue = MLink2.SafeNativeMethods.PmCfgGetRingCntr(motInfo.ID, info.nodeID, this.ID, ringCounter_Target, ref ringCounter_Enable, ref ringCounter_Max);
                            if (ringCounter_Max_prv != ringCounter_Max) { Log.Add(new LogInfo(axisName, "PmCfgGetRingCntr", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. ringTarget = {ringCounter_Target}. ringEnable = {ringCounter_Enable}. ringMax = {ringCounter_Max_prv} → {ringCounter_Max}", retValue, LogLevel.SETUPCHANGE)); }
                            break;
                        case DevType.ML3_Slave:
                            retValue = MLink3.SafeNativeMethods.PmCfgGetRingCntr(motInfo.ID, info.nodeID, this.ID, ringCounter_Target, ref ringCounter_Enable, ref ringCounter_Max);
                            if (ringCounter_Max_prv != ringCounter_Max) { Log.Add(new LogInfo(axisName, "PmCfgGetRingCntr", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. ringTarget = {ringCounter_Target}. ringEnable = {ringCounter_Enable}. ringMax = {ringCounter_Max_prv} → {ringCounter_Max}", retValue, LogLevel.SETUPCHANGE)); }
                            break;
                        case DevType.RT_Slave:
                            retValue = RTEX.SafeNativeMethods.PmCfgGetRingCntr(motInfo.ID, info.nodeID, this.ID, ringCounter_Target, ref ringCounter_Enable, ref ringCounter_Max);
                            if (ringCounter_Max_prv != ringCounter_Max) { Log.Add(new LogInfo(axisName, "PmCfgGetRingCntr", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. ringTarget = {ringCounter_Target}. ringEnable = {ringCounter_Enable}. ringMax = {ringCounter_Max_prv} → {ringCounter_Max}", retValue, LogLevel.SETUPCHANGE)); }
                            break;
                    }

                }
                catch (Exception e) { Log.Add(new LogInfo(axisName, "RingMax_Get", e)); }
                // Returns the cached maximum when the read throws or the device type has no case.
                return ringCounter_Max;
            }
            set
            {
                try
                {
                    int retValue = 0;
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            // The cached target and enable flag are sent with the new maximum, so
                            // a stale target writes the maximum to that other counter.
                            retValue = CMM.SafeNativeMethods.cmmCfgSetRingCntr(this.ID, ringCounter_Target, ringCounter_Enable, value);
                            Log.Add(new LogInfo(axisName, "cmmCfgSetRingCntr", $"TargCntr = {ringCounter_Target}. isEnable = {ringCounter_Enable}, CntMax = {value}", retValue, LogLevel.ERROR));
                            break;
                        case DevType.cEIP:
                            retValue = cEIP.SafeNativeMethods.cemCfgRingCntr_Set(this.ID, ringCounter_Target, ringCounter_Enable, value);
                            Log.Add(new LogInfo(axisName, "cemCfgRingCntr_Set", $"TargCntr = {ringCounter_Target}. isEnable = {ringCounter_Enable}, CntMax = {value}", retValue, LogLevel.ERROR));
                            break;
                        case DevType.RTEX: break;
                        case DevType.MLink3:
                            retValue = MLink3.SafeNativeMethods.CfgSetRingCntr(motInfo.ID, this.ID, ringCounter_Enable, ringCounter_Min, value);
                            Log.Add(new LogInfo(axisName, "CfgSetRingCntr", $"deviceID = {motInfo.ID}. isEnable = {ringCounter_Enable}. RinMinCntr = {ringCounter_Min}. RingMaxCntr = {value}", retValue, LogLevel.ERROR));
                            break;
                        case DevType.SSCNET3:
                            retValue = SSCNET3.SafeNativeMethods.CfgSetRingCntr(motInfo.ID, this.ID, ringCounter_Enable, ringCounter_Min, value);
                            Log.Add(new LogInfo(axisName, "CfgSetRingCntr", $"deviceID = {motInfo.ID}. isEnable = {ringCounter_Enable}. RinMinCntr = {ringCounter_Min}. RingMaxCntr = {value}", retValue, LogLevel.ERROR));
                            break;
                        case DevType.MLink2:
                            retValue = MLink2.SafeNativeMethods.CfgSetRingCntr(motInfo.ID, this.ID, ringCounter_Enable, ringCounter_Min, value);
                            Log.Add(new LogInfo(axisName, "CfgSetRingCntr", $"deviceID = {motInfo.ID}. isEnable = {ringCounter_Enable}. RinMinCntr = {ringCounter_Min}. RingMaxCntr = {value}", retValue, LogLevel.ERROR));
                            break;
                        case DevType.EtherCAT:
                            // SetPosRange sends only the range and does not include the
                            // absolute-mode flag.
                            EtherCAT.SafeNativeMethods.ecmSxCfg_Ring_SetPosRange(motInfo.ID, this.ID, value, ref retValue);
                            Log.Add(new LogInfo(axisName, "ecmSxCfg_Ring_SetPosRange", $"netID = {motInfo.ID}. posRange = {value}", retValue, LogLevel.ERROR));
                            break;
                        case DevType.ML2_Slave:
                            retValue = MLink2.SafeNativeMethods.PmCfgSetRingCntr(motInfo.ID, info.nodeID, this.ID, ringCounter_Target, ringCounter_Enable, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetRingCntr", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. ringTarget = {ringCounter_Target}. ringEnable = {ringCounter_Enable}. ringMax = {value}", retValue, LogLevel.ERROR));
                            break;
                        case DevType.ML3_Slave:
                            retValue = MLink3.SafeNativeMethods.PmCfgSetRingCntr(motInfo.ID, info.nodeID, this.ID, ringCounter_Target, ringCounter_Enable, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetRingCntr", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. ringTarget = {ringCounter_Target}. ringEnable = {ringCounter_Enable}. ringMax = {value}", retValue, LogLevel.ERROR));
                            break;
                        case DevType.RT_Slave:
                            retValue = RTEX.SafeNativeMethods.PmCfgSetRingCntr(motInfo.ID, info.nodeID, this.ID, ringCounter_Target, ringCounter_Enable, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetRingCntr", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. ringTarget = {ringCounter_Target}. ringEnable = {ringCounter_Enable}. ringMax = {value}", retValue, LogLevel.ERROR));
                            break;
                    }

                    // The cache follows the device only on a 0 return code. For RTEX and unlisted
                    // types no call is made, so the value is cached directly.
                    if (retValue == 0)
                    {
                        ringCounter_Max = value;
                    }
                }
                catch (Exception e) { Log.Add(new LogInfo(axisName, "RingMax_Set", e)); }
            }
        }
    }
}
