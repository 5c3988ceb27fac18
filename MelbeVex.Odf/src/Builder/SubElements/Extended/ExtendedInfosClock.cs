/*
 * Builds the extended-info block for clock messages, naming the competitor whose result is
 * currently running in the segment. GetExtendedInfos delegates to CreateDataTypes, which finds the
 * current competitor result through RunSegmentCache and resolves its accreditation id. It then
 * emits a single DISPLAY/CURRENT entry; when either lookup yields nothing, the array is empty
 * rather than null.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.Installer;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder.SubElements.Extended {
    [OdfMessageType(documentTypeType.DT_CLOCK)]
    public class ExtendedInfosClock : IExtendedInfos {
        private readonly Segment _segment;
        /// <summary>
        /// Must be set before GetExtendedInfos is called on a segment that has competitor results,
        /// because the lookup predicate dereferences it for each result it checks.
        /// </summary>
        public IRunSegmentCache RunSegmentCache { get; set; }

        public ExtendedInfosClock(Segment segment) {
            _segment = segment;
        }
        public extendedInfosType GetExtendedInfos() {
            return new extendedInfosType {
                ExtendedInfo = CreateDataTypes()
            };
        }
        private extendedDataType[] CreateDataTypes() {
            var list = new List<extendedDataType>();
            CompetitorResult currentCompetitorResult = GetCurrentCompetitor(_segment);
            if (currentCompetitorResult == null)
                return list.ToArray();

            var accreId = GetAccreditationId(currentCompetitorResult);
            if (string.IsNullOrEmpty(accreId))
                return list.ToArray();

            var extendedData = new extendedDataType("DISPLAY", "CURRENT", accreId);
            list.Add(extendedData);

            return list.ToArray();
        }

        private string GetAccreditationId(CompetitorResult currentCompetitorResult) {
            // The null-conditional chain turns a missing participating competitor or accreditation
            // into null, which CreateDataTypes treats as "no entry"; Entry and Entry.Competitor
            // are not guarded.
            return currentCompetitorResult?.Entry.Competitor.GetParticipatingCompetitor(_segment,
                currentCompetitorResult.Competitor)?.GetAccreditation(_segment.ParentCategory.ParentEvent)?.AccreditationId;
        }

        private CompetitorResult GetCurrentCompetitor(Segment segment) {
            // Takes the first result whose Id equals the cached current id; with no match the
            // result is null.
            return segment.CompetitorResults.FirstOrDefault(x => x.Id == RunSegmentCache.GetCurrentCompetitorResultId());
        }
    }
}
