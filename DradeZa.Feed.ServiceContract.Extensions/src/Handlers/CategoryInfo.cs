/*
 * Labels a Category with its CategoryId, or null for a null message.
 */
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once CheckNamespace
    internal class CategoryInfo : IAdditionalInfo<Category>
    {
        public CategoryInfo(IAdditionalInfoRepository repository)
        {
        }

        public string GetDisplayName(Category message)
        {
            if (message == null)
            {
                return null;
            }

            //default
            var displayName = message.CategoryId;
            // The id is shown as is, with no repository lookup; a null id makes the calling
            // handler fall back to the type's full name.
            return displayName;
        }

    }
}
