/*
 * Groups the source registrations for one destination type. The mapping service finds a group by
 * DestType and appends further sources to its list.
 */
using System;
using System.Collections.Generic;
using DradeZa.Feed.Infrastructure.Interfaces;

namespace DradeZa.Feed.Services.Internal.Mapping;

internal class MappingRegistration <TDest> : IMappingRegistration
{
    public MappingRegistration()
    {
        DestType = typeof(TDest);
        MappingSources = new List<IMappingRegistrationSource>();
    }

    public Type DestType { get; }

    public IList<IMappingRegistrationSource> MappingSources { get; }
}
