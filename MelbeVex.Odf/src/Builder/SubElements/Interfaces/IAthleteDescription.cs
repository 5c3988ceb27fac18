/*
 * Builds a schema athlete description from a domain person record.
 */
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder.SubElements.Interfaces
{
	public interface IAthleteDescription
	{
		athleteDescriptionType GetAthleteDescription(Infrastructure.DomainModel.Athletes.Person person);
	}
}
