/*
 * Maps the Segment entity to its database table through NHibernate's by-code mapping, configured
 * once in the constructor. Scalar properties become columns. Child collections are linked through
 * a Segment_Id column on the child tables. The parent category is a required many-to-one. The
 * schedule and parameter objects are one-to-one objects that point back to the segment.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Parameters;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.DomainModel.Odf;
using MelbeVex.Infrastructure.DomainModel.Print;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate;

namespace MelbeVex.Infrastructure.DomainModel.Mapping.Events
{
    /// <summary>
    /// Class for mapping relational table behaviors to Segment class
    /// </summary>
    public class SegmentMapper : ClassMapping<Segment>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SegmentMapper"/> class.
        /// </summary>
        public SegmentMapper()
        {
            // HighLow ids are drawn in blocks from a hi value kept by NHibernate, so an insert
            // does not need a database round trip to learn its id.
            Id(segment => segment.Id, mapper => mapper.Generator(Generators.HighLow));
            Property(segment => segment.Name);
            Property(segment => segment.ShortName);
            Property(segment => segment.SegmentType);
            // The same unique key name is given to Category_Id further down, so NHibernate builds
            // one composite constraint: two segments in one category cannot both have SortOrder 3,
            // but segments in different categories can.
            Property(segment => segment.SortOrder, mapper =>
                {
                    mapper.UniqueKey("Segment_SortOrder_Unique_Key");
                    mapper.NotNullable(true);
                });
            Property(segment => segment.StartTime);
            Property(segment => segment.ActualStartTime);
            Property(segment => segment.NumberQualified);
            Property(segment => segment.StartSecondHalf);
            Property(segment => segment.VerificationRule);
            Property(segment => segment.NumberOfJudges);
            Property(segment => segment.SegmentStatus);
            Property(segment => segment.ResultStatus);
            Property(segment => segment.OsisId);
            Property(segment => segment.SessionNumber);
            Property(segment => segment.ValidationYear);
            Property(segment => segment.DanceId);
            Property(segment => segment.CustomValidationName);
            // Mapped as a character large object, so the JSON is not held to the default string
            // column length.
            Property(segment => segment.CustomLayoutJson, mapper => mapper.Type(NHibernateUtil.StringClob));
            Property(segment => segment.QualificationCriteria);
            Property(segment => segment.ExternalSegmentId);
            Property(segment => segment.ValidationName);
            Property(segment => segment.RinkId);

            Set(segment => segment.CompetitorResults, mapper =>
                {
                    //Here, I must use Cascade.All since I will replace related object(s) with a new collection of objects.
                    //If I use Cascade.Persist, I will get an error.
                    mapper.Cascade(Cascade.All | Cascade.DeleteOrphans);
                    // Results load already sorted by ascending StartNumber in the SQL, so callers
                    // see start order without sorting again.
                    mapper.OrderBy(result => result.StartNumber);
                    // Inverse means the result's own reference to its segment writes Segment_Id. A
                    // result added to this set but not pointing at the segment is saved without
                    // the link.
                    mapper.Inverse(true);
                    mapper.Key(keyMapper =>
                        {
                        keyMapper.Column("Segment_Id");
                        });
                },
                relation => { relation.OneToMany(); });

            // Removing a message from this set deletes its row through DeleteOrphans, not just
            // unlinks it.
            Set(segment => segment.OdfMessages, mapper =>
            {
                mapper.Cascade(Cascade.All | Cascade.DeleteOrphans);
                mapper.Inverse(true);
                mapper.Key(keyMapper =>
                {
                    keyMapper.Column("Segment_Id");
                    keyMapper.Update(true);
                    // The key column is left nullable, so message rows can exist in the table
                    // without a segment.
                    keyMapper.NotNullable(false);
                });
            }, relation => { relation.OneToMany(); });

            Set(segment => segment.PdfMessages, mapper =>
                {
                    mapper.Cascade(Cascade.All | Cascade.DeleteOrphans);
                    mapper.Inverse(true);
                    mapper.Key(keyMapper =>
                        {
                            keyMapper.Column("Segment_Id");
                            keyMapper.Update(true);
                            keyMapper.NotNullable(false);
                        });
                }, relation => { relation.OneToMany(); });

            // Officials are ordered by Id, which follows insert order only as far as HighLow ids
            // rise over time.
            Set(segment => segment.Officials, mapper =>
                {
                    mapper.Cascade(Cascade.All | Cascade.DeleteOrphans);
                    mapper.OrderBy(official => official.Id);
                    mapper.Inverse(true);
                    mapper.Key(keyMapper =>
                    {
                        keyMapper.Column("Segment_Id");
                        keyMapper.Update(true);
                        keyMapper.NotNullable(false);
                    });
                },
                relation => 
                    { 
                        // The element type is given explicitly as OfficialInSegment rather than
                        // taken from the collection's declared type.
                        relation.OneToMany(mapper => mapper.Class(typeof(OfficialInSegment)));
                    });

            ManyToOne(segment => segment.ParentCategory, oneMapper =>
                {
                    // A segment cannot be saved without a category, since Category_Id is not
                    // nullable.
                    oneMapper.NotNullable(true);
                    oneMapper.Column("Category_Id");
                    oneMapper.Class(typeof(Category));
                    oneMapper.UniqueKey("Segment_SortOrder_Unique_Key");
                });

            OneToOne(segment => segment.SegmentSchedule, mapper =>
                {
                    mapper.Cascade(NHibernate.Mapping.ByCode.Cascade.All);
                    // The schedule row holds the link through its Segment property. The segment
                    // table gets no column for it, and Cascade.All saves and deletes the schedule
                    // along with the segment.
                    mapper.PropertyReference(schedule => schedule.Segment);
                });

            // Works the same way as the schedule: the parameter's Segment property carries the
            // link, and it is saved and deleted with the segment.
            OneToOne(segment => segment.SegmentParameter, mapper =>
                {
                    mapper.Cascade(NHibernate.Mapping.ByCode.Cascade.All);
                    mapper.PropertyReference(parameter => parameter.Segment);
                });
        }
    }
}
