/*
 * Drives EtherCAT slave axes through the library's API and checks each command twice. The first
 * check reads the raw output PDO buffer that the native layer exposes, through Sent. The second
 * polls the drive's reply through ReadInPDO, in Await. Each test loads the EtherCAT boards, picks
 * a device whose first axis is a PDO slave and enables the axis it uses before any move, stop or
 * homing check, since those assume an enabled drive.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using ElvaVia.EtherCAT.Slave;
using Xunit;

namespace ElvaVia.Tests
{
    /// <summary>
    /// EtherCAT PDO slave axes: the CMC step controller on the stand-in's second EtherCAT network. The library moves
    /// them by writing the slave's output PDO (WriteOutPDO) and reads the drive's answer from its input PDO
    /// (ReadInPDO); the stand-in's drive answers within a process data cycle, so the answer is awaited.
    /// </summary>
    public class PdoAxisTests
    {
        /// <summary>
        /// Loads the EtherCAT boards and returns the first device whose axis 0 is a slave; First
        /// throws if no device qualifies, so the test fails before touching any axis.
        /// </summary>
        static Info_Dev Load()
        {
            Boards.Load(DevType.EtherCAT);
            return ZalmeRex.Devices.First(d => d.HasMotion && d.Motion[0].info.isSlave);
        }

        /// <summary>What the slave's output PDO of this axis holds.</summary>
        static CMC.OutPDO Sent(Info_Dev dev, Info_Axis ax)
        {
            int e = 0;
            // The returned pointer is the start of the slave's whole output buffer, which all its
            // axes share; the error code in e is not checked here.
            IntPtr p = EtherCAT.SafeNativeMethods.ecSlv_OutPDO_GetBufPtr(dev.ID, ax.info.physAddr, 0, ref e);
            // Each axis owns one OutPDO-sized block, so this axis's block starts IndexOnSlave
            // blocks in: with IndexOnSlave 2 the read starts two struct sizes past p.
            return (CMC.OutPDO)Marshal.PtrToStructure(p + Marshal.SizeOf(typeof(CMC.OutPDO)) * ax.IndexOnSlave, typeof(CMC.OutPDO));
        }

        /// <summary>Reads the input PDO until the drive's answer makes <paramref name="ok"/> true.</summary>
        static void Await(Info_Axis ax, Func<bool> ok)
        {
            // Up to 200 polls 5 ms apart, about one second, before giving up.
            for (int i = 0; i < 200; i++)
            {
                ax.ReadInPDO();
                if (ok()) return;
                Thread.Sleep(5);
            }
            // Evaluates the condition once more after the last sleep, so a reply arriving in that
            // final gap still passes; otherwise it fails as a plain assertion.
            Assert.True(ok());
        }

        static void ServoOn(Info_Dev dev, Info_Axis ax)
        {
            int e = 0;
            Assert.True(ZalmeRex.SetServoOn(dev.DeviceIndex, ax.ID, true, ref e));
            // Waits for the drive's status rather than the command alone, so the callers start
            // from an enabled drive.
            Await(ax, () => ax.IsServoOn);
        }

        [Fact]
        public void Servo_OnOffReachesTheDrive_AndItsStateIsReadBack()
        {
            Info_Dev dev = Load();
            Info_Axis ax = dev.Motion[1];
            int d = dev.DeviceIndex, e = 0;
            Assert.True(ZalmeRex.SetServoOn(d, ax.ID, true, ref e));
            // The 0x8F mask keeps bits 0 to 3 and bit 7 of the control word, so set-point,
            // relative and halt bits do not affect the check.
            Assert.Equal(0x0F, Sent(dev, ax).Control_Word & 0x8F);     // enable operation
            Await(ax, () => ZalmeRex.GetServoOn(d, ax.ID, ref e));
            // The 0x6F mask drops bits 4 and 7 of the status word; 0x27 is the CiA 402 pattern for
            // operation enabled.
            Assert.Equal(0x27, ax.inPDO.Status_Word & 0x6F);            // operation enabled

            // Setting the property writes the output PDO at once, which is why Sent is read on the
            // next line without waiting.
            ax.IsServoOn = false;
            Assert.Equal(0x07, Sent(dev, ax).Control_Word & 0x8F);     // switch on, operation disabled
            Await(ax, () => !ax.IsServoOn);
            Assert.Equal(0, e);
        }

        [Fact]
        public async Task SingleAxis_MovesByAndTo_ReachTheDrive_AndThePositionIsReadBack()
        {
            Info_Dev dev = Load();
            Info_Axis ax = dev.Motion[2], other = dev.Motion[3];
            int d = dev.DeviceIndex, e = 0;
            ServoOn(dev, ax);
            other.ReadInPDO();
            // p anchors the relative targets, and q later shows that the position reset leaves the
            // neighbouring axis untouched.
            double p = ax.FeedbackPosition, q = other.FeedbackPosition;

            // Checks one move: mode 1, the target as sent, bit 0x40 set only for relative targets,
            // bit 0x10 set to latch the set-point; then waits until feedback equals end and the
            // axis is no longer busy.
            void Moved(bool ok, int target, bool relative, double end)
            {
                Assert.True(ok);
                CMC.OutPDO o = Sent(dev, ax);
                Assert.Equal((1, target, relative, true), (o.Modes_of_Operation, o.Target_Position, (o.Control_Word & 0x40) != 0, (o.Control_Word & 0x10) != 0));
                Await(ax, () => ax.FeedbackPosition == end && !ZalmeRex.SxIsBusy(d, ax.ID, ref e));
                Assert.Equal(end, ax.CommandPosition);
            }
            e = -1;     // a code left from an earlier failure: each move that reaches the drive clears it
            // Traced from p: +10 gives p+10, -4 relative gives p+6, then absolute 100 and 50, +7
            // from 50 gives 57, and absolute -20 ends there.
            Moved(ZalmeRex.SxMove(d, ax.ID, 10, ref e), 10, true, p + 10);
            e = -1; Moved(ZalmeRex.SxMoveStart(d, ax.ID, -4, ref e), -4, true, p + 6);
            e = -1; Moved(ZalmeRex.SxMoveTo(d, ax.ID, 100, ref e), 100, false, 100);
            e = -1; Moved(ZalmeRex.SxMoveToStart(d, ax.ID, 50, ref e), 50, false, 50);
            Moved(ax.SxMove(7, 1), 7, true, 57);
            Moved(ax.SxMoveTo(-20, 1), -20, false, -20);

            // a blocking move returns once the drive reports the target reached: a run to the range's end, once halted
            foreach (Func<bool> move in new Func<bool>[] { () => ax.SxMove(int.MaxValue, 1), () => ax.SxMoveTo(int.MaxValue, 1) })
            {
                // Running the blocking call on a worker lets the test stop the axis while the call
                // waits.
                Task<bool> run = Task.Run(move);
                // The move must still be running after 200 ms, which shows the call blocks.
                Assert.NotSame(run, await Task.WhenAny(run, Task.Delay(200)));
                Assert.True(ZalmeRex.SxStop(d, ax.ID, ref e));
                // After the stop it must finish within 5 s and still return true.
                Assert.Same(run, await Task.WhenAny(run, Task.Delay(5000)));
                Assert.True(await run);
            }

            ax.FeedbackPosition = 0;                                        // the drive clears its position
            // The assignment requests the reset by raising bit 0x800 in the control word.
            Assert.Equal(0x800, Sent(dev, ax).Control_Word & 0x800);
            Await(ax, () => ax.FeedbackPosition == 0);
            other.ReadInPDO();
            // q was read before any move, so equality shows that only this axis was reset.
            Assert.Equal(q, other.FeedbackPosition);
            Assert.Equal(0, e);
        }

        [Fact]
        public void VMove_RunsUntilStopped_AndBusyIsReadBack()
        {
            Info_Dev dev = Load();
            Info_Axis ax = dev.Motion[4];
            int d = dev.DeviceIndex, e = 0, halt = 0;
            ServoOn(dev, ax);
            double p = ax.FeedbackPosition;

            Assert.True(ZalmeRex.SxVMoveStart(d, ax.ID, 1, ref e));
            // A velocity move is sent as a position move to the end of the int range; direction 1
            // gives int.MaxValue.
            Assert.Equal(int.MaxValue, Sent(dev, ax).Target_Position);
            Await(ax, () => ZalmeRex.SxIsBusy(d, ax.ID, ref e));
            Assert.True(ZalmeRex.SxStop(d, ax.ID, ref e));
            Assert.Equal(0x100, Sent(dev, ax).Control_Word & 0x100);      // halt
            Await(ax, () => !ax.SxIsBusy());

            Assert.True(ax.SxVMoveStart(0));
            // Direction 0 targets -int.MaxValue, and the new start clears the halt bit that the
            // previous stop left set.
            Assert.Equal((-int.MaxValue, 0), (Sent(dev, ax).Target_Position, Sent(dev, ax).Control_Word & 0x100));
            Await(ax, () => ax.SxIsBusy());
            Assert.True(ZalmeRex.SxStopEmg(d, ax.ID, ref e));
            Await(ax, () => !ax.SxIsBusy());
            // Reads two bytes of object 0x605D, subindex 0, over SDO into halt.
            EtherCAT.EtherCAT_ref.ecSlv_ReadCoeSdo(dev.ID, ax.info.physAddr, 0x605D, 0, 0, 2, ref halt, ref e, LogLevel.ALL);
            Assert.Equal(1, halt);                                          // halt option back to slow down ramp
            Assert.Equal(p, ax.FeedbackPosition);
            Assert.Equal(0, e);
        }

        [Fact]
        public void Velocity_RunsTheDriveInVelocityMode_UntilStopped()
        {
            Info_Dev dev = Load();
            Info_Axis ax = dev.Motion[0];
            // Adding the low 12 bits of the tick count gives a value from 1000 to 5095, so a
            // velocity left from an earlier run is unlikely to match.
            int d = dev.DeviceIndex, e = 0, v = 1000 + (Environment.TickCount & 0xFFF);
            ServoOn(dev, ax);

            ax.Velocity = v;
            CMC.OutPDO o = Sent(dev, ax);
            // Mode 3 is velocity mode, and the halt bit must be clear for the drive to run.
            Assert.Equal((3, v, 0), (o.Modes_of_Operation, o.Target_Velocity, o.Control_Word & 0x100));
            Await(ax, () => ax.Velocity == v && ax.inPDO.Modes_of_Operation_Display == 3);
            Assert.Equal(v, ax.FeedbackSpeed);

            Assert.True(ZalmeRex.SxStop(d, ax.ID, ref e));                 // back to position mode, halted
            // The stop must switch the drive back to mode 1 as well as bring its velocity to 0.
            Await(ax, () => ax.Velocity == 0 && ax.inPDO.Modes_of_Operation_Display == 1);
        }

        [Fact]
        public void Homing_ZeroesThePosition_AndAMoveAfterItReturnsToPositionMode()
        {
            Info_Dev dev = Load();
            Info_Axis ax = dev.Motion[5];
            int d = dev.DeviceIndex, e = 0;
            ServoOn(dev, ax);
            Assert.True(ZalmeRex.SxMoveTo(d, ax.ID, 123, ref e));
            Await(ax, () => ax.FeedbackPosition == 123);

            ax.HomeMoveStart(0);
            CMC.OutPDO o = Sent(dev, ax);
            // Mode 6 is homing, which bit 0x10 starts.
            Assert.Equal((6, 0x10), (o.Modes_of_Operation, o.Control_Word & 0x10));
            Await(ax, () => ax.HomeSuccess == 1 && ax.HomeIsBusy == 0 && ax.FeedbackPosition == 0);

            // the drive reports homing mode: the move sets position mode again before its set-point
            Assert.True(ZalmeRex.SxMove(d, ax.ID, 5, ref e));
            // The set-point goes out with mode 1 even though the drive still shows mode 6.
            Assert.Equal(1, Sent(dev, ax).Modes_of_Operation);
            Await(ax, () => ax.FeedbackPosition == 5 && ax.inPDO.Modes_of_Operation_Display == 1);
        }

        [Fact]
        public void DisconnectedSlave_RefusesPdoJobs_AndWritesNothing()
        {
            Info_Dev dev = Load();
            Info_Axis ax = dev.Motion[3];
            int d = dev.DeviceIndex, e = 0;
            ServoOn(dev, ax);
            CMC.OutPDO before = Sent(dev, ax);

            ax.connectState = 0;        // what the library sets when the slave answers "not connected" (-5020)
            // Each refused job returns false and sets e to -80100, even when e held 0 before.
            Assert.False(ZalmeRex.SxMove(d, ax.ID, 10, ref e)); Assert.Equal(-80100, e);
            e = 0; Assert.False(ZalmeRex.SxVMoveStart(d, ax.ID, 1, ref e)); Assert.Equal(-80100, e);
            e = 0; Assert.False(ZalmeRex.SxStop(d, ax.ID, ref e)); Assert.Equal(-80100, e);
            e = 0; Assert.False(ZalmeRex.GetServoOn(d, ax.ID, ref e)); Assert.Equal(-80100, e);
            // Writing a zeroed control word must leave the shared buffer as it was captured before
            // the disconnect.
            ax.outPDO.Control_Word = 0;
            ax.WriteOutPDO();
            CMC.OutPDO after = Sent(dev, ax);
            Assert.Equal((before.Control_Word, before.Target_Position), (after.Control_Word, after.Target_Position));
        }
    }
}
