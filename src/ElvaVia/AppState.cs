/*
 * Holds process-wide static settings for device loading and axis naming, shared by every caller
 * without an instance. Assigning IsLoading raises the start or end event only when the value
 * actually changes.
 */
using System;

namespace ElvaVia
{
    public static class AppState
    {
        public static bool IsLoading
        {
            get
            {
                return isLoading;
            }
            set
            {
                // Assigning the current value again returns here, so handlers see one notification
                // per transition.
                if (isLoading == value) return;
                isLoading = value;

                if(isLoading)
                {
                    // Both events pass a null sender and null arguments, so handlers can only
                    // react to the transition itself.
                    if (LodingStartEvent != null)
                        LodingStartEvent(null, null);
                }
                else
                {
                    if (LodingEndEvent != null)
                        LodingEndEvent(null, null);
                }

            }
        }

        public static event EventHandler LodingStartEvent;
        public static event EventHandler LodingEndEvent;

        public static DevType loadingDeviceType = DevType.NONE;
        public static bool isDllLoadRequired = false;
        public static bool isMotionExist = false;

        /// <summary>
        /// Starts false, so the first assignment of true raises the start event.
        /// </summary>
        static bool isLoading = false;

        public static int prvIndex = -1;
        public static int duplicatedIndexCount;

        public static int isComptAccess;

        public static Item.AxisNameType axisNameType = Item.AxisNameType.Custom;
        
        public static bool isAxisNameDecID = true;
        public static bool isAxisNameHexaID = false;
    }
}
