/*
 * Applies FreeSkatingSynchronizedSkatingSenior201819 unchanged to synchronized free skating at
 * both Senior and SeniorElite12 levels together.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.RunSegment.Rules._202223.SynchronizedSkating;

[FreeSkating(CategoryType.SynchronizedSkating, CategoryLevel.Senior | CategoryLevel.SeniorElite12)]
public class FreeSkatingSynchronizedSkatingSeniorElite12Senior202223(Segment segment) : _201819.SynchronizedSkating.FreeSkatingSynchronizedSkatingSenior201819(segment);
