/*
 * Declares an internal enum with two values, Singles and Pairs, for telling element categories
 * apart within this assembly.
 */
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Settings.Configuration;
using MelbeVex.Settings.Exporter;

namespace MelbeVex.Settings.Exporter
{
    internal enum ElementCategory
    {
        Singles,
        Pairs
    }
}
