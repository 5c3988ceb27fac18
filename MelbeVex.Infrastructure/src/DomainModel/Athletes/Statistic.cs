/*
 * Stores a competitor's personal and season bests per program, plus senior and junior world rank
 * data, and picks the senior or junior value by category level.
 */
using System.Runtime.Serialization;
using Levels = MelbeVex.Infrastructure.DomainModel.Competition.Category.Levels;

namespace MelbeVex.Infrastructure.DomainModel.Athletes
{
    [DataContract(IsReference = true)]
    public class Statistic : DomainObject<int>
    {
        #region Properties

        public virtual Competitor Competitor { get; set; }

        public virtual decimal PersonalBestFree { get; set; }

        public virtual decimal PersonalBestShort { get; set; }

        public virtual decimal PersonalBestTotal { get; set; }

        public virtual decimal SeasonBestFree { get; set; }

        public virtual decimal SeasonBestShort { get; set; }

        public virtual decimal SeasonBestTotal { get; set; }

        public virtual int WorldRank { get; set; }

        public virtual int WorldRankJunior { get; set; }

        public virtual decimal WorldRankPoints { get; set; }

        public virtual decimal WorldRankPointsJunior { get; set; }

        #endregion Properties

        public virtual int GetWorldRank(Levels categoryLevel)
        {
            // Only Levels.Junior reads the junior rank; every other Levels value falls to the
            // senior WorldRank.
            switch (categoryLevel)
            {
                case Levels.Junior:
                    return WorldRankJunior;

                default:
                    return WorldRank;
            }
        }

        public virtual decimal GetWorldRankPoints(Levels categoryLevel)
        {
            // Same split for points: Junior gives WorldRankPointsJunior, any other level
            // WorldRankPoints.
            switch (categoryLevel)
            {
                case Levels.Junior:
                    return WorldRankPointsJunior;

                default:
                    return WorldRankPoints;
            }
        }
    }
}
