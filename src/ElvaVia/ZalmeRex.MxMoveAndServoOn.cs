/*
 * Routes two motion commands to the native library that matches the device type stored in
 * Devices[deviceIndex]: switching one axis's servo on or off, and starting a multi-axis move with
 * one distance per axis. Each branch makes the call, takes the integer result as errorCode and
 * writes a log entry naming the native function, so success means errorCode ends at zero. The move
 * path first runs GetMxDistList, which rebuilds the shared text buffers mxAxesList and mxDistList
 * used in those log lines and returns an axis bit mask for the slave device types. Exceptions are
 * logged and turned into a false result.
 */
using Microsoft.CSharp.RuntimeBinder;
using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace ElvaVia
{
    public static partial class ZalmeRex
    {
        /// <summary>
        /// Sets the servo state of one axis and returns true only when errorCode ends at zero.
        /// nodeID is passed on only by the ML2_Slave, ML3_Slave and RT_Slave branches; the others
        /// ignore it. A device type with no matching case makes no call and leaves errorCode as the
        /// caller passed it, so the result then depends on that incoming value.
        /// </summary>
        public static bool SetServoOn(int deviceIndex, int nodeID, int axisID, bool enable, ref int errorCode)
        {
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    // PCI_Pulse and cEIP calls take only the axis number, while the other bus
                    // types also pass the device's ID.
                    case DevType.PCI_Pulse:
                        errorCode = CMM.SafeNativeMethods.cmmGnSetServoOn(axisID, enable ? 1 : 0);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmmGnSetServoOn",
                    $"axisID : {axisID}. isOn : {enable}", errorCode, LogLevel.CMD));

                        break;

                    case DevType.cEIP:
                        errorCode = cEIP.SafeNativeMethods.cemGnServoOn_Set(axisID, enable ? 1 : 0);

                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cemGnServoOn_Set",
                    $"axisID : {axisID}. isOn : {enable}", errorCode, LogLevel.CMD));
                        break;

                    case DevType.RTEX:
                        errorCode = RTEX.SafeNativeMethods.GnSetServoOn(Devices[deviceIndex].ID, axisID, enable ? 1 : 0);

                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "GnSetServoOn",
                            $"deviceID : {Devices[deviceIndex].ID}. axisID : {axisID}. isOn : {enable}", errorCode, LogLevel.CMD));

                        break;

                    case DevType.MLink3:
                        errorCode = MLink3.SafeNativeMethods.GnSetServoOn(Devices[deviceIndex].ID, axisID, enable ? 1 : 0);

                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "GnSetServoOn",
                            $"deviceID : {Devices[deviceIndex].ID}. axisID : {axisID}. isOn : {enable}", errorCode, LogLevel.CMD));

                        break;

                    case DevType.SSCNET3:

                        errorCode = SSCNET3.SafeNativeMethods.GnSetServoOn(Devices[deviceIndex].ID, axisID, enable ? 1 : 0);

                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "GnSetServoOn",
                            $"deviceID : {Devices[deviceIndex].ID}. axisID : {axisID}. isOn : {enable}", errorCode, LogLevel.CMD));

                        break;

                    case DevType.MLink2:
                        errorCode = MLink2.SafeNativeMethods.GnSetServoOn(Devices[deviceIndex].ID, axisID, enable ? 1 : 0);

                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "GnSetServoOn",
                            $"deviceID : {Devices[deviceIndex].ID}. axisID : {axisID}. isOn : {enable}", errorCode, LogLevel.CMD));
                        break;

                    case DevType.EtherCAT:

                        // Only the first entry of motionList is consulted; axisToIndex turns the
                        // axis number into its position in axisList.
                        var axisIndex = Devices[deviceIndex].motionList[0].axisToIndex[axisID];
                        var axis = Devices[deviceIndex].motionList[0].axisList[axisIndex];

                        // A non-slave axis is switched by the EtherCAT library, which reports
                        // through the ref errorCode. A slave axis is switched here by editing its
                        // output process data directly.
                        if (axis.info.isSlave == false)
                        {
                            EtherCAT.SafeNativeMethods.ecmSxCtl_SetSvon(Devices[deviceIndex].ID, axisID, enable ? 1 : 0, ref errorCode);
                        }
                        else
                        {
                            // An axis whose connectState is zero is refused with errorCode -80100
                            // and false, before any process data is touched and without a log
                            // entry.
                            if (axis.connectState == 0)
                            {
                                errorCode = -80100;
                                return false;
                            }

                            // The target is set to the position the axis currently reports before
                            // the control word changes, so the output written below commands the
                            // present position.
                            axis.outPDO.Target_Position = axis.inPDO.Position_Actual_Value;
                            // Bit 8 (value 256) is set on every call, whether enabling or
                            // disabling.
                            axis.outPDO.Control_Word |= 256;

                            if (enable)
                            {
                                // Enabling sets bits 0 and 3 on top of bit 8; for example, a
                                // control word of 0 becomes 256 | 1 | 8 = 265.
                                axis.outPDO.Control_Word |= 1;
                                axis.outPDO.Control_Word |= 8;
                            }
                            else
                            {

                                // In two's complement, -9 is ~8, so this clears only bit 3 and
                                // leaves bits 0 and 8 as they are; for example, 265 becomes 257.
                                axis.outPDO.Control_Word &= -9;
                            }

                            // The edited output data takes effect only when written here.
                            // errorCode is then set to 0, since no native call on this path
                            // returns a code.
                            axis.WriteOutPDO();
                            errorCode = 0;
                        }

                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecmSxCtl_SetSvon",
                    $"netID : {Devices[deviceIndex].ID}. axisID : {axisID}. isOn : {enable}", errorCode, LogLevel.CMD));

                        break;

                    case DevType.ML2_Slave:
                        // The slave device types address the axis by nodeID as well as axisID and
                        // call the Pm variant of the native function.
                        errorCode = MLink2.SafeNativeMethods.PmGnSetServoOn(Devices[deviceIndex].ID, nodeID, axisID, enable ? 1 : 0);

                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmGnSetServoOn",
                            $"deviceID : {Devices[deviceIndex].ID}. nodeID : {nodeID} axisID : {axisID}. isOn : {enable}", errorCode, LogLevel.CMD));
                        break;

                    case DevType.ML3_Slave:
                        errorCode = MLink3.SafeNativeMethods.PmGnSetServoOn(Devices[deviceIndex].ID, nodeID, axisID, enable ? 1 : 0);

                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmGnSetServoOn",
                            $"deviceID : {Devices[deviceIndex].ID}. nodeID : {nodeID} axisID : {axisID}. isOn : {enable}", errorCode, LogLevel.CMD));
                        break;

                    case DevType.RT_Slave:
                        errorCode = RTEX.SafeNativeMethods.PmGnSetServoOn(Devices[deviceIndex].ID, nodeID, axisID, enable ? 1 : 0);

                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmGnSetServoOn",
                            $"deviceID : {Devices[deviceIndex].ID}. nodeID : {nodeID} axisID : {axisID}. isOn : {enable}", errorCode, LogLevel.CMD));
                        break;

                }
                // Every branch that completes reaches here, so any native code other than zero
                // gives false.
                return errorCode == 0;
            }
            catch (Exception e)
            {
                // Any exception thrown by the branches is logged under SetServoOn and turned into
                // false; errorCode keeps whatever value it had at that point.
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "SetServoOn", e));
                return false;
            }
        }

        /// <summary>
        /// Builds the axis bit mask and the comma-separated axis text in mxAxesList from the first
        /// numAxes entries of axesList; it empties mxDistList without refilling it. Bits are added,
        /// not OR-ed, so each axis should appear once: axes {0, 2} give 1 + 4 = 5, while {1, 1}
        /// give 2 + 2 = 4, the bit of axis 2. C# uses only the low 5 bits of a shift count, so axis
        /// 32 maps to bit 0 and axis 31 makes the mask negative.
        /// </summary>
        static int GetMapMask(int numAxes, int[] axesList)
        {
            // Seeding with the first axis lets the loop start at 1 and put a comma before each
            // later entry, giving text like "0, 2, 5". axesList[0] is read even when numAxes is 0,
            // so an empty array throws.
            int mask = 1 << axesList[0];

            mxAxesList.Clear();
            mxDistList.Clear();

            mxAxesList.Append(axesList[0].ToString());

            for (int i = 1; i < numAxes; i++)
            {
                mxAxesList.Append($", {axesList[i]}");
                mask += (1 << axesList[i]);
            }

            return mask;
        }
        /// <summary>
        /// Computes the same mask as GetMapMask but also fills mxDistList with the matching
        /// distances, so distList needs at least numAxes entries or the loop throws. Both buffers
        /// are static and overwritten by each call; MxMove reads them right afterwards for its log
        /// lines.
        /// </summary>
        static int GetMxDistList(int numAxes, int[] axesList, double[] distList)
        {
            int mask = 1 << axesList[0];

            mxAxesList.Clear();
            mxDistList.Clear();

            mxAxesList.Append(axesList[0].ToString());
            mxDistList.Append(distList[0].ToString());

            for (int i = 1; i < numAxes; i++)
            {
                mxAxesList.Append($", {axesList[i]}");
                mxDistList.Append($", {distList[i]}");
                mask += (1 << axesList[i]);
            }

            return mask;
        }
        /// <summary>
        /// This overload uses device 0, node 0 and a non-blocking call (isBlocking 0).
        /// </summary>
        public static bool MxMove(int numAxes, int[] axesList, double[] distList, ref int errorCode)
        {
            return MxMove(0, 0, numAxes, axesList, distList, 0, ref errorCode);
        }

        /// <summary>
        /// This overload uses device 0 and node 0 with the caller's isBlocking value.
        /// </summary>
        public static bool MxMove(int numAxes, int[] axesList, double[] distList, int isBlocking, ref int errorCode)
        {
            return MxMove(0, 0, numAxes, axesList, distList, isBlocking, ref errorCode);

        }
        /// <summary>
        /// This overload uses node 0, which matters only for the slave device types.
        /// </summary>
        public static bool MxMove(int deviceIndex, int numAxes, int[] axesList, double[] distList, int isBlocking, ref int errorCode)
        {
            return MxMove(deviceIndex, 0, numAxes, axesList, distList, isBlocking, ref errorCode);
        }
        /// <summary>
        /// Starts a move of numAxes axes, each by its matching distList entry, on the device at
        /// deviceIndex, and returns true when errorCode ends at zero. Most device types take the
        /// axis array itself, while the slave types take axisMask instead. isBlocking is handed to
        /// the native call as given, except on EtherCAT, where it chooses which wait function
        /// follows the start.
        /// </summary>
        public static bool MxMove(int deviceIndex, int nodeID, int numAxes, int[] axesList, double[] distList, int isBlocking, ref int errorCode)
        {
            try
            {
                // Computed for every device type because it also rebuilds the log text, though
                // only the slave branches send the mask. A bad numAxes or short arrays throw here,
                // before any native call.
                int axisMask = GetMxDistList(numAxes, axesList, distList);

                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.cEIP:

                        //실행
                        errorCode = (Int32)cEIP.SafeNativeMethods.cemMxMove(numAxes, axesList, distList, isBlocking);


                        //로그
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cemMxMove",
                            $"numAxes = {numAxes}. axesList = {mxAxesList}. distList = {mxDistList}, isBlocking = {isBlocking}", errorCode, LogLevel.CMD));
                        break;

                    case DevType.PCI_Pulse:
                        //실행
                        errorCode = (Int32)CMM.SafeNativeMethods.cmmMxMove(numAxes, axesList, distList, isBlocking);


                        //로그
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmmMxMove",
                            $"numAxes = {numAxes}. axesList = {mxAxesList}. distList = {mxDistList}, isBlocking = {isBlocking}", errorCode, LogLevel.CMD));
                        break;


                    case DevType.RTEX:
                        //실행
                        errorCode = (Int32)RTEX.SafeNativeMethods.MxMove(Devices[deviceIndex].ID, numAxes, axesList, distList, isBlocking);

                        //로그
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "MxMove",
                            $"deviceIndex = {Devices[deviceIndex].ID}. numAxes = {numAxes}. axesList = {mxAxesList}. distList = {mxDistList}, isBlocking = {isBlocking}", errorCode, LogLevel.CMD));
                        break;

                    case DevType.MLink3:
                        //실행
                        errorCode = (Int32)MLink3.SafeNativeMethods.MxMove(Devices[deviceIndex].ID, numAxes, axesList, distList, isBlocking);

                        //로그
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "MxMove",
                            $"deviceIndex = {Devices[deviceIndex].ID}. numAxes = {numAxes}. axesList = {mxAxesList}. distList = {mxDistList}, isBlocking = {isBlocking}", errorCode, LogLevel.CMD));
                        break;


                    case DevType.SSCNET3:
                        //실행
                        errorCode = (Int32)SSCNET3.SafeNativeMethods.MxMove(Devices[deviceIndex].ID, numAxes, axesList, distList, isBlocking);

                        //로그
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "MxMove",
                            $"deviceIndex = {Devices[deviceIndex].ID}. numAxes = {numAxes}. axesList = {mxAxesList}. distList = {mxDistList}, isBlocking = {isBlocking}", errorCode, LogLevel.CMD));
                        break;

                    case DevType.MLink2:
                        //실행
                        errorCode = (Int32)MLink2.SafeNativeMethods.MxMove(Devices[deviceIndex].ID, numAxes, axesList, distList, isBlocking);

                        //로그
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "MxMove",
                            $"deviceIndex = {Devices[deviceIndex].ID}. numAxes = {numAxes}. axesList = {mxAxesList}. distList = {mxDistList}, isBlocking = {isBlocking}", errorCode, LogLevel.CMD));

                        break;

                    case DevType.EtherCAT:
                        // EtherCAT returns its status through the ref parameter instead of a
                        // return value.
                        EtherCAT.SafeNativeMethods.ecmMxMot_MoveStart(Devices[deviceIndex].ID, numAxes, axesList, distList, ref errorCode);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecmMxMotStart_Move",
                                    $"netID = {Devices[deviceIndex].ID}. numAxes = {numAxes}. axesList = {mxAxesList}. distList = {mxDistList}", errorCode, LogLevel.CMD));

                        // A failed start skips the wait, so errorCode keeps the start error.
                        if (errorCode != 0)
                            break;

                        // Only the value 1 selects the blocking wait; 0 or any other value takes
                        // the _NB wait. Either wait overwrites errorCode, so the final result
                        // reflects the wait rather than just the start.
                        if (isBlocking == 1)
                        {
                            EtherCAT.SafeNativeMethods.ecmMxSt_WaitCompt(Devices[deviceIndex].ID, numAxes, axesList, ref errorCode);

                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecmMxSt_WaitCompt",
                                    $"netID = {Devices[deviceIndex].ID}. numAxes = {numAxes}. axesList = {mxAxesList}", errorCode, LogLevel.CMD));
                        }
                        else
                        {
                            EtherCAT.SafeNativeMethods.ecmMxSt_WaitCompt_NB(Devices[deviceIndex].ID, numAxes, axesList, ref errorCode);

                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecmMxSt_WaitCompt_NB",
                                    $"netID = {Devices[deviceIndex].ID}. numAxes = {numAxes}. axesList = {mxAxesList}", errorCode, LogLevel.CMD));
                        }
                        break;

                    case DevType.ML2_Slave:
                        // axisMask replaces axesList here; for example, axes {0, 2} send mask 5.
                        errorCode = (Int32)MLink2.SafeNativeMethods.PmMxMove(Devices[deviceIndex].ID, nodeID, numAxes, axisMask, distList, isBlocking);

                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmMxMove",
                            $"deviceIndex = {Devices[deviceIndex].ID}. nodeID = {nodeID} numAxes = {numAxes}. axisMask = {axisMask}. distList = {mxDistList}, isBlocking = {isBlocking}", errorCode, LogLevel.CMD));
                        break;

                    case DevType.ML3_Slave:
                        errorCode = (Int32)MLink3.SafeNativeMethods.PmMxMove(Devices[deviceIndex].ID, nodeID, numAxes, axisMask, distList, isBlocking);

                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmMxMove",
                            $"deviceIndex = {Devices[deviceIndex].ID}. nodeID = {nodeID} numAxes = {numAxes}. axisMask = {axisMask}. distList = {mxDistList}, isBlocking = {isBlocking}", errorCode, LogLevel.CMD));
                        break;

                    case DevType.RT_Slave:
                        errorCode = (Int32)RTEX.SafeNativeMethods.PmMxMove(Devices[deviceIndex].ID, nodeID, numAxes, axisMask, distList, isBlocking);

                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmMxMove",
                            $"deviceIndex = {Devices[deviceIndex].ID}. nodeID = {nodeID} numAxes = {numAxes}. axisMask = {axisMask}. distList = {mxDistList}, isBlocking = {isBlocking}", errorCode, LogLevel.CMD));
                        break;
                }
            }
            catch (Exception e)
            {
                // Exceptions, including those from GetMxDistList, are logged under MxMove and give
                // false regardless of errorCode.
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "MxMove", e));
                return false;
            }
            // Reached after any branch, or directly when the device type has no case; in that case
            // errorCode still holds the caller's value.
            return errorCode == 0;
        }

    }
}
