/*
 * Builds the extended-info block of a current-state message that is not tied to a competitor
 * result. It can add a NEXT item with the accreditation ID of the next competitor and an ICE item
 * for resurfacing or a warm-up group. When neither applies, GetExtendedInfos returns null rather
 * than an empty block.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.Installer;
using MelbeVex.Odf.Schema;
using System.Collections.Generic;
using System.Linq;

namespace MelbeVex.Odf.Builder.SubElements
{
	
	[OdfMessageType(documentTypeType.DT_CURRENT)]
	public class ExtendedInfosCurrentNonCompetitor : IExtendedInfos
	{
		public ICompetitorResultFinderFactory CompetitorResultFinderFactory { get; set; }
		public IOdfCache                      OdfCache                      { get; set; }
		public IRunSegmentCache               RunSegmentCache               { get; set; }
		/// <summary>
		/// The segment's schedule; its Times list is indexed by start-list order to find the
		/// warm-up group.
		/// </summary>
		private readonly SegmentSchedule _segmentSchedule;
		private readonly Segment _segment;

		public ExtendedInfosCurrentNonCompetitor(Segment segment, SegmentSchedule segmentSchedule)
		{
			_segment = segment;
			_segmentSchedule = segmentSchedule;
		}

		public extendedInfosType? GetExtendedInfos()
		{
			var extendedInfoTypeArray = FillExtendedInfo();

			if (extendedInfoTypeArray.Length == 0)
			{
				return null;
			}

			return new extendedInfosType
			{
				ExtendedInfo = extendedInfoTypeArray
			};
		}

		private extendedDataType[] FillExtendedInfo()
		{
			var extendedInfoTypeList = new List<extendedDataType>();

			var extendedInfoTypeNext = GetNextCompetitor();
			if (extendedInfoTypeNext != null)
			{
				extendedInfoTypeList.Add(extendedInfoTypeNext);
			}

			var extendedInfoTypeIce = GetIceStatus();
			if (extendedInfoTypeIce != null)
			{
				extendedInfoTypeList.Add(extendedInfoTypeIce);
			}

			return extendedInfoTypeList.ToArray();
		}

		private string? GetAccreditationId(CompetitorResult? currentCompetitorResult)
		{
			var competitor = currentCompetitorResult?.Entry.Competitor.GetParticipatingCompetitor(_segment, currentCompetitorResult.Competitor);
			return competitor?.GetAccreditation(_segment.ParentCategory.ParentEvent)?.AccreditationId;
		}

		/// <summary>
		/// The selected start-list order ID is 1-based, so ID 3 reads Times[2], while an ID of 0 or
		/// past the end of the list leaves the group at 0. Resurfacing takes precedence over a
		/// warm-up, and a warm-up entry with group 0 yields nothing.
		/// </summary>
		private extendedDataType? GetIceStatus()
		{
			// Warmup
			int warmupGroup = 0;

			var times = _segmentSchedule.Times;
			int selectedStartListOrderId = RunSegmentCache.GetSelectedStartListOrderId();
			if (times.Count > selectedStartListOrderId - 1 && selectedStartListOrderId > 0)
			{
				var entry = times[selectedStartListOrderId - 1];
				if (entry.Type == TimeEntry.Types.Warmup)
				{
					warmupGroup = entry.WarmupGroup;
				}
			}

			if (OdfCache.IsIceResurfacing)
			{
				return new extendedDataType("DISPLAY", "ICE", "RESURFACE");
			}

			if (warmupGroup > 0)
			{
				return new extendedDataType("DISPLAY", "ICE", warmupGroup.ToString(), "WARMUP");
			}

			return null;
		}

		/// <summary>
		/// A finder is created and disposed within this call. When there is no next result or no
		/// accreditation ID, the item is left out.
		/// </summary>
		private extendedDataType? GetNextCompetitor()
		{
			ICompetitorResultFinder finder = CompetitorResultFinderFactory.Create(_segment);
			var competitorResult = finder.GetCompetitorResult(SegmentCompetitorResult.Next);
			CompetitorResultFinderFactory.Dispose(finder);

			string? accreditationId = GetAccreditationId(competitorResult);
			if (string.IsNullOrEmpty(accreditationId))
			{
				return null;
			}

			return new extendedDataType("DISPLAY", "NEXT", accreditationId);
		}
	}
}
