using System.Collections.Generic;

namespace MelbeVex.Infrastructure.DomainModel.Performance;

/// <summary>
/// One unit with the grades of execution it got, indexed by judge id (index 0 is the referee).
/// </summary>
public class GradeOfExecutionUnit
{
    public GradeOfExecutionUnit(Unit unit, IList<GradeOfExecution?> goes)
    {
        Unit = unit;
        Goes = goes;
    }

    public IList<GradeOfExecution?> Goes { get; }

    public Unit Unit { get; }
}
