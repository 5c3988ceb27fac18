/*
 * Turns a subscription SampleInfo into multi-line text of "Name: value" entries, one per metadata
 * field, for logging or inspection. Every value is formatted with the invariant culture, so
 * numbers, GUIDs and timestamps read the same whatever the machine's locale is.
 */
using System.Globalization;
using System.Text;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    internal static class SampleInfoExtensions
    {
        /// <summary>
        /// Appends each field in a fixed order: the coherent-set block comes first and only when
        /// present, then the identity, handle, rank, state and timestamp fields.
        /// </summary>
        public static string PrettyPrint(this Renlarex.Dds.Subscription.SampleInfo sampleInfo)
        {
            StringBuilder myRetVal = new StringBuilder();

            // CoherentSetInfo could be 'null'
            if (sampleInfo.CoherentSetInfo != null)
            {
                // Each entry looks like "GroupGuid: <value>," followed by a newline. All four
                // coherent-set entries are left out when CoherentSetInfo is null, so the number of
                // lines in the output varies from sample to sample.
                myRetVal.AppendFormat(CultureInfo.InvariantCulture, "{0}: {1},\n", "GroupGuid", sampleInfo.CoherentSetInfo.GroupGuid);
                myRetVal.AppendFormat(CultureInfo.InvariantCulture, "{0}: {1},\n", "GroupCoherentSetSequenceNumber", sampleInfo.CoherentSetInfo.GroupCoherentSetSequenceNumber);
                myRetVal.AppendFormat(CultureInfo.InvariantCulture, "{0}: {1},\n", "CoherentSetSequenceNumber", sampleInfo.CoherentSetInfo.CoherentSetSequenceNumber);
                myRetVal.AppendFormat(CultureInfo.InvariantCulture, "{0}: {1},\n", "IncompleteCoherentSet", sampleInfo.CoherentSetInfo.IncompleteCoherentSet);
            }

            // The original publication, publication and related original publication identities
            // all print under the same WriterGuid and SequenceNumber labels. In the output they
            // are told apart only by position: the first, second and third such pair.
            myRetVal.AppendFormat(CultureInfo.InvariantCulture, "{0}: {1},\n", "WriterGuid", sampleInfo.OriginalPublicationVirtualSampleIdentity.WriterGuid);
            myRetVal.AppendFormat(CultureInfo.InvariantCulture, "{0}: {1},\n", "SequenceNumber", sampleInfo.OriginalPublicationVirtualSampleIdentity.SequenceNumber);
            myRetVal.AppendFormat(CultureInfo.InvariantCulture, "{0}: {1},\n", "WriterGuid", sampleInfo.PublicationVirtualSampleIdentity.WriterGuid);
            myRetVal.AppendFormat(CultureInfo.InvariantCulture, "{0}: {1},\n", "SequenceNumber", sampleInfo.PublicationVirtualSampleIdentity.SequenceNumber);
            myRetVal.AppendFormat(CultureInfo.InvariantCulture, "{0}: {1},\n", "PublicationSequenceNumber", sampleInfo.PublicationSequenceNumber);
            myRetVal.AppendFormat(CultureInfo.InvariantCulture, "{0}: {1},\n", "PublicationHandle", sampleInfo.PublicationHandle);
            myRetVal.AppendFormat(CultureInfo.InvariantCulture, "{0}: {1},\n", "WriterGuid", sampleInfo.RelatedOriginalPublicationVirtualSampleIdentity.WriterGuid);
            myRetVal.AppendFormat(CultureInfo.InvariantCulture, "{0}: {1},\n", "SequenceNumber", sampleInfo.RelatedOriginalPublicationVirtualSampleIdentity.SequenceNumber);
            myRetVal.AppendFormat(CultureInfo.InvariantCulture, "{0}: {1},\n", "RelatedSourceGuid", sampleInfo.RelatedSourceGuid);
            myRetVal.AppendFormat(CultureInfo.InvariantCulture, "{0}: {1},\n", "RelatedSubscriptionGuid", sampleInfo.RelatedSubscriptionGuid);
            // Rank, generation-count and state parts come from nested structures but print under
            // their bare member names, so the text shows "Disposed" rather than
            // "GenerationCount.Disposed".
            myRetVal.AppendFormat(CultureInfo.InvariantCulture, "{0}: {1},\n", "AbsoluteGenerationRank", sampleInfo.Rank.AbsoluteGenerationRank);
            myRetVal.AppendFormat(CultureInfo.InvariantCulture, "{0}: {1},\n", "Disposed", sampleInfo.GenerationCount.Disposed);
            myRetVal.AppendFormat(CultureInfo.InvariantCulture, "{0}: {1},\n", "Flag", sampleInfo.Flag);
            myRetVal.AppendFormat(CultureInfo.InvariantCulture, "{0}: {1},\n", "GenerationRank", sampleInfo.Rank.GenerationRank);
            myRetVal.AppendFormat(CultureInfo.InvariantCulture, "{0}: {1},\n", "InstanceHandle", sampleInfo.InstanceHandle);
            myRetVal.AppendFormat(CultureInfo.InvariantCulture, "{0}: {1},\n", "Instance", sampleInfo.State.Instance);
            myRetVal.AppendFormat(CultureInfo.InvariantCulture, "{0}: {1},\n", "NoWriters", sampleInfo.GenerationCount.NoWriters);
            myRetVal.AppendFormat(CultureInfo.InvariantCulture, "{0}: {1},\n", "ReceptionSequenceNumber", sampleInfo.ReceptionSequenceNumber);
            myRetVal.AppendFormat(CultureInfo.InvariantCulture, "{0}: {1},\n", "SampleRank", sampleInfo.Rank.SampleRank);
            // The sample state is cast to uint, so it prints as a plain number rather than through
            // its own ToString.
            myRetVal.AppendFormat(CultureInfo.InvariantCulture, "{0}: {1},\n", "Sample", (uint)sampleInfo.State.Sample);
            myRetVal.AppendFormat(CultureInfo.InvariantCulture, "{0}: {1},\n", "SourceGuid", sampleInfo.SourceGuid);
            // The source timestamp prints as two separate entries, whole seconds and nanoseconds,
            // rather than as one combined time value.
            myRetVal.AppendFormat(CultureInfo.InvariantCulture, "{0}: {1},\n", "SourceTimestamp.sec", sampleInfo.SourceTimestamp.Seconds);
            myRetVal.AppendFormat(CultureInfo.InvariantCulture, "{0}: {1},\n", "SourceTimestamp.nanosec", sampleInfo.SourceTimestamp.Nanoseconds);
            myRetVal.AppendFormat(CultureInfo.InvariantCulture, "{0}: {1},\n", "TopicQueryGuid", sampleInfo.TopicQueryGuid);
            // A bool prints as "True" or "False".
            myRetVal.AppendFormat(CultureInfo.InvariantCulture, "{0}: {1},\n", "ValidData", sampleInfo.ValidData);
            myRetVal.AppendFormat(CultureInfo.InvariantCulture, "{0}: {1}", "View", sampleInfo.State.View);

            // The reception timestamp is split into seconds and nanoseconds the same way as the
            // source timestamp, so the two can be compared field by field.
            myRetVal.AppendFormat(CultureInfo.InvariantCulture, "{0}: {1},\n", "ReceptionTimestamp.Seconds", sampleInfo.ReceptionTimestamp.Seconds);
            myRetVal.AppendFormat(CultureInfo.InvariantCulture, "{0}: {1},\n", "ReceptionTimestamp.Nanoseconds", sampleInfo.ReceptionTimestamp.Nanoseconds);

            return myRetVal.ToString();
        }
    }
}
