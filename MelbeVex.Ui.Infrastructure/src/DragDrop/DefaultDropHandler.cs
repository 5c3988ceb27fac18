/*
 * Drop target that keeps the base class's move logic with both item types as object, so both
 * mappings pass items through unchanged.
 */
using System.Collections.Generic;

namespace MelbeVex.Ui.Infrastructure.DragDrop
{
    public class DefaultDropHandler : DragDropHandlerBase<object, object>
    {
        protected override IEnumerable<object> MapT1(IEnumerable<object> source)
        {
            return source;
        }

        protected override IEnumerable<object> MapT2(IEnumerable<object> source)
        {
            return source;
        }
    }
}
