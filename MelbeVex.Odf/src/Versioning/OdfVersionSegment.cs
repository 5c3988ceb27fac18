/*
 * Stamps a segment-level message with its next version number, serializes it and wraps it in an
 * OdfMessageSegment. AddVersionNumber reads the last number from the run cache or, when needed,
 * from the highest stored version in the database, then writes the new number back to the cache.
 * Cumulative results share one sequence across the segments of a category, or across the whole
 * event for team competitions.
 */
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Odf;
using MelbeVex.Odf.Schema;
using MelbeVex.Odf.Serialization;
using NHibernate;
using NHibernate.Criterion;

namespace MelbeVex.Odf.Versioning
{
    public class OdfVersionSegment : IOdfVersionSegment
    {
        public ILoggingWrapper LoggingWrapper { get; set; }

        public IRunSegmentCache RunSegmentCache { get; set; }

        public ISerializer Serializer { get; set; }

        public OdfMessageSegment AddVersionNumber(ISession session, bodyType message, Segment segment)
        {
            // The cache keys by document type and by the segment, or for cumulative results by the
            // category or team event that shares one version sequence.
            var parentEvent = segment.ParentCategory.ParentEvent;
            // A cumulative result in team event 7 gets scope E7, one in the category with Id 3
            // gets C3, and any other type uses its segment, such as S12; the letters keep equal
            // ids apart.
            var scope = message.DocumentType != documentTypeType.DT_CUMULATIVE_RESULT ? "S" + segment.Id
                : parentEvent.IsTeamCompetition ? "E" + parentEvent.Id : "C" + segment.ParentCategory.Id;
            var cacheKey = message.DocumentType + "|" + scope;
            int number = RunSegmentCache.GetOdfVersionNumber(cacheKey);
            
            // A cache miss returns -1. In-progress results and config messages also re-read the
            // database maximum every time, so any cached value is ignored for them.
            if (number == -1 || message.ResultStatus == resultStatusType.InProgress || message.DocumentType == documentTypeType.DT_CONFIG)
            {
                number = GetVersionNumberFromDatabase(session, message, segment);
            }
            // With a stored maximum of 4 the message is stamped 5; when nothing is stored, the
            // query gives 0 and the first version is 1.
            number++;

            message.Version = number;

            var odfMessageSegment = new OdfMessageSegment(false, message.DocumentType.ToString(), number, segment)
            {
                MessageContent = Serializer.Serialize(message)
            };

            // The cache is updated only after serialization succeeds, so an exception there leaves
            // the old number cached.
            RunSegmentCache.SetOdfVersionNumber(cacheKey, number);

            return odfMessageSegment;
        }

        private static Disjunction GetForCumulativeResult(Segment segment) 
        {
            var disjunction = Restrictions.Disjunction();

            var parentEvent = segment.ParentCategory.ParentEvent;
            // These are the same segments the cache scope covers: whatever GetAllSegments returns
            // for a team event, or else the segments of this category.
            var segments = parentEvent.IsTeamCompetition ? parentEvent.GetAllSegments().ToList() : segment.ParentCategory.Segments.ToList();


            // Each segment adds one OR term on its id, so the maximum spans all listed segments.
            foreach (var segment1 in segments)
            {
                disjunction.Add(Restrictions.Where<OdfMessageSegment>(messageSegment =>
                    messageSegment.Segment.Id == segment1.Id));
            }

            return disjunction;
        }

        private int GetVersionNumberFromDatabase(ISession session, bodyType message, Segment segment) 
        {
            string odfMessageTypeName = message.DocumentType.ToString();
            LoggingWrapper.Info("Get Version from Database: " + odfMessageTypeName + " ");
            ICriteria criteria = session.CreateCriteria<OdfMessageSegment>();
            criteria.SetProjection(Projections.Max<OdfMessageSegment>(messageSegment => messageSegment.Version));

            Conjunction conjunction = Restrictions.Conjunction();

            if (message.DocumentType == documentTypeType.DT_CUMULATIVE_RESULT)
            {
                var disjunction = GetForCumulativeResult(segment);
                conjunction.Add(disjunction);
            }
            else
            {
                conjunction.Add(Restrictions.Where<OdfMessageSegment>(messageSegment => messageSegment.Segment.Id == segment.Id));
            }
            
            // Only stored type names equal to this one are matched.
            conjunction.Add(Restrictions.Where<OdfMessageSegment>(m => m.OdfMessageType == odfMessageTypeName));

            criteria.Add(conjunction);
            // A maximum over no matching rows comes back null and becomes 0.
            int maxVersion = criteria.UniqueResult<int?>() ?? 0;
            return maxVersion;
        }
    }
}
