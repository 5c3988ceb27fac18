/*
 * Formats a RecordType for display as its Name, with no lookups. A null message gives null, and a
 * null Name also yields null.
 */
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{
    class RecordTypeInfo : IAdditionalInfo<RecordType>
    {
        public RecordTypeInfo(IAdditionalInfoRepository repository)
        {
        }

        public string GetDisplayName(RecordType message)
        {
            if (message == null)
            {
                return null;
            }
            var result = message.Name;

            return result;
        }
    }
}
