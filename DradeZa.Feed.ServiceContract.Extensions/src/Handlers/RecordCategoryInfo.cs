/*
 * Formats a RecordCategory for display as its Name, with no repository lookups. A null message, or
 * a null Name, gives null.
 */
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{
    class RecordCategoryInfo : IAdditionalInfo<RecordCategory>
    {
        public RecordCategoryInfo(IAdditionalInfoRepository repository)
        {
        }

        public string GetDisplayName(RecordCategory message)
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
