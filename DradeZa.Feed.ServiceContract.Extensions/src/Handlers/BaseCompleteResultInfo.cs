/*
 * Labels a BaseCompleteResult as the label of its Start, a colon, then the label of its Result,
 * both resolved through a nested AdditionalInfoHandler.
 */
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once CheckNamespace
    internal class BaseCompleteResultInfo : IAdditionalInfo<BaseCompleteResult>
    {
        private readonly IAdditionalInfoRepository _repository;
        public BaseCompleteResultInfo(IAdditionalInfoRepository repository)
        {
            _repository = repository;
        }

        public string GetDisplayName(BaseCompleteResult message)
        {
            if (message == null)
            {
                return null;
            }

            // The nested handler picks the handler matching each part's runtime type and falls
            // back to that type's full name when none matches; a null part contributes empty text.
            var handler = new AdditionalInfoHandler(_repository);
            var start = handler.GetDisplayName(message.Start);
            var result = handler.GetDisplayName(message.Result);

            //default
            var displayName = start + ": " + result;
            return displayName;
        }

    }
}
