using System;
using System.Collections.Generic;
using System.Reflection;
using Renlarex.Dds.Core;
using Renlarex.Dds.Core.Utils;
using Renlarex.Dds.Core.XmlPlugin;
using Renlarex.Dds.NativeInterface.Domain;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.Topics;

namespace Renlarex.Dds.Domain
{
    /// <summary>
    /// This singleton class is used to create domain participants.
    /// </summary>
    /// <remarks>
    /// Use the Instance property to get an instance of this class.
    ///
    /// Because this class is a singleton, to destroy it, call IDispose method and it will destroy the <see cref="Instance"/>.
    /// </remarks>
    public sealed class DomainParticipantFactory : IDisposable
    {
        /// <summary>
        /// Read and replaced only inside instanceLock in the Instance getter.
        /// </summary>
        private static DomainParticipantFactory instance;
        private static readonly object instanceLock = new object();

        /// <summary>
        /// A field initializer, so it runs before the constructor body. The plugin therefore exists
        /// when it is handed to the native factory, and it is the same object whose TypeRegistry
        /// the registration methods use.
        /// </summary>
        private readonly FactoryPlugin factoryPlugin = new FactoryPlugin();

        private DomainParticipantFactory()
        {
            Native = new NativeDomainParticipantFactory(factoryPlugin);
        }

        /// <summary>
        /// This function gets an instance of this class.
        /// </summary>
        public static DomainParticipantFactory Instance
        {
            get
            {
                lock (instanceLock)
                {
                    // A disposed instance is replaced rather than returned, so after Dispose the
                    // next read of Instance builds a fresh factory and a fresh native factory.
                    // Dispose itself does not take instanceLock, so a Dispose racing with this
                    // getter can hand out an instance that is just being torn down.
                    if (instance == null || instance.Disposed)
                    {
                        instance = new DomainParticipantFactory();
                    }
                    return instance;
                }
            }
        }

        /// <summary>
        /// The QoS of this domain participant factory.
        /// </summary>
        public DomainParticipantFactoryQos Qos
        {
            get => Native.Qos;
            set => Native.Qos = value;
        }

        /// <summary>
        /// Get and set the default participants QoS (PARTICIPANT_QOS_DEFAULT), that is,
        /// the QoS policies to use for creating a new domain participant with
        /// <see cref="CreateParticipant(int)"/>.
        /// </summary>
        /// <remarks>
        /// The values for the initial PARTICIPANT_QOS_DEFAULT is equivalent
        /// to creating a DomainParticipantQos and discarding it
        ///
        /// This operation copies the <paramref name="value"/> to the: PARTICIPANT_QOS_DEFAULT,
        /// so any changes to the instance used to set the default only
        /// affect the default and not individual participant QoS
        ///
        /// Changing the default participant QoS will have no effect on
        /// participants that have already been created.
        /// </remarks>
        public DomainParticipantQos DefaultParticipantQos
        {
            get
            {
                // The native QoS is filled by the factory and must always be finalized. The
                // finally block releases it even when building the managed DomainParticipantQos
                // throws.
                Native.GetDefaultParticipantQos(out DDS_DomainParticipantQos nativeQos);
                try
                {
                    return new DomainParticipantQos(ref nativeQos);
                }
                finally
                {
                    DDS_DomainParticipantQos.finalize(ref nativeQos);
                }
            }
            set
            {
                // ToNative allocates a native QoS that this setter owns. It is finalized in
                // finally whether or not SetDefaultParticipantQos succeeds.
                value.ToNative(out DDS_DomainParticipantQos nativeQos);
                try
                {
                    Native.SetDefaultParticipantQos(ref nativeQos);
                }
                finally
                {
                    DDS_DomainParticipantQos.finalize(ref nativeQos);
                }
            }
        }

        /// <summary>
        /// Returns all participants created by this factory.
        /// </summary>
        public IEnumerable<DomainParticipant> Participants
        {
            get
            {
                // The native sequence is released when this block exits, so FromNative must
                // produce its result from the sequence before the getter returns.
                using (var participantSeq = NativeDomainParticipant.CreateSequence())
                {
                    // A failing return code surfaces through CheckResult before the sequence is
                    // read.
                    ReturnCode.CheckResult(
                        DDS_DomainParticipantFactory.get_participants(
                            Native.Handle,
                            ref participantSeq.Native
                        )
                    );
                    return participantSeq.FromNative();
                }
            }
        }

        internal NativeDomainParticipantFactory Native
        {
            get;
        }

        /// <summary>
        /// True if the instance has been disposed. False if not.
        /// </summary>
        public bool Disposed { get; private set; }

        /// <summary>
        /// This method destroys the instance and invalidates any resources associated with it. It also releases any reference this instance has on resources
        /// defined in a QoS Profile, such as instances of QosProvider and connextdds_qos_profiles.
        ///
        /// After calling this method, if you call other methods can result in unexpected behavior.
        /// </summary>
        public void Dispose()
        {
            // GC will call finalizer on .NET objects that are no longer needed--
            // .NET objects that reference native object will eventually call
            // the native finalizer to release native resources.
            // The following is to make sure native resources are release on .NET
            // objects that are no longer reachable.
            // GC.Collect() first performs a synchronous collection.  It then scans
            // all the objects on the managed heap to identify those that require
            // calls to the Finalize methods.  These objects and their dependent
            // objects are then placed in the freachable queue. GC.WaitForPendingFinalizers()
            // waits for the finalizer on the finalizer thread to run.
            GC.Collect();
            // Order matters. The collection and pending finalizers run first so unreachable
            // managed wrappers release their native objects while the native factory still exists.
            // Only then are the default QosProvider and the native factory finalized.
            GC.WaitForPendingFinalizers();
            QosProvider.Default.Dispose();
            NativeDomainParticipantFactory.FinalizeInstance();
            // Set last, so if any earlier step throws, Disposed stays false and Instance keeps
            // returning this same object.
            Disposed = true;
        }

        /// <summary>
        /// This function creates a domain participant.
        /// </summary>
        ///
        /// <remarks> This operation uses the default participant QoS obtained through <see cref="DefaultParticipantQos"/>.
        /// <para>
        /// For more information, see <see cref="DomainParticipant"/>
        /// </para>
        /// </remarks>
        /// <param name="domainId">is the domain ID used to create a <see cref="DomainParticipant"/></param>
        /// <returns>A new domain participant.</returns>
        public DomainParticipant CreateParticipant(int domainId)
        {
            // true asks for the participant to be enabled as part of creation, using the current
            // default participant QoS.
            return new DomainParticipant(domainId, true);
        }

        /// <summary>
        /// This function creates a domain participant.
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        /// For more information, see <see cref="DomainParticipant"/>
        /// </para>
        /// </remarks>
        ///
        /// <param name="domainId">is the domain ID used to create a <see cref="DomainParticipant"/></param>
        /// <param name="qos">are the <see cref="DomainParticipantQos"/>. </param>
        /// <returns>A new domain participant.</returns>
        public DomainParticipant CreateParticipant(int domainId, DomainParticipantQos qos)
        {
            // As above, but with explicit QoS, and the participant is enabled immediately.
            return new DomainParticipant(domainId, qos, true);
        }

        /// <summary>
        ///  This function creates a domain participant with the given qos before enabling it.
        /// </summary>
        /// <param name="domainId">is the domain ID used to create a <see cref="DomainParticipant"/></param>
        /// <param name="qos">are the <see cref="DomainParticipantQos"/></param>
        /// <param name="preEnableAction">action to execute before domain participant is enabled.</param>
        /// <returns>A new domain participant.</returns>
        public DomainParticipant CreateParticipant(int domainId,
                                                   DomainParticipantQos qos,
                                                   Action<DomainParticipant> preEnableAction)
        {
            // The participant is created with enabling deferred (false), unlike the other
            // overloads, which pass true. This lets preEnableAction configure it before Enable. If
            // the action throws, Enable is never called and the participant is not returned to the
            // caller.
            var participant = new DomainParticipant(domainId, qos, false);
            preEnableAction(participant);
            participant.Enable();
            return participant;
        }


        /// <summary>
        ///  This function looks up a participant by domain ID.
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        /// This function is useful if you application does not pass around a
        /// domain participant and you want to get one by it's domain ID knwon
        /// to the application.
        /// </para>
        /// </remarks>
        /// <param name="domainId">is the domain participant's domain ID</param>
        /// <returns>A domain participant.</returns>
        public DomainParticipant LookupParticipant(int domainId)
        {
            return Native.LookupParticipant(domainId);
        }

        /// <summary>
        /// This fucntion looks up a participant by name.
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        /// This function is useful if your application does not pass around a
        /// domaint participant and you  want to get one by it's name known
        /// to the application.
        /// </para>
        /// </remarks>
        /// <param name="name">is the domain participant's name</param>
        /// <returns>A domain participant.</returns>
        public DomainParticipant LookupParticipant(string name)
        {
            return Native.LookupParticipant(name);
        }

        /// <summary>
        /// Register a type name and automatically map it to a C# type.
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        /// If you don't manually register a type, RENLAREX Connext treats
        /// all types like USER_DATA by default.
        /// </para>
        /// </remarks>
        ///
        /// <typeparam name="T"> is a structure datatype that is generated from an XML datatype
        /// of type idl_struct</typeparam>
        public void RegisterTypeSupport<T>()
        {
            // Uses the default type name derived from T, so this call and the overload given that
            // same name register under one entry.
            RegisterTypeSupport<T>(TypeSupportHelper.GetDefaultTypeName(typeof(T)));
        }

        /// <summary>
        /// Register a type name and automatically map it to a C# type.
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        /// If you don't manually register a type, then RENLAREX Connext treats
        /// all types like USER_DATA by default.
        /// </para>
        /// </remarks>
        ///
        /// <typeparam name="T"> is a structure datatype that is generated from an XML datatype of type struct</typeparam>
        /// <param name="name"> identifies this datatype for serialization.</param>
        public void RegisterTypeSupport<T>(string name)
        {
            // The native registration runs only the first time a name is seen by this factory's
            // type registry. The registry mapping below runs on every call, including repeated
            // calls with a name that is already known.
            if (factoryPlugin.TypeRegistry.FindType(name) == null)
            {
                using (CString cname = name)
                {
                    // The same C string is passed as both arguments, so the name given here is
                    // used for both.
                    ReturnCode.CheckResult(
                        DDS_DomainParticipantFactory.register_type_support(
                            Native.Handle,
                            cname,
                            cname));
                }
            }
            factoryPlugin.TypeRegistry.RegisterType<T>(name);
        }

        /// <summary>
        /// Registers all types in a namespace as their default type names.
        /// </summary>
        ///
        /// <remarks>
        /// The default type name is the namespace qualified CLR type name.  For example,
        /// generic types are represented by <code>T</code> followed by a number indicating the number
        /// of type arguments followed by a form of the type arguments in brackets. If the type argument is a built
        /// in type, then it is its qualified CLR name. If the type argument is a reference, then the qualified
        /// type name is passed through this method.
        /// <para />
        /// For example, a generic <code>KeyValue&lt;KeyT,ValueT&gt;</code> with string as the type
        /// argument is represented by:
        /// <code>Namespace.KeyValue&lt;System.String,UserType&gt;</code>
        /// </remarks>
        /// <param name="assembly">assembly containing the namespace.</param>
        /// <param name="namespace">identifies all of the user defined types that you wish to register.</param>
        public void RegisterNamespace(Assembly assembly, string @namespace)
        {
            // Registration is delegated entirely to the plugin's type registry; no native
            // register_type_support call is made here.
            factoryPlugin.TypeRegistry.RegisterNamespace(assembly, @namespace);
        }

    }
}
