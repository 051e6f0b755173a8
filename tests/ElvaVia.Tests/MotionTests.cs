/*
 * Exercises every motion call twice: once through the static ZalmeRex entry points that take a
 * device index and axis ID, and once through the Info_Mot or Info_Axis object of the loaded
 * device. Each result is then read back. Each test gets a device from Boards.Load, except one that
 * fills ZalmeRex.installedDevList and calls DeviceLoad itself, and takes its axes from the
 * device's Motion collection. Position checks hand Boards.At an expected command position. That
 * position is either absolute or an offset from a value read before the first move. Error cases
 * check the ref error code and the Log.logList entries added after a count taken at the start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace ElvaVia.Tests
{
    /// <summary>
    /// Motion jobs on the stand-in boards, through ZalmeRex / Info_Mot / Info_Axis as a user calls them: servo and
    /// alarm, single-axis, multi-axis, interpolation, list motion, speed and homing. The stand-ins keep their state for
    /// the whole run, so positions are checked relative to what was read first (or after an absolute move).
    /// </summary>
    public class MotionTests
    {
        /// <summary>
        /// The seven device types the generic theories run on, one test case per type. RT_Slave is
        /// not among them; it appears only as a selected I/O node further down.
        /// </summary>
        public static TheoryData<DevType> Families => new TheoryData<DevType>
        { DevType.PCI_Pulse, DevType.cEIP, DevType.RTEX, DevType.MLink2, DevType.MLink3, DevType.SSCNET3, DevType.EtherCAT };
        /// <summary>
        /// The subset used by the list-motion counting theory. The three-point arc theory uses it
        /// too, with EtherCAT added inline.
        /// </summary>
        public static TheoryData<DevType> Nemo => new TheoryData<DevType> { DevType.RTEX, DevType.MLink2, DevType.MLink3, DevType.SSCNET3 };

        /// <summary>
        /// Servo state is crossed both ways. It is set through ZalmeRex and read through IsServoOn,
        /// then cleared through the property and read through ZalmeRex, so each path must see the
        /// other's change.
        /// </summary>
        [Theory, MemberData(nameof(Families))]
        public void Servo_OnOffIsReadBack_AndAlarmResets(DevType t)
        {
            Info_Dev dev = Boards.Load(t);
            Info_Axis ax = dev.Motion[1];
            int d = dev.DeviceIndex, e = 0;
            Assert.True(ZalmeRex.SetServoOn(d, ax.ID, true, ref e));
            Assert.True(ZalmeRex.GetServoOn(d, ax.ID, ref e));
            Assert.True(ax.IsServoOn);
            // Writing false to the property must reach the board: the next GetServoOn goes by
            // device index and axis ID, not through ax, and must return false.
            ax.IsServoOn = false;
            Assert.False(ZalmeRex.GetServoOn(d, ax.ID, ref e));
            Assert.False(ax.IsServoOn);
            Assert.True(ZalmeRex.ResetAlarm(d, ax.ID, ref e));
            // The shared ref code is checked only here, after ResetAlarm, the last call that can
            // write it.
            Assert.Equal(0, e);
        }

        [Theory, MemberData(nameof(Families))]
        public void SingleAxis_MovesByAndTo_StopsAndReportsBusy(DevType t)
        {
            Info_Dev dev = Boards.Load(t);
            Info_Axis ax = dev.Motion[1], other = dev.Motion[0];
            int d = dev.DeviceIndex, e = 0;
            // These are the start positions of the tested axis and of axis 0. Relative moves are
            // checked against p until the first absolute move; from then on the expected values no
            // longer depend on where earlier tests left the axis.
            double p = ax.CommandPosition, q = other.CommandPosition;
            // Relative moves add up: p + 10, then a -4 start gives p + 6.
            Assert.True(ZalmeRex.SxMove(d, ax.ID, 10, ref e)); Boards.At(ax, p + 10);
            Assert.True(ZalmeRex.SxMoveStart(d, ax.ID, -4, ref e)); Boards.At(ax, p + 6);
            // The absolute targets are 100 and then 50, so the relative Info_Axis moves below are
            // traced from 50.
            Assert.True(ZalmeRex.SxMoveTo(d, ax.ID, 100, ref e)); Boards.At(ax, 100);
            Assert.True(ZalmeRex.SxMoveToStart(d, ax.ID, 50, ref e)); Boards.At(ax, 50);
            // The Info_Axis forms take no device index or axis ID. Trace: 50 + 7 = 57, then + 3 =
            // 60, then to 20, then to 30.
            Assert.True(ax.SxMove(7, 1)); Boards.At(ax, 57);
            Assert.True(ax.SxMoveStart(3)); Boards.At(ax, 60);
            Assert.True(ax.SxMoveTo(20, 1)); Boards.At(ax, 20);
            Assert.True(ax.SxMoveToStart(30)); Boards.At(ax, 30);
            // Axis 0 was never addressed, so it must still be at q. This shows each move reached
            // only ax.ID.
            Boards.At(other, q);

            // Each velocity start must make the busy check true, and each stop must make it false.
            // The stops are normal or emergency, through either ZalmeRex or the axis. The argument
            // alternates between 1 and 0 so both values are used.
            Assert.True(ZalmeRex.SxVMoveStart(d, ax.ID, 1, ref e));
            Assert.True(ZalmeRex.SxIsBusy(d, ax.ID, ref e));
            Assert.True(ZalmeRex.OverrideSpeed(d, ax.ID, ref e));
            Assert.True(ZalmeRex.SxStop(d, ax.ID, ref e));
            Assert.False(ZalmeRex.SxIsBusy(d, ax.ID, ref e));
            Assert.True(ax.SxVMoveStart(0));
            Assert.True(ax.SxIsBusy());
            Assert.True(ax.OverrideSpeed());
            Assert.True(ax.SxStopEmg());
            Assert.False(ax.SxIsBusy());
            Assert.True(ax.SxVMoveStart(1));
            Assert.True(ZalmeRex.SxStopEmg(d, ax.ID, ref e));
            Assert.False(ax.SxIsBusy());
            Assert.True(ax.SxStop(0));      // a stopped axis stays stopped where it is
            Assert.False(ax.SxIsBusy());
            // The position is still expected at 30, the last absolute target. The start and stop
            // pairs above are not expected to move the command position.
            Boards.At(ax, 30);
        }

        /// <summary>
        /// The four correction values set through ZalmeRex are read back as one tuple. A second set
        /// through the axis then overwrites them.
        /// </summary>
        [Fact]
        public void Correction_IsReadBack_OnPulse()   // the other families' SxGetCorrection has no SDK call
        {
            Info_Dev dev = Boards.Load(DevType.PCI_Pulse);
            Info_Axis ax = dev.Motion[2];
            int e = 0, mode = 0, mask = 0;
            double amount = 0, vel = 0;
            Assert.True(ZalmeRex.SxSetCorrection(dev.DeviceIndex, ax.ID, 2, 0.5, 3.0, 1, ref e));
            Assert.True(ZalmeRex.SxGetCorrection(dev.DeviceIndex, ax.ID, ref mode, ref amount, ref vel, ref mask, ref e));
            Assert.Equal((2, 0.5, 3.0, 1), (mode, amount, vel, mask));
            // Every field of the second set differs from the first read (2, 0.5, 3.0, 1). So
            // values left in the ref variables could not pass the next tuple check.
            Assert.True(ax.SxSetCorrection(1, 0.25, 2.0, 0));
            Assert.True(ax.SxGetCorrection(ref mode, ref amount, ref vel, ref mask));
            Assert.Equal((1, 0.25, 2.0, 0), (mode, amount, vel, mask));
        }

        [Theory, MemberData(nameof(Families))]
        public void MultiAxis_MovesTheListedAxes_StopsAndReportsDone(DevType t)
        {
            Info_Dev dev = Boards.Load(t);
            Info_Mot m = dev.Motion;
            // Axes 0 and 2 are moved while axis 1 sits between them, so a move that spread to a
            // neighbouring ID would show up.
            Info_Axis a = m[0], b = m[2], between = m[1];
            int d = dev.DeviceIndex, e = 0, done = -1;
            // The count 2 passed to each Mx call matches the length of this array. The target
            // arrays are matched to it by order.
            int[] axes = { a.ID, b.ID };
            double pa = a.CommandPosition, pb = b.CommandPosition, p1 = between.CommandPosition;
            // Relative moves: (pa + 1, pb + 2), then by (3, -4) to (pa + 4, pb - 2).
            Assert.True(ZalmeRex.MxMove(d, 2, axes, new double[] { 1, 2 }, 1, ref e)); Boards.At(a, pa + 1); Boards.At(b, pb + 2);
            Assert.True(ZalmeRex.MxMoveStart(d, 2, axes, new double[] { 3, -4 }, ref e)); Boards.At(a, pa + 4); Boards.At(b, pb - 2);
            // Absolute targets (10, 20) and (11, 21). Then the Info_Mot relative start adds (1, 1)
            // to give (12, 22), and the absolute start gives (5, 6).
            Assert.True(ZalmeRex.MxMoveTo(d, 2, axes, new double[] { 10, 20 }, 1, ref e)); Boards.At(a, 10); Boards.At(b, 20);
            Assert.True(ZalmeRex.MxMoveToStart(d, 2, axes, new double[] { 11, 21 }, ref e)); Boards.At(a, 11); Boards.At(b, 21);
            Assert.True(m.MxMoveStart(2, axes, new double[] { 1, 1 })); Boards.At(a, 12); Boards.At(b, 22);
            Assert.True(m.MxMoveToStart(2, axes, new double[] { 5, 6 })); Boards.At(a, 5); Boards.At(b, 6);
            // The unlisted middle axis must not have moved.
            Boards.At(between, p1);

            // done starts at -1, so an MxIsDone that returned true without writing it would fail
            // the first Equal(0). It reads 0 while a listed axis runs at velocity and 1 after any
            // stop.
            Assert.True(ZalmeRex.MxVMoveStart(d, 2, axes, new[] { 1, 0 }, ref e));
            Assert.True(ZalmeRex.MxIsDone(d, 2, axes, ref done, ref e)); Assert.Equal(0, done);
            Assert.True(ZalmeRex.MxStop(d, 2, axes, ref e));
            Assert.True(ZalmeRex.MxIsDone(d, 2, axes, ref done, ref e)); Assert.Equal(1, done);
            // ZalmeRex and Info_Mot calls are mixed, so a start from one path is ended by a stop
            // from the other.
            Assert.True(m.MxVMoveStart(2, axes, new[] { 0, 1 }));
            Assert.True(m.MxIsDone(2, axes, ref done)); Assert.Equal(0, done);
            Assert.True(ZalmeRex.MxStopEmg(d, 2, axes, ref e));
            Assert.True(m.MxIsDone(2, axes, ref done)); Assert.Equal(1, done);
            Assert.True(m.MxVMoveStart(2, axes, new[] { 1, 1 }));
            Assert.True(m.MxStop(2, axes));
            Assert.True(m.MxIsDone(2, axes, ref done)); Assert.Equal(1, done);
            Assert.True(m.MxVMoveStart(2, axes, new[] { 1, 1 }));
            Assert.True(m.MxStopEmg(2, axes));
            Assert.True(m.MxIsDone(2, axes, ref done)); Assert.Equal(1, done);
        }

        [Theory, MemberData(nameof(Families))]
        public void Interpolation_LinesAndArcsEndWhereAsked(DevType t)
        {
            Info_Dev dev = Boards.Load(t);
            Info_Mot m = dev.Motion;
            Info_Axis x = m[0], y = m[1], z = m[2];
            int d = dev.DeviceIndex, e = 0;
            // The XY helper asserts that the call succeeded, then hands the expected x and y to
            // Boards.At.
            void XY(bool ok, double px, double py) { Assert.True(ok); Boards.At(x, px); Boards.At(y, py); }

            // Map 0 takes mask 3, bits 0 and 1. z is read after mapping and must end where it
            // started.
            Assert.True(ZalmeRex.IxMapAxes(d, 0, 0, 3, 0, ref e));
            double pz = z.CommandPosition;
            // Lines: to (10, 0), then by (1, 2) to (11, 2), then by (-1, -2) back to (10, 0).
            XY(ZalmeRex.IxLineTo(d, 0, new double[] { 10, 0 }, ref e), 10, 0);
            XY(ZalmeRex.IxLine(d, 0, new double[] { 1, 2 }, ref e), 11, 2);
            XY(ZalmeRex.IxLineStart(d, 0, new double[] { -1, -2 }, ref e), 10, 0);
            XY(ZalmeRex.IxArcATo(d, 0, 0, 0, 90, ref e), 0, 10);             // about (0, 0) by +90 degrees
            // From (0, 10), the centre offset (0, -10) is (0, 0), and -90 degrees returns to (10,
            // 0).
            XY(ZalmeRex.IxArcA(d, 0, 0, -10, -90, ref e), 10, 0);           // centre as an offset from the start
            // From (10, 0), the offset (-10, 0) is again the origin, and 180 degrees ends at (-10,
            // 0). The absolute arc about (0, 0) by 180 then returns to (10, 0).
            XY(ZalmeRex.IxArcAStart(d, 0, -10, 0, 180, ref e), -10, 0);
            XY(ZalmeRex.IxArcAToStart(d, 0, 0, 0, 180, ref e), 10, 0);
            XY(ZalmeRex.IxLineToStart(d, 0, new double[] { 3, 4 }, ref e), 3, 4);
            // From (3, 4), the offset (1, 2) gives (4, 6), and the start form gives (5, 8). The To
            // forms take absolute ends (3, 4) and (5, 6).
            XY(ZalmeRex.IxArcP(d, 0, 0, 0, 1, 2, 0, ref e), 4, 6);             // end point as an offset
            XY(ZalmeRex.IxArcPStart(d, 0, 0, 0, 1, 2, 0, ref e), 5, 8);
            XY(ZalmeRex.IxArcPTo(d, 0, 0, 0, 3, 4, 0, ref e), 3, 4);
            XY(ZalmeRex.IxArcPToStart(d, 0, 0, 0, 5, 6, 0, ref e), 5, 6);
            // Three-point arcs are expected to end at the second array. The relative forms go from
            // (5, 6) by (2, 0) to (7, 6), then to (9, 6). The To forms end at (2, 0) and (4, 4).
            XY(ZalmeRex.IxArc3P(d, 0, new double[] { 1, 1 }, new double[] { 2, 0 }, 0, ref e), 7, 6);
            XY(ZalmeRex.IxArc3PStart(d, 0, new double[] { 1, 1 }, new double[] { 2, 0 }, 0, ref e), 9, 6);
            XY(ZalmeRex.IxArc3PTo(d, 0, new double[] { 1, 1 }, new double[] { 2, 0 }, 0, ref e), 2, 0);
            XY(ZalmeRex.IxArc3PToStart(d, 0, new double[] { 3, 3 }, new double[] { 4, 4 }, 0, ref e), 4, 4);
            Boards.At(z, pz);

            int vec = 0, mode = 0;
            double v = 0, acc = 0, dec = 0;
            // Values 1, 2, 100, 200 and 300 are set for map 0 and read back. The setter's two
            // trailing zeros are not checked.
            Assert.True(ZalmeRex.IxSetSpeedPattern(d, 0, 0, 1, 2, 100, 200, 300, 0, 0, ref e));
            Assert.True(ZalmeRex.IxGetSpeedPattern(d, 0, 0, ref vec, ref mode, ref v, ref acc, ref dec, ref e));
            Assert.Equal((1, 2, 100.0, 200.0, 300.0), (vec, mode, v, acc, dec));

            // The busy state of map 0 follows velocity moves on its mapped axes. Starting y makes
            // it busy and IxStop clears it; starting x and calling IxStopEmg clears it again.
            Assert.False(ZalmeRex.IxIsBusy(d, 0, ref e));
            Assert.True(ZalmeRex.SxVMoveStart(d, y.ID, 1, ref e));
            Assert.True(ZalmeRex.IxIsBusy(d, 0, ref e));
            Assert.True(ZalmeRex.IxStop(d, 0, 0, ref e));
            Assert.False(ZalmeRex.IxIsBusy(d, 0, ref e));
            Assert.True(ZalmeRex.SxVMoveStart(d, x.ID, 0, ref e));
            Assert.True(ZalmeRex.IxStopEmg(d, 0, ref e));
            Assert.False(ZalmeRex.IxIsBusy(d, 0, ref e));
            Assert.True(ZalmeRex.IxUnMapAxes(d, 0, ref e));

            // Info_Mot: map 1 on the axes 1 and 2
            Assert.True(m.IxMapAxes(1, 6, 0, ref e));
            // The YZ helper works like XY for the axes of map 1, y and z.
            void YZ(bool ok, double py, double pz2) { Assert.True(ok); Boards.At(y, py); Boards.At(z, pz2); }
            // Trace: to (3, 4), then by (1, 1) to (4, 5), then to (0, 5). Rotating about the
            // origin by -90 gives (5, 0). Then to (7, 8), and the three-point arc ends at (2, 0).
            YZ(m.IxLineTo(1, new double[] { 3, 4 }, ref e), 3, 4);
            YZ(m.IxLine(1, new double[] { 1, 1 }, ref e), 4, 5);
            YZ(m.IxLineToStart(1, new double[] { 0, 5 }, ref e), 0, 5);
            YZ(m.IxArcATo(1, 0, 0, -90, ref e), 5, 0);
            YZ(m.IxArcPTo(1, 0, 0, 7, 8, 0, ref e), 7, 8);
            YZ(m.IxArc3PTo(1, new double[] { 1, 1 }, new double[] { 2, 0 }, 0, ref e), 2, 0);
            // The field-based speed calls read IxMapIndex and the ix fields. ixSpeed[0] is zeroed
            // between set and get, so the final 50 must come back from the read.
            m.IxMapIndex = 1;
            m.isIxVectorSpeed = 0; m.ixSpeedMode = 1; m.ixSpeed[0] = 50; m.ixSpeed[1] = 500; m.ixSpeed[2] = 600;
            Assert.True(m.IxSetSpeedPattern(1));
            m.ixSpeed[0] = 0;
            Assert.True(m.IxGetSpeedPattern());
            Assert.Equal((0, 1, 50.0, 500.0, 600.0), (m.isIxVectorSpeed, m.ixSpeedMode, m.ixSpeed[0], m.ixSpeed[1], m.ixSpeed[2]));
            // Starting z, an axis of map 1, makes map 1 busy until IxStop.
            Assert.True(ZalmeRex.SxVMoveStart(d, z.ID, 1, ref e));
            Assert.True(m.IxIsBusy(1, ref e));
            Assert.True(m.IxStop(1, 0, ref e));
            Assert.False(m.IxIsBusy(1, ref e));
            Assert.True(m.IxStopEmg(1, ref e));
            Assert.True(m.IxUnMapAxes(1, ref e));
        }

        /// <summary>IxArc3P's endAngle is not used (the library passes -1): the arc ends at its third point.</summary>
        [Theory, MemberData(nameof(Nemo)), InlineData(DevType.EtherCAT)]
        public void Arc3P_WithEndAngleMinusOne_EndsAtTheThirdPoint(DevType t)
        {
            Info_Dev dev = Boards.Load(t);
            Info_Axis x = dev.Motion[0], y = dev.Motion[1];
            int d = dev.DeviceIndex, e = 0;
            // 0b0011 maps x and y on map 0. The line to (0, 0) gives a known start, so the
            // relative IxArc3P and the absolute target share the same numbers.
            Assert.True(ZalmeRex.IxMapAxes(d, 0, 0, 0b0011, 0, ref e));
            Assert.True(ZalmeRex.IxLineTo(d, 0, new double[] { 0, 0 }, ref e));
            // The arc runs from (0, 0) through (5, 5) to (10, 0). The To form then runs through
            // (15, 5) to (20, 0).
            Assert.True(ZalmeRex.IxArc3P(d, 0, new[] { 5.0, 5.0 }, new[] { 10.0, 0.0 }, -1, ref e));
            Boards.At(x, 10); Boards.At(y, 0);
            Assert.True(ZalmeRex.IxArc3PTo(d, 0, new[] { 15.0, 5.0 }, new[] { 20.0, 0.0 }, -1, ref e));
            Boards.At(x, 20); Boards.At(y, 0);
        }

        [Fact]
        public void IxMapAxes_cEIP_MapsAgainAMapInUse()
        {
            Info_Dev dev = Boards.Load(DevType.cEIP);
            Info_Mot m = dev.Motion;
            int d = dev.DeviceIndex, e = 0;
            // Map 3 is first placed on bits 0 and 1, then on bits 2 and 3.
            Assert.True(ZalmeRex.IxMapAxes(d, 0, 3, 0b0011, 0, ref e));
            Assert.True(ZalmeRex.IxMapAxes(d, 0, 3, 0b1100, 0, ref e));    // in use (-81000): unmapped, then mapped
            // A line by (1, 2) must move m[2] and m[3], not m[0], showing that the second mapping
            // replaced the first.
            double p0 = m[0].CommandPosition, p2 = m[2].CommandPosition, p3 = m[3].CommandPosition;
            Assert.True(ZalmeRex.IxLine(d, 3, new double[] { 1, 2 }, ref e));
            Boards.At(m[2], p2 + 1);
            Boards.At(m[3], p3 + 2);
            Boards.At(m[0], p0);
            Assert.True(ZalmeRex.IxUnMapAxes(d, 3, ref e));
        }

        [Fact]
        public void Motion_OnAnUnknownDevice_IsLoggedAndMovesNothing()
        {
            Info_Dev dev = Boards.Load(DevType.PCI_Pulse);
            Info_Axis x = dev.Motion[0];
            // logs is the log length before the call, so Skip(logs) looks only at entries this
            // test adds.
            int e = 0, logs = Log.logList.Count;
            Assert.True(ZalmeRex.IxMapAxes(dev.DeviceIndex, 0, 0, 3, 0, ref e));
            double p = x.CommandPosition;
            // ZalmeRex.Devices.Count is one past the last valid device index.
            Assert.False(ZalmeRex.IxLine(ZalmeRex.Devices.Count, 0, 0, new double[] { 1, 1 }, ref e));
            Assert.Contains(Log.logList.Skip(logs), l => l.title == "IxLine" && l.errorCode == -80000);
            // x is mapped on the valid device but must not have moved.
            Boards.At(x, p);
        }

        /// <summary>The short forms (no device index) of moves, lines and speed patterns act on the selected device.</summary>
        [Fact]
        public void ShortForms_ActOnTheSelectedDevice()
        {
            // The test builds its own two-device list and selects EtherCAT explicitly. This way
            // the short forms cannot act on PCI_Pulse by chance.
            Boards.Reset();
            ZalmeRex.installedDevList = new List<string[]> { Boards.Rows[DevType.PCI_Pulse], Boards.Rows[DevType.EtherCAT] };
            ZalmeRex.DeviceLoad();
            Info_Dev dev = ZalmeRex.Device = ZalmeRex.Devices.First(x => x.DeviceType == DevType.EtherCAT);
            Info_Axis ax = dev.Motion[0], ay = dev.Motion[1];
            int d = dev.DeviceIndex, e = 0, mode = 0;
            double w = 0, a = 0, dc = 0, ini = 0, end = 0, jerk = 0;
            void XY(bool ok, double px, double py) { Assert.True(ok); Boards.At(ax, px); Boards.At(ay, py); }

            // Mask 3 on map 0, with no device index. The line trace matches the interpolation
            // test, ending at (3, 4).
            Assert.True(ZalmeRex.IxMapAxes(0, 3, ref e));
            XY(ZalmeRex.IxLineTo(0, new double[] { 10, 0 }, ref e), 10, 0);
            XY(ZalmeRex.IxLine(0, new double[] { 1, 2 }, ref e), 11, 2);
            XY(ZalmeRex.IxLineStart(0, new double[] { -1, -2 }, ref e), 10, 0);
            XY(ZalmeRex.IxLineToStart(0, new double[] { 3, 4 }, ref e), 3, 4);
            // The short SxMove adds 2 to x: 3 + 2 = 5, and y stays at 4.
            XY(ZalmeRex.SxMove(ax.ID, 2, ref e), 5, 4);
            Assert.True(ZalmeRex.IxUnMapAxes(d, 0, ref e));

            // Short and full forms are crossed. The short setter is read by the full getter; for
            // _T the full setter is also read by the short getter.
            Assert.True(ZalmeRex.SetSpeedPattern(ay.ID, 2, 170, 1700, 3400, 0, 0, ref e));
            Assert.True(ZalmeRex.GetSpeedPattern(d, 0, ay.ID, ref mode, ref w, ref a, ref dc, ref ini, ref end, ref jerk, ref e));
            Assert.Equal((170.0, 1700.0, 3400.0), (w, a, dc));
            Assert.True(ZalmeRex.SetSpeedPattern_T(ay.ID, 2, 180, 0.7, 0.35, 0, 0, ref e));
            Assert.True(ZalmeRex.GetSpeedPattern_T(d, ay.ID, ref mode, ref w, ref a, ref dc, ref ini, ref end, ref e));
            Assert.Equal((180.0, 0.7, 0.35), (w, a, dc));
            Assert.True(ZalmeRex.SetSpeedPattern_T(d, ay.ID, 2, 190, 0.9, 0.45, 0, 0, ref e));
            Assert.True(ZalmeRex.GetSpeedPattern_T(ay.ID, ref mode, ref w, ref a, ref dc, ref ini, ref end, ref e));
            Assert.Equal((190.0, 0.9, 0.45), (w, a, dc));
        }

        [Theory]
        [InlineData(DevType.PCI_Pulse)]
        [InlineData(DevType.RTEX)]
        [InlineData(DevType.cEIP)]
        public void Motion_OfAnAxisTheBoardLacks_FailsWithTheSdkError(DevType t)
        {
            Info_Dev dev = Boards.Load(t);
            int e = 0, logs = Log.logList.Count;
            // Axis 9 is an ID these three boards are expected not to have. The code left in e must
            // also appear in a new log entry.
            Assert.False(ZalmeRex.SxMove(dev.DeviceIndex, 9, 5, ref e));
            Assert.NotEqual(0, e);
            Assert.Contains(Log.logList.Skip(logs), l => l.errorCode == e);
        }

        [Fact]
        public void BusyCheck_OfAnAxisTheEtherCatBoardLacks_ReportsTheException()
        {
            Info_Dev dev = Boards.Load(DevType.EtherCAT);
            int e = 0;
            // Here a specific code is expected, not just any nonzero one.
            Assert.False(ZalmeRex.SxIsBusy(dev.DeviceIndex, 9, ref e));
            Assert.Equal(-80000, e);
        }

        [Fact]
        public void ListMotion_Pulse_RunsItsItems_AndReportsListState()
        {
            Info_Dev dev = Boards.Load(DevType.PCI_Pulse);
            Info_Mot m = dev.Motion;
            Info_Axis ax = m[0];
            int d = dev.DeviceIndex, e = 0;
            // v starts at -1, so a call that returned true without writing would show up in the
            // compared value.
            int State(int lm, int id) { int v = -1; Assert.True(ZalmeRex.LmxGetStates(d, lm, id, ref v, ref e)); return v; }
            double p = ax.CommandPosition;
            // List 0 records on the mask bit of ax.ID. State 0 reads 1 after LmBeginList and 0
            // after LmEndList, and LmStart then runs the recorded move to p + 5.
            Assert.True(ZalmeRex.LmBeginList(d, 0, 1 << ax.ID, ref e));
            Assert.Equal(1, State(0, 0));
            Assert.True(ZalmeRex.SxMove(d, ax.ID, 5, ref e));
            Assert.True(ZalmeRex.LmEndList(d, 0, ref e));
            Assert.Equal(0, State(0, 0));
            Assert.True(ZalmeRex.LmStart(d, 0, ref e));
            Boards.At(ax, p + 5);

            // On list 1, state id 0 reads 1 after start, 2 after pause, 1 after resume, and 0
            // after stop or end. Id 2 returns the mask given to LmxStart (0b11), and id 1 returns
            // the next item id (7).
            Assert.True(ZalmeRex.LmxStart(d, 1, 0b11, ref e));
            Assert.Equal((1, 0b11), (State(1, 0), State(1, 2)));
            Assert.True(ZalmeRex.LmxSetNextItemId(d, 1, 7, ref e));
            Assert.Equal(7, State(1, 1));
            Assert.True(ZalmeRex.LmxPause(d, 1, ref e));
            Assert.Equal(2, State(1, 0));
            Assert.True(ZalmeRex.LmxResume(d, 1, ref e));
            Assert.Equal(1, State(1, 0));
            Assert.True(ZalmeRex.LmxStop(d, 1, ref e));
            Assert.Equal(0, State(1, 0));
            Assert.True(ZalmeRex.LmxStart(d, 1, 0b11, ref e));
            Assert.True(ZalmeRex.LmxEnd(d, 1, ref e));
            Assert.Equal(0, State(1, 0));

            // LmxStart and LmxEnd without a list argument get list 2 through lmIndex, while the
            // other calls pass 2. The state reads expect them all to act on list 2.
            m.lmIndex = 2;
            Assert.True(m.LmxStart(0b1));
            Assert.True(m.LmxPause(2, ref e));
            int st = -1;
            Assert.True(m.LmxGetStates(2, 0, ref st, ref e)); Assert.Equal(2, st);
            Assert.True(m.LmxResume(2, ref e));
            Assert.True(m.LmxSetNextItemId(2, 3, ref e));
            Assert.True(m.LmxGetStates(2, 1, ref st, ref e)); Assert.Equal(3, st);
            Assert.True(m.LmxEnd());
            Assert.True(m.LmxGetStates(2, 0, ref st, ref e)); Assert.Equal(0, st);
        }

        /// <summary>NEMO list motion: state ids 0 running, 1 suspended, 2 items run since LmxStart, 3 next item id.</summary>
        [Theory, MemberData(nameof(Nemo))]
        public void ListMotion_Nemo_CountsItems_PausesResumesAndStops(DevType t)
        {
            Info_Dev dev = Boards.Load(t);
            Info_Axis ax = dev.Motion[0];
            int d = dev.DeviceIndex, e = 0;
            // This helper reads state ids of list 0 only.
            int State(int id) { int v = -1; Assert.True(ZalmeRex.LmxGetStates(d, 0, id, ref v, ref e)); return v; }
            Assert.True(ZalmeRex.LmxStart(d, 0, 0b11, ref e));
            // After start the states are running 1, suspended 0, count 0. One SxMove raises the
            // count to 1.
            Assert.Equal((1, 0, 0), (State(0), State(1), State(2)));
            Assert.True(ZalmeRex.SxMove(d, ax.ID, 5, ref e));
            Assert.Equal(1, State(2));
            Assert.True(ZalmeRex.LmxSetNextItemId(d, 0, 7, ref e));
            Assert.Equal(7, State(3));
            // Pause gives (running, suspended) = (0, 1), and resume gives (1, 0).
            Assert.True(ZalmeRex.LmxPause(d, 0, ref e));
            Assert.Equal((0, 1), (State(0), State(1)));
            Assert.True(ZalmeRex.LmxResume(d, 0, ref e));
            Assert.Equal((1, 0), (State(0), State(1)));
            Assert.True(ZalmeRex.LmxStop(d, 0, ref e));      // ends the current device's list
            Assert.Equal(0, State(0));
            // The Info_Mot start takes only a mask, 0b1.
            Assert.True(dev.Motion.LmxStart(0b1));
            Assert.Equal(1, State(0));
            Assert.True(dev.Motion.LmxEnd());
            Assert.Equal(0, State(0));
        }

        /// <summary>PCI_Pulse, EtherCAT and cEIP record a list between Begin and End and move on Start.</summary>
        [Theory]
        [InlineData(DevType.PCI_Pulse)]
        [InlineData(DevType.EtherCAT)]
        [InlineData(DevType.cEIP)]
        public void ListMotion_Recorded_MovesOnlyOnStart(DevType t)
        {
            Info_Dev dev = Boards.Load(t);
            Info_Mot m = dev.Motion;
            Info_Axis ax = m[0];
            int d = dev.DeviceIndex, e = 0;
            double p = ax.CommandPosition;
            // The list records +5, a delay of 10 and +2. Before LmStart the axis must still be at
            // p; afterwards it is at p + 5 + 2 = p + 7.
            Assert.True(ZalmeRex.LmBeginList(d, 0, 1 << ax.ID, ref e));
            Assert.True(ZalmeRex.SxMove(d, ax.ID, 5, ref e));
            Assert.True(ZalmeRex.LmDelay(d, 0, 10, ref e));
            Assert.True(ZalmeRex.SxMove(d, ax.ID, 2, ref e));
            Assert.True(ZalmeRex.LmEndList(d, 0, ref e));
            Boards.At(ax, p);
            Assert.True(ZalmeRex.LmStart(d, 0, ref e));
            Boards.At(ax, p + 7);

            // The second list is described through the fields lmIndex and lmAxisMask. The absolute
            // -3 is recorded, and p + 7 holds until LmStart.
            m.lmIndex = 1;
            m.lmAxisMask = 1 << ax.ID;
            Assert.True(m.LmBeginList(ref e));
            Assert.True(ZalmeRex.SxMoveTo(d, ax.ID, -3, ref e));
            Assert.True(m.LmEndList(ref e));
            Boards.At(ax, p + 7);
            Assert.True(m.LmStart(ref e));
            Boards.At(ax, -3);
            Assert.True(m.LmEndList(ref e));                  // ending a list that ran moves nothing
            Boards.At(ax, -3);
        }

        [Fact]
        public void ListMotion_EtherCAT_QueueDepthIsReadBack()
        {
            Info_Dev dev = Boards.Load(DevType.EtherCAT);
            int d = dev.DeviceIndex, e = 0;
            // List 2 is given a depth of 16, which is read back. The clear, next-id and stop calls
            // need only return true.
            Assert.True(ZalmeRex.LmSetQueDepth(d, 2, 16, ref e));
            Assert.Equal(16, ZalmeRex.LmGetQueDepth(d, 2, ref e));
            Assert.True(ZalmeRex.LmClearQueue(d, 2, ref e));
            Assert.True(ZalmeRex.LmxSetNextItemId(d, 2, 4, ref e));
            Assert.True(ZalmeRex.LmxStop(d, 2, ref e));
        }

        [Theory, MemberData(nameof(Families))]
        public void SpeedPattern_IsReadBack_ThroughZalmeRexAndTheAxis(DevType t)
        {
            Info_Dev dev = Boards.Load(t);
            Info_Axis ax = dev.Motion[1];
            int d = dev.DeviceIndex, e = 0, mode = 0;
            double w = 0, acc = 0, dec = 0, ini = 0, end = 0, jerk = 0;
            // Mode 2, speeds 100, 1000 and 2000, and the two 10 and 20 values are all read back.
            Assert.True(ZalmeRex.SetSpeedPattern(d, 0, ax.ID, 2, 100, 1000, 2000, 10, 20, 0, ref e));
            Assert.True(ZalmeRex.GetSpeedPattern(d, 0, ax.ID, ref mode, ref w, ref acc, ref dec, ref ini, ref end, ref jerk, ref e));
            Assert.Equal((2, 100.0, 1000.0, 2000.0, 10.0, 20.0), (mode, w, acc, dec, ini, end));

            // GetSpeedPattern fills axisSpeedMode and axisSpeed[0..2].
            ax.GetSpeedPattern();
            Assert.Equal((2, 100.0, 1000.0, 2000.0), (ax.axisSpeedMode, ax.axisSpeed[0], ax.axisSpeed[1], ax.axisSpeed[2]));
            // Only the working speed changes to 150. The read after SetSpeedPattern shows the
            // acceleration and deceleration kept at 1000 and 2000.
            ax.axisSpeed[0] = 150;
            ax.SetSpeedPattern();
            Assert.True(ZalmeRex.GetSpeedPattern(d, 0, ax.ID, ref mode, ref w, ref acc, ref dec, ref ini, ref end, ref jerk, ref e));
            Assert.Equal((150.0, 1000.0, 2000.0), (w, acc, dec));
            // The setter overload with fewer arguments is read back through the longer getter.
            Assert.True(ZalmeRex.SetSpeedPattern(d, ax.ID, 1, 300, 3000, 4000, 0, 0, ref e));
            Assert.True(ZalmeRex.GetSpeedPattern(d, 0, ax.ID, ref mode, ref w, ref acc, ref dec, ref ini, ref end, ref jerk, ref e));
            Assert.Equal((1, 300.0, 3000.0, 4000.0), (mode, w, acc, dec));

            // MaxSpeed reads back. MinSpeed is only required to lie in [0, 5000).
            ax.MaxSpeed = 5000;
            Assert.Equal(5000, ax.MaxSpeed);
            Assert.True(ax.MinSpeed >= 0 && ax.MinSpeed < 5000);
            ax.UnitSpeed = 2.5;
            Assert.Equal(2.5, ax.UnitSpeed);
            ax.UnitDistance = 0.5;
            Assert.Equal(0.5, ax.UnitDistance);
            // UnitDistance is set back to 1 before the test ends, because the board's state
            // carries over to later tests.
            ax.UnitDistance = 1;
        }

        [Theory]
        [InlineData(DevType.PCI_Pulse)]
        [InlineData(DevType.RTEX)]
        [InlineData(DevType.MLink2)]
        [InlineData(DevType.MLink3)]
        [InlineData(DevType.SSCNET3)]
        [InlineData(DevType.EtherCAT)]
        public void SpeedPatternT_TimesAreReadBack(DevType t)      // cEIP has none: see the next test
        {
            Info_Dev dev = Boards.Load(t);
            Info_Axis ax = dev.Motion[2];
            int d = dev.DeviceIndex, e = 0, mode = 0;
            double w = 0, at = 0, dt = 0, ini = 0, end = 0, jerk = 0;
            // Speed 200 with times 0.5 and 0.25 is read back with mode 1.
            Assert.True(ZalmeRex.SetSpeedPattern_T(d, 0, ax.ID, 1, 200, 0.5, 0.25, 0, 0, 0, ref e));
            Assert.True(ZalmeRex.GetSpeedPattern_T(d, 0, ax.ID, ref mode, ref w, ref at, ref dt, ref ini, ref end, ref jerk, ref e));
            Assert.Equal((1, 200.0, 0.5, 0.25), (mode, w, at, dt));

            // GetSpeedPattern_T fills axisSpeed with the speed and two times. Only the first time
            // changes to 0.125, and the read after SetSpeedPattern_T shows the others kept.
            ax.GetSpeedPattern_T();
            Assert.Equal((200.0, 0.5, 0.25), (ax.axisSpeed[0], ax.axisSpeed[1], ax.axisSpeed[2]));
            ax.axisSpeed[1] = 0.125;
            ax.SetSpeedPattern_T();
            Assert.True(ZalmeRex.GetSpeedPattern_T(d, ax.ID, ref mode, ref w, ref at, ref dt, ref ini, ref end, ref e));
            Assert.Equal((200.0, 0.125, 0.25), (w, at, dt));
            // The shorter setter and getter, both with a device index, round-trip mode 2, 400, 0.2
            // and 0.4.
            Assert.True(ZalmeRex.SetSpeedPattern_T(d, ax.ID, 2, 400, 0.2, 0.4, 0, 0, ref e));
            Assert.True(ZalmeRex.GetSpeedPattern_T(d, ax.ID, ref mode, ref w, ref at, ref dt, ref ini, ref end, ref e));
            Assert.Equal((2, 400.0, 0.2, 0.4), (mode, w, at, dt));
        }

        [Fact]
        public void SpeedPatternT_OnCEip_IsReportedAsNotSupported()
        {
            Info_Dev dev = Boards.Load(DevType.cEIP);
            int d = dev.DeviceIndex, id = dev.Motion[2].ID, e = 0, mode = 0;
            double w = 0, at = 0, dt = 0, ini = 0, end = 0, jerk = 0;
            Assert.False(ZalmeRex.SetSpeedPattern_T(d, 0, id, 1, 200, 0.5, 0.25, 0, 0, 0, ref e));
            Assert.Equal(-1, e);
            // e is cleared so that the second -1 must come from the getter.
            e = 0;
            Assert.False(ZalmeRex.GetSpeedPattern_T(d, 0, id, ref mode, ref w, ref at, ref dt, ref ini, ref end, ref jerk, ref e));
            Assert.Equal(-1, e);
        }

        /// <summary>The (deviceIndex, axisID) overloads take the axis from that device, not from the selected one.</summary>
        [Fact]
        public void SpeedPattern_OfABoard_IsSetWhileItsIoNodeIsSelected()
        {
            Info_Dev dev = Boards.Load(DevType.RTEX);
            Info_Axis ax = dev.Motion[3];
            // Selecting this node means the test would fail if these overloads looked axis 3 up on
            // the selected device.
            ZalmeRex.Device = ZalmeRex.Devices.First(x => x.DeviceType == DevType.RT_Slave);   // its axes are 0 and 1: no axis 3
            int d = dev.DeviceIndex, e = 0, mode = 0;
            double w = 0, a = 0, dc = 0, ini = 0, end = 0, jerk = 0;
            // Both the plain and the _T setter pairs are checked through device index d.
            Assert.True(ZalmeRex.SetSpeedPattern(d, ax.ID, 2, 120, 1200, 2400, 0, 0, ref e));
            Assert.True(ZalmeRex.GetSpeedPattern(d, 0, ax.ID, ref mode, ref w, ref a, ref dc, ref ini, ref end, ref jerk, ref e));
            Assert.Equal((120.0, 1200.0, 2400.0), (w, a, dc));
            Assert.True(ZalmeRex.SetSpeedPattern_T(d, ax.ID, 2, 130, 0.3, 0.6, 0, 0, ref e));
            Assert.True(ZalmeRex.GetSpeedPattern_T(d, ax.ID, ref mode, ref w, ref a, ref dc, ref ini, ref end, ref e));
            Assert.Equal((130.0, 0.3, 0.6), (w, a, dc));
        }

        [Theory, MemberData(nameof(Families))]
        public void Homing_EndsAtTheOrigin_AndItsSettingsAreReadBack(DevType t)
        {
            Info_Dev dev = Boards.Load(t);
            Info_Axis ax = dev.Motion[2];
            int d = dev.DeviceIndex, e = 0;
            // The axis moves off by 5 so that homing has distance to cover.
            Assert.True(ZalmeRex.SxMove(d, ax.ID, 5, ref e));
            // After HomeMove the axis is expected at 0, with HomeSuccess 1 and HomeIsBusy 0.
            ax.HomeMove(0, 1);
            Boards.At(ax, 0);
            Assert.Equal((1, 0), (ax.HomeSuccess, ax.HomeIsBusy));
            if (t != DevType.EtherCAT)      // EtherCAT's HomeSuccess is not set from the library
            {
                // Writing 0 to HomeSuccess must read back, so the next check of 1 comes from
                // HomeMoveStart.
                ax.HomeSuccess = 0;
                Assert.Equal(0, ax.HomeSuccess);
            }
            // From -5 the axis homes back to 0.
            Assert.True(ZalmeRex.SxMove(d, ax.ID, -5, ref e));
            ax.HomeMoveStart(1);
            Boards.At(ax, 0);
            Assert.Equal(1, ax.HomeSuccess);

            // The six home settings are written and read back as one tuple.
            ax.Home_Mode = 2; ax.Home_Direction = 1; ax.Home_EzCount = 1;
            ax.Home_EscapeDistance = 3; ax.Home_Offset = 4; ax.Home_PosClrMode = 1;
            Assert.Equal((2, 1, 1, 3.0, 4.0, 1),
                (ax.Home_Mode, ax.Home_Direction, ax.Home_EzCount, ax.Home_EscapeDistance, ax.Home_Offset, ax.Home_PosClrMode));
            // GetHomeSpeed loads the current values first. Index 0 is then set and written,
            // zeroed, and read again, so 77, 770 and 780 must come from the board.
            ax.GetHomeSpeed();
            ax.axisHomeWorkSpeed[0] = 77; ax.axisHomeAccSpeed[0] = 770; ax.axisHomeDecSpeed[0] = 780;
            ax.SetHomeSpeed();
            ax.axisHomeWorkSpeed[0] = ax.axisHomeAccSpeed[0] = ax.axisHomeDecSpeed[0] = 0;
            ax.GetHomeSpeed();
            Assert.Equal((77.0, 770.0, 780.0), (ax.axisHomeWorkSpeed[0], ax.axisHomeAccSpeed[0], ax.axisHomeDecSpeed[0]));

            // After +5 from the origin, SetABSHome is expected to give 0 on a NEMO board and to
            // leave 5 elsewhere.
            Assert.True(ZalmeRex.SxMove(d, ax.ID, 5, ref e));
            ax.SetABSHome();                // an absolute-encoder home: NEMO boards only
            Boards.At(ax, dev.DeviceProperty == DeviceProperty.NEMO ? 0 : 5);
        }
    }
}
