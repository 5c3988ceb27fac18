/*
 * Holds one source-to-destination pair with an optional member configuration. When given a
 * configuration expression, it creates that AutoMapper map and hands the resulting mapping
 * expression to the member configuration.
 */
using System;
using AutoMapper;
using DradeZa.Feed.Infrastructure.Interfaces;

namespace DradeZa.Feed.Services.Internal.Mapping;

internal class MappingRegistrationSource<TDest, TSource> : IMappingRegistrationSource
{
    private readonly Action<IMappingExpression<TSource, TDest>> _memberMapper;

    public MappingRegistrationSource(Action<IMappingExpression<TSource, TDest>> memberMapper = null)
    {
        SourceType = typeof(TSource);

        _memberMapper = memberMapper;
    }

    public Type SourceType { get; }

    public void CreateMap(IMapperConfigurationExpression expression)
    {
        IMappingExpression<TSource, TDest> mappingExpression = expression.CreateMap<TSource, TDest>();

        // A null member mapper leaves the map with AutoMapper's default convention-based member
        // matching.
        _memberMapper?.Invoke(mappingExpression);
    }
}
