/*
 * Places a person in one segment with a function, and decides from a start number whether a judge,
 * optionally the referee too, is locked.
 */
using MelbeVex.Infrastructure.DomainModel.Athletes;

namespace MelbeVex.Infrastructure.DomainModel.Competition;

public class OfficialInSegment : DomainObject<int> {
    public virtual SegmentOfficialFunction Function { get; set; }
    public virtual bool IsISU { get; set; }
    public virtual int JudgeId { get; set; }
    public virtual int LockJudgeFromStartNumber { get; set; }
    public virtual Person Person { get; set; }
    public virtual Segment Segment { get; set; }

    /// <summary>
    /// Needs Person set; returns null when the person has no club.
    /// </summary>
    public virtual string GetClub() {
        return Person.Club?.ShortName;
    }

    public virtual string GetNocCode() {
        return Person.Nation?.NocCode;
    }

    /// <summary>
    /// A lock of 0 or less never applies. With lock 5, start number 7 locks a judge and 4 does not;
    /// a referee is locked only when withReferee is true.
    /// </summary>
    public virtual bool IsJudgeLocked(int startNumber, bool withReferee = true) {
        var result = LockJudgeFromStartNumber > 0 && LockJudgeFromStartNumber <= startNumber;

        if (withReferee) {
            result &= Function == SegmentOfficialFunction.Judge || Function == SegmentOfficialFunction.Referee;
        } else {
            result &= Function == SegmentOfficialFunction.Judge;
        }

        return result;
    }
}
