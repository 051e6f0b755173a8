/*
 * Five integer motion I/O settings of one axis are read and written through whichever native
 * motion library matches deviceType. Each getter copies its cached field into a _prv twin, lets
 * the native get call write into the cached field by ref, logs a SETUPCHANGE entry when the two
 * differ, and returns the cached field. Each setter calls the matching native set, logs the call
 * with its result code, and copies the value into the cache only when the result equals
 * ER_NoError. PCI_Pulse and cEIP address the axis by ID alone, while the ML2, ML3 and RT slave
 * types also pass motInfo.ID and info.nodeID. Exceptions from these calls are caught and logged
 * rather than passed to the caller.
 */
using System;


using ElvaVia.CMM;

namespace ElvaVia
{
    public partial class Info_Axis : IDisposable
    {
        #region Properties

        #region PM_STP_MODE Mio

        /// <summary>
        ///  PM_STP_MODE
        ///  #STP 출력 형식(0-Pos, 1-Neg, 2-CW/CCW)
        /// </summary>
        public int STP_Mode
        {
            // Queries the device on every access instead of serving the cache. res is used only in
            // the log entry and is never checked, so the field keeps whatever the native call
            // leaves in the ref argument, and that field is what gets returned.
            get
            {
                try
                {
                    int res = (int)CmmError.ER_NoError;
                    // The snapshot must be taken before the ref call overwrites mode_STP, or the
                    // change check below could never see a difference. Example: the cache holds 0
                    // and the device reports 2, so prv is 0, the field becomes 2 and "propVal = 0
                    // → 2" is logged; a second read that also returns 2 logs nothing.
                    mode_STP_prv = mode_STP;
                    // A deviceType outside the listed cases matches no branch, so no call is made
                    // and the cached value is returned unchanged without a log entry.
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            // The cmMIO member is cast to int and serves as the property ID; the
                            // PCI_Pulse library needs only the axis ID to locate the axis.
                            res = CMM.SafeNativeMethods.cmmCfgGetMioProperty(ID, (int)cmMIO.cmSTP_MODE, ref mode_STP);
                            // Logging only on a difference keeps repeated polling from filling the
                            // log. The first read after start-up logs whenever the device value
                            // differs from the field's initial value.
                            if (mode_STP_prv != mode_STP) Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = cmSTP_MODE. propVal = {0} → {1}", mode_STP_prv, mode_STP), res, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.cEIP:
                            // The cEIP library takes the same axis ID and property ID as the
                            // PCI_Pulse path but exposes a differently named get function.
                            res = cEIP.SafeNativeMethods.cemCfgMioProperty_Get(ID, (int)cmMIO.cmSTP_MODE, ref mode_STP);
                            if (mode_STP_prv != mode_STP) Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = STP_MODE. propVal = {0} → {1}", mode_STP_prv, mode_STP), res, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML2_Slave:
                            // Slave devices are addressed by three keys: motInfo.ID, info.nodeID
                            // and ID. The same triple is written into the log text so that a
                            // change can be traced to its node.
                            res = MLink2.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, (int)cmMIO.cmSTP_MODE, ref mode_STP);
                            if (mode_STP_prv != mode_STP) Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_STP_MODE. propVal = {2} → {3}", motInfo.ID, info.nodeID, mode_STP_prv, mode_STP), res, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML3_Slave:
                            res = MLink3.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, (int)cmMIO.cmSTP_MODE, ref mode_STP);
                            if (mode_STP_prv != mode_STP) Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_STP_MODE. propVal = {2} → {3}", motInfo.ID, info.nodeID, mode_STP_prv, mode_STP), res, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.RT_Slave:
                            res = RTEX.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, (int)cmMIO.cmSTP_MODE, ref mode_STP);
                            if (mode_STP_prv != mode_STP) Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_STP_MODE. propVal = {2} → {3}", motInfo.ID, info.nodeID, mode_STP_prv, mode_STP), res, LogLevel.SETUPCHANGE));
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // A throw is logged under the accessor's name and swallowed. The return below
                    // still runs and gives back whatever mode_STP holds at that point.
                    Log.Add(new LogInfo(axisName, "MioState_Get(PM_STP_MODE)", ex));
                }
                return mode_STP;
            }
            // Nothing here checks the range of value; it is passed as given to the native call,
            // and the device's result code alone decides whether the cache follows.
            set
            {
                try
                {
                    // res starts at ER_NoError. A deviceType outside the listed cases therefore
                    // skips every call and still passes the success check below, so the value is
                    // stored in the cache without reaching any device.
                    int res = (int)CmmError.ER_NoError;
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            res = CMM.SafeNativeMethods.cmmCfgSetMioProperty(ID, (int)cmMIO.cmSTP_MODE, value);
                            // This entry is written for every call, success or not, with res
                            // attached and LogLevel.ERROR. There is no change comparison as in the
                            // getter, so writing the same value twice produces two entries.
                            Log.Add(new LogInfo(axisName, "cmmCfgSetMioProperty", string.Format("propID = cmSTP_MODE. propVal = {0}", value), res, LogLevel.ERROR));
                            break;
                        case DevType.cEIP:
                            res = cEIP.SafeNativeMethods.cemCfgMioProperty_Set(ID, (int)cmMIO.cmSTP_MODE, value);
                            Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Set", string.Format("propID = STP_MODE. propVal = {0}", value), res, LogLevel.ERROR));
                            break;
                        case DevType.ML2_Slave:
                            // For the slave types the set call takes the same device, node and
                            // axis triple as the matching get call, followed by the property ID
                            // and the new value.
                            res = MLink2.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, (int)cmMIO.cmSTP_MODE, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_STP_MODE. propVal = {2}", motInfo.ID, info.nodeID, value), res, LogLevel.ERROR));
                            break;
                        case DevType.ML3_Slave:
                            res = MLink3.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, (int)cmMIO.cmSTP_MODE, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_STP_MODE. propVal = {2}", motInfo.ID, info.nodeID, value), res, LogLevel.ERROR));
                            break;
                        case DevType.RT_Slave:
                            res = RTEX.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, (int)cmMIO.cmSTP_MODE, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_STP_MODE. propVal = {2}", motInfo.ID, info.nodeID, value), res, LogLevel.ERROR));
                            break;
                    }
                    // Keeps the cache in line with the last write the device accepted. On any
                    // other code the old value stays until the next get reads the device again.
                    if (res == (int)CmmError.ER_NoError)
                    {
                        mode_STP = value;
                    }

                }
                catch (Exception ex)
                {
                    // If a native call throws, the cache assignment above is skipped and mode_STP
                    // keeps its previous value.
                    Log.Add(new LogInfo(axisName, "MioState_Set(PM_STP_MODE)", ex));
                }
            }
        }
        #endregion PM_STP_MODE Mio

        #region PM_CLR_COUNTER Mio

        /// <summary>
        ///  PM_CLR_CNTR
        ///  #Clear counter(지령치=내부좌표, 0번방향 엔코더펄스 기준) --> Cmd(driveInfo) : 내부좌표, Enc(encoderInfo) : 외부좌표(기계좌표, 실좌표)
        /// </summary>
        public int CLR_Counter
        {
            // Follows the same read, compare and log pattern as STP_Mode, using the counter_CLR
            // and counter_CLR_prv pair as its cache.
            get
            {
                try
                {
                    int res = (int)CmmError.ER_NoError;
                    // Taken before the ref call so that counter_CLR_prv holds the pre-read value.
                    // Example: a cached 1 and a device value of 1 give no entry; a device value of
                    // 3 logs "1 → 3".
                    counter_CLR_prv = counter_CLR;
                    // Unlisted device types fall through with no call and return the cached
                    // counter_CLR as it stands.
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            res = CMM.SafeNativeMethods.cmmCfgGetMioProperty(ID, (int)cmMIO.cmCLR_CNTR, ref counter_CLR);
                            if (counter_CLR_prv != counter_CLR) Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = cmCLR_CNTR. propVal = {0} → {1}", counter_CLR_prv, counter_CLR), res, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.cEIP:
                            res = cEIP.SafeNativeMethods.cemCfgMioProperty_Get(ID, (int)cmMIO.cmCLR_CNTR, ref counter_CLR);
                            if (counter_CLR_prv != counter_CLR) Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = CLR_CNTR. propVal = {0} → {1}", counter_CLR_prv, counter_CLR), res, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML2_Slave:
                            // ML2_Slave goes through the MLink2 library with motInfo.ID,
                            // info.nodeID and ID. ML3_Slave and RT_Slave below differ only in the
                            // library used.
                            res = MLink2.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, (int)cmMIO.cmCLR_CNTR, ref counter_CLR);
                            if (counter_CLR_prv != counter_CLR) Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_CLR_CNTR. propVal = {2} → {3}", motInfo.ID, info.nodeID, counter_CLR_prv, counter_CLR), res, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML3_Slave:
                            res = MLink3.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, (int)cmMIO.cmCLR_CNTR, ref counter_CLR);
                            if (counter_CLR_prv != counter_CLR) Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_CLR_CNTR. propVal = {2} → {3}", motInfo.ID, info.nodeID, counter_CLR_prv, counter_CLR), res, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.RT_Slave:
                            res = RTEX.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, (int)cmMIO.cmCLR_CNTR, ref counter_CLR);
                            if (counter_CLR_prv != counter_CLR) Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_CLR_CNTR. propVal = {2} → {3}", motInfo.ID, info.nodeID, counter_CLR_prv, counter_CLR), res, LogLevel.SETUPCHANGE));
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // The exception is logged and the getter goes on to return the cached field,
                    // so a caller cannot tell a failed read from an unchanged one.
                    Log.Add(new LogInfo(axisName, "MioState_Get(CLR_CNTR)", ex));
                }
                return counter_CLR;
            }
            // The write goes to the device first, and counter_CLR is updated only after the
            // library reports success.
            set
            {
                try
                {
                    // Stays at ER_NoError when no case matches, which lets the check further down
                    // accept the value with no device call.
                    int res = (int)CmmError.ER_NoError;
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            res = CMM.SafeNativeMethods.cmmCfgSetMioProperty(ID, (int)cmMIO.cmCLR_CNTR, value);
                            Log.Add(new LogInfo(axisName, "cmmCfgSetMioProperty", string.Format("propID = cmCLR_CNTR. propVal = {0}", value), res, LogLevel.ERROR));
                            break;
                        case DevType.cEIP:
                            res = cEIP.SafeNativeMethods.cemCfgMioProperty_Set(ID, (int)cmMIO.cmCLR_CNTR, value);
                            Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Set", string.Format("propID = CLR_CNTR. propVal = {0}", value), res, LogLevel.ERROR));
                            break;
                        case DevType.ML2_Slave:
                            res = MLink2.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, (int)cmMIO.cmCLR_CNTR, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_CLR_CNTR. propVal = {2}", motInfo.ID, info.nodeID, value), res, LogLevel.ERROR));
                            break;
                        case DevType.ML3_Slave:
                            res = MLink3.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, (int)cmMIO.cmCLR_CNTR, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_CLR_CNTR. propVal = {2}", motInfo.ID, info.nodeID, value), res, LogLevel.ERROR));
                            break;
                        case DevType.RT_Slave:
                            res = RTEX.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, (int)cmMIO.cmCLR_CNTR, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_CLR_CNTR. propVal = {2}", motInfo.ID, info.nodeID, value), res, LogLevel.ERROR));
                            break;
                    }

                    // A failed write leaves counter_CLR at its last accepted or last read value;
                    // the next get will overwrite it with what the device reports.
                    if (res == (int)CmmError.ER_NoError)
                    {
                        counter_CLR = value;
                    }
                }
                catch (Exception ex)
                {
                    // Reached only on an exception; the cache assignment above has been skipped,
                    // so counter_CLR is unchanged.
                    Log.Add(new LogInfo(axisName, "MioState_Set(CLR_CNTR)", ex));
                }
            }
        }
        #endregion PM_CLR_COUNTER Mio

        #region PM_CLR_SIGTYPE Mio

        /// <summary>
        ///  PM_CLR_SIGTYPE
        ///  #Encoder 입력 SIGTYPE
        ///  ※	PM_PLUSER_MODE	PM_CLR_SIGTYPE	          	Input term	Direction detection logic	Max input frequency*		
        ///	0x0	Pulse(2 입력)	엔코더 입력 A, B 상 CW : +(A 상이 B 상보다 빠른 상태) CCW : -(A 상이 B 상보다 늦은 상태)	PE, ME	3[Mpps]	
        ///	1	Pulse(2 입력)	UP : + DOWN : -	PE, ME	      3[Mpps]			
        ///	2	Data, Clock 입력	DATA, CLOCK(PAPD)(SSI)	   PE, ME		3[Mpps]			
        /// </summary>
        public int CLR_SigType
        {
            // Reads the signal-type setting from the device on each access; the sigType_CLR field
            // doubles as the ref target and as the return value.
            get
            {
                try
                {
                    int res = (int)CmmError.ER_NoError;
                    // Without this copy the comparison below would always compare the field with
                    // itself after the ref call and never log a change.
                    sigType_CLR_prv = sigType_CLR;
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            // The same cmMIO member, cast to int, is passed to every library, so
                            // the property ID does not vary by device type.
                            res = CMM.SafeNativeMethods.cmmCfgGetMioProperty(ID, (int)cmMIO.cmCLR_SIGTYPE, ref sigType_CLR);
                            if (sigType_CLR_prv != sigType_CLR) Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = cmCLR_SIGTYPE. propVal = {0} → {1}", sigType_CLR_prv, sigType_CLR), res, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.cEIP:
                            res = cEIP.SafeNativeMethods.cemCfgMioProperty_Get(ID, (int)cmMIO.cmCLR_SIGTYPE, ref sigType_CLR);
                            if (sigType_CLR_prv != sigType_CLR) Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = CLR_SIGTYPE. propVal = {0} → {1}", sigType_CLR_prv, sigType_CLR), res, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML2_Slave:
                            // The log string for the slave types includes deviceID and nodeID, so
                            // entries from several nodes on one device can be told apart.
                            res = MLink2.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, (int)cmMIO.cmCLR_SIGTYPE, ref sigType_CLR);
                            if (sigType_CLR_prv != sigType_CLR) Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_CLR_SIGTYPE. propVal = {2} → {3}", motInfo.ID, info.nodeID, sigType_CLR_prv, sigType_CLR), res, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML3_Slave:
                            res = MLink3.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, (int)cmMIO.cmCLR_SIGTYPE, ref sigType_CLR);
                            if (sigType_CLR_prv != sigType_CLR) Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_CLR_SIGTYPE. propVal = {2} → {3}", motInfo.ID, info.nodeID, sigType_CLR_prv, sigType_CLR), res, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.RT_Slave:
                            res = RTEX.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, (int)cmMIO.cmCLR_SIGTYPE, ref sigType_CLR);
                            if (sigType_CLR_prv != sigType_CLR) Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_CLR_SIGTYPE. propVal = {2} → {3}", motInfo.ID, info.nodeID, sigType_CLR_prv, sigType_CLR), res, LogLevel.SETUPCHANGE));
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // The exception is swallowed, and sigType_CLR keeps whatever value it held
                    // when the throw happened.
                    Log.Add(new LogInfo(axisName, "MioState_Get(CLR_SIGTYPE)", ex));
                }
                return sigType_CLR;
            }
            // Example: writing 2 on an RT_Slave that returns ER_NoError stores 2 in sigType_CLR;
            // if the call returns any other code, one log entry is still written and the field
            // keeps its old value.
            set
            {
                try
                {
                    // Unlisted device types leave res at ER_NoError, so the value is cached
                    // although no library call ran.
                    int res = (int)CmmError.ER_NoError;
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            res = CMM.SafeNativeMethods.cmmCfgSetMioProperty(ID, (int)cmMIO.cmCLR_SIGTYPE, value);
                            Log.Add(new LogInfo(axisName, "cmmCfgSetMioProperty", string.Format("propID = cmCLR_SIGTYPE. propVal = {0}", value), res, LogLevel.ERROR));
                            break;
                        case DevType.cEIP:
                            res = cEIP.SafeNativeMethods.cemCfgMioProperty_Set(ID, (int)cmMIO.cmCLR_SIGTYPE, value);
                            Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Set", string.Format("propID = CLR_SIGTYPE. propVal = {0}", value), res, LogLevel.ERROR));
                            break;
                        case DevType.ML2_Slave:
                            res = MLink2.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, (int)cmMIO.cmCLR_SIGTYPE, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_CLR_SIGTYPE. propVal = {2}", motInfo.ID, info.nodeID, value), res, LogLevel.ERROR));
                            break;
                        case DevType.ML3_Slave:
                            res = MLink3.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, (int)cmMIO.cmCLR_SIGTYPE, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_CLR_SIGTYPE. propVal = {2}", motInfo.ID, info.nodeID, value), res, LogLevel.ERROR));
                            break;
                        case DevType.RT_Slave:
                            res = RTEX.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, (int)cmMIO.cmCLR_SIGTYPE, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_CLR_SIGTYPE. propVal = {2}", motInfo.ID, info.nodeID, value), res, LogLevel.ERROR));
                            break;
                    }

                    // Only an exact ER_NoError result commits the new value to the cache.
                    if (res == (int)CmmError.ER_NoError)
                    {
                        sigType_CLR = value;
                    }
                }
                catch (Exception ex)
                {
                    // Logged under the accessor's name; no cache update happens on this path.
                    Log.Add(new LogInfo(axisName, "MioState_Set(CLR_SIGTYPE)", ex));
                }
            }
        }
        #endregion PM_CLR_SIGTYPE Mio

        #region PM_CMP_PWIDTH Mio

        /// <summary>
        ///  PM_CMP_PWIDTH
        ///  #Compare 출력 펄스 폭
        /// </summary>
        public int CMP_PWidth
        {
            // Reads the pulse-width setting through the library for the current deviceType and
            // returns the cached pWidth_CMP after the read.
            get
            {
                try
                {
                    int res = (int)CmmError.ER_NoError;
                    // The pre-read value has to be saved here because pWidth_CMP itself is passed
                    // by ref and overwritten. Example: a cached 10 and a device value of 20 log
                    // "10 → 20"; a later read that returns 20 logs nothing.
                    pWidth_CMP_prv = pWidth_CMP;
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            res = CMM.SafeNativeMethods.cmmCfgGetMioProperty(ID, (int)cmMIO.cmCMP_PWIDTH, ref pWidth_CMP);
                            if (pWidth_CMP_prv != pWidth_CMP) Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = cmCMP_PWIDTH. propVal = {0} → {1}", pWidth_CMP_prv, pWidth_CMP), res, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.cEIP:
                            res = cEIP.SafeNativeMethods.cemCfgMioProperty_Get(ID, (int)cmMIO.cmCMP_PWIDTH, ref pWidth_CMP);
                            if (pWidth_CMP_prv != pWidth_CMP) Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = CMP_PWIDTH. propVal = {0} → {1}", pWidth_CMP_prv, pWidth_CMP), res, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML2_Slave:
                            // Slave reads need the device, node and axis triple; PCI_Pulse and
                            // cEIP above use ID alone.
                            res = MLink2.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, (int)cmMIO.cmCMP_PWIDTH, ref pWidth_CMP);
                            if (pWidth_CMP_prv != pWidth_CMP) Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_CMP_PWIDTH. propVal = {2} → {3}", motInfo.ID, info.nodeID, pWidth_CMP_prv, pWidth_CMP), res, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML3_Slave:
                            res = MLink3.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, (int)cmMIO.cmCMP_PWIDTH, ref pWidth_CMP);
                            if (pWidth_CMP_prv != pWidth_CMP) Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_CMP_PWIDTH. propVal = {2} → {3}", motInfo.ID, info.nodeID, pWidth_CMP_prv, pWidth_CMP), res, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.RT_Slave:
                            res = RTEX.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, (int)cmMIO.cmCMP_PWIDTH, ref pWidth_CMP);
                            if (pWidth_CMP_prv != pWidth_CMP) Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_CMP_PWIDTH. propVal = {2} → {3}", motInfo.ID, info.nodeID, pWidth_CMP_prv, pWidth_CMP), res, LogLevel.SETUPCHANGE));
                            break;

                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(CMP_PWidth)", ex));
                }
                // Also reached after a swallowed exception, in which case the value may be the
                // pre-read cache.
                return pWidth_CMP;
            }
            // The value goes to the device unchecked; pWidth_CMP changes only when the call
            // returns ER_NoError.
            set
            {
                try
                {
                    // The initial ER_NoError also acts as the result for device types not listed
                    // below, which makes the check after the switch accept the value.
                    int res = (int)CmmError.ER_NoError;
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            res = CMM.SafeNativeMethods.cmmCfgSetMioProperty(ID, (int)cmMIO.cmCMP_PWIDTH, value);
                            Log.Add(new LogInfo(axisName, "cmmCfgSetMioProperty", string.Format("propID = cmCMP_PWIDTH. propVal = {0}", value), res, LogLevel.ERROR));
                            break;
                        case DevType.cEIP:
                            res = cEIP.SafeNativeMethods.cemCfgMioProperty_Set(ID, (int)cmMIO.cmCMP_PWIDTH, value);
                            // The logged property ID text here uses the cmCMP_PWIDTH form for
                            // cEIP, whereas the getter's cEIP branch logs CMP_PWIDTH.
                            Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Set", string.Format("propID = cmCMP_PWIDTH. propVal = {0}", value), res, LogLevel.ERROR));
                            break;
                        case DevType.ML2_Slave:
                            res = MLink2.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, (int)cmMIO.cmCMP_PWIDTH, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_CMP_PWIDTH. propVal = {2}", motInfo.ID, info.nodeID, value), res, LogLevel.ERROR));
                            break;
                        case DevType.ML3_Slave:
                            res = MLink3.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, (int)cmMIO.cmCMP_PWIDTH, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_CMP_PWIDTH. propVal = {2}", motInfo.ID, info.nodeID, value), res, LogLevel.ERROR));
                            break;
                        case DevType.RT_Slave:
                            res = RTEX.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, (int)cmMIO.cmCMP_PWIDTH, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_CMP_PWIDTH. propVal = {2}", motInfo.ID, info.nodeID, value), res, LogLevel.ERROR));
                            break;
                    }

                    // This check keeps a rejected width out of the cache. The getter does not rely
                    // on the cache, because it re-reads the device each time.
                    if (res == (int)CmmError.ER_NoError)
                    {
                        pWidth_CMP = value;
                    }
                }
                catch (Exception ex)
                {
                    // On an exception, pWidth_CMP is left as it was before the setter ran.
                    Log.Add(new LogInfo(axisName, "MioState_Set(cmCMP_PWIDTH)", ex));
                }
            }
        }
        #endregion PM_CMP_PWIDTH Mio

        #region PM_ERC_ONTIME Mio

        /// <summary>
        ///  PM_ERC_ONTIME
        ///  #Error 출력 펄스 폭
        /// </summary>
        public int ERC_OnTime
        {
            // Reads the on-time setting through the device-specific library; like the other
            // getters it returns the cached onTime_ERC, which the read has just updated by ref.
            get
            {
                try
                {
                    int res = (int)CmmError.ER_NoError;
                    // Example: a cached 0 and a device value of 5 give prv 0 and field 5 with a "0
                    // → 5" SETUPCHANGE entry; reading 5 again gives prv 5 and no entry.
                    onTime_ERC_prv = onTime_ERC;
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            res = CMM.SafeNativeMethods.cmmCfgGetMioProperty(ID, (int)cmMIO.cmERC_ONTIME, ref onTime_ERC);
                            if (onTime_ERC_prv != onTime_ERC) Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = cmERC_ONTIME. propVal = {0} → {1}", onTime_ERC_prv, onTime_ERC), res, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.cEIP:
                            res = cEIP.SafeNativeMethods.cemCfgMioProperty_Get(ID, (int)cmMIO.cmERC_ONTIME, ref onTime_ERC);
                            if (onTime_ERC_prv != onTime_ERC) Log.Add(new LogInfo(axisName, "cmmCfgGetMioProperty", string.Format("propID = ERC_ONTIME. propVal = {0} → {1}", onTime_ERC_prv, onTime_ERC), res, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML2_Slave:
                            // ML2_Slave, ML3_Slave and RT_Slave share this form: device ID, node
                            // ID and axis ID, then the cast property ID and the ref field.
                            res = MLink2.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, (int)cmMIO.cmERC_ONTIME, ref onTime_ERC);
                            if (onTime_ERC_prv != onTime_ERC) Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_ERC_ONTIME. propVal = {2} → {3}", motInfo.ID, info.nodeID, onTime_ERC_prv, onTime_ERC), res, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML3_Slave:
                            res = MLink3.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, (int)cmMIO.cmERC_ONTIME, ref onTime_ERC);
                            if (onTime_ERC_prv != onTime_ERC) Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_ERC_ONTIME. propVal = {2} → {3}", motInfo.ID, info.nodeID, onTime_ERC_prv, onTime_ERC), res, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.RT_Slave:
                            res = RTEX.SafeNativeMethods.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, (int)cmMIO.cmERC_ONTIME, ref onTime_ERC);
                            if (onTime_ERC_prv != onTime_ERC) Log.Add(new LogInfo(axisName, "PmCfgGetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_ERC_ONTIME. propVal = {2} → {3}", motInfo.ID, info.nodeID, onTime_ERC_prv, onTime_ERC), res, LogLevel.SETUPCHANGE));
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "MioState_Get(ERC_OnTime)", ex));
                }
                // The returned value comes from the field, not from res, so a failed read that
                // leaves the field untouched returns the previous value.
                return onTime_ERC;
            }
            // The write order is the same as in the other setters: device call, unconditional log,
            // then a cache update gated on success.
            set
            {
                try
                {
                    // With no matching case the check below sees ER_NoError and caches value
                    // without a device call.
                    int res = (int)CmmError.ER_NoError;
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            res = CMM.SafeNativeMethods.cmmCfgSetMioProperty(ID, (int)cmMIO.cmERC_ONTIME, value);
                            Log.Add(new LogInfo(axisName, "cmmCfgSetMioProperty", string.Format("propID = cmERC_ONTIME. propVal = {0}", value), res, LogLevel.ERROR));
                            break;
                        case DevType.cEIP:
                            res = cEIP.SafeNativeMethods.cemCfgMioProperty_Set(ID, (int)cmMIO.cmERC_ONTIME, value);
                            Log.Add(new LogInfo(axisName, "cemCfgMioProperty_Set", string.Format("propID = cmERC_ONTIME. propVal = {0}", value), res, LogLevel.ERROR));
                            break;
                        case DevType.ML2_Slave:
                            res = MLink2.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, (int)cmMIO.cmERC_ONTIME, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_ERC_ONTIME. propVal = {2}", motInfo.ID, info.nodeID, value), res, LogLevel.ERROR));
                            break;
                        case DevType.ML3_Slave:
                            res = MLink3.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, (int)cmMIO.cmERC_ONTIME, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_ERC_ONTIME. propVal = {2}", motInfo.ID, info.nodeID, value), res, LogLevel.ERROR));
                            break;
                        case DevType.RT_Slave:
                            res = RTEX.SafeNativeMethods.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, (int)cmMIO.cmERC_ONTIME, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetMioProperty", string.Format("deviceID = {0}. nodeID = {1}. propID = PM_ERC_ONTIME. propVal = {2}", motInfo.ID, info.nodeID, value), res, LogLevel.ERROR));
                            break;
                    }

                    // Only a success code moves onTime_ERC to the new value; any other code keeps
                    // the old one until the next get reads the device.
                    if (res == (int)CmmError.ER_NoError)
                    {
                        onTime_ERC = value;
                    }
                }
                catch (Exception ex)
                {
                    // Catches a throw from the native call or the logging, and skips the cache
                    // update.
                    Log.Add(new LogInfo(axisName, "MioState_Set(cmERC_ONTIME)", ex));
                }
            }
        }
        #endregion PM_ERC_ONTIME Mio
        #endregion Properties
    }
}
