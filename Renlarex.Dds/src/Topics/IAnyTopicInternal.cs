using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Exceptions;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.NativeInterface.Topics;
using Renlarex.Dds.Core.Status;

namespace Renlarex.Dds.Topics
{
    /// <summary>
    /// This internal interface is required to invoke the InconsistentTopic event on topics that
    /// are processed internally by an event handler rather than via virtual method overrides.
    /// </summary>
    internal interface IAnyTopicInternal : IAnyTopic
    {
        NativeInterface.Topics.NativeTopic Native
        {
            get;
        }

        #region Methods

        /// <summary>
        /// Lets internal dispatch raise the public InconsistentTopic event on a topic known only
        /// through this interface, without knowing its data type.
        /// </summary>
        void InvokeInconsistentTopic(InconsistentTopicStatus status);

        #endregion Methods
    }
}
