/*
 * Moves EtherCAT process data between an axis's managed PDO structs and its unmanaged buffers, and
 * reads the axis's speed settings from the motion library chosen by its device type. WriteOutPDO
 * copies outPDO into the buffer at outPdoPtr, then logs the command fields for the known servo
 * types. ReadInPDO does the reverse: it rebuilds inPDO from inPdoPtr as the struct type that
 * matches info.servoType. Both return early with a log line when connectState is OFFLINE or when
 * the matching canOutPdo or canInPdo flag is false. GetSpeedPattern fills axisSpeedMode and the
 * axisSpeed slots laid out by SetSpeed (0 work, 1 accel, 2 decel, 3 init, 4 max, 5 min).
 */
namespace ElvaVia
{
    using System;
    using System.Runtime.InteropServices;
    using CMM;
    using cEIP;
    using RTEX;
    using MLink3;
    using MLink2;
    using SSCNET3;
    using EtherCAT;
    using static ElvaVia.Item;

    /// <summary>
    /// 축의 정보를 저장한 클래스
    /// </summary>
    public partial class Info_Axis : IDisposable
    {
        // 이더캣의 Output PDO 정보를 쓰는 함수
        public void WriteOutPDO()
        {
            // Any exception below is logged under "Info_Axis" and swallowed, so the caller sees
            // nothing beyond the log. This includes a failed marshal or a struct cast that does
            // not match what outPDO holds.
            try
            {
                /// 오프라인 체크
                if (connectState == (int)Connect_Status.OFFLINE)
                {
                    // connectState is held as an int, so it is compared with the enum's value 0.
                    // Nothing is written to the buffer while the axis is offline.
                    Log.Add(new LogInfo(axisName, "WriteOutPDO", "ConnectState == 0"));
                    return;
                }

                /// 이더캣 채널 상태를 확인한다
                if (!canOutPdo)
                {
                    // canOutPdo gates the write, so StructureToPtr never runs against a channel
                    // that is not marked writable. The method only logs and returns.
                    Log.Add(new LogInfo(axisName, "WriteOutPDO", "WritePDO impossible"));
                    return;
                }

                /// PDO 정보를 쓴다
                Marshal.StructureToPtr(outPDO, outPdoPtr, false);

                // The struct has already been copied to outPdoPtr before this switch, and this
                // switch only logs. Because fDeleteOld is false, nothing held in the buffer is
                // freed first. A servo type outside the four cases below is still written, just
                // without a log line.
                switch (info.servoType)
                {
                    case ServoType.ETS_MC02P:
                        // The explicit cast needs outPDO to hold exactly this struct type. A
                        // different type throws InvalidCastException, which the catch logs, and
                        // the same holds for each case below.
                        EtherCAT.Slave.ETS_MC02P.OutPDO Slave_ETS_MC02P_OutPDO = (EtherCAT.Slave.ETS_MC02P.OutPDO)outPDO;
                        Log.Add(new LogInfo(axisName, "WriteOutPDO_MC02P",
                            string.Format("Control_Word : {0:X}. Modes_of_Operation : {1}. Target_Position : {2}",
                                Slave_ETS_MC02P_OutPDO.Control_Word, Slave_ETS_MC02P_OutPDO.Modes_of_Operation, Slave_ETS_MC02P_OutPDO.Target_Position), LogLevel.CMD));
                        break;
                    case ServoType.ETS_OHT:
                        EtherCAT.Slave.ETS_OHT.OutPDO Slave_ETS_OHT_OutPDO = (EtherCAT.Slave.ETS_OHT.OutPDO)outPDO;
                        Log.Add(new LogInfo(axisName, "WriteOutPDO_MC02P",
                            string.Format("Control_Word : {0:X}. Modes_of_Operation : {1}. Target_Position : {2}",
                                Slave_ETS_OHT_OutPDO.Control_Word, Slave_ETS_OHT_OutPDO.Modes_of_Operation, Slave_ETS_OHT_OutPDO.Target_Position), LogLevel.CMD));
                        break;

                    // CMC is the only case whose log line also carries Target_Velocity.
                    case ServoType.CMC:
                        EtherCAT.Slave.CMC.OutPDO Slave_CMC_OutPDO = (EtherCAT.Slave.CMC.OutPDO)outPDO;
                        Log.Add(new LogInfo(axisName, "WriteOutPDO_MC02P",
                            string.Format("Control_Word : {0:X}. Modes_of_Operation : {1}. Target_Position : {2}. Target_Velocity : {3}",
                                Slave_CMC_OutPDO.Control_Word, Slave_CMC_OutPDO.Modes_of_Operation, Slave_CMC_OutPDO.Target_Position, Slave_CMC_OutPDO.Target_Velocity), LogLevel.CMD));
                        break;

                    case ServoType.EMS:
                        EtherCAT.Slave.EMS.OutPDO Slave_EMS_OutPDO = (EtherCAT.Slave.EMS.OutPDO)outPDO;
                        Log.Add(new LogInfo(axisName, "WriteOutPDO_EMS",
                            string.Format("Control_Word : {0:X}. Modes_of_Operation : {1}. Target_Position : {2}",
                                Slave_EMS_OutPDO.Control_Word, Slave_EMS_OutPDO.Modes_of_Operation, Slave_EMS_OutPDO.Target_Position), LogLevel.CMD));
                        break;
                }
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo("Info_Axis", "WriteOutPDO", e));
            }
        }
        // 이더캣의 Input PDO 정보를 읽는 함수
        public void ReadInPDO()
        {
            /// 오프라인 체크
            if (connectState == (int)Connect_Status.OFFLINE)
            {
                // Unlike WriteOutPDO, this method has no try/catch. An offline axis only logs and
                // returns, but an exception from the marshalling below reaches the caller.
                Log.Add(new LogInfo(axisName, "ReadInPDO", "ConnectState == 0"));
                return;
            }

            /// 이더캣 채널 상태를 확인한다
            if (!canInPdo)
            {
                // When canInPdo is false, inPDO keeps whatever it last held, so readers get the
                // previous snapshot rather than an error.
                Log.Add(new LogInfo(axisName, "ReadInPDO", "ReadPDO impossible"));
                return;
            }

            /// PDO 정보를 읽는다
            switch (info.servoType)
            {
                // PtrToStructure builds a new struct from the bytes at inPdoPtr and replaces the
                // previous inPDO. The struct type must match the layout of those bytes for the
                // fields to mean anything. A servo type without a case leaves inPDO unchanged.
                case ServoType.ETS_MC02P:
                    inPDO = (EtherCAT.Slave.ETS_MC02P.InPDO)Marshal.PtrToStructure(inPdoPtr, typeof(EtherCAT.Slave.ETS_MC02P.InPDO));
                    break;
                case ServoType.ETS_OHT:
                    inPDO = (EtherCAT.Slave.ETS_OHT.InPDO)Marshal.PtrToStructure(inPdoPtr, typeof(EtherCAT.Slave.ETS_OHT.InPDO));
                    break;
                case ServoType.CMC:
                    inPDO = (EtherCAT.Slave.CMC.InPDO)Marshal.PtrToStructure(inPdoPtr, typeof(EtherCAT.Slave.CMC.InPDO));
                    break;
                case ServoType.EMS:
                    inPDO = (EtherCAT.Slave.EMS.InPDO)Marshal.PtrToStructure(inPdoPtr, typeof(EtherCAT.Slave.EMS.InPDO));
                    break;
            }
        }
        /// <summary>
        /// Reads the axis's speed settings into axisSpeedMode and axisSpeed, choosing library calls
        /// by deviceType. A device type with no case here, such as Soft_EtherCAT or any DAQ type,
        /// leaves both unchanged. Each library writes only some of the six slots, and the other
        /// slots keep their earlier values.
        /// </summary>
        public void GetSpeedPattern()
        {
            try
            {
                // retVal is overwritten by each call and logged alongside it. It never stops later
                // calls, so a failed first read still lets the following reads run.
                int retVal = 0;

                switch (deviceType)
                {
                    case DevType.PCI_Pulse:
                        // The CMM pulse library reads in three calls: init speed into slot 3, then
                        // the mode with work, accel and decel into slots 0-2, then the speed
                        // range.
                        retVal = ElvaVia.CMM.SafeNativeMethods.cmmSxOptGetIniSpeed(ID, ref axisSpeed[3]);
                        Log.Add(new LogInfo(axisName, "cmmSxOptGetIniSpeed", string.Format("initSpeed = {0}", axisSpeed[3]), retVal, LogLevel.ALL));

                        retVal = ElvaVia.CMM.SafeNativeMethods.cmmCfgGetSpeedPattern(ID, ref axisSpeedMode, ref axisSpeed[0], ref axisSpeed[1], ref axisSpeed[2]);
                        Log.Add(new LogInfo(axisName, "cmmCfgGetSpeedPattern",
                            string.Format("speedMode = {0}. workSpeed = {1}. accel = {2}. decel = {3}", axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2]), retVal, LogLevel.ALL));

                        // The range call takes the minimum first, so slot 5 (Min) is passed ahead
                        // of slot 4 (Max).
                        retVal = ElvaVia.CMM.SafeNativeMethods.cmmCfgGetSpeedRange(ID, ref axisSpeed[5], ref axisSpeed[4]);
                        Log.Add(new LogInfo(axisName, "cmmCfgGetSpeedRange", string.Format("minSpeed = {0}. maxSpeed = {1}", axisSpeed[5], axisSpeed[4]), retVal, LogLevel.ALL));
                        break;

                    case DevType.cEIP:
                        retVal = ElvaVia.cEIP.SafeNativeMethods.cemSxOptIniSpeed_Get(ID, ref axisSpeed[3]);
                        Log.Add(new LogInfo(axisName, "cemSxOptIniSpeed_Get", string.Format("initSpeed = {0}", axisSpeed[3]), retVal, LogLevel.ALL));

                        retVal = ElvaVia.cEIP.SafeNativeMethods.cemCfgSpeedPattern_Get(ID, ref axisSpeedMode, ref axisSpeed[0], ref axisSpeed[1], ref axisSpeed[2]);
                        Log.Add(new LogInfo(axisName, "cemCfgSpeedPattern_Get",
                            string.Format("speedMode = {0}. workSpeed = {1}. accel = {2}. decel = {3}", axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2]), retVal, LogLevel.ALL));

                        retVal = ElvaVia.cEIP.SafeNativeMethods.cemCfgSpeedRange_Get(ID, ref axisSpeed[5], ref axisSpeed[4]);
                        Log.Add(new LogInfo(axisName, "cemCfgSpeedRange_Get", string.Format("minSpeed = {0}. maxSpeed = {1}", axisSpeed[5], axisSpeed[4]), retVal, LogLevel.ALL));
                        break;

                    case DevType.RTEX:
                        // Each NEMO master library reads everything in one call, keyed by the
                        // device ID motInfo.ID and the axis ID. It fills slots 0-2, then the value
                        // logged as init into slot 3 and the value logged as end into slot 4. Slot
                        // 5 is not written.
                        retVal = ElvaVia.RTEX.SafeNativeMethods.CfgGetSpeedPattern(motInfo.ID, ID, ref axisSpeedMode,
                            ref axisSpeed[0], ref axisSpeed[1], ref axisSpeed[2], ref axisSpeed[3], ref axisSpeed[4]);
                        Log.Add(new LogInfo(axisName, "CfgGetSpeedPattern",
                            string.Format("deviceID = {0}. speedMode = {1}. workSpeed = {2}. accel = {3}. decel = {4}. init = {5}. end = {6}",
                                motInfo.ID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2], axisSpeed[3], axisSpeed[4]), retVal, LogLevel.ALL));
                        break;

                    case DevType.MLink3:
                        retVal = ElvaVia.MLink3.SafeNativeMethods.CfgGetSpeedPattern(motInfo.ID, ID, ref axisSpeedMode,
                            ref axisSpeed[0], ref axisSpeed[1], ref axisSpeed[2], ref axisSpeed[3], ref axisSpeed[4]);
                        Log.Add(new LogInfo(axisName, "CfgGetSpeedPattern",
                            string.Format("deviceID = {0}. speedMode = {1}. workSpeed = {2}. accel = {3}. decel = {4}. init = {5}. end = {6}",
                                motInfo.ID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2], axisSpeed[3], axisSpeed[4]), retVal, LogLevel.ALL));
                        break;

                    case DevType.SSCNET3:
                        retVal = ElvaVia.SSCNET3.SafeNativeMethods.CfgGetSpeedPattern(motInfo.ID, ID, ref axisSpeedMode,
                            ref axisSpeed[0], ref axisSpeed[1], ref axisSpeed[2], ref axisSpeed[3], ref axisSpeed[4]);
                        Log.Add(new LogInfo(axisName, "CfgGetSpeedPattern",
                            string.Format("deviceID = {0}. speedMode = {1}. workSpeed = {2}. accel = {3}. decel = {4}. init = {5}. end = {6}",
                                motInfo.ID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2], axisSpeed[3], axisSpeed[4]), retVal, LogLevel.ALL));
                        break;

                    case DevType.MLink2:
                        retVal = ElvaVia.MLink2.SafeNativeMethods.CfgGetSpeedPattern(motInfo.ID, ID, ref axisSpeedMode,
                            ref axisSpeed[0], ref axisSpeed[1], ref axisSpeed[2], ref axisSpeed[3], ref axisSpeed[4]);
                        Log.Add(new LogInfo(axisName, "CfgGetSpeedPattern",
                            string.Format("deviceID = {0}. speedMode = {1}. workSpeed = {2}. accel = {3}. decel = {4}. init = {5}. end = {6}",
                                motInfo.ID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2], axisSpeed[3], axisSpeed[4]), retVal, LogLevel.ALL));
                        break;

                    case DevType.EtherCAT:
                        /// 슬레이브 축이 아닌 경우에만 속도 정보를 읽는다.
                        if (!info.isSlave)
                        {
                            // Slave axes (info.isSlave) skip this block, so their axisSpeed stays
                            // as it was. The EtherCAT call takes init and end first (slots 3 and
                            // 4), then work, accel and decel (slots 0-2). It reports its status
                            // through ref retVal rather than a return value.
                            ElvaVia.EtherCAT.SafeNativeMethods.ecmSxCfg_GetSpeedPatt(motInfo.ID, ID, ref axisSpeedMode,
                                ref axisSpeed[3], ref axisSpeed[4], ref axisSpeed[0], ref axisSpeed[1], ref axisSpeed[2], ref retVal);
                            Log.Add(new LogInfo(axisName, "ecmSxCfg_GetSpeedPatt", string.Format("netID = {0}. speedMode = {1}. init = {2}. end = {3}. workSpeed = {4}. accel = {5}. decel = {6}",
                                motInfo.ID, axisSpeedMode, axisSpeed[3], axisSpeed[4], axisSpeed[0], axisSpeed[1], axisSpeed[2]), retVal, LogLevel.ALL));

                            // On EtherCAT axes slot 5 receives the jerk ratio returned by this
                            // call, so SetSpeed.Min reads that ratio for these axes.
                            axisSpeed[5] = ElvaVia.EtherCAT.SafeNativeMethods.ecmSxCfg_GetJerkRatio(motInfo.ID, ID, ref retVal);
                            Log.Add(new LogInfo(axisName, "ecmSxCfg_GetJerkRatio", string.Format("netID = {0}. jerkRatio = {1}", motInfo.ID, axisSpeed[5]), retVal, LogLevel.ALL));
                        }
                        break;

                    case DevType.ML2_Slave:
                        // Slave-node axes also pass info.nodeID. Their reads follow the pulse
                        // sequence: init speed, then pattern, then range.
                        retVal = ElvaVia.MLink2.SafeNativeMethods.PmSxGetOptIniSpeed(motInfo.ID, info.nodeID, ID, ref axisSpeed[3]);
                        Log.Add(new LogInfo(axisName, "PmSxGetOptIniSpeed", string.Format("deviceID = {0}. nodeID = {1}. initSpeed = {2}", motInfo.ID, info.nodeID, axisSpeed[3]), retVal, LogLevel.ALL));

                        retVal = ElvaVia.MLink2.SafeNativeMethods.PmCfgGetSpeedPattern(motInfo.ID, info.nodeID, ID, ref axisSpeedMode, ref axisSpeed[0], ref axisSpeed[1], ref axisSpeed[2]);
                        Log.Add(new LogInfo(axisName, "CfgGetSpeedPattern", string.Format("deviceID = {0}. nodeID = {1}. speedMode = {2}. workSpeed = {3}. accel = {4}. decel = {5}",
                            motInfo.ID, info.nodeID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2]), retVal, LogLevel.ALL));

                        // The range call fills a single int through tempInt, which is then copied
                        // into slot 4 and logged as maxPPS. Slot 5 is not written for slave nodes.
                        tempInt = 0;
                        retVal = ElvaVia.MLink2.SafeNativeMethods.PmCfgGetSpeedRange(motInfo.ID, info.nodeID, ID, ref tempInt);
                        axisSpeed[4] = tempInt;
                        Log.Add(new LogInfo(axisName, "PmCfgGetSpeedRange",
                            string.Format("deviceID = {0}. nodeID = {1}. maxPPS = {2}", motInfo.ID, info.nodeID, axisSpeed[4]), retVal, LogLevel.ALL));
                        break;

                    case DevType.ML3_Slave:
                        retVal = ElvaVia.MLink3.SafeNativeMethods.PmSxGetOptIniSpeed(motInfo.ID, info.nodeID, ID, ref axisSpeed[3]);
                        Log.Add(new LogInfo(axisName, "PmSxGetOptIniSpeed", string.Format("deviceID = {0}. nodeID = {1}. initSpeed = {2}", motInfo.ID, info.nodeID, axisSpeed[3]), retVal, LogLevel.ALL));

                        retVal = ElvaVia.MLink3.SafeNativeMethods.PmCfgGetSpeedPattern(motInfo.ID, info.nodeID, ID, ref axisSpeedMode, ref axisSpeed[0], ref axisSpeed[1], ref axisSpeed[2]);
                        Log.Add(new LogInfo(axisName, "CfgGetSpeedPattern", string.Format("deviceID = {0}. nodeID = {1}. speedMode = {2}. workSpeed = {3}. accel = {4}. decel = {5}",
                            motInfo.ID, info.nodeID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2]), retVal, LogLevel.ALL));

                        retVal = ElvaVia.MLink3.SafeNativeMethods.PmCfgGetSpeedRange(motInfo.ID, info.nodeID, ID, ref tempInt);
                        axisSpeed[4] = tempInt;
                        Log.Add(new LogInfo(axisName, "PmCfgGetSpeedRange",
                            string.Format("deviceID = {0}. nodeID = {1}. maxPPS = {2}", motInfo.ID, info.nodeID, axisSpeed[4]), retVal, LogLevel.ALL));
                        break;

                    case DevType.RT_Slave:
                        retVal = ElvaVia.RTEX.SafeNativeMethods.PmSxGetOptIniSpeed(motInfo.ID, info.nodeID, ID, ref axisSpeed[3]);
                        Log.Add(new LogInfo(axisName, "PmSxGetOptIniSpeed", string.Format("deviceID = {0}. nodeID = {1}. initSpeed = {2}", motInfo.ID, info.nodeID, axisSpeed[3]), retVal, LogLevel.ALL));

                        retVal = ElvaVia.RTEX.SafeNativeMethods.PmCfgGetSpeedPattern(motInfo.ID, info.nodeID, ID, ref axisSpeedMode, ref axisSpeed[0], ref axisSpeed[1], ref axisSpeed[2]);
                        Log.Add(new LogInfo(axisName, "CfgGetSpeedPattern", string.Format("deviceID = {0}. nodeID = {1}. speedMode = {2}. workSpeed = {3}. accel = {4}. decel = {5}",
                            motInfo.ID, info.nodeID, axisSpeedMode, axisSpeed[0], axisSpeed[1], axisSpeed[2]), retVal, LogLevel.ALL));

                        retVal = ElvaVia.RTEX.SafeNativeMethods.PmCfgGetSpeedRange(motInfo.ID, info.nodeID, ID, ref tempInt);
                        axisSpeed[4] = tempInt;
                        Log.Add(new LogInfo(axisName, "PmCfgGetSpeedRange",
                            string.Format("deviceID = {0}. nodeID = {1}. maxPPS = {2}", motInfo.ID, info.nodeID, axisSpeed[4]), retVal, LogLevel.ALL));
                        break;
                }
            }
            catch (Exception e)
            {
                // All device paths share this one handler. An exception in any call skips the
                // remaining reads and leaves the slots already filled.
                Log.Add(new LogInfo(axisName, "SpeedPattern_Get", e));
            }
        }
    }
}
