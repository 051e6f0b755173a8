namespace ElvaVia.MLink2
{
    /// <summary>
    /// Suppressing unmanaged code secerity should only be applied to those methods which are considered as safe.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity]
    public partial class SafeNativeMethods
    {

    }
}
