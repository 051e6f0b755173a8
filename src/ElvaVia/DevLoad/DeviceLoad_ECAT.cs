/*
 * Discovers EtherCAT networks through the native SDK and turns each network and its configured
 * slaves into device records in ZalmeRex.devices. DeviceLoad loads the SDK and loops over the
 * networks. For each network, GetNetInfo creates an Info_Dev, then GetSlaveInfo reads each slave's
 * configuration into the shared slaveCfg field and dispatches by axis type to IO builders or axis
 * counters. Scan state is carried in instance fields rather than parameters, so the order matters:
 * slaveCfg, module and funcCount must be set before the DI, DO, AI, AO and ETC builders read them.
 * Axis counts summed over a network's slaves end up as one Info_Mot on that device.
 */
using ElvaVia.EtherCAT;
using ElvaVia.EtherCAT.Slave;
using ElvaVia.IO;
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace ElvaVia
{
    /// <summary>
    /// Single shared loader reached through T. All scan state lives in its fields and is reset only
    /// per network, so one load must finish before another starts.
    /// </summary>
    public class DeviceLoad_ECAT
    {
        #region Singleton
        /// <summary>
        /// Lazy&lt;T&gt; builds the instance on first access to T and hands back that same object
        /// afterwards.
        /// </summary>
        private static readonly Lazy<DeviceLoad_ECAT> instance = new Lazy<DeviceLoad_ECAT>(() => new DeviceLoad_ECAT());
        public static DeviceLoad_ECAT T { get => instance.Value; }
        #endregion

        /// <summary> 이더캣으로 연결된 장비 정보를 가져옴 </summary>
        SafeNativeMethods.TEcDevInfo DevInfo = new SafeNativeMethods.TEcDevInfo();
        /// <summary> Slave Device Configure 정보 </summary>
        SafeNativeMethods.TEcSlaveCfg slaveCfg = new SafeNativeMethods.TEcSlaveCfg();

        /// <summary> 구동부에 범용출력이 지원되는지 </summary>
        bool isDriverDoSupport = true;
        /// <summary> 장비에 등록된 모션 축 갯수 </summary>
        int axisCount = 0;
        /// <summary> 마지막 장비정보 불러오기 함수의 에러코드 </summary>
        int errorCode = 0;
        /// <summary> StepServo를 하나라도 사용하였으면 true </summary>
        bool hasStep = false;
        /// <summary> 번들 모듈의 기능 갯수 </summary>
        int funcCount = 0;

        /// <summary>
        /// Device record for the network being scanned; the IO builders and the motion summary
        /// attach their entries to it.
        /// </summary>
        Info_Dev currentDevice;
        /// <summary>
        /// Index of the network being scanned; DeviceLoad uses it as its loop counter and the slave
        /// handlers pass it to every SDK call.
        /// </summary>
        int netID;
        /// <summary>
        /// True when the current IO slave exposes more than one of DI, DO, AI and AO, which
        /// switches the block naming scheme.
        /// </summary>
        bool isMultiFunction;
        /// <summary>
        /// Module table row matched for the current IO slave. Element 1 is the display name,
        /// element 2 is the category compared with "ETC", and element 3 is the count parsed for
        /// counter and serial blocks.
        /// </summary>
        string[] module;

        /// <summary> Job 전체 구현 </summary>
        internal void DeviceLoad()
        {
            // Set first so every log entry and error record below is tagged with the EtherCAT
            // type.
            AppState.loadingDeviceType = DevType.EtherCAT;
            errorCode = 0;
            try
            {
                // Native load call. Only a return code of 0 or -12 lets the scan continue; any
                // other code ends it without adding an error record.
                SafeNativeMethods.ecGn_LoadDevice(ref errorCode);
                if (errorCode != 0 && errorCode != -12) return;
            }
            catch (BadImageFormatException)
            {
                // This exception is raised when the native library cannot be loaded into this
                // process, typically because of an architecture mismatch, so it is reported as an
                // OS mismatch.
                ZalmeRex.devLoadErrorList.Add(new DeviceLoadError(AppState.loadingDeviceType.ToString(), DevLoadErrorEnum.OS_NOT_MATCH, ""));
                return;
            }
            catch (DllNotFoundException)
            {
                ZalmeRex.devLoadErrorList.Add(new DeviceLoadError(AppState.loadingDeviceType.ToString(), DevLoadErrorEnum.DLL_NOT_FOUND, "WelredexEcatSdk.dll") { devName = AppState.loadingDeviceType.ToString() });
                return;
            }
            catch (Exception e)
            {
                // Any other failure during loading is recorded with its full exception text.
                ZalmeRex.devLoadErrorList.Add(new DeviceLoadError(AppState.loadingDeviceType.ToString(), DevLoadErrorEnum.EXCEPTION, e.ToString()));
                return;
            }
            // A non-zero error code or a negative count stops here; a count of zero simply skips
            // the loop.
            int netCount = SafeNativeMethods.ecGn_GetNumNetworks(ref errorCode);
            Log.Add(new LogInfo(AppState.loadingDeviceType, "ecGn_GetNumNetworks", "NetCount = " + netCount, errorCode, LogLevel.CMD));
            if (errorCode != 0 || netCount < 0) return;
            // The loop variable is the netID field itself, which GetNetInfo and its callees read
            // instead of taking it as a parameter.
            for (netID = 0; netID < netCount; netID++) GetNetInfo();
        }

        /// <summary>
        /// Builds the record for one network: it names the device, registers it globally before any
        /// slave is read, reads its version, then scans its slaves.
        /// </summary>
        void GetNetInfo()
        {
            string devName = GetDevInfo(netID);
            currentDevice = new Info_Dev(devName, AppState.loadingDeviceType, netID, true);
            // The device is added before its slaves are scanned, so each later Sum over
            // ZalmeRex.devices already counts this device's own lists when computing global
            // indices.
            ZalmeRex.devices.Add(currentDevice);
            currentDevice.GetVersion();

            // Drive outputs are offered only from firmware version 19300 upward; this flag gates
            // AddDriverDO for every servo slave on this network.
            isDriverDoSupport = currentDevice.curVer_FW >= 19300;

            // Per-network reset; without it, axis counts and the step flag would carry over from
            // the previous network.
            axisCount = 0;
            hasStep = false;
            GetSlaveInfo(netID);
        }

        /// <summary> 장비 정보 캐치 함수. DeviceID, Version </summary>
        /// <param name="netID"></param>
        string GetDevInfo(int netID)
        {
            // Maps the network index to the SDK device index, then fills the shared DevInfo, whose
            // ProdId is also read later by GetDiInfo.
            int devIdx = SafeNativeMethods.ecNet_GetDevIdx(netID);
            SafeNativeMethods.ecGn_GetDevInfo(devIdx, ref DevInfo, ref errorCode);
            string devName = string.Empty;
            // Known product IDs get a name prefixed with the network index, so netID 1 gives "[1]
            // " plus the model. ID 0 and unknown IDs both return an empty name, but only unknown
            // non-zero IDs are logged.
            switch (DevInfo.ProdId)
            {
                case 42335:
                    devName = string.Format("[{0}] WELREDEX-LX550", netID);
                    break;
                case 42320:
                    devName = string.Format("[{0}] WELREDEX-LX551", netID);
                    break;
                case 42321:
                    devName = string.Format("[{0}] WELREDEX-LX552", netID);
                    break;
                case 42322:
                    devName = string.Format("[{0}] WELREDEX-LX554", netID);
                    break;
                case 42328:
                    devName = string.Format("[{0}] StandAlone EtherCAT", netID);
                    break;
                case 0:
                    break;
                default:
                    Log.Add(new LogInfo(AppState.loadingDeviceType, "ECAT_Load", "Undefined EhterCAT device is installed"));
                    break;
            }
            return devName;
        }

        /// <summary>
        /// Walks every configured slave of one network and classifies each by axis type, then
        /// records the network's motion axes as a single Info_Mot.
        /// </summary>
        void GetSlaveInfo(int netID)
        {

            // If this call fails, the device is left with no slave entries and no motion entry.
            uint slaveCount = SafeNativeMethods.ecNet_GetCfgSlaveCount(netID, ref errorCode);
            Log.Add(new LogInfo(AppState.loadingDeviceType, "ecNet_GetCfgSlaveCount", "slaveCount = " + slaveCount, errorCode, LogLevel.CMD));
            if (errorCode != 0) return;
            //slaveId의 첨자는 ushort다.
            for (ushort slaveID = 0; slaveID < slaveCount; slaveID++)
            {
                // Overwrites the shared slaveCfg for this slave; every handler called below reads
                // it rather than a parameter.
                SafeNativeMethods.ecCfg_GetSlaveConfig(netID, slaveID, ref slaveCfg, ref errorCode);
                Log.Add(new LogInfo(AppState.loadingDeviceType, "ecCfg_GetSlaveConfig", string.Format("netID : {0}. slaveIndex : {1}, AxisType : {2}, VendorID : 0x{3:X}. ProdCode : 0x{4:X}.", netID, slaveID, slaveCfg.AxisType, slaveCfg.VendId, slaveCfg.ProdCode), errorCode, LogLevel.CMD));
                // Axis types outside these groups are logged above but add nothing.
                switch (slaveCfg.AxisType)
                {
                    //DIO
                    case AxisType.NONE:
                        GetSlaveInfo_AxisType_0(slaveID);
                        break;
                    //모션
                    case AxisType.ServoOrPulse:
                        GetSlaveInfo_AxisType_1(slaveID);
                        break;
                    //스텝
                    case AxisType.StepServo:
                    case AxisType.StepPulse:
                        GetSlaveInfo_AxisType_2();
                        break;

                    default:
                        break;
                }
            }

            // Only networks with at least one counted axis get a motion entry.
            if (axisCount > 0)
            {
                //Step모터가 있을 경우, ecMn_GetNoOfAxes 함수가 유효한 값을 리턴하지 못한다.
                if (!hasStep)
                {
                    byte[] buffer = new byte[64];
                    // Without step slaves, the count returned here replaces the sum built in the
                    // slave loop; with step slaves the summed count is kept.
                    axisCount = SafeNativeMethods.ecmGn_GetAxisList(netID, buffer, 64, ref errorCode);
                }
                // One motion record per network carries the total axis count.
                currentDevice.motionList.Add(new Info_Mot(currentDevice, axisCount, 0, string.Empty, 0));
            }

            Log.Add(new LogInfo(AppState.loadingDeviceType, "EtherCAT Load", "End", LogLevel.INFO));
        }

        /// <summary>
        /// Handles IO-only slaves. It resolves the module row and display name, reads the slave's
        /// channel layout, counts how many IO kinds it has, then lets each builder add its block.
        /// </summary>
        void GetSlaveInfo_AxisType_0(int slaveID)
        {
            string name = "UnKnown";
            // Picks the first module row that holds the product code in upper-case hex as one of
            // its elements; for example, code 0x1A2B is looked up as "1A2B".
            module = List.moduleList.Find(x => x.Contains(slaveCfg.ProdCode.ToString("X")));
            if (module == null)
            {
                Log.Add(new LogInfo(AppState.loadingDeviceType, "Load", string.Format("Undefinded module. VendorID : 0x{0:X}. ProductCode : 0x{1:X}.", slaveCfg.VendId, slaveCfg.ProdCode), LogLevel.ERROR));
                // The fallback row keeps the same four-element shape, so later reads of module[1]
                // to module[3] still work. Its "ETC" category makes GetEtcInfo skip it.
                module = new string[] { slaveCfg.ProdCode.ToString("X"), "Undefinded module", "ETC", "0" };
            }
            // Formats the physical address as four hex digits, then two spaces and the module
            // name; for example, address 0x1001 gives "[1001]  " followed by the name.
            name = string.Format("[{0:X4}]  {1}", slaveCfg.PhysAddr, module[1]);

            SafeNativeMethods.TEcSlvTypeInfo slaveTypeInfo = new SafeNativeMethods.TEcSlvTypeInfo();
            // Fills the channel counts and start channels for DI, DO, AI and AO that the builders
            // below use; the result is only logged.
            SafeNativeMethods.ecSlv_GetTypeInfo_A(netID, slaveID, ref slaveTypeInfo, ref errorCode);
            Log.Add(new LogInfo(AppState.loadingDeviceType, "ecSlv_GetTypeInfo", string.Format("netID : {0}. slaveIndex : {1}. PhysAddr : 0x{2}", netID, slaveID, slaveCfg.PhysAddr), errorCode, LogLevel.CMD));

            // funcCount ends between 0 and 4. A slave with only DI and DO channels gives 2, which
            // makes it multi-function, while 0 lets GetEtcInfo treat it as a special module.
            funcCount = 0;
            funcCount += (slaveTypeInfo.DiInfo.NumChannels > 0) ? 1 : 0;
            funcCount += (slaveTypeInfo.DoInfo.NumChannels > 0) ? 1 : 0;
            funcCount += (slaveTypeInfo.aiInfo.NumChannels > 0) ? 1 : 0;
            funcCount += (slaveTypeInfo.aoInfo.NumChannels > 0) ? 1 : 0;
            isMultiFunction = funcCount > 1;

            // Each builder returns early when its channel count is zero; GetEtcInfo runs last and
            // acts only when all four counts were zero.
            GetDiInfo(ref slaveTypeInfo, name);
            GetDoInfo(ref slaveTypeInfo, name);
            GetAiInfo(ref slaveTypeInfo, name);
            GetAoInfo(ref slaveTypeInfo, name);
            GetEtcInfo(ref slaveTypeInfo, name);
        }

        /// <summary>
        /// Counts axes for a servo or pulse slave: it uses the configured AxisCount when that is
        /// non-zero, otherwise a vendor- or product-specific rule.
        /// </summary>
        void GetSlaveInfo_AxisType_1(int slaveID)
        {
            if (slaveCfg.AxisCount != 0) axisCount += (int)slaveCfg.AxisCount;
            else
            {
                switch (slaveCfg.VendId)
                {
                    case 702:
                        int eepromValue = 0;
                        // For this vendor ID, the axis count is derived from an EEPROM value; a
                        // failed read adds no axes.
                        SafeNativeMethods.ecSlv_ReadEEPR_A(netID, slaveID, 12, 4, ref eepromValue, ref errorCode);
                        if (errorCode == 0)
                        {
                            string hexValue = eepromValue.ToString("X");
                            int eepromAxisCount = 0;
                            // Drops the lowest four hex digits and counts the non-zero digits
                            // left. For example, 0x1010000 gives "1010000", then "101", then "11",
                            // so 2 axes. Any value of 0xFFFF or less adds nothing.
                            if (hexValue.Length > 4) eepromAxisCount = hexValue.Substring(0, hexValue.Length - 4).Replace("0", "").Length;
                            axisCount += eepromAxisCount;
                        }
                        break;
                    default:
                        // For other vendors with a zero AxisCount, product codes 770 and 771 count
                        // as 2 and 3 axes, and any other slave counts as one.
                        if (slaveCfg.ProdCode == 770) axisCount += 2;
                        else if (slaveCfg.ProdCode == 771) axisCount += 3;
                        else axisCount++;
                        break;
                }
            }
            // Drive outputs are added only when both the firmware gate from GetNetInfo and the
            // motionIoVisible option allow it.
            if (isDriverDoSupport && ZalmeRex.DeviceLoadOption.motionIoVisible)
            {
                // Converts the slave index to an axis number, which becomes the DO block's axis ID
                // and appears in its parent name.
                int index = SafeNativeMethods.ecmGn_SlaveIndexToAxis(netID, slaveID, ref errorCode);
                AddDriverDO(currentDevice, slaveCfg, index);
            }

        }

        /// <summary>
        /// Counts axes for step slaves by product code and sets hasStep, which later keeps the
        /// summed count instead of the SDK axis list.
        /// </summary>
        void GetSlaveInfo_AxisType_2()
        {
            hasStep = true;
            switch (slaveCfg.ProdCode)
            {
                case 1345501025:
                    axisCount += 1;
                    break;
                case 1345472354:
                case 1345509202:
                    axisCount += 2;
                    break;
                // This six-axis product also gets DI, DO and counter blocks whose handles point
                // into its process data.
                case 1345468262:
                    axisCount += 6;
                    IntPtr diBuffer = SafeNativeMethods.ecSlv_InPDO_GetBufPtr(netID, slaveCfg.PhysAddr, 0, ref errorCode);
                    // Moves the pointer past six InPDO-sized records, matching the six axes
                    // counted above; for example, a 20-byte record moves it 120 bytes.
                    diBuffer = diBuffer + Marshal.SizeOf(typeof(EtherCAT.Slave.CMC.InPDO)) * 6;
                    // Defines 16 DI channels. indexOnIoType is the number of DI blocks on all
                    // devices so far, which gives a global position, while indexOnDevice gives the
                    // local one.
                    DevInfo_IO TmpDiList = new DevInfo_IO(currentDevice, 16, 0, Item.IoType.DI, 0, Item.AioMode.Volt)
                    {
                        devType = DevType.EtherCAT_CMC,
                        indexOnIoType = ZalmeRex.devices.Sum(x => x.diList.Count),
                        indexOnDevice = currentDevice.diList.Count,
                        hDevice = diBuffer,
                        name = string.Format("{0}", "Digital In"),
                        physAddr = slaveCfg.PhysAddr,
                        ioProperty = IoProperty.IsECAT,
                        parentName = string.Format("[{0:X4}]  CMC", slaveCfg.PhysAddr)
                    };
                    currentDevice.diList.Add(TmpDiList);

                    IntPtr doBuffer = SafeNativeMethods.ecSlv_OutPDO_GetBufPtr(netID, slaveCfg.PhysAddr, 0, ref errorCode);
                    // Uses the same offset scheme for outputs, with the OutPDO record size.
                    doBuffer = doBuffer + Marshal.SizeOf(typeof(EtherCAT.Slave.CMC.OutPDO)) * 6;
                    TmpDiList = new DevInfo_IO(currentDevice, 12, 0, Item.IoType.DO, 0, Item.AioMode.Volt)
                    {
                        devType = DevType.EtherCAT_CMC,
                        indexOnIoType = ZalmeRex.devices.Sum(x => x.doList.Count),
                        indexOnDevice = currentDevice.doList.Count,
                        hDevice = doBuffer,
                        name = string.Format("{0}", "Digital Out"),
                        physAddr = slaveCfg.PhysAddr,
                        ioProperty = IoProperty.IsECAT,
                        parentName = string.Format("[{0:X4}]  CMC", slaveCfg.PhysAddr)
                    };
                    currentDevice.doList.Add(TmpDiList);

                    // Three-channel counter block, numbered globally among the counter blocks of
                    // all devices.
                    TmpDiList = new DevInfo_IO(currentDevice, 3, 0, Item.IoType.COUNTER, 0, Item.AioMode.Volt)
                    {
                        devType = DevType.EtherCAT_CMC,
                        indexOnIoType = ZalmeRex.devices.Sum(x => x.cntList.Count),
                        name = string.Format("{0}", "Counter"),
                        physAddr = slaveCfg.PhysAddr,
                        ioProperty = IoProperty.IsECAT,
                        parentName = string.Format("[{0:X4}]  CMC", slaveCfg.PhysAddr)
                    };
                    currentDevice.cntList.Add(TmpDiList);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Adds one DI block for the slave's digital inputs, keeping the SDK start channel and
        /// flagging use of local channels.
        /// </summary>
        void GetDiInfo(ref SafeNativeMethods.TEcSlvTypeInfo slaveTypeInfo, string name)
        {
            if (slaveTypeInfo.DiInfo.NumChannels == 0) return;
            // The global block index equals the number of DI blocks already on all devices; for
            // example, 2 on one device and 1 on another gives 3.
            int index = ZalmeRex.devices.Sum(x => x.diList.Count);
            // In multi-function mode the block is named by address and the module name moves to
            // parentName; otherwise the block carries the module name and has no parent.
            DevInfo_IO tmpDiList = new DevInfo_IO(currentDevice, slaveTypeInfo.DiInfo.NumChannels, slaveTypeInfo.DiInfo.StaGlobChannel, Item.IoType.DI, 0, Item.AioMode.Volt)
            {
                indexOnIoType = index,
                indexOnDevice = currentDevice.diList.Count,
                name = isMultiFunction ? string.Format("[{0:X4}] Digital In", slaveCfg.PhysAddr) : name,
                parentName = isMultiFunction ? name : string.Empty,
                physAddr = slaveCfg.PhysAddr,
                ioProperty = IoProperty.IsECAT | IoProperty.UsingLocalCh
            };
            // Latch support comes from the device's SupportedFunction flags but is withheld for
            // product ID 42328; DevInfo still holds the value read in GetDevInfo.
            if (currentDevice.supportedFunction.HasFlag(SupportedFunction.DiLatch) && DevInfo.ProdId != 42328) tmpDiList.ioProperty |= IoProperty.DiLatch;
            currentDevice.diList.Add(tmpDiList);
        }

        /// <summary>
        /// Mirrors GetDiInfo for digital outputs, without the latch check.
        /// </summary>
        void GetDoInfo(ref SafeNativeMethods.TEcSlvTypeInfo slaveTypeInfo, string name)
        {
            if (slaveTypeInfo.DoInfo.NumChannels == 0) return;
            // The global DO index counts every DO block so far, including the drive output blocks
            // added by AddDriverDO.
            int index = ZalmeRex.devices.Sum(x => x.doList.Count);
            DevInfo_IO tmpDiList = new DevInfo_IO(currentDevice, slaveTypeInfo.DoInfo.NumChannels, slaveTypeInfo.DoInfo.StaGlobChannel, Item.IoType.DO, 0, Item.AioMode.Volt)
            {
                indexOnIoType = index,
                indexOnDevice = currentDevice.doList.Count,
                name = isMultiFunction ? string.Format("[{0:X4}] Digital Out", slaveCfg.PhysAddr) : name,
                parentName = isMultiFunction ? name : string.Empty,
                physAddr = slaveCfg.PhysAddr,
                ioProperty = IoProperty.IsECAT | IoProperty.UsingLocalCh,
            };
            currentDevice.doList.Add(tmpDiList);
        }

        /// <summary>
        /// Adds one AI block. For vendor ID 0xAAAAAAAA, volt and current flags are derived from the
        /// module name; every other vendor gets the volt flag only.
        /// </summary>
        void GetAiInfo(ref SafeNativeMethods.TEcSlvTypeInfo slaveTypeInfo, string name)
        {
            if (slaveTypeInfo.aiInfo.NumChannels == 0) return;
            int index = ZalmeRex.devices.Sum(x => x.aiList.Count);
            DevInfo_IO tmpDiList = new DevInfo_IO(currentDevice, slaveTypeInfo.aiInfo.NumChannels, slaveTypeInfo.aiInfo.StaGlobChannel, Item.IoType.AI, 0, name.Contains("I") ? Item.AioMode.Current : Item.AioMode.Volt)
            {
                indexOnIoType = index,
                indexOnDevice = currentDevice.aiList.Count,
                name = isMultiFunction ? string.Format("[{0:X4}] Analog In", slaveCfg.PhysAddr) : name,
                parentName = isMultiFunction ? name : string.Empty,
                physAddr = slaveCfg.PhysAddr,
                ioProperty = IoProperty.AioValueType | IoProperty.IsECAT
            };

            //Is Comizoa Device
            string trim = string.Empty;
            // Only slaves with this vendor ID get the vendor flag and the name-based volt or
            // current flags.
            if (slaveCfg.VendId == 0xAAAAAAAA)
            {
                tmpDiList.ioProperty |= IoProperty.IsComizoa;
                if (module[1].Length > 7)
                {
                    trim = module[1].Substring(6, 1);
                    switch (trim)
                    {
                        case "V":
                            tmpDiList.ioProperty |= IoProperty.AioVolt;
                            break;
                        case "I":
                            tmpDiList.ioProperty |= IoProperty.AioCurrent;
                            break;
                        default:
                            tmpDiList.ioProperty |= IoProperty.AioVolt | IoProperty.AioCurrent;
                            break;
                    }
                }
                else
                {
                    tmpDiList.ioProperty |= IoProperty.AioVolt | IoProperty.AioCurrent;
                }
                // Names containing ETS also get AioRange.
                if (name.Contains("ETS")) tmpDiList.ioProperty |= IoProperty.AioRange;
            }
            else tmpDiList.ioProperty |= IoProperty.AioVolt;
            currentDevice.aiList.Add(tmpDiList);
        }

        /// <summary>
        /// Works like GetAiInfo for analog outputs, except that product code 1345508358 never gets
        /// AioRange even when its name contains ETS.
        /// </summary>
        void GetAoInfo(ref SafeNativeMethods.TEcSlvTypeInfo slaveTypeInfo, string name)
        {
            if (slaveTypeInfo.aoInfo.NumChannels == 0) return;
            int index = ZalmeRex.devices.Sum(x => x.aoList.Count);
            DevInfo_IO tmpDiList = new DevInfo_IO(currentDevice, slaveTypeInfo.aoInfo.NumChannels, slaveTypeInfo.aoInfo.StaGlobChannel, Item.IoType.AO, 0, name.Contains("I") ? Item.AioMode.Current : Item.AioMode.Volt)
            {
                indexOnIoType = index,
                indexOnDevice = currentDevice.aoList.Count,
                name = isMultiFunction ? string.Format("[{0:X4}] Analog Out", slaveCfg.PhysAddr) : name,
                parentName = isMultiFunction ? name : string.Empty,
                physAddr = slaveCfg.PhysAddr,
                ioProperty = IoProperty.AioValueType | IoProperty.IsECAT
            };
            if (slaveCfg.VendId == 0xAAAAAAAA)
            {
                tmpDiList.ioProperty |= IoProperty.IsComizoa;
                if (module[1].Length > 7)
                {
                    switch (module[1].Substring(6, 1))
                    {
                        case "V":
                            tmpDiList.ioProperty |= IoProperty.AioVolt;
                            break;
                        case "I":
                            tmpDiList.ioProperty |= IoProperty.AioCurrent;
                            break;
                        default:
                            tmpDiList.ioProperty |= IoProperty.AioVolt | IoProperty.AioCurrent;
                            break;
                    }
                }
                else tmpDiList.ioProperty |= IoProperty.AioVolt | IoProperty.AioCurrent;

                if (name.Contains("ETS"))
                {
                    if (slaveCfg.ProdCode != 1345508358) tmpDiList.ioProperty |= IoProperty.AioRange;
                }
            }
            else
            {
                tmpDiList.ioProperty |= IoProperty.AioVolt;
            }
            currentDevice.aoList.Add(tmpDiList);
        }

        /// <summary>
        /// Handles slaves with no DI, DO, AI or AO channels. By product code it adds counter,
        /// serial, step or six-axis entries, or else an unknown entry.
        /// </summary>
        void GetEtcInfo(ref SafeNativeMethods.TEcSlvTypeInfo slaveTypeInfo, string name)
        {
            // Any slave with regular IO channels was already handled by the other builders.
            if (funcCount > 0) return;
            // A zero product code is only logged. Rows whose category is ETC, including the
            // fallback row, add nothing.
            if (slaveCfg.ProdCode == 0)
            {
                Log.Add(new LogInfo(AppState.loadingDeviceType, "ECAT_Load_CNT", "Undefined EtherCAT Module is connected", LogLevel.ERROR));
                return;
            }
            else if (module[2].Equals("ETC")) return;

            int count;
            switch (slaveCfg.ProdCode)
            {
                // This product code is accepted but adds nothing.
                case 1345503488:
                    break;
                case 1345467730:
                case 1345504600:
                    // The channel count comes from module element 3; a non-numeric value leaves
                    // the count at 0.
                    int.TryParse(module[3], out count);
                    DevInfo_IO tmpDiList = new DevInfo_IO(currentDevice, count, 0, Item.IoType.COUNTER, 0, Item.AioMode.Volt)
                    {
                        indexOnIoType = ZalmeRex.devices.Sum(x => x.cntList.Count),
                        name = name,
                        physAddr = slaveCfg.PhysAddr,
                        ioProperty = IoProperty.IsECAT
                    };
                    currentDevice.cntList.Add(tmpDiList);
                    break;
                case 1345504770:
                case 1345504786:
                case 1345508904:
                    int.TryParse(module[3], out count);
                    tmpDiList = new DevInfo_IO(currentDevice, count, 0, Item.IoType.SERIAL, 0, Item.AioMode.Volt)
                    {
                        indexOnIoType = ZalmeRex.devices.Sum(x => x.serialList.Count),
                        name = name,
                        physAddr = slaveCfg.PhysAddr,
                        ioProperty = IoProperty.IsECAT
                    };
                    currentDevice.serialList.Add(tmpDiList);
                    break;
                // These codes repeat the step handling of GetSlaveInfo_AxisType_2 for slaves
                // reported as IO-only, including the six-axis product below with its DI, DO and
                // counter blocks.
                case 1345472354:
                case 1345509202:
                    axisCount += 2;
                    hasStep = true;
                    break;
                case 1345468262:
                    axisCount += 6;
                    hasStep = true;
                    IntPtr diBuffer = SafeNativeMethods.ecSlv_InPDO_GetBufPtr(netID, slaveCfg.PhysAddr, 0, ref errorCode);
                    diBuffer = diBuffer + Marshal.SizeOf(typeof(EtherCAT.Slave.CMC.InPDO)) * 6;
                    tmpDiList = new DevInfo_IO(currentDevice, 16, 0, Item.IoType.DI, 0, Item.AioMode.Volt)
                    {
                        devType = DevType.EtherCAT_CMC,
                        indexOnIoType = ZalmeRex.devices.Sum(x => x.diList.Count),
                        indexOnDevice = currentDevice.diList.Count,
                        hDevice = diBuffer,
                        name = string.Format("{0}", "Digital In"),
                        physAddr = slaveCfg.PhysAddr,
                        ioProperty = IoProperty.IsECAT,
                        parentName = string.Format("[{0:X4}]  CMC", slaveCfg.PhysAddr)
                    };
                    currentDevice.diList.Add(tmpDiList);

                    IntPtr doBuffer = SafeNativeMethods.ecSlv_OutPDO_GetBufPtr(netID, slaveCfg.PhysAddr, 0, ref errorCode);
                    doBuffer = doBuffer + Marshal.SizeOf(typeof(EtherCAT.Slave.CMC.OutPDO)) * 6;
                    tmpDiList = new DevInfo_IO(currentDevice, 12, 0, Item.IoType.DO, 0, Item.AioMode.Volt)
                    {
                        devType = DevType.EtherCAT_CMC,
                        indexOnIoType = ZalmeRex.devices.Sum(x => x.doList.Count),
                        indexOnDevice = currentDevice.doList.Count,
                        hDevice = doBuffer,
                        name = string.Format("{0}", "Digital Out"),
                        physAddr = slaveCfg.PhysAddr,
                        ioProperty = IoProperty.IsECAT,
                        parentName = string.Format("[{0:X4}]  CMC", slaveCfg.PhysAddr)
                    };
                    currentDevice.doList.Add(tmpDiList);

                    tmpDiList = new DevInfo_IO(currentDevice, 3, 0, Item.IoType.COUNTER, 0, Item.AioMode.Volt)
                    {
                        devType = DevType.EtherCAT_CMC,
                        indexOnIoType = ZalmeRex.devices.Sum(x => x.cntList.Count),
                        name = string.Format("{0}", "Counter"),
                        physAddr = slaveCfg.PhysAddr,
                        ioProperty = IoProperty.IsECAT,
                        parentName = string.Format("[{0:X4}]  CMC", slaveCfg.PhysAddr)
                    };
                    currentDevice.cntList.Add(tmpDiList);
                    break;
                default:
                    // Any other code with a non-ETC module row becomes a channel-less entry in
                    // unKnownList, so it still appears under the device.
                    tmpDiList = new DevInfo_IO(currentDevice, 0, 0, Item.IoType.NONE, 0, Item.AioMode.Volt)
                    {
                        devType = DevType.NONE,
                        name = name,
                        physAddr = slaveCfg.PhysAddr,
                    };
                    currentDevice.unKnownList.Add(tmpDiList);
                    break;
            }
        }

        /// <summary>
        /// Adds a 32-channel DO block for a drive, tagged with driver flags and the axis number;
        /// for example, address 0x1001 and axis 3 give the parent name "[1001] Axis 03".
        /// </summary>
        void AddDriverDO(Info_Dev dev, SafeNativeMethods.TEcSlaveCfg slaveCfg, int axisID)
        {

            // Counts come from currentDevice while the block is added to dev; the call in
            // GetSlaveInfo_AxisType_1 passes currentDevice for both.
            DevInfo_IO tmpDO = new DevInfo_IO(currentDevice, 32, 0, Item.IoType.DO, axisID, Item.AioMode.Volt)
            {
                devType = DevType.EtherCAT,
                indexOnIoType = ZalmeRex.devices.Sum(x => x.doList.Count),
                indexOnDevice = currentDevice.doList.Count,
                name = string.Format("{0}", "Digital Out"),
                physAddr = slaveCfg.PhysAddr,
                ioProperty = IoProperty.IsECAT | IoProperty.IsDriver,
                parentName = string.Format("[{0:X4}] Axis {1:00}", slaveCfg.PhysAddr, axisID)
            };
            tmpDO.ioProperty |= IoProperty.DriverDO;
            tmpDO.ioProperty |= IoProperty.IsECAT;
            dev.doList.Add(tmpDO);
        }
    }
}
