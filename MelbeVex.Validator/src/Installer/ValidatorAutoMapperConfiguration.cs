/*
 * Registers the AutoMapper mapping from the domain Validation to the service ValidationDto.
 */
using AutoMapper;
using MelbeVex.Infrastructure.DomainModel.Validator;
using ServiceContracts.Validator;

namespace MelbeVex.Validator.Installer;

public class ValidatorAutoMapperConfiguration : Profile
{
    public ValidatorAutoMapperConfiguration()
    {
        this.CreateMap<Validation, ValidationDto>();
    }
}
