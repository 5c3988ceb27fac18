using System;
using static Renlarex.Dds.NativeInterface.Exceptions.DdsExceptionExt;

using Renlarex.Dds.Domain;
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.NativeInterface.Exceptions;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.NativeInterface.Topics;
using Renlarex.Dds.Core.Data;
using Renlarex.Types.Dynamic;
using Renlarex.Dds.NativeInterface.Cdr;

namespace Renlarex.Dds.Topics
{
    /// <summary>
    /// A TypePlugin defines all of the serialization, deserialization, key extraction and other
    /// type-specific operations required to use a topic type.
    /// </summary>
    /// <remarks>
    /// The <see cref="IDisposable"/> interface lets the users use the <c>using</c> keyword to
    /// dispose of the class as soon as the resources that it holds are no longer in use. The
    /// users may also call the <c>Dispose()</c> method explicitly.
    /// </remarks>
    public interface ITypePlugin : IDisposable
    {
        /// <summary>
        /// Gets the <see cref="DynamicType"/> of the type plug-in.
        /// </summary>
        /// <remarks>
        /// This is the dynamic type that will be registered with a
        /// <see cref="DomainParticipant"/> when the type plug-in is registered.
        /// </remarks>
        DynamicType DynamicType { get; }

        /// <summary>
        /// Registers the type plug-in with the appropriate DomainParticipant.
        /// </summary>
        /// <param name="participant">The participant the type should be registered with.</param>
        /// <param name="typeName">The type name that the plug-in will be registered under.</param>
        void RegisterType(DomainParticipant participant,
                          string typeName);
    }


}
