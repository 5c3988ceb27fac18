using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using System;
using Omg.Dds.Core.Policy;
using Renlarex.Dds.Publication;

namespace Renlarex.Dds.Core.Policy
{
public partial class TypeSupportBuilder
{
    /// <summary>
    /// A raw pointer that starts as IntPtr.Zero in a new builder. Nothing in this class allocates
    /// or frees the memory behind it.
    /// </summary>
    public IntPtr PluginData {get;set;}
    /// <summary>
    /// Starts at the enum's zero value, which need not be the documented AUTO default; use
    /// Default.With(...) to keep the configured value.
    /// </summary>
    public CdrPaddingKind CdrPaddingKind {get;set;}
    public TypeSupportBuilder()
    {}
}

/// <summary>
/// Carries data that can be used to configure a data type at a DataWriter
/// or DataReader, level. This QosPolicy is used to supply parameters to
/// the DataReader or DataWriter.
/// </summary>
[Changeable(ChangeableWhen.AnyTime)]
public sealed class TypeSupport
    : IEquatable<TypeSupport>
{

    /// <summary>
    /// This attribute is used to supply specific parameters to a data type.
    /// </summary>
    /// The default value is a null IntPtr.
    public IntPtr PluginData { get;}

    /// <summary>
    /// Set the value of the alignment following variable (encapsulated in a
    /// fixed DataWriter or pure CDR with no encapsulations, see dataRepresentation
    /// in TypeCode below according to the setting of the variable appendAlignment.
    /// DDS_ALIGNMENT_DEFAULT_VERSION is a predefined constant that will
    /// set the default value according to the given value of appendAlignment.
    /// Any user may assign a value different from the defaults as long the
    /// publication and subscription sides has the same alignment setting
    /// according to the appendAlignment attribute.
    ///
    /// If appendAlignment is false, a domain-wise default alignment value
    /// is used (4-byte); then the DataWriter and its matching DataReaders
    /// use that value to align the payload.
    ///
    /// If appendAlignment is true, each element is aligned according to
    /// its primitive type and the sequence of elements (for strings, the
    /// Length field has the element size of a 4-byte value, for Octets elements
    /// are byte aligned, etc).
    ///
    /// See also:
    ///
    /// <ul>
    ///     <li>Structuring of Memory for Data Transfer, Part V, section 2.1.</li>
    ///     <li>Dynamic Data Properties, 7.3</li>
    /// </ul>
    ///
    /// This structure has one attribute, an enumeration that can take one
    /// of the following values:
    ///
    /// AUTO:
    ///     The connector bases the alignment on the data
    ///     representation (XCDR vs XCDR2) and on the TypeCode
    ///     (@final/@appendable/@mutable), where:
    ///     <ul>
    ///         <li>
    ///             If data representation is XCDR and the type is not
    ///             final, the alignment is 4 bytes for the whole type;
    ///         </li>
    ///
    ///         <li>
    ///             If the data representation is XCDR and the type is
    ///             final, the alignment is 8 bytes for the whole type;
    ///         </li>
    ///
    ///         <li>
    ///             If the data representation is XCDR2, each element is
    ///             aligned according to its primitive type and sequence
    ///             of elements (for strings, the length field has the
    ///             element size of a 4-byte value; for octets, alignment
    ///             is even byte aligned, etc.)
    ///         </li>
    ///     </ul>
    ///
    /// ONE_BYTE_FOR_ALL:
    ///     Align everything based on a one-byte alignment.
    ///
    /// TWO_BYTES_FOR_ALL:
    ///     Align everything based on a two-byte alignment.
    ///
    /// FOUR_BYTES_FOR_ALL:
    ///     Align everything based on a four-byte alignment.
    ///
    /// EIGHT_BYTE_FOR_ALL:
    ///     Align everything based on a eight-byte alignment.
    ///     This is the way it is based on the current RTPS protocol.
    ///
    /// The default is CdrPaddingKind.AUTO.
    /// </summary>
    public CdrPaddingKind CdrPaddingKind { get;}

    /// <summary>
    /// Gets the default <see cref="TypeSupport"/>.
    ///
    /// This policy is mutable; it can be changed after a call to 
    /// <see cref="IDataReader.SetQos(DataReaderQos)"/>.
    /// </summary>
    public static TypeSupport Default
    {
        // Delegates to the data writer QoS default on each read.
        get => DataWriterQos.Default.TypeSupport;
    }

    internal TypeSupport(TypeSupportBuilder data)
    {
        PluginData = data.PluginData;
        CdrPaddingKind = data.CdrPaddingKind;
    }

    internal TypeSupport(
        ref DDS_TypeSupportQosPolicy native)
    {
        // Only the address is taken from the native struct; the data it points to is neither read
        // nor copied.
        PluginData = native.plugin_data;
        // A plain cast. It assumes CdrPaddingKind and the native padding enum share numeric
        // values. An unknown native value survives as an undefined enum value.
        CdrPaddingKind = (CdrPaddingKind)native.cdr_padding_kind;
    }

    /// <summary>
    /// Returns a modified copy of this QosPolicy by applying a
    /// build action. For example:
    /// <code>
    /// var copyThenModified = original.With(builder => builder.Member = member);
    /// </code>
    /// </summary>
    /// <param name="build">
    /// An action that will be applied to a builder object used to construct
    /// the copy.
    /// </param>
    public TypeSupport With(
        Action<TypeSupportBuilder> build)
    {
        var builder = new TypeSupportBuilder(this);
        build(builder);
        return builder.Build();
    }

    internal void ToNative(ref DDS_TypeSupportQosPolicy native)
    {
        // Hands the same address back to native unchanged; this class never frees it.
        native.plugin_data = PluginData;
        native.cdr_padding_kind = (DDS_CdrPaddingKind)CdrPaddingKind;
    }

    /// <summary/>
    public override int GetHashCode()
    {
        var hash = new HashCode();
        // IntPtr hashes by address, which matches the address comparison in Equals.
        hash.Add(PluginData);
        hash.Add(CdrPaddingKind);
        return hash.ToHashCode();
    }

    /// <summary/>
    public override bool Equals(object other) => Equals(other as TypeSupport);

    /// <summary/>
    public bool Equals(TypeSupport other)
    {
        if (other == null) return false;
        if (ReferenceEquals(this, other)) return true;
        // Only addresses are compared, so two policies whose pointers differ are unequal even if
        // they point to identical plugin data.
        return PluginData == other.PluginData
            && CdrPaddingKind == other.CdrPaddingKind;
    }
}
}
