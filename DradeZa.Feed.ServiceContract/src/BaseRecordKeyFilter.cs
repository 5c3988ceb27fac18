/*
 * Carries the two string keys of a BaseRecord as a filter and converts in both directions. The
 * constructor copies both keys out of a record, ToTransport builds a new BaseRecord holding just
 * those keys, and the implicit operators call these two, so either type can be passed where the
 * other is expected.
 */
using Omg.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System;

namespace DradeZa.Feed.ServiceContract
{
    public partial class BaseRecordKeyFilter : ITransportTypeFilter<BaseRecord>
    {
        #region Properties

        [Key]
        [Bound(20)]
        public string RecordTypeId { get; set; } = String.Empty;
        [Key]
        [Bound(40)]
        public string RecordCategoryId { get; set; } = String.Empty;

        #endregion
    }

    public partial class BaseRecordKeyFilter
    {
        #region Constructors

        public BaseRecordKeyFilter()
        {
        }

        public BaseRecordKeyFilter(BaseRecord transport)
        {
            RecordTypeId = transport.RecordTypeId;
            RecordCategoryId = transport.RecordCategoryId;
        }

        #endregion


        #region Convert to Transport

        /// <summary>
        /// Build the Transport from Properties
        /// </summary>
        public BaseRecord ToTransport()
        {
            // Only the two keys are set here; the new record's other members keep their initial
            // values, so converting a record to a filter and back drops them.
            BaseRecord transport = new BaseRecord();
            {
            transport.RecordTypeId = RecordTypeId;
            transport.RecordCategoryId = RecordCategoryId;
            }
            return transport;
        }
        #endregion

        #region Operators
        public static implicit operator BaseRecord(BaseRecordKeyFilter filter)
        {
            return filter.ToTransport();
        }
        public static implicit operator BaseRecordKeyFilter(BaseRecord transport)
        {
            return new BaseRecordKeyFilter(transport);
        }
    }
    #endregion
}
