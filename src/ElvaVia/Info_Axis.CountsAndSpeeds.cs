/*
 * Reads and writes per-axis counters, speeds and master in-position settings by switching on
 * deviceType to the matching vendor motion library. Each call passes the axis ID; network types
 * also pass motInfo.ID as the device or net handle, and slave types add info.nodeID as well. Every
 * accessor stores its result in a backing field of the partial class, logs the call with its error
 * code, and returns that field. So a call that throws, or a device type with no matching case,
 * yields the last cached value rather than an error. Setters update their field only when the
 * library reports error 0. The two master in-position properties share one EtherCAT call that
 * refreshes both fields together.
 */
using System;

namespace ElvaVia
{
    public partial class Info_Axis : IDisposable
    {
        /// <summary>
        /// 보드에 저장중인 feedbackCount 값을 갱신, FW 레지스터 만으로 얻어오는 값이라 보다 정확한 값을 얻으려면 명령 정지 후 확인해야 합니다.
        /// FW가 누적 입력방식일 경우 FW카운트는 위치가 0으로 보정되기 전까지는 계속 누적되며, 빈번한 읽어오기/리셋 과정에서 오히려 오차가 발생할 수 있으므로 FW카운트를 이용하여 누적 입력하는 방법은 비권장 방식   
        /// </summary>
        public int FeedbackCount
        {
            // Passes the backing field by ref so the library writes the count straight into the
            // cache, and the getter then returns that field. Every branch passes source 1, the
            // same selector FeedbackSpeed passes to the speed calls. Reads are logged at
            // LogLevel.ALL with the returned code, and a non-zero code does not stop the field
            // from being returned.
            get
            {
                try
                {

                    int error = 0;
                    // A device type not listed here matches no case and makes no call, so the
                    // getter returns whatever feedbackCount already held.
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            // PCI_Pulse and cEIP address the axis by ID alone, while the network
                            // branches below first pass motInfo.ID as the device handle.
                            error = CMM.SafeNativeMethods.cmmStGetCount(ID, 1, ref feedbackCount);
                            Log.Add(new LogInfo(axisName, "cmmStGetCount", string.Format("source : 1. feedbackCount = {0}", feedbackCount), error, LogLevel.ALL));
                            break;
                        case DevType.cEIP:
                            error = cEIP.SafeNativeMethods.cemStCount_Get(ID, 1, ref feedbackCount);
                            Log.Add(new LogInfo(axisName, "cemStCount_Get", string.Format("source : 1. feedbackCount = {0}", feedbackCount), error, LogLevel.ALL));
                            break;
                        case DevType.RTEX:
                            error = RTEX.SafeNativeMethods.StGetCount(motInfo.ID, ID, 1, ref feedbackCount);
                            Log.Add(new LogInfo(axisName, "cemStCount_Get", string.Format("deviceID = {0}. source : 1. feedbackCount = {1}", motInfo.ID, feedbackCount), error, LogLevel.ALL));
                            break;
                        case DevType.MLink3:
                            error = MLink3.SafeNativeMethods.StGetCount(motInfo.ID, ID, 1, ref feedbackCount);
                            Log.Add(new LogInfo(axisName, "cemStCount_Get", string.Format("deviceID = {0}. source : 1. feedbackCount = {1}", motInfo.ID, feedbackCount), error, LogLevel.ALL));
                            break;
                        case DevType.SSCNET3:
                            error = SSCNET3.SafeNativeMethods.StGetCount(motInfo.ID, ID, 1, ref feedbackCount);
                            Log.Add(new LogInfo(axisName, "cemStCount_Get", string.Format("deviceID = {0}. source : 1. feedbackCount = {1}", motInfo.ID, feedbackCount), error, LogLevel.ALL));
                            break;
                        case DevType.MLink2:
                            error = MLink2.SafeNativeMethods.StGetCount(motInfo.ID, ID, 1, ref feedbackCount);
                            Log.Add(new LogInfo(axisName, "cemStCount_Get", string.Format("deviceID = {0}. source : 1. feedbackCount = {1}", motInfo.ID, feedbackCount), error, LogLevel.ALL));
                            break;
                        case DevType.EtherCAT:
                            // The EtherCAT call returns the count as its value and reports the
                            // error code through its ref parameter, the reverse of the other
                            // libraries.
                            feedbackCount = EtherCAT.SafeNativeMethods.ecmSxSt_GetCount(motInfo.ID, ID, 1, ref error);
                            Log.Add(new LogInfo(axisName, "ecmSxSt_GetCount", string.Format("netID = {0}. source : 1. feedbackCount = {1}", 
                                                                                            motInfo.ID, feedbackCount), error, LogLevel.ALL));
                            break;

                        case DevType.ML2_Slave:
                            // Slave branches put info.nodeID between the device handle and the
                            // axis ID, so these reads depend on nodeID matching the slave station.
                            error = MLink2.SafeNativeMethods.PmStGetCount(motInfo.ID, info.nodeID, ID, 1, ref feedbackCount);
                            Log.Add(new LogInfo(axisName, "PmStGetCount", string.Format("deviceID = {0}. nodeID = {1}. source : 1. feedbackCount = {2}", motInfo.ID, info.nodeID, feedbackCount), error, LogLevel.ALL));
                            break;
                        case DevType.ML3_Slave:
                            error = MLink3.SafeNativeMethods.PmStGetCount(motInfo.ID, info.nodeID, ID, 1, ref feedbackCount);
                            Log.Add(new LogInfo(axisName, "PmStGetCount", string.Format("deviceID = {0}. nodeID = {1}. source : 1. feedbackCount = {2}", motInfo.ID, info.nodeID, feedbackCount), error, LogLevel.ALL));
                            break;
                        case DevType.RT_Slave:
                            error = RTEX.SafeNativeMethods.PmStGetCount(motInfo.ID, info.nodeID, ID, 1, ref feedbackCount);
                            Log.Add(new LogInfo(axisName, "PmStGetCount", string.Format("deviceID = {0}. nodeID = {1}. source : 1. feedbackCount = {2}", motInfo.ID, info.nodeID, feedbackCount), error, LogLevel.ALL));
                            break;
                    }
                }
                catch (Exception exc)
                {
                    // An exception from any native call is logged under the property name and
                    // swallowed, and the getter still returns the cached count.
                    Log.Add(new LogInfo(axisName, "feedbackCount_Get", exc));
                }

                return feedbackCount;
            }
            // Writes value to the source 1 counter and logs at LogLevel.ERROR. For example,
            // setting 0 sends 0, and feedbackCount becomes 0 only if the call returns 0. On a
            // non-zero code the cache keeps its old count, and the next get rereads the board for
            // listed device types.
            set
            {
                try
                {
                    int error = 0;
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            error = CMM.SafeNativeMethods.cmmStSetCount(ID, 1, value);
                            Log.Add(new LogInfo(axisName, "cmmStSetCount", string.Format("source : 1. feedbackCount = {0}", value), error, LogLevel.ERROR));
                            break;
                        case DevType.cEIP:
                            error = cEIP.SafeNativeMethods.cemStCount_Set(ID, 1, value);
                            Log.Add(new LogInfo(axisName, "cemStCount_Set", string.Format("source : 1. feedbackCount = {0}", value), error, LogLevel.ERROR));
                            break;
                        case DevType.RTEX:
                            error = RTEX.SafeNativeMethods.StSetCount(motInfo.ID, ID, 1, value);
                            Log.Add(new LogInfo(axisName, "cemStCount_Set", string.Format("deviceID = {0}. source : 1. feedbackCount = {1}", motInfo.ID, value), error, LogLevel.ERROR));
                            break;
                        case DevType.MLink3:
                            error = MLink3.SafeNativeMethods.StSetCount(motInfo.ID, ID, 1, value);
                            Log.Add(new LogInfo(axisName, "cemStCount_Set", string.Format("deviceID = {0}. source : 1. feedbackCount = {1}", motInfo.ID, value), error, LogLevel.ERROR));
                            break;
                        case DevType.SSCNET3:
                            error = SSCNET3.SafeNativeMethods.StSetCount(motInfo.ID, ID, 1, value);
                            Log.Add(new LogInfo(axisName, "cemStCount_Set", string.Format("deviceID = {0}. source : 1. feedbackCount = {1}", motInfo.ID, value), error, LogLevel.ERROR));
                            break;
                        case DevType.MLink2:
                            error = MLink2.SafeNativeMethods.StSetCount(motInfo.ID, ID, 1, value);
                            Log.Add(new LogInfo(axisName, "cemStCount_Set", string.Format("deviceID = {0}. source : 1. feedbackCount = {1}", motInfo.ID, value), error, LogLevel.ERROR));
                            break;
                        case DevType.EtherCAT:
                            // Both the return value and the ref parameter target error, so once
                            // the call returns, error holds its return value.
                            error = EtherCAT.SafeNativeMethods.ecmSxSt_SetCount(motInfo.ID, ID, value, ref error);
                            Log.Add(new LogInfo(axisName, "ecmSxSt_SetCount", string.Format("netID = {0}. count = {1}",motInfo.ID, value), error, LogLevel.ERROR));
                            break;
                            
                        case DevType.ML2_Slave:
                            error = MLink2.SafeNativeMethods.PmStSetCount(motInfo.ID, info.nodeID, ID, 1, value);
                            Log.Add(new LogInfo(axisName, "PmStSetCount", string.Format("deviceID = {0}. nodeID = {1}. source : 1. feedbackCount = {2}", motInfo.ID, info.nodeID, value), error, LogLevel.ERROR));
                            break;
                        case DevType.ML3_Slave:
                            error = MLink3.SafeNativeMethods.PmStSetCount(motInfo.ID, info.nodeID, ID, 1, value);
                            Log.Add(new LogInfo(axisName, "PmStSetCount", string.Format("deviceID = {0}. nodeID = {1}. source : 1. feedbackCount = {2}", motInfo.ID, info.nodeID, value), error, LogLevel.ERROR));
                            break;
                        case DevType.RT_Slave:
                            error = RTEX.SafeNativeMethods.PmStSetCount(motInfo.ID, info.nodeID, ID, 1, value);
                            Log.Add(new LogInfo(axisName, "PmStSetCount", string.Format("deviceID = {0}. nodeID = {1}. source : 1. feedbackCount = {2}", motInfo.ID, info.nodeID, value), error, LogLevel.ERROR));
                            break;
                    }

                    // error stays 0 when deviceType matches no case, so for such types the cache
                    // takes the new value without any hardware write.
                    if (error == 0)
                    {
                        feedbackCount = value;
                    }
                }
                catch (Exception exc)
                {
                    // If a native call throws, the assignment above is skipped and the cache keeps
                    // its previous count.
                    Log.Add(new LogInfo(axisName, "feedbackCount_Set", exc));
                }
            }

        }

        /// <summary>
        /// This read-only counter is served only on EtherCAT, through ecmSxSt_GetCount with source
        /// 4. The result is stored in commandCount_Motor and returned. For any other device type no
        /// call is made and the last stored value comes back.
        /// </summary>
        public double CommandCount_Motor
        {
            get
            {
                try
                {
                    int error = 0;

                    switch (deviceType)
                    {
                        case DevType.EtherCAT:
                            commandCount_Motor = EtherCAT.SafeNativeMethods.ecmSxSt_GetCount(motInfo.ID, ID, 4, ref error);
                            Log.Add(new LogInfo(axisName, "ecmSxSt_GetCount", string.Format("netID = {0}. source : 4. commandCount_Motor = {1}", motInfo.ID, commandCount_Motor), error, LogLevel.ALL));
                            break;
                    }
                }
                catch (Exception exc)
                {
            	    Log.Add(new LogInfo(axisName, "ecmSxSt_GetCount", exc));
                }

                return commandCount_Motor;
            }
        }

        /// <summary>
        /// Same pattern as CommandCount_Motor but with source 5, stored in feedbackCount_Motor.
        /// Non-EtherCAT axes get the field as it stands.
        /// </summary>
        public double FeedbackCount_Motor
        {
            get
            {
                try
                {
                    int error = 0;

                    switch (deviceType)
                    {
                        case DevType.EtherCAT:
                            feedbackCount_Motor = EtherCAT.SafeNativeMethods.ecmSxSt_GetCount(motInfo.ID, ID, 5, ref error);
                            Log.Add(new LogInfo(axisName, "ecmSxSt_GetCount", string.Format("netID = {0}. source : 5. feedbackCount_Motor = {1}", motInfo.ID, feedbackCount_Motor), error, LogLevel.ALL));
                            break;
                    }
                }
                catch (Exception exc)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxSt_GetCount", exc));
                }

                return feedbackCount_Motor;
            }
        }

        /// <summary>
        /// EtherCAT-only read with source 2 into commandCount_preCorr. Errors are logged but not
        /// acted on, so the returned value is whatever the call produced.
        /// </summary>
        public double CommandCount_preCorr
        {
            get
            {
                try
                {
                    int error = 0;

                    switch (deviceType)
                    {
                        case DevType.EtherCAT:
                            commandCount_preCorr = EtherCAT.SafeNativeMethods.ecmSxSt_GetCount(motInfo.ID, ID, 2, ref error);
                            Log.Add(new LogInfo(axisName, "ecmSxSt_GetCount", string.Format("netID = {0}. source : 2. commandCount_preCorr = {1}", motInfo.ID, commandCount_preCorr), error, LogLevel.ALL));
                            break;
                    }
                }
                catch (Exception exc)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxSt_GetCount", exc));
                }

                return commandCount_preCorr;
            }
        }

        /// <summary>
        /// EtherCAT-only read with source 3 into feedbackCount_preCorr. As with the other
        /// source-selected counters, an exception leaves the previous value to be returned.
        /// </summary>
        public double FeedbackCount_preCorr
        {
            get
            {
                try
                {
                    int error = 0;

                    switch (deviceType)
                    {
                        case DevType.EtherCAT:
                            feedbackCount_preCorr = EtherCAT.SafeNativeMethods.ecmSxSt_GetCount(motInfo.ID, ID, 3, ref error);
                            Log.Add(new LogInfo(axisName, "ecmSxSt_GetCount", string.Format("netID = {0}. source : 3. feedbackCount_preCorr = {1}", motInfo.ID, feedbackCount_preCorr), error, LogLevel.ALL));
                            break;
                    }
                }
                catch (Exception exc)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxSt_GetCount", exc));
                }

                return feedbackCount_preCorr;
            }
        }

        /// <summary>
        /// Reads speed with source 0 from each library, mirroring FeedbackSpeed, which passes 1 to
        /// the same calls. The result goes into commandSpeed by ref, or by return value for
        /// EtherCAT, and that field is returned.
        /// </summary>
        public double CommandSpeed
        {
            get
            {
                try
                {
                    int error = 0;

                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            error = CMM.SafeNativeMethods.cmmStGetSpeed(ID, 0, ref commandSpeed);
                            Log.Add(new LogInfo(axisName, "cmmStGetSpeed", string.Format("source : 0. commandSpeed = {0}", commandSpeed), error, LogLevel.ALL));
                            break;
                        case DevType.cEIP:
                            error = cEIP.SafeNativeMethods.cemStSpeed_Get(ID, 0, ref commandSpeed);
                            Log.Add(new LogInfo(axisName, "cemStSpeed_Get", string.Format("source : 0. commandSpeed = {0}", commandSpeed), error, LogLevel.ALL));
                            break;
                        case DevType.RTEX:
                            error = RTEX.SafeNativeMethods.StGetSpeed(motInfo.ID, ID, 0, ref commandSpeed);
                            Log.Add(new LogInfo(axisName, "StGetSpeed", string.Format("deviceID = {0}. source : 0. commandSpeed = {1}", motInfo.ID, commandSpeed), error, LogLevel.ALL));
                            break;
                        case DevType.MLink3:
                            error = MLink3.SafeNativeMethods.StGetSpeed(motInfo.ID, ID, 0, ref commandSpeed);
                            Log.Add(new LogInfo(axisName, "StGetSpeed", string.Format("deviceID = {0}. source : 0. commandSpeed = {1}", motInfo.ID, commandSpeed), error, LogLevel.ALL));
                            break;
                        case DevType.SSCNET3:
                            error = SSCNET3.SafeNativeMethods.StGetSpeed(motInfo.ID, ID, 0, ref commandSpeed);
                            Log.Add(new LogInfo(axisName, "StGetSpeed", string.Format("deviceID = {0}. source : 0. commandSpeed = {1}", motInfo.ID, commandSpeed), error, LogLevel.ALL));
                            break;
                        case DevType.MLink2:
                            error = MLink2.SafeNativeMethods.StGetSpeed(motInfo.ID, ID, 0, ref commandSpeed);
                            Log.Add(new LogInfo(axisName, "StGetSpeed", string.Format("deviceID = {0}. source : 0. commandSpeed = {1}", motInfo.ID, commandSpeed), error, LogLevel.ALL));
                            break;
                        case DevType.EtherCAT:
                            // A non-slave EtherCAT axis asks the library. A slave axis instead
                            // takes its value from process data already held in inPDO or outPDO,
                            // chosen by Mode_Control, with no library call and no log entry.
                            if (!info.isSlave)
                            {
                                commandSpeed = EtherCAT.SafeNativeMethods.ecmSxSt_GetCurSpeed(motInfo.ID, ID, 0, ref error);
                                Log.Add(new LogInfo(axisName, "ecmSxSt_GetCurSpeed", string.Format("netID = {0}. source : 0. commandSpeed = {1}", motInfo.ID, commandSpeed), error, LogLevel.ALL));
                            }
                            else if (Mode_Control == (int)Item.ServoControl.ControlMode.Position)
                            {
                                // In position mode the actual velocity from the input PDO is
                                // returned, which is the same source FeedbackSpeed reads for a
                                // slave. The two properties can therefore report the same number.
                                commandSpeed = Convert.ToDouble(inPDO.Velocity_Actual_Value);
                            }
                            else if (Mode_Control == (int)Item.ServoControl.ControlMode.Speed)
                            {
                                // In speed mode the target velocity held in the output PDO is
                                // returned instead of a measured one.
                                commandSpeed = Convert.ToDouble(outPDO.Target_Velocity);
                            }
                            // Any other Mode_Control value on a slave leaves commandSpeed at its
                            // previous value.
                            break;

                        case DevType.ML2_Slave:
                            error = MLink2.SafeNativeMethods.PmStGetSpeed(motInfo.ID, info.nodeID, ID, 0, ref commandSpeed);
                            Log.Add(new LogInfo(axisName, "PmStGetSpeed", string.Format("deviceID = {0}. nodeID = {1}. source : 0. commandSpeed = {2}", motInfo.ID, info.nodeID, commandSpeed), error, LogLevel.ALL));
                            break;
                        case DevType.ML3_Slave:
                            error = MLink3.SafeNativeMethods.PmStGetSpeed(motInfo.ID, info.nodeID, ID, 0, ref commandSpeed);
                            Log.Add(new LogInfo(axisName, "PmStGetSpeed", string.Format("deviceID = {0}. nodeID = {1}. source : 0. commandSpeed = {2}", motInfo.ID, info.nodeID, commandSpeed), error, LogLevel.ALL));
                            break;
                        case DevType.RT_Slave:
                            error = RTEX.SafeNativeMethods.PmStGetSpeed(motInfo.ID, info.nodeID, ID, 0, ref commandSpeed);
                            Log.Add(new LogInfo(axisName, "PmStGetSpeed", string.Format("deviceID = {0}. nodeID = {1}. source : 0. commandSpeed = {2}", motInfo.ID, info.nodeID, commandSpeed), error, LogLevel.ALL));
                            break;
                    }
                }
                catch (Exception exc)
                {
                    Log.Add(new LogInfo(axisName, "commandSpeed_Get", exc));
                }

                // Returns the cached commandSpeed whether or not the read above succeeded or ran
                // at all.
                return commandSpeed;
            }
        }

        /// <summary>
        /// Feedback counterpart of CommandSpeed: each library is called with source 1 and the
        /// result lands in feedbackSpeed.
        /// </summary>
        public double FeedbackSpeed
        {
            get
            {
                try
                {
                    int error = 0;
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            error = CMM.SafeNativeMethods.cmmStGetSpeed(ID, 1, ref feedbackSpeed);
                            Log.Add(new LogInfo(axisName, "cmmStGetSpeed", string.Format("source : 1. feedbackSpeed = {0}", feedbackSpeed), error, LogLevel.ALL));
                            break;
                        case DevType.cEIP:
                            error = cEIP.SafeNativeMethods.cemStSpeed_Get(ID, 1, ref feedbackSpeed);
                            Log.Add(new LogInfo(axisName, "cemStSpeed_Get", string.Format("source : 1. feedbackSpeed = {0}", feedbackSpeed), error, LogLevel.ALL));
                            break;
                        case DevType.RTEX:
                            error = RTEX.SafeNativeMethods.StGetSpeed(motInfo.ID, ID, 1, ref feedbackSpeed);
                            Log.Add(new LogInfo(axisName, "StGetSpeed", string.Format("deviceID = {0}. source : 1. feedbackSpeed = {1}", motInfo.ID, feedbackSpeed), error, LogLevel.ALL));
                            break;
                        case DevType.MLink3:
                            error = MLink3.SafeNativeMethods.StGetSpeed(motInfo.ID, ID, 1, ref feedbackSpeed);
                            Log.Add(new LogInfo(axisName, "StGetSpeed", string.Format("deviceID = {0}. source : 1. feedbackSpeed = {1}", motInfo.ID, feedbackSpeed), error, LogLevel.ALL));
                            break;
                        case DevType.SSCNET3:
                            error = SSCNET3.SafeNativeMethods.StGetSpeed(motInfo.ID, ID, 1, ref feedbackSpeed);
                            Log.Add(new LogInfo(axisName, "StGetSpeed", string.Format("deviceID = {0}. source : 1. feedbackSpeed = {1}", motInfo.ID, feedbackSpeed), error, LogLevel.ALL));
                            break;
                        case DevType.MLink2:
                            error = MLink2.SafeNativeMethods.StGetSpeed(motInfo.ID, ID, 1, ref feedbackSpeed);
                            Log.Add(new LogInfo(axisName, "StGetSpeed", string.Format("deviceID = {0}. source : 1. feedbackSpeed = {1}", motInfo.ID, feedbackSpeed), error, LogLevel.ALL));
                            break;
                        case DevType.EtherCAT:
                            // Unlike CommandSpeed, a slave axis reads inPDO velocity here
                            // regardless of Mode_Control.
                            if (!info.isSlave)
                            {
                                feedbackSpeed = EtherCAT.SafeNativeMethods.ecmSxSt_GetCurSpeed(motInfo.ID, ID, 1, ref error);
                                Log.Add(new LogInfo(axisName, "ecmSxSt_GetCurSpeed", string.Format("netID = {0}. source : 1. feedbackSpeed = {1}", motInfo.ID, feedbackSpeed), error, LogLevel.ALL));
                            }
                            else 
                            {
                                // A slave whose servoType is ETS_OHT is skipped, so for it this
                                // getter returns whatever feedbackSpeed last held.
                                if (info.servoType != Item.ServoType.ETS_OHT)
                                {
                                    feedbackSpeed = Convert.ToDouble(inPDO.Velocity_Actual_Value);
                                }
                            
                            }break;

                        case DevType.ML2_Slave:
                            error = MLink2.SafeNativeMethods.PmStGetSpeed(motInfo.ID, info.nodeID, ID, 1, ref feedbackSpeed);
                            Log.Add(new LogInfo(axisName, "PmStGetSpeed", string.Format("deviceID = {0}. nodeID = {1}. source : 1. feedbackSpeed = {2}", motInfo.ID, info.nodeID, feedbackSpeed), error, LogLevel.ALL));
                            break;
                        case DevType.ML3_Slave:
                            error = MLink3.SafeNativeMethods.PmStGetSpeed(motInfo.ID, info.nodeID, ID, 1, ref feedbackSpeed);
                            Log.Add(new LogInfo(axisName, "PmStGetSpeed", string.Format("deviceID = {0}. nodeID = {1}. source : 1. feedbackSpeed = {2}", motInfo.ID, info.nodeID, feedbackSpeed), error, LogLevel.ALL));
                            break;
                        case DevType.RT_Slave:
                            error = RTEX.SafeNativeMethods.PmStGetSpeed(motInfo.ID, info.nodeID, ID, 1, ref feedbackSpeed);
                            Log.Add(new LogInfo(axisName, "PmStGetSpeed", string.Format("deviceID = {0}. nodeID = {1}. source : 1. feedbackSpeed = {2}", motInfo.ID, info.nodeID, feedbackSpeed), error, LogLevel.ALL));
                            break;
                    }
                }
                catch (Exception exc)
                {
                    Log.Add(new LogInfo(axisName, "feedbackSpeed_Get", exc));
                }

                return feedbackSpeed;
            }

        }

        /// <summary>
        /// Exposes the master in-position flag as an int, 1 for enabled and 0 for disabled, backed
        /// by the bool masterInposition_Enable. Only EtherCAT reaches the hardware.
        /// </summary>
        public int MasterInposition_Enable
        {
            get
            {
                try
                {
                    int error = 0;

                    // The old flag is kept so that a change read from the board can be logged as
                    // old → new.
                    masterInposition_Enable_prv = masterInposition_Enable;

                    switch (deviceType)
                    {
                        case DevType.EtherCAT:
                            // One call refreshes both masterInposition_Enable and
                            // masterInposition_Range by ref. Its return value is not used, and the
                            // error arrives through the last ref parameter.
                            EtherCAT.SafeNativeMethods.ecmSxCfg_GetMastInp(motInfo.ID, ID, ref masterInposition_Enable, ref masterInposition_Range, ref error);
                            // Only a change of the enable flag is logged, at LogLevel.SETUPCHANGE,
                            // so repeated polling of an unchanged setting adds no log lines.
                            if (masterInposition_Enable_prv != masterInposition_Enable)
                                Log.Add(new LogInfo(axisName, "ecmSxCfg_GetMastInp", string.Format(
                                        "netID = {0}. axisID = {1}. masterInpositionEnable = {2} → {3}. masterInpositionRange = {4}",
                                        motInfo.ID, ID, masterInposition_Enable_prv, masterInposition_Enable, masterInposition_Range), error, LogLevel.SETUPCHANGE));
                            break;
                    }

                }
                catch (Exception exc)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_GetMastInp", exc));
                }

                // true maps to 1 and false to 0.
                return masterInposition_Enable ? 1 : 0;
            }
            // Any value other than 1 is sent as disabled, so writing 2 or -1 behaves like writing
            // 0. The range sent with it is the cached masterInposition_Range, so whatever this
            // object last read or set is written back to the board along with the new flag.
            set
            {
                try
                {
                    int error = 0;

                    switch (deviceType)
                    {
                        case DevType.EtherCAT:
                            EtherCAT.SafeNativeMethods.ecmSxCfg_SetMastInp(motInfo.ID, ID, value == 1, masterInposition_Range, ref error);
                            Log.Add(new LogInfo(axisName, "ecmSxCfg_SetMastInp", string.Format(
                                    "netID = {0}. axisID = {1}. masterInpositionEnable = {2} masterInpositionRange = {3}",
                                    motInfo.ID, ID, value, masterInposition_Range), error, LogLevel.ERROR));
                            break;
                    }

                    // The cache follows the write only on error 0, so after a failed write the
                    // next get still compares the board against the old flag.
                    if (error == 0)
                    {
                        masterInposition_Enable = value == 1;
                    }
                }
                catch (Exception exc)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_SetMastInp", exc));
                }

            }

        }

        /// <summary>
        /// Range half of the master in-position pair. It uses the same EtherCAT get and set calls
        /// as MasterInposition_Enable and keeps the value in masterInposition_Range.
        /// </summary>
        public double MasterInposition_Range
        {
            get
            {
                try
                {
                    int error = 0;

                    // Kept so that a range change can be logged as old → new. For example, a
                    // cached 0.5 and a board value of 1.0 log "0.5 → 1.0".
                    masterInposition_Range_prv = masterInposition_Range;

                    switch (deviceType)
                    {
                        case DevType.EtherCAT:
                            // This read also overwrites masterInposition_Enable. An enable change
                            // picked up here updates that cache without a log line, so a later
                            // MasterInposition_Enable get sees no difference to report.
                            EtherCAT.SafeNativeMethods.ecmSxCfg_GetMastInp(motInfo.ID, ID, ref masterInposition_Enable, ref masterInposition_Range, ref error);
                            // The doubles are compared exactly, so any difference, however small,
                            // triggers the SETUPCHANGE log.
                            if (masterInposition_Range_prv != masterInposition_Range)
                                Log.Add(new LogInfo(axisName, "ecmSxCfg_GetMastInp", string.Format(
                                        "netID = {0}. axisID = {1}. masterInpositionEnable = {2}. masterInpositionRange = {3} → {4}",
                                        motInfo.ID, ID, masterInposition_Enable, masterInposition_Range_prv, masterInposition_Range), error, LogLevel.SETUPCHANGE));
                            break;
                    }

                }
                catch (Exception exc)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_GetMastInp", exc));
                }

                return masterInposition_Range;
            }
            // Sends the new range together with the cached enable flag, so the board's flag is set
            // to whatever this object last held.
            set
            {
                try
                {
                    int error = 0;

                    switch (deviceType)
                    {
                        case DevType.EtherCAT:
                            EtherCAT.SafeNativeMethods.ecmSxCfg_SetMastInp(motInfo.ID, ID, masterInposition_Enable, value, ref error);
                            Log.Add(new LogInfo(axisName, "ecmSxCfg_SetMastInp", string.Format(
                                    "netID = {0}. axisID = {1}. masterInpositionEable = {2} masterInpositionRange = {3}",
                                    motInfo.ID, ID, masterInposition_Enable, value), error, LogLevel.ERROR));
                            break;
                    }

                    // As with the enable setter, the cached range changes only after the library
                    // reports error 0. For other device types error stays 0, so only the cache is
                    // updated.
                    if (error == 0)
                    {
                        masterInposition_Range = value;
                    }
                }
                catch (Exception exc)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxCfg_SetMastInp", exc));
                }
            }
        }
    }
}
