using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using System;
using Omg.Dds.Core.Policy;
using Renlarex.Dds.Subscription;

namespace Renlarex.Dds.Core.Policy
{
public partial class TypeConsistencyEnforcementBuilder
{
    /// <summary>
    /// A builder from the parameterless constructor starts with Kind at its zero value and every
    /// flag false. This need not match Default, whose documentation lists IgnoreEnumLiteralNames as
    /// true; start from Default.With(...) to keep the usual settings.
    /// </summary>
    public TypeConsistencyKind Kind {get;set;}
    public bool IgnoreSequenceBounds {get;set;}
    public bool IgnoreStringBounds {get;set;}
    public bool IgnoreMemberNames {get;set;}
    public bool PreventTypeWidening {get;set;}
    public bool ForceTypeValidation {get;set;}
    public bool IgnoreEnumLiteralNames {get;set;}
    public TypeConsistencyEnforcementBuilder()
    {}
}

/// <summary>
/// Controls how a data reader determines if its associated data type is
/// compatible with a matched data writer.
/// </summary>
[Changeable(ChangeableWhen.AnyTime)]
public sealed class TypeConsistencyEnforcement
    : IEquatable<TypeConsistencyEnforcement>
{

    /// <summary>
    /// Controls the type assignability rules that applied when deciding
    /// whether or not a data reader’s associated data type is compatible with
    /// the data type of a matched data writer. The supported kinds are
    /// DISALLOW_TYPE_COERCION and ALLOW_TYPE_COERCION.
    /// </summary>
    /// The default value is ALLOW_TYPE_COERCION.
    public TypeConsistencyKind Kind { get;}

    /// <summary>
    /// This setting applies to collections (for example, sequences or arrays).
    /// If true, this setting ignores the differences in lengths between
    /// collections in the subscribing and publishing applications. In
    /// other words, masking the length of collections will make the
    /// communication possible even if lengths do not match.
    /// </summary>
    /// The default value is false.
    public bool IgnoreSequenceBounds { get;}

    /// <summary>
    /// This setting applies to strings (for example, string and wstring).
    /// If this variable is set to true, this setting ignores the differences
    /// in lengths between strings in the subscribing and publishing
    /// applications. In other words, masking the length of strings
    /// will make the communication possible even if lengths do not
    /// match.
    /// </summary>
    /// The default value is false.
    public bool IgnoreStringBounds { get;}

    /// <summary>
    /// If set to true, this setting allows that the name of the type as defined
    /// in the subscribed data is different than the name associated by the
    /// subscriber to its subscribed data.
    /// </summary>
    /// The default value is false.
    public bool IgnoreMemberNames { get;}

    /// <summary>
    /// If this flag is true, the data reader will not match with a remote
    /// writer publishing an @ extensibility(extensible) or @extensibility(mutable)
    /// data type while the local reader is using an @ extensibility (final) version
    /// of that type.
    /// </summary>
    /// kind == DISALLOW_TYPE_COERCION or ALLOW_TYPE_COERCION
    /// For DISALLOW_TYPE_COERCION, the default is false.
    /// For ALLOW_TYPE_COERCION, the default is true.
    public bool PreventTypeWidening { get;}

    /// <summary>
    /// Force the check of type validity of data being extracted by the reader
    /// instead of only checking type-validity for a new instance.
    /// </summary>
    /// The default value is false.
    public bool ForceTypeValidation { get;}

    /// <summary>
    /// If this flag is false, the data reader will not match with a publishing
    /// application that is using an enumerated type that uses the same enumerator
    /// names as defined in the subscribing application but has different value or
    /// different names for the enumerator values.
    /// </summary>
    /// The default value is true.
    public bool IgnoreEnumLiteralNames { get;}

    /// <summary>
    /// Gets the default <see cref="TypeConsistencyEnforcement"/>.
    ///
    /// This policy is mutable; it can be changed after a call to 
    /// <see cref="IDataReader.SetQos(DataReaderQos)"/>.
    /// </summary>
    public static TypeConsistencyEnforcement Default
    {
        // Delegates to the data reader QoS default on each read.
        get => DataReaderQos.Default.TypeConsistency;
    }

    /// <summary>
    /// A new field must be added here, in the builder, in the native constructor, in ToNative, in
    /// GetHashCode and in Equals. A field left out of Equals makes policies that differ only in
    /// that field compare equal.
    /// </summary>
    internal TypeConsistencyEnforcement(TypeConsistencyEnforcementBuilder data)
    {
        Kind = data.Kind;
        IgnoreSequenceBounds = data.IgnoreSequenceBounds;
        IgnoreStringBounds = data.IgnoreStringBounds;
        IgnoreMemberNames = data.IgnoreMemberNames;
        PreventTypeWidening = data.PreventTypeWidening;
        ForceTypeValidation = data.ForceTypeValidation;
        IgnoreEnumLiteralNames = data.IgnoreEnumLiteralNames;
    }

    internal TypeConsistencyEnforcement(
        ref DDS_TypeConsistencyEnforcementQosPolicy native)
    {
        // A plain cast. It relies on TypeConsistencyKind and the native enum sharing numeric
        // values. An unknown native value is kept as an undefined enum value rather than rejected.
        Kind = (TypeConsistencyKind)native.kind;
        IgnoreSequenceBounds = GlobalHelpers.FromNative(native.ignore_sequence_bounds);
        IgnoreStringBounds = GlobalHelpers.FromNative(native.ignore_string_bounds);
        IgnoreMemberNames = GlobalHelpers.FromNative(native.ignore_member_names);
        PreventTypeWidening = GlobalHelpers.FromNative(native.prevent_type_widening);
        ForceTypeValidation = GlobalHelpers.FromNative(native.force_type_validation);
        IgnoreEnumLiteralNames = GlobalHelpers.FromNative(native.ignore_enum_literal_names);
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
    public TypeConsistencyEnforcement With(
        Action<TypeConsistencyEnforcementBuilder> build)
    {
        // Seeded from this instance; fields the action does not touch carry over, and this
        // instance is left unchanged.
        var builder = new TypeConsistencyEnforcementBuilder(this);
        build(builder);
        return builder.Build();
    }

    internal void ToNative(ref DDS_TypeConsistencyEnforcementQosPolicy native)
    {
        // The same numeric mapping in reverse. Renumbering either enum silently changes what is
        // sent to the native layer.
        native.kind = (DDS_TypeConsistencyKind)Kind;
        native.ignore_sequence_bounds = GlobalHelpers.ToNative(IgnoreSequenceBounds);
        native.ignore_string_bounds = GlobalHelpers.ToNative(IgnoreStringBounds);
        native.ignore_member_names = GlobalHelpers.ToNative(IgnoreMemberNames);
        native.prevent_type_widening = GlobalHelpers.ToNative(PreventTypeWidening);
        native.force_type_validation = GlobalHelpers.ToNative(ForceTypeValidation);
        native.ignore_enum_literal_names = GlobalHelpers.ToNative(IgnoreEnumLiteralNames);
    }

    /// <summary/>
    public override int GetHashCode()
    {
        var hash = new HashCode();
        // The set of hashed fields matches Equals exactly, which keeps equal policies hashing
        // alike.
        hash.Add(Kind);
        hash.Add(IgnoreSequenceBounds);
        hash.Add(IgnoreStringBounds);
        hash.Add(IgnoreMemberNames);
        hash.Add(PreventTypeWidening);
        hash.Add(ForceTypeValidation);
        hash.Add(IgnoreEnumLiteralNames);
        return hash.ToHashCode();
    }

    /// <summary/>
    public override bool Equals(object other) => Equals(other as TypeConsistencyEnforcement);

    /// <summary/>
    public bool Equals(TypeConsistencyEnforcement other)
    {
        if (other == null) return false;
        if (ReferenceEquals(this, other)) return true;
        return Kind == other.Kind
               && IgnoreSequenceBounds == other.IgnoreSequenceBounds
               && IgnoreStringBounds == other.IgnoreStringBounds
               && IgnoreMemberNames == other.IgnoreMemberNames
               && PreventTypeWidening == other.PreventTypeWidening
               && ForceTypeValidation == other.ForceTypeValidation
               && IgnoreEnumLiteralNames == other.IgnoreEnumLiteralNames;
    }
}
}
