/*
 * Edits temporary UnitInfoDto data by int element index. SetTempElement returns an entry built
 * from a segment, abbreviation and time code, and SetTempInfo also returns an entry, unlike
 * SetTempInfo1. The other setters change the fall count, recording start and stop, change flags,
 * the no-value flag and the review status. ResetAllUnitInfos takes a whole ExecutedProgram.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using System;
using MelbeVex.Infrastructure.BasicComponents;
using ServiceContracts.Publisher.LiveScores;

namespace MelbeVex.Infrastructure.Common;
public interface IScoringUnitInfos
{
	void ResetAllUnitInfos(ExecutedProgram executedProgram);
	UnitInfoDto SetTempElement(Segment segment, int index, string abbreviation, TimeSpan timeCode);
	void SetTempElementFallIn(int index, int fallIn);
	void SetTempElementRecording(int index, TimeSpan? start, TimeSpan? stop);
	void SetTempElementHasChanged(int index, bool hasChanged);
	void SetTempElementHasChangedJudgeIceDance(int index, bool hasChanged);
	void SetTempElementIsNoValue(int index, bool isNoValue);
	void SetTempElementReviewStatus(int index, ReviewStatus reviewStatus);
	UnitInfoDto SetTempInfo(int index, string info);
	void SetTempInfo1(int index, string info);
}
