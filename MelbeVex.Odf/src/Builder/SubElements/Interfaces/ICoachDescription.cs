/*
 * Builds a schema coach description from a domain person record.
 */
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder.SubElements.Interfaces
{
	public interface ICoachDescription
	{
		coachDescriptionType GetCoachDescription(Infrastructure.DomainModel.Athletes.Person person);
	}
}
