/*
 * Routes stop requests for a motion axis to whichever native driver matches the device type stored
 * at devices[deviceIndex], then logs the call and turns the driver's error code into a bool.
 * SxStop issues a normal stop and SxStopEmg an emergency stop. For EtherCAT devices, an axis
 * flagged as a slave is not stopped through a driver call; instead its process data objects are
 * edited and written directly. Any exception inside a dispatch is logged under the method's name
 * and reported as false. The short overloads fill in deviceIndex 0 and nodeID 0 before forwarding.
 */
using System;
using System.Threading;
using System.Management;
using ElvaVia.cEIP;
using ElvaVia.CMM;
using ElvaVia.RTEX;
using ElvaVia.MLink2;
using ElvaVia.MLink3;
using ElvaVia.EtherCAT;
using ElvaVia.SSCNET3;

namespace ElvaVia
{
    public static partial class ZalmeRex
    {
        /// <summary>
        /// Each branch stores the driver result in errorCode, and the method returns true only when
        /// that code is 0. If the device type matches no case, errorCode is left as the caller
        /// passed it, so the result depends on the incoming value.
        /// </summary>
        public static bool SxStop(int deviceIndex, int nodeID, int axisID, int isWaitComplete, int isBlocking, ref int errorCode)
        {
            try
            {
                switch (devices[deviceIndex].DeviceType)
                {
                    // Only the cEIP and PCI_Pulse drivers receive isWaitComplete and isBlocking.
                    // The RTEX, MLink3, SSCNET3 and MLink2 branches below pass the device ID and
                    // axis only.
                    case DevType.cEIP:
                        errorCode = cEIP.SafeNativeMethods.cemSxStop(axisID, isWaitComplete, isBlocking);
                        Log.Add(new LogInfo(devices[deviceIndex].Name, "cemSxStop", $"axisID : {axisID}. waitCompt : {isWaitComplete}. isBlocking : {isBlocking}", errorCode, LogLevel.CMD));
                        break;
                    case DevType.PCI_Pulse:
                        errorCode = CMM.SafeNativeMethods.cmmSxStop(axisID, isWaitComplete, isBlocking);
                        Log.Add(new LogInfo(devices[deviceIndex].Name, "cmmSxStop", $"axisID : {axisID}. waitCompt : {isWaitComplete}. isBlocking : {isBlocking}", errorCode, LogLevel.CMD));
                        break;
                    case DevType.RTEX:
                        errorCode = RTEX.SafeNativeMethods.SxStop(devices[deviceIndex].ID, axisID);
                        Log.Add(new LogInfo(devices[deviceIndex].Name, "SxStop", $"deviceID : {devices[deviceIndex].ID}. axisID : {axisID}", errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink3:
                        errorCode = MLink3.SafeNativeMethods.SxStop(devices[deviceIndex].ID, axisID);
                        Log.Add(new LogInfo(devices[deviceIndex].Name, "SxStop", $"deviceID : {devices[deviceIndex].ID}. axisID : {axisID}", errorCode, LogLevel.CMD));
                        break;
                    case DevType.SSCNET3:
                        errorCode = SSCNET3.SafeNativeMethods.SxStop(devices[deviceIndex].ID, axisID);
                        Log.Add(new LogInfo(devices[deviceIndex].Name, "SxStop", $"deviceID : {devices[deviceIndex].ID}. axisID : {axisID}", errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink2:
                        errorCode = MLink2.SafeNativeMethods.SxStop(devices[deviceIndex].ID, axisID);
                        Log.Add(new LogInfo(devices[deviceIndex].Name, "SxStop", $"deviceID : {devices[deviceIndex].ID}. axisID : {axisID}", errorCode, LogLevel.CMD));
                        break;
                    // On EtherCAT, the axis entry is looked up in the first motion list;
                    // axisToIndex turns the axis ID into a position in axisList. The entry's
                    // isSlave flag picks between a driver stop and direct PDO handling.
                    case DevType.EtherCAT:
                        bool isSlave;
                        int tmp;
                        tmp = Devices[deviceIndex].motionList[0].axisToIndex[axisID];
                        isSlave = Devices[deviceIndex].motionList[0].axisList[tmp].info.isSlave;
                        if (!isSlave)
                        {
                            // The stop is sent only when the state query reports something other
                            // than 13. When it reports 13, nothing is sent or logged, and the
                            // return value rests on whatever errorCode the query left.
                            int sSt = EtherCAT.SafeNativeMethods.ecmSxSt_GetMotState(devices[deviceIndex].ID, axisID, ref errorCode);
                            if (sSt != 13)
                            {
                                // The third argument is 1 here and is logged as isDecelStop = 1.
                                // SxStopEmg passes 0 in the same slot.
                                EtherCAT.SafeNativeMethods.ecmSxMot_Stop(Devices[deviceIndex].ID, axisID, 1, isWaitComplete, ref errorCode);
                                Log.Add(new LogInfo(devices[deviceIndex].Name, "ecmSxMot_Stop"
                                    , $"netID : {devices[deviceIndex].ID}. axisID : {axisID}. isDecelStop = 1. isWaitComplete : {isWaitComplete}", errorCode, LogLevel.CMD));
                            }
                        }
                        else
                        {
                            var slaveAxis = Devices[deviceIndex].motionList[0].axisList[tmp];
                            // A slave axis with connectState 0 fails at once with -80100. No log
                            // entry is written on this path.
                            if (slaveAxis.connectState == 0) { errorCode = -80100; return false; }
                            // If the slave Ix mode is on, it is switched off before the PDOs are
                            // written directly.
                            if (Device.Motion.IsSlaveIxMode == 1)
                                Device.Motion.SetEcatSlaveIxMode(false);
                            // When the input PDO shows a mode other than 1, the output mode is set
                            // to 1 and written first, so the control word change that follows is
                            // sent with that mode already requested.
                            if (((dynamic)slaveAxis.inPDO).Modes_of_Operation_Display != (int)0x01)
                            {
                                ((dynamic)slaveAxis.outPDO).Modes_of_Operation = 1;
                                slaveAxis.WriteOutPDO();
                            }
                            var tmp1 = slaveAxis.outPDO;
                            ((dynamic)tmp1).Control_Word |= (int)0x0100;
                            slaveAxis.WriteOutPDO();
                            // The PDO writes return no code here, so success is set to 0 by hand.
                            // This branch therefore returns true once the writes finish without
                            // throwing.
                            errorCode = 0;
                            Log.Add(new LogInfo(devices[deviceIndex].Name, "ecmSxMot_Stop"
                                    , $"netID : {devices[deviceIndex].ID}. axisID : {axisID}. isDecelStop = 1. isWaitComplete : {isWaitComplete}", errorCode, LogLevel.CMD));
                        }
                        break;
                    // The three slave device types are the only branches that use nodeID, together
                    // with isWaitComplete.
                    case DevType.RT_Slave:
                        errorCode = RTEX.SafeNativeMethods.PmSxStop(devices[deviceIndex].ID, nodeID, axisID, isWaitComplete);
                        Log.Add(new LogInfo(devices[deviceIndex].Name, "PmSxStop", $"deviceID : {devices[deviceIndex].ID}. nodeID : {nodeID}. axisID : {axisID}. isWaitComplete : {isWaitComplete}", errorCode, LogLevel.CMD));
                        break;
                    case DevType.ML2_Slave:
                        errorCode = MLink2.SafeNativeMethods.PmSxStop(devices[deviceIndex].ID, nodeID, axisID, isWaitComplete);
                        Log.Add(new LogInfo(devices[deviceIndex].Name, "PmSxStop", $"deviceID : {devices[deviceIndex].ID}. nodeID : {nodeID}. axisID : {axisID}. isWaitComplete : {isWaitComplete}", errorCode, LogLevel.CMD));
                        break;
                    case DevType.ML3_Slave:
                        errorCode = MLink3.SafeNativeMethods.PmSxStop(devices[deviceIndex].ID, nodeID, axisID, isWaitComplete);
                        Log.Add(new LogInfo(devices[deviceIndex].Name, "PmSxStop", $"deviceID : {devices[deviceIndex].ID}. nodeID : {nodeID}. axisID : {axisID}. isWaitComplete : {isWaitComplete}", errorCode, LogLevel.CMD));
                        break;
                }
                return errorCode == 0;
            }
            catch(Exception ex)
            {
                // Exceptions end up here, including a failing lookup and a missing member on the
                // dynamic PDO objects (resolved only at run time). They are logged under "SxStop"
                // and the method returns false.
                Log.Add(new LogInfo(devices[deviceIndex].Name, "SxStop", ex));
                return false;
            }
        }

        /// <summary>
        /// Targets device 0, node 0.
        /// </summary>
        public static bool SxStopEmg(int axisID, ref int errorCode)
        {
            return SxStopEmg(0, 0, axisID, ref errorCode);
        }
        /// <summary>
        /// Forwards with nodeID 0.
        /// </summary>
        public static bool SxStopEmg(int deviceIndex, int axisID, ref int errorCode)
        {
            return SxStopEmg(deviceIndex, 0, axisID, ref errorCode);
        }
        /// <summary>
        /// Works like SxStop but uses each driver's emergency entry point. No wait or blocking
        /// flags are taken.
        /// </summary>
        public static bool SxStopEmg(int deviceIndex, int nodeID, int axisID, ref int errorCode)
        {
            try
            {
                switch (devices[deviceIndex].DeviceType)
                {
                    case DevType.cEIP:
                        errorCode = cEIP.SafeNativeMethods.cemSxStopEmg(axisID);
                        Log.Add(new LogInfo(devices[deviceIndex].Name, "cemSxStopEmg", $"axisID : {axisID}", errorCode, LogLevel.CMD));
                        break;
                    case DevType.PCI_Pulse:
                        errorCode = CMM.SafeNativeMethods.cmmSxStopEmg(axisID);
                        Log.Add(new LogInfo(devices[deviceIndex].Name, "cmmSxStopEmg", $"axisID : {axisID}", errorCode, LogLevel.CMD));
                        break;
                    case DevType.RTEX:
                        errorCode = RTEX.SafeNativeMethods.SxStopEmg(devices[deviceIndex].ID, axisID);
                        Log.Add(new LogInfo(devices[deviceIndex].Name, "SxStopEmg", $"deviceID : {devices[deviceIndex].ID}, axisID : {axisID}", errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink3:
                        errorCode = MLink3.SafeNativeMethods.SxStopEmg(devices[deviceIndex].ID, axisID);
                        Log.Add(new LogInfo(devices[deviceIndex].Name, "SxStopEmg", $"deviceID : {devices[deviceIndex].ID}, axisID : {axisID}", errorCode, LogLevel.CMD));
                        break;
                    case DevType.SSCNET3:
                        errorCode = SSCNET3.SafeNativeMethods.SxStopEmg(devices[deviceIndex].ID, axisID);
                        Log.Add(new LogInfo(devices[deviceIndex].Name, "SxStopEmg", $"deviceID : {devices[deviceIndex].ID}, axisID : {axisID}", errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink2:
                        errorCode = MLink2.SafeNativeMethods.SxStopEmg(devices[deviceIndex].ID, axisID);
                        Log.Add(new LogInfo(devices[deviceIndex].Name, "SxStopEmg", $"deviceID : {devices[deviceIndex].ID}, axisID : {axisID}", errorCode, LogLevel.CMD));
                        break;
                    case DevType.EtherCAT:
                        bool isSlave;
                        int tmp;
                        tmp = Devices[deviceIndex].motionList[0].axisToIndex[axisID];
                        isSlave = Devices[deviceIndex].motionList[0].axisList[tmp].info.isSlave;
                        // b is computed the same way as tmp and indexes the same axis entry, ax.
                        int b = Devices[deviceIndex].motionList[0].axisToIndex[axisID];
                        Info_Axis ax = Devices[deviceIndex].motionList[0].axisList[b];
                        if (!isSlave)
                        {
                            // Passes 0 for the third argument (logged below as isDecleStop =
                            // false) and 0 for the wait flag.
                            EtherCAT.SafeNativeMethods.ecmSxMot_Stop(Devices[deviceIndex].ID, axisID, 0, 0, ref errorCode);
                        }
                        else
                        {
                            // Same connection guard as in SxStop: the method returns -80100
                            // without logging.
                            if (ax.connectState == 0) { errorCode = -80100; return false; }
                            if (Device.Motion.IsSlaveIxMode == 1)
                                Device.Motion.SetEcatSlaveIxMode(false);
                            // Writes 2 to CoE object 0x605D, subindex 0, through an SDO before the
                            // halt bit is set. The value is written back as 1 after the halt bit
                            // is set. Each SDO write takes errorCode by ref, and nothing checks it
                            // between steps.
                            int data = 0x2;
                            EtherCAT.EtherCAT_ref.ecSlv_WriteCoeSdo(Devices[deviceIndex].ID, ax.info.physAddr
                                , 0x605D, 0x00, 0x00, 2, ref data, ref errorCode, LogLevel.CMD);
                            if (((dynamic)ax.inPDO).Modes_of_Operation_Display != (int)0x01)
                            {
                                ((dynamic)ax.outPDO).Modes_of_Operation = 1;
                                ax.WriteOutPDO();
                            }
                            // The 1 ms pauses between the mode write, the control word write and
                            // the final SDO write keep these steps in order and spaced apart.
                            Thread.Sleep(1);
                            ((dynamic)ax.outPDO).Control_Word |= (int)0x0100;
                            ax.WriteOutPDO();
                            Thread.Sleep(1);
                            // Writes 1 back to the same object. Whatever this final write leaves
                            // in errorCode decides the return value for the slave path.
                            data = 0x1;
                            EtherCAT.EtherCAT_ref.ecSlv_WriteCoeSdo(Devices[deviceIndex].ID, ax.info.physAddr
                                , 0x605D, 0x00, 0x00, 2, ref data, ref errorCode, LogLevel.CMD);
                        }
                        // This log entry is written for both the slave and the non-slave EtherCAT
                        // branches.
                        Log.Add(new LogInfo(devices[deviceIndex].Name, "ecmSxMot_Stop"
                                    , $"netID : {devices[deviceIndex].ID}. axisID : {axisID}. isDecleStop = false", errorCode, LogLevel.CMD));
                        break;
                    case DevType.RT_Slave:
                        errorCode = RTEX.SafeNativeMethods.PmSxStopEmg(devices[deviceIndex].ID, nodeID, axisID);
                        Log.Add(new LogInfo(devices[deviceIndex].Name, "PmSxStopEmg", $"deviceID : {devices[deviceIndex].ID}. nodeID : {nodeID}, axisID : {axisID}", errorCode, LogLevel.CMD));
                        break;
                    case DevType.ML2_Slave:
                        errorCode = MLink2.SafeNativeMethods.PmSxStopEmg(devices[deviceIndex].ID, nodeID, axisID);
                        Log.Add(new LogInfo(devices[deviceIndex].Name, "PmSxStopEmg", $"deviceID : {devices[deviceIndex].ID}. nodeID : {nodeID}, axisID : {axisID}", errorCode, LogLevel.CMD));
                        break;
                    case DevType.ML3_Slave:
                        errorCode = MLink3.SafeNativeMethods.PmSxStopEmg(devices[deviceIndex].ID, nodeID, axisID);
                        Log.Add(new LogInfo(devices[deviceIndex].Name, "PmSxStopEmg", $"deviceID : {devices[deviceIndex].ID}. nodeID : {nodeID}, axisID : {axisID}", errorCode, LogLevel.CMD));
                        break;
                }
                return errorCode == 0;
            }
            catch(Exception ex)
            {
                // Logged under "SxStopEmg". The method returns false.
                Log.Add(new LogInfo(devices[deviceIndex].Name, "SxStopEmg", ex));
                return false;
            }
        }

        /// <summary>
        /// Fills in deviceIndex 0 and nodeID 0, then forwards the correction mode, amount, velocity
        /// and mask unchanged.
        /// </summary>
        public static bool SxSetCorrection(int axisID, int corrMode, double corrAmount, double corrVel, int controlMask, ref int errorCode)
        {
            return SxSetCorrection(0, 0, axisID, corrMode, corrAmount, corrVel, controlMask, ref errorCode);
        }
        /// <summary>
        /// Forwards with nodeID 0.
        /// </summary>
        public static bool SxSetCorrection(int deviceIndex, int axisID, int corrMode, double corrAmount, double corrVel, int controlMask, ref int errorCode)
        {
            return SxSetCorrection(deviceIndex, 0, axisID, corrMode, corrAmount, corrVel, controlMask, ref errorCode);
        }
    }
}
