using System.Collections.Generic;
using System.Linq;

namespace ElvaVia.Tests
{
    /// <summary>
    /// Loads a stand-in board (stubs/) the way a user does: installedDevList set to the row WMI would report, then
    /// ZalmeRex.DeviceLoad. Devices loaded by an earlier test are dropped first.
    /// </summary>
    static class Boards
    {
        /// <summary>
        /// One installedDevList row per family. The third column is the family name, and LoadAll
        /// passes every row at once.
        /// </summary>
        public static readonly Dictionary<DevType, string[]> Rows = new Dictionary<DevType, string[]>
        {
            { DevType.PCI_Pulse, new[] { "A5045032", "WELREDEX-LX504", "PCI_Pulse" } },
            { DevType.RTEX, new[] { "A5205032", "WELREDEX-LX520", "RTEX" } },
            { DevType.MLink2, new[] { "A5305031", "WELREDEX-LX530S", "MLink2" } },
            { DevType.MLink3, new[] { "A5305032", "WELREDEX-LX530", "MLink3" } },
            { DevType.SSCNET3, new[] { "A5405032", "WELREDEX-LX540", "SSCNET3" } },
            { DevType.EtherCAT, new[] { "A5505032", "WELREDEX-LX551", "EtherCAT" } },
            { DevType.DAQ_SD, new[] { "B1015032", "WELREDEX-SD101", "DAQ_SD" } },
            { DevType.DAQ_LX, new[] { "A1015032", "WELREDEX-LX101", "DAQ_LX" } },
            { DevType.DAQ_DX, new[] { "F1015032", "WELREDEX-DX101", "DAQ_DX" } },
            { DevType.CNet, new[] { "A4125032", "WELREDEX-LX412a", "CNet" } },
            { DevType.cEIP, new[] { "", "", "cEIP" } },
            { DevType.Soft_EtherCAT, new[] { "", "", "Soft_EtherCAT" } },
        };

        /// <summary>
        /// Clears the devices, the current device and the load errors, so nothing carries over from
        /// a board loaded before.
        /// </summary>
        public static void Reset()
        {
            ZalmeRex.Devices.Clear();
            ZalmeRex.Device = null;
            ZalmeRex.devLoadErrorList.Clear();
        }

        /// <summary>Asserts the axis's command and feedback positions both stand at p.</summary>
        public static void At(Info_Axis a, double p)
        {
            // Positions are compared to 6 decimal places.
            Xunit.Assert.Equal(p, a.CommandPosition, 6);
            Xunit.Assert.Equal(p, a.FeedbackPosition, 6);
        }

        /// <summary>Loads one family's board and makes it the current device.</summary>
        public static Info_Dev Load(DevType type)
        {
            Reset();
            ZalmeRex.installedDevList = new List<string[]> { Rows[type] };
            // Loading with a type loads only that family's rows.
            ZalmeRex.DeviceLoad(type);
            Info_Dev dev = ZalmeRex.Devices.First(d => d.parent == null); // an LX board loads as DAQ_LX1/DAQ_LX2
            // Choosing the device also selects its first axis.
            ZalmeRex.Device = dev;
            return dev;
        }
    }
}
