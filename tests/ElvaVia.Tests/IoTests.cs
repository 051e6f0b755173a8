/*
 * Each test loads a board family with Boards.Load, takes the device that carries the wanted I/O
 * list and drives it two ways: through ZalmeRex calls addressed by device index, node or axis, and
 * global channel, and through the channel objects of its DevInfo_IO lists. The test then checks
 * that both ways agree. Outputs are verified through the input of the same channel, which reads
 * back what the output wrote. Settings shared by later tests (AI mode, AI range, DIO mode, value
 * type, event handlers) are put back in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElvaVia.IO;
using Xunit;

namespace ElvaVia.Tests
{
    /// <summary>
    /// Digital and analog I/O, counters and pulse generators on the stand-in boards (stubs/), through the static
    /// ZalmeRex calls and the ElvaVia.IO channel classes. The stand-ins keep their state for the whole run, so every
    /// test writes a value that differs from what it reads first.
    /// </summary>
    public class IoTests
    {
        /// <summary>Loads the family's board; returns the device that carries the I/O list (for NEMO the slave node).</summary>
        static Info_Dev IoDevice(DevType type, Func<Info_Dev, List<DevInfo_IO>> list)
        {
            // Loading has to come first because it fills ZalmeRex.Devices, which the search below
            // scans.
            Info_Dev dev = Boards.Load(type);
            // The first device of any loaded board whose selected list is non-empty is returned.
            // When no device has one, the loaded board itself is returned and its list may be
            // empty.
            return ZalmeRex.Devices.FirstOrDefault(d => list(d).Count > 0) ?? dev;
        }

        [Theory]
        [InlineData(DevType.PCI_Pulse)]
        [InlineData(DevType.cEIP)]
        [InlineData(DevType.RTEX)]
        [InlineData(DevType.MLink2)]
        [InlineData(DevType.MLink3)]
        [InlineData(DevType.EtherCAT)]
        [InlineData(DevType.Soft_EtherCAT)]
        [InlineData(DevType.DAQ_SD)]
        [InlineData(DevType.DAQ_LX)]
        [InlineData(DevType.DAQ_DX)]
        [InlineData(DevType.CNet)]
        public void Do_IsReadBack_AndTheDiOfTheSameChannelMirrorsIt(DevType type)
        {
            Info_Dev dev = IoDevice(type, d => d.doList);
            // Soft EtherCAT: its DI16 / DO16 slaves on global channels 0..15
            DevInfo_IO doIo = dev.doList.FirstOrDefault(), diIo = dev.diList.FirstOrDefault();
            // With no DO list, node and offset fall back to 0, so the calls address global
            // channels from 0. doIo stays null and the channel-object part below is skipped.
            int idx = dev.DeviceIndex, node = doIo?.axisID ?? 0, off = doIo?.chOffset ?? 0, err = 0;

            // Inverting the current 16 bits and masking gives a pattern that differs in every bit
            // from the present state, e.g. 0x00F0 becomes 0xFF0F.
            ulong pattern = ~ZalmeRex.DoGetMulti(idx, node, off, 16, ref err) & 0xFFFF;
            Assert.True(ZalmeRex.DoPutMulti(idx, node, off, 16, pattern, ref err));
            Assert.Equal(pattern, ZalmeRex.DoGetMulti(idx, node, off, 16, ref err));
            Assert.Equal(pattern, ZalmeRex.DiGetMulti(idx, node, off, 16, ref err));

            // state is the opposite of bit 1 of the pattern just written, so writing channel off +
            // 1 is a real change.
            bool state = (pattern & 2) == 0;
            Assert.True(ZalmeRex.DoPutOne(idx, node, off + 1, state, ref err));
            Assert.Equal(state, ZalmeRex.DoGetOne(idx, node, off + 1, ref err));
            Assert.Equal(state, ZalmeRex.DiGetOne(idx, node, off + 1, ref err));
            Assert.Equal(0, err);
            if (doIo == null) return;

            var chDo = (ChInfo_DO)doIo.chList[2];
            // The DI is matched by global Channel rather than by list position.
            var chDi = diIo.chList.Cast<ChInfo_DI>().First(c => c.Channel == chDo.Channel);
            state = !chDo.State;
            chDo.State = state;
            Assert.Equal(state, chDo.State);
            Assert.Equal(state, chDi.State);
        }

        [Fact]
        public void EtherCat_SlaveLocalChannels_AndTheDriverDoOfAnAxis()
        {
            // EtherCAT is addressed two ways: by slave physAddr with channels local to that slave
            // (the _L calls), and by axis number with the driver DO bits.
            Info_Dev dev = Boards.Load(DevType.EtherCAT);
            DevInfo_IO doIo = dev.doList[0], diIo = dev.diList[0];
            int idx = dev.DeviceIndex, err = 0;

            // local channels of the I/O slave, addressed by its physical address
            ulong pattern = ~ZalmeRex.DoGetMulti_L(idx, doIo.physAddr, 0, 8, ref err) & 0xFF;
            // The _L calls take the slave's physical address and count channels from 0 within that
            // slave. Only 8 channels are used, so the pattern is masked to 0xFF.
            Assert.True(ZalmeRex.DoPutMulti_L(idx, doIo.physAddr, 0, 8, pattern, ref err));
            Assert.Equal(pattern, ZalmeRex.DoGetMulti_L(idx, doIo.physAddr, 0, 8, ref err));
            Assert.Equal(pattern, ZalmeRex.DiGetMulti_L(idx, diIo.physAddr, 0, 8, ref err));
            var chDo = (ChInfo_DO)doIo.chList[3];
            var chDi = (ChInfo_DI)diIo.chList[3];
            bool state = !chDo.State_L;
            // State_L goes through the same local addressing, and the DI at local channel 3 then
            // shows the new state.
            chDo.State_L = state;
            Assert.Equal(state, ZalmeRex.DoGetOne_L(idx, doIo.physAddr, 3, ref err));
            Assert.Equal(state, chDi.State_L);
            Assert.Equal(state, ZalmeRex.DiGetOne_L(idx, diIo.physAddr, 3, ref err));

            // the driver DO of axis 2 (nodeID = axis), its state and its logic bit
            ulong mask = ~ZalmeRex.DoGetMulti(idx, 2, 0, 32, ref err) & 0xFF;
            // 32 bits are read, but the mask keeps only the low 8, so every bit above 7 is written
            // as 0.
            Assert.True(ZalmeRex.DoPutMulti(idx, 2, 0, 32, mask, ref err));
            Assert.Equal(mask, ZalmeRex.DoGetMulti(idx, 2, 0, 32, ref err));
            // Bit 5 (0x20) of the mask decides the opposite state written next.
            state = (mask & 0x20) == 0;
            Assert.True(ZalmeRex.DoPutOne(idx, 2, 5, state, ref err));
            Assert.Equal(state, ZalmeRex.DoGetOne(idx, 2, 5, ref err));
            // The logic bit is separate from the output state. Flipping it and reading it back
            // shows it is stored per bit.
            bool logic = !ZalmeRex.DoGetLogicOne(idx, 2, 5, ref err);
            Assert.True(ZalmeRex.DoSetLogicOne(idx, 2, 5, logic, ref err));
            Assert.Equal(logic, ZalmeRex.DoGetLogicOne(idx, 2, 5, ref err));
            Assert.Equal(0, err);
        }

        [Fact]
        public void EtherCatCmcDo_ChannelsSetOneAfterAnother_KeepEachOther()
        {
            Boards.Load(DevType.EtherCAT);
            // Single throws unless exactly one DO list of type EtherCAT_CMC exists across all
            // loaded devices.
            DevInfo_IO doIo = ZalmeRex.Devices.SelectMany(d => d.doList).Single(x => x.devType == DevType.EtherCAT_CMC);
            ChInfo_DO ch1 = (ChInfo_DO)doIo.chList[1], ch2 = (ChInfo_DO)doIo.chList[2];
            bool s1 = !ch1.State, s2 = !ch2.State;
            ch1.State = s1;
            ch2.State = s2;     // both channels live in the slave's one output word
            // Both states are compared after the second write. This shows that writing channel 2
            // kept channel 1's new bit rather than replacing the whole word.
            Assert.Equal((s1, s2), (ch1.State, ch2.State));
        }

        [Theory]
        [InlineData(DevType.PCI_Pulse)]
        [InlineData(DevType.cEIP)]
        [InlineData(DevType.RTEX)]
        [InlineData(DevType.MLink2)]
        [InlineData(DevType.MLink3)]
        [InlineData(DevType.CNet)]
        public void LogicLevels_AreKeptPerChannel(DevType type)
        {
            Info_Dev dev = IoDevice(type, d => d.doList);
            var chDo = (ChInfo_DO)dev.doList[0].chList[4];
            var chDi = (ChInfo_DI)dev.diList[0].chList[5];
            int err = 0;

            bool doLogic = !chDo.Logic, diLogic = !chDi.Logic;
            chDo.Logic = doLogic;
            chDi.Logic = diLogic;
            Assert.Equal(doLogic, chDo.Logic);
            Assert.Equal(diLogic, chDi.Logic);
            // The ZalmeRex calls take the list's axisID as node and the channel's global number,
            // and they report the same logic the channel objects hold.
            Assert.Equal(doLogic, ZalmeRex.DoGetLogicOne(dev.DeviceIndex, dev.doList[0].axisID, chDo.Channel, ref err));
            Assert.Equal(diLogic, ZalmeRex.DiGetLogicOne(dev.DeviceIndex, dev.diList[0].axisID, chDi.Channel, ref err));
            // The GetLogic text ends in "Logic B" when Logic is true and in "Logic A" when it is
            // false.
            Assert.EndsWith(doLogic ? "Logic B" : "Logic A", chDo.GetLogic());
        }

        [Theory]
        [InlineData(DevType.cEIP)]
        [InlineData(DevType.RTEX)]
        [InlineData(DevType.MLink2)]
        [InlineData(DevType.MLink3)]
        public void DioMode_IsStored_AndEachChangeRaisesDioModeChangeEvent(DevType type)
        {
            Info_Dev dev = IoDevice(type, d => d.doList);
            var ch = (ChInfo_DO)dev.doList[0].chList[6];
            int err = 0;
            var seen = new List<DioModeChangeEventArgs>();
            DioModeChangeHandler handler = (sender, e) => seen.Add(e);
            // The event is static, so the handler is removed in finally. Otherwise it would keep
            // collecting events raised by other tests.
            ZalmeRex.DioModeChangeEvent += handler;
            try
            {
                // 1 - before switches between 0 and 1.
                int before = ch.DioMode, mode = 1 - before;
                ch.DioMode = mode;
                Assert.Equal(mode, ch.DioMode);
                ch.DioMode = mode;   // the same mode again is not sent
                // Only the first of the two equal assignments raised an event.
                Assert.Single(seen);
                // The event's isDo field is compared with the new mode value.
                Assert.Equal(new[] { dev.DeviceIndex, ch.Channel, mode }, new[] { seen[0].deviceIndex, seen[0].globalCh, seen[0].isDo });
                ch.DioMode = before;
                Assert.Equal(before, ZalmeRex.GetDioMode(dev.DeviceIndex, dev.doList[0].axisID, ch.Channel, ref err));
                // This change bypasses ch. Assigning before again must still reach the device,
                // which a property comparing against its own last written value would skip.
                ZalmeRex.SetDioMode(dev.DeviceIndex, dev.doList[0].axisID, ch.Channel, mode, ref err);   // changed elsewhere
                ch.DioMode = before;
                Assert.Equal(before, ZalmeRex.GetDioMode(dev.DeviceIndex, dev.doList[0].axisID, ch.Channel, ref err));
            }
            finally { ZalmeRex.DioModeChangeEvent -= handler; }
        }

        [Theory]
        [InlineData(DevType.DAQ_SD)]
        [InlineData(DevType.DAQ_LX)]
        public void DioUsage_IsStored_AndRaisesDioUsageChangeEvent(DevType type)
        {
            Info_Dev dev = Boards.Load(type);
            DevInfo_IO io = dev.doList[0];
            var seen = new List<DioUsageChangeEventArgs>();
            DioUsageChangeHandler handler = (sender, e) => seen.Add(e);
            ZalmeRex.DioUsageChangeEvent += handler;
            try
            {
                // before + 1 always differs from the stored usage, so exactly one event is
                // expected.
                int before = io.DioUsage, usage = before + 1;
                io.DioUsage = usage;
                Assert.Equal(usage, ZalmeRex.GetDioUsage(dev.DeviceIndex));
                // Single throws unless exactly one event arrived for the one change.
                Assert.Equal(new[] { dev.DeviceIndex, usage }, new[] { seen.Single().deviceIndex, seen.Single().dioUsage });
                io.DioUsage = before;
                Assert.Equal(before, io.DioUsage);
            }
            finally { ZalmeRex.DioUsageChangeEvent -= handler; }
        }

        [Theory]
        [InlineData(DevType.cEIP)]
        [InlineData(DevType.RTEX)]
        [InlineData(DevType.MLink2)]
        [InlineData(DevType.MLink3)]
        [InlineData(DevType.DAQ_SD)]
        [InlineData(DevType.DAQ_LX)]
        [InlineData(DevType.DAQ_DX)]
        public void AoVolt_IsReadBackByTheAiOfTheSameChannel(DevType type)
        {
            Info_Dev dev = IoDevice(type, d => d.aoList);
            int idx = dev.DeviceIndex, ch = dev.aoList[0].chOffset + 1, err = 0;
            // The AO read-back is compared exactly, while the AI value is compared only to 6
            // decimal places.
            double volt = ZalmeRex.GetAiValue(idx, ch) == 0.75 ? 0.5 : 0.75;   // inside every AI range
            ZalmeRex.SetAoVolt(idx, ch, volt, ref err);
            Assert.Equal(volt, ZalmeRex.GetAoVolt(idx, ch, ref err));
            Assert.Equal(volt, ZalmeRex.GetAiValue(idx, ch), 6);
        }

        [Theory]
        [InlineData(DevType.cEIP)]
        [InlineData(DevType.RTEX)]
        [InlineData(DevType.MLink2)]
        [InlineData(DevType.MLink3)]
        public void AoCurrentAndDigit_AreReadBackByAnAiInThatMode(DevType type)
        {
            Info_Dev dev = IoDevice(type, d => d.aoList);
            // Channel 2 is used both as the global AO/AI channel and as the index into the AI
            // list, so these devices' AI lists are taken to start at channel 0.
            int idx = dev.DeviceIndex, ch = 2, err = 0;
            var ai = (ChInfo_AI)dev.aiList[0].chList[ch];
            try
            {
                // The AI mode is set before the first read, so the value compared against 12.5 is
                // already in the current mode.
                ai.aioMode = Item.AioMode.Current;
                double current = ZalmeRex.GetAiValue(idx, ch) == 12.5 ? 7.5 : 12.5;
                ZalmeRex.SetAoCurrent(idx, ch, current, ref err);
                Assert.Equal(current, ZalmeRex.GetAoCurrent(idx, ch, ref err));
                Assert.Equal(current, ZalmeRex.GetAiValue(idx, ch));

                ai.aioMode = Item.AioMode.Digit;
                // One more than what the AI reads now, so the write always changes the value.
                int digit = (int)ZalmeRex.GetAiValue(idx, ch) + 1;
                ZalmeRex.SetAoDigit(idx, ch, digit, ref err);
                Assert.Equal(digit, ZalmeRex.GetAoDigit(idx, ch, ref err));
                Assert.Equal(digit, ZalmeRex.GetAiValue(idx, ch));
            }
            finally { ai.aioMode = Item.AioMode.Volt; }
        }

        [Theory]
        [InlineData(DevType.cEIP)]
        [InlineData(DevType.RTEX)]
        [InlineData(DevType.MLink2)]
        [InlineData(DevType.MLink3)]
        [InlineData(DevType.DAQ_DX)]
        public void AiRangeMode_IsStored(DevType type)
        {
            Info_Dev dev = IoDevice(type, d => d.aiList);
            int idx = dev.DeviceIndex, ch = 3;
            // Alternates between ranges 1 and 2 depending on the stored one.
            int mode = ZalmeRex.GetAiRangeMode(idx, ch) == 2 ? 1 : 2;
            ZalmeRex.SetAiRangeMode(idx, ch, mode);
            Assert.Equal(mode, ZalmeRex.GetAiRangeMode(idx, ch));
        }

        [Theory]
        [InlineData(DevType.DAQ_SD)]
        [InlineData(DevType.DAQ_LX)]
        public void DaqAiRange_IsReadBack_AndLimitsWhatTheAiReads(DevType type)
        {
            Info_Dev dev = Boards.Load(type);
            int idx = dev.DeviceIndex, ch = 0, err = 0;
            try
            {
                ZalmeRex.SetAiRangeMode(idx, ch, 3);   // 0..10 V
                Assert.Equal(3, ZalmeRex.GetAiRangeMode(idx, ch));
                ZalmeRex.SetAoVolt(idx, ch, -2.5, ref err);
                // -2.5 V lies below the 0..10 V range and is read as 0, the range's lower end.
                Assert.Equal(0, ZalmeRex.GetAiValue(idx, ch));
                ZalmeRex.SetAoVolt(idx, ch, 2.5, ref err);
                Assert.Equal(2.5, ZalmeRex.GetAiValue(idx, ch));
            }
            finally { ZalmeRex.SetAiRangeMode(idx, ch, 7); }   // -10..10 V again
        }

        [Theory]
        [InlineData(DevType.cEIP, true)]
        [InlineData(DevType.DAQ_SD, false)]
        [InlineData(DevType.DAQ_LX, false)]
        [InlineData(DevType.DAQ_DX, true)]
        public void Counter_CountsTheEdgesOfItsInput_AndIsCleared(DevType type, bool hasFilter)
        {
            // the stand-in wires counter n to the DO of channel n
            Info_Dev dev = Boards.Load(type);
            var cnt = (ChInfo_CNT)dev.cntList[0].chList[1];
            int idx = dev.DeviceIndex, ch = cnt.Channel, err = 0;
            // The DO is set low before clearing, so the three high-low pulses below give exactly
            // three rising edges and no stray one.
            cnt.EdgeMode = Item.Edge.Rising;
            ZalmeRex.DoPutOne(idx, ch, false, ref err);
            // Assigning 0 clears the count.
            cnt.CntValue = 0;
            Assert.Equal(0u, cnt.CntValue);
            for (int i = 0; i < 3; i++)
            {
                ZalmeRex.DoPutOne(idx, ch, true, ref err);
                ZalmeRex.DoPutOne(idx, ch, false, ref err);
            }
            Assert.Equal(3u, cnt.CntValue);
            cnt.CntValue = 0;
            Assert.Equal(0u, cnt.CntValue);
            if (!hasFilter) return;

            // The filter frequency is only checked on the families that have one, and + 1000
            // guarantees a change.
            int freq = cnt.FilterFreq + 1000;
            cnt.FilterFreq = freq;
            Assert.Equal(freq, cnt.FilterFreq);
        }

        [Fact]
        public void CeipCounterEdgeMode_ChoosesTheEdgeThatCounts()
        {
            Info_Dev dev = Boards.Load(DevType.cEIP);
            var cnt = (ChInfo_CNT)dev.cntList[0].chList[0];
            int idx = dev.DeviceIndex, ch = cnt.Channel, err = 0;
            // The input is brought low and the counter cleared, so counting starts from a known
            // level.
            ZalmeRex.DoPutOne(idx, ch, false, ref err);
            cnt.CntValue = 0;

            cnt.EdgeMode = Item.Edge.Falling;
            Assert.Equal(Item.Edge.Falling, cnt.EdgeMode);
            ZalmeRex.DoPutOne(idx, ch, true, ref err);
            // With Falling, the low-to-high change does not count.
            Assert.Equal(0u, cnt.CntValue);
            ZalmeRex.DoPutOne(idx, ch, false, ref err);
            Assert.Equal(1u, cnt.CntValue);

            cnt.EdgeMode = Item.Edge.Rising;
            ZalmeRex.DoPutOne(idx, ch, true, ref err);
            // After switching to Rising, the next low-to-high change counts, so the total is 2
            // (one falling edge and one rising edge).
            Assert.Equal(2u, cnt.CntValue);
            Assert.Equal(0u, cnt.OverflowFlag);
        }

        [Fact]
        public void DxPulseGenerator_IsLoaded_AndEachChannelReportsItsFrequency_InverseAndRunState()
        {
            Info_Dev dev = Boards.Load(DevType.DAQ_DX);
            // The raw handle lets the test configure each pulse generator through the native calls
            // and then read what the ChInfo_PG objects report.
            IntPtr h = dev.DeviceHandle;
            Assert.Equal(2, dev.pgList[0].chList.Count);
            foreach (ChInfo_PG pg in dev.pgList[0].chList)
            {
                int ch = pg.Channel;
                // 1000.0 * (ch + 1) gives 1000 for channel 0 and 2000 for channel 1, so each
                // object must report its own channel's frequency.
                DX.SafeNativeMethods.DX_PgSetConfig(h, ch, 1000.0 * (ch + 1), 40, 0);
                Assert.Equal(1000.0 * (ch + 1), pg.ActualFrequency);
                DX.SafeNativeMethods.DX_PgStop(h, ch);
                Assert.False(pg.IsActive);
                DX.SafeNativeMethods.DX_PgStart(h, ch);
                Assert.True(pg.IsActive);
                // The channel is stopped again, so the generator is left stopped for later tests.
                DX.SafeNativeMethods.DX_PgStop(h, ch);

                // 1 - Inverse switches between 0 and 1.
                int inverse = 1 - pg.Inverse;
                pg.Inverse = inverse;
                Assert.Equal(inverse, pg.Inverse);
            }
        }

        [Fact]
        public void ChannelNames_FollowTheDisplayTypeOfTheirModule()
        {
            // a user module over DIO channels 16..31 of the LX board; channel 26 is its local channel 10
            Info_Dev dev = Boards.Load(DevType.DAQ_LX);
            // The list index and the numbers shown relate as follows: index 10 is global 26 (16 +
            // 10), local 10 and custom 110 (startChNo 100 + 10). In hex these are 1A, A and 6E.
            var di = new DevInfo_IO(dev, 16, 16, Item.IoType.DI) { startChNo = 100 };
            var dout = new DevInfo_IO(dev, 16, 16, Item.IoType.DO) { startChNo = 100 };
            var chDi = (ChInfo_DI)di.chList[10];
            var chDo = (ChInfo_DO)dout.chList[10];
            var expected = new Dictionary<Item.IoChannelDisplayType, string>
            {
                { Item.IoChannelDisplayType.Custom, "26" },
                { Item.IoChannelDisplayType.Dec_Global, "26" },
                { Item.IoChannelDisplayType.Dec_Local, "10" },
                { Item.IoChannelDisplayType.Dec_CustomCh, "110" },
                { Item.IoChannelDisplayType.Hex_Global, "1A" },
                { Item.IoChannelDisplayType.Hex_Local, "A" },
                { Item.IoChannelDisplayType.Hex_CustomCh, "6E" },
            };
            foreach (var kv in expected)
            {
                di.displayType = dout.displayType = kv.Key;
                Assert.Equal("DI " + kv.Value, chDi.Name);
                Assert.Equal("DO " + kv.Value, chDo.Name);
                // GetLogic starts with the channel's name followed by a CRLF.
                Assert.StartsWith("DI " + kv.Value + "\r\n", chDi.GetLogic());
            }
            di.displayType = dout.displayType = Item.IoChannelDisplayType.Custom;
            // Under Custom, an assigned name replaces the channel number.
            chDi.Name = "Door closed";
            chDo.Name = "Lamp";
            Assert.Equal(new[] { "Door closed", "Lamp" }, new[] { chDi.Name, chDo.Name });
            dout.ioProperty |= IoProperty.DriverDO;
            // With the DriverDO flag, GetLogic gives "Bit" and the global channel instead of the
            // name and logic text.
            Assert.Equal("Bit 26", chDo.GetLogic());
        }

        [Fact]
        public void Errors_AreReported_AndChangeNothing()
        {
            // a DO channel the board lacks: the SDK's error comes back
            Info_Dev dx = Boards.Load(DevType.DAQ_DX);
            int err = 0;
            // Channel 40 fails with false and a non-zero err.
            Assert.False(ZalmeRex.DoPutOne(dx.DeviceIndex, 40, true, ref err));
            Assert.NotEqual(0, err);
            // an analog channel outside every DevInfo_IO of the device: the lookup has no guard
            Assert.Throws<NullReferenceException>(() => ZalmeRex.GetAiValue(dx.DeviceIndex, 99));

            // an EtherCAT slave address with no slave behind it
            Info_Dev ecat = Boards.Load(DevType.EtherCAT);
            err = 0;
            // Returns false for an address with no slave.
            Assert.False(ZalmeRex.DoPutOne_L(ecat.DeviceIndex, 0x7777, 0, true, ref err));

            // a DIO mode the slave rejects: false, and no DioModeChangeEvent
            Info_Dev slave = IoDevice(DevType.RTEX, d => d.doList);
            int seen = 0;
            DioModeChangeHandler handler = (sender, e) => seen++;
            ZalmeRex.DioModeChangeEvent += handler;
            try
            {
                err = 0;
                // Channel 40 is refused by the slave: the call returns false and raises no event.
                Assert.False(ZalmeRex.SetDioMode(slave.DeviceIndex, slave.doList[0].axisID, 40, 1, ref err));
                Assert.Equal(0, seen);
            }
            finally { ZalmeRex.DioModeChangeEvent -= handler; }
        }
    }
}
