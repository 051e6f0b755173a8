/*
 * Reads the axis drive's input-signal word from whichever motion backend `deviceType` selects,
 * logs each native call with its return code, and returns the `mioState` field. Most backends
 * write the field directly through a by-ref native read. EtherCAT builds the word bit by bit, from
 * the flag and DI words on a master or from the process-data input on a slave. When an exception
 * occurs it is logged and the last stored value is returned.
 */
using System;

namespace ElvaVia
{
    public partial class Info_Axis : IDisposable
    {
        /// <summary>
        /// 驅動器輸入訊號狀態 : Sensor訊號數值
        /// </summary>
        public int MioState
        {
            get
            {
                try
                {
                    // Holds the native return code for the log only; it is not checked. The
                    // EtherCAT calls fill it through a ref argument instead of returning it.
                    int re = 0;
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            // The native call writes straight into the `mioState` field by ref, so
                            // the value returned later is whatever this call stored.
                            re = ElvaVia.CMM.SafeNativeMethods.cmmStReadMioStatuses(ID, ref mioState);
                            Log.Add(new LogInfo(axisName, "cmmStReadMioStatuses", string.Format("mioState = {0}", mioState), re));
                            break;
                        case DevType.cEIP:
                            re = ElvaVia.cEIP.SafeNativeMethods.cemStReadMioStatuses(ID, ref mioState);
                            Log.Add(new LogInfo(axisName, "cemStReadMioStatuses", string.Format("mioState = {0}", mioState), re));
                            break;
                        case DevType.RTEX:
                            // Network backends take the controller id from `motInfo.ID` as well as
                            // this axis's own `ID`.
                            re = ElvaVia.RTEX.SafeNativeMethods.StReadMioStatuses(motInfo.ID, ID, ref mioState);
                            Log.Add(new LogInfo(axisName, "StReadMioStatuses", string.Format("deviceID = {0}. mioState = {1}", motInfo.ID, mioState), re));
                            break;
                        case DevType.MLink3:
                            re = ElvaVia.MLink3.SafeNativeMethods.StReadMioStatuses(motInfo.ID, ID, ref mioState);
                            Log.Add(new LogInfo(axisName, "StReadMioStatuses", string.Format("deviceID = {0}. mioState = {1}", motInfo.ID, mioState), re));
                            break;
                        case DevType.SSCNET3:
                            re = ElvaVia.SSCNET3.SafeNativeMethods.StReadMioStatuses(motInfo.ID, ID, ref mioState);
                            Log.Add(new LogInfo(axisName, "StReadMioStatuses", string.Format("deviceID = {0}. mioState = {1}", motInfo.ID, mioState), re));
                            break;
                        case DevType.MLink2:
                            re = ElvaVia.MLink2.SafeNativeMethods.StReadMioStatuses(motInfo.ID, ID, ref mioState);
                            Log.Add(new LogInfo(axisName, "StReadMioStatuses", string.Format("deviceID = {0}. mioState = {1}", motInfo.ID, mioState), re));
                            break;
                        case DevType.EtherCAT:
                            // The master path sets or clears only bits 0 to 22 and never zeroes
                            // the word first, so bits 23 and above keep their previous value.
                            if (!info.isSlave)  //主機
                            {
                                // The flag word comes back as the return value, and the status
                                // code is written into `re`.
                                MotFlag.word = ElvaVia.EtherCAT.SafeNativeMethods.ecmSxSt_GetFlags(motInfo.ID, ID, ref re);
                                Log.Add(new LogInfo(axisName, "ecmSxSt_GetFlags", string.Format("netID = {0}. MotFlag = {1}", motInfo.ID, MotFlag.word), re));
                                // Copies the low 15 flag bits one at a time into bits 0 to 14. For
                                // example, a flag word of 0x5 sets bits 0 and 2 and clears bits 1
                                // and 3 to 14.
                                for (int i = 0; i < 15; i++)
                                {
                                    if ((MotFlag.word >> i & 1) == 1)
                                    { mioState |= (1 << i); }
                                    else
                                    { mioState &= ~(1 << i); }
                                }
                                DI.word = ElvaVia.EtherCAT.SafeNativeMethods.ecmSxSt_GetDI(motInfo.ID, ID, ref re);
                                Log.Add(new LogInfo(axisName, "ecmSxSt_GetDI", string.Format("netID = {0}. DI = {1}", motInfo.ID, DI.word), re));
                                // DI bit i lands in bit i+15; because + binds tighter than <<, the
                                // shift is by (i + 15). For example, DI bit 2 becomes bit 17.
                                for (int i = 0; i < 8; i++)
                                {
                                    if ((DI.word >> i & 1) == 1)
                                    { mioState |= (1 << i + 15); }
                                    else
                                    { mioState &= ~(1 << i + 15); }
                                }
                            }
                            else
                            {
                                // For a CMC servo, breaking here leaves `mioState` untouched, so
                                // the previous reading is returned.
                                if (info.servoType == Item.ServoType.CMC) // slave
                                {
                                    break;
                                }
                                // While `connectState` is 0, no update is made and the last stored
                                // value is returned.
                                if (connectState == 0)
                                {
                                    break;
                                }

                                // The slave path rebuilds the word from zero, so only the mapped
                                // bits can be set. The mapping is input bit 0→0, 1→3, 2→15, 3→16,
                                // 4→17, 9→18, and 16→2. For example, `Digital_Input` 0x10002 gives
                                // 0xC.
                                mioState = 0;
                                mioState |= (int)(inPDO.Digital_Input & 1);
                                mioState |= (int)((inPDO.Digital_Input >> 1 & 1) << 3);
                                mioState |= (int)((inPDO.Digital_Input >> 2 & 1) << 15);
                                mioState |= (int)((inPDO.Digital_Input >> 3 & 1) << 16);
                                mioState |= (int)((inPDO.Digital_Input >> 4 & 1) << 17);
                                mioState |= (int)((inPDO.Digital_Input >> 9 & 1) << 18);
                                mioState |= (int)((inPDO.Digital_Input >> 16 & 1) << 2);
                            }
                            break;
                        case DevType.ML2_Slave:
                            // Slave-node backends also address the node through `info.nodeID`.
                            re = ElvaVia.MLink2.SafeNativeMethods.PmStReadMIOStatus(motInfo.ID, info.nodeID, ID, ref mioState);
                            Log.Add(new LogInfo(axisName, "PmStReadMIOStatus", string.Format("deviceID = {0}. nodeID = {1}. mioState = {2}", motInfo.ID, info.nodeID, mioState), re));
                            break;
                        case DevType.ML3_Slave:
                            re = ElvaVia.MLink3.SafeNativeMethods.PmStReadMIOStatus(motInfo.ID, info.nodeID, ID, ref mioState);
                            Log.Add(new LogInfo(axisName, "PmStReadMIOStatus", string.Format("deviceID = {0}. nodeID = {1}. mioState = {2}", motInfo.ID, info.nodeID, mioState), re));
                            break;
                        case DevType.RT_Slave:
                            re = ElvaVia.RTEX.SafeNativeMethods.PmStReadMIOStatus(motInfo.ID, info.nodeID, ID, ref mioState);
                            Log.Add(new LogInfo(axisName, "PmStReadMIOStatus", string.Format("deviceID = {0}. nodeID = {1}. mioState = {2}", motInfo.ID, info.nodeID, mioState), re));
                            break;
                    }
                }
                catch (Exception ex) { Log.Add(new LogInfo(axisName, "MioState_Get", ex)); }
                // Returns the field as it stands, so a device type with no matching case yields
                // the value from an earlier read.
                return mioState;
            }
        }
    }
}
