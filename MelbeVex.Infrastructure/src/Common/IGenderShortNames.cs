/*
 * Returns string short names for an EventGender and for a person's Gender.
 */
using MelbeVex.Infrastructure.DomainModel.Athletes;

namespace MelbeVex.Infrastructure.Common;

public interface IGenderShortNames
{
	string GetEventGender(EventGender gender);
	string GetPersonGender(Gender gender);
}
