/*
 * Builds a schema sport description for a segment, for a category, or with no scoping argument at
 * all.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder.SubElements.Interfaces
{
	public interface ISportDescription
	{
		sportDescriptionDataType GetSportDescription(Segment segment);
		sportDescriptionDataType GetSportDescription(Category category);
		sportDescriptionDataType GetSportDescription();
	}
}
