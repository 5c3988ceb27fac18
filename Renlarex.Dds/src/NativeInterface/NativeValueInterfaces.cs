// Missing piece of the vendored DDS library: typed access to primitive type codes and to the
// members of native dynamic data.
namespace Renlarex.Dds.NativeInterface
{
    using Renlarex.Dds.NativeInterface.Core;

    /// <summary>Gives the native type code of the primitive type T.</summary>
    internal interface INativePrimitiveTypeCode<T>
    {
        NativeTypeCode GetPrimitiveTypeCode();
    }

    /// <summary>Reads and writes a member of type T of native dynamic data, by name or by id.</summary>
    internal interface IDynamicDataValue<T>
    {
        T GetValue(NativeDynamicData native, string memberName);

        T GetValue(NativeDynamicData native, int memberId);

        void SetValue(NativeDynamicData native, string memberName, T value);

        void SetValue(NativeDynamicData native, int memberId, T value);
    }
}
