/*
 * Declares the C-Net master SDK calls in CNETSDK.dll for P/Invoke, along with the two structs that
 * describe the slaves on one master. Every import uses the Cdecl calling convention. Every import
 * returns an int, and results come back through ref arguments: a state, a logic level, a range
 * mode, a value or a 32-bit multi-channel word. The general functions work with masters and rings.
 * The DI, DO, AI and AO functions address channels by their global number across the master, so
 * they take no master or slave argument.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace ElvaVia.CNet
{
    /// <summary>
    /// WELREDEX C-Net 마스터 보드 SDK (CNETSDK.dll). 채널 번호는 마스터 전체에서 DI / DO / AI / AO 별로 매긴 전역 채널이다.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    public class SafeNativeMethods
    {
        #region 정의 상수
        /// <summary>TCMNDevInfo.SlaveInfo 배열의 크기 (마스터 한 장의 두 링에 달 수 있는 슬레이브 수)</summary>
        public const int MAX_SLAVE_NUM = 64;
        #endregion

        #region struct - Slave Info
        /// <summary>슬레이브 한 개: nDevInfo 의 bit1~ 은 슬레이브 종류 코드 (CNetSlaveType 의 키)</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TCMNSlaveInfo
        {
            /// <summary>
            /// Both fields are 4-byte ints, so each entry takes 8 bytes, and entries follow each
            /// other without padding.
            /// </summary>
            public int nDevNumber;
            /// <summary>
            /// The type code starts at bit 1, so the code is nDevInfo &gt;&gt; 1. For example, a
            /// value of 11 (binary 1011) gives code 5, and bit 0 is left out.
            /// </summary>
            public int nDevInfo;
        }

        /// <summary>
        /// This layout must match the native struct exactly: one int followed by 64 inline 8-byte
        /// entries, 516 bytes in all. A different SizeConst would change the size and shift
        /// everything the SDK writes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TCMNDevInfo
        {
            /// <summary>
            /// cmnGnGetSlaveInfoAll fills this count through its ref argument, together with the
            /// per-ring counts it writes to numRing0Slaves and numRing1Slaves.
            /// </summary>
            public int nTotalDevNumber;
            /// <summary>
            /// ByValArray stores the 64 entries inside the struct rather than behind a pointer.
            /// When the call returns, the marshaller copies all 64 slots back into a managed array
            /// of that length.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_SLAVE_NUM)]
            public TCMNSlaveInfo[] SlaveInfo;
        }
        #endregion

        #region General Function
        /// <summary>
        /// Cdecl makes the caller clean up the stack. On 32-bit x86 a mismatched convention
        /// unbalances the stack after each call. The master count comes back through numMasters,
        /// not through the return value.
        /// </summary>
        [DllImport("CNETSDK.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int cmnGnLoadDevice(int isReset, ref int numMasters);
        /// <summary>
        /// Takes the same isReset flag and numMasters output as cmnGnLoadDevice.
        /// </summary>
        [DllImport("CNETSDK.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int cmnGnReloadDevice(int isReset, ref int numMasters);
        [DllImport("CNETSDK.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int cmnGnUnloadDevice();
        /// <summary>
        /// masterNo selects one master. The struct and both ring counts are written through refs,
        /// so each must be assigned before the call.
        /// </summary>
        [DllImport("CNETSDK.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int cmnGnGetSlaveInfoAll(int masterNo, ref TCMNDevInfo devInfo, ref int numRing0Slaves, ref int numRing1Slaves);
        [DllImport("CNETSDK.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int cmnGnStartRingAll();
        #endregion

        #region DI
        [DllImport("CNETSDK.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int cmnDiGetOne(int channel, ref int state);
        /// <summary>
        /// All the requested states come back in one 32-bit uint, so a single call cannot return
        /// more than 32 bits.
        /// </summary>
        [DllImport("CNETSDK.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int cmnDiGetMulti(int iniChannel, int numChannels, ref uint states);
        [DllImport("CNETSDK.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int cmnDiSetInputLogic(int channel, int logic);
        [DllImport("CNETSDK.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int cmnDiGetInputLogic(int channel, ref int logic);
        #endregion

        #region DO
        [DllImport("CNETSDK.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int cmnDoPutOne(int channel, int state);
        [DllImport("CNETSDK.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int cmnDoGetOne(int channel, ref int state);
        /// <summary>
        /// The put side passes states by value, while cmnDoGetMulti returns them through a ref
        /// uint.
        /// </summary>
        [DllImport("CNETSDK.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int cmnDoPutMulti(int iniChannel, int numChannels, uint states);
        [DllImport("CNETSDK.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int cmnDoGetMulti(int iniChannel, int numChannels, ref uint states);
        [DllImport("CNETSDK.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int cmnDoSetOutputLogic(int channel, int logic);
        [DllImport("CNETSDK.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int cmnDoGetOutputLogic(int channel, ref int logic);
        #endregion

        #region AI
        [DllImport("CNETSDK.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int cmnAiSetVoltRangeMode(int channel, int rangeMode);
        [DllImport("CNETSDK.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int cmnAiGetVoltRangeMode(int channel, ref int rangeMode);
        /// <summary>
        /// The volt, current and digit readers give the same channel's value in three forms. Volt
        /// and current arrive as a double through ref, and the digit as an int.
        /// </summary>
        [DllImport("CNETSDK.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int cmnAiGetVolt(int channel, ref double volt);
        [DllImport("CNETSDK.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int cmnAiGetCurrent(int channel, ref double current);
        [DllImport("CNETSDK.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int cmnAiGetDigit(int channel, ref int digit);
        #endregion

        #region AO
        /// <summary>
        /// The output setters take their value by value, a double for volt or current and an int
        /// for digit. No read-back is declared for analog outputs.
        /// </summary>
        [DllImport("CNETSDK.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int cmnAoSetVolt(int channel, double volt);
        [DllImport("CNETSDK.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int cmnAoSetCurrent(int channel, double current);
        [DllImport("CNETSDK.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int cmnAoSetDigit(int channel, int digit);
        #endregion
    }
}
