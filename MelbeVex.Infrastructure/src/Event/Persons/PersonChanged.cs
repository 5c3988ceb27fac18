/*
 * Prism event whose payload pairs a person id with the current competition setting id.
 */
using Prism.Events;

namespace MelbeVex.Infrastructure.Event.Persons;

public class PersonChanged : PubSubEvent<PersonInformation>
{
}

public class PersonInformation
{
    public int PersonId { get; set; }
    public int CurrentCompetitionSettingId { get; set; }
}
