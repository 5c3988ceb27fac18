// Type supports of the ServiceContract types that had only their plugin: each one pairs the type
// with its plugin in the pattern of ResultAndStart_DDSApi.cs (one shared instance, description built
// lazily from the plugin).

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Within this namespace the name Action binds to the contract type declared here, not to
    /// System.Action, so TypeSupport&lt;Action&gt; and the factory call below both refer to the
    /// feed's own Action.
    /// </summary>
    public class ActionSupport : global::Renlarex.Dds.Topics.TypeSupport<Action>
    {
        /// <summary>
        /// The static initializer fills Instance once through the service environment's
        /// TypeSupportFactory. Everything that reads Instance shares that single object, its plugin
        /// and its one lazily built description.
        /// </summary>
        public static ActionSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<ActionSupport, Action>();

        /// <summary>
        /// Each call makes a new ActionPlugin at once, while ActionPlugin.CreateDynamicType(true)
        /// is only wrapped in the Lazy and runs when the description is first read.
        /// </summary>
        public ActionSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.ActionPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.ActionPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Pairs Alert with AlertPlugin: the type argument of TypeSupport and the plugin given to base
    /// both name Alert, so a change to one needs the same change to the other.
    /// </summary>
    public class AlertSupport : global::Renlarex.Dds.Topics.TypeSupport<Alert>
    {
        /// <summary>
        /// Instance has only a getter, so once the static initializer has run, no code can replace
        /// the shared AlertSupport.
        /// </summary>
        public static AlertSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<AlertSupport, Alert>();

        public AlertSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.AlertPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.AlertPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Because the class has no explicit static constructor, the runtime may run the initializer of
    /// Instance at any time before Instance is first read, not exactly at that read.
    /// </summary>
    public class AlertTypeKindSupport : global::Renlarex.Dds.Topics.TypeSupport<AlertTypeKind>
    {
        public static AlertTypeKindSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<AlertTypeKindSupport, AlertTypeKind>();

        /// <summary>
        /// The Lazy uses its default thread mode. If several threads ask for the description at
        /// once, one runs AlertTypeKindPlugin.CreateDynamicType and the rest wait and receive that
        /// same result.
        /// </summary>
        public AlertTypeKindSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.AlertTypeKindPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.AlertTypeKindPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// If the factory call throws while Instance is initialized, the runtime reports a
    /// TypeInitializationException, and every later access to AnimalSpecieKindSupport.Instance
    /// throws it again.
    /// </summary>
    public class AnimalSpecieKindSupport : global::Renlarex.Dds.Topics.TypeSupport<AnimalSpecieKind>
    {
        public static AnimalSpecieKindSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<AnimalSpecieKindSupport, AnimalSpecieKind>();

        /// <summary>
        /// A Lazy built from a factory caches any exception it throws, so a failing
        /// CreateDynamicType makes every later read of the description rethrow instead of calling
        /// the plugin again.
        /// </summary>
        public AnimalSpecieKindSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.AnimalSpecieKindPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.AnimalSpecieKindPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// The factory gets both AnimalSpecificationSupport and AnimalSpecification as type arguments,
    /// and its result is stored in a property of this support's own type.
    /// </summary>
    public class AnimalSpecificationSupport : global::Renlarex.Dds.Topics.TypeSupport<AnimalSpecification>
    {
        public static AnimalSpecificationSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<AnimalSpecificationSupport, AnimalSpecification>();

        /// <summary>
        /// The constructor is public. Code that builds a second AnimalSpecificationSupport gets its
        /// own plugin and its own Lazy, and the description is built a second time on first read.
        /// </summary>
        public AnimalSpecificationSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.AnimalSpecificationPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.AnimalSpecificationPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// AnimalSupport and AnimalSpecificationSupport are independent classes: initializing the
    /// Instance of one never initializes the other, and each waits for use of its own class.
    /// </summary>
    public class AnimalSupport : global::Renlarex.Dds.Topics.TypeSupport<Animal>
    {
        public static AnimalSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<AnimalSupport, Animal>();

        /// <summary>
        /// The lambda reads no local or instance state and calls only the static CreateDynamicType,
        /// so the Lazy holds nothing but the deferred call itself.
        /// </summary>
        public AnimalSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.AnimalPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.AnimalPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Shared support for BaseAction. The BaseActionPlugin object exists as soon as the support is
    /// built, while the dynamic description behind the Lazy is never built if nothing asks for it.
    /// </summary>
    public class BaseActionSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseAction>
    {
        public static BaseActionSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseActionSupport, BaseAction>();

        public BaseActionSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseActionPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseActionPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// BaseActorSupport repeats the pattern for BaseActor; its Instance is a different object from
    /// BaseActionSupport.Instance, even though both plugins sit in the same Implementation
    /// namespace.
    /// </summary>
    public class BaseActorSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseActor>
    {
        public static BaseActorSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseActorSupport, BaseActor>();

        /// <summary>
        /// The global:: prefix starts every lookup at the root namespace, so names such as System
        /// and Renlarex cannot be captured by a namespace nested under DradeZa.
        /// </summary>
        public BaseActorSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseActorPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseActorPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for BaseAdditionalNameTitle. Reading Instance is the only step needed before use,
    /// since the static initializer finishes before the property returns its value.
    /// </summary>
    public class BaseAdditionalNameTitleSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseAdditionalNameTitle>
    {
        public static BaseAdditionalNameTitleSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseAdditionalNameTitleSupport, BaseAdditionalNameTitle>();

        /// <summary>
        /// Passing the plugin and the Lazy to base is all this constructor does; the body is empty
        /// and adds no state of its own.
        /// </summary>
        public BaseAdditionalNameTitleSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseAdditionalNameTitlePlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseAdditionalNameTitlePlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for BaseBinaryReference, built on TypeSupport&lt;BaseBinaryReference&gt;. The
    /// factory call and the plugin carry the same type name, which keeps the pairing visible in one
    /// place.
    /// </summary>
    public class BaseBinaryReferenceSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseBinaryReference>
    {
        public static BaseBinaryReferenceSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseBinaryReferenceSupport, BaseBinaryReference>();

        public BaseBinaryReferenceSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseBinaryReferencePlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseBinaryReferencePlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// BaseBracketCompetitorSupport and BaseBracketSupport are separate shared objects; code that
    /// uses both reads two Instance properties, each created by its own factory call.
    /// </summary>
    public class BaseBracketCompetitorSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseBracketCompetitor>
    {
        public static BaseBracketCompetitorSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseBracketCompetitorSupport, BaseBracketCompetitor>();

        /// <summary>
        /// A new BaseBracketCompetitorPlugin is made for each support constructed here, so two
        /// support objects of this class never hold the same plugin.
        /// </summary>
        public BaseBracketCompetitorSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseBracketCompetitorPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseBracketCompetitorPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for BaseBracket. Its description is requested from BaseBracketPlugin only through
    /// the Lazy, so the support can exist before that description has ever been built.
    /// </summary>
    public class BaseBracketSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseBracket>
    {
        /// <summary>
        /// The Lazy lives inside the support object, so the description can only be reached through
        /// this class after Instance has been created.
        /// </summary>
        public static BaseBracketSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseBracketSupport, BaseBracket>();

        public BaseBracketSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseBracketPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseBracketPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for BaseCodeDescription. Each derived class declares its own static Instance, so
    /// BaseCodeDescriptionSupport.Instance and BaseCodeValueSupport.Instance are separate fields.
    /// </summary>
    public class BaseCodeDescriptionSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseCodeDescription>
    {
        public static BaseCodeDescriptionSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseCodeDescriptionSupport, BaseCodeDescription>();

        public BaseCodeDescriptionSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseCodeDescriptionPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseCodeDescriptionPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for BaseCodeValue. The factory is reached through
    /// ServiceEnvironment.Instance.Internal, so a failure there surfaces when this class's statics
    /// initialize.
    /// </summary>
    public class BaseCodeValueSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseCodeValue>
    {
        public static BaseCodeValueSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseCodeValueSupport, BaseCodeValue>();

        public BaseCodeValueSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseCodeValuePlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseCodeValuePlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for BaseCompetitorPerformance, with a factory-made Instance and a constructor that
    /// defers CreateDynamicType(true) until the description is first read.
    /// </summary>
    public class BaseCompetitorPerformanceSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseCompetitorPerformance>
    {
        public static BaseCompetitorPerformanceSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseCompetitorPerformanceSupport, BaseCompetitorPerformance>();

        public BaseCompetitorPerformanceSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseCompetitorPerformancePlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseCompetitorPerformancePlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for BaseCompleteResultMedalKind, the type of BaseTeamMembersDetailedResult.Medal,
    /// which that type's default constructor sets to UNDEFINED.
    /// </summary>
    public class BaseCompleteResultMedalKindSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseCompleteResultMedalKind>
    {
        public static BaseCompleteResultMedalKindSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseCompleteResultMedalKindSupport, BaseCompleteResultMedalKind>();

        /// <summary>
        /// The medal kind's description is built the first time it is read, and from then on the
        /// Lazy returns that same DynamicType object.
        /// </summary>
        public BaseCompleteResultMedalKindSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseCompleteResultMedalKindPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseCompleteResultMedalKindPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for BaseCompleteResult. It is separate from BaseCompleteResultMedalKindSupport,
    /// which covers the medal kind, and each has its own Instance.
    /// </summary>
    public class BaseCompleteResultSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseCompleteResult>
    {
        public static BaseCompleteResultSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseCompleteResultSupport, BaseCompleteResult>();

        public BaseCompleteResultSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseCompleteResultPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseCompleteResultPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for BaseCupInfoStatusKind. Like every support here it is bound to the type, not to
    /// any particular value of it.
    /// </summary>
    public class BaseCupInfoStatusKindSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseCupInfoStatusKind>
    {
        public static BaseCupInfoStatusKindSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseCupInfoStatusKindSupport, BaseCupInfoStatusKind>();

        public BaseCupInfoStatusKindSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseCupInfoStatusKindPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseCupInfoStatusKindPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for BaseCupInfo. Its constructor only forwards the plugin and the Lazy to base, so
    /// anything else that happens at construction happens in the TypeSupport base constructor.
    /// </summary>
    public class BaseCupInfoSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseCupInfo>
    {
        public static BaseCupInfoSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseCupInfoSupport, BaseCupInfo>();

        public BaseCupInfoSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseCupInfoPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseCupInfoPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for BaseCup. Its Instance, BaseCupInfoSupport.Instance and
    /// BaseCupInfoStatusKindSupport.Instance are three separate objects, each made on first use of
    /// its own class.
    /// </summary>
    public class BaseCupSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseCup>
    {
        /// <summary>
        /// The factory result is stored once, so later reads of BaseCupSupport.Instance make no
        /// factory call and return the stored object.
        /// </summary>
        public static BaseCupSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseCupSupport, BaseCup>();

        public BaseCupSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseCupPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseCupPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for BaseCurrent, paired with BaseCurrentPlugin; BaseCurrentTypeKind has its own
    /// support just below.
    /// </summary>
    public class BaseCurrentSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseCurrent>
    {
        public static BaseCurrentSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseCurrentSupport, BaseCurrent>();

        public BaseCurrentSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseCurrentPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseCurrentPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for BaseCurrentTypeKind. The description lambda reaches BaseCurrentTypeKindPlugin
    /// only through its static CreateDynamicType, not through the plugin object passed to base.
    /// </summary>
    public class BaseCurrentTypeKindSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseCurrentTypeKind>
    {
        public static BaseCurrentTypeKindSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseCurrentTypeKindSupport, BaseCurrentTypeKind>();

        public BaseCurrentTypeKindSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseCurrentTypeKindPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseCurrentTypeKindPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for BaseDateTime. The Lazy's type parameter requires CreateDynamicType to return a
    /// DynamicType, so a change to that return type breaks this class at compile time.
    /// </summary>
    public class BaseDateTimeSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseDateTime>
    {
        public static BaseDateTimeSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseDateTimeSupport, BaseDateTime>();

        public BaseDateTimeSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseDateTimePlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseDateTimePlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for BaseDetailedResultParticipantTypeKind. It is a separate class from
    /// BaseTeamMembersDetailedResultParticipantTypeKindSupport further down, with its own plugin
    /// and its own Instance.
    /// </summary>
    public class BaseDetailedResultParticipantTypeKindSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseDetailedResultParticipantTypeKind>
    {
        public static BaseDetailedResultParticipantTypeKindSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseDetailedResultParticipantTypeKindSupport, BaseDetailedResultParticipantTypeKind>();

        public BaseDetailedResultParticipantTypeKindSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseDetailedResultParticipantTypeKindPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseDetailedResultParticipantTypeKindPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for BaseDetailedResult, the element type of BaseTeamMembersDetailedResult.Members.
    /// That class deep-copies each member through the BaseDetailedResult copy constructor.
    /// </summary>
    public class BaseDetailedResultSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseDetailedResult>
    {
        /// <summary>
        /// Instance is created once, when the class initializes, however many BaseDetailedResult
        /// values the Members sequences hold.
        /// </summary>
        public static BaseDetailedResultSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseDetailedResultSupport, BaseDetailedResult>();

        public BaseDetailedResultSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseDetailedResultPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseDetailedResultPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for BaseElement. Nothing in this class holds a BaseElement value, only the plugin
    /// and the deferred description of the type.
    /// </summary>
    public class BaseElementSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseElement>
    {
        /// <summary>
        /// The argument order to base is the same in every constructor in this file: the plugin
        /// first, then the Lazy description.
        /// </summary>
        public static BaseElementSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseElementSupport, BaseElement>();

        public BaseElementSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseElementPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseElementPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for BaseExtension, the element type of the Details sequences in BaseStat,
    /// BaseStatItem and BaseTeamMembersDetailedResult. All three copy these elements through the
    /// BaseExtension copy constructor.
    /// </summary>
    public class BaseExtensionSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseExtension>
    {
        public static BaseExtensionSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseExtensionSupport, BaseExtension>();

        /// <summary>
        /// Creating the plugin at once and the description lazily lets a support exist without
        /// running CreateDynamicType until some code reads the description.
        /// </summary>
        public BaseExtensionSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseExtensionPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseExtensionPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for BaseFormattedName, in the same two-step form: the plugin now, the description on
    /// first read of the Lazy.
    /// </summary>
    public class BaseFormattedNameSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseFormattedName>
    {
        public static BaseFormattedNameSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseFormattedNameSupport, BaseFormattedName>();

        public BaseFormattedNameSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseFormattedNamePlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseFormattedNamePlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for BaseIntermediateSpecifications. It and BaseIntermediateSupport are unrelated
    /// classes, so initializing one never triggers the other's factory call.
    /// </summary>
    public class BaseIntermediateSpecificationsSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseIntermediateSpecifications>
    {
        public static BaseIntermediateSpecificationsSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseIntermediateSpecificationsSupport, BaseIntermediateSpecifications>();

        public BaseIntermediateSpecificationsSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseIntermediateSpecificationsPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseIntermediateSpecificationsPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for BaseIntermediate. The qualified names inside base(...) resolve at compile time,
    /// so a renamed BaseIntermediatePlugin fails the build rather than the run.
    /// </summary>
    public class BaseIntermediateSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseIntermediate>
    {
        public static BaseIntermediateSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseIntermediateSupport, BaseIntermediate>();

        public BaseIntermediateSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseIntermediatePlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseIntermediatePlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for BaseItemNamesList; BaseNamesListSupport below covers a differently named type
    /// and shares nothing with this one.
    /// </summary>
    public class BaseItemNamesListSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseItemNamesList>
    {
        public static BaseItemNamesListSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseItemNamesListSupport, BaseItemNamesList>();

        public BaseItemNamesListSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseItemNamesListPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseItemNamesListPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for BaseJudge. When several threads first read Instance, the runtime orders them and
    /// runs the class's static initializer once.
    /// </summary>
    public class BaseJudgeSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseJudge>
    {
        public static BaseJudgeSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseJudgeSupport, BaseJudge>();

        public BaseJudgeSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseJudgePlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseJudgePlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for BaseLight. Its Instance and constructor match the rest of the file, with
    /// BaseLightPlugin as the only part specific to this type.
    /// </summary>
    public class BaseLightSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseLight>
    {
        public static BaseLightSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseLightSupport, BaseLight>();

        public BaseLightSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseLightPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseLightPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for BaseLocation. The factory call sits in a static initializer, so no caller can
    /// pass it arguments or catch its original exception directly.
    /// </summary>
    public class BaseLocationSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseLocation>
    {
        public static BaseLocationSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseLocationSupport, BaseLocation>();

        public BaseLocationSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseLocationPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseLocationPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for BaseMatchStatus. No copy of the support is made here, and Instance is the same
    /// reference on every read.
    /// </summary>
    public class BaseMatchStatusSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseMatchStatus>
    {
        /// <summary>
        /// Two threads reading Instance get the same reference, since the property is set once and
        /// never written again.
        /// </summary>
        public static BaseMatchStatusSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseMatchStatusSupport, BaseMatchStatus>();

        public BaseMatchStatusSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseMatchStatusPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseMatchStatusPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for BaseMeasurementDateTime, separate from BaseDateTimeSupport above although the
    /// names overlap; each describes its own type through its own plugin.
    /// </summary>
    public class BaseMeasurementDateTimeSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseMeasurementDateTime>
    {
        public static BaseMeasurementDateTimeSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseMeasurementDateTimeSupport, BaseMeasurementDateTime>();

        public BaseMeasurementDateTimeSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseMeasurementDateTimePlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseMeasurementDateTimePlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for BaseName. A new lambda is given to the Lazy for each support constructed, but it
    /// does not run until the description is needed.
    /// </summary>
    public class BaseNameSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseName>
    {
        public static BaseNameSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseNameSupport, BaseName>();

        public BaseNameSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseNamePlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseNamePlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for BaseNamesList; it does not cover the similarly named type handled by
    /// BaseItemNamesListSupport.
    /// </summary>
    public class BaseNamesListSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseNamesList>
    {
        public static BaseNamesListSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseNamesListSupport, BaseNamesList>();

        public BaseNamesListSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseNamesListPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseNamesListPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for BasePerformance. BaseCompetitorPerformanceSupport covers the other performance
    /// type, and the two share no state.
    /// </summary>
    public class BasePerformanceSupport : global::Renlarex.Dds.Topics.TypeSupport<BasePerformance>
    {
        public static BasePerformanceSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BasePerformanceSupport, BasePerformance>();

        public BasePerformanceSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BasePerformancePlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BasePerformancePlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for BasePeriod. Instance can be read before any BasePeriod value exists, since it
    /// depends only on the class's static initialization.
    /// </summary>
    public class BasePeriodSupport : global::Renlarex.Dds.Topics.TypeSupport<BasePeriod>
    {
        public static BasePeriodSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BasePeriodSupport, BasePeriod>();

        public BasePeriodSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BasePeriodPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BasePeriodPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for BasePlace, in the same plugin-plus-Lazy form as its neighbours.
    /// </summary>
    public class BasePlaceSupport : global::Renlarex.Dds.Topics.TypeSupport<BasePlace>
    {
        public static BasePlaceSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BasePlaceSupport, BasePlace>();

        public BasePlaceSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BasePlacePlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BasePlacePlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for BasePool. Because the Lazy publishes one value, every reader of this support's
    /// description gets the same DynamicType reference.
    /// </summary>
    public class BasePoolSupport : global::Renlarex.Dds.Topics.TypeSupport<BasePool>
    {
        public static BasePoolSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BasePoolSupport, BasePool>();

        public BasePoolSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BasePoolPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BasePoolPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for BasePrevious. The argument true passed to CreateDynamicType is the same for
    /// every support in the file, so all descriptions are requested the same way.
    /// </summary>
    public class BasePreviousSupport : global::Renlarex.Dds.Topics.TypeSupport<BasePrevious>
    {
        public static BasePreviousSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BasePreviousSupport, BasePrevious>();

        public BasePreviousSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BasePreviousPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BasePreviousPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for BaseRally. The factory result is assigned to a BaseRallySupport property, so it
    /// has this exact support type.
    /// </summary>
    public class BaseRallySupport : global::Renlarex.Dds.Topics.TypeSupport<BaseRally>
    {
        public static BaseRallySupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseRallySupport, BaseRally>();

        public BaseRallySupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseRallyPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseRallyPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for BaseRank, the type of BaseStatItem's ValueRank, AverageRank and CumRank members;
    /// BaseStatItem copies each present rank through the BaseRank copy constructor.
    /// </summary>
    public class BaseRankSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseRank>
    {
        /// <summary>
        /// One Instance serves all three rank members. Hashing and equality of those ranks stay in
        /// BaseRank's own GetHashCode and Equals, not in this support.
        /// </summary>
        public static BaseRankSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseRankSupport, BaseRank>();

        public BaseRankSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseRankPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseRankPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for BaseRecordInformation. BaseRecordSupport next covers BaseRecord, and the two
    /// classes initialize independently.
    /// </summary>
    public class BaseRecordInformationSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseRecordInformation>
    {
        public static BaseRecordInformationSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseRecordInformationSupport, BaseRecordInformation>();

        public BaseRecordInformationSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseRecordInformationPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseRecordInformationPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for BaseRecord. As everywhere in this file, the class declares no fields beyond its
    /// static Instance.
    /// </summary>
    public class BaseRecordSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseRecord>
    {
        public static BaseRecordSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseRecordSupport, BaseRecord>();

        public BaseRecordSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseRecordPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseRecordPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for BaseTeamMembersDetailedResultParticipantTypeKind, the type of
    /// BaseTeamMembersDetailedResult.ParticipantType. That class's default constructor sets this
    /// member to UNDEFINED, and its Equals compares it through the kind's own Equals.
    /// </summary>
    public class BaseTeamMembersDetailedResultParticipantTypeKindSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseTeamMembersDetailedResultParticipantTypeKind>
    {
        /// <summary>
        /// The description is built on first read, not when a BaseTeamMembersDetailedResult is
        /// constructed, since that constructor never touches this support.
        /// </summary>
        public static BaseTeamMembersDetailedResultParticipantTypeKindSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseTeamMembersDetailedResultParticipantTypeKindSupport, BaseTeamMembersDetailedResultParticipantTypeKind>();

        public BaseTeamMembersDetailedResultParticipantTypeKindSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseTeamMembersDetailedResultParticipantTypeKindPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseTeamMembersDetailedResultParticipantTypeKindPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for BaseTemperatureCodeKind; BaseTemperatureUnitKindSupport next covers a separate
    /// type with its own plugin.
    /// </summary>
    public class BaseTemperatureCodeKindSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseTemperatureCodeKind>
    {
        public static BaseTemperatureCodeKindSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseTemperatureCodeKindSupport, BaseTemperatureCodeKind>();

        public BaseTemperatureCodeKindSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseTemperatureCodeKindPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseTemperatureCodeKindPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for BaseTemperatureUnitKind. Once built, its DynamicType is kept by the Lazy for as
    /// long as this support object lives.
    /// </summary>
    public class BaseTemperatureUnitKindSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseTemperatureUnitKind>
    {
        public static BaseTemperatureUnitKindSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseTemperatureUnitKindSupport, BaseTemperatureUnitKind>();

        public BaseTemperatureUnitKindSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseTemperatureUnitKindPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseTemperatureUnitKindPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for BaseUniformPartCodeKind, separate from BaseUniformPartPersonKindSupport, which
    /// follows.
    /// </summary>
    public class BaseUniformPartCodeKindSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseUniformPartCodeKind>
    {
        public static BaseUniformPartCodeKindSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseUniformPartCodeKindSupport, BaseUniformPartCodeKind>();

        public BaseUniformPartCodeKindSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseUniformPartCodeKindPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseUniformPartCodeKindPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for BaseUniformPartPersonKind. The two uniform-part supports can be initialized in
    /// either order, because neither refers to the other.
    /// </summary>
    public class BaseUniformPartPersonKindSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseUniformPartPersonKind>
    {
        public static BaseUniformPartPersonKindSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseUniformPartPersonKindSupport, BaseUniformPartPersonKind>();

        public BaseUniformPartPersonKindSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseUniformPartPersonKindPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseUniformPartPersonKindPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for BaseXOfYStatusKind, formed like the rest: a shared Instance and a constructor
    /// that hands base a plugin and a deferred description.
    /// </summary>
    public class BaseXOfYStatusKindSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseXOfYStatusKind>
    {
        public static BaseXOfYStatusKindSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseXOfYStatusKindSupport, BaseXOfYStatusKind>();

        public BaseXOfYStatusKindSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseXOfYStatusKindPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseXOfYStatusKindPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for BinaryPayloadTypeKind. It is independent of BaseBinaryReferenceSupport above,
    /// and neither class reads the other's Instance.
    /// </summary>
    public class BinaryPayloadTypeKindSupport : global::Renlarex.Dds.Topics.TypeSupport<BinaryPayloadTypeKind>
    {
        /// <summary>
        /// Arguments are evaluated before base runs, so if the plugin's constructor throws, this
        /// constructor fails before the Lazy is even created.
        /// </summary>
        public static BinaryPayloadTypeKindSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BinaryPayloadTypeKindSupport, BinaryPayloadTypeKind>();

        public BinaryPayloadTypeKindSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BinaryPayloadTypeKindPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BinaryPayloadTypeKindPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for CupTypeIdKind. Unlike the BaseCup supports its name has no Base prefix, but it
    /// is built the same way.
    /// </summary>
    public class CupTypeIdKindSupport : global::Renlarex.Dds.Topics.TypeSupport<CupTypeIdKind>
    {
        public static CupTypeIdKindSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<CupTypeIdKindSupport, CupTypeIdKind>();

        public CupTypeIdKindSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.CupTypeIdKindPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.CupTypeIdKindPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for OrganizationTypeKind. The static initializer runs under the runtime's
    /// type-initialization lock, so the factory is called once even when threads race to first use.
    /// </summary>
    public class OrganizationTypeKindSupport : global::Renlarex.Dds.Topics.TypeSupport<OrganizationTypeKind>
    {
        public static OrganizationTypeKindSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<OrganizationTypeKindSupport, OrganizationTypeKind>();

        public OrganizationTypeKindSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.OrganizationTypeKindPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.OrganizationTypeKindPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for ParticipantStatusKind; ParticipantTypeKindSupport next is a different class,
    /// although the two names differ by one word.
    /// </summary>
    public class ParticipantStatusKindSupport : global::Renlarex.Dds.Topics.TypeSupport<ParticipantStatusKind>
    {
        public static ParticipantStatusKindSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<ParticipantStatusKindSupport, ParticipantStatusKind>();

        public ParticipantStatusKindSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.ParticipantStatusKindPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.ParticipantStatusKindPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for ParticipantTypeKind. It is distinct from the two longer-named
    /// ParticipantTypeKind supports above, each of which pairs with its own plugin.
    /// </summary>
    public class ParticipantTypeKindSupport : global::Renlarex.Dds.Topics.TypeSupport<ParticipantTypeKind>
    {
        public static ParticipantTypeKindSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<ParticipantTypeKindSupport, ParticipantTypeKind>();

        public ParticipantTypeKindSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.ParticipantTypeKindPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.ParticipantTypeKindPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for PersonHandednessKind. A PersonHandednessKindPlugin is created for each support
    /// object, and the description waits for its first read.
    /// </summary>
    public class PersonHandednessKindSupport : global::Renlarex.Dds.Topics.TypeSupport<PersonHandednessKind>
    {
        public static PersonHandednessKindSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<PersonHandednessKindSupport, PersonHandednessKind>();

        public PersonHandednessKindSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.PersonHandednessKindPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.PersonHandednessKindPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for RaceInfoStatusKind. After the first read, Instance stays the same object for as
    /// long as the class is loaded.
    /// </summary>
    public class RaceInfoStatusKindSupport : global::Renlarex.Dds.Topics.TypeSupport<RaceInfoStatusKind>
    {
        public static RaceInfoStatusKindSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<RaceInfoStatusKindSupport, RaceInfoStatusKind>();

        public RaceInfoStatusKindSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.RaceInfoStatusKindPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.RaceInfoStatusKindPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for RegistrationRoleTypeIdKind. The three Registration supports that follow one
    /// another here share no state and may be initialized in any order.
    /// </summary>
    public class RegistrationRoleTypeIdKindSupport : global::Renlarex.Dds.Topics.TypeSupport<RegistrationRoleTypeIdKind>
    {
        public static RegistrationRoleTypeIdKindSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<RegistrationRoleTypeIdKindSupport, RegistrationRoleTypeIdKind>();

        public RegistrationRoleTypeIdKindSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.RegistrationRoleTypeIdKindPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.RegistrationRoleTypeIdKindPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for RegistrationStatusKind, paired with RegistrationStatusKindPlugin. A failure in
    /// its factory call affects only this class, not the other Registration supports.
    /// </summary>
    public class RegistrationStatusKindSupport : global::Renlarex.Dds.Topics.TypeSupport<RegistrationStatusKind>
    {
        public static RegistrationStatusKindSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<RegistrationStatusKindSupport, RegistrationStatusKind>();

        public RegistrationStatusKindSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.RegistrationStatusKindPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.RegistrationStatusKindPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for RegistrationTypeKind. Its constructor passes a new RegistrationTypeKindPlugin
    /// and never reuses one from another class's Instance.
    /// </summary>
    public class RegistrationTypeKindSupport : global::Renlarex.Dds.Topics.TypeSupport<RegistrationTypeKind>
    {
        public static RegistrationTypeKindSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<RegistrationTypeKindSupport, RegistrationTypeKind>();

        public RegistrationTypeKindSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.RegistrationTypeKindPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.RegistrationTypeKindPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for Rel_TournamentNode_TournamentNodeTypeKind. It is separate from
    /// TournamentNodeTypeKindSupport further down, which pairs with its own plugin.
    /// </summary>
    public class Rel_TournamentNode_TournamentNodeTypeKindSupport : global::Renlarex.Dds.Topics.TypeSupport<Rel_TournamentNode_TournamentNodeTypeKind>
    {
        public static Rel_TournamentNode_TournamentNodeTypeKindSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<Rel_TournamentNode_TournamentNodeTypeKindSupport, Rel_TournamentNode_TournamentNodeTypeKind>();

        public Rel_TournamentNode_TournamentNodeTypeKindSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.Rel_TournamentNode_TournamentNodeTypeKindPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.Rel_TournamentNode_TournamentNodeTypeKindPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for ResultTypeKind. Nothing in this class depends on BaseCompleteResultSupport or
    /// BaseDetailedResultSupport, even though the names overlap.
    /// </summary>
    public class ResultTypeKindSupport : global::Renlarex.Dds.Topics.TypeSupport<ResultTypeKind>
    {
        public static ResultTypeKindSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<ResultTypeKindSupport, ResultTypeKind>();

        public ResultTypeKindSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.ResultTypeKindPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.ResultTypeKindPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Service here binds to the contract type of this namespace, so ServiceSupport describes that
    /// type, paired with ServicePlugin.
    /// </summary>
    public class ServiceSupport : global::Renlarex.Dds.Topics.TypeSupport<Service>
    {
        /// <summary>
        /// Reading ServiceSupport.Instance starts the class's initialization if it has not already
        /// happened, and the factory call finishes before the value is returned.
        /// </summary>
        public static ServiceSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<ServiceSupport, Service>();

        public ServiceSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.ServicePlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.ServicePlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for StateInfo. The Lazy's factory runs at most once, even if that run throws,
    /// because the exception itself is cached and rethrown.
    /// </summary>
    public class StateInfoSupport : global::Renlarex.Dds.Topics.TypeSupport<StateInfo>
    {
        public static StateInfoSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<StateInfoSupport, StateInfo>();

        public StateInfoSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.StateInfoPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.StateInfoPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for StatisticTypeIdKind, whose description is built from StatisticTypeIdKindPlugin
    /// the first time it is read.
    /// </summary>
    public class StatisticTypeIdKindSupport : global::Renlarex.Dds.Topics.TypeSupport<StatisticTypeIdKind>
    {
        public static StatisticTypeIdKindSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<StatisticTypeIdKindSupport, StatisticTypeIdKind>();

        public StatisticTypeIdKindSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.StatisticTypeIdKindPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.StatisticTypeIdKindPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for TournamentNodeStatusKind; TournamentNodeTypeKindSupport next covers a separate
    /// type and initializes independently.
    /// </summary>
    public class TournamentNodeStatusKindSupport : global::Renlarex.Dds.Topics.TypeSupport<TournamentNodeStatusKind>
    {
        public static TournamentNodeStatusKindSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<TournamentNodeStatusKindSupport, TournamentNodeStatusKind>();

        public TournamentNodeStatusKindSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.TournamentNodeStatusKindPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.TournamentNodeStatusKindPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for TournamentNodeTypeKind, distinct from
    /// Rel_TournamentNode_TournamentNodeTypeKindSupport above; each has its own plugin, Lazy and
    /// Instance.
    /// </summary>
    public class TournamentNodeTypeKindSupport : global::Renlarex.Dds.Topics.TypeSupport<TournamentNodeTypeKind>
    {
        public static TournamentNodeTypeKindSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<TournamentNodeTypeKindSupport, TournamentNodeTypeKind>();

        public TournamentNodeTypeKindSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.TournamentNodeTypeKindPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.TournamentNodeTypeKindPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for VenueLocationTimeZoneKind. It and VenueLocationTypeKindSupport next are
    /// unrelated classes, each with its own shared Instance.
    /// </summary>
    public class VenueLocationTimeZoneKindSupport : global::Renlarex.Dds.Topics.TypeSupport<VenueLocationTimeZoneKind>
    {
        public static VenueLocationTimeZoneKindSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<VenueLocationTimeZoneKindSupport, VenueLocationTimeZoneKind>();

        public VenueLocationTimeZoneKindSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.VenueLocationTimeZoneKindPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.VenueLocationTimeZoneKindPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for VenueLocationTypeKind, in the same form as every support in this file: the
    /// plugin created at once, the description built lazily.
    /// </summary>
    public class VenueLocationTypeKindSupport : global::Renlarex.Dds.Topics.TypeSupport<VenueLocationTypeKind>
    {
        /// <summary>
        /// The Lazy is handed to base before any description exists, and this constructor does not
        /// itself read it, so VenueLocationTypeKindPlugin.CreateDynamicType does not run here.
        /// </summary>
        public static VenueLocationTypeKindSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<VenueLocationTypeKindSupport, VenueLocationTypeKind>();

        public VenueLocationTypeKindSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.VenueLocationTypeKindPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.VenueLocationTypeKindPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for WeatherPrecipitationTypeKind. Reading the description from two supports of this
    /// class would run CreateDynamicType twice, once for each Lazy.
    /// </summary>
    public class WeatherPrecipitationTypeKindSupport : global::Renlarex.Dds.Topics.TypeSupport<WeatherPrecipitationTypeKind>
    {
        public static WeatherPrecipitationTypeKindSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<WeatherPrecipitationTypeKindSupport, WeatherPrecipitationTypeKind>();

        public WeatherPrecipitationTypeKindSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.WeatherPrecipitationTypeKindPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.WeatherPrecipitationTypeKindPlugin.CreateDynamicType(true)))
        {
        }
    }

    /// <summary>
    /// Support for WeatherReportTypeIdKind, the last pairing in the file. Its Instance, like all
    /// the others, is made by the factory and never reassigned.
    /// </summary>
    public class WeatherReportTypeIdKindSupport : global::Renlarex.Dds.Topics.TypeSupport<WeatherReportTypeIdKind>
    {
        public static WeatherReportTypeIdKindSupport Instance { get; } = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<WeatherReportTypeIdKindSupport, WeatherReportTypeIdKind>();

        public WeatherReportTypeIdKindSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.WeatherReportTypeIdKindPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.WeatherReportTypeIdKindPlugin.CreateDynamicType(true)))
        {
        }
    }
}
