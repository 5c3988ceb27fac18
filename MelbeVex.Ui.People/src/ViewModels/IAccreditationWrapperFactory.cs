/*
 * Wraps an AccreditationDto in an AccreditationWrapper, with Dispose as the counterpart for
 * wrappers that Create returned.
 */
using ServiceContracts.Athletes.Accreditation;

namespace MelbeVex.Ui.People.ViewModels
{
    public interface IAccreditationWrapperFactory
    {
        AccreditationWrapper Create(AccreditationDto accreditation);
        void Dispose(AccreditationWrapper wrapper);
    }
}
