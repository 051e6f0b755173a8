/*
 * Loads pulse motion boards through the native CMM SDK and appends them to the shared
 * ZalmeRex.devices list. DeviceLoad loads and resets the SDK, then enumerates motion and DIO
 * boards; on any exception it records a DeviceLoadError and returns. When axes exist, MotionLoad
 * adds one device per motion board with its attached DI/DO, then a combined "Pulse_ALL" device
 * spanning every axis is added, then DioLoad adds standalone DIO boards. Device indexes and IO
 * indexOnIoType values come from counts of that list, so they depend on this call order.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;


using System.Windows.Forms;
using System.Timers;
using System.IO.Ports;

using System.Management;

namespace ElvaVia
{
    public class DeviceLoad_Pulse
    {
        /// <summary>
        /// Holds the last SDK return code, where 0 means success; only the cmmGnDeviceLoad result
        /// gates further work, the enumeration results are just logged.
        /// </summary>
        private int errorCode = 0;

        /// <summary>
        /// Lazy&lt;T&gt; with the default mode builds the single instance on first access to T, and
        /// creation is thread-safe.
        /// </summary>
        private static readonly Lazy<DeviceLoad_Pulse> instance = new Lazy<DeviceLoad_Pulse>(() => new DeviceLoad_Pulse());
        public static DeviceLoad_Pulse T
        {
            get { return instance.Value; }
        }
        internal void DeviceLoad()
        {
            // Set before any SDK call because every log entry and error record below reads the
            // type from AppState.
            AppState.loadingDeviceType = DevType.PCI_Pulse;
            CMM.SafeNativeMethods.TMotDevEnum iTMotDevEnum = new CMM.SafeNativeMethods.TMotDevEnum();
            CMM.SafeNativeMethods.TDioDevEnum iTDioDevEnum = new CMM.SafeNativeMethods.TDioDevEnum();
            int numAxes = 0;
            Info_Dev device;
            try
            {
                // numAxes is filled by reference with the total axis count across all boards.
                errorCode = CMM.SafeNativeMethods.cmmGnDeviceLoad(ZalmeRex.DeviceLoadOption.isDeviceReset, ref numAxes);
                Log.Add(new LogInfo(AppState.loadingDeviceType, "cmmGnDeviceLoad", string.Format("isResetDevice = {0}. numAxes = {1}", ZalmeRex.DeviceLoadOption.isDeviceReset, numAxes), errorCode, LogLevel.CMD));
                // Enumeration runs only after a successful load; otherwise the enum structs keep
                // their default values.
                if (errorCode == 0)
                {
                    errorCode = CMM.SafeNativeMethods.cmmAdvEnumMotDevices(ref iTMotDevEnum);
                    Log.Add(new LogInfo(AppState.loadingDeviceType, "cmmAdvEnumMotDevices", errorCode, LogLevel.CMD));

                    errorCode = CMM.SafeNativeMethods.cmmAdvEnumDioDevices(ref iTDioDevEnum);
                    Log.Add(new LogInfo(AppState.loadingDeviceType, "cmmAdvEnumDioDevices", errorCode, LogLevel.CMD));
                }
            }
            catch (BadImageFormatException exc)
            {
                // The runtime raises BadImageFormatException when the native DLL's bitness does
                // not match the process, which is recorded as OS_NOT_MATCH.
                ZalmeRex.devLoadErrorList.Add(new DeviceLoadError(AppState.loadingDeviceType.ToString(), DevLoadErrorEnum.OS_NOT_MATCH, ""));
                return;
            }
            catch (DllNotFoundException exc)
            {
                ZalmeRex.devLoadErrorList.Add(new DeviceLoadError(AppState.loadingDeviceType.ToString(), DevLoadErrorEnum.DLL_NOT_FOUND, "Cmmsdk.dll") { devName = AppState.loadingDeviceType.ToString() });
                return;
            }
            catch (Exception exc)
            {
                ZalmeRex.devLoadErrorList.Add(new DeviceLoadError(AppState.loadingDeviceType.ToString(), DevLoadErrorEnum.EXCEPTION, exc.ToString()));
                return;
            }
            // With zero axes nothing is registered and isDioLoaded stays unchanged; only an error
            // line is logged.
            if (numAxes == 0)
            {
                Log.Add(new LogInfo(AppState.loadingDeviceType, string.Format("DeviceLoad"), "Axis is nothing", LogLevel.ERROR));
            }
            else
            {
                MotionLoad(iTMotDevEnum, iTDioDevEnum);
                // Pulse는 여기까지이고 아래는 Pulse_All 코드..
                device = new Info_Dev("Pulse_ALL", DevType.PCI_Pulse_ALL, ZalmeRex.devices.Count, true);
                // Pulse_ALL takes index ZalmeRex.devices.Count after the per-board devices were
                // added, and its one motion entry covers all numAxes starting at axis 0.
                device.motionList.Add(new Info_Mot(device, numAxes, 0, "", 0));
                device.GetVersion();
                ZalmeRex.devices.Add(device);

                DioLoad(iTMotDevEnum, iTDioDevEnum);
                // Set even when DioLoad returns early because the option is off or there are no
                // extra DIO boards.
                ZalmeRex.DeviceLoadOption.isDioLoaded = true;
                Log.Add(new LogInfo(AppState.loadingDeviceType, string.Format("DeviceLoad"), LogLevel.CMD));
            }
        }
        private void MotionLoad(CMM.SafeNativeMethods.TMotDevEnum TMotDevEnum, CMM.SafeNativeMethods.TDioDevEnum TDioDevEnum)
        {
            string ioName = string.Empty;
            for (int i = 0; i < TMotDevEnum.numDevs; i++)
            {
                // A module row matches when its first column contains the board's hex ID; the
                // second column gives the display name, otherwise the hex ID is used, e.g.
                // deviceID 0x1234 gives "1234".
                string[] module = List.moduleList.Find(x => x[0].Contains(TMotDevEnum.Dev[i].deviceID.ToString("X")));

                Info_Dev device = new Info_Dev(string.Format("[{0}] {1}", i, module != null ? module[1] : TMotDevEnum.Dev[i].deviceID.ToString("X")), AppState.loadingDeviceType, i, true);
                ZalmeRex.devices.Add(device);
                device.GetVersion();
                device.motionList.Add(new Info_Mot(device, TMotDevEnum.Dev[i].numAxes, TMotDevEnum.Dev[i].iniAxis, nodeID: 0));

                // The motion boards' DIO entries are taken as consecutive from the first entry
                // flagged bMotionDevice. If entries 0 and 1 are standalone DIO and entry 2 is the
                // first flagged, board 0 reads entry 2 and board 1 reads entry 3.
                int indexSub = 0;
                for (indexSub = 0; indexSub < TDioDevEnum.numDevs; indexSub++)
                    if (TDioDevEnum.Dev[indexSub].bMotionDevice) break;

                if (TDioDevEnum.Dev[i + indexSub].diNum != 0)
                {
                    switch (TDioDevEnum.Dev[i + indexSub].diNum)
                    {
                        // The channel count picks a module name; 16 channels map to the same name
                        // for both DI and DO.
                        case 32: ioName = "WELREDEX-TM403"; break;
                        case 16: ioName = "WELREDEX-TM404"; break;
                        default: ioName = string.Format("[{0}] Digital In", i); break;
                    }
                    // Global DI index is the DI count over every registered device before this one
                    // is added, e.g. 2 earlier DI entries give index 2.
                    int index = ZalmeRex.devices.Sum(x => x.diList.Count);
                    ElvaVia.IO.DevInfo_IO diIO = new ElvaVia.IO.DevInfo_IO(device, TDioDevEnum.Dev[i + indexSub].diNum, TDioDevEnum.Dev[i + indexSub].diIniChan, Item.IoType.DI, 0, Item.AioMode.Volt)
                    { indexOnIoType = index, name = ioName, parentName = device.Name, ioProperty = IoProperty.HasParent | IoProperty.IsPulse };
                    device.diList.Add(diIO);
                }
                if (TDioDevEnum.Dev[i + indexSub].doNum != 0)
                {
                    switch (TDioDevEnum.Dev[i + indexSub].doNum)
                    {
                        case 32: ioName = "WELREDEX-TM402"; break;
                        case 16: ioName = "WELREDEX-TM404"; break;
                        default: ioName = string.Format("[{0}] Digital Out", i); break;
                    }
                    int index = ZalmeRex.devices.Sum(x => x.doList.Count);
                    ElvaVia.IO.DevInfo_IO doIO = new ElvaVia.IO.DevInfo_IO(device, TDioDevEnum.Dev[i + indexSub].doNum, TDioDevEnum.Dev[i + indexSub].doIniChan, Item.IoType.DO, 0, Item.AioMode.Volt)
                    { indexOnIoType = index, name = ioName, parentName = device.Name, ioProperty = IoProperty.HasParent | IoProperty.IsPulse };
                    device.doList.Add(doIO);
                }
            }
        }
        private void DioLoad(CMM.SafeNativeMethods.TMotDevEnum TMotDevEnum, CMM.SafeNativeMethods.TDioDevEnum TDioDevEnum)
        {
            // Standalone DIO boards are loaded only when the option is set and the DIO enumeration
            // has more entries than the motion one.
            if (!ZalmeRex.DeviceLoadOption.isDioDevLoadOnPulse) return;
            if (TDioDevEnum.numDevs == TMotDevEnum.numDevs) return;
            // The extra entries are read from the start of the DIO array, matching MotionLoad's
            // view that motion-attached entries follow them, e.g. 5 DIO and 3 motion boards read
            // entries 0 and 1.
            int numDevs = TDioDevEnum.numDevs - TMotDevEnum.numDevs;
            for (int i = 0; i < numDevs; i++)
            {
                string[] module = List.moduleList.Find(x => x[0].Contains(TDioDevEnum.Dev[i].deviceID.ToString("X")));
                string deviceName = module != null ? module[1] : TDioDevEnum.Dev[i].deviceID.ToString("X");

                // Index skips the slot used by Pulse_ALL: with 3 motion boards at 0–2 and
                // Pulse_ALL at 3, the first DIO board gets 4.
                Info_Dev device = new Info_Dev(deviceName, AppState.loadingDeviceType, i + TMotDevEnum.numDevs + 1, true);
                ZalmeRex.devices.Add(device);
                device.GetVersion();
                if (TDioDevEnum.Dev[i].diNum != 0)
                {
                    // Unlike MotionLoad, these entries set devType and indexOnDevice and carry no
                    // HasParent or IsPulse property.
                    ElvaVia.IO.DevInfo_IO diIO = new ElvaVia.IO.DevInfo_IO(device, TDioDevEnum.Dev[i].diNum, TDioDevEnum.Dev[i].diIniChan, Item.IoType.DI, 0, Item.AioMode.Volt)
                    {
                        devType = AppState.loadingDeviceType,
                        indexOnIoType = ZalmeRex.devices.Sum(x => x.diList.Count),
                        indexOnDevice = device.diList.Count,
                        name = string.Format("[{0}] Digital In", i),
                    };
                    device.diList.Add(diIO);
                }
                if (TDioDevEnum.Dev[i].doNum != 0)
                {
                    ElvaVia.IO.DevInfo_IO doIO = new ElvaVia.IO.DevInfo_IO(device, TDioDevEnum.Dev[i].doNum, TDioDevEnum.Dev[i].doIniChan, Item.IoType.DO, 0, Item.AioMode.Volt)
                    {
                        devType = AppState.loadingDeviceType,
                        indexOnIoType = ZalmeRex.devices.Sum(x => x.doList.Count),
                        indexOnDevice = device.doList.Count,
                        name = string.Format("[{0}] Digital Out", i),
                    };
                    device.doList.Add(doIO);
                }
            }
        }
    }
}
