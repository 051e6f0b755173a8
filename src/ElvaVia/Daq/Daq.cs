using System.Runtime.InteropServices;

namespace ElvaVia.Daq
{
    /// <summary>
    /// DAQ 보드 한 장의 정보 (DAQ_SD / DAQ_LX 의 GetAvailDevList, DAQ_DX 의 DX_GnGetDevInfo 가 채운다).
    /// wSubSysID 의 16진 표기가 List.moduleList 첫 칸에 들어 있어야 장치로 인식된다 (예: 0xB101 -> "B1015032").
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct DaqDevInfo
    {
        /// <summary>
        /// Field order and int widths must follow the native struct, because Sequential layout
        /// places the fields in declaration order.
        /// </summary>
        public int wSubSysID;
        public int nInstance;
        public int nNumDiChan;
        public int nNumDoChan;
        public int nNumAdChan;
        public int nNumDaChan;
        public int nNumCntrChan;
        /// <summary>펄스 발생기 채널 수 (DAQ_DX 만 보고한다)</summary>
        public int nNumPgChan;
    }

    /// <summary>
    /// 사용 가능한 DAQ 보드 목록 (WELREDEX_GetAvailDevList / COMILX_GetAvailDevList).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct DaqDevList
    {
        /// <summary>DevInfo 배열의 크기 (목록에 담을 수 있는 최대 보드 수)</summary>
        public const int MaxDevices = 16;

        public int nNumDev;
        /// <summary>
        /// SizeConst must stay equal to MaxDevices and to the native array length, or the struct is
        /// marshaled at the wrong size.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MaxDevices)]
        public DaqDevInfo[] DevInfo;
    }
}
