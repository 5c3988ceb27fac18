/*
 * Builds the extended-info block of a current-state message for the competitor whose result is
 * passed in. GetExtendedInfos creates a competitor-result finder for the segment. It then collects
 * display items for the current and next competitor, the skater's status, the number of judges who
 * confirmed scores and whether the technical panel is ready. Finally it hands the finder back to
 * the factory for disposal. The finder is kept in a field so the next-competitor lookup can use
 * it, so FillExtendedInfo only works between the Create and Dispose calls. Live values come from
 * RunSegmentCache.
 */
using Castle.Components.DictionaryAdapter;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using MelbeVex.Odf.Builder.Helper;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.Installer;
using MelbeVex.Odf.Schema;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelbeVex.Odf.Builder.SubElements
{
	[OdfMessageType(documentTypeType.DT_CURRENT)]
	public class ExtendedInfosCurrent : IExtendedInfos
	{
		private readonly CompetitorResult           _currentCompetitorResult;
		public           ICompetitorResultFinderFactory CompetitorResultFinderFactory { get; set; }
		public           IOdfDateTimeFormatter    OdfDateTimeFormatter          { get; set; }
		public           IRunSegmentCache   RunSegmentCache   { get; set; }
		/// <summary>
		/// Set only for the span of one GetExtendedInfos call.
		/// </summary>
		private          ICompetitorResultFinder    _finder;
		private readonly Segment                    _segment;

		public ExtendedInfosCurrent(CompetitorResult currentCompetitorResult)
		{
			_segment = currentCompetitorResult.ParentSegment;
			_currentCompetitorResult = currentCompetitorResult;
		}

		public extendedInfosType? GetExtendedInfos()
		{
			var extendedInfosType = new extendedInfosType();
			_finder = CompetitorResultFinderFactory.Create(_segment);
			extendedInfosType.ExtendedInfo = FillExtendedInfo();
			CompetitorResultFinderFactory.Dispose(_finder);
			return extendedInfosType;
		}

		private extendedDataType[] FillExtendedInfo()
		{
			var extendedInfoTypeList = new List<extendedDataType>();

			// The CURRENT item, with its points-to-beat and score-done extensions, appears only
			// when the competitor has an accreditation ID for this event.
			string? accreditationId = GetAccreditationId(_currentCompetitorResult);
			if (!string.IsNullOrEmpty(accreditationId))
			{
				var extendedInfoType = new extendedDataType("DISPLAY", "CURRENT", accreditationId);

				var extensionTypeList = new EditableList<extensionType>();
				SetPointsToBeat(extensionTypeList);
				SetScoreDone(extensionTypeList);
				extendedInfoType.Extension = extensionTypeList.ToArray();

				extendedInfoTypeList.Add(extendedInfoType);
			}

			var skaterState = GetCurrentCompetitorState();
			if (skaterState != null)
			{
				extendedInfoTypeList.Add(skaterState);
			}

			var judgesScoresSendInfo = GetJudgesScoresSend();
			if (judgesScoresSendInfo != null)
			{
				extendedInfoTypeList.Add(judgesScoresSendInfo);
			}

			string accreditationIdNext = GetNextCompetitorAccreditationId();
			if (!string.IsNullOrEmpty(accreditationIdNext))
			{
				var extendedInfoTypeNext = new extendedDataType("DISPLAY", "NEXT", accreditationIdNext);
				extendedInfoTypeList.Add(extendedInfoTypeNext);
			}

			var technicalPanelReady = GetTechnicalPanelReady();
			if (technicalPanelReady != null)
			{
				extendedInfoTypeList.Add(technicalPanelReady);
			}

			return extendedInfoTypeList.ToArray();
		}

		private string? GetAccreditationId(CompetitorResult? currentCompetitorResult)
		{
			// The result may be null, for example when there is no next competitor, and then the
			// ID is null.
			var competitor = currentCompetitorResult?.Entry.Competitor.GetParticipatingCompetitor(_segment, currentCompetitorResult.Competitor);
			return competitor?.GetAccreditation(_segment.ParentCategory.ParentEvent)?.AccreditationId;
		}

		/// <summary>
		/// Reports the latest stage reached: FINISHED takes precedence over STARTED, which takes
		/// precedence over ON_ICE. Each status carries its timestamp with offset. When none is set,
		/// no status item is produced.
		/// </summary>
		private extendedDataType? GetCurrentCompetitorState()
		{
			if (_currentCompetitorResult.ExecutedProgram.SkaterFinished.HasValue)
			{
				DateTime d = _currentCompetitorResult.ExecutedProgram.SkaterFinished.Value;
				var time = OdfDateTimeFormatter.GetOdfDateTimeStringWithOffset(d);
				return new extendedDataType("CURRENT", "STATUS", "FINISHED", time);
			}

			if (_currentCompetitorResult.ExecutedProgram.StartTime.HasValue)
			{
				DateTime d = _currentCompetitorResult.ExecutedProgram.StartTime.Value;
				var time = OdfDateTimeFormatter.GetOdfDateTimeStringWithOffset(d);
				return new extendedDataType("CURRENT", "STATUS", "STARTED", time);
			}

			if (_currentCompetitorResult.ExecutedProgram.SkaterOnIce.HasValue)
			{
				DateTime d = _currentCompetitorResult.ExecutedProgram.SkaterOnIce.Value;
				var time = OdfDateTimeFormatter.GetOdfDateTimeStringWithOffset(d);
				return new extendedDataType("CURRENT", "STATUS", "ON_ICE", time);
			}

			return null;
		}

		/// <summary>
		/// Counts the judgements whose judge has confirmed according to the cache. With no
		/// confirmations the item is omitted; with three it carries "3".
		/// </summary>
		private extendedDataType? GetJudgesScoresSend()
		{
			var numberOfConfirmedJudges = _currentCompetitorResult.ExecutedProgram.Judgements.Count(judgement => RunSegmentCache.HasJudgeConfirmed(judgement.JudgeId));
			if (numberOfConfirmedJudges <= 0)
			{
				return null;
			}

			return new extendedDataType("CURRENT", "JUDGES_SCORES_SEND", numberOfConfirmedJudges.ToString());
		}

		private string? GetNextCompetitorAccreditationId()
		{
			CompetitorResult? result = _finder.GetCompetitorResult(SegmentCompetitorResult.Next);
			return GetAccreditationId(result);
		}

		/// <summary>
		/// "Y" is sent only once the cache reports the elements as authorized; otherwise the item
		/// is left out.
		/// </summary>
		private extendedDataType? GetTechnicalPanelReady()
		{
			if (!RunSegmentCache.AreElementsAuthorized())
			{
				return null;
			}

			return new extendedDataType("CURRENT", "TECHNICAL_PANEL_READY", "Y");
		}

		/// <summary>
		/// Adds a TO_BEAT extension coded 1 to 3 for each of the first three places whose points
		/// are not zero. When the last qualifying rank is set, it adds one more, coded by that rank
		/// and carrying that rank's points.
		/// </summary>
		private void SetPointsToBeat(ICollection<extensionType> extensionTypes)
		{
			Infrastructure.Common.Calculation.PointsToBeat pointsToBeat = RunSegmentCache.GetPointToBeatCurrent();

			if (pointsToBeat.First != decimal.Zero)
			{
				extensionTypes.Add(new extensionType("TO_BEAT", "1", pointsToBeat.First.ToOdfScore()));
			}

			if (pointsToBeat.Second != decimal.Zero)
			{
				extensionTypes.Add(new extensionType("TO_BEAT", "2", pointsToBeat.Second.ToOdfScore()));
			}

			if (pointsToBeat.Third != decimal.Zero)
			{
				extensionTypes.Add(new extensionType("TO_BEAT", "3", pointsToBeat.Third.ToOdfScore()));
			}

			if (pointsToBeat.LastQualificationRank != 0)
			{
				extensionTypes.Add(new extensionType("TO_BEAT", pointsToBeat.LastQualificationRank.ToOdfRank(), pointsToBeat.LastQualificationPoints.ToOdfScore()));
			}
		}

		/// <summary>
		/// SCORE_DONE is added only when the result counts as completed successfully; otherwise no
		/// extension is added.
		/// </summary>
		private void SetScoreDone(ICollection<extensionType> extensionTypes)
		{
			if (_currentCompetitorResult.CompletedSuccessfully())
			{
				extensionTypes.Add(new extensionType("SCORE_DONE", "Y"));
			}
		}
	}
}
