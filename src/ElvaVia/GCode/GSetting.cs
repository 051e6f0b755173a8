/*
 * Serializable per-tool and per-axis settings stored in MachineInfo. Each axis defaults to 1000
 * units per distance in both systems and a max speed of 100000, which GInterpreter.Init applies to
 * that axis.
 */
using System;

namespace ElvaVia.GCode
{
    public class GCodeDataType
    {
        [Serializable()]
        public class ToolData
        {
            public int length = 0;
            public int radius = 0;
        }

        [Serializable()]
        public class MotionData
        {
            public int axisID;
            public string name;
            public double unitDist_inch = 1000;
            public double unitDist_mm = 1000;
            public double maxSpeed = 100000;
            public MotionData(string name, int axisID)
            {
                this.name = name;
                this.axisID = axisID;
            }
        }

    }
}
