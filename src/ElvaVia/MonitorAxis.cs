/*
 * Rebuilds a bitmask of the visible motion axes from the global ZalmeRex device and raises
 * MonitorAxisChangeEvent only when the mask differs from the one built on the previous call.
 */
using System;

namespace ElvaVia {
    public class MonitorAxis {
        public event EventHandler MonitorAxisChangeEvent;
        public int axisMask = 0;
        public int prvAxisMask = 0;
        public int axisCount = 0;
        private int prvAxisCount = 0;
        public int axisIndex = 0;
        public void MonitorAxisUpdate() {
            if (ZalmeRex.Device == null) return;
            if (!ZalmeRex.Device.HasMotion || ZalmeRex.Motion == null) return;
            prvAxisCount = axisCount;
            prvAxisMask = axisMask;
            axisMask = 0;
            axisCount = 0;
            for (int i = 0; i < ZalmeRex.Device.Motion.AxisCount; i++) {
                if (ZalmeRex.Device.Motion[i].IsVisible) {
                    // For example, if axes 0 and 2 are visible, axisMask becomes 5, axisCount
                    // becomes 2 and axisIndex becomes 2, the last visible axis.
                    axisMask+= 1<<i;
                    axisIndex = i;
                    axisCount++;
                }
            }
            if (prvAxisMask == axisMask) return;
            // Because prvAxisMask was already overwritten, a change that is suppressed here is not
            // raised later.
            if (ZalmeRex.isDevNumberChanging) return;

            if (MonitorAxisChangeEvent != null) MonitorAxisChangeEvent(null, null);
        }
    }
}
