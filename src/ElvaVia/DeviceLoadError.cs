
/*
 * Records one failed device load: the device type, an error code and an optional message.
 */
namespace ElvaVia
{
    public class DeviceLoadError
    {
        public string devType;
        public string devName;

        public DevLoadErrorEnum errorCode;
        public string error;

        /// <summary>
        /// The constructor leaves devName unset, so it stays null until assigned separately.
        /// </summary>
        public DeviceLoadError(string devType, DevLoadErrorEnum errorCode, string error = "")
        {
            this.devType = devType;
            this.errorCode = errorCode;
            this.error = error;
        }
    }
}
