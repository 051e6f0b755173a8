using System.Collections.Generic;
using Xunit;

namespace ElvaVia.Tests
{
    public class DeviceLoadTests
    {
        [Fact]
        public void PciPulse_Loads()
        {
            Info_Dev dev = Boards.Load(DevType.PCI_Pulse);
            Assert.Equal(4, dev.Motion.AxisCount);
        }
    }
}
