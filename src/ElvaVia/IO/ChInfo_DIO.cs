
/*
 * Base for digital channel wrappers, holding the block link, the global and local channel numbers,
 * the shared errorCode and the custom name. DI and DO subclasses override State, State_L, Logic
 * and Name; in this class they are plain stored properties.
 */
namespace ElvaVia.IO
{
	public class ChInfo_DIO : iChInfo
	{
		#region Instance Field
		protected DevInfo_IO info;

		protected readonly int globalCh = 0;
		protected readonly int localCh = 0;

		protected int errorCode = 0;

		protected string name;

		#endregion

		#region Public Property
		public virtual string Name { get; set; }
		public int Channel
		{
			get { return globalCh; }
		}
		public bool IsVisible { get; set; }
		public Item.IoType IoType { get; set; }

		public virtual bool State { get; set; }

		public virtual bool State_L { get; set; }

		public virtual bool Logic { get; set; }

		int dioMode;
		public int DioMode
		{
			get
			{
				// Every read queries the device and overwrites the cached dioMode.
				dioMode = ElvaVia.ZalmeRex.GetDioMode (info.devInfo.DeviceIndex, info.axisID, globalCh, ref errorCode);
				return dioMode;
			}
			set
			{
				// Reading DioMode here is itself a device query, so the write is skipped when the
				// hardware already holds the requested mode.
				if (DioMode == value)
					return;

				dioMode = value;
				ElvaVia.ZalmeRex.SetDioMode (info.devInfo.DeviceIndex, info.axisID, globalCh, dioMode, ref errorCode);
			}
		}

		#endregion
		public ChInfo_DIO (DevInfo_IO info, int channel)
		{
			this.info = info;
			globalCh = channel;
			// Local index within the block, e.g. chOffset 16 and channel 18 give 2.
			localCh = channel - info.chOffset;
			IoType = info.ioType;
		}
		/// <summary>
		/// Uses the name field, which this class never sets; the DI and DO constructors fill it.
		/// </summary>
		public virtual string GetLogic ()
		{
			return string.Format ("{0}\r\n{1}", name, Logic ? "Logic B" : "Logic A");
		}
	}

}
