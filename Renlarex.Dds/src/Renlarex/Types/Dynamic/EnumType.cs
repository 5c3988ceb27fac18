// Missing piece of the vendored DDS library: enumeration types and their builder, in the style
// of UnionType and UnionBuilder.
using System;
using System.Collections.Generic;
using System.Linq;
using Omg.Types;
using Renlarex.Dds.NativeInterface;
using Renlarex.Utility;

namespace Renlarex.Types.Dynamic
{
    /// <summary>
    /// Gathers the name, extensibility and ordered members of an enumeration. Each With and Add
    /// call returns this same builder, so calls chain, and Create hands the whole builder to the
    /// factory given at construction.
    /// </summary>
    public sealed class EnumBuilder
    {
        private readonly DynamicTypeFactory factory;

        internal EnumBuilder(DynamicTypeFactory factory)
        {
            this.factory = factory;
        }

        public string Name { get; private set; }

        public ExtensibilityKind ExtensibilityKind { get; private set; }
            = ExtensibilityKind.Extensible;

        /// <summary>
        /// Members keep the order in which they are added, and nothing here rejects two members
        /// with the same name or ordinal.
        /// </summary>
        public IList<EnumMember> Members { get; } = new List<EnumMember>();

        public EnumBuilder WithName(string name)
        {
            Name = Renlarex.Utility.Nullable.NotNull(name);
            return this;
        }

        public EnumBuilder WithExtensibility(ExtensibilityKind kind)
        {
            ExtensibilityKind = kind;
            return this;
        }

        public EnumBuilder AddMember(EnumMember member)
        {
            Members.Add(Renlarex.Utility.Nullable.NotNull(member));
            return this;
        }

        /// <summary>
        /// The cast relies on Members still being the List created above. Unlike AddMember, the
        /// items go in as they are, without passing through NotNull.
        /// </summary>
        public EnumBuilder AddMembers(IEnumerable<EnumMember> members)
        {
            ((List<EnumMember>)Members).AddRange(members);
            return this;
        }

        /// <summary>
        /// Name is the only required setting, so a builder with no members still reaches the
        /// factory.
        /// </summary>
        public EnumType Create()
        {
            if (Name == null)
            {
                throw new ArgumentNullException(nameof(Name));
            }
            return factory.CreateEnum(this);
        }
    }

    [System.Diagnostics.DebuggerDisplay("enum {Name}")]
    public class EnumType : DynamicType
    {
        /// <summary>
        /// The native type code is created first from the builder's name and extensibility, with
        /// sharedTypeCode passed through unchanged. Only then are the members added to it.
        /// </summary>
        internal EnumType(EnumBuilder builder, bool sharedTypeCode = false)
            : base(NativeTypeCode.CreateEnumTypeCode(builder.Name, builder.ExtensibilityKind, sharedTypeCode))
        {
            // Members are added in builder order, each with its own ordinal.
            foreach (var member in builder.Members)
            {
                Native.AddMember(member);
            }
        }

        /// <summary>
        /// Wraps a native type code that already exists, so no members are added here.
        /// </summary>
        internal EnumType(NativeTypeCode nativeTypeCode)
            : base(nativeTypeCode)
        {
        }

        public ExtensibilityKind ExtensibilityKind => Native.ExtensibilityKind;

        /// <summary>
        /// Read from the native type code on each access.
        /// </summary>
        public IEnumerable<EnumMember> Members => Native.EnumMembers;

        public uint MemberCount => Native.MemberCount;

        /// <summary>The enumerator with the given name, or null.</summary>
        public EnumMember GetMember(string name)
        {
            // A linear scan using string ==, which is ordinal and case-sensitive. Where names
            // repeat, the first one in Members wins.
            return Members.FirstOrDefault(m => m.Name == name);
        }

        /// <summary>The enumerator with the given ordinal, or null.</summary>
        public EnumMember GetMember(int ordinal)
        {
            // A linear scan on every call; where ordinals repeat, the first matching member wins.
            return Members.FirstOrDefault(m => m.Ordinal == ordinal);
        }
    }
}
