/*
 * A named set of OutputInGroup entries. Outputs has no initializer, so it is null until assigned.
 */
using System.Collections.Generic;

namespace MelbeVex.Infrastructure.DomainModel.Print
{
	public class OutputGroup : DomainObject<int>
	{
		public virtual string Name { get; set; }

		public virtual ISet<OutputInGroup> Outputs { get; set; }
	}
}
