/*
 * Abstract base for skating elements, holding an abbreviation, a group, base values, plus and
 * minus GOE scales and additional names keyed by string. Each subclass supplies GetBaseValue and
 * IsCustom.
 */
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.DomainModel.Mapping.Performance;
using System.Collections.Generic;

namespace MelbeVex.Infrastructure.DomainModel.Performance
{
	public abstract class Element : DomainObject<int>
	{
		public virtual string Abbreviation { get; set; }

		public virtual decimal BaseValue { get; set; }

		public abstract decimal GetBaseValue();

		public virtual decimal BaseValueCalc { get; set; }

		public virtual ElementGroup Group { get; set; }

		public abstract bool IsCustom();

		public virtual ScaleOfValueGradeOfExecution GoeMinus { get; set; }

		public virtual ScaleOfValueGradeOfExecution GoePlus { get; set; }

		public virtual IDictionary<string, ElementName> AdditionalNames { get; set; } = new Dictionary<string, ElementName>();

		public virtual string SortCode { get; set; }

		public override string ToString()
		{
			// Formats one fixed-width table row: abbreviation and group left-aligned in 10
			// columns, then the plus GOE values from Five down to One, the base value, and the
			// minus GOE values from One to Five. A null scale prints blanks.
			return
				$"{Abbreviation,-10} {Group,-10} {GoePlus?.Five} {GoePlus?.Four} {GoePlus?.Three} {GoePlus?.Two} {GoePlus?.One} | {BaseValue,4} | {GoeMinus?.One,4} {GoeMinus?.Two,4} {GoeMinus?.Three,4} {GoeMinus?.Four,4} {GoeMinus?.Five,4}";
		}

		protected Element()
		{
		}
	}
}
