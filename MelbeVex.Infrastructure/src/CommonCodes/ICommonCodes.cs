/*
 * Contract that supplies competition-wide names and codes (competition, discipline, location,
 * venue), event and event unit names keyed by a competition event plus a result system code, the
 * ODF function of a segment official, and report names from ORIS codes.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Infrastructure.CommonCodes;

public interface ICommonCodes
{
    string GetCompetitionName();
    string GetDisciplineName();
    string GetEventName(CompetitionEvent competitionEvent, string resultSystemCode);
    string GetEventUnitName(CompetitionEvent competitionEvent, string resultSystemCode);
    string GetEventUnitShortName(CompetitionEvent competitionEvent, string resultSystemCode);
    string GetLocationCode();
    string GetLocationName();
    string GetOdfFunction(SegmentOfficialFunction function);
    string GetReportNameFrom(string orisCode, bool isMultiSport = false);
    string GetVenueCode();
    string GetVenueName();
}
