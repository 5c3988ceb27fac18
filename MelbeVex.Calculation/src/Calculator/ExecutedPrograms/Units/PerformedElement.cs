using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Calculation.Calculator.ExecutedPrograms.Units
{
    /// <summary>
    /// A performed element read off its scale of values: the element's base value, and for a grade
    /// the signed value of that step of its plus or minus scale (zero for the base grade or no
    /// grade).
    /// </summary>
    public class PerformedElement : IPerformedElement
    {
        private readonly Element _element;

        public PerformedElement(Element element)
        {
            _element = element;
        }

        public string Abbreviation => _element.Abbreviation;

        public decimal GetBaseValue()
        {
            return _element.GetBaseValue();
        }

        public decimal GetScoreOf(GradeOfExecution? gradeOfExecution)
        {
            switch (gradeOfExecution)
            {
                case GradeOfExecution.OnePlus:
                    return _element.GoePlus.One;
                case GradeOfExecution.TwoPlus:
                    return _element.GoePlus.Two;
                case GradeOfExecution.ThreePlus:
                    return _element.GoePlus.Three;
                case GradeOfExecution.FourPlus:
                    return _element.GoePlus.Four;
                case GradeOfExecution.FivePlus:
                    return _element.GoePlus.Five;
                case GradeOfExecution.OneMinus:
                    return _element.GoeMinus.One;
                case GradeOfExecution.TwoMinus:
                    return _element.GoeMinus.Two;
                case GradeOfExecution.ThreeMinus:
                    return _element.GoeMinus.Three;
                case GradeOfExecution.FourMinus:
                    return _element.GoeMinus.Four;
                case GradeOfExecution.FiveMinus:
                    return _element.GoeMinus.Five;
                default:
                    return 0;
            }
        }
    }
}
