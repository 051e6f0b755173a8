/*
 * Loads C-Net master boards through native calls, registers each one as an Info_Dev in
 * ZalmeRex.devices, and splits each board's slave modules into DI, DO, AI and AO channel entries.
 * The already-loaded code triggers a reload. Any other nonzero load result, or any exception
 * during loading, ends the method, and exceptions are recorded in ZalmeRex.devLoadErrorList. For
 * each master, the slave table is read and each slave's type code is mapped to a name through
 * CNetSlaveType. Running bit offsets are accumulated per type. Rings are started only after every
 * master has been enumerated.
 */
using ElvaVia.CNet;
using ElvaVia.IO;
using System;
using System.Linq;
using System.IO.Ports;

namespace ElvaVia
{

    /// <summary>
    /// C-Net 장치를 로딩한다.
    /// </summary>
    public class DeviceLoad_CNet
    {
        /// <summary>
        /// Shared lazily created instance; the public constructor still allows separate instances
        /// to be made.
        /// </summary>
        public static DeviceLoad_CNet T { get { return instance.Value; } }
        public DeviceLoad_CNet() { }
        private static readonly Lazy<DeviceLoad_CNet> instance = new Lazy<DeviceLoad_CNet>(() => new DeviceLoad_CNet());

        /// <summary>
        /// Holds the last native return code; each native call overwrites it and it is logged right
        /// after.
        /// </summary>
        private int errorCode = 0;

        /// <summary>
        /// C-Net 장치를 로드한다.
        /// </summary>
        public void DeviceLoad()
        {
            // Set first because every log entry and load error in this method takes its device
            // type from this global.
            AppState.loadingDeviceType = DevType.CNet;

            int totalMasterDeviceCount = 0, ring0SlaveCount = 0, ring1SlaveCount = 0;
            try
            {
                // Fills totalMasterDeviceCount by ref; that count drives the master loop below.
                errorCode = CNet.SafeNativeMethods.cmnGnLoadDevice(ZalmeRex.DeviceLoadOption.isDeviceReset, ref totalMasterDeviceCount);
                Log.Add(new LogInfo(AppState.loadingDeviceType, "cmnGnLoadDevice", string.Format("isResetDevice = {0}. totalMasterDeviceCount = {1}", ZalmeRex.DeviceLoadOption.isDeviceReset, totalMasterDeviceCount), errorCode, LogLevel.ERROR));
                if (errorCode == -10000) // 이미 로드된 장치일 경우
                {
                    // The reload result is logged but not tested, so the loop runs with whatever
                    // count the reload reported.
                    errorCode = CNet.SafeNativeMethods.cmnGnReloadDevice(0, ref totalMasterDeviceCount);
                    Log.Add(new LogInfo(AppState.loadingDeviceType, "cmnGnReloadDevice", string.Format("isResetDevice = {0}. totalMasterDeviceCount = {1}", ZalmeRex.DeviceLoadOption.isDeviceReset, totalMasterDeviceCount), errorCode, LogLevel.ERROR));
                }
                else if (errorCode != 0) { return; }
            }
            catch (BadImageFormatException)
            {
                ZalmeRex.devLoadErrorList.Add(new DeviceLoadError(AppState.loadingDeviceType.ToString(), DevLoadErrorEnum.OS_NOT_MATCH, ""));
                return;
            }
            catch (DllNotFoundException)
            {
                // Looks up the info row whose first column equals the device type name; its third
                // column becomes the error detail.
                string[] info = List.infoList.Find(x => x[0].Equals(AppState.loadingDeviceType.ToString()));
                ZalmeRex.devLoadErrorList.Add(new DeviceLoadError(AppState.loadingDeviceType.ToString(), DevLoadErrorEnum.DLL_NOT_FOUND, info[2]) { devName = AppState.loadingDeviceType.ToString() });
                return;
            }
            catch (Exception ex)
            {
                ZalmeRex.devLoadErrorList.Add(new DeviceLoadError(AppState.loadingDeviceType.ToString(), DevLoadErrorEnum.EXCEPTION, ex.ToString()));
                return;
            }

            // Offsets and indices declared inside this loop restart for each master, so channel
            // offsets are relative to one board.
            for (int deviceNo = 0; deviceNo < totalMasterDeviceCount; deviceNo++)
            {
                string name = string.Format("[{0}] WELREDEX-LX412b (C-Net)", deviceNo);
                Info_Dev dev = new Info_Dev(name, AppState.loadingDeviceType, deviceNo, true);
                // Added before its slaves are classified, so the cross-device Sum calls below
                // already include this board's lists.
                ZalmeRex.devices.Add(dev);

                dev.GetVersion();
                // 스레이브 디바이스 목록 불러오기
                CNet.SafeNativeMethods.TCMNDevInfo slaveInfoList = new CNet.SafeNativeMethods.TCMNDevInfo();
                errorCode = CNet.SafeNativeMethods.cmnGnGetSlaveInfoAll(deviceNo, ref slaveInfoList, ref ring0SlaveCount, ref ring1SlaveCount);
                Log.Add(new LogInfo(AppState.loadingDeviceType, "cmnGnGetSlaveInfoAll", string.Format("deviceNo = {0}. ring0SlaveCount = {1}. ring1SlaveCount = {2}", deviceNo, ring0SlaveCount, ring1SlaveCount), errorCode, LogLevel.ERROR));

                // 스레이브 디바이스 분류해서 장치 리스트에 등록하기
                int dOffset = 0, dIndex = 0;
                int aiOffset = 0;
                int aoOffset = 0;
                int slaveBit = 0;
                for (int slaveIndex = 0; slaveIndex < slaveInfoList.nTotalDevNumber; slaveIndex++)
                {
                    // The type code is bits 1 to 6 of nDevInfo; e.g. nDevInfo 0x09 gives (9 >> 1)
                    // & 0x3F = 4, which maps to "32-00 (DI)". A code missing from the table throws
                    // here, outside the try block.
                    int devCode = (slaveInfoList.SlaveInfo[slaveIndex].nDevInfo >> 1) & 0x3F;
                    string slaveType = CNetSlaveType.T[devCode];
                    name = string.Format("[{0}] {1}", slaveInfoList.SlaveInfo[slaveIndex].nDevNumber.ToString(), slaveType);
                    // Listed types without a case, such as "DEV_DATA", "AIRTD" or "SC04_I485",
                    // fall to default and get no channel entry.
                    switch (slaveType)
                    {
                        case "32-00 (DI)":          // 32-00 (DI)
                        case "16-00 (DI)":          // 16-00 (DI)
                            slaveBit = slaveType.Contains("32") ? 32 : 16;
                            // indexOnIoType is the DI count over all loaded devices before this
                            // add, which makes it a global index; indexOnDevice counts only this
                            // board's DI entries.
                            dev.diList.Add(new DevInfo_IO(dev, slaveBit, dOffset, Item.IoType.DI, 0, Item.AioMode.Volt) { indexOnIoType = ZalmeRex.devices.Sum(x => x.diList.Count), indexOnDevice = dev.diList.Count, name = name, ioProperty = IoProperty.IsCnet });
                            // dOffset is the running DI bit position; e.g. a 32-bit DI followed by
                            // a 16-16 DIO gives DI offsets 0 and 32, leaving dOffset at 48.
                            dOffset += slaveBit;
                            break;
                        case "00-32 (DO)":          // 00-32 (DO)
                        case "00-16 (DO)":          // 00-16 (DO)
                        case "00-24 (DO)":          // 00-24 (DO)
                            // "00-32" gives 32 and "00-24" gives 24; any other DO type gives 16.
                            slaveBit = slaveType.Contains("32") ? 32 : slaveType.Contains("24") ? 24 : 16;
                            dev.doList.Add(new DevInfo_IO(dev, slaveBit, dIndex, Item.IoType.DO, 0, Item.AioMode.Volt) { indexOnIoType = ZalmeRex.devices.Sum(x => x.doList.Count), indexOnDevice = dev.doList.Count, name = name, ioProperty = IoProperty.IsCnet });
                            // dIndex tracks DO bits separately from DI, so in the example above
                            // the DIO's DO part starts at 0 and leaves dIndex at 16.
                            dIndex += slaveBit;
                            break;
                        case "16-16 (DIO)":         // 16-16 (DIO)
                        case "08-08 (DIO)":         // 08-08 (DIO)
                            // A DIO slave adds one DI entry and one DO entry of equal width:
                            // "16-16" gives 16 bits and "08-08" gives 8.
                            slaveBit = slaveType.Contains("16") ? 16 : 8;
                            dev.diList.Add(new DevInfo_IO(dev, slaveBit, dOffset, Item.IoType.DI, 0, Item.AioMode.Volt) { indexOnIoType = ZalmeRex.devices.Sum(x => x.diList.Count), indexOnDevice = dev.diList.Count, name = name, ioProperty = IoProperty.IsCnet });
                            dOffset += slaveBit;
                            dev.doList.Add(new DevInfo_IO(dev, slaveBit, dIndex, Item.IoType.DO, 0, Item.AioMode.Volt) { indexOnIoType = ZalmeRex.devices.Sum(x => x.doList.Count), indexOnDevice = dev.doList.Count, name = name, ioProperty = IoProperty.IsCnet });
                            dIndex += slaveBit;
                            break;
                        case "AI08A":               // AI08A
                            // Analog entries use fixed channel counts, 8 in and 4 out, and do not
                            // set indexOnDevice.
                            dev.aiList.Add(new DevInfo_IO(dev, 8, aiOffset, Item.IoType.AI, 0, Item.AioMode.Volt) { indexOnIoType = ZalmeRex.devices.Sum(x => x.aiList.Count), name = name, ioProperty = IoProperty.AioDigit | IoProperty.AioVolt | IoProperty.AioCurrent | IoProperty.IsCnet });
                            aiOffset += 8;
                            break;
                        case "AO04V":               // AO04V
                            dev.aoList.Add(new DevInfo_IO(dev, 4, aoOffset, Item.IoType.AO, 0, Item.AioMode.Volt) { indexOnIoType = ZalmeRex.devices.Sum(x => x.aoList.Count), name = name, ioProperty = IoProperty.AioDigit | IoProperty.AioVolt | IoProperty.AioCurrent | IoProperty.IsCnet });
                            aoOffset += 4;
                            break;
                        default:
                            break;
                    }
                }
            }

            Log.Add(new LogInfo(AppState.loadingDeviceType, "DeviceLoad", LogLevel.CMD));
            // Runs once after all boards are enumerated, even when no master was found.
            errorCode = CNet.SafeNativeMethods.cmnGnStartRingAll();
            Log.Add(new LogInfo(AppState.loadingDeviceType, "cmnGnStartRingAll", errorCode, LogLevel.ERROR));

        }
    }
}
