/*
 * Holds the enums shared across ElvaVia and the option lists the screens use for the current
 * device. The unsuffixed lists start empty until they are set for the current device. Several
 * enums line up numerically with other types in this namespace, as noted below.
 */
namespace ElvaVia
{
    /// <summary>
    /// ElvaVia 공용 항목: 열거형과 화면 목록 (shared enums and the current device's item lists)
    /// </summary>
    public static class Item
    {
        #region 현재 장치의 목록 (set when the current device changes)
        public static string[] axisIndex = new string[0];
        public static string[] homeMode = new string[0];
        /// <summary>
        /// Each longer home-mode list keeps the earlier entries at the same positions. So an index
        /// taken from _P names the same mode in _N, which adds "Current", and in _E, which adds
        /// "Servo".
        /// </summary>
        public static string[] homeMode_P = { "ORG", "EL", "EZ", "ORG+EZ", "EL+EZ" };
        public static string[] homeMode_N = { "ORG", "EL", "EZ", "ORG+EZ", "EL+EZ", "Current" };
        public static string[] homeMode_E = { "ORG", "EL", "EZ", "ORG+EZ", "EL+EZ", "Current", "Servo" };
        public static string[] syncMethod = new string[0];
        /// <summary>
        /// The same pattern applies here: _E appends "Gantry" after the three _P entries, and
        /// syncType_E appends "Gantry" after "Position" and "Speed".
        /// </summary>
        public static string[] syncMethod_P = { "Disable", "Master", "Slave" };
        public static string[] syncMethod_E = { "Disable", "Master", "Slave", "Gantry" };
        public static string[] syncType = new string[0];
        public static string[] syncType_P = { "Position", "Speed" };
        public static string[] syncType_E = { "Position", "Speed", "Gantry" };
        #endregion

        public enum IoType { NONE, DI, DO, AI, AO, COUNTER, PG, SERIAL }
        public enum AioMode { Volt, Current, Digit }
        // CMC = 6축 step slave 의 ProdCode (Device_Ecat): Info_Mot 가 slave 축의 ProdCode 를 ServoType 으로 변환한다
        public enum ServoType { ETS_MC02P, ETS_OHT, CMC = 0x50323766, EMS = 3, OMRON, ORIENTAL, AXXD, CRDG }
        public enum IoChannelDisplayType { Custom, Dec_Global, Dec_Local, Dec_CustomCh, Hex_Global, Hex_Local, Hex_CustomCh }
        public enum GetValueType { INT, DOUBLE }
        public enum AxisNameType { Custom, Base_0, Base_1 }
        /// <summary>
        /// RTEX through SSCNET3 carry the same numbers as the matching DevType members. Each
        /// _AllNet value is that number plus 20, for example RTEX 2 becomes RTEX_AllNet 22.
        /// </summary>
        public enum NodeMaster
        {
            NONE = 0,
            RTEX = 2, MLink2 = 3, MLink3 = 4, SSCNET3 = 5,
            RTEX_AllNet = 22, MLink2_AllNet = 23, MLink3_AllNet = 24, SSCNET3_AllNet = 25,
            aNM_S2_M_CLIENT = 100, aNM_SE = 101, ceNM_POE = 102, ceNM_SE = 103,
            /// <summary>
            /// NEMO_Def.SlaveInfo uses SAME_WELREDEX in nSlaveType to mark a slave node with
            /// modules. 65535 appears there as a master-axis marker.
            /// </summary>
            SAME_WELREDEX = 0x5A5A,
            HARDWARE_ERROR = 65535
        }
        public enum SlaveModuleTypeEx { AXIS, DI, DO, DIO, AI, AO, BRUSH_MOTOR }
        public enum SlaveNodeType_NEMO { NONE, DI16, DO16, DIO16, AI04, AO04 }
        public enum Edge { Falling, Rising }
        public enum Enable { Disable, Enable }
        public enum AiGraphSource { AD }
        public enum WaveFormType { NONE }
        public enum EncInputMode_501 { CW_CCW, Step_Dir, Phase_1X, Phase_2X, Phase_4X }
        public enum ExtStopOffsetMode { Disable, Distance, Time }
        /// <summary>
        /// Declared in the same order as SetSpeed, so a member cast to int is its axisSpeed slot
        /// (Init gives 3, Min gives 5).
        /// </summary>
        public enum SpeedChageSource { Work, Accel, Decel, Init, Max, Min }
        public static class ServoControl
        {
            public enum ControlMode { Position, Speed }
        }
        /// <summary>cEIP 모듈 종류 코드 (cEIP module function codes)</summary>
        public enum functionType { DI = 1, DO = 2, MC = 3, AI = 4, AO = 5, DIO = 6, CNT = 7, SC = 8 }
        /// <summary>
        /// Info_Axis compares connectState with (int)OFFLINE, so offline must stay 0.
        /// </summary>
        public enum Connect_Status { OFFLINE = 0, ONLINE = 1 }
        public enum LogMode { Disable, Set, Get, Out, All }
        /// <summary>
        /// The order matches the first ten NEMO_Def.IoST_S bit positions, from ALM 0 to SD 9.
        /// IoST_S's ERC has no counterpart here.
        /// </summary>
        public enum MioState_S_Ecat { ALM, PEL, NEL, ORG, INP, SVON, RDY, HOME, EMG, SD }
    }
}
