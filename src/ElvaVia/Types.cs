/*
 * Defines ElvaVia's shared vocabulary. It covers the DevType device kinds, flag sets for device
 * properties, supported motion functions and I/O channel features, and device-load error kinds. It
 * also holds library error codes, the SetSpeed indices into Info_Axis.axisSpeed, and small
 * channel, struct and delegate types. Each flag enum gives every member its own bit, so values
 * combine with bitwise OR.
 */
using System;

namespace ElvaVia
{
    /// <summary>
    /// 장치 종류. 번호는 List.infoList의 행 번호 (cEIP=0 ... CNet=11), 슬레이브 = 마스터 + 20.
    /// Names equal the type strings of List.moduleListData (Enum.TryParse).
    /// </summary>
    public enum DevType
    {
        NONE = -1,
        cEIP = 0,
        PCI_Pulse = 1,
        RTEX = 2,
        MLink2 = 3,
        MLink3 = 4,
        SSCNET3 = 5,
        EtherCAT = 6,
        Soft_EtherCAT = 7,
        DAQ_SD = 8,
        DAQ_LX = 9,
        DAQ_DX = 10,
        CNet = 11,
        DAQ_CP = 12,
        DAQ_LX1 = 13,
        DAQ_LX2 = 14,
        /// <summary>
        /// Only RTEX, MLink2 and MLink3 have slave members; SSCNET3 (5) has none at 25.
        /// </summary>
        RT_Slave = 22,
        ML2_Slave = 23,
        ML3_Slave = 24,
        PCI_Pulse_ALL = 31,
        EtherCAT_CMC = 32,
        cEIP_MDIO = 33,
        ceCM01A = 34,
        cnAI08A = 35,
        cnAO04V = 36,
        CM01 = 37,
        CM02 = 38,
        CEM01 = 39,
        CEM01P = 40,
        IASM_MRCC_ROBO_5D = 50,
        DA14011 = 51,
        PoLAR = 52,
        Winnipec = 53,
        POWERLINE = 54,
        ALL = 100
    }

    /// <summary>
    /// Single-bit values, so one device can have several properties; for example, PULSE | ETHERCAT
    /// is 5.
    /// </summary>
    [Flags]
    public enum DeviceProperty
    {
        NONE = 0,
        PULSE = 1,
        NEMO = 2,
        ETHERCAT = 4
    }

    [Flags]
    public enum SupportedFunction
    {
        NONE = 0,
        /// <summary>
        /// Each function sits on its own bit, shifted from 0 to 19. A mask such as INPO | BLEND,
        /// which is 6, lists several supported functions at once.
        /// </summary>
        P2P_SX = 1 << 0,
        INPO = 1 << 1,
        BLEND = 1 << 2,
        BLEND_OV = 1 << 3,
        BLEND_OV_PATH = 1 << 4,
        BLEND_OV_EGN_PATH = 1 << 5,
        EGEARING = 1 << 6,
        EGEARING_OV = 1 << 7,
        CAM_DATA = 1 << 8,
        CAM_SYNC = 1 << 9,
        CAP_TRIG = 1 << 10,
        CMP_LATCH = 1 << 11,
        PASS_POS = 1 << 12,
        OTF_OVERRIDE = 1 << 13,
        VEL_TUNING = 1 << 14,
        BACKLASH = 1 << 15,
        BACKLASH_ENCODER = 1 << 16,
        GetSvOn = 1 << 17,
        DiLatch = 1 << 18,
        _240819_USER_DEFINE_0_ = 1 << 19
    }

    [Flags]
    public enum IoProperty
    {
        NONE = 0,
        /// <summary>
        /// Single-bit hex values from 0x1 to 0x1000000. One value can combine a bus kind (IsPulse,
        /// IsEIP, IsNEMO, IsECAT, IsCnet) with channel features such as DioUsage or AioRange.
        /// </summary>
        HasParent = 0x1,
        IsPulse = 0x2,
        IsEIP = 0x4,
        IsNEMO = 0x8,
        IsECAT = 0x10,
        IsCnet = 0x20,
        IsComizoa = 0x40,
        IsDriver = 0x80,
        DioMode = 0x100,
        DioUsage = 0x200,
        DiLatch = 0x400,
        DriverDO = 0x800,
        UsingLocalCh = 0x1000,
        AioMode = 0x2000,
        AioRange = 0x4000,
        AioDigit = 0x8000,
        AioVolt = 0x10000,
        AioCurrent = 0x20000,
        AioScan = 0x40000,
        AioSetInputType = 0x80000,
        AioValueType = 0x100000,
        Counter_32bit = 0x200000,
        Counter_8254 = 0x400000,
        IsLX1 = 0x800000,
        Counter_Enc = 0x1000000
    }

    public enum DevLoadErrorEnum
    {
        DLL_NOT_FOUND,
        OS_NOT_MATCH,
        EXCEPTION,
        DAEMON_NOT_MATCH,
        DAEMON_NOT_RUNNING,
        DRV_NOT_INSTALLED,
        INVALID_DRV_INFO
    }

    /// <summary>
    /// 라이브러리 에러 코드 (library error codes)
    /// </summary>
    public enum Err
    {
        /// <summary>
        /// Log.GetErrorString maps this code to its own message rather than the generic "error
        /// code" text.
        /// </summary>
        EtherCAT_Slave_Connect = -5020
    }

    /// <summary>
    /// Info_Axis.axisSpeed의 인덱스 (index into axisSpeed)
    /// </summary>
    public enum SetSpeed
    {
        /// <summary>
        /// GetSpeedPattern writes these slots by number. On EtherCAT axes slot 5 receives the jerk
        /// ratio.
        /// </summary>
        Work = 0,
        Accel = 1,
        Decel = 2,
        Init = 3,
        Max = 4,
        Min = 5
    }

    /// <summary>
    /// EtherCAT 축 종류 (TEcSlaveCfg.AxisType)
    /// </summary>
    public enum AxisType
    {
        NONE = 0,
        ServoOrPulse = 1,
        StepServo = 2,
        StepPulse = 3
    }

    public interface iChInfo
    {
        Item.IoType IoType { get; set; }
        /// <summary>
        /// IsVisible is write-only, so callers can show or hide a channel but cannot read that
        /// state back through this interface.
        /// </summary>
        bool IsVisible { set; }
    }

    /// <summary>
    /// CMC 슬레이브 DIO 상태 (read from the device buffer)
    /// </summary>
    public struct DioState_CMC
    {
        public ushort state;
    }

    public delegate void DioModeChangeHandler(object sender, DioModeChangeEventArgs e);
    public delegate void DioUsageChangeHandler(object sender, DioUsageChangeEventArgs e);
}

namespace ElvaVia.ML3_functions
{
    public static class No
    {
        public const int Error = 0;
    }

    public enum OP_Type
    {
        COMMAND = 0,
        FEEDBACK = 1
    }
}
