/*
 * Builds the extended-infos block of an ODF result message for one segment: an optional unit start
 * date, a STARTERS entry (with a COMPLETE count and, for some statuses, a LAST_COMP display
 * entry), plus sport and venue descriptions from the injected description helpers.
 * GetExtendedInfos creates a competitor result finder for the segment and keeps it in a field so
 * that FillExtendedInfo and GetLastFinishedCompetitorId can query it. It hands the finder back to
 * the factory once the block is built. CompetitorResultFinderFactory and OdfDateTimeFormatter must
 * be set before GetExtendedInfos is called.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Builder.Helper;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.Installer;
using MelbeVex.Odf.Schema;
using MelbeVex.Odf.OdfHandling;
using System.Collections.Generic;
using System.Linq;
using SegmentCompetitorResult = MelbeVex.Infrastructure.Common.SegmentCompetitorResult;

namespace MelbeVex.Odf.Builder.SubElements
{
    /// <summary>
    ///     Enthält alle SpieledeinZusatzInformationen zu den zugehörigen Wettkämpfen
    ///     siehe Kapitel 4.15 Extensions of Main Message Types
    /// </summary>
    [OdfMessageType(documentTypeType.DT_RESULT)]
    public class ExtendedInfosResult : IExtendedInfos
    {
        #region constructor

        public ExtendedInfosResult(Segment segment, resultStatusType resultStatus,
            IVenueDescription venueDescription, ISportDescription sportDescription)
        {
            _segment = segment;
            _resultStatus = resultStatus;
            _venueDescription = venueDescription;
            _sportDescription = sportDescription;
        }

        #endregion

        #region properties

        public ICompetitorResultFinderFactory CompetitorResultFinderFactory { get; set; }

        public IOdfDateTimeFormatter OdfDateTimeFormatter { get; set; }

        public IRunSegmentCache RunSegmentCache { get; set; }

        #endregion

        #region public members

        public extendedInfosType GetExtendedInfos()
        {
            var extendedInfosData = new extendedInfosType();

            // The finder is created per call and is read indirectly through FillExtendedInfo, so
            // it must be assigned before that method runs.
            _finder = CompetitorResultFinderFactory.Create(_segment);
            
            // Without an actual start time, UnitDateTime stays unset and no start date is written.
            if (_segment.ActualStartTime != null)
            {
                extendedInfosData.UnitDateTime = new unitDateTimeType
                {
                    StartDate = OdfDateTimeFormatter.GetOdfDateTimeWithOffset(_segment.ActualStartTime.GetValueOrDefault()),
                    StartDateSpecified = true
                };
            }

            // Preliminary messages carry only the bare starter count; every other status gets the
            // STARTERS entry with its COMPLETE extension and possibly LAST_COMP.
            if (_resultStatus != resultStatusType.PRELIMINARY)
            {
                extendedInfosData.ExtendedInfo = FillExtendedInfo();
            }
            else
            {
                extendedInfosData.ExtendedInfo = new List<extendedDataType>
                {
                    new extendedDataType("UI", "STARTERS", _segment.CompetitorResults.Count.ToString())
                }.ToArray();
            }
            extendedInfosData.SportDescription = _sportDescription.GetSportDescription(_segment);
            extendedInfosData.VenueDescription = _venueDescription.GetVenueDescription(_segment.ParentCategory.ParentEvent);

            // Released only after FillExtendedInfo has finished, because that method still queries
            // the finder.
            CompetitorResultFinderFactory.Dispose(_finder);

            return extendedInfosData;
        }

        #endregion

        #region private members

        private extendedDataType[] FillExtendedInfo()
        {
            var returnExtendedDataType = new List<extendedDataType>();

            var starters = new extendedDataType("UI", "STARTERS", _segment.CompetitorResults.Count.ToString());

            // Counts results whose executed program has ScoringDone; for example, 24 starters with
            // 10 scored gives STARTERS 24 with COMPLETE 10.
            var complete = new extensionType("COMPLETE",
                _segment.CompetitorResults.Count(x => x.ExecutedProgram.ScoringDone).ToString());

            var extensions = new List<extensionType> { complete };

            starters.Extension = extensions.ToArray();
            returnExtendedDataType.Add(starters);

            // LAST_COMP is only added for LIVE, INTERMEDIATE and UNOFFICIAL; for any other status
            // the list ends after STARTERS.
            if (_resultStatus is not (resultStatusType.LIVE or resultStatusType.INTERMEDIATE or resultStatusType.UNOFFICIAL))
                return returnExtendedDataType.ToArray();

            // No LAST_COMP entry is written when no finished competitor is found or it has no
            // accreditation id.
            if (string.IsNullOrEmpty(GetLastFinishedCompetitorId()))
                return returnExtendedDataType.ToArray();

            var lastComp = new extendedDataType("DISPLAY", "LAST_COMP", GetLastFinishedCompetitorId());

            returnExtendedDataType.Add(lastComp);

            return returnExtendedDataType.ToArray();
        }

        private string GetLastFinishedCompetitorId()
        {
            // Live messages point at the last scored competitor; the other statuses take the last
            // one that is not the current competitor.
            var runId = _resultStatus == resultStatusType.LIVE ? SegmentCompetitorResult.LastScored : SegmentCompetitorResult.Last;
            // The finder resolves the marker chosen above to a concrete competitor result, or null
            // if there is none.
            var competitorResult = _finder.GetCompetitorResult(runId);
            if (competitorResult == null)
                return null;
            var participatingCompetitor = competitorResult.Entry.Competitor.GetParticipatingCompetitor(_segment, competitorResult.Competitor);
            // Both steps use null-conditional access, so a missing participating competitor or
            // accreditation yields null rather than an exception.
            var accreditation = participatingCompetitor?.GetAccreditation(_segment.ParentCategory.ParentEvent);
            return accreditation?.AccreditationId;
        }

        #endregion

        #region private fields

        private readonly resultStatusType _resultStatus;

        private readonly Segment _segment;

        private readonly ISportDescription _sportDescription;

        private readonly IVenueDescription _venueDescription;

        private ICompetitorResultFinder _finder;

        #endregion
    }
}
