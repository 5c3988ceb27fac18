/*
 * Builds and represents union types whose layout lives in a native type code. UnionBuilder
 * collects a name, a discriminator type, an extensibility kind and an ordered member list through
 * chained With and Add calls. Create checks that the name and discriminator are set, then hands
 * the builder to the factory. The UnionType constructor creates the native union code, passing the
 * position of the member that carries label 0x40000001, and adds the members in the same order. A
 * builder can also be seeded from an existing UnionType to make a changed copy.
 */
using Omg.Types;
using Omg.Types.Dynamic;
using Renlarex.Utility;
using Nullable = Renlarex.Utility.Nullable;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Renlarex.Types.Dynamic
{
    public sealed class UnionBuilder
    {
        #region Fields

        /// <summary>
        /// Kept from construction so Create can pass this builder back to the same factory.
        /// </summary>
        private readonly DynamicTypeFactory factory;

        #endregion

        #region Properties

        /// <summary>
        /// Starts as Extensible until WithExtensibility sets another kind.
        /// </summary>
        public ExtensibilityKind ExtensibilityKind { get; private set; }
            = ExtensibilityKind.Extensible;

        /// <summary>
        /// Always a List&lt;UnionMember&gt; created here. The AddRange calls cast Members to List,
        /// which holds only because the property has no setter.
        /// </summary>
        public IList<UnionMember> Members { get; } = new List<UnionMember>();

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a default <code>UnionBuilder</code>.
        /// </summary>
        /// <param name="factory">The <code>DynamicType</code> factory to use when creating certain
        /// primitive types.</param>
        internal UnionBuilder(DynamicTypeFactory factory)
        {
            this.factory = factory;
        }

        /// <summary>
        /// Derive a <code>UnionBuilder</code> from a <code>UnionType</code>.
        /// </summary>
        /// <param name="factory">The <code>DynamicType</code> factory to use when creating certain
        /// primitive types.</param>
        /// <param name="type">The <code>UnionType</code> to derive from.</param>
        internal UnionBuilder(DynamicTypeFactory factory, UnionType type)
        {
            // Copies the name, discriminator and extensibility from the type, then appends its
            // members in the type's order, so Create on an unchanged builder gives a union with
            // the same attributes and member order.
            this.factory = factory;
            Name = type.Name;
            Discriminator = type.Discriminator;
            ExtensibilityKind = type.ExtensibilityKind;
            ((List<UnionMember>)Members).AddRange(type.Members);
        }

        #endregion


        #region Union Attributes

        /// <summary>
        /// Null until WithName or the deriving constructor sets it; Create rejects a null name.
        /// </summary>
        public string Name { get; private set; }

        public DynamicType Discriminator { get; private set; }

        #endregion

        #region - Builder Methods

        #region - Union Attribute Builder Methods

        /// <summary>
        /// Each With and Add method returns this, so calls can be chained and ended with Create.
        /// </summary>
        public UnionBuilder WithName(string name)
        {
            Name = Nullable.NotNull(name);
            return this;
        }

        public UnionBuilder WithExtensibility(ExtensibilityKind kind)
        {
            ExtensibilityKind = kind;
            return this;
        }

        public UnionBuilder WithDiscriminator(DynamicType discriminator)
        {
            Discriminator = Nullable.NotNull(discriminator);
            return this;
        }

        #endregion

        #region - Member Builder methods

        public UnionBuilder AddMember(UnionMember member)
        {
            Members.Add(Nullable.NotNull(member));
            return this;
        }

        /// <summary>
        /// Appends in array order after any members already present.
        /// </summary>
        public UnionBuilder AddMembers(params UnionMember[] members)
        {
            ((List<UnionMember>)Members).AddRange(members);
            return this;
        }

        public UnionBuilder AddMembers(IEnumerable<UnionMember> members)
        {
            ((List<UnionMember>)Members).AddRange(members);
            return this;
        }

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Both checks run before the factory is called, so no native type code is created for an
        /// incomplete builder. Extensibility is not checked because it has a default. Each throw
        /// uses the property name as the parameter name.
        /// </summary>
        public UnionType Create()
        {
            if (Name == null)
            {
                throw new ArgumentNullException(nameof(Name));
            }

            if (Discriminator == null)
            {
                throw new ArgumentNullException(nameof(Discriminator));
            }

            return factory.CreateUnion(this);
        }

        #endregion
    }

    [System.Diagnostics.DebuggerDisplay("union {Name}")]
    public class UnionType : DynamicType, IUnionType
    {
        #region Fields

        internal const uint InvalidMemberIndex = 0xffffffff;

        #endregion

        #region Properties

        public ExtensibilityKind ExtensibilityKind => Native.ExtensibilityKind;

        public IEnumerable<UnionMember> Members => Native.UnionMembers;

        IEnumerable<IMember> IConstructedType.Members => Members;

        IEnumerable<IUnionMember> IUnionType.Members => Members;

        public DynamicType Discriminator => Native.Discriminator;

        IDynamicType IUnionType.Discriminator => Discriminator;

        public uint MemberCount => Native.MemberCount;

        #endregion

        #region Constructors

        /// <summary>
        /// builder.Discriminator must be non-null because its Native is read here, which Create
        /// ensures. The default-label index is computed from the builder's list before any member
        /// is added, and the members are then added in that same order, so the index points at the
        /// right member.
        /// </summary>
        internal UnionType(UnionBuilder builder, bool sharedTypeCodes = false)
            : base(Renlarex.Dds.NativeInterface.NativeTypeCode
                  .CreateUnionTypeCode(
                      builder.Name,
                      builder.Discriminator.Native,
                      builder.ExtensibilityKind,
                      FindDefaultLabelIndex(builder.Members),
                      sharedTypeCodes)
                  )
        {
            foreach (var member in builder.Members)
            {
                Native.AddMember(member);
            }
        }

        internal UnionType(Renlarex.Dds.NativeInterface.NativeTypeCode nativeTypeCode)
            : base(nativeTypeCode)
        {
        }

        /// <summary>
        /// Returns the zero-based position of the first member whose Labels contain 0x40000001, or
        /// -1 when none does. For members A with labels {1} and B with labels {2, 0x40000001}, A is
        /// skipped at index 0 and the method returns 1; an empty list returns -1.
        /// </summary>
        private static int FindDefaultLabelIndex(IEnumerable<UnionMember> members)
        {
            var index = 0;
            foreach (var member in members)
            {
                if (member.Labels.Contains(0x40000001))
                {
                    return index;
                }
                index++;
            }
            return -1;
        }

        #endregion

        #region Methods

        [return: MaybeNull]
        public UnionMember GetMember(uint index)
        {
            return Native.GetUnionMember(index);
        }

        [return: MaybeNull]
        IMember IConstructedType.GetMember(uint index)
        {
            return GetMember(index);
        }

        [return: MaybeNull]
        public UnionMember GetMember(string name)
        {
            return Native.GetUnionMember(name);
        }

        [return: MaybeNull]
        IMember IConstructedType.GetMember(string name)
        {
            return GetMember(name);
        }

        public uint FindMemberByName(string name)
        {
            return Native.FindMemberByName(name);
        }

        public uint FindMemberById(int id)
        {
            return Native.FindMemberById(id);
        }

        /// <summary>
        /// Looks a member up by a discriminator label value; Native does the matching.
        /// </summary>
        public uint FindMemberByLabel(int label)
        {
            return Native.FindMemberByLabel(label);
        }

        /// <summary>
        /// representationId defaults to 0 and goes to Native unchanged, as in the two methods
        /// below.
        /// </summary>
        public uint GetCdrSerializedSampleMaxSize(short representationId = 0)
        {
            return Native.GetCdrSerializedSampleMaxSize(representationId);
        }

        public uint GetCdrSerializedSampleMinSize(short representationId = 0)
        {
            return Native.GetCdrSerializedSampleMinSize(representationId);
        }

        public uint GetCdrSerializedSampleKeyMaxSize(short representationId = 0)
        {
            return Native.GetCdrSerializedSampleKeyMaxSize(representationId);
        }

        #endregion
    }
}
