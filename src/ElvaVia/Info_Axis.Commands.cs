/*
 * Reads and writes one motion axis's slow-down (SD) input settings, encoder RDP offset and homing
 * on several controller families, and forwards basic motion commands to ZalmeRex. Every property
 * getter saves the cached field into a matching *_prv field, asks the native library for the
 * current value (usually written straight into the cached field through ref), and logs only when
 * the value changed. Every setter calls the native library, logs the call, and updates the cached
 * field only when err ends at 0. The EtherCAT SD input and offset settings are written as whole
 * groups from the cached fields, so those fields should be refreshed by a getter before one member
 * of a group is changed.
 */
using System;


namespace ElvaVia
{
    public partial class Info_Axis : IDisposable
    {
        /// <summary>
        /// SD_LATCH Get과 Set (ml3, rtex는 0,1,2를 가짐, 갯수가 필요하나 일단 SD_LATCH가 사용중이라 0,1을 사용하도록함.
        /// reserve 용 0비트
        /// + edge, - edge, Z상, +eLimit, -eLimit, -SD, E-Stop, User Fn
        /// </summary>
        public int SD_Latch
        {
            // Returns the SD latch setting for the axis's device type. Device types without a case
            // skip the native call and return the cached sd_Latch unchanged.
            get
            {
                try
                {
                    int err = 0;
                    // Saves the cached value so a change can be detected after the device refresh.
                    // Example: cache 0, device now reports 1, so one SETUPCHANGE entry "propVal =
                    // 0 → 1" is written and 1 is returned.
                    sd_Latch_prv = sd_Latch;

                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            // Property ID 16 is logged as SD_LATCH. The native call writes through
                            // ref into sd_Latch itself, so the cache is overwritten even when err
                            // is nonzero.
                            err = CMM.SafeNativeMethods.cmmCfgGetMioProperty(this.ID, 16, ref sd_Latch);
                            if (sd_Latch_prv != sd_Latch) Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", $"propID = cmSD_LATCH. propVal = {sd_Latch_prv} → {sd_Latch}", err, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.cEIP:
                            err = cEIP.SafeNativeMethods.cemCfgMioProperty_Get(this.ID, 16, ref sd_Latch);
                            if (sd_Latch_prv != sd_Latch) Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Get", $"propID = SD_LATCH. propVal = {sd_Latch_prv} → {sd_Latch}", err, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.EtherCAT:
                            // EtherCAT exposes latch mode as a bool, so it is folded to 1 or 0.
                            // The error comes back through the ref argument instead of a return
                            // value.
                            sd_Latch = EtherCAT.SafeNativeMethods.ecmSxSD_GetLatchMode(motInfo.ID, this.ID, ref err) ? 1 : 0;
                            if (sd_Latch_prv != sd_Latch) Log.Add(new LogInfo(axisName, "ecmSxSD_GetLatchMode", $"netID = {motInfo.ID}. sdLatchMode = {sd_Latch}", err, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML2_Slave:
                            // The MLink2, MLink3 and RTEX slave paths address the axis by device
                            // ID, then node ID, then axis ID, and use the same property ID 16 as
                            // the board paths.
                            err = MLink2.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, this.ID, 16, ref sd_Latch);
                            if (sd_Latch_prv != sd_Latch) Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. propID = PM_SD_LATCH. propVal = {sd_Latch_prv} → {sd_Latch}", err, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML3_Slave:
                            err = MLink3.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, this.ID, 16, ref sd_Latch);
                            if (sd_Latch_prv != sd_Latch) Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. propID = PM_SD_LATCH. propVal = {sd_Latch_prv} → {sd_Latch}", err, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.RT_Slave:
                            err = RTEX.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, this.ID, 16, ref sd_Latch);
                            if (sd_Latch_prv != sd_Latch) Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. propID = PM_SD_LATCH. propVal = {sd_Latch_prv} → {sd_Latch}", err, LogLevel.SETUPCHANGE));
                            break;
                        default:
                            break;
                    }

                }
                catch (Exception ex)
                {
                    // Any exception is logged and swallowed, so the getter still returns whatever
                    // sd_Latch holds at that point.
                    Log.Add(new LogInfo(this.axisName, title: "MioState_Get(SD_LATCH)", ex));
                }

                return this.sd_Latch;
            }

            // Writes the SD latch setting to the device and caches it on success. The cache is the
            // only state the setter changes.
            set
            {
                try
                {
                    int err = 0;

                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            err = CMM.SafeNativeMethods.cmmCfgSetMioProperty(this.ID, 16, value);
                            // Each set call is logged with its error code at ERROR level, whether
                            // or not the value actually changed.
                            Log.Add(new LogInfo(axisName, "cmmCfgSetMioProperty", $"propID = cmSD_LATCH. propVal = {value}", err, LogLevel.ERROR));
                            break;
                        case DevType.cEIP:
                            err = cEIP.SafeNativeMethods.cemCfgMioProperty_Set(this.ID, 16, value);
                            Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Set", $"propID = SD_LATCH. propVal = {value}", err, LogLevel.ERROR));
                            break;
                        case DevType.EtherCAT:
                            // Only a value of exactly 1 turns EtherCAT latch mode on. Any other
                            // value, including 2, is sent as false, yet the cache still stores the
                            // raw value.
                            EtherCAT.SafeNativeMethods.ecmSxSD_SetLatchMode(motInfo.ID, this.ID, value == 1, ref err);
                            Log.Add(new LogInfo(axisName, "ecmSxSD_SetLatchMode", $"netID = {motInfo.ID}. sdLatchMode = {value}", err, LogLevel.ERROR));
                            break;
                        case DevType.ML2_Slave:
                            err = MLink2.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, this.ID, 16, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. propID = PM_SD_LATCH. propVal = {value}", err, LogLevel.ERROR));
                            break;
                        case DevType.ML3_Slave:
                            err = MLink3.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, this.ID, 16, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. propID = PM_SD_LATCH. propVal = {value}", err, LogLevel.ERROR));
                            break;
                        case DevType.RT_Slave:
                            err = RTEX.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, this.ID, 16, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. propID = PM_SD_LATCH. propVal = {value}", err, LogLevel.ERROR));
                            break;
                        default:
                            break;
                    }

                    // Device types without a case leave err at 0, so for them the cache takes the
                    // value without any native call.
                    if (err == 0)
                        this.sd_Latch = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(SD_Latch)", ex));
                }
            }
        }

        /// <summary>
        /// SD_MODE  Get과 Set
        /// 0번 bit
        /// + Slow Down, - Slow Down, RDP enable, +EL Stop, EL Stop, -E Stop, +Soft Limit, -Soft Limit
        /// </summary>
        public int SD_Mode
        {
            // Reads SD_MODE (property ID 17) using the same compare-and-log pattern as SD_Latch.
            // EtherCAT has no case here, so for it the cached sd_Mode is returned unchanged.
            get
            {
                try
                {
                    int err = 0;
                    sd_Mode_prv = sd_Mode;

                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            // The native call writes straight into sd_Mode through ref, so the
                            // change check below compares against the value saved in sd_Mode_prv.
                            err = CMM.SafeNativeMethods.cmmCfgGetMioProperty(this.ID, 17, ref this.sd_Mode);
                            if (sd_Mode_prv != sd_Mode) Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", $"propID = cmSD_MODE. propVal = {sd_Mode_prv} → {sd_Mode}", err, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.cEIP:
                            err = cEIP.SafeNativeMethods.cemCfgMioProperty_Get(this.ID, 17, ref this.sd_Mode);
                            if (sd_Mode_prv != sd_Mode) Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", $"propID = SD_MODE. propVal = {sd_Mode_prv} → {sd_Mode}", err, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML2_Slave:
                            err = MLink2.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, this.ID, 17, ref this.sd_Mode);
                            if (sd_Mode_prv != sd_Mode) Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. propID = PM_SD_MODE. propVal = {sd_Mode_prv} → {sd_Mode}", err, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML3_Slave:
                            err = MLink3.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, this.ID, 17, ref this.sd_Mode);
                            if (sd_Mode_prv != sd_Mode) Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. propID = PM_SD_MODE. propVal = {sd_Mode_prv} → {sd_Mode}", err, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.RT_Slave:
                            err = RTEX.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, this.ID, 17, ref this.sd_Mode);
                            if (sd_Mode_prv != sd_Mode) Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. propID = PM_SD_MODE. propVal = {sd_Mode_prv} → {sd_Mode}", err, LogLevel.SETUPCHANGE));
                            break;
                        default:
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // The exception is logged and swallowed, and the getter then returns the
                    // current cache.
                    Log.Add(new LogInfo(this.axisName, title: "MioState_Get(PM_SD_MODE)", ex));
                }

                return this.sd_Mode;
            }

            // Writes SD_MODE (property ID 17) and caches it when err stays 0. EtherCAT falls to
            // the default branch, so for that type only the cache changes.
            set
            {
                try
                {
                    int err = 0;

                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            err = CMM.SafeNativeMethods.cmmCfgSetMioProperty(this.ID, 17, value);
                            Log.Add(new LogInfo(axisName, "cmmCfgSetMioProperty", $"propID = cmSD_MODE. propVal = {value}", err, LogLevel.ERROR));
                            break;
                        case DevType.cEIP:
                            err = cEIP.SafeNativeMethods.cemCfgMioProperty_Set(this.ID, 17, value);
                            Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Set", $"propID = SD_MODE. propVal = {value}", err, LogLevel.ERROR));
                            break;
                        case DevType.ML2_Slave:
                            err = MLink2.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, this.ID, 17, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. propID = PM_SD_MODE. propVal = {value}", err, LogLevel.ERROR));
                            break;
                        case DevType.ML3_Slave:
                            err = MLink3.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, this.ID, 17, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. propID = PM_SD_MODE. propVal = {value}", err, LogLevel.ERROR));
                            break;
                        case DevType.RT_Slave:
                            err = RTEX.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, this.ID, 17, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. propID = PM_SD_MODE. propVal = {value}", err, LogLevel.ERROR));
                            break;
                        default:
                            break;
                    }

                    // A nonzero error from the native call keeps the old sd_Mode, so a later get
                    // still reflects the last accepted value.
                    if (err == 0)
                    {
                        this.sd_Mode = value;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Set(PM_SD_MODE)", ex));
                }
            }
        }

        public int SD_Channel
        {
            // Reads the SD input channel, on EtherCAT only. Other device types return the cached
            // sd_Channel.
            get
            {
                try
                {
                    int err = 0;
                    sd_Channel_prv = sd_Channel;

                    switch (deviceType)
                    {
                        case DevType.EtherCAT:
                            // The input-environment read also refreshes sd_logicBitAddr,
                            // sd_InvertLogic and sd_FilterCount, which the related setters later
                            // write back as a group.
                            EtherCAT.SafeNativeMethods.ecmSxSD_GetInputEnv(motInfo.ID, this.ID, ref sd_logicBitAddr, ref sd_InvertLogic, ref sd_FilterCount, ref err);
                            // Converts the refreshed logic bit address into the global channel
                            // number that this property exposes. The same err variable receives
                            // the conversion's error, replacing the one from the environment read.
                            sd_Channel = EtherCAT.SafeNativeMethods.ecdiLogBitAddr_ToGlobalChannel(motInfo.ID, sd_logicBitAddr, ref err);
                            // Logged at ALL level rather than SETUPCHANGE, and only when the
                            // channel differs from the previous cache.
                            if (sd_Channel_prv != sd_Channel) Log.Add(new LogInfo(axisName, "ecmSxSD_GetInputEnv", $"netID = {motInfo.ID}. logicBitAddr = {sd_logicBitAddr}, channel = {sd_Channel}", err, LogLevel.ALL));
                            break;
                        default:
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxSD_GetInputEnv", ex));
                }

                return this.sd_Channel;
            }

            // Sets the SD input channel on EtherCAT by converting it to a logic bit address and
            // rewriting the whole input environment.
            set
            {
                try
                {
                    int err = 0;

                    switch (deviceType)
                    {
                        case DevType.EtherCAT:
                            // The converted address is stored in sd_logicBitAddr before the write,
                            // so the field holds the new address even if the write below fails.
                            sd_logicBitAddr = EtherCAT.SafeNativeMethods.ecdiLogBitAddr_FromGlobalChannel(motInfo.ID, value, ref err);
                            // Writes address, invert flag and filter count together. The last two
                            // come from the cache, so they should be refreshed by a getter first,
                            // or whatever values this object last held are sent back to the
                            // device.
                            EtherCAT.SafeNativeMethods.ecmSxSD_SetInputEnv(motInfo.ID, this.ID, sd_logicBitAddr, sd_InvertLogic, sd_FilterCount, ref err);
                            // Compares against the cache before it is updated, so the log shows
                            // the old and new channel, for example "sdChannel = 3 → 5".
                            if (value != sd_Channel) Log.Add(new LogInfo(axisName, "ecmSxSD_SetInputEnv", $"netID = {motInfo.ID}. sdChannel = {sd_Channel} → {value}", err, LogLevel.SETUPCHANGE));
                            break;
                        default:
                            break;
                    }

                    // err holds the result of the last native call that wrote it, and that result
                    // decides whether the cache takes the new channel. For non-EtherCAT types err
                    // stays 0, so the cache always updates.
                    if (err == 0)
                    {
                        this.sd_Channel = value;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxSD_SetInputEnv", ex));
                }
            }
        }

        public int SD_InvertLogic
        {
            // Reads the SD input invert flag from the same EtherCAT input environment, which also
            // refreshes the address and filter-count fields.
            get
            {
                try
                {
                    int err = 0;
                    sd_InvertLogic_prv = sd_InvertLogic;

                    switch (deviceType)
                    {
                        case DevType.EtherCAT:
                            EtherCAT.SafeNativeMethods.ecmSxSD_GetInputEnv(motInfo.ID, this.ID, ref sd_logicBitAddr, ref sd_InvertLogic, ref sd_FilterCount, ref err);
                            if (sd_InvertLogic_prv != sd_InvertLogic) Log.Add(new LogInfo(axisName, "ecmSxSD_GetInputEnv", $"netID = {motInfo.ID}. sdInvertLogic = {sd_InvertLogic}", err, LogLevel.ALL));
                            break;
                        default:
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxSD_GetInputEnv", ex));
                }

                // The flag is stored as a bool and exposed as 1 or 0.
                return sd_InvertLogic ? 1 : 0;
            }
            // Sets the invert flag on EtherCAT by rewriting the full input environment with the
            // cached address and filter count.
            set
            {
                try
                {
                    int err = 0;

                    switch (deviceType)
                    {
                        case DevType.EtherCAT:
                            // Only a value of 1 inverts the input. Any other value is sent as not
                            // inverted.
                            EtherCAT.SafeNativeMethods.ecmSxSD_SetInputEnv(motInfo.ID, this.ID, sd_logicBitAddr, value==1, sd_FilterCount, ref err);
                            // The log fires when the value's truth, nonzero or zero, differs from
                            // the cached flag.
                            if (Convert.ToBoolean(value) != sd_InvertLogic) Log.Add(new LogInfo(axisName, "ecmSxSD_SetInputEnv", $"netID = {motInfo.ID}. sdInvertLogic = {sd_InvertLogic} → {value}", err, LogLevel.SETUPCHANGE));
                            break;
                        default:
                            break;
                    }

                    if (err == 0)
                    {
                        // The cache is stored with the same value == 1 rule that was sent to the
                        // device.
                        this.sd_InvertLogic = value == 1;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxSD_SetInputEnv", ex));
                }
            }
        }

        public int SD_FilterCount
        {
            // Reads the SD input filter count from the EtherCAT input environment, refreshing the
            // address and invert flag as a side effect.
            get
            {
                try
                {
                    int err = 0;

                    sd_FilterCount_prv = sd_FilterCount;

                    switch (deviceType)
                    {
                        case DevType.EtherCAT:
                            EtherCAT.SafeNativeMethods.ecmSxSD_GetInputEnv(motInfo.ID, this.ID, ref sd_logicBitAddr, ref sd_InvertLogic, ref sd_FilterCount, ref err);
                            if (sd_FilterCount_prv != sd_FilterCount) Log.Add(new LogInfo(axisName, "ecmSxSD_GetInputEnv", $"netID = {motInfo.ID}. sdFilterCount = {sd_FilterCount}", err, LogLevel.ALL));
                            break;
                        default:
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxSD_GetInputEnv", ex));
                }

                return this.sd_FilterCount;
            }

            // Sets the filter count on EtherCAT, sending the cached address and invert flag with
            // it, so those should be current before this call.
            set
            {
                try
                {
                    int err = 0;

                    switch (deviceType)
                    {
                        case DevType.EtherCAT:
                            EtherCAT.SafeNativeMethods.ecmSxSD_SetInputEnv(motInfo.ID, this.ID, sd_logicBitAddr, sd_InvertLogic, value, ref err);
                            // The log is written only when the count differs from the cache,
                            // showing old → new.
                            if (value != sd_FilterCount) Log.Add(new LogInfo(axisName, "ecmSxSD_SetInputEnv", $"netID = {motInfo.ID}. sdFilterCount = {sd_FilterCount} → {value}", err, LogLevel.SETUPCHANGE));
                            break;
                        default:
                            break;
                    }

                    if (err == 0)
                    {
                        this.sd_FilterCount = value;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxSD_SetInputEnv", ex));
                }
            }
        }

        public double SD_Speed
        {
            // Reads the EtherCAT SD speed. The speed comes back as the return value and the error
            // through ref, so sd_Speed is overwritten before the change check.
            get
            {
                try
                {
                    int err = 0;

                    sd_Speed_prv = sd_Speed;

                    switch (deviceType)
                    {
                        case DevType.EtherCAT:
                            sd_Speed = EtherCAT.SafeNativeMethods.ecmSxSD_GetSpeed(motInfo.ID, this.ID, ref err);
                            // Uses exact double equality, so any difference in the returned speed
                            // is logged at ALL level.
                            if (sd_Speed_prv != sd_Speed) Log.Add(new LogInfo(axisName, "ecmSxSD_GetSpeed", $"netID = {motInfo.ID}. sdSpeed = {sd_Speed}", err, LogLevel.ALL));
                            break;
                        default:
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxSD_GetSpeed", ex));
                }

                return this.sd_Speed;
            }

            // Writes the EtherCAT SD speed and caches it when err stays 0.
            set
            {
                try
                {
                    int err = 0;

                    switch (deviceType)
                    {
                        case DevType.EtherCAT:
                            EtherCAT.SafeNativeMethods.ecmSxSD_SetSpeed(motInfo.ID, this.ID, value, ref err);
                            if (value != sd_Speed) Log.Add(new LogInfo(axisName, "ecmSxSD_SetSpeed", $"netID = {motInfo.ID}. sdSpeed = {sd_Speed} → {value}", err, LogLevel.SETUPCHANGE));
                            break;
                        default:
                            break;
                    }

                    if (err == 0)
                    {
                        this.sd_Speed = value;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxSD_SetSpeed", ex));
                }
            }
        }

        public int SD_OffsetType
        {
            // Reads the EtherCAT SD offset type. The same native call also refreshes sd_Offset, so
            // this getter and SD_Offset share one device read.
            get
            {
                try
                {
                    int err = 0;

                    sd_OffsetType_prv = sd_OffsetType;

                    switch (deviceType)
                    {
                        case DevType.EtherCAT:
                            EtherCAT.SafeNativeMethods.ecmSxSD_GetOffset(motInfo.ID, this.ID, ref sd_OffsetType, ref sd_Offset, ref err);
                            if (sd_OffsetType_prv != sd_OffsetType) Log.Add(new LogInfo(axisName, "ecmSxSD_GetOffset", $"netID = {motInfo.ID}. sdOffsetType = {sd_OffsetType}", err, LogLevel.ALL));
                            break;
                        default:
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxSD_GetOffset", ex));
                }

                return this.sd_OffsetType;
            }

            // Sets the offset type on EtherCAT together with the cached sd_Offset, because the
            // native setter takes both values at once.
            set
            {
                try
                {
                    int err = 0;

                    switch (deviceType)
                    {
                        case DevType.EtherCAT:
                            EtherCAT.SafeNativeMethods.ecmSxSD_SetOffset(motInfo.ID, this.ID, value, sd_Offset, ref err);
                            if (value != sd_OffsetType) Log.Add(new LogInfo(axisName, "ecmSxSD_SetOffset", $"netID = {motInfo.ID}. sdOffsetType = {sd_OffsetType} → {value}", err, LogLevel.SETUPCHANGE));
                            break;
                        default:
                            break;
                    }

                    if (err == 0)
                    {
                        this.sd_OffsetType = value;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxSD_SetOffset", ex));
                }
            }
        }

        public double SD_Offset
        {
            // Reads the EtherCAT SD offset value, refreshing sd_OffsetType in the same call.
            get
            {
                try
                {
                    int err = 0;

                    sd_Offset_prv = sd_Offset;

                    switch (deviceType)
                    {
                        case DevType.EtherCAT:
                            EtherCAT.SafeNativeMethods.ecmSxSD_GetOffset(motInfo.ID, this.ID, ref sd_OffsetType, ref sd_Offset, ref err);
                            if (sd_Offset_prv != sd_Offset) Log.Add(new LogInfo(axisName, "ecmSxSD_GetOffset", $"netID = {motInfo.ID}. sdOffset = {sd_Offset}", err, LogLevel.ALL));
                            break;
                        default:
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxSD_GetOffset", ex));
                }

                return this.sd_Offset;
            }

            // Sets the offset on EtherCAT paired with the cached sd_OffsetType. Example: if the
            // cache says type 1, setting 2.5 sends (1, 2.5).
            set
            {
                try
                {
                    int err = 0;

                    switch (deviceType)
                    {
                        case DevType.EtherCAT:
                            EtherCAT.SafeNativeMethods.ecmSxSD_SetOffset(motInfo.ID, this.ID, sd_OffsetType, value, ref err);
                            if (value != sd_Offset) Log.Add(new LogInfo(axisName, "ecmSxSD_SetOffset", $"netID = {motInfo.ID}. sdOffset = {sd_Offset} → {value}", err, LogLevel.SETUPCHANGE));
                            break;
                        default:
                            break;
                    }
                    if (err == 0)
                    {
                        this.sd_Offset = value;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxSD_SetOffset", ex));
                }
            }
        }


        /// <summary>
        /// 엔코더 Offset각도 Get과 Set
        /// </summary>
        public double RdpOffset
        {
            // Reads the encoder RDP offset angle. Only PCI_Pulse and EtherCAT query the device.
            // cEIP, RTEX, MLink3, SSCNET3 and MLink2 break immediately and return the cached
            // rdpOffset.
            get
            {
                try
                {
                    int err = 0;
                    rdpOffset_prv = rdpOffset;

                    switch (deviceType)
                    {
                        case DevType.cEIP:
                            break;
                        case DevType.PCI_Pulse:
                            // The PCI_Pulse call writes through ref into rdpOffset, so the cache
                            // is replaced before the change check.
                            err = CMM.SafeNativeMethods.cmmSxOptGetRdpOffset(this.ID, ref rdpOffset);
                            if (rdpOffset_prv != rdpOffset) Log.Add(new LogInfo(axisName, "cmmSxOptGetRdpOffset", $"rdpOffset = {rdpOffset_prv} → {rdpOffset}", err, LogLevel.SETUPCHANGE));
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
                            // EtherCAT returns the offset directly and reports its error through
                            // ref.
                            rdpOffset = EtherCAT.SafeNativeMethods.ecmSxCfg_GetRdpOffset(motInfo.ID, this.ID, ref err);
                            if (rdpOffset_prv != rdpOffset) Log.Add(new LogInfo(axisName, "ecmSxCfg_GetRdpOffset", $"netID = {motInfo.ID}. rdpOffset = {rdpOffset_prv} → {rdpOffset}", err, LogLevel.SETUPCHANGE));
                            break;
                        default:
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(this.axisName, "RdpOffset_Get", ex));
                }

                return this.rdpOffset;
            }

            // Writes the RDP offset on PCI_Pulse or EtherCAT. The listed bus types, and any type
            // without a case, leave err at 0, so for them only the cache changes.
            set
            {
                try
                {
                    int err = 0;

                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            err = CMM.SafeNativeMethods.cmmSxOptSetRdpOffset(this.ID, value);
                            // Every PCI_Pulse set is logged with its error code, even when the
                            // value is unchanged.
                            Log.Add(new LogInfo(axisName, "cmmSxOptSetRdpOffset", $"rdpOffset = {value}", err, LogLevel.ERROR));
                            break;
                        case DevType.RTEX:
                        case DevType.MLink2:
                        case DevType.MLink3:
                        case DevType.SSCNET3: break;
                        case DevType.EtherCAT:
                            EtherCAT.SafeNativeMethods.ecmSxCfg_SetRdpOffset(motInfo.ID, this.ID, value, ref err);
                            Log.Add(new LogInfo(axisName, "ecmSxCfg_SetRdpOffset", $"netID = {motInfo.ID}. rdpOffset = {value}", err, LogLevel.ERROR));
                            break;
                        default:
                            break;
                    }
                    if (err == 0)
                    {
                        this.rdpOffset = value;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "RdpOffset_Set", ex));
                }
            }
        }



        /// <summary>
        /// 	  isBlocking에 따라 대기 또는 비대기 모드로 지정한 거리만큼 이동.
        ///       isBlocking이 0이면 본 SMC 유닛을 사용하는 모션제어기가 이동 완료 시까지 대기(Blocking)하지 않게 되므로
        ///       다수 유닛의 동시 동작 시에는 본 TxMove함수를 이용해야 함.
        ///       aiAxis : 유닛의 축 번호
        ///       aflDist : 이동거리. 단위 mm 또는 degree(회전 구동방식에 한함)
        ///       pnErrorCode : 유닛의 에러 코드 값이 넘어옴
        /// </summary>
        /// <param name="distance"></param>
        /// <param name="isBlocking"></param>
        /// <returns></returns>
        public bool SxMove(double distance, int isBlocking)
        {
            // Relative move forwarded to ZalmeRex using the device index, node ID and axis ID. Its
            // error lands in this object's errorCode field and the bool result is passed back
            // as-is.
            return ZalmeRex.SxMove(motInfo.devInfo.DeviceIndex, info.nodeID, this.ID, distance, isBlocking, ref this.errorCode);
        }

        /// <summary>
        /// 현재 위치에서 지정 거리만큼 이동
        /// </summary>
        /// <param name="distance"></param>
        /// <returns></returns>
        public bool SxMoveStart(double distance)
        {
            // Starts a relative move without the isBlocking argument. The error goes to errorCode
            // as with SxMove.
            return ZalmeRex.SxMoveStart(motInfo.devInfo.DeviceIndex, info.nodeID, this.ID, distance, ref this.errorCode);
        }

        /// <summary>
        /// 지정 위치로 절대 좌표 이동.
        /// 이 함수를 이용할 때는 축 초기화 이전에 원점 검색 과정을 통해 원점값과 위치값의 설정이 이루어진 상태이어야 함.
        /// [in]	liAxis : 대상 축(유닛)의 번호
        /// [in]	distance : 이동거리. 단위 mm 또는 degree(회전 구동방식에 한함)
        /// [out]	errorCode : 에러 코드
        /// </summary>
        /// <param name="position"></param>
        /// <param name="isBlocking"></param>
        /// <returns></returns>
        public bool SxMoveTo(double position, int isBlocking)
        {
            // Absolute move to the given position, forwarded with isBlocking. The error goes to
            // errorCode.
            return ZalmeRex.SxMoveTo(motInfo.devInfo.DeviceIndex, info.nodeID, this.ID, position, isBlocking, ref this.errorCode);
        }

        /// <summary>
        /// 지정 위치로 이동(비대기 모드).
        /// SxMoveTo 함수와 동일하며 비대기 모드로 지정 거리가 이동되는 함수이므로
        /// 다수의 축 또는 다수의 모션제어	모듈이 동시 구동되는 경우는 본 함수를 이용하여야 하며,
        /// 이동 위치가 목표값에 도달되었는지 검사는 SxIsBusy 함수를 이용하여야 함.
        /// [in]	liAxis : 대상 축(유닛)의 번호
        /// [in]	distance : 이동거리. 단위 mm 또는 degree(회전 구동방식에 한함)
        /// [out]	errorCode : 에러 코드
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        public bool SxMoveToStart(double position)
        {
            // Starts an absolute move without the isBlocking argument. Completion can be polled
            // with SxIsBusy.
            return ZalmeRex.SxMoveToStart(motInfo.devInfo.DeviceIndex, info.nodeID, this.ID, position, ref this.errorCode);
        }
        /// <summary>
        /// [in]	direction : 0(Backward), 그외(Forward)
        /// </summary>
        /// <param name="direction"></param>
        /// <returns></returns>

        public bool SxVMoveStart(int direction)
        {
            // Starts continuous motion in the given direction. Per the summary above, 0 means
            // backward and any other value means forward.
            return ZalmeRex.SxVMoveStart(motInfo.devInfo.DeviceIndex, info.nodeID, this.ID, direction, ref this.errorCode);
        }

        /// <summary>
        /// 해당 펄스 모듈 유닛(축)의 현재 구동 명령을 중지.
        /// 펄스 모듈의 현재 펄스	출력을 즉시 중지하며 펄스 출력 상태를 NO PULSE로 처리하여 태스크를 종료.
        /// [in]	liAxis : 대상 축(유닛)의 번호
        /// [out]	errorCode : 에러 코드
        /// [out]	자기 감속의 경우는 자기 감속으로 지정된 구간의 조정값만큼만 감속하여 펄스 정지 상태가 되며,
        /// 구간이 지정되지 않은 경우는 No effects 된다.
        /// - isWaitComplete 를 1로 하면 완전히 정지후 return 한다. 0으로 하면 바로 리턴.
        ///  isExceptCheckDone 을 1로 하면 SxStop함수 수행 시 CheckDone 설정을 무시하게 됨.
        /// </summary>
        public bool SxStop(int isWaitComplete)
        {
            // isWaitComplete is forwarded, and the argument after it is always 0, so callers
            // cannot change that option through this wrapper.
            return ZalmeRex.SxStop(motInfo.devInfo.DeviceIndex, info.nodeID, this.ID, isWaitComplete, 0, ref this.errorCode);
        }

        /// <summary>
        /// 이동명령 펄스가 지령된 상태에서 지정한 Unit(축)에 대해 현재 지령 펄스 출력을 급정지 정지.
        /// liAxis : 펄스	출력을 중지할 Unit(축)의 번호
        /// pnErrorCode : 에러코드.
        /// </summary>
        public bool SxStopEmg()
        {
            // Emergency stop for this axis through ZalmeRex. The error goes to errorCode.
            return ZalmeRex.SxStopEmg(motInfo.devInfo.DeviceIndex, info.nodeID, this.ID, ref this.errorCode);
        }
        /// <summary>
        /// 펄스 지령	출력이 완료되었는지 검사.
        /// 본 함수의 리턴값으로 특정 Unit(axis)이 미이동 상태 또는 목표 위치 이동을 완료하였는지를 검사할	수 있음.
        ///  SxMove 또는 SxTo 함수는 비대기모드.
        ///  000H : motion complete, 다른 값 : motion uncompleted
        /// [in]	liAxis : 동작상태를 검사할 Unit(axis)번호.
        /// [out]	errorCode : 에러코드.
        /// </summary>
        /// <returns></returns>
        public bool SxIsBusy()
        {
            // Polls whether the axis is still moving. This is the companion check for the Start
            // variants, which return before the move completes.
            return ZalmeRex.SxIsBusy(motInfo.devInfo.DeviceIndex, info.nodeID, this.ID, ref this.errorCode);
        }

        /// <summary>
        /// 지정된 Axis의 보정모드를 설정. (말안함)
        /// 
        /// long SetCompensation(int32 aiAxis, int32  aiCorrMode, double aflCorrAmount, double aflCorrVel, int32 aiControlMask	, int32 &errorCode  );
        /// 
        /// AEL a;
        /// 
        /// a.GetCompensation( &a.corrMode, &a.corrAmount, &a.corrVel, &a.controlMask);
        ///         a.corrMode = 1;
        ///         a.corrAmount = 0.0031;
        ///         a.corrVel = 0.0;
        ///         a.controlMask = 0x03;   //엔코더 + 모터축
        ///         a.SetCompensation(a.corrMode, a.corrAmount, a.corrVel, a.controlMask);
        /// </summary>
        /// <param name="corrMode"></param>
        /// <param name="corrAmount"></param>
        /// <param name="corrVel"></param>
        /// <param name="controlMask"></param>
        /// <returns></returns>
        public bool SxSetCorrection(int corrMode, double corrAmount, double corrVel, int controlMask)
        {
            // Unlike the move commands, the correction calls pass no node ID, only the device
            // index and axis ID.
            return ZalmeRex.SxSetCorrection(motInfo.devInfo.DeviceIndex, this.ID, corrMode, corrAmount, corrVel, controlMask, ref this.errorCode);
        }

        /// <summary>
        /// 지정된 Axis의 보정모드 설정값을 리턴.
        /// 보정값은 aflCorrAmount = 2.0; 처럼 설정하고 aflCorrAmount / 1000.0 형태로 실제 값을 읽어야 함.
        /// 유닛데이타 파일에 있는 관련 값이 1이 아닌 1000으로 셋업되어 있기 때문.
        /// errorCode : if the control Unit was never installed, ERR_NoAssignedUnitFound has been returned.
        /// </summary>
        /// <param name="corrMode"></param>
        /// <param name="corrAmount"></param>
        /// <param name="corrVel"></param>
        /// <param name="controlMask"></param>
        /// <returns></returns>
        public bool SxGetCorrection(ref int corrMode, ref double corrAmount, ref double corrVel, ref int controlMask)
        {
            // Fills the four ref arguments from ZalmeRex. Per the summary above, corrAmount is
            // read back scaled by 1000, so divide it by 1000.0 to get the actual value.
            return ZalmeRex.SxGetCorrection(motInfo.devInfo.DeviceIndex, this.ID, ref corrMode, ref corrAmount, ref corrVel, ref controlMask, ref this.errorCode);
        }

        /// <summary>
        /// [in]	aiAxis : 속도 변경하고자 할 Unit(축)의 번호
        /// [in]	aflNewRatio : 속도 비율 (0~1), 속도	100% 로 통지된 Command의 속도를 기준.
        ///          기준속도는 Target	거리, Acceleration 시간, Deceleration 시간.
        /// [out]	errorCode : 에러 코드
        /// 구간 속도 변경.
        /// SxOverride 함수는 이동 중일 때만 사용 가능
        ///  SxOverride(5, cb, &nRet);
        /// 이동 중 구간 속도 변경.
        /// 100.0%로 속도가 지령된 상태에서 60.0%로 변경.
        /// </summary>
        /// <returns></returns>
        public bool OverrideSpeed()
        {
            int err = 0;
            // No speed ratio is passed from this method. The error goes to a local that is then
            // dropped, so errorCode is not updated by this call.
            return ZalmeRex.OverrideSpeed(motInfo.devInfo.DeviceIndex, info.nodeID, this.ID, ref err);
        }
        /// <summary>
        /// 모션보드 Axis ErrorCode를 리셋한다.
        /// </summary>
        public void ResetAlarm()
        {
            // The bool result from ZalmeRex is not returned. The outcome is visible only through
            // errorCode.
            ZalmeRex.ResetAlarm(motInfo.devInfo.DeviceIndex, info.nodeID, this.ID, ref errorCode);
        }

        /// <summary>
        /// Starts homing for the axis's device type. direction is used only by the PCI_Pulse and
        /// EtherCAT paths, and isBlocking by all the others.
        /// </summary>
        public void HomeMove(int direction, int isBlocking)
        {
            try
            {
                int err = 0;

                // There is no default branch, so device types other than the seven listed do
                // nothing and write no log entry.
                switch (deviceType)
                {
                    case DevType.cEIP:
                        // cEIP homing takes only the axis ID and isBlocking.
                        err = cEIP.SafeNativeMethods.cemHomeMove(this.ID, isBlocking);
                        Log.Add(new LogInfo(axisName, "cemHomeMove", $"isBlocking = {isBlocking}", err, LogLevel.ERROR));
                        break;
                    case DevType.PCI_Pulse:
                        err = CMM.SafeNativeMethods.cmmHomeMove(this.ID, direction, isBlocking);
                        Log.Add(new LogInfo(axisName, "cmmHomeMove", $"direction = {direction}. isBlocking = {isBlocking}", err, LogLevel.ERROR));
                        break;
                    case DevType.RTEX:
                        // RTEX, MLink3, SSCNET3 and MLink2 all share the same call shape: device
                        // ID, axis ID, isBlocking.
                        err = RTEX.SafeNativeMethods.HomeMove(motInfo.ID, this.ID, isBlocking);
                        Log.Add(new LogInfo(axisName, "HomeMove", $"deviceID = {motInfo.ID}. isBlocking = {isBlocking}", err, LogLevel.ERROR));
                        break;
                    case DevType.MLink3:
                        err = MLink3.SafeNativeMethods.HomeMove(motInfo.ID, this.ID, isBlocking);
                        Log.Add(new LogInfo(axisName, "HomeMove", $"deviceID = {motInfo.ID}. isBlocking = {isBlocking}", err, LogLevel.ERROR));
                        break;
                    case DevType.SSCNET3:
                        err = SSCNET3.SafeNativeMethods.HomeMove(motInfo.ID, this.ID, isBlocking);
                        Log.Add(new LogInfo(axisName, "HomeMove", $"deviceID = {motInfo.ID}. isBlocking = {isBlocking}", err, LogLevel.ERROR));
                        break;
                    case DevType.MLink2:
                        err = MLink2.SafeNativeMethods.HomeMove(motInfo.ID, this.ID, isBlocking);
                        Log.Add(new LogInfo(axisName, "HomeMove", $"deviceID = {motInfo.ID}. isBlocking = {isBlocking}", err, LogLevel.ERROR));
                        break;
                    case DevType.EtherCAT:
                        // EtherCAT homing takes direction and no blocking flag, and reports its
                        // error through ref.
                        EtherCAT.SafeNativeMethods.ecmHomeMot_Move(motInfo.ID, this.ID, direction, ref err);
                        Log.Add(new LogInfo(axisName, "ecmHomeMot_Move", $"netID = {motInfo.ID}. direction = {direction}", err, LogLevel.ERROR));
                        break;
                }

            }
            catch (Exception ex)
            {

                // Exceptions from any native call are logged under "HomeMove" and not rethrown, so
                // the caller gets no signal that homing failed.
                Log.Add(new LogInfo(this.axisName, title: "HomeMove", ex));
            }
        }
    }
}
