using System.Security;

namespace ElvaVia.RTEX
{
    public partial class SafeNativeMethods
    {
    }
}
