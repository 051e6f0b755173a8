/*
 * Wraps one counter channel so callers can read, clear and configure it the same way on every
 * supported device family. Each property getter or setter switches on the parent block's device
 * type and calls that family's native library, then logs the call. Device types a property does
 * not handle fall through and return the last cached field. The globalCh/localCh pair, the shared
 * errorCode and the cached rpmSingleData tie the properties together: IsAlarm only reflects the
 * record fetched by the most recent CntValue read on a three-channel EtherCAT block.
 */
using System;
using System.Runtime.InteropServices;
using ElvaVia.EtherCAT;

namespace ElvaVia.IO
{
	public class ChInfo_CNT : IDisposable, iChInfo
	{
		#region Instance Field

		/// <summary>
		/// Parent I/O block; supplies the device type, handle, slave address, channel count and
		/// flags that every property switches on.
		/// </summary>
		public DevInfo_IO info;
		protected readonly int globalCh = 0;
		/// <summary>
		/// Channel index relative to the block: channel minus info.chOffset, e.g. offset 8 and
		/// channel 10 give 2.
		/// </summary>
		protected readonly int localCh = 0;

		protected uint cntValue = 0;
		protected int zValue = 0;
		protected int filterFreq = 0;

		protected Item.Edge edgeMode = Item.Edge.Falling;
		protected uint overflowFlag = 0;

		protected int inputMode = 0;
		protected int isResetByZ = 0;

		IntPtr pBuf = IntPtr.Zero;

		/// <summary>
		/// Result of the last native call that returns a status; setters test it after the switch
		/// to decide whether to update their cache.
		/// </summary>
		protected int errorCode = 0;
		/// <summary>
		/// Scratch int for native calls that return a signed count, converted to uint afterwards.
		/// </summary>
		int tempCount = 0;
		/// <summary>
		/// Last record marshalled from the EtherCAT input buffer; CntValue fills it and IsAlarm
		/// reads it.
		/// </summary>
		SafeNativeMethods.RPMData rpmSingleData = new SafeNativeMethods.RPMData ();

		#endregion

		#region Public Property
		public string Name { get; set; }
		public int Channel
		{
			get { return globalCh; }
		}
		public bool IsVisible { get; set; }
		public Item.IoType IoType { get; set; }
		public uint CntValue
		{
			get
			{
				// Every get re-reads hardware; types with no case leave cntValue unchanged.
				switch (info.devInfo.DeviceType)
				{
					case DevType.cEIP:
						errorCode = ElvaVia.cEIP.SafeNativeMethods.cec_Get (globalCh, ref cntValue);
						Log.Add (new LogInfo (Name, "cec_Get", string.Format ("channel = {0}. cntValue = {1}", globalCh, cntValue), errorCode, LogLevel.ALL));
						break;
					case DevType.DAQ_CP:
						// Loads 65535 and converts the read-back as 65535 - read + 1, e.g. a read
						// of 65530 yields 6.
						ElvaVia.CPSD.SafeNativeMethods.WELREDEX_LoadCount (info.hDevice, globalCh, 65535);
						cntValue = 65535 - CPSD.SafeNativeMethods.WELREDEX_ReadCount (info.hDevice, globalCh) + 1;
						Log.Add (new LogInfo (Name, "WELREDEX_ReadCount", string.Format ("channel = {0}. cntValue = {1}", globalCh, cntValue), errorCode, LogLevel.ALL));
						break;
					case DevType.DAQ_SD:
						// An SD block reads either the 32-bit counter or the encoder, chosen by
						// flag; with neither flag nothing is read.
						if (info.ioProperty.HasFlag (IoProperty.Counter_32bit))
						{
							cntValue = CPSD.SafeNativeMethods.WELREDEX_ReadCounter32 (info.hDevice, globalCh);
							Log.Add (new LogInfo (Name, "WELREDEX_ReadCounter32", string.Format ("channel = {0}. cntValue = {1}", globalCh, cntValue), errorCode, LogLevel.ALL));
						}

						else if (info.ioProperty.HasFlag (IoProperty.Counter_Enc))
						{
							cntValue = (uint)ElvaVia.CPSD.SafeNativeMethods.WELREDEX_ENC_Read (info.hDevice, globalCh);
							Log.Add (new LogInfo (Name, "WELREDEX_ENC_Read", string.Format ("channel = {0}. cntValue = {1}", globalCh, cntValue), errorCode, LogLevel.ALL));
						}
						break;
					case DevType.DAQ_LX1:
					case DevType.DAQ_LX2:
						cntValue = LX.SafeNativeMethods.COMILX_ReadCounter32 (info.hDevice, globalCh);
						Log.Add (new LogInfo (Name, "COMILX_ReadCounter32", string.Format ("channel = {0}. cntValue = {1}", globalCh, cntValue), errorCode, LogLevel.ALL));
						break;
					case DevType.DAQ_DX:
						// DX reports through a ref int, so the value goes through tempCount before
						// the uint cast.
						errorCode = DX.SafeNativeMethods.DX_CntGetCount (info.hDevice, globalCh, ref tempCount);
						cntValue = (uint)tempCount;
						break;

					case DevType.EtherCAT:
						// On EtherCAT, chCount selects how the value is fetched: a process-data
						// record for 3-channel blocks, an SDO read for 12-channel blocks.
						switch (info.chCount)
						{

							case 3:
								pBuf = SafeNativeMethods.ecSlv_InPDO_GetBufPtr (info.devInfo.ID, info.physAddr, 0, ref errorCode);
								if (errorCode == 0)
								{
									// Each channel's record starts localCh * 3 bytes into the PDO
									// 0 input buffer, e.g. local channel 2 at byte 6; the record
									// is kept for IsAlarm.
									rpmSingleData = (SafeNativeMethods.RPMData)Marshal.PtrToStructure (pBuf + localCh * 3, rpmSingleData.GetType ());
									cntValue = rpmSingleData.rpmValue;
								}
								Log.Add (new LogInfo (Name, "ecSlv_InPDO_GetBufPtr", string.Format ("netID = {0}. slavePhysAddr = {1}. pdoIndex = 0. pBuf = {2}. cntValue = {3}", info.devInfo.ID, info.physAddr, pBuf, cntValue), errorCode, LogLevel.ALL));
								break;
							case 12:
								// Reads 4 bytes with 0x2030 and localCh + 1 as arguments, so local
								// channel 0 is fetched at 1.
								EtherCAT_ref.ecSlv_ReadCoeSdo (info.devInfo.ID, info.physAddr, 0x2030, localCh + 1, AppState.isComptAccess, 4, ref tempCount, ref errorCode, LogLevel.ALL);
								if (errorCode == 0)
									cntValue = (uint)tempCount;
								break;

						}
						break;
					case DevType.Soft_EtherCAT:
						break;
					case DevType.DAQ_LX:
						break;
					case DevType.CNet:
						break;
				}

				return cntValue;
			}
			// Every branch clears or reloads the counter, so the assigned value is only used by
			// the SD encoder branch.
			set
			{
				switch (info.devInfo.DeviceType)
				{
					case DevType.cEIP:
						errorCode = ElvaVia.cEIP.SafeNativeMethods.cecClearOne (globalCh);
						Log.Add (new LogInfo (Name, "cecClearOne", string.Format ("channel = {0}", globalCh), errorCode, LogLevel.ERROR));
						break;
					case DevType.DAQ_CP:
						ElvaVia.CPSD.SafeNativeMethods.WELREDEX_SetCounter (info.hDevice, globalCh, 3, 0, 1, 65535);
						Log.Add (new LogInfo (Name, "WELREDEX_SetCounter", string.Format ("channel = {0}. 3, 0, 1, 65535", globalCh), errorCode, LogLevel.ERROR));
						break;
					case DevType.DAQ_SD:
						if (info.ioProperty.HasFlag (IoProperty.Counter_32bit))
						{
							CPSD.SafeNativeMethods.WELREDEX_ClearCounter32 (info.hDevice, globalCh);
							Log.Add (new LogInfo (Name, "WELREDEX_ClearCounter32", string.Format ("channel = {0}.", globalCh), errorCode, LogLevel.ERROR));
						}

						else if (info.ioProperty.HasFlag (IoProperty.Counter_Enc))
						{
							cntValue = value;
							ElvaVia.CPSD.SafeNativeMethods.WELREDEX_ENC_Load (info.hDevice, globalCh, (int)cntValue);
							Log.Add (new LogInfo (Name, "WELREDEX_ENC_Load", string.Format ("channel = {0}. cntValue = {1}", globalCh, cntValue), errorCode, LogLevel.ERROR));
						}
						break;
					case DevType.DAQ_LX1:
					case DevType.DAQ_LX2:
						LX.SafeNativeMethods.COMILX_ClearCounter32 (info.hDevice, globalCh);
						Log.Add (new LogInfo (Name, "COMILX_ClearCounter32", string.Format ("channel = {0}.", globalCh), errorCode, LogLevel.ERROR));
						break;
					case DevType.DAQ_DX:
						errorCode = DX.SafeNativeMethods.DX_CntClear (info.hDevice, globalCh);
						Log.Add (new LogInfo (Name, "DX_CntClear", string.Format ("channel = {0}", globalCh), errorCode, LogLevel.ERROR));
						break;
					case DevType.DAQ_LX:
						break;
					case DevType.CNet:
						break;
				}
				// The cache is zeroed whenever errorCode reads 0 here, including for branches that
				// leave errorCode from an earlier call.
				if (errorCode == 0)
					cntValue = 0;
			}
		}
		/// <summary>
		/// Index (Z) value; only SD blocks with the encoder flag talk to hardware, all other cases
		/// return or keep the cached field.
		/// </summary>
		public int ZValue
		{
			get
			{
				switch (info.devInfo.DeviceType)
				{
					case DevType.DAQ_SD:
						if (info.ioProperty.HasFlag (IoProperty.Counter_Enc))
						{
							zValue = ElvaVia.CPSD.SafeNativeMethods.WELREDEX_ENC_ReadZ (info.hDevice, globalCh);
							Log.Add (new LogInfo (Name, "WELREDEX_ENC_ReadZ", string.Format ("channel = {0}. zValue = {1}", globalCh, zValue), errorCode, LogLevel.ALL));
						}
						break;

				}
				return zValue;

			}
			set
			{
				switch (info.devInfo.DeviceType)
				{
					case DevType.DAQ_SD:
						if (info.ioProperty.HasFlag (IoProperty.Counter_Enc))
						{
							zValue = value;
							ElvaVia.CPSD.SafeNativeMethods.WELREDEX_ENC_LoadZ (info.hDevice, globalCh, zValue);
							Log.Add (new LogInfo (Name, "WELREDEX_ENC_LoadZ", string.Format ("channel = {0}. zValue = {1}", globalCh, zValue), errorCode, LogLevel.ERROR));
						}
						break;
				}
			}
		}
		/// <summary>
		/// Filter frequency is supported on cEIP and DX; other types return the cached value.
		/// </summary>
		public int FilterFreq
		{
			get
			{
				switch (info.devInfo.DeviceType)
				{
					case DevType.cEIP:
						errorCode = ElvaVia.cEIP.SafeNativeMethods.cecFilterFreq_Get (globalCh, ref filterFreq);
						Log.Add (new LogInfo (Name, "cecFilterFreq_Get", string.Format ("channel = {0}. filterFreq = {1}", globalCh, filterFreq), errorCode, LogLevel.ERROR));
						break;
					case DevType.DAQ_DX:
						errorCode = DX.SafeNativeMethods.DX_CntGetFilter (info.hDevice, globalCh, ref filterFreq);
						Log.Add (new LogInfo (Name, "DX_CntGetFilter", string.Format ("channel = {0}. filterFreq = {1}", globalCh, filterFreq), errorCode, LogLevel.ERROR));
						break;
				}
				return filterFreq;
			}
			set
			{
				switch (info.devInfo.DeviceType)
				{
					case DevType.cEIP:
						errorCode = ElvaVia.cEIP.SafeNativeMethods.cecFilterFreq_Set (globalCh, value);
						Log.Add (new LogInfo (Name, "cecFilterFreq_Set", string.Format ("channel = {0}. filterFreq = {1}", globalCh, value), errorCode, LogLevel.ERROR));
						break;
					case DevType.DAQ_DX:
						errorCode = DX.SafeNativeMethods.DX_CntSetFilter (info.hDevice, globalCh, value);
						Log.Add (new LogInfo (Name, "DX_CntSetFilter", string.Format ("channel = {0}. filterFreq = {1}", globalCh, value), errorCode, LogLevel.ERROR));
						break;
				}
				// The new frequency is cached only when errorCode is 0 after the switch.
				if (errorCode == 0)
					filterFreq = value;
			}
		}
		public Item.Edge EdgeMode
		{
			get
			{

				switch (info.devInfo.DeviceType)
				{
					case DevType.cEIP:
						{
							uint chosenEdge = 0;
							errorCode = ElvaVia.cEIP.SafeNativeMethods.cecEdgeOne_Get (globalCh, ref chosenEdge);
							// The device's raw edge code is cast directly to Item.Edge, so the two
							// must share numbering.
							edgeMode = (Item.Edge)chosenEdge;
							Log.Add (new LogInfo (Name, "cecEdgeOne_Get", string.Format ("channel = {0}. edgeMode = {1}", globalCh, edgeMode), errorCode, LogLevel.ERROR));
						}
						break;


				}
				return edgeMode;
			}
			set
			{
				switch (info.devInfo.DeviceType)
				{
					case DevType.cEIP:
						errorCode = ElvaVia.cEIP.SafeNativeMethods.cecEdgeOne_Set (globalCh, (uint)value);
						Log.Add (new LogInfo (Name, "cecEdgeOne_Set", string.Format ("channel = {0}. edgeMode = {1}", globalCh, value), errorCode, LogLevel.ERROR));
						break;

				}
				if (errorCode == 0)
					edgeMode = value;

			}
		}
		public uint OverflowFlag
		{
			get
			{
				switch (info.devInfo.DeviceType)
				{
					case DevType.cEIP:
						errorCode = ElvaVia.cEIP.SafeNativeMethods.cecOverflowFlagGetOne (globalCh, ref overflowFlag);
						Log.Add (new LogInfo (Name, "cecOverflowFlagGetOne", string.Format ("channel = {0}. overflowFlag = {1}", globalCh, overflowFlag), errorCode, LogLevel.ERROR));
						break;

				}
				return overflowFlag;
			}
			// Assigning any value clears the overflow flag; the value itself is ignored.
			set
			{
				switch (info.devInfo.DeviceType)
				{
					case DevType.cEIP:
						errorCode = ElvaVia.cEIP.SafeNativeMethods.cecOverflowFlagClearOne (globalCh);
						Log.Add (new LogInfo (Name, "cecOverflowFlagClearOne", string.Format ("channel = {0}", globalCh), errorCode, LogLevel.ERROR));
						break;

				}
				if (errorCode == 0)
					overflowFlag = 0;

			}
		}
		/// <summary>
		/// True only on a 3-channel EtherCAT block whose last marshalled record has isAlarm == 1;
		/// it reads no hardware itself.
		/// </summary>
		public bool IsAlarm
		{
			get
			{
				if (info.devInfo.DeviceType == DevType.EtherCAT && info.chCount == 3)
					return rpmSingleData.isAlarm == 1;
				else
					return false;
			}
		}
		/// <summary>
		/// InputMode and IsResetByZ are sent together through one configuration call, so setting
		/// either reapplies the cached value of the other; neither checks the device type.
		/// </summary>
		public int InputMode
		{
			get { return inputMode; }
			set
			{
				inputMode = value;
				CPSD.SafeNativeMethods.WELREDEX_ENC_Config (info.hDevice, globalCh, inputMode, isResetByZ);
				Log.Add (new LogInfo (Name, "WELREDEX_ENC_Config", string.Format ("channel : {0}, inputMode : {1}. bResetByZ : {2}", globalCh, (Item.EncInputMode_501)inputMode, isResetByZ), errorCode, LogLevel.ERROR));
			}
		}
		public int IsResetByZ
		{
			get { return isResetByZ; }
			set
			{
				isResetByZ = value;
				CPSD.SafeNativeMethods.WELREDEX_ENC_Config (info.hDevice, globalCh, inputMode, isResetByZ);
				Log.Add (new LogInfo (Name, "WELREDEX_ENC_Config", string.Format ("channel : {0}, inputMode : {1}. bResetByZ : {2}", globalCh, (Item.EncInputMode_501)inputMode, isResetByZ), errorCode, LogLevel.ERROR));
			}
		}
		#endregion

		#region Constructor
		public ChInfo_CNT (DevInfo_IO info, int channel)
		{
			this.info = info;
			globalCh = channel;
			// Example: chOffset 8 and channel 10 give localCh 2.
			localCh = channel - info.chOffset;
			IoType = info.ioType;

			Name = string.Format ("Ch {0}", channel);
		}
		#endregion

		#region IDisposable Interface Method
		public void Dispose ()
		{
			Dispose (true);
			GC.SuppressFinalize (this);
		}
		/// <summary>
		/// Only resets the buffer pointer field; the same path runs from Dispose and from the
		/// finalizer.
		/// </summary>
		protected virtual void Dispose (bool disposing)
		{
			pBuf = IntPtr.Zero;
		}
		#endregion

		#region Destructor
		~ChInfo_CNT ()
		{
			Dispose (false);
		}
		#endregion
	}
}
