/*
 * Enumerates the data-acquisition boards reported by one of three native driver libraries and
 * registers each recognised board, with its digital, analog, counter and pulse-generator channel
 * blocks, in the shared ZalmeRex.devices list. DeviceLoad first fills a Daq.DaqDevList from the
 * driver chosen by the requested type, and records load exceptions in ZalmeRex.devLoadErrorList
 * instead of throwing. It then matches each board's subsystem ID against List.moduleList to get a
 * product name, opens the board, and derives a concrete device type and an IoProperty flag set
 * from that name. Finally it creates one DevInfo_IO per non-empty channel kind. Each call appends
 * to the shared lists rather than replacing them.
 */
using ElvaVia.CPSD;
using ElvaVia.IO;
using ElvaVia.LX;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElvaVia
{
    public class DeviceLoad_Daq
    {
        /// <summary>
        /// Single shared instance, created on first read of T; Lazy&lt;T&gt; with its default mode
        /// makes that first creation thread-safe.
        /// </summary>
        private static readonly Lazy<DeviceLoad_Daq> instance = new Lazy<DeviceLoad_Daq>(() => new DeviceLoad_Daq());
        public static DeviceLoad_Daq T { get { return instance.Value; } }

        /// <summary>
        /// Holds the return code of the most recent native call that reports one, and keeps it
        /// between calls on the shared instance.
        /// </summary>
        private int errorCode = 0;

        public void DeviceLoad(DevType devType)
        {
            // Set before any native call so that every log entry and error record below is tagged
            // with this type; the per-board switch also branches on it, because devType itself is
            // overwritten per board.
            AppState.loadingDeviceType = devType;

            // For DAQ_DX this receives the single handle from DX_GnLoadDevice, and the per-board
            // switch has no DX case, so that one handle is reused for every DX board; for SD and
            // LX it is replaced per board.
            IntPtr _deviceHandle = IntPtr.Zero;
            Daq.DaqDevList _devList = new Daq.DaqDevList();

            try
            {
                switch (devType)
                {
                    case DevType.DAQ_SD:
                        errorCode = ElvaVia.CPSD.SafeNativeMethods.WELREDEX_GetAvailDevList(ref _devList);
                        Log.Add(new LogInfo(AppState.loadingDeviceType, "WELREDEX_GetAvailDevList", errorCode, LogLevel.ERROR));
                        break;
                    case DevType.DAQ_LX:
                        errorCode = ElvaVia.LX.SafeNativeMethods.COMILX_GetAvailDevList(ref _devList);
                        Log.Add(new LogInfo(AppState.loadingDeviceType, "COMILX_GetAvailDevList", errorCode, LogLevel.ERROR));
                        break;
                    case DevType.DAQ_DX:
                        // DX reports only a count and a handle, so the list is built by hand: one
                        // DX_GnGetDevInfo call per slot fills _infoList, then the count and array
                        // are copied into _devList so the common loop below treats all three
                        // libraries alike.
                        int _numDevices = 0;
                        errorCode = ElvaVia.DX.SafeNativeMethods.DX_GnLoadDevice(ref _numDevices, ref _deviceHandle);
                        Log.Add(new LogInfo(AppState.loadingDeviceType, "DX_GnLoadDevice", string.Format("numDevices = {0}, deviceHandle = {1}", _numDevices, _deviceHandle), errorCode, LogLevel.ERROR));
                        ElvaVia.Daq.DaqDevInfo[] _infoList = new ElvaVia.Daq.DaqDevInfo[_numDevices];
                        for (int i = 0; i < _numDevices; i++)
                        {
                            errorCode = ElvaVia.DX.SafeNativeMethods.DX_GnGetDevInfo(_deviceHandle, ref _infoList[i]);
                            Log.Add(new LogInfo(AppState.loadingDeviceType, "DX_GnGetDevInfo", string.Format("deviceHandle = {0}", _deviceHandle), errorCode, LogLevel.ERROR));
                        }
                        // With zero devices the array is empty, nNumDev becomes 0 and the early
                        // return below ends the call.
                        _devList.nNumDev = (ushort)_numDevices;
                        _devList.DevInfo = _infoList;
                        break;
                }
            }
            catch (BadImageFormatException)
            {
                // A wrong-architecture native library is recorded as OS_NOT_MATCH with no detail,
                // and the method returns without touching ZalmeRex.devices.
                ZalmeRex.devLoadErrorList.Add(new DeviceLoadError(AppState.loadingDeviceType.ToString(), DevLoadErrorEnum.OS_NOT_MATCH, ""));
                return;
            }
            catch (DllNotFoundException)
            {
                // The detail for a missing library comes from column 2 of the List.infoList row
                // whose column 0 equals the device type name.
                string[] _devInfo = List.infoList.Find(x => x[0].Equals(AppState.loadingDeviceType.ToString()));
                ZalmeRex.devLoadErrorList.Add(new DeviceLoadError(AppState.loadingDeviceType.ToString(), DevLoadErrorEnum.DLL_NOT_FOUND, _devInfo[2]) { devName = AppState.loadingDeviceType.ToString() });
                return;
            }
            catch (Exception e)
            {
                // Any other failure keeps the full exception text, including the stack trace, as
                // the detail.
                ZalmeRex.devLoadErrorList.Add(new DeviceLoadError(AppState.loadingDeviceType.ToString(), DevLoadErrorEnum.EXCEPTION, e.ToString()));
                return;
            }

            // No boards: returns before the closing DeviceLoad log entry.
            if (_devList.nNumDev == 0) return;

            for (int devIndex = 0; devIndex < _devList.nNumDev; devIndex++)
            {
                string _subSysId = _devList.DevInfo[devIndex].wSubSysID.ToString("X");
                // The subsystem ID is rendered as uppercase hex and matched as a substring of
                // column 0, so the first row whose column 0 contains that text wins; boards
                // without a row are skipped. In the row, column 1 is the product name and column 2
                // a device type name.
                string[] _devProd = List.moduleList.Find(x => x[0].Contains(_devList.DevInfo[devIndex].wSubSysID.ToString("X")));
                if (_devProd == null) continue;
                // Pulse입력보드가 잡히는 문제 예외 처리
                if (_devProd[2].Equals(DevType.PCI_Pulse.ToString())) continue;
                // When the DIO load option is set, product names containing SD4 or CP4 are left
                // out entirely.
                if (ZalmeRex.DeviceLoadOption.isDioLoaded && (_devProd[1].Contains("SD4") || _devProd[1].Contains("CP4"))) continue;

                // Example: instance 1 of WELREDEX-SD101 is named "[1] WELREDEX-SD101"; this name
                // later also selects the library for the usage-mask query.
                string devName = string.Format("[{0}] {1}", _devList.DevInfo[devIndex].nInstance, _devProd[1]);

                IoProperty _property = IoProperty.NONE;
                // Branches on the requested type because devType is reassigned inside the cases;
                // DX boards fall through, keeping devType DAQ_DX, the shared handle and
                // IoProperty.NONE.
                switch (AppState.loadingDeviceType)
                {
                    case DevType.DAQ_SD:
                        _deviceHandle = ElvaVia.CPSD.SafeNativeMethods.WELREDEX_LoadDevice(_devList.DevInfo[devIndex].wSubSysID, (int)_devList.DevInfo[devIndex].nInstance);
                        Log.Add(new LogInfo(AppState.loadingDeviceType, "WELREDEX_LoadDevice", string.Format("SubSysID = {0}. Instance = {1}", _devList.DevInfo[devIndex].wSubSysID, _devList.DevInfo[devIndex].nInstance), errorCode, LogLevel.ERROR));

                        // Reads the two characters after the first hyphen: "WELREDEX-CP401" gives
                        // "CP" and becomes DAQ_CP, "WELREDEX-SD301" gives "SD" and stays DAQ_SD.
                        devType = (_devProd[1].Substring(_devProd[1].IndexOf('-') + 1, 2) == "CP") ? DevType.DAQ_CP : DevType.DAQ_SD;
                        // The base flag is a raw value picked by family; the switches below OR
                        // capability flags onto it by exact product name, and a name can appear in
                        // several, e.g. WELREDEX-CP101 gets the four analog flags and
                        // Counter_8254.
                        _property = (IoProperty)((devType == DevType.DAQ_CP) ? 0x200000 : 0x400000);

                        switch (_devProd[1])
                        {
                            case "WELREDEX-CP401":
                            case "WELREDEX-SD301":
                            case "WELREDEX-SD403":
                            case "WELREDEX-SD502":
                                _property |= IoProperty.DioUsage;
                                break;
                        }
                        switch (_devProd[1])
                        {
                            case "WELREDEX-CP101":
                            case "WELREDEX-CP201":
                            case "WELREDEX-SD101":
                            case "WELREDEX-SD201":
                                _property |= IoProperty.AioRange | IoProperty.AioScan | IoProperty.AioDigit | IoProperty.AioVolt;
                                break;
                        }
                        switch (_devProd[1])
                        {
                            case "WELREDEX-CP101":
                            case "WELREDEX-CP201":
                            case "WELREDEX-CP501":
                                _property |= IoProperty.Counter_8254;
                                break;
                        }
                        switch (_devProd[1])
                        {
                            case "WELREDEX-SD101":
                            case "WELREDEX-SD102":
                            case "WELREDEX-SD103":
                            case "WELREDEX-SD201":
                            case "WELREDEX-SD301":
                                _property |= IoProperty.Counter_32bit;
                                break;
                        }
                        switch (_devProd[1])
                        {
                            case "WELREDEX-SD501":
                                _property |= IoProperty.Counter_Enc;
                                break;
                        }
                        break;
                    case DevType.DAQ_LX:
                        // Rows whose column 2 names another type are skipped; this Enum.Parse runs
                        // outside the try above, so a column 2 that is not a DevType name throws
                        // out of DeviceLoad.
                        if (!((DevType)Enum.Parse(typeof(DevType), _devProd[2])).Equals(DevType.DAQ_LX)) continue;
                        _deviceHandle = ElvaVia.LX.SafeNativeMethods.COMILX_LoadDevice(_devList.DevInfo[devIndex].wSubSysID, (int)_devList.DevInfo[devIndex].nInstance);
                        Log.Add(new LogInfo(AppState.loadingDeviceType, "COMILX_LoadDevice", string.Format("SubSysID = {0}. Instance = {1}", _devList.DevInfo[devIndex].wSubSysID, _devList.DevInfo[devIndex].nInstance), errorCode, LogLevel.ERROR));

                        // Three characters after the first hyphen decide the family: "LX1" gives
                        // DAQ_LX1, anything else DAQ_LX2.
                        devType = (DevType)((_devProd[1].Substring(_devProd[1].IndexOf('-') + 1, 3) == "LX1") ? DevType.DAQ_LX1 : DevType.DAQ_LX2);
                        _property = (IoProperty)((devType == DevType.DAQ_LX1) ? 0x800000 : 0x1000000);

                        _property |= IoProperty.DioUsage | IoProperty.AioRange | IoProperty.AioScan;


                        // The extra analog flags depend on the seeded value carrying the IsLX1
                        // bit, so LX2 boards keep only DioUsage, AioRange and AioScan.
                        if (_property.HasFlag(IoProperty.IsLX1))
                            _property |= IoProperty.AioDigit | IoProperty.AioVolt | IoProperty.AioSetInputType;
                        break;
                }
                // The board is registered before its channel blocks are built, so each Sum below
                // counts earlier devices' channels plus this board's so far; the handle is
                // assigned before GetVersion is called.
                Info_Dev info = new Info_Dev(devName, devType, (int)_devList.DevInfo[devIndex].nInstance, true);
                ZalmeRex.devices.Add(info);
                info.deviceHandle = _deviceHandle;
                info.GetVersion();

                // Each non-zero channel kind becomes one DevInfo_IO block starting at channel 0,
                // and its indexOnIoType is that kind's running total across every registered
                // device.
                if (_devList.DevInfo[devIndex].nNumDiChan != 0)
                {
                    // With DioUsage the input and output counts are added together: 16 DI and 16
                    // DO give a 32-channel DI block and a 32-channel DO block.
                    int value = (int)((_property.HasFlag(IoProperty.DioUsage)) ? _devList.DevInfo[devIndex].nNumDiChan + _devList.DevInfo[devIndex].nNumDoChan : _devList.DevInfo[devIndex].nNumDiChan);
                    DevInfo_IO di = new DevInfo_IO(info, value, 0, Item.IoType.DI, 0, Item.AioMode.Volt)
                    {
                        devType = devType,
                        indexOnIoType = ZalmeRex.devices.Sum(x => x.diList.Count),
                        indexOnDevice = info.diList.Count,
                        hDevice = _deviceHandle,
                        name = devName,
                        ioProperty = _property
                    };
                    info.diList.Add(di);
                }
                if (_devList.DevInfo[devIndex].nNumDoChan != 0)
                {
                    int value = (int)((_property.HasFlag(IoProperty.DioUsage)) ? _devList.DevInfo[devIndex].nNumDiChan + _devList.DevInfo[devIndex].nNumDoChan : _devList.DevInfo[devIndex].nNumDoChan);
                    DevInfo_IO _do = new DevInfo_IO(info, value, 0, Item.IoType.DO, 0, Item.AioMode.Volt)
                    {
                        devType = devType,
                        indexOnIoType = ZalmeRex.devices.Sum(x => x.doList.Count),
                        indexOnDevice = info.doList.Count,
                        hDevice = _deviceHandle,
                        name = devName,
                        ioProperty = _property
                    };
                    info.doList.Add(_do);
                    // For DioUsage boards the usage mask is read from the library chosen by the
                    // board name (LX, then DX, otherwise WELREDEX) and written to the log.
                    if (_property.HasFlag(IoProperty.DioUsage))
                    {
                        int usageMask = 0;
                        if (devName.Contains("LX"))
                        {
                            usageMask = ElvaVia.LX.SafeNativeMethods.COMILX_DIO_GetUsage(_deviceHandle);
                            Log.Add(new LogInfo(AppState.loadingDeviceType, "COMILX_DIO_GetUsage", string.Format("deviceHandle = {0}. usage = {1}", _deviceHandle, usageMask), LogLevel.CMD));
                        }
                        else if (devName.Contains("DX"))
                        {
                            ElvaVia.DX.SafeNativeMethods.DX_DioGetUsage(_deviceHandle, ref usageMask);
                            Log.Add(new LogInfo(AppState.loadingDeviceType, "DX_DioGetUsage", string.Format("deviceHandle = {0}. usage = {1}", _deviceHandle, usageMask), LogLevel.CMD));
                        }
                        else
                        {
                            usageMask = ElvaVia.CPSD.SafeNativeMethods.WELREDEX_DIO_GetUsage(_deviceHandle);
                            Log.Add(new LogInfo(AppState.loadingDeviceType, "WELREDEX_DIO_GetUsage", string.Format("deviceHandle = {0}. usage = {1}", _deviceHandle, usageMask), LogLevel.CMD));
                        }
                    }
                }
                // Analog, counter and pulse-generator blocks set indexOnIoType but leave
                // indexOnDevice unset.
                if (_devList.DevInfo[devIndex].nNumAdChan != 0)
                {
                    DevInfo_IO ai = new DevInfo_IO(info, _devList.DevInfo[devIndex].nNumAdChan, 0, Item.IoType.AI, 0, Item.AioMode.Volt)
                    {
                        devType = devType,
                        indexOnIoType = ZalmeRex.devices.Sum(x => x.aiList.Count),
                        hDevice = _deviceHandle,
                        name = devName,
                        ioProperty = _property
                    };
                    info.aiList.Add(ai);
                }
                if (_devList.DevInfo[devIndex].nNumDaChan != 0)
                {
                    DevInfo_IO ao = new DevInfo_IO(info, _devList.DevInfo[devIndex].nNumDaChan, 0, Item.IoType.AO, 0, Item.AioMode.Volt)
                    {
                        devType = devType,
                        indexOnIoType = ZalmeRex.devices.Sum(x => x.aoList.Count),
                        hDevice = _deviceHandle,
                        name = devName,
                        ioProperty = _property
                    };
                    info.aoList.Add(ao);
                }
                if (_devList.DevInfo[devIndex].nNumCntrChan != 0)
                {
                    DevInfo_IO counter = new DevInfo_IO(info, _devList.DevInfo[devIndex].nNumCntrChan, 0, Item.IoType.COUNTER, 0, Item.AioMode.Volt)
                    {
                        devType = devType,
                        indexOnIoType = ZalmeRex.devices.Sum(x => x.cntList.Count),
                        hDevice = _deviceHandle,
                        name = devName,
                        ioProperty = _property
                    };
                    info.cntList.Add(counter);
                }
                if (_devList.DevInfo[devIndex].nNumPgChan != 0)
                {
                    DevInfo_IO pg = new DevInfo_IO(info, _devList.DevInfo[devIndex].nNumPgChan, 0, Item.IoType.PG, 0, Item.AioMode.Volt)
                    {
                        devType = devType,
                        indexOnIoType = ZalmeRex.devices.Sum(x => x.pgList.Count),
                        hDevice = _deviceHandle,
                        name = devName,
                        ioProperty = _property
                    };
                    info.pgList.Add(pg);
                }
            }
            // Reached only when at least one board was enumerated.
            Log.Add(new LogInfo(AppState.loadingDeviceType, "DeviceLoad", LogLevel.CMD));
        }
    }
}
