using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace ElvaVia.Tests
{
    /// <summary>
    /// Info_Axis configuration and status on the stand-in boards. Parameters are set on one loaded board and read on the
    /// board loaded again (new Info_Axis objects), so what is read comes from the stand-in, not from Info_Axis's fields.
    /// </summary>
    public class AxisParameterTests
    {
        const int Ax = 3;   // the axis these tests configure (every board has axes 0..3)

        // Spec: "Name=v" in the order they are set. v: "+k" = base + k (base is above every value read first),
        // "!" = the other of 0/1 (or of a bool), "#k" = k (k + 1 if k was read first), "=k" = k.
        [Theory]
        [InlineData("signal logic", DevType.PCI_Pulse, "EL_P_Logic=+0 EL_N_Logic=+0 EL_StopMode=+1 ERC_Logic=+2 ERC_Out=+3 ERC_OnTime=+4 ORG_Logic=+5 EZ_Logic=+6 Inposition_Enable=+7 Inposition_Logic=+8 LTC_Logic=+9 LTC2_Source=+10 STA_Mode=+11 STA_Trigger=+12 SD_Enable=+13 SD_Logic=+14 SD_Latch=+15 SD_Mode=+16 CMP_Logic=+17 CMP_PWidth=+18 DR_Logic=+19 Alarm_Logic=+20 Alarm_StopMode=+21 SVON_Logic=+22 CLR_Counter=+23 CLR_SigType=+24 STP_Mode=+25")]
        [InlineData("signal logic", DevType.cEIP, "EL_P_Logic=+0 EL_N_Logic=+0 EL_StopMode=+1 ERC_Logic=+2 ERC_Out=+3 ERC_OnTime=+4 ORG_Logic=+5 EZ_Logic=+6 Inposition_Enable=+7 Inposition_Logic=+8 LTC_Logic=+9 LTC2_Source=+10 STA_Mode=+11 STA_Trigger=+12 SD_Enable=+13 SD_Logic=+14 SD_Latch=+15 SD_Mode=+16 CMP_Logic=+17 CMP_PWidth=+18 DR_Logic=+19 Alarm_Logic=+20 Alarm_StopMode=+21 SVON_Logic=+22 CLR_Counter=+23 CLR_SigType=+24 STP_Mode=+25")]
        [InlineData("signal logic", DevType.RTEX, "EL_P_Logic=+0 EL_N_Logic=+1 EL_StopMode=+2 ORG_Logic=+3 Inposition_Enable=+4")]
        [InlineData("signal logic", DevType.MLink3, "EL_P_Logic=+0 EL_N_Logic=+1 EL_StopMode=+2 ORG_Logic=+3 Inposition_Enable=+4")]
        [InlineData("signal logic", DevType.EtherCAT, "EL_StopMode=+0 EL_P_Ignore=+1 EL_N_Ignore=+2 EL_P_SignalType=+3 EL_N_SignalType=+4 Alarm_StopMode=+5 ServoOffMoveMode=+6 SD_Enable=! SD_Latch=! SD_Channel=#5 SD_InvertLogic=! SD_FilterCount=+7 SD_Speed=+8 SD_OffsetType=+9 SD_Offset=+10")]
        [InlineData("limits", DevType.PCI_Pulse, "SoftLimit_Enable=! SoftLimit_N=+0 SoftLimit_P=+1")]
        [InlineData("limits", DevType.cEIP, "SoftLimit_Enable=! SoftLimit_N=+0 SoftLimit_P=+1")]
        [InlineData("limits", DevType.RTEX, "SoftLimit_Enable=! SoftLimit_N=+0 SoftLimit_P=+1 Torque_Limit_Enable=! Torque_Limit_N=+2 Torque_Limit_P=+3 Torque=+4 Mode_Control==2 Torque_VelocityLimit=+5")]
        [InlineData("limits", DevType.MLink3, "SoftLimit_Enable=! SoftLimit_N=+0 SoftLimit_P=+1 Torque_Limit_Enable=! Torque_Limit_N=+2 Torque_Limit_P=+3 Torque=+4 Mode_Control==2 Torque_VelocityLimit=+5")]
        [InlineData("limits", DevType.EtherCAT, "SoftLimit_Enable=! SoftLimit_N=+0 SoftLimit_P=+1 SoftLimit_StopMode=+2 Torque=+3 Mode_Control==2 Torque_VelocityLimit=+4")]
        [InlineData("modes and ratios", DevType.PCI_Pulse, "Mode_Control=+0 Input_Mode=+1 Input_IsReverse=+2 Input_Ratio=+3 Output_Mode=+4 UnitDistance=+5 UnitSpeed=+6")]
        [InlineData("modes and ratios", DevType.cEIP, "Mode_Control=+0 Input_Mode=+1 Input_IsReverse=+2 Input_Ratio=+3 Output_Mode=+4 UnitDistance=+5 UnitSpeed=+6")]
        [InlineData("modes and ratios", DevType.RTEX, "Mode_Control=+0 Mode_Absolute=! Velocity=+1 UnitDistance=+2 UnitSpeed=+3")]
        [InlineData("modes and ratios", DevType.MLink3, "Mode_Control=+0 Velocity=+1 UnitDistance=+2 UnitSpeed=+3")]
        [InlineData("modes and ratios", DevType.EtherCAT, "Mode_Control=+0 Velocity=+1 UnitDistance=+2 UnitSpeed=+3")]
        [InlineData("filters", DevType.PCI_Pulse, "Filter_Enable=+0 Filter_Enable_Enc=+1 Filter_Enable_PAPB=+2")]
        [InlineData("filters", DevType.cEIP, "Filter_Enable=+0 Filter_Enable_Enc=+1 Filter_Enable_PAPB=+2")]
        [InlineData("ring counter", DevType.PCI_Pulse, "RingCounter_Enable=! RingCounter_Max=+0")]
        [InlineData("ring counter", DevType.cEIP, "RingCounter_Enable=! RingCounter_Max=+0")]
        [InlineData("ring counter", DevType.MLink3, "RingCounter_Enable=! RingCounter_Min=+0 RingCounter_Max=+1")]
        [InlineData("ring counter", DevType.EtherCAT, "RingCounter_Enable=! RingCounter_Max=+0 RingCounter_AbsMode=! RingCounter_Direction=+1")]
        [InlineData("external stop", DevType.EtherCAT, "ExtStop_Enable==1 ExtStop_Edge=+0 ExtStop_Distance=+1 ExtStop_Channel=#3 ExtStop_OffsetTime=+2 ExtStop_OffsetMode=!")]
        [InlineData("correction, touch probe, master inposition", DevType.EtherCAT, "PosCorr_Enable=! TouchProbe_Edge=+0 MasterInposition_Enable=! MasterInposition_Range=+1")]
        public void Parameters_ReadBack_FromTheBoard(string group, DevType family, string spec)
        {
            Boards.Load(family);
            Info_Axis ax = ZalmeRex.Motion[Ax];
            var items = spec.Split(' ').Select(s => s.Split(new[] { '=' }, 2)).ToList();
            var props = items.Select(i => typeof(Info_Axis).GetProperty(i[0])).ToList();
            object[] before = props.Select(p => p.GetValue(ax)).ToArray();
            double top = before.Select(v => Math.Abs(Convert.ToDouble(v))).Where(v => v < 1e6).DefaultIfEmpty(0).Max();
            int bas = (int)top + 10;
            object[] want = items.Select((it, i) => Want(props[i].PropertyType, it[1], before[i], bas)).ToArray();
            try
            {
                for (int i = 0; i < props.Count; i++) props[i].SetValue(ax, want[i]);
                Boards.Load(family);
                ax = ZalmeRex.Motion[Ax];
                var wrong = props.Select((p, i) => new { p.Name, want = want[i], got = p.GetValue(ax) })
                    .Where(x => !Equals(x.want, x.got)).Select(x => $"{x.Name}: set {x.want}, read {x.got}").ToList();
                Assert.True(wrong.Count == 0, $"{family} {group}: " + string.Join("; ", wrong));
            }
            finally
            {
                for (int i = props.Count - 1; i >= 0; i--) props[i].SetValue(ax, before[i]);
            }
        }

        static object Want(Type t, string v, object before, int bas)
        {
            if (v == "!") return t == typeof(bool) ? (object)!(bool)before : Convert.ChangeType(Convert.ToInt32(before) == 1 ? 0 : 1, t);
            int k = int.Parse(v.Substring(1));
            if (v[0] == '+') k += bas;
            else if (v[0] == '#' && Convert.ToInt32(before) == k) k++;
            return Convert.ChangeType(k, t);
        }
    }
}
