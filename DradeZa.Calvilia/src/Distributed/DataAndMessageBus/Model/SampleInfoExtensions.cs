/*
 * Formats a SampleInfo as four labeled lines: state, sample rank, publication handle and instance
 * state. The last line uses Append, so the text has no trailing newline.
 */
using System.Text;
using Renlarex.Dds.Subscription;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    internal static class SampleInfoExtensions
    {
        public static string PrettyPrint(this SampleInfo sampleInfo)
        {
            // 512 characters is only the starting capacity; the builder grows if the text is
            // longer.
            var builder = new StringBuilder(512);
            builder.AppendLine($"State: {sampleInfo.State.ToString()}");
            builder.AppendLine($"{nameof(sampleInfo.SampleRank)}: {sampleInfo.SampleRank}");
            builder.AppendLine($"{nameof(sampleInfo.PublicationHandle)}: {sampleInfo.PublicationHandle}");
            builder.Append($"{nameof(sampleInfo.InstanceState)}: {sampleInfo.InstanceState.ToString()}");

            return builder.ToString();
        }
    }
}
