/*
 * Extends ISportGroup with an ExpressionFilter string and a ListtoolVersion string.
 */
namespace DradeZa.Validator.Model
{
    public interface ISport : ISportGroup
    {
        string ExpressionFilter { set; get; }
        string ListtoolVersion { get; set; }
    }
}
