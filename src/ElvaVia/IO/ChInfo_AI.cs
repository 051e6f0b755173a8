/*
 * Wraps one analog input channel of an IO module and sends each request to the native library that
 * matches info.devType. AiRangeMode reads or writes the channel's range code. For the DAQ_CP,
 * DAQ_SD, DAQ_LX1 and DAQ_LX2 types, the getter works the code out from the cached vMin/vMax pair
 * instead of asking the device, and the setter turns the code into a new vMin/vMax pair and pushes
 * that pair. For EtherCAT and Soft_EtherCAT, both directions also change aioMode and the graph
 * Y-axis limits graphMin_AD/graphMax_AD. AiValue reads the current sample into aiValue based on
 * aioMode, or on valueType for EtherCAT, and logs each native call. Both properties keep their
 * last result in a field and return that field when a call throws or no branch matches.
 */
using System;
using System.Threading;

using ElvaVia.MLink2;
using ElvaVia.MLink3;
using ElvaVia.RTEX;
using ElvaVia.cEIP;
using ElvaVia.CPSD;
using ElvaVia.DX;
using ElvaVia.LX;
using ElvaVia.CNet;
using ElvaVia.EtherCAT;

namespace ElvaVia.IO
{
    /// <summary>
    /// 아날로그 입력 버퍼를 관리하는 클래스입니다.
    /// </summary>
    public class ChInfo_AI : ChInfo_AIO
    {
        private int aiDigit = 0;
        /// <summary>
        /// Last value read by AiValue. It is returned even when no branch runs or a native call
        /// throws, so a failed or unmatched read returns the previous sample, or 0.0 before the
        /// first successful read.
        /// </summary>
        private double aiValue;
        /// <summary>
        /// Lower end of the voltage range for the DAQ_* types. The AiRangeMode getter compares it
        /// to the table values, and the setter overwrites it. The default pair -10/10 matches code
        /// 3 on DAQ_CP and DAQ_LX2 and code 7 on DAQ_SD and DAQ_LX1.
        /// </summary>
        public float vMin = -10;
        /// <summary>
        /// Upper end of the voltage range, always used together with vMin. The range tables in
        /// AiRangeMode only recognise the exact integer pairs the setter writes, so any other value
        /// makes the getter leave rangeMode unchanged.
        /// </summary>
        public float vMax = 10;
        /// <summary>
        /// Cached range code shared by both AiRangeMode accessors. Device calls write into it by
        /// ref; the DAQ tables assign it directly. If neither happens, the getter returns whatever
        /// it held before.
        /// </summary>
        private int rangeMode;

        /// <summary>
        /// Only read by AiValue for EtherCAT and Soft_EtherCAT: INT selects the ecaiGetChanVal_I
        /// call, and any other value selects ecaiGetChanVal_F.
        /// </summary>
        public Item.GetValueType valueType = Item.GetValueType.INT;

        public string formula = "";

        public Item.AiGraphSource graphSource = Item.AiGraphSource.AD;

        /// <summary>
        /// 실험데이터 수집 그래프 Y축 Minimum 값입니다.
        /// </summary>
        public double graphMin_AD = -10;

        /// <summary>
        /// 실험데이터 수집 그래프 Y축의 Maximum 값입니다.
        /// </summary>
        public double graphMax_AD = 10;

        /// <summary>
        /// 실험데이터 수집 그래프 Y축 Minimum 값입니다.
        /// </summary>
        public double graphMin_F = 0.0;

        /// <summary>
        /// 실험데이터 수집 그래프 Y축의 Maximum 값입니다.
        /// </summary>
        public double graphMax_F = 0.0;

        public bool isFormulaUsing = false;

        /// <summary>
        /// AIO 채널 에이징 기능 사용여부
        /// </summary>
        public Item.Enable agingEnable = Item.Enable.Disable;

        /// <summary>
        /// AIO 채널 에이징하는 값입니다.
        /// </summary>
        public double agingOffset = 10;

        public ChInfo_AO agingTargetChannel;
        public DevInfo_IO agingTargetModule;

        public int scanFreq = 100000;

        /// <summary>
        /// Names the channel "AI_" plus its channel number, so channel 3 becomes "AI_3". Every
        /// Log.Add in this class passes Name as the log source, so this is how log entries from
        /// different channels are told apart.
        /// </summary>
        public ChInfo_AI(DevInfo_IO info, int channel, Item.AioMode aioMode)
            : base(info, channel, aioMode)
        {
            Name = string.Format("AI_{0}", channel);
        }

        /// <summary>
        /// 아날로그 입력 채널의 전압 범위를 가져오거나 설정합니다.
        /// </summary>
        public int AiRangeMode
        {
            // Refreshes rangeMode from the device or from vMin/vMax, then returns it. Native calls
            // that fill rangeMode by ref also set errorCode, and the log line is built after the
            // call, so it records the value the device reported.
            get
            {
                try
                {
                    // A device type with no case here falls through and returns the cached
                    // rangeMode without touching errorCode.
                    switch (info.devType)
                    {
                        case DevType.MLink2:
                        // Logged at SETUPCHANGE level. The MLink3 and RTEX branches below use the
                        // same pattern: device ID, node ID and global channel in, range code out
                        // by ref.
                        case DevType.ML2_Slave: { errorCode = ElvaVia.MLink2.SafeNativeMethods.AiGetVoltRangeMode(info.devInfo.ID, nodeID, globalCh, ref rangeMode); Log.Add(new LogInfo(Name, "AiGetVoltRangeMode", string.Format("deviceID = {0}. axisID = {1}. channel = {2}. aiRangeMode = {3}", info.devInfo.ID, nodeID, globalCh, rangeMode), errorCode, LogLevel.SETUPCHANGE)); } break;
                        case DevType.MLink3:
                        case DevType.ML3_Slave: { errorCode = ElvaVia.MLink3.SafeNativeMethods.AiGetVoltRangeMode(info.devInfo.ID, nodeID, globalCh, ref rangeMode); Log.Add(new LogInfo(Name, "AiGetVoltRangeMode", string.Format("deviceID = {0}. axisID = {1}. channel = {2}. aiRangeMode = {3}", info.devInfo.ID, nodeID, globalCh, rangeMode), errorCode, LogLevel.SETUPCHANGE)); } break;
                        case DevType.RTEX:
                        case DevType.RT_Slave: { errorCode = ElvaVia.RTEX.SafeNativeMethods.AiGetVoltRangeMode(info.devInfo.ID, nodeID, globalCh, ref rangeMode); Log.Add(new LogInfo(Name, "AiGetVoltRangeMode", string.Format("deviceID = {0}. axisID = {1}. channel = {2}. aiRangeMode = {3}", info.devInfo.ID, nodeID, globalCh, rangeMode), errorCode, LogLevel.SETUPCHANGE)); } break;
                        // The cEIP call takes only the global channel, with no device or node ID.
                        // The ceCM01A call on the next line does pass info.devInfo.ID.
                        case DevType.cEIP: { errorCode = ElvaVia.cEIP.SafeNativeMethods.ceaiVoltRangeMode_Get(globalCh, ref rangeMode); Log.Add(new LogInfo(Name, "ceaiVoltRangeMode_Get", string.Format("channel = {0}. aiRangeMode = {1}", globalCh, rangeMode), errorCode, LogLevel.SETUPCHANGE)); } break;
                        case DevType.ceCM01A: { errorCode = ElvaVia.cEIP.SafeNativeMethods.cecnetLocalAiVoltRangeMode_Get(info.devInfo.ID, globalCh, ref rangeMode); Log.Add(new LogInfo(Name, "cecnetLocalAiVoltRangeMode_Get", string.Format("channel = {0}. aiRangeMode = {1}", globalCh, rangeMode), errorCode, LogLevel.SETUPCHANGE)); } break;
                        // DAQ_CP makes no device call. The code comes from the cached range pair,
                        // bipolar ranges only: ±1→0, ±2→1, ±5→2, ±10→3. For example, vMin=-5 and
                        // vMax=5 gives 2. errorCode is not updated in this branch.
                        case DevType.DAQ_CP:
                            {
                                // vMin and vMax are floats compared to integer constants. That
                                // works for the values the setter assigns, but a pair that is not
                                // exactly one of the listed values leaves rangeMode unchanged.
                                if (vMin == -1 && vMax == 1)
                                    rangeMode = 0;
                                else if (vMin == -2 && vMax == 2)
                                    rangeMode = 1;
                                else if (vMin == -5 && vMax == 5)
                                    rangeMode = 2;
                                else if (vMin == -10 && vMax == 10)
                                    rangeMode = 3;
                            }
                            break;
                        // DAQ_SD uses an eight-entry table: unipolar ranges 0–1, 0–2, 0–5 and 0–10
                        // give codes 0–3, and bipolar ±1, ±2, ±5 and ±10 give codes 4–7. So the
                        // default -10/10 gives 7, and 0/5 gives 2.
                        case DevType.DAQ_SD:
                            {
                                if (vMin == 0 && vMax == 1)
                                    rangeMode = 0;
                                else if (vMin == 0 && vMax == 2)
                                    rangeMode = 1;
                                else if (vMin == 0 && vMax == 5)
                                    rangeMode = 2;
                                else if (vMin == 0 && vMax == 10)
                                    rangeMode = 3;
                                else if (vMin == -1 && vMax == 1)
                                    rangeMode = 4;
                                else if (vMin == -2 && vMax == 2)
                                    rangeMode = 5;
                                else if (vMin == -5 && vMax == 5)
                                    rangeMode = 6;
                                else if (vMin == -10 && vMax == 10)
                                    rangeMode = 7;
                            }
                            break;
                        // DAQ_LX1 uses the same eight-code table as DAQ_SD, so the same vMin/vMax
                        // pair gives the same code on both types.
                        case DevType.DAQ_LX1:
                            {
                                if (vMin == 0 && vMax == 1)
                                    rangeMode = 0;
                                else if (vMin == 0 && vMax == 2)
                                    rangeMode = 1;
                                else if (vMin == 0 && vMax == 5)
                                    rangeMode = 2;
                                else if (vMin == 0 && vMax == 10)
                                    rangeMode = 3;
                                else if (vMin == -1 && vMax == 1)
                                    rangeMode = 4;
                                else if (vMin == -2 && vMax == 2)
                                    rangeMode = 5;
                                else if (vMin == -5 && vMax == 5)
                                    rangeMode = 6;
                                else if (vMin == -10 && vMax == 10)
                                    rangeMode = 7;
                            }
                            break;
                        // DAQ_LX2 uses the same four bipolar-only codes as DAQ_CP. A unipolar pair
                        // such as 0/10 matches nothing here and leaves rangeMode as it was.
                        case DevType.DAQ_LX2:
                            {
                                if (vMin == -1 && vMax == 1)
                                    rangeMode = 0;
                                else if (vMin == -2 && vMax == 2)
                                    rangeMode = 1;
                                else if (vMin == -5 && vMax == 5)
                                    rangeMode = 2;
                                else if (vMin == -10 && vMax == 10)
                                    rangeMode = 3;
                            }
                            break;
                        // The DX call takes only the device handle, with no channel argument, so
                        // the code it returns applies to the whole device, not just this channel.
                        case DevType.DAQ_DX: { errorCode = ElvaVia.DX.SafeNativeMethods.DX_AdGetRange(info.hDevice, ref rangeMode); Log.Add(new LogInfo(Name, "DX_AdGetRange", string.Format("aiRangeMode = {0}", rangeMode), errorCode, LogLevel.SETUPCHANGE)); } break;
                        // CNet reads the code by global channel only.
                        case DevType.CNet: { errorCode = ElvaVia.CNet.SafeNativeMethods.cmnAiGetVoltRangeMode(globalCh, ref rangeMode); Log.Add(new LogInfo(Name, "DX_AdGetRange", string.Format("channel = {0}. aiRangeMode = {1}", globalCh, rangeMode), errorCode, LogLevel.SETUPCHANGE)); } break;
                        // EtherCAT and Soft_EtherCAT read the channel's settings over CoE SDO.
                        // Each channel uses its own object index, 0x8000 + localCh * 0x10, so
                        // localCh 2 uses 0x8020.
                        case DevType.EtherCAT:
                        case DevType.Soft_EtherCAT:
                            int val = 0;
                            // Subindex 3 is read first. A value of 0 sets aioMode to Volt and any
                            // other value sets it to Current, so reading the range also changes
                            // which path AiValue takes for callers that use aioMode.
                            ElvaVia.EtherCAT.EtherCAT_ref.ecSlv_ReadCoeSdo(info.devInfo.ID, info.physAddr, 0x8000 + localCh * 0x10, 3, AppState.isComptAccess, 1, ref val, ref errorCode, LogLevel.SETUPCHANGE);
                            aioMode = (Item.AioMode)(val == 0 ? Item.AioMode.Volt : Item.AioMode.Current);
                            // Subindex 9 of the same object holds the range code, which is read
                            // into rangeMode by ref.
                            ElvaVia.EtherCAT.EtherCAT_ref.ecSlv_ReadCoeSdo(info.devInfo.ID, info.physAddr, 0x8000 + localCh * 0x10, 9, AppState.isComptAccess, 1, ref rangeMode, ref errorCode, LogLevel.SETUPCHANGE);
                            // Turns the EtherCAT range code into graph Y-axis limits. For example,
                            // code 1 gives -6000..6000 and code 4 gives -1000..6000. Codes 5 to 7
                            // all share -1000..25000, and any other code leaves the previous
                            // limits in place.
                            switch (rangeMode)
                            {
                                case 0: graphMax_AD = 11000; graphMin_AD = -11000; break;
                                case 1: graphMax_AD = 6000; graphMin_AD = -6000; break;
                                case 2: graphMax_AD = 3000; graphMin_AD = -3000; break;
                                case 3: graphMax_AD = 11000; graphMin_AD = -1000; break;
                                case 4: graphMax_AD = 6000; graphMin_AD = -1000; break;
                                case 5:
                                case 6:
                                case 7: graphMax_AD = 25000; graphMin_AD = -1000; break;
                            }
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception is only logged, and the getter still returns the cached
                    // rangeMode.
                    Log.Add(new LogInfo(Name, "AiRangeMode_Get", ex));
                }

                return rangeMode;
            }
            // Pushes a range code to the device. rangeMode is only overwritten at the end when
            // errorCode is 0, so a failed set keeps the previous code in the cache.
            set
            {
                try
                {
                    switch (info.devType)
                    {
                        case DevType.MLink2:
                        // Set calls are logged at ERROR level, unlike the SETUPCHANGE level used
                        // by the getter. MLink3 and RTEX follow the same pattern.
                        case DevType.ML2_Slave: { errorCode = ElvaVia.MLink2.SafeNativeMethods.AiSetVoltRangeMode(info.devInfo.ID, nodeID, globalCh, value); Log.Add(new LogInfo(Name, "AiSetVoltRangeMode", string.Format("deviceID = {0}. axisID = {1}. channel = {2}. aiRangeMode = {3}", info.devInfo.ID, nodeID, globalCh, value), errorCode, LogLevel.ERROR)); } break;
                        case DevType.MLink3:
                        case DevType.ML3_Slave: { errorCode = ElvaVia.MLink3.SafeNativeMethods.AiSetVoltRangeMode(info.devInfo.ID, nodeID, globalCh, value); Log.Add(new LogInfo(Name, "AiSetVoltRangeMode", string.Format("deviceID = {0}. axisID = {1}. channel = {2}. aiRangeMode = {3}", info.devInfo.ID, nodeID, globalCh, value), errorCode, LogLevel.ERROR)); } break;
                        case DevType.RTEX:
                        case DevType.RT_Slave: { errorCode = ElvaVia.RTEX.SafeNativeMethods.AiSetVoltRangeMode(info.devInfo.ID, nodeID, globalCh, value); Log.Add(new LogInfo(Name, "AiSetVoltRangeMode", string.Format("deviceID = {0}. axisID = {1}. channel = {2}. aiRangeMode = {3}", info.devInfo.ID, nodeID, globalCh, value), errorCode, LogLevel.ERROR)); } break;
                        case DevType.cEIP: { errorCode = ElvaVia.cEIP.SafeNativeMethods.ceaiVoltRangeMode_Set(globalCh, value); Log.Add(new LogInfo(Name, "ceaiVoltRangeMode_Set", string.Format("channel = {0}. aiRangeMode = {1}", globalCh, value), errorCode, LogLevel.ERROR)); } break;
                        case DevType.ceCM01A: { errorCode = ElvaVia.cEIP.SafeNativeMethods.cecnetLocalAiVoltRangeMode_Set(info.devInfo.ID, globalCh, value); Log.Add(new LogInfo(Name, "ceaiVoltRangeMode_Set", String.Format("nodeID = {0}. channel = {1}. aiRangeMode = {2}", info.devInfo.ID, globalCh, value), errorCode, LogLevel.ERROR)); } break;
                        // DAQ_CP converts the code into a voltage pair before calling the driver.
                        // An unknown code, such as 5, leaves vMin/vMax unchanged, and the previous
                        // pair is sent again.
                        case DevType.DAQ_CP:
                            {
                                switch (value)
                                {
                                    case 0: vMin = -1; vMax = 1; break;
                                    case 1: vMin = -2; vMax = 2; break;
                                    case 2: vMin = -5; vMax = 5; break;
                                    case 3: vMin = -10; vMax = 10; break;
                                }
                                // vMin and vMax were already changed before this call, so even if
                                // it fails, the getter will derive the new code from them
                                // afterwards.
                                errorCode = ElvaVia.CPSD.SafeNativeMethods.WELREDEX_AD_SetRange(info.hDevice, globalCh, vMin, vMax);
                                Log.Add(new LogInfo(Name, "WELREDEX_AD_SetRange", string.Format("channel = {0}. vMin = {1}. vMax = {2}", globalCh, vMin, vMax), errorCode, LogLevel.ERROR));
                            }
                            break;
                        // DAQ_SD accepts codes 0–7, the reverse of the getter's table. For
                        // example, code 6 sets -5/5 and code 3 sets 0/10.
                        case DevType.DAQ_SD:
                            {
                                switch (value)
                                {
                                    case 0: vMin = 0; vMax = 1; break;
                                    case 1: vMin = 0; vMax = 2; break;
                                    case 2: vMin = 0; vMax = 5; break;
                                    case 3: vMin = 0; vMax = 10; break;
                                    case 4: vMin = -1; vMax = 1; break;
                                    case 5: vMin = -2; vMax = 2; break;
                                    case 6: vMin = -5; vMax = 5; break;
                                    case 7: vMin = -10; vMax = 10; break;
                                }
                                errorCode = ElvaVia.CPSD.SafeNativeMethods.WELREDEX_AD_SetRange(info.hDevice, globalCh, vMin, vMax);
                                Log.Add(new LogInfo(Name, "WELREDEX_AD_SetRange", string.Format("channel = {0}. vMin = {1}. vMax = {2}", globalCh, vMin, vMax), errorCode, LogLevel.ERROR));
                            }
                            break;
                        // DAQ_LX1 uses the same eight-code table but calls the LX library's
                        // SetRange. This branch writes no log entry.
                        case DevType.DAQ_LX1:
                            {
                                switch (value)
                                {
                                    case 0: vMin = 0; vMax = 1; break;
                                    case 1: vMin = 0; vMax = 2; break;
                                    case 2: vMin = 0; vMax = 5; break;
                                    case 3: vMin = 0; vMax = 10; break;
                                    case 4: vMin = -1; vMax = 1; break;
                                    case 5: vMin = -2; vMax = 2; break;
                                    case 6: vMin = -5; vMax = 5; break;
                                    case 7: vMin = -10; vMax = 10; break;
                                }
                                errorCode = ElvaVia.LX.SafeNativeMethods.COMILX_AD_SetRange(info.hDevice, globalCh, vMin, vMax);
                            }
                            break;
                        // DAQ_LX2 accepts only the four bipolar codes 0–3, matching its getter
                        // table. It also writes no log entry.
                        case DevType.DAQ_LX2:
                            {
                                switch (value)
                                {
                                    case 0: vMin = -1; vMax = 1; break;
                                    case 1: vMin = -2; vMax = 2; break;
                                    case 2: vMin = -5; vMax = 5; break;
                                    case 3: vMin = -10; vMax = 10; break;
                                }
                                errorCode = ElvaVia.LX.SafeNativeMethods.COMILX_AD_SetRange(info.hDevice, globalCh, vMin, vMax);
                            }
                            break;
                        // DX sets the range for the whole device through its handle. The channel
                        // is not passed.
                        case DevType.DAQ_DX: { errorCode = ElvaVia.DX.SafeNativeMethods.DX_AdSetRange(info.hDevice, value); Log.Add(new LogInfo(Name, "ceaiVoltRangeMode_Set", string.Format("aiRangeMode = {0}", value), errorCode, LogLevel.ERROR)); } break;
                        case DevType.CNet: { errorCode = ElvaVia.CNet.SafeNativeMethods.cmnAiSetVoltRangeMode(globalCh, value); Log.Add(new LogInfo(Name, "cmnAiSetVoltRangeMode", string.Format("channel = {0}. aiRangeMode = {1}", globalCh, value), errorCode, LogLevel.ERROR)); } break;
                        // rangeMode is assigned first because the SDO write takes it by ref. It is
                        // then written to subindex 9 of this channel's object, 0x8000 + localCh *
                        // 0x10.
                        case DevType.EtherCAT:
                        case DevType.Soft_EtherCAT:
                            rangeMode = value;
                            ElvaVia.EtherCAT.EtherCAT_ref.ecSlv_WriteCoeSdo(info.devInfo.ID, info.physAddr, 0x8000 + localCh * 0x10, 9, 0, 1, ref rangeMode, ref errorCode, LogLevel.CMD);
                            // Applies the same code-to-graph-limit table as the getter, so the Y
                            // axis matches the range just written.
                            switch (rangeMode)
                            {
                                case 0: graphMax_AD = 11000; graphMin_AD = -11000; break;
                                case 1: graphMax_AD = 6000; graphMin_AD = -6000; break;
                                case 2: graphMax_AD = 3000; graphMin_AD = -3000; break;
                                case 3: graphMax_AD = 11000; graphMin_AD = -1000; break;
                                case 4: graphMax_AD = 6000; graphMin_AD = -1000; break;
                                case 5:
                                case 6:
                                case 7: graphMax_AD = 25000; graphMin_AD = -1000; break;
                            }
                            // Codes 0–4 are treated as voltage ranges and 5–7 as current ranges,
                            // the same split as the graph table, where 5–7 share one limit pair.
                            // The chosen mode is then written to subindex 3 as its enum integer.
                            aioMode = (rangeMode < 5 ? Item.AioMode.Volt : Item.AioMode.Current);
                            int tmp = (int)aioMode;
                            ElvaVia.EtherCAT.EtherCAT_ref.ecSlv_WriteCoeSdo(info.devInfo.ID, info.physAddr, 0x8000 + localCh * 0x10, 3, 0, 1, ref tmp, ref errorCode, LogLevel.CMD);
                            // Pauses 2 ms between this write and the next SDO write.
                            System.Threading.Thread.Sleep(2);

                            // Writes 0 and then 1 to object 0xF001 subindex 0, with 2 ms between
                            // them. These writes pass 2 where the per-channel writes pass 1.
                            tmp = 0;
                            ElvaVia.EtherCAT.EtherCAT_ref.ecSlv_WriteCoeSdo(info.devInfo.ID, info.physAddr, 0xF001, 0, 0, 2, ref tmp, ref errorCode, LogLevel.CMD);
                            System.Threading.Thread.Sleep(2);
                            tmp = 1;
                            ElvaVia.EtherCAT.EtherCAT_ref.ecSlv_WriteCoeSdo(info.devInfo.ID, info.physAddr, 0xF001, 0, 0, 2, ref tmp, ref errorCode, LogLevel.CMD);
                            break;
                    }

                    // errorCode holds the result of the last native call made in the chosen
                    // branch; for EtherCAT, that is the final 0xF001 write. For a device type with
                    // no case, it still holds the value from an earlier call.
                    if (errorCode == 0)
                    {
                        rangeMode = value;
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are logged under AiValue's sibling tag AiRangeMode_Set and not
                    // rethrown, so callers cannot tell that a set failed except through errorCode
                    // and the log.
                    Log.Add(new LogInfo(Name, "AiRangeMode_Set", ex));
                }
            }
        }

        /// <summary>
        /// 아날로그 입력의 value를 가져옵니다.
        /// </summary>
        public double AiValue
        {
            // Reads one sample and returns it as a double. The sample is stored in aiValue first,
            // so the property always returns the cached field, whether or not this read succeeded.
            get
            {
                try
                {
                    switch (info.devType)
                    {
                        case DevType.MLink2:
                        case DevType.ML2_Slave:
                            {
                                // The MLink2, MLink3, RTEX, cEIP, ceCM01A and CNet branches switch
                                // on aioMode: Volt, Current or Digit each call a different native
                                // function. An aioMode with no case leaves aiValue unchanged.
                                switch (aioMode)
                                {
                                    case Item.AioMode.Volt: { errorCode = ElvaVia.MLink2.SafeNativeMethods.AiGetVolt(info.devInfo.ID, nodeID, globalCh, ref aiValue); Log.Add(new LogInfo(Name, "AiGetVolt", string.Format("deviceID = {0}. axisID = {1}. channel = {2}. value = {3}", info.devInfo.ID, nodeID, globalCh, aiValue), errorCode, LogLevel.ALL)); } break;
                                    case Item.AioMode.Current: { errorCode = ElvaVia.MLink2.SafeNativeMethods.AiGetCurrent(info.devInfo.ID, nodeID, globalCh, ref aiValue); Log.Add(new LogInfo(Name, "AiGetCurrent", string.Format("deviceID = {0}. axisID = {1}. channel = {2}. value = {3}", info.devInfo.ID, nodeID, globalCh, aiValue), errorCode, LogLevel.ALL)); } break;
                                    // Digit mode reads into aiDigit and converts it to double. The
                                    // log records the converted value, not the int.
                                    case Item.AioMode.Digit: { errorCode = ElvaVia.MLink2.SafeNativeMethods.AiGetDigit(info.devInfo.ID, nodeID, globalCh, ref aiDigit); aiValue = Convert.ToDouble(aiDigit); Log.Add(new LogInfo(Name, "AiGetDigit", string.Format("deviceID = {0}. axisID = {1}. channel = {2}. value = {3}", info.devInfo.ID, nodeID, globalCh, aiValue), errorCode, LogLevel.ALL)); } break;
                                }
                            }
                            break;
                        case DevType.MLink3:
                        case DevType.ML3_Slave:
                            {
                                switch (aioMode)
                                {
                                    case Item.AioMode.Volt: { errorCode = ElvaVia.MLink3.SafeNativeMethods.AiGetVolt(info.devInfo.ID, nodeID, globalCh, ref aiValue); Log.Add(new LogInfo(Name, "AiGetVolt", string.Format("deviceID = {0}. axisID = {1}. channel = {2}. value = {3}", info.devInfo.ID, nodeID, globalCh, aiValue), errorCode, LogLevel.ALL)); } break;
                                    case Item.AioMode.Current: { errorCode = ElvaVia.MLink3.SafeNativeMethods.AiGetCurrent(info.devInfo.ID, nodeID, globalCh, ref aiValue); Log.Add(new LogInfo(Name, "AiGetCurrent", string.Format("deviceID = {0}. axisID = {1}. channel = {2}. value = {3}", info.devInfo.ID, nodeID, globalCh, aiValue), errorCode, LogLevel.ALL)); } break;
                                    case Item.AioMode.Digit: { errorCode = ElvaVia.MLink3.SafeNativeMethods.AiGetDigit(info.devInfo.ID, nodeID, globalCh, ref aiDigit); aiValue = Convert.ToDouble(aiDigit); Log.Add(new LogInfo(Name, "AiGetDigit", string.Format("deviceID = {0}. axisID = {1}. channel = {2}. value = {3}", info.devInfo.ID, nodeID, globalCh, aiValue), errorCode, LogLevel.ALL)); } break;
                                }
                            }
                            break;
                        case DevType.RTEX:
                        case DevType.RT_Slave:
                            {
                                switch (aioMode)
                                {
                                    case Item.AioMode.Volt: { errorCode = ElvaVia.RTEX.SafeNativeMethods.AiGetVolt(info.devInfo.ID, nodeID, globalCh, ref aiValue); Log.Add(new LogInfo(Name, "AiGetVolt", string.Format("deviceID = {0}. axisID = {1}. channel = {2}. value = {3}", info.devInfo.ID, nodeID, globalCh, aiValue), errorCode, LogLevel.ALL)); } break;
                                    case Item.AioMode.Current: { errorCode = ElvaVia.RTEX.SafeNativeMethods.AiGetCurrent(info.devInfo.ID, nodeID, globalCh, ref aiValue); Log.Add(new LogInfo(Name, "AiGetCurrent", string.Format("deviceID = {0}. axisID = {1}. channel = {2}. value = {3}", info.devInfo.ID, nodeID, globalCh, aiValue), errorCode, LogLevel.ALL)); } break;
                                    case Item.AioMode.Digit: { errorCode = ElvaVia.RTEX.SafeNativeMethods.AiGetDigit(info.devInfo.ID, nodeID, globalCh, ref aiDigit); aiValue = Convert.ToDouble(aiDigit); Log.Add(new LogInfo(Name, "AiGetDigit", string.Format("deviceID = {0}. axisID = {1}. channel = {2}. value = {3}", info.devInfo.ID, nodeID, globalCh, aiValue), errorCode, LogLevel.ALL)); } break;
                                }
                            }
                            break;
                        case DevType.cEIP:
                            {
                                switch (aioMode)
                                {
                                    // cEIP reads address the channel by global channel only.
                                    case Item.AioMode.Volt: { errorCode = ElvaVia.cEIP.SafeNativeMethods.ceaiVolt_Get(globalCh, ref aiValue); Log.Add(new LogInfo(Name, "ceaiVolt_Get", string.Format("channel = {0}. value = {1}", globalCh, aiValue), errorCode, LogLevel.ALL)); } break;
                                    case Item.AioMode.Current: { errorCode = ElvaVia.cEIP.SafeNativeMethods.ceaiCurrent_Get(globalCh, ref aiValue); Log.Add(new LogInfo(Name, "ceaiCurrent_Get", string.Format("channel = {0}. value = {1}", globalCh, aiValue), errorCode, LogLevel.ALL)); } break;
                                    case Item.AioMode.Digit: { errorCode = ElvaVia.cEIP.SafeNativeMethods.ceaiDigit_Get(globalCh, ref aiDigit); aiValue = Convert.ToDouble(aiDigit); Log.Add(new LogInfo(Name, "ceaiDigit_Get", string.Format("channel = {0}. value = {1}", globalCh, aiValue), errorCode, LogLevel.ALL)); } break;
                                }
                            }
                            break;
                        case DevType.ceCM01A:
                            {
                                switch (aioMode)
                                {
                                    // ceCM01A passes info.devInfo.ID as the first argument, which
                                    // the log labels nodeID.
                                    case Item.AioMode.Volt: { errorCode = ElvaVia.cEIP.SafeNativeMethods.cecnetLocalAiVolt_Get(info.devInfo.ID, globalCh, ref aiValue); Log.Add(new LogInfo(Name, "cecnetLocalAiVolt_Get", string.Format("nodeID = {0}. channel = {1}. value = {2}", info.devInfo.ID, globalCh, aiValue), errorCode, LogLevel.ALL)); } break;
                                    case Item.AioMode.Current: { errorCode = ElvaVia.cEIP.SafeNativeMethods.cecnetLocalAiCurrent_Get(info.devInfo.ID, globalCh, ref aiValue); Log.Add(new LogInfo(Name, "cecnetLocalAiCurrent_Get", string.Format("nodeID = {0}. channel = {1}. value = {2}", info.devInfo.ID, globalCh, aiValue), errorCode, LogLevel.ALL)); } break;
                                    case Item.AioMode.Digit: { errorCode = ElvaVia.cEIP.SafeNativeMethods.cecnetLocalAiDigit_Get(info.devInfo.ID, globalCh, ref aiDigit); aiValue = Convert.ToDouble(aiDigit); Log.Add(new LogInfo(Name, "cecnetLocalAiDigit_Get", string.Format("nodeID = {0}. channel = {1}. value = {2}", info.devInfo.ID, globalCh, aiValue), errorCode, LogLevel.ALL)); } break;
                                }
                            }
                            break;
                        // DAQ_SD and DAQ_CP have no Current case. If aioMode is Current, nothing
                        // is read and the previous aiValue is returned.
                        case DevType.DAQ_SD:
                        case DevType.DAQ_CP:
                            {
                                switch (aioMode)
                                {
                                    // This driver returns the reading directly instead of a status
                                    // code, so errorCode is not updated. The logged errorCode is
                                    // whatever an earlier call left there.
                                    case Item.AioMode.Volt: { aiValue = ElvaVia.CPSD.SafeNativeMethods.WELREDEX_AD_GetVolt(info.hDevice, globalCh); Log.Add(new LogInfo(Name, "WELREDEX_AD_GetVolt", string.Format("channel = {0}. value = {1}", globalCh, aiValue), errorCode, LogLevel.ALL)); } break;
                                    case Item.AioMode.Digit: { aiDigit = ElvaVia.CPSD.SafeNativeMethods.WELREDEX_AD_GetDigit(info.hDevice, globalCh); aiValue = Convert.ToDouble(aiDigit); Log.Add(new LogInfo(Name, "WELREDEX_AD_GetDigit", string.Format("channel = {0}. value = {1}", globalCh, aiValue), errorCode, LogLevel.ALL)); } break;
                                }
                            }
                            break;
                        case DevType.DAQ_LX1:
                        case DevType.DAQ_LX2:
                            {
                                switch (aioMode)
                                {
                                    // The LX driver also returns the value directly and has no
                                    // Current case. As with DAQ_SD/DAQ_CP, errorCode is not
                                    // refreshed here.
                                    case Item.AioMode.Volt: { aiValue = ElvaVia.LX.SafeNativeMethods.COMILX_AD_GetVolt(info.hDevice, globalCh); Log.Add(new LogInfo(Name, "COMILX_AD_GetVolt", string.Format("channel = {0}. value = {1}", globalCh, aiValue), errorCode, LogLevel.ALL)); } break;
                                    case Item.AioMode.Digit: { aiDigit = ElvaVia.LX.SafeNativeMethods.COMILX_AD_GetDigit(info.hDevice, globalCh); aiValue = Convert.ToDouble(aiDigit); Log.Add(new LogInfo(Name, "COMILX_AD_GetDigit", string.Format("channel = {0}. value = {1}", globalCh, aiValue), errorCode, LogLevel.ALL)); } break;
                                }
                            }
                            break;
                        case DevType.DAQ_DX:
                            {
                                switch (aioMode)
                                {
                                    // DX returns a status in errorCode and the reading by ref.
                                    // Again, only Volt and Digit are handled.
                                    case Item.AioMode.Volt: { errorCode = ElvaVia.DX.SafeNativeMethods.DX_AdGetVolt(info.hDevice, globalCh, ref aiValue); Log.Add(new LogInfo(Name, "DX_AdGetVolt", string.Format("channel = {0}. value = {1}", globalCh, aiValue), errorCode, LogLevel.ALL)); } break;
                                    case Item.AioMode.Digit: { errorCode = ElvaVia.DX.SafeNativeMethods.DX_AdGetDigit(info.hDevice, globalCh, ref aiDigit); aiValue = Convert.ToDouble(aiDigit); Log.Add(new LogInfo(Name, "DX_AdGetDigit", string.Format("channel = {0}. value = {1}", globalCh, aiValue), errorCode, LogLevel.ALL)); } break;
                                }
                            }
                            break;
                        // EtherCAT ignores aioMode and chooses the native function by valueType.
                        // The channel is passed as UInt32 and errorCode by ref, and the result is
                        // widened to double.
                        case DevType.EtherCAT:
                            {
                                if (valueType == Item.GetValueType.INT)
                                {
                                    aiValue = ElvaVia.EtherCAT.SafeNativeMethods.ecaiGetChanVal_I(info.devInfo.ID, (UInt32)globalCh, ref errorCode);
                                    Log.Add(new LogInfo(Name, "ecaiGetChanVal_I", string.Format("netID = {0}. channel = {1}. value = {2}", info.devInfo.ID, globalCh, aiValue), errorCode, LogLevel.ALL));
                                }
                                else
                                {
                                    aiValue = ElvaVia.EtherCAT.SafeNativeMethods.ecaiGetChanVal_F(info.devInfo.ID, (UInt32)globalCh, ref errorCode);
                                    Log.Add(new LogInfo(Name, "ecaiGetChanVal_F", string.Format("netID = {0}. channel = {1}. value = {2}", info.devInfo.ID, globalCh, aiValue), errorCode, LogLevel.ALL));
                                }
                            }
                            break;
                        // Soft_EtherCAT follows the same INT/float choice as EtherCAT but calls
                        // the SoftECAT library's functions.
                        case DevType.Soft_EtherCAT:
                            {
                                if (valueType == Item.GetValueType.INT)
                                {
                                    aiValue = ElvaVia.EtherCAT.SoftECAT.SafeNativeMethods.ecaiGetChanVal_I(info.devInfo.ID, (UInt32)globalCh, ref errorCode);
                                    Log.Add(new LogInfo(Name, "ecaiGetChanVal_I", string.Format("netID = {0}. channel = {1}. value = {2}", info.devInfo.ID, globalCh, aiValue), errorCode, LogLevel.ALL));
                                }
                                else
                                {
                                    aiValue = ElvaVia.EtherCAT.SoftECAT.SafeNativeMethods.ecaiGetChanVal_F(info.devInfo.ID, (UInt32)globalCh, ref errorCode);
                                    Log.Add(new LogInfo(Name, "ecaiGetChanVal_F", string.Format("netID = {0}. channel = {1}. value = {2}", info.devInfo.ID, globalCh, aiValue), errorCode, LogLevel.ALL));
                                }
                            }
                            break;
                        // CNet handles all three aioMode values, each addressed by global channel
                        // only.
                        case DevType.CNet:
                            {
                                switch (aioMode)
                                {
                                    case Item.AioMode.Volt: { errorCode = ElvaVia.CNet.SafeNativeMethods.cmnAiGetVolt(globalCh, ref aiValue); Log.Add(new LogInfo(Name, "cmnAiGetVolt", string.Format("channel = {0}. value = {1}", globalCh, aiValue), errorCode, LogLevel.ALL)); } break;
                                    case Item.AioMode.Current: { errorCode = ElvaVia.CNet.SafeNativeMethods.cmnAiGetCurrent(globalCh, ref aiValue); Log.Add(new LogInfo(Name, "cmnAiGetCurrent", string.Format("channel = {0}. value = {1}", globalCh, aiValue), errorCode, LogLevel.ALL)); } break;
                                    case Item.AioMode.Digit: { errorCode = ElvaVia.CNet.SafeNativeMethods.cmnAiGetDigit(globalCh, ref aiDigit); aiValue = Convert.ToDouble(aiDigit); Log.Add(new LogInfo(Name, "cmnAiGetDigit", string.Format("channel = {0}. value = {1}", globalCh, aiValue), errorCode, LogLevel.ALL)); } break;
                                }
                            }
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // An exception is logged and swallowed, and the getter falls through to return
                    // the previous aiValue.
                    Log.Add(new LogInfo(Name, "AiValue_Get", ex));
                }

                // If no branch matched for this devType/aioMode pair, this returns the last stored
                // reading, or 0.0 if nothing has been read yet.
                return aiValue;
            }
        }
    }
}
