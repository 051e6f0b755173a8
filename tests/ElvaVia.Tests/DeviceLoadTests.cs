using System.Collections.Generic;
using Xunit;

namespace ElvaVia.Tests
{
    public class DeviceLoadTests
    {
        [Fact]
        public void PciPulse_Loads()
        {
            ZalmeRex.installedDevList = new List<string[]> { new[] { "A5045032", "WELREDEX-LX504", "PCI_Pulse" } };
            Assert.True(ZalmeRex.DeviceLoad(DevType.PCI_Pulse));
            Assert.NotEmpty(ZalmeRex.Devices);
            Assert.Equal(4, ZalmeRex.Motion.AxisCount);
        }
    }
}
