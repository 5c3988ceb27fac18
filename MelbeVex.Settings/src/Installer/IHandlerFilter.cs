/*
 * Two Castle Windsor handler filters, each removing DefaultNameCreator from the handlers gathered
 * for one long name-creator service. The kernel asks HasOpinionAbout for a service and applies
 * SelectHandlers only when the answer is true. A request for all implementations of
 * ILongSinglesPairsIceDanceNameCreator or ILongSynchronizedNameCreator then leaves out the default
 * creator.
 */
using System;
using System.Linq;
using Castle.MicroKernel;
using MelbeVex.Settings.Helpers;
using MelbeVex.Settings.Helpers.SynchronizedSkating;

namespace MelbeVex.Settings.Installer
{
    public class SinglesPairsIceDanceNameCreatorFilter : IHandlersFilter
    {
        public bool HasOpinionAbout(Type service)
        {
            return service == typeof(ILongSinglesPairsIceDanceNameCreator);
        }

        public IHandler[] SelectHandlers(Type service, IHandler[] handlers)
        {
            // Remaining handlers keep their order; if DefaultNameCreator was the only handler, the
            // result is an empty array.
            return handlers.Where(handler => handler.ComponentModel.Implementation != typeof(DefaultNameCreator)).ToArray();
        }
    }

    public class SynchronizedNameCreatorFilter : IHandlersFilter
    {
        public bool HasOpinionAbout(Type service)
        {
            return service == typeof(ILongSynchronizedNameCreator);
        }

        public IHandler[] SelectHandlers(Type service, IHandler[] handlers)
        {
            return handlers.Where(handler => handler.ComponentModel.Implementation != typeof(DefaultNameCreator)).ToArray();
        }
    }
}
