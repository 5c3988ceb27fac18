using System;
using System.Collections.Generic;
using Renlarex.Dds.Core;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    [CLSCompliant(false)]
    public class InstanceHandleComparer : IEqualityComparer<InstanceHandle>
    {
        public bool Equals(InstanceHandle x, InstanceHandle y)
        {
            return x.Equals(y);
        }

        public int GetHashCode(InstanceHandle obj)
        {
            // Equal handles must give equal ToString output, or this hash disagrees with Equals.
            return obj.GetHandleString().GetHashCode();
        }
    }
}
