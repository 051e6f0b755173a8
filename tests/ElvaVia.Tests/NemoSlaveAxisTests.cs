/*
 * These tests check the axes of one slave node under each master type: RTEX, MLink2 and MLink3.
 * Each test first calls Load, which loads the master board, finds the single device that has a
 * parent and makes it ZalmeRex.Device. The test then drives that device's axes two ways: through
 * ZalmeRex's static calls (device index, node, axis ID and a ref error code) and through the
 * Info_Axis and Info_Mot objects. Expected end positions are passed to Boards.At. Checking other
 * axes' positions shows that a move leaves its neighbours alone.
 */
using System;
using System.Linq;
using Xunit;

namespace ElvaVia.Tests
{
    /// <summary>
    /// Axes of a NEMO slave node (RT_Slave, ML2_Slave, ML3_Slave: the SDKs' Pm* functions). The stand-in's node 4 has
    /// one AXIS module of two axes; a user loads the master board, selects the slave device and works on its axes
    /// through ZalmeRex (slave device index and node ID), Info_Mot and Info_Axis.
    /// </summary>
    public class NemoSlaveAxisTests
    {
        /// <summary>
        /// Each theory runs once per master type listed here.
        /// </summary>
        public static TheoryData<DevType> Masters => new TheoryData<DevType> { DevType.RTEX, DevType.MLink2, DevType.MLink3 };
        /// <summary>
        /// The node ID is passed to every ZalmeRex call on the slave and to the Info_Mot
        /// interpolation calls.
        /// </summary>
        const int Node = 4;

        /// <summary>
        /// Single throws unless exactly one loaded device has a parent. The slave's type must be
        /// the master's DevType value plus 20, so each master maps to its own slave type.
        /// </summary>
        static Info_Dev Load(DevType master)
        {
            Boards.Load(master);
            Info_Dev slave = ZalmeRex.Devices.Single(d => d.parent != null);
            Assert.Equal((DevType)((int)master + 20), slave.DeviceType);
            ZalmeRex.Device = slave;
            return slave;
        }

        [Theory, MemberData(nameof(Masters))]
        public void Servo_OnOffIsReadBack_AndAlarmResets(DevType master)
        {
            Info_Dev dev = Load(master);
            Info_Axis ax = dev.Motion[1];
            int d = dev.DeviceIndex, e = 0;
            // Servo on is set and read back through ZalmeRex, then checked again through the axis
            // property, so both paths see the same state.
            Assert.True(ZalmeRex.SetServoOn(d, Node, ax.ID, true, ref e));
            Assert.True(ZalmeRex.GetServoOn(d, Node, ax.ID, ref e));
            Assert.True(ax.IsServoOn);
            // Clearing the property must be visible to ZalmeRex.GetServoOn as well as to the
            // property itself.
            ax.IsServoOn = false;
            Assert.False(ZalmeRex.GetServoOn(d, Node, ax.ID, ref e));
            Assert.False(ax.IsServoOn);
            e = -1;     // a code left from an earlier failure
            // The reset succeeds even though the ref code holds -1 on entry.
            Assert.True(ZalmeRex.ResetAlarm(d, Node, ax.ID, ref e));
            ax.ResetAlarm();
            Assert.Equal(0, ax.errorCode);
        }

        [Theory, MemberData(nameof(Masters))]
        public void SingleAxis_MovesByAndTo_StopsAndReportsBusy(DevType master)
        {
            Info_Dev dev = Load(master);
            // Axis 1 is moved. Axis 0 of the slave and axis 1 of the parent master must stay put.
            Info_Axis ax = dev.Motion[1], other = dev.Motion[0], masterAxis = dev.parent.Motion[1];
            int d = dev.DeviceIndex, e = 0;
            double p = ax.CommandPosition, q = other.CommandPosition, m = masterAxis.CommandPosition;
            // The moves are traced from p. First +10 relative, then -4 relative (p+6), then
            // absolute 100 and 50. The axis calls then go +7 to 57, +3 to 60, and absolute 20 and
            // 30.
            Assert.True(ZalmeRex.SxMove(d, Node, ax.ID, 10, 1, ref e)); Boards.At(ax, p + 10);
            Assert.True(ZalmeRex.SxMoveStart(d, Node, ax.ID, -4, ref e)); Boards.At(ax, p + 6);
            Assert.True(ZalmeRex.SxMoveTo(d, Node, ax.ID, 100, 1, ref e)); Boards.At(ax, 100);
            Assert.True(ZalmeRex.SxMoveToStart(d, Node, ax.ID, 50, ref e)); Boards.At(ax, 50);
            Assert.True(ax.SxMove(7, 1)); Boards.At(ax, 57);
            Assert.True(ax.SxMoveStart(3)); Boards.At(ax, 60);
            Assert.True(ax.SxMoveTo(20, 1)); Boards.At(ax, 20);
            Assert.True(ax.SxMoveToStart(30)); Boards.At(ax, 30);
            Boards.At(other, q);
            Boards.At(masterAxis, m);

            // Each velocity run must make SxIsBusy true, and each stop must make it false. The
            // three stops used are ZalmeRex.SxStop, SxStopEmg from both paths, and ax.SxStop(0).
            Assert.True(ZalmeRex.SxVMoveStart(d, Node, ax.ID, 1, ref e));
            Assert.True(ZalmeRex.SxIsBusy(d, Node, ax.ID, ref e));
            Assert.True(ZalmeRex.OverrideSpeed(d, Node, ax.ID, ref e));
            Assert.True(ZalmeRex.SxStop(d, Node, ax.ID, ref e));
            Assert.False(ZalmeRex.SxIsBusy(d, Node, ax.ID, ref e));
            Assert.True(ax.SxVMoveStart(0));
            Assert.True(ax.SxIsBusy());
            Assert.True(ax.OverrideSpeed());
            Assert.True(ax.SxStopEmg());
            Assert.False(ax.SxIsBusy());
            Assert.True(ax.SxVMoveStart(1));
            Assert.True(ZalmeRex.SxStopEmg(d, Node, ax.ID, ref e));
            Assert.False(ax.SxIsBusy());
            Assert.True(ax.SxVMoveStart(1));
            Assert.True(ax.SxStop(0));
            Assert.False(ax.SxIsBusy());
            // None of the velocity runs moves the command position away from 30, the last absolute
            // target.
            Boards.At(ax, 30);
        }

        [Theory, MemberData(nameof(Masters))]
        public void MultiAxis_MovesBothAxes_StopsAndReportsDone(DevType master)
        {
            Info_Dev dev = Load(master);
            Info_Mot mot = dev.Motion;
            Info_Axis a = mot[0], b = mot[1];
            // done starts at -1, so the later Equal checks prove that MxIsDone wrote it.
            int d = dev.DeviceIndex, e = 0, done = -1;
            int[] axes = { a.ID, b.ID };
            double pa = a.CommandPosition, pb = b.CommandPosition;
            // The move count 2 matches the two IDs in axes. Relative steps of (1,2) and then
            // (3,-4) take the axes to pa+4 and pb-2. Absolute moves follow, then a relative (1,1)
            // from (11,21) to (12,22).
            Assert.True(ZalmeRex.MxMove(d, Node, 2, axes, new double[] { 1, 2 }, 1, ref e)); Boards.At(a, pa + 1); Boards.At(b, pb + 2);
            Assert.True(ZalmeRex.MxMoveStart(d, Node, 2, axes, new double[] { 3, -4 }, ref e)); Boards.At(a, pa + 4); Boards.At(b, pb - 2);
            Assert.True(ZalmeRex.MxMoveTo(d, Node, 2, axes, new double[] { 10, 20 }, 1, ref e)); Boards.At(a, 10); Boards.At(b, 20);
            Assert.True(ZalmeRex.MxMoveToStart(d, Node, 2, axes, new double[] { 11, 21 }, ref e)); Boards.At(a, 11); Boards.At(b, 21);
            Assert.True(mot.MxMoveStart(2, axes, new double[] { 1, 1 })); Boards.At(a, 12); Boards.At(b, 22);
            Assert.True(mot.MxMoveToStart(2, axes, new double[] { 5, 6 })); Boards.At(a, 5); Boards.At(b, 6);

            // The direction array gives one direction per axis: a runs with 1, b with 0.
            Assert.True(ZalmeRex.MxVMoveStart(d, Node, 2, axes, new[] { 1, 0 }, ref e));
            // MxIsDone reports 0 while the run is going and 1 once MxStop or MxStopEmg has ended
            // it.
            Assert.True(ZalmeRex.MxIsDone(d, Node, 2, axes, ref done, ref e)); Assert.Equal(0, done);
            Assert.True(ZalmeRex.MxStop(d, Node, 2, axes, 0, ref e));
            Assert.True(ZalmeRex.MxIsDone(d, Node, 2, axes, ref done, ref e)); Assert.Equal(1, done);
            Assert.True(ZalmeRex.MxVMoveStart(d, Node, 2, axes, new[] { 0, 1 }, ref e));
            Assert.True(ZalmeRex.MxStopEmg(d, Node, 2, axes, ref e));
            Assert.True(ZalmeRex.MxIsDone(d, Node, 2, axes, ref done, ref e)); Assert.Equal(1, done);
            // Both axes get a working speed of 300 so that the next run's command speeds can be
            // checked.
            Assert.True(ZalmeRex.SetSpeedPattern(d, Node, a.ID, 0, 300, 3000, 3000, 0, 5000, 0, ref e));
            Assert.True(ZalmeRex.SetSpeedPattern(d, Node, b.ID, 0, 300, 3000, 3000, 0, 5000, 0, ref e));
            Assert.True(mot.MxVMoveStart(2, axes, new[] { 1, 1 }));
            // With direction 1 the speed is +300. Status_FollowsAMove gets -300 for direction 0.
            Assert.Equal((300.0, 300.0), (a.CommandSpeed, b.CommandSpeed));    // both axes run forward
            Assert.True(mot.MxIsDone(2, axes, ref done)); Assert.Equal(0, done);
            Assert.True(mot.MxStop(2, axes));
            Assert.True(mot.MxIsDone(2, axes, ref done)); Assert.Equal(1, done);
            Assert.True(mot.MxVMoveStart(2, axes, new[] { 1, 1 }));
            Assert.True(mot.MxStopEmg(2, axes));
            Assert.True(mot.MxIsDone(2, axes, ref done)); Assert.Equal(1, done);
        }

        [Theory, MemberData(nameof(Masters))]
        public void Interpolation_LinesAndArcsEndWhereAsked(DevType master)
        {
            Info_Dev dev = Load(master);
            Info_Mot mot = dev.Motion;
            Info_Axis x = mot[0], y = mot[1];
            int d = dev.DeviceIndex, e = 0;
            // XY asserts that a call succeeded and that x and y ended at (px, py).
            void XY(bool ok, double px, double py) { Assert.True(ok); Boards.At(x, px); Boards.At(y, py); }

            Assert.True(ZalmeRex.IxMapAxes(d, Node, 0, 3, 0, ref e));
            // The To calls are absolute and the others are relative. After (10,0), a line by (1,2)
            // ends at (11,2).
            XY(ZalmeRex.IxLineToStart(d, Node, 0, new double[] { 10, 0 }, ref e), 10, 0);
            XY(ZalmeRex.IxLineStart(d, Node, 0, new double[] { 1, 2 }, ref e), 11, 2);
            XY(ZalmeRex.IxLineToStart(d, Node, 0, new double[] { 10, 0 }, ref e), 10, 0);
            XY(ZalmeRex.IxArcAToStart(d, Node, 0, 0, 0, 90, ref e), 0, 10);          // about (0, 0) by +90 degrees
            XY(ZalmeRex.IxArcAStart(d, Node, 0, 0, -10, -90, ref e), 10, 0);        // centre as an offset from the start
            XY(ZalmeRex.IxArcPStart(d, Node, 0, 0, 0, 1, 2, 0, ref e), 11, 2);       // end point as an offset
            XY(ZalmeRex.IxArcPToStart(d, Node, 0, 0, 0, 5, 6, 0, ref e), 5, 6);
            // The second array is the end offset: from (5,6), an offset of (2,0) ends at (7,6).
            // The ArcPTo call before it ends at the absolute point (5,6).
            XY(ZalmeRex.IxArc3PStart(d, Node, 0, new double[] { 1, 1 }, new double[] { 2, 0 }, 0, ref e), 7, 6);
            XY(ZalmeRex.IxArc3PToStart(d, Node, 0, new double[] { 3, 3 }, new double[] { 4, 4 }, 0, ref e), 4, 4);
            // Relative lines of (1,1) and then (-5,-5) take the pair from (4,4) to (5,5) and back
            // to (0,0).
            XY(mot.IxLineStart(Node, 0, new double[] { 1, 1 }, ref e), 5, 5);
            XY(mot.IxLineStart(Node, 0, new double[] { -5, -5 }, ref e), 0, 0);

            int vec = 0, mode = 0;
            double v = 0, acc = 0, dec = 0;
            // The speed pattern written for group 0 must be read back field for field.
            Assert.True(ZalmeRex.IxSetSpeedPattern(d, Node, 0, 1, 2, 100, 200, 300, 0, 0, ref e));
            Assert.True(ZalmeRex.IxGetSpeedPattern(d, Node, 0, ref vec, ref mode, ref v, ref acc, ref dec, ref e));
            Assert.Equal((1, 2, 100.0, 200.0, 300.0), (vec, mode, v, acc, dec));

            // The group is idle here. A single-axis velocity run on a mapped axis (y, then x) must
            // make the group report busy, and IxStop or IxStopEmg on the group ends it.
            Assert.False(ZalmeRex.IxIsBusy(d, Node, 0, ref e));
            Assert.True(ZalmeRex.SxVMoveStart(d, Node, y.ID, 1, ref e));
            Assert.True(ZalmeRex.IxIsBusy(d, Node, 0, ref e));
            Assert.True(ZalmeRex.IxStop(d, Node, 0, 0, ref e));
            Assert.False(ZalmeRex.IxIsBusy(d, Node, 0, ref e));
            Assert.True(ZalmeRex.SxVMoveStart(d, Node, x.ID, 0, ref e));
            Assert.True(ZalmeRex.IxStopEmg(d, Node, 0, ref e));
            Assert.False(ZalmeRex.IxIsBusy(d, Node, 0, ref e));
            // Group 0 is unmapped, then group 1 is mapped and unmapped through Info_Mot.
            Assert.True(ZalmeRex.IxUnMapAxes(d, Node, 0, ref e));
            Assert.True(mot.IxMapAxes(Node, 1, 2, 0, ref e));
            Assert.True(mot.IxUnMapAxes(Node, 1, ref e));
        }

        [Theory, MemberData(nameof(Masters))]
        public void SpeedPattern_IsReadBack_ThroughZalmeRexAndTheAxis(DevType master)
        {
            Info_Dev dev = Load(master);
            Info_Axis ax = dev.Motion[1];
            int d = dev.DeviceIndex, e = 0, mode = 0;
            double w = 0, acc = 0, dec = 0, ini = 0, end = 0, jerk = 0;
            // Mode 2 is written with speed 100, acc 1000, dec 2000, initial 10, end 5000 and jerk
            // 0. All of these but jerk are checked on the read back.
            Assert.True(ZalmeRex.SetSpeedPattern(d, Node, ax.ID, 2, 100, 1000, 2000, 10, 5000, 0, ref e));
            Assert.True(ZalmeRex.GetSpeedPattern(d, Node, ax.ID, ref mode, ref w, ref acc, ref dec, ref ini, ref end, ref jerk, ref e));
            Assert.Equal((2, 100.0, 1000.0, 2000.0, 10.0, 5000.0), (mode, w, acc, dec, ini, end));

            // GetSpeedPattern fills axisSpeedMode and axisSpeed[0..2] from the node.
            ax.GetSpeedPattern();
            Assert.Equal((2, 100.0, 1000.0, 2000.0), (ax.axisSpeedMode, ax.axisSpeed[0], ax.axisSpeed[1], ax.axisSpeed[2]));
            // Only the speed is changed. The read back keeps acc 1000 and dec 2000, so
            // SetSpeedPattern writes the array's other entries unchanged.
            ax.axisSpeed[0] = 150;
            ax.SetSpeedPattern();
            Assert.True(ZalmeRex.GetSpeedPattern(d, Node, ax.ID, ref mode, ref w, ref acc, ref dec, ref ini, ref end, ref jerk, ref e));
            Assert.Equal((150.0, 1000.0, 2000.0), (w, acc, dec));

            // The _T pair is checked the same way. The axis fills the same axisSpeed array from
            // GetSpeedPattern_T, and changing entry 1 alone leaves speed 200 and dec 0.25.
            Assert.True(ZalmeRex.SetSpeedPattern_T(d, Node, ax.ID, 1, 200, 0.5, 0.25, 0, 5000, 0, ref e));
            Assert.True(ZalmeRex.GetSpeedPattern_T(d, Node, ax.ID, ref mode, ref w, ref acc, ref dec, ref ini, ref end, ref jerk, ref e));
            Assert.Equal((1, 200.0, 0.5, 0.25), (mode, w, acc, dec));
            ax.GetSpeedPattern_T();
            Assert.Equal((200.0, 0.5, 0.25), (ax.axisSpeed[0], ax.axisSpeed[1], ax.axisSpeed[2]));
            ax.axisSpeed[1] = 0.125;
            ax.SetSpeedPattern_T();
            Assert.True(ZalmeRex.GetSpeedPattern_T(d, Node, ax.ID, ref mode, ref w, ref acc, ref dec, ref ini, ref end, ref jerk, ref e));
            Assert.Equal((200.0, 0.125, 0.25), (w, acc, dec));

            ax.MaxSpeed = 6000;
            Assert.Equal(6000, ax.MaxSpeed);
            ax.UnitSpeed = 2.5;
            Assert.Equal(2.5, ax.UnitSpeed);
        }

        [Theory, MemberData(nameof(Masters))]
        public void Homing_EndsAtTheOrigin_AndItsSettingsAreReadBack(DevType master)
        {
            Info_Dev dev = Load(master);
            Info_Axis ax = dev.Motion[0];
            int d = dev.DeviceIndex, e = 0;
            // Moving 5 away first gives the home run distance to cover back to 0.
            Assert.True(ZalmeRex.SxMove(d, Node, ax.ID, 5, 1, ref e));
            // The flag is cleared first, so the 1 afterwards comes from this home run.
            ax.HomeSuccess = 0;
            ax.HomeMoveStart(1);
            Boards.At(ax, 0);
            Assert.Equal(1, ax.HomeSuccess);
            ax.HomeSuccess = 0;
            Assert.Equal(0, ax.HomeSuccess);

            // All six home settings are written and read back through their properties.
            ax.Home_Mode = 2; ax.Home_Direction = 1; ax.Home_EzCount = 1;
            ax.Home_EscapeDistance = 3; ax.Home_Offset = 4; ax.Home_PosClrMode = 1;
            Assert.Equal((2, 1, 1, 3.0, 4.0, 1),
                (ax.Home_Mode, ax.Home_Direction, ax.Home_EzCount, ax.Home_EscapeDistance, ax.Home_Offset, ax.Home_PosClrMode));
            // The home speed arrays are read from the node before the first element is changed, so
            // SetHomeSpeed writes back the node's own values for the rest.
            ax.GetHomeSpeed();
            ax.axisHomeWorkSpeed[0] = 77; ax.axisHomeAccSpeed[0] = 770; ax.axisHomeDecSpeed[0] = 780;
            ax.SetHomeSpeed();
            // Zeroing the three entries makes the following GetHomeSpeed prove that it refilled
            // them from the node.
            ax.axisHomeWorkSpeed[0] = ax.axisHomeAccSpeed[0] = ax.axisHomeDecSpeed[0] = 0;
            ax.GetHomeSpeed();
            Assert.Equal((77.0, 770.0, 780.0), (ax.axisHomeWorkSpeed[0], ax.axisHomeAccSpeed[0], ax.axisHomeDecSpeed[0]));
        }

        /// <summary>Signal logic and modes: Info_Axis properties over PmCfgSet/GetMioProperty, read back from a new load.</summary>
        [Theory, MemberData(nameof(Masters))]
        public void SignalLogic_IsReadBack_FromTheNode(DevType master)
        {
            // The names list has 21 Info_Axis int properties, reached by reflection. SD_Latch is
            // at index 10.
            string[] names = ("EL_P_Logic EL_N_Logic EL_StopMode ERC_Logic ERC_Out ERC_OnTime EZ_Logic Inposition_Enable Inposition_Logic " +
                "LTC_Logic SD_Latch SD_Mode CMP_Logic CMP_PWidth DR_Logic Alarm_Logic Alarm_StopMode SVON_Logic CLR_Counter CLR_SigType STP_Mode").Split(' ');
            var props = names.Select(n => typeof(Info_Axis).GetProperty(n)).ToArray();
            Info_Axis ax = Load(master).Motion[1];
            // bas is 10 above the largest current value, so every new value differs from the one
            // read. Property i gets bas+i, except EL_N_Logic (i = 1), which shares EL_P_Logic's
            // value. For example, with a largest value of 5, bas is 15: EL_P and EL_N both get 15,
            // and EL_StopMode gets 17.
            int bas = props.Max(p => (int)p.GetValue(ax)) + 10;
            int Want(int i) => i == 1 ? bas : bas + i;      // one EL logic (PM_EL_LOGIC) for both ends
            for (int i = 0; i < props.Length; i++) props[i].SetValue(ax, Want(i));

            // A second load gives a new Info_Axis, so the values checked come back from the node.
            ax = Load(master).Motion[1];
            // All mismatches are collected so that the failure message names every property that
            // was wrong.
            var wrong = props.Select((p, i) => (p.Name, want: Want(i), got: (int)p.GetValue(ax))).Where(x => x.want != x.got).ToList();
            Assert.True(wrong.Count == 0, string.Join("; ", wrong.Select(x => $"{x.Name}: set {x.want}, read {x.got}")));
            int latch = -1;     // SD_Latch is MIO property 16 of the node's axis
            // The master's own native library is called directly, for board 0, as a second path to
            // the same property.
            int r = master == DevType.RTEX ? RTEX.SafeNativeMethods.PmCfgGetMioProperty(0, Node, ax.ID, 16, ref latch)
                : master == DevType.MLink2 ? MLink2.SafeNativeMethods.PmCfgGetMioProperty(0, Node, ax.ID, 16, ref latch)
                : MLink3.SafeNativeMethods.PmCfgGetMioProperty(0, Node, ax.ID, 16, ref latch);
            // A result of 0 and bas+10 show that the SD_Latch value reached the node.
            Assert.Equal((0, bas + Array.IndexOf(names, "SD_Latch")), (r, latch));
        }

        [Theory, MemberData(nameof(Masters))]
        public void Status_FollowsAMove(DevType master)
        {
            Info_Dev dev = Load(master);
            Info_Axis ax = dev.Motion[0];
            int d = dev.DeviceIndex, e = 0;
            // With UnitDistance 0.5, position 20 is 40 counts. Later, CommandCount 4 reads as
            // position 2.0.
            ax.UnitDistance = 0.5;
            Assert.True(ZalmeRex.SxMoveTo(d, Node, ax.ID, 20, 1, ref e));
            Assert.Equal((40, 40), (ax.CommandCount, ax.FeedbackCount));
            // After the absolute move, MotorState and CommandSpeed both read 0.
            Assert.Equal(0, ax.MotorState);
            Assert.Equal(0.0, ax.CommandSpeed);
            ax.CommandPosition = 8;
            ax.FeedbackPosition = 9;
            Assert.Equal((8.0, 9.0), (ax.CommandPosition, ax.FeedbackPosition));
            ax.CommandCount = 4;
            Assert.Equal(2.0, ax.CommandPosition);

            Assert.True(ZalmeRex.SetSpeedPattern(d, Node, ax.ID, 0, 300, 3000, 3000, 0, 5000, 0, ref e));
            // Direction 0 runs backwards, so command and feedback speeds read -300 and MotorState
            // 1.
            Assert.True(ax.SxVMoveStart(0));
            Assert.Equal(1, ax.MotorState);
            Assert.Equal((-300.0, -300.0), (ax.CommandSpeed, ax.FeedbackSpeed));
            // The INP bit of MioState is 0 during the run and 1 after SxStop.
            Assert.Equal(0, ax.MioState >> (int)NEMO_Def.SafeNativeMethods.IoST_S.INP & 1);
            Assert.True(ax.SxStop(0));
            Assert.Equal(1, ax.MioState >> (int)NEMO_Def.SafeNativeMethods.IoST_S.INP & 1);
            // The unit and position go back to 1 and 0.
            ax.UnitDistance = 1;
            Assert.True(ax.SxMoveTo(0, 1));
        }
    }
}
