/*
 * Collects AutoMapper maps registered through CreateMap, grouped by destination type, and builds a
 * mapper from them when Resolve runs. Each registration source adds its own map to the
 * configuration expression. Map uses the mapper built by the last Resolve, so registrations have
 * to come before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using DradeZa.Feed.Infrastructure.Interfaces;

namespace DradeZa.Feed.Services.Internal.Mapping;

internal class MappingService : IMapperService, I_InternalService
{
    private readonly IList<IMappingRegistration> _registrations = new List<IMappingRegistration>();
    private Mapper _mapper;

    private void CreateMapping(IMapperConfigurationExpression expression)
    {
        foreach (var registration in _registrations)
        {
            foreach (var registrationSource in registration.MappingSources)
            {
                registrationSource.CreateMap(expression);
            }
        }
    }

    private IConfigurationProvider Initialize()
    {
        // MapperConfiguration runs CreateMapping while it is being constructed, so CreateMap calls
        // made afterwards are not included until Resolve runs again.
        return new MapperConfiguration(CreateMapping);
    }

    public void Resolve()
    {
        _mapper = new Mapper(Initialize());
    }

    public bool MappingAlreadyDefined<TSource, TDest>()
    {
        return _registrations.Any(x => x.DestType == typeof(TDest) &&
                                    x.MappingSources.Any(s => s.SourceType == typeof(TSource)));
    }

    public TDest Map<TSource, TDest>(TSource value)
    {
        // _mapper stays null until Resolve has run, so Resolve must be called before any Map call.
        return _mapper.Map<TDest>(value);
    }

    public void CreateMap<TSource, TDest>(Action<IMappingExpression<TSource, TDest>> memberMapper = null)
    {
        // A repeated source and destination pair is ignored, and so is the member mapper passed
        // with it; the member configuration from the first registration stays.
        if (!MappingAlreadyDefined<TSource, TDest>())
        {
            var registration = _registrations.FirstOrDefault(x => x.DestType == typeof(TDest));
            if (registration == null)
            {
                registration = new MappingRegistration<TDest>();
                _registrations.Add(registration);
            }

            registration.MappingSources.Add(new MappingRegistrationSource<TDest, TSource>(memberMapper));
        }
    }
}
