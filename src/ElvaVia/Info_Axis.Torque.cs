/*
 * Reads and writes three torque-related axis settings (the torque-limit switch, the velocity limit
 * used in torque control, and the motor torque) by routing each access to the native wrapper of
 * the axis's fieldbus, chosen by deviceType. Every property keeps a private backing field as a
 * cache; the native getters write into that field or a value derived from it, and the getters
 * return it even when no device call was made or an exception was caught. Setters update the cache
 * only when the native status code is 0. motInfo.ID and this.ID are passed to each call, and the
 * velocity limit is reachable only while mode_Control equals 2.
 */
#region DLL Imports
using System;
using ElvaVia.RTEX;
using ElvaVia.MLink3;
using ElvaVia.SSCNET3;
using ElvaVia.MLink2;
using ElvaVia.EtherCAT;
#endregion

namespace ElvaVia
{
    /// <summary>
    /// VELSABEXLib 내 축에 대한 정보를 입/출력 하는 클래스.
    /// </summary>
    public partial class Info_Axis : IDisposable
    {
        #region 속성
        /// <summary>
        /// 토크제한 설정 여부.
        /// 0:default, 1:토크 제한 설정 상태를 읽어옴.
        /// </summary>
        public int Torque_Limit_Enable
        {
            // Returns the cached flag after asking the RTEX, MLink3 or SSCNET3 driver for the
            // current state; the native status code is logged but never changes what is returned.
            get
            {
                try
                {
                    int result = 0;
                    // The old value is saved before the ref call overwrites the field, so a
                    // difference can be detected and logged as a setup change.
                    torque_Limit_Enable_prv = torque_Limit_Enable;
                    switch (deviceType)
                    {
                        case DevType.RTEX:
                            result = RTEX.SafeNativeMethods.GnGetPositionTorqueMode(motInfo.ID, this.ID, ref torque_Limit_Enable);
                            // Only a changed value is logged, e.g. 0 → 1, so repeated polling with
                            // a stable state adds no SETUPCHANGE entries.
                            if (torque_Limit_Enable_prv != torque_Limit_Enable) Log.Add(new LogInfo(axisName, "GnGetPositionTorqueMode", $"deviceID = {motInfo.ID}. isEnable = {torque_Limit_Enable_prv} → {torque_Limit_Enable}", result, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.MLink3:
                            result = MLink3.SafeNativeMethods.GnGetPositionTorqueMode(motInfo.ID, this.ID, ref torque_Limit_Enable);
                            if (torque_Limit_Enable_prv != torque_Limit_Enable) Log.Add(new LogInfo(axisName, "GnGetPositionTorqueMode", $"deviceID = {motInfo.ID}. isEnable = {torque_Limit_Enable_prv} → {torque_Limit_Enable}", result, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.SSCNET3:
                            result = SSCNET3.SafeNativeMethods.GnGetPositionTorqueMode(motInfo.ID, this.ID, ref torque_Limit_Enable);
                            if (torque_Limit_Enable_prv != torque_Limit_Enable) Log.Add(new LogInfo(axisName, "GnGetPositionTorqueMode", $"deviceID = {motInfo.ID}. isEnable = {torque_Limit_Enable_prv} → {torque_Limit_Enable}", result, LogLevel.SETUPCHANGE));
                            break;
                        // MLink2 and EtherCAT make no device call here, so the getter simply
                        // returns whatever the setter last cached.
                        case DevType.MLink2:
                            break;
                        case DevType.EtherCAT:
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception is logged and swallowed; the property still returns the cached
                    // field below.
                    Log.Add(new LogInfo(axisName, "positionTorqueLimitEnable_Get", ex));
                }

                return torque_Limit_Enable;
            }
            // Writes the flag to the RTEX, MLink3 or SSCNET3 driver and logs each attempt at the
            // ERROR level together with the status code.
            set
            {
                try
                {
                    int result = 0;
                    switch (deviceType)
                    {
                        case DevType.RTEX:
                            result = RTEX.SafeNativeMethods.GnSetPositionTorqueMode(motInfo.ID, this.ID, value);
                            Log.Add(new LogInfo(axisName, "GnSetPositionTorqueMode", $"deviceID = {motInfo.ID}. isEnable = {value}", result, LogLevel.ERROR));
                            break;
                        case DevType.MLink3:
                            result = MLink3.SafeNativeMethods.GnSetPositionTorqueMode(motInfo.ID, this.ID, value);
                            Log.Add(new LogInfo(axisName, "GnSetPositionTorqueMode", $"deviceID = {motInfo.ID}. isEnable = {value}", result, LogLevel.ERROR));
                            break;
                        case DevType.SSCNET3:
                            result = SSCNET3.SafeNativeMethods.GnSetPositionTorqueMode(motInfo.ID, this.ID, value);
                            Log.Add(new LogInfo(axisName, "GnSetPositionTorqueMode", $"deviceID = {motInfo.ID}. isEnable = {value}", result, LogLevel.ERROR));
                            break;
                        // For MLink2 and EtherCAT no driver is called and result stays 0, so the
                        // check below caches the value anyway.
                        case DevType.MLink2:
                            break;
                        case DevType.EtherCAT:
                            break;
                    }
                    // A nonzero status from the driver leaves the cached flag at its previous
                    // value, so the next read reflects the device rather than the rejected
                    // request.
                    if (result == 0)
                    {
                        this.torque_Limit_Enable = value;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "positionTorqueLimitEnable_Set", ex));
                }
            }
        }

        /// <summary>
        /// 속도제한 한계값.
        /// </summary>
        public int Torque_VelocityLimit
        {
            // Reads the velocity limit from the device only while mode_Control is 2; in any other
            // mode the cached value is returned untouched.
            get
            {
                try
                {
                    int result = 0;
                    if (mode_Control == 2)
                    {
                        // Saving the old value lets each branch log a SETUPCHANGE entry only when
                        // the device reports something different.
                        torque_VelocityLimit_prv = torque_VelocityLimit;
                        switch (deviceType)
                        {
                            case DevType.RTEX:
                                result = RTEX.SafeNativeMethods.StGetTorqueVelLimit(motInfo.ID, this.ID, ref torque_VelocityLimit);
                                if (torque_VelocityLimit_prv != torque_VelocityLimit) Log.Add(new LogInfo(axisName, "StGetTorqueVelLimit", $"deviceID = {motInfo.ID}. torqueVelocityLimit = {torque_VelocityLimit_prv} → {torque_VelocityLimit}", result, LogLevel.SETUPCHANGE));
                                break;
                            case DevType.MLink3:
                                result = MLink3.SafeNativeMethods.StGetTorqueVelLimit(motInfo.ID, this.ID, ref torque_VelocityLimit);
                                if (torque_VelocityLimit_prv != torque_VelocityLimit) Log.Add(new LogInfo(axisName, "StGetTorqueVelLimit", $"deviceID = {motInfo.ID}. torqueVelocityLimit = {torque_VelocityLimit_prv} → {torque_VelocityLimit}", result, LogLevel.SETUPCHANGE));
                                break;
                            case DevType.SSCNET3:
                                result = SSCNET3.SafeNativeMethods.StGetTorqueVelLimit(motInfo.ID, this.ID, ref torque_VelocityLimit);
                                if (torque_VelocityLimit_prv != torque_VelocityLimit) Log.Add(new LogInfo(axisName, "StGetTorqueVelLimit", $"deviceID = {motInfo.ID}. torqueVelocityLimit = {torque_VelocityLimit_prv} → {torque_VelocityLimit}", result, LogLevel.SETUPCHANGE));
                                break;
                            case DevType.MLink2:
                                break;
                            case DevType.EtherCAT:
                                // EtherCAT splits by servo type: OMRON axes read a profile speed,
                                // all other servo types read a maximum speed, both into the same
                                // cached field.
                                switch (info.servoType)
                                {
                                    case Item.ServoType.OMRON:
                                        // Here the native function returns the value and reports
                                        // its status through the ref argument, the opposite of the
                                        // RTEX/MLink3/SSCNET3 style; the return value is cast to
                                        // int.
                                        torque_VelocityLimit = (int)EtherCAT.SafeNativeMethods.ecmSxCfg_GetMaxProfSpdOfCT(motInfo.ID, ID, ref result);
                                        if (torque_VelocityLimit_prv != torque_VelocityLimit) Log.Add(new LogInfo(axisName, "ecmSxCfg_GetMaxProfSpdOfCT", $"netID = {motInfo.ID}. Max Motor Speed = {torque_VelocityLimit_prv} → {torque_VelocityLimit}", result, LogLevel.SETUPCHANGE));
                                        break;
                                    default:
                                        torque_VelocityLimit = (int)EtherCAT.SafeNativeMethods.ecmSxCfg_GetMaxSpdOfCT(motInfo.ID, ID, ref result);
                                        if (torque_VelocityLimit_prv != torque_VelocityLimit) Log.Add(new LogInfo(axisName, "ecmSxCfg_GetMaxSpdOfCT", $"netID = {motInfo.ID}. Max Motor Speed = {torque_VelocityLimit_prv} → {torque_VelocityLimit}", result, LogLevel.SETUPCHANGE));
                                        break;
                                }
                                break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The exception is logged and the cached limit is still returned.
                    Log.Add(new LogInfo(axisName, "torqueVelocityLimit_Get", ex));
                }

                return torque_VelocityLimit;
            }
            // Sends the limit to the device only while mode_Control is 2; outside that mode result
            // stays 0 and the value is cached without reaching any driver.
            set
            {
                try
                {
                    int result = 0;
                    if (mode_Control == 2)
                    {
                        switch (deviceType)
                        {
                            case DevType.RTEX:
                                result = RTEX.SafeNativeMethods.StSetTorqueVelLimit(motInfo.ID, this.ID, value);
                                Log.Add(new LogInfo(axisName, "StSetTorqueVelLimit", $"deviceID = {motInfo.ID}. torqueVelocityLimit = {value}", result, LogLevel.ERROR));
                                break;
                            case DevType.MLink3:
                                result = MLink3.SafeNativeMethods.StSetTorqueVelLimit(motInfo.ID, this.ID, value);
                                Log.Add(new LogInfo(axisName, "StSetTorqueVelLimit", $"deviceID = {motInfo.ID}. torqueVelocityLimit = {value}", result, LogLevel.ERROR));
                                break;
                            case DevType.SSCNET3:
                                result = SSCNET3.SafeNativeMethods.StSetTorqueVelLimit(motInfo.ID, this.ID, value);
                                Log.Add(new LogInfo(axisName, "StSetTorqueVelLimit", $"deviceID = {motInfo.ID}. torqueVelocityLimit = {value}", result, LogLevel.ERROR));
                                break;
                            case DevType.MLink2:
                                // MLink2 makes no driver call but still writes an ERROR-level
                                // entry with result 0.
                                Log.Add(new LogInfo(axisName, "StSetTorqueVelLimit", $"deviceID = {motInfo.ID}. torqueVelocityLimit = {value}", result, LogLevel.ERROR));
                                break;
                            case DevType.EtherCAT:
                                switch (info.servoType)
                                {
                                    case Item.ServoType.OMRON:
                                        // OMRON servos take the value as given, while other
                                        // EtherCAT servos take it through the uint cast below.
                                        EtherCAT.SafeNativeMethods.ecmSxCfg_SetMaxProfSpdOfCT(motInfo.ID, this.ID, value, ref result);
                                        Log.Add(new LogInfo(axisName, "ecmSxCfg_SetMaxProfSpdOfCT", $"netID = {motInfo.ID}. Max motor speed = {value}", result, LogLevel.ERROR));
                                        break;
                                    default:
                                        // The cast reinterprets negative inputs, e.g. -1 becomes
                                        // 4294967295, while positive values such as 1500 pass
                                        // unchanged.
                                        EtherCAT.SafeNativeMethods.ecmSxCfg_SetMaxSpdOfCT(motInfo.ID, this.ID, (uint)value, ref result);
                                        Log.Add(new LogInfo(axisName, "ecmSxCfg_SetMaxSpdOfCT", $"netID = {motInfo.ID}. Max motor speed = {value}", result, LogLevel.ERROR));
                                        break;
                                }
                                break;
                        }
                    }
                    // Caches the value only on status 0, which also covers modes other than 2 and
                    // the MLink2 branch, since neither changes result.
                    if (result == 0)
                    {
                        this.torque_VelocityLimit = value;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "torqueVelocityLimit_Set", ex));
                }

            }
        }

        /// <summary>
        /// 모터 토크 값.
        /// </summary>
        public double Torque
        {
            // Polls the current torque from the driver on every read and logs each reading at the
            // ALL level, so frequent polling produces one entry per call.
            get
            {
                try
                {
                    int result = 0;
                    switch (deviceType)
                    {
                        case DevType.RTEX:
                            // RTEX writes straight into the double field, whereas the other
                            // wrappers fill the shared integer tempInt, which is then converted to
                            // double.
                            result = RTEX.SafeNativeMethods.StGetTorque(motInfo.ID, this.ID, ref torque);
                            Log.Add(new LogInfo(axisName, "StGetTorque", $"deviceID = {motInfo.ID}. torque = {torque}", result, LogLevel.ALL));
                            break;
                        case DevType.MLink3:
                            result = MLink3.SafeNativeMethods.StGetTorque(motInfo.ID, this.ID, ref tempInt);
                            Log.Add(new LogInfo(axisName, "StGetTorque", $"deviceID = {motInfo.ID}. torque = {tempInt}", result, LogLevel.ALL));
                            // Conversion happens after logging, so the log shows the raw integer
                            // from the driver, e.g. 35, and the cache then holds 35.0.
                            torque = Convert.ToDouble(tempInt);
                            break;
                        case DevType.SSCNET3:
                            result = SSCNET3.SafeNativeMethods.StGetTorque(motInfo.ID, this.ID, ref tempInt);
                            Log.Add(new LogInfo(axisName, "StGetTorque", $"deviceID = {motInfo.ID}. torque = {tempInt}", result, LogLevel.ALL));
                            torque = Convert.ToDouble(tempInt);
                            break;
                        case DevType.MLink2:
                            result = MLink2.SafeNativeMethods.StGetTorque(motInfo.ID, this.ID, ref tempInt);
                            Log.Add(new LogInfo(axisName, "StGetTorque", $"deviceID = {motInfo.ID}. torque = {tempInt}", result, LogLevel.ALL));
                            torque = Convert.ToDouble(tempInt);
                            break;
                        case DevType.EtherCAT:
                            // Slave EtherCAT axes are not queried, so their reading stays at the
                            // last cached torque.
                            if (info.isSlave == false)
                            {
                                torque = EtherCAT.SafeNativeMethods.ecmSxSt_GetCurTorque(motInfo.ID, this.ID , ref result);
                                Log.Add(new LogInfo(axisName, "StGetTorque", $"deviceID = {motInfo.ID}. torque = {torque}", result, LogLevel.ALL));
                            }
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "torque_Get", ex));
                }

                // Returns the cached field, which is stale if the call threw or if no branch
                // updated it.
                return torque;
            }
            // Sends a target torque to the driver as an int; the cast truncates toward zero, e.g.
            // 12.7 becomes 12 and -3.9 becomes -3.
            set
            {
                try
                {
                    int result = 0;
                    switch (deviceType)
                    {
                        case DevType.RTEX:
                            result = RTEX.SafeNativeMethods.StSetTorque(motInfo.ID, this.ID, (int)value);
                            Log.Add(new LogInfo(axisName, "StSetTorque", $"deviceID = {motInfo.ID}. torque = {value}", result, LogLevel.ERROR));
                            break;
                        case DevType.MLink3:
                            result = MLink3.SafeNativeMethods.StSetTorque(motInfo.ID, this.ID, (int)value);
                            Log.Add(new LogInfo(axisName, "StSetTorque", $"deviceID = {motInfo.ID}. torque = {value}", result, LogLevel.ERROR));
                            break;
                        case DevType.SSCNET3:
                            result = SSCNET3.SafeNativeMethods.StSetTorque(motInfo.ID, this.ID, (int)value);
                            Log.Add(new LogInfo(axisName, "StSetTorque", $"deviceID = {motInfo.ID}. torque = {value}", result, LogLevel.ERROR));
                            break;
                        // MLink2 has no torque command here; result stays 0, so the value is still
                        // cached below.
                        case DevType.MLink2:
                            break;
                        case DevType.EtherCAT:
                            // The EtherCAT command returns its status through the ref argument
                            // rather than as a return value.
                            EtherCAT.SafeNativeMethods.ecmSxMot_SetTargTorq(motInfo.ID, this.ID, (int)value, ref result);
                            Log.Add(new LogInfo(axisName, "ecmSxMot_SetTargTorq", $"netID = {motInfo.ID}. torque = {value}", result, LogLevel.ERROR));
                            break;
                    }
                    if (result == 0)
                    {
                        // On success both the cached torque and targetTorque keep the untruncated
                        // double, e.g. 12.7, even though the device received 12.
                        this.torque = value;
                        targetTorque = value;
                    }
                }
                catch (Exception ex)
                {
                    // Failures are logged and swallowed, leaving both torque and targetTorque at
                    // their previous values.
                    Log.Add(new LogInfo(axisName, "torque_Set", ex));
                }
            }
        }
        #endregion
    }
}
