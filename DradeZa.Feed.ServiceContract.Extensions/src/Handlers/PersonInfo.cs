/*
 * Formats a Person as their name followed by their nationality in parentheses. The name is
 * rendered by a new AdditionalInfoHandler built on this class's repository. A null message gives
 * null.
 */
using EnsureThat;

using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{    
    class PersonInfo : IAdditionalInfo<Person>
    {
        private readonly IAdditionalInfoRepository _repository;

        public PersonInfo(IAdditionalInfoRepository repository)
        {
            _repository = repository;
        }

        public string GetDisplayName(Person message)
        {
            if (message == null)
            {
                return null;
            }
            var infoHandler = new AdditionalInfoHandler(_repository);
            var displayName = infoHandler.GetDisplayName(message.Name);
            // A name rendered as N with nationality C gives "N (C)". A null nationality yields "N
            // ()", because interpolation writes null as empty text.
            var value = $"{displayName} ({message.Nationality})";

            return value;
        }
    }
}
