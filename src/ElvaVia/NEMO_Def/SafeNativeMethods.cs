using System.Runtime.InteropServices;

namespace ElvaVia.NEMO_Def
{
    /// <summary>
    /// NEMO 계열 SDK (RTEX, MLink2, MLink3, SSCNET3) 공용 정의. (Definitions shared by the four NEMO SDKs.)
    /// </summary>
    public class SafeNativeMethods
    {
        #region 정의 상수
        /// <summary>노드 하나의 최대 모듈 수. (Most modules one slave node reports.)</summary>
        public const int MAX_SLAVE_MODULE = 16;
        #endregion

        #region struct - 노드 정보 (GnGetNodeInfo)
        /// <summary>
        /// 노드 정보. nSlaveType 0 또는 65535 = 마스터 축 노드, Item.NodeMaster.SAME_WELREDEX = 모듈을 가진 슬레이브 노드;
        /// ModuleType[0..nNumModule-1] = 모듈 종류 (Item.SlaveModuleTypeEx).
        /// (Node info filled by RTEX/MLink2/MLink3 GnGetNodeInfo.)
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SlaveInfo
        {
            public ushort nSlaveType;
            public ushort nNumModule;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_SLAVE_MODULE)]
            public ushort[] ModuleType;
        }
        #endregion

        #region enum - 축 I/O 상태 비트 (StReadMioStatuses / PmStReadMIOStatus)
        /// <summary>MIO 상태 비트 순번 (bit n = 값 n). (Bit positions of the axis MIO status word.)</summary>
        public enum IoST_S
        {
            ALM = 0,
            PEL = 1,
            NEL = 2,
            ORG = 3,
            INP = 4,
            SVON = 5,
            RDY = 6,
            HOME = 7,
            EMG = 8,
            SD = 9,
            ERC = 10
        }
        #endregion
    }
}
