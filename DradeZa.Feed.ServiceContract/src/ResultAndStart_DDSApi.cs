/*
 * Supplies DDS type support for the service contract's data types, one class per type, all built
 * the same way. Each class derives from the library's generic TypeSupport base for its data type
 * and hands that base a new plugin object plus a deferred builder for the type's dynamic
 * description. A static field asks the service environment's internal type-support factory for one
 * support object per class, and the Instance property hands back that stored object. No class
 * reads another's state, so they can be loaded in any order. The only order that matters is inside
 * each class, where the runtime sets the field during type initialization, before Instance can
 * read it.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using DradeZa.Feed.ServiceContract.Implementation;
namespace DradeZa.Feed.ServiceContract
{
    /// \ingroup DradeZa.Feed.ServiceContractModule
    public  class BaseRecordsSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseRecords>
    {
        /// <summary>
        /// Filled in by the static field initializer, which the runtime runs at most once and no
        /// later than the first read of this field, so the factory call happens before Instance can
        /// return. The two generic arguments name this support class and BaseRecords, which must
        /// stay the same data type as the base class's type argument. If the factory throws, the
        /// runtime wraps the error in a TypeInitializationException, and every later use of the
        /// class fails the same way for the rest of the process.
        /// </summary>
        private static BaseRecordsSupport _instance = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseRecordsSupport,BaseRecords>();
        /// \brief Access the BaseRecordsTypeSupport singleton
        /// \returns BaseRecordsSupport instance
        public static DradeZa.Feed.ServiceContract.BaseRecordsSupport Instance
        {
            // Reads the stored field and does nothing else, so every caller shares one support
            // object and no factory work happens on this path.
            get
            {
                return _instance;
            }
        }
        /// <summary>
        /// Gives the base a new BaseRecordsPlugin for each object built, and wraps
        /// CreateDynamicType(true) in a Lazy so the dynamic type is only built when its Value is
        /// first read. Because the constructor is public, code outside the factory can build extra
        /// support objects. Each of these has its own plugin and its own lazily built type,
        /// separate from the one Instance returns.
        /// </summary>
        public BaseRecordsSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseRecordsPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseRecordsPlugin.CreateDynamicType(true)))
        {
        }
    }
}

namespace DradeZa.Feed.ServiceContract
{
    /// \ingroup DradeZa.Feed.ServiceContractModule
    public  class BaseResultSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseResult>
    {
        /// <summary>
        /// The field is static but not readonly, so code inside this class could replace it.
        /// Nothing here does, so Instance keeps returning the object the factory produced for the
        /// BaseResultSupport and BaseResult pair.
        /// </summary>
        private static BaseResultSupport _instance = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseResultSupport,BaseResult>();
        /// \brief Access the BaseResultTypeSupport singleton
        /// \returns BaseResultSupport instance
        public static DradeZa.Feed.ServiceContract.BaseResultSupport Instance
        {
            get
            {
                return _instance;
            }
        }
        /// <summary>
        /// A Lazy made from a factory alone uses the default thread-safe mode, so concurrent first
        /// reads run BaseResultPlugin.CreateDynamicType(true) only once. If that call throws, the
        /// Lazy caches the exception and rethrows it on each later read.
        /// </summary>
        public BaseResultSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseResultPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseResultPlugin.CreateDynamicType(true)))
        {
        }
    }
}

namespace DradeZa.Feed.ServiceContract
{
    /// \ingroup DradeZa.Feed.ServiceContractModule
    public  class BaseRGBColorSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseRGBColor>
    {
        /// <summary>
        /// Holds the factory's object for BaseRGBColor. Keep the second generic argument equal to
        /// the base class's type argument so the support object and its base describe one data
        /// type.
        /// </summary>
        private static BaseRGBColorSupport _instance = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseRGBColorSupport,BaseRGBColor>();
        /// \brief Access the BaseRGBColorTypeSupport singleton
        /// \returns BaseRGBColorSupport instance
        public static DradeZa.Feed.ServiceContract.BaseRGBColorSupport Instance
        {
            get
            {
                return _instance;
            }
        }
        /// <summary>
        /// Building this object only allocates a BaseRGBColorPlugin and a Lazy wrapper. The cost of
        /// BaseRGBColorPlugin.CreateDynamicType(true) is deferred until the dynamic type is
        /// requested.
        /// </summary>
        public BaseRGBColorSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseRGBColorPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseRGBColorPlugin.CreateDynamicType(true)))
        {
        }
    }
}

namespace DradeZa.Feed.ServiceContract
{
    /// \ingroup DradeZa.Feed.ServiceContractModule
    public  class BaseRunningTimeSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseRunningTime>
    {
        /// <summary>
        /// Shared support object for BaseRunningTime, obtained through ServiceEnvironment.Instance,
        /// so that environment's static state is initialized first, as a side effect of this
        /// class's initialization.
        /// </summary>
        private static BaseRunningTimeSupport _instance = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseRunningTimeSupport,BaseRunningTime>();
        /// \brief Access the BaseRunningTimeTypeSupport singleton
        /// \returns BaseRunningTimeSupport instance
        public static DradeZa.Feed.ServiceContract.BaseRunningTimeSupport Instance
        {
            // A plain read with no lock. This is enough because the runtime finishes the type
            // initializer before any thread can observe the field.
            get
            {
                return _instance;
            }
        }
        /// <summary>
        /// Passes the plugin and the deferred type builder in that order, matching the base
        /// constructor's parameter list. Swapping or dropping either would not compile against
        /// TypeSupport&lt;BaseRunningTime&gt;.
        /// </summary>
        public BaseRunningTimeSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseRunningTimePlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseRunningTimePlugin.CreateDynamicType(true)))
        {
        }
    }
}

namespace DradeZa.Feed.ServiceContract
{
    /// \ingroup DradeZa.Feed.ServiceContractModule
    public  class BaseScoreSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseScore>
    {
        /// <summary>
        /// Single support object for BaseScore. A failure here turns every later touch of
        /// BaseScoreSupport into a TypeInitializationException rather than a retry.
        /// </summary>
        private static BaseScoreSupport _instance = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseScoreSupport,BaseScore>();
        /// \brief Access the BaseScoreTypeSupport singleton
        /// \returns BaseScoreSupport instance
        public static DradeZa.Feed.ServiceContract.BaseScoreSupport Instance
        {
            get
            {
                return _instance;
            }
        }
        /// <summary>
        /// The lambda captures nothing from the object being built, so each BaseScoreSupport
        /// instance rebuilds its own dynamic type instead of sharing one across instances.
        /// </summary>
        public BaseScoreSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseScorePlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseScorePlugin.CreateDynamicType(true)))
        {
        }
    }
}

namespace DradeZa.Feed.ServiceContract
{
    /// \ingroup DradeZa.Feed.ServiceContractModule
    public  class BaseScoringSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseScoring>
    {
        /// <summary>
        /// Support object for BaseScoring, a data type separate from BaseScore. The two classes
        /// keep separate fields and plugins, and neither reads the other.
        /// </summary>
        private static BaseScoringSupport _instance = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseScoringSupport,BaseScoring>();
        /// \brief Access the BaseScoringTypeSupport singleton
        /// \returns BaseScoringSupport instance
        public static DradeZa.Feed.ServiceContract.BaseScoringSupport Instance
        {
            get
            {
                return _instance;
            }
        }
        /// <summary>
        /// Pairs a new BaseScoringPlugin with a Lazy over
        /// BaseScoringPlugin.CreateDynamicType(true). The Lazy's thread-safe default means two
        /// threads that first ask for the type still get the same DynamicType object.
        /// </summary>
        public BaseScoringSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseScoringPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseScoringPlugin.CreateDynamicType(true)))
        {
        }
    }
}

namespace DradeZa.Feed.ServiceContract
{
    /// \ingroup DradeZa.Feed.ServiceContractModule
    public  class BaseSourceSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseSource>
    {
        /// <summary>
        /// Factory-built support for BaseSource, stored once per process and returned unchanged by
        /// Instance.
        /// </summary>
        private static BaseSourceSupport _instance = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseSourceSupport,BaseSource>();
        /// \brief Access the BaseSourceTypeSupport singleton
        /// \returns BaseSourceSupport instance
        public static DradeZa.Feed.ServiceContract.BaseSourceSupport Instance
        {
            get
            {
                return _instance;
            }
        }
        /// <summary>
        /// The plugin object is created eagerly here, while the dynamic type waits in the Lazy. A
        /// fault in BaseSourcePlugin's own constructor therefore surfaces during construction,
        /// whereas a fault in CreateDynamicType surfaces only on first use of the type.
        /// </summary>
        public BaseSourceSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseSourcePlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseSourcePlugin.CreateDynamicType(true)))
        {
        }
    }
}

namespace DradeZa.Feed.ServiceContract
{
    /// \ingroup DradeZa.Feed.ServiceContractModule
    public  class BaseSplittedNameSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseSplittedName>
    {
        /// <summary>
        /// Support object for BaseSplittedName. The type name is used exactly as declared, so the
        /// factory's generic arguments must match that spelling.
        /// </summary>
        private static BaseSplittedNameSupport _instance = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseSplittedNameSupport,BaseSplittedName>();
        /// \brief Access the BaseSplittedNameTypeSupport singleton
        /// \returns BaseSplittedNameSupport instance
        public static DradeZa.Feed.ServiceContract.BaseSplittedNameSupport Instance
        {
            get
            {
                // Returns the cached reference; a caller that stores it keeps the same object that
                // every other caller of Instance receives.
                return _instance;
            }
        }
        /// <summary>
        /// Builds a separate plugin and Lazy for BaseSplittedName. The true argument is passed
        /// through to CreateDynamicType unchanged each time the Lazy runs its factory.
        /// </summary>
        public BaseSplittedNameSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseSplittedNamePlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseSplittedNamePlugin.CreateDynamicType(true)))
        {
        }
    }
}

namespace DradeZa.Feed.ServiceContract
{
    /// \ingroup DradeZa.Feed.ServiceContractModule
    public  class BaseStartSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseStart>
    {
        /// <summary>
        /// Holds the support object for BaseStart. It is produced by the same factory call used for
        /// every class here, differing only in its generic arguments.
        /// </summary>
        private static BaseStartSupport _instance = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseStartSupport,BaseStart>();
        /// \brief Access the BaseStartTypeSupport singleton
        /// \returns BaseStartSupport instance
        public static DradeZa.Feed.ServiceContract.BaseStartSupport Instance
        {
            get
            {
                return _instance;
            }
        }
        /// <summary>
        /// Deferral matters here as everywhere: a BaseStartSupport can be built even if nothing
        /// ever reads its dynamic type, in which case CreateDynamicType is never called.
        /// </summary>
        public BaseStartSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseStartPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseStartPlugin.CreateDynamicType(true)))
        {
        }
    }
}

namespace DradeZa.Feed.ServiceContract
{
    /// \ingroup DradeZa.Feed.ServiceContractModule
    public  class BaseStartEndDateSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseStartEndDate>
    {
        /// <summary>
        /// Support object for BaseStartEndDate, a type separate from BaseStart with its own plugin
        /// and its own field.
        /// </summary>
        private static BaseStartEndDateSupport _instance = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseStartEndDateSupport,BaseStartEndDate>();
        /// \brief Access the BaseStartEndDateTypeSupport singleton
        /// \returns BaseStartEndDateSupport instance
        public static DradeZa.Feed.ServiceContract.BaseStartEndDateSupport Instance
        {
            get
            {
                return _instance;
            }
        }
        /// <summary>
        /// Wires BaseStartEndDatePlugin into the base. The Lazy's factory names the same plugin
        /// class, so the serializer and the dynamic description come from one plugin type.
        /// </summary>
        public BaseStartEndDateSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseStartEndDatePlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseStartEndDatePlugin.CreateDynamicType(true)))
        {
        }
    }
}

namespace DradeZa.Feed.ServiceContract
{
    /// \ingroup DradeZa.Feed.ServiceContractModule
    public  class BaseStatSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseStat>
    {
        /// <summary>
        /// One stored support object for BaseStat, set during type initialization and not
        /// reassigned by anything in this class.
        /// </summary>
        private static BaseStatSupport _instance = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseStatSupport,BaseStat>();
        /// \brief Access the BaseStatTypeSupport singleton
        /// \returns BaseStatSupport instance
        public static DradeZa.Feed.ServiceContract.BaseStatSupport Instance
        {
            get
            {
                return _instance;
            }
        }
        /// <summary>
        /// The base receives a new BaseStatPlugin and a Lazy over its CreateDynamicType(true). Only
        /// the first read of the Lazy's Value runs the builder, and later reads get the stored
        /// result.
        /// </summary>
        public BaseStatSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseStatPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseStatPlugin.CreateDynamicType(true)))
        {
        }
    }
}

namespace DradeZa.Feed.ServiceContract
{
    /// \ingroup DradeZa.Feed.ServiceContractModule
    public  class BaseStatItemSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseStatItem>
    {
        /// <summary>
        /// Support for BaseStatItem, a type separate from BaseStat. Keeping the generic pair as
        /// BaseStatItemSupport and BaseStatItem is what lets the factory return this class's type.
        /// </summary>
        private static BaseStatItemSupport _instance = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseStatItemSupport,BaseStatItem>();
        /// \brief Access the BaseStatItemTypeSupport singleton
        /// \returns BaseStatItemSupport instance
        public static DradeZa.Feed.ServiceContract.BaseStatItemSupport Instance
        {
            get
            {
                return _instance;
            }
        }
        /// <summary>
        /// Each construction is independent. Building BaseStatItemSupport does not touch
        /// BaseStatSupport or its plugin.
        /// </summary>
        public BaseStatItemSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseStatItemPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseStatItemPlugin.CreateDynamicType(true)))
        {
        }
    }
}

namespace DradeZa.Feed.ServiceContract
{
    /// \ingroup DradeZa.Feed.ServiceContractModule
    public  class BaseTeamMembersDetailedResultSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseTeamMembersDetailedResult>
    {
        /// <summary>
        /// Support object for BaseTeamMembersDetailedResult. It is created once by the factory and
        /// read back through Instance.
        /// </summary>
        private static BaseTeamMembersDetailedResultSupport _instance = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseTeamMembersDetailedResultSupport,BaseTeamMembersDetailedResult>();
        /// \brief Access the BaseTeamMembersDetailedResultTypeSupport singleton
        /// \returns BaseTeamMembersDetailedResultSupport instance
        public static DradeZa.Feed.ServiceContract.BaseTeamMembersDetailedResultSupport Instance
        {
            // The getter's declared type is this class itself, so callers get
            // BaseTeamMembersDetailedResultSupport directly, with no cast from the base type.
            get
            {
                return _instance;
            }
        }
        /// <summary>
        /// Uses the long-named plugin for both constructor arguments: one as an object and one as
        /// the source of the dynamic type, built lazily from CreateDynamicType(true).
        /// </summary>
        public BaseTeamMembersDetailedResultSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseTeamMembersDetailedResultPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseTeamMembersDetailedResultPlugin.CreateDynamicType(true)))
        {
        }
    }
}

namespace DradeZa.Feed.ServiceContract
{
    /// \ingroup DradeZa.Feed.ServiceContractModule
    public  class BaseTemperatureSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseTemperature>
    {
        /// <summary>
        /// The factory's result for the BaseTemperatureSupport and BaseTemperature pair, held in a
        /// static field so it lives as long as the type is loaded.
        /// </summary>
        private static BaseTemperatureSupport _instance = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseTemperatureSupport,BaseTemperature>();
        /// \brief Access the BaseTemperatureTypeSupport singleton
        /// \returns BaseTemperatureSupport instance
        public static DradeZa.Feed.ServiceContract.BaseTemperatureSupport Instance
        {
            get
            {
                return _instance;
            }
        }
        /// <summary>
        /// The dynamic type for BaseTemperature is built on the first read of the Lazy, not here. A
        /// slow or failing CreateDynamicType call therefore delays or breaks that first read, not
        /// the constructor.
        /// </summary>
        public BaseTemperatureSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseTemperaturePlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseTemperaturePlugin.CreateDynamicType(true)))
        {
        }
    }
}

namespace DradeZa.Feed.ServiceContract
{
    /// \ingroup DradeZa.Feed.ServiceContractModule
    public  class BaseTimingSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseTiming>
    {
        /// <summary>
        /// Support for BaseTiming. If ServiceEnvironment.Instance or its factory is unavailable
        /// when this initializer runs, the error is raised through a TypeInitializationException.
        /// </summary>
        private static BaseTimingSupport _instance = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseTimingSupport,BaseTiming>();
        /// \brief Access the BaseTimingTypeSupport singleton
        /// \returns BaseTimingSupport instance
        public static DradeZa.Feed.ServiceContract.BaseTimingSupport Instance
        {
            get
            {
                return _instance;
            }
        }
        /// <summary>
        /// Wires a new BaseTimingPlugin and a deferred BaseTimingPlugin.CreateDynamicType(true)
        /// into TypeSupport&lt;BaseTiming&gt;.
        /// </summary>
        public BaseTimingSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseTimingPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseTimingPlugin.CreateDynamicType(true)))
        {
        }
    }
}

namespace DradeZa.Feed.ServiceContract
{
    /// \ingroup DradeZa.Feed.ServiceContractModule
    public  class BaseUniformSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseUniform>
    {
        /// <summary>
        /// Support object for BaseUniform, kept apart from the BaseUniformPart support object,
        /// which has its own field.
        /// </summary>
        private static BaseUniformSupport _instance = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseUniformSupport,BaseUniform>();
        /// \brief Access the BaseUniformTypeSupport singleton
        /// \returns BaseUniformSupport instance
        public static DradeZa.Feed.ServiceContract.BaseUniformSupport Instance
        {
            get
            {
                return _instance;
            }
        }
        /// <summary>
        /// The plugin for BaseUniform is built once per support object, so the shared Instance
        /// carries exactly one BaseUniformPlugin.
        /// </summary>
        public BaseUniformSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseUniformPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseUniformPlugin.CreateDynamicType(true)))
        {
        }
    }
}

namespace DradeZa.Feed.ServiceContract
{
    /// \ingroup DradeZa.Feed.ServiceContractModule
    public  class BaseUniformPartSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseUniformPart>
    {
        /// <summary>
        /// Support for BaseUniformPart. The factory is asked for it once, regardless of how often
        /// Instance is read.
        /// </summary>
        private static BaseUniformPartSupport _instance = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseUniformPartSupport,BaseUniformPart>();
        /// \brief Access the BaseUniformPartTypeSupport singleton
        /// \returns BaseUniformPartSupport instance
        public static DradeZa.Feed.ServiceContract.BaseUniformPartSupport Instance
        {
            get
            {
                return _instance;
            }
        }
        /// <summary>
        /// A new BaseUniformPartPlugin plus a Lazy over its CreateDynamicType(true). An exception
        /// thrown by that builder is cached by the Lazy, so later reads get the same failure
        /// without rerunning it.
        /// </summary>
        public BaseUniformPartSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseUniformPartPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseUniformPartPlugin.CreateDynamicType(true)))
        {
        }
    }
}

namespace DradeZa.Feed.ServiceContract
{
    /// \ingroup DradeZa.Feed.ServiceContractModule
    public  class BaseUnitValueSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseUnitValue>
    {
        /// <summary>
        /// Factory-built support for BaseUnitValue, stored once and shared by every caller of
        /// Instance.
        /// </summary>
        private static BaseUnitValueSupport _instance = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseUnitValueSupport,BaseUnitValue>();
        /// \brief Access the BaseUnitValueTypeSupport singleton
        /// \returns BaseUnitValueSupport instance
        public static DradeZa.Feed.ServiceContract.BaseUnitValueSupport Instance
        {
            get
            {
                // Hands out the same reference on each call, so any caller-side checks for
                // reference equality between two reads of Instance hold.
                return _instance;
            }
        }
        /// <summary>
        /// Supplies TypeSupport&lt;BaseUnitValue&gt; with its plugin now and its dynamic type
        /// later, on first read of the Lazy.
        /// </summary>
        public BaseUnitValueSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseUnitValuePlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseUnitValuePlugin.CreateDynamicType(true)))
        {
        }
    }
}

namespace DradeZa.Feed.ServiceContract
{
    /// \ingroup DradeZa.Feed.ServiceContractModule
    public  class BaseXOfYSupport : global::Renlarex.Dds.Topics.TypeSupport<BaseXOfY>
    {
        /// <summary>
        /// Support object for BaseXOfY. The name is used as declared, and the factory's generic
        /// arguments must keep exactly this class and BaseXOfY.
        /// </summary>
        private static BaseXOfYSupport _instance = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BaseXOfYSupport,BaseXOfY>();
        /// \brief Access the BaseXOfYTypeSupport singleton
        /// \returns BaseXOfYSupport instance
        public static DradeZa.Feed.ServiceContract.BaseXOfYSupport Instance
        {
            get
            {
                return _instance;
            }
        }
        /// <summary>
        /// Constructs a BaseXOfYPlugin per object, and the Lazy defers
        /// BaseXOfYPlugin.CreateDynamicType(true) until the dynamic type is first read.
        /// </summary>
        public BaseXOfYSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BaseXOfYPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BaseXOfYPlugin.CreateDynamicType(true)))
        {
        }
    }
}

namespace DradeZa.Feed.ServiceContract
{
    /// \ingroup DradeZa.Feed.ServiceContractModule
    public  class RealTimeSupport : global::Renlarex.Dds.Topics.TypeSupport<RealTime>
    {
        /// <summary>
        /// Support for RealTime, the first data type here whose name lacks the Base prefix. It is
        /// built the same way as the others: one factory call during type initialization.
        /// </summary>
        private static RealTimeSupport _instance = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<RealTimeSupport,RealTime>();
        /// \brief Access the RealTimeTypeSupport singleton
        /// \returns RealTimeSupport instance
        public static DradeZa.Feed.ServiceContract.RealTimeSupport Instance
        {
            get
            {
                return _instance;
            }
        }
        /// <summary>
        /// Passes a new RealTimePlugin and a Lazy over RealTimePlugin.CreateDynamicType(true).
        /// Separately constructed RealTimeSupport objects do not share either one.
        /// </summary>
        public RealTimeSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.RealTimePlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.RealTimePlugin.CreateDynamicType(true)))
        {
        }
    }
}

namespace DradeZa.Feed.ServiceContract
{
    /// \ingroup DradeZa.Feed.ServiceContractModule
    public  class BinarySupport : global::Renlarex.Dds.Topics.TypeSupport<Binary>
    {
        /// <summary>
        /// Support object for the Binary data type in this namespace. The generic argument resolves
        /// to DradeZa.Feed.ServiceContract.Binary because the class sits in that namespace.
        /// </summary>
        private static BinarySupport _instance = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<BinarySupport,Binary>();
        /// \brief Access the BinaryTypeSupport singleton
        /// \returns BinarySupport instance
        public static DradeZa.Feed.ServiceContract.BinarySupport Instance
        {
            get
            {
                return _instance;
            }
        }
        /// <summary>
        /// The fully qualified plugin name pins BinaryPlugin to the Implementation namespace, so a
        /// same-named type elsewhere cannot be picked up by mistake.
        /// </summary>
        public BinarySupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.BinaryPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.BinaryPlugin.CreateDynamicType(true)))
        {
        }
    }
}

namespace DradeZa.Feed.ServiceContract
{
    /// \ingroup DradeZa.Feed.ServiceContractModule
    public  class CategorySupport : global::Renlarex.Dds.Topics.TypeSupport<Category>
    {
        /// <summary>
        /// Support for Category, a type separate from CategoryType, which has its own support class
        /// below.
        /// </summary>
        private static CategorySupport _instance = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<CategorySupport,Category>();
        /// \brief Access the CategoryTypeSupport singleton
        /// \returns CategorySupport instance
        public static DradeZa.Feed.ServiceContract.CategorySupport Instance
        {
            get
            {
                return _instance;
            }
        }
        /// <summary>
        /// Each CategorySupport gets a new CategoryPlugin. The Lazy runs
        /// CategoryPlugin.CreateDynamicType(true) at most once per support object.
        /// </summary>
        public CategorySupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.CategoryPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.CategoryPlugin.CreateDynamicType(true)))
        {
        }
    }
}

namespace DradeZa.Feed.ServiceContract
{
    /// \ingroup DradeZa.Feed.ServiceContractModule
    public  class CategoryTypeSupport : global::Renlarex.Dds.Topics.TypeSupport<CategoryType>
    {
        /// <summary>
        /// This class supports the CategoryType data type; it is not a second support class for
        /// Category, which is why the doc comment reads CategoryTypeTypeSupport.
        /// </summary>
        private static CategoryTypeSupport _instance = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<CategoryTypeSupport,CategoryType>();
        /// \brief Access the CategoryTypeTypeSupport singleton
        /// \returns CategoryTypeSupport instance
        public static DradeZa.Feed.ServiceContract.CategoryTypeSupport Instance
        {
            get
            {
                return _instance;
            }
        }
        /// <summary>
        /// Pairs a new CategoryTypePlugin with a deferred
        /// CategoryTypePlugin.CreateDynamicType(true), so the description of CategoryType is built
        /// only when first requested.
        /// </summary>
        public CategoryTypeSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.CategoryTypePlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.CategoryTypePlugin.CreateDynamicType(true)))
        {
        }
    }
}

namespace DradeZa.Feed.ServiceContract
{
    /// \ingroup DradeZa.Feed.ServiceContractModule
    public  class CountrySupport : global::Renlarex.Dds.Topics.TypeSupport<Country>
    {
        /// <summary>
        /// Support object for Country. It is set once by the static initializer, and Instance
        /// returns it unchanged.
        /// </summary>
        private static CountrySupport _instance = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<CountrySupport,Country>();
        /// \brief Access the CountryTypeSupport singleton
        /// \returns CountrySupport instance
        public static DradeZa.Feed.ServiceContract.CountrySupport Instance
        {
            get
            {
                return _instance;
            }
        }
        /// <summary>
        /// The base receives a new CountryPlugin now and the Country dynamic type on first read of
        /// the Lazy, built by CountryPlugin.CreateDynamicType(true).
        /// </summary>
        public CountrySupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.CountryPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.CountryPlugin.CreateDynamicType(true)))
        {
        }
    }
}

namespace DradeZa.Feed.ServiceContract
{
    /// \ingroup DradeZa.Feed.ServiceContractModule
    public  class CupSupport : global::Renlarex.Dds.Topics.TypeSupport<Cup>
    {
        /// <summary>
        /// Support for Cup. A failure in the factory call here marks CupSupport's type
        /// initialization as failed for the rest of the process.
        /// </summary>
        private static CupSupport _instance = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<CupSupport,Cup>();
        /// \brief Access the CupTypeSupport singleton
        /// \returns CupSupport instance
        public static DradeZa.Feed.ServiceContract.CupSupport Instance
        {
            get
            {
                return _instance;
            }
        }
        /// <summary>
        /// Keeps the plugin and the type builder on the same class, CupPlugin. Changing one without
        /// the other would give the base a serializer and a description from different plugins.
        /// </summary>
        public CupSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.CupPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.CupPlugin.CreateDynamicType(true)))
        {
        }
    }
}

namespace DradeZa.Feed.ServiceContract
{
    /// \ingroup DradeZa.Feed.ServiceContractModule
    public  class EquipmentSupport : global::Renlarex.Dds.Topics.TypeSupport<Equipment>
    {
        /// <summary>
        /// Factory-produced support for Equipment, shared through Instance.
        /// </summary>
        private static EquipmentSupport _instance = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<EquipmentSupport,Equipment>();
        /// \brief Access the EquipmentTypeSupport singleton
        /// \returns EquipmentSupport instance
        public static DradeZa.Feed.ServiceContract.EquipmentSupport Instance
        {
            get
            {
                return _instance;
            }
        }
        /// <summary>
        /// Creates an EquipmentPlugin for this object. The Lazy's thread-safe mode ensures the
        /// Equipment dynamic type is built only once, even if several threads read it first
        /// together.
        /// </summary>
        public EquipmentSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.EquipmentPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.EquipmentPlugin.CreateDynamicType(true)))
        {
        }
    }
}

namespace DradeZa.Feed.ServiceContract
{
    /// \ingroup DradeZa.Feed.ServiceContractModule
    public  class FalseStartSupport : global::Renlarex.Dds.Topics.TypeSupport<FalseStart>
    {
        /// <summary>
        /// Support object for FalseStart, obtained from the factory with this class and FalseStart
        /// as its generic arguments.
        /// </summary>
        private static FalseStartSupport _instance = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<FalseStartSupport,FalseStart>();
        /// \brief Access the FalseStartTypeSupport singleton
        /// \returns FalseStartSupport instance
        public static DradeZa.Feed.ServiceContract.FalseStartSupport Instance
        {
            get
            {
                return _instance;
            }
        }
        /// <summary>
        /// Defers FalseStartPlugin.CreateDynamicType(true), so building the support object does not
        /// depend on that call succeeding.
        /// </summary>
        public FalseStartSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.FalseStartPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.FalseStartPlugin.CreateDynamicType(true)))
        {
        }
    }
}

namespace DradeZa.Feed.ServiceContract
{
    /// \ingroup DradeZa.Feed.ServiceContractModule
    public  class GenderSupport : global::Renlarex.Dds.Topics.TypeSupport<Gender>
    {
        /// <summary>
        /// Support for Gender, stored once for the life of the loaded type.
        /// </summary>
        private static GenderSupport _instance = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<GenderSupport,Gender>();
        /// \brief Access the GenderTypeSupport singleton
        /// \returns GenderSupport instance
        public static DradeZa.Feed.ServiceContract.GenderSupport Instance
        {
            get
            {
                // Returns the stored support object and does no other work.
                return _instance;
            }
        }
        /// <summary>
        /// Hands TypeSupport&lt;Gender&gt; a new GenderPlugin and a Lazy that builds the Gender
        /// dynamic type on its first read.
        /// </summary>
        public GenderSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.GenderPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.GenderPlugin.CreateDynamicType(true)))
        {
        }
    }
}

namespace DradeZa.Feed.ServiceContract
{
    /// \ingroup DradeZa.Feed.ServiceContractModule
    public  class OrganizationSupport : global::Renlarex.Dds.Topics.TypeSupport<Organization>
    {
        /// <summary>
        /// Support object for Organization, created by the service environment's factory rather
        /// than by a direct constructor call in this class.
        /// </summary>
        private static OrganizationSupport _instance = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<OrganizationSupport,Organization>();
        /// \brief Access the OrganizationTypeSupport singleton
        /// \returns OrganizationSupport instance
        public static DradeZa.Feed.ServiceContract.OrganizationSupport Instance
        {
            get
            {
                return _instance;
            }
        }
        /// <summary>
        /// The OrganizationPlugin is allocated per support object. The dynamic type is produced by
        /// OrganizationPlugin.CreateDynamicType(true) only when the Lazy is first read.
        /// </summary>
        public OrganizationSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.OrganizationPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.OrganizationPlugin.CreateDynamicType(true)))
        {
        }
    }
}

namespace DradeZa.Feed.ServiceContract
{
    /// \ingroup DradeZa.Feed.ServiceContractModule
    public  class ParticipantSupport : global::Renlarex.Dds.Topics.TypeSupport<Participant>
    {
        /// <summary>
        /// Support for Participant, a type separate from ParticipantRole, with its own field and
        /// plugin.
        /// </summary>
        private static ParticipantSupport _instance = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<ParticipantSupport,Participant>();
        /// \brief Access the ParticipantTypeSupport singleton
        /// \returns ParticipantSupport instance
        public static DradeZa.Feed.ServiceContract.ParticipantSupport Instance
        {
            get
            {
                return _instance;
            }
        }
        /// <summary>
        /// Wires ParticipantPlugin into the base. A second ParticipantSupport built with new would
        /// hold its own plugin, not the one Instance carries.
        /// </summary>
        public ParticipantSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.ParticipantPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.ParticipantPlugin.CreateDynamicType(true)))
        {
        }
    }
}

namespace DradeZa.Feed.ServiceContract
{
    /// \ingroup DradeZa.Feed.ServiceContractModule
    public  class ParticipantRoleSupport : global::Renlarex.Dds.Topics.TypeSupport<ParticipantRole>
    {
        /// <summary>
        /// Support object for ParticipantRole. The generic arguments keep this class and
        /// ParticipantRole paired with the base class's type argument.
        /// </summary>
        private static ParticipantRoleSupport _instance = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<ParticipantRoleSupport,ParticipantRole>();
        /// \brief Access the ParticipantRoleTypeSupport singleton
        /// \returns ParticipantRoleSupport instance
        public static DradeZa.Feed.ServiceContract.ParticipantRoleSupport Instance
        {
            get
            {
                return _instance;
            }
        }
        /// <summary>
        /// Passes a new ParticipantRolePlugin and a Lazy over its CreateDynamicType(true). An
        /// exception from that builder is cached and rethrown on later reads.
        /// </summary>
        public ParticipantRoleSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.ParticipantRolePlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.ParticipantRolePlugin.CreateDynamicType(true)))
        {
        }
    }
}

namespace DradeZa.Feed.ServiceContract
{
    /// \ingroup DradeZa.Feed.ServiceContractModule
    public  class PerformanceSupport : global::Renlarex.Dds.Topics.TypeSupport<Performance>
    {
        /// <summary>
        /// Support for Performance. It is kept apart from PerformanceSnapshot's support, and
        /// neither class reads the other's field.
        /// </summary>
        private static PerformanceSupport _instance = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<PerformanceSupport,Performance>();
        /// \brief Access the PerformanceTypeSupport singleton
        /// \returns PerformanceSupport instance
        public static DradeZa.Feed.ServiceContract.PerformanceSupport Instance
        {
            get
            {
                return _instance;
            }
        }
        /// <summary>
        /// Builds a PerformancePlugin per object and defers the Performance dynamic type until the
        /// Lazy is first read.
        /// </summary>
        public PerformanceSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.PerformancePlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.PerformancePlugin.CreateDynamicType(true)))
        {
        }
    }
}

namespace DradeZa.Feed.ServiceContract
{
    /// \ingroup DradeZa.Feed.ServiceContractModule
    public  class PerformanceSnapshotSupport : global::Renlarex.Dds.Topics.TypeSupport<PerformanceSnapshot>
    {
        /// <summary>
        /// Factory-built support for PerformanceSnapshot, held once and returned by Instance.
        /// </summary>
        private static PerformanceSnapshotSupport _instance = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<PerformanceSnapshotSupport,PerformanceSnapshot>();
        /// \brief Access the PerformanceSnapshotTypeSupport singleton
        /// \returns PerformanceSnapshotSupport instance
        public static DradeZa.Feed.ServiceContract.PerformanceSnapshotSupport Instance
        {
            get
            {
                return _instance;
            }
        }
        /// <summary>
        /// Uses PerformanceSnapshotPlugin for both the plugin argument and the lazily run
        /// CreateDynamicType(true), so both describe the same data type.
        /// </summary>
        public PerformanceSnapshotSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.PerformanceSnapshotPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.PerformanceSnapshotPlugin.CreateDynamicType(true)))
        {
        }
    }
}

namespace DradeZa.Feed.ServiceContract
{
    /// \ingroup DradeZa.Feed.ServiceContractModule
    public  class PersonSupport : global::Renlarex.Dds.Topics.TypeSupport<Person>
    {
        /// <summary>
        /// Support object for Person. It is produced during type initialization, so the first read
        /// of Instance may pay the factory's cost.
        /// </summary>
        private static PersonSupport _instance = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<PersonSupport,Person>();
        /// \brief Access the PersonTypeSupport singleton
        /// \returns PersonSupport instance
        public static DradeZa.Feed.ServiceContract.PersonSupport Instance
        {
            get
            {
                return _instance;
            }
        }
        /// <summary>
        /// A new PersonPlugin goes to the base now. PersonPlugin.CreateDynamicType(true) runs only
        /// on the first read of the Lazy's Value.
        /// </summary>
        public PersonSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.PersonPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.PersonPlugin.CreateDynamicType(true)))
        {
        }
    }
}

namespace DradeZa.Feed.ServiceContract
{
    /// \ingroup DradeZa.Feed.ServiceContractModule
    public  class PlayByPlaySupport : global::Renlarex.Dds.Topics.TypeSupport<PlayByPlay>
    {
        /// <summary>
        /// Support for PlayByPlay, built once by the factory from the PlayByPlaySupport and
        /// PlayByPlay pair.
        /// </summary>
        private static PlayByPlaySupport _instance = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<PlayByPlaySupport,PlayByPlay>();
        /// \brief Access the PlayByPlayTypeSupport singleton
        /// \returns PlayByPlaySupport instance
        public static DradeZa.Feed.ServiceContract.PlayByPlaySupport Instance
        {
            get
            {
                return _instance;
            }
        }
        /// <summary>
        /// Deferring the PlayByPlay dynamic type keeps construction limited to allocating the
        /// plugin and the Lazy wrapper.
        /// </summary>
        public PlayByPlaySupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.PlayByPlayPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.PlayByPlayPlugin.CreateDynamicType(true)))
        {
        }
    }
}

namespace DradeZa.Feed.ServiceContract
{
    /// \ingroup DradeZa.Feed.ServiceContractModule
    public  class ProgressSupport : global::Renlarex.Dds.Topics.TypeSupport<Progress>
    {
        /// <summary>
        /// Support object for Progress, stored in a static field and shared by every reader of
        /// Instance.
        /// </summary>
        private static ProgressSupport _instance = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<ProgressSupport,Progress>();
        /// \brief Access the ProgressTypeSupport singleton
        /// \returns ProgressSupport instance
        public static DradeZa.Feed.ServiceContract.ProgressSupport Instance
        {
            get
            {
                return _instance;
            }
        }
        /// <summary>
        /// Hands TypeSupport&lt;Progress&gt; its plugin and a Lazy over
        /// ProgressPlugin.CreateDynamicType(true), which runs at most once per support object.
        /// </summary>
        public ProgressSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.ProgressPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.ProgressPlugin.CreateDynamicType(true)))
        {
        }
    }
}

namespace DradeZa.Feed.ServiceContract
{
    /// \ingroup DradeZa.Feed.ServiceContractModule
    public  class RaceInfoSupport : global::Renlarex.Dds.Topics.TypeSupport<RaceInfo>
    {
        /// <summary>
        /// Support for RaceInfo. A factory failure here is reported as a
        /// TypeInitializationException on each later use of RaceInfoSupport.
        /// </summary>
        private static RaceInfoSupport _instance = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<RaceInfoSupport,RaceInfo>();
        /// \brief Access the RaceInfoTypeSupport singleton
        /// \returns RaceInfoSupport instance
        public static DradeZa.Feed.ServiceContract.RaceInfoSupport Instance
        {
            get
            {
                return _instance;
            }
        }
        /// <summary>
        /// Creates a RaceInfoPlugin for this object; the Lazy builds the RaceInfo dynamic type from
        /// the same plugin class on first demand.
        /// </summary>
        public RaceInfoSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.RaceInfoPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.RaceInfoPlugin.CreateDynamicType(true)))
        {
        }
    }
}

namespace DradeZa.Feed.ServiceContract
{
    /// \ingroup DradeZa.Feed.ServiceContractModule
    public  class RecordSupport : global::Renlarex.Dds.Topics.TypeSupport<Record>
    {
        /// <summary>
        /// Support for the Record data type, separate from BaseRecords, RecordCategory and
        /// RecordType, each of which has its own support class and field.
        /// </summary>
        private static RecordSupport _instance = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<RecordSupport,Record>();
        /// \brief Access the RecordTypeSupport singleton
        /// \returns RecordSupport instance
        public static DradeZa.Feed.ServiceContract.RecordSupport Instance
        {
            get
            {
                return _instance;
            }
        }
        /// <summary>
        /// Wires a new RecordPlugin and a deferred RecordPlugin.CreateDynamicType(true) into
        /// TypeSupport&lt;Record&gt;.
        /// </summary>
        public RecordSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.RecordPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.RecordPlugin.CreateDynamicType(true)))
        {
        }
    }
}

namespace DradeZa.Feed.ServiceContract
{
    /// \ingroup DradeZa.Feed.ServiceContractModule
    public  class RecordCategorySupport : global::Renlarex.Dds.Topics.TypeSupport<RecordCategory>
    {
        /// <summary>
        /// Support object for RecordCategory. The factory is called with this class and
        /// RecordCategory as its generic arguments.
        /// </summary>
        private static RecordCategorySupport _instance = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<RecordCategorySupport,RecordCategory>();
        /// \brief Access the RecordCategoryTypeSupport singleton
        /// \returns RecordCategorySupport instance
        public static DradeZa.Feed.ServiceContract.RecordCategorySupport Instance
        {
            get
            {
                return _instance;
            }
        }
        /// <summary>
        /// A new RecordCategoryPlugin per object, with the dynamic type built lazily and cached by
        /// the Lazy after its first successful read.
        /// </summary>
        public RecordCategorySupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.RecordCategoryPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.RecordCategoryPlugin.CreateDynamicType(true)))
        {
        }
    }
}

namespace DradeZa.Feed.ServiceContract
{
    /// \ingroup DradeZa.Feed.ServiceContractModule
    public  class RecordTypeSupport : global::Renlarex.Dds.Topics.TypeSupport<RecordType>
    {
        /// <summary>
        /// This class supports the RecordType data type, matching the CategoryType naming pattern;
        /// the doc comment's RecordTypeTypeSupport refers to this same class.
        /// </summary>
        private static RecordTypeSupport _instance = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<RecordTypeSupport,RecordType>();
        /// \brief Access the RecordTypeTypeSupport singleton
        /// \returns RecordTypeSupport instance
        public static DradeZa.Feed.ServiceContract.RecordTypeSupport Instance
        {
            get
            {
                return _instance;
            }
        }
        /// <summary>
        /// Passes RecordTypePlugin and a Lazy over its CreateDynamicType(true). The dynamic type is
        /// built only when the base or a caller first reads it.
        /// </summary>
        public RecordTypeSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.RecordTypePlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.RecordTypePlugin.CreateDynamicType(true)))
        {
        }
    }
}

namespace DradeZa.Feed.ServiceContract
{
    /// \ingroup DradeZa.Feed.ServiceContractModule
    public  class RegistrationSupport : global::Renlarex.Dds.Topics.TypeSupport<Registration>
    {
        /// <summary>
        /// Support for Registration, stored once by the type initializer and handed out unchanged
        /// by Instance.
        /// </summary>
        private static RegistrationSupport _instance = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<RegistrationSupport,Registration>();
        /// \brief Access the RegistrationTypeSupport singleton
        /// \returns RegistrationSupport instance
        public static DradeZa.Feed.ServiceContract.RegistrationSupport Instance
        {
            get
            {
                // Returns the cached Registration support; like every Instance getter here, it
                // performs no factory or plugin work itself.
                return _instance;
            }
        }
        /// <summary>
        /// Gives TypeSupport&lt;Registration&gt; a new RegistrationPlugin and a Lazy over
        /// RegistrationPlugin.CreateDynamicType(true). The plugin exists from construction, while
        /// the dynamic type is built only on first read.
        /// </summary>
        public RegistrationSupport()
            : base(
                new global::DradeZa.Feed.ServiceContract.Implementation.RegistrationPlugin(),
                new global::System.Lazy<global::Renlarex.Types.Dynamic.DynamicType>(() => global::DradeZa.Feed.ServiceContract.Implementation.RegistrationPlugin.CreateDynamicType(true)))
        {
        }
    }
}
