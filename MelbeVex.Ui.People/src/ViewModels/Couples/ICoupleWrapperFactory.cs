/*
 * Builds a CoupleWrapper around a CoupleDto, and takes a wrapper from Create back through Dispose
 * once it is no longer needed.
 */
using ServiceContracts.Athletes;
using ServiceContracts.Athletes.Couples;

namespace MelbeVex.Ui.People.ViewModels.Couples
{
    public interface ICoupleWrapperFactory
    {
        CoupleWrapper Create(CoupleDto coupleDto);
        void Dispose(CoupleWrapper coupleWrapper);
    }
}
