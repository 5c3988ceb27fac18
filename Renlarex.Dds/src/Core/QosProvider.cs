namespace Renlarex.Dds.Core
{
    using System;
    using System.Linq;
    using Config;
    using Core.Policy;
    using Domain;
    using NativeInterface.Core;
    using NativeInterface.Generated;
    using Renlarex.Types.Dynamic;
    using Renlarex.Utility;
    using Subscription;
    using Topics;
    using Publication;

    /// <summary>
    /// Provides constructors and factories for QoS profile and type management
    /// on the affected entity types.
    /// </summary>
    /// <remarks>
    /// You can configure QoS profile and type objects from XML using a QosProvider.
    /// Using XML to configure QoS settings allows for dynamic deployment configurations
    /// that can be changed without modifying the application code.
    /// <para>
    /// The default constructors don't load any QoS profiles or types.
    /// Built-in QoS profiles are always available.  They are named
    /// <see cref="DomainParticipantQos.BuiltinQosLib"/>::BuiltinQosProfile.Factory.
    /// </para>
    /// </remarks>
    public sealed class QosProvider : System.IDisposable
    {
        /**************************************************************************************/

        #region Fields

        /// <summary>
        /// Returns the underlying native object.
        /// </summary>
        internal NativeQosProvider Native { get; }

        /// <summary>
        /// Created lazily and recreated after disposal; read and written only under
        /// DefaultProviderLock, except the identity check in Dispose.
        /// </summary>
        private static QosProvider defaultProvider;

        /// <summary>
        /// To synchronize access when creating the default static <see cref="QosProvider"/>.
        /// </summary>
        internal static object DefaultProviderLock { get; } = new object();
        #endregion


        /**************************************************************************************/

        #region Constructors

        private QosProvider(NativeQosProvider nativeQosProvider)
        {
            // Used only to wrap the native default provider created in
            // CreateDefaultQosProviderIfNeeded; it does no loading of its own.
            this.Native = nativeQosProvider;
        }

        /// <summary>
        /// Creates a QosProvider from a given provider configuration.
        /// </summary>
        /// <remarks>
        /// The provider configuration contains the URI locations of the
        /// XML files that specify the QoS profiles and/or type definitions that the provider
        /// will access.  You can provide additional provider parameters for XML processing
        /// as described in <see cref="ProviderParams"/>.
        /// </remarks>
        public QosProvider(Policy.Profile profilePolicy) {
            // A null profile policy is rejected before any native object is created.
            this.Native = new NativeQosProvider(profilePolicy.NotNull());
        }

        /// <summary>
        /// Creates a QosProvider from a URI location.
        /// </summary>
        /// <remarks>
        /// Same as <code>new QosProvider(new Profile().With(p => p.UrlProfile.Add(uri)))</code>. 
        /// </remarks>
        public QosProvider(string uri)
        : this(Policy.Profile.Default.With(p => {
            // The URI is checked for null inside the lambda, so the failure happens while the
            // default profile policy is being copied.
            p.UrlProfile.Add(uri.NotNull());
        }))
        {
        }

        /// <summary>
        /// Creates a QosProvider that loads profiles from XML located at the
        /// URI or filename specified, and sets the default profile of that QosProvider.
        /// </summary>
        /// <param name="uri">
        /// Indicates the XML file to load profiles from.
        /// </param>
        /// <param name="profile">
        /// <para>
        /// Specifies the default profile and profile library, in the form
        /// "my_library::my_profile".
        /// </para>
        /// <para>
        /// If <c>null</c>, then any current default profile and library are cleared.
        /// </para>
        /// </param>
        public QosProvider(string uri, string profile)
        : this(uri)
        {
            // A null profile clears both the default library and the default profile instead of
            // leaving the values loaded from the XML.
            if (profile != null) {
                (string library, string _) = NativeQosProvider.SplitProfile(profile);

                // The library is set before the profile, so the profile name can be resolved in
                // that library; a name with no "::" part yields no library and is rejected.
                DefaultLibrary = library ?? throw new ArgumentException(
                  "You must supply the library and profile names in the form\n" +
                  "my_library::my_profile or as null to clear any profile marked as default",
                  "profile");
                // The full "library::profile" string is passed, not only the profile part returned
                // by the split.
                DefaultProfile = profile;
            } else {
                DefaultLibrary = null;
                DefaultProfile = null;
                // we are done
            }
        }

        /// <summary>
        /// This allows you to use the QosProvider without specifying a URI or
        /// reloading the profile.
        /// 
        /// This is a static (singleton) instance that persists throughout
        /// your application.
        /// 
        /// You may still configure the provider without reloading the profile by
        /// setting your own profile.
        ///
        /// ProviderParams are separate from the profile being used.
        /// </summary>
        public static QosProvider Default {
            get {
                // Holding the lock while checking and creating means concurrent first callers all
                // get the same instance.
                lock (DefaultProviderLock) {
                    // Passing null keeps the provider parameters and only loads the profiles when
                    // the provider is first created.
                    CreateDefaultQosProviderIfNeeded(null);
                    return defaultProvider;
                }
            }
        }

        /// <summary>
        /// Used to configure provider parameters for the default QosProvider.
        /// 
        /// The default QosProvider will be created if it has not yet been created.
        /// </summary>
        /// <param name="profile">Set of parameters used for XML processing.</param>
        public static void SetDefaultProviderParams(Policy.Profile profile) {
            lock(DefaultProviderLock) {
                // When the provider is created here it already gets these parameters, so setting
                // them again would reload the profiles a second time.
                if (!CreateDefaultQosProviderIfNeeded(profile)) {
                    // Setting the parameters on an existing provider also reloads its profiles.
                    defaultProvider.ProviderParams = profile;
                }
            }
        }

        #endregion // Constructors


        /**************************************************************************************/

        #region Properties

        #region Configuration Parameters

        public Policy.Profile ProviderParams {
            get => Native.ProviderParams;
            set {
                // Every assignment reloads the profiles, so changing the parameters is not cheap
                // and any loading errors appear here.
                Native.ProviderParams = value.NotNull();
                ReloadProfiles();
            }
        }

        /// <summary>
        /// The initial default profile to use when getting QoS.
        /// <para>
        /// This profile is set when you construct a QosProvider with a URI for XML
        /// containing a profile marked "is_default_qos".
        /// That profile is marked as the initial default using the profile "default library"
        /// and "default profile" names.
        /// </para><para>
        /// You can change the default profile programmatically using <see cref="DefaultLibrary"/>
        /// and <see cref="DefaultProfile"/>.
        /// </para>
        /// </summary>
        [AllowNull]
        [MaybeNull]
        public string DefaultProfile {
            get {
                string library = Native.DefaultProfile;
                string profile = Native.DefaultProfileLibrary;

                // The name is returned only when both native parts are set; otherwise the result
                // is null.
                if (library == null || profile == null) {
                    return null;
                } else {
                    // The two parts are joined with "::", the same form the constructor accepts.
                    return profile + "::" + library;
                }
            }

            // Null is passed through to the native provider; the constructor uses this to clear
            // the default.
            set => Native.DefaultProfile = value;
        }

        /// <summary>
        /// The initial default library to use when getting QoS.
        ///
        /// <para>
        /// This profile is set when you construct a QosProvider with a URI for XML
        /// containing a profile marked "is_default_qos".
        /// That profile is marked as the initial default using the profile "default library"
        /// and "default profile" names.
        /// </para><para>
        /// You can change the default profile programmatically using <see cref="DefaultLibrary"/>
        /// and <see cref="DefaultProfile"/>.
        /// </para>
        /// </summary>
        [AllowNull]
        [MaybeNull]
        public string DefaultLibrary {
            get => Native.DefaultLibrary;
            set => Native.DefaultLibrary = value;
        }
        #endregion

        /// <summary>
        /// CreateDefaultQosProviderIfNeeded checks this flag so a disposed default provider gets
        /// replaced.
        /// </summary>
        public bool Disposed => Native.Disposed;
        #endregion


        /**************************************************************************************/

        #region Methods

        public void Dispose(){
            // Disposing the default provider under the shared lock keeps it from being torn down
            // while Default or SetDefaultProviderParams is creating or using it.
            if (this == defaultProvider) {
                lock(DefaultProviderLock) {
                    Native.Dispose();
                }
            } else {
                Native.Dispose();
            }
        }

        #region DomainParticipant

        /// <summary>
        /// Creates a participant from the given participant configuration.
        /// </summary>
        /// <remarks>
        /// The configuration is looked up using this QosProvider.
        /// </remarks>
        /// <returns>a new DomainParticipant from a configuration profile</returns>
        public DomainParticipant CreateParticipantFromConfig(string configName) {
            // A null parameter object is passed, so only the settings in the named configuration
            // apply.
            return DomainParticipantFactory.Instance.Native.CreateParticipantFromConfig(configName.NotNull(),
                null, Native);
        }

        /// <summary>
        /// Create a participant from the participant configuration.
        /// </summary>
        /// <remarks>
        /// The configuration is looked up using this QosProvider, and the given
        /// parameters are applied when creating the participant.
        /// </remarks>
        public DomainParticipant CreateParticipantFromConfig(string configName,
            DomainParticipantConfigParams parameters) {
            // Unlike the overload above, null parameters are rejected here rather than passed
            // through.
            return DomainParticipantFactory.Instance.Native.CreateParticipantFromConfig(configName.NotNull(),
                parameters.NotNull(), Native);
        }

        /// <summary>
        /// Gets a DomainParticipantQos using this QosProvider's default profile.
        /// <para>
        /// The QosProvider does not track modifications to QoS, so return values of any
        /// get*Qos* methods are new QoS objects.You are free to modify them and then use
        /// them as inputs to a set*Qos* method.
        /// </para>
        /// <para>
        /// If no default profile was loaded, you get the defaults for DomainParticipantQos.
        /// </para>
        /// </summary>
        public DomainParticipantQos GetDomainParticipantQos() {
            // Without a default profile the built-in defaults are returned and the native provider
            // is not asked at all.
            if (Native.DefaultProfile == null) {
                return DomainParticipantQos.Default;
            } else {
                // A null profile name makes the native provider use its current default profile.
                return Native.GetParticipantQos(null);
            }
        }

        /// <summary>
        /// Gets a DomainParticipantQos from the given profile.
        /// <para>
        /// The QosProvider does not track modifications to QoS, so return values of any
        /// get*Qos* methods are new QoS objects.You are free to modify them and then use
        /// them as inputs to a set*Qos* method.
        /// </para>
        /// </summary>
        /// <param name="profile">
        /// The name of the profile to use. This profile name should specify the library and
        /// profile names in the form: "my_library::my_profile".
        /// </param>
        /// <returns>
        /// A DomainParticipantQos populated with settings from the given profile.
        /// </returns>
        public DomainParticipantQos GetDomainParticipantQos(string profile) {
            // The profile is required here; use the parameterless overload for the default
            // profile.
            return Native.GetParticipantQos(profile.NotNull());
        }
        #endregion


        #region Topic

        /// <summary>
        /// Gets a new TopicQos from the specified profile.
        /// </summary>
        /// <remarks>
        /// The QosProvider does not track modifications to QoS, so return values of any
        /// get*Qos* methods are new QoS objects. You are free to modify them and then use
        /// them as inputs to a set*Qos* method.
        /// </remarks>
        /// <param name="profile">
        /// The name of the profile to use. This profile name should specify the library and
        /// profile names in the form: "my_library::my_profile".</param>
        /// <returns>A TopicQos populated with settings from the given profile.</returns>
        public TopicQos GetTopicQos(string profile) {
            // The null topic name means no topic name is added to the TopicQos policies.
            return Native.GetTopicQos(profile.NotNull(), null);
        }

        /// <summary>
        /// Gets a new TopicQos from the provider's default profile.
        /// <para>
        /// The QosProvider does not track modifications to QoS, so return values of any
        /// get*Qos* methods are new QoS objects. You are free to modify them and then use
        /// them as inputs to a set*Qos* method.
        /// </para><para>
        /// If there is no default profile, then the return value is equal to <see cref="TopicQos.Default"/>.
        /// </para>
        /// </summary>
        public TopicQos GetTopicQos() {
            // Same check as in GetDomainParticipantQos: with no default profile the native
            // provider is not consulted.
            if (Native.DefaultProfile == null) {
                return TopicQos.Default;
            } else {
                // Both nulls: the default profile is used and no topic name is added.
                return Native.GetTopicQos(null, null);
            }
        }

        /// <summary>
        /// Gets a new TopicQos from the specified profile.
        /// <para>
        /// The Topic named <code>topicName</code> is added to the list of Topic
        /// names for all TopicQos policies, so it can share their
        /// settings.
        /// </para>
        /// </summary>
        /// <remarks>
        /// <para>
        /// The QosProvider does not track modifications to QoS, so return values of any
        /// get*Qos* methods are new QoS objects. You are free to modify them and then use
        /// them as inputs to a set*Qos* method.
        /// </para>
        /// </remarks>
        /// <param name="profile">
        /// The name of the profile to use. This profile name should specify the library and
        /// profile names in the form: "my_library::my_profile".</param>
        /// <param name="topicName">
        /// The name of an existing Topic. This name will be added to the list of Topic names
        /// for all TopicQos policies.
        /// </param>
        /// <returns>A TopicQos populated with settings from the given profile.</returns>
        public TopicQos GetTopicQosWithTopicName(string profile, string topicName) {
            return Native.GetTopicQos(profile.NotNull(), topicName.NotNull());
        }

        /// <summary>
        /// No default-profile check is made here, so the native provider gets a null profile even
        /// when no default profile is set, unlike the DataWriter and DataReader overloads.
        /// </summary>
        public TopicQos GetTopicQosWithTopicName(string topicName) {
            return Native.GetTopicQos(null, topicName.NotNull());
        }
        #endregion


        #region Publisher
        /// <summary>
        /// Gets a PublisherQos from the given profile.
        /// <para>
        /// The QosProvider does not track modifications to QoS, so return values of any
        /// get*Qos* methods are new QoS objects. You are free to modify them and then use
        /// them as inputs to a set*Qos* method.
        /// </para>
        /// </summary>
        public PublisherQos GetPublisherQos(string profile) {
            // The profile name must include the library, as in "my_library::my_profile".
            return Native.GetPublisherQos(profile.NotNull());
        }

        /// <summary>
        /// Gets a PublisherQos using this QosProvider's default profile.
        /// <para>
        /// The QosProvider does not track modifications to QoS, so return values of any
        /// get*Qos* methods are new QoS objects. You are free to modify them and then use
        /// them as inputs to a set*Qos* method.
        /// </para>
        /// <para>
        /// If there is no default profile, then the return value is equal to <see cref="PublisherQos.Default"/>.
        /// </para>
        /// </summary>
        public PublisherQos GetPublisherQos() {
            // A null profile name below means the native default profile.
            if (Native.DefaultProfile == null) {
                return PublisherQos.Default;
            } else {
                return Native.GetPublisherQos(null);
            }
        }
        #endregion


        #region Subscriber
        /// <summary>
        /// Gets a SubscriberQos from the given profile.
        /// </summary>
        /// <remarks>
        /// The QosProvider does not track modifications to QoS, so return values of any
        /// get*Qos* methods are new QoS objects. You are free to modify them and then use
        /// them as inputs to a set*Qos* method.
        /// </remarks>
        /// <param name="profile">
        /// The name of the profile to use. This profile name should specify the library and
        /// profile names in the form: "my_library::my_profile".</param>
        /// <returns>A SubscriberQos populated with settings from the given profile.</returns>
        public SubscriberQos GetSubscriberQos(string profile) {
            // The profile name must include the library, as in "my_library::my_profile".
            return Native.GetSubscriberQos(profile.NotNull());
        }

        /// <summary>
        /// Gets a SubscriberQos using this QosProvider's default profile.
        /// <para>
        /// The QosProvider does not track modifications to QoS, so return values of any
        /// get*Qos* methods are new QoS objects. You are free to modify them and then use
        /// them as inputs to a set*Qos* method.
        /// </para>
        /// <para>
        /// If there is no default profile, then the return value is equal to <see cref="SubscriberQos.Default"/>.
        /// </para>
        /// </summary>
        public SubscriberQos GetSubscriberQos() {
            // A null profile name below means the native default profile.
            if (Native.DefaultProfile == null) {
                return SubscriberQos.Default;
            } else {
                return Native.GetSubscriberQos(null);
            }
        }
        #endregion


        #region DataWriter
        /// <summary>
        /// Gets a DataWriterQos from the given profile.
        /// 
        /// <para>
        /// The QosProvider does not track modifications to QoS, so return values of any
        /// get*Qos* methods are new QoS objects.You are free to modify them and then use
        /// them as inputs to a set*Qos* method.
        /// </para>
        /// </summary>
        /// <param name="profile">
        /// The name of the profile to use. This profile name should specify the library and
        /// profile names in the form: "my_library::my_profile".</param>
        /// <returns>A DataWriterQos populated with settings from the given profile.</returns>
        public DataWriterQos GetDataWriterQos(string profile) {
            // The null topic name means no topic name is added to the TopicQos policies.
            return Native.GetDataWriterQos(profile.NotNull(), null);
        }

        /// <summary>
        /// Gets a DataWriterQos from the provider's default profile.
        /// 
        /// <para>
        /// The QosProvider does not track modifications to QoS, so return values of any
        /// get*Qos* methods are new QoS objects.You are free to modify them and then use
        /// them as inputs to a set*Qos* method.
        /// </para>
        /// 
        /// <para>
        /// If there is no default profile, then the return value is equal to <see cref="DataWriterQos.Default"/>.
        /// </para>
        /// </summary>
        public DataWriterQos GetDataWriterQos() {
            // Same default-profile fallback as the other parameterless getters.
            if (Native.DefaultProfile == null) {
                return DataWriterQos.Default;
            } else {
                return Native.GetDataWriterQos(null, null);
            }
        }

        /// <summary>
        /// Gets a DataWriterQos from the specified profile.
        /// 
        /// <para>
        /// The Topic named [code]topicName[/code] is added to the list of Topic
        /// names for all TopicQos policies, so it can share their
        /// settings.
        /// </para>
        /// 
        /// <para>
        /// The QosProvider does not track modifications to QoS, so return values of any
        /// get*Qos* methods are new QoS objects.You are free to modify them and then use
        /// them as inputs to a set*Qos* method.
        /// </para>
        /// </summary>
        /// <param name="profile">
        /// The name of the profile to use. This profile name should specify the library and
        /// profile names in the form: "my_library::my_profile".</param>
        /// <param name="topicName">
        /// The name of an existing Topic. This name will be added to the list of Topic names
        /// for all TopicQos policies.
        /// </param>
        /// <returns>A DataWriterQos populated with settings from the given profile.</returns>
        public DataWriterQos GetDataWriterQosWithTopicName(string profile, string topicName) {
            // Both names are required here.
            return Native.GetDataWriterQos(profile.NotNull(), topicName.NotNull());
        }

        /// <summary>
        /// With no default profile the topic name is ignored and the plain defaults are returned,
        /// so the name is not null-checked in that case.
        /// </summary>
        public DataWriterQos GetDataWriterQosWithTopicName(string topicName) {
            if (Native.DefaultProfile == null) {
                return DataWriterQos.Default;
            } else {
                return Native.GetDataWriterQos(null, topicName.NotNull());
            }
        }
        #endregion


        #region DataReader
        /// <summary>
        /// Gets a DataReaderQos from the given profile.
        /// 
        /// <para>
        /// The QosProvider does not track modifications to QoS, so return values of any
        /// get*Qos* methods are new QoS objects.You are free to modify them and then use
        /// them as inputs to a set*Qos* method.
        /// </para>
        /// </summary>
        /// <param name="profile">
        /// The name of the profile to use. This profile name should specify the library and
        /// profile names in the form: "my_library::my_profile".</param>
        /// <returns>A DataReaderQos populated with settings from the given profile.</returns>
        public DataReaderQos GetDataReaderQos(string profile) {
            // The null topic name means no topic name is added to the TopicQos policies.
            return Native.GetDataReaderQos(profile.NotNull(), null);
        }

        /// <summary>
        /// Gets a DataReaderQos from the provider's default profile
        /// 
        /// <para>
        /// The QosProvider does not track modifications to QoS, so return values of any
        /// get*Qos* methods are new QoS objects.You are free to modify them and then use
        /// them as inputs to a set*Qos* method.
        /// </para>
        /// 
        /// <para>
        /// If there is no default profile, then the return value is equal to <see cref="DataReaderQos.Default"/>.
        /// </para>
        /// </summary>
        public DataReaderQos GetDataReaderQos() {
            // Same default-profile fallback as the other parameterless getters.
            if (Native.DefaultProfile == null) {
                return DataReaderQos.Default;
            } else {
                return Native.GetDataReaderQos(null, null);
            }
        }

        /// <summary>
        /// Gets a DataReaderQos from the specified profile.
        /// 
        /// <para>
        /// The Topic named [code]topicName[/code] is added to the list of Topic
        /// names for all TopicQos policies, so it can share their
        /// settings.
        /// </para>
        /// 
        /// <para>
        /// The QosProvider does not track modifications to QoS, so the return values of any
        /// get*Qos* methods are new QoS objects.You are free to modify them and then use
        /// them as inputs to a set*Qos* method.
        /// </para>
        /// </summary>
        /// <param name="profile">
        /// The name of the profile to use. This profile name should specify the library and
        /// profile names in the form: "my_library::my_profile".</param>
        /// <param name="topicName">
        /// The name of an existing Topic. This name will be added to the list of Topic names
        /// for all TopicQos policies.
        /// </param>
        /// <returns>A DataReaderQos populated with settings from the given profile.</returns>
        public DataReaderQos GetDataReaderQosWithTopicName(string profile, string topicName) {
            // Both names are required here.
            return Native.GetDataReaderQos(profile.NotNull(), topicName.NotNull());
        }

        /// <summary>
        /// With no default profile the topic name is ignored and the plain defaults are returned,
        /// so the name is not null-checked in that case.
        /// </summary>
        public DataReaderQos GetDataReaderQosWithTopicName(string topicName) {
            if (Native.DefaultProfile == null) {
                return DataReaderQos.Default;
            } else {
                return Native.GetDataReaderQos(null, topicName.NotNull());
            }
        }
        #endregion
        #region Types

        /// <summary>
        /// Retrieves the list of type libraries (&lt;type_library&gt;) from all QoS profile files.
        /// </summary>
        internal string[] GetTypeLibraries() {
            // The order of the returned libraries matters: GetType(string) always takes the first
            // one.
            return Native.GetTypeLibraries();
        }

        /// <summary>
        /// Gets a type from the specified type library and type name
        /// </summary>
        /// <remarks>
        /// A DynamicType is a type that can be used to create a DynamicData or to define or
        /// register a type with the DynamicTypeSupport class.  DynamicType instances are
        /// created by a DynamicTypeFactory and can be created manually or from an IDL or
        /// XML file.For more information about DynamicTypeFactory, please see its class
        /// documentation
        /// </remarks>
        /// <param name="libraryName">
        /// This is either the <code>name</code> attribute of a
        /// <code>&lt;type_library></code>tag
        /// or the <code>base_type_name</code> and <code>name</code> attributes of a
        /// <code>&lt;types></code> tag in an XML file.If you specify any double colons("::"), they
        /// will
        /// be handled in a Unix-like manner.If the libraryName starts with a '/', then it is
        /// treated as an absolute scope within the library; otherwise, it is treated as a relative
        /// scope, meaning that the full scope is built as:
        /// <code>[current-composite-type-scope::]libraryName</code>
        /// <para>
        /// This function does not support quotes in the library name.
        /// </para>
        /// </param>
        /// <param name="typeName">
        /// This is either the <code>name</code> attribute of a <code>&lt;type></code> tag
        /// or a type defined in a <code>base_name</code> attribute.
        /// <para>
        /// This function does not support quotes in the type name.
        /// </para>
        /// </param>
        /// <returns>
        /// A DynamicType of type <see cref="TypeKind.CompositeType"/>.
        /// If the library contains a <code>&lt;types></code> tag, the type will also be
        /// of type <see cref="TypeKind.TypedefType"/>.
        /// </returns>
        internal DynamicType GetType(string libraryName, string typeName) {
            // Both names are required; the native lookup decides how "::" scopes inside the
            // library name resolve.
            return Native.GetTypeCodeFromTypeLibrary(libraryName.NotNull(),
                typeName.NotNull());
        }

        /// <summary>
        /// Gets a type from the default library and type name
        /// </summary>
        /// <remarks>
        /// <para>
        /// A DynamicType is a type that can be used to create a DynamicData or to define or
        /// register a type with the DynamicTypeSupport class.  DynamicType instances are
        /// created by a DynamicTypeFactory and can be created manually or from an IDL or
        /// XML file.For more information about DynamicTypeFactory, please see its class
        /// documentation.
        /// </para>
        /// <para>
        /// This function will use the first <code>type_library</code> from the first
        /// <code>base_name</code> attribute,
        /// in the order in which it appears and in which the QoS profile files are loaded. If
        /// the provider has no <code>type_library</code>, this function will throw an
        /// exception.
        /// </para>
        /// <para>
        /// To see all the types in the library, call
        /// <see cref="DynamicTypeFactory.GetAllTypesInLibraryByName"/>.
        /// </para>
        /// </remarks>
        /// <param name="typeName">
        ///     This is either the <code>name</code> attribute of a <code>&lt;type></code>
        ///     tag
        ///     or a type defined in a <code>base_name</code> attribute.
        ///     <para>
        ///     This function does not support quotes in the type name.
        ///     </para>
        /// </param>
        /// <returns>
        /// A DynamicType of type <see cref="TypeKind.CompositeType"/>.
        /// If the library contains a <code>&lt;types></code> tag, the type will also be
        /// of type <see cref="TypeKind.TypedefType"/>.
        /// </returns>
        public DynamicType GetType(string typeName) {
            // Only the first type library is searched, so a type that is defined only in a later
            // library is not found through this overload.
            string[] libraries = GetTypeLibraries();
            // An empty list is reported as an InvalidOperationException instead of indexing past
            // the end of the array.
            if (libraries.Length == 0) {
                throw new System.InvalidOperationException("no <type_library> or <types> tags found");
            }

            return GetType(libraries[0], typeName);
        }
        #endregion


        #region Profiles

        /// <summary>
        /// Gets all QoS profile libraries.
        /// <para>
        /// If there are no profile libraries, the enumeration is empty.
        /// </para>
        /// </summary>
        /// <seealso cref="GetQosProfiles(string)"/>
        public System.Collections.Generic.IEnumerable<string> GetQosProfileLibraries() {
            // The enumeration comes straight from the native provider.
            return Native.GetQosProfileLibraries();
        }

        /// <summary>
        /// Gets the list of all the QoS profiles in the given QoS profile library.
        /// <para>
        /// If there are no profiles about the given profile library, or the library
        /// does not exist, the enumeration is empty.
        /// </para>
        /// </summary>
        public System.Collections.Generic.IEnumerable<string> GetQosProfiles(string libraryName) {
            // The library name is not null-checked here, unlike the other lookups.
            return Native.GetQosProfiles(libraryName);
        }

        /// <summary>
        /// Gets the list of all the Qos profiles in the current xml documents.
        /// <para>
        /// If there are no profiles, the enumeration is empty.
        /// </para>
        /// </summary>
        public System.Collections.Generic.IEnumerable<string> GetQosProfiles() {
            // Every library is expanded into its profiles and each pair is joined as
            // "library::profile"; for example, library "A" with profiles "x" and "y" gives "A::x"
            // and "A::y".
            return GetQosProfileLibraries().SelectMany(GetQosProfiles,
                (library, profile) => library + "::" + profile);
        }
        #endregion


        /// <summary>
        /// Reloads the document specified by the provider's initial URI string.
        /// 
        /// <para>
        /// ProviderParams.reloadMask() determines which QoS profiles and types
        /// are updated (reloaded or removed) from this document.
        /// </para>
        /// 
        /// <para>
        /// For QoS profiles, you must have previously called the constructor that specifies
        /// the initial URI string.
        /// </para>
        /// </summary>
        public void ReloadProfiles() {
            // The ProviderParams setter also calls this, so every parameter change triggers a
            // reload.
            Native.ReloadProfiles();
        }

        /// <summary>
        /// Unloads all profiles with the ProviderParams.reloadMask().
        /// 
        /// <para>
        /// If profiles are later retrieved from this QosProvider, the "built in" profiles
        /// will be used.Any profiles specified in the original XML document(s) will no longer
        /// be available.
        /// </para>
        /// 
        /// <para>
        /// Similarly, any type definitions specified in the original XML document(s) will
        /// not longer be available, but any used by created topics that have not been deleted
        /// will still be accessible from those topics.
        /// </para>
        /// </summary>
        public void UnloadProfiles() {
            // Which profiles and types are removed depends on the reload mask in ProviderParams.
            Native.UnloadProfiles();
        }

        /// <summary>
        /// Create a default global QosProvider if it has not already been created.
        /// </summary>
        private static bool CreateDefaultQosProviderIfNeeded(Policy.Profile profile)
        {
            // A disposed default provider counts as missing, so Default never hands out a disposed
            // instance.
            if (defaultProvider == null || defaultProvider.Disposed) {
                // The callers hold DefaultProviderLock here, so only one replacement instance is
                // created.
                defaultProvider = new QosProvider(
                        new DefaultQosProvider());
                // When parameters are given, the ProviderParams setter loads the profiles itself,
                // so an explicit reload is needed only on the other branch.
                if (profile != null) {
                    defaultProvider.ProviderParams = profile;
                } else {
                    defaultProvider.ReloadProfiles();
                }
                // True tells SetDefaultProviderParams that the new provider already has its
                // parameters applied.
                return true;
            } else {
                return false;
            }
        }
        #endregion // Methods
    }
}
