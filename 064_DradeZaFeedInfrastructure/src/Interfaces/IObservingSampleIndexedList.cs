using System;

namespace DradeZa.Feed.Infrastructure.Interfaces;

/// <summary>
/// An indexed list that follows an observed sample list through its change events until it is
/// disposed.
/// </summary>
internal interface IObservingSampleIndexedList : IObservingIndexedList, IDisposable
{
}
