/*
 * Synchronized skating element with its own SynchronizedSkatingElementType. Its base value is the
 * stored BaseValue, IsCustom means Type is set, and DifficultyCombinations starts as an empty set.
 */
using MelbeVex.Infrastructure.BasicComponents;
using System.Collections.Generic;

namespace MelbeVex.Infrastructure.DomainModel.Performance
{
	public class ElementSynchronizedSkating : Element
	{
		public virtual SynchronizedSkatingElementType? Type { get; set; }

		public override decimal GetBaseValue()
		{
			return BaseValue;
		}

		public override bool IsCustom()
		{
			return Type != null;
		}

		public virtual ISet<DifficultyCombination> DifficultyCombinations { get; set; } = new HashSet<DifficultyCombination>();
	}
}
