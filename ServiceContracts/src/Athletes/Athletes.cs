/*
 * Contracts for reading, filtering, saving, deleting and importing people. SavePerson holds the
 * editable fields of a person on top of Identifier. PersonDto extends it with display, sort,
 * accreditation and participation data for reads. SavePersonFilter reuses the same shape as search
 * criteria, and GetPeopleRequest pairs it with ListOptionDto for paging. A save sends a SavePerson
 * and gets a PersonDto back, while a delete echoes the Id and adds the person's participations.
 */
using ServiceContracts.Athletes.Accreditation;
using ServiceContracts.Events.Officials;
using ServiceContracts.Settings;

namespace ServiceContracts.Athletes;

/// <summary>
/// Id is a public field, not a property, so the same field is inherited by DeletePersonResponse.
/// </summary>
public class DeletePersonRequest
{
    public Identifier Id = null!;
}

/// <summary>
/// Inherits Id from the request, so the response names the same person it reports on.
/// </summary>
public class DeletePersonResponse : DeletePersonRequest
{
    /// <summary>
    /// Participations are returned as plain strings, one per entry.
    /// </summary>
    public IList<string> Participations { get; set; } = null!;
}

public class GetPeopleRequest
{
    public SavePersonFilter Filter { get; set; } = null!;
    public ListOptionDto Options { get; set; } = null!;
}

/// <summary>
/// Inherits every SavePerson member, so any person field can serve as a criterion alongside the
/// gender filter.
/// </summary>
public class SavePersonFilter : SavePerson
{
    /// <summary>
    /// This property has the same name as the inherited SavePerson.Gender but a different type, so
    /// it hides the base property. Code that holds the object as a SavePerson still reads the base
    /// PersonGender value.
    /// </summary>
    public PersonGenderFilter Gender { get; set; }
}

public class GetPeopleResponse : Response
{
    public List<PersonDto> People { get; set; } = null!;
}

public class GetPersonRequest
{
    public Identifier PersonId { get; set; } = null!;
}

public class GetPersonResponse
{
    public PersonDto Person { get; set; } = null!;
}

public class ImportFromXmlRequest
{
    public string ImportXml { get; set; } = null!;
    public ImportInformation ImportInformation { get; set; }
}

public class ListOptionDto
{
    /// <summary>
    /// Together with StartIndex, gives the slice of results to return when used in
    /// GetPeopleRequest.
    /// </summary>
    public int Count { get; set; }
    public int StartIndex { get; set; }
}

public class PersonDto : SavePerson
{
    public string AccreditationId { get; set; } = null!;
    public AccreditationStatusDto? AccreditationStatus { get; set; }

    /// <summary>
    /// Hides the inherited SavePerson.Coaches, which holds Identifier values, with full PersonDto
    /// objects. Through a SavePerson reference, only the base set of identifiers is visible.
    /// </summary>
    public ISet<PersonDto>? Coaches { get; set; }

    public string DisplayName { get; set; } = null!;
    public string DisplayName2 { get; set; } = null!;

    public string MainFunctionId { get; set; } = null!;

    public string Participation { get; set; } = null!;

    public string SortName { get; set; } = null!;
}

public class RemoveModificationIndicatorRequest
{
    public Identifier CompetitionIdentifier { get; set; } = null!;
}

/// <summary>
/// Deriving from Identifier gives a person the same identity members used elsewhere in the
/// contracts. Every member is virtual, so derived contracts can override any field.
/// </summary>
public class SavePerson : Identifier
{
    public virtual IList<AccreditationDto>? Accreditations { get; set; }

    public virtual DateTime? BirthDate { get; set; }

    public virtual string Club { get; set; } = null!;

    public virtual ISet<Identifier>? Coaches { get; set; }

    public virtual string CountryOfBirth { get; set; } = null!;

    public virtual string CountryOfResidence { get; set; } = null!;

    /// <summary>
    /// A city or state where a Coach/Official/Skater is from.
    /// </summary>
    public virtual string CityState { get; set; } = null!;

    public virtual string FederationId { get; set; } = null!;
    public virtual string FirstName { get; set; } = null!;
    public virtual string FirstName2 { get; set; } = null!;

    public virtual PersonGender Gender { get; set; }


    /// <summary>
    /// Value of cm as decimal.
    /// Serialize/Deserialize only. Not in Db, not in UI
    /// </summary>
    public virtual decimal Height { get; set; }

    public virtual string LastName { get; set; } = null!;

    public virtual string LastName2 { get; set; } = null!;

    public virtual string ModificationIndicator { get; set; } = null!;

    public virtual string Nationality { get; set; } = null!;
    public virtual string NocCode { get; set; } = null!;

    /// <summary>
    /// for Export and Import only. Not in DB, not in UI
    /// </summary>
    public virtual string PassportFamilyName { get; set; } = null!;

    /// <summary>
    /// for Export and Import only. Not in DB, not in UI
    /// </summary>
    public virtual string PassportGivenName { get; set; } = null!;

    public virtual string PlaceOfBirth { get; set; } = null!;
    public virtual bool OlympicSolidarity { get; set; }
}

public class SavePersonRequest
{
    /// <summary>
    /// Carries the editable fields only; the matching response returns the richer PersonDto.
    /// </summary>
    public SavePerson SavePerson { get; set; } = null!;
}

public class SavePersonResponse
{
    public PersonDto SavePerson { get; set; } = null!;
}
