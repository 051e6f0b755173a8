/*
 * Discovers networked nodes through a native SDK and records each one, with its motion, digital,
 * analog and counter modules, as entries in the shared ZalmeRex.devices list. DeviceLoad must run
 * its steps in order: load the library, search or re-search the network, read all node
 * information, then walk the nodes. Each node becomes an Info_Dev, and each CNET master module on
 * it becomes a child Info_Dev. GetNodeType builds the model-name labels. Load failures are
 * recorded in ZalmeRex.devLoadErrorList, native return codes pass through the shared errorCode
 * field, and AppState.loadingDeviceType tags every log and error entry.
 */
using System;
using System.Linq;
using System.Text;
using ElvaVia.cEIP;
using static ElvaVia.Item;
using System.Runtime.InteropServices;

namespace ElvaVia
{
    /// <summary>
    /// Reachable only through the lazily created single instance exposed by T, so the errorCode
    /// field is shared by every call.
    /// </summary>
    public class DeviceLoad_Ceip
    {
        //===========================================
        //# Singleton
        private static readonly Lazy<DeviceLoad_Ceip> instance = new Lazy<DeviceLoad_Ceip>(() => new DeviceLoad_Ceip());
        public static DeviceLoad_Ceip T { get { return instance.Value; } }

        /// <summary>
        /// isAllNet only changes naming: it picks the aNM_S2_M_CLIENT master over ceNM_POE and the
        /// "aNS-" prefix over "ce" for CNET master names; the device type and all native calls stay
        /// the same.
        /// </summary>
        public void DeviceLoad(bool isAllNet = false)
        {
            // Set first because every LogInfo and DeviceLoadError below reads it, including those
            // in the catch blocks.
            AppState.loadingDeviceType = DevType.cEIP;
            int isSearchedDev = 0;
            int resultNode = 0;

            try
            {
                // A nonzero code here ends the load silently through the else branch; only the log
                // entry records it.
                errorCode = SafeNativeMethods.ceGnLoad();
                Log.Add(new LogInfo(AppState.loadingDeviceType, "ceGnLoad", errorCode));

                if (errorCode == 0)
                {
                    // The returned code is logged but not checked; only isSearchedDev decides
                    // whether the fresh search or the re-search runs.
                    errorCode = SafeNativeMethods.ceGnIsSearchedDevice(ref isSearchedDev);
                    Log.Add(new LogInfo(AppState.loadingDeviceType, "ceGnIsSearchedDevice", string.Format("isSearchedDev = {0}", isSearchedDev), errorCode));
                    System.Threading.Thread.Sleep(10); // Frontend에서 인식하지 못하는 문제가 발생하여 SLEEP 호출

                    if (isSearchedDev == 0)
                    {
                        // Node count and timeout come from ZalmeRex.DeviceLoadOption; the third
                        // argument 0 is logged as isblocking = false; resultNode receives the
                        // number of nodes found.
                        errorCode = SafeNativeMethods.ceGnSearchDevice((ushort)ZalmeRex.DeviceLoadOption.nodeCountForScan, ZalmeRex.DeviceLoadOption.nodeScanTimeOut, (ushort)0, ref resultNode);
                        Log.Add(new LogInfo(AppState.loadingDeviceType, "ceGnSearchDevice", string.Format("realNode = {0}. timeOut = {1}. isblocking = false. resultNode = {2}", ZalmeRex.DeviceLoadOption.nodeCountForScan, ZalmeRex.DeviceLoadOption.nodeScanTimeOut, resultNode), errorCode));
                    }
                    else
                    {
                        errorCode = SafeNativeMethods.ceGnReSearchDevice((ushort)ZalmeRex.DeviceLoadOption.nodeCountForScan, ZalmeRex.DeviceLoadOption.nodeScanTimeOut, (ushort)0, ref resultNode);
                        Log.Add(new LogInfo(AppState.loadingDeviceType, "ceGnReSearchDevice", string.Format("realNode = {0}. timeOut = {1}. isblocking = false. resultNode = {2}", ZalmeRex.DeviceLoadOption.nodeCountForScan, ZalmeRex.DeviceLoadOption.nodeScanTimeOut, resultNode), errorCode));
                    }

                    // With no nodes found the method returns before any device is added.
                    if (resultNode == 0)
                        return;
                }
                else
                    return;
            }
            catch (AccessViolationException)
            {
                // The try covers only library loading and searching; these three exception types
                // are turned into error records, and any other exception propagates to the caller.
                ZalmeRex.devLoadErrorList.Add(new DeviceLoadError(AppState.loadingDeviceType.ToString(), DevLoadErrorEnum.DAEMON_NOT_MATCH));
                return;
            }
            catch (BadImageFormatException)
            {
                ZalmeRex.devLoadErrorList.Add(new DeviceLoadError(AppState.loadingDeviceType.ToString(), DevLoadErrorEnum.OS_NOT_MATCH));
                return;
            }
            catch (DllNotFoundException)
            {
                // The initializer sets devName to the same text already passed as the first
                // constructor argument.
                ZalmeRex.devLoadErrorList.Add(new DeviceLoadError(AppState.loadingDeviceType.ToString(), DevLoadErrorEnum.DLL_NOT_FOUND, "ceSDK.dll")
                {
                    devName = AppState.loadingDeviceType.ToString()
                });
                return;
            }

            SafeNativeMethods.TNodeInformation NodeInfo = new SafeNativeMethods.TNodeInformation();
            // The code is only logged; the loop below reads resultNode entries of NodeInfo.Node
            // whatever this call returned.
            errorCode = SafeNativeMethods.cemAdvGetAllNodeInformation(ref NodeInfo);
            Log.Add(new LogInfo(AppState.loadingDeviceType, "cemAdvGetAllNodeInformation", errorCode));

            // Apart from motionChSum, which is reset per node, these counters run across all nodes
            // of this call: ioChSum, aiChSum, aoChSum and cntChSum give start channels, and
            // indexOnIoType counts channels of the DIO-module loop.
            int nSeriesNumber = 0;
            int mChCount = 0;
            int motionChTotal = 0;
            int motionChPerType = 0;
            int motionChOffset = 0;
            int motionChSum = 0;
            int indexOnIoType = 0;
            int ioChSum = 0;
            int aiChSum = 0;
            int aoChSum = 0;
            int cntChSum = 0;
            int dioModuleCount = 0;
            // If none of the branches below matches a node, nodePg keeps the previous node's
            // value, or NONE for the first node.
            NodeMaster nodePg = NodeMaster.NONE;

            for (int n = 0; n < resultNode; n++)
            {
                // dioModuleCount is only logged; the loops read module counts from NodeInfo.
                errorCode = SafeNativeMethods.ceGnModuleCount_Dio((ushort)NodeInfo.Node[n].ID, ref dioModuleCount);
                Log.Add(new LogInfo(AppState.loadingDeviceType, "ceGnModuleCount_Dio", string.Format("nodeID = {0}, dioModuleCount = {1}", NodeInfo.Node[n].ID, dioModuleCount), errorCode));

                // Classifies the node by its first DIO module: no DIO modules, or a first module
                // numbered other than 0, gives the isAllNet-dependent master; module 0 with 8
                // channels gives aNM_SE and with 16 gives ceNM_SE. Short-circuiting keeps
                // DIOModule[0] unread when TotalDIOModule is 0.
                if (NodeInfo.Node[n].TotalDIOModule == 0 || NodeInfo.Node[n].DIOModule[0].nModuleNumber != 0)
                    nodePg = isAllNet ? NodeMaster.aNM_S2_M_CLIENT : NodeMaster.ceNM_POE;
                else if (NodeInfo.Node[n].DIOModule[0].nModuleNumber == 0 && NodeInfo.Node[n].DIOModule[0].nChannelCount == 8)
                    nodePg = NodeMaster.aNM_SE;
                else if (NodeInfo.Node[n].DIOModule[0].nModuleNumber == 0 && NodeInfo.Node[n].DIOModule[0].nChannelCount == 16)
                    nodePg = NodeMaster.ceNM_SE;

                // For node ID 3 classified ceNM_POE this yields "[03] ceNM_POE"; {0:00} pads the
                // ID to two digits.
                string devFullName = string.Format("[{0:00}] {1}", NodeInfo.Node[n].ID, nodePg);
                Info_Dev devInfo = new Info_Dev(
                    deviceName: devFullName,
                    deviceType: AppState.loadingDeviceType,
                    deviceID: NodeInfo.Node[n].ID,
                    isInstalled: true);
                // Added to the global list before any IO entry is built, so the indexOnIoType sums
                // below already include this device's own lists.
                ZalmeRex.devices.Add(devInfo);
                devInfo.GetVersion();

                motionChSum = 0;

                // Builds one Info_Mot per motion module; the summary entry for the whole node is
                // inserted in front after the loop.
                for (int j = 0; j < NodeInfo.Node[n].TotalMotModule; j++)
                {
                    motionChTotal = NodeInfo.Node[n].MotModule[j].nMotChannelCount;    // 노드의 모션 총 채널 수
                    // For a module numbered 1 of MC type with 4 axes on a ce node the label is
                    // "[01] ceMC04P".
                    string str = string.Format("[{0:00}] {1}", NodeInfo.Node[n].MotModule[j].nModuleNumber,
                        GetNodeType(nodePg,
                        (functionType)NodeInfo.Node[n].MotModule[j].nModuleType,
                        motionChTotal));
                    // axisOffset is the running axis total over every node processed so far:
                    // modules with 2 and then 4 axes get offsets 0 and 2.
                    Info_Mot motDevInfo = new Info_Mot(
                        info: devInfo,
                        axisCount: motionChTotal,
                        axisOffset: motionChPerType,
                        name: str,
                        nodeID: 0);
                    devInfo.motionList.Add(motDevInfo);

                    // A two-axis module also gets a 6-channel DI entry and a 6-channel DO entry,
                    // both starting at ioChSum; ioChSum then grows by 6, so the next two-axis
                    // module starts at channel 6.
                    if (motionChTotal == 2)
                    {
                        ElvaVia.IO.DevInfo_IO diInfo = new ElvaVia.IO.DevInfo_IO(devInfo, 6, ioChSum, IoType.DI)
                        {
                            devType = DevType.cEIP_MDIO,
                            indexOnIoType = ZalmeRex.devices.Sum(x => x.diList.Count),
                            indexOnDevice = devInfo.diList.Count,
                            name = string.Format("[{0:00}] Digital In", NodeInfo.Node[n].MotModule[j].nModuleNumber),
                            parentName = str,
                            ioProperty = IoProperty.HasParent | IoProperty.IsEIP
                        };
                        devInfo.diList.Add(diInfo);

                        // The variable is reused for the DO entry, which is added to doList below.
                        diInfo = new ElvaVia.IO.DevInfo_IO(devInfo, 6, ioChSum, IoType.DO)
                        {
                            devType = DevType.cEIP_MDIO,
                            indexOnIoType = ZalmeRex.devices.Sum(x => x.doList.Count),
                            indexOnDevice = devInfo.doList.Count,
                            name = string.Format("[{0:00}] Digital Out", NodeInfo.Node[n].MotModule[j].nModuleNumber),
                            parentName = str,
                            ioProperty = IoProperty.HasParent | IoProperty.IsEIP
                        };
                        devInfo.doList.Add(diInfo);

                        ioChSum += 6;
                    }

                    motionChSum += motionChTotal;
                    motionChPerType += motionChTotal;
                }

                // Nodes without motion modules get no summary entry; otherwise one Info_Mot
                // spanning all the node's axes is placed at index 0, e.g. modules of 2 and 4 axes
                // give a 6-axis entry, and the next node's summary starts at offset 6.
                if (motionChSum > 0)
                {
                    Info_Mot motDevInfo = new Info_Mot(devInfo, motionChSum, motionChOffset, "", 0);
                    motionChOffset += motionChSum;
                    devInfo.motionList.Insert(0, motDevInfo);
                }

                for (int j = 0; j < NodeInfo.Node[n].TotalDIOModule; j++)
                {
                    nSeriesNumber = NodeInfo.Node[n].DIOModule[j].nModuleType;
                    mChCount = NodeInfo.Node[n].DIOModule[j].nChannelCount;

                    // Module types other than DI, DO and DIO create no entry, but their channels
                    // still advance indexOnIoType below.
                    switch (nSeriesNumber)
                    {
                        case (int)functionType.DI:
                            {
                                // The constructor receives the local running channel count
                                // indexOnIoType as start channel, while the initializer's
                                // indexOnIoType is the entry's member holding its global list
                                // position; the two are different values.
                                ElvaVia.IO.DevInfo_IO info = new ElvaVia.IO.DevInfo_IO(devInfo, mChCount, indexOnIoType, IoType.DI)
                                {
                                    indexOnIoType = ZalmeRex.devices.Sum(x => x.diList.Count),
                                    indexOnDevice = devInfo.diList.Count,
                                    name = string.Format("[{0:00}] {1}", NodeInfo.Node[n].DIOModule[j].nModuleNumber, GetNodeType(nodePg, (functionType)nSeriesNumber, mChCount)),
                                    parentName = devFullName,
                                    ioProperty = IoProperty.HasParent | IoProperty.IsEIP
                                };
                                devInfo.diList.Add(info);
                                break;
                            }
                        
                        case (int)functionType.DO:
                            {
                                ElvaVia.IO.DevInfo_IO info = new ElvaVia.IO.DevInfo_IO(devInfo, mChCount, indexOnIoType, IoType.DO)
                                {
                                    indexOnIoType = ZalmeRex.devices.Sum(x => x.doList.Count),
                                    indexOnDevice = devInfo.doList.Count,
                                    name = string.Format("[{0:00}] {1}", NodeInfo.Node[n].DIOModule[j].nModuleNumber, GetNodeType(nodePg, (functionType)nSeriesNumber, mChCount)),
                                    parentName = devFullName,
                                    ioProperty = IoProperty.HasParent | IoProperty.IsEIP
                                };
                                devInfo.doList.Add(info);
                                break;
                            }
                        // A DIO module produces a DI entry and a DO entry over the same channels,
                        // both flagged DioMode, so each channel can later appear on whichever side
                        // its mode selects.
                        case (int)functionType.DIO:
                            {
                                ElvaVia.IO.DevInfo_IO info = new ElvaVia.IO.DevInfo_IO(devInfo, mChCount, indexOnIoType, IoType.DI)
                                {
                                    indexOnIoType = ZalmeRex.devices.Sum(x => x.diList.Count),
                                    indexOnDevice = devInfo.diList.Count,
                                    name = string.Format("[{0:00}] {1}", NodeInfo.Node[n].DIOModule[j].nModuleNumber, GetNodeType(nodePg, (functionType)nSeriesNumber, mChCount)),
                                    parentName = devFullName,
                                    ioProperty = IoProperty.DioMode | IoProperty.HasParent | IoProperty.IsEIP
                                };
                                devInfo.diList.Add(info);

                                ElvaVia.IO.DevInfo_IO info2 = new ElvaVia.IO.DevInfo_IO(devInfo, mChCount, indexOnIoType, IoType.DO)
                                {
                                    indexOnIoType = ZalmeRex.devices.Sum(x => x.doList.Count),
                                    indexOnDevice = devInfo.doList.Count,
                                    name = string.Format("[{0:00}] {1}", NodeInfo.Node[n].DIOModule[j].nModuleNumber, GetNodeType(nodePg, (functionType)nSeriesNumber, mChCount)),
                                    parentName = devFullName,
                                    ioProperty = IoProperty.DioMode | IoProperty.HasParent | IoProperty.IsEIP
                                };
                                devInfo.doList.Add(info2);

                                // DIO 싱크 / 소스 타입 읽어옴, 초기 타입에 따라 IoType 값이 달라짐
                                // IoType.DO 채널을 위한 IoType.DI 있는 이유 => 채널별 INPUT_OUT_SINK 설정에 따라 IoType.DI or IoType.DO
                                int dioMode = 0;
                                // ch is the running channel number across nodes, while chList is
                                // indexed from 0: with indexOnIoType 16 and 16 channels, ch runs
                                // 16..31 and fills chList[0..15].
                                for (int ch = indexOnIoType; ch < indexOnIoType + mChCount; ch++)
                                {
                                    // The return code of this call is discarded, so the log line
                                    // below shows whatever errorCode was last stored.
                                    SafeNativeMethods.cedioMode_Get(ch, ref dioMode);
                                    Log.Add(new LogInfo(AppState.loadingDeviceType, "cedioMode_Get", string.Format("nodeID = {0}. dioMode = {1}", ch, dioMode), errorCode));

                                    // Mode 0 makes the DI entry's channel a DO and the DO entry's
                                    // channel a DI; any other mode keeps each side's own type.
                                    info.chList[ch - indexOnIoType].IoType = dioMode == 0 ? IoType.DO : IoType.DI;
                                    info2.chList[ch -indexOnIoType].IoType = dioMode == 0 ? IoType.DI : IoType.DO;
                                }
                                break;
                            }
                    }
                    // Advanced for every DIO module, including types the switch skipped, so later
                    // start channels stay aligned with module order.
                    indexOnIoType += mChCount;
                }

                // Analog input entries start at aiChSum, which runs across nodes, e.g. two
                // 8-channel modules start at 0 and 8; unlike AO entries they also carry AioRange,
                // and no indexOnDevice is set.
                for (int j = 0; j < NodeInfo.Node[n].TotalAIModule; j++)
                {
                    ElvaVia.IO.DevInfo_IO info = new ElvaVia.IO.DevInfo_IO(devInfo, NodeInfo.Node[n].AIModule[j].nChannelCount, aiChSum, IoType.AI)
                    {
                        indexOnIoType = ZalmeRex.devices.Sum(x => x.aiList.Count),
                        name = string.Format("[{0:00}] {1}", NodeInfo.Node[n].AIModule[j].nModuleNumber,
                            GetNodeType(nodePg, (functionType)NodeInfo.Node[n].AIModule[j].nModuleType, NodeInfo.Node[n].AIModule[j].nChannelCount)),
                        parentName = devFullName,
                        ioProperty = IoProperty.AioMode | IoProperty.AioRange | IoProperty.AioDigit | IoProperty.AioVolt | IoProperty.AioCurrent | IoProperty.HasParent | IoProperty.IsEIP
                    };
                    devInfo.aiList.Add(info);
                    aiChSum += NodeInfo.Node[n].AIModule[j].nChannelCount;
                }

                // Same pattern as the AI loop with the aoChSum counter, but without the AioRange
                // flag.
                for (int j = 0; j < NodeInfo.Node[n].TotalAOModule; j++)
                {
                    ElvaVia.IO.DevInfo_IO info = new ElvaVia.IO.DevInfo_IO(devInfo, NodeInfo.Node[n].AOModule[j].nChannelCount, aoChSum, IoType.AO)
                    {
                        indexOnIoType = ZalmeRex.devices.Sum(x => x.aoList.Count),
                        name = string.Format("[{0:00}] {1}", NodeInfo.Node[n].AOModule[j].nModuleNumber,
                            GetNodeType(nodePg, (functionType)NodeInfo.Node[n].AOModule[j].nModuleType, NodeInfo.Node[n].AOModule[j].nChannelCount)),
                        parentName = devFullName,
                        ioProperty = IoProperty.AioMode | IoProperty.AioDigit | IoProperty.AioVolt | IoProperty.AioCurrent | IoProperty.HasParent | IoProperty.IsEIP
                    };
                    devInfo.aoList.Add(info);
                    aoChSum += NodeInfo.Node[n].AOModule[j].nChannelCount;
                }

                // Counter entries follow the same pattern with cntChSum and only the HasParent and
                // IsEIP flags.
                for (int j = 0; j < NodeInfo.Node[n].TotalCNTModule; j++)
                {
                    ElvaVia.IO.DevInfo_IO info = new ElvaVia.IO.DevInfo_IO(devInfo, NodeInfo.Node[n].CNTModule[j].nChannelCount, cntChSum, IoType.COUNTER)
                    {
                        indexOnIoType = ZalmeRex.devices.Sum(x => x.cntList.Count),
                        name = string.Format("[{0:00}] {1}", NodeInfo.Node[n].CNTModule[j].nModuleNumber,
                          GetNodeType(nodePg, (functionType)NodeInfo.Node[n].CNTModule[j].nModuleType, NodeInfo.Node[n].CNTModule[j].nChannelCount)),
                        parentName = devFullName,
                        ioProperty = IoProperty.HasParent | IoProperty.IsEIP
                    };
                    devInfo.cntList.Add(info);
                    cntChSum += NodeInfo.Node[n].CNTModule[j].nChannelCount;
                }


                // Each CNET master module becomes its own ceCM01A device with the node's ID and
                // devInfo as parent; devFullName is overwritten here, e.g. module 2 without
                // isAllNet gives "[02] ceCM01A".
                for (int j = 0; j < NodeInfo.Node[n].TotalCNETMasterModule; j++)
                {
                    devFullName = string.Format("[{0:00}] {1}CM01A", NodeInfo.Node[n].CNETMasterModule[j].nModuleNumber, isAllNet ? "aNS-" : "ce");
                    // Reset for each master module: aiCh is the next start channel for this
                    // child's DI entries and aoCh for its DO entries.
                    int aiCh = 0;
                    int aoCh = 0;

                    Info_Dev devInfo2 = new Info_Dev(
                        deviceName: devFullName,
                        deviceType: DevType.ceCM01A,
                        deviceID: NodeInfo.Node[n].ID,
                        isInstalled: true);
                    devInfo2.parent = devInfo;
                    ZalmeRex.devices.Add(devInfo2);

                    for (int k = 0; k < NodeInfo.Node[n].CNETMasterModule[j].nTotalCNetModule; k++)
                    {
                        // CNetSlaveType.T maps the slave module type to a label and the switch
                        // compares labels; slave types whose label is not listed add no entry.
                        switch (CNetSlaveType.T[NodeInfo.Node[n].CNETMasterModule[j].CNetModule[k].nModuleType])
                        {
                            case "32-00 (DI)":
                            case "16-00 (DI)":
                                {
                                    ElvaVia.IO.DevInfo_IO info = new ElvaVia.IO.DevInfo_IO(devInfo2, NodeInfo.Node[n].CNETMasterModule[j].CNetModule[k].nChannelCount, aiCh, IoType.DI)
                                    {
                                        devType = DevType.ceCM01A,
                                        indexOnIoType = ZalmeRex.devices.Sum(x => x.diList.Count),
                                        indexOnDevice = devInfo2.diList.Count, name = string.Format("[{0:00}] {1}", NodeInfo.Node[n].CNETMasterModule[j].CNetModule[k].nModuleNumber, CNetSlaveType.T[(int)NodeInfo.Node[n].CNETMasterModule[j].CNetModule[k].nModuleType]),
                                        parentName = devFullName,
                                        ioProperty = IoProperty.HasParent | IoProperty.IsEIP
                                    };
                                    devInfo2.diList.Add(info);
                                    aiCh += NodeInfo.Node[n].CNETMasterModule[j].CNetModule[k].nChannelCount;
                                } break;

                            case "00-32 (DO)":
                            case "00-16 (DO)":
                            case "00-24 (DO)":
                                {
                                    ElvaVia.IO.DevInfo_IO info = new ElvaVia.IO.DevInfo_IO(devInfo2, NodeInfo.Node[n].CNETMasterModule[j].CNetModule[k].nChannelCount, aoCh, IoType.DO)
                                    {
                                        devType = DevType.ceCM01A,
                                        indexOnIoType = ZalmeRex.devices.Sum(x => x.doList.Count),
                                        indexOnDevice = devInfo2.doList.Count, name = string.Format("[{0:00}] {1}", NodeInfo.Node[n].CNETMasterModule[j].CNetModule[k].nModuleNumber, CNetSlaveType.T[(int)NodeInfo.Node[n].CNETMasterModule[j].CNetModule[k].nModuleType]),
                                        parentName = devFullName,
                                        ioProperty = IoProperty.HasParent | IoProperty.IsEIP
                                    };
                                    devInfo2.doList.Add(info);
                                    aoCh += NodeInfo.Node[n].CNETMasterModule[j].CNetModule[k].nChannelCount;
                                } break;

                            // A DIO slave adds a DI entry and a DO entry of the same channel count
                            // and advances both aiCh and aoCh.
                            case "16-16 (DIO)":
                            case "08-08 (DIO)":
                                {
                                    ElvaVia.IO.DevInfo_IO info = new ElvaVia.IO.DevInfo_IO(devInfo2, NodeInfo.Node[n].CNETMasterModule[j].CNetModule[k].nChannelCount, aiCh, IoType.DI)
                                    {
                                        devType = DevType.ceCM01A,
                                        indexOnIoType = ZalmeRex.devices.Sum(x => x.diList.Count),
                                        indexOnDevice = devInfo2.diList.Count,
                                        name = string.Format("[{0:00}] {1}", NodeInfo.Node[n].CNETMasterModule[j].CNetModule[k].nModuleNumber, CNetSlaveType.T[(int)NodeInfo.Node[n].CNETMasterModule[j].CNetModule[k].nModuleType]),
                                        parentName = devFullName,
                                        ioProperty = IoProperty.HasParent | IoProperty.IsEIP
                                    };
                                    devInfo2.diList.Add(info);
                                    aiCh += NodeInfo.Node[n].CNETMasterModule[j].CNetModule[k].nChannelCount;

                                    info = new ElvaVia.IO.DevInfo_IO(devInfo2, NodeInfo.Node[n].CNETMasterModule[j].CNetModule[k].nChannelCount, aoCh, IoType.DO)
                                    {
                                        devType = DevType.ceCM01A,
                                        indexOnIoType = ZalmeRex.devices.Sum(x => x.doList.Count),
                                        indexOnDevice = devInfo2.doList.Count,
                                        name = string.Format("[{0:00}] {1}", NodeInfo.Node[n].CNETMasterModule[j].CNetModule[k].nModuleNumber, CNetSlaveType.T[(int)NodeInfo.Node[n].CNETMasterModule[j].CNetModule[k].nModuleType]),
                                        parentName = devFullName,
                                        ioProperty = IoProperty.HasParent | IoProperty.IsEIP
                                    };
                                    devInfo2.doList.Add(info);
                                    aoCh += NodeInfo.Node[n].CNETMasterModule[j].CNetModule[k].nChannelCount;
                                } break;
                        }
                    }

                    int cnetAiChCount = 0;
                    // Any exception from the local analog queries is logged and ends this master
                    // module's analog setup; entries added before it remain in the lists.
                    try
                    {
                        errorCode = SafeNativeMethods.cecnetLocalAiNumChannels_Get((ushort)NodeInfo.Node[n].ID, ref cnetAiChCount);
                        Log.Add(new LogInfo(AppState.loadingDeviceType, "cecnetLocalAiNumChannels_Get", string.Format("nodeID = {0}. aiChCount = {1}",NodeInfo.Node[n].ID,cnetAiChCount), errorCode));

                        // Local analog inputs are split into 8-channel entries by integer
                        // division: 20 channels give 2 entries starting at 0 and 8, and the
                        // remaining 4 get none.
                        int aimLoopCount = (cnetAiChCount == 0 ? 0 : cnetAiChCount / 8);
                        int aimChSum = 0;
                        for (int aimLooper = 0; aimLooper < aimLoopCount; aimLooper++)
                        {
                            ElvaVia.IO.DevInfo_IO info = new ElvaVia.IO.DevInfo_IO(devInfo2, 8, aimChSum, IoType.AI)
                            {
                                devType = DevType.ceCM01A,
                                indexOnIoType = ZalmeRex.devices.Sum(x => x.aiList.Count),
                                name = string.Format("[--] {0}", DevType.cnAI08A),
                                parentName = devFullName,
                                ioProperty = IoProperty.AioDigit | IoProperty.AioVolt | IoProperty.AioCurrent | IoProperty.HasParent | IoProperty.IsEIP
                            };
                            devInfo2.aiList.Add(info);
                            aimChSum += 8;
                        }

                        int cnetAoChCount = 0;
                        errorCode = SafeNativeMethods.cecnetLocalAoNumChannels_Get((ushort)NodeInfo.Node[n].ID, ref cnetAoChCount);
                        Log.Add(new LogInfo(AppState.loadingDeviceType, "cecnetLocalAoNumChannels_Get", string.Format("nodeID = {0}. aoChCount = {1}", NodeInfo.Node[n].ID, cnetAoChCount), errorCode));

                        // Local analog outputs are split into 4-channel entries the same way: 10
                        // channels give 2 entries starting at 0 and 4.
                        int aomLoopCount = (cnetAoChCount == 0 ? 0 : cnetAoChCount / 4);
                        int aomChSum = 0;
                        for (int aomLooper = 0; aomLooper < aomLoopCount; aomLooper++)
                        {
                            ElvaVia.IO.DevInfo_IO info = new ElvaVia.IO.DevInfo_IO(devInfo2, 4, aomChSum, IoType.AO)
                            {
                                devType = DevType.ceCM01A,
                                indexOnIoType = ZalmeRex.devices.Sum(x => x.aoList.Count),
                                name = string.Format("[--] {0}", DevType.cnAO04V),
                                parentName = devFullName,
                                ioProperty = IoProperty.AioDigit | IoProperty.AioVolt | IoProperty.AioCurrent | IoProperty.HasParent | IoProperty.IsEIP
                            };
                            devInfo2.aoList.Add(info);
                            aomChSum += 4;
                        }
                    }
                    catch (Exception ex)
                    {
                        // The same call name is logged whether the AI or the AO query failed.
                        Log.Add(new LogInfo(AppState.loadingDeviceType, "cecnetLocalAiNumChannels_Get", ex));
                    }
                }
            }
        }

        /// <summary>
        /// Builds a model label from the node master and module type: enum names containing "aNM"
        /// (aNM_SE, aNM_S2_M_CLIENT) get "aNS-", all others, NONE included, get "ce". A DI module
        /// on ceNM_SE gives "ceDI32N(P)" whatever its channel count, MC with 4 channels gives
        /// "ceMC04P", and MC with 12 gives "ceMC012P" because the 0 is literal. AO with other than
        /// 2 or 4 channels, CNT with other than 8 or 2, and unlisted types return the prefix alone.
        /// </summary>
        private string GetNodeType(NodeMaster node, functionType functionType, int chCount)
        {
            StringBuilder modelname = new StringBuilder();
            modelname.Append(node.ToString().Contains("aNM") ? "aNS-" : "ce");

            switch (functionType)
            {
                case functionType.DI:   modelname.Append("DI32N(P)");   break;
                case functionType.DO:   modelname.Append("DO32N(P)");   break;
                case functionType.MC:   modelname.AppendFormat("MC0{0}P",chCount); break;
                case functionType.AI:   modelname.AppendFormat("AI08A");   break;
                case functionType.AO:
                    if (chCount == 2)   modelname.AppendFormat("AO02A"); 
                    else if (chCount == 4)   modelname.AppendFormat("AO04V(I)");   
                    break;
                case functionType.DIO:  modelname.AppendFormat("D16CM");  break;
                case functionType.CNT:
                    if (chCount == 8)   modelname.AppendFormat("CN08A");
                    else if (chCount == 2)   modelname.AppendFormat("CN02E");
                    break;
                case functionType.SC:   modelname.AppendFormat("SC04");   break;
            }

            return modelname.ToString();
        }

        /// <summary>
        /// Holds the latest native return code and is overwritten by each call in DeviceLoad; as an
        /// instance field of the singleton it is shared by all callers.
        /// </summary>
        private int errorCode = 0;
    }
}
