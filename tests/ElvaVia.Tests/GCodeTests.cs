/*
 * Builds G-code projects in memory from GMotionBlock lists, saves and loads them as project files,
 * and runs them through GInterpreter on the EtherCAT board that Boards.Load brings up. A run
 * follows Init, then Start, and goes on in the background, so tests poll axis feedback positions
 * and IsRun with WaitFor, and control it with Pause, Resume, Stop and the debug flags. Init begins
 * a list that has to be ended with Stop, which is why tests that only initialise still call Stop.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using ElvaVia.GCode;
using Xunit;

namespace ElvaVia.Tests
{
    /// <summary>G-code projects (GProject) and their execution (GInterpreter) on the EtherCAT stand-in.</summary>
    public class GCodeTests
    {
        const int MapXYZ = 0x7;   // axes 0, 1, 2

        /// <summary>
        /// Every block is a move at feed 600 from "main.nc"; LineIndex is the line number the debug
        /// event reports, which the break test relies on.
        /// </summary>
        static GMotionBlock Block(MotionType type, double x, double y, double z, int line)
        {
            var m = new GMotionBlock { MotionType = type, IsMove = true, Feed = 600, LineIndex = line, sourceName = "main.nc" };
            m.space.X.Pos = x;
            m.space.Y.Pos = y;
            m.space.Z.Pos = z;
            return m;
        }

        /// <summary>
        /// Marks the first and last blocks, so it needs at least one block; an empty call throws on
        /// blocks[0].
        /// </summary>
        static GProject Project(params GMotionBlock[] blocks)
        {
            var project = new GProject("Part");
            project.motionBlockList.AddRange(blocks);
            blocks[0].IsFirst = true;
            blocks[blocks.Length - 1].IsLast = true;
            return project;
        }

        /// <summary>Lines to X = x0 + 1, x0 + 2, ... x0 + count (Y = Z = 0).</summary>
        static GProject Steps(int count, double x0 = 0)
        {
            var blocks = new GMotionBlock[count];
            for (int i = 0; i < count; i++) blocks[i] = Block(MotionType.LINE, x0 + i + 1, 0, 0, i + 1);
            return Project(blocks);
        }

        /// <summary>
        /// Polls every 5 ms and returns true as soon as the condition holds, or false once the
        /// timeout has passed; the condition is checked at least once.
        /// </summary>
        static bool WaitFor(Func<bool> condition, int timeout_ms = 5000)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > timeout_ms) return false;
                Thread.Sleep(5);
            }
            return true;
        }

        static double Pos(int axis) => ZalmeRex.Motion[axis].FeedbackPosition;

        static GInterpreter Started(GProject project, int mapMask)
        {
            var interp = new GInterpreter(project, mapMask);
            // The error list goes into the message, so a failed Init shows why.
            Assert.True(interp.Init(), string.Join("\n", interp.errorList));
            interp.Start();
            return interp;
        }

        [Fact]
        public void Project_SaveThenLoad()
        {
            Boards.Load(DevType.EtherCAT);
            // A fresh folder per run keeps runs from seeing each other's files.
            string dir = Path.Combine(Path.GetTempPath(), "ElvaVia.GCode." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "main.nc"), "O1000\nG01 X10\nM02\n");
            File.WriteAllText(Path.Combine(dir, "sub.nc"), "O2000\nM99\n");

            var project = new GProject("Part");
            // Setting the path picks up the .nc files in the folder, hence the count of 2.
            project.ProjectPath = dir;
            Assert.Equal(2, project.fileInfoList.Count);
            // These calls succeed because axes 0 to 3 are on the 4-axis board;
            // Project_RejectsMissingAxesAndFiles shows axis 7 refused.
            Assert.True(project.SetAxisList(new[] { 0, 1, 2 }));
            Assert.True(project.SetRotaryAxis(3));
            Assert.True(project.SetUnit_mm(1, 250));
            Assert.True(project.SetUnit_inch(1, 6350));
            project.machineInfo.usingInch = true;
            project.motionBlockList.Add(Block(MotionType.LINE, 10, 0, 0, 2));
            project.mCodeList.Add(new MCodeToIO { mCode = new Word("M08"), channel = 3, State = true });
            project.workSpace[1].X.Offset_WorkSpace = 5;

            // Save needs the bin folder to exist, as the missing-folder case in the next test
            // shows.
            Directory.CreateDirectory(project.OutputDirPath);
            project.Save(project.OutputFilePath);
            Assert.True(File.Exists(Path.Combine(dir, "bin", "Part.gpf")));

            GProject loaded = new GProject().Load(project.OutputFilePath);
            int err = 0;
            Assert.Equal("Part", loaded.ProjectName);
            Assert.Equal(dir, loaded.ProjectPath);
            // Names are sorted, since the order files were found in is not fixed.
            Assert.Equal(new[] { "main.nc", "sub.nc" }, loaded.fileInfoList.Select(f => Path.GetFileName(f.filePath)).OrderBy(n => n));
            Assert.Equal(250, loaded.GetUnit_mm(1, ref err));
            Assert.Equal(6350, loaded.GetUnit_inch(1, ref err));
            Assert.Equal(0, err);
            Assert.True(loaded.machineInfo.usingInch);
            Assert.Equal(10, loaded.motionBlockList[0].space.X.Pos);
            Assert.Equal(MotionType.LINE, loaded.motionBlockList[0].MotionType);
            // "M08" matches "M8": words compare by letter and value, not by text.
            Assert.True(loaded.mCodeList[0].mCode.Matches(new Word("M8")));
            Assert.Equal(3, loaded.mCodeList[0].channel);
            Assert.Equal(5, loaded.workSpace[1].X.Offset_WorkSpace);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void Project_RejectsMissingAxesAndFiles()
        {
            Boards.Load(DevType.EtherCAT);
            var project = new GProject("Part");
            int err = 0;
            Assert.False(project.SetAxisList(new[] { 0, 7 }));
            Assert.False(project.SetRotaryAxis(7));
            Assert.False(project.SetUnit_mm(7, 250));
            Assert.Equal(0, project.GetUnit_inch(7, ref err));
            // A failed lookup returns 0 and leaves an error code in err.
            Assert.Equal(-90012, err);

            // a failed write (no bin folder) throws, as does Load of the missing file
            string path = Path.Combine(Path.GetTempPath(), "ElvaVia.GCode.missing", "bin", "Part.gpf");
            Assert.ThrowsAny<IOException>(() => project.Save(path));
            Assert.False(File.Exists(path));
            Assert.ThrowsAny<IOException>(() => project.Load(path));

            // a file that holds anything but a project's types is refused before what it names is made
            string other = Path.GetTempFileName();
            // A System.Version holds none of a project's types, so Load has to refuse it.
            using (FileStream f = File.Create(other)) new BinaryFormatter().Serialize(f, new Version(1, 2));
            Assert.Throws<SerializationException>(() => project.Load(other));
            File.Delete(other);
        }

        [Fact]
        public void Word_ParsesLetterAndValue_AgainstMachineTable()
        {
            var machine = new MachineInfo();
            // Lower case "g1" matches the linear code of the default table.
            Assert.True(machine.linear.Matches(new Word("g1")));
            Assert.False(machine.rapid.Matches(machine.linear));
            Assert.Equal(55, machine.workSpaceiList[1].Value);

            var x = new Word("X-12.5");
            Assert.Equal(Code.X, x.codeType);
            // Value is a float, so -12.5f is compared, not a double.
            Assert.Equal(-12.5f, x.Value);
            Assert.True(x.IsWord);

            var bad = new Word("Mxx");
            Assert.False(bad.IsWord);
            // A letter without a number still builds a Word, but IsWord is false and Value is -1.
            Assert.Equal(-1, bad.Value);
            // '#' is not a letter the Word accepts, so the constructor throws.
            Assert.Throws<ArgumentException>(() => new Word("#1"));
        }

        [Fact]
        public void Run_MovesAxesThroughBlocks_AndPutsMCodeOutputs()
        {
            Boards.Load(DevType.EtherCAT);
            int err = 0;
            // DO 3 off and DO 4 on before the run, so the M08 and M09 outputs show as changes.
            ZalmeRex.DoPutOne(3, false, ref err);
            ZalmeRex.DoPutOne(4, true, ref err);

            var project = Project(
                Block(MotionType.RAPID, 10, 0, 5, 1),
                Block(MotionType.LINE, 20, 0, 5, 2),
                Block(MotionType.CW, 30, 10, 5, 3),
                Block(MotionType.DWELL, 0, 0, 0, 4),
                Block(MotionType.CCW, 20, 20, 5, 5));
            List<GMotionBlock> m = project.motionBlockList;
            // The CW arc runs from (20, 0) to (30, 10) around (20, 10), and the CCW arc from (30,
            // 10) to (20, 20) around (30, 20), radius 10 for both.
            m[2].space.X.Pos_Center = 20;
            m[2].space.Y.Pos_Center = 10;
            m[3].Dwell = 100;
            m[4].space.X.Pos_Center = 30;
            m[4].space.Y.Pos_Center = 20;
            // M08 (DO 3 on) before the motion of line 2, M09 (DO 4 off) after that of line 5, as a caller maps them
            project.mCodeList.Add(new MCodeToIO { mCode = new Word("M08"), channel = 3, State = true });
            project.mCodeList.Add(new MCodeToIO { mCode = new Word("M09"), channel = 4, State = false });
            // The interpreter puts outputs from each block's IO fields, so the M-code mapping is
            // copied onto the blocks it belongs to.
            foreach (var (block, io, after) in new[] { (m[1], project.mCodeList[0], false), (m[4], project.mCodeList[1], true) })
            {
                block.HasIOControl = true;
                block.IoChannel = io.channel;
                block.IoState = io.State;
                block.IoAfterMotion = after;
            }

            GInterpreter interp = Started(project, MapXYZ);
            Assert.True(WaitFor(() => !interp.IsRun));
            interp.Stop();                                    // ending the finished list moves nothing

            // The end point is that of the last arc, (20, 20) with Z at 5; the dwell block's zeros
            // are never reached.
            Assert.Equal(20, Pos(0), 6);
            Assert.Equal(20, Pos(1), 6);
            Assert.Equal(5, Pos(2), 6);
            Assert.True(ZalmeRex.DoGetOne(3, ref err));
            Assert.False(ZalmeRex.DoGetOne(4, ref err));
            // the last block's vector speed: feed 600 mm/min at 1000 units/mm = 10000 units/s
            int vector = 0, mode = 0;
            double work = 0, accel = 0, decel = 0;
            // Reads the speed pattern of axis 0, mapped as X.
            ZalmeRex.IxGetSpeedPattern(0, ref vector, ref mode, ref work, ref accel, ref decel, ref err);
            Assert.Equal(10000, work, 3);
            Assert.Empty(interp.errorList);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void Init_SetsUnitsOfTheMappedAxes(bool usingInch)
        {
            Boards.Load(DevType.EtherCAT);
            // Axis 0 is outside the mask 0xE, so Init has to leave its unit at 1.
            ZalmeRex.Motion[0].UnitDistance = 1;
            var project = Steps(1);
            project.machineInfo.usingInch = usingInch;
            for (int i = 1; i <= 3; i++)
            {
                // The unit index is the axis id; e.g. axis 2 gets 200 in mm and 5080 in inch.
                project.SetUnit_mm(i, 100 * i);
                project.SetUnit_inch(i, 2540 * i);
            }

            var interp = new GInterpreter(project, 0xE);   // axes 1, 2, 3 as X, Y, Z
            Assert.True(interp.Init(), string.Join("\n", interp.errorList));

            for (int i = 1; i <= 3; i++)
            {
                double unit = usingInch ? 2540 * i : 100 * i;
                Assert.Equal(unit, ZalmeRex.Motion[i].UnitDistance);
                Assert.Equal(unit, ZalmeRex.Motion[i].UnitSpeed);
            }
            Assert.Equal(1, ZalmeRex.Motion[0].UnitDistance);
            interp.Stop();                                    // ends the list Init began
        }

        [Fact]
        public void Init_RejectsWhatItChecks()
        {
            Boards.Load(DevType.EtherCAT);
            var empty = new GInterpreter(new GProject("Part"), MapXYZ);
            // A project with no blocks fails Init with the no-moveable-blocks message.
            Assert.False(empty.Init());
            Assert.Contains("There are no moveable blocks", empty.errorList);

            // 0x1F sets five bits; the fifth axis (04) does not exist, so both messages appear.
            var tooMany = new GInterpreter(Steps(1), 0x1F);  // 5 axes on a 4-axis board
            Assert.False(tooMany.Init());
            Assert.Contains("Not Enough Axis", tooMany.errorList);
            Assert.Contains("\tAxis 04 is empty", tooMany.errorList);

            GProject still = Steps(1);
            // A list whose only block does not move fails like an empty one.
            still.motionBlockList[0].IsMove = false;
            var noMove = new GInterpreter(still, MapXYZ);
            Assert.False(noMove.Init());
            Assert.Contains("There are no moveable blocks", noMove.errorList);
            noMove.Start();                                   // not initialised: nothing runs
            Assert.False(noMove.IsRun);
            noMove.Stop();                                    // ends the list Init began
        }

        [Fact]
        public void Pause_HoldsTheRunUntilResume()
        {
            Boards.Load(DevType.EtherCAT);
            double x0 = Pos(0);
            GInterpreter interp = Started(Steps(30, x0), MapXYZ);
            // Waiting for two steps ensures the run is under way before the pause.
            Assert.True(WaitFor(() => Pos(0) >= x0 + 2));
            interp.Pause();
            Thread.Sleep(600);                                // longer than the whole build takes
            double held = Pos(0);
            Assert.True(interp.IsRun);
            Assert.True(held < x0 + 30, $"X = {held}");
            Thread.Sleep(100);
            Assert.Equal(held, Pos(0));

            interp.Resume();
            Assert.True(WaitFor(() => !interp.IsRun));
            // After Resume the run finishes the remaining steps and ends at x0 + 30.
            Assert.Equal(x0 + 30, Pos(0), 6);
        }

        [Fact]
        public void Stop_EndsTheRunMidway()
        {
            Boards.Load(DevType.EtherCAT);
            double x0 = Pos(0);
            GInterpreter interp = Started(Steps(30, x0), MapXYZ);
            Assert.True(WaitFor(() => Pos(0) >= x0 + 2));
            interp.Stop();
            // IsRun is false as soon as Stop returns, and the position stays short of the end
            // afterwards.
            Assert.False(interp.IsRun);
            Thread.Sleep(600);
            double stopped = Pos(0);
            Assert.True(stopped < x0 + 30, $"X = {stopped}");
            Thread.Sleep(100);
            Assert.Equal(stopped, Pos(0));
        }

        [Fact]
        public void Debug_BreakThenStepThenContinue()
        {
            Boards.Load(DevType.EtherCAT);
            double x0 = Pos(0);
            GProject project = Steps(4, x0);
            project.motionBlockList[1].IsBreak = true;
            var interp = new GInterpreter(project, MapXYZ);
            var lines = new List<int>();
            // The event is raised off the test thread, hence the lock around the list.
            interp.DebugLineChangeEvent += (editor, line) => { lock (lines) lines.Add(line); };
            Func<int, bool> shown = line => { lock (lines) return lines.Contains(line); };
            Assert.True(interp.Init(), string.Join("\n", interp.errorList));
            interp.Start();

            Assert.True(WaitFor(() => shown(2)));             // stopped before line 2
            Assert.True(WaitFor(() => interp.debugInfo.IsDebugMode));
            Assert.Equal(x0 + 1, Pos(0), 6);

            interp.debugInfo.IsRunByStep = true;              // one step: line 2, then stops before line 3
            Assert.True(WaitFor(() => shown(3)));
            Assert.Equal(x0 + 2, Pos(0), 6);

            // Start continues from the break to the end without further stops.
            interp.Start();                                   // continue to the end
            Assert.True(WaitFor(() => !interp.IsRun));
            Assert.Equal(x0 + 4, Pos(0), 6);
            Assert.False(interp.debugInfo.IsDebugMode);
            // The last line reported is -1, sent once debug mode ends.
            lock (lines) Assert.Equal(-1, lines[lines.Count - 1]);
        }

        [Fact]
        public void Homing_OnInitAndByHomeMoveStart()
        {
            Boards.Load(DevType.EtherCAT);
            int err = 0;
            // Moves all four axes to 7, so homing shows as a return to 0.
            for (int a = 0; a < 4; a++) ZalmeRex.SxMoveTo(a, 7, ref err);
            GProject project = Steps(1);
            project.machineInfo.isHomingOnInit = true;
            var interp = new GInterpreter(project, 0x6);      // axes 1, 2
            Assert.True(interp.Init(), string.Join("\n", interp.errorList));
            // Homing on Init brings all four axes to 0, not only the mapped ones.
            for (int a = 0; a < 4; a++) Assert.Equal(0, Pos(a), 6);

            for (int a = 0; a < 4; a++) ZalmeRex.SxMoveTo(a, 7, ref err);
            // HomeMoveStart homes only the mapped axes 1 and 2, so axes 0 and 3 stay at 7.
            Assert.True(interp.HomeMoveStart(project.machineInfo.homeMode, project.machineInfo.homeWorkSpeed,
                project.machineInfo.homeReverseSpeed, project.machineInfo.homingTimeOut));
            Assert.Equal(7, Pos(0), 6);
            Assert.Equal(0, Pos(1), 6);
            Assert.Equal(0, Pos(2), 6);
            Assert.Equal(7, Pos(3), 6);
            interp.Stop();                                    // ends the list Init began
        }
    }
}
