using System.Security.Permissions;
using System.Security;

namespace ElvaVia.MLink3
{
    public partial class SafeNativeMethods
    {
    }
}
