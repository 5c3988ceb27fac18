/*
 * Singles and pairs element: GetBaseValue returns the stored BaseValue unchanged, and IsCustom is
 * true whenever Type has a value.
 */
using SkatingElementType = MelbeVex.Infrastructure.DomainModel.Performance.SkatingElementType;

namespace MelbeVex.Infrastructure.DomainModel.Performance
{
	public class ElementSinglePair : Element
	{
		public virtual SkatingElementType? Type { get; set; }

		public override decimal GetBaseValue()
		{
			return BaseValue;
		}

		public override bool IsCustom()
		{
			return Type != null;
		}
	}
}
