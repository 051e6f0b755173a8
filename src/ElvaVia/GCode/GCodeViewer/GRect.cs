/*
 * Models an axis-aligned rectangle in y-up coordinates, where Bottom equals Y and Top is Y plus
 * Height, and tests points and segments against it. Setting X, Y, Width or Height refreshes the
 * stored edges, and IntersectsLine builds on Contains and those edges.
 */
namespace ElvaVia.GCode.GCodeViewer
{
    public class GRect
    {
        private float x;
        private float y;
        private float left;
        private float right;
        private float width;
        private float height;
        private float top;
        private float bottom;
        public float X
        {
            get
            {
                return x;
            }
            set
            {
                x = value;
                // Right uses the current width, so moving X keeps the size.
                left = x;
                right = left + width;
            }
        }
        public float Y
        {
            get
            {
                return y;
            }
            set
            {
                y = value;
                top = y + height;
                bottom = y;
            }
        }
        public float Left { get { return left; } }
        public float Right { get { return right; } }
        public float Width
        {
            get
            {
                return width;
            }
            set
            {
                width = value;
                right = left + width;
            }
        }
        public float Height
        {
            get
            {
                return height;
            }
            set
            {
                height = value;
                top = y + height;
            }
        }
        public float Top { get { return top; } }
        public float Bottom { get { return bottom; } }

        public GRect()
        {
            X = 0;
            Y = 0;
            Width = 0;
            Height = 0;
        }
        /// <summary>
        /// Width and Height are set last so Right and Top come from the final position.
        /// </summary>
        public GRect(float x, float y, float width, float height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public bool IntersectsLine(System.Drawing.PointF p1, System.Drawing.PointF p2)
        {
            return IntersectsLine(p1.X, p1.Y, p2.X, p2.Y);
        }
        public bool Contains(float x, float y)
        {
            // Strict comparisons treat a point on an edge as outside: (0,5) is not inside a
            // rectangle at (0,0) sized 10 by 10.
            return x > Left & x < Right & y > Bottom & y < Top;
        }
        public bool IntersectsLine(float x1, float y1, float x2, float y2)
        {            
            if (Contains(x1, y1) | Contains(x2, y2))
            {// if either endpoint is inside
                return true;
            }
            else if (x1 < Left & x2 < Left)
            {//left outside
                // Both endpoints beyond one edge line means the segment cannot reach the
                // rectangle.
                return false;
            }
            else if (x1 > Right & x2 > Right)
            {//right outside
                return false;
            }
            else if (y1 < Bottom & y2 < Bottom)
            {//below outside
                return false;
            }
            else if (y1 > Top & y2 > Top)
            {//above outside
                return false;
            }
            //x1--x2 with line through y
            //y1--y2 with line through x
            else if (x1 == x2)
            {// vertical line
                // The segment lies within the rectangle's span on this axis, and its endpoints are
                // not both beyond the same edge on the other, so it is taken as crossing.
                return true;
            }
            else if (y1 == y2)
            {//horizontal line
                return true;
            }
            else
            {
                // Neither x2 - x1 nor a can be zero here, since the vertical and horizontal cases
                // returned, so the divisions are defined.
                float a = (y2 - y1) / (x2 - x1);
                float b = y1 - a * x1;
                float x, y;
                // Tries the left, right, top and bottom edge lines in turn; e.g. rectangle
                // (0,0,10,10) and segment (-5,0) to (15,10) give a = 0.5, b = 2.5, so y = 2.5 at x
                // = 0 and it returns true.
                x = Left;
                y = a * x + b;
                if (y > Bottom & y < Top)
                {
                    return true;
                }
                else
                {
                    x = Right;
                    y = a * x + b;
                    if (y > Bottom & y < Top)
                    {
                        return true;
                    }
                    else
                    {
                        y = Top;
                        x = (y - b) / a;
                        if (x > Left & x < Right)
                        {
                            return true;
                        }
                        else
                        {
                            // A line only touching a corner, like (-5,5) to (5,15) on that
                            // rectangle, fails every strict test and returns false.
                            y = Bottom;
                            x = (y - b) / a;
                            if (x > Left & x < Right)
                            {
                                return true;
                            }
                            else
                                return false;
                        }

                    }
                }
            }
        }
    }
}
