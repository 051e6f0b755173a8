/*
 * Holds the display color and visibility of one tool number, with each new layer starting visible.
 */
namespace ElvaVia.GCode.GCodeViewer
{
    public class GToolLayer
    {
        public System.Drawing.Color color;
        public float number;
        public bool hidden;
        public GToolLayer(float number, System.Drawing.Color color)
        {
            this.number = number;
            this.color = color;
            hidden = false;
        }
    }
}
