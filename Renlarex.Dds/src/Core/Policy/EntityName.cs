/*
 * Holds an entity name and a role name, either of which may be null, and converts them to and from
 * the native DDS_EntityNameQosPolicy struct. A value can be made from a builder, from a native
 * struct, from the public constructor, or implicitly from a single string. Default is read once
 * from a freshly initialized native struct, which is finalized straight after. Equality, hashing
 * and ToString all use the two strings.
 */
using System;
using Omg.Dds.Core.Policy;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Utility;

namespace Renlarex.Dds.Core.Policy
{
    [Changeable(ChangeableWhen.UntilEnable)]
    public sealed class EntityName : IEquatable<EntityName>
    {
        /// <inheritdoc/>
        [MaybeNull]
        public string Name { get; }

        /// <inheritdoc/>
        [MaybeNull]
        public string RoleName { get; }

        public static EntityName Default { get; } = CreateDefault();

        private static EntityName CreateDefault()
        {
            Renlarex.Dds.NativeInterface.Generated.DDS_EntityNameQosPolicy n;
            Renlarex.Dds.NativeInterface.Generated.DDS_EntityNameQosPolicy.initialize(out n);
            // The finally block finalizes the native struct even if reading the strings throws.
            try {
                return new EntityName(ref n);
            } finally {
                Renlarex.Dds.NativeInterface.Generated.DDS_EntityNameQosPolicy.finalize(ref n);
            }
        }

        internal EntityName(EntityNameBuilder data)
        {
            Name = data.Name;
            RoleName = data.RoleName;
        }

        internal EntityName(ref Renlarex.Dds.NativeInterface.Generated.DDS_EntityNameQosPolicy native)
        {
            Name = StringHelper.FromNative(native.name);
            RoleName = StringHelper.FromNative(native.role_name);
        }

        public EntityName(
            [AllowNull]
            string name,
            [AllowNull]
            string roleName = null)
        {
            Name = name;
            RoleName = roleName;
        }

        /// <summary>
        /// This lets a plain string be used wherever an EntityName is expected. Only the name is
        /// set, and the role name stays null.
        /// </summary>
        public static implicit operator EntityName(string name)
        {
            return new EntityName(name);
        }

        /// <inheritdoc/>
        public EntityName With(Action<EntityNameBuilder> build)
        {
            EntityNameBuilder builder =
                new EntityNameBuilder(this);
            build(builder);
            return builder.Build();
        }

        /// <summary>
        /// Nothing here initializes native first; both strings are written by StringHelper into the
        /// struct the caller passes.
        /// </summary>
        internal void ToNative(
            ref Renlarex.Dds.NativeInterface.Generated.DDS_EntityNameQosPolicy native)
        {
            StringHelper.ToNative(Name, ref native.name);
            StringHelper.ToNative(RoleName, ref native.role_name);
        }

        public override bool Equals(object other)
        {
            return Equals(other as EntityName);
        }

        public override int GetHashCode()
        {
            // Silence warning when using Roslyn compiler
            #pragma warning disable RS1024
            HashCode result = new HashCode();
            #pragma warning restore RS1024
            result.Add(Name);
            result.Add(RoleName);
            return result.ToHashCode();
        }

        /// <inheritdoc/>
        public bool Equals(EntityName other)
        {
            if (other == null)
            {
                return false;
            }
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }
            // String == compares text, and two nulls are equal, so a pair of default-built names
            // with null parts compare equal.
            return this.Name == other.Name && this.RoleName == other.RoleName;
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            // A null part prints as empty text. For example, new EntityName("a") gives "[Name = a,
            // RoleName = ]".
            return "[Name = " + this.Name + ", RoleName = " + this.RoleName + "]";
        }
    }
}
