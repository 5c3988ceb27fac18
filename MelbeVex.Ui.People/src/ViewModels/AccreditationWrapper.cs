/*
 * Lets an accreditation DTO be edited as a view model by copying its mapped values into this
 * derived instance through AutoMapper's static Mapper.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using ServiceContracts.Athletes.Accreditation;
using AutoMapper;

namespace MelbeVex.Ui.People.ViewModels
{
    [POCOViewModel]
    public class AccreditationWrapper : AccreditationDto
    {
        public AccreditationWrapper(AccreditationDto accreditation)
        {
            Mapper.Map(accreditation, this);
        }
    }
}
