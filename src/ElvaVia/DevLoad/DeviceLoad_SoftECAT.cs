/*
 * Loads the software EtherCAT master through its native library, scans the slaves on each network
 * and registers one Info_Dev per network in ZalmeRex.devices. Each slave's product info is matched
 * against a List.moduleList row that gives the module name, I/O kind and channel count. For each
 * kind, the channels a slave adds become a DevInfo_IO block that continues where the previous
 * block of that kind ended. Load exceptions are recorded in ZalmeRex.devLoadErrorList, while a
 * non-zero code from loading or scanning ends the call after only a log entry.
 */
using ElvaVia.EtherCAT.SoftECAT;
using ElvaVia.IO;
using System;
using System.Linq;

namespace ElvaVia
{
    public class DeviceLoad_SoftECAT
    {
        private static readonly Lazy<DeviceLoad_SoftECAT> instance = new Lazy<DeviceLoad_SoftECAT>(() => new DeviceLoad_SoftECAT());
        public static DeviceLoad_SoftECAT T { get { return instance.Value; } }

        private int errorCode = 0;

        public void DeviceLoad()
        {
            AppState.loadingDeviceType = DevType.Soft_EtherCAT;
            errorCode = 0;

            // Only one network, index 0, is scanned.
            int numNetses = 1;

            #region load Slaves
            try
            {
                SafeNativeMethods.ecGn_LoadDevices(ref errorCode);
                Log.Add(new LogInfo(AppState.loadingDeviceType, "ecGn_LoadDevices", "", errorCode, LogLevel.CMD));
                // A reported error ends the call with just this log entry; no error record is
                // added.
                if (errorCode != 0) return;
            }
            catch (BadImageFormatException)
            {
                ZalmeRex.devLoadErrorList.Add(new DeviceLoadError(AppState.loadingDeviceType.ToString(), DevLoadErrorEnum.OS_NOT_MATCH, ""));
                return;
            }
            catch (DllNotFoundException)
            {
                // The detail here is a fixed library file name rather than a List.infoList lookup.
                ZalmeRex.devLoadErrorList.Add(new DeviceLoadError(AppState.loadingDeviceType.ToString(), DevLoadErrorEnum.DLL_NOT_FOUND, "WelredexSWEcatSdk.dll") { devName = AppState.loadingDeviceType.ToString() });
                return;
            }
            catch (Exception e)
            {
                ZalmeRex.devLoadErrorList.Add(new DeviceLoadError(AppState.loadingDeviceType.ToString(), DevLoadErrorEnum.EXCEPTION, e.ToString()));
                return;
            }
            #endregion

            for (int netIndex = 0; netIndex < numNetses; netIndex++)
            {
                uint numSlvsScanned = 0;
                numSlvsScanned = SafeNativeMethods.ecNet_ScanSlaves(netIndex, ref errorCode);
                Log.Add(new LogInfo(AppState.loadingDeviceType, "ecNet_ScanSlaves", string.Format("netID = {0}. slaveCount = {1}", netIndex, numSlvsScanned), errorCode, LogLevel.CMD));
                // A scan error returns from the whole method and skips the closing DeviceLoad log
                // entry.
                if (errorCode != 0) return;

                string devName;
                devName = string.Format("[{0}] Soft EtherCAT", netIndex);

                // The network index doubles as the device index.
                Info_Dev info = new Info_Dev(devName, DevType.Soft_EtherCAT, netIndex, true);
                ZalmeRex.devices.Add(info);
                info.GetVersion();

                // Each pair holds a kind's running channel total and the total already covered by
                // blocks; their difference after a slave is the size of that slave's new block.
                int diCount = 0;
                int diTemp = 0;
                int doCount = 0;
                int doTemp = 0;
                int aiCount = 0;
                int aiTemp = 0;
                int aoCount = 0;
                int aoTemp = 0;
                int serialCount = 0;

                for (int i = 0; i < numSlvsScanned; i++)
                {
                    SafeNativeMethods.TEcSlvProdInfoEx prodInfo = new SafeNativeMethods.TEcSlvProdInfoEx();
                    // Slave positions passed to the library are 1-based, hence i + 1.
                    SafeNativeMethods.ecSlv_GetProdInfo_A(netIndex, i + 1, ref prodInfo, ref errorCode);
                    Log.Add(new LogInfo(AppState.loadingDeviceType, "ecSlv_GetProdInfo_A", string.Format("netID = {0}", netIndex), errorCode, LogLevel.CMD));

                    // Matches a row with any column exactly equal to the hex EEPROM revision text,
                    // not a substring.
                    string[] module = List.moduleList.Find(x => x.Contains(prodInfo.eep_rev.ToString("X")));
                    if (module == null)
                    {
                        Log.Add(new LogInfo(AppState.loadingDeviceType, "Load", string.Format("Undefinded module : {0}", prodInfo.eep_rev.ToString("X")), LogLevel.ERROR));
                        continue;
                    }
                    // Example: slave 3 becomes "[03]  " followed by column 1; this name is reused
                    // for every block below and is checked for "ETS" and "I".
                    devName = string.Format("[{0:00}]  {1}", i, module[1]);

                    // Column 3 is the channel count; "0" skips the slave, and a value that does
                    // not parse leaves nCh at 0 so no block is added.
                    if (module[3].Equals("0")) continue;
                    serialCount = 0;
                    int nCh = 0;
                    int.TryParse(module[3], out nCh);
                    switch (module[2])
                    {
                        case "DI":
                            diCount += nCh;
                            break;
                        case "DO":
                            doCount += nCh;
                            break;
                        case "AI":
                            aiCount += nCh;
                            break;
                        case "AO":
                            aoCount += nCh;
                            break;
                        case "DIO":
                            diCount += nCh;
                            doCount += nCh;
                            break;
                        case "SERIAL":
                            int.TryParse(module[3], out serialCount);
                            break;
                        default:
                            break;
                    }

                    // Example: a 16-channel DI slave then an 8-channel DI slave give blocks of 16
                    // from channel 0 and 8 from channel 16; a DIO slave adds equal DI and DO
                    // blocks.
                    if (diCount != diTemp)
                    {
                        DevInfo_IO di = new DevInfo_IO(info, diCount - diTemp, diTemp, Item.IoType.DI, 0, Item.AioMode.Volt)
                        {
                            indexOnIoType = ZalmeRex.devices.Sum(x => x.diList.Count),
                            indexOnDevice = info.diList.Count,
                            name = devName,
                            ioProperty = IoProperty.IsECAT
                        };
                        info.diList.Add(di);
                        diTemp = diCount;
                    }
                    if (doCount != doTemp)
                    {
                        DevInfo_IO _do = new DevInfo_IO(info, doCount - doTemp, doTemp, Item.IoType.DO, 0, Item.AioMode.Volt)
                        {
                            indexOnIoType = ZalmeRex.devices.Sum(x => x.doList.Count),
                            indexOnDevice = info.doList.Count,
                            name = devName,
                            ioProperty = IoProperty.IsECAT
                        };
                        info.doList.Add(_do);
                        doTemp = doCount;
                    }
                    if (aiCount != aiTemp)
                    {
                        DevInfo_IO ai = new DevInfo_IO(info, aiCount - aiTemp, aiTemp, Item.IoType.AI, 0, Item.AioMode.Volt)
                        {
                            indexOnIoType = ZalmeRex.devices.Sum(x => x.aiList.Count),
                            hDevice = (IntPtr)(i + 1), // slvIndex = slaveIndex + 1
                            name = devName,
                            ioProperty = IoProperty.IsECAT
                        };
                        if (devName.Contains("ETS"))
                            ai.ioProperty |= IoProperty.AioMode | IoProperty.AioRange | IoProperty.AioValueType;
                        info.aiList.Add(ai);
                        aiTemp = aiCount;
                    }
                    if (aoCount != aoTemp)
                    {
                        DevInfo_IO ao = new DevInfo_IO(info, aoCount - aoTemp, aoTemp, Item.IoType.AO, 0, devName.Contains("I") ? Item.AioMode.Current : Item.AioMode.Volt)
                        {
                            indexOnIoType = ZalmeRex.devices.Sum(x => x.aoList.Count),
                            hDevice = (IntPtr)(i + 1), // slvIndex = slaveIndex + 1
                            name = devName,
                            ioProperty = IoProperty.IsECAT
                        };
                        if (devName.Contains("ETS"))
                            ao.ioProperty |= IoProperty.AioMode | IoProperty.AioRange | IoProperty.AioValueType;
                        info.aoList.Add(ao);
                        aoTemp = aoCount;
                    }
                }
            }
            Log.Add(new LogInfo(AppState.loadingDeviceType, "DeviceLoad", LogLevel.CMD));
        }
    }
}
