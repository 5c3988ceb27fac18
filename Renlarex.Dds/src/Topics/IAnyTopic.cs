using System;

using Renlarex.Dds.Domain;
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Exceptions;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.NativeInterface.Topics;
using static Renlarex.Dds.NativeInterface.Exceptions.DdsExceptionExt;
using Renlarex.Dds.Core.Status;

namespace Renlarex.Dds.Topics
{
    /// <summary>
    /// Generic non-template interface to <see cref="Renlarex.Dds.Topics.Topic{T}"/>, so that topics of
    /// different data types can be placed in the same collection and passed around without
    /// templatizing (or generifying) a method or object.
    /// </summary>
    /// <remarks>
    /// <para>When using this interface, an object may need to be downcast to
    /// <see cref="Renlarex.Dds.Topics.Topic{T}"/> in order to perform topic-specific operations.
    /// </para>
    /// <para>The <see cref="IDisposable"/> interface contract in the C# API
    /// allows users to use the <c>using</c> keyword to dispose of the class of the resources that
    /// it holds when the object is no longer in use or to use the <c>Dispose()</c> method
    /// explicitly.</para>
    /// <para>This use of the Dispose pattern ensures that native resources held by the objects of
    /// the class are destroyed before an object of the class is deleted. This unmanaged
    /// resource release is for resources used internally by RENLAREX Connext instead of resources
    /// allocated by a user.</para>
    /// </remarks>
    /// <seealso cref="Topic{T}"/>
    /// <seealso cref="TypeSupport{T}"/>
    /// <seealso cref="ContentFilteredTopic{T}"/>
    public interface IAnyTopic
        : ITopicDescription
    {
        /// <summary>
        /// Get the InconsistentTopicStatus of the Topic.
        /// </summary>
        /// <remarks>
        /// Each time a new Topic is created, RENLAREX Connext tries to find an existing Topic with the
        /// same name within the specified domain. If an existing topic is
        /// found, RENLAREX Connext checks to ensure that the two Topic objects are consistent. If they
        /// are not consistent, RENLAREX Connext considers that a problem exists with the Topic and the
        /// InconsistentTopicStatus is updated.
        /// </remarks>
        /// <seealso cref="InconsistentTopic"/>
        /// <seealso cref="InconsistentTopicStatus"/>
        InconsistentTopicStatus InconsistentTopicStatus { get; }

        /// <summary>
        /// An event that fires when the <see cref="IAnyTopic"/> has found another topic with the
        /// same name but inconsistent characteristics.
        /// </summary>
        /// <seealso cref="InconsistentTopicStatus"/>
        event InconsistentTopicEventHandler InconsistentTopic;
    }
}
