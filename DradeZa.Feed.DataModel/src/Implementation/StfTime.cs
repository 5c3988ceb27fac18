/*
 * Converts StfTime between managed and native form: a 64-bit UTC timestamp copied as is, and a
 * validity flag stored natively as one byte. StfTimePlugin describes it as an appendable struct of
 * a long and a bool.
 */
using Omg.Types;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Interop.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;

namespace DradeZa.Feed.DataModel.Implementation
{
public struct StfTimeUnmanaged :
    INativeTopicType<
        StfTime >
{
    private long TimeStampUTC;
    /// <summary>
    /// Holds the bool as a byte. ToNative writes 1 or 0, and FromNative treats any nonzero byte as
    /// true, so a native 2 reads back as true and is written out again as 1.
    /// </summary>
    private byte IsValid;

    /// <summary>
    /// Empty because neither field owns native memory, so there is nothing to release in either
    /// mode.
    /// </summary>
    public void Destroy( bool optionalsOnly )
    {
    }

    /// <summary>
    /// keysOnly has no effect because StfTime has no key member, so both fields are always copied.
    /// </summary>
    public void FromNative( StfTime sample, bool keysOnly = false )
    {
        sample.TimeStampUTC = TimeStampUTC;
        sample.IsValid = System.Convert.ToBoolean(IsValid);
    }

    public void Initialize( bool allocatePointers = true, bool allocateMemory = true )
    {
        TimeStampUTC = 0;
        IsValid = 0;
    }

    public void ToNative( StfTime sample, bool keysOnly = false )
    {
        TimeStampUTC = sample.TimeStampUTC;
        IsValid = System.Convert.ToByte(sample.IsValid);
    }
}

internal class StfTimePlugin :
    InterpretedTypePlugin<
        StfTime,
        StfTimeUnmanaged >
{
    internal StfTimePlugin() :
        base( "global::DradeZa.Feed.DataModel.StfTime", false, CreateDynamicType( false ) )
    { }

    public static DynamicType CreateDynamicType( bool isPublic = true )
    {
        DynamicTypeFactory typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory( isPublic );
        TypeSupportFactory typeSupportFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;

        // IsValid is declared as a bool primitive here, while the matching struct field is a byte.
        StructMember[ ] members = {
new StructMember("TimeStampUTC", (DynamicType)typeFactory.GetPrimitiveType<long>(), 0, false, false, false),
new StructMember("IsValid", (DynamicType)typeFactory.GetPrimitiveType<bool>(), 1, false, false, false),
};

        DynamicType type = typeSupportFactory.CreateTypeWithAccessInfo<StfTimeUnmanaged>(typeFactory.BuildStruct().WithExtensibility(ExtensibilityKind.Appendable).WithName("DradeZa::Feed::DataModel::StfTime").AddMembers(members));

        return type;
    }
}
}
