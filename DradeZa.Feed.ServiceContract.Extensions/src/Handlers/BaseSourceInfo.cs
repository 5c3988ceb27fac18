/*
 * Labels a BaseSource as VenueCode-DisciplineCode-Id without any repository lookup, or null for a
 * null message.
 */
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once CheckNamespace
    internal class BaseSourceInfo : IAdditionalInfo<BaseSource>
    {
        public BaseSourceInfo(IAdditionalInfoRepository repository)
        {
        }

        public string GetDisplayName(BaseSource message)
        {
            if (message == null)
            {
                return null;
            }

            //default
            var displayName = string.Format("{0}-{1}-{2}", message.VenueCode, message.DisciplineCode, message.Id);
            // VenueCode "V1", DisciplineCode "D" and Id "9" give "V1-D-9"; null parts format as
            // empty, e.g. "-D-9".
            return displayName;
        }

    }
}
