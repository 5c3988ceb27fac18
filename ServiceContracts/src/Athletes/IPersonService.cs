/*
 * Manages people: delete, list, fetch one, import from XML, clear a modification indicator and
 * save.
 */
using ServiceContracts.Athletes;

namespace ServiceContracts.Athletes
{
    public interface IPersonService
    {
        DeletePersonResponse DeletePerson(DeletePersonRequest request);

        GetPeopleResponse GetPeople(GetPeopleRequest request);

        GetPersonResponse GetPerson(GetPersonRequest request);

        Response ImportFromXml(ImportFromXmlRequest request);

        Response RemoveModificationIndicator(RemoveModificationIndicatorRequest request);

        /// <summary>
        /// The parameter is named person, though its type is a request.
        /// </summary>
        SavePersonResponse SavePerson(SavePersonRequest person);
    }
}
