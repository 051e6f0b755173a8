/*
 * Reads and writes one axis's position and counter values on whichever motion controller it
 * belongs to, choosing the native library by deviceType. Each getter calls the device, logs the
 * native status and returns a backing field, so an unmatched device type or a caught exception
 * hands back the last cached value. Each setter sends the value and copies it into the backing
 * field only when the status is 0. Bus-based devices also pass motInfo.ID, and the slave types add
 * info.nodeID. The four EtherCAT-only getters share one native call and differ only in the source
 * number they pass.
 */
using System;
using System.Threading;
using ElvaVia.CMM;

namespace ElvaVia
{
    public partial class Info_Axis : IDisposable
    {
        /// <summary>
        /// Backed by feedbackPosition, which most native reads fill through a ref argument. Every
        /// device type passes source 1 here, in both the getter and the setter.
        /// </summary>
        public double FeedbackPosition
        {
            get
            {
                // Exceptions are logged under feedbackPosition_Get and swallowed, and the field is
                // still returned. A failed read therefore looks like an unchanged position to the
                // caller, and only the log shows the difference.
                try
                {
                    // The getter only logs the status. It never tests it, so a nonzero status
                    // still returns the field as it stands after the call.
                    int result = 0;
                    // A device type with no case here, such as Soft_EtherCAT, makes no call and
                    // returns the cached field unchanged.
                    switch (deviceType)
                    {
                        // PCI_Pulse and cEIP address the axis by ID alone. The network types below
                        // also pass motInfo.ID, which their logs label deviceID or netID.
                        case DevType.PCI_Pulse:
                            result = SafeNativeMethods.cmmStGetPosition(ID, 1, ref feedbackPosition);
                            // Reads log at LogLevel.ALL, while the setter below logs its writes at
                            // LogLevel.ERROR.
                            Log.Add(new LogInfo(axisName, "cmmStGetPosition", string.Format("source : 1. feedbackPosition = {0}", feedbackPosition), result, LogLevel.ALL));
                            break;
                        case DevType.cEIP:
                            result = cEIP.SafeNativeMethods.cemStPosition_Get(ID, 1, ref feedbackPosition);
                            Log.Add(new LogInfo(axisName, "cemStPosition_Get", string.Format("source : 1. feedbackPosition = {0}", feedbackPosition), result, LogLevel.ALL));
                            break;
                        case DevType.RTEX:
                            result = RTEX.SafeNativeMethods.StGetPosition(motInfo.ID, ID, 1, ref feedbackPosition);
                            Log.Add(new LogInfo(axisName, "StGetPosition", string.Format("deviceID = {0}. source : 1. feedbackPosition = {1}", motInfo.ID, feedbackPosition), result, LogLevel.ALL));
                            break;
                        case DevType.MLink3:
                            result = MLink3.SafeNativeMethods.StGetPosition(motInfo.ID, ID, 1, ref feedbackPosition);
                            Log.Add(new LogInfo(axisName, "StGetPosition", string.Format("deviceID = {0}. source : 1. feedbackPosition = {1}", motInfo.ID, feedbackPosition), result, LogLevel.ALL));
                            break;
                        case DevType.SSCNET3:
                            result = SSCNET3.SafeNativeMethods.StGetPosition(motInfo.ID, ID, 1, ref feedbackPosition);
                            Log.Add(new LogInfo(axisName, "StGetPosition", string.Format("deviceID = {0}. source : 1. feedbackPosition = {1}", motInfo.ID, feedbackPosition), result, LogLevel.ALL));
                            break;
                        case DevType.MLink2:
                            result = MLink2.SafeNativeMethods.StGetPosition(motInfo.ID, ID, 1, ref feedbackPosition);
                            Log.Add(new LogInfo(axisName, "StGetPosition", string.Format("deviceID = {0}. source : 1. feedbackPosition = {1}", motInfo.ID, feedbackPosition), result, LogLevel.ALL));
                            break;
                        // EtherCAT splits on info.isSlave. The master path returns the position
                        // from the call and reports status through ref result, which is the
                        // opposite of the other libraries.
                        case DevType.EtherCAT:
                            if (!(info.isSlave))
                            {
                                // The position comes back as the return value and is written
                                // straight into the cache. The status lands in result, which is
                                // logged only.
                                feedbackPosition = EtherCAT.SafeNativeMethods.ecmSxSt_GetPosition(motInfo.ID, ID, 1, ref result);
                                Log.Add(new LogInfo(axisName, "ecmSxSt_GetPosition", string.Format("netID = {0}. source : 1. feedbackPosition = {1}", motInfo.ID, feedbackPosition), result, LogLevel.ALL));
                            }
                            else
                            {
                                // With connectState at 0 the slave path reads nothing and breaks,
                                // so the previously cached position is returned.
                                if (connectState == 0)
                                {
                                    break;
                                }
                                // inPDO is bound dynamically, so Position_Actual_Value is looked
                                // up at run time. If the member is missing, a binder exception is
                                // caught below and the cache keeps its old value. The cast to
                                // double converts whatever numeric type the member holds.
                                dynamic inPDOs = inPDO;
                                feedbackPosition = (double)inPDOs.Position_Actual_Value;
                            }
                            break;
                        // The three slave types use the Pm* variants. These take info.nodeID
                        // between the device ID and the axis ID.
                        case DevType.ML2_Slave:
                            result = MLink2.SafeNativeMethods.PmStGetPosition(motInfo.ID, info.nodeID, ID, 1, ref feedbackPosition);
                            Log.Add(new LogInfo(axisName, "StGetPosition", string.Format("deviceID = {0}. nodeID = {1}. source : 1. feedbackPosition = {2}", motInfo.ID, info.nodeID, feedbackPosition), result, LogLevel.ALL));
                            break;
                        case DevType.ML3_Slave:
                            result = MLink3.SafeNativeMethods.PmStGetPosition(motInfo.ID, info.nodeID, ID, 1, ref feedbackPosition);
                            Log.Add(new LogInfo(axisName, "StGetPosition", string.Format("deviceID = {0}. nodeID = {1}. source : 1. feedbackPosition = {2}", motInfo.ID, info.nodeID, feedbackPosition), result, LogLevel.ALL));
                            break;
                        case DevType.RT_Slave:
                            result = RTEX.SafeNativeMethods.PmStGetPosition(motInfo.ID, info.nodeID, ID, 1, ref feedbackPosition);
                            Log.Add(new LogInfo(axisName, "StGetPosition", string.Format("deviceID = {0}. nodeID = {1}. source : 1. feedbackPosition = {2}", motInfo.ID, info.nodeID, feedbackPosition), result, LogLevel.ALL));
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "feedbackPosition_Get", ex));
                }
                // This is reached on every path, including the exception path, so the result is
                // either the fresh read or the previous value.
                return feedbackPosition;
            }
            // The setter writes the value to the device first and updates the cache only
            // afterwards.
            set
            {
                try
                {
                    // result starts at 0, so a branch that leaves it untouched counts as success
                    // in the test at the end.
                    int result = 0;
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            result = SafeNativeMethods.cmmStSetPosition(ID, 1, value);
                            Log.Add(new LogInfo(axisName, "cmmStSetPosition", string.Format("source : 1. feedbackPosition = {0}", value), result, LogLevel.ERROR));
                            break;
                        case DevType.cEIP:
                            result = cEIP.SafeNativeMethods.cemStPosition_Set(ID, 1, value);
                            Log.Add(new LogInfo(axisName, "cemStPosition_Set", string.Format("source : 1. feedbackPosition = {0}", value), result, LogLevel.ERROR));
                            break;
                        case DevType.RTEX:
                            result = RTEX.SafeNativeMethods.StSetPosition(motInfo.ID, ID, 1, value);
                            Log.Add(new LogInfo(axisName, "StGetPosition", string.Format("deviceID = {0}. source : 1. feedbackPosition = {1}", motInfo.ID, value), result, LogLevel.ERROR));
                            break;
                        case DevType.MLink3:
                            result = MLink3.SafeNativeMethods.StSetPosition(motInfo.ID, ID, 1, value);
                            Log.Add(new LogInfo(axisName, "StGetPosition", string.Format("deviceID = {0}. source : 1. feedbackPosition = {1}", motInfo.ID, value), result, LogLevel.ERROR));
                            break;
                        case DevType.SSCNET3:
                            result = SSCNET3.SafeNativeMethods.StSetPosition(motInfo.ID, ID, 1, value);
                            Log.Add(new LogInfo(axisName, "StGetPosition", string.Format("deviceID = {0}. source : 1. feedbackPosition = {1}", motInfo.ID, value), result, LogLevel.ERROR));
                            break;
                        case DevType.MLink2:
                            result = MLink2.SafeNativeMethods.StSetPosition(motInfo.ID, ID, 1, value);
                            Log.Add(new LogInfo(axisName, "StGetPosition", string.Format("deviceID = {0}. source : 1. feedbackPosition = {1}", motInfo.ID, value), result, LogLevel.ERROR));
                            break;
                        // The EtherCAT slave path does not send value to the drive. Instead it
                        // toggles bit 0x0800 of Control_Word low and then high, with a separate
                        // WriteOutPDO after each change. For example, 0x0F0F becomes 0x070F and is
                        // written, then after 3 ms it is 0x0F0F again and is written. Because the
                        // cleared state is written before the set state, the output carries a
                        // low-to-high change of that bit rather than only its final level.
                        case DevType.EtherCAT:
                            if (info.isSlave)
                            {
                                {
                                    dynamic outPDOs = outPDO;
                                    outPDOs.Control_Word &= ~(0x0800);
                                    WriteOutPDO();
                                    // The 3 ms sleep blocks the calling thread, so the cleared
                                    // state stays in the outputs for at least that long before the
                                    // bit is set again.
                                    Thread.Sleep(3);
                                    // outPDO is read again here, so the set operation applies to
                                    // the object outPDO refers to at this moment.
                                    outPDOs = outPDO;
                                    outPDOs.Control_Word |= 0x0800;
                                    WriteOutPDO();
                                }
                            }
                            else
                            {
                                // The master path passes no source number, unlike the other
                                // libraries, and reports status through ref result.
                                EtherCAT.SafeNativeMethods.ecmSxSt_SetPosition(motInfo.ID, ID, value, ref result);
                                Log.Add(new LogInfo(axisName, "ecmSxSt_SetPosition", string.Format("netID = {0}. feedbackPosition = {1}", motInfo.ID, value), result, LogLevel.ERROR));
                            }
                            break;
                        case DevType.ML2_Slave:
                            result = MLink2.SafeNativeMethods.PmStSetPosition(motInfo.ID, info.nodeID, ID, 1, value);
                            Log.Add(new LogInfo(axisName, "PmStSetPosition", string.Format("deviceID = {0}. nodeID = {1}. source : 1. feedbackPosition = {2}", motInfo.ID, info.nodeID, value), result, LogLevel.ERROR));
                            break;
                        case DevType.ML3_Slave:
                            result = MLink3.SafeNativeMethods.PmStSetPosition(motInfo.ID, info.nodeID, ID, 1, value);
                            Log.Add(new LogInfo(axisName, "PmStSetPosition", string.Format("deviceID = {0}. nodeID = {1}. source : 1. feedbackPosition = {2}", motInfo.ID, info.nodeID, value), result, LogLevel.ERROR));
                            break;
                        case DevType.RT_Slave:
                            result = RTEX.SafeNativeMethods.PmStSetPosition(motInfo.ID, info.nodeID, ID, 1, value);
                            Log.Add(new LogInfo(axisName, "PmStSetPosition", string.Format("deviceID = {0}. nodeID = {1}. source : 1. feedbackPosition = {2}", motInfo.ID, info.nodeID, value), result, LogLevel.ERROR));
                            break;
                    }
                    // The cache is updated only on status 0. On the EtherCAT slave path, and for
                    // device types with no case, result is still 0, so feedbackPosition takes
                    // value there as well.
                    if (result == 0)
                    {
                        feedbackPosition = value;
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are logged and swallowed, and the cache keeps its previous value
                    // because the assignment is skipped.
                    Log.Add(new LogInfo(axisName, "feedbackPosition_Set", ex));
                }
            }
        }

        /// <summary>
        /// EtherCAT only, reading source 4 into commandPosition_Motor. Any other device type makes
        /// no call and returns whatever the field already holds.
        /// </summary>
        public double CommandPosition_Motor
        {
            get
            {
                try
                {
                    int result = 0;
                    switch (deviceType)
                    {
                        case DevType.EtherCAT:
                            // The call returns the position and puts the status in result, which
                            // is only logged. A nonzero status still overwrites the cache with the
                            // returned value.
                            commandPosition_Motor = EtherCAT.SafeNativeMethods.ecmSxSt_GetPosition(motInfo.ID, ID, 4, ref result);
                            Log.Add(new LogInfo(axisName, "ecmSxSt_GetPosition", string.Format("netID = {0}. source : 4. commandPosition_Motor = {1}", motInfo.ID, commandPosition_Motor), result, LogLevel.ALL));
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // A failure leaves commandPosition_Motor as it was, and that stale value is
                    // returned below.
                    Log.Add(new LogInfo(axisName, "ecmSxSt_GetPosition", ex));
                }
                return commandPosition_Motor;
            }
        }

        /// <summary>
        /// This is the same pattern with source 5 and the feedbackPosition_Motor field. There is no
        /// setter, so the field changes only through this read.
        /// </summary>
        public double FeedbackPosition_Motor
        {
            get
            {
                try
                {
                    int result = 0;
                    switch (deviceType)
                    {
                        case DevType.EtherCAT:
                            feedbackPosition_Motor = EtherCAT.SafeNativeMethods.ecmSxSt_GetPosition(motInfo.ID, ID, 5, ref result);
                            Log.Add(new LogInfo(axisName, "ecmSxSt_GetPosition", string.Format("netID = {0}. source : 5. feedbackPosition_Motor = {1}", motInfo.ID, feedbackPosition_Motor), result, LogLevel.ALL));
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxSt_GetPosition", ex));
                }
                return feedbackPosition_Motor;
            }
        }

        /// <summary>
        /// This is the same pattern with source 2 and the commandPosition_preCorr field. It is
        /// EtherCAT only; other device types return the field untouched.
        /// </summary>
        public double CommandPosition_preCorr
        {
            get
            {
                try
                {
                    int result = 0;
                    switch (deviceType)
                    {
                        case DevType.EtherCAT:
                            commandPosition_preCorr = EtherCAT.SafeNativeMethods.ecmSxSt_GetPosition(motInfo.ID, ID, 2, ref result);
                            Log.Add(new LogInfo(axisName, "ecmSxSt_GetPosition", string.Format("netID = {0}. source : 2. commandPosition_preCorr = {1}", motInfo.ID, commandPosition_preCorr), result, LogLevel.ALL));
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxSt_GetPosition", ex));
                }
                return commandPosition_preCorr;
            }
        }

        /// <summary>
        /// This is the same pattern with source 3 and the feedbackPosition_preCorr field. It is
        /// EtherCAT only; other device types return the field untouched.
        /// </summary>
        public double FeedbackPosition_preCorr
        {
            get
            {
                try
                {
                    int result = 0;
                    switch (deviceType)
                    {
                        case DevType.EtherCAT:
                            feedbackPosition_preCorr = EtherCAT.SafeNativeMethods.ecmSxSt_GetPosition(motInfo.ID, ID, 3, ref result);
                            Log.Add(new LogInfo(axisName, "ecmSxSt_GetPosition", string.Format("netID = {0}. source : 3. feedbackPosition_preCorr = {1}", motInfo.ID, feedbackPosition_preCorr), result, LogLevel.ALL));
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "ecmSxSt_GetPosition", ex));
                }
                return feedbackPosition_preCorr;
            }
        }

        /// <summary>
        /// An integer counter backed by commandCount, using source 0 on every device. Like
        /// FeedbackPosition, the getter returns the cached field when a device type has no case or
        /// when an exception is caught.
        /// </summary>
        public int CommandCount
        {
            get
            {
                try
                {
                    // As in the other getters, result is only logged, never tested.
                    int result = 0;
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            result = SafeNativeMethods.cmmStGetCount(ID, 0, ref commandCount);
                            Log.Add(new LogInfo(axisName, "cmmStGetCount", string.Format("source : 0. commandCount = {0}", commandCount), result, LogLevel.ALL));
                            break;
                        case DevType.cEIP:
                            result = cEIP.SafeNativeMethods.cemStCount_Get(ID, 0, ref commandCount);
                            Log.Add(new LogInfo(axisName, "cemStCount_Get", string.Format("source : 0. commandCount = {0}", commandCount), result, LogLevel.ALL));
                            break;
                        case DevType.RTEX:
                            result = RTEX.SafeNativeMethods.StGetCount(motInfo.ID, ID, 0, ref commandCount);
                            Log.Add(new LogInfo(axisName, "StGetCount", string.Format("deviceID = {0}. source : 0. commandCount = {1}", motInfo.ID, commandCount), result, LogLevel.ALL));
                            break;
                        case DevType.MLink3:
                            result = MLink3.SafeNativeMethods.StGetCount(motInfo.ID, ID, 0, ref commandCount);
                            Log.Add(new LogInfo(axisName, "StGetCount", string.Format("deviceID = {0}. source : 0. commandCount = {1}", motInfo.ID, commandCount), result, LogLevel.ALL));
                            break;
                        case DevType.SSCNET3:
                            result = SSCNET3.SafeNativeMethods.StGetCount(motInfo.ID, ID, 0, ref commandCount);
                            Log.Add(new LogInfo(axisName, "StGetCount", string.Format("deviceID = {0}. source : 0. commandCount = {1}", motInfo.ID, commandCount), result, LogLevel.ALL));
                            break;
                        case DevType.MLink2:
                            result = MLink2.SafeNativeMethods.StGetCount(motInfo.ID, ID, 0, ref commandCount);
                            Log.Add(new LogInfo(axisName, "StGetCount", string.Format("deviceID = {0}. source : 0. commandCount = {1}", motInfo.ID, commandCount), result, LogLevel.ALL));
                            break;
                        case DevType.EtherCAT:
                            // The EtherCAT count is returned directly, with status through ref
                            // result. The other libraries instead fill commandCount through a ref
                            // argument.
                            commandCount = EtherCAT.SafeNativeMethods.ecmSxSt_GetCount(motInfo.ID, ID, 0, ref result);
                            Log.Add(new LogInfo(axisName, "ecmSxSt_GetCount", string.Format("netID = {0}. source : 0. commandCount = {1}", motInfo.ID, commandCount), result, LogLevel.ALL));
                            break;
                        case DevType.ML2_Slave:
                            result = MLink2.SafeNativeMethods.PmStGetCount(motInfo.ID, info.nodeID, ID, 0, ref commandCount);
                            Log.Add(new LogInfo(axisName, "PmStGetCount", string.Format("deviceID = {0}. nodeID = {1}. source : 0. commandCount = {2}", motInfo.ID, info.nodeID, commandCount), result, LogLevel.ALL));
                            break;
                        case DevType.ML3_Slave:
                            result = MLink3.SafeNativeMethods.PmStGetCount(motInfo.ID, info.nodeID, ID, 0, ref commandCount);
                            Log.Add(new LogInfo(axisName, "PmStGetCount", string.Format("deviceID = {0}. nodeID = {1}. source : 0. commandCount = {2}", motInfo.ID, info.nodeID, commandCount), result, LogLevel.ALL));
                            break;
                        case DevType.RT_Slave:
                            result = RTEX.SafeNativeMethods.PmStGetCount(motInfo.ID, info.nodeID, ID, 0, ref commandCount);
                            Log.Add(new LogInfo(axisName, "PmStGetCount", string.Format("deviceID = {0}. nodeID = {1}. source : 0. commandCount = {2}", motInfo.ID, info.nodeID, commandCount), result, LogLevel.ALL));
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "commandCount_Get", ex));
                }
                return commandCount;
            }

            // The setter follows the FeedbackPosition setter: send the value, then cache it only
            // if result is 0.
            set
            {
                try
                {
                    int result = 0;
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            result = SafeNativeMethods.cmmStSetCount(ID, 0, value);
                            Log.Add(new LogInfo(axisName, "cmmStSetCount", string.Format("source : 0. commandCount = {0}", value), result, LogLevel.ERROR));
                            break;
                        case DevType.cEIP:
                            result = cEIP.SafeNativeMethods.cemStCount_Set(ID, 0, value);
                            Log.Add(new LogInfo(axisName, "cemStCount_Set", string.Format("source : 0. commandCount = {0}", value), result, LogLevel.ERROR));
                            break;
                        case DevType.RTEX:
                            result = RTEX.SafeNativeMethods.StSetCount(motInfo.ID, ID, 0, value);
                            Log.Add(new LogInfo(axisName, "StSetCount", string.Format("deviceID = {0}. source : 0. commandCount = {1}", motInfo.ID, value), result, LogLevel.ERROR));
                            break;
                        case DevType.MLink3:
                            result = MLink3.SafeNativeMethods.StSetCount(motInfo.ID, ID, 0, value);
                            Log.Add(new LogInfo(axisName, "StSetCount", string.Format("deviceID = {0}. source : 0. commandCount = {1}", motInfo.ID, value), result, LogLevel.ERROR));
                            break;
                        case DevType.SSCNET3:
                            result = SSCNET3.SafeNativeMethods.StSetCount(motInfo.ID, ID, 0, value);
                            Log.Add(new LogInfo(axisName, "StSetCount", string.Format("deviceID = {0}. source : 0. commandCount = {1}", motInfo.ID, value), result, LogLevel.ERROR));
                            break;
                        case DevType.MLink2:
                            result = MLink2.SafeNativeMethods.StSetCount(motInfo.ID, ID, 0, value);
                            Log.Add(new LogInfo(axisName, "StSetCount", string.Format("deviceID = {0}. source : 0. commandCount = {1}", motInfo.ID, value), result, LogLevel.ERROR));
                            break;
                        case DevType.EtherCAT:
                            // The EtherCAT count setter takes no source number, while the other
                            // libraries pass source 0.
                            EtherCAT.SafeNativeMethods.ecmSxSt_SetCount(motInfo.ID, ID, value, ref result);
                            Log.Add(new LogInfo(axisName, "ecmSxSt_SetCount", string.Format("netID = {0}. count = {1}", motInfo.ID, value), result, LogLevel.ERROR));
                            break;
                        case DevType.ML2_Slave:
                            result = MLink2.SafeNativeMethods.PmStSetCount(motInfo.ID, info.nodeID, ID, 0, value);
                            Log.Add(new LogInfo(axisName, "PmStSetCount", string.Format("deviceID = {0}. nodeID = {1}. source : 0. commandCount = {2}", motInfo.ID, info.nodeID, value), result, LogLevel.ERROR));
                            break;
                        case DevType.ML3_Slave:
                            result = MLink3.SafeNativeMethods.PmStSetCount(motInfo.ID, info.nodeID, ID, 0, value);
                            Log.Add(new LogInfo(axisName, "PmStSetCount", string.Format("deviceID = {0}. nodeID = {1}. source : 0. commandCount = {2}", motInfo.ID, info.nodeID, value), result, LogLevel.ERROR));
                            break;
                        case DevType.RT_Slave:
                            result = RTEX.SafeNativeMethods.PmStSetCount(motInfo.ID, info.nodeID, ID, 0, value);
                            Log.Add(new LogInfo(axisName, "PmStSetCount", string.Format("deviceID = {0}. nodeID = {1}. source : 0. commandCount = {2}", motInfo.ID, info.nodeID, value), result, LogLevel.ERROR));
                            break;
                    }
                    // For device types with no case, result stays 0, so commandCount takes value
                    // even though nothing was sent.
                    if (result == 0)
                    {
                        commandCount = value;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "commandCount_Set", ex));
                }
            }
        }
    }
}
