/*
 * Starts a single-axis move by dispatching on the device's type to the matching native library,
 * passing the axis ID, the distance and sometimes a device ID and a node ID, and logging each
 * native call with its arguments and result code. EtherCAT slave axes skip the native layer: the
 * method writes their process data directly and sets the result code itself. The SxMoveTo
 * overloads add no logic of their own and forward to a fuller SxMoveTo overload, setting nodeID
 * and isBlocking to 0 and, in the shortest form, deviceIndex to 0.
 */
using System;
using System.Management;
using System.Threading;

using ElvaVia.CMM;
using ElvaVia.cEIP;
using ElvaVia.RTEX;
using ElvaVia.MLink3;
using ElvaVia.SSCNET3;
using ElvaVia.MLink2;
using ElvaVia.EtherCAT;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Formatters;
using System.Xml.Serialization;

namespace ElvaVia
{
    #region ZalmeRex
    public static partial class ZalmeRex
    {
        /// <summary>
        /// Returns true only when errorCode ends at 0. Only the RT_Slave, ML2_Slave and ML3_Slave
        /// cases use nodeID; every other case ignores it.
        /// </summary>
        public static bool SxMoveStart(int deviceIndex, int nodeID, int axisID, double distance, ref int errorCode)
        {
            try
            {
                // The switch has no default case. For a device type not listed here, errorCode
                // keeps whatever value the caller passed in, and the return value depends on that
                // value.
                switch (Devices[deviceIndex].DeviceType)
                {
                    // The cEIP and PCI_Pulse calls take only the axis and the distance. The RTEX,
                    // MLink3, SSCNET3 and MLink2 cases below also pass the device's ID.
                    case DevType.cEIP:
                        errorCode = cEIP.SafeNativeMethods.cemSxMoveStart(axisID, distance);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cemSxMoveStart",
                            String.Format("axisID : {0}. distance : {1}", axisID, distance), errorCode, LogLevel.CMD));
                        break;
                    case DevType.PCI_Pulse:
                        errorCode = CMM.SafeNativeMethods.cmmSxMoveStart(axisID, distance);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmmSxMoveStart", 
                            String.Format("axisID : {0}. distance : {1}", axisID, distance), errorCode, LogLevel.CMD));
                        break;
                    case DevType.RTEX:
                        errorCode = RTEX.SafeNativeMethods.SxMoveStart(Devices[deviceIndex].ID, axisID, distance);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxMoveStart",
                            String.Format("deviceID : {0}. axisID : {1}. distance : {2}", Devices[deviceIndex].ID, axisID, distance),
                            errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink3:
                        errorCode = MLink3.SafeNativeMethods.SxMoveStart(Devices[deviceIndex].ID, axisID, distance);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxMoveStart",
                            String.Format("deviceID : {0}. axisID : {1}. distance : {2}", Devices[deviceIndex].ID, axisID, distance),
                            errorCode, LogLevel.CMD));
                        break;
                    case DevType.SSCNET3:
                        errorCode = SSCNET3.SafeNativeMethods.SxMoveStart(Devices[deviceIndex].ID, axisID, distance);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxMoveStart",
                            String.Format("deviceID : {0}. axisID : {1}. distance : {2}", Devices[deviceIndex].ID, axisID, distance),
                            errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink2:
                        errorCode = MLink2.SafeNativeMethods.SxMoveStart(Devices[deviceIndex].ID, axisID, distance);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxMoveStart",
                            String.Format("deviceID : {0}. axisID : {1}. distance : {2}", Devices[deviceIndex].ID, axisID, distance),
                            errorCode, LogLevel.CMD));
                        break;
                    case DevType.EtherCAT:
                        // Only the first motion entry is used. axisToIndex maps the axis ID to its
                        // position in axisList.
                        int index = Devices[deviceIndex].motionList[0].axisToIndex[axisID];
                        Info_Axis axis = Devices[deviceIndex].motionList[0].axisList[index];
                        // Non-slave axes go through the native call, which reports its result
                        // through errorCode. Slave axes are driven here by process data writes and
                        // get no log entry.
                        if (!axis.info.isSlave)
                        {
                            EtherCAT.SafeNativeMethods.ecmSxMot_MoveStart(Devices[deviceIndex].ID, axisID, distance, ref errorCode);
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecmSxMot_MoveStart",
                                String.Format("netID : {0}. axisID : {1}. distance : {2}", Devices[deviceIndex].ID, axisID, distance),
                                errorCode, LogLevel.CMD));
                        }
                        else
                        {
                            // A disconnected slave axis returns false with errorCode -80100 before
                            // any process data is written.
                            if (axis.connectState == 0)
                            {
                                errorCode = -80100;
                                return false;
                            }

                            // When IsSlaveIxMode is 1, it is turned off before this axis's outputs
                            // are changed.
                            if (Device.Motion.IsSlaveIxMode == 1)
                                Device.Motion.SetEcatSlaveIxMode(false);

                            // The inputs are read first so the mode check below sees the current
                            // displayed mode. The mode is written on its own write, before any
                            // control word change.
                            axis.ReadInPDO();
                            if ((axis.inPDO.Modes_of_Operation_Display) != 1)
                            {
                                axis.outPDO.Modes_of_Operation = 1;
                                axis.WriteOutPDO();
                            }
                            // Bit 0x0010 is cleared here and set again only after the first write.
                            // The drive therefore sees it go from 0 to 1 across two separate
                            // writes.
                            axis.outPDO.Control_Word &= ~0x0010;
                            axis.outPDO.Control_Word |= 0x0040;
                            axis.outPDO.Control_Word &= ~0x0100;

                            // For ETS_MC02P the distance is written as a float. Other servo types
                            // cast it to int, which truncates toward zero, so 12.7 becomes 12.
                            if (axis.info.servoType == Item.ServoType.ETS_MC02P)
                                axis.outPDO.Target_Position = (float)distance;
                            else
                                axis.outPDO.Target_Position = (int)distance;

                            axis.WriteOutPDO();
                            // The 2 ms pause keeps the write with bit 0x0010 cleared apart from
                            // the later write that sets it.
                            Thread.Sleep(2);
                            axis.outPDO.Control_Word |= 0x0010;
                            axis.WriteOutPDO();
                            // No status is read back from the drive, so success here means only
                            // that the writes were issued.
                            errorCode = 0;
                        }
                        break;
                    case DevType.RT_Slave:
                        // The three slave device types pass nodeID to a PmSxMoveStart call in
                        // their own library.
                        errorCode = RTEX.SafeNativeMethods.PmSxMoveStart(Devices[deviceIndex].ID, nodeID, axisID, distance);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmSxMoveStart", String.Format("deviceID : {0}. nodeID : {1}. axisID : {2}. distance : {3}", 
                            Devices[deviceIndex].ID, nodeID, axisID, distance), errorCode, LogLevel.CMD));
                        break;
                    case DevType.ML2_Slave:
                        errorCode = MLink2.SafeNativeMethods.PmSxMoveStart(Devices[deviceIndex].ID, nodeID, axisID, distance);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmSxMoveStart",
                            String.Format("deviceID : {0}. nodeID : {1}. axisID : {2}. distance : {3}",
                            Devices[deviceIndex].ID, nodeID, axisID, distance), errorCode, LogLevel.CMD));
                        break;
                    case DevType.ML3_Slave:
                        errorCode = MLink3.SafeNativeMethods.PmSxMoveStart(Devices[deviceIndex].ID, nodeID, axisID, distance);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmSxMoveStart",
                            String.Format("deviceID : {0}. nodeID : {1}. axisID : {2}. distance : {3}",
                            Devices[deviceIndex].ID, nodeID, axisID, distance), errorCode, LogLevel.CMD));
                        break;
                }
                return (errorCode == 0);
            }
            catch (Exception e)
            {
                // The exception is logged under the device's name. errorCode keeps whatever value
                // it had when the throw occurred.
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxMoveStart", e));
                return false;
            }
        }

        /// <summary>
        /// Uses device 0 and node 0, and passes 0 for isBlocking.
        /// </summary>
        public static bool SxMoveTo(int axisID, double position, ref int errorCode)
        {
            return SxMoveTo(0, 0, axisID, position, 0, ref errorCode);
        }

        /// <summary>
        /// Passes node 0 and 0 for isBlocking.
        /// </summary>
        public static bool SxMoveTo(int deviceIndex, int axisID, double position, ref int errorCode)
        {
            return SxMoveTo(deviceIndex, 0, axisID, position, 0, ref errorCode);
        }

        /// <summary>
        /// Passes node 0 and hands isBlocking through unchanged.
        /// </summary>
        public static bool SxMoveTo(int deviceIndex, int axisID, double position, int isBlocking, ref int errorCode)
        {
            return SxMoveTo(deviceIndex, 0, axisID, position, isBlocking, ref errorCode);
        }
    }
    #endregion
}
