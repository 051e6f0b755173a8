/*
 * Reads and writes per-axis MIO configuration values by sending each request to the native driver
 * that matches deviceType, and keeps the last known value in a backing field. The four typed
 * properties wrap fixed property IDs: getters save the cached value into a *_prv field, let the
 * driver write the new value into the backing field by ref, and log a SETUPCHANGE entry only when
 * the value changed. Setters call the driver, log the return code, and update the cache only when
 * that code is 0. MioState_Get and MioState_Set do the same round trip for any raw property ID,
 * without caching. Exceptions are caught and logged, not rethrown.
 */
using System;

using Driver_CMM = ElvaVia.CMM.SafeNativeMethods;
using Driver_cEIP = ElvaVia.cEIP.SafeNativeMethods;
using Driver_RTEX = ElvaVia.RTEX.SafeNativeMethods;
using Driver_MLink3 = ElvaVia.MLink3.SafeNativeMethods;
using Driver_SSCNET3 = ElvaVia.SSCNET3.SafeNativeMethods;
using Driver_MLink2 = ElvaVia.MLink2.SafeNativeMethods;
using Device_Ethercat = ElvaVia.EtherCAT.EtherCAT_ref;

namespace ElvaVia
{
	/// <summary>
	/// 축 정보 관리 클래스.
	/// </summary>
	public partial class Info_Axis : IDisposable
	{
		#region PropXXX
		/// <summary>
		/// 2번 래치 신호의 입력 소스. (System.0, External.1, API.2)
		/// </summary>
		public int LTC2_Source
		{
			// Returns the cached source_LTC2 after refreshing it from the driver; for device types
			// not in the switch, no call is made and the old cached value comes back unchanged.
			get
			{
				try
				{
					int iRet = 0;
					// The snapshot must be taken before the driver call, because the call
					// overwrites source_LTC2 by ref; the comparison below needs the old value to
					// detect a change.
					source_LTC2_prv = source_LTC2;
					// Only pulse, cEIP and the three *_Slave bus types handle this property;
					// master bus types fall through with nothing read.
					switch (deviceType)
					{
						case DevType.PCI_Pulse:
							iRet = Driver_CMM.cmmCfgGetMioProperty(ID, 12, ref source_LTC2);
							// Logs only on change, so repeated polling of an unchanged value
							// writes no log entries; e.g. 0 → 1 logs "propVal = 0 → 1" once, and
							// later reads of 1 log nothing.
							if (source_LTC2_prv != source_LTC2) Log.Add(new LogInfo(axisName, nameof(Driver_CMM.cmmCfgGetMioProperty), $"propID = cmLTC_LTC2SRC. propVal = {source_LTC2_prv} → {source_LTC2}", iRet, LogLevel.SETUPCHANGE));
							break;
						case DevType.cEIP:
							iRet = Driver_cEIP.cemCfgMioProperty_Get(ID, 12, ref source_LTC2);
							if (source_LTC2_prv != source_LTC2) Log.Add(new LogInfo(axisName, nameof(Driver_CMM.cmmCfgGetMioProperty), $"propID = cmLTC_LTC2SRC. propVal = {source_LTC2_prv} → {source_LTC2}", iRet, LogLevel.SETUPCHANGE));
							break;
						// Slave-type drivers address the axis by board (motInfo.ID), network node
						// (info.nodeID) and axis ID, while pulse and cEIP take the axis ID alone.
						case DevType.ML2_Slave:
							iRet = Driver_MLink2.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 12, ref source_LTC2);
							if (source_LTC2_prv != source_LTC2) Log.Add(new LogInfo(axisName, nameof(Driver_MLink2.PmCfgGetMioProperty), $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. propID = PM_LTC_LTC2SRC. propVal = {source_LTC2_prv} → {source_LTC2}", iRet, LogLevel.SETUPCHANGE));
							break;
						case DevType.ML3_Slave:
							iRet = Driver_MLink3.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 12, ref source_LTC2);
							if (source_LTC2_prv != source_LTC2) Log.Add(new LogInfo(axisName, nameof(Driver_MLink3.PmCfgGetMioProperty), $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. propID = PM_LTC_LTC2SRC. propVal = {source_LTC2_prv} → {source_LTC2}", iRet, LogLevel.SETUPCHANGE));
							break;
						case DevType.RT_Slave:
							iRet = Driver_RTEX.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 12, ref source_LTC2);
							if (source_LTC2_prv != source_LTC2) Log.Add(new LogInfo(axisName, nameof(Driver_RTEX.PmCfgGetMioProperty), $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. propID = PM_LTC_LTC2SRC. propVal = {source_LTC2_prv} → {source_LTC2}", iRet, LogLevel.SETUPCHANGE));
							break;
					}
				}
				catch (Exception ex) { Log.Add(new LogInfo(axisName, $"{nameof(MioState_Get)}(cmLTC_LTC2SRC)", ex)); }
				// iRet is used only in the log text, so a failed read still returns whatever the
				// backing field holds after the call.
				return source_LTC2;
			}
			// Writes the latch source to the driver; the cached field changes only on a zero
			// return code, so a rejected write leaves the getter's cache at the previous value.
			set
			{
				try
				{
					int iRet = 0;
					// iRet starts at 0, so for a device type not in this switch nothing is
					// written, yet the check after the switch still sees 0 and caches the value.
					switch (deviceType)
					{
						case DevType.PCI_Pulse:
							// Every handled case logs its call and return code with
							// LogLevel.ERROR, whether or not the call succeeded.
							iRet = Driver_CMM.cmmCfgSetMioProperty(ID, 12, value);
							Log.Add(new LogInfo(axisName, nameof(Driver_CMM.cmmCfgSetMioProperty), $"propID = cmLTC_LTC2SRC. propVal = {value}", iRet, LogLevel.ERROR));
							break;
						case DevType.cEIP:
							iRet = Driver_cEIP.cemCfgMioProperty_Set(ID, 12, value);
							Log.Add(new LogInfo(axisName, nameof(Driver_cEIP.cemCfgMioProperty_Set), $"propID = LTC_LTC2SRC. propVal = {value}", iRet, LogLevel.ERROR));
							break;
						case DevType.ML2_Slave:
							iRet = Driver_MLink2.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 12, value);
							Log.Add(new LogInfo(axisName, nameof(Driver_MLink2.PmCfgSetMioProperty), $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. propID = PM_LTC_LTC2SRC. propVal = {value}", iRet, LogLevel.ERROR));
							break;
						case DevType.ML3_Slave:
							iRet = Driver_MLink3.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 12, value);
							Log.Add(new LogInfo(axisName, nameof(Driver_MLink3.PmCfgSetMioProperty), $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. propID = PM_LTC_LTC2SRC. propVal = {value}", iRet, LogLevel.ERROR));
							break;
						case DevType.RT_Slave:
							iRet = Driver_RTEX.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 12, value);
							Log.Add(new LogInfo(axisName, nameof(Driver_RTEX.PmCfgSetMioProperty), $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. propID = PM_LTC_LTC2SRC. propVal = {value}", iRet, LogLevel.ERROR));
							break;
					}
					// Updating the cache only on success keeps source_LTC2 in step with what the
					// driver accepted.
					if (iRet == 0) { source_LTC2 = value; }
				}
				catch (Exception ex) { Log.Add(new LogInfo(axisName, $"{nameof(MioState_Set)}(LTC2SRC)", ex)); }
			}
		}

		/// <summary>
		/// 원점 신호의 논리. (N.O.0, N.C.1)
		/// </summary>
		public int ORG_Logic
		{
			// Reads the origin input logic through the widest set of drivers in this file,
			// including master bus types that use a different property ID.
			get
			{
				try
				{
					int iRet = 0;
					// The previous value is saved first because each driver call below overwrites
					// logic_ORG through its ref argument.
					logic_ORG_prv = logic_ORG;
					switch (deviceType)
					{
						case DevType.PCI_Pulse:
							iRet = Driver_CMM.cmmCfgGetMioProperty(ID, 13, ref logic_ORG);
							if (logic_ORG_prv != logic_ORG) Log.Add(new LogInfo(axisName, nameof(Driver_CMM.cmmCfgGetMioProperty), $"propID = cmORG_LOGIC. propVal = {logic_ORG_prv} → {logic_ORG}", iRet, LogLevel.SETUPCHANGE));
							break;
						case DevType.cEIP:
							iRet = Driver_cEIP.cemCfgMioProperty_Get(ID, 13, ref logic_ORG);
							if (logic_ORG_prv != logic_ORG) Log.Add(new LogInfo(axisName, nameof(Driver_cEIP.cemCfgMioProperty_Get), $"propID = cemORG_LOGIC. propVal = {logic_ORG_prv} → {logic_ORG}", iRet, LogLevel.SETUPCHANGE));
							break;
						// Master bus drivers (RTEX, MLink3, SSCNET3, MLink2) take only board and
						// axis ID and use property ID 2, which their log text labels ORG_LOGIC, in
						// place of the 13 used by the pulse, cEIP and slave drivers.
						case DevType.RTEX:
							iRet = Driver_RTEX.CfgGetMioProperty(motInfo.ID, ID, 2, ref logic_ORG);
							if (logic_ORG_prv != logic_ORG) Log.Add(new LogInfo(axisName, nameof(Driver_RTEX.CfgGetMioProperty), $"deviceID = {motInfo.ID}. propID = ORG_LOGIC. propVal = {logic_ORG_prv} → {logic_ORG}", iRet, LogLevel.SETUPCHANGE));
							break;
						case DevType.MLink3:
							iRet = Driver_MLink3.CfgGetMioProperty(motInfo.ID, ID, 2, ref logic_ORG);
							if (logic_ORG_prv != logic_ORG) Log.Add(new LogInfo(axisName, nameof(Driver_MLink3.CfgGetMioProperty), $"deviceID = {motInfo.ID}. propID = ORG_LOGIC. propVal = {logic_ORG_prv} → {logic_ORG}", iRet, LogLevel.SETUPCHANGE));
							break;
						case DevType.SSCNET3:
							iRet = Driver_SSCNET3.CfgGetMioProperty(motInfo.ID, ID, 2, ref logic_ORG);
							if (logic_ORG_prv != logic_ORG) Log.Add(new LogInfo(axisName, nameof(Driver_SSCNET3.CfgGetMioProperty), $"deviceID = {motInfo.ID}. propID = ORG_LOGIC. propVal = {logic_ORG_prv} → {logic_ORG}", iRet, LogLevel.SETUPCHANGE));
							break;
						case DevType.MLink2:
							iRet = Driver_MLink2.CfgGetMioProperty(motInfo.ID, ID, 2, ref logic_ORG);
							if (logic_ORG_prv != logic_ORG) Log.Add(new LogInfo(axisName, nameof(Driver_MLink2.CfgGetMioProperty), $"deviceID = {motInfo.ID}. propID = ORG_LOGIC. propVal = {logic_ORG_prv} → {logic_ORG}", iRet, LogLevel.SETUPCHANGE));
							break;
						case DevType.ML2_Slave:
							iRet = Driver_MLink2.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 13, ref logic_ORG);
							if (logic_ORG_prv != logic_ORG) Log.Add(new LogInfo(axisName, nameof(Driver_MLink2.PmCfgGetMioProperty), $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. propID = PM_ORG_LOGIC. propVal = {logic_ORG_prv} → {logic_ORG}", iRet, LogLevel.SETUPCHANGE));
							break;
						case DevType.ML3_Slave:
							iRet = Driver_MLink3.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 13, ref logic_ORG);
							if (logic_ORG_prv != logic_ORG) Log.Add(new LogInfo(axisName, nameof(Driver_MLink3.PmCfgGetMioProperty), $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. propID = PM_ORG_LOGIC. propVal = {logic_ORG_prv} → {logic_ORG}", iRet, LogLevel.SETUPCHANGE));
							break;
						case DevType.RT_Slave:
							iRet = Driver_RTEX.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 13, ref logic_ORG);
							if (logic_ORG_prv != logic_ORG) Log.Add(new LogInfo(axisName, nameof(Driver_RTEX.PmCfgGetMioProperty), $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. propID = PM_ORG_LOGIC. propVal = {logic_ORG_prv} → {logic_ORG}", iRet, LogLevel.SETUPCHANGE));
							break;
					}
				}
				catch (Exception ex) { Log.Add(new LogInfo(axisName, $"{nameof(MioState_Get)}(ORG_Logic)", ex)); }
				// EtherCAT has no case in this getter, so for that device type the cached value
				// set by the setter is returned without a read.
				return logic_ORG;
			}
			// Writes the origin logic through the driver for the current device type; EtherCAT is
			// handled only here, through a CoE SDO write, not through a MIO property call.
			set
			{
				try
				{
					int iRet = 0;
					switch (deviceType)
					{
						case DevType.PCI_Pulse:
							iRet = Driver_CMM.cmmCfgSetMioProperty(ID, 13, value);
							Log.Add(new LogInfo(axisName, nameof(Driver_CMM.cmmCfgSetMioProperty), $"propID = cmORG_LOGIC. propVal = {value}", iRet, LogLevel.ERROR));
							break;
						case DevType.cEIP:
							iRet = Driver_cEIP.cemCfgMioProperty_Set(ID, 13, value);
							Log.Add(new LogInfo(axisName, nameof(Driver_cEIP.cemCfgMioProperty_Set), $"propID = cemORG_LOGIC. propVal = {value}", iRet, LogLevel.ERROR));
							break;
						case DevType.RTEX:
							iRet = Driver_RTEX.CfgSetMioProperty(motInfo.ID, ID, 2, value);
							Log.Add(new LogInfo(axisName, nameof(Driver_RTEX.CfgSetMioProperty), $"deviceID = {motInfo.ID}. propID = ORG_LOGIC. propVal = {value}", iRet, LogLevel.ERROR));
							break;
						case DevType.MLink3:
							iRet = Driver_MLink3.CfgSetMioProperty(motInfo.ID, ID, 2, value);
							Log.Add(new LogInfo(axisName, nameof(Driver_MLink3.CfgSetMioProperty), $"deviceID = {motInfo.ID}. propID = ORG_LOGIC. propVal = {value}", iRet, LogLevel.ERROR));
							break;
						case DevType.SSCNET3:
							iRet = Driver_SSCNET3.CfgSetMioProperty(motInfo.ID, ID, 2, value);
							Log.Add(new LogInfo(axisName, nameof(Driver_SSCNET3.CfgSetMioProperty), $"deviceID = {motInfo.ID}. propID = ORG_LOGIC. propVal = {value}", iRet, LogLevel.ERROR));
							break;
						case DevType.MLink2:
							iRet = Driver_MLink2.CfgSetMioProperty(motInfo.ID, ID, 2, value);
							Log.Add(new LogInfo(axisName, nameof(Driver_MLink2.CfgSetMioProperty), $"deviceID = {motInfo.ID}. propID = ORG_LOGIC. propVal = {value}", iRet, LogLevel.ERROR));
							break;
						// For EtherCAT the value goes to the slave's object dictionary, and this
						// case adds no log entry of its own.
						case DevType.EtherCAT:
							// When info.isSlave is false nothing is written, iRet stays 0, and the
							// value is still cached below.
							if (info.isSlave)
							{
								int propVal = value;
								// The object index is 0x2000 plus indexOnSlave times
								// pdoIndexOffset, so each axis on a multi-axis slave gets its own
								// index; e.g. indexOnSlave 2 with an offset of 0x800 gives 0x3000.
								// Sub-index 3 is used, and iRet receives the result by ref.
								Device_Ethercat.ecSlv_WriteCoeSdo(motInfo.ID, info.physAddr, 0x2000 + indexOnSlave * pdoIndexOffset, 3, 0, 1, ref propVal, ref iRet, LogLevel.CMD);
								// On this return code the axis is marked disconnected and the
								// setter returns at once, skipping the cache update at the end.
								if (iRet == -5020)
								{
									connectState = 0;
									return;
								}
							}
							break;
						case DevType.ML2_Slave:
							iRet = Driver_MLink2.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 13, value);
							Log.Add(new LogInfo(axisName, nameof(Driver_MLink2.PmCfgSetMioProperty), $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. propID = PM_ORG_LOGIC. propVal = {value}", iRet, LogLevel.ERROR));
							break;
						case DevType.ML3_Slave:
							iRet = Driver_MLink3.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 13, value);
							Log.Add(new LogInfo(axisName, nameof(Driver_MLink3.PmCfgSetMioProperty), $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. propID = PM_ORG_LOGIC. propVal = {value}", iRet, LogLevel.ERROR));
							break;
						case DevType.RT_Slave:
							iRet = Driver_RTEX.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 13, value);
							Log.Add(new LogInfo(axisName, nameof(Driver_RTEX.PmCfgSetMioProperty), $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. propID = PM_ORG_LOGIC. propVal = {value}", iRet, LogLevel.ERROR));
							break;
					}
					// Caching only on a zero return keeps logic_ORG matching the last value the
					// driver or slave accepted.
					if (iRet == 0) logic_ORG = value;
				}
				catch (Exception ex) { Log.Add(new LogInfo(axisName, $"{nameof(MioState_Set)}(ORG_Logic)", ex)); }
			}
		}

		/// <summary>
		/// STA 연결 모드. (disable.0, LTC/ZSP.1, PCS.3)
		/// </summary>
		public int STA_Mode
		{
			// Refreshes mode_STA from the driver using property ID 18; only the pulse, cEIP and
			// slave bus types are read, and others return the cached value.
			get
			{
				try
				{
					int iRet = 0;
					mode_STA_prv = mode_STA;
					switch (deviceType)
					{
						case DevType.PCI_Pulse:
							iRet = Driver_CMM.cmmCfgGetMioProperty(ID, 18, ref mode_STA);
							if (mode_STA_prv != mode_STA) Log.Add(new LogInfo(axisName, nameof(Driver_CMM.cmmCfgGetMioProperty), $"propID = cmSTA_MODE. propVal = {mode_STA_prv} → {mode_STA}", iRet, LogLevel.SETUPCHANGE));
							break;
						case DevType.cEIP:
							iRet = Driver_cEIP.cemCfgMioProperty_Get(ID, 18, ref mode_STA);
							if (mode_STA_prv != mode_STA) Log.Add(new LogInfo(axisName, nameof(Driver_CMM.cmmCfgGetMioProperty), $"propID = STA_MODE. propVal = {mode_STA_prv} → {mode_STA}", iRet, LogLevel.SETUPCHANGE));
							break;
						case DevType.ML2_Slave:
							iRet = Driver_MLink2.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 18, ref mode_STA);
							if (mode_STA_prv != mode_STA) Log.Add(new LogInfo(axisName, nameof(Driver_MLink2.PmCfgGetMioProperty), $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. propID = PM_STA_MODE. propVal = {mode_STA_prv} → {mode_STA}", iRet, LogLevel.SETUPCHANGE));
							break;
						case DevType.ML3_Slave:
							iRet = Driver_MLink3.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 18, ref mode_STA);
							if (mode_STA_prv != mode_STA) Log.Add(new LogInfo(axisName, nameof(Driver_MLink3.PmCfgGetMioProperty), $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. propID = PM_STA_MODE. propVal = {mode_STA_prv} → {mode_STA}", iRet, LogLevel.SETUPCHANGE));
							break;
						case DevType.RT_Slave:
							iRet = Driver_RTEX.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 18, ref mode_STA);
							if (mode_STA_prv != mode_STA) Log.Add(new LogInfo(axisName, nameof(Driver_RTEX.PmCfgGetMioProperty), $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. propID = PM_STA_MODE. propVal = {mode_STA_prv} → {mode_STA}", iRet, LogLevel.SETUPCHANGE));
							break;
					}
				}
				catch (Exception ex) { Log.Add(new LogInfo(axisName, $"{nameof(MioState_Get)}(PM_STA_MODE)", ex)); }
				// The returned value comes from the ref write or the earlier cache; a failing iRet
				// does not change what is returned.
				return mode_STA;
			}
			// Sends the STA connection mode to the driver with property ID 18 and caches it only
			// on a zero return.
			set
			{
				try
				{
					int iRet = 0;
					switch (deviceType)
					{
						case DevType.PCI_Pulse:
							iRet = Driver_CMM.cmmCfgSetMioProperty(ID, 18, value);
							Log.Add(new LogInfo(axisName, nameof(Driver_CMM.cmmCfgSetMioProperty), $"propID = cmSTA_MODE. propVal = {value}", iRet, LogLevel.ERROR));
							break;
						case DevType.cEIP:
							iRet = Driver_cEIP.cemCfgMioProperty_Set(ID, 18, value);
							Log.Add(new LogInfo(axisName, nameof(Driver_cEIP.cemCfgMioProperty_Set), $"propID = STA_MODE. propVal = {value}", iRet, LogLevel.ERROR));
							break;
						case DevType.ML2_Slave:
							iRet = Driver_MLink2.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 18, value);
							Log.Add(new LogInfo(axisName, nameof(Driver_MLink2.PmCfgSetMioProperty), $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. propID = PM_STA_MODE. propVal = {value}", iRet, LogLevel.ERROR));
							break;
						case DevType.ML3_Slave:
							iRet = Driver_MLink3.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 18, value);
							Log.Add(new LogInfo(axisName, nameof(Driver_MLink3.PmCfgSetMioProperty), $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. propID = PM_STA_MODE. propVal = {value}", iRet, LogLevel.ERROR));
							break;
						case DevType.RT_Slave:
							iRet = Driver_RTEX.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 18, value);
							Log.Add(new LogInfo(axisName, nameof(Driver_RTEX.PmCfgSetMioProperty), $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. propID = PM_STA_MODE. propVal = {value}", iRet, LogLevel.ERROR));
							break;
					}
					// For device types outside the switch, iRet is still 0 here, so mode_STA takes
					// the new value without any driver write.
					if (iRet == 0)
					{
						mode_STA = value;
					}
				}
				catch (Exception ex) { Log.Add(new LogInfo(axisName, $"{nameof(MioState_Set)}(PM_STA_MODE)", ex)); }
			}
		}

		/// <summary>
		/// STA 트리거 방식. (disable.0, Level.1, Pulse.2)
		/// </summary>
		public int STA_Trigger
		{
			// Same read pattern as STA_Mode but with property ID 19, which the log text labels
			// STA_TRG.
			get
			{
				try
				{
					int iRet = 0;
					trigger_STA_prv = trigger_STA;
					switch (deviceType)
					{
						case DevType.PCI_Pulse:
							iRet = Driver_CMM.cmmCfgGetMioProperty(ID, 19, ref trigger_STA);
							if (trigger_STA_prv != trigger_STA) Log.Add(new LogInfo(axisName, nameof(Driver_CMM.cmmCfgGetMioProperty), $"propID = cmSTA_TRG. propVal = {trigger_STA_prv} → {trigger_STA}", iRet, LogLevel.SETUPCHANGE));
							break;
						case DevType.cEIP:
							iRet = Driver_cEIP.cemCfgMioProperty_Get(ID, 19, ref trigger_STA);
							if (trigger_STA_prv != trigger_STA) Log.Add(new LogInfo(axisName, nameof(Driver_CMM.cmmCfgGetMioProperty), $"propID = STA_TRG. propVal = {trigger_STA_prv} → {trigger_STA}", iRet, LogLevel.SETUPCHANGE));
							break;
						case DevType.ML2_Slave:
							iRet = Driver_MLink2.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 19, ref trigger_STA);
							if (trigger_STA_prv != trigger_STA) Log.Add(new LogInfo(axisName, nameof(Driver_MLink2.PmCfgGetMioProperty), $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. propID = PM_STA_TRG. propVal = {trigger_STA_prv} → {trigger_STA}", iRet, LogLevel.SETUPCHANGE));
							break;
						case DevType.ML3_Slave:
							iRet = Driver_MLink3.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 19, ref trigger_STA);
							if (trigger_STA_prv != trigger_STA) Log.Add(new LogInfo(axisName, nameof(Driver_MLink3.PmCfgGetMioProperty), $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. propID = PM_STA_TRG. propVal = {trigger_STA_prv} → {trigger_STA}", iRet, LogLevel.SETUPCHANGE));
							break;
						case DevType.RT_Slave:
							iRet = Driver_RTEX.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, 19, ref trigger_STA);
							if (trigger_STA_prv != trigger_STA) Log.Add(new LogInfo(axisName, nameof(Driver_RTEX.PmCfgGetMioProperty), $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. propID = PM_STA_TRG. propVal = {trigger_STA_prv} → {trigger_STA}", iRet, LogLevel.SETUPCHANGE));
							break;
					}
				}
				catch (Exception ex) { Log.Add(new LogInfo(axisName, $"{nameof(MioState_Get)}(STA_TRG)", ex)); }
				// Returns trigger_STA as the driver left it, or the earlier cache if an exception
				// was caught.
				return trigger_STA;
			}
			// Writes the STA trigger method with property ID 19; the cache follows the driver only
			// when the call returns 0.
			set
			{
				try
				{
					int iRet = 0;
					switch (deviceType)
					{
						case DevType.PCI_Pulse:
							iRet = Driver_CMM.cmmCfgSetMioProperty(ID, 19, value);
							Log.Add(new LogInfo(axisName, nameof(Driver_CMM.cmmCfgSetMioProperty), $"propID = cmSTA_TRG. propVal = {value}", iRet, LogLevel.ERROR));
							break;
						case DevType.cEIP:
							iRet = Driver_cEIP.cemCfgMioProperty_Set(ID, 19, value);
							Log.Add(new LogInfo(axisName, nameof(Driver_cEIP.cemCfgMioProperty_Set), $"propID = STA_TRG. propVal = {value}", iRet, LogLevel.ERROR));
							break;
						case DevType.ML2_Slave:
							iRet = Driver_MLink2.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 19, value);
							Log.Add(new LogInfo(axisName, nameof(Driver_MLink2.PmCfgSetMioProperty), $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. propID = PM_STA_TRG. propVal = {value}", iRet, LogLevel.ERROR));
							break;
						case DevType.ML3_Slave:
							iRet = Driver_MLink3.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 19, value);
							Log.Add(new LogInfo(axisName, nameof(Driver_MLink3.PmCfgSetMioProperty), $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. propID = PM_STA_TRG. propVal = {value}", iRet, LogLevel.ERROR));
							break;
						case DevType.RT_Slave:
							iRet = Driver_RTEX.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, 19, value);
							Log.Add(new LogInfo(axisName, nameof(Driver_RTEX.PmCfgSetMioProperty), $"deviceID = {motInfo.ID}. nodeID = {info.nodeID}. propID = PM_STA_TRG. propVal = {value}", iRet, LogLevel.ERROR));
							break;
					}
					// A non-zero driver code leaves trigger_STA unchanged, so the next get
					// compares against the last accepted value.
					if (iRet == 0)
					{
						trigger_STA = value;
					}
				}
				catch (Exception ex) { Log.Add(new LogInfo(axisName, $"{nameof(MioState_Set)}(STA_TRG)", ex)); }
			}
		}
		#endregion

		#region MioState_Get / MioState_Set
		/// <summary>
		/// 축의 MIO 속성 값을 읽습니다. (reads one MIO property of this axis)
		/// </summary>
		public int MioState_Get(int propID)
		{
			// propVal starts at 0 and is what the caller gets back if the device type is not
			// handled or the driver call throws, so a result of 0 cannot be told apart from a
			// failure.
			int propVal = 0;
			try
			{
				int iRet = 0;
				// Supports only the same five device types as the typed LTC2, STA mode and STA
				// trigger properties; propID is passed straight through with no mapping, so the
				// caller must use the ID the target driver expects.
				switch (deviceType)
				{
					case DevType.PCI_Pulse: iRet = Driver_CMM.cmmCfgGetMioProperty(ID, propID, ref propVal); break;
					case DevType.cEIP: iRet = Driver_cEIP.cemCfgMioProperty_Get(ID, propID, ref propVal); break;
					case DevType.ML2_Slave: iRet = Driver_MLink2.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, propID, ref propVal); break;
					case DevType.ML3_Slave: iRet = Driver_MLink3.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, propID, ref propVal); break;
					case DevType.RT_Slave: iRet = Driver_RTEX.PmCfgGetMioProperty(motInfo.ID, info.nodeID, ID, propID, ref propVal); break;
				}
				// Logged at LogLevel.ALL on every call, together with the driver return code,
				// which is not otherwise reported to the caller.
				Log.Add(new LogInfo(axisName, nameof(MioState_Get), $"propID = {propID}. propVal = {propVal}", iRet, LogLevel.ALL));
			}
			catch (Exception ex) { Log.Add(new LogInfo(axisName, $"{nameof(MioState_Get)}({propID})", ex)); }
			// No cached field is touched here, so the typed properties' backing fields and their
			// change logging do not see values read through this method.
			return propVal;
		}

		/// <summary>
		/// 축의 MIO 속성 값을 설정합니다. (sets one MIO property of this axis)
		/// </summary>
		public bool MioState_Set(int propID, int propVal)
		{
			// iRet starts at -1 so that a device type not handled in the switch returns false
			// instead of success; e.g. DevType.RTEX ends with iRet -1 and the method returns
			// false.
			int iRet = -1;
			try
			{
				// The driver receives the raw propID and propVal; writing one of the typed
				// properties' IDs here bypasses their cached backing fields.
				switch (deviceType)
				{
					case DevType.PCI_Pulse: iRet = Driver_CMM.cmmCfgSetMioProperty(ID, propID, propVal); break;
					case DevType.cEIP: iRet = Driver_cEIP.cemCfgMioProperty_Set(ID, propID, propVal); break;
					case DevType.ML2_Slave: iRet = Driver_MLink2.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, propID, propVal); break;
					case DevType.ML3_Slave: iRet = Driver_MLink3.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, propID, propVal); break;
					case DevType.RT_Slave: iRet = Driver_RTEX.PmCfgSetMioProperty(motInfo.ID, info.nodeID, ID, propID, propVal); break;
				}
				// Logs each attempt with its return code at LogLevel.ERROR; if the call throws,
				// only the catch entry is written.
				Log.Add(new LogInfo(axisName, nameof(MioState_Set), $"propID = {propID}. propVal = {propVal}", iRet, LogLevel.ERROR));
			}
			catch (Exception ex) { Log.Add(new LogInfo(axisName, $"{nameof(MioState_Set)}({propID})", ex)); }
			// true only when a driver returned 0; an exception leaves iRet at its last value, -1
			// if the driver never returned.
			return iRet == 0;
		}
		#endregion
	}
}
