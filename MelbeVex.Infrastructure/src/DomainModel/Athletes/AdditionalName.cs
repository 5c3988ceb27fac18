using MelbeVex.Infrastructure.BasicComponents;

namespace MelbeVex.Infrastructure.DomainModel.Athletes
{
    /// <summary>
    ///     Represents additional names for a competitor or a person.
    /// </summary>
    public class AdditionalName
    {
        /// <summary>
        /// The long, medium and short forms are stored independently, and none is derived from
        /// another.
        /// </summary>
        public virtual string LongName { get; set; }

        public virtual string MediumName { get; set; }

        public virtual string ShortName { get; set; }
    }

    /// <summary>
    ///     Represents additional names for a competitor.
    /// </summary>
    public class AdditionalNameCompetitor : AdditionalName
    {
        public virtual string TeamName { get; set; }
    }

    /// <summary>
    ///     Represents additional names for a person.
    /// </summary>
    public class AdditionalNamePerson : AdditionalName
    {
        public virtual string FamilyName { get; set; }
    }

    /// <summary>
    /// Represents an external club from membership calculation.
    /// </summary>
    public class Club
    {
        public virtual int ExternalClubId { get; set; }

        public virtual string Name { get; set; }

        public virtual string Name2 { get; set; }
        
        public virtual string ShortName { get; set; }
    }
}
