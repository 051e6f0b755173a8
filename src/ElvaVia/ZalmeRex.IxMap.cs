/*
 * Sends axis-group commands, keyed by a map index, to whichever native motion library matches the
 * device type stored in Devices[deviceIndex]. Each full method follows the same steps: it reads
 * DeviceType, calls the matching SafeNativeMethods wrapper, and writes a Log entry with the call
 * name, its arguments and the result code. All but IxIsBusy then return true only when errorCode
 * ends at 0. IxMapAxes is the only method that takes an axis bit mask; every other method
 * addresses the group by mapIndex alone. The shorter overloads fill in Device.DeviceIndex for the
 * device and 0 for nodeID before calling the full version.
 */
using System;
using System.Collections.Generic;

namespace ElvaVia
{
    public static partial class ZalmeRex
    {
        #region 通用運動控制指令

        /// <summary>
        /// Maps the axes whose bits are set in mapMask onto mapIndex for one device. Most back ends
        /// take the mask as it is, but EtherCAT takes an explicit axis list built from the mask.
        /// The ixMode argument is forwarded only to the RTEX, MLink3, SSCNET3 and MLink2 back ends.
        /// The nodeID argument is used only by the three slave types. The method returns true when
        /// errorCode is 0 after the call.
        /// </summary>
        public static bool IxMapAxes(int deviceIndex, int nodeID, int mapIndex, int mapMask, int ixMode, ref int errorCode)
        {
            try
            {
                // Holds the bit positions that are set in mapMask, in ascending order. Only the
                // EtherCAT branch reads this list; the other branches pass mapMask straight
                // through.
                List<int> axes = new List<int>();
                // Holds the sum of the bits found so far. The loop stops as soon as this sum
                // reaches mapMask, so no bit above the highest set bit is ever tested.
                int tempIndex = 0;
                // ixAxes is class-level state shared by every call. It is cleared here so that the
                // log lines written below list only this call's axes, and it must be cleared
                // before the loop appends to it.
                ixAxes.Clear();
                // The loop runs while the collected bits are still below mapMask. With mapMask = 5
                // (binary 101): at i=0 the bit is set, so axes=[0] and tempIndex=1; at i=1 the bit
                // is clear; at i=2 the bit is set, so axes=[0,2] and tempIndex=5; the test 5<5
                // then ends the loop. When mapMask is 0 or negative the loop body never runs, so
                // axes and ixAxes stay empty.
                for (int i = 0; tempIndex < mapMask; i++)
                {
                    // Tests bit i of mapMask. Because the loop ends once tempIndex equals mapMask,
                    // i never goes past the highest set bit of a positive mask.
                    if (((mapMask >> i) & 1) == 1)
                    {
                        axes.Add(i);
                        // Adds this bit's value, so that after the last set bit tempIndex equals
                        // mapMask exactly and the loop condition fails.
                        tempIndex = tempIndex + (1 << i);
                        // Appends each axis number followed by a comma and a space. For mask 5 the
                        // text is "0, 2, ", and that text appears inside the log messages below.
                        ixAxes.AppendFormat("{0}, ", i);
                    }
                }
                // A device type that is not listed here makes no native call and writes no log
                // entry. In that case errorCode keeps the value the caller passed in, and the
                // return value depends on that incoming value.
                switch(Devices[deviceIndex].DeviceType)
                {
                    case DevType.cEIP:
                        // cEIP receives the device ID and the mask as the first mask, with 0 in
                        // the last position. The log text below calls these mapMask1 and mapMask2.
                        errorCode = cEIP.SafeNativeMethods.cemIxMapAxes(mapIndex, Devices[deviceIndex].ID, mapMask, 0);
                        // When the first map call returns -81000, the index is unmapped and the
                        // mapping is tried once more. Only this branch writes two log entries, and
                        // the first map attempt itself is not logged.
                        if (errorCode == -81000)
                        {
                            // The unmap result is kept in errorCode only long enough to be logged.
                            // The retry on the next step overwrites it.
                            errorCode = cEIP.SafeNativeMethods.cemIxUnMap(mapIndex);
                            Log.Add(new LogInfo(mapIndex.ToString(), "cemIxUnMap", string.Format("nodeID = {0}. mapIndex = {1}", Devices[deviceIndex].ID, mapIndex), errorCode, LogLevel.CMD));
                            // The retry's result is the one that decides the return value. If this
                            // retry also fails, the method returns false and does not try again.
                            errorCode = cEIP.SafeNativeMethods.cemIxMapAxes(mapIndex, Devices[deviceIndex].ID, mapMask, 0);
                            Log.Add(new LogInfo(mapIndex.ToString(), "cemIxMapAxes", string.Format("nodeID = {0}. mapMask1 = {1} ({2}). mapMask2 = 0", Devices[deviceIndex].ID, mapMask, ixAxes), errorCode, LogLevel.CMD));
                        }
                        else
                            Log.Add(new LogInfo(mapIndex.ToString(), "cemIxMapAxes", string.Format("nodeID = {0}. mapMask1 = {1} ({2}). mapMask2 = 0", Devices[deviceIndex].ID, mapMask, ixAxes), errorCode, LogLevel.CMD));
                        break;
                    case DevType.PCI_Pulse:
                        // The PCI_Pulse call takes no device ID. It is addressed by mapIndex and
                        // mask alone, with 0 in the last position.
                        errorCode = CMM.SafeNativeMethods.cmmIxMapAxes(mapIndex, mapMask, 0);
                        Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxMapAxes", string.Format("mapMask1 = {0} ({1}). mapMask2 = 0", mapMask, ixAxes), errorCode, LogLevel.CMD));
                        break;
                    case DevType.RTEX:
                        // The RTEX, MLink3, SSCNET3 and MLink2 calls each take the device ID,
                        // mapIndex, mapMask and ixMode. Each returns its error code directly.
                        errorCode = RTEX.SafeNativeMethods.IxMapAxes(Devices[deviceIndex].ID, mapIndex, mapMask, ixMode);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxMapAxes", string.Format("deviceIndex = {0}. mapMask = {1} ({2}). ixMode = {3}", Devices[deviceIndex].ID, mapMask, ixAxes, ixMode), errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink3:
                        errorCode = MLink3.SafeNativeMethods.IxMapAxes(Devices[deviceIndex].ID, mapIndex, mapMask, ixMode);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxMapAxes", string.Format("deviceIndex = {0}. mapMask = {1} ({2}). ixMode = {3}", Devices[deviceIndex].ID, mapMask, ixAxes, ixMode), errorCode, LogLevel.CMD));
                        break;
                    case DevType.SSCNET3:
                        errorCode = SSCNET3.SafeNativeMethods.IxMapAxes(Devices[deviceIndex].ID, mapIndex, mapMask, ixMode);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxMapAxes", string.Format("deviceIndex = {0}. mapMask = {1} ({2}). ixMode = {3}", Devices[deviceIndex].ID, mapMask, ixAxes, ixMode), errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink2:
                        errorCode = MLink2.SafeNativeMethods.IxMapAxes(Devices[deviceIndex].ID, mapIndex, mapMask, ixMode);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxMapAxes", string.Format("deviceIndex = {0}. mapMask = {1} ({2}). ixMode = {3}", Devices[deviceIndex].ID, mapMask, ixAxes, ixMode), errorCode, LogLevel.CMD));
                        break;
                    case DevType.EtherCAT:
                        // EtherCAT needs the axis numbers as an array together with its length,
                        // rather than a mask. For mask 5 it receives numAxes = 2 and the array {0,
                        // 2}.
                        int[] axesList = axes.ToArray();
                        // This call reports its status through ref errorCode rather than through a
                        // return value. Whatever it writes there is what the method's return test
                        // reads.
                        EtherCAT.SafeNativeMethods.ecmIxCfg_MapAxes(Devices[deviceIndex].ID, mapIndex, axes.Count, axesList, ref errorCode);
                        Log.Add(new LogInfo(mapIndex.ToString(), "ecmIxCfg_MapAxes", string.Format("netID = {0}. numAxes = {1}. axisList = {2}", Devices[deviceIndex].ID, axes.Count, ixAxes), errorCode, LogLevel.CMD));
                        break;
                    case DevType.RT_Slave:
                        // The slave types also pass nodeID, but they receive no ixMode. They
                        // return their error code directly.
                        errorCode = RTEX.SafeNativeMethods.PmIxMapAxes(Devices[deviceIndex].ID, nodeID, mapIndex, mapMask);
                        Log.Add(new LogInfo(mapIndex.ToString(), "PmIxMapAxes", string.Format("deviceIndex = {0}. nodeID = {1}. mapMask = {2} ({3}).", Devices[deviceIndex].ID, nodeID, mapMask, ixAxes), errorCode, LogLevel.CMD));
                        break;
                    case DevType.ML2_Slave:
                        errorCode = MLink2.SafeNativeMethods.PmIxMapAxes(Devices[deviceIndex].ID, nodeID, mapIndex, mapMask);
                        Log.Add(new LogInfo(mapIndex.ToString(), "PmIxMapAxes", string.Format("deviceIndex = {0}. nodeID = {1}. mapMask = {2} ({3}).", Devices[deviceIndex].ID, nodeID, mapMask, ixAxes), errorCode, LogLevel.CMD));
                        break;
                    case DevType.ML3_Slave:
                        errorCode = MLink3.SafeNativeMethods.PmIxMapAxes(Devices[deviceIndex].ID, nodeID, mapIndex, mapMask);
                        Log.Add(new LogInfo(mapIndex.ToString(), "PmIxMapAxes", string.Format("deviceIndex = {0}. nodeID = {1}. mapMask = {2} ({3}).", Devices[deviceIndex].ID, nodeID, mapMask, ixAxes), errorCode, LogLevel.CMD));
                        break;
                }
            }
            catch (Exception E)
            { Log.Add(new LogInfo(mapIndex.ToString(), "IxMapAxes", E)); return false; }
            // Any exception from the switch is logged under "IxMapAxes" and the method returns
            // false from the catch block, leaving errorCode as it was at that moment. Only a
            // normal exit reaches this test against 0.
            return errorCode == 0;
        }
        /// <summary>
        /// Unmaps on the default device, Device.DeviceIndex, with nodeID 0.
        /// </summary>
        public static bool IxUnMapAxes(int mapIndex, ref int errorCode)
        {
            return IxUnMapAxes(Device.DeviceIndex, 0, mapIndex, ref errorCode);
        }
        /// <summary>
        /// Unmaps on the given device with nodeID 0. The slave types therefore always address node
        /// 0 through this overload.
        /// </summary>
        public static bool IxUnMapAxes(int deviceIndex, int mapIndex, ref int errorCode)
        {
            return IxUnMapAxes(deviceIndex, 0, mapIndex, ref errorCode);
        }
        /// <summary>
        /// Releases the axis mapping held by mapIndex. It follows the same dispatch, logging and
        /// return rules as IxMapAxes, but it needs no mask.
        /// </summary>
        public static bool IxUnMapAxes(int deviceIndex, int nodeID, int mapIndex, ref int errorCode)
        {
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.cEIP:
                        // The cEIP unmap is addressed by mapIndex only, not by device ID. This is
                        // the same call that IxMapAxes uses for its retry after -81000.
                        errorCode = cEIP.SafeNativeMethods.cemIxUnMap(mapIndex);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxUnMapAxes", string.Format("mapIndex = {0}", mapIndex), errorCode, LogLevel.CMD));
                        break;
                    case DevType.PCI_Pulse:
                        // PCI_Pulse makes no call and writes no log entry. The method therefore
                        // returns true only if the caller passed in an errorCode of 0.
                        break;
                    case DevType.RTEX:
                        errorCode = RTEX.SafeNativeMethods.IxUnMapAxes(Devices[deviceIndex].ID, mapIndex);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxUnMapAxes", string.Format("deviceIndex = {0}. mapIndex = {1}", Devices[deviceIndex].ID, mapIndex), errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink3:
                        errorCode = MLink3.SafeNativeMethods.IxUnMapAxes(Devices[deviceIndex].ID, mapIndex);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxUnMapAxes", string.Format("deviceIndex = {0}. mapIndex = {1}", Devices[deviceIndex].ID, mapIndex), errorCode, LogLevel.CMD));
                        break;
                    case DevType.SSCNET3:
                        errorCode = SSCNET3.SafeNativeMethods.IxUnMapAxes(Devices[deviceIndex].ID, mapIndex);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxUnMapAxes", string.Format("deviceIndex = {0}. mapIndex = {1}", Devices[deviceIndex].ID, mapIndex), errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink2:
                        errorCode = MLink2.SafeNativeMethods.IxUnMapAxes(Devices[deviceIndex].ID, mapIndex);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxUnMapAxes", string.Format("deviceIndex = {0}. mapIndex = {1}", Devices[deviceIndex].ID, mapIndex), errorCode, LogLevel.CMD));
                        break;
                    case DevType.EtherCAT:
                        // EtherCAT writes its status into errorCode through the ref parameter.
                        EtherCAT.SafeNativeMethods.ecmIxCfg_UnmapAxes(Devices[deviceIndex].ID, mapIndex, ref errorCode);
                        Log.Add(new LogInfo(mapIndex.ToString(), "ecmIxCfg_UnmapAxes", string.Format("netID = {0}. mapIndex = {1}", Devices[deviceIndex].ID, mapIndex), errorCode, LogLevel.CMD));
                        break;
                    case DevType.RT_Slave:
                        // The slave unmap calls add nodeID after the device ID.
                        errorCode = RTEX.SafeNativeMethods.PmIxUnMapAxes(Devices[deviceIndex].ID, nodeID, mapIndex);
                        Log.Add(new LogInfo(mapIndex.ToString(), "PmIxUnMapAxes", string.Format("deviceIndex = {0}. nodeID = {1}. mapIndex = {2}", Devices[deviceIndex].ID, nodeID, mapIndex), errorCode, LogLevel.CMD));
                        break;
                    case DevType.ML2_Slave:
                        errorCode = MLink2.SafeNativeMethods.PmIxUnMapAxes(Devices[deviceIndex].ID, nodeID, mapIndex);
                        Log.Add(new LogInfo(mapIndex.ToString(), "PmIxUnMapAxes", string.Format("deviceIndex = {0}. nodeID = {1}. mapIndex = {2}", Devices[deviceIndex].ID, nodeID, mapIndex), errorCode, LogLevel.CMD));
                        break;
                    case DevType.ML3_Slave:
                        errorCode = MLink3.SafeNativeMethods.PmIxUnMapAxes(Devices[deviceIndex].ID, nodeID, mapIndex);
                        Log.Add(new LogInfo(mapIndex.ToString(), "PmIxUnMapAxes", string.Format("deviceIndex = {0}. nodeID = {1}. mapIndex = {2}", Devices[deviceIndex].ID, nodeID, mapIndex), errorCode, LogLevel.CMD));
                        break;
                }
            }
            catch (Exception E)
            { Log.Add(new LogInfo(mapIndex.ToString(), "IxUnMapAxes", E)); return false; }
            // The method returns true only when errorCode is 0. An exception returns false early
            // from the catch block instead.
            return errorCode == 0;
        }

        /// <summary>
        /// Checks busy state on the default device with nodeID 0.
        /// </summary>
        public static bool IxIsBusy(int mapIndex, ref int errorCode)
        { 
            // Forwards to the full overload, which decides the result from the reported isDone
            // flag rather than from errorCode.
            return IxIsBusy(Device.DeviceIndex, 0, mapIndex, ref errorCode);
        }
        public static bool IxIsBusy(int deviceIndex, int mapIndex, ref int errorCode)
        {
            return IxIsBusy(deviceIndex, 0, mapIndex, ref errorCode);
        }
        /// <summary>
        /// Reports whether the group at mapIndex is still moving. Unlike the other methods, the
        /// result here comes from the isDone flag that each native call reports, not from
        /// errorCode; errorCode is only passed back to the caller. EtherCAT is the exception,
        /// because it returns its own busy flag directly.
        /// </summary>
        public static bool IxIsBusy(int deviceIndex, int nodeID, int mapIndex, ref int errorCode)
        {
            // This value starts at 0, which the final test reads as busy. A branch that never sets
            // it therefore reports busy.
            int isDone = 0;             
            // Only the EtherCAT branch uses this flag. It returns the flag at once, without
            // reaching the isDone test at the end.
            bool isBusy = false;

            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.cEIP:
                        errorCode = cEIP.SafeNativeMethods.cemIxIsDone(mapIndex, ref isDone);
                        // Status polls are logged at LogLevel.ALL rather than CMD, apparently
                        // because they may be called repeatedly in a wait loop.
                        Log.Add(new LogInfo(mapIndex.ToString(), "cemIxIsDone", string.Format("isDone = {0}", isDone), errorCode, LogLevel.ALL));
                        break;
                    case DevType.PCI_Pulse:
                        errorCode = CMM.SafeNativeMethods.cmmIxIsDone(mapIndex, ref isDone);
                        Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxIsDone", string.Format("isDone = {0}", isDone), errorCode, LogLevel.ALL));
                        break;
                    case DevType.RTEX:
                        errorCode = RTEX.SafeNativeMethods.IxIsDone(Devices[deviceIndex].ID, mapIndex, ref isDone);
                        Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxIsDone", string.Format("deviceIndex = {0}. isDone = {1}", Devices[deviceIndex].ID, isDone), errorCode, LogLevel.ALL));
                        break;
                    case DevType.MLink3:
                        errorCode = MLink3.SafeNativeMethods.IxIsDone(Devices[deviceIndex].ID, mapIndex, ref isDone);
                        Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxIsDone", string.Format("deviceIndex = {0}. isDone = {1}", Devices[deviceIndex].ID, isDone), errorCode, LogLevel.ALL));
                        break;
                    case DevType.SSCNET3:
                        errorCode = SSCNET3.SafeNativeMethods.IxIsDone(Devices[deviceIndex].ID, mapIndex, ref isDone);
                        Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxIsDone", string.Format("deviceIndex = {0}. isDone = {1}", Devices[deviceIndex].ID, isDone), errorCode, LogLevel.ALL));
                        break;
                    case DevType.MLink2:
                        errorCode = MLink2.SafeNativeMethods.IxIsDone(Devices[deviceIndex].ID, mapIndex, ref isDone);
                        Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxIsDone", string.Format("deviceIndex = {0}. isDone = {1}", Devices[deviceIndex].ID, isDone), errorCode, LogLevel.ALL));
                        break;
                    case DevType.EtherCAT:
                        // ecmIxSt_IsBusy returns busy as a bool and puts its status in errorCode.
                        // The bool is returned as it is, whatever errorCode holds.
                        isBusy = EtherCAT.SafeNativeMethods.ecmIxSt_IsBusy(Devices[deviceIndex].ID, mapIndex, ref errorCode);
                        Log.Add(new LogInfo(mapIndex.ToString(), "ecmIxSt_IsBusy", string.Format("netID = {0}. isBusy = {1}", Devices[deviceIndex].ID, isBusy), errorCode, LogLevel.ALL));
                        return isBusy;
                    case DevType.RT_Slave:
                        // The slave variants add nodeID but report isDone in the same way as the
                        // others.
                        errorCode = RTEX.SafeNativeMethods.PmIxIsDone(Devices[deviceIndex].ID, nodeID, mapIndex, ref isDone);
                        Log.Add(new LogInfo(mapIndex.ToString(), "PmIxIsDone", string.Format("deviceIndex = {0}. nodeID = {1}. isDone = {2}", Devices[deviceIndex].ID, nodeID, isDone), errorCode, LogLevel.ALL));
                        break;
                    case DevType.ML2_Slave:
                        errorCode = MLink2.SafeNativeMethods.PmIxIsDone(Devices[deviceIndex].ID, nodeID, mapIndex, ref isDone);
                        Log.Add(new LogInfo(mapIndex.ToString(), "PmIxIsDone", string.Format("deviceIndex = {0}. nodeID = {1}. isDone = {2}", Devices[deviceIndex].ID, nodeID, isDone), errorCode, LogLevel.ALL));
                        break;
                    case DevType.ML3_Slave:
                        errorCode = MLink3.SafeNativeMethods.PmIxIsDone(Devices[deviceIndex].ID, nodeID, mapIndex, ref isDone);
                        Log.Add(new LogInfo(mapIndex.ToString(), "PmIxIsDone", string.Format("deviceIndex = {0}. nodeID = {1}. isDone = {2}", Devices[deviceIndex].ID, nodeID, isDone), errorCode, LogLevel.ALL));
                        break;
                }
            }
            catch (Exception E)
            { Log.Add(new LogInfo(mapIndex.ToString(), "IxIsDone", E)); }
            // The method returns true (busy) when isDone is 0. For example, a native call that
            // sets isDone=1 gives false (not busy). The result is also true for a device type with
            // no case here, and for an exception raised before any native call set isDone. A
            // nonzero errorCode does not change this result.
            return (isDone == 0);
        }

        /// <summary>
        /// Stops the group on the default device. It passes isWaitComplete = 0, so the back ends
        /// that accept that flag are asked not to wait for completion.
        /// </summary>
        public static bool IxStop(int mapIndex, ref int errorCode)
        {
            return IxStop(Device.DeviceIndex, 0, mapIndex, 0, ref errorCode);
        }
        /// <summary>
        /// Stops the group on the default device with nodeID 0, forwarding the caller's
        /// isWaitComplete.
        /// </summary>
        public static bool IxStop(int mapIndex, int isWaitComplete, ref int errorCode)
        { 
            return IxStop(Device.DeviceIndex, 0, mapIndex, isWaitComplete, ref errorCode);
        }
        /// <summary>
        /// Stops the group on the given device with nodeID 0.
        /// </summary>
        public static bool IxStop(int deviceIndex, int mapIndex, int isWaitComplete, ref int errorCode)
        {
            return IxStop(deviceIndex, 0, mapIndex, isWaitComplete, ref errorCode);
        }
        /// <summary>
        /// Stops the motion of the group at mapIndex. Not every back end honours isWaitComplete:
        /// cEIP and the three slave types ignore it.
        /// </summary>
        public static bool IxStop(int deviceIndex, int nodeID, int mapIndex, int isWaitComplete, ref int errorCode)
        {
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.cEIP:
                        // The cEIP stop takes only mapIndex, so any wait request is dropped for
                        // this device type.
                        errorCode = cEIP.SafeNativeMethods.cemIxStop(mapIndex);
                        Log.Add(new LogInfo(mapIndex.ToString(), "cemIxStop", "", errorCode, LogLevel.CMD));
                        break;
                    case DevType.PCI_Pulse:
                        // The final 1 is logged as isBlocking and is fixed for PCI_Pulse and the
                        // four network types. Only isWaitComplete varies from call to call.
                        errorCode = CMM.SafeNativeMethods.cmmIxStop(mapIndex, isWaitComplete, 1);
                        Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxStop", string.Format("isWaitComplet = {0}. isBlocking = 1", isWaitComplete), errorCode, LogLevel.CMD));
                        break;
                    case DevType.RTEX:
                        // RTEX, MLink3, SSCNET3 and MLink2 also receive the device ID ahead of
                        // mapIndex.
                        errorCode = RTEX.SafeNativeMethods.IxStop(Devices[deviceIndex].ID, mapIndex, isWaitComplete, 1);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxStop", string.Format("deviceIndex = {0}. isWaitComplet = {1}. isBlocking = 1", Devices[deviceIndex].ID, isWaitComplete), errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink3:
                        errorCode = MLink3.SafeNativeMethods.IxStop(Devices[deviceIndex].ID, mapIndex, isWaitComplete, 1);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxStop", string.Format("deviceIndex = {0}. isWaitComplet = {1}. isBlocking = 1", Devices[deviceIndex].ID, isWaitComplete), errorCode, LogLevel.CMD));
                        break;
                    case DevType.SSCNET3:
                        errorCode = SSCNET3.SafeNativeMethods.IxStop(Devices[deviceIndex].ID, mapIndex, isWaitComplete, 1);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxStop", string.Format("deviceIndex = {0}. isWaitComplet = {1}. isBlocking = 1", Devices[deviceIndex].ID, isWaitComplete), errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink2:
                        errorCode = MLink2.SafeNativeMethods.IxStop(Devices[deviceIndex].ID, mapIndex, isWaitComplete, 1);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxStop", string.Format("deviceIndex = {0}. isWaitComplet = {1}. isBlocking = 1", Devices[deviceIndex].ID, isWaitComplete), errorCode, LogLevel.CMD));
                        break;
                    case DevType.EtherCAT:
                        // EtherCAT uses one stop call for both normal and emergency stops. Here
                        // the first flag is 1, which the log labels isDecelStop, and it comes
                        // before isWaitComplete. IxStopEmg calls the same function with both flags
                        // set to 0.
                        EtherCAT.SafeNativeMethods.ecmIxMot_Stop(Devices[deviceIndex].ID, mapIndex, 1, isWaitComplete, ref errorCode);
                        Log.Add(new LogInfo(mapIndex.ToString(), "ecmIxMot_Stop", string.Format("netID = {0}. isDecelStop = 1. isWaitComplet = {1}", Devices[deviceIndex].ID, isWaitComplete), errorCode, LogLevel.CMD));
                        break;
                    case DevType.RT_Slave:
                        // The slave stops take device ID, nodeID and mapIndex, with no wait flag.
                        errorCode = RTEX.SafeNativeMethods.PmIxStop(Devices[deviceIndex].ID, nodeID, mapIndex);
                        Log.Add(new LogInfo(mapIndex.ToString(), "PmIxStop", string.Format("deviceIndex = {0}. nodeID = {1}", Devices[deviceIndex].ID, nodeID), errorCode, LogLevel.CMD));
                        break;
                    case DevType.ML2_Slave:
                        errorCode = MLink2.SafeNativeMethods.PmIxStop(Devices[deviceIndex].ID, nodeID, mapIndex);
                        Log.Add(new LogInfo(mapIndex.ToString(), "PmIxStop", string.Format("deviceIndex = {0}. nodeID = {1}", Devices[deviceIndex].ID, nodeID), errorCode, LogLevel.CMD));
                        break;
                    case DevType.ML3_Slave:
                        errorCode = MLink3.SafeNativeMethods.PmIxStop(Devices[deviceIndex].ID, nodeID, mapIndex);
                        Log.Add(new LogInfo(mapIndex.ToString(), "PmIxStop", string.Format("deviceIndex = {0}. nodeID = {1}", Devices[deviceIndex].ID, nodeID), errorCode, LogLevel.CMD));
                        break;
                }
            }
            catch (Exception E)
            { Log.Add(new LogInfo(mapIndex.ToString(), "IxStop", E)); return false; }
            // The method returns true only when errorCode is 0. Any exception returns false early
            // from the catch block.
            return (errorCode == 0);
        }

        /// <summary>
        /// Emergency-stops the group on the default device with nodeID 0.
        /// </summary>
        public static bool IxStopEmg(int mapIndex, ref int errorCode)
        { 
            return IxStopEmg(Device.DeviceIndex, 0, mapIndex, ref errorCode);
        }
        /// <summary>
        /// Emergency-stops the group on the given device with nodeID 0.
        /// </summary>
        public static bool IxStopEmg(int deviceIndex, int mapIndex, ref int errorCode)
        {
            return IxStopEmg(deviceIndex, 0, mapIndex, ref errorCode);
        }
        /// <summary>
        /// Sends an immediate stop to the group at mapIndex. None of the branches takes a wait
        /// flag, so this method never waits for completion.
        /// </summary>
        public static bool IxStopEmg(int deviceIndex, int nodeID, int mapIndex, ref int errorCode)
        {
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.cEIP:
                        // The cEIP and PCI_Pulse emergency stops are addressed by mapIndex alone,
                        // with no device ID.
                        errorCode = cEIP.SafeNativeMethods.cemIxStopEmg(mapIndex);
                        Log.Add(new LogInfo(mapIndex.ToString(), "cemIxStopEmg", "", errorCode, LogLevel.CMD));
                        break;
                    case DevType.PCI_Pulse:
                        errorCode = CMM.SafeNativeMethods.cmmIxStopEmg(mapIndex);
                        Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxStopEmg", "", errorCode, LogLevel.CMD));
                        break;
                    case DevType.RTEX:
                        errorCode = RTEX.SafeNativeMethods.IxStopEmg(Devices[deviceIndex].ID, mapIndex);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxStopEmg", string.Format("deviceIndex = {0}", Devices[deviceIndex].ID), errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink3:
                        errorCode = MLink3.SafeNativeMethods.IxStopEmg(Devices[deviceIndex].ID, mapIndex);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxStopEmg", string.Format("deviceIndex = {0}", Devices[deviceIndex].ID), errorCode, LogLevel.CMD));
                        break;
                    case DevType.SSCNET3:
                        errorCode = SSCNET3.SafeNativeMethods.IxStopEmg(Devices[deviceIndex].ID, mapIndex);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxStopEmg", string.Format("deviceIndex = {0}", Devices[deviceIndex].ID), errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink2:
                        errorCode = MLink2.SafeNativeMethods.IxStopEmg(Devices[deviceIndex].ID, mapIndex);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxStopEmg", string.Format("deviceIndex = {0}", Devices[deviceIndex].ID), errorCode, LogLevel.CMD));
                        break;
                    case DevType.EtherCAT:
                        // EtherCAT has no separate emergency call. It reuses ecmIxMot_Stop with
                        // isDecelStop = 0 and isWaitComplete = 0, while IxStop passes isDecelStop
                        // = 1.
                        EtherCAT.SafeNativeMethods.ecmIxMot_Stop(Devices[deviceIndex].ID, mapIndex, 0, 0, ref errorCode);
                        Log.Add(new LogInfo(mapIndex.ToString(), "ecmIxMot_Stop", string.Format("netID = {0}. isDecelStop = 0. isWaitCompt = 0", Devices[deviceIndex].ID), errorCode, LogLevel.CMD));
                        break;
                    case DevType.RT_Slave:
                        // The slave variants add nodeID, just as they do in the other commands.
                        errorCode = RTEX.SafeNativeMethods.PmIxStopEmg(Devices[deviceIndex].ID, nodeID, mapIndex);
                        Log.Add(new LogInfo(mapIndex.ToString(), "PmIxStopEmg", string.Format("deviceIndex = {0}. nodeID = {1}", Devices[deviceIndex].ID, nodeID), errorCode, LogLevel.CMD));
                        break;
                    case DevType.ML2_Slave:
                        errorCode = MLink2.SafeNativeMethods.PmIxStopEmg(Devices[deviceIndex].ID, nodeID, mapIndex);
                        Log.Add(new LogInfo(mapIndex.ToString(), "PmIxStopEmg", string.Format("deviceIndex = {0}. nodeID = {1}", Devices[deviceIndex].ID, nodeID), errorCode, LogLevel.CMD));
                        break;
                    case DevType.ML3_Slave:
                        errorCode = MLink3.SafeNativeMethods.PmIxStopEmg(Devices[deviceIndex].ID, nodeID, mapIndex);
                        Log.Add(new LogInfo(mapIndex.ToString(), "PmIxStopEmg", string.Format("deviceIndex = {0}. nodeID = {1}", Devices[deviceIndex].ID, nodeID), errorCode, LogLevel.CMD));
                        break;
                }
            }
            catch (Exception E)
            { Log.Add(new LogInfo(mapIndex.ToString(), "IxStopEmg", E)); return false; }
            // The method returns true only when errorCode is 0. An exception returns false from
            // the catch block.
            return (errorCode == 0);
        }

        /// <summary>
        /// Reads the speed settings of the group at mapIndex into the ref arguments. Only the RTEX,
        /// MLink3, SSCNET3, MLink2 and EtherCAT branches return initSpeed and endSpeed. The cEIP,
        /// PCI_Pulse and slave branches leave those two values as the caller passed them.
        /// </summary>
        public static bool IxGetSpeedPattern(int deviceIndex, int nodeID, int mapIndex, ref int isVectorSpeed, ref int ixSpeedMode, ref double workSpeed, ref double accel, ref double decel, ref double initSpeed, ref double endSpeed, ref int errorCode)
        {
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.cEIP:
                        // The cEIP read fills five values, from isVectorSpeed through decel.
                        // Because initSpeed and endSpeed are never passed, they keep the caller's
                        // values.
                        errorCode = cEIP.SafeNativeMethods.cemIxSpeedPattern_Get(mapIndex, ref isVectorSpeed, ref ixSpeedMode, ref workSpeed, ref accel, ref decel);
                        Log.Add(new LogInfo(mapIndex.ToString(), "cemIxSpeedPattern_Get", string.Format("isVectorSpeed = {0}. speedMode = {1}. workSpeed = {2}. accel = {3}. decel = {4}", isVectorSpeed, ixSpeedMode, workSpeed, accel, decel), errorCode, LogLevel.ALL));
                        break;
                    case DevType.PCI_Pulse:
                        errorCode = CMM.SafeNativeMethods.cmmIxGetSpeedPattern(mapIndex, ref isVectorSpeed, ref ixSpeedMode, ref workSpeed, ref accel, ref decel);
                        Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxGetSpeedPattern", string.Format("isVectorSpeed = {0}. speedMode = {1}. workSpeed = {2}. accel = {3}. decel = {4}", isVectorSpeed, ixSpeedMode, workSpeed, accel, decel), errorCode, LogLevel.ALL));
                        break;
                    case DevType.RTEX:
                        // The four network types return all seven values in the order workSpeed,
                        // accel, decel, initSpeed, endSpeed.
                        errorCode = RTEX.SafeNativeMethods.IxGetSpeedPattern(Devices[deviceIndex].ID, mapIndex, ref isVectorSpeed, ref ixSpeedMode, ref workSpeed, ref accel, ref decel, ref initSpeed, ref endSpeed);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxGetSpeedPattern", string.Format("deviceIndex = {0}. isVectorSpeed = {1}. speedMode = {2}. workSpeed = {3}. accel = {4}. decel = {5}. initSpeed = {6}. endSpeed = {7}", Devices[deviceIndex].ID, isVectorSpeed, ixSpeedMode, workSpeed, accel, decel, initSpeed, endSpeed), errorCode, LogLevel.ALL));
                        break;
                    case DevType.MLink3:
                        errorCode = MLink3.SafeNativeMethods.IxGetSpeedPattern(Devices[deviceIndex].ID, mapIndex, ref isVectorSpeed, ref ixSpeedMode, ref workSpeed, ref accel, ref decel, ref initSpeed, ref endSpeed);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxGetSpeedPattern", string.Format("deviceIndex = {0}. isVectorSpeed = {1}. speedMode = {2}. workSpeed = {3}. accel = {4}. decel = {5}. initSpeed = {6}. endSpeed = {7}", Devices[deviceIndex].ID, isVectorSpeed, ixSpeedMode, workSpeed, accel, decel, initSpeed, endSpeed), errorCode, LogLevel.ALL));
                        break;
                    case DevType.SSCNET3:
                        errorCode = SSCNET3.SafeNativeMethods.IxGetSpeedPattern(Devices[deviceIndex].ID, mapIndex, ref isVectorSpeed, ref ixSpeedMode, ref workSpeed, ref accel, ref decel, ref initSpeed, ref endSpeed);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxGetSpeedPattern", string.Format("deviceIndex = {0}. isVectorSpeed = {1}. speedMode = {2}. workSpeed = {3}. accel = {4}. decel = {5}. initSpeed = {6}. endSpeed = {7}", Devices[deviceIndex].ID, isVectorSpeed, ixSpeedMode, workSpeed, accel, decel, initSpeed, endSpeed), errorCode, LogLevel.ALL));
                        break;
                    case DevType.MLink2:
                        errorCode = MLink2.SafeNativeMethods.IxGetSpeedPattern(Devices[deviceIndex].ID, mapIndex, ref isVectorSpeed, ref ixSpeedMode, ref workSpeed, ref accel, ref decel, ref initSpeed, ref endSpeed);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxGetSpeedPattern", string.Format("deviceIndex = {0}. isVectorSpeed = {1}. speedMode = {2}. workSpeed = {3}. accel = {4}. decel = {5}. initSpeed = {6}. endSpeed = {7}", Devices[deviceIndex].ID, isVectorSpeed, ixSpeedMode, workSpeed, accel, decel, initSpeed, endSpeed), errorCode, LogLevel.ALL));
                        break;
                    case DevType.EtherCAT:
                        // EtherCAT's argument order differs, with initSpeed and endSpeed placed
                        // before workSpeed. Each ref here is bound by name, so any edit must keep
                        // these positions. The status comes back through ref errorCode.
                        EtherCAT.SafeNativeMethods.ecmIxCfg_GetSpeedPatt(Devices[deviceIndex].ID, mapIndex, ref isVectorSpeed, ref ixSpeedMode, ref initSpeed, ref endSpeed, ref workSpeed, ref accel, ref decel, ref errorCode);
                        Log.Add(new LogInfo(mapIndex.ToString(), "ecmIxCfg_GetSpeedPatt", string.Format("netID = {0}. isVectorSpeed = {1}. speedMode = {2}. workSpeed = {3}. accel = {4}. decel = {5}. initSpeed = {6}. endSpeed = {7}", Devices[deviceIndex].ID, isVectorSpeed, ixSpeedMode, workSpeed, accel, decel, initSpeed, endSpeed), errorCode, LogLevel.ALL));
                        break;
                    case DevType.RT_Slave:
                        // The slave reads add nodeID but return only five values, so initSpeed and
                        // endSpeed keep the caller's values.
                        errorCode = RTEX.SafeNativeMethods.PmIxGetSpeedPattern(Devices[deviceIndex].ID, nodeID, mapIndex, ref isVectorSpeed, ref ixSpeedMode, ref workSpeed, ref accel, ref decel);
                        Log.Add(new LogInfo(mapIndex.ToString(), "PmIxGetSpeedPattern", string.Format("deviceIndex = {0}. nodeID = {1}. isVectorSpeed = {2}. speedMode = {3}. workSpeed = {4}. accel = {5}. decel = {6}", Devices[deviceIndex].ID, nodeID, isVectorSpeed, ixSpeedMode, workSpeed, accel, decel), errorCode, LogLevel.ALL));
                        break;
                    case DevType.ML2_Slave:
                        errorCode = MLink2.SafeNativeMethods.PmIxGetSpeedPattern(Devices[deviceIndex].ID, nodeID, mapIndex, ref isVectorSpeed, ref ixSpeedMode, ref workSpeed, ref accel, ref decel);
                        Log.Add(new LogInfo(mapIndex.ToString(), "PmIxGetSpeedPattern", string.Format("deviceIndex = {0}. nodeID = {1}. isVectorSpeed = {2}. speedMode = {3}. workSpeed = {4}. accel = {5}. decel = {6}", Devices[deviceIndex].ID, nodeID, isVectorSpeed, ixSpeedMode, workSpeed, accel, decel), errorCode, LogLevel.ALL));
                        break;
                    case DevType.ML3_Slave:
                        errorCode = MLink3.SafeNativeMethods.PmIxGetSpeedPattern(Devices[deviceIndex].ID, nodeID, mapIndex, ref isVectorSpeed, ref ixSpeedMode, ref workSpeed, ref accel, ref decel);
                        Log.Add(new LogInfo(mapIndex.ToString(), "PmIxGetSpeedPattern", string.Format("deviceIndex = {0}. nodeID = {1}. isVectorSpeed = {2}. speedMode = {3}. workSpeed = {4}. accel = {5}. decel = {6}", Devices[deviceIndex].ID, nodeID, isVectorSpeed, ixSpeedMode, workSpeed, accel, decel), errorCode, LogLevel.ALL));
                        break;
                }
            }
            catch (Exception E)
            { Log.Add(new LogInfo(mapIndex.ToString(), "IxGetSpeedPattern", E)); return false; }
            // The method returns true only when errorCode is 0. On an exception the ref values may
            // be only partly updated, and the method returns false.
            return (errorCode == 0);
        }

        /// <summary>
        /// Sets the speed settings on the default device with nodeID 0.
        /// </summary>
        public static bool IxSetSpeedPattern(int mapIndex, int isVectorSpeed, int ixSpeedMode, double workSpeed, double accel, double decel, double initSpeed, double endSpeed, ref int errorCode)
        {
            return IxSetSpeedPattern(Device.DeviceIndex, 0, mapIndex, isVectorSpeed, ixSpeedMode, workSpeed, accel, decel, initSpeed, endSpeed, ref errorCode);
        }
        /// <summary>
        /// Writes the speed settings for the group at mapIndex. The values go to the native layer
        /// unchanged, with no range checks here. initSpeed and endSpeed are sent only to RTEX,
        /// MLink3, SSCNET3, MLink2 and EtherCAT.
        /// </summary>
        public static bool IxSetSpeedPattern(int deviceIndex, int nodeID, int mapIndex, int isVectorSpeed, int ixSpeedMode, double workSpeed, double accel, double decel, double initSpeed, double endSpeed, ref int errorCode)
        {
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.cEIP:
                        // cEIP and PCI_Pulse receive five values, so the initSpeed and endSpeed
                        // given here are ignored for those devices.
                        errorCode = cEIP.SafeNativeMethods.cemIxSpeedPattern_Set(mapIndex, isVectorSpeed, ixSpeedMode, workSpeed, accel, decel);
                        Log.Add(new LogInfo(mapIndex.ToString(), "cemIxSpeedPattern_Set", string.Format("isVectorSpeed = {0}. speedMode = {1}. workSpeed = {2}. accel = {3}. decel = {4}", isVectorSpeed, ixSpeedMode, workSpeed, accel, decel), errorCode, LogLevel.CMD));
                        break;
                    case DevType.PCI_Pulse:
                        errorCode = CMM.SafeNativeMethods.cmmIxSetSpeedPattern(mapIndex, isVectorSpeed, ixSpeedMode, workSpeed, accel, decel);
                        Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxSetSpeedPattern", string.Format("isVectorSpeed = {0}. speedMode = {1}. workSpeed = {2}. accel = {3}. decel = {4}", isVectorSpeed, ixSpeedMode, workSpeed, accel, decel), errorCode, LogLevel.CMD));
                        break;
                    case DevType.RTEX:
                        // The four network types take all seven values after the device ID and
                        // mapIndex.
                        errorCode = RTEX.SafeNativeMethods.IxSetSpeedPattern(Devices[deviceIndex].ID, mapIndex, isVectorSpeed, ixSpeedMode, workSpeed, accel, decel, initSpeed, endSpeed);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxSetSpeedPattern", string.Format("deviceIndex = {0}. isVectorSpeed = {1}. speedMode = {2}. workSpeed = {3}. accel = {4}. decel = {5}. initSpeed = {6}. endSpeed = {7}", Devices[deviceIndex].ID, isVectorSpeed, ixSpeedMode, workSpeed, accel, decel, initSpeed, endSpeed), errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink3:
                        errorCode = MLink3.SafeNativeMethods.IxSetSpeedPattern(Devices[deviceIndex].ID, mapIndex, isVectorSpeed, ixSpeedMode, workSpeed, accel, decel, initSpeed, endSpeed);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxSetSpeedPattern", string.Format("deviceIndex = {0}. isVectorSpeed = {1}. speedMode = {2}. workSpeed = {3}. accel = {4}. decel = {5}. initSpeed = {6}. endSpeed = {7}", Devices[deviceIndex].ID, isVectorSpeed, ixSpeedMode, workSpeed, accel, decel, initSpeed, endSpeed), errorCode, LogLevel.CMD));
                        break;
                    case DevType.SSCNET3:
                        errorCode = SSCNET3.SafeNativeMethods.IxSetSpeedPattern(Devices[deviceIndex].ID, mapIndex, isVectorSpeed, ixSpeedMode, workSpeed, accel, decel, initSpeed, endSpeed);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxSetSpeedPattern", string.Format("deviceIndex = {0}. isVectorSpeed = {1}. speedMode = {2}. workSpeed = {3}. accel = {4}. decel = {5}. initSpeed = {6}. endSpeed = {7}", Devices[deviceIndex].ID, isVectorSpeed, ixSpeedMode, workSpeed, accel, decel, initSpeed, endSpeed), errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink2:
                        errorCode = MLink2.SafeNativeMethods.IxSetSpeedPattern(Devices[deviceIndex].ID, mapIndex, isVectorSpeed, ixSpeedMode, workSpeed, accel, decel, initSpeed, endSpeed);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxSetSpeedPattern", string.Format("deviceIndex = {0}. isVectorSpeed = {1}. speedMode = {2}. workSpeed = {3}. accel = {4}. decel = {5}. initSpeed = {6}. endSpeed = {7}", Devices[deviceIndex].ID, isVectorSpeed, ixSpeedMode, workSpeed, accel, decel, initSpeed, endSpeed), errorCode, LogLevel.CMD));
                        break;
                    case DevType.EtherCAT:
                        // As with the read, EtherCAT expects initSpeed and endSpeed before
                        // workSpeed, and it reports its status through ref errorCode.
                        EtherCAT.SafeNativeMethods.ecmIxCfg_SetSpeedPatt(Devices[deviceIndex].ID, mapIndex, isVectorSpeed, ixSpeedMode, initSpeed, endSpeed, workSpeed, accel, decel, ref errorCode);
                        Log.Add(new LogInfo(mapIndex.ToString(), "ecmIxCfg_SetSpeedPatt", string.Format("netID = {0}. isVectorSpeed = {1}. speedMode = {2}. workSpeed = {3}. accel = {4}. decel = {5}. initSpeed = {6}. endSpeed = {7}", Devices[deviceIndex].ID, isVectorSpeed, ixSpeedMode, workSpeed, accel, decel, initSpeed, endSpeed), errorCode, LogLevel.CMD));
                        break;
                    case DevType.RT_Slave:
                        // The slave types receive nodeID and only five speed values.
                        errorCode = RTEX.SafeNativeMethods.PmIxSetSpeedPattern(Devices[deviceIndex].ID, nodeID, mapIndex, isVectorSpeed, ixSpeedMode, workSpeed, accel, decel);
                        Log.Add(new LogInfo(mapIndex.ToString(), "PmIxSetSpeedPattern", string.Format("deviceIndex = {0}. nodeID = {1}. isVectorSpeed = {2}. speedMode = {3}. workSpeed = {4}. accel = {5}. decel = {6}", Devices[deviceIndex].ID, nodeID, isVectorSpeed, ixSpeedMode, workSpeed, accel, decel), errorCode, LogLevel.CMD));
                        break;
                    case DevType.ML2_Slave:
                        errorCode = MLink2.SafeNativeMethods.PmIxSetSpeedPattern(Devices[deviceIndex].ID, nodeID, mapIndex, isVectorSpeed, ixSpeedMode, workSpeed, accel, decel);
                        Log.Add(new LogInfo(mapIndex.ToString(), "PmIxSetSpeedPattern", string.Format("deviceIndex = {0}. nodeID = {1}. isVectorSpeed = {2}. speedMode = {3}. workSpeed = {4}. accel = {5}. decel = {6}", Devices[deviceIndex].ID, nodeID, isVectorSpeed, ixSpeedMode, workSpeed, accel, decel), errorCode, LogLevel.CMD));
                        break;
                    case DevType.ML3_Slave:
                        errorCode = MLink3.SafeNativeMethods.PmIxSetSpeedPattern(Devices[deviceIndex].ID, nodeID, mapIndex, isVectorSpeed, ixSpeedMode, workSpeed, accel, decel);
                        Log.Add(new LogInfo(mapIndex.ToString(), "PmIxSetSpeedPattern", string.Format("deviceIndex = {0}. nodeID = {1}. isVectorSpeed = {2}. speedMode = {3}. workSpeed = {4}. accel = {5}. decel = {6}", Devices[deviceIndex].ID, nodeID, isVectorSpeed, ixSpeedMode, workSpeed, accel, decel), errorCode, LogLevel.CMD));
                        break;
                }
            }
            catch (Exception E)
            { Log.Add(new LogInfo(mapIndex.ToString(), "IxSetSpeedPattern", E)); return false; }
            // The method returns true only when errorCode is 0. Any exception is logged under
            // "IxSetSpeedPattern" and returns false.
            return (errorCode == 0);
        }
        /// <summary>
        /// Reads the speed settings from the default device for callers that do not need initSpeed
        /// and endSpeed.
        /// </summary>
        public static bool IxGetSpeedPattern(int mapIndex, ref int isVectorSpeed, ref int ixSpeedMode, ref double workSpeed, ref double accel, ref double decel, ref int errorCode)
        {
            // These locals only give the full overload somewhere to write those two values. They
            // start at 0, and whatever is read into them is discarded.
            double initSpeed = 0, endSpeed = 0;
            return IxGetSpeedPattern(Device.DeviceIndex, 0, mapIndex, ref isVectorSpeed, ref ixSpeedMode, ref workSpeed, ref accel, ref decel, ref initSpeed, ref endSpeed, ref errorCode);
        }
        /// <summary>
        /// Reads all seven values from the default device with nodeID 0.
        /// </summary>
        public static bool IxGetSpeedPattern(int mapIndex, ref int isVectorSpeed, ref int ixSpeedMode, ref double workSpeed, ref double accel, ref double decel, ref double initSpeed, ref double endSpeed, ref int errorCode)
        {
            return IxGetSpeedPattern(Device.DeviceIndex, 0, mapIndex, ref isVectorSpeed, ref ixSpeedMode, ref workSpeed, ref accel, ref decel, ref initSpeed, ref endSpeed, ref errorCode);
        }
        /// <summary>
        /// Reads all seven values from the given device with nodeID 0.
        /// </summary>
        public static bool IxGetSpeedPattern(int deviceIndex, int mapIndex, ref int isVectorSpeed, ref int ixSpeedMode, ref double workSpeed, ref double accel, ref double decel, ref double initSpeed, ref double endSpeed, ref int errorCode)
        { 
            return IxGetSpeedPattern(deviceIndex, 0, mapIndex, ref isVectorSpeed, ref ixSpeedMode, ref workSpeed, ref accel, ref decel, ref initSpeed, ref endSpeed, ref errorCode); 
        }
        /// <summary>
        /// Reads from the given device and node while discarding initSpeed and endSpeed. Those two
        /// values would not be filled for the slave types in any case.
        /// </summary>
        public static bool IxGetSpeedPattern(int deviceIndex, int nodeID, int mapIndex, ref int isVectorSpeed, ref int ixSpeedMode, ref double workSpeed, ref double accel, ref double decel, ref int errorCode)
        {
            double initSpeed = 0, endSpeed = 0;
            return IxGetSpeedPattern(deviceIndex, nodeID, mapIndex, ref isVectorSpeed, ref ixSpeedMode, ref workSpeed, ref accel, ref decel, ref initSpeed, ref endSpeed, ref errorCode);
        }
        #endregion
    }
}
