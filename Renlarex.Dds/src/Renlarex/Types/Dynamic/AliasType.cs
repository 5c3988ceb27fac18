using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface;

namespace Renlarex.Types.Dynamic
{
    /// <summary>
    /// Dynamic type that represents an alias, as defined in the IDL language.
    /// </summary>
    /// <remarks>
    /// Example:
    /// <c>typedef Dummy New Name;</c>
    /// </remarks>
    public class AliasType : DynamicType
    {
        /// <summary>
        /// The native type code is built from the native type code of relatedType, so relatedType
        /// must not be null.
        /// </summary>
        internal AliasType(
            string name,
            DynamicType relatedType,
            bool isExternal,
            bool sharedTypeCode)
            : base(NativeTypeCode.CreateAliasTypeCode(
                name,
                relatedType.Native,
                isExternal,
                sharedTypeCode))
        {
        }

        internal AliasType(NativeTypeCode nativeTypeCode)
            : base(nativeTypeCode)
        {
        }

        /// <summary>
        /// Property indicating if this instance aliases a non local type.
        /// </summary>
        /// <remarks>
        /// Makes possible to create cross dependencies between files. Consider this file:
        /// <code>
        /// typedef Dummy ForwardDummy;
        /// </code>
        /// In this example, ForwardDummy is marked as 'IsExternal'.
        /// </remarks>
        public bool IsExternal => this.Native.IsAliasPointer;

        /// <summary>
        /// Gets the <see cref="Omg.Types.Dynamic.IDynamicType"/> that this alias is based on.
        /// </summary>
        /// <remarks>
        /// In the case of external alias types, this property may return 'null'.
        /// </remarks>
        public Omg.Types.Dynamic.IDynamicType RelatedType
        {
            // For an external alias this can be null, so callers must check before using it.
            get => this.Native.ContentType;
        }
    }
}
