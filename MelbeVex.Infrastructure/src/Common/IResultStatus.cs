/*
 * Looks up a ResultStatusType for a segment, with or without its SegmentSchedule, next to the
 * ResultStatusType enum.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;

namespace MelbeVex.Infrastructure.Common;
public interface IResultStatus
{
	ResultStatusType GetResultStatus(Segment segment, SegmentSchedule segmentSchedule);
	ResultStatusType GetStartListResultStatus(Segment segment);
}

/// <summary>
/// Members come in two naming styles, all caps and then PascalCase; values follow declaration order
/// from START_LIST at 0 to FinalPreselection at 17, so inserting a member shifts every later value.
/// </summary>
public enum ResultStatusType
{
	START_LIST,
	INTERMEDIATE,
	LIVE,
	UNOFFICIAL,
	OFFICIAL,
	PARTIAL,
	PROTESTED,
	UNCONFIRMED,
	PROVISIONAL,
	Prepared,
	Running,
	Incomplete,
	Cancelled,
	NotPreSelected,
	Corrected,
	Modified,
	Deleted,
	FinalPreselection,
}
