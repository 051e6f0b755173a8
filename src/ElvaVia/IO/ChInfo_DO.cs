/*
 * Represents one digital output channel, adding read and write of its state and logic. On
 * EtherCAT_CMC blocks the state is a bitmask struct read from and written back to the memory that
 * info.hDevice points at, one bit per global channel. Every other device type goes through
 * ZalmeRex by axis ID and global channel, and State_L uses slave address and local channel
 * instead. Name and GetLogic build labels from the block's display type. Driver-output blocks get
 * a plain "Bit n" label with no logic line.
 */
using System.Runtime.InteropServices;
using ElvaVia.EtherCAT;

namespace ElvaVia.IO
{
	public class ChInfo_DO : ChInfo_DIO
	{
		#region Instance Field
		int doState = 0;
		int doLogic = 0;

		DioState_CMC dioState_CMC = new DioState_CMC ();

		#endregion

		#region Public Property
		public override bool State
		{
			get
			{
				switch (info.devType)
				{
					case DevType.EtherCAT_CMC:
						dioState_CMC = (DioState_CMC)Marshal.PtrToStructure (info.hDevice, typeof (DioState_CMC));
						// Bit globalCh of the mask is the channel state, e.g. state 0x0A and
						// globalCh 3 give 1.
						doState = (dioState_CMC.state >> globalCh) & 1;
						Log.Add (new LogInfo (name, "ecdoGetMulti", string.Format ("netID = {0}. iniChannel = {1}. numChannel = 1. state = {2}", info.devInfo.ID, globalCh, doState), errorCode, LogLevel.ALL));
						return (doState == 1);

					default:
						return ElvaVia.ZalmeRex.DoGetOne (info.devInfo.DeviceIndex, info.axisID, globalCh, ref errorCode);
				}
			}
			set
			{
				switch (info.devType)
				{
					case DevType.EtherCAT_CMC:
						// Read-modify-write: the struct is re-read first so other channels' bits
						// are kept when this one changes.
						dioState_CMC = (DioState_CMC)Marshal.PtrToStructure (info.hDevice, typeof (DioState_CMC));
						// Example for globalCh 3: true ORs in 0x0008, false ANDs with 0xFFF7.
						if (value)
							dioState_CMC.state |= (ushort)(1 << globalCh);
						else
							dioState_CMC.state &= (ushort)(~(1 << globalCh));

						// Writes the whole struct back over the same memory, without releasing the
						// old contents.
						Marshal.StructureToPtr (dioState_CMC, info.hDevice, false);
						Log.Add (new LogInfo (name, "ecdoPutOne", string.Format ("netID = {0}. channel = {1}. state = {2}", info.devInfo.ID, globalCh, value), errorCode, LogLevel.ALL));

						break;
					default:
						ElvaVia.ZalmeRex.DoPutOne (info.devInfo.DeviceIndex, info.axisID, globalCh, value, ref errorCode);
						break;
				}
				// doState follows the request only when errorCode is 0 after the switch; the CMC
				// branch does not set errorCode.
				if (errorCode == 0)
				{
					doState = value ? 1 : 0;
				}
			}
		}
		public override bool State_L
		{
			get { return ZalmeRex.DoGetOne_L (info.devInfo.DeviceIndex, info.physAddr, localCh, ref errorCode); }
			set
			{
				ZalmeRex.DoPutOne_L (info.devInfo.DeviceIndex, info.physAddr, localCh, value, ref errorCode);
				if (errorCode == 0)
					doState = value ? 1 : 0;

			}
		}
		public override bool Logic
		{
			get { return ZalmeRex.DoGetLogicOne (info.devInfo.DeviceIndex, info.axisID, globalCh, ref errorCode); }
			set
			{
				ZalmeRex.DoSetLogicOne (info.devInfo.DeviceIndex, info.axisID, globalCh, value, ref errorCode);
				if (errorCode == 0)
					doLogic = value ? 1 : 0;
			}
		}

		public override string Name
		{
			get
			{
				// Unlike DI, Custom and any unlisted type share the default and return the stored
				// name, which starts as "DO {channel}".
				switch (info.displayType)
				{
					case Item.IoChannelDisplayType.Dec_Global:
						return string.Format ("DO {0}", globalCh);

					case Item.IoChannelDisplayType.Dec_Local:
						return string.Format ("DO {0}", localCh);

					case Item.IoChannelDisplayType.Hex_Global:
						return string.Format ("DO {0:X}", globalCh);

					case Item.IoChannelDisplayType.Hex_Local:
						return string.Format ("DO {0:X}", localCh);

					case Item.IoChannelDisplayType.Dec_CustomCh:
						// Example: startChNo 100 and localCh 3 give "DO 103".
						return string.Format ("DO {0}", info.startChNo + localCh);

					case Item.IoChannelDisplayType.Hex_CustomCh:
						return string.Format ("DO {0:X}", info.startChNo + localCh);

					case Item.IoChannelDisplayType.Custom:
					default:
						return name;
				}
			}

			set
			{
				name = value;
			}
		}
		#endregion

		#region Constructor
		public ChInfo_DO (DevInfo_IO info, int channel) : base (info, channel)
		{
			name = string.Format ("DO {0}", channel);
		}
		#endregion

		#region Public Method
		public override string GetLogic ()
		{
			// Blocks flagged DriverDO get only the bit number and skip the Logic read entirely.
			if (info.ioProperty.HasFlag (IoProperty.DriverDO))
			{
				return string.Format ("Bit {0}", globalCh);
			}
			else
			{
				switch (info.displayType)
				{
					case Item.IoChannelDisplayType.Dec_Global:
						return string.Format ("DO {0}\r\n{1}", globalCh, Logic ? "Logic B" : "Logic A");

					case Item.IoChannelDisplayType.Dec_Local:
						return string.Format ("DO {0}\r\n{1}", localCh, Logic ? "Logic B" : "Logic A");

					case Item.IoChannelDisplayType.Hex_Global:
						return string.Format ("DO {0:X}\r\n{1}", globalCh, Logic ? "Logic B" : "Logic A");

					case Item.IoChannelDisplayType.Hex_Local:
						return string.Format ("DO {0:X}\r\n{1}", localCh, Logic ? "Logic B" : "Logic A");

					case Item.IoChannelDisplayType.Dec_CustomCh:
						return string.Format ("DO {0}\r\n{1}", info.startChNo + localCh, Logic ? "Logic B" : "Logic A");

					case Item.IoChannelDisplayType.Hex_CustomCh:
						return string.Format ("DO {0:X}\r\n{1}", info.startChNo + localCh, Logic ? "Logic B" : "Logic A");

					case Item.IoChannelDisplayType.Custom:
					default:
						// Every non-driver branch reads Logic from the device to choose the second
						// line.
						return string.Format ("{0}\r\n{1}", name, Logic ? "Logic B" : "Logic A");
				}
			}
		}
		#endregion
	}

}
