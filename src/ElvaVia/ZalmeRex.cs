/*
 * Finds which motion and I/O boards and daemons are installed, loads them into a shared static
 * device list, and tracks which device is selected. GetInstalledDeviceList scans Windows PnP
 * entities through WMI, matches their subsystem codes against List.moduleList, confirms each
 * board's driver with CheckDriverInstall, then adds rows for running daemon processes. DeviceLoad
 * parses the lookup tables if needed, runs that scan once, calls the per-type loaders that fill
 * devices, and selects the first device through the Device setter. That setter copies the selected
 * device's axis and option data into Axes and Item and raises deviceNumberChangeEvent. The Gn*
 * methods send one driver call to the matching native library by DeviceType and log it.
 */
using ElvaVia;
using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using System.Threading;
using System.Management;

namespace ElvaVia
{
    public static partial class ZalmeRex
    {
        /// <summary>
        /// Backing list for Devices, filled by the per-type loaders; the two properties return this
        /// same list instance.
        /// </summary>
        internal static List<Info_Dev> devices = new List<Info_Dev>();

        /// <summary>
        /// Current selection; it stays null until the Device setter is first assigned, so Motion
        /// throws a NullReferenceException before then.
        /// </summary>
        static Info_Dev currentDevice;
        /// <summary>
        /// Holds the device that was selected before the latest change, as copied in the Device
        /// setter.
        /// </summary>
        static Info_Dev prvDevice;
        /// <summary>
        /// Each row is a module table row whose index 2 holds a DevType name; daemon rows use empty
        /// strings for the first two cells. It stays null until the first scan, and DeviceLoad
        /// scans only while it is null, so seeing newly installed hardware needs an explicit
        /// GetInstalledDeviceList call.
        /// </summary>
        public static List<string[]> installedDevList;
        /// <summary>
        /// True while the Device setter applies a new selection, but only when devices is
        /// non-empty; it is reset to false before the setter returns.
        /// </summary>
        public static bool isDevNumberChanging = false;
        public static class DeviceLoadOption
        {
            public static int isDeviceReset = 0;
            public static int nodeCountForScan = 2;
            public static uint nodeScanTimeOut = 80;
            public static bool isAllNet = false;
            public static bool isDioDevLoadOnPulse = true;
            public static bool motionIoVisible = false;
            public static bool isDioLoaded = false;
        }

        #region library function

        /// <summary>
        /// Returns true only when errorCode ends as 0. For cEIP, EtherCAT or any type not listed,
        /// no call is made, so the result depends on the errorCode value the caller passed in.
        /// </summary>
        public static bool GnResetComm(int deviceIndex, ref int errorCode)
        {
            try
            {
                // An out-of-range deviceIndex throws here; the catch then indexes Devices with the
                // same value and throws again, so the exception leaves this method.
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.cEIP:
                        break;
                    case DevType.RTEX:
                        errorCode = ElvaVia.RTEX.SafeNativeMethods.GnResetComm(Devices[deviceIndex].ID);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(ElvaVia.RTEX.SafeNativeMethods.GnResetComm), $"deviceID = {Devices[deviceIndex].ID}", errorCode));
                        break;
                    case DevType.MLink3:
                        errorCode = ElvaVia.MLink3.SafeNativeMethods.GnResetComm(Devices[deviceIndex].ID);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(ElvaVia.MLink3.SafeNativeMethods.GnResetComm), $"deviceID = {Devices[deviceIndex].ID}", errorCode));
                        break;
                    case DevType.SSCNET3:
                        errorCode = ElvaVia.SSCNET3.SafeNativeMethods.GnResetComm(Devices[deviceIndex].ID);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(ElvaVia.SSCNET3.SafeNativeMethods.GnResetComm), $"deviceID = {Devices[deviceIndex].ID}", errorCode));
                        break;
                    case DevType.MLink2:
                        errorCode = ElvaVia.MLink2.SafeNativeMethods.GnResetComm(Devices[deviceIndex].ID);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(ElvaVia.MLink2.SafeNativeMethods.GnResetComm), $"deviceID = {Devices[deviceIndex].ID}", errorCode));
                        break;
                    case DevType.EtherCAT:
                        break;
                }
            }
            catch (Exception ex)
            {
                // The same RTEX method name is logged whatever the device type is.
                Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(ElvaVia.RTEX.SafeNativeMethods.GnResetComm), ex));
                return false;
            }
            return errorCode == 0 ? true : false;
        }

        /// <summary>
        /// Forwards isReset unchanged to the library of the device's type and returns true only for
        /// errorCode 0. Types outside the four cases leave errorCode as passed in.
        /// </summary>
        public static bool GnResetFW(int deviceIndex, int isReset, ref int errorCode)
        {
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.RTEX:
                        errorCode = ElvaVia.RTEX.SafeNativeMethods.AdvFwSystemReset(Devices[deviceIndex].ID, isReset);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(ElvaVia.RTEX.SafeNativeMethods.AdvFwSystemReset), $"deviceID = {Devices[deviceIndex].ID}. isReset = {isReset}", errorCode));
                        break;
                    case DevType.MLink3:
                        errorCode = ElvaVia.MLink3.SafeNativeMethods.AdvFwSystemReset(Devices[deviceIndex].ID, isReset);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(ElvaVia.MLink3.SafeNativeMethods.AdvFwSystemReset), $"deviceID = {Devices[deviceIndex].ID}. isReset = {isReset}", errorCode));
                        break;
                    case DevType.SSCNET3:
                        errorCode = ElvaVia.SSCNET3.SafeNativeMethods.AdvFwSystemReset(Devices[deviceIndex].ID, isReset);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(ElvaVia.SSCNET3.SafeNativeMethods.AdvFwSystemReset), $"deviceID = {Devices[deviceIndex].ID}. isReset = {isReset}", errorCode));
                        break;
                    case DevType.MLink2:
                        errorCode = ElvaVia.MLink2.SafeNativeMethods.AdvFwSystemReset(Devices[deviceIndex].ID, isReset);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(ElvaVia.MLink2.SafeNativeMethods.AdvFwSystemReset), $"deviceID = {Devices[deviceIndex].ID}. isReset = {isReset}", errorCode));
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(ElvaVia.RTEX.SafeNativeMethods.AdvFwSystemReset), ex));
                return false;
            }
            return errorCode == 0 ? true : false;
        }

        /// <summary>
        /// Reads the first motion entry without checks, so a device with an empty motionList throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static int GnGetAxisCount(int deviceIndex)
        {
            return devices[deviceIndex].motionList[0].AxisCount;
        }

        /// <summary>
        /// Replaces axisList with a new array of the axis IDs of the first motion entry, in list
        /// order, and returns AxisCount. The array length comes from axisList, while the returned
        /// value comes from AxisCount.
        /// </summary>
        public static int GetGetAxisList(int deviceIndex, ref int[] axisList)
        {
            List<int> data = new List<int>();
            foreach (var item in devices[deviceIndex].motionList[0].axisList)
                data.Add(item.ID);
            axisList = data.ToArray();
            return devices[deviceIndex].motionList[0].AxisCount;
        }


        /// <summary>
        /// On success axisMapMask holds the value the native call wrote; its value is logged after
        /// the call, so the log line shows the returned mask.
        /// </summary>
        public static bool GnGetAxisMapMask(int deviceIndex, ref int axisMapMask, ref int errorCode)
        {
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.RTEX:
                        errorCode = ElvaVia.RTEX.SafeNativeMethods.GnGetAxisMap(Devices[deviceIndex].ID, ref axisMapMask);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(ElvaVia.RTEX.SafeNativeMethods.GnGetAxisMap), $"deviceID = {Devices[deviceIndex].ID}. axisMapMask = {axisMapMask}", errorCode));
                        break;
                    case DevType.MLink3:
                        errorCode = ElvaVia.MLink3.SafeNativeMethods.GnGetAxisMap(Devices[deviceIndex].ID, ref axisMapMask);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(ElvaVia.MLink3.SafeNativeMethods.GnGetAxisMap), $"deviceID = {Devices[deviceIndex].ID}. axisMapMask = {axisMapMask}", errorCode));
                        break;
                    case DevType.SSCNET3:
                        errorCode = ElvaVia.SSCNET3.SafeNativeMethods.GnGetAxisMap(Devices[deviceIndex].ID, ref axisMapMask);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(ElvaVia.SSCNET3.SafeNativeMethods.GnGetAxisMap), $"deviceID = {Devices[deviceIndex].ID}. axisMapMask = {axisMapMask}", errorCode));
                        break;
                    case DevType.MLink2:
                        errorCode = ElvaVia.MLink2.SafeNativeMethods.GnGetAxisMap(Devices[deviceIndex].ID, ref axisMapMask);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(ElvaVia.MLink2.SafeNativeMethods.GnGetAxisMap), $"deviceID = {Devices[deviceIndex].ID}. axisMapMask = {axisMapMask}", errorCode));
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(ElvaVia.RTEX.SafeNativeMethods.GnGetAxisMap), ex));
                return false;
            }
            return errorCode == 0 ? true : false;
        }

        /// <summary>
        /// The RTEX and MLink3 branches log at ERROR level even when the call succeeds, while
        /// MLink2 logs at the default level.
        /// </summary>
        public static bool GnGetNodeInfo(int deviceIndex, int axisID, ref NEMO_Def.SafeNativeMethods.SlaveInfo slaveInfo, ref int errorCode)
        {
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.RTEX:
                        errorCode = ElvaVia.RTEX.SafeNativeMethods.GnGetNodeInfo(Devices[deviceIndex].ID, axisID, ref slaveInfo);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(ElvaVia.RTEX.SafeNativeMethods.GnGetNodeInfo), $"deviceID = {Devices[deviceIndex].ID}. slaveInfo.nNumModule = {slaveInfo.nNumModule}. slaveInfo.nSlaveType = {slaveInfo.nSlaveType}", errorCode, LogLevel.ERROR));
                        break;
                    case DevType.MLink3:
                        errorCode = ElvaVia.MLink3.SafeNativeMethods.GnGetNodeInfo(Devices[deviceIndex].ID, axisID, ref slaveInfo);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(ElvaVia.MLink3.SafeNativeMethods.GnGetNodeInfo), $"deviceID = {Devices[deviceIndex].ID}. slaveInfo.nNumModule = {slaveInfo.nNumModule}. slaveInfo.nSlaveType = {slaveInfo.nSlaveType}", errorCode, LogLevel.ERROR));
                        break;
                    case DevType.SSCNET3:
                        // No native call and no log entry are made; errorCode -1 makes the method
                        // return false.
                        errorCode = -1; //Not Supported
                        break;
                    case DevType.MLink2:
                        errorCode = ElvaVia.MLink2.SafeNativeMethods.GnGetNodeInfo(Devices[deviceIndex].ID, axisID, ref slaveInfo);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(ElvaVia.MLink2.SafeNativeMethods.GnGetNodeInfo), $"deviceID = {Devices[deviceIndex].ID}. slaveInfo.nNumModule = {slaveInfo.nNumModule}. slaveInfo.nSlaveType = {slaveInfo.nSlaveType}", errorCode));
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(ElvaVia.RTEX.SafeNativeMethods.GnGetNodeInfo), ex));
                return false;
            }
            return errorCode == 0 ? true : false;
        }

        #endregion

        #region events

        /// <summary>
        /// Raised by the Device setter with null sender and null arguments, after the new selection
        /// is applied. It is raised even when devices is empty, but not when the same device is
        /// assigned again.
        /// </summary>
        public static event EventHandler deviceNumberChangeEvent;

        #endregion

        #region properties

        /// <summary>
        /// GetInstalledDeviceList clears this list at its start. CheckDriverInstall adds a
        /// DeviceLoadError for each missing driver, and DeviceLoad adds one for a missing daemon
        /// without clearing the list first.
        /// </summary>
        public static List<DeviceLoadError> devLoadErrorList = new List<DeviceLoadError>();

        public static Info_Dev Device_prv
        {
            get { return prvDevice; }
        }

        public static List<Info_Dev> Devices
        {
            get { return devices; }
        }

        public static Info_Dev Device
        {
            get { return currentDevice; }
            // Assigning the device that is already selected returns at once, with no flag changes
            // and no event.
            set
            {
                Stopwatch sw = new Stopwatch();
                sw.Start();
                if (currentDevice == value)
                    return;
                prvDevice = currentDevice;
                currentDevice = value;
                // With no loaded devices, only the previous and current references change before
                // the event fires.
                if (devices.Count != 0)
                {
                    AppState.IsLoading = true;
                    isDevNumberChanging = true;
                    // Waits 20 ms after both flags are raised and before any shared state is
                    // rewritten.
                    Thread.Sleep(20);
                    if (currentDevice.HasMotion)
                    {
                        // Axes.Axis becomes the first axis of the new device and Axes.Axis_prv is
                        // cleared; with zero axes both keep their old values.
                        if (currentDevice.Motion.AxisCount > 0)
                        {
                            Axes.Axis = currentDevice.Motion[0];
                            Axes.Axis_prv = null;
                        }
                        // The _P, _N and _E option sets are copied into the active Item fields.
                        // NEMO sets only homeMode, so syncType and syncMethod keep the values from
                        // the previously selected device. Other properties change none of the
                        // three.
                        switch (currentDevice.DeviceProperty)
                        {
                            case DeviceProperty.PULSE:
                                Item.syncType = Item.syncType_P;
                                Item.syncMethod = Item.syncMethod_P;
                                Item.homeMode = Item.homeMode_P;
                                break;
                            case DeviceProperty.NEMO:
                                Item.homeMode = Item.homeMode_N;
                                break;
                            case DeviceProperty.ETHERCAT:
                                Item.syncType = Item.syncType_E;
                                Item.syncMethod = Item.syncMethod_E;
                                Item.homeMode = Item.homeMode_E;
                                break;
                        }
                        // Builds one label string per axis in axisList order, using each axis's
                        // ToString. The array size comes from AxisCount, so it must match the
                        // number of entries in axisList.
                        Item.axisIndex = new string[currentDevice.Motion.AxisCount];
                        int idx = 0;
                        currentDevice.Motion.axisList.ForEach(x => Item.axisIndex[idx++] = x.ToString());
                    }                    
                }
                if (deviceNumberChangeEvent != null)
                    deviceNumberChangeEvent(null, null);
                // These two flags are cleared after the event handlers return, so handlers still
                // see both as set when devices is non-empty.
                isDevNumberChanging = false;
                AppState.IsLoading = false;
                Debug.WriteLine($"Device Change Time : {sw.ElapsedMilliseconds}");
            }
        }

        public static Info_Mot Motion
        {
            get
            {
                return currentDevice.Motion;
            }
        }

        #endregion



        private static bool canReset = true;
        private static StringBuilder ixAxes = new StringBuilder();
        private static int isBlocking = 1;
        private static StringBuilder ixDist = new StringBuilder();
        private static StringBuilder mxAxesList = new StringBuilder();
        private static StringBuilder mxDistList = new StringBuilder();

        #region Library Memory Map

        private static void CreateMemoryMap()
        { 
        }

        private static void ReadMemoryMap()
        {
        }
        #endregion

        #region install library
        /// <summary>
        /// Rebuilds installedDevList from scratch and returns true once the PnP scan and the three
        /// daemon checks finish. It returns false if a matched module row has a type name that
        /// DevType cannot parse, or if an exception is thrown. In either case the list keeps only
        /// the rows added up to that point.
        /// </summary>
        public static bool GetInstalledDeviceList()
        {
            devLoadErrorList.Clear();

            ManagementObjectSearcher search = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_PnPEntity");

            try
            {
                installedDevList = new List<string[]>();
                string str = string.Empty, devType = string.Empty;

                foreach (ManagementObject mo in search.Get())
                {
                    // PnP device IDs that carry a subsystem code contain "SUBSYS_" followed by
                    // eight characters; entries without it are skipped.
                    str = mo["DeviceID"].ToString();
                    if (!str.Contains("SUBSYS_"))
                    {
                        continue;
                    }
                    // "SUBSYS_" plus its eight-character code needs 15 characters from the marker
                    // onward. For example, with the marker at index 20 in a 35-character ID, 35 -
                    // 20 = 15 passes, and Substring(27, 8) takes the code. A 34-character ID is
                    // skipped.
                    if ((str.Length - str.IndexOf("SUBSYS_")) < 15)
                    {
                        continue;
                    }
                    devType = str.Substring(str.IndexOf("SUBSYS_") + 7, 8);
                    // Module rows are matched on column 0, which is the eight-character code.
                    // Column 1 is the display name and column 2 is the DevType name.
                    string[] moduleInfo = List.moduleList.Find(x => x[0].Equals(devType));
                    if (moduleInfo != null)
                    {
                        DevType devTypeTemp = DevType.NONE;
                        // An unknown type name stops the whole scan at this point, so later PnP
                        // entries and the daemon checks are never reached.
                        bool isParsed = Enum.TryParse(moduleInfo[2], out devTypeTemp);
                        if (!isParsed)
                        {
                            Log.Add(new LogInfo("DeviceManager", nameof(GetInstalledDeviceList), $"Can not parse the devType. type : {moduleInfo[2]}. Check the DeviceList.csv", LogLevel.ERROR));
                            return false;
                        }

                        // A board is listed only when its driver is registered. If it is not,
                        // CheckDriverInstall records the reason in devLoadErrorList.
                        if (CheckDriverInstall(moduleInfo))
                            installedDevList.Add(moduleInfo);                        
                    }
                }
                // Daemon rows are added after the hardware rows, so DeviceLoad can find them by
                // type name in column 2 as it does for boards.
                GetDaemon_cEIP();
                GetDaemon_SoftECat();
                GetDaemon_StandAloneEtherCAT();
                Log.Add(new LogInfo("DeviceManager", nameof(GetInstalledDeviceList)));
                return true;
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo("DeviceManager", nameof(GetInstalledDeviceList), ex));
                return false;
            }
            finally
            {
                search = null;
            }
        }

        /// <summary>
        /// Looks up the info row whose column 0 equals the module's type name, then queries
        /// Win32_SystemDriver for a driver named in column 1 of that row. It returns false and
        /// records INVALID_DRV_INFO when there is no info row, or DRV_NOT_INSTALLED when no driver
        /// has that name.
        /// </summary>
        private static bool CheckDriverInstall(string[] devInfo)
        {
            SelectQuery sq = new SelectQuery("Win32_SystemDriver");
            string[] drvInfo = List.infoList.Find(x => x[0].Equals(devInfo[2]));

            if (drvInfo == null)
            {
                devLoadErrorList.Add(new DeviceLoadError(devInfo[2], DevLoadErrorEnum.INVALID_DRV_INFO, "") { devName = devInfo[1] });
                return false;
            }
            // Backslashes and single quotes are escaped so the name stays inside the quoted WQL
            // string literal. For example, a name containing a quote becomes one containing a
            // backslash and then the quote.
            string driverName = (drvInfo[1] ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'");
            sq.Condition = $"Name = '{driverName}'";
            ManagementObjectSearcher search = new ManagementObjectSearcher(sq);
            ManagementObjectCollection drivers = search.Get();
            if (drivers.Count == 0)
            {
                devLoadErrorList.Add(new DeviceLoadError(devInfo[2], DevLoadErrorEnum.DRV_NOT_INSTALLED, drvInfo[1] + ".sys") { devName = devInfo[1] });
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true if at least one process with this name is running, and adds a cEIP row in
        /// that case.
        /// </summary>
        private static bool GetDaemon_cEIP()
        {
            Process[] daemon = Process.GetProcessesByName("ceSDKDaemon");
            if (daemon.Length != 0)
                installedDevList.Add(new string[] { "", "", "cEIP" });

            return daemon.Length != 0 ? true : false;
        }

        /// <summary>
        /// Same check as GetDaemon_cEIP, but it adds a Soft_EtherCAT row for its own process name.
        /// </summary>
        private static bool GetDaemon_SoftECat()
        {
            Process[] daemon = Process.GetProcessesByName("WelredexSWEcatDaemon");
            if (daemon.Length != 0)
                installedDevList.Add(new string[] { "", "", "Soft_EtherCAT" });

            return daemon.Length != 0 ? true : false;
        }

        /// <summary>
        /// A running process adds a row named after DevType.EtherCAT, which lets DeviceLoad start
        /// the EtherCAT loader even without a matching PCI board.
        /// </summary>
        private static void GetDaemon_StandAloneEtherCAT()
        {
            Process[] daemon = Process.GetProcessesByName("WelredexSAEcatDaemon");
            if (daemon.Length != 0)
                installedDevList.Add(new string[] { "", "", DevType.EtherCAT.ToString() });
        }

        #endregion

        #region device managing

        /// <summary>
        /// Returns false only when a specific type was requested and no installedDevList row has
        /// that type name. Otherwise it runs the loaders and returns true whether or not they added
        /// devices.
        /// </summary>
        public static bool DeviceLoad(DevType deviceType = DevType.ALL)
        {
            string[] diu;
            // Each table is split on commas only while it is empty, so repeated calls reuse the
            // parsed rows. A field that itself contains a comma would be split into extra columns.
            if (List.infoList.Count == 0)
            {
                foreach (string item in List.infoListData)
                    List.infoList.Add(item.Split(','));
            }
            if (List.moduleList.Count == 0)
            {
                foreach (string item in List.moduleListData)
                    List.moduleList.Add(item.Split(','));
            }
            // The PnP scan runs only on the first call; later calls use the cached
            // installedDevList.
            if (installedDevList == null)
                GetInstalledDeviceList();

            if (installedDevList == null) 
            {
                Stopwatch sw = new Stopwatch();
                sw.Start();
                installedDevList = new List<string[]>();
            }
            // For DevType.ALL the lookup result is not used, because the check below applies only
            // to a specific type. For example, a request for RTEX goes ahead only if some row has
            // "RTEX" in column 2.
            diu = installedDevList.Find(x => x[2].Equals(deviceType.ToString()));
            if (deviceType != DevType.ALL && diu == null)
            {
                // Only the two daemon-based types record a DAEMON_NOT_RUNNING error; a missing
                // board type just returns false.
                if (deviceType == DevType.Soft_EtherCAT || deviceType == DevType.cEIP)
                    devLoadErrorList.Add(new DeviceLoadError(deviceType.ToString(), DevLoadErrorEnum.DAEMON_NOT_RUNNING, ""));
                return false;
            }
            switch (deviceType)
            {
                case DevType.PCI_Pulse:
                    DeviceLoad_Pulse.T.DeviceLoad();
                    break;
                case DevType.EtherCAT:
                    DeviceLoad_ECAT.T.DeviceLoad();
                    break;
                case DevType.MLink2:
                    DeviceLoad_Nemo.T.DeviceLoad(DevType.MLink2);
                    break;
                case DevType.MLink3:
                    DeviceLoad_Nemo.T.DeviceLoad(DevType.MLink3);
                    break;
                case DevType.RTEX:
                    DeviceLoad_Nemo.T.DeviceLoad(DevType.RTEX);
                    break;
                case DevType.SSCNET3:
                    DeviceLoad_Nemo.T.DeviceLoad(DevType.SSCNET3);
                    break;
                case DevType.DAQ_LX:
                    DeviceLoad_Daq.T.DeviceLoad(DevType.DAQ_LX);
                    break;
                case DevType.DAQ_SD:
                    DeviceLoad_Daq.T.DeviceLoad(DevType.DAQ_SD);
                    break;
                case DevType.DAQ_DX:
                    DeviceLoad_Daq.T.DeviceLoad(DevType.DAQ_DX);
                    break;
                case DevType.CNet:
                    DeviceLoad_CNet.T.DeviceLoad();
                    break;
                case DevType.cEIP:
                    DeviceLoad_Ceip.T.DeviceLoad(false);
                    break;
                case DevType.Soft_EtherCAT:
                    DeviceLoad_SoftECAT.T.DeviceLoad();
                    break;
                // Each hardware loader runs only when a row of its type was found. The cEIP and
                // Soft_EtherCAT loaders are called without that check.
                case DevType.ALL:
                    if (installedDevList.Exists(x => x[2].Equals(DevType.PCI_Pulse.ToString())))
                        DeviceLoad_Pulse.T.DeviceLoad();
                    if (installedDevList.Exists(x => x[2].Equals(DevType.EtherCAT.ToString())))
                        DeviceLoad_ECAT.T.DeviceLoad();
                    if (installedDevList.Exists(x => x[2].Equals(DevType.MLink2.ToString())))
                        DeviceLoad_Nemo.T.DeviceLoad(DevType.MLink2);
                    if (installedDevList.Exists(x => x[2].Equals(DevType.MLink3.ToString())))
                        DeviceLoad_Nemo.T.DeviceLoad(DevType.MLink3);
                    if (installedDevList.Exists(x => x[2].Equals(DevType.RTEX.ToString())))
                        DeviceLoad_Nemo.T.DeviceLoad(DevType.RTEX);
                    if (installedDevList.Exists(x => x[2].Equals(DevType.SSCNET3.ToString())))
                        DeviceLoad_Nemo.T.DeviceLoad(DevType.SSCNET3);
                    if (installedDevList.Exists(x => x[2].Equals(DevType.DAQ_LX.ToString())))
                        DeviceLoad_Daq.T.DeviceLoad(DevType.DAQ_LX);
                    if (installedDevList.Exists(x => x[2].Equals(DevType.DAQ_SD.ToString())))
                        DeviceLoad_Daq.T.DeviceLoad(DevType.DAQ_SD);
                    if (installedDevList.Exists(x => x[2].Equals(DevType.DAQ_DX.ToString())))
                        DeviceLoad_Daq.T.DeviceLoad(DevType.DAQ_DX);
                    if (installedDevList.Exists(x => x[2].Equals(DevType.CNet.ToString())))
                        DeviceLoad_CNet.T.DeviceLoad();
                    DeviceLoad_Ceip.T.DeviceLoad(false);
                    DeviceLoad_SoftECAT.T.DeviceLoad();
                    break;
            }
            // The first loaded device becomes selected through the setter, which refreshes the
            // axis and Item state and raises deviceNumberChangeEvent. If index 0 is already
            // selected, the setter returns at once and the event does not fire.
            if(Devices.Count > 0)
                Device = Devices[0];
            return true;
        }
        #endregion


    }
}
