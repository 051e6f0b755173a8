/*
 * Exposes three per-axis properties: the motion state, the unit distance and the unit speed. Each
 * one picks a native motion library by deviceType and forwards the call with this axis's ID,
 * adding motInfo.ID and, for the slave device types, info.nodeID. Getters write the driver's
 * answer into cached fields (motorState_prv, unitDistance, unitSpeed) and return those fields, so
 * a failed or skipped call returns the last cached value. The unit getters snapshot the cache into
 * a _prv field first and log only when the read changes it, while the setters log every write and
 * update the cache only when the result code is 0. EtherCAT slave axes differ: reads skip the
 * device, and writes go out as CoE SDO writes guarded by the shared connectState flag.
 */
using System;
using System.Windows.Forms;

namespace ElvaVia
{
    // Motion, IO, 가변저항 축(슬롯)들의 정보 및 상태를 지니는 클래스
    // Info_Mot(모듈) 클래스에 포함된다.
    public partial class Info_Axis : IDisposable
    {
        //property
        public int MotorState
        {   get
            {
                // The whole read runs inside try, so a throwing native call is logged and the
                // getter still returns the cached state instead of propagating the exception.
                try
                {
                    // Starts at 0, so a deviceType with no matching case counts as success and the
                    // previously cached motorState_prv is returned unchanged.
                    int resultCode = 0;
                    // Each case passes motorState_prv by ref, so the driver writes the state
                    // straight into the cached field; every read is logged at LogLevel.ALL with
                    // its result code.
                    switch (deviceType)
                    {
                        // PCI_Pulse and cEIP address the axis by its ID alone, while the network
                        // types below also pass motInfo.ID.
                        case DevType.PCI_Pulse:
                            resultCode = CMM.SafeNativeMethods.cmmStReadMotionState(ID, ref motorState_prv);
                            Log.Add(new LogInfo(axisName, "cmmStReadMotionState", $"motorState = {motorState_prv}", resultCode, LogLevel.ALL));
                            break;
                        case DevType.cEIP:
                            resultCode = cEIP.SafeNativeMethods.cemStReadMotionState(ID, ref motorState_prv);
                            Log.Add(new LogInfo(axisName, "cemStReadMotionState", $"motorState = {motorState_prv}", resultCode, LogLevel.ALL));
                            break;
                        case DevType.RTEX:
                            resultCode = RTEX.SafeNativeMethods.StSxReadMotionState(motInfo.ID, ID, ref motorState_prv);
                            Log.Add(new LogInfo(axisName, "StSxReadMotionState", $"deviceID = {motInfo.ID}. motorState = {motorState_prv}", resultCode, LogLevel.ALL));
                            break;
                        case DevType.MLink3:
                            resultCode = MLink3.SafeNativeMethods.StSxReadMotionState(motInfo.ID, ID, ref motorState_prv);
                            Log.Add(new LogInfo(axisName, "StSxReadMotionState", $"deviceID = {motInfo.ID}. motorState = {motorState_prv}", resultCode, LogLevel.ALL));
                            break;
                        case DevType.SSCNET3:
                            resultCode = SSCNET3.SafeNativeMethods.StSxReadMotionState(motInfo.ID, ID, ref motorState_prv);
                            Log.Add(new LogInfo(axisName, "StSxReadMotionState", $"deviceID = {motInfo.ID}. motorState = {motorState_prv}", resultCode, LogLevel.ALL));
                            break;
                        case DevType.MLink2:
                            resultCode = MLink2.SafeNativeMethods.StSxReadMotionState(motInfo.ID, ID, ref motorState_prv);
                            Log.Add(new LogInfo(axisName, "StSxReadMotionState", $"deviceID = {motInfo.ID}. motorState = {motorState_prv}", resultCode, LogLevel.ALL));
                            break;
                        case DevType.EtherCAT:
                            // Unlike the other libraries, this EtherCAT call returns the state as
                            // its value and reports the result code through the ref argument, so
                            // the roles of the two are swapped here.
                            motorState_prv = EtherCAT.SafeNativeMethods.ecmSxSt_GetMotState(motInfo.ID, ID, ref resultCode);
                            Log.Add(new LogInfo(axisName, "ecmSxSt_GetMotState", $"netID = {motInfo.ID}. motorState = {motorState_prv}", resultCode, LogLevel.ALL));
                            break;
                        case DevType.ML2_Slave:
                            // The three slave types (ML2_Slave, ML3_Slave, RT_Slave) add
                            // info.nodeID between the module ID and the axis ID.
                            resultCode = MLink2.SafeNativeMethods.PmStReadMotionState(motInfo.ID, info.nodeID, ID, ref motorState_prv);
                            Log.Add(new LogInfo(axisName, "PmStReadMIOStatus", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. motorState = {motorState_prv}", resultCode, LogLevel.ALL));
                            break;
                        case DevType.ML3_Slave:
                            resultCode = MLink3.SafeNativeMethods.PmStReadMotionState(motInfo.ID, info.nodeID, ID, ref motorState_prv);
                            Log.Add(new LogInfo(axisName, "PmStReadMIOStatus", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. motorState = {motorState_prv}", resultCode, LogLevel.ALL));
                            break;
                        case DevType.RT_Slave:
                            resultCode = RTEX.SafeNativeMethods.PmStReadMotionState(motInfo.ID, info.nodeID, ID, ref motorState_prv);
                            Log.Add(new LogInfo(axisName, "PmStReadMIOStatus", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. motorState = {motorState_prv}", resultCode, LogLevel.ALL));
                            break;
                    }
                    // A nonzero result code overwrites the cached state, so the caller receives
                    // the driver's code through the same value. For example, a read that returns
                    // code 5 makes MotorState return 5 and leaves 5 cached until a later read
                    // overwrites it.
                    if (resultCode != 0) motorState_prv = resultCode;
                }
                catch (Exception error) { Log.Add(new LogInfo(axisName, "MioState_Get", error)); }

                // Also reached after the catch, so an exception yields whatever motorState_prv
                // held before the call.
                return motorState_prv;
            }
        }

        /// <summary>
        /// Unit distance
        /// </summary>
        public double UnitDistance
        {
            // Reads the unit distance from the device on every access, not only from the cache,
            // except on EtherCAT slave axes.
            get
            {
                try
                {
                    int resultCode = 0;
                    // The snapshot is taken before the driver overwrites unitDistance through ref,
                    // so the comparisons below can tell whether the device value differs from the
                    // cache. For example, cached 1.0 and device 0.5 logs "1 → 0.5" at SETUPCHANGE,
                    // while an equal value logs nothing.
                    unitDistance_prv = unitDistance;

                    // The result code is only passed to the log and never checked; whatever the
                    // call leaves in unitDistance is returned.
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            resultCode = CMM.SafeNativeMethods.cmmCfgGetUnitDist(ID, ref unitDistance);
                            if (unitDistance_prv != unitDistance) Log.Add(new LogInfo(axisName, "cmmCfgGetUnitDist", $"unitDistance = {unitDistance_prv} → {unitDistance}", resultCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.cEIP:
                            resultCode = cEIP.SafeNativeMethods.cemCfgUnitDist_Get(ID, ref unitDistance);
                            if (unitDistance_prv != unitDistance) Log.Add(new LogInfo(axisName, "cemCfgUnitDist_Get", $"unitDistance = {unitDistance_prv} → {unitDistance}", resultCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.RTEX:
                            resultCode = RTEX.SafeNativeMethods.CfgGetUnitDist(motInfo.ID, ID, ref unitDistance);
                            if (unitDistance_prv != unitDistance) Log.Add(new LogInfo(axisName, "CfgGetUnitDist", $"deviceID = {motInfo.ID}. unitDistance = {unitDistance_prv} → {unitDistance}", resultCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.MLink3:
                            resultCode = MLink3.SafeNativeMethods.CfgGetUnitDist(motInfo.ID, ID, ref unitDistance);
                            if (unitDistance_prv != unitDistance) Log.Add(new LogInfo(axisName, "CfgGetUnitDist", $"deviceID = {motInfo.ID}. unitDistance = {unitDistance_prv} → {unitDistance}", resultCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.SSCNET3:
                            resultCode = SSCNET3.SafeNativeMethods.CfgGetUnitDist(motInfo.ID, ID, ref unitDistance);
                            if (unitDistance_prv != unitDistance) Log.Add(new LogInfo(axisName, "CfgGetUnitDist", $"deviceID = {motInfo.ID}. unitDistance = {unitDistance_prv} → {unitDistance}", resultCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.MLink2:
                            resultCode = MLink2.SafeNativeMethods.CfgGetUnitDist(motInfo.ID, ID, ref unitDistance);
                            if (unitDistance_prv != unitDistance) Log.Add(new LogInfo(axisName, "CfgGetUnitDist", $"deviceID = {motInfo.ID}. unitDistance = {unitDistance_prv} → {unitDistance}", resultCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.EtherCAT:
                            // Only non-slave EtherCAT axes query the device; a slave axis takes
                            // the empty branch and the getter returns the cached unitDistance
                            // without touching the device.
                            if (!info.isSlave)
                            {
                                // EtherCAT master axes receive the distance as the return value
                                // and the code through ref; the assignment replaces the cache
                                // whatever resultCode reports.
                                unitDistance = EtherCAT.SafeNativeMethods.ecmSxCfg_GetUnitDist(motInfo.ID, ID, ref resultCode);
                                if (unitDistance_prv != unitDistance) Log.Add(new LogInfo(axisName, "ecmSxCfg_GetUnitDist", $"netID = {motInfo.ID}. unitDistance = {unitDistance_prv} → {unitDistance}", resultCode, LogLevel.SETUPCHANGE));
                            }
                            else
                            {

                            }
                            break;
                        case DevType.ML2_Slave:
                            // Slave node types address the axis by module ID, info.nodeID and axis
                            // ID.
                            resultCode = MLink2.SafeNativeMethods.PmCfgGetUnitDist(motInfo.ID, info.nodeID, ID, ref unitDistance);
                            if (unitDistance_prv != unitDistance) Log.Add(new LogInfo(axisName, "PmCfgGetUnitDist", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. unitDistance = {unitDistance_prv} → {unitDistance}", resultCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML3_Slave:
                            resultCode = MLink3.SafeNativeMethods.PmCfgGetUnitDist(motInfo.ID, info.nodeID, ID, ref unitDistance);
                            if (unitDistance_prv != unitDistance) Log.Add(new LogInfo(axisName, "PmCfgGetUnitDist", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. unitDistance = {unitDistance_prv} → {unitDistance}", resultCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.RT_Slave:
                            resultCode = RTEX.SafeNativeMethods.PmCfgGetUnitDist(motInfo.ID, info.nodeID, ID, ref unitDistance);
                            if (unitDistance_prv != unitDistance) Log.Add(new LogInfo(axisName, "PmCfgGetUnitDist", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. unitDistance = {unitDistance_prv} → {unitDistance}", resultCode, LogLevel.SETUPCHANGE));
                            break;
                    }
                }
                catch (Exception error) { Log.Add(new LogInfo(axisName, "UnitDistance_Get", error)); }
                // Also returned after the catch, so an exception yields the cached value.
                return unitDistance;
            }
            // Sends the distance to the device first and only then commits it to the cache, so the
            // cached value tracks what the device accepted.
            set
            {
                try
                {
                    // Starts at 0, so a deviceType with no case makes no device call yet still
                    // counts as success at the bottom and updates the cache.
                    int resultCode = 0;
                    // Every write, successful or not, is logged with LogLevel.ERROR and the result
                    // code, unlike the getters, which log only changes.
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            resultCode = CMM.SafeNativeMethods.cmmCfgSetUnitDist(ID, value);
                            Log.Add(new LogInfo(axisName, "cmmCfgSetUnitDist", $"unitDistance = {value}", resultCode, LogLevel.ERROR));
                            break;
                        case DevType.cEIP:
                            resultCode = cEIP.SafeNativeMethods.cemCfgUnitDist_Set(ID, value);
                            Log.Add(new LogInfo(axisName, "cemCfgUnitDist_Set", $"unitDistance = {value}", resultCode, LogLevel.ERROR));
                            break;
                        case DevType.RTEX:
                            resultCode = RTEX.SafeNativeMethods.CfgSetUnitDist(motInfo.ID, ID, value);
                            Log.Add(new LogInfo(axisName, "CfgSetUnitDist", $"deviceID = {motInfo.ID}. unitDistance = {value}", resultCode, LogLevel.ERROR));
                            break;
                        case DevType.MLink3:
                            resultCode = MLink3.SafeNativeMethods.CfgSetUnitDist(motInfo.ID, ID, value);
                            Log.Add(new LogInfo(axisName, "CfgSetUnitDist", $"deviceID = {motInfo.ID}. unitDistance = {value}", resultCode, LogLevel.ERROR));
                            break;
                        case DevType.SSCNET3:
                            resultCode = SSCNET3.SafeNativeMethods.CfgSetUnitDist(motInfo.ID, ID, value);
                            Log.Add(new LogInfo(axisName, "CfgSetUnitDist", $"deviceID = {motInfo.ID}. unitDistance = {value}", resultCode, LogLevel.ERROR));
                            break;
                        case DevType.MLink2:
                            resultCode = MLink2.SafeNativeMethods.CfgSetUnitDist(motInfo.ID, ID, value);
                            Log.Add(new LogInfo(axisName, "CfgSetUnitDist", $"deviceID = {motInfo.ID}. unitDistance = {value}", resultCode, LogLevel.ERROR));
                            break;
                        case DevType.EtherCAT:
                            // Non-slave EtherCAT axes use the library's config call; slave axes
                            // write the value into the servo's object dictionary instead.
                            if (!info.isSlave)
                            {
                                // The call's return value is ignored; success is judged only by
                                // the code written back into resultCode.
                                EtherCAT.SafeNativeMethods.ecmSxCfg_SetUnitDist(motInfo.ID, ID, value, ref resultCode);
                                Log.Add(new LogInfo(axisName, "ecmSxCfg_SetUnitDist", $"netID = {motInfo.ID}. unitDistance = {value}", resultCode, LogLevel.ERROR));
                            }
                            else
                            {
                                // connectState 0 means an earlier SDO write saw the link drop.
                                // Returning here skips the write and leaves the cache unchanged,
                                // and further sets keep returning here until connectState becomes
                                // nonzero again.
                                if (connectState == 0) return;  // 값 갱신과 명령 사이에 연결이 끊어지면 그대로 리턴한다.
                                // The servo type decides the wire format: ETS_MC02P takes a 4-byte
                                // float, and every other type takes a 4-byte integer.
                                switch (info.servoType)
                                {
                                    case Item.ServoType.ETS_MC02P:
                                        { 
                                            // Casting to float keeps about seven significant
                                            // digits, so a value such as 0.123456789 is sent
                                            // rounded.
                                            var value0 = (float)value;
                                            // The object index is 0x2001 plus indexOnSlave times
                                            // pdoIndexOffset, so each axis on a multi-axis slave
                                            // gets its own object. For example, with indexOnSlave
                                            // 1 and an offset of 0x10 the write goes to 0x2011.
                                            // Subindex 1 carries the unit distance and the data
                                            // length is 4 bytes.
                                            EtherCAT.EtherCAT_ref.ecSlv_WriteCoeSdo_Float(motInfo.ID, info.physAddr, (0x2001 + indexOnSlave * pdoIndexOffset), 1, 0, 4, ref value0,
                                                ref resultCode, LogLevel.CMD);
                                           // Code -5020 marks the connection as lost by clearing
                                           // connectState. The break only leaves this inner
                                           // switch, and because resultCode is nonzero the cache
                                           // is not updated.
                                           if (resultCode == -5020) { connectState = 0; break; }  // 연결이 끊어져서 다음 명령을 실행하지 못한다.
                                        }
                                        break;
                                    default:
                                        { 
                                            // The cast to int truncates toward zero, so 2.7 is
                                            // written as 2 and -0.5 as 0, while the cache below
                                            // stores the full double when the write succeeds.
                                            var value0 = (int)value;
                                            // Uses the same index, subindex and length as the
                                            // float branch; only the data type of the payload
                                            // differs.
                                            EtherCAT.EtherCAT_ref.ecSlv_WriteCoeSdo(motInfo.ID, info.physAddr, (0x2001 + indexOnSlave * pdoIndexOffset), 1, 0, 4, ref value0,
                                                ref resultCode, LogLevel.CMD);
                                            // Same lost-connection handling as the float branch:
                                            // connectState is cleared and the cache stays as it
                                            // was.
                                            if (resultCode == -5020) { connectState = 0; break; }  // 연결이 끊어져서 다음 명령을 실행하지 못한다.
                                        }
                                        break;                                        
                                }
                            }
                            break;
                        case DevType.ML2_Slave:
                            resultCode = MLink2.SafeNativeMethods.PmCfgSetUnitDist(motInfo.ID, info.nodeID, ID, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetUnitDist", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. unitDistance = {value}", resultCode, LogLevel.ERROR));
                            break;
                        case DevType.ML3_Slave:
                            resultCode = MLink3.SafeNativeMethods.PmCfgSetUnitDist(motInfo.ID, info.nodeID, ID, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetUnitDist", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. unitDistance = {value}", resultCode, LogLevel.ERROR));
                            break;
                        case DevType.RT_Slave:
                            resultCode = RTEX.SafeNativeMethods.PmCfgSetUnitDist(motInfo.ID, info.nodeID, ID, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetUnitDist", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. unitDistance = {value}", resultCode, LogLevel.ERROR));
                            break;
                    }
                    // Only a zero code commits the new value. After a rejected write, EtherCAT
                    // slave axes keep returning the old cache from the getter, while other types
                    // reread the device on the next get.
                    if (resultCode == 0) unitDistance = value;
                }
                catch (Exception error) { Log.Add(new LogInfo(axisName, "UnitDistance_Set", error)); }
            }
        }

        /// <summary>
        /// Same structure as UnitDistance, but for the unit speed: reads refresh unitSpeed from the
        /// device, and writes update it only on success.
        /// </summary>
        public double UnitSpeed
        {
            get
            {
                try
                {
                    int resultCode = 0;
                    // Snapshot of the cache taken before the ref argument below overwrites it,
                    // used only to log a change at SETUPCHANGE. For example, cached 100 and device
                    // 200 logs "100 → 200".
                    unitSpeed_prv = unitSpeed;

                    // As with the distance getter, the result code is only logged and never stops
                    // the new value from being returned.
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            resultCode = CMM.SafeNativeMethods.cmmCfgGetUnitSpeed(ID, ref unitSpeed);
                            if (unitSpeed_prv != unitSpeed) Log.Add(new LogInfo(axisName, "cmmCfgGetUnitSpeed", $"unitSpeed = {unitSpeed_prv} → {unitSpeed}", resultCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.cEIP:
                            resultCode = cEIP.SafeNativeMethods.cemCfgUnitSpeed_Get(ID, ref unitSpeed);
                            if (unitSpeed_prv != unitSpeed) Log.Add(new LogInfo(axisName, "cemCfgUnitSpeed_Get", $"unitSpeed = {unitSpeed_prv} → {unitSpeed}", resultCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.RTEX:
                            resultCode = RTEX.SafeNativeMethods.CfgGetUnitSpeed(motInfo.ID, ID, ref unitSpeed);
                            if (unitSpeed_prv != unitSpeed) Log.Add(new LogInfo(axisName, "CfgGetUnitSpeed", $"deviceID = {motInfo.ID}. unitSpeed = {unitSpeed_prv} → {unitSpeed}", resultCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.MLink3:
                            resultCode = MLink3.SafeNativeMethods.CfgGetUnitSpeed(motInfo.ID, ID, ref unitSpeed);
                            if (unitSpeed_prv != unitSpeed) Log.Add(new LogInfo(axisName, "CfgGetUnitSpeed", $"deviceID = {motInfo.ID}. unitSpeed = {unitSpeed_prv} → {unitSpeed}", resultCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.SSCNET3:
                            resultCode = SSCNET3.SafeNativeMethods.CfgGetUnitSpeed(motInfo.ID, ID, ref unitSpeed);
                            if (unitSpeed_prv != unitSpeed) Log.Add(new LogInfo(axisName, "CfgGetUnitSpeed", $"deviceID = {motInfo.ID}. unitSpeed = {unitSpeed_prv} → {unitSpeed}", resultCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.MLink2:
                            resultCode = MLink2.SafeNativeMethods.CfgGetUnitSpeed(motInfo.ID, ID, ref unitSpeed);
                            if (unitSpeed_prv != unitSpeed) Log.Add(new LogInfo(axisName, "CfgGetUnitSpeed", $"deviceID = {motInfo.ID}. unitSpeed = {unitSpeed_prv} → {unitSpeed}", resultCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.EtherCAT:
                            // Only non-slave EtherCAT axes query the speed; a slave axis returns
                            // the cached unitSpeed untouched.
                            if (!info.isSlave)
                            {
                                // The return value replaces the cache directly, with the result
                                // code arriving through ref.
                                unitSpeed = EtherCAT.SafeNativeMethods.ecmSxCfg_GetUnitSpeed(motInfo.ID, ID, ref resultCode);
                                if (unitSpeed_prv != unitSpeed) Log.Add(new LogInfo(axisName, "ecmSxCfg_GetUnitSpeed", $"netID = {motInfo.ID}. unitSpeed = {unitSpeed_prv} → {unitSpeed}", resultCode, LogLevel.SETUPCHANGE));
                            }
                            else
                            {

                            }
                            break;
                        case DevType.ML2_Slave:
                            resultCode = MLink2.SafeNativeMethods.PmCfgGetUnitSpeed(motInfo.ID, info.nodeID, ID, ref unitSpeed);
                            if (unitSpeed_prv != unitSpeed) Log.Add(new LogInfo(axisName, "PmCfgGetUnitSpeed", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. unitSpeed = {unitSpeed_prv} → {unitSpeed}", resultCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML3_Slave:
                            resultCode = MLink3.SafeNativeMethods.PmCfgGetUnitSpeed(motInfo.ID, info.nodeID, ID, ref unitSpeed);
                            if (unitSpeed_prv != unitSpeed) Log.Add(new LogInfo(axisName, "PmCfgGetUnitSpeed", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. unitSpeed = {unitSpeed_prv} → {unitSpeed}", resultCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.RT_Slave:
                            resultCode = RTEX.SafeNativeMethods.PmCfgGetUnitSpeed(motInfo.ID, info.nodeID, ID, ref unitSpeed);
                            if (unitSpeed_prv != unitSpeed) Log.Add(new LogInfo(axisName, "PmCfgGetUnitSpeed", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. unitSpeed = {unitSpeed_prv} → {unitSpeed}", resultCode, LogLevel.SETUPCHANGE));
                            break;
                    }
                }
                catch (Exception error) { Log.Add(new LogInfo(axisName, "UniSpeed_Get", error)); }
                // Also returned after the catch, so an exception yields the last cached speed.
                return unitSpeed;
            }
            // Writes the speed to the device and copies it into unitSpeed only when the result
            // code is 0. A device type without a case leaves the code at 0 and so updates the
            // cache with no device call.
            set
            {
                try
                {
                    int resultCode = 0;
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            resultCode = CMM.SafeNativeMethods.cmmCfgSetUnitSpeed(ID, value);
                            Log.Add(new LogInfo(axisName, "cmmCfgSetUnitSpeed", $"unitSpeed = {value}", resultCode, LogLevel.ERROR));
                            break;
                        case DevType.cEIP:
                            resultCode = cEIP.SafeNativeMethods.cemCfgUnitSpeed_Set(ID, value);
                            Log.Add(new LogInfo(axisName, "cemCfgUnitSpeed_Set", $"unitSpeed = {value}", resultCode, LogLevel.ERROR));
                            break;
                        case DevType.RTEX:
                            resultCode = RTEX.SafeNativeMethods.CfgSetUnitSpeed(motInfo.ID, ID, value);
                            Log.Add(new LogInfo(axisName, "CfgSetUnitSpeed", $"deviceID = {motInfo.ID}. unitSpeed = {value}", resultCode, LogLevel.ERROR));
                            break;
                        case DevType.MLink3:
                            resultCode = MLink3.SafeNativeMethods.CfgSetUnitSpeed(motInfo.ID, ID, value);
                            Log.Add(new LogInfo(axisName, "CfgSetUnitSpeed", $"deviceID = {motInfo.ID}. unitSpeed = {value}", resultCode, LogLevel.ERROR));
                            break;
                        case DevType.SSCNET3:
                            resultCode = SSCNET3.SafeNativeMethods.CfgSetUnitSpeed(motInfo.ID, ID, value);
                            Log.Add(new LogInfo(axisName, "CfgSetUnitSpeed", $"deviceID = {motInfo.ID}. unitSpeed = {value}", resultCode, LogLevel.ERROR));
                            break;
                        case DevType.MLink2:
                            resultCode = MLink2.SafeNativeMethods.CfgSetUnitSpeed(motInfo.ID, ID, value);
                            Log.Add(new LogInfo(axisName, "CfgSetUnitSpeed", $"deviceID = {motInfo.ID}. unitSpeed = {value}", resultCode, LogLevel.ERROR));
                            break;
                        case DevType.EtherCAT:
                            // Non-slave EtherCAT axes use the config call, whose return value is
                            // ignored in favour of the ref result code.
                            if (!info.isSlave)
                            {
                                EtherCAT.SafeNativeMethods.ecmSxCfg_SetUnitSpeed(motInfo.ID, ID, value, ref resultCode);
                                Log.Add(new LogInfo(axisName, "ecmSxCfg_SetUnitSpeed", $"netID = {motInfo.ID}. unitSpeed = {value}", resultCode, LogLevel.ERROR));
                            }
                            else
                            {
                                // Shares connectState with the distance setter, so a link loss
                                // seen by either setter blocks both until the flag is set nonzero
                                // again.
                                if (connectState == 0) return;  // 값 갱신과 명령 사이에 연결이 끊어지면 그대로 리턴한다.
                                switch (info.servoType)
                                {
                                    // ETS_MC02P servos take the speed as a 4-byte float; other
                                    // servo types take a truncated integer.
                                    case Item.ServoType.ETS_MC02P:
                                        {
                                            var value0 = (float)value;
                                            // Uses the same object index as the distance write,
                                            // 0x2001 plus indexOnSlave times pdoIndexOffset, but
                                            // subindex 2 holds the speed. For indexOnSlave 0, the
                                            // write goes to 0x2001 subindex 2.
                                            EtherCAT.EtherCAT_ref.ecSlv_WriteCoeSdo_Float(motInfo.ID, info.physAddr, (0x2001 + indexOnSlave * pdoIndexOffset), 2, 0, 4, ref value0,
                                                ref resultCode, LogLevel.CMD);
                                           // On -5020 connectState is cleared. The break exits
                                           // only the servo-type switch, and the nonzero code
                                           // keeps the cache unchanged.
                                           if (resultCode == -5020) { connectState = 0; break; }  // 연결이 끊어져서 다음 명령을 실행하지 못한다.
                                        }
                                        break;                                    
                                    default:
                                        {
                                            // The cast truncates toward zero, so a speed of 99.9
                                            // is sent as 99 while a successful write caches 99.9.
                                            var value0 = (int)value;
                                            EtherCAT.EtherCAT_ref.ecSlv_WriteCoeSdo(motInfo.ID, info.physAddr, (0x2001 + indexOnSlave * pdoIndexOffset), 2, 0, 4, ref value0,
                                            ref resultCode, LogLevel.CMD);
                                            // Same lost-connection handling as the float branch
                                            // above.
                                            if (resultCode == -5020) { connectState = 0; break; }  // 연결이 끊어져서 다음 명령을 실행하지 못한다.
                                        }
                                        break;
                                }
                            }
                            break;
                        case DevType.ML2_Slave:
                            resultCode = MLink2.SafeNativeMethods.PmCfgSetUnitSpeed(motInfo.ID, info.nodeID, ID, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetUnitSpeed", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. unitSpeed = {value}", resultCode, LogLevel.ERROR));
                            break;
                        case DevType.ML3_Slave:
                            resultCode = MLink3.SafeNativeMethods.PmCfgSetUnitSpeed(motInfo.ID, info.nodeID, ID, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetUnitSpeed", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. unitSpeed = {value}", resultCode, LogLevel.ERROR));
                            break;
                        case DevType.RT_Slave:
                            resultCode = RTEX.SafeNativeMethods.PmCfgSetUnitSpeed(motInfo.ID, info.nodeID, ID, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetUnitSpeed", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. unitSpeed = {value}", resultCode, LogLevel.ERROR));
                            break;
                    }
                    // The cache follows the value only after the device reports success, with the
                    // exception of device types that have no case.
                    if (resultCode == 0)
                    {
                        unitSpeed = value;
                    }
                }
                catch (Exception error) { Log.Add(new LogInfo(axisName, "UniSpeed_Set", error)); }
            }
        }


    }
}
