/*
 * Tests three shared helpers: a LogWatcher that raises TextChanged with text appended to the log
 * file after it starts, an Ini file reader and writer that keeps keys per section, and the
 * AppState loading events raised around a device load. Each test first calls Boards.Load so that
 * the log file and a loaded device exist before anything is checked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Xunit;

namespace ElvaVia.Tests
{
    public class LogAndHelperTests
    {
        [Fact]
        public void LogWatcher_SeesAppendedLine()
        {
            Boards.Load(DevType.PCI_Pulse);
            Log.Add(new LogInfo("LogWatcherTest", "start", "", LogLevel.INFO));   // the log file exists
            // The Guid makes the title unique, so text left in the same log by an earlier run
            // cannot satisfy the wait.
            string title = "Watched " + Guid.NewGuid();
            string seen = "";
            using (var got = new ManualResetEventSlim())
            using (var watcher = new LogWatcher(Log.logFilePath))
            {
                // Contents are accumulated because one append may arrive split over several
                // TextChanged events; the wait is released only once the whole title has been
                // seen.
                watcher.TextChanged += (s, e) => { seen += e.Contents; if (seen.Contains(title)) got.Set(); };
                // Gives the watcher a moment to start watching before the line is appended.
                Thread.Sleep(100);
                Log.Add(new LogInfo("LogWatcherTest", title, "appended", LogLevel.INFO));
                Assert.True(got.Wait(5000), "TextChanged not raised; seen: " + seen);
            }
            // The "start" line was written before the watcher existed, so it must not appear in
            // what the watcher reported.
            Assert.DoesNotContain("start\t", seen);   // only what was added after the watcher started
        }

        [Fact]
        public void Ini_SetThenGet_Section_AndMissingKey()
        {
            Boards.Load(DevType.PCI_Pulse);
            string path = Path.Combine(Path.GetTempPath(), "ElvaVia_" + Guid.NewGuid() + ".ini");
            try
            {
                var ini = new Ini(path);
                ini.SetIniValue("Axis", "Speed", "1000");
                ini.SetIniValue("Axis", "Accel", "50");
                ini.SetIniValue("Other", "Speed", "7");
                ini.SetIniValue("Axis", "Speed", "2000");       // replaced, not added again

                Assert.Equal("2000", ini.GetIniValue("Axis", "Speed"));
                Assert.Equal("7", ini.GetIniValue("Other", "Speed"));
                Assert.Equal("", ini.GetIniValue("Axis", "Missing"));
                Assert.Equal("", ini.GetIniValue("NoSection", "Speed"));

                // FindAll drops empty entries, so empty strings in the returned array do not
                // matter; the pairs come back in the order the keys were first written, with Speed
                // updated in place.
                string[] pairs = Array.FindAll(ini.GetIniValueMulti("Axis"), p => p.Length > 0);
                Assert.Equal(new[] { "Speed=2000", "Accel=50" }, pairs);
                Assert.Contains("[Other]", File.ReadAllText(path));
            }
            finally { File.Delete(path); }
        }

        [Fact]
        public void AppState_LoadingEvents_RaisedWhenDeviceSelected()
        {
            Boards.Load(DevType.PCI_Pulse);
            var events = new List<string>();
            // Each handler records IsLoading at the moment its event fires, so the expected list
            // shows true during start and false by the end.
            EventHandler start = (s, e) => events.Add("start:" + AppState.IsLoading);
            EventHandler end = (s, e) => events.Add("end:" + AppState.IsLoading);
            AppState.LodingStartEvent += start;
            AppState.LodingEndEvent += end;
            try
            {
                // Switching to a different type than the one loaded before subscribing is what
                // raises exactly one start and one end here.
                Boards.Load(DevType.DAQ_LX);
                Assert.Equal(new[] { "start:True", "end:False" }, events);
                Assert.False(AppState.IsLoading);
            }
            finally
            {
                // The events are static, so the handlers are removed to keep later loads in other
                // tests from writing into this list.
                AppState.LodingStartEvent -= start;
                AppState.LodingEndEvent -= end;
            }
        }
    }
}
