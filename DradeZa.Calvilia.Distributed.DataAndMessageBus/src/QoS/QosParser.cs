/*
 * Builds the QoS profile objects for each communication use case and tells the profile classes
 * whether a custom profile exists. The public overloads and the explicit IQosParser
 * implementations construct the same profiles with the same defaults; they differ only in the
 * returned type. HasCustomQosProfile asks QosProvider.Default for the profile names in the
 * QOS_LIBRARY library. Each profile constructor shown calls it once, so a profile uses its custom
 * variant only when the library lists that exact name. Profile names are joined with the library
 * as "library::profile" before they are passed to the provider.
 */
using System.Linq;
using Renlarex.Dds.Core;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.QoS
{
    /// <summary>
    /// Factory for the IQosProfiles.
    /// </summary>
    public class QosParser : IQosParser
    {
        #region Internal Constants
        internal const string CUSTOM_QOS_FILE = @"StdkCustomQos.xml";
        /// <summary>
        /// Library prefix used in every "library::profile" string built by the profile classes, and
        /// the library whose profile list HasCustomQosProfile searches.
        /// </summary>
        internal const string QOS_LIBRARY = @"StdkQosLibrary";
        internal const string DEFAULT_QOS_PROFILE = @"DefaultQosProfile";
        internal const string CUSTOM_DEFAULT_QOS_PROFILE = @"CustomDefaultQosProfile";
        internal const string STATE_INFORMATION_QOS_PROFILE = @"StateInformationQosProfile";
        internal const string CUSTOM_STATE_INFORMATION_QOS_PROFILE = @"CustomStateInformationQosProfile";
        internal const string CONTINUOUS_DATA_QOS_PROFILE = @"ContinuousDataQosProfile";
        internal const string CUSTOM_CONTINUOUS_DATA_QOS_PROFILE = @"CustomContinuousDataQosProfile";
        internal const string REMOTE_COMMAND_QOS_PROFILE = @"RemoteCommandQosProfile";
        internal const string CUSTOM_REMOTE_COMMAND_QOS_PROFILE = @"CustomRemoteCommandQosProfile";
        /// <summary>
        /// LivelinessQosProfile picks CUSTOM_LIVELINESS_QOS_PROFILE when the library lists it,
        /// otherwise this name.
        /// </summary>
        internal const string LIVELINESS_QOS_PROFILE = @"LivelinessQosProfile";
        internal const string LIVELINESS_INFO_QOS_PROFILE = @"LivelinessInfoQosProfile";
        internal const string CUSTOM_LIVELINESS_QOS_PROFILE = @"CustomLivelinessQosProfile";
        internal const string CUSTOM_LIVELINESS_INFO_QOS_PROFILE = @"CustomLivelinessInfoQosProfile";
        #endregion Internal Constants
        
        #region Internal Methods
        /// <summary>
        /// Internal, so code outside this assembly cannot construct a parser directly.
        /// </summary>
        internal QosParser()
        {
        }
        #endregion Internal Methods
        
        #region Public Methods

        /// <summary>
        /// With no arguments the profile gets Low priority and a minimum update interval of 0.
        /// </summary>
        public AbstractQosProfile CreateContinuousDataQosProfile()
        {
            return new ContinuousDataQosProfile(PublicationPriorityKind.Low, 0);
        }
        public AbstractQosProfile CreateContinuousDataQosProfile(PublicationPriorityKind priority)
        {
            return new ContinuousDataQosProfile(priority, 0);
        }

        public AbstractQosProfile CreateContinuousDataQosProfile(PublicationPriorityKind priority, int minUpdateInterval)
        {
            return new ContinuousDataQosProfile(priority, minUpdateInterval);
        }

        /// <summary>
        /// Explicit interface members give IQosParser callers the same objects as the public
        /// overloads, typed as IContinuousDataQosProfile.
        /// </summary>
        IContinuousDataQosProfile IQosParser.CreateContinuousDataQosProfile(PublicationPriorityKind priority, int minUpdateInterval)
        {
            return new ContinuousDataQosProfile(priority, minUpdateInterval);
        }

        IContinuousDataQosProfile IQosParser.CreateContinuousDataQosProfile()
        {
            return new ContinuousDataQosProfile(PublicationPriorityKind.Low, 0);
        }

        IContinuousDataQosProfile IQosParser.CreateContinuousDataQosProfile(PublicationPriorityKind priority)
        {
            return new ContinuousDataQosProfile(priority, 0);
        }

        IStateInformationQosProfile IQosParser.CreateStateInformationQosProfile(PublicationPriorityKind priority)
        {
            return new StateInformationQosProfile(priority);
        }


        /// <summary>
        /// Without an argument the state information profile gets Low priority.
        /// </summary>
        public AbstractQosProfile CreateStateInformationQosProfile()
        {
            return new StateInformationQosProfile(PublicationPriorityKind.Low);
        }
        public AbstractQosProfile CreateStateInformationQosProfile(PublicationPriorityKind priority)
        {
            return new StateInformationQosProfile(priority);
        }


        IStateInformationQosProfile IQosParser.CreateStateInformationQosProfile()
        {
            return new StateInformationQosProfile(PublicationPriorityKind.Low);
        }

        #endregion Public Methods

        #region Internal methods

        /// <summary>
        /// Uses an exact, case-sensitive string match. The provider is queried again on every call,
        /// and each profile instance calls this from its constructor.
        /// </summary>
        internal static bool HasCustomQosProfile(string customProfile)
        {
            return QosProvider.Default.GetQosProfiles(QOS_LIBRARY).Any(s => s == customProfile);
        }

        internal RemoteCommandQosProfile CreateRemoteCommandQosProfile()
        {
            // The default lifespan is 3000 ms, so the writer QoS from this profile carries a
            // 3-second lifespan on every topic.
            return new RemoteCommandQosProfile(3000);
        }

        internal RemoteCommandQosProfile CreateRemoteCommandQosProfile(int lifespanMilliseconds)
        {
            // A value of 0 gives an infinite lifespan. A negative value is rejected by the
            // RemoteCommandQosProfile constructor.
            return new RemoteCommandQosProfile(lifespanMilliseconds);
        }

        internal LivelinessQosProfile CreateLivelinessQosProfile()
        {
            return new LivelinessQosProfile();
        }

        internal LivelinessInfoQosProfile CreateLivelinessInfoQosProfile()
        {
            return new LivelinessInfoQosProfile();
        }
        
        #endregion Internal methods
        

    }
}
