/*
 * A read condition created natively from a reader's native handle, a filter expression with its
 * parameters, and a sample, view and instance state mask. The expression is fixed once created,
 * and the parameters can be read and replaced.
 */
using System.Collections.Generic;

using Omg.Dds.Subscription;

using Renlarex.Dds.NativeInterface.Subscription;
using Renlarex.Utility;

namespace Renlarex.Dds.Subscription {
    public sealed class QueryCondition : ReadCondition {
        /// <summary>
        /// Each of the three state parts is cast to a uint mask for the native call, and this
        /// managed object is passed along with them.
        /// </summary>
        internal QueryCondition(AnyDataReader reader, Filter query, DataState state) {
            Native = NativeReadCondition.CreateQueryCondition(reader.Native,
                (uint)state.Sample, (uint)state.View,
                (uint)state.Instance, query.Expression,
                query.Parameters, this);
        }

        public string QueryExpression => Native.QueryExpression;

        public IEnumerable<string> QueryParameters {
            get => Native.QueryParameters;
            // Assigning replaces the parameters held by the native condition and leaves the
            // expression as it is.
            set => Native.QueryParameters = value;
        }
    }
}
