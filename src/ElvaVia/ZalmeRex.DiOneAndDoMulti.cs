/*
 * Digital I/O entry points that dispatch on Devices[deviceIndex].DeviceType to the matching native
 * library. They write and read a multi-channel output mask, read a single input, and read a single
 * input's logic setting. Every call logs its arguments and the native status. Caught exceptions
 * are logged too: the put methods return false, and the get methods set errorCode to -80000. Masks
 * travel as ulong, and libraries limited to 32 bits per call either get the low 32 bits only or
 * get the mask split into low and high halves. On EtherCAT, nodeID 0 selects the global-channel
 * functions, while the MLink and RTEX families pass nodeID through to the library.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Management;
using System.Runtime.InteropServices.ComTypes;

namespace ElvaVia
{
    public static partial class ZalmeRex
    {
        /// <summary>
        /// Success is reported as errorCode == 0 after the switch. errorCode is a ref argument that
        /// the branches overwrite, so a device type with no case returns a result based on whatever
        /// value the caller passed in.
        /// </summary>
        public static bool DoPutMulti(int deviceIndex, int nodeID, int chOffset, int chCount, ulong putMask, ref int errorCode)
        {
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                case DevType.cEIP:
                    // cEIP and the other global-channel libraries (CMM, ceCM01A, CNet, cEIP_MDIO)
                    // take no device ID, so deviceIndex only selects the type and the log name.
                    // The cast to uint keeps the low 32 bits; for example, putMask 0x100000005 is
                    // sent as 0x5.
                    errorCode = cEIP.SafeNativeMethods.cedioMulti_Put(chOffset, chCount, (uint)putMask);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "cedioMulti_Put", $"chOffset : {chOffset}. chCount : {chCount}. state : 0x{(uint)putMask:X}", errorCode, LogLevel.CMD));
                    break;

                case DevType.PCI_Pulse:
                    if (chCount > 32) // Get all인 경우 최대 48bit * ioNum
                    {
                        // Above 32 channels the write is split into two calls. For chCount 40 at
                        // chOffset 0, the first call covers channels 0 to 31 with the low 32 bits,
                        // and the second covers channels 32 to 39 with putMask >> 32. For putMask
                        // 0x380000001, the calls receive 0x80000001 (bit pattern kept, negative as
                        // an int) and 3.
                        errorCode = CMM.SafeNativeMethods.cmmDoPutMulti(chOffset, 32, (int)putMask);
                        errorCode = CMM.SafeNativeMethods.cmmDoPutMulti(chOffset + 32, chCount - 32, (int)(putMask >> 32));
                    }
                    else
                    {
                        errorCode = CMM.SafeNativeMethods.cmmDoPutMulti(chOffset, chCount, (int)putMask);
                    }

                    // The log shows only the low 32 bits of the mask, even when two calls were
                    // made.
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmmDoPutMulti", $"chOffset : {chOffset}. chCount : {chCount}. state : 0x{(int)putMask:X}", errorCode, LogLevel.CMD));
                    break;

                case DevType.EtherCAT:
                    // nodeID 0 routes to ecdoPutMulti over the global channel range. Any other
                    // nodeID writes that axis's own outputs with ecmSxDO_PutMulti, which takes no
                    // channel range, so chOffset and chCount have no effect there. chCount is cast
                    // to byte, so a value of 256 or more wraps around; for example, 256 becomes 0.
                    if (nodeID == 0) // do by global channel
                    {
                        EtherCAT.SafeNativeMethods.ecdoPutMulti(Devices[deviceIndex].ID, (uint)chOffset, (byte)chCount, (uint)putMask, ref errorCode);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecdoPutMulti", $"netID : {Devices[deviceIndex].ID}. chOffset : {chOffset}. chCount : {chCount}. state : 0x{(uint)putMask:X}", errorCode, LogLevel.CMD));
                    }
                    else // do by snapIO (axis)
                    {
                        EtherCAT.SafeNativeMethods.ecmSxDO_PutMulti(Devices[deviceIndex].ID, nodeID, (int)putMask, ref errorCode);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecmSxDO_PutMulti", $"netID : {Devices[deviceIndex].ID}. Axis : {nodeID}. state : 0x{(uint)putMask:X}", errorCode, LogLevel.CMD));
                    }
                    break;

                case DevType.Soft_EtherCAT:
                    // Soft_EtherCAT uses the global-channel form only, from its own library, and
                    // ignores nodeID.
                    EtherCAT.SoftECAT.SafeNativeMethods.ecdoPutMulti(Devices[deviceIndex].ID, (uint)chOffset, (byte)chCount, (uint)putMask, ref errorCode);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecdoPutMulti", $"netID : {Devices[deviceIndex].ID}. chOffset : {chOffset}. chCount : {chCount}. state : 0x{(uint)putMask:X}", errorCode, LogLevel.CMD));
                    break;

                case DevType.MLink2:
                case DevType.ML2_Slave:
                    // The MLink2 master and slave types share one call, and the caller's nodeID
                    // selects the node. The mask is narrowed to int, keeping the low 32 bits.
                    errorCode = MLink2.SafeNativeMethods.DioPutMulti(Devices[deviceIndex].ID, nodeID, chOffset, chCount, (int)putMask);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioPutMulti", $"deviceID : {Devices[deviceIndex].ID}. nodeID : {nodeID}. chOffset : {chOffset}. chCount : {chCount}. state : 0x{(int)putMask:X}", errorCode, LogLevel.CMD));
                    break;

                case DevType.MLink3:
                case DevType.ML3_Slave:
                    errorCode = MLink3.SafeNativeMethods.DioPutMulti(Devices[deviceIndex].ID, nodeID, chOffset, chCount, (int)putMask);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioPutMulti", $"deviceID : {Devices[deviceIndex].ID}. nodeID : {nodeID}. chOffset : {chOffset}. chCount : {chCount}. state : 0x{(int)putMask:X}", errorCode, LogLevel.CMD));
                    break;

                case DevType.RTEX:
                case DevType.RT_Slave:
                    errorCode = RTEX.SafeNativeMethods.DioPutMulti(Devices[deviceIndex].ID, nodeID, chOffset, chCount, (int)putMask);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioPutMulti", $"deviceID : {Devices[deviceIndex].ID}. nodeID : {nodeID}. chOffset : {chOffset}. chCount : {chCount}. state : 0x{(int)putMask:X}", errorCode, LogLevel.CMD));
                    break;

                case DevType.DAQ_SD:
                case DevType.DAQ_CP:
                    // Up to 32 channels, WELREDEX_DO_PutAll writes the whole output set from the
                    // low 32 bits and ignores chOffset. Above 32 channels the mask is sent as
                    // group 0 and group 1; for example, 0xF00000001 sends 0x1 to group 0 and 0xF
                    // to group 1.
                    if (chCount <= 32)
                    {
                        errorCode = CPSD.SafeNativeMethods.WELREDEX_DO_PutAll(Devices[deviceIndex].deviceHandle, (uint)putMask);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "WELREDEX_DO_PutAll", $"state : 0x{(uint)putMask:X}", errorCode, LogLevel.CMD));
                    }
                    else
                    {
                        // Masking with 0xFFFFFFFF before the int cast keeps exactly 32 bits, so
                        // bit 31 survives as the int's sign bit.
                        errorCode = CPSD.SafeNativeMethods.WELREDEX_DO_PutAllEx(Devices[deviceIndex].deviceHandle, 0, (int)(putMask & 0xFFFFFFFF));
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "WELREDEX_DO_PutAllEx", $"groupIdx = 0. state : 0x{(int)(putMask & 0xFFFFFFFF):X}", errorCode, LogLevel.CMD));
                        errorCode = CPSD.SafeNativeMethods.WELREDEX_DO_PutAllEx(Devices[deviceIndex].deviceHandle, 1, (int)(putMask >> 32 & 0xFFFFFFFF));
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "WELREDEX_DO_PutAllEx", $"groupIdx = 1. state : 0x{(int)(putMask >> 32 & 0xFFFFFFFF):X}", errorCode, LogLevel.CMD));
                    }
                    break;

                case DevType.DAQ_LX1:
                case DevType.DAQ_LX2:
                    // The LX libraries take the low 32 bits as the whole output set, with no
                    // channel offset or count.
                    LX.SafeNativeMethods.COMILX_DO_PutAll(Devices[deviceIndex].deviceHandle, (uint)putMask);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "COMILX_DO_PutAll", $"state : {(uint)putMask}", errorCode, LogLevel.CMD));
                    break;

                case DevType.ceCM01A:
                    errorCode = cEIP.SafeNativeMethods.cecnetMulti_Put(chOffset, chCount, (uint)putMask);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "cecnetMulti_Put", $"chOffset : {chOffset}. chCount : {chCount}. state : 0x{(uint)putMask:X}", errorCode, LogLevel.CMD));
                    break;

                case DevType.CNet:
                    errorCode = CNet.SafeNativeMethods.cmnDoPutMulti(chOffset, chCount, (uint)putMask);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmnDoPutMulti", $"chOffset : {chOffset}. chCount : {chCount}. state : 0x{(uint)putMask:X}", errorCode, LogLevel.CMD));
                    break;

                case DevType.cEIP_MDIO:
                    errorCode = cEIP.SafeNativeMethods.cemDoMulti_Put(chOffset, chCount, (uint)putMask);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "cemDoMulti_Put", $"chOffset : {chOffset}. chCount : {chCount}. state : 0x{(uint)putMask:X}", errorCode, LogLevel.CMD));
                    break;

                case DevType.DAQ_DX:
                    // DX takes the low 32 bits as an int for the whole output set, and chOffset
                    // and chCount are not passed.
                    errorCode = DX.SafeNativeMethods.DX_DoPutAll(Devices[deviceIndex].deviceHandle, (int)putMask);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "DX_DoPutAll", $"state : 0x{(uint)putMask:X}", errorCode, LogLevel.CMD));
                    break;
                }
            }
            catch (Exception ex) {
                // On an exception the method returns false directly, and errorCode keeps whatever
                // the failed branch had set, or the caller's value.
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "DoPutMulti", ex));
                return false;
            }
            return errorCode == 0;
        }

        /// <summary>
        /// lEtherCAT 전용 함수. 전역 변수를 사용하던 기존 기능 -> slave 별 출력 설정 기능으로 변경. 2021/04/26
        /// </summary>
        public static bool DoPutMulti_L(int deviceIndex, ushort slaveAddr, int chOffset, int chCount, ulong putMask, ref int errorCode)
        {
            // Only EtherCAT has a case here. Any other type skips the switch and returns errorCode
            // == 0 using the caller's incoming errorCode. slaveAddr is passed through unchanged,
            // and chCount is cast to byte, so values above 255 wrap.
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                case DevType.EtherCAT:
                    EtherCAT.SafeNativeMethods.ecdoPutMulti_L(Devices[deviceIndex].ID, slaveAddr, (uint)chOffset, (byte)chCount, (uint)putMask, ref errorCode);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecdoPutMulti_L", $"netID : {Devices[deviceIndex].ID}. slaveAddr : {slaveAddr}. chOffset : {chOffset}. chCount : {chCount}. state : 0x{(uint)putMask:X}", errorCode, LogLevel.CMD));
                    break;
                }
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "DoPutMulti", ex));
                return false;
            }
            return errorCode == 0;
        }

        /// <summary>
        /// Hand over signal (local channel, num channels)
        /// </summary>
        /// <param name="deviceIndex"></param>
        /// <param name="chOffset"></param>
        /// <param name="chCount"></param>
        /// <param name="errorCode"></param>
        /// <returns></returns>
        public static ulong DoGetMulti(int deviceIndex, int chOffset, int chCount, ref int errorCode)
            => DoGetMulti(deviceIndex, 0, chOffset, chCount, ref errorCode);

        /// <summary>
        /// Only for Single board. global channel, num channels
        /// </summary>
        /// <param name="chOffset"></param>
        /// <param name="chCount"></param>
        /// <param name="errorCode"></param>
        /// <returns></returns>
        public static ulong DoGetMulti(int chOffset, int chCount, ref int errorCode)
            => DoGetMulti(0, 0, chOffset, chCount, ref errorCode);

        /// <summary>
        /// Hand over signal (local channel, num channels)
        /// </summary>
        /// <param name="deviceIndex"></param>
        /// <param name="nodeID"></param>
        /// <param name="chOffset"></param>
        /// <param name="chCount"></param>
        /// <param name="errorCode"></param>
        /// <returns></returns>
        public static ulong DoGetMulti(int deviceIndex, int nodeID, int chOffset, int chCount, ref int errorCode)
        {
            // The branches use these locals as follows. ch_value receives uint reads, devIdx_value
            // receives int reads, and ch_valueToRet holds the assembled 64-bit result. Because it
            // starts at 0, an unmatched device type, or an exception before any read, returns 0.
            int devIdx_value = 0;
            uint ch_value = 0;
            ulong ch_valueToRet = 0x0000;
            ulong ch_value64 = 0x0000;

            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                case DevType.cEIP:
                    errorCode = cEIP.SafeNativeMethods.cedioMulti_Get(chOffset, chCount, ref ch_value);
                    // Widening uint to ulong never sign-extends, so the upper 32 bits of the
                    // result are 0.
                    ch_valueToRet = (ulong)ch_value;
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "cedioMulti_Get", $"chOffset : {chOffset}. chCount : {chCount}. state : 0x{ch_value:X}", errorCode, LogLevel.ALL));
                    break;

                case DevType.PCI_Pulse:
                    if (chCount > 32) // Get all인 경우 최대 48bit * ioNum
                    {
                        // The split read mirrors DoPutMulti. For chCount 40, 32 channels are read
                        // into the low half, then the remaining 8 channels are shifted into the
                        // high half. With low 0x00000001 and high 0x3, the result is 0x300000001.
                        // The += acts like a bitwise OR because the low half never reaches bit 32.
                        errorCode = CMM.SafeNativeMethods.cmmDoGetMulti(chOffset, 32, ref ch_value);
                        ch_valueToRet = (ulong)ch_value;
                        errorCode = CMM.SafeNativeMethods.cmmDoGetMulti(chOffset + 32, chCount - 32, ref ch_value);
                        ch_value64 = (ulong)ch_value;
                        ch_valueToRet += ch_value64 << 32;
                    }
                    else
                    {
                        errorCode = CMM.SafeNativeMethods.cmmDoGetMulti(chOffset, chCount, ref ch_value);
                        ch_valueToRet = (ulong)ch_value;
                    }

                    // This library's status is treated as success when it equals chCount. For
                    // example, a 16-channel read that returns 16 is normalized to errorCode 0.
                    if (errorCode == chCount)
                        errorCode = 0;
                    // ch_value in this log is the last raw read, which on the split path is only
                    // the upper half.
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmmDoGetMulti", $"chOffset : {chOffset}. chCount : {chCount}. state : 0x{ch_value:X}", errorCode, LogLevel.ALL));
                    break;

                case DevType.EtherCAT:
                    // do by global channel
                    if (nodeID == 0)
                    {
                        ch_value = EtherCAT.SafeNativeMethods.ecdoGetMulti(Devices[deviceIndex].ID, (uint)chOffset, (byte)chCount, ref errorCode);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecdoGetMulti", $"netID : {Devices[deviceIndex].ID}. chOffset : {chOffset}. chCount : {chCount}. state : 0x{ch_value:X}", errorCode, LogLevel.ALL));
                    }
                    // do by snapIO (axis)
                    else
                    {
                        ch_value = (uint)EtherCAT.SafeNativeMethods.ecmSxDO_GetMulti(Devices[deviceIndex].ID, nodeID, ref errorCode);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecdoGetMulti", $"netID : {Devices[deviceIndex].ID}. Axis : {nodeID}. state : 0x{ch_value:X}", errorCode, LogLevel.ALL));
                    }
                    ch_valueToRet = ch_value;
                    break;

                case DevType.Soft_EtherCAT:
                    ch_value = EtherCAT.SoftECAT.SafeNativeMethods.ecdoGetMulti(Devices[deviceIndex].ID, (uint)chOffset, (byte)chCount, ref errorCode);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecdoGetMulti", $"netID : {Devices[deviceIndex].ID}. chOffset : {chOffset}. chCount : {chCount}. state : 0x{ch_value:X}", errorCode, LogLevel.ALL));
                    ch_valueToRet = ch_value;
                    break;

                case DevType.MLink2:
                case DevType.ML2_Slave:
                    errorCode = MLink2.SafeNativeMethods.DioGetMulti(Devices[deviceIndex].ID, nodeID, chOffset, chCount, ref devIdx_value);
                    // Converting an int to ulong sign-extends. A devIdx_value with bit 31 set,
                    // such as -1, becomes 0xFFFFFFFFFFFFFFFF rather than 0xFFFFFFFF.
                    ch_valueToRet = (ulong)devIdx_value;
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioGetMulti", $"deviceID : {Devices[deviceIndex].ID}. nodeID : {nodeID}. chOffset : {chOffset}. chCount : {chCount}. state : 0x{ch_valueToRet:X}", errorCode, LogLevel.ALL));
                    break;

                case DevType.MLink3:
                case DevType.ML3_Slave:
                    errorCode = MLink3.SafeNativeMethods.DioGetMulti(Devices[deviceIndex].ID, nodeID, chOffset, chCount, ref devIdx_value);
                    ch_valueToRet = (ulong)devIdx_value;
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioGetMulti", $"deviceID : {Devices[deviceIndex].ID}. nodeID : {nodeID}. chOffset : {chOffset}. chCount : {chCount}. state : 0x{ch_valueToRet:X}", errorCode, LogLevel.ALL));
                    break;

                case DevType.RTEX:
                case DevType.RT_Slave:
                    errorCode = RTEX.SafeNativeMethods.DioGetMulti(Devices[deviceIndex].ID, nodeID, chOffset, chCount, ref devIdx_value);
                    ch_valueToRet = (ulong)devIdx_value;
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioGetMulti", $"deviceID : {Devices[deviceIndex].ID}. nodeID : {nodeID}. chOffset : {chOffset}. chCount : {chCount}. state : 0x{ch_valueToRet:X}", errorCode, LogLevel.ALL));
                    break;

                case DevType.DAQ_SD:
                case DevType.DAQ_CP:
                    // Up to 32 channels the whole output set comes back from one call and chOffset
                    // is not used. Above 32 channels, groups 0 and 1 are read separately and
                    // combined.
                    if (chCount<=32)
                    {
                        ch_valueToRet = CPSD.SafeNativeMethods.WELREDEX_DO_GetAll(Devices[deviceIndex].deviceHandle);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "WELREDEX_DO_GetAll", $"state : {ch_valueToRet}", errorCode, LogLevel.ALL));
                    }
                    else
                    {
                        ch_valueToRet = 0;
                        devIdx_value = CPSD.SafeNativeMethods.WELREDEX_DO_GetAllEx(Devices[deviceIndex].deviceHandle, 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "WELREDEX_DO_GetAllEx", $"groupIdx = 0. state : 0x{devIdx_value:X}", errorCode, LogLevel.ALL));
                        // Casting to uint before widening keeps group 0 to the low 32 bits without
                        // sign extension. For example, group 0 = -1 gives 0xFFFFFFFF, group 1 = 2
                        // then adds 0x200000000, and the result is 0x2FFFFFFFF.
                        ch_valueToRet = (uint)devIdx_value & 0xFFFFFFFF;
                        devIdx_value = CPSD.SafeNativeMethods.WELREDEX_DO_GetAllEx(Devices[deviceIndex].deviceHandle, 1);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "WELREDEX_DO_GetAllEx", $"groupIdx = 1. state : 0x{devIdx_value:X}", errorCode, LogLevel.ALL));
                        // The ulong cast sign-extends a negative group 1 value, but the shift by
                        // 32 pushes those extra bits out, and the mask keeps only the upper half.
                        ch_valueToRet |= ((ulong)devIdx_value << 32) & 0xFFFFFFFF00000000;
                    }
                    break;

                case DevType.DAQ_LX1:
                case DevType.DAQ_LX2:
                    // The LX libraries return the whole output set with no channel offset or
                    // count.
                    ch_valueToRet = LX.SafeNativeMethods.COMILX_DO_GetAll(Devices[deviceIndex].deviceHandle);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "COMILX_DO_GetAll", $"state : 0x{ch_valueToRet:X}", errorCode, LogLevel.ALL));
                    break;

                case DevType.ceCM01A:
                    errorCode = cEIP.SafeNativeMethods.cecnetDOMulti_Get(chOffset, chCount, ref ch_value);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "cecnetDOMulti_Get", $"chOffset : {chOffset}. chCount : {chCount}. state : 0x{ch_value:X}", errorCode, LogLevel.ALL));
                    ch_valueToRet = ch_value;
                    break;

                case DevType.CNet:
                    errorCode = CNet.SafeNativeMethods.cmnDoGetMulti(chOffset, chCount, ref ch_value);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmnDoGetMulti", $"chOffset : {chOffset}. chCount : {chCount}. state : 0x{ch_value:X}", errorCode, LogLevel.ALL));
                    ch_valueToRet = ch_value;
                    break;

                case DevType.cEIP_MDIO:
                    errorCode = cEIP.SafeNativeMethods.cemDoMulti_Get(chOffset, chCount, ref ch_value);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "cemDoMulti_Get", $"chOffset : {chOffset}. chCount : {chCount}. state : 0x{ch_value:X}", errorCode, LogLevel.ALL));
                    ch_valueToRet = ch_value;
                    break;

                case DevType.DAQ_DX:
                    // DX fills an int through ref, so it is sign-extended in the same way as the
                    // MLink branches.
                    errorCode = DX.SafeNativeMethods.DX_DoGetAll(Devices[deviceIndex].deviceHandle, ref devIdx_value);
                    ch_valueToRet = (ulong)devIdx_value;
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "DX_DoGetAll", $"state : 0x{ch_valueToRet:X}", errorCode, LogLevel.ALL));
                    break;
                }
            }
            catch (Exception ex) {
                // After an exception, errorCode is -80000 and whatever ch_valueToRet held is
                // returned, which is 0 if the first device call threw.
                errorCode = -80000;
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "DoGetMulti", ex));
            }
            return ch_valueToRet;
        }

        /// <summary>
        /// lEtherCAT 전용 함수. 전역 변수를 사용하던 기존 기능 -> slave 별 출력 설정 기능으로 변경. 2021/04/26
        /// </summary>
        public static ulong DoGetMulti_L(int deviceIndex, ushort slaveAddr, int chOffset, int chCount, ref int errorCode)
        {
            // The result starts at 0, so a device type other than EtherCAT, or an exception before
            // the read, returns 0.
            ulong ch_valueToRet = 0x0000;

            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                case DevType.EtherCAT:
                    // This reads chCount channels from the single slave at slaveAddr. chCount is
                    // cast to byte, so values above 255 wrap.
                    ch_valueToRet = EtherCAT.SafeNativeMethods.ecdoGetMulti_L(Devices[deviceIndex].ID, slaveAddr, 0, (byte)chCount, ref errorCode);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecdoGetMulti_L", $"netID : {Devices[deviceIndex].ID}. slaveAddr : {slaveAddr} IniLocalChannel : 0. chCount : {chCount}. state : 0x{ch_valueToRet:X}", errorCode, LogLevel.ALL));
                    break;
                }
            }
            catch (Exception ex)
            {
                errorCode = -80000;
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "DoGetMulti_L", ex));
            }
            return ch_valueToRet;
        }

        /// <summary>
        /// Get DI State (global channel)
        /// </summary>
        /// <param name="globalCh"></param>
        /// <param name="errorCode"></param>
        /// <returns></returns>
        public static bool DiGetOne(int deviceIndex, int globalCh, ref int errorCode) => DiGetOne(deviceIndex, 0, globalCh, ref errorCode);

        /// <summary>
        /// Only for Single board.
        /// </summary>
        public static bool DiGetOne(int globalCh, ref int errorCode) => DiGetOne(0, 0, globalCh, ref errorCode);

        /// <summary>
        /// Get DI State (global channel)
        /// </summary>
        /// <param name="globalCh"></param>
        /// <param name="errorCode"></param>
        /// <returns></returns>
        public static bool DiGetOne(int deviceIndex, int nodeID, int globalCh, ref int errorCode)
        {
            // val starts at 0, so device types with no case, and failures before assignment,
            // return false.
            int val = 0;

            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                case DevType.cEIP:
                    // cEIP, like the other global-channel libraries here, addresses the input by
                    // channel number alone, so deviceIndex only selects the type and the log name.
                    errorCode = cEIP.SafeNativeMethods.cedioOne_Get(globalCh, ref val);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "cedioOne_Get", $"channel : {globalCh}. state : 0x{val:X}", errorCode, LogLevel.ALL));
                    break;

                case DevType.EtherCAT:
                    // The EtherCAT bool is mapped to 1 or 0 so that the single val == 1 test at
                    // the end works for every branch. nodeID is not passed on this path.
                    val = EtherCAT.SafeNativeMethods.ecdiGetOne(Devices[deviceIndex].ID, globalCh, ref errorCode) ? 1 : 0;
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecdiGetOne", $"netID : {Devices[deviceIndex].ID}. channel : {globalCh}. state : 0x{val:X}", errorCode, LogLevel.ALL));
                    break;

                case DevType.Soft_EtherCAT:
                    val = EtherCAT.SoftECAT.SafeNativeMethods.ecdiGetOne(Devices[deviceIndex].ID, (uint)globalCh, ref errorCode) ? 1 : 0;
                    // The Soft_EtherCAT library takes the channel as uint. A negative globalCh
                    // would become a very large unsigned channel number.
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecdiGetMulti", $"netID : {Devices[deviceIndex].ID}. iniChannel : {globalCh}. numChannel = 1. state : 0x{val:X}", errorCode, LogLevel.ALL));
                    break;

                case DevType.MLink2:
                case DevType.ML2_Slave:
                    // The MLink2 master and slave types share one call, and nodeID comes from the
                    // caller; the two shorter overloads pass 0.
                    errorCode = MLink2.SafeNativeMethods.DioGetOne(Devices[deviceIndex].ID, nodeID, globalCh, ref val);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioGetOne", $"deviceID : {Devices[deviceIndex].ID}. nodeID : {nodeID}. channel : {globalCh}. state : 0x{val:X}", errorCode, LogLevel.ALL));
                    break;

                case DevType.MLink3:
                case DevType.ML3_Slave:
                    errorCode = MLink3.SafeNativeMethods.DioGetOne(Devices[deviceIndex].ID, nodeID, globalCh, ref val);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioGetOne", $"deviceID : {Devices[deviceIndex].ID}. nodeID : {nodeID}. channel : {globalCh}. state : 0x{val:X}", errorCode, LogLevel.ALL));
                    break;

                case DevType.RTEX:
                case DevType.RT_Slave:
                    errorCode = RTEX.SafeNativeMethods.DioGetOne(Devices[deviceIndex].ID, nodeID, globalCh, ref val);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioGetOne", $"deviceID : {Devices[deviceIndex].ID}. nodeID : {nodeID}. channel : {globalCh}. state : 0x{val:X}", errorCode, LogLevel.ALL));
                    break;

                case DevType.PCI_Pulse:
                    errorCode = CMM.SafeNativeMethods.cmmDiGetOne(globalCh, ref val);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmmDiGetOne", $"channel : {globalCh}. state : 0x{val:X}", errorCode, LogLevel.ALL));
                    break;

                case DevType.DAQ_SD:
                case DevType.DAQ_CP:
                    // The DAQ and LX libraries return the state directly. errorCode is not
                    // assigned in these branches, so it keeps the caller's value.
                    val = CPSD.SafeNativeMethods.WELREDEX_DI_GetOne(Devices[deviceIndex].deviceHandle, globalCh);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "WELREDEX_DI_GetOne", $"channel : {globalCh}. state : 0x{val:X}", errorCode, LogLevel.ALL));
                    break;

                case DevType.DAQ_LX1:
                case DevType.DAQ_LX2:
                    val = LX.SafeNativeMethods.COMILX_DI_GetOne(Devices[deviceIndex].deviceHandle, globalCh);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "COMILX_DI_GetOne", $"channel : {globalCh}. state : 0x{val:X}", errorCode, LogLevel.ALL));
                    break;

                case DevType.ceCM01A:
                    errorCode = cEIP.SafeNativeMethods.cecnetDIOne_Get(globalCh, ref val);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "cecnetDIOne_Get", $"channel : {globalCh}. state : 0x{val:X}", errorCode, LogLevel.ALL));
                    break;

                case DevType.CNet:
                    errorCode = CNet.SafeNativeMethods.cmnDiGetOne(globalCh, ref val);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmnDiGetOne", $"channel : {globalCh}. state : 0x{val:X}", errorCode, LogLevel.ALL));
                    break;

                case DevType.cEIP_MDIO:
                    errorCode = cEIP.SafeNativeMethods.cemDiOne_Get(globalCh, ref val);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "cemDiOne_Get", $"channel : {globalCh}. state : 0x{val:X}", errorCode, LogLevel.ALL));
                    break;

                case DevType.DAQ_DX:
                    errorCode = DX.SafeNativeMethods.DX_DiGetOne(Devices[deviceIndex].deviceHandle, globalCh, ref val);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "DX_DiGetOne", $"channel : {globalCh}. state : 0x{val:X}", errorCode, LogLevel.ALL));
                    break;
                }

            }
            catch (Exception ex) {
                errorCode = -80000;
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "GetDIOne", ex));
            }

            // Only an exact 1 counts as true, so any other nonzero value a library returns reads
            // as false.
            return val == 1;
        }

        /// <summary>
        /// lEtherCAT 전용 함수. 전역 변수를 사용하던 기존 기능 -> slave 별 출력 설정 기능으로 변경. 2021/04/26
        /// </summary>
        /// <param name="deviceIndex"></param>
        /// <param name="slaveAddr"></param>
        /// <param name="localCh"></param>
        /// <param name="errorCode"></param>
        /// <returns></returns>
        public static bool DiGetOne_L(int deviceIndex, ushort slaveAddr, int localCh, ref int errorCode)
        {
            // Only EtherCAT has a case. Any other type returns false and leaves errorCode as the
            // caller passed it.
            int val = 0;

            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                case DevType.EtherCAT:
                    // The bool result is mapped to 1 or 0 for the val == 1 test below, and localCh
                    // is numbered within the slave at slaveAddr.
                    val = EtherCAT.SafeNativeMethods.ecdiGetOne_L(Devices[deviceIndex].ID, slaveAddr, localCh, ref errorCode) ? 1 : 0;
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecdiGetOne_L", $"netID : {Devices[deviceIndex].ID}. slaveAddr : {slaveAddr}. localCh : {localCh}. state : 0x{val:X}", errorCode, LogLevel.ALL));
                    break;
                }

            }
            catch (Exception ex) {
                errorCode = -80000;
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "GetDIOne_L", ex));
            }

            return val == 1;
        }

        /// <summary>
        /// Forwards with nodeID 0. The single-argument overload below also uses deviceIndex 0.
        /// </summary>
        public static bool DiGetLogicOne(int deviceIndex, int globalCh, ref int errorCode) => DiGetLogicOne(deviceIndex, 0, globalCh, ref errorCode);

        /// <summary>
        /// Only for Single board.
        /// </summary>
        public static bool DiGetLogicOne(int globalCh, ref int errorCode) => DiGetLogicOne(0, 0, globalCh, ref errorCode);

        /// <summary>
        /// Reads the logic setting of one input, which the library fills into val. Fewer device
        /// types are handled than in DiGetOne: EtherCAT, Soft_EtherCAT, the DAQ types and cEIP_MDIO
        /// all return false and leave errorCode unchanged.
        /// </summary>
        public static bool DiGetLogicOne(int deviceIndex, int nodeID, int globalCh, ref int errorCode)
        {
            int val = 0;

            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                case DevType.cEIP:
                    errorCode = cEIP.SafeNativeMethods.cedioLogicOne_Get(globalCh, ref val);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "cedioLogicOne_Get", $"channel : {globalCh}. logic : {val}", errorCode, LogLevel.ALL));
                    break;

                case DevType.MLink2:
                case DevType.ML2_Slave:
                    // The MLink, MLink3 and RTEX families share one call shape, with nodeID taken
                    // from the caller.
                    errorCode = MLink2.SafeNativeMethods.DioGetLogic(Devices[deviceIndex].ID, nodeID, globalCh, ref val);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioGetLogic", $"deviceID : {Devices[deviceIndex].ID}. nodeID : {nodeID}. channel : {globalCh}. logic : {val}", errorCode, LogLevel.ALL));
                    break;

                case DevType.MLink3:
                case DevType.ML3_Slave:
                    errorCode = MLink3.SafeNativeMethods.DioGetLogic(Devices[deviceIndex].ID, nodeID, globalCh, ref val);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioGetLogic", $"deviceID : {Devices[deviceIndex].ID}. nodeID : {nodeID}. channel : {globalCh}. logic : {val}", errorCode, LogLevel.ALL));
                    break;

                case DevType.RTEX:
                case DevType.RT_Slave:
                    errorCode = RTEX.SafeNativeMethods.DioGetLogic(Devices[deviceIndex].ID, nodeID, globalCh, ref val);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "DioGetLogic", $"deviceID : {Devices[deviceIndex].ID}. nodeID : {nodeID}. channel : {globalCh}. logic : {val}", errorCode, LogLevel.ALL));
                    break;

                case DevType.PCI_Pulse:
                    errorCode = CMM.SafeNativeMethods.cmmDiGetInputLogic(globalCh, ref val);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmmDiGetInputLogic", $"channel : {globalCh}. logic : {val}", errorCode, LogLevel.ALL));
                    break;

                case DevType.ceCM01A:
                    errorCode = cEIP.SafeNativeMethods.cecnetLogicOne_Get(globalCh, ref val);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "cecnetLogicOne_Get", $"channel : {globalCh}. logic : {val}", errorCode, LogLevel.ALL));
                    break;

                case DevType.CNet:
                    errorCode = CNet.SafeNativeMethods.cmnDiGetInputLogic(globalCh, ref val);
                    Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmnDiGetInputLogic", $"channel : {globalCh}. logic : {val}", errorCode, LogLevel.ALL));
                    break;
                }
            }
            catch (Exception ex)
            {
                // After an exception, errorCode is -80000 and the method returns false unless val
                // had already been set to 1.
                errorCode = -80000;
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "GetDiLogicOne}", ex));
            }

            // The logic value is reported as true only when the library returns exactly 1.
            return val == 1;
        }

        /// <summary>
        /// Forwards with nodeID 0. The shorter overload below also uses deviceIndex 0, so both
        /// address the first device in Devices.
        /// </summary>
        public static bool DiSetLogicOne(int deviceIndex, int globalCh, bool logic, ref int errorCode) => DiSetLogicOne(deviceIndex, 0, globalCh, logic, ref errorCode);

        /// <summary>
        /// Only for Single board.
        /// </summary>
        public static bool DiSetLogicOne(int globalCh, bool logic, ref int errorCode) => DiSetLogicOne(0, 0, globalCh, logic, ref errorCode);
    }
}
