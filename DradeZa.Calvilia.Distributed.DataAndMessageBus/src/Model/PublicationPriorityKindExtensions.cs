/*
 * Maps a publication priority to a thread priority one to one, with the two extremes widened: Idle
 * gives Lowest and High gives Highest.
 */
namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    using System.Threading;
    using Interface;

    internal static class PublicationPriorityKindExtensions
    {
        public static ThreadPriority ToThreadPriority(this PublicationPriorityKind priority)
        {
            switch (priority)
            {
                case PublicationPriorityKind.Idle:
                {
                    return ThreadPriority.Lowest;
                }
                case PublicationPriorityKind.BelowNormal:
                {
                    return ThreadPriority.BelowNormal;
                }
                case PublicationPriorityKind.Normal:
                {
                    return ThreadPriority.Normal;
                }
                case PublicationPriorityKind.AboveNormal:
                {
                    return ThreadPriority.AboveNormal;
                }
                case PublicationPriorityKind.High:
                {
                    return ThreadPriority.Highest;
                }
                // Any other value, such as an integer cast to the enum, falls back to Normal
                // rather than throwing.
                default:
                {
                    return ThreadPriority.Normal;
                }
            }
        }
    }
}
