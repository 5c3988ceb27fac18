/*
 * Holds an accreditation's identifier, status and main function identifier, linked to the
 * competition setting it belongs to.
 */
using System;

namespace MelbeVex.Infrastructure.DomainModel.Competition
{
    public class Accreditation
    {
        public virtual String AccreditationId { get; set; }
        public virtual AccreditationStatus AccreditationStatus { get; set; }
        public virtual String MainFunctionId { get; set; }

        public virtual CompetitionSetting Setting { get; set; }
    }
}
