/*
 * Translates native QoS policy identifiers into managed policy types and turns a native sequence
 * of per-policy counts into an immutable dictionary keyed by those types.
 * GetPoliciesFromPolicyCountSeq walks the sequence by index, copies each element out of native
 * memory, and resolves its identifier through GetPolicyTypeFromId, a switch that keeps no state.
 * Entries with the invalid identifier are dropped, while an identifier with no case throws and
 * aborts the whole table. Nothing is cached, so each call rebuilds its result from the sequence it
 * is given.
 */
using Renlarex.Dds.Core.Policy;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Utility;
using System;
using System.Collections.Immutable;

namespace Renlarex.Dds.NativeInterface.Helpers
{
    /// <summary>
    /// Maps native QoS policy identifiers to the managed policy types, and builds per-policy count
    /// tables from native sequences.
    /// </summary>
    internal static class PolicyHelper
    {
        /// <summary>
        /// Returns null only for the invalid-policy identifier; every other identifier either maps
        /// to a type or throws.
        /// </summary>
        [return: MaybeNull]
        internal static Type GetPolicyTypeFromId(DDS_QosPolicyId_t id)
        {
            // No two cases return the same type, so two different identifiers never collide on one
            // key in GetPoliciesFromPolicyCountSeq; only an identifier repeated within a sequence
            // can make its Add throw.
            switch (id)
            {
                // The invalid identifier yields null rather than an exception, so callers must
                // handle a null type.
                case DDS_QosPolicyId_t.DDS_INVALID_QOS_POLICY_ID:
                    return null;
                // Each case returns the Type object that stands for the policy, not an instance,
                // so callers can use it as a dictionary key or compare it without building a
                // policy value.
                case DDS_QosPolicyId_t.DDS_USERDATA_QOS_POLICY_ID:
                    return typeof(UserData);
                case DDS_QosPolicyId_t.DDS_DURABILITY_QOS_POLICY_ID:
                    return typeof(Durability);
                case DDS_QosPolicyId_t.DDS_PRESENTATION_QOS_POLICY_ID:
                    return typeof(Presentation);
                case DDS_QosPolicyId_t.DDS_DEADLINE_QOS_POLICY_ID:
                    return typeof(Deadline);
                case DDS_QosPolicyId_t.DDS_LATENCYBUDGET_QOS_POLICY_ID:
                    return typeof(LatencyBudget);
                case DDS_QosPolicyId_t.DDS_OWNERSHIP_QOS_POLICY_ID:
                    return typeof(Ownership);
                case DDS_QosPolicyId_t.DDS_OWNERSHIPSTRENGTH_QOS_POLICY_ID:
                    return typeof(OwnershipStrength);
                case DDS_QosPolicyId_t.DDS_LIVELINESS_QOS_POLICY_ID:
                    return typeof(Liveliness);
                case DDS_QosPolicyId_t.DDS_TIMEBASEDFILTER_QOS_POLICY_ID:
                    return typeof(TimeBasedFilter);
                case DDS_QosPolicyId_t.DDS_PARTITION_QOS_POLICY_ID:
                    return typeof(Partition);
                case DDS_QosPolicyId_t.DDS_RELIABILITY_QOS_POLICY_ID:
                    return typeof(Reliability);
                case DDS_QosPolicyId_t.DDS_DESTINATIONORDER_QOS_POLICY_ID:
                    return typeof(DestinationOrder);
                case DDS_QosPolicyId_t.DDS_HISTORY_QOS_POLICY_ID:
                    return typeof(History);
                case DDS_QosPolicyId_t.DDS_RESOURCELIMITS_QOS_POLICY_ID:
                    return typeof(ResourceLimits);
                case DDS_QosPolicyId_t.DDS_ENTITYFACTORY_QOS_POLICY_ID:
                    return typeof(EntityFactory);
                case DDS_QosPolicyId_t.DDS_WRITERDATALIFECYCLE_QOS_POLICY_ID:
                    return typeof(WriterDataLifecycle);
                case DDS_QosPolicyId_t.DDS_READERDATALIFECYCLE_QOS_POLICY_ID:
                    return typeof(ReaderDataLifecycle);
                case DDS_QosPolicyId_t.DDS_TOPICDATA_QOS_POLICY_ID:
                    return typeof(TopicData);
                case DDS_QosPolicyId_t.DDS_GROUPDATA_QOS_POLICY_ID:
                    return typeof(GroupData);
                case DDS_QosPolicyId_t.DDS_TRANSPORTPRIORITY_QOS_POLICY_ID:
                    return typeof(TransportPriority);
                case DDS_QosPolicyId_t.DDS_LIFESPAN_QOS_POLICY_ID:
                    return typeof(Lifespan);
                case DDS_QosPolicyId_t.DDS_DURABILITYSERVICE_QOS_POLICY_ID:
                    return typeof(DurabilityService);
                case DDS_QosPolicyId_t.DDS_DATA_REPRESENTATION_QOS_POLICY_ID:
                    return typeof(DataRepresentation);
                case DDS_QosPolicyId_t.DDS_TYPE_CONSISTENCY_ENFORCEMENT_QOS_POLICY_ID:
                    return typeof(TypeConsistencyEnforcement);
                case DDS_QosPolicyId_t.DDS_DATATAG_QOS_POLICY_ID:
                    return typeof(DataTags);
                case DDS_QosPolicyId_t.DDS_WIREPROTOCOL_QOS_POLICY_ID:
                    return typeof(WireProtocol);
                case DDS_QosPolicyId_t.DDS_DISCOVERY_QOS_POLICY_ID:
                    return typeof(Discovery);
                case DDS_QosPolicyId_t.DDS_DATAREADERRESOURCELIMITS_QOS_POLICY_ID:
                    return typeof(DataReaderResourceLimits);
                case DDS_QosPolicyId_t.DDS_DATAWRITERRESOURCELIMITS_QOS_POLICY_ID:
                    return typeof(DataWriterResourceLimits);
                case DDS_QosPolicyId_t.DDS_DATAREADERPROTOCOL_QOS_POLICY_ID:
                    return typeof(DataReaderProtocol);
                case DDS_QosPolicyId_t.DDS_DATAWRITERPROTOCOL_QOS_POLICY_ID:
                    return typeof(DataWriterProtocol);
                case DDS_QosPolicyId_t.DDS_DOMAINPARTICIPANTRESOURCELIMITS_QOS_POLICY_ID:
                    return typeof(DomainParticipantResourceLimits);
                case DDS_QosPolicyId_t.DDS_EVENT_QOS_POLICY_ID:
                    return typeof(Event);
                case DDS_QosPolicyId_t.DDS_DATABASE_QOS_POLICY_ID:
                    return typeof(Database);
                case DDS_QosPolicyId_t.DDS_RECEIVERPOOL_QOS_POLICY_ID:
                    return typeof(ReceiverPool);
                case DDS_QosPolicyId_t.DDS_DISCOVERYCONFIG_QOS_POLICY_ID:
                    return typeof(DiscoveryConfig);
                case DDS_QosPolicyId_t.DDS_EXCLUSIVEAREA_QOS_POLICY_ID:
                    return typeof(ExclusiveArea);
                case DDS_QosPolicyId_t.DDS_SYSTEMRESOURCELIMITS_QOS_POLICY_ID:
                    return typeof(SystemResourceLimits);
                case DDS_QosPolicyId_t.DDS_TRANSPORTSELECTION_QOS_POLICY_ID:
                    return typeof(TransportSelection);
                case DDS_QosPolicyId_t.DDS_TRANSPORTUNICAST_QOS_POLICY_ID:
                    return typeof(TransportUnicast);
                case DDS_QosPolicyId_t.DDS_TRANSPORTMULTICAST_QOS_POLICY_ID:
                    return typeof(TransportMulticast);
                case DDS_QosPolicyId_t.DDS_TRANSPORTBUILTIN_QOS_POLICY_ID:
                    return typeof(TransportBuiltin);
                case DDS_QosPolicyId_t.DDS_TYPESUPPORT_QOS_POLICY_ID:
                    return typeof(TypeSupport);
                case DDS_QosPolicyId_t.DDS_PROPERTY_QOS_POLICY_ID:
                    return typeof(Property);
                case DDS_QosPolicyId_t.DDS_PUBLISHMODE_QOS_POLICY_ID:
                    return typeof(PublishMode);
                case DDS_QosPolicyId_t.DDS_ASYNCHRONOUSPUBLISHER_QOS_POLICY_ID:
                    return typeof(AsynchronousPublisher);
                case DDS_QosPolicyId_t.DDS_ENTITYNAME_QOS_POLICY_ID:
                    return typeof(EntityName);
                case DDS_QosPolicyId_t.DDS_SERVICE_QOS_POLICY_ID:
                    return typeof(Service);
                case DDS_QosPolicyId_t.DDS_BATCH_QOS_POLICY_ID:
                    return typeof(Batch);
                case DDS_QosPolicyId_t.DDS_PROFILE_QOS_POLICY_ID:
                    return typeof(Profile);
                case DDS_QosPolicyId_t.DDS_LOCATORFILTER_QOS_POLICY_ID:
                    return typeof(LocatorFilter);
                case DDS_QosPolicyId_t.DDS_MULTICHANNEL_QOS_POLICY_ID:
                    return typeof(MultiChannel);
                case DDS_QosPolicyId_t.DDS_AVAILABILITY_QOS_POLICY_ID:
                    return typeof(Availability);
                case DDS_QosPolicyId_t.DDS_TRANSPORTMULTICASTMAPPING_QOS_POLICY_ID:
                    return typeof(TransportMulticastMapping);
                case DDS_QosPolicyId_t.DDS_TOPICQUERYDISPATCH_QOS_POLICY_ID:
                    return typeof(TopicQueryDispatch);
                case DDS_QosPolicyId_t.DDS_MONITORING_QOS_POLICY_ID:
                    // A switch on an enum value matches at most one case, so the order of these
                    // cases has no effect on the result and a new mapping can go anywhere above
                    // the default branch.
                    return typeof(Monitoring);
                // Any identifier without a case here, including ones the native library adds
                // later, throws instead of returning null.
                default:
                    // The message carries the enum value so the unsupported identifier can be seen
                    // in logs.
                    throw new InvalidOperationException(
                        $"The policy {id} is not supported in the C# binding");
            }
        }

        /// <summary>
        /// Builds a policy-type to count table from a native count sequence; an empty sequence
        /// returns the shared empty dictionary without allocating a builder.
        /// </summary>
        internal static ImmutableDictionary<Type, int> GetPoliciesFromPolicyCountSeq(
            ref DDS_QosPolicyCountSeq policies)
        {
            // Length is read once, so the loop bound is fixed before any element is read. For a
            // sequence of three entries, Durability with count 2, the invalid identifier with
            // count 5, and Reliability with count 1, the result holds two entries: Durability
            // mapped to 2 and Reliability mapped to 1.
            int length = policies.Length;
            if (length == 0)
            {
                // Every empty input returns this same shared instance, so two empty results are
                // equal by reference as well as by content.
                return ImmutableDictionary<Type, int>.Empty;
            }

            // A builder made from the empty dictionary uses the default key comparer, so entries
            // are matched by the default equality of their Type keys.
            var builder = ImmutableDictionary<Type, int>.Empty.ToBuilder();

            // Indices run from 0 to length minus one, and each one is passed to GetReference to
            // find the element's position in the native sequence.
            for (int i = 0; i < length; i++)
            {
                // Copies the element by value out of native memory, so the builder holds no
                // pointer into the sequence.
                var policyCount = GlobalHelpers.Dereference<DDS_QosPolicyCount>(policies.GetReference(i));
                // Add throws on a duplicate key, so two entries naming the same policy fail the
                // whole call. An entry with the invalid identifier has no type and is skipped.
                var policyType = GetPolicyTypeFromId(policyCount.policy_id);
                // Because skipped entries add nothing, the result can hold fewer entries than
                // length, and it is empty when every entry carries the invalid identifier even
                // though length was not zero. The count on a skipped entry is not kept anywhere.
                if (policyType == null)
                {
                    continue;
                }

                // The count is stored exactly as it came from the native element, with no range
                // check, so a zero or negative count still gets an entry.
                builder.Add(policyType, policyCount.count);
            }

            // The builder is local to this call, so the returned dictionary cannot be changed
            // through it; later calls build a new table instead of changing this one.
            return builder.ToImmutable();
        }
    }
}
