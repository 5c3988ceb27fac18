// Missing piece of the vendored DDS library: the builder of structure types, in the style of
// UnionBuilder.
using System;
using System.Collections.Generic;
using Omg.Types;
using Renlarex.Utility;

namespace Renlarex.Types.Dynamic
{
    /// <summary>
    /// Collects a structure's name, optional base, extensibility (Extensible unless changed) and
    /// ordered members. Each With and Add call returns this builder, so calls chain, and Create
    /// hands it to the factory.
    /// </summary>
    public sealed class StructBuilder
    {
        private readonly DynamicTypeFactory factory;

        internal StructBuilder(DynamicTypeFactory factory)
        {
            this.factory = factory;
        }

        /// <summary>
        /// Starts from an existing structure by copying its name, parent, extensibility and member
        /// entries into this builder. Members added afterwards go into the builder's own list and
        /// leave type.Members as it was, while the member objects themselves are shared.
        /// </summary>
        internal StructBuilder(DynamicTypeFactory factory, StructType type)
        {
            this.factory = factory;
            Name = type.Name;
            Parent = type.Parent;
            ExtensibilityKind = type.ExtensibilityKind;
            ((List<StructMember>)Members).AddRange(type.Members);
        }

        public string Name { get; private set; }

        /// <summary>The base structure, or null.</summary>
        public StructType Parent { get; private set; }

        public ExtensibilityKind ExtensibilityKind { get; private set; }
            = ExtensibilityKind.Extensible;

        public IList<StructMember> Members { get; } = new List<StructMember>();

        public StructBuilder WithName(string name)
        {
            Name = Renlarex.Utility.Nullable.NotNull(name);
            return this;
        }

        /// <summary>
        /// Unlike WithName, this accepts null, which means no base structure.
        /// </summary>
        public StructBuilder WithParent(StructType parent)
        {
            Parent = parent;
            return this;
        }

        public StructBuilder WithExtensibility(ExtensibilityKind kind)
        {
            ExtensibilityKind = kind;
            return this;
        }

        public StructBuilder AddMember(StructMember member)
        {
            Members.Add(Renlarex.Utility.Nullable.NotNull(member));
            return this;
        }

        /// <summary>
        /// Both AddMembers overloads cast Members back to the List created above and add the items
        /// in the given order, without NotNull.
        /// </summary>
        public StructBuilder AddMembers(params StructMember[] members)
        {
            ((List<StructMember>)Members).AddRange(members);
            return this;
        }

        public StructBuilder AddMembers(IEnumerable<StructMember> members)
        {
            ((List<StructMember>)Members).AddRange(members);
            return this;
        }

        /// <summary>
        /// Name is the only required setting; the parent, the extensibility and even an empty
        /// member list are passed to the factory as they are.
        /// </summary>
        public StructType Create()
        {
            if (Name == null)
            {
                throw new ArgumentNullException(nameof(Name));
            }
            return factory.CreateStruct(this);
        }
    }
}
