/*
 * Holds one planned element; Competitor replaces planned elements by matching this ElementGroup,
 * so null-group entries are never removed there.
 */
using System.Runtime.Serialization;
using MelbeVex.Infrastructure.BasicComponents;

namespace MelbeVex.Infrastructure.DomainModel.Athletes
{
    [DataContract(IsReference = true)]
    public class PlannedElement
    {
        public virtual ElementGroup? ElementGroup { get; set; }

        public virtual string Transition { get; set; }

        public virtual string UnitName { get; set; }
    }
}
