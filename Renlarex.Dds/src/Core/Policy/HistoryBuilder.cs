/*
 * Holds a mutable Kind and Depth for a History policy. The public constructor copies them from an
 * existing History, and Build passes the builder itself to History's constructor.
 */
using System.Collections.Immutable;
using Omg.Dds.Core;

#pragma warning disable CA1724  // type names should not match namespaces, naming cannot be changed

namespace Renlarex.Dds.Core.Policy
{
    public sealed class HistoryBuilder
    {
        public HistoryBuilder(History data)
        {
            Kind = data.Kind;
            Depth = data.Depth;
        }

        /// <summary>
        /// Leaves Kind and Depth at their type defaults until the caller sets them.
        /// </summary>
        internal HistoryBuilder()
        { }

        public HistoryKind Kind { get; set; }

        public int Depth { get; set; }

        public History Build()
        {
            return new History(this);
        }
    }
}
