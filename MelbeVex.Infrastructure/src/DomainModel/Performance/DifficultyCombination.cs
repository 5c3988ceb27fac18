/*
 * A named difficulty combination that links back to its synchronized skating element.
 */
namespace MelbeVex.Infrastructure.DomainModel.Performance
{
	public class DifficultyCombination : DomainObject<int>
	{
		public virtual ElementSynchronizedSkating ElementSynchronizedSkating { get; set; }

		public virtual string Name { get; set; }
	}
}
