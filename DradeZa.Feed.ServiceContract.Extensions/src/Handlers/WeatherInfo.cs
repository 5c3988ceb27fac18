/*
 * Formats a Weather as its report type's enum name, then ': ' and its DateTimeId rendered by a new
 * AdditionalInfoHandler on the stored repository. A null message gives null.
 */
using System;

using EnsureThat;

using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{    
    class WeatherInfo : IAdditionalInfo<Weather>
    {
        private readonly IAdditionalInfoRepository _repository;

        public WeatherInfo(IAdditionalInfoRepository repository)
        {
            _repository = repository;
        }

        public string GetDisplayName(Weather message)
        {
            if (message == null)
            {
                return null;
            }
            var infoHandler = new AdditionalInfoHandler(_repository);
            var dateTimeId = infoHandler.GetDisplayName(message.DateTimeId);
            // Report type R and rendered time D give "R: D". An undefined report type value makes
            // Enum.GetName return null, leaving ": D".
            var value = $"{Enum.GetName(typeof(WeatherReportTypeIdKind), message.ReportTypeId)}: {dateTimeId}";

            return value;
        }
    }
}
