/*
 * Holds the set of labels that identifies one monitored bus entity and gives it value equality, so
 * instances can serve as keys in sets and dictionaries. Equals compares all six properties, with
 * strings compared ordinally and so case-sensitively. GetHashCode combines the same six values, so
 * equal instances have equal hashes.
 */
using System;
using DradeZa.Calvilia.Distributed.Monitoring.Interface;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.ClientLib.Monitoring
{
    internal class LabelsInfo : IEquatable<LabelsInfo>
    {
        public string      BusMonitoringHandle    { get; set; }
        public string      BusManagerName         { get; set; }
        public int         BusDomainId            { get; set; }
        public string      EntityMonitoringHandle { get; set; }
        public EntityKind  EntityKind             { get; set; }
        public string      TopicName              { get; set; }

        public bool Equals(LabelsInfo other)
        {
            // A null argument is unequal. Through the object overload, so is any object that is
            // not a LabelsInfo.
            if (other == null)
            {
                return false;
            }

            return string.Equals(BusMonitoringHandle, other.BusMonitoringHandle, StringComparison.Ordinal)
                   && string.Equals(BusManagerName, other.BusManagerName, StringComparison.Ordinal)
                   && Equals(BusDomainId, other.BusDomainId)
                   && string.Equals(EntityMonitoringHandle, other.EntityMonitoringHandle, StringComparison.Ordinal)
                   && EntityKind == other.EntityKind
                   && string.Equals(TopicName, other.TopicName, StringComparison.Ordinal);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as LabelsInfo);
        }

        /// <summary>
        /// The hash is built from properties that have public setters. Changing one after the
        /// instance is stored in a hashed collection means the entry can no longer be found.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(BusMonitoringHandle, BusManagerName, BusDomainId, EntityMonitoringHandle, EntityKind, TopicName);
        }
    }
}
