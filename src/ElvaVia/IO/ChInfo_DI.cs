/*
 * Represents one digital input channel on top of the shared channel base. State, State_L and Logic
 * each query the device through ZalmeRex on every access. State and Logic address the channel by
 * axis ID and global channel, while State_L addresses it by slave physical address and local
 * channel. Name and GetLogic build the label from the block's display type, using a global, local
 * or custom-start channel number in decimal or hex. GetLogic also asks the device for the logic
 * setting and adds it on a second line.
 */
using System.Runtime;

namespace ElvaVia.IO
{
	public class ChInfo_DI : ChInfo_DIO
	{
		#region Instance Field
		int diLogic = 0;
		#endregion

		#region Public Property
		public override bool State
		{
			// Every read goes to the device; nothing is cached.
			get { return ZalmeRex.DiGetOne (info.devInfo.DeviceIndex, info.axisID, globalCh, ref errorCode); }
		}

		public override bool State_L
		{
			get { return ZalmeRex.DiGetOne_L (info.devInfo.DeviceIndex, info.physAddr, localCh, ref errorCode); }
		}

		public override bool Logic
		{
			get { return ZalmeRex.DiGetLogicOne (info.devInfo.DeviceIndex, info.axisID, globalCh, ref errorCode); }
			// diLogic is updated only when the native call reports errorCode 0.
			set
			{
				ZalmeRex.DiSetLogicOne (info.devInfo.DeviceIndex, info.axisID, globalCh, value, ref errorCode);
				if (errorCode == 0)
					diLogic = value ? 1 : 0;
			}
		}

		/// <summary>
		/// Visual Display Method이 Custome인 경우 Name 사용
		/// </summary>
		public override string Name
		{
			get
			{
				// Custom returns the stored name; Dec_Global and any unlisted type fall to the
				// default global decimal label.
				switch (info.displayType)
				{
					case Item.IoChannelDisplayType.Custom:
						return name;

					case Item.IoChannelDisplayType.Dec_Local:
						return string.Format ("DI {0}", localCh);

					case Item.IoChannelDisplayType.Hex_Global:
						return string.Format ("DI {0:X}", globalCh);

					case Item.IoChannelDisplayType.Hex_Local:
						return string.Format ("DI {0:X}", localCh);

					case Item.IoChannelDisplayType.Dec_CustomCh:
						// Numbers from the block's startChNo, e.g. startChNo 100 and localCh 3
						// give "DI 103".
						return string.Format ("DI {0}", info.startChNo + localCh);

					case Item.IoChannelDisplayType.Hex_CustomCh:
						return string.Format ("DI {0:X}", info.startChNo + localCh);

					case Item.IoChannelDisplayType.Dec_Global:
					default:
						// Example: globalCh 26 shows as "DI 26", or "DI 1A" under Hex_Global.
						return string.Format ("DI {0}", globalCh);
				}
			}
			set
			{
				name = value;
			}
		}

		#endregion

		#region Constructor
		public ChInfo_DI (DevInfo_IO info, int channel) : base (info, channel)
		{
			// Initial custom name; it only shows when the display type is Custom.
			name = string.Format ("DI {0}", channel);
		}
		#endregion

		#region Public Method
		/// <summary>
		/// Reads Logic from the device on each call, so one label costs one native read.
		/// </summary>
		public override string GetLogic ()
		{
			// Visual Display Method에 따라 Name format 적용
			switch (info.displayType)
			{
				case Item.IoChannelDisplayType.Custom:
					return string.Format ("{0}\r\n{1}", name, Logic ? "Logic B" : "Logic A");

				case Item.IoChannelDisplayType.Dec_Local:
					return string.Format ("DI {0}\r\n{1}", localCh, Logic ? "Logic B" : "Logic A");

				case Item.IoChannelDisplayType.Hex_Global:
					return string.Format ("DI {0:X}\r\n{1}", globalCh, Logic ? "Logic B" : "Logic A");

				case Item.IoChannelDisplayType.Hex_Local:
					return string.Format ("DI {0:X}\r\n{1}", localCh, Logic ? "Logic B" : "Logic A");

				case Item.IoChannelDisplayType.Dec_CustomCh:
					return string.Format ("DI {0}\r\n{1}", info.startChNo + localCh, Logic ? "Logic B" : "Logic A");

				case Item.IoChannelDisplayType.Hex_CustomCh:
					return string.Format ("DI {0:X}\r\n{1}", info.startChNo + localCh, Logic ? "Logic B" : "Logic A");

				case Item.IoChannelDisplayType.Dec_Global:
				default:
					return string.Format ("DI {0}\r\n{1}", globalCh, Logic ? "Logic B" : "Logic A");
			}
		}
		#endregion
	}

}
