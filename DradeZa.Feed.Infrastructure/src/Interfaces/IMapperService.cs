namespace DradeZa.Feed.Infrastructure.Interfaces;

using System;

using AutoMapper;

/// <summary>
/// Provides the mapper service interface.
/// </summary>
internal interface IMapperService : I_InternalService
{
    /// <summary>
    /// Resolves all mapping and initializes them.
    /// </summary>
    void Resolve();

    /// <summary>
    /// Tells whether a map from TSource to TDest is already registered. CreateMap can be guarded
    /// with this so the same pair is not registered twice.
    /// </summary>
    bool MappingAlreadyDefined<TSource, TDest>();

    /// <summary>
    /// Maps the given source of TSource.
    /// </summary>
    /// <typeparam name="TSource"></typeparam>
    /// <typeparam name="TDest"></typeparam>
    /// <param name="value"></param>
    /// <returns></returns>
    TDest Map<TSource, TDest>(TSource value);

    /// <summary>
    /// Allows to dynamically create a map.
    /// </summary>
    /// <typeparam name="TSource"></typeparam>
    /// <typeparam name="TDest"></typeparam>
    /// <param name="memberMapper"></param>
    void CreateMap<TSource, TDest>(Action<IMappingExpression<TSource, TDest>> memberMapper = default);
}

/// <summary>
/// Provides the mapping registration.
/// </summary>
internal interface IMappingRegistration
{
    /// <summary>
    /// Gets the destination type.
    /// </summary>
    Type DestType { get; }

    /// <summary>
    /// Gets a list of all source mappings, which are mapped into the destination type.
    /// </summary>
    System.Collections.Generic.IList<IMappingRegistrationSource> MappingSources { get; }
}

/// <summary>
/// Provides the capabilities to describe a single mapping source.
/// </summary>
internal interface IMappingRegistrationSource
{
    /// <summary>
    /// Gets the source type.
    /// </summary>
    Type SourceType { get; }

    /// <summary>
    /// Creates the mapping.
    /// </summary>
    /// <param name="expression"></param>
    void CreateMap(IMapperConfigurationExpression expression);
}
