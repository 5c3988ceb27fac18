/*
 * Places one PrintTable output in an OutputGroup together with its mode, number of copies,
 * SortOrder position, and the Distribute and ReOpen switches.
 */
using ServiceContracts.Print;

namespace MelbeVex.Infrastructure.DomainModel.Print
{
	public class OutputInGroup : DomainObject<int>
	{
		public virtual bool Distribute { get; set; }

		public virtual OutputGroup Group { get; set; }

		public virtual OutputMode Mode { get; set; }

		public virtual int NumberOfCopies { get; set; }

		public virtual PrintTable OutputId { get; set; }

		public virtual bool ReOpen { get; set; }

		public virtual int SortOrder { get; set; }
	}
}
