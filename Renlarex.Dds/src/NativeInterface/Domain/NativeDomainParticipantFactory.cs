/*
 * Wraps the native domain participant factory singleton. It registers a plug-in forwarder at
 * construction and exposes QoS get/set, default participant QoS, locking, participant creation
 * from XML config and lookup. Every native QoS or parameter struct is initialized before use and
 * finalized in a finally block, so native memory is released even when a call throws. Most native
 * failures are turned into exceptions through ReturnCode.CheckResult.
 */
using Renlarex.Dds.Core;
using Renlarex.Dds.Core.Builtin;
using Renlarex.Dds.Domain;
using Renlarex.Dds.NativeInterface.Core;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Utility;
using System;

namespace Renlarex.Dds.NativeInterface.Domain
{
    sealed internal class NativeDomainParticipantFactory
    {
        private readonly FactoryPluginForwarder factoryPlugin;

        internal NativeDomainParticipantFactory(IFactoryPlugin xmlFactoryPlugin)
        {
            // The handle wraps the process-wide instance from get_instance, and it is checked
            // right away so a failed lookup stops construction.
            Handle = new DDS_DomainParticipantFactory(
                DDS_DomainParticipantFactory.get_instance(),
                (x) => { return true; });
            ReturnCode.CheckResult(Handle);

            // The forwarder is stored in a field, so it lives as long as this object, and its
            // nativePlugin is passed by reference to the native setter.
            factoryPlugin = new FactoryPluginForwarder(xmlFactoryPlugin);
            ReturnCode.CheckResult(
                DDS_DomainParticipantFactory.set_factory_plugin_support_w_paramsI(
                                Handle,
                                ref factoryPlugin.nativePlugin,
                                DDS_Boolean.True,
                                DDS_Boolean.True
                            ));
        }

        internal DomainParticipantFactoryQos Qos
        {
            get
            {
                DDS_DomainParticipantFactoryQos nativeQos;
                DDS_DomainParticipantFactoryQos.initialize(out nativeQos);
                try
                {
                    ReturnCode.CheckResult(
                        DDS_DomainParticipantFactory.get_qos(
                            Handle, ref nativeQos));
                    // The managed QoS is built before the finally block runs, so it must not keep
                    // references into nativeQos after finalize.
                    return new DomainParticipantFactoryQos(ref nativeQos);
                }
                finally
                {
                    DDS_DomainParticipantFactoryQos.finalize(ref nativeQos);
                }
            }

            set
            {
                // Holding the default provider lock keeps its parameters stable while they are
                // copied into the profile section.
                lock (Renlarex.Dds.Core.QosProvider.DefaultProviderLock)
                {
                    DDS_DomainParticipantFactoryQos nativeQos;
                    value.ToNative(out nativeQos);
                    try
                    {
                        // Whatever profile settings the caller's value carried are overwritten
                        // with the default QoS provider's parameters before the QoS is applied.
                        Renlarex.Dds.Core.QosProvider.Default.ProviderParams.ToNative(
                            ref nativeQos.profile);
                        ReturnCode.CheckResult(
                            DDS_DomainParticipantFactory.set_qos(
                                Handle, nativeQos));
                    }
                    finally
                    {
                        DDS_DomainParticipantFactoryQos.finalize(ref nativeQos);
                    }
                }
            }
        }

        internal void GetDefaultParticipantQos(
            out DDS_DomainParticipantQos qos)
        {
            // On success the caller owns qos and must finalize it; on failure it is finalized here
            // before the exception is thrown.
            DDS_DomainParticipantQos.initialize(out qos);
            var result = DDS_DomainParticipantFactory.get_default_participant_qos(
                Handle, ref qos);
            if (!ReturnCode.IsOk(result))
            {
                DDS_DomainParticipantQos.finalize(ref qos);
                ReturnCode.CheckResult(result);
            }
        }

        internal void SetDefaultParticipantQos(
            ref DDS_DomainParticipantQos qos)
        {
            // The caller keeps ownership of qos; this call does not finalize it.
            ReturnCode.CheckResult(
                DDS_DomainParticipantFactory.set_default_participant_qos(
                    Handle, qos));
        }

        internal void Lock()
        {
            // Meant to be paired with Unlock; each native result is checked, so a failed lock
            // throws instead of continuing unlocked.
            ReturnCode.CheckResult(
                DDS_DomainParticipantFactory.lockI(Handle));
        }

        internal void Unlock()
        {
            ReturnCode.CheckResult(
                DDS_DomainParticipantFactory.unlockI(Handle));
        }

        internal DDS_DomainParticipantFactory Handle { get; }

        internal IntPtr QosProvider =>
            DDS_DomainParticipantFactory.get_qos_providerI(Handle);

        internal DomainParticipant CreateParticipantFromConfig(
            string configName,
            [AllowNull] DomainParticipantConfigParams parameters,
            NativeQosProvider provider)
        {
            using (CString cConfigName = configName)
            {
                DDS_DomainParticipantConfigParams_t cParams;
                DDS_DomainParticipantConfigParams_t.initialize(out cParams);
                try
                {
                    // A null parameters argument leaves cParams at the defaults set by initialize.
                    parameters?.ToNative(ref cParams);
                    // A null participant from the native create goes through CheckResult before it
                    // is mapped to its managed DomainParticipant.
                    return ReturnCode.CheckResult(
                        DDS_DomainParticipantFactory.create_participant_from_config_w_paramsI(
                                        Handle,
                                        provider.Handle,
                                        cConfigName,
                                        cParams))
                        .GetManagedEntity<DomainParticipant>();
                }
                finally
                {
                    DDS_DomainParticipantConfigParams_t.finalize(ref cParams);
                }
            }
        }

        internal DomainParticipant LookupParticipant(
            int domainId)
        {
            IntPtr cParticipant =
                DDS_DomainParticipantFactory.lookup_participant(
                    Handle, domainId);
            // A domain with no participant yields null here, whereas the name-based lookup routes
            // its result through CheckResult.
            if (cParticipant == IntPtr.Zero)
            {
                return null;
            }
            return cParticipant.GetManagedEntity<DomainParticipant>();
        }

        /// <summary>
        /// Static, since it acts on the native singleton rather than on this wrapper's Handle.
        /// </summary>
        internal static void FinalizeInstance() =>
            DDS_DomainParticipantFactory.finalize_instance();

        internal DomainParticipant LookupParticipant(
            string name)
        {
            using (CString cName = name)
            {
                return ReturnCode.CheckResult(
                    DDS_DomainParticipantFactory.lookup_participant_by_name(
                            Handle,
                            cName))
                    .GetManagedEntity<DomainParticipant>();
            }
        }

        internal void ReloadProfiles()
        {
            ReturnCode.CheckResult(
                DDS_DomainParticipantFactory.reload_profiles(Handle));
        }

        internal void UnregisterThread()
        {
            ReturnCode.CheckResult(
                DDS_DomainParticipantFactory.unregister_thread(Handle));
        }
    }
}
