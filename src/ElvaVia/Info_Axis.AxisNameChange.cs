/*
 * Relays axis name changes: Change raises axisNameChangeEvent with the boxed axis index as the
 * sender and does nothing when no handler is subscribed; the partial Info_Axis here adds no
 * members.
 */
using System;
using System.Windows.Forms;
using ElvaVia;

namespace ElvaVia
{
    public partial class Info_Axis : IDisposable
    {
    }

    public class AxisNameChange
    {
        #region Delegates and Events
        public delegate void axisNameChangeHandler(object sender, NameChangeEventArgs e);
        public event axisNameChangeHandler axisNameChangeEvent;
        #endregion

        #region Method
        public void Change(int axisIndex, NameChangeEventArgs e)
        {
            if (axisNameChangeEvent != null)
                axisNameChangeEvent(axisIndex, e);
        }
        #endregion

    }
}
