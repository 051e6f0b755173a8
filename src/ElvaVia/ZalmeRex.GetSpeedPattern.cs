/*
 * Reads an axis's speed profile (mode, work speed, acceleration, deceleration, initial and end
 * speed, jerk) from whichever motion driver the device at deviceIndex uses, and offers
 * SetSpeedPattern shortcuts that fill in arguments. GetSpeedPattern switches on
 * Devices[deviceIndex].DeviceType and calls that driver's native queries in a fixed order. It logs
 * each call with its return code and stops a sequence at the first nonzero code. Success is judged
 * from errorCode after the switch, and an exception is logged and reported as false. The
 * SetSpeedPattern overloads look up the axis in a Motion table and forward to a fuller
 * SetSpeedPattern overload, passing nodeID 0 where none is given and axis.axisSpeed[5] as the last
 * argument.
 */
using System;

namespace ElvaVia
{
    public static partial class ZalmeRex
    {
        #region Driver Interface
        /// <summary>
        /// 모션속도에 관한 정보를 가져옵니다.
        /// </summary>
        /// <param name="deviceIndex">Device Index</param>
        /// <param name="nodeID">Slave 의 nodeID / Master 는 0</param>
        /// <param name="axisID">AxisID</param>
        /// <param name="speedMode">SpeedMode</param>
        /// <param name="workSpeed">WorkSpeed</param>
        /// <param name="accel">Accel</param>
        /// <param name="decel">Decel</param>
        /// <param name="initSpeed">InitSpeed</param>
        /// <param name="endSpeed">EndSpeed</param>
        /// <param name="jerk">Jerk</param>
        /// <param name="errorCode">ErrorCode</param>
        /// <returns>성공시true 실패시 false</returns>
        public static bool GetSpeedPattern(int deviceIndex, int nodeID, int axisID, ref int speedMode, ref double workSpeed, ref double accel, ref double decel, ref double initSpeed, ref double endSpeed, ref double jerk, ref int errorCode)
        {
            // Device lookups, axis lookups and native calls all run inside this try, so anything
            // that throws here is logged under the device name and turned into false instead of
            // propagating to the caller.
            try
            {
                // Integer buffer for the slave-board range queries, which return the maximum speed
                // as an int; it is copied into the double endSpeed after each such call.
                int max = 0;
                // Holds whether the latest step returned 0; when it is false the case breaks
                // early, so later queries are skipped and errorCode keeps the failing code for the
                // final test.
                bool done = false;
                // A device type with no case here makes no native call at all, so the result then
                // depends only on the errorCode value the caller passed in.
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.PCI_Pulse:
                        // Three queries run in order: initial speed, then mode with work speed,
                        // accel and decel, then the range. Each call is logged with the values
                        // after the call and its return code before that code is checked, so a
                        // failed call still leaves a log entry.
                        errorCode = CMM.SafeNativeMethods.cmmSxOptGetIniSpeed(axisID, ref initSpeed);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmmSxOptGetIniSpeed", string.Format("axisID : {0}. initSpeed : {1}", axisID, initSpeed), errorCode));
                        done = errorCode == 0 ? true : false;
                        if (done == false)
                            break;

                        errorCode = CMM.SafeNativeMethods.cmmCfgGetSpeedPattern(axisID, ref speedMode, ref workSpeed, ref accel, ref decel);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmmCfgGetSpeedPattern", string.Format("axisID : {0}. speedMode : {1}. workSpeed : {2}. accel : {3}. decel : {4}", axisID, speedMode, workSpeed, accel, decel), errorCode));
                        done = errorCode == 0 ? true : false;
                        if (done == false)
                            break;

                        // The range query's first output lands in jerk and its second in endSpeed,
                        // while the log labels them minSpeed and maxSpeed; its code is not checked
                        // here and goes straight to the test after the switch.
                        errorCode = CMM.SafeNativeMethods.cmmCfgGetSpeedRange(axisID, ref jerk, ref endSpeed);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmmCfgGetSpeedRange", string.Format("axisID : {0}. minSpeed : {1}. maxSpeed : {2}", axisID, jerk, endSpeed), errorCode));
                        break;
                    case DevType.cEIP:
                        // Same three-step sequence and early exit as the PCI_Pulse case, through
                        // the cEIP native functions.
                        errorCode = cEIP.SafeNativeMethods.cemSxOptIniSpeed_Get(axisID, ref initSpeed);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cemSxOptIniSpeed_Get", string.Format("axisID : {0}. initSpeed : {1}", axisID, initSpeed), errorCode));
                        done = errorCode == 0 ? true : false;
                        if (done == false)
                            break;

                        errorCode = cEIP.SafeNativeMethods.cemCfgSpeedPattern_Get(axisID, ref speedMode, ref workSpeed, ref accel, ref decel);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cemCfgSpeedPattern_Get", string.Format("axisID : {0}. speedMode : {1}. workSpeed : {2}. accel : {3}. decel : {4}", axisID, speedMode, workSpeed, accel, decel), errorCode));
                        done = errorCode == 0 ? true : false;
                        if (done == false)
                            break;

                        errorCode = cEIP.SafeNativeMethods.cemCfgSpeedRange_Get(axisID, ref jerk, ref endSpeed);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cemCfgSpeedRange_Get", string.Format("axisID : {0}. minSpeed : {1}. maxSpeed : {2}", axisID, jerk, endSpeed), errorCode));
                        break;
                    case DevType.RTEX:
                        // RTEX, MLink3, SSCNET3 and MLink2 each return the whole pattern except
                        // jerk in one call keyed by the device ID, so jerk is left as the caller
                        // passed it for these types.
                        errorCode = RTEX.SafeNativeMethods.CfgGetSpeedPattern(Devices[deviceIndex].ID, axisID, ref speedMode, ref workSpeed, ref accel, ref decel, ref initSpeed, ref endSpeed);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "CfgGetSpeedPattern", string.Format("deviceID : {0}. axisID : {1}. speedMode : {2}. workSpeed : {3}. accel : {4}. decel : {5}. initSpeed : {6}. endSpeed : {7}", Devices[deviceIndex].ID, axisID, speedMode, workSpeed, accel, decel, initSpeed, endSpeed), errorCode));
                        break;
                    case DevType.MLink3:
                        errorCode = MLink3.SafeNativeMethods.CfgGetSpeedPattern(Devices[deviceIndex].ID, axisID, ref speedMode, ref workSpeed, ref accel, ref decel, ref initSpeed, ref endSpeed);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "CfgGetSpeedPattern", string.Format("deviceID : {0}. axisID : {1}. speedMode : {2}. workSpeed : {3}. accel : {4}. decel : {5}. initSpeed : {6}. endSpeed : {7}", Devices[deviceIndex].ID, axisID, speedMode, workSpeed, accel, decel, initSpeed, endSpeed), errorCode));
                        break;
                    case DevType.SSCNET3:
                        errorCode = SSCNET3.SafeNativeMethods.CfgGetSpeedPattern(Devices[deviceIndex].ID, axisID, ref speedMode, ref workSpeed, ref accel, ref decel, ref initSpeed, ref endSpeed);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "CfgGetSpeedPattern", string.Format("deviceID : {0}. axisID : {1}. speedMode : {2}. workSpeed : {3}. accel : {4}. decel : {5}. initSpeed : {6}. endSpeed : {7}", Devices[deviceIndex].ID, axisID, speedMode, workSpeed, accel, decel, initSpeed, endSpeed), errorCode));
                        break;
                    case DevType.MLink2:
                        errorCode = MLink2.SafeNativeMethods.CfgGetSpeedPattern(Devices[deviceIndex].ID, axisID, ref speedMode, ref workSpeed, ref accel, ref decel, ref initSpeed, ref endSpeed);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "CfgGetSpeedPattern", string.Format("deviceID : {0}. axisID : {1}. speedMode : {2}. workSpeed : {3}. accel : {4}. decel : {5}. initSpeed : {6}. endSpeed : {7}", Devices[deviceIndex].ID, axisID, speedMode, workSpeed, accel, decel, initSpeed, endSpeed), errorCode));
                        break;
                    case DevType.EtherCAT:
                        // Maps axisID to a position in the first motion list and takes that axis's
                        // record; its isSlave flag chooses between the master query and direct
                        // object reads on the slave.
                        int motionIndex = Devices[deviceIndex].motionList[0].axisToIndex[axisID];
                        Info_Axis axis = Devices[deviceIndex].motionList[0].axisList[motionIndex];
                        if (axis.info.isSlave == false)//master 
                        {
                            // Here errorCode comes back through a ref argument rather than as the
                            // return value, and the argument order puts initSpeed and endSpeed
                            // before workSpeed.
                            EtherCAT.SafeNativeMethods.ecmSxCfg_GetSpeedPatt(Devices[deviceIndex].ID, axisID, ref speedMode, ref initSpeed, ref endSpeed, ref workSpeed, ref accel, ref decel, ref errorCode);
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecmSxCfg_GetSpeedPatt", string.Format("netID : {0}. axisID : {1}. speedMode : {2}. initSpeed : {3}. endSpeed : {4}. workSpeed : {5}. accel : {6}. decel : {7}", Devices[deviceIndex].ID, axisID, speedMode, initSpeed, endSpeed, workSpeed, accel, decel), errorCode));

                            done = errorCode == 0 ? true : false;
                            if (done == false)
                                break;

                            // Jerk is this function's return value while its status lands in
                            // errorCode, which the test after the switch then reads.
                            jerk = EtherCAT.SafeNativeMethods.ecmSxCfg_GetJerkRatio(Devices[deviceIndex].ID, axisID, ref errorCode);
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecmSxCfg_GetJerkRatio", string.Format("netID : {0}. axisID : {1}. jerkRatio : {2}", Devices[deviceIndex].ID, axisID, jerk), errorCode));
                        }
                        else//slave
                        {
                            // A slave whose connectState is 0 is rejected at once with -80100,
                            // without any bus access and without a log entry.
                            if (axis.connectState == 0) //ConnectState : 1.Connect 0.Disconnect
                            {
                                errorCode = -80100; //접속되어 있지 않음
                                return false;
                            }

                            // Shared buffer for the object reads below; each 4-byte result is
                            // copied into its output before the next read overwrites it.
                            int value = 0;
                            // The object index is a base plus IndexOnSlave times PdoEntryOffset,
                            // so several axes on one slave use separate blocks: for IndexOnSlave 2
                            // and an offset of 0x800, 0x6081 becomes 0x7081. Subindex 0 is read
                            // with size 4.
                            EtherCAT.EtherCAT_ref.ecSlv_ReadCoeSdo(Devices[deviceIndex].ID, axis.info.physAddr, 0x6081 + axis.IndexOnSlave * axis.PdoEntryOffset, 0, AppState.isComptAccess, 4, ref value, ref errorCode, LogLevel.ALL);
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecSlv_ReadCoeSdo", string.Format("netID : {0}. physAddr : {1}. index : {2}. subIndex : {3}. isComptAccess : {4}. size : 4. pBuf : {5}", Devices[deviceIndex].ID, axis.info.physAddr, 0x6081 + axis.IndexOnSlave * axis.PdoEntryOffset, 0, AppState.isComptAccess, value), errorCode));
                            // A -5020 result also sets connectState to 0, the value the check at
                            // the top of this branch treats as disconnected, before returning
                            // false.
                            if (errorCode == -5020) //slave not connected
                            {
                                axis.connectState = 0;
                                return false;
                            }
                            // Any other nonzero code returns false straight away; outputs already
                            // assigned earlier in this branch keep their new values and the rest
                            // stay as passed in.
                            if (errorCode != 0)
                                return false;
                            // The int read is widened into the double workSpeed; accel and decel
                            // follow the same read, check and copy pattern from the next two
                            // objects.
                            workSpeed = value;

                            EtherCAT.EtherCAT_ref.ecSlv_ReadCoeSdo(Devices[deviceIndex].ID, axis.info.physAddr, 0x6083 + axis.IndexOnSlave * axis.PdoEntryOffset, 0, AppState.isComptAccess, 4, ref value, ref errorCode, LogLevel.ALL);
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecSlv_ReadCoeSdo", string.Format("netID : {0}. physAddr : {1}. index : {2}. subIndex : {3}. isComptAccess : {4}. size : 4. pBuf : {5}", Devices[deviceIndex].ID, axis.info.physAddr, 0x6083 + axis.IndexOnSlave * axis.PdoEntryOffset, 0, AppState.isComptAccess, value), errorCode));
                            if (errorCode == -5020) //slave not connected
                            {
                                axis.connectState = 0;
                                return false;
                            }
                            if (errorCode != 0)
                                return false;
                            accel = value;

                            EtherCAT.EtherCAT_ref.ecSlv_ReadCoeSdo(Devices[deviceIndex].ID, axis.info.physAddr, 0x6084 + axis.IndexOnSlave * axis.PdoEntryOffset, 0, AppState.isComptAccess, 4, ref value, ref errorCode, LogLevel.ALL);
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecSlv_ReadCoeSdo", string.Format("netID : {0}. physAddr : {1}. index : {2}. subIndex : {3}. isComptAccess : {4}. size : 4. pBuf : {5}", Devices[deviceIndex].ID, axis.info.physAddr, 0x6084 + axis.IndexOnSlave * axis.PdoEntryOffset, 0, AppState.isComptAccess, value), errorCode));
                            if (errorCode == -5020) //slave not connected
                            {
                                axis.connectState = 0;
                                return false;
                            }
                            if (errorCode != 0)
                                return false;
                            decel = value;

                            // Only the ETS_MC02P servo type reads speedMode, as a 2-byte object
                            // cast to short; for other types speedMode is left as passed in, and
                            // this branch never sets initSpeed, endSpeed or jerk.
                            switch (axis.info.servoType)
                            {
                                case Item.ServoType.ETS_MC02P:
                                    EtherCAT.EtherCAT_ref.ecSlv_ReadCoeSdo(Devices[deviceIndex].ID, axis.info.physAddr, 0x6086 + axis.IndexOnSlave * axis.PdoEntryOffset, 0, AppState.isComptAccess, 2, ref value, ref errorCode, LogLevel.ALL);
                                    speedMode = (short)value;
                                    // Unlike the earlier reads, a nonzero code other than -5020
                                    // does not return here; it reaches the test after the switch,
                                    // which then yields false.
                                    if (errorCode == -5020) //slave not connected
                                    {
                                        axis.connectState = 0;
                                        return false;
                                    }
                                    break;
                            }
                        }
                        break;
                    case DevType.ML2_Slave:
                        // Slave-board variants address the axis by device ID, nodeID and axisID,
                        // and follow the initial speed, pattern, range order with the same early
                        // exit as the PCI_Pulse case.
                        errorCode = MLink2.SafeNativeMethods.PmSxGetOptIniSpeed(Devices[deviceIndex].ID, nodeID, axisID, ref initSpeed);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmSxGetOptIniSpeed", string.Format("deviceID : {0}. nodeID : {1}. axisID : {2}. initSpeed : {3}", Devices[deviceIndex].ID, nodeID, axisID, initSpeed), errorCode));
                        done = errorCode == 0 ? true : false;
                        if (done == false)
                            break;

                        errorCode = MLink2.SafeNativeMethods.PmCfgGetSpeedPattern(Devices[deviceIndex].ID, nodeID, axisID, ref speedMode, ref workSpeed, ref accel, ref decel);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "CfgGetSpeedPattern", string.Format("deviceID : {0}. nodeID : {1}. axisID : {2}. speedMode : {3}. workSpeed : {4}. accel : {5}. decel : {6}", Devices[deviceIndex].ID, nodeID, axisID, speedMode, workSpeed, accel, decel), errorCode));
                        done = errorCode == 0 ? true : false;
                        if (done == false)
                            break;

                        // This range call yields only a maximum, read into the int max and widened
                        // into endSpeed; jerk is not queried for slave boards.
                        errorCode = MLink2.SafeNativeMethods.PmCfgGetSpeedRange(Devices[deviceIndex].ID, nodeID, axisID, ref max);
                        endSpeed = max;
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmCfgGetSpeedRange", string.Format("deviceID : {0}. nodeID : {1}. axisID : {2}. maxPPS : {3}", Devices[deviceIndex].ID, nodeID, axisID, endSpeed), errorCode));
                        break;
                    case DevType.ML3_Slave:
                        errorCode = MLink3.SafeNativeMethods.PmSxGetOptIniSpeed(Devices[deviceIndex].ID, nodeID, axisID, ref initSpeed);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmSxGetOptIniSpeed", string.Format("deviceID : {0}. nodeID : {1}. axisID : {2}. initSpeed : {3}", Devices[deviceIndex].ID, nodeID, axisID, initSpeed), errorCode));
                        done = errorCode == 0 ? true : false;
                        if (done == false)
                            break;

                        errorCode = MLink3.SafeNativeMethods.PmCfgGetSpeedPattern(Devices[deviceIndex].ID, nodeID, axisID, ref speedMode, ref workSpeed, ref accel, ref decel);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "CfgGetSpeedPattern", string.Format("deviceID : {0}. nodeID : {1}. axisID : {2}. speedMode : {3}. workSpeed : {4}. accel : {5}. decel : {6}", Devices[deviceIndex].ID, nodeID, axisID, speedMode, workSpeed, accel, decel), errorCode));
                        done = errorCode == 0 ? true : false;
                        if (done == false)
                            break;

                        errorCode = MLink3.SafeNativeMethods.PmCfgGetSpeedRange(Devices[deviceIndex].ID, nodeID, axisID, ref max);
                        endSpeed = max;
                        // This slave type logs its range read at LogLevel.SETUPCHANGE, while the
                        // other entries in this method pass no level.
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmCfgGetSpeedRange", string.Format("deviceID : {0}. nodeID : {1}. axisID : {2}. maxPPS : {3}", Devices[deviceIndex].ID, nodeID, axisID, endSpeed), errorCode, LogLevel.SETUPCHANGE));
                        break;
                    case DevType.RT_Slave:
                        errorCode = RTEX.SafeNativeMethods.PmSxGetOptIniSpeed(Devices[deviceIndex].ID, nodeID, axisID, ref initSpeed);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmSxGetOptIniSpeed", string.Format("deviceID : {0}. nodeID : {1}. axisID : {2}. initSpeed : {3}", Devices[deviceIndex].ID, nodeID, axisID, initSpeed), errorCode));
                        done = errorCode == 0 ? true : false;
                        if (done == false)
                            break;

                        errorCode = RTEX.SafeNativeMethods.PmCfgGetSpeedPattern(Devices[deviceIndex].ID, nodeID, axisID, ref speedMode, ref workSpeed, ref accel, ref decel);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "CfgGetSpeedPattern", string.Format("deviceID : {0}. nodeID : {1}. axisID : {2}. speedMode : {3}. workSpeed : {4}. accel : {5}. decel : {6}", Devices[deviceIndex].ID, nodeID, axisID, speedMode, workSpeed, accel, decel), errorCode));
                        done = errorCode == 0 ? true : false;
                        if (done == false)
                            break;

                        errorCode = RTEX.SafeNativeMethods.PmCfgGetSpeedRange(Devices[deviceIndex].ID, nodeID, axisID, ref max);
                        endSpeed = max;
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmCfgGetSpeedRange", string.Format("deviceID : {0}. nodeID : {1}. axisID : {2}. maxPPS : {3}", Devices[deviceIndex].ID, nodeID, axisID, endSpeed), errorCode));
                        break;
                }

                // The result rests only on the last errorCode: the code of the final call made, or
                // the first failing code when a case broke early.
                if (errorCode == 0)
                    return true;
                else
                    return false;
            }
            catch(Exception ex)
            {
                // The exception is logged against the device name and this method's name;
                // errorCode keeps whatever value the failing step last set.
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "GetSpeedPattern", ex));
                return false;
            }
        }


        /// <summary>
        /// Uses the single Device object rather than the Devices list: its DeviceIndex selects the
        /// device and its Motion table maps axisID to the axis record, whose axisSpeed[5] is
        /// forwarded. nodeID is fixed at 0 and maxSpeed is passed right after initSpeed.
        /// </summary>
        public static bool SetSpeedPattern(int axisID, int speedMode, double workSpeed, double accel, double decel, double initSpeed, double maxSpeed, ref int errorCode)
        {
            Info_Axis axis = Device.Motion[Device.Motion.axisToIndex[axisID]];
            return SetSpeedPattern(Device.DeviceIndex, 0, axisID, speedMode, workSpeed, accel, decel, initSpeed, maxSpeed, axis.axisSpeed[5], ref errorCode);
        }
        /// <summary>
        /// Same forwarding for an explicit device index, with nodeID fixed at 0, which the
        /// GetSpeedPattern docs give as the master's node.
        /// </summary>
        public static bool SetSpeedPattern(int deviceIndex, int axisID, int speedMode, double workSpeed, double accel, double decel, double initSpeed, double endSpeed, ref int errorCode)
        {
            Info_Axis axis = Devices[deviceIndex].Motion[Devices[deviceIndex].Motion.axisToIndex[axisID]];
            return SetSpeedPattern(deviceIndex, 0, axisID, speedMode, workSpeed, accel, decel, initSpeed, endSpeed, axis.axisSpeed[5], ref errorCode);
        }
        /// <summary>
        /// Takes its speed values as ref parameters but forwards them as plain arguments, together
        /// with the caller's nodeID and the axis's axisSpeed[5].
        /// </summary>
        public static bool SetSpeedPattern(int deviceIndex, int nodeID, int axisID, ref int speedMode, ref double workSpeed, ref double accel, ref double decel, ref double initSpeed, ref double maxSpeed, ref int errorCode)
        {
            Info_Axis axis = Devices[deviceIndex].Motion[Devices[deviceIndex].Motion.axisToIndex[axisID]];
            return SetSpeedPattern(deviceIndex, nodeID, axisID, speedMode, workSpeed, accel, decel, initSpeed, maxSpeed, axis.axisSpeed[5], ref errorCode);
        }
        #endregion
    }
}
