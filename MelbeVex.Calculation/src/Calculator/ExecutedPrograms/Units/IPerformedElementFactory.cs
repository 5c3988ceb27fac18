/*
 * Turns a domain Element into an IPerformedElement and provides a Dispose method for releasing
 * one.
 */
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Calculation.Calculator.ExecutedPrograms.Units
{
    public interface IPerformedElementFactory
    {
        IPerformedElement Create(Element element);
        void Dispose(IPerformedElement performedElement);
    }
}
