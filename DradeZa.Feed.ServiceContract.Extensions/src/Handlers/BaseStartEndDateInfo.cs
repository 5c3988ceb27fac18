/*
 * Labels a BaseStartEndDate as the labels of Start and Finish joined by a hyphen, each from a
 * nested AdditionalInfoHandler.
 */
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once CheckNamespace
    internal class BaseStartEndDateInfo : IAdditionalInfo<BaseStartEndDate>
    {
        private readonly IAdditionalInfoRepository _repository;
        public BaseStartEndDateInfo(IAdditionalInfoRepository repository)
        {
            _repository = repository;
        }

        public string GetDisplayName(BaseStartEndDate message)
        {
            if (message == null)
            {
                return null;
            }

            // Each side is labelled by the handler matching its runtime type; a missing Finish
            // leaves only the start label and a trailing hyphen.
            var handler = new AdditionalInfoHandler(_repository);
            var start = handler.GetDisplayName(message.Start);
            var finish = handler.GetDisplayName(message.Finish);

            //default
            var displayName = start + "-" + finish;
            return displayName;
        }

    }
}
