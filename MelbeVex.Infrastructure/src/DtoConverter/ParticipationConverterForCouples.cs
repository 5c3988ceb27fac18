using MelbeVex.Infrastructure.DomainModel.Athletes;
using System.Linq;
using System.Text;
using AutoMapper;
using MelbeVex.Infrastructure.DomainModel.Competition;
using ServiceContracts.Athletes.Couples;

namespace MelbeVex.Infrastructure.DtoConverter
{
    class ParticipationConverterForCouples : IValueResolver<Couple, CoupleDto, string>
    {
        public string Resolve(Couple source, CoupleDto destination, string destMember, ResolutionContext context)
        {
            var stringBuilder = new StringBuilder();

            // The order is fixed, so a couple in both categories gives "PI", and a couple in
            // neither gives an empty string.
            if (source.EntriesInCategories.Any(entry => entry.Category.Type == Category.Types.Pairs))
            {
                stringBuilder.Append("P");
            }

            if (source.EntriesInCategories.Any(entry => entry.Category.Type == Category.Types.IceDance))
            {
                stringBuilder.Append("I");
            }

            return stringBuilder.ToString();
        }
    }
}
