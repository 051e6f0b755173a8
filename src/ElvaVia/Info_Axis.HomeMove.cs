/*
 * Starts a home (origin) move and sets an absolute home position for one axis, with each call sent
 * to the native driver that matches the axis's device type. Both methods read the shared
 * deviceType, ID, motInfo.ID and axisName fields, and log each driver call's result code with the
 * call name and its arguments. Neither method returns or throws on failure: result codes are only
 * logged, and any exception is caught and logged under the method's name.
 */
using System;
using System.Threading;
using ElvaVia.MLink2;
using ElvaVia.SSCNET3;
using ElvaVia.EtherCAT;

using ElvaVia;
using ElvaVia.CMM;

namespace ElvaVia
{
    public partial class Info_Axis : IDisposable
    {
        /// <summary>
        /// The direction argument is passed on only for PCI_Pulse and for an EtherCAT axis that is
        /// not a slave; every other device type ignores it.
        /// </summary>
        public void HomeMoveStart(int direction)
        {
            try
            {
                int result = 0;
                // The switch has no default case, so a device type not listed here makes the call
                // do nothing and write no log entry.
                switch (deviceType)
                {
                    case DevType.cEIP:
                        result = ElvaVia.cEIP.SafeNativeMethods.cemHomeMoveStart(ID);
                        Log.Add(new LogInfo(axisName, "cemHomeMoveStart", result));
                        break;
                    case DevType.PCI_Pulse:
                        result = ElvaVia.CMM.SafeNativeMethods.cmmHomeMoveStart(ID, direction);
                        Log.Add(new LogInfo(axisName, "cmmHomeMoveStart", String.Format("direction = {0}", direction), result));
                        break;
                    case DevType.RTEX:
                        result = ElvaVia.RTEX.SafeNativeMethods.HomeMoveStart(motInfo.ID, ID);
                        Log.Add(new LogInfo(axisName, "HomeMoveStart", String.Format("deviceID = {0}", motInfo.ID), result));
                        break;
                    case DevType.MLink3:
                        result = ElvaVia.MLink3.SafeNativeMethods.HomeMoveStart(motInfo.ID, ID);
                        Log.Add(new LogInfo(axisName, "HomeMoveStart", String.Format("deviceID = {0}", motInfo.ID), result));
                        break;
                    case DevType.SSCNET3:
                        result = ElvaVia.SSCNET3.SafeNativeMethods.HomeMoveStart(motInfo.ID, ID);
                        Log.Add(new LogInfo(axisName, "HomeMoveStart", String.Format("deviceID = {0}", motInfo.ID), result));
                        break;
                    case DevType.MLink2:
                        result = ElvaVia.MLink2.SafeNativeMethods.HomeMoveStart(motInfo.ID, ID);
                        Log.Add(new LogInfo(axisName, "HomeMoveStart", String.Format("deviceID = {0}", motInfo.ID), result));
                        break;
                    case DevType.EtherCAT:
                        // A non-slave EtherCAT axis goes through the ecm library, which reports
                        // its result through the ref parameter instead of a return value.
                        if (info.isSlave == false)
                        {
                            EtherCAT.SafeNativeMethods.ecmHomeMot_MoveStart(motInfo.ID, ID, direction, ref result);
                            Log.Add(new LogInfo(axisName, "ecmHomeMot_MoveStart",
                                        String.Format("netID = {0}. direction = {1}", motInfo.ID, direction),
                                        result));
                        }
                        else
                        {
                            // On the slave path the move is driven directly through the process
                            // data objects, so result stays 0 and nothing is logged here.
                            if (motInfo.IsSlaveIxMode == 1) motInfo.SetEcatSlaveIxMode(false);
                            // The mode is written only when the displayed mode is not already 6,
                            // which saves one PDO write on repeated calls.
                            if (inPDO.Modes_of_Operation_Display != 6)
                            {
                                outPDO.Modes_of_Operation = 6;
                                WriteOutPDO();
                            }
                            // Bits 0x10 and 0x100 are cleared and written out first, so that
                            // setting 0x10 afterwards makes that bit change from 0 to 1 rather
                            // than staying set from an earlier call.
                            outPDO.Control_Word &= ~0x10;
                            outPDO.Control_Word &= ~0x100;
                            WriteOutPDO();
                            // The cleared control word stays in place for about 3 ms before bit
                            // 0x10 is set, so the two states go out as separate PDO writes.
                            Thread.Sleep(3);
                            outPDO.Control_Word |= 0x10;
                            WriteOutPDO();
                        }
                        break;
                    // The three slave types below pass info.nodeID as well as the device and axis
                    // IDs, and they ignore the direction argument.
                    case DevType.RT_Slave:
                        result = ElvaVia.RTEX.SafeNativeMethods.PmHomeMoveStart(motInfo.ID, info.nodeID, ID);
                        Log.Add(new LogInfo(axisName, "PmHomeMoveStart", String.Format("deviceID = {0}. info.nodeID = {1}", motInfo.ID, info.nodeID), result));
                        break;
                    case DevType.ML2_Slave:
                        result = ElvaVia.MLink2.SafeNativeMethods.PmHomeMoveStart(motInfo.ID, info.nodeID, ID);
                        Log.Add(new LogInfo(axisName, "PmHomeMoveStart", String.Format("deviceID = {0}. info.nodeID = {1}", motInfo.ID, info.nodeID), result));
                        break;
                    case DevType.ML3_Slave:
                        result = ElvaVia.MLink3.SafeNativeMethods.PmHomeMoveStart(motInfo.ID, info.nodeID, ID);
                        Log.Add(new LogInfo(axisName, "PmHomeMoveStart", String.Format("deviceID = {0}. info.nodeID = {1}", motInfo.ID, info.nodeID), result));
                        break;
                }
            }
            catch (Exception ex)
            {
                // Errors are swallowed after logging, so callers cannot tell a failed start from a
                // successful one.
                Log.Add(new LogInfo(axisName, "HomeMoveStart", ex));
            }
        }
        /// <summary>
        /// Only RTEX, MLink3, SSCNET3 and MLink2 axes are handled; for any other device type the
        /// call does nothing and logs nothing.
        /// </summary>
        public void SetABSHome()
        {
            try
            {
                int result = 0;
                switch (deviceType)
                {
                    case DevType.RTEX:
                        result = ElvaVia.RTEX.SafeNativeMethods.GnSetABSHome(motInfo.ID, ID);
                        Log.Add(new LogInfo(axisName, "GnSetABSHome", String.Format("deviceID = {0}", motInfo.ID), result));
                        break;
                    case DevType.MLink3:
                        result = ElvaVia.MLink3.SafeNativeMethods.GnSetABSHome(motInfo.ID, ID);
                        Log.Add(new LogInfo(axisName, "GnSetABSHome", String.Format("deviceID = {0}", motInfo.ID), result));
                        break;
                    case DevType.SSCNET3:
                        result = ElvaVia.SSCNET3.SafeNativeMethods.GnSetABSHome(motInfo.ID, ID);
                        Log.Add(new LogInfo(axisName, "GnSetABSHome", String.Format("deviceID = {0}", motInfo.ID), result));
                        break;
                    case DevType.MLink2:
                        result = ElvaVia.MLink2.SafeNativeMethods.GnSetABSHome(motInfo.ID, ID);
                        Log.Add(new LogInfo(axisName, "GnSetABSHome", String.Format("deviceID = {0}", motInfo.ID), result));
                        break;
                }
            }
            catch (Exception ex)
            {
                // The logged name here differs in letter case from the method name SetABSHome.
                Log.Add(new LogInfo(axisName, "SetAbsHome", ex));
            }
        }
    }
}
