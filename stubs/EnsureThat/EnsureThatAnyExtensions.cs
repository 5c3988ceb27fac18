// Stands in for the Ensure.That / EnsureThat package (argument guards), not served here.
// The named extension class that the ODF import parts call directly (EnsureThatAnyExtensions.IsNotNull(param)).
namespace EnsureThat
{
    public static class EnsureThatAnyExtensions
    {
        public static Param<T> IsNotNull<T>(Param<T> param)
        {
            return EnsureObjectParamExtensions.IsNotNull(param);
        }
    }
}
