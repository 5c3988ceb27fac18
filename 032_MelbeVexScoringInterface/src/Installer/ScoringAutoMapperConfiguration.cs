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
            // ResponsibleID 2 always maps to Referee; any other responsible needs a Name matching
            // a GivenBy member exactly, or Enum.Parse throws. A null responsible is not caught by
            // the guard.
            CreateMap<Responsible, GivenBy>().ConvertUsing(responsible => responsible != null && responsible.ResponsibleID == 2 ? GivenBy.Referee : (GivenBy)Enum.Parse(typeof(GivenBy), responsible.Name));
        }
    }
}
