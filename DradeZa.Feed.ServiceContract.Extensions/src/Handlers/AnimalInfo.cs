/*
 * Labels an Animal as its AnimalSpecieKind name plus the label of its Name, found through a nested
 * AdditionalInfoHandler lookup.
 */
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once CheckNamespace
    internal class AnimalInfo : IAdditionalInfo<Animal>
    {
        private readonly IAdditionalInfoRepository _repository;
        public AnimalInfo(IAdditionalInfoRepository repository)
        {
            _repository = repository;
        }

        public string GetDisplayName(Animal message)
        {
            if (message == null)
            {
                return null;
            }

            // A fresh handler passes this repository on to whichever handler labels Name; a null
            // Name yields null, which concatenates as empty, giving "N: ".
            var handler = new AdditionalInfoHandler(_repository);
            var name = handler.GetDisplayName(message.Name);

            //default
            var displayName = System.Enum.GetName(typeof(AnimalSpecieKind), message.Specie) + ": " + name;
            return displayName;
        }

    }
}
