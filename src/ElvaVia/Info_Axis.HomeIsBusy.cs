/*
 * Reports whether this axis is still running its home sequence by dispatching on deviceType to the
 * matching native library and storing the result in the shared homeIsBusy field. Most branches
 * pass the field by ref so the library writes it directly, then log the call's return code with
 * the value. Slave-type branches convert a "done" flag into a busy flag, and the EtherCAT slave
 * branch reads the input PDO status word instead of calling a library. The getter always returns
 * the field, so a device type with no case, a skipped read or an exception yields the last stored
 * value.
 */
using System;
using System.IO.Ports;


using System.Windows.Forms;
using System.Runtime.CompilerServices;

using System.ComponentModel.Design;

using System.Windows.Forms.Design;
using System.Windows.Forms.VisualStyles;
using System.Windows.Forms.ComponentModel;
using System.Windows.Forms.Layout;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Drawing.Text;


namespace ElvaVia
{
    public partial class Info_Axis : IDisposable
    {
        #region 命令參數內容

        #region Com_Cmd
        /// <summary>
        /// Each read makes a native call and adds a log entry, so polling this property in a loop
        /// logs on every pass.
        /// </summary>
        public int HomeIsBusy
        {
            get
            {
                try
                {
                    // Holds the native return code, which is only passed to the log and never
                    // checked, so a failed call still returns whatever homeIsBusy now holds.
                    int tempInt = 0;
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            tempInt = ElvaVia.CMM.SafeNativeMethods.cmmHomeIsBusy(ID, ref homeIsBusy);
                            Log.Add(new LogInfo(axisName, "cmmHomeGetPosClrMode", string.Format("homeIsBusy = {0}.", homeIsBusy), tempInt, LogLevel.ALL));
                            break;
                        case DevType.cEIP:
                            tempInt = ElvaVia.cEIP.SafeNativeMethods.cemHomeIsBusy(ID, ref homeIsBusy);
                            Log.Add(new LogInfo(axisName, "cemHomeIsBusy", string.Format("homeIsBusy = {0}.", homeIsBusy), tempInt, LogLevel.ALL));
                            break;
                        case DevType.RTEX:
                            tempInt = ElvaVia.RTEX.SafeNativeMethods.HomeIsBusy(motInfo.ID, ID, ref homeIsBusy);
                            Log.Add(new LogInfo(axisName, "HomeIsBusy", string.Format("deviceID = {0}. homeIsBusy = {1}.", motInfo.ID, homeIsBusy), tempInt, LogLevel.ALL));
                            break;
                        case DevType.MLink3:
                            tempInt = ElvaVia.MLink3.SafeNativeMethods.HomeIsBusy(motInfo.ID, ID, ref homeIsBusy);
                            Log.Add(new LogInfo(axisName, "HomeIsBusy", string.Format("deviceID = {0}. homeIsBusy = {1}.", motInfo.ID, homeIsBusy), tempInt, LogLevel.ALL));
                            break;
                        case DevType.SSCNET3:
                            tempInt = ElvaVia.SSCNET3.SafeNativeMethods.HomeIsBusy(motInfo.ID, ID, ref homeIsBusy);
                            Log.Add(new LogInfo(axisName, "HomeIsBusy", string.Format("deviceID = {0}. homeIsBusy = {1}.", motInfo.ID, homeIsBusy), tempInt, LogLevel.ALL));
                            break;
                        case DevType.MLink2:
                            tempInt = ElvaVia.MLink2.SafeNativeMethods.HomeIsBusy(motInfo.ID, ID, ref homeIsBusy);
                            Log.Add(new LogInfo(axisName, "HomeIsBusy", string.Format("deviceID = {0}. homeIsBusy = {1}.", motInfo.ID, homeIsBusy), tempInt, LogLevel.ALL));
                            break;
                        case DevType.EtherCAT:
                            // A master EtherCAT axis gets a bool back, with the return code
                            // written into tempInt by ref, and the bool is mapped to 1 for true or
                            // 0 for false.
                            if (!info.isSlave)
                            {
                                var tempBool = ElvaVia.EtherCAT.SafeNativeMethods.ecmHomeSt_IsBusy(motInfo.ID, ID, ref tempInt);
                                Log.Add(new LogInfo(axisName, "HomeIsBusy", string.Format("netID = {0}. homeIsBusy = {1}.", motInfo.ID, tempBool), tempInt, LogLevel.ALL));
                                this.homeIsBusy = tempBool ? 1 : 0;
                            }
                            else
                            {
                                // With connectState 0 the PDO is not read, so homeIsBusy keeps its
                                // previous value.
                                if (connectState == 0)
                                    break;

                                // If any of bits 13, 12 or 10 is set the axis counts as not busy;
                                // for example, Status_Word 0x0400 sets bit 10 and gives 0, while
                                // 0x0000 gives 1.
                                bool bit13 = ((inPDO.Status_Word >> 13) & 1) == 1;
                                bool bit12 = ((inPDO.Status_Word >> 12) & 1) == 1;
                                bool bit10 = ((inPDO.Status_Word >> 10) & 1) == 1;
                                this.homeIsBusy = (bit13 || bit12 || bit10) ? 0 : 1;
                            }
                            break;
                        case DevType.ML2_Slave:
                            // The library writes a done flag into homeIsBusy, and the log records
                            // that raw done value before it is inverted below.
                            tempInt = ElvaVia.MLink2.SafeNativeMethods.PmSxIsDone(motInfo.ID, info.nodeID, ID, ref homeIsBusy);
                            Log.Add(new LogInfo(axisName, "PmSxIsDone", string.Format("deviceID = {0}. nodeID = {1}. isDone = {2}", motInfo.ID, info.nodeID, homeIsBusy), tempInt, LogLevel.ALL));
                            // Inverts done into busy: any nonzero done gives 0 and done 0 gives 1,
                            // so callers see the same meaning as the other branches.
                            this.homeIsBusy = (homeIsBusy != 0) ? 0 : 1;
                            break;
                        case DevType.ML3_Slave:
                            tempInt = ElvaVia.MLink3.SafeNativeMethods.PmSxIsDone(motInfo.ID, info.nodeID, ID, ref homeIsBusy);
                            Log.Add(new LogInfo(axisName, "PmSxIsDone", string.Format("deviceID = {0}. nodeID = {1}. isDone = {2}", motInfo.ID, info.nodeID, homeIsBusy), tempInt, LogLevel.ALL));
                            this.homeIsBusy = (homeIsBusy != 0) ? 0 : 1;
                            break;
                        case DevType.RT_Slave:
                            tempInt = ElvaVia.RTEX.SafeNativeMethods.PmSxIsDone(motInfo.ID, info.nodeID, ID, ref homeIsBusy);
                            Log.Add(new LogInfo(axisName, "PmSxIsDone", string.Format("deviceID = {0}. nodeID = {1}. isDone = {2}", motInfo.ID, info.nodeID, homeIsBusy), tempInt, LogLevel.ALL));
                            this.homeIsBusy = (homeIsBusy != 0) ? 0 : 1;
                            break;
                    }
                }
                catch (Exception ex) { Log.Add(new LogInfo(axisName, "homeIsBusy_Get", ex)); }
                // Reached after the catch as well, so an exception during the call still returns
                // the stored value rather than propagating.
                return homeIsBusy;
            }

        }
        #endregion

        #endregion
    }
}
