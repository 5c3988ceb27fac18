/*
 * Builds the timing notes for a segment from its computed time schedule. GetNotes gets a
 * calculator from SegmentScheduleCalcFactory, builds the SegmentSchedule and hands the calculator
 * back to the factory before any formatting. Each duration is formatted with
 * ToPrintMinutesSeconds. Multi-sport competitions first get a bold titled note saying the schedule
 * may change, and every competition gets one tab-separated line of intervals.
 * SegmentScheduleCalcFactory must be set before GetNotes is called.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using MelbeVex.Print.ReportDocument;

namespace MelbeVex.Print.Reports.SectionHelper.Notes.Base
{
    public class NotesBaseSectionCreator
    {
        /// <summary>
        /// Injected rather than passed in; its Create and Dispose calls bracket each schedule
        /// calculation.
        /// </summary>
        public ISegmentScheduleCalcFactory SegmentScheduleCalcFactory { get; set; }

        public IList<notes> GetNotes(CompetitionEvent competitionEvent, Segment segment)
        {
            var result = new List<notes>();
            var segmentScheduleCalc = SegmentScheduleCalcFactory.Create();
            SegmentSchedule segmentSchedule = segmentScheduleCalc.CreateTimeSchedule(segment);
            // The calculator is released as soon as the schedule exists; everything below reads
            // only the returned SegmentSchedule.
            SegmentScheduleCalcFactory.Dispose(segmentScheduleCalc);
            
            string iceResurfacing = string.Empty;
            // Only the first resurfacing's duration is printed. With no resurfacing the string
            // stays empty, and its label is dropped from the line further down.
            if (segmentSchedule.IceResurfacings.Count > 0)
            {
                iceResurfacing = segmentSchedule.IceResurfacings.FirstOrDefault().Value.ToPrintMinutesSeconds();
            }

            string warmupGroup = string.Empty;
            // Whether a warm-up part appears depends on the WarmupGroups count, while the printed
            // time comes from the single WarmupGroup duration.
            if (segmentSchedule.WarmupGroups.Count > 0)
            {
                warmupGroup = segmentSchedule.WarmupGroup.ToPrintMinutesSeconds();
            }
            string performance = segmentSchedule.Performance.ToPrintMinutesSeconds();
            string introduction = segmentSchedule.IntroductionPerformance.ToPrintMinutesSeconds();
            string judgingFirst = segmentSchedule.JudgingFirst.ToPrintMinutesSeconds();
            string judgingLast = segmentSchedule.JudgingLast.ToPrintMinutesSeconds();

            notes noteTimeSchedule;
            if (competitionEvent.CompetitionSetting.IsMultiSportCompetition())
            {
                noteTimeSchedule = new notes
                                           {
                                               N_Title = "Note:",
                                               N_Txt =
                                                   "This time schedule is based on the timing intervals listed below, but is subject to change:",
                                               N_TitleAttr = "BOLD"
                                           };
                result.Add(noteTimeSchedule);
            }

            // An empty part disappears together with its label and trailing tab. Example: with no
            // resurfacing but one warm-up group, the line begins with "Warm-Up: " and the warm-up
            // time, then "Duration of Skating".
            var resurfacing = string.IsNullOrEmpty(iceResurfacing) ? string.Empty : "Resurfacing: " + iceResurfacing + " \t ";
            var warmUp = string.IsNullOrEmpty(warmupGroup) ? string.Empty : "Warm-Up: " + warmupGroup + " \t ";
            
            // The "+/-10 seconds" tolerance is fixed text and is not derived from the schedule.
            noteTimeSchedule = new notes
                                    {
                                        N_Txt =
                                            $"{resurfacing}{warmUp}Duration of Skating: {performance} +/-10 seconds " +
                                            "\t" + @" Introduction: " +
                                            introduction + " \t" +
                                            @" Judging First: " + judgingFirst + " \t" + @" Judging Last: " +
                                            judgingLast
                                    };
            result.Add(noteTimeSchedule);
            return result;
        }
    }
}
