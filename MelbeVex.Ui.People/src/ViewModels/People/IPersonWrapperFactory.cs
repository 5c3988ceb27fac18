/*
 * Builds a PersonWrapper from a PersonDto together with an AdditionalLanguage, and takes such
 * wrappers back again through Dispose.
 */
using ServiceContracts.Athletes;
using ServiceContracts.Events;

namespace MelbeVex.Ui.People.ViewModels.People
{
    public interface IPersonWrapperFactory
    {
        PersonWrapper Create(PersonDto personDto, AdditionalLanguage additionalLanguage);
        void Dispose(PersonWrapper personDto);
    }
}
