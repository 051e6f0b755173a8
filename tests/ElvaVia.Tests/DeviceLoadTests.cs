/*
 * Checks how ZalmeRex.DeviceLoad turns rows of installedDevList into Info_Dev entries in the
 * static ZalmeRex.Devices list, and what the library then offers on them: axis counts, device
 * selection, node queries, resets, emergency stop and unloading. Each test begins with
 * Boards.Load, which clears the devices and errors left by an earlier test. Several tests then
 * call LoadAll, which replaces that load with one row per family. Results are compared as text:
 * Summary flattens one device into a line of type, name, parent and list sizes, so one string per
 * device pins down a whole load. All ZalmeRex state here is static and shared, so each test relies
 * on this reset-then-load order to start clean.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ElvaVia.IO;
using Xunit;

namespace ElvaVia.Tests
{
    public class DeviceLoadTests
    {
        // One line per device: type, name, [parent type], axis count of each Info_Mot, channel count (and name) of each I/O list.
        static string Summary(Info_Dev d) =>
            $"{d.DeviceType} {d.Name}" + (d.parent == null ? "" : $" <{d.parent.DeviceType}>")
            + string.Concat(d.motionList.Select(m => $" mot{m.axisList.Count}"))
            + Io("di", d.diList) + Io("do", d.doList) + Io("ai", d.aiList) + Io("ao", d.aoList) + Io("cnt", d.cntList);

        /// <summary>
        /// Gives one token per list of the given kind: the kind, the channel count and the quoted
        /// list name. An empty list adds nothing, so a device without analog outputs simply has no
        /// ao token; for example, a DI list of 16 channels named X yields " di16'X'".
        /// </summary>
        static string Io(string kind, List<DevInfo_IO> list) => string.Concat(list.Select(x => $" {kind}{x.chList.Count}'{x.name}'"));

        /// <summary>
        /// Boards.Reset clears the earlier load, and a DeviceLoad call with no type argument then
        /// loads every family in installedDevList. The assert fails the test if DeviceLoad reports
        /// failure.
        /// </summary>
        static void LoadAll()
        {
            Boards.Reset();
            ZalmeRex.installedDevList = Boards.Rows.Values.ToList();
            Assert.True(ZalmeRex.DeviceLoad());
        }

        /// <summary>
        /// Returns the position of the first device of that type in ZalmeRex.Devices, or -1 if
        /// there is none. For EtherCAT, which loads two devices, this is the first one.
        /// </summary>
        static int IndexOf(DevType type) => ZalmeRex.Devices.FindIndex(d => d.DeviceType == type);

        /// <summary>
        /// Each case lists the expected Summary line of every device the family's row produces, in
        /// load order. A second string is either a module loaded under the board, with its parent
        /// in angle brackets, or, for PCI_Pulse and EtherCAT, a second device with no parent.
        /// </summary>
        [Theory]
        [InlineData(DevType.PCI_Pulse, "PCI_Pulse [0] WELREDEX-LX504 mot4 di16'WELREDEX-TM404' do16'WELREDEX-TM404'", "PCI_Pulse_ALL Pulse_ALL mot4")]
        [InlineData(DevType.cEIP, "cEIP [00] ceNM_SE mot4 mot4 di16'[00] ceD16CM' do16'[00] ceD16CM' ai8'[02] ceAI08A' ao4'[03] ceAO04V(I)' cnt2'[04] ceCN02E'",
            "ceCM01A [05] ceCM01A <cEIP> di16'[00] 16-00 (DI)' do16'[01] 00-16 (DO)' ai8'[--] cnAI08A' ao4'[--] cnAO04V'")]
        [InlineData(DevType.RTEX, "RTEX [0] WELREDEX-LX520 (RTEX) mot4", "RT_Slave [4] RTEX <RTEX> mot2 di16'[0] DIO16' do16'[0] DIO16' ai8'[1] AI04' ao4'[2] AO04'")]
        [InlineData(DevType.MLink2, "MLink2 [0] WELREDEX-LX530S (MLink2) mot4", "ML2_Slave [4] MLink2 <MLink2> mot2 di16'[0] DIO16' do16'[0] DIO16' ai8'[1] AI04' ao4'[2] AO04'")]
        [InlineData(DevType.MLink3, "MLink3 [0] WELREDEX-LX530 (MLink3) mot4", "ML3_Slave [4] MLink3 <MLink3> mot2 di16'[0] DIO16' do16'[0] DIO16' ai8'[1] AI04' ao4'[2] AO04'")]
        [InlineData(DevType.SSCNET3, "SSCNET3 [0] WELREDEX-LX540 (SSCNET3) mot4")]
        [InlineData(DevType.EtherCAT, "EtherCAT [0] WELREDEX-LX551 mot4 di16'[1002] Digital In' do16'[1002] Digital Out' ai4'[1003] Analog In' ao4'[1003] Analog Out'", "EtherCAT [1] WELREDEX-LX551 mot6 di16'Digital In' do12'Digital Out' cnt3'Counter'")]
        [InlineData(DevType.Soft_EtherCAT, "Soft_EtherCAT [0] Soft EtherCAT di16'[00]  ETS-DI16' do16'[01]  ETS-DO16'")]
        [InlineData(DevType.DAQ_SD, "DAQ_SD [0] WELREDEX-SD101 di16'[0] WELREDEX-SD101' do16'[0] WELREDEX-SD101' ai8'[0] WELREDEX-SD101' ao2'[0] WELREDEX-SD101' cnt2'[0] WELREDEX-SD101'")]
        [InlineData(DevType.DAQ_LX, "DAQ_LX1 [0] WELREDEX-LX101 di32'[0] WELREDEX-LX101' do32'[0] WELREDEX-LX101' ai8'[0] WELREDEX-LX101' ao2'[0] WELREDEX-LX101' cnt2'[0] WELREDEX-LX101'")]
        [InlineData(DevType.DAQ_DX, "DAQ_DX [0] WELREDEX-DX101 di16'[0] WELREDEX-DX101' do16'[0] WELREDEX-DX101' ai4'[0] WELREDEX-DX101' ao2'[0] WELREDEX-DX101' cnt2'[0] WELREDEX-DX101'")]
        [InlineData(DevType.CNet, "CNet [0] WELREDEX-LX412b (C-Net) di16'[0] 16-00 (DI)' do16'[1] 00-16 (DO)' ai8'[2] AI08A' ao4'[3] AO04V'")]
        public void Family_LoadsItsBoard(DevType type, params string[] devices)
        {
            Boards.Load(type);
            // Comparing whole arrays also checks that no extra device was loaded.
            Assert.Equal(devices, ZalmeRex.Devices.Select(Summary).ToArray());
            Assert.Empty(ZalmeRex.devLoadErrorList);
        }

        [Fact]
        public void All_LoadsEveryInstalledFamily()
        {
            Boards.Load(DevType.PCI_Pulse);
            LoadAll();
            // Twelve rows give eighteen devices: PCI_Pulse adds PCI_Pulse_ALL, EtherCAT adds a
            // second network, MLink2, MLink3 and RTEX each add a slave device, cEIP adds ceCM01A,
            // and DAQ_LX loads as DAQ_LX1. EtherCAT comes before MLink2 although its row comes
            // after it, so DeviceLoad, not the row order, sets the device order.
            Assert.Equal(new[] { DevType.PCI_Pulse, DevType.PCI_Pulse_ALL, DevType.EtherCAT, DevType.EtherCAT, DevType.MLink2, DevType.ML2_Slave, DevType.MLink3,
                DevType.ML3_Slave, DevType.RTEX, DevType.RT_Slave, DevType.SSCNET3, DevType.DAQ_LX1, DevType.DAQ_SD, DevType.DAQ_DX, DevType.CNet,
                DevType.cEIP, DevType.ceCM01A, DevType.Soft_EtherCAT }, ZalmeRex.Devices.Select(d => d.DeviceType).ToArray());
            // Reset set Device to null before the load, so this shows that DeviceLoad itself
            // selects the first loaded device.
            Assert.Same(ZalmeRex.Devices[0], ZalmeRex.Device);
            Assert.Empty(ZalmeRex.devLoadErrorList);
            // each DI list continues the numbering of the lists loaded before it
            Assert.Equal(Enumerable.Range(0, ZalmeRex.Devices.Sum(d => d.diList.Count)), ZalmeRex.Devices.SelectMany(d => d.diList).Select(x => x.indexOnIoType));
        }

        [Fact]
        public void AxisCountAndList_OfEveryMotionDevice()
        {
            Boards.Load(DevType.PCI_Pulse);
            LoadAll();
            int[] axes = null;
            foreach (Info_Dev dev in ZalmeRex.Devices.Where(d => d.HasMotion))
            {
                int i = ZalmeRex.Devices.IndexOf(dev), count = dev.Motion.AxisCount;   // 4, the EtherCAT CMC network 6
                // GnGetAxisCount and GetGetAxisList take the position in ZalmeRex.Devices, so i is
                // looked up by position rather than by device ID.
                Assert.Equal(count, ZalmeRex.GnGetAxisCount(i));
                // axes starts as null and is passed by ref, so the call must supply the array. It
                // returns the count and fills axes with 0 to count - 1.
                Assert.Equal(count, ZalmeRex.GetGetAxisList(i, ref axes));
                Assert.Equal(Enumerable.Range(0, count), axes);
            }
        }

        [Fact]
        public void SelectingDevice_RaisesEventAndSetsAxis()
        {
            Boards.Load(DevType.PCI_Pulse);
            LoadAll();
            Info_Dev first = ZalmeRex.Device, nemo = ZalmeRex.Devices[IndexOf(DevType.MLink3)], ecat = ZalmeRex.Devices[IndexOf(DevType.EtherCAT)];
            int raised = 0;
            EventHandler count = (s, e) => raised++;
            // The event is static, so the handler is removed in finally; otherwise it would go on
            // counting selections made by later tests.
            ZalmeRex.deviceNumberChangeEvent += count;
            try
            {
                // Selecting the MLink3 board raises the event once, keeps the former device in
                // Device_prv and points Axes.Axis at its first axis. The Item tables switch to the
                // _N set, with a four-entry axisIndex.
                ZalmeRex.Device = nemo;
                Assert.Equal(1, raised);
                Assert.Same(first, ZalmeRex.Device_prv);
                Assert.Same(nemo.Motion[0], Axes.Axis);
                Assert.Same(Item.homeMode_N, Item.homeMode);
                Assert.Equal(4, Item.axisIndex.Length);

                ZalmeRex.Device = ecat;
                // The second assignment of the same device does not raise the event, so the count
                // goes to 2 and not 3: only a change raises it.
                ZalmeRex.Device = ecat;
                Assert.Equal(2, raised);
                Assert.Same(ecat.Motion[0], Axes.Axis);
                Assert.Same(Item.syncType_E, Item.syncType);
                Assert.Same(Item.homeMode_E, Item.homeMode);

                // A device without motion leaves Axes.Axis at Axes.emptyAxis rather than at null.
                ZalmeRex.Device = ZalmeRex.Devices[IndexOf(DevType.DAQ_SD)];
                Assert.Equal(3, raised);
                Assert.Same(Axes.emptyAxis, Axes.Axis);
            }
            finally { ZalmeRex.deviceNumberChangeEvent -= count; }
        }

        [Theory]
        [InlineData(DevType.RTEX, 0x1F)]
        [InlineData(DevType.MLink2, 0x1F)]
        [InlineData(DevType.MLink3, 0x1F)]
        [InlineData(DevType.SSCNET3, 0x0F)]
        public void NemoAxisMapAndNodeInfo(DevType type, int mapMask)
        {
            Boards.Load(type);
            int mask = 0, errorCode = 0;
            // Index 0 is the board itself, because its slave device (node 4 in the Summary
            // strings) loads after it.
            Assert.True(ZalmeRex.GnGetAxisMapMask(0, ref mask, ref errorCode));
            Assert.Equal(mapMask, mask);

            var node = new NEMO_Def.SafeNativeMethods.SlaveInfo();
            // 0x1F >> 4 is 1, so the network families expect node 4 to answer; 0x0F >> 4 is 0, so
            // SSCNET3 does not.
            bool hasSlave = mapMask >> 4 != 0;   // SSCNET3 answers "not supported"
            Assert.Equal(hasSlave, ZalmeRex.GnGetNodeInfo(0, 4, ref node, ref errorCode));
            // On failure, node keeps its constructed values, so its type and module count stay 0.
            Assert.Equal(hasSlave ? (ushort)Item.NodeMaster.SAME_WELREDEX : 0, node.nSlaveType);
            Assert.Equal(hasSlave ? 4 : 0, node.nNumModule);
        }

        [Theory]
        [InlineData(DevType.RTEX)]
        [InlineData(DevType.MLink2)]
        [InlineData(DevType.MLink3)]
        [InlineData(DevType.SSCNET3)]
        public void NemoResets(DevType type)
        {
            Info_Dev dev = Boards.Load(type);
            int errorCode = 0, state = 0;
            Assert.True(ZalmeRex.GnResetDevice(0, ref errorCode));
            Assert.True(ZalmeRex.GnResetComm(0, ref errorCode));

            // AdvFwUpdateMode(1) returns 0 and moves the system state to 1. GnResetFW with mode 1
            // brings the state back to 0, which the second read checks.
            Assert.Equal(0, dev.Motion.AdvFwUpdateMode(1));
            dev.Motion.AdvFwGetSystemState(ref state);
            Assert.Equal(1, state);
            Assert.True(ZalmeRex.GnResetFW(0, 1, ref errorCode));
            dev.Motion.AdvFwGetSystemState(ref state);
            Assert.Equal(0, state);
        }

        [Theory]
        [InlineData(DevType.PCI_Pulse, 0)]   // cmmGnGetEmergency reports no stop mode
        [InlineData(DevType.cEIP, 0)]
        [InlineData(DevType.RTEX, 1)]
        [InlineData(DevType.MLink2, 1)]
        [InlineData(DevType.MLink3, 1)]
        [InlineData(DevType.SSCNET3, 1)]
        [InlineData(DevType.EtherCAT, 1)]
        public void Emergency_SetThenGet(DevType type, int decelReadBack)
        {
            Boards.Load(type);
            int errorCode = 0, isDecelStop = 0;
            try
            {
                // The stop is set with the deceleration argument 1. Reading it back gives
                // isDecelStop 1 on the network and EtherCAT boards, but 0 on PCI_Pulse and cEIP.
                Assert.True(ZalmeRex.GnSetEmergency(0, true, 1, ref errorCode));
                Assert.True(ZalmeRex.GnGetEmergency(0, ref isDecelStop, ref errorCode));
                Assert.Equal(decelReadBack, isDecelStop);
            }
            finally { Assert.True(ZalmeRex.GnSetEmergency(0, false, 0, ref errorCode)); }
            // After the release, GnGetEmergency returns false, so its result reports whether the
            // stop is set and not only whether the call worked.
            Assert.False(ZalmeRex.GnGetEmergency(0, ref isDecelStop, ref errorCode));
        }

        [Fact]
        public void UnloadDevice_UnloadsEveryBoard()
        {
            Boards.Load(DevType.PCI_Pulse);
            LoadAll();
            IntPtr lx = ZalmeRex.Devices[IndexOf(DevType.DAQ_LX1)].DeviceHandle, sd = ZalmeRex.Devices[IndexOf(DevType.DAQ_SD)].DeviceHandle;
            // A write through the LX handle returns 0 while the board is loaded, which sets the
            // baseline for the -1 after the unload.
            Assert.Equal(0, LX.SafeNativeMethods.COMILX_DO_PutOne(lx, 0, 0));
            int errorCode = 0;
            Assert.True(ZalmeRex.UnloadDevice(ref errorCode));

            bool dxLoaded = true;
            // dxLoaded starts as true, so a false can only come from the call.
            DX.SafeNativeMethods.DX_GnIsDevLoaded(ref dxLoaded);
            Assert.False(dxLoaded);
            Assert.Equal(-1, LX.SafeNativeMethods.COMILX_DO_PutOne(lx, 0, 0));   // a board unloaded refuses its handle
            Assert.Equal(-1, CPSD.SafeNativeMethods.WELREDEX_DO_PutOne(sd, 0, 0));
        }

        [Fact]
        public void TypeNotInstalled_ReturnsFalse_DaemonTypesReportIt()
        {
            Boards.Load(DevType.PCI_Pulse);
            Boards.Reset();
            // Only the PCI_Pulse row is installed, so every type requested below is absent.
            ZalmeRex.installedDevList = new List<string[]> { Boards.Rows[DevType.PCI_Pulse] };
            // Each call returns false and loads nothing. Only cEIP and Soft_EtherCAT record an
            // error, DAEMON_NOT_RUNNING; RTEX and DAQ_SD add nothing to the list.
            foreach (DevType type in new[] { DevType.RTEX, DevType.DAQ_SD, DevType.cEIP, DevType.Soft_EtherCAT })
                Assert.False(ZalmeRex.DeviceLoad(type));
            Assert.Empty(ZalmeRex.Devices);
            Assert.Equal(new[] { "cEIP DAEMON_NOT_RUNNING", "Soft_EtherCAT DAEMON_NOT_RUNNING" },
                ZalmeRex.devLoadErrorList.Select(e => $"{e.devType} {e.errorCode}"));
        }

        /// <summary>Loads ALL from a copy of ElvaVia.dll in a folder without the stand-in libraries, in its own AppDomain
        /// (Mono keeps a library once loaded, so the test process itself can no longer miss it).</summary>
        public class LoaderWithoutSdk : MarshalByRefObject
        {
            /// <summary>
            /// Runs in the other AppDomain and therefore works on that domain's own static
            /// ZalmeRex. Because the class derives from MarshalByRefObject, the caller reaches it
            /// through a proxy, and only the string array crosses back.
            /// </summary>
            public string[] LoadAll(List<string[]> rows)
            {
                ZalmeRex.installedDevList = rows;
                ZalmeRex.DeviceLoad();
                // Errors come first, then device names. With no libraries, the expected result is
                // twelve errors and no names.
                return ZalmeRex.devLoadErrorList.Select(e => $"{e.devType} {e.errorCode}").Concat(ZalmeRex.Devices.Select(d => d.Name)).ToArray();
            }
        }

        [Fact]
        public void MissingLibrary_EndsAsDllNotFound()
        {
            Boards.Load(DevType.PCI_Pulse);
            // The process ID keeps this folder apart from the folders of other test processes
            // running at the same time.
            string dir = Path.Combine(Path.GetTempPath(), "ElvaVia.NoSdk." + System.Diagnostics.Process.GetCurrentProcess().Id);
            Directory.CreateDirectory(dir);
            // Only the two managed assemblies are copied, so the native libraries they call cannot
            // be found from that folder.
            foreach (string file in new[] { typeof(ZalmeRex).Assembly.Location, typeof(LoaderWithoutSdk).Assembly.Location })
                File.Copy(file, Path.Combine(dir, Path.GetFileName(file)), true);
            // ApplicationBase makes the new domain resolve assemblies from dir.
            AppDomain domain = AppDomain.CreateDomain("NoSdk", null, new AppDomainSetup { ApplicationBase = dir });
            try
            {
                var loader = (LoaderWithoutSdk)domain.CreateInstanceAndUnwrap(typeof(LoaderWithoutSdk).Assembly.FullName, typeof(LoaderWithoutSdk).FullName);
                // The errors follow DeviceLoad's family order (EtherCAT before MLink2), and DAQ_LX
                // appears under its row name, not as DAQ_LX1.
                Assert.Equal(new[] { "PCI_Pulse", "EtherCAT", "MLink2", "MLink3", "RTEX", "SSCNET3", "DAQ_LX", "DAQ_SD", "DAQ_DX", "CNet", "cEIP", "Soft_EtherCAT" }
                    .Select(t => t + " DLL_NOT_FOUND"), loader.LoadAll(Boards.Rows.Values.ToList()));
            }
            finally
            {
                AppDomain.Unload(domain);
                Directory.Delete(dir, true);
            }
        }
    }
}
