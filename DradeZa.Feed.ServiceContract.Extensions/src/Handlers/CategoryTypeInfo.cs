/*
 * Labels a CategoryType with its CategoryTypeId, or null for a null message.
 */
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once CheckNamespace
    internal class CategoryTypeInfo : IAdditionalInfo<CategoryType>
    {
        public CategoryTypeInfo(IAdditionalInfoRepository repository)
        {
        }

        public string GetDisplayName(CategoryType message)
        {
            if (message == null)
            {
                return null;
            }

            //default
            var displayName = message.CategoryTypeId;
            // No name lookup is done for the id; if it is null, the calling handler shows the
            // type's full name.
            return displayName;
        }

    }
}
