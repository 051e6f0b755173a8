/*
 * Moves one axis to an absolute position, picking the native library from the DeviceType of the
 * entry at deviceIndex. Non-EtherCAT types pass position and isBlocking to one native call and log
 * its result code. EtherCAT axes not marked as slaves use the library's blocking or non-blocking
 * MoveTo. EtherCAT slave axes get their target and control bits written straight into output
 * process data, optionally followed by polling SxIsBusy until the drive is idle. Two overloads
 * forward default indices to SxMoveToStart.
 */
using System;
using System.Threading;

namespace ElvaVia
{
    /// <summary>
    /// ZalmeRex(Welredex System) ภpคvค่
    /// </summary>
    public static partial class ZalmeRex
    {
        #region สx

        /// <summary>
        /// สxจฎwฆ์m
        /// </summary>
        /// <param name="deviceIndex">deviceIndex</param>
        /// <param name="nodeID">nodeID</param>
        /// <param name="axisID">axisID</param>
        /// <param name="position">position</param>
        /// <param name="isBlocking">0==NonBlock. Exam : SxMoveTo(nodeID, 1, targetPosition, 0 )</param>
        /// <param name="errorCode">errorCode</param>
        /// <returns>error</returns>
        static public bool SxMoveTo(int deviceIndex, int nodeID, int axisID, double position, int isBlocking,ref int errorCode)
        {
            try
            {
                // Device types not listed fall through with errorCode unchanged, so the caller's
                // incoming value decides the returned bool.
                switch (devices[deviceIndex].DeviceType)
                {
                    case DevType.cEIP:
                        errorCode = cEIP.SafeNativeMethods.
                            cemSxMoveTo(axisID, position, isBlocking);
                        Log.Add(new LogInfo(devices[deviceIndex].Name, "cemSxMoveTo",
                            string.Format("axisID : {0}. position : {1}. isBlocking : {2}",
                             axisID, position, isBlocking), errorCode, LogLevel.CMD));
                        break;
                    case DevType.PCI_Pulse:
                        errorCode = CMM.SafeNativeMethods.cmmSxMoveTo(axisID, position, isBlocking);

                        Log.Add(new LogInfo(devices[deviceIndex].Name, "cmmSxMoveTo",
                            string.Format("axisID : {0}. position : {1}. isBlocking : {2}",
                             axisID, position, isBlocking), errorCode, LogLevel.CMD));
                        break;
                    case DevType.RTEX:
                        // From here on, each native call also receives devices[deviceIndex].ID in
                        // addition to the axis, unlike the cEIP and PCI_Pulse calls above.
                        errorCode = RTEX.SafeNativeMethods.SxMoveTo(devices[deviceIndex].ID, axisID, position, isBlocking);
                        Log.Add(new LogInfo(devices[deviceIndex].Name, "SxMoveTo",
                            string.Format("deviceID : {0}. axisID : {1}. position : {2}. isBlocking : {3}",
                            devices[deviceIndex].ID, axisID, position, isBlocking), errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink3:
                        errorCode = MLink3.SafeNativeMethods.SxMoveTo(devices[deviceIndex].ID, axisID, position, isBlocking);
                        Log.Add(new LogInfo(devices[deviceIndex].Name, "SxMoveTo",
                            string.Format("deviceID : {0}. axisID : {1}. position : {2}. isBlocking : {3}",
                            devices[deviceIndex].ID, axisID, position, isBlocking), errorCode, LogLevel.CMD));
                        break;
                    case DevType.SSCNET3:
                        errorCode = SSCNET3.SafeNativeMethods.SxMoveTo(devices[deviceIndex].ID, axisID, position, isBlocking);
                        Log.Add(new LogInfo(devices[deviceIndex].Name, "SxMoveTo",
                            string.Format("deviceID : {0}. axisID : {1}. position : {2}. isBlocking : {3}",
                            devices[deviceIndex].ID, axisID, position, isBlocking), errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink2:
                        errorCode = MLink2.SafeNativeMethods.SxMoveTo(devices[deviceIndex].ID, axisID, position, isBlocking);
                        Log.Add(new LogInfo(devices[deviceIndex].Name, "SxMoveTo",
                            string.Format("deviceID : {0}. axisID : {1}. position : {2}. isBlocking : {3}",
                            devices[deviceIndex].ID, axisID, position, isBlocking), errorCode, LogLevel.CMD));
                        break;
                    case DevType.EtherCAT:

                        // Only the first motion list is consulted. An axis ID missing from
                        // axisToIndex throws, and the catch block returns false.
                        int axisIndex = devices[deviceIndex].motionList[0].axisToIndex[axisID];
                        var axis = devices[deviceIndex].motionList[0].axisList[axisIndex];

                        if (!axis.info.isSlave)
                        {
                            // Only isBlocking equal to 1 waits inside the library; 0 or any other
                            // value takes the _NB call. The library writes errorCode through its
                            // ref argument.
                            if (isBlocking == 1)
                            {
                                EtherCAT.SafeNativeMethods.ecmSxMot_MoveTo
                                    (devices[deviceIndex].ID, axisID, position, ref errorCode);
                                Log.Add(new LogInfo(devices[deviceIndex].Name, "ecmSxMot_MoveTo",
                                    string.Format("netID : {0}. axisID : {1}. position : {2}",
                                    devices[deviceIndex].ID, axisID, position), errorCode, LogLevel.CMD));
                            }
                            else
                            {
                                EtherCAT.SafeNativeMethods.ecmSxMot_MoveTo_NB
                                    (devices[deviceIndex].ID, axisID, position, ref errorCode);
                                Log.Add(new LogInfo(devices[deviceIndex].Name, "ecmSxMot_MoveTo_NB",
                                    string.Format("netID : {0}. axisID : {1}. position : {2}",
                                    devices[deviceIndex].ID, axisID, position), errorCode, LogLevel.CMD));
                            }
                        }
                        else
                        {
                            // An unconnected slave axis returns false with a fixed code before any
                            // PDO is written, and no log entry is made.
                            if (axis.connectState == 0)
                            {
                                errorCode = -80100;
                                return false;
                            }

                            // The slave Ix mode flag is switched off when it reads 1, before the
                            // axis is commanded through its own PDOs.
                            if (Device.Motion.IsSlaveIxMode == 1)
                                Device.Motion.SetEcatSlaveIxMode(false);

                            // Mode 1, which is profile position under the CiA 402 names these
                            // objects follow, is written only when the drive displays another
                            // mode.
                            if (axis.inPDO.Modes_of_Operation_Display != 1)
                            {
                                axis.outPDO.Modes_of_Operation = 1;
                                axis.WriteOutPDO();
                            }

                            // ETS_MC02P takes a float target. Other servos get an int truncated
                            // toward zero, so 100.9 becomes 100 and -0.5 becomes 0.
                            if (axis.info.servoType == Item.ServoType.ETS_MC02P)
                                axis.outPDO.Target_Position = (float)position;
                            else
                                axis.outPDO.Target_Position = (int)position;
                            // The mask -17 equals ~16 and clears bit 4, so a word of 95 becomes
                            // 79. Likewise, -65 clears bit 6, which marks an absolute target under
                            // CiA 402 (SxMove sets it instead), and -257 clears bit 8.
                            axis.outPDO.Control_Word &= -17;
                            axis.outPDO.Control_Word &= -65;
                            axis.outPDO.Control_Word &= -257;
                            // The target and the cleared bits leave in one write. The 2 ms pause
                            // keeps it apart from the next write, so bit 4 is seen low before it
                            // goes high.
                            axis.WriteOutPDO();
                            Thread.Sleep(2);
                            // Raising bit 4 from 0 to 1 is the step that hands the new target to
                            // the drive.
                            axis.outPDO.Control_Word |= 16;
                            axis.WriteOutPDO();
                            // No native call reports a code on this path, so errorCode starts at
                            // 0; SxIsBusy may replace it while blocking.
                            errorCode = 0;

                            // 대기 모드: 드라이브가 목표 위치 도달을 알릴 때까지 기다린다 / blocking: wait until the drive reports the target reached
                            if (isBlocking == 1)
                            {
                                // Each pass sleeps 1 ms and refreshes the input PDO so SxIsBusy
                                // reads current status. The loop has no timeout.
                                do
                                {
                                    Thread.Sleep(1);
                                    axis.ReadInPDO();
                                } while (SxIsBusy(deviceIndex, nodeID, axisID, ref errorCode));
                            }

                            // Logged after any wait, so errorCode here includes what SxIsBusy
                            // reported; the entry is written for both blocking and non-blocking
                            // slave moves.
                            Log.Add(new LogInfo(devices[deviceIndex].Name, "ecmSxMot_MoveTo",
                                string.Format("netID : {0}. axisID : {1}. position : {2}",
                                devices[deviceIndex].ID, axisID, position), errorCode, LogLevel.CMD));
                        }

                        break;
                    case DevType.RT_Slave:
                        // Only the slave device types forward nodeID to the native call.
                        errorCode = RTEX.SafeNativeMethods.PmSxMoveTo(devices[deviceIndex].ID, nodeID, axisID, position, isBlocking);
                        Log.Add(new LogInfo(devices[deviceIndex].Name, "SxMoveTo",
                            string.Format("deviceID : {0}. axisID : {1}. position : {2}. isBlocking : {3}",
                            devices[deviceIndex].ID, axisID, position, isBlocking), errorCode, LogLevel.CMD));
                        break;
                    case DevType.ML2_Slave:
                        errorCode = MLink2.SafeNativeMethods.
                            PmSxMoveTo(devices[deviceIndex].ID, nodeID, axisID, position, isBlocking);
                        Log.Add(new LogInfo(devices[deviceIndex].Name, "SxMoveTo",
                            string.Format("deviceID : {0}. axisID : {1}. position : {2}. isBlocking : {3}",
                            devices[deviceIndex].ID, axisID, position, isBlocking), errorCode, LogLevel.CMD));
                        break;
                    case DevType.ML3_Slave:
                        errorCode = MLink3.SafeNativeMethods.
                            PmSxMoveTo(devices[deviceIndex].ID, nodeID, axisID, position, isBlocking);
                        Log.Add(new LogInfo(devices[deviceIndex].Name, "SxMoveTo",
                            string.Format("deviceID : {0}. axisID : {1}. position : {2}. isBlocking : {3}",
                            devices[deviceIndex].ID, axisID, position, isBlocking), errorCode, LogLevel.CMD));
                        break;
                }
                // True only when the final errorCode is 0.
                return errorCode == 0;
            }
            catch (System.Exception error)
            {
                // Any exception is logged with the device name and turned into false; errorCode
                // keeps whatever value it held.
                Log.Add(new LogInfo(devices[deviceIndex].Name, "SxMoveTo", error));
                return false;
            }


        }

        /// <summary>
        /// Forwards with device index 0 and 0 for the second argument.
        /// </summary>
        static public bool SxMoveToStart(int axisID, double position, ref int errorCode)
        {
            return SxMoveToStart(0, 0, axisID, position, ref errorCode);
        }

        /// <summary>
        /// Keeps the given device index and passes 0 for the second argument.
        /// </summary>
        static public bool SxMoveToStart(int deviceIndex, int axisID, double position, ref int errorCode)
        {
            return SxMoveToStart(deviceIndex, 0, axisID, position, ref errorCode);
        }

        #endregion
    }
}
