/*
 * Keeps the application-wide selected motion axis and axis mask in static state and notifies
 * subscribers when they change. Axes returns a placeholder axis whenever there is no device, the
 * device has no motion, or there are no axes, and raises its index-change event after a set unless
 * the app is loading. Speed and home-speed notifications are raised on request and carry the ID of
 * whatever axis the getter returns. AxisMask announces a new mask only when it differs from the
 * last mask it announced.
 */
using System;

namespace ElvaVia
{
    /// <summary>
    /// This class is intended to represent the axis being used by all parts of the application.
    /// When a system opens the 'axis used' property is set in this class. This ensures that all
    /// other parts always are using the same axis.
    /// </summary>
    public static class Axes
    {
        private static Info_Axis currentAxis;
        public static Info_Axis Axis_prv;
        public static Info_Axis emptyAxis;

        public static event System.EventHandler axisIndexChangeEvent;

        public static event AxisSpeedChangeHandler AxisSpeedChangeEvent;
        public delegate void AxisSpeedChangeHandler(object sender, SxSpeedChangeEventArgs e);

        public static event AxisHomeSpeedChangeHandler AxisHomeSpeedChangeEvent;
        public delegate void AxisHomeSpeedChangeHandler(object sender, SxSpeedChangeEventArgs e);

        public static Info_Axis Axis
        {
            get
            {             
                if (ZalmeRex.Device == null) return emptyAxis;
                else if (!ZalmeRex.Device.HasMotion) return emptyAxis;
                else if (ZalmeRex.Motion.AxisCount == 0) return emptyAxis;
                else return currentAxis;
            }
            set
            {
                // Recorded before the axis-count check, so Axis_prv changes even when the new
                // value is replaced by emptyAxis.
                Axis_prv = currentAxis;
                if (ZalmeRex.Motion.AxisCount > 0)
                {
                    currentAxis = value;

                    // While loading, the value is stored without notice; the public AxisChange can
                    // announce it later.
                    if (!AppState.IsLoading) AxisChange();
                }
                else currentAxis = emptyAxis;
            }
        }

        public static void AxisChange()
        {
            // Both sender and args are null, so handlers must read Axes.Axis to learn the new
            // axis.
            if (axisIndexChangeEvent != null) axisIndexChangeEvent(null, null);
        }

        public static void AxisSpeedChange()
        {
            if (AxisSpeedChangeEvent != null)
            {
                AxisSpeedChangeEvent(null, new SxSpeedChangeEventArgs(Axis.ID));
            }
        }

        public static void AxisHomeSpeedChange()
        {
            if (AxisHomeSpeedChangeEvent != null)
            {
                AxisHomeSpeedChangeEvent(null, new SxSpeedChangeEventArgs(Axis.ID));
            }
        }
    }


    public static class AxisMask
    {
        /// <summary>
        /// Holds the last mask actually announced, not the last mask assigned.
        /// </summary>
        private static int prvAxisMask = 0;
        private static int currentAxisMask = 0;

        public static event axisMaskChangeHandler axisMaskChangeEvent;
        public delegate void axisMaskChangeHandler(object sender, AxisMaskChangeEventArgs e);

        public static int CurrentAxisMask
        {
            get
            {
                return currentAxisMask;
            }
            set
            {
                if (currentAxisMask == value) return;
                currentAxisMask = value;

                if (!AppState.IsLoading)
                {
                    if (axisMaskChangeEvent != null)
                    {
                        // Example: after 5 is announced, setting 3 and then 5 again while loading
                        // sends nothing; setting 5 after loading also sends nothing, because it
                        // equals this stored value.
                        if (prvAxisMask != currentAxisMask)
                        {
                            axisMaskChangeEvent(null, new AxisMaskChangeEventArgs(currentAxisMask));

                            prvAxisMask = currentAxisMask;
                        }
                    }
                }
            }
        }
    }
}
