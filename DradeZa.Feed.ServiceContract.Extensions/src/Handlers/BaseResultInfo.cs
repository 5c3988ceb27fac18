/*
 * Labels a BaseResult as Rank-Result-IRM, where the Rank part is the label found by a nested
 * AdditionalInfoHandler.
 */
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once CheckNamespace
    internal class BaseResultInfo : IAdditionalInfo<BaseResult>
    {
        private readonly IAdditionalInfoRepository _repository;
        public BaseResultInfo(IAdditionalInfoRepository repository)
        {
            _repository = repository;
        }

        public string GetDisplayName(BaseResult message)
        {
            if (message == null)
            {
                return null;
            }

            // With Rank labelled "1", Result "10.2" and a null IRM the text is "1-10.2-"; a null
            // Rank as well gives "-10.2-".
            var handler = new AdditionalInfoHandler(_repository);
            var rank = handler.GetDisplayName(message.Rank);

            //default
            var displayName = rank + "-" + message.Result + "-" + message.IRM;
            return displayName;
        }

    }
}
