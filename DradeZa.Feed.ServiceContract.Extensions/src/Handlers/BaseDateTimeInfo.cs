/*
 * Labels a BaseDateTime as "dd MMM yyyy HH:mm:ss", or null when the message or its converted value
 * is null.
 */
using System;
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once CheckNamespace
    internal class BaseDateTimeInfo : IAdditionalInfo<Feed.ServiceContract.BaseDateTime>
    {
        private readonly IAdditionalInfoRepository _repository;
        public BaseDateTimeInfo(IAdditionalInfoRepository repository)
        {
            _repository = repository;
        }

        public string GetDisplayName(Feed.ServiceContract.BaseDateTime message)
        {
            if (message == null)
            {
                return null;
            }

            // A null conversion returns null, which the calling handler replaces with the type's
            // full name.
            var date = message.FromBaseDateTime();
            if (!date.HasValue)
            {
                return null;
            }

            //default
            var dateString = String.Format(AdditionalInfoHandler.CultureInfo, "{0:dd MMM yyyy}", date);
            // Only the date uses en-GB, fixing English month abbreviations; the time uses the
            // current culture, whose time separator replaces each colon.
            var timeString = String.Format("{0:HH:mm:ss}", date);

            //default
            var displayName = dateString + " " + timeString;
            return displayName;
        }

    }
}
