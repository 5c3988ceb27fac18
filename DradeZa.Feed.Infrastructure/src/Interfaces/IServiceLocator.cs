/*
 * Internal disposable locator that resolves services of reference type.
 */
using System;

namespace DradeZa.Feed.Infrastructure.Interfaces;

internal interface IServiceLocator : IDisposable
{
    TService GetInstance<TService>() where TService : class;
}
