/*
 * Unit tests for small helpers: the AL status error lookup, the rules LogInfo follows when it
 * files text under details or errorString, Log's in-memory list and file output, GRect hit tests,
 * deep cloning, a size-bounded queue and hex conversion helpers. Each test builds its own values.
 * Only the log test touches shared static state: it points Log.logFilePath at a fresh temporary
 * directory and restores the old path in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ElvaVia.EtherCAT;
using ElvaVia.GCode.GCodeViewer;
using Xunit;

namespace ElvaVia.Tests
{
    public class HelperTests
    {
        [Fact]
        public void AlStatusError_KnownAndUnknownCode()
        {
            AlStatusErrorInfo known = AlStatusError.GetError(17);
            Assert.Equal(17, known.errorCode);
            Assert.Equal("Invalid requested state change", known.meaning);
            Assert.Contains("step-by-step", known.solution);

            // A code with no entry still yields an info object whose meaning is "UNKNOWN", so
            // reading .meaning directly does not throw.
            Assert.Equal("UNKNOWN", AlStatusError.GetError(12345).meaning);
        }

        [Fact]
        public void LogInfo_LevelsAndErrorStrings()
        {
            // A CMD entry built without a text argument gets "Success" as its details.
            var cmd = new LogInfo("axis", "SxMove", LogLevel.CMD);
            Assert.Equal("Success", cmd.details);

            // For ERROR the text goes to errorString, details is left empty and the code is the
            // fixed -80002. For INFO (the next entry) the text goes to details and errorString
            // stays null.
            var error = new LogInfo("axis", "SxMove", "limit reached", LogLevel.ERROR);
            Assert.Equal(-80002, error.errorCode);
            Assert.Equal("limit reached", error.errorString);
            Assert.Equal(string.Empty, error.details);

            var info = new LogInfo("axis", "SxMove", "moved", LogLevel.INFO);
            Assert.Equal("moved", info.details);
            Assert.Null(info.errorString);

            // A negative numeric code alone marks the entry as ERROR and takes its text from
            // Log.GetErrorString. A positive code such as 3 leaves errorString null.
            var negative = new LogInfo("axis", "SxMove", -5020);
            Assert.Equal(LogLevel.ERROR, negative.logLevel);
            Assert.Equal(Log.GetErrorString(-5020), negative.errorString);
            Assert.Null(new LogInfo("axis", "SxMove", 3).errorString);

            // An exception gives the fixed code -80000 and carries its Message as errorString.
            var ex = new LogInfo("axis", "SxMove", new InvalidOperationException("boom"));
            Assert.Equal(-80000, ex.errorCode);
            Assert.Equal("boom", ex.errorString);
        }

        [Fact]
        public void Log_Add_KeepsEntry_AndAppendsItsLineAfterWhatAnotherProgramAppended()
        {
            string logFile = Log.logFilePath;
            // The directory named here does not exist yet. The AppendAllText below only succeeds
            // because the first Log.Add has created it together with the file.
            Log.logFilePath = Path.Combine(Path.GetTempPath(), "ElvaVia-log-" + Guid.NewGuid().ToString("N"), "ElvaVia.log");
            try
            {
                var entry = new LogInfo("LogTest", "Write " + Guid.NewGuid(), "details", LogLevel.INFO);
                Log.Add(entry);
                Assert.Contains(entry, Log.logList);
                // This line is written between two Add calls. Finding it at lines[1] shows that
                // Add appends only its own new line and does not rewrite the file from logList.
                File.AppendAllText(Log.logFilePath, "another program's line" + Environment.NewLine);
                Log.Add(new LogInfo("LogTest", "Again", "details", LogLevel.INFO));

                string[] lines = File.ReadAllLines(Log.logFilePath);
                Assert.Equal(3, lines.Length);
                Assert.Contains(entry.title, lines[0]);
                Assert.Equal("another program's line", lines[1]);
                // The fields of a log line are tab-separated, so a title stands between two tabs.
                Assert.Contains("\tAgain\t", lines[2]);
            }
            finally
            {
                // Removing the whole temporary directory and restoring the path keeps later tests
                // from logging into it.
                Directory.Delete(Path.GetDirectoryName(Log.logFilePath), true);
                Log.logFilePath = logFile;
            }
        }

        [Fact]
        public void GRect_IntersectsLine()
        {
            var rect = new GRect(0, 0, 10, 10);
            Assert.True(rect.Contains(5, 5));
            // The far edge is excluded: x = 10 is outside, so the rectangle covers 0 <= x < 10.
            Assert.False(rect.Contains(10, 5));
            Assert.True(rect.IntersectsLine(5, 5, 20, 20));      // endpoint inside
            Assert.True(rect.IntersectsLine(-5, 5, 15, 5));      // horizontal through
            Assert.True(rect.IntersectsLine(-5, 0, 15, 10));     // diagonal through
            // The slope is -0.5: at x = 8 the line is at y = 6, inside, and at x = 10 it is at y =
            // 5.
            Assert.True(rect.IntersectsLine(-2, 11, 12, 4));     // out through the right edge
            Assert.False(rect.IntersectsLine(-5, -1, -1, 20));   // left of it
            Assert.False(rect.IntersectsLine(-5, 11, 15, 30));   // above it
            // The segment's bounding box [8,30]x[-20,5] overlaps the rectangle, but the line
            // reaches y = 0 only at x = 25.6. A bounding-box check alone would wrongly answer true
            // here.
            Assert.False(rect.IntersectsLine(8, -20, 30, 5));    // passes the corner outside
        }

        /// <summary>
        /// ObjectCopier.Clone accepts this type because of the Serializable attribute. Plain has no
        /// such attribute and is refused with ArgumentException.
        /// </summary>
        [Serializable]
        class Node { public List<int> values = new List<int>(); public Node child; }
        class Plain { }

        [Fact]
        public void ObjectCopier_Clone_IsDeepAndRejectsNonSerializable()
        {
            var source = new Node { child = new Node() };
            source.child.values.Add(1);
            Node copy = ObjectCopier.Clone(source);
            // The source's nested list keeps its one element, so the child node and its list were
            // copied rather than shared.
            copy.child.values.Add(2);
            Assert.Single(source.child.values);
            Assert.Equal(2, copy.child.values.Count);
            Assert.Null(ObjectCopier.Clone<Node>(null));
            Assert.Throws<ArgumentException>(() => ObjectCopier.Clone(new Plain()));
        }

        [Fact]
        public void MyQueue_DropsOldestBeyondSize()
        {
            // Capacity 3: after 0..4 are enqueued, the two oldest values (0 and 1) have been
            // dropped.
            var queue = new MyQueue<int>(3);
            for (int i = 0; i < 5; i++) queue.Enqueue(i);
            Assert.Equal(new[] { 2, 3, 4 }, queue.ToArray());
        }

        [Fact]
        public void Func_Converters()
        {
            // 0x-prefixed text is parsed as hex. FFFF read as Int16 is -1 and as UInt16 is 65535.
            // DecIntToHex pads to four digits. HexIntToDecInt reads the decimal digits of 10 as
            // hex, giving 16. HexTextToHex strips the prefix.
            Assert.Equal(0x1A, Func.HexToHexInt("0x1A"));
            Assert.Equal(-1, Func.HexToDecInt16("FFFF"));
            Assert.Equal(65535, Func.HexToDecUInt16("FFFF"));
            Assert.Equal("00FF", Func.DecIntToHex(255));
            Assert.Equal(0x10, Func.HexIntToDecInt(10));
            Assert.Equal("1A", Func.HexTextToHex("0x1A"));
        }
    }
}
