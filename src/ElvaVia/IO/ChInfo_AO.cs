/*
 * Drives one analog output channel across several motion-network and data-acquisition back ends,
 * choosing the native call from the device type in the shared device info. Each of the digit, volt
 * and current properties sends a set to the matching native library, stores the returned status in
 * the inherited errorCode field, logs the call, and updates its cached field only when that status
 * is zero. Reads reach the hardware only for the EtherCAT types; every other type gets back the
 * value cached by the last successful set. The range mode property reads and writes a CoE SDO
 * entry for the EtherCAT types. The constructor fixes whether EtherCAT values travel as integers
 * or doubles, and that choice steers every EtherCAT branch in the volt and current paths.
 */
using ElvaVia.CNet;
using ElvaVia.CPSD;
using ElvaVia.DX;
using ElvaVia.EtherCAT;
using ElvaVia.LX;
using ElvaVia.MLink2;
using ElvaVia.MLink3;
using ElvaVia.RTEX;
using System;
using System.Threading;
using ElvaVia.cEIP;

namespace ElvaVia.IO
{
    /// <summary>
    /// Every member reads and overwrites the inherited errorCode field, so a call's status is only
    /// meaningful until the next native call on the same instance replaces it.
    /// </summary>
    public class ChInfo_AO : ChInfo_AIO
    {
        /// <summary>
        /// Cached digit value: the setter updates it only after a zero status, and for device types
        /// the getter does not query, the getter returns it unchanged.
        /// </summary>
        protected int aoDigit;
        /// <summary>
        /// Cached voltage. It keeps the value exactly as passed to the setter, even when the
        /// EtherCAT integer path sends a truncated copy to the device.
        /// </summary>
        protected double aoVolt;
        /// <summary>
        /// Cached current, kept on the same terms as aoVolt. The EtherCAT getters fill it from the
        /// same native read that AoVolt uses.
        /// </summary>
        protected double aoCurrent;
        /// <summary>
        /// Also serves as the ref buffer that the SDO read fills and the SDO write sends, so it
        /// changes during a call and not only when that call finishes.
        /// </summary>
        protected int rangeMode;
        /// <summary>
        /// Selects the integer or floating-point native calls in the EtherCAT and Soft_EtherCAT
        /// branches of AoVolt and AoCurrent. Changing it after construction changes which calls are
        /// made.
        /// </summary>
        public Item.GetValueType valueType;
        public Item.WaveFormType waveFormType = Item.WaveFormType.NONE;
        public float waveFormAmplitude = 1f;
        public float waveFormOffset = 0f;
        public float waveFormFrequency = 1f;

        public ChInfo_AO(DevInfo_IO info, int channel, Item.AioMode aioMode)
          : base(info, channel, aioMode)
        {
            this.Name = string.Format("AO_{0}", channel);
            // Devices whose DeviceProperty flags include ETHERCAT get INT, and all others get
            // DOUBLE. For example, a device carrying that flag makes AoVolt = 2.7 go out through
            // the integer call as 2.
            this.valueType = !this.info.devInfo.DeviceProperty.HasFlag((Enum)DeviceProperty.ETHERCAT) ? Item.GetValueType.DOUBLE : Item.GetValueType.INT;
        }

        public int AoDigit
        {
            get
            {
                try
                {
                    // Only EtherCAT reads the device here. Soft_EtherCAT and the other types fall
                    // through and return the cached aoDigit.
                    switch (this.info.devType)
                    {
                        case DevType.EtherCAT:
                            // The integer read reports its status through the ref argument. That
                            // status replaces errorCode but is not checked, so the read value is
                            // cached even when the status is non-zero.
                            this.aoDigit = ElvaVia.EtherCAT.SafeNativeMethods.ecaoGetOutValue_I(this.info.devInfo.ID, (uint)this.globalCh, ref this.errorCode);
                            // Reads are logged at LogLevel.ALL. The setters use ERROR for digits
                            // and SETUPCHANGE for volt and current.
                            Log.Add(new LogInfo((object)this.Name, nameof(ElvaVia.EtherCAT.SafeNativeMethods.ecaoGetOutValue_I), string.Format("netID = {0}. channel = {1}. outValue = {2}", (object)this.info.devInfo.ID, (object)(uint)this.globalCh, (object)this.aoDigit), this.errorCode, LogLevel.ALL));
                            break;
                    }
                    
                }
                catch (Exception ex)
                {
                    // On an exception the catch logs it and the getter still returns the cached
                    // digit, so callers never see the exception.
                    Log.Add(new LogInfo((object)this.Name, "AoDigit_Get", ex));
                }
                return this.aoDigit;
            }
            set
            {
                try
                {
                    switch (this.info.devType)
                    {
                        // The MLink2, MLink3 and RTEX families address the output by device ID,
                        // node ID and global channel. Master and slave types share one call per
                        // family.
                        case DevType.MLink2:
                        case DevType.ML2_Slave:
                            // The native call returns its status code directly, and that code
                            // becomes errorCode.
                            this.errorCode = MLink2.SafeNativeMethods.AoOutDigit(this.info.devInfo.ID, this.nodeID, this.globalCh, value);
                            Log.Add(new LogInfo((object)this.Name, nameof(MLink2.SafeNativeMethods.AoOutDigit), string.Format("deviceID = {0}. nodeID = {1}. channel = {2}. digit = {3}", (object)this.info.devInfo.ID, (object)this.nodeID, (object)this.globalCh, (object)value), this.errorCode, LogLevel.ERROR));
                            break;
                        case DevType.MLink3:
                        case DevType.ML3_Slave:
                            this.errorCode = MLink3.SafeNativeMethods.AoOutDigit(this.info.devInfo.ID, this.nodeID, this.globalCh, value);
                            Log.Add(new LogInfo((object)this.Name, nameof(MLink3.SafeNativeMethods.AoOutDigit), string.Format("deviceID = {0}. nodeID = {1}. channel = {2}. digit = {3}", (object)this.info.devInfo.ID, (object)this.nodeID, (object)this.globalCh, (object)value), this.errorCode, LogLevel.ERROR));
                            break;
                        case DevType.RTEX:
                        case DevType.RT_Slave:
                            this.errorCode = RTEX.SafeNativeMethods.AoOutDigit(this.info.devInfo.ID, this.nodeID, this.globalCh, value);
                            Log.Add(new LogInfo((object)this.Name, nameof(RTEX.SafeNativeMethods.AoOutDigit), string.Format("deviceID = {0}. nodeID = {1}. channel = {2}. digit = {3}", (object)this.info.devInfo.ID, (object)this.nodeID, (object)this.globalCh, (object)value), this.errorCode, LogLevel.ERROR));
                            break;
                        case DevType.cEIP:
                            // The cEIP call takes only the global channel, with no device ID.
                            this.errorCode = cEIP.SafeNativeMethods.ceaoDigit_Out(this.globalCh, value);
                            Log.Add(new LogInfo((object)this.Name, nameof(cEIP.SafeNativeMethods.ceaoDigit_Out), string.Format("channel = {0}. digit = {1}", (object)this.globalCh, (object)value), this.errorCode, LogLevel.ERROR));
                            break;
                        case DevType.ceCM01A:
                            // The ceCM01A local-IO call takes the device ID but no node ID.
                            this.errorCode = cEIP.SafeNativeMethods.cecnetLocalAoDigit_Set(this.info.devInfo.ID, this.globalCh, value);
                            Log.Add(new LogInfo((object)this.Name, nameof(cEIP.SafeNativeMethods.cecnetLocalAoDigit_Set), string.Format("nodeID = {0}. channel = {1}. digit = {2}", (object)this.info.devInfo.ID, (object)this.globalCh, (object)value), this.errorCode, LogLevel.ERROR));
                            break;
                        case DevType.EtherCAT:
                            // The EtherCAT set returns nothing and writes its status into
                            // errorCode through the ref argument, so the check after the switch
                            // still sees this call's result.
                            ElvaVia.EtherCAT.SafeNativeMethods.ecaoSetChanVal_I(this.info.devInfo.ID, (uint)this.globalCh, value, ref this.errorCode);
                            Log.Add(new LogInfo((object)this.Name, nameof(ElvaVia.EtherCAT.SafeNativeMethods.ecaoSetChanVal_I), string.Format("channel = {0}. digit = {1}", (object)this.globalCh, (object)value), this.errorCode, LogLevel.ERROR));
                            break;
                        case DevType.Soft_EtherCAT:
                            // Soft_EtherCAT uses the separate SoftECAT binding with the same
                            // argument layout as the EtherCAT call above.
                            ElvaVia.EtherCAT.SoftECAT.SafeNativeMethods.ecaoSetChanVal_I(this.info.devInfo.ID, (uint)this.globalCh, value, ref this.errorCode);
                            Log.Add(new LogInfo((object)this.Name, nameof(ElvaVia.EtherCAT.SoftECAT.SafeNativeMethods.ecaoSetChanVal_I), string.Format("channel = {0}. digit = {1}", (object)this.globalCh, (object)value), this.errorCode, LogLevel.ERROR));
                            break;
                        case DevType.CNet:
                            this.errorCode = ElvaVia.CNet.SafeNativeMethods.cmnAoSetDigit(this.globalCh, value);
                            Log.Add(new LogInfo((object)this.Name, nameof(ElvaVia.CNet.SafeNativeMethods.cmnAoSetDigit), string.Format("channel = {0}. digit = {1}", (object)this.globalCh, (object)value), this.errorCode, LogLevel.ERROR));
                            break;
                    }
                    // A non-zero status leaves aoDigit at its old value. A device type outside the
                    // switch makes no call, so this test then sees whatever errorCode the previous
                    // call left.
                    if (this.errorCode != 0)
                        return;
                    // Caching happens only here, so after a failed set the getter keeps reporting
                    // the last accepted digit for the non-EtherCAT types.
                    this.aoDigit = value;
                }
                catch (Exception ex)
                {
                    // Any exception is logged and swallowed, so the setter returns normally and
                    // the cache is left unchanged.
                    Log.Add(new LogInfo((object)this.Name, "AoDigit_Set}", ex));
                }
            }
        }

        public double AoVolt
        {
            get
            {
                // Unlike the AoDigit getter, this one has no try/catch, so an exception from a
                // native read reaches the caller.
                switch (this.info.devType)
                {
                    case DevType.EtherCAT:
                        // In INT mode the integer read is widened to double. For example, a device
                        // value of 2 reads back as 2.0 even if 2.7 was set.
                        if (this.valueType == Item.GetValueType.INT)
                        {
                            int num1 = ElvaVia.EtherCAT.SafeNativeMethods.ecaoGetOutValue_I(this.info.devInfo.ID, (uint)this.globalCh, ref this.errorCode);
                            this.aoVolt = (double)num1;
                            Log.Add(new LogInfo((object)this.Name, nameof(ElvaVia.EtherCAT.SafeNativeMethods.ecaoGetOutValue_I), string.Format("channel = {0}. digit = {1}", (object)this.globalCh, (object)this.aoVolt), this.errorCode, LogLevel.ALL));
                        }
                        else
                        {
                            // In DOUBLE mode the floating-point read fills aoVolt directly.
                            this.aoVolt = ElvaVia.EtherCAT.SafeNativeMethods.ecaoGetOutValue_F(this.info.devInfo.ID, (uint)this.globalCh, ref this.errorCode);
                            Log.Add(new LogInfo((object)this.Name, nameof(ElvaVia.EtherCAT.SafeNativeMethods.ecaoGetOutValue_F), string.Format("channel = {0}. digit = {1}", (object)this.globalCh, (object)this.aoVolt), this.errorCode, LogLevel.ALL));
                        }
                        break;
                    // Soft_EtherCAT mirrors the EtherCAT branch through the SoftECAT binding.
                    case DevType.Soft_EtherCAT:
                        if (this.valueType == Item.GetValueType.INT)
                        {
                            this.aoVolt = (double)ElvaVia.EtherCAT.SoftECAT.SafeNativeMethods.ecaoGetOutValue_I(this.info.devInfo.ID, (uint)this.globalCh, ref this.errorCode);
                            Log.Add(new LogInfo((object)this.Name, nameof(ElvaVia.EtherCAT.SoftECAT.SafeNativeMethods.ecaoGetOutValue_I), string.Format("channel = {0}. digit = {1}", (object)this.globalCh, (object)this.aoVolt), this.errorCode, LogLevel.ALL));
                        }
                        else
                        {
                            this.aoVolt = ElvaVia.EtherCAT.SoftECAT.SafeNativeMethods.ecaoGetOutValue_F(this.info.devInfo.ID, (uint)this.globalCh, ref this.errorCode);
                            Log.Add(new LogInfo((object)this.Name, nameof(ElvaVia.EtherCAT.SoftECAT.SafeNativeMethods.ecaoGetOutValue_F), string.Format("channel = {0}. digit = {1}", (object)this.globalCh, (object)this.aoVolt), this.errorCode, LogLevel.ALL));
                        }
                        break;
                }
                // Non-EtherCAT types return the cached aoVolt, which is 0 until a set succeeds.
                return this.aoVolt;
            }
            set
            {
                try
                {
                    // The case order has no effect because each case ends in break. Device types
                    // not listed make no call.
                    switch (this.info.devType)
                    {
                        // MLink2, MLink3 and RTEX take the voltage as a double together with
                        // device ID, node ID and channel.
                        case DevType.MLink2:
                        case DevType.ML2_Slave:
                            this.errorCode = ElvaVia.MLink2.SafeNativeMethods.AoOutVolt(this.info.devInfo.ID, this.nodeID, this.globalCh, value);
                            Log.Add(new LogInfo((object)this.Name, nameof(MLink2.SafeNativeMethods.AoOutVolt), string.Format("deviceID = {0}. axisID = {1}. channel = {2}. volt = {3}", (object)this.info.devInfo.ID, (object)this.nodeID, (object)this.globalCh, (object)value), this.errorCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.MLink3:
                        case DevType.ML3_Slave:
                            this.errorCode = ElvaVia.MLink3.SafeNativeMethods.AoOutVolt(this.info.devInfo.ID, this.nodeID, this.globalCh, value);
                            Log.Add(new LogInfo((object)this.Name, nameof(MLink3.SafeNativeMethods.AoOutVolt), string.Format("deviceID = {0}. axisID = {1}. channel = {2}. volt = {3}", (object)this.info.devInfo.ID, (object)this.nodeID, (object)this.globalCh, (object)value), this.errorCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.RTEX:
                        case DevType.RT_Slave:
                            this.errorCode = ElvaVia.RTEX.SafeNativeMethods.AoOutVolt(this.info.devInfo.ID, this.nodeID, this.globalCh, value);
                            Log.Add(new LogInfo((object)this.Name, nameof(RTEX.SafeNativeMethods.AoOutVolt), string.Format("deviceID = {0}. axisID = {1}. channel = {2}. volt = {3}", (object)this.info.devInfo.ID, (object)this.nodeID, (object)this.globalCh, (object)value), this.errorCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.cEIP:
                            this.errorCode = cEIP.SafeNativeMethods.ceaoVolt_Out(this.globalCh, value);
                            Log.Add(new LogInfo((object)this.Name, nameof(cEIP.SafeNativeMethods.ceaoVolt_Out), string.Format("channel = {0}. volt = {1}", (object)this.globalCh, (object)value), this.errorCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ceCM01A:
                            this.errorCode = cEIP.SafeNativeMethods.cecnetLocalAoVolt_Set(this.info.devInfo.ID, this.globalCh, value);
                            Log.Add(new LogInfo((object)this.Name, nameof(cEIP.SafeNativeMethods.cecnetLocalAoVolt_Set), string.Format("channel = {0}. volt = {1}", (object)this.globalCh, (object)value), this.errorCode, LogLevel.SETUPCHANGE));
                            break;
                        // The DAQ_SD and DAQ_CP types address the board by the inherited hDevice
                        // handle rather than a device ID.
                        case DevType.DAQ_SD:
                        case DevType.DAQ_CP:
                            // The voltage is narrowed to float, so digits beyond single precision
                            // are lost before output. The call returns a bool instead of a status
                            // code.
                            this.isSuccess = ElvaVia.CPSD.SafeNativeMethods.WELREDEX_DA_Out(this.info.hDevice, this.globalCh, (float)value);
                            Log.Add(new LogInfo((object)this.Name, nameof(ElvaVia.CPSD.SafeNativeMethods.WELREDEX_DA_Out), string.Format("channel = {0}. volt = {1}", (object)this.globalCh, (object)value), this.errorCode, LogLevel.SETUPCHANGE));
                            // The bool is mapped to 0 or -1 so that the shared errorCode test
                            // after the switch works for this type too.
                            this.errorCode = this.isSuccess ? 0 : -1;
                            break;
                        case DevType.DAQ_LX1:
                        case DevType.DAQ_LX2:
                            // The LX boards follow the same handle, float and bool pattern as the
                            // DAQ_SD and DAQ_CP case.
                            this.isSuccess = ElvaVia.LX.SafeNativeMethods.COMILX_DA_Out(this.info.hDevice, this.globalCh, (float)value);
                            Log.Add(new LogInfo((object)this.Name, nameof(ElvaVia.LX.SafeNativeMethods.COMILX_DA_Out), string.Format("channel = {0}. volt = {1}", (object)this.globalCh, (object)value), this.errorCode, LogLevel.SETUPCHANGE));
                            this.errorCode = this.isSuccess ? 0 : -1;
                            break;
                        case DevType.DAQ_DX:
                            // DX uses the handle but keeps the full double and returns a status
                            // code.
                            this.errorCode = ElvaVia.DX.SafeNativeMethods.DX_DaOut(this.info.hDevice, this.globalCh, value);
                            Log.Add(new LogInfo((object)this.Name, nameof(ElvaVia.DX.SafeNativeMethods.DX_DaOut), string.Format("channel = {0}. volt = {1}", (object)this.globalCh, (object)value), this.errorCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.CNet:
                            this.errorCode = ElvaVia.CNet.SafeNativeMethods.cmnAoSetVolt(this.globalCh, value);
                            Log.Add(new LogInfo((object)this.Name, nameof(ElvaVia.CNet.SafeNativeMethods.cmnAoSetVolt), string.Format("channel = {0}. volt = {1}", (object)this.globalCh, (object)value), this.errorCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.EtherCAT:
                            // In INT mode the double is cast to int, which truncates toward zero.
                            // For example, 2.7 is sent as 2 and -2.7 as -2, while aoVolt caches
                            // 2.7 if the status is zero.
                            if (this.valueType == Item.GetValueType.INT)
                            {
                                ElvaVia.EtherCAT.SafeNativeMethods.ecaoSetChanVal_I(this.info.devInfo.ID, (uint)this.globalCh, (int)value, ref this.errorCode);
                                Log.Add(new LogInfo((object)this.Name, nameof(ElvaVia.EtherCAT.SafeNativeMethods.ecaoSetChanVal_I), string.Format("channel = {0}. digit = {1}", (object)this.globalCh, (object)value), this.errorCode, LogLevel.SETUPCHANGE));
                                break;
                            }
                            else
                            {
                                // In DOUBLE mode the value is sent unchanged through the
                                // floating-point set.
                                ElvaVia.EtherCAT.SafeNativeMethods.ecaoSetChanVal_F(this.info.devInfo.ID, (uint)this.globalCh, value, ref this.errorCode);
                                Log.Add(new LogInfo((object)this.Name, nameof(ElvaVia.EtherCAT.SafeNativeMethods.ecaoSetChanVal_F), string.Format("channel = {0}. digit = {1}", (object)this.globalCh, (object)value), this.errorCode, LogLevel.SETUPCHANGE));
                                break;
                            }
                        case DevType.Soft_EtherCAT:
                            if (this.valueType == Item.GetValueType.INT)
                            {
                                ElvaVia.EtherCAT.SoftECAT.SafeNativeMethods.ecaoSetChanVal_I(this.info.devInfo.ID, (uint)this.globalCh, (int)value, ref this.errorCode);
                                Log.Add(new LogInfo((object)this.Name, nameof(ElvaVia.EtherCAT.SoftECAT.SafeNativeMethods.ecaoSetChanVal_I), string.Format("channel = {0}. digit = {1}", (object)this.globalCh, (object)value), this.errorCode, LogLevel.SETUPCHANGE));
                                break;
                            }
                            else
                            {
                                ElvaVia.EtherCAT.SoftECAT.SafeNativeMethods.ecaoSetChanVal_F(this.info.devInfo.ID, (uint)this.globalCh, value, ref this.errorCode);
                                Log.Add(new LogInfo((object)this.Name, nameof(ElvaVia.EtherCAT.SoftECAT.SafeNativeMethods.ecaoSetChanVal_F), string.Format("channel = {0}. digit = {1}", (object)this.globalCh, (object)value), this.errorCode, LogLevel.SETUPCHANGE));
                                break;
                            }
                    }
                    // A non-zero status, including the -1 mapped from a false DAQ result, leaves
                    // aoVolt unchanged.
                    if (this.errorCode != 0)
                        return;
                    // On success the cache takes the requested value, not the truncated value an
                    // integer EtherCAT call sent.
                    this.aoVolt = value;
                }
                catch (Exception ex)
                {
                    // Exceptions are logged and swallowed, as in the AoDigit setter.
                    Log.Add(new LogInfo((object)this.Name, "AoVolt_Set}", ex));
                }
            }
        }

        public double AoCurrent
        {
            get
            {
                // Both EtherCAT getters here make the same native reads as AoVolt, so AoVolt and
                // AoCurrent return the same device number on those types. Other types return the
                // cached aoCurrent.
                switch (this.info.devType)
                {
                    case DevType.EtherCAT:
                        // In INT mode the integer read is widened to double. In DOUBLE mode the
                        // floating-point read is stored directly.
                        if (this.valueType == Item.GetValueType.INT)
                        {
                            // Like the AoVolt getter, this has no exception handling, so a failing
                            // native call reaches the caller.
                            this.aoCurrent = (double)ElvaVia.EtherCAT.SafeNativeMethods.ecaoGetOutValue_I(this.info.devInfo.ID, (uint)this.globalCh, ref this.errorCode);
                            Log.Add(new LogInfo((object)this.Name, nameof(ElvaVia.EtherCAT.SafeNativeMethods.ecaoGetOutValue_I), string.Format("channel = {0}. digit = {1}", (object)this.globalCh, (object)this.aoCurrent), this.errorCode, LogLevel.ALL));
                        }
                        else
                        {
                            this.aoCurrent = ElvaVia.EtherCAT.SafeNativeMethods.ecaoGetOutValue_F(this.info.devInfo.ID, (uint)this.globalCh, ref this.errorCode);
                            Log.Add(new LogInfo((object)this.Name, nameof(ElvaVia.EtherCAT.SafeNativeMethods.ecaoGetOutValue_F), string.Format("channel = {0}. digit = {1}", (object)this.globalCh, (object)this.aoCurrent), this.errorCode, LogLevel.ALL));
                        }
                        break;
                    case DevType.Soft_EtherCAT:
                        if (this.valueType == Item.GetValueType.INT)
                        {
                            this.aoCurrent = (double)ElvaVia.EtherCAT.SoftECAT.SafeNativeMethods.ecaoGetOutValue_I(this.info.devInfo.ID, (uint)this.globalCh, ref this.errorCode);
                            Log.Add(new LogInfo((object)this.Name, nameof(ElvaVia.EtherCAT.SoftECAT.SafeNativeMethods.ecaoGetOutValue_I), string.Format("channel = {0}. digit = {1}", (object)this.globalCh, (object)this.aoCurrent), this.errorCode, LogLevel.ALL));
                        }
                        else
                        {
                            this.aoCurrent = ElvaVia.EtherCAT.SoftECAT.SafeNativeMethods.ecaoGetOutValue_F(this.info.devInfo.ID, (uint)this.globalCh, ref this.errorCode);
                            Log.Add(new LogInfo((object)this.Name, nameof(ElvaVia.EtherCAT.SoftECAT.SafeNativeMethods.ecaoGetOutValue_F), string.Format("channel = {0}. digit = {1}", (object)this.globalCh, (object)this.aoCurrent), this.errorCode, LogLevel.ALL));
                        }
                        break;
                }
                // For non-EtherCAT types this is the last successfully set current, or 0 if no set
                // has succeeded.
                return this.aoCurrent;
            }
            set
            {
                try
                {
                    // No DAQ cases appear here, so current cannot be set on DAQ boards. For them
                    // no call is made and the status check sees the prior errorCode.
                    switch (this.info.devType)
                    {
                        // The family calls take a double current with device ID, node ID and
                        // channel, as in the voltage setter.
                        case DevType.MLink2:
                        case DevType.ML2_Slave:
                            this.errorCode = ElvaVia.MLink2.SafeNativeMethods.AoOutCurrent(this.info.devInfo.ID, this.nodeID, this.globalCh, value);
                            Log.Add(new LogInfo((object)this.Name, nameof(MLink2.SafeNativeMethods.AoOutCurrent), string.Format("deviceID = {0}. axisID = {1}. channel = {2}. current = {3}", (object)this.info.devInfo.ID, (object)this.nodeID, (object)this.globalCh, (object)value), this.errorCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.MLink3:
                        case DevType.ML3_Slave:
                            this.errorCode = ElvaVia.MLink3.SafeNativeMethods.AoOutCurrent(this.info.devInfo.ID, this.nodeID, this.globalCh, value);
                            Log.Add(new LogInfo((object)this.Name, nameof(MLink3.SafeNativeMethods.AoOutCurrent), string.Format("deviceID = {0}. axisID = {1}. channel = {2}. current = {3}", (object)this.info.devInfo.ID, (object)this.nodeID, (object)this.globalCh, (object)value), this.errorCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.RTEX:
                        case DevType.RT_Slave:
                            this.errorCode = ElvaVia.RTEX.SafeNativeMethods.AoOutCurrent(this.info.devInfo.ID, this.nodeID, this.globalCh, value);
                            Log.Add(new LogInfo((object)this.Name, nameof(RTEX.SafeNativeMethods.AoOutCurrent), string.Format("deviceID = {0}. axisID = {1}. channel = {2}. current = {3}", (object)this.info.devInfo.ID, (object)this.nodeID, (object)this.globalCh, (object)value), this.errorCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.cEIP:
                            // cEIP is again addressed by global channel alone.
                            this.errorCode = cEIP.SafeNativeMethods.ceaoCurrent_Out(this.globalCh, value);
                            Log.Add(new LogInfo((object)this.Name, nameof(cEIP.SafeNativeMethods.ceaoCurrent_Out), string.Format("channel = {0}. current = {1}", (object)this.globalCh, (object)value), this.errorCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.ceCM01A:
                            // ceCM01A adds the device ID to the channel.
                            this.errorCode = cEIP.SafeNativeMethods.cecnetLocalAoCurrent_Set(this.info.devInfo.ID, this.globalCh, value);
                            Log.Add(new LogInfo((object)this.Name, nameof(cEIP.SafeNativeMethods.cecnetLocalAoCurrent_Set), string.Format("channel = {0}. current = {1}", (object)this.globalCh, (object)value), this.errorCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.CNet:
                            // CNet takes the global channel and the current value.
                            this.errorCode = ElvaVia.CNet.SafeNativeMethods.cmnAoSetCurrent(this.globalCh, value);
                            Log.Add(new LogInfo((object)this.Name, nameof(ElvaVia.CNet.SafeNativeMethods.cmnAoSetCurrent), string.Format("channel = {0}. current = {1}", (object)this.globalCh, (object)value), this.errorCode, LogLevel.SETUPCHANGE));
                            break;
                        case DevType.EtherCAT:
                            // On the EtherCAT types these are the same set calls AoVolt uses, so
                            // setting a current and setting a voltage write the same channel
                            // value. The INT path truncates, for example 4.9 becomes 4.
                            if (this.valueType == Item.GetValueType.INT)
                            {
                                ElvaVia.EtherCAT.SafeNativeMethods.ecaoSetChanVal_I(this.info.devInfo.ID, (uint)this.globalCh, (int)value, ref this.errorCode);
                                Log.Add(new LogInfo((object)this.Name, nameof(ElvaVia.EtherCAT.SafeNativeMethods.ecaoSetChanVal_I), string.Format("channel = {0}. digit = {1}", (object)this.globalCh, (object)value), this.errorCode, LogLevel.SETUPCHANGE));
                                break;
                            }
                            else
                            {
                                ElvaVia.EtherCAT.SafeNativeMethods.ecaoSetChanVal_F(this.info.devInfo.ID, (uint)this.globalCh, value, ref this.errorCode);
                                Log.Add(new LogInfo((object)this.Name, nameof(ElvaVia.EtherCAT.SafeNativeMethods.ecaoSetChanVal_F), string.Format("channel = {0}. digit = {1}", (object)this.globalCh, (object)value), this.errorCode, LogLevel.SETUPCHANGE));
                                break;
                            }
                        // Soft_EtherCAT mirrors the EtherCAT branch through the SoftECAT binding.
                        case DevType.Soft_EtherCAT:
                            if (this.valueType == Item.GetValueType.INT)
                            {
                                ElvaVia.EtherCAT.SoftECAT.SafeNativeMethods.ecaoSetChanVal_I(this.info.devInfo.ID, (uint)this.globalCh, (int)value, ref this.errorCode);
                                Log.Add(new LogInfo((object)this.Name, nameof(ElvaVia.EtherCAT.SoftECAT.SafeNativeMethods.ecaoSetChanVal_I), string.Format("channel = {0}. digit = {1}", (object)this.globalCh, (object)value), this.errorCode, LogLevel.SETUPCHANGE));
                                break;
                            }
                            else
                            {
                                ElvaVia.EtherCAT.SoftECAT.SafeNativeMethods.ecaoSetChanVal_F(this.info.devInfo.ID, (uint)this.globalCh, value, ref this.errorCode);
                                Log.Add(new LogInfo((object)this.Name, nameof(ElvaVia.EtherCAT.SoftECAT.SafeNativeMethods.ecaoSetChanVal_F), string.Format("channel = {0}. digit = {1}", (object)this.globalCh, (object)value), this.errorCode, LogLevel.SETUPCHANGE));
                                break;
                            }
                    }
                    // As in the other setters, only a zero status updates the cache.
                    if (this.errorCode != 0)
                        return;
                    this.aoCurrent = value;
                }
                catch (Exception ex)
                {
                    // Exceptions are logged and the setter returns normally.
                    Log.Add(new LogInfo((object)this.Name, "AoCurrent_Set}", ex));
                }
            }
        }

        public int AoRangeMode
        {
            get
            {
                try
                {
                    // Only the EtherCAT types touch the device. Other types return the cached
                    // rangeMode.
                    switch (this.info.devType)
                    {
                        case DevType.EtherCAT:
                        case DevType.Soft_EtherCAT:
                            // The SDO is addressed through ZalmeRex.Device.ID and this channel's
                            // physAddr, and the index is derived from the local channel rather
                            // than the global one. For example, localCh 0 gives 32768 and localCh
                            // 3 gives 32768 + 48 = 32816. The read fills rangeMode and errorCode
                            // through ref arguments.
                            ElvaVia.EtherCAT.EtherCAT_ref.ecSlv_ReadCoeSdo(ZalmeRex.Device.ID, this.info.physAddr, 32768 + this.localCh * 16, 1, AppState.isComptAccess, 2, ref this.rangeMode, ref this.errorCode, LogLevel.SETUPCHANGE);
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // The catch logs the exception and returns the cached rangeMode.
                    Log.Add(new LogInfo((object)this.Name, "AoRangeMode_Get", ex));
                }
                // The value comes back even if the SDO read set a non-zero errorCode. The status
                // is left for the caller to check.
                return this.rangeMode;
            }
            set
            {
                try
                {
                    switch (this.info.devType)
                    {
                        case DevType.EtherCAT:
                        case DevType.Soft_EtherCAT:
                            // The field is set before the write because the SDO call sends it by
                            // ref, and the field is what travels to the device.
                            this.rangeMode = value;
                            // The write uses the same per-channel index and subindex that the
                            // getter reads.
                            ElvaVia.EtherCAT.EtherCAT_ref.ecSlv_WriteCoeSdo(ZalmeRex.Device.ID, this.info.physAddr, 32768 + this.localCh * 16, 1, 0, 4, ref this.rangeMode, ref this.errorCode, LogLevel.CMD);
                            // A 2 ms pause separates each SDO write from the next, so the three
                            // writes reach the device in order and spaced apart.
                            Thread.Sleep(2);
                            // Locals hold the 0 and then 1 values because the SDO call accepts its
                            // data only by ref.
                            int num1 = 0;
                            // The fixed index 61441 receives 0 and then 1, in that order, after
                            // the range write. Each write overwrites errorCode.
                            ElvaVia.EtherCAT.EtherCAT_ref.ecSlv_WriteCoeSdo(ZalmeRex.Device.ID, this.info.physAddr, 61441, 0, 0, 2, ref num1, ref this.errorCode, LogLevel.CMD);
                            Thread.Sleep(2);
                            int num2 = 1;
                            // This second write to the same fixed index completes the sequence.
                            // Its status is the one the check below sees.
                            ElvaVia.EtherCAT.EtherCAT_ref.ecSlv_WriteCoeSdo(ZalmeRex.Device.ID, this.info.physAddr, 61441, 0, 0, 2, ref num2, ref this.errorCode, LogLevel.CMD);
                            break;
                    }
                    // Only the last write's status is tested, so a failure in an earlier write
                    // does not stop the assignment below if the last write succeeds.
                    if (this.errorCode != 0)
                        return;
                    // For the EtherCAT types this repeats the earlier assignment. For other types
                    // no write happens, so rangeMode takes the value whenever the leftover
                    // errorCode is zero.
                    this.rangeMode = value;
                }
                catch (Exception ex)
                {
                    Log.Add(new LogInfo((object)this.Name, "AoRangeMode_Set", ex));
                }
            }
        }
    }
}
