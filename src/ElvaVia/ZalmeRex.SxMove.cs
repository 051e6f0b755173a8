/*
 * Moves one axis by a relative distance, picking the native library from the DeviceType of the
 * entry at deviceIndex. Most device types hand distance and isBlocking to one native call and log
 * its result code. EtherCAT axes not marked as slaves use the library's blocking or non-blocking
 * move. EtherCAT slave axes are driven by writing their output process data directly, optionally
 * followed by polling SxIsBusy. The short overloads forward default indices to SxMoveStart.
 */
using System;

namespace ElvaVia
{
    public static partial class ZalmeRex
    {
        /// <summary>
        /// Returns true only when errorCode ends at 0. A device type the switch does not list
        /// leaves errorCode as the caller passed it, and that value alone decides the result.
        /// </summary>
        public static bool SxMove(int deviceIndex, int nodeID, int axisID, double distance, int isBlocking, ref int errorCode)
        {
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.cEIP:
                        // The cEIP and PCI_Pulse calls address the axis by axisID alone, whereas
                        // the later cases also pass Devices[deviceIndex].ID.
                        errorCode = cEIP.SafeNativeMethods.cemSxMove(axisID, distance, isBlocking);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cemSxMove", $"axisID : {axisID}, distance : {distance}. isBlocking : {isBlocking}", errorCode, LogLevel.CMD));
                        break;

                    case DevType.PCI_Pulse:
                        errorCode = CMM.SafeNativeMethods.cmmSxMove(axisID, distance, isBlocking);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmmSxMove", $"axisID : {axisID}, distance : {distance}. isBlocking : {isBlocking}", errorCode, LogLevel.CMD));
                        break;

                    case DevType.RTEX:
                        errorCode = RTEX.SafeNativeMethods.SxMove(Devices[deviceIndex].ID, axisID, distance, isBlocking);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxMove", $"deviceID : {Devices[deviceIndex].ID}. axisID : {axisID}. distance : {distance}. isBlocking : {isBlocking}", errorCode, LogLevel.CMD));
                        break;

                    case DevType.MLink3:
                        errorCode = MLink3.SafeNativeMethods.SxMove(Devices[deviceIndex].ID, axisID, distance, isBlocking);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxMove", $"deviceID : {Devices[deviceIndex].ID}. axisID : {axisID}. distance : {distance}. isBlocking : {isBlocking}", errorCode, LogLevel.CMD));
                        break;

                    case DevType.SSCNET3:
                        errorCode = SSCNET3.SafeNativeMethods.SxMove(Devices[deviceIndex].ID, axisID, distance, isBlocking);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxMove", $"deviceID : {Devices[deviceIndex].ID}. axisID : {axisID}. distance : {distance}. isBlocking : {isBlocking}", errorCode, LogLevel.CMD));
                        break;

                    case DevType.MLink2:
                        errorCode = MLink2.SafeNativeMethods.SxMove(Devices[deviceIndex].ID, axisID, distance, isBlocking);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxMove", $"deviceID : {Devices[deviceIndex].ID}. axisID : {axisID}. distance : {distance}. isBlocking : {isBlocking}", errorCode, LogLevel.CMD));
                        break;

                    case DevType.EtherCAT:
                        // Only the device's first motion list is used. An axis ID with no entry in
                        // axisToIndex raises an exception, which the catch below turns into false.
                        int axisIndex = Devices[deviceIndex].motionList[0].axisToIndex[axisID];
                        Info_Axis ax = Devices[deviceIndex].motionList[0].axisList[axisIndex];
                        // Only isBlocking equal to 1 selects the blocking call, so any other
                        // value, such as 2, starts a non-blocking move; the library fills
                        // errorCode by ref.
                        if (ax.info.isSlave == false)
                        {
                            if (isBlocking == 1)
                            {
                                EtherCAT.SafeNativeMethods.ecmSxMot_Move(Devices[deviceIndex].ID, axisID, distance, ref errorCode);
                                Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecmSxMot_Move", $"netID : {Devices[deviceIndex].ID}. axisID : {axisID}. distance : {distance}", errorCode, LogLevel.CMD));
                            }
                            else
                            {
                                EtherCAT.SafeNativeMethods.ecmSxMot_Move_NB(Devices[deviceIndex].ID, axisID, distance, ref errorCode);
                                Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecmSxMot_Move_NB", $"netID : {Devices[deviceIndex].ID}. axisID : {axisID}. distance : {distance}", errorCode, LogLevel.CMD));
                            }
                        }
                        else
                        {
                            // An unconnected slave axis fails at once with a fixed code and no PDO
                            // write; the slave path writes no log entry.
                            if (ax.connectState == 0)
                            {
                                errorCode = -80100;
                                return false;
                            }

                            if (Device.Motion.IsSlaveIxMode == 1)
                                Device.Motion.SetEcatSlaveIxMode(false);

                            dynamic inPDO = ax.inPDO;
                            dynamic outPDO;
                            // Mode 1 is written only when the displayed mode differs; under the
                            // CiA 402 profile these object names follow, 1 is profile position
                            // mode.
                            if (inPDO.Modes_of_Operation_Display != 1)
                            {
                                outPDO = ax.outPDO;
                                outPDO.Modes_of_Operation = 1;
                                ax.WriteOutPDO();
                            }

                            outPDO = ax.outPDO;
                            // Bit 4 (value 16) is cleared so that setting it again later forms a
                            // 0-to-1 change; bit 8 (value 256) is cleared next.
                            outPDO.Control_Word &= ~(1 << 4);

                            outPDO = ax.outPDO;
                            outPDO.Control_Word &= ~(1 << 8);


                            outPDO = ax.outPDO;
                            // Bit 6 (value 64) is set here, while SxMoveTo clears it; under CiA
                            // 402 it marks the target as relative, matching a move by distance.
                            outPDO.Control_Word |= (1 << 6);
                            switch (ax.info.servoType)
                            {
                                case Item.ServoType.ETS_MC02P:
                                    ax.outPDO.Target_Position = (float)distance;
                                    break;
                                default:
                                    // The distance is truncated toward zero, so 12.7 becomes 12
                                    // and -3.9 becomes -3.
                                    ax.outPDO.Target_Position = (int)distance;
                                    break;
                            }

                            // This write carries the target with bit 4 still clear; the 2 ms pause
                            // separates it from the write that raises bit 4.
                            ax.WriteOutPDO();
                            System.Threading.Thread.Sleep(2);

                            outPDO = ax.outPDO;
                            outPDO.Control_Word |= (1 << 4);
                            ax.WriteOutPDO();
                            // No native call reports a code on this path, so errorCode is set to
                            // 0; in blocking mode SxIsBusy may still overwrite it through its ref
                            // argument.
                            errorCode = 0;

                            // 대기 모드: 드라이브가 목표 위치 도달을 알릴 때까지 기다린다 / blocking: wait until the drive reports the target reached
                            if (isBlocking == 1)
                            {
                                // Each pass waits 1 ms and refreshes the input PDO before SxIsBusy
                                // is asked; there is no time limit.
                                do
                                {
                                    System.Threading.Thread.Sleep(1);
                                    ax.ReadInPDO();
                                } while (SxIsBusy(deviceIndex, nodeID, axisID, ref errorCode));
                            }
                        }
                        break;

                    case DevType.RT_Slave:
                        // The slave device types are the only ones that pass nodeID to the native
                        // call.
                        errorCode = RTEX.SafeNativeMethods.PmSxMove(Devices[deviceIndex].ID, nodeID, axisID, distance, isBlocking);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmSxMove", $"deviceID : {Devices[deviceIndex].ID}. nodeID : {nodeID}. axisID : {axisID}. distance : {distance}. isBlocking : {isBlocking}", errorCode, LogLevel.CMD));
                        break;
                    case DevType.ML2_Slave:
                        errorCode = MLink2.SafeNativeMethods.PmSxMove(Devices[deviceIndex].ID, nodeID, axisID, distance, isBlocking);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmSxMove", $"deviceID : {Devices[deviceIndex].ID}. nodeID : {nodeID}. axisID : {axisID}. distance : {distance}. isBlocking : {isBlocking}", errorCode, LogLevel.CMD));
                        break;
                    case DevType.ML3_Slave:
                        errorCode = MLink3.SafeNativeMethods.PmSxMove(Devices[deviceIndex].ID, nodeID, axisID, distance, isBlocking);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmSxMove", $"deviceID : {Devices[deviceIndex].ID}. nodeID : {nodeID}. axisID : {axisID}. distance : {distance}. isBlocking : {isBlocking}", errorCode, LogLevel.CMD));
                        break;
                }
                return errorCode == 0;
            }
            catch (Exception ex)
            {
                // Any exception is logged against the device name and reported as false, with
                // errorCode left as it stood.
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxMove", ex));
                return false;
            }
        }

        /// <summary>
        /// Forwards with device index 0 and 0 for the second argument.
        /// </summary>
        public static bool SxMoveStart(int axisID, double distance, ref int errorCode)
        {
            return SxMoveStart(0, 0, axisID, distance, ref errorCode);
        }

        public static bool SxMoveStart(int deviceIndex, int axisID, double distance, ref int errorCode)
        {
            return SxMoveStart(deviceIndex, 0, axisID, distance, ref errorCode);
        }
    }
}
