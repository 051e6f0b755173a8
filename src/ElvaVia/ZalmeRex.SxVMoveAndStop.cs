/*
 * Starts continuous velocity motion on one axis: the device type stored at Devices[deviceIndex]
 * picks the native library to call, and each command is logged with its resulting code. For most
 * device types the native call's return value becomes errorCode, while EtherCAT master axes have
 * the library write errorCode by reference. EtherCAT slave axes are driven directly by writing
 * output PDO fields in a fixed order. The method returns true only when errorCode ends as 0, and
 * an exception is logged and returned as false. The SxStop overloads below fill default arguments
 * and forward to a fuller overload.
 */
using System;
using System.Security.Cryptography;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Runtime.CompilerServices;
using ElvaVia;
using ElvaVia.cEIP;
using ElvaVia.CMM;
using ElvaVia.EtherCAT;
using ElvaVia.RTEX;
using ElvaVia.SSCNET3;
using ElvaVia.MLink2;
using ElvaVia.MLink3;

namespace ElvaVia {
    public static partial class ZalmeRex {
        
        ////////////////////////////////////////////////////////////////////////// Axis Motion
        public static bool SxVMoveStart(int deviceIndex, int nodeID, int axisID, int direction, ref int errorCode) {
            // errorCode is not reset before the switch, so for a device type that reaches the
            // default branch, the caller's incoming errorCode decides the result.
            try
            {
                switch(Devices[deviceIndex].DeviceType) {
                    case DevType.cEIP: {
                            // cEIP and PCI_Pulse calls take only the axis and direction, without
                            // the device ID that the other bus types pass.
                            errorCode = ElvaVia.cEIP.SafeNativeMethods.cemSxVMoveStart(axisID, direction);
                            Log.Add(new LogInfo(Devices[deviceIndex].Name,
                                "cemSxVMoveStart", String.Format("axisID : {0}. direction : {1}", axisID, direction), errorCode, LogLevel.CMD));
                        }
                        break;
                    case DevType.PCI_Pulse: {
                            errorCode = ElvaVia.CMM.SafeNativeMethods.cmmSxVMoveStart(axisID, direction);
                            Log.Add(new LogInfo(Devices[deviceIndex].Name,
                                "cmmSxVMoveStart", String.Format("axisID : {0}. direction : {1}", axisID, direction), errorCode, LogLevel.CMD));
                        }
                        break;
                    case DevType.RTEX: {
                            // RTEX, MLink3, SSCNET3 and MLink2 address the controller by
                            // Devices[deviceIndex].ID and take errorCode from the call's return
                            // value.
                            errorCode = ElvaVia.RTEX.SafeNativeMethods.SxVMoveStart(Devices[deviceIndex].ID, axisID, direction);
                            Log.Add(new LogInfo(Devices[deviceIndex].Name,
                                "SxVMoveStart", String.Format("deviceID : {0}. axisID : {1}. direction : {2}", devices[deviceIndex].ID, axisID, direction), errorCode, LogLevel.CMD));
                        }
                        break;
                    case DevType.MLink3: {
                            errorCode = ElvaVia.MLink3.SafeNativeMethods.SxVMoveStart(Devices[deviceIndex].ID, axisID, direction);
                            Log.Add(new LogInfo(Devices[deviceIndex].Name,
                                "SxVMoveStart", String.Format("deviceID : {0}. axisID : {1}. direction : {2}", devices[deviceIndex].ID, axisID, direction), errorCode, LogLevel.CMD));
                        }
                        break;
                    case DevType.SSCNET3: {
                            errorCode = ElvaVia.SSCNET3.SafeNativeMethods.SxVMoveStart(Devices[deviceIndex].ID, axisID, direction);
                            Log.Add(new LogInfo(Devices[deviceIndex].Name,
                                "SxVMoveStart", String.Format("deviceID : {0}. axisID : {1}. direction : {2}", devices[deviceIndex].ID, axisID, direction), errorCode, LogLevel.CMD));
                        }
                        break;
                    case DevType.MLink2: {
                            errorCode = ElvaVia.MLink2.SafeNativeMethods.SxVMoveStart(Devices[deviceIndex].ID, axisID, direction);
                            Log.Add(new LogInfo(Devices[deviceIndex].Name,
                                "SxVMoveStart", String.Format("deviceID : {0}. axisID : {1}. direction : {2}", devices[deviceIndex].ID, axisID, direction), errorCode, LogLevel.CMD));
                        }
                        break;
                    case DevType.EtherCAT: {
                            // axisToIndex turns axisID into a position in the first motion list's
                            // axisList; an axisID that the map cannot index throws and ends in the
                            // catch block, returning false.
                            int index = Devices[deviceIndex].motionList[0].axisToIndex[axisID];
                            Info_Axis axis = Devices[deviceIndex].motionList[0].axisList[index];
                            /////////////////////////////// master
                            if (!axis.info.isSlave)
                            {
                                // Master axes use the library's velocity-move call, which writes
                                // its result into errorCode.
                                ElvaVia.EtherCAT.SafeNativeMethods.ecmSxMot_VMoveStart(Devices[deviceIndex].ID, axisID, direction, ref errorCode);
                            }
                            /////////////////////////////// slave
                            else
                            {
                                ///// connect check
                                if (axis.connectState == 0) { errorCode = -80100; return false; }
                                
                                // An unconnected slave has already returned -80100 without
                                // logging; otherwise the shared slave Ix mode is switched off when
                                // it reads 1, before any PDO writes.
                                if (Device.Motion.IsSlaveIxMode == 1) Device.Motion.SetEcatSlaveIxMode(false);
                                
                                // The extra write to set operation mode 1 happens only when the
                                // drive's displayed mode differs from 1.
                                if(axis.inPDO.Modes_of_Operation_Display != 1)
                                {
                                    axis.outPDO.Modes_of_Operation = 1;
                                    axis.WriteOutPDO();
                                }
                                // Bit 4 (op) and bit 8 (hlt) are cleared and bit 6 (inc) is set;
                                // clearing bit 4 here means the later set makes it go from low to
                                // high.
                                axis.outPDO.Control_Word &= ~(1 << 4);//op//
                                axis.outPDO.Control_Word |= (1 << 6);  //inc
                                axis.outPDO.Control_Word &= ~(1 << 8);//hlt//
                                
                                // The target is a far endpoint in the requested direction, so the
                                // axis keeps moving until stopped; any direction other than 1
                                // moves negative. For ETS_MC02P the count is scaled by
                                // UnitDistance and cast to float, e.g. UnitDistance 1000 gives
                                // about 1147483 for direction 1.
                                if(axis.info.servoType == Item.ServoType.ETS_MC02P) {
                                	axis.outPDO.Target_Position = direction == 1 ? (float)(1147483467 / axis.UnitDistance) : (float)(-1147483647 / axis.UnitDistance);
                                } else {
                                	// Other servo types get plus or minus 2147483647, the
                                	// int.MaxValue magnitude, as a raw position.
                                	axis.outPDO.Target_Position = direction == 1 ? 2147483647 : -2147483647;
                                }                                
                                // The target and cleared bit 4 are written first, then after a 2
                                // ms pause bit 4 is set and written again, so the new target is in
                                // place before the bit rises.
                                axis.WriteOutPDO();
                                Thread.Sleep(2);
                                axis.outPDO.Control_Word |= (1 << 4);//op//
                                axis.WriteOutPDO();
                                // The slave path reports success without reading any drive status
                                // back.
                                errorCode = 0;
                            }
                            // One log entry covers both the master and slave paths.
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecmSxMot_VMoveStart", 
                                String.Format("netID : {0}. axisID : {1}. direction : {2}", devices[deviceIndex].ID, axisID, direction), errorCode, LogLevel.CMD));
                        }
                        break;
                    case DevType.RT_Slave: {
                            // RT_Slave, ML2_Slave and ML3_Slave also pass nodeID to address a node
                            // under the device.
                            errorCode = ElvaVia.RTEX.SafeNativeMethods.PmSxVMoveStart(Devices[deviceIndex].ID, nodeID, axisID, direction);
                            Log.Add(new LogInfo(Devices[deviceIndex].Name,
                                "PmSxVMoveStart", String.Format("deviceID : {0}. nodeID : {1}. axisID : {2}. direction : {3}",
                                devices[deviceIndex].ID, nodeID, axisID, direction), errorCode, LogLevel.CMD));
                        }
                        break;
                    case DevType.ML2_Slave: {
                            errorCode = ElvaVia.MLink2.SafeNativeMethods.PmSxVMoveStart(Devices[deviceIndex].ID, nodeID, axisID, direction);
                            Log.Add(new LogInfo(Devices[deviceIndex].Name,
                                "PmSxVMoveStart", String.Format("deviceID : {0}. nodeID : {1}. axisID : {2}. direction : {3}",
                                devices[deviceIndex].ID, nodeID, axisID, direction), errorCode, LogLevel.CMD));
                        }
                        break;
                    case DevType.ML3_Slave: {
                            errorCode = ElvaVia.MLink3.SafeNativeMethods.PmSxVMoveStart(Devices[deviceIndex].ID, nodeID, axisID, direction);
                            Log.Add(new LogInfo(Devices[deviceIndex].Name,
                                "PmSxVMoveStart", String.Format("deviceID : {0}. nodeID : {1}. axisID : {2}. direction : {3}",
                                devices[deviceIndex].ID, nodeID, axisID, direction), errorCode, LogLevel.CMD));
                        }
                        break;
                    // Unlisted device types make no call and log nothing.
                    default:
                        break;
                }
                return errorCode == 0;
            }
            catch (Exception e)
            {
                // The exception is logged under the name SxVMove rather than a native function
                // name.
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxVMove", e));
                return false;
            }
        }

        /// <summary>
        /// These overloads pass 0 for any omitted nodeID, isWaitComplete and isBlocking; this form
        /// also uses device index 0. All of them forward to the six-argument overload.
        /// </summary>
        public static bool SxStop(int axisID, ref int errorCode) { return SxStop(0, 0, axisID, 0, 0, ref errorCode); }
        public static bool SxStop(int deviceIndex, int axisID, ref int errorCode) { return SxStop(deviceIndex, 0, axisID, 0, 0, ref errorCode); }
        public static bool SxStop(int deviceIndex, int nodeID, int axisID, ref int errorCode) { return SxStop(deviceIndex, nodeID, axisID, 0, 0, ref errorCode); }
        /// <summary>
        /// This overload sets nodeID to 0 but keeps the caller's wait and blocking flags.
        /// </summary>
        public static bool SxStop(int deviceIndex, int axisID, int isWaitComplete, int isBlocking, ref int errorCode) { return SxStop(deviceIndex, 0, axisID, isWaitComplete, isBlocking, ref errorCode); }
        
    }
}
