/*
 * Describes one block of channels of a single I/O type on a device, and creates the channel
 * wrappers that refer back to it. The constructor turns chOffset and chCount into a list of
 * consecutive global channel numbers. It picks the wrapper class from ioType, and every wrapper
 * gets this object as its source of handle, address, flags and display settings. DioUsage reads
 * device-wide DIO usage through ZalmeRex.
 */
namespace ElvaVia.IO
{
	using System;
	using System.Collections.Generic;

	public class DevInfo_IO
	{
		#region Instance Field
		public readonly Info_Dev devInfo;
		public DevType devType;
		public ushort physAddr = 0;
		public int indexOnIoType;
		/// <summary>
		/// Device 별 AxisID
		/// </summary>
		public int axisID;

		/// <summary>
		/// Device에서 IoType이 차지하는 채널 수
		/// </summary>
		public readonly int chCount;

		/// <summary>
		/// Device에서 IoType이 차지하는 채널 오프셋
		/// </summary>
		public readonly int chOffset;

		/// <summary>
		/// Start number for the CustomCh display types; defaults to chOffset, so those labels match
		/// global numbers until changed.
		/// </summary>
		public int startChNo;

		public IoProperty ioProperty = IoProperty.NONE;

		public List<iChInfo> chList = new List<iChInfo> ();

		public IntPtr hDevice;
		public int indexOnDevice;
		public string name;
		public Item.IoType ioType;
		public Item.IoChannelDisplayType displayType;
		#endregion

		#region Public Field
		public Item.AioMode aioMode;

		public string parentName;
		#endregion

		int dioUsage;

		public DevInfo_IO (Info_Dev devInfo, int chCount, int chOffset, Item.IoType ioType, int axisID = 0, Item.AioMode aioMode = Item.AioMode.Volt)
		{
			this.devInfo = devInfo;
			devType = devInfo.DeviceType;
			this.chCount = chCount;
			this.chOffset = chOffset;
			this.ioType = ioType;
			this.axisID = axisID;
			this.aioMode = aioMode;

			// Example: chOffset 16 and chCount 8 create channels 16 through 23, each with localCh
			// 0 to 7.
			startChNo = chOffset;

			// Channels are built here with this block passed in, so each wrapper reads later
			// changes to its fields; an unlisted ioType leaves chList empty.
			switch (ioType)
			{
				case Item.IoType.DO:
					for (int i = chOffset; i < chOffset + chCount; i++)
						chList.Add (new ChInfo_DO (this, i));
					break;

				case Item.IoType.DI:
					for (int i = chOffset; i < chOffset + chCount; i++)
						chList.Add (new ChInfo_DI (this, i));
					break;

				case Item.IoType.AO:
					for (int i = chOffset; i < chOffset + chCount; i++)
						chList.Add (new ChInfo_AO (this, i, aioMode));
					break;

				case Item.IoType.AI:
					for (int i = chOffset; i < chOffset + chCount; i++)
						chList.Add (new ChInfo_AI (this, i, aioMode));
					break;

				case Item.IoType.COUNTER:
					for (int i = chOffset; i < chOffset + chCount; i++)
						chList.Add (new ChInfo_CNT (this, i));
					break;

				case Item.IoType.PG:
					for (int i = chOffset; i < chOffset + chCount; i++)
						chList.Add (new ChInfo_PG (this, i));
					break;
			}

			// Every channel starts visible.
			chList.ForEach (x => x.IsVisible = true);
		}
		public int DioUsage
		{
			get
			{
				// Each read queries the device and does not update the cached dioUsage.
				return ZalmeRex.GetDioUsage (devInfo.DeviceIndex);
			}
			set
			{
				// The skip compares against the last value set from this object, not the device's
				// current value.
				if (dioUsage == value)
					return;

				dioUsage = value;
				ZalmeRex.SetDioUsage (devInfo.DeviceIndex, dioUsage);
			}
		}
	}
}
