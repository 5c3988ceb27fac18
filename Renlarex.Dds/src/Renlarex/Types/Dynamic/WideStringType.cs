/*
 * Describes a wide-string type backed by a native type code, with an optional length bound and
 * wide characters as its content type.
 */
using Renlarex.Dds.NativeInterface;
using Omg.Types.Dynamic;

namespace Renlarex.Types.Dynamic
{
    public class WideStringType : DynamicType, IStringType
    {
        #region Properties

        public uint Bounds => Native.Bounds;

        /// <summary>
        /// Fetches the wide-char primitive from the factory singleton each time it is read.
        /// </summary>
        public IDynamicType ContentType => DynamicTypeFactory.Instance.GetPrimitiveType<DynamicTypeFactory.WideCharType>();

        #endregion

        #region Constants

        /// <summary>
        /// Default bound; int.MaxValue converts to uint when passed to the constructor.
        /// </summary>
        public const int Unbounded = int.MaxValue;

        #endregion

        #region Constructors

        internal WideStringType(uint bounds = Unbounded)
            : base(NativeTypeCode.CreateWideStringTypeCode(bounds))
        {
        }

        internal WideStringType(NativeTypeCode nativeTypeCode)
            : base(nativeTypeCode)
        {
        }

        #endregion
    }
} // namespace Renlarex.Types.Dynamic
