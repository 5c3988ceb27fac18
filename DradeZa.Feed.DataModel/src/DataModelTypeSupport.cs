/*
 * Pairs each of six data-model types with a TypeSupport subclass that holds the type's plugin and
 * a lazily built public dynamic type. Each class exposes one shared Instance, obtained from the
 * service environment's TypeSupportFactory. The plugins of RealTime, Marker and MonitoringEndpoint
 * take the dynamic types of their StfTime and TimeCode members from the StfTime and
 * QuamemexTimeCode Instances.
 */
namespace DradeZa.Feed.DataModel
{
    public class RemoteCommandChannelConfigurationSupport : global::Renlarex.Dds.Topics.TypeSupport<global::DradeZa.Feed.DataModel.RemoteCommandChannelConfiguration>
    {
        /// <summary>
        /// One shared object per class, created by the static initializer before its first use and
        /// obtained from the environment's TypeSupportFactory, which is given both the support
        /// class and the data type it serves.
        /// </summary>
        public static RemoteCommandChannelConfigurationSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<RemoteCommandChannelConfigurationSupport, RemoteCommandChannelConfiguration>();
        /// <summary>
        /// Each run of this constructor creates a fresh plugin object. The Lazy delays
        /// CreateDynamicType(isPublic: true) until its Value is first read, so the public variant
        /// of the type is built at most once per support object and not at construction.
        /// </summary>
        public RemoteCommandChannelConfigurationSupport() : base(new global::DradeZa.Feed.DataModel.Implementation.RemoteCommandChannelConfigurationPlugin(), new System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(
            () => global::DradeZa.Feed.DataModel.Implementation.RemoteCommandChannelConfigurationPlugin.CreateDynamicType(isPublic: true)))
        {
        }
    }

    /// <summary>
    /// Same pattern for StfTime; RealTime, Marker and MonitoringEndpoint read this Instance to get
    /// the type of their StfTime member, so it must be creatable before any of those types is
    /// built.
    /// </summary>
    public class StfTimeSupport : global::Renlarex.Dds.Topics.TypeSupport<global::DradeZa.Feed.DataModel.StfTime>
    {
        public static StfTimeSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<StfTimeSupport, StfTime>();
        public StfTimeSupport() : base(new global::DradeZa.Feed.DataModel.Implementation.StfTimePlugin(), new System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(
            () => global::DradeZa.Feed.DataModel.Implementation.StfTimePlugin.CreateDynamicType(isPublic: true)))
        {
        }
    }

    /// <summary>
    /// Binds STFTimes, a type apart from StfTime above, to STFTimesPlugin; the two names differ
    /// only in letter case, so take care not to swap them when editing either class.
    /// </summary>
    public class STFTimesSupport : global::Renlarex.Dds.Topics.TypeSupport<global::DradeZa.Feed.DataModel.STFTimes>
    {
        public static STFTimesSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<STFTimesSupport, STFTimes>();
        public STFTimesSupport() : base(new global::DradeZa.Feed.DataModel.Implementation.STFTimesPlugin(), new System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(
            () => global::DradeZa.Feed.DataModel.Implementation.STFTimesPlugin.CreateDynamicType(isPublic: true)))
        {
        }
    }

    /// <summary>
    /// Same pattern for TopicConfiguration: a new TopicConfigurationPlugin for the base, and a
    /// public dynamic type built only when the Lazy is first read.
    /// </summary>
    public class TopicConfigurationSupport : global::Renlarex.Dds.Topics.TypeSupport<global::DradeZa.Feed.DataModel.TopicConfiguration>
    {
        public static TopicConfigurationSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<TopicConfigurationSupport, TopicConfiguration>();
        public TopicConfigurationSupport() : base(new global::DradeZa.Feed.DataModel.Implementation.TopicConfigurationPlugin(), new System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(
            () => global::DradeZa.Feed.DataModel.Implementation.TopicConfigurationPlugin.CreateDynamicType(isPublic: true)))
        {
        }
    }

    /// <summary>
    /// Binds QuamemexTimeCode to its plugin; RealTime, Marker and the monitoring types take their
    /// TimeCode member type from this Instance.
    /// </summary>
    public class QuamemexTimeCodeSupport : global::Renlarex.Dds.Topics.TypeSupport<global::DradeZa.Feed.DataModel.QuamemexTimeCode>
    {
        public static QuamemexTimeCodeSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<QuamemexTimeCodeSupport, QuamemexTimeCode>();
        public QuamemexTimeCodeSupport() : base(new global::DradeZa.Feed.DataModel.Implementation.QuamemexTimeCodePlugin(), new System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(
            () => global::DradeZa.Feed.DataModel.Implementation.QuamemexTimeCodePlugin.CreateDynamicType(isPublic: true)))
        {
        }
    }

    /// <summary>
    /// Binds QuamemexTimeCodes to its plugin and lazy public dynamic type.
    /// </summary>
    public class QuamemexTimeCodesSupport : global::Renlarex.Dds.Topics.TypeSupport<global::DradeZa.Feed.DataModel.QuamemexTimeCodes>
    {
        public static QuamemexTimeCodesSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<QuamemexTimeCodesSupport, QuamemexTimeCodes>();
        public QuamemexTimeCodesSupport() : base(new global::DradeZa.Feed.DataModel.Implementation.QuamemexTimeCodesPlugin(), new System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(
            () => global::DradeZa.Feed.DataModel.Implementation.QuamemexTimeCodesPlugin.CreateDynamicType(isPublic: true)))
        {
        }
    }
}
