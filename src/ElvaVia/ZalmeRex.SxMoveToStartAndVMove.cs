/*
 * Sends a single-axis move-to-position command to the motion device described by
 * Devices[deviceIndex]. It picks the native library from the device's DeviceType and logs each
 * native call with its arguments and result through Log.Add. For most device types this is one
 * call plus one log line. EtherCAT axes marked as slaves are driven directly by writing their
 * output PDO instead. The result comes back both in the ref errorCode and as a bool that is true
 * only when errorCode ends as 0, while the SxVMoveStart overloads fill in default device and node
 * numbers and forward to a fuller overload.
 */
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using ElvaVia.CMM;
using ElvaVia.cEIP;
using ElvaVia.RTEX;
using ElvaVia.EtherCAT;
using ElvaVia.MLink2;
using ElvaVia.MLink3;
using ElvaVia.SSCNET3;

namespace ElvaVia
{
    public static partial class ZalmeRex
    {
        #region property

        #endregion

        #region move
        /// <summary>
        /// 여러 디바이스의 특정 축에 지정된 위치를 향한 이동명령.
        /// </summary>
        /// <param name="deviceIndex">제어할 디바이스 번호 (Devices[deviceIndex])</param>
        /// <param name="nodeID">추가 노드 번호. 일반적으로는 0을 입력. 슬레이브의 경우에만 입력.</param>
        /// <param name="axisID">Device 항목에 있는 ID. 이동할 축.</param>
        /// <param name="position">위치. Position 또는 Count를 단위로 함</param>
        /// <param name="errorCode">에러 코드</param>
        /// <returns>성공 여부</returns>
        public static bool SxMoveToStart(int deviceIndex, int nodeID, int axisID, double position, ref int errorCode)
        {
            // Any exception, such as an axisID missing from the EtherCAT axisToIndex lookup, is
            // logged under the device name and turned into false.
            try
            {
                // If the DeviceType has no case here, errorCode stays as the caller passed it, so
                // the return value depends on the caller's initial value.
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.cEIP:
                        {
                            // The cEIP and PCI_Pulse libraries take only the axis, not the device
                            // ID, and nodeID is ignored for them.
                            errorCode = cEIP.SafeNativeMethods.cemSxMoveToStart(axisID, position);
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "cemSxMoveToStart", string.Format("axisID : {0}. Position : {1}", axisID, position), errorCode, LogLevel.CMD));
                        }
                        break;
                    case DevType.PCI_Pulse:
                        {
                            errorCode = CMM.SafeNativeMethods.cmmSxMoveToStart(axisID, position);
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmmSxMoveToStart", string.Format("axisID : {0}. Position : {1}", axisID, position), errorCode, LogLevel.CMD));
                        }
                        break;
                    case DevType.RTEX:
                        {
                            // RTEX, MLink3, SSCNET3 and MLink2 pass the device's ID ahead of the
                            // axis and return the error code directly. nodeID is unused for these
                            // types.
                            errorCode = RTEX.SafeNativeMethods.SxMoveToStart(Devices[deviceIndex].ID, axisID, position);
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxMoveToStart", string.Format("deviceID : {0}. axisID : {1}. Position : {2}", devices[deviceIndex].ID, axisID, position), errorCode, LogLevel.CMD));
                        }
                        break;
                    case DevType.MLink3:
                        {
                            errorCode = MLink3.SafeNativeMethods.SxMoveToStart(Devices[deviceIndex].ID, axisID, position);
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxMoveToStart", string.Format("deviceID : {0}. axisID : {1}. Position : {2}", devices[deviceIndex].ID, axisID, position), errorCode, LogLevel.CMD));
                        }
                        break;
                    case DevType.SSCNET3:
                        {
                            errorCode = SSCNET3.SafeNativeMethods.SxMoveToStart(Devices[deviceIndex].ID, axisID, position);
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxMoveToStart", string.Format("deviceID : {0}. axisID : {1}. Position : {2}", devices[deviceIndex].ID, axisID, position), errorCode, LogLevel.CMD));
                        }
                        break;
                    case DevType.MLink2:
                        {
                            errorCode = ElvaVia.MLink2.SafeNativeMethods.SxMoveToStart(Devices[deviceIndex].ID, axisID, position);
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxMoveToStart", string.Format("deviceID : {0}. axisID : {1}. Position : {2}", devices[deviceIndex].ID, axisID, position), errorCode, LogLevel.CMD));
                        }
                        break;
                    case DevType.EtherCAT:
                        {
                            // Only the first motion entry is searched, and axisToIndex converts
                            // the axis ID into a position in its axisList.
                            Info_Axis ax = Devices[deviceIndex].motionList[0].axisList[Devices[deviceIndex].motionList[0].axisToIndex[axisID]];
                            if(!ax.info.isSlave)
                            {
                                // The native call reports its result through errorCode by
                                // reference rather than as a return value.
                                ElvaVia.EtherCAT.SafeNativeMethods.ecmSxMot_MoveToStart(Devices[deviceIndex].ID, axisID, position, ref errorCode);
                            }
                            else
                            {
                                // A slave axis with connectState 0 fails at once with a fixed
                                // error code. It returns before the log call below, so this
                                // failure is not logged.
                                if(ax.connectState == 0)
                                {
                                    errorCode = -80100;
                                    return false;
                                }
                                // Turns off slave Ix mode before a position move when that mode is
                                // set to 1.
                                if(Device.Motion.IsSlaveIxMode == 1)
                                    Device.Motion.SetEcatSlaveIxMode(false);
                                // Mode 1 of the CiA 402 Modes_of_Operation object is profile
                                // position. The mode is written only when the drive does not
                                // already report it.
                                if((((dynamic)ax.inPDO).Modes_of_Operation_Display) != 1)
                                {
                                    ((dynamic)ax.outPDO).Modes_of_Operation = 1;
                                    ax.WriteOutPDO();
                                }
                                ((dynamic)ax.outPDO).Control_Word &= ~(1 << 4);
                                ((dynamic)ax.outPDO).Control_Word &= ~(1 << 6);
                                ((dynamic)ax.outPDO).Control_Word &= ~(1 << 8);
                                // By this point control word bit 4 (new set-point), bit 6
                                // (relative) and bit 8 (halt) are cleared, so the target is taken
                                // as absolute and no halt is requested. ETS_MC02P takes the target
                                // as a float, while other drives take an int, and that cast
                                // truncates toward zero: 12.7 becomes 12 and -3.9 becomes -3.
                                if(ax.info.servoType == Item.ServoType.ETS_MC02P)
                                    ((dynamic)ax.outPDO).Target_Position = (float)position;
                                else
                                    ((dynamic)ax.outPDO).Target_Position = (int)position;
                                // The target is sent while bit 4 is still low, which lets the next
                                // write form a rising edge on bit 4.
                                ax.WriteOutPDO();
                                // The 2 ms pause keeps the low and high states of bit 4 apart in
                                // time so the drive sees the edge that starts the move.
                                System.Threading.Thread.Sleep(2);
                                ((dynamic)ax.outPDO).Control_Word |= 1 << 4;
                                ax.WriteOutPDO();
                                // This path gets no error report back from the drive, so success
                                // is set once the writes are issued.
                                errorCode = 0;
                            }
                            // Both the native and the PDO paths are logged here under the native
                            // function's name.
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecmSxMot_MoveToStart", string.Format("netID : {0}. axisID : {1}. Position : {2}", devices[deviceIndex].ID, axisID, position), errorCode, LogLevel.CMD));
                        }
                        break;
                    case DevType.ML2_Slave:
                        {
                            // Only the slave device types pass nodeID, placed between the device
                            // ID and the axis.
                            errorCode = ElvaVia.MLink2.SafeNativeMethods.PmSxMoveToStart(Devices[deviceIndex].ID, nodeID, axisID, position);
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmSxMoveToStart", string.Format("deviceID : {0}. nodeID : {1}. axisID : {2}. position : {3}", Devices[deviceIndex].ID, nodeID, axisID, position), errorCode, LogLevel.CMD));
                        }
                        break;
                    case DevType.RT_Slave:
                        {
                            errorCode = ElvaVia.RTEX.SafeNativeMethods.PmSxMoveToStart(Devices[deviceIndex].ID, nodeID, axisID, position);
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmSxMoveToStart", string.Format("deviceID : {0}. nodeID : {1}. axisID : {2}. position : {3}", Devices[deviceIndex].ID, nodeID, axisID, position), errorCode, LogLevel.CMD));
                        }
                        break;
                    case DevType.ML3_Slave:
                        {
                            errorCode = ElvaVia.MLink3.SafeNativeMethods.PmSxMoveToStart(Devices[deviceIndex].ID, nodeID, axisID, position);
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmSxMoveToStart", string.Format("deviceID : {0}. nodeID : {1}. axisID : {2}. position : {3}", Devices[deviceIndex].ID, nodeID, axisID, position), errorCode, LogLevel.CMD));
                        }
                        break;
                }
                return errorCode == 0;
            }
            catch (Exception ex)
            {
                // The exception log names the entry point rather than the per-library function
                // that was called.
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxMoveToStart", ex));
                return false;
            }
        }


        /// <summary>
        /// 특정 축의 특정 방향으로 지속적인 이동 시작
        /// </summary>
        /// <param name="axisID">Device 항목에 있는 ID. 이동할 축.</param>
        /// <param name="direction">1은 정방향 가속. 0은 감속 정지. -1은 역방향 가속</param>
        /// <param name="errorCode">에러 코드</param>
        /// <returns>성공 여부</returns>
        public static bool SxVMoveStart(int axisID, int direction, ref int errorCode)
        {
            // Uses device index 0 and node 0, which suits a single-device setup.
            return SxVMoveStart(0, 0, axisID, direction, ref errorCode);
        }

        /// <summary>
        /// 특정 축의 특정 방향으로 지속적인 이동 시작
        /// </summary>
        /// <param name="deviceIndex">제어할 디바이스 번호 (Devices[deviceIndex])</param>
        /// <param name="axisID">Device 항목에 있는 ID. 이동할 축.</param>
        /// <param name="direction">1은 정방향 가속. 0은 감속 정지. -1은 역방향 가속</param>
        /// <param name="errorCode">에러 코드</param>
        /// <returns>성공 여부</returns>
        public static bool SxVMoveStart(int deviceIndex, int axisID, int direction, ref int errorCode)
        {
            // Fixes nodeID at 0, the usual value for non-slave devices per the parameter notes.
            return SxVMoveStart(deviceIndex, 0, axisID, direction, ref errorCode);
        }
        #endregion move

    }
}
