/*
 * Applies the inherited FreeSkatingSynchronizedSkatingAdult201819 rule, unchanged, to synchronized
 * skating free skating at Masters level.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.RunSegment.Rules._202223.SynchronizedSkating;

[FreeSkating(CategoryType.SynchronizedSkating, CategoryLevel.Masters)]
public class FreeSkatingSynchronizedSkatingMasters202223(Segment segment) : _201819.SynchronizedSkating.FreeSkatingSynchronizedSkatingAdult201819(segment);
