/*
 * Routes single-channel digital I/O requests (read or write one DO bit, read or set the logic
 * level of one DO or DI channel) to the native driver matching the `DeviceType` of the entry
 * `Devices[deviceIndex]`. Each public method switches on that type, calls one native function with
 * the channel, device ID or handle and node ID, then adds a `LogInfo` entry (`LogLevel.ALL` for
 * reads, `LogLevel.CMD` for writes). Short overloads fill in device index 0 and node ID 0 and then
 * defer to the full overloads. Write methods return true when `errorCode` ends at 0. Read methods
 * return true when the native state equals 1. Any exception is caught, turned into `errorCode`
 * -80000 and logged, so callers see failures through the return value and `errorCode` rather than
 * through exceptions.
 */
using ElvaVia.CNet;
using ElvaVia.CPSD;
using ElvaVia.DX;
using ElvaVia.EtherCAT;
using ElvaVia.EtherCAT.SoftECAT;
using ElvaVia.LX;
using System;
using ElvaVia.MLink3;
using ElvaVia.MLink2;
using ElvaVia.RTEX;
using ElvaVia.cEIP;
using ElvaVia.CMM;

namespace ElvaVia
{
    public static partial class ZalmeRex
    {
        #region Simulation

        #region SetDiLogicOne
        /// <summary>
        /// DI 해당 채널의 논리를 세팅하는 함수입니다.
        /// </summary>
        /// <param name="deviceIndex">장치의 인덱스(Info_Dev의 Index)</param>
        /// <param name="nodeID">IO 노드의 아이디입니다.</param>
        /// <param name="globalCh">세팅할 DI 글로벌 채널번호</param>
        /// <param name="logic">세팅할 신호 논리 레벨 (true : N.O / false : N.C)</param>
        /// <param name="errorCode">ElvaVia.ErrCode 참조</param>
        /// <returns>에러코드가 정상일 경우 true / 에러코드가 음수일 경우 false</returns>
        public static bool DiSetLogicOne(int deviceIndex, int nodeID, int globalCh, bool logic, ref int errorCode)
        {
            try
            {
                // The device's type picks the driver family. A type with no case leaves
                // `errorCode` as the caller passed it in, so the result then depends only on that
                // incoming value.
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.cEIP:
                        // Native drivers take the logic level as an int, so true becomes 1 and
                        // false becomes 0. For example, `logic` = true sends 1 and logs "logic :
                        // 1".
                        errorCode = cEIP.SafeNativeMethods.cedioLogicOne_Set(globalCh, logic ? 1 : 0);
                        // Writes are logged at `LogLevel.CMD` with the native function name, so
                        // the log records which driver entry point was actually called.
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(cEIP.SafeNativeMethods.cedioLogicOne_Set), $"channel : {globalCh}. logic : {(logic ? 1 : 0)}", errorCode, LogLevel.CMD));
                        break;

                    case DevType.RTEX:
                    case DevType.RT_Slave:
                        // `RTEX` and `RT_Slave` share one call. Only these bus families pass the
                        // device's own ID and the node ID; the cEIP, PCI_Pulse, ceCM01A and CNet
                        // cases use the global channel alone.
                        errorCode = RTEX.SafeNativeMethods.DioSetLogic(Devices[deviceIndex].ID, nodeID, globalCh, logic ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(RTEX.SafeNativeMethods.DioSetLogic), $"deviceID : {Devices[deviceIndex].ID}. nodeID : {nodeID}. channel : {globalCh}. logic : {(logic ? 1 : 0)}", errorCode, LogLevel.CMD));
                        break;

                    case DevType.MLink3:
                    case DevType.ML3_Slave:
                        errorCode = MLink3.SafeNativeMethods.DioSetLogic(Devices[deviceIndex].ID, nodeID, globalCh, logic ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(MLink3.SafeNativeMethods.DioSetLogic), $"deviceID : {Devices[deviceIndex].ID}. nodeID : {nodeID}. channel : {globalCh}. logic : {(logic ? 1 : 0)}", errorCode, LogLevel.CMD));
                        break;

                    case DevType.MLink2:
                    case DevType.ML2_Slave:
                        errorCode = MLink2.SafeNativeMethods.DioSetLogic(Devices[deviceIndex].ID, nodeID, globalCh, logic ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(MLink2.SafeNativeMethods.DioSetLogic), $"deviceID : {Devices[deviceIndex].ID}. nodeID : {nodeID}. channel : {globalCh}. logic : {(logic ? 1 : 0)}", errorCode, LogLevel.CMD));
                        break;

                    case DevType.PCI_Pulse:
                        // On PCI_Pulse and CNet the DI logic is set through a "SetInputLogic"
                        // function, not a LogicOne function.
                        errorCode = CMM.SafeNativeMethods.cmmDiSetInputLogic(globalCh, logic ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(CMM.SafeNativeMethods.cmmDiSetInputLogic), $"channel : {globalCh}. logic : {(logic ? 1 : 0)}", errorCode, LogLevel.CMD));
                        break;

                    case DevType.ceCM01A:
                        // `ceCM01A` uses the `cecnet` functions from the `cEIP` native set, not
                        // the `cedio` ones used for `DevType.cEIP`.
                        errorCode = cEIP.SafeNativeMethods.cecnetLogicOne_Set(globalCh, logic ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(cEIP.SafeNativeMethods.cecnetLogicOne_Set), $"channel : {globalCh}. logic : {(logic ? 1 : 0)}", errorCode, LogLevel.CMD));
                        break;

                    case DevType.CNet:
                        errorCode = CNet.SafeNativeMethods.cmnDiSetInputLogic(globalCh, logic ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(CNet.SafeNativeMethods.cmnDiSetInputLogic), $"channel : {globalCh}. logic : {(logic ? 1 : 0)}", errorCode, LogLevel.CMD));
                        break;


                }
            }
            catch (Exception e)
            {
                // Any exception, including an out-of-range `deviceIndex` or a failing native call,
                // replaces `errorCode` with -80000 before logging, so the method returns false.
                errorCode = -80000;
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "SetDiLogicOne", e));
            }
            // Success means exactly 0. Positive codes also count as failure here, not just
            // negative ones.
            return errorCode == 0;
        }
        #endregion

        #region DoGetOne
        /// <summary>
        /// 등록된 deviceIndex번째 장치의 DO 1개를 읽어옵니다.
        /// </summary>
        /// <param name="globalCh">읽어올 DO 글로벌 채널 번호</param>
        /// <param name="errorCode">에러 코드(ElvaVia.ErrCode 참조)</param>
        /// <returns>해당 채널의 신호상태 (true : ON / false : OFF)</returns>
        public static bool DoGetOne(int deviceIndex, int globalCh, ref int errorCode)
        {
            // Uses node ID 0, which for EtherCAT selects the network-level DO read instead of a
            // per-node read.
            return DoGetOne(deviceIndex, 0, globalCh, ref errorCode);
        }

        /// <summary>
        /// 등록된 첫번째 장치의 DO 1개를 읽어옵니다.
        /// </summary>
        /// <param name="globalCh">읽어올 DO 글로벌 채널 번호</param>
        /// <param name="errorCode">에러 코드(ElvaVia.ErrCode 참조)</param>
        /// <returns>해당 채널의 신호상태 (true : ON / false : OFF)</returns>
        public static bool DoGetOne(int globalCh, ref int errorCode)
        {
            // Reads from device index 0 with node ID 0.
            return DoGetOne(0, 0, globalCh, ref errorCode);
        }

        /// <summary>
        /// 등록된 deviceIndex번째 장치의 DO 1개를 읽어옵니다.
        /// </summary>
        /// <param name="deviceIndex">장치 인덱스(Info_Dev의 Index)</param>
        /// <param name="nodeID">IO 노드의 아이디입니다.</param>
        /// <param name="globalCh">읽어올 DO 글로벌 채널번호</param>
        /// <param name="errorCode">에러 코드(ElvaVia.ErrCode 참조)</param>
        /// <returns>해당 채널의 신호상태 (true : ON / false : OFF)</returns>
        public static bool DoGetOne(int deviceIndex, int nodeID, int globalCh, ref int errorCode)
        {
            // `state` starts at 0, so an unmatched device type or an exception yields false.
            int state = 0;
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.cEIP:
                        // The cEIP driver reports the bit through `ref state` and returns the
                        // error code. Reads are logged at `LogLevel.ALL`.
                        errorCode = cEIP.SafeNativeMethods.cedioOne_Get(globalCh, ref state);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(cEIP.SafeNativeMethods.cedioOne_Get), $"channel : {globalCh}. state : {state}", errorCode, LogLevel.ALL));
                        break;

                    case DevType.MLink3:
                    case DevType.ML3_Slave:
                        errorCode = MLink3.SafeNativeMethods.DioGetOne(Devices[deviceIndex].ID, nodeID, globalCh, ref state);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(MLink3.SafeNativeMethods.DioGetOne), $"deviceID : {Devices[deviceIndex].ID}. nodeID : {nodeID}. channel : {globalCh}. state : {state}", errorCode, LogLevel.ALL));
                        break;

                    case DevType.MLink2:
                    case DevType.ML2_Slave:
                        errorCode = MLink2.SafeNativeMethods.DioGetOne(Devices[deviceIndex].ID, nodeID, globalCh, ref state);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(MLink2.SafeNativeMethods.DioGetOne), $"deviceID : {Devices[deviceIndex].ID}. nodeID : {nodeID}. channel : {globalCh}. state : {state}", errorCode, LogLevel.ALL));
                        break;

                    case DevType.RTEX:
                    case DevType.RT_Slave:
                        errorCode = RTEX.SafeNativeMethods.DioGetOne(Devices[deviceIndex].ID, nodeID, globalCh, ref state);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(RTEX.SafeNativeMethods.DioGetOne), $"deviceID : {Devices[deviceIndex].ID}. nodeID : {nodeID}. channel : {globalCh}. state : {state}", errorCode, LogLevel.ALL));
                        break;

                    case DevType.EtherCAT:
                        // For EtherCAT, node ID 0 reads the DO from the network's channel map. Any
                        // other node ID reads the DO of that single node through the `ecmSxDO`
                        // functions.
                        if (nodeID == 0)
                        {
                            // This EtherCAT call returns the bit as bool and reports its error
                            // through `ref errorCode`. The bool is turned back into 1 or 0 so the
                            // shared `state == 1` test at the end applies.
                            state = EtherCAT.SafeNativeMethods.ecdoGetOne((uint)Devices[deviceIndex].ID, (uint)globalCh, ref errorCode) ? 1 : 0;
                            // The log entry names `ecdoGetMulti` with numChannel 1 even though
                            // `ecdoGetOne` is the function called, so searches of the log by
                            // function name should use that name.
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(EtherCAT.SafeNativeMethods.ecdoGetMulti), $"netID : {Devices[deviceIndex].ID}. iniChannel : {globalCh}. numChannel = 1. state : {state}", errorCode, LogLevel.ALL));
                        }
                        else
                        {
                            // The node ID is passed as the third native argument and is logged
                            // under the label "axis".
                            state = EtherCAT.SafeNativeMethods.ecmSxDO_GetOne((uint)Devices[deviceIndex].ID, nodeID, globalCh, ref errorCode) ? 1 : 0;
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(EtherCAT.SafeNativeMethods.ecmSxDO_GetOne), $"netID : {Devices[deviceIndex].ID}. axis : {nodeID}. channel : {globalCh}. state : {state}", errorCode, LogLevel.ALL));
                        }
                        break;

                    case DevType.Soft_EtherCAT:
                        // `Soft_EtherCAT` has no node branch. It always reads by network ID and
                        // global channel.
                        state = SoftECAT.SafeNativeMethods.ecdoGetOne((uint)Devices[deviceIndex].ID, (uint)globalCh, ref errorCode) ? 1 : 0;
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(SoftECAT.SafeNativeMethods.ecdoGetMulti), $"netID : {Devices[deviceIndex].ID}. iniChannel : {globalCh}. numChannel = 1. state : {state}", errorCode, LogLevel.ALL));
                        break;

                    case DevType.PCI_Pulse:
                        // PCI_Pulse reads by global channel only. The device ID is not passed, so
                        // the driver resolves the channel itself.
                        errorCode = CMM.SafeNativeMethods.cmmDoGetOne(globalCh, ref state);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(CMM.SafeNativeMethods.cmmDoGetOne), $"channel : {globalCh}. state : {state}", errorCode, LogLevel.ALL));
                        break;

                    case DevType.DAQ_SD:
                    case DevType.DAQ_CP:
                        // The CPSD driver returns the bit directly and takes the device handle.
                        // `errorCode` is not assigned here, so it keeps the caller's value.
                        state = CPSD.SafeNativeMethods.WELREDEX_DO_GetOne(Devices[deviceIndex].deviceHandle, globalCh);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(CPSD.SafeNativeMethods.WELREDEX_DO_GetOne), $"channel : {globalCh}. state : {state}", errorCode, LogLevel.ALL));
                        break;
                    case DevType.DAQ_LX1:
                    case DevType.DAQ_LX2:
                        // The LX driver also returns the bit directly from the handle and channel,
                        // leaving `errorCode` untouched.
                        state = LX.SafeNativeMethods.COMILX_DO_GetOne(Devices[deviceIndex].deviceHandle, globalCh);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(LX.SafeNativeMethods.COMILX_DO_GetOne), $"channel : {globalCh}. state : {state}", errorCode, LogLevel.ALL));
                        break;

                    case DevType.ceCM01A:
                        // ceCM01A reads DO through `cecnetDOOne_Get`.
                        errorCode = cEIP.SafeNativeMethods.cecnetDOOne_Get(globalCh, ref state);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(cEIP.SafeNativeMethods.cecnetDOOne_Get), $"channel : {globalCh}. state : {state}", errorCode, LogLevel.ALL));
                        break;

                    case DevType.CNet:
                        // CNet returns an error code and fills `state` by reference.
                        errorCode = CNet.SafeNativeMethods.cmnDoGetOne(globalCh, ref state);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(CNet.SafeNativeMethods.cmnDoGetOne), $"channel : {globalCh}. state : {state}", errorCode, LogLevel.ALL));
                        break;
                    case DevType.cEIP_MDIO:
                        // `cEIP_MDIO` uses the `cem` functions of the cEIP set rather than the
                        // `cedio` ones.
                        errorCode = cEIP.SafeNativeMethods.cemDoOne_Get(globalCh, ref state);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(cEIP.SafeNativeMethods.cemDoOne_Get), $"channel : {globalCh}. state : {state}", errorCode, LogLevel.ALL));
                        break;
                    case DevType.DAQ_DX:
                        // DAQ_DX uses the device handle like CPSD and LX, but it also returns an
                        // error code.
                        errorCode = DX.SafeNativeMethods.DX_DoGetOne(Devices[deviceIndex].deviceHandle, globalCh, ref state);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(DX.SafeNativeMethods.DX_DoGetOne), $"channel : {globalCh}. state : {state}", errorCode, LogLevel.ALL));
                        break;
                }
            }
            catch (Exception e)
            {
                // On an exception `state` keeps whatever value it held, usually 0, and `errorCode`
                // becomes -80000.
                errorCode = -80000;
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "GetDoOne", e));
            }
            // The result depends only on `state`. A nonzero `errorCode` does not force false, so
            // callers must check `errorCode` to tell OFF apart from a failed read.
            return state == 1;
        }

        /// <summary>
        /// 등록된 Local_DO 값을 읽어옵니다.
        /// </summary>
        /// <param name="globalCh">읽어올 Local_DO 로컬 채널 번호</param>
        /// <param name="errorCode">에러 코드(ElvaVia.ErrCode 참조)</param>
        /// <returns>해당 채널의 신호상태 (true : ON / false : OFF)</returns>
        public static bool DoGetOne_L(int deviceIndex, ushort slaveAddr, int globalCh, ref int errorCode)
        {
            // Reads a DO of a local slave given by its `slaveAddr` on an EtherCAT network. Other
            // device types fall to the default case and return false.
            int state = 0;
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.EtherCAT:
                        // The slave address and the channel go straight to the driver. Its bool
                        // result becomes 1 or 0, and any error arrives through `ref errorCode`.
                        state = EtherCAT.SafeNativeMethods.ecdoGetOne_L((uint)Devices[deviceIndex].ID, slaveAddr, globalCh, ref errorCode) ? 1 : 0;
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(EtherCAT.SafeNativeMethods.ecdoGetOne_L), $"netID : {Devices[deviceIndex].ID}. slaveAddr : {slaveAddr}. ch : {globalCh}. state : {state}", errorCode, LogLevel.ALL));
                        break;

                    // Non-EtherCAT devices do nothing: `errorCode` stays as passed in and `state`
                    // stays 0.
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                errorCode = -80000;
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "GetDoOne_L", e));
            }
            // As with `DoGetOne`, only the state decides the result; check `errorCode` separately.
            return state == 1;
        }

        #endregion

        #region DoPutOne
        /// <summary>
        /// 해당채널에 사용자가 원하는 DO신호상태로 세팅합니다.
        /// </summary>
        /// <param name="globalCh">DO 글로벌 채널 번호</param>
        /// <param name="doState">DO 신호상태 (true : ON / false : OFF)</param>
        /// <param name="errorCode">에러 코드(ElvaVia.ErrCode 참조)</param>
        /// <returns>에러 코드가 정상일 경우 true / 에러 코드 음수일 경우 false</returns>
        public static bool DoPutOne(int deviceIndex, int globalCh, bool doState, ref int errorCode)
        {
            // Writes through node ID 0, which on EtherCAT selects the network-level DO write.
            return DoPutOne(deviceIndex, 0, globalCh, doState, ref errorCode);
        }
        /// <summary>
        /// 해당채널에 사용자가 원하는 DO신호상태로 세팅합니다.
        /// </summary>
        /// <param name="globalCh">DO 글로벌 채널 번호</param>
        /// <param name="doState">DO 신호상태 (true : ON / false : OFF)</param>
        /// <param name="errorCode">에러 코드(ElvaVia.ErrCode 참조)</param>
        /// <returns>에러 코드가 정상일 경우 true / 에러 코드 음수일 경우 false</returns>
        public static bool DoPutOne(int globalCh, bool doState, ref int errorCode)
        {
            // Writes to device index 0 with node ID 0.
            return DoPutOne(0, 0, globalCh, doState, ref errorCode);
        }

        /// <summary>
        /// 해당채널에 사용자가 원하는 DO신호상태로 세팅합니다.
        /// </summary>
        /// <param name="deviceIndex">장치의 인덱스(Info_Dev의 Index)</param>
        /// <param name="nodeID">IO 노드의 아이디입니다.</param>
        /// <param name="globalCh">DO 글로벌 채널 번호</param>
        /// <param name="doState">DO 신호상태 (true : ON / false : OFF)</param>
        /// <param name="errorCode">에러 코드(ElvaVia.ErrCode 참조)</param>
        /// <returns>에러 코드가 정상일 경우 true / 에러 코드 음수일 경우 false</returns>
        public static bool DoPutOne(int deviceIndex, int nodeID, int globalCh, bool doState, ref int errorCode)
        {
            try
            {
                // Each case converts `doState` to 1 or 0 for drivers that take an int. The
                // EtherCAT and Soft_EtherCAT drivers take the bool as is.
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.cEIP:
                        // cEIP writes by global channel only and returns the error code.
                        errorCode = cEIP.SafeNativeMethods.cedioOne_Put(globalCh, doState ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(cEIP.SafeNativeMethods.cedioOne_Put), $"channel : {globalCh}. state : {(doState ? 1 : 0)}", errorCode, LogLevel.CMD));
                        break;

                    case DevType.MLink3:
                    case DevType.ML3_Slave:
                        // MLink3, MLink2 and RTEX (and their slave types) take the device ID and
                        // node ID as well as the channel.
                        errorCode = MLink3.SafeNativeMethods.DioPutOne(Devices[deviceIndex].ID, nodeID, globalCh, doState ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(MLink3.SafeNativeMethods.DioPutOne), $"deviceID : {Devices[deviceIndex].ID}. nodeID : {nodeID}. channel : {globalCh}. state : {(doState ? 1 : 0)}", errorCode, LogLevel.CMD));
                        break;

                    case DevType.MLink2:
                    case DevType.ML2_Slave:
                        errorCode = MLink2.SafeNativeMethods.DioPutOne(Devices[deviceIndex].ID, nodeID, globalCh, doState ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(MLink2.SafeNativeMethods.DioPutOne), $"deviceID : {Devices[deviceIndex].ID}. nodeID : {nodeID}. channel : {globalCh}. state : {(doState ? 1 : 0)}", errorCode, LogLevel.CMD));
                        break;

                    case DevType.RTEX:
                    case DevType.RT_Slave:
                        errorCode = RTEX.SafeNativeMethods.DioPutOne(Devices[deviceIndex].ID, nodeID, globalCh, doState ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(RTEX.SafeNativeMethods.DioPutOne), $"deviceID : {Devices[deviceIndex].ID}. nodeID : {nodeID}. channel : {globalCh}. state : {(doState ? 1 : 0)}", errorCode, LogLevel.CMD));
                        break;

                    case DevType.EtherCAT:
                        if (nodeID == 0)
                        {
                            // The native return value is discarded. `errorCode` is set only
                            // through the `ref` argument, and it alone decides the method's
                            // result.
                            EtherCAT.SafeNativeMethods.ecdoPutOne((uint)Devices[deviceIndex].ID, (uint)globalCh, doState, ref errorCode);
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(EtherCAT.SafeNativeMethods.ecdoPutOne), $"netID : {Devices[deviceIndex].ID}. channel : {globalCh}. state : {doState}", errorCode, LogLevel.CMD));
                        }
                        else
                        {
                            // A nonzero node ID writes that node's DO through `ecmSxDO_PutOne`.
                            // The log entry still names `ecdoPutOne`, with the node ID shown as
                            // "axis".
                            EtherCAT.SafeNativeMethods.ecmSxDO_PutOne((uint)Devices[deviceIndex].ID, nodeID, globalCh, doState, ref errorCode);
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(EtherCAT.SafeNativeMethods.ecdoPutOne), $"netID : {Devices[deviceIndex].ID}. axis : {nodeID} channel : {globalCh}. state : {doState}", errorCode, LogLevel.CMD));
                        }
                        break;

                    case DevType.Soft_EtherCAT:
                        // `Soft_EtherCAT` always writes by network ID and global channel, ignoring
                        // `nodeID`.
                        SoftECAT.SafeNativeMethods.ecdoPutOne((uint)Devices[deviceIndex].ID, (uint)globalCh, doState, ref errorCode);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(SoftECAT.SafeNativeMethods.ecdoPutOne), $"netID : {Devices[deviceIndex].ID}. channel : {globalCh}.state : {doState}", errorCode, LogLevel.CMD));
                        break;

                    case DevType.PCI_Pulse:
                        // PCI_Pulse writes by global channel only.
                        errorCode = CMM.SafeNativeMethods.cmmDoPutOne(globalCh, doState ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(CMM.SafeNativeMethods.cmmDoPutOne), $"channel : {globalCh}. state : {(doState ? 1 : 0)}", errorCode, LogLevel.CMD));
                        break;

                    case DevType.DAQ_SD:
                    case DevType.DAQ_CP:
                        // CPSD writes through the device handle and returns an error code, unlike
                        // its read path.
                        errorCode = CPSD.SafeNativeMethods.WELREDEX_DO_PutOne(Devices[deviceIndex].deviceHandle, globalCh, doState ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(CPSD.SafeNativeMethods.WELREDEX_DO_PutOne), $"channel : {globalCh}. state : {(doState ? 1 : 0)}", errorCode, LogLevel.CMD));
                        break;
                    case DevType.DAQ_LX1:
                    case DevType.DAQ_LX2:
                        // The LX call's return value is not captured, so `errorCode` and the
                        // result reflect only the value the caller passed in.
                        LX.SafeNativeMethods.COMILX_DO_PutOne(Devices[deviceIndex].deviceHandle, globalCh, doState ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(LX.SafeNativeMethods.COMILX_DO_PutOne), $"channel : {globalCh}. state : {(doState ? 1 : 0)}", errorCode, LogLevel.CMD));
                        break;

                    case DevType.ceCM01A:
                        // ceCM01A writes one channel through the multi-channel put: start channel
                        // `globalCh`, count 1, and value 1u or 0u. For example, channel 5 set ON
                        // calls `cecnetMulti_Put(5, 1, 1u)`.
                        errorCode = cEIP.SafeNativeMethods.cecnetMulti_Put(globalCh, 1, doState ? 1u : 0u);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(cEIP.SafeNativeMethods.cecnetMulti_Put), $"channel : {globalCh}. state : {(doState ? 1 : 0)}", errorCode, LogLevel.CMD));
                        break;

                    case DevType.CNet:
                        // CNet writes one DO by global channel.
                        errorCode = CNet.SafeNativeMethods.cmnDoPutOne(globalCh, doState ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(CNet.SafeNativeMethods.cmnDoPutOne), $"channel : {globalCh}. state : {(doState ? 1 : 0)}", errorCode, LogLevel.CMD));
                        break;
                    case DevType.cEIP_MDIO:
                        // `cEIP_MDIO` uses `cemDoOne_Put`, matching its read path.
                        errorCode = cEIP.SafeNativeMethods.cemDoOne_Put(globalCh, doState ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(cEIP.SafeNativeMethods.cemDoOne_Put), $"channel : {globalCh}. state : {(doState ? 1 : 0)}", errorCode, LogLevel.CMD));
                        break;
                    case DevType.DAQ_DX:
                        // DAQ_DX writes through the device handle and returns an error code.
                        errorCode = DX.SafeNativeMethods.DX_DoPutOne(Devices[deviceIndex].deviceHandle, globalCh, doState ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(DX.SafeNativeMethods.DX_DoPutOne), $"channel : {globalCh}. state : {(doState ? 1 : 0)}", errorCode, LogLevel.CMD));
                        break;
                }
            }
            catch (Exception e)
            {
                // Exceptions set `errorCode` to -80000 and log under the name "PutDoOne".
                errorCode = -80000;
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "PutDoOne", e));
            }
            // Returns true only when the final `errorCode` is exactly 0.
            return errorCode == 0;
        }

        /// <summary>
        /// 해당채널에 사용자가 원하는 Local_DO신호상태로 세팅합니다.
        /// </summary>
        /// <param name="slaveAddr">Local_DO를 제어할 Local slave의 physical address</param>
        /// <param name="globalCh">Local_DO 로컬 채널 번호</param>
        /// <param name="doState">Local_DO 신호상태 (true : ON / false : OFF)</param>
        /// <param name="errorCode">에러 코드(ElvaVia.ErrCode 참조)</param>
        /// <returns>에러 코드가 정상일 경우 true / 에러 코드 음수일 경우 false</returns>
        public static bool DoPutOne_L(int deviceIndex, ushort slaveAddr, int globalCh, bool doState, ref int errorCode)
        {
            // Writes a DO of a local slave given by its `slaveAddr`. Only EtherCAT is handled.
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.EtherCAT:
                        // The error arrives only through `ref errorCode`, and the native return
                        // value is ignored.
                        EtherCAT.SafeNativeMethods.ecdoPutOne_L((uint)Devices[deviceIndex].ID, slaveAddr, globalCh, doState, ref errorCode);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(EtherCAT.SafeNativeMethods.ecdoPutOne_L), $"netID : {Devices[deviceIndex].ID}. slaveAddr : {slaveAddr}. channel : {globalCh}. state : {doState}", errorCode, LogLevel.CMD));
                        break;

                    // For other device types nothing is written and the result reflects the
                    // incoming `errorCode`.
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                errorCode = -80000;
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "PutDoOne", e));
            }
            // The success test is the same as in `DoPutOne`: the final `errorCode` must be exactly
            // 0.
            return errorCode == 0;
        }
        #endregion

        #region DoGetLogicOne
        /// <summary>
        /// 해당채널의 DO신호 논리레벨을 읽어옵니다.
        /// </summary>
        /// <param name="globalCh">DO 글로벌 채널 번호</param>
        /// <param name="errorCode">에러 코드(ElvaVia.ErrCode 참조)</param>
        /// <returns>논리레벨이 1일 경우 true 아닐 경우 false</returns>
        public static bool DoGetLogicOne(int deviceIndex, int globalCh, ref int errorCode)
        {
            // Node ID 0 is passed on. In the EtherCAT case below it becomes the node whose bit
            // mask is read.
            return DoGetLogicOne(deviceIndex, 0, globalCh, ref errorCode);
        }

        /// <summary>
        /// 해당채널의 DO신호 논리레벨을 읽어옵니다.
        /// </summary>
        /// <param name="globalCh">DO 글로벌 채널 번호</param>
        /// <param name="errorCode">에러 코드(ElvaVia.ErrCode 참조)</param>
        /// <returns>논리레벨이 1일 경우 true 아닐 경우 false</returns>
        public static bool DoGetLogicOne(int globalCh, ref int errorCode)
        {
            // Reads the logic level from device index 0 with node ID 0.
            return DoGetLogicOne(0, 0, globalCh, ref errorCode);
        }
        /// <summary>
        /// 해당채널의 DO신호 논리레벨을 읽어옵니다.
        /// </summary>
        /// <param name="deviceIndex">장치의 인덱스(Info_Dev의 Index)</param>
        /// <param name="nodeID">IO 노드의 아이디입니다.</param>
        /// <param name="globalCh">DO 글로벌 채널 번호</param>
        /// <param name="errorCode">에러 코드(ElvaVia.ErrCode 참조)</param>
        /// <returns>논리레벨이 1일 경우 true 아닐 경우 false</returns>
        public static bool DoGetLogicOne(int deviceIndex, int nodeID, int globalCh, ref int errorCode)
        {
            // `state` holds the logic level as 0 or 1 and starts at 0, so unsupported types return
            // false.
            int state = 0;
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.cEIP:
                        // Logic levels are logged under "logic" rather than "state" to set them
                        // apart from DO values.
                        errorCode = cEIP.SafeNativeMethods.cedioLogicOne_Get(globalCh, ref state);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(cEIP.SafeNativeMethods.cedioLogicOne_Get), $"channel : {globalCh}. logic : {state}", errorCode, LogLevel.ALL));
                        break;

                    case DevType.MLink3:
                    case DevType.ML3_Slave:
                        // The bus drivers take the device ID, node ID and channel, and fill
                        // `state` by reference.
                        errorCode = MLink3.SafeNativeMethods.DioGetLogic(Devices[deviceIndex].ID, nodeID, globalCh, ref state);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(MLink3.SafeNativeMethods.DioGetLogic), $"deviceID : {Devices[deviceIndex].ID}. nodeID : {nodeID}. channel : {globalCh}. logic : {state}", errorCode, LogLevel.ALL));
                        break;

                    case DevType.MLink2:
                    case DevType.ML2_Slave:
                        errorCode = MLink2.SafeNativeMethods.DioGetLogic(Devices[deviceIndex].ID, nodeID, globalCh, ref state);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(MLink2.SafeNativeMethods.DioGetLogic), $"deviceID : {Devices[deviceIndex].ID}. nodeID : {nodeID}. channel : {globalCh}. logic : {state}", errorCode, LogLevel.ALL));
                        break;

                    case DevType.RTEX:
                    case DevType.RT_Slave:
                        errorCode = RTEX.SafeNativeMethods.DioGetLogic(Devices[deviceIndex].ID, nodeID, globalCh, ref state);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(RTEX.SafeNativeMethods.DioGetLogic), $"deviceID : {Devices[deviceIndex].ID}. nodeID : {nodeID}. channel : {globalCh}. logic : {state}", errorCode, LogLevel.ALL));
                        break;

                    case DevType.EtherCAT:
                        // EtherCAT has no per-channel logic call. The whole node's mask is read
                        // and one bit is taken from it.
                        int bitMask = 0;
                        bool isEnable = false;
                        // `isEnable` is read here but only logged. The returned error code is not
                        // checked before the bit is taken.
                        EtherCAT.SafeNativeMethods.ecmSxDO_GetBitMask((uint)Devices[deviceIndex].ID, nodeID, ref isEnable, ref bitMask, ref errorCode);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(EtherCAT.SafeNativeMethods.ecmSxDO_GetBitMask), $"deviceID : {Devices[deviceIndex].ID}. nodeID : {nodeID}. isEnable : {isEnable}. bitmask : {bitMask}", errorCode, LogLevel.ALL));
                        // The channel's bit is shifted down and masked. For example, `bitMask` 5
                        // (binary 101) with `globalCh` 2 gives (5 >> 2) & 1 = 1, while `globalCh`
                        // 1 gives 0. C# uses only the low 5 bits of an int shift count, so
                        // channels are meaningful in 0..31.
                        state = (bitMask >> globalCh) & 0x01;
                        break;
                    case DevType.PCI_Pulse:
                        // PCI_Pulse and CNet use their "GetOutputLogic" functions for DO logic.
                        errorCode = CMM.SafeNativeMethods.cmmDoGetOutputLogic(globalCh, ref state);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(CMM.SafeNativeMethods.cmmDoGetOutputLogic), $"channel : {globalCh}. logic : {state}", errorCode, LogLevel.ALL));
                        break;
                    case DevType.ceCM01A:
                        // ceCM01A shares the `cecnetLogicOne_Get` function with its DI logic path.
                        errorCode = cEIP.SafeNativeMethods.cecnetLogicOne_Get(globalCh, ref state);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(cEIP.SafeNativeMethods.cecnetLogicOne_Get), $"channel : {globalCh}. logic : {state}", errorCode, LogLevel.ALL));
                        break;
                    case DevType.CNet:
                        errorCode = CNet.SafeNativeMethods.cmnDoGetOutputLogic(globalCh, ref state);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(CNet.SafeNativeMethods.cmnDoGetOutputLogic), $"channel : {globalCh}. logic : {state}", errorCode, LogLevel.ALL));
                        break;
                    // These device types do nothing: `errorCode` is unchanged and the method
                    // returns false.
                    case DevType.SSCNET3:
                        break;
                    case DevType.Soft_EtherCAT:
                        break;
                    case DevType.DAQ_SD:
                        break;
                    case DevType.DAQ_LX:
                        break;
                    case DevType.DAQ_DX:
                        break;
                }
            }
            catch (EntryPointNotFoundException)
            {
                // A native library without the requested export raises
                // `EntryPointNotFoundException`. This is logged as an unsupported version, and
                // `errorCode` is left unchanged rather than set to -80000.
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "DriverDO", "DriverDO를 지원하지 않는 버전입니다."));
            }
            catch (Exception e)
            {
                // Every other exception sets `errorCode` to -80000.
                errorCode = -80000;
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "GetDoLogicOne", e));
            }

            // As with the DO reads, the result depends on `state` alone and not on `errorCode`.
            return state == 1;
        }

        #endregion

        #region DoSetLogicOne
        /// <summary>
        /// 해당채널에 사용자가 원하는 DO신호 논리레벨로 세팅합니다.
        /// </summary>
        /// <param name="globalCh">DO 글로벌 채널 번호</param>
        /// <param name="logic">DO 신호상태 (true : ON / false : OFF)</param>
        /// <param name="errorCode">에러 코드(ElvaVia.ErrCode 참조)</param>
        /// <returns>에러 코드가 정상일 경우 true / 에러 코드 음수일 경우 false</returns>
        public static bool DoSetLogicOne(int deviceIndex, int globalCh, bool logic, ref int errorCode)
        {
            // The logic level is set through node ID 0. On EtherCAT that is the node whose mask is
            // changed.
            return DoSetLogicOne(deviceIndex, 0, globalCh, logic, ref errorCode);
        }

        /// <summary>
        /// 해당채널에 사용자가 원하는 DO신호 논리레벨로 세팅합니다.
        /// </summary>
        /// <param name="globalCh">DO 글로벌 채널 번호</param>
        /// <param name="logic">DO 신호상태 (true : ON / false : OFF)</param>
        /// <param name="errorCode">에러 코드(ElvaVia.ErrCode 참조)</param>
        /// <returns>에러 코드가 정상일 경우 true / 에러 코드 음수일 경우 false</returns>
        public static bool DoSetLogicOne(int globalCh, bool logic, ref int errorCode)
        {
            // Sets the logic level on device index 0 with node ID 0.
            return DoSetLogicOne(0, 0, globalCh, logic, ref errorCode);
        }

        /// <summary>
        /// 해당채널에 사용자가 원하는 DO신호 논리레벨로 세팅합니다.
        /// </summary>
        /// <param name="deviceIndex">장치의 인덱스(Info_Dev의 Index)</param>
        /// <param name="nodeID">IO 노드의 아이디입니다.</param>
        /// <param name="globalCh">DO 글로벌 채널 번호</param>
        /// <param name="logic">DO 신호상태 (true : ON / false : OFF)</param>
        /// <param name="errorCode">에러 코드(ElvaVia.ErrCode 참조)</param>
        /// <returns>에러 코드가 정상일 경우 true / 에러 코드 음수일 경우 false</returns>
        public static bool DoSetLogicOne(int deviceIndex, int nodeID, int globalCh, bool logic, ref int errorCode)
        {
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.cEIP:
                        // `DoSetLogicOne` uses the same cEIP and ceCM01A calls as `DiSetLogicOne`.
                        // For those two types, DI and DO logic go through one function.
                        errorCode = cEIP.SafeNativeMethods.cedioLogicOne_Set(globalCh, logic ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(cEIP.SafeNativeMethods.cedioLogicOne_Set), $"channel : {globalCh}. logic : {(logic ? 1 : 0)}", errorCode, LogLevel.CMD));
                        break;

                    case DevType.MLink3:
                    case DevType.ML3_Slave:
                        errorCode = MLink3.SafeNativeMethods.DioSetLogic(Devices[deviceIndex].ID, nodeID, globalCh, logic ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(MLink3.SafeNativeMethods.DioSetLogic), $"deviceID : {Devices[deviceIndex].ID}. nodeID : {nodeID}. channel : {globalCh}. logic : {(logic ? 1 : 0)}", errorCode, LogLevel.CMD));
                        break;

                    case DevType.MLink2:
                    case DevType.ML2_Slave:
                        errorCode = MLink2.SafeNativeMethods.DioSetLogic(Devices[deviceIndex].ID, nodeID, globalCh, logic ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(MLink2.SafeNativeMethods.DioSetLogic), $"deviceID : {Devices[deviceIndex].ID}. nodeID : {nodeID}. channel : {globalCh}. logic : {(logic ? 1 : 0)}", errorCode, LogLevel.CMD));
                        break;

                    case DevType.RTEX:
                    case DevType.RT_Slave:
                        errorCode = RTEX.SafeNativeMethods.DioSetLogic(Devices[deviceIndex].ID, nodeID, globalCh, logic ? 1 : 0);
                        // RTEX logs the level in hex format ("0x1" or "0x0"), while the other
                        // cases log it in decimal.
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(RTEX.SafeNativeMethods.DioSetLogic), $"deviceID : {Devices[deviceIndex].ID}. nodeID : {nodeID}. channel : {globalCh}. logic : 0x{((logic ? 1 : 0)):X}", errorCode, LogLevel.CMD));
                        break;

                    case DevType.EtherCAT:
                        // EtherCAT logic is changed by read-modify-write of the node's mask, so
                        // the levels of the other channels are kept.
                        int bitMask = 0;
                        bool isEnable = false;
                        EtherCAT.SafeNativeMethods.ecmSxDO_GetBitMask((uint)Devices[deviceIndex].ID, nodeID, ref isEnable, ref bitMask, ref errorCode);
                        // If the mask read fails, the write is skipped and the failing read is
                        // logged. Writing back an unread mask would overwrite every channel's
                        // logic.
                        if (errorCode != 0)
                        {
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(EtherCAT.SafeNativeMethods.ecmSxDO_GetBitMask), $"deviceID : {Devices[deviceIndex].ID}. nodeID : {nodeID}. isEnable : {isEnable}. bitmask : {bitMask}", errorCode, LogLevel.CMD));
                            break;
                        }

                        // Setting sets the channel's bit and clearing clears it. For example, mask
                        // 5 with channel 3: true gives 5 | 8 = 13, and false on 13 gives 13 & ~8 =
                        // 5.
                        if (logic)
                            bitMask |= (1 << globalCh);
                        else
                            bitMask &= ~(1 << globalCh);

                        // The mask is written back with the `isEnable` value just read, so only
                        // the one bit changes. The result of this call decides `errorCode`.
                        EtherCAT.SafeNativeMethods.ecmSxDO_SetBitMask((uint)Devices[deviceIndex].ID, nodeID, isEnable, bitMask, ref errorCode);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(EtherCAT.SafeNativeMethods.ecmSxDO_SetBitMask), $"deviceID : {Devices[deviceIndex].ID}. nodeID : {nodeID}. isEnable : {isEnable}. bitmask : {bitMask}", errorCode, LogLevel.CMD));
                        break;
                    case DevType.PCI_Pulse:
                        // PCI_Pulse and CNet set DO logic through their "SetOutputLogic"
                        // functions.
                        errorCode = CMM.SafeNativeMethods.cmmDoSetOutputLogic(globalCh, logic ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(CMM.SafeNativeMethods.cmmDoSetOutputLogic), $"channel : {globalCh}. logic : {(logic ? 1 : 0)}", errorCode, LogLevel.CMD));
                        break;
                    case DevType.ceCM01A: 
                        errorCode = cEIP.SafeNativeMethods.cecnetLogicOne_Set(globalCh, logic ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(cEIP.SafeNativeMethods.cecnetLogicOne_Set), $"channel : {globalCh}. logic : {(logic ? 1 : 0)}", errorCode, LogLevel.CMD)); 
                        break;
                    case DevType.CNet:
                        errorCode = CNet.SafeNativeMethods.cmnDoSetOutputLogic(globalCh, logic ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, nameof(CNet.SafeNativeMethods.cmnDoSetOutputLogic), $"channel : {globalCh}. logic : {(logic ? 1 : 0)}", errorCode, LogLevel.CMD));
                        break;
                    // No action for these types. The method then returns true only if the incoming
                    // `errorCode` was 0.
                    case DevType.SSCNET3:
                        break;
                    case DevType.Soft_EtherCAT:
                        break;
                    case DevType.DAQ_SD:
                        break;
                    case DevType.DAQ_LX:
                        break;
                    case DevType.DAQ_DX:
                        break;
                }
            }
            catch (Exception e)
            {
                // Exceptions set `errorCode` to -80000 and are logged under "SetDoLogicOne".
                errorCode = -80000;
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "SetDoLogicOne", e));
            }
            // Returns true only when the final `errorCode` is exactly 0.
            return errorCode == 0;
        }
        #endregion

        #region MPG
        /// <summary>
        /// 지정된 MPG맵으로 Position값을 리턴합니다.
        /// </summary>
        /// <param name="mapIndex">MPG맵 인덱스</param>
        /// <param name="distList">DistList의 Long값만큼 배열이 지정되어있어야 합니다.</param>
        /// <param name="errorCode">에러 코드(ElvaVia.ErrCode 참조)</param>
        /// <returns>이동했으면 true 안 움직였으면 false</returns>
        public static bool IxLine(int mapIndex, double[] distList, ref int errorCode)
        {
            // Uses the device index held in `Device.DeviceIndex` and 0 for the second argument,
            // then passes the map index and distance array on unchanged.
            return IxLine(Device.DeviceIndex, 0, mapIndex, distList, ref errorCode);
        }

        /// <summary>
        /// 지정된 MPG맵으로 Position값을 리턴합니다.
        /// </summary>
        /// <param name="deviceIndex">장치 인덱스(Info_Dev의 Index)</param>
        /// <param name="mapIndex">MPG맵 인덱스</param>
        /// <param name="distList">DistList의 Long값만큼 배열이 지정되어있어야 합니다.</param>
        /// <param name="errorCode">에러 코드(ElvaVia.ErrCode 참조)</param>
        /// <returns>이동했으면 true 안 움직였으면 false</returns>
        public static bool IxLine(int deviceIndex, int mapIndex, double[] distList, ref int errorCode)
        {
            // Fills in 0 for the second argument and keeps the caller's device index, map index
            // and distance array.
            return IxLine(deviceIndex, 0, mapIndex, distList, ref errorCode);
        }

        #endregion

        #endregion
    }
}
