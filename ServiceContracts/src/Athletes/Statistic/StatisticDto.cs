/*
 * Stores personal and season bests as decimals for free, short and total, plus world ranks and
 * rank points as ints, with separate junior fields.
 */
namespace ServiceContracts.Athletes.Statistic
{
    public class StatisticDto
    {
        public virtual decimal PersonalBestFree { get; set; }
        public virtual decimal PersonalBestShort { get; set; }
        /// <summary>
        /// The total is its own stored field; nothing here derives it from free and short.
        /// </summary>
        public virtual decimal PersonalBestTotal { get; set; }
        public virtual decimal SeasonBestFree { get; set; }
        public virtual decimal SeasonBestShort { get; set; }
        public virtual decimal SeasonBestTotal { get; set; }
        public virtual int WorldRank { get; set; }
        public virtual int WorldRankJunior { get; set; }
        public virtual int WorldRankPoints { get; set; }
        public virtual int WorldRankPointsJunior { get; set; }
    }
}
