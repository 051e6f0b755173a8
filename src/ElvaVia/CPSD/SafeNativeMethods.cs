/*
 * Declares the calls in WelredexDll.dll for the SD and CP DAQ boards, with the Cdecl calling
 * convention. WELREDEX_GetAvailDevList fills a shared DaqDevList. WELREDEX_LoadDevice returns an
 * IntPtr handle, and every other call here takes that handle as its first argument until
 * WELREDEX_UnloadDevice is called with it. Unlike the C-Net SDK, most getters return their value
 * directly instead of writing through ref. Digital I/O works either per channel or as whole 32-bit
 * groups, and counters come in three families: 8254, 32-bit and encoder.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace ElvaVia.CPSD
{
    /// <summary>
    /// WELREDEX SD/CP 시리즈 DAQ 보드 SDK (WelredexDll.dll). hDevice 는 WELREDEX_LoadDevice 가 돌려준 핸들이다.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    public class SafeNativeMethods
    {
        #region General Function - 장치 목록 / 로드
        /// <summary>
        /// DaqDevList holds an int count and 16 inline DaqDevInfo entries of eight ints (32 bytes)
        /// each, 516 bytes in all. The list is filled through the ref argument, so the caller's
        /// struct receives the copy.
        /// </summary>
        [DllImport("WelredexDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int WELREDEX_GetAvailDevList(ref ElvaVia.Daq.DaqDevList pDevList);
        /// <summary>
        /// The handle is an opaque pointer-sized value. It must be kept and passed unchanged to the
        /// DIO, DI, DO, AD/DA and counter calls, and finally to WELREDEX_UnloadDevice.
        /// </summary>
        [DllImport("WelredexDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr WELREDEX_LoadDevice(int wSubSysID, int nInstance);
        [DllImport("WelredexDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int WELREDEX_UnloadDevice(IntPtr hDevice);
        #endregion

        #region DIO - Usage (DIO 겸용 채널의 입/출력 설정)
        /// <summary>
        /// The usage setting decides whether the shared DIO channels act as inputs or outputs, so
        /// it affects what the DI and DO calls below see on those channels.
        /// </summary>
        [DllImport("WelredexDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int WELREDEX_DIO_GetUsage(IntPtr hDevice);
        [DllImport("WelredexDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int WELREDEX_DIO_SetUsage(IntPtr hDevice, int usage);
        #endregion

        #region DI
        /// <summary>
        /// Returns the state of one channel as an int.
        /// </summary>
        [DllImport("WelredexDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int WELREDEX_DI_GetOne(IntPtr hDevice, int channel);
        /// <summary>
        /// Returns all states in one uint. GetAllEx covers more channels by group. For example,
        /// channel 40 is in group 1 at bit 40 - 32 = 8.
        /// </summary>
        [DllImport("WelredexDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint WELREDEX_DI_GetAll(IntPtr hDevice);
        /// <summary>32채널 그룹 단위 입력 상태 (groupIdx 0: 0~31, 1: 32~63)</summary>
        [DllImport("WelredexDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int WELREDEX_DI_GetAllEx(IntPtr hDevice, int groupIdx);
        #endregion

        #region DO
        [DllImport("WelredexDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int WELREDEX_DO_PutOne(IntPtr hDevice, int channel, int state);
        /// <summary>
        /// PutAll takes the mask as a uint, but PutAllEx takes an int. A group mask with bit 31 set
        /// is therefore a negative int, and the value needs an unchecked cast from uint.
        /// </summary>
        [DllImport("WelredexDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int WELREDEX_DO_PutAll(IntPtr hDevice, uint states);
        [DllImport("WelredexDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int WELREDEX_DO_PutAllEx(IntPtr hDevice, int groupIdx, int states);
        /// <summary>
        /// The DO getters mirror the DI ones. GetOne returns one state, GetAll returns a uint, and
        /// GetAllEx returns one group as an int.
        /// </summary>
        [DllImport("WelredexDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int WELREDEX_DO_GetOne(IntPtr hDevice, int channel);
        [DllImport("WelredexDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint WELREDEX_DO_GetAll(IntPtr hDevice);
        [DllImport("WelredexDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int WELREDEX_DO_GetAllEx(IntPtr hDevice, int groupIdx);
        #endregion

        #region AD / DA
        /// <summary>
        /// vMin and vMax are 4-byte floats. C# does not convert double to float implicitly, so
        /// double values need an explicit cast.
        /// </summary>
        [DllImport("WelredexDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int WELREDEX_AD_SetRange(IntPtr hDevice, int channel, float vMin, float vMax);
        /// <summary>
        /// Returns the volt reading directly as a double. WELREDEX_AD_GetDigit returns the raw int
        /// for the same channel.
        /// </summary>
        [DllImport("WelredexDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern double WELREDEX_AD_GetVolt(IntPtr hDevice, int channel);
        [DllImport("WelredexDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int WELREDEX_AD_GetDigit(IntPtr hDevice, int channel);
        /// <summary>
        /// The bool return is marshalled from a 4-byte Win32 BOOL by default. The volt argument is
        /// a float like the AD range limits.
        /// </summary>
        [DllImport("WelredexDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool WELREDEX_DA_Out(IntPtr hDevice, int channel, float volt);
        #endregion

        #region Counter - 8254 (CP 시리즈)
        /// <summary>
        /// Configures an 8254 channel in one call: mode, BCD flag, clock source and initial count,
        /// all as ints.
        /// </summary>
        [DllImport("WelredexDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int WELREDEX_SetCounter(IntPtr hDevice, int channel, int mode, int isBcd, int clockSource, int count);
        [DllImport("WelredexDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int WELREDEX_LoadCount(IntPtr hDevice, int channel, int count);
        /// <summary>
        /// The count comes back as a uint, while WELREDEX_LoadCount takes an int.
        /// </summary>
        [DllImport("WelredexDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint WELREDEX_ReadCount(IntPtr hDevice, int channel);
        #endregion

        #region Counter - 32bit (SD 시리즈)
        /// <summary>
        /// The SD 32-bit counter is read as a uint and cleared per channel, separately from the
        /// 8254 calls.
        /// </summary>
        [DllImport("WelredexDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint WELREDEX_ReadCounter32(IntPtr hDevice, int channel);
        [DllImport("WelredexDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int WELREDEX_ClearCounter32(IntPtr hDevice, int channel);
        #endregion

        #region Counter - Encoder (SD501)
        /// <summary>
        /// isResetByZ is an int flag set together with inputMode.
        /// </summary>
        [DllImport("WelredexDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int WELREDEX_ENC_Config(IntPtr hDevice, int channel, int inputMode, int isResetByZ);
        [DllImport("WelredexDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int WELREDEX_ENC_Load(IntPtr hDevice, int channel, int count);
        [DllImport("WelredexDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int WELREDEX_ENC_Read(IntPtr hDevice, int channel);
        /// <summary>
        /// The Z count has its own load and read pair next to the main encoder count.
        /// </summary>
        [DllImport("WelredexDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int WELREDEX_ENC_LoadZ(IntPtr hDevice, int channel, int zCount);
        [DllImport("WelredexDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int WELREDEX_ENC_ReadZ(IntPtr hDevice, int channel);
        #endregion
    }
}
