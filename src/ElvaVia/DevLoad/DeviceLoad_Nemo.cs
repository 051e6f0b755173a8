/*
 * Registers the motion-network masters reported by one of four native libraries in
 * ZalmeRex.devices, along with the slave nodes and I/O modules behind each master. DeviceLoad asks
 * the chosen library for the device count, IDs and axis count, and records load exceptions in
 * ZalmeRex.devLoadErrorList instead of throwing. For each master it reads a node bit mask and
 * queries every set node through ZalmeRex.GnGetNodeInfo. Nodes reporting type 0 or HARDWARE_ERROR
 * are counted as plain axes on the master, and each SAME_WELREDEX node becomes a child Info_Dev
 * whose modules become Info_Mot and DevInfo_IO entries. Names and the device code come from the
 * ZalmeRex.installedDevList row for the type, and channel indexes are running totals over all
 * registered devices, so registration order matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElvaVia.NEMO_Def;
using ElvaVia.IO;
using ElvaVia.RTEX;
using ElvaVia.MLink3;
using ElvaVia.SSCNET3;
using ElvaVia.MLink2;

namespace ElvaVia
{
    public class DeviceLoad_Nemo
    {
        /// <summary>
        /// Single shared instance, created on first read of T.
        /// </summary>
        private static readonly Lazy<DeviceLoad_Nemo> instance = new Lazy<DeviceLoad_Nemo>(() => new DeviceLoad_Nemo());
        public static DeviceLoad_Nemo T { get { return instance.Value; } }

        private int errorCode = 0;

        public void DeviceLoad(DevType deviceType)
        {
            AppState.loadingDeviceType = deviceType;

            int numMotors = 0;
            int numDevices = 0;
            // Room for six master IDs; the native call gets a reference to the first slot, and the
            // loop later reads deviceID_Array[devIndex] for each reported device, so the IDs are
            // taken from consecutive slots.
            int[] deviceID_Array = new int[6];

            try
            {
                // Only the four listed types call a library; any other type leaves numDevices at
                // 0, so the method returns after the log entry.
                switch (deviceType)
                {
                    case DevType.RTEX:
                        errorCode = ElvaVia.RTEX.SafeNativeMethods.GnLoadDevice(ref numDevices, ref deviceID_Array[0], ref numMotors);
                        break;
                    case DevType.MLink3:
                        errorCode = ElvaVia.MLink3.SafeNativeMethods.GnLoadDevice(ref numDevices, ref deviceID_Array[0], ref numMotors);
                        break;
                    case DevType.SSCNET3:
                        errorCode = ElvaVia.SSCNET3.SafeNativeMethods.GnLoadDevice(ref numDevices, ref deviceID_Array[0], ref numMotors);
                        break;
                    case DevType.MLink2:
                        errorCode = ElvaVia.MLink2.SafeNativeMethods.GnLoadDevice(ref numDevices, ref deviceID_Array[0], ref numMotors);
                        break;
                }
                Log.Add(new LogInfo(AppState.loadingDeviceType, "DeviceLoad", string.Format("numDevices = {0}, numAxes = {1}", numDevices, numMotors), errorCode, LogLevel.ERROR));
            }
            catch (BadImageFormatException)
            {
                // The failure mapping is the same as in the DAQ loader: a wrong-architecture
                // library, a missing library (detail from List.infoList column 2) or any other
                // exception. Each one ends the call with nothing registered.
                ZalmeRex.devLoadErrorList.Add(new DeviceLoadError(AppState.loadingDeviceType.ToString(), DevLoadErrorEnum.OS_NOT_MATCH, ""));
                return;
            }
            catch (DllNotFoundException)
            {
                string[] _devInfo = List.infoList.Find(x => x[0].Equals(AppState.loadingDeviceType.ToString()));
                ZalmeRex.devLoadErrorList.Add(new DeviceLoadError(AppState.loadingDeviceType.ToString(), DevLoadErrorEnum.DLL_NOT_FOUND, _devInfo[2]) { devName = AppState.loadingDeviceType.ToString() });
                return;
            }
            catch (Exception e)
            {
                ZalmeRex.devLoadErrorList.Add(new DeviceLoadError(AppState.loadingDeviceType.ToString(), DevLoadErrorEnum.EXCEPTION, e.ToString()));
                return;
            }

            if (numDevices == 0) return;

            // The row whose column 2 equals the type name; every master of this type takes its
            // display name from columns 1 and 2 and its deviceCode from column 0.
            string[] installedDev = ZalmeRex.installedDevList.Find(x => x[2].Equals(deviceType.ToString()));

            for (int devIndex = 0; devIndex < numDevices; devIndex++)
            {
                int axis = 0;
                int numAxes = 0;
                int emptyAxes = 0;

                string devName = string.Empty;
                // Example: device ID 3 gives "[3] " followed by column 1 and then column 2 in
                // parentheses.
                devName = string.Format("[{0}] {1} ({2})", deviceID_Array[devIndex], installedDev[1], installedDev[2]);

                switch (deviceType)
                {
                    case DevType.RTEX:
                        errorCode = ElvaVia.RTEX.SafeNativeMethods.GnGetAxisMap(deviceID_Array[devIndex], ref numAxes);
                        break;
                    case DevType.MLink3:
                        errorCode = ElvaVia.MLink3.SafeNativeMethods.GnGetAxisMap(deviceID_Array[devIndex], ref numAxes);
                        break;
                    case DevType.SSCNET3:
                        errorCode = ElvaVia.SSCNET3.SafeNativeMethods.GnGetAxisMap(deviceID_Array[devIndex], ref numAxes);
                        break;
                    case DevType.MLink2:
                        errorCode = ElvaVia.MLink2.SafeNativeMethods.GnGetAxisMap(deviceID_Array[devIndex], ref numAxes);
                        break;
                }
                // numAxes actually receives a bit mask of occupied node positions, as the log
                // label shows; a non-zero code skips this master before any Info_Dev is created.
                Log.Add(new LogInfo(AppState.loadingDeviceType, "GnGetAxisMap", string.Format("deviceID = {0} axesMapMask = {1}", deviceID_Array[devIndex], numAxes), errorCode, LogLevel.ERROR));
                if (errorCode != 0) continue;

                // Master
                Info_Dev info = new Info_Dev(devName, AppState.loadingDeviceType, deviceID_Array[devIndex], true);
                info.deviceCode = installedDev[0];

                // Registered before its slaves, so the slaves' I/O index sums come after this
                // master's channels.
                ZalmeRex.devices.Add(info);
                info.GetVersion();

                // 슬레이브 정보도 조회해서 Motion List에 추가한다.
                if (numAxes == 0)
                {
                    Log.Add(new LogInfo(AppState.loadingDeviceType, "GnGetAxisMap", string.Format("deviceID : {0}. Axis is nothing", deviceID_Array[devIndex])));
                }
                else
                {
                    int nodeIndex = 0;
                    // Walks the mask bit by bit: nodeIndex visits every position, and axis adds
                    // the value of each set bit, so the loop ends once all set bits are consumed.
                    // Example: mask 10 (binary 1010) skips node 0, handles node 1 (axis 2), skips
                    // node 2, handles node 3 (axis 10) and stops.
                    while (axis < numAxes)
                    {
                        if (((numAxes >> nodeIndex) & 1) != 1)
                        {
                            nodeIndex++;
                            continue;
                        }
                        ElvaVia.NEMO_Def.SafeNativeMethods.SlaveInfo _motInfo = new ElvaVia.NEMO_Def.SafeNativeMethods.SlaveInfo();
                        // Node info is read through the master's DeviceIndex; nSlaveType picks the
                        // branch, and any other type adds nothing but still advances the walk.
                        ZalmeRex.GnGetNodeInfo(info.DeviceIndex, nodeIndex, ref _motInfo, ref errorCode);

                        if (_motInfo.nSlaveType == 0 || _motInfo.nSlaveType == (ushort)Item.NodeMaster.HARDWARE_ERROR)
                        {
                            // These nodes are only counted here; the total becomes one Info_Mot on
                            // the master after the walk.
                            emptyAxes++;
                        }
                        else if (_motInfo.nSlaveType == (ushort)Item.NodeMaster.SAME_WELREDEX)
                        {
                            // The display name uses the NodeMaster name of the type shifted by 20
                            // only when isAllNet is set, while slaveDeviceType below is always
                            // shifted by 20.
                            string slvName = string.Format("[{0}] {1}", nodeIndex, (Item.NodeMaster)((ZalmeRex.DeviceLoadOption.isAllNet) ? deviceType + 20 : deviceType));
                            int diChannel = 0;
                            int aiChannel = 0;
                            int aoChannel = 0;

                            DevType slaveDeviceType = (DevType)((int)deviceType + 20);
                            // The slave shares the master's device ID and links to it through
                            // parent; it is registered before its modules so their index sums
                            // include it.
                            Info_Dev _slaveInfo = new Info_Dev(slvName, slaveDeviceType, deviceID_Array[devIndex], true);
                            _slaveInfo.parent = info;
                            ZalmeRex.devices.Add(_slaveInfo);

                            int slvAxis = 0;
                            int slvIndex = 0;

                            int moduleIndex = 0;
                            // slvIndex counts handled modules against nNumModule while moduleIndex
                            // walks ModuleType; brush-motor entries advance only moduleIndex, so
                            // they use up no part of nNumModule. Example: types BRUSH, AXIS, DI
                            // with nNumModule 2 handle entries 1 and 2.
                            while (slvIndex < _motInfo.nNumModule)
                            {
                                if (_motInfo.ModuleType[moduleIndex] == (ushort)Item.SlaveModuleTypeEx.BRUSH_MOTOR)
                                {
                                    moduleIndex++;
                                    continue;
                                }
                                else
                                {
                                    int slaveNodeType = (_motInfo.ModuleType[moduleIndex]);
                                    // With isAllNet the module type is shifted by 10 before it is
                                    // named through SlaveNodeType_NEMO; the switch below still
                                    // tests the unshifted type.
                                    slaveNodeType = (ZalmeRex.DeviceLoadOption.isAllNet) ? (slaveNodeType + 10) : slaveNodeType;
                                    string devName2 = string.Format("[{0}] {1}", moduleIndex, ((Item.SlaveNodeType_NEMO)slaveNodeType).ToString());
                                    switch (_motInfo.ModuleType[moduleIndex])
                                    {
                                        case (ushort)Item.SlaveModuleTypeEx.AXIS:
                                            {
                                                devName2 = string.Format("[{0}] {1}", moduleIndex, ((Item.SlaveNodeType_NEMO)slaveNodeType).ToString());
                                                // Each axis module adds two axes numbered from
                                                // slvAxis: the first module at 0, the next at 2.
                                                Info_Mot slvMotion = new Info_Mot(_slaveInfo, 2, slvAxis, devName2, nodeIndex);
                                                _slaveInfo.motionList.Add(slvMotion);
                                                slvAxis += 2;
                                            }
                                            break;
                                        case (ushort)Item.SlaveModuleTypeEx.DI:
                                            {
                                                DevInfo_IO _di = new DevInfo_IO(_slaveInfo, 32, diChannel, Item.IoType.DI, nodeIndex, Item.AioMode.Volt)
                                                {
                                                    indexOnIoType = ZalmeRex.devices.Sum(x => x.diList.Count),
                                                    indexOnDevice = _slaveInfo.diList.Count,
                                                    name = devName2,
                                                    ioProperty = IoProperty.HasParent | IoProperty.IsEIP | IoProperty.IsNEMO
                                                };
                                                _slaveInfo.diList.Add(_di);
                                                // DI, DO and DIO modules share diChannel as their
                                                // start, so a DI module followed by a DO module
                                                // gives the DO block start channel 32.
                                                diChannel += 32;
                                            }
                                            break;
                                        case (ushort)Item.SlaveModuleTypeEx.DO:
                                            {
                                                DevInfo_IO _do = new DevInfo_IO(_slaveInfo, 32, diChannel, Item.IoType.DO, nodeIndex, Item.AioMode.Volt)
                                                {
                                                    indexOnIoType = ZalmeRex.devices.Sum(x => x.doList.Count),
                                                    indexOnDevice = _slaveInfo.doList.Count,
                                                    name = devName2,
                                                    ioProperty = IoProperty.HasParent | IoProperty.IsEIP | IoProperty.IsNEMO
                                                };
                                                _slaveInfo.doList.Add(_do);
                                                diChannel += 32;
                                            }
                                            break;
                                        case (ushort)Item.SlaveModuleTypeEx.DIO:
                                            {
                                                // A DIO module yields a 16-channel DI block and a
                                                // 16-channel DO block at the same start channel,
                                                // then advances the shared counter by 32.
                                                DevInfo_IO _di = new DevInfo_IO(_slaveInfo, 16, diChannel, Item.IoType.DI, nodeIndex, Item.AioMode.Volt)
                                                {
                                                    indexOnIoType = ZalmeRex.devices.Sum(x => x.diList.Count),
                                                    indexOnDevice = _slaveInfo.diList.Count,
                                                    name = devName2,
                                                    ioProperty = IoProperty.DioMode | IoProperty.HasParent | IoProperty.IsEIP | IoProperty.IsNEMO
                                                };
                                                _slaveInfo.diList.Add(_di);
                                                _di = new DevInfo_IO(_slaveInfo, 16, diChannel, Item.IoType.DO, nodeIndex, Item.AioMode.Volt)
                                                {
                                                    indexOnIoType = ZalmeRex.devices.Sum(x => x.doList.Count),
                                                    indexOnDevice = _slaveInfo.doList.Count,
                                                    name = devName2,
                                                    ioProperty = IoProperty.DioMode | IoProperty.HasParent | IoProperty.IsEIP | IoProperty.IsNEMO
                                                };
                                                _slaveInfo.doList.Add(_di);
                                                diChannel += 32;
                                            }
                                            break;
                                        case (ushort)Item.SlaveModuleTypeEx.AI:
                                            {
                                                // Analog blocks keep their own counters, 8 inputs or
                                                // 4 outputs per module, and set indexOnIoType but no
                                                // indexOnDevice.
                                                DevInfo_IO _ai = new DevInfo_IO(_slaveInfo, 8, aiChannel, Item.IoType.AI, nodeIndex, Item.AioMode.Volt)
                                                {
                                                    indexOnIoType = ZalmeRex.devices.Sum(x => x.aiList.Count),
                                                    name = devName2,
                                                    ioProperty = IoProperty.AioMode | IoProperty.AioRange | IoProperty.AioDigit | IoProperty.AioVolt | IoProperty.AioCurrent | IoProperty.HasParent | IoProperty.IsEIP | IoProperty.IsNEMO
                                                };
                                                _slaveInfo.aiList.Add(_ai);
                                                aiChannel += 8;
                                            }
                                            break;
                                        case (ushort)Item.SlaveModuleTypeEx.AO:
                                            {
                                                DevInfo_IO ao = new DevInfo_IO(_slaveInfo, 4, aoChannel, Item.IoType.AO, nodeIndex, Item.AioMode.Volt)
                                                {
                                                    indexOnIoType = ZalmeRex.devices.Sum(x => x.aoList.Count),
                                                    name = devName2,
                                                    ioProperty = IoProperty.AioDigit | IoProperty.AioVolt | IoProperty.AioCurrent | IoProperty.HasParent | IoProperty.IsEIP | IoProperty.IsNEMO
                                                };
                                                _slaveInfo.aoList.Add(ao);
                                                aoChannel += 4;
                                            }
                                            break;
                                        default:
                                            break;
                                    }
                                    // Runs for every non-brush module, including unmatched types,
                                    // so each one counts toward nNumModule.
                                    slvIndex++;
                                }
                                moduleIndex++;
                            }
                            // With more than one axis module, an entry spanning all slvAxis axes
                            // is placed first: two modules give slvAxis 4, so a 4-axis "MC02P"
                            // entry goes ahead of the two 2-axis entries.
                            if (slvAxis > 2)
                            {
                                Info_Mot _motion = new Info_Mot(_slaveInfo, slvAxis, 0, "MC02P", nodeIndex);
                                _slaveInfo.motionList.Insert(0, _motion);
                            }
                        }
                        axis += 1 << nodeIndex;
                        nodeIndex++;
                    }
                }
                // Counted nodes are grouped into one unnamed motion entry on the master; three
                // such nodes give a 3-axis entry.
                if (emptyAxes > 0) info.motionList.Add(new Info_Mot(info, emptyAxes, 0, "", 0));
                // Logged once for each master that passed GnGetAxisMap.
                Log.Add(new LogInfo(AppState.loadingDeviceType, "DeviceLoad", LogLevel.CMD));
            }

        }
    }
}
