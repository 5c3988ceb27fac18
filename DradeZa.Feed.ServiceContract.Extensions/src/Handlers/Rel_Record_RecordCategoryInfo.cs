/*
 * Formats an Rel_Record_RecordCategory link as the record's display name and the record category's
 * display name, joined by '-'. Each is resolved through its own lookup, and a null message gives
 * null.
 */
using EnsureThat;

using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{    
    class Rel_Record_RecordCategoryInfo : IAdditionalInfo<Rel_Record_RecordCategory>
    {
        private readonly IAdditionalInfoRepository _repository;

        public Rel_Record_RecordCategoryInfo(IAdditionalInfoRepository repository)
        {
            _repository = repository;
        }

        public string GetDisplayName(Rel_Record_RecordCategory message)
        {
            if (message == null)
            {
                return null;
            }
            var record = _repository?.GetRecordDisplayName(message.RecordId) ?? message.RecordId;
            // Either side falls back to its raw id when there is no repository or the lookup
            // yields null. For example, "RN-C7" when only the record resolves.
            var recordCategory = _repository?.GetRecordCategoryDisplayName(message.RecordCategoryId) ?? message.RecordCategoryId;
            var value = $"{record}-{recordCategory}";

            return value;
        }
    }
}
