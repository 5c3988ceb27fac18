/*
 * Extends the competition summary with codes, start and end dates, place, nation, venue, event
 * status, a current flag, team qualification count and a trimmed-mean setting, so one object
 * carries the full competition record.
 */
using System;

namespace ServiceContracts.Events
{
    public class CompetitionDetailsDto : CompetitionDto
    {
        public string CompetitionCode { get; set; }
        public DateTime EndDate { get; set; }
        public CompetitionEventStatus EventStatus { get; set; }
        /// <summary>
        /// Ice condition and rink size each come in three fields, following the same 1 to 3 suffix
        /// pattern as the base type's three rink id and name slots.
        /// </summary>
        public string IceCondition { get; set; }
        public string IceCondition2 { get; set; }
        public string IceCondition3 { get; set; }
        public bool IsCurrent { get; set; }
        public string Nation { get; set; }
        public int NumberQualifiedForTeams { get; set; }
        public string Place { get; set; }
        public string RinkSize { get; set; }
        public string RinkSize2 { get; set; }
        public string RinkSize3 { get; set; }
        public DateTime StartDate { get; set; }
        public TrimmedMean TrimmedMean { get; set; }
        public string VenueCode { get; set; }
    }
}
