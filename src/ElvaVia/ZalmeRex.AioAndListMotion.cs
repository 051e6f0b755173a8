/*
 * Routes analog I/O channel access and list-motion commands to the library of the device chosen by
 * index in Devices. The analog methods find the module whose channel range holds a global channel
 * number, then read or assign a property of that channel object. Each list-motion operation has a
 * short overload that uses Device.DeviceIndex and a full overload that switches on
 * Devices[deviceIndex].DeviceType. The full overload calls that library, stores the status in
 * errorCode, logs the call, and returns true only when errorCode is 0. Exceptions are logged and
 * turned into false, or into a depth of 0 for LmGetQueDepth.
 */
using System;
using System.Collections.Generic;
using ElvaVia.CMM;
using ElvaVia.IO;

namespace ElvaVia
{
    public static partial class ZalmeRex
    {

        #region I/O
        //------------------------------------------------
        // Analog Input/Output API
        //------------------------------------------------
        public static double GetAiValue(int deviceIndex, int globalCh)
        {
            // Find picks the first AI module whose range [chOffset, chOffset + chCount) holds
            // globalCh. With chOffset 8 and chCount 4 it matches channels 8-11, and globalCh 10
            // becomes local index 2. If no module covers the channel, Find returns null and the
            // next line throws NullReferenceException, which is not caught here.
            DevInfo_IO ioInfo = Devices[deviceIndex].aiList.Find(x => x.chOffset <= globalCh && x.chOffset + x.chCount > globalCh);
            // The as-cast yields null when the channel object is not a ChInfo_AI, which also
            // throws as soon as AiValue is read.
            return (ioInfo.chList[globalCh - ioInfo.chOffset] as ChInfo_AI).AiValue;
        }
        public static int GetAiRangeMode(int deviceIndex, int globalCh)
        {
            // Uses the same range lookup as GetAiValue and returns the channel's stored range
            // mode.
            DevInfo_IO ioInfo = Devices[deviceIndex].aiList.Find(x => x.chOffset <= globalCh && x.chOffset + x.chCount > globalCh);
            return (ioInfo.chList[globalCh - ioInfo.chOffset] as ChInfo_AI).AiRangeMode;
        }
        public static void SetAiRangeMode(int deviceIndex, int globalCh, int rangeMode)
        {
            // Assigns through the channel's AiRangeMode property; any effect beyond storing the
            // value comes from that property.
            DevInfo_IO ioInfo = Devices[deviceIndex].aiList.Find(x => x.chOffset <= globalCh && x.chOffset + x.chCount > globalCh);
            (ioInfo.chList[globalCh - ioInfo.chOffset] as ChInfo_AI).AiRangeMode = rangeMode;
        }
        public static int GetAoDigit(int deviceIndex, int globalCh, ref int errorCode)
        {
            // The AO methods use the same lookup over aoList instead of aiList. A channel outside
            // every AO module, or one that is not a ChInfo_AO, throws.
            DevInfo_IO ioInfo = Devices[deviceIndex].aoList.Find(x => x.chOffset <= globalCh && x.chOffset + x.chCount > globalCh);
            return (ioInfo.chList[globalCh - ioInfo.chOffset] as ChInfo_AO).AoDigit;
        }
        public static void SetAoDigit(int deviceIndex, int globalCh, int aoDigit, ref int errorCode)
        {
            // Writes through the AoDigit property; the value passes through without range checks
            // here.
            DevInfo_IO ioInfo = Devices[deviceIndex].aoList.Find(x => x.chOffset <= globalCh && x.chOffset + x.chCount > globalCh);
            (ioInfo.chList[globalCh - ioInfo.chOffset] as ChInfo_AO).AoDigit = aoDigit;
        }
        public static double GetAoVolt(int deviceIndex, int globalCh, ref int errorCode)
        {
            // Reads the voltage held by the channel object via its AoVolt property.
            DevInfo_IO ioInfo = Devices[deviceIndex].aoList.Find(x => x.chOffset <= globalCh && x.chOffset + x.chCount > globalCh);
            return (ioInfo.chList[globalCh - ioInfo.chOffset] as ChInfo_AO).AoVolt;
        }
        public static void SetAoVolt(int deviceIndex, int globalCh, double aoVolt, ref int errorCode)
        {
            // Sets AoVolt on the matched channel; the lookup and failure cases match SetAoDigit.
            DevInfo_IO ioInfo = Devices[deviceIndex].aoList.Find(x => x.chOffset <= globalCh && x.chOffset + x.chCount > globalCh);
            (ioInfo.chList[globalCh - ioInfo.chOffset] as ChInfo_AO).AoVolt = aoVolt;
        }
        public static double GetAoCurrent(int deviceIndex, int globalCh, ref int errorCode)
        {
            // Returns the channel's AoCurrent value; this shares the lookup and failure cases of
            // the other AO getters.
            DevInfo_IO ioInfo = Devices[deviceIndex].aoList.Find(x => x.chOffset <= globalCh && x.chOffset + x.chCount > globalCh);
            return (ioInfo.chList[globalCh - ioInfo.chOffset] as ChInfo_AO).AoCurrent;
        }
        public static void SetAoCurrent(int deviceIndex, int globalCh, double aoCurrent, ref int errorCode)
        {
            // Sets AoCurrent on the channel found by the same range test.
            DevInfo_IO ioInfo = Devices[deviceIndex].aoList.Find(x => x.chOffset <= globalCh && x.chOffset + x.chCount > globalCh);
            (ioInfo.chList[globalCh - ioInfo.chOffset] as ChInfo_AO).AoCurrent = aoCurrent;
        }
        public static int GetAoRangeMode(int deviceIndex, int globalCh, ref int errorCode)
        {
            // Reads the AO channel's range mode.
            DevInfo_IO ioInfo = Devices[deviceIndex].aoList.Find(x => x.chOffset <= globalCh && x.chOffset + x.chCount > globalCh);
            return (ioInfo.chList[globalCh - ioInfo.chOffset] as ChInfo_AO).AoRangeMode;
        }
        public static void SetAoRangeMode(int deviceIndex, int globalCh, int aoRangeMode, ref int errorCode)
        {
            // Stores the AO range mode through the channel property.
            DevInfo_IO ioInfo = Devices[deviceIndex].aoList.Find(x => x.chOffset <= globalCh && x.chOffset + x.chCount > globalCh);
            (ioInfo.chList[globalCh - ioInfo.chOffset] as ChInfo_AO).AoRangeMode = aoRangeMode;
        }
        #endregion

        #region List Motion
        //------------------------------------------------
        // List Motion
        //------------------------------------------------
        public static bool LmxStart(int lmIndex, int axisMask, ref int errorCode)
        {
            // The short overloads act on the current device through Device.DeviceIndex, so the
            // current device must be set before they are called.
            return LmxStart(Device.DeviceIndex, lmIndex, axisMask, ref errorCode);
        }
        /// <summary>
        /// Starts list motion lmIndex for the axes in axisMask.
        /// </summary>
        public static bool LmxStart(int deviceIndex, int lmIndex, int axisMask, ref int errorCode)
        {
            try
            {
                // A device type without a case, such as cEIP here, calls nothing. The method then
                // returns whatever errorCode value the caller passed in, compared with 0.
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.PCI_Pulse:
                        // The CMM pulse call takes no device ID. axisMask goes in as its first
                        // mask and 0 as its second.
                        errorCode = SafeNativeMethods.cmmLmxStart(lmIndex, axisMask, 0);
                        Log.Add(new LogInfo(Device.DeviceType, "cmmLmxStart", $"lmIndex = {lmIndex}. axisMask1 = {axisMask}. axisMask2 = 0", errorCode, LogLevel.CMD));
                        break;
                    case DevType.RTEX:
                        // Each NEMO library takes the device ID, the list index, start mode 0 and
                        // then the axis mask.
                        errorCode = RTEX.SafeNativeMethods.LmxStart(Devices[deviceIndex].ID, lmIndex, 0, axisMask);
                        Log.Add(new LogInfo(Device.DeviceType, "LmxStart", $"lmIndex = {lmIndex}. lmStartMode = 0. axisMask = {axisMask}", errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink3:
                        errorCode = MLink3.SafeNativeMethods.LmxStart(Devices[deviceIndex].ID, lmIndex, 0, axisMask);
                        Log.Add(new LogInfo(Device.DeviceType, "LmxStart", $"lmIndex = {lmIndex}. lmStartMode = 0. axisMask = {axisMask}", errorCode, LogLevel.CMD));
                        break;
                    case DevType.SSCNET3:
                        errorCode = SSCNET3.SafeNativeMethods.LmxStart(Devices[deviceIndex].ID, lmIndex, 0, axisMask);
                        Log.Add(new LogInfo(Device.DeviceType, "LmxStart", $"lmIndex = {lmIndex}. lmStartMode = 0. axisMask = {axisMask}", errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink2:
                        errorCode = MLink2.SafeNativeMethods.LmxStart(Devices[deviceIndex].ID, lmIndex, 0, axisMask);
                        Log.Add(new LogInfo(Device.DeviceType, "LmxStart", $"lmIndex = {lmIndex}. lmStartMode = 0. axisMask = {axisMask}", errorCode, LogLevel.CMD));
                        break;
                    case DevType.EtherCAT:
                        // EtherCAT runs list lmIndex on network Devices[deviceIndex].ID and does
                        // not receive axisMask. Its status arrives through ref errorCode rather
                        // than a return value.
                        EtherCAT.SafeNativeMethods.ecmLmCtl_Run(Devices[deviceIndex].ID, lmIndex, ref errorCode);
                        Log.Add(new LogInfo(Device.DeviceType, "ecmLmCtl_Run", $"netID = {Devices[deviceIndex].ID}", errorCode, LogLevel.CMD));
                        break;
                }
            }
            catch (Exception ex)
            {
                // An exception ends in false and leaves errorCode as it was before the failing
                // call. Examples are an index outside Devices, or a library DLL that cannot be
                // loaded.
                Log.Add(new LogInfo(Device.DeviceType, "LmxStart", ex));
                return false;
            }
            return errorCode == 0;
        }
        public static bool LmxEnd(int lmIndex, ref int errorCode)
        {
            return LmxEnd(Device.DeviceIndex, lmIndex, ref errorCode);
        }
        /// <summary>
        /// Ends list motion lmIndex on the chosen device; cEIP has no case, so it does nothing.
        /// </summary>
        public static bool LmxEnd(int deviceIndex, int lmIndex, ref int errorCode)
        {
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.PCI_Pulse:
                        // The pulse library ends the list by lmIndex alone, without a device ID.
                        errorCode = SafeNativeMethods.cmmLmxEnd(lmIndex);
                        Log.Add(new LogInfo(Device.DeviceType, "cmmLmxEnd", $"lmIndex = {lmIndex}", errorCode, LogLevel.CMD));
                        break;
                    case DevType.RTEX:
                        errorCode = RTEX.SafeNativeMethods.LmxEnd(Devices[deviceIndex].ID, lmIndex);
                        Log.Add(new LogInfo(Device.DeviceType, "LmxEnd", $"deviceIndex = {Devices[deviceIndex].ID}", errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink3:
                        errorCode = MLink3.SafeNativeMethods.LmxEnd(Devices[deviceIndex].ID, lmIndex);
                        Log.Add(new LogInfo(Device.DeviceType, "LmxEnd", $"deviceIndex = {Devices[deviceIndex].ID}", errorCode, LogLevel.CMD));
                        break;
                    case DevType.SSCNET3:
                        errorCode = SSCNET3.SafeNativeMethods.LmxEnd(Devices[deviceIndex].ID, lmIndex);
                        Log.Add(new LogInfo(Device.DeviceType, "LmxEnd", $"deviceIndex = {Devices[deviceIndex].ID}", errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink2:
                        errorCode = MLink2.SafeNativeMethods.LmxEnd(Devices[deviceIndex].ID, lmIndex);
                        Log.Add(new LogInfo(Device.DeviceType, "LmxEnd", $"deviceIndex = {Devices[deviceIndex].ID}", errorCode, LogLevel.CMD));
                        break;
                    case DevType.EtherCAT:
                        // This is the same native call that LmEndList uses for EtherCAT.
                        EtherCAT.SafeNativeMethods.ecmLmCtl_End(Devices[deviceIndex].ID, lmIndex, ref errorCode);
                        Log.Add(new LogInfo(Device.DeviceType, "ecmLmCtl_End", errorCode, LogLevel.CMD));
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Device.DeviceType, "LmxEnd", ex));
                return false;
            }
            return errorCode == 0;
        }
        public static bool LmxGetStates(int lmIndex, int lmStatesId, ref int lmStatesVal, ref int errorCode)
        {
            return LmxGetStates(Device.DeviceIndex, lmIndex, lmStatesId, ref lmStatesVal, ref errorCode);
        }
        /// <summary>
        /// Reads the state selected by lmStatesId into lmStatesVal. Only the pulse and the four
        /// NEMO libraries have cases, so for other types lmStatesVal keeps its incoming value.
        /// </summary>
        public static bool LmxGetStates(int deviceIndex, int lmIndex, int lmStatesId, ref int lmStatesVal, ref int errorCode)
        {
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.PCI_Pulse:
                        errorCode = SafeNativeMethods.cmmLmxGetSts(lmIndex, lmStatesId, ref lmStatesVal);
                        // Logged at LogLevel.ALL, as the reads elsewhere in this file are;
                        // commands use CMD.
                        Log.Add(new LogInfo(Device.DeviceType, "cmmLmxGetSts", $"lmIndex = {lmIndex}. lmStatesId = {lmStatesId}. lmStatesVal = {lmStatesVal}", errorCode, LogLevel.ALL));
                        break;
                    case DevType.RTEX:
                        errorCode = RTEX.SafeNativeMethods.LmxGetStates(Devices[deviceIndex].ID, lmIndex, lmStatesId, ref lmStatesVal);
                        Log.Add(new LogInfo(Device.DeviceType, "LmxGetStates", $"lmIndex = {lmIndex}. lmStatesId = {lmStatesId}. lmStatesVal = {lmStatesVal}", errorCode, LogLevel.ALL));
                        break;
                    case DevType.MLink3:
                        errorCode = MLink3.SafeNativeMethods.LmxGetStates(Devices[deviceIndex].ID, lmIndex, lmStatesId, ref lmStatesVal);
                        Log.Add(new LogInfo(Device.DeviceType, "LmxGetStates", $"lmIndex = {lmIndex}. lmStatesId = {lmStatesId}. lmStatesVal = {lmStatesVal}", errorCode, LogLevel.ALL));
                        break;
                    case DevType.SSCNET3:
                        errorCode = SSCNET3.SafeNativeMethods.LmxGetStates(Devices[deviceIndex].ID, lmIndex, lmStatesId, ref lmStatesVal);
                        Log.Add(new LogInfo(Device.DeviceType, "LmxGetStates", $"lmIndex = {lmIndex}. lmStatesId = {lmStatesId}. lmStatesVal = {lmStatesVal}", errorCode, LogLevel.ALL));
                        break;
                    case DevType.MLink2:
                        errorCode = MLink2.SafeNativeMethods.LmxGetStates(Devices[deviceIndex].ID, lmIndex, lmStatesId, ref lmStatesVal);
                        Log.Add(new LogInfo(Device.DeviceType, "LmxGetStates", $"lmIndex = {lmIndex}. lmStatesId = {lmStatesId}. lmStatesVal = {lmStatesVal}", errorCode, LogLevel.ALL));
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Device.DeviceType, "LmxGetStates", ex));
                return false;
            }
            return errorCode == 0;
        }
        public static bool LmxSetNextItemId(int lmIndex, int seqID, ref int errorCode)
        {
            return LmxSetNextItemId(Device.DeviceIndex, lmIndex, seqID, ref errorCode);
        }
        /// <summary>
        /// Sets the item of list lmIndex that runs next. On EtherCAT this becomes
        /// ecmLmCfg_SetStepId, and each case is logged at SETUPCHANGE.
        /// </summary>
        public static bool LmxSetNextItemId(int deviceIndex, int lmIndex, int seqID, ref int errorCode)
        {
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.PCI_Pulse:
                        errorCode = SafeNativeMethods.cmmLmxSetNextItemId(lmIndex, seqID);
                        Log.Add(new LogInfo(Device.DeviceType, "LmxSetNextItemId", $"lmIndex = {lmIndex}. seqID = {seqID}", errorCode, LogLevel.SETUPCHANGE));
                        break;
                    case DevType.RTEX:
                        errorCode = RTEX.SafeNativeMethods.LmxSetNextItemId(Devices[deviceIndex].ID, lmIndex, seqID);
                        Log.Add(new LogInfo(Device.DeviceType, "LmxSetNextItemId", $"lmIndex = {lmIndex}. seqID = {seqID}", errorCode, LogLevel.SETUPCHANGE));
                        break;
                    case DevType.MLink3:
                        errorCode = MLink3.SafeNativeMethods.LmxSetNextItemId(Devices[deviceIndex].ID, lmIndex, seqID);
                        Log.Add(new LogInfo(Device.DeviceType, "LmxSetNextItemId", $"lmIndex = {lmIndex}. seqID = {seqID}", errorCode, LogLevel.SETUPCHANGE));
                        break;
                    case DevType.SSCNET3:
                        errorCode = SSCNET3.SafeNativeMethods.LmxSetNextItemId(Devices[deviceIndex].ID, lmIndex, seqID);
                        Log.Add(new LogInfo(Device.DeviceType, "LmxSetNextItemId", $"lmIndex = {lmIndex}. seqID = {seqID}", errorCode, LogLevel.SETUPCHANGE));
                        break;
                    case DevType.EtherCAT:
                        EtherCAT.SafeNativeMethods.ecmLmCfg_SetStepId(Devices[deviceIndex].ID, lmIndex, seqID, ref errorCode);
                        Log.Add(new LogInfo(Device.DeviceType, "LmxSetNextItemId", $"lmIndex = {lmIndex}. seqID = {seqID}", errorCode, LogLevel.SETUPCHANGE));
                        break;
                    case DevType.MLink2:
                        errorCode = MLink2.SafeNativeMethods.LmxSetNextItemId(Devices[deviceIndex].ID, lmIndex, seqID);
                        Log.Add(new LogInfo(Device.DeviceType, "LmxSetNextItemId", $"lmIndex = {lmIndex}. seqID = {seqID}", errorCode, LogLevel.SETUPCHANGE));
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Device.DeviceType, "LmxSetNextItemId", ex));
                return false;
            }
            return errorCode == 0;
        }
        public static bool LmBeginList(int lmIndex, int axisMask, ref int errorCode)
        {
            return LmBeginList(Device.DeviceIndex, lmIndex, axisMask, ref errorCode);
        }
        /// <summary>
        /// Opens list lmIndex for recording with the axes in axisMask. Only the pulse, cEIP and
        /// EtherCAT types have cases.
        /// </summary>
        public static bool LmBeginList(int deviceIndex, int lmIndex, int axisMask, ref int errorCode)
        {
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.PCI_Pulse:
                        // The pulse library maps the axes first and then begins the list.
                        // errorCode is overwritten by the second call, so the return reflects
                        // cmmLmBeginList, and a mapping failure shows only in its own log line.
                        errorCode = SafeNativeMethods.cmmLmMapAxes(lmIndex, axisMask, 0);
                        Log.Add(new LogInfo(Device.DeviceType, "cmmLmMapAxes", $"mapMask1 = {axisMask}. mapMask2 = 0", errorCode, LogLevel.CMD));
                        errorCode = SafeNativeMethods.cmmLmBeginList(lmIndex);
                        Log.Add(new LogInfo(Device.DeviceType, "cmmLmBeginList", errorCode, LogLevel.CMD));
                        break;
                    case DevType.cEIP:
                        // cEIP passes lmIndex as both of its first two arguments, followed by the
                        // mask.
                        errorCode = cEIP.SafeNativeMethods.cemLmBeginList(lmIndex, lmIndex, axisMask);
                        Log.Add(new LogInfo(Device.DeviceType, "cemLmBeginList", $"mapMask = {axisMask}", errorCode, LogLevel.CMD));
                        break;
                    case DevType.EtherCAT:
                        // The mask is cast to uint. In the default unchecked context a negative
                        // int keeps its bits, so -1 becomes 0xFFFFFFFF and all 32 bits stay
                        // usable. The trailing 0 is the second mask.
                        EtherCAT.SafeNativeMethods.ecmLmCtl_Begin(Devices[deviceIndex].ID, lmIndex, (uint)axisMask, 0, ref errorCode);
                        Log.Add(new LogInfo(Device.DeviceType, "ecmLmCtl_Begin", $"netID = {lmIndex}. mapMask1 = {axisMask}. mapMask2 = 0", errorCode, LogLevel.CMD));
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Device.DeviceType, "LmBeginList", ex));
                return false;
            }
            return errorCode == 0;
        }
        public static bool LmClearQueue(int lmIndex, ref int errorCode)
        {
            return LmClearQueue(Device.DeviceIndex, lmIndex, ref errorCode);
        }
        /// <summary>
        /// Only EtherCAT has a case here; for other types nothing is called and the incoming
        /// errorCode decides the result.
        /// </summary>
        public static bool LmClearQueue(int deviceIndex, int lmIndex, ref int errorCode)
        {
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.EtherCAT:
                        EtherCAT.SafeNativeMethods.ecmLmCtl_ClearQue(Devices[deviceIndex].ID, lmIndex, ref errorCode);
                        Log.Add(new LogInfo(Device.DeviceType, "ecmLmCtl_ClearQue", $"netID = {lmIndex}. LmMapIndex = {lmIndex}", errorCode, LogLevel.CMD));
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Device.DeviceType, "LmClearQueue", ex));
                return false;
            }
            return errorCode == 0;
        }
        public static bool LmSetQueDepth(int lmIndex, int queDepth, ref int errorCode)
        {
            return LmSetQueDepth(Device.DeviceIndex, lmIndex, queDepth, ref errorCode);
        }
        /// <summary>
        /// EtherCAT only: sets the queue depth of list lmIndex on network Devices[deviceIndex].ID.
        /// </summary>
        public static bool LmSetQueDepth(int deviceIndex, int lmIndex, int queDepth, ref int errorCode)
        {
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.EtherCAT:
                        EtherCAT.SafeNativeMethods.ecmLmCfg_SetQueDepth(Devices[deviceIndex].ID, lmIndex, queDepth, ref errorCode);
                        Log.Add(new LogInfo(Device.DeviceType, "ecmLmCfg_SetQueDepth", $"netID : {lmIndex}. LmMapIndex :{lmIndex}, QueDepth : {queDepth}", errorCode, LogLevel.CMD));
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Device.DeviceType, "LmSetQueDepth", ex));
                return false;
            }
            return errorCode == 0;
        }
        public static int LmGetQueDepth(int lmIndex, ref int errorCode)
        {
            return LmGetQueDepth(Device.DeviceIndex, lmIndex, ref errorCode);
        }
        /// <summary>
        /// Returns the queue depth itself, not a success flag, and the status travels in errorCode.
        /// The result is 0 for non-EtherCAT devices or after an exception.
        /// </summary>
        public static int LmGetQueDepth(int deviceIndex, int lmIndex, ref int errorCode)
        {
            int value = 0;
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.EtherCAT:
                        value = EtherCAT.SafeNativeMethods.ecmLmCfg_GetQueDepth(Devices[deviceIndex].ID, lmIndex, ref errorCode);
                        Log.Add(new LogInfo(Device.DeviceType, "ecmLmCfg_GetQueDepth", $"netID : {lmIndex}. LmMapIndex :{lmIndex}, QueDepth : {value}", errorCode, LogLevel.CMD));
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Device.DeviceType, "LmSetQueDepth", ex));
            }
            return value;
        }
        public static bool LmEndList(int lmIndex, ref int errorCode)
        {
            return LmEndList(Device.DeviceIndex, lmIndex, ref errorCode);
        }
        /// <summary>
        /// Closes the recording of list lmIndex. It covers the same three device types as
        /// LmBeginList.
        /// </summary>
        public static bool LmEndList(int deviceIndex, int lmIndex, ref int errorCode)
        {
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.PCI_Pulse:
                        errorCode = SafeNativeMethods.cmmLmEndList(lmIndex);
                        Log.Add(new LogInfo(Device.DeviceType, "cmmLmEndList", errorCode, LogLevel.CMD));
                        break;
                    case DevType.cEIP:
                        errorCode = cEIP.SafeNativeMethods.cemLmEndList(lmIndex);
                        Log.Add(new LogInfo(Device.DeviceType, "cemLmEndList", errorCode, LogLevel.CMD));
                        break;
                    case DevType.EtherCAT:
                        EtherCAT.SafeNativeMethods.ecmLmCtl_End(Devices[deviceIndex].ID, lmIndex, ref errorCode);
                        Log.Add(new LogInfo(Device.DeviceType, "ecmLmCtl_End", errorCode, LogLevel.CMD));
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Device.DeviceType, "LmEndList", ex));
                return false;
            }
            return errorCode == 0;
        }
        public static bool LmStart(int lmIndex, ref int errorCode)
        {
            return LmStart(Device.DeviceIndex, lmIndex, ref errorCode);
        }
        /// <summary>
        /// Runs a recorded list on a pulse, cEIP or EtherCAT device. For EtherCAT this is the same
        /// ecmLmCtl_Run call that LmxStart makes.
        /// </summary>
        public static bool LmStart(int deviceIndex, int lmIndex, ref int errorCode)
        {
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.PCI_Pulse:
                        errorCode = SafeNativeMethods.cmmLmStartMotion(lmIndex);
                        Log.Add(new LogInfo(Device.DeviceType, "cmmLmStartMotion", errorCode, LogLevel.CMD));
                        break;
                    case DevType.cEIP:
                        errorCode = cEIP.SafeNativeMethods.cemLmStart(lmIndex);
                        Log.Add(new LogInfo(Device.DeviceType, "cemLmStart", errorCode, LogLevel.CMD));
                        break;
                    case DevType.EtherCAT:
                        EtherCAT.SafeNativeMethods.ecmLmCtl_Run(Devices[deviceIndex].ID, lmIndex, ref errorCode);
                        Log.Add(new LogInfo(Device.DeviceType, "ecmLmCtl_Run", $"netID = {Devices[deviceIndex].ID}", errorCode, LogLevel.CMD));
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Device.DeviceType, "LmStart", ex));
                return false;
            }
            return errorCode == 0;
        }
        public static bool LmDelay(int lmIndex, int delayTime_ms, ref int errorCode)
        {
            return LmDelay(Device.DeviceIndex, lmIndex, delayTime_ms, ref errorCode);
        }
        /// <summary>
        /// EtherCAT only: calls ecmLmCmd_Delay for list lmIndex with delayTime_ms in milliseconds.
        /// </summary>
        public static bool LmDelay(int deviceIndex, int lmIndex, int delayTime_ms, ref int errorCode)
        {
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.EtherCAT:
                        EtherCAT.SafeNativeMethods.ecmLmCmd_Delay(Devices[deviceIndex].ID, lmIndex, delayTime_ms, ref errorCode);
                        Log.Add(new LogInfo(Device.DeviceType, "ecmLmCmd_Delay", $"netID : {Devices[deviceIndex].ID}, lmIndex : {lmIndex}, delayTime_ms : {delayTime_ms}", errorCode, LogLevel.CMD));
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Device.DeviceType, "LmStart", ex));
                return false;
            }
            return errorCode == 0;
        }
        public static bool LmxPause(int lmIndex, ref int errorCode)
        {
            return LmxPause(Device.DeviceIndex, lmIndex, ref errorCode);
        }
        /// <summary>
        /// Pauses by device type: the pulse library uses cmmLmxPause and the NEMO libraries use
        /// LmxSuspend with mode 1. EtherCAT calls ecmLmCtl_Stop with its flag true, where LmxStop
        /// passes false.
        /// </summary>
        public static bool LmxPause(int deviceIndex, int lmIndex, ref int errorCode)
        {
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.PCI_Pulse:
                        errorCode = SafeNativeMethods.cmmLmxPause(lmIndex);
                        Log.Add(new LogInfo(Device.DeviceType, "cmmLmxPause", $"lmIndex = {lmIndex}", errorCode, LogLevel.CMD));
                        break;
                    case DevType.RTEX:
                        errorCode = RTEX.SafeNativeMethods.LmxSuspend(Devices[deviceIndex].ID, lmIndex, 1);
                        Log.Add(new LogInfo(Device.DeviceType, "LmxSuspend", "SuspendMode = 1", errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink2:
                        errorCode = MLink2.SafeNativeMethods.LmxSuspend(Devices[deviceIndex].ID, lmIndex, 1);
                        Log.Add(new LogInfo(Device.DeviceType, "LmxSuspend", "SuspendMode = 1", errorCode, LogLevel.CMD));
                        break;
                    case DevType.MLink3:
                        errorCode = MLink3.SafeNativeMethods.LmxSuspend(Devices[deviceIndex].ID, lmIndex, 1);
                        Log.Add(new LogInfo(Device.DeviceType, "LmxSuspend", "SuspendMode = 1", errorCode, LogLevel.CMD));
                        break;
                    case DevType.SSCNET3:
                        errorCode = SSCNET3.SafeNativeMethods.LmxSuspend(Devices[deviceIndex].ID, lmIndex, 1);
                        Log.Add(new LogInfo(Device.DeviceType, "LmxSuspend", "SuspendMode = 1", errorCode, LogLevel.CMD));
                        break;
                    case DevType.EtherCAT:
                        EtherCAT.SafeNativeMethods.ecmLmCtl_Stop(Devices[deviceIndex].ID, lmIndex, true, 100, ref errorCode);
                        Log.Add(new LogInfo(Device.DeviceType, "ecmLmCtl_Stop", $"IsComptCurStep = true, DecelTime = 0", errorCode, LogLevel.CMD));
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Device.DeviceType, "ListMotion Stop", ex));
                return false;
            }
            return errorCode == 0;
        }
        public static bool LmxStop(int lmIndex, ref int errorCode)
        {
            return LmxStop(Device.DeviceIndex, lmIndex, ref errorCode);
        }
        /// <summary>
        /// Stops list lmIndex. The pulse library aborts it with cmmLmAbortMotion, and EtherCAT
        /// stops it and may also end and reset it.
        /// </summary>
        public static bool LmxStop(int deviceIndex, int lmIndex, ref int errorCode)
        {
            try
            {
                switch (Devices[deviceIndex].DeviceType)
                {
                    case DevType.PCI_Pulse:
                        errorCode = SafeNativeMethods.cmmLmAbortMotion(lmIndex);
                        Log.Add(new LogInfo(deviceIndex, "cmmLmAbortMotion", $"lmIndex = {lmIndex}", errorCode, LogLevel.CMD));
                        break;
                    case DevType.RTEX:
                    case DevType.MLink2:
                    case DevType.MLink3:
                    case DevType.SSCNET3:
                        // The NEMO types call Motion.LmxEnd with no arguments, so errorCode is not
                        // set here. The return reflects its incoming value.
                        Motion.LmxEnd();
                        break;
                    case DevType.EtherCAT:
                        // EtherCAT stops first. While canReset is true, it then ends the list and
                        // resets all list motion on the network, and errorCode ends as the status
                        // of the last call made.
                        EtherCAT.SafeNativeMethods.ecmLmCtl_Stop(Devices[deviceIndex].ID, lmIndex, false, 100, ref errorCode);
                        if (canReset)
                        {
                            try
                            {
                                EtherCAT.SafeNativeMethods.ecmLmCtl_End(Devices[deviceIndex].ID, lmIndex, ref errorCode);
                                EtherCAT.SafeNativeMethods.ecmLmResetAll(Devices[deviceIndex].ID, ref errorCode);
                            }
                            catch (DllNotFoundException)
                            {
                                // canReset is static and shared, so once the DLL cannot be loaded
                                // for these calls, every later stop skips the end and reset steps
                                // for the rest of the process.
                                canReset = false;
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.Add(new LogInfo(Device.DeviceType, "ListMotion Stop", ex));
                return false;
            }
            return errorCode == 0;
        }
        /// <summary>
        /// Like the other short overloads, this uses the current device's index.
        /// </summary>
        public static bool LmxResume(int lmIndex, ref int errorCode)
        {
            return LmxResume(Device.DeviceIndex, lmIndex, ref errorCode);
        }
        #endregion
    }
}
