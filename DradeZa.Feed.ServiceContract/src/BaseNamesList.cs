/*
 * Holds a set of name variants for one entity as a transportable data type, and creates every
 * nested name object up front so that none starts null. It can be built three ways: empty with
 * defaults, member by member keeping the caller's references, or from another instance, where
 * every nested object and each list element is rebuilt; Clone uses that last way. Equality
 * compares every member, including the list element by element, while the hash takes only the
 * list's count, so equal instances still hash alike. Text output is handed to a shared support
 * instance.
 */
using System.Linq;

namespace DradeZa.Feed.ServiceContract;

[System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Entferne unnötige Unterdrückung", Justification = "Generated code")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "Generated code")]
public class BaseNamesList : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, System.ICloneable, System.IEquatable<BaseNamesList>
{
    public BaseFormattedName PrintName { get; set; }
    
    public BaseFormattedName TVName { get; set; }
    
    public BaseFormattedName SCBName { get; set; }
    
    /// <summary>
    /// The transport attribute gives this member a bound of 30. The auto-property setter does not
    /// check the length itself.
    /// </summary>
    [Omg.Types.Bound(30)]
    public string ShirtName { get; set; } = string.Empty;
    
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Maintainability", "CA1819", Justification = "Generated code")]
    public Omg.Types.ISequence<BaseAdditionalNameTitle> AdditionalNames
    {
        get;
    }
    
    public BaseSplittedName SplittedTVName { get; set; }
    
    public BaseSplittedName SplittedSCBName { get; set; }
    
    #region Constructors
    
    /// <summary>
    /// Fills every reference member with an empty instance. Equals and GetHashCode read these
    /// members without null checks, so an instance built here can be compared straight away.
    /// </summary>
    public BaseNamesList()
    {
        PrintName = new BaseFormattedName();
        TVName = new BaseFormattedName();
        SCBName = new BaseFormattedName();
        AdditionalNames = new Renlarex.Types.Sequence<BaseAdditionalNameTitle>();
        SplittedTVName = new BaseSplittedName();
        SplittedSCBName = new BaseSplittedName();
    }
    
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Quality", "RCS1021", Justification = "Generated code")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "MA0051", Justification = "Generated code")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Minor Code Smell", "S107", Justification = "Constructor with all member is desired here")]
    public BaseNamesList(
        BaseFormattedName PrintName,
        BaseFormattedName TVName,
        BaseFormattedName SCBName,
        string ShirtName,
        Omg.Types.ISequence<BaseAdditionalNameTitle> AdditionalNames,
        BaseSplittedName SplittedTVName,
        BaseSplittedName SplittedSCBName)
    {
        this.PrintName = PrintName;
        this.TVName = TVName;
        this.SCBName = SCBName;
        this.ShirtName = ShirtName;
        this.AdditionalNames = AdditionalNames;
        this.SplittedTVName = SplittedTVName;
        this.SplittedSCBName = SplittedSCBName;
    }
    
    /// <summary>
    /// Makes a deep copy. Each nested name and each list element goes through its own copy
    /// constructor, while ShirtName is assigned directly because strings are immutable. A null
    /// source leaves only the ShirtName initialiser applied.
    /// </summary>
    public BaseNamesList(BaseNamesList other)
    {
        if (other is null)
        {
            return;
        }
        
        PrintName = new BaseFormattedName(other.PrintName);
        TVName = new BaseFormattedName(other.TVName);
        SCBName = new BaseFormattedName(other.SCBName);
        ShirtName = other.ShirtName;
        // Runs each element through its copy constructor and keeps the element order. Editing an
        // element of the copy therefore leaves the source's element unchanged.
        AdditionalNames = new Renlarex.Types.Sequence<BaseAdditionalNameTitle>(other.AdditionalNames.Select(element => {
            return new BaseAdditionalNameTitle(element);
        }
        ));
        SplittedTVName = new BaseSplittedName(other.SplittedTVName);
        SplittedSCBName = new BaseSplittedName(other.SplittedSCBName);
    }
    
    public object Clone()
    {
        return new BaseNamesList(this);
    }
    
    #endregion
    
    #region HashCode and Equals
    
    /// <summary>
    /// Only the list's Count goes into the hash, not its elements. For example, two lists of three
    /// different titles hash the same. This stays consistent with Equals, because equal lists
    /// always have equal counts.
    /// </summary>
    public override int GetHashCode()
    {
        var hash = new System.HashCode();
        hash.Add(PrintName);
        hash.Add(TVName);
        hash.Add(SCBName);
        hash.Add(ShirtName);
        hash.Add(AdditionalNames.Count);
        hash.Add(SplittedTVName);
        hash.Add(SplittedSCBName);
        return hash.ToHashCode();
    }
    
    public bool Equals(BaseNamesList other)
    {
        if (other is null)
        {
            return false;
        }
        
        if (ReferenceEquals(this, other))
        {
            return true;
        }
        
        // Stops at the first member that differs. The list must match in length and at each
        // position, so the same titles in a different order make two instances unequal.
        return this.PrintName.Equals(other.PrintName) &&
               this.TVName.Equals(other.TVName) &&
               this.SCBName.Equals(other.SCBName) &&
               this.ShirtName.Equals(other.ShirtName) &&
               this.AdditionalNames.SequenceEqual(other.AdditionalNames) &&
               this.SplittedTVName.Equals(other.SplittedTVName) &&
               this.SplittedSCBName.Equals(other.SplittedSCBName);
    }
    
    public override bool Equals(object obj)
    {
        // The `as` cast turns any object of another type into null, which the typed overload
        // answers with false.
        return Equals(obj as BaseNamesList);
    }
    
    #endregion
    #region Support
    
    public override string ToString()
    {
        // Formatting is done by the support singleton, so the text form is whatever that formatter
        // produces for this type.
        return BaseNamesListSupport.Instance.ToString(this);
    }
    
    #endregion
}
