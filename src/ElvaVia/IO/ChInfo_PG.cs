/*
 * Represents one pulse-generator channel, currently backed only by the DX library. The constructor
 * reads the configured frequency, duty and count once. Later reads of ActualFrequency, Inverse and
 * IsActive query the device again, and the frequency read also overwrites the cached duty and
 * count. On failure each read returns the last good value and logs only when the previous read
 * succeeded, so a run of errors logs once. Because isErrorNone starts false, a failure before any
 * success is not logged. SetupFrequency, Duty and Number only change local fields.
 */
using ElvaVia.DX;

namespace ElvaVia.IO
{
	public class ChInfo_PG : iChInfo
	{
		#region Instance Field
		protected bool canRead;
		/// <summary>
		/// Tracks whether the last read succeeded so a run of failures logs once.
		/// </summary>
		protected bool isErrorNone;
		public DevInfo_IO info;
		protected readonly int globalCh = 0;
		protected readonly int localCh = 0;

		protected int errorCode = 0;

		protected double setupFrequency = 0.0;
		protected double actualFrequency = 0.0;
		protected int duty = 0;
		protected int inverse = 0;
		protected int number = 0;
		private bool isActive = false;
		#endregion

		#region Public Property
		public string Name { get; set; }
		public int Channel
		{
			get { return globalCh; }
		}
		public bool IsVisible { get; set; }
		public Item.IoType IoType { get; set; }

		/// <summary>
		/// Plain cached values; assigning them does not reach the device.
		/// </summary>
		public double SetupFrequency { get { return setupFrequency; } set { setupFrequency = value; } }

		public int Duty { get { return duty; } set { duty = value; } }

		public int Number { get { return number; } set { number = value; } }

		public double ActualFrequency
		{
			get
			{
				switch (info.devType)
				{
					case DevType.DAQ_DX:
						// Also refreshes duty and number, replacing anything assigned to Duty or
						// Number since.
						errorCode = DX.SafeNativeMethods.DX_PgGetConfig (info.hDevice, globalCh, ref actualFrequency, ref duty, ref number);
						break;
				}

				// Non-DX blocks leave errorCode from the previous call, so success here depends on
				// that.
				if (errorCode == 0)
				{
					canRead = true;
					isErrorNone = true;
				}
				else
				{
					if (isErrorNone)
					{
						isErrorNone = false;
						Log.Add (new LogInfo (Name, "Frequency Read", errorCode, LogLevel.ALL));
					}
				}

				return actualFrequency;
			}
		}

		public int Inverse
		{
			get
			{
				switch (info.devType)
				{
					case DevType.DAQ_DX:
						errorCode = DX.SafeNativeMethods.DX_PgGetInverse (info.hDevice, globalCh, ref inverse);
						break;
				}

				if (errorCode == 0)
				{
					canRead = true;
					isErrorNone = true;
				}
				else
				{
					if (isErrorNone)
					{
						isErrorNone = false;
						Log.Add (new LogInfo (Name, "Inverse Read", errorCode, LogLevel.ERROR));
					}
				}

				return inverse;
			}
			set
			{
				switch (info.devType)
				{
					case DevType.DAQ_DX:
						errorCode = DX.SafeNativeMethods.DX_PgSetInverse (info.hDevice, globalCh,value);
						break;
				}
				// Logs old → new and updates the cache whether or not the native call succeeded.
				Log.Add (new LogInfo (Name, string.Format ("Inverse Changed : {0} → {1}  - ", inverse, value), errorCode, LogLevel.ERROR));
				inverse = value;
			}
		}

		public bool IsActive
		{
			get
			{
				int state=0;

				switch (info.devType)
				{
					case DevType.DAQ_DX:
						errorCode = DX.SafeNativeMethods.DX_PgIsActive(info.hDevice, globalCh, ref state);
						break;
				}

				if (errorCode == 0)
				{
					// isActive is updated only on success; on error the previous value is
					// returned.
					isActive = (state == 1) ? true : false;
					canRead = true;
					isErrorNone = true;
				}
				else
				{
					if (isErrorNone)
					{
						isErrorNone = false;
						Log.Add (new LogInfo (Name, "IsActive Read", errorCode, LogLevel.ALL));
					}
				}

				return isActive;
			}
		}
		
		#endregion
		public ChInfo_PG (DevInfo_IO info, int channel)
		{
			this.info = info;
			globalCh = channel;
			localCh = channel - info.chOffset;

			Name = string.Format ("PG_{0}", channel);

			switch (info.devType)
			{
				case DevType.DAQ_DX:
					// Seeds setupFrequency, duty and number from the device's current
					// configuration; the status code is ignored.
					SafeNativeMethods.DX_PgGetConfig (info.hDevice, channel, ref setupFrequency, ref duty, ref number);
					break;
			}
		}
	}
}
