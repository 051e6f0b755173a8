/*
 * Declares the managed side of a native data-acquisition library through P/Invoke. The enums name
 * the integer codes its functions take, and the extern methods are grouped by function block:
 * device loading, digital I/O, analog input and scanned acquisition, analog output, counters,
 * pulse generation, latch counters and compare output. Every call from DX_GnGetDevInfo onward
 * takes an opaque IntPtr device handle first. Every extern except DX_UnloadDll returns an int, and
 * values come back through ref parameters. The class holds no state and checks no arguments. Enum
 * values cross the boundary only as their numbers, cast to Int32 by callers, so renumbering any
 * member changes what the native side receives.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Security;

namespace ElvaVia.DX
{
    /// <summary>
    /// On .NET Framework this attribute removes the runtime's stack walk for the unmanaged-code
    /// permission on each call, so any code that can reach this public class calls the externs
    /// without that check. On .NET Core and later, code access security is not enforced and the
    /// attribute changes nothing.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    public class SafeNativeMethods
    {
        #region enum DeviceID - MODEL ID
        /// <summary>
        /// Fixed 16-bit model codes. No extern in this class has a DeviceID parameter, so any
        /// comparison against them happens in callers.
        /// </summary>
        public enum DeviceID
        {
            DX101 = 0xF101,
            DX201 = 0xF201,
            DX301 = 0xF301,
            DX501 = 0xF501
        }
        #endregion

        #region enum - Common
        /// <summary>
        /// Gives names to 0 and 1 for flags that travel as Int32, such as Inverse, IsPauseAtFull or
        /// IsReleaseBuf, when cast with (int). These differ from the bool parameters below, which
        /// are marshaled as one byte.
        /// </summary>
        public enum TDxBool
        {
            dxFALSE = 0,
            dxTRUE = 1
        }

        /// <summary>
        /// No extern in this class takes a log level or a log type, so these two enums are only
        /// fixed integer codes here. Their order, 0 through 4, is part of the value a caller
        /// passes.
        /// </summary>
        public enum TDxLogLevel
        {
            dxDLOG_DISABLE = 0,
            dxDLOG_SET = 1,
            dxDLOG_GET = 2,
            dxDLOG_OUT = 3,
            dxDLOG_ALL = 4
        }

        public enum TDxLogType
        {
            dxDLOG_TRACE = 0,
            dxDLOG_FILE = 1
        }
        #endregion

        #region 정의 상수
        private const int MAX_DEVICE_NUM = 10;
        private const int MAX_INTERRUPT_COUNT = 10;
        #endregion

        #region 기본 함수
        /// <summary>
        /// No CallingConvention is given here, so DllImport's default applies: Winapi, which is
        /// StdCall on 32-bit Windows. This differs from the Cdecl declarations. On 64-bit Windows
        /// there is a single convention, so the distinction only matters in 32-bit processes.
        /// </summary>
        [DllImport("WelredexDXDll.dll")]
        public static extern void DX_UnloadDll();
        #endregion

        #region General Function
        /// <summary>
        /// Both arguments go by reference, so the native side can write the device count into
        /// numDevs and a pointer into hDevList. That pointer is opaque to this class, and nothing
        /// here reads the list it points to. Marking an Int32 as I4 only restates its default
        /// 4-byte marshaling.
        /// </summary>
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_GnLoadDevice([MarshalAs(UnmanagedType.I4)] ref Int32 numDevs, ref IntPtr hDevList);
        /// <summary>
        /// UnmanagedType.I1 makes the marshaler exchange a single byte. Without it, bool marshals
        /// as the 4-byte Win32 BOOL, and the flag would be read from the wrong width.
        /// </summary>
        [DllImport("WelredexDXDll.dll")]
        public static extern int DX_GnIsDevLoaded([MarshalAs(UnmanagedType.I1)] ref bool IsLoaded);
        /// <summary>
        /// Takes no handle, so whatever it unloads is chosen entirely on the native side.
        /// </summary>
        [DllImport("WelredexDXDll.dll")]
        public static extern int DX_GnUnloadDevice();
        /// <summary>
        /// The struct goes by reference in and out. The marshaler passes its address, pinned or
        /// through a copy that is written back. DaqDevInfo's field order, sizes and packing must
        /// match the native structure, or fields come back shifted.
        /// </summary>
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_GnGetDevInfo(IntPtr hDevice, ref ElvaVia.Daq.DaqDevInfo pDevInfo);
        #endregion

        #region DeviceID - DXR Device Config
        /// <summary>
        /// Passed as the Int32 Usage of DX_DioSetUsage and returned by DX_DioGetUsage. For example,
        /// (int)TDxDioUsage.dxDI_DO is 1.
        /// </summary>
        public enum TDxDioUsage
        {
            dxDI_ONLY = 0,
            dxDI_DO = 1,
            dxDO_DI = 2,
            dxDO_ONLY = 3
        }

        /// <summary>
        /// The Set/Get pairs in this file follow one pattern: Set takes the value by value, and Get
        /// takes the same parameter by ref so the native side can write the current setting into
        /// the caller's variable.
        /// </summary>
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_DioSetUsage(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 Usage);
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_DioGetUsage(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] ref Int32 Usage);        
        #endregion

        #region DeviceID - DIO
        /// <summary>
        /// channel goes by value, and the channel's state is written back into State.
        /// </summary>
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_DiGetOne(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 channel, [MarshalAs(UnmanagedType.I4)] ref Int32 State);

        /// <summary>
        /// States is one 32-bit value, so however the native side packs channel states, at most 32
        /// bits come back per call.
        /// </summary>
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_DiGetAll(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] ref Int32 States);

        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_DoGetOne(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 channel, [MarshalAs(UnmanagedType.I4)] ref Int32 State);

        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_DoGetAll(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] ref Int32 States);

        /// <summary>
        /// The output writes take their state by value; only the int result comes back.
        /// </summary>
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_DoPutOne(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 channel, [MarshalAs(UnmanagedType.I4)] Int32 State);

        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_DoPutAll(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 States);

        /// <summary>
        /// Reads through the Dio entry point rather than the Di or Do ones, with the same channel
        /// and ref State shape as DX_DiGetOne.
        /// </summary>
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_DioGetOne(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 channel, [MarshalAs(UnmanagedType.I4)] ref Int32 State);

        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_DioGetAll(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] ref Int32 States);
        #endregion

        #region enum - Interrupt
        /// <summary>
        /// Values 0, 1 and 2 for positive, negative and both edges. No extern in this class has a
        /// parameter of this type.
        /// </summary>
        public enum TDxEdgeType
        {
            dxTE_POSITIVE = 0,
            dxTE_NEGATIVE = 1,
            dxTE_ALL = 2
        }

        public enum TDxIntDiMode
        {
            dxINT_DI_SINGLE = 0,
            dxINT_DI_MULTI = 1,
            dxINT_DI_MULTI_ONE = 2
        }

        public enum TDxIntHandlerType
        {
            dxIHT_MESSAGE = 0,
            dxIHT_EVENT = 1,
            dxIHT_CALLBACK = 2
        }

        /// <summary>
        /// Members alias each other: dxINT_UP and dxINT_ON are both 0, and dxINT_DOWN and dxINT_OFF
        /// are both 1. Enum.ToString or Enum.GetName on 0 may return either name, because .NET does
        /// not specify which alias wins. A switch with case labels for both UP and ON does not
        /// compile, because they are the same constant.
        /// </summary>
        public enum TDxIntUpDown
        {
            dxINT_UP = 0,
            dxINT_ON = 0,
            dxINT_DOWN = 1,
            dxINT_OFF = 1,
            dxINT_BI = 2
        }
        #endregion

        #region DeviceID - ADC
        /// <summary>
        /// Passed as the Int32 InputMode of DX_AdSetInputType. The semicolons after this and later
        /// enum bodies are legal in C# and have no effect.
        /// </summary>
        public enum TDxAiInputMode
        {
            dxAI_SINGLE = 0,    //!< Single-ended mode
            dxAI_DIFF = 1,      //!< Differential mode
            dxAI_REF = 2,
            dxAI_DA = 3
        };

        /// <summary>
        /// Eight range codes, 0 through 7. The voltages they select are not given in this class.
        /// The code is passed as Range to DX_AdSetRange and to DX_AdScanSetRange.
        /// </summary>
        public enum TDxVoltRange
        {
            dxRANGE_V0 = 0,
            dxRANGE_V1 = 1,
            dxRANGE_V2 = 2,
            dxRANGE_V3 = 3,
            dxRANGE_V4 = 4,
            dxRANGE_V5 = 5,
            dxRANGE_V6 = 6,
            dxRANGE_V7 = 7
        };

        /// <summary>
        /// The input type is a per-device setting: the handle is the only selector, with no channel
        /// argument.
        /// </summary>
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_AdSetInputType(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 InputMode);
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_AdGetInputType(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] ref Int32 InputMode);

        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_AdSetRange(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 Range);
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_AdGetRange(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] ref Int32 Range);

        /// <summary>
        /// Reading one channel returns either a raw integer through Digit or an 8-byte double
        /// through Volt. R8 fixes the width at 8 bytes to match a C double.
        /// </summary>
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_AdGetDigit(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 Channel, [MarshalAs(UnmanagedType.I4)] ref Int32 Digit);
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_AdGetVolt(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 Channel, [MarshalAs(UnmanagedType.R8)] ref Double Volt);
        #endregion

        #region DeviceID - MULTI ADC
        /// <summary>
        /// Cast to Int32 as the TrgMode of DX_AdScanSetTriggerMode, which takes the separate
        /// Inverse integer alongside it.
        /// </summary>
        public enum TDxAiScanTriggerMode
        {
            dxTRG_S = 0,        //!< SOFT
            dxTRG_E = 1,
            dxTRG_E_SCAN = 2
        };

        public enum TDxAiScanTrs
        {
            dxTRS_SINGLE = 0,
            dxTRS_BLOCK = 1
        };

        /// <summary>
        /// This and most of the scan externs below carry no CallingConvention and so use the Winapi
        /// default described at DX_UnloadDll.
        /// </summary>
        [DllImport("WelredexDXDll.dll")]
        public static extern int DX_AdScanSetTriggerMode(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 TrgMode, [MarshalAs(UnmanagedType.I4)] Int32 Inverse);
        [DllImport("WelredexDXDll.dll")]
        public static extern int DX_AdScanGetTriggerMode(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] ref Int32 TrgMode, [MarshalAs(UnmanagedType.I4)] ref Int32 Inverse);

        [DllImport("WelredexDXDll.dll")]
        public static extern int DX_AdScanSetRange(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 Range);
        [DllImport("WelredexDXDll.dll")]
        public static extern int DX_AdScanGetRange(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] ref Int32 Range);

        /// <summary>
        /// SizeParamIndex counts parameters from 0: hDevice is 0 and numChannel is 1, so the
        /// marshaler takes the array length from numChannel. The library name's different letter
        /// case resolves to the same file on Windows, where file names are case-insensitive.
        /// </summary>
        [DllImport("WelredexDxDll.dll")]
        public static extern int DX_AdScanSetChannelList(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 numChannel, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] ref Int32[] pChanList);

        /// <summary>
        /// Five Int32 values go by value: scan frequency, sample frequency, buffer size, the
        /// transfer method code and a pause flag. No units are stated on this side.
        /// </summary>
        [DllImport("WelredexDxDll.dll")]
        public static extern int DX_AdScanStart(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 ScanFreq, [MarshalAs(UnmanagedType.I4)] Int32 SampFreq, [MarshalAs(UnmanagedType.I4)] Int32 nBufSize, [MarshalAs(UnmanagedType.I4)] Int32 nTrsMethod, [MarshalAs(UnmanagedType.I4)] Int32 IsPauseAtFull);
        /// <summary>
        /// Like DX_AdScanStart but without nTrsMethod or IsPauseAtFull. The filter it runs is set
        /// through DX_AdScanFilterConfig.
        /// </summary>
        [DllImport("WelredexDxDll.dll")]
        public static extern int DX_AdScanFilterStart(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 ScanFreq, [MarshalAs(UnmanagedType.I4)] Int32 SampFreq, [MarshalAs(UnmanagedType.I4)] Int32 nBufSize);
        /// <summary>
        /// IsReleaseBuf is an Int32 flag, not a marshaled bool.
        /// </summary>
        [DllImport("WelredexDxDll.dll")]
        public static extern int DX_AdScanStop(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 IsReleaseBuf);
        [DllImport("WelredexDxDll.dll")]
        public static extern int DX_AdScanClear(IntPtr hDevice);

        /// <summary>
        /// Both frequencies come back through one call, and DX_AdScanChangeFreq below takes the
        /// same pair by value.
        /// </summary>
        [DllImport("WelredexDxDll.dll")]
        public static extern int DX_AdScanGetFreq(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] ref Int32 ScanFreq, [MarshalAs(UnmanagedType.I4)] ref Int32 SampFreq);
        [DllImport("WelredexDxDll.dll")]
        public static extern int DX_AdScanChangeFreq(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 ScanFreq, [MarshalAs(UnmanagedType.I4)] Int32 SampFreq);
        /// <summary>
        /// dwCount is read as a signed Int32, so any 4-byte value with the top bit set shows up
        /// here as negative. For example, 0x80000000 reads as -2147483648.
        /// </summary>
        [DllImport("WelredexDxDll.dll")]
        public static extern int DX_AdScanGetCurCount(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] ref Int32 dwCount);
        /// <summary>
        /// One-byte boolean, the same as DX_GnIsDevLoaded.
        /// </summary>
        [DllImport("WelredexDXDll.dll")]
        public static extern int DX_AdScanIsBufFull(IntPtr hDevice, [MarshalAs(UnmanagedType.I1)] ref bool IsBufFull);
        /// <summary>
        /// Takes only the handle. The scan whose state it changes is the one bound to that handle.
        /// </summary>
        [DllImport("WelredexDxDll.dll")]
        public static extern int DX_AdScanResume(IntPtr hDevice);

        /// <summary>
        /// The three overloads share one managed name, and C# picks one by the type of pDestBuf:
        /// ref short binds to this export, ref float to DX_AdScanRetrChannelF4, and ref double to
        /// DX_AdScanRetrChannelF8. The native side receives only the address, so passing ref
        /// buffer[0] lets it fill the following elements. Nothing in the marshaling limits that
        /// write to the array's length. The number of values written comes back in
        /// RetrivedDataCount.
        /// </summary>
        [DllImport("WelredexDXDll.dll")]
        public static extern int DX_AdScanRetrChannelI2(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 ChannelOrder, [MarshalAs(UnmanagedType.I4)] Int32 StartCount, [MarshalAs(UnmanagedType.I4)] Int32 MaxNumData, [MarshalAs(UnmanagedType.I2)] ref Int16 pDestBuf, [MarshalAs(UnmanagedType.I4)] ref Int32 RetrivedDataCount);
        /// <summary>
        /// EntryPoint redirects this overload to the F4 export. R4 makes each destination value a
        /// 4-byte float.
        /// </summary>
        [DllImport("WelredexDXDll.dll", EntryPoint = "DX_AdScanRetrChannelF4")]
        public static extern int DX_AdScanRetrChannelI2(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 ChannelOrder, [MarshalAs(UnmanagedType.I4)] Int32 StartCount, [MarshalAs(UnmanagedType.I4)] Int32 MaxNumData, [MarshalAs(UnmanagedType.R4)] ref float pDestBuf, [MarshalAs(UnmanagedType.I4)] ref Int32 RetrivedDataCount);
        /// <summary>
        /// Same pattern with R8, so each destination value is an 8-byte double from the F8 export.
        /// </summary>
        [DllImport("WelredexDXDll.dll", EntryPoint = "DX_AdScanRetrChannelF8")]
        public static extern int DX_AdScanRetrChannelI2(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 ChannelOrder, [MarshalAs(UnmanagedType.I4)] Int32 StartCount, [MarshalAs(UnmanagedType.I4)] Int32 MaxNumData, [MarshalAs(UnmanagedType.R8)] ref double pDestBuf, [MarshalAs(UnmanagedType.I4)] ref Int32 RetrivedDataCount);

        /// <summary>
        /// Block retrieval uses the same overload scheme: ref short binds to this name, ref float
        /// to DX_AdScanRetrBlockF4, and ref double to DX_AdScanRetrBlockF8. MaxNumScan and the
        /// buffer length are not tied together by the marshaler. RetrivedStartCount comes back by
        /// reference.
        /// </summary>
        [DllImport("WelredexDXDll.dll")]
        public static extern int DX_AdScanRetrBlockI2(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 StartCount, [MarshalAs(UnmanagedType.I4)] Int32 MaxNumScan, [MarshalAs(UnmanagedType.I2)] ref Int16 pDestBuf, [MarshalAs(UnmanagedType.I4)] ref Int32 RetrivedStartCount);
        [DllImport("WelredexDXDll.dll", EntryPoint = "DX_AdScanRetrBlockF4")]
        public static extern int DX_AdScanRetrBlockI2(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 StartCount, [MarshalAs(UnmanagedType.I4)] Int32 MaxNumScan, [MarshalAs(UnmanagedType.R4)] ref float pDestBuf, [MarshalAs(UnmanagedType.I4)] ref Int32 RetrivedStartCount);
        [DllImport("WelredexDXDll.dll", EntryPoint = "DX_AdScanRetrBlockF8")]
        public static extern int DX_AdScanRetrBlockI2(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 StartCount, [MarshalAs(UnmanagedType.I4)] Int32 MaxNumScan, [MarshalAs(UnmanagedType.R8)] ref double pDestBuf, [MarshalAs(UnmanagedType.I4)] ref Int32 RetrivedStartCount);

        /// <summary>
        /// Cast to Int32 as the FilterType of DX_AdScanFilterConfig. For example, dxAIF_TUSTIN_LPF
        /// passes 3.
        /// </summary>
        public enum TDxAiFilter
        {
            dxAIF_NONE = 0,
            dxAIF_AVG = 1,             //!< Average Filter
            dxAIF_LPF = 2,
            dxAIF_TUSTIN_LPF = 3
        };
        /// <summary>
        /// CutOffFrequency is passed by reference even though it configures the filter. The native
        /// side gets a pointer to the caller's double, so the argument must be a variable, and any
        /// value written to it appears in the caller. AvgCount goes by value.
        /// </summary>
        [DllImport("WelredexDXDll.dll")]
        public static extern int DX_AdScanFilterConfig(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 FilterType, [MarshalAs(UnmanagedType.R8)] ref double CutOffFrequency, [MarshalAs(UnmanagedType.I4)] Int32 AvgCount);

        /// <summary>
        /// Minimum and maximum come back as doubles for the ChannelOrder given.
        /// DX_AdScanMinMaxClear takes the same ChannelOrder.
        /// </summary>
        [DllImport("WelredexDXDll.dll")]
        public static extern int DX_AdScanGetMinMax(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 ChannelOrder, [MarshalAs(UnmanagedType.R8)] ref double MinVolt, [MarshalAs(UnmanagedType.R8)] ref double MaxVolt);
        [DllImport("WelredexDXDll.dll")]
        public static extern int DX_AdScanMinMaxClear(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 ChannelOrder);
        #endregion

        #region DeviceID - DA
        /// <summary>
        /// Eleven range codes, 0 through 10, grouped by blank lines. DX_DaSetRange sets one of them
        /// per channel.
        /// </summary>
        public enum TDxDaRange
        {
            dxDARANGE_P3_0V = 0,
            dxDARANGE_P6_0V = 1,
            dxDARANGE_PP2_5V = 2,
            dxDARANGE_PP5_0V = 3,
            dxDARANGE_PP10V = 4,

            dxDARANGE_0_3V = 5,
            dxDARANGE_0_6V = 6,

            dxDARANGE_0_2V = 7,
            dxDARANGE_0_4V = 8,
            dxDARANGE_0_8V = 9,
            dxDARANGE_0_10V = 10
        }

        /// <summary>
        /// Takes only the handle, so it applies to the device as a whole rather than to one
        /// channel.
        /// </summary>
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_DaClear(IntPtr hDevice);

        /// <summary>
        /// The analog output range is per channel, unlike the analog input range, which is set per
        /// device.
        /// </summary>
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_DaSetRange(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 Channel, [MarshalAs(UnmanagedType.I4)] Int32 Range);
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_DaGetRange(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 Channel, [MarshalAs(UnmanagedType.I4)] ref Int32 Range);

        /// <summary>
        /// OutVolt goes by value as an 8-byte double.
        /// </summary>
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_DaOut(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 Channel, [MarshalAs(UnmanagedType.R8)] Double OutVolt);
        #endregion

        #region Deviceid - Counter
        /// <summary>
        /// TDxCntEdge, TDxCntUpDown and TDxCntSource line up by name with the Edge, UpDown and
        /// CntSrc parameters of DX_CntSetConfig, which take them as Int32.
        /// </summary>
        public enum TDxCntEdge
        {
            dxCNT_FALLING = 0,
            dxCNT_RISING = 1
        };

        public enum TDxCntUpDown
        {
            dxCNT_UP = 0,
            dxCNT_DOWN = 1
        }

        public enum TDxCntSource
        {
            dxCNT_POARTA = 0,
            dxCNT_20MHZ = 1
        }

        public enum TDxCntHold
        {
            dxCHOLD_LOW = 0,
            dxCHOLD_HIGH = 1
        }

        /// <summary>
        /// Values run one above the number in each name: dxCFILTER_FREQ0 is 1, and dxCFILTER_FREQ2
        /// casts to 3. Use the enum rather than the digit in the name.
        /// </summary>
        public enum TDxCntFilterClock
        {
            dxCFILTER_FREQ_NONE = 0, //!< No filtering
            dxCFILTER_FREQ0 = 1,
            dxCFILTER_FREQ1 = 2,
            dxCFILTER_FREQ2 = 3,
            dxCFILTER_FREQ3 = 4
        };

        public enum TDxCntSelectParameter
        {
            dxCSET_PARAM0 = 0,
            dxCSET_PARAM1 = 1
        };

        /// <summary>
        /// Same off-by-one as the filter clock: dxCMODE_SRC_SOFT1 is 3, not 1.
        /// </summary>
        public enum TDxCntSourceMode
        {
            dxCMODE_DISABLE = 0,   //!< Disable counting
            dxCMODE_SRC_SOFT0 = 1, //!< Use SOURCE-0 (S0) - Software(write) signal as a clock source
            dxCMODE_SRC_EXT0 = 2, //!< Use SOURCE-0 (S0) - GATE signal as a clock source
            dxCMODE_SRC_SOFT1 = 3,
            dxCMODE_SRC_EXT1 = 4
        };

        /// <summary>
        /// Clearing, like every counter call below, selects one counter by its Channel number.
        /// </summary>
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_CntClear(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 Channel);
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_CntSetClearMode(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 Channel, [MarshalAs(UnmanagedType.I4)] Int32 ClrMode);
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_CntGetClearMode(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 Channel, [MarshalAs(UnmanagedType.I4)] ref Int32 ClrMode);

        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_CntSetFilter(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 Channel, [MarshalAs(UnmanagedType.I4)] Int32 Frequency);
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_CntGetFilter(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 Channel, [MarshalAs(UnmanagedType.I4)] ref Int32 Frequency);

        /// <summary>
        /// All three settings go in one call, and DX_CntGetConfig returns all three through ref
        /// parameters.
        /// </summary>
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_CntSetConfig(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 Channel, [MarshalAs(UnmanagedType.I4)] Int32 Edge, [MarshalAs(UnmanagedType.I4)] Int32 UpDown, [MarshalAs(UnmanagedType.I4)] Int32 CntSrc);
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_CntGetConfig(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 Channel, [MarshalAs(UnmanagedType.I4)] ref Int32 Edge, [MarshalAs(UnmanagedType.I4)] ref Int32 UpDown, [MarshalAs(UnmanagedType.I4)] ref Int32 CntSrc);

        /// <summary>
        /// Counting runs between DX_CntStart and DX_CntStop. DX_CntIsActive reports the state as a
        /// 4-byte Int32, not as a one-byte bool like DX_GnIsDevLoaded.
        /// </summary>
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_CntStart(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 Channel);
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_CntIsActive(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 Channel, [MarshalAs(UnmanagedType.I4)] ref Int32 IsActive);
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_CntStop(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 Channel);

        /// <summary>
        /// Count goes by value to set and comes back through ref to read. DX_CntGetCount reads the
        /// current count separately from the stored default.
        /// </summary>
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_CntSetDefault(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 Channel, [MarshalAs(UnmanagedType.I4)] Int32 Count);
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_CntGetDefault(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 Channel, [MarshalAs(UnmanagedType.I4)] ref Int32 Count);
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_CntGetCount(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 Channel, [MarshalAs(UnmanagedType.I4)] ref Int32 Count);
        #endregion

        #region enum - Encoder Counter
        /// <summary>
        /// No extern in this class takes the encoder enums. Their integer values are what callers
        /// pass elsewhere.
        /// </summary>
        public enum TDxEcClock
        {
            dxEC_10M = 0,
            dxEC_5M = 1
        }

        public enum TDxEcInMode
        {
            /// <summary>
            /// Five input modes, 0 through 4. Only the x4, x2 and x1 names carry a multiplier.
            /// </summary>
            dxEC_x4AB = 0,
            dxEC_x2AB = 1,
            dxEC_x1AB = 2,
            dxEC_PLSDIR = 3,
            dxEC_CWCCW = 4
        }

        /// <summary>
        /// Values combine as bits: A is 1, B is 2 and Z is 4, so AB is 1|2 = 3, AZ is 1|4 = 5 and
        /// ABZ is 7. All eight combinations have names, so (TDxEcInverse)(2|4) is dxEC_INV_BZ even
        /// though the enum lacks [Flags].
        /// </summary>
        public enum TDxEcInverse
        {
            dxEC_INV_NONE = 0,
            dxEC_INV_A = 1,
            dxEC_INV_B = 2,
            dxEC_INV_AB = 3,
            dxEC_INV_Z = 4,
            dxEC_INV_AZ = 5,
            dxEC_INV_BZ = 6,
            dxEC_INV_ABZ = 7
        }
        #endregion

        #region enum - PG
        public enum TDxDir
        {
            dxDIR_P = 0,   //!< Positive
            dxDIR_N = 1    //!< Negative
        }

        /// <summary>
        /// Falling is 0 and rising is 1, the same order as TDxCntEdge.
        /// </summary>
        public enum TDxInverse
        {
            dxINV_FALLING = 0, //!< High-to-Low
            dxINV_RISING = 1    //!< Low-to-High        
        }
        #endregion

        #region DeviceID - Pulse Generation
        /// <summary>
        /// Frequency travels as an 8-byte double, while Duty and Number are Int32 by value.
        /// DX_PgGetConfig returns all three through ref parameters of the same types.
        /// </summary>
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_PgSetConfig(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 Channel, [MarshalAs(UnmanagedType.R8)] Double Frequency, [MarshalAs(UnmanagedType.I4)] Int32 Duty, [MarshalAs(UnmanagedType.I4)] Int32 Number);
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_PgGetConfig(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 Channel, [MarshalAs(UnmanagedType.R8)] ref Double Frequency, [MarshalAs(UnmanagedType.I4)] ref Int32 Duty, [MarshalAs(UnmanagedType.I4)] ref Int32 Number);

        /// <summary>
        /// Inverse is a plain Int32 per channel.
        /// </summary>
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_PgSetInverse(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 Channel, [MarshalAs(UnmanagedType.I4)] Int32 Inverse);
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_PgGetInverse(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 Channel, [MarshalAs(UnmanagedType.I4)] ref Int32 Inverse);

        /// <summary>
        /// Start and stop work per channel. DX_PgIsActive returns a 4-byte Int32 flag.
        /// </summary>
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_PgStart(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 Channel);
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_PgStop(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 Channel);

        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_PgIsActive(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 Channel, [MarshalAs(UnmanagedType.I4)] ref Int32 IsActive);
        #endregion

        #region DeviceID - Latch Counter
        //LTC Mode Set/Get
        public enum TDxLTCmode { dxLTC_NONE = 0, dxLTC_R_EDGE = 1, dxLTC_F_EDGE = 2, dxLTC_BI_EDGE = 3 };
        /// <summary>
        /// LtcMode carries a TDxLTCmode value cast to Int32. For example, dxLTC_BI_EDGE passes 3.
        /// </summary>
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_LtcSetMode(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 Channel, [MarshalAs(UnmanagedType.I4)] Int32 LtcMode);
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_LtcGetMode(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 Channel, [MarshalAs(UnmanagedType.I4)] ref Int32 LtcMode);

        /// <summary>
        /// Start, stop and the activity check act on one latch channel, and DX_LtcIsActive answers
        /// through an Int32.
        /// </summary>
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_LtcStart(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 Channel);
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_LtcStop(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 Channel);
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_LtcIsActive(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 Channel, [MarshalAs(UnmanagedType.I4)] ref Int32 IsActive);

        /// <summary>
        /// Clear takes only the channel, and DX_LtcGetDataCount returns the number of latched
        /// values through ref.
        /// </summary>
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_LtcClear(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 Channel);
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_LtcGetDataCount(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 Channel, [MarshalAs(UnmanagedType.I4)] ref Int32 DataCount);
        /// <summary>
        /// DataIdx chooses the entry by value. The value read comes back through the ref parameter
        /// named DataCount.
        /// </summary>
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_LtcReadOneLatch(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 Channel, [MarshalAs(UnmanagedType.I4)] Int32 DataIdx, [MarshalAs(UnmanagedType.I4)] ref Int32 DataCount);
        /// <summary>
        /// Counting parameters from 0 (hDevice 0, Channel 1, StartCnt 2, DataCount 3),
        /// SizeParamIndex 3 takes the array length from DataCount.
        /// </summary>
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_LtcReadAllLatch(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 Channel, [MarshalAs(UnmanagedType.I4)] Int32 StartCnt, [MarshalAs(UnmanagedType.I4)] Int32 DataCount, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 3)] ref Int32[] DataList);
        #endregion

        #region DeviceID - Compare Output
        //ComparaOut Mode
        public enum TDxCmpMode { dxCMP_REGULAR = 0, dxCMP_RANDOM = 1 }
        /// <summary>
        /// CmpMode takes a TDxCmpMode code: dxCMP_REGULAR is 0 and dxCMP_RANDOM is 1. CmpMethod,
        /// CmpInv and PlsWidth are plain Int32 values with no enum in this class.
        /// </summary>
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_CmpSetConfig(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 Channel, [MarshalAs(UnmanagedType.I4)] Int32 CmpMode, [MarshalAs(UnmanagedType.I4)] Int32 CmpMethod, [MarshalAs(UnmanagedType.I4)] Int32 CmpInv, [MarshalAs(UnmanagedType.I4)] Int32 PlsWidth);
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_CmpGetConfig(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 Channel, [MarshalAs(UnmanagedType.I4)] ref Int32 CmpMode, [MarshalAs(UnmanagedType.I4)] ref Int32 CmpMethod, [MarshalAs(UnmanagedType.I4)] ref Int32 CmpInv, [MarshalAs(UnmanagedType.I4)] ref Int32 PlsWidth);

        /// <summary>
        /// The five regular-pattern values go by value. DX_CmpGetRegularData returns the same five
        /// through ref.
        /// </summary>
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_CmpSetRegularData(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 Channel, [MarshalAs(UnmanagedType.I4)] Int32 IniPos, [MarshalAs(UnmanagedType.I4)] Int32 Interval, [MarshalAs(UnmanagedType.I4)] Int32 PlsCount, [MarshalAs(UnmanagedType.I4)] Int32 RepeatInterval, [MarshalAs(UnmanagedType.I4)] Int32 RepeatCount);
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_CmpGetRegularData(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 Channel, [MarshalAs(UnmanagedType.I4)] ref Int32 IniPos, [MarshalAs(UnmanagedType.I4)] ref Int32 Interval, [MarshalAs(UnmanagedType.I4)] ref Int32 PlsCount, [MarshalAs(UnmanagedType.I4)] ref Int32 RepeatInterval, [MarshalAs(UnmanagedType.I4)] ref Int32 RepeatCount);

        /// <summary>
        /// SizeParamIndex 2 points at DataCount (hDevice 0, Channel 1, DataCount 2), so that
        /// argument gives the marshaler the array length.
        /// </summary>
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_CmpSetRandomData(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 Channel, [MarshalAs(UnmanagedType.I4)] Int32 DataCount, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] ref Int32[] DataList);
        /// <summary>
        /// DataList here is a single ref Int32, not an array. The native side gets one address, so
        /// receiving several values means passing ref array[0], and the marshaler does not limit
        /// the write to the array's length. DataCount comes back by reference.
        /// </summary>
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_CmpGetRandomData(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 Channel, [MarshalAs(UnmanagedType.I4)] ref Int32 DataCount, [MarshalAs(UnmanagedType.I4)] ref Int32 DataList);

        /// <summary>
        /// Starting and stopping compare output work per channel.
        /// </summary>
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_CmpStart(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 Channel);
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_CmpStop(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 Channel);
        /// <summary>
        /// The activity flag is returned as a 4-byte Int32.
        /// </summary>
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_CmpIsActive(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 Channel, [MarshalAs(UnmanagedType.I4)] ref Int32 IsActive);
        /// <summary>
        /// Clear takes only the channel and returns the int result.
        /// </summary>
        [DllImport("WelredexDXDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DX_CmpClear(IntPtr hDevice, [MarshalAs(UnmanagedType.I4)] Int32 Channel);
        #endregion
    }
}
