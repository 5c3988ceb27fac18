/*
 * Maps each of the five publication priorities onto a System.Threading.ThreadPriority level, from
 * Highest down to Lowest. The middle names shift: High becomes AboveNormal and Low becomes
 * BelowNormal.
 */
using System;
using System.Threading;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    internal static class PublicationPriorityKindExtensions
    {
        public static ThreadPriority ToThreadPriority(this PublicationPriorityKind priority)
        {
            switch (priority)
            {
                case PublicationPriorityKind.Highest:
                    return ThreadPriority.Highest;

                case PublicationPriorityKind.High:
                    return ThreadPriority.AboveNormal;

                case PublicationPriorityKind.Normal:
                    return ThreadPriority.Normal;

                case PublicationPriorityKind.Low:
                    return ThreadPriority.BelowNormal;

                case PublicationPriorityKind.Lowest:
                    return ThreadPriority.Lowest;

                // Any other value, such as an undefined integer cast to the enum, throws
                // NotSupportedException naming that value rather than falling back to Normal.
                default:
                    throw new NotSupportedException(
                        "Parameter '" + priority + "' is not supported in combination with type '" + nameof(ThreadPriority) + "'!"
                    );
            }
        }
    }
}
