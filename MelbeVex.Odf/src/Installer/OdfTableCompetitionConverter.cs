/*
 * Converts an OdfTableCompetition value into the schema's documentTypeType for the AutoMapper map
 * registered in OdfAutoMapperConfiguration. The value is first round-tripped through its name, so
 * undefined numbers fall back early. A set of cases whose names differ from the schema names is
 * mapped explicitly, and the rest are built from the name.
 */
using System;
using AutoMapper;
using MelbeVex.Odf.Schema;
using ServiceContracts.Odf.Models;

namespace MelbeVex.Odf.Installer;

public class
    OdfTableCompetitionConverter : ITypeConverter<OdfTableCompetition, documentTypeType>
{
    public documentTypeType Convert (OdfTableCompetition sourceInput,
        documentTypeType destination, ResolutionContext context)
    {
        // Undefined numeric values map to DT_PDF.
        if (!Enum.TryParse(sourceInput.ToString(), out OdfTableCompetition source))
        {
            return documentTypeType.DT_PDF;
        }

        switch (source)
        {
            case OdfTableCompetition.ParticTeam:
                return documentTypeType.DT_PARTIC_TEAMS;
            case OdfTableCompetition.ParticUpdate:
                return documentTypeType.DT_PARTIC_UPDATE;
            case OdfTableCompetition.ParticTeamUpdate:
                return documentTypeType.DT_PARTIC_TEAMS_UPDATE;
            case OdfTableCompetition.MedallistDiscipline:
                return documentTypeType.DT_MEDALLISTS_DISCIPLINE;
            case OdfTableCompetition.ScheduleUpdate:
                return documentTypeType.DT_SCHEDULE_UPDATE;
            case OdfTableCompetition.DtOvWizard:
                return documentTypeType.DT_CONFIG;
            // Without this case the name rule would build DT_DTSCHEDULE, so the Dt prefix is
            // dropped here.
            case OdfTableCompetition.DtSchedule:
                return documentTypeType.DT_SCHEDULE;
            default:
                // Values whose names differ from the schema names are listed above; the rest must
                // match "DT_" plus the uppercased name.
                string type = "DT_" + source.ToString().ToUpper();
                // This Enum.Parse overload is case-sensitive, so the uppercased name must match
                // exactly; a missing member throws ArgumentException out of the mapping call.
                return (documentTypeType)Enum.Parse(typeof(documentTypeType), type);
        }
    }
}
