/*
 * Labels a BaseNamesList with the label of its TVName alone, resolved through a nested
 * AdditionalInfoHandler with the same repository.
 */
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once CheckNamespace
    internal class BaseNamesListInfo : IAdditionalInfo<BaseNamesList>
    {
        private readonly IAdditionalInfoRepository _repository;
        public BaseNamesListInfo(IAdditionalInfoRepository repository)
        {
            _repository = repository;
        }

        public string GetDisplayName(BaseNamesList message)
        {
            if (message == null)
            {
                return null;
            }

            // Only TVName is used; a null TVName yields null, which a calling handler in turn
            // replaces with this type's full name.
            var handler = new AdditionalInfoHandler(_repository);
            var tvName = handler.GetDisplayName(message.TVName);

            //default
            var displayName = tvName;
            return displayName;
        }

    }
}
