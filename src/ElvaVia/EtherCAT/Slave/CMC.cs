using System.Runtime.InteropServices;

namespace ElvaVia.EtherCAT.Slave
{
    /// <summary>
    /// CMC (step motor controller) 슬레이브의 PDO 구조 (CiA 402). Info_Axis 가 ecSlv_In/OutPDO_GetBufPtr 버퍼를 이 구조로 읽고 쓴다.
    /// </summary>
    public class CMC
    {
        /// <summary> 입력 PDO (slave -> master) </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public class InPDO
        {
            public ushort Status_Word;
            public sbyte Modes_of_Operation_Display;
            public int Position_Actual_Value;
            public int Velocity_Actual_Value;
            public uint Digital_Input;
        }

        /// <summary> 출력 PDO (master -> slave) </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public class OutPDO
        {
            public ushort Control_Word;
            public sbyte Modes_of_Operation;
            public int Target_Position;
            public int Target_Velocity;
        }
    }
}
