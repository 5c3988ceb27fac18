/*
 * Builds the ODF config for a team event segment: one configType whose unit is the
 * competition-event code. It holds qualification items and one TEAM_ORDER item for each segment of
 * the same type across all categories of the parent event. Segments are ordered by start time, and
 * each item carries that segment's 1-based position and segment-level code. Null is returned when
 * the event cannot be reached or no matching segments exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder.SubElements
{
    public class ConfigTeam : IConfigTeam
    {
        public IResultSystemCode ResultSystemCode { get; set; }

        public IExtendedConfigQualification ExtendedConfigQualification { get; set; }

        public configType[] CreateConfigFor(Segment segment)
        {
            // Both the parent category and its event are needed; without either no config is
            // produced.
            CompetitionEvent competitionEvent = segment?.ParentCategory?.ParentEvent;
            if (competitionEvent == null)
            {
                return null;
            }

            List<configType> result = new List<configType>();
            configType unitConfig = GetUnitConfig(competitionEvent, segment);
            if (unitConfig != null)
            {
                result.Add(unitConfig);
            }


            return result.Count == 0 ? null : result.ToArray();
        }

        /// <summary>
        /// Returns the segment's 1-based position among same-type segments of its parent event,
        /// ordered by StartTime, or an empty string if it is absent. E.g. three segments starting
        /// at 10:00, 12:00 and 14:00 give the 12:00 one "2".
        /// </summary>
        private static string GetPos(Segment segment)
        {
            int pos = segment.ParentCategory.ParentEvent.Categories
                .SelectMany(x => x.Segments)
                .Where(x => x.SegmentType == segment.SegmentType)
                .OrderBy(x => x.StartTime)
                .ToList()
                .IndexOf(segment);

            return pos != -1 ? (pos + 1).ToString() : string.Empty;
        }

        private configType GetUnitConfig(CompetitionEvent competitionEvent, Segment segment)
        {
            configType result = null;
            List<extendedConfigType> extendedConfigTypes = new List<extendedConfigType>();

            if (segment == null)
            {
                return null;
            }

            // Qualification items are added before the team order; if no segment matches, result
            // stays null and these items are dropped.
            extendedConfigTypes.AddRange(ExtendedConfigQualification.GetQualificationConfig(segment, true));

            List<Segment> segments = competitionEvent.Categories.SelectMany(x => x.Segments)
                .Where(y => y.SegmentType == segment.SegmentType)
                .OrderBy(x => x.StartTime).ToList();

            if (segments.Count > 0)
            {
                foreach (Segment segment1 in segments)
                {
                    extendedConfigTypes.Add(new extendedConfigType("EC", "TEAM_ORDER",
                        GetPos(segment1), ResultSystemCode.GetFrom(segment1, Level.Segment)));

                    // The unit code is taken from the earliest-starting matching segment, at
                    // competition-event level.
                    if (result == null)
                    {
                        result = new configType
                        {
                            Unit = ResultSystemCode.GetFrom(segment1, Level.CompetitionEvent)
                        };
                    }
                }
            }

            if (result != null)
            {
                result.ExtendedConfig = extendedConfigTypes.ToArray();
            }

            return result;
        }
    }
}
