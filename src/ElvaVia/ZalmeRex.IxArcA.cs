using System;
using System.Linq;
using System.Security.Principal;

namespace ElvaVia
{
    /// <summary>
    /// ZalmeRex
    /// </summary>
    /// <remarks>Welredex system management class</remarks>
    public static partial class ZalmeRex
    {
        #region Define - Resume/Pause ListMotion
        /// <summary>
        /// Resume ListMotion
        /// </summary>
        /// <param name="deviceIndex">Device index</param>
        /// <param name="lmIndex">ListMotion index</param>
        /// <param name="errorCode"></param>
        /// <returns></returns>
        public static bool LmxResume(int deviceIndex, int lmIndex, ref int errorCode)
        {
            // Any exception from the device lookup or a driver call is logged and turns into
            // false. An out-of-range deviceIndex ends up here too. errorCode then keeps whatever
            // it held before the call, so it does not describe that failure.
            try
            {
                // Only the listed device types have a resume path. For any other type no driver is
                // called and errorCode keeps the caller's value, so the method returns true only
                // if errorCode arrived as 0.
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.PCI_Pulse: 
                        // The PCI_Pulse driver is addressed by the list index alone, with no
                        // device ID. Its second argument is recorded in the log as IsClearQue, and
                        // 0 is passed.
                        errorCode = CMM.SafeNativeMethods.cmmLmxResume(lmIndex,0);
                        Log.Add(new LogInfo(Device.DeviceType, "LmxResume", "lmIndex = " + lmIndex.ToString() + ", IsClearQue = 0", errorCode, LogLevel.CMD));
                        break;
                    case DevType.RTEX:
                        // The network drivers take the device ID, the list index and a resume
                        // mode. Each of them passes 1, which the log records as ResumeMode = 1;
                        // keep the call and the log text in step if the mode changes.
                        errorCode = RTEX.SafeNativeMethods.LmxResume(Devices[deviceIndex].ID, lmIndex, 1);
                        Log.Add(new LogInfo(Device.DeviceType, "LmxResume", "ResumeMode = 1", errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink2:
                        errorCode = MLink2.SafeNativeMethods.LmxResume(Devices[deviceIndex].ID, lmIndex, 1);
                        Log.Add(new LogInfo(Device.DeviceType, "LmxResume", "ResumeMode = 1", errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink3:
                        errorCode = MLink3.SafeNativeMethods.LmxResume(Devices[deviceIndex].ID, lmIndex, 1);
                        Log.Add(new LogInfo(Device.DeviceType, "LmxResume", "ResumeMode = 1", errorCode, LogLevel.CMD));
                        break;
                    case DevType.SSCNET3:
                        errorCode = SSCNET3.SafeNativeMethods.LmxResume(Devices[deviceIndex].ID, lmIndex, 1);
                        Log.Add(new LogInfo(Device.DeviceType, "LmxResume", "ResumeMode = 1", errorCode, LogLevel.CMD));
                        break;
                    case DevType.EtherCAT:
                        // EtherCAT resumes through ecmLmCtl_Run. Its result comes back through the
                        // ref argument rather than a return value, so the driver itself writes
                        // errorCode.
                        EtherCAT.SafeNativeMethods.ecmLmCtl_Run(Devices[deviceIndex].ID, lmIndex, ref errorCode);
                        Log.Add(new LogInfo(Device.DeviceType, "ecmLmCtl_Run", errorCode, LogLevel.CMD));
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Device.DeviceType, "ListMotion Pause", ex));
                return false;
            }
            // A code of 0 is success for every driver. Any nonzero code, whether written by the
            // driver or left from the caller, gives false.
            return errorCode == 0;
        }
        #endregion

        #region Define - Arc XY Relative
        /// <summary>
        /// Implements XY arc relative motion.
        /// </summary>
        /// <param name="mapIndex">ListMotion index</param>
        /// <param name="XCentOffset">center of the X-axis arc offset from the start</param>
        /// <param name="YCentOffset">center of the Y-axis arc offset from the start</param>
        /// <param name="endAngle">angle from the start point to the end (degree : -360~360</param>
        /// <param name="errorCode">Error code</param>
        /// <returns></returns>
        /// <remarks>XY arc relative motion(blocking method)</remarks>
        public static bool IxArcA(int mapIndex, double XCentOffset, double YCentOffset, double endAngle, ref int errorCode)
        {
            // Uses the default device, Device.DeviceIndex, and node 0. The full overload hands
            // nodeID to no driver, so 0 has no effect on this call.
            return IxArcA(Device.DeviceIndex, 0, mapIndex, XCentOffset, YCentOffset, endAngle, ref errorCode);
        }
        /// <summary>
        /// Implements XY arc relative motion.
        /// </summary>
        /// <param name="deviceIndex">Device index</param>
        /// <param name="mapIndex">ListMotion index</param>
        /// <param name="XCentOffset">center of the X-axis arc offset from the start</param>
        /// <param name="YCentOffset">center of the Y-axis arc offset from the start</param>
        /// <param name="endAngle">angle from the start point to the end (degree : -360~360</param>
        /// <param name="errorCode">Error code</param>
        /// <returns></returns>
        /// <remarks>XY arc relative motion(blocking method)</remarks>
        public static bool IxArcA(int deviceIndex, int mapIndex, double XCentOffset, double YCentOffset, double endAngle, ref int errorCode)
        {
            // Forwards with nodeID 0. IxArcA passes nodeID to no driver on any device type.
            return IxArcA(deviceIndex, 0, mapIndex, XCentOffset, YCentOffset, endAngle, ref errorCode);
        }
        /// <summary>
        /// Implements XY arc relative motion.
        /// </summary>
        /// <param name="deviceIndex">Device index</param>
        /// <param name="nodeID">Move nodeID</param>
        /// <param name="mapIndex">ListMotion index</param>
        /// <param name="XCentOffset">center of the X-axis arc offset from the start</param>
        /// <param name="YCentOffset">center of the Y-axis arc offset from the start</param>
        /// <param name="endAngle">angle from the start point to the end (degree : -360~360</param>
        /// <param name="errorCode">Error code</param>
        /// <returns></returns>
        /// <remarks>XY arc relative motion(blocking method)</remarks>
        public static bool IxArcA(int deviceIndex, int nodeID, int mapIndex, double XCentOffset, double YCentOffset, double endAngle, ref int errorCode)
        {
            // Any exception from the device lookup or a driver call is logged and gives false.
            // errorCode is left as it was before the failing call.
            try
            {
                // There are no cases for RT_Slave, ML2_Slave or ML3_Slave here, though the Start
                // form has them. For those types, and any other unlisted type, nothing moves and
                // the result depends only on errorCode's incoming value.
                switch (Devices[deviceIndex].DeviceType)
                {
                    // Whether the caller waits is set by the class field isBlocking, which is
                    // handed to each driver, not by which overload is used. As a worked case, with
                    // the axes at (10, 0), XCentOffset = -10 and YCentOffset = 0 put the centre at
                    // (0, 0) with radius 10, and endAngle = 90 sweeps a quarter of that circle.
                    case DevType.cEIP:
                        // The cEIP and PCI_Pulse calls take no device ID. The motion is selected
                        // by mapIndex alone, whatever deviceIndex was given.
                        errorCode = cEIP.SafeNativeMethods.cemIxArcA(mapIndex, XCentOffset, YCentOffset, endAngle, isBlocking);
                        Log.Add(new LogInfo(mapIndex.ToString(), "cemIxArcA", "XCentOffset = " + XCentOffset + ". YCentOffset = " + YCentOffset + ". endAngle = " + endAngle + ". isblocking = 1", errorCode, LogLevel.CMD));
                        break;
                    case DevType.PCI_Pulse:
                        errorCode = CMM.SafeNativeMethods.cmmIxArcA(mapIndex, XCentOffset, YCentOffset, endAngle, isBlocking);
                        Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcA", "XCentOffset = " + XCentOffset + ". YCentOffset = " + YCentOffset + ". endAngle = " + endAngle + ". isblocking = 1", errorCode, LogLevel.CMD));
                        break;
                    case DevType.RTEX:
                        // The network drivers take Devices[deviceIndex].ID ahead of mapIndex. That
                        // ID is what the log labels deviceIndex, not the index into Devices.
                        errorCode = RTEX.SafeNativeMethods.IxArcA(Devices[deviceIndex].ID, mapIndex, XCentOffset, YCentOffset, endAngle, isBlocking);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxArcA", "deviceIndex = " + Devices[deviceIndex].ID + ". XCentOffset = " + XCentOffset + ". YCentOffset = " + YCentOffset + ". endAngle = " + endAngle + ". isblocking = " + isBlocking, errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink3:
                        errorCode = MLink3.SafeNativeMethods.IxArcA(Devices[deviceIndex].ID, mapIndex, XCentOffset, YCentOffset, endAngle, isBlocking);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxArcA", "deviceIndex = " + Devices[deviceIndex].ID + ". XCentOffset = " + XCentOffset + ". YCentOffset = " + YCentOffset + ". endAngle = " + endAngle + ". isblocking = " + isBlocking, errorCode, LogLevel.CMD));
                        break;
                    case DevType.SSCNET3:
                        errorCode = SSCNET3.SafeNativeMethods.IxArcA(Devices[deviceIndex].ID, mapIndex, XCentOffset, YCentOffset, endAngle, isBlocking);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxArcA", "deviceIndex = " + Devices[deviceIndex].ID + ". XCentOffset = " + XCentOffset + ". YCentOffset = " + YCentOffset + ". endAngle = " + endAngle + ". isblocking = " + isBlocking, errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink2:
                        errorCode = MLink2.SafeNativeMethods.IxArcA(Devices[deviceIndex].ID, mapIndex, XCentOffset, YCentOffset, endAngle, isBlocking);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxArcA", "deviceIndex = " + Devices[deviceIndex].ID + ". XCentOffset = " + XCentOffset + ". YCentOffset = " + YCentOffset + ". endAngle = " + endAngle + ". isblocking = " + isBlocking, errorCode, LogLevel.CMD));
                        break;
                    case DevType.EtherCAT:
                        // The EtherCAT driver takes no blocking flag and has separate entry points
                        // instead. Only isBlocking == 1 selects the waiting call; any other value,
                        // such as 0 or 2, selects the _NB form.
                        if (isBlocking == 1)
                        {
                            // EtherCAT reports through the ref argument, so errorCode is set by
                            // the driver rather than by assignment.
                            EtherCAT.SafeNativeMethods.ecmIxMot_ArcAng_R(Devices[deviceIndex].ID, mapIndex, XCentOffset, YCentOffset, endAngle, ref errorCode);
                            Log.Add(new LogInfo(mapIndex.ToString(), "ecmIxMot_ArcAng_R", "netID = " + Devices[deviceIndex].ID + ". XCentOffset = " + XCentOffset +
                                                                                                 ". YCentOffset = " + YCentOffset + ". endAngle = " + endAngle, errorCode, LogLevel.CMD));
                        }
                        else
                        {
                            EtherCAT.SafeNativeMethods.ecmIxMot_ArcAng_R_NB(Devices[deviceIndex].ID, mapIndex, XCentOffset, YCentOffset, endAngle, ref errorCode);
                            Log.Add(new LogInfo(mapIndex.ToString(), "ecmIxMot_ArcAng_R_NB", "netID = " + Devices[deviceIndex].ID + ". XCentOffset = " + XCentOffset + 
                                                                                                     ". YCentOffset = " + YCentOffset + ". endAngle = " + endAngle, errorCode, LogLevel.CMD));
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArcA", ex));
                return false;
            }
            // A code of 0 is success for every driver; anything else, including an untouched
            // nonzero value, gives false.
            return errorCode == 0;
        }

        /// <summary>
        /// Implements XY arc relative motion.
        /// </summary>
        /// <param name="mapIndex">ListMotion index</param>
        /// <param name="XCentOffset">center of the X-axis arc offset from the start</param>
        /// <param name="YCentOffset">center of the Y-axis arc offset from the start</param>
        /// <param name="endAngle">angle from the start point to the end (degree : -360~360)</param>
        /// <param name="errorCode">Error code</param>
        /// <returns></returns>
        /// <remarks>XY arc relative motion (non-blocking method)</remarks>
        public static bool IxArcAStart(int mapIndex, double XCentOffset, double YCentOffset, double endAngle, ref int errorCode)
        {
            // Uses the default device, Device.DeviceIndex, and node 0. Node 0 only reaches a
            // driver for the slave device types.
            return IxArcAStart(Device.DeviceIndex, 0, mapIndex, XCentOffset, YCentOffset, endAngle, ref errorCode);
        }
        /// <summary>
        /// Implements XY arc relative motion.
        /// </summary>
        /// <param name="deviceIndex">Device index</param>
        /// <param name="mapIndex">ListMotion index</param>
        /// <param name="XCentOffset">center of the X-axis arc offset from the start</param>
        /// <param name="YCentOffset">center of the Y-axis arc offset from the start</param>
        /// <param name="endAngle">angle from the start point to the end (degree : -360~360)</param>
        /// <param name="errorCode">Error code</param>
        /// <returns></returns>
        /// <remarks>XY arc relative motion (non-blocking method)</remarks>
        public static bool IxArcAStart(int deviceIndex, int mapIndex, double XCentOffset, double YCentOffset, double endAngle, ref int errorCode)
        {
            // Forwards with nodeID 0. For a slave device type, that sends the arc to node 0 under
            // the device's ID.
            return IxArcAStart(deviceIndex, 0, mapIndex, XCentOffset, YCentOffset, endAngle, ref errorCode);
        }
        /// <summary>
        /// Implements XY arc relative motion.
        /// </summary>
        /// <param name="deviceIndex">Device index</param>
        /// <param name="nodeID">Move nodeID</param>
        /// <param name="mapIndex">ListMotion index</param>
        /// <param name="XCentOffset">center of the X-axis arc offset from the start</param>
        /// <param name="YCentOffset">center of the Y-axis arc offset from the start</param>
        /// <param name="endAngle">angle from the start point to the end (degree : -360~360)</param>
        /// <param name="errorCode">Error code</param>
        /// <returns></returns>
        /// <remarks>XY arc relative motion (non-blocking method)</remarks>
        public static bool IxArcAStart(int deviceIndex, int nodeID, int mapIndex, double XCentOffset, double YCentOffset, double endAngle, ref int errorCode)
        {
            // Any exception from the device lookup or a driver call is logged and gives false.
            // errorCode is left as it was before the failing call.
            try
            {
                // This is the only arc form shown that handles the slave device types. Those cases
                // are also the only ones that use nodeID.
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.cEIP:
                        // No isBlocking value is passed to any driver here. Per the remarks, these
                        // entry points are the non-blocking form of the same relative arc.
                        errorCode = cEIP.SafeNativeMethods.cemIxArcAStart(mapIndex, XCentOffset, YCentOffset, endAngle);
                        Log.Add(new LogInfo(mapIndex.ToString(), "cemIxArcAStart", "XCentOffset = " + XCentOffset + ". YCentOffset = " + YCentOffset + ". endAngle = " + endAngle, errorCode, LogLevel.CMD));
                        break;
                    case DevType.PCI_Pulse:
                        errorCode = CMM.SafeNativeMethods.cmmIxArcAStart(mapIndex, XCentOffset, YCentOffset, endAngle);
                        Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcAStart", "XCentOffset = " + XCentOffset + ". YCentOffset = " + YCentOffset + ". endAngle = " + endAngle, errorCode, LogLevel.CMD));                        
                        break;
                    case DevType.RTEX:
                        errorCode = RTEX.SafeNativeMethods.IxArcAStart(Devices[deviceIndex].ID, mapIndex, XCentOffset, YCentOffset, endAngle);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxArcAStart", "deviceIndex = " + Devices[deviceIndex].ID + ". XCentOffset = " + XCentOffset + ". YCentOffset = " + YCentOffset + ". endAngle = " + endAngle, errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink3:
                        errorCode = MLink3.SafeNativeMethods.IxArcAStart(Devices[deviceIndex].ID, mapIndex, XCentOffset, YCentOffset, endAngle);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxArcAStart", "deviceIndex = " + Devices[deviceIndex].ID + ". XCentOffset = " + XCentOffset + ". YCentOffset = " + YCentOffset + ". endAngle = " + endAngle, errorCode, LogLevel.CMD));
                        break;
                    case DevType.SSCNET3:
                        errorCode = SSCNET3.SafeNativeMethods.IxArcAStart(Devices[deviceIndex].ID, mapIndex, XCentOffset, YCentOffset, endAngle);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxArcAStart", "deviceIndex = " + Devices[deviceIndex].ID + ". XCentOffset = " + XCentOffset + ". YCentOffset = " + YCentOffset + ". endAngle = " + endAngle, errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink2:
                        errorCode = MLink2.SafeNativeMethods.IxArcAStart(Devices[deviceIndex].ID, mapIndex, XCentOffset, YCentOffset, endAngle);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxArcAStart", "deviceIndex = " + Devices[deviceIndex].ID + ". XCentOffset = " + XCentOffset + ". YCentOffset = " + YCentOffset + ". endAngle = " + endAngle, errorCode, LogLevel.CMD));
                        break;
                    case DevType.EtherCAT:
                        // EtherCAT always uses the _Start call here, whatever isBlocking holds,
                        // unlike IxArcA.
                        EtherCAT.SafeNativeMethods.ecmIxMot_ArcAng_R_Start(Devices[deviceIndex].ID, mapIndex, XCentOffset, YCentOffset, endAngle, ref errorCode);
                        Log.Add(new LogInfo(mapIndex.ToString(), "ecmIxMot_ArcAng_R_Start", "netID = " + Devices[deviceIndex].ID + ". XCentOffset = " + XCentOffset + ". YCentOffset = " + YCentOffset + ". endAngle = " + endAngle, errorCode, LogLevel.CMD));
                        break;
                    case DevType.RT_Slave:
                        // The slave type picks the driver family. RT_Slave goes through RTEX,
                        // ML2_Slave through MLink2 and ML3_Slave through MLink3, each via a Pm
                        // call that takes the device ID, then the node, then the list index.
                        errorCode = RTEX.SafeNativeMethods.PmIxArcAStart(Devices[deviceIndex].ID, nodeID, mapIndex, XCentOffset, YCentOffset, endAngle);
                        Log.Add(new LogInfo(mapIndex.ToString(), "PmIxArcAStart", "deviceIndex = " + Devices[deviceIndex].ID + ". nodeID = " + nodeID + ". XCentOffset = " + XCentOffset + ". YCentOffset = " + YCentOffset + ". endAngle = " + endAngle, errorCode, LogLevel.CMD));
                        break;
                    case DevType.ML2_Slave:
                        errorCode = MLink2.SafeNativeMethods.PmIxArcAStart(Devices[deviceIndex].ID, nodeID, mapIndex, XCentOffset, YCentOffset, endAngle);
                        Log.Add(new LogInfo(mapIndex.ToString(), "PmIxArcAStart", "deviceIndex = " + Devices[deviceIndex].ID + ". nodeID = " + nodeID + ". XCentOffset = " + XCentOffset + ". YCentOffset = " + YCentOffset + ". endAngle = " + endAngle, errorCode, LogLevel.CMD));
                        break;
                    case DevType.ML3_Slave:
                        errorCode = MLink3.SafeNativeMethods.PmIxArcAStart(Devices[deviceIndex].ID, nodeID, mapIndex, XCentOffset, YCentOffset, endAngle);
                        Log.Add(new LogInfo(mapIndex.ToString(), "PmIxArcAStart", "deviceIndex = " + Devices[deviceIndex].ID + ". nodeID = " + nodeID + ". XCentOffset = " + XCentOffset + ". YCentOffset = " + YCentOffset + ". endAngle = " + endAngle, errorCode, LogLevel.CMD));
                        break;
                }                
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArcAStart", ex));
                return false;
            }
            // A code of 0 is success; any other value, including one left from the caller for an
            // unlisted type, gives false.
            return errorCode == 0;
        }
        #endregion

        #region Define - Arc XY absolute 
        /// <summary>
        /// Implements XY arc absolute motion.
        /// </summary>
        /// <param name="mapIndex">ListMotion index</param>
        /// <param name="XCentPosition">center of the X-axis arc</param>
        /// <param name="YCentPosition">center of the Y-axis arc</param>
        /// <param name="endAngle">angle from the start point to the end (-360~360)</param>
        /// <param name="errorCode">Error code</param>
        /// <returns></returns>
        /// <remarks>XY arc absolute motion (blocking method)</remarks>
        public static bool IxArcATo(int mapIndex, double XCentPosition, double YCentPosition, double endAngle, ref int errorCode)
        {
            // Uses the default device, Device.DeviceIndex, and node 0. The full overload hands
            // nodeID to no driver.
            return IxArcATo(Device.DeviceIndex, 0, mapIndex, XCentPosition, YCentPosition, endAngle, ref errorCode);
        }
        /// <summary>
        /// Implements XY arc absolute motion.
        /// </summary>
        /// <param name="deviceIndex">Device index</param>
        /// <param name="mapIndex">ListMotion index</param>
        /// <param name="XCentPosition">center of the X-axis arc</param>
        /// <param name="YCentPosition">center of the Y-axis arc</param>
        /// <param name="endAngle">angle from the start point to the end (-360~360)</param>
        /// <param name="errorCode">Error code</param>
        /// <returns></returns>
        /// <remarks>XY arc absolute motion (blocking method)</remarks>
        public static bool IxArcATo(int deviceIndex, int mapIndex, double XCentPosition, double YCentPosition, double endAngle, ref int errorCode)
        {
            // Forwards with nodeID 0. IxArcATo passes nodeID to no driver on any device type.
            return IxArcATo(deviceIndex, 0, mapIndex, XCentPosition, YCentPosition, endAngle, ref errorCode);
        }
        /// <summary>
        /// Implements XY arc absolute motion.
        /// </summary>
        /// <param name="deviceIndex">Device index</param>
        /// <param name="nodeID">Move nodeID</param>
        /// <param name="mapIndex">ListMotion index</param>
        /// <param name="XCentPosition">center of the X-axis arc</param>
        /// <param name="YCentPosition">center of the Y-axis arc</param>
        /// <param name="endAngle">angle from the start point to the end (-360~360)</param>
        /// <param name="errorCode">Error code</param>
        /// <returns></returns>
        /// <remarks>XY arc absolute motion (blocking method)</remarks>
        public static bool IxArcATo(int deviceIndex, int nodeID, int mapIndex, double XCentPosition, double YCentPosition, double endAngle, ref int errorCode)
        {
            // Any exception from the device lookup or a driver call is logged and gives false.
            // errorCode is left as it was before the failing call.
            try
            {
                // Here the centre is given as an absolute position, not an offset from the start.
                // With the axes at (10, 0), a centre of (0, 0) describes the same circle as the
                // relative offset (-10, 0) in IxArcA. As there, the slave device types have no
                // case and leave errorCode unchanged.
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.cEIP:
                        // Blocking follows the class field isBlocking. The cEIP and PCI_Pulse
                        // calls take no device ID, only mapIndex.
                        errorCode = cEIP.SafeNativeMethods.cemIxArcATo(mapIndex, XCentPosition, YCentPosition, endAngle, isBlocking);
                        Log.Add(new LogInfo(mapIndex.ToString(), "cemIxArcATo", "XCentPosition = " + XCentPosition + ". YCentPosition = " + YCentPosition + ". endAngle = " + endAngle + ". isblocking = 1", errorCode, LogLevel.CMD));
                        break;
                    case DevType.PCI_Pulse:
                        errorCode = CMM.SafeNativeMethods.cmmIxArcATo(mapIndex, XCentPosition, YCentPosition, endAngle, isBlocking);
                        Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcATo", "XCentPosition = " + XCentPosition + ". YCentPosition = " + YCentPosition + ". endAngle = " + endAngle + ". isblocking = 1", errorCode, LogLevel.CMD));
                        break;
                    case DevType.RTEX:
                        errorCode = RTEX.SafeNativeMethods.IxArcATo(Devices[deviceIndex].ID, mapIndex, XCentPosition, YCentPosition, endAngle, isBlocking);
                        Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcATo", "deviceI = " + Devices[deviceIndex].ID + ". XCentPosition = " + XCentPosition + ". YCentPosition = " + YCentPosition + ". endAngle = " + endAngle + ". isBlocking = 1", errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink3:
                        errorCode = MLink3.SafeNativeMethods.IxArcATo(Devices[deviceIndex].ID, mapIndex, XCentPosition, YCentPosition, endAngle, isBlocking);
                        Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcATo", "deviceI = " + Devices[deviceIndex].ID + ". XCentPosition = " + XCentPosition + ". YCentPosition = " + YCentPosition + ". endAngle = " + endAngle + ". isBlocking = 1", errorCode, LogLevel.CMD));
                        break;
                    case DevType.SSCNET3:
                        errorCode = SSCNET3.SafeNativeMethods.IxArcATo(Devices[deviceIndex].ID, mapIndex, XCentPosition, YCentPosition, endAngle, isBlocking);
                        Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcATo", "deviceI = " + Devices[deviceIndex].ID + ". XCentPosition = " + XCentPosition + ". YCentPosition = " + YCentPosition + ". endAngle = " + endAngle + ". isBlocking = 1", errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink2:
                        errorCode = MLink2.SafeNativeMethods.IxArcATo(Devices[deviceIndex].ID, mapIndex, XCentPosition, YCentPosition, endAngle, isBlocking);
                        Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcATo", "deviceI = " + Devices[deviceIndex].ID + ". XCentPosition = " + XCentPosition + ". YCentPosition = " + YCentPosition + ". endAngle = " + endAngle + ". isBlocking = 1", errorCode, LogLevel.CMD));
                        break;
                    case DevType.EtherCAT:
                        // Only isBlocking == 1 selects the waiting EtherCAT call; every other
                        // value selects the _NB form.
                        if (isBlocking == 1)
                        {
                            // The result comes back through the ref argument rather than a return
                            // value.
                            EtherCAT.SafeNativeMethods.ecmIxMot_ArcAng_A(Devices[deviceIndex].ID, mapIndex, XCentPosition, YCentPosition, endAngle, ref errorCode);
                            Log.Add(new LogInfo(mapIndex.ToString(), "ecmIxMot_ArcAng_A", "netID = " + Devices[deviceIndex].ID + ". XCentPosition = " + XCentPosition + 
                                                                                                 ". YCentPosition = " + YCentPosition + ". endAngle = " + endAngle, errorCode, LogLevel.CMD));
                        }
                        else
                        {
                            EtherCAT.SafeNativeMethods.ecmIxMot_ArcAng_A_NB(Devices[deviceIndex].ID, mapIndex, XCentPosition, YCentPosition, endAngle, ref errorCode);
                            Log.Add(new LogInfo(mapIndex.ToString(), "ecmIxMot_ArcAng_A_NB", "netID = " + Devices[deviceIndex].ID + ". XCentPosition = " + XCentPosition + 
                                                                                                     ". YCentPosition = " + YCentPosition + ". endAngle = " + endAngle, errorCode, LogLevel.CMD));
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArcATo", ex));
                return false;
            }
            // A code of 0 is success; any other value gives false.
            return errorCode == 0;
        }
        /// <summary>
        /// Implements XY arc absolute motion.
        /// </summary>
        /// <param name="mapIndex">ListMotion index</param>
        /// <param name="XCentPosition">center of the X-axis arc</param>
        /// <param name="YCentPosition">center of the Y-axis arc</param>
        /// <param name="endAngle">angle from the start point to the end (-360~360)</param>
        /// <param name="errorCode">Error code</param>
        /// <returns></returns>
        /// <remarks>XY arc absolute motion(non-blocking method)</remarks>
        public static bool IxArcAToStart(int mapIndex, double XCentPosition, double YCentPosition, double endAngle, ref int errorCode)
        {
            // Uses the default device, Device.DeviceIndex, and node 0. Node 0 only reaches a
            // driver for the slave device types.
            return IxArcAToStart(Device.DeviceIndex, 0, mapIndex, XCentPosition, YCentPosition, endAngle, ref errorCode);
        }
        /// <summary>
        /// Implements XY arc absolute motion.
        /// </summary>
        /// <param name="deviceIndex">Device index</param>
        /// <param name="mapIndex">ListMotion index</param>
        /// <param name="XCentPosition">center of the X-axis arc</param>
        /// <param name="YCentPosition">center of the Y-axis arc</param>
        /// <param name="endAngle">angle from the start point to the end (-360~360)</param>
        /// <param name="errorCode">Error code</param>
        /// <returns></returns>
        /// <remarks>XY arc absolute motion(non-blocking method)</remarks>
        public static bool IxArcAToStart(int deviceIndex, int mapIndex, double XCentPosition, double YCentPosition, double endAngle, ref int errorCode)
        {
            // Forwards with nodeID 0. For a slave device type, that sends the arc to node 0 under
            // the device's ID.
            return IxArcAToStart(deviceIndex, 0, mapIndex, XCentPosition, YCentPosition, endAngle, ref errorCode);
        }
        /// <summary>
        /// Implements XY arc absolute motion.
        /// </summary>
        /// <param name="deviceIndex">Device index</param>
        /// <param name="nodeID">Move nodeID</param>
        /// <param name="mapIndex">ListMotion index</param>
        /// <param name="XCentPosition">center of the X-axis arc</param>
        /// <param name="YCentPosition">center of the Y-axis arc</param>
        /// <param name="endAngle">angle from the start point to the end (-360~360)</param>
        /// <param name="errorCode">Error code</param>
        /// <returns></returns>
        /// <remarks>XY arc absolute motion(non-blocking method)</remarks>
        public static bool IxArcAToStart(int deviceIndex, int nodeID, int mapIndex, double XCentPosition, double YCentPosition, double endAngle, ref int errorCode)
        {
            // Any exception from the device lookup or a driver call is logged and gives false.
            // errorCode is left as it was before the failing call.
            try
            {
                // Like IxArcAStart, this form handles the slave device types, and only they use
                // nodeID.
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.cEIP:
                        // No isBlocking value is passed to any driver in this method.
                        errorCode = cEIP.SafeNativeMethods.cemIxArcAToStart(mapIndex, XCentPosition, YCentPosition, endAngle);
                        Log.Add(new LogInfo(mapIndex.ToString(), "cemIxArcAToStart", "XCentPosition = " + XCentPosition + ". YCentPosition = " + YCentPosition + ". endAngle = " + endAngle, errorCode, LogLevel.CMD));
                        break;
                    case DevType.PCI_Pulse:
                        errorCode = CMM.SafeNativeMethods.cmmIxArcAToStart(mapIndex, XCentPosition, YCentPosition, endAngle);
                        Log.Add(new LogInfo(mapIndex.ToString(), "cmmIxArcAToStart", "XCentPosition = " + XCentPosition + ". YCentPosition = " + YCentPosition + ". endAngle = " + endAngle, errorCode, LogLevel.CMD));
                        break;
                    case DevType.RTEX:
                        errorCode = RTEX.SafeNativeMethods.IxArcAToStart(Devices[deviceIndex].ID, mapIndex, XCentPosition, YCentPosition, endAngle);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxArcAToStart", "deviceIndex = " + Devices[deviceIndex].ID + ". XCentPosition = " + XCentPosition + ". YCentPosition = " + YCentPosition + ". endAngle = " + endAngle, errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink3:
                        errorCode = MLink3.SafeNativeMethods.IxArcAToStart(Devices[deviceIndex].ID, mapIndex, XCentPosition, YCentPosition, endAngle);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxArcAToStart", "deviceIndex = " + Devices[deviceIndex].ID + ". XCentPosition = " + XCentPosition + ". YCentPosition = " + YCentPosition + ". endAngle = " + endAngle, errorCode, LogLevel.CMD));
                        break;
                    case DevType.SSCNET3:
                        errorCode = SSCNET3.SafeNativeMethods.IxArcAToStart(Devices[deviceIndex].ID, mapIndex, XCentPosition, YCentPosition, endAngle);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxArcAToStart", "deviceIndex = " + Devices[deviceIndex].ID + ". XCentPosition = " + XCentPosition + ". YCentPosition = " + YCentPosition + ". endAngle = " + endAngle, errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink2:
                        errorCode = MLink2.SafeNativeMethods.IxArcAToStart(Devices[deviceIndex].ID, mapIndex, XCentPosition, YCentPosition, endAngle);
                        Log.Add(new LogInfo(mapIndex.ToString(), "IxArcAToStart", "deviceIndex = " + Devices[deviceIndex].ID + ". XCentPosition = " + XCentPosition + ". YCentPosition = " + YCentPosition + ". endAngle = " + endAngle, errorCode, LogLevel.CMD));
                        break;
                    case DevType.EtherCAT:
                        // EtherCAT always uses the _A_Start call here, whatever isBlocking holds.
                        EtherCAT.SafeNativeMethods.ecmIxMot_ArcAng_A_Start(Devices[deviceIndex].ID, mapIndex, XCentPosition, YCentPosition, endAngle, ref errorCode);
                        Log.Add(new LogInfo(mapIndex.ToString(), "ecmIxMot_ArcAng_A_Start", "netID = " + Devices[deviceIndex].ID + ". XCentPosition = " + XCentPosition + ". YCentPosition = " + YCentPosition + ". endAngle = " + endAngle, errorCode, LogLevel.CMD));
                        break;
                    case DevType.RT_Slave:
                        // The slave type picks the driver family: RTEX for RT_Slave, MLink2 for
                        // ML2_Slave and MLink3 for ML3_Slave.
                        errorCode = RTEX.SafeNativeMethods.PmIxArcAToStart(Devices[deviceIndex].ID, nodeID, mapIndex, XCentPosition, YCentPosition, endAngle);
                        Log.Add(new LogInfo(mapIndex.ToString(), "PmIxArcAToStart", "deviceIndex = " + Devices[deviceIndex].ID + ". nodeID = " + nodeID + ". XCentPosition = " + XCentPosition + ". YCentPosition = " + YCentPosition + ". endAngle = " + endAngle, errorCode, LogLevel.CMD));
                        break;
                    case DevType.ML2_Slave:
                        errorCode = MLink2.SafeNativeMethods.PmIxArcAToStart(Devices[deviceIndex].ID, nodeID, mapIndex, XCentPosition, YCentPosition, endAngle);
                        Log.Add(new LogInfo(mapIndex.ToString(), "PmIxArcAToStart", "deviceIndex = " + Devices[deviceIndex].ID + ". nodeID = " + nodeID + ". XCentPosition = " + XCentPosition + ". YCentPosition = " + YCentPosition + ". endAngle = " + endAngle, errorCode, LogLevel.CMD));
                        break;
                    case DevType.ML3_Slave:
                        errorCode = MLink3.SafeNativeMethods.PmIxArcAToStart(Devices[deviceIndex].ID, nodeID, mapIndex, XCentPosition, YCentPosition, endAngle);
                        Log.Add(new LogInfo(mapIndex.ToString(), "PmIxArcAToStart", "deviceIndex = " + Devices[deviceIndex].ID + ". nodeID = " + nodeID + ". XCentPosition = " + XCentPosition + ". YCentPosition = " + YCentPosition + ". endAngle = " + endAngle, errorCode, LogLevel.CMD));
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(mapIndex.ToString(), "IxArcAToStart", ex));
                return false;
            }
            // A code of 0 is success; any other value gives false.
            return errorCode == 0;
        }
        #endregion

        #region Define - Arc XY 2Point
        #region Arc XY relative (2Point)
        /// <summary>
        /// Implements XY arc relative motion.
        /// </summary>
        /// <param name="mapIndex">ListMotion index</param>
        /// <param name="XCentOffset">center of the X-axis arc offset from the start</param>
        /// <param name="YCentOffset">center of the Y-axis arc offset from the start</param>
        /// <param name="XEndPointDist">X-axis end point distance from the start point</param>
        /// <param name="YEndPointDist">Y-axis end point distance from the start point</param>
        /// <param name="direction">Direction(0:CCW, 1:CW)</param>
        /// <param name="errorCode">Error code</param>
        /// <returns></returns>
        /// <remarks>XY arc relative motion(blocking method)</remarks>
        public static bool IxArcP(int mapIndex, double XCentOffset, double YCentOffset, double XEndPointDist, double YEndPointDist, int direction, ref int errorCode)
        {
            // Uses the default device, Device.DeviceIndex, and node 0. As a worked case, with the
            // axes at (10, 0), a centre offset of (-10, 0) and end distances of (-10, 10) give
            // centre (0, 0) and end (0, 10). Both the start and the end lie 10 from the centre,
            // and direction 0 (CCW) makes it a quarter arc.
            return IxArcP(Device.DeviceIndex, 0, mapIndex, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction, ref errorCode);
        }
        /// <summary>
        /// Implements XY arc relative motion.
        /// </summary>
        /// <param name="deviceIndex">Device index</param>
        /// <param name="mapIndex">ListMotion index</param>
        /// <param name="XCentOffset">center of the X-axis arc offset from the start</param>
        /// <param name="YCentOffset">center of the Y-axis arc offset from the start</param>
        /// <param name="XEndPointDist">X-axis end point distance from the start point</param>
        /// <param name="YEndPointDist">Y-axis end point distance from the start point</param>
        /// <param name="direction">Direction(0:CCW, 1:CW)</param>
        /// <param name="errorCode">Error code</param>
        /// <returns></returns>
        /// <remarks>XY arc relative motion(blocking method)</remarks>
        public static bool IxArcP(int deviceIndex, int mapIndex, double XCentOffset, double YCentOffset, double XEndPointDist, double YEndPointDist, int direction, ref int errorCode)
        {
            // Forwards with nodeID 0. Both end distances are measured from the start point, like
            // the centre offset.
            return IxArcP(deviceIndex, 0, mapIndex, XCentOffset, YCentOffset, XEndPointDist, YEndPointDist, direction, ref errorCode);
        }
        #endregion
        #endregion
    }
}
