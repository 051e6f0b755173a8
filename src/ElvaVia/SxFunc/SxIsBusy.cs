/*
 * Returns whether one axis of the controller at Devices[deviceIndex] reads as not busy. The two
 * shorter overloads fill in device 0 and node 0, then forward to the full overload. The full
 * overload switches on DeviceType, asks the matching native library for a status flag, logs the
 * call, and returns true when that flag is zero. EtherCAT axes differ: they look the axis up in
 * the device's first motion list. From there they either query the native library or read the
 * cached process data of a slave axis.
 */
using System;
using ElvaVia.CMM;
using ElvaVia.cEIP;
using ElvaVia.RTEX;
using ElvaVia.MLink2;
using ElvaVia.MLink3;
using ElvaVia.SSCNET3;
using ElvaVia.EtherCAT;

namespace ElvaVia
{
	public static partial class ZalmeRex
	{
        /// <summary>
        /// 디바이스 카드가 하나 일 때, 사용하실 수 있습니다.
        /// </summary>
        /// <param name="axisID">Zero-based axis index</param>
        /// <param name="errorCode">한국어 / English 결과코드</param>
        public static bool SxIsBusy(int axisID, ref int errorCode)
        {
            // Fixes deviceIndex and nodeID at 0, so this only reaches the first entry of Devices.
            // nodeID matters only for the three slave device types below.
            return SxIsBusy(0, 0, axisID, ref errorCode);
        }

        /// <summary>
        /// 디바이스 카드를 두 장 이상 사용하는 경우 사용하실 수 있습니다.
        /// </summary>
        /// <param name="deviceIndex">사용할 디바이스 카드 Index</param>
        /// <param name="axisID">Zero-based axis index</param>
        /// <param name="errorCode">한국어 / English 결과코드</param>
        public static bool SxIsBusy(int deviceIndex, int axisID, ref int errorCode)
        {
            // nodeID is passed as 0, which is what the RT_Slave, ML2_Slave and ML3_Slave cases
            // then send to their native call.
            return SxIsBusy(deviceIndex, 0, axisID, ref errorCode);
        }

        /// <summary>
        /// 디바이스 카드를 두 장 이상 사용하는 경우 사용하실 수 있습니다.
        /// </summary>
        /// <param name="deviceIndex">사용할 디바이스 카드 Index</param>
        /// <param name="axisID">Zero-based axis index</param>
        /// <param name="errorCode">한국어 / English 결과코드</param>
        public static bool SxIsBusy(int deviceIndex, int nodeID, int axisID, ref int errorCode)
		{
			try
			{
				// Stays 0 for any DeviceType without a case, so such a device reports true with
				// errorCode unchanged. Each native call below writes it by ref.
				int isBusy = 0;

				switch (Devices[deviceIndex].DeviceType)
				{
					case DevType.cEIP:
						// For the non-EtherCAT types, the native call's return value becomes
						// errorCode and the flag it writes into isBusy decides the result. A
						// written 0 makes the method return true whatever errorCode is.
						errorCode = cEIP.SafeNativeMethods.cemSxIsDone(axisID, ref isBusy);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cemSxIsDone", string.Format("axisID : {0}. isDone : {1}", axisID, isBusy), errorCode, LogLevel.ALL));
                        break;
					case DevType.PCI_Pulse:
						errorCode = CMM.SafeNativeMethods.cmmSxIsDone(axisID, ref isBusy);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmmSxIsDone", string.Format("axisID : {0}. isDone : {1}", axisID, isBusy), errorCode, LogLevel.ALL));
						break;
					case DevType.RTEX:
						// RTEX, MLink3, SSCNET3 and MLink2 also pass the device's ID, and the
						// slave types further add nodeID. PCI_Pulse and cEIP pass only axisID.
						errorCode = RTEX.SafeNativeMethods.SxIsDone(Devices[deviceIndex].ID, axisID, ref isBusy);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxIsDone", string.Format("deviceID : {0}. axisID : {1}. isDone : {2}", Devices[deviceIndex].ID, axisID, isBusy), errorCode, LogLevel.ALL));
                        break;
					case DevType.MLink3:
						errorCode = MLink3.SafeNativeMethods.SxIsDone(Devices[deviceIndex].ID, axisID, ref isBusy);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxIsDone", string.Format("deviceID : {0}. axisID : {1}. isDone : {2}", Devices[deviceIndex].ID, axisID, isBusy), errorCode, LogLevel.ALL));
                        break;
					case DevType.SSCNET3:
						errorCode = SSCNET3.SafeNativeMethods.SxIsDone(Devices[deviceIndex].ID, axisID, ref isBusy);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxIsDone", string.Format("deviceID : {0}. axisID : {1}. isDone : {2}", Devices[deviceIndex].ID, axisID, isBusy), errorCode, LogLevel.ALL));
                        break;
					case DevType.MLink2:
						errorCode = MLink2.SafeNativeMethods.SxIsDone(Devices[deviceIndex].ID, axisID, ref isBusy);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxIsDone", string.Format("deviceID : {0}. axisID : {1}. isDone : {2}", Devices[deviceIndex].ID, axisID, isBusy), errorCode, LogLevel.ALL));
                        break;
					case DevType.EtherCAT:
                        {
                            byte isOp = 0;
                            // axisToIndex maps the axis number to its slot in the first motion
                            // list's axisList. An axisID it cannot resolve throws and lands in the
                            // catch, which returns false with errorCode -80000.
                            int idx = Devices[deviceIndex].motionList[0].axisToIndex[axisID];
                            Info_Axis axt = Devices[deviceIndex].motionList[0].axisList[idx];

						if (!axt.info.isSlave)
						{
							// A non-slave axis is queried natively, and the native call writes
							// errorCode by ref. The returned byte is inverted into isBusy: isOp 1
							// gives isBusy 0 and a true result, while any other value, such as 0,
							// gives isBusy 1 and false.
							isOp = EtherCAT.SafeNativeMethods.ecmSxSt_IsBusy(Devices[deviceIndex].ID, axisID, ref errorCode);
							isBusy = isOp == 1 ? 0 : 1;
						}
						else
						{
							// A slave axis is read from cached process data, so it is only read
							// while connected. connectState 0 returns false at once with -80100
							// and skips the log entry.
							if (axt.connectState == 0)
							{
								errorCode = -80100;// 해당 축은 현재 네트워크가 연결되어 있지 않습니다.
                                return false;
							}
							// Bit 10 of the status word becomes the flag: Status_Word 1591 (0x637)
							// shifts to 1, giving isBusy 1 and false, while 567 (0x237) gives 0
							// and true. errorCode is not written in this branch and keeps the
							// caller's value.
							isBusy = (axt.inPDO.Status_Word >> 10) & 1;

							if (isBusy == 1)		// SLAVE 축일 경우
							{
								// Each call that reads the bit as 1 writes 15 into the axis's
								// output Control_Word. A cleared bit leaves Control_Word
								// untouched.
								axt.outPDO.Control_Word = 15;
							}
						}


						// The logged flag is isBusy == 0, the same value the method returns, with
						// axisID logged under the netID label.
						Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecmSxSt_IsBusy", string.Format("netID : {0}. isBusy : {1}", axisID, (isBusy == 0)), errorCode, LogLevel.ALL));
                        break;
					}   //case DevType.EtherCAT:
					case DevType.RT_Slave:
                        errorCode = RTEX.SafeNativeMethods.PmSxIsDone(Devices[deviceIndex].ID, nodeID, axisID, ref isBusy);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmSxIsDone", string.Format("deviceID : {0}. nodeID : {1}. axisID : {2}. isDone : {3}", Devices[deviceIndex].ID, nodeID, axisID, isBusy), errorCode, LogLevel.ALL));
                        break;
					case DevType.ML2_Slave:
                        errorCode = MLink2.SafeNativeMethods.PmSxIsDone(Devices[deviceIndex].ID, nodeID, axisID, ref isBusy);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmSxIsDone", string.Format("deviceID : {0}. nodeID : {1}. axisID : {2}. isDone : {3}", Devices[deviceIndex].ID, nodeID, axisID, isBusy), errorCode, LogLevel.ALL));
                        break;
					case DevType.ML3_Slave:
                        errorCode = MLink3.SafeNativeMethods.PmSxIsDone(Devices[deviceIndex].ID, nodeID, axisID, ref isBusy);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmSxIsDone", string.Format("deviceID : {0}. nodeID : {1}. axisID : {2}. isDone : {3}", Devices[deviceIndex].ID, nodeID, axisID, isBusy), errorCode, LogLevel.ALL));
                        break;
                }
                // Only the flag decides the result; errorCode is not consulted here, so callers
                // check it separately.
                return isBusy == 0;
			}   //try
			catch (Exception e)
			{
                // Any exception thrown above is logged with its details and turned into false with
                // errorCode -80000.
                errorCode = -80000;
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "SxIsBusy", e));
                return false;
            }
		}	// public static bool SxIsBusy()
	}	//public static partial class ZalmeRex
}
