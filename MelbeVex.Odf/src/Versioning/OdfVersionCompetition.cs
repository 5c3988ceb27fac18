using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Odf;
using MelbeVex.Odf.Schema;
using MelbeVex.Odf.Serialization;
using NHibernate;
using NHibernate.Criterion;

namespace MelbeVex.Odf.Versioning
{
    public class OdfVersionCompetition : IOdfVersionCompetition
    {
        public ILoggingWrapper LoggingWrapper { get; set; }

        public IRunSegmentCache RunSegmentCache { get; set; }

        public ISerializer Serializer { get; set; }

        /// <summary>
        /// Reads the last version for this document type and competition setting from the cache,
        /// falls back to the database on a miss, and stores the next number. With a cached 4, the
        /// message is stamped 5 and 5 goes back into the cache.
        /// </summary>
        public OdfMessageCompetition AddVersionNumber(ISession session, bodyType message, CompetitionSetting competitionSettings)
        {
            // The cache keys by document type and competition setting, so each setting keeps its
            // own number.
            var cacheKey = message.DocumentType + "|" + competitionSettings.Id;
            int number = RunSegmentCache.GetOdfVersionNumber(cacheKey);
            
            // A return of -1 is taken as no cached value; then the stored maximum is used, so a
            // fresh run continues from earlier messages.
            if (number == -1)
            {
                number = GetVersionNumberFromDatabase(session, message, competitionSettings);
            }
            // The increment comes after the fallback, so an empty table (max 0) gives version 1.
            number++;

            message.Version = number;

            var odfMessageCompetition = new OdfMessageCompetition(false, message.DocumentType.ToString(), number, competitionSettings)
            {
                MessageContent = Serializer.Serialize(message)
            };

            // The cache is updated only once serialization has succeeded, so a throw leaves the
            // old number cached.
            RunSegmentCache.SetOdfVersionNumber(cacheKey, number);
            
            return odfMessageCompetition;
        }

        private int GetVersionNumberFromDatabase(ISession session, bodyType message, CompetitionSetting competitionSettings)
        {
            string odfMessageTypeName = message.DocumentType.ToString();
            LoggingWrapper.Info("Get Version from Database: " + odfMessageTypeName + " ");
            ICriteria criteria = session.CreateCriteria<OdfMessageCompetition>();
            criteria.SetProjection(Projections.Max<OdfMessageCompetition>(competition => competition.Version));

            Conjunction conjunction = Restrictions.Conjunction();
            conjunction.Add(Restrictions.Where<OdfMessageCompetition>(odfMessageCompetition => odfMessageCompetition.CompetitionSettings.Id == competitionSettings.Id));
            // The type is matched exactly, so only stored messages of this type count toward the maximum.
            conjunction.Add(Restrictions.Where<OdfMessageCompetition>(m => m.OdfMessageType == odfMessageTypeName));

            criteria.Add(conjunction);
            // MAX over no rows yields null, which becomes 0.
            int maxVersion = criteria.UniqueResult<int?>() ?? 0;
            return maxVersion;
        }
    }
}
