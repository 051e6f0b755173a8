/*
 * Checks that axis settings and status written through Info_Axis reach the board, by writing on
 * one load and reading on the Info_Axis objects that a further Boards.Load brings up through
 * ZalmeRex.Motion. The table-driven test turns each spec string into a list of properties and the
 * values to write, sets them in order and compares them after the reload. Other tests cover single
 * behaviours: master-slave pairing, sync reference, torque-mode limits, speed check, motion
 * status, MIO access by id, axis selection and naming, monitored axes and PDO access. The tests
 * share global state (ZalmeRex, Axes, AppState, Log), and many of them restore what they changed
 * in finally blocks.
 */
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
        /// <summary>
        /// Ax - 1 is then the neighbouring axis, used below as the master axis and as the expected
        /// sync reference.
        /// </summary>
        const int Ax = 3;   // the axis these tests configure (every board has axes 0..3)

        // Spec: "Name=v" in the order they are set. v: "+k" = base + k (base is above every value read first),
        // "!" = the other of 0/1 (or of a bool), "#k" = k (k + 1 if k was read first), "=k" = k.
        // Pulse and cEIP boards have one EL logic for both ends (EL_P_Logic and EL_N_Logic get the same value).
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
        [InlineData("sync", DevType.PCI_Pulse, "Sync_Type=+0 Sync_RefAxis=#1 Sync_Method=+1")]
        [InlineData("sync, master-slave ratio", DevType.EtherCAT, "Sync_Enable=! Sync_RefAxis=#1 Sync_Type=+0 Sync_Method=+1 Sync_Position=+2 MasterSlave_Ratio=+3")]
        [InlineData("correction, touch probe, master inposition", DevType.EtherCAT, "PosCorr_Enable=! TouchProbe_Edge=+0 MasterInposition_Enable=! MasterInposition_Range=+1")]
        public void Parameters_ReadBack_FromTheBoard(string group, DevType family, string spec)
        {
            Boards.Load(family);
            Info_Axis ax = ZalmeRex.Motion[Ax];
            // Each token is split on its first '=' only, so "Mode_Control==2" gives the name
            // "Mode_Control" and the value "=2".
            var items = spec.Split(' ').Select(s => s.Split(new[] { '=' }, 2)).ToList();
            // GetProperty returns null for a name Info_Axis does not have, and the GetValue on the
            // next line then throws, so a misspelt spec fails the test.
            var props = items.Select(i => typeof(Info_Axis).GetProperty(i[0])).ToList();
            // These first values feed the base below, the "!" and "#k" choices, and the restore in
            // the finally block.
            object[] before = props.Select(p => p.GetValue(ax)).ToArray();
            // Bools convert to 0 or 1, values of 1e6 or more are left out, and an empty set gives
            // 0; e.g. reads of 0, 1 and 5000 give top = 5000.
            double top = before.Select(v => Math.Abs(Convert.ToDouble(v))).Where(v => v < 1e6).DefaultIfEmpty(0).Max();
            // bas is above every value under 1e6 that was read first, so "+k" always writes
            // something new and a read-back cannot pass by accident; e.g. top 5000 gives bas 5010,
            // and "+3" writes 5013.
            int bas = (int)top + 10;
            object[] want = items.Select((it, i) => Want(props[i].PropertyType, it[1], before[i], bas)).ToArray();
            try
            {
                // Order follows the spec, so enable flags and Mode_Control==2 come before the
                // values that depend on them; Torque_VelocityLimit is kept only in torque mode, as
                // TorqueVelocityLimit_IsSentOnlyInTorqueMode shows.
                for (int i = 0; i < props.Count; i++) props[i].SetValue(ax, want[i]);
                Boards.Load(family);
                ax = ZalmeRex.Motion[Ax];
                // Every mismatch is collected, so one failing run reports all wrong properties,
                // not just the first.
                var wrong = props.Select((p, i) => new { p.Name, want = want[i], got = p.GetValue(ax) })
                    .Where(x => !Equals(x.want, x.got)).Select(x => $"{x.Name}: set {x.want}, read {x.got}").ToList();
                Assert.True(wrong.Count == 0, $"{family} {group}: " + string.Join("; ", wrong));
            }
            finally
            {
                // Restores in reverse order, so Mode_Control returns to its old value only after
                // Torque_VelocityLimit has been written back while still in torque mode.
                for (int i = props.Count - 1; i >= 0; i--) props[i].SetValue(ax, before[i]);
            }
        }

        [Theory]
        [InlineData(DevType.PCI_Pulse)]
        [InlineData(DevType.cEIP)]
        [InlineData(DevType.RTEX)]
        [InlineData(DevType.MLink3)]
        [InlineData(DevType.EtherCAT)]
        public void MasterSlave_RegistersTheAxisAsSlaveOfItsMaster(DevType family)
        {
            Boards.Load(family);
            Info_Axis slave = ZalmeRex.Motion[Ax];
            try
            {
                // After the reload both the enable flag and the master id have to read back from
                // the board.
                slave.MasterSlave_MasterAxisID = Ax - 1;    // pulse and cEIP boards pair axes 2 and 3
                slave.MasterSlave_Enable = 1;
                Boards.Load(family);
                slave = ZalmeRex.Motion[Ax];
                Assert.Equal(1, slave.MasterSlave_Enable);
                Assert.Equal(Ax - 1, slave.MasterSlave_MasterAxisID);

                // Disabling has to reach the board too; otherwise the reloaded axis would still
                // read 1.
                slave.MasterSlave_Enable = 0;
                Boards.Load(family);
                slave = ZalmeRex.Motion[Ax];
                Assert.Equal(0, slave.MasterSlave_Enable);
            }
            finally { slave.MasterSlave_Enable = 0; }
        }

        [Fact]
        public void SyncReference_OutsideTheBoard_ReadsAsThePreviousAxis()
        {
            Boards.Load(DevType.PCI_Pulse);
            Info_Axis ax = ZalmeRex.Motion[Ax];
            int before = ax.Sync_RefAxis;
            try
            {
                // 7 is outside axes 0..3 of the loaded board; after the reload it reads as Ax - 1
                // = 2.
                ax.Sync_RefAxis = 7;
                Boards.Load(DevType.PCI_Pulse);
                ax = ZalmeRex.Motion[Ax];
                Assert.Equal(Ax - 1, ax.Sync_RefAxis);
            }
            finally { ax.Sync_RefAxis = before; }
        }

        [Fact]
        public void SyncReference_OnTheBoard_IsReadWhileAnotherBoardIsSelected()
        {
            // Two boards are installed together here, so that a second device can be made current
            // while axis 2 is read.
            Boards.Reset();
            ZalmeRex.installedDevList = new List<string[]> { Boards.Rows[DevType.PCI_Pulse], Boards.Rows[DevType.MLink3] };
            ZalmeRex.DeviceLoad();
            Info_Axis ax = ZalmeRex.Motion[2];
            int before = ax.Sync_RefAxis;
            try
            {
                ax.Sync_RefAxis = 3;
                ZalmeRex.Device = ZalmeRex.Devices.First(d => d.DeviceType == DevType.ML3_Slave);   // axes 0 and 1
                // The value must still read 3 with the other device current, so the read is not
                // tied to ZalmeRex.Device.
                Assert.Equal(3, ax.Sync_RefAxis);
            }
            finally { ax.Sync_RefAxis = before; }
        }

        [Fact]
        public void TorqueVelocityLimit_IsSentOnlyInTorqueMode()
        {
            Boards.Load(DevType.MLink3);
            Info_Axis ax = ZalmeRex.Motion[Ax];
            int mode = ax.Mode_Control;
            try
            {
                // Reads the limit in torque mode, where it is sent, to have the board's value to
                // compare with.
                ax.Mode_Control = 2;
                int limit = ax.Torque_VelocityLimit;
                // Leaving torque mode before the write means the limit + 5 is expected never to
                // reach the board.
                ax.Mode_Control = 0;
                ax.Torque_VelocityLimit = limit + 5;
                Boards.Load(DevType.MLink3);
                ax = ZalmeRex.Motion[Ax];
                // Back in torque mode on the reloaded object, the old limit has to come back; only
                // Mode_Control is restored in finally, because the new limit was never kept.
                ax.Mode_Control = 2;
                Assert.Equal(limit, ax.Torque_VelocityLimit);
            }
            finally { ax.Mode_Control = mode; }
        }

        [Fact]
        public void ControlModeChange_KeepsThePosition_OnSSCNET3()
        {
            Boards.Load(DevType.SSCNET3);
            Info_Axis ax = ZalmeRex.Motion[Ax];
            double target = ax.CommandPosition + 50;
            Assert.True(ax.SxMoveTo(target, 1));
            ax.Mode_Control = ax.Mode_Control;      // on SSCNET3 Info_Axis writes the position back after the mode change
            // Both command and feedback have to equal the target after the mode write, i.e. the
            // position survives the mode change.
            Assert.Equal(target, ax.CommandPosition);
            Assert.Equal(target, ax.FeedbackPosition);
        }

        [Theory]
        [InlineData(DevType.PCI_Pulse, true)]    // one setting for the whole board
        [InlineData(DevType.cEIP, false)]        // one per axis
        public void SpeedCheck_ReadsBack_AndLoadingSetsItAgain(DevType family, bool boardWide)
        {
            Boards.Load(family);
            Info_Axis ax = ZalmeRex.Motion[Ax], other = ZalmeRex.Motion[0];
            // Speed check off with an interval of 20 on axis Ax; both have to read back at once.
            ax.Input_IsSpeedCheck = 0;
            ax.Input_SpeedCheckInterval = 20;
            Assert.Equal(0, ax.Input_IsSpeedCheck);
            Assert.Equal(20, ax.Input_SpeedCheckInterval);
            // A board-wide setting shows 20 on axis 0 as well; a per-axis one leaves axis 0 at the
            // 50 that loading sets.
            Assert.Equal(boardWide ? 20 : 50, other.Input_SpeedCheckInterval);

            Boards.Load(family);    // Info_Mot applies (1, 50) to every axis it loads
            ax = ZalmeRex.Motion[Ax];
            // After the reload the values are back to 1 and 50, so these settings do not survive a
            // load, unlike the parameters above.
            Assert.Equal(1, ax.Input_IsSpeedCheck);
            Assert.Equal(50, ax.Input_SpeedCheckInterval);
        }

        [Theory]
        [InlineData(DevType.PCI_Pulse, 13)]
        [InlineData(DevType.cEIP, 16)]
        [InlineData(DevType.RTEX, 5)]
        [InlineData(DevType.MLink3, 5)]
        [InlineData(DevType.EtherCAT, 2)]
        public void Status_FollowsTheAxis(DevType family, int servoOnBit)
        {
            Boards.Load(family);
            Info_Axis ax = ZalmeRex.Motion[Ax];
            double unit = ax.UnitDistance;
            double[] speed = (double[])ax.axisSpeed.Clone();
            try
            {
                // With 0.5 per count the counts are twice the position; e.g. a target of 140 gives
                // counts of 280.
                ax.UnitDistance = 0.5;
                // Rounding makes the target whole, so target * 2 is an exact int.
                double target = Math.Round(ax.CommandPosition) + 40;
                Assert.True(ax.SxMoveTo(target, 1));
                Assert.Equal(target, ax.CommandPosition);
                Assert.Equal(target, ax.FeedbackPosition);
                Assert.Equal((int)(target * 2), ax.CommandCount);
                Assert.Equal((int)(target * 2), ax.FeedbackCount);

                // Servo on is set before a reload, so IsServoOn and the MIO bit below are read
                // from the board.
                ax.IsServoOn = true;
                Boards.Load(family);
                ax = ZalmeRex.Motion[Ax];
                Assert.True(ax.IsServoOn);
                // servoOnBit differs by family; e.g. bit 13 on PCI_Pulse gives the mask 0x2000.
                Assert.NotEqual(0, ax.MioState & (1 << servoOnBit));

                ax.axisSpeed[0] = 250;
                // axisSpeed changes take effect only once SetSpeedPattern sends them; the command
                // and feedback speed then read 250 while moving.
                ax.SetSpeedPattern();
                Assert.True(ax.SxVMoveStart(1));
                Assert.NotEqual(0, ax.MotorState);
                Assert.Equal(250, ax.CommandSpeed);
                Assert.Equal(250, ax.FeedbackSpeed);
                // After the stop the motor state and command speed both read 0.
                Assert.True(ax.SxStop(1));
                Assert.Equal(0, ax.MotorState);
                Assert.Equal(0, ax.CommandSpeed);
            }
            finally
            {
                // Stops first so that servo off, the unit and the speeds are restored on an axis
                // that is not moving; SetSpeedPattern sends the restored speeds.
                ax.SxStop(1);
                ax.IsServoOn = false;
                ax.UnitDistance = unit;
                speed.CopyTo(ax.axisSpeed, 0);
                ax.SetSpeedPattern();
            }
        }

        [Fact]
        public void EtherCAT_MotorAndPreCorrectionStatus_FollowTheAxis()
        {
            Boards.Load(DevType.EtherCAT);
            Info_Axis ax = ZalmeRex.Motion[Ax];
            double target = Math.Round(ax.CommandPosition) - 30;
            Assert.True(ax.SxMoveTo(target, 1));
            // Counts are the position divided by UnitDistance, rounded away from zero; e.g. a
            // target of 70 with 0.5 per count gives 140.
            double count = Math.Round(target / ax.UnitDistance, MidpointRounding.AwayFromZero);
            // As loaded, the motor and pre-correction positions and counts all have to match the
            // move just made.
            Assert.Equal(new[] { target, target, target, target, count, count, count, count },
                new[] { ax.CommandPosition_Motor, ax.FeedbackPosition_Motor, ax.CommandPosition_preCorr, ax.FeedbackPosition_preCorr,
                        ax.CommandCount_Motor, ax.FeedbackCount_Motor, ax.CommandCount_preCorr, ax.FeedbackCount_preCorr });
            ax.FeedbackPosition = target + 5;           // set on the board, not only in the library's copy
            Assert.Equal(target + 5, ax.FeedbackPosition_Motor);
        }

        [Theory]
        [InlineData(DevType.PCI_Pulse, true)]
        [InlineData(DevType.cEIP, true)]
        [InlineData(DevType.RTEX, false)]
        public void MioState_SetAndGet_ByPropertyId(DevType family, bool handled)
        {
            const int OrgLogic = 13;    // the ORG logic id of the pulse and cEIP boards (ORG_Logic uses it)
            Boards.Load(family);
            Info_Axis ax = ZalmeRex.Motion[Ax];
            int org = ax.ORG_Logic;
            try
            {
                // MioState_Set returns true on pulse and cEIP boards; on RTEX it returns false.
                Assert.Equal(handled, ax.MioState_Set(OrgLogic, org + 1));
                // When the id is not handled, MioState_Get returns 0 and ORG_Logic keeps its old
                // value.
                Assert.Equal(handled ? org + 1 : 0, ax.MioState_Get(OrgLogic));
                Assert.Equal(handled ? org + 1 : org, ax.ORG_Logic);
            }
            finally { ax.ORG_Logic = org; }
        }

        [Fact]
        public void AxisSelection_Naming_AndMonitoredAxes()
        {
            Boards.Load(DevType.PCI_Pulse);
            Info_Mot mot = ZalmeRex.Motion;
            Assert.Same(mot[0], Axes.Axis);     // choosing the device selects its first axis
            int changes = 0;
            // The handler is removed in finally, so it does not stay on the static event after the
            // test.
            EventHandler onChange = (s, e) => changes++;
            Axes.axisIndexChangeEvent += onChange;
            try { Axes.Axis = mot[2]; }
            finally { Axes.axisIndexChangeEvent -= onChange; }
            Assert.Same(mot[2], Axes.Axis);
            // Axis_prv keeps the axis selected before the change.
            Assert.Same(mot[0], Axes.Axis_prv);
            Assert.Equal(1, changes);

            Info_Axis ax = mot[1];
            var names = new List<string>();
            // The sender prints as the axis id, so the entry for axis 1 reads "1:Feeder".
            ax.AxisNameChange.axisNameChangeEvent += (s, e) => names.Add($"{s}:{e.name}");
            ax.AxisName = "Feeder";
            // Setting the same name again raises no second event, as the single entry in names
            // shows.
            ax.AxisName = "Feeder";
            Assert.Equal(new[] { "1:Feeder" }, names);
            try
            {
                // With Base_1 the axis at index 1 is numbered 2, and the hex id is appended in
                // brackets.
                AppState.axisNameType = Item.AxisNameType.Base_1;
                AppState.isAxisNameHexaID = true;
                Assert.Equal("Axis 2 (2)", ax.AxisName);
                // Base_0 without the decimal id gives the bare "Axis 1".
                AppState.axisNameType = Item.AxisNameType.Base_0;
                AppState.isAxisNameDecID = false;
                Assert.Equal("Axis 1", ax.AxisName);
            }
            finally
            {
                AppState.axisNameType = Item.AxisNameType.Custom;
                AppState.isAxisNameDecID = true;
                AppState.isAxisNameHexaID = false;
            }
            Assert.Equal("Feeder", ax.AxisName);

            MonitorAxis monitor = mot.MonitorAxis;
            int raised = 0;
            monitor.MonitorAxisChangeEvent += (s, e) => raised++;
            monitor.MonitorAxisUpdate();
            // All four axes visible gives the mask 0b1111.
            Assert.Equal(0b1111, monitor.axisMask);
            mot[2].IsVisible = false;
            try
            {
                raised = 0;
                monitor.MonitorAxisUpdate();
                monitor.MonitorAxisUpdate();
                // Hiding axis 2 clears bit 2 (0b1011, 3 axes), and the second update with no
                // change raises no event, so raised is 1.
                Assert.Equal(new[] { 0b1011, 3, 1 }, new[] { monitor.axisMask, monitor.axisCount, raised });
            }
            finally { mot[2].IsVisible = true; }
        }

        [Fact]
        public void Pdo_OfflineAxis_IsNeitherReadNorWritten()
        {
            Boards.Load(DevType.EtherCAT);
            Info_Axis ax = ZalmeRex.Motion[Ax];     // a master axis: no PDO of its own, offline for PDO access
            Assert.Equal((int)Item.Connect_Status.OFFLINE, ax.connectState);
            // Clearing the log leaves only the four entries these calls write.
            Log.logList.Clear();
            ax.ReadInPDO();
            ax.WriteOutPDO();
            // Online but without a PDO of its own, both calls log "impossible" and inPDO stays
            // null.
            ax.connectState = (int)Item.Connect_Status.ONLINE;
            ax.ReadInPDO();
            ax.WriteOutPDO();
            Assert.Null(ax.inPDO);
            Assert.Equal(new[] { "ConnectState == 0", "ConnectState == 0", "ReadPDO impossible", "WritePDO impossible" },
                Log.logList.Select(l => l.details));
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
