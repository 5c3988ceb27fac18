/*
 * Defines eight key-only filter classes, each holding the two string identifiers that pick out one
 * relationship entry of a matching transport type. A filter is built from a transport by copying
 * those two properties, and turned back into a new transport carrying just those two values,
 * either through ToTransport or through the implicit conversions that run in both directions.
 * Every conversion allocates a new object, so changing a filter later does not alter a transport
 * produced from it earlier. The classes differ only in property names and Bound attribute values.
 */
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract {
    /// <summary>
    /// Filter for Rel_Record_Record keyed by the pair of RecordId and ParentRecordId, both marked
    /// Key, so a caller must fill both to describe a single entry.
    /// </summary>
    public class Rel_Record_RecordKeyFilter : ITransportTypeFilter<Rel_Record_Record> {
        /// <summary>
        /// Bound(60) is only an attribute value here; the setter itself accepts a string of any
        /// length.
        /// </summary>
        [Omg.Types.Key]
        [Omg.Types.Bound(60)]
        public string RecordId { get; set; } = string.Empty;

        [Omg.Types.Key]
        [Omg.Types.Bound(60)]
        public string ParentRecordId { get; set; } = string.Empty;

        /// <summary>
        /// Leaves both keys as empty strings rather than null, so a fresh filter can be read
        /// without null checks.
        /// </summary>
        public Rel_Record_RecordKeyFilter() { }

        /// <summary>
        /// Copies the two keys straight from the transport; passing null throws a
        /// NullReferenceException, and a null key on the transport is copied as null, replacing the
        /// empty-string default.
        /// </summary>
        public Rel_Record_RecordKeyFilter(Rel_Record_Record transport) {
            RecordId = transport.RecordId;
            ParentRecordId = transport.ParentRecordId;
        }

        /// <summary>
        /// Sets only the two key properties on a new transport; any other state it has is whatever
        /// its parameterless constructor gives. For RecordId "a" and ParentRecordId "b" the result
        /// carries "a" and "b".
        /// </summary>
        public Rel_Record_Record ToTransport() {
            var transport = new Rel_Record_Record();
            transport.RecordId = RecordId;
            transport.ParentRecordId = ParentRecordId;
            return transport;
        }

        /// <summary>
        /// Lets a filter be passed where a Rel_Record_Record is expected; a null filter throws here
        /// because ToTransport is called on it.
        /// </summary>
        public static implicit operator Rel_Record_Record(Rel_Record_RecordKeyFilter filter) {
            return filter.ToTransport();
        }

        /// <summary>
        /// The reverse conversion goes through the copying constructor, so a transport, a filter
        /// and a transport again form three separate instances holding the same two key values.
        /// </summary>
        public static implicit operator Rel_Record_RecordKeyFilter(Rel_Record_Record transport) {
            return new Rel_Record_RecordKeyFilter(transport);
        }
    }
    /// <summary>
    /// Same pattern keyed by RecordId and RecordCategoryId; note the second key carries Bound(40),
    /// not 60.
    /// </summary>
    public class Rel_Record_RecordCategoryKeyFilter : ITransportTypeFilter<Rel_Record_RecordCategory> {
        [Omg.Types.Key]
        [Omg.Types.Bound(60)]
        public string RecordId { get; set; } = string.Empty;

        [Omg.Types.Key]
        [Omg.Types.Bound(40)]
        public string RecordCategoryId { get; set; } = string.Empty;

        public Rel_Record_RecordCategoryKeyFilter() { }

        /// <summary>
        /// Null transport throws; null keys are carried over unchanged.
        /// </summary>
        public Rel_Record_RecordCategoryKeyFilter(Rel_Record_RecordCategory transport) {
            RecordId = transport.RecordId;
            RecordCategoryId = transport.RecordCategoryId;
        }

        /// <summary>
        /// Builds a new Rel_Record_RecordCategory holding only the two key values.
        /// </summary>
        public Rel_Record_RecordCategory ToTransport() {
            var transport = new Rel_Record_RecordCategory();
            transport.RecordId = RecordId;
            transport.RecordCategoryId = RecordCategoryId;
            return transport;
        }

        /// <summary>
        /// Null filter throws a NullReferenceException through ToTransport.
        /// </summary>
        public static implicit operator Rel_Record_RecordCategory(Rel_Record_RecordCategoryKeyFilter filter) {
            return filter.ToTransport();
        }

        public static implicit operator Rel_Record_RecordCategoryKeyFilter(Rel_Record_RecordCategory transport) {
            return new Rel_Record_RecordCategoryKeyFilter(transport);
        }
    }
    /// <summary>
    /// Same pattern for Rel_Result_Result, with both keys at Bound(100), the largest values in this
    /// set.
    /// </summary>
    public class Rel_Result_ResultKeyFilter : ITransportTypeFilter<Rel_Result_Result> {
        [Omg.Types.Key]
        [Omg.Types.Bound(100)]
        public string ResultId { get; set; } = string.Empty;

        [Omg.Types.Key]
        [Omg.Types.Bound(100)]
        public string ParentResultId { get; set; } = string.Empty;

        public Rel_Result_ResultKeyFilter() { }

        /// <summary>
        /// Copies ResultId and ParentResultId; a null transport throws.
        /// </summary>
        public Rel_Result_ResultKeyFilter(Rel_Result_Result transport) {
            ResultId = transport.ResultId;
            ParentResultId = transport.ParentResultId;
        }

        /// <summary>
        /// Each call returns a distinct transport, so callers may change it without affecting the
        /// filter.
        /// </summary>
        public Rel_Result_Result ToTransport() {
            var transport = new Rel_Result_Result();
            transport.ResultId = ResultId;
            transport.ParentResultId = ParentResultId;
            return transport;
        }

        public static implicit operator Rel_Result_Result(Rel_Result_ResultKeyFilter filter) {
            return filter.ToTransport();
        }

        public static implicit operator Rel_Result_ResultKeyFilter(Rel_Result_Result transport) {
            return new Rel_Result_ResultKeyFilter(transport);
        }
    }
    /// <summary>
    /// Same pattern for Rel_Sport_Sport, with both keys at Bound(10), the smallest values here.
    /// </summary>
    public class Rel_Sport_SportKeyFilter : ITransportTypeFilter<Rel_Sport_Sport> {
        [Omg.Types.Key]
        [Omg.Types.Bound(10)]
        public string SportId { get; set; } = string.Empty;

        [Omg.Types.Key]
        [Omg.Types.Bound(10)]
        public string ParentSportId { get; set; } = string.Empty;

        public Rel_Sport_SportKeyFilter() { }

        /// <summary>
        /// A null transport throws; its keys are copied as they are.
        /// </summary>
        public Rel_Sport_SportKeyFilter(Rel_Sport_Sport transport) {
            SportId = transport.SportId;
            ParentSportId = transport.ParentSportId;
        }

        public Rel_Sport_Sport ToTransport() {
            var transport = new Rel_Sport_Sport();
            transport.SportId = SportId;
            transport.ParentSportId = ParentSportId;
            return transport;
        }

        public static implicit operator Rel_Sport_Sport(Rel_Sport_SportKeyFilter filter) {
            return filter.ToTransport();
        }

        public static implicit operator Rel_Sport_SportKeyFilter(Rel_Sport_Sport transport) {
            return new Rel_Sport_SportKeyFilter(transport);
        }
    }
    /// <summary>
    /// Links a tournament node to a category; TournamentNodeId carries Bound(80) in this class and
    /// in the three after it.
    /// </summary>
    public class Rel_TournamentNode_CategoryKeyFilter : ITransportTypeFilter<Rel_TournamentNode_Category> {
        [Omg.Types.Key]
        [Omg.Types.Bound(80)]
        public string TournamentNodeId { get; set; } = string.Empty;

        [Omg.Types.Key]
        [Omg.Types.Bound(40)]
        public string CategoryId { get; set; } = string.Empty;

        public Rel_TournamentNode_CategoryKeyFilter() { }

        /// <summary>
        /// Copies TournamentNodeId and CategoryId; a null transport throws.
        /// </summary>
        public Rel_TournamentNode_CategoryKeyFilter(Rel_TournamentNode_Category transport) {
            TournamentNodeId = transport.TournamentNodeId;
            CategoryId = transport.CategoryId;
        }

        public Rel_TournamentNode_Category ToTransport() {
            var transport = new Rel_TournamentNode_Category();
            transport.TournamentNodeId = TournamentNodeId;
            transport.CategoryId = CategoryId;
            return transport;
        }

        public static implicit operator Rel_TournamentNode_Category(Rel_TournamentNode_CategoryKeyFilter filter) {
            return filter.ToTransport();
        }

        public static implicit operator Rel_TournamentNode_CategoryKeyFilter(Rel_TournamentNode_Category transport) {
            return new Rel_TournamentNode_CategoryKeyFilter(transport);
        }
    }
    /// <summary>
    /// Same tournament-node pattern, with CupId as the second key at Bound(40).
    /// </summary>
    public class Rel_TournamentNode_CupKeyFilter : ITransportTypeFilter<Rel_TournamentNode_Cup> {
        [Omg.Types.Key]
        [Omg.Types.Bound(80)]
        public string TournamentNodeId { get; set; } = string.Empty;

        [Omg.Types.Key]
        [Omg.Types.Bound(40)]
        public string CupId { get; set; } = string.Empty;

        public Rel_TournamentNode_CupKeyFilter() { }

        public Rel_TournamentNode_CupKeyFilter(Rel_TournamentNode_Cup transport) {
            TournamentNodeId = transport.TournamentNodeId;
            CupId = transport.CupId;
        }

        /// <summary>
        /// Fills only TournamentNodeId and CupId on the new transport.
        /// </summary>
        public Rel_TournamentNode_Cup ToTransport() {
            var transport = new Rel_TournamentNode_Cup();
            transport.TournamentNodeId = TournamentNodeId;
            transport.CupId = CupId;
            return transport;
        }

        public static implicit operator Rel_TournamentNode_Cup(Rel_TournamentNode_CupKeyFilter filter) {
            return filter.ToTransport();
        }

        public static implicit operator Rel_TournamentNode_CupKeyFilter(Rel_TournamentNode_Cup transport) {
            return new Rel_TournamentNode_CupKeyFilter(transport);
        }
    }
    /// <summary>
    /// Tournament-node pattern with ResultId as the second key at Bound(100), matching the ResultId
    /// in Rel_Result_ResultKeyFilter.
    /// </summary>
    public class Rel_TournamentNode_ResultKeyFilter : ITransportTypeFilter<Rel_TournamentNode_Result> {
        [Omg.Types.Key]
        [Omg.Types.Bound(80)]
        public string TournamentNodeId { get; set; } = string.Empty;

        [Omg.Types.Key]
        [Omg.Types.Bound(100)]
        public string ResultId { get; set; } = string.Empty;

        public Rel_TournamentNode_ResultKeyFilter() { }

        public Rel_TournamentNode_ResultKeyFilter(Rel_TournamentNode_Result transport) {
            TournamentNodeId = transport.TournamentNodeId;
            ResultId = transport.ResultId;
        }

        public Rel_TournamentNode_Result ToTransport() {
            var transport = new Rel_TournamentNode_Result();
            transport.TournamentNodeId = TournamentNodeId;
            transport.ResultId = ResultId;
            return transport;
        }

        /// <summary>
        /// A null filter throws through ToTransport.
        /// </summary>
        public static implicit operator Rel_TournamentNode_Result(Rel_TournamentNode_ResultKeyFilter filter) {
            return filter.ToTransport();
        }

        public static implicit operator Rel_TournamentNode_ResultKeyFilter(Rel_TournamentNode_Result transport) {
            return new Rel_TournamentNode_ResultKeyFilter(transport);
        }
    }
    /// <summary>
    /// Tournament-node pattern with SportId at Bound(10), matching the SportId in
    /// Rel_Sport_SportKeyFilter.
    /// </summary>
    public class Rel_TournamentNode_SportKeyFilter : ITransportTypeFilter<Rel_TournamentNode_Sport> {
        [Omg.Types.Key]
        [Omg.Types.Bound(80)]
        public string TournamentNodeId { get; set; } = string.Empty;

        [Omg.Types.Key]
        [Omg.Types.Bound(10)]
        public string SportId { get; set; } = string.Empty;

        public Rel_TournamentNode_SportKeyFilter() { }

        public Rel_TournamentNode_SportKeyFilter(Rel_TournamentNode_Sport transport) {
            TournamentNodeId = transport.TournamentNodeId;
            SportId = transport.SportId;
        }

        /// <summary>
        /// Returns a new Rel_TournamentNode_Sport carrying just the two keys.
        /// </summary>
        public Rel_TournamentNode_Sport ToTransport() {
            var transport = new Rel_TournamentNode_Sport();
            transport.TournamentNodeId = TournamentNodeId;
            transport.SportId = SportId;
            return transport;
        }

        public static implicit operator Rel_TournamentNode_Sport(Rel_TournamentNode_SportKeyFilter filter) {
            return filter.ToTransport();
        }

        /// <summary>
        /// Builds a new filter through the copying constructor, so a null transport throws here as
        /// well.
        /// </summary>
        public static implicit operator Rel_TournamentNode_SportKeyFilter(Rel_TournamentNode_Sport transport) {
            return new Rel_TournamentNode_SportKeyFilter(transport);
        }
    }
}
