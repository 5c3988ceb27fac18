/*
 * Segment-run state, read and written mostly through paired getters and setters. It covers judge
 * confirmation and help flags by int judge index, review status and UnitInfoDto entries by int
 * element index, Odf version numbers by string message type, current and next PointsToBeat, and
 * ids for the segment, the selected start list order and the competitor result. Init and the Clear
 * methods reset parts of it.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.Workflow;
using System;
using MelbeVex.Infrastructure.BasicComponents;
using ServiceContracts.Publisher.LiveScores;

namespace MelbeVex.Infrastructure.Common;

public interface IRunSegmentCache
{
	bool IsSecondHalf { get; set; }
	States LastState { get; set; }
	bool SkipNextWarmupGroup { get; set; }
	bool AreElementsAuthorized();
	/// <summary>
	/// Compares a TimeSpan with a nullable second-half TimeSpan and returns a bool; IsSecondHalf
	/// above is a separate settable property.
	/// </summary>
	bool CheckIsInSecondHalf(TimeSpan timeStamp, TimeSpan? secondHalf);
	void ClearJudgeRequiresHelp(int judgeIndex);
	void ClearOdfVersionNumbers();
	void ClearPointToBeat();
	void ClearUnitInfos();
	bool DoesJudgeRequiresHelp(int judgeIndex);
	int GetCurrentCompetitorResultId();
	ReviewStatus GetElementReviewStatus(int elementIndex);
	int GetOdfVersionNumber(string odfMessageType);
	PointsToBeat GetPointToBeatCurrent();
	PointsToBeat GetPointToBeatNext();
	int GetSegmentId();
	int GetSelectedStartListOrderId();
	UnitInfoDto GetUnitInfo(int elementIndex);
	IList<UnitInfoDto> GetUnitInfos();
	bool HasJudgeConfirmed(int judgeIndex);
	void Init();
	void RemoveUnitInfo(int index);
	void ReOrderUnitInfos();
	void SetConfirmation(int judgeIndex, bool confirmed);
	void SetCurrentCompetitorResultId(int id);
	void SetElementListConfirmation(bool confirmed);
	void SetElementReviewStatus(int elementIndex, ReviewStatus reviewStatus);
	void SetJudgeRequiresHelp(int judgeIndex);
	void SetOdfVersionNumber(string odfMessageType, int versionNumber);
	void SetPointsToBeatCurrent(PointsToBeat pointsToBeat);
	void SetPointsToBeatNext(PointsToBeat pointsToBeat);
	void SetSegmentId(int id);
	void SetSelectedStartListOrderId(int id);
	void SetUnitInfo(int elementIndex, UnitInfoDto unitInfoDto);
}

/// <summary>
/// Current, Next, LastScored and Last take 0 to 3 implicitly.
/// </summary>
public enum SegmentCompetitorResult
{
	Current,
	Next,
	LastScored,
	Last,
	/// <summary>
	/// Free is pinned at 4, the value it would take anyway, and Rank1 and Rank3 at 7 and 8, so 5
	/// and 6 have no name.
	/// </summary>
	Free = 4,
	Rank1 = 7,
	Rank3 = 8,
}
