/*
 * Qualification criteria kinds with explicit stored values from 0 to 5.
 */
namespace MelbeVex.Infrastructure.DomainModel.Competition;

public enum QualificationCriteria
{
    BestX = 0,
    BestXWithHostCountry = 1,
    FinalSegment = 2,
    ShortSegment = 3,
    Participation = 4,
    Judgement = 5
}
