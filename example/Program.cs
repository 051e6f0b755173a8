using System;
using System.Collections.Generic;
using System.Linq;
using ElvaVia;

// Loads the stand-in boards (stubs/) as a user does, moves one axis and loops one DO back to its DI.
class Program
{
    static void Main()
    {
        // Mono has no WMI: give DeviceLoad the rows it would report (List.moduleListData)
        ZalmeRex.installedDevList = new List<string[]>
        {
            new[] { "A5045032", "WELREDEX-LX504", "PCI_Pulse" },
            new[] { "A5205032", "WELREDEX-LX520", "RTEX" },
            new[] { "A5305031", "WELREDEX-LX530S", "MLink2" },
            new[] { "A5305032", "WELREDEX-LX530", "MLink3" },
            new[] { "A5405032", "WELREDEX-LX540", "SSCNET3" },
            new[] { "A5505032", "WELREDEX-LX551", "EtherCAT" },
            new[] { "B1015032", "WELREDEX-SD101", "DAQ_SD" },
            new[] { "A1015032", "WELREDEX-LX101", "DAQ_LX" },
            new[] { "F1015032", "WELREDEX-DX101", "DAQ_DX" },
            new[] { "A4125032", "WELREDEX-LX412a", "CNet" },
            new[] { "", "", "cEIP" },
            new[] { "", "", "Soft_EtherCAT" },
        };
        ZalmeRex.DeviceLoad();

        foreach (Info_Dev dev in ZalmeRex.Devices)
            Console.WriteLine("{0,-14} {1,-28} axes {2,2}  DI {3,3}  DO {4,3}  AI {5,2}  AO {6,2}", dev.DeviceType, dev.Name,
                dev.HasMotion ? dev.Motion.AxisCount : 0, dev.diList.Sum(x => x.chCount), dev.doList.Sum(x => x.chCount),
                dev.aiList.Sum(x => x.chCount), dev.aoList.Sum(x => x.chCount));

        // DeviceLoad made the first board (the LX504) the current device
        int err = 0;
        double before = ZalmeRex.Motion[0].FeedbackPosition;
        ZalmeRex.SxMove(0, 10.0, ref err);
        Console.WriteLine("{0} axis 0: {1} -> {2} (error {3})", ZalmeRex.Device.Name, before, ZalmeRex.Motion[0].FeedbackPosition, err);

        ZalmeRex.DoPutOne(0, true, ref err);
        Console.WriteLine("{0} DO 0 on, DI 0 reads {1} (error {2})", ZalmeRex.Device.Name, ZalmeRex.DiGetOne(0, ref err), err);

        Console.WriteLine("load errors: {0}", ZalmeRex.devLoadErrorList.Count);
        foreach (DeviceLoadError e in ZalmeRex.devLoadErrorList)
            Console.WriteLine("load error: {0} {1} {2}", e.devType, e.errorCode, e.error);
    }
}
