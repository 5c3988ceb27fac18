/*
 * Visitor contracts over the four competitor kinds, with one Visit per kind; the second form also
 * passes an argument of type TU, and the out and in modifiers make T covariant and TU
 * contravariant.
 */
namespace MelbeVex.Infrastructure.DomainModel.Athletes;

public interface ICompetitorVisitor<out T>
{
    T Visit(Single single);

    T Visit(Couple couple);

    T Visit(Team team);

    T Visit(SynchronizedTeam synchronizedTeam);
}

public interface ICompetitorVisitor<out T, in TU>
{
    T Visit(Single single, TU parameter);

    T Visit(Couple couple, TU parameter);

    T Visit(Team team, TU parameter);

    T Visit(SynchronizedTeam synchronizedTeam, TU parameter);
}
