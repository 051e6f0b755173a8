/*
 * Pushes an axis's speed profile to the motion controller family selected by deviceType, and reads
 * it back from that controller. The profile is held in axisSpeedMode and the six-slot axisSpeed
 * array. The calls below use those slots as work speed, acceleration, deceleration, initial speed,
 * and end or maximum speed; the sixth slot is the jerk ratio on EtherCAT and the minimum speed
 * when read from PCI_Pulse. SetSpeedPattern and SetSpeedRatio send values out of axisSpeed, then
 * mirror axisSpeedMode and axisSpeed into appSpeedMode and appSpeed and notify Axes.
 * GetSpeedPattern_T works the other way, overwriting axisSpeed and axisSpeedMode by reference from
 * the controller. Native status codes are logged, not checked, and exceptions raised inside each
 * method body are caught and logged.
 */
using System;
using System.Runtime.InteropServices;

using ElvaVia.CMM;
using ElvaVia.cEIP;
using ElvaVia.RTEX;
using ElvaVia.EtherCAT;
using ElvaVia.MLink3;
using ElvaVia.SSCNET3;
using ElvaVia.MLink2;

namespace ElvaVia
{
    public partial class Info_Axis : IDisposable
    {
        #region Public - Methods        
        /// <summary>
        /// Sends axisSpeedMode and axisSpeed to the controller for deviceType, then copies them
        /// into appSpeedMode and appSpeed. Each status lands in result, is logged at ERROR level
        /// and is then overwritten by the next call, so a failing call stops neither the later
        /// calls nor the copy at the end. A deviceType with no matching case sends nothing but
        /// still gets the copy.
        /// </summary>
        public void SetSpeedPattern()
        {
            try
            {
                int result = 0;

                    // PCI_Pulse, cEIP and the three *_Slave cases split the profile over an
                    // initial-speed call, a pattern call and a range call. RTEX, MLink3, SSCNET3
                    // and MLink2 pass everything in one call addressed by motInfo.ID and ID.
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            // Initial speed comes from slot 3 and is sent before the pattern and
                            // range calls.
                            result = CMM.SafeNativeMethods.cmmSxOptSetIniSpeed(ID, axisSpeed[3]);
                            Log.Add(new LogInfo(axisName, "cmmSxOptSetIniSpeed", string.Format("initSpeed = {0}", axisSpeed[3]), result, LogLevel.ERROR));

                            // Slots 0, 1 and 2 go out as work speed, acceleration and
                            // deceleration, in that argument order, after axisSpeedMode.
                            result = CMM.SafeNativeMethods.cmmCfgSetSpeedPattern(ID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2]);
                            Log.Add(new LogInfo(axisName, "cmmCfgSetSpeedPattern", string.Format("speedMode = {0}. workSpeed = {1}. accel = {2}. decel = {3}",
                                    axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2]), result, LogLevel.ERROR));

                            // Slot 4 is the only range value sent. GetSpeedPattern_T for this
                            // device type also reads a minimum into slot 5, which is never sent
                            // here.
                            result = CMM.SafeNativeMethods.cmmCfgSetSpeedRange(ID, axisSpeed[4]);
                            Log.Add(new LogInfo(axisName, "cmmCfgSetSpeedRange", string.Format("maxSpeed = {0}", axisSpeed[4]), result, LogLevel.ERROR));
                            break;

                        // Same three-step sequence and slot mapping as PCI_Pulse, through the cEIP
                        // library; ID alone addresses the axis.
                        case DevType.cEIP:
                            // SpeedPatternSet 함수들
                            result = cEIP.SafeNativeMethods.cemSxOptIniSpeed_Set(ID, axisSpeed[3]);
                            Log.Add(new LogInfo(axisName, "cemSxOptIniSpeed_Set", string.Format("initSpeed = {0}", axisSpeed[3]), result, LogLevel.ERROR));

                            result = cEIP.SafeNativeMethods.cemCfgSpeedPattern_Set(ID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2]);
                            Log.Add(new LogInfo(axisName, "cemCfgSpeedPattern_Set", string.Format("speedMode = {0}. workSpeed = {1}. accel = {2}. decel = {3}",
                                    axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2]), result, LogLevel.ERROR));

                            result = cEIP.SafeNativeMethods.cemCfgSpeedRange_Set(ID, axisSpeed[4]);
                            Log.Add(new LogInfo(axisName, "cemCfgSpeedRange_Set", string.Format("maxSpeed = {0}", axisSpeed[4]), result, LogLevel.ERROR));

                            break;

                        case DevType.RTEX:
                            // One call carries the whole profile: the mode, then slots 0 to 4 in
                            // index order, with slot 3 as initial speed and slot 4 as end speed.
                            // Slot 5 is not sent.
                            result = RTEX.SafeNativeMethods.CfgSetSpeedPattern(motInfo.ID, ID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2], axisSpeed[3], axisSpeed[4]);                            
                            Log.Add(new LogInfo(axisName, "CfgSetSpeedPattern", string.Format("deviceID = {0}. speedMode = {1}. workSpeed = {2}. accel = {3}. decel = {4}. init = {5}. end = {6}",
                                    motInfo.ID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2], axisSpeed[3], axisSpeed[4]), result, LogLevel.ERROR));

                            break;

                        case DevType.MLink3:
                            // Same single-call form and argument order as RTEX, through the MLink3
                            // library.
                            result = MLink3.SafeNativeMethods.CfgSetSpeedPattern(motInfo.ID, ID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2], axisSpeed[3], axisSpeed[4]);
                            Log.Add(new LogInfo(axisName, "CfgSetSpeedPattern", string.Format("deviceID = {0}. speedMode = {1}. workSpeed = {2}. accel = {3}. decel = {4}. init = {5}. end = {6}",
                                    motInfo.ID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2], axisSpeed[3], axisSpeed[4]), result, LogLevel.ERROR));

                            break;

                        case DevType.SSCNET3:
                            // Same single-call form and argument order as RTEX, through the
                            // SSCNET3 library.
                            result = SSCNET3.SafeNativeMethods.CfgSetSpeedPattern(motInfo.ID, ID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2], axisSpeed[3], axisSpeed[4]);
                            Log.Add(new LogInfo(axisName, "CfgSetSpeedPattern", string.Format("deviceID = {0}. speedMode = {1}. workSpeed = {2}. accel = {3}. decel = {4}. init = {5}. end = {6}",
                                    motInfo.ID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2], axisSpeed[3], axisSpeed[4]), result, LogLevel.ERROR));
                            break;

                        case DevType.MLink2:
                            // Same single-call form and argument order as RTEX, through the MLink2
                            // library.
                            result = MLink2.SafeNativeMethods.CfgSetSpeedPattern(motInfo.ID, ID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2], axisSpeed[3], axisSpeed[4]);
                            Log.Add(new LogInfo(axisName, "CfgSetSpeedPattern", string.Format("deviceID = {0}. speedMode = {1}. workSpeed = {2}. accel = {3}. decel = {4}. init = {5}. end = {6}",
                                    motInfo.ID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2], axisSpeed[3], axisSpeed[4]), result, LogLevel.ERROR));

                            break;

                        case DevType.EtherCAT:
                            // A slave axis has its values written directly as CoE SDO objects. A
                            // non-slave axis goes through the ecmSxCfg calls on the network
                            // identified by motInfo.ID.
                            if (info.isSlave)
                            {
                                // With connectState at 0 the method returns here, so the SDO
                                // writes, the appSpeed copy and the AxisSpeedChange call are all
                                // skipped.
                                if (connectState == 0) //disconnect 상태에서는 읽지 않음
                                    return;

                                // The SDO data type depends on the servo. ETS_MC02P takes floats
                                // plus a speed-mode object; any other servo takes 4-byte integers
                                // for the three speed values only.
                                switch (info.servoType)
                                {
                                    case Item.ServoType.ETS_MC02P:
                                        float fValue;
                                        // The double is narrowed to float: 1500.75 survives
                                        // exactly, but values needing more than about seven
                                        // significant digits lose precision.
                                        fValue = (float)axisSpeed[0];
                                        // Each object index is shifted by indexOnSlave *
                                        // pdoEntryOffset, so several axes on one slave use
                                        // separate object ranges. For example, indexOnSlave 1 with
                                        // an offset of 0x800 sends this write to 0x6881. The
                                        // declared size is Marshal.SizeOf(float), 4 bytes.
                                        EtherCAT_ref.ecSlv_WriteCoeSdo_Float(motInfo.ID, info.physAddr, 0x6081 + (indexOnSlave * pdoEntryOffset), 0x00, 0x00, (short)Marshal.SizeOf(fValue), ref fValue, ref result, LogLevel.CMD);
                                        // A -5020 status clears connectState, but the remaining
                                        // writes in this branch still run. The next call to this
                                        // method then returns early at the connectState check.
                                        if (result == -5020)
                                            connectState = 0;

                                        fValue = (float)axisSpeed[1];
                                        EtherCAT_ref.ecSlv_WriteCoeSdo_Float(motInfo.ID, info.physAddr, 0x6083 + (indexOnSlave * pdoEntryOffset), 0x00, 0x00, (short)Marshal.SizeOf(fValue), ref fValue, ref result, LogLevel.CMD);
                                        if (result == -5020)
                                            connectState = 0;

                                        fValue = (float)axisSpeed[2];
                                        EtherCAT_ref.ecSlv_WriteCoeSdo_Float(motInfo.ID, info.physAddr, 0x6084 + (indexOnSlave * pdoEntryOffset), 0x00, 0x00, (short)Marshal.SizeOf(fValue), ref fValue, ref result, LogLevel.CMD);
                                        if (result == -5020)
                                            connectState = 0;

                                        // The mode is narrowed to short but held in an int so it
                                        // can pass through the int-typed ecSlv_WriteCoeSdo. Only
                                        // sizeof(short), 2 bytes, is declared as the SDO size.
                                        int sValue = (short)axisSpeedMode;
                                        EtherCAT_ref.ecSlv_WriteCoeSdo(motInfo.ID, info.physAddr, 0x6086 + (indexOnSlave * pdoEntryOffset), 0x00, 0x00, (short)sizeof(short), ref sValue, ref result, LogLevel.CMD);
                                        // Unlike the three earlier writes, a -5020 here also
                                        // returns at once, skipping the appSpeed copy and the
                                        // AxisSpeedChange notification.
                                        if (result == -5020)
                                        {
                                            connectState = 0;
                                            return;
                                        }

                                        break;

                                    default:
                                        // Other servo types receive the three values as 4-byte
                                        // ints, and axisSpeedMode is not written. The cast
                                        // truncates toward zero, so 1500.75 goes out as 1500.
                                        int value;
                                        value = (int)axisSpeed[0];
                                        EtherCAT_ref.ecSlv_WriteCoeSdo(motInfo.ID, info.physAddr, 0x6081 + (indexOnSlave * pdoEntryOffset), 0x00, 0x00, (short)Marshal.SizeOf(value), ref value, ref result, LogLevel.CMD);
                                        if (result == -5020)
                                            connectState = 0;

                                        value = (int)axisSpeed[1];
                                        EtherCAT_ref.ecSlv_WriteCoeSdo(motInfo.ID, info.physAddr, 0x6083 + (indexOnSlave * pdoEntryOffset), 0x00, 0x00, (short)Marshal.SizeOf(value), ref value, ref result, LogLevel.CMD);
                                        if (result == -5020)
                                            connectState = 0;

                                        value = (int)axisSpeed[2];
                                        EtherCAT_ref.ecSlv_WriteCoeSdo(motInfo.ID, info.physAddr, 0x6084 + (indexOnSlave * pdoEntryOffset), 0x00, 0x00, (short)Marshal.SizeOf(value), ref value, ref result, LogLevel.CMD);
                                        if (result == -5020)
                                            connectState = 0;
                                        break;
                                }  
                            }
                            else
                            {
                                // The argument order differs from the RTEX-style calls: initial
                                // speed (slot 3) and end speed (slot 4) come before work speed,
                                // acceleration and deceleration. The status comes back through ref
                                // result, not as a return value.
                                EtherCAT.SafeNativeMethods.ecmSxCfg_SetSpeedPatt(motInfo.ID, ID, axisSpeedMode, axisSpeed[3], axisSpeed[4], axisSpeed[0], axisSpeed[1], axisSpeed[2], ref result);
                                Log.Add(new LogInfo(axisName, "ecmSxCfg_SetSpeedPatt", string.Format("netID = {0}. speedMode = {1}. init = {2}. end = {3}. workSpeed = {4}. accel = {5}. decel = {6}",
                                    motInfo.ID, axisSpeedMode, axisSpeed[3], axisSpeed[4], axisSpeed[0], axisSpeed[1], axisSpeed[2]), result, LogLevel.ERROR));

                                // Slot 5 is sent as the jerk ratio, so on a non-slave EtherCAT
                                // axis all six slots reach the controller.
                                EtherCAT.SafeNativeMethods.ecmSxCfg_SetJerkRatio(motInfo.ID, ID, axisSpeed[5], ref result);
                                Log.Add(new LogInfo(axisName, "ecmSxCfg_SetJerkRatio", string.Format("netID = {0}. jerkRatio = {1}",
                                    motInfo.ID, axisSpeed[5]), result, LogLevel.ERROR));
                            }
                            break;

                        // Slave-node variants address the axis by motInfo.ID, info.nodeID and ID.
                        // Otherwise they follow the PCI_Pulse order: initial speed, then pattern,
                        // then range.
                        case DevType.ML2_Slave:
                            result = MLink2.SafeNativeMethods.PmSxSetOptIniSpeed(motInfo.ID, info.nodeID, ID, axisSpeed[3]);
                            Log.Add(new LogInfo(axisName, "PmSxSetOptIniSpeed", string.Format("deviceID = {0}. nodeID = {1}. initSpeed = {2}", motInfo.ID, ID, axisSpeed[3]), result, LogLevel.ERROR));

                            result = MLink2.SafeNativeMethods.PmCfgSetSpeedPattern(motInfo.ID, info.nodeID, ID, axisSpeedMode,axisSpeed[0], axisSpeed[1], axisSpeed[2]);
                            Log.Add(new LogInfo(axisName, "PmCfgSetSpeedPattern", string.Format("deviceID = {0}. nodeID = {1}. speedMode = {2}. workSpeed = {3}. accel = {4}. decel = {5}",
                                    motInfo.ID, info.nodeID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2]), result, LogLevel.ERROR));

                            // The range call takes an int, so slot 4 is truncated: 250000.9 goes
                            // out as 250000.
                            result = MLink2.SafeNativeMethods.PmCfgSetSpeedRange(motInfo.ID, info.nodeID, ID, (int)axisSpeed[4]);
                            Log.Add(new LogInfo(axisName, "PmCfgSetSpeedRange", string.Format("deviceID = {0}. nodeID = {1}. maxPPS = {2}",
                                    motInfo.ID, info.nodeID, axisSpeed[4]), result, LogLevel.ERROR));

                            break;

                        // Same sequence as ML2_Slave through the MLink3 library, including the int
                        // truncation of slot 4.
                        case DevType.ML3_Slave:
                            result = MLink3.SafeNativeMethods.PmSxSetOptIniSpeed(motInfo.ID, info.nodeID, ID, axisSpeed[3]);
                            Log.Add(new LogInfo(axisName, "PmSxSetOptIniSpeed", string.Format("deviceID = {0}. nodeID = {1}. initSpeed = {2}", motInfo.ID, ID, axisSpeed[3]), result, LogLevel.ERROR));

                            result = MLink3.SafeNativeMethods.PmCfgSetSpeedPattern(motInfo.ID, info.nodeID, ID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2]);
                            Log.Add(new LogInfo(axisName, "PmCfgSetSpeedPattern", string.Format("deviceID = {0}. nodeID = {1}. speedMode = {2}. workSpeed = {3}. accel = {4}. decel = {5}",
                                    motInfo.ID, info.nodeID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2]), result, LogLevel.ERROR));

                            result = MLink3.SafeNativeMethods.PmCfgSetSpeedRange(motInfo.ID, info.nodeID, ID, (int)axisSpeed[4]);
                            Log.Add(new LogInfo(axisName, "PmCfgSetSpeedRange", string.Format("deviceID = {0}. nodeID = {1}. maxPPS = {2}",
                                    motInfo.ID, info.nodeID, axisSpeed[4]), result, LogLevel.ERROR));

                            break;

                        // Same sequence as ML2_Slave through the RTEX library, including the int
                        // truncation of slot 4.
                        case DevType.RT_Slave:
                            result = RTEX.SafeNativeMethods.PmSxSetOptIniSpeed(motInfo.ID, info.nodeID, ID, axisSpeed[3]);
                            Log.Add(new LogInfo(axisName, "PmSxSetOptIniSpeed", string.Format("deviceID = {0}. nodeID = {1}. initSpeed = {2}", motInfo.ID, ID, axisSpeed[3]), result, LogLevel.ERROR));

                            result = RTEX.SafeNativeMethods.PmCfgSetSpeedPattern(motInfo.ID, info.nodeID, ID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2]);
                            Log.Add(new LogInfo(axisName, "PmCfgSetSpeedPattern", string.Format("deviceID = {0}. nodeID = {1}. speedMode = {2}. workSpeed = {3}. accel = {4}. decel = {5}",
                                    motInfo.ID, info.nodeID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2]), result, LogLevel.ERROR));

                            result = RTEX.SafeNativeMethods.PmCfgSetSpeedRange(motInfo.ID, info.nodeID, ID, (int)axisSpeed[4]);
                            Log.Add(new LogInfo(axisName, "PmCfgSetSpeedRange", string.Format("deviceID = {0}. nodeID = {1}. maxPPS = {2}",
                                    motInfo.ID, info.nodeID, axisSpeed[4]), result, LogLevel.ERROR));

                            break;
                    }                  

                // 현재 Speedmode, SpeedPattern 변경된 값 Info_Axis에 저장
                appSpeedMode = axisSpeedMode;
                // This copy runs after every case that did not return early, whatever the status
                // codes were, so appSpeed holds the requested values rather than confirmed ones.
                // Both arrays need at least six elements; a shorter one throws
                // IndexOutOfRangeException partway through, and the catch below logs it.
                for (int i = 0; i < 6; i++)
                {
                    appSpeed[i] = axisSpeed[i];
                }

                // AxisSpeedChange runs only when Axes.Axis is non-null, and only after
                // appSpeedMode and appSpeed have been updated.
                if (Axes.Axis != null)
                    Axes.AxisSpeedChange();
            }
            catch (Exception ex)
            {
                // Logged under the name SpeedPattern_Set. If an exception occurs before the copy,
                // appSpeed and appSpeedMode keep their previous values.
                Log.Add(new LogInfo(axisName, "SpeedPattern_Set", ex));
            }
        }

        /// <summary>
        /// Applies a speed scaling ratio on the device families that handle it, then refreshes
        /// appSpeedMode and appSpeed from axisSpeed as SetSpeedPattern does. The ratio is not
        /// stored in any field here and axisSpeed is not changed, so the copy repeats the current
        /// pattern.
        /// </summary>
        public void SetSpeedRatio(double ratio, bool onlyWorkSpped)
        {
            try
            {
                int result = 0;
                    

                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            // The two trailing arguments are fixed at 100.0 in every pulse, cEIP
                            // and slave-node call; only axisSpeedMode and ratio vary.
                            result = CMM.SafeNativeMethods.cmmSxSetSpeedRatio(ID, axisSpeedMode, ratio, 100.0, 100.0);
                            Log.Add(new LogInfo(axisName, "cmmSxSetSpeedRatio", string.Format("sppedMode = {0}, ratio = {1}", axisSpeedMode, ratio), result, LogLevel.ERROR));

                            break;

                        case DevType.cEIP:
                            // Same arguments as the PCI_Pulse call, through the cEIP library, with
                            // the status logged at ERROR level.
                            result = cEIP.SafeNativeMethods.cemSxSpeedRatio_Set(ID, axisSpeedMode, ratio, 100.0, 100.0);
                            Log.Add(new LogInfo(axisName, "cemSxSpeedRatio_Set", string.Format("sppedMode = {0}, ratio = {1}",
                                axisSpeedMode, ratio), result, LogLevel.ERROR));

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
                            if (info.isSlave)
                            {
                                if (connectState == 0) //disconnect 상태에서는 읽지 않음
                                    return;

                                switch (info.servoType)
                                {
                                    case Item.ServoType.ETS_MC02P:
                                        break;

                                    default:
                                        break;
                                }
                            }
                            else
                            {
                                // The EtherCAT master call takes only the ratio. axisSpeedMode
                                // appears in the log text but is not passed to the call.
                                EtherCAT.SafeNativeMethods.ecmSxCfg_SetSpeedRatio(motInfo.ID, ID, ratio, ref result);
                                Log.Add(new LogInfo(axisName, "ecmSxCfg_SetSpeedRatio", string.Format("netID = {0}. speedMode = {1}. ratio = {2}",
                                    motInfo.ID, axisSpeedMode, ratio), result, LogLevel.ERROR));
                            }
                            break;

                        case DevType.ML2_Slave:

                            // Slave-node ratio calls address the axis by motInfo.ID, info.nodeID
                            // and ID, and log at ERROR level like the other set calls.
                            result = MLink2.SafeNativeMethods.PmSxSetSpeedRatio(motInfo.ID, info.nodeID, ID, axisSpeedMode, ratio, 100.0, 100.0);
                            Log.Add(new LogInfo(axisName, "PmSxSetSpeedRatio", string.Format("deviceID = {0}. nodeID = {1}. speedMode = {2}. ratio = {3}", motInfo.ID, ID, axisSpeedMode, ratio), result, LogLevel.ERROR));

                            break;

                        case DevType.ML3_Slave:

                            // Same call shape as ML2_Slave, through the MLink3 library.
                            result = MLink3.SafeNativeMethods.PmSxSetSpeedRatio(motInfo.ID, info.nodeID, ID, axisSpeedMode, ratio, 100.0, 100.0);
                            Log.Add(new LogInfo(axisName, "PmSxSetSpeedRatio", string.Format("deviceID = {0}. nodeID = {1}. speedMode = {2}. ratio = {3}", motInfo.ID, ID, axisSpeedMode, ratio), result, LogLevel.ERROR));

                            break;

                        case DevType.RT_Slave:

                            // Same call shape as ML2_Slave, through the RTEX library.
                            result = RTEX.SafeNativeMethods.PmSxSetSpeedRatio(motInfo.ID, info.nodeID, ID, axisSpeedMode, ratio, 100.0, 100.0);
                            Log.Add(new LogInfo(axisName, "PmSxSetSpeedRatio", string.Format("deviceID = {0}. nodeID = {1}. speedMode = {2}. ratio = {3}", motInfo.ID, ID, axisSpeedMode, ratio), result, LogLevel.ERROR));

                            break;
                    }
                   
                // 현재 Speedmode, SpeedPattern 변경된 값 Info_Axis에 저장
                appSpeedMode = axisSpeedMode;
                // Same copy as in SetSpeedPattern. It also runs for device types whose case sends
                // nothing.
                for (int i = 0; i < 6; i++)
                {
                    appSpeed[i] = axisSpeed[i];
                }

                if (Axes.Axis != null)
                    Axes.AxisSpeedChange();
            }
            catch (Exception ex)
            {
                // Exceptions here are also logged as SpeedPattern_Set, so the log name alone does
                // not show which setter failed.
                Log.Add(new LogInfo(axisName, "SpeedPattern_Set", ex));
            }
        }

        /// <summary>
        /// Reads the speed pattern from the controller straight into axisSpeedMode and axisSpeed by
        /// reference, logging each call at ALL level. It does not touch appSpeed or call
        /// AxisSpeedChange, and a cEIP or unmatched deviceType leaves every value unchanged. The
        /// log labels slots 1 and 2 as accelTime and decelTime.
        /// </summary>
        public void GetSpeedPattern_T()
        {
            try
            {
                int result = 0;
                    
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            // Results are not checked; every call in a case runs regardless of the
                            // statuses before it.
                            result = CMM.SafeNativeMethods.cmmSxOptGetIniSpeed(ID, ref axisSpeed[3]);
                            Log.Add(new LogInfo(axisName, "cmmSxOptGetIniSpeed", string.Format("initSpeed = {0}", axisSpeed[3]), result, LogLevel.ALL));

                            // The mode and slots 0 to 2 are filled in the same order
                            // SetSpeedPattern sends them for this device type.
                            result = CMM.SafeNativeMethods.cmmCfgGetSpeedPattern_T(ID, ref axisSpeedMode, ref axisSpeed[0], ref axisSpeed[1], ref axisSpeed[2]);
                            Log.Add(new LogInfo(axisName, "cmmCfgGetSpeedPattern_T", string.Format("speedMode = {0}. workSpeed = {1}. accelTime = {2}. decelTime = {3}",
                                    axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2]), result, LogLevel.ALL));

                            // The minimum goes to slot 5 and the maximum to slot 4, in that
                            // argument order.
                            result = CMM.SafeNativeMethods.cmmCfgGetSpeedRange(ID, ref axisSpeed[5], ref axisSpeed[4]);
                            Log.Add(new LogInfo(axisName, "cmmCfgGetSpeedRange", string.Format("minSpeed = {0}. maxSpeed = {1}",
                                   axisSpeed[5], axisSpeed[4]), result, LogLevel.ALL));
                            break;

                        case DevType.RTEX:
                            // Fills the same slots the RTEX setter sends, mode first and slots 0
                            // to 4 in index order; slot 5 is left as it was.
                            result = RTEX.SafeNativeMethods.CfgGetSpeedPattern_T(motInfo.ID, ID, ref axisSpeedMode, ref axisSpeed[0], ref axisSpeed[1], ref axisSpeed[2], ref axisSpeed[3], ref axisSpeed[4]);
                            Log.Add(new LogInfo(axisName, "CfgGetSpeedPattern_T", string.Format("deviceID = {0}. speedMode = {1}. workSpeed = {2}. accelTime = {3}. decelTime = {4}. init = {5}. end = {6}",
                                    motInfo.ID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2], axisSpeed[3], axisSpeed[4]), result, LogLevel.ALL));

                            break;

                        case DevType.MLink3:
                            // Same single-call read as RTEX, through the MLink3 library.
                            result = MLink3.SafeNativeMethods.CfgGetSpeedPattern_T(motInfo.ID, ID, ref axisSpeedMode, ref axisSpeed[0], ref axisSpeed[1], ref axisSpeed[2], ref axisSpeed[3], ref axisSpeed[4]);
                            Log.Add(new LogInfo(axisName, "CfgGetSpeedPattern_T", string.Format("deviceID = {0}. speedMode = {1}. workSpeed = {2}. accelTime = {3}. decelTime = {4}. init = {5}. end = {6}",
                                    motInfo.ID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2], axisSpeed[3], axisSpeed[4]), result, LogLevel.ALL));

                            break;

                        case DevType.SSCNET3:
                            // Same single-call read as RTEX, through the SSCNET3 library.
                            result = SSCNET3.SafeNativeMethods.CfgGetSpeedPattern_T(motInfo.ID, ID, ref axisSpeedMode, ref axisSpeed[0], ref axisSpeed[1], ref axisSpeed[2], ref axisSpeed[3], ref axisSpeed[4]);
                            Log.Add(new LogInfo(axisName, "CfgGetSpeedPattern_T", string.Format("deviceID = {0}. speedMode = {1}. workSpeed = {2}. accelTime = {3}. decelTime = {4}. init = {5}. end = {6}",
                                    motInfo.ID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2], axisSpeed[3], axisSpeed[4]), result, LogLevel.ALL));

                            break;

                        case DevType.MLink2:
                            // Same single-call read as RTEX, through the MLink2 library.
                            result = MLink2.SafeNativeMethods.CfgGetSpeedPattern_T(motInfo.ID, ID, ref axisSpeedMode, ref axisSpeed[0], ref axisSpeed[1], ref axisSpeed[2], ref axisSpeed[3], ref axisSpeed[4]);
                            Log.Add(new LogInfo(axisName, "CfgGetSpeedPattern_T", string.Format("deviceID = {0}. speedMode = {1}. workSpeed = {2}. accelTime = {3}. decelTime = {4}. init = {5}. end = {6}",
                                    motInfo.ID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2], axisSpeed[3], axisSpeed[4]), result, LogLevel.ALL));

                            break;

                        case DevType.EtherCAT:
                            // The argument order matches ecmSxCfg_SetSpeedPatt: initial, end,
                            // work, accel, decel. isSlave is not checked, so this branch runs for
                            // slave and non-slave EtherCAT axes alike.
                            EtherCAT.SafeNativeMethods.ecmSxCfg_GetSpeedPatt_Time(motInfo.ID, ID, ref axisSpeedMode, ref axisSpeed[3], ref axisSpeed[4], ref axisSpeed[0], ref axisSpeed[1], ref axisSpeed[2], ref result);
                            Log.Add(new LogInfo(axisName, "ecmSxCfg_SetSpeedPatt_Time", string.Format("netID = {0}. speedMode = {1}. init = {2}. end = {3}. workSpeed = {4}. accelTime = {5}. decelTime = {6}",
                                motInfo.ID, axisSpeedMode, axisSpeed[3], axisSpeed[4], axisSpeed[0], axisSpeed[1], axisSpeed[2]), result, LogLevel.ALL));

                            // The jerk ratio comes back as the return value and goes into slot 5;
                            // the status arrives through ref result.
                            axisSpeed[5] = EtherCAT.SafeNativeMethods.ecmSxCfg_GetJerkRatio(motInfo.ID, ID, ref result);
                            Log.Add(new LogInfo(axisName, "ecmSxCfg_GetJerkRatio", string.Format("netID = {0}. jerkRatio = {1}",
                                motInfo.ID, axisSpeed[5]), result, LogLevel.ALL));
                            break;

                        case DevType.ML2_Slave:
                            // Slave-node reads use motInfo.ID, info.nodeID and ID, starting with
                            // the initial speed into slot 3.
                            result = MLink2.SafeNativeMethods.PmSxGetOptIniSpeed(motInfo.ID, info.nodeID, ID, ref axisSpeed[3]);
                            Log.Add(new LogInfo(axisName, "PmSxGetOptIniSpeed", string.Format("deviceID = {0}. nodeID = {1}. initSpeed = {2}", motInfo.ID, ID, axisSpeed[3]), result, LogLevel.ALL));

                            result = MLink2.SafeNativeMethods.PmCfgGetSpeedPattern_T(motInfo.ID, info.nodeID, ID, ref axisSpeedMode, ref axisSpeed[0], ref axisSpeed[1], ref axisSpeed[2]);
                            Log.Add(new LogInfo(axisName, "CfgGetSpeedPattern_T", string.Format("deviceID = {0}. nodeID = {1}. speedMode = {2}. workSpeed = {3}. accelTime = {4}. decelTime = {5}",
                                    motInfo.ID, info.nodeID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2]), result, LogLevel.ALL));

                            // The range arrives as an int in tempInt and is widened into slot 4,
                            // so 250000 becomes 250000.0. Slot 5 is not read for slave nodes.
                            result = MLink2.SafeNativeMethods.PmCfgGetSpeedRange(motInfo.ID, info.nodeID, ID, ref tempInt);
                            axisSpeed[4] = (double)tempInt;
                            Log.Add(new LogInfo(axisName, "PmCfgGetSpeedRange", string.Format("deviceID = {0}. nodeID = {1}. maxPPS = {2}",
                                   motInfo.ID, info.nodeID, axisSpeed[4]), result, LogLevel.ALL));
                            break;

                        case DevType.ML3_Slave:
                            // Same three reads as ML2_Slave, through the MLink3 library.
                            result = MLink3.SafeNativeMethods.PmSxGetOptIniSpeed(motInfo.ID, info.nodeID, ID, ref axisSpeed[3]);
                            Log.Add(new LogInfo(axisName, "PmSxGetOptIniSpeed", string.Format("deviceID = {0}. nodeID = {1}. initSpeed = {2}", motInfo.ID, ID, axisSpeed[3]), result, LogLevel.ALL));

                            result = MLink3.SafeNativeMethods.PmCfgGetSpeedPattern_T(motInfo.ID, info.nodeID, ID, ref axisSpeedMode, ref axisSpeed[0], ref axisSpeed[1], ref axisSpeed[2]);
                            Log.Add(new LogInfo(axisName, "CfgGetSpeedPattern_T", string.Format("deviceID = {0}. nodeID = {1}. speedMode = {2}. workSpeed = {3}. accelTime = {4}. decelTime = {5}",
                                    motInfo.ID, info.nodeID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2]), result, LogLevel.ALL));

                            // Same widening of tempInt into slot 4 as for ML2_Slave.
                            result = MLink3.SafeNativeMethods.PmCfgGetSpeedRange(motInfo.ID, info.nodeID, ID, ref tempInt);
                            axisSpeed[4] = (double)tempInt;
                            Log.Add(new LogInfo(axisName, "PmCfgGetSpeedRange", string.Format("deviceID = {0}. nodeID = {1}. maxPPS = {2}",
                                   motInfo.ID, info.nodeID, axisSpeed[4]), result, LogLevel.ALL));
                            break;

                        case DevType.RT_Slave:
                            // Same three reads as ML2_Slave, through the RTEX library.
                            result = RTEX.SafeNativeMethods.PmSxGetOptIniSpeed(motInfo.ID, info.nodeID, ID, ref axisSpeed[3]);
                            Log.Add(new LogInfo(axisName, "PmSxGetOptIniSpeed", string.Format("deviceID = {0}. nodeID = {1}. initSpeed = {2}", motInfo.ID, ID, axisSpeed[3]), result, LogLevel.ALL));

                            result = RTEX.SafeNativeMethods.PmCfgGetSpeedPattern_T(motInfo.ID, info.nodeID, ID, ref axisSpeedMode, ref axisSpeed[0], ref axisSpeed[1], ref axisSpeed[2]);
                            Log.Add(new LogInfo(axisName, "CfgGetSpeedPattern_T", string.Format("deviceID = {0}. nodeID = {1}. speedMode = {2}. workSpeed = {3}. accelTime = {4}. decelTime = {5}",
                                    motInfo.ID, info.nodeID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2]), result, LogLevel.ALL));

                            // Same widening of tempInt into slot 4 as for ML2_Slave.
                            result = RTEX.SafeNativeMethods.PmCfgGetSpeedRange(motInfo.ID, info.nodeID, ID, ref tempInt);
                            axisSpeed[4] = (double)tempInt;
                            Log.Add(new LogInfo(axisName, "PmCfgGetSpeedRange", string.Format("deviceID = {0}. nodeID = {1}. maxPPS = {2}",
                                   motInfo.ID, info.nodeID, axisSpeed[4]), result, LogLevel.ALL));
                            break;
                    }

            }
            catch (Exception ex)
            {
                // On an exception, the fields keep whatever the calls completed before it.
                Log.Add(new LogInfo(axisName, "GetSpeedPattern_T", ex));
            }
        }
        #endregion
    }
}
