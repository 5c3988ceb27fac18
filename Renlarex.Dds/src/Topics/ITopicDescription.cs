using System;

using Renlarex.Dds.Domain;
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Exceptions;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.NativeInterface.Topics;
using static Renlarex.Dds.NativeInterface.Exceptions.DdsExceptionExt;

namespace Renlarex.Dds.Topics
{ 
    /// <summary>
    /// Generic non-template interface to <see cref="Topic{T}"/> and <see cref="ContentFilteredTopic{T}"/>
    /// topics.
    /// </summary>
    /// <remarks>
    /// <para>
    /// <see cref="ITopicDescription"/> is a base interface for data type agnostic
    /// <see cref="DomainParticipant.CreateTopic(string, string)"/> and
    /// <see cref="DomainParticipant.CreateContentFilteredTopic{T}(string,
    /// Topic{T},string,string[])"/> and allows users to store and process topics of
    /// different types in the same collection and to pass them around without generifying the
    /// calling methods.
    /// </para>
    /// <para>
    /// The <see cref="IDisposable"/> interface lets the users use the <c>using</c> keyword to
    /// dispose of the class as soon as the resources that it holds are no longer in use. The
    /// users may also call the <c>Dispose()</c> method explicitly.
    /// </para>
    /// <para>
    /// This use of the Dispose pattern ensures that unmanaged resources (resources used internally
    /// by RENLAREX Connext) that are referenced by the object are destroyed before the release of the
    /// object that references them.
    /// </para>
    /// </remarks>
    /// <seealso cref="Topic{T}"/>
    /// <seealso cref="TypeSupport{T}"/>
    /// <seealso cref="ContentFilteredTopic{T}"/>
    public interface ITopicDescription : IDisposable
    {
        /// <summary>
        /// Get the DomainParticipant to which this Topic belongs.
        /// </summary>
        DomainParticipant DomainParticipant { get; }

        /// <summary>
        /// Gets the name of the Topic.
        /// </summary>
        /// <remarks>
        /// Topic names may not contain control characters or embedded nulls.
        /// </remarks>
        string Name { get; }

        /// <summary>
        /// Gets the name of the type that the Topic refers to.
        /// </summary>
        string TypeName { get; }
    }
}
