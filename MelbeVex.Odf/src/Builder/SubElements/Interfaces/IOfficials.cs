/*
 * Builds the schema officials block for one segment.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder.SubElements.Interfaces
{
	public interface IOfficials
	{
		officialsType GetOfficialsFrom(Segment segment);
	}
}
