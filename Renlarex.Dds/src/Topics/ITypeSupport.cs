/*
 * Declares a public non-generic interface whose single read-only property gives the DynamicType
 * describing the supported type.
 */
using Renlarex.Dds.Domain;
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Exceptions;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.NativeInterface.Topics;
using Renlarex.Types.Dynamic;
using static Renlarex.Dds.NativeInterface.Exceptions.DdsExceptionExt;


namespace Renlarex.Dds.Topics
{
    public interface ITypeSupport
    {
        #region Properties

        DynamicType DynamicType { get; }

        #endregion Properties
    }
}
