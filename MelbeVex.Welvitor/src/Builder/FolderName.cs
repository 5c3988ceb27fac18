/*
 * Builds folder names for a segment: a session level from its start date and two-digit session
 * number, an event level taken from common codes, and a path joining both with a backslash.
 */
namespace MelbeVex.Welvitor.Builder
{
    using System.Globalization;
    using global::MelbeVex.Infrastructure.CommonCodes;
    using global::MelbeVex.Infrastructure.Common;
    using global::MelbeVex.Infrastructure.DomainModel.Competition;

    public class FolderName : IFolderName
    {
        public ICommonCodesFactory CommonCodesFactory { get; set; }
        public IResultSystemCode ResultSystemCode { get; set; }
        
        public string GetEventLevel(Segment segment)
        {
            // Only the event level tolerates a null segment; GetSessionLevel, and so GetPath,
            // needs a non-null one.
            if (segment == null)
            {
                return string.Empty;
            }
            var competitionEvent = segment.ParentCategory.ParentEvent;
            var commonCodes = CommonCodesFactory.CreateCommonCodes(competitionEvent.CompetitionSetting.CompetitionType);
            var eventUnitName = commonCodes.GetEventUnitName(competitionEvent, ResultSystemCode.GetFrom(segment, false));
            CommonCodesFactory.Dispose(commonCodes);
            return eventUnitName;
        }

        public string GetPath(Segment segment)
        {
            return GetSessionLevel(segment) + "\\" + GetEventLevel(segment);
        }

        public string GetSessionLevel(Segment segment)
        {
            // Session 3 starting on 7 March gives "0307 session fsk03"; with no start time the
            // date part drops out, leaving " session fsk03".
            var session = segment.SessionNumber.ToString("00", CultureInfo.InvariantCulture);
            return segment.StartTime?.ToString("MMdd") + " session fsk" + session;
        }
    }
}
