/*
 * Holds one device's identity, channel counts, I/O and motion lists, and version-check results.
 * The constructor records name, type and ID, maps the device type to a DeviceProperty (EtherCAT
 * also reads its configured slave count), then reads DI/DO channel counts. GetVersion reads driver
 * and library file versions (and firmware for NEMO devices), then runs the comparison routine for
 * the device type, which fills the comp_* strings, ver_Corr_* and isVersionMatch; for EtherCAT it
 * then derives supportedFunction flags. The native calls share errorCode, so only the last status
 * is kept, and the comparison results read as "Not compared" until GetVersion has run.
 */
using ElvaVia.EtherCAT;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace ElvaVia
{
    /// <summary>
    /// Information of device
    /// </summary>
    public class Info_Dev
    {
        #region Fields
        public Info_Dev parent;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        private string name = "Unknown Device";

        /// <summary>
        /// Type of device.
        /// </summary>
        public DevType DeviceType
        {
            get { return deviceType; }
        }
        /// <summary>
        /// Readonly, so it can only be set in the constructor; it decides DeviceProperty, the
        /// version routine and the channel-count calls.
        /// </summary>
        private readonly DevType deviceType = DevType.NONE;

        /// <summary>
        /// It is type of property of <see cref="Info_Dev">Device</see> that WELREDEX Device can have
        /// </summary>
        public DeviceProperty deviceProperty = DeviceProperty.NONE;

        /// <summary>
        /// It is type of supported functions of <see cref="Info_Dev">Device</see> that WELREDEX Device can have
        /// </summary>
        public SupportedFunction supportedFunction = SupportedFunction.NONE;

        public IntPtr DeviceHandle
        {
            get { return deviceHandle; }
        }

        public DeviceProperty DeviceProperty
        {
            get { return deviceProperty; }
        }

        public int ID
        {
            get { return deviceID; }
        }

        public int DoChCount
        {
            get { return doChCount; }
        }

        public int DiChCount
        {
            get { return diChCount; }
        }

        private readonly int deviceID = -1;
        /// <summary>
        /// No member of this class assigns it, so it stays IntPtr.Zero unless other code in the
        /// assembly sets it.
        /// </summary>
        internal IntPtr deviceHandle = IntPtr.Zero;

        private readonly bool isDriverInstalled = false;

        public int DeviceIndex
        {
            get { return deviceIndex; }
        }
        /// <summary>
        /// Fixed at construction from the count of ZalmeRex.Devices at that moment.
        /// </summary>
        private readonly int deviceIndex = -1;

        /// <summary>
        /// Get version check result.
        /// </summary>
        public bool IsVersionMatch
        {
            get { return isVersionMatch; }
        }
        private bool isVersionMatch = false;

        /// <summary>
        /// ReadVersion only uses it when DeviceType is NONE, checking whether its fourth character
        /// is '1'.
        /// </summary>
        public string deviceCode = string.Empty;

        /// <summary>
        /// The number of slave (only EtherCAT support this field)
        /// </summary>
        public int slaveCount = 0;

        private int doChCount = 0;

        private int diChCount = 0;

        public List<Info_Mot> motionList = new List<Info_Mot>();

        public List<IO.DevInfo_IO> diList = new List<IO.DevInfo_IO>();

        public List<IO.DevInfo_IO> doList = new List<IO.DevInfo_IO>();

        public List<IO.DevInfo_IO> aiList = new List<IO.DevInfo_IO>();

        public List<IO.DevInfo_IO> aoList = new List<IO.DevInfo_IO>();

        public List<IO.DevInfo_IO> cntList = new List<IO.DevInfo_IO>();

        public List<IO.DevInfo_IO> pgList = new List<IO.DevInfo_IO>();

        public List<IO.DevInfo_IO> serialList = new List<IO.DevInfo_IO>();

        public List<IO.DevInfo_IO> unKnownList = new List<IO.DevInfo_IO>();

        /// <summary>
        /// Shared status slot that every native call overwrites, so it only holds the result of the
        /// most recent call.
        /// </summary>
        private int errorCode = 0;

        public bool canLoad = true;

        public string tempVer = string.Empty;
        public string ver_Fw = string.Empty;
        public string ver_Drv = string.Empty;
        public string ver_Lib = string.Empty;

        public string comp_Fw_Drv = "Not compared";
        public string comp_Fw_Lib = "Not compared";
        public string comp_Drv_Lib = "Not compared";

        /// <summary>
        /// Version strings taken from the compatibility table row that did not match, for display
        /// next to the installed version.
        /// </summary>
        public string ver_Corr_Drv = "Not compared";
        public string ver_Corr_Lib = "Not compared";

        private int curVer_Lib;
        private int curVer_Drv;
        public int curVer_FW = 0;

        public bool SyncAxisEnable = true;
        #endregion

        #region Constructors
        public Info_Dev(string deviceName, DevType deviceType, int deviceID, bool isInstalled = true)
        {
            Name = deviceName;
            this.deviceType = deviceType;
            this.deviceID = deviceID;
            isDriverInstalled = isInstalled;

            // Taken from the current size of ZalmeRex.Devices before any other setup.
            deviceIndex = ZalmeRex.Devices.Count;
            // Types not listed here, such as the DAQ types, keep DeviceProperty.NONE.
            switch (deviceType)
            {
                #region Pulse
                case DevType.cEIP: 
                case DevType.PCI_Pulse: 
                case DevType.PCI_Pulse_ALL:
                    deviceProperty = DeviceProperty.PULSE;
                    break;
		        #endregion

                #region NEMO
                case DevType.RTEX: 
                case DevType.MLink2: 
                case DevType.MLink3:
                case DevType.SSCNET3:
                    deviceProperty = DeviceProperty.NEMO;
                    break;
                #endregion

                #region EtherCAT
                case DevType.EtherCAT:
                    deviceProperty = DeviceProperty.ETHERCAT;
                    // errorCode receives the status of this call, and the returned slave count is
                    // cast to int.
                    slaveCount = (int)SafeNativeMethods.ecNet_GetCfgSlaveCount(deviceID, ref errorCode);
                    break;

                case DevType.Soft_EtherCAT: break;
                #endregion
            }
            // Runs last because GetChCount switches on DeviceType, which is set just above.
            GetChCount();
        }
        #endregion

        #region Property
        public bool HasMotion { get { return motionList.Count > 0; } }
        /// <summary>
        /// Indexes the first element, so it throws on an empty list; check HasMotion first.
        /// </summary>
        public Info_Mot Motion { get { return motionList[0]; } }
        #endregion

        #region Method
        /// <summary>
        /// Nulls only the motion, DI and DO lists; HasMotion or Motion called afterwards would
        /// throw NullReferenceException.
        /// </summary>
        public void Dispose()
        {
            motionList = null;
            diList = null;
            doList = null;
        }

        /// <summary>
        /// Returns 0 on success and -1 if any step throws, e.g. a missing compatibility CSV in
        /// GetVersionList or a short row; the exception is logged under the device name.
        /// ReadVersion always runs first, because every comparison relies on ver_Drv, ver_Lib and
        /// the curVer_* numbers.
        /// </summary>
        public int GetVersion()
        {
            try
            {
                ReadVersion();
                switch (DeviceType)
                {
                    case DevType.EtherCAT:
                        CompareVersion_ECat();
                        SetSupportedFunction_ECat();
                        break;
                    case DevType.DAQ_SD:
                    case DevType.DAQ_DX:
                    case DevType.CNet:
                    case DevType.DAQ_CP:
                    case DevType.DAQ_LX1:
                    case DevType.DAQ_LX2:
                    case DevType.PCI_Pulse:
                    case DevType.PCI_Pulse_ALL:
                        CompareVersion_PCI();
                        break;
                    case DevType.MLink2:
                    case DevType.RTEX:
                    case DevType.MLink3:
                    case DevType.SSCNET3:
                        CompareVersion_NEMO();
                        break;
                    case DevType.cEIP:
                        CompareVersion_Ceip();
                        break;
                    case DevType.Soft_EtherCAT: break;
                    case DevType.DAQ_LX: break;
                }
            }
            catch (Exception e)
            {
                Log.Add(new LogInfo(Name, "GetVersion", e));
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Maps the enum value to a row index in List.infoList: 12 becomes 8, 13 and 14 become 9,
        /// 31 becomes 1, and any other value is used unchanged.
        /// </summary>
        private int CheckDeviceType()
        {
            int type = (int)DeviceType;
            if (type == 12)	type = 8;
            if (type == 13 || type == 14)	type = 9;
            if (type == 31)	type = 1;
            return type;
        }

        private void ReadVersion()
        {
            int type = CheckDeviceType();
            string driver = string.Empty;

            // A device of type NONE whose code has '1' as its fourth character uses a fixed driver
            // file name; otherwise the file name comes from column 1 of the infoList row.
            if (deviceType == DevType.NONE && deviceCode.Length > 3 && deviceCode[3].Equals('1'))
                driver = String.Format(@"{0}\drivers\WelredexNEMODrv.sys", Environment.SystemDirectory);
            else
                driver = String.Format(@"{0}\drivers\{1}.sys", Environment.SystemDirectory, List.infoList[type][1].Trim());

            // Looks for the library in the system directory first and falls back to the
            // application startup folder.
            string sdkFile = String.Format(@"{0}\{1}", Environment.SystemDirectory, List.infoList[type][2].Trim());
            if (!File.Exists(sdkFile)) sdkFile = String.Format(@"{0}\{1}", Application.StartupPath, List.infoList[type][2].Trim());

            if (File.Exists(driver)) ver_Drv = Func.fileVersionInfo(driver);
            if (File.Exists(sdkFile)) ver_Lib = Func.fileVersionInfo(sdkFile).Replace(",", ".").Replace(" ", "");

            // int.TryParse writes 0 on failure, so a file that was not found leaves the number at
            // 0.
            int.TryParse(ver_Lib.Replace(".",""), out curVer_Lib);
            int.TryParse(ver_Drv.Replace(".", ""), out curVer_Drv);

            // Only NEMO and EtherCAT devices get here, and ReadFwVersion acts only on the four
            // NEMO types; EtherCAT firmware comes from CompareVersion_ECat instead.
            if (DeviceProperty.HasFlag(DeviceProperty.NEMO) || DeviceProperty.HasFlag(DeviceProperty.ETHERCAT))
                ReadFwVersion();
        }

        public void SetSupportedFunction_ECat()
        {
            supportedFunction = SupportedFunction.NONE;
            int.TryParse(tempVer.Replace(".", ""), out curVer_FW);
            supportedFunction |= (curVer_Lib >= 1301 && curVer_FW >= 1430000) ? SupportedFunction.BLEND : SupportedFunction.NONE;                    //Linear Interpolate [Blending function]
            supportedFunction |= (curVer_Lib >= 1430 && curVer_FW >= 1450000) ? SupportedFunction.EGEARING : SupportedFunction.NONE;                 //Pulse Sync(Gantry)
            supportedFunction |= (curVer_Lib >= 1430 && curVer_FW >= 1590000) ? SupportedFunction.CAM_DATA : SupportedFunction.NONE;                  //Data CAM
            supportedFunction |= (curVer_Lib >= 1432 && curVer_FW >= 1480000) ? SupportedFunction.INPO : SupportedFunction.NONE;
            supportedFunction |= (curVer_Lib >= 1432 && curVer_FW >= 1610000) ? SupportedFunction.CAP_TRIG : SupportedFunction.NONE;                  //Capture Trigger
            supportedFunction |= (curVer_Lib >= 1432 && curVer_FW >= 1630000) ? SupportedFunction.CMP_LATCH : SupportedFunction.NONE;                 //Compare Latch
            supportedFunction |= (curVer_Lib >= 1434 && curVer_FW >= 1660000) ? SupportedFunction.CAM_SYNC : SupportedFunction.NONE;                  //Periodic CAM SYNC
            supportedFunction |= (curVer_Lib >= 1436 && curVer_FW >= 1450000) ? SupportedFunction.BLEND_OV : SupportedFunction.NONE;             //Override Blinding Function
            supportedFunction |= (curVer_Lib >= 1436 && curVer_FW >= 1450000) ? SupportedFunction.BLEND_OV_PATH : SupportedFunction.NONE;         //Override Blending Function(Path)
            supportedFunction |= (curVer_Lib >= 1436 && curVer_FW >= 1450000) ? SupportedFunction.BLEND_OV_EGN_PATH : SupportedFunction.NONE;      //Override Blending Function(EGearing-Path)
            supportedFunction |= (curVer_Lib >= 1503 && curVer_FW >= 1710000) ? SupportedFunction.BACKLASH_ENCODER : SupportedFunction.NONE;        //Backslash(Encoder)
            supportedFunction |= (curVer_Lib >= 1503 && curVer_FW >= 1710000) ? SupportedFunction.BACKLASH : SupportedFunction.NONE;                //Backslash
            supportedFunction |= (curVer_Lib >= 1513 && curVer_FW >= 1820000) ? SupportedFunction.P2P_SX : SupportedFunction.NONE;                  //Move to Target Pos. (Position-S Curve)
            supportedFunction |= (curVer_Lib >= 1515 && curVer_FW >= 1840000) ? SupportedFunction.EGEARING_OV : SupportedFunction.NONE;             //EGearing Override
            supportedFunction |= (curVer_Lib >= 1515 && curVer_FW >= 1840000) ? SupportedFunction.OTF_OVERRIDE : SupportedFunction.NONE;            //OTF Override
            supportedFunction |= (curVer_Lib >= 1515 && curVer_FW >= 1880000) ? SupportedFunction.VEL_TUNING : SupportedFunction.NONE;             //Vel Tunning Torque
            supportedFunction |= (curVer_Lib >= 1515 && curVer_FW >= 1840000) ? SupportedFunction.PASS_POS : SupportedFunction.NONE;              //Pass Pos
            supportedFunction |= (curVer_Lib >= 1515 && curVer_FW >= 1840000) ? SupportedFunction._240819_USER_DEFINE_0_ : SupportedFunction.NONE;    //User Define 0
        }

        /// <summary>
        /// One native call fills the SDK, driver and firmware structures, and its return value sets
        /// isVersionMatch. Each result code maps to a message: 1 means OK, -1 and -2 give a
        /// direction, and any other code is reported as invalid.
        /// </summary>
        private void CompareVersion_ECat()
        {
            SafeNativeMethods.TEcFileVerInfo_SDK ecInfoSDK = new SafeNativeMethods.TEcFileVerInfo_SDK();
            SafeNativeMethods.TEcFileVerInfo_WDM ecInfoWDM = new SafeNativeMethods.TEcFileVerInfo_WDM();
            SafeNativeMethods.TEcFileVerInfo_FW ecInfoFW = new SafeNativeMethods.TEcFileVerInfo_FW();

            isVersionMatch = SafeNativeMethods.ecNet_GetVerInfo(ID, ref ecInfoSDK, ref ecInfoWDM, ref ecInfoFW, ref errorCode);
            Log.Add(new LogInfo(ID.ToString(), "ecNet_GetVerInfo", errorCode, LogLevel.CMD));
            ver_Fw = string.Format("{0}.{1}.{2}.{3}", ecInfoFW.CurVer.MajorVer, ecInfoFW.CurVer.MinorVer, ecInfoFW.CurVer.BuildNo, ecInfoFW.CurVer.RevNo);
            tempVer = string.Format("{0:00}.{1:00}.{2:00}.{3:00}", ecInfoFW.CurVer.MajorVer, ecInfoFW.CurVer.MinorVer, ecInfoFW.CurVer.BuildNo, ecInfoFW.CurVer.RevNo);

            switch (ecInfoSDK.nFwCompResult)
            {
                case -1: comp_Fw_Lib = "Library version is higher than the Firmware"; break;
                case -2: comp_Fw_Lib = "Library version is lower than the Firmware"; break;
                case 1: comp_Fw_Lib = "OK"; break;
                default:
                    comp_Fw_Lib = "Firmware Version is invalid";
                    break;
            }

            switch (ecInfoWDM.nFwCompResult)
            {
                case -1: comp_Fw_Drv = "Driver version is higher than the Firmware"; break;
                case -2: comp_Fw_Drv = "Driver version is lower than the Firmware"; break;
                case 1: comp_Fw_Drv = "OK"; break;
                default:
                    comp_Fw_Drv = "Firmware Version is invalid";
                    break;
            }

            switch (ecInfoSDK.nWdmCompResult)
            {
                case -1: comp_Drv_Lib = "Driver version is lower than the Library"; break;
                case -2: comp_Drv_Lib = "Library version is lower than the Driver"; break;
                case 1: comp_Drv_Lib = "OK"; break;
                default:
                    comp_Drv_Lib = "Driver Version is invalid";
                    break;
            }
        }

        /// <summary>
        /// Reads Data\VersionCompability\&lt;column 0 of the infoList row&gt;.csv under the startup
        /// folder, trimming each line and splitting it on commas with no header or quoting
        /// handling. A missing file throws, and GetVersion catches it.
        /// </summary>
        private List<String[]> GetVersionList()
        {
            int type = CheckDeviceType();
            string verCompInfoFile = String.Format(@"{0}\{1}", @"Data\VersionCompability", List.infoList[type][0] + ".csv");
            string path = String.Format(@"{0}\{1}", Application.StartupPath, verCompInfoFile);

            List<String[]> VerCompInfoList = new List<string[]>();
            using (StreamReader rd = new StreamReader(path))
            {
                while (!rd.EndOfStream) VerCompInfoList.Add(rd.ReadLine().Trim().Split(','));
            }
            return VerCompInfoList;
        }

        private void CompareVersion_PCI()
        {
            List<String[]> verCompInfoList = GetVersionList();

            // Contains matches ver_Drv in any column of a row, not just one position.
            if (!verCompInfoList.Exists(x => x.Contains(ver_Drv)))
            {
                comp_Drv_Lib = "UNKNOWN";
                return;
            }

            var comCompFindList = verCompInfoList.FindAll(x => x.Contains(ver_Drv));
            int temp = 0;

            foreach (string[] str in comCompFindList)
            {
                if (str[1] == ver_Lib)
                {
                    comp_Drv_Lib = "OK";
                    isVersionMatch = true;
                    break;
                }
                else
                {
                    int.TryParse(str[1].Replace(".", "").Replace(" ", ""), out temp);
                    comp_Drv_Lib = string.Format("Library version is {0} than the Driver", (curVer_Lib > temp) ? "higher" : "lower");
                    ver_Corr_Lib = str[1].ToString();
                }
            }
        }

        /// <summary>
        /// Rows are matched on the firmware version; column 1 is read as the driver version and
        /// column 2 as the library version, compared both as strings and as dot-stripped numbers.
        /// </summary>
        private void CompareVersion_NEMO()
        {
            List<String[]> verCompInfoList = GetVersionList();

            if (!verCompInfoList.Exists(x => x.Contains(ver_Fw)))
            {
                comp_Fw_Drv = "UNKNOWN";
                comp_Fw_Lib = "UNKNOWN";
                comp_Drv_Lib = "UNKNOWN";
                return;
            }

            var comCompFindList = verCompInfoList.FindAll(x => x.Contains(ver_Fw));
            int temp = 0, temp2 = 0;
            foreach (string[] str in comCompFindList)
            {
                int.TryParse(str[1].Replace(".", "").Replace(" ", ""), out temp2);
                int.TryParse(str[2].Replace(".", "").Replace(" ", ""), out temp);

                // When the driver differs, the firmware–driver direction comes from the numeric
                // driver value, and the library is compared on its own; comp_Drv_Lib is left as it
                // was, and later rows can still overwrite these results.
                if (str[1] != ver_Drv)
                {
                    comp_Fw_Drv = string.Format("Driver version is {0} than the Firmware", (curVer_Drv > temp2) ? "higher" : "lower");
                    if (curVer_Lib == temp)
                        comp_Fw_Lib = "OK";
                    else
                        comp_Fw_Lib = string.Format("Library version is {0} than the Firmware", (curVer_Lib > temp) ? "higher" : "lower");
                    ver_Corr_Drv = str[1].ToString();
                    ver_Corr_Lib = str[2].ToString();
                }
                else
                {
                    comp_Fw_Drv = "OK";
                    // Only a row matching both driver and library marks everything OK, sets
                    // isVersionMatch and ends the search.
                    if (str[2] == ver_Lib)
                    {
                        comp_Fw_Lib = "OK";
                        comp_Drv_Lib = "OK";
                        isVersionMatch = true;
                        break;
                    }
                    else
                    {
                        comp_Drv_Lib = string.Format("Library version is {0} than the Driver", (curVer_Lib > temp) ? "higher" : "lower");
                        ver_Corr_Lib = str[2].ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Sends a manual packet with the fixed key 36864 and one output parameter, and formats
        /// firmware from fOut[0] only when the call returns 0; the comp_* strings are not changed.
        /// </summary>
        private void CompareVersion_Ceip()
        {
            int nKey = 36864;
            double[] fIn = new double[10];
            double[] fOut = new double[10];
            int nInLogicalAxis = 1;
            int nOutParamCount = 1;

            errorCode = cEIP.SafeNativeMethods.cemAdvManualPacket(ID, nKey, fIn, nInLogicalAxis, fOut, nOutParamCount, 0, 0);
            if (errorCode == 0)
            {
                string temp = fOut[0].ToString();
                ver_Fw = string.Format("{0}.{1}.0.0", temp.Substring(0, 1), temp.Substring(1, temp.Length - 1));
            }
        }

        public void ReadFwVersion()
        {
            int fwVerMs = 0;
            int fwVerLs = 0;

            switch (DeviceType)
            {
                case DevType.RTEX:
                    errorCode = RTEX.SafeNativeMethods.AdvFwGetVersion(ID, ref fwVerMs, ref fwVerLs);
                    break;
                case DevType.MLink3:
                    errorCode = MLink3.SafeNativeMethods.AdvFwGetVersion(ID, ref fwVerMs, ref fwVerLs);
                    break;
                case DevType.SSCNET3:
                    errorCode = SSCNET3.SafeNativeMethods.AdvFwGetVersion(ID, ref fwVerMs, ref fwVerLs);
                    break;
                case DevType.MLink2:
                    errorCode = MLink2.SafeNativeMethods.AdvFwGetVersion(ID, ref fwVerMs, ref fwVerLs);
                    break;
                default: return;
            }

            ver_Fw = $"{(fwVerMs & 0xffff)}.{((fwVerMs >> 16) & 0xffff)}.{(fwVerLs & 0xffff)}.{((fwVerLs >> 16) & 0xffff)}";
            // Logged at LogLevel.ERROR whatever errorCode holds, with the raw packed values
            // included.
            Log.Add(new LogInfo(name, "AdvFwGetVersion", $"deviceID = {ID}. fwVerMs = {fwVerMs}. fwVerLs = {fwVerLs}", errorCode, LogLevel.ERROR));

            int.TryParse(ver_Fw.Replace(".", ""), out curVer_FW);
        }

        /// <summary>
        /// Types other than PCI pulse and EtherCAT keep both counts at 0. For PCI the first
        /// argument selects the kind, 0 for DO and 1 for DI; for EtherCAT the count is the return
        /// value, and the DI call's status replaces the DO call's in errorCode.
        /// </summary>
        public void GetChCount()
        {
            switch (DeviceType)
            {
                #region CMM
                case DevType.PCI_Pulse:
                case DevType.PCI_Pulse_ALL:
                    errorCode = CMM.SafeNativeMethods.cmmAdvGetNumAvailDioChan(0, ref doChCount);
                    errorCode = CMM.SafeNativeMethods.cmmAdvGetNumAvailDioChan(1, ref diChCount);
                    break;
                #endregion

                #region EtherCAT
                case DevType.EtherCAT:
                    doChCount = SafeNativeMethods.ecdoGetNumChannels(ID, ref errorCode);
                    diChCount = SafeNativeMethods.ecdiGetNumChannels(ID, ref errorCode);
                    break;
                #endregion
            }
        }
        #endregion
    }
}
