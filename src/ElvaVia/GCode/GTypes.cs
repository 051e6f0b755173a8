using System;

namespace ElvaVia.GCode
{
    /// <summary>
    /// 모션 블록의 동작 종류 (kind of a motion block)
    /// </summary>
    public enum MotionType { NONE, DWELL, RAPID, LINE, HOMING, CW, CCW }

    /// <summary>
    /// The order X, Y, Z matches the order of Space.Pos.
    /// </summary>
    public enum Axis { X, Y, Z }

    /// <summary>
    /// G-code 워드 문자 (the letter of a word: Word.Label is parsed into it)
    /// </summary>
    public enum Code { A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

    public enum MachineType { MILL }

    public enum RotaryDirection { CW, CCW }

    public enum RotaryMotionType { BMC }

    /// <summary>
    /// 공구 보정 (tool correction)
    /// </summary>
    public enum CorrectionMode { NONE }

    /// <summary>
    /// 프로젝트 정보 (project information: GProject)
    /// </summary>
    public interface IProjectInfo
    {
        string ProjectName { get; set; }
        string ProjectPath { get; set; }
    }

    /// <summary>
    /// 한 축의 위치 (position of one axis in a Space)
    /// </summary>
    [Serializable()]
    public class Position
    {
        /// <summary>
        /// Which axis this entry belongs to within a Space.
        /// </summary>
        public Axis axis;
        private double pos;

        public Position(Axis axis)
        {
            this.axis = axis;
        }

        public double Pos
        {
            get { return pos; }
            set
            {
                // IsChanged is only ever set here, never cleared. Space.IsMoved clears it.
                if (pos != value) IsChanged = true;
                pos = value;
            }
        }

        public double Pos_Center { get; set; }
        public double Offset_LocalSpace { get; set; }
        public double Offset_WorkSpace { get; set; }
        public bool IsChanged { get; set; }
    }

    /// <summary>
    /// 디버그 실행 상태 (debug, step and forced-run state of a GInterpreter run)
    /// </summary>
    public class GDubugInfo
    {
        public GProject project;
        public bool IsDebugMode { get; set; }
        public bool IsRunForce { get; set; }
        public bool IsRunByStep { get; set; }
        public GMotionBlock nextMotionBlock;

        /// <summary>
        /// Not serializable, so this debug state is never stored with the project.
        /// </summary>
        public GDubugInfo(GProject project)
        {
            this.project = project;
        }
    }
}
