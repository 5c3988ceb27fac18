/*
 * A value without an id, stored as the LongName column of AdditionalNamesElement rows.
 */
namespace MelbeVex.Infrastructure.DomainModel.Mapping.Performance
{
    public class ElementName
    {
        public virtual string LongName { get; set; }
    }
}
