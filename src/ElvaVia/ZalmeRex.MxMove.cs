/*
 * Sends multi-axis motion commands to the motion library that matches the device type stored at
 * Devices[deviceIndex], and logs each native call together with its result code. The commands
 * covered are a relative move, an absolute move with a wait step, an absolute move start and a
 * velocity move. Short overloads fill in device 0 and node 0, then fall through to one full
 * overload per command, which holds the try/catch and the switch on device type. Master device
 * types receive the axis array directly, while the ML2_Slave, ML3_Slave and RT_Slave types receive
 * a bit mask built from that array plus a node number. Each full overload returns true only when
 * errorCode ends at 0, and any exception is logged and becomes false. The static text buffers
 * mxAxesList and mxDistList are shared by all these calls and supply the axis and value text that
 * every log entry prints.
 */
using System;
using ElvaVia.cEIP;
using ElvaVia.CMM;
using ElvaVia.MLink2;
using ElvaVia.MLink3;
using ElvaVia.RTEX;
using ElvaVia.SSCNET3;
using ElvaVia.EtherCAT;

namespace ElvaVia
{
    public static partial class ZalmeRex
    {
        /// <param name="numAxes">同动作軸數</param>
        /// <param name="axesList">同動作軸陣列</param>
        /// <param name="distList">相對位移陣列</param>
        /// <param name="errorCode">ErrorCode反值，大於0表示有Error</param>
        public static bool MxMoveStart(int numAxes, Int32[] axesList, double[] distList, ref int errorCode)
        {
            // Device 0 and node 0 are filled in here. nodeID is read only by the three slave
            // cases, so for master device types the 0 has no effect.
            return ZalmeRex.MxMoveStart(0, 0, numAxes, axesList, distList, ref errorCode);
        }
        /// <summary>
        /// Selects a device but keeps node 0, which suits every master device type and the first
        /// node of a slave device.
        /// </summary>
        public static bool MxMoveStart(int deviceIndex, int numAxes, Int32[] axesList, double[] distList, ref int errorCode)
        {
            return ZalmeRex.MxMoveStart(deviceIndex, 0, numAxes, axesList, distList, ref errorCode);
        }

        /// <summary>
        /// One switch case per device type makes exactly one native call, writes its code into
        /// errorCode and logs it. A device type with no case sends nothing and leaves errorCode as
        /// the caller passed it, so the return value then reflects that incoming value.
        /// </summary>
        public static bool MxMoveStart(int deviceIndex, int nodeID, int numAxes, Int32[] axesList, double[] distList, ref int errorCode)
        {
            try
            {
                // The returned mask is sent only by the slave cases; master cases pass axesList
                // unchanged. This call runs before the switch for every device type, so anything
                // it throws is caught below before any motion command is issued.
                int axisMask = GetMxDistList(numAxes, axesList, distList);
                // Indexing Devices with an out-of-range deviceIndex throws here, and the exception
                // goes to the catch block.
                switch (Devices[deviceIndex].DeviceType)
                {
                    #region cEIP
                    case DevType.cEIP:
                        // The cEIP and PCI_Pulse libraries take no device ID. For these two types,
                        // deviceIndex only selects the name that appears in the log.
                        errorCode = cEIP.SafeNativeMethods.cemMxMoveStart(numAxes, axesList, distList);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cemMxMoveStart",
                             String.Format("numAxes = {0}. axesList = {1}. distList = {2}",
                             numAxes, mxAxesList, mxDistList),
                             errorCode, LogLevel.CMD));
                        break;
                    #endregion

                    #region  CMM
                    case DevType.PCI_Pulse:
                        // The arguments match the cEIP call: count, axis array and distance array,
                        // with the result returned directly as the error code.
                        errorCode = CMM.SafeNativeMethods.cmmMxMoveStart(numAxes, axesList, distList);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmmMxMoveStart",
                            String.Format("numAxes = {0}. axesList = {1}. distList = {2}",
                            numAxes, mxAxesList, mxDistList),
                            errorCode, LogLevel.CMD));
                        break;
                    #endregion

                    #region  RTEX
                    case DevType.RTEX:
                        // RTEX, MLink3, SSCNET3 and MLink2 take the device's ID as their first
                        // argument. The log labels that value "deviceIndex", but what it prints is
                        // Devices[deviceIndex].ID, not the index itself.
                        errorCode = RTEX.SafeNativeMethods.MxMoveStart(Devices[deviceIndex].ID, numAxes, axesList, distList);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "MxMoveStart",
                             String.Format("deviceIndex = {0}. numAxes = {1}. axesList = {2}. distList = {3}",
                            Devices[deviceIndex].ID, numAxes, mxAxesList, mxDistList),
                             errorCode, LogLevel.CMD));
                        break;
                    #endregion

                    #region  ML3
                    case DevType.MLink3:
                        errorCode = MLink3.SafeNativeMethods.MxMoveStart(Devices[deviceIndex].ID, numAxes, axesList, distList);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "MxMoveStart",
                             String.Format("deviceIndex = {0}. numAxes = {1}. axesList = {2}. distList = {3}",
                            Devices[deviceIndex].ID, numAxes, mxAxesList, mxDistList),
                             errorCode, LogLevel.CMD));
                        break;
                    #endregion

                    #region  SSCNET3
                    case DevType.SSCNET3:
                        errorCode = SSCNET3.SafeNativeMethods.MxMoveStart(Devices[deviceIndex].ID, numAxes, axesList, distList);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "MxMoveStart",
                            String.Format("deviceIndex = {0}. numAxes = {1}. axesList = {2}. distList = {3}",
                            Devices[deviceIndex].ID, numAxes, mxAxesList, mxDistList),
                            errorCode, LogLevel.CMD));
                        break;
                    #endregion

                    #region  ML2
                    case DevType.MLink2:
                        errorCode = MLink2.SafeNativeMethods.MxMoveStart(Devices[deviceIndex].ID, numAxes, axesList, distList);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "MxMoveStart",
                             String.Format("deviceIndex = {0}. numAxes = {1}. axesList = {2}. distList = {3}",
                            Devices[deviceIndex].ID, numAxes, mxAxesList, mxDistList),
                             errorCode, LogLevel.CMD));
                        break;
                    #endregion

                    #region  ECAT
                    case DevType.EtherCAT:
                        // The EtherCAT library writes its result through the ref parameter rather
                        // than returning it. errorCode is therefore set inside this call, and the
                        // log line reads it afterwards.
                        EtherCAT.SafeNativeMethods.ecmMxMot_MoveStart(Devices[deviceIndex].ID, numAxes, axesList, distList, ref errorCode);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "MxMoveStart",
                            String.Format("netID = {0}. numAxes = {1}. axesList = {2}. distList = {3}",
                            Devices[deviceIndex].ID, numAxes, mxAxesList, mxDistList),
                            errorCode, LogLevel.CMD));
                        break;
                    #endregion

                    #region  Slave
                    case DevType.ML2_Slave:
                        // A slave call takes the node number and the axis mask in place of the
                        // axis array. Distances still go as the double array, and numAxes is
                        // passed alongside the mask.
                        errorCode = MLink2.SafeNativeMethods.PmMxMoveStart(Devices[deviceIndex].ID, nodeID, numAxes, axisMask, distList);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmMxMoveStart",
                             String.Format("deviceIndex = {0}. nodeID = {1} numAxes = {2}. axisMask = {3}. distList = {4}",
                             Devices[deviceIndex].ID, nodeID, numAxes, axisMask, mxDistList),
                             errorCode, LogLevel.CMD));
                        break;

                    // Same argument layout as the ML2_Slave case, sent through the MLink3 library.
                    case DevType.ML3_Slave:
                        errorCode = MLink3.SafeNativeMethods.PmMxMoveStart(Devices[deviceIndex].ID, nodeID, numAxes, axisMask, distList);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmMxMoveStart",
                             String.Format("deviceIndex = {0}. nodeID = {1} numAxes = {2}. axisMask = {3}. distList = {4}",
                             Devices[deviceIndex].ID, nodeID, numAxes, axisMask, mxDistList),
                             errorCode, LogLevel.CMD));
                        break;
              
                    // Same argument layout again, sent through the RTEX library.
                    case DevType.RT_Slave:
                        errorCode = RTEX.SafeNativeMethods.PmMxMoveStart(Devices[deviceIndex].ID, nodeID, numAxes, axisMask, distList);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmMxMoveStart",
                             String.Format("deviceIndex = {0}. nodeID = {1} numAxes = {2}. axisMask = {3}. distList = {4}",
                             Devices[deviceIndex].ID, nodeID, numAxes, axisMask, mxDistList),
                             errorCode, LogLevel.CMD));
                        break;


                    #endregion
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the mask helper, the array and device indexing, or the native
                // calls end up here. The exception is logged under the command name and false is
                // returned, with errorCode left at whatever value it held when the throw happened.
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "MxMoveStart", ex));
                return false;
            }
            // Zero is read as success for every device type; any nonzero code from the branch that
            // ran gives false.
            return (errorCode == 0);
        }

        public static bool MxMoveTo(int numAxes, Int32[] axesList, double[] posList, ref int errorCode)
        {
            // isBlocking defaults to 0. Other libraries receive that 0 unchanged, and on EtherCAT
            // it selects the _NB wait call.
            return ZalmeRex.MxMoveTo(0, 0, numAxes, axesList, posList, 0, ref errorCode);
        }
        public static bool MxMoveTo(int numAxes, Int32[] axesList, double[] posList, int isBlocking, ref int errorCode)
        {
            // Device 0 and node 0 are used, with the caller choosing the blocking flag.
            return ZalmeRex.MxMoveTo(0, 0, numAxes, axesList, posList, isBlocking, ref errorCode);
        }
        public static bool MxMoveTo(int deviceIndex, int numAxes, Int32[] axesList, double[] posList, int isBlocking, ref int errorCode)
        {
            // The full overload receives node 0 from here.
            return ZalmeRex.MxMoveTo(deviceIndex, 0, numAxes, axesList, posList, isBlocking, ref errorCode);
        }
        
        /// <summary>
        /// Follows the same dispatch and error rules as MxMoveStart, with absolute positions in
        /// place of distances. Only EtherCAT adds a second native call, which is a wait step run
        /// inside this method.
        /// </summary>
        public static bool MxMoveTo(int deviceIndex, int nodeID, int numAxes, Int32[] axesList, double[] posList, int isBlocking, ref int errorCode)
        {
            try
            {
                // posList takes the place of distList for the mask helper. As in MxMoveStart, the
                // returned mask is sent only by the slave cases.
                int axisMask = GetMxDistList(numAxes, axesList, posList);
                switch (Devices[deviceIndex].DeviceType)
                {
                    #region cEIP
                    case DevType.cEIP:
                        // For every device type except EtherCAT, isBlocking is handed to the
                        // library unchanged and the library handles the wait.
                        errorCode = cEIP.SafeNativeMethods.cemMxMoveTo(numAxes, axesList, posList, isBlocking);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cemMxMoveTo",
                             String.Format("numAxes = {0}. axesList = {1}. posList = {2}, isBlocking = {3}",
                             numAxes, mxAxesList, mxDistList, isBlocking),
                             errorCode, LogLevel.CMD));
                        break;
                    #endregion

                    #region  CMM
                    case DevType.PCI_Pulse:
                        // Same argument layout as the cEIP case, sent through the PCI_Pulse
                        // library.
                        errorCode = CMM.SafeNativeMethods.cmmMxMoveTo(numAxes, axesList, posList, isBlocking);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmmMxMoveTo",
                            String.Format("numAxes = {0}. axesList = {1}. posList = {2}, isBlocking = {3}",
                            numAxes, mxAxesList, mxDistList, isBlocking),
                            errorCode, LogLevel.CMD));
                        break;
                    #endregion

                    #region  RTEX
                    case DevType.RTEX:
                        // Master libraries that take a device ID get isBlocking as their last
                        // argument, after the position array.
                        errorCode = RTEX.SafeNativeMethods.MxMoveTo(Devices[deviceIndex].ID, numAxes, axesList, posList, isBlocking);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "MxMoveTo",
                             String.Format("deviceIndex = {0}. numAxes = {1}. axesList = {2}. posList = {3}, isBlocking = {4}",
                            Devices[deviceIndex].ID, numAxes, mxAxesList, mxDistList, isBlocking),
                             errorCode, LogLevel.CMD));
                        break;
                    #endregion

                    #region  ML3
                    case DevType.MLink3:
                        errorCode = MLink3.SafeNativeMethods.MxMoveTo(Devices[deviceIndex].ID, numAxes, axesList, posList, isBlocking);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "MxMoveTo",
                             String.Format("deviceIndex = {0}. numAxes = {1}. axesList = {2}. posList = {3}, isBlocking = {4}",
                            Devices[deviceIndex].ID, numAxes, mxAxesList, mxDistList, isBlocking),
                             errorCode, LogLevel.CMD));
                        break;
                    #endregion

                    #region  SSCNET3
                    case DevType.SSCNET3:
                        errorCode = SSCNET3.SafeNativeMethods.MxMoveTo(Devices[deviceIndex].ID, numAxes, axesList, posList, isBlocking);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "MxMoveTo",
                            String.Format("deviceIndex = {0}. numAxes = {1}. axesList = {2}. posList = {3}, isBlocking = {4}",
                            Devices[deviceIndex].ID, numAxes, mxAxesList, mxDistList, isBlocking),
                            errorCode, LogLevel.CMD));
                        break;
                    #endregion

                    #region  ML2
                    case DevType.MLink2:
                        errorCode = MLink2.SafeNativeMethods.MxMoveTo(Devices[deviceIndex].ID, numAxes, axesList, posList, isBlocking);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "MxMoveTo",
                             String.Format("deviceIndex = {0}. numAxes = {1}. axesList = {2}. posList = {3}, isBlocking = {4}",
                            Devices[deviceIndex].ID, numAxes, mxAxesList, mxDistList, isBlocking),
                             errorCode, LogLevel.CMD));
                        break;
                    #endregion

                    #region  ECAT
                    case DevType.EtherCAT:
                        // EtherCAT is handled in two steps. First the move is started with the
                        // same call that MxMoveToStart uses, and the result is logged. Then a wait
                        // call below runs, and its kind depends on isBlocking.
                        EtherCAT.SafeNativeMethods.ecmMxMot_MoveToStart(Devices[deviceIndex].ID, numAxes, axesList, posList, ref errorCode);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecmMxMot_MoveToStart",
                            String.Format("netID = {0}. numAxes = {1}. axesList = {2}. posList = {3}",
                            Devices[deviceIndex].ID, numAxes, mxAxesList, mxDistList),
                            errorCode, LogLevel.CMD));
                        // A failed start skips the wait, so the caller sees the start's error
                        // code. On success, the wait call that follows overwrites errorCode with
                        // its own result.
                        if (errorCode != 0)
                            break;

                        // Only the exact value 1 selects the blocking wait. A value of 0, 2 or any
                        // other number takes the _NB variant instead.
                        if (isBlocking == 1)
                        {
                            // The wait uses the same device ID, axis count and axis array that the
                            // start call used.
                            EtherCAT.SafeNativeMethods.ecmMxSt_WaitCompt(Devices[deviceIndex].ID, numAxes, axesList, ref errorCode);
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecmMxSt_WaitCompt",
                                 String.Format("netID = {0}. numAxes = {1}. axesList = {2}",
                                 Devices[deviceIndex].ID, numAxes, mxAxesList),
                                 errorCode, LogLevel.CMD));
                        }
                        else
                        {
                            // The _NB wait takes the same arguments as the blocking wait. Its
                            // result still replaces errorCode and decides what this method
                            // returns.
                            EtherCAT.SafeNativeMethods.ecmMxSt_WaitCompt_NB(Devices[deviceIndex].ID, numAxes, axesList, ref errorCode);
                            Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecmMxSt_WaitCompt_NB",
                                 String.Format("netID = {0}. numAxes = {1}. axesList = {2}",
                                 Devices[deviceIndex].ID, numAxes, mxAxesList),
                                 errorCode, LogLevel.CMD));
                        }
                        break;
                    #endregion

                    #region  Slave
                    case DevType.ML2_Slave:
                        // Slave types forward isBlocking together with the node number and the
                        // axis mask, in the same way the master types forward it with the axis
                        // array.
                        errorCode = MLink2.SafeNativeMethods.PmMxMoveTo(Devices[deviceIndex].ID, nodeID, numAxes, axisMask, posList, isBlocking);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmMxMoveTo",
                             String.Format("deviceIndex = {0}. nodeID = {1} numAxes = {2}. axisMask = {3}. posList = {4}, isBlocking = {5}",
                             Devices[deviceIndex].ID, nodeID, numAxes, axisMask, mxDistList, isBlocking),
                             errorCode, LogLevel.CMD));
                        break;

                    case DevType.ML3_Slave:
                        // Same layout as the ML2_Slave case, sent through the MLink3 library.
                        errorCode = MLink3.SafeNativeMethods.PmMxMoveTo(Devices[deviceIndex].ID, nodeID, numAxes, axisMask, posList, isBlocking);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmMxMoveTo",
                             String.Format("deviceIndex = {0}. nodeID = {1} numAxes = {2}. axisMask = {3}. posList = {4}, isBlocking = {5}",
                             Devices[deviceIndex].ID, nodeID, numAxes, axisMask, mxDistList, isBlocking),
                             errorCode, LogLevel.CMD));
                        break;
              
                    case DevType.RT_Slave:
                        // Same layout again, sent through the RTEX library.
                        errorCode = RTEX.SafeNativeMethods.PmMxMoveTo(Devices[deviceIndex].ID, nodeID, numAxes, axisMask, posList, isBlocking);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmMxMoveTo",
                             String.Format("deviceIndex = {0}. nodeID = {1} numAxes = {2}. axisMask = {3}. posList = {4}, isBlocking = {5}",
                             Devices[deviceIndex].ID, nodeID, numAxes, axisMask, mxDistList, isBlocking),
                             errorCode, LogLevel.CMD));
                        break;

                    #endregion
                }
            }
            catch (Exception ex)
            {
                // The exception is logged under "MxMoveTo" whichever branch threw it, including a
                // throw during the EtherCAT wait step.
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "MxMoveTo", ex));
                return false;
            }
            // For EtherCAT this reflects the wait result when the start succeeded, and the start
            // result otherwise.
            return (errorCode == 0);
        }
        
        /// <summary>
        /// Use with MxStop("Stop a series of move")
        /// </summary>
        public static bool MxMoveToStart(int numAxes, Int32[] axesList, double[] posList, ref int errorCode)
        {
            // Device 0 and node 0 are filled in. Unlike MxMoveTo, this method has no isBlocking
            // argument, and no branch of the full overload makes a wait call.
            return ZalmeRex.MxMoveToStart(0, 0, numAxes, axesList, posList, ref errorCode);
        }
        public static bool MxMoveToStart(int deviceIndex, int numAxes, Int32[] axesList, double[] posList, ref int errorCode)
        {
            // The full overload receives node 0 from here.
            return ZalmeRex.MxMoveToStart(deviceIndex, 0, numAxes, axesList, posList, ref errorCode);
        }


        /// <summary>
        /// Uses the same dispatch as MxMoveTo, but each branch makes only the start call.
        /// Completion has to be checked by the caller, or the motion ended through MxStop.
        /// </summary>
        public static bool MxMoveToStart(int deviceIndex, int nodeID, int numAxes, Int32[] axesList, double[] posList, ref int errorCode)
        {
            try
            {
                // The positions go through the mask helper in the same way as in the other move
                // commands. The mask matters only for the slave cases.
                int axisMask = GetMxDistList(numAxes, axesList, posList);
                switch (Devices[deviceIndex].DeviceType)
                {
                    #region cEIP
                    case DevType.cEIP:
                        // No blocking flag is passed to the cEIP library here, which is the
                        // difference from its MxMoveTo call.
                        errorCode = cEIP.SafeNativeMethods.cemMxMoveToStart(numAxes, axesList, posList);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cemMxMoveToStart",
                            String.Format("numAxes = {0}. axesList = {1}. posList = {2}",
                            numAxes, mxAxesList, mxDistList),
                            errorCode, LogLevel.CMD));
                        break;
                    #endregion

                    #region  CMM
                    case DevType.PCI_Pulse:
                        // The PCI_Pulse library gets the same three arguments as the cEIP call.
                        errorCode = CMM.SafeNativeMethods.cmmMxMoveToStart(numAxes, axesList, posList);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmmMxMoveToStart",
                            String.Format("numAxes = {0}. axesList = {1}. posList = {2}",
                            numAxes, mxAxesList, mxDistList),
                            errorCode, LogLevel.CMD));
                        break;
                    #endregion

                   #region  RTEX
                    case DevType.RTEX:
                        // The ID-based master libraries get the device ID, the count and the two
                        // arrays.
                        errorCode = RTEX.SafeNativeMethods.MxMoveToStart(Devices[deviceIndex].ID, numAxes, axesList, posList);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "MxMoveToStart",
                            String.Format("deviceIndex = {0}. numAxes = {1}. axesList = {2}. posList = {3}",
                            Devices[deviceIndex].ID, numAxes, mxAxesList, mxDistList),
                            errorCode, LogLevel.CMD));
                        break;
                    #endregion

                    #region  ML3
                    case DevType.MLink3:
                        errorCode = MLink3.SafeNativeMethods.MxMoveToStart(Devices[deviceIndex].ID, numAxes, axesList, posList);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "MxMoveToStart",
                            String.Format("deviceIndex = {0}. numAxes = {1}. axesList = {2}. posList = {3}",
                            Devices[deviceIndex].ID, numAxes, mxAxesList, mxDistList),
                            errorCode, LogLevel.CMD));
                        break;
                    #endregion

                    #region  SSCNET3
                    case DevType.SSCNET3:
                        errorCode = SSCNET3.SafeNativeMethods.MxMoveToStart(Devices[deviceIndex].ID, numAxes, axesList, posList);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "MxMoveToStart",
                            String.Format("deviceIndex = {0}. numAxes = {1}. axesList = {2}. posList = {3}",
                            Devices[deviceIndex].ID, numAxes, mxAxesList, mxDistList),
                            errorCode, LogLevel.CMD));
                        break;
                    #endregion

                    #region  ML2
                    case DevType.MLink2:
                        errorCode = MLink2.SafeNativeMethods.MxMoveToStart(Devices[deviceIndex].ID, numAxes, axesList, posList);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "MxMoveToStart",
                            String.Format("deviceIndex = {0}. numAxes = {1}. axesList = {2}. posList = {3}",
                            Devices[deviceIndex].ID, numAxes, mxAxesList, mxDistList),
                            errorCode, LogLevel.CMD));
                        break;
                    #endregion

                    #region  ECAT
                    case DevType.EtherCAT:
                        // This is the same EtherCAT start call used in MxMoveTo, but with no wait
                        // step after it. errorCode is set through the ref parameter.
                        EtherCAT.SafeNativeMethods.ecmMxMot_MoveToStart(Devices[deviceIndex].ID, numAxes, axesList, posList, ref errorCode);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecmMxMot_MoveToStart",
                            String.Format("netID = {0}. numAxes = {1}. axesList = {2}. posList = {3}",
                            Devices[deviceIndex].ID, numAxes, mxAxesList, mxDistList),
                            errorCode, LogLevel.CMD));
                        break;
                    #endregion

                    #region  Slave
                    case DevType.ML2_Slave:
                        // Slave start calls take the node number and the axis mask. Positions
                        // still go as the double array.
                        errorCode = MLink2.SafeNativeMethods.PmMxMoveToStart(Devices[deviceIndex].ID, nodeID, numAxes, axisMask, posList);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmMxMoveToStart",
                             String.Format("deviceIndex = {0}. nodeID = {1} numAxes = {2}. axisMask = {3}. posList = {4}",
                             Devices[deviceIndex].ID, nodeID, numAxes, axisMask, mxDistList),
                             errorCode, LogLevel.CMD));
                        break;

                    case DevType.ML3_Slave:
                        // Same layout as the ML2_Slave case, sent through the MLink3 library.
                        errorCode = MLink3.SafeNativeMethods.PmMxMoveToStart(Devices[deviceIndex].ID, nodeID, numAxes, axisMask, posList);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmMxMoveToStart",
                             String.Format("deviceIndex = {0}. nodeID = {1} numAxes = {2}. axisMask = {3}. posList = {4}",
                             Devices[deviceIndex].ID, nodeID, numAxes, axisMask, mxDistList),
                             errorCode, LogLevel.CMD));
                        break;
              
                    case DevType.RT_Slave:
                        // Same layout again, sent through the RTEX library.
                        errorCode = RTEX.SafeNativeMethods.PmMxMoveToStart(Devices[deviceIndex].ID, nodeID, numAxes, axisMask, posList);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmMxMoveToStart",
                             String.Format("deviceIndex = {0}. nodeID = {1} numAxes = {2}. axisMask = {3}. posList = {4}",
                             Devices[deviceIndex].ID, nodeID, numAxes, axisMask, mxDistList),
                             errorCode, LogLevel.CMD));
                        break;

                    #endregion
                }
            }
            catch (Exception ex)
            {
                // The exception is logged under "MxMoveToStart" and false is returned, so the
                // caller can't tell a thrown error apart from a nonzero code.
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "MxMoveToStart", ex));
                return false;
            }
            // True only when the start call's code is zero.
            return (errorCode == 0);
        }
        /// <summary>
        /// Stop のパラメータとそろえるために、VMoveのパラメータを修正しました
        /// </summary>
        public static bool MxVMoveStart(int numAxes, Int32[] axesList, Int32[] dirList, ref int errorCode)
        {
            // dirList holds one direction entry per axis. The slave masks only record whether each
            // entry is zero or nonzero.
            return ZalmeRex.MxVMoveStart(0, 0, numAxes, axesList, dirList, ref errorCode);
        }
        /// <summary>
        /// Stop のパラメータとそろえるために、VMoveのパラメータを修正しました
        /// </summary>
        public static bool MxVMoveStart(int deviceIndex, int numAxes, Int32[] axesList, Int32[] dirList, ref int errorCode)
        {
            // The full overload receives node 0 from here.
            return ZalmeRex.MxVMoveStart(deviceIndex, 0, numAxes, axesList, dirList, ref errorCode);
        }

        /// <summary>
        /// Stop のパラメータとそろえるために、VMoveのパラメータを修正しました
        /// </summary>
        public static bool MxVMoveStart(int deviceIndex, int nodeID, int numAxes, Int32[] axesList, Int32[] dirList, ref int errorCode)
        {
            try
            {
                // Masks are built inline from integer directions instead of through the mask
                // helper. Axis n sets bit n: for axes {0, 2, 3} and directions {1, 0, 1}, axisMask
                // becomes 1 + 4 + 8 = 13 and dirMask becomes 1 + 8 = 9. An empty or null axesList
                // throws here, before anything is sent, and the catch returns false.
                int axisMask    = 1 << axesList[0];
                // Any nonzero direction sets the axis's bit, so -1 and 1 both count as set and
                // only 0 leaves it clear.
                int dirMask     = (dirList[0] != 0) ? (1 << axesList[0]) : 0;

                // The shared log buffers are emptied first so the log entries below print only
                // this call's values. In this method mxDistList holds directions, not distances.
                mxAxesList.Clear();
                mxDistList.Clear();
                // The first element is written without a leading separator. Later elements are
                // prefixed with ", ", which gives text such as "0, 2, 3".
                mxAxesList.Append(axesList[0].ToString());
                mxDistList.Append(dirList[0].ToString());

                // The loop covers elements 1 to numAxes - 1. A numAxes larger than either array
                // throws IndexOutOfRangeException, which is caught below. If numAxes is 0 or 1,
                // the loop doesn't run, but element 0 is still in both masks.
                for (int i = 1; i < numAxes; i++)
                {
                    mxAxesList.AppendFormat(", {0}", axesList[i]);
                    mxDistList.AppendFormat(", {0}", dirList[i]);
                    // Bits are added rather than ORed, so a repeated axis carries into the next
                    // bit: axes {1, 1} give 2 + 2 = 4. C# uses only the low five bits of an int
                    // shift count, so axis 32 lands on bit 0, and axis 31 makes the mask negative.
                    axisMask += (1 << axesList[i]);
                    dirMask += (dirList[i] != 0) ? (1 << axesList[i]) : 0;
                }
                switch (Devices[deviceIndex].DeviceType)
                {
                    #region cEIP
                    case DevType.cEIP:
                        // Master types get the raw axis and direction arrays; the two masks are
                        // used only by the slave cases.
                        errorCode = cEIP.SafeNativeMethods.cemMxVMoveStart(numAxes, axesList, dirList);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cemMxVMoveStart",
                            String.Format("numAxes = {0}. axesList = {1}. dirList = {2}",
                            numAxes, mxAxesList, mxDistList),
                            errorCode, LogLevel.CMD));
                        break;
                    #endregion

                    #region  CMM
                    case DevType.PCI_Pulse:
                        // Same argument layout as the cEIP case, sent through the PCI_Pulse
                        // library.
                        errorCode = CMM.SafeNativeMethods.cmmMxVMoveStart(numAxes, axesList, dirList);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "cmmMxVMoveStart",
                            String.Format("numAxes = {0}. axesList = {1}. dirList = {2}",
                            numAxes, mxAxesList, mxDistList),
                            errorCode, LogLevel.CMD));
                        break;
                    #endregion

                    #region  RTEX
                    case DevType.RTEX:
                        // ID-based master libraries get the device ID ahead of the count and the
                        // two arrays.
                        errorCode = RTEX.SafeNativeMethods.MxVMoveStart(Devices[deviceIndex].ID, numAxes, axesList, dirList);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "MxVMoveStart",
                            String.Format("deviceIndex = {0}. numAxes = {1}. axesList = {2}. dirList = {3}",
                            Devices[deviceIndex].ID, numAxes, mxAxesList, mxDistList),
                            errorCode, LogLevel.CMD));
                        break;
                    #endregion

                    #region  ML3
                    case DevType.MLink3:
                        errorCode = MLink3.SafeNativeMethods.MxVMoveStart(Devices[deviceIndex].ID, numAxes, axesList, dirList);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "MxVMoveStart",
                            String.Format("deviceIndex = {0}. numAxes = {1}. axesList = {2}. dirList = {3}",
                            Devices[deviceIndex].ID, numAxes, mxAxesList, mxDistList),
                            errorCode, LogLevel.CMD));
                        break;
                    #endregion

                    #region  SSCNET3
                    case DevType.SSCNET3:
                        errorCode = SSCNET3.SafeNativeMethods.MxVMoveStart(Devices[deviceIndex].ID, numAxes, axesList, dirList);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "MxVMoveStart",
                            String.Format("deviceIndex = {0}. numAxes = {1}. axesList = {2}. dirList = {3}",
                            Devices[deviceIndex].ID, numAxes, mxAxesList, mxDistList),
                            errorCode, LogLevel.CMD));
                        break;
                    #endregion

                    #region  ML2
                    case DevType.MLink2:
                        errorCode = MLink2.SafeNativeMethods.MxVMoveStart(Devices[deviceIndex].ID, numAxes, axesList, dirList);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "MxVMoveStart",
                            String.Format("deviceIndex = {0}. numAxes = {1}. axesList = {2}. dirList = {3}",
                            Devices[deviceIndex].ID, numAxes, mxAxesList, mxDistList),
                            errorCode, LogLevel.CMD));
                        break;
                    #endregion

                    #region  ECAT
                    case DevType.EtherCAT:
                        // As in the other EtherCAT branches, the result comes back through the ref
                        // parameter rather than as a return value.
                        EtherCAT.SafeNativeMethods.ecmMxMot_VMoveStart(Devices[deviceIndex].ID, numAxes, axesList, dirList, ref errorCode);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "ecmMxMot_VMoveStart",
                             String.Format("netID = {0}. numAxes = {1}. axesList = {2}. dirList = {3}",
                             Devices[deviceIndex].ID, numAxes, mxAxesList, mxDistList),
                             errorCode, LogLevel.CMD));
                        break;
                    #endregion

                    #region  Slave
                    case DevType.ML2_Slave:
                        // Slave velocity moves send the two masks with the node number and no
                        // arrays at all. The log prints the mask values instead of the buffer
                        // text.
                        errorCode = MLink2.SafeNativeMethods.PmMxVMoveStart(Devices[deviceIndex].ID, nodeID, numAxes, axisMask, dirMask);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmMxVMoveStart",
                             String.Format("deviceIndex = {0}. nodeID = {1} numAxes = {2}. axisMask = {3}. dirMask = {4}",
                             Devices[deviceIndex].ID, nodeID, numAxes, axisMask, dirMask),
                             errorCode, LogLevel.CMD));
                        break;

                    case DevType.ML3_Slave:
                        // Same mask layout as the ML2_Slave case, sent through the MLink3 library.
                        errorCode = MLink3.SafeNativeMethods.PmMxVMoveStart(Devices[deviceIndex].ID, nodeID, numAxes, axisMask, dirMask);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmMxVMoveStart",
                             String.Format("deviceIndex = {0}. nodeID = {1} numAxes = {2}. axisMask = {3}. dirMask = {4}",
                             Devices[deviceIndex].ID, nodeID, numAxes, axisMask, dirMask),
                             errorCode, LogLevel.CMD));
                        break;
              
                    case DevType.RT_Slave:
                        // Same mask layout again, sent through the RTEX library.
                        errorCode = RTEX.SafeNativeMethods.PmMxVMoveStart(Devices[deviceIndex].ID, nodeID, numAxes, axisMask, dirMask);
                        Log.Add(new LogInfo(Devices[deviceIndex].Name, "PmMxVMoveStart",
                             String.Format("deviceIndex = {0}. nodeID = {1} numAxes = {2}. axisMask = {3}. dirMask = {4}",
                             Devices[deviceIndex].ID, nodeID, numAxes, axisMask, dirMask),
                             errorCode, LogLevel.CMD));
                        break;

                    #endregion
                }
            }
            catch (Exception ex)
            {
                // This also catches the index and shift work done before the switch, so bad arrays
                // end up here rather than at a library.
                Log.Add(new LogInfo(Devices[deviceIndex].Name, "MxVMoveStart", ex));
                return false;
            }
            // True only when the library's code is zero, or when an unmatched device type leaves a
            // caller-supplied zero in place.
            return (errorCode == 0);
        }

        public static bool MxStop(int numAxes, Int32[] axesList, ref int errorCode)
        {
            // Device 0, node 0 and isWaitCompt 0 are filled in before the full MxStop overload
            // runs.
            return MxStop(0, 0, numAxes, axesList, 0, ref errorCode);
        }
        public static bool MxStop(int deviceIndex, int numAxes, Int32[] axesList, ref int errorCode)
        {
            // The caller picks the device, while node 0 and isWaitCompt 0 are fixed.
            return MxStop(deviceIndex, 0, numAxes, axesList, 0, ref errorCode);
        }
        public static bool MxStop(int numAxes, Int32[] axesList, int isWaitCompt, ref int errorCode)
        {
            // Device 0 and node 0 are used, and the caller chooses whether to wait for completion.
            return MxStop(0, 0, numAxes, axesList, isWaitCompt, ref errorCode);
        }
        public static bool MxStop(int deviceIndex, int numAxes, Int32[] axesList, int isWaitCompt, ref int errorCode)
        {
            // Only the node number is filled in (0); every other argument passes straight through.
            return MxStop(deviceIndex, 0, numAxes, axesList, isWaitCompt, ref errorCode);
        }
    }
}
