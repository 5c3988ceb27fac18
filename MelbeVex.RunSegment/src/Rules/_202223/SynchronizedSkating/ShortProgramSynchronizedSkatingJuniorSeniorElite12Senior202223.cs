/*
 * Applies ShortProgramSynchronizedSkatingJuniorSenior201819 unchanged to synchronized short
 * programs at Junior, Senior and SeniorElite12 levels combined.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.RunSegment.Rules._202223.SynchronizedSkating;

[ShortProgram(CategoryType.SynchronizedSkating, CategoryLevel.Junior | CategoryLevel.Senior | CategoryLevel.SeniorElite12)]
public class ShortProgramSynchronizedSkatingJuniorSeniorElite12Senior202223(Segment segment) : _201819.SynchronizedSkating.ShortProgramSynchronizedSkatingJuniorSenior201819(segment);
