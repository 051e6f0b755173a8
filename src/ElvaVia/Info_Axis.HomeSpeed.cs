/*
 * Reads and writes an axis's ring-counter lower limit and its homing speed pattern, sending each
 * request to the native library that matches deviceType. The property and both methods work
 * through cached fields of the partial class. RingCounter_Min keeps the limit alongside
 * ringCounter_Enable and ringCounter_Max. GetHomeSpeed fills the axisHome* arrays from the device,
 * and SetHomeSpeed sends those same arrays back, copying them into the appHome* arrays when the
 * device reports success. Exceptions are logged here instead of being rethrown, so callers see
 * failures only in the log.
 */
using System;
using System.Threading;
using System.Windows.Threading;
using ElvaVia.CMM;
using ElvaVia.cEIP;
using ElvaVia.RTEX;
using ElvaVia.MLink2;
using ElvaVia.MLink3;
using ElvaVia.SSCNET3;
using ElvaVia.EtherCAT;

namespace ElvaVia
{
    public partial class Info_Axis : System.IDisposable
    {
		/// <summary>
		/// Lower bound of the axis ring counter, cached in ringCounter_Min. Reading it refreshes
		/// the cache from MLink3, SSCNET3 or MLink2 hardware. Writing it sends the new minimum and
		/// updates the cache only when the device accepts it.
		/// </summary>
		public int RingCounter_Min
		{
			get
			{
				try
				{
					int ret = 0;
					// Keeps the cached value so that a change reported by the device can be logged
					// as old → new.
					ringCounter_Min_prv = ringCounter_Min;

					switch (deviceType)
					{
						// Pulse cards, cEIP and EtherCAT have no readable counter here, so the
						// cache is forced to 0. RTEX leaves whatever was cached untouched.
						case DevType.PCI_Pulse:
							ringCounter_Min = 0;
							break;
						case DevType.cEIP:
							ringCounter_Min = 0;
							break;
						case DevType.RTEX:
							break;
						case DevType.MLink3:
							// One native call fills enable, min and max by reference, so reading
							// the minimum also refreshes ringCounter_Enable and ringCounter_Max.
							// The log entry carries ret and is written only when the minimum
							// differs from the value saved above, e.g. 0 → -1000.
							ret = MLink3.SafeNativeMethods.CfgGetRingCntr(motInfo.ID, ID, ref ringCounter_Enable, ref ringCounter_Min, ref ringCounter_Max);
							if (ringCounter_Min_prv != ringCounter_Min) Log.Add(new LogInfo(axisName, "CfgGetRingCntr", string.Format("deviceID = {0}. isEnable = {1}. RinMinCntr = {2} → {3}. RingMaxCntr = {4}", motInfo.ID, ringCounter_Enable, ringCounter_Min_prv, ringCounter_Min, ringCounter_Max), ret, LogLevel.SETUPCHANGE));
							break;
						case DevType.SSCNET3:
							ret = SSCNET3.SafeNativeMethods.CfgGetRingCntr(motInfo.ID, ID, ref ringCounter_Enable, ref ringCounter_Min, ref ringCounter_Max);
							if (ringCounter_Min_prv != ringCounter_Min) Log.Add(new LogInfo(axisName, "CfgGetRingCntr", string.Format("deviceID = {0}. isEnable = {1}. RinMinCntr = {2} → {3}. RingMaxCntr = {4}", motInfo.ID, ringCounter_Enable, ringCounter_Min_prv, ringCounter_Min, ringCounter_Max), ret, LogLevel.SETUPCHANGE));
							break;
						case DevType.MLink2:
							ret = MLink2.SafeNativeMethods.CfgGetRingCntr(motInfo.ID, ID, ref ringCounter_Enable, ref ringCounter_Min, ref ringCounter_Max);
							if (ringCounter_Min_prv != ringCounter_Min) Log.Add(new LogInfo(axisName, "CfgGetRingCntr", string.Format("deviceID = {0}. isEnable = {1}. RinMinCntr = {2} → {3}. RingMaxCntr = {4}", motInfo.ID, ringCounter_Enable, ringCounter_Min_prv, ringCounter_Min, ringCounter_Max), ret, LogLevel.SETUPCHANGE));
							break;
						case DevType.EtherCAT:
							ringCounter_Min = 0;
							break;
					}
				}
				catch (Exception RingMin_get_ex)
				{
					Log.Add(new LogInfo(axisName, "RingMin_Get", RingMin_get_ex));
				}
				// The cached field is returned even after a caught exception, so a failed read
				// yields whatever the field already held.
				return ringCounter_Min;
			}
			set
			{
				try
				{
					int ret = 0;

					// Device types without a settable counter ignore value. Pulse, cEIP and
					// EtherCAT reset the cache to 0, RTEX leaves it as it is, and each returns
					// before the success check below.
					switch (deviceType)
					{
						case DevType.PCI_Pulse:
							ringCounter_Min = 0;
							return;
						case DevType.cEIP:
							ringCounter_Min = 0;
							return;
						case DevType.RTEX:
							return;
						case DevType.MLink3:
							// Only the minimum changes: the cached enable flag and maximum are
							// sent back as they stand, so whatever those fields hold is written
							// too. Each attempt is logged at ERROR level together with ret.
							ret = MLink3.SafeNativeMethods.CfgSetRingCntr(motInfo.ID, ID, ringCounter_Enable, value, ringCounter_Max);
							Log.Add(new LogInfo(axisName, "CfgSetRingCntr", string.Format("deviceID = {0}. isEnable = {1}. RinMinCntr = {2}. RingMaxCntr = {3}", motInfo.ID, ringCounter_Enable, value, ringCounter_Max), ret, LogLevel.ERROR));
							break;
						case DevType.SSCNET3:
							ret = SSCNET3.SafeNativeMethods.CfgSetRingCntr(motInfo.ID, ID, ringCounter_Enable, value, ringCounter_Max);
							Log.Add(new LogInfo(axisName, "CfgSetRingCntr", string.Format("deviceID = {0}. isEnable = {1}. RinMinCntr = {2}. RingMaxCntr = {3}", motInfo.ID, ringCounter_Enable, value, ringCounter_Max), ret, LogLevel.ERROR));
							break;
						case DevType.MLink2:
							ret = MLink2.SafeNativeMethods.CfgSetRingCntr(motInfo.ID, ID, ringCounter_Enable, value, ringCounter_Max);
							Log.Add(new LogInfo(axisName, "CfgSetRingCntr", string.Format("deviceID = {0}. isEnable = {1}. RinMinCntr = {2}. RingMaxCntr = {3}", motInfo.ID, ringCounter_Enable, value, ringCounter_Max), ret, LogLevel.ERROR));
							break;
						case DevType.EtherCAT:
							ringCounter_Min = 0;
							return;
					}
					// The cache takes the new value only on a zero return. A deviceType not named
					// in the switch leaves ret at 0, so the value is cached with no device call at
					// all.
					if (ret == 0)
					{
						ringCounter_Min = value;
					}
				}
				catch (Exception RingMin_set_ex)
				{
					Log.Add(new LogInfo(axisName, "RingMin_Set", RingMin_set_ex));
				}
			}
		}

 		/// <summary>
 		/// Loads the homing speed pattern from the device into the axisHome* arrays. RTEX, MLink3,
 		/// SSCNET3 and MLink2 keep one setting per phase and fill indexes 0 to 2. The single-call
 		/// devices fill index 0 of each array plus axisHomeWorkSpeed[1], which their logs name
 		/// reverseSpeed or SpecSpeed. Results are only logged, not returned.
 		/// </summary>
 		public void GetHomeSpeed()
		{
			try
			{
				int ret = 0;

				switch (deviceType)
				{
					case DevType.PCI_Pulse:
						ret = CMM.SafeNativeMethods.cmmHomeGetSpeedPattern(ID, ref axisHomeSpeedMode[0], ref axisHomeWorkSpeed[0], ref axisHomeAccSpeed[0], ref axisHomeDecSpeed[0], ref axisHomeWorkSpeed[1]);
						Log.Add(new LogInfo(axisName, "cmmHomeGetSpeedPattern", string.Format("speedMode = {0}. workSpeed = {1}. accel = {2}. decel = {3}. reverseSpeed = {4}",
							axisHomeSpeedMode[0], axisHomeWorkSpeed[0], axisHomeAccSpeed[0], axisHomeDecSpeed[0], axisHomeWorkSpeed[1]), ret, LogLevel.ALL));
						break;
					case DevType.cEIP:
						ret = cEIP.SafeNativeMethods.cemHomeSpeedPattern_Get(ID, ref axisHomeSpeedMode[0], ref axisHomeWorkSpeed[0], ref axisHomeAccSpeed[0], ref axisHomeDecSpeed[0], ref axisHomeWorkSpeed[1]);
						Log.Add(new LogInfo(axisName, "cemHomeSpeedPattern_Get", string.Format("speedMode = {0}. workSpeed = {1}. accel = {2}. decel = {3}. reverseSpeed = {4}",
							axisHomeSpeedMode[0], axisHomeWorkSpeed[0], axisHomeAccSpeed[0], axisHomeDecSpeed[0], axisHomeWorkSpeed[1]), ret, LogLevel.ALL));
						break;
					case DevType.RTEX:
						// Phase k is passed to the device and lands in slot k of every array, so
						// each array needs at least three elements.
						for (int k = 0; k < 3; k++)
						{
							ret = RTEX.SafeNativeMethods.HomeGetSpeedPattern(motInfo.ID, ID, k, ref axisHomeSpeedMode[k], ref axisHomeWorkSpeed[k], ref axisHomeAccSpeed[k], ref axisHomeDecSpeed[k]);
							Log.Add(new LogInfo(axisName, "HomeGetSpeedPattern", string.Format("deviceID = {0}. phaseID = {1}. speedMode = {2}. workSpeed = {3}. accel = {4}. decel = {5}", motInfo.ID, k,
								axisHomeSpeedMode[k], axisHomeWorkSpeed[k], axisHomeAccSpeed[k], axisHomeDecSpeed[k]), ret, LogLevel.ALL));
						}
						break;
					case DevType.MLink3:
						for (int k = 0; k < 3; k++)
						{
							ret = MLink3.SafeNativeMethods.HomeGetSpeedPattern(motInfo.ID, ID, k, ref axisHomeSpeedMode[k], ref axisHomeWorkSpeed[k], ref axisHomeAccSpeed[k], ref axisHomeDecSpeed[k]);
							Log.Add(new LogInfo(axisName, "HomeGetSpeedPattern", string.Format("deviceID = {0}. phaseID = {1}. speedMode = {2}. workSpeed = {3}. accel = {4}. decel = {5}", motInfo.ID, k,
								axisHomeSpeedMode[k], axisHomeWorkSpeed[k], axisHomeAccSpeed[k], axisHomeDecSpeed[k]), ret, LogLevel.ALL));
						}
						break;
					case DevType.SSCNET3:
						for (int k = 0; k < 3; k++)
						{
							ret = SSCNET3.SafeNativeMethods.HomeGetSpeedPattern(motInfo.ID, ID, k, ref axisHomeSpeedMode[k], ref axisHomeWorkSpeed[k], ref axisHomeAccSpeed[k], ref axisHomeDecSpeed[k]);
							Log.Add(new LogInfo(axisName, "HomeGetSpeedPattern", string.Format("deviceID = {0}. phaseID = {1}. speedMode = {2}. workSpeed = {3}. accel = {4}. decel = {5}", motInfo.ID, k,
								axisHomeSpeedMode[k], axisHomeWorkSpeed[k], axisHomeAccSpeed[k], axisHomeDecSpeed[k]), ret, LogLevel.ALL));
						}
						break;
					case DevType.MLink2:
						for (int k = 0; k < 3; k++)
						{
							ret = MLink2.SafeNativeMethods.HomeGetSpeedPattern(motInfo.ID, ID, k, ref axisHomeSpeedMode[k], ref axisHomeWorkSpeed[k], ref axisHomeAccSpeed[k], ref axisHomeDecSpeed[k]);
							Log.Add(new LogInfo(axisName, "HomeGetSpeedPattern", string.Format("deviceID = {0}. phaseID = {1}. speedMode = {2}. workSpeed = {3}. accel = {4}. decel = {5}", motInfo.ID, k,
								axisHomeSpeedMode[k], axisHomeWorkSpeed[k], axisHomeAccSpeed[k], axisHomeDecSpeed[k]), ret, LogLevel.ALL));
						}
						break;
					case DevType.EtherCAT:
						// An EtherCAT slave axis is not read here, so its arrays keep their
						// previous contents. On the master path the status comes back through the
						// last ref argument, not as a return value.
						if(!info.isSlave)
                        {
							EtherCAT.SafeNativeMethods.ecmHomeCfg_GetSpeedPatt(motInfo.ID, ID, ref axisHomeSpeedMode[0], ref axisHomeWorkSpeed[0], ref axisHomeAccSpeed[0], ref axisHomeDecSpeed[0], ref axisHomeWorkSpeed[1], ref ret);
							Log.Add(new LogInfo(axisName, "ecmHomeCfg_GetSpeedPatt", string.Format("netID = {0}. speedMode = {1}. workSpeed = {2}. accel = {3}. decel = {4}. SpecSpeed = {5}",
								motInfo.ID, axisHomeSpeedMode[0], axisHomeWorkSpeed[0], axisHomeAccSpeed[0], axisHomeDecSpeed[0], axisHomeWorkSpeed[1]), ret, LogLevel.ALL));
						}
						break;
					// Slave axes on MLink2, MLink3 and RTEX address the drive by info.nodeID as
					// well as the axis ID. They use the same five-value layout as the single-call
					// devices.
					case DevType.ML2_Slave:
						ret = MLink2.SafeNativeMethods.PmHomeGetSpeedPattern(motInfo.ID, info.nodeID, ID, ref axisHomeSpeedMode[0], ref axisHomeWorkSpeed[0], ref axisHomeAccSpeed[0], ref axisHomeDecSpeed[0], ref axisHomeWorkSpeed[1]);
						Log.Add(new LogInfo(axisName, "PmHomeGetSpeedPattern", string.Format("deviceID = {0}. nodeID = {1}. speedMode = {2}. workSpeed = {3}. accel = {4}. decel = {5}. reverseSpeed = {6}",
							motInfo.ID, info.nodeID, axisHomeSpeedMode[0], axisHomeWorkSpeed[0], axisHomeAccSpeed[0], axisHomeDecSpeed[0], axisHomeWorkSpeed[1]), ret, LogLevel.ALL));
						break;
					case DevType.ML3_Slave:
						ret = MLink3.SafeNativeMethods.PmHomeGetSpeedPattern(motInfo.ID, info.nodeID, ID, ref axisHomeSpeedMode[0], ref axisHomeWorkSpeed[0], ref axisHomeAccSpeed[0], ref axisHomeDecSpeed[0], ref axisHomeWorkSpeed[1]);
						Log.Add(new LogInfo(axisName, "PmHomeGetSpeedPattern", string.Format("deviceID = {0}. nodeID = {1}. speedMode = {2}. workSpeed = {3}. accel = {4}. decel = {5}. reverseSpeed = {6}",
							motInfo.ID, info.nodeID, axisHomeSpeedMode[0], axisHomeWorkSpeed[0], axisHomeAccSpeed[0], axisHomeDecSpeed[0], axisHomeWorkSpeed[1]), ret, LogLevel.ALL));
						break;
					case DevType.RT_Slave:
						ret = RTEX.SafeNativeMethods.PmHomeGetSpeedPattern(motInfo.ID, info.nodeID, ID, ref axisHomeSpeedMode[0], ref axisHomeWorkSpeed[0], ref axisHomeAccSpeed[0], ref axisHomeDecSpeed[0], ref axisHomeWorkSpeed[1]);
						Log.Add(new LogInfo(axisName, "PmHomeGetSpeedPattern", string.Format("deviceID = {0}. nodeID = {1}. speedMode = {2}. workSpeed = {3}. accel = {4}. decel = {5}. reverseSpeed = {6}",
							motInfo.ID, info.nodeID, axisHomeSpeedMode[0], axisHomeWorkSpeed[0], axisHomeAccSpeed[0], axisHomeDecSpeed[0], axisHomeWorkSpeed[1]), ret, LogLevel.ALL));
                        break;
				}
			}
			catch (Exception HomeSpeed_get_ex)
			{
				Log.Add(new LogInfo(axisName, "HomeSpeed_Get", HomeSpeed_get_ex));
			}
		}
		/// <summary>
		/// Writes the axisHome* arrays to the device using the same per-device layout as
		/// GetHomeSpeed. On success it mirrors them into the appHome* arrays, then calls
		/// Axes.AxisHomeSpeedChange. isHomeSpeedChanging is raised for the duration and lowered on
		/// every exit path, including the early slave return and a caught exception.
		/// </summary>
		public void SetHomeSpeed()
		{
			try
			{
				isHomeSpeedChanging = true;

				int ret = 0;
				// Holds each value as it is sent, because the SDO write takes its data by
				// reference.
				float keepSpeed = 0;
				switch (deviceType)
				{
					case DevType.PCI_Pulse:
						ret = CMM.SafeNativeMethods.cmmHomeSetSpeedPattern(ID, axisHomeSpeedMode[0], axisHomeWorkSpeed[0], axisHomeAccSpeed[0], axisHomeDecSpeed[0], axisHomeWorkSpeed[1]);
						Log.Add(new LogInfo(axisName, "cmmHomeSetSpeedPattern", string.Format("speedMode = {0}. workSpeed = {1}. accel = {2}. decel = {3}. reverseSpeed = {4}",
							axisHomeSpeedMode[0], axisHomeWorkSpeed[0], axisHomeAccSpeed[0], axisHomeDecSpeed[0], axisHomeWorkSpeed[1]), ret, LogLevel.ERROR));
						break;
					case DevType.cEIP:
						ret = cEIP.SafeNativeMethods.cemHomeSpeedPattern_Set(ID, axisHomeSpeedMode[0], axisHomeWorkSpeed[0], axisHomeAccSpeed[0], axisHomeDecSpeed[0], axisHomeWorkSpeed[1]);
						Log.Add(new LogInfo(axisName, "cemHomeSpeedPattern_Set", string.Format("speedMode = {0}. workSpeed = {1}. accel = {2}. decel = {3}. reverseSpeed = {4}",
							axisHomeSpeedMode[0], axisHomeWorkSpeed[0], axisHomeAccSpeed[0], axisHomeDecSpeed[0], axisHomeWorkSpeed[1]), ret, LogLevel.ERROR));
						break;
					case DevType.RTEX:
						// Each pass overwrites ret, so the success check after the switch sees
						// only the phase 2 result. Failures on phases 0 and 1 appear only in their
						// log entries.
						for (int k = 0; k < 3; k++)
						{
							ret = RTEX.SafeNativeMethods.HomeSetSpeedPattern(motInfo.ID, ID, k, axisHomeSpeedMode[k], axisHomeWorkSpeed[k], axisHomeAccSpeed[k], axisHomeDecSpeed[k]);
							Log.Add(new LogInfo(axisName, "HomeSetSpeedPattern", string.Format("deviceID = {0}. phaseID = {1}. speedMode = {2}. workSpeed = {3}. accel = {4}. decel = {5}", motInfo.ID, k,
								axisHomeSpeedMode[k], axisHomeWorkSpeed[k], axisHomeAccSpeed[k], axisHomeDecSpeed[k]), ret, LogLevel.ERROR));
						}
						break;
					case DevType.MLink3:
						for (int k = 0; k < 3; k++)
						{
							ret = MLink3.SafeNativeMethods.HomeSetSpeedPattern(motInfo.ID, ID, k, axisHomeSpeedMode[k], axisHomeWorkSpeed[k], axisHomeAccSpeed[k], axisHomeDecSpeed[k]);
							Log.Add(new LogInfo(axisName, "HomeSetSpeedPattern", string.Format("deviceID = {0}. phaseID = {1}. speedMode = {2}. workSpeed = {3}. accel = {4}. decel = {5}", motInfo.ID, k,
								axisHomeSpeedMode[k], axisHomeWorkSpeed[k], axisHomeAccSpeed[k], axisHomeDecSpeed[k]), ret, LogLevel.ERROR));
						}
						break;
					case DevType.SSCNET3:
						for (int k = 0; k < 3; k++)
						{
							ret = SSCNET3.SafeNativeMethods.HomeSetSpeedPattern(motInfo.ID, ID, k, axisHomeSpeedMode[k], axisHomeWorkSpeed[k], axisHomeAccSpeed[k], axisHomeDecSpeed[k]);
							Log.Add(new LogInfo(axisName, "HomeSetSpeedPattern", string.Format("deviceID = {0}. phaseID = {1}. speedMode = {2}. workSpeed = {3}. accel = {4}. decel = {5}", motInfo.ID, k,
								axisHomeSpeedMode[k], axisHomeWorkSpeed[k], axisHomeAccSpeed[k], axisHomeDecSpeed[k]), ret, LogLevel.ERROR));
						}
						break;
					case DevType.MLink2:
						for (int k = 0; k < 3; k++)
						{
							ret = MLink2.SafeNativeMethods.HomeSetSpeedPattern(motInfo.ID, ID, k, axisHomeSpeedMode[k], axisHomeWorkSpeed[k], axisHomeAccSpeed[k], axisHomeDecSpeed[k]);
							Log.Add(new LogInfo(axisName, "HomeSetSpeedPattern", string.Format("deviceID = {0}. phaseID = {1}. speedMode = {2}. workSpeed = {3}. accel = {4}. decel = {5}", motInfo.ID, k,
								axisHomeSpeedMode[k], axisHomeWorkSpeed[k], axisHomeAccSpeed[k], axisHomeDecSpeed[k]), ret, LogLevel.ERROR));
						}
						break;
					case DevType.EtherCAT:
						if (!info.isSlave) //master
                        {
							EtherCAT.SafeNativeMethods.ecmHomeCfg_SetSpeedPatt(motInfo.ID, ID, axisHomeSpeedMode[0], axisHomeWorkSpeed[0], axisHomeAccSpeed[0], axisHomeDecSpeed[0], axisHomeWorkSpeed[1], ref ret);
							Log.Add(new LogInfo(axisName, "ecmHomeCfg_SetSpeedPatt", string.Format("netID = {0}. speedMode = {1}. workSpeed = {2}. accel = {3}. decel = {4}. SpecSpeed = {5}",
								motInfo.ID, axisHomeSpeedMode[0], axisHomeWorkSpeed[0], axisHomeAccSpeed[0], axisHomeDecSpeed[0], axisHomeWorkSpeed[1]), ret, LogLevel.ERROR));
							// A return of -5020 from this call clears connectState for this axis.
							// Because ret is non-zero, the app copy below is also skipped.
							if (ret == -5020) connectState = 0;
						}
						else // Slave
						{
							// A slave with connectState 0 is skipped entirely. The flag is lowered
							// here because this return bypasses the reset at the end, and neither
							// the app copy nor AxisHomeSpeedChange runs.
							if (connectState == 0) { isHomeSpeedChanging = false; return; }
							// The ETS_MC02P drive takes the values as 4-byte floats, and every
							// other servo type takes 4-byte integers. Object indexes shift by
							// 0x0800 per axis on the slave, e.g. indexOnSlave 1 writes 0x6899 and
							// 0x689A.
							switch (info.servoType)
							{
								case Item.ServoType.ETS_MC02P:
									// Work speed 0 goes to subindex 1 and work speed 1 to subindex
									// 2 of the same object. A 1 ms sleep separates consecutive
									// writes.
									keepSpeed = (float)axisHomeWorkSpeed[0]; EtherCAT.EtherCAT_ref.ecSlv_WriteCoeSdo_Float(motInfo.ID, info.physAddr, 0x6099 + (0x0800 * indexOnSlave), 0x01, 0x00, 0x04, ref keepSpeed, ref ret, LogLevel.CMD); Thread.Sleep(1);
									keepSpeed = (float)axisHomeWorkSpeed[1]; EtherCAT.EtherCAT_ref.ecSlv_WriteCoeSdo_Float(motInfo.ID, info.physAddr, 0x6099 + (0x0800 * indexOnSlave), 0x02, 0x00, 0x04, ref keepSpeed, ref ret, LogLevel.CMD); Thread.Sleep(1);
									// Only one acceleration value is written, so deceleration is
									// set equal to it here. The arrays, and the app copy made
									// below, then show the same value for both.
									keepSpeed = (float)axisHomeAccSpeed[0]; axisHomeDecSpeed[0] = axisHomeAccSpeed[0]; EtherCAT.EtherCAT_ref.ecSlv_WriteCoeSdo_Float(motInfo.ID, info.physAddr, 0x609A + (0x0800 * indexOnSlave), 0x00, 0x00, 0x04, ref keepSpeed, ref ret, LogLevel.CMD);
									break;
								default:
									int keepSpeedInt;
									// The (int) casts drop any fractional part before sending,
									// e.g. 12.7 becomes 12.
									keepSpeedInt = (int)axisHomeWorkSpeed[0]; EtherCAT.EtherCAT_ref.ecSlv_WriteCoeSdo(motInfo.ID, info.physAddr, 0x6099 + (0x0800 * indexOnSlave), 0x01, 0x00, 0x04, ref keepSpeedInt, ref ret, LogLevel.CMD); Thread.Sleep(1);
									keepSpeedInt = (int)axisHomeWorkSpeed[1]; EtherCAT.EtherCAT_ref.ecSlv_WriteCoeSdo(motInfo.ID, info.physAddr, 0x6099 + (0x0800 * indexOnSlave), 0x02, 0x00, 0x04, ref keepSpeedInt, ref ret, LogLevel.CMD); Thread.Sleep(1);
									// ret is passed to each write, so whatever the last write
									// leaves there is what the success check below sees.
									keepSpeedInt = (int)axisHomeAccSpeed[0]; axisHomeDecSpeed[0] = axisHomeAccSpeed[0]; EtherCAT.EtherCAT_ref.ecSlv_WriteCoeSdo(motInfo.ID, info.physAddr, 0x609A + (0x0800 * indexOnSlave), 0x00, 0x00, 0x04, ref keepSpeedInt, ref ret, LogLevel.CMD);
									break;
							}
						}
						break;
					case DevType.ML2_Slave:
						ret = MLink2.SafeNativeMethods.PmHomeSetSpeedPattern(motInfo.ID, info.nodeID, ID, axisHomeSpeedMode[0], axisHomeWorkSpeed[0], axisHomeAccSpeed[0], axisHomeDecSpeed[0], axisHomeWorkSpeed[1]);
						Log.Add(new LogInfo(axisName, "PmHomeSetSpeedPattern", string.Format("deviceID = {0}. nodeID = {1}. speedMode = {2}. workSpeed = {3}. accel = {4}. decel = {5}. reverseSpeed = {6}",
							motInfo.ID, info.nodeID, axisHomeSpeedMode[0], axisHomeWorkSpeed[0], axisHomeAccSpeed[0], axisHomeDecSpeed[0], axisHomeWorkSpeed[1]), ret, LogLevel.ERROR));
						break;
					case DevType.ML3_Slave:
						ret = MLink3.SafeNativeMethods.PmHomeSetSpeedPattern(motInfo.ID, info.nodeID, ID, axisHomeSpeedMode[0], axisHomeWorkSpeed[0], axisHomeAccSpeed[0], axisHomeDecSpeed[0], axisHomeWorkSpeed[1]);
						Log.Add(new LogInfo(axisName, "PmHomeSetSpeedPattern", string.Format("deviceID = {0}. nodeID = {1}. speedMode = {2}. workSpeed = {3}. accel = {4}. decel = {5}. reverseSpeed = {6}",
							motInfo.ID, info.nodeID, axisHomeSpeedMode[0], axisHomeWorkSpeed[0], axisHomeAccSpeed[0], axisHomeDecSpeed[0], axisHomeWorkSpeed[1]), ret, LogLevel.ERROR));
						break;
					case DevType.RT_Slave:
						ret = RTEX.SafeNativeMethods.PmHomeSetSpeedPattern(motInfo.ID, info.nodeID, ID, axisHomeSpeedMode[0], axisHomeWorkSpeed[0], axisHomeAccSpeed[0], axisHomeDecSpeed[0], axisHomeWorkSpeed[1]);
						Log.Add(new LogInfo(axisName, "PmHomeSetSpeedPattern", string.Format("deviceID = {0}. nodeID = {1}. speedMode = {2}. workSpeed = {3}. accel = {4}. decel = {5}. reverseSpeed = {6}",
							motInfo.ID, info.nodeID, axisHomeSpeedMode[0], axisHomeWorkSpeed[0], axisHomeAccSpeed[0], axisHomeDecSpeed[0], axisHomeWorkSpeed[1]), ret, LogLevel.ERROR));
						break;
				}

				// On a zero ret, all three slots of each array are copied, even for devices that
				// use only slot 0 and work slot 1.
				if (ret == 0)
				{
					for (int k = 0; k < 3; k++)
					{
						appHomeSpeedMode[k] = axisHomeSpeedMode[k];
						appHomeWorkSpeed[k] = axisHomeWorkSpeed[k];
						appHomeAccSpeed[k] = axisHomeAccSpeed[k];
						appHomeDecSpeed[k] = axisHomeDecSpeed[k];
					}
				}
				// Runs whether or not ret was zero. Only the early slave return or an exception
				// raised before this point skips it.
				Axes.AxisHomeSpeedChange();
			}
			catch (Exception HomeSpeed_set_ex)
			{
				// The exception is logged, not rethrown, and the line after this block still
				// clears isHomeSpeedChanging.
				Log.Add(new LogInfo(axisName, "HomeSpeed_Set", HomeSpeed_set_ex));
			}
			isHomeSpeedChanging = false;
		}
    }
}
