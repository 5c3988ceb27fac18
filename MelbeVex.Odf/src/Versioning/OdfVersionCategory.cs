using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Odf;
using MelbeVex.Odf.Schema;
using MelbeVex.Odf.Serialization;
using NHibernate;
using NHibernate.Criterion;

namespace MelbeVex.Odf.Versioning
{
    public class OdfVersionCategory : IOdfVersionCategory
    {
        public ILoggingWrapper LoggingWrapper { get; set; }
        public IRunSegmentCache RunSegmentCache { get; set; }
        public ISerializer Serializer { get; set; }

        public OdfMessageCategory AddVersionNumber(ISession session, bodyType message, Category category)
        {
            // The cache returns -1 when it has no number for this document type and category, and
            // then the database is asked.
            var cacheKey = message.DocumentType.ToString() + "|" + category.Id;
            var versionNumber = this.RunSegmentCache.GetOdfVersionNumber(cacheKey);
            if (versionNumber == -1)
            {
                versionNumber = GetVersionNumberFromDatabase(session, message, category);
            }

            // The new version is one above the highest known: a database maximum of 4 gives
            // version 5, and an empty table gives 1.
            versionNumber += 1;

            // The version is written into the message before serializing so the stored content
            // carries the same number as the record.
            message.Version = versionNumber;
            var odfMessageSegment = new OdfMessageCategory(false, message.DocumentType.ToString(), versionNumber, category)
            {
                MessageContent = this.Serializer.Serialize(message)
            };

            // The cache keys by document type and category, so each category keeps its own number.
            this.RunSegmentCache.SetOdfVersionNumber(cacheKey, versionNumber);

            return odfMessageSegment;
        }

        private int GetVersionNumberFromDatabase(ISession session, bodyType message, Category category)
        {
            string documentType = message.DocumentType.ToString();

            this.LoggingWrapper.Info($"Get Version from Database: {documentType} ");

            var criteria = session.CreateCriteria<OdfMessageCategory>();
            criteria.SetProjection(Projections.Max<OdfMessageCategory>(messageCategory => messageCategory.Version));
            var junction = Restrictions.Conjunction();
            junction.Add(Restrictions.Where<OdfMessageCategory>(odfMessageCategory => odfMessageCategory.Category.Id == category.Id));
            // The type match is exact, so only this document type counts toward the maximum.
            junction.Add(Restrictions.Where<OdfMessageCategory>(m => m.OdfMessageType == documentType));
            criteria.Add(junction);
            int? dbVersion = criteria.UniqueResult<int?>();
            // With no stored message the maximum is null, and 0 is returned so the first version
            // becomes 1.
            return dbVersion ?? 0;
        }
    }
}
