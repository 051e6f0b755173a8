/*
 * Sends one axis's speed settings to whichever motion library matches deviceType. It also reads
 * speed limits and servo state back. SetSpeedPattern_T pushes the pending axisSpeedMode and
 * axisSpeed values through device-specific calls and logs each return code. It then mirrors those
 * values into appSpeedMode and appSpeed and calls Axes.AxisSpeedChange. MaxSpeed and MinSpeed use
 * slots 4 and 5 of the same axisSpeed array as a cache: the getters refresh them where a query
 * exists, and the cached value is returned in every case. In the speed members, exceptions are
 * caught and logged rather than rethrown.
 */
using System;
using System.Windows.Forms;

namespace ElvaVia
{
    public partial class Info_Axis : IDisposable
    {
        /// <summary>
        /// The axisSpeed slots used here, going by the log text, are: 0 work speed, 1 accel time, 2
        /// decel time, 3 initial speed, 4 end or maximum speed, and 5 jerk ratio (EtherCAT only).
        /// No return code is checked, so a rejected call still moves on to the next step and to the
        /// mirror copy at the end.
        /// </summary>
        public void SetSpeedPattern_T()
        {
            try
            {
                int ret = 0;

                // Each case addresses the hardware differently. PCI_Pulse uses ID alone. The
                // network master types use motInfo.ID plus ID. The slave types add info.nodeID
                // between them.
                switch (deviceType)
                {
                    // PCI_Pulse needs three calls: initial speed first, then the
                    // mode/work/accel/decel pattern, then slot 4 as the upper speed range.
                    case DevType.PCI_Pulse:
                        ret = CMM.SafeNativeMethods.cmmSxOptSetIniSpeed(ID, axisSpeed[3]);
                        ElvaVia.Log.Add(new LogInfo(axisName, "cmmSxOptSetIniSpeed",
                            String.Format("initSpeed = {0}", axisSpeed[3]), ret));

                        ret = CMM.SafeNativeMethods.cmmCfgSetSpeedPattern_T(ID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2]);
                        ElvaVia.Log.Add(new LogInfo(axisName, "cmmCfgSetSpeedPattern_T",
                            String.Format("speedMode = {0}. workSpeed = {1}. accelTime = {2}. decelTime = {3}",
                            axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2]), ret));

                        ret = CMM.SafeNativeMethods.cmmCfgSetSpeedRange(ID, axisSpeed[4]);
                        ElvaVia.Log.Add(new LogInfo(axisName, "cmmCfgSetSpeedRange",
                            String.Format("maxSpeed = {0}", axisSpeed[4]), ret));
                        break;  // PCI_Pulse

                    case DevType.cEIP:
                        // No device call is made for cEIP, but the values are still mirrored into
                        // appSpeed after the switch.
                        break;  // cEIP

                    case DevType.RTEX:
                        // RTEX, MLink3, SSCNET3 and MLink2 masters take all five values in one
                        // call, in slot order 0 to 4.
                        ret = RTEX.SafeNativeMethods.CfgSetSpeedPattern_T(motInfo.ID, ID, axisSpeedMode,
                            axisSpeed[0], axisSpeed[1], axisSpeed[2], axisSpeed[3], axisSpeed[4]);
                        Log.Add(new LogInfo(axisName, "CfgSetSpeedPattern_T",
                            String.Format("deviceID = {0}. speedMode = {1}. workSpeed = {2}. accelTime = {3}. decelTime = {4}. init = {5}. end = {6}",
                            motInfo.ID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2], axisSpeed[3], axisSpeed[4]), ret));
                        break;  // RTEX

                    case DevType.MLink3:
                        ret = MLink3.SafeNativeMethods.CfgSetSpeedPattern_T(motInfo.ID, ID, axisSpeedMode,
                            axisSpeed[0], axisSpeed[1], axisSpeed[2], axisSpeed[3], axisSpeed[4]);
                        Log.Add(new LogInfo(axisName, "CfgSetSpeedPattern_T",
                            String.Format("deviceID = {0}. speedMode = {1}. workSpeed = {2}. accelTime = {3}. decelTime = {4}. init = {5}. end = {6}",
                            motInfo.ID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2], axisSpeed[3], axisSpeed[4]), ret));
                        break;  // MLink3

                    case DevType.SSCNET3:
                        ret = SSCNET3.SafeNativeMethods.CfgSetSpeedPattern_T(motInfo.ID, ID, axisSpeedMode,
                            axisSpeed[0], axisSpeed[1], axisSpeed[2], axisSpeed[3], axisSpeed[4]);
                        Log.Add(new LogInfo(axisName, "CfgSetSpeedPattern_T",
                            String.Format("deviceID = {0}. speedMode = {1}. workSpeed = {2}. accelTime = {3}. decelTime = {4}. init = {5}. end = {6}",
                            motInfo.ID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2], axisSpeed[3], axisSpeed[4]), ret));
                        break;

                    case DevType.MLink2:
                        ret = MLink2.SafeNativeMethods.CfgSetSpeedPattern_T(motInfo.ID, ID, axisSpeedMode,
                            axisSpeed[0], axisSpeed[1], axisSpeed[2], axisSpeed[3], axisSpeed[4]);
                        Log.Add(new LogInfo(axisName, "CfgSetSpeedPattern_T",
                            String.Format("deviceID = {0}. speedMode = {1}. workSpeed = {2}. accelTime = {3}. decelTime = {4}. init = {5}. end = {6}",
                            motInfo.ID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2], axisSpeed[3], axisSpeed[4]), ret));
                        break;  // MLink2

                    case DevType.EtherCAT:
                        // The EtherCAT call takes initial and end speed (slots 3 and 4) before
                        // work speed, accel and decel (slots 0 to 2). Its result comes back
                        // through ref ret rather than as a return value.
                        EtherCAT.SafeNativeMethods.ecmSxCfg_SetSpeedPatt_Time(motInfo.ID, 
                            ID, axisSpeedMode, axisSpeed[3], axisSpeed[4], axisSpeed[0], axisSpeed[1], axisSpeed[2], ref ret);
                        Log.Add(new LogInfo(axisName, "ecmSxCfg_SetSpeedPatt_Time",
                            String.Format("netID = {0}. speedMode = {1}. init = {2}. end = {3}. workSpeed = {4}. accelTime = {5}. decelTime = {6}",
                            motInfo.ID, axisSpeedMode, axisSpeed[3], axisSpeed[4], axisSpeed[0], axisSpeed[1], axisSpeed[2]), ret));

                        // Slot 5 goes out as the jerk ratio. On PCI_Pulse and cEIP, the MinSpeed
                        // and MaxSpeed getters overwrite that same slot with the device's minimum
                        // speed.
                        EtherCAT.SafeNativeMethods.ecmSxCfg_SetJerkRatio(motInfo.ID, ID, axisSpeed[5], ref ret);
                        Log.Add(new LogInfo(axisName, "ecmSxCfg_SetJerkRatio",
                            String.Format("netID = {0}. jerkRatio = {1}", motInfo.ID, axisSpeed[5]), ret));
                        break;  // EtherCAT

                    case DevType.ML2_Slave:
                        // Slave types repeat the PCI_Pulse three-step order (initial speed,
                        // pattern, range), with info.nodeID selecting the node.
                        ret = MLink2.SafeNativeMethods.PmSxSetOptIniSpeed(motInfo.ID, info.nodeID, ID, axisSpeed[3]);
                        Log.Add(new LogInfo(axisName, "PmSxSetOptIniSpeed",
                            String.Format("deviceID = {0}. nodeID = {1}. initSpeed = {2}",
                            motInfo.ID, ID, axisSpeed[3]), ret));

                        ret = MLink2.SafeNativeMethods.PmCfgSetSpeedPattern_T(motInfo.ID, info.nodeID,
                            ID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2]);
                        Log.Add(new LogInfo(axisName, "PmCfgSetSpeedPattern",
                            String.Format("deviceID = {0}. nodeID = {1}. speedMode = {2}. workSpeed = {3}. accelTime = {4}. decelTime = {5}",
                            motInfo.ID, info.nodeID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2]), ret));

                        // The speed range takes an int, so the cast truncates the fraction: a
                        // maximum of 5000.9 is sent as 5000.
                        ret = MLink2.SafeNativeMethods.PmCfgSetSpeedRange(motInfo.ID, info.nodeID, ID, (int)axisSpeed[4]);
                        Log.Add(new LogInfo(axisName, "PmCfgSetSpeedRange",
                            String.Format("deviceID = {0}. nodeID = {1}. maxPPS = {2}",
                            motInfo.ID, info.nodeID, axisSpeed[4]), ret));
                        break;  // ML2_Slave

                    case DevType.ML3_Slave:
                        ret = MLink3.SafeNativeMethods.PmSxSetOptIniSpeed(motInfo.ID, info.nodeID, ID, axisSpeed[3]);
                        Log.Add(new LogInfo(axisName, "PmSxSetOptIniSpeed",
                            String.Format("deviceID = {0}. nodeID = {1}. initSpeed = {2}",
                            motInfo.ID, ID, axisSpeed[3]), ret));

                        ret = MLink3.SafeNativeMethods.PmCfgSetSpeedPattern_T(motInfo.ID, info.nodeID,
                            ID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2]);
                        Log.Add(new LogInfo(axisName, "PmCfgSetSpeedPattern",
                            String.Format("deviceID = {0}. nodeID = {1}. speedMode = {2}. workSpeed = {3}. accelTime = {4}. decelTime = {5}",
                            motInfo.ID, info.nodeID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2]), ret));

                        ret = MLink3.SafeNativeMethods.PmCfgSetSpeedRange(motInfo.ID, info.nodeID, ID, (int)axisSpeed[4]);
                        Log.Add(new LogInfo(axisName, "PmCfgSetSpeedRange",
                            String.Format("deviceID = {0}. nodeID = {1}. maxPPS = {2}",
                            motInfo.ID, info.nodeID, axisSpeed[4]), ret));
                        break;  // ML3 Slave

                    case DevType.RT_Slave:
                        ret = RTEX.SafeNativeMethods.PmSxSetOptIniSpeed(motInfo.ID, info.nodeID, ID, axisSpeed[3]);
                        Log.Add(new LogInfo(axisName, "PmSxSetOptIniSpeed",
                            String.Format("deviceID = {0}. nodeID = {1}. initSpeed = {2}",
                            motInfo.ID, ID, axisSpeed[3]), ret));

                        ret = RTEX.SafeNativeMethods.PmCfgSetSpeedPattern_T(motInfo.ID, info.nodeID,
                            ID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2]);
                        Log.Add(new LogInfo(axisName, "PmCfgSetSpeedPattern",
                            String.Format("deviceID = {0}. nodeID = {1}. speedMode = {2}. workSpeed = {3}. accelTime = {4}. decelTime = {5}",
                            motInfo.ID, info.nodeID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2]), ret));

                        ret = RTEX.SafeNativeMethods.PmCfgSetSpeedRange(motInfo.ID, info.nodeID, ID, (int)axisSpeed[4]);
                        Log.Add(new LogInfo(axisName, "PmCfgSetSpeedRange",
                            String.Format("deviceID = {0}. nodeID = {1}. maxPPS = {2}",
                            motInfo.ID, info.nodeID, axisSpeed[4]), ret));
                        break;  // RT_Slave
                }

                // The mirror copy runs for every device type, including cEIP and types with no
                // case, once the switch finishes without throwing. It copies exactly six slots, so
                // both arrays must hold at least six elements.
                appSpeedMode = axisSpeedMode;
                for (int i = 0; i < 6; i++)
                    appSpeed[i] = axisSpeed[i];
                // Called only after appSpeed is filled, so whatever reacts to the change sees the
                // new values.
                Axes.AxisSpeedChange();
            }
            catch (Exception ex)
            {
                // An exception from any native call skips the remaining calls, the appSpeed copy
                // and the change notification.
                ElvaVia.Log.Add(new LogInfo(axisName, "SetSpeedPattern_T", ex));
            }
        }


        /// <summary>
        /// Reads the device's upper speed limit into axisSpeed[4] where a query exists, then
        /// returns that slot. Types with no query case get the cached value.
        /// </summary>
        public double MaxSpeed
        {
            get
            {
                try
                {
                    int ret = 0;

                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            // The ref arguments write straight into the array. Slot 5 takes the
                            // minimum and slot 4 the maximum, so this read also refreshes
                            // MinSpeed's cache.
                            ret = CMM.SafeNativeMethods.cmmCfgGetSpeedRange(ID, ref axisSpeed[5], ref axisSpeed[4]);
                            Log.Add(new LogInfo(axisName, "cmmCfgGetSpeedRange",
                                String.Format("minPPS = {0}. maxPPS = {1}",
                                axisSpeed[5], axisSpeed[4]), ret, LogLevel.ALL));
                            break;

                        case DevType.cEIP:
                            ret = cEIP.SafeNativeMethods.cemCfgSpeedRange_Get(ID, ref axisSpeed[5], ref axisSpeed[4]);
                            Log.Add(new LogInfo(axisName, "cemCfgSpeedRange_Get",
                                String.Format("minPPS = {0}. maxPPS = {1}",
                                    axisSpeed[5], axisSpeed[4]), ret, LogLevel.ALL));
                            break;
                        case DevType.EtherCAT:
                            // EtherCAT has no query here, so the last value stored by the setter
                            // or by SetSpeedPattern_T is returned.
                            break;
                        case DevType.ML2_Slave:
                            // The slave query reports an int through the shared tempInt field,
                            // which is then widened into the double slot.
                            ret = MLink2.SafeNativeMethods.PmCfgGetSpeedRange(motInfo.ID, info.nodeID, ID, ref tempInt);
                            axisSpeed[4] = tempInt;
                            Log.Add(new LogInfo(axisName, "PmCfgGetSpeedRange",
                                String.Format("deviceID = {0}. nodeID = {1}. maxPPS = {2}",
                                motInfo.ID, info.nodeID, axisSpeed[4]), ret, LogLevel.ALL));
                            break;  // ML2_Slave

                        case DevType.ML3_Slave:
                            ret = MLink3.SafeNativeMethods.PmCfgGetSpeedRange(motInfo.ID, info.nodeID, ID, ref tempInt);
                            axisSpeed[4] = tempInt;
                            Log.Add(new LogInfo(axisName, "PmCfgGetSpeedRange",
                                String.Format("deviceID = {0}. nodeID = {1}. maxPPS = {2}",
                                motInfo.ID, info.nodeID, axisSpeed[4]), ret, LogLevel.ALL));
                            break;  // ML3_Slave

                        case DevType.RT_Slave:
                            ret = RTEX.SafeNativeMethods.PmCfgGetSpeedRange(motInfo.ID, info.nodeID, ID, ref tempInt);
                            axisSpeed[4] = tempInt;
                            Log.Add(new LogInfo(axisName, "PmCfgGetSpeedRange",
                                String.Format("deviceID = {0}. nodeID = {1}. maxPPS = {2}",
                                motInfo.ID, info.nodeID, axisSpeed[4]), ret, LogLevel.ALL));
                            break;  // RT_Slave
                    }
                }
                catch (Exception ex)
                {
                    ElvaVia.Log.Add(new LogInfo(axisName, "MaxSpeed_Get", ex));
                }
                // The slot is returned whether the query failed, threw or was never made; ret only
                // reaches the log.
                return axisSpeed[4];
            }
            // Sends a new upper speed limit and updates axisSpeed[4] only when the device accepts
            // it. ret starts at 0, so types with no case here still update the cache without any
            // device call. Examples are the RTEX and MLink3 masters, EtherCAT axes that are not
            // slaves, and EtherCAT slaves of other servo types.
            set
            {
                try
                {
                    int ret = 0;

                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            ret = CMM.SafeNativeMethods.cmmCfgSetSpeedRange(ID, value);
                            ElvaVia.Log.Add(new LogInfo(axisName, "cmmCfgSetSpeedRange",
                                String.Format("maxPPS = {0}", value), ret));
                            break;

                        case DevType.cEIP:
                            ret = cEIP.SafeNativeMethods.cemCfgSpeedRange_Set(ID, value);
                            ElvaVia.Log.Add(new LogInfo(axisName, "cemCfgSpeedRange_Set",
                                String.Format("maxPPS = {0}", value), ret));
                            break;

                        case DevType.EtherCAT:
                            if (info.isSlave)
                            {
                                // A disconnected EtherCAT slave returns at once, leaving the cache
                                // untouched.
                                if (connectState == 0)  return;

                                switch (info.servoType)
                                {
                                    case Item.ServoType.ETS_MC02P:
                                        float valF = (float)value;
                                        // The object index is shifted per axis on a multi-axis
                                        // slave. For example, if pdoEntryOffset were 0x800, the
                                        // axis with indexOnSlave 1 would write to 0x687F. The
                                        // value is narrowed to a 4-byte float before writing.
                                        ElvaVia.EtherCAT.EtherCAT_ref.ecSlv_WriteCoeSdo_Float(
                                            motInfo.ID, info.physAddr,
                                            0x607F + indexOnSlave * pdoEntryOffset, 0x00,
                                            AppState.isComptAccess,
                                            4,
                                            ref valF, ref ret, LogLevel.CMD);
                                        // This code marks the slave as disconnected and leaves
                                        // without caching. Every later set on this axis then exits
                                        // at the connectState check until connectState is set
                                        // non-zero again.
                                        if (ret == -5020)
                                        {
                                            connectState = 0;
                                            return;
                                        }
                                        // The cache is written here even if ret is non-zero but
                                        // not -5020. On ret 0 it is written again below.
                                        axisSpeed[4] = value;
                                        break;  // MC02P
                                }
                            }
                            break;  // EtherCAT

                        case DevType.ML2_Slave:
                            // The cast drops the fraction, as in SetSpeedPattern_T. The cache
                            // below still stores the untruncated value.
                            ret = MLink2.SafeNativeMethods.PmCfgSetSpeedRange(motInfo.ID, info.nodeID, ID, (int)value);
                            Log.Add(new LogInfo(axisName, "PmCfgGetSpeedRange",
                                String.Format("deviceID = {0}. nodeID = {1}. maxPPS = {2}",
                                motInfo.ID, info.nodeID, value), ret));
                            break;  // ML2_Slave

                        case DevType.ML3_Slave:
                            ret = MLink3.SafeNativeMethods.PmCfgSetSpeedRange(motInfo.ID, info.nodeID, ID, (int)value);
                            Log.Add(new LogInfo(axisName, "PmCfgGetSpeedRange",
                                String.Format("deviceID = {0}. nodeID = {1}. maxPPS = {2}",
                                motInfo.ID, info.nodeID, value), ret));
                            break;  // ML3_Slave

                        case DevType.RT_Slave:
                            ret = RTEX.SafeNativeMethods.PmCfgSetSpeedRange(motInfo.ID, info.nodeID, ID, (int)value);
                            Log.Add(new LogInfo(axisName, "PmCfgGetSpeedRange",
                                String.Format("deviceID = {0}. nodeID = {1}. maxPPS = {2}",
                                motInfo.ID, info.nodeID, value), ret));
                            break;  // RT_Slave
                    }

                    // Only success updates the cache, so a failed set leaves MaxSpeed returning
                    // the previous limit.
                    if (ret == 0)
                    {
                        axisSpeed[4] = value;
                    }
                }
                catch (Exception ex)
                {
                    ElvaVia.Log.Add(new LogInfo(axisName, "MaxSpeed_Set", ex));
                }
            }
        }

        /// <summary>
        /// Read-only lower speed limit. Only PCI_Pulse and cEIP query the device, and that query
        /// also refreshes axisSpeed[4] as a side effect.
        /// </summary>
        public double MinSpeed
        {
            get
            {
                try
                {
                    int ret = 0;

                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            ret = CMM.SafeNativeMethods.cmmCfgGetSpeedRange(ID, ref axisSpeed[5], ref axisSpeed[4]);
                            Log.Add(new LogInfo(axisName, "cmmCfgGetSpeedRange",
                                String.Format("minPPS = {0}. maxPPS = {1}",
                                axisSpeed[5], axisSpeed[4]), ret, LogLevel.ALL));
                            break;

                        case DevType.cEIP:
                            ret = cEIP.SafeNativeMethods.cemCfgSpeedRange_Get(ID, ref axisSpeed[5], ref axisSpeed[4]);
                            Log.Add(new LogInfo(axisName, "cemCfgSpeedRange_Get",
                                String.Format("minPPS = {0}. maxPPS = {1}",
                                    axisSpeed[5], axisSpeed[4]), ret, LogLevel.ALL));
                            break;
                    }
                }
                catch (Exception ex)
                {
                    ElvaVia.Log.Add(new LogInfo(axisName, "MinSpeed_Get", ex));                    
                }
                // For other device types this returns whatever slot 5 holds. On EtherCAT that is
                // the jerk ratio last sent by SetSpeedPattern_T.
                return axisSpeed[5];
            }
        }


        /// <summary>
        /// Every read and every accepted write shifts the current state into servoOnState_prv
        /// first. That lets a caller compare the state before and after the most recent change.
        /// </summary>
        public Boolean IsServoOn
        {
            get
            {
                int err = 0;

                servoOnState_prv = servoOnState;
                // Each read queries the hardware rather than returning the cached flag. The error
                // code in err is not examined.
                servoOnState = ZalmeRex.GetServoOn(this.motInfo.devInfo.DeviceIndex, info.nodeID, this.ID, ref err);

                return servoOnState;
            }
            set
            {
                int err = 0;

                // Both state fields change only when SetServoOn returns true. On false, the cached
                // state still shows the previous value.
                if (ZalmeRex.SetServoOn(this.motInfo.devInfo.DeviceIndex, info.nodeID, this.ID, value, ref err))
                {
                    servoOnState_prv = servoOnState;
                    servoOnState = value;
                }
            }
        }
    }
}
