/*
 * Formats an Rel_Record_Record link as the record's display name then its parent record's, joined
 * by '-'. Both sides go through the same record lookup, and a null message gives null.
 */
using EnsureThat;

using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{    
    class Rel_Record_RecordInfo : IAdditionalInfo<Rel_Record_Record>
    {
        private readonly IAdditionalInfoRepository _repository;

        public Rel_Record_RecordInfo(IAdditionalInfoRepository repository)
        {
            _repository = repository;
        }

        public string GetDisplayName(Rel_Record_Record message)
        {
            if (message == null)
            {
                return null;
            }
            var record = _repository?.GetRecordDisplayName(message.RecordId) ?? message.RecordId;
            // The parent comes second and keeps its raw id if it does not resolve. For example,
            // "RN-R9".
            var parentRecord = _repository?.GetRecordDisplayName(message.ParentRecordId) ?? message.ParentRecordId;
            var value = $"{record}-{parentRecord}";

            return value;
        }
    }
}
