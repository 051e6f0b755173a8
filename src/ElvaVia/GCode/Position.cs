/*
 * Defines the data a parsed G-code block carries to the interpreter, and the machine settings used
 * for parsing and setup. GInterpreter.Run and ChangeSpeed read a block's target and centre points,
 * feed, plane, dwell, break, IO and first or last flags to queue motion. MachineInfo holds a Word
 * for each supported G and M code, parsed when the object is built. It also holds units, homing
 * options and per-axis and per-tool setup.
 */
using System;
using System.Collections.Generic;
using ElvaVia;

namespace ElvaVia.GCode
{
    /// <summary>
    /// Links to its neighbours through NextMotion and prevMotion, so serializing one block also
    /// writes every block reachable through those links.
    /// </summary>
    [Serializable()]
    public class GMotionBlock
    {
        public string CodeString { get; set; }
        public MotionType MotionType { get; set; }
        #region 
        /// <summary>
        /// 실제 코드 라인
        /// </summary>
        public int LineIndex { get; set; }

        /// <summary>
        /// 실제 코드 파일
        /// </summary>
        public string EditorName { get; set; }

        /// <summary>
        /// 회전각도
        /// </summary>
        public float Rotate_Angle { get; set; }
        public float Rpoint { get; set; }

        public float Radius { get; set; }

        public float Angle_Start { get; set; }

        public float Angle_End { get; set; }

        
        public System.Drawing.Color DrawColor { get; set; }
        public float Tool { get; set; }
        public float Speed { get; set; }
        public float Speed_prv { get; set; }
        /// <summary>
        /// Multiplied by the interpreter's speedScale to give the queued speed; zero becomes a
        /// fixed speed of 10.
        /// </summary>
        public float Feed { get; set; }
        /// <summary>
        /// //Arc의 Feed를 변경시 Past Feed값 = G2, G3에서 G1에 있는 경우
        /// </summary>
        public float Feed_prv { get; set; }

        public bool IsBeginProfile { get; set; }
        public bool Rotate { get; set; }
        public float RotaryPos_prv { get; set; }
        public float RotaryPos { get; set; }
        public int RotaryDir { get; set; }
        /// <summary>
        /// Arc calls read 0 as X-Y, 1 as X-Z and 2 as Y-Z; other values queue no arc.
        /// </summary>
        public int WorkPlane { get; set; }
        public float DrillClear { get; set; }
        /// <summary>
        /// Graph에 보여줄 것인지
        /// </summary>
        public bool InView { get; set; }
        /// <summary>
        /// Passed unchanged to LmDelay for DWELL blocks.
        /// </summary>
        public int Dwell { get; set; }
        public bool HasChamfer { get; set; }
        public bool HasRound { get; set; }
        public float Chamfer { get; set; }
        public float Round { get; set; }

        /// <summary>
        /// Motion 동작이 있는 지
        /// </summary>
        public bool IsMove { get; set; }

        /// <summary>
        /// For a middle block, ChangeSpeed then also passes the scaled Feed_prv.
        /// </summary>
        public bool IsSpeedChanged { get; set; }

        public bool IsFeedChanged { get; set; }

        /// <summary>
        /// 작업 중지 여부
        /// </summary>
        public bool IsBreak { get; set; }


        /// <summary>
        /// When set, Run writes IoState to output IoChannel before queuing the motion, or right
        /// after it when IoAfterMotion is set.
        /// </summary>
        public bool HasIOControl { get; set; }
        public int IoChannel { get; set; }
        public bool IoState { get; set; }
        public bool IoAfterMotion { get; set; }

        /// <summary>
        /// Sent with LineIndex to DebugLineChangeEvent as the source to show.
        /// </summary>
        public string sourceName { get; set; }

        /// <summary>
        /// IsFirst and IsLast together pick ChangeSpeed's argument set, and a block can be both.
        /// </summary>
        public bool IsFirst { get; set; }
        public bool IsLast { get; set; }
        public GMotionBlock NextMotion { get; set; }


        public GMotionBlock prevMotion { get; set; }

        #endregion
        /// <summary>
        /// X, Y and Z Pos give the end point and Pos_Center gives the arc centre for queued moves.
        /// </summary>
        public Space space = new Space();

        public CorrectionMode Correction { get; set; }
    }

    [Serializable()]
    public class MachineInfo
    {

        public string searchString;
        /// <summary>
        /// When true, Init starts homing on every controller axis after its checks succeed.
        /// </summary>
        public bool isHomingOnInit = false;
        /// <summary>
        /// HomeMoveStart compares this with a stopwatch in milliseconds.
        /// </summary>
        public int homingTimeOut = 10000;   //10sec
        public double homeWorkSpeed = 100;
        public double homeReverseSpeed = 10;
        public int homeMode = 114;
        #region <<< G Code >>>
        /// <summary>
        /// Each default Word is parsed as it is built, so every letter used here must name a Code
        /// member or building MachineInfo throws.
        /// </summary>
        public Word rapid = new Word("G00");

        public Word linear = new Word("G01");
        public Word cWArc = new Word("G02");
        public Word cCArc = new Word("G03");
        public Word dwell = new Word("G04");
        public Word XYplane = new Word("G17");
        public Word XZplane = new Word("G18");
        public Word YZplane = new Word("G19");

        public Word scale = new Word("G51");
        public Word scaleCancel = new Word("G50");

        public Word localSpace = new Word("G52");
        public Word mechanicalSpace = new Word("G53");
        /// <summary>
        /// Six entries, the same count as the workSpace array that GProject.Create builds.
        /// </summary>
        public List<Word> workSpaceiList = new List<Word> {
            new Word("G54"),
            new Word("G55"),
            new Word("G56"),
            new Word("G57"),
            new Word("G58"),
            new Word("G59") };

        public Word rotate = new Word("G68");
        public Word rotateCancel = new Word("G69");


        /// <summary>
        /// 드릴
        /// </summary>
        public List<Word> drills = new List<Word> {
                new Word("G81"),
                new Word("G82"),
                new Word("G83"),
                new Word("G84") };

        public List<Word> returnLevel = new List<Word> {
                new Word("G98"),
                new Word("G99")
            };


        public Word absolute = new Word("G90");
        public Word incremental = new Word("G91");

        #endregion

        #region <<< M Code >>>

        public Word endMain = new Word("M02");

        /// <summary>
        /// M98
        /// </summary>
        public Word subCall = new Word("M98");

        /// <summary>
        /// M99
        /// </summary>
        public Word subReturn = new Word("M99");

        #endregion
        /// <summary>
        /// A
        /// </summary>
        public Word rotary = new Word("A00");

        public string name = "Machine";
        public string desc = "Sample";
        public Code programId = Code.O;
        public Code subRepeats = Code.L;

        /// <summary>
        /// / Block Skip. not Implemented
        /// </summary>
        public string blockSkip = "/*";

        public string comments = "//";
        public MachineType machineType = MachineType.MILL;
        public RotaryDirection rotaryDir = RotaryDirection.CW;
        public Axis rotaryAxis = Axis.X;
        public RotaryMotionType rotaryType = RotaryMotionType.BMC;


        /// <summary>
        /// Makes Init take unitDist_inch instead of unitDist_mm for each axis unit.
        /// </summary>
        public bool usingInch = false;
        /// <summary>
        /// Indexed by each controller axis's axisIndex, not by its ID. An index beyond these four
        /// entries throws in Init and in the unit accessors.
        /// </summary>
        public GCodeDataType.MotionData[] axisSetup = new GCodeDataType.MotionData[]{
                new GCodeDataType.MotionData("X",0),
                new GCodeDataType.MotionData("Y",1),
                new GCodeDataType.MotionData("Z",2),
                new GCodeDataType.MotionData("Spindle",3)
            };

        /// <summary>
        /// Ten tool entries, each starting with zero length and radius.
        /// </summary>
        public GCodeDataType.ToolData[] toolSetup = new GCodeDataType.ToolData[]{
            new GCodeDataType.ToolData(),
            new GCodeDataType.ToolData(),
            new GCodeDataType.ToolData(),
            new GCodeDataType.ToolData(),
            new GCodeDataType.ToolData(),
            new GCodeDataType.ToolData(),
            new GCodeDataType.ToolData(),
            new GCodeDataType.ToolData(),
            new GCodeDataType.ToolData(),
            new GCodeDataType.ToolData()
            };
    }
}
