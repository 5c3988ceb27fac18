/*
 * Maps the DTO modification indicator to the builder's indicator: New becomes N, while Update and
 * Change become U.
 */
using AutoMapper;
using MelbeVex.Odf.Builder.Helper;
using ServiceContracts.Odf.Models;

namespace MelbeVex.Odf.Installer;

public class OdfModificationIndicatorConverter 
    : ITypeConverter<OdfModificationIndicatorTypeDto, ModificationIndicatorType>
{
    public ModificationIndicatorType Convert(OdfModificationIndicatorTypeDto source, ModificationIndicatorType destination, ResolutionContext context)
    {
        switch (source)
        {
            case OdfModificationIndicatorTypeDto.New:
              return  ModificationIndicatorType.N;
            case OdfModificationIndicatorTypeDto.Update:
            case OdfModificationIndicatorTypeDto.Change:
                return ModificationIndicatorType.U;
        }

        // Any other value also ends up as U, including an enum number with no named member.
        return ModificationIndicatorType.U;
    }
}
