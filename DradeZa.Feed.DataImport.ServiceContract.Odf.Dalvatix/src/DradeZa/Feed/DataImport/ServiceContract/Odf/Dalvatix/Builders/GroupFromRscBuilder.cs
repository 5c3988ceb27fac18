/*
 * Works out which group an RSC code belongs to by asking an RSCodesBuilder made from the string
 * which partitions hold values. The checks run from the most specific level down. A code with
 * every partition through the sub-unit is a sub-unit. One through the unit is an event unit, or a
 * medals group when its phase is a victory phase. One through the phase is a phase. Codes with
 * fewer partitions give null.
 */
using System;
using System.Linq;
using DradeZa.Feed.DataImport.Infrastructure.Interfaces;
using DradeZa.Feed.DataImport.ServiceContract.Interfaces;
using DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Definitions;
using DradeZa.Feed.Services.Internal.RscCode;

namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Builders
{
    public class GroupFromRscBuilder : IGroupFromRscBuilder, ITransientBuilder
    {
        public string BuildGroup(string rsc34)
        {
            var build = new RSCodesBuilder(rsc34);

            if (
                new[]
                {
                    build.Get(RsCodePartition.Discipline).HasValue,
                    build.Get(RsCodePartition.Discipline).HasValue,
                    build.Get(RsCodePartition.Event).HasValue,
                    build.Get(RsCodePartition.Phase).HasValue,
                    build.Get(RsCodePartition.Unit).HasValue,
                    build.Get(RsCodePartition.SubUnit).HasValue,
                }.All(p => p))
            {
                return Constants.Groups.SUBUNIT;
            }
                
            // Reached only when the sub-unit check failed. The order matters because a full
            // sub-unit code also passes this test and would otherwise be classed as an event unit.
            if (
                new[]
                {
                    build.Get(RsCodePartition.Discipline).HasValue,
                    build.Get(RsCodePartition.Discipline).HasValue,
                    build.Get(RsCodePartition.Event).HasValue,
                    build.Get(RsCodePartition.Phase).HasValue,
                    build.Get(RsCodePartition.Unit).HasValue
                }.All(p => p))
            {
	            var phase = build.Get(RsCodePartition.Phase);

	            // The match ignores case, so a phase of vict or Vict also gives the Medals group.
	            if (Constants.Phase.VICTORY.Equals(phase.Value, StringComparison.InvariantCultureIgnoreCase))
	            {
		            return Constants.Groups.MEDALS;
	            }
	            return Constants.Groups.EVENT_UNIT;
            }

            if (
                new[]
                {
                    build.Get(RsCodePartition.Discipline).HasValue,
                    build.Get(RsCodePartition.Discipline).HasValue,
                    build.Get(RsCodePartition.Event).HasValue,
                    build.Get(RsCodePartition.Phase).HasValue
                }.All(p => p))
            {
                return Constants.Groups.PHASE;
            }

            return null;
        }
    }
}
