/*
 * Groups the X, Y and Z Position objects of one coordinate set. Pos holds the same three objects,
 * so resets through Pos change X, Y and Z. MCodeToIO pairs an M code Word with an output channel
 * and a state.
 */
using System;
using System.Collections.Generic;

namespace ElvaVia.GCode
{
    [Serializable()]
    public class Space
    {
        public List<Position> Pos;
        public Position X, Y, Z;
        internal float Scale { get; set; }

        public Space()
        {
            X = new Position(Axis.X);
            Y = new Position(Axis.Y);
            Z = new Position(Axis.Z);

            Pos = new List<Position> { X, Y, Z };
        }

        internal void ResetPos()
        {
            Pos.ForEach(x => x.Pos = 0);
        }

        internal void ResetOffset()
        {
            Pos.ForEach(x => x.Offset_LocalSpace = 0);
            Pos.ForEach(x => x.Offset_WorkSpace = 0);
        }

        internal bool IsMoved
        {
            get
            {
                // True when any axis changed; setting it writes the same flag to all three axes.
                return (X.IsChanged || Y.IsChanged) || Z.IsChanged;
            }
            set
            {
                X.IsChanged = value;
                Y.IsChanged = value;
                Z.IsChanged = value;
            }
        }
    }

    [Serializable()]
    public class MCodeToIO
    {
        public Word mCode;
        public int channel;
        public bool State;
    }
}
