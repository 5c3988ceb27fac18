using AutoMapper;
using System;
using System.Linq.Expressions;
using DradeZa.FigureSkating.Scoring.ServiceContracts;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.ScoringInterface.Installer
{
    public class ScoringAutoMapperConfiguration : Profile
    {
        public ScoringAutoMapperConfiguration()
        {
            // Responsible.FsManager always maps to Referee; any other responsible needs a name matching
            // a GivenBy member exactly, or Enum.Parse throws.
            CreateMap<Responsible, GivenBy>().ConvertUsing(responsible => responsible == Responsible.FsManager ? GivenBy.Referee : (GivenBy)Enum.Parse(typeof(GivenBy), responsible.ToString()));
        }
    }
}
