using System.Linq;
using ElvaVia.IO;
using Xunit;

namespace ElvaVia.Tests
{
    /// <summary>
    /// Analog I/O of the C-Net slaves, of the CNet master module of a cEIP node (ceCM01A) and of the EtherCAT analog
    /// slave, and the DIO of the ceCM01A: through the static ZalmeRex calls and the ElvaVia.IO channel classes on the
    /// stand-in boards (stubs/), where each AI reads the AO of the same channel. The stand-ins keep their state for the
    /// whole run, so every test writes a value that differs from what it reads first.
    /// </summary>
    public class IoModuleTests
    {
        /// <summary>Loads a family's board; returns its device of the given type (a cEIP node's CNet master: ceCM01A).</summary>
        static Info_Dev Module(DevType board, DevType device)
        {
            // First throws when the loaded board has no device of the asked type, so a wrong board
            // and device pair fails here rather than in a later lookup.
            Boards.Load(board);
            return ZalmeRex.Devices.First(d => d.DeviceType == device);
        }

        [Theory]
        [InlineData(DevType.CNet, DevType.CNet)]
        [InlineData(DevType.cEIP, DevType.ceCM01A)]
        public void AoInEachMode_IsReadBackByTheAiOfTheSameChannel(DevType board, DevType device)
        {
            Info_Dev dev = Module(board, device);
            // ch is a global channel number: the third channel of the first AO module.
            int idx = dev.DeviceIndex, ch = dev.aoList[0].chOffset + 2, err = 0;
            // The AI list is indexed by local position, so the AI module's offset is subtracted
            // from the global channel. With an offset of 8, channel 10 is entry 2. This relies on
            // the first AI module covering the same global channel as the AO.
            var ai = (ChInfo_AI)dev.aiList[0].chList[ch - dev.aiList[0].chOffset];
            // The finally puts the AI back in volt mode, because the board keeps the mode for the
            // rest of the run and other tests read volts.
            try
            {
                // The value written always differs from the one read first, so a value left over
                // from an earlier test cannot pass. If the AI reads 2.5, then 1.25 is written.
                double volt = ZalmeRex.GetAiValue(idx, ch) == 2.5 ? 1.25 : 2.5;
                ZalmeRex.SetAoVolt(idx, ch, volt, ref err);
                Assert.Equal(volt, ZalmeRex.GetAoVolt(idx, ch, ref err));
                Assert.Equal(volt, ZalmeRex.GetAiValue(idx, ch));

                // The mode is set on the AI channel object and changes what GetAiValue reports, so
                // it is switched before the reading that picks the current.
                ai.aioMode = Item.AioMode.Current;
                double current = ZalmeRex.GetAiValue(idx, ch) == 12.5 ? 7.5 : 12.5;
                ZalmeRex.SetAoCurrent(idx, ch, current, ref err);
                Assert.Equal(current, ZalmeRex.GetAoCurrent(idx, ch, ref err));
                Assert.Equal(current, ZalmeRex.GetAiValue(idx, ch));

                ai.aioMode = Item.AioMode.Digit;
                // Adding one to the reading always gives a digit that differs from it.
                int digit = (int)ZalmeRex.GetAiValue(idx, ch) + 1;
                ZalmeRex.SetAoDigit(idx, ch, digit, ref err);
                Assert.Equal(digit, ZalmeRex.GetAoDigit(idx, ch, ref err));
                Assert.Equal(digit, ZalmeRex.GetAiValue(idx, ch));
                // err is shared by every call above and is checked only once, here.
                Assert.Equal(0, err);
            }
            finally { ai.aioMode = Item.AioMode.Volt; }
        }

        [Theory]
        [InlineData(DevType.CNet, DevType.CNet)]
        [InlineData(DevType.cEIP, DevType.ceCM01A)]
        public void AiRangeMode_IsStored(DevType board, DevType device)
        {
            Info_Dev dev = Module(board, device);
            int idx = dev.DeviceIndex, ch = dev.aiList[0].chOffset + 5;
            // Toggles between ranges 1 and 2, so the stored mode always changes.
            int mode = ZalmeRex.GetAiRangeMode(idx, ch) == 2 ? 1 : 2;
            ZalmeRex.SetAiRangeMode(idx, ch, mode);
            Assert.Equal(mode, ZalmeRex.GetAiRangeMode(idx, ch));
        }

        [Fact]
        public void EtherCatAnalogSlave_AoIsReadBackByItsAi_InDigitsAndInVolts()
        {
            Info_Dev dev = Boards.Load(DevType.EtherCAT);
            int idx = dev.DeviceIndex, ch = dev.aoList[0].chOffset + 1, err = 0;
            // Local entry 1 of the AO list is the same channel as chOffset + 1.
            var ao = (ChInfo_AO)dev.aoList[0].chList[1];
            var ai = (ChInfo_AI)dev.aiList[0].chList[ch - dev.aiList[0].chOffset];

            // an EtherCAT board's AO and AI take integer digits (+-32767 for +-10 V): a fraction is cut off
            int digit = ZalmeRex.GetAiValue(idx, ch) == 1000 ? 2000 : 1000;
            // With the INT value type, a volt call carries digits, so 1000.7 is stored as 1000.
            ZalmeRex.SetAoVolt(idx, ch, digit + 0.7, ref err);
            // While the value type is INT, GetAoVolt also returns digits.
            Assert.Equal(digit, ZalmeRex.GetAoVolt(idx, ch, ref err));
            Assert.Equal(digit, ao.AoDigit);
            Assert.Equal(digit, ZalmeRex.GetAiValue(idx, ch));
            // The finally puts both channels back to INT, which the first half of this test
            // expects on its next run.
            try
            {
                // Both ends are switched together: an AO in DOUBLE read by an AI still in INT
                // would not compare.
                ao.valueType = ai.valueType = Item.GetValueType.DOUBLE;
                double volt = ZalmeRex.GetAiValue(idx, ch) == 2.5 ? 1.25 : 2.5;
                ZalmeRex.SetAoVolt(idx, ch, volt, ref err);
                Assert.Equal(volt, ZalmeRex.GetAoVolt(idx, ch, ref err));
                Assert.Equal(volt, ZalmeRex.GetAiValue(idx, ch));
                Assert.Equal(0, err);
            }
            finally { ao.valueType = ai.valueType = Item.GetValueType.INT; }
        }

        [Fact]
        public void EtherCatAiRange_ChoosesVoltOrCurrent_AndAoRangeIsStored()
        {
            Info_Dev dev = Boards.Load(DevType.EtherCAT);
            int idx = dev.DeviceIndex, ch = dev.aiList[0].chOffset + 2, err = 0;
            var ai = (ChInfo_AI)dev.aiList[0].chList[2];
            try
            {
                ZalmeRex.SetAiRangeMode(idx, ch, 6);   // ranges 5..7 are current ranges
                Assert.Equal(Item.AioMode.Current, ai.aioMode);
                // The local mode is set wrongly on purpose, so the next read must take the mode
                // from the slave to pass.
                ai.aioMode = Item.AioMode.Volt;
                Assert.Equal(6, ZalmeRex.GetAiRangeMode(idx, ch));
                Assert.Equal(Item.AioMode.Current, ai.aioMode);   // read back from the slave
                // Range 1 is not among the current ranges, so the channel turns back to volts.
                ZalmeRex.SetAiRangeMode(idx, ch, 1);
                Assert.Equal(1, ZalmeRex.GetAiRangeMode(idx, ch));
                Assert.Equal(Item.AioMode.Volt, ai.aioMode);
            }
            finally { ZalmeRex.SetAiRangeMode(idx, ch, 0); }

            int aoCh = dev.aoList[0].chOffset + 3;
            // Toggles between AO ranges 2 and 3.
            int range = ZalmeRex.GetAoRangeMode(idx, aoCh, ref err) == 2 ? 3 : 2;
            ZalmeRex.SetAoRangeMode(idx, aoCh, range, ref err);
            Assert.Equal(range, ZalmeRex.GetAoRangeMode(idx, aoCh, ref err));
            Assert.Equal(0, err);
        }

        [Fact]
        public void CeipCnetMaster_DoIsReadBack_AndItsDiMirrorsIt()
        {
            // node is the cEIP node itself. Its own DIO is checked below to stay untouched.
            Info_Dev cm = Module(DevType.cEIP, DevType.ceCM01A), node = cm.parent;
            DevInfo_IO doIo = cm.doList[0], diIo = cm.diList[0];
            int idx = cm.DeviceIndex, off = doIo.chOffset, err = 0;

            // This is the bitwise complement of the 16 channels' current state, so every bit
            // changes. A reading of 0x00F0 gives 0xFF0F.
            ulong pattern = ~ZalmeRex.DoGetMulti(idx, 0, off, 16, ref err) & 0xFFFF;
            Assert.True(ZalmeRex.DoPutMulti(idx, 0, off, 16, pattern, ref err));
            Assert.Equal(pattern, ZalmeRex.DoGetMulti(idx, 0, off, 16, ref err));
            // On this board the DI of a channel mirrors its DO, so the DI reads back the pattern
            // just written.
            Assert.Equal(pattern, ZalmeRex.DiGetMulti(idx, 0, off, 16, ref err));

            // one channel through the channel classes: written on the C-Net ring, not on the node's own DIO module
            var chDo = (ChInfo_DO)doIo.chList[3];
            // The DI is matched by global channel, not by list position, because the two modules
            // can start at different offsets.
            var chDi = diIo.chList.Cast<ChInfo_DI>().First(c => c.Channel == chDo.Channel);
            // The node's DIO state is read before the write, so the check below can prove it did
            // not change.
            bool nodeDio = ZalmeRex.DoGetOne(node.DeviceIndex, chDo.Channel, ref err), state = !chDo.State;
            chDo.State = state;
            Assert.Equal(state, chDo.State);
            Assert.Equal(state, chDi.State);
            Assert.Equal(nodeDio, ZalmeRex.DoGetOne(node.DeviceIndex, chDo.Channel, ref err));
            Assert.Equal(0, err);
        }

        [Fact]
        public void CnetAo_OnAChannelNoAoSlaveCarries_IsRefused_AndKeepsItsValue()
        {
            // a user module over AO channels 4..7: the ring's only AO04V carries 0..3
            Info_Dev dev = Boards.Load(DevType.CNet);
            // This module covers AO channels 4..7, so entry 1 is global channel 5, which no AO
            // slave carries.
            var ao = (ChInfo_AO)new DevInfo_IO(dev, 4, 4, Item.IoType.AO).chList[1];
            ao.AoVolt = 3.5;
            // The write is dropped, and the channel reads 0 instead of 3.5.
            Assert.Equal(0, ao.AoVolt);
            ao.AoDigit = 100;
            Assert.Equal(0, ao.AoDigit);
        }
    }
}
