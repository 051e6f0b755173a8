/*
 * Reads and writes per-axis control-mode, input/output-ratio and input-mode settings by routing
 * each access to the native motion library that matches deviceType. Each getter first copies its
 * cached field into a matching *_prv field, then lets the native call overwrite the cached field.
 * If the two differ, it logs a SETUPCHANGE entry, and it always returns the cached field. Each
 * setter logs every attempt together with its return code. It stores value in the cache only when
 * rv ends as No.Error. Input mode and the reverse flag travel together through one native call on
 * most device types, so every read or write of one also carries the cached value of the other.
 * Exceptions are caught and logged, never rethrown, so a failed access leaves the cache as it was
 * at the point of the throw.
 */
using System;
using ElvaVia.ML3_functions;

namespace ElvaVia
{
    public partial class Info_Axis : IDisposable
    {
        /// <summary>
        /// Control mode of this axis. The getter returns mode_Control whatever rv the native call
        /// gives, because rv only goes into the log entry and is never checked. A deviceType that
        /// matches no case returns the cached value untouched.
        /// </summary>
        public int Mode_Control
        {
            get
            {
                try
                {
                    int rv = No.Error;
                    // The snapshot must be taken before the native read overwrites mode_Control;
                    // otherwise the comparison below could never see a change.
                    mode_Control_prv = mode_Control;
                    switch (deviceType)
                    {

                        case DevType.PCI_Pulse:
                            rv = CMM.SafeNativeMethods.cmmCfgGetCtrlMode(ID, out mode_Control);
                            if (mode_Control_prv != mode_Control) Log.Add(new LogInfo(axisName, "cmmCfgGetCtrlMode", $"controlMode = {mode_Control_prv} → {mode_Control}", rv, LogLevel.SETUPCHANGE)); ;
                            break;
                        case DevType.cEIP:
                            rv = cEIP.SafeNativeMethods.cemCfgCtrlMode_Get(ID, out mode_Control);
                            if (mode_Control_prv != mode_Control) Log.Add(new LogInfo(axisName, "cemCfgCtrlMode_Get", $"controlMode = {mode_Control_prv} → {mode_Control}", rv, LogLevel.SETUPCHANGE));
                            break;

                        case DevType.RTEX:
                            // These libraries take motInfo.ID ahead of the axis ID, and the log
                            // text labels that first argument deviceID. The three cases differ
                            // only in which library is called.
                            rv = RTEX.SafeNativeMethods.GnGetControlMode(motInfo.ID, ID, out mode_Control);
                            if (mode_Control_prv != mode_Control) Log.Add(new LogInfo(axisName, "GnGetControlMode", $"deviceID = {motInfo.ID}. controlMode = {mode_Control_prv} → {mode_Control}", rv, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.MLink3:
                            rv = MLink3.SafeNativeMethods.GnGetControlMode(motInfo.ID, ID, out mode_Control);
                            if (mode_Control_prv != mode_Control) Log.Add(new LogInfo(axisName, "GnGetControlMode", $"deviceID = {motInfo.ID}. controlMode = {mode_Control_prv} → {mode_Control}", rv, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.SSCNET3:
                            rv = SSCNET3.SafeNativeMethods.GnGetControlMode(motInfo.ID, ID, out mode_Control);
                            if (mode_Control_prv != mode_Control) Log.Add(new LogInfo(axisName, "GnGetControlMode", $"deviceID = {motInfo.ID}. controlMode = {mode_Control_prv} → {mode_Control}", rv, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.MLink2:
                            // MLink2 makes no native call and always forces the cached mode to 0,
                            // without logging even if the previous value differed.
                            mode_Control = 0;
                            break;
                        case DevType.EtherCAT:
                            // Only the non-slave EtherCAT path reads anything; when info.isSlave
                            // is true the cached mode is returned unchanged.
                            if (info.isSlave == false)
                            {
                                // Unlike the other libraries, this one returns the mode as its
                                // function result and rv through an out parameter. tempInt is a
                                // shared field, so its earlier content is lost here.
                                tempInt = EtherCAT.SafeNativeMethods.ecmSxCfg_GetOperMode(motInfo.ID, ID, out rv);
                                // The native mode is shifted down by 8, and the setter adds 8
                                // back, so the two are inverse. For example, a native result of 9
                                // caches 1, and setting 1 later sends 9.
                                mode_Control = tempInt - 8;
                                // The cache is updated regardless, but a change is logged only
                                // when rv is not -21150.
                                if (mode_Control_prv != mode_Control)
                                    if (rv != -21150)
                                        Log.Add(new LogInfo(axisName, "ecmSxCfg_GetOperMode", $"netID = {motInfo.ID}. controlMode = {mode_Control_prv}  → {mode_Control}", rv, LogLevel.SETUPCHANGE));
                            }
                            break;
                        case DevType.ML2_Slave:
                            rv = MLink2.SafeNativeMethods.PmCfgGetCtrlMode(motInfo.ID, info.nodeID, ID, out mode_Control);
                            if (mode_Control_prv != mode_Control) Log.Add(new LogInfo(axisName, "PmCfgGetCtrlMode", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. controlMode = {mode_Control_prv} → {mode_Control}", rv, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML3_Slave:
                            rv = MLink3.SafeNativeMethods.PmCfgGetCtrlMode(motInfo.ID, info.nodeID, ID, out mode_Control);
                            if (mode_Control_prv != mode_Control) Log.Add(new LogInfo(axisName, "PmCfgGetCtrlMode", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. controlMode = {mode_Control_prv} → {mode_Control}", rv, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.RT_Slave:
                            rv = RTEX.SafeNativeMethods.PmCfgGetCtrlMode(motInfo.ID, info.nodeID, ID, out mode_Control);
                            if (mode_Control_prv != mode_Control) Log.Add(new LogInfo(axisName, "PmCfgGetCtrlMode", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. controlMode = {mode_Control_prv} → {mode_Control}", rv, LogLevel.SETUPCHANGE));
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "controlMode_Get", ex));
                }
                return mode_Control;
            }
            // Every attempt is logged with its rv at the default level, whether or not it
            // succeeded; only the getter uses SETUPCHANGE.
            set
            {
                try
                {
                    int rv = No.Error;
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            rv = CMM.SafeNativeMethods.cmmCfgSetCtrlMode(ID, value);
                            Log.Add(new LogInfo(axisName, "cmmCfgSetCtrlMode", $"controlMode = {value}", rv));
                            break;
                        case DevType.cEIP:
                            rv = cEIP.SafeNativeMethods.cemCfgCtrlMode_Set(ID, value);
                            Log.Add(new LogInfo(axisName, "cemCfgCtrlMode_Set", $"controlMode = {value}", rv));
                            break;
                        case DevType.RTEX:
                            rv = RTEX.SafeNativeMethods.GnSetControlMode(motInfo.ID, ID, value);
                            Log.Add(new LogInfo(axisName, "GnSetControlMode", $"deviceID = {motInfo.ID}. controlMode = {value}", rv));
                            break;
                        case DevType.MLink3:
                            rv = MLink3.SafeNativeMethods.GnSetControlMode(motInfo.ID, ID, value);
                            Log.Add(new LogInfo(axisName, "GnSetControlMode", $"deviceID = {motInfo.ID}. controlMode = {value}", rv));
                            break;
                        case DevType.SSCNET3:
                            // The command position is read before GnSetControlMode so that the
                            // value written back afterwards is the one from before the mode
                            // switch.
                            double prev = CommandPosition;
                            rv = SSCNET3.SafeNativeMethods.GnSetControlMode(motInfo.ID, ID, value);
                            Log.Add(new LogInfo(axisName, "GnSetControlMode", $"deviceID = {motInfo.ID}. controlMode = {value}", rv));
                            // Both position writes overwrite rv, so the cache update at the end
                            // depends only on the second StSetPosition result, not on the mode
                            // change itself. The two position calls are not logged.
                            rv = SSCNET3.SafeNativeMethods.StSetPosition(motInfo.ID, ID, (int)OP_Type.COMMAND, prev);
                            rv = SSCNET3.SafeNativeMethods.StSetPosition(motInfo.ID, ID, (int)OP_Type.FEEDBACK, prev);
                            break;
                        // No native call is made, so rv stays No.Error and mode_Control takes
                        // value, even though the next get resets it to 0.
                        case DevType.MLink2:
                            break;
                        case DevType.EtherCAT:
                            if (info.isSlave == false)
                            {
                                // value + 8 is cast to the library's mode enum, so setting 2 sends
                                // 10. The function result is discarded and success is read from
                                // rv. For EtherCAT slaves nothing is sent, and rv stays No.Error.
                                EtherCAT.SafeNativeMethods.ecmSxCfg_SetOperMode(motInfo.ID, ID, (EtherCAT.SafeNativeMethods.EEcmOperMode)(value + 8), out rv);
                                Log.Add(new LogInfo(axisName, "ecmSxCfg_SetOperMode", $"netID = {motInfo.ID}. controlMode = {(EtherCAT.SafeNativeMethods.EEcmOperMode)(value + 8)}", rv));
                            }
                            break;
                        case DevType.ML2_Slave:
                            rv = MLink2.SafeNativeMethods.PmCfgSetCtrlMode(motInfo.ID, info.nodeID, ID, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetCtrlMode", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. controlMode = {value}", rv));
                            break;
                        case DevType.ML3_Slave:
                            rv = MLink3.SafeNativeMethods.PmCfgSetCtrlMode(motInfo.ID, info.nodeID, ID, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetCtrlMode", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. controlMode = {value}", rv));
                            break;
                        case DevType.RT_Slave:
                            rv = RTEX.SafeNativeMethods.PmCfgSetCtrlMode(motInfo.ID, info.nodeID, ID, value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetCtrlMode", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. controlMode = {value}", rv));
                            break;
                    }
                    // The cache follows value only on success. Any deviceType without a case, and
                    // the branches above that make no call, also reach here with No.Error.
                    if (rv == No.Error)
                    {
                        mode_Control = value;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "controlMode_Set", ex));
                }
            }
        } 

        /// <summary>
        /// Input/output ratio, held as a double. Only the PCI_Pulse, cEIP and slave types are
        /// queried; any other device type returns the cached ratio without a native call.
        /// </summary>
        public double Input_Ratio
        {
            get
            {
                try
                {
                    int rv = No.Error;
                    // Taken before the read so that a changed ratio can be detected and logged
                    // afterwards.
                    inoutRatio_prv = inoutRatio;
                    switch (deviceType)
                    {

                        case DevType.PCI_Pulse:
                            rv = CMM.SafeNativeMethods.cmmCfgGetInOutRatio(ID, out inoutRatio);
                            if (inoutRatio_prv != inoutRatio) Log.Add(new LogInfo(axisName, "cmmCfgGetInOutRatio", $"inoutRatio = {inoutRatio_prv} → {inoutRatio}", rv, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.cEIP:
                            rv = cEIP.SafeNativeMethods.cemCfgInOutRatio_Get(ID, out inoutRatio);
                            if (inoutRatio_prv != inoutRatio) Log.Add(new LogInfo(axisName, "cemCfgInOutRatio_Get", $"inoutRatio = {inoutRatio_prv} → {inoutRatio}", rv, LogLevel.SETUPCHANGE));
                            break;

                        case DevType.ML2_Slave:
                            // The slave libraries report the ratio as an int through the shared
                            // tempInt field, which is then widened, so a reading of 3 caches 3.0.
                            rv = MLink2.SafeNativeMethods.PmCfgGetInOutRatio(motInfo.ID, info.nodeID, ID, out tempInt);
                            inoutRatio = tempInt;
                            if (inoutRatio_prv != inoutRatio) Log.Add(new LogInfo(axisName, "PmCfgGetInOutRatio", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. inoutRatio = {inoutRatio_prv} → {inoutRatio}", rv, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ML3_Slave:
                            rv = MLink3.SafeNativeMethods.PmCfgGetInOutRatio(motInfo.ID, info.nodeID, ID, out tempInt);
                            inoutRatio = tempInt;
                            if (inoutRatio_prv != inoutRatio) Log.Add(new LogInfo(axisName, "PmCfgGetInOutRatio", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. inoutRatio = {inoutRatio_prv} → {inoutRatio}", rv, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.RT_Slave:
                            rv = RTEX.SafeNativeMethods.PmCfgGetInOutRatio(motInfo.ID, info.nodeID, ID, out tempInt);
                            inoutRatio = tempInt;
                            if (inoutRatio_prv != inoutRatio) Log.Add(new LogInfo(axisName, "PmCfgGetInOutRatio", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. inoutRatio = {inoutRatio_prv} → {inoutRatio}", rv, LogLevel.SETUPCHANGE));
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "inoutRatio_Get", ex));
                }
                // Returned even when rv reports an error or an exception was caught, so callers
                // cannot tell a stale value from a fresh one.
                return inoutRatio;
            }
            // The PCI_Pulse and cEIP calls take the double directly, while the slave calls cast it
            // to int.
            set
            {
                try
                {
                    int rv = No.Error;
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            rv = CMM.SafeNativeMethods.cmmCfgSetInOutRatio(ID, value);
                            Log.Add(new LogInfo(axisName, "cmmCfgSetInOutRatio", $"inoutRatio = {value}", rv));
                            break;
                        case DevType.cEIP:
                            rv = cEIP.SafeNativeMethods.cemCfgInOutRatio_Set(ID, value);
                            Log.Add(new LogInfo(axisName, "cemCfgInOutRatio_Set", $"inoutRatio = {value}", rv));
                            break;
                        case DevType.ML2_Slave:
                            // (int) truncates toward zero, so 2.7 sends 2. On success the cache
                            // still stores 2.7, so Input_Ratio can differ from the device until
                            // the next get replaces it with the integer read back.
                            rv = MLink2.SafeNativeMethods.PmCfgSetInOutRatio(motInfo.ID, info.nodeID, ID, (int)value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetInOutRatio", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. inoutRatio = {value}", rv));
                            break;
                        case DevType.ML3_Slave:
                            rv = MLink3.SafeNativeMethods.PmCfgSetInOutRatio(motInfo.ID, info.nodeID, ID, (int)value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetInOutRatio", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. inoutRatio = {value}", rv));
                            break;
                        case DevType.RT_Slave:
                            rv = RTEX.SafeNativeMethods.PmCfgSetInOutRatio(motInfo.ID, info.nodeID, ID, (int)value);
                            Log.Add(new LogInfo(axisName, "PmCfgSetInOutRatio", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. inoutRatio = {value}", rv));
                            break;
                    }
                    // For device types without a case, rv stays No.Error and the cache takes value
                    // although nothing reached the hardware.
                    if (rv == No.Error)
                    {
                        inoutRatio = value;
                    }
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo(axisName, "inoutRatio_Set", ex));
                }
            }
        }
        /// <summary>
        /// Input mode, stored in mode_Input. Its native calls share their arguments with
        /// Input_IsReverse, so the two properties read and write each other's cached fields.
        /// </summary>
        public int Input_Mode
        {
			get
			{
				try
				{
					int rv = No.Error;
					// Only mode_Input is snapshotted; isReverse is overwritten by the same call
					// without a matching snapshot.
					mode_Input_prv = mode_Input;
					switch (deviceType)
					{
						case DevType.PCI_Pulse:
							// This read refreshes isReverse as well. A later Input_IsReverse get
							// then compares against this already-updated value and will not log a
							// change that first appeared here. The log line shows the current
							// isReverse but only the previous mode.
							rv = CMM.SafeNativeMethods.cmmCfgGetInMode(ID, out mode_Input, out isReverse);
							if (mode_Input_prv != mode_Input) Log.Add(new LogInfo(axisName, "cmmCfgGetInMode", $"inMode = {mode_Input_prv} → {mode_Input}. isReverse = {isReverse}", rv, LogLevel.SETUPCHANGE));
							break;
						case DevType.cEIP:
							rv = cEIP.SafeNativeMethods.cemCfgInMode_Get(ID, out mode_Input, out isReverse);
							if (mode_Input_prv != mode_Input) Log.Add(new LogInfo(axisName, "cemCfgInMode_Get", $"inMode = {mode_Input_prv} → {mode_Input}. isReverse = {isReverse}", rv, LogLevel.SETUPCHANGE));
							break;
						case DevType.ML2_Slave:
							rv = MLink2.SafeNativeMethods.PmCfgGetInMode(motInfo.ID, info.nodeID, ID, out mode_Input, out isReverse);
							if (mode_Input_prv != mode_Input) Log.Add(new LogInfo(axisName, "PmCfgGetInMode", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. inMode = {mode_Input_prv} → {mode_Input}. isReverse = {isReverse}", rv, LogLevel.SETUPCHANGE));
							break;
						case DevType.ML3_Slave:
							rv = MLink3.SafeNativeMethods.PmCfgGetInMode(motInfo.ID, info.nodeID, ID, out mode_Input, out isReverse);
							if (mode_Input_prv != mode_Input) Log.Add(new LogInfo(axisName, "PmCfgGetInMode", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. inMode = {mode_Input_prv} → {mode_Input}. isReverse = {isReverse}", rv, LogLevel.SETUPCHANGE));
							break;
						case DevType.RT_Slave:
							rv = RTEX.SafeNativeMethods.PmCfgGetInMode(motInfo.ID, info.nodeID, ID, out mode_Input, out isReverse);
							if (mode_Input_prv != mode_Input) Log.Add(new LogInfo(axisName, "PmCfgGetInMode", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. inMode = {mode_Input_prv} → {mode_Input}. isReverse = {isReverse}", rv, LogLevel.SETUPCHANGE));
							break;
						// The EtherCAT case returns the cached mode_Input, which only the setter
						// below changes.
						case DevType.EtherCAT:
							// 입력모드는 EtherCAT으로 상태 확인 할 수 없다.
							break;
					}
				}
				catch (Exception ex)
				{
					Log.Add(new LogInfo(axisName, "inMode_Get", ex));
				}
				return mode_Input;
			}
			// The reverse flag sent with the new mode is the cached isReverse, not a fresh
			// reading. If hardware may have changed it, read Input_IsReverse first, or the old
			// flag is written back.
			set
			{
				try
				{
					int rv = No.Error;
					switch (deviceType)
					{
						case DevType.PCI_Pulse:
							rv = CMM.SafeNativeMethods.cmmCfgSetInMode(ID, value, isReverse);
							Log.Add(new LogInfo(axisName, "cmmCfgSetInMode", $"inMode = {value}. isReverse = {isReverse}", rv));
							break;
						case DevType.cEIP:
							rv = cEIP.SafeNativeMethods.cemCfgInMode_Set(ID, value, isReverse);
							Log.Add(new LogInfo(axisName, "cemCfgInMode_Set", $"inMode = {value}. isReverse = {isReverse}", rv));
							break;
						// Case order has no effect; each slave type calls its own library with the
						// same argument layout.
						case DevType.ML3_Slave:
							rv = MLink3.SafeNativeMethods.PmCfgSetInMode(motInfo.ID, info.nodeID, ID, value, isReverse);
							Log.Add(new LogInfo(axisName, "PmCfgSetInMode", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. inMode = {value}. isReverse = {isReverse}", rv));
							break;
						case DevType.ML2_Slave:
							rv = MLink2.SafeNativeMethods.PmCfgSetInMode(motInfo.ID, info.nodeID, ID, value, isReverse);
							Log.Add(new LogInfo(axisName, "PmCfgSetInMode", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. inMode = {value}. isReverse = {isReverse}", rv));
							break;
						case DevType.RT_Slave:
							rv = RTEX.SafeNativeMethods.PmCfgSetInMode(motInfo.ID, info.nodeID, ID, value, isReverse);
							Log.Add(new LogInfo(axisName, "PmCfgSetInMode", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. inMode = {value}. isReverse = {isReverse}", rv));
							break;
						case DevType.EtherCAT:
							// Only EtherCAT slaves are written. For a non-slave, rv stays No.Error
							// and mode_Input is still updated.
							if (info.isSlave)
							{
								// The value is copied into a local because the SDO call takes it
								// by ref. Anything written back therefore cannot alter value,
								// which is what gets cached below.
								int tempData = value;
								// The object index is 0x2000 plus indexOnSlave times
								// pdoIndexOffset; for example, indexOnSlave 2 with pdoIndexOffset
								// 0x10 gives 0x2020. The input mode goes to subindex 0x07, and rv
								// is returned by ref.
								EtherCAT.EtherCAT_ref.ecSlv_WriteCoeSdo(motInfo.ID, info.physAddr, 0x2000 + indexOnSlave * pdoIndexOffset, 0x07, 0x00, 1, ref tempData, ref rv, LogLevel.CMD);
								// rv -5020 clears connectState, and because rv is then not
								// No.Error the cache keeps its old mode.
								if (rv == -5020) connectState = 0;
							}
							break;
					}
					// Success is judged by the final rv of whichever branch ran; a caught
					// exception skips this update.
					if (rv == No.Error)
					{
						mode_Input = value;
					}
				}
				catch (Exception ex)
				{
					Log.Add(new LogInfo(axisName, "inMode_Set", ex));
				}
			}
		}
        /// <summary>
        /// Reverse flag of the input mode, held as an int. Most device types have no separate call
        /// for it, so it is read and written through the same native pair as Input_Mode.
        /// </summary>
        public int Input_IsReverse
        {
			get
			{
				try
				{
					int rv = No.Error;
					// The snapshot covers isReverse only; mode_Input is also refreshed below
					// without its own change log.
					isReverse_prv = isReverse;
					switch (deviceType)
					{
						case DevType.PCI_Pulse:
							// mode_Input is overwritten here too, and only a change of isReverse
							// is logged. The entry shows the mode just read for context.
							rv = CMM.SafeNativeMethods.cmmCfgGetInMode(ID, out mode_Input, out isReverse);
							if (isReverse_prv != isReverse) Log.Add(new LogInfo(axisName, "cmmCfgGetInMode", $"inMode = {mode_Input}. isReverse = {isReverse_prv} → {isReverse}", rv, LogLevel.SETUPCHANGE));
							break;
						case DevType.cEIP:
							rv = cEIP.SafeNativeMethods.cemCfgInMode_Get(ID, out mode_Input, out isReverse);
							if (isReverse_prv != isReverse) Log.Add(new LogInfo(axisName, "cemCfgInMode_Get", $"inMode = {mode_Input}. isReverse = {isReverse_prv} → {isReverse}", rv, LogLevel.SETUPCHANGE));
							break;
						case DevType.ML2_Slave:
							rv = MLink2.SafeNativeMethods.PmCfgGetInMode(motInfo.ID, info.nodeID, ID, out mode_Input, out isReverse);
							if (isReverse_prv != isReverse) Log.Add(new LogInfo(axisName, "PmCfgGetInMode", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. inMode = {mode_Input}. isReverse = {isReverse_prv} → {isReverse}", rv, LogLevel.SETUPCHANGE));
							break;
						case DevType.ML3_Slave:
							rv = MLink3.SafeNativeMethods.PmCfgGetInMode(motInfo.ID, info.nodeID, ID, out mode_Input, out isReverse);
							if (isReverse_prv != isReverse) Log.Add(new LogInfo(axisName, "PmCfgGetInMode", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. inMode = {mode_Input}. isReverse = {isReverse_prv} → {isReverse}", rv, LogLevel.SETUPCHANGE));
							break;
						case DevType.RT_Slave:
							rv = RTEX.SafeNativeMethods.PmCfgGetInMode(motInfo.ID, info.nodeID, ID, out mode_Input, out isReverse);
							if (isReverse_prv != isReverse) Log.Add(new LogInfo(axisName, "PmCfgGetInMode", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. inMode = {mode_Input}. isReverse = {isReverse_prv} → {isReverse}", rv, LogLevel.SETUPCHANGE));
							break;
						// As in Input_Mode, EtherCAT returns the cached flag, which only the
						// setter changes.
						case DevType.EtherCAT:
							// 입력모드는 EtherCAT으로 상태 확인 할 수 없다.
							break;
					}
				}
				catch (Exception ex)
				{
					Log.Add(new LogInfo(axisName, "isReverse_Get", ex));
				}
				return isReverse;
			}
			// Each non-EtherCAT call resends the cached mode_Input alongside the new flag. A stale
			// mode cache would therefore be written back to the device with it.
			set
			{
				try
				{
					int rv = No.Error;
					switch (deviceType)
					{
						case DevType.PCI_Pulse:
							rv = CMM.SafeNativeMethods.cmmCfgSetInMode(ID, mode_Input, value);
							Log.Add(new LogInfo(axisName, "cmmCfgSetInMode", $"inMode = {mode_Input}. isReverse = {value}", rv));
							break;
						case DevType.cEIP:
							rv = cEIP.SafeNativeMethods.cemCfgInMode_Set(ID, mode_Input, value);
							Log.Add(new LogInfo(axisName, "cemCfgInMode_Set", $"inMode = {mode_Input}. isReverse = {value}", rv));
							break;
						case DevType.ML2_Slave:
							rv = MLink2.SafeNativeMethods.PmCfgSetInMode(motInfo.ID, info.nodeID, ID, mode_Input, value);
							Log.Add(new LogInfo(axisName, "PmCfgSetInMode", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. inMode = {mode_Input}. isReverse = {value}", rv));
							break;
						case DevType.ML3_Slave:
							rv = MLink3.SafeNativeMethods.PmCfgSetInMode(motInfo.ID, info.nodeID, ID, mode_Input, value);
							Log.Add(new LogInfo(axisName, "PmCfgSetInMode", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. inMode = {mode_Input}. isReverse = {value}", rv));
							break;
						case DevType.RT_Slave:
							rv = RTEX.SafeNativeMethods.PmCfgSetInMode(motInfo.ID, info.nodeID, ID, mode_Input, value);
							Log.Add(new LogInfo(axisName, "PmCfgSetInMode", $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. inMode = {mode_Input}. isReverse = {value}", rv));
							break;
						case DevType.EtherCAT:
							if (info.isSlave)
							{
								// The same by-ref local copy as in Input_Mode keeps value intact
								// for the cache update.
								int tempData = value;
								// Same object index as the input-mode write, but subindex 0x09.
								// Unlike the other device types, EtherCAT writes the flag on its
								// own, so the cached mode is not resent.
								EtherCAT.EtherCAT_ref.ecSlv_WriteCoeSdo(motInfo.ID, info.physAddr, 0x2000 + indexOnSlave * pdoIndexOffset, 0x09, 0x00, 1, ref tempData, ref rv, LogLevel.CMD);
								// rv -5020 clears connectState and leaves isReverse unchanged,
								// because the final check sees a non-zero rv.
								if (rv == -5020) connectState = 0;
							}
							break;
					}
					// Only a No.Error outcome stores the flag. Non-slave EtherCAT and unlisted
					// device types also land here with No.Error.
					if (rv == No.Error)
					{
						isReverse = value;
					}
				}
				catch (Exception ex)
				{
					Log.Add(new LogInfo(axisName, "isReverse_Set", ex));
				}
			}
		}
    }
}
