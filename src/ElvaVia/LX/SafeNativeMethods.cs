/*
 * Declares cdecl P/Invoke entry points into WelredexDasLx.dll for LX-series DAQ boards.
 * COMILX_GetAvailDevList reports the boards present. COMILX_LoadDevice returns the handle that
 * every DIO, AD/DA and counter call takes as hDevice, and COMILX_UnloadDevice releases it. Return
 * types vary: int for status and single values, uint for whole-port reads and the counter, double
 * for a voltage reading, bool for COMILX_DA_Out.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace ElvaVia.LX
{
    /// <summary>
    /// WELREDEX LX 시리즈 DAQ 보드 SDK (WelredexDasLx.dll). hDevice 는 COMILX_LoadDevice 가 돌려준 핸들이다.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    public class SafeNativeMethods
    {
        #region General Function - 장치 목록 / 로드
        /// <summary>
        /// The device list is written into the caller's DaqDevList, which is passed by ref.
        /// </summary>
        [DllImport("WelredexDasLx.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int COMILX_GetAvailDevList(ref ElvaVia.Daq.DaqDevList pDevList);
        /// <summary>
        /// Returns an IntPtr handle rather than a status; wSubSysID and nInstance select the board
        /// to load.
        /// </summary>
        [DllImport("WelredexDasLx.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr COMILX_LoadDevice(int wSubSysID, int nInstance);
        [DllImport("WelredexDasLx.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int COMILX_UnloadDevice(IntPtr hDevice);
        #endregion

        #region DIO
        [DllImport("WelredexDasLx.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int COMILX_DIO_GetUsage(IntPtr hDevice);
        [DllImport("WelredexDasLx.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int COMILX_DIO_SetUsage(IntPtr hDevice, int usage);

        [DllImport("WelredexDasLx.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int COMILX_DI_GetOne(IntPtr hDevice, int channel);
        /// <summary>
        /// Reads every input at once as one uint, whereas COMILX_DI_GetOne returns a single channel
        /// as an int.
        /// </summary>
        [DllImport("WelredexDasLx.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint COMILX_DI_GetAll(IntPtr hDevice);

        [DllImport("WelredexDasLx.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int COMILX_DO_PutOne(IntPtr hDevice, int channel, int state);
        /// <summary>
        /// Writes all outputs from one uint; COMILX_DO_GetAll reads them back in the same form.
        /// </summary>
        [DllImport("WelredexDasLx.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int COMILX_DO_PutAll(IntPtr hDevice, uint states);
        [DllImport("WelredexDasLx.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int COMILX_DO_GetOne(IntPtr hDevice, int channel);
        [DllImport("WelredexDasLx.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint COMILX_DO_GetAll(IntPtr hDevice);
        #endregion

        #region AD / DA
        /// <summary>
        /// Sets an input channel's voltage range as a float minimum and maximum.
        /// </summary>
        [DllImport("WelredexDasLx.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int COMILX_AD_SetRange(IntPtr hDevice, int channel, float vMin, float vMax);
        [DllImport("WelredexDasLx.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern double COMILX_AD_GetVolt(IntPtr hDevice, int channel);
        [DllImport("WelredexDasLx.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int COMILX_AD_GetDigit(IntPtr hDevice, int channel);
        /// <summary>
        /// Returns bool. With no MarshalAs attribute, the runtime marshals it as a 4-byte Win32
        /// BOOL.
        /// </summary>
        [DllImport("WelredexDasLx.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool COMILX_DA_Out(IntPtr hDevice, int channel, float volt);
        #endregion

        #region Counter - 32bit
        /// <summary>
        /// The unsigned return carries the counter's full 32-bit value without sign extension.
        /// </summary>
        [DllImport("WelredexDasLx.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint COMILX_ReadCounter32(IntPtr hDevice, int channel);
        [DllImport("WelredexDasLx.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int COMILX_ClearCounter32(IntPtr hDevice, int channel);
        #endregion
    }
}
