using System;
using System.Timers;

namespace ElvaVia
{
    public partial class Info_Axis
    {
        #region Property
        /**********************************************************************************
        * Property                                                                        *
        **********************************************************************************/
        #region 부가설정 (주요 설정은 Config.cs로 이동)

        /// <summary>
        /// PTP에 대한 설정 이후, 모션 보드의 펄스 출력부와 엔코더 입력부 사이에 
        /// 동기신호에 대한 처리를 수행하고 있는지에 대한 여부를 확인합니다.
        /// </summary>
        public bool Sync_Enable
        {
            // Reading refreshes the cached flag only on EtherCAT. Every other device type returns
            // the last cached value untouched.
            get
            {
                try
                {
                    int ret = 0;

                    // The snapshot of the cached flag is taken before the query so the change log
                    // can report old → new. It is overwritten on every read, so a given change is
                    // logged once, on the first read that sees it.
                    sync_Enable_prv = sync_Enable;

                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            break;
                        case DevType.RTEX:
                            break;
                        case DevType.MLink2:
                            break;
                        case DevType.MLink3:
                            break;
                        case DevType.SSCNET3:
                            break;
                        case DevType.EtherCAT:
                            // The native call writes straight into sync_Enable, and the one-shot
                            // flag goes into the shared tempBool scratch field. ret is filled but
                            // not checked, so whatever the call leaves in the field is returned
                            // regardless of the result code.
                            EtherCAT.SafeNativeMethods.ecmSxCfg_GetSyncOtherEnable(motInfo.ID, ID, ref sync_Enable, ref tempBool, ref ret);
                            if(sync_Enable != sync_Enable_prv)
                                Log.Add(new LogInfo(axisName, "ecmSxCfg_GetSyncOtherEnable", $"netID = {motInfo.ID}. isEnable = {sync_Enable_prv} → {sync_Enable}. isOneShot = {tempBool}", ret, LogLevel.SETUPCHANGE));
                            break;
                        default:
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "syncEnable_Get", ex));
                }

                return sync_Enable;
            }
            // Writes the flag to the device only on EtherCAT, always with the one-shot option off.
            // On the other device types no native call runs, ret stays 0, and the cached flag is
            // still updated.
            set
            {
                try
                {
                    int ret = 0;

                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            break;
                        case DevType.RTEX:
                            break;
                        case DevType.MLink2:
                            break;
                        case DevType.MLink3:
                            break;
                        case DevType.SSCNET3:
                            break;
                        case DevType.EtherCAT:
                            EtherCAT.SafeNativeMethods.ecmSxCfg_SetSyncOtherEnable(motInfo.ID, ID, value, false, ref ret);
                            Log.Add(new LogInfo(axisName, "ecmSxCfg_SetSyncOtherEnable", $"netID = {motInfo.ID}. isEnable = {value}. isOneShot = false", ret, LogLevel.ERROR));
                            break;
                        default:
                            break;
                    }

                    // A non-zero ret from the EtherCAT call leaves the cache at its old value, so
                    // a later get still shows the previous state. An exception thrown inside the
                    // try also skips this assignment.
                    if (ret == 0)
                    {
                        sync_Enable = value;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "syncEnable_Set", ex));
                }
            }
        }

        /// <summary>
        /// 동기신호를 전달받음에 있어 참조할 축 번호를 확인합니다.
        /// </summary>
        public int Sync_RefAxis
        {
            // On PCI_Pulse and EtherCAT the query fills the reference axis together with the type
            // and method fields (and sync_Position on EtherCAT). Reading this property therefore
            // also refreshes the caches that the other Sync_ properties and all the setters rely
            // on.
            get
            {
                try
                {
                    int ret = 0;

                    // The previous axis is kept only for the change log. Type, method and position
                    // changes picked up by the same call land in their caches without a log line
                    // here.
                    sync_RefAxis_prv = sync_RefAxis;

                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            // Unlike the EtherCAT calls, the CMM call hands back its result code
                            // as a return value instead of through a ref argument.
                            ret = CMM.SafeNativeMethods.cmmSxOptGetSyncMode(ID, ref sync_Type, ref sync_RefAxis, ref sync_Method);
                            // An axis outside 0 to AxisCount−1 is replaced by the preceding axis
                            // number, wrapping at zero. With AxisCount 4, axis 2 falls back to 1
                            // and axis 0 falls back to 3. This substitute stays only in the cache,
                            // is not written to the board, and is not logged.
                            if (sync_RefAxis >= 0 && sync_RefAxis < motInfo.AxisCount)
                            {
                                if (sync_RefAxis_prv != sync_RefAxis)
                                    Log.Add(new LogInfo(axisName, "cmmSxOptGetSyncMode", $"syncType = {sync_Type}. syncAxis = {sync_RefAxis_prv} → {sync_RefAxis}. syncMethod = {sync_Method}", ret, LogLevel.SETUPCHANGE));
                            }
                            else
                                sync_RefAxis = ID == 0 ? motInfo.AxisCount - 1 : ID - 1;
                            break;
                        case DevType.RTEX:
                            break;
                        case DevType.MLink2:
                            break;
                        case DevType.MLink3:
                            break;
                        case DevType.SSCNET3:
                            break;
                        case DevType.EtherCAT:
                            // sync_Position is only read here and sent back unchanged by the
                            // EtherCAT setters of this group, so this read is what keeps that slot
                            // current.
                            EtherCAT.SafeNativeMethods.ecmSxCfg_GetSyncOtherEnv(motInfo.ID, ID, ref sync_RefAxis, ref sync_Type, ref sync_Method, ref sync_Position, ref ret);
                            if (sync_RefAxis_prv != sync_RefAxis)
                                Log.Add(new LogInfo(axisName, "ecmSxCfg_GetSyncOtherEnv", $"netID = {motInfo.ID}. syncAxis = {sync_RefAxis_prv} → {sync_RefAxis}. syncType = {sync_Type}. syncMethod = {sync_Method}. syncPosition = {sync_Position}", ret, LogLevel.SETUPCHANGE));
                            break;
                        default:
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "syncAxis_Get", ex));
                }

                return sync_RefAxis;
            }
            // Every setter in this group writes the full sync tuple, using the new value for its
            // own slot and the cached fields for the others. If those caches were never refreshed
            // by a get, whatever they hold is sent along with the new value.
            set
            {
                try
                {
                    int ret = 0;

                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            // The CMM call's return value is not captured, so ret remains 0 and
                            // the cache below is updated whether or not the board accepted the
                            // mode.
                            CMM.SafeNativeMethods.cmmSxOptSetSyncMode(ID, sync_Type, value, sync_Method);
                            Log.Add(new LogInfo(axisName, "cmmSxOptSetSyncMode", $"syncType = {sync_Type}. syncAxis = {value}. syncMethod = {sync_Method}", ret, LogLevel.ERROR));
                            break;
                        case DevType.RTEX:
                            break;
                        case DevType.MLink2:
                            break;
                        case DevType.MLink3:
                            break;
                        case DevType.SSCNET3:
                            break;
                        case DevType.EtherCAT:
                            // Arguments go in the order reference axis, type, method, cached
                            // position, while the CMM call above takes type, axis, method.
                            EtherCAT.SafeNativeMethods.ecmSxCfg_SetSyncOtherEnv(motInfo.ID, ID, value, sync_Type, sync_Method, sync_Position, ref ret);
                            Log.Add(new LogInfo(axisName, "ecmSxCfg_GetSyncOtherEnv", $"netID = {motInfo.ID}. syncAxis = {value}. syncType = {sync_Type}. syncMethod = {sync_Method}. syncPosition = {sync_Position}", ret, LogLevel.ERROR));
                            break;
                        default:
                            break;
                    }

                    // Only EtherCAT can make ret non-zero here. On PCI_Pulse and on the device
                    // types with empty cases, the new axis is cached unconditionally.
                    if (ret == 0)
                    {
                        sync_RefAxis = value;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "syncAxis_Set", ex));
                }
            }
        }

        /// <summary>
        /// 동기 모드의 Type 값을 확인하거나 설정합니다.
        /// </summary>
        public int Sync_Type
        {
            // This is the same query as Sync_RefAxis, so a read here also overwrites the cached
            // axis and method. On PCI_Pulse it does not apply the out-of-range axis fallback, so a
            // raw axis value from the board can stay in the cache.
            get
            {
                try
                {
                    int ret = 0;

                    // The snapshot is for the change log only. If Sync_RefAxis or Sync_Method was
                    // read just before, the type cache is already current and no change is
                    // reported here.
                    sync_Type_prv = sync_Type;

                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            ret = CMM.SafeNativeMethods.cmmSxOptGetSyncMode(ID, ref sync_Type, ref sync_RefAxis, ref sync_Method);
                            if (sync_Type_prv != sync_Type)
                                Log.Add(new LogInfo(axisName, "cmmSxOptGetSyncMode", $"syncType = {sync_Type_prv} → {sync_Type}. syncAxis = {sync_RefAxis}. syncMethod = {sync_Method}", ret, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.RTEX:
                            break;
                        case DevType.MLink2:
                            break;
                        case DevType.MLink3:
                            break;
                        case DevType.SSCNET3:
                            break;
                        case DevType.EtherCAT:
                            EtherCAT.SafeNativeMethods.ecmSxCfg_GetSyncOtherEnv(motInfo.ID, ID, ref sync_RefAxis, ref sync_Type, ref sync_Method, ref sync_Position, ref ret);
                            if (sync_Type_prv != sync_Type)
                                Log.Add(new LogInfo(axisName, "ecmSxCfg_GetSyncOtherEnv", $"netID = {motInfo.ID}. syncAxis = {sync_RefAxis}. syncType = {sync_Type_prv} → {sync_Type}. syncMethod = {sync_Method}. syncPosition = {sync_Position}", ret, LogLevel.SETUPCHANGE));
                            break;
                        default:
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "syncType_Get", ex));
                }

                return sync_Type;
            }
            // The type is sent together with the cached axis and method (plus position on
            // EtherCAT). Reading Sync_RefAxis or Sync_Method first keeps those slots from carrying
            // stale values to the device.
            set
            {
                try
                {
                    int ret = 0;

                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            // As in the other CMM setters, the return value is ignored and ret
                            // stays 0, so success is assumed.
                            CMM.SafeNativeMethods.cmmSxOptSetSyncMode(ID, value, sync_RefAxis, sync_Method);
                            Log.Add(new LogInfo(axisName, "cmmSxOptSetSyncMode", $"syncType = {value}. syncAxis = {sync_RefAxis}. syncMethod = {sync_Method}", ret, LogLevel.ERROR));
                            break;
                        case DevType.RTEX:
                            break;
                        case DevType.MLink2:
                            break;
                        case DevType.MLink3:
                            break;
                        case DevType.SSCNET3:
                            break;
                        case DevType.EtherCAT:
                            EtherCAT.SafeNativeMethods.ecmSxCfg_SetSyncOtherEnv(motInfo.ID, ID, sync_RefAxis, value, sync_Method, sync_Position, ref ret);
                            Log.Add(new LogInfo(axisName, "ecmSxCfg_GetSyncOtherEnv", $"netID = {motInfo.ID}. syncAxis = {sync_RefAxis}. syncType = {value}. syncMethod = {sync_Method}. syncPosition = {sync_Position}", ret, LogLevel.ERROR));
                            break;
                        default:
                            break;
                    }

                    // Mirrors Sync_RefAxis: only a failed EtherCAT call keeps the old type cached.
                    if (ret == 0)
                    {
                        sync_Type = value;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "syncType_Set", ex));
                }
            }
        }

        /// <summary>
        /// 동기 모드의 Method 값을 확인하거나 설정합니다.
        /// </summary>
        public int Sync_Method
        {
            // The method read uses the same combined query. On PCI_Pulse it, too, caches the
            // board's axis without the range fallback that Sync_RefAxis applies.
            get
            {
                try
                {
                    int ret = 0;

                    sync_Method_prv = sync_Method;

                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            ret = CMM.SafeNativeMethods.cmmSxOptGetSyncMode(ID, ref sync_Type, ref sync_RefAxis, ref sync_Method);
                            if (sync_Method_prv != sync_Method)
                                Log.Add(new LogInfo(axisName, "cmmSxOptGetSyncMode", $"syncType = {sync_Type}. syncAxis = {sync_RefAxis}. syncMethod = {sync_Method_prv} → {sync_Method}", ret, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.RTEX:
                            break;
                        case DevType.MLink2:
                            break;
                        case DevType.MLink3:
                            break;
                        case DevType.SSCNET3:
                            break;
                        case DevType.EtherCAT:
                            EtherCAT.SafeNativeMethods.ecmSxCfg_GetSyncOtherEnv(motInfo.ID, ID, ref sync_RefAxis, ref sync_Type, ref sync_Method, ref sync_Position, ref ret);
                            if (sync_Method_prv != sync_Method)
                                Log.Add(new LogInfo(axisName, "ecmSxCfg_GetSyncOtherEnv", $"netID = {motInfo.ID}. syncAxis = {sync_RefAxis}. syncType = {sync_Type}. syncMethod = {sync_Method_prv} → {sync_Method}. syncPosition = {sync_Position}", ret, LogLevel.SETUPCHANGE));
                            break;
                        default:
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "syncMethod_Get", ex));
                }

                return sync_Method;
            }
            set
            {
                try
                {
                    int ret = 0;

                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            // Method is the last argument to the CMM call, but third of four in
                            // the EtherCAT call below (axis, type, method, position).
                            CMM.SafeNativeMethods.cmmSxOptSetSyncMode(ID, sync_Type, sync_RefAxis, value);
                            Log.Add(new LogInfo(axisName, "cmmSxOptSetSyncMode", $"syncType = {sync_Type}. syncAxis = {sync_RefAxis}. syncMethod = {value}", ret, LogLevel.ERROR));
                            break;
                        case DevType.RTEX:
                            break;
                        case DevType.MLink2:
                            break;
                        case DevType.MLink3:
                            break;
                        case DevType.SSCNET3:
                            break;
                        case DevType.EtherCAT:
                            EtherCAT.SafeNativeMethods.ecmSxCfg_SetSyncOtherEnv(motInfo.ID, ID, sync_RefAxis, sync_Type, value, sync_Position, ref ret);
                            Log.Add(new LogInfo(axisName, "ecmSxCfg_GetSyncOtherEnv", $"netID = {motInfo.ID}. syncAxis = {sync_RefAxis}. syncType = {sync_Type}. syncMethod = {value}. syncPosition = {sync_Position}", ret, LogLevel.ERROR));
                            break;
                        default:
                            break;
                    }

                    // Same rule as the other sync setters: only a non-zero EtherCAT result
                    // prevents the method from being cached.
                    if (ret == 0)
                    {
                        sync_Method = value;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "syncMethod_Set", ex));
                }
            }
        }

        #endregion
        #endregion

        #region 속도(속도 비례 출력 주파수) 설정값 & 읽기값

        /// <summary>
        /// 지정된 축[축 번호]에 대한 현재 속도를 확인합니다.
        /// </summary>
        public int Velocity
        {
            // PCI_Pulse and MLink2 return the cached velocity, which on those types only changes
            // through the setter. RTEX, MLink3 and SSCNET3 each read it through their own
            // StGetVelocity directly into the field.
            get
            {
                try
                {
                    int ret = 0;
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            break;
                        case DevType.RTEX:
                            ret = RTEX.SafeNativeMethods.StGetVelocity(motInfo.ID, ID, ref velocity);
                            Log.Add(new LogInfo(axisName, "StGetVelocity", $"deviceID = {motInfo.ID}. velocity = {velocity}", ret, LogLevel.ALL));
                            break;
                        case DevType.MLink2:
                            break;
                        case DevType.MLink3:
                            ret = MLink3.SafeNativeMethods.StGetVelocity(motInfo.ID, ID, ref velocity);
                            Log.Add(new LogInfo(axisName, "StGetVelocity", $"deviceID = {motInfo.ID}. velocity = {velocity}", ret, LogLevel.ALL));
                            break;
                        case DevType.SSCNET3:
                            ret = SSCNET3.SafeNativeMethods.StGetVelocity(motInfo.ID, ID, ref velocity);
                            Log.Add(new LogInfo(axisName, "StGetVelocity", $"deviceID = {motInfo.ID}. velocity = {velocity}", ret, LogLevel.ALL));
                            break;
                        case DevType.EtherCAT:
                            // An EtherCAT axis that is not a slave reports the target velocity
                            // held by the master library, narrowed to int by the cast. A slave
                            // axis instead reads the actual velocity from the input PDO image, so
                            // the two paths return different kinds of value.
                            if (!info.isSlave)
                            {
                                velocity = (int)EtherCAT.SafeNativeMethods.ecmSxMot_GetTargVel(motInfo.ID, ID, ref ret);
                                Log.Add(new LogInfo(axisName, "ecmSxMot_GetTargVel", $"netID = {motInfo.ID}. velocity = {velocity}", ret, LogLevel.ALL));
                            }
                            else
                            {
                                // No native call runs on this path, so nothing is logged and the
                                // value is only as fresh as the last update of inPDO.
                                velocity = inPDO.Velocity_Actual_Value;
                            }
                            break;
                        default:
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "velocity_Get", ex));
                }

                // After an exception, the last cached velocity is returned.
                return velocity;
            }
            // RTEX, MLink3 and SSCNET3 go through their StSetVelocity calls, and the result code
            // is checked below. PCI_Pulse and MLink2 do nothing on the device but still update
            // both caches, because ret stays 0.
            set
            {
                try
                {
                    int ret = 0;
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            break;
                        case DevType.RTEX:
                            ret = RTEX.SafeNativeMethods.StSetVelocity(motInfo.ID, ID, value);
                            Log.Add(new LogInfo(axisName, "StSetVelocity", $"deviceID = {motInfo.ID}. velocity = {value}", ret, LogLevel.ERROR));
                            break;
                        case DevType.MLink2:
                            break;
                        case DevType.MLink3:
                            ret = MLink3.SafeNativeMethods.StSetVelocity(motInfo.ID, ID, value);
                            Log.Add(new LogInfo(axisName, "StSetVelocity", $"deviceID = {motInfo.ID}. velocity = {value}", ret, LogLevel.ERROR));
                            break;
                        case DevType.SSCNET3:
                            ret = SSCNET3.SafeNativeMethods.StSetVelocity(motInfo.ID, ID, value);
                            Log.Add(new LogInfo(axisName, "StSetVelocity", $"deviceID = {motInfo.ID}. velocity = {value}", ret, LogLevel.ERROR));
                            break;
                        case DevType.EtherCAT:
                            if (!info.isSlave)  //  Position 모드에서 목표 속도 Set하면 동작 도중에도 바로 적용
                            {
                                // The result comes back through ret, so a rejected target leaves
                                // both caches unchanged.
                                EtherCAT.SafeNativeMethods.ecmSxMot_SetTargVel(motInfo.ID, ID, value, ref ret);
                                Log.Add(new LogInfo(axisName, "ecmSxMot_SetTargVel", $"netID = {motInfo.ID}. velocity = {value}", ret, LogLevel.ERROR));
                            }
                            else  // PDO 통신 Velocity 직접 갱신하면 1주기 내에 갱신이 이루어지지 않아 Fault 띄우고 Off
                            {
                                // 설정하려는 속도가 현재 모드I 속도가 아니면 속도 모드로 변경
                                if (inPDO.Modes_of_Operation_Display != 3) //  Velocity 모드가 아니면 변경
                                {
                                    // The mode switch is written out on its own before the control
                                    // word is touched. It only happens when the input image
                                    // reports a mode other than 3, which saves a write when the
                                    // drive is already in that mode.
                                    outPDO.Modes_of_Operation = 3;
                                    WriteOutPDO();
                                }
                                // Clears bit 4 while keeping the other bits; for example, a
                                // control word of 0x11F becomes 0x10F.
                                outPDO.Control_Word &= ~0x10;       // 속도 갱신을 위한 Operation Enable 비활성화
                                WriteOutPDO();
                                // Blocks the calling thread for about 3 ms. This ensures the
                                // cleared control word goes out in its own write before the write
                                // that carries the new target.
                                System.Threading.Thread.Sleep(3);
                                // The target is only set in the output image here and reaches the
                                // drive with the next WriteOutPDO call.
                                outPDO.Target_Velocity = value;  // 속도 갱신만 적용 (Target_Velocity Profile Acceleration 혹은 Profile Deceleration 값에 의해 줄어들 수 있음)
                                // Clears bit 8 on the same word, so continuing the example, 0x10F
                                // becomes 0x00F. Both bits are cleared when the new target is
                                // sent.
                                outPDO.Control_Word &= ~0x100;      // 속도 갱신을 위한 Operation Enable 활성화
                                WriteOutPDO();
                            }
                            break;
                        default:
                            break;
                    }

                    // On the slave path nothing assigns ret, so the caches are always updated
                    // there. Both velocity and targetVelocity take the requested value, and a
                    // later get on RTEX, MLink3, SSCNET3 or EtherCAT replaces velocity with a
                    // device reading.
                    if (ret == 0)
                    {
                        velocity = value;
                        targetVelocity = value;
                    }
                }
                catch (Exception ex)
                {
                    // If an exception is thrown partway through the slave path, any output PDO
                    // writes already made stay in effect while both caches keep their old values.
                    Log.Add(new LogInfo(axisName, "velocity_Set", ex));
                }
            }
        }
        #endregion
    }
}
