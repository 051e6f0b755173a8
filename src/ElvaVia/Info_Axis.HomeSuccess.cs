/*
 * Reads and writes an axis's homing-success flag by dispatching on deviceType to the matching
 * native motion library, and keeps the last known value in the homeSuccess field. The getter asks
 * the device and refreshes the field, or, for an EtherCAT axis, decodes status bits itself. The
 * setter writes to the device first and updates the field only when the call returns 0. Both
 * accessors log each call and catch any exception, so a failure leaves the cached field unchanged
 * instead of throwing to the caller.
 */
using System;
using System.Windows.Forms;

using System.Xml.Schema;
using System.Xml.Serialization;

using ElvaVia.CMM;
using ElvaVia.cEIP;
using ElvaVia.RTEX;
using ElvaVia.MLink3;
using ElvaVia.SSCNET3;
using ElvaVia.MLink2;
using ElvaVia.EtherCAT;

namespace ElvaVia
{
    public partial class Info_Axis : IDisposable
    {
        /// <summary>
        /// Exposed as an int rather than a bool because the native libraries pass the flag by ref
        /// as an integer; the EtherCAT paths produce only 0 or 1.
        /// </summary>
        public int HomeSuccess
        {
            get
            {
                // The getter has no failure value of its own: whatever homeSuccess holds when the
                // switch ends or throws is what the caller gets.
                try
                {
                    // In the getter ret is only logged, never checked, so a failing read still
                    // returns whatever the library left in homeSuccess.
                    int ret = 0; // Return value of .net library function.

                    // A deviceType not listed here falls through with no call, and the getter
                    // returns the previously cached value.
                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            // Card-level libraries (PCI_Pulse, cEIP) address the axis by ID alone,
                            // while the network ones below also need the master device number from
                            // motInfo.ID.
                            ret = CMM.SafeNativeMethods.cmmHomeGetSuccess(ID, ref homeSuccess);
                            Log.Add(new LogInfo(axisName, "cmmHomeGetSuccess", String.Format("homeSuccess = {0}.", homeSuccess), ret, LogLevel.ALL));
                            break;

                        case DevType.cEIP:
                            ret = cEIP.SafeNativeMethods.cemHomeSuccess_Get(ID, ref homeSuccess);
                            Log.Add(new LogInfo(axisName, "cemHomeSuccess_Get", String.Format("homeSuccess = {0}.", homeSuccess), ret, LogLevel.ALL));
                            break;

                        case DevType.RTEX:
                            // The library writes straight into the homeSuccess field through ref,
                            // so the cache is refreshed as part of the call.
                            ret = RTEX.SafeNativeMethods.HomeGetSuccess(motInfo.ID, ID, ref homeSuccess);
                            Log.Add(new LogInfo(axisName, "HomeGetSuccess", String.Format("deviceID = {0}. homeSuccess = {1}.", motInfo.ID, homeSuccess), ret, LogLevel.ALL));
                            break;

                        case DevType.MLink3:
                            ret = MLink3.SafeNativeMethods.HomeGetSuccess(motInfo.ID, ID, ref homeSuccess);
                            Log.Add(new LogInfo(axisName, "HomeGetSuccess", String.Format("deviceID = {0}. homeSuccess = {1}.", motInfo.ID, homeSuccess), ret, LogLevel.ALL));
                            break;

                        case DevType.SSCNET3:
                            ret = SSCNET3.SafeNativeMethods.HomeGetSuccess(motInfo.ID, ID, ref homeSuccess);
                            Log.Add(new LogInfo(axisName, "HomeGetSuccess", String.Format("deviceID = {0}. homeSuccess = {1}.", motInfo.ID, homeSuccess), ret, LogLevel.ALL));
                            break;

                        case DevType.MLink2:
                            ret = MLink2.SafeNativeMethods.HomeGetSuccess(motInfo.ID, ID, ref homeSuccess);
                            Log.Add(new LogInfo(axisName, "HomeGetSuccess", String.Format("deviceID = {0}. homeSuccess = {1}.", motInfo.ID, homeSuccess), ret, LogLevel.ALL));
                            break;

                        case DevType.EtherCAT:
                            // A master-side EtherCAT axis is read from the library's homing flags,
                            // while a slave axis is decoded from its cyclic input PDO.
                            if (!info.isSlave)
                            {
                                // Here the status code comes back through ref ret and the flag
                                // word is the return value, the reverse of the other libraries.
                                homeFlag.word = EtherCAT.SafeNativeMethods.ecmHomeSt_GetFlags(motInfo.ID, ID, ref ret);
                                // Bit 2 of the flag word is the success bit: a word of 0x0004
                                // gives 1, while 0x0003 gives 0.
                                homeSuccess = (homeFlag.word >> 2) & 0x01;
                                Log.Add(new LogInfo(axisName, "ecmHomeSt_GetFlags", String.Format("netID = {0}. homeFlag = {1}. homeSuccess = {2}.", motInfo.ID, homeFlag.word, homeSuccess), ret, LogLevel.ALL));
                            }
                            else
                            {
                                // With no connection the PDO is not read, so the cached value is
                                // returned unchanged and nothing is logged.
                                if (connectState == 0)
                                {
                                    break;
                                }
                                else
                                {
                                    // inPDO is accessed through dynamic, so a PDO type without a
                                    // Status_Word member throws at run time, which the catch logs
                                    // before the cached value is returned.
                                    bool test1 = ((((dynamic)inPDO).Status_Word >> 13) & 1) == 1;
                                    bool test2 = ((((dynamic)inPDO).Status_Word >> 12) & 1) == 1;
                                    bool test3 = ((((dynamic)inPDO).Status_Word >> 10) & 1) == 1;

                                    // Success needs bit 13 clear and bits 12 and 10 both set. For
                                    // example, Status_Word 0x1400 gives 1, while 0x3400 gives 0
                                    // because bit 13 is set.
                                    homeSuccess = (!test1 && test2 && test3) ? 1 : 0;
                                }
                            }
                            break;

                        case DevType.ML2_Slave:
                            ret = MLink2.SafeNativeMethods.PmHomeGetSuccess(motInfo.ID, info.nodeID, ID, ref homeSuccess);
                            Log.Add(new LogInfo(axisName, "PmHomeGetSuccess", String.Format("deviceID = {0}. nodeID = {1}. homeSuccess = {2}", motInfo.ID, info.nodeID, homeSuccess), ret, LogLevel.ALL));
                            break;

                        case DevType.ML3_Slave:
                            ret = MLink3.SafeNativeMethods.PmHomeGetSuccess(motInfo.ID, info.nodeID, ID, ref homeSuccess);
                            Log.Add(new LogInfo(axisName, "PmHomeGetSuccess", String.Format("deviceID = {0}. nodeID = {1}. homeSuccess = {2}", motInfo.ID, info.nodeID, homeSuccess), ret, LogLevel.ALL));
                            break;

                        case DevType.RT_Slave:
                            ret = RTEX.SafeNativeMethods.PmHomeGetSuccess(motInfo.ID, info.nodeID, ID, ref homeSuccess);
                            Log.Add(new LogInfo(axisName, "PmHomeGetSuccess", String.Format("deviceID = {0}. nodeID = {1}. homeSuccess = {2}", motInfo.ID, info.nodeID, homeSuccess), ret, LogLevel.ALL));
                            break;
                    }
                }
                catch (Exception err)
                {
                    // Logged under the name homeSuccess_Get rather than a library function name,
                    // so exceptions can be told apart from library status in the log.
                    Log.Add(new LogInfo(axisName, "homeSuccess_Get", err));
                }
                // Returned outside the try, so this line is reached on success, on an unmatched
                // type and after an exception alike.
                return homeSuccess;
            }

            // Unlike the getter, the setter logs at LogLevel.ERROR and uses ret to decide whether
            // the cached field changes.
            set
            {
                try
                {
                    int ret = 0; // Return value of .net library function.

                    switch (deviceType)
                    {
                        case DevType.PCI_Pulse:
                            ret = CMM.SafeNativeMethods.cmmHomeSetSuccess(ID, value);
                            Log.Add(new LogInfo(axisName, "cmmHomeSetSuccess", String.Format("homeSuccess = {0}.", value), ret, LogLevel.ERROR));
                            break;

                        case DevType.cEIP:
                            ret = cEIP.SafeNativeMethods.cemHomeSuccess_Set(ID, value);
                            Log.Add(new LogInfo(axisName, "cemHomeSuccess_Set", String.Format("homeSuccess = {0}.", value), ret, LogLevel.ERROR));
                            break;

                        case DevType.RTEX:
                            ret = RTEX.SafeNativeMethods.HomeSetSuccess(motInfo.ID, ID, value);
                            Log.Add(new LogInfo(axisName, "HomeSetSuccess", String.Format("deviceID = {0}. homeSuccess = {1}.", motInfo.ID, value), ret, LogLevel.ERROR));
                            break;

                        case DevType.MLink3:
                            ret = MLink3.SafeNativeMethods.HomeSetSuccess(motInfo.ID, ID, value);
                            Log.Add(new LogInfo(axisName, "HomeSetSuccess", String.Format("deviceID = {0}. homeSuccess = {1}.", motInfo.ID, value), ret, LogLevel.ERROR));
                            break;

                        case DevType.SSCNET3:
                            ret = SSCNET3.SafeNativeMethods.HomeSetSuccess(motInfo.ID, ID, value);
                            Log.Add(new LogInfo(axisName, "HomeSetSuccess", String.Format("deviceID = {0}. homeSuccess = {1}.", motInfo.ID, value), ret, LogLevel.ERROR));
                            break;

                        case DevType.MLink2:
                            ret = MLink2.SafeNativeMethods.HomeSetSuccess(motInfo.ID, ID, value);
                            Log.Add(new LogInfo(axisName, "HomeSetSuccess", String.Format("deviceID = {0}. homeSuccess = {1}.", motInfo.ID, value), ret, LogLevel.ERROR));
                            break;

                        case DevType.EtherCAT:
                            // EtherCAT takes no written value: the method returns before the ret
                            // check, so neither the device nor the cached field is changed.
                            return; // EtherCAT homeSucess 이렇게 가공하지 않는다!

                        case DevType.ML2_Slave:
                            // Slave variants add info.nodeID between the device and axis numbers
                            // to reach an axis behind a network node.
                            ret = MLink2.SafeNativeMethods.PmHomeSetSuccess(motInfo.ID, info.nodeID, ID, value);
                            Log.Add(new LogInfo(axisName, "HomeSetSuccess", String.Format("deviceID = {0}. nodeID = {1}. homeSuccess = {2}", motInfo.ID, info.nodeID, value), ret, LogLevel.ERROR));
                            break;

                        case DevType.ML3_Slave:
                            ret = MLink3.SafeNativeMethods.PmHomeSetSuccess(motInfo.ID, info.nodeID, ID, value);
                            Log.Add(new LogInfo(axisName, "HomeSetSuccess", String.Format("deviceID = {0}. nodeID = {1}. homeSuccess = {2}", motInfo.ID, info.nodeID, value), ret, LogLevel.ERROR));
                            break;

                        case DevType.RT_Slave:
                            ret = RTEX.SafeNativeMethods.PmHomeSetSuccess(motInfo.ID, info.nodeID, ID, value);
                            Log.Add(new LogInfo(axisName, "HomeSetSuccess", String.Format("deviceID = {0}. nodeID = {1}. homeSuccess = {2}", motInfo.ID, info.nodeID, value), ret, LogLevel.ERROR));
                            break;
                    }

                    // ret starts at 0, so for a deviceType with no case the field is still set to
                    // value even though no library was called.
                    if (ret == 0)
                    {
                        // set value will be assigned only if library function is called sucessfully.
                        homeSuccess = value;
                    }
                }
                catch (Exception err)
                {
                    // An exception skips the assignment above, so the cached field keeps its old
                    // value.
                    Log.Add(new LogInfo(axisName, "homeSuccess_Set", err));
                }
            }
        }
    }
}
